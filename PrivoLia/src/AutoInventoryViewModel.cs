/*
 * Holds the state of a vehicle inventory entry screen and turns it into XML for saving. The state
 * is a header object, an observable list of body rows that each carry their own chassis records,
 * and a single footer of totals. The constructor loads master lists through a ListHelper, and
 * later lookups turn saved ids back into selectable objects against those lists. To save, callers
 * build separate fragments for the header, product rows, stock ledger, chassis details and unique
 * chassis records; each import variant takes a caller-supplied row list instead of the screen
 * rows. A saved voucher is read back by FillValuesOfTheTransactionForTheEditedVoucherNo, which
 * rebuilds header and rows and then recomputes the footer.
 */
using System.Linq;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using TalleTor.Constants;
using TalleTor.DataModel;
using System.Xml.Linq;
using Newtonsoft.Json;
using TalleTor.Helpers;
using TalleTor.LandevelEnums;

namespace PrivoLia
{
    /// <summary>
    /// The body keeps a blank row at the end of _bodyDataSource: the constructor, ClearBody and
    /// BodyFillingValues each finish by adding an empty row last. The non-import XML builders and
    /// DoBodyTransactionValidation skip the last row, so anyone changing how rows are added or
    /// removed must keep that trailing row in place, or a real row will drop out of the saved
    /// output.
    /// </summary>
    public class AutoInventoryViewModel
    {
        /// <summary>
        /// menuItemId and transId are written into every XML fragment built later; transId is
        /// replaced when HeaderFillingValues loads a saved voucher.
        /// </summary>
        public AutoInventoryViewModel(int menuItemId, long transId)
        {
            _menuItemId = menuItemId; _transId = transId;
            _headerData = new AutoInventoryHeaderData(this);
            _bodyDataSource = new ObservableCollection<AutoInventoryBodyData>();
            _footerData = new AutoInventorySummaryData();//default initialization
            _tempDataSource = new ObservableCollection<RMAData>();
            _footerDataSource = new ObservableCollection<AutoInventorySummaryData>();
            // The footer object is also the only item of _footerDataSource, so what
            // UpdateFooterData writes into _footerData is what that collection shows. lh must be
            // assigned before FillHeaderMasterDataByLoginSession runs, because that method calls
            // it for every list it loads.
            _bodyDataSource.Add(new AutoInventoryBodyData(this)); _footerDataSource.Add(_footerData); lh = new ListHelper(); FillHeaderMasterDataByLoginSession();
        }
        /// <summary>
        /// Replaces the master lists with fresh results from the ListHelper, one call per list.
        /// HeaderFillingValues and BodyFillingValues resolve saved ids against several of these
        /// lists, so the lists need to be loaded before a saved voucher is read, which the
        /// constructor does.
        /// </summary>
        private void FillHeaderMasterDataByLoginSession()
        {
            // Branch uses the top-50 party query, while location, price list, voucher type,
            // executive and vehicle model use the common master query.
            BranchList = lh.GetTop50PartyMstDataList(MstTypeId.eBranchMst); LocationList = lh.GetCommonMstDataList(MstTypeId.eLocationMst); PriceListList = lh.GetCommonMstDataList(MstTypeId.ePriceListMst); VoucherTypeList = lh.GetCommonMstDataList(MstTypeId.eVoucherTypeMst); ExecutiveList = lh.GetCommonMstDataList(MstTypeId.eExecutiveMst); VehicleModelList = lh.GetCommonMstDataList(MstTypeId.eAutoCompVehicleModelMst);
            // SuppliersList is filled from the vehicle make master type through the all-party
            // query, whereas MakeList below uses the top-50 party query on that same master type.
            ColorList =lh.GetCommonMstDataList(MstTypeId.eAutoCompVehicleColourMst);SizeList =lh.GetCommonMstDataList(MstTypeId.eAutoCompVehicleSizeMst);UnitList =lh.GetCommonMstDataList(MstTypeId.eUnitMst); SuppliersList =lh.GetAllPartyMstDataList(MstTypeId.eAutoCompVehicleMakeMst);
            VehicleTypeList =lh.GetCommonMstDataList(MstTypeId.eAutoCompVehicleTypeMst); MakeList = lh.GetTop50PartyMstDataList(MstTypeId.eAutoCompVehicleMakeMst);
        }
        /// <summary>
        /// Appends a new row after whatever row is currently last. Its Executive is the header's
        /// Executive object itself rather than a copy, so later changes to that object's fields
        /// show in both the header and the row.
        /// </summary>
        public void DependencyDataBindingProcess()
        {
            AutoInventoryBodyData rowData = new AutoInventoryBodyData(this);
            CommonMstData executive = _headerData.Executive;
            rowData.Executive = executive; rowData.Executive.Name = executive.Name; _bodyDataSource.Add(rowData);
        }

        /// <summary>
        /// Recomputes the footer by summing Qty, Disc, Gross and Net across every row, the trailing
        /// row included, so whatever that row holds is added too. Example: rows with Qty 2 and 3
        /// plus a blank row with Qty 0 give a footer Qty of 5.
        /// </summary>
        public void UpdateFooterData()
        {
            _footerData.Qty = _bodyDataSource.Sum(x => x.Qty);
            _footerData.Disc = _bodyDataSource.Sum(x => x.Disc);
            _footerData.Gross = _bodyDataSource.Sum(x => x.Gross);
            _footerData.Net = _bodyDataSource.Sum(x => x.Net);
        }
        /// <summary>
        /// Empties the body and puts back one blank row, restoring the trailing-row layout that the
        /// builders and validation expect.
        /// </summary>
        public void ClearBody()
        {
            _bodyDataSource.Clear(); _bodyDataSource.Add(new AutoInventoryBodyData(this));
        }


        /// <summary>
        /// Builds a Header element holding one HeaderData element from the current header values,
        /// with fields the screen does not edit fixed at 0, string.Empty or 1. Branch, Location,
        /// VoucherType, Executive, PriceList, Currency and StorageBin must be set, or a
        /// NullReferenceException follows. XAttribute throws ArgumentNullException on a null value,
        /// so RefBillNo, Remarks, Broker, Waybill, Vehicle and Driver must not be null either;
        /// ClearValues sets them to string.Empty.
        /// </summary>
        public XElement GetHeaderDataXElement()
        {
            XElement headerXEle = new XElement("Header");
            // DueDate and LRDate take today's date as a yyyy-MM-dd string rather than any value
            // from the header.
            XElement headerDataXEle = new XElement("HeaderData",
            new XAttribute("MenuItemId", _menuItemId),
            new XAttribute("TransId",_transId),
            new XAttribute("Date", _headerData.DateAsString),
            new XAttribute("DueDate", System.DateTime.Now.ToString("yyyy-MM-dd")),
            new XAttribute("BranchId", _headerData.Branch.BaseData.Id),
            new XAttribute("LocationId", _headerData.Location.Id),
            new XAttribute("WarehouseId", 0),
            new XAttribute("AccountId", 0),
            new XAttribute("ContraAccountId", 0),
            new XAttribute("VATAccountId", 0),
            new XAttribute("RoundoffAccountId", 0),
            new XAttribute("VoucherTypeId", _headerData.VoucherType.Id),
            new XAttribute("ExecutiveId", _headerData.Executive.Id),
            new XAttribute("DepartmentId",0),
            new XAttribute("DivisionId", 0),
            new XAttribute("ProjectId", 0),
            new XAttribute("ProfitCentreId", 0),
            new XAttribute("CostCentreId", 0),
            new XAttribute("AreaId", 0),
            new XAttribute("BeatId", 0),
            new XAttribute("RouteId", 0),
            new XAttribute("TaxTypeId", 0),
            new XAttribute("PriceListId", _headerData.PriceList.Id),
            new XAttribute("AgentId", 0),
            new XAttribute("TransporterId", 0),
            new XAttribute("OrderVNoId", 0),
            new XAttribute("MRVNoId", 0),
            new XAttribute("RefBillNo", _headerData.RefBillNo),
            new XAttribute("RefBillDate", _headerData.RefBillDateAsString),
            new XAttribute("LRNo", string.Empty),
            new XAttribute("LRDate",System.DateTime.Now.ToString("yyyy-MM-dd")),
            new XAttribute("Remarks", _headerData.Remarks),
            new XAttribute("CSTAccountId", 0),
            new XAttribute("TaxClassId", 0),
            new XAttribute("ServiceTaxAccountId", 0),
            new XAttribute("BEDAccountId", 0),
            new XAttribute("EdCessAccountId", 0),
            new XAttribute("SHEdCessAccountId", 0),
            new XAttribute("Broker", _headerData.Broker),
            new XAttribute("Waybill", _headerData.Waybill),
            new XAttribute("Vehicle", _headerData.Vehicle),
            new XAttribute("Driver", _headerData.Driver),
            new XAttribute("CurrencyId", _headerData.Currency.Id),
            new XAttribute("ExchangeRateTypeId", 0),
            new XAttribute("ExchangeRate", 1),
            new XAttribute("BinId", _headerData.StorageBin.Id),
            new XAttribute("BRSStatus", string.Empty),
            new XAttribute("BRSClearDate", LoginUserSession._defaultDate));
            headerXEle.Add(headerDataXEle);
            return headerXEle;
        }
        /// <summary>
        /// Same layout as GetHeaderDataXElement, but Date, VoucherType, Executive, RefBillNo,
        /// RefBillDate and Remarks come from the given row, so each imported row can carry its own
        /// header values. Branch, location, price list, transport texts, currency and bin still
        /// come from the screen header. The row's VoucherType and Executive must be non-null, and
        /// its RefBillNo and Remarks non-null, for the same reasons as in the screen version.
        /// </summary>
        public XElement GetHeaderDataXElementForImportSave(AutoInventoryBodyData data)
        {
            XElement headerXEle = new XElement("Header");
            XElement headerDataXEle = new XElement("HeaderData",
            new XAttribute("MenuItemId", _menuItemId),
            new XAttribute("TransId", _transId),
            new XAttribute("Date", data.DateAsString),
            new XAttribute("DueDate", System.DateTime.Now.ToString("yyyy-MM-dd")),
            new XAttribute("BranchId", _headerData.Branch.BaseData.Id),
            new XAttribute("LocationId", _headerData.Location.Id),
            new XAttribute("WarehouseId", 0),
            new XAttribute("AccountId", 0),
            new XAttribute("ContraAccountId", 0),
            new XAttribute("VATAccountId", 0),
            new XAttribute("RoundoffAccountId", 0),
            new XAttribute("VoucherTypeId", data.VoucherType.Id),
            new XAttribute("ExecutiveId", data.Executive.Id),
            new XAttribute("DepartmentId", 0),
            new XAttribute("DivisionId", 0),
            new XAttribute("ProjectId", 0),
            new XAttribute("ProfitCentreId", 0),
            new XAttribute("CostCentreId", 0),
            new XAttribute("AreaId", 0),
            new XAttribute("BeatId", 0),
            new XAttribute("RouteId", 0),
            new XAttribute("TaxTypeId", 0),
            new XAttribute("PriceListId", _headerData.PriceList.Id),
            new XAttribute("AgentId", 0),
            new XAttribute("TransporterId", 0),
            new XAttribute("OrderVNoId", 0),
            new XAttribute("MRVNoId", 0),
            new XAttribute("RefBillNo", data.RefBillNo),
            new XAttribute("RefBillDate", data.RefBillDateAsString),
            new XAttribute("LRNo", string.Empty),
            new XAttribute("LRDate", System.DateTime.Now.ToString("yyyy-MM-dd")),
            new XAttribute("Remarks", data.Remarks),
            new XAttribute("CSTAccountId", 0),
            new XAttribute("TaxClassId", 0),
            new XAttribute("ServiceTaxAccountId", 0),
            new XAttribute("BEDAccountId", 0),
            new XAttribute("EdCessAccountId", 0),
            new XAttribute("SHEdCessAccountId", 0),
            new XAttribute("Broker", _headerData.Broker),
            new XAttribute("Waybill", _headerData.Waybill),
            new XAttribute("Vehicle", _headerData.Vehicle),
            new XAttribute("Driver", _headerData.Driver),
            new XAttribute("CurrencyId", _headerData.Currency.Id),
            new XAttribute("ExchangeRateTypeId", 0),
            new XAttribute("ExchangeRate", 1),
            new XAttribute("BinId", _headerData.StorageBin.Id),
            new XAttribute("BRSStatus", string.Empty),
            new XAttribute("BRSClearDate", LoginUserSession._defaultDate));
            headerXEle.Add(headerDataXEle);
            return headerXEle;
        }
        /// <summary>
        /// Emits one ProductsData element per body row except the last, numbering them 1, 2 and so
        /// on, and writes each number back into the row's RNo. Example: with three rows in the
        /// collection, rows one and two are written with RNo 1 and 2, and the trailing third row is
        /// skipped. The stock ledger and chassis builders count rows the same way, so their row
        /// references line up with these numbers.
        /// </summary>
        public XElement GetProductsDataXElementRowWise()
        {
            XElement productsXEle = new XElement("Products");
            int rNo = 0;
            foreach (AutoInventoryBodyData data in _bodyDataSource)
            {
                rNo++;
                // rNo has already been incremented, so this test is false only for the last row;
                // an empty collection writes nothing.
                if (rNo < _bodyDataSource.Count)
                {
                    data.RNo = rNo;
                    // The row's vehicle model is stored as ProductId, its vehicle type as AreaId,
                    // its make as BeatId and its chassis number as ReferenceNo. BodyFillingValues
                    // reads AreaId and BeatId back into VehicleType and Make, so these pairings
                    // must stay matched on both sides. DueDate and Date1 to Date3 are passed as
                    // DateTime values, which XAttribute writes in XML date-time form with the time
                    // of day, unlike the yyyy-MM-dd strings in the header.
                    XElement productsDataXEle = new XElement("ProductsData",
                    new XAttribute("MenuItemId", _menuItemId),
                    new XAttribute("TransId", _transId),
                    new XAttribute("RNo", rNo),
                    new XAttribute("PendingId", 0),
                    new XAttribute("ProductId", data.VehicleModel.Id),
                    new XAttribute("ContraAccountId", 0),
                    new XAttribute("UnitId", 10010100000052),//Default NOS
                    new XAttribute("Qty", data.Qty),
                    new XAttribute("CF", 1),//Unit
                    new XAttribute("FreeUnitId", 0),
                    new XAttribute("FreeQty", 0),
                    new XAttribute("FreeCF", 0),
                    new XAttribute("MRP", 0),
                    new XAttribute("MRPAmount", 0),
                    new XAttribute("Rate", data.Rate),
                    new XAttribute("Gross", data.Gross),
                    new XAttribute("DiscRate", data.DiscRate),
                    new XAttribute("Disc", data.Disc),
                    new XAttribute("AddlDiscRate", 0),
                    new XAttribute("AddlDisc", 0),
                    new XAttribute("GrossMinusDisc", data.GrossMinusDisc),
                    new XAttribute("AssVal",data.AssVal),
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
                    new XAttribute("ExecutiveId", data.Executive.Id),
                    new XAttribute("DepartmentId", 0),
                    new XAttribute("DivisionId", 0),
                    new XAttribute("ProjectId", 0),
                    new XAttribute("ProfitCentreId", 0),
                    new XAttribute("CostCentreId", 0),
                    new XAttribute("BinId", _headerData.StorageBin.Id),
                    new XAttribute("WarehouseId",0),
                    new XAttribute("AreaId",data.VehicleType.Id),
                    new XAttribute("BeatId", data.Make.BaseData.Id),
                    new XAttribute("RouteId", 0),
                    new XAttribute("LocationId", _headerData.Location.Id),
                    new XAttribute("AgentId", 0),
                    new XAttribute("TransporterId",0),
                    new XAttribute("LineInfo", data.LineInfo),
                    new XAttribute("SizeId",data.Size.Id),
                    new XAttribute("ColorId", data.Color.Id),
                    new XAttribute("DueDate", System.DateTime.Now),
                    new XAttribute("ReferenceNo", data.ChassisNo),
                    new XAttribute("Narration1", data.Narration1),
                    new XAttribute("Narration2", string.Empty),
                    new XAttribute("Narration3",string.Empty),
                    new XAttribute("Narration4", string.Empty),
                    new XAttribute("Narration5", string.Empty),
                    new XAttribute("Date1", System.DateTime.Now),
                    new XAttribute("Date2", System.DateTime.Now),
                    new XAttribute("Date3", System.DateTime.Now),
                    new XAttribute("CustomsDutyRate", decimal.Zero),
                    new XAttribute("CustomsDuty" , decimal.Zero),
                    new XAttribute("AddlDutyRate" , decimal.Zero),
                    new XAttribute("AddlDuty" , decimal.Zero),
                    new XAttribute("TypeId" , 0),
                    new XAttribute("SubTypeId" , 0),
                    new XAttribute("StyleId" , 0),
                    new XAttribute("VariantId" , 0),
                    new XAttribute("MarginRate" , decimal.Zero),
                    new XAttribute("SDiscRate" , decimal.Zero),
                    new XAttribute("RackId" , 0),
                    new XAttribute("StyleNo" , string.Empty),
                    new XAttribute("UPLUG" , 0));
                    productsXEle.Add(productsDataXEle);
                }
            }
            return productsXEle;
        }
        /// <summary>
        /// Import counterpart of GetProductsDataXElementRowWise. Every row of the given list is
        /// written and numbered from 1, with no trailing row skipped, so the caller must pass only
        /// complete rows. Each row's RNo is overwritten with its number. The import stock ledger
        /// and chassis builders repeat this numbering when they are given the same list in the same
        /// order.
        /// </summary>
        public XElement GetProductsDataXElementRowWiseForImportSave(List<AutoInventoryBodyData> filterList)
        {
            XElement productsXEle = new XElement("Products");
            int rNo = 0;
            foreach (AutoInventoryBodyData data in filterList)
            {
                rNo++; 
                data.RNo = rNo;
                XElement productsDataXEle = new XElement("ProductsData",
                new XAttribute("MenuItemId", _menuItemId),
                new XAttribute("TransId", _transId),
                new XAttribute("RNo", rNo),
                new XAttribute("PendingId", 0),
                new XAttribute("ProductId", data.VehicleModel.Id),
                new XAttribute("ContraAccountId", 0),
                new XAttribute("UnitId", 10010100000052),//Default NOS
                new XAttribute("Qty", data.Qty),
                new XAttribute("CF", 1),//Unit
                new XAttribute("FreeUnitId", 0),
                new XAttribute("FreeQty", 0),
                new XAttribute("FreeCF", 0),
                new XAttribute("MRP", 0),
                new XAttribute("MRPAmount", 0),
                new XAttribute("Rate", data.Rate),
                new XAttribute("Gross", data.Gross),
                new XAttribute("DiscRate", data.DiscRate),
                new XAttribute("Disc", data.Disc),
                new XAttribute("AddlDiscRate", 0),
                new XAttribute("AddlDisc", 0),
                new XAttribute("GrossMinusDisc", data.GrossMinusDisc),
                new XAttribute("AssVal", data.AssVal),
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
                new XAttribute("VAT",0),
                new XAttribute("Net", data.Net),
                new XAttribute("ExecutiveId", data.Executive.Id),
                new XAttribute("DepartmentId", 0),
                new XAttribute("DivisionId", 0),
                new XAttribute("ProjectId", 0),
                new XAttribute("ProfitCentreId", 0),
                new XAttribute("CostCentreId", 0),
                new XAttribute("BinId", _headerData.StorageBin.Id),
                new XAttribute("WarehouseId", 0),
                new XAttribute("AreaId", data.VehicleType.Id),
                new XAttribute("BeatId", data.Make.BaseData.Id),
                new XAttribute("RouteId", 0),
                new XAttribute("LocationId", _headerData.Location.Id),
                new XAttribute("AgentId", 0),
                new XAttribute("TransporterId", 0),
                new XAttribute("LineInfo", data.LineInfo),
                new XAttribute("SizeId", data.Size.Id),
                new XAttribute("ColorId", data.Color.Id),
                new XAttribute("DueDate", System.DateTime.Now),
                new XAttribute("ReferenceNo", data.ChassisNo),
                new XAttribute("Narration1", data.Narration1),
                new XAttribute("Narration2", string.Empty),
                new XAttribute("Narration3", string.Empty),
                new XAttribute("Narration4", string.Empty),
                new XAttribute("Narration5", string.Empty),
                new XAttribute("Date1", System.DateTime.Now),
                new XAttribute("Date2", System.DateTime.Now),
                new XAttribute("Date3", System.DateTime.Now),
                new XAttribute("CustomsDutyRate", decimal.Zero),
                new XAttribute("CustomsDuty", decimal.Zero),
                new XAttribute("AddlDutyRate", decimal.Zero),
                new XAttribute("AddlDuty", decimal.Zero),
                new XAttribute("TypeId", 0),
                new XAttribute("SubTypeId", 0),
                new XAttribute("StyleId", 0),
                new XAttribute("VariantId", 0),
                new XAttribute("MarginRate", decimal.Zero),
                new XAttribute("SDiscRate", decimal.Zero),
                new XAttribute("RackId", 0),
                new XAttribute("StyleNo", string.Empty),
                new XAttribute("UPLUG", 0));
                productsXEle.Add(productsDataXEle);
            }
            return productsXEle;
        }

        //----------------------------Stock Ledger-------------------------------------//
        public XElement GetStockLedgerDataXElementRowWiseForInput()
        {
            // Builds one stock ledger entry per body row except the last through
            // VoucherDataHelper. Each entry passes the header date, branch, location and bin
            // together with the row's model, quantity, gross value and colour. rNo counts exactly
            // as in GetProductsDataXElementRowWise, so ledger row 1 refers to the same body row as
            // product row 1.
            XElement stkXEle = new XElement("StockLedger");
            int rNo = 0;
            foreach (AutoInventoryBodyData data in _bodyDataSource)
            {
                rNo++;
                if (rNo < _bodyDataSource.Count)
                {
                    VoucherDataHelper helper = new VoucherDataHelper();
                    XElement stockLedgerForVoucherXEle = helper.GetStockLedgerDataXElement(_menuItemId, _transId, rNo, _headerData.DateAsString, _headerData.Branch.BaseData.Id, _headerData.Location.Id, data.VehicleModel.Id, data.Qty, data.Gross, 0, 0,0, data.Color.Id, _headerData.StorageBin.Id, 0, string.Empty, 0);
                    stkXEle.Add(stockLedgerForVoucherXEle);
                }
            }
            return stkXEle;
        }
        /// <summary>
        /// Import form of the stock ledger builder: every row of the list is posted and numbered in
        /// list order. Each entry uses the row's own date instead of the header date, while branch,
        /// location and bin still come from the header.
        /// </summary>
        public XElement GetStockLedgerDataXElementRowWiseForInputForImportSave(List<AutoInventoryBodyData> filterList)
        {
            XElement stkXEle = new XElement("StockLedger");
            int rNo = 0;
            foreach (AutoInventoryBodyData data in filterList)
            {
                rNo++;
                VoucherDataHelper helper = new VoucherDataHelper();
                XElement stockLedgerForVoucherXEle = helper.GetStockLedgerDataXElement(_menuItemId, _transId, rNo, data.DateAsString, _headerData.Branch.BaseData.Id, _headerData.Location.Id, data.VehicleModel.Id, data.Qty, data.Gross, 0, 0, 0, data.Color.Id, _headerData.StorageBin.Id, 0, string.Empty, 0);
                stkXEle.Add(stockLedgerForVoucherXEle);
            }
            return stkXEle;
        }
        /// <summary>
        /// Writes one AutoChassisNoInfoData element for each chassis record of every body row
        /// except the last. RefRNo carries the row's number as used in the products XML, and RNo
        /// restarts at 1 within each row's chassis list. Each record is written as one unit
        /// received and none issued, with the row's model and the header's bin.
        /// </summary>
        public XElement GetAutoChassisNoInfoDataXElement()
        {
            XElement notesXEle = new XElement("AutoChassisNoInfo");
            int rNo = 0;
            foreach (AutoInventoryBodyData data in _bodyDataSource)
            {
                // The test runs before rNo is incremented, so it reads as rNo < Count - 1. With
                // three rows, rows one and two pass, taking rNo to 1 and then 2, and the third
                // fails because 2 < 2 is false. That gives the same skip of the last row as the
                // products builder.
                if (rNo < _bodyDataSource.Count - 1)
                {
                    rNo++;
                    int trNo = 0;
                    foreach (ChassisData chdata in data.ChassisDataSource)
                    {
                        trNo++;
                        XElement notesDataXEle = new XElement("AutoChassisNoInfoData",
                        new XAttribute("MenuItemId", _menuItemId),
                        new XAttribute("TransId", _transId),
                        new XAttribute("RefRNo", rNo),
                        new XAttribute("RNo", trNo),
                        new XAttribute("ModelId",data.VehicleModel.Id),
                        new XAttribute("ChassisNo",chdata.ChassisNo),
                        new XAttribute("EngNo",chdata.EngineNo),
                        new XAttribute("KeyNo",chdata.KeyNo),
                        new XAttribute("ManufacturingDate",chdata.ManufacturingDateAsyyyyMMdd),
                        new XAttribute("BatteryNo",chdata.BatteryNo),
                        new XAttribute("BatteryMake", chdata.BatteryMake),
                        new XAttribute("WheelType",chdata.WheelType),
                        new XAttribute("Disc",chdata.Disc),
                        new XAttribute("AutoStart",chdata.AutoStart),
                        new XAttribute("ReceivedQty",1),
                        new XAttribute("IssuedQty",0),
                        new XAttribute("AgainstTransId",0),
                        new XAttribute("BinId",_headerData.StorageBin.Id),
                        new XAttribute("Narration",chdata.Narration));
                        notesXEle.Add(notesDataXEle);
                    }
                }
            }
            return notesXEle;
        }
        /// <summary>
        /// Import form of the chassis info builder. Every row in the list is included, and RefRNo
        /// follows the list order from 1, so it matches the RNo values
        /// GetProductsDataXElementRowWiseForImportSave writes for the same list.
        /// </summary>
        public XElement GetAutoChassisNoInfoDataXElementForInputForImportSave(List<AutoInventoryBodyData> filterList)
        {
            XElement notesXEle = new XElement("AutoChassisNoInfo");
            int rNo = 0;
            foreach (AutoInventoryBodyData data in filterList)
            {
                rNo++;
                int trNo = 0;
                foreach (ChassisData chdata in data.ChassisDataSource)
                {
                    trNo++;
                    XElement notesDataXEle = new XElement("AutoChassisNoInfoData",
                    new XAttribute("MenuItemId", _menuItemId),
                    new XAttribute("TransId", _transId),
                    new XAttribute("RefRNo", rNo),
                    new XAttribute("RNo", trNo),
                    new XAttribute("ModelId", data.VehicleModel.Id),
                    new XAttribute("ChassisNo", chdata.ChassisNo),
                    new XAttribute("EngNo", chdata.EngineNo),
                    new XAttribute("KeyNo", chdata.KeyNo),
                    new XAttribute("ManufacturingDate", chdata.ManufacturingDateAsyyyyMMdd),
                    new XAttribute("BatteryNo", chdata.BatteryNo),
                    new XAttribute("BatteryMake", chdata.BatteryMake),
                    new XAttribute("WheelType", chdata.WheelType),
                    new XAttribute("Disc", chdata.Disc),
                    new XAttribute("AutoStart", chdata.AutoStart),
                    new XAttribute("ReceivedQty", 1),
                    new XAttribute("IssuedQty", 0),
                    new XAttribute("AgainstTransId", 0),
                    new XAttribute("BinId", _headerData.StorageBin.Id),
                    new XAttribute("Narration", chdata.Narration));
                    notesXEle.Add(notesDataXEle);
                }
            }
            return notesXEle;
        }

        /// <summary>
        /// Builds one UniqueAutoChassisNosData element per chassis record, skipping the last body
        /// row by the same rNo test as GetAutoChassisNoInfoDataXElement. Each element combines the
        /// row's model, vehicle type, make, colour and size ids with the record's own details and
        /// Rate. Quantity is fixed at 1, and no transaction or row number is written.
        /// </summary>
        public XElement GetUniqueChassisDataXElement()
        {
            XElement notesXEle = new XElement("UniqueAutoChassisNos");
            int rNo = 0;
            foreach (AutoInventoryBodyData data in _bodyDataSource)
            {
                if (rNo < _bodyDataSource.Count - 1)
                {
                    rNo++;
                    int trNo = 0;
                    foreach (ChassisData chdata in data.ChassisDataSource)
                    {
                        trNo++;
                        XElement notesDataXEle = new XElement("UniqueAutoChassisNosData",
                        new XAttribute("ModelId", data.VehicleModel.Id),
                        new XAttribute("VehicleTypeId", data.VehicleType.Id),
                        new XAttribute("MakeId", data.Make.BaseData.Id),
                        new XAttribute("ColorId", data.Color.Id),
                        new XAttribute("SizeId", data.Size.Id),
                        new XAttribute("ChassisNo", chdata.ChassisNo),
                        new XAttribute("EngNo", chdata.EngineNo),
                        new XAttribute("KeyNo", chdata.KeyNo),
                        new XAttribute("ManufacturingDate", chdata.ManufacturingDateAsyyyyMMdd),
                        new XAttribute("BatteryNo", chdata.BatteryNo),
                        new XAttribute("BatteryMake", chdata.BatteryMake),
                        new XAttribute("WheelType", chdata.WheelType),
                        new XAttribute("Disc", chdata.Disc),
                        new XAttribute("AutoStart", chdata.AutoStart),
                        new XAttribute("Qty", 1),
                        new XAttribute("Rate", chdata.Rate),
                        new XAttribute("BinId", _headerData.StorageBin.Id));
                        notesXEle.Add(notesDataXEle);
                    }
                }
            }
            return notesXEle;
        }
        /// <summary>
        /// Import form of the unique chassis builder: the same content is written for every row in
        /// the given list, with no row skipped.
        /// </summary>
        public XElement GetUniqueChassisDataXElementForInputForImportSave(List<AutoInventoryBodyData> filterList)
        {
            XElement notesXEle = new XElement("UniqueAutoChassisNos");
            int rNo = 0;
            foreach (AutoInventoryBodyData data in filterList)
            {
                rNo++;
                int trNo = 0;
                foreach (ChassisData chdata in data.ChassisDataSource)
                {
                    trNo++;
                    XElement notesDataXEle = new XElement("UniqueAutoChassisNosData",
                    new XAttribute("ModelId", data.VehicleModel.Id),
                    new XAttribute("VehicleTypeId", data.VehicleType.Id),
                    new XAttribute("MakeId", data.Make.BaseData.Id),
                    new XAttribute("ColorId", data.Color.Id),
                    new XAttribute("SizeId", data.Size.Id),
                    new XAttribute("ChassisNo", chdata.ChassisNo),
                    new XAttribute("EngNo", chdata.EngineNo),
                    new XAttribute("KeyNo", chdata.KeyNo),
                    new XAttribute("ManufacturingDate", chdata.ManufacturingDateAsyyyyMMdd),
                    new XAttribute("BatteryNo", chdata.BatteryNo),
                    new XAttribute("BatteryMake", chdata.BatteryMake),
                    new XAttribute("WheelType", chdata.WheelType),
                    new XAttribute("Disc", chdata.Disc),
                    new XAttribute("AutoStart", chdata.AutoStart),
                    new XAttribute("Qty", 1),
                    new XAttribute("Rate", chdata.Rate),
                    new XAttribute("BinId", _headerData.StorageBin.Id));
                    notesXEle.Add(notesDataXEle);
                }
            }
            return notesXEle;
        }
        /// <summary>
        /// Loads a saved voucher from XML shaped as a root, then its child elements, then Header
        /// and Body elements beneath those; other names at that depth are ignored. The header is
        /// reloaded only when requiredClear is true, so with false the current header stays and the
        /// loaded rows are added after the existing ones. The footer is recomputed after each Body
        /// so the totals include the rows just read.
        /// </summary>
        public void FillValuesOfTheTransactionForTheEditedVoucherNo(XElement editedDataXEle, bool requiredClear,bool editMode)
        {
            foreach (XElement subDataXEle in editedDataXEle.Elements())
            {
                foreach (XElement dataXEle in subDataXEle.Elements())
                {
                    if (dataXEle.Name.ToString() == "Header")
                    {
                        if (requiredClear)
                        {
                            // editMode is passed through to decide whether the saved TransId and
                            // Date are kept or reset.
                            HeaderFillingValues(dataXEle,editMode);
                        }
                    }
                    else if (dataXEle.Name.ToString() == "Body")
                    {
                        BodyFillingValues(dataXEle, requiredClear);
                        UpdateFooterData();
                    }
                }
            }
        }

        /// <summary>
        /// Copies each HeaderData child into the header; if there are several children, the last
        /// one's values win. In edit mode the saved TransId and Date are kept. Otherwise TransId
        /// becomes 0 and Date becomes now, while every other field is still taken from the saved
        /// voucher.
        /// </summary>
        private void HeaderFillingValues(XElement headerXEle,bool editMode)
        {
            foreach (XElement headerDataXEle in headerXEle.Elements())
            {
                if(editMode)
                {
                    _transId = System.Convert.ToInt64(headerDataXEle.Attribute("TransId").Value);
                    _headerData.Date = System.Convert.ToDateTime(headerDataXEle.Attribute("Date").Value);
                }
                else
                {
                    _transId = 0;_headerData.Date =  System.DateTime.Now;
                }
               
               // Branch, location and bin ids are matched against the loaded master lists, while
               // price list, voucher type and executive are looked up by id alone. A missing
               // required attribute, such as BranchId, RefBillNo or Remarks, throws
               // NullReferenceException on .Value. Dates go through Convert.ToDateTime, which
               // parses with the current culture.
               _headerData.Branch = lh.GetPartyMstDataByGivenList(headerDataXEle.Attribute("BranchId").Value, BranchList);
                _headerData.Location = lh.GetCommonMstDataByGivenList(headerDataXEle.Attribute("LocationId").Value, LocationList);
                _headerData.StorageBin = lh.GetCommonMstDataByGivenList(headerDataXEle.Attribute("BinId").Value, StorageBinList);
                _headerData.PriceList=lh.GetCommonMstData(headerDataXEle.Attribute("PriceListId").Value);
                _headerData.VoucherType = lh.GetCommonMstData(headerDataXEle.Attribute("VoucherTypeId").Value);
                _headerData.Executive =lh.GetCommonMstData(headerDataXEle.Attribute("ExecutiveId").Value);
                _headerData.RefBillNo = headerDataXEle.Attribute("RefBillNo").Value;
                _headerData.RefBillDate =System.Convert.ToDateTime(headerDataXEle.Attribute("RefBillDate").Value);
                // Broker, Waybill, Vehicle and Driver are optional. When one is absent, the header
                // keeps its previous value instead of being emptied.
                if (headerDataXEle.Attribute("Broker") != null)
                {
                    _headerData.Broker = headerDataXEle.Attribute("Broker").Value;
                }
                if (headerDataXEle.Attribute("Waybill") != null)
                {
                    _headerData.Waybill = headerDataXEle.Attribute("Waybill").Value;
                }
                if (headerDataXEle.Attribute("Vehicle") != null)
                {
                    _headerData.Vehicle = headerDataXEle.Attribute("Vehicle").Value;
                }
                if (headerDataXEle.Attribute("Driver") != null)
                {
                    _headerData.Driver = headerDataXEle.Attribute("Driver").Value;
                }
                _headerData.Remarks = headerDataXEle.Attribute("Remarks").Value;

            }
        }
        /// <summary>
        /// Rebuilds body rows from BodyData elements. With clearingRequired every existing row is
        /// dropped. Without it, only the trailing blank row is removed, so the loaded rows follow
        /// the existing ones; this throws ArgumentOutOfRangeException if the body is empty.
        /// Elements with any other name are ignored.
        /// </summary>
        public void BodyFillingValues(XElement productsXEle, bool clearingRequired)
        {
            if (clearingRequired)
            {
                _bodyDataSource.Clear();
            }
            else
            {
                _bodyDataSource.RemoveAt(_bodyDataSource.Count - 1);
            }
            foreach (XElement productsDataEle in productsXEle.Elements())
            {
                if (productsDataEle.Name.ToString() == "BodyData")
                {
                    AutoInventoryBodyData data = new AutoInventoryBodyData(this);
                    // Ids are mapped back the way the products XML writes them: ProductId to
                    // vehicle model, AreaId to vehicle type and BeatId to make. Colour is looked
                    // up by id alone; model, type, make and size are resolved against their master
                    // lists.
                    data.VehicleModel = lh.GetCommonMstDataByGivenList(productsDataEle.Attribute("ProductId").Value, VehicleModelList);
             
                    data.Color = lh.GetCommonMstData(productsDataEle.Attribute("ColorId").Value);
                    data.VehicleType = lh.GetCommonMstDataByGivenList(productsDataEle.Attribute("AreaId").Value, VehicleTypeList);
                    data.Make = lh.GetPartyMstDataByGivenList(productsDataEle.Attribute("BeatId").Value, MakeList); 
                    data.Size = lh.GetCommonMstDataByGivenList(productsDataEle.Attribute("SizeId").Value, SizeList);
                    data.LineInfo = productsDataEle.Attribute("LineInfo").Value;
                    // Gross, Disc and Net are not read back here. Only Qty, Rate and DiscRate are loaded.
                    data.Qty = System.Convert.ToDecimal(productsDataEle.Attribute("Qty").Value);
                    data.Rate = System.Convert.ToDecimal(productsDataEle.Attribute("Rate").Value);
                    // DiscRate is optional; when it is absent the row keeps whatever value a new
                    // AutoInventoryBodyData starts with.
                    if (productsDataEle.Attribute("DiscRate") != null) data.DiscRate = System.Convert.ToDecimal(productsDataEle.Attribute("DiscRate").Value);
                    data.Narration1 = productsDataEle.Attribute("Narration1").Value;
                    // Every child element of BodyData is read as one chassis record, whatever its
                    // name. ChassisNo, EngNo, KeyNo, WheelType, BatteryNo, ManufacturingDate,
                    // AutoStart, Disc and Narration are required and throw when missing.
                    // VoucherNo, Date, AgainstTransId and BatteryMake are optional and are set
                    // only when present.
                    if (productsDataEle.HasElements)
                    {
                        foreach (XElement chXEle in productsDataEle.Elements())
                        {
                            ChassisData chassisData = new ChassisData();
                            chassisData.ChassisNo = chXEle.Attribute("ChassisNo").Value;
                            chassisData.EngineNo = chXEle.Attribute("EngNo").Value;
                            chassisData.KeyNo = chXEle.Attribute("KeyNo").Value;
                            chassisData.WheelType = chXEle.Attribute("WheelType").Value;
                            chassisData.BatteryNo = chXEle.Attribute("BatteryNo").Value;
                            chassisData.ManufacturingDate = System.Convert.ToDateTime(chXEle.Attribute("ManufacturingDate").Value);
                            chassisData.AutoStart = System.Convert.ToInt32(chXEle.Attribute("AutoStart").Value);
                            chassisData.Disc = System.Convert.ToInt32(chXEle.Attribute("Disc").Value);
                            chassisData.Narration = chXEle.Attribute("Narration").Value;
                            if (chXEle.Attribute("VoucherNo") != null) chassisData.VoucherNo = chXEle.Attribute("VoucherNo").Value;
                            if (chXEle.Attribute("Date") != null) chassisData.Date = chXEle.Attribute("Date").Value;
                            if (chXEle.Attribute("AgainstTransId") != null) chassisData.AgainstTransId = System.Convert.ToInt64(chXEle.Attribute("AgainstTransId").Value);
                            if (chXEle.Attribute("BatteryMake") != null) chassisData.BatteryMake = chXEle.Attribute("BatteryMake").Value;
                            data.ChassisDataSource.Add(chassisData);
                        }
                    }
                    _bodyDataSource.Add(data);
                }
            }
            // The blank row goes last so the loaded rows sit before it and are included by the
            // builders and validation, which skip the final row.
            _bodyDataSource.Add(new AutoInventoryBodyData(this));
        }

        /// <summary>
        /// The header passes when its date string is non-empty and branch, location and bin are all
        /// set with ids above 0. Each null check comes before the id it guards, and &amp;&amp;
        /// stops evaluating at the first false, so a null is never dereferenced here.
        /// </summary>
        public bool DoHeaderTransactionValidation()
        {
            if (!string.IsNullOrEmpty(_headerData.DateAsString)
                && _headerData.Branch != null && _headerData.Branch.BaseData.Id>0
                && _headerData.Location != null && _headerData.Location.Id > 0
                && _headerData.StorageBin != null && _headerData.StorageBin.Id > 0 )
            {
                return true;
            }
            else
                return false;
        }
        /// <summary>
        /// Checks every body row except the last. Each row needs a vehicle model and a colour with
        /// ids above 0, a Qty above 0, and exactly as many chassis records as its Qty. The first
        /// failing row returns false at once. valid starts false and is set only by a passing row,
        /// so a body holding only the trailing row, or no rows at all, is invalid.
        /// </summary>
        public bool DoBodyTransactionValidation()
        {
            bool valid = false;
            if (_bodyDataSource.Count > 0)
            {
                int rowIndex = 0;
                foreach (AutoInventoryBodyData data in _bodyDataSource)
                {
                    rowIndex++;
                    if (rowIndex < _bodyDataSource.Count)
                    {
                        // Example: Qty 2 with two chassis records passes. Qty 2 with one record
                        // fails, and so does a fractional Qty such as 1.5, because the integer
                        // Count can never equal it.
                        if (data.VehicleModel != null && data.VehicleModel.Id>0 && data.Qty>0 && data.Color!=null && data.Color.Id>0)
                        {
                            //if total qty is not equals to no.of unique chassis no 
                            if (data.ChassisDataSource != null && data.ChassisDataSource.Count == data.Qty)
                            {
                                valid = true;
                            }
                            else
                            {
                                return false;
                            }
                        }
                        else
                        {
                            return false;
                        }
                    }
                }
            }
            return valid;
        }
        /// <summary>
        /// Totals the quantity per vehicle model id over all rows, the trailing row included. Rows
        /// with no model, a model id of 0 or below, or a Qty of 0 are left out. Negative quantities
        /// are added like positive ones. Example: model 7 with Qty 2, model 7 with Qty 3 and model
        /// 9 with Qty 1 give {7: 5, 9: 1}.
        /// </summary>
        public Dictionary<long, decimal> GetInventoryInputProductQtyDictionary()
        {
            Dictionary<long, decimal> dtnData = new Dictionary<long, decimal>();
            foreach (AutoInventoryBodyData data in _bodyDataSource)
            {
                if (data.VehicleModel != null && data.VehicleModel.Id>0 && data.Qty != 0)
                {
                    if (!dtnData.Keys.Contains(data.VehicleModel.Id))
                    {//if no such product no is there add element to dictionary
                        dtnData.Add(data.VehicleModel.Id,data.Qty);
                    }
                    else
                    {
                        dtnData[data.VehicleModel.Id] = (dtnData[data.VehicleModel.Id] + data.Qty);
                    }
                }
            }
            return dtnData;
        }

        /// <summary>
        /// Resets the header's date, remarks, reference bill number and date, transport texts,
        /// model, colour, quantity and rate, and sets Import to 0. Branch, location, bin, voucher
        /// type, executive, price list and the body rows are left as they are, so ClearBody is
        /// needed separately to empty the rows.
        /// </summary>
        public void ClearValues()
        {
            _headerData.Date = System.DateTime.Now; _headerData.Remarks = string.Empty; _headerData.VehicleModel = new CommonMstData(); _headerData.Color = new CommonMstData();
            _headerData.Qty = 0; _headerData.Rate = 0; _headerData.RefBillNo = string.Empty; _headerData.RefBillDate = System.DateTime.Now;
            _headerData.Driver = string.Empty; _headerData.Waybill = string.Empty; _headerData.Vehicle = string.Empty; _headerData.Broker = string.Empty;
            _headerData.Import = 0;
        }
        /// <summary>
        /// _transId is written into every fragment; HeaderFillingValues sets it to the saved id in
        /// edit mode and to 0 otherwise.
        /// </summary>
        private int _menuItemId;public long _transId;
        /// <summary>
        /// _bodyDataSource holds the screen rows, with a blank row kept at the end, which the
        /// non-import builders and the validation read.
        /// </summary>
        public AutoInventoryHeaderData _headerData;public ObservableCollection<AutoInventoryBodyData> _bodyDataSource;
        public AutoInventorySummaryData _footerData;
        public ObservableCollection<RMAData> _tempDataSource; 
        public ObservableCollection<AutoInventorySummaryData> _footerDataSource ;
        /// <summary>
        /// Master lists that HeaderFillingValues and BodyFillingValues use to turn saved ids back
        /// into objects; all except the ones below with no loading call are refilled by
        /// FillHeaderMasterDataByLoginSession.
        /// </summary>
        public List<PartyMstData> BranchList = new List<PartyMstData>();
        public List<CommonMstData> ToBranchList = new List<CommonMstData>();
        public List<CommonMstData> LocationList=new List<CommonMstData>();
        /// <summary>
        /// HeaderFillingValues resolves BinId against this list; FillHeaderMasterDataByLoginSession
        /// does not load it.
        /// </summary>
        public List<CommonMstData> StorageBinList = new List<CommonMstData>();
        public List<CommonMstData> PriceListList=new List<CommonMstData>();
        public List<CommonMstData> VoucherTypeList=new List<CommonMstData>();
        public List<CommonMstData> ExecutiveList = new List<CommonMstData>();
        public List<CommonMstData> VehicleModelList=new List<CommonMstData>();
        public List<CommonMstData> ColorList=new List<CommonMstData>();
        public List<CommonMstData> SizeList=new List<CommonMstData>();
        public List<CommonMstData> UnitList=new List<CommonMstData>();
        public List<CommonMstData> VehicleTypeList=new List<CommonMstData>();
        public List<PartyMstData> SuppliersList=new List<PartyMstData>();
        public List<ItemTaxesData> modelTaxesDataSource = new List<ItemTaxesData>();
        public List<ItemRatesData> modelRatesDataSource = new List<ItemRatesData>();
        public List<PartyMstData> MakeList = new List<PartyMstData>();
        /// <summary>
        /// lh is created in the constructor and serves every master list load and id lookup in this
        /// class.
        /// </summary>
        public XElement _editXelement = new XElement("Data");private ListHelper lh;
    }
}
