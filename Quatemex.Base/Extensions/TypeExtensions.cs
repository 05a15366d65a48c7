/*
 * Tests whether a value of one type can be assigned to a variable of another, returning false
 * rather than throwing when either type is null.
 */
namespace Quatemex.Base.Extensions {

    using System;

    public static class TypeExtensions {

        public static bool CanBeTreatedAsType(this Type currentType, Type typeToCompareWith) {
            if (currentType == null || typeToCompareWith == null) {
                return false;
            }

            return typeToCompareWith.IsAssignableFrom(currentType);
        }

        public static bool CanBeTreatedAsType<T>(this Type currentType) => CanBeTreatedAsType(currentType, typeof(T));
    }
}
