using System.Collections.Generic;

namespace Lantedor.Archiver.Common
{
    public static class ExtensionMethods
    {
        /// <summary>
        /// The item only lets the compiler infer T, which helps with anonymous types; the returned
        /// list is empty and does not contain the item.
        /// </summary>
        public static List<T> CreateAnonymousList<T>(this T item)
        {
            return new List<T>();
        }
    }
}
