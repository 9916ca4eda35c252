using System;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Xml.Linq;
using ExampleHost;

namespace Resto.Front.Api.InvoiceNumberingPlugin.Tests
{
    /// <summary>
    /// Starts the plug-in as the example host does, from one copy of its build folder, so the
    /// config that start-up rewrites is never a built or tracked file. One copy serves all tests:
    /// the process then loads one SQLite library, as a terminal does.
    /// </summary>
    internal static class Plugin
    {
        private const string Config = "Resto.Front.Api.InvoiceNumberingPlugin.dll.config";
        private static readonly DirectoryInfo Tests = new DirectoryInfo(Path.GetDirectoryName(typeof(Plugin).Assembly.Location));
        private static readonly string Build = Path.Combine(Tests.Parent.Parent.Parent.Parent.FullName, "src", "bin", Tests.Parent.Name, Tests.Name);
        private static readonly Lazy<string> Folder = new Lazy<string>(() =>
        {
            var folder = Directory.CreateDirectory(Path.Combine(Path.GetTempPath(), "plugin-" + Guid.NewGuid().ToString("N"))).FullName;
            foreach (var file in Directory.GetFiles(Build))
            {
                File.Copy(file, Path.Combine(folder, Path.GetFileName(file)));
            }
            return folder;
        });

        /// <summary>
        /// Writes the built config with a plain-text password and the given settings into the
        /// copy, and returns a new data folder.
        /// </summary>
        public static string Configure(params (string name, string value)[] settings)
        {
            var config = XDocument.Load(Path.Combine(Build, Config));
            foreach (var (name, value) in new[] { ("Password", "secret") }.Concat(settings))
            {
                Value(config, name).Value = value;
            }
            config.Save(Path.Combine(Folder.Value, Config));
            return Path.Combine(Folder.Value, Guid.NewGuid().ToString("N"));
        }

        public static string Setting(string name)
        {
            return Value(XDocument.Load(Path.Combine(Folder.Value, Config)), name).Value;
        }

        private static XElement Value(XDocument config, string name)
        {
            return config.Descendants("setting").Single(x => (string)x.Attribute("name") == name).Element("value");
        }

        public static PluginHost Start(string dataFolder)
        {
            return PluginHost.Load(Folder.Value, dataFolder);
        }

        /// <summary>
        /// The number service on a free loopback port, taking the login and password of App.config.
        /// </summary>
        public static NumberService.NumberService Service(out string server)
        {
            var listener = new TcpListener(IPAddress.Loopback, 0);
            listener.Start();
            var port = ((IPEndPoint)listener.LocalEndpoint).Port;
            listener.Stop();
            var service = new NumberService.NumberService(port, "cashier", "secret");
            service.Start();
            server = $"http://127.0.0.1:{port}";
            return service;
        }
    }
}
