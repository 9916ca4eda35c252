/*
 * Each test drives the plug-in through the example host. Plugin.Configure writes the config with a
 * plain-text password and returns a fresh data folder, Plugin.Start loads the plug-in from the
 * shared copy of the build folder, and host.Execute sends one command line and returns the host's
 * answer. The tests then check host.Running and the host's output lines.
 */
using System.Linq;
using Xunit;

namespace Resto.Front.Api.InvoiceNumberingPlugin.Tests
{
    /// <summary>
    /// Start, refusal, culture and stop, as the terminal runs them.
    /// </summary>
    public class HostTests
    {
        [Fact]
        public void StartEncryptsThePasswordOnce()
        {
            var data = Plugin.Configure();
            var host = Plugin.Start(data);
            Assert.True(host.Running);
            Assert.Contains(host.Output, line => line.StartsWith("notification (InvoiceNumberingPlugin)"));
            var encrypted = Plugin.Setting("Password");
            Assert.NotEqual("secret", encrypted);
            // Quitting stops the first host before the second start reads the same config copy.
            host.Execute("quit");

            // The second start finds the password already encrypted, and the stored value must
            // stay the same.
            Assert.True(Plugin.Start(data).Running);
            Assert.Equal(encrypted, Plugin.Setting("Password"));
        }

        /// <summary>
        /// Each case gives one setting a bad value. Start must then fail with an error notification
        /// whose text names that setting in a PluginSettingsException, and disposing the plug-in
        /// must be the host's last output.
        /// </summary>
        [Theory]
        [InlineData("Login", "")]
        [InlineData("Server", "not a url")]
        public void BadSettingRefusesStart(string name, string value)
        {
            var host = Plugin.Start(Plugin.Configure((name, value)));
            Assert.False(host.Running);
            Assert.Contains(host.Output, line => line.StartsWith("error (InvoiceNumberingPlugin)"));
            Assert.Contains(host.Output, line => line.Contains("PluginSettingsException: " + name));
            Assert.Equal("host: plug-in disposed", host.Output.Last());
        }

        [Fact]
        public void CultureChangeSetsThePluginCultures()
        {
            var host = Plugin.Start(Plugin.Configure());
            // The answer lists both cultures, so one command sets both of them. The switch to a
            // second culture shows that the values follow each change.
            Assert.Equal("CurrentCulture=en-US CurrentUICulture=en-US", host.Execute("culture en-US"));
            Assert.Equal("CurrentCulture=ru-RU CurrentUICulture=ru-RU", host.Execute("culture ru-RU"));
        }

        [Fact]
        public void QuitReleasesTheSubscriptions()
        {
            var host = Plugin.Start(Plugin.Configure());
            host.Execute("quit");
            Assert.False(host.Running);
            // Once quit, no handler answers either notification, so the plug-in's subscriptions
            // were released.
            Assert.Equal("host: no handler answered", host.Execute("culture en-US"));
            Assert.Equal("host: no handler answered", host.Execute("order 1 100"));
        }
    }
}
