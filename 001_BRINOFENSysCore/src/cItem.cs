namespace BRINOFEN.Sys.Core
{
    /// <summary>
    /// cItem stores the next and previous deleted items
    /// </summary>
    public struct cItem
    {
        /// <summary>
        /// The index in the array for the next free spot
        /// </summary>
        public int m_nextFree;
        /// <summary>
        /// The index for the previous free spot
        /// </summary>
        public int m_prevFree;
        /// <summary>
        /// Whether or not this index has a value in it(i.e. if it's deleted)
        /// </summary>
        public bool m_hasValue;
        /// <summary>
        /// Whether or not this index has a value in it(i.e. if it's deleted)
        /// </summary>
        public bool HasValue { get { return m_hasValue; } }
    }
}
