/*
 * Holds the editable state of a finance agreement: a header record, a grid of item rows that
 * always ends in a blank entry row, and a one-row footer of column totals. The constructor loads
 * the lookup lists that combo boxes bind to and that later id lookups search, so it must finish
 * before any restore call. Validation methods check the header and rows before saving. The Get and
 * Prepare methods turn the current state into XElement fragments, each a container holding data
 * rows tagged with the menu item and transaction ids. The Fill methods walk a saved-transaction
 * XML tree back into the header, rows and footer.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Xml.Linq;

namespace PrivoLia
{
    /// <summary>
    /// Shared by the header, summary and body-row objects, each of which is constructed with a
    /// reference back to this instance. Every XML builder reads the same _menuItemId and _transId,
    /// so changing _transId, as HeaderFillingValues does, changes what all later builders write.
    /// </summary>
    public class GoldFinanceViewModel
    {
        /// <summary>
        /// Written as the MenuItemId attribute on every data row the builders produce; set once in
        /// the constructor.
        /// </summary>
        int _menuItemId;
        /// <summary>
        /// Written as TransId on every data row; HeaderFillingValues replaces it with the saved id
        /// in edit mode and with 0 otherwise.
        /// </summary>
        public long _transId;
        //For Header Data
        public AgrementsData _headerData;

        //ComboBoxLists
        public List<PartyMstData> BranchList;
        /// <summary>
        /// Built by GetOptionsList from the InterestCalcType enum; HeaderFillingValues matches the
        /// saved BeatId against its ids.
        /// </summary>
        public List<MstType> TypeList;
        /// <summary>
        /// Searched by AgreemetsHeaderFillingValues to turn a saved MemberId back into a member
        /// entry.
        /// </summary>
        public List<CommonMstData> HirerNameList;
        /// <summary>
        /// Concatenation of the lists loaded for every group in MstTypeGroup.AccountsGroup;
        /// searched when restoring FinanceAccountId.
        /// </summary>
        public List<PartyMstData> FinanceAccountList;
        /// <summary>
        /// Lookup helper through which every list load and every id-to-entry match in this class
        /// goes.
        /// </summary>
        ListHelper lh;
        public List<CommonMstData> ExecutiveList;

        //Foot Grid Column Data
        public GoldFinanceAgrementsSummaryData _summarydata;
        //GridsDatasource
        public System.Collections.ObjectModel.ObservableCollection<GoldFinanceAgrementsBodyData> _bodyDataSource;
        /// <summary>
        /// Holds only the _summarydata instance added in the constructor, so the values
        /// UpdateFooterData writes land on the object this collection exposes.
        /// </summary>
        public System.Collections.ObjectModel.ObservableCollection<GoldFinanceAgrementsSummaryData> _summaryDataSource;
        public List<string> agreementNosList;

        /// <summary>
        /// Order matters: the header, summary and first body row receive this instance before the
        /// lists are loaded, and the body collection starts with a single blank row, the trailing
        /// entry row that BodyValidation and GetAgrementsBodyDataXElement leave out. The int
        /// transId widens to the long field.
        /// </summary>
        public GoldFinanceViewModel(int menuItemId, int transId)
        {
            lh = new ListHelper();
            _menuItemId = menuItemId;
            _transId = transId;
            _headerData = new AgrementsData(this);

            _summarydata = new GoldFinanceAgrementsSummaryData(this);

            _bodyDataSource = new System.Collections.ObjectModel.ObservableCollection<GoldFinanceAgrementsBodyData>();
            _bodyDataSource.Add(new GoldFinanceAgrementsBodyData(this));

            _summaryDataSource = new System.Collections.ObjectModel.ObservableCollection<GoldFinanceAgrementsSummaryData>();
            _summaryDataSource.Add(_summarydata);
            agreementNosList = new List<string>();
            // Loads the lookup lists last; the restore methods rely on them being filled before
            // they resolve ids.
            ComboBoxesList();
        }

        #region Methods

        /// <summary>
        /// Fills the branch, type, executive and finance-account lists. The finance-account list is
        /// built by calling the helper once per group id and appending each result, so a party
        /// returned for two groups appears twice and the groups' order is kept.
        /// </summary>
        private void ComboBoxesList()
        {
            BranchList = lh.GetTop50PartyMstDataList((int)MstTypeId.Branches);
            TypeList = GetOptionsList();
            ExecutiveList = lh.GetCommonMstDataList((int)MstTypeId.Executives);

            FinanceAccountList = new List<PartyMstData>();
            List<PartyMstData> AccountsList;
            foreach (int acgList in new MstTypeGroup().AccountsGroup)
            {
                AccountsList = lh.GetTop50PartyMstDataList(acgList);
                FinanceAccountList.AddRange(AccountsList);
            }
        }

        /// <summary>
        /// Produces one MstType per InterestCalcType value, using the value's integer as Id and the
        /// text from LoginUserSession.GetEnumDescription as the label. Enum.GetValues returns the
        /// values sorted by their underlying value, so the list is in that order.
        /// </summary>
        public List<MstType> GetOptionsList()
        {
            List<MstType> Props = new System.Collections.Generic.List<MstType>();
            int typeInt;
            MstType item;

            foreach (InterestCalcType type in Enum.GetValues(typeof(InterestCalcType)))
            {
                typeInt = Convert.ToInt32(type);
                item = new MstType(typeInt, LoginUserSession.GetEnumDescription(type));
                Props.Add(item);
            }
            return Props;
        }


        /// <summary>
        /// All header validators share three conditions: a branch with a positive id, a member with
        /// a positive id and a non-empty agreement number. Each variant adds its own amount checks;
        /// this one requires AmountGiven above zero, whereas HeaderValidationHB tests TotalAmount
        /// instead.
        /// </summary>
        public bool HeaderValidationHH()
        {
            if (_headerData.Branch.BaseData.Id > 0 && _headerData.Member.Id > 0 && !string.IsNullOrEmpty(_headerData.AgreementNo) && _headerData.AmountGiven > 0)
            {
                return true;
            }
            return false;
        }
        /// <summary>
        /// Shared checks plus TotalAmount above zero. UpdateFooterData overwrites TotalAmount with
        /// the body's AmountGiven total, so after a footer refresh this requires the rows to add up
        /// to more than zero.
        /// </summary>
        public bool HeaderValidationHB()
        {
            if (_headerData.Branch.BaseData.Id > 0 && _headerData.Member.Id > 0 && !string.IsNullOrEmpty(_headerData.AgreementNo) && _headerData.TotalAmount > 0)
            {
                return true;
            }
            return false;
        }
        /// <summary>
        /// Adds a positive Interest to the HeaderValidationHB conditions; an entry with zero
        /// interest fails.
        /// </summary>
        public bool HeaderValidationHC()
        {
            if (_headerData.Branch.BaseData.Id > 0 && _headerData.Member.Id > 0 && !string.IsNullOrEmpty(_headerData.AgreementNo) && _headerData.TotalAmount > 0 && _headerData.Interest>0)
            {
                return true;
            }
            return false;
        }
        /// <summary>
        /// Adds positive EligiblePercentage and CurrentRate to the HeaderValidationHB conditions.
        /// BodyFillingValues copies both from the last restored row, so a restored transaction
        /// passes only if that row carries positive values.
        /// </summary>
        public bool HeaderValidationGFA()
        {
            if (_headerData.Branch.BaseData.Id > 0 && _headerData.Member.Id > 0 && !string.IsNullOrEmpty(_headerData.AgreementNo) && _headerData.TotalAmount > 0 && _headerData.EligiblePercentage > 0 && _headerData.CurrentRate > 0)
            {
                return true;
            }
            return false;
        }
        /// <summary>
        /// Only the three shared conditions; no amount is checked.
        /// </summary>
        public bool HeaderValidationGF()
        {
            if (_headerData.Branch.BaseData.Id > 0 && _headerData.Member.Id > 0 && !string.IsNullOrEmpty(_headerData.AgreementNo))
            {
                return true;
            }
            return false;
        }

        /// <summary>
        /// Checks every row but the last, which is the blank entry row. Each checked row needs an
        /// Item, and Weight, NetWeight, EligibleAmount and AmountGiven all above zero; the first
        /// failure returns false at once. With rows [A, B, blank], i runs 1 and 2 over A and B, and
        /// the blank row at i = 3 is skipped. When only the blank row exists, nothing is checked
        /// and the initial false is returned, so at least one filled row is required.
        /// </summary>
        public bool BodyValidation()
        {
            bool bodyDataFieldsEntered = false;
            int i = 0;
            foreach (GoldFinanceAgrementsBodyData goldFinanceBodyData in this._bodyDataSource)
            {
                i++;
                if (i < _bodyDataSource.Count)
                {
                    if (!string.IsNullOrEmpty(goldFinanceBodyData.Item) && goldFinanceBodyData.Weight > 0 && goldFinanceBodyData.NetWeight> 0 && goldFinanceBodyData.EligibleAmount> 0  && goldFinanceBodyData.AmountGiven > 0)
                    {
                        bodyDataFieldsEntered = true;
                    }
                    else
                    {
                        return false;
                    }
                }
            }

            return bodyDataFieldsEntered;
        }

        /// <summary>
        /// Builds the general header record. Most ids are fixed at 0 or empty strings; branch,
        /// member (as AccountId), executive, type (as BeatId), date and remarks come from the
        /// header. DueDate and LRDate are today's date in yyyy-MM-dd form. HeaderFillingValues
        /// reads TransId, Date, BranchId, BeatId, ExecutiveId and Remarks back from this same
        /// layout.
        /// </summary>
        public XElement GetHeaderDataXElement()
        {
            XElement headerXElement = new XElement("Header");
            XElement headerDatatXElement = new XElement("HeaderData",
                new XAttribute("MenuItemId", _menuItemId),
                new XAttribute("TransId", _transId),
                new XAttribute("Date", _headerData.DateAsString),
                new XAttribute("DueDate", DateTime.Now.ToString("yyyy-MM-dd")),
                new XAttribute("BranchId", _headerData.Branch.BaseData.Id),
                new XAttribute("LocationId", 0),
                new XAttribute("AccountId", _headerData.Member.Id),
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
                new XAttribute("WarehouseId", 0),
                new XAttribute("AreaId", 0),
                new XAttribute("BeatId", _headerData.Type.Id),
                new XAttribute("RouteId", 0),
                new XAttribute("TaxTypeId", 0),
                new XAttribute("PriceListId", 0),
                new XAttribute("AgentId", 0),
                new XAttribute("TransporterId", 0),
                new XAttribute("OrderVNoId", 0),
                new XAttribute("MRVNoId", 0),
                new XAttribute("RefBillNo", string.Empty),
                new XAttribute("RefBillDate", string.Empty),
                new XAttribute("LRNo", string.Empty),
                new XAttribute("LRDate", DateTime.Now.ToString("yyyy-MM-dd")),
                new XAttribute("Remarks", _headerData.Remarks),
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
                new XAttribute("ExchangeRate", 0),
                new XAttribute("BinId", 0),
                new XAttribute("BRSStatus", string.Empty),
                new XAttribute("BRSClearDate", LoginUserSession._defaultDate)
            );
            headerXElement.Add(headerDatatXElement);

            return headerXElement;
        }
        /// <summary>
        /// Agreement header record with the member's details, amounts, interest, finance account
        /// and finance dates. TotalAmount comes from the header's TotalAmount; the hand-loan
        /// variant below differs only in taking it from AmountGiven. AgreemetsHeaderFillingValues
        /// reads TotalAmount back into both AmountGiven and TotalAmount, so either variant restores
        /// both.
        /// </summary>
        public XElement GetAgrementsHeaderDataXElement()
        {
            XElement headerXElement = new XElement("AgrementsHeader");
            XElement headerDatatXElement = new XElement("AgrementsHeaderData",
                new XAttribute("MenuItemId", _menuItemId),
                new XAttribute("TransId", _transId),
                new XAttribute("AgreementNo", _headerData.AgreementNo),
                new XAttribute("MemberId", _headerData.Member.Id),
                new XAttribute("Age", _headerData.Age),
                new XAttribute("Father", _headerData.FatherName),
                new XAttribute("BusinessType", _headerData.FirmName),
                new XAttribute("TotalAmount", _headerData.TotalAmount),
                new XAttribute("InterestRate", _headerData.InterestRate),
                new XAttribute("Interest", _headerData.Interest),
                new XAttribute("FinanceAccountId", _headerData.FinanceAccount.BaseData.Id),
                new XAttribute("FinanceDate", _headerData.FinanceDateAsString),
                new XAttribute("TotalInterest", _headerData.TotalInterest),
                new XAttribute("FinanceDueDate", _headerData.FinanceDueDateAsString)
            );
            headerXElement.Add(headerDatatXElement);

            return headerXElement;
        }

        public XElement GetAgrementsHeaderDataXElementForHandLoan()
        {
            XElement headerXElement = new XElement("AgrementsHeader");
            XElement headerDatatXElement = new XElement("AgrementsHeaderData",
                new XAttribute("MenuItemId", _menuItemId),
                new XAttribute("TransId", _transId),
                new XAttribute("AgreementNo", _headerData.AgreementNo),
                new XAttribute("MemberId", _headerData.Member.Id),
                new XAttribute("Age", _headerData.Age),
                new XAttribute("Father", _headerData.FatherName),
                new XAttribute("BusinessType", _headerData.FirmName),
                new XAttribute("TotalAmount", _headerData.AmountGiven),
                new XAttribute("InterestRate", _headerData.InterestRate),
                new XAttribute("Interest", _headerData.Interest),
                new XAttribute("FinanceAccountId", _headerData.FinanceAccount.BaseData.Id),
                new XAttribute("FinanceDate", _headerData.FinanceDateAsString),
                new XAttribute("TotalInterest", _headerData.TotalInterest),
                new XAttribute("FinanceDueDate", _headerData.FinanceDueDateAsString)
            );
            headerXElement.Add(headerDatatXElement);

            return headerXElement;
        }

        /// <summary>
        /// Short agreement header with just the agreement number, PaymentAmount from
        /// TotalAmountGiven and TotalInterest. The hand-loan variant below writes the same
        /// attributes from Payment and Interest instead.
        /// </summary>
        public XElement GetGoldAgrementsHeaderDataXElement()
        {
            XElement headerXElement = new XElement("AgrementsHeader");
            XElement headerDatatXElement = new XElement("AgrementsHeaderData",
                new XAttribute("MenuItemId", _menuItemId),
                new XAttribute("TransId", _transId),
                new XAttribute("AgreementNo", _headerData.AgreementNo),
                new XAttribute("PaymentAmount", _headerData.TotalAmountGiven),
                new XAttribute("TotalInterest", _headerData.TotalInterest)
                );
            headerXElement.Add(headerDatatXElement);

            return headerXElement;
        }

        public XElement GetGoldAgrementsHeaderDataXElementForHandLoan()
        {
            XElement headerXElement = new XElement("AgrementsHeader");
            XElement headerDatatXElement = new XElement("AgrementsHeaderData",
                new XAttribute("MenuItemId", _menuItemId),
                new XAttribute("TransId", _transId),
                new XAttribute("AgreementNo", _headerData.AgreementNo),
                new XAttribute("PaymentAmount", _headerData.Payment),
                new XAttribute("TotalInterest", _headerData.Interest)
                );
            headerXElement.Add(headerDatatXElement);

            return headerXElement;
        }

        /// <summary>
        /// Writes one closing row built from the header rather than from the grid, with RNo,
        /// AgainestRNo and Select all 0. TotalAmount is Payment plus Interest, so a payment of 5000
        /// with 300 interest gives 5300.
        /// </summary>
        public XElement GetHandLoanClosingDataXElement()
        {
            XElement accountXElement = new XElement("GoldFinanceClosingBody");

            XElement goldFinanceClosingBodyXElement = new XElement("GoldFinanceClosingBodyData",
                new XAttribute("MenuItemId", _menuItemId),
                new XAttribute("TransId", _transId),
                new XAttribute("RNo", 0),
                new XAttribute("Select", 0),
                new XAttribute("AgainestTransId", _headerData.AgainestTransId),
                new XAttribute("AgainestRNo", 0),
                new XAttribute("Interest", _headerData.Interest),
                new XAttribute("Amount", _headerData.Payment),
                new XAttribute("TotalAmount", _headerData.Payment + _headerData.Interest)
            );
            accountXElement.Add(goldFinanceClosingBodyXElement);
            return accountXElement;
        }

        /// <summary>
        /// Writes the item rows in grid order, numbering them from 1 and storing that number back
        /// into each row's RNo. Before the position check, any row with Select 0 has its
        /// AgainestTransId set to 0 on the row object itself, so the change outlasts the call. With
        /// rows [A, B, blank], A and B go out as RNo 1 and 2.
        /// </summary>
        public XElement GetAgrementsBodyDataXElement()
        {
            XElement accountXElement = new XElement("GoldFinanceBody");
            int count = 0;

            string relPath; string path;
            foreach (GoldFinanceAgrementsBodyData goldFinanceBodyData in this._bodyDataSource)
            {
                // Reset per row so a row without an image writes an empty ImagePath rather than
                // the previous row's path.
                relPath = string.Empty;
                if (!string.IsNullOrEmpty(goldFinanceBodyData.ImagePath))
                {
                    path = AppDomain.CurrentDomain.BaseDirectory;
                    // The stored path is made relative by cutting the application base directory
                    // off the front when ImagePath begins with it; otherwise it is kept as it is.
                    relPath = goldFinanceBodyData.ImagePath.StartsWith(path) ? goldFinanceBodyData.ImagePath.Remove(0, path.Length) : goldFinanceBodyData.ImagePath;
                }
                if (goldFinanceBodyData.Select == 0)
                {
                    goldFinanceBodyData.AgainestTransId = 0;
                }
                // Every row except the trailing blank entry row is written out.
                if (count < _bodyDataSource.Count - 1)
                {
                    count = count + 1;
                    goldFinanceBodyData.RNo = count;
                    XElement goldFinanceBodyXElement = new XElement("GoldFinanceBodyData",
                        new XAttribute("MenuItemId", _menuItemId),
                        new XAttribute("TransId", _transId),
                        new XAttribute("RNo", count),
                        new XAttribute("Item", goldFinanceBodyData.Item),                       
                        new XAttribute("Weight", goldFinanceBodyData.Weight),
                        new XAttribute("NetWeight", goldFinanceBodyData.NetWeight),
                        new XAttribute("EligiblePercentage", goldFinanceBodyData.EligiblePercentage),
                        new XAttribute("EligibleAmount", goldFinanceBodyData.EligibleAmount),
                        new XAttribute("AmountGiven", goldFinanceBodyData.AmountGiven),
                        new XAttribute("CurrentRate", goldFinanceBodyData.CurrentRate),
                        new XAttribute("Selected", goldFinanceBodyData.Select),
                        new XAttribute("Interest", goldFinanceBodyData.Interest),
                        new XAttribute("ImagePath", relPath),
                        new XAttribute("AgainestTransId", goldFinanceBodyData.AgainestTransId),
                        new XAttribute("PaidInterest", goldFinanceBodyData.PaidInterest)

                        );
                    accountXElement.Add(goldFinanceBodyXElement);
                }

            }
            return accountXElement;
        }

        /// <summary>
        /// Writes only rows whose Select is above zero, numbering the written rows consecutively:
        /// with rows 1 and 3 of four selected, they go out as RNo 1 and 2. The count check holds
        /// for every selected row, since count can be at most one less than the row count before it
        /// is raised. TotalAmount is AmountGiven plus Interest, so 10000 and 250 give 10250.
        /// </summary>
        public XElement GetAgrementsBodyDataXElementForClosing()
        {
            XElement accountXElement = new XElement("GoldFinanceClosingBody");
            int count = 0;

            string relPath; string path;
            foreach (GoldFinanceAgrementsBodyData goldFinanceBodyData in this._bodyDataSource)
            {
                relPath = string.Empty;
                if (!string.IsNullOrEmpty(goldFinanceBodyData.ImagePath))
                {
                    path = AppDomain.CurrentDomain.BaseDirectory;
                    relPath = goldFinanceBodyData.ImagePath.StartsWith(path) ? goldFinanceBodyData.ImagePath.Remove(0, path.Length) : goldFinanceBodyData.ImagePath;
                }
                if (goldFinanceBodyData.Select > 0)
                {
                    if (count < _bodyDataSource.Count)
                    {
                        count = count + 1;                        
                        XElement goldFinanceBodyXElement = new XElement("GoldFinanceClosingBodyData",
                            new XAttribute("MenuItemId", _menuItemId),
                            new XAttribute("TransId", _transId),
                            new XAttribute("RNo", count),
                            new XAttribute("Select", goldFinanceBodyData.Select),
                            new XAttribute("AgainestTransId", goldFinanceBodyData.AgainestTransId),
                            new XAttribute("AgainestRNo", goldFinanceBodyData.AgainestRNo),
                            new XAttribute("Interest", goldFinanceBodyData.Interest),
                            new XAttribute("Amount", goldFinanceBodyData.AmountGiven),
                            new XAttribute("TotalAmount", goldFinanceBodyData.AmountGiven + goldFinanceBodyData.Interest)


                            );
                        accountXElement.Add(goldFinanceBodyXElement);
                    }
                }

            }
            return accountXElement;
        }
        
        /// <summary>
        /// Single pending row for a hand loan, taken from the header: RNo 0, Amount from
        /// AmountGiven and Interest from Interest. Its FinancePending container is the name
        /// FillingValuesForServerHAC routes to AgreemetsHeaderReceiptsFillingValues.
        /// </summary>
        public XElement GetFinancePendingDataXElementForHandLoanAgrements()
        {
            XElement financePendingXElement = new XElement("FinancePending");
            XElement financePendingDataXElement = new XElement("FinancePendingData",
              new XAttribute("MenuItemId", _menuItemId),
              new XAttribute("TransId", _transId),
              new XAttribute("RNo", 0),
              new XAttribute("AgreementNo", _headerData.AgreementNo),
              new XAttribute("FinanceDate", _headerData.FinanceDateAsString),
              new XAttribute("FinanceDueDate", _headerData.FinanceDueDateAsString),
              new XAttribute("Amount", _headerData.AmountGiven),
              new XAttribute("Interest", _headerData.Interest)
              );
            financePendingXElement.Add(financePendingDataXElement);
            return financePendingXElement;
        }

        /// <summary>
        /// Single pending-receipt row. The finance dates are parsed from the header's string fields
        /// with Convert.ToDateTime, which follows the current culture, and written as DateTime
        /// values; Amount is Payment and Interest is InterestPayment.
        /// </summary>
        public XElement GetFinancePendingDataXElementForHandLoanReceipts()
        {
            XElement financePendingXElement = new XElement("FinancePendingReceipts");
            XElement financePendingDataXElement = new XElement("FinancePendingReceiptsData",
              new XAttribute("MenuItemId", _menuItemId),
              new XAttribute("TransId", _transId),
              new XAttribute("RNo", 0),
              new XAttribute("AgreementNo", _headerData.AgreementNo),
              new XAttribute("FinanceDate", Convert.ToDateTime(_headerData.StrFinanceDate)),
              new XAttribute("FinanceDueDate", Convert.ToDateTime(_headerData.StrFinanceDueDate)),
              new XAttribute("Amount", _headerData.Payment),
              new XAttribute("Interest", _headerData.InterestPayment)
              );
            financePendingXElement.Add(financePendingDataXElement);
            return financePendingXElement;
        }

        /// <summary>
        /// Writes one pending row per grid row, RNo counting from 1, with the agreement number and
        /// finance dates from the header and amount and interest from the row. The count check
        /// holds on every pass, because count stays below the row count until the last row is
        /// reached, so the trailing blank row is written too.
        /// </summary>
        public XElement GetFinancePendingDataXElement()
        {
            XElement financePendingXElement = new XElement("FinancePending");
            int count = 0;
            foreach (GoldFinanceAgrementsBodyData goldFinanceBodyData in this._bodyDataSource)
            {                
                if (count < _bodyDataSource.Count)
                {
                    count = count + 1;
                    XElement financePendingDataXElement = new XElement("FinancePendingData",
                        new XAttribute("MenuItemId", _menuItemId),
                        new XAttribute("TransId", _transId),
                        new XAttribute("RNo", count),
                        new XAttribute("AgreementNo", _headerData.AgreementNo),
                        new XAttribute("FinanceDate", _headerData.FinanceDateAsString),
                        new XAttribute("FinanceDueDate", _headerData.FinanceDueDateAsString),
                        new XAttribute("Amount", goldFinanceBodyData.AmountGiven),
                        new XAttribute("Interest", goldFinanceBodyData.Interest)
                        );
                    financePendingXElement.Add(financePendingDataXElement);
                }

            }
            return financePendingXElement;
        }

        /// <summary>
        /// Single set-off row from the header, dated with DateAsString; Amount is Payment and
        /// Interest is InterestPayment. AgreemetsClosingHeaderFillingValuesHAC reads these same
        /// attributes back from a FinancePendingSetoff element.
        /// </summary>
        public XElement GetFinancePendingSetoffDataXElementForHandLoanClosing()
        {
            XElement financePendingXElement = new XElement("FinancePendingSetoff");
            
            XElement financePendingDataXElement = new XElement("FinancePendingSetoffData",
                new XAttribute("MenuItemId", _menuItemId),
                new XAttribute("TransId", _transId),
                new XAttribute("RNo", 0),
                new XAttribute("AgreementNo", _headerData.AgreementNo),
                new XAttribute("CurrentFinanceDate", _headerData.DateAsString),
                new XAttribute("Amount", _headerData.Payment),
                new XAttribute("Interest", _headerData.InterestPayment)
                );
            financePendingXElement.Add(financePendingDataXElement);
            return financePendingXElement;
        }

        /// <summary>
        /// Writes a set-off row for each selected row. Unlike
        /// GetAgrementsBodyDataXElementForClosing, count advances on every row before the Select
        /// test, so RNo is the row's position in the grid: rows 1 and 3 selected give RNo 1 and 3.
        /// The position check always holds, as count never exceeds the row count. Amount comes from
        /// the row's Amount, not AmountGiven.
        /// </summary>
        public XElement GetFinancePendingSetoffDataXElement()
        {
            XElement financePendingXElement = new XElement("FinancePendingSetoff");
            int count = 0;
            foreach (GoldFinanceAgrementsBodyData goldFinanceBodyData in this._bodyDataSource)
            {
                count = count + 1;
                if (goldFinanceBodyData.Select > 0)
                {
                    if (count <= _bodyDataSource.Count)
                    {
                        
                        XElement financePendingDataXElement = new XElement("FinancePendingSetoffData",
                            new XAttribute("MenuItemId", _menuItemId),
                            new XAttribute("TransId", _transId),
                            new XAttribute("RNo", count),
                            new XAttribute("AgreementNo", _headerData.AgreementNo),
                            new XAttribute("CurrentFinanceDate", _headerData.DateAsString),
                            new XAttribute("Amount", goldFinanceBodyData.Amount),
                            new XAttribute("Interest", goldFinanceBodyData.Interest)
                            );
                        financePendingXElement.Add(financePendingDataXElement);
                    }
                }

            }
            return financePendingXElement;
        }

        /// <summary>
        /// Writes every grid row with its full set of closing fields, RNo equal to its position,
        /// and stores that number back into the row. ImagePath is written unchanged here, without
        /// the base-directory trimming GetAgrementsBodyDataXElement applies.
        /// AgreemetsClosingHeaderFillingValues reads the same attribute names back.
        /// </summary>
        public XElement GetFinanceClosingBodyDataXElement()
        {
            XElement accountXElement = new XElement("GoldFinanceClosingBody");
            int count = 0;
            foreach (GoldFinanceAgrementsBodyData goldFinanceBodyData in this._bodyDataSource)
            {
                count = count + 1;
                goldFinanceBodyData.RNo = count;
                    if (count <= _bodyDataSource.Count)
                    {                       
                        XElement goldFinanceBodyXElement = new XElement("GoldFinanceClosingBodyData",
                            new XAttribute("MenuItemId", _menuItemId),
                            new XAttribute("TransId", _transId),
                            new XAttribute("RNo", count),
                            new XAttribute("CurrentFinanceDate", goldFinanceBodyData.CurrentFinanceDate),
                            new XAttribute("Item", goldFinanceBodyData.Item),
                            new XAttribute("Weight", goldFinanceBodyData.Weight),
                            new XAttribute("NetWeight", goldFinanceBodyData.NetWeight),
                            new XAttribute("CurrentRate", goldFinanceBodyData.CurrentRate),
                            new XAttribute("EligiblePercentage", goldFinanceBodyData.EligiblePercentage),
                            new XAttribute("EligibleAmount", goldFinanceBodyData.EligibleAmount),
                            new XAttribute("AmountGiven", goldFinanceBodyData.AmountGiven),
                            new XAttribute("BalanceAmount", goldFinanceBodyData.BalanceAmount),
                            new XAttribute("Amount", goldFinanceBodyData.Amount),
                            new XAttribute("Selected", goldFinanceBodyData.Select),
                             new XAttribute("Interest", goldFinanceBodyData.Interest),
                             new XAttribute("PaidInterest", goldFinanceBodyData.PaidInterest),
                            new XAttribute("ImagePath", goldFinanceBodyData.ImagePath)
                            );
                        accountXElement.Add(goldFinanceBodyXElement);
                    }
            }

            return accountXElement;
        }

        /// <summary>
        /// Returns an empty GoldFinancePhoto container when the header has no image, otherwise one
        /// row with MstId 0, an empty Photo value and the stored path. The path is shortened by
        /// removing as many leading characters as the application base directory has.
        /// </summary>
        public XElement PreparePhotoDataXElement()
        {
            string relPhotoPath = string.Empty;

            XElement photoXElement = new XElement("GoldFinancePhoto");
            if (!string.IsNullOrEmpty(_headerData.ImagePath))
            {
                string path = AppDomain.CurrentDomain.BaseDirectory;
                relPhotoPath = _headerData.ImagePath.Remove(0, path.Length);

                XElement photoDataXElement = new XElement("GoldFinancePhotoData",
                    new XAttribute("MenuItemId", _menuItemId),
                    new XAttribute("TransId", _transId),
                    new XAttribute("MstId", 0),
                    new XAttribute("PhotoPath", relPhotoPath),
                    new XAttribute("Photo", "")
                );
                photoXElement.Add(photoDataXElement);
            }
            return photoXElement;
        }

        #endregion Methods

        #region FooterCalculation

        /// <summary>
        /// Recomputes the footer by summing each column over every grid row, the trailing entry row
        /// included. The AmountGiven total is also copied into the header's TotalAmount, so rows
        /// giving 4000 and 6000 set both to 10000; validators that test TotalAmount depend on this
        /// having run.
        /// </summary>
        public void UpdateFooterData()
        {
            _summarydata.NetWeight = this._bodyDataSource.Sum(x => x.NetWeight);
            _summarydata.EligibleAmount = this._bodyDataSource.Sum(x => x.EligibleAmount);
            _summarydata.AmountGiven = this._bodyDataSource.Sum(x => x.AmountGiven);
            _headerData.TotalAmount = _summarydata.AmountGiven;
            _summarydata.BalanceAmount = this._bodyDataSource.Sum(x => x.BalanceAmount);
            _summarydata.Amount = this._bodyDataSource.Sum(x => x.Amount);
            _summarydata.Interest = this._bodyDataSource.Sum(x => x.Interest);
            _summarydata.PaidInterest = this._bodyDataSource.Sum(x => x.PaidInterest);
        }

        #endregion FooterCalculation

        #region EditedVoucherNoValues

        /// <summary>
        /// Entry point for loading a saved transaction. requiredClear decides both whether the
        /// header is refilled and whether the grid is cleared or only loses its trailing row;
        /// editMode decides whether the saved id and date are kept.
        /// </summary>
        public void FillValuesOfTheTransactionForTheEditedVoucherNo(XElement editedDataXEle, bool requiredClear, bool editMode)
        {
            FillingValuesForServer(editedDataXEle, requiredClear, editMode);
        }

        /// <summary>
        /// Walks two levels down from the root: each child of the root is a group, and each of its
        /// children is routed by name, with unknown names ignored. Header is applied only when
        /// requiredClear is true. After GoldFinanceBody loads rows the footer is recomputed, which
        /// also sets the header's TotalAmount, so whichever of AgrementsHeader and GoldFinanceBody
        /// is processed later decides TotalAmount.
        /// </summary>
        private void FillingValuesForServer(XElement editedDataXEle, bool requiredClear, bool editMode)
        {
            foreach (XElement ele in editedDataXEle.Elements())
            {
                foreach (XElement innerEle in ele.Elements())
                {
                    if (innerEle.Name.ToString() == "Header")
                    {
                        if (requiredClear)
                        {
                            HeaderFillingValues(innerEle, editMode);
                        }
                    }
                    else if (innerEle.Name.ToString() == "AgrementsHeader")
                    {
                        AgreemetsHeaderFillingValues(innerEle);
                    }
                    else if (innerEle.Name.ToString() == "AgrementsHeaderClosing")
                    {
                        AgreemetsHeaderClosingFillingValues(innerEle);
                    }
                    else if (innerEle.Name.ToString() == "FinancePendingSetoff")
                    {
                        AgreemetsClosingHeaderFillingValues(innerEle);
                    }
                    else if (innerEle.Name.ToString() == "GoldFinanceBody")
                    {
                        BodyFillingValues(innerEle, requiredClear);
                        UpdateFooterData();
                    }
                }
            }
        }

        /// <summary>
        /// Reads each child's AgreementNo and, when TotalInterest is non-empty, puts it into the
        /// header's Interest; with several children the last one's values remain. Each child must
        /// carry both attributes.
        /// </summary>
        private void AgreemetsHeaderClosingFillingValues(XElement headerXEle)
        {
            foreach (XElement headerDataEle in headerXEle.Elements())
            {
                _headerData.AgreementNo = headerDataEle.Attribute("AgreementNo").Value;
                if (!string.IsNullOrEmpty(headerDataEle.Attribute("TotalInterest").Value))
                {
                    _headerData.Interest = Convert.ToDecimal(headerDataEle.Attribute("TotalInterest").Value);
                }
            }
        }

        /// <summary>
        /// Keeps the Interest of the last child as InterestPayment, then subtracts it once from the
        /// current PaidInterest: 900 paid with a 300 payment leaves 600. Because it subtracts from
        /// whatever PaidInterest already holds, the result depends on whether
        /// FinanceReceiptsInterest was processed earlier in the same tree.
        /// </summary>
        private void AgreemetsHeaderReceiptsFillingValues(XElement headerXEle)
        {
            foreach (XElement headerDataEle in headerXEle.Elements())
            {
                _headerData.InterestPayment = Convert.ToDecimal(headerDataEle.Attribute("Interest").Value);
            }
            _headerData.PaidInterest = _headerData.PaidInterest - _headerData.InterestPayment;
        }

        /// <summary>
        /// Sets PaidInterest outright from each child in turn, so the last child wins and any
        /// earlier subtraction is overwritten.
        /// </summary>
        private void AgreemetsHeaderReceiptsPaidInterestFillingValues(XElement headerXEle)
        {
            foreach (XElement headerDataEle in headerXEle.Elements())
            {
                _headerData.PaidInterest = Convert.ToDecimal(headerDataEle.Attribute("PaidInterest").Value);
            }
        }

        /// <summary>
        /// Restores the agreement header from each child, the last child's values remaining. Member
        /// and finance account are looked up by id in HirerNameList and FinanceAccountList, so
        /// those lists must already hold the entries. TotalAmount feeds both AmountGiven and
        /// TotalAmount, matching both header-writing variants.
        /// </summary>
        private void AgreemetsHeaderFillingValues(XElement headerXEle)
        {
            foreach (XElement headerDataEle in headerXEle.Elements())
            {
                _headerData.AgreementNo = headerDataEle.Attribute("AgreementNo").Value;
                _headerData.Member = lh.GetCommonMstDataByGivenList(headerDataEle.Attribute("MemberId").Value, HirerNameList);
                _headerData.Age = Convert.ToInt32(headerDataEle.Attribute("Age").Value);
                _headerData.FatherName = headerDataEle.Attribute("Father").Value;
                _headerData.FirmName = headerDataEle.Attribute("BusinessType").Value;
                _headerData.AmountGiven = Convert.ToDecimal(headerDataEle.Attribute("TotalAmount").Value);
                _headerData.Interest = Convert.ToDecimal(headerDataEle.Attribute("Interest").Value);
                _headerData.TotalAmount = Convert.ToDecimal(headerDataEle.Attribute("TotalAmount").Value);
                _headerData.InterestRate = Convert.ToDecimal(headerDataEle.Attribute("InterestRate").Value);
                _headerData.FinanceAccount = lh.GetPartyMstDataByGivenList(headerDataEle.Attribute("FinanceAccountId").Value, FinanceAccountList);
                _headerData.FinanceDate = Convert.ToDateTime(headerDataEle.Attribute("FinanceDate").Value);
                _headerData.FinanceDueDate = Convert.ToDateTime(headerDataEle.Attribute("FinanceDueDate").Value);
            }
        }

        /// <summary>
        /// Builds a new row from each child using the attribute set
        /// GetFinanceClosingBodyDataXElement writes and appends it. Nothing is removed first, so
        /// these rows land after whatever the grid already holds, the blank entry row included.
        /// </summary>
        private void AgreemetsClosingHeaderFillingValues(XElement headerXEle)
        {
            GoldFinanceAgrementsBodyData _goldFinanceClosingBodyData;
            foreach (XElement headerDataEle in headerXEle.Elements())
            {
                _goldFinanceClosingBodyData = new GoldFinanceAgrementsBodyData(this);
                _goldFinanceClosingBodyData.Item = headerDataEle.Attribute("Item").Value;
                _goldFinanceClosingBodyData.ImagePath = headerDataEle.Attribute("ImagePath").Value;
                _goldFinanceClosingBodyData.Weight = Convert.ToDecimal(headerDataEle.Attribute("Weight").Value);
                _goldFinanceClosingBodyData.NetWeight = Convert.ToDecimal(headerDataEle.Attribute("NetWeight").Value);
                _goldFinanceClosingBodyData.CurrentRate = Convert.ToDecimal(headerDataEle.Attribute("CurrentRate").Value);
                _goldFinanceClosingBodyData.EligibleAmount = Convert.ToDecimal(headerDataEle.Attribute("EligibleAmount").Value);
                _goldFinanceClosingBodyData.EligiblePercentage = Convert.ToDecimal(headerDataEle.Attribute("EligiblePercentage").Value);
                _goldFinanceClosingBodyData.AmountGiven = Convert.ToDecimal(headerDataEle.Attribute("AmountGiven").Value);
                _goldFinanceClosingBodyData.Interest = Convert.ToDecimal(headerDataEle.Attribute("Interest").Value);
                _goldFinanceClosingBodyData.CurrentFinanceDate = headerDataEle.Attribute("CurrentFinanceDate").Value;
                _goldFinanceClosingBodyData.BalanceAmount = Convert.ToDecimal(headerDataEle.Attribute("BalanceAmount").Value);
                _goldFinanceClosingBodyData.Amount = Convert.ToDecimal(headerDataEle.Attribute("Amount").Value);
                _goldFinanceClosingBodyData.Select = Convert.ToInt32(headerDataEle.Attribute("Selected").Value);
                _goldFinanceClosingBodyData.PaidInterest = Convert.ToDecimal(headerDataEle.Attribute("PaidInterest").Value);
                _bodyDataSource.Add(_goldFinanceClosingBodyData);
            }
        }

        /// <summary>
        /// For each child, replaces the agreement number, payment, interest payment and current
        /// finance date, and adds the payment to BalanceAmount. Starting from 0 with children
        /// paying 2000 and 3000, BalanceAmount ends at 5000 while Payment holds only 3000. The date
        /// is reformatted with ToShortDateString, which follows the current culture.
        /// </summary>
        private void AgreemetsClosingHeaderFillingValuesHAC(XElement headerXEle)
        {
            foreach (XElement headerDataEle in headerXEle.Elements())
            {
                _headerData.AgreementNo = headerDataEle.Attribute("AgreementNo").Value;
                _headerData.Payment = Convert.ToDecimal(headerDataEle.Attribute("Amount").Value);
                _headerData.InterestPayment = Convert.ToDecimal(headerDataEle.Attribute("Interest").Value);
                _headerData.BalanceAmount = _headerData.BalanceAmount + _headerData.Payment;
                _headerData.CurrentFinanceDate = Convert.ToDateTime(headerDataEle.Attribute("CurrentFinanceDate").Value).ToShortDateString();
            }
        }
        
        /// <summary>
        /// Restores the general header from each child. In edit mode the saved TransId and Date are
        /// kept; otherwise _transId becomes 0 and the date becomes now, so the builders afterwards
        /// write the loaded data under transaction id 0.
        /// </summary>
        private void HeaderFillingValues(XElement headerXEle, bool editMode)
        {
            foreach (XElement headerDataEle in headerXEle.Elements())
            {
                if (editMode)
                {
                    _transId = Convert.ToInt64(headerDataEle.Attribute("TransId").Value);
                    _headerData.Date = Convert.ToDateTime(headerDataEle.Attribute("Date").Value);
                }
                else
                {
                    _transId = 0;
                    _headerData.Date = DateTime.Now;
                }

                _headerData.Branch = lh.GetPartyMstDataByGivenList(headerDataEle.Attribute("BranchId").Value, BranchList);
                // BeatId carries the type id written by GetHeaderDataXElement and is optional.
                // When it is absent, not positive, or matches nothing in TypeList, the header's
                // Type is left as it was; on several matches the first is taken.
                if (headerDataEle.Attribute("BeatId") != null)
                {
                    long typeId = Convert.ToInt64(headerDataEle.Attribute("BeatId").Value);
                    if (typeId > 0)
                    {
                        List<MstType> mstTypeList = this.TypeList.Where(x => x.Id.Equals(typeId)).ToList();
                        if (mstTypeList != null && mstTypeList.Count > 0)
                        {
                            _headerData.Type = mstTypeList[0];
                        }
                    }
                }
                _headerData.Executive = lh.GetCommonMstDataByGivenList(headerDataEle.Attribute("ExecutiveId").Value, ExecutiveList);
                _headerData.Remarks = headerDataEle.Attribute("Remarks").Value;
            }
        }

        /// <summary>
        /// Replaces or extends the grid with saved rows. With clearingRequired the grid is emptied;
        /// otherwise only its last row, the blank entry row, is removed, which needs at least one
        /// row present. With [A, blank] and saved rows B and C, the grid becomes [A, B, C, blank].
        /// Only GoldFinanceBodyData children are read, and Select, AgainestTransId and PaidInterest
        /// are not restored.
        /// </summary>
        private void BodyFillingValues(XElement accountsXEle, bool clearingRequired)
        {
            if (clearingRequired)
            {
                this._bodyDataSource.Clear();
            }
            else
            {
                this._bodyDataSource.RemoveAt(this._bodyDataSource.Count - 1);
            }

            GoldFinanceAgrementsBodyData _goldFinanceBodyData;
            foreach (XElement accountDataEle in accountsXEle.Elements())
            {
                if (accountDataEle.Name.ToString() == "GoldFinanceBodyData")
                {
                    _goldFinanceBodyData = new GoldFinanceAgrementsBodyData(this);
                    _goldFinanceBodyData.Item = accountDataEle.Attribute("Item").Value;
                    _goldFinanceBodyData.ImagePath = accountDataEle.Attribute("ImagePath").Value;
                    _goldFinanceBodyData.Weight = Convert.ToDecimal(accountDataEle.Attribute("Weight").Value);
                    _goldFinanceBodyData.NetWeight = Convert.ToDecimal(accountDataEle.Attribute("NetWeight").Value);
                    _goldFinanceBodyData.CurrentRate = Convert.ToDecimal(accountDataEle.Attribute("CurrentRate").Value);
                    _goldFinanceBodyData.EligibleAmount = Convert.ToDecimal(accountDataEle.Attribute("EligibleAmount").Value);
                    _goldFinanceBodyData.EligiblePercentage = Convert.ToDecimal(accountDataEle.Attribute("EligiblePercentage").Value);
                    _goldFinanceBodyData.AmountGiven = Convert.ToDecimal(accountDataEle.Attribute("AmountGiven").Value);
                    _goldFinanceBodyData.Interest = Convert.ToDecimal(accountDataEle.Attribute("Interest").Value);
                    // The header's rate and percentage are overwritten on every row, so they end
                    // up with the last row's values.
                    _headerData.CurrentRate = _goldFinanceBodyData.CurrentRate;
                    _headerData.EligiblePercentage = _goldFinanceBodyData.EligiblePercentage;
                    _bodyDataSource.Add(_goldFinanceBodyData);
                }
            }
            // Puts back the trailing blank entry row that validation and the body writer expect at
            // the end.
            _bodyDataSource.Add(new GoldFinanceAgrementsBodyData(this));
        }

        /// <summary>
        /// Same contract as FillValuesOfTheTransactionForTheEditedVoucherNo, routed through the HAC
        /// walk, which treats set-off data differently and also reads receipt interest.
        /// </summary>
        public void FillValuesOfTheTransactionForTheEditedVoucherNoHAC(XElement editedDataXEle, bool requiredClear, bool editMode)
        {
            FillingValuesForServerHAC(editedDataXEle, requiredClear, editMode);
        }

        /// <summary>
        /// Same two-level walk as FillingValuesForServer, except that FinancePendingSetoff updates
        /// header payment fields instead of appending rows, and two more names are handled:
        /// FinancePending subtracts the receipt interest from PaidInterest, and
        /// FinanceReceiptsInterest sets PaidInterest. Since both touch the same field, their order
        /// in the tree changes the outcome.
        /// </summary>
        private void FillingValuesForServerHAC(XElement editedDataXEle, bool requiredClear, bool editMode)
        {
            foreach (XElement ele in editedDataXEle.Elements())
            {
                foreach (XElement innerEle in ele.Elements())
                {
                    if (innerEle.Name.ToString() == "Header")
                    {
                        if (requiredClear)
                        {
                            HeaderFillingValues(innerEle, editMode);
                        }
                    }
                    else if (innerEle.Name.ToString() == "AgrementsHeader")
                    {
                        AgreemetsHeaderFillingValues(innerEle);
                    }
                    else if (innerEle.Name.ToString() == "AgrementsHeaderClosing")
                    {
                        AgreemetsHeaderClosingFillingValues(innerEle);
                    }
                    else if (innerEle.Name.ToString() == "FinancePendingSetoff")
                    {
                        AgreemetsClosingHeaderFillingValuesHAC(innerEle);
                    }
                    else if (innerEle.Name.ToString() == "GoldFinanceBody")
                    {
                        BodyFillingValues(innerEle, requiredClear);
                        UpdateFooterData();
                    }
                    else if (innerEle.Name.ToString() == "FinancePending")
                    {
                        AgreemetsHeaderReceiptsFillingValues(innerEle);
                    }
                    else if (innerEle.Name.ToString() == "FinanceReceiptsInterest")
                    {
                        AgreemetsHeaderReceiptsPaidInterestFillingValues(innerEle);
                    }
                }
            }
        }

        #endregion EditedVoucherNoValues
    }
}
