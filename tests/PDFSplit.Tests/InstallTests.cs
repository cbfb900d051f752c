/*
 * Runs PDFSplit.exe with /INSTALL and /REMOVE against a temporary host folder. It checks each
 * printer's Plugins\PDFSplit.ini file and the chain values under HKLM that ChainsManager reads.
 * The tests expect install and remove to act on the printers in printers.txt whose driver is
 * eDocPrintPro. eDocnpf is the exception: it is handled only when named with /PRINTER.
 */
using System.IO;
using Microsoft.Win32;
using Xunit;

namespace PDFSplit.Tests
{
    public class InstallTests
    {
        private static string Ini(Host host, string printer)
        {
            return Path.Combine(host.HostFolder, printer, "Plugins", "PDFSplit.ini");
        }

        private static RegistryKey Chains(string printer)
        {
            // CreateSubKey opens the key or creates it, so the asserts can read it even if the run
            // wrote nothing there.
            return Registry.LocalMachine.CreateSubKey("SOFTWARE\\GalviVel\\eDocPrintPro\\Def\\" + printer + "\\Plugins");
        }

        [Fact]
        public void InstallWritesIniOfPrintersOfTheDriverAndForcesChains()
        {
            // The four printers cover each case: one whose existing chain already holds PDFSplit,
            // one with no chain, the eDocnpf printer, and one of another driver.
            var host = new Host("InstHas|eDocPrintPro", "InstLacks|eDocPrintPro", "eDocnpf|eDocPrintPro", "InstOther|Other Driver");
            using (var key = Chains("InstHas"))
            {
                key.SetValue("ChainCount", 1);
                // The value follows the format ChainsManager parses: chain name, an empty field,
                // the plugin name, then empty parameters.
                key.SetValue("Chain1", "Mine\t\tPDFSplit\t");
            }

            // The run is expected to leave a chain that already names PDFSplit unchanged, and to
            // add a chain called Split PDF where PDFSplit is absent.
            Assert.Equal(0, host.Run("/INSTALL", "/UILEVEL=2", "/FORCEADDPLUGIN=1"));

            // The ini's Path entry must point at the exe beside the tests, which is the one that
            // ran.
            Assert.Contains("Path=" + Path.Combine(System.AppDomain.CurrentDomain.BaseDirectory, "PDFSplit.exe"), File.ReadAllLines(Ini(host, "InstHas")));
            Assert.True(File.Exists(Ini(host, "InstLacks")));
            Assert.False(File.Exists(Ini(host, "eDocnpf")));
            Assert.False(File.Exists(Ini(host, "InstOther")));
            using (var key = Chains("InstHas"))
            {
                Assert.Equal(1, key.GetValue("ChainCount"));
                Assert.Equal("Mine\t\tPDFSplit\t", key.GetValue("Chain1"));
            }
            using (var key = Chains("InstLacks"))
            {
                Assert.Equal(1, key.GetValue("ChainCount"));
                Assert.Equal("Split PDF\t\tPDFSplit\t", key.GetValue("Chain1"));
            }
        }

        [Fact]
        public void InstallForTheFreePrinterWritesItsIniAndProfile()
        {
            var host = new Host("eDocnpf|eDocPrintPro");

            // Naming eDocnpf directly installs for it, giving a chain named PDFSplit rather than
            // Split PDF and a Destination Name of %DOCNAME%.
            Assert.Equal(0, host.Run("/INSTALL", "/PRINTER=eDocnpf"));

            Assert.True(File.Exists(Ini(host, "eDocnpf")));
            using (var key = Chains("eDocnpf"))
            {
                Assert.Equal(1, key.GetValue("ChainCount"));
                Assert.Equal("PDFSplit\t\tPDFSplit\t", key.GetValue("Chain1"));
            }
            using (var key = Registry.LocalMachine.OpenSubKey("SOFTWARE\\GalviVel\\eDocPrintPro\\Def\\eDocnpf\\Destination"))
                Assert.Equal("%DOCNAME%", key.GetValue("Name"));
        }

        [Fact]
        public void RemoveDeletesTheIniFiles()
        {
            var host = new Host("RemoveA|eDocPrintPro", "RemoveB|eDocPrintPro", "eDocnpf|eDocPrintPro");
            foreach (var printer in new[] { "RemoveA", "RemoveB", "eDocnpf" })
            {
                // Creates the Plugins folders and placeholder ini files that remove is expected to
                // delete.
                Directory.CreateDirectory(Path.GetDirectoryName(Ini(host, printer)));
                File.WriteAllText(Ini(host, printer), "[Params]");
            }

            Assert.Equal(0, host.Run("/REMOVE", "/UILEVEL=2"));

            Assert.False(File.Exists(Ini(host, "RemoveA")));
            Assert.False(File.Exists(Ini(host, "RemoveB")));
            // A plain remove leaves the eDocnpf ini in place; only the later run with /FREEPRINTER
            // and /PRINTER=eDocnpf deletes it.
            Assert.True(File.Exists(Ini(host, "eDocnpf")));

            Assert.Equal(0, host.Run("/REMOVE", "/FREEPRINTER", "/PRINTER=eDocnpf"));

            Assert.False(File.Exists(Ini(host, "eDocnpf")));
        }
    }
}
