/*
 * Runs PDFSplit.exe on PDFs built by Host.MakePdf, where every page carries a "Page n" text. It
 * then reads those numbers back from each output to see which pages landed in which file. Each
 * test first stores QuietSettings for its own printer so that the run opens no dialog. It then
 * checks the exit code, the part files and what is left of the input.
 */
using System.IO;
using System.Linq;
using GdPicture10;
using Xunit;

namespace PDFSplit.Tests
{
    public class SplitTests
    {
        [Fact]
        public void TextMarkersStartFilesNamedByThem()
        {
            var host = new Host("SplitText|eDocPrintPro");
            Host.QuietSettings("SplitText", SplitByCase.textDelimiters).WriteReg();
            string output = Path.Combine(host.Dir, "out");
            string input = Path.Combine(host.Dir, "in");
            // Pages 2 and 4 carry Dir and Name markers. Each marked page is expected to start a
            // file with that name in that folder, running up to the next marker, while the
            // unmarked page 1 stays in doc.pdf.
            Host.MakePdf(Path.Combine(input, "doc.pdf"), "intro",
                "{$Dir$}" + output + "{$/Dir$}{$Name$}first{$/Name$}", "more",
                "{$Dir$}" + output + "{$/Dir$}{$Name$}second{$/Name$}");

            // The exit code is 0 here, unlike the page-number runs, because page 1 is left in
            // doc.pdf.
            Assert.Equal(0, host.Run("/PRINTER=SplitText", "/FOLDER=" + input, "/FILES=doc.pdf"));

            Assert.Equal(new[] { 2, 3 }, Host.Pages(Path.Combine(output, "first.pdf")));
            Assert.Equal(new[] { 4 }, Host.Pages(Path.Combine(output, "second.pdf")));
            Assert.Equal(new[] { 1 }, Host.Pages(Path.Combine(input, "doc.pdf")));
        }

        [Fact]
        public void ChosenPagesStartNumberedParts()
        {
            var host = new Host("SplitChosen|eDocPrintPro");
            var cfg = Host.QuietSettings("SplitChosen", SplitByCase.pageNumbers);
            cfg.bChoosePages = true;
            // Pages 3 and 5 start parts, so six pages give 1–2, 3–4 and 5–6, numbered _001 to _003
            // after the input's name.
            cfg.choosePages = "3,5";
            cfg.WriteReg();
            Host.MakePdf(Path.Combine(host.Dir, "doc.pdf"), "", "", "", "", "", "");

            // Every page went into a part, so the host is told to output nothing.
            Assert.Equal(2, host.Run("/PRINTER=SplitChosen", "/FOLDER=" + host.Dir, "/FILES=doc.pdf"));

            Assert.Equal(new[] { 1, 2 }, Host.Pages(Path.Combine(host.Dir, "doc_001.pdf")));
            Assert.Equal(new[] { 3, 4 }, Host.Pages(Path.Combine(host.Dir, "doc_002.pdf")));
            Assert.Equal(new[] { 5, 6 }, Host.Pages(Path.Combine(host.Dir, "doc_003.pdf")));
            // The input file is expected to be gone, since no page was left for it.
            Assert.False(File.Exists(Path.Combine(host.Dir, "doc.pdf")));
        }

        [Fact]
        public void EveryNPagesStartsAPart()
        {
            var host = new Host("SplitEvery|eDocPrintPro");
            var cfg = Host.QuietSettings("SplitEvery", SplitByCase.pageNumbers);
            cfg.bChoosePages = false;
            // Each part holds four pages, so six pages give 1–4 and 5–6.
            cfg.everyPage = 4;
            cfg.WriteReg();
            Host.MakePdf(Path.Combine(host.Dir, "doc.pdf"), "", "", "", "", "", "");

            Assert.Equal(2, host.Run("/PRINTER=SplitEvery", "/FOLDER=" + host.Dir, "/FILES=doc.pdf"));

            Assert.Equal(new[] { 1, 2, 3, 4 }, Host.Pages(Path.Combine(host.Dir, "doc_001.pdf")));
            Assert.Equal(new[] { 5, 6 }, Host.Pages(Path.Combine(host.Dir, "doc_002.pdf")));
        }

        [Fact]
        public void BarcodesOfListedTypesStartParts()
        {
            var host = new Host("SplitBarcode|eDocPrintPro");
            var cfg = Host.QuietSettings("SplitBarcode", SplitByCase.barcodes);
            // The list is cleared first because reading settings with no stored list gives Code128
            // as a default type, and the list must hold only the type under test.
            cfg.RecognizeTypes.Clear();
            cfg.RecognizeTypes.Add(new Barcode1DTag(Barcode1DReaderType.Barcode1DReaderCode128));
            cfg.WriteReg();
            // The Code39 barcode on page 4 is not a listed type, so it starts no part and page 4
            // stays in the A1 part. Each part is named from the input's name and the barcode
            // value.
            Host.MakePdf(Path.Combine(host.Dir, "doc.pdf"), "cover",
                Host.Barcode(ZXing.BarcodeFormat.CODE_128, "A1"), "",
                Host.Barcode(ZXing.BarcodeFormat.CODE_39, "B2"),
                Host.Barcode(ZXing.BarcodeFormat.CODE_128, "C3"));

            Assert.Equal(0, host.Run("/PRINTER=SplitBarcode", "/FOLDER=" + host.Dir, "/FILES=doc.pdf"));

            Assert.Equal(new[] { 2, 3, 4 }, Host.Pages(Path.Combine(host.Dir, "doc_A1.pdf")));
            Assert.Equal(new[] { 5 }, Host.Pages(Path.Combine(host.Dir, "doc_C3.pdf")));
            Assert.False(File.Exists(Path.Combine(host.Dir, "doc_B2.pdf")));
            // Page 1 has no barcode, so it stays in doc.pdf and the run ends with 0.
            Assert.Equal(new[] { 1 }, Host.Pages(Path.Combine(host.Dir, "doc.pdf")));
        }

        [Fact]
        public void FileMissingFromFolderLeavesFolderAsItWas()
        {
            var host = new Host("SplitMissing|eDocPrintPro");
            Host.QuietSettings("SplitMissing", SplitByCase.textDelimiters).WriteReg();
            string doc = Path.Combine(host.Dir, "doc.pdf");
            // The folder holds doc.pdf, but the run below asks for other.pdf.
            Host.MakePdf(doc, "{$Dir$}" + host.Dir + "{$/Dir$}{$Name$}part{$/Name$}");
            byte[] before = File.ReadAllBytes(doc);

            // The run is expected to end with 0 without touching the folder.
            Assert.Equal(0, host.Run("/PRINTER=SplitMissing", "/FOLDER=" + host.Dir, "/FILES=other.pdf"));

            Assert.Equal(before, File.ReadAllBytes(doc));
            // The folder still holds only doc.pdf, so no part file was written beside it.
            Assert.Equal(new[] { "doc.pdf" }, Directory.GetFiles(host.Dir).Select(Path.GetFileName));
        }
    }
}
