/*
 * Walks an exception and its InnerException chain to find the first exception of an exact type,
 * and formats an exception together with its inner chain as text.
 */
namespace Quatemex.Base.Extensions {

    using System;

    public static class ExceptionExtensions {

        public static T FirstOrDefault<T>(this Exception exception) where T : Exception {
            if (exception == null) {
                return null;
            }

            // Only an exact type match counts: asking for ArgumentException skips an
            // ArgumentNullException and keeps searching its inner exceptions until a null
            // InnerException ends the chain and null is returned.
            return exception.GetType() == typeof(T)
                   ? (T)exception
                   : FirstOrDefault<T>(exception.InnerException);
        }

        private static string CreateExceptionInfo(Exception e) {
            var result = "Type: " + e.GetType() + "\r\n";
            result += "Message: " + e.Message + "\r\n";
            result += "Stacktrace:\r\n" + e.StackTrace + "\r\n";

            if (e.InnerException != null) {
                result += "----------------------------------------------------------------------\r\n";
                result += "InnerException: \r\n";

                result += CreateExceptionInfo(e.InnerException);
                result += "----------------------------------------------------------------------\r\n";
            }

            return result;
        }
    }
}
