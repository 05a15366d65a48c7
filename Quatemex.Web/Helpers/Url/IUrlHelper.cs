/*
 * Contract for a component that returns a URL as a string.
 */
namespace Quatemex.Web.Helpers.Url
{
    using System.Web;

    public interface IUrlHelper
    {
        string GetUrl();
    }
}
