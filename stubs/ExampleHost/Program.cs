// Stand-in for the terminal (the host program): starts the plug-in from its build folder and
// turns typed commands into the terminal's notifications.
using System;
using System.IO;
using System.Text;

namespace ExampleHost
{
    public static class Program
    {
        /// <summary>
        /// Arguments: the plug-in's build folder, then the data storage folder.
        /// </summary>
        public static int Main(string[] args)
        {
            Console.OutputEncoding = new UTF8Encoding(false);
            var host = PluginHost.Load(args.Length > 0 ? args[0] : Path.Combine("src", "bin", "Debug", "net48"),
                args.Length > 1 ? args[1] : "data");
            string line;
            while (host.Running && (line = Console.ReadLine()) != null)
            {
                host.Execute(line);
            }
            if (host.Running)
            {
                host.Execute("quit");
            }
            return 0;
        }
    }
}
