using System;
using System.Collections.Generic;

namespace Quatemex.Example.Hosting
{
    /// <summary>
    /// An HTTP request as it is handed across to the ASP.NET application domain.
    /// </summary>
    [Serializable]
    public class ExampleRequest
    {
        public string Method { get; set; } = "GET";
        public string Path { get; set; } = "/";
        public string Query { get; set; } = string.Empty;
        public List<KeyValuePair<string, string>> Headers { get; set; } = new List<KeyValuePair<string, string>>();
        public byte[] Body { get; set; } = new byte[0];
        public string RemoteAddress { get; set; } = "127.0.0.1";
    }
}
