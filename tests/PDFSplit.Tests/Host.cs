using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Drawing.Imaging;
using System.IO;
using System.Linq;
using PDFSplit;
using UglyToad.PdfPig.Content;
using UglyToad.PdfPig.Core;
using UglyToad.PdfPig.Fonts.Standard14Fonts;
using UglyToad.PdfPig.Writer;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace PDFSplit.Tests
{
    /// <summary>
    /// A temporary folder with a printer host in it (EDOCPRINTPRO_HOME), where PDFSplit.exe is run
    /// as the host runs it. HOME and MONO_REGISTRY_PATH come from the test command, so the registry
    /// that the tests write is the one the program reads.
    /// </summary>
    internal class Host
    {
        public readonly string Dir = Path.Combine(Path.GetTempPath(), "pdfsplit-" + Guid.NewGuid().ToString("N").Substring(0, 8));
        public string HostFolder => Path.Combine(Dir, "host");

        public Host(params string[] printers)
        {
            Directory.CreateDirectory(HostFolder);
            File.WriteAllLines(Path.Combine(HostFolder, "printers.txt"), printers);
        }

        public int Run(params string[] args)
        {
            string exe = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "PDFSplit.exe");
            var info = new ProcessStartInfo("mono", "\"" + exe + "\" /LANG=en " + string.Join(" ", args.Select(a => "\"" + a + "\"")))
            {
                UseShellExecute = false
            };
            info.EnvironmentVariables["EDOCPRINTPRO_HOME"] = HostFolder;
            info.EnvironmentVariables["MONO_IOMAP"] = "all";
            using (var process = Process.Start(info))
            {
                if (!process.WaitForExit(120000))
                {
                    process.Kill();
                    throw new TimeoutException("PDFSplit.exe did not end");
                }
                return process.ExitCode;
            }
        }

        public static ConfigParams Settings(string printer)
        {
            var cfg = new ConfigParams { key = "SOFTWARE\\GalviVel\\eDocPrintPro\\PDFSplit\\" + printer };
            cfg.ReadReg(false);
            return cfg;
        }

        /// <summary>
        /// Settings for a split run that opens no dialog.
        /// </summary>
        public static ConfigParams QuietSettings(string printer, SplitByCase splitUsing)
        {
            var cfg = Settings(printer);
            cfg.b_ask = false;
            cfg.bShowDialogOptions = false;
            cfg.splitUsing = splitUsing;
            return cfg;
        }

        /// <summary>
        /// One page a text, each page also saying "Page n"; a byte array draws that image instead.
        /// </summary>
        public static void MakePdf(string path, params object[] pages)
        {
            var builder = new PdfDocumentBuilder();
            var font = builder.AddStandard14Font(Standard14Font.Helvetica);
            for (int i = 0; i < pages.Length; i++)
            {
                var page = builder.AddPage(PageSize.A4);
                page.AddText("Page " + (i + 1), 10, new PdfPoint(20, 800), font);
                if (pages[i] is string text)
                    page.AddText(text, 8, new PdfPoint(20, 700), font);
                else if (pages[i] is byte[] png)
                    page.AddPng(png, new PdfRectangle(50, 500, 450, 620));
            }
            Directory.CreateDirectory(Path.GetDirectoryName(path));
            File.WriteAllBytes(path, builder.Build());
        }

        public static byte[] Barcode(ZXing.BarcodeFormat format, string value)
        {
            var writer = new ZXing.BarcodeWriter { Format = format };
            writer.Options.Width = 400;
            writer.Options.Height = 120;
            writer.Options.Margin = 20;
            using (var bitmap = writer.Write(value))
            using (var stream = new MemoryStream())
            {
                bitmap.Save(stream, ImageFormat.Png);
                return stream.ToArray();
            }
        }

        /// <summary>
        /// The numbers n of the "Page n" texts in a PDF, in order.
        /// </summary>
        public static List<int> Pages(string path)
        {
            using (var document = UglyToad.PdfPig.PdfDocument.Open(path))
                return document.GetPages().Select(p => int.Parse(p.GetWords().ElementAt(1).Text)).ToList();
        }
    }
}
