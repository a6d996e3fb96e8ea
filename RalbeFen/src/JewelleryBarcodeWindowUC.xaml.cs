/*
 * Turns each child element of the XML passed to the constructor into a JewelleryExchangeData row,
 * resolving ids through ListHelper lookups and loading per-barcode stone details with a database
 * query. The rows are shown in a grid inside a CustomWindow with Ok and Cancel buttons. The
 * constructor does all the work in order: it binds the grid, fills the rows, builds the window,
 * wires Ok, applies saved body configuration and numbers row headers. Ok closes the window only
 * when exactly one row is selected. The stone details button edits one row's stones in a separate
 * modal window and writes the summed totals back onto that row.
 */
#region NameSpaces

using PrivoLia.JewelleryModel;
using GarlaRex;
using TalleTor.Helpers;
using TalleTor.DataModel;
using ZendaVan;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Data;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Xml.Linq;
using GarlaRex.Helpers;
using GarlaRex.ControlFactory;
using TalleTor.FusilEnums;
using MessageType = TalleTor.LandevelEnums.MessageType;
using TransType = TalleTor.LandevelEnums.TransType;

#endregion NameSpaces

namespace RalbeFen
{
    public partial class JewelleryBarcodeWindowUC : UserControl
    {

        #region Constructors

        /// <summary>
        /// Replaced by the constructor argument; each child element becomes one grid row.
        /// </summary>
        public XElement barcodeXele = new XElement("Data");
        /// <summary>
        /// Grid ItemsSource; filled once by FillAvailableBarcodesData and read by btnOk_Click for
        /// Select flags.
        /// </summary>
        public ObservableCollection<JewelleryExchangeData> _bodyDataSource;
        /// <summary>
        /// Host window built in the constructor; btnOk_Click closes it when the selection is valid.
        /// </summary>
        public CustomWindow _cwin;
        public int _menuItemId = 0;

        #endregion Constructors


        #region Global Declarations

        ListHelper lh;
        MSGHelper msh;
        private ConfigurationHelper ch;
        /// <summary>
        /// Starts empty and is passed by ref to the body configuration call in
        /// ApplyingConfiguration.
        /// </summary>
        private Dictionary<string, string> userRequiredBodyDict;

        #endregion Global Declarations


        #region DefaultConstructor

        /// <summary>
        /// ItemsSource is set before the rows are filled, so the ObservableCollection pushes each
        /// added row to the grid. Filling runs synchronously here, including one database query per
        /// row with a barcode, so a bad element makes construction fail.
        /// </summary>
        public JewelleryBarcodeWindowUC(XElement dataXEle, int menuItemId)
        {
            this.InitializeComponent();

            this.barcodeXele = dataXEle;
            this._menuItemId = menuItemId;

            lh = new ListHelper();
            msh = new MSGHelper();
          
            ch = new ConfigurationHelper();
            userRequiredBodyDict = new Dictionary<string, string>();

            _bodyDataSource = new ObservableCollection<JewelleryExchangeData>();

            // Both columns are made visible before ApplyingConfiguration runs further down.
            this.dgtcBillDiscAfterNet.Visibility = System.Windows.Visibility.Visible;
            this.dgtcFinalNet.Visibility = System.Windows.Visibility.Visible;
            this.dgBody.ItemsSource = _bodyDataSource;

            FillAvailableBarcodesData();

            // Built after the rows are filled; only the Ok button gets a handler in this class.
            _cwin = new CustomWindow(this, "Ok", "Cancel", "Available Barcodes", true);
            _cwin.Width = 1200.0;
            _cwin.Height = 400.0;

            _cwin.btnOk.Click += new RoutedEventHandler(btnOk_Click);

            ApplyingConfiguration();

            this.dgBody.LoadingRow += new EventHandler<DataGridRowEventArgs>(dgBody_LoadingRow);
        }

        #endregion DefaultConstructor


        #region Constructor

        /// <summary>
        /// Runs only InitializeComponent: the helpers, the data source and the window stay null, so
        /// the data and click methods cannot be used on an instance built this way.
        /// </summary>
        public JewelleryBarcodeWindowUC(bool forConfiguration)
        {
            this.InitializeComponent();
        }

        #endregion Constructor


        #region Apply Configuration

        /// <summary>
        /// Looks up configuration under the popup's name and applies only child elements named
        /// "Body" to dgBody; does nothing when no configuration is found.
        /// </summary>
        private void ApplyingConfiguration()
        {

            XElement xele = ch.GetApplyingConfiguraionXElementForCustomWindows("Available Barcode Popup Window");

            if (xele != null)
            {

                foreach (XElement windowxele in xele.Elements())
                {

                    if (windowxele.Name.ToString().Equals("Body"))
                    {

                        ch.ApplyingAdvancedBodyConfiguration(this.dgBody, null, null, windowxele, ref userRequiredBodyDict);

                    }
                }
            }
        }

        #endregion Apply Configuration


        #region btnOk_Click

        /// <summary>
        /// Counts rows whose Select equals 1: zero gives the "at least one" message, two or more
        /// give "only one", and exactly one closes the window with the selection left in
        /// _bodyDataSource.
        /// </summary>
        void btnOk_Click(object sender, RoutedEventArgs e)
        {
            List<JewelleryExchangeData> selectedItems = _bodyDataSource.Where(x => x.Select.Equals(1)).ToList();

            if (selectedItems != null && selectedItems.Count > 0)
            {
                if (selectedItems.Count == 1)
                {
                    _cwin.Close();
                }
                else
                {
                    msh.MessageBox(MessageType.Message, "Please select only one row.");
                }
            }
            else
            {
                msh.MessageBox(MessageType.Message, "Please select atleast one row.");
            }
        }

        #endregion btnOk_Click


        #region dgBody_LoadingRow

        /// <summary>
        /// GetIndex is zero-based, so the first row shows header "1".
        /// </summary>
        void dgBody_LoadingRow(object sender, DataGridRowEventArgs e)
        {
            e.Row.Header = (e.Row.GetIndex() + 1).ToString();
        }

        #endregion dgBody_LoadingRow


        #region FillAvailableBarcodesData

        /// <summary>
        /// Attributes read without a null check are required; if one is missing, Value throws and
        /// the constructor stops. Attributes behind a null check leave the property at its default
        /// when absent.
        /// </summary>
        private void FillAvailableBarcodesData()
        {
            foreach (XElement xele in barcodeXele.Elements())
            {
                JewelleryExchangeData jed = new JewelleryExchangeData();

                if (xele.Attribute("OrderVNoId") != null)
                {
                    // OrderVNoId is stored into Inclusive.
                    jed.Inclusive = Convert.ToInt32(xele.Attribute("OrderVNoId").Value);
                }

                jed.VoucherNo = xele.Attribute("VoucherSeriesNo").Value;
                jed.RNo = Convert.ToInt32(xele.Attribute("RNo").Value);
                jed.TransId = Convert.ToInt64(xele.Attribute("TransId").Value);
                jed.Barcode = xele.Attribute("LineInfo").Value;

                // Brand, category and sub-category ids are resolved to master data through
                // ListHelper.
                jed.Brand = lh.GetCommonMstData(xele.Attribute("BrandId").Value);
                jed.Category = lh.GetCommonMstData(xele.Attribute("CategoryId").Value);
                jed.SubCategory = lh.GetCommonMstData(xele.Attribute("SubCategoryId").Value);

                if (xele.Attribute("TypeId") != null)
                    jed.Type = lh.GetCommonMstData(xele.Attribute("TypeId").Value);
                if (xele.Attribute("SubTypeId") != null)
                    jed.SubType = lh.GetCommonMstData(xele.Attribute("SubTypeId").Value);
                if (xele.Attribute("StyleId") != null)
                    jed.Style = lh.GetCommonMstData(xele.Attribute("StyleId").Value);
                if (xele.Attribute("VariantId") != null)
                    jed.Variant = lh.GetCommonMstData(xele.Attribute("VariantId").Value);
               
                // Attribute names map onto differently named properties, e.g. PRate fills
                // RawWeight and RatioWithoutVAT fills WastagePercentage.
                if (xele.Attribute("PRate") != null)
                {
                    jed.RawWeight = Convert.ToDecimal(xele.Attribute("PRate").Value);
                }
                if (xele.Attribute("RatioWithoutVAT") != null)
                {
                    jed.WastagePercentage = Convert.ToDecimal(xele.Attribute("RatioWithoutVAT").Value);
                }
                if (xele.Attribute("RatioWithVAT") != null)
                {
                    jed.WastageGrams = Convert.ToDecimal(xele.Attribute("RatioWithVAT").Value);
                }
                if (xele.Attribute("BEDRate") != null)
                {
                    jed.MakingCharges = Convert.ToDecimal(xele.Attribute("BEDRate").Value);
                }
                if (xele.Attribute("FreeCF") != null)
                    jed.StoneCF = Convert.ToDecimal(xele.Attribute("FreeCF").Value);
                // StoneCarat set here is overwritten by GetStoneDetails when the stone query
                // returns data.
                if (xele.Attribute("FreeQty") != null)
                    jed.StoneCarat = Convert.ToDecimal(xele.Attribute("FreeQty").Value);
                if (xele.Attribute("SHEdCessRate") != null)
                    jed.StonesCharges = Convert.ToDecimal(xele.Attribute("SHEdCessRate").Value);
                if (xele.Attribute("SHEdCess") != null)
                    jed.StonesWeight = Convert.ToDecimal(xele.Attribute("SHEdCess").Value);
                if (xele.Attribute("SRate") != null)
                    jed.SRate = Convert.ToDecimal(xele.Attribute("SRate").Value);

                // Product must resolve to an object, because it is dereferenced for the base unit
                // lookup and for Description below.
                jed.Product = lh.GetMasterDataFromDataBaseUsingMstId(xele.Attribute("ProductId").Value);

                if (xele.Attribute("ConsignmentNo") != null)
                    jed.ConsignmentNo = xele.Attribute("ConsignmentNo").Value;
                if (xele.Attribute("PartNo2") != null)
                    jed.PartNo2 = xele.Attribute("PartNo2").Value;
                if (xele.Attribute("CurrencyId") != null)
                {
                    jed.CurrencyId = Convert.ToInt64(xele.Attribute("CurrencyId").Value);
                }
                if (xele.Attribute("ExchangeRate") != null)
                {
                    jed.ExchangeRate = Convert.ToDecimal(xele.Attribute("ExchangeRate").Value);
                }
                if (xele.Attribute("Date1") != null)
                    jed.ExpiryDate = Convert.ToDateTime(xele.Attribute("Date1").Value);
                // Unit keeps its default when no base unit data is found for the product.
                MstBaseUnitData mbDataFromDB = new PrivoLia.MasterPropertiesHelper().GetMstBaseUnitDataByGivenId(jed.Product.Id);
                if (mbDataFromDB != null)
                {
                    jed.Unit = mbDataFromDB.BaseUnit;
                }

                // Stored as a short date string, formatted by the current culture.
                jed.BillDate = Convert.ToDateTime(xele.Attribute("Date").Value).ToShortDateString();

                jed.Description = jed.Product.Description;
                jed.Executive = lh.GetCommonMstData(xele.Attribute("ExecutiveId").Value);
                jed.Color = lh.GetCommonMstData(xele.Attribute("ColorId").Value);
                jed.Size = lh.GetCommonMstData(xele.Attribute("SizeId").Value);

                jed.IssuedQty = Convert.ToDecimal(xele.Attribute("Qty").Value);

                // Example: Qty 5 and BalanceQty 3 give issued 5, returned 2 and Qty 3; BalanceQty
                // -3 gives returned 8, and Qty is turned positive to 3.
                jed.ReturnedQty = jed.IssuedQty - Convert.ToDecimal(xele.Attribute("BalanceQty").Value);
                jed.Qty = Convert.ToDecimal(xele.Attribute("BalanceQty").Value);
                if (jed.Qty < 0)
                {
                    jed.Qty = -jed.Qty;
                }
                jed.CF = Convert.ToDecimal(xele.Attribute("CF").Value);
                jed.Gold = Convert.ToDecimal(xele.Attribute("Rate").Value);
                jed.DiscRate = Convert.ToDecimal(xele.Attribute("DiscRate").Value);
                jed.OriginalDisc = Convert.ToDecimal(xele.Attribute("Disc").Value);
                // The discount is prorated to the remaining quantity: Disc 100, Qty 3 and issued 5
                // give 60. The guard skips the division when IssuedQty is zero or negative,
                // leaving Disc at its default.
                if (jed.IssuedQty > 0)
                {
                    jed.Disc = jed.OriginalDisc * jed.Qty / jed.IssuedQty;
                }
                jed.VATRate = Convert.ToDecimal(xele.Attribute("VATRate").Value);
                jed.CSTRate = Convert.ToDecimal(xele.Attribute("ServiceTaxRate").Value);
                if (xele.Attribute("EdCessRate") != null)
                    jed.CessRate = Convert.ToDecimal(xele.Attribute("EdCessRate").Value);
                if (xele.Attribute("RackId") != null)
                    jed.Rack = lh.GetCommonMstData(xele.Attribute("RackId").Value);
                if (xele.Attribute("StyleNo") != null)
                    jed.StyleNo = xele.Attribute("StyleNo").Value;
                if (xele.Attribute("UPLUG") != null)
                {
                    jed.UPLUG = Convert.ToInt32(xele.Attribute("UPLUG").Value);
                }

                // Stones are loaded before the row is added, so the grid shows the row with its
                // stone data.
                GetStoneDetails(jed);

                _bodyDataSource.Add(jed);

            }
        }

        #endregion FillAvailableBarcodesData

        /// <summary>
        /// Sends the barcode and TransId to fn_jewellery as a Select and rebuilds the row's stone
        /// list from the reply. Nothing changes when the barcode or the reply is empty; existing
        /// stones are cleared only when a reply arrives.
        /// </summary>
        private void GetStoneDetails(JewelleryExchangeData data)
        {
            if (!string.IsNullOrEmpty(data.Barcode))
            {
                XElement sendData = new XElement("StoneDetails",
                                        new XElement("StoneDetailsData",
                                            new XAttribute("BarcodeString", data.Barcode),
                                            new XAttribute("TransId", data.TransId)));
                // The menu id sent is always SaleTag, not the _menuItemId given to the
                // constructor.
                sendData.Add(new XElement("MenuData", new XAttribute("MenuItemId", Convert.ToInt32(MenuItemId.SaleTag))));
                DataConnHelper dh = new DataConnHelper();
                string recdData = dh.GetResultFromDataBase(SPName.fn_jewellery.ToString(), sendData, TransType.Select.ToString());

                if (!string.IsNullOrEmpty(recdData))
                {

                    XElement stoneDetails = XElement.Parse(recdData);
                    data.StonesDataSource.Clear();
                    foreach (XElement recvdeach in stoneDetails.Elements())
                    {
                        // Only reply elements named StoneData become stones; others are skipped.
                        if (recvdeach.Name.ToString() == "StoneData")
                        {
                            RalbeFen.Jewellery.StoneDeatilsData sdd = new RalbeFen.Jewellery.StoneDeatilsData();

                            sdd.Stone = lh.GetMasterDataFromDataBaseUsingMstId(recvdeach.Attribute("Item").Value);
                            sdd.StoneCarat = Convert.ToDecimal(recvdeach.Attribute("NetWeight").Value);
                            sdd.StoneCF = Convert.ToDecimal(recvdeach.Attribute("CurrentRate").Value);
                            sdd.StoneWeight = Convert.ToDecimal(recvdeach.Attribute("Weight").Value);
                            sdd.StoneCharge = Convert.ToDecimal(recvdeach.Attribute("EligibleAmount").Value);
                            sdd.TotalValue = Convert.ToDecimal(recvdeach.Attribute("AmountGiven").Value);
                            data.StonesDataSource.Add(sdd);
                        }
                    }

                    // After at least one stone, an empty StoneDeatilsData is appended as a
                    // trailing row.
                    if (data.StonesDataSource != null && data.StonesDataSource.Count > 0)
                    {
                        data.StonesDataSource.Add(new RalbeFen.Jewellery.StoneDeatilsData());
                    }

                    // The sum also covers the trailing empty row appended above.
                    data.StoneCarat = data.StonesDataSource.Sum(x => x.StoneCarat);
                }
            }
        }

        /// <summary>
        /// Acts on the item of the grid's current cell and returns when that is not a
        /// JewelleryExchangeData row.
        /// </summary>
        private void btnStoneDetails_Click(object sender, RoutedEventArgs e)
        {
            JewelleryExchangeData jd = this.dgBody.CurrentCell.Item as JewelleryExchangeData;
            if (jd == null)
            {
                return;
            }
            // The window receives the row's own stone collection and is shown modally; the code
            // below runs after it closes.
            RalbeFen.Jewellery.StoneDeatilsWindowUC wuc = new RalbeFen.Jewellery.StoneDeatilsWindowUC(jd.StonesDataSource);

            wuc.cwin.ShowDialog();

            if (wuc.cwin.OKClicked && wuc.Validation())
            {
                // The row's stones are replaced only once OK is clicked and validation passes.
                jd.StonesDataSource.Clear();
                // Each edited stone is copied through StoneDetailsDataFilling, so the row gets new
                // objects tied to the window's view model.
                if (wuc._viewModel._stonesDataSource != null && wuc._viewModel._stonesDataSource.Count > 0)
                {
                    foreach (RalbeFen.Jewellery.StoneDeatilsData data in wuc._viewModel._stonesDataSource)
                    {
                        RalbeFen.Jewellery.StoneDeatilsData viewData = StoneDetailsDataFilling(data, wuc);
                        jd.StonesDataSource.Add(viewData);
                    }
                }

                wuc._viewModel.UpdateFooterData();

                // The row totals are recomputed from the new list: carats and weights are summed,
                // StoneCF is fixed at 0.2, and StonesCharges sums TotalValue, not StoneCharge.
                jd.StoneCarat = jd.StonesDataSource.Sum(x => x.StoneCarat);
                jd.StoneCF = 0.2M;
                jd.StonesWeight = jd.StonesDataSource.Sum(x => x.StoneWeight);
                jd.StonesCharges = jd.StonesDataSource.Sum(x => x.TotalValue);
            }
        }

        /// <summary>
        /// Copies six stone fields into a new instance built with the window's view model; every
        /// other field keeps the constructor's value.
        /// </summary>
        private RalbeFen.Jewellery.StoneDeatilsData StoneDetailsDataFilling(RalbeFen.Jewellery.StoneDeatilsData data, RalbeFen.Jewellery.StoneDeatilsWindowUC uc)
        {
            RalbeFen.Jewellery.StoneDeatilsData sdd = new RalbeFen.Jewellery.StoneDeatilsData(uc._viewModel);
            sdd.Stone = data.Stone;
            sdd.StoneCarat = data.StoneCarat;
            sdd.StoneCF = data.StoneCF;
            sdd.StoneWeight = data.StoneWeight;
            sdd.StoneCharge = data.StoneCharge;
            sdd.TotalValue = data.TotalValue;
            return sdd;
        }
    }
}
