/*
 * Builds and reads the XML used to save and reload a discharge summary and its investigation
 * results, reusing generic voucher attribute names; for example, the doctor goes in DepartmentId,
 * the reference doctor in AreaId and the room in WarehouseId. The view model holds a header object
 * plus two observable grids, one of medicine rows and one of investigation rows, and each
 * investigation row carries nested result and standard-result lists. Both grids expect a trailing
 * blank row: the constructor seeds it, the row serializers and the body validation skip or check
 * it, and the body loaders remove it before appending loaded rows and then add a fresh one. Saving
 * goes through the Get...XElement methods, and loading goes through the ...FillingValues methods,
 * which parse the same attribute names back into the header and grid objects.
 */
using TalleTor.Constants;
using TalleTor.Helpers;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Xml.Linq;

namespace PrivoLia
{
    /// <summary>
    /// Its state is public fields, not properties, so callers and bindings read and write these
    /// objects directly. The XML builders and loaders all work on this shared state.
    /// </summary>
    public class HSPDischargeSummaryViewModel
    {
        /// <summary>
        /// Holds both the voucher-style header fields and the free-text discharge fields, so
        /// GetHeaderDataXElement and GetHeaderTextFieldsDataXElement both read from this one
        /// object.
        /// </summary>
        public HSPDischargeSummaryHeaderData _headerData;
        public HSPDischargeSummaryBodyData _bodyData;
        /// <summary>
        /// Rows of the medicine grid. The last entry is the blank entry row, which serialization
        /// skips and validation requires to stay empty.
        /// </summary>
        public ObservableCollection<HSPDischargeSummaryBodyData> _bodyDataSource;

        /// <summary>
        /// The investigation-result counterparts of the three fields above. _IRbodyDataSource
        /// follows the same trailing-blank-row convention as _bodyDataSource.
        /// </summary>
        public HSPInvestigationsResultHeaderData _IRheaderData;
        public HSPInvestigationsResultBodyData _IRbodyData;
        public ObservableCollection<HSPInvestigationsResultBodyData> _IRbodyDataSource;

        ListHelper lh;
        DataConnHelper dch;
        int _menuItemId;
        VoucherDataHelper vdh;

        /// <summary>
        /// roomNo is filled from the WarehouseId attribute by HeaderFillingValues.
        /// GetHeaderDataXElement takes its own roomNo parameter, which hides this field inside that
        /// method.
        /// </summary>
        public long _pendingId = 0, _transId = 0, mstId = 0, roomNo=0;

        /// <summary>
        /// These lists are handed to the lookup calls in the loaders, so the values restored into
        /// the header and rows depend on what these lists contain when loading runs.
        /// </summary>
        public List<CommonMstData> MedicinesList;
        public List<CommonMstData> BranchList;
        public List<CommonMstData> DoctorsList;

        public List<CommonMstData> RefDoctorsList;

        public List<CommonMstData> InvestigationsList;

        /// <summary>
        /// Starts each grid with exactly one blank row. That row is the trailing entry row that the
        /// serializers skip and that BodyFillingValues and BodyFillingValuesForInvestigationResult
        /// remove before appending loaded rows.
        /// </summary>
        public HSPDischargeSummaryViewModel(int menuItemId, int transId)
        {
            _menuItemId = menuItemId;
            _transId = transId;
            _headerData = new HSPDischargeSummaryHeaderData();
            _bodyData = new HSPDischargeSummaryBodyData();
            _bodyDataSource = new ObservableCollection<HSPDischargeSummaryBodyData>();
            // _bodyData is both the standalone field and the only row in the collection, so edits
            // through either reference change the same object.
            _bodyDataSource.Add(_bodyData);

            _IRheaderData = new HSPInvestigationsResultHeaderData();
            _IRbodyData = new HSPInvestigationsResultBodyData();
            _IRbodyDataSource = new ObservableCollection<HSPInvestigationsResultBodyData>();
            _IRbodyDataSource.Add(_IRbodyData);

            lh = new ListHelper();
            dch = new DataConnHelper();
            vdh = new VoucherDataHelper();

            MedicinesList = new List<CommonMstData>();
            BranchList = new List<CommonMstData>();
            DoctorsList = new List<CommonMstData>();
            RefDoctorsList = new List<CommonMstData>();
            InvestigationsList = new List<CommonMstData>();
        }

        /// <summary>
        /// Writes the header as one HeaderData element inside Header. MstId becomes VoucherTypeId,
        /// inPatientTransId becomes BeatId and roomNo becomes WarehouseId. Branch, Doctor and
        /// ReferenceDoctor must be non-null, because their Id is read directly.
        /// </summary>
        public XElement GetHeaderDataXElement(long MstId, long inPatientTransId, long roomNo)
        {
            XElement HeaderXEleTag = new XElement("Header");
            // Dates are written as yyyy-MM-dd. DueDate and LRDate take today's date rather than
            // stored values, and every account, tax and currency slot is filled with 0 or an empty
            // string. HeaderFillingValues reads back TransId, Date, BranchId, DepartmentId,
            // AreaId, RefBillNo, RefBillDate, Remarks, VoucherTypeId and WarehouseId from this
            // element; BeatId is written here but not read back.
            XElement Xele1 = new XElement("HeaderData",
                  new XAttribute("MenuItemId", _menuItemId),
                  new XAttribute("TransId", _transId),
                  new XAttribute("Date", _headerData.Date.ToString("yyyy-MM-dd")),
                  new XAttribute("DueDate", DateTime.Now.ToString("yyyy-MM-dd")),
                  new XAttribute("BranchId", _headerData.Branch.Id),
                  new XAttribute("LocationId", 0),
                  new XAttribute("AccountId", 0),
                  new XAttribute("ContraAccountId", 0),
                  new XAttribute("VATAccountId", 0),
                  new XAttribute("RoundoffAccountId", 0),
                  new XAttribute("VoucherTypeId", MstId),
                  new XAttribute("ExecutiveId", 0),
                  new XAttribute("DepartmentId", _headerData.Doctor.Id),
                  new XAttribute("DivisionId", 0),
                  new XAttribute("ProjectId", 0),
                  new XAttribute("ProfitCentreId", 0),
                  new XAttribute("CostCentreId", 0),
                  new XAttribute("WarehouseId", roomNo),
                  new XAttribute("AreaId", _headerData.ReferenceDoctor.Id),
                  new XAttribute("BeatId", inPatientTransId),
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
                  new XAttribute("BRSClearDate", LoginUserSession._defaultDate));

            HeaderXEleTag.Add(Xele1);
            return (HeaderXEleTag);
        }

        /// <summary>
        /// Stores the free-text discharge fields in a second header layout named
        /// IRHeader/IRHeaderData. ClinicalDetails goes in RegistrationNo, DischargeStatus in
        /// PatientName, DischargeAdvice in MobileNo, Diet in Address1, FollowUpAdvice in Address2
        /// and Instructions in Remarks. HeaderTextFieldsFillingValues reverses exactly this
        /// mapping.
        /// </summary>
        public XElement GetHeaderTextFieldsDataXElement()
        {
            // The current time is formatted as HH:mm:ss. DeliveryDate below is passed as a
            // DateTime, so XAttribute writes it in XML date-time form, not yyyy-MM-dd.
            string time = string.Format("{0:HH:mm:ss}", DateTime.Now);
            XElement HeaderXEleTag = new XElement("IRHeader");
            XElement Xele1 = new XElement("IRHeaderData",
                  new XAttribute("MenuItemId", _menuItemId),
                  new XAttribute("TransId", _transId),
                  new XAttribute("Date", _headerData.Date.ToString("yyyy-MM-dd")),
                  new XAttribute("DueDate", DateTime.Now.ToString("yyyy-MM-dd")),
                  new XAttribute("BranchId", 0),               
                  new XAttribute("PriceListId", 0),
                  new XAttribute("RegistrationNo", _headerData.ClinicalDetails),
                  new XAttribute("PatientName", _headerData.DischargeStatus),
                  new XAttribute("MobileNo", _headerData.DischargeAdvice),
                  new XAttribute("GenderId", 0),
                  new XAttribute("Age", 0),
                  new XAttribute("Address1", _headerData.Diet),
                  new XAttribute("Address2", _headerData.FollowUpAdvice),
                  new XAttribute("ReferedById", 0),
                  new XAttribute("DeliveryDate", DateTime.Now),
                  new XAttribute("DeliveryTime", time),
                  new XAttribute("TechnicianId", 0),
                  new XAttribute("Remarks", _headerData.Instructions),
                  new XAttribute("Total", 0.00m),
                  new XAttribute("Cash", 0.00m),
                  new XAttribute("Card", 0.00m),
                  new XAttribute("Balance", 0.00m)
                );

            HeaderXEleTag.Add(Xele1);
            return (HeaderXEleTag);
        }

        /// <summary>
        /// Emits one ProductsData element per medicine row except the trailing blank row. The
        /// Route, Frequency, Food and Duration text is carried in Narration1 to Narration4, and
        /// UPLUG is 0, whereas investigation rows use 1.
        /// </summary>
        public XElement GetProductsDataXElementRowWiseForMedicinesDataGrid()
        {
            XElement BodyXEleTag = new XElement("Products");
            int i = 0;
            foreach (HSPDischargeSummaryBodyData ed in _bodyDataSource)
            {
                // i counts emitted rows and is tested before it is incremented, so every row
                // passes except the last. For example, with 3 rows: row 1 passes at i=0, row 2
                // passes at i=1, and row 3 fails at i=2. An empty collection emits nothing, since
                // Count - 1 is -1.
                if (i < _bodyDataSource.Count - 1)
                {
                    i++;
                    // The 1-based row number is also written back onto the row object, so the
                    // grid's RNo matches the saved RNo.
                    ed.RNo = i;
                    // Medicines must be non-null on every emitted row, because its Id is read
                    // directly. Validation enforces a positive medicine id on these rows.
                    XElement XeleL1 = new XElement("ProductsData",
                        new XAttribute("MenuItemId", _menuItemId),
                        new XAttribute("TransId", _transId),
                        new XAttribute("RNo", i),
                        new XAttribute("PendingId", 0),
                        new XAttribute("ProductId", ed.Medicines.Id),
                        new XAttribute("ContraAccountId", 0),
                        new XAttribute("UnitId", 0),
                        new XAttribute("Qty", ed.Qty),
                        new XAttribute("CF", 0.00m),
                        new XAttribute("FreeUnitId", 0),
                        new XAttribute("FreeQty", 0.00m),
                        new XAttribute("FreeCF", 0.00m),
                        new XAttribute("MRP", 0.00m),
                        new XAttribute("MRPAmount", 0.00m),
                        new XAttribute("Rate", 0.00m),
                        new XAttribute("Gross", 0.00m),
                        new XAttribute("DiscRate", 0.00m),
                        new XAttribute("Disc", 0.00m),
                        new XAttribute("AddlDiscRate", 0.00m),
                        new XAttribute("AddlDisc", 0.00m),
                        new XAttribute("GrossMinusDisc", 0.00m),
                        new XAttribute("AssVal", 0.00m),
                        new XAttribute("ServiceTaxRate", 0.00m),
                        new XAttribute("ServiceTax", 0.00m),
                        new XAttribute("BEDRate", 0.00m),
                        new XAttribute("BED", 0.00m),
                        new XAttribute("EdCessRate", 0.00m),
                        new XAttribute("EdCess", 0.00m),
                        new XAttribute("SHEdCessRate", 0.00m),
                        new XAttribute("SHEdCess", 0.00m),
                        new XAttribute("CSTRate", 0.00m),
                        new XAttribute("CST", 0.00m),
                        new XAttribute("VATRate", 0.00m),
                        new XAttribute("VAT", 0.00m),
                        new XAttribute("Net", 0.00m),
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
                        new XAttribute("LineInfo", ed.LineInfo),
                        new XAttribute("SizeId", 0),
                        new XAttribute("DueDate", DateTime.Now.ToString("yyyy-MM-dd")),
                        new XAttribute("ColorId", 0),
                        new XAttribute("Narration1", ed.Route),
                        new XAttribute("Narration2", ed.Frequency),
                        new XAttribute("Narration3", ed.Food),
                        new XAttribute("Narration4", ed.Duration),
                        new XAttribute("Narration5", string.Empty),
                        new XAttribute("Date1", DateTime.Now.ToString("yyyy-MM-dd")),
                        new XAttribute("Date2", DateTime.Now.ToString("yyyy-MM-dd")),
                        new XAttribute("Date3", DateTime.Now.ToString("yyyy-MM-dd")),
                        new XAttribute("CustomsDutyRate", 0.00m),
                        new XAttribute("CustomsDuty", 0.00m),
                        new XAttribute("AddlDutyRate", 0.00m),
                        new XAttribute("AddlDuty", 0.00m),
                        new XAttribute("TypeId", 0),
                        new XAttribute("SubTypeId", 0),
                        new XAttribute("StyleId", 0),
                        new XAttribute("VariantId", 0),
                        new XAttribute("MarginRate", 0.00m),
                        new XAttribute("SDiscRate", 0.00m),
                        new XAttribute("RackId", 0),
                        new XAttribute("StyleNo", string.Empty),
                        new XAttribute("UPLUG", 0)
                        );

                    BodyXEleTag.Add(XeleL1);
                }
            }
            return (BodyXEleTag);
        }

        /// <summary>
        /// Same row-skipping scheme as the medicine serializer, applied to investigation rows.
        /// ProductId is the investigation's id; InternalName, Result, Range and Narration1 go to
        /// Narration2 to Narration5; SelectResult goes to RackId and VoucherNo goes to StyleNo.
        /// UPLUG is 1.
        /// </summary>
        public XElement GetProductsDataXElementRowWiseForInvestigationResultDataGrid()
        {
            XElement BodyXEleTag = new XElement("Products");
            int i = 0;
            foreach (HSPInvestigationsResultBodyData ed in _IRbodyDataSource)
            {
                if (i < _IRbodyDataSource.Count - 1)
                {
                    i++;
                    // RNo assigned here, 1 for the first investigation row and so on, is the same
                    // number GetResultDataXElementRowWiseForDataGrid and
                    // GetStdResultDataXElementRowWiseForDataGrid write as the parent reference,
                    // because all three walk the rows in the same order.
                    ed.RNo = i;
                    XElement XeleL1 = new XElement("ProductsData",
                    new XAttribute("MenuItemId", _menuItemId),
                        new XAttribute("TransId", _transId),
                        new XAttribute("RNo", i),
                        new XAttribute("PendingId", 0),
                        new XAttribute("ProductId", ed.InvestigationName.Id),
                        new XAttribute("ContraAccountId", 0),
                        new XAttribute("UnitId", 0),
                        new XAttribute("Qty", 0.00m),
                        new XAttribute("CF", 0.00m),
                        new XAttribute("FreeUnitId", 0),
                        new XAttribute("FreeQty", 0.00m),
                        new XAttribute("FreeCF", 0.00m),
                        new XAttribute("MRP", 0.00m),
                        new XAttribute("MRPAmount", 0.00m),
                        new XAttribute("Rate", 0.00m),
                        new XAttribute("Gross", 0.00m),
                        new XAttribute("DiscRate", 0.00m),
                        new XAttribute("Disc", 0.00m),
                        new XAttribute("AddlDiscRate", 0.00m),
                        new XAttribute("AddlDisc", 0.00m),
                        new XAttribute("GrossMinusDisc", 0.00m),
                        new XAttribute("AssVal", 0.00m),
                        new XAttribute("ServiceTaxRate", 0.00m),
                        new XAttribute("ServiceTax", 0.00m),
                        new XAttribute("BEDRate", 0.00m),
                        new XAttribute("BED", 0.00m),
                        new XAttribute("EdCessRate", 0.00m),
                        new XAttribute("EdCess", 0.00m),
                        new XAttribute("SHEdCessRate", 0.00m),
                        new XAttribute("SHEdCess", 0.00m),
                        new XAttribute("CSTRate", 0.00m),
                        new XAttribute("CST", 0.00m),
                        new XAttribute("VATRate", 0.00m),
                        new XAttribute("VAT", 0.00m),
                        new XAttribute("Net", 0.00m),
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
                        new XAttribute("LineInfo", ed.LineInfo),
                        new XAttribute("SizeId", 0),
                        new XAttribute("DueDate", DateTime.Now.ToString("yyyy-MM-dd")),
                        new XAttribute("ColorId", 0),
                        new XAttribute("Narration1", string.Empty),
                        new XAttribute("Narration2", ed.InternalName),
                        new XAttribute("Narration3", ed.Result),
                        new XAttribute("Narration4", ed.Range),
                        new XAttribute("Narration5", ed.Narration1),
                        new XAttribute("Date1", DateTime.Now.ToString("yyyy-MM-dd")),
                        new XAttribute("Date2", DateTime.Now.ToString("yyyy-MM-dd")),
                        new XAttribute("Date3", DateTime.Now.ToString("yyyy-MM-dd")),
                        new XAttribute("CustomsDutyRate", 0.00m),
                        new XAttribute("CustomsDuty", 0.00m),
                        new XAttribute("AddlDutyRate", 0.00m),
                        new XAttribute("AddlDuty", 0.00m),
                        new XAttribute("TypeId", 0),
                        new XAttribute("SubTypeId", 0),
                        new XAttribute("StyleId", 0),
                        new XAttribute("VariantId", 0),
                        new XAttribute("MarginRate", 0.00m),
                        new XAttribute("SDiscRate", 0.00m),
                        new XAttribute("RackId", ed.SelectResult),
                        new XAttribute("StyleNo", ed.VoucherNo),
                        new XAttribute("UPLUG", 1)
                        );

                    BodyXEleTag.Add(XeleL1);
                }
            }
            return (BodyXEleTag);
        }

        /// <summary>
        /// Flattens every investigation row's ResultDataSource into one Result element. Each child
        /// is tied to its parent through AgainestRNo (the parent's row number) and AgainestTransId
        /// (the investigation id).
        /// </summary>
        public XElement GetResultDataXElementRowWiseForDataGrid()
        {
            XElement BodyXEleTag = new XElement("Result");
            int i = 0, j = 0;
            foreach (HSPInvestigationsResultBodyData ed in _IRbodyDataSource)
            {
                // The outer guard skips the trailing blank investigation row, exactly as in the
                // product serializer.
                if (i < _IRbodyDataSource.Count - 1)
                {
                    i++;
                    j = 0;
                    // During enumeration j is always below Count and Count is above zero, so every
                    // result of the row is emitted. Its RNo restarts at 1 for each parent row.
                    foreach (InvestigationResultData ed2 in ed.ResultDataSource)
                    {
                        if (j < ed.ResultDataSource.Count)
                        {
                            j++;
                            if (ed.ResultDataSource.Count > 0)
                            {
                                ed2.RNo = j;
                                // Example: investigation rows A with two results and B with one,
                                // plus the blank row, give (RNo 1, AgainestRNo 1), (RNo 2,
                                // AgainestRNo 1) and (RNo 1, AgainestRNo 2). Result fields are
                                // parked in voucher-line attributes, for instance FromRange in
                                // Debit, ToRange in Credit, Result in InstrumentNo, Unit in
                                // InstrumentDetails and IsGroup in Cleared.
                                XElement XeleL1 = new XElement("ResultData",
                                    new XAttribute("MenuItemId", _menuItemId),
                                    new XAttribute("TransId", _transId),
                                    new XAttribute("RNo", ed2.RNo),
                                    new XAttribute("Date", DateTime.Now.ToString("yyyy-MM-dd")),
                                        new XAttribute("VoucherNo", ed2.TestName),
                                        new XAttribute("ContraAccountId", 0),
                                        new XAttribute("Debit", ed2.FromRange),
                                        new XAttribute("Credit", ed2.ToRange),
                                        new XAttribute("InstrumentNo", ed2.Result),
                                        new XAttribute("InstrumentDate", DateTime.Now.ToString("yyyy-MM-dd")),
                                        new XAttribute("InstrumentDetails", ed2.Unit),
                                        new XAttribute("Cleared", ed2.IsGroup),
                                        new XAttribute("ClearDate", _headerData.Date.ToString("yyyy-MM-dd")),
                                        new XAttribute("LineInfo", ed2.Range),
                                        new XAttribute("BRSId", 0),
                                        new XAttribute("Status", ed2.Method),
                                        new XAttribute("InstrumentType", ed2.OTHInfo),
                                        new XAttribute("AgainestTransId", ed.InvestigationName.Id),
                                        new XAttribute("AgainestRNo", i)
                                    
                                    );

                                BodyXEleTag.Add(XeleL1);
                            }
                        }
                    }
                }
            }
            return (BodyXEleTag);
        }

        /// <summary>
        /// Does the same flattening for each row's StdresultDataSource into Result2/ResultData2.
        /// The parent's row number goes in Dependent, and TestName, StdResult and Resultstd go in
        /// Relation, FamilyMemberName and BloodGroup.
        /// </summary>
        public XElement GetStdResultDataXElementRowWiseForDataGrid()
        {
            XElement BodyXEleTag = new XElement("Result2");
            int i = 0, j = 0;
            foreach (HSPInvestigationsResultBodyData ed in _IRbodyDataSource)
            {
                if (i < _IRbodyDataSource.Count - 1)
                {
                    i++;
                    j = 0;
                    // As in the result serializer, the j and Count checks hold for each item, so
                    // all standard results of a non-blank row are written, numbered from 1 per
                    // parent.
                    foreach (MastersModel.InvestigationStdResultData ed2 in ed.StdresultDataSource)
                    {
                        if (j < ed.StdresultDataSource.Count)
                        {
                            j++;
                            if (ed.StdresultDataSource.Count > 0)
                            {
                                ed2.RNo = j;
                                XElement XeleL1 = new XElement("ResultData2",
                                    new XAttribute("MenuItemId", _menuItemId),
                                    new XAttribute("TransId", _transId),
                                    new XAttribute("Relation", ed2.TestName),
                                    new XAttribute("FamilyMemberName", ed2.StdResult),
                                    new XAttribute("RNo", ed2.RNo),
                                    new XAttribute("BloodGroup", ed2.Resultstd),
                                    new XAttribute("DOB", DateTime.Now.ToString("yyyy-MM-dd")),
                                    new XAttribute("Dependent", i),
                                    new XAttribute("MstId", 0)
                                );

                                BodyXEleTag.Add(XeleL1);
                            }
                        }
                    }
                }
            }
            return (BodyXEleTag);
        }

        /// <summary>
        /// Produces a single set-off row, RNo 1 with value 1, linking this transaction to
        /// _headerData.PendingId.
        /// </summary>
        public XElement GetPendingSetoffDataXElementforPatient()
        {
            XElement BodyXEleTag = new XElement("PendingSetoff");
            
            XElement XeleL1 = new XElement("PendingSetoffData",
                new XAttribute("PendingId", _headerData.PendingId),
                new XAttribute("MenuItemId", _menuItemId),
                new XAttribute("TransId", _transId),
                new XAttribute("RNo", 1),
                new XAttribute("PendingSetoffValue", 1)
                );
            BodyXEleTag.Add(XeleL1);
            
            return (BodyXEleTag);
        }
        /// <summary>
        /// Identical to the patient variant except that it uses _headerData.FinalPendingId as the
        /// pending id.
        /// </summary>
        public XElement GetPendingSetoffDataXElementforFinal()
        {
            XElement BodyXEleTag = new XElement("PendingSetoff");

            XElement XeleL1 = new XElement("PendingSetoffData",
                new XAttribute("PendingId", _headerData.FinalPendingId),
                new XAttribute("MenuItemId", _menuItemId),
                new XAttribute("TransId", _transId),
                new XAttribute("RNo", 1),
                new XAttribute("PendingSetoffValue", 1)
                );
            BodyXEleTag.Add(XeleL1);

            return (BodyXEleTag);
        }

        /// <summary>
        /// Header passes when the formatted date is non-empty and the branch id is positive. Branch
        /// must be non-null, or the Id read throws.
        /// </summary>
        public bool DoHeaderTransactionValidation()
        {
            bool validationStatus = false;
            // Formatting a DateTime with this pattern yields a non-empty string, so the result
            // turns on Branch.Id > 0.
            if ((!string.IsNullOrEmpty(_headerData.Date.ToString("yyyy-MM-dd"))) && _headerData.Branch.Id > 0)
            {
                validationStatus = true;
            }
            return validationStatus;
        }

        /// <summary>
        /// Requires at least one filled medicine row followed by the blank trailing row. Each row
        /// before the last needs a medicine with a positive id and Qty &gt; 0, and the last row
        /// must have neither. Examples: [filled, blank] gives true, [filled, filled] gives false,
        /// [blank] alone gives false, and an empty grid gives false.
        /// </summary>
        public bool DoBodyTransactionValidation()
        {
            bool validationStatus = false;
            int rowNo = 0;
            if (_bodyDataSource.Count > 0)
            {
                foreach (HSPDischargeSummaryBodyData _bodyData in _bodyDataSource)
                {
                    rowNo++;
                    // Any incomplete non-last row ends validation at once with false; later rows
                    // are not checked.
                    if (rowNo < _bodyDataSource.Count)
                    {
                        if (_bodyData.Medicines != null && _bodyData.Medicines.Id > 0 && _bodyData.Qty > 0)
                        {
                            validationStatus = true;
                        }                        
                        else
                        {
                            return false;
                        }
                    }
                    else if (_bodyDataSource.Count > 1 && rowNo == _bodyDataSource.Count)
                    {
                        // Only reached when there are at least two rows. A last row with a
                        // medicine id or a quantity counts as unsaved input, so validation fails.
                        if ((_bodyData.Medicines != null && _bodyData.Medicines.Id > 0) || _bodyData.Qty > 0)
                        {
                            return false;
                        }
                        else
                        {
                            validationStatus = true;
                        }
                    }
                }
            }
            return validationStatus;
        }

        /// <summary>
        /// Loads the header from the element written by GetHeaderDataXElement, processing each
        /// child element in turn; if there are several, the last one wins. Every attribute read
        /// here must be present, since .Value is read without a null check, and
        /// _headerData.BaseData must already exist.
        /// </summary>
        public void HeaderFillingValues(XElement headerXEle, bool editMode)
        {
            foreach (XElement Xele in headerXEle.Elements())
            {
                // In edit mode the stored TransId and Date are kept. Otherwise the data is treated
                // as a new document: _transId becomes 0 and the date becomes now, while the other
                // fields are still copied.
                if (editMode == true)
                {
                    _transId = Convert.ToInt64(Xele.Attribute("TransId").Value);
                    _headerData.Date = Convert.ToDateTime(Xele.Attribute("Date").Value);
                }
                else
                {
                    _transId = 0;
                    _headerData.Date = DateTime.Now;
                }

                // Each id is read from the attribute it was saved under, here BranchId, then
                // DepartmentId for the doctor and AreaId for the reference doctor, and it passes
                // through lh together with the matching list.
                CommonMstData branchmasterdata = lh.GetMasterDataFromDataBaseUsingMstId(Xele.Attribute("BranchId").Value);
                _headerData.Branch = lh.ValidateWithGivenIdAndList(branchmasterdata, BranchList);

                CommonMstData doctors = lh.GetMasterDataFromDataBaseUsingMstId(Xele.Attribute("DepartmentId").Value);
                _headerData.Doctor = lh.ValidateWithGivenIdAndList(doctors, DoctorsList);

                CommonMstData refdoctors = lh.GetMasterDataFromDataBaseUsingMstId(Xele.Attribute("AreaId").Value);
                _headerData.ReferenceDoctor = lh.ValidateWithGivenIdAndList(refdoctors, RefDoctorsList);

                

                _headerData.RefBillNo = Xele.Attribute("RefBillNo").Value;
                _headerData.RefBillDate = Convert.ToDateTime(Xele.Attribute("RefBillDate").Value);
                _headerData.Remarks = Xele.Attribute("Remarks").Value;

                // VoucherTypeId restores the MstId that GetHeaderDataXElement wrote, and
                // WarehouseId restores the room number into the roomNo field.
                _headerData.BaseData.Id = Convert.ToInt64(Xele.Attribute("VoucherTypeId").Value);
                roomNo = Convert.ToInt64(Xele.Attribute("WarehouseId").Value);
            }
        }

        /// <summary>
        /// Restores the free-text discharge fields from the IRHeader layout, reversing the
        /// attribute mapping of GetHeaderTextFieldsDataXElement.
        /// </summary>
        public void HeaderTextFieldsFillingValues(XElement headerXEle, bool editMode)
        {
            foreach (XElement Xele in headerXEle.Elements())
            {
                // Unlike HeaderFillingValues, edit mode here takes only TransId and leaves the
                // header date untouched. Outside edit mode it resets _transId to 0 and the date to
                // now.
                if (editMode == true)
                {
                    _transId = Convert.ToInt64(Xele.Attribute("TransId").Value);
                }
                else
                {
                    _transId = 0;
                    _headerData.Date = DateTime.Now;
                }
                _headerData.ClinicalDetails = Xele.Attribute("RegistrationNo").Value;
                _headerData.DischargeStatus = Xele.Attribute("PatientName").Value;
                _headerData.DischargeAdvice = Xele.Attribute("MobileNo").Value;
                _headerData.Diet = Xele.Attribute("Address1").Value;
                _headerData.FollowUpAdvice = Xele.Attribute("Address2").Value;
                _headerData.Instructions = Xele.Attribute("Remarks").Value;
            }
        }

        /// <summary>
        /// Rebuilds the medicine grid from ProductsData children, restoring the Narration1 to
        /// Narration4 mapping used by the medicine serializer, and then re-adds a blank trailing
        /// row.
        /// </summary>
        public void BodyFillingValues(XElement XEle,XElement acceptedRejectedXele, bool requiredClear)
        {
            // With requiredClear the grid is replaced. Without it the loaded rows are appended to
            // the existing rows after the current trailing blank row is removed.
            if (requiredClear == true)
            {
                _bodyDataSource.Clear();
            }
            else
            {
                // Assumes the grid is not empty; on an empty collection RemoveAt(-1) throws
                // ArgumentOutOfRangeException.
                _bodyDataSource.RemoveAt(_bodyDataSource.Count - 1);
            }


            int i = 0;
            foreach (XElement Xele in XEle.Elements())
            {
                i++;
                if (Xele.Name.ToString() == "ProductsData")
                {
                    HSPDischargeSummaryBodyData bodyRowDataObj = new HSPDischargeSummaryBodyData();

                    CommonMstData product = lh.GetMasterDataFromDataBaseUsingMstId(Xele.Attribute("ProductId").Value);
                    bodyRowDataObj.Medicines = lh.ValidateWithGivenIdAndList(product, MedicinesList);
                    bodyRowDataObj.Qty = Convert.ToDecimal(Xele.Attribute("Qty").Value);
                    bodyRowDataObj.Route = Xele.Attribute("Narration1").Value;
                    bodyRowDataObj.Frequency = Xele.Attribute("Narration2").Value;
                    bodyRowDataObj.LineInfo = Xele.Attribute("LineInfo").Value;
                    bodyRowDataObj.Food = Xele.Attribute("Narration3").Value;
                    bodyRowDataObj.Duration = Xele.Attribute("Narration4").Value;
                    
                    _bodyDataSource.Add(bodyRowDataObj);
                }
            }
            // Re-adds the blank entry row so the grid again satisfies the convention that the
            // serializers and DoBodyTransactionValidation depend on.
            _bodyDataSource.Add(new HSPDischargeSummaryBodyData());

        }

        /// <summary>
        /// Rebuilds the investigation grid from InvestigationResultData children, each with its
        /// nested ResultData and ResultData2 elements. menuItemId is stamped onto every restored
        /// result.
        /// </summary>
        public void BodyFillingValuesForInvestigationResult(XElement XEle, bool requiredClear, int menuItemId)
        {
            if (requiredClear == true)
            {
                _IRbodyDataSource.Clear();
            }
            else
            {
                // As in BodyFillingValues, this removes the trailing blank row and throws if the
                // collection is empty.
                _IRbodyDataSource.RemoveAt(_IRbodyDataSource.Count - 1);
            }


            int i = 0;
            foreach (XElement Xele in XEle.Elements())
            {
                i++;
                if (Xele.Name.ToString() == "InvestigationResultData")
                {

                    HSPInvestigationsResultBodyData bodyRowDataObj = new HSPInvestigationsResultBodyData();
                    bodyRowDataObj.TransId = Xele.Attribute("TransId").Value;
                    bodyRowDataObj.VoucherNo = Xele.Attribute("StyleNo").Value;
                    // The investigation is found in InvestigationsList by its ProductId, and the
                    // result may be null, so the group name below is set only when both the
                    // investigation and its Group exist.
                    bodyRowDataObj.InvestigationName = lh.GetCommonMstDataByGivenList(Xele.Attribute("ProductId").Value, InvestigationsList);
                    if (bodyRowDataObj.InvestigationName != null && bodyRowDataObj.InvestigationName.Group != null)
                    {
                        bodyRowDataObj.InvestigationGroupName = bodyRowDataObj.InvestigationName.Group.Name;
                    }

                    bodyRowDataObj.LineInfo = Xele.Attribute("LineInfo").Value;
                    bodyRowDataObj.InternalName = Xele.Attribute("Narration2").Value;
                    bodyRowDataObj.Result = Xele.Attribute("Narration3").Value;
                    bodyRowDataObj.Range = Xele.Attribute("Narration4").Value;
                    bodyRowDataObj.Narration1 = Xele.Attribute("Narration5").Value;
                    // RackId reverses the SelectResult mapping of the serializer and must parse as
                    // an Int32.
                    bodyRowDataObj.SelectResult = Convert.ToInt32(Xele.Attribute("RackId").Value);
                    
                    // The child elements are scanned twice: this pass collects ResultData elements
                    // into ResultDataSource, and the next pass collects ResultData2 elements into
                    // StdresultDataSource.
                    if (Xele.HasElements)
                    {
                        foreach (XElement element in Xele.Elements())
                        {
                            // A fresh row object is created per child only to provide a new
                            // ResultData instance; that inner object, not the row, is what gets
                            // added to the parent's list.
                            HSPInvestigationsResultBodyData bodyRowDataObj2 = new HSPInvestigationsResultBodyData();
                            if (element.Name.ToString() == "ResultData")
                            {
                                bodyRowDataObj2.ResultData.TestName = element.Attribute("VoucherNo").Value;
                                bodyRowDataObj2.ResultData.Unit = element.Attribute("InstrumentDetails").Value;
                                bodyRowDataObj2.ResultData.FromRange = Convert.ToDecimal(element.Attribute("Debit").Value);
                                bodyRowDataObj2.ResultData.ToRange = Convert.ToDecimal(element.Attribute("Credit").Value);
                                bodyRowDataObj2.ResultData.Range = element.Attribute("LineInfo").Value;
                                bodyRowDataObj2.ResultData.MenuItemId = menuItemId;
                                bodyRowDataObj2.ResultData.Result = element.Attribute("InstrumentNo").Value;
                                // These attributes are read with .Value, so each must be present.
                                // Cleared is converted to an integer for IsGroup.
                                if (element.Attribute("Cleared").Value != null)
                                {
                                    bodyRowDataObj2.ResultData.IsGroup = Convert.ToInt32(element.Attribute("Cleared").Value);
                                }
                                if (element.Attribute("Status").Value != null)
                                {
                                    bodyRowDataObj2.ResultData.Method = element.Attribute("Status").Value;
                                }
                                if (element.Attribute("InstrumentType").Value != null)
                                {
                                    bodyRowDataObj2.ResultData.OTHInfo = element.Attribute("InstrumentType").Value;
                                }

                                bodyRowDataObj.ResultDataSource.Add(bodyRowDataObj2.ResultData);
                                
                            }
                        }
                    }

                    if (Xele.HasElements)
                    {
                        foreach (XElement element in Xele.Elements())
                        {
                            HSPInvestigationsResultBodyData bodyRowDataObj2 = new HSPInvestigationsResultBodyData();
                            // Reverses the standard-result mapping: Relation becomes TestName,
                            // FamilyMemberName becomes StdResult and BloodGroup becomes Resultstd.
                            if (element.Name.ToString() == "ResultData2")
                            {
                                bodyRowDataObj2.StdResultData.TestName = element.Attribute("Relation").Value;
                                bodyRowDataObj2.StdResultData.StdResult = element.Attribute("FamilyMemberName").Value;
                                bodyRowDataObj2.StdResultData.Resultstd = element.Attribute("BloodGroup").Value;

                                bodyRowDataObj.StdresultDataSource.Add(bodyRowDataObj2.StdResultData);
                                
                            }
                        }
                    }

                    _IRbodyDataSource.Add(bodyRowDataObj);
                }
            }

            // Restores the trailing blank investigation row that the three investigation
            // serializers skip.
            _IRbodyDataSource.Add(new HSPInvestigationsResultBodyData());
        }

    }
}
