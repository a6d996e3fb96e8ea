/*
 * Builds purchase orders from pending purchase requisitions. The user sets header values and
 * filters. The Process button asks the database for each branch and product pairing in the two
 * filter lists. BodyFilling turns each XML reply into grid rows that carry the pending quantity
 * and candidate vendors. Generate Orders then groups the rows by branch and by vendor, builds one
 * XML document per pair with GetXElementForSave, and saves each through a stored procedure. All
 * these steps share `_viewModel` (header, body and footer data sources) and the `voucherNo` and
 * `_voucherSeries` fields. The header exchange rate is recalculated whenever the currency, the
 * rate type or the date changes.
 */
using PrivoLia.TransactionsModel;
using GarlaRex;
using GarlaRex.ControlFactory;
using TalleTor.Constants;
using TalleTor.DataModel;
using TalleTor.Helpers;
using RalbeFen.Reports;
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using System.Windows.Input;
using System.Xml.Linq;
using GarlaRex.Helpers;
using TalleTor.LandevelEnums;
using GarlaRex;
using DevExpress.Xpf.Grid;
using ValdaVio;
using PendingType = PrivoLia.PendingType;

namespace RalbeFen.Transactions

{
    /// <summary>
    /// Interaction logic for PurchaseOrdersHelperUC.xaml
    /// </summary>
    public partial class PurchaseOrdersHelperUC : UserControl
    {
        /// <summary>
        /// Menu item data passed to the constructor. It supplies MenuItemId and the last voucher
        /// series and number, and it is handed back to `ch` when the screen is refreshed.
        /// </summary>
        LandevelMenuItemData _fmData;
        /// <summary>
        /// Holds the header, body and footer data sources bound to the grids. The save and fill
        /// methods also write its `_pendingId` and `_transId` before building XML.
        /// </summary>
        public PurchaseVouchersViewModel _viewModel;
        private int _menuItemId;
        /// <summary>
        /// The current value is passed back into GetAdvancedVoucherSeries as its last argument in
        /// GetXElementForSave. Each call therefore starts from the series worked out by the
        /// previous call.
        /// </summary>
        private string _voucherSeries;
        /// <summary>
        /// Written by Int32.TryParse in the save loop and by the manual voucher process. It is read
        /// by GetXElementForSave when it builds the voucher element.
        /// </summary>
        private int voucherNo;
        private int _transId = 0;
        /// <summary>
        /// Passed into the voucher element. When it is true, ManualVoucherTransactionProcess
        /// refreshes the screen before the manual voucher step.
        /// </summary>
        private bool editMode = false;
        private Dictionary<string, string> userRequiredBodyDict;
        ConfigurationHelper ch;
        ListHelper lh;
        ImportHelper ih;
        private int currentDisplayIndex = -1;

        MSGHelper msh;

        //TrailVersion Declaration
        TrailVersionHelper tvH;

        string text = string.Empty;

        /// <summary>
        /// Branches to process. btnProcess_Click runs only when both this list and the product list
        /// are non-empty.
        /// </summary>
        private List<CommonMstData> _branchListBasedonZone;
        /// <summary>
        /// Rebuilt on every product category change. It holds only the products whose attribute
        /// category matches the header category.
        /// </summary>
        private List<CommonMstData> _productListBasedonCategory;

        /// <summary>
        /// Set once the constructor has wired everything up. comboProduct_Loaded focuses the combo
        /// and loads product masters only when this is true.
        /// </summary>
        private bool constructorOpen = false;
        private List<XElement> checkWithDBConfigList;
        private DataConnHelper dch;

        private VoucherSeriesNoDisplayHelper vsnd;

        /// <summary>
        /// InitializeComponent must run before PrepareConstructorObjects, because that method uses
        /// the named controls wpHeader, dgBody and the combo boxes.
        /// </summary>
        public PurchaseOrdersHelperUC(LandevelMenuItemData fmData)
        {
            InitializeComponent();

            _fmData = fmData;

            PrepareConstructorObjects();
        }

        /// <summary>
        /// Runs after construction, so LastVNo already holds the formatted last series and number
        /// when it is shown.
        /// </summary>
        private void PurchaseOrdersHelperUC_Loaded(object sender, RoutedEventArgs e)
        {
            vsnd.VoucherSeriesDisplay(_viewModel._headerData.LastVNo, 0);
        }

        /// <summary>
        /// Helpers are created first because AssignComboBoxesItemsSource uses `lh` and the currency
        /// default uses `ch`. `_menuItemId` must be set before the view model is built from it, and
        /// `_transId` is still 0 at that point.
        /// </summary>
        private void PrepareConstructorObjects()
        {
            ch = new ConfigurationHelper();
            dch = new DataConnHelper();
            lh = new ListHelper();
            ih = new ImportHelper();

            msh = new MSGHelper();

            tvH = new TrailVersionHelper();
            vsnd = new VoucherSeriesNoDisplayHelper();

            _menuItemId = _fmData.MenuItemId;
            _viewModel = new PurchaseVouchersViewModel(_menuItemId, _transId);
            userRequiredBodyDict = new Dictionary<string, string>();
            checkWithDBConfigList = new List<XElement>();

            constructorOpen = true;

            wpHeader.DataContext = _viewModel._headerData;
            dgBody.ItemsSource = _viewModel._bodyDataSource;
            dgFooter.ItemsSource = _viewModel._footerDataSource;

            // Numbers each row header as it loads; see dgBody_LoadingRow.
            dgBody.LoadingRow += dgBody_LoadingRow;

            AssignComboBoxesItemsSource();

            wpVoucherDisplay.DataContext = _viewModel._headerData;

            // Combines the last voucher series and number from the menu data into one display
            // string. For example, a series and number of 12 become one text value for the voucher
            // display panel.
            _viewModel._headerData.LastVNo = vsnd.GetVoucherSeriesNoWithCharacter(_fmData.LastVoucherSeries, _fmData.LastVoucherNo);
            _branchListBasedonZone = new List<CommonMstData>();
            _productListBasedonCategory = new List<CommonMstData>();

            SetMstTypeIdsToCustomComboBoxForMasterWindowOpen();

            _viewModel._headerData.Currency = ch.GetCompanyCurrency();

            // These handlers are attached only after the default Currency assignment above, so
            // that assignment happens before any exchange-rate handler is subscribed.
            comboTransCurrency.SelectionChanged += comboCurrency_SelectionChanged;
            comboExchangeRateType.SelectionChanged += comboExchangeRateType_SelectionChanged;
            dpDate.SelectedDateChanged += dpDate_SelectedDateChanged;
            txtExchangeRate.LostFocus += txtExchangeRate_LostFocus;


            this.Loaded += PurchaseOrdersHelperUC_Loaded;
        }

        private void AssignComboBoxesItemsSource()
        {
            // BranchList is filled with at most the top 50 masters of the Pending/BT type. The
            // zone combo itself is bound to BranchZoneList.
            _viewModel.BranchList = lh.GetTop50MastersFromDataBase(MstTypeId.Pending, MasterType.BT);
            comboZone.ItemsSource = _viewModel.BranchZoneList;

            comboTransCurrency.ItemsSource = _viewModel.CurrencyList;
            comboExchangeRateType.ItemsSource = _viewModel.ExchangeRateTypeList;
            comboTaxClass.ItemsSource = _viewModel.TaxClassList;
            comboPriceList.ItemsSource = _viewModel.PriceListList;


            comboProductCategory.ItemsSource = _viewModel.ProductCategoryList;

            // Attached after ItemsSource is set, so assigning the items above happens before this
            // handler is subscribed.
            comboProductCategory.SelectionChanged += comboProductCategory_SelectionChanged;
        }
        private void SetMstTypeIdsToCustomComboBoxForMasterWindowOpen()
        {
            //Need To Assign TypeId to CustomComboBox For Master Window Open
            comboZone.TypeId = Convert.ToInt32(MstTypeId.BranchZone);
            comboProductCategory.TypeId = Convert.ToInt32(MstTypeId.ProductCategory);
            comboTransCurrency.TypeId = Convert.ToInt32(MstTypeId.CurrencyList);
            comboExchangeRateType.TypeId = Convert.ToInt32(MstTypeId.ExchangeRateType);
            comboTaxClass.TypeId = Convert.ToInt32(MstTypeId.TaxClass);
            comboPriceList.TypeId = Convert.ToInt32(MstTypeId.PriceList);
        }



        /// <summary>
        /// Returns 1 without further work. ManuVoucherProcess treats a 0 from here as failure and
        /// resets its manual voucher state.
        /// </summary>
        public int SaveTransaction()
        {
            int actionStatus = 1;

            return actionStatus;
        }
        public void RefreshTransaction()
        {
            ch.NewMenuCallingWhenRefreshTransaction(_fmData);
        }

        public int ManualVoucherTransaction()
        {
            return ManualVoucherTransactionProcess();
        }

        /// <summary>
        /// Saves one purchase order per distinct branch and vendor pair found in the body rows.
        /// Example: rows (B1,V1), (B1,V2), (B2,V1) and (B2, vendor Id 0) give three saves; the
        /// vendor-Id-0 row is skipped. Returns 1 only if every save returned a positive number. It
        /// returns 0 if any save failed or if no row had a vendor Id above 0, because actionStatus
        /// starts at 0.
        /// </summary>
        public int SaveMechanismForPurchaseOrdersThroughHelper()
        {
            int actionStatus = 0;
            bool res = false;
            bool anyFailed = false;

            List<CommonMstData> branchDataSourceInBody = _viewModel._bodyDataSource.Select(x => x.Branch).Distinct().ToList();

            List<CommonMstData> venDataSourceList = new List<CommonMstData>();

            foreach (CommonMstData branchData in branchDataSourceInBody)
            {
                // Every body row must have a non-null Branch and Vendor, since both Ids are read
                // here without checks.
                venDataSourceList = _viewModel._bodyDataSource.Where(x => x.Branch.Id.Equals(branchData.Id) && x.Vendor.Id > 0).Select(x => x.Vendor).Distinct().ToList();
                if (venDataSourceList != null && venDataSourceList.Count > 0)
                {
                    foreach (CommonMstData vendorData in venDataSourceList)
                    {
                        res = false;
                        //Get Pending Id
                        _viewModel._pendingId = ch.GetPendingIdForARequiredBranchAndUserId(branchData.Id);

                        _viewModel._transId = ch.GetTransIdForARequiredBranchAndUserId(branchData.Id) + 1;

                        //Get XElement
                        XElement allDataXele = GetXElementForSave(branchData, vendorData);

                        // Sends the whole Trans XML to sp_purchaseorders as a Save. The reply is
                        // expected to be the new voucher number as text.
                        string resultFromDB = dch.GetResultFromDataBase(SPName.sp_purchaseorders.ToString(), allDataXele, TransType.Save.ToString());

                        // Writes straight into the `voucherNo` field; a reply that is not a number
                        // leaves it at 0. The next pair's GetXElementForSave runs before this
                        // line, so it builds its voucher element with the number parsed from the
                        // previous save.
                        res = Int32.TryParse(resultFromDB, out voucherNo);

                        // actionStatus is 1 only when every order returns a positive voucher
                        // number. Any failed order sets it to 0 for good.
                        if (res && voucherNo > 0)
                        {
                            if (!anyFailed) actionStatus = 1;
                        }
                        else
                        {
                            anyFailed = true;
                            actionStatus = 0;
                        }
                    }
                }
            }


            return actionStatus;
        }

        /// <summary>
        /// Builds the Trans root with five children in a fixed order: voucher, header, products,
        /// pending and pending setoff. Every section except the voucher is limited to the given
        /// branch and vendor by the view model methods.
        /// </summary>
        private XElement GetXElementForSave(CommonMstData distinctBranch, CommonMstData distinctVendor)
        {
            // The voucher series depends on the header date, the branch and executive series text
            // and the ManualVoucher flag. The previous `_voucherSeries` is passed in as the last
            // argument.
            XElement allDataXele = new XElement("Trans");

            //after deleting the data should get the last used voucherNumber

            _voucherSeries = new VoucherHelper().GetAdvancedVoucherSeries(_fmData.MenuItemId, _viewModel._headerData.Date, _viewModel._headerData.Branch.VoucherSeriesText, string.Empty,
                                                                           _viewModel._headerData.Executive.VoucherSeriesText, string.Empty, string.Empty,
                                                                           string.Empty, _viewModel._headerData.ManualVoucher, _voucherSeries);

            // Uses the current `voucherNo` and `editMode` fields and the view model's `_transId`,
            // which the save loop set just before this call.
            XElement voucherXele = ch.GetAdvancedVoucherDataXElement(_fmData.MenuItemId, _voucherSeries, voucherNo, 0, editMode,
                                                                                        _viewModel._transId, _viewModel._headerData.ManualVoucher);

            XElement headerXele = _viewModel.GetHeaderDataXElementForPOH(distinctBranch,distinctVendor);

            // Qty is copied from POQty on every body row, not only this pair's rows, before
            // SetTaxRates. The tax calculation therefore works on the order quantity.
            foreach (PurchaseVouchersBodyData data in _viewModel._bodyDataSource)
            {
                //for TaxCalculation Get Qty
                data.Qty = data.POQty;
                data.SetTaxRates();
            }

            XElement productsDataXele = _viewModel.GetProductsDataXElementRowWiseForPOH(distinctBranch, distinctVendor);

            XElement pendingXele = _viewModel.GetPendingDataXElementForPOH(PendingType.PurchaseOrder, distinctBranch, distinctVendor);

            XElement pendingSetoffXele = _viewModel.GetPendingSetoffDataXElementForPOH(distinctVendor);

            allDataXele.Add(voucherXele, headerXele, productsDataXele, pendingXele, pendingSetoffXele);

            return allDataXele;
        }
        /// <summary>
        /// In edit mode the screen is refreshed first, then the manual voucher step runs. The
        /// method returns 1 whatever that step does.
        /// </summary>
        private int ManualVoucherTransactionProcess()
        {
            if (editMode)
            {
                RefreshTransaction();
                //then become new mode
            }

            ManuVoucherProcess();

            return 1;
        }
        /// <summary>
        /// The series is computed with the manual flag 0 and an empty previous series. The dialog
        /// from `ch` then returns the user's chosen series and number.
        /// </summary>
        private void ManuVoucherProcess()
        {
            _voucherSeries = new VoucherHelper().GetAdvancedVoucherSeries(_fmData.MenuItemId, _viewModel._headerData.Date, _viewModel._headerData.Branch.VoucherSeriesText, string.Empty,
                                                                     _viewModel._headerData.Executive.VoucherSeriesText, string.Empty, string.Empty,
                                                                     string.Empty, 0, string.Empty);

            ManualVoucherNoData mvndata = ch.ManualVoucherProcess(_fmData, _voucherSeries, _viewModel._headerData.VoucherNo);

            // State changes only when Save or Print was clicked. ManualVoucher becomes 1 only when
            // the chosen number is above 0.
            if (mvndata.saveClicked || mvndata.printClicked)
            {
                _viewModel._headerData.VoucherNo = mvndata.VoucherNo;
                voucherNo = _viewModel._headerData.VoucherNo;
                _voucherSeries = mvndata.VoucherSeries;
                _viewModel._headerData.VoucherSeries = mvndata.VoucherSeries;

                if (voucherNo > 0)
                {
                    _viewModel._headerData.ManualVoucher = 1;

                    if (mvndata.saveClicked)
                    {
                        //Save Data with ManualVoucher Data

                        int actionStatus = 0;

                        actionStatus = SaveTransaction();

                        // A 0 status undoes the manual voucher setup by clearing the flag and the
                        // number and leaving edit mode.
                        if (actionStatus == 0)
                        {
                            _viewModel._headerData.ManualVoucher = 0;
                            voucherNo = 0;
                            editMode = false;
                        }
                    }
                    else if (mvndata.printClicked)//print only
                    {
                    }
                }
            }
        }


        /// <summary>
        /// A cleared or zero exchange rate is replaced by 1 when the box loses focus, so amounts
        /// are never multiplied by 0.
        /// </summary>
        private void txtExchangeRate_LostFocus(object sender, RoutedEventArgs e)
        {
            if (_viewModel._headerData.ExchangeRate == 0)
            {
                _viewModel._headerData.ExchangeRate = 1;
            }
        }

        private void dpDate_SelectedDateChanged(object sender, SelectionChangedEventArgs e)
        {
            GetExchangeRateProcess();
        }

        /// <summary>
        /// Clears the body, then makes one database call per branch and product pair. For example,
        /// 3 branches and 4 products give 12 calls to sp_ListOfPendingPRQ. Each non-empty reply is
        /// parsed and appended by BodyFilling, and the Generate Orders button is shown after the
        /// first reply. If either list is empty, nothing runs and the body is left as it was.
        /// </summary>
        private void btnProcess_Click(object sender, RoutedEventArgs e)
        {
            if (_branchListBasedonZone != null && _branchListBasedonZone.Count > 0)
            {
                if (_productListBasedonCategory != null && _productListBasedonCategory.Count > 0)
                {
                    _viewModel._bodyDataSource.Clear();

                    foreach (CommonMstData branch in _branchListBasedonZone)
                    {
                        foreach (CommonMstData product in _productListBasedonCategory)
                        {
                            // The request carries the header date as yyyyMMdd text, the branch and
                            // product ids, the ListOfPendingPRQ menu id, and the
                            // PurchaseRequisition pending type as PRQPendingId.
                            XElement AllDataXele = new XElement("Detail",
                                new XElement("DetailData",
                                    new XAttribute("Date", _viewModel._headerData.DateAsyyyyMMdd),
                                    new XAttribute("BranchId", branch.Id),
                                    new XAttribute("ProductId", product.Id),
                                    new XAttribute("MenuItemId", Convert.ToInt32(MenuItemId.ListOfPendingPRQ)),
                                    new XAttribute("PRQPendingId", Convert.ToInt32(PendingType.PurchaseRequisition))

                                    ));

                            string resultFromDB = dch.GetResultFromDataBase(SPName.sp_ListOfPendingPRQ.ToString(), AllDataXele, TransType.Load.ToString());

                            if (!string.IsNullOrEmpty(resultFromDB))
                            {
                                XElement xele = XElement.Parse(resultFromDB);

                                BodyFilling(xele, branch,product);
                                btnGenerateOrders.Visibility = Visibility.Visible;
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Builds, from XML tables read through `tvH`, the same Product/ProductData/PendingPRQ plus
        /// Vendor layout that BodyFilling reads. It returns it as a string. If there are no pending
        /// requisitions, or the Header or Voucher table is missing or empty, the result is just an
        /// empty Product element.
        /// </summary>
        private string GetProcessForFileSystem(long branchId, long productId)
        {
            XElement xele = new XElement("Product");
            XElement venXele = new XElement("Vendor");
            XElement pendingXele = new XElement("PendingPRQ");

            decimal balance = 0;

            XElement pendingXML = tvH.GetXElementDataByGivenTableName("Pending.xml");  
            // Keeps only purchase requisition pending rows for the given branch and product; each
            // attribute is converted before comparing.
            var queryPend = pendingXML.Elements().Where(x => Convert.ToInt32(x.Attribute("PendingTypeId").Value).Equals(Convert.ToInt32(PendingType.PurchaseRequisition))
                                                  &&  Convert.ToInt64(x.Attribute("PendingBranchId").Value).Equals(branchId)
                                                  &&  Convert.ToInt64(x.Attribute("PendingItemId").Value).Equals(productId));

            List<XElement> pendingElements = queryPend.ToList();

            XElement voucherXML = tvH.GetXElementDataByGivenTableName("Voucher.xml");

            XElement headerXML = tvH.GetXElementDataByGivenTableName("Header.xml");
            XElement prefferedVendorXML = tvH.GetXElementDataByGivenTableName("PrefferedVendor.xml");

            if (pendingElements != null && pendingElements.Count > 0)
            {
                if (headerXML != null && headerXML.HasElements)
                {
                    if (voucherXML != null && voucherXML.HasElements)
                    {
                        //select the  pendingelements having same pendingId's with pending setoff
                        XElement pendingStXML = tvH.GetXElementDataByGivenTableName("PendingSetoff.xml");

                        List<XElement> pendingElements1 = new List<XElement>();

                        // A requisition is kept only if it has at least one setoff row and a
                        // positive balance. Example: value 10 with setoffs 3 and 2 gives balance
                        // 5, so it is kept. Value 10 with setoffs totalling 10 gives 0, so it is
                        // dropped. A requisition with no setoff row is not kept by this loop.
                        foreach (XElement xele1 in pendingElements)
                        {
                            List<XElement> pendingStElements = pendingStXML.Elements().Where(x => Convert.ToInt64(x.Attribute("PendingId").Value).Equals(Convert.ToInt64(xele1.Attribute("PendingId").Value))).ToList();

                            if (pendingStElements != null && pendingStElements.Count > 0)
                            {
                                balance = Convert.ToDecimal(xele1.Attribute("PendingValue").Value) - pendingStElements.Sum(x => Convert.ToDecimal(x.Attribute("PendingSetoffValue").Value));

                                if (balance > 0)
                                {
                                    pendingElements1.Add(xele1);
                                }
                            }
                        }

                        // If the loop kept nothing, every matching requisition is used instead.
                        if (pendingElements1.Count == 0) { pendingElements1.AddRange(pendingElements); }

                        if (pendingElements1 != null && pendingElements1.Count > 0)
                        {
                            foreach (XElement xele1 in pendingElements1)
                            {
                                decimal qty = 0;
                                string requisitionNo = string.Empty;
                                long pendingId = 0;
                                // The due date defaults to the current time when no header row
                                // shares the requisition's TransId.
                                DateTime date = DateTime.Now;

                                // Remaining quantity is PendingValue minus all its setoff values.
                                // With no setoff rows the sum is 0, so the full value is used.
                                qty = Convert.ToDecimal(xele1.Attribute("PendingValue").Value) - pendingStXML.Elements().Where(x => Convert.ToInt64(x.Attribute("PendingId").Value).Equals(Convert.ToInt64(xele1.Attribute("PendingId").Value))).ToList().Sum(x => Convert.ToDecimal(x.Attribute("PendingSetoffValue").Value));

                                List<XElement> vouchers = voucherXML.Elements().Where(x => Convert.ToInt64(x.Attribute("TransId").Value).Equals(Convert.ToInt64(xele1.Attribute("TransId").Value))).ToList();                                               
                                if (vouchers != null && vouchers.Count > 0)
                                {
                                    // The requisition number is formatted from the VS and VN
                                    // attributes of the first voucher row that has the same
                                    // TransId.
                                    string vsWithCharacter = vsnd.GetVoucherSeriesNoWithCharacter(vouchers[0].Attribute("VS").Value, Convert.ToInt32(vouchers[0].Attribute("VN").Value));
                                    requisitionNo = vsWithCharacter;
                                }

                                List<XElement> headers = headerXML.Elements().Where(x => Convert.ToInt64(x.Attribute("TransId").Value).Equals(Convert.ToInt64(xele1.Attribute("TransId").Value))).ToList();

                                if (headers != null && headers.Count > 0)
                                {
                                    date = Convert.ToDateTime(headers[0].Attribute("DueDate").Value);
                                }

                                pendingId = Convert.ToInt64(xele1.Attribute("PendingId").Value);

                                pendingXele.Add(new XElement("PendingPRQQty",
                                                new XAttribute("PRQQty", qty),
                                                new XAttribute("ReqNo", requisitionNo),
                                                new XAttribute("PendingId", pendingId),
                                                new XAttribute("DueDate", date)
                                                ));
                            }
                        }

                        List<XElement> venList = new List<XElement>();

                        if (prefferedVendorXML != null && prefferedVendorXML.HasElements)
                        {
                            // Preferred vendor rows for this branch and product are copied whole
                            // under the Vendor element. BodyFilling later reads their TransId,
                            // VendorId, LeadDays and DueDate.
                            venList = prefferedVendorXML.Elements().Where(x => Convert.ToInt64(x.Attribute("BranchId").Value).Equals(branchId) && Convert.ToInt64(x.Attribute("ProductId").Value).Equals(productId)).Distinct().ToList();

                            if (venList != null && venList.Count > 0)
                            {
                                venXele.Add(venList);
                            }
                        }

                        XElement productXele = new XElement("ProductData");
                        productXele.Add(pendingXele, venXele);
                        xele.Add(productXele);
                    }
                }
            }

            string value = xele.ToString();

            return value;
        }

        /// <summary>
        /// Expects a root whose children each contain a PendingPRQ-style list and a Vendor element.
        /// One body row is added per PendingPRQQty grandchild. All rows from one reply get the same
        /// vendor choices, taken from the Vendor entries that carry the highest TransId.
        /// </summary>
        public void BodyFilling(XElement xele, CommonMstData branchData, CommonMstData productData)
        {
            List<CommonMstData> vendorList = new List<CommonMstData>();
            string requisitionNo = string.Empty;
            List<XElement> moreXeles = xele.Elements().ToList();

            foreach (XElement outsideXele in moreXeles.Elements().Elements())
            {
                // A data object is created for every grandchild, but only those named
                // PendingPRQQty are filled and added.
                PurchaseVouchersBodyData data = new PurchaseVouchersBodyData(_viewModel);

                if (outsideXele.Name.ToString().Equals("PendingPRQQty"))
                {
                    vendorList = new List<CommonMstData>();

                    data.Branch = branchData;
                    data.Product = productData;
                    data.RequisitionNo = outsideXele.Attribute("ReqNo").Value;
                    data.PendingPRQty = Convert.ToDecimal(outsideXele.Attribute("PRQQty").Value);
                    data.PendingId = Convert.ToInt64(outsideXele.Attribute("PendingId").Value);
                    // The order quantity starts equal to the pending requisition quantity, so
                    // generating without edits orders the full balance.
                    data.POQty = Convert.ToDecimal(outsideXele.Attribute("PRQQty").Value);

                    List<XElement> venNodes = moreXeles.Elements("Vendor").ToList();

                    if (venNodes != null && venNodes.Count > 0)
                    {
                        List<XElement> maxTransIdVenNodes =  GetMaxTransIdList(venNodes);

                        if (maxTransIdVenNodes != null && maxTransIdVenNodes.Count > 0)
                        {
                            foreach (XElement xele1 in maxTransIdVenNodes)
                            {  
                                PurchaseVouchersHeaderData headerData = new PurchaseVouchersHeaderData(_viewModel);  
                                headerData.Party = lh.GetMasterDataFromDataBaseUsingMstId(xele1.Attribute("VendorId").Value);
                                headerData.LeadTime = Convert.ToInt32(xele1.Attribute("LeadDays").Value);
                                headerData.DueDate = Convert.ToDateTime(xele1.Attribute("DueDate").Value);

                                vendorList.Add(headerData.Party);

                                data._vendorDataSource.Add(headerData);
                            }
                        }
                    }

                    data.VendorList.AddRange(vendorList);

                    if (vendorList != null && vendorList.Count > 0)
                    {
                        if (data._vendorDataSource != null && data._vendorDataSource.Count > 0)
                        {
                            data.Vendor = data.VendorList[0];
                            // The default vendor is the first candidate. Its due date comes from
                            // the vendor entry with the same party Id, so that entry must exist
                            // for the [0] index to succeed.
                            data.DueDate = Convert.ToDateTime(data._vendorDataSource.Where(x => Convert.ToInt64(x.Party.Id).Equals(data.Vendor.Id)).ToList()[0].DueDate);
                        }
                    }

                    _viewModel._bodyDataSource.Add(data);
                }
            }
        }

        /// <summary>
        /// Looks only at the first Vendor node and returns those of its children whose TransId
        /// equals the highest one. Example: TransIds 5, 7 and 7 return the two children with 7. An
        /// empty or childless input returns an empty list.
        /// </summary>
        private List<XElement> GetMaxTransIdList(List<XElement> vendorXeleList)
        {
            List<XElement> venList = new List<XElement>();

            long transId = 0;

            if (vendorXeleList != null && vendorXeleList.Count > 0)
            {
                if (vendorXeleList[0] != null && vendorXeleList[0].HasElements)
                {
                        List<long> transIdList =  vendorXeleList[0].Elements().Select(x => Convert.ToInt64(x.Attribute("TransId").Value)).Distinct().ToList();

                        if (transIdList != null && transIdList.Count > 0)
                        {
                            transId = transIdList.Max();
                            venList = vendorXeleList[0].Elements().Where(x => Convert.ToInt64(x.Attribute("TransId").Value).Equals(transId)).ToList();
                        }
                }
            }
            return venList;
        }

        /// <summary>
        /// Runs only when the body has rows. After the save, whether it succeeded or failed, the
        /// body is cleared and the button is hidden, so a new Process run is needed to try again.
        /// </summary>
        private void btnGenerateOrders_Click(object sender, RoutedEventArgs e)
        {
            int actionStatus = 0;

            if (_viewModel._bodyDataSource != null && _viewModel._bodyDataSource.Count > 0)
            {
                actionStatus = SaveMechanismForPurchaseOrdersThroughHelper();

                if (actionStatus == 1)
                {
                    msh.MessageBox(MessageType.Information, "Purchase Orders Generated Successfully.");
                }
                else
                {
                    msh.MessageBox(MessageType.Error, "Please check the entered values.");
                }

                _viewModel._bodyDataSource.Clear();

                btnGenerateOrders.Visibility = Visibility.Collapsed;
            }
        }

        private void btnRefresh_Click(object sender, RoutedEventArgs e)
        {
            ch.NewMenuCallingWhenRefreshTransaction(_fmData);
        }

        private void dpDate_LostFocus(object sender, RoutedEventArgs e)
        {

        }

        private void comboExchangeRateType_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            GetExchangeRateProcess();
        }

        private void comboCurrency_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            GetExchangeRateProcess();
        }
        /// <summary>
        /// The rate is fetched for the header date only when both the rate type and the currency
        /// are set with Ids above 0; in every other case it is set to 1. Each branch then re-raises
        /// Rate on rows that have a product Id above 0 and a Rate above 0. This lets values derived
        /// from the rate refresh, and the footer is recalculated once for each such row.
        /// </summary>
        private void GetExchangeRateProcess()
        {
            if (_viewModel._headerData.ExchangeRateType != null)
            {
                if (_viewModel._headerData.ExchangeRateType.Id > 0)
                {
                    if (_viewModel._headerData.Currency != null)
                    {
                        if (_viewModel._headerData.Currency.Id > 0)
                        {
                            _viewModel._headerData.ExchangeRate = ch.GetExchangeRate(_viewModel._headerData.Currency.Id, _viewModel._headerData.ExchangeRateType.Id, _viewModel._headerData.Date);

                            if (_viewModel._bodyDataSource != null)
                            {
                                foreach (PurchaseVouchersBodyData localBodyData in _viewModel._bodyDataSource)
                                {
                                    if (localBodyData.Product.Id > 0)
                                    {
                                        if (localBodyData.Rate > 0)
                                        {
                                            localBodyData.FirePropertyChanged("Rate");
                                            _viewModel.UpdateFooterData();
                                        }
                                    }
                                }

                            }
                        }
                        else
                        {
                            _viewModel._headerData.ExchangeRate = 1;

                            if (_viewModel._bodyDataSource != null)
                            {
                                foreach (PurchaseVouchersBodyData localBodyData in _viewModel._bodyDataSource)
                                {
                                    if (localBodyData.Product.Id > 0)
                                    {
                                        if (localBodyData.Rate > 0)
                                        {
                                            localBodyData.FirePropertyChanged("Rate");
                                            _viewModel.UpdateFooterData();
                                        }
                                    }
                                }

                            }
                        }
                    }
                    else
                    {
                        _viewModel._headerData.ExchangeRate = 1;

                        if (_viewModel._bodyDataSource != null)
                        {
                            foreach (PurchaseVouchersBodyData localBodyData in _viewModel._bodyDataSource)
                            {
                                if (localBodyData.Product.Id > 0)
                                {
                                    if (localBodyData.Rate > 0)
                                    {
                                        localBodyData.FirePropertyChanged("Rate");
                                        _viewModel.UpdateFooterData();
                                    }
                                }
                            }

                        }
                    }
                }
                else
                {
                    _viewModel._headerData.ExchangeRate = 1;

                    if (_viewModel._bodyDataSource != null)
                    {
                        foreach (PurchaseVouchersBodyData localBodyData in _viewModel._bodyDataSource)
                        {
                            if (localBodyData.Product.Id > 0)
                            {
                                if (localBodyData.Rate > 0)
                                {
                                    localBodyData.FirePropertyChanged("Rate");
                                    _viewModel.UpdateFooterData();
                                }
                            }
                        }

                    }
                }

            }
            else
            {
                _viewModel._headerData.ExchangeRate = 1;

                if (_viewModel._bodyDataSource != null)
                {
                    foreach (PurchaseVouchersBodyData localBodyData in _viewModel._bodyDataSource)
                    {
                        if (localBodyData.Product.Id > 0)
                        {
                            if (localBodyData.Rate > 0)
                            {
                                localBodyData.FirePropertyChanged("Rate");
                                _viewModel.UpdateFooterData();
                            }
                        }
                    }

                }
            }
        }

        /// <summary>
        /// Loads the attributes of every product in ProductList, one lookup each. It keeps those
        /// whose category Id equals the header's ProCategory Id, which must therefore be set.
        /// </summary>
        private void comboProductCategory_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            _productListBasedonCategory.Clear();

            foreach (CommonMstData cmn in _viewModel.ProductList)
            {
                ItemAttributesData iad = new MasterPropertiesHelper().GetMstAttributesDataByGivenId(cmn.Id);

                if (iad.Category.Id == _viewModel._headerData.ProCategory.Id)
                {
                    _productListBasedonCategory.Add(cmn);
                }
            }
        }

        #region BodyDataGrid

        /// <summary>
        /// Row headers are 1-based, so the row at index 0 shows "1". The grid is put back into edit
        /// mode as each row loads.
        /// </summary>
        private void dgBody_LoadingRow(object sender, System.Windows.Controls.DataGridRowEventArgs e)
        {
            e.Row.Header = (e.Row.GetIndex() + 1).ToString();
            dgBody.BeginEdit();
        }

        private void dgBody_RowEditEnding(object sender, DataGridRowEditEndingEventArgs e)
        {
            //The e.Row.DataContext might be null when you call Refresh

            //When adding new row
            dgBodyRowEditEndingProcess(sender as DataGrid, e);

            //When Clicking F12
            object dgSender = sender as DataGrid;

            if (dgSender != null)
            {
                switch (currentDisplayIndex)
                {
                    // FocusIsInProductColumn:

                    case 0:

                        break;
                }
            }
        }

        /// <summary>
        /// The footer is recalculated every time a row edit ends. A new row is appended only when
        /// CanAddNewRow allows it, and focus then moves to that row's first cell.
        /// </summary>
        private void dgBodyRowEditEndingProcess(DataGrid dg, DataGridRowEditEndingEventArgs e)
        {
            PurchaseVouchersBodyData bodyData = e.Row.DataContext as PurchaseVouchersBodyData;
            _viewModel.UpdateFooterData();

            if (CanAddNewRow())
            {
                _viewModel.AddNewRowToTheDataGridWithHeaderMstValues();
                DataGridHelper.DataGridRowEditEnding_SettingFocusToTheFirstCellOfTheNewRow(dg, e);
            }
        }

        /// <summary>
        /// Returns false as soon as any row has no product (Id below 1) or a zero Qty. An empty
        /// body returns true. Example: rows with quantities 5 and 0 block a new row.
        /// </summary>
        private bool CanAddNewRow()
        {
            foreach (PurchaseVouchersBodyData localBodyData in _viewModel._bodyDataSource)
            {
                if (localBodyData.Product.Id < 1 || localBodyData.Qty == 0)
                {
                    return false;
                }
            }

            return true;
        }

        #region MenuClick
        private void miDelete_Click(object sender, RoutedEventArgs e)
        {
        }
        private void miInsertRow_Click(object sender, RoutedEventArgs e)
        {
        }


        #endregion MenuClick

        #region Combo

        private void comboProduct_Loaded(object sender, RoutedEventArgs e)
        {
            ComboBox cmb = sender as ComboBox;

            if (cmb != null)
            {
                // Focusing and list loading happen only after construction and while no master
                // window is open through ProductComboBox. The top 50 products are fetched only for
                // a row with product Id 0.
                if (constructorOpen && !ProductComboBox.accoountWindowOpened)
                {
                    cmb.Focus();

                    PurchaseVouchersBodyData dataContext = cmb.DataContext as PurchaseVouchersBodyData;

                    List<CommonMstData> bdlist = new List<CommonMstData>();
                    if (dataContext.Product.Id == 0) { bdlist = lh.GetTop50MastersFromDataBase(MstTypeId.Product, MasterType.P); }

                    ch.GetMastersListInMasterLoadedEventForAllTypes(cmb, dataContext.Product, _viewModel.ProductList, bdlist);
                }

                // Subscribed on every Loaded event, outside the guard above.
                cmb.KeyUp += comboProduct_KeyUp;
            }
        }

        private void comboProduct_PreviewTextInput(object sender, TextCompositionEventArgs e)
        {
            // Search typing is passed to `ch` together with the product list and master type P.
            ch.MasterComboBoxPreviewTextInputNew(MstTypeId.Product, sender as ComboBox, e, _viewModel.ProductList, MasterType.P, 0);
        }

        private void comboProduct_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.Key == Key.LeftCtrl || e.Key == Key.RightCtrl)
            {
            }

            int tIndex = (sender as ComboBox).TabIndex;
        }

        private void comboProduct_KeyUp(object sender, KeyEventArgs e)
        {
        }

        /// <summary>
        /// Acts only when the combo has a TypeId above 0. The menu list must contain an item with
        /// that MenuItemId, or the [0] index fails. The matching screen is opened in the main
        /// panel, the minimize container is disabled, and the TypeId is stored in the static
        /// ProductComboBox.typeIdOfComboBox.
        /// </summary>
        private void AccountsMasterWindowOpen(ProductComboBox customCombo)
        {
            if (customCombo.TypeId > 0)
            {
                //To Get The MenuItemData for MenuItemId
                LandevelMenuItemData fmd = LoginUserSession._LandevelMenuItemDataList.Where(x => x.MenuItemId.Equals(customCombo.TypeId)).ToList()[0];

                MainWindowPanelHelper mwph = new MainWindowPanelHelper();

                MainWindowPanel main = mwph.GetMainWindow();

                if (main != null)
                {
                    mwph.AssignScreenToContentPanel(main, fmd.MenuItemId);

                    main.MinimizeContainer.IsEnabled = false;
                    ProductComboBox.typeIdOfComboBox = customCombo.TypeId;
                }
            }
        }
        #endregion Combo

        private void DataGridRNo_MouseLeftButtonUp(object sender, MouseButtonEventArgs e)
        {
        }

        #region PreferredVendor

        private void comboPreferredVendor_Loaded(object sender, RoutedEventArgs e)
        {
            (sender as ComboBox).Focus();

            ComboBox cmb = sender as ComboBox;

            // The row comes from the grid's current cell, not from the combo's own DataContext.
            PurchaseVouchersBodyData dataContext = dgBody.CurrentCell.Item as PurchaseVouchersBodyData;

            // Offers the row's own vendor candidates when there are any; otherwise it offers the
            // whole party list.
            if (dataContext.VendorList != null && dataContext.VendorList.Count > 0)
            {
                cmb.ItemsSource = dataContext.VendorList;
            }
            else
            {
                cmb.ItemsSource = _viewModel.PartyList;
            }
        }
        /// <summary>
        /// On any vendor change, every row that has vendor entries gets the DueDate of the entry
        /// whose party Id equals its Vendor Id. Each such row needs a matching entry for the [0]
        /// index.
        /// </summary>
        private void comboPreferredVendor_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            foreach (PurchaseVouchersBodyData data in _viewModel._bodyDataSource)
            {
                if (data._vendorDataSource != null && data._vendorDataSource.Count > 0)
                {
                    data.DueDate = Convert.ToDateTime(data._vendorDataSource.Where(x => Convert.ToInt64(x.Party.Id).Equals(data.Vendor.Id)).ToList()[0].DueDate);
                }
            }
        }
        #endregion PreferredVendor

        #region DueDate
        private void dpDueDate_Loaded(object sender, RoutedEventArgs e)
        {
            (sender as TransDatePicker).Focus();
        }

       

        #endregion DueDate
        #endregion BodyDataGrid

    }
}
