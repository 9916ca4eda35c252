// Stand-in for the terminal (the host program): runs in the plug-in's own application domain,
// hands the plug-in its services through PluginContext, raises the notifications and prints what
// comes back.
using System;
using System.Collections.Generic;
using System.Configuration;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Reflection;
using Resto.Front.Api;
using Resto.Front.Api.Data.Orders;
using Resto.Front.Api.Data.Organization;
using Resto.Front.Api.Data.DataTransferObjects;
using Resto.Front.Api.UI;

namespace ExampleHost
{
    public sealed class PluginHost : MarshalByRefObject, ILog, IOperationService, IPluginIntegrationService, INotificationService,
        IRestaurant, ITerminal, IHostTerminalSettings
    {
        private const string PluginAssembly = "Resto.Front.Api.InvoiceNumberingPlugin";
        private const string Usage = "usage: order <number> <sum> | confirm <number> <true|false> | culture <name> | quit";
        private readonly Dictionary<Guid, Order> _orders = new Dictionary<Guid, Order>();
        private readonly List<string> _output = new List<string>();
        private string _dataFolder;
        private IFrontPlugin _plugin;

        public bool Running { get; private set; }

        /// <summary>
        /// Every line the host printed, for a caller in another domain.
        /// </summary>
        public string[] Output
        {
            get
            {
                lock (_output)
                {
                    return _output.ToArray();
                }
            }
        }

        /// <summary>
        /// Loads the plug-in into a domain of its own, so it reads its settings, its EF config
        /// and its binding redirects from its own .config file.
        /// </summary>
        public static PluginHost Load(string pluginFolder, string dataFolder)
        {
            var folder = Path.GetFullPath(pluginFolder);
            var setup = new AppDomainSetup { ApplicationBase = folder, ConfigurationFile = Path.Combine(folder, PluginAssembly + ".dll.config") };
            var domain = AppDomain.CreateDomain(PluginAssembly, null, setup);
            var host = (PluginHost)domain.CreateInstanceFromAndUnwrap(typeof(PluginHost).Assembly.Location, typeof(PluginHost).FullName);
            host.Start(Path.GetFullPath(dataFolder));
            return host;
        }

        public override object InitializeLifetimeService()
        {
            return null;
        }

        private void Start(string dataFolder)
        {
            // Mono's settings provider reads <entry assembly>.config; point it at this domain's file.
            if (Type.GetType("Mono.Runtime") != null)
            {
                typeof(SettingsProvider).Assembly.GetType("System.Configuration.CustomizableFileSettingsProvider")
                    .GetField("webConfigurationFileMapType", BindingFlags.NonPublic | BindingFlags.Static)
                    .SetValue(null, typeof(DomainConfigFileMap));
            }
            _dataFolder = dataFolder;
            PluginContext.Log = this;
            PluginContext.Operations = this;
            PluginContext.Integration = this;
            PluginContext.Notifications = this;
            var shutdown = false;
            PluginContext.ShutdownRequested = () =>
            {
                shutdown = true;
                Say("host: the plug-in asked to be shut down");
            };
            var type = Assembly.Load(PluginAssembly).GetTypes().First(t => typeof(IFrontPlugin).IsAssignableFrom(t));
            _plugin = (IFrontPlugin)Activator.CreateInstance(type);
            Running = true;
            if (shutdown)
            {
                Execute("quit");
            }
        }

        /// <summary>
        /// Runs one typed command, prints the answer and returns it.
        /// </summary>
        public string Execute(string line)
        {
            var words = (line ?? string.Empty).Split(new[] { ' ' }, StringSplitOptions.RemoveEmptyEntries);
            try
            {
                switch (words.FirstOrDefault())
                {
                    case "order" when words.Length == 3:
                        var order = new Order(int.Parse(words[1]), decimal.Parse(words[2], CultureInfo.InvariantCulture));
                        _orders[order.Id] = order;
                        // This stub passes null as the view manager, so the plug-in cannot show
                        // dialogs, unlike the terminal, which supplies a view manager with the
                        // notification.
                        return Answer(GetEInvoiceNumber.Raise((order.Id, null)),
                            r => $"Succeeded={r.Succeeded} EInvoiceNumber={r.EInvoiceNumber} Message={r.Message}");
                    case "confirm" when words.Length == 3:
                        return Answer(ConfirmEInvoiceNumberProcessed.Raise((Order.IdOf(int.Parse(words[1])), bool.Parse(words[2]))),
                            r => $"Confirmed={r}");
                    case "culture" when words.Length == 2:
                        var culture = CultureInfo.GetCultureInfo(words[1]);
                        return Answer(CurrentCultureChanged.Raise(new CultureChange { CurrentCulture = culture, CurrentUICulture = culture }),
                            r => $"CurrentCulture={CultureInfo.CurrentCulture.Name} CurrentUICulture={CultureInfo.CurrentUICulture.Name}");
                    case "quit":
                        Running = false;
                        _plugin.Dispose();
                        return Say("host: plug-in disposed");
                }
            }
            catch (FormatException)
            {
            }
            catch (Exception exception)
            {
                return Say("host: the notification failed: " + exception.GetBaseException().Message);
            }
            return Say(Usage);
        }

        private string Answer<T>(List<T> answers, Func<T, string> format)
        {
            return Say(answers.Count == 0 ? "host: no handler answered" : string.Join("; ", answers.Select(format)));
        }

        private string Say(string line)
        {
            Console.WriteLine(line);
            lock (_output)
            {
                _output.Add(line);
            }
            return line;
        }

        #region The terminal's services

        public void Info(string message) => Say("log: " + message);

        public void Error(string message) => Say("log error: " + message);

        public void AddNotificationMessage(string message, string source) => Say($"notification ({source}): {message}");

        public void AddErrorMessage(string message, string source) => Say($"error ({source}): {message}");

        /// <summary>
        /// This stub finds only orders made by the order command and gives null for any other id,
        /// whereas the terminal looks up its real orders.
        /// </summary>
        public IOrder TryGetOrderById(Guid orderId) => _orders.TryGetValue(orderId, out var order) ? order : null;

        public IRestaurant GetHostRestaurant() => this;

        public ITerminal GetHostTerminal() => this;

        public IHostTerminalSettings GetHostTerminalSettings() => this;

        public string GetDataStorageDirectoryPath() => _dataFolder;

        public NotificationHandler<(Guid orderId, bool isManual), bool> ConfirmEInvoiceNumberProcessed { get; } = new NotificationHandler<(Guid orderId, bool isManual), bool>();

        public NotificationHandler<(Guid orderId, IViewManager viewManager), GetEInvoiceNumberResult> GetEInvoiceNumber { get; } = new NotificationHandler<(Guid orderId, IViewManager viewManager), GetEInvoiceNumberResult>();

        public Notification<CultureChange> CurrentCultureChanged { get; } = new Notification<CultureChange>();

        /// <summary>
        /// Fixed, as a terminal's are: the password key derives from them.
        /// </summary>
        public Guid DepartmentId { get; } = new Guid("6f1d3c0e-2b8a-4c55-9a41-0d7e5b2f9c11");

        public Guid Id { get; } = new Guid("b7e2a9d4-5c13-4f08-8e6a-3a9c1f4d2e77");

        /// <summary>
        /// This stub always reports ru-RU, while the terminal reports the culture it is set to.
        /// </summary>
        public CultureInfo Culture => CultureInfo.GetCultureInfo("ru-RU");

        public CultureInfo UICulture => Culture;

        #endregion

        private sealed class Order : IOrder
        {
            public Order(int number, decimal sum)
            {
                Id = IdOf(number);
                Number = number;
                ResultSum = sum;
            }

            public Guid Id { get; }

            public int Number { get; }

            public decimal ResultSum { get; }

            /// <summary>
            /// The same number is the same order after a restart.
            /// </summary>
            public static Guid IdOf(int number) => new Guid(number, 0, 0, new byte[8]);
        }

        private sealed class DomainConfigFileMap : ConfigurationFileMap
        {
            public DomainConfigFileMap() : base(AppDomain.CurrentDomain.SetupInformation.ConfigurationFile)
            {
            }
        }
    }
}
