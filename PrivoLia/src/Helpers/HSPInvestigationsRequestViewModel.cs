/*
 * Holds the state behind an investigations request and receipt screen: the header selections, a
 * grid of investigation rows in an observable collection, and a single footer of totals. The
 * methods that reset or reload the grid end it with a blank entry row. Loaders
 * (HeaderFillingValues, BodyFillingValues, FillingValuesOfHeaderAndSummary, SummaryFillingValues)
 * read saved XML records, resolve each stored id through the database and the matching picker
 * list, and fill that state. The builders turn the same state back into XML fragments (header,
 * products, pending, set-off, collection, ledger and summary) using the same attribute slots, so a
 * field written to a slot is read back from that slot. The builders share the _transId and
 * _pendingId counters, and _pendingId is only ever increased.
 */
using PrivoLia.HospitalManagementModel;
using TalleTor.Constants;
using TalleTor.DataModel;
using TalleTor.LandevelEnums;
using TalleTor.Helpers;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Windows;
using System.Xml.Linq;

namespace PrivoLia.Helpers
{
    /// <summary>
    /// Each instance serves one menu item. The header data and every grid row are built with a
    /// reference back to this instance.
    /// </summary>
    public class HSPInvestigationsRequestViewModel
    {
        // Common
        public CommonMstData BaseData;
        public MstType groupData;
        /// <summary>
        /// Consulted by SetRateAndMRPByChangeOfProductOrUnit when barcode-wise rates are enabled.
        /// </summary>
        public BarcodesValidationHelper bvh;

        /// <summary>
        /// Header selections. GetHeaderDataXElement and HeaderFillingValues map its fields to and
        /// from the generic header attribute slots.
        /// </summary>
        public HSPInvestigationsRequestHeaderData _headerData;
        public HSPPatientBasicInfoData BasicInfoMstData;
        public HSPPatientAddressInfoData AdditionalpatientsInfoMstData;
        /// <summary>
        /// The first row object, created by InvestigationsDataGridData. ClearingBodyDataSource and
        /// BodyFillingValues replace the grid rows without updating this field, so afterwards it
        /// may no longer be in _bodyDataSource. GetLedgerDataXElementRowWise still takes its
        /// Narration.
        /// </summary>
        public HSPInvestigationsBodyData _bodyData;
        /// <summary>
        /// The single totals object. UpdateFooterData refreshes it from the rows, and the summary
        /// and collection loaders fill it from saved records.
        /// </summary>
        public InvestigationsSummaryData _footerData;


        /// <summary>
        /// Running pending-line number. Each pending builder adds one before writing each
        /// PendingData element, and nothing in this class resets it, so successive calls continue
        /// the sequence. For example, starting at 10, a two-line GetPendingBalanceDataXElement
        /// writes 11 and 12 and leaves the counter at 12.
        /// </summary>
        public long _pendingId = 0;
        /// <summary>
        /// Transaction id stamped on every built element. HeaderFillingValues sets it to the stored
        /// id in edit mode and to 0 otherwise.
        /// </summary>
        public long _transId = 0;
        /// <summary>
        /// Stamped as MenuItemId on every element the builders write.
        /// </summary>
        public int _menuItemId = 0;
        /// <summary>
        /// Resolves stored ids to master records and matches them against the picker lists while
        /// loading.
        /// </summary>
        private ListHelper lh;
        /// <summary>
        /// Runs stored-procedure calls that take and return XML strings. It is used for the
        /// investigations list and the registration number.
        /// </summary>
        private DataConnHelper dch;

        public List<MstType> GroupList { get; set; }

        /// <summary>
        /// Picker sources. The constructor creates all eight of these lists, but only
        /// InvestigationsList is filled there, from the database; the others start empty.
        /// </summary>
        public List<CommonMstData> BranchList;
        public List<CommonMstData> PriceListList;
        public List<CommonMstData> CardAccountList;
        public List<CommonMstData> CashAccountList;
        public List<CommonMstData> SalesAccountList;
        public List<CommonMstData> PatientAccountList;
        public List<CommonMstData> InvestigationsList;
        public List<CommonMstData> RoomsList;
        

        /// <summary>
        /// The constructor does not create these three lists, so they stay null until assigned.
        /// HeaderFillingValues and the package lookup match loaded ids against them.
        /// </summary>
        public List<CommonMstData> DoctorsList;
        public List<CommonMstData> RefDoctorsList;
        public List<CommonMstData> PackagesList;
        

        /// <summary>
        /// Grid rows. Builders and validators look at the first Count - 1 rows in one way or
        /// another, which keeps the trailing blank row out.
        /// </summary>
        public ObservableCollection<HSPInvestigationsBodyData> _bodyDataSource;
        public ObservableCollection<InvestigationsSummaryData> _footerDataSource;


        /// <summary>
        /// Matched by id in SummaryFillingValues. It starts empty, so no round-off type is found
        /// until entries are added.
        /// </summary>
        public List<MstType> roundoffTypeList = new List<MstType>();

        /// <summary>
        /// Order matters: dch must exist before ListPreparationForCombo queries the investigations
        /// list, and the grid is created last.
        /// </summary>
        public HSPInvestigationsRequestViewModel(int menuitemId)
        {
            _menuItemId = menuitemId;
            lh = new ListHelper();
            dch = new DataConnHelper();
            // Common
            BaseData = new CommonMstData();
            bvh = new BarcodesValidationHelper();
            groupData = new MstType();
            _headerData = new HSPInvestigationsRequestHeaderData(this);
            BasicInfoMstData = new HSPPatientBasicInfoData();
            AdditionalpatientsInfoMstData = new HSPPatientAddressInfoData();

            GroupList = new List<MstType>();

            BranchList = new List<CommonMstData>();
            PriceListList = new List<CommonMstData>();
            CardAccountList = new List<CommonMstData>();
            CashAccountList = new List<CommonMstData>();
            SalesAccountList = new List<CommonMstData>();
            PatientAccountList = new List<CommonMstData>();
            RoomsList= new List<CommonMstData>();

            // This is the only picker list loaded from the database during construction.
            InvestigationsList = ListPreparationForCombo(MstTypeId.Investigations);
            InvestigationsDataGridData();
        }

        /// <summary>
        /// Starts a fresh grid holding one blank row and a footer source holding one totals object,
        /// then points _bodyData and _footerData at them. A second call replaces both collection
        /// objects, so anything still holding the old ones keeps the old instances.
        /// </summary>
        public void InvestigationsDataGridData()
        {
            _bodyData = new HSPInvestigationsBodyData(this);
            _footerData = new InvestigationsSummaryData();

            _bodyDataSource = new ObservableCollection<HSPInvestigationsBodyData>();
            _footerDataSource = new ObservableCollection<InvestigationsSummaryData>();

            _bodyDataSource.Add(_bodyData);
            _footerDataSource.Add(_footerData);
        }

        /// <summary>
        /// Resets the grid to a single blank row and recomputes the totals, so the footer then
        /// reflects only that row's values. The footer object itself is kept.
        /// </summary>
        public void ClearingBodyDataSource()
        {
            _bodyDataSource.Clear();
            _bodyDataSource.Add(new HSPInvestigationsBodyData(this));
            UpdateFooterData();
        }

        /// <summary>
        /// Builds one MstType per MaritalStatus value, in the order Enum.GetValues returns them.
        /// Each pairs the value's integer with the description LoginUserSession returns for it.
        /// </summary>
        private List<MstType> GetMartialStatusList()
        {
            List<MstType> lstData = new List<MstType>();
            foreach (MaritalStatus val in Enum.GetValues(typeof(MaritalStatus)))
            {
                int id = Convert.ToInt32(val);
                string description = LoginUserSession.GetEnumDescription(val);
                MstType type = new MstType(id, description);
                lstData.Add(type);
            }
            return lstData;
        }

        /// <summary>
        /// Asks the master-data procedure, in RetrieveById mode, for every record of one type; the
        /// request is a Mst element wrapping a MstData element with the TypeId attribute. Each
        /// child of the returned root becomes one CommonMstData. A null or empty reply gives an
        /// empty list. Each child must carry MstId, Name, TypeId, ParentId, Code and Description,
        /// because a missing attribute makes Attribute return null and reading its Value throws.
        /// </summary>
        public List<CommonMstData> ListPreparationForCombo(MstTypeId mstTypeid)
        {
            List<CommonMstData> lstData = new List<CommonMstData>();
            XElement MstEle = new XElement("Mst", new XElement("MstData",
                new XAttribute("TypeId", Convert.ToInt32(mstTypeid))));
            string vString = dch.GetResultFromDataBase(SPName.FsGetMasterDataAll.ToString(), MstEle, TransType.RetrieveById.ToString());

            if (!string.IsNullOrEmpty(vString))
            {
                XElement MstXEle = XElement.Parse(vString);
                foreach (XElement item in MstXEle.Elements())
                {
                    var data = new CommonMstData();
                    data.Id = Convert.ToInt64(item.Attribute("MstId").Value);
                    data.Name = item.Attribute("Name").Value;
                    data.TypeId = Convert.ToInt32(item.Attribute("TypeId").Value);
                    data.ParentId = Convert.ToInt64(item.Attribute("ParentId").Value);
                    data.Code = item.Attribute("Code").Value;
                    data.Description = item.Attribute("Description").Value;
                    lstData.Add(data);
                }
            }
            return lstData;
        }

        /// <summary>
        /// Builds one MstData record from BaseData, stamped with the session user id and the
        /// current date and time. Code and Description are trimmed, so both must be non-null.
        /// </summary>
        public XElement GetMasterDataXElement()
        {
            string date = DateTime.Now.ToString("yyyy-MM-dd");
            string time = string.Format("{0:HH:mm:ss}", DateTime.Now);
            // RoleId is derived from TypeId and written back into BaseData. Below 1100 it becomes
            // the Patients role; otherwise it is TypeId itself, so TypeId 1205 gives RoleId 1205.
            if (BaseData.TypeId < 1100)
            {
                BaseData.RoleId = Convert.ToInt32(MstRoleId.Patients);
            }
            else
            {
                BaseData.RoleId = BaseData.TypeId;
            }
            // The Name attribute carries a new registration number, not BaseData.Name, and
            // producing it costs a database query.
            long reg_id = GenerateRegId();
            XElement Ele = new XElement("MstData",
                new XAttribute("MstId", BaseData.Id),
                new XAttribute("Name", reg_id),
                new XAttribute("TypeId", BaseData.TypeId),
                new XAttribute("ParentId", BaseData.ParentId),
                new XAttribute("Code", BaseData.Code.Trim()),
                new XAttribute("Description", BaseData.Description.Trim()),
                new XAttribute("Inactive", BaseData.Inactive),
                new XAttribute("GroupId", BaseData.GroupId),
                new XAttribute("RoleId", BaseData.RoleId),
                new XAttribute("UserId", LoginUserSession._userId),
                new XAttribute("CreatedDate", date),
                new XAttribute("CreatedTime", time)
                );
            return Ele;
        }

        /// <summary>
        /// Writes the header as one HeaderData element under Header. Many slots carry screen fields
        /// under other names: AccountId is the patient account, ContraAccountId the sales account,
        /// DepartmentId the doctor, AreaId the referring doctor, BeatId the in-patient transaction
        /// id, AgentId the package, and MRVNoId the credit-bill flag as 0 or 1. HeaderFillingValues
        /// reads these slots back, so both methods must change together. Unused slots are written
        /// as 0 or as empty strings.
        /// </summary>
        public XElement GetHeaderDataXElement()
        {
            XElement XEle = new XElement("Header");

            // VoucherTypeId prefers BaseData.Id and falls back to OutBaseData.Id when BaseData.Id
            // is 0 or below; ids 0 and 7 give 7. On reload, HeaderFillingValues puts the value
            // back into BaseData.Id.
            long vtypeId = 0;
            if (_headerData.BaseData.Id > 0)
                vtypeId = _headerData.BaseData.Id;
            else
                vtypeId = _headerData.OutBaseData.Id;
            XElement HDXEle = new XElement("HeaderData",
                new XAttribute("MenuItemId", _menuItemId),
                new XAttribute("TransId", _transId),
                new XAttribute("Date", _headerData.Date.ToString("yyyy-MM-dd")),
                new XAttribute("DueDate", DateTime.Now.ToString("yyyy-MM-dd")),
                new XAttribute("BranchId", _headerData.Branch.Id),
                new XAttribute("LocationId", 0),
                new XAttribute("AccountId", _headerData.PatientAccount.Id), //Patient Name
                new XAttribute("ContraAccountId", _headerData.SalesAccount.Id),// TR Sales
                new XAttribute("VATAccountId", 0),
                new XAttribute("RoundoffAccountId", 0),
                new XAttribute("VoucherTypeId", vtypeId),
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
                new XAttribute("PriceListId", _headerData.PriceList.Id),
                new XAttribute("AgentId", _headerData.Packages.Id),
                new XAttribute("TransporterId", 0),
                new XAttribute("OrderVNoId", 0),
                new XAttribute("MRVNoId", Convert.ToInt32(_headerData.IsCreditBill)),
                new XAttribute("RefBillNo", _headerData.RefBillNo),
                new XAttribute("RefBillDate", _headerData.RefBillDate.ToString("yyyy-MM-dd")),
                new XAttribute("LRNo", _headerData.LRNo),
                new XAttribute("LRDate", _headerData.LRDate.ToString("yyyy-MM-dd")),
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
            XEle.Add(HDXEle);
            return XEle;
        }

        /// <summary>
        /// Writes one ProductsData element per grid row whose Qty is above 0. The elements are
        /// numbered 1, 2, 3 in grid order, and each number is stored back on the row's RNo. Rate
        /// carries the row's Amount, RouteId carries Packageinvest, and LineInfo carries Narration.
        /// </summary>
        public XElement GetProductsDataXElementRowWise()
        {
            XElement XEle = new XElement("Products");
            int RNo = 0;
            foreach (HSPInvestigationsBodyData sd in _bodyDataSource)
            {
                // The test compares the count written so far, not the row position, so at most
                // Count - 1 rows are written. With two filled rows plus the blank row, the blank
                // row is reached at RNo 2, where 2 < 2 fails.
                if (RNo < _bodyDataSource.Count - 1)
                {
                    if (sd.Qty > 0)
                    {
                        RNo++;
                        sd.RNo = RNo;
                        XElement productData = new XElement("ProductsData",
                            new XAttribute("MenuItemId", _menuItemId),
                            new XAttribute("TransId", _transId),
                            new XAttribute("RNo", RNo),
                            new XAttribute("PendingId", sd.PendingId),
                            new XAttribute("ProductId", sd.Investigations.Id),
                            new XAttribute("ContraAccountId", 0),
                            new XAttribute("UnitId", 0),
                            new XAttribute("Qty", sd.Qty),
                            new XAttribute("CF", 0),
                            new XAttribute("FreeUnitId", 0),
                            new XAttribute("FreeQty", 0),
                            new XAttribute("FreeCF", 0),
                            new XAttribute("MRP", 0),
                            new XAttribute("MRPAmount", 0),
                            new XAttribute("Rate", sd.Amount),
                            new XAttribute("Gross", sd.Gross),
                            new XAttribute("DiscRate", sd.DiscRate),
                            new XAttribute("Disc", sd.Disc),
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
                            new XAttribute("Net", sd.Net),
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
                            new XAttribute("RouteId", sd.Packageinvest),
                            new XAttribute("LineInfo", sd.Narration),
                            new XAttribute("SizeId", 0),
                            new XAttribute("DueDate", DateTime.Now.ToString("yyyy-MM-dd")),
                            new XAttribute("ColorId", 0),
                            new XAttribute("Narration1", sd.Narration1),
                            new XAttribute("Narration2", sd.Narration2),
                            new XAttribute("Narration3", string.Empty),
                            new XAttribute("Narration4", string.Empty),
                            new XAttribute("Narration5", string.Empty),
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
                            new XAttribute("UPLUG", 0));
                        XEle.Add(productData);
                    }
                }
            }
            return XEle;
        }

        /// <summary>
        /// Same layout and numbering as GetProductsDataXElementRowWise, with three differences: a
        /// row qualifies by Amount above 0 instead of Qty, GrossMinusDisc is taken from the row,
        /// and the AddlDuty slot carries BillDiscAfterNet. Its Amount test matches the one
        /// DoBodyTransactionValidationForInvestigationsReceipts applies.
        /// </summary>
        public XElement GetProductsDataXElementRowWiseForAmount()
        {
            XElement XEle = new XElement("Products");
            int RNo = 0;
            foreach (HSPInvestigationsBodyData sd in _bodyDataSource)
            {
                // As in the Qty version, this caps the written rows at Count - 1 by comparing the
                // number already written.
                if (RNo < _bodyDataSource.Count - 1)
                {
                    if (sd.Amount > 0)
                    {
                        RNo++;
                        sd.RNo = RNo;
                        XElement productData = new XElement("ProductsData",
                            new XAttribute("MenuItemId", _menuItemId),
                            new XAttribute("TransId", _transId),
                            new XAttribute("RNo", RNo),
                            new XAttribute("PendingId", sd.PendingId),
                            new XAttribute("ProductId", sd.Investigations.Id),
                            new XAttribute("ContraAccountId", 0),
                            new XAttribute("UnitId", 0),
                            new XAttribute("Qty", sd.Qty),
                            new XAttribute("CF", 0),
                            new XAttribute("FreeUnitId", 0),
                            new XAttribute("FreeQty", 0),
                            new XAttribute("FreeCF", 0),
                            new XAttribute("MRP", 0),
                            new XAttribute("MRPAmount", 0),
                            new XAttribute("Rate", sd.Amount),
                            new XAttribute("Gross", sd.Gross),
                            new XAttribute("DiscRate", sd.DiscRate),
                            new XAttribute("Disc", sd.Disc),
                            new XAttribute("AddlDiscRate", 0.00m),
                            new XAttribute("AddlDisc", 0.00m),
                            new XAttribute("GrossMinusDisc", sd.GrossMinusDisc),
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
                            new XAttribute("Net", sd.Net),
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
                            new XAttribute("RouteId", sd.Packageinvest),
                            new XAttribute("LineInfo", sd.Narration),
                            new XAttribute("SizeId", 0),
                            new XAttribute("DueDate", DateTime.Now.ToString("yyyy-MM-dd")),
                            new XAttribute("ColorId", 0),
                            new XAttribute("Narration1", sd.Narration1),
                            new XAttribute("Narration2", sd.Narration2),
                            new XAttribute("Narration3", string.Empty),
                            new XAttribute("Narration4", string.Empty),
                            new XAttribute("Narration5", string.Empty),
                            new XAttribute("Date1", DateTime.Now.ToString("yyyy-MM-dd")),
                            new XAttribute("Date2", DateTime.Now.ToString("yyyy-MM-dd")),
                            new XAttribute("Date3", DateTime.Now.ToString("yyyy-MM-dd")),
                            new XAttribute("CustomsDutyRate", 0),
                            new XAttribute("CustomsDuty", 0),
                            new XAttribute("AddlDutyRate", 0),
                            new XAttribute("AddlDuty", sd.BillDiscAfterNet),//only for billdiscpercentageAfterNet
                            new XAttribute("TypeId", 0),
                            new XAttribute("SubTypeId", 0),
                            new XAttribute("StyleId", 0),
                            new XAttribute("VariantId", 0),
                            new XAttribute("MarginRate", 0),
                            new XAttribute("SDiscRate", 0),
                            new XAttribute("RackId", 0),
                            new XAttribute("StyleNo", string.Empty),
                            new XAttribute("UPLUG", 0));
                        XEle.Add(productData);
                    }
                }
            }
            return XEle;
        }

        /// <summary>
        /// Writes one PendingData element for each row except the trailing one, with no Qty test,
        /// so a row with Qty 0 still gets an entry with PendingValue 0. PendingBaseId is the
        /// header's BaseData.Id, PendingItemId is the investigation id, and PendingValue is the
        /// row's Qty.
        /// </summary>
        public XElement GetPendingBalanceDataXElement(int PendingTypeId, Int64 Id)
        {
            XElement XEle = new XElement("Pending");
            int RNo = 0;
            foreach (HSPInvestigationsBodyData sd in _bodyDataSource)
            {
                // Here RNo grows on every row, so the test follows the row position and stops at
                // the last row. With three rows, rows 1 and 2 get entries.
                if (RNo < _bodyDataSource.Count - 1)
                {
                    RNo++;
                    // The counter is increased before use, so the first element gets the previous
                    // value plus one.
                    _pendingId += 1;
                    XElement pendingData = new XElement("PendingData",
                        new XAttribute("MenuItemId", _menuItemId),
                        new XAttribute("TransId", _transId),
                        new XAttribute("PendingId", _pendingId),
                        new XAttribute("RNo", RNo),
                        new XAttribute("PendingTypeId", PendingTypeId),
                        new XAttribute("PendingBranchId", _headerData.Branch.Id),
                        new XAttribute("PendingBaseId", _headerData.BaseData.Id),
                        new XAttribute("PendingItemId", sd.Investigations.Id),
                        new XAttribute("PendingValue", sd.Qty),
                        new XAttribute("PendingToBranchId", 0));
                    XEle.Add(pendingData);
                }
            }
            return XEle;
        }
        /// <summary>
        /// Writes at most one PendingData element, and only when the footer Balance is above 0.
        /// That element has RNo 0, PendingItemId 0 and the balance as PendingValue, so Balance 250
        /// gives one entry of 250 under the next _pendingId. Without a balance, the Pending element
        /// comes back empty and _pendingId is left unchanged.
        /// </summary>
        public XElement GetPendingBalanceDataXElementForOutPatient(int PendingTypeId, Int64 Id)
        {
            XElement XEle = new XElement("Pending");
            if (_footerData.Balance > 0)
            {
                _pendingId += 1;
                XElement pendingData = new XElement("PendingData",
                    new XAttribute("MenuItemId", _menuItemId),
                    new XAttribute("TransId", _transId),
                    new XAttribute("PendingId", _pendingId),
                    new XAttribute("RNo", 0),
                    new XAttribute("PendingTypeId", PendingTypeId),
                    new XAttribute("PendingBranchId", _headerData.Branch.Id),
                    new XAttribute("PendingBaseId", _headerData.BaseData.Id),
                    new XAttribute("PendingItemId", 0),
                    new XAttribute("PendingValue", _footerData.Balance),
                    new XAttribute("PendingToBranchId", 0));
                XEle.Add(pendingData);
            }
            return XEle;
        }
        /// <summary>
        /// Builds the same per-row entries from the same fields as GetPendingBalanceDataXElement.
        /// For an equal PendingTypeId and counter state, the two produce identical output.
        /// </summary>
        public XElement GetPendingBalanceDataXElementForResult(int PendingTypeId)
        {
            XElement XEle = new XElement("Pending");
            int RNo = 0;
            foreach (HSPInvestigationsBodyData sd in _bodyDataSource)
            {
                if (RNo < _bodyDataSource.Count - 1)
                {
                    RNo++;
                    _pendingId += 1;
                    XElement pendingData = new XElement("PendingData",
                        new XAttribute("MenuItemId", _menuItemId),
                        new XAttribute("TransId", _transId),
                        new XAttribute("PendingId", _pendingId),
                        new XAttribute("RNo", RNo),
                        new XAttribute("PendingTypeId", PendingTypeId),
                        new XAttribute("PendingBranchId", _headerData.Branch.Id),
                        new XAttribute("PendingBaseId", _headerData.BaseData.Id),
                        new XAttribute("PendingItemId", sd.Investigations.Id),
                        new XAttribute("PendingValue", sd.Qty),
                        new XAttribute("PendingToBranchId", 0));
                    XEle.Add(pendingData);
                }
            }
            return XEle;
        }

        /// <summary>
        /// Each row with PendingTypeId and Qty both above 0 yields a PendingSetoffData against the
        /// row's own PendingId, with Qty as the set-off value. Rows loaded by BodyFillingValues
        /// carry the pendingType passed there and the PendingId from their record. RNo counts only
        /// the rows written, and no row is skipped by its position.
        /// </summary>
        public XElement GetPendingSetoffDataXElement()
        {
            XElement XEle = new XElement("PendingSetoff");
            int RNo = 0;
            foreach (HSPInvestigationsBodyData sd in _bodyDataSource)
            {
                if (sd.PendingTypeId > 0 && sd.Qty > 0)
                {
                    RNo++;
                    XElement pendingData = new XElement("PendingSetoffData",
                        new XAttribute("PendingId", sd.PendingId),
                        new XAttribute("MenuItemId", _menuItemId),
                        new XAttribute("TransId", _transId),
                        new XAttribute("RNo", RNo),
                        new XAttribute("PendingSetoffValue", sd.Qty));
                    XEle.Add(pendingData);
                }
            }
            return XEle;
        }


        /// <summary>
        /// Writes exactly one set-off, against the footer's PendingId with RNo 1, for TotalAmount
        /// minus PaidAmount; 1000 and 600 give 400. A PaidAmount above TotalAmount gives a negative
        /// value.
        /// </summary>
        public XElement GetPendingSetoffDataXElementForPendingBills()
        {
            XElement XEle = new XElement("PendingSetoff");
            XElement pendingData = new XElement("PendingSetoffData",
                new XAttribute("PendingId", _footerData.PendingId),
                new XAttribute("MenuItemId", _menuItemId),
                new XAttribute("TransId", _transId),
                new XAttribute("RNo", 1),
                new XAttribute("PendingSetoffValue", (_footerData.TotalAmount-_footerData.PaidAmount)));
            XEle.Add(pendingData);
            
            return XEle;
        }

        /// <summary>
        /// Calls the master-data procedure in FsGetRegId mode with an empty Master element and
        /// returns the reply plus one, so a reply of 41 gives 42. A null or empty reply gives 1.
        /// Any other reply must be an integer string, or Convert.ToInt64 throws.
        /// </summary>
        public long GenerateRegId()
        {
            long reg_id = 0;
            XElement regMstXEle = new XElement("Master");
            string dataString = dch.GetResultFromDataBase(SPName.FsGetMasterDataAll.ToString(), regMstXEle, TransType.FsGetRegId.ToString());
            if (!string.IsNullOrEmpty(dataString))
            {
                reg_id = Convert.ToInt64(dataString) + 1;
            }
            else
            {
                reg_id = 1;
            }
            return reg_id;
        }

        /// <summary>
        /// Writes the payment details as one CollectionData element. Several slots are reused:
        /// RoundoffAccountId holds the round-off type id, CreditVoucherAmount the paid amount,
        /// RedimValue the balance, ExchangeAmount the total amount, and CouponsAmount the total
        /// balance. FillingValuesOfHeaderAndSummary reads these amounts back from the same slots,
        /// so the mapping must stay in step on both sides.
        /// </summary>
        public XElement GetCollectionDataXElement()
        {
            XElement XEle = new XElement("Collection");

            XElement CollectionData = new XElement("CollectionData",
                new XAttribute("MenuItemId", _menuItemId),
                new XAttribute("TransId", _transId),
                new XAttribute("CashAccountId", _headerData.CashAccount.Id),
                new XAttribute("CardAccountId", _headerData.CardAccount.Id),
                new XAttribute("VATAccountId", 0),
                new XAttribute("RoundoffAccountId", _footerData.RoundoffType.Id),
                new XAttribute("Cash", _footerData.Cash),
                new XAttribute("Card", _footerData.Card),
                new XAttribute("Roundoff", _footerData.Roundoff),
                new XAttribute("AfterRoundoff", 0.00m),
                new XAttribute("BillDiscount", _footerData.BillDisc),
                new XAttribute("BillValue", _footerData.BillValue),
                new XAttribute("Refund", _footerData.Refund),
                new XAttribute("Customer", string.Empty),
                new XAttribute("MobileNo", string.Empty),
                new XAttribute("Email", string.Empty),
                new XAttribute("DOB", LoginUserSession._defaultDate),
                new XAttribute("Remarks", string.Empty),
                new XAttribute("BillNo", string.Empty),
                new XAttribute("InstrumentNo", string.Empty),
                new XAttribute("InstrumentDetails", string.Empty),
                new XAttribute("CreditVoucherAmount", _footerData.PaidAmount),
                new XAttribute("LoyalityAccId", 0),
                new XAttribute("RedimValue", _footerData.Balance),
                new XAttribute("ExchangeAmount", _footerData.TotalAmount),
                new XAttribute("CouponsAmount", _footerData.TotalBalance),
                new XAttribute("CouponAccId", 0));
            XEle.Add(CollectionData);
            return XEle;
        }

        /// <summary>
        /// Builds ledger lines that each pair the patient account with one other account. The sales
        /// account takes the bill value, discount and round-off; the cash account takes cash and
        /// refund; the card account takes card. Bill value, round-off and refund put their amount
        /// in the first amount argument, while discount, cash and card use the second. A line is
        /// skipped when its amount is zero, or when it is not positive for bill value, cash, card
        /// and refund.
        /// </summary>
        public XElement GetLedgerDataXElementRowWise()
        {
            XElement XEleLRow = new XElement("Ledger");
            VoucherDataHelper vch = new VoucherDataHelper();

            if (_footerData.BillValue > 0)
            {
                vch.AddLedgerDataXElement(XEleLRow, _menuItemId, _transId, 0, _headerData.Date.ToString("yyyy-MM-dd"), _headerData.Branch.Id, _headerData.PatientAccount.Id, _headerData.SalesAccount.Id, _footerData.BillValue, 0, _bodyData.Narration, 0, _footerData.BillValue, 0);//Debit Contra Account
            }

            if (_footerData.BillDisc != 0)
            {
                vch.AddLedgerDataXElement(XEleLRow, _menuItemId, _transId, 0, _headerData.DateAsyyyyMMdd, _headerData.Branch.Id, _headerData.PatientAccount.Id, _headerData.SalesAccount.Id, 0, _footerData.BillDisc, string.Empty, 0, 0, _footerData.BillDisc);//Credit Contra Account
            }

            // Round-off is added whenever it is nonzero, so a negative round-off goes in with its
            // negative amount on the same side as the bill value.
            if (_footerData.Roundoff != 0)
            {
                vch.AddLedgerDataXElement(XEleLRow, _menuItemId, _transId, 0, _headerData.Date.ToString("yyyy-MM-dd"), _headerData.Branch.Id, _headerData.PatientAccount.Id, _headerData.SalesAccount.Id, _footerData.Roundoff, 0, _bodyData.Narration, 0, _footerData.Roundoff, 0);
            }

            if (_footerData.Cash > 0)
            {
                //To Debit Cash Account Entries 
                vch.AddLedgerDataXElement(XEleLRow, _menuItemId, _transId, 0, _headerData.Date.ToString("yyyy-MM-dd"), _headerData.Branch.Id, _headerData.PatientAccount.Id, _headerData.CashAccount.Id, 0, _footerData.Cash, _bodyData.Narration, 0, 0, _footerData.Cash);
            }
            if (_footerData.Card > 0)
            {
                // To Debit Bank Account Entries
                vch.AddLedgerDataXElement(XEleLRow, _menuItemId, _transId, 0, _headerData.Date.ToString("yyyy-MM-dd"), _headerData.Branch.Id, _headerData.PatientAccount.Id, _headerData.CardAccount.Id, 0, _footerData.Card, _bodyData.Narration, 0, 0, _footerData.Card);
            }
            // A refund uses the cash account and is posted on the debit side, like the bill value.
            if (_footerData.Refund > 0)
            {
                //To Credit Cash Account Entries 
                vch.AddLedgerDataXElement(XEleLRow, _menuItemId, _transId, 0, _headerData.Date.ToString("yyyy-MM-dd"), _headerData.Branch.Id, _headerData.PatientAccount.Id, _headerData.CashAccount.Id, _footerData.Refund, 0, _bodyData.Narration, 0, _footerData.Refund, 0);
            }
            return XEleLRow;
        }

        /// <summary>
        /// Writes the totals as one SummaryData element. Net and BillValue both take the footer
        /// Amount, and BillDiscRate and BillDisc come from the footer. Every other total, including
        /// RoundoffTypeId and Roundoff, is written as zero.
        /// </summary>
        public XElement GetSummaryDataXElement()
        {
            XElement Xele = new XElement("Summary");
            XElement SummaryData = new XElement("SummaryData",
                new XAttribute("MenuItemId", _menuItemId),
                new XAttribute("TransId", _transId),
                new XAttribute("Qty", 0.00m),
                new XAttribute("QtyInBase", 0.00m),
                new XAttribute("Gross", 0.00m),
                new XAttribute("Disc", 0.00m),
                new XAttribute("AddlDisc", 0.00m),
                new XAttribute("GrossMinusDisc", 0.00m),
                new XAttribute("AssVal", 0.00m),
                new XAttribute("ServiceTax", 0.00m),
                new XAttribute("BED", 0.00m),
                new XAttribute("EdCess", 0.00m),
                new XAttribute("SHEdCess", 0.00m),
                new XAttribute("CST", 0.00m),
                new XAttribute("VAT", 0.00m),
                new XAttribute("AddlVAT", 0.00m),
                new XAttribute("Net", _footerData.Amount),
                new XAttribute("Charges", 0.00m),
                new XAttribute("Deductions", 0.00m),
                new XAttribute("RoundoffTypeId", 0.00m),
                new XAttribute("Roundoff", 0.00m),
                new XAttribute("BillValue", _footerData.Amount),
                new XAttribute("Adjusted", 0.00m),
                new XAttribute("Payment", 0.00m),
                new XAttribute("Balance", 0.00m),
                new XAttribute("BillDiscRate", _footerData.BillDiscRate),
                new XAttribute("BillDisc", _footerData.BillDisc),
                new XAttribute("TDS", 0.00m),
                new XAttribute("OtherCosts", 0.00m)
                );
            Xele.Add(SummaryData);
            return Xele;
        }

        /// <summary>
        /// Rebuilds the grid from saved line records. With requiredClear false, it drops only the
        /// trailing blank row, so loaded lines are added after the rows already there. It always
        /// ends with a fresh blank row. acceptedRejectedXele is not used; pendingType is stored on
        /// each loaded row.
        /// </summary>
        public void BodyFillingValues(XElement XEle, XElement acceptedRejectedXele,
            bool requiredClear, PendingType pendingType)
        {
            if (requiredClear)
            {
                _bodyDataSource.Clear();
            }
            else
            {
                // Removing the blank row lets loaded lines follow the existing filled rows. This
                // requires at least one row in the grid.
                _bodyDataSource.RemoveAt(_bodyDataSource.Count - 1);
            }
            int RNo = 0;
            foreach (XElement invQDataXele in XEle.Elements())
            {
                RNo++;
                // Elements with any other name are skipped.
                if (invQDataXele.Name.ToString() == "ProductsData")
                {
                    HSPInvestigationsBodyData sourcedata = new HSPInvestigationsBodyData(this);
                    sourcedata.PendingTypeId = Convert.ToInt32(pendingType);
                    // The product id is looked up in the database and then matched against
                    // InvestigationsList. Code and Description are copied from that match.
                    CommonMstData mstData = lh.GetMasterDataFromDataBaseUsingMstId(invQDataXele.Attribute("ProductId").Value);
                    sourcedata.Investigations = lh.ValidateWithGivenIdAndList(mstData, InvestigationsList);
                    sourcedata.Code = sourcedata.Investigations.Code;
                    sourcedata.Description = sourcedata.Investigations.Description;
                    sourcedata.Packageinvest = Convert.ToInt32(invQDataXele.Attribute("RouteId").Value);
                    sourcedata.Qty = Convert.ToDecimal(invQDataXele.Attribute("Qty").Value);
                    sourcedata.Amount = Convert.ToDecimal(invQDataXele.Attribute("Rate").Value);
                    // Gross and GrossMinusDisc are recomputed rather than read, while Net is taken
                    // as saved. Qty 2, Rate 150 and Disc 30 give Gross 300 and GrossMinusDisc 270,
                    // whatever the record held.
                    sourcedata.Gross = sourcedata.Qty * sourcedata.Amount;
                    sourcedata.DiscRate = Convert.ToDecimal(invQDataXele.Attribute("DiscRate").Value);
                    sourcedata.Disc = Convert.ToDecimal(invQDataXele.Attribute("Disc").Value);
                    sourcedata.GrossMinusDisc = sourcedata.Gross - sourcedata.Disc;
                    sourcedata.Net = Convert.ToDecimal(invQDataXele.Attribute("Net").Value);
                    sourcedata.Narration = invQDataXele.Attribute("LineInfo").Value;
                    // PendingId is optional. When it is present, it also becomes AgainstRNo and
                    // lets GetPendingSetoffDataXElement set this row off against it.
                    if (invQDataXele.Attribute("PendingId") != null)
                    {
                        sourcedata.PendingId = Convert.ToInt64(invQDataXele.Attribute("PendingId").Value);
                        sourcedata.AgainstRNo = Convert.ToInt64(invQDataXele.Attribute("PendingId").Value);
                    }
                    sourcedata.Narration1 = invQDataXele.Attribute("Narration1").Value;
                    sourcedata.Narration2 = invQDataXele.Attribute("Narration2").Value;
                    _bodyDataSource.Add(sourcedata);
                }
            }
            _bodyDataSource.Add(new HSPInvestigationsBodyData(this));
        }

        /// <summary>
        /// Reads collection records back into the header's cash and card accounts and the footer
        /// amounts, using the slots GetCollectionDataXElement writes. Every attribute read here
        /// must be present. When several elements are given, the last one's values stand.
        /// </summary>
        public void FillingValuesOfHeaderAndSummary(XElement XEle, XElement acceptedRejectedXele,
            bool requiredClear, PendingType pendingType)
        {
            foreach (XElement elementXML in XEle.Elements())
            {
                CommonMstData CashAccountdata = lh.GetMasterDataFromDataBaseUsingMstId(elementXML.Attribute("CashAccountId").Value);
                _headerData.CashAccount = lh.ValidateWithGivenIdAndList(CashAccountdata, CashAccountList);
                CommonMstData CardAccountdata = lh.GetMasterDataFromDataBaseUsingMstId(elementXML.Attribute("CardAccountId").Value);
                _headerData.CardAccount = lh.ValidateWithGivenIdAndList(CardAccountdata, CardAccountList);
                _footerData.BillDisc = Convert.ToDecimal(elementXML.Attribute("BillDiscount").Value);
                _footerData.BillValue = Convert.ToDecimal(elementXML.Attribute("BillValue").Value);
                _footerData.Roundoff = Convert.ToDecimal(elementXML.Attribute("Roundoff").Value);
                _footerData.Cash = Convert.ToDecimal(elementXML.Attribute("Cash").Value);
                _footerData.Card = Convert.ToDecimal(elementXML.Attribute("Card").Value);
                _footerData.Refund = Convert.ToDecimal(elementXML.Attribute("Refund").Value);
                _footerData.TotalAmount = Convert.ToDecimal(elementXML.Attribute("ExchangeAmount").Value);
                _footerData.PaidAmount = Convert.ToDecimal(elementXML.Attribute("CreditVoucherAmount").Value);
                _footerData.TotalBalance = Convert.ToDecimal(elementXML.Attribute("CouponsAmount").Value);
                _footerData.Balance= Convert.ToDecimal(elementXML.Attribute("RedimValue").Value);
               
            }
        }

        /// <summary>
        /// Loads header records into _headerData. Each id is resolved through the database and
        /// matched against its picker list. VoucherTypeId goes into BaseData.Id, and MRVNoId,
        /// stored as 0 or 1, becomes IsCreditBill.
        /// </summary>
        public void HeaderFillingValues(XElement headerXEle, bool editMode)
        {
            foreach (XElement elementXML in headerXEle.Elements())
            {
                // In edit mode the stored TransId and Date are kept. Otherwise _transId becomes 0
                // and the date becomes the current time, while every other field is still loaded.
                if (editMode)
                {
                    _transId = Convert.ToInt64(elementXML.Attribute("TransId").Value);
                    _headerData.Date = Convert.ToDateTime(elementXML.Attribute("Date").Value);
                }
                else
                {
                    _transId = 0;
                    _headerData.Date = DateTime.Now;
                }
                CommonMstData branchdata = lh.GetMasterDataFromDataBaseUsingMstId(elementXML.Attribute("BranchId").Value);
                _headerData.Branch = lh.ValidateWithGivenIdAndList(branchdata, BranchList);
                CommonMstData PriceListdata = lh.GetMasterDataFromDataBaseUsingMstId(elementXML.Attribute("PriceListId").Value);
                _headerData.PriceList = lh.ValidateWithGivenIdAndList(PriceListdata, PriceListList);
                CommonMstData packagsedata = lh.GetMasterDataFromDataBaseUsingMstId(elementXML.Attribute("AgentId").Value);
                _headerData.Packages = lh.ValidateWithGivenIdAndList(packagsedata, PackagesList);
                CommonMstData patientName = lh.GetMasterDataFromDataBaseUsingMstId(elementXML.Attribute("AccountId").Value);
                _headerData.PatientAccount = lh.ValidateWithGivenIdAndList(patientName, PatientAccountList);
                CommonMstData SalesTrans = lh.GetMasterDataFromDataBaseUsingMstId(elementXML.Attribute("ContraAccountId").Value);
                _headerData.SalesAccount = lh.ValidateWithGivenIdAndList(SalesTrans, SalesAccountList);
                _headerData.BaseData.Id = Convert.ToInt64(elementXML.Attribute("VoucherTypeId").Value);
                _headerData.IsCreditBill = Convert.ToBoolean(Convert.ToInt32(elementXML.Attribute("MRVNoId").Value));
                _headerData.RefBillNo = elementXML.Attribute("RefBillNo").Value;
                _headerData.RefBillDate = Convert.ToDateTime(elementXML.Attribute("RefBillDate").Value);
                _headerData.LRNo = elementXML.Attribute("LRNo").Value;
                _headerData.LRDate = Convert.ToDateTime(elementXML.Attribute("LRDate").Value);
                _headerData.Remarks = elementXML.Attribute("Remarks").Value;

                // Doctor and referring doctor are replaced only when the lookup returns a record,
                // while every other header field is always overwritten.
                CommonMstData consultDoctor = lh.GetMasterDataFromDataBaseUsingMstId(elementXML.Attribute("DepartmentId").Value);
                if (consultDoctor != null)
                {
                    _headerData.Doctor = lh.ValidateWithGivenIdAndList(consultDoctor, DoctorsList);
                }
                CommonMstData referenceDoctorDoctor = lh.GetMasterDataFromDataBaseUsingMstId(elementXML.Attribute("AreaId").Value);
                if (referenceDoctorDoctor != null)
                {
                    _headerData.ReferenceDoctor = lh.ValidateWithGivenIdAndList(referenceDoctorDoctor, RefDoctorsList);
                }

            }
        }

        /// <summary>
        /// Copies the round-off type, bill discount rate, bill discount, round-off and balance from
        /// SummaryData elements into the footer. Each of the four amounts is optional and stays
        /// unchanged when its attribute is missing.
        /// </summary>
        public void SummaryFillingValues(XElement headerXEle)
        {
            foreach (XElement dataXEle in headerXEle.Elements())
            {
                if (dataXEle.Name.ToString() == "SummaryData")
                {
                    // RoundoffTypeId must parse as a whole number. The first roundoffTypeList
                    // entry with that id becomes the type, and when none matches the current type
                    // is kept.
                    List<MstType> rdrType = roundoffTypeList.Where(x => x.Id.Equals(Convert.ToInt64(dataXEle.Attribute("RoundoffTypeId").Value))).ToList();

                    if (rdrType != null && rdrType.Count > 0)
                    {
                        _footerData.RoundoffType = rdrType[0];
                    }
                    if (dataXEle.Attribute("BillDiscRate")!=null)
                    {
                    _footerData.BillDiscRate = Convert.ToDecimal(dataXEle.Attribute("BillDiscRate").Value);
                    }
                    if (dataXEle.Attribute("BillDisc")!=null)
                    {
                    _footerData.BillDisc = Convert.ToDecimal(dataXEle.Attribute("BillDisc").Value);
                    }
                    if (dataXEle.Attribute("Roundoff") != null)
                    {
                        _footerData.Roundoff = Convert.ToDecimal(dataXEle.Attribute("Roundoff").Value);
                    }
                    if (dataXEle.Attribute("Balance")!=null)
                    {
                    _footerData.Balance = Convert.ToDecimal(dataXEle.Attribute("Balance").Value);
                    }
                }
            }
        }

        /// <summary>
        /// Runs only when the duplicate option is on; otherwise it returns true. It numbers every
        /// row 1, 2, 3 and, for each investigation id found more than once, clears the marker on
        /// the first row and marks each later row with an asterisk and a tooltip naming the first
        /// row's number. Rows without duplicates are cleared. It returns false if any duplicate
        /// exists.
        /// </summary>
        public bool DoNotAllowDuplicateProductsInSales()
        {
            bool status = true;
            if (LoginUserOptions.DoNotAllowDuplicateInvestigationsInInvestigations)
            {
                int RNo = 0;
                foreach (HSPInvestigationsBodyData data in _bodyDataSource)
                {
                    RNo++;
                    data.RNo = RNo;
                    // The first match is always a row this loop has already numbered, so the
                    // tooltip has the right number. The same id in rows 2 and 5 marks row 5 with
                    // row 2. Later visits to row 5 redo the same marking.
                    List<HSPInvestigationsBodyData> InvestigationsDataList = _bodyDataSource.Where(x => x.Investigations.Id.Equals(data.Investigations.Id)).ToList();
                    if (InvestigationsDataList != null && InvestigationsDataList.Count() > 1)
                    {
                        for (int i = 0; i < InvestigationsDataList.Count(); i++)
                        {
                            if (i == 0)
                            {
                                InvestigationsDataList[i].ErrorLabel = string.Empty;
                                InvestigationsDataList[i].ToolTip = string.Empty;
                            }
                            else
                            {
                                InvestigationsDataList[i].ErrorLabel = "*";
                                InvestigationsDataList[i].ToolTip = "This Product already given in rowNo " + InvestigationsDataList[0].RNo;
                            }
                        }
                        status = false;
                    }
                    else
                    {
                        data.ErrorLabel = string.Empty;
                        data.ToolTip = string.Empty;
                    }
                }
                return status;
            }
            return status;
        }

        /// <summary>
        /// The request header is valid once a branch with an id above 0 is chosen.
        /// </summary>
        public bool DoHeaderTransactionValidationForInvestigationsRequest()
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
        /// The receipt header also needs the patient, sales, card and cash accounts, each non-null
        /// with an id above 0.
        /// </summary>
        public bool DoHeaderTransactionValidationForInvestigationsReceipts()
        {
            if (_headerData.Branch != null && _headerData.Date != null && _headerData.PatientAccount != null
                && _headerData.SalesAccount != null && _headerData.CardAccount != null && _headerData.CashAccount != null)
            {
                if (_headerData.Branch.Id > 0 && _headerData.PatientAccount.Id > 0 && _headerData.SalesAccount.Id > 0
                    && _headerData.CardAccount.Id > 0 && _headerData.CashAccount.Id > 0)
                {
                    return true;
                }
            }
            return false;
        }

        /// <summary>
        /// Checks every row except the last: each must have an investigation id above 0 and a
        /// nonzero Qty. The first failing row returns false at once, and true needs at least one
        /// passing row, so a grid holding only the blank row, or no rows, gives false. For example,
        /// rows (id 4, Qty 1), (id 0, Qty 2) and the blank row fail at the second row.
        /// </summary>
        public bool DoBodyTransactionValidationForInvestigations()
        {
            bool status = false;
            int RNo = 0;
            if (_bodyDataSource.Count > 0)
            {
                foreach (HSPInvestigationsBodyData data in _bodyDataSource)
                {
                    RNo++;
                    if (RNo < _bodyDataSource.Count)
                    {
                        if (data.Investigations.Id > 0
                            && data.Qty != 0
                             )
                        {
                            status = true;
                        }
                        else
                        {
                            return false;
                        }
                    }
                }
            }
            return status;
        }

        /// <summary>
        /// Same walk and outcome as DoBodyTransactionValidationForInvestigations, except that each
        /// checked row needs a nonzero Amount instead of a nonzero Qty.
        /// </summary>
        public bool DoBodyTransactionValidationForInvestigationsReceipts()
        {
            bool status = false;
            int RNo = 0;
            if (_bodyDataSource.Count > 0)
            {
                foreach (HSPInvestigationsBodyData data in _bodyDataSource)
                {
                    RNo++;
                    if (RNo < _bodyDataSource.Count)
                    {
                        if (data.Investigations.Id > 0
                            && data.Amount!=0
                             )
                        {
                            status = true;
                        }
                        else
                        {
                            return false;
                        }
                    }
                }
            }
            return status;
        }

        /// <summary>
        /// Returns true without any lookup when barcode-wise rates are off. Otherwise it loads
        /// base-unit data for ListId and returns the opposite of what bvh's
        /// ValidationForAllBarcodeTypes gives for that product's serial-number flag.
        /// </summary>
        public bool SetRateAndMRPByChangeOfProductOrUnit(Int64 ListId)
        {
            if (!LoginUserOptions.EnableBarcodeWiseRates)
                return true;

            MstBaseUnitData obj = new MasterPropertiesHelper().GetMstBaseUnitDataByGivenId(ListId);
            if (bvh.ValidationForAllBarcodeTypes(obj.IsSerialNoProduct))
                return false;
            else
                return true;
        }

        /// <summary>
        /// Recomputes five footer totals as plain sums over every grid row, including the blank
        /// row. Rows with Amount 100 and 250 plus a blank row holding 0 give Amount 350. Bill
        /// discount, round-off, cash, card and balance are not touched here.
        /// </summary>
        public void UpdateFooterData()
        {
            _footerData.Amount = _bodyDataSource.Sum(x => x.Amount);
            _footerData.Gross = _bodyDataSource.Sum(x => x.Gross);
            _footerData.Disc = _bodyDataSource.Sum(x => x.Disc);
            _footerData.GrossMinusDisc = _bodyDataSource.Sum(x => x.GrossMinusDisc);
            _footerData.Net = _bodyDataSource.Sum(x => x.Net);
        }
    }
}
