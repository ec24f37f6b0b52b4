namespace NortaTia
{
    /// <summary>
    /// This is a sort key whose name refers to a field rather than a property. The constructors
    /// pass the name, the direction and the sort type straight to the base class.
    /// </summary>
    public class SortFieldAndDirection : SortPropOrFieldAndDirection
    {
        #region constructors and destructors
        /// <summary>
        /// Default constructor
        /// </summary>
        public SortFieldAndDirection()
        {
        }
        /// <summary>
        /// Constructor taking the property or field to sort
        /// </summary>
        /// <param name="sPropOrFieldNameToSort">The name of the property or field to sort</param>
        public SortFieldAndDirection(string sPropOrFieldNameToSort)
            : base(sPropOrFieldNameToSort)
        {
        }
        /// <summary>
        /// Constructor taking the property or field to sort and whether to sort ascending or descending
        /// </summary>
        /// <param name="sPropOrFieldNameToSort">The name of the property or field to sort</param>
        /// <param name="fDescendingSort">Whether to sort descending</param>
        public SortFieldAndDirection(string sPropOrFieldNameToSort, bool fDescendingSort)
            : base(sPropOrFieldNameToSort, fDescendingSort)
        {
        }
        /// <summary>
        /// Constructor taking the property or field to sort along with the sort type
        /// </summary>
        /// <param name="sPropOrFieldNameToSort">The name of the property or field to sort</param>
        /// <param name="sortTyp">The type of sorting to use on this property or field</param>
        public SortFieldAndDirection(string sPropOrFieldNameToSort, SortType sortTyp)
            : base(sPropOrFieldNameToSort, sortTyp)
        {
        }
        /// <summary>
        /// Constructor taking the property or field to sort and whether to sort ascending or descending
        /// and the type of sort.
        /// </summary>
        /// <param name="sPropOrFieldNameToSort">The name of the property or field to sort</param>
        /// <param name="fDescendingSort">Whether to sort descending</param>
        /// <param name="sortTyp">The type of sorting to use on this property or field</param>
        public SortFieldAndDirection(string sPropOrFieldNameToSort, bool fDescendingSort, SortType sortTyp)
            : base(sPropOrFieldNameToSort, fDescendingSort, sortTyp)
        {
        }
        #endregion

        /// <summary>
        /// Returns false, because this object's name is a field name
        /// </summary>
        internal override bool NameIsPropertyName
        {
            // This flag tells the base class that the name is a field name.
            get { return false; }
        }
    }
}
