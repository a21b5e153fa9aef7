using System.Collections.Generic;

namespace cadUIDotNet.Property
{
    /// <summary>
    /// Liste der PropertyDataSetNode
    /// </summary>
    public class PropertyDataSetNodeCollection : List<PropertyDataSetNode>
    {
        #region konstruktionsdaten
        /// <summary>
        /// Konstruktor
        /// </summary>
        public PropertyDataSetNodeCollection():base()
        {

        }
        #endregion

        #region funktionsaufrufe
        /// <summary>
        /// weist den Knoten auf diese Liste
        /// </summary>
        /// <param name="node">Datensatzknoten</param>
        public new void Add(PropertyDataSetNode node)
        {
            // Null nodes are ignored. The owner is overwritten without removing the node from any
            // previous collection. Calls made through a List<PropertyDataSetNode> reference bypass
            // this hiding method.
            if (node != null)
            {
                node.ParentCollection = this;
                base.Add(node);
            }
        }

        /// <summary>
        /// weist den Knoten auf diese Liste
        /// prüft ob der Knoten bereits in der Liste vorhanden ist
        /// wenn ja wird der Knoten nicht hinzugefügt
        /// </summary>
        /// <param name="node">Datensatzknoten</param>
        public void AddUnique(PropertyDataSetNode node)
        {
            // Contains uses Equals, so a different instance with the same Name, Tip and string Tag
            // counts as a duplicate and is not added.
            if (node != null && !Contains(node))
            {
                node.ParentCollection = this;
                base.Add(node);
            }
        }
        #endregion
    }
}
