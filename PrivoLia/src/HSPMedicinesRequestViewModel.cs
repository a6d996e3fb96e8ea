/*
 * Holds one medicines entry document (header fields, an editable list of body rows and a single
 * footer of totals) and turns it into the XML sections a save sends to the database: Header,
 * Products, Pending, PendingSetoff, Summary, Collection, Ledger and StockLedger. Each section is
 * stamped with _menuItemId and _transId. The body collection always ends in one blank entry row;
 * most serializers and validators use the count minus one to leave it out. UpdateFooterData must
 * run after rows change, because the summary, collection and ledger builders read only the footer.
 * HeaderFillingValues, BodyFillingValuesOfMedicinesRequest and FillingValuesOfHeaderAndSummary
 * rebuild that state from stored XML for editing.
 */
using TalleTor.Constants;
using TalleTor.DataModel;
using TalleTor.Helpers;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Windows;
using System.Xml.Linq;
using System.Windows.Controls;
using TalleTor.LandevelEnums;
using Newtonsoft.Json;
using System.Windows.Media.Animation;
using Newtonsoft.Json.Linq;

namespace PrivoLia
{
    public class HSPMedicinesRequestViewModel
    {
        /// <summary>
        /// Runs the stored-procedure calls used by ListPreparationForCombo and GenerateRegId.
        /// </summary>
        DataConnHelper dch;
        ListHelper lh;
        /// <summary>
        /// Used only by SetRateAndMRPByChangeOfMedicines, to decide from the product's
        /// serial-number flag whether a medicine change is accepted.
        /// </summary>
        public BarcodesValidationHelper bvh;

        public CommonMstData BaseData;
        public HospitalManagementModel.HSPMedicinesBodyData _medicinesbodyData;
        public MedicinesSummaryData _medicinesfooterData;
        public HSPMedicinesRequestHeaderData _headerData;

        /// <summary>
        /// Grid rows plus the trailing blank entry row. Serializers that compare a counter with
        /// Count - 1 treat the final element as that blank row, so the invariant "last element is
        /// blank" must hold whenever XML is built.
        /// </summary>
        public ObservableCollection<HospitalManagementModel.HSPMedicinesBodyData> _medicinesbodyDataSource;
        public ObservableCollection<MedicinesSummaryData> _medicinesfooterDataSource;

        public List<CommonMstData> BranchList;
        public List<CommonMstData> PriceListList;
        public List<CommonMstData> CardAccountList;
        public List<CommonMstData> CashAccountList;
        public List<CommonMstData> SalesAccountList;
        public List<CommonMstData> PatientAccountList;
        public List<CommonMstData> MedicinesList;
        public List<MstType> GroupList { get; set; }

        /// <summary>
        /// _pendingId is a running counter that GetPendingBalanceDataXElementMedicines advances
        /// once per row and never resets. _transId stays 0 for a new document and is set from
        /// stored XML only in edit mode.
        /// </summary>
        public long _pendingId = 0; public long _transId = 0; public int _menuItemId = 0;

        /// <summary>
        /// These lists start empty; HeaderFillingValues resolves Location and StorageBin against
        /// them, so they must be filled before a document is loaded.
        /// </summary>
        public List<CommonMstData> UnitList = new List<CommonMstData>(); public List<CommonMstData> PartyList = new List<CommonMstData>(); public List<CommonMstData> LocationList = new List<CommonMstData>(); public List<CommonMstData> StorageBinList = new List<CommonMstData>();

        /// <summary>
        /// The header object and all lists are created before the body rows, because
        /// MedicinesDataGridData builds rows that receive this instance.
        /// </summary>
        public HSPMedicinesRequestViewModel(int menuitemId)
        {
            _menuItemId = menuitemId;
            dch = new DataConnHelper();
            lh = new ListHelper();
            bvh = new BarcodesValidationHelper();
            BaseData = new CommonMstData();
            _headerData = new HSPMedicinesRequestHeaderData(this);
            GroupList = new List<MstType>();
            BranchList = new List<CommonMstData>(); PriceListList = new List<CommonMstData>(); CardAccountList = new List<CommonMstData>(); CashAccountList = new List<CommonMstData>(); SalesAccountList = new List<CommonMstData>(); PatientAccountList = new List<CommonMstData>(); MedicinesList = new List<CommonMstData>(); PartyList = new List<CommonMstData>(); UnitList = new List<CommonMstData>();
            // Replaces the empty lists just created: MedicinesList gets the first 50 product
            // masters and UnitList the unit masters, both through ListHelper.
            MedicinesList = lh.GetTop50MastersFromDataBase(MstTypeId.Products, MasterType.Base); UnitList = lh.GetCommonMstDataList(MstTypeId.Units);

            // Creates the first blank body row and the footer, so the grid is never empty after
            // construction.
            MedicinesDataGridData();

        }

        /// <summary>
        /// Builds new collection instances instead of clearing the old ones, so any holder of the
        /// previous collections keeps the old objects. _medicinesbodyData is the same object as the
        /// single blank row added here.
        /// </summary>
        public void MedicinesDataGridData()
        {
            _medicinesbodyData = new HospitalManagementModel.HSPMedicinesBodyData(this); _medicinesfooterData = new MedicinesSummaryData();
            _medicinesbodyDataSource = new ObservableCollection<HospitalManagementModel.HSPMedicinesBodyData>(); _medicinesfooterDataSource = new ObservableCollection<MedicinesSummaryData>();
            _medicinesbodyDataSource.Add(_medicinesbodyData);
            _medicinesfooterDataSource.Add(_medicinesfooterData);
        }
        /// <summary>
        /// Resets the grid to the one blank row and recomputes the footer, which then reflects only
        /// that blank row.
        /// </summary>
        public void ClearingBodyDataSource()
        {
            _medicinesbodyDataSource.Clear();
            // The blank row is re-added so the trailing-entry-row invariant still holds for the
            // serializers and validators.
            _medicinesbodyDataSource.Add(new HospitalManagementModel.HSPMedicinesBodyData(this));
            UpdateFooterData();
        }

        /// <summary>
        /// Maps each MaritalStatus value to a MstType whose id is the enum's numeric value and
        /// whose name is its description text.
        /// </summary>
        private List<MstType> GetMartialStatusList()
        {
            var lplist = new List<MstType>();
            foreach (MaritalStatus value in Enum.GetValues(typeof(MaritalStatus)))
            {
                int typeId = Convert.ToInt32(value);
                string typeName = LoginUserSession.GetEnumDescription(value);
                var wl = new MstType(typeId, typeName);
                lplist.Add(wl);
            }
            return lplist;
        }

        /// <summary>
        /// Fetches masters of one type through the common stored procedure in List mode and maps
        /// each child element of the returned XML root to a CommonMstData. A null or empty result
        /// gives an empty list.
        /// </summary>
        public List<CommonMstData> ListPreparationForCombo(MstTypeId mstTypeid)
        {
            var retList = new List<CommonMstData>();
            // The request is <Mst><MstData TypeId="n"/></Mst>, where n is the numeric value of the
            // MstTypeId.
            var XEle = new XElement("Mst", new XElement("MstData", new XAttribute("TypeId", Convert.ToInt32(mstTypeid))));
            string outputResult = dch.GetResultFromDataBase(SPName.LandevelCommonSPDataBySP.ToString(), XEle, TransType.List.ToString());

            if (!string.IsNullOrEmpty(outputResult))
            {
                XElement OuputXEle = XElement.Parse(outputResult);
                // Each returned element must carry MstId, Name, TypeId, ParentId, Code and
                // Description attributes; a missing one throws a NullReferenceException on .Value,
                // and a non-numeric id throws from Convert.
                foreach (XElement xe in OuputXEle.Elements())
                {
                    var commn = new CommonMstData();
                    commn.Id = Convert.ToInt64(xe.Attribute("MstId").Value);
                    commn.Name = xe.Attribute("Name").Value;
                    commn.TypeId = Convert.ToInt32(xe.Attribute("TypeId").Value);
                    commn.ParentId = Convert.ToInt64(xe.Attribute("ParentId").Value);
                    commn.Code = xe.Attribute("Code").Value;
                    commn.Description = xe.Attribute("Description").Value;
                    retList.Add(commn);
                }
            }
            return retList;
        }

        /// <summary>
        /// Builds the single Header/HeaderData element. Branch, Location, SalesAccount, PriceList
        /// and StorageBin must be non-null because their Id is read directly.
        /// </summary>
        public XElement GetHeaderDataXElement()
        {
            long VoucherTypeId = 0;
            // The voucher type comes from BaseData when its Id is positive, otherwise from
            // OutBaseData. For example, BaseData.Id 0 and OutBaseData.Id 7 give 7.
            // GetPendingBalanceDataXElementMedicines picks its voucher the same way.
            if (_headerData.BaseData.Id > 0)
            {
                VoucherTypeId = _headerData.BaseData.Id;
            }
            else
            {
                VoucherTypeId = _headerData.OutBaseData.Id;
            }

            XElement XE = new XElement("Header");
            // AccountId is the patient account when one is set, otherwise Party (which then must
            // be non-null). BeatId carries InPatientTransId, and DueDate is always today; all
            // dates use yyyy-MM-dd.
            XElement singleXE = new XElement("HeaderData",
                new XAttribute("MenuItemId", _menuItemId),
                new XAttribute("TransId", _transId),
                new XAttribute("Date", _headerData.Date.ToString(("yyyy-MM-dd"))),
                new XAttribute("DueDate", DateTime.Now.ToString(("yyyy-MM-dd"))),
                new XAttribute("BranchId", _headerData.Branch.Id), new XAttribute("LocationId", _headerData.Location.Id),
                
                new XAttribute("AccountId", _headerData.PatientAccount != null ? _headerData.PatientAccount.Id : _headerData.Party.Id), 
                new XAttribute("ContraAccountId", _headerData.SalesAccount.Id),
                
                new XAttribute("VATAccountId", 0),new XAttribute("RoundoffAccountId", 0),new XAttribute("VoucherTypeId", VoucherTypeId),
                new XAttribute("ExecutiveId", 0), new XAttribute("DepartmentId", 0), new XAttribute("DivisionId", 0), new XAttribute("ProjectId", 0), new XAttribute("ProfitCentreId", 0), new XAttribute("CostCentreId", 0), new XAttribute("WarehouseId", 0), new XAttribute("AreaId", 0), new XAttribute("BeatId", _headerData.InPatientTransId),
                new XAttribute("RouteId", 0), new XAttribute("TaxTypeId", 0), new XAttribute("PriceListId", _headerData.PriceList.Id), new XAttribute("AgentId", 0), new XAttribute("TransporterId", 0),

                new XAttribute("OrderVNoId", 0), new XAttribute("MRVNoId", 0), new XAttribute("RefBillNo", _headerData.RefBillNo), new XAttribute("RefBillDate", _headerData.RefBillDate.ToString(("yyyy-MM-dd"))),new XAttribute("LRNo", _headerData.LRNo), new XAttribute("LRDate", _headerData.LRDate.ToString(("yyyy-MM-dd"))), new XAttribute("Remarks", _headerData.Remarks),
                new XAttribute("CSTAccountId", 0), new XAttribute("TaxClassId", 0), new XAttribute("ServiceTaxAccountId", 0), new XAttribute("BEDAccountId", 0), new XAttribute("EdCessAccountId", 0), new XAttribute("SHEdCessAccountId", 0), new XAttribute("Broker", string.Empty), new XAttribute("Waybill", string.Empty), new XAttribute("Vehicle", string.Empty),
                new XAttribute("Driver", string.Empty), new XAttribute("CurrencyId", 0), new XAttribute("ExchangeRateTypeId", 0), new XAttribute("ExchangeRate", 0), new XAttribute("BinId", _headerData.StorageBin.Id), new XAttribute("BRSStatus", string.Empty), new XAttribute("BRSClearDate", LoginUserSession._defaultDate));
            XE.Add(singleXE);
            return XE;
        }

        /// <summary>
        /// Emits one ProductsData per body row except the trailing blank row, numbering rows from 1
        /// and writing that number back to each row's RNo.
        /// </summary>
        public XElement GetProductsDataXElementRowWiseForMedicinesDataGrid()
        {
            XElement XE = new XElement("Products");
            int i = 0;
            foreach (var x in _medicinesbodyDataSource)
            {
                // i is still the count of rows emitted so far. With 3 rows, i is 0 and then 1 for
                // the first two (both emitted); at the third i is 2, not below 2, so the blank row
                // is skipped.
                if (i < _medicinesbodyDataSource.Count - 1)
                {
                    i = i + 1;x.RNo = i;
                    XElement singleXE = new XElement("ProductsData", 
                        new XAttribute("MenuItemId", _menuItemId), new XAttribute("TransId", _transId),
                        new XAttribute("RNo", i), 
                        new XAttribute("PendingId", x.PendingId), new XAttribute("ProductId", x.Medicines.Id),new XAttribute("ContraAccountId", 0),new XAttribute("UnitId", x.Unit.Id), new XAttribute("Qty", x.Qty), new XAttribute("CF", x.CF), new XAttribute("FreeUnitId", 0), new XAttribute("FreeQty", 0),  new XAttribute("FreeCF", 0), 
                        new XAttribute("MRP", 0), new XAttribute("MRPAmount", 0), new XAttribute("Rate", x.Rate), new XAttribute("Gross", x.Gross), new XAttribute("DiscRate", x.DiscRate), new XAttribute("Disc", x.Disc),
                        new XAttribute("AddlDiscRate", 0), new XAttribute("AddlDisc", 0), new XAttribute("GrossMinusDisc", 0), new XAttribute("AssVal", 0), new XAttribute("ServiceTaxRate", 0), new XAttribute("ServiceTax", 0), new XAttribute("BEDRate", 0),
                        new XAttribute("BED", 0), new XAttribute("EdCessRate", 0), new XAttribute("EdCess", 0), new XAttribute("SHEdCessRate", 0), new XAttribute("SHEdCess", 0), new XAttribute("CSTRate", 0), new XAttribute("CST", 0),
                        new XAttribute("VATRate", 0), new XAttribute("VAT", 0), new XAttribute("Net", x.Net), new XAttribute("LocationId", 0), new XAttribute("WarehouseId", 0), new XAttribute("AgentId", 0), new XAttribute("TransporterId", 0),
                        new XAttribute("ExecutiveId", 0), new XAttribute("DepartmentId", 0), new XAttribute("DivisionId", 0), new XAttribute("ProjectId", 0), new XAttribute("ProfitCentreId", 0), new XAttribute("CostCentreId", 0),
                        new XAttribute("BinId", 0), new XAttribute("AreaId", 0), new XAttribute("BeatId", 0), new XAttribute("RouteId", 0), new XAttribute("LineInfo", x.Narration), new XAttribute("SizeId", 0), new XAttribute("DueDate", DateTime.Now.ToString(("yyyy-MM-dd"))),
                        new XAttribute("ColorId", 0), new XAttribute("Narration1", x.Narration1), new XAttribute("Narration2", x.Narration2), new XAttribute("Narration3", string.Empty), new XAttribute("Narration4", string.Empty), new XAttribute("Narration5", string.Empty),
                        new XAttribute("Date1", DateTime.Now.ToString(("yyyy-MM-dd"))), new XAttribute("Date2", DateTime.Now.ToString(("yyyy-MM-dd"))), new XAttribute("Date3", DateTime.Now.ToString(("yyyy-MM-dd"))), new XAttribute("CustomsDutyRate", 0), new XAttribute("CustomsDuty", 0), new XAttribute("AddlDutyRate", 0), new XAttribute("AddlDuty", 0),
                        new XAttribute("TypeId", 0), new XAttribute("SubTypeId", 0), new XAttribute("StyleId", 0), new XAttribute("VariantId", 0), new XAttribute("MarginRate", 0), new XAttribute("SDiscRate", 0), new XAttribute("RackId", 0), new XAttribute("StyleNo", string.Empty), new XAttribute("UPLUG", 0));
                    
                    XE.Add(singleXE);
                }
            }
            return XE;
        }
        /// <summary>
        /// Like the request version, but rows with Qty 0 or less are dropped, and UnitId and CF are
        /// sent as 0.
        /// </summary>
        public XElement GetProductsDataXElementRowWiseForMedicinesReturns()
        {
            XElement XE = new XElement("Products");
            int i = 0;
            foreach (var x in _medicinesbodyDataSource)
            {
                if (i < _medicinesbodyDataSource.Count - 1)
                {
                    // i advances only for emitted rows, so RNo stays consecutive. For rows with
                    // Qty 2, 0, 5 and a blank row, the RNo values are 1 and 2; the zero row does
                    // not use a number.
                    if (x.Qty > 0)
                    {
                        i = i + 1; x.RNo = i;
                        XElement singleXE = new XElement("ProductsData",
                            new XAttribute("MenuItemId", _menuItemId), new XAttribute("TransId", _transId),
                            new XAttribute("RNo", i),
                            new XAttribute("PendingId", x.PendingId), new XAttribute("ProductId", x.Medicines.Id), new XAttribute("ContraAccountId", 0), new XAttribute("UnitId", 0), new XAttribute("Qty", x.Qty), new XAttribute("CF", 0), new XAttribute("FreeUnitId", 0), new XAttribute("FreeQty", 0), new XAttribute("FreeCF", 0),
                            new XAttribute("MRP", 0), new XAttribute("MRPAmount", 0), new XAttribute("Rate", x.Rate), new XAttribute("Gross", x.Gross), new XAttribute("DiscRate", x.DiscRate), new XAttribute("Disc", x.Disc),
                            new XAttribute("AddlDiscRate", 0), new XAttribute("AddlDisc", 0), new XAttribute("GrossMinusDisc", 0), new XAttribute("AssVal", 0), new XAttribute("ServiceTaxRate", 0), new XAttribute("ServiceTax", 0), new XAttribute("BEDRate", 0),
                            new XAttribute("BED", 0), new XAttribute("EdCessRate", 0), new XAttribute("EdCess", 0), new XAttribute("SHEdCessRate", 0), new XAttribute("SHEdCess", 0), new XAttribute("CSTRate", 0), new XAttribute("CST", 0),
                            new XAttribute("VATRate", 0), new XAttribute("VAT", 0), new XAttribute("Net", x.Net), new XAttribute("LocationId", 0), new XAttribute("WarehouseId", 0), new XAttribute("AgentId", 0), new XAttribute("TransporterId", 0),
                            new XAttribute("ExecutiveId", 0), new XAttribute("DepartmentId", 0), new XAttribute("DivisionId", 0), new XAttribute("ProjectId", 0), new XAttribute("ProfitCentreId", 0), new XAttribute("CostCentreId", 0),
                            new XAttribute("BinId", 0), new XAttribute("AreaId", 0), new XAttribute("BeatId", 0), new XAttribute("RouteId", 0), new XAttribute("LineInfo", x.Narration), new XAttribute("SizeId", 0), new XAttribute("DueDate", DateTime.Now.ToString(("yyyy-MM-dd"))),
                            new XAttribute("ColorId", 0), new XAttribute("Narration1", x.Narration1), new XAttribute("Narration2", x.Narration2), new XAttribute("Narration3", string.Empty), new XAttribute("Narration4", string.Empty), new XAttribute("Narration5", string.Empty),
                            new XAttribute("Date1", DateTime.Now.ToString(("yyyy-MM-dd"))), new XAttribute("Date2", DateTime.Now.ToString(("yyyy-MM-dd"))), new XAttribute("Date3", DateTime.Now.ToString(("yyyy-MM-dd"))), new XAttribute("CustomsDutyRate", 0), new XAttribute("CustomsDuty", 0), new XAttribute("AddlDutyRate", 0), new XAttribute("AddlDuty", 0),
                            new XAttribute("TypeId", 0), new XAttribute("SubTypeId", 0), new XAttribute("StyleId", 0), new XAttribute("VariantId", 0), new XAttribute("MarginRate", 0), new XAttribute("SDiscRate", 0), new XAttribute("RackId", 0), new XAttribute("StyleNo", string.Empty), new XAttribute("UPLUG", 0));

                        XE.Add(singleXE);
                    }
                }
            }
            return XE;

        }

        /// <summary>
        /// Creates one PendingData per non-blank row, recording Qty as the pending value for that
        /// medicine under the given PendingTypeId.
        /// </summary>
        public XElement GetPendingBalanceDataXElementMedicines(int PendingTypeId)
        {
            XElement XE = new XElement("Pending"); int i = 0;
            foreach (var x in _medicinesbodyDataSource)
            {
                if (i < _medicinesbodyDataSource.Count - 1)
                {
                    i = i + 1; long voucherId = 0;
                    if (_headerData.BaseData.Id > 0) { voucherId = _headerData.BaseData.Id; }
                    else { voucherId = _headerData.OutBaseData.Id; }
                    // Because _pendingId lives on the instance, a second call keeps counting from
                    // where the first stopped rather than restarting at 1.
                    _pendingId = _pendingId + 1;
                    XElement singleXE = new XElement("PendingData", new XAttribute("MenuItemId", _menuItemId), new XAttribute("TransId", _transId), new XAttribute("PendingId", _pendingId), new XAttribute("RNo", i), new XAttribute("PendingTypeId", PendingTypeId), new XAttribute("PendingBranchId", _headerData.Branch.Id), new XAttribute("PendingBaseId", voucherId), new XAttribute("PendingItemId", x.Medicines.Id), new XAttribute("PendingValue", x.Qty), new XAttribute("PendingToBranchId", 0));
                    
                    XE.Add(singleXE);

                }
            }
            return XE;

        }
        /// <summary>
        /// Links rows loaded from a pending source to their PendingId, using Qty as the set-off
        /// value. Rows need a positive PendingTypeId, Qty and Rate.
        /// </summary>
        public XElement GetPendingSetoffDataXElementMedicinesReceipts()
        {

            XElement XE = new XElement("PendingSetoff"); int i = 0;
            foreach (var x in _medicinesbodyDataSource)
            {
                // No Count - 1 check is used here; the blank trailing row is excluded only because
                // it fails these tests, and RNo counts emitted rows only.
                if (x.PendingTypeId > 0 && x.Qty > 0 && x.Rate > 0)
                {
                    i = i + 1;
                    XElement singleXE = new XElement("PendingSetoffData", new XAttribute("PendingId", x.PendingId),
                        new XAttribute("MenuItemId", _menuItemId), new XAttribute("TransId", _transId), new XAttribute("RNo", i), new XAttribute("PendingSetoffValue", x.Qty));
                    
                    XE.Add(singleXE);
                }
            }
            return XE;

        }

        /// <summary>
        /// Builds the same PendingSetoff elements, with the same filter, as
        /// GetPendingSetoffDataXElementMedicinesReceipts.
        /// </summary>
        public XElement GetPendingSetoffDataXElementMedicinesReturns()
        {

            XElement XE = new XElement("PendingSetoff"); int i = 0;
            foreach (var x in _medicinesbodyDataSource)
            {
                if (x.PendingTypeId > 0 && x.Qty > 0 && x.Rate > 0)
                {
                    i = i + 1;
                    XElement singleXE = new XElement("PendingSetoffData", new XAttribute("PendingId", x.PendingId),
                        new XAttribute("MenuItemId", _menuItemId), new XAttribute("TransId", _transId), new XAttribute("RNo", i), new XAttribute("PendingSetoffValue", x.Qty));
                    
                    XE.Add(singleXE);
                }
            }
            return XE;

        }

        /// <summary>
        /// Reads Qty, Gross, Disc and Net from the footer, so UpdateFooterData must have run after
        /// the last row edit; every tax and charge field is sent as 0.
        /// </summary>
        public XElement GetSummaryDataXElement()
        {
            XElement XE = new XElement("Summary");
            XElement singleXE = new XElement("SummaryData", new XAttribute("MenuItemId", _menuItemId),
                new XAttribute("TransId", _transId),
                new XAttribute("Qty", _medicinesfooterData.Qty), new XAttribute("QtyInBase", 0),
                new XAttribute("Gross", _medicinesfooterData.Gross), new XAttribute("Disc", _medicinesfooterData.Disc), new XAttribute("AddlDisc", 0), new XAttribute("GrossMinusDisc", 0),
                new XAttribute("AssVal", 0), new XAttribute("ServiceTax", 0), new XAttribute("BED", 0), new XAttribute("EdCess", 0), new XAttribute("SHEdCess", 0), new XAttribute("CST", 0), new XAttribute("VAT", 0), new XAttribute("AddlVAT", 0), new XAttribute("Net", _medicinesfooterData.Net), new XAttribute("Charges", 0), new XAttribute("Deductions", 0),
                new XAttribute("RoundoffTypeId", 0), new XAttribute("Roundoff", 0), new XAttribute("BillValue", 0), new XAttribute("Adjusted", 0), new XAttribute("Payment", 0), new XAttribute("Balance", 0), new XAttribute("BillDiscRate", 0),
                new XAttribute("BillDisc", 0), new XAttribute("TDS", 0), new XAttribute("OtherCosts", 0));
            
            XE.Add(singleXE);
            return XE;
        }
        /// <summary>
        /// Builds an MstData element for BaseData with a generated registration number as its Name.
        /// Code and Description must be non-null because Trim is called on them.
        /// </summary>
        public XElement GetMasterDataXElement()
        {
            var convertedDateOnly = DateTime.Now.ToString("yyyy-MM-dd");
            var convertedTimeOnly = string.Format("{0:HH:mm:ss}", DateTime.Now);

            // Type ids below 1100 get the Ledger role; any other type id is used as its own role
            // id. For example, TypeId 1200 gives RoleId 1200.
            if (BaseData.TypeId < 1100)
            {
                BaseData.RoleId = Convert.ToInt32((MstRoleId.Ledger));
            }
            else
            {
                BaseData.RoleId = BaseData.TypeId;
            }
            // Makes a database call through GenerateRegId every time this element is built.
            var SelectedMSTRegId = GenerateRegId();
            XElement singleXE = new XElement("MstData", new XAttribute("MstId", BaseData.Id),
                new XAttribute("Name", SelectedMSTRegId), new XAttribute("TypeId", BaseData.TypeId), new
                    XAttribute("ParentId", BaseData.ParentId),
                new XAttribute("Code", BaseData.Code.Trim()), new XAttribute("Description",
                    BaseData.Description.Trim()), new XAttribute("Inactive", BaseData.Inactive),
                new XAttribute("GroupId", BaseData.GroupId), new XAttribute("RoleId", BaseData.RoleId),
                new XAttribute("UserId", LoginUserSession._userId), new XAttribute("CreatedDate",
                    convertedDateOnly), new XAttribute("CreatedTime", convertedTimeOnly));
            return singleXE;
        }

        /// <summary>
        /// Wraps a freshly generated number as MaxInstNo. It queries separately from
        /// GetMasterDataXElement; nothing is cached between the two.
        /// </summary>
        private XElement GetRegInfoDataXEle()
        {
            var genVal = GenerateRegId();
            var regInfo = new XElement("RegInfo",
                new XElement("RegInfoData", new XAttribute("MaxInstNo",
                    genVal)));
            return regInfo;
        }

        /// <summary>
        /// Asks the common stored procedure in Select mode for the current value and returns it
        /// plus one; a null or empty reply starts numbering at 1.
        /// </summary>
        public long GenerateRegId()
        {
            long generatedValue = 0;
            var XEle = new XElement("Master");

            string outputResult = dch.GetResultFromDataBase(SPName.LandevelCommonSPDataBySP.ToString(), XEle, TransType.Select.ToString());

            if (!string.IsNullOrEmpty(outputResult))
            {
                // For example, a reply of "41" gives 42. A non-numeric reply throws a
                // FormatException from Convert.ToInt64.
                generatedValue = Convert.ToInt64(outputResult) + 1;
            }
            else
            {
                generatedValue = 1;
            }
            return generatedValue;
        }

        /// <summary>
        /// Builds the single payment record: Cash and Card amounts with their accounts, TotalAmount
        /// as BillValue, and Refund. The contact and instrument fields are sent empty.
        /// </summary>
        public XElement GetCollectionDataXElementMedicines()
        {
            XElement XE = new XElement("Collection");
            // CashAccount and CardAccount must be non-null here.
            // DoHeaderTransactionValidationForMedicinesReceipts checks both.
            XElement singleXE = new XElement("CollectionData", new XAttribute("MenuItemId", _menuItemId),
                new XAttribute("TransId", _transId),
                new XAttribute("CashAccountId", _headerData.CashAccount.Id),
                new XAttribute("CardAccountId", _headerData.CardAccount.Id),
                new XAttribute("VATAccountId", 0),
                new XAttribute("RoundoffAccountId", 0),
                new XAttribute("Cash", _medicinesfooterData.Cash),
                new XAttribute("Card", _medicinesfooterData.Card),
                new XAttribute("Roundoff", 0),
                new XAttribute("AfterRoundoff", 0),
                new XAttribute("BillDiscount", 0),
                new XAttribute("BillValue", _medicinesfooterData.TotalAmount),
                new XAttribute("Refund", _medicinesfooterData.Refund),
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
                new XAttribute("RedimValue", 0),
                new XAttribute("ExchangeAmount", 0),
                new XAttribute("CouponsAmount", 0),
                new XAttribute("CouponAccId", 0)
                );
            
            XE.Add(singleXE);
            return XE;
        }

        /// <summary>
        /// Adds up to three ledger entries against the patient account: one for the sales account,
        /// one for cash and one for card. Each is added only when its amount is positive, so a
        /// zero-cash bill gets no cash line.
        /// </summary>
        public XElement GetLedgerDataXElementRowWiseMedicines()
        {

            XElement XE = new XElement("Ledger");

            if (_medicinesfooterData.TotalAmount > 0)
            {

                var evdh = new VoucherDataHelper();
                // The narration comes from _medicinesbodyData, the row object created in
                // MedicinesDataGridData. ClearingBodyDataSource and
                // BodyFillingValuesOfMedicinesRequest replace the collection's rows without
                // reassigning that field.
                evdh.AddLedgerDataXElement(XE, _menuItemId, _transId, 0, _headerData.Date.ToString(("yyyy-MM-dd")), _headerData.Branch.Id, _headerData.PatientAccount.Id, _headerData.SalesAccount.Id,
                    _medicinesfooterData.TotalAmount, 0, _medicinesbodyData.Narration, 0, _medicinesfooterData.TotalAmount, 0);

            }
            if (_medicinesfooterData.Cash > 0)
            {
                var evdh = new VoucherDataHelper();
                evdh.AddLedgerDataXElement(XE, _menuItemId, _transId, 0, _headerData.Date.ToString(("yyyy-MM-dd")), _headerData.Branch.Id, _headerData.PatientAccount.Id, _headerData.CashAccount.Id, 0, _medicinesfooterData.Cash, _medicinesbodyData.Narration, 0,
                    0, _medicinesfooterData.Cash);

            }

            if (_medicinesfooterData.Card > 0)
            {
                var evdh = new VoucherDataHelper();
                evdh.AddLedgerDataXElement(XE, _menuItemId, _transId, 0, _headerData.Date.ToString(("yyyy-MM-dd")), _headerData.Branch.Id, _headerData.PatientAccount.Id, _headerData.CardAccount.Id, 0, _medicinesfooterData.Card,
                    _medicinesbodyData.Narration, 0, 0, _medicinesfooterData.Card);
            }

            return XE;
        }

        /// <summary>
        /// Same three conditional entries as GetLedgerDataXElementRowWiseMedicines, but each amount
        /// is passed in the opposite pair of amount arguments, mirroring the receipt postings.
        /// </summary>
        public XElement GetLedgerDataXElementRowWiseMedicinesReturns()
        {

            XElement XE = new XElement("Ledger");

            if (_medicinesfooterData.TotalAmount > 0)
            {

                var evdh = new VoucherDataHelper();
                // The amount arguments are swapped relative to the receipt version: here the first
                // amount is 0 and TotalAmount comes second, and likewise for the last two.
                evdh.AddLedgerDataXElement(XE, _menuItemId, _transId, 0, _headerData.Date.ToString(("yyyy-MM-dd")), _headerData.Branch.Id, _headerData.PatientAccount.Id, _headerData.SalesAccount.Id,
                    0, _medicinesfooterData.TotalAmount, _medicinesbodyData.Narration, 0, 0, _medicinesfooterData.TotalAmount);

            }
            if (_medicinesfooterData.Cash > 0)
            {
                var evdh = new VoucherDataHelper();
                evdh.AddLedgerDataXElement(XE, _menuItemId, _transId, 0, _headerData.Date.ToString(("yyyy-MM-dd")), _headerData.Branch.Id, _headerData.PatientAccount.Id, _headerData.CashAccount.Id, _medicinesfooterData.Cash, 0, _medicinesbodyData.Narration, 0,
                    _medicinesfooterData.Cash, 0);

            }

            if (_medicinesfooterData.Card > 0)
            {
                var evdh = new VoucherDataHelper();
                evdh.AddLedgerDataXElement(XE, _menuItemId, _transId, 0, _headerData.Date.ToString(("yyyy-MM-dd")), _headerData.Branch.Id, _headerData.PatientAccount.Id, _headerData.CardAccount.Id, _medicinesfooterData.Card, 0,
                    _medicinesbodyData.Narration, 0, _medicinesfooterData.Card, 0);
            }

            return XE;
        }
        /// <summary>
        /// One stock-ledger line per non-blank row, with the same Count - 1 skip of the trailing
        /// row, dated with the header's DateAsyyyyMMdd value.
        /// </summary>
        public XElement GetStockLedgerDataXElementRowWiseForOutput()
        {
            XElement XE = new XElement("StockLedger"); int i = 0;
            foreach (var x in _medicinesbodyDataSource)
            {
                if (i < _medicinesbodyDataSource.Count - 1)
                {
                    i = i + 1;
                    {
                        var evdh = new VoucherDataHelper();
                        // Qty and Gross go in the second pair of quantity/value arguments, with
                        // zeros in the first pair; GetStockLedgerDataXElementRowWiseForInput does
                        // the reverse.
                        XElement singleXE = evdh.GetStockLedgerDataXElement(_menuItemId, _transId, i, _headerData.DateAsyyyyMMdd, _headerData.Branch.Id, _headerData.Location.Id, x.Medicines.Id, 0, 0, x.Qty, x.Gross, 0, 0, _headerData.StorageBin.Id, 0, string.Empty, 0);
                        XE.Add(singleXE);
                    }
                }
            }
            return XE;
        }

        /// <summary>
        /// Mirror of GetStockLedgerDataXElementRowWiseForOutput for stock coming in.
        /// </summary>
        public XElement GetStockLedgerDataXElementRowWiseForInput()
        {
            XElement XE = new XElement("StockLedger");

            int i = 0;
            foreach (var x in _medicinesbodyDataSource)
            {
                if (i < _medicinesbodyDataSource.Count - 1)
                {
                    i = i + 1;
                    {
                        var evdh = new VoucherDataHelper();
                        // Qty and Gross fill the first pair of quantity/value arguments, and the
                        // second pair is zero.
                        XElement singleXE = evdh.GetStockLedgerDataXElement(_menuItemId, _transId, i, _headerData.DateAsyyyyMMdd, _headerData.Branch.Id, _headerData.Location.Id, x.Medicines.Id, x.Qty, x.Gross, 0, 0, 0, 0, _headerData.StorageBin.Id, 0, string.Empty, 0);
                        XE.Add(singleXE);
                    }
                }
            }
            return XE;
        }
        /// <summary>
        /// Restores header fields from stored HeaderData elements; if several are present, the last
        /// one wins. Every attribute read below must exist, or .Value throws.
        /// </summary>
        public void HeaderFillingValues(XElement headerXEle, bool editMode)
        {
            foreach (XElement item in headerXEle.Elements())
            {
                // In edit mode the stored TransId and Date are kept so the save updates that
                // transaction. Otherwise _transId 0 and today's date make the loaded data a new
                // document.
                if (editMode)
                {
                    _transId = Convert.ToInt64(item.Attribute("TransId").Value);
                    _headerData.Date = Convert.ToDateTime(item.Attribute("Date").Value);
                }
                else
                {
                    _transId = 0;
                    _headerData.Date = DateTime.Now;
                }
                // Each id is looked up as a master record and then checked against the matching
                // in-memory list, so that list must already be filled for the value to resolve.
                var BranchTemp = lh.GetMasterDataFromDataBaseUsingMstId(item.Attribute("BranchId").Value);
                _headerData.Branch = lh.ValidateWithGivenIdAndList(BranchTemp, BranchList);

                var LocationTemp = lh.GetMasterDataFromDataBaseUsingMstId(item.Attribute("LocationId").Value);
                _headerData.Location = lh.ValidateWithGivenIdAndList(LocationTemp, LocationList);

                var BinTemp = lh.GetMasterDataFromDataBaseUsingMstId(item.Attribute("BinId").Value);
                _headerData.StorageBin = lh.ValidateWithGivenIdAndList(BinTemp, StorageBinList);

                var PriceListTemp = lh.GetMasterDataFromDataBaseUsingMstId(item.Attribute("PriceListId").Value);
                _headerData.PriceList = lh.ValidateWithGivenIdAndList(PriceListTemp, PriceListList);

                // The stored AccountId is restored into PatientAccount, not Party, even though
                // GetHeaderDataXElement writes Party's id when no patient account is set.
                var PartyTemp = lh.GetMasterDataFromDataBaseUsingMstId(item.Attribute("AccountId").Value);
                _headerData.PatientAccount = lh.ValidateWithGivenIdAndList(PartyTemp, PatientAccountList);

                var SalesAccountTemp = lh.GetMasterDataFromDataBaseUsingMstId(item.Attribute("ContraAccountId").Value);
                _headerData.SalesAccount = lh.ValidateWithGivenIdAndList(SalesAccountTemp, SalesAccountList);
                // VoucherTypeId goes back into BaseData.Id, so GetHeaderDataXElement and the
                // pending builders will prefer it over OutBaseData.
                _headerData.BaseData.Id = Convert.ToInt64(item.Attribute("VoucherTypeId").Value);
                _headerData.RefBillNo = item.Attribute("RefBillNo").Value;
                _headerData.RefBillDate = Convert.ToDateTime(item.Attribute("RefBillDate").Value);
                _headerData.LRNo = item.Attribute("LRNo").Value; _headerData.LRDate = Convert.ToDateTime(item.Attribute("LRDate").Value);
                _headerData.Remarks = item.Attribute("Remarks").Value;
            }
        }

        /// <summary>
        /// Loads ProductsData elements into grid rows and tags each with the given pending type, so
        /// the rows qualify for the PendingSetoff builders when that type's value is above zero.
        /// </summary>
        public void BodyFillingValuesOfMedicinesRequest(XElement XEle, XElement acceptedRejectedXele, bool requiredClear, PendingType pendingType)
        {
            // Without a clear, only the trailing blank row is removed, so loaded rows are appended
            // after the rows already entered. With an empty collection, RemoveAt(-1) throws
            // ArgumentOutOfRangeException.
            if (requiredClear)
            {
                _medicinesbodyDataSource.Clear();
            }
            else
            {
                _medicinesbodyDataSource.RemoveAt(_medicinesbodyDataSource.Count - 1);
            }
            int rNo = 0;
            foreach (var item in XEle.Elements())
            {
                rNo = rNo + 1;
                // Elements with any other name are ignored.
                if (item.Name.ToString() == "ProductsData")
                {
                    HospitalManagementModel.HSPMedicinesBodyData requestData = new HospitalManagementModel.HSPMedicinesBodyData(this);
                    var productsDataTemp = lh.GetMasterDataFromDataBaseUsingMstId(item.Attribute("ProductId").Value);
                    requestData.Medicines = lh.ValidateWithGivenIdAndList(productsDataTemp, MedicinesList);
                    requestData.Code = requestData.Medicines.Code;requestData.Description = requestData.Medicines.Description;
                    // The product must resolve to a non-null Medicines, because its Code and
                    // Description are copied on the line above.
                    requestData.PendingTypeId = Convert.ToInt32(pendingType);

                    requestData.Unit = lh.GetCommonMstData(item.Attribute("UnitId").Value);

                    requestData.CF = Convert.ToDecimal(item.Attribute("CF").Value);

                    requestData.PendingId = Convert.ToInt64(item.Attribute("PendingId").Value);

                    requestData.Qty = Convert.ToDecimal(item.Attribute("Qty").Value);
                    requestData.Rate = Convert.ToDecimal(item.Attribute("Rate").Value);
                    requestData.Gross = Convert.ToDecimal(item.Attribute("Gross").Value);
                    requestData.Disc = Convert.ToDecimal(item.Attribute("Disc").Value);
                    requestData.DiscRate = Convert.ToDecimal(item.Attribute("DiscRate").Value);
                    requestData.Net = Convert.ToDecimal(item.Attribute("Net").Value);
                    requestData.Narration = item.Attribute("LineInfo").Value;
                    requestData.Narration1 = item.Attribute("Narration1").Value;
                    requestData.Narration2 = item.Attribute("Narration2").Value;
                    _medicinesbodyDataSource.Add(requestData);
                }
            }
            // Restores the trailing blank row. Footer totals are not recomputed here; they reflect
            // the loaded rows only after UpdateFooterData runs.
            _medicinesbodyDataSource.Add(new HospitalManagementModel.HSPMedicinesBodyData(this));

        }

        /// <summary>
        /// Restores the payment side from stored CollectionData, reading the attributes
        /// GetCollectionDataXElementMedicines writes. The last element wins if several are present.
        /// </summary>
        public void FillingValuesOfHeaderAndSummary(XElement XEle, XElement acceptedRejectedXele, bool requiredClear, PendingType pendingType)
        {
            foreach (var item in XEle.Elements())
            {
                var CashAccountTemp = lh.GetMasterDataFromDataBaseUsingMstId(item.Attribute("CashAccountId").Value);
                _headerData.CashAccount = lh.ValidateWithGivenIdAndList(CashAccountTemp, CashAccountList);

                var CardAccountTemp = lh.GetMasterDataFromDataBaseUsingMstId(item.Attribute("CardAccountId").Value);
                _headerData.CardAccount = lh.ValidateWithGivenIdAndList(CardAccountTemp, CardAccountList);

                // TotalAmount is taken from the stored BillValue, but a later UpdateFooterData
                // call overwrites it with the summed Net.
                _medicinesfooterData.TotalAmount = Convert.ToDecimal(item.Attribute("BillValue").Value);
                _medicinesfooterData.Cash = Convert.ToDecimal(item.Attribute("Cash").Value);
                _medicinesfooterData.Card = Convert.ToDecimal(item.Attribute("Card").Value);
            }
        }

        /// <summary>
        /// Passes only when branch, date, patient, sales, card, cash, location and storage bin are
        /// all set and every one of those masters has a positive Id.
        /// </summary>
        public bool DoHeaderTransactionValidationForMedicinesReceipts()
        {
            if (_headerData.Branch != null && _headerData.Date != null && _headerData.PatientAccount != null && _headerData.SalesAccount != null && _headerData.CardAccount != null && _headerData.CashAccount != null && _headerData.Location != null && _headerData.StorageBin != null)
            {
                if (_headerData.Branch.Id > 0 && _headerData.PatientAccount.Id > 0 && _headerData.SalesAccount.Id > 0 && _headerData.CardAccount.Id > 0 && _headerData.CashAccount.Id > 0 && _headerData.Location.Id > 0 && _headerData.StorageBin.Id > 0)
                {
                    return true;
                }
            }
            return false;
        }
        /// <summary>
        /// Rows before the last must each have a positive medicine id and any non-zero Qty,
        /// negative included. The last row must be blank. A grid holding only the blank row returns
        /// false.
        /// </summary>
        public bool DoBodyTransactionValidationForMedicines()
        {
            bool bodyValidation = false;
            int rNo = 0;
            if (_medicinesbodyDataSource.Count > 0)
            {


                foreach (var x in _medicinesbodyDataSource)
                {
                    rNo = rNo + 1;

                    // Rows before the last must have a non-null Medicines, since its Id is read
                    // without a null check here.
                    if (rNo < _medicinesbodyDataSource.Count)
                    {
                        if (x.Medicines.Id > 0 && x.Qty != 0)
                        {
                            bodyValidation = true;
                        }
                        else
                        {
                            return  false;
                        }
                    }
                    else if (_medicinesbodyDataSource.Count > 1)
                    {
                        // For example, rows [A, Qty 2] and a blank row give true. If the last row
                        // has a medicine or any Qty, the grid fails, because the trailing entry
                        // row must stay empty.
                        if (rNo == _medicinesbodyDataSource.Count)
                        {
                            if ((x.Medicines != null && x.Medicines.Id > 0) || x.Qty != 0)
                            {
                                return false;
                            }
                            else
                            {
                                bodyValidation = true;
                            }
                        }
                    }
                }
            }
            return bodyValidation;
        }
        /// <summary>
        /// Same shape as DoBodyTransactionValidationForMedicines, but rows before the last are
        /// checked for a non-zero Rate instead of Qty. A zero-Qty row therefore passes here and is
        /// then dropped by GetProductsDataXElementRowWiseForMedicinesReturns.
        /// </summary>
        public bool DoBodyTransactionValidationForMedicinesReturn()
        {
            bool bodyValidation = false;
            int rNo = 0;
            if (_medicinesbodyDataSource.Count > 0)
            {


                foreach (var x in _medicinesbodyDataSource)
                {
                    rNo = rNo + 1;

                    if (rNo < _medicinesbodyDataSource.Count)
                    {
                        if (x.Medicines.Id > 0 && x.Rate != 0)
                        {
                            bodyValidation = true;
                        }
                        else
                        {
                            return false;
                        }
                    }
                    else if (_medicinesbodyDataSource.Count > 1)
                    {
                        if (rNo == _medicinesbodyDataSource.Count)
                        {
                            // The trailing row must have no medicine, zero Qty and zero Rate.
                            if ((x.Medicines != null && x.Medicines.Id > 0) || x.Qty != 0 || x.Rate != 0)
                            {
                                return false;
                            }
                            else
                            {
                                bodyValidation = true;
                            }
                        }
                    }
                }
            }
            return bodyValidation;
        }

        /// <summary>
        /// Request headers need only a branch with a positive Id.
        /// </summary>
        public bool DoHeaderTransactionValidationForMedicinesRequest()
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
        /// Returns whether a newly chosen medicine is accepted; it sets no rate or MRP itself.
        /// </summary>
        public bool SetRateAndMRPByChangeOfMedicines(long MedicinesId)
        {
            // With barcode-wise rates turned off, every medicine is accepted.
            if (LoginUserOptions.EnableBarcodeWiseRates == false)
                return true;
            else
            {
                MstBaseUnitData obj = new MasterPropertiesHelper().GetMstBaseUnitDataByGivenId(MedicinesId);
                // The product's serial-number flag goes to the barcode validator; a true result
                // from it rejects the change, and a false result accepts it.
                if (bvh.ValidationForAllBarcodeTypes(obj.IsSerialNoProduct))
                    return false;
                else
                    return true; }
            
        }
        /// <summary>
        /// Totals every row in the grid, the trailing blank row included; a blank row adds zero
        /// when its values are zero.
        /// </summary>
        public void UpdateFooterData()
        {
            _medicinesfooterData.Qty = _medicinesbodyDataSource.Sum(x => x.Qty);
            _medicinesfooterData.Gross = _medicinesbodyDataSource.Sum(x => x.Gross);
            _medicinesfooterData.Disc = _medicinesbodyDataSource.Sum(x => x.Disc);
            _medicinesfooterData.Net = _medicinesbodyDataSource.Sum(x => x.Net);
            // The bill total is always the net sum. For example, row nets of 100 and 50 give Net
            // and TotalAmount 150, which then gates and sizes the sales ledger entry.
            _medicinesfooterData.TotalAmount = _medicinesfooterData.Net;
        }
    }
}
