namespace Quatemex.Base.Extensions {

    using System;

    public static class ArrayExtensions {

        /// <summary>
        /// Sets the given value to the default of the type '<typeparamref name="T"/>' for each element contained within the given array.
        /// </summary>
        /// <typeparam name="T">The type for elements in the array.</typeparam>
        /// <param name="array">The array to clear.</param>
        /// <exception cref="System.ArgumentNullException"><paramref name="array"/> is null.</exception>
        public static void Clear<T>(this T[] array) {
            // The array is cleared in place; its length does not change.
            if (array == null) {
                throw new ArgumentNullException(nameof(array));
            }

            // zero out the contents of the array.
            Array.Clear(array, 0, array.Length);
        }
    }
}
