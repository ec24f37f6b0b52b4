using System;
using System.Collections.Generic;
using System.Reflection;

namespace NortaTia
{
    /// <summary>
    /// Sorts a list on several keys at once: by the first key, then items that are equal on it by
    /// the second, and so on. Items equal on every key keep their order.
    /// </summary>
    public static class Sorting
    {
        public static List<T> MultiSort<T>(List<T> list, List<SortPropOrFieldAndDirection> sortKeys)
        {
            // An index tie-break keeps the sort stable, which List.Sort alone is not.
            List<KeyValuePair<int, T>> indexed = new List<KeyValuePair<int, T>>();
            for (int i = 0; i < list.Count; ++i)
            {
                indexed.Add(new KeyValuePair<int, T>(i, list[i]));
            }

            indexed.Sort(delegate(KeyValuePair<int, T> x, KeyValuePair<int, T> y)
            {
                foreach (SortPropOrFieldAndDirection key in sortKeys)
                {
                    int result = Compare(GetValue(x.Value, key), GetValue(y.Value, key), key.SortType);
                    if (result != 0) return key.DescendingSort ? -result : result;
                }
                return x.Key.CompareTo(y.Key);
            });

            List<T> sorted = new List<T>();
            foreach (KeyValuePair<int, T> item in indexed)
            {
                sorted.Add(item.Value);
            }
            return sorted;
        }

        private static object GetValue(object item, SortPropOrFieldAndDirection key)
        {
            const BindingFlags flags = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic;
            if (key.NameIsPropertyName)
            {
                return item.GetType().GetProperty(key.PropertyOrFieldName, flags).GetValue(item, null);
            }
            return item.GetType().GetField(key.PropertyOrFieldName, flags).GetValue(item);
        }

        private static int Compare(object x, object y, SortType sortType)
        {
            if (x == null || y == null) return (x == null ? 0 : 1) - (y == null ? 0 : 1);
            switch (sortType)
            {
                case SortType.eString:
                    return string.Compare(x.ToString(), y.ToString(), StringComparison.CurrentCulture);
                case SortType.eDoubleOrFloat:
                    return Convert.ToDouble(x).CompareTo(Convert.ToDouble(y));
                case SortType.eDateTime:
                    return Convert.ToDateTime(x).CompareTo(Convert.ToDateTime(y));
                case SortType.eByte:
                    return Convert.ToSByte(x).CompareTo(Convert.ToSByte(y));
                case SortType.eInteger:
                    return Convert.ToInt16(x).CompareTo(Convert.ToInt16(y));
                case SortType.eLong:
                    return Convert.ToInt32(x).CompareTo(Convert.ToInt32(y));
                default:
                    // The value's own type decides; values that cannot compare themselves are
                    // compared as strings.
                    IComparable comparable = x as IComparable;
                    if (comparable != null && x.GetType() == y.GetType()) return comparable.CompareTo(y);
                    return string.Compare(x.ToString(), y.ToString(), StringComparison.CurrentCulture);
            }
        }
    }
}
