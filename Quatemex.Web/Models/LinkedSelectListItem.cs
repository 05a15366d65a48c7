/*
 * A select list option carrying one extra string value, LinkedValue.
 */
using System.Web.Mvc;

namespace Quatemex.Web.Models
{
    public class LinkedSelectListItem : SelectListItem
    {
        public string LinkedValue { get; set; }
    }
}
