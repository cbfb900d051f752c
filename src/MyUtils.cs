/*
 * Shared static state and helpers for the plugin: registry and file locations, the print port
 * server object, and lists of printers and their processing chains. LoadCommon creates the port
 * server once, then fills printerNames and, from those names, the lists of chains that do and
 * don't contain the plugin named in the resources. Within this file those lists are only appended
 * to. Other helpers build ini and profile folder paths, strip or replace characters that are
 * invalid in paths, and read and save per-dialog window coordinates under a registry key that
 * depends on argPrinterAlt.
 */
namespace PDFSplit
{
    using System;
    using System.Collections.Generic;
    using System.IO;
    using System.Management;
    using System.Windows.Forms;

    internal class MyUtils
    {
        public static char[] splitChars = new char[] { ';' };
        public static string defaultProfileName = "<Default>";
        /// <summary>
        /// Characters deleted from profile names by GetSafeProfilePathName.
        /// </summary>
        public static char[] invalidProfileChars = Path.GetInvalidPathChars();
        public static string argPrinter = "";
        public static string argPrinterAlt = "";
        /// <summary>
        /// Base path under the current user hive. GetRegCoords and SaveRegCoords append
        /// argPrinterAlt and Coords to it.
        /// </summary>
        public static string regPath = "SOFTWARE\\GalviVel\\eDocPrintPro\\PDFSplit";
        public static string profilesFolder = "";
        public static bool showProfiles = true;
        public static string language = "en";
        /// <summary>
        /// Port server shared by the printer and chain lookups, which stays null when it cannot be
        /// created.
        /// </summary>
        public static eDocPort32.Port ePort = null;
        public static List<string> printerNames = new List<string>();
        public static PCList chainsToAdd = new PCList();
        public static PCList chainsWithPlugin = new PCList();
        public static PCList chainsWithoutPlugin = new PCList();

        /// <summary>
        /// Order matters here: printer names must be gathered first, because both chain scans
        /// iterate printerNames. If the server can't be created, the lists are left as they were.
        /// </summary>
        public static void LoadCommon()
        {
            if (ePort == null)
            {
                try
                {
                    ePort = new eDocPort32.Port();
                }
                catch
                {
                } //to catch the case when the server is not registered
            }

            if (ePort == null)
                return;
            GetEDocPrinterNames();
            GetChainsWithPlugin();
            GetChainsWithoutPlugin();
        }

        /// <summary>
        /// Settings are read before the chains are counted. One item is added per plugin slot whose
        /// name matches the resource PluginName ignoring case, so a chain holding the plugin twice
        /// is added twice.
        /// </summary>
        private static void GetChainsWithPlugin()
        {
            if (ePort != null)
            {
                foreach (var prn in printerNames)
                {
                    var cm = ePort.GetChainsManager(prn);
                    if (cm != null)
                    {
                        cm.ReadSettings();
                        for (int i = 0; i < cm.GetChainsCount(); i++)
                        {
                            string chainName = cm.GetChainName((short)i);
                            for (short j = 0; j < cm.GetChainPluginsCount(chainName); j++)
                            {
                                var pluginName = cm.GetChainPluginName(chainName, j);
                                if (pluginName.ToLower() == Properties.Resources.PluginName.ToLower())
                                {
                                    PCItem item = new PCItem();
                                    item.printer = prn;
                                    item.chain = chainName;
                                    chainsWithPlugin.Add(item);
                                }
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Complement of GetChainsWithPlugin: a chain is added once, and only when none of its
        /// plugins match the plugin name.
        /// </summary>
        private static void GetChainsWithoutPlugin()
        {
            if (ePort != null)
            {
                foreach (var prn in printerNames)
                {
                    var cm = ePort.GetChainsManager(prn);
                    if (cm != null)
                    {
                        cm.ReadSettings();
                        for (int i = 0; i < cm.GetChainsCount(); i++)
                        {
                            bool bNoPlugin = true;
                            string chainName = cm.GetChainName((short)i);
                            for (short j = 0; j < cm.GetChainPluginsCount(chainName); j++)
                            {
                                var pluginName = cm.GetChainPluginName(chainName, j);
                                if (pluginName.ToLower() == Properties.Resources.PluginName.ToLower())
                                    bNoPlugin = false;
                            }
                            if (bNoPlugin)
                                chainsWithoutPlugin.Add(prn, chainName);
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Trimming a trailing backslash avoids a doubled separator, so an install folder of C:\X\
        /// gives C:\X\Plugins\PDFSplit.ini.
        /// </summary>
        public static string GetIniPath(eDocPort32.Port ePort, string prnName)
        {
            string installFolder = ePort.GetInstallFolder(prnName);
            installFolder = installFolder.TrimEnd('\\');
            return installFolder + "\\Plugins\\PDFSplit.ini";
        }

        private static void GetEDocPrinterNames()
        {
            if (ePort == null)
                return;
            // The port numbers printers from 1, which is why the lookup passes i + 1.
            var prns = ePort.GetPrintersCount();
            if (prns == 0) return;
            for (short i = 0; i < prns; i++)
            {
                var prn = ePort.GetPrinterNameFromIndex((short)(i + 1));
                // This one printer name is always skipped, compared ignoring case.
                if (prn.ToLower() == "eDocnpf".ToLower())
                    continue;
                if (IsEDocPrintPro(prn))
                    printerNames.Add(prn);
            }
        }

        /// <summary>
        /// Queries WMI for printers whose name ends with prn and returns true when any of them
        /// reports the expected DriverName. Backslashes and single quotes are escaped because the
        /// name is embedded in a WQL string literal. Any exception, including one from a null
        /// property value, makes the result false.
        /// </summary>
        private static bool IsEDocPrintPro(string prn)
        {
            var escapedPrn = (prn ?? "").Replace("\\", "\\\\").Replace("'", "\\'");
            string query = $"SELECT * from Win32_Printer WHERE Name LIKE '%{escapedPrn}'";
            try
            {
                var searcher = new ManagementObjectSearcher(query);
                if (searcher != null)
                {
                    var collection = searcher.Get();
                    if (collection != null)
                    {
                        foreach (var printer in collection)
                        {
                            foreach (var property in printer.Properties)
                            {
                                if (property.Name == "DriverName" && property.Value.ToString() == "eDocPrintPro")
                                {
                                    return true;
                                }
                            }
                        }
                    }
                }
            }
            catch
            {
            }
            return false;
        }

        /// <summary>
        /// Replaces each invalid file-name character with '_', so a name like \\host\prn becomes
        /// __host_prn. A name with no such characters is returned unchanged.
        /// </summary>
        public static string GetPrinterAltName(string printerName)
        {
            string printerAltName = printerName;
            var invalidChars = System.IO.Path.GetInvalidFileNameChars();
            int pos = printerName.LastIndexOfAny(invalidChars);
            if (pos >= 0)
            {
                foreach (var invalidChar in invalidChars)
                {
                    printerAltName = printerAltName.Replace(invalidChar, '_');
                }
            }
            return printerAltName;
        }

        /// <summary>
        /// Returns the common program files folder with a fixed subfolder name appended.
        /// </summary>
        public static string GetGalviVel()
        {
            String mayPath = System.Environment.GetFolderPath(Environment.SpecialFolder.CommonProgramFiles);
            mayPath.TrimEnd('\\');
            mayPath += "\\GalviVel";
            return mayPath;
        }

        /// <summary>
        /// Creates its own port server and shows an error, returning an empty string, when that
        /// fails. It then ensures that esfFolder\PDFSplit and esfFolder\PDFSplit\&lt;printer&gt;
        /// exist and returns the latter. The result is also empty when the printer has no layout
        /// page, and port or file system exceptions are swallowed.
        /// </summary>
        public static string ProfilesFolder(string printer)
        {
            var sFolder = "";
            eDocPort32.Port ep = null;

            try
            {
                ep = new eDocPort32.Port();
            }
            catch
            {
            } //to catch the case when the server is not registered
            if (ep == null)
            {
                MessageBox.Show(new ForeWnd(), PDFSplit.Properties.Resources.InvalidEDocDriver, PDFSplit.Properties.Resources.pluginTitle);
                return "";
            }
            try
            {
                var lp = ep.GetLayoutPage(printer);
                if (lp == null)
                    return "";
                lp.ReadSettings();
                sFolder = lp.esfFolder + "\\PDFSplit";
                if (!Directory.Exists(sFolder))
                    Directory.CreateDirectory(sFolder);
                sFolder = sFolder + "\\" + printer;
                if (!Directory.Exists(sFolder))
                    Directory.CreateDirectory(sFolder);
            }
            catch { }
            return sFolder;
        }

        /// <summary>
        /// Each character found in invalidProfileChars is deleted rather than replaced, so the name
        /// can get shorter.
        /// </summary>
        public static string GetSafeProfilePathName(string profileName)
        {
            string safeName = profileName;
            foreach (var c in invalidProfileChars)
            {
                safeName = safeName.Replace(c.ToString(), "");
            }
            return safeName;
        }

        /// <summary>
        /// left and top are in and out. They keep the caller's values when the key is missing,
        /// become 0 when a value is missing, and are then clamped so a stored -8 becomes 0.
        /// </summary>
        public static void GetRegCoords(string coordName, ref int left, ref int top)
        {
            string coordsKey = regPath + "\\" + argPrinterAlt + "\\Coords";
            try
            {
                using (var key = Microsoft.Win32.Registry.CurrentUser.OpenSubKey(coordsKey))
                {
                    if (key != null)
                    {
                        left = (int)key.GetValue("pos-" + coordName + "-X", 0);
                        top = (int)key.GetValue("pos-" + coordName + "-Y", 0);
                        key.Close();
                    }
                }
            }
            catch
            {
            }
            if (left < 0)
                left = 0;
            if (top < 0)
                top = 0;
        }

        /// <summary>
        /// Counterpart of GetRegCoords that writes the same pos-&lt;name&gt;-X and
        /// pos-&lt;name&gt;-Y values, creating the key if needed. Any error is ignored.
        /// </summary>
        public static void SaveRegCoords(string coordName, int left, int top)
        {
            string coordsKey = regPath + "\\" + argPrinterAlt + "\\Coords";
            try
            {
                using (var key = Microsoft.Win32.Registry.CurrentUser.CreateSubKey(coordsKey))
                {
                    if (key != null)
                    {
                        key.SetValue("pos-" + coordName + "-X", left);
                        key.SetValue("pos-" + coordName + "-Y", top);
                        key.Close();
                    }
                }
            }
            catch
            {
            }
        }
    }

    /// <summary>
    /// One printer name paired with one chain name, as stored in PCList.
    /// </summary>
    public class PCItem
    {
        public string chain = "";
        public string printer = "";
    }

    public class PCList
    {
        private List<PCItem> list = new List<PCItem>();
        public List<PCItem> List => list;

        public void Add(PCItem item)
        {
            list.Add(item);
        }

        public void Add(string printer, string chain)
        {
            var item = new PCItem();
            item.printer = printer;
            item.chain = chain;
            list.Add(item);
        }

        /// <summary>
        /// Builds a new list of the items whose printer name matches ignoring case, and the stored
        /// list is not changed.
        /// </summary>
        public List<PCItem> ListPrinter(string printer)
        {
            var ret = new List<PCItem>();
            if (list != null)
                foreach (var item in list)
                {
                    if (printer.ToLower() == item.printer.ToLower())
                        ret.Add(item);
                }
            return ret;
        }
    }

    public class BarcodeInfo
    {
        public int page;
        public int pageBar;
        public GdPicture10.Barcode1DReaderType type;
        public string value = "";
    }

    public class Barcode1DTag
    {
        GdPicture10.Barcode1DReaderType bcType;

        public Barcode1DTag()
        {
            // Type 0 stands for no type, and ToString shows it as an empty string.
            bcType = 0;
        }

        public Barcode1DTag(GdPicture10.Barcode1DReaderType type)
        {
            bcType = type;
        }

        public GdPicture10.Barcode1DReaderType Type
        {
            get => bcType;
            set => bcType = value;
        }

        /// <summary>
        /// Strips the enum name prefix, so Barcode1DReaderCode128 is shown as Code128.
        /// </summary>
        public override string ToString()
        {
            if (bcType == 0)
                return "";
            return bcType.ToString().Replace("Barcode1DReader", "");
        }
    }
}
