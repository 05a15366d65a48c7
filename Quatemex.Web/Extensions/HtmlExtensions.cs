/*
 * Builds HTML fragments for Razor views: anchors, joined fragments, img tags carrying inline
 * base64 data URIs, and inline SVG markup read from a site file. Each HtmlHelper overload only
 * forwards to a static builder, so the same markup can also be produced outside a view. Attributes
 * are passed as objects whose properties become attributes: through RouteValueDictionary for
 * anchors and images, and through reflection for SVG.
 */
using System;
using System.Web;
using System.Web.Mvc;
using System.Xml.Linq;
using System.Linq;

namespace Quatemex.Web.Extensions
{
    public static class HtmlExtensions
    {
        public static MvcHtmlString A(this HtmlHelper htmlHelper, string href, object innerHtml, object htmlAttributes = null)
        {
            return A(href, innerHtml, htmlAttributes);
        }

        public static MvcHtmlString A(string href, object innerHtml, object htmlAttributes = null)
        {
            var builder = new TagBuilder("a");
            builder.MergeAttribute("href", href);
            // InnerHtml is set without encoding, so the text from innerHtml's ToString is emitted
            // as markup. A null innerHtml throws.
            builder.InnerHtml = innerHtml.ToString();
            // Because replaceExisting is true, an href property in htmlAttributes overrides the
            // href argument.
            builder.MergeAttributes(new System.Web.Routing.RouteValueDictionary(htmlAttributes), true);

            return new MvcHtmlString(builder.ToString(TagRenderMode.Normal));
        }


        public static MvcHtmlString Concat(params MvcHtmlString[] htmlStrings)
        {
            // The fragments' string forms are joined and Windows line breaks are removed, so
            // "<b>\r\n</b>" becomes "<b></b>"; a lone "\n" is kept.
            string all = string.Concat<MvcHtmlString>(htmlStrings).Replace("\r\n", "");
            return MvcHtmlString.Create(all);
        }

        public static MvcHtmlString Image(this HtmlHelper htmlHelper, byte[] bytes)
        {
            return Image(htmlHelper, bytes, null);
        }

        public static MvcHtmlString Image(this HtmlHelper htmlHelper, byte[] bytes, string alt)
        {
            return Image(htmlHelper, bytes, alt, ImageType.Jpg);
        }

        public static MvcHtmlString Image(this HtmlHelper htmlHelper, byte[] bytes, string alt, ImageType imageType)
        {
            return Image(htmlHelper, bytes, alt, imageType, null);
        }

        public static MvcHtmlString Image(this HtmlHelper htmlHelper, byte[] bytes, string alt, ImageType imageType,
            object htmlAttributes)
        {
            var builder = new TagBuilder("img");

            // Png, for example, gives "data:image/png;base64," followed by the Base64 text of the
            // bytes. A null byte array makes Convert.ToBase64String throw.
            string source = "data:image/" + GetImageType(imageType) + ";base64," + Convert.ToBase64String(bytes);
            builder.Attributes.Add("src", source);

            if (!string.IsNullOrWhiteSpace(alt))
            {
                builder.Attributes.Add("alt", alt);
            }

            // Without the replace flag, src and any alt already set are kept, so htmlAttributes
            // cannot override them.
            builder.MergeAttributes(new System.Web.Routing.RouteValueDictionary(htmlAttributes));

            return new MvcHtmlString(builder.ToString(TagRenderMode.SelfClosing));
        }

        /// <summary>
        /// Any value not listed falls back to "jpg", the same subtype as Jpg.
        /// </summary>
        private static string GetImageType(ImageType imageType)
        {
            switch (imageType)
            {
                case ImageType.Jpg:
                    return "jpg";
                case ImageType.Jpeg:
                    return "jpeg";
                case ImageType.Gif:
                    return "gif";
                case ImageType.Png:
                    return "png";
                case ImageType.Tiff:
                    return "tiff";
                default:
                    return "jpg";
            }
        }
        
        public static MvcHtmlString Svg(this HtmlHelper htmlHelper, string path, object htmlAttributes = null, object svgAttributes = null)
        {
            return Svg(path, htmlAttributes, svgAttributes);
        }

        public static MvcHtmlString Svg(string path, object htmlAttributes = null, object svgAttributes = null)
        {
            // MapPath needs HttpContext.Current and so works only during a request. A path that
            // maps to no existing file fails later, in XDocument.Load.
            string filePath = HttpContext.Current.Server.MapPath(path);
            if (string.IsNullOrEmpty(filePath))
            {
                throw new Exception("file not found");
            }

            var document = XDocument.Load(filePath);
            var htmlProps = htmlAttributes?.GetType().GetProperties();

            if (document.Root == null)
            {
                throw new Exception("no root element present");
            }
            
            if (htmlProps != null)
            {
                foreach (var prop in htmlProps)
                {
                    // Either branch leaves the root attribute holding the property's value, so
                    // htmlAttributes override attributes already in the file. Property names are
                    // used exactly as written.
                    if (document.Root.Attribute(prop.Name) == null)
                    {
                        document.Root.Add(new XAttribute(prop.Name,
                            prop.GetValue(htmlAttributes, null)));
                    }
                    else
                    {
                        document.Root.SetAttributeValue(prop.Name, prop.GetValue(htmlAttributes, null));
                    }
                }
            }

            var svgProps = svgAttributes?.GetType().GetProperties();

            if (svgProps != null)
            {
                // svgAttributes are added to every path element at any depth, matched by local
                // name so that the SVG namespace is ignored. A path element that already carries
                // one of these attributes makes Add throw.
                foreach (var element in document.Root.Descendants().Where(x => x.Name.LocalName == "path"))
                {
                    foreach (var prop in svgProps)
                    {
                        element.Add(new XAttribute(prop.Name,
                            prop.GetValue(svgAttributes, null)));
                    }
                }
            }

            // XDocument.ToString leaves out any XML declaration, so the result can be placed
            // directly inside HTML.
            return new MvcHtmlString(document.ToString());
        }
    }
}
