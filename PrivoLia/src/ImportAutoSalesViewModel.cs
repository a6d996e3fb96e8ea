/*
 * Builds the state behind an imported auto sales voucher and turns it into XML for saving. The
 * constructor creates the header, one body row, one spares row and the footer, then loads the
 * master lists and sets the round-off account. The header, body, stock valuation, stock ledger and
 * chassis methods each read from `_headerData` and `_bodyDataSource` and return a separate
 * element. The body, valuation and ledger methods leave out the last body row, while the chassis
 * method walks every row. Header and row references such as `Branch`, `Location` or `VehicleModel`
 * must be set before any of these methods runs, or the property access throws.
 */
using System;
using System.Xml.Linq;
using System.Collections.ObjectModel;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using TalleTor.Helpers;
using TalleTor.DataModel;

using TalleTor.Constants;
using TalleTor.LandevelEnums;
using System.Linq;

namespace PrivoLia
{
     public partial class ImportAutoSalesViewModel
     {
          #region Variable Declaration

          /// <summary>
          /// Menu item that opened the voucher; it is written as `MenuItemId` on the header, every
          /// body row, every valuation and ledger entry, and every chassis entry.
          /// </summary>
          public int _menuItemId;
          /// <summary>
          /// Transaction id, set to 0 by the constructor; it is repeated as `TransId` on every
          /// element the Get methods build, so it must be set before they run if the rows are to
          /// carry the saved id.
          /// </summary>
          public long _transId;
          public long _pendingId = 0;

          /// <summary>
          /// Header state shared by all the XML builders; `Branch`, `Location`, `StorageBin`,
          /// `Currency` and `Executive` are also copied into body, ledger and chassis entries.
          /// </summary>
          public ImportAutoSalesHeaderData _headerData;
          /// <summary>
          /// Grid rows for vehicle lines. The constructor seeds it with one empty row, and the XML
          /// builders treat the last row as not part of the voucher.
          /// </summary>
          public ObservableCollection<ImportAutoSalesBodyData> _bodyDataSource;
          public ObservableCollection<ImportAutoSparesBodyData> _sparesBodyDataSource;
          /// <summary>
          /// Footer totals object; the constructor puts this same instance into `_footerDataSource`
          /// as its first entry.
          /// </summary>
          public ImportAutoSalesSummaryData _footerData;
          public ObservableCollection<ImportAutoSalesSummaryData> _footerDataSource;

          /// <summary>
          /// Lookup lists used as pick sources. Most start empty and are filled or replaced by
          /// `FillHeaderMasterDataByLoginSession`.
          /// </summary>
          public List<ItemMstData> ProductList = new List<ItemMstData>();
          public List<PartyMstData> BranchList = new List<PartyMstData>();
          public List<PartyMstData> PartyList = new List<PartyMstData>();
          public List<PartyMstData> ContraAccountList = new List<PartyMstData>();
          public List<PartyMstData> TaxAndRoundoffAccountList = new List<PartyMstData>();
          public List<CommonMstData> VoucherTypeList = new List<CommonMstData>();
          public List<CommonMstData> TaxTypeList = new List<CommonMstData>();
          public List<CommonMstData> PriceListList = new List<CommonMstData>();
          public List<CommonMstData> LocationList = new List<CommonMstData>();
          public List<CommonMstData> AgentList = new List<CommonMstData>();
          public List<CommonMstData> TransporterList = new List<CommonMstData>();
          public List<CommonMstData> ExecutiveList = new List<CommonMstData>();
          public List<CommonMstData> VehicleModelList = new List<CommonMstData>();
          public List<CommonMstData> UnitList = new List<CommonMstData>();
          public List<CommonMstData> SizeList = new List<CommonMstData>();
          public List<CommonMstData> ColorList = new List<CommonMstData>();
          /// <summary>
          /// Declared without an initializer, so it stays null until
          /// `FillHeaderMasterDataByLoginSession` assigns it.
          /// </summary>
          public List<CommonMstData> TaxClassList;
          /// <summary>
          /// Null until `FillHeaderMasterDataByLoginSession` sets it to an empty list.
          /// </summary>
          public List<CommonMstData> StorageBinList;
          public List<CommonMstData> VehicleTypeList = new List<CommonMstData>();
          public List<MstType> roundoffTypeList = new List<MstType>();
          public List<MstType> VehicleGroupList = new List<MstType>();
          public List<MstType> CustomerGroupList = new List<MstType>();
          public List<CommonMstData> DivisionList = new List<CommonMstData>();
          public List<CommonMstData> ReasonList = new List<CommonMstData>();
          public List<CommonMstData> CostCentreList = new List<CommonMstData>();
          public List<PartyMstData> AccountList = new List<PartyMstData>();
          public List<PartyMstData> DisbursementAccountList = new List<PartyMstData>();
          public List<PartyMstData> FinancerAccountList = new List<PartyMstData>();

          public XElement _editXelement = new XElement("Data");
          public long _editedMstId = 0;
          /// <summary>
          /// Set to the AUTO master type id in the constructor.
          /// </summary>
          int _masterTypeId = 0;

          VoucherDataHelper vdh;
          private VoucherDataHelper _vdh;

          #endregion

          #region Class Constructors

          /// <summary>
          /// The order of steps matters. `_headerData` must exist before
          /// `SetRoundoffAccountByLoginUserSession` reads its `ContraAccount`. `lh` must be
          /// assigned before `FillHeaderMasterDataByLoginSession` calls it.
          /// </summary>
          public ImportAutoSalesViewModel(int menuItemId)
          {
               _menuItemId = menuItemId;
               _transId = 0;
               _masterTypeId = Convert.ToInt32(MstTypeId.AUTO);
               _vdh = new VoucherDataHelper();
               _headerData = new ImportAutoSalesHeaderData(this);
               _bodyDataSource = new ObservableCollection<ImportAutoSalesBodyData>();
               // One blank row is added up front. `GetBodyDataXElement` and the stock methods skip
               // the last row, so this row is never exported while it stays last.
               _bodyDataSource.Add(new ImportAutoSalesBodyData(this));

               _sparesBodyDataSource = new ObservableCollection<ImportAutoSparesBodyData>();
               _sparesBodyDataSource.Add(new ImportAutoSparesBodyData(this));

               _footerData = new ImportAutoSalesSummaryData(this);
               _footerDataSource = new ObservableCollection<ImportAutoSalesSummaryData>();
               // The footer collection holds the same `_footerData` object, so footer bindings and
               // `_footerData` see the same values.
               _footerDataSource.Add(_footerData);

               lh = new TalleTor.Helpers.ListHelper();
               vdh = new VoucherDataHelper();

               // Runs once per instance. The method appends to `PartyList` and
               // `FinancerAccountList` with `AddRange`, so a second call would add duplicate
               // entries.
               FillHeaderMasterDataByLoginSession();

               // Runs last, because the else branch copies the header's `ContraAccount` as it
               // stands after the header constructor.
               SetRoundoffAccountByLoginUserSession();
          }

          #endregion

          #region Methods

          /// <summary>
          /// Chooses the header round-off account from the general settings. Only the value 1 for
          /// `DoNotPostToSaleAccount` selects the settings' sales round-off account. Any other
          /// value, 0 included, reuses the header's current `ContraAccount` object.
          /// </summary>
          public void SetRoundoffAccountByLoginUserSession()
          {
               var setting = LoginUserSession._getGeneralSettingsData;
               if (setting.DoNotPostToSaleAccount == 1)
               {
                    _headerData.RoundoffAccount = setting.SalesRoundoffAccount;
               }
               else
               {
                    // The same object reference is assigned, not a copy. A later change of
                    // `ContraAccount` to another object does not update `RoundoffAccount` unless
                    // this method is called again.
                    _headerData.RoundoffAccount = _headerData.ContraAccount;
               }
          }

          /// <summary>
          /// Loads the lookup lists from the `lh` list helper. Party and financer lists gather the
          /// top-50 parties of each group in `PartiesGroup`, one call per group. The disbursement
          /// list does the same for each group in `TaxAccountsGroup`. Single master types are
          /// loaded with one call each, and branches, storage bins and products are reset to empty
          /// lists.
          /// </summary>
          void FillHeaderMasterDataByLoginSession()
          {
               #region "Branches"
               BranchList = new List<PartyMstData>();
               #endregion

               #region "Accounts"
               MstTypeGroup mstTypeGroup = new MstTypeGroup();
               // Each group adds its own top-50 set, so with three groups each list can hold up to
               // 150 entries. A party returned by two groups appears twice.
               foreach (int partyGroupId in mstTypeGroup.PartiesGroup)
               {
                    PartyList.AddRange(lh.GetTop50PartyMstDataList(partyGroupId));
                    FinancerAccountList.AddRange(lh.GetTop50PartyMstDataList(partyGroupId));
               }
               // Contra accounts are limited to the top 50 trade debtors.
               ContraAccountList = lh.GetTop50PartyMstDataList(MstTypeId.INV_ACCSTYP_TRADEDEBTORS);
               #endregion

               #region "Master Data"
               TaxTypeList = lh.GetCommonMstDataList(MstTypeId.TAXTYPE);
               PriceListList = lh.GetCommonMstDataList(MstTypeId.INV_PRICELIST);
               VoucherTypeList = lh.GetCommonMstDataList(MstTypeId.INV_VOUCHERTYPE);
               LocationList = lh.GetCommonMstDataList(MstTypeId.LOCATIONS);
               AgentList = lh.GetCommonMstDataList(MstTypeId.INV_AGENTS);
               TransporterList = lh.GetCommonMstDataList(MstTypeId.INV_TRANSPORTERS);
               ExecutiveList = lh.GetCommonMstDataList(MstTypeId.INV_EXECUTIVES);
               UnitList = lh.GetCommonMstDataList(MstTypeId.UNITS);
               SizeList = lh.GetCommonMstDataList(MstTypeId.SIZES);
               ColorList = lh.GetCommonMstDataList(MstTypeId.COLORS);
               TaxClassList = lh.GetCommonMstDataList(MstTypeId.INV_TAXCLASS);
               VehicleModelList = lh.GetTop50MastersFromDataBase(MstTypeId.INV_VEHICLE_MODEL, MasterType.Common);
               StorageBinList = new List<CommonMstData>();
               ProductList = new List<ItemMstData>();

               VehicleTypeList = lh.GetCommonMstDataList(MstTypeId.INV_VEHICLE_TYPE);
               DivisionList = lh.GetCommonMstDataList(MstTypeId.DIVISIONS);
               ReasonList = lh.GetCommonMstDataList(MstTypeId.INV_REASONS);
               CostCentreList = lh.GetCommonMstDataList(MstTypeId.INV_COST_CENTERS);
               // The VAT account choice comes from the top 50 sundry creditors.
               AccountList = lh.GetTop50PartyMstDataList(MstTypeId.INV_ACCSTYP_SUNDRYCREDITORS);

               VehicleGroupList = lh.GetGroupList(MstTypeId.INV_VEHICLE_MODEL_GROUP);

               // `DisbursementAccountList` is only appended to and never reset here, so it relies
               // on its field initializer to start empty.
               foreach (int accountGroupId in mstTypeGroup.TaxAccountsGroup)
               {
                    DisbursementAccountList.AddRange(lh.GetTop50PartyMstDataList(accountGroupId));
               }
               #endregion
          }

          /// <summary>
          /// Wraps a single `HeaderData` element in `Header`. Ids come from the selected header
          /// objects, and fields the form does not use are written as 0. Because an `XAttribute`
          /// cannot take a null value, string fields such as `Remarks`, `RefBillNo`, `Broker` and
          /// `Driver` must be non-null when this is called.
          /// </summary>
          public XElement GetHeaderDataXElement()
          {
               // The attribute names follow the shared voucher layout, so several carry values
               // from other header fields. `TaxTypeId` takes the financer account id, `OrderVNoId`
               // takes the `Inclusive` flag as an int, `MRVNoId` takes `Hypothecation`,
               // `ProjectId` takes the reason id, and `BEDAccountId` takes the disbursement
               // account id.
               XElement XeleHeader = new XElement("Header");
               XElement XeleHeaderData = new XElement("HeaderData",
                    new XAttribute("MenuItemId", _menuItemId),
                    new XAttribute("TransId", _transId),
                    new XAttribute("Date", _headerData.DateAsyyyyMMdd),
                    new XAttribute("DueDate", _headerData.DueDateAsyyyyMMdd),
                    new XAttribute("BranchId", _headerData.Branch.BaseData.Id),
                    new XAttribute("LocationId", _headerData.Location.Id),
                    new XAttribute("WarehouseId", 0),
                    new XAttribute("AccountId", _headerData.Party.BaseData.Id),
                    new XAttribute("ContraAccountId", _headerData.ContraAccount.BaseData.Id),
                    new XAttribute("VATAccountId", _headerData.Account.BaseData.Id),
                    new XAttribute("RoundoffAccountId", _headerData.RoundoffAccount.BaseData.Id),
                    new XAttribute("TaxTypeId", _headerData.FinancerAccount.BaseData.Id),
                    new XAttribute("PriceListId", _headerData.PriceList.Id),
                    new XAttribute("AgentId", _headerData.Agent.Id),
                    new XAttribute("TransporterId", _headerData.Transporter.Id),
                    new XAttribute("VoucherTypeId", _headerData.VoucherType.Id),
                    new XAttribute("ExecutiveId", _headerData.Executive.Id),
                    new XAttribute("DepartmentId", 0),
                    new XAttribute("DivisionId", _headerData.Division.Id),
                    new XAttribute("ProjectId", _headerData.Reason.Id),
                    new XAttribute("ProfitCentreId", 0),
                    new XAttribute("CostCentreId", _headerData.CostCentre.Id),
                    new XAttribute("AreaId", 0),
                    new XAttribute("BeatId", 0),
                    new XAttribute("RouteId", 0),
                    new XAttribute("OrderVNoId", Convert.ToInt32(_headerData.Inclusive)),
                    new XAttribute("MRVNoId", _headerData.Hypothecation),
                    new XAttribute("RefBillNo", _headerData.RefBillNo),
                    new XAttribute("RefBillDate", _headerData.RefBillDateAsString),
                    new XAttribute("LRNo", _headerData.LRNo),
                    new XAttribute("LRDate", _headerData.LRDateAsString),
                    new XAttribute("Remarks", _headerData.Remarks),
                    new XAttribute("CSTAccountId", 0),
                    new XAttribute("TaxClassId", _headerData.TaxClass.Id),
                    new XAttribute("ServiceTaxAccountId", 0),
                    new XAttribute("BEDAccountId", _headerData.DisbursementAccount.BaseData.Id),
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
                    new XAttribute("BRSClearDate", LoginUserSession._defaultDate)
                    );

               XeleHeader.Add(XeleHeaderData);

               return XeleHeader;
          }

          /// <summary>
          /// Emits one `ProductsData` element for each body row except the last. Each emitted row
          /// gets a running `RNo` starting at 1, and that number is also written back to the row so
          /// other builders and the grid agree on it. The last row is not exported; its quantities
          /// are cleared and the footer quantity totals are recomputed instead.
          /// </summary>
          public XElement GetBodyDataXElement()
          {
               int rNo = 0;
               XElement XeleBody = new XElement("Products");
               foreach (ImportAutoSalesBodyData v in _bodyDataSource)
               {
                    // With 3 rows, Count - 1 is 2. Row one passes (0 < 2) and becomes RNo 1, row
                    // two passes (1 < 2) and becomes RNo 2, and row three fails (2 < 2) and goes
                    // to the else branch.
                    if (rNo < (this._bodyDataSource.Count - 1))
                    {
                         rNo++;
                         v.RNo = rNo;

                         // Several attributes carry row fields under layout names. `BEDRate` holds
                         // `Deductions`, `BED` holds `Charges`, `EdCessRate` holds `ActuvalRate`,
                         // `CustomsDuty` holds `Disbursement`, `AddlDutyRate` holds `CorDisc`,
                         // `AddlDuty` holds `LoyalityBonus` and `AreaId` holds the vehicle type
                         // id. The date attributes take the current time, which `XAttribute`
                         // writes in ISO 8601 form.
                         XElement XeleBodyData = new XElement("ProductsData",
                              new XAttribute("MenuItemId", _menuItemId),
                              new XAttribute("TransId", _transId),
                              new XAttribute("RNo", rNo),
                              new XAttribute("PendingId", v.PendingId),
                              new XAttribute("ProductId", v.VehicleModel.Id),
                              new XAttribute("ContraAccountId", v.ContraAccount.BaseData.Id),
                              new XAttribute("UnitId", 0),
                              new XAttribute("Qty", v.Qty),
                              new XAttribute("QtyInBase", v.QtyInBase),
                              new XAttribute("CF", 1),
                              new XAttribute("FreeUnitId", 0),
                              new XAttribute("FreeCF", 0),
                              new XAttribute("FreeQty", 0),
                              new XAttribute("MRP", v.MRP),
                              new XAttribute("MRPAmount", 0),
                              new XAttribute("Rate", v.Rate),
                              new XAttribute("Gross", v.Gross),
                              new XAttribute("DiscRate", v.DiscRate),
                              new XAttribute("Disc", v.Disc),
                              new XAttribute("AddlDiscRate", 0),
                              new XAttribute("AddlDisc", v.AddlDisc),
                              new XAttribute("GrossMinusDisc", v.GrossMinusDisc),
                              new XAttribute("AssVal", v.AssVal),
                              new XAttribute("ServiceTaxRate", 0),
                              new XAttribute("ServiceTax", 0),
                              new XAttribute("BEDRate", v.Deductions),
                              new XAttribute("BED", v.Charges),
                              new XAttribute("EdCessRate", v.ActuvalRate),
                              new XAttribute("EdCess", 0),
                              new XAttribute("SHEdCessRate", 0),
                              new XAttribute("SHEdCess", 0),
                              new XAttribute("CSTRate", v.CSTRate),
                              new XAttribute("CST", v.CST),
                              new XAttribute("VATRate", v.VATRate),
                              new XAttribute("VAT", v.VAT),
                              new XAttribute("Net", v.Net),
                              new XAttribute("LocationId", _headerData.Location.Id),
                              new XAttribute("WarehouseId", 0),
                              new XAttribute("AgentId", 0),
                              new XAttribute("TransporterId", 0),
                              new XAttribute("ExecutiveId", _headerData.Executive.Id),
                              new XAttribute("DepartmentId", 0),
                              new XAttribute("DivisionId", 0),
                              new XAttribute("ProjectId", 0),
                              new XAttribute("ProfitCentreId", 0),
                              new XAttribute("CostCentreId", 0),
                              new XAttribute("BinId", _headerData.StorageBin.Id),
                              new XAttribute("AreaId", v.VehicleType.Id),
                              new XAttribute("BeatId", 0),
                              new XAttribute("RouteId", 0),
                              new XAttribute("LineInfo", v.LineInfo),
                              new XAttribute("SizeId", v.Size.Id),
                              new XAttribute("ColorId", v.Color.Id),
                              new XAttribute("DueDate", DateTime.Now),
                              new XAttribute("Narration1", v.Narration),
                              new XAttribute("Narration2", v.Narration2),
                              new XAttribute("Narration3", v.Narration3),
                              new XAttribute("Narration4", string.Empty),
                              new XAttribute("Narration5", string.Empty),
                              new XAttribute("Date1", DateTime.Now),
                              new XAttribute("Date2", DateTime.Now),
                              new XAttribute("Date3", DateTime.Now),
                              new XAttribute("CustomsDutyRate", decimal.Zero),
                              new XAttribute("CustomsDuty", v.Disbursement),
                              new XAttribute("AddlDutyRate", v.CorDisc),
                              new XAttribute("AddlDuty", v.LoyalityBonus),
                              new XAttribute("TypeId", 0),
                              new XAttribute("SubTypeId", 0),
                              new XAttribute("StyleId", 0),
                              new XAttribute("VariantId", 0),
                              new XAttribute("MarginRate", decimal.Zero),
                              new XAttribute("SDiscRate", decimal.Zero),
                              new XAttribute("RackId", 0),
                              new XAttribute("StyleNo", string.Empty),
                              new XAttribute("UPLUG", 0)
                              );
                         XeleBody.Add(XeleBodyData);
                    }
                    else
                    {
                         // Zeroing the trailing row keeps a partly typed blank line from holding a
                         // quantity that is not exported.
                         v.Qty = 0;
                         v.QtyInBase = 0;
                         // The totals are summed over `_footerDataSource`, which the constructor
                         // seeds with `_footerData` itself. While it holds only that entry, each
                         // sum equals the footer's own current value.
                         _footerData.Qty = this._footerDataSource.Sum(x => x.Qty);
                         _footerData.QtyInBase = this._footerDataSource.Sum(x => x.QtyInBase);
                    }
               }

               return XeleBody;
          }

          /// <summary>
          /// Builds one stock valuation entry per exported body row through `VoucherDataHelper`.
          /// The value passed for both amount arguments is the row's `AssVal`, and the rate
          /// argument is fixed at 1.
          /// </summary>
          public XElement GetStockValuationDataXElementRowWiseForOutput()
          {
               XElement element = new XElement("StockValuation");
               int rNo = 0;
               foreach (ImportAutoSalesBodyData v in this._bodyDataSource)
               {
                    // The counter is incremented before the test, so rows are numbered from 1.
                    // With 3 rows, rows 1 and 2 pass (1 < 3, 2 < 3) and row 3 fails (3 < 3), which
                    // matches the RNo values from `GetBodyDataXElement`.
                    rNo++;
                    if (rNo < this._bodyDataSource.Count)
                    {
                         // Uses `DateAsString`, while the ledger and header builders use
                         // `DateAsyyyyMMdd`.
                         XElement x = new VoucherDataHelper().GetStockValuationDataXElement(_menuItemId, _transId, rNo, _headerData.DateAsString
                         , _headerData.StorageBin.Id, v.VehicleModel.Id, 0, 0, 0, v.Qty, v.AssVal, v.AssVal
                         , _headerData.Currency.Id, 1, 0);
                         element.Add(x);
                    }
               }
               return element;
          }

          /// <summary>
          /// Builds one stock ledger entry per exported body row, using the same 1-based numbering
          /// and last-row skip as the valuation builder. Each entry takes branch, location and bin
          /// from the header, and model, size, color, quantity and `AssVal` from the row.
          /// </summary>
          public XElement GetStockLedgerDataXElementRowWiseForOutput()
          {
               XElement element = new XElement("StockLedger");
               int rNo = 0;
               foreach (ImportAutoSalesBodyData v in this._bodyDataSource)
               {
                    rNo++;
                    if (rNo < this._bodyDataSource.Count)
                    {
                         XElement x = new VoucherDataHelper().GetStockLedgerDataXElement(_menuItemId, _transId, rNo, _headerData.DateAsyyyyMMdd
                         , _headerData.Branch.BaseData.Id, _headerData.Location.Id, v.VehicleModel.Id, 0, 0, v.Qty, v.AssVal
                         , v.Size.Id, v.Color.Id, _headerData.StorageBin.Id, 0
                         , string.Empty, 0);
                         element.Add(x);
                    }
               }
               return element;
          }

          /// <summary>
          /// Flattens the chassis details of the body rows into `AutoChassisNoInfoData` elements.
          /// `RefRNo` is the 1-based body row number and `RNo` restarts at 1 within each row. For
          /// example, a row holding two chassis entries yields (RefRNo 1, RNo 1) and (RefRNo 1, RNo
          /// 2).
          /// </summary>
          public XElement GetAutoChassisNoInfoDataXElement()
          {
               XElement element = new XElement("AutoChassisNoInfo");

               int rNo = 0;
               foreach (ImportAutoSalesBodyData v in this._bodyDataSource)
               {
                    rNo++;
                    // The counter runs from 1 to Count, so this test holds for every row. Unlike
                    // the other builders, the last body row's chassis entries are included too.
                    if (rNo <= this._bodyDataSource.Count)
                    {
                         int cNo = 0;
                         foreach (ImportChassisData d in v.ChassisDataSource)
                         {
                              cNo++;
                              // Each chassis entry stands for one vehicle going out, so
                              // `IssuedQty` is fixed at 1 and `ReceivedQty` at 0. `ModelId` and
                              // `BinId` come from the parent row and the header, not from the
                              // chassis record.
                              XElement x = new XElement("AutoChassisNoInfoData",
                                   new XAttribute("MenuItemId", _menuItemId),
                                   new XAttribute("TransId", _transId),
                                   new XAttribute("RefRNo", rNo),
                                   new XAttribute("RNo", cNo),
                                   new XAttribute("ModelId", v.VehicleModel.Id),
                                   new XAttribute("ChassisNo", d.ChassisNo),
                                   new XAttribute("EngNo", d.EngineNo),
                                   new XAttribute("KeyNo", d.KeyNo),
                                   new XAttribute("ManufacturingDate", d.ManufacturingDateAsyyyyMMdd),
                                   new XAttribute("BatteryNo", d.BatteryNo),
                                   new XAttribute("BatteryMake", d.BatteryMake),
                                   new XAttribute("WheelType", d.WheelType),
                                   new XAttribute("Disc", d.Disc),
                                   new XAttribute("AutoStart", d.AutoStart),
                                   new XAttribute("ReceivedQty", 0),
                                   new XAttribute("IssuedQty", 1),
                                   new XAttribute("AgainstTransId", d.AgainstTransId),
                                   new XAttribute("Narration", d.Narration),
                                   new XAttribute("BinId", _headerData.StorageBin.Id));
                              element.Add(x);
                         }
                    }
               }
               return element;
          }

          #endregion
     }
}
