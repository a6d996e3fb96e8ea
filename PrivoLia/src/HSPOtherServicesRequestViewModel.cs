/*
 * Holds the screen state for a hospital services request or receipt: a header, a grid of service
 * rows that ends in a blank entry row, and a one-row footer of totals and payments. The
 * constructor loads the services list from the database, and OtherServicesDataGridData builds the
 * grid and footer collections. For saving, the Get...XElement methods turn this state into XML
 * sections (header, products, pending, setoff, collection, ledger, summary, master), most of which
 * carry the same MenuItemId and TransId. For editing, the ...FillingValues methods read the same
 * attribute names back. The counter _pendingId is shared by both pending builders, so the order in
 * which they are called decides the PendingIds.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Xml.Linq;
using TalleTor.Constants;
using TalleTor.Helpers;
using TalleTor.DataModel;
using TalleTor.LandevelEnums;
using PrivoLia.HospitalManagementModel;

namespace PrivoLia
{
    public class HSPOtherServicesRequestViewModel
    {
        /// <summary>
        /// Runs every stored-procedure call in this class, so it must be created before
        /// ListPreparationForCombo runs in the constructor.
        /// </summary>
        private DataConnHelper dch;
        private ListHelper lh;
        public BarcodesValidationHelper bvh;

        /// <summary>
        /// The master record that GetMasterDataXElement writes out; its TypeId also decides the
        /// RoleId there.
        /// </summary>
        public CommonMstData BaseData;

        public HSPOtherServicesRequestHeaderData _headerData;
        /// <summary>
        /// The first row object made by OtherServicesDataGridData. GetLedgerDataXElementRowWise
        /// takes its Narration for every ledger line, even after ClearingBodyDataSource or
        /// BodyFillingValues has replaced the rows in the collection with other objects.
        /// </summary>
        public HSPOtherServicesBodyData _servicesbodyData;
        public OtherServicesSummaryData _servicesfooterData;
        /// <summary>
        /// Rows bound to the grid. By convention the last entry is an empty input row:
        /// ClearingBodyDataSource and BodyFillingValues always end the collection with a fresh row,
        /// and the builders and validators leave out, or cap at, the last position.
        /// </summary>
        public ObservableCollection<HSPOtherServicesBodyData> _servicesbodyDataSource;
        public ObservableCollection<OtherServicesSummaryData> _servicesfooterDataSource;

        public List<MstType> GroupList { get; set; }

        /// <summary>
        /// These lists start empty in the constructor. HeaderFillingValues and
        /// FillingValuesOfHeaderAndSummary pass them to ValidateWithGivenIdAndList when they map
        /// stored ids back to selections.
        /// </summary>
        public List<CommonMstData> BranchList;
        public List<CommonMstData> PriceListList;
        public List<CommonMstData> CardAccountList;
        public List<CommonMstData> CashAccountList;
        public List<CommonMstData> SalesAccountList;
        public List<CommonMstData> PatientAccountList;
        public List<CommonMstData> ServicesList;
        public List<CommonMstData> InsuranceList;
        public List<CommonMstData> InsuranceAccountList;

        /// <summary>
        /// Running PendingId counter. GetPendingBalanceDataXElement and
        /// GetPendingDataXElementBalance each add one per element, and nothing here resets it.
        /// Starting from 0, the first pending element gets PendingId 1.
        /// </summary>
        public long _pendingId = 0;
        /// <summary>
        /// Zero for a new transaction. HeaderFillingValues sets it from the stored TransId in edit
        /// mode and back to 0 otherwise, and every section builder copies it.
        /// </summary>
        public long _transId = 0;
        public int _menuItemId = 0;

        public List<MstType> roundoffTypeList = new List<MstType>();

        public HSPOtherServicesRequestViewModel(int menuitemId)
        {
            _menuItemId = menuitemId;
            dch = new DataConnHelper();
            lh = new ListHelper();
            bvh = new BarcodesValidationHelper();

            BaseData = new CommonMstData();

            _headerData = new HSPOtherServicesRequestHeaderData(this);
            GroupList = new List<MstType>();

            BranchList = new List<CommonMstData>();
            PriceListList = new List<CommonMstData>();
            CardAccountList = new List<CommonMstData>();
            CashAccountList = new List<CommonMstData>();
            SalesAccountList = new List<CommonMstData>();
            PatientAccountList = new List<CommonMstData>();
            InsuranceList = new List<CommonMstData>();
            InsuranceAccountList = new List<CommonMstData>();
            // ServicesList is the only lookup list loaded here. It needs dch from above, and
            // BodyFillingValues resolves stored services against it.
            ServicesList = ListPreparationForCombo(MstTypeId.tIdHspServices);

            OtherServicesDataGridData();
        }

        /// <summary>
        /// Replaces the body and footer collections with new ones that each hold one new object.
        /// The single body row acts as the blank entry row, and the single footer object is the
        /// totals row that UpdateFooterData and the builders read.
        /// </summary>
        public void OtherServicesDataGridData()
        {
            _servicesbodyData = new HSPOtherServicesBodyData(this);
            _servicesfooterData = new OtherServicesSummaryData();

            _servicesbodyDataSource = new ObservableCollection<HSPOtherServicesBodyData>();
            _servicesfooterDataSource = new ObservableCollection<OtherServicesSummaryData>();

            _servicesbodyDataSource.Add(_servicesbodyData);
            _servicesfooterDataSource.Add(_servicesfooterData);
        }

        /// <summary>
        /// Loads one master type for a combo box. It sends &lt;Mst&gt;&lt;MstData
        /// TypeId=n/&gt;&lt;/Mst&gt; to uspFillMasters in NewMst mode and maps each returned child
        /// element to a CommonMstData.
        /// </summary>
        public List<CommonMstData> ListPreparationForCombo(MstTypeId mstTypeid)
        {
            List<CommonMstData> masterList = new List<CommonMstData>();

            // The enum is sent as its integer value, not its name.
            XElement mstData = new XElement("Mst", new XElement("MstData", new XAttribute("TypeId", Convert.ToInt32(mstTypeid))));

            string xEle = dch.GetResultFromDataBase(SPName.uspFillMasters.ToString(), mstData, TransType.NewMst.ToString());

            // A null or empty reply yields an empty list, never null.
            if (!string.IsNullOrEmpty(xEle))
            {
                XElement masterXEle = XElement.Parse(xEle);

                // Every child element must carry MstId, Name, TypeId, ParentId, Code and
                // Description. A missing attribute makes .Value throw a NullReferenceException,
                // and a non-numeric id makes Convert throw.
                foreach (XElement masterInfo in masterXEle.Elements())
                {
                    CommonMstData Data = new CommonMstData();

                    Data.Id = Convert.ToInt64(masterInfo.Attribute("MstId").Value);
                    Data.Name = masterInfo.Attribute("Name").Value;
                    Data.TypeId = Convert.ToInt32(masterInfo.Attribute("TypeId").Value);
                    Data.ParentId = Convert.ToInt64(masterInfo.Attribute("ParentId").Value);
                    Data.Code = masterInfo.Attribute("Code").Value;
                    Data.Description = masterInfo.Attribute("Description").Value;

                    masterList.Add(Data);
                }
            }

            return masterList;
        }

        #region "ToXELE Methods"

        /// <summary>
        /// Builds the single HeaderData row. Dates are formatted yyyy-MM-dd, and
        /// HeaderFillingValues reads back the attributes that are not fixed zeros or empty strings.
        /// </summary>
        public XElement GetHeaderDataXElement()
        {
            XElement Header = new XElement("Header");

            long vouchertypeId = 0;
            // Uses the voucher type in BaseData when one is set (Id above 0), and otherwise falls
            // back to OutBaseData. For example, with BaseData.Id 0 and OutBaseData.Id 7, 7 is
            // sent.
            if (_headerData.BaseData.Id > 0)
                vouchertypeId = _headerData.BaseData.Id;
           
            else vouchertypeId = _headerData.OutBaseData.Id;

            // Some attributes carry fields under other names: AgentId holds the insurance,
            // TransporterId holds the insurance account, BeatId holds InPatientTransId, AccountId
            // holds the patient account and ContraAccountId holds the sales account. DueDate is
            // always today.
            XElement headerData = new XElement("HeaderData",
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
                 new XAttribute("VoucherTypeId", vouchertypeId),
                 new XAttribute("ExecutiveId", 0),
                 new XAttribute("DepartmentId", 0),
                 new XAttribute("DivisionId", 0),
                 new XAttribute("ProjectId", 0),
                 new XAttribute("ProfitCentreId", 0),
                 new XAttribute("CostCentreId", 0),
                 new XAttribute("WarehouseId", 0),
                 new XAttribute("AreaId", 0),
                 new XAttribute("BeatId", _headerData.InPatientTransId),
                 new XAttribute("RouteId", 0),
                 new XAttribute("TaxTypeId", 0),
                 new XAttribute("PriceListId", _headerData.PriceList.Id),
                 new XAttribute("AgentId", _headerData.Insurance.Id),
                 new XAttribute("TransporterId", _headerData.InsuranceAccount.Id),
                 new XAttribute("OrderVNoId", 0),
                 new XAttribute("MRVNoId", 0),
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

            Header.Add(headerData);

            return Header;
        }


        /// <summary>
        /// Emits one ProductsData row per service row whose Qty is above 0 and numbers the rows 1,
        /// 2, ... in emission order. Rate carries the row's Amount, which BodyFillingValues reads
        /// back into Amount, and GrossMinusDisc is sent as 0.
        /// </summary>
        public XElement GetServicesBodyDataXElementRowWise()
        {
            XElement OtherServiceRequest = new XElement("Products");

            int RNo = 0;

            foreach (HSPOtherServicesBodyData data in _servicesbodyDataSource)
            {
                // Caps the count of emitted rows at Count - 1, because RNo grows only when a row
                // is emitted. With rows [qty 2, qty 0, blank], only the first is emitted. With
                // [qty 0, qty 1, qty 3], the second and third are emitted as RNo 1 and 2.
                if (RNo < _servicesbodyDataSource.Count - 1)
                {
                    if (data.Qty > 0)
                    {
                        RNo = RNo + 1;
                        // The number is also written back onto the row object, so later code sees
                        // the same RNo that went into the XML.
                        data.RNo = RNo;

                        XElement productData = new XElement("ProductsData",
                           new XAttribute("MenuItemId", _menuItemId),
                           new XAttribute("TransId", _transId),
                           new XAttribute("RNo", RNo),
                           new XAttribute("PendingId", data.PendingId),
                           new XAttribute("ProductId", data.Services.Id),
                           new XAttribute("ContraAccountId", 0),
                           new XAttribute("UnitId", 0),
                           new XAttribute("Qty", data.Qty),
                           new XAttribute("CF", 0),
                           new XAttribute("FreeUnitId", 0),
                           new XAttribute("FreeQty", 0),
                           new XAttribute("FreeCF", 0),
                           new XAttribute("MRP", 0),
                           new XAttribute("MRPAmount", 0),
                           new XAttribute("Rate", data.Amount),
                           new XAttribute("Gross", data.Gross),
                           new XAttribute("DiscRate", data.DiscRate),
                           new XAttribute("Disc", data.Disc),
                           new XAttribute("AddlDiscRate", 0),
                           new XAttribute("AddlDisc", 0),
                           new XAttribute("GrossMinusDisc", 0),
                           new XAttribute("AssVal", 0),
                           new XAttribute("ServiceTaxRate", 0),
                           new XAttribute("ServiceTax",  0),
                           new XAttribute("BEDRate",  0),
                           new XAttribute("BED", 0),
                           new XAttribute("EdCessRate",  0),
                           new XAttribute("EdCess", 0),
                           new XAttribute("SHEdCessRate", 0),
                           new XAttribute("SHEdCess", 0),
                           new XAttribute("CSTRate", 0),
                           new XAttribute("CST", 0),
                           new XAttribute("VATRate", 0),
                           new XAttribute("VAT",  0),
                           new XAttribute("Net", data.Net),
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
                           new XAttribute("LineInfo", data.Narration),
                           new XAttribute("SizeId", 0),
                           new XAttribute("DueDate", DateTime.Now.ToString("yyyy-MM-dd")),
                           new XAttribute("ColorId", 0),
                           new XAttribute("Narration1", data.Narration1),
                           new XAttribute("Narration2", data.Narration2),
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
                           new XAttribute("UPLUG", 0)
                           );

                        OtherServiceRequest.Add(productData);
                    }
                }
            }

            return OtherServiceRequest;
        }


        /// <summary>
        /// Same as GetServicesBodyDataXElementRowWise, except that it selects rows by Amount above
        /// 0 instead of Qty and sends the row's real GrossMinusDisc. It also writes RNo back onto
        /// each emitted row.
        /// </summary>
        public XElement GetServicesBodyDataXElementRowWiseForAmount()
        {
            XElement OtherServiceRequest = new XElement("Products");

            int RNo = 0;

            foreach (HSPOtherServicesBodyData data in _servicesbodyDataSource)
            {
                // The same Count - 1 cap on emitted rows applies here.
                if (RNo < _servicesbodyDataSource.Count - 1)
                {
                    if (data.Amount > 0)
                    {
                        RNo = RNo + 1;

                        data.RNo = RNo;

                        XElement productData = new XElement("ProductsData",
                           new XAttribute("MenuItemId", _menuItemId),
                           new XAttribute("TransId", _transId),
                           new XAttribute("RNo", RNo),
                           new XAttribute("PendingId", data.PendingId),
                           new XAttribute("ProductId", data.Services.Id),
                           new XAttribute("ContraAccountId", 0),
                           new XAttribute("UnitId", 0),
                           new XAttribute("Qty", data.Qty),
                           new XAttribute("CF", 0),
                           new XAttribute("FreeUnitId", 0),
                           new XAttribute("FreeQty", 0),
                           new XAttribute("FreeCF", 0),
                           new XAttribute("MRP", 0),
                           new XAttribute("MRPAmount", 0),
                           new XAttribute("Rate", data.Amount),
                           new XAttribute("Gross", data.Gross),
                           new XAttribute("DiscRate", data.DiscRate),
                           new XAttribute("Disc", data.Disc),
                           new XAttribute("AddlDiscRate", 0),
                           new XAttribute("AddlDisc", 0),
                           new XAttribute("GrossMinusDisc", data.GrossMinusDisc),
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
                           new XAttribute("Net", data.Net),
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
                           new XAttribute("LineInfo", data.Narration),
                           new XAttribute("SizeId", 0),
                           new XAttribute("DueDate", DateTime.Now.ToString("yyyy-MM-dd")),
                           new XAttribute("ColorId", 0),
                           new XAttribute("Narration1", data.Narration1),
                           new XAttribute("Narration2", data.Narration2),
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
                           new XAttribute("UPLUG", 0)
                           );

                        OtherServiceRequest.Add(productData);
                    }
                }
            }

            return OtherServiceRequest;
        }


        /// <summary>
        /// Creates one pending entry per service row, valued at the row's Qty, under the given
        /// pending type, the header branch and the voucher type in BaseData.Id.
        /// </summary>
        public XElement GetPendingBalanceDataXElement(int PendingTypeId)
        {
            XElement pending = new XElement("Pending");
            int RNo = 0;

            foreach (HSPOtherServicesBodyData data in _servicesbodyDataSource)
            {
                // RNo grows on every pass, so this takes exactly the first Count - 1 rows whatever
                // their Qty. For example, with 3 rows and _pendingId 0, rows 1 and 2 get
                // PendingIds 1 and 2. With 0 or 1 rows, the result is an empty Pending element.
                if (RNo < _servicesbodyDataSource.Count - 1)
                {
                    RNo = RNo + 1;

                    // The shared counter advances for each row, so a later call to
                    // GetPendingDataXElementBalance continues from the last id used here.
                    _pendingId = _pendingId + 1;

                    XElement PendingData = new XElement("PendingData",
                       new XAttribute("MenuItemId", _menuItemId),
                       new XAttribute("TransId", _transId),
                       new XAttribute("PendingId", _pendingId),
                       new XAttribute("RNo", RNo),
                       new XAttribute("PendingTypeId", PendingTypeId),
                       new XAttribute("PendingBranchId", _headerData.Branch.Id),
                       new XAttribute("PendingBaseId", _headerData.BaseData.Id),
                       new XAttribute("PendingItemId", data.Services.Id),
                       new XAttribute("PendingValue", data.Qty),
                       new XAttribute("PendingToBranchId", 0)
                       );

                    pending.Add(PendingData);
                }
            }

            return pending;
        }

        /// <summary>
        /// Emits setoff rows only for rows loaded against an earlier pending entry (PendingTypeId
        /// above 0, set by BodyFillingValues) whose Qty is above 0. There is no last-row cap here.
        /// RNo counts only the emitted rows, and PendingId is the row's stored id, not the counter.
        /// </summary>
        public XElement GetPendingSetoffDataXElement()
        {
            XElement pendingSetoff = new XElement("PendingSetoff");
            int RNo = 0;

            foreach (HSPOtherServicesBodyData data in _servicesbodyDataSource)
            {
                if (data.PendingTypeId > 0 && data.Qty > 0)
                {
                    RNo = RNo + 1;

                    XElement pendingSetoffData = new XElement("PendingSetoffData",
                     new XAttribute("PendingId", data.PendingId),
                     new XAttribute("MenuItemId", _menuItemId),
                     new XAttribute("TransId", _transId),
                     new XAttribute("RNo", RNo),
                     new XAttribute("PendingSetoffValue", data.Qty)
                     );

                    pendingSetoff.Add(pendingSetoffData);
                }
            }

            return pendingSetoff;
        }

        /// <summary>
        /// Records any unsettled footer Balance as one pending entry that has no item and RNo 0.
        /// </summary>
        public XElement GetPendingDataXElementBalance()
        {
            XElement pendingData = new XElement("Pending");

            // A zero balance yields an empty Pending element, and the counter does not move.
            if (_servicesfooterData.Balance != 0)
            {
                int PendingTypeId = 0;
                // The sign picks the type, and the value is sent as a magnitude. Balance 150 gives
                // OutstandingRcpt 150, and Balance -150 gives OutstandingPay 150.
                if (_servicesfooterData.Balance > 0)
                    PendingTypeId = (int)PendingType.OutstandingRcpt;

                else PendingTypeId = (int)PendingType.OutstandingPay;


                long _rno = 0;

                // Continues the shared counter. After GetPendingBalanceDataXElement has used ids 1
                // and 2, this entry gets PendingId 3.
                _pendingId = _pendingId + 1;

                _rno = _pendingId;

                XElement PendingData = new XElement("PendingData",
                   new XAttribute("MenuItemId", _menuItemId),
                   new XAttribute("TransId", _transId),
                   new XAttribute("PendingId", _rno),
                   new XAttribute("RNo", 0),
                   new XAttribute("PendingTypeId", PendingTypeId),
                   new XAttribute("PendingBranchId", _headerData.Branch.Id),
                   new XAttribute("PendingBaseId", _headerData.BaseData.Id),
                   new XAttribute("PendingItemId", 0),
                   new XAttribute("PendingValue", Math.Abs(_servicesfooterData.Balance)),
                   new XAttribute("PendingToBranchId", 0)
                   );

                pendingData.Add(PendingData);
            }

            return pendingData;
        }

        /// <summary>
        /// Builds the MstData element for a new master record, stamped with the current user and
        /// the current date and time.
        /// </summary>
        public XElement GetMasterDataXElement()
        {
            string date = DateTime.Now.ToString("yyyy-MM-dd");
            string time = string.Format("{0:HH:mm:ss}", DateTime.Now);

            // Type ids below 1100 all get the patient role. Any other type id is used as its own
            // role id.
            if (BaseData.TypeId < 1100)
            {
                BaseData.RoleId = Convert.ToInt32(MstRoleId.rIdPatient);
            }
            else
                BaseData.RoleId = BaseData.TypeId;

            // The Name attribute is a number from GenerateRegId, not BaseData.Name.
            long Name = GenerateRegId();

            // Code and Description are trimmed, so both must be non-null or Trim throws.
            XElement MstData = new XElement("MstData",
               new XAttribute("MstId", BaseData.Id),
               new XAttribute("Name", Name),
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

            return MstData;
        }

        /// <summary>
        /// Wraps the next registration number in RegInfo/RegInfoData/MaxInstNo. Each call runs its
        /// own database query, just as GetMasterDataXElement does.
        /// </summary>
        private XElement GetRegInfoDataXEle()
        {
            long maxinstno = 0;

            maxinstno = GenerateRegId();

            XElement regInfo = new XElement("RegInfo",
                                 new XElement("RegInfoData",
                                 new XAttribute("MaxInstNo", maxinstno)
                                 ));

            return regInfo;
        }

        /// <summary>
        /// Asks uspFillMasters in MstMaxInstNo mode for the current maximum and adds one. A reply
        /// of "41" gives 42, and an empty reply gives 1. A reply that is not a whole number makes
        /// Convert.ToInt64 throw.
        /// </summary>
        public long GenerateRegId()
        {
            long Name = 0;
            XElement mstData = new XElement("Master");

            string xEle = dch.GetResultFromDataBase(SPName.uspFillMasters.ToString(), mstData, TransType.MstMaxInstNo.ToString());

            if (!string.IsNullOrEmpty(xEle))
            {
                Name = Convert.ToInt64(xEle) + 1;
            }
            else Name = 1;

            return Name;
        }

        /// <summary>
        /// Builds the payment row from the footer. RedimValue carries Balance and ExchangeAmount
        /// carries TotalAmount, and FillingValuesOfHeaderAndSummary reads both back from those same
        /// attributes. RoundoffAccountId takes the selected roundoff type's Id.
        /// </summary>
        public XElement GetCollectionDataXElement()
        {
            XElement Collection = new XElement("Collection");

            XElement collectionData = new XElement("CollectionData",
              new XAttribute("MenuItemId", _menuItemId),
              new XAttribute("TransId", _transId),
              new XAttribute("CashAccountId", _headerData.CashAccount.Id),
              new XAttribute("CardAccountId", _headerData.CardAccount.Id),
              new XAttribute("VATAccountId", 0),
              new XAttribute("RoundoffAccountId", _servicesfooterData.RoundoffType.Id),
              new XAttribute("Cash", _servicesfooterData.Cash),
              new XAttribute("Card", _servicesfooterData.Card),
              new XAttribute("Roundoff", _servicesfooterData.Roundoff),
              new XAttribute("AfterRoundoff", 0),
              new XAttribute("BillDiscount", 0),
              new XAttribute("BillValue", _servicesfooterData.BillValue),
              new XAttribute("Refund", _servicesfooterData.Refund),
              new XAttribute("Customer", string.Empty),
              new XAttribute("MobileNo", string.Empty),
              new XAttribute("Email", string.Empty),
              new XAttribute("DOB", LoginUserSession._defaultDate), 
              new XAttribute("Remarks", string.Empty),
              new XAttribute("BillNo", string.Empty),
              new XAttribute("InstrumentNo", string.Empty),
              new XAttribute("InstrumentDetails", string.Empty),
              new XAttribute("CreditVoucherAmount", 0),
              new XAttribute("LoyalityAccId", 0),
              new XAttribute("RedimValue", _servicesfooterData.Balance),
              new XAttribute("ExchangeAmount", _servicesfooterData.TotalAmount),
              new XAttribute("CouponsAmount", 0),
              new XAttribute("CouponAccId", 0)
              );

            Collection.Add(collectionData);

            return Collection;
        }

        /// <summary>
        /// Builds the ledger lines through VoucherDataHelper. Each line is added only when its
        /// footer amount applies, so an unpaid bill yields only the bill line and, if set, the
        /// round-off line.
        /// </summary>
        public XElement GetLedgerDataXElementRowWise()
        {
            XElement ledgers = new XElement("Ledger");

            // The bill and round-off lines post to the insurance account when an insurance and an
            // insurance account are both selected with ids above 0. Otherwise they post to the
            // patient account. Cash, card and refund lines always use the patient account.
            long main_account_id = _headerData.PatientAccount.Id;

            if (_headerData.Insurance != null)
            {
                if (_headerData.Insurance.Id > 0)
                {
                    if (_headerData.InsuranceAccount != null)
                    {
                        if (_headerData.InsuranceAccount.Id > 0)
                        {
                            main_account_id = _headerData.InsuranceAccount.Id;
                        }
                    }
                }
            }

            // The bill line goes against the sales account, with BillValue in the first and third
            // amount arguments.
            if (_servicesfooterData.BillValue > 0)
            {
                VoucherDataHelper vHelper = new VoucherDataHelper();
                vHelper.AddLedgerDataXElement(ledgers, _menuItemId, _transId, 0, _headerData.Date.ToString("yyyy-MM-dd"), _headerData.Branch.Id, main_account_id,
               _headerData.SalesAccount.Id, _servicesfooterData.BillValue, 0, _servicesbodyData.Narration, 0, _servicesfooterData.BillValue, 0);
            }

            // Round-off is posted when it is non-zero, so a negative round-off is passed through
            // as a negative amount on the same side as the bill.
            if (_servicesfooterData.Roundoff != 0)
            {
                VoucherDataHelper vHelper = new VoucherDataHelper();
                vHelper.AddLedgerDataXElement(ledgers, _menuItemId, _transId, 0, _headerData.Date.ToString("yyyy-MM-dd"), _headerData.Branch.Id, main_account_id,
               _headerData.SalesAccount.Id, _servicesfooterData.Roundoff, 0, _servicesbodyData.Narration, 0, _servicesfooterData.Roundoff, 0);
            }

             // Cash and card lines pass their amount in the second and fourth amount arguments,
             // the opposite pair to the bill line, against the cash or card account.
             if (_servicesfooterData.Cash > 0)
            {
                VoucherDataHelper vHelper = new VoucherDataHelper();
                vHelper.AddLedgerDataXElement(ledgers, _menuItemId, _transId, 0, _headerData.Date.ToString("yyyy-MM-dd"), _headerData.Branch.Id, _headerData.PatientAccount.Id,
               _headerData.CashAccount.Id, 0, _servicesfooterData.Cash, _servicesbodyData.Narration, 0, 0, _servicesfooterData.Cash);
            }

             if (_servicesfooterData.Card > 0)
             {
                 VoucherDataHelper vHelper = new VoucherDataHelper();
                 vHelper.AddLedgerDataXElement(ledgers, _menuItemId, _transId, 0, _headerData.Date.ToString("yyyy-MM-dd"), _headerData.Branch.Id, _headerData.PatientAccount.Id,
                _headerData.CardAccount.Id, 0, _servicesfooterData.Card, _servicesbodyData.Narration, 0, 0, _servicesfooterData.Card);
             }

             // The refund line uses DateAsString rather than formatting Date, carries no
             // narration, and puts the amount in the same argument pair as the bill against the
             // cash account.
             if (_servicesfooterData.Refund > 0)
             {
                 VoucherDataHelper vHelper = new VoucherDataHelper();
                 vHelper.AddLedgerDataXElement(ledgers, _menuItemId, _transId, 0, _headerData.DateAsString, _headerData.Branch.Id, _headerData.PatientAccount.Id,
                _headerData.CashAccount.Id, _servicesfooterData.Refund, 0, string.Empty, 0, _servicesfooterData.Refund, 0);
             }

            return ledgers;
        }

        /// <summary>
        /// Builds the summary from footer totals. Gross is taken from the footer's Amount (the sum
        /// of row Amounts), not from the footer's Gross. Only Gross, Disc and Net carry values, and
        /// the rest are zero.
        /// </summary>
        public XElement GetSummaryDataXElement()
        {
            XElement Summary = new XElement("Summary");

            XElement summaryData = new XElement("SummaryData",
               new XAttribute("MenuItemId", _menuItemId),
               new XAttribute("TransId", _transId),
               new XAttribute("Qty", 0),
               new XAttribute("QtyInBase", 0),
               new XAttribute("Gross",  _servicesfooterData.Amount),
               new XAttribute("Disc",  _servicesfooterData.Disc),
               new XAttribute("AddlDisc", 0),
               new XAttribute("GrossMinusDisc", 0),
               new XAttribute("AssVal", 0),
               new XAttribute("ServiceTax", 0),
               new XAttribute("BED", 0),
               new XAttribute("EdCess", 0),
               new XAttribute("SHEdCess", 0),
               new XAttribute("CST", 0),
               new XAttribute("VAT", 0),
               new XAttribute("AddlVAT", 0),
               new XAttribute("Net",  _servicesfooterData.Net),
               new XAttribute("Charges", 0),
               new XAttribute("Deductions", 0),
               new XAttribute("RoundoffTypeId",  0),
               new XAttribute("Roundoff",  0),
               new XAttribute("BillValue", 0),
               new XAttribute("Adjusted", 0),
               new XAttribute("Payment", 0),
               new XAttribute("Balance", 0),
               new XAttribute("BillDiscRate", 0),
               new XAttribute("BillDisc",  0),
               new XAttribute("TDS",  0),
               new XAttribute("OtherCosts",  0)

               );

            Summary.Add(summaryData);

            return Summary;
        }

        #endregion

        #region "FillingForEditMode"

        /// <summary>
        /// Loads stored ProductsData rows into the grid and then appends a fresh blank entry row.
        /// </summary>
        public void BodyFillingValues(XElement XEle, XElement acceptedRejectedXele, bool requiredClear, PendingType pendingType)
        {
            if (requiredClear)
            {
                _servicesbodyDataSource.Clear();
            }
            else
            {
                // Without clearing, only the trailing blank row is removed, so the loaded rows are
                // added after the existing ones. On an empty collection, RemoveAt(-1) throws
                // ArgumentOutOfRangeException.
                _servicesbodyDataSource.RemoveAt(_servicesbodyDataSource.Count - 1);
            }

            int i = 0;

            foreach (XElement element in XEle.Elements())
            {
                i++;

                // Child elements with any other name are skipped.
                if (element.Name.ToString() == "ProductsData")
                {
                    HSPOtherServicesBodyData data = new HSPOtherServicesBodyData(this);

                    // The stored ProductId is looked up in the database and then matched against
                    // ServicesList, and Code and Description are copied from the matched service.
                    CommonMstData serviceData = lh.GetMasterDataFromDataBaseUsingMstId(element.Attribute("ProductId").Value);
                    data.Services = lh.ValidateWithGivenIdAndList(serviceData, ServicesList);

                    data.Code = data.Services.Code;
                    data.Description = data.Services.Description;

                    // The PendingId attribute is optional. When it is present, it fills both
                    // PendingId and AgainstRNo, and the row takes the given pending type, which
                    // makes it eligible for GetPendingSetoffDataXElement.
                    if (element.Attribute("PendingId") != null)
                    {
                        data.PendingId = Convert.ToInt64(element.Attribute("PendingId").Value);
                        data.AgainstRNo = Convert.ToInt64(element.Attribute("PendingId").Value);
                        data.PendingTypeId = (int)pendingType;
                    }
                    data.Qty = Convert.ToDecimal(element.Attribute("Qty").Value);
                    data.Amount = Convert.ToDecimal(element.Attribute("Rate").Value);
                    // Gross and GrossMinusDisc are recalculated, while Net is taken as stored. For
                    // example, Qty 2, Rate 150 and Disc 30 give Gross 300 and GrossMinusDisc 270,
                    // whatever Net says.
                    data.Gross = data.Qty * data.Amount;

                    data.DiscRate = Convert.ToDecimal(element.Attribute("DiscRate").Value);
                    data.Disc = Convert.ToDecimal(element.Attribute("Disc").Value);
                    data.GrossMinusDisc = data.Gross - data.Disc;

                    data.Net = Convert.ToDecimal(element.Attribute("Net").Value);

                    data.Narration = element.Attribute("LineInfo").Value;
                    data.Narration1 = element.Attribute("Narration1").Value;
                    data.Narration2 = element.Attribute("Narration2").Value;

                    _servicesbodyDataSource.Add(data);
                }
            }

            // Restores the blank entry row that the builders and validators expect at the end.
            _servicesbodyDataSource.Add(new HSPOtherServicesBodyData(this));
        }

        /// <summary>
        /// Copies the cash and card accounts and the footer payment values back from Collection
        /// rows. Each child element overwrites the previous one, so with several rows the last one
        /// wins.
        /// </summary>
        public void FillingValuesOfHeaderAndSummary(XElement XEle, XElement acceptedRejectedXele, bool requiredClear, PendingType pendingType)
        {
            foreach (XElement element in XEle.Elements())
            {
                CommonMstData cashAccountData = lh.GetMasterDataFromDataBaseUsingMstId(element.Attribute("CashAccountId").Value);
                _headerData.CashAccount = lh.ValidateWithGivenIdAndList(cashAccountData, CashAccountList);

                CommonMstData cardAccountData = lh.GetMasterDataFromDataBaseUsingMstId(element.Attribute("CardAccountId").Value);
                _headerData.CardAccount = lh.ValidateWithGivenIdAndList(cardAccountData, CardAccountList);
               
                _servicesfooterData.BillValue = Convert.ToDecimal(element.Attribute("BillValue").Value);
                _servicesfooterData.Roundoff = Convert.ToDecimal(element.Attribute("Roundoff").Value);
                _servicesfooterData.Cash = Convert.ToDecimal(element.Attribute("Cash").Value);
                _servicesfooterData.Card = Convert.ToDecimal(element.Attribute("Card").Value);
                _servicesfooterData.Refund = Convert.ToDecimal(element.Attribute("Refund").Value);
                _servicesfooterData.TotalAmount =Convert.ToDecimal(element.Attribute("ExchangeAmount").Value);

                _servicesfooterData.Balance = Convert.ToDecimal(element.Attribute("RedimValue").Value);
            }
        }

        /// <summary>
        /// Restores the header selections from stored HeaderData rows by mapping each stored id
        /// through the database and then the matching list.
        /// </summary>
        public void HeaderFillingValues(XElement headerXEle, bool editMode)
        {
            foreach (XElement element in headerXEle.Elements())
            {
                // Edit mode keeps the stored TransId and Date. Otherwise the data is treated as a
                // new transaction dated today with TransId 0, so saving creates a new record.
                if (editMode)
                {
                    _transId = Convert.ToInt64(element.Attribute("TransId").Value);
                    _headerData.Date = Convert.ToDateTime(element.Attribute("Date").Value);
                }
                else
                {
                    _transId = 0;
                    _headerData.Date = DateTime.Now;
                }

                // These are the reverse of GetHeaderDataXElement: BranchId to Branch, PriceListId
                // to PriceList, AgentId to Insurance, TransporterId to InsuranceAccount, AccountId
                // to PatientAccount and ContraAccountId to SalesAccount.
                CommonMstData branchData = lh.GetMasterDataFromDataBaseUsingMstId(element.Attribute("BranchId").Value);
                _headerData.Branch = lh.ValidateWithGivenIdAndList(branchData, BranchList);

                CommonMstData priceListData = lh.GetMasterDataFromDataBaseUsingMstId(element.Attribute("PriceListId").Value);
                _headerData.PriceList = lh.ValidateWithGivenIdAndList(priceListData, PriceListList);

                CommonMstData insurenceData = lh.GetMasterDataFromDataBaseUsingMstId(element.Attribute("AgentId").Value);
                _headerData.Insurance = lh.ValidateWithGivenIdAndList(insurenceData, InsuranceList);

                CommonMstData insurenceAccData = lh.GetMasterDataFromDataBaseUsingMstId(element.Attribute("TransporterId").Value);
                _headerData.InsuranceAccount = lh.ValidateWithGivenIdAndList(insurenceAccData, InsuranceAccountList);

                CommonMstData patientData = lh.GetMasterDataFromDataBaseUsingMstId(element.Attribute("AccountId").Value);
                _headerData.PatientAccount = lh.ValidateWithGivenIdAndList(patientData, PatientAccountList);

                CommonMstData salesData = lh.GetMasterDataFromDataBaseUsingMstId(element.Attribute("ContraAccountId").Value);
                _headerData.SalesAccount = lh.ValidateWithGivenIdAndList(salesData, SalesAccountList);

                // Setting BaseData.Id here means GetHeaderDataXElement will prefer it over
                // OutBaseData when the id is above 0.
                _headerData.BaseData.Id = Convert.ToInt64(element.Attribute("VoucherTypeId").Value);

                _headerData.RefBillNo = element.Attribute("RefBillNo").Value;
                _headerData.RefBillDate = Convert.ToDateTime(element.Attribute("RefBillDate").Value);

                _headerData.LRNo = element.Attribute("LRNo").Value;
                _headerData.LRDate = Convert.ToDateTime(element.Attribute("LRDate").Value);

                _headerData.Remarks = element.Attribute("Remarks").Value;
            }
        }

        /// <summary>
        /// Returns true immediately when barcode-wise rates are off. Otherwise it loads the
        /// service's base unit data and returns the opposite of ValidationForAllBarcodeTypes for
        /// its IsSerialNoProduct flag. No rate or MRP is assigned here.
        /// </summary>
        public bool SetRateAndMRPByChangeOfProductOrUnit(long ServiceId)
        {
           
            if (LoginUserOptions.EnableBarcodeWiseRates == false)
            {
                return true;
            }

            MstBaseUnitData objBaseUnitData = new MasterPropertiesHelper().GetMstBaseUnitDataByGivenId(ServiceId);

            if (bvh.ValidationForAllBarcodeTypes(objBaseUnitData.IsSerialNoProduct))
            {
                return false;
            }
            else
            {
                return true;
            }
        }

        #endregion

        /// <summary>
        /// Recomputes the footer totals by summing every row, the trailing entry row included. The
        /// payment fields and Balance are left as they are.
        /// </summary>
        public void UpdateFooterData()
        {
            _servicesfooterData.Amount = _servicesbodyDataSource.Sum(x => x.Amount);

            _servicesfooterData.Gross = _servicesbodyDataSource.Sum(x => x.Gross);
            _servicesfooterData.Disc = _servicesbodyDataSource.Sum(x => x.Disc);
            _servicesfooterData.GrossMinusDisc = _servicesbodyDataSource.Sum(x => x.GrossMinusDisc);
            _servicesfooterData.Net = _servicesbodyDataSource.Sum(x => x.Net);
        }

        /// <summary>
        /// Resets the grid to a single blank row and zeroes the footer.
        /// </summary>
        public void ClearingBodyDataSource()
        {
            _servicesbodyDataSource.Clear();

            _servicesbodyDataSource.Add(new HSPOtherServicesBodyData(this));

            // The totals are recomputed from the lone blank row first, and then the payment fields
            // are zeroed, because UpdateFooterData does not touch them.
            UpdateFooterData();

            _servicesfooterData.Roundoff = decimal.Zero;
            _servicesfooterData.BillValue = decimal.Zero;
            _servicesfooterData.Cash = decimal.Zero;
            _servicesfooterData.Card = decimal.Zero;
            _servicesfooterData.TotalAmount = decimal.Zero;
            _servicesfooterData.Refund = decimal.Zero;
            _servicesfooterData.Balance = decimal.Zero;
        }

        /// <summary>
        /// Flags repeated services when the option is on and returns false if any service appears
        /// more than once. With the option off, it returns true and leaves the rows untouched.
        /// </summary>
        public bool DoNotAllowDuplicateProductsInSales()
        {
            bool isSuccess = true;

            if (LoginUserOptions.DoNotAllowDuplicateInvestigationsInInvestigations)
            {
                int RNo = 0;

                foreach (HSPOtherServicesBodyData data in _servicesbodyDataSource)
                {
                    // Renumbers the rows 1, 2, ... in grid order, so the row numbers shown in
                    // tooltips match the current positions.
                    RNo++;
                    data.RNo = RNo;

                    // Collects all rows with the same service id in grid order. The first one is
                    // the earliest row, and it was numbered in this or an earlier pass. For rows
                    // A, B, A, row 3 gets "*" and a tooltip naming row 1.
                    List<HSPOtherServicesBodyData> lstHSPOtherServicesData =
                         _servicesbodyDataSource.Where(x => x.Services.Id.Equals(data.Services.Id)).ToList();

                    if (lstHSPOtherServicesData != null && lstHSPOtherServicesData.Count() > 1)
                    {
                        for (int i = 0; i < lstHSPOtherServicesData.Count(); i++)
                        {
                            if (i == 0)
                            {
                                lstHSPOtherServicesData[i].ErrorLabel = string.Empty;
                                lstHSPOtherServicesData[i].ToolTip = string.Empty;
                            }
                            else
                            {
                                lstHSPOtherServicesData[i].ErrorLabel = "*";
                                lstHSPOtherServicesData[i].ToolTip = "This Product already given in rowNo " + lstHSPOtherServicesData[0].RNo.ToString();
                            }
                        }

                        // Once any duplicate group is found, the result stays false for the rest
                        // of the loop.
                        isSuccess = false;
                    }
                    else
                    {
                        // A row with a unique service has any earlier flag and tooltip removed.
                        data.ErrorLabel = string.Empty;
                        data.ToolTip = string.Empty;
                    }
                }
            }

            return isSuccess;
        }

        #region "Transaction Validations"

        /// <summary>
        /// A request needs only a selected branch with an id above 0.
        /// </summary>
        public bool DoHeaderTransactionValidationForServicesRequest()
        {
            if (_headerData.Branch != null &&
                _headerData.Date != null)
            {
                if (_headerData.Branch.Id > 0)
                {
                    return true;
                }
            }
            return false;
        }


        /// <summary>
        /// A receipt also needs the patient, sales, card and cash accounts, each non-null with an
        /// id above 0, because the ledger and collection builders read all of them.
        /// </summary>
        public bool DoHeaderTransactionValidationForServicesReceipts()
        {
            if (_headerData.Branch != null &&
                _headerData.Date != null &&
                _headerData.PatientAccount != null &&
                _headerData.SalesAccount != null &&
                _headerData.CardAccount != null &&
                _headerData.CashAccount != null)
            {
                if (_headerData.Branch.Id > 0 &&
                    _headerData.PatientAccount.Id > 0 &&
                    _headerData.SalesAccount.Id > 0 &&
                    _headerData.CardAccount.Id > 0 &&
                    _headerData.CashAccount.Id > 0)
                {
                    return true;
                }
            }

            return false;
        }


        /// <summary>
        /// Checks every row except the last (the blank entry row). Each checked row must have a
        /// service id above 0 and a non-zero Qty, and the first failing row returns false at once.
        /// </summary>
        public bool DoBodyTransactionValidationForOtherServices()
        {
            bool result = false;

            int rNo = 0;

            if (_servicesbodyDataSource.Count > 0)
            {
                foreach (HSPOtherServicesBodyData data in _servicesbodyDataSource)
                {
                    rNo++;

                    // rNo is 1-based, so the last position (rNo equal to Count) is never checked.
                    if (rNo < _servicesbodyDataSource.Count)
                    {
                        if (data.Services.Id > 0 && data.Qty != 0)
                        {
                            result = true;
                        }

                        else return false;
                    }
                }
            }

            // Returns true only if at least one row was checked and all passed. A grid holding
            // only the blank row returns false.
            return result;
        }


        /// <summary>
        /// Same rule as DoBodyTransactionValidationForOtherServices, but it requires a non-zero
        /// Amount instead of Qty. A lone blank row again gives false.
        /// </summary>
        public bool DoBodyTransactionValidationForOtherServicesReceipts()
        {
            bool result = false;
            int rNo = 0;

            if (_servicesbodyDataSource.Count > 0)
            {
                foreach (HSPOtherServicesBodyData data in _servicesbodyDataSource)
                {
                    rNo++;

                    if (rNo < _servicesbodyDataSource.Count)
                    {
                        if (data.Services.Id > 0 && data.Amount != 0)
                        {
                            result = true;
                        }
                        else return false;
                    }
                }
            }

            return result;
        }

        #endregion
    }
}
