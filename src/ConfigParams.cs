/*
 * Holds the split plugin's settings in public fields and moves them between those fields and a
 * subkey of the current user's registry hive named by key. ReadReg loads the fields from that key.
 * It falls back to a default for each missing value, or to a whole set of defaults when the key
 * itself is absent. WriteReg saves most fields, WritePoss saves only the window position, and
 * WriteRegMini saves the page-splitting values plus the position. key must be set before any of
 * these calls, and GetPages is a separate helper that normalizes a comma-separated page list.
 */
namespace PDFSplit
{
    using System;
    using System.Collections.Generic;
    using System.Management;
    using System.Windows.Forms;

    public class ConfigParams
    {
        /// <summary>
        /// Barcode type used when the stored barcodes list yields no entries, and the starting
        /// value for each parsed entry.
        /// </summary>
        private const GdPicture10.Barcode1DReaderType DefaultBarcodeType = GdPicture10.Barcode1DReaderType.Barcode1DReaderCode128;

        public bool b_ask;
        /// <summary>
        /// Barcode types to recognize. ReadReg rebuilds this list on every call, and WriteReg
        /// stores it as integer enum values joined by semicolons.
        /// </summary>
        private List<Barcode1DTag> recognizeTypes = new List<Barcode1DTag>();
        public List<Barcode1DTag> RecognizeTypes
        {
            get => recognizeTypes;
            set => recognizeTypes = value;
        }
        public bool bShowDialogOptions;
        public bool bShowErrors;
        public string choosePages = "";
        public int everyPage = 1;
        public string folderEnd = "";
        public string folderStart = "";
        /// <summary>
        /// Registry subkey path, relative to the current user hive, that every read and write
        /// method opens.
        /// </summary>
        public string key = "";
        public string lastFolder = "";
        public string nameEnd = "";
        public string nameStart = "";
        /// <summary>
        /// Window position, saved on its own by WritePoss and also by WriteRegMini.
        /// </summary>
        public int posX;
        public int posY;
        /// <summary>
        /// Stored as its integer value under split_by, and ReadReg only accepts 1 to 3 for it.
        /// </summary>
        public SplitByCase splitUsing = SplitByCase.textDelimiters;
        public bool bChoosePages = true;
        /// <summary>
        /// Returns the named value, or keyDefaultValue when the value is absent. If the stored
        /// value is not a string, the cast throws and the default is returned instead.
        /// </summary>
        private string ReadRegString(Microsoft.Win32.RegistryKey k, string keyName, string keyDefaultValue)
        {
            var ret = "";
            try
            {
                ret = (string)k.GetValue(keyName, keyDefaultValue);
            }
            catch
            {
                return keyDefaultValue;
            }
            return ret;
        }
        /// <summary>
        /// A value stored as a string or any other non-int type makes the cast throw, so the
        /// default is returned.
        /// </summary>
        private int ReadRegInt(Microsoft.Win32.RegistryKey k, string keyName, int keyDefaultValue)
        {
            var ret = keyDefaultValue;
            try
            {
                ret = (int)k.GetValue(keyName, keyDefaultValue);
            }
            catch
            {
                return keyDefaultValue;
            }
            return ret;
        }

        /// <summary>
        /// Loads the settings from the key named by key, and freePrinter picks a different set of
        /// default folder and name delimiter tokens. Any exception escaping the per-value readers
        /// is swallowed by the outer catch, so the fields can be left partly loaded.
        /// </summary>
        public void ReadReg(bool freePrinter)
        {
            var sEvery = "1";
            // The list is replaced rather than cleared, so repeated calls never accumulate types.
            recognizeTypes = new List<Barcode1DTag>();
            try
            {
                int iVal = 0;
                using (var readKey = Microsoft.Win32.Registry.CurrentUser.OpenSubKey(key))
                {
                    if (readKey != null)
                    {
                        // Each delimiter default depends on freePrinter, but a stored value always
                        // takes precedence.
                        folderStart = ReadRegString(readKey, "folder-start", freePrinter ? "{$npf-PDF-Dir$}" : "{$Dir$}");
                        folderEnd = ReadRegString(readKey, "folder-end", freePrinter ? "{$npf-PDF-Datei$}" : "{$/Dir$}");
                        nameStart = ReadRegString(readKey, "name-start", freePrinter ? "{$npf-PDF-Datei$}" : "{$Name$}");
                        nameEnd = ReadRegString(readKey, "name-end", freePrinter ? "{$/npf$}" : "{$/Name$}");
                        lastFolder = ReadRegString(readKey, "last-folder", "");
                        iVal = ReadRegInt(readKey, "ask", 1);
                        // Flags are stored as integers, where 0 means false and any other value
                        // means true.
                        b_ask = (iVal == 0) ? false : true;
                        iVal = ReadRegInt(readKey, "show_dialog_page_options", 1);
                        bShowDialogOptions = (iVal == 0) ? false : true;
                        iVal = ReadRegInt(readKey, "show-errors", 0);
                        bShowErrors = (iVal == 0) ? false : true;
                        iVal = ReadRegInt(readKey, "split_by", 1);
                        // Out-of-range values, for example 0 or 7, fall back to 1 before the cast
                        // to SplitByCase.
                        if ((iVal < 1) || (iVal > 3))
                            iVal = 1;
                        splitUsing = (SplitByCase)iVal;

                        iVal = ReadRegInt(readKey, "split-choose-pages", 1);
                        bChoosePages = (iVal == 0) ? false : true;
                        posX = ReadRegInt(readKey, "pos X", 0);
                        posY = ReadRegInt(readKey, "pos Y", 0);
                        choosePages = ReadRegString(readKey, "choose-pages", "");
                        sEvery = ReadRegString(readKey, "every-pages", "1");
                        try
                        {
                            // A non-numeric every-pages value throws here, and everyPage keeps the
                            // value it had before the call.
                            everyPage = Convert.ToInt32(sEvery);
                        }
                        catch
                        {
                        }

                        string barcodesList = ReadRegString(readKey, "barcodes", "");
                        string[] vBarcodes = null;
                        var iBarcode = 0;

                        // Trailing separators are trimmed, so "3;5;" splits into two entries
                        // instead of three with an empty last one.
                        barcodesList = barcodesList.TrimEnd(';');
                        if (barcodesList.Length > 0)
                        {
                            vBarcodes = barcodesList.Split(';');
                            foreach (var stype in vBarcodes)
                            {
                                // TryParse writes 0 into iBarcode when the text is not a number,
                                // so such an entry becomes a tag of type 0 rather than the default
                                // type.
                                iBarcode = (int)DefaultBarcodeType;
                                try
                                {
                                    int.TryParse(stype, out iBarcode);
                                }
                                catch
                                {
                                    continue;
                                }

                                var barcode = new Barcode1DTag((GdPicture10.Barcode1DReaderType)iBarcode);
                                recognizeTypes.Add(barcode);
                            }
                        }
                        // Ensures at least one barcode type after a registry read, for example
                        // when the stored list is empty.
                        if (recognizeTypes.Count == 0)
                        {
                            var barcode = new Barcode1DTag(DefaultBarcodeType);
                            recognizeTypes.Add(barcode);
                        }
                        readKey.Close();
                    }
                    else
                    {
                        // The key is absent, so defaults are applied directly. lastFolder keeps
                        // its previous value and the barcode list stays empty here.
                        folderStart = freePrinter ? "{$npf-PDF-Dir$}" : "{$Dir$}";
                        folderEnd = freePrinter ? "{$npf-PDF-Datei$}" : "{$/Dir$}";
                        nameStart = freePrinter ? "{$npf-PDF-Datei$}" : "{$Name$}";
                        nameEnd = freePrinter ? "{$/npf$}" : "{$/Name$}";
                        b_ask = true;
                        bShowDialogOptions = true;
                        bShowErrors = false;
                        splitUsing = SplitByCase.textDelimiters;
                        bChoosePages = false;
                        posX = 0;
                        posY = 0;
                        choosePages = "";
                        sEvery = "1";
                        everyPage = 1;
                    }
                }
            }
            catch { }
            // Surrounding whitespace is removed from the four delimiters, whether they came from
            // the registry or from the defaults.
            folderStart = folderStart.Trim();
            folderEnd = folderEnd.Trim();
            nameStart = nameStart.Trim();
            nameEnd = nameEnd.Trim();
            if (sEvery.Length == 0)
                sEvery = "1";
        }
        /// <summary>
        /// Creates the key if needed and saves every setting except lastFolder and the window
        /// position. Two barcode types whose enum values are 3 and 5 are stored as "3;5".
        /// </summary>
        public void WriteReg()
        {
            using (var regKey = Microsoft.Win32.Registry.CurrentUser.CreateSubKey(key))
            {
                if (regKey != null)
                {
                    regKey.SetValue("folder-start", folderStart);
                    regKey.SetValue("folder-end", folderEnd);
                    regKey.SetValue("name-start", nameStart);
                    regKey.SetValue("name-end", nameEnd);

                    regKey.SetValue("ask", b_ask ? 1 : 0);
                    regKey.SetValue("show_dialog_page_options", bShowDialogOptions ? 1 : 0);
                    regKey.SetValue("show-errors", bShowErrors ? 1 : 0);
                    regKey.SetValue("split_by", (int)splitUsing);
                    regKey.SetValue("split-choose-pages", bChoosePages ? 1 : 0);
                    regKey.SetValue("choose-pages", choosePages);
                    // Stored as a string, matching how ReadReg reads every-pages with
                    // ReadRegString.
                    regKey.SetValue("every-pages", everyPage.ToString());
                    string barcodesList = "";
                    foreach (var barcode in recognizeTypes)
                        barcodesList += ((int)barcode.Type) + ";";
                    barcodesList = barcodesList.TrimEnd(';');
                    regKey.SetValue("barcodes", barcodesList);
                    regKey.Close();
                }
            }
        }
        /// <summary>
        /// Saves only the window position, leaving all other stored values unchanged.
        /// </summary>
        public void WritePoss()
        {
            using (var regKey = Microsoft.Win32.Registry.CurrentUser.CreateSubKey(key))
            {
                if (regKey != null)
                {
                    regKey.SetValue("pos X", posX);
                    regKey.SetValue("pos Y", posY);
                    regKey.Close();
                }
            }
        }

        /// <summary>
        /// write to the registry only the settings that are referred to PDF Splitting and the window position
        /// </summary>
        public void WriteRegMini()
        {
            using (var regKey = Microsoft.Win32.Registry.CurrentUser.CreateSubKey(key))
            {
                if (regKey != null)
                {
                    regKey.SetValue("split_by", (int)splitUsing);
                    regKey.SetValue("split-choose-pages", bChoosePages ? 1 : 0);
                    regKey.SetValue("choose-pages", choosePages);
                    regKey.SetValue("every-pages", everyPage.ToString());
                    regKey.SetValue("pos X", posX);
                    regKey.SetValue("pos Y", posY);
                }
                regKey.Close();
            }
        }
        /// <summary>
        /// Entries that don't parse as integers or are below 1 are dropped, and the rest are sorted
        /// ascending with duplicates removed. For "5,3,x,3,-1" the parsed list is 5,3,3, which
        /// sorts to 3,3,5, deduplicates to 3,5 and returns "3,5". A range such as "2-4" fails to
        /// parse and is dropped, and empty input returns an empty string.
        /// </summary>
        public string GetPages(string iniPages)
        {
            string[] pages = null;
            pages = iniPages.Split(',');
            var lListPage = new List<int>();
            foreach (var page in pages)
            {
                int iPage = -1;
                try
                {
                    iPage = Convert.ToInt32(page);
                }
                catch
                {
                }
                if (iPage > 0)
                    lListPage.Add(iPage);
            }
            lListPage.Sort();

            // After sorting, equal pages sit next to each other. Each pass removes the first
            // repeated neighbour and restarts, until a pass removes nothing.
            bool bRemoved;
            do
            {
                bRemoved = false;
                for (int i = 1; i < lListPage.Count; i++)
                    if (lListPage[i] == lListPage[i - 1])
                    {
                        lListPage.RemoveAt(i);
                        bRemoved = true;
                        break;
                    }
            } while (bRemoved);

            // Joins with commas and no trailing separator, so a single page 4 gives "4".
            string s = "";
            foreach (var pageNumb in lListPage)
            {
                if (s.Length == 0)
                    s = pageNumb.ToString();
                else
                    s = s + "," + pageNumb.ToString();
            }
            return s;
        }
    }
}
