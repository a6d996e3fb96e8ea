/*
 * Holds the state behind a stock-transfer request approval screen and converts it to and from XML.
 * A header object, an observable list of body rows and a single footer summary are created
 * together in the constructor, and each is given a back reference to this view model. On save,
 * callers build Header, Products, Pending and PendingSetoff elements from the current rows. On
 * load, server XML is parsed back into header fields and rows through the ListHelper lookups. The
 * products and pending writers skip the final body row, a blank entry row; both body loaders
 * remove that row first and append a fresh one at the end. Several row values travel in attributes
 * with other names, such as BalanceQty in BED, and the loaders read them back from those same
 * attributes.
 */
using TalleTor.Constants;
using TalleTor.DataModel;
using TalleTor.LandevelEnums;
using TalleTor.Helpers;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Xml.Linq;

namespace PrivoLia
{
    public class ApproveSTRequestViewModel
    {
        /// <summary>
        /// Header fields edited on screen. Every XML writer reads them and
        /// HeaderFillingValuesAtEditMode fills them.
        /// </summary>
        public ApproveSTRequestHeaderData _headerData;
        /// <summary>
        /// Single totals object. It is also the only item of _footerDataSource, so the totals
        /// UpdateFooterData writes here are what that collection exposes.
        /// </summary>
        public ApproveSTRequestSummaryData _footerData;

        /// <summary>
        /// Grid rows. The last row is kept as a blank entry row, which the products and pending
        /// writers leave out.
        /// </summary>
        public ObservableCollection<ApproveSTRequestBodyData> _bodyDataSource;
        public ObservableCollection<ApproveSTRequestSummaryData> _footerDataSource;
        /// <summary>
        /// BranchList is only initialized empty here and AssignList does not touch it, so header
        /// branch validation uses whatever callers place in it.
        /// </summary>
        public List<CommonMstData> BranchList = new List<CommonMstData>();
        public List<CommonMstData> ToBranchList = new List<CommonMstData>();
        public List<CommonMstData> ExecutiveList = new List<CommonMstData>();
        public List<CommonMstData> PriceList = new List<CommonMstData>();

        public List<CommonMstData> TaxClassList = new List<CommonMstData>();
        public List<CommonMstData> TransactionCurrencyList = new List<CommonMstData>();
        public List<CommonMstData> ExchangeRateTypeList = new List<CommonMstData>();
        public List<CommonMstData> ProductList = new List<CommonMstData>();
      
        /// <summary>
        /// Id of the transaction being edited, stamped on every header, product, pending and setoff
        /// element. HeaderFillingValuesAtEditMode resets it to 0 when not in edit mode.
        /// </summary>
        public long _transId;
        /// <summary>
        /// Running counter for newly issued pending ids. GetPendingDataXElement advances it once
        /// for each row that has no BodyPendingId.
        /// </summary>
        public long _pendingId;
     
        private ListHelper lh;
        /// <summary>
        /// Stamped as MenuItemId on every element the writers build.
        /// </summary>
        int _menuItemId;

        /// <summary>
        /// Order matters here. The header and footer receive this before the lists are loaded, and
        /// the footer is added to its collection so the grid shows exactly that instance. lh is
        /// created before AssignList because AssignList calls it.
        /// </summary>
        public ApproveSTRequestViewModel(int menuItemId)
        {
            _menuItemId = menuItemId;
            _headerData = new ApproveSTRequestHeaderData(this);
            _footerData = new ApproveSTRequestSummaryData(this);
            _bodyDataSource = new ObservableCollection<ApproveSTRequestBodyData>();
            _footerDataSource = new ObservableCollection<ApproveSTRequestSummaryData>();
            _footerDataSource.Add(_footerData);
            lh = new ListHelper();
            AssignList();
        }

        /// <summary>
        /// Recomputes every footer total by summing across all rows, the trailing blank row
        /// included. With rows of Qty 3 and 4 plus a blank row of Qty 0, Qty becomes 7. Within this
        /// class only FillValuesOfTheTransactionForTheEditedVoucherNoForSRBServer calls it, after
        /// each Products element, so other row changes need an explicit call.
        /// </summary>
        public void UpdateFooterData()
        {
            _footerData.Qty = _bodyDataSource.Sum(x => x.Qty);
            _footerData.QtyInBase = _bodyDataSource.Sum(x => x.QtyInBase);
            _footerData.Gross = _bodyDataSource.Sum(x => x.Gross);
            _footerData.GrossInCC = _bodyDataSource.Sum(x => x.GrossInCC);
            _footerData.PendingBalanceQty = _bodyDataSource.Sum(x => x.PendingBalanceQty);
            _footerData.PendingQty = _bodyDataSource.Sum(x => x.PendingQty);
            _footerData.Balance = _bodyDataSource.Sum(x => x.Balance);
            _footerData.VAT = _bodyDataSource.Sum(x => x.VAT);
            _footerData.ST = _bodyDataSource.Sum(x => x.ST);
            _footerData.CST = _bodyDataSource.Sum(x => x.CST);
            _footerData.Cess = _bodyDataSource.Sum(x => x.Cess);
            _footerData.Net = _bodyDataSource.Sum(x => x.Net);
            _footerData.SalesQty = _bodyDataSource.Sum(x => x.SalesQty);
            _footerData.BalanceQty = _bodyDataSource.Sum(x => x.BalanceQty);
        }

        /// <summary>
        /// Reloads the dropdown sources from master data through lh. ToBranchList and ProductList
        /// are reset to empty lists, and BranchList is left as it was.
        /// </summary>
        public void AssignList()
        {
            ToBranchList = new List<CommonMstData>();
            ExecutiveList = lh.GetCommonMstDataList(MstTypeId.Executive);
            PriceList = lh.GetCommonMstDataList(MstTypeId.PriceList);
            TaxClassList = lh.GetCommonMstDataList(MstTypeId.TaxClass);
            TransactionCurrencyList = lh.GetCommonMstDataList(MstTypeId.TransactionCurrency);
            ExchangeRateTypeList = lh.GetCommonMstDataList(MstTypeId.ExchangeRateType);
            ProductList = new List<CommonMstData>();

        }

        /// <summary>
        /// Resets the free-text header fields, sets VoucherNo to 0 and sets RefBillDate to the
        /// current time. Header selections such as branch and executive are kept.
        /// </summary>
        public void ClearingTextFields()
        {
            _headerData.RefBillDate = DateTime.Now;
            _headerData.RefBillNo = string.Empty;
            _headerData.LRNo = string.Empty;
            _headerData.Remarks = string.Empty;
            _headerData.VoucherNo = 0;
        }

        /// <summary>
        /// Leaves the body with no blank entry row. The loaders' non-clearing path would then call
        /// RemoveAt(-1) and throw, so a row must be added before that path is used.
        /// </summary>
        public void ClearingBodyValues()
        {
            _bodyDataSource.Clear();
        }
        /// <summary>
        /// Appends the blank entry row, prefilled with the header's current executive so new lines
        /// default to it. Both body loaders end by calling this.
        /// </summary>
        public void AddNewRowToTheDataGridWithHeaderMstValues()
        {
            ApproveSTRequestBodyData newBodydata = new ApproveSTRequestBodyData(this);
            newBodydata.Executive = _headerData.Executive;
            _bodyDataSource.Add(newBodydata);
        }
        /// <summary>
        /// Builds the single Header/HeaderData element for saving. Branch, Executive,
        /// BranchTransfered, PriceList, TaxClass, Currency and ExchangeRateType must be set,
        /// because their Id is read directly. Unused ledger and dimension ids are sent as 0, and
        /// DueDate is today in yyyy-MM-dd. BranchTransfered.Id goes in TaxTypeId and Inclusive goes
        /// in OrderVNoId as 1 or 0. HeaderFillingValuesAtEditMode reads both back from those
        /// attributes.
        /// </summary>
        public XElement GetHeaderDataXElement()
        {
            XElement headerXEle = new XElement("Header");
            XElement headerDataXEle = new XElement("HeaderData",
                new XAttribute("MenuItemId", _menuItemId),
                new XAttribute("TransId", _transId),
                new XAttribute("Date", _headerData.DateAsString),
                new XAttribute("DueDate", DateTime.Now.ToString("yyyy-MM-dd")),
                new XAttribute("BranchId", _headerData.Branch.Id),
                new XAttribute("LocationId", 0),
                new XAttribute("WarehouseId", 0),
                new XAttribute("AccountId", 0),
                new XAttribute("ContraAccountId", 0),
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
                new XAttribute("RouteId", 0),
                new XAttribute("TaxTypeId", _headerData.BranchTransfered.Id),
                new XAttribute("PriceListId", _headerData.PriceList.Id),
                new XAttribute("AgentId", 0),
                new XAttribute("TransporterId", 0),
                new XAttribute("OrderVNoId", Convert.ToInt32(_headerData.Inclusive)),
                new XAttribute("MRVNoId", 0),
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
                new XAttribute("BinId", 0),
                new XAttribute("BRSStatus", string.Empty),
                new XAttribute("BRSClearDate", LoginUserSession._defaultDate)
                );

            headerXEle.Add(headerDataXEle);
            return headerXEle;
        }

        /// <summary>
        /// Writes one ProductsData element per row except the last, numbering them from 1 upward
        /// and storing each number back in the row's RNo. rNo is compared before it is incremented,
        /// so with 3 rows rows 1 and 2 are emitted and the blank third is skipped. With 0 rows, 0
        /// &lt; -1 fails and the element stays empty. GetPendingSetoffDataXElement reads data.RNo,
        /// so call this first to give setoff entries the same numbers.
        /// </summary>
        public XElement GetProductsDataXElementRowWise()
        {
            XElement products = new XElement("Products");
            int rNo = 0;
            foreach (var data in _bodyDataSource)
            {
                if (rNo < _bodyDataSource.Count - 1)
                {
                    rNo++;
                    data.RNo = rNo;
                    // Several row values ride in attributes of other names: BalanceQty in BED,
                    // SalesQty in SHEdCess, RejectedQty in CustomsDutyRate and StrPendingTransId
                    // in DivisionId. BodyFillingValuesForStockReceived reads them back from the
                    // same names, so a change on one side must be matched on the other. Product,
                    // Unit, Executive and CostCentre must be non-null.
                    XElement productData = new XElement("ProductsData",
                        new XAttribute("MenuItemId", _menuItemId),
                        new XAttribute("TransId", _transId),
                        new XAttribute("RNo", rNo),
                        new XAttribute("PendingId", data.PendingId),
                        new XAttribute("ProductId", data.Product.Id),
                        new XAttribute("ContraAccountId", 0),
                        new XAttribute("UnitId", data.Unit.Id),
                        new XAttribute("Qty", data.Qty),
                        new XAttribute("CF", data.CF),
                        new XAttribute("FreeUnitId", 0),
                        new XAttribute("FreeQty", 0),
                        new XAttribute("FreeCF", 0),
                        new XAttribute("MRP", data.MRP),
                        new XAttribute("MRPAmount", 0),
                        new XAttribute("Rate", data.Rate),
                        new XAttribute("Gross", data.Gross),
                        new XAttribute("DiscRate", 0.0),
                        new XAttribute("Disc", 0.0),
                        new XAttribute("AddlDiscRate", 0.0),
                        new XAttribute("AddlDisc", 0.0),
                        new XAttribute("GrossMinusDisc", data.GrossMinusDisc),
                        new XAttribute("AssVal", data.AssVal),
                        new XAttribute("ServiceTaxRate", data.STRate),
                        new XAttribute("ServiceTax", data.ST),
                        new XAttribute("BEDRate", 0.0),
                        new XAttribute("BED", data.BalanceQty),
                        new XAttribute("EdCessRate", data.CessRate),
                        new XAttribute("EdCess", data.Cess),
                        new XAttribute("SHEdCessRate", 0.0),
                        new XAttribute("SHEdCess", data.SalesQty),
                        new XAttribute("CSTRate", data.CSTRate),
                        new XAttribute("CST", data.CST),
                        new XAttribute("VATRate", data.VATRate),
                        new XAttribute("VAT", data.VAT),
                        new XAttribute("Net", data.Net),
                        new XAttribute("ExecutiveId", data.Executive.Id),
                        new XAttribute("DepartmentId", 0),
                        new XAttribute("DivisionId", data.StrPendingTransId),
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
                        new XAttribute("SizeId", 0),
                        new XAttribute("ColorId", 0),
                        new XAttribute("DueDate", DateTime.Now.ToString("yyyy-MM-dd")),
                        new XAttribute("Narration1", data.Narration1),
                        new XAttribute("Narration2", string.Empty),
                        new XAttribute("Narration3", string.Empty),
                        new XAttribute("Narration4", data.Narration4),
                        new XAttribute("Narration5", data.Narration5),
                        new XAttribute("Date1", DateTime.Now.ToString("yyyy-MM-dd")),
                        new XAttribute("Date2", DateTime.Now.ToString("yyyy-MM-dd")),
                        new XAttribute("Date3", DateTime.Now.ToString("yyyy-MM-dd")),
                        new XAttribute("CustomsDutyRate", data.RejectedQty),
                        new XAttribute("CustomsDuty", 0.0),
                        new XAttribute("AddlDutyRate", 0.0),
                        new XAttribute("AddlDuty", 0.0),
                        new XAttribute("TypeId", 0),
                        new XAttribute("SubTypeId", 0),
                        new XAttribute("StyleId", 0),
                        new XAttribute("VariantId", 0),
                        new XAttribute("MarginRate", 0.0),
                        new XAttribute("SDiscRate", 0.0),
                        new XAttribute("RackId", 0),
                        new XAttribute("StyleNo", string.Empty),
                        new XAttribute("UPLUG", 0)
                      );

                    products.Add(productData);
                }
            }
            return products;
        } 

        /// <summary>
        /// Builds the Pending element with one PendingData per row except the last, numbered the
        /// same way as in the products writer. Each row with no BodyPendingId gets a fresh id from
        /// _pendingId. If the counter starts at 10 and two such rows follow, they get 11 and 12 and
        /// the counter ends at 12. The generated id is not stored on the row, so calling this again
        /// issues new ids.
        /// </summary>
        public XElement GetPendingDataXElement(PendingType pendingType)
        {
            XElement pendingXEle = new XElement("Pending");
            int rNo = 0;
            foreach (var data in _bodyDataSource)
            {
                if (rNo < _bodyDataSource.Count - 1)
                {
                    rNo++;
                    long pendingId = 0;
                    if (data.BodyPendingId == 0)
                    {
                        _pendingId++;
                        pendingId = _pendingId;
                    }
                    else
                    {
                        pendingId = data.BodyPendingId;
                    }
                    // The header branch is written as both PendingBranchId and PendingBaseId. The
                    // pending value is the row's Qty, and pendingType is sent as its integer
                    // value.
                    XElement pendingData = new XElement("PendingData",
                        new XAttribute("PendingId", pendingId),
                        new XAttribute("MenuItemId", _menuItemId),
                        new XAttribute("TransId", _transId),
                        new XAttribute("RNo", rNo),
                        new XAttribute("PendingTypeId", Convert.ToInt32(pendingType)),
                        new XAttribute("PendingBranchId", _headerData.Branch.Id),
                        new XAttribute("PendingBaseId", _headerData.Branch.Id),
                        new XAttribute("PendingItemId", data.Product.Id),
                        new XAttribute("PendingValue", data.Qty),
                        new XAttribute("PendingToBranchId", _headerData.BranchTransfered.Id)
                        );

                    pendingXEle.Add(pendingData);
                }
            }
            return pendingXEle;
        }

        /// <summary>
        /// Builds setoff entries against earlier pendings. Unlike the other writers it walks every
        /// row, but only rows with PendingId above 0 are written. Such a row can produce two
        /// entries with the same PendingId and RNo: one for Qty and one for RejectedQty, each only
        /// when above 0. A row with Qty 8 and RejectedQty 2 yields values 8 and 2, and with both at
        /// 0 it yields nothing.
        /// </summary>
        public XElement GetPendingSetoffDataXElement()
        {
            XElement pendingSetOff = new XElement("PendingSetoff");
            foreach (var sqData in _bodyDataSource)
            {
                if (sqData.PendingId > 0)
                {
                    if (sqData.Qty > 0)
                    {
                        XElement pendingData = new XElement("PendingSetoffData",
                           new XAttribute("PendingId", sqData.PendingId),
                          new XAttribute("MenuItemId", _menuItemId),
                          new XAttribute("TransId", _transId),
                          new XAttribute("RNo", sqData.RNo),
                          new XAttribute("PendingSetoffValue", sqData.Qty));

                        pendingSetOff.Add(pendingData);

                    }
                    if (sqData.RejectedQty > 0)
                    {
                        XElement pendingData = new XElement("PendingSetoffData",
                           new XAttribute("PendingId", sqData.PendingId),
                          new XAttribute("MenuItemId", _menuItemId),
                          new XAttribute("TransId", _transId),
                          new XAttribute("RNo", sqData.RNo),
                          new XAttribute("PendingSetoffValue", sqData.RejectedQty));

                        pendingSetOff.Add(pendingData);
                    }
                }
            }
            return pendingSetOff;
        }
        /// <summary>
        /// Loads rows for pending items sent by the server. With clearingRequired the grid is
        /// emptied; otherwise only the last row, the blank entry row, is removed, so new rows
        /// follow the existing ones. That path needs at least one row, or RemoveAt(-1) throws. Only
        /// children named ProductsData are read. ProductId, RNo, PendingId, PendingVNo, PendingQty,
        /// PendingBalanceQty, UnitId, CF, Rate, ExecutiveId and LineInfo must be present; the other
        /// attributes are optional.
        /// </summary>
        public void BodyFillingValuesForPendingsFillingAtServer(XElement productsXEle, bool clearingRequired)
        {
            if (clearingRequired)
            {
                _bodyDataSource.Clear();
            }
            else
            {
                _bodyDataSource.RemoveAt(_bodyDataSource.Count - 1);
            }
            foreach (XElement productData in productsXEle.Elements())
            {
                if (productData.Name.ToString() == "ProductsData")
                {
                    ApproveSTRequestBodyData newData = new ApproveSTRequestBodyData(this);
                    newData.Product = lh.GetMasterDataFromDataBaseUsingMstId((productData.Attribute("ProductId").Value));
                    newData.ProductGroup = lh.GetItemMstData(newData.Product.ParentId).BaseData.Name;
                    newData.RNo = Convert.ToInt32(productData.Attribute("RNo").Value);
                    newData.PendingId = Convert.ToInt64(productData.Attribute("PendingId").Value);
                    newData.PendingVNo = productData.Attribute("PendingVNo").Value;
                    newData.PendingQty = Convert.ToDecimal(productData.Attribute("PendingQty").Value);
                    newData.PendingBalanceQty = Convert.ToDecimal(productData.Attribute("PendingBalanceQty").Value);

                    if (productData.Attribute("Narration4") != null)
                        newData.Narration4 = productData.Attribute("Narration4").Value;
                    if (productData.Attribute("Narration1") != null)
                        newData.Narration1 = productData.Attribute("Narration1").Value;
                    if (productData.Attribute("Narration5") != null)
                        newData.Narration5 = productData.Attribute("Narration5").Value;

                    newData.Unit = lh.GetCommonMstData(productData.Attribute("UnitId").Value);
                    newData.CF = Convert.ToDecimal(productData.Attribute("CF").Value);
                    MstBaseUnitData data = new MasterPropertiesHelper().GetMstBaseUnitDataByGivenId(newData.Product.Id);
                    newData.BaseUnit = data.BaseUnit;

                    // Qty starts at the remaining balance of the pending line, not at the
                    // originally requested PendingQty.
                    newData.Qty = newData.PendingBalanceQty;
                    newData.Rate = Convert.ToDecimal(productData.Attribute("Rate").Value);
                    if (productData.Attribute("MRP") != null)
                        newData.MRP = Convert.ToDecimal(productData.Attribute("MRP").Value);
                    newData.Executive = lh.GetCommonMstData(productData.Attribute("ExecutiveId").Value);
                    // An executive id of 0 from the server falls back to the header's executive,
                    // the same default the blank entry row gets.
                    if (newData.Executive.Id == 0)
                    {
                        newData.Executive = _headerData.Executive;
                    }
                    newData.LineInfo = productData.Attribute("LineInfo").Value;
                    if (productData.Attribute("SalesQty") != null)
                        newData.SalesQty = Convert.ToDecimal(productData.Attribute("SalesQty").Value);
                    if (productData.Attribute("BalanceQty") != null)
                        newData.BalanceQty = Convert.ToDecimal(productData.Attribute("BalanceQty").Value);
                    if (productData.Attribute("CostCentreId") != null)
                        newData.CostCentre = lh.GetCommonMstData(productData.Attribute("CostCentreId").Value);
                    // The source transaction id is kept in StrPendingTransId, which the products
                    // writer sends as DivisionId.
                    if (productData.Attribute("TransId") != null)
                        newData.StrPendingTransId = Convert.ToInt64(productData.Attribute("TransId").Value);
                    _bodyDataSource.Add(newData);
                }
            }
            // A fresh blank entry row is appended last, restoring the layout the writers expect.
            AddNewRowToTheDataGridWithHeaderMstValues();
        }

        /// <summary>
        /// Walks the server reply, whose children each hold Header, Products and PendingSetoff
        /// elements, and dispatches on the element name. The header is loaded only when
        /// requiredClear is true. Elements are handled in document order, and pendingSetoffXEle
        /// starts as an empty Data element. The products loader therefore sees only setoff data
        /// that came earlier, and otherwise skips the pending lookup.
        /// </summary>
        public void FillValuesOfTheTransactionForTheEditedVoucherNoForSRBServer(XElement editedDataXEle, bool requiredClear, bool editMode)
        {
            XElement pendingSetoffXEle = new XElement("Data");
            foreach (XElement pXEle in editedDataXEle.Elements())
            {
                foreach (XElement editXEle in pXEle.Elements())
                {
                    if (editXEle.Name.ToString() == "Header")
                    {
                        if (requiredClear)
                        {
                            HeaderFillingValuesAtEditMode(editXEle, editMode);
                        }
                    }
                    else if (editXEle.Name.ToString() == "Products")
                    {
                        BodyFillingValuesForStockReceived(editXEle, pendingSetoffXEle, requiredClear);
                        UpdateFooterData();
                    }
                    else if (editXEle.Name.ToString() == "PendingSetoff")
                    {
                        // Copies the parent's VoucherNo onto the setoff element, which changes the
                        // input XML, so BodyFillingValuesForStockReceived can set PendingVNo from
                        // it. The parent must carry VoucherNo.
                        editXEle.Add(new XAttribute("VoucherNo", pXEle.Attribute("VoucherNo").Value));
                        pendingSetoffXEle = editXEle;
                    }
                }
            }
        }
        /// <summary>
        /// Copies header attributes into _headerData. Every child element is processed and each
        /// overwrites the same fields, so with several children the last one wins. In edit mode the
        /// saved TransId and Date are kept. Otherwise _transId becomes 0 and the date becomes now,
        /// so the loaded header is not tied to the saved transaction.
        /// </summary>
        public void HeaderFillingValuesAtEditMode(XElement headerXEle, bool editMode)
        {
            foreach (XElement element in headerXEle.Elements())
            {
                if (editMode)
                {
                    _transId = Convert.ToInt64(element.Attribute("TransId").Value);
                    _headerData.Date = Convert.ToDateTime(element.Attribute("Date").Value);
                }
                else
                {
                    _transId = 0;
                    _headerData.Date = DateTime.Now;
                }

                // Branch is checked against BranchList. The transfer branch is read from
                // TaxTypeId, where GetHeaderDataXElement writes it, and checked against
                // ToBranchList.
                _headerData.Branch = lh.ValidateWithGivenIdAndList(lh.GetMasterDataFromDataBaseUsingMstId(element.Attribute("BranchId").Value), BranchList);
                _headerData.BranchTransfered = lh.ValidateWithGivenIdAndList(lh.GetMasterDataFromDataBaseUsingMstId(element.Attribute("TaxTypeId").Value), ToBranchList);
                _headerData.Currency = lh.GetCommonMstData(element.Attribute("CurrencyId").Value);
                _headerData.ExchangeRateType = lh.GetCommonMstData(element.Attribute("ExchangeRateTypeId").Value);
                _headerData.ExchangeRate = Convert.ToDecimal(element.Attribute("ExchangeRate").Value);
                _headerData.TaxClass = lh.GetCommonMstData(element.Attribute("TaxClassId").Value);
                _headerData.PriceList = lh.GetCommonMstData(element.Attribute("PriceListId").Value);
                _headerData.Executive = lh.GetCommonMstData(element.Attribute("ExecutiveId").Value);
                _headerData.RefBillNo = element.Attribute("RefBillNo").Value;
                _headerData.RefBillDate = Convert.ToDateTime(element.Attribute("RefBillDate").Value);
                // LRNo and LRDate are optional; when either is absent its current value stays.
                if (element.Attribute("LRNo") != null)
                {
                    _headerData.LRNo = element.Attribute("LRNo").Value;
                }
                if (element.Attribute("LRDate") != null)
                {
                    _headerData.LRDate = Convert.ToDateTime(element.Attribute("LRDate").Value);
                }
                // OrderVNoId carries Inclusive as 1 or 0 from the header writer. Any value above 0
                // turns it on, and when the attribute is absent Inclusive keeps its previous
                // value.
                if (element.Attribute("OrderVNoId") != null)
                {
                    if (Convert.ToInt64(element.Attribute("OrderVNoId").Value) > 0)
                    {
                        _headerData.Inclusive = true;
                    }
                    else
                    {
                        _headerData.Inclusive = false;
                    }
                }                
                _headerData.Remarks = element.Attribute("Remarks").Value;

            }
        }
        /// <summary>
        /// Loads saved product lines for editing, with the same clear-or-remove-last rule as
        /// BodyFillingValuesForPendingsFillingAtServer. Here Qty comes from the saved Qty. Extra
        /// values are read back from the attributes the products writer used: RejectedQty from
        /// CustomsDutyRate, BalanceQty from BED, SalesQty from SHEdCess and StrPendingTransId from
        /// DivisionId.
        /// </summary>
        public void BodyFillingValuesForStockReceived(XElement productsXEle, XElement pendingSetoffXele, bool clearingRequired)
        {
            if (clearingRequired)
            {
                _bodyDataSource.Clear();
            }
            else
            {
                _bodyDataSource.RemoveAt(_bodyDataSource.Count - 1);
            }
            foreach (XElement productData in productsXEle.Elements())
            {
                if (productData.Name.ToString() == "ProductsData")
                {
                    ApproveSTRequestBodyData data = new ApproveSTRequestBodyData(this);
                    data.Product = lh.GetMasterDataFromDataBaseUsingMstId(productData.Attribute("ProductId").Value);
                    data.RNo = Convert.ToInt32(productData.Attribute("RNo").Value);
                    data.Qty = Convert.ToDecimal(productData.Attribute("Qty").Value);
                    data.RejectedQty = Convert.ToDecimal(productData.Attribute("CustomsDutyRate").Value);
                    // Setoff data is consulted only when it has children. PendingVNo comes from
                    // the VoucherNo the caller copied on, and PendingId comes from setoff entries
                    // with the same RNo. When a row has both a Qty entry and a RejectedQty entry,
                    // the loop keeps the last one's id; GetPendingSetoffDataXElement gives both
                    // entries the same id.
                    if (pendingSetoffXele != null && pendingSetoffXele.HasElements)
                    {
                        data.PendingVNo = pendingSetoffXele.Attribute("VoucherNo").Value;
                        List<XElement> ele = pendingSetoffXele.Elements().Where(x =>
                            Convert.ToInt32(x.Attribute("RNo").Value).Equals(data.RNo)).ToList();
                        if (ele != null && ele.Count > 0)
                        {
                            foreach (XElement el in ele)
                            {
                                data.PendingId = Convert.ToInt64(el.Attribute("PendingId").Value);
                            }
                        }
                    }
                    data.ProductGroup = lh.GetItemMstData(data.Product.ParentId).BaseData.Name;
                    if (productData.Attribute("Narration4") != null)
                        data.Narration4 = productData.Attribute("Narration4").Value;
                    if (productData.Attribute("Narration5") != null)
                        data.Narration5 = productData.Attribute("Narration5").Value;

                    data.Unit = lh.GetCommonMstData(productData.Attribute("UnitId").Value);
                    data.CF = Convert.ToDecimal(productData.Attribute("CF").Value);
                    // Quantity in the base unit is Qty times the conversion factor: Qty 5 with CF
                    // 12 gives 60.
                    data.QtyInBase = data.Qty * data.CF;
                    MstBaseUnitData mData = new MasterPropertiesHelper().GetMstBaseUnitDataByGivenId(data.Product.Id);
                    data.BaseUnit = mData.BaseUnit;
                    data.Rate = Convert.ToDecimal(productData.Attribute("Rate").Value);
                    data.Gross = Convert.ToDecimal(productData.Attribute("Gross").Value);
                    // GrossInCC is Gross times the header's ExchangeRate, so the header must be
                    // loaded before the products. Gross 100 at a rate of 1.5 gives 150.
                    data.GrossInCC = data.Gross * _headerData.ExchangeRate;
                    if (productData.Attribute("Narration1") != null)
                        data.Narration1 = productData.Attribute("Narration1").Value;
                    data.Executive = lh.GetCommonMstData(productData.Attribute("ExecutiveId").Value);
                    if (data.Executive.Id == 0)
                    {
                        data.Executive = _headerData.Executive;
                    }
                    data.LineInfo = productData.Attribute("LineInfo").Value;
                    if (productData.Attribute("BED") != null)
                        data.BalanceQty = Convert.ToDecimal(productData.Attribute("BED").Value);
                    if (productData.Attribute("SHEdCess") != null)
                        data.SalesQty = Convert.ToDecimal(productData.Attribute("SHEdCess").Value);
                    if (productData.Attribute("CostCentreId") != null)
                        data.CostCentre = lh.GetCommonMstData(productData.Attribute("CostCentreId").Value);
                    if (productData.Attribute("DivisionId") != null) 
                        data.StrPendingTransId = Convert.ToInt64(productData.Attribute("DivisionId").Value);
                    _bodyDataSource.Add(data);
                }
            }
            AddNewRowToTheDataGridWithHeaderMstValues();
        }

        /// <summary>
        /// Links loaded rows to their saved pending ids for editing. Each PendingData is matched to
        /// rows whose product id equals PendingItemId and whose RNo equals its RNo; the first match
        /// gets BodyPendingId, and entries with no match are ignored. GetPendingDataXElement then
        /// reuses these ids instead of issuing new ones, so run this after the body is loaded.
        /// </summary>
        public void FillingPendingIdForEdit(XElement editedDataXEle)
        {
            foreach (XElement pXEle in editedDataXEle.Elements())
            {
                foreach (XElement pendingXEle in pXEle.Elements())
                {
                    if (pendingXEle.Name.ToString() == "Pending")
                    {
                        foreach (XElement pendingDataXEle in pendingXEle.Elements())
                        {
                            List<ApproveSTRequestBodyData> data = _bodyDataSource.Where(x => x.Product.Id.Equals(Convert.ToInt64(pendingDataXEle.Attribute("PendingItemId").Value)) && x.RNo.Equals(Convert.ToInt32(pendingDataXEle.Attribute("RNo").Value))).ToList();
                            if (data != null && data.Count > 0)
                            {
                                data[0].BodyPendingId = Convert.ToInt64(pendingDataXEle.Attribute("PendingId").Value);
                            }
                        }
                    }
                }
            }
        }
    }
}
