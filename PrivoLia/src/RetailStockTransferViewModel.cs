/*
 * Keeps the state of a stock-transfer voucher screen: a header naming the source and destination
 * branch, location and storage bin, a grid of product rows that always ends in one blank row, and
 * a one-item summary. Rows come in from barcode scans (AddRMADatatoDataGrid), from product picks
 * (AddProductDatatoDataGrid), or from a saved voucher's XML through FillingValuesForServer, which
 * rebuilds the header, rows and attachments and then puts the blank row back. Before a save, the
 * Do...Validation methods check the header, row completeness and stock balance. The Get...XElement
 * builders then write the header, destination, products, barcodes, paired from/to stock ledger and
 * valuation records, and attachments, each tagged with _menuItemId and _transId. The filling
 * methods read back the section names these builders write: Header, ToLocationHeader, Products and
 * VoucherDocuments.
 */
#region Namespace Imports...

using PrivoLia.TransactionsModel;
using BrivaVio;
using TalleTor.Constants;
using TalleTor.DataModel;
using TalleTor.Helpers;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.IO;
using System.Linq;
using System.Windows;
using System.Xml.Linq;
using TalleTor.LandevelEnums;
using MessageType = TalleTor.LandevelEnums.MessageType;

#endregion

namespace PrivoLia
{
    public class RetailStockTransferViewModel
    {
        #region Declaration Part...

        /// <summary>
        /// Header of the voucher being edited. The validators, every builder and the scan methods
        /// read its Branch, Location, StorageBin and the To... fields, so these must be set before
        /// any of them run.
        /// </summary>
        public RetailStockTransferHeaderData _headerData;
        /// <summary>
        /// The first blank row, added to _bodyDataSource by the constructor. After a clear or a
        /// reload it is no longer in the grid.
        /// </summary>
        private RetailStockTransferBodyData _bodyData;
        /// <summary>
        /// Grid rows. The last row is always a blank entry row: the constructor, BodyFillingValues,
        /// ClearingProductsBodyValues and a new-barcode scan each leave one at the end. The
        /// products, ledger and valuation builders skip it by position, and
        /// DoBodyTransactionValidation requires it to be empty.
        /// </summary>
        public ObservableCollection<RetailStockTransferBodyData> _bodyDataSource;
        public List<RetailStockTransferBodyData> _dummyEditBodyDataSource;
        public RetailStockTransferHeaderData _dummyHeaderData;
        /// <summary>
        /// Totals row that UpdateFooterData recalculates. The same object is the only item of
        /// _summaryDataSource.
        /// </summary>
        public RPVSummaryData _summaryData;
        public ObservableCollection<RPVSummaryData> _summaryDataSource;
        public DocumentAttachment _documentAttachmentsData;
        /// <summary>
        /// Lists with an initializer start empty and are never reassigned here. Lists declared
        /// without one stay null until AssignDataToComboBoxItemsSourceList reaches them.
        /// </summary>
        public List<CommonMstData> PartyList = new List<CommonMstData>();
        public List<CommonMstData> BranchList, ToBranchList;
        public List<CommonMstData> LocationList, ToLocationList;
        public List<CommonMstData> AgentList = new List<CommonMstData>();
        public List<CommonMstData> TransporterList = new List<CommonMstData>();
        public List<CommonMstData> PriceListList, VoucherTypeList, ExecutiveList, UnitList, SizeList, ColorList, StorageBinList, ToStorageBinList;
        public List<CommonMstData> CostCentresList, WSProductList;
        public List<CommonMstData> ProductList = new List<CommonMstData>();
        public List<CommonMstData> CurrencyList = new List<CommonMstData>();
        public List<CommonMstData> ExchangeRateTypeList = new List<CommonMstData>();

        /// <summary>
        /// Written as MenuItemId into every element the builders produce. Set once, in the
        /// constructor.
        /// </summary>
        private int _menuItemId;
        /// <summary>
        /// Written as TransId into every element. It is 0 until a saved voucher is loaded in edit
        /// mode. Loading without edit mode resets it to 0, so the save is built as a new voucher.
        /// </summary>
        public long _transId;
        private TrailVersionHelper tvh;
        private ListHelper lh;
        public List<RetailStockTransferBodyData> beforeEditingList;

        #endregion

        #region Constructor Part...

        /// <summary>
        /// Builds the header, the first blank row and the summary before any lookup list is filled.
        /// The header and body objects receive this view model, so they exist before the lists they
        /// may use are loaded.
        /// </summary>
        public RetailStockTransferViewModel(int menuItemId)
        {
            _menuItemId = menuItemId;
            lh = new ListHelper();
            tvh = new TrailVersionHelper();
            _documentAttachmentsData = new DocumentAttachment();
            _headerData = new RetailStockTransferHeaderData(this);
            _bodyData = new RetailStockTransferBodyData(this);
            _dummyHeaderData = new RetailStockTransferHeaderData(this);

            _bodyDataSource = new ObservableCollection<RetailStockTransferBodyData>();
            _dummyEditBodyDataSource = new List<RetailStockTransferBodyData>();
            // Adding the blank row here sets up the trailing-blank-row rule from the start. A scan
            // fills this row and then appends the next blank one.
            _bodyDataSource.Add(_bodyData);

            _summaryData = new RPVSummaryData();
            _summaryDataSource = new ObservableCollection<RPVSummaryData>();
            // The summary sits in a one-item collection so that UpdateFooterData can change its
            // fields in place without replacing the item.
            _summaryDataSource.Add(_summaryData);

            beforeEditingList = new List<RetailStockTransferBodyData>();

            // Lists are loaded last. If this call fails, its error dialog appears while the object
            // is still being built, and construction carries on.
            AssignDataToComboBoxItemsSourceList();
        }

        #endregion

        #region Methods Part...

        /// <summary>
        /// Fills the lookup lists that the header-reload methods search. Several lists are set to
        /// empty lists here and never loaded in this class. The assignments run in order inside one
        /// try, so an exception leaves the remaining lists unassigned; the ones without an
        /// initializer then stay null. The exception is shown in an error dialog and is not
        /// rethrown.
        /// </summary>
        private void AssignDataToComboBoxItemsSourceList()
        {
            try
            {
                CurrencyList = lh.GetCommonMstDataList(MstTypeId.Currency);
                ExchangeRateTypeList = lh.GetCommonMstDataList(MstTypeId.ExchangeRateType);
                StorageBinList = new List<CommonMstData>();  // Bind Data In Data Operations Linking
                LocationList = new List<CommonMstData>();//Bind Data In Data Operations Linking
                ToLocationList = new List<CommonMstData>();//Bind Data In Data Operations Linking

                VoucherTypeList = lh.GetCommonMstDataList(MstTypeId.VoucherType);
                PriceListList = lh.GetCommonMstDataList(MstTypeId.PriceList);
                ExecutiveList = lh.GetCommonMstDataList(MstTypeId.Executive);
                UnitList = lh.GetCommonMstDataList(MstTypeId.BaseUnit);
                SizeList = lh.GetCommonMstDataList(MstTypeId.Size);
                ColorList = lh.GetCommonMstDataList(MstTypeId.Color);
                BranchList = new List<CommonMstData>(); //Bind Data In Data Operations Linking
                // ToBranchList is the only branch list filled here.
                // HeaderFillingValuesForToLocation checks the saved destination branch against it.
                ToBranchList = lh.GetTop50MastersFromDataBase(MstTypeId.Branch, MasterType.Normal);//Bind Data In Data Operations Linking
                ProductList = new List<CommonMstData>();// Bind Data In Data Operations Linking
                ToStorageBinList = new List<CommonMstData>();// Bind Data In Data Operations Linking
                CostCentresList = lh.GetCommonMstDataList(MstTypeId.CostCentres);
                WSProductList = new List<CommonMstData>();
            }
            catch (Exception e)
            {
                // The constructor calls this, so a lookup failure shows this dialog during
                // construction and the object is still returned.
                DataLibCustomMessageBox messageBox = new DataLibCustomMessageBox(BrivaVio.MessageType.Error, e.Message);
                messageBox.ShowDialog();
            }
        }


        /// <summary>
        /// Returns true only when the date string is non-empty and all six source and destination
        /// masters (branch, location, bin on each side) are non-null with Id &gt; 0. The null tests
        /// run first in the &amp;&amp; chain, so the Id checks never dereference null.
        /// GetHeaderDataXElement also reads VoucherType, Executive, CostCentre, PriceList, Currency
        /// and ExchangeRateType, and none of these are checked here.
        /// </summary>
        public bool DoHeaderTransactionValidation()
        {
            if (!string.IsNullOrEmpty(_headerData.DateAsString) &&_headerData.Branch != null && _headerData.Location != null && _headerData.ToBranch != null && _headerData.ToLocation != null && _headerData.StorageBin != null && _headerData.ToStorageBin != null)
            {
                // An Id of 0 counts as not chosen. A header whose masters are all set but whose
                // Location.Id is 0 returns false.
                if (_headerData.Branch.Id > 0 && _headerData.Location.Id > 0 && _headerData.ToBranch.Id > 0 && _headerData.ToLocation.Id>0 && _headerData.StorageBin.Id > 0 && _headerData.ToStorageBin.Id > 0)
                {
                    return true;
                }
            }
            return false;
        }

        /// <summary>
        /// Returns true when the source and destination bins differ. Both bins are dereferenced
        /// without a null check, so call this after DoHeaderTransactionValidation has passed.
        /// Example: StorageBin.Id 4 and ToStorageBin.Id 4 return false; 4 and 9 return true.
        /// </summary>
        public bool StorageBinValidation()
        {
            if (_headerData.StorageBin.Id != _headerData.ToStorageBin.Id)
                return true;
            else
                return false;
        }

        /// <summary>
        /// Checks the grid against the trailing-blank-row rule. Every row before the last needs a
        /// product Id &gt; 0 and a Qty &gt; 0. The last row must have no product Id &gt; 0 and a
        /// Qty of 0 or less. A grid holding only the blank row returns false, because no row sets
        /// the flag. Example: [A qty 2, B qty 0, blank] returns false at row B; [A qty 2, blank]
        /// returns true.
        /// </summary>
        public bool DoBodyTransactionValidation()
        {
            // Stays false unless at least one row passes. A single-row grid never enters either
            // branch, so it returns false.
            bool product = false;

            if (_bodyDataSource.Count > 0)
            {
                // i is the 1-based position of the current row, raised before the tests so that i
                // == Count marks the last row.
                int i = 0;
                foreach (RetailStockTransferBodyData data in _bodyDataSource)
                {
                    i++;
                    if (i < _bodyDataSource.Count)
                    {
                        // Any row before the last with a missing quantity fails the whole grid at
                        // once, whatever the other rows hold.
                        if (data.Product.Id > 0 && data.Qty > 0)
                        {
                            product = true;
                        }
                        else
                        {
                            return false;
                        }
                    }
                    else if (_bodyDataSource.Count > 1)
                    {
                        // Reached only for the last row of a grid with more than one row. A
                        // product or a positive quantity here means the entry row was used without
                        // a new blank row being appended.
                        if (i == _bodyDataSource.Count)
                        {
                            // The last row may hold a null Product. The null test is here but not
                            // in the earlier check, which reads Product.Id directly.
                            if (data.Product != null && data.Product.Id > 0)
                            {
                                return false;
                            }
                            else if (data.Qty > 0)
                            {
                                return false;
                            }
                            else
                            {
                                product = true;
                            }
                        }
                    }
                }
            }
            // True only if every non-last row passed and the last row was blank.
            return product;
        }

        /// <summary>
        /// Returns one entry per product whose source-bin balance cannot cover the transfer. The
        /// list stays empty when neither negative-stock option is on. Each row's Balance is
        /// refreshed along the way, so the grid also shows the figure that was checked.
        /// </summary>
        public List<NegativeBalancesData> DoNotAllowNegativeStockValidation()
        {
            // Product names already added are checked before each add, so a product split over
            // several rows is reported once.
            List<NegativeBalancesData> ls = new List<NegativeBalancesData>();
             
            // With both options off, no balance is looked up at all and the empty list is
            // returned.
            if (LoginUserOptions.EnableNegativeStockWarnings || LoginUserOptions.DoNotAllowNegativeStock)
            {
                foreach (RetailStockTransferBodyData data in _bodyDataSource)
                {
                    // The balance is read for the header's source branch, location and bin, not
                    // for the destination.
                    decimal barcodeProductBalance = data.GetBarcodeProductBalanceByBranchAndLocation(_headerData.Branch.Id, _headerData.Location.Id, _headerData.StorageBin.Id, data.Product);

                    decimal pendingStockQty = 0;
                    decimal qty = 0;

                    //For these barcode types the row's own qty and pending qty are used
                    if (data.IsSerialNoProduct.Equals(Convert.ToInt32(BarcodeTypeId.BarcodeDisabled)) || data.IsSerialNoProduct.Equals(Convert.ToInt32(BarcodeTypeId.SerialNo)) || data.IsSerialNoProduct.Equals(Convert.ToInt32(BarcodeTypeId.UPLUG)))
                    {
                        // Barcode-disabled, serial-number and UPLUG rows are judged on their own
                        // quantity. Example: two serial rows of one product, qty 1 each, against a
                        // balance of 1 each pass, because 1 is not below 1.
                        qty = data.Qty;
                        pendingStockQty = data.PendingRaisedQty;
                    }
                    else //Otherwise qty and pending qty are summed over all rows of the product
                    {

                        // Other barcode types sum all rows of the product. Example: rows of
                        // product 7 with qty 3 and 4 against a balance of 5 give 7 > 5, so product
                        // 7 is reported.
                        qty = _bodyDataSource.Where(x=>x.Product.Id.Equals(data.Product.Id)).Sum(x=>x.Qty);
                        pendingStockQty = _bodyDataSource.Where(x => x.Product.Id.Equals(data.Product.Id)).Sum(x=>x.PendingRaisedQty);
                    }
                    data.Balance = barcodeProductBalance;

                    // When the bin is the one the voucher was loaded with (EditBinId), the
                    // quantity this voucher already moved is added back. Example: stored balance
                    // 2, pending 5, new qty 6 gives 2 + 5 = 7, which covers 6, so nothing is
                    // reported.
                    if (_headerData.StorageBin != null && _headerData.StorageBin.Id == _headerData.EditBinId)
                    {
                        data.Balance = data.Balance + data.PendingRaisedQty;
                        barcodeProductBalance = barcodeProductBalance + pendingStockQty;
                    }

                    // A negative balance flags the product even when the row's quantity is 0.
                    if (barcodeProductBalance < 0 || barcodeProductBalance < qty)
                    {
                        // Duplicates are matched by product name, not Id, so two products with the
                        // same name are reported once.
                        if (ls != null && ls.Where(x=>x.Product.Equals(data.Product.Name)).Count() == 0)
                        {
                            NegativeBalancesData nbd = new NegativeBalancesData();
                            nbd.Product = data.Product.Name;
                            nbd.Description = data.Product.Description;
                            ls.Add(nbd);
                        }
                    }
                }
            }
            return ls;
        }
        
        /// <summary>
        /// Writes the Header/HeaderData section for a normal save. Account, tax and routing
        /// attributes are fixed at 0. DueDate and LRDate take today's date as yyyy-MM-dd, and the
        /// voucher date comes from DateAsString. XAttribute rejects a null value, so RefBillNo,
        /// Remarks, Broker, Waybill, Vehicle and Driver must be non-null strings;
        /// ClearingTextFields sets them to empty for that reason. HeaderFillingValues reads this
        /// element back.
        /// </summary>
        public XElement GetHeaderDataXElement()
        {
            XElement XEle = new XElement("Header");
            // BinId holds only the source bin. The destination bin goes into the separate
            // ToLocationHeader section.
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
                                                        new XAttribute("VATAccountId",0),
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
                                                        new XAttribute("LRDate", DateTime.Now.ToString("yyyy-MM-dd")),
                                                        new XAttribute("Remarks", _headerData.Remarks),
                                                        new XAttribute("CSTAccountId", 0),
                                                        new XAttribute("TaxClassId", 0),
                                                        new XAttribute("ServiceTaxAccountId", 0),
                                                        new XAttribute("BEDAccountId" , 0),
                                                        new XAttribute("EdCessAccountId" , 0),
                                                        new XAttribute("SHEdCessAccountId", 0),
                                                        new XAttribute("Broker",_headerData.Broker),
                                                        new XAttribute("Waybill",_headerData.Waybill),
                                                        new XAttribute("Vehicle",_headerData.Vehicle),
                                                        new XAttribute("Driver",_headerData.Driver),
                                                        new XAttribute("CurrencyId",_headerData.Currency.Id),
                                                        new XAttribute("ExchangeRateTypeId",_headerData.ExchangeRateType.Id),
                                                        new XAttribute("ExchangeRate",_headerData.ExchangeRate),
                                                        new XAttribute("BinId",_headerData.StorageBin.Id),
                                                        new XAttribute("BRSStatus","")  ,//when ever go for bank reconcillation then we've update the value
                                                        new XAttribute("BRSClearDate",LoginUserSession._defaultDate)
                                                        );

            XEle.Add(headerDataXEle);
            return XEle;
        }

       /// <summary>
       /// Writes the destination branch, location and bin as a separate ToLocationHeader section.
       /// RNo is fixed at 0. HeaderFillingValuesForToLocation reads these three attribute names
       /// back.
       /// </summary>
       public XElement GetHeaderToLocationDataXElement()
       {
           XElement XEle = new XElement("ToLocationHeader");
           XElement headerToLocationDataXEle = new XElement("ToLocationHeaderData",
                                                       new XAttribute("MenuItemId", _menuItemId),
                                                       new XAttribute("TransId", _transId),
                                                       new XAttribute("RNo", 0),
                                                       new XAttribute("ToLocationId", _headerData.ToLocation.Id),
                                                       new XAttribute("ToBranchId", _headerData.ToBranch.Id),
                                                       new XAttribute("ToBinId", _headerData.ToStorageBin.Id)
                                                       );
           XEle.Add(headerToLocationDataXEle);
           return XEle;
       }

        /// <summary>
        /// Writes one ProductsData element per grid row except the trailing blank one. No discount
        /// or tax is applied, so GrossMinusDisc, AssVal and Net all equal Gross. Brand, category
        /// and subcategory go into AreaId, BeatId and RouteId, and PartNo2 and ConsignmentNo into
        /// Narration2 and Narration3. BodyFillingValues reads them back from those same attributes.
        /// </summary>
        public XElement GetProductsDataXElementRowWise()
        {
            XElement bodyXEle = new XElement("Products");
            // The counter rises only while it is below Count - 1, so the last row is never
            // written. Example: three rows give RNo 1 and 2, and the third is skipped.
            int i = 0;
            foreach (RetailStockTransferBodyData data in _bodyDataSource)
            {
                if (i < _bodyDataSource.Count - 1)
                {
                    i++;

                    // The row's RNo is updated in place, so after a save the grid rows carry the
                    // numbers written to XML.
                    data.RNo = i;
                    // DueDate is given a DateTime value, so LINQ to XML writes it in XML date-time
                    // form rather than the yyyy-MM-dd text used by Date1 to Date3.
                    XElement bodyDataXEle = new XElement("ProductsData",
                                                                new XAttribute("MenuItemId", _menuItemId),
                                                                new XAttribute("TransId", _transId),
                                                                new XAttribute("RNo", i),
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
                                                                new XAttribute("DiscRate", 0),
                                                                new XAttribute("Disc", 0),
                                                                new XAttribute("AddlDiscRate", 0),
                                                                new XAttribute("AddlDisc", 0),
                                                                new XAttribute("GrossMinusDisc", data.Gross),
                                                                new XAttribute("AssVal", data.Gross),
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
                                                                new XAttribute("Net", data.Gross),
                                                                new XAttribute("ExecutiveId", data.Executive.Id),
                                                                new XAttribute("DepartmentId", 0),
                                                                new XAttribute("DivisionId", 0),
                                                                new XAttribute("ProjectId", 0),
                                                                new XAttribute("ProfitCentreId", 0),
                                                                new XAttribute("CostCentreId", 0),
                                                                new XAttribute("BinId", _headerData.StorageBin.Id),
                                                                new XAttribute("WarehouseId", 0),
                                                                new XAttribute("AreaId", data.Brand.Id),
                                                                new XAttribute("BeatId", data.Category.Id),
                                                                new XAttribute("RouteId", data.SubCategory.Id),
                                                                new XAttribute("LocationId",_headerData.Location.Id),
                                                                new XAttribute("AgentId", 0),
                                                                new XAttribute("TransporterId", 0),
                                                                new XAttribute("LineInfo", data.LineInfo),
                                                                new XAttribute("SizeId", data.Size.Id),
                                                                new XAttribute("ColorId", data.Color.Id),
                                                                new XAttribute("DueDate", DateTime.Now),
                                                                new XAttribute("Narration1", data.Narration1),
                                                                new XAttribute("Narration2", data.PartNo2),
                                                                new XAttribute("Narration3", data.ConsignmentNo),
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
                                                                new XAttribute("MarginRate",0),
                                                                new XAttribute("SDiscRate",0),
                                                                new XAttribute("RackId",0),
                                                                new XAttribute("StyleNo",string.Empty),
                                                                new XAttribute("UPLUG", 0)
                                                            );

                    bodyXEle.Add(bodyDataXEle);
                }
            }
            return bodyXEle;
        }

        /// <summary>
        /// Writes two StockLedger records per non-blank row with the same row number: one for the
        /// source branch, location and bin, one for the destination. Quantities are QtyInBase, so a
        /// row of 2 boxes with CF 12 moves 24 base units.
        /// </summary>
        public XElement GetStockLedgerDataXElementRowWise()
        {
            VoucherDataHelper vdh = new VoucherDataHelper();

            XElement stockLedgerXEle = new XElement("StockLedger");
            int i = 0;
            foreach (RetailStockTransferBodyData data in _bodyDataSource)
            {
                if (i < _bodyDataSource.Count - 1)
                {
                    i++;
                    // On the source record, QtyInBase and Gross go in the second pair of amount
                    // arguments, with zeros in the first pair.
                    XElement stockLedgerDataXEleForFrom = vdh.GetStockLedgerDataXElement(_menuItemId, _transId, i, _headerData.DateAsString, _headerData.Branch.Id, _headerData.Location.Id, data.Product.Id, 0, 0, data.QtyInBase, data.Gross, data.Size.Id, data.Color.Id, _headerData.StorageBin.Id,0,data.LineInfo,0);
                    // On the destination record the amounts go in the first pair and the zeros in
                    // the second, so the pair mirrors the source record.
                    XElement stockLedgerDataXEleForTo = vdh.GetStockLedgerDataXElement(_menuItemId, _transId, i, _headerData.DateAsString, _headerData.ToBranch.Id, _headerData.ToLocation.Id, data.Product.Id, data.QtyInBase, data.Gross, 0, 0, data.Size.Id, data.Color.Id, _headerData.ToStorageBin.Id,0,data.LineInfo,0);
                    stockLedgerXEle.Add(stockLedgerDataXEleForFrom, stockLedgerDataXEleForTo);
                }

            }

            return stockLedgerXEle;
        }

        /// <summary>
        /// Writes mirrored StockValuation records per non-blank row, keyed by bin only. The
        /// converted amount is Gross times the header's ExchangeRate: gross 200 at rate 1.5 gives
        /// 300.
        /// </summary>
        public XElement GetStockValuationDataXElementRowWise()
        {
            VoucherDataHelper vdh = new VoucherDataHelper();

            XElement stockValutionXEle = new XElement("StockValuation");
            int i = 0;
            foreach (RetailStockTransferBodyData data in _bodyDataSource)
            {
                if (i < _bodyDataSource.Count - 1)
                {
                    i++;
                    // On the source record the quantity and both amounts sit in the later argument
                    // slots, after three zeros. The destination record below uses the earlier
                    // slots.
                    XElement stockValuationDataXEleForFrom = vdh.GetStockValuationDataXElement(_menuItemId, _transId, i, _headerData.DateAsString, _headerData.StorageBin.Id, data.Product.Id, 0, 0, 0, data.QtyInBase, data.Gross, data.Gross * _headerData.ExchangeRate, _headerData.Currency.Id, _headerData.ExchangeRate,0);
                    XElement stockValuationDataXEleForTo = vdh.GetStockValuationDataXElement(_menuItemId, _transId, i, _headerData.DateAsString, _headerData.ToStorageBin.Id, data.Product.Id, data.QtyInBase, data.Gross, data.Gross * _headerData.ExchangeRate, 0, 0, 0, _headerData.Currency.Id, _headerData.ExchangeRate,0);
                    stockValutionXEle.Add(stockValuationDataXEleForFrom, stockValuationDataXEleForTo);
                }

            }
            return stockValutionXEle;
        }

        /// <summary>
        /// Writes the three attachment paths relative to the application base directory. When all
        /// three paths are empty it returns an empty VoucherDocuments element with no data child.
        /// </summary>
        public XElement GetDocumentAttachmentsDataXElement()
        {
            XElement XEle = new XElement("VoucherDocuments");
            if (!string.IsNullOrEmpty(_documentAttachmentsData.DocumentPath1) || !string.IsNullOrEmpty(_documentAttachmentsData.DocumentPath2) || !string.IsNullOrEmpty(_documentAttachmentsData.DocumentPath3))
            {
                // Each stored path is cut by the length of this directory string without comparing
                // text. A non-empty path must therefore start with the base directory, or at least
                // be that long, or Remove throws.
                string strDestinationPath = AppDomain.CurrentDomain.BaseDirectory;

                #region Convert Document Path ...

                string _documentPath1 = string.Empty;
                if (!string.IsNullOrEmpty(_documentAttachmentsData.DocumentPath1))
                {
                    // Example: base directory plus Documents\a.pdf becomes Documents\a.pdf.
                    // DocumentAttachmentFillingProcess puts the same base directory back in front
                    // when the voucher is loaded.
                    _documentPath1 = _documentAttachmentsData.DocumentPath1.Remove(0, strDestinationPath.Length);
                }

                string _documentPath2 = string.Empty;
                if (!string.IsNullOrEmpty(_documentAttachmentsData.DocumentPath2))
                {
                    _documentPath2 = _documentAttachmentsData.DocumentPath2.Remove(0, strDestinationPath.Length);
                }

                string _documentPath3 = string.Empty;
                if (!string.IsNullOrEmpty(_documentAttachmentsData.DocumentPath3))
                {
                    _documentPath3 = _documentAttachmentsData.DocumentPath3.Remove(0, strDestinationPath.Length);
                }

                #endregion

                // The three photo attributes are always written as empty strings. Only the paths
                // are saved.
                XElement headerDataXEle = new XElement("VoucherDocumentsData",
                                                                                new XAttribute("MenuItemId", _menuItemId),
                                                                                new XAttribute("TransId", _transId),
                                                                                new XAttribute("DocumentPath1", _documentPath1),
                                                                                new XAttribute("DocumentPhoto1", ""),
                                                                                new XAttribute("DocumentPath2", _documentPath2),
                                                                                new XAttribute("DocumentPhoto2", ""),
                                                                                new XAttribute("DocumentPath3", _documentPath3),
                                                                                new XAttribute("DocumentPhoto3", "")
                                                                                            );

                XEle.Add(headerDataXEle);
            }
            return XEle;
        }

        /// <summary>
        /// Writes two ProductsBarcodeData records for each row that has a barcode in LineInfo and
        /// whose product is barcode-disabled, UPLUG or serial-number. j numbers these records, and
        /// RefRowNo carries i so that each record points back to the row's RNo in ProductsData.
        /// </summary>
        public XElement GetProductsBarcodesDataXElementRowWise()
        {
            VoucherDataHelper vdh = new VoucherDataHelper();

            XElement bodyXEle = new XElement("ProductsBarcode");
            // i counts every row visited, and j counts only the rows that produce barcode records.
            // Example: [plain product, barcode row, blank] gives the barcode row i = 2 and j = 1.
            int i = 0, j = 0;

            foreach (RetailStockTransferBodyData data in _bodyDataSource)
            {
                // i starts at 0 and rises once per row, so this test passes for every row. The
                // trailing row is visited too and is dropped only by the LineInfo check below.
                if (i < _bodyDataSource.Count)
                {
                    i++;
                    // The product's barcode type is read from its base-unit master, not from the
                    // row's own IsSerialNoProduct used in the negative-stock check.
                    MstBaseUnitData baseUnitData = new MasterPropertiesHelper().GetMstBaseUnitDataByGivenId(data.Product.Id);
                    if (!string.IsNullOrEmpty(data.LineInfo) && (baseUnitData.IsSerialNoProduct.Equals(Convert.ToInt32(BarcodeTypeId.BarcodeDisabled)) || baseUnitData.IsSerialNoProduct.Equals(Convert.ToInt32(BarcodeTypeId.UPLUG)) || baseUnitData.IsSerialNoProduct.Equals(Convert.ToInt32(BarcodeTypeId.SerialNo))))
                    {
                        j++;
                        // The first record of the pair passes 1 in the BatchId slot, and the
                        // second record below passes 0. Both carry the same rNo j and refRowNo i.
                        XElement XEle = GetProductsBarcodeDataXElementRowWiseForRetailStockTransFer(_menuItemId, _transId, j, data.LineInfo, data.Product.Id, 1, data.Color.Id, data.Size.Id, data.Brand.Id, data.Category.Id, data.SubCategory.Id, data.Type.Id, data.SubType.Id, data.Style.Id, data.Varient.Id, data.Qty, data.Rate, i, data.SalesRate, 0, data.StyleNo, data.DiscRate,data.PartNo2,data.MRP);
                        bodyXEle.Add(XEle);
                        //The below lines are addded when initially go to in details tab then store 0 value in DB using these lines.
                        XElement XEle2 = GetProductsBarcodeDataXElementRowWiseForRetailStockTransFer(_menuItemId, _transId, j, data.LineInfo, data.Product.Id, 0, data.Color.Id, data.Size.Id, data.Brand.Id, data.Category.Id, data.SubCategory.Id, data.Type.Id, data.SubType.Id, data.Style.Id, data.Varient.Id, data.Qty, data.Rate, i, data.SalesRate, 0, data.StyleNo, data.DiscRate,data.PartNo2,data.MRP);
                        bodyXEle.Add(XEle2);
                    }

                }

            }
            return bodyXEle;
        }

        /// <summary>
        /// Entry point for loading a saved voucher. It passes the arguments unchanged to
        /// FillingValuesForServer.
        /// </summary>
        public void FillValuesOfTheTransactionForTheEditedVoucherNo(XElement editedDataXEle, bool requiredClear, bool editMode)
        {
            FillingValuesForServer(editedDataXEle, requiredClear, editMode);
        }

        /// <summary>
        /// Walks the grandchildren of the given root and dispatches each known section by name.
        /// Header sections are reloaded only when requiredClear is true. Products is always
        /// reloaded, with requiredClear deciding whether existing rows are kept, and the summary is
        /// recalculated afterwards. Attachments are always replaced. BodyFillingValues computes
        /// GrossInCC from the header's current ExchangeRate, so a Header section that comes after
        /// Products in the input arrives too late for those rows.
        /// </summary>
        public void FillingValuesForServer(XElement editedDataXEle, bool requiredClear, bool editMode)
        {
            // Two levels are walked, so the sections must sit two levels below the element passed
            // in, not directly under it.
            foreach (XElement XEle in editedDataXEle.Elements())
            {
                foreach (XElement XEle2 in XEle.Elements())
                {
                    if (XEle2.Name.ToString().Equals("Header"))
                    {
                        // With requiredClear false the current header is kept, and only the rows
                        // and attachments come from the XML.
                        if (requiredClear)
                        {
                            HeaderFillingValues(XEle2, editMode);
                        }
                    }
                    else if (XEle2.Name.ToString().Equals("ToLocationHeader"))
                    {
                        if (requiredClear)
                        {
                            HeaderFillingValuesForToLocation(XEle2, editMode);
                        }
                    }
                    else if (XEle2.Name.ToString().Equals("Products"))
                    {
                        // The footer is recalculated straight after the rows change, because
                        // UpdateFooterData is not triggered by the collection itself.
                        BodyFillingValues(XEle2, requiredClear);
                        UpdateFooterData();
                    }
                    else if (XEle2.Name.ToString().Equals("VoucherDocuments"))
                    {
                        // Clearing first ensures that a path missing from the incoming data does
                        // not keep a value from the previous voucher.
                        DocumentAttachmentClearProcess();
                        DocumentAttachmentFillingProcess(XEle2);
                    }
                }
            }
        }

        /// <summary>
        /// Empties all twelve path fields, which makes GetDocumentAttachmentsDataXElement write an
        /// empty section on the next save. ClearingTextFields also calls it.
        /// </summary>
        private void DocumentAttachmentClearProcess()
        {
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
        /// Turns the relative paths written by GetDocumentAttachmentsDataXElement back into full
        /// paths. DocumentPath holds the full path, and DocPath holds the path with its first ten
        /// characters removed when it contains Documents\. Example: Documents\a.pdf gives DocPath
        /// a.pdf and DocumentPath base + Documents\a.pdf.
        /// </summary>
        private void DocumentAttachmentFillingProcess(XElement XEle)
        {
            foreach (XElement XEle2 in XEle.Elements())
            {
                // The base directory is created if it is missing. This runs once for every data
                // element, before any path is rebuilt.
                string defaultPath = AppDomain.CurrentDomain.BaseDirectory;
                DirectoryInfo docsDirInfo = new DirectoryInfo(defaultPath);
                if (!docsDirInfo.Exists)
                    docsDirInfo.Create();
                // All three DocumentPath attributes must be present. .Value on a missing attribute
                // throws, and only an empty value is skipped.
                if (!string.IsNullOrEmpty(XEle2.Attribute("DocumentPath1").Value))
                {
                    _documentAttachmentsData.DocPath1 = XEle2.Attribute("DocumentPath1").Value;
                    // Contains looks anywhere in the string, but Remove always cuts the first ten
                    // characters, the length of Documents\. A path that does not start with that
                    // folder loses other text.
                    if (_documentAttachmentsData.DocPath1.Contains("Documents\\"))
                        _documentAttachmentsData.DocPath1 = _documentAttachmentsData.DocPath1.Remove(0, 10);

                    // The full path is built from the attribute value, not from the shortened
                    // DocPath.
                    _documentAttachmentsData.DocumentPath1 = defaultPath + XEle2.Attribute("DocumentPath1").Value;
                }

                if (!string.IsNullOrEmpty(XEle2.Attribute("DocumentPath2").Value))
                {
                    _documentAttachmentsData.DocPath2 = XEle2.Attribute("DocumentPath2").Value;
                    if (_documentAttachmentsData.DocPath2.Contains("Documents\\"))
                        _documentAttachmentsData.DocPath2 = _documentAttachmentsData.DocPath2.Remove(0, 10);

                    _documentAttachmentsData.DocumentPath2 = defaultPath + XEle2.Attribute("DocumentPath2").Value;
                }

                if (!string.IsNullOrEmpty(XEle2.Attribute("DocumentPath3").Value))
                {
                    _documentAttachmentsData.DocPath3 = XEle2.Attribute("DocumentPath3").Value;
                    if (_documentAttachmentsData.DocPath3.Contains("Documents\\"))
                        _documentAttachmentsData.DocPath3 = _documentAttachmentsData.DocPath3.Remove(0, 10);

                    _documentAttachmentsData.DocumentPath3 = defaultPath + XEle2.Attribute("DocumentPath3").Value;
                }

            }
        }

        /// <summary>
        /// Loads the source-side header from each HeaderData child. Optional masters are set only
        /// when their attribute exists. Currency, ExchangeRateType, ExchangeRate, RefBillNo,
        /// RefBillDate and Remarks are read directly, so those attributes must be present. Several
        /// lookups search lists such as LocationList and StorageBinList, which this class starts
        /// empty.
        /// </summary>
        private void HeaderFillingValues(XElement headerXEle, bool editMode)
        {
            foreach (XElement headerDataXEle in headerXEle.Elements())
            {
                // In edit mode the saved TransId and date are kept, so the next save updates that
                // voucher. Otherwise TransId 0 and today's date turn the loaded data into a new
                // voucher.
                if (editMode)
                {
                    _transId = Convert.ToInt64(headerDataXEle.Attribute("TransId").Value);
                    _headerData.Date = Convert.ToDateTime(headerDataXEle.Attribute("Date").Value);
                }
                else
                {
                    _transId = 0;
                    _headerData.Date = DateTime.Now;
                }

                if (headerDataXEle.Attribute("BranchId") != null)
                {
                    // The branch is fetched from the master data by Id and then checked against
                    // BranchList, which this class leaves as an empty list.
                    _headerData.Branch = lh.ValidateWithGivenIdAndList(lh.GetMasterDataFromDataBaseUsingMstId(headerDataXEle.Attribute("BranchId").Value), BranchList);
                }

                if (headerDataXEle.Attribute("LocationId") != null)
                {
                    _headerData.Location = lh.GetCommonMstDataByGivenList(headerDataXEle.Attribute("LocationId").Value, LocationList);
                }
                if (headerDataXEle.Attribute("BinId") != null)
                {
                    _headerData.StorageBin = lh.GetCommonMstDataByGivenList(headerDataXEle.Attribute("BinId").Value, StorageBinList);
                    // EditBinId remembers the bin the voucher was saved with. The negative-stock
                    // check and the scan methods add back PendingRaisedQty only while the header
                    // still uses this bin. A missing StorageBin here would throw on .Id.
                    _headerData.EditBinId = _headerData.StorageBin.Id;
                }
                if (headerDataXEle.Attribute("TransactedUser")!=null)
                {
                    _headerData.TransactedUser = headerDataXEle.Attribute("TransactedUser").Value;
                }

                if (headerDataXEle.Attribute("PriceListId")!=null)
                {
                    _headerData.PriceList = lh.GetCommonMstDataByGivenList(headerDataXEle.Attribute("PriceListId").Value, PriceListList);
                }

                if (headerDataXEle.Attribute("VoucherTypeId")!=null)
                {
                    _headerData.VoucherType = lh.GetCommonMstDataByGivenList(headerDataXEle.Attribute("VoucherTypeId").Value, VoucherTypeList);
                }
                // Currency and exchange-rate type are fetched by Id without a list check. These
                // attributes have no null guard.
                _headerData.Currency = lh.GetCommonMstData(headerDataXEle.Attribute("CurrencyId").Value);
                _headerData.ExchangeRateType = lh.GetCommonMstData(headerDataXEle.Attribute("ExchangeRateTypeId").Value);
                _headerData.ExchangeRate = Convert.ToDecimal(headerDataXEle.Attribute("ExchangeRate").Value);
                if (headerDataXEle.Attribute("ExecutiveId")!=null)
                {
                    _headerData.Executive = lh.GetCommonMstDataByGivenList(headerDataXEle.Attribute("ExecutiveId").Value, ExecutiveList);
                }
                if (headerDataXEle.Attribute("CostCentreId")!=null)
                    _headerData.CostCentre = lh.GetCommonMstData(headerDataXEle.Attribute("CostCentreId").Value);
                // RefBillNo and Remarks must be present. GetHeaderDataXElement always writes them,
                // even when empty.
                _headerData.RefBillNo = headerDataXEle.Attribute("RefBillNo").Value;
                _headerData.RefBillDate = Convert.ToDateTime(headerDataXEle.Attribute("RefBillDate").Value);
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
                if (headerDataXEle.Attribute("Driver") != null)
                {
                    _headerData.Driver = headerDataXEle.Attribute("Driver").Value;
                }
                _headerData.Remarks = headerDataXEle.Attribute("Remarks").Value;
            }
        }

        /// <summary>
        /// Loads the destination branch, location and bin from each ToLocationHeaderData child. The
        /// lookups go through ToBranchList, ToLocationList and ToStorageBinList.
        /// </summary>
        private void HeaderFillingValuesForToLocation(XElement headerXEle, bool editMode)
        {
            foreach (XElement headerDataXEle in headerXEle.Elements())
            {
                // _transId is set again here by the same editMode rule as HeaderFillingValues, so
                // the two sections agree whichever comes last.
                if (editMode)
                {
                    _transId = Convert.ToInt64(headerDataXEle.Attribute("TransId").Value);
                }
                else
                {
                    _transId = 0;
                }

                if (headerDataXEle.Attribute("ToBranchId")!=null)
                {
                    _headerData.ToBranch = lh.ValidateWithGivenIdAndList(lh.GetMasterDataFromDataBaseUsingMstId(headerDataXEle.Attribute("ToBranchId").Value), ToBranchList);
                }

                if (headerDataXEle.Attribute("ToLocationId")!=null)
                {
                    _headerData.ToLocation = lh.GetCommonMstDataByGivenList(headerDataXEle.Attribute("ToLocationId").Value, ToLocationList);
                }
                if (headerDataXEle.Attribute("ToBinId") != null)
                {
                    _headerData.ToStorageBin = lh.GetCommonMstDataByGivenList(headerDataXEle.Attribute("ToBinId").Value, ToStorageBinList);
                }
            }
        }

        /// <summary>
        /// Rebuilds grid rows from ProductsData children. With clearingRequired the grid is
        /// emptied. Otherwise only the trailing blank row is removed, and the loaded rows are
        /// appended after the existing filled rows. Either way a fresh blank row is added at the
        /// end. Each loaded row's PendingRaisedQty records the quantity already saved, which the
        /// balance checks later add back.
        /// </summary>
        private void BodyFillingValues(XElement productsXEle, bool clearingRequired)
        {
            if (clearingRequired)
            {
                _bodyDataSource.Clear();
            }
            else
            {
                // Assumes at least one row exists. On an empty grid, RemoveAt(-1) throws.
                _bodyDataSource.RemoveAt(_bodyDataSource.Count - 1);
            }
            foreach (XElement XEle in productsXEle.Elements())
            {
                if (XEle.Name.ToString().Equals("ProductsData"))
                {
                    RetailStockTransferBodyData data = new RetailStockTransferBodyData(this);

                    #region Setting Product Name...

                    // ProductId is required. The product group name is then read from the
                    // product's parent master.
                    data.Product = lh.GetMasterDataFromDataBaseUsingMstId(XEle.Attribute("ProductId").Value);
                    data.ProductGroup = lh.GetProductMstItemMstDataById(data.Product.ParentId).BaseData.Name;

                    #endregion

                    #region setting Size And Color..

                    // Brand, category and subcategory come back from AreaId, BeatId and RouteId,
                    // where GetProductsDataXElementRowWise stored them.
                    if (XEle.Attribute("AreaId") != null) data.Brand = lh.GetCommonMstData(XEle.Attribute("AreaId").Value);
                    if (XEle.Attribute("BeatId") != null) data.Category = lh.GetCommonMstData(XEle.Attribute("BeatId").Value);
                    if (XEle.Attribute("RouteId") != null) data.SubCategory = lh.GetCommonMstData(XEle.Attribute("RouteId").Value);
                    data.Color = lh.GetCommonMstData(XEle.Attribute("ColorId").Value);
                        
                    #region Setting ConsignmentNo and PartNo2
                    //this is Material No
                    if (XEle.Attribute("Narration3") != null)
                    {
                        data.ConsignmentNo = Convert.ToString(XEle.Attribute("Narration3").Value);
                    }
                    //this is Batch No
                    if (XEle.Attribute("Narration2") != null)
                    {
                        data.PartNo2 = Convert.ToString(XEle.Attribute("Narration2").Value);
                    }
                    #endregion

                    data.Size = lh.GetCommonMstData(XEle.Attribute("SizeId").Value);
                    #endregion

                    #region Setting Unit and Qty...

                    data.Unit = lh.GetCommonMstData(XEle.Attribute("UnitId").Value);
                    data.CF = Convert.ToDecimal(XEle.Attribute("CF").Value);
                    data.Qty = Convert.ToDecimal(XEle.Attribute("Qty").Value);
                    data.RNo = Convert.ToInt32(XEle.Attribute("RNo").Value);
                    // Base quantity is Qty times CF. Example: Qty 2 at CF 12 gives 24, the same
                    // QtyInBase the ledger and valuation builders write.
                    data.QtyInBase = data.Qty * data.CF;

                    #endregion

                    #region Setting Rate and Gross...

                    data.Rate = Convert.ToDecimal(XEle.Attribute("Rate").Value);
                    if (XEle.Attribute("MRP") != null)
                    {
                        data.MRP = Convert.ToDecimal(XEle.Attribute("MRP").Value);
                    }
                    data.Gross = Convert.ToDecimal(XEle.Attribute("Gross").Value);
                    // Uses the header's exchange rate as it stands at this point. Example: Gross
                    // 200 at 1.5 gives GrossInCC 300.
                    data.GrossInCC = data.Gross * _headerData.ExchangeRate;
                    data.Executive = lh.GetCommonMstData(XEle.Attribute("ExecutiveId").Value);
                    data.LineInfo = XEle.Attribute("LineInfo").Value;

                    #endregion

                    if (XEle.Attribute("Narration1") != null)
                        data.Narration1 = XEle.Attribute("Narration1").Value;


                    #region For Barcode Products
                    // Nested elements hold barcode details. Only the first grandchild is read,
                    // because of the break below, and its values override colour, size, brand,
                    // category, part and rate taken from the row attributes.
                    if (XEle.HasElements)
                    {
                        foreach (XElement subInvYEle in XEle.Elements().Elements())
                        {
                            if (subInvYEle.Attribute("ColorId") != null) data.Color = lh.GetCommonMstData(subInvYEle.Attribute("ColorId").Value);
                            if (subInvYEle.Attribute("SizeId") != null) data.Size = lh.GetCommonMstData(subInvYEle.Attribute("SizeId").Value);
                            if (subInvYEle.Attribute("BrandId") != null) data.Brand = lh.GetCommonMstData(subInvYEle.Attribute("BrandId").Value);
                            if (subInvYEle.Attribute("CategoryId") != null) data.Category = lh.GetCommonMstData(subInvYEle.Attribute("CategoryId").Value);
                            if (subInvYEle.Attribute("SubCategoryId") != null) data.SubCategory = lh.GetCommonMstData(subInvYEle.Attribute("SubCategoryId").Value);
                            if (subInvYEle.Attribute("ConsignmentNo") != null) data.ConsignmentNo = subInvYEle.Attribute("ConsignmentNo").Value;
                            if (subInvYEle.Attribute("PartNo2") != null) data.PartNo2 = subInvYEle.Attribute("PartNo2").Value;
                            if (subInvYEle.Attribute("Rate") != null)
                            {
                                data.Rate = Convert.ToDecimal(subInvYEle.Attribute("Rate").Value);
                            }
                            if (subInvYEle.Attribute("SalesRate") != null)
                            { 
                                data.SalesRate = Convert.ToDecimal(subInvYEle.Attribute("SalesRate").Value);
                            }
                            if (subInvYEle.Attribute("RatioWithVAT") != null)
                            {
                                data.RatioWithVAT = Convert.ToDecimal(subInvYEle.Attribute("RatioWithVAT").Value);
                            }
                            if (subInvYEle.Attribute("RatioWithoutVAT") != null)
                            {
                                data.RatioWithoutVAT = Convert.ToDecimal(subInvYEle.Attribute("RatioWithoutVAT").Value);
                            }
                            if (subInvYEle.Attribute("CurrencyId") != null) data.Currency = lh.GetMasterDataFromDataBaseUsingMstId(subInvYEle.Attribute("CurrencyId").Value);
                            if (subInvYEle.Attribute("ExchangeRate") != null)
                            {
                                data.ExchangeRate = Convert.ToDecimal(subInvYEle.Attribute("ExchangeRate").Value);
                            }
                            if (subInvYEle.Attribute("ExpiryDate") != null) data.ExpiryDate = Convert.ToDateTime(subInvYEle.Attribute("ExpiryDate").Value);
                            // Stops after the first grandchild, so any further barcode entries
                            // under the same row are not read.
                            break;
                        }
                    }
                    #endregion


                    // The loaded quantity becomes the pending quantity. Scans in edit mode and the
                    // negative-stock check add it back when the voucher is saved to the same bin.
                    data.PendingRaisedQty = data.Qty;

                    _bodyDataSource.Add(data);
                }
            }
            // Puts back the trailing blank row that the builders skip and that the validation
            // expects.
            AddNewRowToTheDataGridWithHeaderMstValues();
        }

        /// <summary>
        /// Appends the blank entry row with the header's Executive object assigned, so a row typed
        /// into it starts with the header executive. Every path that changes the grid ends here, to
        /// keep the blank row last.
        /// </summary>
        private void AddNewRowToTheDataGridWithHeaderMstValues()
        {
            RetailStockTransferBodyData bodyData = new RetailStockTransferBodyData(this);
            bodyData.Executive = _headerData.Executive;
            _bodyDataSource.Add(bodyData);
        }


        /// <summary>
        /// Appends a blank row carrying the header's Executive, like
        /// AddNewRowToTheDataGridWithHeaderMstValues. _headerData.Executive must be non-null,
        /// because its Name is read.
        /// </summary>
        public void DependencyDataBindingProcess()
        {
            RetailStockTransferBodyData tempBodyData = new RetailStockTransferBodyData(this);
            CommonMstData tempCmnMD = _headerData.Executive;
            tempBodyData.Executive = tempCmnMD;
            tempBodyData.Executive.Name = tempCmnMD.Name;
            _bodyDataSource.Add(tempBodyData);
        }

        /// <summary>
        /// Resets the grid to a single blank row that keeps the header executive. The summary is
        /// not recalculated here.
        /// </summary>
        public void ClearingProductsBodyValues()
        {
            _bodyDataSource.Clear();
            AddNewRowToTheDataGridWithHeaderMstValues();
        }


        /// <summary>
        /// Recalculates all three totals over every row in the grid each time it is called, so it
        /// must run after any change to Qty, Gross or GrossInCC to keep the footer current.
        /// </summary>
        public void UpdateFooterData()
        {
            _summaryData.Qty = _bodyDataSource.Sum(x => x.Qty);
            _summaryData.Gross = _bodyDataSource.Sum(x => x.Gross);
            _summaryData.GrossInCC = _bodyDataSource.Sum(x => x.GrossInCC);
        }


        /// <summary>
        /// Resets the free-text header fields to empty strings rather than null.
        /// GetHeaderDataXElement passes them to XAttribute, which rejects null. Attachments are
        /// cleared too, and the voucher series, number and Import flag go back to empty and 0.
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
            _headerData.Import = 0;
        }


        /// <summary>
        /// Returns the quantity leaving the source for each product, as a negative total. Example:
        /// rows of product 7 with qty 3 and 2 give {7: -5}. Rows with no product, Id 0 or qty 0 are
        /// skipped, so the trailing blank row adds nothing without any position check.
        /// </summary>
        public Dictionary<long, decimal> GetProductQtyDictionary()
        {
            Dictionary<long, decimal> d = new Dictionary<long, decimal>();
            foreach (RetailStockTransferBodyData bodyData in _bodyDataSource)
            {
                if (bodyData.Product != null && bodyData.Product.Id > 0 && bodyData.Qty != 0)
                {
                    if (!d.Keys.Contains(bodyData.Product.Id))
                    {
                        // The first row of a product adds its key. Later rows subtract, so the
                        // value keeps going more negative.
                        d.Add(bodyData.Product.Id, -bodyData.Qty);
                    }
                    else
                    {
                        d[bodyData.Product.Id] = d[bodyData.Product.Id] - bodyData.Qty;
                    }
                }
            }
            return d;
        }


        /// <summary>
        /// Same totals as GetProductQtyDictionary but positive, giving the quantity arriving at the
        /// destination. Example: qty 3 and 2 of product 7 give {7: 5}.
        /// </summary>
        public Dictionary<long, decimal> GetToBranchProductQtyDictionary()
        {
            Dictionary<long, decimal> d = new Dictionary<long, decimal>();
            foreach (RetailStockTransferBodyData bodyData in _bodyDataSource)
            {
                if (bodyData.Product != null && bodyData.Product.Id > 0 && bodyData.Qty != 0)
                {
                    if (!d.Keys.Contains(bodyData.Product.Id))
                    {
                        d.Add(bodyData.Product.Id, bodyData.Qty);
                    }
                    else
                    {
                        d[bodyData.Product.Id] = d[bodyData.Product.Id] + bodyData.Qty;
                    }
                }
            }
            return d;
        }


        /// <summary>
        /// Import variant of GetHeaderDataXElement. The date, voucher type, executive, reference
        /// bill, remarks and transport fields come from the given row. Branch, location, price
        /// list, currency, exchange data and bin still come from the screen header, and
        /// CostCentreId is fixed at 0. The row's string fields must be non-null, because XAttribute
        /// rejects null.
        /// </summary>
        public XElement GetHeaderDataXElementForImortSave(RetailStockTransferBodyData data)
        {
            XElement XEle = new XElement("Header");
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
                                                        new XAttribute("BRSStatus", ""),//when ever go for bank reconcillation then we've update the value
                                                        new XAttribute("BRSClearDate", LoginUserSession._defaultDate)
                                                        );

            XEle.Add(headerDataXEle);
            return XEle;
        }

        /// <summary>
        /// Import variant of the products builder. Every row in filterList is written, with no
        /// blank row skipped, and RNo runs 1..n in list order. Unlike the screen version,
        /// GrossMinusDisc, AssVal, Net, BinId, LocationId and the brand fields are 0, and
        /// Narration2 and Narration3 are empty.
        /// </summary>
        public XElement GetProductsDataXElementRowWiseForImportSave(List<RetailStockTransferBodyData> filterList)
        {
            XElement bodyXEle = new XElement("Products");
            int i = 0;
            foreach (RetailStockTransferBodyData data in filterList)
            {
                i++;
                // RNo is written back to each row in place, so the ledger and valuation builders
                // give the same positions when they are called with the same list.
                data.RNo = i;
                XElement bodyDataXEle = new XElement("ProductsData",
                                                            new XAttribute("MenuItemId", _menuItemId),
                                                            new XAttribute("TransId", _transId),
                                                            new XAttribute("RNo", i),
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
                                                            new XAttribute("DiscRate", 0),
                                                            new XAttribute("Disc", 0),
                                                            new XAttribute("AddlDiscRate", 0),
                                                            new XAttribute("AddlDisc", 0),
                                                            new XAttribute("GrossMinusDisc", 0),
                                                            new XAttribute("AssVal", 0),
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
                                                            new XAttribute("ExecutiveId", data.Executive.Id),
                                                            new XAttribute("DepartmentId", 0),
                                                            new XAttribute("DivisionId", 0),
                                                            new XAttribute("ProjectId", 0),
                                                            new XAttribute("ProfitCentreId", 0),
                                                            new XAttribute("CostCentreId", 0),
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
                                                            new XAttribute("Narration4", string.Empty),
                                                            new XAttribute("Narration5", string.Empty),
                                                            new XAttribute("Date1", DateTime.Now.ToString("yyyy-MM-dd")),
                                                            new XAttribute("Date2", DateTime.Now.ToString("yyyy-MM-dd")),
                                                            new XAttribute("Date3", DateTime.Now.ToString("yyyy-MM-dd")),
                                                            new XAttribute("CustomsDutyRate",0M),
                                                            new XAttribute("CustomsDuty",0M),
                                                            new XAttribute("AddlDutyRate",0M),
                                                            new XAttribute("AddlDuty",0M),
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

                bodyXEle.Add(bodyDataXEle);
            }
            return bodyXEle;
        }

        /// <summary>
        /// Import variant of the ledger builder. Each row in filterList gets a mirrored
        /// source/destination pair under the same row number, dated from the row rather than the
        /// header, using the header's branches, locations and bins.
        /// </summary>
        public XElement GetStockLedgerDataXElementRowWiseForImportSave(List<RetailStockTransferBodyData> filterList)
        {
            VoucherDataHelper vdh = new VoucherDataHelper();

            XElement stockLedgerXEle = new XElement("StockLedger");
            int i = 0;
            foreach (RetailStockTransferBodyData data in filterList)
            {
                i++;
                XElement stockLedgerDataXEleForFrom = vdh.GetStockLedgerDataXElement(_menuItemId, _transId, i, data.DateAsString, _headerData.Branch.Id, _headerData.Location.Id, data.Product.Id, 0, 0, data.QtyInBase, data.Gross, data.Size.Id, data.Color.Id, _headerData.StorageBin.Id,0,data.LineInfo,0);
                XElement stockLedgerDataXEleForTo = vdh.GetStockLedgerDataXElement(_menuItemId, _transId, i, data.DateAsString, _headerData.ToBranch.Id, _headerData.ToLocation.Id, data.Product.Id, data.QtyInBase, data.Gross, 0, 0, data.Size.Id, data.Color.Id, _headerData.ToStorageBin.Id,0,data.LineInfo,0);
                stockLedgerXEle.Add(stockLedgerDataXEleForFrom, stockLedgerDataXEleForTo);
            }

            return stockLedgerXEle;
        }

        /// <summary>
        /// Import variant of the valuation builder. It writes a mirrored pair per row, using the
        /// row's date and the header's bins, currency and exchange rate; gross 200 at 1.5 gives 300
        /// in the converted slot.
        /// </summary>
        public XElement GetStockValuationDataXElementRowWiseForImportSave(List<RetailStockTransferBodyData> filterList)
        {
            VoucherDataHelper vdh = new VoucherDataHelper();

            XElement stockValutionXEle = new XElement("StockValuation");
            int i = 0;
            foreach (RetailStockTransferBodyData data in filterList)
            {
                i++;
                XElement stockValuationDataXEleForFrom = vdh.GetStockValuationDataXElement(_menuItemId, _transId, i, data.DateAsString, _headerData.StorageBin.Id, data.Product.Id, 0, 0, 0, data.QtyInBase, data.Gross, data.Gross * _headerData.ExchangeRate, _headerData.Currency.Id, _headerData.ExchangeRate,0);
                XElement stockValuationDataXEleForTo = vdh.GetStockValuationDataXElement(_menuItemId, _transId, i, data.DateAsString, _headerData.ToStorageBin.Id, data.Product.Id, data.QtyInBase, data.Gross, data.Gross * _headerData.ExchangeRate, 0, 0, 0, _headerData.Currency.Id, _headerData.ExchangeRate,0);
                stockValutionXEle.Add(stockValuationDataXEleForFrom, stockValuationDataXEleForTo);
            }
            return stockValutionXEle;
        }


        /// <summary>
        /// Adds one scanned barcode to the grid. A barcode that is already in the grid raises that
        /// row's qty by one. A new barcode fills the blank last row and then appends a fresh blank
        /// row. Any exception inside the method ends the scan and is shown in an error dialog.
        /// </summary>
        public void AddRMADatatoDataGrid(XElement xele, decimal quentity, bool editMode)
        {
            // The target is always the trailing blank row, taken as data. A new barcode fills it
            // and appends the next blank row. A barcode already in the grid updates the matching
            // row instead and leaves the blank row as it is. Barcode type controls repeats:
            // non-batch barcodes are refused once the row quantity reaches the scanned quantity,
            // and batch barcodes add one on every scan.
            try
            {
                // Reads the last row by index, so the grid must not be empty. An empty grid throws
                // here, and the catch below shows it in a dialog.
                RetailStockTransferBodyData data = _bodyDataSource[_bodyDataSource.Count - 1];

                if (data != null)
                {
                    CommonMstData product = new CommonMstData();
                    CommonMstData unit = new CommonMstData();
                    decimal qty = 0;
                    // Id attributes are read first and name attributes second, so when both are
                    // present the name lookup wins for the product and for the unit.
                    if (xele.Attribute("ProductId") != null)
                    {
                        product = lh.GetMasterDataFromDataBaseUsingMstId(xele.Attribute("ProductId").Value);
                    }
                    if (xele.Attribute("Product") != null)
                    {
                        product = lh.GetMasterDataFromDataBaseUsingName(xele.Attribute("Product").Value, Convert.ToInt32(MstTypeId.ProductMstItemMst));
                    }
                    if (xele.Attribute("UnitId") != null)
                    {
                        unit = lh.GetCommonMstData(xele.Attribute("UnitId").Value);
                    }
                    if (xele.Attribute("Unit") != null)
                    {
                        unit = lh.GetCommonMstDataByMstName(xele.Attribute("Unit").Value);
                    }
                    if (xele.Attribute("Qty") != null)
                    {
                        qty =  Convert.ToDecimal(xele.Attribute("Qty").Value);
                    }

                    // An unknown product leaves the Id at 0 and the scan does nothing, with no
                    // message.
                    if (product.Id > 0)
                    {
                        // With no unit given, the product's base unit is used, so matching and
                        // rate lookup use the same unit a plain product pick would.
                        if (unit.Id == 0)
                        {
                            MstBaseUnitData mstBsData = new MasterPropertiesHelper().GetMstBaseUnitDataByGivenId(product.Id);
                            unit = mstBsData.BaseUnit;
                        }

                        // A row matches when its product, unit and barcode agree, with the barcode
                        // compared case-insensitively. The Barcode attribute is required here,
                        // because its .Value is read for every row.
                        var values = _bodyDataSource.Where(x => x.Product.Id.Equals(product.Id) && x.Unit.Id.Equals(unit.Id) && x.LineInfo.ToLower().Equals(xele.Attribute("Barcode").Value.ToLower())).ToList();
                        if (values != null && values.Count > 0)
                        {
                            // In edit mode the quantity already saved is added to the scanned
                            // quantity. Example: PendingRaisedQty 1 and scanned Qty 1 give 2, so a
                            // row loaded at qty 1 can still be raised.
                            if (editMode)
                                qty = qty + values[0].PendingRaisedQty;

                            MstBaseUnitData baseUnitData = new MasterPropertiesHelper().GetMstBaseUnitDataByGivenId(values[0].Product.Id);

                            // Non-batch barcodes are refused once the row already holds at least
                            // the allowed quantity. Example: not in edit mode, row qty 1, scanned
                            // Qty 1 gives 1 >= 1, so the scan is refused. Batch barcodes skip the
                            // test and always add one.
                            if (!baseUnitData.IsSerialNoProduct.Equals(Convert.ToInt32(BarcodeTypeId.BatchBarcode)) && values[0].Qty >= qty)
                            {
                                DataLibCustomMessageBox messageBox = new DataLibCustomMessageBox(BrivaVio.MessageType.Error, "Already scanned or Qty exceeded.");
                                messageBox.ShowDialog();
                            }
                            else
                            {
                                // A repeat scan always adds exactly one, whatever quantity the XML
                                // or the quentity argument carries.
                                values[0].Qty = values[0].Qty + 1;
                                #region Getting Balance by Branch, Location, Bin and Product...
                                // The balance adds back PendingRaisedQty only while the header bin
                                // equals the bin the voucher was loaded with, matching the rule in
                                // DoNotAllowNegativeStockValidation.
                                if (_headerData.StorageBin != null && _headerData.StorageBin.Id == _headerData.EditBinId)
                                    values[0].Balance = values[0].GetBarcodeProductBalanceByBranchAndLocation(_headerData.Branch.Id, _headerData.Location.Id, _headerData.StorageBin.Id, values[0].Product) + values[0].PendingRaisedQty;
                                else
                                    values[0].Balance = values[0].GetBarcodeProductBalanceByBranchAndLocation(_headerData.Branch.Id, _headerData.Location.Id, _headerData.StorageBin.Id, values[0].Product);
                                #endregion                                             
                                // With barcode-wise rates on and a barcode-disabled, UPLUG or
                                // serial product, the rate comes from the scanned XML. Otherwise
                                // it comes from the product's rate table.
                                if (LoginUserOptions.EnableBarcodeWiseRates && (baseUnitData.IsSerialNoProduct.Equals(Convert.ToInt32(BarcodeTypeId.BarcodeDisabled)) || baseUnitData.IsSerialNoProduct.Equals(Convert.ToInt32(BarcodeTypeId.UPLUG)) || baseUnitData.IsSerialNoProduct.Equals(Convert.ToInt32(BarcodeTypeId.SerialNo))))
                                {
                                    if (xele.Attribute("Rate") != null)
                                        data.Rate = Convert.ToDecimal(xele.Attribute("Rate").Value);
                                }
                                else
                                {
                                    List<ItemRatesData> ratesData = new MasterPropertiesHelper().GetMstRatesDataByGivenId(data.Product.Id);

                                    if (ratesData.Count > 0)
                                    {
                                        // Picks the newest rate that is already in effect on the
                                        // header date for the header's price list and the scanned
                                        // unit. Ordering by EffectiveFrom descending puts it
                                        // first. Example: entries effective on days 1 and 10 with
                                        // header day 5 give the day-1 rate. No match leaves the
                                        // rate unchanged.
                                        var x = (from rd in ratesData.OrderByDescending(rd => rd.EffectiveFrom) where rd.EffectiveFrom <= _headerData.Date where rd.PriceList.Id.Equals(_headerData.PriceList.Id) where rd.Unit.Id.Equals(unit.Id) select rd);
                                        List<ItemRatesData> ratesDataFinal = x.ToList();

                                        if (ratesDataFinal.Count > 0)
                                        {
                                            data.Rate = ratesDataFinal[0].Rate;
                                        }

                                         
                                    }
                                }
                                

                                // Totals are recalculated and SerialNo is cleared only after a
                                // successful increment. A refused scan changes neither.
                                UpdateFooterData();
                                _headerData.SerialNo = string.Empty;
                            }

                        }
                        else
                        {
                            // no item with the same material was found in the Datagrid        
                            // add the material data
                            data.Product = product;
                            // A unit with Id 0 is not assigned, so the row keeps whatever unit it
                            // already had.
                            if (unit.Id > 0)
                                data.Unit = unit;
                            // A positive quentity argument sets the starting quantity. Otherwise a
                            // new barcode row starts at 1.
                            if (quentity > 0)
                                data.Qty = quentity;
                            else
                                data.Qty = 1;
                            if (xele.Attribute("Barcode") != null)
                                data.LineInfo = xele.Attribute("Barcode").Value;

                            if (xele.Attribute("ColorId") != null) data.Color = lh.GetCommonMstData(xele.Attribute("ColorId").Value);
                            if (xele.Attribute("SizeId") != null) data.Size = lh.GetCommonMstData(xele.Attribute("SizeId").Value);
                            if (xele.Attribute("BrandId") != null) data.Brand = lh.GetCommonMstData(xele.Attribute("BrandId").Value);
                            if (xele.Attribute("CategoryId") != null) data.Category = lh.GetCommonMstData(xele.Attribute("CategoryId").Value);
                            if (xele.Attribute("SubCategoryId") != null) data.SubCategory = lh.GetCommonMstData(xele.Attribute("SubCategoryId").Value);
                            if (xele.Attribute("TypeId") != null) data.Type = lh.GetCommonMstData(xele.Attribute("TypeId").Value);
                            if (xele.Attribute("SubTypeId") != null) data.SubType = lh.GetCommonMstData(xele.Attribute("SubTypeId").Value);
                            if (xele.Attribute("StyleId") != null) data.Style = lh.GetCommonMstData(xele.Attribute("StyleId").Value);
                            if (xele.Attribute("VariantId") != null) data.Varient = lh.GetCommonMstData(xele.Attribute("VariantId").Value);
                            if (xele.Attribute("StyleNo") != null) data.StyleNo = xele.Attribute("StyleNo").Value;
                            if (xele.Attribute("PartNo2") != null) data.PartNo2 = xele.Attribute("PartNo2").Value;
                            if (xele.Attribute("MRP") != null)
                            {
                                data.MRP = Convert.ToDecimal(xele.Attribute("MRP").Value);
                            }
                            // The barcode type of the newly placed product decides the rate
                            // source, by the same rule as the repeat-scan branch above.
                            MstBaseUnitData baseUnitDataBarcodeEnabled = new MasterPropertiesHelper().GetMstBaseUnitDataByGivenId(data.Product.Id);

                            if (LoginUserOptions.EnableBarcodeWiseRates && (baseUnitDataBarcodeEnabled.IsSerialNoProduct.Equals(Convert.ToInt32(BarcodeTypeId.BarcodeDisabled)) || baseUnitDataBarcodeEnabled.IsSerialNoProduct.Equals(Convert.ToInt32(BarcodeTypeId.UPLUG)) || baseUnitDataBarcodeEnabled.IsSerialNoProduct.Equals(Convert.ToInt32(BarcodeTypeId.SerialNo))))
                            {

                                if (xele.Attribute("Rate") != null)
                                    data.Rate = Convert.ToDecimal(xele.Attribute("Rate").Value);

                            }
                            else
                            {
                                List<ItemRatesData> ratesData = new MasterPropertiesHelper().GetMstRatesDataByGivenId(data.Product.Id);

                                if (ratesData.Count > 0)
                                {
                                    var x = (from rd in ratesData.OrderByDescending(rd => rd.EffectiveFrom) where rd.EffectiveFrom <= _headerData.Date where rd.PriceList.Id.Equals(_headerData.PriceList.Id) where rd.Unit.Id.Equals(unit.Id) select rd);
                                    List<ItemRatesData> ratesDataFinal = x.ToList();

                                    if (ratesDataFinal.Count > 0)
                                    {
                                        data.Rate = ratesDataFinal[0].Rate;
                                    }
                                }
                            }

                            // When the XML carries a Rate, it overrides whatever either rate
                            // source chose above, and the same value becomes the SalesRate.
                            if (xele.Attribute("Rate") != null)
                            {
                                data.Rate = Convert.ToDecimal(xele.Attribute("Rate").Value); 
                            }
                            if (xele.Attribute("Rate") != null)
                            {
                                data.SalesRate = Convert.ToDecimal(xele.Attribute("Rate").Value); 
                            }
                            if (xele.Attribute("DiscRate") != null)
                            {
                                data.DiscRate = Convert.ToDecimal(xele.Attribute("DiscRate").Value); 
                            }
                            if (xele.Attribute("AddlCommissionRate") != null)
                            {
                                data.AddlCommRate = Convert.ToDecimal(xele.Attribute("AddlCommissionRate").Value);
                            }
                            if (xele.Attribute("ExchangeRate") != null) data.ExchangeRate = Convert.ToDecimal(xele.Attribute("ExchangeRate").Value);
                            if (xele.Attribute("CurrencyId") != null) data.Currency = lh.GetMasterDataFromDataBaseUsingMstId(xele.Attribute("CurrencyId").Value);
                            if (xele.Attribute("ExpiryDate") != null) data.ExpiryDate = Convert.ToDateTime(xele.Attribute("ExpiryDate").Value);


                            #region Getting Balance by Branch, Location, Bin and Product...
                            // A new row's balance never adds back PendingRaisedQty, because a
                            // freshly scanned row has none.
                            data.Balance = data.GetBarcodeProductBalanceByBranchAndLocation(_headerData.Branch.Id, _headerData.Location.Id, _headerData.StorageBin.Id, data.Product);
                            #endregion
                            

                            //This is added to create a dump row so that no need to fill that row data automatically fill
                            AddNewRowToTheDataGridWithHeaderMstValues();

                            // The footer is recalculated after the new blank row is appended, so
                            // the totals cover the filled row.
                            UpdateFooterData();

                            _headerData.SerialNo = string.Empty;

                        }

                    }
                }
            }
            catch (Exception ex)
            {
                DataLibCustomMessageBox messageBox = new DataLibCustomMessageBox(BrivaVio.MessageType.Error, ex.Message);
                messageBox.ShowDialog();
            }
        }


        /// <summary>
        /// Adds one unit of the product picked in _headerData.Product, which must be non-null. A
        /// row with the same product in its base unit is raised by one. Otherwise the trailing
        /// blank row takes the product at qty 1 and a new blank row is appended. The pick is always
        /// cleared at the end, so the next selection starts empty.
        /// </summary>
        public void AddProductDatatoDataGrid()
        {
            MstBaseUnitData mstBaseUnitData = new MasterPropertiesHelper().GetMstBaseUnitDataByGivenId(_headerData.Product.Id);
            // Only rows in the product's base unit match. A row of the same product in another
            // unit is not raised.
            List<RetailStockTransferBodyData> values = _bodyDataSource.Where(x => x.Product.Id.Equals(_headerData.Product.Id) && x.Unit.Id.Equals(mstBaseUnitData.BaseUnit.Id)).ToList();
            if (values != null && values.Count > 0)
            {
                values[0].Qty = values[0].Qty + 1;
                #region Getting Balance by Branch, Location, Bin and Product...
                if (_headerData.StorageBin != null && _headerData.StorageBin.Id == _headerData.EditBinId)
                    values[0].Balance = values[0].GetBarcodeProductBalanceByBranchAndLocation(_headerData.Branch.Id, _headerData.Location.Id,_headerData.StorageBin.Id, values[0].Product) + values[0].PendingRaisedQty;
                else
                    values[0].Balance = values[0].GetBarcodeProductBalanceByBranchAndLocation(_headerData.Branch.Id, _headerData.Location.Id, _headerData.StorageBin.Id, values[0].Product);
                #endregion           
                
            }
            else
            {
                // The trailing blank row is filled in place, and the new blank row is added only
                // inside the check below.
                RetailStockTransferBodyData tempBody = _bodyDataSource[_bodyDataSource.Count - 1];

                // If the last row's Product is null, nothing is added, but the header pick is
                // still cleared below.
                if (tempBody.Product != null)
                {
                    tempBody.Product = _headerData.Product;
                    tempBody.Qty = 1;

                    #region Getting Balance by Branch, Location, Bin and Product...
                    tempBody.Balance = tempBody.GetBarcodeProductBalanceByBranchAndLocation(_headerData.Branch.Id, _headerData.Location.Id, _headerData.StorageBin.Id, tempBody.Product);
                    #endregion


                    //This is added to create a dump row so that no need to fill that row data automatically fill
                    AddNewRowToTheDataGridWithHeaderMstValues();
                    
                }
            }
            // Clearing the pick makes the next product selection a fresh one.
            _headerData.Product = null;
        }


        #region BarcodeRow Details...

        /// <summary>
        /// Builds one ProductsBarcodeData element from the given values. MenuItemId and TransId
        /// come from this view model's fields. PendingId, LocationId and AddlCommissionRate are
        /// fixed at 0. Barcode, StyleNo and PartNo2 must be non-null, because XAttribute rejects
        /// null.
        /// </summary>
        public XElement GetProductsBarcodeDataXElementRowWiseForRetailStockTransFer(int menuItemId, long transId, int rNo, string barcode, long productId, long BatchId, long colorId, long sizeId, long brandId, long categoryId, long subcategoryId, long typeId, long subTypeId, long styleId, long variantId, decimal qty, decimal rate, int refRowNo, decimal salesRate, decimal margin, string styleNo,decimal sDiscRate,string partNo2,decimal mrp)
        {
                XElement XEle = new XElement("ProductsBarcodeData",
                                                        new XAttribute("MenuItemId", _menuItemId),
                                                        new XAttribute("TransId", _transId),
                                                        new XAttribute("RNo", rNo),
                                                        new XAttribute("RefRowNo", refRowNo),
                                                        new XAttribute("Barcode", barcode),
                                                        new XAttribute("PendingId", 0),
                                                        new XAttribute("ProductId", productId),
                                                        new XAttribute("BatchId", BatchId),
                                                        new XAttribute("ColorId", colorId),
                                                        new XAttribute("SizeId", sizeId),
                                                        new XAttribute("BrandId", brandId),
                                                        new XAttribute("CategoryId", categoryId),
                                                        new XAttribute("SubCategoryId", subcategoryId),
                                                        new XAttribute("TypeId", typeId),
                                                        new XAttribute("SubTypeId", subTypeId),
                                                        new XAttribute("StyleId", styleId),
                                                        new XAttribute("VariantId", variantId),
                                                        new XAttribute("Qty", qty),
                                                        new XAttribute("Rate", rate),
                                                        new XAttribute("Margin", margin),
                                                        new XAttribute("StyleNo", styleNo),
                                                        new XAttribute("SalesRate", salesRate),
                                                        new XAttribute("LocationId", 0),
                                                        new XAttribute("SDiscRate", sDiscRate),
                                                        new XAttribute("AddlCommissionRate",0),
                                                        new XAttribute("PartNo2", partNo2),
                                                        new XAttribute("MRP", mrp)
                                                        );

                return XEle;
        }
        #endregion

        /// <summary>
        /// Prepares scanned barcode XML in place: Rate takes the SalesRate value, DiscRate is added
        /// from SDiscRate, and missing BranchId, LocationId, BinId and AddlCommissionRate are
        /// filled from the header or with 0. AddRMADatatoDataGrid reads Rate, DiscRate and
        /// AddlCommissionRate. Rate, SalesRate and SDiscRate must exist, and DiscRate must not,
        /// because adding an attribute name an element already has throws.
        /// </summary>
        public void SettingSalesAndDiscRate(XElement xele)
        {
            if (xele != null && xele.HasAttributes)
            {
                // Rate is overwritten, so any earlier Rate value in the XML is lost and
                // AddRMADatatoDataGrid later stores this sales rate as both Rate and SalesRate.
                xele.Attribute("Rate").Value = xele.Attribute("SalesRate").Value;
                    xele.Add(new XAttribute("DiscRate", xele.Attribute("SDiscRate").Value));
                    // Attributes already present keep their values. Only missing ones take the
                    // header's branch, location and bin, so the header masters must be set when
                    // any of them is missing.
                    if (xele.Attribute("BranchId") == null)
                    {
                        xele.Add(new XAttribute("BranchId", _headerData.Branch.Id));
                    }
                    if (xele.Attribute("LocationId") == null)
                    {
                        xele.Add(new XAttribute("LocationId", _headerData.Location.Id));
                    }
                    if (xele.Attribute("BinId") == null)
                    {
                        xele.Add(new XAttribute("BinId", _headerData.StorageBin.Id));
                    }
                    if (xele.Attribute("AddlCommissionRate") == null)
                    {
                        xele.Add(new XAttribute("AddlCommissionRate", 0));
                    }
            }
        }
        #endregion
    }

}
