/*
 * Models of the example: the paged catalog, with color and tags, that Home/Index shows, and the
 * order that Home/Echo binds and returns.
 */
using System.Collections.Generic;
using Quatemex.Web.Paging;

namespace Quatemex.Example
{
    public class CatalogModel
    {
        public PagedList<string> Items { get; set; }
        public string Color { get; set; }
        public IEnumerable<string> Tags { get; set; }
    }

    public class Order
    {
        public string Name { get; set; }
        public int Quantity { get; set; }
    }
}
