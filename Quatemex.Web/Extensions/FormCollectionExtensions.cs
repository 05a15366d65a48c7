/*
 * Returns true when every posted field except the anti-forgery token is null or empty; a form
 * holding no other keys also counts as empty.
 */
using System.Linq;
using System.Web.Mvc;

namespace Quatemex.Web.Extensions
{
    public static class FormCollectionExtensions
    {
        public static bool IsEmpty(this FormCollection formCollection)
        {
            return formCollection.AllKeys.Where(key => key != "__RequestVerificationToken")
                .All(key => string.IsNullOrEmpty(formCollection[key]));
        }
    }
}
