/*
 * Holds the per-instance state of a partial print worker class: page size and margin defaults,
 * paging counters, the header, body and footer model objects, barcode image placement, email and
 * password options, and the lists that collect output canvases and page contents.
 */
using TalleTor;
using System;
using System.Collections.Generic;
using System.Xml;
using System.Xml.Linq;
using System.Windows;
using System.Windows.Markup;
using System.Windows.Controls;
using System.Windows.Documents;
using System.Printing;
using System.Windows.Xps;
using System.Windows.Xps.Packaging;
using ValdaVio.Helper;
using System.Media;
using IxneTor;

namespace ValdaVio
{
    public partial class PrintWorkerNewForSyraTo
    {
        #region Variables

        public XElement companyInfoXEle;
        XElement footerBackUpXEle;
        /// <summary>
        /// Keyed by string with a decimal total per key; keys are unique, so calling Add with an
        /// existing key throws.
        /// </summary>
        Dictionary<String, Decimal> printPageTotalsList = new Dictionary<string, decimal>();

        int noOfPagesCount = 0;
        double printPageHeight = 1056;
        double printPageWidth = 816;
        int pagetopMargin = 0;
        /// <summary>
        /// Print mode is stored as the enum name text, so any comparison must use the same ToString
        /// form.
        /// </summary>
        string printMode = PrintMode.LaserPrint.ToString();
        string subTotalKey = String.Empty;

        XElement _contentXEle = null;

        int requiredBandColumns = 0;
        int rowMargin = 0;
        int rowsCountOfBody = 0;

        int printFooterOnLastPageWhereFooterDesigned = 0;

        //ForImprintPrinting
        int _currentPagePrintingNo = 0;
        int _printVariation = 0;
        List<BodiesInfoData> bodiesList = new List<BodiesInfoData>();
        double increasedRowHeightDueToWordWrap = 0;
        int _noOfCopies = 0;

        List<PageContent> barcodeImagePageContentList = new List<PageContent>();

        public bool _emailPrintHelper = false;
        /// <summary>
        /// Date extension starts enabled, while selection printing starts disabled.
        /// </summary>
        public bool _enableDateExt = true, _printSelect = false;
        /// <summary>
        /// Owner and user passwords start as empty strings, not null.
        /// </summary>
        public string _ownerPwd = String.Empty, _userPwd = String.Empty, _emailVoucherNo = String.Empty;
        public List<String> _emailFilePathsList = new List<string>();



        double leftoffsetForBarcodeImage = 0, topoffsetForBarcodeImage = 0;
        Boolean isNewPagesForBarcodeImage = false;

        /// <summary>
        /// A single canvas is created with the instance and kept for its whole lifetime.
        /// </summary>
        Canvas barcodeImageCanvas = new Canvas();
        #endregion

        #region Model Object Variables

        object _headerObject;

        IEnumerable<object> _bodyObject;
        PrintModeData _pagePropertiesData;
        object _footerObject;

        #endregion Model Object Variables

        #region Data Variables for Output

        /// <summary>
        /// The output lists start empty rather than null.
        /// </summary>
        private List<PrintableCanvas> _printCanvasList = new List<PrintableCanvas>();
        private List<PageContent> _printPageContentList = new List<PageContent>();
        private List<PageContent> _footerPageContentList = new List<PageContent>();
        /// <summary>
        /// Null until a header element is assigned.
        /// </summary>
        private System.Xml.Linq.XElement _headerXElement = null;
        private System.Xml.Linq.XElement _footerXElement = null;
        int columnHide = 0;
        double finalNextPostion = 0;
        #endregion
    }
}
