/*
 * Holds the state of a hospital booking screen and converts it to and from the XML trees used to
 * save and load a voucher. The constructor builds one header object, a body grid, a doctors grid
 * and one summary object; the header and body rows receive this view model, and the filling
 * methods resolve stored ids against the lists held here. Writers map screen values into fixed
 * voucher attribute names, such as the doctor into DepartmentId and a time into LRNo, and the
 * loaders read the same names back, so a writer and its loader must change together. Grids carry a
 * trailing blank entry row that most row writers stop before and most loaders append, and each
 * method that emits PendingData advances the shared _pendingId counter.
 */
using System;
using System.Linq;

namespace PrivoLia
{
    public class HSPOperationsBookingsViewModel
    {
        TalleTor.Helpers.DataConnHelper dch;
        /// <summary>
        /// List helper behind every master lookup. The constructor loads OperationsList and
        /// ReferAndDoctorList through it. Each loader resolves a stored id with
        /// GetMasterDataFromDataBaseUsingMstId, then passes that record and the matching list to
        /// ValidateWithGivenIdAndList, and the result becomes the selection.
        /// </summary>
        TalleTor.Helpers.ListHelper lh;
        /// <summary>
        /// Barcode helper that only SetRateAndMRPByChangeOfProductOrUnit uses in this class.
        /// </summary>
        public TalleTor.Helpers.BarcodesValidationHelper bvh;
        public PrivoLia.CommonMstData BaseData;

        /// <summary>
        /// Single header object that every header writer reads and that the header loaders
        /// overwrite field by field, so a load changes what the next save writes. The header
        /// writers read its Branch and Doctor without null checks, and most of them also read its
        /// ReferenceDoctor and accounts the same way, so these must be set before saving.
        /// </summary>
        public HSPOperationsBookingsHeaderData _headerData;
        /// <summary>
        /// Only HeaderFillingValuesforCancellationforDVC fills this. It holds one detached header
        /// per loaded HeaderData element plus a blank one at the end; none of the writers read it.
        /// </summary>
        public System.Collections.ObjectModel.ObservableCollection<HSPOperationsBookingsHeaderData> _headerDataSource;

        /// <summary>
        /// The first body row, which the constructor creates and adds to the grid.
        /// GetLedgerDataXElementRowWise takes each ledger line's narration from this object.
        /// ClearingBodyDataSource and the loaders replace the grid's rows but never reassign this
        /// field, so after a reset it points to a row no longer in the grid.
        /// </summary>
        public HSPOperationsBookingsBodyData _operationsbodyData;
        /// <summary>
        /// Summary object shared with _operationsfooterDataSource. UpdateFooterData writes its
        /// column totals. Cash, Card, Roundoff and Balance are loaded by
        /// FillingValuesOfHeaderAndSummary, and the ledger and collection writers read them
        /// together with BillValue and Refund.
        /// </summary>
        public HSPOperationsBookingsSummaryData _operationsfooterData;

        /// <summary>
        /// First doctors-grid row, added to _doctorDataSource by the constructor. Like
        /// _operationsbodyData, it keeps pointing at that first object after the grid is cleared.
        /// </summary>
        public HospitalManagementModel.DoctorsSpecializationMstData _doctorData;

        /// <summary>
        /// Body grid whose last entry is the blank row for new input. The row writers and body
        /// validators therefore compare against Count - 1, and the loaders remove or re-add that
        /// row.
        /// </summary>
        public System.Collections.ObjectModel.ObservableCollection<HSPOperationsBookingsBodyData> _operationsbodyDataSource;
        /// <summary>
        /// Holds only _operationsfooterData, so edits made through this one-row collection and
        /// UpdateFooterData act on the same object.
        /// </summary>
        public System.Collections.ObjectModel.ObservableCollection<HSPOperationsBookingsSummaryData> _operationsfooterDataSource;

        /// <summary>
        /// Doctors grid, also kept with a trailing blank row. GetProductsDataXElementRowWise writes
        /// every entry except the last, and BodyFillingOfDoctors appends a new blank entry after
        /// loading.
        /// </summary>
        public System.Collections.ObjectModel.ObservableCollection<HospitalManagementModel.DoctorsSpecializationMstData> _doctorDataSource;
        public System.Collections.Generic.List<PrivoLia.MstType> GroupList { get; set; }
        /// <summary>
        /// Selection lists that the loaders check stored ids against. The constructor loads
        /// OperationsList and ReferAndDoctorList from the database and creates the others empty, so
        /// lookups use whatever has been put into them since.
        /// </summary>
        public System.Collections.Generic.List<PrivoLia.CommonMstData> BranchList;
        public System.Collections.Generic.List<PrivoLia.CommonMstData> PriceListList;
        public System.Collections.Generic.List<PrivoLia.CommonMstData> CardAccountList;
        public System.Collections.Generic.List<PrivoLia.CommonMstData> CashAccountList;
        public System.Collections.Generic.List<PrivoLia.CommonMstData> SalesAccountList;
        public System.Collections.Generic.List<PrivoLia.CommonMstData> PatientAccountList;
        public System.Collections.Generic.List<PrivoLia.CommonMstData> OperationsList;
        public System.Collections.Generic.List<PrivoLia.CommonMstData> DoctorsList;
        public System.Collections.Generic.List<PrivoLia.CommonMstData> RefDoctorsList;
        public System.Collections.Generic.List<PrivoLia.CommonMstData> MedicinesList;
        public System.Collections.Generic.List<PrivoLia.CommonMstData> InsuranceList;
        public System.Collections.Generic.List<PrivoLia.CommonMstData> ReferAndDoctorList;
        public System.Collections.Generic.List<PrivoLia.CommonMstData> InsuranceAccountList;

        /// <summary>
        /// Running pending id. GetPendingBalanceDataXElement, GetPendingVisitFeeDataXElement and
        /// PendingsDataXElement each add one before writing a PendingData element and never reset
        /// it, so ids keep rising across calls on the same instance. Starting from 0, two balance
        /// rows get ids 1 and 2, and a following visit-fee call gets 3.
        /// </summary>
        public long _pendingId = 0;
        /// <summary>
        /// Written as TransId into every element. The header loaders set it from the stored TransId
        /// in edit mode and to 0 otherwise; the cancellation loader always takes the stored value.
        /// </summary>
        public long _transId = 0;
        /// <summary>
        /// Set once from the constructor argument and written as MenuItemId into every element the
        /// writers build.
        /// </summary>
        public int _menuItemId = 0;

        public System.Collections.Generic.List<PrivoLia.MstType> roundoffTypeList = new System.Collections.Generic.List<PrivoLia.MstType>();

        /// <summary>
        /// Creates the helpers, loads OperationsList for the Services master type, and loads
        /// ReferAndDoctorList through GetTop50MastersFromDataBase for the doctors group with the
        /// Debit master type. It then builds the header, the first body row, the summary and the
        /// first doctor row, and seeds each collection with one of them. lh and every list are
        /// assigned before the header and body row are built with this instance passed in.
        /// </summary>
        public HSPOperationsBookingsViewModel(int menuitemId)
        {
            _menuItemId = menuitemId;
            dch = new TalleTor.Helpers.DataConnHelper();
            lh = new TalleTor.Helpers.ListHelper();
            bvh = new TalleTor.Helpers.BarcodesValidationHelper();
            BaseData = new PrivoLia.CommonMstData();

            GroupList = new System.Collections.Generic.List<PrivoLia.MstType>();
            BranchList = new System.Collections.Generic.List<PrivoLia.CommonMstData>();
            PriceListList = new System.Collections.Generic.List<PrivoLia.CommonMstData>();
            CardAccountList = new System.Collections.Generic.List<PrivoLia.CommonMstData>();
            CashAccountList = new System.Collections.Generic.List<PrivoLia.CommonMstData>();
            SalesAccountList = new System.Collections.Generic.List<PrivoLia.CommonMstData>();
            PatientAccountList = new System.Collections.Generic.List<PrivoLia.CommonMstData>();
            MedicinesList = new System.Collections.Generic.List<PrivoLia.CommonMstData>();
            InsuranceList = new System.Collections.Generic.List<PrivoLia.CommonMstData>();
            InsuranceAccountList = new System.Collections.Generic.List<PrivoLia.CommonMstData>();
            ReferAndDoctorList = new System.Collections.Generic.List<PrivoLia.CommonMstData>();
            OperationsList = lh.GetCommonMstDataList((int)TalleTor.LandevelEnums.MstTypeId.Services);
            ReferAndDoctorList = lh.GetTop50MastersFromDataBase(new PrivoLia.MstTypeGroup().DoctorsGroup, TalleTor.LandevelEnums.MasterType.Debit);
            DoctorsList = new System.Collections.Generic.List<PrivoLia.CommonMstData>();
            RefDoctorsList = new System.Collections.Generic.List<PrivoLia.CommonMstData>();

            _headerData = new HSPOperationsBookingsHeaderData(this);
            _headerDataSource = new System.Collections.ObjectModel.ObservableCollection<HSPOperationsBookingsHeaderData>();

            _operationsbodyData = new HSPOperationsBookingsBodyData(this);
            _operationsfooterData = new HSPOperationsBookingsSummaryData();
            _operationsbodyDataSource = new System.Collections.ObjectModel.ObservableCollection<HSPOperationsBookingsBodyData>();

            _doctorDataSource = new System.Collections.ObjectModel.ObservableCollection<HospitalManagementModel.DoctorsSpecializationMstData>();
            _doctorData = new HospitalManagementModel.DoctorsSpecializationMstData();

            _operationsfooterDataSource = new System.Collections.ObjectModel.ObservableCollection<HSPOperationsBookingsSummaryData>();
            // Each grid starts with exactly one row, which the writers treat as the blank entry
            // row. A new view model therefore writes no Products, Doctors or pending-balance rows
            // until more rows are added.
            _operationsbodyDataSource.Add(_operationsbodyData);

            _doctorDataSource.Add(_doctorData);

            _operationsfooterDataSource.Add(_operationsfooterData);
        }

        /// <summary>
        /// Recomputes five column totals over every body row, including the trailing blank row, and
        /// stores them on the shared summary object. BillValue, Cash, Card, Roundoff, Refund and
        /// Balance are not touched. Example: rows with Amount 100 and 250 plus a blank row with
        /// Amount 0 give a summary Amount of 350.
        /// </summary>
        public void UpdateFooterData()
        {
            _operationsfooterData.Amount = _operationsbodyDataSource.Sum(x => x.Amount);
            _operationsfooterData.Gross = _operationsbodyDataSource.Sum(x => x.Gross);
            _operationsfooterData.Disc = _operationsbodyDataSource.Sum(x => x.Disc);
            _operationsfooterData.GrossMinusDisc = _operationsbodyDataSource.Sum(x => x.GrossMinusDisc);
            _operationsfooterData.Net = _operationsbodyDataSource.Sum(x => x.Net);
        }

        /// <summary>
        /// Resets both grids to a single fresh blank row and then recomputes the totals from that
        /// row. The new rows are new objects, so _operationsbodyData and _doctorData still refer to
        /// the rows the constructor made. Because one row remains, a later BodyFillingValues call
        /// with requiredClear false still has a last row to remove.
        /// </summary>
        public void ClearingBodyDataSource()
        {
            _operationsbodyDataSource.Clear();
            _operationsbodyDataSource.Add(new HSPOperationsBookingsBodyData(this));
            _doctorDataSource.Clear();
            _doctorDataSource.Add(new HospitalManagementModel.DoctorsSpecializationMstData());
            UpdateFooterData();
        }

        /// <summary>
        /// Returns true at once when barcode-wise rates are switched off in the login options.
        /// Otherwise it reads the base unit data for the given service id and returns the opposite
        /// of bvh.ValidationForAllBarcodeTypes for its IsSerialNoProduct flag: false when that
        /// check returns true, and true when it returns false.
        /// </summary>
        public bool SetRateAndMRPByChangeOfProductOrUnit(long ServiceId)
        {
            if (!TalleTor.Constants.LoginUserOptions.EnableBarcodeWiseRates) { return true; }
            PrivoLia.MstBaseUnitData baseUnitdata = new PrivoLia.MasterPropertiesHelper().GetMstBaseUnitDataByGivenId(ServiceId);

            if (bvh.ValidationForAllBarcodeTypes(baseUnitdata.IsSerialNoProduct))
            {
                return false;
            }
            return true;
        }

        /// <summary>
        /// Builds a Header element holding one HeaderData element for an operation booking. Screen
        /// values go into general voucher fields: DepartmentId holds the doctor, AreaId the
        /// reference doctor, BeatId the InPatientTransId, AgentId the insurance, TransporterId the
        /// insurance account, LRNo the operation time and LRDate the operation date.
        /// HeaderFillingValues reads these names back, except BeatId, so any field moved here must
        /// move there too. DueDate is always today's date.
        /// </summary>
        public System.Xml.Linq.XElement GetHeaderDataXElement()
        {
            System.Xml.Linq.XElement hXEle = new System.Xml.Linq.XElement("Header");

            // Branch, PatientAccount, SalesAccount, Doctor, ReferenceDoctor, PriceList, Insurance
            // and InsuranceAccount must all be non-null here, because their Id is read directly.
            // Dates are written as yyyy-MM-dd text, and BRSClearDate takes the session default
            // date.
            System.Xml.Linq.XElement hXEle2 = new System.Xml.Linq.XElement("HeaderData",
            new System.Xml.Linq.XAttribute("MenuItemId", _menuItemId),
            new System.Xml.Linq.XAttribute("TransId", _transId),
            new System.Xml.Linq.XAttribute("Date", _headerData.Date.ToString("yyyy-MM-dd")),
            new System.Xml.Linq.XAttribute("DueDate", DateTime.Now.ToString("yyyy-MM-dd")),
            new System.Xml.Linq.XAttribute("BranchId", _headerData.Branch.Id),
            new System.Xml.Linq.XAttribute("LocationId", 0),
            new System.Xml.Linq.XAttribute("AccountId", _headerData.PatientAccount.Id),
            new System.Xml.Linq.XAttribute("ContraAccountId", _headerData.SalesAccount.Id),
            new System.Xml.Linq.XAttribute("VATAccountId", 0),
            new System.Xml.Linq.XAttribute("RoundoffAccountId", 0),
            new System.Xml.Linq.XAttribute("VoucherTypeId", _headerData.BaseData.Id),
            new System.Xml.Linq.XAttribute("ExecutiveId", 0),
            new System.Xml.Linq.XAttribute("DepartmentId", _headerData.Doctor.Id),
            new System.Xml.Linq.XAttribute("DivisionId", 0),
            new System.Xml.Linq.XAttribute("ProjectId", 0),
            new System.Xml.Linq.XAttribute("ProfitCentreId", 0),
            new System.Xml.Linq.XAttribute("CostCentreId", 0),
            new System.Xml.Linq.XAttribute("WarehouseId", 0),
            new System.Xml.Linq.XAttribute("AreaId", _headerData.ReferenceDoctor.Id),
            new System.Xml.Linq.XAttribute("BeatId", _headerData.InPatientTransId),
            new System.Xml.Linq.XAttribute("RouteId", 0),
            new System.Xml.Linq.XAttribute("TaxTypeId", 0),
            new System.Xml.Linq.XAttribute("PriceListId", _headerData.PriceList.Id),
            new System.Xml.Linq.XAttribute("AgentId", _headerData.Insurance.Id),
            new System.Xml.Linq.XAttribute("TransporterId", _headerData.InsuranceAccount.Id),
            new System.Xml.Linq.XAttribute("OrderVNoId", 0),
            new System.Xml.Linq.XAttribute("MRVNoId", 0),
            new System.Xml.Linq.XAttribute("RefBillNo", _headerData.RefBillNo),
            new System.Xml.Linq.XAttribute("RefBillDate", _headerData.RefBillDate.ToString("yyyy-MM-dd")),
            new System.Xml.Linq.XAttribute("LRNo", _headerData.OperationTime),
            new System.Xml.Linq.XAttribute("LRDate", _headerData.OperationDateAsyyyyMMdd),
            new System.Xml.Linq.XAttribute("Remarks", _headerData.Remarks),
            new System.Xml.Linq.XAttribute("CSTAccountId", 0),
            new System.Xml.Linq.XAttribute("TaxClassId", 0),
            new System.Xml.Linq.XAttribute("ServiceTaxAccountId", 0),
            new System.Xml.Linq.XAttribute("BEDAccountId", 0),
            new System.Xml.Linq.XAttribute("EdCessAccountId", 0),
            new System.Xml.Linq.XAttribute("SHEdCessAccountId", 0),
            new System.Xml.Linq.XAttribute("Broker", String.Empty),
            new System.Xml.Linq.XAttribute("Waybill", String.Empty),
            new System.Xml.Linq.XAttribute("Vehicle", String.Empty),
            new System.Xml.Linq.XAttribute("Driver", String.Empty),
            new System.Xml.Linq.XAttribute("CurrencyId", 0),
            new System.Xml.Linq.XAttribute("ExchangeRateTypeId", 0),
            new System.Xml.Linq.XAttribute("ExchangeRate", 0),
            new System.Xml.Linq.XAttribute("BinId", 0),
            new System.Xml.Linq.XAttribute("BRSStatus", String.Empty),
            new System.Xml.Linq.XAttribute("BRSClearDate", TalleTor.Constants.LoginUserSession._defaultDate)
            );

            hXEle.Add(hXEle2);

            return hXEle;
        }

        /// <summary>
        /// Header overload that takes the voucher type id from the caller and writes 0 for
        /// AccountId, ContraAccountId, PriceListId, AgentId, TransporterId and BeatId. It carries
        /// visit fields instead: MRVNoId holds the header PendingId, LRNo and LRDate the visit time
        /// and date, Waybill the follow-up and Vehicle the instructions.
        /// HeaderFillingValuesForDoctorVisits reads these attributes back and takes MRVNoId only
        /// when it is present.
        /// </summary>
        public System.Xml.Linq.XElement GetHeaderDataXElement(long MstId)
        {
            System.Xml.Linq.XElement hXEle = new System.Xml.Linq.XElement("Header");

            System.Xml.Linq.XElement hXEle2 = new System.Xml.Linq.XElement("HeaderData",
            new System.Xml.Linq.XAttribute("MenuItemId", _menuItemId),
            new System.Xml.Linq.XAttribute("TransId", _transId),
            new System.Xml.Linq.XAttribute("Date", _headerData.Date.ToString("yyyy-MM-dd")),
            new System.Xml.Linq.XAttribute("DueDate", DateTime.Now.ToString("yyyy-MM-dd")),
            new System.Xml.Linq.XAttribute("BranchId", _headerData.Branch.Id),
            new System.Xml.Linq.XAttribute("LocationId", 0),
            new System.Xml.Linq.XAttribute("AccountId", 0),
            new System.Xml.Linq.XAttribute("ContraAccountId", 0),
            new System.Xml.Linq.XAttribute("VATAccountId", 0),
            new System.Xml.Linq.XAttribute("RoundoffAccountId", 0),
            new System.Xml.Linq.XAttribute("VoucherTypeId", MstId),
            new System.Xml.Linq.XAttribute("ExecutiveId", 0),
            new System.Xml.Linq.XAttribute("DepartmentId", _headerData.Doctor.Id),
            new System.Xml.Linq.XAttribute("DivisionId", 0),
            new System.Xml.Linq.XAttribute("ProjectId", 0),
            new System.Xml.Linq.XAttribute("ProfitCentreId", 0),
            new System.Xml.Linq.XAttribute("CostCentreId", 0),
            new System.Xml.Linq.XAttribute("WarehouseId", 0),
            new System.Xml.Linq.XAttribute("AreaId", _headerData.ReferenceDoctor.Id),
            new System.Xml.Linq.XAttribute("BeatId", 0),
            new System.Xml.Linq.XAttribute("RouteId", 0),
            new System.Xml.Linq.XAttribute("TaxTypeId", 0),
            new System.Xml.Linq.XAttribute("PriceListId", 0),
            new System.Xml.Linq.XAttribute("AgentId", 0),
            new System.Xml.Linq.XAttribute("TransporterId", 0),
            new System.Xml.Linq.XAttribute("OrderVNoId", 0),
            new System.Xml.Linq.XAttribute("MRVNoId", _headerData.PendingId),
            new System.Xml.Linq.XAttribute("RefBillNo", _headerData.RefBillNo),
            new System.Xml.Linq.XAttribute("RefBillDate", _headerData.RefBillDate.ToString("yyyy-MM-dd")),
            new System.Xml.Linq.XAttribute("LRNo", _headerData.VisitTime),
            new System.Xml.Linq.XAttribute("LRDate", _headerData.VisitDate.ToString("yyyy-MM-dd")),
            new System.Xml.Linq.XAttribute("Remarks", _headerData.Remarks),
            new System.Xml.Linq.XAttribute("CSTAccountId", 0),
            new System.Xml.Linq.XAttribute("TaxClassId", 0),
            new System.Xml.Linq.XAttribute("ServiceTaxAccountId", 0),
            new System.Xml.Linq.XAttribute("BEDAccountId", 0),
            new System.Xml.Linq.XAttribute("EdCessAccountId", 0),
            new System.Xml.Linq.XAttribute("SHEdCessAccountId", 0),
            new System.Xml.Linq.XAttribute("Broker", String.Empty),
            new System.Xml.Linq.XAttribute("Waybill", _headerData.FollowUp),
            new System.Xml.Linq.XAttribute("Vehicle", _headerData.Instructions),
            new System.Xml.Linq.XAttribute("Driver", String.Empty),
            new System.Xml.Linq.XAttribute("CurrencyId", 0),
            new System.Xml.Linq.XAttribute("ExchangeRateTypeId", 0),
            new System.Xml.Linq.XAttribute("ExchangeRate", 0),
            new System.Xml.Linq.XAttribute("BinId", 0),
            new System.Xml.Linq.XAttribute("BRSStatus", String.Empty),
            new System.Xml.Linq.XAttribute("BRSClearDate", TalleTor.Constants.LoginUserSession._defaultDate)
            );

            hXEle.Add(hXEle2);

            return hXEle;
        }

        /// <summary>
        /// Writes a ProductsData element for each body row with Qty above zero. The written rows
        /// are numbered 1, 2, 3 in order, and each number is stored back into the row's RNo.
        /// ProductId is the selected operation, Rate carries the row's Amount, and GrossMinusDisc
        /// is written as 0.
        /// </summary>
        public System.Xml.Linq.XElement GetServicesBodyDataXElementRowWise()
        {
            System.Xml.Linq.XElement bXEle = new System.Xml.Linq.XElement("Products");

            int rNo = 0;
            foreach (HSPOperationsBookingsBodyData data in _operationsbodyDataSource)
            {
                // The guard compares the number of rows already written with Count - 1, not the
                // row's position. With two filled rows and the blank row (Count 3), rows one and
                // two are written, rNo reaches 2, and the blank row fails the guard. A row with
                // zero quantity does not raise rNo, so it does not count toward that limit.
                if (rNo < _operationsbodyDataSource.Count - 1)
                {
                    // Rows with Qty 0 or below are left out and keep their previous RNo.
                    if (data.Qty > 0)
                    {
                        rNo++;
                        data.RNo = rNo;
                        System.Xml.Linq.XElement bXEle1 = new System.Xml.Linq.XElement("ProductsData",
                          new System.Xml.Linq.XAttribute("MenuItemId", _menuItemId),
                          new System.Xml.Linq.XAttribute("TransId", _transId),
                          new System.Xml.Linq.XAttribute("RNo", rNo),
                          new System.Xml.Linq.XAttribute("PendingId", data.PendingId),
                          new System.Xml.Linq.XAttribute("ProductId", data.Operations.Id),
                          new System.Xml.Linq.XAttribute("ContraAccountId", 0),
                          new System.Xml.Linq.XAttribute("UnitId", 0),
                          new System.Xml.Linq.XAttribute("Qty", data.Qty),
                          new System.Xml.Linq.XAttribute("CF", 0),
                          new System.Xml.Linq.XAttribute("FreeUnitId", 0),
                          new System.Xml.Linq.XAttribute("FreeQty", 0),
                          new System.Xml.Linq.XAttribute("FreeCF", 0),
                          new System.Xml.Linq.XAttribute("MRP", 0),
                          new System.Xml.Linq.XAttribute("MRPAmount", 0),
                          new System.Xml.Linq.XAttribute("Rate", data.Amount),
                          new System.Xml.Linq.XAttribute("Gross", data.Gross),
                          new System.Xml.Linq.XAttribute("DiscRate", data.DiscRate),
                          new System.Xml.Linq.XAttribute("Disc", data.Disc),
                          new System.Xml.Linq.XAttribute("AddlDiscRate", 0),
                          new System.Xml.Linq.XAttribute("AddlDisc", 0),
                          new System.Xml.Linq.XAttribute("GrossMinusDisc", 0),
                          new System.Xml.Linq.XAttribute("AssVal", 0),
                          new System.Xml.Linq.XAttribute("ServiceTaxRate", 0),
                          new System.Xml.Linq.XAttribute("ServiceTax", 0),
                          new System.Xml.Linq.XAttribute("BEDRate", 0),
                          new System.Xml.Linq.XAttribute("BED", 0),
                          new System.Xml.Linq.XAttribute("EdCessRate", 0),
                          new System.Xml.Linq.XAttribute("EdCess", 0),
                          new System.Xml.Linq.XAttribute("SHEdCessRate", 0),
                          new System.Xml.Linq.XAttribute("SHEdCess", 0),
                          new System.Xml.Linq.XAttribute("CSTRate", 0),
                          new System.Xml.Linq.XAttribute("CST", 0),
                          new System.Xml.Linq.XAttribute("VATRate", 0),
                          new System.Xml.Linq.XAttribute("VAT", 0),
                          new System.Xml.Linq.XAttribute("Net", data.Net),
                          new System.Xml.Linq.XAttribute("LocationId", 0),
                          new System.Xml.Linq.XAttribute("WarehouseId", 0),
                          new System.Xml.Linq.XAttribute("AgentId", 0),
                          new System.Xml.Linq.XAttribute("TransporterId", 0),
                          new System.Xml.Linq.XAttribute("ExecutiveId", 0),
                          new System.Xml.Linq.XAttribute("DepartmentId", 0),
                          new System.Xml.Linq.XAttribute("DivisionId", 0),
                          new System.Xml.Linq.XAttribute("ProjectId", 0),
                          new System.Xml.Linq.XAttribute("ProfitCentreId", 0),
                          new System.Xml.Linq.XAttribute("CostCentreId", 0),
                          new System.Xml.Linq.XAttribute("BinId", 0),
                          new System.Xml.Linq.XAttribute("AreaId", 0),
                          new System.Xml.Linq.XAttribute("BeatId", 0),
                          new System.Xml.Linq.XAttribute("RouteId", 0),
                          new System.Xml.Linq.XAttribute("LineInfo", data.Narration),
                          new System.Xml.Linq.XAttribute("SizeId", 0),
                          new System.Xml.Linq.XAttribute("DueDate", DateTime.Now.ToString("yyyy-MM-dd")),
                          new System.Xml.Linq.XAttribute("ColorId", 0),
                          new System.Xml.Linq.XAttribute("Narration1", data.Narration1),
                          new System.Xml.Linq.XAttribute("Narration2", data.Narration2),
                          new System.Xml.Linq.XAttribute("Narration3", String.Empty),
                          new System.Xml.Linq.XAttribute("Narration4", String.Empty),
                          new System.Xml.Linq.XAttribute("Narration5", String.Empty),
                          new System.Xml.Linq.XAttribute("Date1", DateTime.Now.ToString("yyyy-MM-dd")),
                          new System.Xml.Linq.XAttribute("Date2", DateTime.Now.ToString("yyyy-MM-dd")),
                          new System.Xml.Linq.XAttribute("Date3", DateTime.Now.ToString("yyyy-MM-dd")),
                          new System.Xml.Linq.XAttribute("CustomsDutyRate", 0),
                          new System.Xml.Linq.XAttribute("CustomsDuty", 0),
                          new System.Xml.Linq.XAttribute("AddlDutyRate", 0),
                          new System.Xml.Linq.XAttribute("AddlDuty", 0),
                          new System.Xml.Linq.XAttribute("TypeId", 0),
                          new System.Xml.Linq.XAttribute("SubTypeId", 0),
                          new System.Xml.Linq.XAttribute("StyleId", 0),
                          new System.Xml.Linq.XAttribute("VariantId", 0),
                          new System.Xml.Linq.XAttribute("MarginRate", 0),
                          new System.Xml.Linq.XAttribute("SDiscRate", 0),
                          new System.Xml.Linq.XAttribute("RackId", 0),
                          new System.Xml.Linq.XAttribute("StyleNo", String.Empty),
                          new System.Xml.Linq.XAttribute("UPLUG", 0)
                          );

                        bXEle.Add(bXEle1);
                    }
                }
            }

            return bXEle;
        }

        /// <summary>
        /// Writes one PendingData element per body row except the last, each with a fresh
        /// _pendingId and a PendingValue of 1. The row's own values are not used: branch, voucher
        /// type and doctor all come from the header. Example: with _pendingId at 0 and three rows
        /// in the grid, two elements are written with PendingId 1 and 2 and RNo 1 and 2, and
        /// _pendingId is left at 2.
        /// </summary>
        public System.Xml.Linq.XElement GetPendingBalanceDataXElement(int PendingTypeId)
        {
            System.Xml.Linq.XElement bXEle = new System.Xml.Linq.XElement("Pending");
            int rNo = 0;
            foreach (HSPOperationsBookingsBodyData data in _operationsbodyDataSource)
            {
                // Here rNo rises on every row, so the guard skips exactly the last entry.
                if (rNo < _operationsbodyDataSource.Count - 1)
                {
                    rNo++;
                    _pendingId = _pendingId + 1;
                    System.Xml.Linq.XElement bXEle1 = new System.Xml.Linq.XElement("PendingData",
                      new System.Xml.Linq.XAttribute("MenuItemId", _menuItemId),
                      new System.Xml.Linq.XAttribute("TransId", _transId),
                      new System.Xml.Linq.XAttribute("PendingId", _pendingId),
                      new System.Xml.Linq.XAttribute("RNo", rNo),
                      new System.Xml.Linq.XAttribute("PendingTypeId", PendingTypeId),
                      new System.Xml.Linq.XAttribute("PendingBranchId", _headerData.Branch.Id),
                      new System.Xml.Linq.XAttribute("PendingBaseId", _headerData.BaseData.Id),
                      new System.Xml.Linq.XAttribute("PendingItemId", _headerData.Doctor.Id),
                      new System.Xml.Linq.XAttribute("PendingValue", 1),
                      new System.Xml.Linq.XAttribute("PendingToBranchId", 0)
                      );

                    bXEle.Add(bXEle1);
                }
            }
            return bXEle;

        }

        /// <summary>
        /// Writes a single PendingData element for the whole visit, with RNo 1 and PendingValue 1,
        /// after advancing _pendingId by one. Branch, voucher type and doctor come from the header,
        /// so the result matches PendingsDataXElement.
        /// </summary>
        public System.Xml.Linq.XElement GetPendingVisitFeeDataXElement(int PendingTypeId)
        {
            System.Xml.Linq.XElement bXEle = new System.Xml.Linq.XElement("Pending");

            _pendingId = _pendingId + 1;
            System.Xml.Linq.XElement bXEle1 = new System.Xml.Linq.XElement("PendingData",
              new System.Xml.Linq.XAttribute("MenuItemId", _menuItemId),
              new System.Xml.Linq.XAttribute("TransId", _transId),
              new System.Xml.Linq.XAttribute("PendingId", _pendingId),
              new System.Xml.Linq.XAttribute("RNo", 1),
              new System.Xml.Linq.XAttribute("PendingTypeId", PendingTypeId),
              new System.Xml.Linq.XAttribute("PendingBranchId", _headerData.Branch.Id),
              new System.Xml.Linq.XAttribute("PendingBaseId", _headerData.BaseData.Id),
              new System.Xml.Linq.XAttribute("PendingItemId", _headerData.Doctor.Id),
              new System.Xml.Linq.XAttribute("PendingValue", 1),
              new System.Xml.Linq.XAttribute("PendingToBranchId", 0)
              );

            bXEle.Add(bXEle1);
            return bXEle;
        }

        /// <summary>
        /// Writes a PendingSetoffData element for each body row that was loaded against a pending
        /// entry (PendingTypeId above zero) and has a positive quantity, setting the row's Qty off
        /// against its PendingId. There is no Count - 1 guard, so every row, including the last,
        /// goes through the two checks. RNo numbers only the rows that are written.
        /// </summary>
        public System.Xml.Linq.XElement GetPendingSetoffDataXElement()
        {
            System.Xml.Linq.XElement bXEle = new System.Xml.Linq.XElement("PendingSetoff");
            int rNo = 0;
            foreach (HSPOperationsBookingsBodyData data in _operationsbodyDataSource)
            {
                // BodyFillingValues with a pending type and BodyFillingValuesDoctorsVisitData set
                // PendingTypeId from their pendingType argument, so rows loaded by them are the
                // ones this test can pick up.
                if (data.PendingTypeId > 0)
                {
                    if (data.Qty > 0)
                    {
                        rNo++;
                        System.Xml.Linq.XElement bXEle1 = new System.Xml.Linq.XElement("PendingSetoffData",
                          new System.Xml.Linq.XAttribute("PendingId", data.PendingId),
                          new System.Xml.Linq.XAttribute("MenuItemId", _menuItemId),
                          new System.Xml.Linq.XAttribute("TransId", _transId),
                          new System.Xml.Linq.XAttribute("RNo", rNo),
                          new System.Xml.Linq.XAttribute("PendingSetoffValue", data.Qty)
                          );

                        bXEle.Add(bXEle1);
                    }
                }
            }
            return bXEle;
        }

        /// <summary>
        /// Same layout as GetServicesBodyDataXElementRowWise, with three differences. Rows are
        /// chosen by Amount above zero instead of Qty. GrossMinusDisc is written from the row.
        /// DepartmentId, Narration3 and Narration4 carry the header doctor, operation date and
        /// operation time. The Count - 1 guard counts written rows in the same way.
        /// </summary>
        public System.Xml.Linq.XElement GetOperatinsBodyDataXElementRowWiseForAmount()
        {

            System.Xml.Linq.XElement bXEle = new System.Xml.Linq.XElement("Products");
            int rNo = 0;
            foreach (HSPOperationsBookingsBodyData data in _operationsbodyDataSource)
            {
                if (rNo < _operationsbodyDataSource.Count - 1)
                {
                    // A row with Amount 0 is skipped even when its quantity is set.
                    if (data.Amount > 0)
                    {
                        rNo++;
                        // The written position replaces the row's RNo, so rows numbered by an
                        // earlier call are renumbered here.
                        data.RNo = rNo;
                        System.Xml.Linq.XElement bXEle1 = new System.Xml.Linq.XElement("ProductsData",
                          new System.Xml.Linq.XAttribute("MenuItemId", _menuItemId),
                          new System.Xml.Linq.XAttribute("TransId", _transId),
                          new System.Xml.Linq.XAttribute("RNo", rNo),
                          new System.Xml.Linq.XAttribute("PendingId", data.PendingId),
                          new System.Xml.Linq.XAttribute("ProductId", data.Operations.Id),
                          new System.Xml.Linq.XAttribute("ContraAccountId", 0),
                          new System.Xml.Linq.XAttribute("UnitId", 0),
                          new System.Xml.Linq.XAttribute("Qty", data.Qty),
                          new System.Xml.Linq.XAttribute("CF", 0),
                          new System.Xml.Linq.XAttribute("FreeUnitId", 0),
                          new System.Xml.Linq.XAttribute("FreeQty", 0),
                          new System.Xml.Linq.XAttribute("FreeCF", 0),
                          new System.Xml.Linq.XAttribute("MRP",0),
                          new System.Xml.Linq.XAttribute("MRPAmount", 0),
                          new System.Xml.Linq.XAttribute("Rate", data.Amount),
                          new System.Xml.Linq.XAttribute("Gross", data.Gross),
                          new System.Xml.Linq.XAttribute("DiscRate", data.DiscRate),
                          new System.Xml.Linq.XAttribute("Disc", data.Disc),
                          new System.Xml.Linq.XAttribute("AddlDiscRate", 0),
                          new System.Xml.Linq.XAttribute("AddlDisc", 0),
                          new System.Xml.Linq.XAttribute("GrossMinusDisc", data.GrossMinusDisc),
                          new System.Xml.Linq.XAttribute("AssVal", 0),
                          new System.Xml.Linq.XAttribute("ServiceTaxRate", 0),
                          new System.Xml.Linq.XAttribute("ServiceTax", 0),
                          new System.Xml.Linq.XAttribute("BEDRate", 0),
                          new System.Xml.Linq.XAttribute("BED", 0),
                          new System.Xml.Linq.XAttribute("EdCessRate", 0),
                          new System.Xml.Linq.XAttribute("EdCess", 0),
                          new System.Xml.Linq.XAttribute("SHEdCessRate", 0),
                          new System.Xml.Linq.XAttribute("SHEdCess", 0),
                          new System.Xml.Linq.XAttribute("CSTRate", 0),
                          new System.Xml.Linq.XAttribute("CST", 0),
                          new System.Xml.Linq.XAttribute("VATRate", 0),
                          new System.Xml.Linq.XAttribute("VAT", 0),
                          new System.Xml.Linq.XAttribute("Net", data.Net),
                          new System.Xml.Linq.XAttribute("LocationId", 0),
                          new System.Xml.Linq.XAttribute("WarehouseId", 0),
                          new System.Xml.Linq.XAttribute("AgentId", 0),
                          new System.Xml.Linq.XAttribute("TransporterId", 0),
                          new System.Xml.Linq.XAttribute("ExecutiveId", 0),
                          new System.Xml.Linq.XAttribute("DepartmentId", _headerData.Doctor.Id),
                          new System.Xml.Linq.XAttribute("DivisionId", 0),
                          new System.Xml.Linq.XAttribute("ProjectId", 0),
                          new System.Xml.Linq.XAttribute("ProfitCentreId", 0),
                          new System.Xml.Linq.XAttribute("CostCentreId", 0),
                          new System.Xml.Linq.XAttribute("BinId", 0),
                          new System.Xml.Linq.XAttribute("AreaId", 0),
                          new System.Xml.Linq.XAttribute("BeatId", 0),
                          new System.Xml.Linq.XAttribute("RouteId", 0),
                          new System.Xml.Linq.XAttribute("LineInfo", data.Narration),
                          new System.Xml.Linq.XAttribute("SizeId", 0),
                          new System.Xml.Linq.XAttribute("DueDate", DateTime.Now.ToString("yyyy-MM-dd")),
                          new System.Xml.Linq.XAttribute("ColorId", 0),
                          new System.Xml.Linq.XAttribute("Narration1", data.Narration1),
                          new System.Xml.Linq.XAttribute("Narration2", data.Narration2),
                          new System.Xml.Linq.XAttribute("Narration3", _headerData.OperationDateAsyyyyMMdd),
                          new System.Xml.Linq.XAttribute("Narration4", _headerData.OperationTime),
                          new System.Xml.Linq.XAttribute("Narration5", String.Empty),
                          new System.Xml.Linq.XAttribute("Date1", DateTime.Now.ToString("yyyy-MM-dd")),
                          new System.Xml.Linq.XAttribute("Date2", DateTime.Now.ToString("yyyy-MM-dd")),
                          new System.Xml.Linq.XAttribute("Date3", DateTime.Now.ToString("yyyy-MM-dd")),
                          new System.Xml.Linq.XAttribute("CustomsDutyRate", 0),
                          new System.Xml.Linq.XAttribute("CustomsDuty", 0),
                          new System.Xml.Linq.XAttribute("AddlDutyRate", 0),
                          new System.Xml.Linq.XAttribute("AddlDuty", 0),
                          new System.Xml.Linq.XAttribute("TypeId", 0),
                          new System.Xml.Linq.XAttribute("SubTypeId", 0),
                          new System.Xml.Linq.XAttribute("StyleId", 0),
                          new System.Xml.Linq.XAttribute("VariantId", 0),
                          new System.Xml.Linq.XAttribute("MarginRate", 0),
                          new System.Xml.Linq.XAttribute("SDiscRate", 0),
                          new System.Xml.Linq.XAttribute("RackId", 0),
                          new System.Xml.Linq.XAttribute("StyleNo", String.Empty),
                          new System.Xml.Linq.XAttribute("UPLUG", 0)
                          );

                        bXEle.Add(bXEle1);
                    }
                }
            }

            return bXEle;
        }

        /// <summary>
        /// Writes the doctors grid, not products. Each entry except the last becomes a
        /// DoctorsInfoData element, with MstId set to the entry's doctor and its Narration and
        /// Narration1 placed in AdmissionNo and RollNo. rNo rises on every entry, so only the
        /// trailing blank entry is skipped, and each written entry's RNo is renumbered.
        /// </summary>
        public System.Xml.Linq.XElement GetProductsDataXElementRowWise()
        {
            System.Xml.Linq.XElement bXEle = new System.Xml.Linq.XElement("Doctors");

            int rNo = 0;
            foreach (HospitalManagementModel.DoctorsSpecializationMstData data in _doctorDataSource)
            {
                if (rNo < _doctorDataSource.Count - 1)
                {
                    rNo++;
                    data.RNo = rNo;
                    System.Xml.Linq.XElement bXEle1 = new System.Xml.Linq.XElement("DoctorsInfoData",
                      new System.Xml.Linq.XAttribute("MenuItemId", _menuItemId),
                      new System.Xml.Linq.XAttribute("TransId", _transId),
                      new System.Xml.Linq.XAttribute("RNo", rNo),
                      new System.Xml.Linq.XAttribute("MstId", data.Doctor.Id),
                      new System.Xml.Linq.XAttribute("DOJ", String.Empty),
                      new System.Xml.Linq.XAttribute("BranchId", 0),
                      new System.Xml.Linq.XAttribute("AcademicYearId", 0),
                      new System.Xml.Linq.XAttribute("CourseId", 0),
                      new System.Xml.Linq.XAttribute("ClassId", 0),
                      new System.Xml.Linq.XAttribute("SectionId", 0),
                      new System.Xml.Linq.XAttribute("AdmissionNo", data.Narration),
                      new System.Xml.Linq.XAttribute("RollNo", data.Narration1)
                      );

                    bXEle.Add(bXEle1);
                }
            }

            return bXEle;
        }

        /// <summary>
        /// Builds the ledger lines from the summary. Each amount produces a line only when it is
        /// positive. The exception is round-off, which produces a line whenever it is not zero, so
        /// a negative round-off is posted too. The bill value and round-off post against the
        /// insurance account when an insurance and its account are chosen, otherwise against the
        /// patient account; cash, card and refund post against the patient account. The sales,
        /// cash or card account is the other side, and every line uses the first grid row's
        /// narration.
        /// </summary>
        public System.Xml.Linq.XElement GetLedgerDataXElementRowWise()
        {
            System.Xml.Linq.XElement bXEle = new System.Xml.Linq.XElement("Ledger");
            // lid starts as the patient account, so PatientAccount must be non-null here. It
            // switches to the insurance account only when both Insurance and InsuranceAccount are
            // set with an Id above zero. Example: Insurance Id 4 with InsuranceAccount Id 0 keeps
            // the patient account, so the bill and round-off post to the patient.
            long lid = _headerData.PatientAccount.Id;
            if (_headerData.Insurance!=null && _headerData.Insurance.Id > 0)
            {

                if (_headerData.InsuranceAccount!=null && _headerData.InsuranceAccount.Id > 0)
                {
                    lid = _headerData.InsuranceAccount.Id;
                }
            }
            // Bill value line: patient (or insurance) account debited against the sales account,
            // with the bill value passed both as the debit and as the debit in company currency.
            if (_operationsfooterData.BillValue > 0)
            {
                TalleTor.Helpers.VoucherDataHelper VDH = new TalleTor.Helpers.VoucherDataHelper();
                VDH.AddLedgerDataXElement(bXEle, _menuItemId, _transId, 0, _headerData.Date.ToString("yyyy-MM-dd"), _headerData.Branch.Id,lid, _headerData.SalesAccount.Id, _operationsfooterData.BillValue, 0, _operationsbodyData.Narration, 0,_operationsfooterData.BillValue, 0);
            }
            // Cash and card lines place their amount where the bill line passes 0: in the argument
            // after the first amount slot, and in the last argument. This is the opposite
            // arrangement from the bill line, so a receipt offsets the charge. CashAccount and
            // CardAccount must be non-null whenever these amounts are positive.
            if (_operationsfooterData.Cash > 0)
            {
                TalleTor.Helpers.VoucherDataHelper VDH = new TalleTor.Helpers.VoucherDataHelper();
                VDH.AddLedgerDataXElement(bXEle, _menuItemId, _transId, 0, _headerData.Date.ToString("yyyy-MM-dd"), _headerData.Branch.Id, _headerData.PatientAccount.Id, _headerData.CashAccount.Id, 0, _operationsfooterData.Cash, _operationsbodyData.Narration, 0, 0,_operationsfooterData.Cash);
            }

            if (_operationsfooterData.Card > 0)
            {
                TalleTor.Helpers.VoucherDataHelper VDH = new TalleTor.Helpers.VoucherDataHelper();
                VDH.AddLedgerDataXElement(bXEle, _menuItemId, _transId, 0, _headerData.Date.ToString("yyyy-MM-dd"), _headerData.Branch.Id, _headerData.PatientAccount.Id, _headerData.CardAccount.Id, 0, _operationsfooterData.Card, _operationsbodyData.Narration, 0, 0, _operationsfooterData.Card);
            }
            // Round-off is passed on the same side and against the same account pair as the bill
            // line, as the other hospital screens post it.
            if (_operationsfooterData.Roundoff!=0)
            {
                TalleTor.Helpers.VoucherDataHelper VDH = new TalleTor.Helpers.VoucherDataHelper();
                VDH.AddLedgerDataXElement(bXEle, _menuItemId, _transId, 0, _headerData.Date.ToString("yyyy-MM-dd"),_headerData.Branch.Id,  lid, _headerData.SalesAccount.Id,_operationsfooterData.Roundoff, 0, _operationsbodyData.Narration, 0, _operationsfooterData.Roundoff, 0);
            }
            // Refund posts patient against the cash account, on the debit side (the reverse of a cash receipt).
            if (_operationsfooterData.Refund>0)
            {
                TalleTor.Helpers.VoucherDataHelper VDH = new TalleTor.Helpers.VoucherDataHelper();
                VDH.AddLedgerDataXElement(bXEle, _menuItemId, _transId, 0, _headerData.Date.ToString("yyyy-MM-dd"), _headerData.Branch.Id, _headerData.PatientAccount.Id, _headerData.CashAccount.Id, _operationsfooterData.Refund, 0, _operationsbodyData.Narration, 0, _operationsfooterData.Refund, 0);
            }
            return bXEle;
        }
        /// <summary>
        /// Writes the payment summary as one CollectionData element. RoundoffAccountId carries the
        /// chosen round-off type's Id, so RoundoffType must be set, and RedimValue carries the
        /// summary Balance. FillingValuesOfHeaderAndSummary reads RedimValue back into Balance and
        /// BillValue into TotalAmount. Refund, BillDiscount and AfterRoundoff are written as 0.
        /// </summary>
        public System.Xml.Linq.XElement GetCollectionDataXElement()
        {
            System.Xml.Linq.XElement bXEle = new System.Xml.Linq.XElement("Collection");
           
            System.Xml.Linq.XElement bXEle2 = new System.Xml.Linq.XElement("CollectionData",
                new System.Xml.Linq.XAttribute("MenuItemId", _menuItemId),
                new System.Xml.Linq.XAttribute("TransId", _transId),
                new System.Xml.Linq.XAttribute("CashAccountId", _headerData.CashAccount.Id),
                new System.Xml.Linq.XAttribute("CardAccountId", _headerData.CardAccount.Id),
                new System.Xml.Linq.XAttribute("VATAccountId", 0),
                new System.Xml.Linq.XAttribute("RoundoffAccountId",  _operationsfooterData.RoundoffType.Id),
                new System.Xml.Linq.XAttribute("Cash", _operationsfooterData.Cash),
                new System.Xml.Linq.XAttribute("Card", _operationsfooterData.Card),
                new System.Xml.Linq.XAttribute("Roundoff", _operationsfooterData.Roundoff),
                new System.Xml.Linq.XAttribute("AfterRoundoff", 0),
                new System.Xml.Linq.XAttribute("BillDiscount", 0),
                new System.Xml.Linq.XAttribute("BillValue",_operationsfooterData.BillValue ),
                new System.Xml.Linq.XAttribute("Refund", 0),
                new System.Xml.Linq.XAttribute("Customer", String.Empty),
                new System.Xml.Linq.XAttribute("MobileNo", String.Empty),
                new System.Xml.Linq.XAttribute("Email",String.Empty),
                new System.Xml.Linq.XAttribute("DOB", TalleTor.Constants.LoginUserSession._defaultDate),
                new System.Xml.Linq.XAttribute("Remarks", String.Empty),
                new System.Xml.Linq.XAttribute("BillNo", String.Empty),
                new System.Xml.Linq.XAttribute("InstrumentNo", String.Empty),
                new System.Xml.Linq.XAttribute("InstrumentDetails", String.Empty),
                new System.Xml.Linq.XAttribute("CreditVoucherAmount", 0),
                new System.Xml.Linq.XAttribute("LoyalityAccId", 0),
                new System.Xml.Linq.XAttribute("RedimValue", _operationsfooterData.Balance),
                new System.Xml.Linq.XAttribute("ExchangeAmount", 0),
                new System.Xml.Linq.XAttribute("CouponsAmount", 0),
                new System.Xml.Linq.XAttribute("CouponAccId", 0)
                );

            bXEle.Add(bXEle2);

            return bXEle;
        }

        /// <summary>
        /// Writes one PendingData element after advancing _pendingId. rNo is fixed at 1 and also
        /// supplies PendingValue, so both are 1. Branch, voucher type and doctor come from the
        /// header.
        /// </summary>
        public System.Xml.Linq.XElement PendingsDataXElement(int PendingTypeId)
        {
            System.Xml.Linq.XElement bXEle = new System.Xml.Linq.XElement("Pending");

            _pendingId = _pendingId + 1;

            int rNo = 1;
            System.Xml.Linq.XElement bXEle1 = new System.Xml.Linq.XElement("PendingData",
              new System.Xml.Linq.XAttribute("MenuItemId", _menuItemId),
              new System.Xml.Linq.XAttribute("TransId", _transId),
              new System.Xml.Linq.XAttribute("PendingId", _pendingId),
              new System.Xml.Linq.XAttribute("RNo", rNo),
              new System.Xml.Linq.XAttribute("PendingTypeId", PendingTypeId),
              new System.Xml.Linq.XAttribute("PendingBranchId", _headerData.Branch.Id),
              new System.Xml.Linq.XAttribute("PendingBaseId", _headerData.BaseData.Id),
              new System.Xml.Linq.XAttribute("PendingItemId", _headerData.Doctor.Id),
              new System.Xml.Linq.XAttribute("PendingValue",rNo ),
              new System.Xml.Linq.XAttribute("PendingToBranchId", 0)
              );

            bXEle.Add(bXEle1);

            return bXEle;
        }

        /// <summary>
        /// Builds a header from two sources. The current _headerData supplies the date, branch,
        /// patient and sales accounts, and doctor. The passed header object supplies the voucher
        /// type, BeatId from AbsPatientTransId, the reference bill, visit time and date, remarks,
        /// follow-up, instructions, RefDoctor in Driver, and Patient in BRSStatus.
        /// HeaderFillingValuesforCancellationforDVC reads Driver, BRSStatus and BeatId back into
        /// detached header objects of the same kind. The passed object must be non-null.
        /// </summary>
        public System.Xml.Linq.XElement GetHeaderDataXElementForABDataCancellation(HSPOperationsBookingsHeaderData data)
        {
            System.Xml.Linq.XElement hXEle = new System.Xml.Linq.XElement("Header");
            System.Xml.Linq.XElement hXEle2 = new System.Xml.Linq.XElement("HeaderData",
            new System.Xml.Linq.XAttribute("MenuItemId", _menuItemId),
            new System.Xml.Linq.XAttribute("TransId", _transId),
            new System.Xml.Linq.XAttribute("Date", _headerData.Date.ToString("yyyy-MM-dd")),
            new System.Xml.Linq.XAttribute("DueDate", DateTime.Now.ToString("yyyy-MM-dd")),
            new System.Xml.Linq.XAttribute("BranchId", _headerData.Branch.Id),
            new System.Xml.Linq.XAttribute("LocationId", 0),
            new System.Xml.Linq.XAttribute("AccountId", _headerData.PatientAccount.Id),
            new System.Xml.Linq.XAttribute("ContraAccountId", _headerData.SalesAccount.Id),
            new System.Xml.Linq.XAttribute("VATAccountId", 0),
            new System.Xml.Linq.XAttribute("RoundoffAccountId", 0),
            new System.Xml.Linq.XAttribute("VoucherTypeId", data.BaseData.Id),
            new System.Xml.Linq.XAttribute("ExecutiveId", 0),
            new System.Xml.Linq.XAttribute("DepartmentId", _headerData.Doctor.Id),
            new System.Xml.Linq.XAttribute("DivisionId", 0),
            new System.Xml.Linq.XAttribute("ProjectId", 0),
            new System.Xml.Linq.XAttribute("ProfitCentreId", 0),
            new System.Xml.Linq.XAttribute("CostCentreId", 0),
            new System.Xml.Linq.XAttribute("WarehouseId", 0),
            new System.Xml.Linq.XAttribute("AreaId", 0),
            new System.Xml.Linq.XAttribute("BeatId", data.AbsPatientTransId),
            new System.Xml.Linq.XAttribute("RouteId", 0),
            new System.Xml.Linq.XAttribute("TaxTypeId", 0),
            new System.Xml.Linq.XAttribute("PriceListId", 0),
            new System.Xml.Linq.XAttribute("AgentId", 0),
            new System.Xml.Linq.XAttribute("TransporterId", 0),
            new System.Xml.Linq.XAttribute("OrderVNoId", 0),
            new System.Xml.Linq.XAttribute("MRVNoId", 0),
            new System.Xml.Linq.XAttribute("RefBillNo", data.RefBillNo),
            new System.Xml.Linq.XAttribute("RefBillDate", data.RefBillDate.ToString("yyyy-MM-dd")),
            new System.Xml.Linq.XAttribute("LRNo", data.VisitTime),
            new System.Xml.Linq.XAttribute("LRDate", data.VisitDate.ToString("yyyy-MM-dd")),
            new System.Xml.Linq.XAttribute("Remarks", data.Remarks),
            new System.Xml.Linq.XAttribute("CSTAccountId", 0),
            new System.Xml.Linq.XAttribute("TaxClassId", 0),
            new System.Xml.Linq.XAttribute("ServiceTaxAccountId", 0),
            new System.Xml.Linq.XAttribute("BEDAccountId", 0),
            new System.Xml.Linq.XAttribute("EdCessAccountId", 0),
            new System.Xml.Linq.XAttribute("SHEdCessAccountId", 0),
            new System.Xml.Linq.XAttribute("Broker", String.Empty),
            new System.Xml.Linq.XAttribute("Waybill", data.FollowUp),
            new System.Xml.Linq.XAttribute("Vehicle", data.Instructions),
            new System.Xml.Linq.XAttribute("Driver", data.RefDoctor),
            new System.Xml.Linq.XAttribute("CurrencyId", 0),
            new System.Xml.Linq.XAttribute("ExchangeRateTypeId", 0),
            new System.Xml.Linq.XAttribute("ExchangeRate", 0),
            new System.Xml.Linq.XAttribute("BinId", 0),
            new System.Xml.Linq.XAttribute("BRSStatus", data.Patient),
            new System.Xml.Linq.XAttribute("BRSClearDate", TalleTor.Constants.LoginUserSession._defaultDate)
            );

            hXEle.Add(hXEle2);

            return hXEle;
        }

        /// <summary>
        /// Writes a single setoff of 1 against the header PendingId, with RNo 0. That PendingId is
        /// the one the doctor-visit header loaders take from MRVNoId.
        /// </summary>
        public System.Xml.Linq.XElement GetPendingSetoffDataXElementForDoctorsVisit()
        {
            System.Xml.Linq.XElement bXEle = new System.Xml.Linq.XElement("PendingSetoff");
            // The setoff value is read from the header, so calling this method also leaves the
            // header's Qty at 1.
            _headerData.Qty = 1;
            System.Xml.Linq.XElement bXEle1 = new System.Xml.Linq.XElement("PendingSetoffData",
              new System.Xml.Linq.XAttribute("PendingId", _headerData.PendingId),
              new System.Xml.Linq.XAttribute("MenuItemId", _menuItemId),
              new System.Xml.Linq.XAttribute("TransId", _transId),
              new System.Xml.Linq.XAttribute("RNo", 0),
              new System.Xml.Linq.XAttribute("PendingSetoffValue", _headerData.Qty)
              );

            bXEle.Add(bXEle1);

            return bXEle;
        }

        /// <summary>
        /// Doctor-visit header. Like GetHeaderDataXElement, it writes the patient and sales
        /// accounts, insurance, insurance account, reference doctor and InPatientTransId. Unlike
        /// it, DueDate is the next visit date rather than today, PriceListId is 0, MRVNoId carries
        /// PendingId, and LRNo, LRDate, Waybill and Vehicle carry the visit time, visit date,
        /// follow-up and instructions. HeaderFillingValuesforDoctorVisit reads all of these back
        /// except BeatId, reading DueDate and MRVNoId only when present.
        /// </summary>
        public System.Xml.Linq.XElement GetHeaderDataXElementForDoctorsVisits()
        {
            System.Xml.Linq.XElement hXEle = new System.Xml.Linq.XElement("Header");

            System.Xml.Linq.XElement hXEle2 = new System.Xml.Linq.XElement("HeaderData",
            new System.Xml.Linq.XAttribute("MenuItemId", _menuItemId),
            new System.Xml.Linq.XAttribute("TransId", _transId),
            new System.Xml.Linq.XAttribute("Date", _headerData.Date.ToString("yyyy-MM-dd")),
            new System.Xml.Linq.XAttribute("DueDate", _headerData.NextVisitDate.ToString("yyyy-MM-dd")),
            new System.Xml.Linq.XAttribute("BranchId", _headerData.Branch.Id),
            new System.Xml.Linq.XAttribute("LocationId", 0),
            new System.Xml.Linq.XAttribute("AccountId", _headerData.PatientAccount.Id),
            new System.Xml.Linq.XAttribute("ContraAccountId", _headerData.SalesAccount.Id),
            new System.Xml.Linq.XAttribute("VATAccountId", 0),
            new System.Xml.Linq.XAttribute("RoundoffAccountId", 0),
            new System.Xml.Linq.XAttribute("VoucherTypeId", _headerData.BaseData.Id),
            new System.Xml.Linq.XAttribute("ExecutiveId", 0),
            new System.Xml.Linq.XAttribute("DepartmentId", _headerData.Doctor.Id),
            new System.Xml.Linq.XAttribute("DivisionId", 0),
            new System.Xml.Linq.XAttribute("ProjectId", 0),
            new System.Xml.Linq.XAttribute("ProfitCentreId", 0),
            new System.Xml.Linq.XAttribute("CostCentreId", 0),
            new System.Xml.Linq.XAttribute("WarehouseId", 0),
            new System.Xml.Linq.XAttribute("AreaId", _headerData.ReferenceDoctor.Id),
            new System.Xml.Linq.XAttribute("BeatId", _headerData.InPatientTransId),
            new System.Xml.Linq.XAttribute("RouteId", 0),
            new System.Xml.Linq.XAttribute("TaxTypeId", 0),
            new System.Xml.Linq.XAttribute("PriceListId", 0),
            new System.Xml.Linq.XAttribute("AgentId", _headerData.Insurance.Id),
            new System.Xml.Linq.XAttribute("TransporterId", _headerData.InsuranceAccount.Id),
            new System.Xml.Linq.XAttribute("OrderVNoId", 0),
            new System.Xml.Linq.XAttribute("MRVNoId", _headerData.PendingId),
            new System.Xml.Linq.XAttribute("RefBillNo", _headerData.RefBillNo),
            new System.Xml.Linq.XAttribute("RefBillDate", _headerData.RefBillDate.ToString("yyyy-MM-dd")),
            new System.Xml.Linq.XAttribute("LRNo", _headerData.VisitTime),
            new System.Xml.Linq.XAttribute("LRDate", _headerData.VisitDate.ToString("yyyy-MM-dd")),
            new System.Xml.Linq.XAttribute("Remarks", _headerData.Remarks),
            new System.Xml.Linq.XAttribute("CSTAccountId", 0),
            new System.Xml.Linq.XAttribute("TaxClassId", 0),
            new System.Xml.Linq.XAttribute("ServiceTaxAccountId", 0),
            new System.Xml.Linq.XAttribute("BEDAccountId", 0),
            new System.Xml.Linq.XAttribute("EdCessAccountId", 0),
            new System.Xml.Linq.XAttribute("SHEdCessAccountId", 0),
            new System.Xml.Linq.XAttribute("Broker", String.Empty),
            new System.Xml.Linq.XAttribute("Waybill", _headerData.FollowUp),
            new System.Xml.Linq.XAttribute("Vehicle", _headerData.Instructions),
            new System.Xml.Linq.XAttribute("Driver", String.Empty),
            new System.Xml.Linq.XAttribute("CurrencyId", 0),
            new System.Xml.Linq.XAttribute("ExchangeRateTypeId", 0),
            new System.Xml.Linq.XAttribute("ExchangeRate", 0),
            new System.Xml.Linq.XAttribute("BinId", 0),
            new System.Xml.Linq.XAttribute("BRSStatus", String.Empty),
            new System.Xml.Linq.XAttribute("BRSClearDate", TalleTor.Constants.LoginUserSession._defaultDate)
            );

            hXEle.Add(hXEle2);

            return hXEle;
        }

        /// <summary>
        /// Writes the prescription rows. Each body row with a selected medicine becomes a
        /// ProductsData element, with ProductId set to the medicine, Qty to MedicineQty, and every
        /// price field to 0. PendingId is the header's, not the row's. Narration1 to Narration4
        /// carry Route, Frequency, Food and Duration, in the order the three-argument
        /// BodyFillingValues reads them back.
        /// </summary>
        public System.Xml.Linq.XElement GetProductsDataXElementRowWiseForDoctorsVisits()
        {
            System.Xml.Linq.XElement bXEle = new System.Xml.Linq.XElement("Products");

            int rNo = 0;
            foreach (HSPOperationsBookingsBodyData data in _operationsbodyDataSource)
            {
                if (rNo < _operationsbodyDataSource.Count - 1)
                {
                    // A row with no medicine, or a medicine Id of 0, is skipped and does not raise
                    // rNo, as in the other body writers' guards.
                    if (data.Medicines != null && data.Medicines.Id > 0)
                    {
                        rNo++;
                        data.RNo = rNo;
                        System.Xml.Linq.XElement bXEle1 = new System.Xml.Linq.XElement("ProductsData",
                        new System.Xml.Linq.XAttribute("MenuItemId", _menuItemId),
                        new System.Xml.Linq.XAttribute("TransId", _transId),
                        new System.Xml.Linq.XAttribute("RNo", rNo),
                        new System.Xml.Linq.XAttribute("PendingId", _headerData.PendingId),
                        new System.Xml.Linq.XAttribute("ProductId", data.Medicines.Id),
                        new System.Xml.Linq.XAttribute("ContraAccountId", 0),
                        new System.Xml.Linq.XAttribute("UnitId", 0),
                        new System.Xml.Linq.XAttribute("Qty", data.MedicineQty),
                        new System.Xml.Linq.XAttribute("CF", 0),
                        new System.Xml.Linq.XAttribute("FreeUnitId", 0),
                        new System.Xml.Linq.XAttribute("FreeQty", 0),
                        new System.Xml.Linq.XAttribute("FreeCF", 0),
                        new System.Xml.Linq.XAttribute("MRP",0),
                        new System.Xml.Linq.XAttribute("MRPAmount", 0),
                        new System.Xml.Linq.XAttribute("Rate", 0),
                        new System.Xml.Linq.XAttribute("Gross",  0),
                        new System.Xml.Linq.XAttribute("DiscRate", 0),
                        new System.Xml.Linq.XAttribute("Disc", 0),
                        new System.Xml.Linq.XAttribute("AddlDiscRate", 0),
                        new System.Xml.Linq.XAttribute("AddlDisc", 0),
                        new System.Xml.Linq.XAttribute("GrossMinusDisc", 0),
                        new System.Xml.Linq.XAttribute("AssVal", 0),
                        new System.Xml.Linq.XAttribute("ServiceTaxRate", 0),
                        new System.Xml.Linq.XAttribute("ServiceTax", 0),
                        new System.Xml.Linq.XAttribute("BEDRate", 0),
                        new System.Xml.Linq.XAttribute("BED", 0),
                        new System.Xml.Linq.XAttribute("EdCessRate", 0),
                        new System.Xml.Linq.XAttribute("EdCess", 0),
                        new System.Xml.Linq.XAttribute("SHEdCessRate", 0),
                        new System.Xml.Linq.XAttribute("SHEdCess", 0),
                        new System.Xml.Linq.XAttribute("CSTRate", 0),
                        new System.Xml.Linq.XAttribute("CST", 0),
                        new System.Xml.Linq.XAttribute("VATRate", 0),
                        new System.Xml.Linq.XAttribute("VAT", 0),
                        new System.Xml.Linq.XAttribute("Net", 0),
                        new System.Xml.Linq.XAttribute("LocationId", 0),
                        new System.Xml.Linq.XAttribute("WarehouseId", 0),
                        new System.Xml.Linq.XAttribute("AgentId", 0),
                        new System.Xml.Linq.XAttribute("TransporterId", 0),
                        new System.Xml.Linq.XAttribute("ExecutiveId", 0),
                        new System.Xml.Linq.XAttribute("DepartmentId", _headerData.Doctor.Id),
                        new System.Xml.Linq.XAttribute("DivisionId", 0),
                        new System.Xml.Linq.XAttribute("ProjectId", 0),
                        new System.Xml.Linq.XAttribute("ProfitCentreId", 0),
                        new System.Xml.Linq.XAttribute("CostCentreId", 0),
                        new System.Xml.Linq.XAttribute("BinId", 0),
                        new System.Xml.Linq.XAttribute("AreaId", 0),
                        new System.Xml.Linq.XAttribute("BeatId", 0),
                        new System.Xml.Linq.XAttribute("RouteId", 0),
                        new System.Xml.Linq.XAttribute("LineInfo", data.LineInfo),
                        new System.Xml.Linq.XAttribute("SizeId", 0),
                        new System.Xml.Linq.XAttribute("DueDate", DateTime.Now.ToString("yyyy-MM-dd")),
                        new System.Xml.Linq.XAttribute("ColorId", 0),
                        new System.Xml.Linq.XAttribute("Narration1", data.Route),
                        new System.Xml.Linq.XAttribute("Narration2", data.Frequency),
                        new System.Xml.Linq.XAttribute("Narration3", data.Food),
                        new System.Xml.Linq.XAttribute("Narration4", data.Duration),
                        new System.Xml.Linq.XAttribute("Narration5", string.Empty),
                        new System.Xml.Linq.XAttribute("Date1", DateTime.Now.ToString("yyyy-MM-dd")),
                        new System.Xml.Linq.XAttribute("Date2", DateTime.Now.ToString("yyyy-MM-dd")),
                        new System.Xml.Linq.XAttribute("Date3", DateTime.Now.ToString("yyyy-MM-dd")),
                        new System.Xml.Linq.XAttribute("CustomsDutyRate", 0),
                        new System.Xml.Linq.XAttribute("CustomsDuty", 0),
                        new System.Xml.Linq.XAttribute("AddlDutyRate", 0),
                        new System.Xml.Linq.XAttribute("AddlDuty", 0),
                        new System.Xml.Linq.XAttribute("TypeId", 0),
                        new System.Xml.Linq.XAttribute("SubTypeId", 0),
                        new System.Xml.Linq.XAttribute("StyleId", 0),
                        new System.Xml.Linq.XAttribute("VariantId", 0),
                        new System.Xml.Linq.XAttribute("MarginRate", 0),
                        new System.Xml.Linq.XAttribute("SDiscRate", 0),
                        new System.Xml.Linq.XAttribute("RackId", 0),
                        new System.Xml.Linq.XAttribute("StyleNo", String.Empty),
                        new System.Xml.Linq.XAttribute("UPLUG", 0)
                        );

                        bXEle.Add(bXEle1);
                    }
                }
            }

            return bXEle;
        }

        /// <summary>
        /// Runs only when the duplicate-investigations option is on; otherwise it returns true and
        /// changes no marks. Each row is numbered in grid order, then every row sharing its
        /// Operations.Id is gathered. The first of those is cleared, and each later one gets the
        /// '*' label and a tooltip naming the first one's row number. Example: rows A, B, A give
        /// row 3 the label and 'rowNo 1', and the result is false.
        /// </summary>
        public bool DoNotAllowDuplicateProductsInSales()
        {
            bool validate = true;
            if (TalleTor.Constants.LoginUserOptions.DoNotAllowDuplicateInvestigationsInInvestigations)
            {
                int rNo = 0;

                foreach (HSPOperationsBookingsBodyData data in _operationsbodyDataSource)
                {
                    rNo++;
                    data.RNo = rNo;
                    // The loop numbers rows as it reaches them, but the first match always lies at
                    // or before the current row, so its RNo is already set when the tooltip quotes
                    // it.
                    System.Collections.Generic.List<HSPOperationsBookingsBodyData> getDuplicateMenuItem = _operationsbodyDataSource.Where(x => x.Operations.Id.Equals(data.Operations.Id)).ToList();
                    if (getDuplicateMenuItem != null && getDuplicateMenuItem.Count() > 1)
                    {
                        for (int i = 0; i < getDuplicateMenuItem.Count(); i++)
                        {
                            if (i == 0)
                            {
                                getDuplicateMenuItem[i].ErrorLabel = String.Empty;
                                getDuplicateMenuItem[i].ToolTip = String.Empty;
                            }
                            else
                            {
                                getDuplicateMenuItem[i].ErrorLabel = "*";
                                getDuplicateMenuItem[i].ToolTip = "This Product already given in rowNo " + getDuplicateMenuItem[0].RNo.ToString();
                            }
                        }
                        // Any duplicate group makes the result false, but the loop continues so
                        // that every row's marks are refreshed in one pass.
                        validate = false;
                    }
                    else
                    {
                        // A row with a unique operation has any earlier mark cleared, so fixing a
                        // duplicate removes its label on the next check.
                        data.ErrorLabel = String.Empty;
                        data.ToolTip = String.Empty;
                    }
                }
            }
            return validate;
        }

        /// <summary>
        /// Header check for operation bookings: returns true only when Branch and Doctor are both
        /// set with an Id above zero.
        /// </summary>
        public bool DoHeaderTransactionValidation()
        {
            if (_headerData.Branch != null && _headerData.Date != null && _headerData.Doctor != null)
            {
                if (_headerData.Branch.Id > 0 && _headerData.Doctor.Id > 0)
                {
                    return true;
                }
            }
            return false;
        }

        /// <summary>
        /// Checks only that a branch with an Id above zero is selected.
        /// </summary>
        public bool DoHeaderTransactionValidationForDoctorVisitCancellation()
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
        /// Receipt header check: returns true only when the branch and the patient, sales, card and
        /// cash accounts are all set with an Id above zero. The doctor is not required.
        /// </summary>
        public bool DoHeaderTransactionValidationForServicesReceipts()
        {
            if (_headerData.Branch != null && _headerData.Date != null && _headerData.PatientAccount != null && _headerData.SalesAccount != null && _headerData.CardAccount != null && _headerData.CashAccount != null)
            {
                if (_headerData.Branch.Id > 0 && _headerData.PatientAccount.Id > 0 && _headerData.SalesAccount.Id > 0 && _headerData.CardAccount.Id > 0 && _headerData.CashAccount.Id > 0)
                {
                    return true;
                }
            }
            return false;
        }
        /// <summary>
        /// Operation-booking body check. Every row except the last must have an operation with an
        /// Id above zero and a non-zero Qty, and the first row that fails returns false at once.
        /// The result is true only when at least one row was checked, so a grid holding just the
        /// blank row (Count 1) returns false, and so does an empty grid.
        /// </summary>
        public bool DoBodyTransactionValidationForOperationBookings()
        {
            bool validate = false;
            int count = 0;
            if (_operationsbodyDataSource.Count > 0)
            {
                foreach (HSPOperationsBookingsBodyData data in _operationsbodyDataSource)
                {
                    count++;
                    // count is the 1-based position, so count < Count leaves out exactly the last
                    // row.
                    if (count < _operationsbodyDataSource.Count)
                    {
                        if (data.Operations.Id > 0 && data.Qty != 0)
                        {
                            validate = true;
                        }
                        else
                        {
                            return false;
                        }
                    }
                }
            }
            return validate;
        }
        /// <summary>
        /// Same rule as DoBodyTransactionValidationForOperationBookings, but it tests Amount
        /// instead of Qty. For example, a row with Qty 1 and Amount 0 makes it return false.
        /// </summary>
        public bool DoBodyTransactionValidation()
        {
            bool validate = false;
            int count = 0;
            if (_operationsbodyDataSource.Count > 0)
            {
                foreach (HSPOperationsBookingsBodyData data in _operationsbodyDataSource)
                {
                    count++;
                    if (count < _operationsbodyDataSource.Count)
                    {
                        if (data.Operations.Id > 0 && data.Amount!= 0)
                        {
                            validate = true;
                        }
                        else
                        {
                            return false;
                        }
                    }
                }
            }
            return validate;
        }

        /// <summary>
        /// Doctor-visit header check: returns true when a branch with an Id above zero and a doctor
        /// with an Id above zero are set. Branch must be non-null here, because its Id is read
        /// without a null check.
        /// </summary>
        public bool DoHeaderTransactionValidationforDoctorsVisit()
        {
            bool validate = false;

            if (!String.IsNullOrEmpty(_headerData.Date.ToString("yyyy-MM-dd")) && _headerData.Branch.Id > 0 && _headerData.Doctor != null && _headerData.Doctor.Id > 0)
            {
                validate = true;
            }
            return validate;
        }



        /// <summary>
        /// Loads an operation-booking header from HeaderData children. In edit mode TransId and
        /// Date come from the stored element; otherwise _transId becomes 0 and the date becomes
        /// now, while every other field is still copied from the element. Each child is applied in
        /// turn, so with several children the last one wins.
        /// </summary>
        public void HeaderFillingValues(System.Xml.Linq.XElement headerXEle, bool editMode)
        {
            // Each attribute read here must exist, because Attribute returns null for a missing
            // name and reading .Value then throws NullReferenceException.
            foreach (System.Xml.Linq.XElement hXEle in headerXEle.Elements())
            {
                if (editMode)
                {
                    _transId = Convert.ToInt64(hXEle.Attribute("TransId").Value);
                    _headerData.Date = Convert.ToDateTime(hXEle.Attribute("Date").Value);
                }
                else
                {
                    _transId = 0;
                    _headerData.Date = DateTime.Now;
                }

                PrivoLia.CommonMstData bData = lh.GetMasterDataFromDataBaseUsingMstId(hXEle.Attribute("BranchId").Value);
                _headerData.Branch = lh.ValidateWithGivenIdAndList(bData, BranchList);

                PrivoLia.CommonMstData dData = lh.GetMasterDataFromDataBaseUsingMstId(hXEle.Attribute("DepartmentId").Value);
                _headerData.Doctor = lh.ValidateWithGivenIdAndList(dData, DoctorsList);

                PrivoLia.CommonMstData rData = lh.GetMasterDataFromDataBaseUsingMstId(hXEle.Attribute("AreaId").Value);
                _headerData.ReferenceDoctor = lh.ValidateWithGivenIdAndList(rData, RefDoctorsList);

                PrivoLia.CommonMstData pData = lh.GetMasterDataFromDataBaseUsingMstId(hXEle.Attribute("PriceListId").Value);
                _headerData.PriceList = lh.ValidateWithGivenIdAndList(pData, PriceListList);

                PrivoLia.CommonMstData aData = lh.GetMasterDataFromDataBaseUsingMstId(hXEle.Attribute("AgentId").Value);
                _headerData.Insurance = lh.ValidateWithGivenIdAndList(aData, InsuranceList);

                PrivoLia.CommonMstData tData = lh.GetMasterDataFromDataBaseUsingMstId(hXEle.Attribute("TransporterId").Value);
                _headerData.InsuranceAccount = lh.ValidateWithGivenIdAndList(tData, InsuranceAccountList);

                PrivoLia.CommonMstData cData = lh.GetMasterDataFromDataBaseUsingMstId(hXEle.Attribute("AccountId").Value);
                _headerData.PatientAccount = lh.ValidateWithGivenIdAndList(cData, PatientAccountList);

                PrivoLia.CommonMstData coData = lh.GetMasterDataFromDataBaseUsingMstId(hXEle.Attribute("ContraAccountId").Value);
                _headerData.SalesAccount = lh.ValidateWithGivenIdAndList(coData, SalesAccountList);

                // Only the Id of the existing BaseData object is overwritten; the object itself is
                // kept.
                _headerData.BaseData.Id = Convert.ToInt64(hXEle.Attribute("VoucherTypeId").Value);

                _headerData.RefBillNo = hXEle.Attribute("RefBillNo").Value;
                _headerData.RefBillDate = Convert.ToDateTime(hXEle.Attribute("RefBillDate").Value);
                // LRNo and LRDate are the operation time and date as GetHeaderDataXElement writes
                // them. The date text must be parsable by Convert.ToDateTime, or the load throws a
                // FormatException.
                _headerData.OperationTime =  hXEle.Attribute("LRNo").Value ;
                _headerData.OperationDate = Convert.ToDateTime(hXEle.Attribute("LRDate").Value);
                _headerData.Remarks = hXEle.Attribute("Remarks").Value; 
              
            }



        }

        /// <summary>
        /// Loads the header written by GetHeaderDataXElement(long): branch, doctor, reference
        /// doctor, reference bill, remarks, visit time and date from LRNo and LRDate, follow-up
        /// from Waybill, instructions from Vehicle, and the voucher type. Accounts, price list and
        /// insurance keep their current values. Edit mode works as in HeaderFillingValues.
        /// </summary>
        public void HeaderFillingValuesForDoctorVisits(System.Xml.Linq.XElement headerXEle, bool editMode)
        {
            foreach (System.Xml.Linq.XElement hXEle in headerXEle.Elements())
            {
                if (editMode)
                {
                    _transId = Convert.ToInt64(hXEle.Attribute("TransId").Value);
                    _headerData.Date = Convert.ToDateTime(hXEle.Attribute("Date").Value);
                }
                else
                {
                    _transId = 0;
                    _headerData.Date = DateTime.Now;
                }

                PrivoLia.CommonMstData bData = lh.GetMasterDataFromDataBaseUsingMstId(hXEle.Attribute("BranchId").Value);
                _headerData.Branch = lh.ValidateWithGivenIdAndList(bData, BranchList);

                PrivoLia.CommonMstData dData = lh.GetMasterDataFromDataBaseUsingMstId(hXEle.Attribute("DepartmentId").Value);
                _headerData.Doctor = lh.ValidateWithGivenIdAndList(dData, DoctorsList);


                PrivoLia.CommonMstData rData = lh.GetMasterDataFromDataBaseUsingMstId(hXEle.Attribute("AreaId").Value);
                _headerData.ReferenceDoctor = lh.ValidateWithGivenIdAndList(rData, RefDoctorsList);

                _headerData.RefBillNo = hXEle.Attribute("RefBillNo").Value;
                _headerData.RefBillDate = Convert.ToDateTime(hXEle.Attribute("RefBillDate").Value);
                _headerData.Remarks = hXEle.Attribute("Remarks").Value;

                _headerData.VisitTime = hXEle.Attribute("LRNo").Value ;
                _headerData.VisitDate = Convert.ToDateTime(hXEle.Attribute("LRDate").Value);
                _headerData.FollowUp = hXEle.Attribute("Waybill").Value;
                _headerData.Instructions = hXEle.Attribute("Vehicle").Value;
                _headerData.BaseData.Id = Convert.ToInt64(hXEle.Attribute("VoucherTypeId").Value);
                // MRVNoId is optional; when it is missing, PendingId keeps its previous value.
                if (hXEle.Attribute("MRVNoId") != null) { _headerData.PendingId = Convert.ToInt64(hXEle.Attribute("MRVNoId").Value); }
            }
        }


        /// <summary>
        /// Loads operation rows from ProductsData children and ignores elements with any other
        /// name. With requiredClear the grid is emptied; otherwise only the last row is removed, so
        /// the loaded rows are appended after the existing filled rows. In that case the grid must
        /// hold at least one row, or RemoveAt(-1) throws. A new blank row is added at the end
        /// either way.
        /// </summary>
        public void BodyFillingValues(System.Xml.Linq.XElement XEle, System.Xml.Linq.XElement acceptedRejectedXele, bool requiredClear, TalleTor.LandevelEnums.PendingType pendingType)
        {
            if (requiredClear)
            {
                _operationsbodyDataSource.Clear();
            }
            else
            {
                _operationsbodyDataSource.RemoveAt(_operationsbodyDataSource.Count - 1);
            }
            int rNo = 0;
            foreach (System.Xml.Linq.XElement bXEle in XEle.Elements())
            {
                rNo++;

                if (bXEle.Name.ToString() == "ProductsData")
                {
                    HSPOperationsBookingsBodyData data = new HSPOperationsBookingsBodyData(this);

                    PrivoLia.CommonMstData aData = lh.GetMasterDataFromDataBaseUsingMstId(bXEle.Attribute("ProductId").Value);
                    data.Operations = lh.ValidateWithGivenIdAndList(aData, OperationsList);
                    data.Code = data.Operations.Code;
                    data.Description = data.Operations.Description;

                    // The row's doctor comes from AreaId and is matched against
                    // ReferAndDoctorList.
                    PrivoLia.CommonMstData dData = lh.GetMasterDataFromDataBaseUsingMstId(bXEle.Attribute("AreaId").Value);
                    data.Doctor = lh.ValidateWithGivenIdAndList(dData, ReferAndDoctorList);

                    // PendingId and AgainstRNo both take the stored PendingId, and PendingTypeId
                    // takes the given pending type. These are the fields
                    // GetPendingSetoffDataXElement tests and writes.
                    if (bXEle.Attribute("PendingId") != null) { data.PendingId = Convert.ToInt64(bXEle.Attribute("PendingId").Value); data.AgainstRNo = Convert.ToInt64(bXEle.Attribute("PendingId").Value); data.PendingTypeId = Convert.ToInt32(pendingType); }

                    data.Qty = Convert.ToDecimal(bXEle.Attribute("Qty").Value);
                    data.Amount = Convert.ToDecimal(bXEle.Attribute("Rate").Value);
                    // Gross is recomputed rather than read: Qty 2 and Rate 150 give 300, and with
                    // Disc 30 GrossMinusDisc becomes 270. Net is taken as stored and is not
                    // derived from these values.
                    data.Gross = data.Qty * data.Amount;
                    data.DiscRate = Convert.ToDecimal(bXEle.Attribute("DiscRate").Value);
                    data.Disc = Convert.ToDecimal(bXEle.Attribute("Disc").Value);
                    data.GrossMinusDisc = data.Gross - data.Disc;
                    data.Net = Convert.ToDecimal(bXEle.Attribute("Net").Value);
                    data.Narration = bXEle.Attribute("LineInfo").Value;
                    data.Narration1 = bXEle.Attribute("Narration1").Value;
                    data.Narration2 = bXEle.Attribute("Narration2").Value;
                    _operationsbodyDataSource.Add(data);
                }

            }
            _operationsbodyDataSource.Add(new HSPOperationsBookingsBodyData(this));
        }

        /// <summary>
        /// Rebuilds the doctors grid from the children named DoctorsData. Each one gets its doctor
        /// from MstId, checked against DoctorsList, and its Narration and Narration1 from
        /// AdmissionNo and RollNo. The grid always ends with a new blank row, even when no child
        /// matched.
        /// </summary>
        public void BodyFillingOfDoctors(System.Xml.Linq.XElement XEle)
        {
            int rNo = 0;
            _doctorDataSource.Clear();

            foreach (System.Xml.Linq.XElement bXEle in XEle.Elements())
            {
                rNo++;

                if (bXEle.Name.ToString() == "DoctorsData")
                {
                    HospitalManagementModel.DoctorsSpecializationMstData data = new HospitalManagementModel.DoctorsSpecializationMstData();
                    PrivoLia.CommonMstData aData = lh.GetMasterDataFromDataBaseUsingMstId(bXEle.Attribute("MstId").Value);
                    data.Doctor = lh.ValidateWithGivenIdAndList(aData, DoctorsList);
                    data.Narration = bXEle.Attribute("AdmissionNo").Value;
                    data.Narration1 = bXEle.Attribute("RollNo").Value;
                    _doctorDataSource.Add(data);
                }

            }
            _doctorDataSource.Add(new HospitalManagementModel.DoctorsSpecializationMstData());
        }

        /// <summary>
        /// Loads CollectionData values. The cash and card accounts are found through the usual
        /// lookup. The summary gets TotalAmount from BillValue, Cash, Card and Roundoff from their
        /// own attributes, and Balance from RedimValue, which is where GetCollectionDataXElement
        /// writes it. Each child is applied in turn, so the last one wins.
        /// </summary>
        public void FillingValuesOfHeaderAndSummary(System.Xml.Linq.XElement XEle, System.Xml.Linq.XElement acceptedRejectedXele, bool requiredClear, TalleTor.LandevelEnums.PendingType pendingType)
        {



            foreach (System.Xml.Linq.XElement bXEle in XEle.Elements())
            {



                PrivoLia.CommonMstData aData = lh.GetMasterDataFromDataBaseUsingMstId(bXEle.Attribute("CashAccountId").Value);
                _headerData.CashAccount = lh.ValidateWithGivenIdAndList(aData, CashAccountList);

                PrivoLia.CommonMstData cData = lh.GetMasterDataFromDataBaseUsingMstId(bXEle.Attribute("CardAccountId").Value);
                _headerData.CardAccount = lh.ValidateWithGivenIdAndList(cData, CardAccountList);

                _operationsfooterData.TotalAmount = Convert.ToDecimal(bXEle.Attribute("BillValue").Value);
                _operationsfooterData.Cash = Convert.ToDecimal(bXEle.Attribute("Cash").Value);
                _operationsfooterData.Card = Convert.ToDecimal(bXEle.Attribute("Card").Value);
                _operationsfooterData.Roundoff = Convert.ToDecimal(bXEle.Attribute("Roundoff").Value);
                _operationsfooterData.Balance = Convert.ToDecimal(bXEle.Attribute("RedimValue").Value);
            }
        }

        /// <summary>
        /// Loads doctor-visit headers for cancellation. For each HeaderData child, a detached
        /// header object gets the reference doctor (Driver), reference bill, remarks, visit time
        /// and date, follow-up, instructions, patient (BRSStatus), AbsPatientTransId (BeatId) and
        /// voucher number (ABVoucherNo). The branch, doctor, voucher type, TransId and Date go to
        /// the shared _headerData and _transId instead, so after the loop they hold the last
        /// element's values.
        /// </summary>
        public void HeaderFillingValuesforCancellationforDVC(System.Xml.Linq.XElement headerXEle, bool editMode)
        {
            _headerDataSource.Clear();
            int rNo = 0;

            foreach (System.Xml.Linq.XElement hXEle in headerXEle.Elements())
            {
                rNo++;

                if (hXEle.Name.ToString() == "HeaderData")
                {

                    HSPOperationsBookingsHeaderData ABData = new HSPOperationsBookingsHeaderData();


                    PrivoLia.CommonMstData bData = lh.GetMasterDataFromDataBaseUsingMstId(hXEle.Attribute("BranchId").Value);
                    _headerData.Branch = lh.ValidateWithGivenIdAndList(bData, BranchList);

                    PrivoLia.CommonMstData dData = lh.GetMasterDataFromDataBaseUsingMstId(hXEle.Attribute("DepartmentId").Value);
                    _headerData.Doctor = lh.ValidateWithGivenIdAndList(dData, DoctorsList);

                    ABData.RefDoctor = hXEle.Attribute("Driver").Value;
                    ABData.RefBillNo = hXEle.Attribute("RefBillNo").Value;
                    ABData.RefBillDate = Convert.ToDateTime(hXEle.Attribute("RefBillDate").Value);
                    ABData.Remarks = hXEle.Attribute("Remarks").Value;
                    ABData.VisitTime = hXEle.Attribute("LRNo").Value;
                    ABData.VisitDate = Convert.ToDateTime(hXEle.Attribute("LRDate").Value);
                    ABData.FollowUp = hXEle.Attribute("Waybill").Value;
                    ABData.Instructions = hXEle.Attribute("Vehicle").Value;
                    _headerData.BaseData.Id = Convert.ToInt64(hXEle.Attribute("VoucherTypeId").Value);

                    ABData.Patient = hXEle.Attribute("BRSStatus").Value;
                    ABData.AbsPatientTransId = Convert.ToInt64(hXEle.Attribute("BeatId").Value);

                    // ABVoucherNo is not written by the header builders in this class, yet it is
                    // read without a presence check, so the input element must carry it.
                    ABData.DoctorsVisitVoucherNo = hXEle.Attribute("ABVoucherNo").Value;
                    _transId = Convert.ToInt64(hXEle.Attribute("TransId").Value);
                    _headerData.Date = Convert.ToDateTime(hXEle.Attribute("Date").Value);

                    _headerDataSource.Add(ABData);
                }
            }
            // The list always ends with a blank header, the same trailing-row pattern the grids
            // use.
            _headerDataSource.Add(new HSPOperationsBookingsHeaderData());

        }

        /// <summary>
        /// Full doctor-visit header load matching GetHeaderDataXElementForDoctorsVisits. Besides
        /// the fields HeaderFillingValuesForDoctorVisits reads, it also loads the sales and patient
        /// accounts, the insurance and insurance account, and NextVisitDate from DueDate. Edit mode
        /// and the MRVNoId rule work as in the other header loaders.
        /// </summary>
        public void HeaderFillingValuesforDoctorVisit(System.Xml.Linq.XElement headerXEle, bool editMode)
        {
            foreach (System.Xml.Linq.XElement hXEle in headerXEle.Elements())
            {
                if (editMode)
                {
                    _transId = Convert.ToInt64(hXEle.Attribute("TransId").Value);
                    _headerData.Date = Convert.ToDateTime(hXEle.Attribute("Date").Value);
                }
                else
                {
                    _transId = 0;
                    _headerData.Date = DateTime.Now;
                }
                // DueDate is optional here; without it, NextVisitDate keeps its previous value. A
                // header from GetHeaderDataXElement carries today's date in DueDate, so loading it
                // sets NextVisitDate to that day.
                if (hXEle.Attribute("DueDate") != null) { _headerData.NextVisitDate = Convert.ToDateTime(hXEle.Attribute("DueDate").Value); }

                PrivoLia.CommonMstData bData = lh.GetMasterDataFromDataBaseUsingMstId(hXEle.Attribute("BranchId").Value);
                _headerData.Branch = lh.ValidateWithGivenIdAndList(bData, BranchList);

                PrivoLia.CommonMstData dData = lh.GetMasterDataFromDataBaseUsingMstId(hXEle.Attribute("DepartmentId").Value);
                _headerData.Doctor = lh.ValidateWithGivenIdAndList(dData, DoctorsList);

                PrivoLia.CommonMstData coData = lh.GetMasterDataFromDataBaseUsingMstId(hXEle.Attribute("ContraAccountId").Value);
                _headerData.SalesAccount = lh.ValidateWithGivenIdAndList(coData, SalesAccountList);

                PrivoLia.CommonMstData aData = lh.GetMasterDataFromDataBaseUsingMstId(hXEle.Attribute("AgentId").Value);
                _headerData.Insurance = lh.ValidateWithGivenIdAndList(aData, InsuranceList);

                PrivoLia.CommonMstData tData = lh.GetMasterDataFromDataBaseUsingMstId(hXEle.Attribute("TransporterId").Value);
                _headerData.InsuranceAccount = lh.ValidateWithGivenIdAndList(tData, InsuranceAccountList);

                PrivoLia.CommonMstData cData = lh.GetMasterDataFromDataBaseUsingMstId(hXEle.Attribute("AccountId").Value);
                _headerData.PatientAccount = lh.ValidateWithGivenIdAndList(cData, PatientAccountList);

                PrivoLia.CommonMstData rData = lh.GetMasterDataFromDataBaseUsingMstId(hXEle.Attribute("AreaId").Value);
                _headerData.ReferenceDoctor = lh.ValidateWithGivenIdAndList(rData, RefDoctorsList);

                _headerData.RefBillNo = hXEle.Attribute("RefBillNo").Value;
                _headerData.RefBillDate = Convert.ToDateTime(hXEle.Attribute("RefBillDate").Value);
                _headerData.Remarks = hXEle.Attribute("Remarks").Value;
                _headerData.VisitTime = hXEle.Attribute("LRNo").Value ;
                _headerData.VisitDate = Convert.ToDateTime(hXEle.Attribute("LRDate").Value);
                _headerData.FollowUp = hXEle.Attribute("Waybill").Value;
                _headerData.Instructions = hXEle.Attribute("Vehicle").Value;
                _headerData.BaseData.Id = Convert.ToInt64(hXEle.Attribute("VoucherTypeId").Value);
                if (hXEle.Attribute("MRVNoId") != null) { _headerData.PendingId = Convert.ToInt64(hXEle.Attribute("MRVNoId").Value); }
            }
        }



        /// <summary>
        /// Same as the four-argument overload except that Roundoff is not loaded, so the summary
        /// keeps its current round-off.
        /// </summary>
        public void FillingValuesOfHeaderAndSummary(System.Xml.Linq.XElement XEle, System.Xml.Linq.XElement acceptedRejectedXele, bool requiredClear)
        {
            foreach (System.Xml.Linq.XElement bXEle in XEle.Elements())
            {


             

                PrivoLia.CommonMstData aData = lh.GetMasterDataFromDataBaseUsingMstId(bXEle.Attribute("CashAccountId").Value);
                _headerData.CashAccount = lh.ValidateWithGivenIdAndList(aData, CashAccountList);

                PrivoLia.CommonMstData cData = lh.GetMasterDataFromDataBaseUsingMstId(bXEle.Attribute("CardAccountId").Value);
                _headerData.CardAccount = lh.ValidateWithGivenIdAndList(cData, CardAccountList);
                _operationsfooterData.TotalAmount = Convert.ToDecimal(bXEle.Attribute("BillValue").Value);
                _operationsfooterData.Cash = Convert.ToDecimal(bXEle.Attribute("Cash").Value);
                _operationsfooterData.Card = Convert.ToDecimal(bXEle.Attribute("Card").Value);
                _operationsfooterData.Balance = Convert.ToDecimal(bXEle.Attribute("RedimValue").Value);
            }
        }

        /// <summary>
        /// Prescription-row loader that mirrors GetProductsDataXElementRowWiseForDoctorsVisits.
        /// Each ProductsData child gives a medicine from ProductId (checked against MedicinesList),
        /// MedicineQty from Qty, LineInfo, and Route, Frequency, Food and Duration from Narration1
        /// to Narration4. The requiredClear rule and the trailing blank row work as in the
        /// four-argument overload, but the rows here are built without a reference to this view
        /// model.
        /// </summary>
        public void BodyFillingValues(System.Xml.Linq.XElement XEle, System.Xml.Linq.XElement acceptedRejectedXele, bool requiredClear)
        {
            if (requiredClear)
            {
                _operationsbodyDataSource.Clear();
            }
            else
            {
                _operationsbodyDataSource.RemoveAt(_operationsbodyDataSource.Count - 1);
            }
            int rNo = 0;
            foreach (System.Xml.Linq.XElement bXEle in XEle.Elements())
            {
                rNo++;

                if (bXEle.Name.ToString() == "ProductsData")
                {
                    HSPOperationsBookingsBodyData data = new HSPOperationsBookingsBodyData();

                    PrivoLia.CommonMstData aData = lh.GetMasterDataFromDataBaseUsingMstId(bXEle.Attribute("ProductId").Value);
                    data.Medicines = lh.ValidateWithGivenIdAndList(aData, MedicinesList);

                    data.MedicineQty = Convert.ToDecimal(bXEle.Attribute("Qty").Value);

                    data.Route = bXEle.Attribute("Narration1").Value.ToString();
                    data.Frequency = bXEle.Attribute("Narration2").Value.ToString();
                    data.LineInfo = bXEle.Attribute("LineInfo").Value.ToString();
                    data.Food = bXEle.Attribute("Narration3").Value.ToString();

                    data.Duration = bXEle.Attribute("Narration4").Value.ToString();
                    _operationsbodyDataSource.Add(data);
                }

            }
            _operationsbodyDataSource.Add(new HSPOperationsBookingsBodyData());
        }

        /// <summary>
        /// Fills the grid with pending doctor-visit entries, one row per child element of any name,
        /// reading each attribute only when it is present. Every row gets the given pending type,
        /// and Qty is copied from MedicineQty; Qty is the value GetPendingSetoffDataXElement tests
        /// and writes. Unlike the other body loaders, it appends no blank row at the end.
        /// </summary>
        public void BodyFillingValuesDoctorsVisitData(System.Xml.Linq.XElement Xele, TalleTor.LandevelEnums.PendingType pendingType)
        {
            _operationsbodyDataSource.Clear();


            foreach (System.Xml.Linq.XElement bXEle in Xele.Elements())
            {

                HSPOperationsBookingsBodyData _data = new HSPOperationsBookingsBodyData();
                if (bXEle.Attribute("PendingVNoDate") != null) { _data.PendingDate = bXEle.Attribute("PendingVNoDate").Value; }
                if (bXEle.Attribute("Branch") != null) { _data.PendingBranchId = Convert.ToInt64(bXEle.Attribute("Branch").Value); }
                if (bXEle.Attribute("Account") != null) { _data.PendingPartyId = Convert.ToInt64(bXEle.Attribute("Account").Value); }
                if (bXEle.Attribute("ContraAccountId") != null) { _data.PendingSalesAccountId = Convert.ToInt64(bXEle.Attribute("ContraAccountId").Value); }
                if (bXEle.Attribute("AgainestTransId") != null) { _data.AgainestTransId = Convert.ToInt64(bXEle.Attribute("AgainestTransId").Value); }
                if (bXEle.Attribute("RNo") != null) { _data.RNo = Convert.ToInt32(bXEle.Attribute("RNo").Value); }
                if (bXEle.Attribute("PendingVNo") != null) { _data.VoucherNo = bXEle.Attribute("PendingVNo").Value; }
                if (bXEle.Attribute("PendingVNoDate") != null) { _data.PendingDate = bXEle.Attribute("PendingVNoDate").Value; }
              
                // The product id is matched against OperationsList, not MedicinesList, and the
                // result is stored in Medicines.
                if (bXEle.Attribute("ProductId") != null) { PrivoLia.CommonMstData aData = lh.GetMasterDataFromDataBaseUsingMstId(bXEle.Attribute("ProductId").Value); _data.Medicines = lh.ValidateWithGivenIdAndList(aData, OperationsList); }
                if (bXEle.Attribute("DepartmentId") != null) { PrivoLia.CommonMstData dData = lh.GetMasterDataFromDataBaseUsingMstId(bXEle.Attribute("DepartmentId").Value); _data.Doctor = lh.ValidateWithGivenIdAndList(dData, DoctorsList); }
                // Date1 and StyleNo are read first and LRDate and LRNo afterwards, so when both
                // pairs exist the LR values set VisitDate and VisitTime.
                if (bXEle.Attribute("Date1") != null) { _data.VisitDate = Convert.ToDateTime(bXEle.Attribute("Date1").Value); }
                if (bXEle.Attribute("StyleNo") != null) { _data.VisitTime = bXEle.Attribute("StyleNo").Value; }
                if (bXEle.Attribute("Qty") != null) { _data.MedicineQty = Convert.ToDecimal(bXEle.Attribute("Qty").Value); _data.Qty = _data.MedicineQty; }
                _data.PendingTypeId = Convert.ToInt32(pendingType);
                if (bXEle.Attribute("PendingId") != null) { _data.PendingId = Convert.ToInt64(bXEle.Attribute("PendingId").Value); }
                if (bXEle.Attribute("LineInfo") != null) { _data.LineInfo = bXEle.Attribute("LineInfo").Value; }
                if (bXEle.Attribute("Narration1") != null) { _data.Route = bXEle.Attribute("Narration1").Value; }
                if (bXEle.Attribute("Narration2") != null) { _data.Frequency = bXEle.Attribute("Narration2").Value; }
                if (bXEle.Attribute("Narration3") != null) { _data.Food = bXEle.Attribute("Narration3").Value; }
                if (bXEle.Attribute("Narration4") != null) { _data.Duration = bXEle.Attribute("Narration4").Value; }

                if (bXEle.Attribute("LRDate") != null) { _data.VisitDate = Convert.ToDateTime(bXEle.Attribute("LRDate").Value); }
                if (bXEle.Attribute("LRNo") != null) { _data.VisitTime = bXEle.Attribute("LRNo").Value; }

                _operationsbodyDataSource.Add(_data);

            }
        }
        
    }
}
