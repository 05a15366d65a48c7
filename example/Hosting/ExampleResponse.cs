using System;
using System.Collections.Generic;
using System.Linq;

namespace Quatemex.Example.Hosting
{
    /// <summary>
    /// The reply of the ASP.NET application domain.
    /// </summary>
    [Serializable]
    public class ExampleResponse
    {
        public int Status { get; set; }
        public List<KeyValuePair<string, string>> Headers { get; } = new List<KeyValuePair<string, string>>();
        public byte[] Body { get; set; }

        public string Header(string name) => Find(Headers, name);

        /// <summary>
        /// The first value of the header, whatever the case of its name.
        /// </summary>
        internal static string Find(IEnumerable<KeyValuePair<string, string>> headers, string name) =>
            headers.Where(x => string.Equals(x.Key, name, StringComparison.OrdinalIgnoreCase)).Select(x => x.Value).FirstOrDefault();
    }
}
