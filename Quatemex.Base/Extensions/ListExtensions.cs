namespace Quatemex.Base.Extensions {

    using System.Collections.Generic;

    /// <summary>
    /// Adds items conditionally so call sites avoid an explicit if around List.Add.
    /// </summary>
    public static class ListExtensions {

        /// <summary>
        /// Sample code:
        ///
        ///  references.AddIf(reference, condition);
        /// </summary>
        public static void AddIf<T>(this List<T> list, T item, bool condition) {
            if (condition) {
                list.Add(item);
            }
        }

        /// <summary>
        /// Sample code:
        ///
        ///  references.AddIf(reference, (list, item) => list.Any(x => x.Number == reference.Number));
        /// </summary>
        public static void AddIf<T>(this List<T> list, T item, System.Func<List<T>, T, bool> conditionFunc) {
            // The condition receives the list before the item is added, so it can check for
            // duplicates.
            if (conditionFunc(list, item)) {
                list.Add(item);
            }
        }

        /// <summary>
        /// Adds every item in order, for lists known only by IList.
        /// </summary>
        public static void AddRange<T>(this IList<T> list, IEnumerable<T> items) {
            foreach (var item in items) {
                list.Add(item);
            }
        }
    }
}
