using System;
using System.Windows.Forms;
using Microsoft.Win32;

namespace PDFSplit
{
    /// <summary>
    /// Registers the plugin with the printers that MyUtils.LoadCommon found. Messages show only at
    /// the full UI level; a lower level installs quietly.
    /// </summary>
    public class InstallEDocPlugin
    {
        public const int FullUILevel = 5;
        private int uiLevel;
        private bool silentPlugin;
        private bool forceAddPlugin;

        public InstallEDocPlugin(int uiLevel, bool silentPlugin, bool forceAddPlugin)
        {
            this.uiLevel = uiLevel;
            this.silentPlugin = silentPlugin;
            this.forceAddPlugin = forceAddPlugin;
        }

        public void InstallPlugin()
        {
            if (MyUtils.ePort == null)
            {
                ShowMessage(PDFSplit.Properties.Resources.InvalidEDocDriver);
                return;
            }
            if (MyUtils.printerNames.Count == 0)
            {
                ShowMessage(PDFSplit.Properties.Resources.CannotDetect);
                return;
            }

            // Writes the ini of each printer that LoadCommon listed.
            Program.InstallPlugin("");

            if (forceAddPlugin)
            {
                foreach (string printer in MyUtils.printerNames)
                {
                    if (MyUtils.chainsWithPlugin.ListPrinter(printer).Count == 0)
                        AddChain(printer);
                }
            }

            if (!silentPlugin)
                ShowMessage(PDFSplit.Properties.Resources.NonSilentPluginMsg);
        }

        /// <summary>
        /// Appends a chain holding only this plugin, stored as Program.AddPrinter stores its chain.
        /// </summary>
        private void AddChain(string printer)
        {
            string chain = PDFSplit.Properties.Resources.NewChainWithPlugin;
            using (RegistryKey key = Registry.LocalMachine.CreateSubKey("SOFTWARE\\GalviVel\\eDocPrintPro\\Def\\" + printer + "\\Plugins"))
            {
                int count = Convert.ToInt32(key.GetValue("ChainCount", 0)) + 1;
                key.SetValue("Chain" + count, chain + "\t\t" + PDFSplit.Properties.Resources.PluginName + "\t");
                key.SetValue("ChainCount", count);
                key.Close();
            }
            MyUtils.chainsToAdd.Add(printer, chain);
        }

        private void ShowMessage(string text)
        {
            if (uiLevel >= FullUILevel)
                MessageBox.Show(new ForeWnd(), text, PDFSplit.Properties.Resources.pluginTitle);
        }
    }
}
