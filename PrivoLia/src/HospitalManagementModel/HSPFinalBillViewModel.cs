using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Globalization;
using System.Linq;
using System.Reflection;
using System.Xml.Linq;

namespace PrivoLia.HospitalManagementModel
{
    /// <summary>
    /// The final bill of an in-patient: its header, the room charge, investigation, medicine,
    /// other service, operation, doctor's prescription and visit and patient receipt rows, and
    /// the summary that their totals reach. Each row group's footer update puts the group's total
    /// (after the additional discounts, FinalNet) on its footer and the summary and works the bill
    /// out again.
    /// </summary>
    public class HSPFinalBillViewModel
    {
        public HospitalManagementHelper hmh = new HospitalManagementHelper();

        public HSPFinalBillHeaderData _headerData;
        public HSPFinalBillSummaryData _summaryData;

        public List<CommonMstData> BranchList = new List<CommonMstData>();
        public List<CommonMstData> SalesAccountList = new List<CommonMstData>();
        public List<CommonMstData> PatientAccountList = new List<CommonMstData>();
        public List<CommonMstData> CashAccountList = new List<CommonMstData>();
        public List<CommonMstData> CardAccountList = new List<CommonMstData>();
        public List<CommonMstData> InsuranceList = new List<CommonMstData>();

        public ObservableCollection<HSPFinalBillRoomChargesData> _roomChargesBodyDatasource = new ObservableCollection<HSPFinalBillRoomChargesData>();
        public ObservableCollection<HSPFinalBillRoomChargesData> _finalAmountOfRoomChargesDataSource = new ObservableCollection<HSPFinalBillRoomChargesData>();
        public ObservableCollection<HSPFinalBillInvestigationsBodyData> _InvestigationsbodyDataSource = new ObservableCollection<HSPFinalBillInvestigationsBodyData>();
        public ObservableCollection<HSPFinalBillMedicinesBodyData> _medicinesbodyDataSource = new ObservableCollection<HSPFinalBillMedicinesBodyData>();
        public ObservableCollection<HSPFinalBillOtherServicesBodyData> _servicesbodyDataSource = new ObservableCollection<HSPFinalBillOtherServicesBodyData>();
        public ObservableCollection<HSPFinalBillOtherServicesBodyData> _operationsbodyDataSource = new ObservableCollection<HSPFinalBillOtherServicesBodyData>();
        public ObservableCollection<HSPFinalBillOtherServicesBodyData> _doctorsPrescriptionbodyDataSource = new ObservableCollection<HSPFinalBillOtherServicesBodyData>();
        public ObservableCollection<HSPFinalBillOtherServicesBodyData> _doctorsVisitbodyDataSource = new ObservableCollection<HSPFinalBillOtherServicesBodyData>();
        public ObservableCollection<HSPPatientReceiptsBodyData> _patientReceiptsbodyDataSource = new ObservableCollection<HSPPatientReceiptsBodyData>();

        // The additional discount typed for a row group (Apply spreads it over the rows) and the
        // group's footer.
        public HSPFinalBillRoomChargesData _roomChargebodyData;
        public HSPFinalBillRoomChargesData _roomchargesfooterData;
        public HSPFinalBillInvestigationsBodyData _InvestigationsbodyData = new HSPFinalBillInvestigationsBodyData();
        public HSPFinalBillInvestigationsBodyData _InvestigationsfooterData = new HSPFinalBillInvestigationsBodyData();
        public HSPFinalBillOtherServicesBodyData _servicesbodyData = new HSPFinalBillOtherServicesBodyData();
        public HSPFinalBillOtherServicesBodyData _servicesfooterData = new HSPFinalBillOtherServicesBodyData();
        public HSPFinalBillOtherServicesBodyData _operationsbodyData = new HSPFinalBillOtherServicesBodyData();
        public HSPFinalBillOtherServicesBodyData _operationsfooterData = new HSPFinalBillOtherServicesBodyData();

        private bool _updatingFooter;

        public HSPFinalBillViewModel()
        {
            _headerData = new HSPFinalBillHeaderData(this);
            _summaryData = new HSPFinalBillSummaryData(this);
            _roomChargebodyData = new HSPFinalBillRoomChargesData(this);
            _roomchargesfooterData = new HSPFinalBillRoomChargesData(this);
        }

        public void UpdateRoomChargesFooterData()
        {
            // The footer row is a room charge row too: setting its Net comes back here.
            if (_updatingFooter)
                return;
            _updatingFooter = true;
            _roomchargesfooterData.Net = _roomChargesBodyDatasource.Sum(x => x.Net);
            _roomchargesfooterData.AddlDisc = _roomChargesBodyDatasource.Sum(x => x.AddlDisc);
            _roomchargesfooterData.FinalNet = _roomChargesBodyDatasource.Sum(x => x.FinalNet);
            _updatingFooter = false;
            _summaryData.RoomCharges = _roomchargesfooterData.FinalNet;
            UpdateSummary();
        }

        public void UpdateInvestigationsFooterData()
        {
            _InvestigationsfooterData.Net = _InvestigationsbodyDataSource.Sum(x => x.Net);
            _InvestigationsfooterData.FinalNet = _InvestigationsbodyDataSource.Sum(x => x.FinalNet);
            _summaryData.Investigations = _InvestigationsfooterData.FinalNet;
            UpdateSummary();
        }

        public void UpdateMedicinesFooterData()
        {
            _summaryData.Medicines = _medicinesbodyDataSource.Sum(x => x.FinalNet);
            UpdateSummary();
        }

        public void UpdateOtherServicesFooterData()
        {
            _servicesfooterData.Net = _servicesbodyDataSource.Sum(x => x.Net);
            _servicesfooterData.FinalNet = _servicesbodyDataSource.Sum(x => x.FinalNet);
            _summaryData.OtherServices = _servicesfooterData.FinalNet;
            UpdateSummary();
        }

        public void UpdateOperationsReceiptsFooterData()
        {
            _operationsfooterData.Net = _operationsbodyDataSource.Sum(x => x.Net);
            _operationsfooterData.FinalNet = _operationsbodyDataSource.Sum(x => x.FinalNet);
            _summaryData.Operations = _operationsfooterData.FinalNet;
            UpdateSummary();
        }

        public void UpdatePatientReceiptsFooterData()
        {
            _summaryData.PatientReceipts = _patientReceiptsbodyDataSource.Sum(x => x.Amount);
            UpdateSummary();
        }

        /// <summary>
        /// The final bill amount is the admission and visit fees, room charges, investigations,
        /// medicines (less returns), other services and operations; the patient's receipts are what
        /// is paid. The summary works out net, bill value and payment from them.
        /// </summary>
        public void UpdateSummary()
        {
            _summaryData.PatientReceipts = _patientReceiptsbodyDataSource.Sum(x => x.Amount);
            _summaryData.PaidAmount = _summaryData.PatientReceipts;
            _summaryData.FinalBillAmount = _summaryData.AdmissionFee + _summaryData.VisitFee + _summaryData.RoomCharges
                + _summaryData.Investigations + _summaryData.Medicines - _summaryData.MedicinesReturn
                + _summaryData.OtherServices + _summaryData.Operations;
        }

        /// <summary>
        /// The bill's voucher: the header in the generic columns the operation booking writes
        /// (patient account in AccountId, sales account in ContraAccountId, the in-patient
        /// transaction in BeatId, insurance and its account in AgentId and TransporterId) and the
        /// summary as its collection; HeaderFillingValues reads the same names back.
        /// </summary>
        public XElement GetXElementForSave(int menuItemId, long transId, string voucherSeries, int voucherNo)
        {
            XElement header = new XElement("Header", new XElement("HeaderData",
                new XAttribute("MenuItemId", menuItemId),
                new XAttribute("TransId", transId),
                new XAttribute("VS", voucherSeries),
                new XAttribute("VN", voucherNo),
                new XAttribute("ManualVoucher", _headerData.ManualVoucher),
                new XAttribute("Date", _headerData.Date.ToString("yyyy-MM-dd")),
                new XAttribute("BranchId", MstId(_headerData.Branch)),
                new XAttribute("AccountId", MstId(_headerData.PatientAccount)),
                new XAttribute("ContraAccountId", MstId(_headerData.SalesAccount)),
                new XAttribute("PartyId", MstId(_headerData.BaseData)),
                new XAttribute("BeatId", _headerData.InPatientTransId),
                new XAttribute("PriceListId", MstId(_headerData.PriceList)),
                new XAttribute("AgentId", MstId(_headerData.Insurance)),
                new XAttribute("TransporterId", MstId(_headerData.InsuranceAccount)),
                new XAttribute("CashAccountId", MstId(_headerData.CashAccount)),
                new XAttribute("CardAccountId", MstId(_headerData.CardAccount)),
                new XAttribute("RefBillNo", _headerData.RefBillNo ?? string.Empty),
                new XAttribute("RefBillDate", _headerData.RefBillDate.ToString("yyyy-MM-dd")),
                new XAttribute("LRNo", _headerData.LRNo ?? string.Empty),
                new XAttribute("LRDate", _headerData.LRDate.ToString("yyyy-MM-dd")),
                new XAttribute("Remarks", _headerData.Remarks ?? string.Empty)));
            XElement collection = new XElement("Collection", new XElement("CollectionData",
                new XAttribute("MenuItemId", menuItemId),
                new XAttribute("TransId", transId),
                new XAttribute("AdmissionFee", _summaryData.AdmissionFee),
                new XAttribute("RoomCharges", _summaryData.RoomCharges),
                new XAttribute("Investigations", _summaryData.Investigations),
                new XAttribute("Operations", _summaryData.Operations),
                new XAttribute("Medicines", _summaryData.Medicines),
                new XAttribute("MedicinesReturn", _summaryData.MedicinesReturn),
                new XAttribute("OtherServices", _summaryData.OtherServices),
                new XAttribute("FinalBillAmount", _summaryData.FinalBillAmount),
                new XAttribute("PaidAmount", _summaryData.PaidAmount),
                new XAttribute("BillDisc", _summaryData.BillDisc),
                new XAttribute("Roundoff", _summaryData.Roundoff),
                new XAttribute("BillValue", _summaryData.BillValue),
                new XAttribute("Cash", _summaryData.Cash),
                new XAttribute("Card", _summaryData.Card),
                new XAttribute("Balance", _summaryData.Balance)));
            return new XElement("Trans", header, collection);
        }

        private static long MstId(CommonMstData data)
        {
            return data == null ? 0 : data.Id;
        }

        /// <summary>
        /// A saved bill back on the screen: the header and collection under the names the save
        /// writes.
        /// </summary>
        public void HeaderFillingValues(XElement dataXEle)
        {
            XElement h = dataXEle.DescendantsAndSelf("HeaderData").FirstOrDefault();
            if (h != null)
            {
                _headerData.VoucherSeries = (string)h.Attribute("VS") ?? string.Empty;
                _headerData.VoucherNo = (int?)h.Attribute("VN") ?? 0;
                _headerData.Date = (DateTime?)h.Attribute("Date") ?? _headerData.Date;
                _headerData.Branch = Mst(BranchList, (long?)h.Attribute("BranchId"));
                _headerData.PatientAccount = Mst(PatientAccountList, (long?)h.Attribute("AccountId"));
                _headerData.SalesAccount = Mst(SalesAccountList, (long?)h.Attribute("ContraAccountId"));
                _headerData.Insurance = Mst(InsuranceList, (long?)h.Attribute("AgentId"));
                _headerData.CashAccount = Mst(CashAccountList, (long?)h.Attribute("CashAccountId"));
                _headerData.CardAccount = Mst(CardAccountList, (long?)h.Attribute("CardAccountId"));
                _headerData.RefBillNo = (string)h.Attribute("RefBillNo") ?? string.Empty;
                _headerData.LRNo = (string)h.Attribute("LRNo") ?? string.Empty;
                _headerData.Remarks = (string)h.Attribute("Remarks") ?? string.Empty;
            }
            XElement c = dataXEle.DescendantsAndSelf("CollectionData").FirstOrDefault();
            if (c != null)
            {
                _summaryData.AdmissionFee = (decimal?)c.Attribute("AdmissionFee") ?? 0;
                _summaryData.RoomCharges = (decimal?)c.Attribute("RoomCharges") ?? 0;
                _summaryData.Investigations = (decimal?)c.Attribute("Investigations") ?? 0;
                _summaryData.Operations = (decimal?)c.Attribute("Operations") ?? 0;
                _summaryData.Medicines = (decimal?)c.Attribute("Medicines") ?? 0;
                _summaryData.MedicinesReturn = (decimal?)c.Attribute("MedicinesReturn") ?? 0;
                _summaryData.OtherServices = (decimal?)c.Attribute("OtherServices") ?? 0;
                _summaryData.BillDisc = (decimal?)c.Attribute("BillDisc") ?? 0;
                _summaryData.Roundoff = (decimal?)c.Attribute("Roundoff") ?? 0;
                UpdateSummary();
                _summaryData.Cash = (decimal?)c.Attribute("Cash") ?? 0;
                _summaryData.Card = (decimal?)c.Attribute("Card") ?? 0;
            }
        }

        private static CommonMstData Mst(List<CommonMstData> list, long? id)
        {
            return list.FirstOrDefault(x => x.Id == (id ?? 0)) ?? new CommonMstData() { Id = id ?? 0 };
        }

        public bool DoHeaderTransactionValidationForFinalBill()
        {
            return !string.IsNullOrEmpty(_headerData.DateAsString) && _headerData.Branch != null && _headerData.Branch.Id > 0
                && _headerData.SalesAccount != null && _headerData.SalesAccount.Id > 0;
        }

        /// <summary>
        /// A bill needs at least one charge.
        /// </summary>
        public bool DoBodyTransactionValidationForFinalBill()
        {
            return _summaryData.FinalBillAmount > 0;
        }

        public void BodyFillingValuesDoctorsPrescriptionData(XElement pendingXEle, TalleTor.LandevelEnums.PendingType pendingType)
        {
            FillRows(pendingXEle, _doctorsPrescriptionbodyDataSource, () => new HSPFinalBillOtherServicesBodyData(this) { PendingTypeId = (int)pendingType });
        }

        public void BodyFillingValuesDoctorsVisitData(XElement visitXEle)
        {
            FillRows(visitXEle, _doctorsVisitbodyDataSource, () => new HSPFinalBillOtherServicesBodyData(this));
        }

        /// <summary>
        /// One row per element that has attributes, each property taken from the attribute of its
        /// name (a master from its Id, or its name); missing or empty attributes leave the default.
        /// </summary>
        public void FillRows<T>(XElement dataXEle, ICollection<T> rows, Func<T> newRow)
        {
            foreach (XElement xEle in dataXEle.DescendantsAndSelf().Where(x => x.HasAttributes))
            {
                T data = newRow();
                foreach (PropertyInfo prop in typeof(T).GetProperties().Where(x => x.CanWrite && x.GetIndexParameters().Length == 0))
                {
                    string value = xEle.Attribute(prop.Name) == null ? null : xEle.Attribute(prop.Name).Value;
                    if (string.IsNullOrEmpty(value))
                        continue;
                    try
                    {
                        if (prop.PropertyType == typeof(CommonMstData))
                        {
                            long id;
                            prop.SetValue(data, long.TryParse(value, out id) ? new CommonMstData() { Id = id } : new CommonMstData() { Name = value }, null);
                        }
                        else if (prop.PropertyType == typeof(bool))
                            prop.SetValue(data, value == "1" || value.Equals("true", StringComparison.OrdinalIgnoreCase), null);
                        else if (prop.PropertyType == typeof(string) || prop.PropertyType.IsPrimitive || prop.PropertyType == typeof(decimal) || prop.PropertyType == typeof(DateTime))
                            prop.SetValue(data, Convert.ChangeType(value, prop.PropertyType, CultureInfo.InvariantCulture), null);
                    }
                    catch (FormatException) { }
                }
                rows.Add(data);
            }
        }
    }
}
