/*
 * Holds the state of a voucher entry screen (a header record, a grid of body rows and two check
 * lists) and converts it to and from XML. On save, the Get...XElement methods each build one
 * section element from these fields. On load, FillingValuesForServer walks a stored document and
 * routes each named section to the matching ...FillingValues method, which writes back into the
 * same fields. The body grid keeps one blank row at its end: the constructor, ClearBody and
 * BodyFillingValues all append it, and GetProductsDataXElementRowWise leaves the last row out of
 * its output. The check lists start empty, so selections only survive a save and reload once
 * entries have been added to them.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Xml.Linq;
using TalleTor.Constants;
using TalleTor.Helpers;
using TalleTor.DataModel;

namespace PrivoLia
{
    public class BRANELORViewModel
    {
        /// <summary>
        /// Header values for the form; GetHeaderDataXElement reads Month, Year, VoucherType,
        /// Executive and the text fields from it, and HeaderFillingValues writes them back.
        /// </summary>
        public BRANELORHeaderData _headerData;
        public BRANELORBodyData _bodyData;
        /// <summary>
        /// Grid rows. The last item is kept as an empty entry row, and the save method does not
        /// write it.
        /// </summary>
        public ObservableCollection<BRANELORBodyData> _bodyDataSource;

        public List<MstType> MonthsList;
        public List<CommonMstData> VoucherTypeList = new List<CommonMstData>();
        public List<CommonMstData> ExecutiveList = new List<CommonMstData>();
        /// <summary>
        /// Check lists whose Selected flags decide which entries GetBranchXElementData and
        /// GetUsersDataXElement emit; ClearingTextFields replaces them with new empty lists rather
        /// than resetting their flags.
        /// </summary>
        public List<ReportSelectionCommonMstData> ComboCheckBoxBranchList;
        public List<ReportSelectionCommonMstData> ComboCheckBoxUserList;
        public int _menuItemId;
        /// <summary>
        /// Zero marks a new voucher: HeaderFillingValues sets it to zero outside edit mode and to
        /// the stored TransId in edit mode, and every XML row the save methods build carries it.
        /// </summary>
        public long _transId;
        ListHelper lh;
        /// <summary>
        /// When true, HeaderFillingValues keeps the stored voucher date even outside edit mode,
        /// while the transaction id is still reset to zero.
        /// </summary>
        public bool isCopyVoucher = false;

        public BRANELORViewModel(int menuItemId, int transId)
        {
            _menuItemId = menuItemId;
            _transId = transId;
            _headerData = new BRANELORHeaderData();
            _bodyData = new BRANELORBodyData();
            _bodyDataSource = new ObservableCollection<BRANELORBodyData>();
            // Seeds the grid with the blank trailing row, so there is a row to type into that the
            // save skips.
            _bodyDataSource.Add(new BRANELORBodyData());
            lh = new ListHelper();
            // Master lists are loaded from ListHelper once here; ClearingTextFields does not
            // reload them.
            VoucherTypeList = lh.GetCommonMstDataList(TalleTor.LandevelEnums.MstTypeId.EduMgmtVoucherType);
            ExecutiveList = lh.GetCommonMstDataList(TalleTor.LandevelEnums.MstTypeId.ItemCommonMstType);
            ComboCheckBoxBranchList = new List<ReportSelectionCommonMstData>();
            ComboCheckBoxUserList = new List<ReportSelectionCommonMstData>();

            MonthsList = GetMonthsData();
        }

        /// <summary>
        /// Builds a fresh list of twelve month entries with Ids 1 to 12 on each call; GetMonth
        /// produces the same Id and name pairs when a loaded date is turned back into a month.
        /// </summary>
        public List<MstType> GetMonthsData()
        {
            List<MstType> monthsList=new List<MstType>();
            MstType mstType1=new MstType(1,"January");
            MstType mstType2=new MstType(2,"February");
            MstType mstType3=new MstType(3,"March");
            MstType mstType4=new MstType(4,"April");
            MstType mstType5=new MstType(5,"May");
            MstType mstType6=new MstType(6,"June");
            MstType mstType7=new MstType(7,"July");
            MstType mstType8=new MstType(8,"August");
            MstType mstType9=new MstType(9,"September");
            MstType mstType10=new MstType(10,"October");
            MstType mstType11=new MstType(11,"November");
            MstType mstType12=new MstType(12,"December");
            monthsList.Add(mstType1);
            monthsList.Add(mstType2);
            monthsList.Add(mstType3);
            monthsList.Add(mstType4);
            monthsList.Add(mstType5);
            monthsList.Add(mstType6);
            monthsList.Add(mstType7);
            monthsList.Add(mstType8);
            monthsList.Add(mstType9);
            monthsList.Add(mstType10);
            monthsList.Add(mstType11);
            monthsList.Add(mstType12);
            
            return monthsList;
        }

        /// <summary>
        /// Appends an empty row; the clear and load paths call it to restore the trailing blank row
        /// after the grid is rebuilt.
        /// </summary>
        public void AddNewRowToTheDataGridWithHeaderMstValues()
        {
            BRANELORBodyData newBodyData = new BRANELORBodyData();
            _bodyDataSource.Add(newBodyData);
        }

        /// <summary>
        /// Resets the header for a new entry. Month becomes null, so a month must be chosen again
        /// before GetHeaderDataXElement, which reads Month.Id. Date is reset to now, but
        /// GetHeaderDataXElement overwrites it from Year and Month anyway.
        /// </summary>
        public void ClearingTextFields()
        {
            _headerData.Month =null;
            // The cleared year stays inside the DateTime range, so building the header date from
            // it does not throw on the year alone.
            _headerData.Year=1900;
            _headerData.Broker = string.Empty;
            _headerData.Vehicle = string.Empty;
            _headerData.Driver = string.Empty;
            _headerData.Remarks = string.Empty;
            _headerData.Date = DateTime.Now;
            _headerData.VoucherSeries=string.Empty;
            _headerData.VoucherNo = 0;
            ComboCheckBoxBranchList = new List<ReportSelectionCommonMstData>();
            ComboCheckBoxUserList = new List<ReportSelectionCommonMstData>();
        }

        /// <summary>
        /// Leaves exactly one blank row, the same state the constructor sets up.
        /// </summary>
        public void ClearBody()
        {
            _bodyDataSource.Clear();
            AddNewRowToTheDataGridWithHeaderMstValues();
        }

        /// <summary>
        /// Emits an empty Header element when the session branch list is null or empty. Otherwise
        /// it emits one HeaderData child that carries the form values and fixed zeros or empty
        /// strings for every other id and reference.
        /// </summary>
        public XElement GetHeaderDataXElement()
        {
            XElement headerDataXEle = new XElement("Header");
            if (LoginUserSession._userRequiredBranchesList != null && LoginUserSession._userRequiredBranchesList.Count > 0)
            {
                // Rebuilds Date as day 1 of the chosen month and year, so any day part is dropped;
                // for example Month.Id 4 gives the first day of month 4 in Year. Month,
                // VoucherType and Executive must be set, and Year with Month.Id must form a valid
                // DateTime, or this throws.
                _headerData.Date = new DateTime(Convert.ToInt32(_headerData.Year), Convert.ToInt32(_headerData.Month.Id), 1);
                // BranchId comes from the first entry of the session branch list, which the guard
                // above ensures exists. The due, reference and LR dates are stamped with today in
                // yyyy-MM-dd form.
                XElement neXEle = new XElement("HeaderData",
                                 new XAttribute("MenuItemId", _menuItemId),
                                 new XAttribute("TransId", _transId),
                                 new XAttribute("Date", _headerData.DateAsString),
                                 new XAttribute("DueDate", DateTime.Now.ToString("yyyy-MM-dd")),
                                 new XAttribute("BranchId", LoginUserSession._userRequiredBranchesList[0].BranchId),
                                 new XAttribute("LocationId", 0),
                                 new XAttribute("WarehouseId", 0),
                                 new XAttribute("AccountId", 0),
                                 new XAttribute("ContraAccountId", 0),
                                 new XAttribute("VATAccountId", 0),
                                 new XAttribute("RoundoffAccountId", 0),
                                 new XAttribute("TaxTypeId", 0),
                                 new XAttribute("PriceListId", 0),
                                                       new XAttribute("AgentId", 0),
                                                       new XAttribute("TransporterId", 0),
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
                                                       new XAttribute("OrderVNoId", 0),
                                                       new XAttribute("MRVNoId", 0),
                                                       new XAttribute("RefBillNo", string.Empty),
                                                       new XAttribute("RefBillDate", DateTime.Now.ToString("yyyy-MM-dd")),
                                                       new XAttribute("LRNo", string.Empty),
                                                       new XAttribute("LRDate", DateTime.Now.ToString("yyyy-MM-dd")),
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
                                                       new XAttribute("CurrencyId", 0),
                                                       new XAttribute("ExchangeRateTypeId", 0),
                                                       new XAttribute("ExchangeRate", decimal.Zero),
                                                       new XAttribute("BinId", 0),
                                                       new XAttribute("BRSStatus", string.Empty),
                                                       new XAttribute("BRSClearDate", LoginUserSession._defaultDate));
                headerDataXEle.Add(neXEle);
            }

            return headerDataXEle;
        }

        /// <summary>
        /// Writes one AgrementsHeaderData element per grid row except the last. Color, FromValue,
        /// ToValue and Commission go into BusinessType, TotalAmount, InterestRate and Interest, the
        /// same names BodyFillingValues reads back.
        /// </summary>
        public XElement GetProductsDataXElementRowWise()
        {
            XElement bodyDataXEle = new XElement("AgrementsHeader");
            var i = 0;
            foreach (var branelorBodyData in _bodyDataSource)
            {
                // Example: with three rows, the first two pass as i becomes 1 and then 2. The
                // third fails because i is 2 and Count - 1 is 2. With only the blank row nothing
                // is written. The test counts rows and does not look at their contents, so
                // whatever row is last is dropped.
                if (i < _bodyDataSource.Count - 1)
                {
                    // Incremented before it is used, so Age holds the 1-based position of the row
                    // among the written rows.
                    i = i+1;
                    XElement productDataXEle = new XElement("AgrementsHeaderData",
                                     new XAttribute("MenuItemId", _menuItemId),
                                     new XAttribute("TransId", _transId),
                                     new XAttribute("AgreementNo", string.Empty),
                                     new XAttribute("MemberId", 0),
                                     new XAttribute("Age", i),
                                     new XAttribute("Father", string.Empty),
                                     new XAttribute("BusinessType", branelorBodyData.Color),
                                                         new XAttribute("TotalAmount", branelorBodyData.FromValue),
                                                         new XAttribute("InterestRate", branelorBodyData.ToValue),
                                                         new XAttribute("Interest", branelorBodyData.Commission),
                                                         new XAttribute("FinanceAccountId", 0),
                                                         new XAttribute("FinanceDate", DateTime.Now.ToString("yyyy-MM-dd")),
                                                         new XAttribute("TotalInterest", 0),
                                                         new XAttribute("FinanceDueDate", DateTime.Now.ToString("yyyy-MM-dd")));
                    bodyDataXEle.Add(productDataXEle);
                }
            }

            return bodyDataXEle;
        }

        /// <summary>
        /// Emits one row per selected user, with the entry Id as StudentId and zeros for the other
        /// ids. A null list yields an empty element, and unselected entries are skipped.
        /// </summary>
        public XElement GetUsersDataXElement()
        {
            XElement userDataXEle = new XElement("EduMgmtTransferBetweenSections");
            if (ComboCheckBoxUserList != null)
            {
                foreach (ReportSelectionCommonMstData repo in ComboCheckBoxUserList)
                {
                    if (repo.Selected == true)
                    {
                        XElement neXEle = new XElement("EduMgmtTransferBetweenSectionsData",
                                     new XAttribute("MenuItemId", _menuItemId),
                                     new XAttribute("TransId", _transId),
                                     new XAttribute("AcademicYearId", 0),
                                     new XAttribute("StudentId", repo.Id),
                                     new XAttribute("ClassId", 0),
                                     new XAttribute("SectionId", 0),
                                     new XAttribute("ToSectionId", 0)
                                     );
                        userDataXEle.Add(neXEle);
                    }
                }
            }
            return userDataXEle;
        }

        /// <summary>
        /// Same pattern as GetUsersDataXElement, with each selected branch Id written as
        /// FeeComponentId and the amount set to zero.
        /// </summary>
        public XElement GetBranchXElementData()
        {
            XElement branchDataXEle = new XElement("FeeCollectionOtherFee");
            if (ComboCheckBoxBranchList != null)
            {
                foreach (ReportSelectionCommonMstData repo in ComboCheckBoxBranchList)
                {
                    if (repo.Selected == true)
                    {
                        XElement neXEle = new XElement("FeeCollectionData",
                                                     new XAttribute("MenuItemId", _menuItemId),
                                                     new XAttribute("TransId", _transId),
                                                     new XAttribute("RNo", 0),
                                                     new XAttribute("FeeComponentId", repo.Id),
                                                     new XAttribute("FeeAccountId", 0),
                                                     new XAttribute("IsExaminationFee", 0),
                                                     new XAttribute("AmountReceived", decimal.Zero),
                                                     new XAttribute("LineInfo", string.Empty)
                                                     );
                        branchDataXEle.Add(neXEle);
                    }
                }
            }
            return branchDataXEle;
        }

        /// <summary>
        /// Passes straight through to FillingValuesForServer with the same arguments.
        /// </summary>
        public void FillValuesOfTheTransactionForTheEditedVoucherNo(XElement editedDataXEle,bool requiredClear,bool editMode)
        {
                FillingValuesForServer(editedDataXEle,requiredClear, editMode);
        }

        /// <summary>
        /// Expects a root whose children each hold the section elements. It looks exactly two
        /// levels down and dispatches by element name, so sections at other depths or with other
        /// names are ignored.
        /// </summary>
        public void FillingValuesForServer(XElement editedDataXEle, bool requiredClear, bool editMode)
        {
            foreach (XElement dataEle in editedDataXEle.Elements())
            {
                foreach (XElement ele in dataEle.Elements())
                {
                    if (ele.Name.ToString() == "Header")
                    {
                        // Header values are applied only when requiredClear is true; the check
                        // list and grid sections are applied either way.
                        if (requiredClear)
                        {
                            HeaderFillingValues(ele, editMode);
                        }
                    }
                    else if (ele.Name.ToString() == "EduStudentSectionTransfer")
                    {
                        UsersFillingValues(ele, editMode);
                    }
                    else if (ele.Name.ToString() == "FeeCollectionOtherFee")
                    {
                        BranchFillingValues(ele, editMode);
                    }
                    else if (ele.Name.ToString() == "AgrementsHeader")
                    {
                        BodyFillingValues(ele, editMode);
                    }
                }
            }
        }
        /// <summary>
        /// Applies each HeaderData child in turn, so when there are several children the values of
        /// the last one remain.
        /// </summary>
        public void HeaderFillingValues(XElement headerXEle, bool editMode)
        {
            foreach (XElement xEle in headerXEle.Elements())
            {
                // Edit mode keeps the stored transaction id and date, so a later save refers to
                // that voucher. Otherwise id zero and the current time make it a new one.
                if (editMode)
                {
                    _transId = Convert.ToInt64(xEle.Attribute("TransId").Value);
                    _headerData.Date = Convert.ToDateTime(xEle.Attribute("Date").Value);
                }
                else
                {
                    _transId = 0;
                    _headerData.Date = DateTime.Now;
                }
                // A copy takes the stored date even outside edit mode, replacing the DateTime.Now
                // set just above; the transaction id stays as set above.
                if (isCopyVoucher) _headerData.Date = Convert.ToDateTime(xEle.Attribute("Date").Value);
                if (xEle.Attribute("TransactedUser") != null)
                {
                    _headerData.TransactedUser = xEle.Attribute("TransactedUser").Value;
                }
                // Month and Year are derived from Date rather than read from the XML.
                // DateTime.Month is always 1 to 12, so the default branch of GetMonth is not
                // reached from here.
                _headerData.Month = GetMonth(_headerData.Date.Month);
                _headerData.Year = _headerData.Date.Year;
                // VoucherTypeId, ExecutiveId and Remarks are read without a null check, so the
                // header element must carry them or reading Value on the missing attribute throws
                // NullReferenceException; Date must also be present and parseable.
                _headerData.VoucherType = lh.GetCommonMstData(xEle.Attribute("VoucherTypeId").Value);
                _headerData.Executive = lh.GetCommonMstData(xEle.Attribute("ExecutiveId").Value);
                if (xEle.Attribute("Broker") != null)
                {
                    _headerData.Broker = xEle.Attribute("Broker").Value;
                }
                if (xEle.Attribute("Waybill") != null)
                {
                    _headerData.Waybill = xEle.Attribute("Waybill").Value;
                }
                if (xEle.Attribute("Vehicle") != null)
                {
                    _headerData.Vehicle = xEle.Attribute("Vehicle").Value;
                }
                if (xEle.Attribute("Driver") != null)
                {
                    _headerData.Driver = xEle.Attribute("Driver").Value;
                }
                
                _headerData.Remarks = xEle.Attribute("Remarks").Value;
            }
        }

        /// <summary>
        /// Returns a new MstType for a month number; any value outside 1 to 12 falls back to
        /// January.
        /// </summary>
        private MstType GetMonth(int monthId)
        {
            switch (monthId)
            {
                case 1:
                    return new MstType(1, "January");
                case 2:
                    return new MstType(2, "February");
                case 3:
                    return new MstType(3, "March");
                case 4:
                    return new MstType(4, "April");
                case 5:
                    return new MstType(5, "May");
                case 6:
                    return new MstType(6, "June");
                case 7:
                    return new MstType(7, "July");
                case 8:
                    return new MstType(8, "August");
                case 9:
                    return new MstType(9, "September");
                case 10:
                    return new MstType(10, "October");
                case 11:
                    return new MstType(11, "November");
                case 12:
                    return new MstType(12, "December");
                default:
                    return new MstType(1, "January");
            }
        }

        /// <summary>
        /// Sets Selected to true for matching Ids but never clears it, so entries already ticked
        /// stay ticked. Stored Ids with no entry in ComboCheckBoxUserList are skipped without
        /// error, and a non-numeric StudentId makes Convert.ToInt64 throw.
        /// </summary>
        public void UsersFillingValues(XElement headerXEle, bool editMode)
        {
            foreach (XElement xEle in headerXEle.Elements())
            {
                if (xEle.Attribute("StudentId") != null)
                {
                    foreach (ReportSelectionCommonMstData repo in ComboCheckBoxUserList)
                    {
                        // Stops at the first match, so if the list held the same Id twice only the
                        // first entry would be ticked.
                        if (repo.Id.Equals(Convert.ToInt64(xEle.Attribute("StudentId").Value)))
                        {
                            repo.Selected = true;
                            break;
                        }
                    }
                }
            }
        }
        /// <summary>
        /// Mirrors UsersFillingValues for the branch list, matching on FeeComponentId, with the
        /// same keep-existing-ticks and first-match behaviour.
        /// </summary>
        public void BranchFillingValues(XElement headerXEle, bool editMode)
        {
            foreach (XElement xEle in headerXEle.Elements())
            {
                if (xEle.Attribute("FeeComponentId") != null)
                {
                    foreach (ReportSelectionCommonMstData repo in ComboCheckBoxBranchList)
                    {
                        if (repo.Id.Equals(Convert.ToInt64(xEle.Attribute("FeeComponentId").Value)))
                        {
                            repo.Selected = true;
                            break;
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Replaces the grid contents with one row per child element, in document order.
        /// </summary>
        public void BodyFillingValues(XElement headerXEle, bool editMode)
        {
            _bodyDataSource.Clear();
            foreach (XElement xEle in headerXEle.Elements())
            {
                BRANELORBodyData bodyData=new BRANELORBodyData();
                // A missing attribute leaves that field at the BRANELORBodyData default. A present but
                // non-numeric value makes Convert.ToDecimal throw.
                if (xEle.Attribute("TotalAmount") != null)
                {
                    bodyData.FromValue = Convert.ToDecimal(xEle.Attribute("TotalAmount").Value);
                }
                if (xEle.Attribute("InterestRate") != null)
                {
                    bodyData.ToValue = Convert.ToDecimal(xEle.Attribute("InterestRate").Value);
                }
                if (xEle.Attribute("Interest") != null)
                {
                    bodyData.Commission = Convert.ToDecimal(xEle.Attribute("Interest").Value);
                }
                if (xEle.Attribute("BusinessType") != null)
                {
                    bodyData.Color = xEle.Attribute("BusinessType").Value;
                }

                _bodyDataSource.Add(bodyData);
            }
            // Restores the blank trailing row after the loaded rows, so a save straight after a
            // load writes every loaded row and skips only this one.
            AddNewRowToTheDataGridWithHeaderMstValues();
        }
    }
}
