/*
 * Declares the state of a partial print-worker class: page size, margin and mode defaults, header,
 * body and footer content, page and barcode page collections, page subtotals, copy count and
 * email-related flags, all set by field initializers and none read in this part.
 */
using TalleTor;
using ValdaVio.Helper;
using System;
using System.Collections;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Drawing.Printing;
using System.IO.Compression;
using System.Printing;
using System.Security.Cryptography.X509Certificates;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using System.Windows.Threading;
using System.Xml.Linq;
using IxneTor;

namespace ValdaVio
{
    public partial class PrintWorkerForGBPanelWithMultipleProcess
    {
        public System.Xml.Linq.XElement companyInfoXEle;
        private XElement footerBackUpXEle;       //for Price Tag
        private object _headerObject = null;
        private System.Collections.Generic.IEnumerable<object> _bodyObject = null;
        private object _footerObject = null;
        private PrintModeData _pagePropertiesData = null; //For custom size
        /// <summary>
        /// Page subtotals keyed by string with decimal values; the dictionary starts empty, and Add
        /// with an existing key would throw.
        /// </summary>
        private Dictionary<string, decimal> printPageTotalsList = new Dictionary<string, decimal>();   //Page Subtotals

        Int32 noOfPagesCount = 0;
        /// <summary>
        /// Default page height; it and the width below hold these values until some code assigns
        /// other ones.
        /// </summary>
        private double printPageHeight = 1056.00;
        private double printPageWidth = 816.00;
        private Int32 pagetopMargin = 0;
        /// <summary>
        /// Holds the enum member's name as text, so any comparison against it must use the same
        /// string form.
        /// </summary>
        private string printMode = PrintMode.LaserPrint.ToString();
        private string subTotalKey = string.Empty;

        int printFooterOnLastPageWhereFooterDesigned = 0;
        int _currentPagePrintingNo = 0;

        int _printVariation = 0;
        private List<BodiesInfoData> bodiesList = new List<BodiesInfoData>();
        /// <summary>
        /// Copy count starts at zero.
        /// </summary>
        private int _noOfCopies = 0;    //To print multiple copies
        private List<System.Windows.Documents.PageContent> barcodeImagePageContentList = new List<System.Windows.Documents.PageContent>();   //For Barcode images
        private System.Xml.Linq.XElement _contentXEle = null;

        double leftoffsetForBarcodeImage = 0;
        double topoffsetForBarcodeImage = 0;

        Boolean isNewPagesForBarcodeImage = false;   //This is for Barcode Image
        /// <summary>
        /// One canvas instance is created together with each worker object.
        /// </summary>
        Canvas barcodeImageCanvas = new Canvas();   //This is for Barcode Image


        /// <summary>
        /// These lists are created up front, so they start empty rather than null.
        /// </summary>
        private List<PrintableCanvas> _printCanvasList = new List<PrintableCanvas>();
        private List<System.Windows.Documents.PageContent> _printPageContentList = new List<System.Windows.Documents.PageContent>();
        private List<System.Windows.Documents.PageContent> _footerPageContentList = new List<System.Windows.Documents.PageContent>();
        private System.Xml.Linq.XElement _headerXElement = null;
        private System.Xml.Linq.XElement _footerXElement = null;

        /// <summary>
        /// Public fields, so code outside the class can read and set them directly.
        /// </summary>
        public bool _emailPrintHelper = false;  //EMAIL SENDING STATUS
        public string _emailVoucherNo = string.Empty; //EMAIL VOUCHER NO STATUS
        public List<string> _emailFilePathsList = new List<string>();
        public bool _printSelect = false;
        int requiredBandColumns = 0;
        int rowMargin = 0;
        int rowsCountOfBody = 0;
        int columnHide;


        /// <summary>
        /// Field initializers run before this empty body, so every default above is already in
        /// place when construction finishes.
        /// </summary>
        public PrintWorkerForGBPanelWithMultipleProcess()
        {

        }
    }
}
