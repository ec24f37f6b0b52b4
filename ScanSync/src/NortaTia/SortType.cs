using System;

namespace NortaTia
{
	/// <summary>
	/// Specifies the sort type to use. Use eUsePropertyOrFieldType
	/// to let the comparer figure out the type for you.
	/// </summary>
	public enum SortType
	{
			/// <summary>
		/// Specifies to use the type of the sort property or field. Reflection
		/// is used to figure out the type and an appropriate comparer is chosen based 
		/// on it. If the comparer is unable to determine the type of the sort propery
		/// or field the values are compared as strings.
		/// </summary>
		eUsePropertyOrFieldType,

		/// <summary>
		/// Just cast the values to a string and compare. 
		/// </summary>
		eString,

		/// <summary>
		/// Cast the values to doubles and compare.
		/// </summary>
		eDoubleOrFloat,

		/// <summary>
		/// Cast the values to DateTimes and compare.
		/// </summary>
		eDateTime,

		/// <summary>
		/// Cast the values to Int8 and compare.
		/// </summary>
		eByte,

		/// <summary>
		/// Cast the values to Int16 and compare.
		/// </summary>
		eInteger,

		/// <summary>
		/// Cast the values to Int32 and compare.
		/// </summary>
		eLong
	}

}
