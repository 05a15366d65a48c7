/*
 * Adds a cache-busting version to content URLs. VersionedContent resolves the app-relative path
 * and appends ?v= followed by the file's last-write time in ticks. GetTicks keeps that value in
 * the ASP.NET cache per path for up to 12 hours. A file dependency drops the cached entry when the
 * file changes, so the next call reads the new time.
 */
using System;
using System.IO;
using System.Web;
using System.Web.Caching;
using System.Web.Mvc;

namespace Quatemex.Web.Extensions
{
    public static class UrlExtensions
    {
        private static long GetTicks(this UrlHelper helper, string path)
        {
            HttpContextBase http = helper.RequestContext.HttpContext;
            string cacheKey = "Ticks_" + path;

            if (http.Cache[cacheKey] != null)
            {
                return (long)http.Cache[cacheKey];
            }

            string phyPath = http.Server.MapPath(path);
            var info = new FileInfo(phyPath);

            CacheDependency dependency = new CacheDependency(phyPath);

            // A missing file gives 0, so its URL ends in ?v=0.
            long ticks = !info.Exists ? 0 : info.LastWriteTime.Ticks;

            http.Cache.Add(cacheKey,
                ticks,
                dependency,
                DateTime.Now.AddHours(12),
                TimeSpan.Zero,
                CacheItemPriority.Normal, null);

            return ticks;
        }

        public static string VersionedContent(this UrlHelper helper, string path)
        {
            string basePath = helper.Content(path);
            long ticks = GetTicks(helper, path);

            return $"{basePath}?v={ticks}";
        }
    }
}
