/*
 * Checks that log events reach the log database by three routes: the DatabaseAppender fed from
 * log4net thread context properties, the Web API LoggingHandler placed in front of an in-process
 * server, and the example application running as its own process. Each test uses a fresh GUID as
 * the user agent so it can pick out its own rows from a shared database. The appender and handler
 * tests write to a SQLite file under the DataDirectory, whose tables are created first through the
 * log context. The example test reads the example's own log file in the temp folder with plain
 * SQLite commands.
 */
using System;
using System.Collections.Generic;
using System.Data.SQLite;
using System.IO;
using System.Linq;
using System.Net.Http;
using System.Threading;
using System.Threading.Tasks;
using System.Web.Http;
using log4net;
using Quatemex.Data.Panzerknacker.Log.Context;
using Quatemex.Example;
using Quatemex.Logging.Appenders;
using Quatemex.Tests.Data;

using Quatemex.Web.Logging;
using Quatemex.Web.Logging.WebApi;
using Xunit;
using ErrorLogRow = Quatemex.Data.Panzerknacker.Log.Models.ErrorLog;
using LogRow = Quatemex.Data.Panzerknacker.Log.Models.Log;

namespace Quatemex.Tests.Logging
{
    public class LoggingTests : DatabaseTests
    {
        /// <summary>
        /// Points the appender at a SQLite file in the DataDirectory, naming the connection class
        /// by its assembly-qualified type name.
        /// </summary>
        private sealed class TestLogDatabase : IDatabaseAppenderOptions
        {
            public string ConnectionString => "Data Source=|DataDirectory|/log.db";
            public string ConnectionType => typeof(SQLiteConnection).AssemblyQualifiedName;
        }

        /// <summary>
        /// The log context is initialised before the logger is created, so the tables exist when
        /// the appender first writes.
        /// </summary>
        private static ILog Logger()
        {
            using (var context = new PanzerknackerLogContext())
                context.Database.Initialize(false);
            return DefaultLoggingHelper.GetLogger(new TestLogDatabase());
        }

        [DatabaseFact]
        public void DatabaseAppenderWritesEventsAndErrorsToTheirTables()
        {
            var log = Logger();
            string agent = Guid.NewGuid().ToString();
            // The appender fills the row's columns from these thread properties; the extra tick on
            // the request timestamp is checked below, which shows the value keeps precision down
            // to the tick.
            ThreadContext.Properties["userAgent"] = agent;
            ThreadContext.Properties["source"] = "test";
            ThreadContext.Properties["requestTimestamp"] = new Quatemex.Base.DateTime2(new DateTime(2021, 2, 3, 4, 5, 6).AddTicks(7));
            ThreadContext.Properties["responseTimestamp"] = new Quatemex.Base.DateTime2(new DateTime(2021, 2, 3, 4, 5, 7));
            ThreadContext.Properties["responseStatusCode"] = 201;

            // Even an info event with an empty message produces a Log row, and the error event
            // produces an ErrorLog row with the exception's message and type.
            log.Info("");
            log.Error("failed", new InvalidOperationException("boom"));
            // Cleared so later events on this thread do not carry these values.
            ThreadContext.Properties.Clear();

            using (var context = new PanzerknackerLogContext())
            {
                var row = context.Query<LogRow>().Single(x => x.UserAgent == agent);
                Assert.Equal("test", row.Source);
                Assert.Equal(201, row.ResponseStatusCode);
                Assert.Equal(new DateTime(2021, 2, 3, 4, 5, 6).AddTicks(7), row.RequestTimestamp);

                var error = context.Query<ErrorLogRow>().Single(x => x.UserAgent == agent);
                Assert.Equal("boom", error.ExceptionMessage);
                Assert.Equal("System.InvalidOperationException", error.ExceptionType);
                Assert.Equal("test", error.Source);
            }

            var open = new List<object>();
            // Tracks open SQLite connections through the static Changed event: creating the
            // appender opens two, and Close must close both.
            SQLiteConnectionEventHandler changed = (sender, e) =>
            {
                if (e.EventType == SQLiteConnectionEventType.Opened) open.Add(sender);
                if (e.EventType == SQLiteConnectionEventType.Closed) open.Remove(sender);
            };
            SQLiteConnection.Changed += changed;
            var appender = new DatabaseAppender(new TestLogDatabase());
            Assert.Equal(2, open.Count);
            appender.Close();
            // Unsubscribed because the event is static and would otherwise keep collecting
            // connections from other tests.
            SQLiteConnection.Changed -= changed;
            Assert.Empty(open);
        }

        /// <summary>
        /// Sits between the logging handler and the server: the X-Fail header makes it throw
        /// InvalidOperationException, X-Cancel an OperationCanceledException, and any other request
        /// passes through.
        /// </summary>
        private sealed class FailingHandler : DelegatingHandler
        {
            protected override async Task<HttpResponseMessage> SendAsync(HttpRequestMessage request, CancellationToken cancellationToken)
            {
                if (request.Headers.Contains("X-Fail"))
                    throw new InvalidOperationException("handler failed");
                if (request.Headers.Contains("X-Cancel"))
                    throw new OperationCanceledException();
                return await base.SendAsync(request, cancellationToken);
            }
        }

        [DatabaseFact]
        public void LoggingHandlerLogsCallsAndFailures()
        {
            var config = new HttpConfiguration();
            MvcApplication.RegisterWebApi(config);
            // Initialised up front so the routes exist when Send looks up route data itself.
            config.EnsureInitialized();
            var client = new HttpClient(new LoggingHandler(Logger()) { InnerHandler = new FailingHandler { InnerHandler = new HttpServer(config) } });
            string agent = Guid.NewGuid().ToString();

            // Builds one request with the test's user agent, an optional header set to "1", a fake
            // ASP.NET context carrying a forwarded-for server variable, and route data attached as
            // hosting would attach it.
            Task<HttpResponseMessage> Send(params string[] header)
            {
                var request = new HttpRequestMessage(HttpMethod.Get, "http://localhost/api/files/bytes") { Content = new ByteArrayContent(new byte[0]) };
                request.Headers.UserAgent.ParseAdd(agent);
                if (header.Length > 0)
                    request.Headers.Add(header[0], "1");
                var fake = new Tests.Web.WebApiTests.FakeRequest();
                fake.ServerVariables["HTTP_X_FORWARDED_FOR"] = "203.0.113.9";
                request.Properties["MS_HttpContext"] = new Tests.Web.WebApiTests.FakeContext(fake);
                request.SetRouteData(config.Routes.GetRouteData(request));
                return client.SendAsync(request);
            }

            // Three calls, yet Single below finds one Log row and one ErrorLog row: only the
            // successful call writes a Log row, and the cancelled call writes no error row.
            Send().Wait();
            Assert.ThrowsAny<Exception>(() => Send("X-Fail").Wait());
            Assert.ThrowsAny<Exception>(() => Send("X-Cancel").Wait());

            using (var context = new PanzerknackerLogContext())
            {
                var row = context.Query<LogRow>().Single(x => x.UserAgent == agent);
                Assert.Equal("api", row.Source);
                Assert.Equal("bytes", row.Action);
                // The logged IP comes from the forwarded-for server variable, not from the fake
                // request's host address.
                Assert.Equal("203.0.113.9", row.RequestIp);
                Assert.Equal(200, row.ResponseStatusCode);

                var error = context.Query<ErrorLogRow>().Single(x => x.UserAgent == agent);
                Assert.Equal("handler failed", error.ExceptionMessage);
            }
        }

        /// <summary>
        /// Reads rows from the example's log file, converting every column to text; a database null
        /// becomes an empty string through Convert.ToString.
        /// </summary>
        private static List<string[]> Rows(string sql, string agent)
        {
            using (var connection = new SQLiteConnection("Data Source=" + Path.Combine(Path.GetTempPath(), "quatemex-example", "log.db")))
            using (var command = new SQLiteCommand(sql, connection))
            {
                connection.Open();
                command.Parameters.AddWithValue("@agent", agent);
                using (var reader = command.ExecuteReader())
                {
                    var rows = new List<string[]>();
                    while (reader.Read())
                        rows.Add(Enumerable.Range(0, reader.FieldCount).Select(i => Convert.ToString(reader.GetValue(i))).ToArray());
                    return rows;
                }
            }
        }

        [DatabaseFact]
        public void ExampleLogsRequestsByItsRules()
        {
            string agent = Guid.NewGuid().ToString();
            // Eight requests but seven logged actions below: the DataNet request writes no Log
            // row; ordering by Id keeps the sending order.
            Tests.Web.Example.Send("GET", "/Home/Data", null, "User-Agent", agent);
            Tests.Web.Example.Send("GET", "/Home/DataNet", null, "User-Agent", agent);
            Tests.Web.Example.Send("POST", "/Home/Echo", "{\"Name\":\"pen\"}", "User-Agent", agent, "Content-Type", "application/json");
            Tests.Web.Example.Send("POST", "/Home/Form", "a=1", "User-Agent", agent, "Content-Type", "application/x-www-form-urlencoded");
            Tests.Web.Example.Send("GET", "/Home/Missing", null, "User-Agent", agent);
            Tests.Web.Example.Send("GET", "/Home/Fail", null, "User-Agent", agent);
            Tests.Web.Example.Send("GET", "/Home/Cancel", null, "User-Agent", agent);
            Tests.Web.Example.Send("GET", "/api/files/bytes", null, "User-Agent", agent, "X-Forwarded-For", "198.51.100.7");

            var rows = Rows("SELECT Source, Action, RequestContentBody, RequestIp, ResponseStatusCode FROM Log WHERE UserAgent = @agent ORDER BY Id", agent);
            Assert.Equal(new[] { "data", "echo", "form", "missing", "fail", "cancel", "bytes" }, rows.Select(x => x[1]));
            // The data request had no body and the echo request's JSON body is not stored, so both
            // bodies are empty.
            Assert.Equal(new[] { "", "" }, new[] { rows[0][2], rows[1][2] });
            // The form-encoded body is stored as indented JSON built from its fields, with the
            // platform's newline.
            Assert.Equal("{\n  \"a\": \"1\"\n}".Replace("\n", Environment.NewLine), rows[2][2]);
            // The request for a missing action is still logged, with its 404 status.
            Assert.Equal("404", rows[3][4]);
            // The Web API request is logged with source api and the address taken from
            // X-Forwarded-For.
            Assert.Equal(new[] { "api", "198.51.100.7" }, new[] { rows[6][0], rows[6][3] });

            var errors = Rows("SELECT Action, ExceptionType, ExceptionMessage FROM ErrorLog WHERE UserAgent = @agent", agent);
            // Only the failing action writes an error row; the cancelled one writes none.
            Assert.Equal(new[] { "fail", "System.InvalidOperationException", "example failure" }, errors.Single());
        }
    }
}
