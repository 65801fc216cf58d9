// Stand-in for the barcode library the service draws QR codes with (QR.Helper, CoreFiles): it
// hands on to the QRCoder package, which writes a real QR code as a PNG file.
using System.IO;
using CoreFiles;
using QRCoder;

namespace CoreFiles
{
    public enum BarcodeSymbology
    {
        QRCode,
    }
}

namespace QR.Helper
{
    public static class BarcodeHelper
    {
        public static BarcodeFactory GetFactory(BarcodeSymbology symbology)
        {
            return new BarcodeFactory();
        }
    }

    /// <summary>
    /// Draws QR codes.
    /// </summary>
    public class BarcodeFactory
    {
        /// <summary>
        /// The QR code of the text; size is the pixels per module, 0 for the default.
        /// </summary>
        public BarcodeImage Draw(string text, int size)
        {
            using (QRCodeGenerator generator = new QRCodeGenerator())
            using (QRCodeData data = generator.CreateQrCode(text, QRCodeGenerator.ECCLevel.M))
            {
                return new BarcodeImage(new PngByteQRCode(data).GetGraphic(size > 0 ? size : 10));
            }
        }
    }

    /// <summary>
    /// A drawn code as PNG.
    /// </summary>
    public class BarcodeImage
    {
        private readonly byte[] m_png;

        public BarcodeImage(byte[] png)
        {
            m_png = png;
        }

        public void Save(string path)
        {
            File.WriteAllBytes(path, m_png);
        }
    }
}
