/*
 * Plain property bag describing one HTTP request and its response, along with logging details such
 * as level, thread, message and any exception; it holds no logic.
 */
using System;

namespace Quatemex.Web.Models
{
    public class RequestInfo
    {
        public string Source { get; set; }
        public string Controller { get; set; }
        public string Action { get; set; }
        public string Machine { get; set; }
        public string Referrer { get; set; }
        public string RequestIp { get; set; }
        public string RequestContentType { get; set; }
        public string RequestContentBody { get; set; }
        public string RequestUri { get; set; }
        public string RequestMethod { get; set; }
        /// <summary>
        /// RequestTimestamp and ResponseTimestamp are set separately; this class never computes
        /// their difference.
        /// </summary>
        public DateTime RequestTimestamp { get; set; }
        public string ResponseContentType { get; set; }
        public int ResponseStatusCode { get; set; }
        public DateTime ResponseTimestamp { get; set; }
        public string User { get; set; }
        public string UserAgent { get; set; }
        public string Level { get; set; }
        /// <summary>
        /// Exception and ExceptionMessage are independent properties; nothing here keeps them in
        /// step.
        /// </summary>
        public Exception Exception { get; set; }
        public string ExceptionMessage { get; set; }
        public string Thread { get; set; }
        public string Message { get; set; }
    }
}
