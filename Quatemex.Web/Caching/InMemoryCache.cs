namespace Quatemex.Web.Caching
{
    using System;
    using System.Runtime.Caching;
    using System.Threading.Tasks;

    /// <summary>
    /// Stores entries in the process-wide MemoryCache.Default, so every instance shares the same
    /// entries and keys.
    /// </summary>
    public class InMemoryCache : IInMemoryCache
    {
        /// <summary>
        /// Returns the cached object
        /// If it's not in cache, then the cached object is added.
        /// </summary>
        /// <typeparam name="T">Type of T</typeparam>
        /// <param name="key">The unique key to use when caching</param>
        /// <param name="callback">The callback which will get the object to cache</param>
        /// <param name="expirationMinutes">Time the cache should last before it expires, defaults to 30 minutes</param>
        public T GetOrSet<T>(CacheKey key, Func<T> callback, int? expirationMinutes = null) where T : class
        {
            // Two CacheKeys with equal parts produce equal strings, so they reach the same entry.
            return GetOrSet(key.ToString(), callback, expirationMinutes);
        }

        /// <summary>
        /// Returns the cached object
        /// If it's not in cache, then the cached object is added.
        /// </summary>
        /// <typeparam name="T">Type of T</typeparam>
        /// <param name="key">The unique key to use when caching</param>
        /// <param name="callback">The callback which will get the object to cache</param>
        /// <param name="expirationMinutes">Time the cache should last before it expires, defaults to 30 minutes</param>
        public T GetOrSet<T>(string key, Func<T> callback, int? expirationMinutes = null) where T : class
        {
            // A stored value of a different type fails the pattern match, so the callback runs
            // again, and Add then leaves the existing entry in place.
            if (MemoryCache.Default.Get(key) is T returnedValue)
            {
                return returnedValue;
            }

            // Concurrent misses can each run the callback; Add keeps the first stored value, but
            // each caller gets back its own result.
            returnedValue = callback();
            // Absolute expiry on local time, 30 minutes by default; a callback result of null is
            // not stored, because MemoryCache rejects null values.
            if (returnedValue != null)
                MemoryCache.Default.Add(key, returnedValue, DateTime.Now.AddMinutes(expirationMinutes ?? 30));
            return returnedValue;
        }


        /// <summary>
        /// Returns the cached object
        /// If it's not in cache, then the cached object is added.
        /// </summary>
        /// <typeparam name="T">Type of T</typeparam>
        /// <param name="key">The unique key to use when caching</param>
        /// <param name="callback">The callback which will get the object to cache</param>
        /// <param name="expirationMinutes">Time the cache should last before it expires, defaults to 30 minutes</param>
        public async Task<T> GetOrSetAsync<T>(CacheKey key, Func<Task<T>> callback, int? expirationMinutes = null) where T : class
        {
            return await GetOrSetAsync(key.ToString(), callback, expirationMinutes);
        }
        
        /// <summary>
        /// Returns the cached object
        /// If it's not in cache, then the cached object is added.
        /// </summary>
        /// <typeparam name="T">Type of T</typeparam>
        /// <param name="key">The unique key to use when caching</param>
        /// <param name="callback">The callback which will get the object to cache</param>
        /// <param name="expirationMinutes">Time the cache should last before it expires, defaults to 30 minutes</param>
        public async Task<T> GetOrSetAsync<T>(string key, Func<Task<T>> callback, int? expirationMinutes = null) where T : class
        {
            if (MemoryCache.Default.Get(key) is T returnedValue)
            {
                return returnedValue;
            }

            // An exception thrown by the callback propagates and nothing is cached for the key.
            returnedValue = await callback();
            if (returnedValue != null)
                MemoryCache.Default.Add(key, returnedValue, DateTime.Now.AddMinutes(expirationMinutes ?? 30));
            return returnedValue;
        }
    }
}
