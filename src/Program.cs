/*
 * Splits a PDF named on the command line into several files, or installs, removes or configures
 * itself for a printer. Main reads switches with GetParam and then takes the install, remove or
 * configuration path, or loads the printer's settings into cfg, optionally changes them through
 * SplitPageOptionsDlg, and checks them. GetSplitMarks fills the shared splitMarks list with start
 * pages and target paths, found from page text, page numbers or 1D barcodes, and sizes usedPages
 * to the page count. Main extracts each range into its own file and writes the pages left over to
 * a "$" copy that replaces the input or is saved elsewhere.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using Microsoft.Win32;
using System.IO;
using System.Runtime.InteropServices;
using eDocPort32;
using PdfNET;
using System.Threading;
using System.Reflection;
using System.Management;
using GdPicture10;
using System.Globalization;

namespace PDFSplit
{
    /// <summary>
    /// All state lives in static fields shared by Main and GetSplitMarks. GetSplitMarks appends to
    /// splitMarks and errors without clearing them, so the code expects one split run per process.
    /// </summary>
    static class Program
    {
        /// <summary>
        /// One split point: the 1-based page where a part begins and the file path that part is
        /// extracted to. The part ends on the page before the next mark's page, or on the last page
        /// for the final mark.
        /// </summary>
        public class splitMark
        {
            private string path;
            private int page;

            public splitMark(string path, int page)
            {
                this.page = page;
                this.path = path;
            }

            public string Path
            {
                get { return path; }
            }
            public int Page
            {
                get { return page; }
            }

        }

        /// <summary>
        /// GetSplitMarks adds marks in ascending page order in every mode, and Main depends on that
        /// order because each part runs up to the page before the following entry.
        /// </summary>
        public static List<splitMark> splitMarks = new List<splitMark>();
        /// <summary>
        /// Null until GetSplitMarks loads a document; after that, one flag per page at index
        /// page-1. Main sets a flag once that page has been copied into a part, and pages still
        /// false are the ones kept in the leftover "$" file.
        /// </summary>
        public static bool[] usedPages = null;
        /// <summary>
        /// Main sets cfg.key before ReadReg. The options dialog may change the split mode and page
        /// options before GetSplitMarks reads them.
        /// </summary>
        public static ConfigParams cfg = new ConfigParams();
        /// <summary>
        /// Main shows this list only once, right after GetSplitMarks and only when bShowErrors is
        /// set. Messages added later, during extraction or the final move, are appended but not
        /// displayed.
        /// </summary>
        public static List<string> errors = new List<string>();

        /// <summary>
        /// Runs when the class is first initialized, which is before Main starts, so the resolver
        /// is already in place whenever the loader cannot find a referenced library DLL.
        /// </summary>
        static Program()
        {
            AppDomain.CurrentDomain.AssemblyResolve += new ResolveEventHandler(CurrentDomain_AssemblyResolve);
        }

        /// <summary>
        /// Windows Forms dialogs such as SaveFileDialog need a single-threaded apartment. Exit
        /// codes: 0 for most endings, 2 when every page went into parts, 3 after a save through the
        /// save dialog, 5 when a final file operation fails, and 6 when the options dialog is
        /// cancelled.
        /// </summary>
        [STAThread]
        static int Main(string[] args)
        {
            // Both calls must come before any form or control is created;
            // SetCompatibleTextRenderingDefault throws once a window exists.
            Application.EnableVisualStyles();
            Application.SetCompatibleTextRenderingDefault(false);

            string lang = "";
            string[] inputFiles = null;
            string downloadFolder = "";
            string destinationPrinter = "";
            string destinationPrinterAltName = "";
            string plugParam = "";
            // Stays IntPtr.Zero without /HWNDPARENT=. Message boxes then get a new ForeWnd as
            // owner, and the save dialogs are shown without an owner.
            IntPtr hwnd = IntPtr.Zero;
            bool bConfigParam = false;
            bool bInstallParam = false;
            bool bRemoveParam = false;
            // Keeps this default unless /UILEVEL= is given; the value is passed only to
            // InstallPlugin on the install path.
            int uiLevel = InstallEDocPlugin.FullUILevel;
            bool silentPlugin = false;
            bool forceAddPlugin = false;
            // Set by /FREEPRINTER, or when the file-safe printer name equals "eDocnpf" in any
            // letter case. It selects single-printer handling for install and remove, and it is
            // passed to ReadReg and the Config form.
            bool freePrinter = false;

            // parameters
            if (args != null)
            {
                // Each argument is tested against every switch, so switch order does not matter
                // and a repeated value switch keeps its last value. GetParam matches a
                // case-insensitive prefix, so "/config" and "/CONFIG" both set bConfigParam. The
                // continue statements only skip tests that could not match that argument anyway.
                foreach (string arg in args)
                {
                    plugParam = GetParam(arg, "/CONFIG");
                    if (plugParam != null)
                        bConfigParam = true;

                    plugParam = GetParam(arg, "/FREEPRINTER");
                    if (plugParam != null)
                        freePrinter = true;

                    plugParam = GetParam(arg, "/INSTALL");
                    if (plugParam != null)
                        bInstallParam = true;

                    plugParam = GetParam(arg, "/REMOVE");
                    if (plugParam != null)
                        bRemoveParam = true;

                    plugParam = GetParam(arg, "/HWNDPARENT=");
                    if (plugParam != null)
                    {
                        // The handle is read as hexadecimal without a 0x prefix; for example
                        // "/HWNDPARENT=1A2B" gives 0x1A2B = 6699.
                        int iHwndParent = int.Parse(plugParam, System.Globalization.NumberStyles.HexNumber);
                        hwnd = new IntPtr(iHwndParent);
                    }
                    plugParam = GetParam(arg, "/PRINTER=");
                    if (plugParam != null)
                    {
                        destinationPrinter = plugParam;
                        // The file-safe form is used for the registry key and for the name
                        // comparison below, so "\\srv\p" becomes "__srv_p".
                        destinationPrinterAltName = GetPrinterAltName(plugParam);
                        MyUtils.argPrinter = destinationPrinter;
                        MyUtils.argPrinterAlt = destinationPrinterAltName;
                        if (destinationPrinterAltName.ToLower() == "eDocnpf".ToLower())
                            freePrinter = true;
                    }
                    plugParam = GetParam(arg, "/JOBID=");
                    plugParam = GetParam(arg, "/FOLDER=");
                    if (plugParam != null)
                    {
                        downloadFolder = plugParam;
                        // Trailing backslashes are removed so that later joins add exactly one
                        // separator; "C:\in\" becomes "C:\in".
                        downloadFolder = downloadFolder.TrimEnd(new char[] { '\\' });
                    }
                    plugParam = GetParam(arg, "/NAME=");
                    plugParam = GetParam(arg, "/CHAIN=");
                    plugParam = GetParam(arg, "/LANG=");
                    if (plugParam != null)
                        lang = plugParam;
                    plugParam = GetParam(arg, "/INSFOLDER=");
                    plugParam = GetParam(arg, "/FILES=");
                    // "/FILES=a.pdf|b.pdf" yields two names relative to the /FOLDER= folder. Only
                    // the first name is split, and text-delimiter mode rejects more than one.
                    if (plugParam != null)
                        inputFiles = plugParam.Split(new char[] { '|' });
                    plugParam = GetParam(arg, "/SILENTPLUGIN=");
                    if (plugParam != null)
                    {
                        // An empty value counts as 0. Only the exact value 1 turns silent mode on,
                        // so "2" leaves it off.
                        if (plugParam == "")
                            plugParam = "0";
                        silentPlugin = false;

                        int sp = 0;
                        try { int.TryParse(plugParam, out sp); }
                        catch { }
                        silentPlugin = (sp == 1);
                        continue;
                    }
                    plugParam = GetParam(arg, "/FORCEADDPLUGIN=");
                    if (plugParam != null)
                    {
                        if (plugParam == "")
                            plugParam = "0";
                        int fap = 0;
                        forceAddPlugin = false;

                        try { int.TryParse(plugParam, out fap); }
                        catch { }
                        // Any nonzero number turns this on, so "-1" works too. An unparseable
                        // value leaves fap at 0 and the flag off.
                        forceAddPlugin = (fap != 0);
                        continue;
                    }
                    plugParam = GetParam(arg, "/UILEVEL=");
                    if (plugParam != null)
                    {
                        // An empty value becomes 5. TryParse sets its out value to 0 on failure,
                        // so "/UILEVEL=x" replaces the FullUILevel default with 0.
                        if (plugParam == "")
                            plugParam = "5";
                        try
                        { int.TryParse(plugParam, out uiLevel); }
                        catch { }
                    }
                }
            }

            // display configuration screen
            if (bConfigParam)
            {
                // A named event acts as a single-instance guard for the configuration screen. If
                // another process has already created "PDFSplit", OpenExisting succeeds and this
                // run exits with 0 before any window opens.
                bool bConfig = false;
                try
                {
                    EventWaitHandle.OpenExisting("PDFSplit");
                    bConfig = true;
                }
                catch (WaitHandleCannotBeOpenedException)
                {
                    // No event exists yet, so this process creates it to mark the screen as open.
                    // Any other failure leaves bConfig false, and the screen still opens.
                    try
                    { new EventWaitHandle(false, EventResetMode.AutoReset, "PDFSplit"); }
                    catch { }
                }
                catch (Exception) { }

                if (bConfig)
                    return 0;
            }

            // resource languages
            if (lang.ToLower() == "de")
            {
                // Only "de" and "en" set the culture explicitly. Properties.Resources strings
                // follow CurrentUICulture, so the messages and dialogs switch language with it.
                System.Threading.Thread.CurrentThread.CurrentCulture = new CultureInfo("de-DE");
                System.Threading.Thread.CurrentThread.CurrentUICulture = new CultureInfo("de-DE");
            }
            else if (lang.ToLower() == "en")
            {
                System.Threading.Thread.CurrentThread.CurrentCulture = new CultureInfo("en-US");
                System.Threading.Thread.CurrentThread.CurrentUICulture = new CultureInfo("en-US");
            }
            else
            {
                // Without a usable /LANG=, the culture is left as it is and only lang is derived
                // from it, from the first two letters of the UI culture name: "de-AT" gives "de"
                // and "fr-FR" gives "en". lang is later passed to the Config form.
                if (System.Threading.Thread.CurrentThread.CurrentUICulture.Name.Substring(0, 2).ToLower() == "de")
                    lang = "de";
                else
                    lang = "en";
            }
            MyUtils.LoadCommon();

            // For the fixed single printer, AddPrinter writes one ini file and the registry
            // profile. Otherwise InstallPlugin hands the work to InstallEDocPlugin. Both ways exit
            // with 0.
            if (bInstallParam)
            {
                if (freePrinter)
                    AddPrinter(destinationPrinter, "");
                else
                    InstallPlugin(uiLevel, silentPlugin, forceAddPlugin);
                return 0;  // install
            }

            // Removal deletes the ini files that install wrote under each printer's Plugins
            // folder. Exceptions raised after the port object exists are swallowed, and this
            // branch exits with 0 in every case.
            if (bRemoveParam)
            {
                if (freePrinter)
                {
                    // A port object that cannot be created is treated as a missing driver. Only
                    // the single-printer path tells the user; the other path exits silently.
                    eDocPort32.Port eport = null;
                    try
                    {
                        eport = new eDocPort32.Port();
                    }
                    catch { }
                    if (eport == null)
                    {
                        MessageBox.Show(new ForeWnd(), PDFSplit.Properties.Resources.InvalidEDocDriver, PDFSplit.Properties.Resources.pluginTitle);
                        return 0;
                    }
                    try
                    {
                        short prns = eport.GetPrintersCount();
                        if (prns == 0)
                            return 0;  // remove

                        // Only the ini file of the named printer is deleted, using the install
                        // folder reported by the port.
                        string ini = GetIniPath(eport, destinationPrinter, "");
                        File.Delete(ini);
                    }
                    catch { }
                }
                else
                {
                    eDocPort32.Port eport = null;
                    try
                    {
                        eport = new eDocPort32.Port();
                    }
                    catch { }
                    if (eport == null)
                    {
                        return 0;  // remove
                    }

                    try
                    {
                        short prns = eport.GetPrintersCount();
                        if (prns == 0)
                            return 0;  // remove

                        // The port numbers printers from 1 to the count inclusive; with 3 printers
                        // the loop asks for indexes 1, 2 and 3. The filter matches
                        // InstallPlugin(string): the driver is checked through WMI and the fixed
                        // single printer name is excluded.
                        for (short i = 1; i <= prns; i++)
                        {
                            string prnName = eport.GetPrinterNameFromIndex(i);
                            bool isEDocPro = IsEDocPrintPro(prnName);
                            if (prnName.ToLower() == "eDocnpf".ToLower())
                                isEDocPro = false;

                            if (isEDocPro)
                            {
                                string iniPath = GetIniPath(eport, prnName, "");
                                if (File.Exists(iniPath))
                                {
                                    try
                                    {
                                        File.Delete(iniPath);
                                    }
                                    catch (Exception ex)
                                    {
                                        // A failed deletion shows its message, and the loop goes
                                        // on with the next printer.
                                        MessageBox.Show(ex.Message);
                                    }
                                }
                            }
                        }
                    }
                    catch { }
                }
                return 0;  // remove
            }

            if (bConfigParam)
            {
                int posX = 0;
                int posY = 0;
                // A position of (0,0) means nothing was saved, so the form is centered; otherwise
                // it opens where it was last closed.
                MyUtils.GetRegCoords("Settings", ref posX, ref posY);

                Config f = new Config(hwnd, lang, destinationPrinter, destinationPrinterAltName, freePrinter);
                if (posX == 0 && posY == 0)
                    f.StartPosition = FormStartPosition.CenterScreen;
                else
                {
                    f.StartPosition = FormStartPosition.Manual;
                    f.Left = posX;
                    f.Top = posY;
                }
                // Application.Run blocks until the form closes. Saving the position afterwards
                // lets the next configuration screen open in the same place.
                Application.Run(f);
                MyUtils.SaveRegCoords("Settings", f.Left, f.Top);

                return 0;
            }

            // Without /FILES= there is nothing to split, so the run ends here with 0.
            if (inputFiles == null)
                return 0;

            // user interface
            List<SplitErrors> sErrors = new List<SplitErrors>();
            int splitPages = 0;
            bool bSuccess = false;
            bool bAllPagesSplit = false;
            // Each printer keeps its settings under its own key. The file-safe name puts a network
            // printer such as "\\srv\p" into one key segment, "__srv_p", because a backslash would
            // start a new subkey.
            cfg.key = "SOFTWARE\\GalviVel\\eDocPrintPro\\PDFSplit\\" + destinationPrinterAltName;
            cfg.ReadReg(freePrinter);
            // The save dialog is offered only in text-delimiter mode with b_ask set. The flag is
            // cleared as soon as any part is extracted, so the dialog appears only when nothing
            // was split out.
            bool bSave = cfg.b_ask;
            if (cfg.splitUsing != SplitByCase.textDelimiters)
                bSave = false;

            // Text-delimiter mode needs a folder start marker, a name end marker and exactly one
            // input file. Any error ends the run with 0, with a message only when bShowErrors is
            // set.
            if (cfg.splitUsing == SplitByCase.textDelimiters)
            {
                if (cfg.folderStart.Length == 0)
                    sErrors.Add(SplitErrors.MISING_FOLDER_START);
                if (cfg.nameEnd.Length == 0)
                    sErrors.Add(SplitErrors.MISSING_NAME_END);
                if (inputFiles.Length != 1)
                {
                    sErrors.Add(SplitErrors.TO_MANY_INPUT_FILES);
                }
                if (sErrors.Count > 0 && cfg.bShowErrors)
                {
                    string errDesc = "";
                    foreach (SplitErrors se in sErrors)
                    {
                        errDesc += se.ToString() + "\n";
                    }
                    MessageBox.Show(new ForeWnd(), errDesc, PDFSplit.Properties.Resources.pluginTitle);
                    return 0;
                }
                if (sErrors.Count > 0)
                    return 0;
            }
            else
            {
                // Every other mode, barcodes included, is checked against the page options here.
                // Errors stop the run only when bShowErrors is set. Otherwise processing goes on:
                // GetSplitMarks turns an empty page list into "1," (one part holding the whole
                // document) and raises everyPage values below 1 to 1.
                if (cfg.bChoosePages)
                {
                    if (cfg.choosePages.Length == 0)
                        sErrors.Add(SplitErrors.MISSING_SPLITTING_PAGES);
                }
                else
                {
                    if (cfg.everyPage <= 0)
                        sErrors.Add(SplitErrors.INVALID_SPLITTING_PAGE_NUMBER);
                }
                if (sErrors.Count > 0 && cfg.bShowErrors)
                {
                    string errDesc = "";
                    foreach (SplitErrors se in sErrors)
                    {
                        errDesc += se.ToString() + "\n";
                    }
                    MessageBox.Show(new ForeWnd(), errDesc, PDFSplit.Properties.Resources.pluginTitle);
                    return 0;
                }
            }
            downloadFolder = downloadFolder.TrimEnd(new char[] { '\\' });
            // Full path of the input. The leftover pages are later written beside it under the
            // same name with "$" appended.
            string originalFile = downloadFolder + "\\" + inputFiles[0];
            List<string> badFiles = new List<string>();

            try
            {
                // Exactly one mode is preselected in the dialog. splitUsing holds a single value,
                // so searchText and barcodeSplit are never both true, and in page mode
                // bChoosePages chooses between a page list and every n pages.
                if (cfg.bShowDialogOptions)
                {
                    bool searchText = (cfg.splitUsing == SplitByCase.textDelimiters);
                    bool choosePages = false;
                    bool barcodeSplit = (cfg.splitUsing == SplitByCase.barcodes);

                    if (searchText)
                        choosePages = barcodeSplit = false;
                    else if (barcodeSplit)
                        searchText = choosePages = false;
                    else
                    {
                        choosePages = cfg.bChoosePages;
                        if (cfg.bChoosePages)
                            searchText = barcodeSplit = false;
                    }

                    SplitPageOptionsDlg spDlg = new SplitPageOptionsDlg(hwnd, choosePages, cfg.choosePages, cfg.everyPage.ToString(), searchText, barcodeSplit, destinationPrinter, destinationPrinterAltName);
                    // The same (0,0) convention as the configuration screen decides between
                    // centering the dialog and restoring its last position.
                    if (cfg.posX == 0 && cfg.posY == 0)
                        spDlg.StartPosition = FormStartPosition.CenterScreen;
                    else
                    {
                        spDlg.StartPosition = FormStartPosition.Manual;
                        spDlg.Left = cfg.posX;
                        spDlg.Top = cfg.posY;
                    }

                    if (spDlg.ShowDialog() == DialogResult.OK)
                    {
                        // The dialog's checkboxes set the mode in this order of precedence: text
                        // search first, then barcodes, and page numbers otherwise.
                        if (spDlg.bSearchText)
                            cfg.splitUsing = SplitByCase.textDelimiters;
                        else if (spDlg.bSplitbarcodes)
                            cfg.splitUsing = SplitByCase.barcodes;
                        else
                            cfg.splitUsing = SplitByCase.pageNumbers;
                        cfg.bChoosePages = spDlg.bChoosePages;
                        cfg.choosePages = cfg.GetPages(spDlg.choosePages);
                        cfg.posX = spDlg.Left;
                        cfg.posY = spDlg.Top;
                        try
                        {
                            // Text that is not a number, for example "abc", makes Convert throw.
                            // The exception is ignored, so the previous everyPage value stays.
                            cfg.everyPage = Convert.ToInt32(spDlg.sEveryPage);
                        }
                        catch { }

                        // The choices are checked again after the dialog. Unlike the first check,
                        // any error here ends the run with 0 whether or not a message is shown.
                        // Barcode mode has no checks.
                        if (cfg.splitUsing == SplitByCase.textDelimiters)
                        {
                            if (cfg.folderStart.Length == 0)
                                sErrors.Add(SplitErrors.MISING_FOLDER_START);
                            if (cfg.nameEnd.Length == 0)
                                sErrors.Add(SplitErrors.MISSING_NAME_END);
                            if (inputFiles.Length != 1)
                            {
                                sErrors.Add(SplitErrors.TO_MANY_INPUT_FILES);
                            }
                            if (sErrors.Count > 0)
                            {
                                if (cfg.bShowErrors)
                                {
                                    string errDesc = "";
                                    foreach (SplitErrors se in sErrors)
                                    {
                                        errDesc += se.ToString() + "\n";
                                    }
                                    MessageBox.Show(new ForeWnd(), errDesc, PDFSplit.Properties.Resources.pluginTitle);
                                    return 0;
                                }
                                else return 0;
                            }
                        }
                        else
                        {
                            if (cfg.splitUsing == SplitByCase.pageNumbers)
                            {
                                if (cfg.bChoosePages)
                                {
                                    if (cfg.choosePages.Length == 0)
                                        sErrors.Add(SplitErrors.MISSING_SPLITTING_PAGES);
                                    if (sErrors.Count > 0)
                                    {
                                        if (cfg.bShowErrors)
                                        {
                                            string errDesc = "";
                                            foreach (SplitErrors se in sErrors)
                                            {
                                                errDesc += se.ToString() + "\n";
                                            }
                                            MessageBox.Show(new ForeWnd(), errDesc, PDFSplit.Properties.Resources.pluginTitle);
                                            return 0;
                                        }
                                        else return 0;
                                    }
                                }
                                else
                                {
                                    if (cfg.everyPage <= 0)
                                        sErrors.Add(SplitErrors.INVALID_SPLITTING_PAGE_NUMBER);
                                    if (sErrors.Count > 0)
                                    {
                                        if (cfg.bShowErrors)
                                        {
                                            string errDesc = "";
                                            foreach (SplitErrors se in sErrors)
                                            {
                                                errDesc += se.ToString() + "\n";
                                            }
                                            MessageBox.Show(new ForeWnd(), errDesc, PDFSplit.Properties.Resources.pluginTitle);
                                            return 0;
                                        }
                                        else return 0;
                                    }
                                }
                            }
                        }

                        // Reached only when the checks pass, so rejected choices never reach
                        // WriteRegMini.
                        cfg.WriteRegMini();
                    }
                    else
                    {
                        // On cancel, only the dialog position is stored.
                        cfg.posX = spDlg.Left;
                        cfg.posY = spDlg.Top;
                        cfg.WritePoss();

                        return 6;  // operation cancelled, original file was not modified
                    }
                }


                // Fills splitMarks and usedPages and sets splitPages to the page count. If the PDF
                // cannot be loaded, the count stays 0 and no marks are added.
                GetSplitMarks(originalFile, out splitPages, inputFiles, downloadFolder); 
                if (errors.Count > 0 && cfg.bShowErrors)
                    ShowMessage(hwnd, string.Join("\n", errors.ToArray()));

                // The demo unlock always runs. The full unlock runs only when Test returns true.
                License.UnlockDemo("DEMO PDFSplit plugin - www.pdftools.at");
                if (Test("2PS", 0, 4))
                {
                    License.Unlock();
                    License.UnlockService();
                }
                if (splitMarks.Count > 0)
                {
                    // find first split page
                    int firstPage = -1;
                    foreach (splitMark sm in splitMarks)
                    {
                        if (firstPage < 0)
                            firstPage = sm.Page;
                        else
                        {
                            if (firstPage > sm.Page)
                                firstPage = sm.Page;
                        }
                    }

                    // The document is opened once for all extractions and is released in the
                    // finally block even if an extraction throws.
                    PdfDocument doc = PdfDocument.OpenWrite(originalFile);

                    try
                    {
                        // Ranges come from consecutive marks. For marks at pages 1, 4 and 7 in a
                        // 10-page file, the parts are 1–3, 4–6 and 7–10.
                        for (int i = 0; i < splitMarks.Count; i++)
                        {
                            int from = splitMarks[i].Page;
                            int to = splitPages;
                            if (i < splitMarks.Count - 1)
                                to = splitMarks[i + 1].Page - 1;

                            string destPath = splitMarks[i].Path;
                            bool bFailed = false;

                            // Missing target folders are created here. This is the only place
                            // folders are created for short-form text marks and for page and
                            // barcode parts. A failure records CannotCreateDestFolder and skips
                            // the part without adding it to badFiles.
                            string directoryPath = System.IO.Path.GetDirectoryName(destPath);
                            if (!System.IO.Directory.Exists(directoryPath))
                            {
                                try
                                {
                                    System.IO.Directory.CreateDirectory(directoryPath);
                                }
                                catch (Exception ex)
                                {
                                    string err = PDFSplit.Properties.Resources.CannotCreateDestFolder + " " + ex.Message;
                                    errors.Add(err);
                                    bFailed = true;
                                }
                            }
                            if (!bFailed)
                            {
                                // GetFileName serves as a path check. If it throws,
                                // IncorrectDestPath is recorded and the part is skipped.
                                try
                                {
                                    string fileName = System.IO.Path.GetFileName(destPath);
                                }
                                catch (Exception ex)
                                {
                                    string err = PDFSplit.Properties.Resources.IncorrectDestPath + " \"" + destPath + "\" (" + ex.Message + ")";
                                    errors.Add(err);
                                    bFailed = true;
                                }
                            }

                            if (!bFailed)
                            {
                                bool bExtracted = false;
                                try
                                {
                                    // After a successful extraction, the part's pages are flagged
                                    // in usedPages and bSave is cleared. A failure records the
                                    // exception message and lists the path in badFiles for the
                                    // later warning.
                                    doc.ExtractPages(from, to, destPath);
                                    bExtracted = true;

                                    if (bExtracted)
                                    {
                                        bSave = false;
                                        for (int j = from; j <= to; j++)
                                            usedPages[j - 1] = true;
                                    }
                                }
                                catch (Exception ex)
                                {
                                    errors.Add(ex.Message);
                                }

                                if (!bExtracted)
                                    badFiles.Add(destPath);
                            }
                        }
                    }
                    finally
                    {
                        doc.Dispose();
                    }

                    // Collects the 1-based numbers of extracted pages; for example, usedPages
                    // [T,T,F,F] gives [1,2].
                    List<int> okPages = new List<int>();
                    for (int i = 0; i < usedPages.Length; i++)
                    {
                        if (usedPages[i])
                            okPages.Add(i + 1);
                    }

                    // remove split pages from original document
                    if (okPages.Count == usedPages.Length)
                        bAllPagesSplit = true;
                    else
                    {
                        // Writes the input without the extracted pages to the "$" copy. A 10-page
                        // file with pages 1–6 extracted leaves pages 7–10 in that copy. bSuccess
                        // tells the final stage to move the copy into place.
                        PdfDocument.RemovePages(originalFile, originalFile + "$", okPages.ToArray());
                        bSuccess = true;
                    }

                    if (okPages.Count != usedPages.Length)
                    {
                        try
                        {
                            // The input is deleted here so the "$" copy can later take its name.
                            // When every page was split, this step is skipped and the input is
                            // deleted at the end instead.
                            File.Delete(originalFile);  // remove original file
                        }
                        catch (Exception ex)
                        {
                            ShowMessage(hwnd, ex.Message);
                        }
                    }
                }
                else
                {
                    // No marks were found. In text mode with b_ask set, the unchanged input can be
                    // moved to a location the user chooses.
                    if (bSave)
                    {
                        SaveFileDialog dlgSave = new SaveFileDialog();
                        if (cfg.lastFolder.Length > 0)
                            dlgSave.InitialDirectory = cfg.lastFolder;

                        dlgSave.FileName = System.IO.Path.GetFileName(originalFile);

                        dlgSave.Title = PDFSplit.Properties.Resources.PdfSplitSaveAs;
                        // If the dialog starts in the input's own folder, the overwrite prompt is
                        // turned off. With no lastFolder, InitialDirectory stays empty and the
                        // prompt is on.
                        if (dlgSave.InitialDirectory.ToLower() == System.IO.Path.GetDirectoryName(originalFile).ToLower())
                            dlgSave.OverwritePrompt = false;
                        else
                            dlgSave.OverwritePrompt = true;
                        dlgSave.Filter = "PDF Files|*.pdf";

                        if (hwnd == IntPtr.Zero)
                        {
                            // The file is moved only when the user confirms and picks a different
                            // name, compared without regard to case. The existing target is
                            // deleted first because File.Move fails when the destination exists.
                            // The chosen folder is stored as last-folder under cfg.key in the
                            // current user's hive.
                            if (dlgSave.ShowDialog() == DialogResult.OK && dlgSave.FileName.ToLower() != originalFile.ToLower())
                            {
                                try
                                {
                                    if (File.Exists(dlgSave.FileName))
                                        File.Delete(dlgSave.FileName);
                                    File.Move(originalFile, dlgSave.FileName);

                                    RegistryKey regKey = Registry.CurrentUser.CreateSubKey(cfg.key);
                                    try
                                    {
                                        if (regKey != null)
                                        {
                                            regKey.SetValue("last-folder", Path.GetDirectoryName(dlgSave.FileName));
                                        }
                                    }
                                    finally
                                    {
                                        if (regKey != null) regKey.Dispose();
                                    }
                                    dlgSave.Dispose();

                                    return 3;  // OK
                                }
                                catch (Exception ex)
                                {
                                    ShowMessage(hwnd, ex.Message);
                                }
                            }
                        }
                        else
                        {
                            // Same steps as above, with the parent taken from hwnd.
                            // Control.FromHandle returns a control only for handles that belong to
                            // Windows Forms controls of this process, and null otherwise.
                            if (dlgSave.ShowDialog(Control.FromHandle(hwnd)) == DialogResult.OK && dlgSave.FileName.ToLower() != originalFile.ToLower())
                            {
                                try
                                {
                                    if (File.Exists(dlgSave.FileName))
                                        File.Delete(dlgSave.FileName);
                                    File.Move(originalFile, dlgSave.FileName);

                                    RegistryKey regKey = Registry.CurrentUser.CreateSubKey(cfg.key);
                                    try
                                    {
                                        if (regKey != null)
                                        {
                                            regKey.SetValue("last-folder", Path.GetDirectoryName(dlgSave.FileName));
                                        }
                                    }
                                    finally
                                    {
                                        if (regKey != null) regKey.Dispose();
                                    }
                                    dlgSave.Dispose();

                                    return 3;  // OK
                                }
                                catch (Exception ex)
                                {
                                    ShowMessage(hwnd, ex.Message);
                                }
                            }
                        }
                        dlgSave.Dispose();
                    }
                }
            }
            catch (Exception ex)
            {
                try
                {
                    // Any exception in the split stage removes a possibly partial "$" copy and
                    // clears bAllPagesSplit, so the input is not deleted by the final stage.
                    File.Delete(originalFile + "$");
                }
                catch { }
                ShowMessage(hwnd, ex.Message);
                bAllPagesSplit = false;
            }

            // Every page went into parts and nothing is left to output, so the input is deleted.
            // The exit code is 2, or 5 if the deletion fails.
            if (bAllPagesSplit)
            {
                try
                {
                    File.Delete(downloadFolder + "\\" + inputFiles[0]);  // remove original file
                }
                catch
                {
                    return 5;  // error
                }
                return 2;  // don't output nothing
            }

            if (bSuccess)
            {
                if (badFiles.Count > 0)
                {
                    // Lists each failed part on its own line; two failures give "\n<<a>>\n<<b>>"
                    // between the two parts of the message.
                    string msgExtract = PDFSplit.Properties.Resources.errExtract1;
                    string filesExtract = "\n";
                    foreach (string file in badFiles)
                    {
                        if (filesExtract == "\n")
                            filesExtract += "<<" + file + ">>";
                        else filesExtract += "\n<<" + file + ">>";
                    }
                    msgExtract = msgExtract + filesExtract + "\n" + PDFSplit.Properties.Resources.errExtract2 + "\n" + PDFSplit.Properties.Resources.errExtract3;
                    MessageBox.Show(new ForeWnd(), msgExtract, PDFSplit.Properties.Resources.pluginTitle);
                }

                // By default the "$" copy takes the input's name, and the input has already been
                // deleted. So the leftover pages replace the original file.
                string fileToOutput = downloadFolder + "\\" + inputFiles[0];

                // bSave can still be true here only when no part was extracted. Cancelling the
                // dialog keeps the default target.
                if (bSave)
                {
                    SaveFileDialog dlgSave = new SaveFileDialog();
                    if (cfg.lastFolder.Length > 0)
                        dlgSave.InitialDirectory = cfg.lastFolder;

                    dlgSave.FileName = System.IO.Path.GetFileName(downloadFolder + "\\" + inputFiles[0]);

                    if (dlgSave.InitialDirectory.ToLower() == System.IO.Path.GetDirectoryName(downloadFolder + "\\" + inputFiles[0]).ToLower())
                        dlgSave.OverwritePrompt = false;
                    else
                        dlgSave.OverwritePrompt = true;
                    dlgSave.Filter = PDFSplit.Properties.Resources.PDFFilter;
                    dlgSave.Title = PDFSplit.Properties.Resources.PdfSplitSaveAs;

                    if (hwnd == IntPtr.Zero)
                    {
                        if (dlgSave.ShowDialog() == DialogResult.OK)
                        {
                            fileToOutput = dlgSave.FileName;
                        }
                    }
                    else
                    {
                        if (dlgSave.ShowDialog(Control.FromHandle(hwnd)) == DialogResult.OK)
                        {
                            fileToOutput = dlgSave.FileName;
                        }
                    }
                    dlgSave.Dispose();
                }

                try
                {
                    try
                    {
                        // The target is replaced. A failure is shown when bShowErrors is set, and
                        // otherwise only added to errors, which is not displayed again.
                        if (File.Exists(fileToOutput))
                            File.Delete(fileToOutput);
                        File.Move(downloadFolder + "\\" + inputFiles[0] + "$", fileToOutput);
                    }
                    catch (Exception ex)
                    {
                        if (cfg.bShowErrors)
                            ShowMessage(hwnd, ex.Message);
                        else
                            errors.Add(ex.Message);
                    }
                    // The exit code is 3 only when the save dialog was offered; otherwise the run
                    // ends with 0 below. An exception that escapes the inner handler, for example
                    // from ShowMessage, gives 5.
                    if (bSave)
                        return 3;  // OK
                }
                catch
                {
                    return 5;  // error
                }
            }
            

            return 0;
        }

        /// <summary>
        /// Loads the PDF, sizes usedPages to its page count and adds one mark per detected part
        /// start, according to cfg.splitUsing. Error text uses files[0] and part names are built
        /// from it, while pdfPath is the full path that is opened.
        /// </summary>
        public static void GetSplitMarks(string pdfPath, out int numPdfPages, string[] files, string folder)
        {
            numPdfPages = 0;
            GdPictureStatus result = GdPictureStatus.OK;

            // The keys are registered before any GdPicture object is created.
            LicenseManager licenseManager = new LicenseManager();
            licenseManager.RegisterKEY("YOUR_GDPICTURE_LICENSE_KEY_1");
            licenseManager.RegisterKEY("YOUR_GDPICTURE_LICENSE_KEY_2");
            licenseManager.RegisterKEY("YOUR_GDPICTURE_LICENSE_KEY_3");

            GdPicturePDF pdf = new GdPicturePDF();
            result = pdf.LoadFromFile(pdfPath, true);
            // Missing and password-protected files record a message and leave numPdfPages at 0.
            // The protected document is closed first.
            if (result == GdPictureStatus.FileNotFound)
            {
                errors.Add("File not found: " + files[0]);
                return;
            }
            if (result == GdPictureStatus.PDFAccessDenied)
            {
                try
                {
                    pdf.CloseDocument();
                }
                catch { }
                errors.Add("Password needed for file: " + files[0]);
                return;
            }
            // Any other load failure returns silently: numPdfPages stays 0 and usedPages keeps its
            // previous value, which is null on a first call.
            if (result != GdPictureStatus.OK)
                return;

            int iPage = 1;
            int iTotalPages = pdf.GetPageCount();
            numPdfPages = iTotalPages;

            // Every page starts as not yet extracted.
            usedPages = new bool[iTotalPages];
            for (int i = 0; i < iTotalPages; i++)
                usedPages[i] = false;

            if (cfg.splitUsing == SplitByCase.textDelimiters)
            {
                // page text
                for (int i = 1; i <= iTotalPages; i++)
                {
                    string s = "";
                    pdf.SelectPage(i);
                    try
                    {
                        // If text extraction fails, the text is empty and the page gets no mark,
                        // so it joins the previous part.
                        s = pdf.GetPageText();
                    }
                    catch { }

                    // Short form: when folderEnd or nameStart is empty, the whole path is the text
                    // between folderStart and the next nameEnd.
                    if (cfg.folderEnd.Length == 0 || cfg.nameStart.Length == 0)
                    {
                        int startFolder = s.IndexOf(cfg.folderStart);
                        if (startFolder >= 0)
                        {
                            // The search starts after folderStart, so any match has an index above
                            // 0, and the test just means "found".
                            int nameEnd = s.IndexOf(cfg.nameEnd, startFolder + cfg.folderStart.Length);
                            if (nameEnd > 0)
                            {
                                // With folderStart "<<" and nameEnd ">>", the text "x<<C:\out\a>>"
                                // gives "C:\out\a". Line breaks and tabs from the page text are
                                // then removed.
                                string splitPath = s.Substring(startFolder + cfg.folderStart.Length, nameEnd - startFolder - cfg.folderStart.Length);
                                splitPath = splitPath.Replace("\n", "");
                                splitPath = splitPath.Replace("\r", "");
                                splitPath = splitPath.Replace("\t", "");

                                string extension = Path.GetExtension(splitPath);
                                extension = extension.TrimStart(new char[] { '.' });
                                // A path without an extension gets ".pdf": "C:\out\a" becomes
                                // "C:\out\a.pdf", while "C:\out\a.txt" is kept unchanged.
                                if (extension.Length == 0)
                                    splitPath += ".pdf";

                                // When exactly one of the inner markers is configured, every
                                // occurrence of it is removed from the path.
                                if (cfg.folderEnd.Length == 0 && cfg.nameStart.Length > 0)
                                    splitPath = splitPath.Replace(cfg.nameStart, "");
                                if (cfg.nameStart.Length == 0 && cfg.folderEnd.Length > 0)
                                    splitPath = splitPath.Replace(cfg.folderEnd, "");

                                splitMark sm = new splitMark(splitPath, iPage);
                                splitMarks.Add(sm);
                            }
                        }
                    }
                    else
                    {
                        // Full form: the folder lies between folderStart and folderEnd, and the
                        // name lies between nameStart and nameEnd after it. "[F]C:\out[/F]
                        // [N]inv1[/N]" gives "C:\out\inv1".
                        int startFolder = s.IndexOf(cfg.folderStart);
                        if (startFolder >= 0)
                        {
                            int endFolder = s.IndexOf(cfg.folderEnd, startFolder + cfg.folderStart.Length);
                            if (endFolder > 0)
                            {
                                string splitPath = s.Substring(startFolder + cfg.folderStart.Length, endFolder - startFolder - cfg.folderStart.Length);
                                // A backslash is appended when missing so the folder and the name
                                // join correctly.
                                if (splitPath[splitPath.Length - 1] != '\\')
                                    splitPath += '\\';

                                // file name
                                startFolder = s.IndexOf(cfg.nameStart, endFolder + cfg.folderEnd.Length);
                                if (startFolder >= 0)
                                {
                                    endFolder = s.IndexOf(cfg.nameEnd, startFolder + cfg.nameStart.Length);
                                    if (endFolder > 0)
                                    {
                                        splitPath += s.Substring(startFolder + cfg.nameStart.Length, endFolder - startFolder - cfg.nameStart.Length);
                                        splitPath = splitPath.Replace("\n", "");
                                        splitPath = splitPath.Replace("\r", "");
                                        splitPath = splitPath.Replace("\t", "");
                                        string extension = "";

                                        // If GetExtension throws, its message is recorded and this
                                        // page gets no mark.
                                        bool ckExten = false;
                                        try
                                        {
                                            extension = Path.GetExtension(splitPath);
                                            ckExten = true;
                                        }
                                        catch (Exception ex)
                                        {
                                            errors.Add(ex.Message);
                                        }
                                        if (ckExten)
                                        {
                                            extension = extension.TrimStart(new char[] { '.' });
                                            if (extension.Length == 0)
                                            {
                                                // Trailing dots are removed before ".pdf" is added.
                                                // "inv1." has an empty extension and becomes
                                                // "inv1.pdf", not "inv1..pdf".
                                                splitPath = splitPath.TrimEnd(new char[] { '.' });
                                                splitPath += ".pdf";
                                            }

                                            // In the full form the target folder is created here.
                                            // A failure records the message and the page gets no
                                            // mark.
                                            string directoryPath = System.IO.Path.GetDirectoryName(splitPath);
                                            bool ckDir = false;
                                            try
                                            {
                                                if (!System.IO.File.Exists(directoryPath))
                                                    System.IO.Directory.CreateDirectory(directoryPath);
                                                ckDir = true;
                                            }
                                            catch (Exception ex)
                                            {
                                                errors.Add(ex.Message);
                                            }

                                            if (ckDir)
                                            {
                                                splitMark sm = new splitMark(splitPath, iPage);
                                                splitMarks.Add(sm);
                                            }
                                        }
                                    }
                                }
                            }
                        }
                    }
                    // Tracks i, so each mark stores the current 1-based page.
                    iPage++;
                }
            }
            else if(cfg.splitUsing == SplitByCase.pageNumbers)
            {
                // chosen pages OR every page
                int dot = 0;
                // Part files are named after the first input file without its extension:
                // "report.pdf" gives "report", then "report_001.pdf" and so on in the download
                // folder.
                string namePre = "split";
                dot = files[0].LastIndexOf(".");
                namePre = files[0].Substring(0, dot);
                int iPart = 1;

                if (cfg.bChoosePages)
                {
                    string[] pages = null;
                    // Page 1 is always made to start a part, so leading pages are not lost. "3,7"
                    // becomes "1,3,7", "10,2" becomes "1,10,2", and "1,5" or "1" stay unchanged.
                    int ix = cfg.choosePages.IndexOf(',');

                    if (ix > 0)
                    {
                        string sFirst = cfg.choosePages.Substring(0, ix);
                        int iFirst = -1;
                        try { iFirst = Convert.ToInt32(sFirst); }
                        catch { }
                        if (iFirst > 1)
                            cfg.choosePages = "1," + cfg.choosePages;
                    }
                    else if (cfg.choosePages != "1")
                        cfg.choosePages = "1," + cfg.choosePages;

                    // Unparseable entries and numbers below 1 are dropped, and the rest are sorted
                    // numerically. "1,10,2" becomes 1, 2, 10, as the range loop in Main requires.
                    pages = cfg.choosePages.Split(new char[] { ',' });
                    List<int> pageNumbers = new List<int>();
                    foreach (string s in pages)
                    {
                        int n = -1;
                        try { n = Convert.ToInt32(s); }
                        catch { }
                        if (n > 0)
                            pageNumbers.Add(n);
                    }
                    pageNumbers.Sort();
                    pages = new string[pageNumbers.Count];
                    for (int i = 0; i < pageNumbers.Count; i++)
                    {
                        pages[i] = pageNumbers[i].ToString();
                    }

                    foreach (string page in pages)
                    {
                        // Part numbers are padded to three digits: 1 gives "001" and 12 gives
                        // "012". Larger numbers keep all their digits, so 1234 gives "1234".
                        string sPart = iPart.ToString();
                        sPart = sPart.PadLeft(3, '0');

                        string partPath = folder + "\\" + namePre + "_" + sPart + ".pdf";
                        int split = -1;
                        try { split = Convert.ToInt32(page); }
                        catch { }
                        // Pages beyond the end are skipped without using up a part number. In a
                        // 10-page file, "1,3,12" gives parts _001 (pages 1–2) and _002 (pages
                        // 3–10).
                        if (split > 0 && split <= iTotalPages)
                        {
                            splitMark sm = new splitMark(partPath, split);
                            splitMarks.Add(sm);
                            iPart++;
                        }
                    }
                }
                else
                {
                    // Values below 1 become 1. With everyPage 3 and 8 pages, marks fall on 1, 4
                    // and 7, giving _001 (1–3), _002 (4–6) and _003 (7–8).
                    if (cfg.everyPage <= 0)
                        cfg.everyPage = 1;
                    for (int i = 1; i <= iTotalPages; i += cfg.everyPage)
                    {
                        string sPart = iPart.ToString();
                        sPart = sPart.PadLeft(3, '0');

                        string partPath = folder + "\\" + namePre + "_" + sPart + ".pdf";

                        splitMark sm = new splitMark(partPath, i);
                        splitMarks.Add(sm);
                        iPart++;
                    }
                }
            }
            else if (cfg.splitUsing == SplitByCase.barcodes)
            {
                // barcode split
                int imgId = 0;
                // Each page is rendered and scanned for 1D barcodes. A page with an accepted
                // barcode starts a new part; pages before the first one stay in the leftover file,
                // and pages without one join the previous part.
                GdPictureImaging img = new GdPictureImaging();
                List<BarcodeInfo> barcodeInfos = new List<BarcodeInfo>();
                string namePre = "split";
                int dot = 0;
                dot = files[0].LastIndexOf(".");
                namePre = files[0].Substring(0, dot);

                for (int i = 1; i <= pdf.GetPageCount(); i++)
                {
					pdf.SelectPage(i);
                    // Pages are rendered at 300 as the first argument. An image id of 0 means
                    // nothing was rendered, so the page is skipped.
                    imgId = pdf.RenderPageToGdPictureImage(300, false);
                    if (imgId == 0)
                        continue;
                    // The image is released even when rendering reports a bad status, so page
                    // images are not kept.
                    if (pdf.GetStat() != GdPictureStatus.OK)
                    {
                        img.ReleaseGdPictureImage(imgId);
                        continue;
                    }
                    int numbarcodes = 0;
                    img.Barcode1DReaderDoScan(imgId);
                    if (img.GetStat() == GdPictureStatus.OK)
                    {
                        if (img.GetStat() == GdPictureStatus.OK)
                        {
                            numbarcodes = img.Barcode1DReaderGetBarcodeCount();
                            if (numbarcodes > 0)
                            {
                                // Reader indexes are 1-based. Only the first barcode that
                                // IsValidBarcode accepts is used, and the break ends the scan of
                                // this page.
                                for (int j = 1; j <= img.Barcode1DReaderGetBarcodeCount(); j++)
                                {
                                    BarcodeInfo bi = new BarcodeInfo();
                                    bi.page = i;
                                    bi.pageBar = j;
                                    bi.type = img.Barcode1DReaderGetBarcodeType(j);
                                    bi.value = img.Barcode1DReaderGetBarcodeValue(j);

                                    if (IsValidBarcode(barcodeInfos, bi))
                                    {
                                        barcodeInfos.Add(bi);

                                        // The raw barcode value becomes part of the file name:
                                        // input "scan.pdf" with value "A17" gives
                                        // "folder\scan_A17.pdf".
                                        string partPath = folder + "\\" + namePre + "_" + bi.value + ".pdf";
                                        if (i <= 0 || i > iTotalPages)
                                            break;
                                        splitMark sm = new splitMark(partPath, i);
                                        splitMarks.Add(sm);
                                        break;
                                    }                                    
                                }
                            }
                            // Results are cleared before the next page is scanned, so barcodes
                            // cannot carry over to later pages.
                            img.Barcode1DReaderClear();
                        }
                    }
                    img.ReleaseGdPictureImage(imgId);
                }
            }

            // The document is closed only on this path; the early returns above leave it open,
            // except for the password case.
            pdf.CloseDocument();
            pdf = null;
        }
        /// <summary>
        /// A barcode is accepted only when its type is listed in cfg.RecognizeTypes and no barcode
        /// from the same page has been accepted before. An empty type list accepts nothing, so no
        /// marks are created.
        /// </summary>
        private static bool IsValidBarcode(List<BarcodeInfo> barcodeInfos, BarcodeInfo bci)
        {
            bool bValidType = false;
            foreach (Barcode1DTag t in cfg.RecognizeTypes)
            {
                if (bci.type == t.Type)
                {
                    bValidType = true;
                    break;
                }
            }
            if (!bValidType)
                return false;

            foreach (BarcodeInfo bi in barcodeInfos)
            {
                if (bci.page == bi.page)
                    return false;
            }
            return true;
        }
        /// <summary>
        /// Replaces every invalid file-name character with '_', and only when the name contains at
        /// least one. "\\srv\p" becomes "__srv_p", while "Office" is returned unchanged.
        /// </summary>
        public static string GetPrinterAltName(string printerName)
        {
            string printerAltName = printerName;
            char[] invalidChars = Path.GetInvalidFileNameChars();
            int pos = printerName.LastIndexOfAny(invalidChars);
            if (pos >= 0)
            {
                foreach (char c in invalidChars)
                    printerAltName = printerAltName.Replace(c, '_');
            }
            return printerAltName;
        }
        /// <summary>
        /// Forwards the command-line UI options to InstallEDocPlugin, which does the actual
        /// installation.
        /// </summary>
        public static void InstallPlugin(int uiLevel, bool silentPlugin, bool forceAddPlugin)
        {
            InstallEDocPlugin installer = new InstallEDocPlugin(uiLevel, silentPlugin, forceAddPlugin);
            installer.InstallPlugin();
        }
        /// <summary>
        /// Writes the plugin's ini file for every printer whose driver matches, skipping the fixed
        /// single printer name. Every ini file points at the running executable.
        /// </summary>
        public static void InstallPlugin(string installFolder)
        {
            eDocPort32.Port ePort = null;
            try
            {
                ePort = new eDocPort32.Port();
            }
            catch { }
            if (ePort == null)
            {
                MessageBox.Show(new ForeWnd(), PDFSplit.Properties.Resources.InvalidEDocDriver, PDFSplit.Properties.Resources.pluginTitle);
                return;
            }

            short prns = ePort.GetPrintersCount();
            // If the port reports no printers at all, the user is told and nothing is written.
            if (prns == 0)
            {
                MessageBox.Show(new ForeWnd(), PDFSplit.Properties.Resources.CannotDetect, PDFSplit.Properties.Resources.pluginTitle);
                return;
            }

            // get eDocPrintPro printers
            List<string> eDocPrinters = new List<string>();
            for (short i = 1; i <= prns; i++)
            {
                string prnName = ePort.GetPrinterNameFromIndex(i);
                bool isEDocPro = IsEDocPrintPro(prnName);
                if (prnName.ToLower() == "eDocnpf".ToLower())
                    isEDocPro = false;

                if (isEDocPro)
                    eDocPrinters.Add(prnName);
            }

            foreach (string prn in eDocPrinters)
            {
                List<string> lines = new List<string>();
                string iniPath = GetIniPath(ePort, prn, "");
                string exePath = Application.ExecutablePath;

                lines.Add("[Params]");
                lines.Add("Description=PDF automatic splitter");
                lines.Add("Type=exe");
                lines.Add("Path=" + exePath);
                lines.Add("Extensions=pdf");
                lines.Add("HasUI=yes");

                // Folder and file errors are ignored for each printer, so one failing printer does
                // not stop the others.
                try
                {
                    Directory.CreateDirectory(Path.GetDirectoryName(iniPath));
                    File.WriteAllLines(iniPath, lines.ToArray());
                }
                catch (Exception)
                {
                }
            }
        }
        /// <summary>
        /// Asks WMI whether a printer whose name ends with prn uses the driver compared below.
        /// Blank names and any WMI failure give false.
        /// </summary>
        public static bool IsEDocPrintPro(string prn)
        {
            if (prn.Trim().Length == 0)
                return false;

            // Backslash and apostrophe are escaped for the WQL string literal; "\\srv\p" becomes
            // "\\\\srv\\p".
            string escapedPrn = prn.Replace("\\", "\\\\").Replace("'", "\\'");
            // "LIKE '%name'" matches any printer name that ends with the given text, so one
            // printer whose driver matches is enough for true.
            string query = string.Format("SELECT * from Win32_Printer WHERE Name LIKE '%{0}'", escapedPrn);
            try
            {
                System.Management.ManagementObjectSearcher searcher = new System.Management.ManagementObjectSearcher(query);
                if (searcher != null)
                {
                    System.Management.ManagementObjectCollection collection = searcher.Get();
                    if (collection != null)
                    {
                        foreach (System.Management.ManagementObject printer in collection)
                        {
                            foreach (System.Management.PropertyData property in printer.Properties)
                            {
                                // DriverName must equal the literal exactly, including case.
                                if (property.Name == "DriverName" && Convert.ToString(property.Value) == "eDocPrintPro")
                                    return true;
                            }
                        }
                    }
                }
            }
            catch { }

            return false;
        }
        /// <summary>
        /// Uses the given folder, or the printer's install folder from the port when installFolder
        /// is empty. "C:\Drv\" gives "C:\Drv\Plugins\PDFSplit.ini".
        /// </summary>
        private static string GetIniPath(Port ePort, string prnName, string installFolder)
        {
            string installPath = installFolder;
            if (installPath == "")
                installPath = ePort.GetInstallFolder(prnName);
            installPath = installPath.TrimEnd(new char[] { '\\' });
            return installPath + "\\Plugins\\PDFSplit.ini";
        }
        /// <summary>
        /// Like GetIniPath, but it returns "...\Plugins\PDFSplit\PDFSplit.exe" and creates the
        /// PDFSplit folder as a side effect.
        /// </summary>
        private static string GetExePath(Port ePort, string prnName, string installFolder)
        {
            string installPath = installFolder;
            if (installPath == "")
                installPath = ePort.GetInstallFolder(prnName);
            installPath = installPath.TrimEnd(new char[] { '\\' });
            installPath += "\\Plugins\\PDFSplit";
            Directory.CreateDirectory(installPath);
            installPath += "\\PDFSplit.exe";
            return installPath;
        }
        /// <summary>
        /// Sets up the single printer: it writes the ini file that points at the exe path below,
        /// then writes the printer's registry profile.
        /// </summary>
        private static void AddPrinter(string prnName, string installFolder)
        {
            eDocPort32.Port ePort = null;
            try
            {
                ePort = new eDocPort32.Port();
            }
            catch { }
            if (ePort == null)
            {
                MessageBox.Show(new ForeWnd(), PDFSplit.Properties.Resources.InvalidEDocDriver, PDFSplit.Properties.Resources.pluginTitle);
                return;
            }

            List<string> lines = new List<string>();
            // The ini path always comes from the port, while the exe path may come from
            // installFolder when one is given.
            string iniPath = GetIniPath(ePort, prnName, "");
            string exePath = GetExePath(ePort, prnName, installFolder);

            lines.Add("[Params]");
            lines.Add("Description=PDF automatic splitter");
            lines.Add("Type=exe");
            lines.Add("Path=" + exePath);
            lines.Add("Extensions=pdf");
            lines.Add("HasUI=yes");

            try
            {
                Directory.CreateDirectory(Path.GetDirectoryName(iniPath));
                File.WriteAllLines(iniPath, lines.ToArray());
            }
            catch (Exception ex)
            {
                MessageBox.Show(new ForeWnd(), ex.Message, PDFSplit.Properties.Resources.pluginTitle);
            }

            // Each registry step disposes its key in a finally block. An exception from OpenSubKey
            // or CreateSubKey, for example when access to HKEY_LOCAL_MACHINE is denied without
            // elevation, reaches the outer catch and skips all later steps.
            try
            {
                // plugin destination path
                string dest = ePort.GetInstallFolder(prnName);
                dest = dest.TrimEnd(new char[] { '\\' });

                string iniDocPrn = System.Environment.GetFolderPath(System.Environment.SpecialFolder.Personal);
                iniDocPrn = iniDocPrn.TrimEnd(new char[] { '\\' });
                iniDocPrn += "\\eDocnpf";

                // remove Locked flag in Local_Machine profile
                string l_m_SubKey = "Software\\GalviVel\\eDocPrintPro\\Def\\eDocnpf";
                RegistryKey l_m_def = Registry.LocalMachine.OpenSubKey(l_m_SubKey, true);
                try
                {
                    if (l_m_def != null)
                    {
                        try
                        {
                            // DeleteValue throws when the value does not exist, and the inner
                            // catch ignores that. The following Close is skipped in that case, but
                            // the finally block still disposes the key.
                            l_m_def.DeleteValue("Locked");
                            l_m_def.Close();
                        }
                        catch { }
                    }
                }
                finally
                {
                    if (l_m_def != null) l_m_def.Dispose();
                }

                // remove Locked flag in Current_User profile
                string c_u_SubKey = "Software\\GalviVel\\eDocPrintPro\\eDocnpf";
                // Same removal for the current user's key, which has no Def segment.
                RegistryKey c_u = Registry.CurrentUser.OpenSubKey(c_u_SubKey, true);
                try
                {
                    if (c_u != null)
                    {
                        try
                        {
                            c_u.DeleteValue("Locked");
                            c_u.Close();
                        }
                        catch { }
                    }
                }
                finally
                {
                    if (c_u != null) c_u.Dispose();
                }

                // add Locked flag in Local_Machine profile
                RegistryKey l_m = Registry.LocalMachine.CreateSubKey("SOFTWARE\\GalviVel\\eDocPrintPro\\eDocnpf");
                try
                {
                    if (l_m != null)
                    {
                        try
                        {
                            // The field list is stored as one comma-separated string value.
                            l_m.SetValue("Locked-fields", "10000,60000,30000,30100,30200,30300,30400,30500,30600,30700,30800,30900,31000,31100,31200,32000,33000,40001,40002,40003,40004,40005,40006,40006,40007,40008,40009,40010,40011,40012,40013,40014,40016,40017,40018,40019,40020,40021,50000");
                            l_m.Close();
                        }
                        catch { }
                    }
                }
                finally
                {
                    if (l_m != null) l_m.Dispose();
                }

                // write action and show options
                RegistryKey l_actions = Registry.LocalMachine.CreateSubKey(l_m_SubKey + "\\Action");
                try
                {
                    if (l_actions != null)
                    {
                        try
                        {
                            l_actions.SetValue("Events", 0);
                            l_actions.Close();
                        }
                        catch { }
                    }
                }
                finally
                {
                    if (l_actions != null) l_actions.Dispose();
                }

                RegistryKey l_dest = Registry.LocalMachine.CreateSubKey(l_m_SubKey + "\\Destination");
                try
                {
                    if (l_dest != null)
                    {
                        try
                        {
                            // write ASK action in order to have to select always an output folder
                            l_dest.SetValue("ExistsAction", 0);
                            // The output folder under the user's Personal folder is created. A
                            // creation failure is ignored and the Folder value is written anyway.
                            string outFolder = System.Environment.GetFolderPath(System.Environment.SpecialFolder.Personal);
                            outFolder = outFolder.TrimEnd(new char[] { '\\' });
                            outFolder += "\\eDocnpf"; // EDocPDF printer name assumed as eDocnpf
                            try
                            {
                                Directory.CreateDirectory(outFolder);
                            }
                            catch { }
                            l_dest.SetValue("Folder", outFolder);
                            l_dest.SetValue("Name", "%DOCNAME%");
                            l_dest.SetValue("Mode", 1);
                            l_dest.SetValue("UseLastFolder", 0);

                            l_dest.Close();
                        }
                        catch { }
                    }
                }
                finally
                {
                    if (l_dest != null) l_dest.Dispose();
                }

                // write plugin chain
                RegistryKey l_plugins = Registry.LocalMachine.CreateSubKey(l_m_SubKey + "\\Plugins", RegistryKeyPermissionCheck.ReadWriteSubTree);
                try
                {
                    if (l_plugins != null)
                    {
                        try
                        {
                            l_plugins.SetValue("Ask Chain", 0);
                            // A single chain is configured: ChainCount 1 matches the one Chain1
                            // entry, "Current chain" names it, and its value is tab-separated
                            // fields that name PDFSplit.
                            l_plugins.SetValue("Chain1", "PDFSplit\t\tPDFSplit\t");
                            l_plugins.SetValue("ChainCount", 1);
                            l_plugins.SetValue("Current chain", "Chain1");
                            l_plugins.SetValue("Delete document", 0);
                            l_plugins.SetValue("Delete processed", 0);
                            l_plugins.SetValue("Enabled", 1);
                            l_plugins.Close();
                        }
                        catch { }
                    }
                }
                finally
                {
                    if (l_plugins != null) l_plugins.Dispose();
                }
            }
            catch
            {
                // no harm
            }
        }
        /// <summary>
        /// Uses the parent window from /HWNDPARENT= when there is one, and a new ForeWnd as owner
        /// otherwise. The caption is always pluginTitle.
        /// </summary>
        private static DialogResult ShowMessage(IntPtr parent, string text)
        {
            if (parent != IntPtr.Zero)
                return MessageBox.Show(Control.FromHandle(parent), text, PDFSplit.Properties.Resources.pluginTitle);
            else
                return MessageBox.Show(new ForeWnd(), text, PDFSplit.Properties.Resources.pluginTitle);
        }
        /// <summary>
        /// Returns null when arg does not start with param, ignoring case; an empty string for the
        /// bare switch; and otherwise the rest of arg in its original case with surrounding quotes
        /// removed. "/printer=\"My PDF\"" gives "My PDF".
        /// </summary>
        private static string GetParam(string arg, string param)
        {
            string a = arg.ToUpper();
            if (a.Length >= param.Length)
            {
                if (a.Substring(0, param.Length) == param)      // /HWNDPARENT=
                {
                    if (a.Length == param.Length)
                        return "";
                    return arg.Substring(param.Length).Trim(new char[] { '"' });
                }
            }
            return null;
        }
        /// <summary>
        /// Takes the simple name before the first comma of the full assembly name, so "GdPicture10,
        /// Version=…" becomes "GdPicture10.dll", and loads that file from GetGalviVel's folder. A
        /// missing comma or any load failure returns null, and the runtime then reports the load
        /// error as usual.
        /// </summary>
        static Assembly CurrentDomain_AssemblyResolve(object sender, ResolveEventArgs args)
        {
            try
            {
                int idx = args.Name.IndexOf(',');
                if (idx <= 0)
                    return null;

                string fileName = args.Name.Substring(0, idx) + ".dll";
                string path = GetGalviVel();
                path = System.IO.Path.Combine(path, fileName);

                return Assembly.LoadFile(path);
            }
            catch
            {
                return null;
            }
        }
        /// <summary>
        /// Returns the subfolder combined from the Common Program Files path and the fixed folder
        /// name; the folder is not created or checked here.
        /// </summary>
        private static string GetGalviVel()
        {
            string pf = Environment.GetFolderPath(Environment.SpecialFolder.CommonProgramFiles);
            pf = System.IO.Path.Combine(pf, "GalviVel");
            return pf;
        }
        /// <summary>
        /// Returns true only when the second V() result converts to 2 or 3. Any exception,
        /// including a failed conversion, gives false.
        /// </summary>
        static bool Test(string appID, int i0, int i1)
        {
            try
            {

                m1.M1 m = new m1.M1(appID, i0, i1);
                m.V();
                int i_ = Convert.ToInt32(m.V());
                return (i_ == 2 || i_ == 3);
            }
            catch
            {
                return false;
            }
        }
    }
}
