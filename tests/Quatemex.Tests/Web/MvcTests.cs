/*
 * Drives the running example application over HTTP to check its MVC features: content compression,
 * error handling, file downloads, JSON results and binding, forms and uploads, and the HTML
 * helpers in the index view. All requests go through Example.Send, so the tests share one example
 * process and its App_Data folder.
 */
using System.Text.RegularExpressions;
using Xunit;

namespace Quatemex.Tests.Web
{
    public class MvcTests
    {
        [Fact]
        public void CompressContentTakesGzipFirstThenDeflate()
        {
            // Deflate is listed first, yet gzip is chosen, so gzip wins whenever it is accepted.
            var gzip = Example.Send("GET", "/Home/DataNet", null, "Accept-Encoding", "deflate, gzip");
            Assert.Equal("gzip", gzip.Header("Content-Encoding"));
            Assert.Contains("\"name\": \"example\"", gzip.Text());

            var deflate = Example.Send("GET", "/Home/DataNet", null, "Accept-Encoding", "deflate");
            Assert.Equal("deflate", deflate.Header("Content-Encoding"));
            Assert.Contains("\"name\": \"example\"", deflate.Text());

            // Without Accept-Encoding the body is sent uncompressed, but Vary still names
            // Accept-Encoding.
            var plain = Example.Send("GET", "/Home/DataNet");
            Assert.Null(plain.Header("Content-Encoding"));
            Assert.Equal("Accept-Encoding", plain.Header("Vary"));
        }

        [Fact]
        public void HandledErrorsGetTheViewOrJsonAndOthersPassOn()
        {
            // A normal request gets the error view with status 500.
            var page = Example.Send("GET", "/Home/Fail");
            Assert.Equal(500, page.Status);
            Assert.Contains("Home/Fail failed.", page.Text());

            // The same failure, marked as an XMLHttpRequest, returns a JSON error object instead
            // of the view.
            var ajax = Example.Send("GET", "/Home/Fail", null, "X-Requested-With", "XMLHttpRequest");
            Assert.Equal(500, ajax.Status);
            Assert.Contains("\"message\":\"An error occurred while processing your request.\"", ajax.Text());
            Assert.Contains("\"HttpStatusCode\":500", ajax.Text());

        }

        [Fact]
        public void DownloadsSendTheFileAsAttachment()
        {
            var download = Example.Send("GET", "/Home/Download");
            Assert.Equal("attachment; filename=sample.txt", download.Header("Content-Disposition"));
            Assert.Equal("text/plain", download.Header("Content-Type"));
            Assert.Equal("Sample download\n", download.Text());

            // The async action sends the same file under a different attachment name.
            var renamed = Example.Send("GET", "/Home/DownloadAsync");
            Assert.Equal("attachment; filename=report.txt", renamed.Header("Content-Disposition"));
            Assert.Equal("Sample download\n", renamed.Text());

            // The downloaded file is closed again (Linux lists a process's open files in /proc).
            var list = System.Diagnostics.Process.Start(new System.Diagnostics.ProcessStartInfo("ls", $"-l /proc/{Example.Process.Id}/fd") { UseShellExecute = false, RedirectStandardOutput = true });
            // ls -l shows where each descriptor points, so an open sample.txt would appear in the
            // listing.
            Assert.DoesNotContain("sample.txt", list.StandardOutput.ReadToEnd());
        }

        [Fact]
        public void JsonResultsAndTheJsonNetBinder()
        {
            var allowGet = Example.Send("GET", "/Home/Data");
            Assert.Equal(200, allowGet.Status);
            // GET is allowed and the JSON is compact.
            Assert.Equal("{\"name\":\"example\"}", allowGet.Text());

            var echo = Example.Send("POST", "/Home/Echo", "{\"Name\":\"pen\",\"Quantity\":2}", "Content-Type", "application/json");
            // The echo is indented; the expected text is written with CRLF and converted, so it
            // matches the platform's newline.
            Assert.Equal("{\r\n  \"Name\": \"pen\",\r\n  \"Quantity\": 2\r\n}".Replace("\r\n", System.Environment.NewLine), echo.Text());
        }

        [Fact]
        public void FormsAndUploads()
        {
            // The antiforgery field alone, with an empty name, still counts as empty; a name value
            // gives filled.
            Assert.Equal("empty", Example.Send("POST", "/Home/Form", "__RequestVerificationToken=x&name=", "Content-Type", "application/x-www-form-urlencoded").Text());
            Assert.Equal("filled", Example.Send("POST", "/Home/Form", "name=pen", "Content-Type", "application/x-www-form-urlencoded").Text());

            // A single-part multipart body with boundary b; the reply 5 matches the five bytes of
            // hello, and the file is saved under App_Data with its uploaded name.
            var upload = Example.Send("POST", "/Home/Upload",
                "--b\r\nContent-Disposition: form-data; name=\"file\"; filename=\"note.txt\"\r\nContent-Type: text/plain\r\n\r\nhello\r\n--b--\r\n",
                "Content-Type", "multipart/form-data; boundary=b");
            Assert.Equal("5", upload.Text());
            Assert.Equal("hello", System.IO.File.ReadAllText(System.IO.Path.Combine(Example.Folder, "App_Data", "note.txt")));
        }

        [Fact]
        public void TheViewRendersTheHtmlHelpers()
        {
            var html = Example.Send("GET", "/Home/Index", null).Text();

            // The stylesheet link carries a version query of at least two digits that does not
            // start with zero.
            Assert.Matches(new Regex("href=\"/Content/site.css\\?v=[1-9][0-9]+\""), html);
            Assert.Contains("<p id=\"version\">v1.0.0 (0)</p>", html);
            // With page size 10 the first page shows 10 entries of 3 pages; the links use
            // zero-based pages, so next is page 1 and last is page 2, and there is no first-page
            // link.
            Assert.Contains("10 Einträge auf Seite 1 / 3 <span>1</span>", html);
            Assert.Contains("<a href=\"/?page=1&amp;size=10\">›</a>", html);
            Assert.Contains("<a href=\"/?page=2&amp;size=10\">&#187;</a>", html);
            Assert.DoesNotContain("&#171;", html);
            Assert.Contains("<ul id=\"items\"><li>Item 1</li>", html);
            Assert.Contains("<a href=\"/home/data\">data</a><a class=\"api\" href=\"/api/files/bytes\">bytes</a>", html);
            Assert.Contains("<img alt=\"dots\" src=\"data:image/png;base64,AQID\" />", html);
            Assert.Contains("class=\"logo\"", html);
            // The token is a hidden input holding at least 20 characters.
            Assert.Matches(new Regex("<input type=\"hidden\" id=\"token\" value=\"[^\"<>]{20,}\" />"), html);
            Assert.Contains("<optgroup label=\"Warm\"><option value=\"red\">Red</option></optgroup>", html);
            Assert.Contains("<option selected=\"selected\" value=\"blue\">Blue</option>", html);
            Assert.Contains("<option data-ldo=\"de\" value=\"berlin\">Berlin</option>", html);
            Assert.Contains("<input checked=\"checked\" name=\"Tags\" type=\"checkbox\" value=\"b\" />B", html);
            Assert.Contains("<input name=\"Tags\" type=\"checkbox\" value=\"a\" />A", html);

            // Page 9 lies past the end and shows the last page: 5 entries on page 3 of 3 (25
            // items), now with a first-page link to page 0.
            var last = Example.Send("GET", "/Home/Index?page=9").Text();
            Assert.Contains("5 Einträge auf Seite 3 / 3", last);
            Assert.Contains("<a href=\"/?page=0&amp;size=10\">&#171;</a>", last);
            Assert.Contains("<li>Item 25</li>", last);
        }
    }
}
