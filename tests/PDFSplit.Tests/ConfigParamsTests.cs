/*
 * Checks three things about ConfigParams: how GetPages reads a page list, that the split settings
 * survive a write to the registry and a read back, and which defaults ReadReg gives when values
 * are absent or cannot be read.
 */
using System.Linq;
using GdPicture10;
using Microsoft.Win32;
using Xunit;

namespace PDFSplit.Tests
{
    public class ConfigParamsTests
    {
        [Fact]
        public void GetPagesKeepsPositiveWholeNumbersSortedOnce()
        {
            var cfg = new ConfigParams();
            // Worked case for "5,2,x,2,0": the non-number x and the zero are dropped, the repeated
            // 2 is kept once, and the rest is sorted, giving "2,5".
            Assert.Equal("2,5", cfg.GetPages("5,2,x,2,0"));
            Assert.Equal("1,3", cfg.GetPages(" 3, 1"));
            // A range is not expanded; the whole entry is expected to give an empty list.
            Assert.Equal("", cfg.GetPages("2-4"));
        }

        [Fact]
        public void SettingsReadBackAsWritten()
        {
            var cfg = Host.Settings("RulesRoundTrip");
            cfg.splitUsing = SplitByCase.barcodes;
            cfg.bChoosePages = false;
            cfg.everyPage = 3;
            cfg.RecognizeTypes.Add(new Barcode1DTag(Barcode1DReaderType.Barcode1DReaderEAN8));
            cfg.RecognizeTypes.Add(new Barcode1DTag(Barcode1DReaderType.Barcode1DReaderCode39));
            cfg.WriteReg();

            // A second, fresh object is read so that the asserts see only what WriteReg stored,
            // not the fields set above.
            var back = Host.Settings("RulesRoundTrip");
            Assert.Equal(SplitByCase.barcodes, back.splitUsing);
            Assert.False(back.bChoosePages);
            Assert.Equal(3, back.everyPage);
            // The entries are joined through their ToString, so the two types read back in the
            // order they were added.
            Assert.Equal("EAN8 Code39", string.Join(" ", back.RecognizeTypes));
        }

        [Fact]
        public void MissingOrBadValuesGiveTheDefaults()
        {
            var free = new ConfigParams { key = "SOFTWARE\\GalviVel\\eDocPrintPro\\PDFSplit\\RulesMissing" };
            free.ReadReg(true);
            Assert.Equal("{$npf-PDF-Dir$}", free.folderStart);
            Assert.Equal("{$/npf$}", free.nameEnd);
            Assert.True(free.b_ask);
            Assert.Empty(free.RecognizeTypes);

            using (var key = Registry.CurrentUser.CreateSubKey("SOFTWARE\\GalviVel\\eDocPrintPro\\PDFSplit\\RulesBad"))
            {
                // The value 7 is not one of the SplitByCase values, and every-pages and ask hold
                // strings. The test expects each value to fall back to its default:
                // textDelimiters, 1, and asking on.
                key.SetValue("split_by", 7);
                key.SetValue("every-pages", "x");
                key.SetValue("ask", "0");
            }
            var bad = Host.Settings("RulesBad");
            Assert.Equal(SplitByCase.textDelimiters, bad.splitUsing);
            Assert.Equal(1, bad.everyPage);
            Assert.True(bad.b_ask);
            // With no stored barcode list, ReadReg(false) is expected to give the single Code128
            // type, unlike the empty list that ReadReg(true) gave above.
            Assert.Equal(Barcode1DReaderType.Barcode1DReaderCode128, bad.RecognizeTypes.Single().Type);
        }
    }
}
