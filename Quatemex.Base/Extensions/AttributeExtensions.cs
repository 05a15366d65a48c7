namespace Quatemex.Base.Extensions {

    using System;
    using System.Linq;

    public static class AttributeExtensions {

        /// <summary>
        /// Get the attribute on the target Type (commonly uses on Enums)
        /// </summary>
        /// <returns>Attribute defined in the valueSelector</returns>
        public static TValue GetAttributeValue<TAttribute, TValue>(
            this Type type,
            Func<TAttribute, TValue> valueSelector)
            where TAttribute : Attribute {
            // Inherited attributes count; when there are several, the first returned is used.
            // Without one, default(TValue) is returned and the selector is never called.
            if (!(type.GetCustomAttributes(typeof(TAttribute), true).FirstOrDefault() is TAttribute attribute)) {
                return default(TValue);
            }

            return valueSelector(attribute);
        }
    }
}
