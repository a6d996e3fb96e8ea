using System.Collections.ObjectModel;
using System.Linq;

namespace PrivoLia.HospitalManagementModel
{
    /// <summary>
    /// The final bill of an in-patient: its header, the room charge, investigation, medicine,
    /// other service (operations among them) and patient receipt rows, and the summary that their
    /// totals reach. Each row group's footer update puts the group's total (after the additional
    /// discounts, FinalNet) on the summary and works the bill out again.
    /// </summary>
    public class HSPFinalBillViewModel
    {
        public HospitalManagementHelper hmh = new HospitalManagementHelper();

        public HSPFinalBillHeaderData _headerData;
        public HSPFinalBillSummaryData _summaryData;

        public ObservableCollection<HSPFinalBillRoomChargesData> _roomChargesBodyDatasource = new ObservableCollection<HSPFinalBillRoomChargesData>();
        public ObservableCollection<HSPFinalBillRoomChargesData> _finalAmountOfRoomChargesDataSource = new ObservableCollection<HSPFinalBillRoomChargesData>();
        public ObservableCollection<HSPFinalBillInvestigationsBodyData> _investigationsBodyDataSource = new ObservableCollection<HSPFinalBillInvestigationsBodyData>();
        public ObservableCollection<HSPFinalBillMedicinesBodyData> _medicinesBodyDataSource = new ObservableCollection<HSPFinalBillMedicinesBodyData>();
        public ObservableCollection<HSPFinalBillOtherServicesBodyData> _otherServicesBodyDataSource = new ObservableCollection<HSPFinalBillOtherServicesBodyData>();
        public ObservableCollection<HSPPatientReceiptsBodyData> _patientReceiptsBodyDataSource = new ObservableCollection<HSPPatientReceiptsBodyData>();

        public HSPFinalBillViewModel()
        {
            _headerData = new HSPFinalBillHeaderData(this);
            _summaryData = new HSPFinalBillSummaryData(this);
        }

        public void UpdateRoomChargesFooterData()
        {
            _summaryData.RoomCharges = _roomChargesBodyDatasource.Sum(x => x.FinalNet);
            UpdateSummary();
        }

        public void UpdateInvestigationsFooterData()
        {
            _summaryData.Investigations = _investigationsBodyDataSource.Sum(x => x.FinalNet);
            UpdateSummary();
        }

        public void UpdateMedicinesFooterData()
        {
            _summaryData.Medicines = _medicinesBodyDataSource.Sum(x => x.FinalNet);
            UpdateSummary();
        }

        /// <summary>
        /// Other service rows without an operation.
        /// </summary>
        public void UpdateOtherServicesFooterData()
        {
            _summaryData.OtherServices = _otherServicesBodyDataSource.Where(x => x.Operations == null || x.Operations.Id <= 0).Sum(x => x.FinalNet);
            UpdateSummary();
        }

        /// <summary>
        /// Other service rows of an operation.
        /// </summary>
        public void UpdateOperationsReceiptsFooterData()
        {
            _summaryData.Operations = _otherServicesBodyDataSource.Where(x => x.Operations != null && x.Operations.Id > 0).Sum(x => x.FinalNet);
            UpdateSummary();
        }

        /// <summary>
        /// The final bill amount is the admission and visit fees, room charges, investigations,
        /// medicines (less returns), other services and operations; the patient's receipts are what
        /// is paid. The summary works out net, bill value and payment from them.
        /// </summary>
        public void UpdateSummary()
        {
            _summaryData.PatientReceipts = _patientReceiptsBodyDataSource.Sum(x => x.Amount);
            _summaryData.PaidAmount = _summaryData.PatientReceipts;
            _summaryData.FinalBillAmount = _summaryData.AdmissionFee + _summaryData.VisitFee + _summaryData.RoomCharges
                + _summaryData.Investigations + _summaryData.Medicines - _summaryData.MedicinesReturn
                + _summaryData.OtherServices + _summaryData.Operations;
        }
    }
}
