/*
 * Builds and holds one stock transfer voucher: a header, a grid of body rows and a one-row
 * summary, plus lookup lists loaded from masters at construction. The grid keeps a blank entry row
 * at its end. The scan and product methods fill that row and append a fresh one, and most
 * grid-based builders stop one row short so that row is skipped. The save paths turn the header,
 * rows and totals into XElement sections, either from the grid or from a caller-supplied list of
 * imported rows. FillingValuesForServer runs the other way and rebuilds the header, the rows with
 * their chassis details, and the totals from a saved voucher.
 */
using Newtonsoft.Json;
using TalleTor;
using TalleTor.Constants;
using TalleTor.Helpers;
using TalleTor.DataModel;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Xml.Linq;

namespace PrivoLia
{
    /// <summary>
    /// The header and body row objects receive a reference to this instance when they are built.
    /// The rule most methods lean on is the trailing blank row in _bodyDataSource. The constructor
    /// seeds it, and BodyFillingValues, ClearingProductsBodyValues, AddRMADatatoDataGrid and
    /// AddProductDatatoDataGrid restore it. Builders such as GetProductsDataXElementRowWise leave
    /// it out, so a grid of N rows yields N - 1 product lines.
    /// </summary>
    public class ImportStockTransfersViewModel
    {
        #region Variable Declarations
        /// <summary>
        /// Header selections read by the validation methods and by most of the XML builders.
        /// HeaderFillingValues overwrites these fields when a saved voucher is loaded, so anything
        /// that holds this object sees the loaded values.
        /// </summary>
        public ImportStockTransfersHeaderData _headerData;
        /// <summary>
        /// Only the first blank entry row is kept in this field. Rows added later are created
        /// directly and live only in _bodyDataSource.
        /// </summary>
        ImportStockTransfersBodyData _bodyData;
        /// <summary>
        /// Grid rows bound to the screen. The last element is the blank entry row, so a grid
        /// showing two products has Count 3. The validation and grid builders depend on that
        /// layout.
        /// </summary>
        public ObservableCollection<ImportStockTransfersBodyData> _bodyDataSource;
        /// <summary>
        /// A single totals object, also wrapped in _summaryDataSource for binding. UpdateFooterData
        /// refreshes it, and GetSummaryDataXElementForVT reads it, so totals must be refreshed
        /// before that summary is built.
        /// </summary>
        public ImportStockTransfersSummaryData _summaryData;
        public ObservableCollection<ImportStockTransfersSummaryData> _summaryDataSource;
        /// <summary>
        /// Written as the MenuItemId attribute on every element the builders here create, and
        /// passed on to the ledger and valuation helpers.
        /// </summary>
        int _menuItemId;
        /// <summary>
        /// Zero for a new voucher. HeaderFillingValues and HeaderFillingValuesForToLocation set it
        /// from the saved TransId in edit mode, or reset it to 0 otherwise. Every builder then
        /// stamps this value as TransId.
        /// </summary>
        public long _transId;
        public List<CommonMstData> PartyList = new List<CommonMstData>();
        public List<CommonMstData> AgentList = new List<CommonMstData>();
        public List<CommonMstData> DivisionList = new List<CommonMstData>();
        /// <summary>
        /// BranchList, LocationList and the other lists without an initializer stay null until
        /// AssignDataToComboBoxItemsSourceList runs. If an earlier lookup there throws, they can
        /// stay null.
        /// </summary>
        public List<CommonMstData> BranchList;
        public List<CommonMstData> LocationList;
        /// <summary>
        /// Filled from the Project master type. It is matched against the ProjectId attribute on
        /// load, and the header's Reason is written back as ProjectId on save.
        /// </summary>
        public List<CommonMstData> ReasonList = new List<CommonMstData>();
        public List<CommonMstData> ToBranchList;
        public List<CommonMstData> ToLocationList;
        public List<CommonMstData> PriceListList;
        public List<CommonMstData> VoucherTypeList;
        public List<CommonMstData> ExecutiveList;
        public List<CommonMstData> TransporterList = new List<CommonMstData>();
        public List<CommonMstData> UnitList;
        public List<CommonMstData> SizeList;
        public List<CommonMstData> ColorList;
        public List<CommonMstData> ProductList = new List<CommonMstData>();
        public List<CommonMstData> StorageBinList;
        public List<CommonMstData> ToStorageBinList = new List<CommonMstData>();
        public List<CommonMstData> VehicleModelList = new List<CommonMstData>();
        public List<CommonMstData> VehicleTypeList = new List<CommonMstData>();
        /// <summary>
        /// Party records rather than common masters. BodyFillingValues matches BeatId against this
        /// list, and the VT product builders write Make.BaseData.Id back into BeatId.
        /// </summary>
        public List<PartyMstData> MakeList = new List<PartyMstData>();
        public List<CommonMstData> CostCentresList;
        public List<CommonMstData> WSProductList;
        public List<ImportStockTransfersBodyData> beforeEditingList;
        public long _pendingId = 0;

        public List<CommonMstData> CurrencyList = new List<CommonMstData>();
        public List<CommonMstData> ExchangeRateTypeList = new List<CommonMstData>();
        TrailVersionHelper tvh;
        /// <summary>
        /// Every master lookup and name or id resolution in this class goes through this one
        /// ListHelper instance.
        /// </summary>
        ListHelper lh;
        /// <summary>
        /// The constructor wires state in a fixed order. The header and first row are created
        /// before the grid collection they join, and the combo lists are loaded last so a lookup
        /// failure does not stop construction.
        /// </summary>
        public ImportStockTransfersViewModel(int menuItemId)
        {
            _menuItemId = menuItemId;
            lh = new ListHelper();
            tvh = new TrailVersionHelper();

            // The header and the row receive this view model, so they are created only after
            // _menuItemId and the helpers are set.
            _headerData = new ImportStockTransfersHeaderData(this);
            _bodyData = new ImportStockTransfersBodyData(this);
            _bodyDataSource = new ObservableCollection<ImportStockTransfersBodyData>();
            // Seeds the trailing blank entry row that every later grid operation assumes is
            // present.
            _bodyDataSource.Add(_bodyData);

            _summaryData = new ImportStockTransfersSummaryData();
            _summaryDataSource = new ObservableCollection<ImportStockTransfersSummaryData>();
            // The summary sits alone in its collection so a grid-style footer can bind to it.
            // UpdateFooterData changes this same object, not the collection.
            _summaryDataSource.Add(_summaryData);

            // Before editing data of ImportStockTransfers 
            beforeEditingList = new List<ImportStockTransfersBodyData>();

            // Loading the lists can show an error dialog. Because of this, constructing the view
            // model can block on UI if a master lookup fails.
            AssignDataToComboBoxItemsSourceList();
        }
        #endregion
        #region Methods
        /// <summary>
        /// Fills the lookup lists in sequence inside one try block. If, for example, the
        /// VoucherType lookup throws, VoucherTypeList and every list assigned after it keep their
        /// earlier values. Lists with a field initializer stay empty, and those without one stay
        /// null. The exception is shown in an error dialog instead of being rethrown.
        /// </summary>
        private void AssignDataToComboBoxItemsSourceList()
        {
            try
            {
                CurrencyList = lh.GetCommonMstDataList(TalleTor.LandevelEnums.MstTypeId.Currency);
                ExchangeRateTypeList = lh.GetCommonMstDataList(TalleTor.LandevelEnums.MstTypeId.ExchangeRateType);

                // The storage bin and location lists start empty here instead of being read from
                // masters. Lookups against them in HeaderFillingValues only find what has been
                // added to them since.
                StorageBinList = new List<CommonMstData>();
                LocationList = new List<CommonMstData>();
                ToLocationList = new List<CommonMstData>();

                VoucherTypeList = lh.GetCommonMstDataList(TalleTor.LandevelEnums.MstTypeId.VoucherType);
                PriceListList = lh.GetCommonMstDataList(TalleTor.LandevelEnums.MstTypeId.PriceListType);
                ExecutiveList = lh.GetCommonMstDataList(TalleTor.LandevelEnums.MstTypeId.Executive);
                UnitList = lh.GetCommonMstDataList(TalleTor.LandevelEnums.MstTypeId.Unit);
                SizeList = lh.GetCommonMstDataList(TalleTor.LandevelEnums.MstTypeId.WSSize);
                ColorList = lh.GetCommonMstDataList(TalleTor.LandevelEnums.MstTypeId.Colour);

                // These lists, including ProductList, WSProductList and ToStorageBinList, are also
                // reset to empty. Calling this method again discards anything put in them since
                // construction.
                BranchList = new List<CommonMstData>();
                ProductList = new List<CommonMstData>();
                ToStorageBinList = new List<CommonMstData>();
                CostCentresList = lh.GetCommonMstDataList(TalleTor.LandevelEnums.MstTypeId.CostCentre);
                WSProductList = new List<CommonMstData>();

                // for vehicle Trading 
                AgentList = lh.GetCommonMstDataList(TalleTor.LandevelEnums.MstTypeId.Agent);
                TransporterList = lh.GetCommonMstDataList(TalleTor.LandevelEnums.MstTypeId.Transporter);
                DivisionList = lh.GetCommonMstDataList(TalleTor.LandevelEnums.MstTypeId.Division);
                // The Reason list is read from the Project master type. This matches the ProjectId
                // attribute that GetHeaderDataXElement writes from _headerData.Reason.
                ReasonList = lh.GetCommonMstDataList(TalleTor.LandevelEnums.MstTypeId.Project);
                VehicleTypeList = lh.GetCommonMstDataList(TalleTor.LandevelEnums.MstTypeId.VehicleType);
                // Makes are read as party data limited by the helper's top-50 customer query. A
                // make outside that set cannot be matched by GetPartyMstDataByGivenList on load.
                MakeList = lh.GetTop50PartyMstDataList(TalleTor.LandevelEnums.MstTypeId.Customer);
                VehicleModelList = lh.GetCommonMstDataList(TalleTor.LandevelEnums.MstTypeId.Product_VehicleModel);
            }
            catch (Exception ex)
            {
                // Shows the failure message modally. The caller of the constructor only learns of
                // the problem through this dialog.
                BrivaVio.DataLibCustomMessageBox tddlcmb = new BrivaVio.DataLibCustomMessageBox(BrivaVio.MessageType.Error, ex.Message);
                tddlcmb.ShowDialog();
            }
        }

        /// <summary>
        /// Returns true only when the date string is non-empty and all six location objects
        /// (Branch, Location, ToBranch, ToLocation, StorageBin, ToStorageBin) are set with Id above
        /// zero. The null checks come first so the Id checks cannot dereference null. Voucher type,
        /// executive, currency and the other header combos are not checked, although
        /// GetHeaderDataXElement reads their Id.
        /// </summary>
        public bool DoHeaderTransactionValidation()
        {
            var isvalid = false;
            if (!string.IsNullOrEmpty(_headerData.DateAsString) && _headerData.Branch != null && _headerData.Location != null
                     && _headerData.ToBranch != null && _headerData.ToLocation != null && _headerData.StorageBin != null && _headerData.ToStorageBin != null)
            {
                // A selected item with Id 0 counts as nothing chosen. Branch Id 3 with Location Id
                // 0, for example, fails here even though both objects exist.
                if (_headerData.Branch.Id > 0 && _headerData.Location.Id > 0 && _headerData.ToBranch.Id > 0 && _headerData.ToLocation.Id > 0 && _headerData.StorageBin.Id > 0 && _headerData.ToStorageBin.Id > 0)
                {
                    isvalid = true;
                }
            }
            return isvalid;
        }

        /// <summary>
        /// Returns false when the source and destination bins share an Id, so Ids 4 and 4 fail and
        /// 4 and 7 pass. Both bins are dereferenced without a null check, so run
        /// DoHeaderTransactionValidation first.
        /// </summary>
        public bool StorageBinValidation()
        {
            var Valid = true;
            if (_headerData.StorageBin.Id == _headerData.ToStorageBin.Id)
            {
                return false;
            }
            return Valid;
        }

        /// <summary>
        /// Checks the grid against the trailing-row layout. Every row before the last needs a
        /// product with Id above zero and a positive Qty. The last row must be blank, meaning no
        /// product or product Id at most zero, and Qty at most zero. With three rows, rows 1 and 2
        /// must be filled and row 3 empty. A grid holding only the blank row, or no rows, returns
        /// false.
        /// </summary>
        public bool DoBodyTransactionValidation()
        {
            var isvalid = false;
            int count = 0;
            if (_bodyDataSource.Count > 0)
            {
                foreach (var item in _bodyDataSource)
                {
                    count++;
                    // The running count reaches Count only on the last row, so this branch covers
                    // every data row. A row here with a null Product throws
                    // NullReferenceException, because Id is read without a null check.
                    if (count < _bodyDataSource.Count)
                    {
                        if (item.Product.Id > 0 && item.Qty > 0)
                        {
                            isvalid = true;
                        }
                        else
                        {
                            return false;
                        }
                    }
                    else
                    {
                        // With one row the grid has no data lines, so this check is skipped and
                        // isvalid stays false.
                        if (_bodyDataSource.Count > 1)
                        {
                            if (count == _bodyDataSource.Count)
                            {
                                // A trailing row that was partly filled, such as Qty 2 with no
                                // product, fails the whole grid.
                                if ((item.Product == null || item.Product.Id <= 0) && item.Qty <= 0)
                                {
                                    isvalid = true;
                                }
                                else
                                {
                                    return false;
                                }
                            }
                        }
                    }
                }
            }
            return isvalid;
        }

        /// <summary>
        /// Builds the Header section from _headerData. The caller owns _transId and _menuItemId.
        /// Every combo it reads needs a non-null selection: VoucherType, Executive, Division,
        /// Reason, CostCentre, PriceList, Agent, Transporter, Currency, ExchangeRateType and
        /// StorageBin. XAttribute throws ArgumentNullException for a null value, so the text fields
        /// (RefBillNo, LRNo, Remarks, Broker, Waybill, Vehicle, Driver) must also be non-null.
        /// ClearingTextFields sets most of them to string.Empty. Many ids are fixed at 0 because
        /// this voucher carries no account postings.
        /// </summary>
        public XElement GetHeaderDataXElement()
        {
            XElement headerXEle = new XElement("Header");

            // DueDate is the current day in yyyy-MM-dd, not a header value. Saving the same
            // voucher on two different days gives two different DueDate values.
            XElement headerDataXEle = new XElement("HeaderData",
                                       new XAttribute("MenuItemId", _menuItemId),
                                       new XAttribute("TransId", _transId),
                                       new XAttribute("Date", _headerData.DateAsString),
                                       new XAttribute("DueDate", DateTime.Now.ToString("yyyy-MM-dd")),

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
                                       new XAttribute("DivisionId", _headerData.Division.Id),
                                       new XAttribute("ProjectId", _headerData.Reason.Id),
                                       new XAttribute("ProfitCentreId", 0),
                                       new XAttribute("CostCentreId", _headerData.CostCentre.Id),
                                       new XAttribute("AreaId", 0),
                                       new XAttribute("BeatId", 0),
                                       new XAttribute("RouteId", 0),
                                       new XAttribute("TaxTypeId", 0),
                                       new XAttribute("PriceListId", _headerData.PriceList.Id),
                                       new XAttribute("AgentId", _headerData.Agent.Id),

                                       new XAttribute("TransporterId", _headerData.Transporter.Id),
                                       new XAttribute("OrderVNoId", 0),
                                       new XAttribute("MRVNoId", 0),
                                       new XAttribute("RefBillNo", _headerData.RefBillNo),
                                       new XAttribute("RefBillDate", _headerData.RefBillDateAsString),
                                       new XAttribute("LRNo", _headerData.LRNo),
                                       new XAttribute("LRDate", _headerData.LRDateAsyyyyMMdd),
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
                                       new XAttribute("BRSClearDate", LoginUserSession._defaultDate));

            // The HeaderData row is wrapped in a Header parent. FillingValuesForServer looks for
            // Header at this same depth when it reads a saved voucher back.
            headerXEle.Add(headerDataXEle);
            return headerXEle;
        }

        /// <summary>
        /// Writes one ToLocationHeaderData per grid row except the trailing blank row, each taking
        /// its destination from the row rather than the header. With four grid rows, RNo runs 1 to
        /// 3. Every data row needs non-null ToLocation, ToBranch and ToStorageBin.
        /// </summary>
        public XElement GetHeaderToLocationDataXElement()
        {
            XElement headerXEle = new XElement("ToLocationHeader");

            int i = 0;
            foreach (var item in _bodyDataSource)
            {
                // The test is made before i is incremented. Once i reaches Count - 1 it stays
                // there, so only the last row is skipped.
                if (i < _bodyDataSource.Count - 1)
                {
                    i++;
                    XElement headerDataXEle = new XElement("ToLocationHeaderData",
                                               new XAttribute("MenuItemId", _menuItemId),
                                               new XAttribute("TransId", _transId),
                                               new XAttribute("RNo", i),
                                               new XAttribute("ToLocationId", item.ToLocation.Id),
                                               new XAttribute("ToBranchId", item.ToBranch.Id),
                                               new XAttribute("ToBinId", item.ToStorageBin.Id));

                    headerXEle.Add(headerDataXEle);
                }
            }
            return headerXEle;
        }

        /// <summary>
        /// This overload takes the rows to write from the caller and writes all of them, with no
        /// blank row to skip. A null or empty list gives an empty ToLocationHeader element instead
        /// of throwing.
        /// </summary>
        public XElement GetHeaderToLocationDataXElement(List<ImportStockTransfersBodyData> filterList)
        {
            XElement headerXEle = new XElement("ToLocationHeader");

            int i = 0;
            // RNo restarts at 1 for each call, so it numbers rows within filterList, not their
            // positions in the grid.
            if (filterList != null && filterList.Count > 0)
            {
                foreach (var item in filterList)
                {
                    i++;
                    XElement headerDataXEle = new XElement("ToLocationHeaderData",
                                               new XAttribute("MenuItemId", _menuItemId),
                                               new XAttribute("TransId", _transId),
                                               new XAttribute("RNo", i),
                                               new XAttribute("ToLocationId", item.ToLocation.Id),
                                               new XAttribute("ToBranchId", item.ToBranch.Id),
                                               new XAttribute("ToBinId", item.ToStorageBin.Id));

                    headerXEle.Add(headerDataXEle);
                }
            }
            return headerXEle;
        }

        /// <summary>
        /// Writes one ProductsData per grid row except the trailing blank row, and also stamps each
        /// written row's RNo with its position. Three grid rows give RNo 1 and 2 on the first two
        /// rows. Each data row needs non-null Product, Unit, Executive, Size and Color.
        /// </summary>
        public XElement GetProductsDataXElementRowWise()
        {
            XElement branchXEle = new XElement("Products");
            int count = 0;
            foreach (var item in _bodyDataSource)
            {
                // The same Count - 1 guard as in GetHeaderToLocationDataXElement: the test
                // precedes the increment, so the final row never passes.
                if (count < _bodyDataSource.Count - 1)
                {
                    count++;
                    // Writing RNo back onto the row makes the grid's numbering match the saved
                    // Products lines. GetStockLedgerDataXElementRowWise numbers the same rows the
                    // same way with its own counter.
                    item.RNo = count;
                    // Net is written as Gross, since no discount or tax is applied, and
                    // GrossMinusDisc and all tax fields stay 0. Narration2 and Narration3 carry
                    // PartNo2 and ConsignmentNo, which AddRMADatatoDataGrid fills from a scan.
                    // DueDate is a DateTime, which XAttribute writes in XML date-time form, while
                    // Date1 to Date3 are yyyy-MM-dd strings. LocationId and WarehouseId stay 0
                    // here because the transfer endpoints go to the ledger and ToLocationHeader.
                    XElement branchDataXEle = new XElement("ProductsData",
                                               new XAttribute("MenuItemId", _menuItemId),
                                               new XAttribute("TransId", _transId),
                                               new XAttribute("RNo", count),

                                               new XAttribute("PendingId", 0),
                                               new XAttribute("ProductId", item.Product.Id),
                                               new XAttribute("ContraAccountId", 0),
                                               new XAttribute("UnitId", item.Unit.Id),
                                               new XAttribute("Qty", item.Qty),
                                               new XAttribute("CF", item.CF),
                                               new XAttribute("FreeUnitId", 0),
                                               new XAttribute("FreeQty", 0),
                                               new XAttribute("FreeCF", 0),
                                               new XAttribute("MRP", item.MRP), // Rate
                                               new XAttribute("MRPAmount", item.MRPAmount),
                                               new XAttribute("Rate", item.Rate), // PRate
                                               new XAttribute("Gross", item.Gross),
                                               new XAttribute("DiscRate", 0),
                                               new XAttribute("Disc", 0), // SDisc
                                               new XAttribute("AddlDiscRate", 0),
                                               new XAttribute("AddlDisc", 0), // Disc
                                               new XAttribute("GrossMinusDisc", 0),
                                               new XAttribute("AssVal", 0), // MRP
                                               new XAttribute("ServiceTaxRate", 0),
                                               new XAttribute("ServiceTax", 0),
                                               new XAttribute("BEDRate", 0),
                                               new XAttribute("BED", 0),
                                               new XAttribute("EdCessRate", 0),
                                               new XAttribute("EdCess", 0),
                                               new XAttribute("SHEdCessRate", 0),
                                               new XAttribute("SHEdCess", 0),
                                               new XAttribute("CSTRate", 0),
                                               new XAttribute("CST", 0),
                                               new XAttribute("VATRate", 0),
                                               new XAttribute("VAT", 0),
                                               new XAttribute("Net", item.Gross),
                                               new XAttribute("ExecutiveId", item.Executive.Id),
                                               new XAttribute("DepartmentId", 0),
                                               new XAttribute("DivisionId", 0),
                                               new XAttribute("ProjectId", 0),
                                               new XAttribute("ProfitCentreId", 0),
                                               new XAttribute("CostCentreId", 0),
                                               new XAttribute("BinId", 0),
                                               new XAttribute("WarehouseId", 0),// FromBranch,
                                               new XAttribute("AreaId", 0),
                                               new XAttribute("BeatId", 0),
                                               new XAttribute("RouteId", 0),
                                               new XAttribute("LocationId", 0),//Location,
                                               new XAttribute("AgentId", 0),
                                               new XAttribute("TransporterId", 0),
                                               new XAttribute("LineInfo", item.LineInfo), // Barcode
                                               new XAttribute("SizeId", item.Size.Id),
                                               new XAttribute("ColorId", item.Color.Id),
                                               new XAttribute("DueDate", DateTime.Now),

                                               new XAttribute("Narration1", item.Narration1),
                                               new XAttribute("Narration2", item.PartNo2),
                                               new XAttribute("Narration3", item.ConsignmentNo),
                                               new XAttribute("Narration4", string.Empty),
                                               new XAttribute("Narration5", string.Empty),

                                               new XAttribute("Date1", DateTime.Now.ToString("yyyy-MM-dd")),
                                               new XAttribute("Date2", DateTime.Now.ToString("yyyy-MM-dd")),
                                               new XAttribute("Date3", DateTime.Now.ToString("yyyy-MM-dd")),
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
                                               new XAttribute("RackId", 0),
                                               new XAttribute("StyleNo", string.Empty),
                                               new XAttribute("UPLUG", 0)
                                        );

                    // Each line is added as it is built, so the element order matches the grid
                    // order and the RNo sequence.
                    branchXEle.Add(branchDataXEle);
                }
            }
            return branchXEle;
        }

        /// <summary>
        /// Writes two StockLedger entries per data row, sharing that row's RNo: one for the header
        /// source (Branch, Location, StorageBin) and one for the header destination (ToBranch,
        /// ToLocation, ToStorageBin). A grid of three rows gives two data rows and four entries.
        /// Quantities use QtyInBase, so units with a conversion factor are posted in base units.
        /// </summary>
        public XElement GetStockLedgerDataXElementRowWise()
        {
            XElement branchXEle = new XElement("StockLedger");
            int count = 0;
            foreach (var item in _bodyDataSource)
            {
                if (count < _bodyDataSource.Count - 1)
                {
                    count++;
                    // In the source entry, the first quantity and value pair is 0 and 0 and
                    // QtyInBase and Gross go in the second pair. The destination call swaps them,
                    // so the two entries mirror each other for the same product, size and color.
                    XElement fromBranchXEle = new VoucherDataHelper().GetStockLedgerDataXElement(_menuItemId, _transId,
                    count, _headerData.DateAsString, _headerData.Branch.Id, _headerData.Location.Id, item.Product.Id, 0,
                    0, item.QtyInBase, item.Gross, item.Size.Id, item.Color.Id, _headerData.StorageBin.Id, 0, string.Empty, 0);
                    XElement toBranchXEle = new VoucherDataHelper().GetStockLedgerDataXElement(_menuItemId, _transId,
                        count, _headerData.DateAsString, _headerData.ToBranch.Id, _headerData.ToLocation.Id, item.Product.Id, item.QtyInBase,
                        item.Gross, 0, 0, item.Size.Id, item.Color.Id, _headerData.ToStorageBin.Id, 0, string.Empty, 0);

                    // Both entries are added together, source first. Readers of the ledger can
                    // therefore expect the pair for a given RNo to sit side by side.
                    branchXEle.Add(fromBranchXEle, toBranchXEle);
                }
            }
            return branchXEle;
        }

        /// <summary>
        /// Returns an empty VoucherDocuments section, so a save always carries the element even
        /// though no attachments are written.
        /// </summary>
        public XElement GetDocumentAttachmentsDataXElement()
        {
            return new XElement("VoucherDocuments");
        }
        /// <summary>
        /// Writes one MultiCurrencyBodyData per data row with only GrossInCC filled. All other
        /// currency amounts, including NetInCC, are 0.
        /// </summary>
        public XElement GetMultiCurrencyBodyDataXElement()
        {
            XElement multiCurrencyXEle = new XElement("MultiCurrencyBody");
            int count = 0;
            foreach (var item in _bodyDataSource)
            {
                count++;
                // The counter is incremented before the test, so the last row is the one that
                // fails count < Count. With Count 3, rows 1 and 2 are written, giving the same
                // result as the Count - 1 guard elsewhere.
                if (count < _bodyDataSource.Count)
                {
                    XElement multiCurrencyDataXEle = new XElement("MultiCurrencyBodyData",
                                                     new XAttribute("MenuItemId", _menuItemId),
                                                     new XAttribute("TransId", _transId),
                                                     new XAttribute("RNo", count),
                                                     new XAttribute("GrossMinusDiscInCC", 0),
                                                     new XAttribute("AssValInCC", 0),
                                                     new XAttribute("GrossInCC", item.GrossInCC),
                                                     new XAttribute("DiscInCC", 0),
                                                     new XAttribute("VATInCC", 0),
                                                     new XAttribute("NetInCC", 0)
                                                     );
                    multiCurrencyXEle.Add(multiCurrencyDataXEle);
                }
            }
            return multiCurrencyXEle;
        }
        /// <summary>
        /// Writes barcode lines for rows whose product's serial-number type is Barcode,
        /// WarrantyCardNo or ChassisNo, placing them at the header destination branch, location and
        /// bin. Every grid row is visited, including the trailing one, so every row's Product must
        /// be set for the master lookup.
        /// </summary>
        public XElement GetProductsBarcodeDataXElementRowWiseForToBranch()
        {
            XElement branchXEle = new XElement("ProductsBarcode");
            int count = 0;
            foreach (var item in _bodyDataSource)
            {
                // The counter moves on every row, whether it is written or not, so RNo and
                // RefRowNo stay equal to the row's grid position. If rows 1 and 3 qualify, their
                // lines carry 1 and 3.
                count++;
                // One master lookup is made per grid row. This is the call that needs item.Product
                // to be non-null.
                MstBaseUnitData productUnitData = new MasterPropertiesHelper().GetMstBaseUnitDataByGivenId(item.Product.Id);
                if (productUnitData.IsSerialNoProduct.Equals(Convert.ToInt32(PrivoLia.BarcodeTypeId.Barcode)) || productUnitData.IsSerialNoProduct.Equals(Convert.ToInt32(PrivoLia.BarcodeTypeId.WarrantyCardNo))
                   || productUnitData.IsSerialNoProduct.Equals(Convert.ToInt32(PrivoLia.BarcodeTypeId.ChassisNo)))
                {
                    // Qty is the row's quantity and Barcode is its LineInfo. Batch, color, size
                    // and the classification ids are written as 0 rather than taken from the row.
                    XElement branchDataXEle = new XElement("ProductsBarcodeData",
                                               new XAttribute("MenuItemId", _menuItemId),
                                               new XAttribute("TransId", _transId),
                                               new XAttribute("RNo", count),
                                               new XAttribute("RefRowNo", count),
                                               new XAttribute("Barcode", item.LineInfo),
                                               new XAttribute("PendingId", 0),
                                               new XAttribute("ProductId", item.Product.Id),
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
                                               new XAttribute("Qty", item.Qty),
                                               new XAttribute("Rate", item.Rate),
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

                    branchXEle.Add(branchDataXEle);
                }
            }
            return branchXEle;
        }
        /// <summary>
        /// A thin entry point that forwards all three flags unchanged to FillingValuesForServer.
        /// </summary>
        public void FillValuesOfTheTransactionForTheEditedVoucherNo(XElement editedDataXEle, Boolean requiredClear, Boolean editMode)
        {
            FillingValuesForServer(editedDataXEle, requiredClear, editMode);
        }

        /// <summary>
        /// Walks two levels below the passed root and dispatches on section name. Header is applied
        /// only when requiredClear is true. ToLocationHeader only resets _transId. Products
        /// rebuilds the grid and then the totals. VoucherDocuments goes through the attachment
        /// steps. Sections with other names, such as StockLedger, are ignored.
        /// </summary>
        public void FillingValuesForServer(XElement editedDataXEle, Boolean requiredClear, Boolean editMode)
        {
            // The root's children are treated as containers, and the named sections are their
            // children. Passing a bare Header element as the root would match nothing.
            foreach (XElement XEle in editedDataXEle.Elements())
            {
                foreach (XElement XEle1 in XEle.Elements())
                {
                    if (XEle1.Name.ToString() == "Header")
                    {
                        // With requiredClear false the header keeps its current values.
                        // BodyFillingValues is then told to append rather than clear.
                        if (requiredClear)
                        {
                            HeaderFillingValues(XEle1, editMode);
                        }
                    }
                    else if (XEle1.Name.ToString() == "ToLocationHeader")
                    {
                        // This section always runs and also sets _transId. If it comes after
                        // Header, its TransId wins.
                        HeaderFillingValuesForToLocation(XEle1, editMode);
                    }
                    else if (XEle1.Name.ToString() == "Products")
                    {
                        // Totals are recomputed right after the rows are rebuilt, so the footer
                        // never shows sums from the previous voucher.
                        BodyFillingValues(XEle1, requiredClear);
                        UpdateFooterData();
                    }
                    else if (XEle1.Name.ToString() == "VoucherDocuments")
                    {
                        DocumentAttachmentClearProcess();
                        DocumentAttachmentFillingProcess(XEle1);
                    }
                }
            }
        }
        private void DocumentAttachmentClearProcess()
        {
        }

        private void DocumentAttachmentFillingProcess(XElement XEle)
        {
        }

        /// <summary>
        /// Applies each HeaderData child in turn, so with several children the last one wins. Most
        /// combos are resolved against the preloaded lists. CurrencyId, ExchangeRateTypeId,
        /// ExchangeRate, RefBillNo, RefBillDate, LRNo, LRDate and Remarks are read without a
        /// presence check, so a header missing one of them throws NullReferenceException.
        /// </summary>
        private void HeaderFillingValues(XElement headerXEle, Boolean editMode)
        {
            foreach (XElement XEle2 in headerXEle.Elements())
            {
                // In edit mode the saved TransId and Date are kept so a save updates the same
                // voucher. Otherwise TransId 0 and today's date turn the loaded data into a new
                // voucher.
                if (editMode)
                {
                    _transId = Convert.ToInt64(XEle2.Attribute("TransId").Value);
                    _headerData.Date = Convert.ToDateTime(XEle2.Attribute("Date").Value);
                }
                else
                {
                    _transId = 0;
                    _headerData.Date = DateTime.Now;
                }
                if (XEle2.Attribute("BranchId") != null)
                {
                    // The branch is looked up by master id in the database and then checked
                    // against BranchList, while location and bin only use list lookups.
                    _headerData.Branch = lh.ValidateWithGivenIdAndList(lh.GetMasterDataFromDataBaseUsingMstId(XEle2.Attribute("BranchId").Value), BranchList);
                }
                if (XEle2.Attribute("LocationId") != null)
                {
                    // LocationList and StorageBinList start empty in
                    // AssignDataToComboBoxItemsSourceList, so these lookups only resolve entries
                    // placed in those lists since then.
                    _headerData.Location = lh.GetCommonMstDataByGivenList(XEle2.Attribute("LocationId").Value, LocationList);
                }
                if (XEle2.Attribute("BinId") != null)
                {
                    _headerData.StorageBin = lh.GetCommonMstDataByGivenList(XEle2.Attribute("BinId").Value, StorageBinList);
                }
                if (XEle2.Attribute("TransactedUser") != null)
                {
                    _headerData.TransactedUser = XEle2.Attribute("TransactedUser").Value;
                }
                if (XEle2.Attribute("PriceListId") != null)
                {
                    _headerData.PriceList = lh.GetCommonMstDataByGivenList(XEle2.Attribute("PriceListId").Value, PriceListList);
                }
                if (XEle2.Attribute("VoucherTypeId") != null)
                {
                    _headerData.VoucherType = lh.GetCommonMstDataByGivenList(XEle2.Attribute("VoucherTypeId").Value, VoucherTypeList);
                }
                // Currency and exchange rate type are resolved by id through GetCommonMstData, not
                // matched against CurrencyList or ExchangeRateTypeList.
                _headerData.Currency = lh.GetCommonMstData(XEle2.Attribute("CurrencyId").Value);
                _headerData.ExchangeRateType = lh.GetCommonMstData(XEle2.Attribute("ExchangeRateTypeId").Value);
                // Convert.ToDecimal uses the current culture. A value such as 3.75 is read
                // correctly only where the decimal separator is a period.
                _headerData.ExchangeRate = Convert.ToDecimal(XEle2.Attribute("ExchangeRate").Value);

                if (XEle2.Attribute("ExecutiveId") != null)
                {
                    _headerData.Executive = lh.GetCommonMstDataByGivenList(XEle2.Attribute("ExecutiveId").Value, ExecutiveList);
                }
                if (XEle2.Attribute("AgentId") != null)
                {
                    _headerData.Agent = lh.GetCommonMstDataByGivenList(XEle2.Attribute("AgentId").Value, AgentList);
                }
                if (XEle2.Attribute("TransporterId") != null)
                {
                    _headerData.Transporter = lh.GetCommonMstDataByGivenList(XEle2.Attribute("TransporterId").Value, TransporterList);
                }
                if (XEle2.Attribute("DivisionId") != null)
                {
                    _headerData.Division = lh.GetCommonMstDataByGivenList(XEle2.Attribute("DivisionId").Value, DivisionList);
                }
                if (XEle2.Attribute("ProjectId") != null)
                {
                    _headerData.Reason = lh.GetCommonMstDataByGivenList(XEle2.Attribute("ProjectId").Value, ReasonList);
                }
                // The cost centre is resolved by id alone, while the other combos here are matched
                // against their lists.
                if (XEle2.Attribute("CostCentreId") != null)
                    _headerData.CostCentre = lh.GetCommonMstData(XEle2.Attribute("CostCentreId").Value);

                _headerData.RefBillNo = XEle2.Attribute("RefBillNo").Value;
                _headerData.RefBillDate = Convert.ToDateTime(XEle2.Attribute("RefBillDate").Value);
                _headerData.LRNo = XEle2.Attribute("LRNo").Value;
                _headerData.LRDate = Convert.ToDateTime(XEle2.Attribute("LRDate").Value);

                if (XEle2.Attribute("Broker") != null)
                {
                    _headerData.Broker = XEle2.Attribute("Broker").Value;
                }
                if (XEle2.Attribute("Waybill") != null)
                {
                    _headerData.Waybill = XEle2.Attribute("Waybill").Value;
                }
                if (XEle2.Attribute("Vehicle") != null)
                {
                    _headerData.Vehicle = XEle2.Attribute("Vehicle").Value;
                }
                if (XEle2.Attribute("Driver") != null)
                {
                    _headerData.Driver = XEle2.Attribute("Driver").Value;
                }
                // Remarks is required, while Broker, Waybill, Vehicle and Driver above are
                // optional and keep their previous values when absent.
                _headerData.Remarks = XEle2.Attribute("Remarks").Value;
            }
        }

        /// <summary>
        /// Only the transaction id is read from this section. The per-row destinations it carries
        /// are rebuilt from the Products attributes in BodyFillingValues instead.
        /// </summary>
        private void HeaderFillingValuesForToLocation(XElement headerXEle, Boolean editMode)
        {
            foreach (XElement XEle2 in headerXEle.Elements())
            {
                if (editMode)
                {
                    _transId = Convert.ToInt64(XEle2.Attribute("TransId").Value);
                }
                else
                {
                    _transId = 0;
                }
            }
        }

        /// <summary>
        /// Rebuilds grid rows from ProductsData elements. With clearingRequired it replaces the
        /// grid. Otherwise it removes the trailing blank row, appends the loaded rows and restores
        /// a blank row at the end. The attribute mapping mirrors
        /// GetProductsDataXElementRowWiseForVT: ProductId to VehicleModel, WarehouseId, LocationId
        /// and BinId to the destination, AreaId to VehicleType, BeatId to Make, Narration3 to
        /// BranchCode.
        /// </summary>
        private void BodyFillingValues(XElement productsXEle, Boolean clearingRequired)
        {
            if (clearingRequired)
            {
                _bodyDataSource.Clear();
            }
            else
            {
                // This keeps the trailing-row layout when appending. With Count 0 this
                // RemoveAt(-1) throws ArgumentOutOfRangeException, so the append path needs at
                // least the blank row present.
                _bodyDataSource.RemoveAt(_bodyDataSource.Count - 1);
            }
            foreach (XElement branchCount in productsXEle.Elements())
            {
                if (branchCount.Name.ToString() == "ProductsData")
                {
                    ImportStockTransfersBodyData branchData = new ImportStockTransfersBodyData(this);

                    // The product id is resolved into VehicleModel, not Product. Rows loaded here
                    // therefore fit the VT builders, which read VehicleModel, rather than the
                    // general Products builder, which reads Product.
                    branchData.VehicleModel = lh.GetCommonMstDataByGivenList(branchCount.Attribute("ProductId").Value, VehicleModelList);
                    branchData.Color = lh.GetCommonMstData(branchCount.Attribute("ColorId").Value);
                    if (branchCount.Attribute("SizeId") != null)
                    {
                        branchData.Size = lh.GetCommonMstData(branchCount.Attribute("SizeId").Value);
                    }
                    branchData.LineInfo = branchCount.Attribute("LineInfo").Value;

                    if (branchCount.Attribute("AreaId") != null)
                    {
                        branchData.VehicleType = lh.GetCommonMstDataByGivenList(branchCount.Attribute("AreaId").Value, VehicleTypeList);
                    }

                    // These destination fields are resolved by database id, not by list, so they
                    // work even though the destination lists here start empty.
                    if (branchCount.Attribute("WarehouseId") != null)
                    {
                        branchData.ToBranch = lh.GetMasterDataFromDataBaseUsingMstId(branchCount.Attribute("WarehouseId").Value);
                    }
                    if (branchCount.Attribute("LocationId") != null)
                    {
                        branchData.ToLocation = lh.GetMasterDataFromDataBaseUsingMstId(branchCount.Attribute("LocationId").Value);
                    }

                    if (branchCount.Attribute("BinId") != null)
                    {
                        branchData.ToStorageBin = lh.GetMasterDataFromDataBaseUsingMstId(branchCount.Attribute("BinId").Value);
                    }
                    if (branchCount.Attribute("BeatId") != null)
                    {
                        // Make resolves only if BeatId appears in MakeList, which holds the top-50
                        // query result.
                        branchData.Make = lh.GetPartyMstDataByGivenList(branchCount.Attribute("BeatId").Value, MakeList);
                    }
                    if (branchCount.Attribute("Narration1") != null)
                    {
                        branchData.Narration1 = branchCount.Attribute("Narration1").Value;
                    }
                    if (branchCount.Attribute("Narration2") != null)
                    {
                        branchData.Narration2 = branchCount.Attribute("Narration2").Value;
                    }
                    // Narration3 is stored as BranchCode. The VT builders write BranchCode back
                    // into Narration3, so the value survives a load and save.
                    if (branchCount.Attribute("Narration3") != null)
                    {
                        branchData.BranchCode = branchCount.Attribute("Narration3").Value;
                    }
                    // Qty, QtyInBase and Rate are required. A saved line without QtyInBase throws
                    // here, before the row is added.
                    branchData.Qty = Convert.ToDecimal(branchCount.Attribute("Qty").Value);
                    branchData.QtyInBase = Convert.ToDecimal(branchCount.Attribute("QtyInBase").Value);
                    branchData.Rate = Convert.ToDecimal(branchCount.Attribute("Rate").Value);

                    if (branchCount.Attribute("Disc") != null)
                    {
                        branchData.Disc = Convert.ToDecimal(branchCount.Attribute("Disc").Value);
                    }
                    if (branchCount.Attribute("VAT") != null)
                    {
                        branchData.VAT = Convert.ToDecimal(branchCount.Attribute("VAT").Value);
                    }
                    if (branchCount.Attribute("CST") != null)
                    {
                        branchData.CST = Convert.ToDecimal(branchCount.Attribute("CST").Value);
                    }
                    if (branchCount.Attribute("ExecutiveId") != null)
                    {
                        branchData.Executive = lh.GetCommonMstData(branchCount.Attribute("ExecutiveId").Value);
                    }
                    // Each child element of a product line is one chassis record. A line without
                    // children gets an empty ChassisDataSource, and the chassis builders write
                    // nothing for it.
                    if (branchCount.HasElements)
                    {
                        foreach (XElement chassisCount in branchCount.Elements())
                        {
                            ImportChassisData chassisData = new ImportChassisData();
                            chassisData.ChassisNo = chassisCount.Attribute("ChassisNo").Value;
                            chassisData.EngineNo = chassisCount.Attribute("EngNo").Value;
                            chassisData.KeyNo = chassisCount.Attribute("KeyNo").Value;
                            chassisData.WheelType = chassisCount.Attribute("WheelType").Value;
                            chassisData.BatteryNo = chassisCount.Attribute("BatteryNo").Value;
                            chassisData.ManufacturingDate = Convert.ToDateTime(chassisCount.Attribute("ManufacturingDate").Value);
                            chassisData.AutoStart = Convert.ToInt32(chassisCount.Attribute("AutoStart").Value);
                            // AutoStart and Disc are parsed as integers, so a discount stored with
                            // a fraction, such as 12.5, throws FormatException and stops the load.
                            chassisData.Disc = Convert.ToInt32(chassisCount.Attribute("Disc").Value);
                            chassisData.Narration = chassisCount.Attribute("Narration").Value;
                            if (chassisCount.Attribute("AgainstTransId") != null)
                                chassisData.AgainstTransId = Convert.ToInt64(chassisCount.Attribute("AgainstTransId").Value);
                            if (chassisCount.Attribute("BatteryMake") != null)
                                chassisData.BatteryMake = chassisCount.Attribute("BatteryMake").Value;

                            branchData.ChassisDataSource.Add(chassisData);
                        }
                    }
                    _bodyDataSource.Add(branchData);
                }
            }

            // Restores the blank entry row on both paths, after all loaded rows.
            _bodyDataSource.Add(new ImportStockTransfersBodyData(this));
        }

        /// <summary>
        /// Appends a blank entry row that already carries the header's executive. This way a new
        /// line starts with the same executive the product builders write as ExecutiveId.
        /// </summary>
        private void AddNewRowToTheDataGridWithHeaderMstValues()
        {
            ImportStockTransfersBodyData branchData = new ImportStockTransfersBodyData(this);
            branchData.Executive = _headerData.Executive;
            _bodyDataSource.Add(branchData);
        }

        /// <summary>
        /// Also appends a blank row with the header executive, but without a null check. A header
        /// with no executive throws NullReferenceException when Name is assigned.
        /// </summary>
        public void DependencyDataBindingProcess()
        {
            ImportStockTransfersBodyData branchData = new ImportStockTransfersBodyData(this);
            CommonMstData executive = _headerData.Executive;

            branchData.Executive = executive;
            branchData.Executive.Name = executive.Name;

            _bodyDataSource.Add(branchData);
        }

        /// <summary>
        /// Empties the grid and appends one blank row, leaving the layout a freshly constructed
        /// view model has.
        /// </summary>
        public void ClearingProductsBodyValues()
        {
            _bodyDataSource.Clear();
            AddNewRowToTheDataGridWithHeaderMstValues();
        }

        /// <summary>
        /// Sums each column over the whole grid, including the trailing blank row. That row is
        /// expected to contribute zero, so two rows of Qty 2 and 3 give Qty 5. Call it after any
        /// row change, since GetSummaryDataXElementForVT reads these totals.
        /// </summary>
        public void UpdateFooterData()
        {
            _summaryData.Qty = _bodyDataSource.Sum(x => x.Qty);
            _summaryData.UnitWeight = _bodyDataSource.Sum(x => x.UnitWeight);
            _summaryData.TotalWeight = _bodyDataSource.Sum(x => x.TotalWeight);
            _summaryData.Gross = _bodyDataSource.Sum(x => x.Gross);
            _summaryData.GrossInCC = _bodyDataSource.Sum(x => x.GrossInCC);
            _summaryData.Disc = _bodyDataSource.Sum(x => x.Disc);
            _summaryData.VAT = _bodyDataSource.Sum(x => x.VAT);
            _summaryData.CST = _bodyDataSource.Sum(x => x.CST);
            _summaryData.Net = _bodyDataSource.Sum(x => x.Net);
        }

        /// <summary>
        /// Resets the header free-text fields and the voucher numbering (series empty, number 0,
        /// bulk import 0). The combos, dates, LRNo and the grid are left as they are.
        /// </summary>
        public void ClearingTextFields()
        {
            _headerData.RefBillNo = string.Empty;
            _headerData.Broker = string.Empty;
            _headerData.Waybill = string.Empty;
            _headerData.Vehicle = string.Empty;
            _headerData.Driver = string.Empty;
            _headerData.Remarks = string.Empty;

            DocumentAttachmentClearProcess();

            _headerData.VoucherSeries = string.Empty;
            _headerData.VoucherNo = 0;
            _headerData.BulkImport = 0;
        }

        //for vt
        public Dictionary<long, decimal> GetProductQtyDictionary()
        {
            // Groups issued quantity by product as negative totals. Rows with product 7 and Qty 2
            // and 3 give {7: -5}. Rows with no product, Id at most 0 or Qty 0 are skipped, which
            // leaves out the blank trailing row.
            var dic = new Dictionary<long, decimal>();
            foreach (var item in _bodyDataSource)
            {
                if (item.Product != null && item.Product.Id > 0 && item.Qty != 0)
                {
                    if (!dic.Keys.Contains(item.Product.Id))
                    {
                        dic.Add(item.Product.Id, -item.Qty);
                    }
                    else
                    {
                        dic[item.Product.Id] -= item.Qty;
                    }
                }
            }
            return dic;
        }
        //for vt
        public Dictionary<long, decimal> GetToBranchProductQtyDictionary()
        {
            // The positive counterpart of GetProductQtyDictionary over the same rows. Products 7
            // at Qty 2 and 3 give {7: 5}, so the two dictionaries cancel out per product.
            var dic = new Dictionary<long, decimal>();
            foreach (var item in _bodyDataSource)
            {
                if (item.Product != null && item.Product.Id > 0 && item.Qty != 0)
                {
                    if (!dic.Keys.Contains(item.Product.Id))
                    {
                        dic.Add(item.Product.Id, item.Qty);
                    }
                    else
                    {
                        dic[item.Product.Id] += item.Qty;
                    }
                }
            }
            return dic;
        }

        /// <summary>
        /// Header for saving one imported voucher. The passed row supplies date, voucher type,
        /// executive, reference and the free-text fields. _headerData still supplies branch,
        /// location, price list, currency, exchange rate and bin. LRNo is empty and LRDate is
        /// today. The row's text fields must be non-null because XAttribute rejects null values.
        /// </summary>
        public XElement GetHeaderDataXElementForImortSave(ImportStockTransfersBodyData data)
        {
            XElement headerXEle = new XElement("Header");

            XElement headerDataXEle = new XElement("HeaderData",
                                       new XAttribute("MenuItemId", _menuItemId),
                                       new XAttribute("TransId", _transId),
                                       new XAttribute("Date", data.DateAsString),
                                       new XAttribute("DueDate", DateTime.Now.ToString("yyyy-MM-dd")),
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
                                       new XAttribute("LRDate", DateTime.Now.ToString("yyyy-MM-dd")),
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
                                       new XAttribute("BRSClearDate", LoginUserSession._defaultDate));

            headerXEle.Add(headerDataXEle);
            return headerXEle;
        }
        /// <summary>
        /// Writes every row of filterList as a ProductsData line, with no trailing row skipped. RNo
        /// is restamped 1, 2, 3 on those rows. The list is enumerated directly, so it must not be
        /// null.
        /// </summary>
        public XElement GetProductsDataXElementRowWiseForImportSave(List<ImportStockTransfersBodyData> filterList)
        {
            XElement branchXEle = new XElement("Products");
            int count = 0;

            foreach (var item in filterList)
            {
                count++;
                item.RNo = count;
                // Unlike GetProductsDataXElementRowWise, Net is 0 here and Narration2 and
                // Narration3 are empty, so PartNo2 and ConsignmentNo from a scan are not saved on
                // this path.
                XElement branchDataXEle = new XElement("ProductsData",
                                           new XAttribute("MenuItemId", _menuItemId),
                                           new XAttribute("TransId", _transId),
                                           new XAttribute("RNo", count),

                                           new XAttribute("PendingId", 0),
                                           new XAttribute("ProductId", item.Product.Id),
                                           new XAttribute("ContraAccountId", 0),
                                           new XAttribute("UnitId", item.Unit.Id),
                                           new XAttribute("Qty", item.Qty),
                                           new XAttribute("CF", item.CF),
                                           new XAttribute("FreeUnitId", 0),
                                           new XAttribute("FreeQty", 0),
                                           new XAttribute("FreeCF", 0),
                                           new XAttribute("MRP", item.MRP), // Rate
                                           new XAttribute("MRPAmount", item.MRPAmount),
                                           new XAttribute("Rate", item.Rate), // PRate
                                           new XAttribute("Gross", item.Gross),
                                           new XAttribute("DiscRate", 0),
                                           new XAttribute("Disc", 0), // SDisc
                                           new XAttribute("AddlDiscRate", 0),
                                           new XAttribute("AddlDisc", 0), // Disc
                                           new XAttribute("GrossMinusDisc", 0),
                                           new XAttribute("AssVal", 0), // MRP
                                           new XAttribute("ServiceTaxRate", 0),
                                           new XAttribute("ServiceTax", 0),
                                           new XAttribute("BEDRate", 0),
                                           new XAttribute("BED", 0),
                                           new XAttribute("EdCessRate", 0),
                                           new XAttribute("EdCess", 0),
                                           new XAttribute("SHEdCessRate", 0),
                                           new XAttribute("SHEdCess", 0),
                                           new XAttribute("CSTRate", 0),
                                           new XAttribute("CST", 0),
                                           new XAttribute("VATRate", 0),
                                           new XAttribute("VAT", 0),
                                           new XAttribute("Net", 0),
                                           new XAttribute("ExecutiveId", item.Executive.Id),
                                           new XAttribute("DepartmentId", 0),
                                           new XAttribute("DivisionId", 0),
                                           new XAttribute("ProjectId", 0),
                                           new XAttribute("ProfitCentreId", 0),
                                           new XAttribute("CostCentreId", 0),
                                           new XAttribute("BinId", 0),
                                           new XAttribute("WarehouseId", 0),// FromBranch,
                                           new XAttribute("AreaId", 0),
                                           new XAttribute("BeatId", 0),
                                           new XAttribute("RouteId", 0),
                                           new XAttribute("LocationId", 0),//Location,
                                           new XAttribute("AgentId", 0),
                                           new XAttribute("TransporterId", 0),
                                           new XAttribute("LineInfo", item.LineInfo), // Barcode
                                           new XAttribute("SizeId", item.Size.Id),
                                           new XAttribute("ColorId", item.Color.Id),
                                           new XAttribute("DueDate", DateTime.Now),

                                           new XAttribute("Narration1", item.Narration1),
                                           new XAttribute("Narration2", string.Empty),
                                           new XAttribute("Narration3", string.Empty),
                                           new XAttribute("Narration4", string.Empty),
                                           new XAttribute("Narration5", string.Empty),

                                           new XAttribute("Date1", DateTime.Now.ToString("yyyy-MM-dd")),
                                           new XAttribute("Date2", DateTime.Now.ToString("yyyy-MM-dd")),
                                           new XAttribute("Date3", DateTime.Now.ToString("yyyy-MM-dd")),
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
                                           new XAttribute("RackId", 0),
                                           new XAttribute("StyleNo", string.Empty),
                                           new XAttribute("UPLUG", 0)
                                    );

                branchXEle.Add(branchDataXEle);
            }
            return branchXEle;
        }
        /// <summary>
        /// Ledger pairs for imported rows. Each entry takes its date from the row, while the
        /// branch, location and bin on both sides come from the header. Quantities are QtyInBase,
        /// laid out as in GetStockLedgerDataXElementRowWise.
        /// </summary>
        public XElement GetStockLedgerDataXElementRowWiseForImportSave(List<ImportStockTransfersBodyData> filterList)
        {
            XElement branchXEle = new XElement("StockLedger");
            int count = 0;

            foreach (var item in filterList)
            {
                count++;
                // The source entry carries QtyInBase and Gross in the second pair, and the
                // destination call in the first pair, so the two sides mirror each other.
                XElement fromBranchXEle = new VoucherDataHelper().GetStockLedgerDataXElement(_menuItemId, _transId,
                count, item.DateAsString, _headerData.Branch.Id, _headerData.Location.Id, item.Product.Id, 0,
                0, item.QtyInBase, item.Gross, item.Size.Id, item.Color.Id, _headerData.StorageBin.Id, 0, string.Empty, 0);
                XElement toBranchXEle = new VoucherDataHelper().GetStockLedgerDataXElement(_menuItemId, _transId,
                    count, item.DateAsString, _headerData.ToBranch.Id, _headerData.ToLocation.Id, item.Product.Id, item.QtyInBase,
                    item.Gross, 0, 0, item.Size.Id, item.Color.Id, _headerData.ToStorageBin.Id, 0, string.Empty, 0);

                branchXEle.Add(fromBranchXEle, toBranchXEle);
            }
            return branchXEle;
        }

        /// <summary>
        /// Adds one scanned or imported line. The target is always the grid's last row, the blank
        /// entry row. A line whose product, unit and barcode already match an existing row
        /// increments that row instead. Any exception is shown in an error dialog, and a bad input
        /// leaves whatever changes were made before the failure.
        /// </summary>
        public void AddRMADatatoDataGrid(XElement xele, decimal quentity)
        {
            // All work happens inside this try block. A failure after the row was partly filled,
            // such as a missing Barcode attribute in the match query, leaves the earlier
            // assignments in place and only shows the message.
            try
            {
                // The target is the trailing blank row. The grid must not be empty, or this index
                // throws, which the catch then reports.
                ImportStockTransfersBodyData item = _bodyDataSource[_bodyDataSource.Count - 1];
                if (item != null)
                {
                    CommonMstData product = new CommonMstData();
                    CommonMstData unit = new CommonMstData();
                    decimal qty = 0;

                    // The product can come by id or by name under the ItemMaster type. When both
                    // attributes are present the name lookup runs second and its result is kept.
                    if (xele.Attribute("ProductId") != null)
                        product = lh.GetMasterDataFromDataBaseUsingMstId(xele.Attribute("ProductId").Value);
                    if (xele.Attribute("Product") != null)
                        product = lh.GetMasterDataFromDataBaseUsingName(xele.Attribute("Product").Value, Convert.ToInt32(TalleTor.LandevelEnums.MstTypeId.ItemMaster));

                    if (xele.Attribute("UnitId") != null)
                        unit = lh.GetCommonMstData(xele.Attribute("UnitId").Value);
                    // Unit is resolved the same way: the name lookup runs after the id lookup, so
                    // the name wins when both are given.
                    if (xele.Attribute("Unit") != null)
                        unit = lh.GetCommonMstDataByMstName(xele.Attribute("Unit").Value);

                    if (xele.Attribute("Qty") != null)
                        qty = Convert.ToDecimal(xele.Attribute("Qty").Value);

                    // A product that did not resolve to a positive Id ends the method without any
                    // change or message.
                    if (product.Id > 0)
                    {
                        // A scan with no unit falls back to the product's base unit. Duplicate
                        // matching below then compares against that base unit.
                        if (unit.Id == 0)//for scale products from wrappers..........
                        {
                            MstBaseUnitData productMstBaseUnitData = new MasterPropertiesHelper().GetMstBaseUnitDataByGivenId(product.Id);
                            unit = productMstBaseUnitData.BaseUnit;
                        }
                        // A duplicate is a row with the same product Id, the same unit Id and a
                        // LineInfo equal to the Barcode attribute ignoring case, so AB12 and ab12
                        // match. The query needs the Barcode attribute and non-null Product, Unit
                        // and LineInfo on every row, the blank one included.
                        List<ImportStockTransfersBodyData> filterList = _bodyDataSource.Where(x => x.Product.Id.Equals(product.Id) && x.Unit.Id.Equals(unit.Id) && x.LineInfo.ToLower().Equals(xele.Attribute("Barcode").Value.ToLower())).ToList();

                        if (filterList != null && filterList.Count > 0)
                        {
                            MstBaseUnitData productUnitData = new MasterPropertiesHelper().GetMstBaseUnitDataByGivenId(filterList[0].Product.Id);
                            // For products whose type is not SerialNo, a second scan is refused
                            // when the row already holds at least the incoming Qty. With row Qty
                            // 2, a scan with Qty 5 adds one, but a scan with Qty 2 shows the
                            // error. Without a Qty attribute qty stays 0, so such a scan is always
                            // refused.
                            if (!productUnitData.IsSerialNoProduct.Equals(Convert.ToInt32(PrivoLia.BarcodeTypeId.SerialNo)) && (filterList[0].Qty >= qty))
                            {
                                BrivaVio.DataLibCustomMessageBox cmb = new BrivaVio.DataLibCustomMessageBox(BrivaVio.MessageType.Error, "Already scanned or Qty exceeded.");
                                cmb.ShowDialog();
                            }
                            else
                            {
                                // An accepted duplicate raises the matched row by exactly one,
                                // whatever the scan's Qty or the quentity argument says.
                                filterList[0].Qty = filterList[0].Qty + 1;
                                //rates assigning.......
                                if (LoginUserOptions.EnableBarcodeWiseRates && (productUnitData.IsSerialNoProduct.Equals(Convert.ToInt32(PrivoLia.BarcodeTypeId.Barcode)) || productUnitData.IsSerialNoProduct.Equals(Convert.ToInt32(PrivoLia.BarcodeTypeId.WarrantyCardNo))
                               || productUnitData.IsSerialNoProduct.Equals(Convert.ToInt32(PrivoLia.BarcodeTypeId.ChassisNo))))
                                {
                                    if (xele.Attribute("PRate") != null)
                                        item.Rate = Convert.ToDecimal(xele.Attribute("PRate").Value);
                                }
                                else
                                {
                                    List<ItemRatesData> ratesData = new MasterPropertiesHelper().GetMstRatesDataByGivenId(item.Product.Id);

                                    if (ratesData.Count > 0)
                                    {
                                        // Picks the newest rate on or before the header date for
                                        // the header price list and the chosen unit. With rates
                                        // from day 1 at 10, day 60 at 12 and day 150 at 15, and a
                                        // header date at day 100, sorting newest first and
                                        // filtering leaves 12 at the head. With no match, the rate
                                        // is left as it was.
                                        var filtered = ratesData.OrderByDescending(rd => rd.EffectiveFrom)
                                                       .Where(rd => rd.EffectiveFrom <= _headerData.Date)
                                                       .Where(rd => rd.PriceList.Id.Equals(_headerData.PriceList.Id))
                                                       .Where(rd => rd.Unit.Id.Equals(unit.Id));
                                        var ratesList = filtered.ToList();

                                        if (ratesList.Count > 0)
                                        {
                                            item.Rate = ratesList[0].Rate;
                                        }
                                    }
                                }
                                UpdateFooterData();
                                _headerData.SerialNo = string.Empty;
                            }
                        }
                        else
                        {
                            // A new line fills the blank row in place rather than inserting a row.
                            // A fresh blank row is appended afterwards.
                            item.Product = product;
                            if (unit.Id > 0)
                                item.Unit = unit;
                            // The quantity comes from the quentity argument, not from the scan's
                            // Qty attribute. A zero or negative argument gives Qty 1.
                            if (quentity > 0)
                                item.Qty = quentity;
                            else
                                item.Qty = 1;
                            if (xele.Attribute("Barcode") != null)
                                item.LineInfo = xele.Attribute("Barcode").Value;
                            if (xele.Attribute("ColorId") != null)
                                item.Color = lh.GetCommonMstData(xele.Attribute("ColorId").Value);
                            if (xele.Attribute("SizeId") != null)
                                item.Size = lh.GetCommonMstData(xele.Attribute("SizeId").Value);
                            if (xele.Attribute("ConsignmentNo") != null)
                                item.ConsignmentNo = xele.Attribute("ConsignmentNo").Value;
                            if (xele.Attribute("PartNo2") != null)
                                item.PartNo2 = xele.Attribute("PartNo2").Value;
                            if (xele.Attribute("MRP") != null)
                            {
                                item.MRP = Convert.ToDecimal(xele.Attribute("MRP").Value);
                            }

                            //rates assigning.......
                            MstBaseUnitData productUnitData = new MasterPropertiesHelper().GetMstBaseUnitDataByGivenId(item.Product.Id);
                            // With barcode-wise rates on and a product of type Barcode,
                            // WarrantyCardNo or ChassisNo, the rate comes from the scan's PRate.
                            // Otherwise it comes from the dated price list lookup, as in the
                            // duplicate branch.
                            if (LoginUserOptions.EnableBarcodeWiseRates && (productUnitData.IsSerialNoProduct.Equals(Convert.ToInt32(PrivoLia.BarcodeTypeId.Barcode))
                                || productUnitData.IsSerialNoProduct.Equals(Convert.ToInt32(PrivoLia.BarcodeTypeId.WarrantyCardNo))
                                || productUnitData.IsSerialNoProduct.Equals(Convert.ToInt32(PrivoLia.BarcodeTypeId.ChassisNo))))
                            {
                                if (xele.Attribute("PRate") != null)
                                    item.Rate = Convert.ToDecimal(xele.Attribute("PRate").Value);
                            }
                            else
                            {
                                List<ItemRatesData> ratesData = new MasterPropertiesHelper().GetMstRatesDataByGivenId(item.Product.Id);

                                if (ratesData.Count > 0)
                                {
                                    var filtered = ratesData.OrderByDescending(rd => rd.EffectiveFrom)
                                                   .Where(rd => rd.EffectiveFrom <= _headerData.Date)
                                                   .Where(rd => rd.PriceList.Id.Equals(_headerData.PriceList.Id))
                                                   .Where(rd => rd.Unit.Id.Equals(unit.Id));
                                    var ratesList = filtered.ToList();

                                    if (ratesList.Count > 0)
                                    {
                                        item.Rate = ratesList[0].Rate;
                                    }
                                }
                            }

                            // PRate is stored separately from Rate whichever way Rate was chosen,
                            // so the scan's purchase rate is kept even when a price list rate was
                            // used.
                            if (xele.Attribute("PRate") != null)
                            {
                                item.PRate = Convert.ToDecimal(xele.Attribute("PRate").Value);
                            }
                            if (xele.Attribute("SalesRate") != null)
                            {
                                item.SalesRate = Convert.ToDecimal(xele.Attribute("SalesRate").Value);
                            }

                            if (xele.Attribute("RatioWithVAT") != null)
                                item.RatioWithVAT = Convert.ToDecimal(xele.Attribute("RatioWithVAT").Value);
                            if (xele.Attribute("RatioWithoutVAT") != null)
                                item.RatioWithoutVAT = Convert.ToDecimal(xele.Attribute("RatioWithoutVAT").Value);

                            if (xele.Attribute("ExchangeRate") != null)
                                item.ExchangeRate = Convert.ToDecimal(xele.Attribute("ExchangeRate").Value);
                            if (xele.Attribute("CurrencyId") != null)
                                item.Currency = lh.GetMasterDataFromDataBaseUsingMstId(xele.Attribute("CurrencyId").Value);
                            if (xele.Attribute("ExpiryDate") != null)
                                item.ExpiryDate = Convert.ToDateTime(xele.Attribute("ExpiryDate").Value);

                            // Order matters here. The blank row is appended first, the totals are
                            // recomputed over the filled row, and the serial entry field is
                            // cleared for the next scan.
                            AddNewRowToTheDataGridWithHeaderMstValues();
                            UpdateFooterData();
                            _headerData.SerialNo = string.Empty;
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                BrivaVio.DataLibCustomMessageBox tddlcmb = new BrivaVio.DataLibCustomMessageBox(BrivaVio.MessageType.Error, ex.Message);
                tddlcmb.ShowDialog();
            }
        }

        /// <summary>
        /// Adds the header's selected product. An existing row with the same product in its base
        /// unit is raised by one. Otherwise the trailing row is filled with Qty 1 and a new blank
        /// row is appended. Every row must have a non-null Product and Unit for the match query.
        /// </summary>
        public void AddProductDatatoDataGrid()
        {
            MstBaseUnitData productMstBaseUnitData = new PrivoLia.MasterPropertiesHelper().GetMstBaseUnitDataByGivenId(_headerData.Product.Id);
            // Matching uses the product's base unit, so a row with the same product in a different
            // unit is not treated as a duplicate.
            List<ImportStockTransfersBodyData> filterList = _bodyDataSource.Where(x => x.Product.Id.Equals(_headerData.Product.Id) && x.Unit.Id.Equals(productMstBaseUnitData.BaseUnit.Id)).ToList();

            if (filterList != null && filterList.Count > 0)
            {
                filterList[0].Qty = filterList[0].Qty + 1;
            }
            else
            {
                // The trailing row is only filled when its Product is not null. When it is null,
                // the selection is dropped without adding a line.
                ImportStockTransfersBodyData item = _bodyDataSource[_bodyDataSource.Count - 1];
                if (item.Product != null)
                {
                    item.Product = _headerData.Product;
                    item.Qty = 1;
                    AddNewRowToTheDataGridWithHeaderMstValues();
                }
            }
            // The header selection is cleared on every path, so the same product can be picked
            // again for the next line.
            _headerData.Product = null;
        }

        /// <summary>
        /// Header for a VT import save. Compared with GetHeaderDataXElementForImortSave, the
        /// executive comes from the header, while division, reason, cost centre, agent,
        /// transporter, LR number and LR date come from the passed row. The row must carry non-null
        /// Division, Reason, CostCentre, Agent and Transporter.
        /// </summary>
        public XElement GetHeaderDataXElementForImportSaveForVT(ImportStockTransfersBodyData data)
        {
            XElement headerXEle = new XElement("Header");

            // ProjectId again carries the Reason Id, matching how HeaderFillingValues maps
            // ProjectId back into Reason.
            XElement headerDataXEle = new XElement("HeaderData",
                                       new XAttribute("MenuItemId", _menuItemId),
                                       new XAttribute("TransId", _transId),
                                       new XAttribute("Date", data.DateAsString),
                                       new XAttribute("DueDate", DateTime.Now.ToString("yyyy-MM-dd")),
                                       new XAttribute("BranchId", _headerData.Branch.Id),
                                       new XAttribute("LocationId", _headerData.Location.Id),
                                       new XAttribute("WarehouseId", 0),
                                       new XAttribute("AccountId", 0),
                                       new XAttribute("ContraAccountId", 0),
                                       new XAttribute("VATAccountId", 0),
                                       new XAttribute("RoundoffAccountId", 0),
                                       new XAttribute("VoucherTypeId", data.VoucherType.Id),
                                       new XAttribute("ExecutiveId", _headerData.Executive.Id),
                                       new XAttribute("DepartmentId", 0),
                                       new XAttribute("DivisionId", data.Division.Id),
                                       new XAttribute("ProjectId", data.Reason.Id),
                                       new XAttribute("ProfitCentreId", 0),
                                       new XAttribute("CostCentreId", data.CostCentre.Id),
                                       new XAttribute("AreaId", 0),
                                       new XAttribute("BeatId", 0),
                                       new XAttribute("RouteId", 0),
                                       new XAttribute("TaxTypeId", 0),
                                       new XAttribute("PriceListId", _headerData.PriceList.Id),
                                       new XAttribute("AgentId", data.Agent.Id),
                                       new XAttribute("TransporterId", data.Transporter.Id),
                                       new XAttribute("OrderVNoId", 0),
                                       new XAttribute("MRVNoId", 0),
                                       new XAttribute("RefBillNo", data.RefBillNo),
                                       new XAttribute("RefBillDate", data.RefBillDateAsString),
                                       new XAttribute("LRNo", data.LRNo),
                                       new XAttribute("LRDate", data.LRDateAsString),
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
                                       new XAttribute("BRSClearDate", LoginUserSession._defaultDate));

            headerXEle.Add(headerDataXEle);
            return headerXEle;
        }
        /// <summary>
        /// Writes a ProductsData line for each imported VT row, using VehicleModel as ProductId and
        /// the row's own destination as LocationId, WarehouseId and BinId. A null or empty list
        /// gives an empty Products element. RNo is restamped on the rows.
        /// </summary>
        public XElement GetProductsDataXElementRowWiseForImportSaveForVT(List<ImportStockTransfersBodyData> filterList)
        {
            XElement branchXEle = new XElement("Products");
            int count = 0;
            if (filterList != null && filterList.Count > 0)
            {
                foreach (var item in filterList)
                {
                    count++;
                    string chassisPrefix = string.Empty;
                    string chassisSuffix = string.Empty;
                    // The chassis prefix and suffix are used only when the row has exactly one
                    // chassis record. With zero or two or more records, Narration4 and Narration5
                    // stay empty.
                    var resultList = item.ChassisDataSource.Select(x => x.ChassisPrefix).ToList();
                    if (resultList != null && resultList.Count == 1)
                    {
                        chassisPrefix = resultList[0];
                    }
                    var resultList1 = item.ChassisDataSource.Select(x => x.ChassisSuffix).ToList();
                    if (resultList1 != null && resultList1.Count == 1)
                    {
                        chassisSuffix = resultList1[0];
                    }
                    item.RNo = count;
                    // The attribute mapping is the one BodyFillingValues reads back: VehicleType
                    // in AreaId, Make.BaseData.Id in BeatId, BranchCode in Narration3. Disc, CST,
                    // VAT and Net come from the row. DueDate here is a yyyy-MM-dd string.
                    XElement branchDataXEle = new XElement("ProductsData",
                                               new XAttribute("MenuItemId", _menuItemId),
                                               new XAttribute("TransId", _transId),
                                               new XAttribute("RNo", count),

                                               new XAttribute("PendingId", 0),
                                               new XAttribute("ProductId", item.VehicleModel.Id),
                                               new XAttribute("ContraAccountId", 0),
                                               new XAttribute("UnitId", item.Unit.Id),
                                               new XAttribute("Qty", item.Qty),
                                               new XAttribute("CF", item.CF),
                                               new XAttribute("FreeUnitId", 0),
                                               new XAttribute("FreeCF", 0),
                                               new XAttribute("FreeQty", 0),
                                               new XAttribute("MRP", item.MRP), // Rate
                                               new XAttribute("MRPAmount", 0),
                                               new XAttribute("Rate", item.Rate), // PRate
                                               new XAttribute("Gross", item.Gross),
                                               new XAttribute("DiscRate", 0),
                                               new XAttribute("Disc", item.Disc), // SDisc
                                               new XAttribute("AddlDiscRate", 0),
                                               new XAttribute("AddlDisc", 0), // Disc
                                               new XAttribute("GrossMinusDisc", 0),
                                               new XAttribute("AssVal", 0), // MRP
                                               new XAttribute("ServiceTaxRate", 0),
                                               new XAttribute("ServiceTax", 0),
                                               new XAttribute("BEDRate", 0),
                                               new XAttribute("BED", 0),
                                               new XAttribute("EdCessRate", 0),
                                               new XAttribute("EdCess", 0),
                                               new XAttribute("SHEdCessRate", 0),
                                               new XAttribute("SHEdCess", 0),
                                               new XAttribute("CSTRate", 0),
                                               new XAttribute("CST", item.CST),
                                               new XAttribute("VATRate", 0),
                                               new XAttribute("VAT", item.VAT),
                                               new XAttribute("Net", item.Net),
                                               new XAttribute("LocationId", item.ToLocation.Id),
                                               new XAttribute("WarehouseId", item.ToBranch.Id),
                                               new XAttribute("AgentId", item.Agent.Id),
                                               new XAttribute("TransporterId", item.Transporter.Id),
                                               new XAttribute("ExecutiveId", item.Executive.Id),
                                               new XAttribute("DepartmentId", 0),
                                               new XAttribute("DivisionId", 0),
                                               new XAttribute("ProjectId", 0),
                                               new XAttribute("ProfitCentreId", 0),
                                               new XAttribute("CostCentreId", 0),
                                               new XAttribute("BinId", item.ToStorageBin.Id),
                                               new XAttribute("AreaId", item.VehicleType.Id),
                                               new XAttribute("BeatId", item.Make.BaseData.Id),
                                               new XAttribute("RouteId", 0),
                                               new XAttribute("LineInfo", item.LineInfo), // Barcode
                                               new XAttribute("SizeId", item.Size.Id),
                                               new XAttribute("ColorId", item.Color.Id),
                                               new XAttribute("DueDate", DateTime.Now.ToString("yyyy-MM-dd")),

                                               new XAttribute("Narration1", item.Narration1),
                                               new XAttribute("Narration2", item.Narration2),
                                               new XAttribute("Narration3", item.BranchCode),
                                               new XAttribute("Narration4", chassisPrefix),
                                               new XAttribute("Narration5", chassisSuffix),

                                               new XAttribute("Date1", DateTime.Now.ToString("yyyy-MM-dd")),
                                               new XAttribute("Date2", DateTime.Now.ToString("yyyy-MM-dd")),
                                               new XAttribute("Date3", DateTime.Now.ToString("yyyy-MM-dd")),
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
                                               new XAttribute("RackId", 0),
                                               new XAttribute("StyleNo", string.Empty),
                                               new XAttribute("UPLUG", 0)
                                        );

                    branchXEle.Add(branchDataXEle);
                }
            }
            return branchXEle;
        }
        /// <summary>
        /// Same as GetProductsDataXElementRowWiseForImportSaveForVT, except LocationId, WarehouseId
        /// and BinId take the header's source Location, Branch and StorageBin instead of the row's
        /// destination.
        /// </summary>
        public XElement GetProductsDataXElementRowWiseForImportSaveForVTInST(List<ImportStockTransfersBodyData> filterList)
        {
            XElement branchXEle = new XElement("Products");
            int count = 0;
            if (filterList != null && filterList.Count > 0)
            {
                foreach (var item in filterList)
                {
                    count++;
                    string chassisPrefix = string.Empty;
                    string chassisSuffix = string.Empty;
                    var resultList = item.ChassisDataSource.Select(x => x.ChassisPrefix).ToList();
                    if (resultList != null && resultList.Count == 1)
                    {
                        chassisPrefix = resultList[0];
                    }
                    var resultList1 = item.ChassisDataSource.Select(x => x.ChassisSuffix).ToList();
                    if (resultList1 != null && resultList1.Count == 1)
                    {
                        chassisSuffix = resultList1[0];
                    }
                    item.RNo = count;
                    // The other fields match the VT import builder, so only the three
                    // location-related attributes differ between the two outputs.
                    XElement branchDataXEle = new XElement("ProductsData",
                                               new XAttribute("MenuItemId", _menuItemId),
                                               new XAttribute("TransId", _transId),
                                               new XAttribute("RNo", count),

                                               new XAttribute("PendingId", 0),
                                               new XAttribute("ProductId", item.VehicleModel.Id),
                                               new XAttribute("ContraAccountId", 0),
                                               new XAttribute("UnitId", item.Unit.Id),
                                               new XAttribute("Qty", item.Qty),
                                               new XAttribute("CF", item.CF),
                                               new XAttribute("FreeUnitId", 0),
                                               new XAttribute("FreeCF", 0),
                                               new XAttribute("FreeQty", 0),
                                               new XAttribute("MRP", item.MRP), // Rate
                                               new XAttribute("MRPAmount", 0),
                                               new XAttribute("Rate", item.Rate), // PRate
                                               new XAttribute("Gross", item.Gross),
                                               new XAttribute("DiscRate", 0),
                                               new XAttribute("Disc", item.Disc), // SDisc
                                               new XAttribute("AddlDiscRate", 0),
                                               new XAttribute("AddlDisc", 0), // Disc
                                               new XAttribute("GrossMinusDisc", 0),
                                               new XAttribute("AssVal", 0), // MRP
                                               new XAttribute("ServiceTaxRate", 0),
                                               new XAttribute("ServiceTax", 0),
                                               new XAttribute("BEDRate", 0),
                                               new XAttribute("BED", 0),
                                               new XAttribute("EdCessRate", 0),
                                               new XAttribute("EdCess", 0),
                                               new XAttribute("SHEdCessRate", 0),
                                               new XAttribute("SHEdCess", 0),
                                               new XAttribute("CSTRate", 0),
                                               new XAttribute("CST", item.CST),
                                               new XAttribute("VATRate", 0),
                                               new XAttribute("VAT", item.VAT),
                                               new XAttribute("Net", item.Net),
                                               new XAttribute("LocationId", _headerData.Location.Id),
                                               new XAttribute("WarehouseId", _headerData.Branch.Id),
                                               new XAttribute("AgentId", item.Agent.Id),
                                               new XAttribute("TransporterId", item.Transporter.Id),
                                               new XAttribute("ExecutiveId", item.Executive.Id),
                                               new XAttribute("DepartmentId", 0),
                                               new XAttribute("DivisionId", 0),
                                               new XAttribute("ProjectId", 0),
                                               new XAttribute("ProfitCentreId", 0),
                                               new XAttribute("CostCentreId", 0),
                                               new XAttribute("BinId", _headerData.StorageBin.Id),
                                               new XAttribute("AreaId", item.VehicleType.Id),
                                               new XAttribute("BeatId", item.Make.BaseData.Id),
                                               new XAttribute("RouteId", 0),
                                               new XAttribute("LineInfo", item.LineInfo), // Barcode
                                               new XAttribute("SizeId", item.Size.Id),
                                               new XAttribute("ColorId", item.Color.Id),
                                               new XAttribute("DueDate", DateTime.Now.ToString("yyyy-MM-dd")),

                                               new XAttribute("Narration1", item.Narration1),
                                               new XAttribute("Narration2", item.Narration2),
                                               new XAttribute("Narration3", item.BranchCode),
                                               new XAttribute("Narration4", chassisPrefix),
                                               new XAttribute("Narration5", chassisSuffix),

                                               new XAttribute("Date1", DateTime.Now.ToString("yyyy-MM-dd")),
                                               new XAttribute("Date2", DateTime.Now.ToString("yyyy-MM-dd")),
                                               new XAttribute("Date3", DateTime.Now.ToString("yyyy-MM-dd")),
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
                                               new XAttribute("RackId", 0),
                                               new XAttribute("StyleNo", string.Empty),
                                               new XAttribute("UPLUG", 0)
                                        );

                    branchXEle.Add(branchDataXEle);
                }
            }
            return branchXEle;
        }
        /// <summary>
        /// Two valuation entries per imported VT row: the header source bin and the row's
        /// destination bin. Each carries a quantity, the Gross value and that value converted at
        /// the header exchange rate. Gross 1000 at rate 3.75 gives 3750.
        /// </summary>
        public XElement GetStockValuationDataXElementRowWiseForInputForImportSaveForVT(List<ImportStockTransfersBodyData> filterList)
        {
            XElement branchXEle = new XElement("StockValuation");
            int count = 0;
            if (filterList != null && filterList.Count > 0)
            {
                foreach (var item in filterList)
                {
                    count++;
                    // In the source entry the first quantity and value triple is zero and the
                    // second holds Qty, Gross and converted Gross. The destination entry below
                    // swaps the triples.
                    XElement fromBranchXEle = new VoucherDataHelper().GetStockValuationDataXElement(_menuItemId, _transId,
                    count, item.DateAsString, _headerData.StorageBin.Id, item.VehicleModel.Id, 0, 0, 0, item.Qty, item.Gross, item.Gross * _headerData.ExchangeRate,
                    _headerData.Currency.Id, _headerData.ExchangeRate, 5);
                    // The destination bin comes from the row, so imported rows can send stock to
                    // different bins within one voucher.
                    XElement toBranchXEle = new VoucherDataHelper().GetStockValuationDataXElement(_menuItemId, _transId,
                    count, item.DateAsString, item.ToStorageBin.Id, item.VehicleModel.Id, item.Qty, item.Gross, item.Gross * _headerData.ExchangeRate, 0, 0, 0,
                    _headerData.Currency.Id, _headerData.ExchangeRate, 0);

                    branchXEle.Add(fromBranchXEle, toBranchXEle);
                }
            }
            return branchXEle;
        }
        /// <summary>
        /// Ledger pairs for imported VT rows using plain Qty rather than QtyInBase, with the row's
        /// date. The source side uses the header Branch, Location and StorageBin, and the
        /// destination side the row's ToBranch, ToLocation and ToStorageBin.
        /// </summary>
        public XElement GetStockLedgerDataXElementRowWiseForInputForImportSaveForVT(List<ImportStockTransfersBodyData> filterList)
        {
            XElement branchXEle = new XElement("StockLedger");
            int count = 0;
            if (filterList != null && filterList.Count > 0)
            {
                foreach (var item in filterList)
                {
                    count++;
                    // The source entry puts Qty and Gross in the second pair, and the destination
                    // entry below puts them in the first pair.
                    XElement fromBranchXEle = new VoucherDataHelper().GetStockLedgerDataXElement(_menuItemId, _transId,
                    count, item.DateAsString, _headerData.Branch.Id, _headerData.Location.Id, item.VehicleModel.Id, 0,
                    0, item.Qty, item.Gross, item.Size.Id, item.Color.Id, _headerData.StorageBin.Id, 0, string.Empty, 5);
                    branchXEle.Add(fromBranchXEle);

                    XElement toBranchXEle = new VoucherDataHelper().GetStockLedgerDataXElement(_menuItemId, _transId,
                        count, item.DateAsString, item.ToBranch.Id, item.ToLocation.Id, item.VehicleModel.Id, item.Qty,
                        item.Gross, 0, 0, item.Size.Id, item.Color.Id, item.ToStorageBin.Id, 0, string.Empty, 0);
                    branchXEle.Add(toBranchXEle);
                }
            }
            return branchXEle;
        }
        /// <summary>
        /// The mirror image of GetStockValuationDataXElementRowWiseForInputForImportSaveForVT. Here
        /// the header source bin gets the first triple and the row's destination bin the second, so
        /// the same rows are valued in the opposite direction.
        /// </summary>
        public XElement GetStockValuationDataXElementRowWiseForInputForImportSaveForVTIn(List<ImportStockTransfersBodyData> filterList)
        {
            XElement branchXEle = new XElement("StockValuation");
            int count = 0;
            if (filterList != null && filterList.Count > 0)
            {
                foreach (var item in filterList)
                {
                    count++;
                    // Converted value example: Gross 1000 at header rate 3.75 gives 3750 in both
                    // entries for the row.
                    XElement fromBranchXEle = new VoucherDataHelper().GetStockValuationDataXElement(_menuItemId, _transId,
                    count, item.DateAsString, _headerData.StorageBin.Id, item.VehicleModel.Id, item.Qty, item.Gross, item.Gross * _headerData.ExchangeRate,
                    0, 0, 0, _headerData.Currency.Id, _headerData.ExchangeRate, 5);
                    XElement toBranchXEle = new VoucherDataHelper().GetStockValuationDataXElement(_menuItemId, _transId,
                    count, item.DateAsString, item.ToStorageBin.Id, item.VehicleModel.Id, 0, 0, 0, item.Qty, item.Gross, item.Gross * _headerData.ExchangeRate,
                    _headerData.Currency.Id, _headerData.ExchangeRate, 0);

                    branchXEle.Add(fromBranchXEle, toBranchXEle);
                }
            }
            return branchXEle;
        }
        /// <summary>
        /// The mirror image of GetStockLedgerDataXElementRowWiseForInputForImportSaveForVT. The
        /// header source side gets Qty and Gross in the first pair and the row's destination side
        /// gets them in the second.
        /// </summary>
        public XElement GetStockLedgerDataXElementRowWiseForInputForImportSaveForVTIn(List<ImportStockTransfersBodyData> filterList)
        {
            XElement branchXEle = new XElement("StockLedger");
            int count = 0;
            if (filterList != null && filterList.Count > 0)
            {
                foreach (var item in filterList)
                {
                    count++;
                    XElement fromBranchXEle = new VoucherDataHelper().GetStockLedgerDataXElement(_menuItemId, _transId,
                    count, item.DateAsString, _headerData.Branch.Id, _headerData.Location.Id, item.VehicleModel.Id, item.Qty,
                    item.Gross, 0, 0, item.Size.Id, item.Color.Id, _headerData.StorageBin.Id, 0, string.Empty, 5);
                    branchXEle.Add(fromBranchXEle);

                    XElement toBranchXEle = new VoucherDataHelper().GetStockLedgerDataXElement(_menuItemId, _transId,
                        count, item.DateAsString, item.ToBranch.Id, item.ToLocation.Id, item.VehicleModel.Id, 0,
                        0, item.Qty, item.Gross, item.Size.Id, item.Color.Id, item.ToStorageBin.Id, 0, string.Empty, 0);
                    branchXEle.Add(toBranchXEle);
                }
            }
            return branchXEle;
        }
        /// <summary>
        /// Builds the Summary section straight from the passed rows instead of _summaryData, so it
        /// does not depend on UpdateFooterData. An empty list gives zero totals. A null list
        /// throws, because Sum is called on it directly.
        /// </summary>
        public XElement GetSummaryDataXElementForPurchaseVoucherMultipleForVT(List<ImportStockTransfersBodyData> filterList)
        {
            XElement branchXEle = new XElement("Summary");

            // BillValue repeats Net because no charges, deductions or rounding are applied. Rows
            // with Net 500 and 700 give Net and BillValue 1200.
            XElement branchDataXEle = new XElement("SummaryData",
                                       new XAttribute("MenuItemId", _menuItemId),
                                       new XAttribute("TransId", _transId),
                                       new XAttribute("Qty", filterList.Sum(x => x.Qty)),
                                       new XAttribute("QtyInBase", filterList.Sum(x => x.QtyInBase)),
                                       new XAttribute("Gross", filterList.Sum(x => x.Gross)),
                                       new XAttribute("Disc", filterList.Sum(x => x.Disc)), // SDisc
                                       new XAttribute("AddlDisc", 0),
                                       new XAttribute("GrossMinusDisc", 0),
                                       new XAttribute("AssVal", 0),
                                       new XAttribute("ServiceTax", 0),
                                       new XAttribute("BED", 0),
                                       new XAttribute("EdCess", 0),
                                       new XAttribute("SHEdCess", 0),
                                       new XAttribute("CST", filterList.Sum(x => x.CST)),
                                       new XAttribute("VAT", filterList.Sum(x => x.VAT)),
                                       new XAttribute("AddlVAT", 0),
                                       new XAttribute("Net", filterList.Sum(x => x.Net)),
                                       new XAttribute("Charges", 0),
                                       new XAttribute("Deductions", 0),
                                       new XAttribute("RoundoffTypeId", 0),
                                       new XAttribute("Roundoff", 0),
                                       new XAttribute("BillValue", filterList.Sum(x => x.Net)),
                                       new XAttribute("Adjusted", 0),
                                       new XAttribute("Payment", 0),
                                       new XAttribute("Balance", 0),
                                       new XAttribute("BillDiscRate", 0),
                                       new XAttribute("BillDisc", 0),
                                       new XAttribute("TDS", 0),
                                       new XAttribute("OtherCosts", 0)
                                    );

            branchXEle.Add(branchDataXEle);

            return branchXEle;
        }

        /// <summary>
        /// Writes chassis records of the passed rows as AutoChassisNoInfoTBData with IssuedQty set
        /// to the row Qty and ReceivedQty 0. Each record is placed in the header StorageBin. RefRNo
        /// numbers the parent row and RNo numbers chassis records within it.
        /// </summary>
        public XElement GetVehicleChasssisDataXElementForImportSaveForMRRemove(List<ImportStockTransfersBodyData> filterList)
        {
            XElement branchXEle = new XElement("AutoChassisNoInfo");
            int count = 0;
            if (filterList != null && filterList.Count > 0)
            {
                foreach (var item in filterList)
                {
                    // The running count is compared with the grid's row count, not the list's.
                    // Once as many rows as the grid holds have been written, the remaining rows of
                    // filterList produce no records.
                    if (count < _bodyDataSource.Count)
                    {
                        count++;

                        int subCount = 0;
                        foreach (var chassisData in item.ChassisDataSource)
                        {
                            subCount++;
                            // A row with two chassis records yields RefRNo 1 with RNo 1 and 2. The
                            // next row then starts again at RNo 1.
                            XElement pickedChassisNoXEle = new XElement("AutoChassisNoInfoTBData",
                                            new XAttribute("MenuItemId", _menuItemId),
                                            new XAttribute("TransId", _transId),
                                            new XAttribute("RefRNo", count),
                                            new XAttribute("RNo", subCount),
                                            new XAttribute("ModelId", item.VehicleModel.Id),
                                            new XAttribute("ChassisNo", chassisData.ChassisNo),
                                            new XAttribute("EngNo", chassisData.EngineNo),
                                            new XAttribute("KeyNo", chassisData.KeyNo),
                                            new XAttribute("ManufacturingDate", chassisData.ManufacturingDateAsyyyyMMdd),
                                            new XAttribute("BatteryNo", chassisData.BatteryNo),
                                            new XAttribute("BatteryMake", chassisData.BatteryMake),
                                            new XAttribute("WheelType", chassisData.WheelType),
                                            new XAttribute("Disc", chassisData.Disc),
                                            new XAttribute("AutoStart", chassisData.AutoStart),
                                            new XAttribute("ReceivedQty", 0),
                                            new XAttribute("IssuedQty", item.Qty),
                                            new XAttribute("AgainstTransId", chassisData.AgainstTransId),
                                            new XAttribute("Narration", chassisData.Narration),
                                            new XAttribute("BinId", _headerData.StorageBin.Id)  // New Bin ID
                                           );

                            branchXEle.Add(pickedChassisNoXEle);
                        }
                    }
                }
            }
            return branchXEle;
        }
        /// <summary>
        /// Same as GetVehicleChasssisDataXElementForImportSaveForMRRemove, except each issued
        /// record carries the row's ToStorageBin as BinId instead of the header StorageBin.
        /// </summary>
        public XElement GetVehicleChasssisDataXElementForImportSaveForMRRemoveForVTIn(List<ImportStockTransfersBodyData> filterList)
        {
            XElement branchXEle = new XElement("AutoChassisNoInfo");
            int count = 0;
            if (filterList != null && filterList.Count > 0)
            {
                foreach (var item in filterList)
                {
                    if (count < _bodyDataSource.Count)
                    {
                        count++;

                        int subCount = 0;
                        foreach (var chassisData in item.ChassisDataSource)
                        {
                            subCount++;
                            XElement pickedChassisNoXEle = new XElement("AutoChassisNoInfoTBData",
                                            new XAttribute("MenuItemId", _menuItemId),
                                            new XAttribute("TransId", _transId),
                                            new XAttribute("RefRNo", count),
                                            new XAttribute("RNo", subCount),
                                            new XAttribute("ModelId", item.VehicleModel.Id),
                                            new XAttribute("ChassisNo", chassisData.ChassisNo),
                                            new XAttribute("EngNo", chassisData.EngineNo),
                                            new XAttribute("KeyNo", chassisData.KeyNo),
                                            new XAttribute("ManufacturingDate", chassisData.ManufacturingDateAsyyyyMMdd),
                                            new XAttribute("BatteryNo", chassisData.BatteryNo),
                                            new XAttribute("BatteryMake", chassisData.BatteryMake),
                                            new XAttribute("WheelType", chassisData.WheelType),
                                            new XAttribute("Disc", chassisData.Disc),
                                            new XAttribute("AutoStart", chassisData.AutoStart),
                                            new XAttribute("ReceivedQty", 0),
                                            new XAttribute("IssuedQty", item.Qty),
                                            new XAttribute("AgainstTransId", chassisData.AgainstTransId),
                                            new XAttribute("Narration", chassisData.Narration),
                                            new XAttribute("BinId", item.ToStorageBin.Id)  // New Bin ID
                                           );

                            branchXEle.Add(pickedChassisNoXEle);
                        }
                    }
                }
            }
            return branchXEle;
        }
        /// <summary>
        /// Received counterpart for imported rows. The records are AutoChassisNoInfoData with
        /// ReceivedQty set to the row Qty, IssuedQty 0 and the row's ToStorageBin as the bin.
        /// Numbering and the grid-count limit work as in the issue version.
        /// </summary>
        public XElement GetVehicleChasssisDataXElementForImportSave(List<ImportStockTransfersBodyData> filterList)
        {
            XElement branchXEle = new XElement("AutoChassisNoInfo");
            int count = 0;
            if (filterList != null && filterList.Count > 0)
            {
                foreach (var item in filterList)
                {
                    if (count < _bodyDataSource.Count)
                    {
                        count++;

                        int subCount = 0;
                        foreach (var chassisData in item.ChassisDataSource)
                        {
                            subCount++;
                            // The element name differs from the TB variant, which lets the
                            // received and issued records be told apart inside the same
                            // AutoChassisNoInfo parent.
                            XElement pickedChassisNoXEle = new XElement("AutoChassisNoInfoData",
                                            new XAttribute("MenuItemId", _menuItemId),
                                            new XAttribute("TransId", _transId),
                                            new XAttribute("RefRNo", count),
                                            new XAttribute("RNo", subCount),
                                            new XAttribute("ModelId", item.VehicleModel.Id),
                                            new XAttribute("ChassisNo", chassisData.ChassisNo),
                                            new XAttribute("EngNo", chassisData.EngineNo),
                                            new XAttribute("KeyNo", chassisData.KeyNo),
                                            new XAttribute("ManufacturingDate", chassisData.ManufacturingDateAsyyyyMMdd),
                                            new XAttribute("BatteryNo", chassisData.BatteryNo),
                                            new XAttribute("BatteryMake", chassisData.BatteryMake),
                                            new XAttribute("WheelType", chassisData.WheelType),
                                            new XAttribute("Disc", chassisData.Disc),
                                            new XAttribute("AutoStart", chassisData.AutoStart),
                                            new XAttribute("ReceivedQty", item.Qty),
                                            new XAttribute("IssuedQty", 0),
                                            new XAttribute("AgainstTransId", chassisData.AgainstTransId),
                                            new XAttribute("Narration", chassisData.Narration),
                                            new XAttribute("BinId", item.ToStorageBin.Id)  // New Bin ID
                                           );

                            branchXEle.Add(pickedChassisNoXEle);
                        }
                    }
                }
            }
            return branchXEle;
        }
        /// <summary>
        /// Received records for imported rows placed in the header StorageBin rather than the row's
        /// destination bin. Everything else matches GetVehicleChasssisDataXElementForImportSave.
        /// </summary>
        public XElement GetVehicleChasssisDataXElementForImportSaveForVTIn(List<ImportStockTransfersBodyData> filterList)
        {
            XElement branchXEle = new XElement("AutoChassisNoInfo");
            int count = 0;
            if (filterList != null && filterList.Count > 0)
            {
                foreach (var item in filterList)
                {
                    if (count < _bodyDataSource.Count)
                    {
                        count++;

                        int subCount = 0;
                        foreach (var chassisData in item.ChassisDataSource)
                        {
                            subCount++;
                            XElement pickedChassisNoXEle = new XElement("AutoChassisNoInfoData",
                                            new XAttribute("MenuItemId", _menuItemId),
                                            new XAttribute("TransId", _transId),
                                            new XAttribute("RefRNo", count),
                                            new XAttribute("RNo", subCount),
                                            new XAttribute("ModelId", item.VehicleModel.Id),
                                            new XAttribute("ChassisNo", chassisData.ChassisNo),
                                            new XAttribute("EngNo", chassisData.EngineNo),
                                            new XAttribute("KeyNo", chassisData.KeyNo),
                                            new XAttribute("ManufacturingDate", chassisData.ManufacturingDateAsyyyyMMdd),
                                            new XAttribute("BatteryNo", chassisData.BatteryNo),
                                            new XAttribute("BatteryMake", chassisData.BatteryMake),
                                            new XAttribute("WheelType", chassisData.WheelType),
                                            new XAttribute("Disc", chassisData.Disc),
                                            new XAttribute("AutoStart", chassisData.AutoStart),
                                            new XAttribute("ReceivedQty", item.Qty),
                                            new XAttribute("IssuedQty", 0),
                                            new XAttribute("AgainstTransId", chassisData.AgainstTransId),
                                            new XAttribute("Narration", chassisData.Narration),
                                            new XAttribute("BinId", _headerData.StorageBin.Id)  // New Bin ID
                                           );

                            branchXEle.Add(pickedChassisNoXEle);
                        }
                    }
                }
            }
            return branchXEle;
        }
        /// <summary>
        /// Grid-based version of GetProductsDataXElementRowWiseForImportSaveForVT. It writes every
        /// row except the trailing blank row, restamps their RNo, and takes VehicleModel, the row
        /// destinations, make and vehicle type from each row.
        /// </summary>
        public XElement GetProductsDataXElementRowWiseForVT()
        {
            XElement branchXEle = new XElement("Products");
            int count = 0;
            foreach (var item in _bodyDataSource)
            {
                if (count < _bodyDataSource.Count - 1)
                {
                    count++;
                    string chassisPrefix = string.Empty;
                    string chassisSuffix = string.Empty;
                    var resultList = item.ChassisDataSource.Select(x => x.ChassisPrefix).ToList();
                    if (resultList != null && resultList.Count == 1)
                    {
                        chassisPrefix = resultList[0];
                    }
                    var resultList1 = item.ChassisDataSource.Select(x => x.ChassisSuffix).ToList();
                    if (resultList1 != null && resultList1.Count == 1)
                    {
                        chassisSuffix = resultList1[0];
                    }
                    item.RNo = count;
                    // Each data row needs non-null VehicleModel, Unit, ToLocation, ToBranch,
                    // Agent, Transporter, Executive, ToStorageBin, VehicleType, Make with
                    // BaseData, Size and Color, because every Id is read without a check.
                    XElement branchDataXEle = new XElement("ProductsData",
                                               new XAttribute("MenuItemId", _menuItemId),
                                               new XAttribute("TransId", _transId),
                                               new XAttribute("RNo", count),

                                               new XAttribute("PendingId", 0),
                                               new XAttribute("ProductId", item.VehicleModel.Id),
                                               new XAttribute("ContraAccountId", 0),
                                               new XAttribute("UnitId", item.Unit.Id),
                                               new XAttribute("Qty", item.Qty),
                                               new XAttribute("CF", item.CF),
                                               new XAttribute("FreeUnitId", 0),
                                               new XAttribute("FreeCF", 0),
                                               new XAttribute("FreeQty", 0),
                                               new XAttribute("MRP", item.MRP), // Rate
                                               new XAttribute("MRPAmount", 0),
                                               new XAttribute("Rate", item.Rate), // PRate
                                               new XAttribute("Gross", item.Gross),
                                               new XAttribute("DiscRate", 0),
                                               new XAttribute("Disc", item.Disc), // SDisc
                                               new XAttribute("AddlDiscRate", 0),
                                               new XAttribute("AddlDisc", 0), // Disc
                                               new XAttribute("GrossMinusDisc", 0),
                                               new XAttribute("AssVal", 0), // MRP
                                               new XAttribute("ServiceTaxRate", 0),
                                               new XAttribute("ServiceTax", 0),
                                               new XAttribute("BEDRate", 0),
                                               new XAttribute("BED", 0),
                                               new XAttribute("EdCessRate", 0),
                                               new XAttribute("EdCess", 0),
                                               new XAttribute("SHEdCessRate", 0),
                                               new XAttribute("SHEdCess", 0),
                                               new XAttribute("CSTRate", 0),
                                               new XAttribute("CST", item.CST),
                                               new XAttribute("VATRate", 0),
                                               new XAttribute("VAT", item.VAT),
                                               new XAttribute("Net", item.Net),
                                               new XAttribute("LocationId", item.ToLocation.Id),
                                               new XAttribute("WarehouseId", item.ToBranch.Id),
                                               new XAttribute("AgentId", item.Agent.Id),
                                               new XAttribute("TransporterId", item.Transporter.Id),
                                               new XAttribute("ExecutiveId", item.Executive.Id),
                                               new XAttribute("DepartmentId", 0),
                                               new XAttribute("DivisionId", 0),
                                               new XAttribute("ProjectId", 0),
                                               new XAttribute("ProfitCentreId", 0),
                                               new XAttribute("CostCentreId", 0),
                                               new XAttribute("BinId", item.ToStorageBin.Id),
                                               new XAttribute("AreaId", item.VehicleType.Id),
                                               new XAttribute("BeatId", item.Make.BaseData.Id),
                                               new XAttribute("RouteId", 0),
                                               new XAttribute("LineInfo", item.LineInfo), // Barcode
                                               new XAttribute("SizeId", item.Size.Id),
                                               new XAttribute("ColorId", item.Color.Id),
                                               new XAttribute("DueDate", DateTime.Now.ToString("yyyy-MM-dd")),

                                               new XAttribute("Narration1", item.Narration1),
                                               new XAttribute("Narration2", item.Narration2),
                                               new XAttribute("Narration3", item.BranchCode),
                                               new XAttribute("Narration4", chassisPrefix),
                                               new XAttribute("Narration5", chassisSuffix),

                                               new XAttribute("Date1", DateTime.Now.ToString("yyyy-MM-dd")),
                                               new XAttribute("Date2", DateTime.Now.ToString("yyyy-MM-dd")),
                                               new XAttribute("Date3", DateTime.Now.ToString("yyyy-MM-dd")),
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
                                               new XAttribute("RackId", 0),
                                               new XAttribute("StyleNo", string.Empty),
                                               new XAttribute("UPLUG", 0)
                                        );

                    branchXEle.Add(branchDataXEle);
                }
            }
            return branchXEle;
        }
        /// <summary>
        /// Grid-based valuation pairs for VT, skipping the trailing row and using the header date.
        /// The header source bin gets the second triple and the row's destination bin the first.
        /// Unlike the import version, both calls pass 0 as the last argument.
        /// </summary>
        public XElement GetStockValuationDataXElementRowWiseForVT()
        {
            XElement branchXEle = new XElement("StockValuation");
            int count = 0;
            foreach (var item in _bodyDataSource)
            {
                if (count < _bodyDataSource.Count - 1)
                {
                    count++;
                    // Converted value example: Gross 250 at header rate 4 gives 1000 in both
                    // entries for the row.
                    XElement fromBranchXEle = new VoucherDataHelper().GetStockValuationDataXElement(_menuItemId, _transId,
                    count, _headerData.DateAsString, _headerData.StorageBin.Id, item.VehicleModel.Id, 0, 0, 0, item.Qty, item.Gross, item.Gross * _headerData.ExchangeRate,
                    _headerData.Currency.Id, _headerData.ExchangeRate, 0);
                    XElement toBranchXEle = new VoucherDataHelper().GetStockValuationDataXElement(_menuItemId, _transId,
                    count, _headerData.DateAsString, item.ToStorageBin.Id, item.VehicleModel.Id, item.Qty, item.Gross, item.Gross * _headerData.ExchangeRate, 0, 0, 0,
                    _headerData.Currency.Id, _headerData.ExchangeRate, 0);

                    branchXEle.Add(fromBranchXEle, toBranchXEle);
                }
            }
            return branchXEle;
        }
        /// <summary>
        /// Grid-based ledger pairs for VT using Qty, the header date and 0 for size and color,
        /// skipping the trailing row. Source and destination are laid out as in the import ledger
        /// builder.
        /// </summary>
        public XElement GetStockLedgerDataXElementRowWiseForVT()
        {
            XElement branchXEle = new XElement("StockLedger");
            int count = 0;
            foreach (var item in _bodyDataSource)
            {
                if (count < _bodyDataSource.Count - 1)
                {
                    count++;
                    XElement fromBranchXEle = new VoucherDataHelper().GetStockLedgerDataXElement(_menuItemId, _transId,
                    count, _headerData.DateAsString, _headerData.Branch.Id, _headerData.Location.Id, item.VehicleModel.Id, 0,
                    0, item.Qty, item.Gross, 0, 0, _headerData.StorageBin.Id, 0, string.Empty, 5);
                    branchXEle.Add(fromBranchXEle);

                    XElement toBranchXEle = new VoucherDataHelper().GetStockLedgerDataXElement(_menuItemId, _transId,
                        count, _headerData.DateAsString, item.ToBranch.Id, item.ToLocation.Id, item.VehicleModel.Id, item.Qty,
                        item.Gross, 0, 0, 0, 0, item.ToStorageBin.Id, 0, string.Empty, 0);
                    branchXEle.Add(toBranchXEle);
                }
            }
            return branchXEle;
        }
        /// <summary>
        /// The reverse of GetStockValuationDataXElementRowWiseForVT over the same grid rows: the
        /// header source bin gets the first triple and the row's destination bin the second.
        /// </summary>
        public XElement GetStockValuationDataXElementRowWiseForVTIn()
        {
            XElement branchXEle = new XElement("StockValuation");
            int count = 0;
            foreach (var item in _bodyDataSource)
            {
                if (count < _bodyDataSource.Count - 1)
                {
                    count++;
                    XElement fromBranchXEle = new VoucherDataHelper().GetStockValuationDataXElement(_menuItemId, _transId,
                    count, _headerData.DateAsString, _headerData.StorageBin.Id, item.VehicleModel.Id, item.Qty, item.Gross, item.Gross * _headerData.ExchangeRate,
                    0, 0, 0, _headerData.Currency.Id, _headerData.ExchangeRate, 0);
                    XElement toBranchXEle = new VoucherDataHelper().GetStockValuationDataXElement(_menuItemId, _transId,
                    count, _headerData.DateAsString, item.ToStorageBin.Id, item.VehicleModel.Id, 0, 0, 0, item.Qty, item.Gross, item.Gross * _headerData.ExchangeRate,
                    _headerData.Currency.Id, _headerData.ExchangeRate, 0);

                    branchXEle.Add(fromBranchXEle, toBranchXEle);
                }
            }
            return branchXEle;
        }
        /// <summary>
        /// The reverse of GetStockLedgerDataXElementRowWiseForVT: the header source gets Qty and
        /// Gross in the first pair and the row's destination in the second.
        /// </summary>
        public XElement GetStockLedgerDataXElementRowWiseForVTIn()
        {
            XElement branchXEle = new XElement("StockLedger");
            int count = 0;
            foreach (var item in _bodyDataSource)
            {
                if (count < _bodyDataSource.Count - 1)
                {
                    count++;
                    XElement fromBranchXEle = new VoucherDataHelper().GetStockLedgerDataXElement(_menuItemId, _transId,
                    count, _headerData.DateAsString, _headerData.Branch.Id, _headerData.Location.Id, item.VehicleModel.Id, item.Qty,
                    item.Gross, 0, 0, 0, 0, _headerData.StorageBin.Id, 0, string.Empty, 5);
                    branchXEle.Add(fromBranchXEle);

                    XElement toBranchXEle = new VoucherDataHelper().GetStockLedgerDataXElement(_menuItemId, _transId,
                        count, _headerData.DateAsString, item.ToBranch.Id, item.ToLocation.Id, item.VehicleModel.Id, 0,
                        0, item.Qty, item.Gross, 0, 0, item.ToStorageBin.Id, 0, string.Empty, 0);
                    branchXEle.Add(toBranchXEle);
                }
            }
            return branchXEle;
        }
        /// <summary>
        /// Summary from _summaryData, so UpdateFooterData must have run after the last row change.
        /// QtyInBase repeats Qty, and BillValue repeats Net.
        /// </summary>
        public XElement GetSummaryDataXElementForVT()
        {
            XElement branchXEle = new XElement("Summary");

            XElement branchDataXEle = new XElement("SummaryData",
                                       new XAttribute("MenuItemId", _menuItemId),
                                       new XAttribute("TransId", _transId),
                                       new XAttribute("Qty", _summaryData.Qty),
                                       new XAttribute("QtyInBase", _summaryData.Qty),
                                       new XAttribute("Gross", _summaryData.Gross),
                                       new XAttribute("Disc", _summaryData.Disc), // SDisc
                                       new XAttribute("AddlDisc", 0),
                                       new XAttribute("GrossMinusDisc", 0),
                                       new XAttribute("AssVal", 0),
                                       new XAttribute("ServiceTax", 0),
                                       new XAttribute("BED", 0),
                                       new XAttribute("EdCess", 0),
                                       new XAttribute("SHEdCess", 0),
                                       new XAttribute("CST", _summaryData.CST),
                                       new XAttribute("VAT", _summaryData.VAT),
                                       new XAttribute("AddlVAT", 0),
                                       new XAttribute("Net", _summaryData.Net),
                                       new XAttribute("Charges", 0),
                                       new XAttribute("Deductions", 0),
                                       new XAttribute("RoundoffTypeId", 0),
                                       new XAttribute("Roundoff", 0),
                                       new XAttribute("BillValue", _summaryData.Net),
                                       new XAttribute("Adjusted", 0),
                                       new XAttribute("Payment", 0),
                                       new XAttribute("Balance", 0),
                                       new XAttribute("BillDiscRate", 0),
                                       new XAttribute("BillDisc", 0),
                                       new XAttribute("TDS", 0),
                                       new XAttribute("OtherCosts", 0)
                                    );

            branchXEle.Add(branchDataXEle);

            return branchXEle;
        }
        /// <summary>
        /// Issued chassis records from the grid with the header StorageBin as bin. The Count - 1
        /// guard skips the trailing row, so its chassis records, if any, are not written.
        /// </summary>
        public XElement GetVehicleChasssisDataXElementRemove()
        {
            XElement branchXEle = new XElement("AutoChassisNoInfo");
            int count = 0;
            foreach (var item in _bodyDataSource)
            {
                if (count < _bodyDataSource.Count - 1)
                {
                    count++;

                    int subCount = 0;
                    foreach (var chassisData in item.ChassisDataSource)
                    {
                        subCount++;
                        XElement pickedChassisNoXEle = new XElement("AutoChassisNoInfoTBData",
                                        new XAttribute("MenuItemId", _menuItemId),
                                        new XAttribute("TransId", _transId),
                                        new XAttribute("RefRNo", count),
                                        new XAttribute("RNo", subCount),
                                        new XAttribute("ModelId", item.VehicleModel.Id),
                                        new XAttribute("ChassisNo", chassisData.ChassisNo),
                                        new XAttribute("EngNo", chassisData.EngineNo),
                                        new XAttribute("KeyNo", chassisData.KeyNo),
                                        new XAttribute("ManufacturingDate", chassisData.ManufacturingDateAsyyyyMMdd),
                                        new XAttribute("BatteryNo", chassisData.BatteryNo),
                                        new XAttribute("BatteryMake", chassisData.BatteryMake),
                                        new XAttribute("WheelType", chassisData.WheelType),
                                        new XAttribute("Disc", chassisData.Disc),
                                        new XAttribute("AutoStart", chassisData.AutoStart),
                                        new XAttribute("ReceivedQty", 0),
                                        new XAttribute("IssuedQty", item.Qty),
                                        new XAttribute("AgainstTransId", chassisData.AgainstTransId),
                                        new XAttribute("Narration", chassisData.Narration),
                                        new XAttribute("BinId", _headerData.StorageBin.Id)  // New Bin ID
                                       );

                        branchXEle.Add(pickedChassisNoXEle);
                    }
                }
            }
            return branchXEle;
        }
        /// <summary>
        /// Same as GetVehicleChasssisDataXElementRemove except each record's BinId is the row's
        /// ToStorageBin.
        /// </summary>
        public XElement GetVehicleChasssisDataXElementRemoveForVTIn()
        {
            XElement branchXEle = new XElement("AutoChassisNoInfo");
            int count = 0;
            foreach (var item in _bodyDataSource)
            {
                if (count < _bodyDataSource.Count - 1)
                {
                    count++;

                    int subCount = 0;
                    foreach (var chassisData in item.ChassisDataSource)
                    {
                        subCount++;
                        XElement pickedChassisNoXEle = new XElement("AutoChassisNoInfoTBData",
                                        new XAttribute("MenuItemId", _menuItemId),
                                        new XAttribute("TransId", _transId),
                                        new XAttribute("RefRNo", count),
                                        new XAttribute("RNo", subCount),
                                        new XAttribute("ModelId", item.VehicleModel.Id),
                                        new XAttribute("ChassisNo", chassisData.ChassisNo),
                                        new XAttribute("EngNo", chassisData.EngineNo),
                                        new XAttribute("KeyNo", chassisData.KeyNo),
                                        new XAttribute("ManufacturingDate", chassisData.ManufacturingDateAsyyyyMMdd),
                                        new XAttribute("BatteryNo", chassisData.BatteryNo),
                                        new XAttribute("BatteryMake", chassisData.BatteryMake),
                                        new XAttribute("WheelType", chassisData.WheelType),
                                        new XAttribute("Disc", chassisData.Disc),
                                        new XAttribute("AutoStart", chassisData.AutoStart),
                                        new XAttribute("ReceivedQty", 0),
                                        new XAttribute("IssuedQty", item.Qty),
                                        new XAttribute("AgainstTransId", chassisData.AgainstTransId),
                                        new XAttribute("Narration", chassisData.Narration),
                                        new XAttribute("BinId", item.ToStorageBin.Id)  // New Bin ID
                                       );

                        branchXEle.Add(pickedChassisNoXEle);
                    }
                }
            }
            return branchXEle;
        }
        /// <summary>
        /// Received chassis records from the grid in each row's ToStorageBin. The count &lt; Count
        /// test holds for every row, so the trailing row is included and contributes only if it has
        /// chassis records.
        /// </summary>
        public XElement GetVehicleChasssisDataXElementForVT()
        {
            XElement branchXEle = new XElement("AutoChassisNoInfo");
            int count = 0;
            foreach (var item in _bodyDataSource)
            {
                // The counter is incremented inside the block after the test, so it never reaches
                // Count before the test. With three rows, RefRNo runs 1 to 3.
                if (count < _bodyDataSource.Count)
                {
                    count++;

                    int subCount = 0;
                    foreach (var chassisData in item.ChassisDataSource)
                    {
                        subCount++;
                        XElement pickedChassisNoXEle = new XElement("AutoChassisNoInfoData",
                                        new XAttribute("MenuItemId", _menuItemId),
                                        new XAttribute("TransId", _transId),
                                        new XAttribute("RefRNo", count),
                                        new XAttribute("RNo", subCount),
                                        new XAttribute("ModelId", item.VehicleModel.Id),
                                        new XAttribute("ChassisNo", chassisData.ChassisNo),
                                        new XAttribute("EngNo", chassisData.EngineNo),
                                        new XAttribute("KeyNo", chassisData.KeyNo),
                                        new XAttribute("ManufacturingDate", chassisData.ManufacturingDateAsyyyyMMdd),
                                        new XAttribute("BatteryNo", chassisData.BatteryNo),
                                        new XAttribute("BatteryMake", chassisData.BatteryMake),
                                        new XAttribute("WheelType", chassisData.WheelType),
                                        new XAttribute("Disc", chassisData.Disc),
                                        new XAttribute("AutoStart", chassisData.AutoStart),
                                        new XAttribute("ReceivedQty", item.Qty),
                                        new XAttribute("IssuedQty", 0),
                                        new XAttribute("AgainstTransId", chassisData.AgainstTransId),
                                        new XAttribute("Narration", chassisData.Narration),
                                        new XAttribute("BinId", item.ToStorageBin.Id)  // New Bin ID
                                       );

                        branchXEle.Add(pickedChassisNoXEle);
                    }
                }
            }
            return branchXEle;
        }
        /// <summary>
        /// Received chassis rows from the grid, placed in the header source bin. The
        /// trailing row is included, as in GetVehicleChasssisDataXElementForVT.
        /// </summary>
        public XElement GetVehicleChasssisDataXElementForVTIn()
        {
            XElement branchXEle = new XElement("AutoChassisNoInfo");
            int count = 0;
            foreach (var item in _bodyDataSource)
            {
                if (count < _bodyDataSource.Count)
                {
                    count++;

                    int subCount = 0;
                    foreach (var chassisData in item.ChassisDataSource)
                    {
                        subCount++;
                        XElement pickedChassisNoXEle = new XElement("AutoChassisNoInfoData",
                                        new XAttribute("MenuItemId", _menuItemId),
                                        new XAttribute("TransId", _transId),
                                        new XAttribute("RefRNo", count),
                                        new XAttribute("RNo", subCount),
                                        new XAttribute("ModelId", item.VehicleModel.Id),
                                        new XAttribute("ChassisNo", chassisData.ChassisNo),
                                        new XAttribute("EngNo", chassisData.EngineNo),
                                        new XAttribute("KeyNo", chassisData.KeyNo),
                                        new XAttribute("ManufacturingDate", chassisData.ManufacturingDateAsyyyyMMdd),
                                        new XAttribute("BatteryNo", chassisData.BatteryNo),
                                        new XAttribute("BatteryMake", chassisData.BatteryMake),
                                        new XAttribute("WheelType", chassisData.WheelType),
                                        new XAttribute("Disc", chassisData.Disc),
                                        new XAttribute("AutoStart", chassisData.AutoStart),
                                        new XAttribute("ReceivedQty", item.Qty),
                                        new XAttribute("IssuedQty", 0),
                                        new XAttribute("AgainstTransId", chassisData.AgainstTransId),
                                        new XAttribute("Narration", chassisData.Narration),
                                        new XAttribute("BinId", _headerData.StorageBin.Id)  // New Bin ID
                                       );

                        branchXEle.Add(pickedChassisNoXEle);
                    }
                }
            }
            return branchXEle;
        }
        #endregion

    }
}
