/*
 * Holds the state behind a machine breakdown entry screen: a header record, a grid of breakdown
 * rows that keeps one blank entry row at its end, and lookup lists loaded through ListHelper when
 * the object is built. GetHeaderDataXElement and GetMemberInfoXElementFromMemberInfoDataGrid turn
 * that state into a Header element and a MemberInfo element, storing breakdown fields in
 * attributes named for member details such as Occupation and City. FillingValuesForServer reads
 * the same shapes back, passing Header to HeaderFillingValues and MemberInfo to BodyFillingValues.
 * The two validation methods check the header and the rows, treating the last grid row as the
 * blank entry row.
 */
using TalleTor;
using TalleTor.Constants;
using TalleTor.Helpers;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Xml.Linq;
using TalleTor.LandevelEnums;

namespace PrivoLia
{
    public class MachineBreakDownViewModel
    {
        /// <summary>
        /// Read by GetHeaderDataXElement and overwritten by HeaderFillingValues; its Branch,
        /// PriceList, Agent, Transporter, VoucherType and Executive must be non-null before
        /// serializing, because their Id is read with no null check.
        /// </summary>
        public MachineBreakDownHeaderData _headerData;
        /// <summary>
        /// Grid rows, where the last row is the blank entry row: serialization leaves it out and
        /// body validation requires it to have no machine.
        /// </summary>
        public ObservableCollection<MachineBreakDownBodyData> _bodyDataSource;
        public MachineBreakDownBodyData _footerData;
        public ObservableCollection<MachineBreakDownBodyData> _footerDataSource;
        public int _menuItemId;
        /// <summary>
        /// Stored as long though the constructor takes an int; HeaderFillingValues replaces it with
        /// the loaded TransId in edit mode and with 0 otherwise.
        /// </summary>
        public long _transId;

        /// <summary>
        /// FillHeaderMasterDataByLoginSession does not assign this list, so it stays as initialised
        /// here unless other code sets it; HeaderFillingValues passes it to
        /// ValidateWithGivenIdAndList.
        /// </summary>
        public List<CommonMstData> BranchList = new List<CommonMstData>();
        public List<CommonMstData> VoucherTypeList = new List<CommonMstData>();
        public List<CommonMstData> PriceListList = new List<CommonMstData>();
        public List<CommonMstData> AgentList = new List<CommonMstData>();
        public List<CommonMstData> TransporterList = new List<CommonMstData>();
        public List<CommonMstData> ExecutiveList = new List<CommonMstData>();
        public List<CommonMstData> MachineList = new List<CommonMstData>();
        /// <summary>
        /// One helper serves both the list loading at construction and the id lookups made while
        /// reading XML.
        /// </summary>
        ListHelper lh;
        public MachineBreakDownViewModel(int menuItemId,int transId)
        {
            lh = new ListHelper();
            _menuItemId = menuItemId;

            _transId = transId;
            _headerData = new MachineBreakDownHeaderData();
            _bodyDataSource = new ObservableCollection<MachineBreakDownBodyData>();
            // The single blank row is the entry row from the start; ClearBody returns the grid to
            // this same one-row state.
            _bodyDataSource.Add(new MachineBreakDownBodyData());

            _footerData = new MachineBreakDownBodyData();
            _footerDataSource = new ObservableCollection<MachineBreakDownBodyData>();
            // The footer collection holds the very object in _footerData, so a change made through
            // either one reaches the same instance.
            _footerDataSource.Add(_footerData);
            // Lists load at construction, before any XML is read, so HeaderFillingValues can match
            // an agent id against AgentList.
            FillHeaderMasterDataByLoginSession();
        }

        private void FillHeaderMasterDataByLoginSession()
        {
            PriceListList = lh.GetCommonMstDataList(MstTypeId.MSTTYPE_PRICELIST);
            VoucherTypeList = lh.GetCommonMstDataList(MstTypeId.MSTTYPE_PURCHASETYPE);
            AgentList = lh.GetCommonMstDataList(MstTypeId.MSTTYPE_AGENT);
            TransporterList = lh.GetCommonMstDataList(MstTypeId.MSTTYPE_TRANSPORTER);
            ExecutiveList = lh.GetCommonMstDataList(MstTypeId.MSTTYPE_STAFF);
            MachineList = lh.GetCommonMstDataList(MstTypeId.MSTTYPE_MACHINE);
        }

        /// <summary>
        /// Leaves the grid with exactly one new blank row, the same state the constructor creates.
        /// </summary>
        public void ClearBody()
        {
            _bodyDataSource.Clear();
            AddNewRowToTheDataGridWithHeaderMstValues();
        }
        /// <summary>
        /// Resets only free-text fields, the three dates and the voucher number; selected masters
        /// (Branch, PriceList, Agent and the rest) and _transId keep their current values.
        /// </summary>
        public void ClearingTextFields()
        {
            _headerData.RefBillNo = string.Empty;
            _headerData.Broker = string.Empty;
            _headerData.Waybill = string.Empty;
            _headerData.Vehicle = string.Empty;
            _headerData.Driver = string.Empty;
            _headerData.Remarks = string.Empty;
            _headerData.LRNo = string.Empty;
            _headerData.Date = DateTime.Now;
            _headerData.RefBillDate = DateTime.Now;
            _headerData.LRDate = DateTime.Now;
            _headerData.VoucherSeries = string.Empty;
            _headerData.VoucherNo = 0;
        }


        /// <summary>
        /// Appends a default-constructed row; no header values are copied into it.
        /// </summary>
        public void AddNewRowToTheDataGridWithHeaderMstValues()
        {
            MachineBreakDownBodyData mbbd = new MachineBreakDownBodyData();
            _bodyDataSource.Add(mbbd);
        }

        //Actual Packet structure to send to the server

        public XElement GetHeaderDataXElement()
        {
            // The Header element wraps a single HeaderData element carrying the whole header;
            // fields this screen has no data for go out as 0 or an empty string, and DueDate and
            // BRSClearDate both take LoginUserSession._defaultDate.
            var Ele = new XElement("Header");
            var headerEle = new XElement("HeaderData"
                                , new XAttribute("MenuItemId", _menuItemId)
                                , new XAttribute("TransId", _transId)
                                , new XAttribute("Date", _headerData.DateAsyyyyMMdd)
                                , new XAttribute("DueDate", LoginUserSession._defaultDate)
                                , new XAttribute("BranchId", _headerData.Branch.Id)
                                , new XAttribute("LocationId", 0)
                                , new XAttribute("WarehouseId", 0)
                                , new XAttribute("AccountId", 0)
                                , new XAttribute("ContraAccountId", 0)
                                , new XAttribute("VATAccountId", 0)
                                , new XAttribute("RoundoffAccountId", 0)
                                , new XAttribute("TaxTypeId", 0)
                                , new XAttribute("PriceListId", _headerData.PriceList.Id)
                                , new XAttribute("AgentId", _headerData.Agent.Id)
                                , new XAttribute("TransporterId", _headerData.Transporter.Id)
                                , new XAttribute("VoucherTypeId", _headerData.VoucherType.Id)
                                , new XAttribute("ExecutiveId", _headerData.Executive.Id)
                                , new XAttribute("DepartmentId", 0)
                                , new XAttribute("DivisionId", 0)
                                , new XAttribute("ProjectId", 0)
                                , new XAttribute("ProfitCentreId", 0)
                                , new XAttribute("CostCentreId", 0)
                                , new XAttribute("AreaId", 0)
                                , new XAttribute("BeatId", 0)
                                , new XAttribute("RouteId", 0)
                                , new XAttribute("OrderVNoId", 0)
                                , new XAttribute("MRVNoId", 0)
                                , new XAttribute("RefBillNo", _headerData.RefBillNo)
                                , new XAttribute("RefBillDate", _headerData.RefBillDateAsString)
                                , new XAttribute("LRNo", _headerData.LRNo)
                                , new XAttribute("LRDate", _headerData.LRDateAsString)
                                , new XAttribute("Remarks", _headerData.Remarks)
                                , new XAttribute("CSTAccountId", 0)
                                , new XAttribute("TaxClassId", 0)
                                , new XAttribute("ServiceTaxAccountId", 0)
                                , new XAttribute("BEDAccountId", 0)
                                , new XAttribute("EdCessAccountId", 0)
                                , new XAttribute("SHEdCessAccountId", 0)
                                , new XAttribute("Broker", _headerData.Broker)
                                , new XAttribute("Waybill", _headerData.Waybill)
                                , new XAttribute("Vehicle", _headerData.Vehicle)
                                , new XAttribute("Driver", _headerData.Driver)
                                , new XAttribute("CurrencyId", 0)
                                , new XAttribute("ExchangeRateTypeId", 0)
                                , new XAttribute("ExchangeRate", 0m)
                                , new XAttribute("BinId", 0)
                                , new XAttribute("BRSStatus", string.Empty)
                                , new XAttribute("BRSClearDate", LoginUserSession._defaultDate)
                                );
            Ele.Add(headerEle);
            return Ele;
        }

        public XElement GetMemberInfoXElementFromMemberInfoDataGrid()
        {
            var Ele = new XElement("MemberInfo");
            // loopCount counts rows already written, and a row is written only while fewer than
            // Count - 1 are done, so the last (entry) row is left out. Example: with 3 rows, rows
            // 1 and 2 become MemberInfoData and row 3 is skipped; with a single row the MemberInfo
            // element stays empty.
            int loopCount = 0;
            foreach (var item in _bodyDataSource)
            {
                if (loopCount < _bodyDataSource.Count - 1)
                {
                    loopCount++;
                    // Breakdown fields travel in member attributes: FromTime as Occupation, ToTime
                    // as Address1, TotTime as Address2, Shift as Address3, BreakDown as City,
                    // RootCase as PIN, ActionPlanned as MobileNo, Narration as AltMobileNo,
                    // Narration1 as Email, SftSupvr as AltEmail and PrdnInch as PerAddress1;
                    // BodyFillingValues reads them back under the same names.
                    var memberEle = new XElement("MemberInfoData"
                                    , new XAttribute("MenuItemId", _menuItemId)
                                    , new XAttribute("TransId", _transId)
                                    , new XAttribute("MstId", item.Machine.Id)
                                    , new XAttribute("SurName", string.Empty)
                                    , new XAttribute("DOB", DateTime.Now)
                                    , new XAttribute("MemAge", 0)
                                    , new XAttribute("GenderId", 0)
                                    , new XAttribute("AgentId", 0)
                                    , new XAttribute("Occupation", item.FromTime)
                                    , new XAttribute("Address1", item.ToTime)
                                    , new XAttribute("Address2", item.TotTime)
                                    , new XAttribute("Address3", item.Shift)
                                    , new XAttribute("City", item.BreakDown)
                                    , new XAttribute("PIN", item.RootCase)
                                    , new XAttribute("MobileNo", item.ActionPlanned)
                                    , new XAttribute("AltMobileNo", item.Narration)
                                    , new XAttribute("Email", item.Narration1)
                                    , new XAttribute("AltEmail", item.SftSupvr)
                                    , new XAttribute("PerAddress1", item.PrdnInch)
                                    , new XAttribute("PerAddress2", string.Empty)
                                    , new XAttribute("PerAddress3", string.Empty)
                                    , new XAttribute("PerCity", string.Empty)
                                    , new XAttribute("Nominee", string.Empty)
                                    , new XAttribute("NomineeRelation", string.Empty)
                                    , new XAttribute("NomineeAge", 0)
                                    , new XAttribute("NomAddress1", string.Empty)
                                    , new XAttribute("NomAddress2", string.Empty)
                                    , new XAttribute("NomAddress3", string.Empty)
                                    , new XAttribute("NomCity", string.Empty)
                                    , new XAttribute("NomMobileNo", string.Empty)
                                    , new XAttribute("LineInfo", string.Empty)
                                    );
                    Ele.Add(memberEle);
                }
            }
            return Ele;
        }


        //Existing Data filling for View
        public void FillValuesOfTheTransactionForTheEditedVoucherNo(XElement editedDataXEle, bool requiredClear, bool editMode)
        {
            // Passes its arguments straight through, so both entry points behave identically.
            FillingValuesForServer(editedDataXEle, requiredClear, editMode);
        }


        public void FillingValuesForServer(XElement editedDataXEle, bool requiredClear, bool editMode)
        {
            // Expects a root whose children each hold Header and/or MemberInfo elements; other
            // names are ignored, and several children are applied in order, each overwriting the
            // header or adding rows.
            foreach (XElement opElements in editedDataXEle.Elements())
            {
                XElement Ele = new XElement("Data");
                foreach (XElement opData in opElements.Elements())
                {
                    if (opData.Name.ToString() == "Header")
                    {
                        // The header is loaded only when requiredClear is true; with false only
                        // rows are read and the current header stays as it is.
                        if (requiredClear)
                        {
                            HeaderFillingValues(opData, editMode);
                        }
                    }
                    else if (opData.Name.ToString() == "MemberInfo")
                    {
                        // requiredClear is reused to decide whether existing rows are cleared or
                        // only the trailing entry row is dropped.
                        BodyFillingValues(opData, requiredClear);
                    }
                }
            }
        }

        public void BodyFillingValues(XElement MemberXEle, bool ClearingRequired)
        {
            // Clearing drops every row; otherwise just the last row, the blank entry row, is
            // removed, so loaded rows follow the rows already filled. With clearing off and an
            // empty grid, RemoveAt(-1) throws ArgumentOutOfRangeException.
            if (ClearingRequired)
            {
                _bodyDataSource.Clear();
            }
            else
            {
                _bodyDataSource.RemoveAt(_bodyDataSource.Count - 1);
            }
            int loopCount = 0;
            foreach (XElement tdEle in MemberXEle.Elements())
            {
                loopCount++;
                if (tdEle.Name.ToString() == "MemberInfoData")
                {
                    // Each MemberInfoData child becomes one row; a missing attribute leaves that
                    // field at the row's default value.
                    MachineBreakDownBodyData md = new MachineBreakDownBodyData();
                    if (tdEle.Attribute("MstId") != null)
                    {
                        // The machine is resolved by id through ListHelper rather than looked up
                        // in MachineList.
                        md.Machine = lh.GetCommonMstData(tdEle.Attribute("MstId").Value);
                    }

                    if (tdEle.Attribute("Occupation") != null)
                    {
                        md.FromTime = tdEle.Attribute("Occupation").Value;
                    }
                    if (tdEle.Attribute("Address1") != null)
                    {
                        md.ToTime = tdEle.Attribute("Address1").Value;
                    }
                    if (tdEle.Attribute("Address2") != null)
                    {
                        md.TotTime = tdEle.Attribute("Address2").Value;
                    }
                    if (tdEle.Attribute("Address3") != null)
                    {
                        md.Shift = tdEle.Attribute("Address3").Value;
                    }
                    if (tdEle.Attribute("City") != null)
                    {
                        md.BreakDown = tdEle.Attribute("City").Value;
                    }
                    if (tdEle.Attribute("PIN") != null)
                    {
                        md.RootCase = tdEle.Attribute("PIN").Value;
                    }
                    if (tdEle.Attribute("MobileNo") != null)
                    {
                        md.ActionPlanned = tdEle.Attribute("MobileNo").Value;
                    }
                    if (tdEle.Attribute("AltMobileNo") != null)
                    {
                        md.Narration = tdEle.Attribute("AltMobileNo").Value;
                    }
                    if (tdEle.Attribute("Email") != null)
                    {
                        md.Narration1 = tdEle.Attribute("Email").Value;
                    }
                    if (tdEle.Attribute("AltEmail") != null)
                    {
                        md.SftSupvr = tdEle.Attribute("AltEmail").Value;
                    }
                    if (tdEle.Attribute("PerAddress1") != null)
                    {
                         md.PrdnInch= tdEle.Attribute("PerAddress1").Value;
                    }
                    // Rows are appended in document order after whatever rows were kept above.
                    _bodyDataSource.Add(md);
                }
            }
        }
        public void HeaderFillingValues(XElement headerXEle, bool editMode)
        {
            // Every HeaderData child writes the same header fields, so with several children the
            // last one wins.
            foreach (XElement headerEle in headerXEle.Elements())
            {
                // Edit mode keeps the loaded TransId and Date; otherwise TransId is set to 0 and
                // Date to now, while every other field below is still copied from the XML.
                if (editMode)
                {
                    // A missing attribute throws NullReferenceException, and text that cannot be
                    // parsed makes Convert.ToInt64 or Convert.ToDateTime throw FormatException.
                    _transId = Convert.ToInt64(headerEle.Attribute("TransId").Value);
                    _headerData.Date = Convert.ToDateTime(headerEle.Attribute("Date").Value);
                }
                else
                {
                    _transId = 0;
                    _headerData.Date = DateTime.Now;
                }
                // The branch found by id is then matched against BranchList through
                // ValidateWithGivenIdAndList before it is stored.
                var branch = lh.GetMasterDataFromDataBaseUsingMstId(headerEle.Attribute("BranchId").Value);
                _headerData.Branch = lh.ValidateWithGivenIdAndList(branch, BranchList);
                if (headerEle.Attribute("TransactedUser") != null)
                {
                    _headerData.TransactedUser = headerEle.Attribute("TransactedUser").Value;
                }
                // PriceListId, AgentId, TransporterId, VoucherTypeId, ExecutiveId, RefBillNo,
                // RefBillDate and Remarks are read with no null check, so each must be present;
                // the guarded attributes below keep their current values when absent.
                _headerData.PriceList = lh.GetCommonMstData(headerEle.Attribute("PriceListId").Value);
                // AgentId must be numeric text, or Convert.ToInt64 throws before the agent check.
                long agentId = Convert.ToInt64(headerEle.Attribute("AgentId").Value);
                // An agent id of zero or less, or a positive id not present in AgentList, leaves
                // the current Agent as it is.
                if (agentId > 0)
                {
                    // Unlike the other masters, the agent is matched by Id in AgentList instead of
                    // through ListHelper.
                    var agent = AgentList.Where(x => x.Id.Equals(agentId)).FirstOrDefault();
                    if (agent != null)
                        _headerData.Agent = agent;
                }
                _headerData.Transporter = lh.GetCommonMstData(headerEle.Attribute("TransporterId").Value);
                _headerData.VoucherType = lh.GetCommonMstData(headerEle.Attribute("VoucherTypeId").Value);
                _headerData.Executive = lh.GetCommonMstData(headerEle.Attribute("ExecutiveId").Value);
                _headerData.RefBillNo = headerEle.Attribute("RefBillNo").Value;
                // RefBillDate must parse as a date, while LRDate below is parsed only when the
                // attribute exists.
                _headerData.RefBillDate = Convert.ToDateTime(headerEle.Attribute("RefBillDate").Value);
                if (headerEle.Attribute("LRNo") != null)
                {
                    _headerData.LRNo = headerEle.Attribute("LRNo").Value;
                }
                if (headerEle.Attribute("LRDate") != null)
                {
                    _headerData.LRDate = Convert.ToDateTime(headerEle.Attribute("LRDate").Value);
                }
                if (headerEle.Attribute("Broker") != null)
                {
                    _headerData.Broker = headerEle.Attribute("Broker").Value;
                }
                if (headerEle.Attribute("Waybill") != null)
                {
                    _headerData.Waybill = headerEle.Attribute("Waybill").Value;
                }
                if (headerEle.Attribute("Vehicle") != null)
                {
                    _headerData.Vehicle = headerEle.Attribute("Vehicle").Value;
                }
                if (headerEle.Attribute("Driver") != null)
                {
                    _headerData.Driver = headerEle.Attribute("Driver").Value;
                }
                // Remarks is required like the fields above; a missing attribute throws here after
                // the earlier fields have already been overwritten.
                _headerData.Remarks = headerEle.Attribute("Remarks").Value;
            }
        }

        public bool DoHeaderTransactionValidation()
        {
            // True only when a branch is set with Id above 0 and DateAsyyyyMMdd is non-empty; a
            // null Branch gives false before Id is read.
            bool isValid = false;
            if (_headerData.Branch != null)
            {
                if (!string.IsNullOrEmpty(_headerData.DateAsyyyyMMdd) && _headerData.Branch.Id > 0)
                {
                    isValid = true;
                }
            }
            return isValid;
        }

        public bool DoBodyTransactionValidation()
        {
            bool isValid = false;
            int loopCount = 0;
            // An empty grid and a one-row grid both return false, since a single row neither
            // passes loopCount < Count nor meets Count > 1.
            if (_bodyDataSource.Count > 0)
            {
                    foreach (var item in _bodyDataSource)
                    {
                        loopCount++;
                        // Every row before the last must have Machine.Id above 0 and a TotTime
                        // that parses as an integer, or the method returns false at once; isValid
                        // turns true when one of them has TotTime above 0.
                        if (loopCount < _bodyDataSource.Count)
                        {
                            if (item.Machine.Id > 0)
                            {
                                // TotTime must parse as an integer; an empty or non-numeric value
                                // fails the whole body.
                                int totTime;
                                if (!int.TryParse(item.TotTime, out totTime))
                                {
                                    return false;
                                }
                                if (totTime > 0)
                                {
                                    isValid = true;
                                }
                            }
                            else
                            {
                                return false;
                            }
                        }
                        else if(_bodyDataSource.Count > 1 && loopCount== _bodyDataSource.Count)
                        {
                            if (item.Machine != null && item.Machine.Id > 0)
                            {
                                     return false;
                            }
                            else
                            {
                                isValid = true;
                            }  
                        }
                   }
            }
            return isValid;
        }

    }
}
