using System.Collections.Generic;

namespace Quatemex.Web.Paging
{
    public static class EnumerableExtensions
    {
        /// <summary>
        /// Create a new <see cref="PagedList{T}"/> from any IEnumerable collection
        /// </summary>
        /// <typeparam name="T">The type of collection</typeparam>
        /// <param name="items">The collection of items</param>
        /// <param name="pageSize">The number of items per page</param>
        /// <param name="pageNumber">The page to show</param>
        /// <returns>A new <see cref="PagedList{T}"/></returns>
        public static PagedList<T> ToPagedList<T>(this IEnumerable<T> items, int pageSize, int pageNumber)
        {
            return new PagedList<T>(items, pageSize, pageNumber);
        }
    }
}
