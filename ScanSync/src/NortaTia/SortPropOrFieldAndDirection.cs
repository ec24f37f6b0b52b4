namespace NortaTia
{
    /// <summary>
    /// A sort key: the name of the property or field to sort on, whether to sort descending and
    /// the SortType that says how its values are compared. The name is a property name unless a
    /// subclass says otherwise.
    /// </summary>
    public class SortPropOrFieldAndDirection
    {
        #region private variables
        private string m_sPropOrFieldName = string.Empty;
        private bool m_fDescendingSort = false;
        private SortType m_sortType = SortType.eUsePropertyOrFieldType;
        #endregion

        #region constructors and destructors
        /// <summary>
        /// Default constructor
        /// </summary>
        public SortPropOrFieldAndDirection()
        {
        }
        /// <summary>
        /// Constructor taking the property or field to sort
        /// </summary>
        /// <param name="sPropOrFieldNameToSort">The name of the property or field to sort</param>
        public SortPropOrFieldAndDirection(string sPropOrFieldNameToSort)
        {
            m_sPropOrFieldName = sPropOrFieldNameToSort;
        }
        /// <summary>
        /// Constructor taking the property or field to sort and whether to sort ascending or descending
        /// </summary>
        /// <param name="sPropOrFieldNameToSort">The name of the property or field to sort</param>
        /// <param name="fDescendingSort">Whether to sort descending</param>
        public SortPropOrFieldAndDirection(string sPropOrFieldNameToSort, bool fDescendingSort)
            : this(sPropOrFieldNameToSort)
        {
            m_fDescendingSort = fDescendingSort;
        }
        /// <summary>
        /// Constructor taking the property or field to sort along with the sort type
        /// </summary>
        /// <param name="sPropOrFieldNameToSort">The name of the property or field to sort</param>
        /// <param name="sortTyp">The type of sorting to use on this property or field</param>
        public SortPropOrFieldAndDirection(string sPropOrFieldNameToSort, SortType sortTyp)
            : this(sPropOrFieldNameToSort)
        {
            m_sortType = sortTyp;
        }
        /// <summary>
        /// Constructor taking the property or field to sort and whether to sort ascending or descending
        /// and the type of sort.
        /// </summary>
        /// <param name="sPropOrFieldNameToSort">The name of the property or field to sort</param>
        /// <param name="fDescendingSort">Whether to sort descending</param>
        /// <param name="sortTyp">The type of sorting to use on this property or field</param>
        public SortPropOrFieldAndDirection(string sPropOrFieldNameToSort, bool fDescendingSort, SortType sortTyp)
            : this(sPropOrFieldNameToSort, fDescendingSort)
        {
            m_sortType = sortTyp;
        }
        #endregion

        #region public properties
        public string PropertyOrFieldName
        {
            get { return m_sPropOrFieldName; }
            set { m_sPropOrFieldName = value; }
        }

        public bool DescendingSort
        {
            get { return m_fDescendingSort; }
            set { m_fDescendingSort = value; }
        }

        public SortType SortType
        {
            get { return m_sortType; }
            set { m_sortType = value; }
        }
        #endregion

        /// <summary>
        /// True when the name is a property name, false when it is a field name
        /// </summary>
        internal virtual bool NameIsPropertyName
        {
            get { return true; }
        }
    }
}
