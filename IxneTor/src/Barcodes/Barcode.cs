using System;
using System.Drawing;
using IxneTor.Barcodes.Symbologies;

namespace IxneTor.Barcodes
{
    /// <summary>
    /// The barcode symbologies the designer offers (the names in its encode-type list).
    /// </summary>
    public enum TYPE
    {
        UNSPECIFIED, UPCA, UPCE, UPC_SUPPLEMENTAL_2DIGIT, UPC_SUPPLEMENTAL_5DIGIT, EAN13, EAN8,
        Interleaved2of5, Standard2of5, CODE39, CODE39Extended, Codabar, PostNet, BOOKLAND, JAN13,
        MSI_Mod10, CODE11, CODE128, CODE128A, CODE128B, CODE128C, ITF14, CODE93, TELEPEN, FIM,
        PHARMACODE, LOGMARS
    }

    /// <summary>Where the bars sit across the image width.</summary>
    public enum AlignmentPositions { CENTER, LEFT, RIGHT }

    /// <summary>Where the human-readable text is drawn.</summary>
    public enum LabelPositions { TOPLEFT, TOPCENTER, TOPRIGHT, BOTTOMLEFT, BOTTOMCENTER, BOTTOMRIGHT }

    /// <summary>
    /// A symbology: Encoded_Value is the module pattern, '1' a bar module and '0' a space.
    /// </summary>
    public interface IBarcode
    {
        string Encoded_Value { get; }
    }

    /// <summary>
    /// What every symbology shares: the data to encode and the rule that bad data is refused.
    /// </summary>
    public abstract class BarcodeCommon
    {
        protected string Raw_Data = string.Empty;

        protected void Error(string message)
        {
            throw new ArgumentException(message);
        }

        protected static bool IsNumeric(string data)
        {
            if (string.IsNullOrEmpty(data))
                return false;
            foreach (char c in data)
                if (c < '0' || c > '9')
                    return false;
            return true;
        }
    }

    /// <summary>
    /// Encodes text in a symbology and draws it, with its optional label, on a bitmap of the given
    /// size. The bars get the widest whole number of pixels a module that fits the width.
    /// </summary>
    public class Barcode
    {
        public AlignmentPositions Alignment = AlignmentPositions.CENTER;
        public LabelPositions LabelPosition = LabelPositions.BOTTOMCENTER;
        public bool IncludeLabel = false;
        public RotateFlipType RotateFlipType = RotateFlipType.RotateNoneFlipNone;
        public Font LabelFont = new Font("Microsoft Sans Serif", 10, FontStyle.Bold);
        public string Encoded_Value = string.Empty;

        /// <summary>
        /// The module pattern of data in the symbology type; bad data throws ArgumentException.
        /// </summary>
        public static IBarcode GetSymbology(TYPE type, string data)
        {
            switch (type)
            {
                case TYPE.UPCA: return new EAN(data, 12);
                case TYPE.EAN13:
                case TYPE.JAN13: return new EAN(data, 13);
                case TYPE.BOOKLAND: return new EAN(EAN.IsbnToBookland(data), 13);
                case TYPE.EAN8: return new EAN(data, 8);
                case TYPE.UPC_SUPPLEMENTAL_2DIGIT:
                case TYPE.UPC_SUPPLEMENTAL_5DIGIT: return new UPCSupplement(data, type == TYPE.UPC_SUPPLEMENTAL_2DIGIT ? 2 : 5);
                case TYPE.CODE128: return new Code128(data, Code128.CodeSet.Auto);
                case TYPE.CODE128A: return new Code128(data, Code128.CodeSet.A);
                case TYPE.CODE128B: return new Code128(data, Code128.CodeSet.B);
                case TYPE.CODE128C: return new Code128(data, Code128.CodeSet.C);
                case TYPE.CODE39:
                case TYPE.LOGMARS: return new Code39(data, false);
                case TYPE.CODE39Extended: return new Code39(data, true);
                case TYPE.Interleaved2of5: return new TwoOfFive(data, true, false);
                case TYPE.ITF14: return new TwoOfFive(data, true, true);
                case TYPE.Standard2of5: return new TwoOfFive(data, false, false);
                case TYPE.Codabar: return new Codabar(data);
                case TYPE.MSI_Mod10: return new MSI(data);
                case TYPE.CODE11: return new Code11(data);
                case TYPE.PostNet: return new PostNet(data);
                case TYPE.PHARMACODE: return new Pharmacode(data);
                case TYPE.UNSPECIFIED: return new Blank();
                default:
                    throw new NotSupportedException("The " + type + " symbology is not available.");
            }
        }

        public Image Encode(TYPE type, string data, Color foreColor, Color backColor, int width, int height)
        {
            Encoded_Value = GetSymbology(type, data).Encoded_Value;
            Bitmap bitmap = new Bitmap(width, height);
            using (Graphics g = Graphics.FromImage(bitmap))
            {
                g.Clear(backColor);
                // POSTNET's pattern is of bar heights, one bar and one space a character.
                bool heights = type == TYPE.PostNet;
                int modules = heights ? Encoded_Value.Length * 2 : Encoded_Value.Length;
                if (modules > 0)
                {
                    int moduleWidth = Math.Max(1, width / modules);
                    int barsWidth = moduleWidth * modules;
                    int left = Alignment == AlignmentPositions.LEFT ? 0
                        : Alignment == AlignmentPositions.RIGHT ? width - barsWidth
                        : (width - barsWidth) / 2;
                    int labelHeight = IncludeLabel ? (int)Math.Ceiling(LabelFont.GetHeight(g)) : 0;
                    bool labelOnTop = LabelPosition == LabelPositions.TOPLEFT || LabelPosition == LabelPositions.TOPCENTER || LabelPosition == LabelPositions.TOPRIGHT;
                    int barsTop = labelOnTop ? labelHeight : 0;
                    using (Brush bars = new SolidBrush(foreColor))
                    {
                        int barsHeight = height - labelHeight;
                        for (int i = 0; i < Encoded_Value.Length; i++)
                        {
                            if (heights)
                            {
                                int barHeight = Encoded_Value[i] == '1' ? barsHeight : barsHeight / 2;
                                g.FillRectangle(bars, left + 2 * i * moduleWidth, barsTop + barsHeight - barHeight, moduleWidth, barHeight);
                            }
                            else if (Encoded_Value[i] == '1')
                                g.FillRectangle(bars, left + i * moduleWidth, barsTop, moduleWidth, barsHeight);
                        }
                        if (IncludeLabel)
                        {
                            StringFormat format = new StringFormat();
                            format.Alignment = LabelPosition == LabelPositions.TOPLEFT || LabelPosition == LabelPositions.BOTTOMLEFT ? StringAlignment.Near
                                : LabelPosition == LabelPositions.TOPRIGHT || LabelPosition == LabelPositions.BOTTOMRIGHT ? StringAlignment.Far
                                : StringAlignment.Center;
                            using (Brush back = new SolidBrush(backColor))
                            {
                                RectangleF labelRect = new RectangleF(0, labelOnTop ? 0 : height - labelHeight, width, labelHeight);
                                g.FillRectangle(back, labelRect);
                                g.DrawString(data, LabelFont, bars, labelRect, format);
                            }
                        }
                    }
                }
            }
            bitmap.RotateFlip(RotateFlipType);
            return bitmap;
        }
    }
}
