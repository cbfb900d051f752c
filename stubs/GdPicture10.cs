// Stand-in for the imaging library that PDFSplit reads PDFs and barcodes with. PdfPig reads the
// file and the page text; the renderer is not rebuilt: a page's image is its first embedded image
// (what a scanned page holds), and ZXing.Net finds the 1D barcodes on it. RegisterKEY checks and
// unlocks nothing.
namespace GdPicture10
{
    using System;
    using System.Collections.Generic;
    using System.Drawing;
    using System.IO;
    using System.Linq;
    using UglyToad.PdfPig.Exceptions;
    using ZXing;

    public enum GdPictureStatus
    {
        OK = 0,
        GenericError,
        InvalidParameter,
        FileNotFound,
        PDFAccessDenied
    }

    public enum Barcode1DReaderType
    {
        Barcode1DReaderInterleaved2of5 = 4,
        Barcode1DReaderCode39 = 32,
        Barcode1DReaderCodeabar = 64,
        Barcode1DReaderCode128 = 4096,
        Barcode1DReaderCODE93 = 16384,
        Barcode1DReaderEAN13 = 32768,
        Barcode1DReaderUPCA = 65536,
        Barcode1DReaderEAN8 = 131072,
        Barcode1DReaderUPCE = 262144
    }

    public class LicenseManager
    {
        public bool RegisterKEY(string key)
        {
            return false;
        }
    }

    /// <summary>
    /// Images handed from GdPicturePDF to GdPictureImaging, by id.
    /// </summary>
    internal static class ImageStore
    {
        private static int lastId;
        public static Dictionary<int, Bitmap> Images = new Dictionary<int, Bitmap>();

        public static int Add(Bitmap bitmap)
        {
            Images[++lastId] = bitmap;
            return lastId;
        }
    }

    public class GdPicturePDF
    {
        private UglyToad.PdfPig.PdfDocument document;
        private int page = 1;
        private GdPictureStatus stat = GdPictureStatus.OK;

        public GdPictureStatus GetStat()
        {
            return stat;
        }

        /// <summary>
        /// loadInMemory is ignored, and the whole file is always read into memory, whereas
        /// GdPicture uses this flag to choose between loading the file into memory and reading it
        /// from disk.
        /// </summary>
        public GdPictureStatus LoadFromFile(string path, bool loadInMemory)
        {
            if (!File.Exists(path))
                return stat = GdPictureStatus.FileNotFound;
            try
            {
                document = UglyToad.PdfPig.PdfDocument.Open(File.ReadAllBytes(path));
                page = 1;
                return stat = GdPictureStatus.OK;
            }
            catch (PdfDocumentEncryptedException)
            {
                return stat = GdPictureStatus.PDFAccessDenied;
            }
            catch
            {
                return stat = GdPictureStatus.GenericError;
            }
        }

        public int GetPageCount()
        {
            return document == null ? 0 : document.NumberOfPages;
        }

        public GdPictureStatus SelectPage(int pageNo)
        {
            if (pageNo < 1 || pageNo > GetPageCount())
                return stat = GdPictureStatus.InvalidParameter;
            page = pageNo;
            return stat = GdPictureStatus.OK;
        }

        public string GetPageText()
        {
            stat = GdPictureStatus.OK;
            return document.GetPage(page).Text;
        }

        /// <summary>
        /// Returns the id of the selected page's first embedded image, or 0 where it has none.
        /// </summary>
        public int RenderPageToGdPictureImage(int dpi, bool renderFormFields)
        {
            // dpi and renderFormFields are ignored, and the image keeps its embedded resolution,
            // whereas GdPicture renders the page at the given dpi.
            foreach (var image in document.GetPage(page).GetImages())
            {
                if (image.TryGetPng(out var png))
                {
                    stat = GdPictureStatus.OK;
                    return ImageStore.Add(new Bitmap(new MemoryStream(png)));
                }
            }
            stat = GdPictureStatus.GenericError;
            return 0;
        }

        public GdPictureStatus CloseDocument()
        {
            document?.Dispose();
            document = null;
            return stat = GdPictureStatus.OK;
        }
    }

    public class GdPictureImaging
    {
        private static readonly Dictionary<BarcodeFormat, Barcode1DReaderType> types = new Dictionary<BarcodeFormat, Barcode1DReaderType>
        {
            { BarcodeFormat.ITF, Barcode1DReaderType.Barcode1DReaderInterleaved2of5 },
            { BarcodeFormat.CODE_39, Barcode1DReaderType.Barcode1DReaderCode39 },
            { BarcodeFormat.CODABAR, Barcode1DReaderType.Barcode1DReaderCodeabar },
            { BarcodeFormat.CODE_128, Barcode1DReaderType.Barcode1DReaderCode128 },
            { BarcodeFormat.CODE_93, Barcode1DReaderType.Barcode1DReaderCODE93 },
            { BarcodeFormat.EAN_13, Barcode1DReaderType.Barcode1DReaderEAN13 },
            { BarcodeFormat.UPC_A, Barcode1DReaderType.Barcode1DReaderUPCA },
            { BarcodeFormat.EAN_8, Barcode1DReaderType.Barcode1DReaderEAN8 },
            { BarcodeFormat.UPC_E, Barcode1DReaderType.Barcode1DReaderUPCE }
        };
        private Result[] barcodes = new Result[0];
        private GdPictureStatus stat = GdPictureStatus.OK;

        public GdPictureStatus GetStat()
        {
            return stat;
        }

        public GdPictureStatus Barcode1DReaderDoScan(int imageId)
        {
            if (!ImageStore.Images.TryGetValue(imageId, out var bitmap))
                return stat = GdPictureStatus.InvalidParameter;
            var reader = new BarcodeReader();
            reader.Options.PossibleFormats = types.Keys.ToList();
            reader.Options.TryHarder = true;
            barcodes = reader.DecodeMultiple(bitmap) ?? new Result[0];
            return stat = GdPictureStatus.OK;
        }

        public int Barcode1DReaderGetBarcodeCount()
        {
            return barcodes.Length;
        }

        /// <summary>
        /// index starts at 1.
        /// </summary>
        public Barcode1DReaderType Barcode1DReaderGetBarcodeType(int index)
        {
            return types[barcodes[index - 1].BarcodeFormat];
        }

        public string Barcode1DReaderGetBarcodeValue(int index)
        {
            return barcodes[index - 1].Text;
        }

        public void Barcode1DReaderClear()
        {
            barcodes = new Result[0];
        }

        public GdPictureStatus ReleaseGdPictureImage(int imageId)
        {
            if (ImageStore.Images.TryGetValue(imageId, out var bitmap))
            {
                bitmap.Dispose();
                ImageStore.Images.Remove(imageId);
            }
            return stat = GdPictureStatus.OK;
        }
    }
}
