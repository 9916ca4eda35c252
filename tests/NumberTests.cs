/*
 * Each test starts the number service stub on a free loopback port and points the Server setting
 * at it. It then sends order and confirm commands and checks both the plug-in's answers and the
 * service's request log, which holds one line per request.
 */
using System.Linq;
using Xunit;

namespace Resto.Front.Api.InvoiceNumberingPlugin.Tests
{
    /// <summary>
    /// E-invoice numbers and their confirmation against the number service stand-in.
    /// </summary>
    public class NumberTests
    {
        [Fact]
        public void OrdersGetTheGeneratorsNextNumbersWithOneLogin()
        {
            var service = Plugin.Service(out var server);
            var host = Plugin.Start(Plugin.Configure(("Server", server)));

            // The first two orders get numbers 1 and 2 from the same generator. Three requests in
            // all means one login and two number requests, so the second order reuses the first
            // token.
            Assert.Equal("Succeeded=True EInvoiceNumber=1 Message=", host.Execute("order 1 100"));
            Assert.Equal("Succeeded=True EInvoiceNumber=2 Message=", host.Execute("order 2 250"));
            Assert.Single(service.Requests, line => line.StartsWith("POST /api/auth/login -> 200"));
            Assert.Equal(3, service.Requests.Length);
        }

        [Fact]
        public void ChainModeSelectsTheStoreBeforeEachRequest()
        {
            var service = Plugin.Service(out var server);
            var host = Plugin.Start(Plugin.Configure(("Server", server), ("IsChain", "True")));

            host.Execute("order 1 100");
            host.Execute("order 2 100");
            // With IsChain set, a store selection comes before every number request, not just the
            // first. Store 7 comes from the built config, since Configure leaves it unchanged. Any
            // line that is neither a selection nor a login counts as a number request.
            Assert.Equal(new[] { "login", "select", "number", "select", "number" },
                service.Requests.Select(line => line.Contains("/select/7") ? "select" : line.Contains("login") ? "login" : "number"));
        }

        [Fact]
        public void ConfirmationAfterRestartSendsTheStatusOfTheStoredDocument()
        {
            var service = Plugin.Service(out var server);
            var data = Plugin.Configure(("Server", server));
            var host = Plugin.Start(data);
            host.Execute("order 1 100");
            host.Execute("order 2 250");
            host.Execute("quit");

            // The restart keeps the data folder, so confirmations must rely on what the first run
            // stored. Document 1 becomes Success and document 2 becomes Rejecting. Confirming
            // document 2 again answers False and leaves it Rejecting, because the service keeps
            // the first status it gets.
            host = Plugin.Start(data);
            Assert.Equal("Confirmed=True", host.Execute("confirm 1 true"));
            Assert.Equal("Success", (string)service.Document(1)["status"]);
            Assert.Equal("Confirmed=False", host.Execute("confirm 2 false"));
            Assert.Equal("Rejecting", (string)service.Document(2)["status"]);
            Assert.Equal("Confirmed=False", host.Execute("confirm 2 true"));
            Assert.Equal("Rejecting", (string)service.Document(2)["status"]);
            // Order 3 was never made, so confirming it answers False without sending any request.
            var requests = service.Requests.Length;
            Assert.Equal("Confirmed=False", host.Execute("confirm 3 true"));
            Assert.Equal(requests, service.Requests.Length);
        }

        [Fact]
        public void FailedNumberAnswersZeroWithTheExceptionType()
        {
            var service = Plugin.Service(out var server);
            var host = Plugin.Start(Plugin.Configure(("Server", server), ("Password", "wrong")));
            // The wrong password gets a 401 at login, and the answer carries number 0 and the
            // exception type name. After Stop the same answer comes back, and the host keeps
            // running.
            Assert.Equal("Succeeded=False EInvoiceNumber=0 Message=AggregateException", host.Execute("order 1 100"));
            Assert.Contains("POST /api/auth/login -> 401 wrong login or password", service.Requests);

            service.Stop();
            Assert.Equal("Succeeded=False EInvoiceNumber=0 Message=AggregateException", host.Execute("order 1 100"));
            Assert.True(host.Running);
        }
    }
}
