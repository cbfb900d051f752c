// Stand-in for the printer host's port server (the eDocPort32 COM interop). The host is not on
// this machine: its printers are read from printers.txt in the host folder (EDOCPRINTPRO_HOME, else
// the folder eDocPrintPro beside the running exe), one "printer|driver" a line, and a printer's
// chains from the registry values that the plugin writes for the host.
namespace eDocPort32
{
    using System;
    using System.Collections.Generic;
    using System.IO;
    using System.Runtime.InteropServices;

    [ComImport, Guid("34023581-E0C5-4605-B27E-8DDD5602342B"), CoClass(typeof(PortClass))]
    public interface Port
    {
        short GetPrintersCount();
        string GetPrinterNameFromIndex(short index);
        string GetInstallFolder(string printer);
        ChainsManager GetChainsManager(string printer);
        LayoutPage GetLayoutPage(string printer);
    }

    public class PortClass : Port
    {
        public static string HostFolder
        {
            get
            {
                var home = Environment.GetEnvironmentVariable("EDOCPRINTPRO_HOME");
                if (string.IsNullOrEmpty(home))
                    home = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "eDocPrintPro");
                return home;
            }
        }

        /// <summary>
        /// Each entry is { printer, driver }, in the order of printers.txt; a missing file gives none.
        /// </summary>
        public static List<string[]> ReadPrinters()
        {
            var printers = new List<string[]>();
            var file = Path.Combine(HostFolder, "printers.txt");
            if (!File.Exists(file))
                return printers;
            foreach (var line in File.ReadAllLines(file))
            {
                var fields = line.Split('|');
                if (fields[0].Trim().Length > 0)
                    printers.Add(new[] { fields[0].Trim(), fields.Length > 1 ? fields[1].Trim() : "" });
            }
            return printers;
        }

        public short GetPrintersCount()
        {
            return (short)ReadPrinters().Count;
        }

        /// <summary>
        /// index starts at 1.
        /// </summary>
        public string GetPrinterNameFromIndex(short index)
        {
            var printers = ReadPrinters();
            if (index < 1 || index > printers.Count)
                return "";
            return printers[index - 1][0];
        }

        public string GetInstallFolder(string printer)
        {
            return Path.Combine(HostFolder, printer);
        }

        public ChainsManager GetChainsManager(string printer)
        {
            return new ChainsManager(printer);
        }

        public LayoutPage GetLayoutPage(string printer)
        {
            return new LayoutPage(GetInstallFolder(printer));
        }
    }

    /// <summary>
    /// Reads ChainCount and Chain1..ChainN under HKLM SOFTWARE\GalviVel\eDocPrintPro\Def\&lt;printer&gt;\Plugins.
    /// A chain value is tab-separated: the chain's name, an empty field, then each plugin's name
    /// followed by its parameters.
    /// </summary>
    public class ChainsManager
    {
        private string printer;
        private List<string> names = new List<string>();
        private Dictionary<string, List<string>> plugins = new Dictionary<string, List<string>>();

        public ChainsManager(string printer)
        {
            this.printer = printer;
        }

        public void ReadSettings()
        {
            names.Clear();
            plugins.Clear();
            using (var key = Microsoft.Win32.Registry.LocalMachine.OpenSubKey("SOFTWARE\\GalviVel\\eDocPrintPro\\Def\\" + printer + "\\Plugins"))
            {
                if (key == null)
                    return;
                var count = Convert.ToInt32(key.GetValue("ChainCount", 0));
                for (int i = 1; i <= count; i++)
                {
                    var fields = Convert.ToString(key.GetValue("Chain" + i, "")).Split('\t');
                    if (fields[0].Length == 0 || plugins.ContainsKey(fields[0]))
                        continue;
                    var chainPlugins = new List<string>();
                    for (int j = 2; j < fields.Length; j += 2)
                        if (fields[j].Length > 0)
                            chainPlugins.Add(fields[j]);
                    names.Add(fields[0]);
                    plugins[fields[0]] = chainPlugins;
                }
            }
        }

        public short GetChainsCount()
        {
            return (short)names.Count;
        }

        public string GetChainName(short index)
        {
            return names[index];
        }

        public short GetChainPluginsCount(string chain)
        {
            return (short)plugins[chain].Count;
        }

        public string GetChainPluginName(string chain, short index)
        {
            return plugins[chain][index];
        }
    }

    public class LayoutPage
    {
        private string installFolder;
        public string esfFolder = "";

        public LayoutPage(string installFolder)
        {
            this.installFolder = installFolder;
        }

        public void ReadSettings()
        {
            esfFolder = Path.Combine(installFolder, "esf");
        }
    }
}
