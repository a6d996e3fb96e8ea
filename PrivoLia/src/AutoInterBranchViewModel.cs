/*
 * Holds the state of one inter-branch vehicle transfer voucher and moves it between the screen and
 * XML. The state is a header object, an observable grid of lines and a one-row footer of totals.
 * The constructor loads the master lists, and the loaders resolve ids from XML against them. The
 * XML writers turn the header, lines, stock movements, pending entries, set-offs and chassis
 * records into XElements keyed by the same MenuItemId and TransId. The grid keeps one empty row at
 * its end, and almost every reader and writer depends on it.
 */
using BrivaVio;
using TalleTor.Constants;
using TalleTor.DataModel;
using TalleTor.Helpers;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using System.Windows.Media;
using System.Xml.Linq;
using TalleTor.LandevelEnums;

namespace PrivoLia
{
    /// <summary>
    /// Each AutoInterBranchHeaderData, AutoInterBranchBodyData and AutoInterBranchSummaryData this
    /// class creates is handed this instance, so grid lines and totals can reach the view model
    /// that owns them.
    /// </summary>
    public class AutoInterBranchViewModel
    {
        /// <summary>
        /// Set once by the constructor and written as MenuItemId on every record that the XML
        /// writers produce.
        /// </summary>
        int _menuItemId;
        /// <summary>
        /// Stays 0 unless HeaderFillingValues runs in edit mode or a caller sets it. Every record
        /// written carries this value as TransId, so records built before it is set carry 0.
        /// </summary>
        public long _transId = 0;
        /// <summary>
        /// This is the running counter for the ids handed out by GetPendingDataXElementForSTB. It
        /// starts at 0 and is raised only there, so a caller that needs ids to continue from a
        /// stored value can seed this public field before that call.
        /// </summary>
        public long _pendingId = 0;
        /// <summary>
        /// Read by both header writers, and by the row writers for branch, location and storage
        /// bin, so a change here shows in every record built afterwards.
        /// </summary>
        public AutoInterBranchHeaderData _headerData;
        /// <summary>
        /// Bound grid lines. The last entry is normally the blank entry row that the XML writers
        /// leave out.
        /// </summary>
        public ObservableCollection<AutoInterBranchBodyData> _bodyDataSource;
        /// <summary>
        /// The same object is also the single item in _footerDataSource, so totals written here
        /// show in the footer grid too.
        /// </summary>
        public AutoInterBranchSummaryData _footerData;
        public ObservableCollection<AutoInterBranchSummaryData> _footerDataSource;
        /// <summary>
        /// This helper does all master list loading and all id-to-object lookups in this class.
        /// </summary>
        ListHelper lh;
        public List<PartyMstData> BranchList = new List<PartyMstData>();
        /// <summary>
        /// FillHeaderMasterDataByLoginSession does not fill this list, so it holds only what a
        /// caller assigns. HeaderFillingValues checks ToBranch and BranchTransfered against it.
        /// </summary>
        public List<CommonMstData> ToBranchList = new List<CommonMstData>();
        public List<CommonMstData> LocationList = new List<CommonMstData>();
        /// <summary>
        /// Not filled by FillHeaderMasterDataByLoginSession. HeaderFillingValues resolves BinId
        /// against whatever this holds.
        /// </summary>
        public List<CommonMstData> StorageBinList = new List<CommonMstData>();
        public List<CommonMstData> PriceListList = new List<CommonMstData>();
        public List<CommonMstData> VoucherTypeList = new List<CommonMstData>();
        public List<CommonMstData> ExecutiveList = new List<CommonMstData>();
        public List<CommonMstData> VehicleModelList = new List<CommonMstData>();
        public List<CommonMstData> ColorList = new List<CommonMstData>();
        public List<CommonMstData> SizeList = new List<CommonMstData>();
        public List<CommonMstData> UnitList = new List<CommonMstData>();
        public List<CommonMstData> VehicleTypeList = new List<CommonMstData>();
        public List<PartyMstData> SuppliersList = new List<PartyMstData>();
        public List<ItemTaxesData> modelTaxesDataSource = new List<ItemTaxesData>();
        public List<ItemRatesData> modelRatesDataSource = new List<ItemRatesData>();
        public List<PartyMstData> MakeList = new List<PartyMstData>();
        public List<CommonMstData> TaxClassList = new List<CommonMstData>();
        /// <summary>
        /// Not filled by FillHeaderMasterDataByLoginSession. HeaderFillingValues resolves
        /// ContraAccountId against whatever this holds.
        /// </summary>
        public List<CommonMstData> ContraAccountList = new List<CommonMstData>();
        public List<CommonMstData> TransactionCurrencyList = new List<CommonMstData>();
        public List<CommonMstData> ExchangeRateTypeList = new List<CommonMstData>();
        /// <summary>
        /// Loaded from the same price-list master type as PriceListList, by a separate helper call.
        /// </summary>
        public List<CommonMstData> PriceList = new List<CommonMstData>();
        /// <summary>
        /// At the point where the header and footer are constructed, every master list field is
        /// still its empty initializer, because the lists are loaded only at the end of this
        /// constructor.
        /// </summary>
        public AutoInterBranchViewModel(int menuItemId)
        {
            _menuItemId = menuItemId;
            // The header is created before the grid, so the header exists when the first row is
            // built.
            _headerData = new AutoInterBranchHeaderData(this);
            _bodyDataSource = new ObservableCollection<AutoInterBranchBodyData>();
            _footerData = new AutoInterBranchSummaryData(this);
            _footerDataSource = new ObservableCollection<AutoInterBranchSummaryData>();
            // The grid starts with one empty entry row, which every serializer leaves out.
            _bodyDataSource.Add(new AutoInterBranchBodyData(this));
            // The footer collection wraps the same _footerData object instead of a copy, which
            // gives a one-row totals grid.
            _footerDataSource.Add(_footerData);
            // The helper must exist before the master lists are loaded on the next line.
            lh = new ListHelper();
            // Master lists are loaded once here. Later lookups resolve ids against these lists.
            FillHeaderMasterDataByLoginSession();
        }

        /// <summary>
        /// Each list field is replaced by a fresh list from the helper, so any outside reference to
        /// an earlier list no longer matches the field. Being private, this method is called only
        /// from the constructor.
        /// </summary>
        void FillHeaderMasterDataByLoginSession()
        {
            // Branch and make lists hold only the first 50 parties, so lookups against them can
            // miss ids beyond those.
            BranchList = lh.GetTop50PartyMstDataList(MstTypeId.BRANCHMST);
            // Locations are loaded in full. HeaderFillingValues matches LocationId against this
            // list.
            LocationList = lh.GetCommonMstDataList(MstTypeId.LOCATIONMST);
            PriceListList = lh.GetCommonMstDataList(MstTypeId.PRICELISTMST);
            VoucherTypeList = lh.GetCommonMstDataList(MstTypeId.VOUCHERTYPEMST);
            ExecutiveList = lh.GetCommonMstDataList(MstTypeId.EXECUTIVEMST);
            // Vehicle models are the products on each line. Both body loaders resolve ProductId
            // against this list.
            VehicleModelList = lh.GetCommonMstDataList(MstTypeId.AUTO_MODELMST);
            ColorList = lh.GetCommonMstDataList(MstTypeId.COLORMST);
            SizeList = lh.GetCommonMstDataList(MstTypeId.SIZEMST);
            UnitList = lh.GetCommonMstDataList(MstTypeId.UNITMST);            
            // Loads every supplier. MakeList below reads the same supplier master type but keeps
            // only its first 50 entries.
            SuppliersList = lh.GetAllPartyMstDataList(MstTypeId.SUPPLIERMST);
            // The vehicle category master fills VehicleTypeList. Lines store this id under AreaId
            // or VehicleTypeId, depending on the reader.
            VehicleTypeList = lh.GetCommonMstDataList(MstTypeId.AUTO_CATEGORYMST);
            // Makes are looked up from this list when lines are loaded, by BeatId in
            // BodyFillingValues and by MakeId in the pending loader.
            MakeList = lh.GetTop50PartyMstDataList(MstTypeId.SUPPLIERMST);
            TaxClassList = lh.GetCommonMstDataList(MstTypeId.TAXCLASSMST);
            TransactionCurrencyList = lh.GetCommonMstDataList(MstTypeId.TRANSACTIONCURRENCYMST);
            ExchangeRateTypeList = lh.GetCommonMstDataList(MstTypeId.EXCHANGERATETYPE);
            // This repeats the PRICELISTMST load made for PriceListList, into a separate list.
            PriceList = lh.GetCommonMstDataList(MstTypeId.PRICELISTMST);
        }

        /// <summary>
        /// Appends one more row at the end of the grid, after the current entry row, so the new row
        /// becomes the one the XML writers skip.
        /// </summary>
        public void DependencyDataBindingProcess()
        {
            AutoInterBranchBodyData bodyData = new AutoInterBranchBodyData(this);
            // The header's Executive is assigned to the row, not a new object.
            bodyData.Executive = _headerData.Executive;
            // Executive is the same object as the header's, so this assignment only copies the
            // name onto itself.
            bodyData.Executive.Name = _headerData.Executive.Name;
            _bodyDataSource.Add(bodyData);
        }

        /// <summary>
        /// Every total is recomputed from scratch with Sum, so calling this repeatedly gives the
        /// same result. Only these eight fields are written, and other footer values such as
        /// BillDiscRate stay as they are.
        /// </summary>
        public void UpdateFooterData()
        {
            // The footer is the plain sum over all rows, including the empty entry row, which adds
            // its own values.
            _footerData.Qty = _bodyDataSource.Sum(x => x.Qty);
            _footerData.Disc = _bodyDataSource.Sum(x => x.Disc);
            _footerData.Gross = _bodyDataSource.Sum(x => x.Gross);
            _footerData.ST = _bodyDataSource.Sum(x => x.ST);
            _footerData.VAT = _bodyDataSource.Sum(x => x.VAT);
            _footerData.CST = _bodyDataSource.Sum(x => x.CST);
            _footerData.Net = _bodyDataSource.Sum(x => x.Net);
            _footerData.Cess = _bodyDataSource.Sum(x => x.Cess);
        }

        /// <summary>
        /// Builds a Header element that wraps one HeaderData element for the sending side. Every id
        /// is read straight off a header object, so a null Branch, Location, ContraAccount,
        /// VoucherType, Executive, ToBranch, PriceList, TaxClass, Currency or StorageBin throws.
        /// DoHeaderTransactionValidation checks only some of these.
        /// </summary>
        public XElement GetHeaderDataXElement()
        {
            XElement headerXEle = new XElement("Header");
            // Attributes given as a literal 0, 1 or empty string are written as fixed values
            // whatever the header holds. DueDate and LRDate are always today's date as yyyy-MM-dd,
            // and the ToBranch id is written under the TaxTypeId attribute name.
            XElement headerDataXEle = new XElement("HeaderData",
                    new XAttribute("MenuItemId", _menuItemId),
                    new XAttribute("TransId", _transId),
                    new XAttribute("Date", _headerData.DateAsString),
                    new XAttribute("DueDate", DateTime.Now.ToString("yyyy-MM-dd")),
                    new XAttribute("BranchId", _headerData.Branch.BaseData.Id),
                    new XAttribute("LocationId", _headerData.Location.Id),
                    new XAttribute("WarehouseId", 0),
                    new XAttribute("AccountId", 0),
                    new XAttribute("ContraAccountId", _headerData.ContraAccount.Id),
                    new XAttribute("VATAccountId", 0),
                    new XAttribute("RoundoffAccountId", 0),
                    new XAttribute("VoucherTypeId", _headerData.VoucherType.Id),
                    new XAttribute("ExecutiveId", _headerData.Executive.Id),
                    new XAttribute("DepartmentId", 0),
                    new XAttribute("DivisionId", 0),
                    new XAttribute("ProjectId", 0),
                    new XAttribute("ProfitCentreId", 0),
                    new XAttribute("CostCentreId", 0),
                    new XAttribute("AreaId", 0),
                    new XAttribute("BeatId", 0),
                    new XAttribute("RouteId", 0),
                    new XAttribute("TaxTypeId", _headerData.ToBranch.Id),
                    new XAttribute("PriceListId", _headerData.PriceList.Id),
                    new XAttribute("AgentId", 0),
                    new XAttribute("TransporterId", 0),
                    new XAttribute("OrderVNoId", 0),
                    new XAttribute("MRVNoId", 0),
                    new XAttribute("RefBillNo", _headerData.RefBillNo),
                    new XAttribute("RefBillDate", _headerData.RefBillDateAsString),
                    new XAttribute("LRNo", string.Empty),
                    new XAttribute("LRDate", DateTime.Now.ToString("yyyy-MM-dd")),
                    new XAttribute("Remarks", _headerData.Remarks),
                    new XAttribute("CSTAccountId", 0),
                    new XAttribute("TaxClassId", _headerData.TaxClass.Id),
                    new XAttribute("ServiceTaxAccountId", 0),
                    new XAttribute("BEDAccountId", 0),
                    new XAttribute("EdCessAccountId", 0),
                    new XAttribute("SHEdCessAccountId", 0),
                    new XAttribute("Broker", _headerData.Broker),
                    new XAttribute("Waybill", _headerData.Waybill),
                    new XAttribute("Vehicle", _headerData.Vehicle),
                    new XAttribute("Driver", _headerData.Driver),
                    new XAttribute("CurrencyId", _headerData.Currency.Id),
                    new XAttribute("ExchangeRateTypeId", 0),
                    new XAttribute("ExchangeRate", 1),
                    new XAttribute("BinId", _headerData.StorageBin.Id),
                    new XAttribute("BRSStatus", string.Empty),
                    new XAttribute("BRSClearDate", LoginUserSession._defaultDate)
                    );
            // The HeaderData element is the only child, and HeaderFillingValues reads back each
            // child of Header in turn.
            headerXEle.Add(headerDataXEle);
            return headerXEle;
        }

        /// <summary>
        /// Writes the same attributes as GetHeaderDataXElement except TaxTypeId, which here carries
        /// BranchTransfered's id instead of ToBranch's. A change to one header layout needs the
        /// same change in the other to stay readable by HeaderFillingValues.
        /// </summary>
        public XElement GetHeaderDataXElementReceivedFromBranch()
        {
            XElement headerXEle = new XElement("Header");
            // ExchangeRate is fixed at 1 and ExchangeRateTypeId at 0 whatever the header's
            // currency is.
            XElement headerDataXEle = new XElement("HeaderData",
                    new XAttribute("MenuItemId", _menuItemId),
                    new XAttribute("TransId", _transId),
                    new XAttribute("Date", _headerData.DateAsString),
                    new XAttribute("DueDate", DateTime.Now.ToString("yyyy-MM-dd")),
                    new XAttribute("BranchId", _headerData.Branch.BaseData.Id),
                    new XAttribute("LocationId", _headerData.Location.Id),
                    new XAttribute("WarehouseId", 0),
                    new XAttribute("AccountId", 0),
                    new XAttribute("ContraAccountId", _headerData.ContraAccount.Id),
                    new XAttribute("VATAccountId", 0),
                    new XAttribute("RoundoffAccountId", 0),
                    new XAttribute("VoucherTypeId", _headerData.VoucherType.Id),
                    new XAttribute("ExecutiveId", _headerData.Executive.Id),
                    new XAttribute("DepartmentId", 0),
                    new XAttribute("DivisionId", 0),
                    new XAttribute("ProjectId", 0),
                    new XAttribute("ProfitCentreId", 0),
                    new XAttribute("CostCentreId", 0),
                    new XAttribute("AreaId", 0),
                    new XAttribute("BeatId", 0),
                    new XAttribute("RouteId", 0),
                    new XAttribute("TaxTypeId", _headerData.BranchTransfered.Id),
                    new XAttribute("PriceListId", _headerData.PriceList.Id),
                    new XAttribute("AgentId", 0),
                    new XAttribute("TransporterId", 0),
                    new XAttribute("OrderVNoId", 0),
                    new XAttribute("MRVNoId", 0),
                    new XAttribute("RefBillNo", _headerData.RefBillNo),
                    new XAttribute("RefBillDate", _headerData.RefBillDateAsString),
                    new XAttribute("LRNo", string.Empty),
                    new XAttribute("LRDate", DateTime.Now.ToString("yyyy-MM-dd")),
                    new XAttribute("Remarks", _headerData.Remarks),
                    new XAttribute("CSTAccountId", 0),
                    new XAttribute("TaxClassId", _headerData.TaxClass.Id),
                    new XAttribute("ServiceTaxAccountId", 0),
                    new XAttribute("BEDAccountId", 0),
                    new XAttribute("EdCessAccountId", 0),
                    new XAttribute("SHEdCessAccountId", 0),
                    new XAttribute("Broker", _headerData.Broker),
                    new XAttribute("Waybill", _headerData.Waybill),
                    new XAttribute("Vehicle", _headerData.Vehicle),
                    new XAttribute("Driver", _headerData.Driver),
                    new XAttribute("CurrencyId", _headerData.Currency.Id),
                    new XAttribute("ExchangeRateTypeId", 0),
                    new XAttribute("ExchangeRate", 1),
                    new XAttribute("BinId", _headerData.StorageBin.Id),
                    new XAttribute("BRSStatus", string.Empty),
                    new XAttribute("BRSClearDate", LoginUserSession._defaultDate)
                    );
            headerXEle.Add(headerDataXEle);
            return headerXEle;
        }

        /// <summary>
        /// Unlike most writers here, this walks every row, the trailing entry row included. That
        /// row is written only if it holds a positive PendingId and Qty.
        /// </summary>
        public XElement GetPendingSetoffDataXElementForStockTransfer()
        {
            XElement pendingSetoffXEle = new XElement("PendingSetoff");
            // i counts emitted set-offs, not rows. For example, rows with PendingIds 0, 9 and 12
            // all with Qty 1 give set-offs with RNo 1 and 2.
            int i = 0;
            foreach (AutoInterBranchBodyData bodyData in _bodyDataSource)
            {
                // Only lines tied to a pending entry and carrying a positive quantity set off that
                // entry. RNo counts only those lines, so it can differ from the grid position.
                if (bodyData.PendingId > 0 && bodyData.Qty > 0)
                {
                    i++;
                    // The set-off amount is the line's quantity in the grid, not its pending
                    // balance.
                    XElement pendingSetoffDataXEle = new XElement("PendingSetoffData",
                        new XAttribute("PendingId", bodyData.PendingId),
                        new XAttribute("MenuItemId", _menuItemId),
                        new XAttribute("TransId", _transId),
                        new XAttribute("RNo", i),
                        new XAttribute("PendingSetoffValue", bodyData.Qty)
                        );
                    pendingSetoffXEle.Add(pendingSetoffDataXEle);
                }
            }
            // When no line qualifies, an empty PendingSetoff element is returned, not null.
            return pendingSetoffXEle;
        }

        /// <summary>
        /// Writes one PendingData record per filled line, whatever its quantity or PendingId, so
        /// lines with Qty 0 are written too.
        /// </summary>
        public XElement GetPendingDataXElementForSTB(PendingType pendingType)
        {
            XElement pendingXEle = new XElement("Pending");
            // i is raised only inside the test, so it stops at Count - 1 and the final row is
            // passed over by the loop without output.
            int i = 0;
            foreach (AutoInterBranchBodyData bodyData in _bodyDataSource)
            {
                // The grid always keeps one empty trailing row for new entry, so only the first
                // Count - 1 rows are written. For example, 3 rows give pending rows 1 and 2.
                if (i < (_bodyDataSource.Count - 1))
                {
                    i++;
                    // _pendingId is never reset here, so every call keeps counting up from the
                    // last id handed out. Calling this twice numbers the second batch after the
                    // first.
                    _pendingId = _pendingId + 1;
                    // PendingTypeId is the enum's integer value. PendingBranchId and PendingBaseId
                    // both get the header branch id, PendingItemId the line's model id and
                    // PendingValue its Qty.
                    XElement pendingDataXEle = new XElement("PendingData",
                        new XAttribute("PendingId", _pendingId),
                        new XAttribute("MenuItemId", _menuItemId),
                        new XAttribute("TransId", _transId),
                        new XAttribute("RNo", i),
                        new XAttribute("PendingTypeId", Convert.ToInt32(pendingType)),
                        new XAttribute("PendingBranchId", _headerData.Branch.BaseData.Id),
                        new XAttribute("PendingBaseId", _headerData.Branch.BaseData.Id),
                        new XAttribute("PendingItemId", bodyData.VehicleModel.Id),
                        new XAttribute("PendingValue", bodyData.Qty),
                        new XAttribute("PendingToBranchId", _headerData.ToBranch.Id)
                        );
                    // PendingId numbering is shared across calls through _pendingId, while RNo
                    // restarts at 1 on every call.
                    pendingXEle.Add(pendingDataXEle);
                }
            }
            // An empty grid or a grid holding only the entry row gives an empty Pending element.
            return pendingXEle;
        }

        /// <summary>
        /// Besides building XML, this writes RNo onto each line it serializes, so it changes grid
        /// state. Amounts and rates are copied from each line as already computed, and nothing is
        /// recalculated here.
        /// </summary>
        public XElement GetProductsDataXElementRowWise()
        {
            XElement productsXEle = new XElement("Products");
            // i counts grid positions, so product RNo equals the line's 1-based position in the
            // grid.
            int i = 0;
            foreach (AutoInterBranchBodyData bodyData in _bodyDataSource)
            {
                i = i + 1;
                // i is incremented before this test, so the last row, the empty entry row, is
                // skipped. The lines written get RNo 1..Count-1.
                if (i < _bodyDataSource.Count)
                {
                    // The row's RNo is written back onto the line so it matches the RNo in the XML
                    // record.
                    bodyData.RNo = i;
                    // ServiceTaxRate and ServiceTax come from STRate and ST, and EdCessRate and
                    // EdCess from CessRate and Cess. AreaId carries the vehicle type id, BeatId
                    // the make's BaseData.Id and ReferenceNo the chassis number. DueDate and Date1
                    // to Date3 are the current time, not header dates. A null VehicleModel,
                    // Executive, VehicleType, Make, Size or Color on a filled line throws here.
                    XElement productsDataXEle = new XElement("ProductsData",
                        new XAttribute("MenuItemId", _menuItemId),
                        new XAttribute("TransId", _transId),
                        new XAttribute("RNo", i),
                        new XAttribute("PendingId", 0),
                        new XAttribute("ProductId", bodyData.VehicleModel.Id),
                        new XAttribute("ContraAccountId", 0),
                        new XAttribute("UnitId", 10010100000052),
                        new XAttribute("Qty", bodyData.Qty),
                        new XAttribute("CF", 1),
                        new XAttribute("FreeUnitId", 0),
                        new XAttribute("FreeQty", 0),
                        new XAttribute("FreeCF", 0),
                        new XAttribute("MRP", 0),
                        new XAttribute("MRPAmount", 0),
                        new XAttribute("Rate", bodyData.Rate),
                        new XAttribute("Gross", bodyData.Gross),
                        new XAttribute("DiscRate", 0),
                        new XAttribute("Disc", bodyData.Disc),
                        new XAttribute("AddlDiscRate", 0),
                        new XAttribute("AddlDisc", 0),
                        new XAttribute("GrossMinusDisc", bodyData.GrossMinusDisc),
                        new XAttribute("AssVal", bodyData.AssVal),
                        new XAttribute("ServiceTaxRate", bodyData.STRate),
                        new XAttribute("ServiceTax", bodyData.ST),
                        new XAttribute("BEDRate", 0),
                        new XAttribute("BED", 0),
                        new XAttribute("EdCessRate", bodyData.CessRate),
                        new XAttribute("EdCess", bodyData.Cess),
                        new XAttribute("SHEdCessRate", 0),
                        new XAttribute("SHEdCess", 0),
                        new XAttribute("CSTRate", bodyData.CSTRate),
                        new XAttribute("CST", bodyData.CST),
                        new XAttribute("VATRate", bodyData.VATRate),
                        new XAttribute("VAT", bodyData.VAT),
                        new XAttribute("Net", bodyData.Net),
                        new XAttribute("ExecutiveId", bodyData.Executive.Id),
                        new XAttribute("DepartmentId", 0),
                        new XAttribute("DivisionId", 0),
                        new XAttribute("ProjectId", 0),
                        new XAttribute("ProfitCentreId", 0),
                        new XAttribute("CostCentreId", 0),
                        new XAttribute("BinId", _headerData.StorageBin.Id),
                        new XAttribute("WarehouseId", 0),
                        new XAttribute("AreaId", bodyData.VehicleType.Id),
                        new XAttribute("BeatId", bodyData.Make.BaseData.Id),
                        new XAttribute("RouteId", 0),
                        new XAttribute("LocationId", _headerData.Location.Id),
                        new XAttribute("AgentId", 0),
                        new XAttribute("TransporterId", 0),
                        new XAttribute("LineInfo", bodyData.LineInfo),
                        new XAttribute("SizeId", bodyData.Size.Id),
                        new XAttribute("ColorId", bodyData.Color.Id),
                        new XAttribute("DueDate", DateTime.Now),
                        new XAttribute("ReferenceNo", bodyData.ChassisNo),
                        new XAttribute("Narration1", bodyData.Narration1),
                        new XAttribute("Narration2", string.Empty),
                        new XAttribute("Narration3", string.Empty),
                        new XAttribute("Narration4", string.Empty),
                        new XAttribute("Narration5", string.Empty),
                        new XAttribute("Date1", DateTime.Now),
                        new XAttribute("Date2", DateTime.Now),
                        new XAttribute("Date3", DateTime.Now),
                        new XAttribute("CustomsDutyRate", 0M),
                        new XAttribute("CustomsDuty", 0M),
                        new XAttribute("AddlDutyRate", 0M),
                        new XAttribute("AddlDuty", 0M),
                        new XAttribute("TypeId", 0),
                        new XAttribute("SubTypeId", 0),
                        new XAttribute("StyleId", 0),
                        new XAttribute("VariantId", 0),
                        new XAttribute("MarginRate", 0M),
                        new XAttribute("SDiscRate", 0),
                        new XAttribute("RackId", 0),
                        new XAttribute("StyleNo", string.Empty),
                        new XAttribute("UPLUG", 0)
                        );
                    // Lines are appended in grid order, so the XML order matches RNo order.
                    productsXEle.Add(productsDataXEle);
                }
            }
            // An empty Products element is returned when the grid holds only the entry row.
            return productsXEle;
        }

        /// <summary>
        /// Builds one stock ledger record per filled line. The two values after the model id are
        /// Qty and AssVal and the next two are 0, the reverse of the output version, which puts its
        /// values in that later pair.
        /// </summary>
        public XElement GetStockLedgerDataXElementRowWiseForInput()
        {
            XElement stockLedgerXEle = new XElement("StockLedger");
            // Unlike the output version, this passes 0 where that method passes the line's color
            // id.
            int i = 0;
            foreach (AutoInterBranchBodyData modelData in _bodyDataSource)
            {
                // Here i is incremented only inside the test, which gives the same result as the
                // output version: rows 1..Count-1 are written and the trailing entry row is left
                // out.
                if (i < (_bodyDataSource.Count - 1))
                {
                    i++;
                    // A new VoucherDataHelper is created for each row. Date, branch, location and
                    // bin come from the header, so every record of the voucher shares them.
                    XElement stockLedgerDataXEle = new VoucherDataHelper().GetStockLedgerDataXElement(_menuItemId, _transId, i,
                        _headerData.DateAsString, _headerData.Branch.BaseData.Id, _headerData.Location.Id, modelData.VehicleModel.Id,
                        modelData.Qty, modelData.AssVal, 0, 0, 0, 0, _headerData.StorageBin.Id, 0, string.Empty, 0);
                    stockLedgerXEle.Add(stockLedgerDataXEle);
                }
            }
            // Holds one record per filled line, or none if only the entry row exists.
            return stockLedgerXEle;
        }

        /// <summary>
        /// Mirror of the input version: Qty and AssVal move to the second pair of quantity and
        /// value positions, and the line's color id is passed as well.
        /// </summary>
        public XElement GetStockLedgerDataXElementRowWiseForOutput()
        {
            XElement stockLedgerXEle = new XElement("StockLedger");
            int i = 0;
            foreach (AutoInterBranchBodyData modelData in _bodyDataSource)
            {
                // This uses the same skip-the-last-row numbering as
                // GetProductsDataXElementRowWise, so a stock movement's RNo equals the RNo of its
                // product line.
                i = i + 1;
                if (i < _bodyDataSource.Count)
                {
                    // RNo i is the same number that GetProductsDataXElementRowWise gives this
                    // line, because both count grid positions the same way.
                    XElement stockLedgerDataXEle = new VoucherDataHelper().GetStockLedgerDataXElement(_menuItemId, _transId, i,
                        _headerData.DateAsString, _headerData.Branch.BaseData.Id, _headerData.Location.Id, modelData.VehicleModel.Id,
                        0, 0, modelData.Qty, modelData.AssVal, 0, modelData.Color.Id, _headerData.StorageBin.Id, 0, string.Empty, 0);
                    stockLedgerXEle.Add(stockLedgerDataXEle);
                }
            }
            return stockLedgerXEle;
        }

        /// <summary>
        /// Writes one record per chassis of every line. Each record carries IssuedQty 1 and
        /// ReceivedQty 0, which GetAutoChassisNoInfoDataXElementForReceived writes the other way
        /// round.
        /// </summary>
        public XElement GetAutoChassisNoInfoDataXElement()
        {
            XElement autoChassisNoInfoXEle = new XElement("AutoChassisNoInfo");
            // k is the line's 1-based grid position, so for filled lines RefRNo points at the
            // products record with the same RNo.
            int k = 0;
            foreach (AutoInterBranchBodyData modelData in _bodyDataSource)
            {
                k++;
                // k never exceeds Count, so every row is walked, including the trailing entry row.
                // That row contributes records only if it has chassis entries.
                if (k <= _bodyDataSource.Count)
                {
                    // j restarts at 1 for each line, so chassis RNo is unique only together with
                    // RefRNo.
                    int j = 0;
                    foreach (ChassisData data in modelData.ChassisDataSource)
                    {
                        j++;
                        // A line with three chassis gives three records with the same RefRNo and
                        // RNo 1, 2 and 3. The bin is the header's, not one kept per chassis.
                        XElement autoChassisNoInfoDataXEle = new XElement("AutoChassisNoInfoData",
                            new XAttribute("MenuItemId", _menuItemId),
                            new XAttribute("TransId", _transId),
                            new XAttribute("RefRNo", k),
                            new XAttribute("RNo", j),
                            new XAttribute("ModelId", modelData.VehicleModel.Id),
                            new XAttribute("ChassisNo", data.ChassisNo),
                            new XAttribute("EngNo", data.EngineNo),
                            new XAttribute("KeyNo", data.KeyNo),
                            new XAttribute("ManufacturingDate", data.ManufacturingDateAsyyyyMMdd),
                            new XAttribute("BatteryNo", data.BatteryNo),
                            new XAttribute("BatteryMake", data.BatteryMake),
                            new XAttribute("WheelType", data.WheelType),
                            new XAttribute("Disc", data.Disc),
                            new XAttribute("AutoStart", data.AutoStart),
                            new XAttribute("ReceivedQty", 0),
                            new XAttribute("IssuedQty", 1),
                            new XAttribute("AgainstTransId", data.AgainstTransId),
                            new XAttribute("Narration", data.Narration),
                            new XAttribute("BinId", _headerData.StorageBin.Id)
                            );
                        autoChassisNoInfoXEle.Add(autoChassisNoInfoDataXEle);
                    }
                }
            }
            // A grid whose lines hold no chassis gives an empty AutoChassisNoInfo element.
            return autoChassisNoInfoXEle;
        }

        /// <summary>
        /// Same walk and numbering as GetAutoChassisNoInfoDataXElement, including the entry row.
        /// The only difference is ReceivedQty 1 and IssuedQty 0 on every record.
        /// </summary>
        public XElement GetAutoChassisNoInfoDataXElementForReceived()
        {
            XElement autoChassisNoInfoXEle = new XElement("AutoChassisNoInfo");
            int k = 0;
            foreach (AutoInterBranchBodyData modelData in _bodyDataSource)
            {
                k++;
                // k never passes Count, so this test never skips a row.
                if (k <= _bodyDataSource.Count)
                {
                    int j = 0;
                    foreach (ChassisData data in modelData.ChassisDataSource)
                    {
                        j++;
                        // RefRNo k and RNo j pair each chassis with its line, as in the issuing
                        // version, so the two outputs line up record for record.
                        XElement autoChassisNoInfoDataXEle = new XElement("AutoChassisNoInfoData",
                            new XAttribute("MenuItemId", _menuItemId),
                            new XAttribute("TransId", _transId),
                            new XAttribute("RefRNo", k),
                            new XAttribute("RNo", j),
                            new XAttribute("ModelId", modelData.VehicleModel.Id),
                            new XAttribute("ChassisNo", data.ChassisNo),
                            new XAttribute("EngNo", data.EngineNo),
                            new XAttribute("KeyNo", data.KeyNo),
                            new XAttribute("ManufacturingDate", data.ManufacturingDateAsyyyyMMdd),
                            new XAttribute("BatteryNo", data.BatteryNo),
                            new XAttribute("BatteryMake", data.BatteryMake),
                            new XAttribute("WheelType", data.WheelType),
                            new XAttribute("Disc", data.Disc),
                            new XAttribute("AutoStart", data.AutoStart),
                            new XAttribute("ReceivedQty", 1),
                            new XAttribute("IssuedQty", 0),
                            new XAttribute("AgainstTransId", data.AgainstTransId),
                            new XAttribute("Narration", data.Narration),
                            new XAttribute("BinId", _headerData.StorageBin.Id)
                            );
                        autoChassisNoInfoXEle.Add(autoChassisNoInfoDataXEle);
                    }
                }
            }
            // Empty when no line holds chassis records.
            return autoChassisNoInfoXEle;
        }

        /// <summary>
        /// Checks only the listed fields. ContraAccount, VoucherType, Executive, ToBranch,
        /// PriceList, TaxClass and Currency, all read by the header writers, are not checked here.
        /// </summary>
        public bool DoHeaderTransactionValidation()
        {
            // The date, branch, location and storage bin must all be set with positive ids. Null
            // objects are rejected before their Id is read.
            if (!string.IsNullOrEmpty(_headerData.DateAsString) &&
                _headerData.Branch != null &&
                _headerData.Branch.BaseData.Id > 0 &&
                _headerData.Location != null &&
                _headerData.Location.Id > 0 &&
                _headerData.StorageBin != null &&
                _headerData.StorageBin.Id > 0)
            {
                return true;
            }
            else
            {
                return false;
            }
        }

        /// <summary>
        /// Returns true only when at least one filled line exists and every filled line passes. For
        /// example, rows valid, valid, entry give true, while valid, Qty 0, entry gives false at
        /// the second row.
        /// </summary>
        public bool DoBodyTransactionValidation()
        {
            bool isValid = false;
            // If the grid is empty, the method returns false.
            if (_bodyDataSource.Count > 0)
            {
                // i counts grid positions so the last position, the entry row, can be recognised.
                int i = 0;
                foreach (AutoInterBranchBodyData bodyData in _bodyDataSource)
                {
                    i = i + 1;
                    // The trailing entry row is not validated. With only that row present, isValid
                    // stays false and the body is rejected.
                    if (i < _bodyDataSource.Count)
                    {
                        // Make, VehicleType and Size are not checked, though
                        // GetProductsDataXElementRowWise reads their ids.
                        if (bodyData.VehicleModel != null && bodyData.VehicleModel.Id > 0 && bodyData.Qty > 0M &&
                            bodyData.Color != null && bodyData.Color.Id > 0)
                        {
                            isValid = true;
                        }
                        else
                        {
                            // A single bad line fails the whole body at once, and the lines after
                            // it are not checked.
                            return false;
                        }
                    }
                }
            }
            // isValid becomes true only after at least one filled line has passed.
            return isValid;
        }

        /// <summary>
        /// Walks every row including the entry row, which is kept out only by the model and
        /// quantity test. Keys are model ids. The result is empty when no line qualifies.
        /// </summary>
        public Dictionary<long, decimal> GetInventoryInputProductQtyDictionary()
        {
            Dictionary<long, decimal> ProductQtyLineInfoListDictionary = new Dictionary<long, decimal>();
            foreach (AutoInterBranchBodyData Dr in _bodyDataSource)
            {
                // Lines with no model or zero quantity are ignored. Negative quantities are still
                // added in.
                if (Dr.VehicleModel != null && Dr.VehicleModel.Id > 0 && Dr.Qty != 0)
                {
                    // The Add branch runs for the first line of each model, and later lines of
                    // that model take the else branch.
                    if (!ProductQtyLineInfoListDictionary.Keys.Contains(Dr.VehicleModel.Id))
                    {
                        ProductQtyLineInfoListDictionary.Add(Dr.VehicleModel.Id, Dr.Qty);
                    }
                    else
                    {
                        // Quantities for the same model are summed across lines. For example, two
                        // lines of model 7 with quantities 2 and 3 give the entry 7 -> 5.
                        ProductQtyLineInfoListDictionary[Dr.VehicleModel.Id] = ProductQtyLineInfoListDictionary[Dr.VehicleModel.Id] + Dr.Qty;
                    }
                }
            }
            return ProductQtyLineInfoListDictionary;
        }

        /// <summary>
        /// Resets the editable header values for a new entry. Master selections such as Branch,
        /// Location and StorageBin keep their values.
        /// </summary>
        public void ClearValues()
        {
            // Only the header fields are reset here. Grid lines and footer totals are left as they
            // are.
            _headerData.Date = DateTime.Now;
            _headerData.Remarks = string.Empty;
            // VehicleModel and Color are set to new objects rather than null, so later reads of
            // their Id do not throw.
            _headerData.VehicleModel = new CommonMstData();
            _headerData.Color = new CommonMstData();
            _headerData.Qty = 0;
            _headerData.Rate = 0;
            _headerData.RefBillNo = string.Empty;
            // The reference bill date is reset to the current time, not cleared.
            _headerData.RefBillDate = DateTime.Now;
            _headerData.Driver = string.Empty;
            _headerData.Waybill = string.Empty;
            _headerData.Vehicle = string.Empty;
            _headerData.Broker = string.Empty;
        }
        
        /// <summary>
        /// Loads lines sent for pending entries. Unlike BodyFillingValues, it always reads Qty,
        /// Gross and Disc, never reads LineInfo, ExecutiveId, Narration1 or QtyInBase, and matches
        /// Size against SizeList instead of fetching it by id.
        /// </summary>
        public void BodyFillingValuesForPendingsFillingAtServer(XElement productsXEle, bool clearingRequired)
        {
            if (clearingRequired)
            {
                // Clearing removes the old entry row too. The call at the end of this method adds
                // a fresh one.
                _bodyDataSource.Clear();
            }
            else
            {
                // When the grid is not cleared, the trailing entry row is removed first so the
                // loaded lines are appended after the existing ones. This assumes the grid is not
                // empty.
                _bodyDataSource.RemoveAt(_bodyDataSource.Count - 1);
            }
            // Children with any name other than ProductsData are skipped.
            foreach (XElement productsDataXEle in productsXEle.Elements())
            {
                if (productsDataXEle.Name.ToString() == "ProductsData")
                {
                    AutoInterBranchBodyData bodyData = new AutoInterBranchBodyData(this);
                    bodyData.VehicleModel = lh.GetCommonMstDataByGivenList(productsDataXEle.Attribute("ProductId").Value, VehicleModelList);
                    // Color is fetched by id with no list, while model, type, make and size are
                    // matched against the preloaded lists.
                    bodyData.Color = lh.GetCommonMstData(productsDataXEle.Attribute("ColorId").Value);
                    // This reader expects VehicleTypeId, MakeId and the pending attributes on
                    // every line. Any one of them missing throws.
                    bodyData.VehicleType = lh.GetCommonMstDataByGivenList(productsDataXEle.Attribute("VehicleTypeId").Value, VehicleTypeList);
                    bodyData.Make = lh.GetPartyMstDataByGivenList(productsDataXEle.Attribute("MakeId").Value, MakeList);
                    bodyData.Size = lh.GetCommonMstDataByGivenList(productsDataXEle.Attribute("SizeId").Value, SizeList);
                    // PendingId, PendingVNo, PendingQty and PendingBalanceQty are all required
                    // here, unlike BodyFillingValues, where each is optional.
                    bodyData.PendingId = Convert.ToInt64(productsDataXEle.Attribute("PendingId").Value);
                    bodyData.PendingVNo = productsDataXEle.Attribute("PendingVNo").Value;
                    bodyData.PendingQty = Convert.ToDecimal(productsDataXEle.Attribute("PendingQty").Value);
                    bodyData.PendingBalanceQty = Convert.ToDecimal(productsDataXEle.Attribute("PendingBalanceQty").Value);
                    // Qty is taken as stored even when PendingBalanceQty is positive, unlike
                    // BodyFillingValues, which replaces it with the balance.
                    bodyData.Qty = Convert.ToDecimal(productsDataXEle.Attribute("Qty").Value);
                    bodyData.Rate = Convert.ToDecimal(productsDataXEle.Attribute("Rate").Value);
                    bodyData.Gross = Convert.ToDecimal(productsDataXEle.Attribute("Gross").Value);
                    bodyData.DiscRate = Convert.ToDecimal(productsDataXEle.Attribute("DiscRate").Value);
                    bodyData.Disc = Convert.ToDecimal(productsDataXEle.Attribute("Disc").Value);
                    // Child elements of a line are taken as chassis records. Every child must
                    // carry the required attributes read below.
                    if(productsDataXEle.HasElements)
                    {
                        foreach(XElement chassidataXEle in productsDataXEle.Elements())
                        {
                            // Each child gets a fresh ChassisData, so fields not read below keep
                            // that object's defaults.
                            ChassisData data = new ChassisData();
                            data.ChassisNo = chassidataXEle.Attribute("ChassisNo").Value;
                            data.EngineNo = chassidataXEle.Attribute("EngNo").Value;
                            data.KeyNo = chassidataXEle.Attribute("KeyNo").Value;
                            data.WheelType = chassidataXEle.Attribute("WheelType").Value;
                            data.BatteryNo = chassidataXEle.Attribute("BatteryNo").Value;
                            // Convert.ToDateTime parses with the current culture and throws
                            // FormatException on text it cannot parse.
                            data.ManufacturingDate = Convert.ToDateTime(chassidataXEle.Attribute("ManufacturingDate").Value);
                            // AutoStart and Disc must be integer text, or Convert.ToInt32 throws
                            // FormatException.
                            data.AutoStart = Convert.ToInt32(chassidataXEle.Attribute("AutoStart").Value);
                            data.Disc = Convert.ToInt32(chassidataXEle.Attribute("Disc").Value);
                            data.Narration = chassidataXEle.Attribute("Narration").Value;
                            // VoucherNo, Date, AgainstTransId and BatteryMake are optional. When
                            // absent, the ChassisData keeps its own values.
                            if (chassidataXEle.Attribute("VoucherNo") != null) data.VoucherNo = chassidataXEle.Attribute("VoucherNo").Value;
                            if (chassidataXEle.Attribute("Date") != null) data.Date = chassidataXEle.Attribute("Date").Value;
                            if (chassidataXEle.Attribute("AgainstTransId") != null) data.AgainstTransId = Convert.ToInt64(chassidataXEle.Attribute("AgainstTransId").Value);
                            if (chassidataXEle.Attribute("BatteryMake") != null) data.BatteryMake = chassidataXEle.Attribute("BatteryMake").Value;
                            // Chassis records keep their XML order, which sets their order in
                            // LineInfo.
                            bodyData.ChassisDataSource.Add(data);
                        }
                    }
                    // LineInfo is rebuilt from the chassis numbers just loaded, not read from the
                    // XML.
                    PlaceChassiNosInLineInfo(bodyData);
                    // The line is added only after its chassis records and LineInfo are set.
                    _bodyDataSource.Add(bodyData);
                }
            }
            // The empty entry row is restored at the end so the grid keeps its trailing row.
            AddNewRowToTheDataGridWithHeaderMstValues();
        }

        /// <summary>
        /// Appends one blank row. This method copies no header values itself, so anything the row
        /// holds comes from the AutoInterBranchBodyData constructor.
        /// </summary>
        public void AddNewRowToTheDataGridWithHeaderMstValues()
        {
            AutoInterBranchBodyData bodyData = new AutoInterBranchBodyData(this);
            _bodyDataSource.Add(bodyData);
        }

        /// <summary>
        /// LineInfo becomes the chassis numbers joined by commas. For example, A1, A2 and A3 give
        /// "A1,A2,A3". With no chassis it is empty.
        /// </summary>
        public void PlaceChassiNosInLineInfo(AutoInterBranchBodyData data)
        {
            // LineInfo is reset first, so calling this again rebuilds the text rather than
            // appending to it.
            data.LineInfo = string.Empty;
            // i only marks the first chassis, so the joined text has no leading comma.
            int i = 0;
            foreach (ChassisData cdata in data.ChassisDataSource)
            {
                i = i + 1;
                if (i == 1) data.LineInfo = cdata.ChassisNo;
                else data.LineInfo = data.LineInfo + "," + cdata.ChassisNo;
            }
        }

        /// <summary>
        /// Expects a root whose children are transactions, each holding Header and Products
        /// elements. Names other than these two are ignored. Elements are handled in document
        /// order, and with requiredClear false the products are appended to the current grid.
        /// </summary>
        public void FillValuesOfTheTransactionForTheEditedVoucherNo(XElement editedDataXEle, bool requiredClear, bool editMode)
        {
            foreach (XElement tranXEle in editedDataXEle.Elements())
            {
                foreach (XElement ele in tranXEle.Elements())
                {
                    // The header is applied only when clearing. Appending lines keeps the current
                    // header.
                    if (ele.Name.ToString() == "Header")
                    {
                        // With requiredClear false the stored header is ignored entirely,
                        // including its TransId.
                        if (requiredClear)
                        {
                            HeaderFillingValues(ele, editMode);
                        }
                    }
                    else if (ele.Name.ToString() == "Products")
                    {
                        // The requiredClear flag is passed on, so the same call decides both
                        // header loading and whether the grid is cleared.
                        BodyFillingValues(ele, requiredClear, PendingType.NONE);
                        // Totals are recomputed after the lines are loaded so the footer matches
                        // the new grid.
                        UpdateFooterData();
                    }
                }
            }
        }

        /// <summary>
        /// ProductId, ColorId, LineInfo, Rate and DiscRate are required on each ProductsData
        /// element. A missing one makes the .Value read throw NullReferenceException.
        /// </summary>
        public void BodyFillingValues(XElement productsXEle, bool clearingRequired, PendingType pendingType)
        {
            if (clearingRequired)
            {
                // Clearing also drops the old entry row. A new one is added at the end of this
                // method.
                _bodyDataSource.Clear();
            }
            else
            {
                // Here the trailing entry row is dropped before appending and re-added at the end.
                // This throws if the grid is empty and clearingRequired is false.
                _bodyDataSource.RemoveAt(_bodyDataSource.Count - 1);
            }
            // Elements not named ProductsData are skipped, so the Products element may hold other
            // children.
            foreach (XElement productsDataXEle in productsXEle.Elements())
            {
                if (productsDataXEle.Name.ToString() == "ProductsData")
                {
                    AutoInterBranchBodyData bodyData = new AutoInterBranchBodyData(this);
                    bodyData.VehicleModel = lh.GetCommonMstDataByGivenList(productsDataXEle.Attribute("ProductId").Value, VehicleModelList);
                    // Color is fetched by id directly rather than matched against ColorList.
                    bodyData.Color = lh.GetCommonMstData(productsDataXEle.Attribute("ColorId").Value);
                    // SizeId, AreaId and BeatId are optional on read.
                    // GetProductsDataXElementRowWise writes the vehicle type as AreaId and the
                    // make as BeatId.
                    if (productsDataXEle.Attribute("SizeId") != null)
                    {
                        // Size here is fetched by id directly, while the pending loader matches it
                        // against SizeList.
                        bodyData.Size = lh.GetCommonMstData(productsDataXEle.Attribute("SizeId").Value);
                    }
                    // LineInfo is taken as stored, not rebuilt from the chassis records read
                    // below.
                    bodyData.LineInfo = productsDataXEle.Attribute("LineInfo").Value;
                    if (productsDataXEle.Attribute("AreaId") != null)
                    {
                        // Vehicle type is read from AreaId, matching the attribute that
                        // GetProductsDataXElementRowWise writes it under.
                        bodyData.VehicleType = lh.GetCommonMstDataByGivenList(productsDataXEle.Attribute("AreaId").Value, VehicleTypeList);
                    }
                    if (productsDataXEle.Attribute("BeatId") != null)
                    {
                        // Make is read from BeatId and matched against MakeList.
                        bodyData.Make = lh.GetPartyMstDataByGivenList(productsDataXEle.Attribute("BeatId").Value, MakeList);
                    }
                    if (productsDataXEle.Attribute("Narration1") != null)
                    {
                        bodyData.Narration1 = productsDataXEle.Attribute("Narration1").Value;
                    }
                    if (productsDataXEle.Attribute("PendingVNo") != null)
                    {
                        bodyData.PendingVNo = productsDataXEle.Attribute("PendingVNo").Value;
                    }
                    if (productsDataXEle.Attribute("PendingQty") != null)
                    {
                        bodyData.PendingQty = Convert.ToDecimal(productsDataXEle.Attribute("PendingQty").Value);
                    }
                    if (productsDataXEle.Attribute("PendingBalanceQty") != null)
                    {
                        bodyData.PendingBalanceQty = Convert.ToDecimal(productsDataXEle.Attribute("PendingBalanceQty").Value);
                    }
                    if (productsDataXEle.Attribute("PendingId") != null)
                    {
                        bodyData.PendingId = Convert.ToInt64(productsDataXEle.Attribute("PendingId").Value);
                    }
                    // A positive pending balance overrides the stored quantity, so lines loaded
                    // against a pending entry start at the amount still open.
                    if (bodyData.PendingBalanceQty > 0)
                    {
                        // For example, a line stored with Qty 5 and PendingBalanceQty 3 loads with
                        // Qty 3 and QtyInBase 3.
                        bodyData.Qty = bodyData.PendingBalanceQty;
                        bodyData.QtyInBase = bodyData.PendingBalanceQty;
                    }
                    else
                    {
                        // Qty and QtyInBase are required whenever there is no positive pending
                        // balance. A missing attribute throws here.
                        bodyData.Qty = Convert.ToDecimal(productsDataXEle.Attribute("Qty").Value);
                        bodyData.QtyInBase = Convert.ToDecimal(productsDataXEle.Attribute("QtyInBase").Value);
                    }
                    // Gross, Disc and the tax amounts are not read back, so they hold only what
                    // the new row gets from its constructor or computes from the values set here.
                    bodyData.Rate = Convert.ToDecimal(productsDataXEle.Attribute("Rate").Value);
                    bodyData.DiscRate = Convert.ToDecimal(productsDataXEle.Attribute("DiscRate").Value);
                    // With no ExecutiveId the line keeps the executive the new row was built with.
                    if (productsDataXEle.Attribute("ExecutiveId") != null)
                    {
                        bodyData.Executive = lh.GetCommonMstData(productsDataXEle.Attribute("ExecutiveId").Value);
                    }
                    if (productsDataXEle.Attribute("EdCessRate") != null)
                    {
                        bodyData.CessRate = Convert.ToDecimal(productsDataXEle.Attribute("EdCessRate").Value);
                    }
                    // Any child element of a line is treated as a chassis record, whatever its
                    // name.
                    if (productsDataXEle.HasElements)
                    {
                        foreach (XElement chassidataXEle in productsDataXEle.Elements())
                        {
                            // Same chassis reading as in
                            // BodyFillingValuesForPendingsFillingAtServer: nine required
                            // attributes and four optional ones.
                            ChassisData data = new ChassisData();
                            data.ChassisNo = chassidataXEle.Attribute("ChassisNo").Value;
                            data.EngineNo = chassidataXEle.Attribute("EngNo").Value;
                            data.KeyNo = chassidataXEle.Attribute("KeyNo").Value;
                            data.WheelType = chassidataXEle.Attribute("WheelType").Value;
                            data.BatteryNo = chassidataXEle.Attribute("BatteryNo").Value;
                            data.ManufacturingDate = Convert.ToDateTime(chassidataXEle.Attribute("ManufacturingDate").Value);
                            data.AutoStart = Convert.ToInt32(chassidataXEle.Attribute("AutoStart").Value);
                            data.Disc = Convert.ToInt32(chassidataXEle.Attribute("Disc").Value);
                            data.Narration = chassidataXEle.Attribute("Narration").Value;
                            if (chassidataXEle.Attribute("VoucherNo") != null) data.VoucherNo = chassidataXEle.Attribute("VoucherNo").Value;
                            if (chassidataXEle.Attribute("Date") != null) data.Date = chassidataXEle.Attribute("Date").Value;
                            if (chassidataXEle.Attribute("AgainstTransId") != null) data.AgainstTransId = Convert.ToInt64(chassidataXEle.Attribute("AgainstTransId").Value);
                            if (chassidataXEle.Attribute("BatteryMake") != null) data.BatteryMake = chassidataXEle.Attribute("BatteryMake").Value;
                            bodyData.ChassisDataSource.Add(data);
                        }
                    }
                    // The line is added after its chassis records are attached.
                    _bodyDataSource.Add(bodyData);
                }
            }
            // This re-adds the trailing empty entry row that every serializer skips.
            _bodyDataSource.Add(new AutoInterBranchBodyData(this));
        }

        /// <summary>
        /// Loads header fields from a Header element. Required attributes throw
        /// NullReferenceException when missing, and only the ones tested for null may be absent.
        /// </summary>
        public void HeaderFillingValues(XElement headerXEle, bool editMode)
        {
            // Every child of Header is applied in turn, so with several HeaderData elements the
            // last one wins.
            foreach (XElement headerDataXEle in headerXEle.Elements())
            {
                // Only edit mode keeps the stored transaction id and date. Otherwise the loaded
                // data is saved as a new transaction dated now.
                if (editMode)
                {
                    // TransId and Date are required in edit mode only. Outside edit mode they are
                    // not read at all.
                    _transId = Convert.ToInt64(headerDataXEle.Attribute("TransId").Value);
                    _headerData.Date = Convert.ToDateTime(headerDataXEle.Attribute("Date").Value);
                }
                else
                {
                    _transId = 0;
                    // A non-edit load also gets the current time as its date, whatever the XML
                    // holds.
                    _headerData.Date = DateTime.Now;
                }
                // Each master id is resolved either against a preloaded list or through a direct
                // helper lookup. Branch, Location, StorageBin and ContraAccount use lists, while
                // PriceList, VoucherType, Executive and TaxClass use the direct lookup.
                _headerData.Branch = lh.GetPartyMstDataByGivenList(headerDataXEle.Attribute("BranchId").Value, BranchList);
                // ToBranch and BranchTransfered are both filled from the same TaxTypeId attribute,
                // because either header variant may have written it.
                _headerData.ToBranch = lh.ValidateWithGivenIdAndList(lh.GetMasterDataFromDataBaseUsingMstId(headerDataXEle.Attribute("TaxTypeId").Value), ToBranchList);
                _headerData.BranchTransfered = lh.ValidateWithGivenIdAndList(lh.GetMasterDataFromDataBaseUsingMstId(headerDataXEle.Attribute("TaxTypeId").Value), ToBranchList);
                // Location is matched against LocationList, which the constructor loads.
                _headerData.Location = lh.GetCommonMstDataByGivenList(headerDataXEle.Attribute("LocationId").Value, LocationList);
                // BinId, which the writers fill from StorageBin, is read back into StorageBin
                // here.
                _headerData.StorageBin = lh.GetCommonMstDataByGivenList(headerDataXEle.Attribute("BinId").Value, StorageBinList);
                _headerData.PriceList = lh.GetCommonMstData(headerDataXEle.Attribute("PriceListId").Value);
                _headerData.ContraAccount = lh.GetCommonMstDataByGivenList(headerDataXEle.Attribute("ContraAccountId").Value, ContraAccountList);
                _headerData.VoucherType = lh.GetCommonMstData(headerDataXEle.Attribute("VoucherTypeId").Value);
                _headerData.Executive = lh.GetCommonMstData(headerDataXEle.Attribute("ExecutiveId").Value);
                _headerData.RefBillNo = headerDataXEle.Attribute("RefBillNo").Value;
                // RefBillDate must parse with Convert.ToDateTime, or the load throws partway,
                // leaving the earlier fields already set.
                _headerData.RefBillDate = Convert.ToDateTime(headerDataXEle.Attribute("RefBillDate").Value);
                // CurrencyId, written by both header writers, is not read back here, so Currency
                // keeps its current value.
                _headerData.TaxClass = lh.GetCommonMstData(headerDataXEle.Attribute("TaxClassId").Value);
                // Broker, Waybill, Vehicle, Driver and BillDiscRate may be absent. When absent,
                // the current values stay.
                if (headerDataXEle.Attribute("Broker") != null)
                {
                    _headerData.Broker = headerDataXEle.Attribute("Broker").Value;
                }
                if (headerDataXEle.Attribute("Waybill") != null)
                {
                    _headerData.Waybill = headerDataXEle.Attribute("Waybill").Value;
                }
                if (headerDataXEle.Attribute("Vehicle") != null)
                {
                    _headerData.Vehicle = headerDataXEle.Attribute("Vehicle").Value;
                }
                if(headerDataXEle.Attribute("Driver") != null)
                {
                    _headerData.Driver = headerDataXEle.Attribute("Driver").Value;
                }
                if (headerDataXEle.Attribute("BillDiscRate") != null)
                {
                    // BillDiscRate goes onto the footer object, not the header, and
                    // UpdateFooterData does not overwrite it.
                    _footerData.BillDiscRate = Convert.ToDecimal(headerDataXEle.Attribute("BillDiscRate").Value);
                }
                // Remarks is required and throws if the attribute is missing.
                _headerData.Remarks = headerDataXEle.Attribute("Remarks").Value;
            }
        }
    }
}
