/*
 * Lists image formats by name; Jpg and Jpeg are separate members.
 */
namespace Quatemex.Web.Extensions
{
    using System.Web;

    public enum ImageType
    {
        Jpg,
        Jpeg,
        Gif,
        Tiff,
        Png
    }
}
