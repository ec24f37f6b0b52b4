namespace NortaTia
{
    /// <summary>
    /// This is a sort key whose name refers to a property rather than a field. The constructors
    /// pass the name, the direction and the sort type straight to the base class.
    /// </summary>
    public class SortPropertyAndDirection : SortPropOrFieldAndDirection
    {
        #region constructors and destructors
        /// <summary>
        /// Default constructor
        /// </summary>
        public SortPropertyAndDirection()
        {
        }
        /// <summary>
        /// Constructor taking the property or field to sort
        /// </summary>
        /// <param name="sPropOrFieldNameToSort">The name of the property or field to sort</param>
        public SortPropertyAndDirection(string sPropOrFieldNameToSort)
            : base(sPropOrFieldNameToSort)
        {
        }
        /// <summary>
        /// Constructor taking the property or field to sort and whether to sort ascending or descending
        /// </summary>
        /// <param name="sPropOrFieldNameToSort">The name of the property or field to sort</param>
        /// <param name="fDescendingSort">Whether to sort descending</param>
        public SortPropertyAndDirection(string sPropOrFieldNameToSort, bool fDescendingSort)
            : base(sPropOrFieldNameToSort, fDescendingSort)
        {
        }
        /// <summary>
        /// Constructor taking the property or field to sort along with the sort type
        /// </summary>
        /// <param name="sPropOrFieldNameToSort">The name of the property or field to sort</param>
        /// <param name="sortTyp">The type of sorting to use on this property or field</param>
        public SortPropertyAndDirection(string sPropOrFieldNameToSort, SortType sortTyp)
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
        public SortPropertyAndDirection(string sPropOrFieldNameToSort, bool fDescendingSort, SortType sortTyp)
            : base(sPropOrFieldNameToSort, fDescendingSort, sortTyp)
        {
        }
        #endregion

        /// <summary>
        /// Returns true, because this object's name is a property name
        /// </summary>
        internal override bool NameIsPropertyName
        {
            // This flag tells the base class that the name is a property name.
            get { return true; }
        }
    }
}
