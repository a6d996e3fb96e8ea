/*
 * Holds the state behind a cheque or cash deposit entry screen. That state is the header fields, a
 * grid of body rows kept ending in a blank entry row, and one footer object of totals exposed
 * through a single-item collection. To save, callers validate the header and body, then build
 * Header, FHeader and Accounts XML elements from the current values. To load, a saved voucher's
 * XML is read back into the same fields through the same attribute names. GetCashDenomination
 * instead fills the grid with denomination rows fetched from the database. Each method that
 * rebuilds the grid re-adds the blank last row, and both accounts builders and both body
 * validations skip that last row.
 */
using TalleTor.Constants;
using TalleTor.LandevelEnums;
using TalleTor.Helpers;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Xml.Linq;

namespace PrivoLia
{
    public class ChequeDepositsViewModel
    {
        /// <summary>
        /// Written unchanged as the MenuItemId attribute of every header and accounts element the
        /// class builds.
        /// </summary>
        private int _menuItemId;
        /// <summary>
        /// Declared long although the constructor takes an int. HeaderFillingValues overwrites it
        /// from the TransId attribute in edit mode and sets it to 0 otherwise.
        /// </summary>
        public long _transId;
        public ChequeDepositsHeaderData _headerData;
        /// <summary>
        /// By convention the last row is a blank entry row. The accounts builders and the body
        /// validations never look at it, so any code that rebuilds this list must append one at the
        /// end.
        /// </summary>
        public ObservableCollection<ChequeDepositsBodyData> _bodyDataSource;
        public ChequeDepositsSummaryData _footerData;
        /// <summary>
        /// Contains only the _footerData object, so totals written by UpdateFooterData show through
        /// this collection without re-adding anything.
        /// </summary>
        public ObservableCollection<ChequeDepositsSummaryData> _footerDataSource;

        private ListHelper lh;

        /// <summary>
        /// Starts empty and is handed to the branch check in HeaderFillingValues, so callers fill
        /// it before loading saved data.
        /// </summary>
        public List<CommonMstData> BranchList;

        /// <summary>
        /// Leaves the grid with one blank entry row and the footer collection holding the footer
        /// object, the same shape ClearingAccountsBodyValues restores later.
        /// </summary>
        public ChequeDepositsViewModel(int menuItemId, int transId)
        {
            _menuItemId = menuItemId;
            _transId = transId;
            lh = new ListHelper();
            _headerData = new ChequeDepositsHeaderData();
            _bodyDataSource = new ObservableCollection<ChequeDepositsBodyData>();
            _bodyDataSource.Add(new ChequeDepositsBodyData(this));
            _footerData = new ChequeDepositsSummaryData();
            _footerDataSource = new ObservableCollection<ChequeDepositsSummaryData>();
            _footerDataSource.Add(_footerData);
            BranchList = new List<CommonMstData>();
        }

        public XElement GetHeaderDataXElement()
        {
            XElement header = new XElement("Header");

            // Only menu, transaction, date, branch and the two account fields carry screen values;
            // the rest are fixed zeros, empty strings or the session default date. The account
            // name travels in RefBillNo and the account number in LRNo, and HeaderFillingValues
            // reads them back from those same attributes, so both sides must change together.
            XElement hd = new XElement("HeaderData",
                              new XAttribute("MenuItemId", _menuItemId),
                              new XAttribute("TransId", _transId),
                              new XAttribute("Date", _headerData.DateAsString),
                              new XAttribute("DueDate", string.Empty),
                              new XAttribute("BranchId", _headerData.Branch.Id),
                              new XAttribute("LocationId", 0),
                              new XAttribute("AccountId", 0),
                              new XAttribute("ContraAccountId", 0),
                              new XAttribute("VATAccountId", 0),
                              new XAttribute("RoundoffAccountId", 0),
                              new XAttribute("VoucherTypeId", 0),
                              new XAttribute("ExecutiveId", 0),
                              new XAttribute("DepartmentId", 0),
                              new XAttribute("DivisionId", 0),
                              new XAttribute("ProjectId", 0),
                              new XAttribute("ProfitCentreId", 0),
                              new XAttribute("CostCentreId", 0),
                              new XAttribute("WarehouseId", 0),
                              new XAttribute("AreaId", 0),
                              new XAttribute("BeatId", 0),
                              new XAttribute("RouteId", 0),
                              new XAttribute("TaxTypeId", 0),
                              new XAttribute("PriceListId", 0),
                              new XAttribute("AgentId", 0),
                              new XAttribute("TransporterId", 0),
                              new XAttribute("OrderVNoId", 0),
                              new XAttribute("MRVNoId", 0),
                              new XAttribute("RefBillNo", _headerData.NameOfAccount),
                              new XAttribute("RefBillDate", LoginUserSession._defaultDate),
                              new XAttribute("LRNo", _headerData.AccountNo),//Adding AccountNumber to LR No
                              new XAttribute("LRDate", LoginUserSession._defaultDate),
                              new XAttribute("Remarks", string.Empty),
                              new XAttribute("CSTAccountId", 0),
                              new XAttribute("TaxClassId", 0),
                              new XAttribute("ServiceTaxAccountId", 0),
                              new XAttribute("BEDAccountId", 0),
                              new XAttribute("EdCessAccountId", 0),
                              new XAttribute("SHEdCessAccountId", 0),
                              new XAttribute("Broker", string.Empty),
                              new XAttribute("Waybill", string.Empty),
                              new XAttribute("Vehicle", string.Empty),
                              new XAttribute("Driver", string.Empty),
                              new XAttribute("CurrencyId", 0),
                              new XAttribute("ExchangeRateTypeId", 0),
                              new XAttribute("ExchangeRate", 0.00M),
                              new XAttribute("BinId", 0),
                              new XAttribute("BRSStatus", string.Empty),
                              new XAttribute("BRSClearDate", LoginUserSession._defaultDate)
                          );
            header.Add(hd);

            return header;
        }

        /// <summary>
        /// The arguments are positional, so their order must match the parameter list of
        /// GetFHeaderXElement. The session default date is passed as yyyy-MM-dd text here, whereas
        /// GetHeaderDataXElement hands the DateTime itself to XAttribute.
        /// </summary>
        public XElement GetFHeaderDataXElement()
        {
            VoucherDataHelper fHeaderDataHelper = new VoucherDataHelper();
            return fHeaderDataHelper.GetFHeaderXElement(
                    _transId,
                    _headerData.DateAsString,
                    _headerData.Branch.Id,
                    0,
                    0,
                    0,
                    0,
                    _headerData.NameOfAccount,
                    LoginUserSession._defaultDate.ToString("yyyy-MM-dd"),
                    0,
                    string.Empty
                    );
        }

        /// <summary>
        /// Emits one AccountsData element per row except the last. With three rows, itemCount
        /// becomes 1 and 2 for the first two, and the third fails 2 &lt; 2. An empty or one-row
        /// grid yields an empty Accounts element. Only the last position is skipped, so a blank row
        /// in the middle is still written.
        /// </summary>
        public XElement GetAccountsDataXElement()
        {
            XElement accounts = new XElement("Accounts");
            int itemCount = 0;
            foreach (ChequeDepositsBodyData item in _bodyDataSource)
            {
                if (itemCount < (_bodyDataSource.Count - 1))
                {
                    itemCount++;
                    // Renumbers each emitted row from 1 as a side effect, so RNo on the rows
                    // matches ChitNo in the XML after every build.
                    item.RNo = itemCount;
                    // Drawer goes in ChitName, ChequeNo in MemberName, Qty in Raised, Rate in
                    // Payable, Amount in Receivable, Bank in InstrumentNo and Town in
                    // InstrumentDetails. BodyFillingValues reads these same names back.
                    XElement acc = new XElement("AccountsData",
                                      new XAttribute("MenuItemId", _menuItemId),//1
                                      new XAttribute("TransId", _transId),//2
                                      new XAttribute("Date", LoginUserSession._defaultDate),//3

                                      new XAttribute("BranchId", _headerData.Branch.Id),//4

                                      new XAttribute("AgentId", 0),
                                      new XAttribute("Commission", 0),
                                      new XAttribute("CommValue", 0.00M),

                                      new XAttribute("ChitName", item.Drawer),
                                      new XAttribute("ChitNameId", 0),
                                      new XAttribute("ChitNo", itemCount),
                                      new XAttribute("ChitValue", 0.00M),

                                      new XAttribute("MemberId", 0),
                                      new XAttribute("MemberName", item.ChequeNo),//CHeqeNo
                                      new XAttribute("MstId", 0),
                                      new XAttribute("Raised", item.Qty),//Qty 
                                      new XAttribute("Payable", item.Rate),//Rate

                                      new XAttribute("Receivable", item.Amount),//Amount
                                      new XAttribute("Payment", 0.00M),

                                      new XAttribute("PaymentId", 0),

                                      new XAttribute("InstrumentNo", item.Bank),//BankNAme
                                      new XAttribute("InstrumentDate", LoginUserSession._defaultDate),

                                      new XAttribute("Balance", 0.00M),

                                      new XAttribute("InstrumentDetails", item.Town)

                                      );
                    accounts.Add(acc);
                }
            }
            return accounts;
        }

        /// <summary>
        /// Same layout, last-row skip and renumbering as GetAccountsDataXElement, but ChitName
        /// comes from CurrencyNote. BodyFillingValues copies ChitName into both Drawer and
        /// CurrencyNote, so output from either builder loads back.
        /// </summary>
        public XElement GetAccountsDataXElement1()
        {
            XElement accounts = new XElement("Accounts");
            int itemCount = 0;
            foreach (ChequeDepositsBodyData item in _bodyDataSource)
            {
                if (itemCount < (_bodyDataSource.Count - 1))
                {
                    itemCount++;
                    item.RNo = itemCount;
                    XElement acc = new XElement("AccountsData",
                                      new XAttribute("MenuItemId", _menuItemId),//1
                                      new XAttribute("TransId", _transId),//2
                                      new XAttribute("Date", LoginUserSession._defaultDate),//3

                                      new XAttribute("BranchId", _headerData.Branch.Id),//4

                                      new XAttribute("AgentId", 0),
                                      new XAttribute("Commission", 0),
                                      new XAttribute("CommValue", 0.00M),

                                      new XAttribute("ChitName", item.CurrencyNote),
                                      new XAttribute("ChitNameId", 0),
                                      new XAttribute("ChitNo", itemCount),
                                      new XAttribute("ChitValue", 0.00M),

                                      new XAttribute("MemberId", 0),
                                      new XAttribute("MemberName", item.ChequeNo),//CHeqeNo
                                      new XAttribute("MstId", 0),
                                      new XAttribute("Raised", item.Qty),//Qty 
                                      new XAttribute("Payable", item.Rate),//Rate

                                      new XAttribute("Receivable", item.Amount),//Amount
                                      new XAttribute("Payment", 0.00M),

                                      new XAttribute("PaymentId", 0),

                                      new XAttribute("InstrumentNo", item.Bank),//BankNAme
                                      new XAttribute("InstrumentDate", LoginUserSession._defaultDate),

                                      new XAttribute("Balance", 0.00M),

                                      new XAttribute("InstrumentDetails", item.Town)

                                      );
                    accounts.Add(acc);
                }
            }
            return accounts;
        }

        public void UpdateFooterData()
        {
            // Sums every row, the trailing blank one included, into the single footer object. It
            // must run after any change to Qty or Amount, as FillingValuesForServer does after
            // loading rows.
            _footerData.Qty = _bodyDataSource.Sum(x => x.Qty);
            _footerData.Amount = _bodyDataSource.Sum(x => x.Amount);
        }

        /// <summary>
        /// Clears only the account name and number; date and branch keep their values.
        /// </summary>
        public void ClearingTextFields()
        {
            _headerData.AccountNo = string.Empty;
            _headerData.NameOfAccount = string.Empty;
        }

        /// <summary>
        /// Empties the grid and re-adds the blank entry row; footer totals are not recomputed here.
        /// </summary>
        public void ClearingAccountsBodyValues()
        {
            _bodyDataSource.Clear();
            AddNewRowToTheDataGridWithHeaderMstValues();
        }

        public void AddNewRowToTheDataGridWithHeaderMstValues()
        {
            ChequeDepositsBodyData newRow = new ChequeDepositsBodyData(this);
            _bodyDataSource.Add(newRow);
        }

        /// <summary>
        /// Requires a date string, a branch with a positive Id, an account name and an account
        /// number. The null test on Branch comes before reading Id, so a missing branch returns
        /// false instead of throwing.
        /// </summary>
        public bool DoHeaderTransactionValidation()
        {
            if (!string.IsNullOrEmpty(_headerData.DateAsString) && _headerData.Branch != null && _headerData.Branch.Id > 0 
                && !string.IsNullOrEmpty(_headerData.NameOfAccount) && !string.IsNullOrEmpty(_headerData.AccountNo))//Added Account Number - Bank have
            {
                return true;
            }
            return false;
        }

        /// <summary>
        /// Checks every row except the last: each must have Amount above zero, and at least one
        /// such row must exist. Amounts 100, 0 and a blank row give false at the second row; 100
        /// and a blank row give true. A grid holding only the blank row gives false because
        /// validatedCheck never becomes true.
        /// </summary>
        public bool DoBodyTransactionValidation()
        {
            bool validatedCheck = false;
            int itemCount = 0;
            if (_bodyDataSource.Count > 0)
            {
                foreach (ChequeDepositsBodyData item in _bodyDataSource)
                {
                    itemCount++;
                    // itemCount is incremented before the test, so the row whose count equals
                    // Count, the last one, is never examined.
                    if (itemCount < _bodyDataSource.Count)
                    {
                        if (item.Amount > decimal.Zero)
                        {
                            validatedCheck = true;
                        }
                        else
                        {
                            return false;
                        }
                    }
                }
            }
            return validatedCheck;
        }

        /// <summary>
        /// Same rules as DoBodyTransactionValidation, except a non-last row passes only when both
        /// Qty and Amount are above zero. A row with an Amount but zero Qty fails the whole grid.
        /// </summary>
        public bool DoBodyTransactionValidationForCash()
        {
            bool validatedCheck = false;
            int itemCount = 0;
            if (_bodyDataSource.Count > 0)
            {
                foreach (ChequeDepositsBodyData item in _bodyDataSource)
                {
                    itemCount++;
                    if (itemCount < _bodyDataSource.Count)
                    {
                        if (item.Qty > decimal.Zero && item.Amount > decimal.Zero)
                        {
                            validatedCheck = true;
                        }
                        else
                        {
                            return false;
                        }
                    }
                }
            }
            return validatedCheck;
        }

        public void GetCashDenomination()
        {
            XElement kry1Input = new XElement("Finance");

            // Sends an empty Finance element with the FFinanceTransaction procedure name and the
            // CashDenomination type. The grid is replaced only when the reply is non-empty and has
            // child elements; otherwise existing rows stay as they are.
            var kry1Result = new DataConnHelper().GetResultFromDataBase(
                                                                 SPName.FFinanceTransaction.ToString(),
                                                                 kry1Input,
                                                                 TransType.CashDenomination.ToString()
                                                                 );
            if (!string.IsNullOrEmpty(kry1Result))
            {
                // A non-empty reply must be well-formed XML, otherwise Parse throws before the
                // grid is touched.
                XElement kry1MstElements = XElement.Parse(kry1Result);
                if (kry1MstElements != null && kry1MstElements.HasElements)
                {
                    _bodyDataSource.Clear();
                    // Each child becomes one row, with CurrencyNote taken from its CurrencyNote
                    // attribute and Rate from its Amount attribute; Qty and Amount are not set
                    // here. Convert.ToDecimal uses the current culture, so the Amount text must
                    // match its decimal separator.
                    foreach (XElement abc1 in kry1MstElements.Elements())
                    {
                        ChequeDepositsBodyData accData = new ChequeDepositsBodyData(this);

                        if (abc1.Attribute("CurrencyNote") != null) accData.CurrencyNote = abc1.Attribute("CurrencyNote").Value;
                        if (abc1.Attribute("Amount") != null) accData.Rate = Convert.ToDecimal(abc1.Attribute("Amount").Value);
                        _bodyDataSource.Add(accData);
                    }
                    // Appended after the denominations so the skip-last rules drop this blank row
                    // rather than a real denomination.
                    _bodyDataSource.Add(new ChequeDepositsBodyData(this));
                }
            }
        }

        /// <summary>
        /// requiredClear decides whether the header is read and whether the grid is emptied first.
        /// editMode decides whether the saved TransId and date are kept.
        /// </summary>
        public void FillValuesOfTheTransactionForTheEditedVoucherNo(XElement editedDataXEle, bool requiredClear, bool editMode)
        {
            FillingValuesForServer(editedDataXEle, requiredClear, editMode);
        }

        private void FillingValuesForServer(XElement editedDataXEle, bool requiredClear, bool editMode)
        {
            // Walks the root's children and then their children, so Header and Accounts must sit
            // two levels below editedDataXEle. Elements with other names are ignored.
            foreach (XElement editedData in editedDataXEle.Elements())
            {
                foreach (XElement xele in editedData.Elements())
                {
                    if (xele.Name.ToString() == "Header")
                    {
                        // Without requiredClear the header stays as it is, and the saved rows are
                        // appended to the current grid.
                        if (requiredClear)
                        {
                            HeaderFillingValues(xele, editMode);
                        }
                    }
                    else if (xele.Name.ToString() == "Accounts")
                    {
                        BodyFillingValues(xele, requiredClear);
                        // Totals are refreshed after each Accounts element, so with several
                        // Accounts blocks the footer still ends up matching the whole grid.
                        UpdateFooterData();
                    }
                }
            }
        }

        private void HeaderFillingValues(XElement headerXEle,bool editMode)
        {
            // Each child of Header overwrites the same fields, so when there are several, the last
            // one wins.
            foreach (XElement eachHeaderEle in headerXEle.Elements())
            {
                // Edit mode keeps the saved TransId and Date, both of which must then be present.
                // Otherwise the voucher is loaded with TransId 0 and the current time.
                if (editMode)
                {
                    _transId = Convert.ToInt64(eachHeaderEle.Attribute("TransId").Value);
                    _headerData.Date = Convert.ToDateTime(eachHeaderEle.Attribute("Date").Value);
                }
                else
                {
                    _transId = 0;
                    _headerData.Date = System.DateTime.Now;
                }

                // BranchId is read without a null check, so every header element must carry it.
                // The checked result is cast to CommonMstData and becomes the header branch.
                CommonMstData held = lh.GetMasterDataFromDataBaseUsingMstId(eachHeaderEle.Attribute("BranchId").Value);
                _headerData.Branch = (CommonMstData)lh.ValidateWithGivenIdAndList(held, BranchList);

                // When RefBillNo or LRNo is absent, the existing account name or number stays.
                if (eachHeaderEle.Attribute("RefBillNo") != null)
                {
                    _headerData.NameOfAccount = eachHeaderEle.Attribute("RefBillNo").Value;
                }

                if (eachHeaderEle.Attribute("LRNo") != null)
                {
                    _headerData.AccountNo = eachHeaderEle.Attribute("LRNo").Value;
                }
            }
        }

        private void BodyFillingValues(XElement accountsXEle, bool clearingRequired)
        {
            if (clearingRequired)
            {
                _bodyDataSource.Clear();
            }
            else
            {
                // When not clearing, this removes the trailing blank entry row so loaded rows
                // follow the existing ones, with one blank row re-added after them. It needs at
                // least one row, since RemoveAt(-1) throws on an empty grid.
                _bodyDataSource.RemoveAt(_bodyDataSource.Count - 1);
            }

            foreach (XElement eachAccountEle in accountsXEle.Elements())
            {
                if (eachAccountEle.Name.ToString() == "AccountsData")
                {
                    ChequeDepositsBodyData newRow = new ChequeDepositsBodyData(this);

                    // Quantity, rate and amount are optional. The text attributes below are read
                    // without null checks and must be present.
                    if (eachAccountEle.Attribute("Raised") != null) newRow.Qty = Convert.ToDecimal(eachAccountEle.Attribute("Raised").Value);
                    if (eachAccountEle.Attribute("Payable") != null) newRow.Rate = Convert.ToDecimal(eachAccountEle.Attribute("Payable").Value);
                    if (eachAccountEle.Attribute("Receivable") != null) newRow.Amount = Convert.ToDecimal(eachAccountEle.Attribute("Receivable").Value);

                    // ChitName fills both Drawer and CurrencyNote so the row suits either accounts
                    // builder, whichever one wrote the XML.
                    newRow.Drawer = eachAccountEle.Attribute("ChitName").Value;
                    newRow.CurrencyNote = eachAccountEle.Attribute("ChitName").Value;
                    
                    newRow.Bank = eachAccountEle.Attribute("InstrumentNo").Value;
                    newRow.Town = eachAccountEle.Attribute("InstrumentDetails").Value;
                    newRow.ChequeNo = eachAccountEle.Attribute("MemberName").Value;

                    _bodyDataSource.Add(newRow);
                }
            }
            // Restores the trailing blank entry row, even when no AccountsData element was found.
            AddNewRowToTheDataGridWithHeaderMstValues();
        }

        public void ApplyDefaultValues()
        {
            // Copies the current account name, branch and number into their configuration
            // counterparts.
            _headerData.NameOfAccountConfiguration = _headerData.NameOfAccount;
            _headerData.BranchForConfiguration = _headerData.Branch;
            _headerData.AccountNoConfiguration = _headerData.AccountNo;
        }
    }
}
