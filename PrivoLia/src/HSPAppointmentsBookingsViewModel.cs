/*
 * Turns the state of a hospital appointment, consultation and receipt screen into XML fragments
 * for saving, and loads such fragments back into that state. The builders read one shared header
 * record, one summary record and two grid collections (medicines and investigations). They put
 * screen values into fixed attribute slots, such as DepartmentId for the doctor, AreaId for the
 * referring doctor and LRNo for the visit time, and the fill methods read those same slots back.
 * Loading resolves each stored id through ListHelper against master lists that callers must fill
 * first. Each grid keeps a blank entry row at its end: builders skip the last row, the body
 * validator requires it to be empty, and loaders add it back.
 */
using PrivoLia.HospitalManagementModel;
using BrivaVio;
using TalleTor.Constants;
using TalleTor.Helpers;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Data;
using System.Linq;
using System.Xml.Linq;

namespace PrivoLia
{
    /// <summary>
    /// Holds one screen's working state between loading and saving. Each `xxxData` field starts out
    /// as the only element of its matching `xxxDataSource` collection, so edits through the field
    /// and through the grid row reach the same object until a fill method clears or replaces the
    /// collection's entries.
    /// </summary>
    public class HSPAppointmentsBookingsViewModel
    {
        /// <summary>
        /// The record most builders and validators read. HeaderFillingValuesforCancellationforABC
        /// writes only branch, doctor, base id and date here, and puts the per-row details into
        /// separate records in _headerDataSource.
        /// </summary>
        public HSPAppointmentsBookingsHeaderData _headerData;
        public ObservableCollection<HSPAppointmentsBookingsHeaderData> _headerDataSource;

        public HSPDischargeSummaryBodyData _bodyData;
        /// <summary>
        /// Medicines grid. Its last element is the blank entry row:
        /// GetProductsDataXElementRowWiseForMedicinesDataGrid never writes it,
        /// DoBodyTransactionValidationforOutPatients rejects it if it is filled, and
        /// BodyFillingValues appends a new one after loading.
        /// </summary>
        public ObservableCollection<HSPDischargeSummaryBodyData> _bodyDataSource;

        public HSPOutPatientsSummaryData _summaryData;
        /// <summary>
        /// Holds the summary record that supplies fees, discount, cash, card, round-off, refund and
        /// balance to the collection, ledger and pending builders.
        /// </summary>
        public ObservableCollection<HSPOutPatientsSummaryData> _summaryDataSource;

        public HSPInvestigationsBodyData _investbodyData;
        public InvestigationsSummaryData _investfooterData;
        /// <summary>
        /// Investigations grid, which follows the same trailing blank row convention as the
        /// medicines grid.
        /// </summary>
        public ObservableCollection<HSPInvestigationsBodyData> _investbodyDataSource;
        public ObservableCollection<InvestigationsSummaryData> _investfooterDataSource;
        /// <summary>
        /// Resolves stored master ids back into selectable records in every fill method.
        /// </summary>
        ListHelper lh;
        DataConnHelper dch;
        /// <summary>
        /// Zero marks a new transaction. It is set by the constructor and by the fill methods, and
        /// is written as TransId by each builder or passed on to the ledger helper.
        /// </summary>
        public long _transId = 0;
        public long mstId = 0;
        /// <summary>
        /// Set once in the constructor and stamped as MenuItemId on every fragment built here.
        /// </summary>
        private int _menuItemId;
        VoucherDataHelper vdh;
        /// <summary>
        /// Lookup sources for the fill methods. The constructor creates every list here except
        /// InvestigationsList as an empty list, so callers must fill them, and assign
        /// InvestigationsList, before loading a record.
        /// </summary>
        public List<CommonMstData> BranchList, DoctorsList, RefDoctorsList,MedicinesList,CardAccountList,CashAccountList,PatientAccountList,PatientsList,SalesAccountList, InvestigationsList;
        /// <summary>
        /// Searched by Id when FillingValuesOfHeaderAndSummary restores the round-off type. If no
        /// entry matches, the summary keeps its previous RoundoffType.
        /// </summary>
        public List<MstType> roundoffTypeList = new List<MstType>();
        /// <summary>
        /// Counter shared by the three pending builders. Each call adds one before the value is
        /// used, so the first call in a fresh instance writes PendingId 1 and a second call writes
        /// 2. Nothing in this class resets it.
        /// </summary>
        public long _pendingId = 0;
        /// <summary>
        /// The int transId is widened into the long _transId. No master list is loaded here.
        /// </summary>
        public HSPAppointmentsBookingsViewModel(int menuItemId, int transId)
        {
            _menuItemId = menuItemId;
            _transId = transId;
            _headerData = new HSPAppointmentsBookingsHeaderData();
            _headerDataSource = new ObservableCollection<HSPAppointmentsBookingsHeaderData>();
            // The same instance goes into the collection, so a grid bound to _headerDataSource
            // edits _headerData directly.
            _headerDataSource.Add(_headerData);

            _bodyData = new HSPDischargeSummaryBodyData();
            _bodyDataSource = new ObservableCollection<HSPDischargeSummaryBodyData>();
            _bodyDataSource.Add(_bodyData);

            // The summary record receives this view model as a back reference.
            _summaryData = new HSPOutPatientsSummaryData(this);
            _summaryDataSource = new ObservableCollection<HSPOutPatientsSummaryData>();
            _summaryDataSource.Add(_summaryData);

            _investbodyData = new HSPInvestigationsBodyData();
            _investbodyDataSource = new ObservableCollection<HSPInvestigationsBodyData>();
            _investbodyDataSource.Add(_investbodyData);

            _investfooterData = new InvestigationsSummaryData();
            _investfooterDataSource = new ObservableCollection<InvestigationsSummaryData>();
            _investfooterDataSource.Add(_investfooterData);

            lh = new ListHelper();
            dch = new DataConnHelper();
            vdh = new VoucherDataHelper();

            BranchList = new List<CommonMstData>();
            DoctorsList = new List<CommonMstData>();
            RefDoctorsList = new List<CommonMstData>();
            MedicinesList = new List<CommonMstData>();
            CardAccountList = new List<CommonMstData>();
            CashAccountList = new List<CommonMstData>();
            PatientAccountList = new List<CommonMstData>();
            PatientsList = new List<CommonMstData>();
            SalesAccountList = new List<CommonMstData>();
        }

        /// <summary>
        /// True only when Branch and Doctor are both set with positive ids. ReferenceDoctor is not
        /// tested here, yet GetHeaderDataXElement reads ReferenceDoctor.Id, so that field must also
        /// be set before the header is built.
        /// </summary>
        public bool DoHeaderTransactionValidationForAppointmentsBookings()
        {
            if (_headerData.Branch != null && _headerData.Date != null && _headerData.Doctor !=null)
            {
                if (_headerData.Branch.Id > 0 && _headerData.Doctor.Id > 0)
                {
                    return true;
                }
            }
            return false;
        }

        /// <summary>
        /// A cancellation needs only a branch with a positive id.
        /// </summary>
        public bool DoHeaderTransactionValidationForAppointmentBookingCancellation()
        {
            if (_headerData.Branch != null)
            {
                if (_headerData.Branch.Id > 0)
                {
                    return true;
                }
            }
            return false;
        }
        /// <summary>
        /// Builds the appointment booking header. The voucher type comes from the MstId argument
        /// rather than from BaseData. DueDate is today's date, and the token, follow-up and
        /// instructions go into Broker, Waybill and Vehicle. HeaderFillingValues reads these slots
        /// back, so any slot moved here must also be moved there. Dates are written as yyyy-MM-dd
        /// text.
        /// </summary>
        public XElement GetHeaderDataXElement(long MstId)
        {
            XElement HeaderXEle = new XElement("Header");
            
            XElement HeaderDataXEle = new XElement("HeaderData",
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
               new XAttribute("WarehouseId", 0),
               new XAttribute("AreaId", _headerData.ReferenceDoctor.Id),
               new XAttribute("BeatId", 0),
               new XAttribute("RouteId", 0),
               new XAttribute("TaxTypeId", 0),
               new XAttribute("PriceListId", 0),
               new XAttribute("AgentId", 0),
               new XAttribute("TransporterId", 0),
               new XAttribute("OrderVNoId", 0),
               new XAttribute("MRVNoId", 0),
               new XAttribute("RefBillNo", _headerData.RefBillNo),
               new XAttribute("RefBillDate", _headerData.RefBillDate.ToString("yyyy-MM-dd")),
               new XAttribute("LRNo", _headerData.VisitTime),
               new XAttribute("LRDate", _headerData.VisitDate.ToString("yyyy-MM-dd")),
               new XAttribute("Remarks", _headerData.Remarks),
               new XAttribute("CSTAccountId", 0),
               new XAttribute("TaxClassId", 0),
               new XAttribute("ServiceTaxAccountId", 0),
               new XAttribute("BEDAccountId", 0),
               new XAttribute("EdCessAccountId", 0),
               new XAttribute("SHEdCessAccountId", 0),
               new XAttribute("Broker", _headerData.TokenNo),
               new XAttribute("Waybill", _headerData.FollowUp),
               new XAttribute("Vehicle", _headerData.Instructions),
               new XAttribute("Driver", string.Empty),
               new XAttribute("CurrencyId", 0),
               new XAttribute("ExchangeRateTypeId", 0),
               new XAttribute("ExchangeRate", 0),
               new XAttribute("BinId", 0),
               new XAttribute("BRSStatus", string.Empty),
               new XAttribute("BRSClearDate", LoginUserSession._defaultDate)
               );

            HeaderXEle.Add(HeaderDataXEle);

            return HeaderXEle;
        }

        /// <summary>
        /// Out-patient consultation header. It differs from the booking header in four ways:
        /// DueDate carries NextVisitDate, AccountId and ContraAccountId carry the patient and sales
        /// accounts, VoucherTypeId comes from BaseData.Id, and BeatId carries InPatientTransId.
        /// PatientAccount, SalesAccount and BaseData must be non-null here.
        /// HeaderFillingValuesforOutPatients reads these slots back.
        /// </summary>
        public XElement GetHeaderDataXElementForOutPatients()
        {
            XElement HeaderXEle = new XElement("Header");

            XElement HeaderDataXEle = new XElement("HeaderData",
               new XAttribute("MenuItemId", _menuItemId),
               new XAttribute("TransId", _transId),
                new XAttribute("Date", _headerData.Date.ToString("yyyy-MM-dd")),
               new XAttribute("DueDate", _headerData.NextVisitDate.ToString("yyyy-MM-dd")),
               new XAttribute("BranchId", _headerData.Branch.Id),
               new XAttribute("LocationId", 0),
               new XAttribute("AccountId", _headerData.PatientAccount.Id),
               new XAttribute("ContraAccountId", _headerData.SalesAccount.Id),
               new XAttribute("VATAccountId", 0),
               new XAttribute("RoundoffAccountId", 0),
               new XAttribute("VoucherTypeId", _headerData.BaseData.Id),
               new XAttribute("ExecutiveId", 0),
               new XAttribute("DepartmentId", _headerData.Doctor.Id),
               new XAttribute("DivisionId", 0),
               new XAttribute("ProjectId", 0),
               new XAttribute("ProfitCentreId", 0),
               new XAttribute("CostCentreId", 0),
               new XAttribute("WarehouseId", 0),
               new XAttribute("AreaId", _headerData.ReferenceDoctor.Id),
               new XAttribute("BeatId", _headerData.InPatientTransId),
               new XAttribute("RouteId", 0),
               new XAttribute("TaxTypeId", 0),
               new XAttribute("PriceListId", 0),
               new XAttribute("AgentId", 0),
               new XAttribute("TransporterId", 0),
               new XAttribute("OrderVNoId", 0),
               new XAttribute("MRVNoId", 0),
               new XAttribute("RefBillNo", _headerData.RefBillNo),
               new XAttribute("RefBillDate", _headerData.RefBillDate.ToString("yyyy-MM-dd")),
               new XAttribute("LRNo", _headerData.VisitTime),
               new XAttribute("LRDate", _headerData.VisitDate.ToString("yyyy-MM-dd")),
               new XAttribute("Remarks", _headerData.Remarks),
               new XAttribute("CSTAccountId", 0),
               new XAttribute("TaxClassId", 0),
               new XAttribute("ServiceTaxAccountId", 0),
               new XAttribute("BEDAccountId", 0),
               new XAttribute("EdCessAccountId", 0),
               new XAttribute("SHEdCessAccountId", 0),
               new XAttribute("Broker", _headerData.TokenNo),
               new XAttribute("Waybill", _headerData.FollowUp),
               new XAttribute("Vehicle", _headerData.Instructions),
               new XAttribute("Driver", string.Empty),
               new XAttribute("CurrencyId", 0),
               new XAttribute("ExchangeRateTypeId", 0),
               new XAttribute("ExchangeRate", 0),
               new XAttribute("BinId", 0),
               new XAttribute("BRSStatus", string.Empty),
               new XAttribute("BRSClearDate", LoginUserSession._defaultDate)
               );

            HeaderXEle.Add(HeaderDataXEle);

            return HeaderXEle;
        }

        /// <summary>
        /// Receipt header. RouteId carries NumberOfVisits and Driver carries LastVisitedDate.
        /// MRVNoId stores CardChecked as 1 or 0 through Convert.ToInt32(bool). Broker is the text
        /// "0", so the loader's Convert.ToInt32 yields a token of 0. LRNo, Waybill and Vehicle are
        /// empty, and the loader restores them as empty strings.
        /// </summary>
        public XElement GetHeaderDataXElementForOutPatientsReceipts()
        {
            XElement HeaderXEle = new XElement("Header");

            XElement HeaderDataXEle = new XElement("HeaderData",
               new XAttribute("MenuItemId", _menuItemId),
               new XAttribute("TransId", _transId),
                new XAttribute("Date", _headerData.Date.ToString("yyyy-MM-dd")),
               new XAttribute("DueDate", DateTime.Now.ToString("yyyy-MM-dd")),
               new XAttribute("BranchId", _headerData.Branch.Id),
               new XAttribute("LocationId", 0),
               new XAttribute("AccountId", _headerData.PatientAccount.Id),
               new XAttribute("ContraAccountId", _headerData.SalesAccount.Id),
               new XAttribute("VATAccountId", 0),
               new XAttribute("RoundoffAccountId", 0),
               new XAttribute("VoucherTypeId", _headerData.BaseData.Id),
               new XAttribute("ExecutiveId", 0),
               new XAttribute("DepartmentId", _headerData.Doctor.Id),
               new XAttribute("DivisionId", 0),
               new XAttribute("ProjectId", 0),
               new XAttribute("ProfitCentreId", 0),
               new XAttribute("CostCentreId", 0),
               new XAttribute("WarehouseId", 0),
               new XAttribute("AreaId", _headerData.ReferenceDoctor.Id),
               new XAttribute("BeatId", _headerData.InPatientTransId),
               new XAttribute("RouteId", _headerData.NumberOfVisits),
               new XAttribute("TaxTypeId", 0),
               new XAttribute("PriceListId", 0),
               new XAttribute("AgentId",0 ),
               new XAttribute("TransporterId", 0),
               new XAttribute("OrderVNoId", 0),
               new XAttribute("MRVNoId", Convert.ToInt32(_headerData.CardChecked)),
               new XAttribute("RefBillNo", _headerData.RefBillNo),
               new XAttribute("RefBillDate", _headerData.RefBillDate.ToString("yyyy-MM-dd")),
               new XAttribute("LRNo", string.Empty),
               new XAttribute("LRDate", _headerData.VisitDate.ToString("yyyy-MM-dd")),
               new XAttribute("Remarks", _headerData.Remarks),
               new XAttribute("CSTAccountId", 0),
               new XAttribute("TaxClassId", 0),
               new XAttribute("ServiceTaxAccountId", 0),
               new XAttribute("BEDAccountId", 0),
               new XAttribute("EdCessAccountId", 0),
               new XAttribute("SHEdCessAccountId", 0),
               new XAttribute("Broker", "0"),
               new XAttribute("Waybill", string.Empty),
               new XAttribute("Vehicle", string.Empty),
               new XAttribute("Driver", _headerData.LastVisitedDate.ToString("yyyy-MM-dd")),
               new XAttribute("CurrencyId", 0),
               new XAttribute("ExchangeRateTypeId", 0),
               new XAttribute("ExchangeRate", 0),
               new XAttribute("BinId", 0),
               new XAttribute("BRSStatus", string.Empty),
               new XAttribute("BRSClearDate", LoginUserSession._defaultDate)
               );

            HeaderXEle.Add(HeaderDataXEle);

            return HeaderXEle;
        }

        /// <summary>
        /// Payment collection row. RoundoffAccountId stores the round-off type id, and both
        /// AfterRoundoff and BillValue carry TotalAmount. Worked example: a fee of 500 with a
        /// discount of 50 and a round-off of 0.40 gives a TotalAmount of 450.40.
        /// FillingValuesOfHeaderAndSummary then rebuilds the fee as 450.40 − 0.40 + 50 = 500.
        /// </summary>
        public XElement GetCollectionDataXElementForOutPatients()
        {
            XElement CollectionXEle = new XElement("Collection");

            XElement CollectionDataXEle = new XElement("CollectionData",
              new XAttribute("MenuItemId", _menuItemId),
               new XAttribute("TransId", _transId),
              new XAttribute("CashAccountId", _headerData.CashAccount.Id),
              new XAttribute("CardAccountId", _headerData.CardAccount.Id),
              new XAttribute("VATAccountId", 0),
              new XAttribute("RoundoffAccountId", _summaryData.RoundoffType.Id),
              new XAttribute("Cash", _summaryData.Cash),
              new XAttribute("Card", _summaryData.Card),
              new XAttribute("Roundoff", _summaryData.Roundoff),
              new XAttribute("AfterRoundoff", _summaryData.TotalAmount),
              new XAttribute("BillDiscount",_summaryData.Disc),
              new XAttribute("BillValue", _summaryData.TotalAmount),
              new XAttribute("Refund", _summaryData.Refund),
              new XAttribute("Customer",string.Empty),
              new XAttribute("MobileNo", string.Empty),
              new XAttribute("Email", string.Empty),
              new XAttribute("DOB", LoginUserSession._defaultDate),
              new XAttribute("Remarks", string.Empty),
              new XAttribute("BillNo", string.Empty),
              new XAttribute("InstrumentNo", string.Empty),
              new XAttribute("InstrumentDetails", string.Empty),
              new XAttribute("CreditVoucherAmount", 0),
              new XAttribute("LoyalityAccId", 0),
              new XAttribute("RedimValue", _summaryData.DiscRate),  // we are using discount rate instead of redem value
              new XAttribute("ExchangeAmount", 0),
              new XAttribute("CouponsAmount", 0),
              new XAttribute("CouponAccId", 0)
             );

            CollectionXEle.Add(CollectionDataXEle);

            return CollectionXEle;
        }

        /// <summary>
        /// Builds up to five ledger rows, each added only when its amount qualifies. Every row uses
        /// PatientAccount as the first account. The charge and round-off rows pair it with the
        /// sales account, the cash and refund rows with the cash account, and the card row with the
        /// card account. Example: TotalAmount 450.40, Cash 300, Card 150.40, Roundoff 0.40 and
        /// Refund 0 give four rows. An instance with every amount at zero returns an empty Ledger
        /// element.
        /// </summary>
        public XElement GetLedgerDataXElementRowWise()
        {
            XElement XEle = new XElement("Ledger");
            if (_summaryData.TotalAmount >0)
            {
                decimal AmountwithoutTax = _summaryData.ConsultantFee - _summaryData.Disc;
                VoucherDataHelper vdh1 = new VoucherDataHelper();
                // The charge row places TotalAmount in the first amount argument. The cash and
                // card rows below place their amount in the second, so charges and payments land
                // in opposite columns of the row.
                vdh1.AddLedgerDataXElement(XEle, _menuItemId, _transId, 0, _headerData.DateAsString, _headerData.Branch.Id, _headerData.PatientAccount.Id, _headerData.SalesAccount.Id, _summaryData.TotalAmount, 0, string.Empty, 0, _summaryData.TotalAmount, 0);
            }
            if (_summaryData.Cash > 0)
            {
                VoucherDataHelper vdh1 = new VoucherDataHelper();
                vdh1.AddLedgerDataXElement(XEle, _menuItemId, _transId, 0, _headerData.DateAsString, _headerData.Branch.Id, _headerData.PatientAccount.Id, _headerData.CashAccount.Id, 0, _summaryData.Cash, string.Empty, 0, 0, _summaryData.Cash);
            }
            if (_summaryData.Card > 0)
            {
                VoucherDataHelper vdh1 = new VoucherDataHelper();
                vdh1.AddLedgerDataXElement(XEle, _menuItemId, _transId, 0, _headerData.DateAsString, _headerData.Branch.Id, _headerData.PatientAccount.Id, _headerData.CardAccount.Id, 0, _summaryData.Card, string.Empty, 0, 0, _summaryData.Card);
            }
            // Uses != 0 rather than > 0, so a negative round-off is posted as well. It goes in the
            // same argument positions as the charge row.
            if (_summaryData.Roundoff != 0)
            {
                VoucherDataHelper vdh1 = new VoucherDataHelper();
                // This row formats Date itself as yyyy-MM-dd, while the other rows pass
                // DateAsString.
                vdh1.AddLedgerDataXElement(XEle, _menuItemId, _transId, 0,
                    _headerData.Date.ToString("yyyy-MM-dd"), _headerData.Branch.Id, _headerData.PatientAccount.Id, _headerData.SalesAccount.Id,
                    _summaryData.Roundoff, 0, string.Empty, 0, _summaryData.Roundoff, 0);
            }
            // A positive refund is posted against the cash account in the same argument positions
            // as the charge row.
            if (_summaryData.Refund > 0)
            {
                VoucherDataHelper vdh1 = new VoucherDataHelper();
                vdh1.AddLedgerDataXElement(XEle, _menuItemId, _transId, 0, _headerData.DateAsString, _headerData.Branch.Id, _headerData.PatientAccount.Id, _headerData.CashAccount.Id, _summaryData.Refund, 0, string.Empty, 0, _summaryData.Refund, 0);
            }
            return XEle;
        }

        /// <summary>
        /// Writes one ProductsData element per medicines row except the last. The count test runs
        /// before the increment, so with three rows (two filled and one blank) n becomes 1 and 2,
        /// and the third row fails 2 &lt; 2 and is skipped. A last row that is not blank is dropped
        /// without notice, which is why the body validator rejects that case.
        /// </summary>
        public XElement GetProductsDataXElementRowWiseForMedicinesDataGrid()
        {
            XElement XEle = new XElement("Products");

            int n = 0;
            foreach (var x in _bodyDataSource)
            {
                if (n < _bodyDataSource.Count - 1)
                {
                    n = n + 1;
                    // The saved row number is also written back to the grid row, so the screen's
                    // numbering matches what was stored.
                    x.RNo = n;
                    // Route, Frequency, Food and Duration go into Narration1 to Narration4, and
                    // BodyFillingValues reads them back from those slots. Narration5 is the
                    // constant "1" here and "2" in the investigations builder.
                    XElement ProductsDataXEle = new XElement("ProductsData",
                        new XAttribute("MenuItemId", _menuItemId),
                        new XAttribute("TransId", _transId),
                        new XAttribute("RNo", n),
                        new XAttribute("PendingId", 0),
                        new XAttribute("ProductId", x.Medicines.Id),
                        new XAttribute("ContraAccountId", 0),
                        new XAttribute("UnitId", 0),
                        new XAttribute("Qty", x.Qty),
                        new XAttribute("CF", 0),
                        new XAttribute("FreeUnitId", 0),
                        new XAttribute("FreeQty", 0),
                        new XAttribute("FreeCF", 0),
                        new XAttribute("MRP", 0),
                        new XAttribute("MRPAmount", 0),
                        new XAttribute("Rate", 0),
                        new XAttribute("Gross", 0),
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
                        new XAttribute("LineInfo", x.LineInfo),
                        new XAttribute("SizeId", 0),
                        new XAttribute("DueDate", DateTime.Now.ToString("yyyy-MM-dd")),
                        new XAttribute("ColorId", 0),
                        new XAttribute("Narration1", x.Route),
                        new XAttribute("Narration2", x.Frequency),
                        new XAttribute("Narration3", x.Food),
                        new XAttribute("Narration4", x.Duration),
                        new XAttribute("Narration5", "1"),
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
                        new XAttribute("MarginRate", 0),
                        new XAttribute("SDiscRate", 0),
                        new XAttribute("RackId", 0),
                        new XAttribute("StyleNo", string.Empty),
                        new XAttribute("UPLUG", 0)
                        );

                    XEle.Add(ProductsDataXEle);
                }
            }

            return XEle;

        }

        /// <summary>
        /// Same skip-last-row walk as the medicines builder, but over the investigations grid. It
        /// carries pricing as well: Amount goes to Rate, along with Gross, DiscRate, Disc and Net.
        /// The row's PendingId and BillDiscAfterNet go to PendingId and AddlDuty.
        /// BodyFillingValuesForInvestigations reads back everything except AddlDuty.
        /// </summary>
        public XElement GetProductsDataXElementRowWiseForInvestigations()
        {
            XElement XEle = new XElement("Investigations");

            int n = 0;
            foreach (var x in _investbodyDataSource)
            {
                if (n < _investbodyDataSource.Count - 1)
                {
                    n = n + 1;
                    x.RNo = n;
                    // Each row needs a non-null Investigations record, because its Id is read
                    // without a check.
                    XElement ProductsDataXEle = new XElement("InvestigationsData",
                        new XAttribute("MenuItemId", _menuItemId),
                        new XAttribute("TransId", _transId),
                        new XAttribute("RNo", n),
                        new XAttribute("PendingId", x.PendingId),
                        new XAttribute("ProductId", x.Investigations.Id),
                        new XAttribute("ContraAccountId", 0),
                        new XAttribute("UnitId", 0),
                        new XAttribute("Qty", x.Qty),
                        new XAttribute("CF", 0),
                        new XAttribute("FreeUnitId", 0),
                        new XAttribute("FreeQty", 0),
                        new XAttribute("FreeCF", 0),
                        new XAttribute("MRP", 0),
                        new XAttribute("MRPAmount", 0),
                        new XAttribute("Rate", x.Amount),
                        new XAttribute("Gross", x.Gross),
                        new XAttribute("DiscRate", x.DiscRate),
                        new XAttribute("Disc", x.Disc),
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
                        new XAttribute("Net", x.Net),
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
                        new XAttribute("LineInfo", x.Narration),
                        new XAttribute("SizeId", 0),
                        new XAttribute("DueDate", DateTime.Now.ToString("yyyy-MM-dd")),
                        new XAttribute("ColorId", 0),
                        new XAttribute("Narration1", x.Narration1),
                        new XAttribute("Narration2", x.Narration2),
                        new XAttribute("Narration3", string.Empty),
                        new XAttribute("Narration4", string.Empty),
                        new XAttribute("Narration5", "2"),
                        new XAttribute("Date1", DateTime.Now.ToString("yyyy-MM-dd")),
                        new XAttribute("Date2", DateTime.Now.ToString("yyyy-MM-dd")),
                        new XAttribute("Date3", DateTime.Now.ToString("yyyy-MM-dd")),
                        new XAttribute("CustomsDutyRate", 0),
                        new XAttribute("CustomsDuty", 0),
                        new XAttribute("AddlDutyRate", 0),
                        new XAttribute("AddlDuty", x.BillDiscAfterNet),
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

                    XEle.Add(ProductsDataXEle);
                }
            }

            return XEle;

        }
        /// <summary>
        /// Cancellation header. It mixes two sources: date, branch, accounts and doctor come from
        /// _headerData, while the voucher type, the original patient transaction id in BeatId and
        /// the text fields come from the given record. RefDoctor goes in Driver and Patient goes in
        /// BRSStatus, and HeaderFillingValuesforCancellationforABC reads both back from those
        /// slots.
        /// </summary>
        public XElement GetHeaderDataXElementForABDataCancellation(HSPAppointmentsBookingsHeaderData data)
        {
            XElement HeaderXEle = new XElement("Header");

            XElement HeaderDataXEle = new XElement("HeaderData",
               new XAttribute("MenuItemId", _menuItemId),
               new XAttribute("TransId", _transId),
                new XAttribute("Date", _headerData.Date.ToString("yyyy-MM-dd")),
               new XAttribute("DueDate", DateTime.Now.ToString("yyyy-MM-dd")),
               new XAttribute("BranchId", _headerData.Branch.Id),
               new XAttribute("LocationId", 0),
               new XAttribute("AccountId", _headerData.PatientAccount.Id),
               new XAttribute("ContraAccountId", _headerData.SalesAccount.Id),
               new XAttribute("VATAccountId", 0),
               new XAttribute("RoundoffAccountId", 0),
               new XAttribute("VoucherTypeId", data.BaseData.Id),
               new XAttribute("ExecutiveId", 0),
               new XAttribute("DepartmentId", _headerData.Doctor.Id),
               new XAttribute("DivisionId", 0),
               new XAttribute("ProjectId", 0),
               new XAttribute("ProfitCentreId", 0),
               new XAttribute("CostCentreId", 0),
               new XAttribute("WarehouseId", 0),
               new XAttribute("AreaId", 0),
               new XAttribute("BeatId", data.AbsPatientTransId),
               new XAttribute("RouteId", 0),
               new XAttribute("TaxTypeId", 0),
               new XAttribute("PriceListId", 0),
               new XAttribute("AgentId",0),
               new XAttribute("TransporterId", 0),
               new XAttribute("OrderVNoId", 0),
               new XAttribute("MRVNoId", 0),
               new XAttribute("RefBillNo", data.RefBillNo),
               new XAttribute("RefBillDate", data.RefBillDate.ToString("yyyy-MM-dd")),
               new XAttribute("LRNo", data.VisitTime),
               new XAttribute("LRDate", data.VisitDate.ToString("yyyy-MM-dd")),
               new XAttribute("Remarks", data.Remarks),
               new XAttribute("CSTAccountId", 0),
               new XAttribute("TaxClassId", 0),
               new XAttribute("ServiceTaxAccountId", 0),
               new XAttribute("BEDAccountId", 0),
               new XAttribute("EdCessAccountId", 0),
               new XAttribute("SHEdCessAccountId", 0),
               new XAttribute("Broker", data.TokenNo),
               new XAttribute("Waybill", data.FollowUp),
               new XAttribute("Vehicle", data.Instructions),
               new XAttribute("Driver", data.RefDoctor),
               new XAttribute("CurrencyId", 0),
               new XAttribute("ExchangeRateTypeId", 0),
               new XAttribute("ExchangeRate", 0),
               new XAttribute("BinId", 0),
               new XAttribute("BRSStatus", data.Patient),
               new XAttribute("BRSClearDate", LoginUserSession._defaultDate)
               );

            HeaderXEle.Add(HeaderDataXEle);

            return HeaderXEle;
        }
        /// <summary>
        /// Emits a pending entry for an unpaid balance. The counter advances before the balance
        /// test, so a call with Balance 0 returns an empty Pending element but still uses up one
        /// PendingId. The base id is the MstId argument.
        /// </summary>
        public XElement GetPendingConsultanceFeeDataXElement(int PendingTypeId, long MstId)
        {
            XElement PendingXEle = new XElement("Pending");
            _pendingId = _pendingId + 1;
            if (_summaryData.Balance > 0)
            {
                XElement PendingDataXEle = new XElement("PendingData",
                    new XAttribute("MenuItemId", _menuItemId),
                    new XAttribute("TransId", _transId),
                    new XAttribute("PendingId", _pendingId),
                    new XAttribute("RNo", 1),
                    new XAttribute("PendingTypeId", PendingTypeId),
                    new XAttribute("PendingBranchId", _headerData.Branch.Id),
                    new XAttribute("PendingBaseId", MstId),
                    new XAttribute("PendingItemId", 0),
                    new XAttribute("PendingValue", _summaryData.Balance),
                    new XAttribute("PendingToBranchId", 0)
                    );

                PendingXEle.Add(PendingDataXEle);
            }
            return PendingXEle;
        }
        

        /// <summary>
        /// Records one outstanding booking. Qty is forced to 1 on the shared header before use, so
        /// PendingValue is 1 and _headerData.Qty stays 1 after the call.
        /// </summary>
        public XElement GenerateApptsBkgPendingsDataXElement(int PendingTypeId)
        {
            XElement PendingXEle = new XElement("Pending");

            _pendingId = _pendingId + 1;
            _headerData.Qty = 1;
            XElement PendingDataXEle = new XElement("PendingData",
                new XAttribute("MenuItemId", _menuItemId),
                new XAttribute("TransId", _transId),
                new XAttribute("PendingId", _pendingId),
                new XAttribute("RNo", 1),
                new XAttribute("PendingTypeId", PendingTypeId),
                new XAttribute("PendingBranchId", _headerData.Branch.Id),
                new XAttribute("PendingBaseId", _headerData.BaseData.Id),
                new XAttribute("PendingItemId", 0),
                new XAttribute("PendingValue", _headerData.Qty),
                new XAttribute("PendingToBranchId", 0)
                );

            PendingXEle.Add(PendingDataXEle);

            return PendingXEle;
        }

        /// <summary>
        /// Records the consultant fee as the pending value. No amount check is made, so a zero fee
        /// still produces an entry.
        /// </summary>
        public XElement GenerateConsultationPendingsDataXElement(int PendingTypeId)
        {
            XElement PendingXEle = new XElement("Pending");

            _pendingId = _pendingId + 1;

            XElement PendingDataXEle = new XElement("PendingData",
                new XAttribute("MenuItemId", _menuItemId),
                new XAttribute("TransId", _transId),
                new XAttribute("PendingId", _pendingId),
                new XAttribute("RNo", 1),
                new XAttribute("PendingTypeId", PendingTypeId),
                new XAttribute("PendingBranchId", _headerData.Branch.Id),
                new XAttribute("PendingBaseId", _headerData.BaseData.Id),
                new XAttribute("PendingItemId", 0),
                new XAttribute("PendingValue", _summaryData.ConsultantFee),
                new XAttribute("PendingToBranchId", 0)
                );

            PendingXEle.Add(PendingDataXEle);

            return PendingXEle;
        }
        /// <summary>
        /// Loads a booking header. Every child element is processed in turn, so if there are
        /// several, the last one wins. Outside edit mode, TransId and Date are replaced with 0 and
        /// the current time, so the loaded values are saved as a new transaction. Each id attribute
        /// is resolved through the master lookup and then passed with its list.
        /// </summary>
        public void HeaderFillingValues(XElement headerXEle, bool editMode)
        {
            
            foreach (var x in headerXEle.Elements())
            {
                if (editMode)
                {
                    _transId = Convert.ToInt64(x.Attribute("TransId").Value);
                    _headerData.Date = Convert.ToDateTime(x.Attribute("Date").Value);
                }
                else
                {
                    _transId = 0;
                    _headerData.Date = DateTime.Now;
                }
                var Branch = lh.GetMasterDataFromDataBaseUsingMstId(x.Attribute("BranchId").Value);
                _headerData.Branch = lh.ValidateWithGivenIdAndList(Branch, BranchList);

                var Doctor = lh.GetMasterDataFromDataBaseUsingMstId(x.Attribute("DepartmentId").Value);
                _headerData.Doctor = lh.ValidateWithGivenIdAndList(Doctor, DoctorsList);

                var Ref = lh.GetMasterDataFromDataBaseUsingMstId(x.Attribute("AreaId").Value);
                _headerData.ReferenceDoctor = lh.ValidateWithGivenIdAndList(Ref, RefDoctorsList);

                _headerData.RefBillNo = x.Attribute("RefBillNo").Value;
                _headerData.RefBillDate = Convert.ToDateTime(x.Attribute("RefBillDate").Value);
                _headerData.Remarks = x.Attribute("Remarks").Value;
                _headerData.VisitTime = x.Attribute("LRNo").Value;
                _headerData.VisitDate = Convert.ToDateTime(x.Attribute("LRDate").Value);
                // Broker must hold integer text: Convert.ToInt32 throws FormatException on an
                // empty or non-numeric value.
                _headerData.TokenNo = Convert.ToInt32(x.Attribute("Broker").Value);
                _headerData.FollowUp = x.Attribute("Waybill").Value;
                _headerData.Instructions = x.Attribute("Vehicle").Value;
                // Assigns the Id in place, so BaseData must already be non-null.
                _headerData.BaseData.Id = Convert.ToInt64(x.Attribute("VoucherTypeId").Value);
            }
        }

        /// <summary>
        /// Loads an out-patient or receipt header. DueDate, AppVNo and Driver are optional here.
        /// Driver is also skipped when it is empty, because the consultation builder writes an
        /// empty Driver and only the receipt builder writes a date there.
        /// </summary>
        public void HeaderFillingValuesforOutPatients(XElement headerXEle, bool editMode)
        {

            foreach (var x in headerXEle.Elements())
            {
                if (editMode)
                {
                    _transId = Convert.ToInt64(x.Attribute("TransId").Value);
                    _headerData.Date = Convert.ToDateTime(x.Attribute("Date").Value);
                }
                else
                {
                    _transId = 0;
                    _headerData.Date = DateTime.Now;
                }
                if (x.Attribute("DueDate")!=null)
                {
                    _headerData.NextVisitDate = Convert.ToDateTime(x.Attribute("DueDate").Value);
                }
                var Branch = lh.GetMasterDataFromDataBaseUsingMstId(x.Attribute("BranchId").Value);
                _headerData.Branch = lh.ValidateWithGivenIdAndList(Branch, BranchList);

                var Doctor = lh.GetMasterDataFromDataBaseUsingMstId(x.Attribute("DepartmentId").Value);
                _headerData.Doctor = lh.ValidateWithGivenIdAndList(Doctor, DoctorsList);

                var Sales = lh.GetMasterDataFromDataBaseUsingMstId(x.Attribute("ContraAccountId").Value);
                _headerData.SalesAccount = lh.ValidateWithGivenIdAndList(Sales, SalesAccountList);

                var Patient = lh.GetMasterDataFromDataBaseUsingMstId(x.Attribute("AccountId").Value);
                _headerData.PatientAccount = lh.ValidateWithGivenIdAndList(Patient, PatientAccountList);

                var Ref = lh.GetMasterDataFromDataBaseUsingMstId(x.Attribute("AreaId").Value);
                _headerData.ReferenceDoctor = lh.ValidateWithGivenIdAndList(Ref, RefDoctorsList);

                _headerData.RefBillNo = x.Attribute("RefBillNo").Value;
                // MRVNoId is parsed as an integer and then converted, so "1" gives true and "0"
                // gives false. The consultation builder writes 0 here, so CardChecked loads as
                // false.
                _headerData.CardChecked = Convert.ToBoolean(Convert.ToInt32(x.Attribute("MRVNoId").Value));
                _headerData.RefBillDate = Convert.ToDateTime(x.Attribute("RefBillDate").Value);
                // The consultation builder writes 0 to RouteId, so NumberOfVisits loads as 0 for
                // those records. The receipt builder stores the real count.
                _headerData.NumberOfVisits = Convert.ToInt32(x.Attribute("RouteId").Value);
                _headerData.Remarks = x.Attribute("Remarks").Value;
                _headerData.VisitTime = x.Attribute("LRNo").Value;
                _headerData.VisitDate = Convert.ToDateTime(x.Attribute("LRDate").Value);
                _headerData.TokenNo = Convert.ToInt32(x.Attribute("Broker").Value);
                _headerData.FollowUp = x.Attribute("Waybill").Value;
                _headerData.Instructions = x.Attribute("Vehicle").Value;
                _headerData.BaseData.Id = Convert.ToInt64(x.Attribute("VoucherTypeId").Value);
                if (x.Attribute("AppVNo") != null)
                    _headerData.AppVNo = x.Attribute("AppVNo").Value;
                if (x.Attribute("Driver") != null && !string.IsNullOrEmpty(x.Attribute("Driver").Value))
                {
                    _headerData.LastVisitedDate = Convert.ToDateTime(x.Attribute("Driver").Value);
                }
            }
        }
        /// <summary>
        /// Restores the cash and card accounts and all summary amounts from a Collection element,
        /// in the slots GetCollectionDataXElementForOutPatients uses. Every attribute read here
        /// except RoundoffAccountId must be present, or .Value throws on the null returned by
        /// Attribute.
        /// </summary>
        public void FillingValuesOfHeaderAndSummary(XElement XEle, XElement acceptedRejectedXele, bool requiredClear)
        {
            foreach (var cashDataXEle in XEle.Elements())
            {
                var CashAccount = lh.GetMasterDataFromDataBaseUsingMstId(cashDataXEle.Attribute("CashAccountId").Value);
                _headerData.CashAccount = lh.ValidateWithGivenIdAndList(CashAccount, CashAccountList);

                var CardAccount = lh.GetMasterDataFromDataBaseUsingMstId(cashDataXEle.Attribute("CardAccountId").Value);
                _headerData.CardAccount = lh.ValidateWithGivenIdAndList(CardAccount, CardAccountList);

                // BillValue holds the net total, so the fee is the total less the round-off plus
                // the discount.
                _summaryData.ConsultantFee = Convert.ToDecimal(cashDataXEle.Attribute("BillValue").Value) - Convert.ToDecimal(cashDataXEle.Attribute("Roundoff").Value) + Convert.ToDecimal(cashDataXEle.Attribute("BillDiscount").Value);

                _summaryData.DiscRate = Convert.ToDecimal(cashDataXEle.Attribute("RedimValue").Value); // we are using discount rate instead of redem value
                _summaryData.Disc = Convert.ToDecimal(cashDataXEle.Attribute("BillDiscount").Value);
                _summaryData.Cash = Convert.ToDecimal(cashDataXEle.Attribute("Cash").Value);
                _summaryData.Card = Convert.ToDecimal(cashDataXEle.Attribute("Card").Value);
                if (cashDataXEle.Attribute("RoundoffAccountId") != null)
                {
                    // Matches the stored id against roundoffTypeList and keeps the first hit.
                    var rndFound = roundoffTypeList.Where(x => x.Id.Equals(Convert.ToInt64(cashDataXEle.Attribute("RoundoffAccountId").Value))).ToList();
                    if (rndFound != null && rndFound.Count > 0)
                    {
                        _summaryData.RoundoffType = rndFound[0];
                    }
                }
                _summaryData.Roundoff = Convert.ToDecimal(cashDataXEle.Attribute("Roundoff").Value);
                // TotalAmount comes from AfterRoundoff; the fee above already took BillValue,
                // which the builder fills with the same value.
                _summaryData.TotalAmount = Convert.ToDecimal(cashDataXEle.Attribute("AfterRoundoff").Value);
                _summaryData.Refund = Convert.ToDecimal(cashDataXEle.Attribute("Refund").Value);
            }
        }

     


        /// <summary>
        /// Loads medicine rows. With requiredClear the grid is emptied first. Otherwise only the
        /// trailing blank row is removed and the loaded rows are appended after the existing ones,
        /// so the grid must then hold at least one row, or RemoveAt(-1) throws. Only ProductsData
        /// children are read, and a fresh blank row is appended at the end.
        /// </summary>
        public void BodyFillingValues(XElement XEle, XElement acceptedRejectedXele,bool requiredClear)
        {
            if (requiredClear)
            {
                _bodyDataSource.Clear();
            }
            else
            {
                _bodyDataSource.RemoveAt(_bodyDataSource.Count - 1);
            }
            int n = 0;
            foreach (var jouXElementX in XEle.Elements())
            {
                n = n + 1;
                if (jouXElementX.Name.ToString() == "ProductsData")
                {
                    HSPDischargeSummaryBodyData billProductsObj = new HSPDischargeSummaryBodyData();

                    var product = lh.GetMasterDataFromDataBaseUsingMstId(jouXElementX.Attribute("ProductId").Value);
                    billProductsObj.Medicines = lh.ValidateWithGivenIdAndList(product, MedicinesList);
                    billProductsObj.Qty = Convert.ToDecimal(jouXElementX.Attribute("Qty").Value);
                    billProductsObj.Route = jouXElementX.Attribute("Narration1").Value;
                    billProductsObj.Frequency = jouXElementX.Attribute("Narration2").Value;
                    billProductsObj.LineInfo = jouXElementX.Attribute("LineInfo").Value;
                    billProductsObj.Food = jouXElementX.Attribute("Narration3").Value;
                    billProductsObj.Duration = jouXElementX.Attribute("Narration4").Value;


                    _bodyDataSource.Add(billProductsObj);
                }
            }
            _bodyDataSource.Add(new HSPDischargeSummaryBodyData());
        }
        /// <summary>
        /// Same load pattern as BodyFillingValues, for InvestigationsData children. Code and
        /// Description are copied from the matched investigation record, so that record must be
        /// non-null. PendingId, when present, fills both PendingId and AgainstRNo.
        /// </summary>
        public void BodyFillingValuesForInvestigations(XElement XEle, XElement acceptedRejectedXele, bool requiredClear)
        {
            if (requiredClear)
            {
                _investbodyDataSource.Clear();
            }
            else
            {
                _investbodyDataSource.RemoveAt(_investbodyDataSource.Count - 1);
            }
            int n = 0;
            foreach (var jouXElementX in XEle.Elements())
            {
                n = n + 1;
                if (jouXElementX.Name.ToString() == "InvestigationsData")
                {
                    HSPInvestigationsBodyData billProductsObj = new HSPInvestigationsBodyData();

                    var product = lh.GetMasterDataFromDataBaseUsingMstId(jouXElementX.Attribute("ProductId").Value);
                    billProductsObj.Investigations = lh.ValidateWithGivenIdAndList(product, InvestigationsList);
                    billProductsObj.Code = billProductsObj.Investigations.Code;
                    billProductsObj.Description = billProductsObj.Investigations.Description;
                    billProductsObj.Narration = jouXElementX.Attribute("LineInfo").Value;
                    if (jouXElementX.Attribute("PendingId") != null)
                    {
                        billProductsObj.PendingId = Convert.ToInt64(jouXElementX.Attribute("PendingId").Value);
                        billProductsObj.AgainstRNo = Convert.ToInt64(jouXElementX.Attribute("PendingId").Value);
                    }
                    billProductsObj.Narration1 = jouXElementX.Attribute("Narration1").Value;
                    billProductsObj.Narration2 = jouXElementX.Attribute("Narration2").Value;
                    billProductsObj.Qty = Convert.ToDecimal(jouXElementX.Attribute("Qty").Value);
                    billProductsObj.Amount = Convert.ToDecimal(jouXElementX.Attribute("Rate").Value);
                    billProductsObj.Gross = Convert.ToDecimal(jouXElementX.Attribute("Gross").Value);
                    billProductsObj.DiscRate = Convert.ToDecimal(jouXElementX.Attribute("DiscRate").Value);
                    billProductsObj.Disc = Convert.ToDecimal(jouXElementX.Attribute("Disc").Value);
                    billProductsObj.Net = Convert.ToDecimal(jouXElementX.Attribute("Net").Value);
                    _investbodyDataSource.Add(billProductsObj);
                }
            }
            _investbodyDataSource.Add(new HSPInvestigationsBodyData());
        }

        /// <summary>
        /// Loads a list of cancellable bookings. The collection is cleared, so _headerData is no
        /// longer one of its rows. Each HeaderData child becomes a new record holding the
        /// per-booking fields. Branch, doctor, voucher type, TransId and Date are written into
        /// _headerData, so after the loop these hold the last element's values.
        /// </summary>
        public void HeaderFillingValuesforCancellationforABC(XElement headerXEle, bool editMode)
        {
            _headerDataSource.Clear();
            int n = 0;

            foreach (var x in headerXEle.Elements())
            {
                n = n + 1;
                if (x.Name.ToString() == "HeaderData")
                {
                    HSPAppointmentsBookingsHeaderData hg = new HSPAppointmentsBookingsHeaderData();
                    var Branch = lh.GetMasterDataFromDataBaseUsingMstId(x.Attribute("BranchId").Value);
                    _headerData.Branch = lh.ValidateWithGivenIdAndList(Branch, BranchList);

                    var Doctor = lh.GetMasterDataFromDataBaseUsingMstId(x.Attribute("DepartmentId").Value);
                    _headerData.Doctor = lh.ValidateWithGivenIdAndList(Doctor, DoctorsList);
                    
                    hg.RefDoctor = x.Attribute("Driver").Value;
                    hg.RefBillNo = x.Attribute("RefBillNo").Value;
                    hg.RefBillDate = Convert.ToDateTime(x.Attribute("RefBillDate").Value);
                    hg.Remarks = x.Attribute("Remarks").Value;
                    hg.VisitTime = x.Attribute("LRNo").Value;
                    hg.VisitDate = Convert.ToDateTime(x.Attribute("LRDate").Value);
                    hg.TokenNo = Convert.ToInt32(x.Attribute("Broker").Value);
                    hg.FollowUp = x.Attribute("Waybill").Value;
                    hg.Instructions = x.Attribute("Vehicle").Value;
                    _headerData.BaseData.Id = Convert.ToInt64(x.Attribute("VoucherTypeId").Value);
                    hg.Patient=x.Attribute("BRSStatus").Value;
                    hg.AbsPatientTransId= Convert.ToInt64(x.Attribute("BeatId").Value);
                    // Each HeaderData element must carry ABVoucherNo. Attribute returns null when
                    // it is absent, and .Value then throws.
                    hg.AppointmentVoucherNo = x.Attribute("ABVoucherNo").Value;
                    _transId = Convert.ToInt64(x.Attribute("TransId").Value);
                    _headerData.Date = Convert.ToDateTime(x.Attribute("Date").Value);
                    _headerDataSource.Add(hg);
                
                }
            }
            // A blank record is appended to keep the trailing entry row convention.
            _headerDataSource.Add(new HSPAppointmentsBookingsHeaderData());
        }
        /// <summary>
        /// True when Branch has a positive id and Doctor is set with a positive id. Branch is
        /// dereferenced without a null test, so it must be non-null before this is called.
        /// </summary>
        public bool DoHeaderTransactionValidationforOutPatients()
        {
            bool flg = false;
            
            if (!string.IsNullOrEmpty(_headerData.Date.ToString("yyyy-MM-dd")) && _headerData.Branch.Id > 0 && _headerData.Doctor != null && _headerData.Doctor.Id > 0)
            {
                flg = true;
            }
            return flg;
        }
        /// <summary>
        /// Besides the branch, this needs patient, cash and card accounts with positive ids. A card
        /// account is required even when the card amount is zero.
        /// </summary>
        public bool DoHeaderTransactionValidationforOutPatientsReceipts()
        {
            bool flg = false;

            if (!string.IsNullOrEmpty(_headerData.Date.ToString("yyyy-MM-dd")) && _headerData.Branch.Id > 0 && _headerData.PatientAccount != null && _headerData.PatientAccount.Id > 0 && _headerData.CashAccount != null && _headerData.CashAccount.Id > 0 && _headerData.CardAccount != null && _headerData.CardAccount.Id > 0 && _headerData.CashAccount != null && _headerData.CashAccount.Id > 0)
            {
                flg = true;
            }
            return flg;
        }

        /// <summary>
        /// Walks the medicines grid. Every row before the last must have a medicine with a positive
        /// id and a positive quantity, and the first row that fails returns false. The last row
        /// counts only when there are at least two rows, and then it must have neither a medicine
        /// id nor a quantity. Examples: [filled, blank] gives true; a lone blank row gives false
        /// because the last-row branch is skipped and flg stays false; [filled, partly filled]
        /// gives false; an empty grid gives false.
        /// </summary>
        public bool DoBodyTransactionValidationforOutPatients()
        {

            bool flg = false;
            int n = 0;
            if (_bodyDataSource.Count > 0)
            {
                foreach (var x in _bodyDataSource)
                {
                    n = n + 1;
                    if (n < _bodyDataSource.Count)
                    {
                        if (x.Medicines != null && x.Medicines.Id > 0 && x.Qty > 0)
                        {
                            flg = true;
                        }
                        else
                        {
                            return false;
                        }
                    }
                    else
                    {
                        if (_bodyDataSource.Count > 1 && n == _bodyDataSource.Count)
                        {
                            if ((x.Medicines != null && x.Medicines.Id > 0) || x.Qty > 0)
                            {
                                return false;
                            }
                            flg = true;
                        }
                    }
                }
            }
            return flg;
        }
      
        /// <summary>
        /// Settles the pending entry named by _headerData.PendingId with the consultant fee as the
        /// set-off value.
        /// </summary>
        public XElement GetPendingSetoffDataXElement()
        {
            XElement pendingsetoffsXEle = new XElement("PendingSetoff");

            XElement pendingsetoffDataXEle = new XElement("PendingSetoffData",
               new XAttribute("PendingId", _headerData.PendingId),
               new XAttribute("MenuItemId", _menuItemId),
               new XAttribute("TransId", _transId),
               new XAttribute("RNo", 0),
               new XAttribute("PendingSetoffValue", _summaryData.ConsultantFee));

            pendingsetoffsXEle.Add(pendingsetoffDataXEle);

            return pendingsetoffsXEle;
        }
        /// <summary>
        /// Forces Qty to 1 before use, so an appointment booking is settled one unit at a time and
        /// the shared header keeps Qty 1 afterwards.
        /// </summary>
        public XElement GetPendingSetoffDataXElementForApptBookg()
        {
            XElement pendingsetoffsXEle = new XElement("PendingSetoff");
            _headerData.Qty = 1;
            XElement pendingsetoffDataXEle = new XElement("PendingSetoffData",
                new XAttribute("PendingId", _headerData.PendingId),
                new XAttribute("MenuItemId", _menuItemId),
                new XAttribute("TransId", _transId),
                new XAttribute("RNo", 0),
                new XAttribute("PendingSetoffValue", _headerData.Qty));

            pendingsetoffsXEle.Add(pendingsetoffDataXEle);

            return pendingsetoffsXEle;
        }
        /// <summary>
        /// Same one-unit set-off as GetPendingSetoffDataXElementForApptBookg, under the same
        /// PendingId and TransId.
        /// </summary>
        public XElement GetPendingSetoffDataXElementForConsultation()
        {
            XElement pendingsetoffsXEle = new XElement("PendingSetoff");
            _headerData.Qty =1;
            XElement pendingsetoffDataXEle = new XElement("PendingSetoffData",
                new XAttribute("PendingId", _headerData.PendingId),
                new XAttribute("MenuItemId", _menuItemId),
                new XAttribute("TransId", _transId),
                new XAttribute("RNo", 0),
                new XAttribute("PendingSetoffValue", _headerData.Qty));

            pendingsetoffsXEle.Add(pendingsetoffDataXEle);

            return pendingsetoffsXEle;
        }
        /// <summary>
        /// Unlike the two methods above, this leaves Qty untouched and settles whatever the header
        /// holds. That is 1 if a previous call here forced it, or else any value assigned
        /// elsewhere.
        /// </summary>
        public XElement GetPendingSetoffDataXElementForDoctorConsultation()
        {
            XElement pendingsetoffsXEle = new XElement("PendingSetoff");

            XElement pendingsetoffDataXEle = new XElement("PendingSetoffData",
                new XAttribute("PendingId", _headerData.PendingId),
                new XAttribute("MenuItemId", _menuItemId),
                new XAttribute("TransId", _transId),
                new XAttribute("RNo", 0),
                new XAttribute("PendingSetoffValue", _headerData.Qty));

            pendingsetoffsXEle.Add(pendingsetoffDataXEle);

            return pendingsetoffsXEle;
        }
    }
}
