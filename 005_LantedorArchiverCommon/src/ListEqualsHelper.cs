/*
 * Compares two lists element by element, after an optional in-place sort. Equality comes either
 * from IEquatable or from a curried function. The overloads without a sortElement flag sort by
 * default.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace Lantedor.Archiver.Common
{
    public static class ListEqualsHelper
    {
        public static bool ListEquals<T>(List<T> first, List<T> second) where T:IEquatable<T>, IComparable<T>
        {
            return ListEquals(first, second, true);
        }

        public static bool ListEquals<T>(List<T> first, List<T> second, bool sortElement) where T : IEquatable<T>, IComparable<T>
        {
            return ListEquals(first, second, (x => y => x.Equals(y)),sortElement);
        }

        public static bool ListEquals<T>(List<T> first, List<T> second, Func<T, Func<T, bool>> equalsProvider) where T: IComparable<T>
        {
            return ListEquals(first, second, equalsProvider, true);
        }

        public static bool ListEquals<T>(List<T> first, List<T> second, Func<T, Func<T, bool>> equalsProvider, bool sortElement) where T : IComparable<T>
        {
            // Different counts return false before any sorting, so the lists are reordered only
            // when their counts match.
            if (first.Count != second.Count)
            {
                return false;
            }

            if (sortElement)
            {
                // Sorts the caller's own lists, so both stay sorted after the call; with
                // sortElement false, the elements must already line up by position.
                first.Sort();
                second.Sort();
            }

            for (int i = 0; i < first.Count; i++)
            {
                // Example: [3,1] and [1,3] are equal when sorted, but unequal with sortElement
                // false, because 3 is then compared with 1.
                if (!equalsProvider(first[i])(second[i]))
                {
                    return false;
                }
            }

            return true;
        }
    }
}
