/*
 * Sends a file or stream to the client as an attachment download from an MVC controller. A path
 * becomes a FileInfo. A FileInfo is opened for reading, and its extension and name become the MIME
 * lookup key and the default download name. The Stream overloads write headers through
 * PrepareDownloadResponse, copy the bytes into the response output, then end the request. The sync
 * and async paths mirror each other and differ only in how the bytes are copied.
 */
using System.IO;
using System.Net;
using System.Text;
using System.Threading.Tasks;
using System.Web;
using System.Web.Mvc;
using Quatemex.Web.Helpers;

namespace Quatemex.Web.Extensions
{
    public static class ControllerExtensions
    {
        public static void DownloadFile(this Controller controller, string fileName)
        {
            controller.DownloadFile(new FileInfo(fileName));
        }

        public static void DownloadFile(this Controller controller, string fileName, string downloadName)
        {
            controller.DownloadFile(new FileInfo(fileName), downloadName);
        }

        public static async Task DownloadFileAsync(this Controller controller, string fileName)
        {
            await controller.DownloadFileAsync(new FileInfo(fileName));
        }

        public static async Task DownloadFileAsync(this Controller controller, string fileName, string downloadName)
        {
            await controller.DownloadFileAsync(new FileInfo(fileName), downloadName);
        }

        /// <summary>
        /// The MIME type comes from the file extension, including its leading dot. The file name is
        /// the default download name. The file is closed once it has been sent.
        /// </summary>
        public static void DownloadFile(this Controller controller, FileInfo file, string downloadName)
        {
            // The using block closes the file after the copy returns. Passing a null encoding
            // selects the plain filename form of Content-Disposition.
            using (var stream = file.OpenRead())
            {
                controller.DownloadFile(
                    stream,
                    file.Extension,
                    downloadName,
                    null
                );
            }
        }

        public static void DownloadFile(this Controller controller, FileInfo file)
        {
            controller.DownloadFile(file, file.Name);
        }

        public static async Task DownloadFileAsync(this Controller controller, FileInfo file, string downloadName)
        {
            // The await sits inside the using block, so the file stays open until the asynchronous
            // copy has finished.
            using (var stream = file.OpenRead())
            {
                await controller.DownloadFileAsync(
                    stream,
                    file.Extension,
                    downloadName,
                    null
                );
            }
        }

        public static async Task DownloadFileAsync(this Controller controller, FileInfo file)
        {
            await controller.DownloadFileAsync(file, file.Name);
        }

        public static void DownloadFile(this Controller controller, Stream stream, string extension, string downloadName,
            Encoding encoding)
        {
            // The stream must be able to report its Length, because that value is sent as
            // Content-Length before any body byte is written.
            PrepareDownloadResponse(controller.Response, extension, downloadName, stream.Length, encoding);

            // Copying starts at the stream's current position, so the stream should be positioned
            // at its start for the body to match the declared Content-Length.
            stream.CopyTo(controller.Response.OutputStream);

            // CompleteRequest skips the rest of the ASP.NET pipeline events, so nothing further is
            // appended to the response after the file body.
            controller.HttpContext.ApplicationInstance.CompleteRequest();
        }

        public static async Task DownloadFileAsync(
            this Controller controller,
            Stream stream,
            string extension,
            string downloadName,
            Encoding encoding
        )
        {
            PrepareDownloadResponse(controller.Response, extension, downloadName, stream.Length, encoding);

            await stream.CopyToAsync(controller.Response.OutputStream);

            controller.HttpContext.ApplicationInstance.CompleteRequest();
        }

        private static void PrepareDownloadResponse(
            HttpResponseBase response,
            string extension,
            string downloadName,
            long contentLength,
            Encoding encoding
        )
        {
            // Clear drops any output and headers written so far, so the file is the only body.
            // With buffering off, bytes go out as they are copied instead of being held in memory
            // first.
            response.Clear();
            response.BufferOutput = false;
            response.ContentType = MimeTypeHelper.GetMimeType(extension);
            // With an encoding, the filename* form names its charset. For UTF-8 and "my file.pdf"
            // the header reads attachment; filename*=utf-8''my+file.pdf, because
            // WebUtility.UrlEncode writes spaces as "+". Without an encoding, the same encoded
            // name goes into the plain filename parameter.
            if (encoding != null)
            {
                response.Charset = encoding.WebName;
                response.ContentEncoding = encoding;
                response.AddHeader("Content-Disposition", $"attachment; filename*={encoding.BodyName}''" + WebUtility.UrlEncode(downloadName));
            }
            else
            {
                response.AddHeader("Content-Disposition", "attachment; filename=" + WebUtility.UrlEncode(downloadName));
            }

            response.AddHeader("Content-Length", contentLength.ToString());
        }
    }
}
