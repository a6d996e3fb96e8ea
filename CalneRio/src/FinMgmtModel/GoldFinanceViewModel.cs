/*
 * Holds the state of a gold-finance and hand-loan agreement screen and converts it to and from
 * XML. One AgrementsData header, a collection of GoldFinanceAgrementsBodyData rows and one
 * GoldFinanceAgrementsSummaryData footer share this view model, and each receives it in its
 * constructor. The Get...XElement methods turn header fields and rows into named elements, each
 * tagged with the menu item and transaction ids. The two Fill... entry points walk a saved XML
 * tree and pass each section, by element name, to a reader that loads header fields or rows.
 * Lookup lists loaded at construction let those readers turn stored ids back into selectable
 * items, and the row collection carries a blank input row at its end that validation and the main
 * body writer skip.
 */
namespace CalneRio.FinMgmtModel
{
    using TalleTor;
    using TalleTor.Constants;
    using TalleTor.Helpers;
    using System;
    using System.Collections.Generic;
    using System.Collections.ObjectModel;
    using System.Linq;
    using System.Xml.Linq;

    public class GoldFinanceViewModel
    {

        /// <summary>
        /// Menu item id from the constructor, written as MenuItemId on every element the XML
        /// builders produce.
        /// </summary>
        int _menuItemId = 0;
        /// <summary>
        /// Id of the transaction on screen, where zero marks a new one. HeaderFillingValues
        /// overwrites it from the stored TransId in edit mode and resets it to zero otherwise, and
        /// every builder writes its current value.
        /// </summary>
        public long _transId = 0;
        /// <summary>
        /// Header fields of the agreement, built with a reference back to this view model. Every
        /// validator and most XML builders read from it.
        /// </summary>
        public AgrementsData _headerData;
        /// <summary>
        /// Branch choices, against which HeaderFillingValues resolves the stored BranchId.
        /// </summary>
        public List<PartyMstData> BranchList;
        /// <summary>
        /// Interest calculation types from GetOptionsList. The header Type is saved as BeatId and
        /// matched back against this list by Id.
        /// </summary>
        public List<MstType> TypeList;
        /// <summary>
        /// Member choices that AgreemetsHeaderFillingValues uses to resolve a stored MemberId.
        /// </summary>
        public List<CommonMstData> HirerNameList;
        /// <summary>
        /// Accounts from every type id in the accounts group merged into one list. It is used to
        /// resolve FinanceAccountId when an agreement header is read.
        /// </summary>
        public List<PartyMstData> FinanceAccountList;
        /// <summary>
        /// Shared helper for the master-data queries and for the id-to-item lookups in the readers.
        /// </summary>
        ListHelper lh = new ListHelper();
        /// <summary>
        /// Executive choices, against which the ExecutiveId of a saved header is resolved.
        /// </summary>
        public List<CommonMstData> ExecutiveList;

        /// <summary>
        /// Footer totals that UpdateFooterData recomputes from the rows.
        /// </summary>
        public GoldFinanceAgrementsSummaryData _summarydata;

        /// <summary>
        /// Grid rows, kept with one blank input row at the end by the constructor and
        /// BodyFillingValues. BodyValidation and GetAgrementsBodyDataXElement leave that last row
        /// out.
        /// </summary>
        public ObservableCollection<GoldFinanceAgrementsBodyData> _bodyDataSource;
        public ObservableCollection<GoldFinanceAgrementsSummaryData> _summaryDataSource;

        public List<string> agreementNosList;

        /// <summary>
        /// transId arrives as int and is widened into the long _transId field.
        /// </summary>
        public GoldFinanceViewModel(int menuItemId, int transId)
        {
            _menuItemId = menuItemId;
            _transId = transId;
            _headerData = new AgrementsData(this);

            _summarydata = new GoldFinanceAgrementsSummaryData(this);

            _bodyDataSource = new ObservableCollection<GoldFinanceAgrementsBodyData>();
            // This first row is the trailing blank row that the body validators and writers treat
            // as not yet filled.
            _bodyDataSource.Add(new GoldFinanceAgrementsBodyData(this));
            _summaryDataSource = new ObservableCollection<GoldFinanceAgrementsSummaryData>();
            // This is the same object as _summarydata, so footer updates show in this one-item
            // collection as well.
            _summaryDataSource.Add(_summarydata);

            agreementNosList = new List<string>();
            // Loads the lookup lists, which the readers depend on when resolving ids, so Fill
            // calls must come after construction.
            ComboBoxesList();
        }


        #region[CommonBlockForAllModules]

        /// <summary>
        /// Replaces each lookup list with fresh query results through the shared helper.
        /// </summary>
        private void ComboBoxesList()
        {
            BranchList = lh.GetTop50PartyMstDataList(TalleTor.LandevelEnums.MstTypeId.Branch);
            TypeList = GetOptionsList();
            ExecutiveList = lh.GetCommonMstDataList(TalleTor.LandevelEnums.MstTypeId.Executive);
            FinanceAccountList = new List<PartyMstData>();
            // FinanceAccountList is the concatenation of one query per type id in AccountsGroup,
            // in that group's order. AddRange does no duplicate check, so a party returned for two
            // type ids appears twice.
            foreach (int item in new MstTypeGroup().AccountsGroup)
            {
                var partyData = lh.GetTop50PartyMstDataList(item);
                FinanceAccountList.AddRange(partyData);
            }
        }

        /// <summary>
        /// Builds one MstType per InterestCalcType member, in the order Enum.GetValues returns
        /// them. The Id is the member's integer value and the name is its description, so a member
        /// with value 2 becomes an MstType with Id 2.
        /// </summary>
        public List<MstType> GetOptionsList()
        {
            List<MstType> _objList = new List<MstType>();
            foreach (TalleTor.LandevelEnums.InterestCalcType interestcalctypes in Enum.GetValues(typeof(TalleTor.LandevelEnums.InterestCalcType)))
            {
                int intvalue = Convert.ToInt32(interestcalctypes);
                var mstTypeList = new MstType(intvalue, TalleTor.Constants.LoginUserSession.GetEnumDescription(interestcalctypes));

                _objList.Add(mstTypeList);
            }
            return _objList;
        }
        #endregion

        #region                                 VALIDATION BLOCK
        /// <summary>
        /// Hand-loan header check: branch and member chosen, agreement number non-empty and
        /// AmountGiven strictly positive. A zero or negative amount fails.
        /// </summary>
        public bool HeaderValidationHH()
        {
            if (_headerData.Branch.BaseData.Id > 0 &&
                _headerData.Member.Id > 0 &&
                !string.IsNullOrEmpty(_headerData.AgreementNo) &&
                _headerData.AmountGiven > 0)
            {
                return true;
            }
            return false;
        }

        /// <summary>
        /// Same as HeaderValidationHH, but it tests TotalAmount, which UpdateFooterData sets from
        /// the rows' AmountGiven total.
        /// </summary>
        public bool HeaderValidationHB()
        {
            if (_headerData.Branch.BaseData.Id > 0 &&
                _headerData.Member.Id > 0 &&
                !string.IsNullOrEmpty(_headerData.AgreementNo) &&
                _headerData.TotalAmount > 0)
            {
                return true;
            }
            return false;
        }
        /// <summary>
        /// HeaderValidationHB plus a strictly positive Interest.
        /// </summary>
        public bool HeaderValidationHC()
        {
            if (_headerData.Branch.BaseData.Id > 0 &&
                _headerData.Member.Id > 0 &&
                !string.IsNullOrEmpty(_headerData.AgreementNo) &&
                _headerData.TotalAmount > 0 &&
                _headerData.Interest > 0)
            {
                return true;
            }
            return false;
        }

        /// <summary>
        /// Gold agreement check: TotalAmount, EligiblePercentage and CurrentRate must all be
        /// positive. BodyFillingValues copies the last loaded row's rate and percentage into the
        /// header, so a loaded agreement passes those two only if that row had positive values.
        /// </summary>
        public bool HeaderValidationGFA()
        {
            if (_headerData.Branch.BaseData.Id > 0 &&
                _headerData.Member.Id > 0 &&
                !string.IsNullOrEmpty(_headerData.AgreementNo) &&
                _headerData.TotalAmount > 0 &&
                _headerData.EligiblePercentage > 0 &&
                _headerData.CurrentRate > 0)
            {
                return true;
            }
            return false;
        }


        /// <summary>
        /// Only branch, member and a non-empty agreement number are required here. No amount is
        /// checked.
        /// </summary>
        public bool HeaderValidationGF()
        {
            if (_headerData.Branch.BaseData.Id > 0 &&
                _headerData.Member.Id > 0 &&
                !string.IsNullOrEmpty(_headerData.AgreementNo)
                )
            {
                return true;
            }
            return false;
        }

        /// <summary>
        /// Checks every row except the last and returns false at the first incomplete one. It
        /// returns true only when at least one row was checked and all passed. With three rows,
        /// rows 1 and 2 are checked; with only the blank row nothing is checked and the result is
        /// false.
        /// </summary>
        public bool BodyValidation()
        {
            bool isValid = false;
            //if number of rows are more than one row should be filled compulsory
            int count = 0;
            foreach (GoldFinanceAgrementsBodyData item in _bodyDataSource)
            {
                count++;
                // count reaches Count only on the last row, so that trailing blank row is never
                // checked.
                if (count < _bodyDataSource.Count)
                {
                    if (!string.IsNullOrEmpty(item.Item) && item.Weight > 0 && item.NetWeight > 0 && item.EligibleAmount > 0 && item.AmountGiven > 0)
                    {
                        isValid = true;
                    }
                    else
                    {
                        return false;

                    }

                }
            }
            return isValid;
        }
        #endregion

        #region[DataXelements]

        /// <summary>
        /// Writes the general transaction header as a Header element wrapping one HeaderData
        /// element. Most ids are fixed at zero. DueDate and LRDate get today's date as yyyy-MM-dd
        /// rather than a header date. BeatId carries Type.Id, which HeaderFillingValues reads back
        /// into Type.
        /// </summary>
        public XElement GetHeaderDataXElement()
        {
            XElement headerElement = new XElement("Header");
            XElement headerEle = new XElement("HeaderData",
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

            headerElement.Add(headerEle);

            return headerElement;
        }

        /// <summary>
        /// Agreement details, with TotalAmount taken from _headerData.TotalAmount.
        /// AgreemetsHeaderFillingValues reads this shape back and loads both AmountGiven and
        /// TotalAmount from that one attribute.
        /// </summary>
        public XElement GetAgrementsHeaderDataXElement()
        {
            XElement agrementHeaderElement = new XElement("AgrementsHeader");
            XElement agrementHeaderEle = new XElement("AgrementsHeaderData",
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

            agrementHeaderElement.Add(agrementHeaderEle);

            return agrementHeaderElement;
        }

        /// <summary>
        /// Identical to GetAgrementsHeaderDataXElement except that the TotalAmount attribute
        /// carries AmountGiven, the amount HeaderValidationHH checks.
        /// </summary>
        public XElement GetAgrementsHeaderDataXElementForHandLoan()
        {
            XElement agrementHeaderElement = new XElement("AgrementsHeader");
            XElement agrementHeaderEle = new XElement("AgrementsHeaderData",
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
            agrementHeaderElement.Add(agrementHeaderEle);

            return agrementHeaderElement;
        }


        /// <summary>
        /// Short agreement header with PaymentAmount taken from TotalAmountGiven, plus
        /// TotalInterest.
        /// </summary>
        public XElement GetGoldAgrementsHeaderDataXElement()
        {
            XElement agrementHeaderElement = new XElement("AgrementsHeader");
            XElement agrementHeaderEle = new XElement("AgrementsHeaderData",
                new XAttribute("MenuItemId", _menuItemId),
                new XAttribute("TransId", _transId),
                new XAttribute("AgreementNo", _headerData.AgreementNo),
                new XAttribute("PaymentAmount", _headerData.TotalAmountGiven),
                new XAttribute("TotalInterest", _headerData.TotalInterest)
                );

            agrementHeaderElement.Add(agrementHeaderEle);

            return agrementHeaderElement;
        }

        /// <summary>
        /// Hand-loan form of the short header, with PaymentAmount from Payment and TotalInterest
        /// from the single Interest field.
        /// </summary>
        public XElement GetGoldAgrementsHeaderDataXElementForHandLoan()
        {
            XElement agrementHeaderElement = new XElement("AgrementsHeader");
            XElement agrementHeaderEle = new XElement("AgrementsHeaderData",
                new XAttribute("MenuItemId", _menuItemId),
                new XAttribute("TransId", _transId),
                new XAttribute("AgreementNo", _headerData.AgreementNo),
                new XAttribute("PaymentAmount", _headerData.Payment),
                new XAttribute("TotalInterest", _headerData.Interest)
                );

            agrementHeaderElement.Add(agrementHeaderEle);

            return agrementHeaderElement;
        }


        /// <summary>
        /// One closing row for a hand loan, with RNo and Select fixed at zero and a link to
        /// AgainestTransId. TotalAmount is Payment plus Interest, so 5000 and 250 give 5250.
        /// </summary>
        public XElement GetHandLoanClosingDataXElement()
        {
            XElement agrementClosingHeaderElement = new XElement("GoldFinanceClosingBody");
            XElement agrementClosingHeaderEle = new XElement("GoldFinanceClosingBodyData",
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

            agrementClosingHeaderElement.Add(agrementClosingHeaderEle);

            return agrementClosingHeaderElement;
        }

        /// <summary>
        /// Mutates the rows while writing: unselected rows lose AgainestTransId, and written rows
        /// get their RNo updated. Calling it therefore changes what the grid shows.
        /// </summary>
        public XElement GetAgrementsBodyDataXElement()
        {
            XElement agrementBodyElement = new XElement("GoldFinanceBody");
            int count = 0;
            foreach (GoldFinanceAgrementsBodyData item in _bodyDataSource)
            {

                string imagePath = string.Empty;
                if (!string.IsNullOrEmpty(item.ImagePath))
                {
                    // ImagePath is saved relative to the application folder by cutting off
                    // BaseDirectory when the path starts with it; otherwise it is kept as it is.
                    string startupPath = AppDomain.CurrentDomain.BaseDirectory;
                    imagePath = item.ImagePath.StartsWith(startupPath) ? item.ImagePath.Remove(0, startupPath.Length) : item.ImagePath;
                }

                // Runs for every row, including the trailing one, before the count check, so no
                // unselected row is written with a link to another transaction.
                if (item.Select == 0)
                {
                    item.AgainestTransId = 0;
                }
                // Every row except the trailing blank input row is written. RNo is renumbered
                // from 1 and written back to the item so it matches the XML.
                if (count < _bodyDataSource.Count - 1)
                {
                    count++;
                    item.RNo = count;
                    XElement agrementBodyEle = new XElement("GoldFinanceBodyData",
                     new XAttribute("MenuItemId", _menuItemId),
                     new XAttribute("TransId", _transId),
                     new XAttribute("RNo", count),
                     new XAttribute("Item", item.Item),
                     new XAttribute("Weight", item.Weight),
                     new XAttribute("NetWeight", item.NetWeight),
                     new XAttribute("EligiblePercentage", item.EligiblePercentage),
                     new XAttribute("EligibleAmount", item.EligibleAmount),
                     new XAttribute("AmountGiven", item.AmountGiven),
                     new XAttribute("CurrentRate", item.CurrentRate),
                     new XAttribute("Selected", item.Select),
                     new XAttribute("Interest", item.Interest),
                     new XAttribute("ImagePath", imagePath),
                     new XAttribute("AgainestTransId", item.AgainestTransId),
                     new XAttribute("PaidInterest", item.PaidInterest)

                       );

                    agrementBodyElement.Add(agrementBodyEle);
                }
            }
            return agrementBodyElement;
        }
        /// <summary>
        /// Writes only rows whose Select is above zero, numbering them 1, 2 and so on in list
        /// order, so RNo is the position among selected rows rather than in the grid. With rows 1
        /// and 3 selected, they get RNo 1 and 2. TotalAmount is AmountGiven plus Interest, and the
        /// trailing row is written too if it is selected.
        /// </summary>
        public XElement GetAgrementsBodyDataXElementForClosing()
        {
            XElement agrementBodyElement = new XElement("GoldFinanceClosingBody");
            int count = 0;
            foreach (GoldFinanceAgrementsBodyData item in _bodyDataSource)
            {
                string imagePath = string.Empty;
                if (!string.IsNullOrEmpty(item.ImagePath))
                {
                    string startupPath = AppDomain.CurrentDomain.BaseDirectory;
                    imagePath = item.ImagePath.StartsWith(startupPath) ? item.ImagePath.Remove(0, startupPath.Length) : item.ImagePath;
                }
                if (item.Select > 0)
                {
                    if (count < _bodyDataSource.Count)
                    {
                        count++;
                        XElement agrementBodyEle = new XElement("GoldFinanceClosingBodyData",
                         new XAttribute("MenuItemId", _menuItemId),
                         new XAttribute("TransId", _transId),
                         new XAttribute("RNo", count),
                         new XAttribute("Select", item.Select),
                         new XAttribute("AgainestTransId", item.AgainestTransId),
                         new XAttribute("AgainestRNo", item.AgainestRNo),
                         new XAttribute("Interest", item.Interest),
                         new XAttribute("Amount", item.AmountGiven),
                         new XAttribute("TotalAmount", item.AmountGiven + item.Interest)
                           );
                       
                        agrementBodyElement.Add(agrementBodyEle);
                    }
                }
            }
            return agrementBodyElement;
        }

        /// <summary>
        /// Single pending row for a hand-loan agreement: RNo 0, Amount from AmountGiven, Interest
        /// from the header, and both dates in their string form.
        /// </summary>
        public XElement GetFinancePendingDataXElementForHandLoanAgrements()
        {
            XElement agrementHeaderElement = new XElement("FinancePending");
            XElement agrementHeaderEle = new XElement("FinancePendingData",
                new XAttribute("MenuItemId", _menuItemId),
                new XAttribute("TransId", _transId),
                new XAttribute("RNo", 0),
                new XAttribute("AgreementNo", _headerData.AgreementNo),
                new XAttribute("FinanceDate", _headerData.FinanceDateAsString),
                new XAttribute("FinanceDueDate", _headerData.FinanceDueDateAsString),
                 new XAttribute("Amount", _headerData.AmountGiven),
                 new XAttribute("Interest", _headerData.Interest)
                 );
            agrementHeaderElement.Add(agrementHeaderEle);

            return agrementHeaderElement;
        }

        /// <summary>
        /// Receipt-side pending row. Both dates are parsed from the Str... strings with
        /// Convert.ToDateTime under the current culture, which throws FormatException on text it
        /// cannot read. The resulting DateTime values are written in XML date-time form rather than
        /// as the header's date strings. Amount is Payment and Interest is InterestPayment.
        /// </summary>
        public XElement GetFinancePendingDataXElementForHandLoanReceipts()
        {
            XElement agrementHeaderElement = new XElement("FinancePendingReceipts");
            XElement agrementHeaderEle = new XElement("FinancePendingReceiptsData",
                new XAttribute("MenuItemId", _menuItemId),
                new XAttribute("TransId", _transId),
                new XAttribute("RNo", 0),
                new XAttribute("AgreementNo", _headerData.AgreementNo),
                new XAttribute("FinanceDate", Convert.ToDateTime(_headerData.StrFinanceDate)),
                new XAttribute("FinanceDueDate", Convert.ToDateTime(_headerData.StrFinanceDueDate)),
                 new XAttribute("Amount", _headerData.Payment),
                 new XAttribute("Interest", _headerData.InterestPayment)
                 );


            agrementHeaderElement.Add(agrementHeaderEle);

            return agrementHeaderElement;
        }

        /// <summary>
        /// One pending row per grid row, including the trailing blank row, numbered 1 to N. The
        /// agreement number and dates come from the header, and the amount and interest from each
        /// row. Two filled rows plus the blank give RNo 1, 2 and 3.
        /// </summary>
        public XElement GetFinancePendingDataXElement()
        {
            XElement agrementHeaderElement = new XElement("FinancePending");
            int count = 0;
            foreach (GoldFinanceAgrementsBodyData item in _bodyDataSource)
            {
                if (count < _bodyDataSource.Count)
                {
                    count++;
                    XElement agrementHeaderEle = new XElement("FinancePendingData",
                        new XAttribute("MenuItemId", _menuItemId),
                        new XAttribute("TransId", _transId),
                        new XAttribute("RNo", count),
                        new XAttribute("AgreementNo", _headerData.AgreementNo),
                        new XAttribute("FinanceDate", _headerData.FinanceDateAsString),
                        new XAttribute("FinanceDueDate", _headerData.FinanceDueDateAsString),
                        new XAttribute("Amount", item.AmountGiven),
                        new XAttribute("Interest", item.Interest)
                         );
                    agrementHeaderElement.Add(agrementHeaderEle);
                }
            }
            return agrementHeaderElement;
        }

        /// <summary>
        /// Single set-off row for closing a hand loan. It is dated with the header's Date string,
        /// with Amount from Payment and Interest from InterestPayment.
        /// </summary>
        public XElement GetFinancePendingSetoffDataXElementForHandLoanClosing()
        {
            XElement agrementHeaderElement = new XElement("FinancePendingSetoff");
            XElement agrementHeaderEle = new XElement("FinancePendingSetoffData",
                new XAttribute("MenuItemId", _menuItemId),
                new XAttribute("TransId", _transId),
                new XAttribute("RNo", 0),
                new XAttribute("AgreementNo", _headerData.AgreementNo),
                new XAttribute("CurrentFinanceDate", _headerData.DateAsString),
                new XAttribute("Amount", _headerData.Payment),
                new XAttribute("Interest", _headerData.InterestPayment)
                 );

            agrementHeaderElement.Add(agrementHeaderEle);

            return agrementHeaderElement;
        }


        /// <summary>
        /// Writes a set-off row for each selected row. count advances for every row before the
        /// Select test, so RNo is the row's position in the whole grid: rows 1 and 3 selected give
        /// RNo 1 and 3, unlike the 1, 2 numbering of GetAgrementsBodyDataXElementForClosing. Amount
        /// is the row's Amount, not AmountGiven.
        /// </summary>
        public XElement GetFinancePendingSetoffDataXElement()
        {
            XElement agrementHeaderElement = new XElement("FinancePendingSetoff");
            int count = 0;
            foreach (GoldFinanceAgrementsBodyData item in _bodyDataSource)
            {
                count++;
                if (item.Select > 0)
                {
                    if (count > _bodyDataSource.Count)
                    {
                        break;
                    }
                    XElement agrementHeaderEle = new XElement("FinancePendingSetoffData",
                        new XAttribute("MenuItemId", _menuItemId),
                        new XAttribute("TransId", _transId),
                        new XAttribute("RNo", count),
                        new XAttribute("AgreementNo", _headerData.AgreementNo),
                        new XAttribute("CurrentFinanceDate", _headerData.DateAsString),
                        new XAttribute("Amount", item.Amount),
                        new XAttribute("Interest", item.Interest)
                         );

                    agrementHeaderElement.Add(agrementHeaderEle);
                }
            }
            return agrementHeaderElement;
        }

        /// <summary>
        /// Writes every row, including the trailing one, and sets each row's RNo to its 1-based
        /// position. ImagePath is written as held, without cutting off BaseDirectory as the body
        /// writer does. Its attribute set matches what AgreemetsClosingHeaderFillingValues reads
        /// back.
        /// </summary>
        public XElement GetFinanceClosingBodyDataXElement()
        {
            XElement agrementBodyElement = new XElement("GoldFinanceClosingBody");
            int count = 0;
            foreach (GoldFinanceAgrementsBodyData item in _bodyDataSource)
            {
                count++;
                item.RNo = count;
                if (count > _bodyDataSource.Count)
                {
                    break;
                }
                XElement agrementBodyEle = new XElement("GoldFinanceClosingBodyData",
                    new XAttribute("MenuItemId", _menuItemId),
                    new XAttribute("TransId", _transId),
                    new XAttribute("RNo", count),
                    new XAttribute("CurrentFinanceDate", item.CurrentFinanceDate),
                    new XAttribute("Item", item.Item),
                    new XAttribute("Weight", item.Weight),
                    new XAttribute("NetWeight", item.NetWeight),
                    new XAttribute("CurrentRate", item.CurrentRate),
                    new XAttribute("EligiblePercentage", item.EligiblePercentage),
                    new XAttribute("EligibleAmount", item.EligibleAmount),
                    new XAttribute("AmountGiven", item.AmountGiven),
                    new XAttribute("BalanceAmount", item.BalanceAmount),
                    new XAttribute("Amount", item.Amount),
                    new XAttribute("Selected", item.Select),
                    new XAttribute("Interest", item.Interest),
                    new XAttribute("PaidInterest", item.PaidInterest),
                    new XAttribute("ImagePath", item.ImagePath)

                      );

                agrementBodyElement.Add(agrementBodyEle);
            }
            return agrementBodyElement;
        }

        /// <summary>
        /// Writes at most one photo element, for the header image. With no path it returns an empty
        /// GoldFinancePhoto element.
        /// </summary>
        public XElement PreparePhotoDataXElement()
        {
            string imgpath = string.Empty;
            XElement xelePhoto = new XElement("GoldFinancePhoto");
            if (!string.IsNullOrEmpty(_headerData.ImagePath))
            {
                string startupPath = AppDomain.CurrentDomain.BaseDirectory;
                // Cuts BaseDirectory.Length characters from the front without checking the prefix,
                // so the path must lie under the application folder. A shorter path makes Remove
                // throw ArgumentOutOfRangeException.
                imgpath = _headerData.ImagePath.Remove(0, startupPath.Length);

                XElement etEle = new XElement("GoldFinancePhotoData",
                          new XAttribute("MenuItemId", _menuItemId),
                          new XAttribute("TransId", _transId),
                          new XAttribute("MstId", 0),
                          new XAttribute("PhotoPath", imgpath),
                          new XAttribute("Photo", "")
                          );
                xelePhoto.Add(etEle);
            }
            return xelePhoto;
        }
        #endregion

        #region[Update footer data]
        /// <summary>
        /// Updating footer data
        /// </summary>
        public void UpdateFooterData()
        {
            // Every sum runs over all rows, including the trailing blank row.
            _summarydata.NetWeight = _bodyDataSource.Sum(x => x.NetWeight);
            _summarydata.EligibleAmount = _bodyDataSource.Sum(x => x.EligibleAmount);
            _summarydata.AmountGiven = _bodyDataSource.Sum(x => x.AmountGiven);
            // The header's TotalAmount mirrors the AmountGiven total, which HeaderValidationHB, HC
            // and GFA require to be positive; rows of 1000 and 2500 give 3500.
            _headerData.TotalAmount = _summarydata.AmountGiven;
            _summarydata.BalanceAmount = _bodyDataSource.Sum(x => x.BalanceAmount);
            _summarydata.Amount = _bodyDataSource.Sum(x => x.Amount);
            _summarydata.Interest = _bodyDataSource.Sum(x => x.Interest);
            _summarydata.PaidInterest = _bodyDataSource.Sum(x => x.PaidInterest);
        }
        #endregion


        /// <summary>
        /// Public entry for loading a saved transaction. requiredClear decides whether the header
        /// is read and the rows replaced, and editMode decides whether the stored TransId and Date
        /// are kept.
        /// </summary>
        public void FillValuesOfTheTransactionForTheEditedVoucherNo(XElement editedDataXEle, bool requiredClear, bool editMode)
        {
            FillingValuesForServer(editedDataXEle, requiredClear, editMode);
        }

        #region[Filling values for server]
        /// <summary>
        /// Expects a root whose children are transaction elements and whose grandchildren are named
        /// sections. Sections are handled in document order, and names not listed here are ignored.
        /// When requiredClear is false the header is skipped and body rows are merged into the
        /// current grid, leaving branch, executive and remarks as they are.
        /// </summary>
        private void FillingValuesForServer(XElement editedDataXEle, bool requiredClear, bool editMode)
        {
            foreach (XElement transactionEle in editedDataXEle.Elements())
            {
                foreach (XElement childEle in transactionEle.Elements())
                {

                    // Names are compared as full strings, so a section placed in an XML namespace
                    // would not match.
                    if (childEle.Name.ToString() == "Header")
                    {
                        if (requiredClear)
                        {
                            HeaderFillingValues(childEle, editMode);
                        }
                    }

                    else if (childEle.Name.ToString() == "AgrementsHeader")
                    {
                        AgreemetsHeaderFillingValues(childEle);

                    }
                    else if (childEle.Name.ToString() == "AgrementsHeaderClosing")
                    {
                        AgreemetsHeaderClosingFillingValues(childEle);

                    }
                    else if (childEle.Name.ToString() == "FinancePendingSetoff")
                    {
                        AgreemetsClosingHeaderFillingValues(childEle);

                    }
                    else if (childEle.Name.ToString() == "GoldFinanceBody")
                    {
                        // The footer is recomputed right after the rows change, which also
                        // refreshes the header's TotalAmount.
                        BodyFillingValues(childEle, requiredClear);

                        UpdateFooterData();
                    }
                }
            }

        }

        /// <summary>
        /// Reads each child in turn, so the last child's values win. Interest changes only when
        /// TotalInterest is non-empty. A missing attribute makes Attribute return null, and reading
        /// Value then throws NullReferenceException.
        /// </summary>
        private void AgreemetsHeaderClosingFillingValues(XElement headerXEle)
        {
            foreach (XElement item in headerXEle.Elements())
            {
                _headerData.AgreementNo = item.Attribute("AgreementNo").Value;
                if (!string.IsNullOrEmpty(item.Attribute("TotalInterest").Value))
                {
                    _headerData.Interest = Convert.ToDecimal(item.Attribute("TotalInterest").Value);
                }
            }
        }
        /// <summary>
        /// Takes Interest from the last child as InterestPayment, then subtracts it once from
        /// PaidInterest, so 600 and 150 give 450. This relies on PaidInterest being loaded already,
        /// so a FinanceReceiptsInterest section must precede FinancePending in the XML. If it comes
        /// after, its value replaces the subtracted result.
        /// </summary>
        private void AgreemetsHeaderReceiptsFillingValues(XElement headerXEle)
        {
            foreach (XElement item in headerXEle.Elements())
            {
                _headerData.InterestPayment = Convert.ToDecimal(item.Attribute("Interest").Value);
            }
            _headerData.PaidInterest = _headerData.PaidInterest - _headerData.InterestPayment;
        }
        /// <summary>
        /// The last child's PaidInterest wins.
        /// </summary>
        private void AgreemetsHeaderReceiptsPaidInterestFillingValues(XElement headerXEle)
        {
            foreach (XElement item in headerXEle.Elements())
            {
                _headerData.PaidInterest = Convert.ToDecimal(item.Attribute("PaidInterest").Value);
            }
        }
        /// <summary>
        /// Loads the full agreement header. AmountGiven and TotalAmount both come from the
        /// TotalAmount attribute, which suits both header writers. Member and FinanceAccount are
        /// resolved through the lookup lists, and the dates are parsed with Convert.ToDateTime
        /// under the current culture.
        /// </summary>
        private void AgreemetsHeaderFillingValues(XElement headerXEle)
        {
            foreach (XElement item in headerXEle.Elements())
            {
                _headerData.AgreementNo = item.Attribute("AgreementNo").Value;
                _headerData.Member = lh.GetCommonMstDataByGivenList(item.Attribute("MemberId").Value, HirerNameList);
                _headerData.Age = Convert.ToInt32(item.Attribute("Age").Value);
                _headerData.FatherName = item.Attribute("Father").Value;
                _headerData.FirmName = item.Attribute("BusinessType").Value;
                _headerData.AmountGiven = Convert.ToDecimal(item.Attribute("TotalAmount").Value);
                _headerData.Interest = Convert.ToDecimal(item.Attribute("Interest").Value);
                _headerData.TotalAmount = Convert.ToDecimal(item.Attribute("TotalAmount").Value);
                _headerData.InterestRate = Convert.ToDecimal(item.Attribute("InterestRate").Value);
                _headerData.FinanceAccount = lh.GetPartyMstDataByGivenList(item.Attribute("FinanceAccountId").Value, FinanceAccountList);
                _headerData.FinanceDate = Convert.ToDateTime(item.Attribute("FinanceDate").Value);
                _headerData.FinanceDueDate = Convert.ToDateTime(item.Attribute("FinanceDueDate").Value);
            }
        }

        /// <summary>
        /// Rebuilds closing rows from the set-off section, one row per child. They are appended
        /// after the rows already present, without clearing them or re-adding a blank row, and the
        /// footer is not recomputed for this section.
        /// </summary>
        private void AgreemetsClosingHeaderFillingValues(XElement headerXEle)
        {
            foreach (XElement item in headerXEle.Elements())
            {
                GoldFinanceAgrementsBodyData bodyData = new GoldFinanceAgrementsBodyData(this);
                bodyData.Item = item.Attribute("Item").Value;
                bodyData.ImagePath = item.Attribute("ImagePath").Value;
                bodyData.Weight = Convert.ToDecimal(item.Attribute("Weight").Value);
                bodyData.NetWeight = Convert.ToDecimal(item.Attribute("NetWeight").Value);
                bodyData.CurrentRate = Convert.ToDecimal(item.Attribute("CurrentRate").Value);
                bodyData.EligibleAmount = Convert.ToDecimal(item.Attribute("EligibleAmount").Value);
                bodyData.EligiblePercentage = Convert.ToDecimal(item.Attribute("EligiblePercentage").Value);
                bodyData.AmountGiven = Convert.ToDecimal(item.Attribute("AmountGiven").Value);
                bodyData.Interest = Convert.ToDecimal(item.Attribute("Interest").Value);
                bodyData.CurrentFinanceDate = item.Attribute("CurrentFinanceDate").Value;
                bodyData.BalanceAmount = Convert.ToDecimal(item.Attribute("BalanceAmount").Value);
                bodyData.Amount = Convert.ToDecimal(item.Attribute("Amount").Value);
                bodyData.Select = Convert.ToInt32(item.Attribute("Selected").Value);
                bodyData.PaidInterest = Convert.ToDecimal(item.Attribute("PaidInterest").Value);

                _bodyDataSource.Add(bodyData);
            }
        }


        /// <summary>
        /// HAC reader for the set-off section, filling header fields instead of rows. BalanceAmount
        /// is not reset and accumulates each Payment, so from 0 children of 1000 and 500 give 1500.
        /// AgreementNo, Payment, InterestPayment and CurrentFinanceDate keep the last child's
        /// values, and the date is stored as a short date string in the current culture.
        /// </summary>
        private void AgreemetsClosingHeaderFillingValuesHAC(XElement headerXEle)
        {
            foreach (XElement item in headerXEle.Elements())
            {
                _headerData.AgreementNo = item.Attribute("AgreementNo").Value;
                _headerData.Payment = Convert.ToDecimal(item.Attribute("Amount").Value);
                _headerData.InterestPayment = Convert.ToDecimal(item.Attribute("Interest").Value);
                _headerData.BalanceAmount = _headerData.BalanceAmount + _headerData.Payment;
                _headerData.CurrentFinanceDate = Convert.ToDateTime(item.Attribute("CurrentFinanceDate").Value).ToShortDateString();


            }
        }

        /// <summary>
        /// In edit mode the stored TransId and Date are kept so the screen stays on the same
        /// transaction. Otherwise _transId becomes 0 and Date the current time, while branch, type,
        /// executive and remarks are still copied.
        /// </summary>
        private void HeaderFillingValues(XElement headerXEle, bool editMode)
        {
            foreach (XElement item in headerXEle.Elements())
            {
                if (editMode)
                {
                    _transId = Convert.ToInt64(item.Attribute("TransId").Value);
                    _headerData.Date = Convert.ToDateTime(item.Attribute("Date").Value);
                }
                else
                {
                    _transId = 0;
                    _headerData.Date = DateTime.Now;
                }
                _headerData.Branch = lh.GetPartyMstDataByGivenList(item.Attribute("BranchId").Value, BranchList);
                // BeatId is optional; a missing, zero or unmatched id leaves Type unchanged.
                if (item.Attribute("BeatId") != null)
                {
                    long TypeId = Convert.ToInt64(item.Attribute("BeatId").Value);
                    if (TypeId > 0)
                    {
                        var beatType = TypeList.Where(x => x.Id.Equals(TypeId)).ToList();
                        if (beatType != null && beatType.Count > 0)
                        {
                            _headerData.Type = beatType[0];
                        }
                    }
                }
                _headerData.Executive = lh.GetCommonMstDataByGivenList(item.Attribute("ExecutiveId").Value, ExecutiveList);
                _headerData.Remarks = item.Attribute("Remarks").Value;
            }
        }

        /// <summary>
        /// Either clears all rows or removes only the trailing blank row, then adds one row per
        /// GoldFinanceBodyData child and a fresh blank row, which restores the trailing-row rule.
        /// With 2 filled rows plus the blank and 3 rows in the XML, clearingRequired false gives 2
        /// + 3 + blank = 6. RemoveAt needs at least one row, which the constructor's blank row
        /// provides.
        /// </summary>
        private void BodyFillingValues(XElement accountsXEle, bool clearingRequired)
        {
            if (clearingRequired)
            {
                _bodyDataSource.Clear();
            }
            else
            {
                _bodyDataSource.RemoveAt(_bodyDataSource.Count - 1);
            }
            foreach (XElement item in accountsXEle.Elements())
            {
                if (item.Name.ToString() == "GoldFinanceBodyData")
                {
                    GoldFinanceAgrementsBodyData bodyData = new GoldFinanceAgrementsBodyData(this);
                    bodyData.Item = item.Attribute("Item").Value;
                    bodyData.ImagePath = item.Attribute("ImagePath").Value;
                    bodyData.Weight = Convert.ToDecimal(item.Attribute("Weight").Value);
                    bodyData.NetWeight = Convert.ToDecimal(item.Attribute("NetWeight").Value);
                    bodyData.CurrentRate = Convert.ToDecimal(item.Attribute("CurrentRate").Value);
                    bodyData.EligibleAmount = Convert.ToDecimal(item.Attribute("EligibleAmount").Value);
                    bodyData.EligiblePercentage = Convert.ToDecimal(item.Attribute("EligiblePercentage").Value);
                    bodyData.AmountGiven = Convert.ToDecimal(item.Attribute("AmountGiven").Value);
                    bodyData.Interest = Convert.ToDecimal(item.Attribute("Interest").Value);

                    // The header takes the rate and percentage of the last row read, so with mixed
                    // rows only the last values reach the header.
                    _headerData.CurrentRate = bodyData.CurrentRate;
                    _headerData.EligiblePercentage = bodyData.EligiblePercentage;
                    _bodyDataSource.Add(bodyData);
                }
            }
            // The new blank row is added even when the XML held no rows, so the grid never ends on
            // a filled row after loading.
            _bodyDataSource.Add(new GoldFinanceAgrementsBodyData(this));
        }
        #endregion


        /// <summary>
        /// Same entry as FillValuesOfTheTransactionForTheEditedVoucherNo, but it dispatches through
        /// the HAC set of readers.
        /// </summary>
        public void FillValuesOfTheTransactionForTheEditedVoucherNoHAC(XElement editedDataXEle, bool requiredClear, bool editMode)
        {
            FillingValuesForServerHAC(editedDataXEle, requiredClear, editMode);
        }

        #region[Filling values for server]
        /// <summary>
        /// Differs from FillingValuesForServer in reading FinancePendingSetoff into header fields
        /// rather than rows. It also handles FinancePending and FinanceReceiptsInterest, which the
        /// other dispatcher ignores, and their relative order in the XML decides the final
        /// PaidInterest.
        /// </summary>
        private void FillingValuesForServerHAC(XElement editedDataXEle, bool requiredClear, bool editMode)
        {
            foreach (XElement transactionEle in editedDataXEle.Elements())
            {
                foreach (XElement childEle in transactionEle.Elements())
                {

                    if (childEle.Name.ToString() == "Header")
                    {
                        if (requiredClear)
                        {
                            HeaderFillingValues(childEle, editMode);
                        }
                    }

                    else if (childEle.Name.ToString() == "AgrementsHeader")
                    {
                        AgreemetsHeaderFillingValues(childEle);

                    }
                    else if (childEle.Name.ToString() == "AgrementsHeaderClosing")
                    {
                        AgreemetsHeaderClosingFillingValues(childEle);

                    }

                    else if (childEle.Name.ToString() == "FinancePendingSetoff")
                    {
                        AgreemetsClosingHeaderFillingValuesHAC(childEle);

                    }

                    else if (childEle.Name.ToString() == "GoldFinanceBody")
                    {

                        BodyFillingValues(childEle, requiredClear);

                        UpdateFooterData();
                    }
                    else if (childEle.Name.ToString() == "FinancePending")
                    {
                        AgreemetsHeaderReceiptsFillingValues(childEle);

                    }


                    else if (childEle.Name.ToString() == "FinanceReceiptsInterest")
                    {
                        AgreemetsHeaderReceiptsPaidInterestFillingValues(childEle);

                    }
                }
            }

        }



        #endregion

    }
}
