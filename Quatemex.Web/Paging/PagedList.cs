using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace Quatemex.Web.Paging
{
    /// <summary>
    /// A list of paged items
    /// </summary>
    /// <typeparam name="T">The model type of the collection</typeparam>
    public class PagedList<T> : IEnumerable<T>
    {
        private readonly IList<T> _pageItems;

        /// <summary>
        /// Default constructor
        /// </summary>
        /// <param name="items">The collection to page</param>
        /// <param name="pageSize">The number of items per page</param>
        /// <param name="pageNumber">The current page</param>
        public PagedList(IEnumerable<T> items, int pageSize, int pageNumber)
        {
            // The source is enumerated only once.
            var itemsList = items.ToList();
            // A size of zero or less, or one larger than the count, makes the whole list one page.
            // An empty list gives PageSize 0.
            PageSize = pageSize > itemsList.Count || pageSize <= 0 ? itemsList.Count : pageSize;
            // Negative numbers become 0, and numbers past the end become the last page. For
            // example, 25 items with size 10 and page 7 clamp to page 2.
            PageNumber = pageNumber > 0 && PageSize > 0 ? pageNumber > (itemsList.Count - 1) / PageSize ? (itemsList.Count - 1) / PageSize : pageNumber : 0;
            // Rounds up, so 25 items with size 10 give 3 pages.
            Pages = PageSize > 0 ? (itemsList.Count / PageSize) + (itemsList.Count % PageSize == 0 ? 0 : 1) : 0;
            HasNextPage = Pages > PageNumber + 1;
            HasPreviousPage = PageNumber > 0;

            _pageItems = itemsList
                .Skip(PageNumber * PageSize)
                .Take(PageSize)
                .ToList();
        }

        /// <summary>
        /// The maximum number of items per <see cref="PagedList{T}"/>
        /// </summary>
        public int PageSize { get; }

        /// <summary>
        /// The current page
        /// </summary>
        public int PageNumber { get; }

        /// <summary>
        /// The count of pages
        /// </summary>
        public int Pages { get; }

        /// <summary>
        /// Is their a subsequent page
        /// </summary>
        public bool HasNextPage { get; }

        /// <summary>
        /// Is their a previous page
        /// </summary>
        public bool HasPreviousPage { get; }

        public IEnumerator<T> GetEnumerator()
        {
            return _pageItems.GetEnumerator();
        }

        IEnumerator IEnumerable.GetEnumerator()
        {
            return GetEnumerator();
        }
    }
}
