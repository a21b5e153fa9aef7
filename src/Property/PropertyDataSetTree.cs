namespace cadUIDotNet.Property
{
    /// <summary>
    /// Ist ein Baum von PropertyDataSetNode
    /// </summary>
    public class PropertyDataSetTree
    {
        /// <summary>
        /// Created once in the constructor and readonly, so Items is never null. Callers fill it
        /// directly through Items.
        /// </summary>
        private readonly PropertyDataSetNodeCollection items;
        /// <summary>
        /// Wurzelknoten
        /// </summary>
        public PropertyDataSetNodeCollection Items { get { return items; } }

        /// <summary>
        /// Konstruktor
        /// </summary>
        public PropertyDataSetTree()
        {
            items = new PropertyDataSetNodeCollection();
        }
    }
}
