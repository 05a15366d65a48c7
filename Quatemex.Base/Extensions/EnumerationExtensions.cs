namespace Quatemex.Base.Extensions {

    using System;
    using System.Linq;
    using System.Reflection;

    using Quatemex.Base.Attributes;

    public static class EnumerationExtensions {

        /// <summary>
        /// Get the attribute of an enum value with the target type
        /// </summary>
        /// <typeparam name="T">Attribute type</typeparam>
        /// <param name="value">Enum value with attribute</param>
        /// <returns>Attribute with type <typeparamref name="T"/></returns>
        public static T GetAttribute<T>(this Enum value) {
            // Flag combinations and undefined values produce a name with no matching member, so
            // the result is default.
            var enumType = value.GetType();
            var name = value.ToString();
            var enumMembers = enumType.GetMember(name);

            if (enumMembers.Length > 0) {
                // Only the first member with that name is read; the first attribute of type T
                // wins.
                return Attribute.GetCustomAttributes(enumMembers[0]).OfType<T>().FirstOrDefault();
            }

            return default;
        }

        /// <summary>
        /// Get the decription by enum type
        /// </summary>
        public static string GetDescription(Enum value) => value.GetAttribute<DescriptionAttribute>()?.Description;
    }
}
