using System;
namespace cadUIDotNet.Property
{
    /// <summary>
    /// Instanz ist ein Knoten im Datensatzbaum
    /// </summary>
    public class PropertyDataSetNode : IComparable, IEquatable<PropertyDataSetNode>
    {
        #region konstruktions/destruktionsfunktionen
        /// <summary>
        /// Konstruktor
        /// </summary>
        public PropertyDataSetNode()
        {
            ParentCollection = null;
            Items = new PropertyDataSetNodeCollection();
            Expanded = false;
            Name = string.Empty;
            Tip = string.Empty;
            Tag = null;
        }
        #endregion

        #region überschreibungsmethoden

        /// <summary>
        /// Vergleichsfunktion
        /// </summary>
        /// <param name="obj"></param>
        /// <returns></returns>
        int IComparable.CompareTo(object obj)
        {
            // Throws if obj is null or is not a PropertyDataSetNode. The ordering is culture-aware
            // and ignores case, unlike Equals, which compares case-sensitively.
            PropertyDataSetNode item = (PropertyDataSetNode)obj;
            return string.Compare(this.Name, item.Name, StringComparison.CurrentCultureIgnoreCase);
        }

        /// <summary>
        /// HashCode Bildung
        /// </summary>
        /// <returns></returns>
        public override int GetHashCode()
        {
            // Only a string Tag goes into the hash; EqualTags compares other tags by reference. The
            // hash changes when Name, Tip or Tag change, so a node must not be mutated while it is
            // a key in a hashed collection.
            string sTag = string.Empty;
            if (Tag != null)
            {
                if (Tag is string)
                {
                    sTag = (string)Tag;
                }
            }
            return (Name + "\n" + Tip + "\n" + sTag).GetHashCode();
        }

        /// <summary>
        /// Vergleich mit einem anderen Dataset.
        /// </summary>
        /// <param name="other">Dataset</param>
        /// <returns>False wenn wesentliche Eigenschaften im Vergleich abweichen</returns>
        public bool Equals(PropertyDataSetNode other)
        {
            if (other == null)
                return false;
            // Name and Tip are compared ordinally and case-sensitively.
            if (string.Equals(Name, other.Name) &&
                string.Equals(Tip, other.Tip) &&
                EqualTags(other))
                return true;
            return false;
        }

        /// <summary>
        /// vergleicht die Tags miteinander
        /// </summary>
        private bool EqualTags(PropertyDataSetNode other)
        {
            if (Tag == null && other.Tag == null)
                return true;
            if ((Tag != null && other.Tag == null) ||
                (Tag == null && other.Tag != null))
                return false;
            // Tags of different runtime types are never equal, even if their values look alike.
            if (Tag.GetType() != other.Tag.GetType())
                return false;
            if(Tag is string)
            {
                string tagStr1 = Tag as string;
                string tagStr2 = other.Tag as string;

                return string.Equals(tagStr1, tagStr2);
            }
            // Non-string tags are equal only when both refer to the same object.
            return ReferenceEquals(Tag, other.Tag);
        }

        /// <summary>
        /// objektgleichheit
        /// </summary>
        public override bool Equals(object obj)
        {
            if(obj==null)
                return false;
            PropertyDataSetNode p=obj as PropertyDataSetNode;
            if (p == null)
                return false;
            return Equals(p);
        }

        /// <summary>
        /// Vergleich auf Gleichheit
        /// </summary>
        /// <param name="node1">erster Knoten</param>
        /// <param name="node2">zweiter Knoten</param>
        /// <returns>True wenn gleich</returns>
        public static bool operator ==(PropertyDataSetNode node1, PropertyDataSetNode node2)
        {
            // The casts to object keep these checks from recursing into this operator. Two nulls
            // are equal, and a single null is unequal.
            if ((object)node1 == null || (object)node2 == null)
                return System.Object.Equals(node1, node2);
            return node1.Equals(node2);
        }

        /// <summary>
        /// Vergleich auf Ungleichheit
        /// </summary>
        /// <param name="node1">erster Knoten</param>
        /// <param name="node2">zweiter Knoten</param>
        /// <returns>True wenn ungleich</returns>
        public static bool operator !=(PropertyDataSetNode node1, PropertyDataSetNode node2)
        {
            if ((object)node1 == null || (object)node2 == null)
                return !System.Object.Equals(node1, node2);
            return !node1.Equals(node2);
        }

        #endregion

        #region eigenschaften
        /// <summary>
        /// Elternkollektion dieses Knoten
        /// </summary>
        public PropertyDataSetNodeCollection ParentCollection { get; set; }

        /// <summary>
        /// Unterknoten
        /// </summary>
        public PropertyDataSetNodeCollection Items { get; }

        /// <summary>
        /// Angabe ob der Knoten expandiert werden soll
        /// </summary>
        public bool Expanded { get; set; }

        /// <summary>
        /// Name in der Liste
        /// </summary>
        public string Name { get; set; }

        /// <summary>
        /// ToolTip in der Liste
        /// </summary>
        public string Tip { get; set; }

        /// <summary>
        /// ein Tag an diesem Knoten
        /// </summary>
        public object Tag { get; set; }
        #endregion
    }
}
