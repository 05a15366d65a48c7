/*
 * Renders HTML fragments for MVC views: an assembly version string, paging text and page links for
 * a PagedList, select elements (flat or grouped into optgroups, optionally with an extra data
 * attribute per option), checkbox lists bound to a model property, a bulleted list, and the bare
 * anti-forgery token value. The four select helpers share one sequence: they derive the field name
 * from the expression, merge attributes, add the validation CSS class when ModelState holds errors
 * for that field, then build option tags into a StringBuilder that becomes the select's InnerHtml.
 * The paging links use a zero-based page number and always carry the current page size.
 * CheckBoxListFor first marks items as selected from the model's current value, then hands off to
 * the private CheckBoxList renderer.
 */
using System;
using System.Reflection;
using System.Web.Mvc;
using System.Web.Mvc.Html;
using Quatemex.Web.Models;
using Quatemex.Web.Paging;
using System.Web.Routing;
using System.Text;
using System.Collections;
using System.Linq;
using Quatemex.Web.Extensions;
using System.Collections.Generic;
using System.Web;
using System.Linq.Expressions;

namespace Quatemex.Web.Helpers
{
    public static class HtmlExtensions
    {
        /// <summary>
        /// Reports the version of the assembly that declares T.
        /// </summary>
        public static MvcHtmlString Version<T>(this HtmlHelper htmlHelper)
        {
            return htmlHelper.Version(typeof(T));
        }

        /// <summary>
        /// The result is wrapped as MvcHtmlString, so Razor writes it out without HTML encoding.
        /// </summary>
        public static MvcHtmlString ToJson<T>(this HtmlHelper htmlHelper, T obj)
        {
            return MvcHtmlString.Create(obj.ToJson());
        }

        public static MvcHtmlString Version(this HtmlHelper htmlHelper, Type type)
        {
            AssemblyName assemblyName = type.Assembly.GetName();

            return new MvcHtmlString(string.Format("v{0}.{1}.{2} ({3})", assemblyName.Version.Major, assemblyName.Version.Minor, assemblyName.Version.Build, assemblyName.Version.Revision));
        }

        public static MvcHtmlString PagingInfo<T>(this HtmlHelper htmlHelper, PagedList<T> pagedList)
        {
            // PageNumber is zero-based, so it is shown plus one, and a page count of 0 is shown as
            // 1, so an empty result reads "Seite 1 / 1". For example, 10 items on PageNumber 2 of
            // 5 pages gives "10 Einträge auf Seite 3 / 5".
            return MvcHtmlString.Create(pagedList.Count() + " Einträge auf Seite " + (pagedList.PageNumber + 1) + " / " + (pagedList.Pages == 0 ? 1 : pagedList.Pages));
        }

        public static MvcHtmlString CurrentPage<T>(this HtmlHelper htmlHelper, PagedList<T> pagedList)
        {
            // Shows the zero-based PageNumber as a one-based number.
            return MvcHtmlString.Create(string.Format("<span>{0}</span>", pagedList.PageNumber + 1));
        }

        public static MvcHtmlString FirstPageLink<T>(this HtmlHelper htmlHelper, PagedList<T> pagedList, string actionName, string controllerName)
        {
            if (pagedList.HasPreviousPage)
            {
                // Rendered only when a previous page exists, and it targets page index 0 with the
                // current size. The empty attribute dictionary selects the ActionLink overload
                // that takes RouteValueDictionary route values.
                return htmlHelper.ActionLink("«", actionName, controllerName, new RouteValueDictionary() { { "page", 0 }, { "size", pagedList.PageSize } }, new RouteValueDictionary() { });
            }
            return MvcHtmlString.Empty;
        }

        public static MvcHtmlString PreviousPageLink<T>(this HtmlHelper htmlHelper, PagedList<T> pagedList, string actionName, string controllerName)
        {
            if (pagedList.HasPreviousPage)
            {
                // Targets PageNumber - 1, so on PageNumber 3 the link carries page=2.
                return htmlHelper.ActionLink("‹", actionName, controllerName, new RouteValueDictionary() { { "page", pagedList.PageNumber - 1 }, { "size", pagedList.PageSize } }, new RouteValueDictionary() { });
            }
            return MvcHtmlString.Empty;
        }

        public static MvcHtmlString LastPageLink<T>(this HtmlHelper htmlHelper, PagedList<T> pagedList, string actionName, string controllerName)
        {
            if (pagedList.HasNextPage)
            {
                // The last page index is Pages - 1 because pages are zero-based, so with 5 pages
                // the link carries page=4.
                return htmlHelper.ActionLink("»", actionName, controllerName, new RouteValueDictionary() { { "page", pagedList.Pages - 1 }, { "size", pagedList.PageSize } }, new RouteValueDictionary() { });
            }
            return MvcHtmlString.Empty;
        }

        public static MvcHtmlString NextPageLink<T>(this HtmlHelper htmlHelper, PagedList<T> pagedList, string actionName, string controllerName)
        {
            if (pagedList.HasNextPage)
            {
                // Targets PageNumber + 1 with the same page size, and is rendered only when
                // HasNextPage is true.
                return htmlHelper.ActionLink("›", actionName, controllerName, new RouteValueDictionary() { { "page", pagedList.PageNumber + 1 }, { "size", pagedList.PageSize } }, new RouteValueDictionary() { });
            }
            return MvcHtmlString.Empty;
        }

        /// <summary>
        /// Each dictionary key becomes an optgroup label, and its items become that group's
        /// options, in dictionary enumeration order.
        /// </summary>
        public static MvcHtmlString DropDownListFor<TModel, TProperty>(
    this HtmlHelper htmlHelper,
    Expression<Func<TModel, TProperty>> expression,
    IDictionary<string, IEnumerable<SelectListItem>> groups,
    object htmlAttributes)
        {
            // For m => m.Address.City this yields "Address.City", which is used both as the name
            // attribute and as the ModelState lookup key.
            var name = ExpressionHelper.GetExpressionText(expression);
            var select = new TagBuilder("select");

            // The name is merged before htmlAttributes, and MergeAttributes does not replace
            // existing keys, so a "name" entry in htmlAttributes is ignored here.
            select.MergeAttribute("name", name);
            select.MergeAttributes(HtmlHelper.AnonymousObjectToHtmlAttributes(htmlAttributes));

            // Validation
            var fullHtmlFieldName = htmlHelper.ViewContext.ViewData.TemplateInfo.GetFullHtmlFieldName(name);
            ModelState modelState;
            // The full name includes any template prefix, so inside an editor template for
            // "Customer" the key becomes "Customer.Address.City". The class is added only when
            // that entry has at least one error.
            if (htmlHelper.ViewData.ModelState.TryGetValue(fullHtmlFieldName, out modelState) && modelState.Errors.Count > 0)
            {
                select.AddCssClass(HtmlHelper.ValidationInputCssClassName);
            }

            StringBuilder selectList = new StringBuilder();
            foreach (var group in groups)
            {
                TagBuilder groupTag = new TagBuilder("optgroup");
                groupTag.MergeAttribute("label", group.Key);

                StringBuilder optionStringBuilder = new StringBuilder();
                foreach (var item in group.Value)
                {
                    var option = new TagBuilder("option");
                    option.MergeAttribute("value", item.Value);

                    // Selection comes only from each item's Selected flag. Posted ModelState
                    // values are not consulted.
                    if (item.Selected)
                    {
                        option.MergeAttribute("selected", "selected");
                    }

                    // SetInnerText HTML-encodes the display text, and TagBuilder encodes attribute
                    // values such as the value attribute.
                    option.SetInnerText(item.Text);
                    optionStringBuilder.Append(option);
                }

                // Add the inner options to the group
                groupTag.InnerHtml = optionStringBuilder.ToString();

                // Add the group to the string builder that is used to hold all the options
                selectList.Append(groupTag);
            }

            // Add all the inner options to the select
            select.InnerHtml = selectList.ToString();
            return MvcHtmlString.Create(select.ToString());
        }

        /// <summary>
        /// Same as the grouped DropDownListFor but without optgroups. Here htmlAttributes are
        /// merged before the name, so a "name" entry in htmlAttributes takes precedence over the
        /// expression-derived name.
        /// </summary>
        public static MvcHtmlString MyDropDownListFor<TModel, TProperty>(this HtmlHelper htmlHelper, Expression<Func<TModel, TProperty>> expression, IEnumerable<SelectListItem> items, object htmlAttributes)
        {
            var name = ExpressionHelper.GetExpressionText(expression);
            var select = new TagBuilder("select");

            select.MergeAttributes(HtmlHelper.AnonymousObjectToHtmlAttributes(htmlAttributes));
            select.MergeAttribute("name", name);

            // Validation
            var fullHtmlFieldName = htmlHelper.ViewContext.ViewData.TemplateInfo.GetFullHtmlFieldName(name);
            ModelState modelState;
            if (htmlHelper.ViewData.ModelState.TryGetValue(fullHtmlFieldName, out modelState) && modelState.Errors.Count > 0)
            {
                select.AddCssClass(HtmlHelper.ValidationInputCssClassName);
            }

            StringBuilder itemsStringBuilder = new StringBuilder();
            foreach (var item in items)
            {
                var option = new TagBuilder("option");
                option.MergeAttribute("value", item.Value);

                if (item.Selected)
                {
                    option.MergeAttribute("selected", "selected");
                }

                option.SetInnerText(item.Text);
                itemsStringBuilder.Append(option);
            }
            select.InnerHtml = itemsStringBuilder.ToString();
            return MvcHtmlString.Create(select.ToString());
        }

        /// <summary>
        /// Kept in one field so that the rendered options and GetLinkedDropDownListAttributeName
        /// always use the same attribute name.
        /// </summary>
        private static readonly string LdoAttributeName = "data-ldo";

        /// <summary>
        /// Exposes the option attribute name so views can refer to it without repeating the
        /// literal.
        /// </summary>
        public static IHtmlString GetLinkedDropDownListAttributeName()
        {
            return MvcHtmlString.Create(LdoAttributeName);
        }

        /// <summary>
        /// Grouped select like DropDownListFor, except each option also carries the item's
        /// LinkedValue under the data-ldo attribute.
        /// </summary>
        public static MvcHtmlString MyLinkedDropDownListFor<TModel, TProperty>(
    this HtmlHelper htmlHelper,
    Expression<Func<TModel, TProperty>> expression,
    IDictionary<string, IEnumerable<LinkedSelectListItem>> groups,
    object htmlAttributes)
        {
            var name = ExpressionHelper.GetExpressionText(expression);
            var select = new TagBuilder("select");

            select.MergeAttribute("name", name);
            select.MergeAttributes(HtmlHelper.AnonymousObjectToHtmlAttributes(htmlAttributes));

            // Validation
            var fullHtmlFieldName = htmlHelper.ViewContext.ViewData.TemplateInfo.GetFullHtmlFieldName(name);
            ModelState modelState;
            if (htmlHelper.ViewData.ModelState.TryGetValue(fullHtmlFieldName, out modelState) && modelState.Errors.Count > 0)
            {
                select.AddCssClass(HtmlHelper.ValidationInputCssClassName);
            }

            StringBuilder selectList = new StringBuilder();
            foreach (var group in groups)
            {
                TagBuilder groupTag = new TagBuilder("optgroup");
                groupTag.MergeAttribute("label", group.Key);

                StringBuilder optionStringBuilder = new StringBuilder();
                foreach (var item in group.Value)
                {
                    var option = new TagBuilder("option");
                    option.MergeAttribute("value", item.Value);
                    // Written alongside the value, so each option carries both its own value and
                    // its linked value.
                    option.MergeAttribute(LdoAttributeName, item.LinkedValue);

                    if (item.Selected)
                    {
                        option.MergeAttribute("selected", "selected");
                    }

                    option.SetInnerText(item.Text);
                    optionStringBuilder.Append(option);
                }

                // Add the inner options to the group
                groupTag.InnerHtml = optionStringBuilder.ToString();

                // Add the group to the string builder that is used to hold all the options
                selectList.Append(groupTag);
            }

            // Add all the inner options to the select
            select.InnerHtml = selectList.ToString();
            return MvcHtmlString.Create(select.ToString());
        }

        /// <summary>
        /// Flat, non-grouped form of the linked select. Unlike MyDropDownListFor, the name is
        /// merged first, so it wins over a "name" in htmlAttributes.
        /// </summary>
        public static MvcHtmlString MyLinkedDropDownListFor<TModel, TProperty>(this HtmlHelper htmlHelper, Expression<Func<TModel, TProperty>> expression, IEnumerable<LinkedSelectListItem> items, object htmlAttributes)
        {
            var name = ExpressionHelper.GetExpressionText(expression);
            var select = new TagBuilder("select");

            select.MergeAttribute("name", name);
            select.MergeAttributes(HtmlHelper.AnonymousObjectToHtmlAttributes(htmlAttributes));

            // Validation
            var fullHtmlFieldName = htmlHelper.ViewContext.ViewData.TemplateInfo.GetFullHtmlFieldName(name);
            ModelState modelState;
            if (htmlHelper.ViewData.ModelState.TryGetValue(fullHtmlFieldName, out modelState) && modelState.Errors.Count > 0)
            {
                select.AddCssClass(HtmlHelper.ValidationInputCssClassName);
            }

            StringBuilder itemsStringBuilder = new StringBuilder();
            foreach (var item in items)
            {
                var option = new TagBuilder("option");
                option.MergeAttribute("value", item.Value);
                option.MergeAttribute(LdoAttributeName, item.LinkedValue);

                if (item.Selected)
                {
                    option.MergeAttribute("selected", "selected");
                }

                option.SetInnerText(item.Text);
                itemsStringBuilder.Append(option);
            }
            select.InnerHtml = itemsStringBuilder.ToString();
            return MvcHtmlString.Create(select.ToString());
        }

        /// <summary>
        /// Returns only the token string for use in script-built AJAX posts, by removing the exact
        /// literal prefix and suffix of the input markup.
        /// </summary>
        public static MvcHtmlString AntiForgeryTokenForAjaxPost(this HtmlHelper htmlHelper)
        {
            string antiforgeryInputTag = htmlHelper.AntiForgeryToken().ToString();

            // Above gets the following: <input name="__RequestVerificationToken" type="hidden" value="..." />

            // We just need the value
            string tokenWithSuffix = antiforgeryInputTag.Replace(@"<input name=""__RequestVerificationToken"" type=""hidden"" value=""", "");
            // For <input name="__RequestVerificationToken" type="hidden" value="abc" /> the first
            // Replace leaves abc" /> and this one leaves abc.
            string tokenValue = tokenWithSuffix.Replace(@""" />", "");
            // If either Replace changed nothing, the markup did not match the expected shape, and
            // returning it would yield HTML rather than a bare token, so the method throws
            // instead.
            if (antiforgeryInputTag == tokenWithSuffix || tokenWithSuffix == tokenValue)
            {
                throw new InvalidOperationException("Oops! The Html.AntiForgeryToken() method seems to return something unexpected.");
            }
            return new MvcHtmlString(tokenValue);
        }

        /// <summary>
        /// Reads the property's current value through ModelMetadata and marks matching items as
        /// selected before rendering. The items passed in have their Selected flags overwritten.
        /// </summary>
        public static MvcHtmlString CheckBoxListFor<TModel, TProperty>(this HtmlHelper<TModel> htmlHelper, Expression<Func<TModel, TProperty>> expression, IEnumerable<SelectListItem> items, bool setValueAsId = false, object htmlAttributes = null)
        {
            var propertyName = ExpressionHelper.GetExpressionText(expression);
            var propertyValues = ModelMetadata.FromLambdaExpression(expression, htmlHelper.ViewData).Model;
            items = GetCheckboxListWithDefaultValues(propertyValues, items);
            return htmlHelper.CheckBoxList(propertyName, items, setValueAsId, htmlAttributes);
        }

        /// <summary>
        /// Each item becomes a label with class "checkbox" that wraps a checkbox input followed by
        /// the item text. All inputs share one name, so the checked values post as multiple values
        /// under that key. htmlAttributes go on the label with replace enabled, so a "class" entry
        /// there replaces "checkbox".
        /// </summary>
        private static MvcHtmlString CheckBoxList(this HtmlHelper htmlHelper, string name, IEnumerable<SelectListItem> items, bool setValueAsId = false, object htmlAttributes = null)
        {
            StringBuilder sb = new StringBuilder();
            foreach (var item in items)
            {
                TagBuilder builder = new TagBuilder("label");
                builder.MergeAttribute("class", "checkbox");
                builder.MergeAttributes(new RouteValueDictionary(htmlAttributes), true);

                TagBuilder i = new TagBuilder("input");
                i.MergeAttribute("type", "checkbox");
                i.MergeAttribute("name", name);
                // Falls back to the text when an item has no value, which matches how
                // GetCheckboxListWithDefaultValues compares items.
                i.MergeAttribute("value", item.Value ?? item.Text);

                // Validation
                var fullHtmlFieldName = htmlHelper.ViewContext.ViewData.TemplateInfo.GetFullHtmlFieldName(name);
                ModelState modelState;
                // The lookup is the same for every item, so when the field has errors every
                // checkbox gets the validation class.
                if (htmlHelper.ViewData.ModelState.TryGetValue(fullHtmlFieldName, out modelState) && modelState.Errors.Count > 0)
                {
                    i.AddCssClass(HtmlHelper.ValidationInputCssClassName);
                }


                if (item.Selected == true)
                {
                    i.MergeAttribute("checked", "checked");
                }

                if (setValueAsId == true)
                { 
                    // Uses the item value as the element id, so values must be unique per page for
                    // the ids to stay distinct.
                    i.MergeAttribute("id", item.Value);
                }

                // InnerHtml is not encoded, so the text is encoded here explicitly. The input is
                // self-closing and comes before the text inside the label.
                builder.InnerHtml = i.ToString(TagRenderMode.SelfClosing) + HttpUtility.HtmlEncode(item.Text);
                sb.Append(builder);
            }
            return new MvcHtmlString(sb.ToString());
        }

        /// <summary>
        /// When the model value is not enumerable, including null, the list is returned unchanged
        /// with its existing Selected flags.
        /// </summary>
        private static IEnumerable<SelectListItem> GetCheckboxListWithDefaultValues(object defaultValues, IEnumerable<SelectListItem> selectList)
        {
            var defaultValuesList = defaultValues as IEnumerable;
            if (defaultValuesList == null)
            {
                return selectList;
            }

            // Model values are converted with the current culture and compared case-insensitively.
            // For example, a model value of [1, 3] gives {"1", "3"}.
            var stringValues = new HashSet<string>(defaultValuesList.Cast<object>().Select(value => Convert.ToString(value, System.Globalization.CultureInfo.CurrentCulture)), StringComparer.OrdinalIgnoreCase);
            var newSelectList = new List<SelectListItem>();

            foreach (var item in selectList)
            {
                // With {"1", "3"}, an item with value "3" is checked and one with value "2" is
                // unchecked, even if it was preselected. Items without a value are matched on
                // their text.
                item.Selected = item.Value == null ? stringValues.Contains(item.Text) : stringValues.Contains(item.Value);
                newSelectList.Add(item);
            }

            return newSelectList;
        }  

        /// <summary>
        /// Renders each string as an li inside a ul. Attributes are merged only when given, and an
        /// empty sequence yields an empty ul.
        /// </summary>
        public static MvcHtmlString ListFor(this HtmlHelper helper, IEnumerable<string> items, object htmlAttributes = null)
        {
            var ul = new TagBuilder("ul");

            if (htmlAttributes != null)
            {
                ul.MergeAttributes(HtmlHelper.AnonymousObjectToHtmlAttributes(htmlAttributes));
            }

            StringBuilder sb = new StringBuilder();
            foreach (var item in items)
            {
                var li = new TagBuilder("li");
                // SetInnerText encodes each string, so markup in items is shown as text.
                li.SetInnerText(item);
                sb.Append(li);
            }

            ul.InnerHtml = sb.ToString();

            return MvcHtmlString.Create(ul.ToString());
        }
    }
}
