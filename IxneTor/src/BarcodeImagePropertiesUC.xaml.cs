/*
 * Edits barcode image properties and draws a sample barcode with them. The constructor wraps the
 * control in a PrintingCustomWindow and binds two panels to one shared BarcodeImagePropertiesData
 * instance. It then fills the alignment, data, label alignment, encoding and font combos, and
 * applies defaults, which read the lists built first. The click handler turns the bound text
 * choices into Barcode settings and a TYPE value, and encodes the trimmed sample text. It converts
 * the resulting GDI+ image into a WPF ImageSource and shows it at the configured width and height.
 * The include-label check box shows or hides the label properties group.
 */
using System;
using System.Resources;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using System.Windows.Media.Imaging; 
using System.Collections.Generic;
using System.Windows.Interop;
using System.Drawing; 
using IxneTor;
using ValdaVio.Helper;
using IxneTor.Barcodes;

namespace IxneTor
{
    public partial class BarcodeImagePropertiesUC : UserControl
    {
        public PrintingCustomWindow cwin;
        public BarcodeImagePropertiesData _barcodeImagePropertiesData;
        List<string> barcodeAlignmentList;
        List<string> dataList;
        List<string> lableAlignmentList;
        List<string> encodingTypeList;

        /// <summary>
        /// Frees the GDI bitmap handle that Bitmap.GetHbitmap creates in the click handler; the
        /// garbage collector does not release such handles.
        /// </summary>
        [System.Runtime.InteropServices.DllImport("gdi32.dll")]
        private static extern bool DeleteObject(IntPtr hObject);

        public BarcodeImagePropertiesUC()
        {
            InitializeComponent();
            cwin = new PrintingCustomWindow(this, "Ok", "Cancel", "Barcode Image Properties");
            cwin.Width = 700;            
            cwin.Height = 500;
            
            _barcodeImagePropertiesData = new BarcodeImagePropertiesData();
            spBarcodeImageProperties.DataContext = _barcodeImagePropertiesData;
            // Both panels share one data object, so barcode and label settings end up on the same
            // instance.
            spLableProperties.DataContext = _barcodeImagePropertiesData; 

            //Barcode Alignment
            GetBarcodeAlignmentList();
            comboBarcodeAlignment.ItemsSource = barcodeAlignmentList;
       
            //Data Combo
            GetDataList();
            comboData.ItemsSource = dataList;
            //Lable Alignment
            GetLableAlignmentList();
            comboLableAlignment.ItemsSource = lableAlignmentList;
            
            //Encode Type
            GetEncodeTypeList();
            comboEncodeType.ItemsSource = encodingTypeList;
            
            // Font Type list
            comboLableFontType.ItemsSource = new CommonPrintPropertiesLists().GetFontTypeList();
            //Font Style 
            comboLableFontStyle.ItemsSource = new CommonPrintPropertiesLists().GetFontStyleList();

            // Must run after the lists are built, because it reads their first entries; run
            // earlier, the null lists would throw.
            ApplyDefaultValues();
        }

        /// <summary>
        /// The defaults are Data Header, alignment Center and label alignment BottomCenter.
        /// Encoding is Code 128, which is also the type the click handler uses when EncodeType is
        /// empty.
        /// </summary>
        void ApplyDefaultValues()
        {
            _barcodeImagePropertiesData.Data = dataList[0];
            _barcodeImagePropertiesData.EncodeType = "Code 128";
            _barcodeImagePropertiesData.BarcodeAlignment = barcodeAlignmentList[0];
            _barcodeImagePropertiesData.LableAlignment = lableAlignmentList[0];

        }

        /// <summary>
        /// Fills the field the constructor binds to the alignment combo; the click handler matches
        /// these entries case-insensitively.
        /// </summary>
        List<string> GetBarcodeAlignmentList()
        {
            barcodeAlignmentList = new List<string>();
            barcodeAlignmentList.Add("Center");
            barcodeAlignmentList.Add("Left");
            barcodeAlignmentList.Add("Right");
            return barcodeAlignmentList;
        }

        /// <summary>
        /// The click handler trims and upper-cases the selection, so each of these spellings maps
        /// directly onto a LabelPositions value.
        /// </summary>
        List<string> GetLableAlignmentList()
        {
            lableAlignmentList = new List<string>();
            lableAlignmentList.Add("BottomCenter");
            lableAlignmentList.Add("BottomLeft");
            lableAlignmentList.Add("BottomRight");
            lableAlignmentList.Add("TopCenter");
            lableAlignmentList.Add("TopLeft");
            lableAlignmentList.Add("TopRight");
            return lableAlignmentList;
        }


        /// <summary>
        /// Every entry here has an exact, case-sensitive case in the click handler's switch. An
        /// entry added without one would leave the type UNSPECIFIED, and no barcode would be drawn.
        /// </summary>
        List<string> GetEncodeTypeList()
        {
            encodingTypeList = new List<string>();
            encodingTypeList.Add("UPC-A");
            encodingTypeList.Add("UPC-E");
            encodingTypeList.Add("UPC 2 Digit Ext.");
            encodingTypeList.Add("UPC 5 Digit Ext.");
            encodingTypeList.Add("EAN-13");
            encodingTypeList.Add("JAN-13");
            encodingTypeList.Add("EAN-8");
            encodingTypeList.Add("ITF-14");
            encodingTypeList.Add("Interleaved 2 of 5");
            encodingTypeList.Add("Standard 2 of 5");
            encodingTypeList.Add("Codabar");
            encodingTypeList.Add("PostNet");
            encodingTypeList.Add("Bookland/ISBN");
            encodingTypeList.Add("Code 11");
            encodingTypeList.Add("Code 39");
            encodingTypeList.Add("Code 39 Extended");
            encodingTypeList.Add("Code 93");
            encodingTypeList.Add("PostNet");
            encodingTypeList.Add("Code 128");
            encodingTypeList.Add("Code 128-A");
            encodingTypeList.Add("Code 128-B");
            encodingTypeList.Add("Code 128-C");
            encodingTypeList.Add("LOGMARS");
            encodingTypeList.Add("MSI");
            encodingTypeList.Add("Telepen");
            encodingTypeList.Add("FIM");
            encodingTypeList.Add("Pharmacode");
         
            return encodingTypeList;
        }

        /// <summary>
        /// Rebuilds dataList with the two fixed choices; ApplyDefaultValues takes Header from index
        /// 0.
        /// </summary>
        public List<string> GetDataList()
        {
            //Add Data in data Combo
            dataList = new List<string>();
            dataList.Add("Header");
            dataList.Add("Body");

            return dataList;
        }


        /// <summary>
        /// When the trimmed sample text is empty, it only prompts and refocuses. Otherwise it
        /// configures a Barcode and renders it into barcodeImage.
        /// </summary>
        void btnClick_Click(object sender, RoutedEventArgs e)
        {

            if (!string.IsNullOrEmpty(textSampleText.Text.Trim()))
            {

                Barcode barcode = new Barcode();

                // Alignment is trimmed and lower-cased before matching. Anything other than left
                // or right, including Center, falls to CENTER, so " Right " becomes RIGHT and
                // "Middle" becomes CENTER.
                if (!string.IsNullOrEmpty(_barcodeImagePropertiesData.BarcodeAlignment.ToString().Trim().ToLower()))
                {
                    switch (_barcodeImagePropertiesData.BarcodeAlignment.ToString().Trim().ToLower())
                    {
                        case "left":
                            barcode.Alignment = AlignmentPositions.LEFT;
                            break;
                        case "right":
                            barcode.Alignment = AlignmentPositions.RIGHT;
                            break;
                        default:
                            barcode.Alignment = AlignmentPositions.CENTER;
                            break;
                    }
                }
                else
                {
                    barcode.Alignment = AlignmentPositions.CENTER;
                }

            
                // UNSPECIFIED marks an EncodeType string with no matching case; encoding is then
                // skipped.
                TYPE barcodeType = TYPE.UNSPECIFIED;

                // Unlike the alignment switches, this match is exact and case-sensitive.
                if (!string.IsNullOrEmpty(_barcodeImagePropertiesData.EncodeType))
                {
                    switch (_barcodeImagePropertiesData.EncodeType)
                    {

                        case "UPC-A":
                            barcodeType = TYPE.UPCA;
                            break;
                        case "UPC-E":
                            barcodeType = TYPE.UPCE;
                            break;
                        case "UPC 2 Digit Ext.":
                            barcodeType = TYPE.UPC_SUPPLEMENTAL_2DIGIT;
                            break;
                        case "UPC 5 Digit Ext.":
                            barcodeType = TYPE.UPC_SUPPLEMENTAL_5DIGIT;
                            break;
                        case "EAN-13":
                            barcodeType = TYPE.EAN13;
                            break;
                        case "JAN-13":
                            barcodeType = TYPE.JAN13;
                            break;
                        case "EAN-8":
                            barcodeType = TYPE.EAN8;
                            break;
                        case "ITF-14":
                            barcodeType = TYPE.ITF14;
                            break;
                        case "Codabar":
                            barcodeType = TYPE.Codabar;
                            break;
                        case "PostNet":
                            barcodeType = TYPE.PostNet;
                            break;
                        case "Bookland/ISBN":
                            barcodeType = TYPE.BOOKLAND;
                            break;
                        case "Code 11":
                            barcodeType = TYPE.CODE11;
                            break;
                        case "Code 39":
                            barcodeType = TYPE.CODE39;
                            break;
                        case "Code 39 Extended":
                            barcodeType = TYPE.CODE39Extended;
                            break;
                        case "Code 93":
                            barcodeType = TYPE.CODE93;
                            break;
                        case "LOGMARS":
                            barcodeType = TYPE.LOGMARS;
                            break;
                        case "MSI":
                            barcodeType = TYPE.MSI_Mod10;
                            break;
                        case "Interleaved 2 of 5":
                            barcodeType = TYPE.Interleaved2of5;
                            break;
                        case "Standard 2 of 5":
                            barcodeType = TYPE.Standard2of5;
                            break;
                        case "Code 128":
                            barcodeType = TYPE.CODE128;
                            break;
                        case "Code 128-A":
                            barcodeType = TYPE.CODE128A;
                            break;
                        case "Code 128-B":
                            barcodeType = TYPE.CODE128B;
                            break;
                        case "Code 128-C":
                            barcodeType = TYPE.CODE128C;
                            break;
                        case "Telepen":
                            barcodeType = TYPE.TELEPEN;
                            break;
                        case "FIM":
                            barcodeType = TYPE.FIM;
                            break;
                        case "Pharmacode":
                            barcodeType = TYPE.PHARMACODE;
                            break;
                    }

                }
                else
                {
                    barcodeType = TYPE.CODE128;
                }

                System.Drawing.Image img = null;

                if (barcodeType != TYPE.UNSPECIFIED)
                {
                    // IncludeLabel is compared with 0 and 1 in the check box handlers;
                    // Convert.ToBoolean turns zero into false and any other value into true.
                    barcode.IncludeLabel = Convert.ToBoolean(_barcodeImagePropertiesData.IncludeLabel);
                    // Parsing the name case-insensitively yields RotateNoneFlipNone, so the
                    // barcode is drawn without rotation or flipping.
                    barcode.RotateFlipType = (System.Drawing.RotateFlipType)Enum.Parse(typeof(System.Drawing.RotateFlipType), "RotateNoneFlipNone", true);

                    if (!string.IsNullOrEmpty(_barcodeImagePropertiesData.LableAlignment))
                    {
                        // Because of the trim and upper-casing, any casing of the list entries
                        // matches. Both BottomCenter and unrecognised text fall to BOTTOMCENTER.
                        switch (_barcodeImagePropertiesData.LableAlignment.Trim().ToUpper())
                        {
                            case "BOTTOMLEFT":
                                barcode.LabelPosition = LabelPositions.BOTTOMLEFT;
                                break;
                            case "BOTTOMRIGHT":
                                barcode.LabelPosition = LabelPositions.BOTTOMRIGHT;
                                break;
                            case "TOPCENTER":
                                barcode.LabelPosition = LabelPositions.TOPCENTER;
                                break;
                            case "TOPLEFT":
                                barcode.LabelPosition = LabelPositions.TOPLEFT;
                                break;
                            case "TOPRIGHT":
                                barcode.LabelPosition = LabelPositions.TOPRIGHT;
                                break;
                            default:
                                barcode.LabelPosition = LabelPositions.BOTTOMCENTER;
                                break;
                        }
                    }
                    else
                    {
                        barcode.LabelPosition = LabelPositions.BOTTOMCENTER;
                    }

                    // Encodes black bars on white at 1024 by 512 pixels. The displayed size comes
                    // from BarcodeWidth and BarcodeHeight instead, because the image is stretched
                    // to fill them.
                    img = barcode.Encode(barcodeType, textSampleText.Text.Trim().ToString(), System.Drawing.Color.Black, System.Drawing.Color.White, 1024, 512);

                }

                // img stays null when the type is UNSPECIFIED, and the previous preview is then
                // left in place.
                if (img != null)
                {
                    barcodeImage.Width = _barcodeImagePropertiesData.BarcodeWidth;
                    barcodeImage.Height = _barcodeImagePropertiesData.BarcodeHeight;

                    // Copying into a Bitmap gives access to GetHbitmap, which returns a GDI handle
                    // that WPF interop can read.
                    System.Drawing.Bitmap bitmap = new System.Drawing.Bitmap(img);
                    IntPtr hBitmap = bitmap.GetHbitmap();

                    // Builds a WPF bitmap from the handle's pixels with no palette and the full
                    // source rectangle.
                    ImageSource WpfBitmap =
                    System.Windows.Interop.Imaging.CreateBitmapSourceFromHBitmap(
                        hBitmap,
                        IntPtr.Zero,
                        Int32Rect.Empty,
                        BitmapSizeOptions.FromEmptyOptions());

                    barcodeImage.Source = WpfBitmap;
                    // Fill scales the 1024 by 512 render to whatever width and height were set
                    // above, without keeping its aspect ratio.
                    barcodeImage.Stretch = System.Windows.Media.Stretch.Fill;

                    // Every click creates a new handle and two GDI+ images. Releasing them once
                    // the WPF copy exists stops native resources from piling up.
                    DeleteObject(hBitmap);
                    bitmap.Dispose();
                    img.Dispose();

                }



            }
            else
            {
                // Shown when the sample text is empty or only whitespace; focus returns to the box
                // so the user can type it.
                MessageBox.Show("Please enter sample text.", "Message");
                textSampleText.Focus();
            }
        }

        private void ckbIncludeLabel_Checked(object sender, RoutedEventArgs e)
        {
           

            // The group is shown only if the bound IncludeLabel already equals 1 when this handler
            // runs; otherwise its visibility is left unchanged.
            if (_barcodeImagePropertiesData.IncludeLabel == 1)
                gbLableProperties.Visibility = System.Windows.Visibility.Visible;

        }

        private void ckbIncludeLabel_Unchecked(object sender, RoutedEventArgs e)
        {
          

            // Hidden keeps the group's layout space reserved, unlike Collapsed. It is applied only
            // when IncludeLabel reads 0.
            if (_barcodeImagePropertiesData.IncludeLabel == 0)
                gbLableProperties.Visibility = System.Windows.Visibility.Hidden;
        }
    }
}
