// Stand-in for DevExpress.BarCodes (the suite's barcode image generator): the QR code members that
// this program calls, drawn by ZXing.Net.
using System.Drawing;
using System.Text;
using ZXing;
using ZXing.QrCode;
using ZXing.QrCode.Internal;

namespace DevExpress.BarCodes
{
    public enum Symbology { QRCode }

    public enum QRCodeCompactionMode { Byte }

    public enum QRCodeErrorLevel { L, M, Q, H }

    public class QRCodeOptions
    {
        public QRCodeCompactionMode? CompactionMode { get; set; }
        public QRCodeErrorLevel ErrorLevel { get; set; }
        public bool ShowCodeText { get; set; }
    }

    public class BarCodeOptions
    {
        public QRCodeOptions QRCode { get; } = new QRCodeOptions();
    }

    public class BarCode
    {
        public Symbology Symbology { get; set; }
        public string CodeText { get; set; }
        public byte[] CodeBinaryData { get; set; }
        public float RotationAngle { get; set; }
        public float ImageHeight { get; set; }
        public float ImageWidth { get; set; }
        public float DpiX { get; set; }
        public float DpiY { get; set; }
        public float Module { get; set; }
        public BarCodeOptions Options { get; } = new BarCodeOptions();

        /// <summary>
        /// The QR code of CodeBinaryData (in byte mode) or else of CodeText, at ImageWidth x
        /// ImageHeight pixels.
        /// </summary>
        public Bitmap BarCodeImage
        {
            get
            {
                var latin1 = Encoding.GetEncoding("ISO-8859-1");
                bool bytes = CodeBinaryData != null && Options.QRCode.CompactionMode == QRCodeCompactionMode.Byte;
                var writer = new BarcodeWriter
                {
                    Format = BarcodeFormat.QR_CODE,
                    Options = new QrCodeEncodingOptions
                    {
                        Width = (int)ImageWidth,
                        Height = (int)ImageHeight,
                        Margin = 0,
                        CharacterSet = bytes ? "ISO-8859-1" : "UTF-8",
                        ErrorCorrection = new[] { ErrorCorrectionLevel.L, ErrorCorrectionLevel.M, ErrorCorrectionLevel.Q, ErrorCorrectionLevel.H }[(int)Options.QRCode.ErrorLevel],
                    },
                };
                Bitmap image = writer.Write(bytes ? latin1.GetString(CodeBinaryData) : CodeText);
                image.SetResolution(DpiX > 0 ? DpiX : 96, DpiY > 0 ? DpiY : 96);
                if (RotationAngle == 90) image.RotateFlip(RotateFlipType.Rotate90FlipNone);
                else if (RotationAngle == 180) image.RotateFlip(RotateFlipType.Rotate180FlipNone);
                else if (RotationAngle == 270) image.RotateFlip(RotateFlipType.Rotate270FlipNone);
                return image;
            }
        }
    }
}
