/*
 * Edits an investigation-result entry for a hospital. It holds a header (branch, date, doctor,
 * reference doctor, reference bill, remarks) and a grid of investigation rows, and each row
 * carries its own lists of test results and standard results. The constructor loads the
 * investigation, doctor and reference-doctor master lists and seeds the grid with one blank row;
 * the grid is kept ending with such a trailing blank row, which the serializers and body
 * validation treat specially and BodyFillingValues re-adds after loading. Before saving, the
 * caller validates the header and body, then builds the Header, Products, Result, Result2 and
 * PendingSetoff XML elements, which reuse generic voucher attribute names for the investigation
 * fields. HeaderFillingValues and BodyFillingValues read those same attribute names back when an
 * entry is loaded.
 */
using PrivoLia.MastersModel;
using TalleTor.Constants;
using TalleTor.Helpers;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Windows;
using System.Xml.Linq;
using TalleTor.FusilEnums;

namespace PrivoLia
{
    public class HSPInvestigationsResultViewModel
    {
        public long _transId = 0;
        public long mstId = 0;
        public HSPInvestigationsResultHeaderData _headerData;
        public HSPInvestigationsResultBodyData _bodyData;
        /// <summary>
        /// Grid rows. The last entry is the blank row for new input; it is left out of the
        /// Products, Result and Result2 output and treated specially by body validation.
        /// </summary>
        public ObservableCollection<HSPInvestigationsResultBodyData> _bodyDataSource;
        /// <summary>
        /// Starts empty and the constructor does not fill it; HeaderFillingValues validates the
        /// loaded branch against whatever it holds at that moment.
        /// </summary>
        public List<CommonMstData> BranchList;
        public List<CommonMstData> InvestigationList;
        ListHelper lh;
        DataConnHelper dch;
        public long _pendingId = 0;
        int _menuItemId = 0;
        VoucherDataHelper vdh;
        /// <summary>
        /// Master list that BodyFillingValues uses to resolve each saved ProductId back to an
        /// investigation.
        /// </summary>
        public List<CommonMstData> InvestigationResultList;
        public List<CommonMstData> DoctorsList;
        public List<CommonMstData> RefDoctorsList;
        public HSPInvestigationsResultViewModel(int menuItemId, int transId)
        {
            _menuItemId = menuItemId;
            _transId = transId;
            _headerData = new HSPInvestigationsResultHeaderData();
            _bodyData = new HSPInvestigationsResultBodyData();
            _bodyDataSource = new ObservableCollection<HSPInvestigationsResultBodyData>();
            // Seeds the trailing blank row; _bodyData stays that same object until the grid is
            // cleared or reloaded.
            _bodyDataSource.Add(_bodyData);
            lh = new ListHelper();
            dch = new DataConnHelper();
            vdh = new VoucherDataHelper();
            BranchList = new List<CommonMstData>();
            InvestigationList=new List<CommonMstData>();
            InvestigationResultList=new List<CommonMstData>();
            // The empty list created just above is replaced at once by the loaded master list;
            // doctors and reference doctors follow the same pattern.
            InvestigationResultList = lh.GetCommonMstDataList(MstTypeId.HospitalInvestigationsResult);
            DoctorsList = new List<CommonMstData>();
            DoctorsList = lh.GetCommonMstDataList(MstTypeId.Doctors);
            RefDoctorsList = new List<CommonMstData>();
            RefDoctorsList = lh.GetCommonMstDataList(MstTypeId.ReferenceDoctors);

        }


        /// <summary>
        /// Builds the header element. MstId is written as VoucherTypeId, the doctor goes into
        /// DepartmentId and the reference doctor into AreaId, and HeaderFillingValues reads them
        /// back from there. Branch, Doctor and ReferenceDoctor are dereferenced, so each must be
        /// set before calling or a NullReferenceException follows. DueDate and LRDate take today's
        /// date, and the unused voucher fields are zero or empty.
        /// </summary>
        public XElement GetHeaderDataXElement(long MstId)
        {
            XElement hXEle = new XElement("Header");
            XElement hDatXele = new XElement("HeaderData",
            new XAttribute("MenuItemId", _menuItemId),
            new XAttribute("TransId", _transId),
            new XAttribute("Date", _headerData.Date.ToString("yyyy-MM-dd")),
            new XAttribute("DueDate", DateTime.Now.ToString("yyyy-MM-dd")),
            new XAttribute("BranchId", _headerData.Branch.Id),
            new XAttribute("LocationId", 0),
            new XAttribute("AccountId", 0),
            new XAttribute("ContraAccountId",0),
            new XAttribute("VATAccountId",0),
            new XAttribute("RoundoffAccountId",0),
            new XAttribute("VoucherTypeId", MstId),
            new XAttribute("ExecutiveId",0),
            new XAttribute("DepartmentId", _headerData.Doctor.Id),
            new XAttribute("DivisionId",0),
            new XAttribute("ProjectId", 0),
            new XAttribute("ProfitCentreId", 0),
            new XAttribute("CostCentreId", 0),
            new XAttribute("WarehouseId", 0),
            new XAttribute("AreaId", _headerData.ReferenceDoctor.Id),
            new XAttribute("BeatId", 0),
            new XAttribute("RouteId", 0),
            new XAttribute("TaxTypeId", 0),
            new XAttribute("PriceListId", 0),
            new XAttribute("AgentId", 0),
            new XAttribute("TransporterId",0),
            new XAttribute("OrderVNoId", 0),
            new XAttribute("MRVNoId", 0),
            new XAttribute("RefBillNo", _headerData.RefBillNo),
            new XAttribute("RefBillDate", _headerData.RefBillDate.ToString("yyyy-MM-dd")),
            new XAttribute("LRNo", string.Empty),
            new XAttribute("LRDate", DateTime.Now.ToString("yyyy-MM-dd")),
            new XAttribute("Remarks", _headerData.Remarks),
            new XAttribute("CSTAccountId", 0),
            new XAttribute("TaxClassId",0),
            new XAttribute("ServiceTaxAccountId",0),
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
            hXEle.Add(hDatXele);
            return hXEle;
        }
        /// <summary>
        /// Emits one ProductsData per selected row (SelectResult 1), skipping the trailing blank
        /// row. j counts every row visited, selected or not, so RNo keeps the row's grid position
        /// rather than a dense sequence: with A selected, B not, C selected and a blank row, A gets
        /// RNo 1 and C gets RNo 3. The RNo is also written back onto the row.
        /// </summary>
        public XElement GetProductsDataXElementRowWiseForInvestigationResultDataGrid()
        {
            XElement bXele = new XElement("Products");
            int j = 0;
            foreach (HSPInvestigationsResultBodyData hr in _bodyDataSource)
            {
                // j equals the row index at this check, so only indexes 0 to Count-2 pass and the
                // last row is left out; a grid holding only the blank row emits nothing.
                if (j < _bodyDataSource.Count - 1)
                {
                    j += 1;
                    if (hr.SelectResult == 1)
                    {
                        hr.RNo = j;
                        // Investigation fields travel in reused slots. The investigation id goes
                        // in ProductId; InternalName, Result, Range and Narration1 go in
                        // Narration2 to Narration5; the selection flag goes in RackId.
                        // BodyFillingValues reads these same slots back.
                        XElement bdaXele = new XElement("ProductsData", new XAttribute("MenuItemId", _menuItemId), new XAttribute("TransId", _transId),
                            new XAttribute("RNo", j),
                            new XAttribute("PendingId", 0),
                            new XAttribute("ProductId", hr.InvestigationName.Id),
                            new XAttribute("ContraAccountId", 0),
                            new XAttribute("UnitId", 0),
                            new XAttribute("Qty", 0.0m),
                            new XAttribute("CF", 0.0m),
                            new XAttribute("FreeUnitId", 0),
                            new XAttribute("FreeQty", 0.0m),
                            new XAttribute("FreeCF", 0.0m),
                            new XAttribute("MRP", 0.0m),
                            new XAttribute("MRPAmount", 0.0m),
                            new XAttribute("Rate", 0.0m),
                            new XAttribute("Gross", 0.0m),
                            new XAttribute("DiscRate", 0.0m),
                            new XAttribute("Disc", 0.0m),
                            new XAttribute("AddlDiscRate", 0.0m),
                            new XAttribute("AddlDisc", 0.0m),
                            new XAttribute("GrossMinusDisc", 0.0m),
                            new XAttribute("AssVal", 0.0m),
                            new XAttribute("ServiceTaxRate", 0.0m),
                            new XAttribute("ServiceTax", 0.0m),
                            new XAttribute("BEDRate", 0.0m),
                            new XAttribute("BED", 0.0m),
                            new XAttribute("EdCessRate", 0.0m),
                            new XAttribute("EdCess", 0.0m),
                            new XAttribute("SHEdCessRate", 0.0m),
                            new XAttribute("SHEdCess", 0.0m),
                            new XAttribute("CSTRate", 0.0m),
                            new XAttribute("CST", 0.0m),
                            new XAttribute("VATRate", 0.0m),
                            new XAttribute("VAT", 0.0m),
                            new XAttribute("Net", 0.0m),
                            new XAttribute("LocationId", 0),
                            new XAttribute("WarehouseId", 0),
                            new XAttribute("AgentId", 0),
                            new XAttribute("TransporterId", 0),
                            new XAttribute("ExecutiveId", 0),
                            new XAttribute("DepartmentId", 0),
                            new XAttribute("DivisionId", 0),
                            new XAttribute("ProjectId", 0),
                            new XAttribute("ProfitCentreId", 0),
                            new XAttribute("CostCentreId", 0),
                            new XAttribute("BinId", 0),
                            new XAttribute("AreaId", 0),
                            new XAttribute("BeatId", 0),
                            new XAttribute("RouteId", 0),
                            new XAttribute("LineInfo", hr.LineInfo),
                            new XAttribute("SizeId", 0),
                            new XAttribute("DueDate", DateTime.Now.ToString("yyyy-MM-dd")),
                            new XAttribute("ColorId",0),
                            new XAttribute("Narration1", string.Empty),
                            new XAttribute("Narration2", hr.InternalName),
                            new XAttribute("Narration3",hr.Result),
                            new XAttribute("Narration4", hr.Range),
                            new XAttribute("Narration5",hr.Narration1),
                            new XAttribute("Date1", DateTime.Now.ToString("yyyy-MM-dd")),
                            new XAttribute("Date2", DateTime.Now.ToString("yyyy-MM-dd")),
                            new XAttribute("Date3", DateTime.Now.ToString("yyyy-MM-dd")),
                            new XAttribute("CustomsDutyRate", 0.0m),
                            new XAttribute("CustomsDuty", 0.0m),
                            new XAttribute("AddlDutyRate", 0.0m),
                            new XAttribute("AddlDuty", 0.0m),
                            new XAttribute("TypeId", 0),
                            new XAttribute("SubTypeId", 0),
                            new XAttribute("StyleId", 0),
                            new XAttribute("VariantId",0),
                            new XAttribute("MarginRate",0.0m),
                            new XAttribute("SDiscRate",0.0m),
                            new XAttribute("RackId",hr.SelectResult),
                            new XAttribute("StyleNo",string.Empty),
                            new XAttribute("UPLUG",0));
                        bXele.Add(bdaXele);
                    }
                }
            }
            return bXele;
        }
        /// <summary>
        /// Emits one ResultData per test result of every body row except the last, whether or not
        /// the row is selected. i is the 1-based body row position, which is the same number the
        /// products method gives that row as RNo. It ties each result to its row through
        /// AgainestRNo, with the investigation id in AgainestTransId. j restarts at 1 for each
        /// row's results.
        /// </summary>
        public XElement GetResultDataXElementRowWiseForDataGrid()
        {
            XElement bXele = new XElement("Result");
            int i = 0;
            int j = 0;
            foreach (HSPInvestigationsResultBodyData hr in _bodyDataSource)
            {
                if (i < _bodyDataSource.Count - 1)
                {
                    i += 1;
                    j = 0;
                    foreach (InvestigationResultData cdd in hr.ResultDataSource)
                    {
                        // Inside this loop j stays below the count, so every result item of the
                        // row is written.
                        if (j < hr.ResultDataSource.Count)
                        {
                            j += 1;
                            if (hr.ResultDataSource.Count > 0)
                            {
                                cdd.RNo = j;
                                // Result fields map onto voucher slots: test name as VoucherNo,
                                // FromRange and ToRange as Debit and Credit, Result as
                                // InstrumentNo, Unit as InstrumentDetails, IsGroup as Cleared,
                                // Method as Status and OTHInfo as InstrumentType. ClearDate
                                // carries the header date.
                                XElement bdaXele = new XElement("ResultData", new XAttribute("MenuItemId", _menuItemId), new XAttribute("TransId", _transId),
                                    new XAttribute("RNo", cdd.RNo),
                                    new XAttribute("Date", DateTime.Now.ToString("yyyy-MM-dd")),
                                    new XAttribute("VoucherNo", cdd.TestName),
                                    new XAttribute("ContraAccountId", 0),
                                    new XAttribute("Debit", cdd.FromRange),
                                    new XAttribute("Credit", cdd.ToRange),
                                    new XAttribute("InstrumentNo", cdd.Result),
                                    new XAttribute("InstrumentDate", DateTime.Now.ToString("yyyy-MM-dd")),
                                    new XAttribute("InstrumentDetails", cdd.Unit),
                                    new XAttribute("Cleared", cdd.IsGroup),
                                    new XAttribute("ClearDate", _headerData.Date.ToString("yyyy-MM-dd")),
                                    new XAttribute("LineInfo", cdd.Range),
                                    new XAttribute("BRSId", 0),
                                    new XAttribute("Status", cdd.Method),
                                    new XAttribute("InstrumentType", cdd.OTHInfo),
                                    new XAttribute("AgainestTransId", hr.InvestigationName.Id),
                                    new XAttribute("AgainestRNo", i));

                                bXele.Add(bdaXele);
                            }
                        }
                    }
                }
            }
            return bXele;
        }
        /// <summary>
        /// Walks the rows the same way as the result method, but over each row's standard results,
        /// and writes ResultData2 elements. The owning body row position goes into Dependent; test
        /// name, standard result and result go into Relation, FamilyMemberName and BloodGroup.
        /// </summary>
        public XElement GetStdResultDataXElementRowWiseForDataGrid()
        {
            XElement bXele = new XElement("Result2");
            int i = 0;
            int j = 0;
            foreach (HSPInvestigationsResultBodyData hr in _bodyDataSource)
            {
                if (i < _bodyDataSource.Count - 1)
                {
                    i += 1;
                    j = 0;
                    foreach (InvestigationStdResultData cdd in hr.StdresultDataSource)
                    {
                        if (j < hr.StdresultDataSource.Count)
                        {
                            j += 1;
                            if (hr.StdresultDataSource.Count > 0)
                            {
                                cdd.RNo = j;
                                XElement bdaXele = new XElement("ResultData2", new XAttribute("MenuItemId", _menuItemId), new XAttribute("TransId", _transId),
                                    new XAttribute("Relation", cdd.TestName),
                                    new XAttribute("FamilyMemberName", cdd.StdResult),
                                    new XAttribute("RNo", cdd.RNo),
                                    new XAttribute("BloodGroup", cdd.Resultstd),
                                    new XAttribute("DOB", DateTime.Now.ToString("yyyy-MM-dd")),
                                    new XAttribute("Dependent", i),
                                    new XAttribute("MstId",0));

                                bXele.Add(bdaXele);
                            }
                        }
                    }
                }
            }
            return bXele;
        }
        /// <summary>
        /// Lists the rows that settle a pending entry: selected rows with a positive PendingTypeId
        /// and PendingId. Unlike the products method it visits every row, the last one included. i
        /// counts only emitted rows, so RNo runs 1, 2, 3 with no gaps, and each entry is set off by
        /// a fixed value of 1.
        /// </summary>
        public XElement GetPendingSetoffDataXElement()
        {
            XElement bXele = new XElement("PendingSetoff");
            int i = 0;
            foreach (HSPInvestigationsResultBodyData hr in _bodyDataSource)
            {
                if (hr.PendingTypeId > 0 && hr.PendingId > 0 && hr.SelectResult == 1)
                {
                    i += 1;
                    XElement xele = new XElement("PendingSetoffData", new XAttribute("PendingId", hr.PendingId),
                        new XAttribute("MenuItemId", _menuItemId), new XAttribute("TransId", _transId), new XAttribute("RNo", i),
                        new XAttribute("PendingSetoffValue", 1));
                    bXele.Add(xele);
                }

            }
            return bXele;
        }
        /// <summary>
        /// Returns true only when a branch is set with a positive id. The doctor and reference
        /// doctor that the header element dereferences are not checked here.
        /// </summary>
        public bool DoHeaderTransactionValidationForInvestigationsReceipts()
        {
            if (_headerData.Branch != null && _headerData.Date != null)
            {
                if (_headerData.Branch.Id > 0)
                {
                    return true;
                }
            }

            return false;
        }
        /// <summary>
        /// Every row but the last must name an investigation with a positive id, and the last row
        /// must not, since it is the blank entry row. [A id 5, blank] gives true; [A id 5, B with
        /// no investigation, blank] returns false at B; [A id 5, C id 7] returns false at C. A grid
        /// holding only the blank row, or no rows at all, gives false, so at least one filled row
        /// is required.
        /// </summary>
        public bool DoBodyTransactionValidationForInvestigations()
        {
            bool bodyValidationEntry = false;
            if (_bodyDataSource.Count > 0)
            {
                int count = 0;
                foreach (HSPInvestigationsResultBodyData hs in _bodyDataSource)
                {
                    count += 1;
                    if (count < _bodyDataSource.Count)
                    {
                        if (hs.InvestigationName != null && hs.InvestigationName.Id > 0)
                        {
                            bodyValidationEntry = true;
                        }
                        else
                        {
                            return false;
                        }
                    }
                    else if (_bodyDataSource.Count > 1)
                    {
                        // count can only equal the row count in this branch, so this marks the
                        // last row.
                        if (count == _bodyDataSource.Count)
                        {
                            if (hs.InvestigationName != null)
                            {
                                if (hs.InvestigationName.Id > 0)
                                {
                                    return false;

                                }
                            }
                            bodyValidationEntry = true;
                        }
                    }

                }
            }
            return bodyValidationEntry;
        }

        /// <summary>
        /// Loads header fields from the children of headerXEle; if there is more than one child,
        /// the last one wins. In edit mode TransId and Date come from the XML; otherwise the entry
        /// is treated as new, with TransId 0 and today's date. Every attribute read here must be
        /// present, because Attribute returns null for a missing one and reading Value then throws.
        /// The date and number strings must also parse, or Convert throws.
        /// </summary>
        public void HeaderFillingValues(XElement headerXEle, bool editMode)
        {
            foreach (XElement Celle in headerXEle.Elements())
            {
                if (editMode == true)
                {
                    _transId = Convert.ToInt64(Celle.Attribute("TransId").Value);
                    _headerData.Date = Convert.ToDateTime(Celle.Attribute("Date").Value);
                }
                else
                {
                    _transId = 0;
                    _headerData.Date = DateTime.Now;
                }
                // The branch id is fetched as a master record and then passed with BranchList to
                // ValidateWithGivenIdAndList, whose result is stored. Doctor (DepartmentId) and
                // reference doctor (AreaId) follow the same two steps, mirroring the header
                // element.
                CommonMstData selected_branch = lh.GetMasterDataFromDataBaseUsingMstId(Celle.Attribute("BranchId").Value);
                _headerData.Branch = lh.ValidateWithGivenIdAndList(selected_branch, BranchList);
                // The free-text RefDoctor is read from the Driver slot.
                _headerData.RefDoctor = Celle.Attribute("Driver").Value;
                CommonMstData selected_doctor = lh.GetMasterDataFromDataBaseUsingMstId(Celle.Attribute("DepartmentId").Value);
                _headerData.Doctor = lh.ValidateWithGivenIdAndList(selected_doctor, DoctorsList);
                CommonMstData selected_referencedoctor = lh.GetMasterDataFromDataBaseUsingMstId(Celle.Attribute("AreaId").Value);
                _headerData.ReferenceDoctor = lh.ValidateWithGivenIdAndList(selected_referencedoctor, RefDoctorsList);
               
                
                _headerData.RefBillNo = Celle.Attribute("RefBillNo").Value;
                _headerData.RefBillDate = Convert.ToDateTime(Celle.Attribute("RefBillDate").Value);
                _headerData.Remarks = Celle.Attribute("Remarks").Value;
                // VoucherTypeId carries the MstId that was passed to GetHeaderDataXElement;
                // BaseData must already exist.
                _headerData.BaseData.Id = Convert.ToInt64(Celle.Attribute("VoucherTypeId").Value);
                

            }
        }
        /// <summary>
        /// Rebuilds the grid from ProductsData elements and their nested ResultData and ResultData2
        /// children; acceptedRejectedXele is not read. With requiredClear the grid is emptied
        /// first. Otherwise only the trailing blank row is removed, so the loaded rows are appended
        /// after the existing ones.
        /// </summary>
        public void BodyFillingValues(XElement XEle, XElement acceptedRejectedXele, bool requiredClear, int menuItemId)
        {
            if (requiredClear == true) { _bodyDataSource.Clear(); }
            else _bodyDataSource.RemoveAt(_bodyDataSource.Count - 1);
            int count = 0;
            foreach (XElement DCele in XEle.Elements())
            {
                count = count + 1;
                if (DCele.Name.ToString() == "ProductsData")
                {
                    HSPInvestigationsResultBodyData _reoDat = new HSPInvestigationsResultBodyData();
                    // The investigation is resolved against InvestigationResultList. When nothing
                    // matches, the name stays null and no group name is set.
                    _reoDat.InvestigationName = lh.GetCommonMstDataByGivenList(DCele.Attribute("ProductId").Value, InvestigationResultList);
                    if (_reoDat.InvestigationName != null)
                    {
                        if (_reoDat.InvestigationName.Group != null)
                        {
                            _reoDat.InvestigationGroupName = _reoDat.InvestigationName.Group.Name;
                        }
                    }
                    _reoDat.LineInfo = DCele.Attribute("LineInfo").Value;
                    _reoDat.InternalName = DCele.Attribute("Narration2").Value;
                    _reoDat.Result = DCele.Attribute("Narration3").Value;
                    _reoDat.Range = DCele.Attribute("Narration4").Value;
                    _reoDat.Narration1 = DCele.Attribute("Narration5").Value;
                    // RackId holds the selection flag written by the products method and must
                    // parse as an integer.
                    _reoDat.SelectResult = Convert.ToInt32(DCele.Attribute("RackId").Value);
                    // The row is added before its children are read. Later additions to its result
                    // lists go to this same object, so they appear on the grid row.
                    _bodyDataSource.Add(_reoDat);

                    if (DCele.HasElements)
                    {
                        foreach (XElement DCele1 in DCele.Elements())
                        {
                            // Each child gets its own container, and only that container's
                            // ResultData is added to the row. RNo, ClearDate and AgainestRNo are
                            // not read back.
                            HSPInvestigationsResultBodyData _reoDat1 = new HSPInvestigationsResultBodyData();
                            if (DCele1.Name.ToString() == "ResultData")
                            {
                                _reoDat1.ResultData.TestName = DCele1.Attribute("VoucherNo").Value;
                                _reoDat1.ResultData.Unit = DCele1.Attribute("InstrumentDetails").Value;
                                _reoDat1.ResultData.FromRange = Convert.ToDecimal(DCele1.Attribute("Debit").Value);
                                _reoDat1.ResultData.ToRange = Convert.ToDecimal(DCele1.Attribute("Credit").Value);
                                _reoDat1.ResultData.Range = DCele1.Attribute("LineInfo").Value;
                                // The menu id comes from the parameter, not from the stored
                                // _menuItemId.
                                _reoDat1.ResultData.MenuItemId = menuItemId;
                                _reoDat1.ResultData.Result = DCele1.Attribute("InstrumentNo").Value;
                                // Cleared must parse as an integer; Status and InstrumentType are
                                // copied as text.
                                if (DCele1.Attribute("Cleared").Value != null)
                                {
                                    _reoDat1.ResultData.IsGroup = Convert.ToInt32(DCele1.Attribute("Cleared").Value);
                                }
                                if (DCele1.Attribute("Status").Value != null)
                                {
                                    _reoDat1.ResultData.Method = DCele1.Attribute("Status").Value;
                                }
                                if (DCele1.Attribute("InstrumentType").Value != null)
                                {
                                    _reoDat1.ResultData.OTHInfo = DCele1.Attribute("InstrumentType").Value;
                                }
                                
                                _reoDat.ResultDataSource.Add(_reoDat1.ResultData);
                            }
                        }
                    }
                    // A second pass over the same children picks up the ResultData2 elements for
                    // the standard results.
                    if (DCele.HasElements)
                    {
                        foreach (XElement DCele1 in DCele.Elements())
                        {
                            HSPInvestigationsResultBodyData _reoDat1 = new HSPInvestigationsResultBodyData();
                            if (DCele1.Name.ToString() == "ResultData2")
                            {
                                _reoDat1.StdResultData.TestName = DCele1.Attribute("Relation").Value;
                                _reoDat1.StdResultData.StdResult = DCele1.Attribute("FamilyMemberName").Value;
                                _reoDat1.StdResultData.Resultstd=DCele1.Attribute("BloodGroup").Value;

                                _reoDat.StdresultDataSource.Add(_reoDat1.StdResultData);
                            }
                        }
                    }

                }
            }
            // Restores the trailing blank row that the serializers and body validation expect at
            // the end of the grid.
            _bodyDataSource.Add(new HSPInvestigationsResultBodyData());
        }
    }
}
