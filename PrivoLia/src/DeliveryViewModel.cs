/*
 * Holds the state of a delivery entry screen: one header record, an observable list of item rows
 * and a branch list loaded at construction. It moves that state between the screen and XML in both
 * directions. FillValuesOfTheTransaction loads a source booking, with each row's delivery quantity
 * preset to its pending balance; FillValuesOfTheTransactionForTheEditedVoucherNo reloads a saved
 * delivery. The Get...XElement methods build the Header, Products, Summary, Ledger and
 * PendingSetoff fragments for saving. Several screen fields are stored under unrelated attribute
 * names (Broker, Waybill, Vehicle, AreaId, CF, FreeCF, Adjusted, BillDiscRate, BillDisc), and the
 * writers and the edit readers must use the same pairing for a saved voucher to reload correctly.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Xml.Linq;
using PrivoLia;
using TalleTor.Constants;
using TalleTor.Helpers;
using TalleTor.FusilEnums;
using System.Windows;
using System.Windows.Controls;

namespace PrivoLia
{
    public class DeliveryViewModel
    {
        #region ------------Local Variables-------------

        /// <summary>
        /// Transaction id written as "TransId" into every header, summary, item and pending-setoff
        /// element; HeaderFillingValues replaces it with the stored id in edit mode and with 0
        /// otherwise.
        /// </summary>
        public long _transId = 0;
        /// <summary>
        /// Menu item id given to the constructor, written as "MenuItemId" on every generated
        /// element and passed to the ledger helper.
        /// </summary>
        private int _menuItemId;
        public long _pendingId;

        /// <summary>
        /// Header values shared by the loaders, which fill it, and the XML builders and validation,
        /// which read it.
        /// </summary>
        public DeliveryHeaderData _headerData;
        /// <summary>
        /// Grid rows; the body loaders either clear this collection or drop its last row before
        /// appending new rows, and the item and pending-setoff builders walk it in order.
        /// </summary>
        public ObservableCollection<DeliveryBodyData> _bodyDataSource;

        //Helpers
        private ListHelper lh;
        /// <summary>
        /// Runs the stored-procedure call in validationForPayment.
        /// </summary>
        private DataConnHelper dch;

        // master list
        public List<CommonMstData> BranchList;
        /// <summary>
        /// Searched by id in HeaderFilling and HeaderFillingValues; each non-zero AccountId read
        /// from XML must be in this list, or ToList()[0] throws.
        /// </summary>
        public List<CommonMstData> CustomersList;
        public List<CommonMstData> ItemsList;
        public List<CommonMstData> CashAccountList;
        /// <summary>
        /// Starts as an empty list rather than null.
        /// </summary>
        public List<CommonMstData> ContraAccountList = new List<CommonMstData>();





        #endregion

        #region ---------------Constructor-----------------
        /// <summary>
        /// Creates empty header data and an empty row collection, then loads BranchList, so the
        /// instance is ready for the fill methods as soon as it is built.
        /// </summary>
        public DeliveryViewModel(int menuItemId, long transId)
        {
            _menuItemId = menuItemId;
            _transId = transId;
            lh = new ListHelper();
            dch = new DataConnHelper();
            _headerData = new DeliveryHeaderData();
            _bodyDataSource = new ObservableCollection<DeliveryBodyData>();

            // Runs last, after lh exists, because the branch lookup goes through lh.
            AssignDataToComboBoxItemsSourceList();

        }
        #endregion

        #region ------------Assign Combo Box Items source for all the entry screen combo boxes-----------
        /// <summary>
        /// Loads the combo-box source lists; only BranchList is filled here.
        /// </summary>
        private void AssignDataToComboBoxItemsSourceList()
        {
            // Branches come from the Cost_Centre master type; HeaderFillingValues can resolve a
            // BranchId only when it is in this result.
            BranchList = lh.GetTop50MastersFromDataBase(MstTypeId.Cost_Centre, MasterType.Common);
        }
        #endregion

        #region -------------Validation for Entry screens----------------

        //-------------Entry------------
        public bool DoHeaderTransactionValidation()
        {
            // Valid only when all five checks pass: a date string is present, the branch has a
            // name, and the account, contra account and cash account ids are all positive. A zero
            // or negative id on any of the three accounts fails the header.
            bool returnValue = false;
            //Date
            //Branch
            //Account
            //Misc
            //Cash
            if (!string.IsNullOrEmpty(_headerData.DateAsString) &&
                !string.IsNullOrEmpty(_headerData.Branch.Name) && 
                _headerData.Account.Id > 0 &&
                _headerData.ContraAccount.Id > 0 && 
                _headerData.CashAccount.Id > 0)
            {
                // Reached only when every condition above holds; there is no partial result.
                returnValue = true;
            }

            return returnValue;
        }
        #endregion        

        #region ------------------Fill the edited data to the Voucher Details pane----------------
        /// <summary>
        /// Expects a "Trans" root whose children each carry optional VoucherNo and TransId
        /// attributes and contain Header, Products and Summary elements. Any other root name leaves
        /// all state unchanged. With several children, the last one's VoucherNo and TransId win,
        /// and each one's Products block reshapes the grid again.
        /// </summary>
        public void FillValuesOfTheTransaction(XElement editedDataXEle, bool requiredClear,bool editMode)
        {
            if (editedDataXEle.Name.ToString() == "Trans")
            {
                foreach (XElement transXEle in editedDataXEle.Elements())
                {
                    // VoucherNo becomes BookingNo, which GetHeaderDataXElement later writes as
                    // "RefBillNo".
                    if (transXEle.Attribute("VoucherNo") != null)
                    {
                        _headerData.BookingNo = transXEle.Attribute("VoucherNo").Value;
                    }
                    // TransId becomes BookingTransId, which GetHeaderDataXElement writes as
                    // "AreaId" and validationForPayment sends as "BookingId".
                    if (transXEle.Attribute("TransId") != null)
                        _headerData.BookingTransId = Convert.ToInt64(transXEle.Attribute("TransId").Value);
                    // Grandchildren are dispatched by name; names other than Header, Products and
                    // Summary are skipped.
                    foreach (XElement transactionDataXEle in transXEle.Elements())
                    {

                        //If data within the Trans element is of the Header element
                        if (transactionDataXEle.Name.ToString() == "Header")
                        {
                            HeaderFilling(transactionDataXEle,editMode);
                        }

                        //If data within the Trans element is of the Items element
                        else if (transactionDataXEle.Name.ToString() == "Products")
                        {
                            // requiredClear selects whether the grid is emptied or only its last
                            // row is dropped before the booking rows are added.
                            BodyFilling(transactionDataXEle, requiredClear);

                        }

                        //If data within the Trans element is of the Summary element
                        else if (transactionDataXEle.Name.ToString() == "Summary")
                        {
                            SummaryFilling(transactionDataXEle);
                        }

                    }
                }
            }
        }

        /// <summary>
        /// Asks the database for payments recorded against the current booking and adds them to
        /// PaidAmount. Each call adds again to whatever PaidAmount already holds.
        /// </summary>
        public void validationForPayment()
        { 
                            //--get paidamount and balance from sales details
                            XElement CalcView1 =
                            new XElement("Voucher",
                                    new XElement("VoucherData",
                                    new XAttribute("MenuItemId",Convert.ToInt32(MenuItemId.Sales_Entry)), 
                                    new XAttribute("BookingId", _headerData.BookingTransId)
                                ));
                            // Sends a Voucher/VoucherData request carrying the Sales_Entry menu id
                            // and BookingTransId to POS_VoucherCalcReport, tagged with the
                            // Account_Receivables transaction type, and gets the reply back as a
                            // string.
                            String prodresult1 = dch.GetResultFromDataBase(SPName.POS_VoucherCalcReport.ToString(), CalcView1, TransType.Account_Receivables.ToString());

                            // A null or empty reply leaves PaidAmount and Balance untouched.
                            if (!string.IsNullOrEmpty(prodresult1))
                            {
                                XElement CalcView2 = XElement.Parse(prodresult1);

                                // Only direct children of the parsed root that are named "Voucher"
                                // are read.
                                foreach (XElement salesBookSummaryXEle1 in CalcView2.Elements())
                                {
                                    if (salesBookSummaryXEle1.Name.ToString() == "Voucher")
                                    {
                                        // Every Voucher element must carry a Payment attribute, or
                                        // reading .Value throws.
                                        decimal payment = Convert.ToDecimal(salesBookSummaryXEle1.Attribute("Payment").Value);
                                        // Zero payments are skipped, so they change neither
                                        // PaidAmount nor Balance.
                                        if(payment!=0)
                                        {
                                            // Example: PaidAmount 100 and two Voucher rows with
                                            // Payment 50 (Balance 350) and Payment 20 (Balance
                                            // 330) give PaidAmount 170 and Balance 330.
                                            _headerData.PaidAmount = _headerData.PaidAmount + Convert.ToDecimal(salesBookSummaryXEle1.Attribute("Payment").Value);
                                            // Balance is overwritten rather than summed, so the
                                            // last non-zero Voucher row sets it.
                                            _headerData.Balance = Convert.ToDecimal(salesBookSummaryXEle1.Attribute("Balance").Value);
                                        }
                                    }
                                }
                            }
        }

        /// <summary>
        /// Reads a booking's header into _headerData. Every HeaderData child must carry all the
        /// attributes read here, or .Value throws; editMode is not used in this method.
        /// </summary>
        private void HeaderFilling(XElement headerXEle,bool editMode)
        {
            foreach (XElement headerDataXEle in headerXEle.Elements())
            {
                // Account ids that are not 0 are looked up in CustomersList; an id that is not in
                // the list makes ToList()[0] throw.
                if (Convert.ToInt64(headerDataXEle.Attribute("AccountId").Value) != 0)
                    _headerData.Account = CustomersList.Where(x => x.Id.Equals(Convert.ToInt64(headerDataXEle.Attribute("AccountId").Value))).ToList()[0];
                // Only positive ids are fetched; 0 or a negative id keeps the current contra
                // account.
                if (Convert.ToInt64(headerDataXEle.Attribute("ContraAccountId").Value) > 0)
                {
                    CommonMstData contra_Account = lh.GetMasterDataFromDataBaseUsingMstId(headerDataXEle.Attribute("ContraAccountId").Value);
                    _headerData.ContraAccount = contra_Account;
                }
                // The cash account is stored under the "VATAccountId" attribute, matching what
                // GetHeaderDataXElement writes.
                if (Convert.ToInt64(headerDataXEle.Attribute("VATAccountId").Value) > 0)
                {
                    CommonMstData cash_account = lh.GetMasterDataFromDataBaseUsingMstId(headerDataXEle.Attribute("VATAccountId").Value);
                    _headerData.CashAccount = cash_account;
                }
                // Contact fields are stored under reused names: MobileNo in "Broker", Email in
                // "Waybill" and Cname in "Vehicle", mirroring GetHeaderDataXElement.
                _headerData.MobileNo = headerDataXEle.Attribute("Broker").Value;
                _headerData.Email = headerDataXEle.Attribute("Waybill").Value;
                _headerData.Cname = headerDataXEle.Attribute("Vehicle").Value;                
                _headerData.Remarks = headerDataXEle.Attribute("Remarks").Value;
            }
        }

       /// <summary>
       /// Builds grid rows from a booking's ProductsData elements. When clearingRequired is false
       /// it drops only the last row, and if the grid is empty, RemoveAt(-1) throws.
       /// </summary>
       private void BodyFilling(XElement itemsXEle, bool clearingRequired)
        {
           
            //if a new record is added from a DC to a INVOICE , it will remove the last empty line of the grid
            if (clearingRequired)
            { _bodyDataSource.Clear(); }
            else
            { _bodyDataSource.RemoveAt(_bodyDataSource.Count - 1); }

            // Children with other names are ignored; each ProductsData adds exactly one row.
            foreach (XElement itemsDataXEle in itemsXEle.Elements())
            {
                if (itemsDataXEle.Name.ToString() == "ProductsData")
                {                    
                    
                    // Each row gets a reference to this view model.
                    DeliveryBodyData _newitemRow = new DeliveryBodyData(this);

                    // The product is found in the session master list by ProductId; no match makes
                    // ToList()[0] throw.
                    _newitemRow.Item = TalleTor.Constants.LoginUserSession._LoginMstDataList.Where(x => x.Id.Equals(Convert.ToInt64(itemsDataXEle.Attribute("ProductId").Value))).ToList()[0];
                    // The booking's row number is kept so it can be written back as "RNo" in
                    // GetItemsDataXElementRowWise.
                    _newitemRow.BookingRNo=Convert.ToInt32(itemsDataXEle.Attribute("RNo").Value);
                    _newitemRow.BookingQty = Convert.ToDecimal(itemsDataXEle.Attribute("Qty").Value);
                    // Date1 must parse as a date with Convert.ToDateTime, or the load stops with a
                    // FormatException.
                    _newitemRow.DeliveryDate = Convert.ToDateTime(itemsDataXEle.Attribute("Date1").Value);
                    _newitemRow.LineInfo = Convert.ToString(itemsDataXEle.Attribute("LineInfo").Value);
                    _newitemRow.Transid = Convert.ToInt64(itemsDataXEle.Attribute("TransId").Value);
                    
                    // PendingId links the row to its outstanding booking balance; only rows with a
                    // positive value produce pending-setoff entries.
                    _newitemRow.Pendingid = Convert.ToInt64(itemsDataXEle.Attribute("PendingId").Value);
                    // Bookings store the outstanding quantity as "PendingBalanceQty"; a saved
                    // delivery stores it as "CF", which BodyFillingValues reads.
                    _newitemRow.PendingQty = Convert.ToDecimal(itemsDataXEle.Attribute("PendingBalanceQty").Value);

                    // The delivery quantity starts at the full pending balance, e.g. 40 ordered
                    // with 15 pending gives a DeliveryQty of 15.
                    _newitemRow.DeliveryQty = _newitemRow.PendingQty;

                    
                    _bodyDataSource.Add(_newitemRow);
                }
            }
        }


        /// <summary>
        /// Copies bill totals from a booking's SummaryData. The booking's "Payment" goes into
        /// PaidAmount here, while the edit path reads PaidAmount from "Adjusted".
        /// </summary>
        private void SummaryFilling(XElement headerXEle)
        {
            foreach (XElement summaryDataXele in headerXEle.Elements())
            {
                if (summaryDataXele.Name.ToString() == "SummaryData")
                {
                    // If several SummaryData elements are present, the last one's values remain.
                    _headerData.TotalValue = Convert.ToDecimal(summaryDataXele.Attribute("BillValue").Value);
                    _headerData.PaidAmount = Convert.ToDecimal(summaryDataXele.Attribute("Payment").Value);
                    _headerData.Balance = Convert.ToDecimal(summaryDataXele.Attribute("Balance").Value);
                }
            }
        }
        #endregion

        #region--------------Get the xml as root string for the header, body and summary XML------------

        /// <summary>
        /// Builds the Header/HeaderData element for saving; most attributes are fixed at 0 or the
        /// current date. Branch, Account, ContraAccount and CashAccount are dereferenced, so each
        /// must be set before this is called.
        /// </summary>
        public XElement GetHeaderDataXElement()
        {
            XElement headerXEle = new XElement("Header");
            // Date uses yyyy-MM-dd, while DueDate gets DateTime.Now as a DateTime value that
            // XAttribute formats itself. BookingTransId goes into "AreaId" and BookingNo into
            // "RefBillNo", and HeaderFillingValues reads both back from those same attributes.
            XElement headerDataXEle = new XElement("HeaderData",
                                                   new XAttribute("MenuItemId", _menuItemId),
                                                    new XAttribute("TransId", _transId),
                                                    new XAttribute("Date", _headerData.Date.ToString("yyyy-MM-dd")),
                                                    new XAttribute("DueDate", DateTime.Now),
                                                    new XAttribute("BranchId", _headerData.Branch.Id),
                                                    new XAttribute("LocationId", 0),
                                                    new XAttribute("WarehouseId", 0),
                                                    new XAttribute("AccountId", _headerData.Account.Id),
                                                    new XAttribute("ContraAccountId", _headerData.ContraAccount.Id),
                                                    new XAttribute("VATAccountId",_headerData.CashAccount.Id),
                                                    new XAttribute("RoundoffAccountId", 0),
                                                    new XAttribute("TaxTypeId", 0),
                                                    new XAttribute("PriceListId", 0),
                                                    new XAttribute("AgentId", 0),
                                                    new XAttribute("TransporterId", 0),
                                                    new XAttribute("VoucherTypeId", 0),
                                                    new XAttribute("ExecutiveId", 0),
                                                    new XAttribute("DepartmentId", 0),
                                                    new XAttribute("DivisionId", 0),
                                                    new XAttribute("ProjectId", 0),
                                                    new XAttribute("ProfitCentreId", 0),
                                                    new XAttribute("CostCentreId", 0),
                                                    new XAttribute("AreaId",_headerData.BookingTransId),
                                                    new XAttribute("BeatId", 0),
                                                    new XAttribute("RouteId",0),
                                            new XAttribute("OrderVNoId", 0),
                                            new XAttribute("MRVNoId", 0),
                                            new XAttribute("RefBillNo",_headerData.BookingNo),
                                            new XAttribute("RefBillDate",DateTime.Now.ToString("yyyy-MM-dd")),
                                            new XAttribute("LRNo", 0),
                                            new XAttribute("LRDate", DateTime.Now.ToString("yyyy-MM-dd")),
                                            new XAttribute("Remarks", _headerData.Remarks),
                                             new XAttribute("CSTAccountId", 0),
                                            new XAttribute("TaxClassId",0),
                                            new XAttribute("ServiceTaxAccountId", 0),
                                            new XAttribute("BEDAccountId", 0),
                                            new XAttribute("EdCessAccountId",0),
                                            new XAttribute("SHEdCessAccountId", 0),
                                                   new XAttribute("Broker", _headerData.MobileNo),
                                                    new XAttribute("Waybill", _headerData.Email),
                                                    new XAttribute("Vehicle", _headerData.Cname),
                                                    new XAttribute("Driver", _headerData.CashAccount),
                                                    new XAttribute("CurrencyId", 0),
                                                    new XAttribute("ExchangeRateTypeId", 0),
                                                    new XAttribute("ExchangeRate", 0),
                                                    new XAttribute("BinId", 0),
                                                    new XAttribute("BRSStatus", string.Empty),
                                                    new XAttribute("BRSClearDate", LoginUserSession._defaultDate)
                                                );
            // The HeaderData element is the only child of Header, which is the shape
            // HeaderFillingValues loops over.
            headerXEle.Add(headerDataXEle);
            return headerXEle;
        }

        /// <summary>
        /// Builds the Summary/SummaryData element; only the last six money attributes carry header
        /// values, and the rest are 0.
        /// </summary>
        public XElement GetSummaryDataXElement()
        {
            XElement summaryXEle = new XElement("Summary");
            // Screen values are stored under reused attribute names: PaidAmount in "Adjusted",
            // AmountDue in "BillDiscRate" and Refund in "BillDisc". SummaryFillingProcess reads
            // them back with the same pairing.
            XElement summaryDataXEle = new XElement("SummaryData",
                                                   new XAttribute("MenuItemId", _menuItemId),
                                                    new XAttribute("TransId", _transId),
                                                    new XAttribute("Qty", 0),
                                                    new XAttribute("QtyInBase", 0),
                                                    new XAttribute("Gross", 0),
                                                    new XAttribute("Disc", 0),
                                                    new XAttribute("AddlDisc", 0),
                                                    new XAttribute("GrossMinusDisc", 0),
                                            new XAttribute("AssVal", 0),
                                            new XAttribute("ServiceTax",0),
                                            new XAttribute("BED", 0),
                                            new XAttribute("EdCess",0),
                                            new XAttribute("SHEdCess", 0),
                                            new XAttribute("CST",0),
                                            new XAttribute("VAT", 0),
                                            new XAttribute("AddlVAT", 0),
                                            new XAttribute("Net", 0),
                                            new XAttribute("Charges",0),
                                            new XAttribute("Deductions",0),
                                            new XAttribute("RoundoffTypeId", 0),
                                            new XAttribute("Roundoff", 0),
                                                    new XAttribute("BillValue", _headerData.TotalValue),
                                                    new XAttribute("Adjusted", _headerData.PaidAmount),
                                                    new XAttribute("Payment", _headerData.Payment),
                                                    new XAttribute("Balance", _headerData.Balance),                                                   
                                                    new XAttribute("BillDiscRate",_headerData.AmountDue),
                                                    new XAttribute("BillDisc",_headerData.Refund),
                                                    new XAttribute("TDS", 0),
                                                    new XAttribute("OtherCosts",0)
                                                );
            summaryXEle.Add(summaryDataXEle);
            return summaryXEle;
        }

        /// <summary>
        /// Writes one ProductsData element per grid row, in grid order, under a Products root; an
        /// empty grid gives an empty Products element.
        /// </summary>
        public XElement GetItemsDataXElementRowWise()
        {
            XElement itemRowsXele = new XElement("Products");
            int Rowsno = 0;
            // Every row's Item must be set, because Item.Id is read for ProductId.
            foreach (DeliveryBodyData itemRow in _bodyDataSource)
            {
                Rowsno++;
                // Quantities use reused names: BookingQty in "Qty", PendingQty in "CF" and
                // DeliveryQty in "FreeCF". "RNo" is the booking's row number, not this grid
                // position, and every row repeats the header's contra account id.
                XElement itemRowXele = new XElement("ProductsData",
                                                    new XAttribute("MenuItemId", _menuItemId),
                                                    new XAttribute("TransId", _transId),
                                                    new XAttribute("RNo", itemRow.BookingRNo),
                                                    new XAttribute("PendingId", itemRow.Pendingid),
                                                    new XAttribute("ProductId", itemRow.Item.Id),
                                                    new XAttribute("ContraAccountId",_headerData.ContraAccount.Id),
                                                    new XAttribute("UnitId", 0),
                                                    new XAttribute("Qty", itemRow.BookingQty),
                                                    new XAttribute("CF", itemRow.PendingQty),
                                                    new XAttribute("FreeUnitId", 0),
                                                    new XAttribute("FreeCF", itemRow.DeliveryQty),
                                                    new XAttribute("FreeQty", 0),
                                                    new XAttribute("MRP", 0),
                                                    new XAttribute("MRPAmount",0),
                                                    new XAttribute("Rate", 0),
                                                    new XAttribute("Gross",0),
                                                    new XAttribute("DiscRate",0),
                                                    new XAttribute("Disc",0),
                                                    new XAttribute("AddlDiscRate",0),
                                                    new XAttribute("AddlDisc",0),
                                                    new XAttribute("GrossMinusDisc",0),
                                                    new XAttribute("AssVal",0),
                                            new XAttribute("ServiceTaxRate",0),
                                            new XAttribute("ServiceTax",0),
                                                   new XAttribute("BEDRate",0),
                                                    new XAttribute("BED",0.0),
                                                    new XAttribute("EdCessRate", 0),
                                                    new XAttribute("EdCess",0),
                                                    new XAttribute("SHEdCessRate", 0),
                                                    new XAttribute("SHEdCess",0),
                                                    new XAttribute("CSTRate", 0),
                                                    new XAttribute("CST",0.0),
                                                    new XAttribute("VATRate",0.0),
                                                    new XAttribute("VAT",0.0),
                                                    new XAttribute("Net", 0.0),
                                                    new XAttribute("LocationId",0),
                                                    new XAttribute("WarehouseId", 0),
                                            new XAttribute("AgentId",0),
                                            new XAttribute("TransporterId", 0),
                                            new XAttribute("ExecutiveId",0),
                                            new XAttribute("DepartmentId",0),
                                            new XAttribute("DivisionId",0),
                                            new XAttribute("ProjectId",0),
                                            new XAttribute("ProfitCentreId", 0),
                                            new XAttribute("CostCentreId", 0),
                                            new XAttribute("BinId",0),
                                            new XAttribute("AreaId",0),
                                            new XAttribute("BeatId",0),
                                            new XAttribute("RouteId",0),                                           
                                            new XAttribute("LineInfo",itemRow.LineInfo),
                                            new XAttribute("SizeId",0),
                                            new XAttribute("ColorId",0),
                                            new XAttribute("DueDate",  DateTime.Now.ToString("yyyy-MM-dd")),
                                            new XAttribute("Narration1", string.Empty),
                                            new XAttribute("Narration2", string.Empty),
                                            new XAttribute("Narration3", string.Empty),
                                            new XAttribute("Narration4", string.Empty),
                                                    new XAttribute("Narration5", string.Empty),
                                                    new XAttribute("Date1", itemRow.DeliveryDate.ToString("yyyy-MM-dd")),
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
                                                    new XAttribute("RackId",0),
                                                    new XAttribute("StyleNo", string.Empty),
                                                      new XAttribute("UPLUG", 0)
                                                  );
                // Rows are appended in the same order as _bodyDataSource, so BodyFillingValues
                // rebuilds them in that order.
                itemRowsXele.Add(itemRowXele);

            }
            return itemRowsXele;
        }

        /// <summary>
        /// Builds the Ledger element with up to two entries through VoucherDataHelper; when both
        /// TotalValue and Payment are 0 or less, the element is empty.
        /// </summary>
        public XElement GetLedgerDataXElementForDelivery()
        {
            XElement ledgerXele = new XElement("Ledger");
            // Bill entry: the account is paired with the contra account, and TotalValue is passed
            // in two amount slots, e.g. a TotalValue of 500 gives one entry carrying 500 twice.
            if(_headerData.TotalValue > 0)
            new VoucherDataHelper().AddLedgerDataXElement(ledgerXele, _menuItemId, _transId, 1, _headerData.DateAsString, _headerData.Branch.Id, _headerData.Account.Id, _headerData.ContraAccount.Id, _headerData.TotalValue, 0, string.Empty,0, _headerData.TotalValue, 0);
            // Payment entry: the account is paired with the cash account, and Payment is passed in
            // the second and last amount slots, where the bill entry has zeros.
            if(_headerData.Payment > 0)
            new VoucherDataHelper().AddLedgerDataXElement(ledgerXele, _menuItemId, _transId, 1, _headerData.DateAsString, _headerData.Branch.Id, _headerData.Account.Id, _headerData.CashAccount.Id,0, _headerData.Payment, string.Empty, 0, 0, _headerData.Payment);
            return ledgerXele;
        }

        /// <summary>
        /// Lists how much of each pending booking line this delivery consumes; rows whose Pendingid
        /// is 0 or less are left out.
        /// </summary>
        public XElement GetPendingSetoffDataXElement()
        {
            XElement pendingSetoffXele = new XElement("PendingSetoff");
            // Counts only the rows that are written, so RNo here is 1..n over the included rows;
            // rows with Pendingid 5, 0 and 7 give RNo 1 and 2.
            int Rowsno = 0;
            foreach (DeliveryBodyData itemRow in _bodyDataSource)
            {
                if (itemRow.Pendingid > 0)
                {
                    Rowsno++;
                    // The amount set off is the row's DeliveryQty, not its booking or pending
                    // quantity.
                    XElement pendingSetoffDataXEle = new XElement("PendingSetoffData",
                                                                new XAttribute("PendingId", itemRow.Pendingid),
                                                    new XAttribute("MenuItemId", _menuItemId),
                                                    new XAttribute("TransId", _transId),
                                                    new XAttribute("RNo", Rowsno),
                                                    new XAttribute("PendingSetoffValue", itemRow.DeliveryQty)

                                                    );
                    pendingSetoffXele.Add(pendingSetoffDataXEle);
                }      


            }
            return pendingSetoffXele;
           
        }

        /// <summary>
        /// Reloads a saved delivery. It reads grandchildren of the "Trans" root through
        /// Elements().Elements(), so the intermediate level's attributes are not read, and the
        /// whole transaction element's children are flattened into one pass.
        /// </summary>
        public void FillValuesOfTheTransactionForTheEditedVoucherNo(XElement editedDataXEle,bool requiredClear, bool editMode)
        {
            if (editedDataXEle.Name.ToString() == "Trans")
            {
                foreach (XElement transactionDataXEle in editedDataXEle.Elements().Elements())
                {

                    //If data within the Trans element is of the Header element
                    if (transactionDataXEle.Name.ToString() == "Header")
                    {
                        // editMode decides whether the stored TransId is kept or reset to 0.
                        HeaderFillingValues(transactionDataXEle, editMode);
                    }

                    //If data within the Trans element is of the Items element
                    else if (transactionDataXEle.Name.ToString() == "Products")
                    {
                        // Uses the same clear-or-drop-last rule as BodyFilling, with the same
                        // exception on an empty grid when clearing is not requested.
                        BodyFillingValues(transactionDataXEle, requiredClear);

                    }

                    //If data within the Trans element is of the Summary element
                    else if (transactionDataXEle.Name.ToString() == "Summary")
                    {
                        SummaryFillingProcess(transactionDataXEle);
                    }
                }
            }
        }

        /// <summary>
        /// Reads a saved HeaderData element back into _headerData, mirroring GetHeaderDataXElement,
        /// and also sets _transId.
        /// </summary>
        public void HeaderFillingValues(XElement headerXEle, bool editMode)
        {
            foreach (XElement headerDataXEle in headerXEle.Elements())
            {
                // In edit mode the stored TransId is kept; otherwise _transId becomes 0, so every
                // element built afterwards carries TransId 0.
                if (editMode)
                    _transId = Convert.ToInt64(headerDataXEle.Attribute("TransId").Value);
                else
                    _transId = 0;

                // Branches are resolved from BranchList, which holds only the branches loaded at
                // construction; an unknown non-zero id throws.
                if (Convert.ToInt64(headerDataXEle.Attribute("BranchId").Value) != 0)
                    _headerData.Branch = BranchList.Where(x => x.Id.Equals(Convert.ToInt64(headerDataXEle.Attribute("BranchId").Value))).ToList()[0];
                if (Convert.ToInt64(headerDataXEle.Attribute("AccountId").Value) != 0)
                    _headerData.Account = CustomersList.Where(x => x.Id.Equals(Convert.ToInt64(headerDataXEle.Attribute("AccountId").Value))).ToList()[0];
                if (Convert.ToInt64(headerDataXEle.Attribute("ContraAccountId").Value) > 0)
                {
                    CommonMstData contra_Account = lh.GetMasterDataFromDataBaseUsingMstId(headerDataXEle.Attribute("ContraAccountId").Value);
                    _headerData.ContraAccount = contra_Account;
                }
                // The cash account comes back from "VATAccountId", mirroring the writer.
                if (Convert.ToInt64(headerDataXEle.Attribute("VATAccountId").Value) > 0)
                {
                    CommonMstData cash_account = lh.GetMasterDataFromDataBaseUsingMstId(headerDataXEle.Attribute("VATAccountId").Value);
                    _headerData.CashAccount = cash_account;
                }
                // Reads contact fields back from Broker, Waybill and Vehicle, the same pairing
                // GetHeaderDataXElement writes.
                _headerData.MobileNo = headerDataXEle.Attribute("Broker").Value;
                _headerData.Email = headerDataXEle.Attribute("Waybill").Value;
                _headerData.Cname = headerDataXEle.Attribute("Vehicle").Value;
                // BookingTransId comes from "AreaId" only when that attribute exists and is not
                // the string "0", so an AreaId of 0 keeps the previous BookingTransId.
                if (headerDataXEle.Attribute("AreaId") != null && headerDataXEle.Attribute("AreaId").Value != "0")
                    _headerData.BookingTransId = Convert.ToInt64(headerDataXEle.Attribute("AreaId").Value);
                _headerData.Remarks = headerDataXEle.Attribute("Remarks").Value;
                _headerData.BookingNo = string.Empty;
                // RefBillNo holds the booking number written by GetHeaderDataXElement.
                _headerData.BookingNo = headerDataXEle.Attribute("RefBillNo").Value;

            }
        }

        /// <summary>
        /// Rebuilds grid rows from a saved Products element, restoring each row's stored quantities
        /// instead of recalculating them.
        /// </summary>
        public void BodyFillingValues(XElement itemsXEle, bool clearingRequired)
        {
            
            //if a new record is added from a DC to a INVOICE , it will remove the last empty line of the grid
            if (clearingRequired)
            { _bodyDataSource.Clear(); }
            else
            { _bodyDataSource.RemoveAt(_bodyDataSource.Count - 1); }
            // Each ProductsData child adds one row, in document order; children with other names
            // are skipped.
            foreach (XElement itemsDataXEle in itemsXEle.Elements())
            {
                if (itemsDataXEle.Name.ToString() == "ProductsData")
                {                   
                    DeliveryBodyData _newitemRow = new DeliveryBodyData(this);
                    _newitemRow.Item = TalleTor.Constants.LoginUserSession._LoginMstDataList.Where(x => x.Id.Equals(Convert.ToInt64(itemsDataXEle.Attribute("ProductId").Value))).ToList()[0];
                    _newitemRow.BookingRNo = Convert.ToInt32(itemsDataXEle.Attribute("RNo").Value);
                    _newitemRow.BookingQty = Convert.ToDecimal(itemsDataXEle.Attribute("Qty").Value);
                    _newitemRow.Pendingid = Convert.ToInt64(itemsDataXEle.Attribute("PendingId").Value);
                    // Pending and delivery quantities come back from "CF" and "FreeCF", where
                    // GetItemsDataXElementRowWise stored them. Unlike the booking path,
                    // DeliveryQty is not reset to PendingQty.
                    _newitemRow.PendingQty = Convert.ToDecimal(itemsDataXEle.Attribute("CF").Value);
                    _newitemRow.DeliveryQty = Convert.ToDecimal(itemsDataXEle.Attribute("FreeCF").Value);
                    // Date1 holds the delivery date written in yyyy-MM-dd form.
                    _newitemRow.DeliveryDate = Convert.ToDateTime(itemsDataXEle.Attribute("Date1").Value);
                    _newitemRow.LineInfo = Convert.ToString(itemsDataXEle.Attribute("LineInfo").Value);
                    
                    _bodyDataSource.Add(_newitemRow);
                }
            }
        }
        /// <summary>
        /// Reads a saved SummaryData element into _headerData, reversing the attribute pairing used
        /// in GetSummaryDataXElement.
        /// </summary>
        public void SummaryFillingProcess(XElement headerXEle)
        {
            foreach (XElement summaryDataXele in headerXEle.Elements())
            {
                if (summaryDataXele.Name.ToString() == "SummaryData")
                {
                    _headerData.TotalValue = Convert.ToDecimal(summaryDataXele.Attribute("BillValue").Value);
                    // PaidAmount comes from "Adjusted", not "Payment", and Payment is restored
                    // separately below.
                    _headerData.PaidAmount = Convert.ToDecimal(summaryDataXele.Attribute("Adjusted").Value);
                    _headerData.Balance = Convert.ToDecimal(summaryDataXele.Attribute("Balance").Value);
                    _headerData.Payment = Convert.ToDecimal(summaryDataXele.Attribute("Payment").Value);
                    // AmountDue and Refund come back from the BillDiscRate and BillDisc attributes
                    // where they were stored.
                    _headerData.AmountDue = Convert.ToDecimal(summaryDataXele.Attribute("BillDiscRate").Value);
                    _headerData.Refund = Convert.ToDecimal(summaryDataXele.Attribute("BillDisc").Value);
                }
            }
        }
        #endregion

    }
}
