/*
 * Holds the state of an inter-branch stock transfer entry form and turns it into XML. The form
 * state is a header object, a footer object, a grid of body rows and a set of master-data lists,
 * most of them fetched through ListHelper. The constructor passes this view model into the header,
 * footer and first body row, then loads the lists. The clearing methods reset the header fields
 * and rebuild the grid from header values. The two XML builders then read the header and the grid,
 * and the product builder also writes row numbers back onto the grid rows.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Xml.Linq;
using TalleTor;
using TalleTor.Helpers;
using System.Windows;
using TalleTor.LandevelEnums;
using PrivoLia.TransactionsModel;

namespace PrivoLia.ProductionFENTAZAModel
{
    public partial class ProductionFENTAZAInterBranchViewModel : IInterBranchViewModel
    {
        /// <summary>
        /// Read by row creation and by both XML builders. Its Branch, Location, StorageBin,
        /// ContraAccount, Executive, TransitBin, ToBranch, PriceList, TaxClass, Currency and
        /// ExchangeRateType are dereferenced for their Id, so they must be non-null before those
        /// calls.
        /// </summary>
        public ProductionFENTAZAInterBranchHeaderData _headerData;
        public ProductionFENTAZAInterBranchSummaryData _footerData;
        public DocumentAttachment _documentAttachmentsData;
        /// <summary>
        /// The constructor starts this with one blank row, and ClearingBodyValues leaves it with
        /// exactly one fresh row.
        /// </summary>
        public ObservableCollection<ProductionFENTAZAInterBranchBodyDataNew> _bodyDataSource;
        /// <summary>
        /// These explicit interface members return the very objects held in the public fields, so a
        /// change made through either path is seen by both.
        /// </summary>
        ProductionFENTAZAInterBranchHeaderData IInterBranchViewModel._headerData { get { return _headerData; } }
        /// <summary>
        /// The ObservableCollection is returned as-is through IReadOnlyList covariance, so
        /// interface callers see live rows but get no Add or Remove.
        /// </summary>
        IReadOnlyList<IInterBranchBodyData> IInterBranchViewModel._bodyDataSource { get { return _bodyDataSource; } }
        /// <summary>
        /// Written as TransId into the header element and into every ProductsData element; it
        /// starts at 0.
        /// </summary>
        public long _transId =0;
        public long _pendingId = 0;  
        ListHelper lh;
        TrailVersionHelper tvH;
        public int _menuItemId;
        /// <summary>
        /// The constructor fills this with the single _footerData instance, so footer edits and
        /// this collection refer to the same object.
        /// </summary>
        public ObservableCollection<ProductionFENTAZAInterBranchSummaryData> _footerDataSource;
        /// <summary>
        /// Lists that AssignList never touches (BranchList, TransitBinList, AccountList, PartyList,
        /// AgentList, TransporterList, VoucherTypeList, ColorList, SizeList) keep these empty
        /// initial lists.
        /// </summary>
        public List<PrivoLia.CommonMstData> BranchList = new List<PrivoLia.CommonMstData>();
        public List<PrivoLia.CommonMstData> ToBranchList = new List<PrivoLia.CommonMstData>();
        public List<PrivoLia.CommonMstData> ExecutiveList = new List<PrivoLia.CommonMstData>();
        public List<PrivoLia.CommonMstData> ContraAccountList = new List<PrivoLia.CommonMstData>();
        public List<PrivoLia.CommonMstData> PriceList = new List<PrivoLia.CommonMstData>();
        public List<PrivoLia.CommonMstData> TaxClassList = new List<PrivoLia.CommonMstData>();
        public List<PrivoLia.CommonMstData> TransactionCurrencyList = new List<PrivoLia.CommonMstData>();
        public List<PrivoLia.CommonMstData> ExchangeRateTypeList = new List<PrivoLia.CommonMstData>();
        public List<PrivoLia.CommonMstData> LocationList = new List<PrivoLia.CommonMstData>();
        public List<PrivoLia.CommonMstData> StorageBinList = new List<PrivoLia.CommonMstData>();
        public List<PrivoLia.CommonMstData> TransitBinList = new List<PrivoLia.CommonMstData>();
        public List<PrivoLia.CommonMstData> ProductList = new List<PrivoLia.CommonMstData>();
        public List<PrivoLia.CommonMstData> WSProductList = new List<PrivoLia.CommonMstData>();
        public List<PrivoLia.CommonMstData> AccountList = new List<PrivoLia.CommonMstData>();
        public List<PrivoLia.CommonMstData> PartyList = new List<PrivoLia.CommonMstData>();
        public List<PrivoLia.CommonMstData> AgentList = new List<PrivoLia.CommonMstData>();
        public List<PrivoLia.CommonMstData> TransporterList = new List<PrivoLia.CommonMstData>();
        public List<PrivoLia.CommonMstData> VoucherTypeList = new List<PrivoLia.CommonMstData>();
        public List<PrivoLia.CommonMstData> CostCenterList = new List<PrivoLia.CommonMstData>();
        public List<PrivoLia.CommonMstData> DivisionList = new List<PrivoLia.CommonMstData>();
        public List<PrivoLia.CommonMstData> ColorList = new List<PrivoLia.CommonMstData>();
        public List<PrivoLia.CommonMstData> SizeList = new List<PrivoLia.CommonMstData>();
        public List<PrivoLia.CommonMstData> SizeSetList = new List<PrivoLia.CommonMstData>();
        public List<ProductionFENTAZAInterBranchBodyDataNew> beforeEditingList;
        public bool _pendingMRData = false;
        public bool _editModeFilling = false;
        /// <summary>
        /// Order matters here: lh is created before AssignList runs because AssignList calls
        /// lh.GetCommonMstDataList. Calling it earlier would throw a NullReferenceException.
        /// </summary>
        public ProductionFENTAZAInterBranchViewModel(int menuItemId)
        {
            _menuItemId = menuItemId;
            _headerData = new ProductionFENTAZAInterBranchHeaderData(this);
            _documentAttachmentsData = new DocumentAttachment();
            _footerData = new ProductionFENTAZAInterBranchSummaryData(this);
            _bodyDataSource = new ObservableCollection<ProductionFENTAZAInterBranchBodyDataNew>();
            _footerDataSource = new ObservableCollection<ProductionFENTAZAInterBranchSummaryData>();
            _bodyDataSource.Add(new ProductionFENTAZAInterBranchBodyDataNew(this));
            beforeEditingList = new List<ProductionFENTAZAInterBranchBodyDataNew>();
            _footerDataSource.Add(_footerData);           
            lh = new ListHelper();
            tvH = new TrailVersionHelper();
            AssignList();
        }
        /// <summary>
        /// Replaces the lists in two groups. ToBranch, ContraAccount, Location, StorageBin, Product
        /// and WSProduct get new empty lists, and the Executive, PriceList, TaxClass, Currency,
        /// ExchangeRateType, CostCenter, Division and SizeSet lists are fetched by master type.
        /// Calling it again discards any items added to the empty ones.
        /// </summary>
        public void AssignList()
        {
            ToBranchList = new List<PrivoLia.CommonMstData>();
            ExecutiveList = lh.GetCommonMstDataList(MstTypeId.ExecutiveMst);
            ContraAccountList = new List<PrivoLia.CommonMstData>();
            PriceList = lh.GetCommonMstDataList(MstTypeId.PriceListMst);
            TaxClassList = lh.GetCommonMstDataList(MstTypeId.TaxClassMst);
            TransactionCurrencyList = lh.GetCommonMstDataList(MstTypeId.CurrencyMst);
            ExchangeRateTypeList = lh.GetCommonMstDataList(MstTypeId.ExchangeRateTypeMst);
            CostCenterList = lh.GetCommonMstDataList(MstTypeId.CostCenterMst);
            DivisionList = lh.GetCommonMstDataList(MstTypeId.DivisionMst);
            LocationList = new List<PrivoLia.CommonMstData>();
            StorageBinList = new List<PrivoLia.CommonMstData>();
            ProductList = new List<PrivoLia.CommonMstData>();
            WSProductList = new List<PrivoLia.CommonMstData>();
            SizeSetList = lh.GetCommonMstDataList(MstTypeId.SizeSetMst);
        }
        /// <summary>
        /// Resets the header's free-text, date and amount fields and the attachments. Branch,
        /// Location, StorageBin, Executive and the other master selections are left as they were,
        /// so the next voucher keeps them.
        /// </summary>
        public void ClearingTextFields()
        {
            // DateTime.Now includes the time of day; the date fields are only formatted through
            // their AsString properties when serialised.
            _headerData.Date = DateTime.Now;
            _headerData.RefBillDate = DateTime.Now;
            _headerData.RefBillNo = string.Empty;
            _headerData.LRNo = string.Empty;            
            _headerData.LineInfo = string.Empty;
            _headerData.TowardsVNo = string.Empty;
            _headerData.Remarks = string.Empty;
            _headerData.Amount = 0;
            _headerData.AmountInCC = 0;
            _headerData.PendingVNo = string.Empty;
            _headerData.PendingBalanceAmount = 0;
            _headerData.PendingAmount = 0;
            _headerData.InstrumentNo = string.Empty;
            _headerData.InstrumentDate = DateTime.Now;
            // A VoucherNo of 0 leaves the header without a number.
            _headerData.VoucherNo = 0;
            _headerData.Inclusive = false;
            DocumentAttachmentClearProcess();
        }
        /// <summary>
        /// The grid is never left empty; after Clear it gets one new row seeded from the header.
        /// </summary>
        public void ClearingBodyValues()
        {
            _bodyDataSource.Clear();
            AddNewRowToTheDataGridWithHeaderMstValues();
        }
        /// <summary>
        /// Creates a grid row pre-filled from the header. The row's Executive is copied from the
        /// header, and its Balance is looked up for the header's branch, location and storage bin.
        /// </summary>
        public void AddNewRowToTheDataGridWithHeaderMstValues()
        {
            ProductionFENTAZAInterBranchBodyDataNew pt = new ProductionFENTAZAInterBranchBodyDataNew(this);
            pt.Executive = _headerData.Executive;
            // Branch, Location and StorageBin on the header are dereferenced, so all three must be
            // set before a row is added. The product passed is whatever the new row's constructor
            // left in Product.
            pt.Balance = pt.GetBalanceByBranchAndLocation(_headerData.Branch.Id, _headerData.Location.Id, _headerData.StorageBin.Id, pt.Product);
            _bodyDataSource.Add(pt);
        }
        /// <summary>
        /// Builds a Header element with one HeaderData child for the transfer voucher. Most account
        /// and dimension ids are written as literal 0, and DueDate is today's date rather than the
        /// header Date.
        /// </summary>
        public XElement GetHeaderDataXElementForStockTransferToBranch()
        {
            XElement Header = new XElement("Header");
            // Several attributes carry values other than their names suggest. RouteId holds the
            // transit bin id and TaxTypeId holds the destination branch id. OrderVNoId holds
            // Inclusive as 1 for true and 0 for false via Convert.ToInt32, and MRVNoId holds
            // IsTBDisable.
            XElement HeaderData = new XElement("HeaderData",
            new XAttribute("MenuItemId", _menuItemId),
            new XAttribute("TransId", _transId),
            new XAttribute("Date", _headerData.DateAsString),
            new XAttribute("DueDate", DateTime.Now.ToString("yyyy-MM-dd")),
            new XAttribute("BranchId", _headerData.Branch.Id),
            new XAttribute("LocationId", _headerData.Location.Id),
            new XAttribute("WarehouseId", 0),
            new XAttribute("AccountId", 0),
            new XAttribute("ContraAccountId", _headerData.ContraAccount.Id),
            new XAttribute("VATAccountId", 0),
            new XAttribute("RoundoffAccountId", 0),
            new XAttribute("VoucherTypeId", 0),
            new XAttribute("ExecutiveId", _headerData.Executive.Id),
            new XAttribute("DepartmentId", 0),
            new XAttribute("DivisionId", 0),
            new XAttribute("ProjectId", 0),
            new XAttribute("ProfitCentreId", 0),
            new XAttribute("CostCentreId", 0),
            new XAttribute("AreaId", 0),
            new XAttribute("BeatId", 0),
            new XAttribute("RouteId", _headerData.TransitBin.Id),
            new XAttribute("TaxTypeId", _headerData.ToBranch.Id),
            new XAttribute("PriceListId", _headerData.PriceList.Id),
            new XAttribute("AgentId", 0),
            new XAttribute("TransporterId", 0),
            new XAttribute("OrderVNoId", Convert.ToInt32(_headerData.Inclusive)),
            new XAttribute("MRVNoId", _headerData.IsTBDisable),
            new XAttribute("RefBillNo", _headerData.RefBillNo),
            new XAttribute("RefBillDate", _headerData.RefBillDateAsString),
            new XAttribute("LRNo", _headerData.LRNo),
            new XAttribute("LRDate", _headerData.LRDateAsString),
            new XAttribute("Remarks", _headerData.Remarks),
            new XAttribute("CSTAccountId", 0),
            new XAttribute("TaxClassId", _headerData.TaxClass.Id),
            new XAttribute("ServiceTaxAccountId", 0),
            new XAttribute("BEDAccountId", 0),
            new XAttribute("EdCessAccountId", 0),
            new XAttribute("SHEdCessAccountId", 0),
            new XAttribute("Broker", string.Empty),
            new XAttribute("Waybill", string.Empty),
            new XAttribute("Vehicle", string.Empty),
            new XAttribute("Driver", string.Empty),
            new XAttribute("CurrencyId", _headerData.Currency.Id),
            new XAttribute("ExchangeRateTypeId", _headerData.ExchangeRateType.Id),
            new XAttribute("ExchangeRate", _headerData.ExchangeRate),
            new XAttribute("BinId", _headerData.StorageBin.Id),
            new XAttribute("BRSStatus", string.Empty),
            new XAttribute("BRSClearDate", TalleTor.Constants.LoginUserSession._defaultDate));

            // The header element always wraps exactly this one HeaderData child.
            Header.Add(HeaderData);
            return Header;
        }
        /// <summary>
        /// Builds one ProductsData element per size that has a positive quantity, not one per grid
        /// row. A grid row is considered only while v, the count of rows already written, is below
        /// Count. Rows with zero quantity do not raise v. Example: with three rows that each
        /// have Qty &gt; 0, all three rows are written.
        /// </summary>
        public XElement GetProductsDataXElementRowWiseForStockReceivedFromBranch()
        {
            // Collects ProductsData children in grid order, rows first and then sizes within each
            // row.
            XElement mainXelement = new XElement("Products");
            // Rno numbers elements across the whole document starting at 1 and is never reset per
            // row.
            int Rno = 0;
            // v counts grid rows whose row-level Qty is positive, and each element written for a
            // row carries v as BeatId.
            int v = 0;
            foreach (ProductionFENTAZAInterBranchBodyDataNew item in _bodyDataSource )
            {               
                if (v < _bodyDataSource.Count)
                {
                    // Only the row-level Qty decides whether a row is considered. A row with Qty
                    // of 0 or less is skipped even if some of its sizes hold quantities.
                    if (item.Qty > 0)
                    {
                        // v is raised before the sizes are examined. A row with Qty above 0 but no
                        // positive size quantity still uses up a BeatId number while writing no
                        // element.
                        v++;
                        foreach (ProductsSizeWiseQtyData autoGridRowItem in item.SizesDataSource)
                        {
                            // Sizes with zero or negative quantity produce no element and do not
                            // advance Rno.
                            if (autoGridRowItem.Qty > 0)
                            {
                                Rno++;
                                // This overwrites the grid row's RNo on every size written, so
                                // after the loop each written row holds the RNo of its last size
                                // element. Skipped rows keep their previous RNo.
                                item.RNo = Rno;
                                // Gross is size quantity times the row rate, for example 3 × 50 =
                                // 150. The same figure goes into Gross, GrossMinusDisc and AssVal,
                                // since no discount is applied.
                                decimal itemGross = autoGridRowItem.Qty * item.Rate;
                                // Row-level VATRate, VAT and Net are copied whole onto every size
                                // element of that row, not split by size. Per-size values are Qty,
                                // PendingId, Size id, SizesQtyPerPack (sent as AddlDiscRate) and
                                // PlanningPendingId (sent as ProfitCentreId). BEDRate carries
                                // NoofPacks, AreaId carries IsPacksWiseOrder, and RouteId carries
                                // the size set id.
                                XElement ProductsData = new XElement("ProductsData",
                                     new XAttribute("MenuItemId", _menuItemId),
                                     new XAttribute("TransId", _transId),
                                     new XAttribute("RNo", Rno),
                                     new XAttribute("PendingId", autoGridRowItem.PendingId),
                                     new XAttribute("ProductId", item.Product.Id),
                                     new XAttribute("ContraAccountId", 0),
                                     new XAttribute("UnitId", item.Unit.Id),
                                     new XAttribute("Qty", autoGridRowItem.Qty),
                                     new XAttribute("CF", item.CF),
                                     new XAttribute("FreeUnitId", 0),
                                     new XAttribute("FreeQty", 0),
                                     new XAttribute("FreeCF", 0),
                                     new XAttribute("MRP", 0),
                                     new XAttribute("MRPAmount", 0),
                                     new XAttribute("Rate", item.Rate),
                                     new XAttribute("Gross", itemGross),
                                     new XAttribute("DiscRate", 0),
                                     new XAttribute("Disc", 0),
                                     new XAttribute("AddlDiscRate", autoGridRowItem.SizesQtyPerPack),
                                     new XAttribute("AddlDisc", 0),
                                     new XAttribute("GrossMinusDisc", itemGross),
                                     new XAttribute("AssVal", itemGross),
                                     new XAttribute("ServiceTaxRate", 0),
                                     new XAttribute("ServiceTax", 0),
                                     new XAttribute("BEDRate", item.NoofPacks),
                                     new XAttribute("BED", 0),
                                     new XAttribute("EdCessRate", 0),
                                     new XAttribute("EdCess", 0),
                                     new XAttribute("SHEdCessRate", 0),
                                     new XAttribute("SHEdCess", 0),
                                     new XAttribute("CSTRate", 0),
                                     new XAttribute("CST", 0),
                                     new XAttribute("VATRate", item.VATRate),
                                     new XAttribute("VAT", item.VAT),
                                     new XAttribute("Net", item.Net),
                                     new XAttribute("ExecutiveId", item.Executive.Id),
                                     new XAttribute("DepartmentId", 0),
                                     new XAttribute("DivisionId", 0),
                                     new XAttribute("ProjectId", item.SalesOrderTransId), // ProjectId to SalesOrderTransId should store for Required by IP-EX-PKNG json
                             new XAttribute("ProfitCentreId", autoGridRowItem.PlanningPendingId),
                                 new XAttribute("CostCentreId", 0),
                                     new XAttribute("BinId", item.TransitBin.Id),
                                     new XAttribute("WarehouseId", 0),
                                     new XAttribute("AreaId", item.IsPacksWiseOrder),
                                     new XAttribute("BeatId", v),
                                     new XAttribute("RouteId", item.SizeSet.Id),
                                     new XAttribute("LocationId", item.FromLocation.Id),
                                     new XAttribute("AgentId", item.ToLocation.Id), // Stock In Voucher
                                     new XAttribute("TransporterId", item.ToStorageBin.Id), //Stock In Voucher
                                     new XAttribute("LineInfo", item.LineInfo),
                                     new XAttribute("SizeId", autoGridRowItem.Size.Id),
                                     new XAttribute("ColorId", item.Color.Id),
                                     new XAttribute("DueDate", DateTime.Now.ToString("yyyy-MM-dd")),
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
                                // Each element is appended as soon as it is built, so document
                                // order matches Rno.
                                mainXelement.Add(ProductsData);
                            }
                         }
                    }
                }          
            }
            // Example with rows A (Qty 5, sizes S=2 and M=3), B (Qty 0) and C (Qty 4, size L=4).
            // This yields elements RNo 1 and 2 with BeatId 1, then RNo 3 with BeatId 2. B writes
            // nothing and keeps its old RNo.
            return mainXelement;

        }
    }
}
