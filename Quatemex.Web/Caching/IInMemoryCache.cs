/*
 * Cache contract that returns the value stored under a key, or gets it from a callback when
 * missing. It has sync and async forms, takes CacheKey or string keys, and accepts optional expiry
 * minutes.
 */
namespace Quatemex.Web.Caching
{
    using System;
    using System.Threading.Tasks;

    public interface IInMemoryCache
    {
        T GetOrSet<T>(CacheKey key, Func<T> callback, int? expirationMinutes = null) where T : class;
        T GetOrSet<T>(string key, Func<T> callback, int? expirationMinutes = null) where T : class;
        Task<T> GetOrSetAsync<T>(CacheKey key, Func<Task<T>> callback, int? expirationMinutes = null) where T : class;
        Task<T> GetOrSetAsync<T>(string key, Func<Task<T>> callback, int? expirationMinutes = null) where T : class;
    }
}
