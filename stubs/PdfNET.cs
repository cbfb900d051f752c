// Stand-in for the PDF library that PDFSplit writes its split files with. Pages are copied with
// PdfPig; the licence calls unlock nothing.
namespace PdfNET
{
    using System;
    using System.IO;
    using UglyToad.PdfPig.Writer;

    public static class License
    {
        public static void UnlockDemo(string text)
        {
        }

        public static void Unlock()
        {
        }

        public static void UnlockService()
        {
        }
    }

    public class PdfDocument : IDisposable
    {
        private UglyToad.PdfPig.PdfDocument document;

        private PdfDocument(string path)
        {
            document = UglyToad.PdfPig.PdfDocument.Open(File.ReadAllBytes(path));
        }

        public static PdfDocument OpenWrite(string path)
        {
            return new PdfDocument(path);
        }

        /// <summary>
        /// Writes pages from..to (1-based, both included) to a new file at dest.
        /// </summary>
        public void ExtractPages(int from, int to, string dest)
        {
            if (from < 1 || to > document.NumberOfPages || from > to)
                throw new ArgumentOutOfRangeException(nameof(from), "Pages " + from + "-" + to + " are not in the document.");
            var builder = new PdfDocumentBuilder();
            for (int page = from; page <= to; page++)
                builder.AddPage(document, page);
            File.WriteAllBytes(dest, builder.Build());
        }

        /// <summary>
        /// Writes to dest every page of source except the given ones.
        /// </summary>
        public static void RemovePages(string source, string dest, int[] pages)
        {
            using (var document = UglyToad.PdfPig.PdfDocument.Open(File.ReadAllBytes(source)))
            {
                var builder = new PdfDocumentBuilder();
                for (int page = 1; page <= document.NumberOfPages; page++)
                    if (Array.IndexOf(pages, page) < 0)
                        builder.AddPage(document, page);
                File.WriteAllBytes(dest, builder.Build());
            }
        }

        public void Dispose()
        {
            document.Dispose();
        }
    }
}
