using System.Drawing;
using System.Text;
using DevExpress.BarCodes;


namespace FensaLia.Helpers
{
    public class QRCodePrintHelper
    {
        /// <summary>
        /// Returns a 100x100 QR code at 72 DPI with no caption below it.
        /// </summary>
        public Bitmap GenerateQRCode(string qrCodeText)
        {
            BarCode barCode = new BarCode(); // Creating an instance of BarCode.
            barCode.Symbology = Symbology.QRCode; // Setting the symbology.
            barCode.CodeText = qrCodeText; // Setting the text to be encoded.
            barCode.RotationAngle = 0; // Setting the image rotation angle.
            // The encoded bytes come from the machine's default ANSI code page, so a character
            // outside that code page will not survive the round trip.
            barCode.CodeBinaryData = Encoding.Default.GetBytes(barCode.CodeText);
            barCode.Options.QRCode.CompactionMode = QRCodeCompactionMode.Byte;
            // Level H is the highest error-correction level, so a printed code stays readable even
            // when part of it is damaged, at the cost of holding less data.
            barCode.Options.QRCode.ErrorLevel = QRCodeErrorLevel.H;
            barCode.Options.QRCode.ShowCodeText = false; // Hiding the code text.
            barCode.ImageHeight = 100f; // Setting the image height.
            barCode.ImageWidth = 100f; // Setting the image width.
            barCode.DpiX = 72f; // Setting the horizontal image resolution.
            barCode.DpiY = 72f; // Setting the vertical image resolution.
            barCode.Module = 2; // Setting the module width.
            return barCode.BarCodeImage; //QR code image.
        }
    }
}
