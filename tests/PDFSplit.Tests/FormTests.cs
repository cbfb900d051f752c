/*
 * Drives the WinForms dialogs in the test's own process. A timer started from Shown runs the
 * test's edits and clicks inside the dialog's own message loop, and afterwards the test checks the
 * dialog's properties and the registry. For Config it also checks a real split run that uses the
 * stored settings. ShowDialog and Application.Run block until a clicked button closes the form, so
 * every UI step must be queued through WhenShown before the form is shown.
 */
using System;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using GdPicture10;
using Xunit;

namespace PDFSplit.Tests
{
    public class FormTests
    {
        /// <summary>
        /// Runs act once the form has been shown for a while, inside its message loop.
        /// </summary>
        private static void WhenShown(Form form, Action act)
        {
            form.Shown += (s, e) =>
            {
                // This Forms timer ticks on the UI thread, so act can touch controls directly, and
                // stopping it first keeps act to a single run.
                var timer = new Timer { Interval = 500 };
                timer.Tick += (ts, te) =>
                {
                    timer.Stop();
                    act();
                };
                timer.Start();
            };
        }

        private static T Find<T>(Form form, string name) where T : Control
        {
            // Find searches nested containers too. Single throws if the name is absent or
            // repeated, so a renamed control makes the test fail here.
            return (T)form.Controls.Find(name, true).Single();
        }

        [Fact]
        public void SplitOptionsDialogGivesTheChosenMode()
        {
            // From these arguments the test expects the dialog to open with barcode mode selected,
            // keep "3" as its chosen-pages text, and take its title from the printer name.
            var dlg = new SplitPageOptionsDlg(IntPtr.Zero, false, "3", "1", false, true, "Printer", "Printer");
            bool barcodeShown = false;
            WhenShown(dlg, () =>
            {
                barcodeShown = Find<RadioButton>(dlg, "rbBarcode").Checked;
                Find<RadioButton>(dlg, "rbEveryPage").Checked = true;
                Find<TextBox>(dlg, "tbEveryPage").Text = "2";
                // Switching to every-N-pages before OK is expected to clear the text, barcode and
                // choose-pages flags, while choosePages keeps its initial text.
                Find<Button>(dlg, "buttonOk").PerformClick();
            });

            // ShowDialog returns only after the OK click queued above has closed the dialog.
            Assert.Equal(DialogResult.OK, dlg.ShowDialog());

            Assert.True(barcodeShown);
            Assert.False(dlg.bSearchText);
            Assert.False(dlg.bSplitbarcodes);
            Assert.False(dlg.bChoosePages);
            Assert.Equal("2", dlg.sEveryPage);
            Assert.Equal("3", dlg.choosePages);
            Assert.Equal("PDF Split - Printer", dlg.Text);
        }

        [Fact]
        public void ConfigStoresWhatTheNextSplitRunUses()
        {
            // Creating the Host writes printers.txt, so the later exe run finds ConfigJob as a
            // printer of the eDocPrintPro driver.
            var host = new Host("ConfigJob|eDocPrintPro");
            var config = new Config(IntPtr.Zero, "en", "ConfigJob", "ConfigJob", false);
            WhenShown(config, () =>
            {
                Find<TextBox>(config, "tbNameStart").Text = "<name>";
                Find<CheckBox>(config, "cbAsk").Checked = false;
                Find<CheckBox>(config, "cbShowDialogOptions").Checked = false;
                // Checking both radio buttons selects page-number splitting in every-N mode, which
                // the asserts expect to read back as bChoosePages false and everyPage 2.
                Find<RadioButton>(config, "rbPageNumbers").Checked = true;
                Find<RadioButton>(config, "rbEveryPage").Checked = true;
                Find<TextBox>(config, "tbEveryPage").Text = "2";
                var barcodes = Find<CheckedListBox>(config, "clbBarcodes");
                // The EAN13 item is found by its tag type rather than by its position, so the
                // order of the list does not matter.
                barcodes.SetItemChecked(barcodes.Items.IndexOf(barcodes.Items.Cast<Barcode1DTag>().First(t => t.Type == Barcode1DReaderType.Barcode1DReaderEAN13)), true);
                Find<Button>(config, "buttonOk").PerformClick();
            });

            // Run returns once OK closes the form, and the settings are expected to be stored by
            // then.
            Application.Run(config);

            var cfg = Host.Settings("ConfigJob");
            Assert.Equal("<name>", cfg.nameStart);
            // Folder start was not edited, so the stored value is the one the form started with.
            Assert.Equal("{$Dir$}", cfg.folderStart);
            Assert.Equal(SplitByCase.pageNumbers, cfg.splitUsing);
            Assert.False(cfg.bChoosePages);
            Assert.Equal(2, cfg.everyPage);
            Assert.Equal(Barcode1DReaderType.Barcode1DReaderEAN13, cfg.RecognizeTypes.Single().Type);

            Host.MakePdf(Path.Combine(host.Dir, "doc.pdf"), "", "", "");
            // Three pages split every 2 pages give parts of pages 1–2 and 3. With every page
            // placed in a part, the run is expected to end with 2.
            Assert.Equal(2, host.Run("/PRINTER=ConfigJob", "/FOLDER=" + host.Dir, "/FILES=doc.pdf"));
            Assert.Equal(new[] { 1, 2 }, Host.Pages(Path.Combine(host.Dir, "doc_001.pdf")));
            Assert.Equal(new[] { 3 }, Host.Pages(Path.Combine(host.Dir, "doc_002.pdf")));
        }

        [Fact]
        public void ConfigWithAnInvalidFieldStaysOpenAndWritesNothing()
        {
            var config = new Config(IntPtr.Zero, "en", "ConfigInvalid", "ConfigInvalid", false);
            string message = null;
            bool stayedOpen = false;
            WhenShown(config, () =>
            {
                Find<RadioButton>(config, "rbSearchText").Checked = true;
                // A blank Folder start while splitting by text markers is the invalid input that
                // the OK click should reject.
                Find<TextBox>(config, "tbFolderStart").Text = " ";
                // The error box is modal, so PerformClick on OK blocks inside the box's own loop.
                // This second timer, started before the click, reads and closes the box so that
                // the click can return.
                var close = new Timer { Interval = 500 };
                close.Tick += (s, e) =>
                {
                    close.Stop();
                    // At that moment the message box is the only open form other than config.
                    var box = Application.OpenForms.Cast<Form>().Single(f => f != config);
                    // Mono's message box draws its text, which it keeps in this field.
                    message = box.Text + ": " + box.GetType().GetField("msgbox_text", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(box);
                    box.Close();
                };
                close.Start();
                Find<Button>(config, "buttonOk").PerformClick();
                // This is read after the box has closed; the form still being visible shows that
                // OK did not close it.
                stayedOpen = config.Visible;
                // Cancel ends Application.Run, and nothing is expected to be written.
                Find<Button>(config, "buttonCancel").PerformClick();
            });

            Application.Run(config);

            Assert.Equal("PDF Split: Invalid value in field: Folder start", message);
            Assert.True(stayedOpen);
            // No key for the printer means that neither the rejected OK nor Cancel wrote any
            // settings.
            Assert.Null(Microsoft.Win32.Registry.CurrentUser.OpenSubKey("SOFTWARE\\GalviVel\\eDocPrintPro\\PDFSplit\\ConfigInvalid"));
        }
    }
}
