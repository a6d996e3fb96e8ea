/*
 * Holds the state of a jewellery stock-transfer screen and converts it to and from the XML
 * elements used to save and reload a voucher. The state has three parts. A header holds the source
 * and destination branch, location and bin. A grid of body rows always ends with one blank entry
 * row. A single summary row holds the column totals. Validation methods check the header, the
 * bins, the rows and stock balances before saving. The Get...XElement builders then write rows 1
 * to Count-1 with matching RNo values across Products, StoneDetails, StockLedger, StockValuation
 * and MultiCurrency. The filling methods read a saved voucher back in document order, and barcode
 * scans or product picks either fill the blank row or add to a matching row.
 */
using PrivoLia.TransactionsModel;
using BrivaVio;
using TalleTor.Constants;
using TalleTor.DataModel;
using TalleTor.LandevelEnums;
using TalleTor.Helpers;
using RalbeFen.Jewellery;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.IO;
using System.Linq;
using System.Windows;
using System.Xml.Linq;
using MessageType = BrivaVio.MessageType;

namespace PrivoLia.JewelleryModel
{
    /// <summary>
    /// Each header and body data object gets this instance in its constructor, so those objects can
    /// reach back to the lists and header selections held here.
    /// </summary>
    public class JewelleryStockTransfersViewModel
    {
        #region Properties

        MasterPropertiesHelper _mph;

        /// <summary>
        /// Shared header selections. Every builder reads its Id values, so the selections read by a
        /// builder must be set before that builder is called.
        /// </summary>
        public JewelleryStockTransfersHeaderData _headerData;

        /// <summary>
        /// The first blank entry row, created once in the constructor. After the grid is cleared,
        /// the collection no longer holds it.
        /// </summary>
        JewelleryStockTransfersBodyData _bodyData;
        /// <summary>
        /// Grid rows, in display order. The builders and validators rely on the last row always
        /// being the empty entry row: every path that fills or clears the grid ends by adding a new
        /// blank row through DependencyDataBindingProcess.
        /// </summary>
        public ObservableCollection<JewelleryStockTransfersBodyData> _bodyDataSource;


        public JewelleryStockTransferSummaryData _summaryData;
        /// <summary>
        /// Holds exactly one summary object so the footer can bind to a collection.
        /// UpdateFooterData overwrites that object's totals in place.
        /// </summary>
        public ObservableCollection<JewelleryStockTransferSummaryData> _summaryDataSource;

        public DocumentAttachment _documentAttachmentsData;

        /// <summary>
        /// Combo box sources. The header filling methods look up saved ids against several of them,
        /// so a list must already contain an id for that lookup to find it.
        /// </summary>
        public List<CommonMstData> BranchList, ToBranchList, LocationList, ToLocationList, PriceListList, VoucherTypeList, ExecutiveList, UnitList, SizeList, ColorList, StorageBinList, ToStorageBinList, CostCentresList, WSProductList;
        public List<CommonMstData> PartyList = new List<CommonMstData>();
        public List<CommonMstData> AgentList = new List<CommonMstData>();
        public List<CommonMstData> TransporterList = new List<CommonMstData>();
        public List<CommonMstData> ProductList = new List<CommonMstData>();
        public List<CommonMstData> CurrencyList = new List<CommonMstData>();
        public List<CommonMstData> ExchangeRateTypeList = new List<CommonMstData>();
        public List<MstType> ProductGroupList = new List<MstType>();

        /// <summary>
        /// Written as MenuItemId into every element the builders produce, so all parts of one save
        /// carry the same value.
        /// </summary>
        int _menuItemId = 0;
        /// <summary>
        /// Zero while a voucher is new. HeaderFillingValues and HeaderFillingValuesForToLocation
        /// set it from the saved XML in edit mode and reset it to 0 otherwise.
        /// </summary>
        public long _transId = 0;

        TrailVersionHelper tvh;
        DataConnHelper dch;
        ListHelper lh;
        public List<JewelleryStockTransfersBodyData> beforeEditingList;
        /// <summary>
        /// Its ValidationForAllBarcodeTypes result decides whether a product's IsSerialNoProduct
        /// value counts as a barcoded product in the scan, negative-stock and barcode builders.
        /// </summary>
        public BarcodesValidationHelper bvh;
        #endregion

        #region Constructor

        public JewelleryStockTransfersViewModel(int menuItemId)
        {
            // Stored first so that any element built afterwards carries this menu id.
            _menuItemId = menuItemId;

            _mph = new MasterPropertiesHelper();
            lh = new ListHelper();
            tvh = new TrailVersionHelper();
            bvh = new BarcodesValidationHelper();
            dch = new DataConnHelper();

            ProductGroupList = new List<MstType>();

            _documentAttachmentsData = new DocumentAttachment();

            // The header is created before the first body row, and each receives this instance.
            _headerData = new JewelleryStockTransfersHeaderData(this);

            _bodyData = new JewelleryStockTransfersBodyData(this);
            _bodyDataSource = new ObservableCollection<JewelleryStockTransfersBodyData>();
            // The grid starts with exactly one row, the blank entry row that the builders skip.
            _bodyDataSource.Add(_bodyData);

            _summaryData = new JewelleryStockTransferSummaryData();
            _summaryDataSource = new ObservableCollection<JewelleryStockTransferSummaryData>();
            // The summary collection likewise holds a single object for the whole life of the
            // instance.
            _summaryDataSource.Add(_summaryData);

            beforeEditingList = new List<JewelleryStockTransfersBodyData>();

            // Loaded last. Any exception is caught inside and shown as a dialog, so the
            // constructor still returns.
            AssignDataToComboBoxItemsSourceList();
        }

        #endregion

        #region Assigning Data to ComboBoxItemsSourceList

        /// <summary>
        /// Fills the combo lists from ListHelper by master type. If one call throws, the lists
        /// after it keep their earlier values. For the lists declared without an initializer, that
        /// value is null.
        /// </summary>
        private void AssignDataToComboBoxItemsSourceList()
        {
            try
            {
                CurrencyList = lh.GetCommonMstDataList(MstTypeId.Currency);
                ExchangeRateTypeList = lh.GetCommonMstDataList(MstTypeId.ExchangeRateType);

                StorageBinList = new List<CommonMstData>();
                LocationList = new List<CommonMstData>();
                ToLocationList = new List<CommonMstData>();
                // Voucher types are read with the StockTransfer master type, so only
                // stock-transfer voucher types are offered.
                VoucherTypeList = lh.GetCommonMstDataList(MstTypeId.StockTransfer);
                PriceListList = lh.GetCommonMstDataList(MstTypeId.PriceList);
                ExecutiveList = lh.GetCommonMstDataList(MstTypeId.Executive);

                UnitList = lh.GetCommonMstDataList(MstTypeId.Unit);
                SizeList = lh.GetCommonMstDataList(MstTypeId.Size);
                ColorList = lh.GetCommonMstDataList(MstTypeId.Color);

                BranchList = new List<CommonMstData>();
                // Destination branches are limited to the first 50 from the database. Source
                // branch, location and bin lists start empty.
                ToBranchList = lh.GetTop50MastersFromDataBase(MstTypeId.Branch, MasterType.Group); 


                ProductList = new List<CommonMstData>();
                ToStorageBinList = new List<CommonMstData>();
                CostCentresList = lh.GetCommonMstDataList(MstTypeId.CostCentre);

                WSProductList = new List<CommonMstData>();
            }
            catch (Exception ex)
            {
                // The exception message is shown in a modal error box and not rethrown.
                DataLibCustomMessageBox customBox = new DataLibCustomMessageBox(MessageType.Error, ex.Message);
                customBox.ShowDialog();
            }
        }

        #endregion

        #region Transaction Validation

        /// <summary>
        /// To check All the Required Details in the Header Panel.
        /// </summary>
        /// <returns>Returns true if all the required fields are properly filled or else false</returns>
        public bool DoHeaderTransactionValidation()
        {
            // The null checks come first, and && short-circuits, so the Id checks inside never
            // read a null selection. An empty date string fails at once.
            if (!string.IsNullOrEmpty(_headerData.DateAsString)
                && _headerData.Branch != null
                && _headerData.Location != null
                && _headerData.ToBranch != null
                && _headerData.ToLocation != null
                && _headerData.StorageBin != null
                && _headerData.ToStorageBin != null)
            {
                // Every header selection must be a real record (Id above 0), not only non-null.
                if (_headerData.Branch.Id > 0
                    && _headerData.Location.Id > 0
                    && _headerData.ToBranch.Id > 0
                    && _headerData.ToLocation.Id > 0
                    && _headerData.StorageBin.Id > 0
                    && _headerData.ToStorageBin.Id > 0)
                    return true;
            }
            // Reached when any selection is missing or has an Id of 0 or less.
            return false;
        }

        public bool StorageBinValidation()
        {
            // Source and destination bins must differ. Both must already be set, as
            // DoHeaderTransactionValidation checks.
            if (_headerData.StorageBin.Id != _headerData.ToStorageBin.Id)
                return true;

            // Equal bin Ids, for example 7 and 7, return false, so a transfer into the same bin is
            // refused.
            return false;
        }

        /// <summary>
        /// To check all the Required fields are Properly filled or not in the Body Panel.
        /// </summary>
        /// <returns>Return true if Required fields are properly filled or else false.</returns>

        public bool DoBodyTransactionValidation()
        {
            // Starts false, so an empty collection also returns false.
            bool result = false;

            if (_bodyDataSource.Count > 0)
            {
                // Counts from 1, so rowIndex < Count holds for every row except the last. Example:
                // with 3 rows, rows 1 and 2 get the filled-row check and row 3 gets the blank-row
                // check.
                int rowIndex = 0;

                foreach (JewelleryStockTransfersBodyData data in _bodyDataSource)
                {
                    rowIndex += 1;

                    // Every row except the last must have a product, a positive Qty and a positive
                    // Gold weight. A single row is only the blank entry row, so `result` stays
                    // false and an empty transfer fails.
                    if (rowIndex < _bodyDataSource.Count)
                    {
                        // Both Qty and Gold must be above zero. A row with Qty 2 and Gold 0
                        // rejects the whole body.
                        if (data.Product.Id > 0 && data.Qty > 0 && data.Gold > 0)
                            result = true;
                        else
                            return false;
                    }
                    else if (_bodyDataSource.Count > 1)
                    {
                        // The last row is the empty entry row the grid always keeps at the end, so
                        // it passes only when it is truly blank: no product (or Id 0 or less), Qty
                        // 0 or less and Gold 0 or less. Any value typed into it fails the whole
                        // check instead of being saved half-filled.
                        if (!((data.Product == null || data.Product.Id <= 0) && (data.Qty <= 0)) || (data.Gold) > 0)
                            return false;
                        else
                            result = true;
                    }
                }
            }

            // True only when at least one filled row exists and every row passed its check.
            return result;
        }

        public List<NegativeBalancesData> DoNotAllowNegativeStockValidation()
        {
            // Collects the names of products whose source balance cannot cover the quantity being
            // sent out.
            List<NegativeBalancesData> NegativeBalancesDataList = new List<NegativeBalancesData>();
            // Returns an empty list when neither negative-stock option is on, so callers treat "no
            // entries" as "allowed" in both cases.
            if (LoginUserOptions.EnableNegativeStockWarnings || LoginUserOptions.DoNotAllowNegativeStock)
            {
                int rowIndex = 0;
                foreach (JewelleryStockTransfersBodyData data in _bodyDataSource)
                {
                    rowIndex++;
                    // Skips the trailing blank entry row.
                    if (rowIndex < _bodyDataSource.Count)
                    {
                        // The balance is read for the header's source branch, location and bin, so
                        // those header selections must be set before this runs.
                        decimal ProductBalance = data.GetBarcodeProductBalanceByBranchAndLocation(_headerData.Branch.Id, _headerData.Location.Id, _headerData.StorageBin.Id, data.Product);
                        decimal raisedQty = 0;
                        decimal sumOfCurrentOutwardQty = 0;
                        // RMA barcode rows are checked one by one against their own Qty. Other
                        // products add up the Qty of every row for the same product, because
                        // several rows draw on one balance. Example: two rows of 2 and 3 against a
                        // balance of 4 give 5 > 4, so a warning.
                        if (LoginUserOptions.EnableRMA && bvh.ValidationForAllBarcodeTypes(data.IsSerialNoProduct))
                        {
                            sumOfCurrentOutwardQty = data.Qty;
                            // Pending raised quantity is taken per row here and summed per product
                            // in the branch below, matching how the outward quantity is counted.
                            raisedQty = data.PendingRaisedQty;
                        }
                        else
                        {
                            sumOfCurrentOutwardQty = _bodyDataSource.Where(x => x.Product.Id.Equals(data.Product.Id)).Sum(x => x.Qty);
                            raisedQty = _bodyDataSource.Where(x => x.Product.Id.Equals(data.Product.Id)).Sum(x => x.PendingRaisedQty);
                        }
                        // Written back to the row as a side effect, so the grid shows the balance
                        // that was checked.
                        data.Balance = ProductBalance;
                        // When the source bin is the bin of the transfer being edited, that
                        // transfer's own outward quantity is already in the stored balance, so it
                        // is added back. Example: stored balance 3, pending raised 2, current
                        // outward 5 gives 3 + 2 = 5, which is not below 5, so no warning.
                        if (_headerData.StorageBin != null && _headerData.StorageBin.Id == _headerData.EditBinId)
                        {
                            data.Balance = data.Balance + data.PendingRaisedQty;
                            ProductBalance = ProductBalance + raisedQty;
                        }
                        // Non-inventory products are never reported. Each product name is listed
                        // once, however many rows go short.
                        if (!data.IsNonInventory && ((ProductBalance < 0 || (ProductBalance < sumOfCurrentOutwardQty))))
                        {
                            if (NegativeBalancesDataList != null)
                            {
                                // Names are compared, so two products sharing a name would appear
                                // as one entry.
                                if (NegativeBalancesDataList.Where(x => x.Product.Equals(data.Product.Name)).Count() == 0)
                                {
                                    NegativeBalancesData negativeData = new NegativeBalancesData();
                                    negativeData.Product = data.Product.Name;
                                    negativeData.Description = data.Product.Description;
                                    NegativeBalancesDataList.Add(negativeData);
                                }
                            }
                        }
                    }
                }
            }
            // An empty list means nothing is short, and also that neither option is on.
            return NegativeBalancesDataList;
        }

        #endregion

        #region Product Xele Generation

        /// <summary>
        /// Generating Header Panel Data as XElemnt and returns to PurchaseInvoiceView.
        /// </summary>
        /// <returns></returns>
        public XElement GetHeaderDataXElement()
        {
            // Builds the Header element that FillingValuesForServer later reads back by the same
            // attribute names. The Id of Branch, Location, VoucherType, Executive, CostCentre,
            // PriceList, Currency, ExchangeRateType and StorageBin is read, so each must be
            // non-null. Columns this voucher does not use are written as fixed zeros or empty
            // strings.
            XElement root = new XElement("Header");

            XElement headerData
                = new XElement("HeaderData",
                    new XAttribute("MenuItemId", _menuItemId),
                    new XAttribute("TransId", _transId),
                    new XAttribute("Date", _headerData.DateAsString),
                    new XAttribute("DueDate", DateTime.Now.ToString("yyyy-MM-dd").ToString()),
                    new XAttribute("BranchId", _headerData.Branch.Id),
                    new XAttribute("LocationId", _headerData.Location.Id),
                    new XAttribute("WarehouseId", 0),
                    new XAttribute("AccountId", 0),
                    new XAttribute("ContraAccountId", 0),
                    new XAttribute("VATAccountId", 0),
                    new XAttribute("RoundoffAccountId", 0),
                    new XAttribute("VoucherTypeId", _headerData.VoucherType.Id),
                    new XAttribute("ExecutiveId", _headerData.Executive.Id),
                    new XAttribute("DepartmentId", 0),
                    new XAttribute("DivisionId", 0),
                    new XAttribute("ProjectId", 0),
                    new XAttribute("ProfitCentreId", 0),
                    new XAttribute("CostCentreId", _headerData.CostCentre.Id),
                    new XAttribute("AreaId", 0),
                    new XAttribute("BeatId", 0),
                    new XAttribute("RouteId", 0),
                    new XAttribute("TaxTypeId", 0),
                    new XAttribute("PriceListId", _headerData.PriceList.Id),
                    new XAttribute("AgentId", 0),
                    new XAttribute("TransporterId", 0),
                    new XAttribute("OrderVNoId", 0),
                    new XAttribute("MRVNoId", 0),

                    new XAttribute("RefBillNo", _headerData.RefBillNo),
                    new XAttribute("RefBillDate", _headerData.RefBillDateAsString),
                    new XAttribute("LRNo", string.Empty),
                    new XAttribute("LRDate", DateTime.Now.ToString("yyyy-MM-dd").ToString()),
                    new XAttribute("Remarks", _headerData.Remarks),

                    new XAttribute("CSTAccountId", 0),
                    new XAttribute("TaxClassId", 0),
                    new XAttribute("ServiceTaxAccountId", 0),
                    new XAttribute("BEDAccountId", 0),
                    new XAttribute("EdCessAccountId", 0),
                    new XAttribute("SHEdCessAccountId", 0),

                    new XAttribute("Broker", _headerData.Broker),
                    new XAttribute("Waybill", _headerData.Waybill),
                    new XAttribute("Vehicle", _headerData.Vehicle),
                    new XAttribute("Driver", _headerData.Driver),

                    new XAttribute("CurrencyId", _headerData.Currency.Id),
                    new XAttribute("ExchangeRateTypeId", _headerData.ExchangeRateType.Id),
                    new XAttribute("ExchangeRate", _headerData.ExchangeRate),
                    new XAttribute("BinId", _headerData.StorageBin.Id),
                    new XAttribute("BRSStatus", string.Empty),
                    new XAttribute("BRSClearDate", LoginUserSession._defaultDate)
                    );


            // The single HeaderData child sits under a Header root, the same shape
            // HeaderFillingValues loops over.
            root.Add(headerData);
            return root;
        }
        /// <summary>
        /// Generating Header Panel Data as XElemnt and returns to PurchaseInvoiceView.
        /// </summary>
        /// <returns></returns>
        public XElement GetHeaderToLocationDataXElement()
        {
            // The destination side is saved in its own ToLocationHeader element, with ToBranchId,
            // ToLocationId and ToBinId. HeaderFillingValuesForToLocation reads it back under those
            // names. RNo is always 0 because there is one such record per voucher.
            XElement root = new XElement("ToLocationHeader");

            XElement headerData
                = new XElement("ToLocationHeaderData",
                    new XAttribute("MenuItemId", _menuItemId),
                    new XAttribute("TransId", _transId),
                    new XAttribute("RNo", 0),

                    new XAttribute("ToLocationId", _headerData.ToLocation.Id),
                    new XAttribute("ToBranchId", _headerData.ToBranch.Id),
                    new XAttribute("ToBinId", _headerData.ToStorageBin.Id)



                    );


            root.Add(headerData);
            return root;
        }

        /// <summary>
        /// Generating Body Panel Value as XElement and return to PurchaseInvoiceView.
        /// </summary>
        /// <returns></returns>
        public XElement GetProductsDataXElementRowWise()
        {
            // Builds one ProductsData element per filled grid row. BodyFillingValues reads it
            // back, so the attribute mapping here and there must stay aligned.
            XElement root = new XElement("Products");

            int rowIndex = 0;

            foreach (JewelleryStockTransfersBodyData data in _bodyDataSource)
            {
                // The trailing blank entry row is skipped, so RNo runs 1..Count-1. The stone,
                // ledger, valuation and currency elements use the same numbering, and it is the
                // link between them.
                if (rowIndex < _bodyDataSource.Count - 1)
                {
                    rowIndex += 1;
                    // A positive NewExchangeRate overwrites each row's own rate before saving. A
                    // rate of zero or less leaves the row rates as they are.
                    if (_headerData.NewExchangeRate > 0)
                    {
                        data.ExchangeRate = _headerData.NewExchangeRate;

                    }
                    // The row keeps the number it was saved under. AgentId and TransporterId carry
                    // the source Color and Size, while SizeId and ColorId carry NewSize and
                    // NewColor for the destination. TotalAmount is written to both AssVal and
                    // AddlDuty, and the reload reads it from AddlDuty. Narration2 holds PartNo2
                    // and Narration3 holds ConsignmentNo.
                    data.RNo = rowIndex;
                    // Jewellery values are stored in generic voucher columns: FreeQty =
                    // StoneCarat, MRP = RawWeight, MRPAmount = GrossWeight, Rate = Gold, AddlDisc*
                    // = wastage, BEDRate = MakingCharges, SHEdCess* = stones, CustomsDuty* =
                    // weights, AgentId = Color, TransporterId = Size. BodyFillingValues reads them
                    // back by the same names, so the two must change together.
                    XElement productsData
                        = new XElement("ProductsData",
                            new XAttribute("MenuItemId", _menuItemId),
                            new XAttribute("TransId", _transId),
                            new XAttribute("RNo", data.RNo),
                            new XAttribute("PendingId", 0),
                            new XAttribute("ProductId", data.Product.Id),
                            new XAttribute("ContraAccountId", 0),
                            new XAttribute("UnitId", data.Unit.Id),
                            new XAttribute("Qty", data.Qty),
                            new XAttribute("CF", data.CF),
                            new XAttribute("FreeUnitId", 0),
                            new XAttribute("FreeQty", data.StoneCarat),
                            new XAttribute("FreeCF", data.StoneCF),
                            new XAttribute("MRP", data.RawWeight),
                            new XAttribute("MRPAmount", data.GrossWeight),
                            new XAttribute("Rate", data.Gold),
                            new XAttribute("Gross", data.GoldAmount),
                            new XAttribute("DiscRate", 0.00),
                            new XAttribute("Disc", 0.00),
                            new XAttribute("AddlDiscRate", data.WastagePercentage),
                            new XAttribute("AddlDisc", data.WastageGrams),
                            new XAttribute("GrossMinusDisc", data.WastageAmount),
                            new XAttribute("AssVal", data.TotalAmount),
                            new XAttribute("ServiceTaxRate", 0.00),
                            new XAttribute("ServiceTax", 0.00),
                            new XAttribute("BEDRate", data.MakingCharges),
                            new XAttribute("BED", 0.00),
                            new XAttribute("EdCessRate", 0.00),
                            new XAttribute("EdCess", 0.00),
                            new XAttribute("SHEdCessRate", data.StonesCharges),
                            new XAttribute("SHEdCess", data.StonesWeight),
                            new XAttribute("CSTRate", 0.00),
                            new XAttribute("CST", 0.00),
                            new XAttribute("VATRate", 0.00),
                            new XAttribute("VAT", 0.00),
                            new XAttribute("Net", 0.00),
                            new XAttribute("ExecutiveId", data.Executive.Id),
                            new XAttribute("DepartmentId", 0),
                            new XAttribute("DivisionId", 0),
                            new XAttribute("ProjectId", 0),
                            new XAttribute("ProfitCentreId", 0),
                            new XAttribute("CostCentreId", 0),
                            new XAttribute("BinId", data.StorageBin.Id),
                            new XAttribute("WarehouseId", 0),
                            new XAttribute("AreaId", 0),
                            new XAttribute("BeatId", 0),
                            new XAttribute("RouteId", 0),
                            new XAttribute("LocationId", 0),
                            new XAttribute("AgentId", data.Color.Id),
                            new XAttribute("TransporterId", data.Size.Id),
                            new XAttribute("LineInfo", data.LineInfo),
                            new XAttribute("SizeId", data.NewSize.Id),
                            new XAttribute("ColorId", data.NewColor.Id),
                            new XAttribute("DueDate", DateTime.Now),
                            new XAttribute("Narration1", data.Narration1),
                            new XAttribute("Narration2", data.PartNo2),
                            new XAttribute("Narration3", data.ConsignmentNo),
                            new XAttribute("Narration4", string.Empty),
                            new XAttribute("Narration5", data.Narration5),
                            new XAttribute("Date1", data.ExpiryDate),
                            new XAttribute("Date2", DateTime.Now.ToString("yyyy-MM-dd").ToString()),
                            new XAttribute("Date3", DateTime.Now.ToString("yyyy-MM-dd").ToString()),
                            new XAttribute("CustomsDutyRate", data.GrossPlusWstWeight),
                            new XAttribute("CustomsDuty", data.TotalWeight),
                            new XAttribute("AddlDutyRate", data.GivenPercentage),
                            new XAttribute("AddlDuty", data.TotalAmount),
                            new XAttribute("TypeId", 0),
                            new XAttribute("SubTypeId", 0),
                            new XAttribute("StyleId", 0),
                            new XAttribute("VariantId", 0),
                            new XAttribute("MarginRate", data.AmountPlusWastageAmount),
                            new XAttribute("SDiscRate", data.ActualWeight),
                            new XAttribute("RackId", data.Rack.Id),
                            new XAttribute("StyleNo", string.Empty),
                            new XAttribute("UPLUG", 0)

                            );

                    // Only filled rows are added, so a grid holding just the blank row gives an
                    // empty Products element.
                    root.Add(productsData);

                }

            }

            return root;
        }

        /// <summary>
        /// Generating Stone Details of given Body Panel Data as XElemnt and returns to PurchaseInvoiceView.
        /// </summary>
        /// <returns></returns>
        public XElement GetStoneDetailsBodyDataXElement()
        {
            // Builds one StoneDetailsBodyData element per real stone of each filled body row. The
            // stone's own number goes in RNo, the owning body row's number goes in Selected, and
            // the row's barcode goes in ImagePath, which ties each stone to its product row.
            XElement root = new XElement("StoneDetailsBody");
            int rowIndex = 0;
            // Counts body rows in the same way as GetProductsDataXElementRowWise, so Selected
            // matches the RNo of the product row.
            int rNoRowIndex = 0;

            foreach (JewelleryStockTransfersBodyData data in _bodyDataSource)
            {
                if (rNoRowIndex < _bodyDataSource.Count - 1)
                {
                    rNoRowIndex = rNoRowIndex + 1;
                    // Example: a body row whose stone list has two stones plus the blank entry
                    // gives RNo 1 and 2, both with the same Selected value.
                    foreach (StoneDeatilsData StonesData in data.StonesDataSource)
                    {
                        // The last entry in each row's stone list is the blank entry row and is
                        // not saved. rowIndex starts again from 1 for every body row.
                        if (rowIndex < data.StonesDataSource.Count - 1)
                        {
                            rowIndex = rowIndex + 1;
                            XElement StoneDetailsData
                               = new XElement("StoneDetailsBodyData",
                                   new XAttribute("MenuItemId", _menuItemId),
                                   new XAttribute("TransId", _transId),
                                   new XAttribute("RNo", rowIndex),
                                   new XAttribute("Item", StonesData.Stone.Id),
                                   new XAttribute("Weight", StonesData.StoneWeight),
                                   new XAttribute("NetWeight", StonesData.StoneCarat),
                                   new XAttribute("EligiblePercentage", 0.0),
                                   new XAttribute("EligibleAmount", StonesData.StoneCharge),
                                   new XAttribute("AmountGiven", StonesData.TotalValue),
                                   new XAttribute("CurrentRate", StonesData.StoneCF),
                                   new XAttribute("Selected", rNoRowIndex),
                                   new XAttribute("Interest", 0.0),
                                   new XAttribute("ImagePath", data.LineInfo),
                                   new XAttribute("AgainestTransId", 0),
                                   new XAttribute("PaidInterest", 0.0)
                                   );


                            // Stone weight, carat, charge, total and CF go into the generic
                            // Weight, NetWeight, EligibleAmount, AmountGiven and CurrentRate
                            // attributes. BodyFillingValues and GetStoneDetails read them back
                            // from the same names.
                            root.Add(StoneDetailsData);
                        }

                    }
                    // Reset so the next body row's stones are numbered from 1 again.
                    rowIndex = 0;
                }
            }

            return root;
        }
        /// <summary>
        /// Generating Product Ledger Value of given Body Panel Data as XElement and returns to  PurchaseInvoiceView.
        /// </summary>
        /// <returns></returns>
        public XElement GetStockLedgerDataXElementRowWise()
        {
            // Builds the StockLedger element. Each filled row adds an outward entry and an inward
            // entry in that order.
            XElement loginValues = new XElement("StockLedger");

            // Same 1..Count-1 numbering as the Products element, so each ledger pair points at its
            // product row.
            int rowIndex = 0;
            foreach (JewelleryStockTransfersBodyData data in _bodyDataSource)
            {

                if (rowIndex < _bodyDataSource.Count - 1)
                {

                    rowIndex += 1;

                    // Each row gives two ledger entries with the same row number: stock goes out
                    // of the source branch, location and bin, then into the destination with the
                    // new size and colour. The quantity moves from the outward slot to the inward
                    // slot between the two calls.
                    XElement outwardQuantityStockLedgerData = new VoucherDataHelper().GetStockLedgerDataXElement(_menuItemId, _transId,
                        rowIndex,
                        _headerData.DateAsString,
                        _headerData.Branch.Id,
                        _headerData.Location.Id,
                        data.Product.Id,
                        0,
                        0,
                        data.QtyInBase,
                        data.TotalAmount,
                        data.Size.Id,
                        data.Color.Id,
                        _headerData.StorageBin.Id,
                        0,
                        string.Empty,
                        0);

                    // The inward side carries the row's CostCentre and NewSize/NewColor.
                    // Destination stock is therefore recorded under the new attributes, while the
                    // source loses stock under the old ones.
                    XElement inwardQuantityStockLedgerData = new VoucherDataHelper().GetStockLedgerDataXElement(_menuItemId, _transId,
                      rowIndex,
                      _headerData.DateAsString,
                      _headerData.ToBranch.Id,
                      _headerData.ToLocation.Id,
                      data.Product.Id,
                      data.QtyInBase,
                      data.TotalAmount,
                      0,
                      0,
                      data.NewSize.Id,
                      data.NewColor.Id,
                      _headerData.ToStorageBin.Id,
                      data.CostCentre.Id,
                      string.Empty,
                      0);

                    // Both entries are added together, so the ledger always holds an even number
                    // of entries, two per filled row.
                    loginValues.Add(outwardQuantityStockLedgerData, inwardQuantityStockLedgerData);


                }
            }

            return loginValues;
        }

        /// <summary>
        /// Generating Stock Valuation Value of given Body Panel Data as XElement and returns to PurchaseInvoiceView.
        /// </summary>
        /// <returns></returns>
        public XElement GetStockValuationDataXElementRowWise()
        {
            // Builds the StockValuation element as outward and inward pairs per filled row, keyed
            // to the source and destination bins.
            XElement root = new XElement("StockValuation");

            int rowIndex = 0;

            foreach (JewelleryStockTransfersBodyData data in _bodyDataSource)
            {
                if (rowIndex < _bodyDataSource.Count - 1)
                {
                    rowIndex += 1;
                    // Outward and inward valuation entries mirror each other. The converted value
                    // is the amount times the header rate. Example: TotalAmount 1000 at rate 1.5
                    // gives 1500.
                    XElement outWardXelement = new VoucherDataHelper().GetStockValuationDataXElement(_menuItemId, _transId,
                         rowIndex,
                         _headerData.DateAsString,
                         _headerData.StorageBin.Id,
                         data.Product.Id,
                         0.0m, 0.0m, 0.0m,
                         data.QtyInBase,
                         data.TotalAmount,
                         data.TotalAmount * _headerData.ExchangeRate,
                         _headerData.Currency.Id,
                         _headerData.ExchangeRate,
                         0);
                    // The inward entry goes to ToStorageBin, and the quantity and value sit in the
                    // first group of amounts instead of the second, mirroring the outward call.
                    XElement inWardXelement = new VoucherDataHelper().GetStockValuationDataXElement(_menuItemId, _transId,
                        rowIndex,
                        _headerData.DateAsString,
                        _headerData.ToStorageBin.Id,
                        data.Product.Id,
                        data.QtyInBase,
                        data.TotalAmount,
                        data.TotalAmount * _headerData.ExchangeRate,
                        0.0m, 0.0m, 0.0m,
                        _headerData.Currency.Id,
                        _headerData.ExchangeRate,
                        0);

                    // Like the ledger, valuation entries come in pairs that share one row number.
                    root.Add(outWardXelement, inWardXelement);



                }
            }
            return root;
        }

        /// <summary>
        /// Generating Document Attachemnt Path in XElement and returns to View.
        /// </summary>
        /// <returns></returns>
        public XElement GetDocumentAttachmentsDataXElement()
        {
            // Returns an empty VoucherDocuments element when all three paths are empty. Otherwise
            // it holds a single VoucherDocumentsData child.
            XElement XEle = new XElement("VoucherDocuments");

            if (!string.IsNullOrEmpty(_documentAttachmentsData.DocumentPath1)
                || !string.IsNullOrEmpty(_documentAttachmentsData.DocumentPath2)
                || !string.IsNullOrEmpty(_documentAttachmentsData.DocumentPath3))
            {
                // The application's base folder. Its length is what gets cut from each stored path
                // below.
                string exePath = AppDomain.CurrentDomain.BaseDirectory;
                string documentPath1 = string.Empty;
                if (!string.IsNullOrEmpty(_documentAttachmentsData.DocumentPath1))
                {
                    // Paths are saved relative to the application folder by cutting off its
                    // length. This assumes each path starts with that folder;
                    // DocumentAttachmentFillingProcess adds it back when reloading.
                    documentPath1 = _documentAttachmentsData.DocumentPath1.Remove(0, exePath.Length);
                }

                string documentPath2 = string.Empty;
                if (!string.IsNullOrEmpty(_documentAttachmentsData.DocumentPath2))
                {
                    // Same relative-path rule as the first document. An empty path stays an empty
                    // string.
                    documentPath2 = _documentAttachmentsData.DocumentPath2.Remove(0, exePath.Length);
                }

                string documentPath3 = string.Empty;
                if (!string.IsNullOrEmpty(_documentAttachmentsData.DocumentPath3))
                {
                    documentPath3 = _documentAttachmentsData.DocumentPath3.Remove(0, exePath.Length);
                }

                // The photo attributes are always written empty. Only the three relative paths
                // carry data.
                XElement documentAttachments = new XElement("VoucherDocumentsData",
                         new XAttribute("MenuItemId", _menuItemId),
                         new XAttribute("TransId", _transId),
                         new XAttribute("DocumentPath1", documentPath1),
                         new XAttribute("DocumentPhoto1", ""),
                         new XAttribute("DocumentPath2", documentPath2),
                         new XAttribute("DocumentPhoto2", ""),
                         new XAttribute("DocumentPath3", documentPath3),
                         new XAttribute("DocumentPhoto3", "")
                         );

                XEle.Add(documentAttachments);

            }

            return XEle;
        }
        /// <summary>
        /// To Save Multi Currency Values in the XElement and Returns to View.
        /// </summary>
        /// <returns></returns>
        public XElement GetMultiCurrencyBodyDataXElement()
        {
            // Builds one MultiCurrencyBodyData element per filled row. Only GrossInCC carries the
            // row's value, and every other currency amount is written as 0.
            XElement multiCurrencyBody = new XElement("MultiCurrencyBody");
            int rowIndex = 0;
            foreach (JewelleryStockTransfersBodyData data in _bodyDataSource)
            {
                // Incremented before the check, so RNo runs 1..Count-1 and matches the Products
                // rows; the trailing blank row is excluded.
                rowIndex += 1;
                if (rowIndex < _bodyDataSource.Count)
                {
                    XElement currencyBodyDataXele = new XElement("MultiCurrencyBodyData",

                    new XAttribute("MenuItemId", _menuItemId),
                    new XAttribute("TransId", _transId),
                    new XAttribute("RNo", rowIndex),

                    new XAttribute("GrossMinusDiscInCC", 0.00),
                    new XAttribute("AssValInCC", 0.00),
                    new XAttribute("GrossInCC", data.GrossInCC),
                    new XAttribute("DiscInCC", 0.00),
                    new XAttribute("VATInCC", 0.00),
                    new XAttribute("NetInCC", 0.00));

                    // Row numbers match GetProductsDataXElementRowWise, so each currency entry
                    // lines up with its product row.
                    multiCurrencyBody.Add(currencyBodyDataXele);

                }

            }
            return multiCurrencyBody;
        }

        /// <summary>
        /// Generating Barcode Product Xele Data row wise in XElement and returns to PurchaseInvoiceView.
        /// </summary>
        /// <returns></returns>
        public XElement GetProductsBarcodeDataXElementRowWiseForToBranch()
        {
            // Builds ProductsBarcode records for the destination. Unlike the other row builders,
            // this loop does not skip the trailing row by index; only the barcode-type check
            // decides which rows are written.
            XElement root = new XElement("ProductsBarcode");

            int rowIndex = 0;
            foreach (JewelleryStockTransfersBodyData data in _bodyDataSource)
            {
                rowIndex += 1;
                // The product's barcode type is read from its base-unit master data, not from the
                // row.
                MstBaseUnitData mstBaseUnitData = new MasterPropertiesHelper().GetMstBaseUnitDataByGivenId(data.Product.Id);
                // Only products with a barcode type get a barcode record. It is placed in the
                // destination branch, location and bin, and RefRowNo is the same as the body row
                // number.
                if (bvh.ValidationForAllBarcodeTypes(mstBaseUnitData.IsSerialNoProduct))
                {
                    // Colour, size and the other attribute Ids are written as 0, and Qty and Rate
                    // come from the row.
                    XElement productsBarcodeData
                            = new XElement("ProductsBarcodeData",
                                new XAttribute("MenuItemId", _menuItemId),
                                new XAttribute("TransId", _transId),
                                new XAttribute("RNo", rowIndex),
                                new XAttribute("RefRowNo", rowIndex),
                                new XAttribute("Barcode", data.LineInfo),
                                new XAttribute("PendingId", 0),
                                new XAttribute("ProductId", data.Product.Id),
                                new XAttribute("BatchId", 0),
                                new XAttribute("ColorId", 0),
                                new XAttribute("SizeId", 0),
                                new XAttribute("BrandId", 0),
                                new XAttribute("CategoryId", 0),
                                new XAttribute("SubCategoryId", 0),
                                new XAttribute("TypeId", 0),
                                new XAttribute("SubTypeId", 0),
                                new XAttribute("StyleId", 0),
                                new XAttribute("VariantId", 0),
                                new XAttribute("Qty", data.Qty),
                                new XAttribute("Rate", data.Rate),
                                new XAttribute("Margin", 0),
                                new XAttribute("StyleNo", string.Empty),
                                new XAttribute("SalesRate", 0),
                                new XAttribute("SDiscRate", 0),
                                new XAttribute("DiscRate", 0),
                                new XAttribute("AddlCommissionRate", 0),
                                new XAttribute("PartNo2", string.Empty),
                                new XAttribute("BranchId", _headerData.ToBranch.Id),
                                new XAttribute("LocationId", _headerData.ToLocation.Id),
                                new XAttribute("BinId", _headerData.ToStorageBin.Id)
                                );

                    // A transfer with no barcoded products gives an empty ProductsBarcode element.
                    root.Add(productsBarcodeData);
                }
            }

            return root;
        }

        #endregion

        #region Accounts barcode data Xele Generation

        /// <summary>
        /// Generating Barcode Product Xele Data row wise in XElement and returns to PurchaseInvoiceView.
        /// </summary>
        /// <returns></returns>
        public XElement GetAccountingBarcodesDataXElementRowWise()
        {

            // Builds AccountingBarcodes entries in pairs: outward at the source, then inward at
            // the destination, for each barcoded row.
            VoucherDataHelper vdh = new VoucherDataHelper();
            XElement root = new XElement("AccountingBarcodes");

            int BodyRowIndex = 0;
            int barcodeRowIndex = 0;
            foreach (JewelleryStockTransfersBodyData data in _bodyDataSource)
            {
                // The check comes before the increment, so it admits every row, the last included.
                // The LineInfo test below is what drops the blank row.
                if (BodyRowIndex < _bodyDataSource.Count)
                {
                    BodyRowIndex += 1;

                    MstBaseUnitData mstBaseUnitData = new MasterPropertiesHelper().GetMstBaseUnitDataByGivenId(data.Product.Id);

                    // Rows without a barcode (including the blank entry row) are skipped.
                    // barcodeRowIndex counts only barcode rows, while BodyRowIndex still points
                    // back to the product row.
                    if (!string.IsNullOrEmpty(data.LineInfo) && bvh.ValidationForAllBarcodeTypes(mstBaseUnitData.IsSerialNoProduct))
                    {
                        // Counts only rows that produce barcode entries. Example: if rows 1 and 3
                        // are barcoded, they get barcode indexes 1 and 2 while keeping body
                        // indexes 1 and 3.
                        barcodeRowIndex += 1;

                        // The outward barcode entry at the source uses the old colour and size and
                        // puts Qty in the outward position.
                        XElement outWardXelement = vdh.GetAccountingBarcodesXelementData(_menuItemId, _transId, barcodeRowIndex, BodyRowIndex, _headerData.Branch.Id, _headerData.Location.Id, _headerData.StorageBin.Id,
                         data.LineInfo, data.Product.Id, data.Color.Id, data.Size.Id, data.Brand.Id, data.Category.Id, data.SubCategory.Id,
                         0, 0, data.Qty, data.Gold, data.ConsignmentNo, data.PartNo2, data.RawWeight, data.WastageGrams, data.WastagePercentage, 0, _headerData.Currency.Id, data.ExchangeRate, data.ExpiryDateAsString,
                         data.MakingCharges, data.Type.Id, data.SubType.Id, data.Style.Id, data.Variant.Id, data.StonesCharges, data.StonesWeight, data.Rack.Id, string.Empty, 0, data.StoneCarat, data.GivenPercentage);


                        // The outward entry is added before the inward one, so the pair keeps that
                        // order in the output.
                        root.Add(outWardXelement);

                        // The inward entry at the destination uses NewColor and NewSize and puts
                        // Qty in the inward position. Both entries share the same index pair.
                        XElement inWardXelement = vdh.GetAccountingBarcodesXelementData(_menuItemId, _transId, barcodeRowIndex, BodyRowIndex, _headerData.ToBranch.Id, _headerData.ToLocation.Id, _headerData.ToStorageBin.Id,
                         data.LineInfo, data.Product.Id, data.NewColor.Id, data.NewSize.Id, data.Brand.Id, data.Category.Id, data.SubCategory.Id,
                         0, data.Qty, 0, data.Gold, data.ConsignmentNo, data.PartNo2, data.RawWeight, data.WastageGrams, data.WastagePercentage, 0, _headerData.Currency.Id, data.ExchangeRate, data.ExpiryDateAsString,
                         data.MakingCharges, data.Type.Id, data.SubType.Id, data.Style.Id, data.Variant.Id, data.StonesCharges, data.StonesWeight, data.Rack.Id, string.Empty, 0, data.StoneCarat, data.GivenPercentage);


                        // Non-barcoded rows add nothing, so the element may be empty.
                        root.Add(inWardXelement);
                    }
                }
            }
            return root;
        }
        #endregion

        #region Edit Mode Xele Fill Values

        /// <summary>
        /// To Fill the Values for the Selected Voucher No in the Transaction Screen..
        /// </summary>
        public void FillValuesOfTheTransactionForTheEditedVoucherNo(XElement editedDataXEle, bool requiredClear, bool editMode)
        {
            // Delegates directly. Both names lead to the same filling process.
            FillingValuesForServer(editedDataXEle, requiredClear, editMode);

        }
        #region Values Filling for Server Xele Format

        /// <summary>
        /// To Fill the Values for the Selected Voucher No in the Transaction Screen.
        /// </summary>
        public void FillingValuesForServer(XElement editedDataXEle, bool requiredClear, bool editMode)
        {
            // Expects a root element whose children each hold Header, ToLocationHeader, Products
            // or VoucherDocuments elements. Other names are ignored. Elements are handled in the
            // order they appear, so Header must come before Products for the body balances to use
            // the loaded source bin.
            foreach (XElement XEle in editedDataXEle.Elements())
            {
                foreach (XElement XEle1 in XEle.Elements())
                {
                    // The header is read only when requiredClear is set. Otherwise the body rows
                    // from another voucher are appended and the current header is kept.
                    if (XEle1.Name.ToString() == "Header")
                    {
                        if (requiredClear)
                        {
                            HeaderFillingValues(XEle1, editMode);
                        }
                    }
                    else if (XEle1.Name.ToString() == "ToLocationHeader")
                    {
                        if (requiredClear)
                        {
                            HeaderFillingValuesForToLocation(XEle1, editMode);
                        }
                    }
                    else if (XEle1.Name.ToString() == "Products")
                    {
                        BodyFillingValues(XEle1, requiredClear);
                        // Totals are recomputed from the loaded rows, including any rows kept when
                        // appending.
                        UpdateFooterData();
                    }
                    else if (XEle1.Name.ToString() == "VoucherDocuments")
                    {
                        DocumentAttachmentClearProcess();
                        // Clearing first means a reloaded voucher never keeps attachment paths
                        // from the previous one.
                        DocumentAttachmentFillingProcess(XEle1);
                    }
                }
            }
        }
        /// <summary>
        /// Clearing Documents Attachments.
        /// </summary>
        private void DocumentAttachmentClearProcess()
        {
            // Resets all twelve path fields: the full, destination, image and display paths for
            // each of the three documents.
            _documentAttachmentsData.DocumentPath1 = string.Empty;
            _documentAttachmentsData.DocumentPath2 = string.Empty;
            _documentAttachmentsData.DocumentPath3 = string.Empty;

            _documentAttachmentsData.DestinationPath1 = string.Empty;
            _documentAttachmentsData.DestinationPath2 = string.Empty;
            _documentAttachmentsData.DestinationPath3 = string.Empty;

            _documentAttachmentsData.ImagePath1 = string.Empty;
            _documentAttachmentsData.ImagePath2 = string.Empty;
            _documentAttachmentsData.ImagePath3 = string.Empty;

            _documentAttachmentsData.DocPath1 = string.Empty;
            _documentAttachmentsData.DocPath2 = string.Empty;
            _documentAttachmentsData.DocPath3 = string.Empty;
        }
        /// <summary>
        /// Filling Document Attachments.
        /// </summary>
        /// <param name="XEle"></param>
        private void DocumentAttachmentFillingProcess(XElement XEle)
        {
            // Each VoucherDocumentsData child is applied in turn, so a later child overwrites
            // values from an earlier one.
            foreach (XElement XEle1 in XEle.Elements())
            {
                string exePath = AppDomain.CurrentDomain.BaseDirectory;
                DirectoryInfo folderExists = new DirectoryInfo(exePath);
                if (!folderExists.Exists)
                    folderExists.Create();

                // The DocumentPath attributes must be present, since Value is read directly. An
                // empty value leaves the cleared field empty.
                if (!string.IsNullOrEmpty(XEle1.Attribute("DocumentPath1").Value))
                {
                    _documentAttachmentsData.DocPath1 = XEle1.Attribute("DocumentPath1").Value;

                    // "Documents\" is 10 characters long. The first 10 characters are removed so
                    // the display name has no folder prefix, which assumes the prefix comes at the
                    // start.
                    if (_documentAttachmentsData.DocPath1.Contains(@"Documents\"))
                        _documentAttachmentsData.DocPath1 = _documentAttachmentsData.DocPath1.Remove(0, 10);

                    // The absolute path is rebuilt from the stored relative value, the reverse of
                    // GetDocumentAttachmentsDataXElement.
                    _documentAttachmentsData.DocumentPath1 = exePath + XEle1.Attribute("DocumentPath1").Value;
                }
                if (!string.IsNullOrEmpty(XEle1.Attribute("DocumentPath2").Value))
                {
                    // Same handling as the first document: a display name without the folder
                    // prefix, plus an absolute path rebuilt from the base folder.
                    _documentAttachmentsData.DocPath2 = XEle1.Attribute("DocumentPath2").Value;
                    if (_documentAttachmentsData.DocPath2.Contains(@"Documents\"))
                        _documentAttachmentsData.DocPath2 = _documentAttachmentsData.DocPath2.Remove(0, 10);

                    _documentAttachmentsData.DocumentPath2 = exePath + XEle1.Attribute("DocumentPath2").Value;

                }
                if (!string.IsNullOrEmpty(XEle1.Attribute("DocumentPath3").Value))
                {
                    // Same handling for the third document.
                    _documentAttachmentsData.DocPath3 = XEle1.Attribute("DocumentPath3").Value;

                    if (_documentAttachmentsData.DocPath3.Contains(@"Documents\"))
                        _documentAttachmentsData.DocPath3 = _documentAttachmentsData.DocPath3.Remove(0, 10);

                    _documentAttachmentsData.DocumentPath3 = exePath + XEle1.Attribute("DocumentPath3").Value;
                }
            }
        }
        /// <summary>
        /// To Fill the Header Panel Values for the Selected VoucherNo.
        /// </summary>
        /// <param name="headerXEle">Header Panel Values in XElement From Server.</param>
        private void HeaderFillingValues(XElement headerXEle, bool editMode)
        {
            // Reads each HeaderData child. The last one present decides the header values.
            foreach (XElement XEle1 in headerXEle.Elements())
            {

                if (editMode)
                {
                    // In edit mode the saved TransId and date are kept so the save updates the
                    // same voucher. Otherwise TransId 0 and today's date make the loaded data a
                    // new voucher.
                    _transId = Convert.ToInt64(XEle1.Attribute("TransId").Value);
                    _headerData.Date = Convert.ToDateTime(XEle1.Attribute("Date").Value);
                }
                else
                {
                    _transId = 0;
                    _headerData.Date = DateTime.Now;
                }

                if (XEle1.Attribute("BranchId") != null)
                {
                    // The branch comes from the database by Id and is then checked against
                    // BranchList.
                    _headerData.Branch
                        = lh.ValidateWithGivenIdAndList(lh.GetMasterDataFromDataBaseUsingMstId(XEle1.Attribute("BranchId").Value), BranchList);
                }

                if (XEle1.Attribute("LocationId") != null)
                {
                    // Location, bin, price list, voucher type and executive are resolved from
                    // their combo lists, so the saved Id must already be in the list to be found.
                    _headerData.Location
                        = lh.GetCommonMstDataByGivenList(XEle1.Attribute("LocationId").Value, LocationList);
                }
                if (XEle1.Attribute("BinId") != null)
                {
                    _headerData.StorageBin
                        = lh.GetCommonMstDataByGivenList(XEle1.Attribute("BinId").Value, StorageBinList);
                    // Remembers the bin the voucher was saved from. The balance checks add the
                    // pending quantity back only while the source bin is still this one.
                    _headerData.EditBinId = _headerData.StorageBin.Id;
                }

                if (XEle1.Attribute("TransactedUser") != null)
                {
                    _headerData.TransactedUser = XEle1.Attribute("TransactedUser").Value;
                }

                if (XEle1.Attribute("PriceListId") != null)
                {
                    _headerData.PriceList
                        = lh.GetCommonMstDataByGivenList(XEle1.Attribute("PriceListId").Value, PriceListList);
                }

                if (XEle1.Attribute("VoucherTypeId") != null)
                {
                    _headerData.VoucherType
                        = lh.GetCommonMstDataByGivenList(XEle1.Attribute("VoucherTypeId").Value, VoucherTypeList);
                }

                // Currency, exchange rate type, exchange rate, RefBillNo, RefBillDate and Remarks
                // are read without a presence check, so those attributes must exist in every
                // HeaderData element.
                _headerData.Currency
                    = lh.GetCommonMstData(XEle1.Attribute("CurrencyId").Value);

                _headerData.ExchangeRateType
                    = lh.GetCommonMstData(XEle1.Attribute("ExchangeRateTypeId").Value);

                // Converted with Convert.ToDecimal, so a non-numeric value throws.
                _headerData.ExchangeRate = Convert.ToDecimal(XEle1.Attribute("ExchangeRate").Value);

                if (XEle1.Attribute("ExecutiveId") != null)
                {
                    _headerData.Executive
                        = lh.GetCommonMstDataByGivenList(XEle1.Attribute("ExecutiveId").Value, ExecutiveList);
                }
                // Cost centre comes straight from the master data by Id, not from CostCentresList.
                if (XEle1.Attribute("CostCentreId") != null)
                    _headerData.CostCentre = lh.GetCommonMstData(XEle1.Attribute("CostCentreId").Value);

                _headerData.RefBillNo = XEle1.Attribute("RefBillNo").Value;
                _headerData.RefBillDate = Convert.ToDateTime(XEle1.Attribute("RefBillDate").Value);

                if (XEle1.Attribute("Broker") != null)
                {
                    _headerData.Broker = XEle1.Attribute("Broker").Value;
                }
                if (XEle1.Attribute("Waybill") != null)
                {
                    _headerData.Waybill = XEle1.Attribute("Waybill").Value;
                }
                if (XEle1.Attribute("Vehicle") != null)
                {
                    _headerData.Vehicle = XEle1.Attribute("Vehicle").Value;
                }
                if (XEle1.Attribute("Driver") != null)
                {
                    _headerData.Driver = XEle1.Attribute("Driver").Value;
                }
                // Remarks is always overwritten. The optional transport fields keep their current
                // value when their attribute is missing.
                _headerData.Remarks = XEle1.Attribute("Remarks").Value;
            }
        }
        /// <summary>
        /// To Fill the Header Panel Values for the Selected VoucherNo of To Locations.
        /// </summary>
        /// <param name="headerXEle">Header Panel Values in XElement From Server.</param>
        private void HeaderFillingValuesForToLocation(XElement headerXEle, bool editMode)
        {
            // Reads the destination branch, location and bin. It also sets _transId by the same
            // edit-mode rule as HeaderFillingValues, so whichever of the two runs later decides
            // the final value.
            foreach (XElement XEle1 in headerXEle.Elements())
            {

                if (editMode)
                {
                    _transId = Convert.ToInt64(XEle1.Attribute("TransId").Value);
                }
                else
                {
                    _transId = 0;
                }

                if (XEle1.Attribute("ToBranchId") != null)
                {
                    // As with the source branch, the destination branch is loaded by Id and then
                    // checked against ToBranchList.
                    _headerData.ToBranch
                        = lh.ValidateWithGivenIdAndList(lh.GetMasterDataFromDataBaseUsingMstId(XEle1.Attribute("ToBranchId").Value), ToBranchList);
                }

                if (XEle1.Attribute("ToLocationId") != null)
                {
                    _headerData.ToLocation
                        = lh.GetCommonMstDataByGivenList(XEle1.Attribute("ToLocationId").Value, ToLocationList);
                }
                if (XEle1.Attribute("ToBinId") != null)
                {
                    // The destination bin is looked up in ToStorageBinList, so the saved bin must
                    // already be in that list.
                    _headerData.ToStorageBin
                        = lh.GetCommonMstDataByGivenList(XEle1.Attribute("ToBinId").Value, ToStorageBinList);
                }

            }
        }
        /// <summary>
        /// To Fill the Body Panel Values for the Selected VoucherNo.
        /// </summary>
        /// <param name="productsXEle">Body Panel Values in XElement From Server.</param>
        private void BodyFillingValues(XElement productsXEle, bool clearingRequired)
        {

            // Clearing replaces every row. Appending removes only the trailing blank row, and
            // DependencyDataBindingProcess puts it back at the end.
            if (clearingRequired)
            {
                // Leaves an empty grid. The blank row is added back at the end of this method.
                _bodyDataSource.Clear();
            }
            else
            {
                // Assumes at least one row (the blank entry row) exists, as the constructor
                // guarantees.
                _bodyDataSource.RemoveAt(_bodyDataSource.Count - 1);
            }

            int rowIndex = 0;

            foreach (XElement XEle1 in productsXEle.Elements())
            {
                rowIndex += 1;
                if (XEle1.Name.ToString() == "ProductsData")
                {
                    JewelleryStockTransfersBodyData data = new JewelleryStockTransfersBodyData(this);
                    // LineInfo must be present on every ProductsData element, because its Value is
                    // read directly.
                    data.LineInfo = XEle1.Attribute("LineInfo").Value;
                    if (XEle1.Attribute("Narration1") != null)
                        data.Narration1 = XEle1.Attribute("Narration1").Value;
                    if (XEle1.Attribute("Narration4") != null)
                        data.Narration4 = XEle1.Attribute("Narration4").Value;
                    if (XEle1.Attribute("Narration5") != null)
                        data.Narration5 = XEle1.Attribute("Narration5").Value;


                    // RMAData values are read first. The attributes on ProductsData that are read
                    // afterwards (Narration2, Narration3, RackId and the rest) overwrite any of
                    // the same fields.
                    if (LoginUserOptions.EnableRMA)
                    {
                        // RMAData and StoneData children are read only when RMA is enabled.
                        // Without it, a row keeps no stones and none of the RMA attributes.
                        if (XEle1.HasElements)
                        {
                            foreach (XElement xele in XEle1.Elements())
                            {
                                if (xele.Name.ToString() == "RMAData")
                                {
                                    if (xele.Attribute("ColorId") != null)
                                    {
                                        data.NewColor = lh.GetCommonMstData(xele.Attribute("ColorId").Value);
                                    }
                                    if (xele.Attribute("SizeId") != null)
                                    {
                                        data.NewSize = lh.GetCommonMstData(xele.Attribute("SizeId").Value);
                                    }
                                    if (xele.Attribute("RackId") != null)
                                        data.Rack = lh.GetCommonMstData(xele.Attribute("RackId").Value);

                                    if (xele.Attribute("BrandId") != null)
                                        data.Brand = lh.GetCommonMstData(xele.Attribute("BrandId").Value);
                                    if (xele.Attribute("CategoryId") != null)
                                        data.Category = lh.GetCommonMstData(xele.Attribute("CategoryId").Value);
                                    if (xele.Attribute("SubCategoryId") != null)
                                        data.SubCategory = lh.GetCommonMstData(xele.Attribute("SubCategoryId").Value);
                                    if (xele.Attribute("TypeId") != null)
                                        data.Type = lh.GetCommonMstData(xele.Attribute("TypeId").Value);
                                    if (xele.Attribute("SubTypeId") != null)
                                        data.SubType = lh.GetCommonMstData(xele.Attribute("SubTypeId").Value);
                                    if (xele.Attribute("StyleId") != null)
                                        data.Style = lh.GetCommonMstData(xele.Attribute("StyleId").Value);
                                    if (xele.Attribute("VariantId") != null)
                                        data.Variant = lh.GetCommonMstData(xele.Attribute("VariantId").Value);
                                    if (xele.Attribute("MarginRate") != null)
                                        data.MarginPercentage = Convert.ToDecimal(xele.Attribute("MarginRate").Value);
                                    if (xele.Attribute("SDiscRate") != null)
                                        data.SaleDiscPercentage = Convert.ToDecimal(xele.Attribute("SDiscRate").Value);
                                    if (xele.Attribute("ConsignmentNo") != null)
                                        data.ConsignmentNo = xele.Attribute("ConsignmentNo").Value;
                                    if (xele.Attribute("PartNo2") != null)
                                        data.PartNo2 = xele.Attribute("PartNo2").Value;
                                    if (xele.Attribute("PRate") != null)
                                    {
                                        data.PRate = Convert.ToDecimal(xele.Attribute("PRate").Value);
                                    }
                                    if (xele.Attribute("SalesRate") != null)
                                    {
                                        data.SalesRate = Convert.ToDecimal(xele.Attribute("SalesRate").Value);
                                    }
                                    if (xele.Attribute("RatioWithVAT") != null)
                                    {
                                        data.RatioWithVAT = Convert.ToDecimal(xele.Attribute("RatioWithVAT").Value);
                                    }
                                    if (xele.Attribute("RatioWithoutVAT") != null)
                                    {
                                        data.RatioWithoutVAT = Convert.ToDecimal(xele.Attribute("RatioWithoutVAT").Value);
                                    }
                                    if (xele.Attribute("CurrencyId") != null)
                                    {
                                        // Only the Id of the row's existing Currency object is
                                        // changed; no master lookup is done.
                                        data.Currency.Id = Convert.ToInt64(xele.Attribute("CurrencyId").Value);
                                    }
                                    if (xele.Attribute("ExchangeRate") != null)
                                    {
                                        data.ExchangeRate = Convert.ToDecimal(xele.Attribute("ExchangeRate").Value);
                                    }
                                    if (xele.Attribute("SchemeQty") != null)
                                        data.SchemeQty = Convert.ToDecimal(xele.Attribute("SchemeQty").Value);
                                    if (xele.Attribute("SchemeDiscRate") != null)
                                        data.GivenPercentage = Convert.ToDecimal(xele.Attribute("SchemeDiscRate").Value);
                                }
                            }
                        }
                    }

                    // ProductId, CF, UnitId, Qty, QtyInBase, MRP, MRPAmount, Rate, Gross,
                    // GrossMinusDisc, AgentId, TransporterId, AreaId and ExecutiveId are read
                    // without presence checks, so each must be present.
                    data.Product = lh.GetMasterDataFromDataBaseUsingMstId(XEle1.Attribute("ProductId").Value);
                    if (XEle1.Attribute("RNo") != null)
                        data.RNo = Convert.ToInt32(XEle1.Attribute("RNo").Value);
                    // Description, code and group name are copied from the product master, which
                    // needs the product's Group to be set.
                    data.Description = data.Product.Description;
                    data.Code = data.Product.Code;
                    data.ProductGroup = data.Product.Group.Name;
                    // The balance is read for the header's source branch, location and bin, so the
                    // header must already be filled before the body.
                    data.Balance = data.GetBarcodeProductBalanceByBranchAndLocation(_headerData.Branch.Id, _headerData.Location.Id,
                        _headerData.StorageBin.Id, data.Product);
                    // AgentId and TransporterId hold Color and Size, matching
                    // GetProductsDataXElementRowWise.
                    data.Color = lh.GetCommonMstData(XEle1.Attribute("AgentId").Value);
                    data.Size = lh.GetCommonMstData(XEle1.Attribute("TransporterId").Value);
                    // Brand is read from AreaId, Category from BeatId and SubCategory from
                    // RouteId.
                    data.Brand = lh.GetCommonMstData(XEle1.Attribute("AreaId").Value);
                    if (XEle1.Attribute("BeatId") != null)
                    {
                        data.Category = lh.GetCommonMstData(XEle1.Attribute("BeatId").Value);
                    }
                    if (XEle1.Attribute("RouteId") != null)
                    {
                        data.SubCategory = lh.GetCommonMstData(XEle1.Attribute("RouteId").Value);
                    }


                    if (XEle1.Attribute("Narration3") != null)
                    {
                        // Narration3 and Narration2 hold ConsignmentNo and PartNo2, the reverse of
                        // the mapping in GetProductsDataXElementRowWise. They overwrite any values
                        // taken from RMAData.
                        data.ConsignmentNo = Convert.ToString(XEle1.Attribute("Narration3").Value);
                    }
                    if (XEle1.Attribute("Narration2") != null)
                    {
                        data.PartNo2 = Convert.ToString(XEle1.Attribute("Narration2").Value);
                    }
                    if (XEle1.Attribute("Date1") != null)
                    {
                        data.ExpiryDate = Convert.ToDateTime(XEle1.Attribute("Date1").Value);
                    }
                    data.CF = Convert.ToDecimal(XEle1.Attribute("CF").Value);



                    if (XEle1.Attribute("RackId") != null)
                    {
                        data.Rack = lh.GetCommonMstData(XEle1.Attribute("RackId").Value);
                    }

                    data.Unit = lh.GetCommonMstData(XEle1.Attribute("UnitId").Value);


                    // Qty and QtyInBase are both taken as stored, not recomputed from CF.
                    data.Qty = Convert.ToDecimal(XEle1.Attribute("Qty").Value);
                    data.QtyInBase = Convert.ToDecimal(XEle1.Attribute("QtyInBase").Value);
                    data.RawWeight = Convert.ToDecimal(XEle1.Attribute("MRP").Value);
                    data.GrossWeight = Convert.ToDecimal(XEle1.Attribute("MRPAmount").Value);
                    if (XEle1.Attribute("BEDRate") != null)
                    {
                        data.MakingCharges = Convert.ToDecimal(XEle1.Attribute("BEDRate").Value);
                    }
                    if (XEle1.Attribute("CustomsDutyRate") != null)
                    {
                        data.GrossPlusWstWeight = Convert.ToDecimal(XEle1.Attribute("CustomsDutyRate").Value);
                    }
                    if (XEle1.Attribute("CustomsDuty") != null)
                    {
                        data.TotalWeight = Convert.ToDecimal(XEle1.Attribute("CustomsDuty").Value);
                    }
                    // Rate and Gross hold Gold and GoldAmount, matching how the products builder
                    // wrote them.
                    data.Gold = Convert.ToDecimal(XEle1.Attribute("Rate").Value);
                    data.GoldAmount = Convert.ToDecimal(XEle1.Attribute("Gross").Value);
                    if(XEle1.Attribute("AddlDiscRate")!=null)
                    data.WastagePercentage = Convert.ToDecimal(XEle1.Attribute("AddlDiscRate").Value);
                    if (XEle1.Attribute("AddlDisc") != null)
                        data.WastageGrams = Convert.ToDecimal(XEle1.Attribute("AddlDisc").Value);
                    data.WastageAmount = Convert.ToDecimal(XEle1.Attribute("GrossMinusDisc").Value);

                    // Optional jewellery columns keep the row's default values when their
                    // attribute is missing.
                    if (XEle1.Attribute("MarginRate") != null)
                        data.AmountPlusWastageAmount = Convert.ToDecimal(XEle1.Attribute("MarginRate").Value);

                    if (XEle1.Attribute("FreeQty") != null)
                        data.StoneCarat = Convert.ToDecimal(XEle1.Attribute("FreeQty").Value);
                    if (XEle1.Attribute("FreeCF") != null)
                        data.StoneCF = Convert.ToDecimal(XEle1.Attribute("FreeCF").Value);
                    if (XEle1.Attribute("SHEdCessRate") != null)
                        data.StonesCharges = Convert.ToDecimal(XEle1.Attribute("SHEdCessRate").Value);
                    if (XEle1.Attribute("SHEdCess") != null)
                        data.StonesWeight = Convert.ToDecimal(XEle1.Attribute("SHEdCess").Value);
                    if (XEle1.Attribute("AddlDuty") != null)
                    {
                        // TotalAmount is read back from AddlDuty, one of the two attributes it was
                        // saved into.
                        data.TotalAmount = Convert.ToDecimal(XEle1.Attribute("AddlDuty").Value);
                    }
                    data.Executive = lh.GetCommonMstData(XEle1.Attribute("ExecutiveId").Value);
                    // The row is added before its stones are filled. The collection holds the same
                    // object, so the stone changes below still show in the grid.
                    _bodyDataSource.Add(data);
                    if (LoginUserOptions.EnableRMA)
                    {
                        if (XEle1.HasElements)
                        {
                            // Loaded stones replace the row's default stone list only when the
                            // element has children.
                            data.StonesDataSource.Clear();
                            foreach (XElement xele in XEle1.Elements())
                            {
                                if (xele.Name.ToString() == "StoneData")
                                {
                                    StoneDeatilsData SD = new StoneDeatilsData();
                                    SD.Stone = lh.GetMasterDataFromDataBaseUsingMstId(xele.Attribute("Item").Value);
                                    SD.StoneCarat = Convert.ToDecimal(xele.Attribute("NetWeight").Value);
                                    SD.StoneCF = Convert.ToDecimal(xele.Attribute("CurrentRate").Value);
                                    SD.StoneWeight = Convert.ToDecimal(xele.Attribute("Weight").Value);
                                    SD.StoneCharge = Convert.ToDecimal(xele.Attribute("EligibleAmount").Value);
                                    SD.TotalValue = Convert.ToDecimal(xele.Attribute("AmountGiven").Value);
                                    data.StonesDataSource.Add(SD);
                                }
                            }

                            // A blank stone entry row is added after loaded stones, to match the
                            // grid convention that the stone export skips.
                            if (data.StonesDataSource != null && data.StonesDataSource.Count > 0)
                            {
                                data.StonesDataSource.Add(new StoneDeatilsData());
                            }
                        }
                    }

                }
            }
            // Re-adds the trailing blank entry row after the loaded rows.
            DependencyDataBindingProcess();
        }

        #endregion

        #endregion

        #region UI Events

        /// <summary>
        /// To Add a new empty row with the header Executive to the Body Panel.
        /// </summary>
        public void DependencyDataBindingProcess()
        {
            // The new row is given the header's Executive object itself, not a copy, so it starts
            // with the header executive.
            JewelleryStockTransfersBodyData data = new JewelleryStockTransfersBodyData(this);
            // Takes the header executive at the time the row is created. Rows added earlier keep
            // the executive they already have.
            CommonMstData _headerDataExecutive = _headerData.Executive;
            data.Executive = _headerDataExecutive;
            data.Executive.Name = _headerDataExecutive.Name;

            // Appending at the end keeps the rule that the last row is the blank entry row.
            _bodyDataSource.Add(data);
        }

        /// <summary>
        /// To Clear the Body Panel Values in the UI for Clear Button Click)
        /// </summary>
        public void ClearingProductsBodyValues()
        {
            // Leaves the grid with exactly one blank row.
            _bodyDataSource.Clear();
            DependencyDataBindingProcess();
        }

        /// <summary>
        /// To Update the values in the Footer Panel Values.
        /// </summary>
        public void UpdateFooterData()
        {

            // Sums every row, including the trailing blank row, which adds nothing while it is
            // empty. WastagePercentage is summed like the other columns, not averaged.
            _summaryData.Qty = _bodyDataSource.Sum(x => x.Qty);
            _summaryData.RawWeight = _bodyDataSource.Sum(x => x.RawWeight);
            _summaryData.GrossWeight = _bodyDataSource.Sum(x => x.GrossWeight);
            _summaryData.Gold = _bodyDataSource.Sum(x => x.Gold);
            _summaryData.GoldAmount = _bodyDataSource.Sum(x => x.GoldAmount);
            _summaryData.ActualWeight = _bodyDataSource.Sum(x => x.ActualWeight);
            _summaryData.WastagePercentage = _bodyDataSource.Sum(x => x.WastagePercentage);
            _summaryData.WastageGrams = _bodyDataSource.Sum(x => x.WastageGrams);
            _summaryData.WastageAmount = _bodyDataSource.Sum(x => x.WastageAmount);
            _summaryData.AmountPlusWastageAmount = _bodyDataSource.Sum(x => x.AmountPlusWastageAmount);
            _summaryData.MakingCharges = _bodyDataSource.Sum(x => x.MakingCharges);
            _summaryData.StonesWeight = _bodyDataSource.Sum(x => x.StonesWeight);
            _summaryData.StonesCharge = _bodyDataSource.Sum(x => x.StonesCharges);
            _summaryData.GrossPlusWstWeight = _bodyDataSource.Sum(x => x.GrossPlusWstWeight);
            _summaryData.TotalAmount = _bodyDataSource.Sum(x => x.TotalAmount);
            _summaryData.UnitWeight = _bodyDataSource.Sum(x => x.UnitWeight);
            _summaryData.TotalWeight = _bodyDataSource.Sum(x => x.TotalWeight);
        }
        /// <summary>
        /// To Clear the Data in the textBox.
        /// </summary>
        public void ClearingTextFields()
        {
            // Clears only the header text fields, attachments and voucher numbering. Branch,
            // location, bin and other selections are kept, as are the body rows.
            _headerData.RefBillNo = string.Empty;
            _headerData.Broker = string.Empty;
            _headerData.Waybill = string.Empty;
            _headerData.Vehicle = string.Empty;
            _headerData.Driver = string.Empty;
            _headerData.Remarks = string.Empty;
            DocumentAttachmentClearProcess();
            _headerData.VoucherSeries = string.Empty;

            // VoucherNo and Import are set back to 0.
            _headerData.VoucherNo = 0;
            _headerData.Import = 0;
        }

        /// <summary>
        /// Product and It's Qty dictionary which is used in TransactionsHelper to get Current credit and Stock ledger data in Product Ledger Report.
        /// </summary>
        /// <returns></returns>
        public Dictionary<long, decimal> GetProductQtyDictionary()
        {
            // Gives each product's total outward quantity as a negative number. Rows are merged by
            // product Id, whatever their unit.
            Dictionary<long, decimal> productQtyDict = new Dictionary<long, decimal>();

            foreach (JewelleryStockTransfersBodyData data in _bodyDataSource)
            {
                // The blank entry row and rows with zero Qty are left out by this check.
                if (data.Product != null && data.Product.Id > 0 && data.Qty != 0)
                {
                    if (!productQtyDict.Keys.Contains(data.Product.Id))
                    {
                        // Source quantities are negative and summed per product. Example: rows of
                        // 2 and 3 of one product give -5.
                        productQtyDict.Add(data.Product.Id, -data.Qty);
                    }
                    else
                    {
                        productQtyDict[data.Product.Id] -= data.Qty;
                    }
                }
            }

            return productQtyDict;

        }

        /// <summary>
        /// Product and It's Qty dictionary which is used in TransactionsHelper to get Current credit and Stock ledger data in Product Ledger Report.
        /// </summary>
        /// <returns></returns>
        public Dictionary<long, decimal> GetToBranchProductQtyDictionary()
        {
            // Gives each product's total inward quantity for the destination.
            Dictionary<long, decimal> productQtyDict = new Dictionary<long, decimal>();

            foreach (JewelleryStockTransfersBodyData data in _bodyDataSource)
            {
                // Mirror of GetProductQtyDictionary for the destination: the same rows give +5.
                // Rows with no product or a Qty of zero are left out.
                if (data.Product != null && data.Product.Id > 0 && data.Qty != 0)
                {
                    if (!productQtyDict.Keys.Contains(data.Product.Id))
                    {
                        productQtyDict.Add(data.Product.Id, data.Qty);
                    }
                    else
                    {
                        productQtyDict[data.Product.Id] += data.Qty;
                    }
                }
            }

            return productQtyDict;

        }

        #endregion

        #region Batch Import Save Process

        /// <summary>
        /// For import saving, date, voucher type, executive, reference and transport fields come
        /// from the given row, because each imported voucher carries its own values. Branch,
        /// currency, rate and bin still come from the screen header.
        /// </summary>
        public XElement GetHeaderDataXElementForImortSave(JewelleryStockTransfersBodyData data)
        {
            // Builds the same Header shape as GetHeaderDataXElement, so the import save and the
            // screen save produce headers with the same attributes.
            XElement root = new XElement("Header");

            XElement headerData
                = new XElement("HeaderData",
                    new XAttribute("MenuItemId", _menuItemId),
                    new XAttribute("TransId", _transId),
                    new XAttribute("Date", data.DateAsString),
                    new XAttribute("DueDate", DateTime.Now.ToString("yyyy-MM-dd").ToString()),
                    new XAttribute("BranchId", _headerData.Branch.Id),
                    new XAttribute("LocationId", _headerData.Location.Id),
                    new XAttribute("WarehouseId", 0),
                    new XAttribute("AccountId", 0),
                    new XAttribute("ContraAccountId", 0),
                    new XAttribute("VATAccountId", 0),
                    new XAttribute("RoundoffAccountId", 0),
                    new XAttribute("VoucherTypeId", data.VoucherType.Id),
                    new XAttribute("ExecutiveId", data.Executive.Id),
                    new XAttribute("DepartmentId", 0),
                    new XAttribute("DivisionId", 0),
                    new XAttribute("ProjectId", 0),
                    new XAttribute("ProfitCentreId", 0),
                    new XAttribute("CostCentreId", 0),
                    new XAttribute("AreaId", 0),
                    new XAttribute("BeatId", 0),
                    new XAttribute("RouteId", 0),
                    new XAttribute("TaxTypeId", 0),
                    new XAttribute("PriceListId", _headerData.PriceList.Id),
                    new XAttribute("AgentId", 0),
                    new XAttribute("TransporterId", 0),
                    new XAttribute("OrderVNoId", 0),
                    new XAttribute("MRVNoId", 0),

                    new XAttribute("RefBillNo", data.RefBillNo),
                    new XAttribute("RefBillDate", data.RefBillDateAsString),
                    new XAttribute("LRNo", string.Empty),
                    new XAttribute("LRDate", DateTime.Now.ToString("yyyy-MM-dd").ToString()),
                    new XAttribute("Remarks", data.Remarks),

                    new XAttribute("CSTAccountId", 0),
                    new XAttribute("TaxClassId", 0),
                    new XAttribute("ServiceTaxAccountId", 0),
                    new XAttribute("BEDAccountId", 0),
                    new XAttribute("EdCessAccountId", 0),
                    new XAttribute("SHEdCessAccountId", 0),

                    new XAttribute("Broker", data.Broker),
                    new XAttribute("Waybill", data.Waybill),
                    new XAttribute("Vehicle", data.Vehicle),
                    new XAttribute("Driver", data.Driver),

                    new XAttribute("CurrencyId", _headerData.Currency.Id),
                    new XAttribute("ExchangeRateTypeId", _headerData.ExchangeRateType.Id),
                    new XAttribute("ExchangeRate", _headerData.ExchangeRate),
                    new XAttribute("BinId", _headerData.StorageBin.Id),
                    new XAttribute("BRSStatus", string.Empty),
                    new XAttribute("BRSClearDate", LoginUserSession._defaultDate)
                    );


            root.Add(headerData);
            return root;
        }

        public XElement GetProductsDataXElementRowWiseForImportSave(List<JewelleryStockTransfersBodyData> filterList)
        {
            // Unlike the screen builder, this uses the generic MRP, MRPAmount, Rate and Gross
            // fields. Jewellery columns, stones and bins are written as zero, while SizeId and
            // ColorId take the row's Size and Color.
            XElement root = new XElement("Products");

            int rowIndex = 0;

            // An import list has no blank entry row, so every row is saved and numbered from 1.
            foreach (JewelleryStockTransfersBodyData data in filterList)
            {

                rowIndex += 1;


                // The row is numbered as it is saved, with no blank row to skip.
                data.RNo = rowIndex;
                XElement productsData
                    = new XElement("ProductsData",
                        new XAttribute("MenuItemId", _menuItemId),
                        new XAttribute("TransId", _transId),
                        new XAttribute("RNo", rowIndex),
                        new XAttribute("PendingId", 0),
                        new XAttribute("ProductId", data.Product.Id),
                        new XAttribute("ContraAccountId", 0),
                        new XAttribute("UnitId", data.Unit.Id),
                        new XAttribute("Qty", data.Qty),
                        new XAttribute("CF", data.CF),
                        new XAttribute("FreeUnitId", 0),
                        new XAttribute("FreeQty", 0),
                        new XAttribute("FreeCF", 0),
                        new XAttribute("MRP", data.MRP),
                        new XAttribute("MRPAmount", data.MRPAmount),
                        new XAttribute("Rate", data.Rate),
                        new XAttribute("Gross", data.Gross),
                        new XAttribute("DiscRate", 0.00),
                        new XAttribute("Disc", 0.00),
                        new XAttribute("AddlDiscRate", 0.00),
                        new XAttribute("AddlDisc", 0.00),
                        new XAttribute("GrossMinusDisc", 0.00),
                        new XAttribute("AssVal", 0.00),
                        new XAttribute("ServiceTaxRate", 0.00),
                        new XAttribute("ServiceTax", 0.00),
                        new XAttribute("BEDRate", 0.00),
                        new XAttribute("BED", 0.00),
                        new XAttribute("EdCessRate", 0.00),
                        new XAttribute("EdCess", 0.00),
                        new XAttribute("SHEdCessRate", 0.00),
                        new XAttribute("SHEdCess", 0.00),
                        new XAttribute("CSTRate", 0.00),
                        new XAttribute("CST", 0.00),
                        new XAttribute("VATRate", 0.00),
                        new XAttribute("VAT", 0.00),
                        new XAttribute("Net", 0.00),
                        new XAttribute("ExecutiveId", data.Executive.Id),
                        new XAttribute("DepartmentId", 0),
                        new XAttribute("DivisionId", 0),
                        new XAttribute("ProjectId", 0),
                        new XAttribute("ProfitCentreId", 0),
                        new XAttribute("CostCentreId", data.CostCentre.Id),
                        new XAttribute("BinId", 0),
                        new XAttribute("WarehouseId", 0),
                        new XAttribute("AreaId", 0),
                        new XAttribute("BeatId", 0),
                        new XAttribute("RouteId", 0),
                        new XAttribute("LocationId", 0),
                        new XAttribute("AgentId", 0),
                        new XAttribute("TransporterId", 0),
                        new XAttribute("LineInfo", data.LineInfo),
                        new XAttribute("SizeId", data.Size.Id),
                        new XAttribute("ColorId", data.Color.Id),
                        new XAttribute("DueDate", DateTime.Now),
                        new XAttribute("Narration1", data.Narration1),
                        new XAttribute("Narration2", string.Empty),
                        new XAttribute("Narration3", string.Empty),

                        new XAttribute("Narration4", data.Narration4),

                        new XAttribute("Narration5", data.Narration5),
                        new XAttribute("Date1", DateTime.Now.ToString("yyyy-MM-dd").ToString()),
                        new XAttribute("Date2", DateTime.Now.ToString("yyyy-MM-dd").ToString()),
                        new XAttribute("Date3", DateTime.Now.ToString("yyyy-MM-dd").ToString()),
                        new XAttribute("CustomsDutyRate", 0),
                        new XAttribute("CustomsDuty", 0),
                        new XAttribute("AddlDutyRate", 0),
                        new XAttribute("AddlDuty", 0),
                        new XAttribute("TypeId", 0),
                        new XAttribute("SubTypeId", 0),
                        new XAttribute("StyleId", 0),
                        new XAttribute("VariantId", 0),
                        new XAttribute("MarginRate", 0),
                        new XAttribute("SDiscRate", 0),
                        new XAttribute("RackId", data.Rack.Id),
                        new XAttribute("StyleNo", data.StyleNo),
                        new XAttribute("UPLUG", data.UPLUG)

                        );

                // One ProductsData element per list entry, so an empty list gives an empty
                // Products element.
                root.Add(productsData);
            }

            return root;
        }
        /// <summary>
        /// Generating Product Ledger Value of given Body Panel Data as XElement and returns to  PurchaseInvoiceView.
        /// </summary>
        /// <returns></returns>
        public XElement GetStockLedgerDataXElementRowWiseForImportSave(List<JewelleryStockTransfersBodyData> filterList)
        {
            // Import ledger pairs use each row's own date and Gross value. Both sides carry the
            // same Size and Color and the row's CostCentre.
            XElement loginValues = new XElement("StockLedger");

            int rowIndex = 0;
            foreach (JewelleryStockTransfersBodyData data in filterList)
            {

                rowIndex += 1;

                XElement outwardQuantityStockLedgerData = new VoucherDataHelper().GetStockLedgerDataXElement(_menuItemId, _transId,
                    rowIndex,
                    data.DateAsString,
                    _headerData.Branch.Id,
                    _headerData.Location.Id,
                    data.Product.Id,
                    0,
                    0,
                    data.QtyInBase,
                    data.Gross,
                    data.Size.Id,
                    data.Color.Id,
                    _headerData.StorageBin.Id,
                    data.CostCentre.Id,
                    string.Empty,
                    0);

                XElement inwardQuantityStockLedgerData = new VoucherDataHelper().GetStockLedgerDataXElement(_menuItemId, _transId,
                    rowIndex,
                    data.DateAsString,
                    _headerData.ToBranch.Id,
                    _headerData.ToLocation.Id,
                    data.Product.Id,
                    data.QtyInBase,
                    data.Gross,
                    0,
                    0,
                    data.Size.Id,
                    data.Color.Id,
                    _headerData.ToStorageBin.Id,
                    data.CostCentre.Id,
                    string.Empty,
                    0);

                // Two entries per imported row, outward then inward, sharing one row number.
                loginValues.Add(outwardQuantityStockLedgerData, inwardQuantityStockLedgerData);

            }

            return loginValues;
        }

        /// <summary>
        /// Generating Stock Valuation Value of given Body Panel Data as XElement and returns to PurchaseInvoiceView.
        /// </summary>
        /// <returns></returns>
        public XElement GetStockValuationDataXElementRowWiseForImportSave(List<JewelleryStockTransfersBodyData> filterList)
        {
            // Import valuation pairs value each row at Gross times the header exchange rate.
            // Example: Gross 200 at rate 2 gives 400.
            XElement root = new XElement("StockValuation");

            int rowIndex = 0;

            foreach (JewelleryStockTransfersBodyData data in filterList)
            {

                rowIndex += 1;

                // Valuation on import uses the header date, while the import stock ledger uses
                // each row's date.
                XElement outWardXelement = new VoucherDataHelper().GetStockValuationDataXElement(_menuItemId, _transId,
                     rowIndex,
                     _headerData.DateAsString,
                     _headerData.StorageBin.Id,
                     data.Product.Id,
                     0.0m, 0.0m, 0.0m,
                     data.QtyInBase,
                     data.Gross,
                     data.Gross * _headerData.ExchangeRate,
                     _headerData.Currency.Id,
                     _headerData.ExchangeRate,
                     0);
                XElement inWardXelement = new VoucherDataHelper().GetStockValuationDataXElement(_menuItemId, _transId,
                    rowIndex,
                    _headerData.DateAsString,
                    _headerData.ToStorageBin.Id,
                    data.Product.Id,
                    data.QtyInBase,
                    data.Gross,
                    data.Gross * _headerData.ExchangeRate,
                    0.0m, 0.0m, 0.0m,
                    _headerData.Currency.Id,
                    _headerData.ExchangeRate,
                    0);

                // Outward and inward entries are added as a pair for each imported row.
                root.Add(outWardXelement, inWardXelement);
            }
            return root;
        }
        #endregion

        #region Add Data from RMA

        /// <summary>
        /// To Add Scanned Barcode Details to the DataGrid.
        /// </summary>
        /// <param name="xele"></param>
        public void AddRMADatatoDataGrid(XElement xele, bool editMode)
        {
            // Any failure, such as a missing required attribute or a value that cannot be
            // converted, is shown in an error box. Changes already written to the blank row stay
            // in place.
            try
            {
                // A scanned barcode is written into the trailing blank entry row unless it matches
                // a row that already exists.
                JewelleryStockTransfersBodyData data = _bodyDataSource[_bodyDataSource.Count - 1];
                if (data != null)
                {
                    // If neither ProductId nor Product is in the scan, product remains this new
                    // object and the Id check below decides what happens.
                    CommonMstData product = new CommonMstData();
                    CommonMstData unit = new CommonMstData();
                    decimal qty = 0;

                    if (xele.Attribute("Barcode") != null)
                        data.LineInfo = xele.Attribute("Barcode").Value;
                    if (xele.Attribute("ProductId") != null)
                        product = lh.GetMasterDataFromDataBaseUsingMstId(xele.Attribute("ProductId").Value);
                    // A Product name, when present, overrides ProductId, and a Unit name overrides
                    // UnitId.
                    if (xele.Attribute("Product") != null)
                        product = lh.GetMasterDataFromDataBaseUsingName(
                            xele.Attribute("Product").Value, Convert.ToInt32(MstTypeId.Product));
                    if (xele.Attribute("UnitId") != null)
                        unit = lh.GetCommonMstData(xele.Attribute("UnitId").Value);
                    if (xele.Attribute("Unit") != null)
                        unit = lh.GetCommonMstDataByMstName(xele.Attribute("Unit").Value);
                    if (xele.Attribute("Qty") != null)
                        qty = Convert.ToDecimal(xele.Attribute("Qty").Value);



                    // A scan that resolves to no product (Id 0 or less) goes no further.
                    if (product.Id > 0)
                    {
                        MstBaseUnitData mstBaseUnitData = new MasterPropertiesHelper().GetMstBaseUnitDataByGivenId(product.Id);

                        // Without a unit, the product's base unit is used so that matching and
                        // rate lookup have a unit.
                        if (unit.Id == 0)
                            unit = mstBaseUnitData.BaseUnit;

                        // The collection still contains the blank entry row, so it is also a
                        // candidate in the matching below.
                        List<JewelleryStockTransfersBodyData> filteredList = new List<JewelleryStockTransfersBodyData>();
                        // For these modes, barcode products also need rates, expiry, margin and
                        // discount to match before a scan counts as the same row. Otherwise
                        // identity, unit, barcode, colour, size, rack, style and UPLUG are enough.
                        // These attributes must be present in the scan XML, except ColorId,
                        // SizeId, RackId, StyleNo and UPLUG, which match any row when missing.
                        if ((LoginUserOptions.EnableSM || LoginUserOptions.EnableGarments || LoginUserOptions.EnableFootwear) && bvh.ValidationForAllBarcodeTypes(mstBaseUnitData.IsSerialNoProduct))
                        {
                            filteredList = _bodyDataSource
                                .Where(x => x.Product.Id.Equals(product.Id)
                                    && x.Unit.Id.Equals(unit.Id)
                                    && x.LineInfo.ToLower().Equals(xele.Attribute("Barcode").Value.ToLower())
                                    && x.MRP.Equals(Convert.ToDecimal(xele.Attribute("MRP").Value))
                                    && x.PRate.Equals(Convert.ToDecimal(xele.Attribute("PRate").Value))
                                    && x.SalesRate.Equals(Convert.ToDecimal(xele.Attribute("SalesRate").Value))
                                    && x.ExpiryDate.Date.Equals(Convert.ToDateTime(xele.Attribute("ExpiryDate").Value).Date)
                                    && x.MarginPercentage.Equals(Convert.ToDecimal(xele.Attribute("MarginRate").Value))
                                    && x.SaleDiscPercentage.Equals(Convert.ToDecimal(xele.Attribute("SDiscRate").Value))
                                    && (xele.Attribute("ColorId") == null || x.Color.Id.ToString().Equals(xele.Attribute("ColorId").Value))
                                    && (xele.Attribute("SizeId") == null || x.Size.Id.ToString().Equals(xele.Attribute("SizeId").Value))
                                    && (xele.Attribute("RackId") == null || x.Rack.Id.ToString().Equals(xele.Attribute("RackId").Value))
                                    && (xele.Attribute("StyleNo") == null || x.StyleNo.ToLower().Equals(xele.Attribute("StyleNo").Value.ToLower()))
                                    && (xele.Attribute("UPLUG") == null || Convert.ToInt32(xele.Attribute("UPLUG").Value).Equals(x.UPLUG))
                                    ).ToList();
                        }
                        else
                        {
                            filteredList = _bodyDataSource
                                 .Where(x => x.Product.Id.Equals(product.Id)
                                     && x.Unit.Id.Equals(unit.Id)
                                     && x.LineInfo.ToLower().Equals(xele.Attribute("Barcode").Value.ToLower())
                                     && (xele.Attribute("ColorId") == null || x.Color.Id.ToString().Equals(xele.Attribute("ColorId").Value))
                                     && (xele.Attribute("SizeId") == null || x.Size.Id.ToString().Equals(xele.Attribute("SizeId").Value))
                                     && (xele.Attribute("RackId") == null || x.Rack.Id.ToString().Equals(xele.Attribute("RackId").Value))
                                     && (xele.Attribute("StyleNo") == null || x.StyleNo.ToLower().Equals(xele.Attribute("StyleNo").Value.ToLower()))
                                     && (xele.Attribute("UPLUG") == null || Convert.ToInt32(xele.Attribute("UPLUG").Value).Equals(x.UPLUG))
                                     ).ToList();
                        }



                        if (filteredList != null && filteredList.Count > 0)
                        {
                            // When editing, the quantity already pending on the voucher is added
                            // to the allowed quantity, so items already saved can be scanned
                            // again.
                            if (editMode)
                                qty += filteredList[0].PendingRaisedQty;

                            // Example: for a non-item-wise product, a matching row with Qty 1
                            // against an allowed quantity of 1 is rejected. In edit mode with 1
                            // pending, the allowed quantity becomes 2, so the scan is accepted and
                            // Qty rises to 2.
                            MstBaseUnitData filteredListMbu = new MasterPropertiesHelper().GetMstBaseUnitDataByGivenId(filteredList[0].Product.Id);

                            // A matching row that is not item-wise is rejected once its Qty
                            // reaches the allowed quantity. An item-wise product always adds one
                            // more.
                            if ((!filteredListMbu.IsSerialNoProduct.Equals((long)BarcodeTypeId.ItemWise) && filteredList[0].Qty >= qty))
                            {
                                DataLibCustomMessageBox customBox = new DataLibCustomMessageBox(MessageType.Error, "Already scanned or Qty exceeded.");
                                customBox.ShowDialog();
                            }
                            else
                            {
                                // Each accepted scan adds exactly one, whatever Qty the scan
                                // carried.
                                filteredList[0].Qty = filteredList[0].Qty + 1;
                                // The balance is refreshed the same way as in the negative-stock
                                // check: pending quantity is added back only while the source bin
                                // is still the edited voucher's bin.
                                if (_headerData.StorageBin.Id == _headerData.EditBinId)
                                {
                                    filteredList[0].Balance =
                                        filteredList[0].GetBarcodeProductBalanceByBranchAndLocation(_headerData.Branch.Id,
                                                            _headerData.Location.Id, _headerData.StorageBin.Id, filteredList[0].Product) + filteredList[0].PendingRaisedQty;
                                }
                                else
                                {
                                    filteredList[0].Balance =
                                        filteredList[0].GetBarcodeProductBalanceByBranchAndLocation(_headerData.Branch.Id,
                                                            _headerData.Location.Id, _headerData.StorageBin.Id, filteredList[0].Product);
                                }

                                // With GetBarcodePurchaseRate equal to 1, the rate comes from the
                                // scan's PRate. Otherwise it comes from the product's rate master.
                                if (_headerData.GetBarcodePurchaseRate == 1)
                                {
                                    if (xele.Attribute("PRate") != null)
                                        data.Rate = Convert.ToDecimal(xele.Attribute("PRate").Value);
                                }
                                else
                                {
                                    // Uses the newest rate that is effective on the voucher date
                                    // for the header price list and this unit. Rates dated after
                                    // the voucher date are ignored.
                                    List<ItemRatesData> itemRates = new MasterPropertiesHelper().GetMstRatesDataByGivenId(data.Product.Id);
                                    if (itemRates.Count > 0)
                                    {
                                        var query = itemRates
                                        .OrderByDescending(rd => rd.EffectiveFrom)
                                        .Where(rd => rd.EffectiveFrom <= _headerData.Date)
                                        .Where(rd => rd.PriceList.Id.Equals(_headerData.PriceList.Id))
                                        .Where(rd => rd.Unit.Id.Equals(unit.Id));

                                        // The list is sorted newest first, so the first element is
                                        // the latest rate that is not after the voucher date.
                                        List<ItemRatesData> itemRateList = query.ToList();

                                        if (itemRateList.Count > 0)
                                        {
                                            data.Rate = itemRateList[0].Rate;
                                        }
                                    }
                                }

                                // Totals are recomputed after the quantity change.
                                UpdateFooterData();
                                // Cleared so that the next scan starts without a serial.
                                _headerData.SerialNo = string.Empty;
                            }

                        }
                        else
                        {
                            // New row: the scanned colour and size become both the source and the
                            // new (destination) values.
                            data.Product = product;
                            // The same scanned colour and size are set on both the source and
                            // destination fields.
                            if (xele.Attribute("ColorId") != null)
                            {
                                data.Color = lh.GetCommonMstData(xele.Attribute("ColorId").Value);
                                data.NewColor = lh.GetCommonMstData(xele.Attribute("ColorId").Value);
                            }
                            if (xele.Attribute("SizeId") != null)
                            {
                                data.Size = lh.GetCommonMstData(xele.Attribute("SizeId").Value);
                                data.NewSize = lh.GetCommonMstData(xele.Attribute("SizeId").Value);
                            }
                            if (xele.Attribute("BrandId") != null)
                                data.Brand = lh.GetCommonMstData(xele.Attribute("BrandId").Value);
                            if (xele.Attribute("CategoryId") != null)
                                data.Category = lh.GetCommonMstData(xele.Attribute("CategoryId").Value);
                            if (xele.Attribute("SubCategoryId") != null)
                                data.SubCategory = lh.GetCommonMstData(xele.Attribute("SubCategoryId").Value);
                            if (xele.Attribute("TypeId") != null)
                                data.Type = lh.GetCommonMstData(xele.Attribute("TypeId").Value);
                            if (xele.Attribute("SubTypeId") != null)
                                data.SubType = lh.GetCommonMstData(xele.Attribute("SubTypeId").Value);
                            if (xele.Attribute("StyleId") != null)
                                data.Style = lh.GetCommonMstData(xele.Attribute("StyleId").Value);
                            if (xele.Attribute("VariantId") != null)
                                data.Variant = lh.GetCommonMstData(xele.Attribute("VariantId").Value);
                            if (xele.Attribute("ConsignmentNo") != null)
                                data.ConsignmentNo = xele.Attribute("ConsignmentNo").Value;
                            if (xele.Attribute("PartNo2") != null)
                                data.PartNo2 = xele.Attribute("PartNo2").Value;
                            if (xele.Attribute("ExpiryDate") != null)
                            {
                                data.ExpiryDate = Convert.ToDateTime(xele.Attribute("ExpiryDate").Value);
                            }
                            // The unit is set only when one was found; otherwise the row keeps its
                            // current unit.
                            if (unit.Id > 0)
                                data.Unit = unit;
                            // A new row always starts at one piece.
                            data.Qty = 1;
                            // Jewellery fields are filled from generic barcode attributes: PRate →
                            // RawWeight, Rate → Gold, RatioWithoutVAT → WastagePercentage,
                            // RatioWithVAT → WastageGrams, MRP → MakingCharges, SchemeQty →
                            // StoneCarat, MarginRate → StonesCharges, SDiscRate → StonesWeight.
                            if (xele.Attribute("PRate") != null)
                            {
                                data.RawWeight = Convert.ToDecimal(xele.Attribute("PRate").Value);
                            }
                            if (xele.Attribute("Rate") != null)
                            {
                                data.Gold = Convert.ToDecimal(xele.Attribute("Rate").Value);
                            }
                            if (xele.Attribute("SchemeDiscRate") != null)
                            {
                                data.GivenPercentage = Convert.ToDecimal(xele.Attribute("SchemeDiscRate").Value);
                            }

                            if (xele.Attribute("SalesRate") != null)
                            {
                                data.SalesRate = Convert.ToDecimal(xele.Attribute("SalesRate").Value);
                            }

                            if (xele.Attribute("RatioWithoutVAT") != null)
                            {
                                data.WastagePercentage = Convert.ToDecimal(xele.Attribute("RatioWithoutVAT").Value);
                            }

                            if (xele.Attribute("RatioWithVAT") != null)
                            {
                                data.WastageGrams = Convert.ToDecimal(xele.Attribute("RatioWithVAT").Value);
                            }

                            if (xele.Attribute("MRP") != null)
                            {
                                data.MakingCharges = Convert.ToDecimal(xele.Attribute("MRP").Value);
                            }
                            if (xele.Attribute("SchemeQty") != null)
                                data.StoneCarat = Convert.ToDecimal(xele.Attribute("SchemeQty").Value);

                            if (xele.Attribute("MarginRate") != null)
                                data.StonesCharges = Convert.ToDecimal(xele.Attribute("MarginRate").Value);

                            if (xele.Attribute("SDiscRate") != null)
                                data.StonesWeight = Convert.ToDecimal(xele.Attribute("SDiscRate").Value);


                            if (xele.Attribute("CurrencyId") != null)
                            {
                                // As in BodyFillingValues, only the Id of the row's existing
                                // Currency object is changed.
                                data.Currency.Id = Convert.ToInt64(xele.Attribute("CurrencyId").Value);
                            }
                            if (xele.Attribute("ExchangeRate") != null)
                            {
                                data.ExchangeRate = Convert.ToDecimal(xele.Attribute("ExchangeRate").Value);
                            }

                            if (xele.Attribute("RackId") != null)
                                data.Rack = lh.GetCommonMstData(xele.Attribute("RackId").Value);
                            if (xele.Attribute("StyleNo") != null)
                                data.StyleNo = xele.Attribute("StyleNo").Value;
                            if (xele.Attribute("UPLUG") != null)
                                data.UPLUG = Convert.ToInt32(xele.Attribute("UPLUG").Value);
                            // Only a header executive with an Id above 0 replaces the one the row
                            // already has.
                            if (_headerData.Executive != null && _headerData.Executive.Id > 0)
                            {
                                data.Executive = _headerData.Executive;
                            }
                            // The balance is read for the header's source branch, location and
                            // bin.
                            data.Balance = data.GetBarcodeProductBalanceByBranchAndLocation(_headerData.Branch.Id,
                                _headerData.Location.Id, _headerData.StorageBin.Id,
                                data.Product);
                            // The new blank entry row is added before GetStoneDetails, which still
                            // needs SerialNo, so SerialNo is cleared only afterwards.
                            DependencyDataBindingProcess();

                            // Stones are read for this row after the new blank row exists, using
                            // the serial still held in the header.
                            GetStoneDetails(data);
                            UpdateFooterData();

                            _headerData.SerialNo = string.Empty;
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                DataLibCustomMessageBox customBox = new DataLibCustomMessageBox(MessageType.Error, ex.Message);
                customBox.ShowDialog();
            }
        }

        /// <summary>
        /// Replaces the row's stones with those stored for the scanned barcode and sets the row's
        /// StoneCarat to their total.
        /// </summary>
        private void GetStoneDetails(JewelleryStockTransfersBodyData data)
        {
            // Does nothing without a scanned serial. An empty database reply leaves the stone list
            // as it was.
            if (!string.IsNullOrEmpty(_headerData.SerialNo))
            {
                // The request carries the serial as BarcodeString, plus two MenuData entries with
                // the barcode printing and barcode id search menu ids.
                XElement BarCodeSelectDataXEle = new XElement("StoneDetails",
                    new XElement("StoneDetailsData",
                    new XAttribute("BarcodeString", (_headerData.SerialNo))));

                BarCodeSelectDataXEle.Add(new XElement("MenuData", new XAttribute("MenuItemId", (Convert.ToInt32(MenuItemId.BarCodePrinting)))));
                BarCodeSelectDataXEle.Add(new XElement("MenuData", new XAttribute("MenuItemId", (Convert.ToInt32(MenuItemId.BarcodeIdSearch)))));
                // Calls the GetStoneDetailsFromBarcodeAttributes stored procedure as a
                // DataValidation transaction and gets back an XML string.
                string barCodeSelectOutputXEle = dch.GetResultFromDataBase(Enum.GetName(typeof(SPName), SPName.GetStoneDetailsFromBarcodeAttributes), BarCodeSelectDataXEle, Enum.GetName(typeof(TransType), TransType.DataValidation));

                if (!string.IsNullOrEmpty(barCodeSelectOutputXEle))
                {
                    // A reply that is not valid XML throws here. When called from
                    // AddRMADatatoDataGrid, the caller's catch shows the error.
                    XElement barCodeSelectXEle = XElement.Parse(barCodeSelectOutputXEle);
                    // Existing stones are dropped only once a non-empty reply has arrived.
                    data.StonesDataSource.Clear();
                    foreach (XElement XEle2 in barCodeSelectXEle.Elements())
                    {
                        if (XEle2.Name.ToString() == "StoneData")
                        {
                            StoneDeatilsData SD = new StoneDeatilsData();
                            // Each StoneData element must have Item, NetWeight, CurrentRate,
                            // Weight, EligibleAmount and AmountGiven.
                            SD.Stone = lh.GetMasterDataFromDataBaseUsingMstId(XEle2.Attribute("Item").Value);
                            SD.StoneCarat = Convert.ToDecimal(XEle2.Attribute("NetWeight").Value);
                            SD.StoneCF = Convert.ToDecimal(XEle2.Attribute("CurrentRate").Value);
                            SD.StoneWeight = Convert.ToDecimal(XEle2.Attribute("Weight").Value);
                            SD.StoneCharge = Convert.ToDecimal(XEle2.Attribute("EligibleAmount").Value);
                            SD.TotalValue = Convert.ToDecimal(XEle2.Attribute("AmountGiven").Value);
                            data.StonesDataSource.Add(SD);
                        }
                    }
                    if (data.StonesDataSource != null && data.StonesDataSource.Count > 0)
                    {
                        // Adds the blank stone entry row. It holds no stone values, so StoneCarat
                        // is the total of the real stones only.
                        data.StonesDataSource.Add(new StoneDeatilsData());
                    }
                    // Example: stones of 0.5 and 0.25 carat plus the blank entry give a StoneCarat
                    // of 0.75.
                    data.StoneCarat = data.StonesDataSource.Sum(x => x.StoneCarat);

                }
            }
        }

        /// <summary>
        /// To Add the Newly Got Product Details to the DataGrid.
        /// </summary>
        ///
        public void AddProductDatatoDataGrid()
        {

            // The header Product must be set before this is called, because its Id is read here.
            MstBaseUnitData mstBaseUnitData = new MasterPropertiesHelper().GetMstBaseUnitDataByGivenId(_headerData.Product.Id);

            // Manual product entry matches an existing row only on the base unit. A match adds one
            // to Qty instead of adding a new row.
            List<JewelleryStockTransfersBodyData> filteredList = _bodyDataSource.Where(
                     x => x.Product.Id.Equals(_headerData.Product.Id)
                     && x.Unit.Id.Equals(mstBaseUnitData.BaseUnit.Id)).ToList();

            // The match uses only product and base unit, so rows with other units of the same
            // product are not merged.
            if (filteredList != null && filteredList.Count > 0)
            {
                filteredList[0].Qty = filteredList[0].Qty + 1;

                // The balance is recomputed by the same edit-bin rule as in AddRMADatatoDataGrid.
                if (_headerData.StorageBin.Id == _headerData.EditBinId)
                {
                    filteredList[0].Balance =
                        filteredList[0].GetBarcodeProductBalanceByBranchAndLocation(_headerData.Branch.Id,
                                            _headerData.Location.Id, _headerData.StorageBin.Id, filteredList[0].Product) + filteredList[0].PendingRaisedQty;
                }
                else
                {
                    filteredList[0].Balance =
                        filteredList[0].GetBarcodeProductBalanceByBranchAndLocation(_headerData.Branch.Id,
                                            _headerData.Location.Id, _headerData.StorageBin.Id, filteredList[0].Product);
                }
            }
            else
            {
                // Without a match, the product goes into the trailing blank row, which then
                // becomes a real row.
                JewelleryStockTransfersBodyData data = _bodyDataSource[_bodyDataSource.Count - 1];

                // If the blank row's Product is null, nothing is filled and no new blank row is
                // added.
                if (data.Product != null)
                {
                    data.Product = _headerData.Product;
                    data.Qty = 1;
                    data.Balance = data.GetBarcodeProductBalanceByBranchAndLocation(_headerData.Branch.Id,
                                    _headerData.Location.Id, _headerData.StorageBin.Id,
                                    data.Product);
                    // A new blank row is appended so the grid still ends with an empty entry row.
                    DependencyDataBindingProcess();
                }
            }
            // Cleared so that the next product selection is seen as a new entry.
            _headerData.Product = null;

        }
        #endregion

        #region Barcode Xelement

        /// <summary>
        /// Generating Barcode Xelement value the return to View.
        /// </summary>
        /// <returns></returns>
        public XElement GetBarcodeAttributesDataXElement()
        {

            // Builds BarcodeAttributes records only for barcoded rows whose consignment number or
            // VAT ratios differ from the loaded values.
            VoucherDataHelper vdh = new VoucherDataHelper();
            XElement root = new XElement("BarcodeAttributes");

            int bodyRowIndex = 0;
            // Holds the barcodes already written, so a barcode that appears on several changed
            // rows is sent only for its first row.
            List<string> filteredList = new List<string>();
            foreach (JewelleryStockTransfersBodyData data in _bodyDataSource)
            {
                if (bodyRowIndex < _bodyDataSource.Count - 1)
                {
                    bodyRowIndex += 1;
                    MstBaseUnitData mstBaseUnitData = new MasterPropertiesHelper().GetMstBaseUnitDataByGivenId(data.Product.Id);
                    if (bvh.ValidationForAllBarcodeTypes(mstBaseUnitData.IsSerialNoProduct))
                    {
                        // Each barcode is sent once, and only when consignment or VAT ratios
                        // differ from the values it was loaded with.
                        if (!filteredList.Contains(data.LineInfo))
                        {
                            // Only ConsignmentNo, RatioWithVAT and RatioWithoutVAT are compared
                            // with their Old values. A change to any other field does not cause a
                            // record.
                            if (data.OldConsignmentNo != data.ConsignmentNo || data.OldRWVAT != data.RatioWithVAT || data.OldRWOVAT != data.RatioWithoutVAT)
                            {


                                XElement xEle = vdh.GetBarcodeAttributesXelementData(data.LineInfo, 0, data.Brand.Id, data.Category.Id, data.SubCategory.Id, data.ConsignmentNo, data.PartNo2,
                                    data.RatioWithVAT, data.RatioWithoutVAT, _headerData.Currency.Id, _headerData.ExchangeRate,
                                    data.ExpiryDateAsString, data.MRP, data.Type.Id, data.SubType.Id, data.Style.Id, data.Variant.Id);
                                // Header currency and exchange rate are sent with each barcode,
                                // together with the row's MRP and attribute Ids.
                                root.Add(xEle);

                                // The barcode is recorded only after its record is written, so an
                                // unchanged row does not block a later changed row with the same
                                // barcode.
                                filteredList.Add(data.LineInfo);
                            }
                        }
                    }
                }
            }

            return root;
        }
        /// <summary>
        /// Generating Barcode Xelement value the return to View.
        /// </summary>
        /// <returns></returns>
        public XElement GetXelementForUpdateBarcodeAttributesDataXElement()
        {
            // Same selection as GetBarcodeAttributesDataXElement, but without the one-per-barcode
            // limit, so a barcode on two changed rows gives two elements.
            VoucherDataHelper vdh = new VoucherDataHelper();
            XElement root = new XElement("BarcodeAttributes");

            int bodyRowIndex = 0;

            foreach (JewelleryStockTransfersBodyData data in _bodyDataSource)
            {
                if (bodyRowIndex < _bodyDataSource.Count - 1)
                {

                    bodyRowIndex += 1;
                    MstBaseUnitData mstBaseUnitData = new MasterPropertiesHelper().GetMstBaseUnitDataByGivenId(data.Product.Id);
                    if (bvh.ValidationForAllBarcodeTypes(mstBaseUnitData.IsSerialNoProduct))
                    {
                        // Sends a row for every changed barcode row, with both bins, so the
                        // attributes can be updated on both sides of the transfer.
                        if (data.OldConsignmentNo != data.ConsignmentNo || data.OldRWVAT != data.RatioWithVAT || data.OldRWOVAT != data.RatioWithoutVAT)
                        {
                            // Each element carries the source and destination bin Ids, so one
                            // record covers both sides of the transfer.
                            XElement xEle = new XElement("BarcodeAttributesData",
                             new XAttribute("Barcode", data.LineInfo),
                             new XAttribute("ProductId", data.Product.Id),
                             new XAttribute("FromBinId", _headerData.StorageBin.Id),
                             new XAttribute("ToBinId", _headerData.ToStorageBin.Id),
                             new XAttribute("ConsignmentNo", data.ConsignmentNo),
                             new XAttribute("RatioWithVAT", data.RatioWithVAT),
                             new XAttribute("RatioWithoutVAT", data.RatioWithoutVAT));
                            root.Add(xEle);
                        }
                    }
                }

            }

            // Returns an empty BarcodeAttributes element when no barcoded row has changed.
            return root;
        }
        #endregion

    }
}
