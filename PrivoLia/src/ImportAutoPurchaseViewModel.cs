/*
 * Turns an auto purchase screen's state into the XML sections the back end saves, and loads a
 * saved voucher back into that state. The header object, the product grid (which keeps one blank
 * entry row at its end) and the single footer record are the shared state. Most builders read them
 * together with _transId, _menuItemId and the running _pendingId. The grid builders walk
 * _bodyDataSource and skip the last row, while the import builders walk a caller-supplied list and
 * may also rewrite _headerData.TransitBin.Id and RoundoffAccount as a side effect. Because of
 * that, the order of builder calls decides which transit bin and roundoff account later sections
 * see. On reload, FillValuesOfTheTransactionForTheEditedVoucherNo hands each Header, Products and
 * Summary element to its filler and recomputes the footer from the loaded rows in between.
 */
using TalleTor;
using TalleTor.Constants;
using TalleTor.DataModel;
using TalleTor.Helpers;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Xml.Linq;

namespace PrivoLia
{
    /// <summary>
    /// View model behind the import auto purchase screen. It holds the header, the editable product
    /// rows and the footer totals, and it builds every XML section the back end needs to save a
    /// purchase invoice or a material receipt (MR). Two families of builders exist. The grid
    /// builders read _bodyDataSource. The "ForImportSave" builders read a filtered list of rows
    /// that the caller passes in.
    /// </summary>
    public class ImportAutoPurchaseViewModel
    {
        #region Class Fields

        /// <summary>
        /// Header state that the builders read ids from, such as Branch.BaseData.Id, Location.Id,
        /// ContraAccount.BaseData.Id and the two bins. Every master it exposes must already be
        /// selected before a builder runs, because each one dereferences them directly. Several
        /// builders also write back into it: the ledger builders replace RoundoffAccount, and the
        /// import MR builders overwrite TransitBin.Id.
        /// </summary>
        public ImportAutoPurchaseHeaderData _headerData;
        /// <summary>
        /// Within this class this field is assigned only in the constructor, where it is also the
        /// grid's first and only row. Rows added later by
        /// AddNewRowToTheDataGridWithHeaderMstValues, ClearBody or BodyFillingValues are new
        /// objects and are not stored here.
        /// </summary>
        public ImportAutoPurchaseBodyData _bodyData;
        /// <summary>
        /// Invariant: this collection always ends with one blank row that the grid uses for new
        /// entry. The constructor, ClearBody and BodyFillingValues all restore it. Every grid
        /// builder skips the last row for that reason.
        /// </summary>
        public ObservableCollection<ImportAutoPurchaseBodyData> _bodyDataSource;
        /// <summary>
        /// The one footer record. UpdateFooterData writes the row sums into it,
        /// SummaryFillingValues overwrites part of it from a saved voucher, and
        /// GetSummaryDataXElement, GetPendingBalanceDataXElement, the grid ledger and
        /// BillValueValidation read it.
        /// </summary>
        public ImportAutoPurchaseSummaryData _footerData;
        /// <summary>
        /// Holds only _footerData, so a control that expects a collection can bind to the footer as
        /// a one-row list.
        /// </summary>
        public ObservableCollection<ImportAutoPurchaseSummaryData> _footerDataSource;

        /// <summary>
        /// Zero means a new voucher. HeaderFillingValues sets it from the saved voucher only in
        /// edit mode. Every XML section stamps this value so the sections belong to one
        /// transaction.
        /// </summary>
        public long _transId = 0;
        /// <summary>
        /// Running counter shared by every pending builder, and it is never reset here. Each
        /// PendingData element gets the next number. If several pending sections are built for one
        /// save, their ids stay distinct in this instance.
        /// </summary>
        public long _pendingId = 0;

        /// <summary>
        /// Written into every record as MenuItemId. HeaderFillingValues also compares it with the
        /// ImportAutoPurchaseInvoice menu id to decide whether RouteId replaces the transit bin id.
        /// </summary>
        private int _menuItemId;

        /// <summary>
        /// Runs the stored procedure lookups in both GetPendingIdBasedonVoucherNo overloads. It is
        /// created in the constructor, so it exists before any pending lookup can run.
        /// </summary>
        private DataConnHelper dch;

        /// <summary>
        /// Lookup lists for the header and row selectors. FillHeaderMasterDataByLoginSession
        /// replaces most of them with a new list on each call. The lists it does not assign keep
        /// the empty list they start with unless other code fills them.
        /// </summary>
        public List<CommonMstData> PriceList = new List<CommonMstData>();
        public List<PartyMstData> FinancerAccountList = new List<PartyMstData>();
        public List<CommonMstData> DivisionList = new List<CommonMstData>();
        public List<CommonMstData> ReasonList = new List<CommonMstData>();
        public List<CommonMstData> CostCentreList = new List<CommonMstData>();
        public List<ItemMstData> ProductList = new List<ItemMstData>();
        public List<CommonMstData> AgentList = new List<CommonMstData>();
        public List<CommonMstData> LocationList = new List<CommonMstData>();
        /// <summary>
        /// HeaderFillingValues resolves both TransitBin and StorageBin against this list, and the
        /// saved BinId is the key for both.
        /// </summary>
        public List<CommonMstData> StorageBinList = new List<CommonMstData>();
        public List<CommonMstData> ExecutiveList = new List<CommonMstData>();
        public List<CommonMstData> TransporterList = new List<CommonMstData>();
        public List<CommonMstData> TaxTypeList = new List<CommonMstData>();
        public List<CommonMstData> VoucherTypeList = new List<CommonMstData>();
        public List<CommonMstData> UnitList = new List<CommonMstData>();
        public List<CommonMstData> SizeList = new List<CommonMstData>();
        public List<CommonMstData> ColorList = new List<CommonMstData>();
        public List<CommonMstData> TaxClassList = new List<CommonMstData>();
        public List<CommonMstData> TransitBinList = new List<CommonMstData>();
        /// <summary>
        /// Branch, party, contra, purchase, tax and make lists hold PartyMstData, whose id sits
        /// under BaseData. This is why the builders write Branch.BaseData.Id rather than Branch.Id.
        /// </summary>
        public List<PartyMstData> BranchList = new List<PartyMstData>();
        /// <summary>
        /// Both the cash or bank test in GetPendingBalanceDataXElement and the Party lookup in
        /// HeaderFillingValues search this list by id. Their results depend on what it holds when
        /// they run.
        /// </summary>
        public List<PartyMstData> PartyList = new List<PartyMstData>();
        public List<PartyMstData> ContraAccountList = new List<PartyMstData>();
        public List<PartyMstData> PurchaseAccountList = new List<PartyMstData>();
        /// <summary>
        /// The only list that FillHeaderMasterDataByLoginSession appends to instead of replacing.
        /// It starts empty here, so after the constructor it holds exactly the accounts gathered
        /// from TaxAccountsGroup.
        /// </summary>
        public List<PartyMstData> TaxRoundOffList = new List<PartyMstData>();
        public List<CommonMstData> VehicleModelList = new List<CommonMstData>();
        public List<CommonMstData> VehicleTypeList = new List<CommonMstData>();
        public List<PartyMstData> MakeList = new List<PartyMstData>();
        /// <summary>
        /// SummaryFillingValues matches the saved RoundoffTypeId against this list. While the list
        /// is empty, the footer's current roundoff type is kept.
        /// </summary>
        public List<MstType> RoundoffTypeList = new List<MstType>();
        
        /// <summary>
        /// One ListHelper shared by every master lookup in the class, both the list fills and the
        /// per-id lookups during editing.
        /// </summary>
        private TalleTor.Helpers.ListHelper lh = new TalleTor.Helpers.ListHelper();
        
        private VoucherDataHelper vdh = new VoucherDataHelper();
        #endregion

        #region Constructor

        /// <summary>
        /// The blank row is added before the footer and master data exist. The roundoff account is
        /// set last because it may copy ContraAccount from the header that was just created.
        /// </summary>
        public ImportAutoPurchaseViewModel(int menuItemId)
        {
            // Kept so that every XML section can stamp the same MenuItemId, and so that
            // HeaderFillingValues can test it against the invoice menu.
            _menuItemId = menuItemId;                  

            // The header and the first row both receive this view model, so they can reach its
            // lists and state from inside their own code.
            _headerData = new ImportAutoPurchaseHeaderData(this);
            _bodyData = new ImportAutoPurchaseBodyData(this);

            // Created before any method that calls GetPendingIdBasedonVoucherNo can run, because
            // both overloads depend on it.
            dch = new DataConnHelper();

            // The grid starts with exactly one row, _bodyData, which is the blank entry row. Every
            // grid builder's skip-the-last-row rule then emits nothing until that row is filled
            // and a new blank row is appended.
            _bodyDataSource = new ObservableCollection<ImportAutoPurchaseBodyData>();
            _bodyDataSource.Add(_bodyData);

            // The footer object is created once and wrapped in its own collection. Later code
            // changes its properties and never replaces it.
            _footerData = new ImportAutoPurchaseSummaryData(this);
            _footerDataSource = new ObservableCollection<ImportAutoPurchaseSummaryData>();
            _footerDataSource.Add(_footerData);

            // The lookup lists must be filled before the roundoff account is chosen and before any
            // editing lookup runs against them.
            FillHeaderMasterDataByLoginSession();
            SetRoundoffAccountByLoginUserSession();
        }
        #endregion

        #region ViewModel Methods

        /// <summary>
        /// When the session's general settings say DoNotPostToPurchaseAccount is 1, roundoff goes
        /// to the configured purchase roundoff account. In every other case it goes to the header's
        /// contra account. Both ledger builders repeat this choice just before they post roundoff,
        /// so later changes to the settings or to the contra account are picked up.
        /// </summary>
        public void SetRoundoffAccountByLoginUserSession()
        {
            // The settings are read from the session on every call rather than cached, so a change
            // in the session takes effect on the next call.
            var generalSettingsData = LoginUserSession._getGeneralSettingsData;

            // Only the exact value 1 selects the configured purchase roundoff account. Any other
            // value, including 0 or 2, falls through to the contra account.
            if (generalSettingsData.DoNotPostToPurchaseAccount == 1)
            {
                _headerData.RoundoffAccount = generalSettingsData.PurchaseRoundoffAccount;
            }
            else
            {
                // With this branch, roundoff posts to the same account as the assessable value.
                // After the user changes ContraAccount, calling this again keeps the two in step.
                _headerData.RoundoffAccount = _headerData.ContraAccount;
            }
        }

        /// <summary>
        /// Fills the lookup lists the header combos bind to. Branch, contra, make, vehicle model
        /// and tax accounts come from the "Top50" calls, so those lists hold at most what those
        /// calls return. Other lists, such as StorageBinList, PartyList and RoundoffTypeList, are
        /// not filled here. Editing lookups against them depend on whoever fills them.
        /// </summary>
        private void FillHeaderMasterDataByLoginSession()
        {
            // Vehicle models come from the Productsized master type through the Top50 call, so
            // this list is limited to whatever that call returns.
            VehicleModelList = lh.GetTop50MastersFromDataBase(LandevelEnums.MstTypeId.VehicleModel, LandevelEnums.MasterType.Productsized);
            BranchList = lh.GetTop50PartyMstDataList(LandevelEnums.MstTypeId.Branch);
            // Contra accounts are drawn from the ROOTPARTSUNDRYCREDITOR type. HeaderFillingValues
            // later resolves the saved ContraAccountId against this list.
            ContraAccountList = lh.GetTop50PartyMstDataList(LandevelEnums.MstTypeId.ROOTPARTSUNDRYCREDITOR);

            // TaxRoundOffList gathers the accounts of every type in TaxAccountsGroup into one
            // list. It is appended to, not replaced, so a second call would add the same accounts
            // again.
            foreach (int item in new MstTypeGroup().TaxAccountsGroup)
            {
                TaxRoundOffList.AddRange(lh.GetTop50PartyMstDataList(item));
            }

            // These common masters are read by type id with GetCommonMstDataList and replace
            // whatever list each field held before.
            PriceList = lh.GetCommonMstDataList(LandevelEnums.MstTypeId.PriceList);
            ColorList = lh.GetCommonMstDataList(LandevelEnums.MstTypeId.Color);
            TaxTypeList = lh.GetCommonMstDataList(LandevelEnums.MstTypeId.TaxType);
            VoucherTypeList = lh.GetCommonMstDataList(LandevelEnums.MstTypeId.VoucherType);
            LocationList = lh.GetCommonMstDataList(LandevelEnums.MstTypeId.Location);
            AgentList = lh.GetCommonMstDataList(LandevelEnums.MstTypeId.Agent);
            TransporterList = lh.GetCommonMstDataList(LandevelEnums.MstTypeId.Transporter);
            ExecutiveList = lh.GetCommonMstDataList(LandevelEnums.MstTypeId.Executive);

            // Unit, size, colour and tax class lists. ColorList is assigned again here with the
            // same call, so it ends up holding the result of the later call.
            UnitList = lh.GetCommonMstDataList(LandevelEnums.MstTypeId.Unit);
            SizeList = lh.GetCommonMstDataList(LandevelEnums.MstTypeId.Size);
            ColorList = lh.GetCommonMstDataList(LandevelEnums.MstTypeId.Color);
            TaxClassList = lh.GetCommonMstDataList(LandevelEnums.MstTypeId.TaxClass);

            // BodyFillingValues resolves a saved row's AreaId against VehicleTypeList and its
            // BeatId against MakeList, matching how the builders write VehicleType.Id and
            // Make.BaseData.Id into those attributes.
            VehicleTypeList = lh.GetCommonMstDataList(LandevelEnums.MstTypeId.Vehicle);
            MakeList = lh.GetTop50PartyMstDataList(LandevelEnums.MstTypeId.Make);
            // HeaderFillingValues fetches Division, Reason and CostCentre with GetCommonMstData by
            // id rather than from these lists, so a saved value outside these lists can still be
            // applied.
            DivisionList = lh.GetCommonMstDataList(LandevelEnums.MstTypeId.Division);
            ReasonList = lh.GetCommonMstDataList(LandevelEnums.MstTypeId.Reason);
            CostCentreList = lh.GetCommonMstDataList(LandevelEnums.MstTypeId.Costcentre);
        }

        /// <summary>
        /// Recomputes the footer as plain sums over every grid row, including the trailing blank
        /// row. Charges, Deductions, Roundoff and the discount extras are not touched here. Those
        /// come from the summary or from user input.
        /// </summary>
        public void UpdateFooterData()
        {
            // Each total is a plain LINQ Sum over the whole grid. With row quantities 2 and 3 plus
            // a blank row, Qty is 5 only when the blank row's Qty is 0, because the blank row is
            // summed too.
            _footerData.Qty = (from x in _bodyDataSource
                               select x.Qty).Sum();

            // Gross, Disc and GrossMinusDisc are summed independently. The footer's GrossMinusDisc
            // equals Gross minus Disc only when every row keeps that relation itself.
            _footerData.Gross = (from x in _bodyDataSource
                                 select x.Gross).Sum();

            _footerData.Disc = (from x in _bodyDataSource
                                select x.Disc).Sum();

            _footerData.GrossMinusDisc = (from x in _bodyDataSource
                                          select x.GrossMinusDisc).Sum();

            _footerData.AssVal = (from x in _bodyDataSource
                                  select x.AssVal).Sum();

            // VAT and CST are separate sums, so a row that carries both adds to both footer
            // fields, even though the ledger posts only its VAT line.
            _footerData.VAT = (from x in _bodyDataSource
                               select x.VAT).Sum();

            _footerData.CST = (from x in _bodyDataSource
                               select x.CST).Sum();

            // Net is summed as well, but BillValue, Balance, Charges and Roundoff are not
            // recomputed here, so after this call they can be out of step with Net.
            _footerData.Net = (from x in _bodyDataSource
                               select x.Net).Sum();
        }

        /// <summary>
        /// Appends the next blank entry row. Callers rely on this to keep the
        /// one-blank-row-at-the-end invariant after the previous blank row is filled in.
        /// </summary>
        public void AddNewRowToTheDataGridWithHeaderMstValues()
        {
            // The new row receives this view model, the same as the constructor's first row, so it
            // can reach the lookup lists.
            _bodyDataSource.Add(new ImportAutoPurchaseBodyData(this));
        }
        #endregion

        #region XML Methods

        /// <summary>
        /// Builds the single SummaryData record from the footer. QtyInBase repeats Qty because the
        /// product rows are always written with a conversion factor (CF) of 1. BillDisc is Disc
        /// plus AddlDisc, for example 100 + 25 = 125. Tax fields that this screen does not use are
        /// written as 0.
        /// </summary>
        public XElement GetSummaryDataXElement()
        {
            // The method returns the Summary wrapper, with the single SummaryData record as its
            // only child.
            XElement xSummary = new XElement("Summary");

            // RoundoffType must be set, because its Id is read directly. Payment takes the
            // footer's Payments property and TDS takes TDSAmounttoDeduct. BillValue and Balance
            // are written as the footer holds them, with no recomputation.
            XElement xSummaryData = new XElement("SummaryData",
                                            new XAttribute("MenuItemId", _menuItemId),
                                            new XAttribute("TransId", _transId),
                                            new XAttribute("Qty", _footerData.Qty),
                                            new XAttribute("QtyInBase", _footerData.Qty),
                                            new XAttribute("Gross", _footerData.Gross),
                                            new XAttribute("Disc", _footerData.Disc),
                                            new XAttribute("AddlDisc", _footerData.AddlDisc),
                                            new XAttribute("GrossMinusDisc", _footerData.GrossMinusDisc),
                                            new XAttribute("AssVal", _footerData.AssVal),
                                            new XAttribute("ServiceTax", 0),
                                            new XAttribute("BED", 0),
                                            new XAttribute("EdCess", 0),
                                            new XAttribute("SHEdCess", 0),
                                            new XAttribute("CST", _footerData.CST),
                                            new XAttribute("VAT", _footerData.VAT),
                                            new XAttribute("AddlVAT", 0),
                                            new XAttribute("Net", _footerData.Net),
                                            new XAttribute("Charges", _footerData.Charges),
                                            new XAttribute("Deductions", _footerData.Deductions),
                                            new XAttribute("RoundoffTypeId", _footerData.RoundoffType.Id),
                                            new XAttribute("Roundoff", _footerData.Roundoff),
                                            new XAttribute("BillValue", _footerData.BillValue),
                                            new XAttribute("Adjusted", _footerData.Adjusted),
                                            new XAttribute("Payment", _footerData.Payments),
                                            new XAttribute("Balance", _footerData.Balance),
                                            new XAttribute("BillDiscRate", _footerData.BillDiscRate),
                                            new XAttribute("BillDisc", _footerData.Disc + _footerData.AddlDisc),
                                            new XAttribute("TDS", _footerData.TDSAmounttoDeduct),
                                            new XAttribute("OtherCosts", 0)
                                        );

            // Only one SummaryData is ever added, so the Summary element always has exactly one
            // child.
            xSummary.Add(xSummaryData);

            return xSummary;
        }

        /// <summary>
        /// Builds at most one pending record for the whole bill. No record is written when the
        /// party is a cash or bank account, or when Balance is exactly 0. A positive balance
        /// becomes a pending against the purchase. A negative balance becomes the negative type,
        /// and the signed balance is stored as PendingValue.
        /// </summary>
        public XElement GetPendingBalanceDataXElement()
        {
            // The wrapper is returned even when no record is added, so callers always receive a
            // Pending element, possibly with no children.
            XElement xPending = new XElement("Pending");
            // For MulitiplePending Data
            var currentSelectedAccountData = lh.GetPartyMstDataByGivenList(_headerData.Party.BaseData.Id, PartyList);

            // The party is looked up in PartyList by id. Its TypeId, not the header object's own
            // copy, decides whether the cash or bank rule applies.
            if (currentSelectedAccountData.BaseData.TypeId.Equals(Convert.ToInt32(LandevelEnums.MstTypeId.SUNDRYCASH)) ||
                currentSelectedAccountData.BaseData.TypeId.Equals(Convert.ToInt32(LandevelEnums.MstTypeId.SUNDRYBANK)))
            {
                //No - Pending
            }
            else
            {
                // An exactly balanced bill writes nothing. A balance of 0.01 or -0.01 still
                // produces a record.
                if (_footerData.Balance != 0)
                {
                    // With Balance 1500 the type is the positive purchase pending and PendingValue
                    // is 1500. With Balance -200 the type is the negative type and PendingValue is
                    // -200.
                    int _type = 0;
                    if (_footerData.Balance > 0)
                    {
                        _type = Convert.ToInt32(LandevelEnums.PendingType.PositivePendingAgainstThePurchase);
                    }
                    else
                    {
                        _type = Convert.ToInt32(LandevelEnums.PendingType.NegativePendingAgainstTheSales);
                    }

                    // The counter is incremented only when a record is really emitted, so skipped
                    // bills do not use up an id.
                    _pendingId++;
                    // RNo is fixed at 1 because only one record can be written for the bill.
                    // PendingItemId and PendingToBranchId are 0 because the pending belongs to the
                    // party as a whole rather than to one item or a target branch.
                    XElement xPendingData = new XElement("PendingData",
                                                new XAttribute("PendingId", _pendingId),
                                                new XAttribute("MenuItemId", _menuItemId),
                                                new XAttribute("TransId", _transId),
                                                new XAttribute("RNo", 1),
                                                new XAttribute("PendingTypeId", _type),                            // CommonMstId
                                                new XAttribute("PendingBranchId", _headerData.Branch.BaseData.Id),
                                                new XAttribute("PendingBaseId", _headerData.Party.BaseData.Id),
                                                new XAttribute("PendingItemId", 0),                   // CommonMstId
                                                new XAttribute("PendingValue", _footerData.Balance),
                                                new XAttribute("PendingToBranchId", 0)
                                            );

                    xPending.Add(xPendingData);
                }
            }

            // Returns the Pending wrapper with zero or one PendingData child.
            return xPending;
        }

        /// <summary>
        /// Header for the grid save. BinId comes from StorageBin. RouteId carries TransitBin.Id.
        /// HeaderFillingValues reads RouteId back into TransitBin for the purchase invoice menu.
        /// </summary>
        public XElement GetHeaderDataXElement()
        {
            // The method returns the Header wrapper, with one HeaderData record built from the
            // header object.
            XElement xHeader = new XElement("Header");

            // OrderVNoId carries the Inclusive flag, since Convert.ToInt32 on a bool gives 1 or 0,
            // and ProjectId carries Reason.Id. HeaderFillingValues reads both back into the same
            // fields. ExchangeRate is written as 1, while the import headers write 0.
            XElement xHeaderData = new XElement("HeaderData",
                                            new XAttribute("MenuItemId", _menuItemId),
                                            new XAttribute("TransId", _transId),
                                            new XAttribute("Date", _headerData.DateAsyyyyMMdd),
                                            new XAttribute("DueDate", _headerData.DueDateAsyyyyMMdd),
                                            new XAttribute("BranchId", _headerData.Branch.BaseData.Id),       // CommonMstId
                                            new XAttribute("LocationId", _headerData.Location.Id),      // CommonMstId
                                            new XAttribute("WarehouseId", 0),
                                            new XAttribute("AccountId", _headerData.Party.BaseData.Id),   // MstId
                                            new XAttribute("ContraAccountId", _headerData.ContraAccount.BaseData.Id),
                                            new XAttribute("VATAccountId", 0),                                 // MstId
                                            new XAttribute("RoundoffAccountId", _headerData.RoundoffAccount.BaseData.Id),
                                            new XAttribute("TaxTypeId", 0),                                 // CommonMstId
                                            new XAttribute("PriceListId", _headerData.PriceList.Id),
                                            new XAttribute("AgentId", _headerData.Agent.Id),
                                            new XAttribute("TransporterId", _headerData.Transporter.Id),
                                            new XAttribute("VoucherTypeId", _headerData.VoucherType.Id),
                                            new XAttribute("ExecutiveId", _headerData.Executive.Id),
                                            new XAttribute("DepartmentId", 0),                                 // CommonMstId
                                            new XAttribute("DivisionId", _headerData.Division.Id),
                                            new XAttribute("ProjectId", _headerData.Reason.Id),
                                            new XAttribute("ProfitCentreId", 0),                               // CommonMstId
                                            new XAttribute("CostCentreId", _headerData.CostCentre.Id),
                                            new XAttribute("AreaId", 0),                                       // CommonMstId
                                            new XAttribute("BeatId", 0),                                       // CommonMstId
                                            new XAttribute("RouteId", _headerData.TransitBin.Id),                          // CommonMstId
                                            new XAttribute("OrderVNoId", Convert.ToInt32(_headerData.Inclusive)),
                                            new XAttribute("MRVNoId", 0),
                                            new XAttribute("RefBillNo", _headerData.RefBillNo),
                                            new XAttribute("RefBillDate", _headerData.RefBillDateAsyyyyMMdd),
                                            new XAttribute("LRNo", _headerData.LRNo),
                                            new XAttribute("LRDate", _headerData.LRDateAsyyyyMMdd),
                                            new XAttribute("Remarks", _headerData.Remarks),
                                            new XAttribute("CSTAccountId", 0),                                 // MstId
                                            new XAttribute("TaxClassId", _headerData.TaxClass.Id),                         // CommonMstId
                                            new XAttribute("ServiceTaxAccountId", 0),                          // MstId
                                            new XAttribute("BEDAccountId", 0),                                 // MstId
                                            new XAttribute("EdCessAccountId", 0),                              // MstId
                                            new XAttribute("SHEdCessAccountId", 0),                            // MstId
                                            new XAttribute("Broker", _headerData.Broker),
                                            new XAttribute("Waybill", _headerData.Waybill),
                                            new XAttribute("Vehicle", _headerData.Vehicle),
                                            new XAttribute("Driver", _headerData.Driver),
                                            new XAttribute("CurrencyId", _headerData.Currency.Id),                         // CommonMstId
                                            new XAttribute("ExchangeRateTypeId", 0),                           // CommonMstId
                                            new XAttribute("ExchangeRate", 1),
                                            new XAttribute("BinId", _headerData.StorageBin.Id),                             // CommonMstId
                                            new XAttribute("BRSStatus", string.Empty),
                                            new XAttribute("BRSClearDate", LoginUserSession._defaultDate)
                                        );

            // Only one HeaderData is added, matching the single header that HeaderFillingValues
            // walks when it reloads.
            xHeader.Add(xHeaderData);

            return xHeader;
        }

        /// <summary>
        /// Same record as GetHeaderDataXElement. The only difference is BinId, which is taken from
        /// TransitBin instead of StorageBin.
        /// </summary>
        public XElement GetHeaderDataXElementIPV()
        {
            // The method builds the same Header wrapper as the grid header, with one HeaderData
            // child.
            XElement xHeader = new XElement("Header");

            // In this variant RouteId and BinId both hold TransitBin.Id, so the saved header
            // carries no storage bin at all.
            XElement xHeaderData = new XElement("HeaderData",
                                            new XAttribute("MenuItemId", _menuItemId),
                                            new XAttribute("TransId", _transId),
                                            new XAttribute("Date", _headerData.DateAsyyyyMMdd),
                                            new XAttribute("DueDate", _headerData.DueDateAsyyyyMMdd),
                                            new XAttribute("BranchId", _headerData.Branch.BaseData.Id),       // CommonMstId
                                            new XAttribute("LocationId", _headerData.Location.Id),      // CommonMstId
                                            new XAttribute("WarehouseId", 0),
                                            new XAttribute("AccountId", _headerData.Party.BaseData.Id),   // MstId
                                            new XAttribute("ContraAccountId", _headerData.ContraAccount.BaseData.Id),
                                            new XAttribute("VATAccountId", 0),                                 // MstId
                                            new XAttribute("RoundoffAccountId", _headerData.RoundoffAccount.BaseData.Id),
                                            new XAttribute("TaxTypeId", 0),                                 // CommonMstId
                                            new XAttribute("PriceListId", _headerData.PriceList.Id),
                                            new XAttribute("AgentId", _headerData.Agent.Id),
                                            new XAttribute("TransporterId", _headerData.Transporter.Id),
                                            new XAttribute("VoucherTypeId", _headerData.VoucherType.Id),
                                            new XAttribute("ExecutiveId", _headerData.Executive.Id),
                                            new XAttribute("DepartmentId", 0),                                 // CommonMstId
                                            new XAttribute("DivisionId", _headerData.Division.Id),
                                            new XAttribute("ProjectId", _headerData.Reason.Id),
                                            new XAttribute("ProfitCentreId", 0),                               // CommonMstId
                                            new XAttribute("CostCentreId", _headerData.CostCentre.Id),
                                            new XAttribute("AreaId", 0),                                       // CommonMstId
                                            new XAttribute("BeatId", 0),                                       // CommonMstId
                                            new XAttribute("RouteId", _headerData.TransitBin.Id),                          // CommonMstId
                                            new XAttribute("OrderVNoId", Convert.ToInt32(_headerData.Inclusive)),
                                            new XAttribute("MRVNoId", 0),
                                            new XAttribute("RefBillNo", _headerData.RefBillNo),
                                            new XAttribute("RefBillDate", _headerData.RefBillDateAsyyyyMMdd),
                                            new XAttribute("LRNo", _headerData.LRNo),
                                            new XAttribute("LRDate", _headerData.LRDateAsyyyyMMdd),
                                            new XAttribute("Remarks", _headerData.Remarks),
                                            new XAttribute("CSTAccountId", 0),                                 // MstId
                                            new XAttribute("TaxClassId", _headerData.TaxClass.Id),                         // CommonMstId
                                            new XAttribute("ServiceTaxAccountId", 0),                          // MstId
                                            new XAttribute("BEDAccountId", 0),                                 // MstId
                                            new XAttribute("EdCessAccountId", 0),                              // MstId
                                            new XAttribute("SHEdCessAccountId", 0),                            // MstId
                                            new XAttribute("Broker", _headerData.Broker),
                                            new XAttribute("Waybill", _headerData.Waybill),
                                            new XAttribute("Vehicle", _headerData.Vehicle),
                                            new XAttribute("Driver", _headerData.Driver),
                                            new XAttribute("CurrencyId", _headerData.Currency.Id),                         // CommonMstId
                                            new XAttribute("ExchangeRateTypeId", 0),                           // CommonMstId
                                            new XAttribute("ExchangeRate", 1),
                                            new XAttribute("BinId", _headerData.TransitBin.Id),                             // CommonMstId
                                            new XAttribute("BRSStatus", string.Empty),
                                            new XAttribute("BRSClearDate", LoginUserSession._defaultDate)
                                        );

            // One HeaderData, the same as the grid header, so both variants reload through the
            // same HeaderFillingValues path.
            xHeader.Add(xHeaderData);

            return xHeader;
        }

        /// <summary>
        /// Writes one ProductsData per real grid row and leaves out the trailing blank row. With 3
        /// rows in the grid (2 filled + 1 blank), it writes RNo 1 and 2. The row number is also
        /// written back to each row's RNo so later sections can refer to the same row.
        /// </summary>
        public XElement GetBodyDataXElement()
        {
            // If the grid holds only the blank row, the loop writes nothing and an empty Products
            // element is returned.
            XElement xProducts = new XElement("Products");

            // rno counts the rows written so far. The ledger, tax-account and chassis builders
            // number rows the same way, so their RNo and RefRNo values point at the same product
            // rows.
            int rno = 0;
            foreach (var data in _bodyDataSource)
            {
                // rno counts the rows already written. This test stops after Count - 1 rows, which
                // is exactly the blank last row.
                if (rno < _bodyDataSource.Count - 1)
                {
                    rno++;
                    data.RNo = rno;

                    // ProductId is the row's VehicleModel.Id. UnitId is 0, CF is 1 and QtyInBase
                    // repeats Qty. AreaId and BeatId carry VehicleType.Id and Make.BaseData.Id,
                    // which BodyFillingValues reads back. DueDate and Date1 to Date3 use today's
                    // date, not the header date.
                    XElement xProductsData = new XElement("ProductsData",
                                                    new XAttribute("MenuItemId", _menuItemId),
                                                    new XAttribute("TransId", _transId),
                                                    new XAttribute("RNo", rno),
                                                    new XAttribute("PendingId", data.PendingId),
                                                    new XAttribute("ProductId", data.VehicleModel.Id),                            // MstId
                                                    new XAttribute("ContraAccountId", _headerData.ContraAccount.BaseData.Id),
                                                    new XAttribute("UnitId", 0),                                   // CommonMstId
                                                    new XAttribute("Qty", data.Qty),
                                                    new XAttribute("QtyInBase", data.Qty),
                                                    new XAttribute("CF", 1),
                                                    new XAttribute("FreeUnitId", 0),                               // CommonMstId
                                                    new XAttribute("FreeCF", 0),
                                                    new XAttribute("FreeQty", 0),
                                                    new XAttribute("MRP", 0),
                                                    new XAttribute("MRPAmount", 0.0),
                                                    new XAttribute("Rate", data.Rate),
                                                    new XAttribute("Gross", data.Gross),
                                                    new XAttribute("DiscRate", data.DiscRate),
                                                    new XAttribute("Disc", data.Disc),
                                                    new XAttribute("AddlDiscRate", 0.0),
                                                    new XAttribute("AddlDisc", 0.0),
                                                    new XAttribute("GrossMinusDisc", data.GrossMinusDisc),
                                                    new XAttribute("AssVal", data.AssVal),
                                                    new XAttribute("ServiceTaxRate", 0),
                                                    new XAttribute("ServiceTax", 0),
                                                    new XAttribute("BEDRate", 0.0),
                                                    new XAttribute("BED", 0.0),
                                                    new XAttribute("EdCessRate", 0),
                                                    new XAttribute("EdCess", 0),
                                                    new XAttribute("SHEdCessRate", 0),
                                                    new XAttribute("SHEdCess", 0),
                                                    new XAttribute("CSTRate", data.CSTRate),
                                                    new XAttribute("CST", data.CST),
                                                    new XAttribute("VATRate", data.VATRate),
                                                    new XAttribute("VAT", data.VAT),
                                                    new XAttribute("Net", data.Net),
                                                    new XAttribute("LocationId", _headerData.Location.Id),      // CommonMstId
                                                    new XAttribute("WarehouseId", 0),                                  // CommonMstId
                                                    new XAttribute("AgentId", 0),                                  // CommonMstId
                                                    new XAttribute("TransporterId", 0),                                  // CommonMstId
                                                    new XAttribute("ExecutiveId", _headerData.Executive.Id),
                                                    new XAttribute("DepartmentId", 0),                                 // CommonMstId
                                                    new XAttribute("DivisionId", 0),                               // CommonMstId
                                                    new XAttribute("ProjectId", 0),                                // CommonMstId
                                                    new XAttribute("ProfitCentreId", 0),                               // CommonMstId
                                                    new XAttribute("CostCentreId", 0),                             // CommonMstId
                                                    new XAttribute("BinId", _headerData.TransitBin.Id),                             // CommonMstId 
                                                    new XAttribute("AreaId", data.VehicleType.Id),
                                                    new XAttribute("BeatId", data.Make.BaseData.Id),
                                                    new XAttribute("RouteId", 0),
                                                    new XAttribute("LineInfo", data.LineInfo),
                                                    new XAttribute("SizeId", data.Size.Id),                             // CommonMstId
                                                    new XAttribute("DueDate", System.DateTime.Now.ToString("yyyy-MM-dd")),
                                                    new XAttribute("ColorId", data.Color.Id),
                                                    new XAttribute("Narration1", data.Narration1),
                                                    new XAttribute("Narration2", data.Narration2),
                                                    new XAttribute("Narration3", data.Narration3),
                                                    new XAttribute("Narration4", string.Empty),
                                                    new XAttribute("Narration5", string.Empty),
                                                    new XAttribute("Date1", System.DateTime.Now.ToString("yyyy-MM-dd")),
                                                    new XAttribute("Date2", System.DateTime.Now.ToString("yyyy-MM-dd")),
                                                    new XAttribute("Date3", System.DateTime.Now.ToString("yyyy-MM-dd")),
                                                    new XAttribute("CustomsDutyRate", 0),                          // CustomsDuty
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

                    // Rows are added in grid order, so document order matches RNo 1, 2, 3 and so
                    // on.
                    xProducts.Add(xProductsData);
                }
            }

            // Returns the Products wrapper with one child for each non-blank row.
            return xProducts;
        }

        /// <summary>
        /// Same as GetBodyDataXElement, with two differences. Each row's PendingId is refreshed
        /// from the database using the header's RefBillNo and the row's vehicle model. BinId is the
        /// storage bin instead of the transit bin.
        /// </summary>
        public XElement GetBodyDataXElementMR()
        {
            // The method builds the material receipt Products wrapper from the grid, skipping the
            // trailing blank row as the invoice version does.
            XElement xProducts = new XElement("Products");

            int rno = 0;
            foreach (var data in _bodyDataSource)
            {
                // The same test-before-increment guard as GetBodyDataXElement. With a Count of 3,
                // only the first two rows pass.
                if (rno < _bodyDataSource.Count - 1)
                {
                    rno++;
                    // The RNo written back here is reused by the MR stock ledger and chassis
                    // builders, which number rows in the same way.
                    data.RNo = rno;
                    // PendingId is overwritten before the element is built, so the saved row
                    // always links to the pending record looked up now, never to a value loaded
                    // earlier.
                    data.PendingId = GetPendingIdBasedonVoucherNo(_headerData.RefBillNo, data);
                    // Apart from PendingId and BinId, the attributes match the invoice row. The
                    // pending lookup above is a database call, so a grid with N real rows makes N
                    // calls before the section is complete.
                    XElement xProductsData = new XElement("ProductsData",
                                                    new XAttribute("MenuItemId", _menuItemId),
                                                    new XAttribute("TransId", _transId),
                                                    new XAttribute("RNo", rno),
                                                    new XAttribute("PendingId", data.PendingId),
                                                    new XAttribute("ProductId", data.VehicleModel.Id),                            // MstId
                                                    new XAttribute("ContraAccountId", _headerData.ContraAccount.BaseData.Id),
                                                    new XAttribute("UnitId", 0),                                   // CommonMstId
                                                    new XAttribute("Qty", data.Qty),
                                                    new XAttribute("QtyInBase", data.Qty),
                                                    new XAttribute("CF", 1),
                                                    new XAttribute("FreeUnitId", 0),                               // CommonMstId
                                                    new XAttribute("FreeCF", 0),
                                                    new XAttribute("FreeQty", 0),
                                                    new XAttribute("MRP", 0),
                                                    new XAttribute("MRPAmount", 0.0),
                                                    new XAttribute("Rate", data.Rate),
                                                    new XAttribute("Gross", data.Gross),
                                                    new XAttribute("DiscRate", data.DiscRate),
                                                    new XAttribute("Disc", data.Disc),
                                                    new XAttribute("AddlDiscRate", 0.0),
                                                    new XAttribute("AddlDisc", 0.0),
                                                    new XAttribute("GrossMinusDisc", data.GrossMinusDisc),
                                                    new XAttribute("AssVal", data.AssVal),
                                                    new XAttribute("ServiceTaxRate", 0),
                                                    new XAttribute("ServiceTax", 0),
                                                    new XAttribute("BEDRate", 0.0),
                                                    new XAttribute("BED", 0.0),
                                                    new XAttribute("EdCessRate", 0),
                                                    new XAttribute("EdCess", 0),
                                                    new XAttribute("SHEdCessRate", 0),
                                                    new XAttribute("SHEdCess", 0),
                                                    new XAttribute("CSTRate", data.CSTRate),
                                                    new XAttribute("CST", data.CST),
                                                    new XAttribute("VATRate", data.VATRate),
                                                    new XAttribute("VAT", data.VAT),
                                                    new XAttribute("Net", data.Net),
                                                    new XAttribute("LocationId", _headerData.Location.Id),      // CommonMstId
                                                    new XAttribute("WarehouseId", 0),                                  // CommonMstId
                                                    new XAttribute("AgentId", 0),                                  // CommonMstId
                                                    new XAttribute("TransporterId", 0),                                  // CommonMstId
                                                    new XAttribute("ExecutiveId", _headerData.Executive.Id),
                                                    new XAttribute("DepartmentId", 0),                                 // CommonMstId
                                                    new XAttribute("DivisionId", 0),                               // CommonMstId
                                                    new XAttribute("ProjectId", 0),                                // CommonMstId
                                                    new XAttribute("ProfitCentreId", 0),                               // CommonMstId
                                                    new XAttribute("CostCentreId", 0),                             // CommonMstId
                                                    new XAttribute("BinId", _headerData.StorageBin.Id),                             // CommonMstId 
                                                    new XAttribute("AreaId", data.VehicleType.Id),
                                                    new XAttribute("BeatId", data.Make.BaseData.Id),
                                                    new XAttribute("RouteId", 0),
                                                    new XAttribute("LineInfo", data.LineInfo),
                                                    new XAttribute("SizeId", data.Size.Id),                             // CommonMstId
                                                    new XAttribute("DueDate", System.DateTime.Now.ToString("yyyy-MM-dd")),
                                                    new XAttribute("ColorId", data.Color.Id),
                                                    new XAttribute("Narration1", data.Narration1),
                                                    new XAttribute("Narration2", data.Narration2),
                                                    new XAttribute("Narration3", data.Narration3),
                                                    new XAttribute("Narration4", string.Empty),
                                                    new XAttribute("Narration5", string.Empty),
                                                    new XAttribute("Date1", System.DateTime.Now.ToString("yyyy-MM-dd")),
                                                    new XAttribute("Date2", System.DateTime.Now.ToString("yyyy-MM-dd")),
                                                    new XAttribute("Date3", System.DateTime.Now.ToString("yyyy-MM-dd")),
                                                    new XAttribute("CustomsDutyRate", 0),                          // CustomsDuty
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

                    // Rows are added in grid order, one for each non-blank row.
                    xProducts.Add(xProductsData);
                }
            }

            // Returns the MR Products wrapper. Each row's PendingId now holds the value that was
            // just looked up.
            return xProducts;
        }

        /// <summary>
        /// Asks the back end for the "row to be invoice generated" pending that matches a reference
        /// bill number and a vehicle model. An empty result gives 0. When several elements come
        /// back, the last one wins.
        /// </summary>
        private long GetPendingIdBasedonVoucherNo(string refBillNo, ImportAutoPurchaseBodyData data)
        {
            // Stays 0 when the call returns nothing, and callers store that 0 as the row's
            // PendingId.
            long pendingId = 0;
            // The request is a Pending/PendingData element with the bill number as VNO, the
            // RowToBeInvoiceGenerated pending type and the row's vehicle model id, so the lookup
            // is narrowed to one model on one bill.
            XElement XGetLatestDataFromDBforVNo = new XElement("Pending",
                                                    new XElement("PendingData",
                                                        new XAttribute("VNO", refBillNo),
                                                        new XAttribute("PendingTypeId", Convert.ToInt32(LandevelEnums.PendingType.RowToBeInvoiceGenerated)),
                                                        new XAttribute("VehicleModelId", data.VehicleModel.Id)));

            // The procedure name and the transaction type are passed as the names of their enum
            // members, turned into text with ToString.
            var GetLatestXmlResult = dch.GetResultFromDataBase(LandevelEnums.SPName.FetchPendingIdForGivenReferenceBillNo.ToString(),
                                                           XGetLatestDataFromDBforVNo,
                                                           LandevelEnums.TransType.V.ToString());

            // A null or empty reply is not parsed, and the method returns 0.
            if (!string.IsNullOrEmpty(GetLatestXmlResult))
            {
                // A reply that is not well-formed XML with a single root makes XElement.Parse
                // throw, and no pending id is returned.
                XElement xRes = XElement.Parse(GetLatestXmlResult);
                foreach (XElement element in xRes.Elements())
                {
                    // Every returned element must carry a PendingId attribute. When the ids 11 and
                    // then 14 come back, the loop ends holding 14.
                    pendingId = Convert.ToInt64(element.Attribute("PendingId").Value);
                }
            }

            return pendingId;
        }

        /// <summary>
        /// Writes set-off records only for grid rows that already point to a pending (PendingId
        /// &gt; 0) and have a positive Qty. Qty is the amount set off. RNo counts only the rows
        /// that were emitted, so the numbers have no gaps.
        /// </summary>
        public XElement GetPendingSetoffDataXElement()
        {
            // The method returns the PendingSetoff wrapper, which is empty when no grid row
            // qualifies.
            XElement xPendingSetoff = new XElement("PendingSetoff");

            int rno = 0;
            // The whole grid is scanned, blank row included. The blank row contributes only if it
            // somehow carries both a PendingId and a positive Qty.
            foreach (var data in _bodyDataSource)
            {
                // For rows of (PendingId 7, Qty 2), (0, 3) and (9, 1), the records are RNo 1 for
                // pending 7 with value 2 and RNo 2 for pending 9 with value 1. These RNo values
                // need not match the product RNo.
                if (data.PendingId > 0 && data.Qty > 0)
                {
                    rno++;
                    // The set-off value is the row's quantity, so a pending is reduced in units
                    // rather than in money.
                    XElement xPendingSetoffData = new XElement("PendingSetoffData",
                                                    new XAttribute("PendingId", data.PendingId),
                                                    new XAttribute("MenuItemId", _menuItemId),
                                                    new XAttribute("TransId", _transId),
                                                    new XAttribute("RNo", rno),
                                                    new XAttribute("PendingSetoffValue", data.Qty)
                                                );

                    xPendingSetoff.Add(xPendingSetoffData);
                }
            }

            // Returns all qualifying set-off records.
            return xPendingSetoff;
        }

        /// <summary>
        /// Stock valuation at the storage bin using Gross as the value. This variant is for opening
        /// stock.
        /// </summary>
        public XElement GetStockValuationDataXElementRowWiseForInputForOpeningStock()
        {
            // The method returns the StockValuation wrapper with one entry for each non-blank row.
            XElement xStockValuation = new XElement("StockValuation");

            int rno = 0;
            foreach (var data in _bodyDataSource)
            {
                // rno is incremented before the test, so checking rno < Count skips the blank last
                // row just as the other grid builders do.
                rno++;
                if (rno < _bodyDataSource.Count)
                {
                    // A new VoucherDataHelper builds each record. The date is the header's
                    // DateAsString form, and Gross fills both value positions, so opening stock is
                    // valued before discount.
                    XElement xStock = new VoucherDataHelper().GetStockValuationDataXElement(_menuItemId, _transId, rno,
                                                                                   _headerData.DateAsString,
                                                                                   _headerData.StorageBin.Id,
                                                                                   data.VehicleModel.Id,
                                                                                   data.Qty,
                                                                                   data.Gross,
                                                                                   data.Gross,
                                                                                   0, 0, 0,
                                                                                   _headerData.Currency.Id,
                                                                                   1, 0);

                    // Entries are added in grid order with RNo 1 upward, so they match the product
                    // rows.
                    xStockValuation.Add(xStock);
                }
            }

            // Returns the opening-stock valuation section.
            return xStockValuation;
        }

        /// <summary>
        /// Opening-stock ledger entry: an inward movement of Qty valued at Gross into the storage
        /// bin, with the row's size and colour.
        /// </summary>
        public XElement GetStockLedgerDataXElementRowWiseForInputForOpeningStock()
        {
            // The method returns the StockLedger wrapper for opening stock, with one inward entry
            // for each non-blank row.
            XElement xStockLedger = new XElement("StockLedger");

            int rno = 0;
            foreach (var data in _bodyDataSource)
            {
                rno++;
                // The same increment-then-test guard as the valuation builder, so the two sections
                // have the same rows and RNo values.
                if (rno < _bodyDataSource.Count)
                {
                    // Qty and Gross take the first quantity and value pair and the second pair is
                    // 0, which is the inward side. The row's size and colour ids are passed as
                    // well, along with the storage bin.
                    XElement xStockLedgerData = new VoucherDataHelper().GetStockLedgerDataXElement(_menuItemId, _transId, rno,
                                                                            _headerData.DateAsString,
                                                                            _headerData.Branch.BaseData.Id,
                                                                            _headerData.Location.Id,
                                                                            data.VehicleModel.Id,
                                                                            data.Qty,
                                                                            data.Gross,
                                                                            0, 0,
                                                                            data.Size.Id, data.Color.Id,
                                                                            _headerData.StorageBin.Id, 0,
                                                                            string.Empty, 0);

                    xStockLedger.Add(xStockLedgerData);
                }
            }

            // Returns the opening-stock ledger section.
            return xStockLedger;
        }

        /// <summary>
        /// Valuation for the regular purchase. The rows are placed in the transit bin and valued at
        /// AssVal, not at Gross.
        /// </summary>
        public XElement GetStockValuationDataXElementRowWiseForInput()
        {
            // The method returns the StockValuation wrapper for the regular purchase, with one
            // entry for each non-blank row.
            XElement xStockValuation = new XElement("StockValuation");

            int rno = 0;
            foreach (var data in _bodyDataSource)
            {
                rno++;
                if (rno < _bodyDataSource.Count)
                {
                    // AssVal fills both value positions, so a row with Gross 1000 and Disc 50
                    // (AssVal 950 when no other amount is added) is valued at 950 in the transit
                    // bin.
                    XElement xStock = new VoucherDataHelper().GetStockValuationDataXElement(_menuItemId, _transId, rno,
                                                                                   _headerData.DateAsString,
                                                                                   _headerData.TransitBin.Id,
                                                                                   data.VehicleModel.Id,
                                                                                   data.Qty, data.AssVal,
                                                                                   data.AssVal,
                                                                                   0, 0, 0,
                                                                                   _headerData.Currency.Id,
                                                                                   1, 0);

                    xStockValuation.Add(xStock);
                }
            }

            // Returns the valuation section for the purchase.
            return xStockValuation;
        }

        /// <summary>
        /// Inward stock ledger into the transit bin at AssVal. It matches
        /// GetStockValuationDataXElementRowWiseForInput row for row.
        /// </summary>
        public XElement GetStockLedgerDataXElementRowWiseForInput()
        {
            // The method returns the StockLedger wrapper for the regular purchase.
            XElement xStockLedger = new XElement("StockLedger");

            int rno = 0;
            foreach (var data in _bodyDataSource)
            {
                rno++;
                if (rno < _bodyDataSource.Count)
                {
                    // Inward entry: Qty and AssVal fill the first pair and the second pair is 0.
                    // It uses the transit bin, the row's size and colour, and final argument 0.
                    XElement xStockLedgerData = new VoucherDataHelper().GetStockLedgerDataXElement(_menuItemId, _transId, rno,
                                                                            _headerData.DateAsString,
                                                                            _headerData.Branch.BaseData.Id,
                                                                            _headerData.Location.Id,
                                                                            data.VehicleModel.Id,
                                                                            data.Qty,
                                                                            data.AssVal,
                                                                            0, 0,
                                                                            data.Size.Id, data.Color.Id,
                                                                            _headerData.TransitBin.Id, 0,
                                                                            string.Empty, 0);

                    xStockLedger.Add(xStockLedgerData);
                }
            }

            // Returns the inward ledger, which has the same rows as
            // GetStockValuationDataXElementRowWiseForInput.
            return xStockLedger;
        }

        /// <summary>
        /// Material receipt moves each row out of the transit bin and into the storage bin. Two
        /// entries are written per row under the same RNo. The first entry puts Qty and AssVal in
        /// the issue slots for the transit bin and passes 5 as the final argument. The second puts
        /// Qty and Gross in the receipt slots for the storage bin.
        /// </summary>
        public XElement GetStockLedgerDataXElementRowWiseForInputMR()
        {
            // The method returns the StockLedger wrapper with two entries for each non-blank row.
            XElement xStockLedger = new XElement("StockLedger");

            int rno = 0;
            foreach (var data in _bodyDataSource)
            {
                // Tests before incrementing, like the product builders, so with a Count of 3 two
                // rows produce four entries.
                if (rno < _bodyDataSource.Count - 1)
                {
                    rno++;
                    // In the transit-bin entry the first quantity and value pair is 0 and Qty and
                    // AssVal fill the second pair. Size and colour are passed as 0 here, unlike
                    // the inward entries.
                    XElement x = new VoucherDataHelper().GetStockLedgerDataXElement(_menuItemId, _transId, rno,
                                                                      _headerData.DateAsString,
                                                                      _headerData.Branch.BaseData.Id,
                                                                      _headerData.Location.Id,
                                                                      data.VehicleModel.Id,
                                                                      0, 0, data.Qty, data.AssVal,
                                                                      0, 0,
                                                                      _headerData.TransitBin.Id, 0,
                                                                      string.Empty, 5);

                    xStockLedger.Add(x);

                    // The storage-bin entry is valued at Gross, while the transit entry uses
                    // AssVal. For Gross 1000 and AssVal 950, the pair moves 950 out of transit and
                    // 1000 into storage.
                    XElement y = new VoucherDataHelper().GetStockLedgerDataXElement(_menuItemId, _transId, rno,
                                                                      _headerData.DateAsString,
                                                                      _headerData.Branch.BaseData.Id,
                                                                      _headerData.Location.Id,
                                                                      data.VehicleModel.Id,
                                                                      data.Qty, data.Gross,
                                                                      0, 0,
                                                                      0, 0,
                                                                      _headerData.StorageBin.Id, 0,
                                                                      string.Empty, 0);


                    xStockLedger.Add(y);
                }
            }


            // Returns the paired out-of-transit and into-storage entries.
            return xStockLedger;
        }

        /// <summary>
        /// One chassis record per chassis line under each real grid row. RefRNo ties a chassis to
        /// its product row, and RNo numbers the chassis within that row from 1. ReceivedQty is the
        /// product row's Qty, not 1 per chassis.
        /// </summary>
        public XElement GetVehicleChasssisDataXElement()
        {
            // The method returns the AutoChassisNoInfo wrapper with one record for every chassis
            // line of every non-blank row.
            XElement xAutoChassisNoInfo = new XElement("AutoChassisNoInfo");

            int rno = 0;
            foreach (var data in _bodyDataSource)
            {
                if (rno < _bodyDataSource.Count - 1)
                {
                    rno++;
                    // rNo restarts at 0 for each product row. A first row with two chassis and a
                    // second row with one chassis give (RefRNo 1, RNo 1), (1, 2) and (2, 1).
                    int rNo = 0;
                    // A row with no chassis lines writes nothing but still uses up its rno, so
                    // later rows keep RefRNo values that match their product RNo.
                    foreach (var child in data.ChassisDataSource)
                    {
                        rNo++;
                        // The manufacturing date is written in its yyyyMMdd form. AgainstTransId
                        // comes from the chassis line, so a chassis loaded against an earlier
                        // transaction keeps that link.
                        XElement xAutoChassisNoInfoData = new XElement("AutoChassisNoInfoData",
                                                     new XAttribute("MenuItemId", _menuItemId),
                                                     new XAttribute("TransId", _transId),
                                                     new XAttribute("RefRNo", rno),
                                                     new XAttribute("RNo", rNo),
                                                     new XAttribute("ModelId", data.VehicleModel.Id),
                                                     new XAttribute("ChassisNo", child.ChassisNo),
                                                     new XAttribute("EngNo", child.EngineNo),
                                                     new XAttribute("KeyNo", child.KeyNo),
                                                     new XAttribute("ManufacturingDate", child.ManufacturingDateAsyyyyMMdd),
                                                     new XAttribute("BatteryNo", child.BatteryNo),
                                                     new XAttribute("BatteryMake", child.BatteryMake),
                                                     new XAttribute("WheelType", child.WheelType),
                                                     new XAttribute("Disc", child.Disc),
                                                     new XAttribute("AutoStart", child.AutoStart),
                                                     new XAttribute("ReceivedQty", data.Qty),
                                                     new XAttribute("IssuedQty", 0),
                                                     new XAttribute("AgainstTransId", child.AgainstTransId),
                                                     new XAttribute("Narration", child.Narration),
                                                     new XAttribute("BinId", _headerData.TransitBin.Id)
                                                     );

                        xAutoChassisNoInfo.Add(xAutoChassisNoInfoData);
                    }
                }

            }

            // Returns the chassis records received into the transit bin.
            return xAutoChassisNoInfo;
        }

        /// <summary>
        /// Mirror of the chassis insert. Elements are named AutoChassisNoInfoTBData, and Qty is
        /// placed in IssuedQty against the transit bin, so the back end can take the chassis out of
        /// transit.
        /// </summary>
        public XElement GetVehicleChasssisDataXElementRemove()
        {
            // The method returns the AutoChassisNoInfo wrapper holding the transit-bin issue
            // records.
            XElement xAutoChassisNoInfo = new XElement("AutoChassisNoInfo");

            int rno = 0;
            foreach (var data in _bodyDataSource)
            {
                if (rno < _bodyDataSource.Count - 1)
                {
                    rno++;
                    // Uses the same RefRNo and RNo numbering as the insert builders, so each
                    // issued chassis lines up with its received counterpart.
                    int rNo = 0;
                    foreach (var child in data.ChassisDataSource)
                    {
                        rNo++;
                        // ReceivedQty is 0 and IssuedQty is the row's Qty, repeated for every
                        // chassis of the row, against the transit bin.
                        XElement xAutoChassisNoInfoData = new XElement("AutoChassisNoInfoTBData",
                                                     new XAttribute("MenuItemId", _menuItemId),
                                                     new XAttribute("TransId", _transId),
                                                     new XAttribute("RefRNo", rno),
                                                     new XAttribute("RNo", rNo),
                                                     new XAttribute("ModelId", data.VehicleModel.Id),
                                                     new XAttribute("ChassisNo", child.ChassisNo),
                                                     new XAttribute("EngNo", child.EngineNo),
                                                     new XAttribute("KeyNo", child.KeyNo),
                                                     new XAttribute("ManufacturingDate", child.ManufacturingDateAsyyyyMMdd),
                                                     new XAttribute("BatteryNo", child.BatteryNo),
                                                     new XAttribute("BatteryMake", child.BatteryMake),
                                                     new XAttribute("WheelType", child.WheelType),
                                                     new XAttribute("Disc", child.Disc),
                                                     new XAttribute("AutoStart", child.AutoStart),
                                                     new XAttribute("ReceivedQty", 0),
                                                     new XAttribute("IssuedQty", data.Qty),
                                                     new XAttribute("AgainstTransId", child.AgainstTransId),
                                                     new XAttribute("Narration", child.Narration),
                                                     new XAttribute("BinId", _headerData.TransitBin.Id)
                                                     );

                        xAutoChassisNoInfo.Add(xAutoChassisNoInfoData);
                    }
                }
            }

            // Returns the issue records. The root is still AutoChassisNoInfo, and only the child
            // element name differs from the insert.
            return xAutoChassisNoInfo;
        }

        /// <summary>
        /// Chassis received into the storage bin rather than the transit bin. Otherwise it is
        /// identical to GetVehicleChasssisDataXElement.
        /// </summary>
        public XElement GetVehicleChasssisDataXElementInsert()
        {
            // The method returns the AutoChassisNoInfo wrapper for chassis received into storage.
            XElement xAutoChassisNoInfo = new XElement("AutoChassisNoInfo");

            int rno = 0;
            foreach (var data in _bodyDataSource)
            {
                if (rno < _bodyDataSource.Count - 1)
                {
                    rno++;
                    // The chassis number restarts at 1 for each product row, as in the other
                    // chassis builders.
                    int rNo = 0;
                    foreach (var child in data.ChassisDataSource)
                    {
                        rNo++;

                        // Each field matches GetVehicleChasssisDataXElement except BinId, which is
                        // the storage bin.
                        XElement xAutoChassisNoInfoData = new XElement("AutoChassisNoInfoData",

                                                     new XAttribute("MenuItemId", _menuItemId),
                                                     new XAttribute("TransId", _transId),
                                                     new XAttribute("RefRNo", rno),
                                                     new XAttribute("RNo", rNo),
                                                     new XAttribute("ModelId", data.VehicleModel.Id),
                                                     new XAttribute("ChassisNo", child.ChassisNo),
                                                     new XAttribute("EngNo", child.EngineNo),
                                                     new XAttribute("KeyNo", child.KeyNo),
                                                     new XAttribute("ManufacturingDate", child.ManufacturingDateAsyyyyMMdd),
                                                     new XAttribute("BatteryNo", child.BatteryNo),
                                                     new XAttribute("BatteryMake", child.BatteryMake),
                                                     new XAttribute("WheelType", child.WheelType),
                                                     new XAttribute("Disc", child.Disc),
                                                     new XAttribute("AutoStart", child.AutoStart),
                                                     new XAttribute("ReceivedQty", data.Qty),
                                                     new XAttribute("IssuedQty", 0),
                                                     new XAttribute("AgainstTransId", child.AgainstTransId),
                                                     new XAttribute("Narration", child.Narration),
                                                     new XAttribute("BinId", _headerData.StorageBin.Id)
                                                     );

                        xAutoChassisNoInfo.Add(xAutoChassisNoInfoData);
                    }
                }
            }

            // Returns the chassis records received into the storage bin.
            return xAutoChassisNoInfo;
        }

        /// <summary>
        /// Ledger for the grid save. Each real row can post the assessable value against the
        /// contra account and one tax line. The bill's discount line and roundoff line are posted
        /// once, with the first row. Charges and deductions are posted once after the loop.
        /// </summary>
        public XElement GetLedgerDataXElementRowWise()
        {
            // The method returns the Ledger wrapper. AddLedgerDataXElement appends directly into
            // it, so none of the calls below returns an element.
            XElement xLedger = new XElement("Ledger");

            int rno = 0;
            foreach (var data in _bodyDataSource)
            {
                // Test-before-increment guard, so the trailing blank row posts nothing, and a grid
                // with only the blank row posts only the charges line after the loop.
                if (rno < _bodyDataSource.Count - 1)
                {
                    rno++;
                    // Rows with zero AssVal post no value line, which avoids zero-amount ledger
                    // entries.
                    if (data.AssVal != 0)
                    {
                        // Each call passes the party and an account, a value pair, a narration, a
                        // flag and a second value pair. The value line puts AssVal in the second
                        // position of both pairs. AssVal 1000 is written as 0 and 1000.
                        new VoucherDataHelper().AddLedgerDataXElement(xLedger, _menuItemId, _transId, rno,
                                                                   _headerData.DateAsyyyyMMdd,
                                                                   _headerData.Branch.BaseData.Id,
                                                                   _headerData.Party.BaseData.Id,
                                                                   _headerData.ContraAccount.BaseData.Id,
                                                               0, data.AssVal, data.LineInfo, 0,
                                                               0, data.AssVal);
                    }

                    // A row with neither VAT nor CST posts no tax line. A row with both posts only
                    // the VAT line.
                    if (data.VAT != 0 || data.CST != 0)
                    {
                        decimal posVATCST;
                        posVATCST = new decimal();
                        long accountId = 0;

                        // Only one tax line is posted per row. VAT takes priority, so when VAT and
                        // CST are both nonzero, CST is not posted. A row with no tax account of
                        // its own (id 0 or below) posts the tax to the header's contra account.
                        if (data.VAT != 0)
                        {
                            // VAT 180 with VATAccountId 0 posts 180 to the contra account, while
                            // VATAccountId 55 posts it to account 55.
                            if (data.VATAccountId > 0)
                            {
                                accountId = data.VATAccountId;
                                posVATCST = data.VAT;
                            }
                            else
                            {
                                accountId = _headerData.ContraAccount.BaseData.Id;
                                posVATCST = data.VAT;
                            }
                        }
                        else if (data.CST != 0)
                        {
                            // Reached only when VAT is 0. CST 40 with CSTAccountId 0 goes to the
                            // contra account.
                            if (data.CSTAccountId > 0)
                            {
                                accountId = data.CSTAccountId;
                                posVATCST = data.CST;
                            }
                            else
                            {
                                accountId = _headerData.ContraAccount.BaseData.Id;
                                posVATCST = data.CST;
                            }
                        }

                        // The tax amount goes in the same position as AssVal, so the value line
                        // and the tax line fall on the same side.
                        new VoucherDataHelper().AddLedgerDataXElement(xLedger, _menuItemId, _transId, rno,
                                                                   _headerData.DateAsyyyyMMdd,
                                                                   _headerData.Branch.BaseData.Id,
                                                                   _headerData.Party.BaseData.Id,
                                                                       accountId,
                                                                    0, posVATCST, data.LineInfo, 0,
                                                                   0, posVATCST);
                    }

                    // The bill discount Disc plus AddlDisc, for example 100 + 25 = 125, is posted
                    // once with the first row, in the first position of both pairs, opposite the
                    // value line, and with the header Remarks as narration.
                    if (rno == 1 && (_footerData.Disc + _footerData.AddlDisc) != 0)
                    {
                        new VoucherDataHelper().AddLedgerDataXElement(xLedger, _menuItemId, _transId, rno,
                                                                   _headerData.DateAsyyyyMMdd,
                                                                   _headerData.Branch.BaseData.Id,
                                                                   _headerData.Party.BaseData.Id,
                                                                   _headerData.ContraAccount.BaseData.Id,
                                                               (_footerData.Disc + _footerData.AddlDisc),
                                                                   0, _headerData.Remarks, 0,
                                                               (_footerData.Disc + _footerData.AddlDisc), 0);
                    }

                    // Tested only while the first row is being processed, so a grid with no real
                    // rows posts no roundoff even when the footer holds one.
                    if (rno == 1 && _footerData.Roundoff != 0)
                    {
                        decimal negRoundoff;
                        negRoundoff = new decimal();

                        decimal posRoundoff;
                        posRoundoff = new decimal();

                        // The signed roundoff is split into two non-negative amounts for the two
                        // sides. For example, -0.40 gives 0.40 on the first side and 0 on the
                        // second, while +0.40 gives the reverse.
                        if (_footerData.Roundoff < 0)
                        {
                            // Math.Abs turns a negative roundoff into the positive amount for the
                            // first side, and posRoundoff stays 0.
                            negRoundoff = Math.Abs(_footerData.Roundoff);
                        }
                        else
                        {
                            posRoundoff = _footerData.Roundoff;
                        }

                        // The settings decide the account again at posting time. This call leaves
                        // _headerData.RoundoffAccount changed, so later header builders write the
                        // account chosen here.
                        GeneralSettingsRoundoffSettingsData generalSettingsData =
                                                           LoginUserSession._getGeneralSettingsData;

                        if (generalSettingsData.DoNotPostToPurchaseAccount == 1)
                        {
                            _headerData.RoundoffAccount = generalSettingsData.PurchaseRoundoffAccount;
                        }
                        else
                        {
                            _headerData.RoundoffAccount = _headerData.ContraAccount;
                        }

                        // Roundoff is posted with row number 0, so it is not tied to a product
                        // row.
                        new VoucherDataHelper().AddLedgerDataXElement(xLedger, _menuItemId, _transId, 0,
                                                                   _headerData.DateAsyyyyMMdd,
                                                                   _headerData.Branch.BaseData.Id,
                                                                   _headerData.Party.BaseData.Id,
                                                                   _headerData.RoundoffAccount.BaseData.Id,
                                                               negRoundoff,
                                                               posRoundoff, string.Empty, 0, negRoundoff,
                                                               posRoundoff);
                    }
                }


            }

            // Passed with row 0 and a flag value of 1, unlike the per-row entries, which pass 0.
            // Deductions and charges go on opposite sides of one line.
            if (_footerData.Charges != 0 || _footerData.Deductions != 0)
            {
                // Runs after the loop, whatever the number of rows. Charges 50 and Deductions 20
                // give 20 in the first position and 50 in the second, with flag 1 and an empty
                // narration.
                new VoucherDataHelper().AddLedgerDataXElement(xLedger, _menuItemId, _transId, 0,
                                                                   _headerData.DateAsyyyyMMdd,
                                                                   _headerData.Branch.BaseData.Id,
                                                                  _headerData.Party.BaseData.Id,
                                                                   _headerData.ContraAccount.BaseData.Id,
                                                              _footerData.Deductions,
                                                                  _footerData.Charges, string.Empty, 1,
                                                              _footerData.Deductions,
                                                                  _footerData.Charges);
            }

            // Returns the ledger, which holds value, tax, discount, roundoff and charge lines in
            // the order they were posted.
            return xLedger;
        }

        /// <summary>
        /// One tax-account record per real grid row. The row's own VAT and CST accounts are used
        /// when they are set (&gt; 0). Otherwise the header's contra account is used, which matches
        /// the fallback the ledger uses.
        /// </summary>
        public XElement GetBodyTaxAccountsDataXElement()
        {
            // The method returns the BodyTaxAccounts wrapper with one record for each non-blank
            // row.
            XElement xBodyTaxAccounts = new XElement("BodyTaxAccounts");

            int rno = 0;
            foreach (var data in _bodyDataSource)
            {
                rno++;
                // Increment-then-test guard, so with a Count of 3 rows 1 and 2 are written and the
                // blank third row is skipped.
                if (rno < _bodyDataSource.Count)
                {
                    long VatAccountId = 0;
                    long CstAccountId = 0;
                    // Both tax accounts always end up with an id. A row with VATAccountId 0
                    // reports the contra account, the same account the ledger posts that row's VAT
                    // to.
                    if (data.VATAccountId > 0)
                        VatAccountId = data.VATAccountId;
                    else
                        VatAccountId = _headerData.ContraAccount.BaseData.Id;

                    if (data.CSTAccountId > 0)
                        CstAccountId = data.CSTAccountId;
                    else
                        CstAccountId = _headerData.ContraAccount.BaseData.Id;

                    // Service tax, BED and both cess accounts are written as 0. Only the VAT and
                    // CST accounts vary per row.
                    XElement xBodyTaxAccountsData = new XElement("BodyTaxAccountsData",
                                                    new XAttribute("MenuItemId", _menuItemId),
                                                    new XAttribute("TransId", _transId),
                                                    new XAttribute("RNo", rno),
                                                    new XAttribute("VATAccountId", VatAccountId),
                                                    new XAttribute("CSTAccountId", CstAccountId),
                                                    new XAttribute("STAccountId", 0),                                           // MstId
                                                    new XAttribute("BEDAccountId", 0),                                          // MstId
                                                    new XAttribute("EdCessAccountId", 0),                                       // MstId
                                                    new XAttribute("SHEdCessAccountId", 0)                                      // MstId
                                                );

                    xBodyTaxAccounts.Add(xBodyTaxAccountsData);
                }

            }

            // Returns one tax-account record for each non-blank row.
            return xBodyTaxAccounts;
        }

        #endregion

        #region Editing Methods

        /// <summary>
        /// Reloads a saved voucher. The header is applied only when requiredClear is true. The rows
        /// are always reloaded and the footer is summed from them. The summary is read last, so its
        /// charges, roundoff and discounts are applied after the computed sums.
        /// </summary>
        public void FillValuesOfTheTransactionForTheEditedVoucherNo(XElement editedDataXEle, bool requiredClear, bool editMode) //Editing + LiveEditing
        {
            // Sections are expected one level down: the root's children hold the Header, Products
            // and Summary elements, which are handled in document order.
            foreach (XElement XEle in editedDataXEle.Elements())
            {
                foreach (XElement child in XEle.Elements())
                {
                    if (child.Name.ToString() == "Header")
                    {
                        if (requiredClear)
                        {
                            // When requiredClear is false the saved header is ignored, and
                            // _transId, dates and masters stay as they are.
                            HeaderFillingValues(child, editMode);
                        }
                    }
                    else if (child.Name.ToString() == "Products")
                    {
                        // Every loaded row gets PendingType.None as its PendingTypeId.
                        // requiredClear decides whether the existing rows are replaced or kept.
                        BodyFillingValues(child, requiredClear, LandevelEnums.PendingType.None);
                        // The footer is summed right after the rows. If the Summary element came
                        // before Products, these sums would overwrite the saved Disc and AddlDisc,
                        // so the saved totals win only when Summary follows Products.
                        UpdateFooterData();
                    }
                    else if (child.Name.ToString() == "Summary")
                    {
                        // Charges, Deductions, roundoff and the discount fields are applied from
                        // the saved summary on top of the computed sums.
                        SummaryFillingValues(child);
                    }
                }
            }
        }

        //Editing + LiveEditing
        private void SummaryFillingValues(XElement XEle)
        {
            // Charges, Deductions and RoundoffTypeId must be present, or the conversion fails. The
            // remaining attributes are optional and leave the current footer value unchanged when
            // they are missing. The roundoff type is changed only if its id is found in
            // RoundoffTypeList.
            foreach (XElement dataXEle in XEle.Elements())
            {
                // Only SummaryData children are read. If several are present, each one overwrites
                // the footer, so the last one wins.
                if (dataXEle.Name.ToString() == "SummaryData")
                {
                    _footerData.Charges = Convert.ToDecimal(dataXEle.Attribute("Charges").Value);
                    _footerData.Deductions = Convert.ToDecimal(dataXEle.Attribute("Deductions").Value);

                    // The id is converted inside the where clause, so with an empty
                    // RoundoffTypeList the RoundoffTypeId attribute is never parsed.
                    var roundoffType = (from x in RoundoffTypeList
                                        where x.Id.Equals(Convert.ToInt64(dataXEle.Attribute("RoundoffTypeId").Value))
                                        select x).ToList();

                    // ToList never returns null, so the Count test decides. When several types
                    // share the id, the first one in list order is used.
                    if (roundoffType != null && roundoffType.Count > 0)
                    {
                        _footerData.RoundoffType = roundoffType[0];
                    }

                    if (dataXEle.Attribute("BillDiscRate") != null)
                    {
                        _footerData.BillDiscRate = Convert.ToDecimal(dataXEle.Attribute("BillDiscRate").Value);
                    }

                    if (dataXEle.Attribute("BillDisc") != null)
                    {
                        _footerData.BillDisc = Convert.ToDecimal(dataXEle.Attribute("BillDisc").Value);
                    }

                    if (dataXEle.Attribute("Adjusted") != null)
                    {
                        _footerData.Adjusted = Convert.ToDecimal(dataXEle.Attribute("Adjusted").Value);
                    }

                    if (dataXEle.Attribute("Roundoff") != null)
                    {
                        _footerData.Roundoff = Convert.ToDecimal(dataXEle.Attribute("Roundoff").Value);
                    }

                    // The saved Disc replaces the sum UpdateFooterData just computed. If the rows
                    // sum to 90 and the saved Disc is 100, the footer shows 100.
                    if (dataXEle.Attribute("Disc") != null)
                    {
                        _footerData.Disc = Convert.ToDecimal(dataXEle.Attribute("Disc").Value);
                    }

                    if (dataXEle.Attribute("AddlDisc") != null)
                    {
                        _footerData.AddlDisc = Convert.ToDecimal(dataXEle.Attribute("AddlDisc").Value);
                    }
                }
            }
        }

        //Editing + LiveEditing
        public void HeaderFillingValues(XElement headerXEle, bool editMode)
        {
            // editMode keeps the saved TransId and Date, so the voucher is updated. Otherwise
            // TransId becomes 0 and the date becomes today, so the loaded data is saved as a new
            // voucher.
            foreach (XElement XEle in headerXEle.Elements())
            {                
                // Each HeaderData child is applied in turn. If several are present, the last one
                // decides every field.
                if (editMode)
                {
                    // In edit mode TransId and Date are required attributes, and a missing one
                    // stops the method before any master is applied.
                    _transId = Convert.ToInt64(XEle.Attribute("TransId").Value);
                    _headerData.Date = Convert.ToDateTime(XEle.Attribute("Date").Value);
                }
                else
                {
                    _transId = 0;
                    // DateTime.Now includes the current time of day, not only today's date.
                    _headerData.Date = DateTime.Now;
                }

                // The branch is replaced only when one with a positive id is already selected. If
                // none is selected, the branch is left as it is and the saved BranchId is ignored.
                if (_headerData.Branch != null && (_headerData.Branch.BaseData.Id > 0))
                {
                    _headerData.Branch = null;
                    // The saved BranchId is resolved against BranchList, which holds only what the
                    // Top50 branch call returned.
                    _headerData.Branch = lh.GetPartyMstDataByGivenList(XEle.Attribute("BranchId").Value, BranchList);
                }

                // LocationId is required and is resolved against LocationList.
                _headerData.Location = lh.GetCommonMstDataByGivenList(XEle.Attribute("LocationId").Value, LocationList);
                // Both bins are first resolved from the saved BinId. For the purchase invoice
                // menu, the transit bin id is then replaced by RouteId, because the invoice header
                // stores the transit bin there.
                _headerData.TransitBin = lh.GetCommonMstDataByGivenList(XEle.Attribute("BinId").Value, StorageBinList);

                // Only the purchase invoice menu reads RouteId. For every other menu the transit
                // bin stays as resolved from BinId.
                if (_menuItemId.Equals(Convert.ToInt32(LandevelEnums.MenuItemId.ImportAutoPurchaseInvoice)))
                {
                    // When RouteId is missing, the transit bin keeps the object found for BinId,
                    // so its id is the storage bin's id.
                    if(XEle.Attribute("RouteId") != null)
                    {
                        // Only the Id of the object that was just looked up is changed. No new
                        // list entry is selected.
                        _headerData.TransitBin.Id = Convert.ToInt64(XEle.Attribute("RouteId").Value); 
                    }
                }

                // Resolved from the same BinId as the transit bin. For menus other than the
                // invoice, both bins start with the same id after a reload.
                _headerData.StorageBin = lh.GetCommonMstDataByGivenList(XEle.Attribute("BinId").Value, StorageBinList);
                _headerData.Party = lh.GetPartyMstDataByGivenList(XEle.Attribute("AccountId").Value, PartyList);
                // Price list, voucher type, agent, transporter, executive and tax class are
                // fetched by id with GetCommonMstData rather than looked up in the lists.
                _headerData.PriceList = lh.GetCommonMstData(XEle.Attribute("PriceListId").Value);
                // ContraAccountId is resolved against ContraAccountList, the
                // ROOTPARTSUNDRYCREDITOR accounts gathered when the view model was built.
                _headerData.ContraAccount = lh.GetPartyMstDataByGivenList(XEle.Attribute("ContraAccountId").Value, ContraAccountList);
                _headerData.VoucherType = lh.GetCommonMstData(XEle.Attribute("VoucherTypeId").Value);
                _headerData.Agent = lh.GetCommonMstData(XEle.Attribute("AgentId").Value);
                _headerData.Transporter = lh.GetCommonMstData(XEle.Attribute("TransporterId").Value);
                _headerData.Executive = lh.GetCommonMstData(XEle.Attribute("ExecutiveId").Value);
                // RefBillNo, RefBillDate and DueDate are required. A missing one stops the method
                // and leaves the header partly updated.
                _headerData.RefBillNo = XEle.Attribute("RefBillNo").Value;
                _headerData.RefBillDate = Convert.ToDateTime(XEle.Attribute("RefBillDate").Value);
                _headerData.DueDate = Convert.ToDateTime(XEle.Attribute("DueDate").Value);
                _headerData.TaxClass = lh.GetCommonMstData(XEle.Attribute("TaxClassId").Value);

                // The pending voucher date is optional. When it is present it is stored as a short
                // date string for display only.
                if (XEle.Attribute("PendingVNoDate") != null)
                    _headerData.InvDate = Convert.ToDateTime(XEle.Attribute("PendingVNoDate").Value).ToShortDateString();

                // RefBillDate and RefBillNo are required attributes. They fill both the editable
                // fields and the display-only Inv copies.
                _headerData.InvRefBillDate = Convert.ToDateTime(XEle.Attribute("RefBillDate").Value).ToShortDateString();
                _headerData.InvRefBillNo = XEle.Attribute("RefBillNo").Value;

                // Division, reason (saved as ProjectId) and cost centre are applied only when
                // present, so an older saved header without them keeps the current selections.
                if (XEle.Attribute("DivisionId") != null)
                {
                    _headerData.Division = lh.GetCommonMstData(XEle.Attribute("DivisionId").Value);
                }

                if (XEle.Attribute("ProjectId") != null)
                {
                    _headerData.Reason = lh.GetCommonMstData(XEle.Attribute("ProjectId").Value);
                }

                if (XEle.Attribute("CostCentreId") != null)
                {
                    _headerData.CostCentre = lh.GetCommonMstData(XEle.Attribute("CostCentreId").Value);
                }

                if (XEle.Attribute("Broker") != null)
                {
                    _headerData.Broker = XEle.Attribute("Broker").Value;
                }

                if (XEle.Attribute("OrderVNoId") != null)
                {
                    // OrderVNoId holds the Inclusive flag as 0 or 1. Any nonzero value reads back
                    // as true.
                    _headerData.Inclusive = Convert.ToBoolean(Convert.ToInt32(XEle.Attribute("OrderVNoId").Value));
                }

                if (XEle.Attribute("Waybill") != null)
                {
                    _headerData.Waybill = XEle.Attribute("Waybill").Value;
                }

                if (XEle.Attribute("LRNo") != null)
                {
                    _headerData.LRNo = XEle.Attribute("LRNo").Value;
                }

                if (XEle.Attribute("Vehicle") != null)
                {
                    _headerData.Vehicle = XEle.Attribute("Vehicle").Value;
                }

                if (XEle.Attribute("Driver") != null)
                {
                    _headerData.Driver = XEle.Attribute("Driver").Value;
                }

                // BillDiscRate lives in the header element but is written into the footer, so a
                // later Summary element can override it.
                if (XEle.Attribute("BillDiscRate") != null)
                {
                    _footerData.BillDiscRate = Convert.ToDecimal(XEle.Attribute("BillDiscRate").Value);
                }

                // Remarks is required and is read last, so when it is missing every earlier field
                // has already been applied before the attribute lookup fails.
                _headerData.Remarks = XEle.Attribute("Remarks").Value;
            }
        }

        //Editing + LiveEditing
        public void BodyFillingValues(XElement productsXEle, bool clearingRequired, LandevelEnums.PendingType pendingType)
        {
            // If clearing is required, all rows are replaced. Otherwise only the trailing blank
            // row is removed, and the loaded rows are appended after the existing ones. In both
            // cases a new blank row is appended at the end.
            if (clearingRequired)
            {
                _bodyDataSource.Clear();
            }
            else
            {
                // With 2 filled rows plus the blank one and 2 rows loaded, the grid ends as the 2
                // old rows, the 2 loaded rows and a new blank row, 5 in total.
                _bodyDataSource.RemoveAt(_bodyDataSource.Count - 1);
            }

            // Only ProductsData children become rows. Any other element name under Products is
            // ignored.
            foreach (XElement XEle in productsXEle.Elements())
            {
                if (XEle.Name.ToString() == "ProductsData")
                {
                    // Each loaded row is a new object that receives this view model, the same as
                    // rows added by the grid.
                    ImportAutoPurchaseBodyData newShortRowData = new ImportAutoPurchaseBodyData(this);

                    // Without a ProductId the row keeps the vehicle model given by its
                    // constructor. Otherwise the model is fetched with
                    // GetMasterDataFromDataBaseUsingMstId.
                    if (XEle.Attribute("ProductId") != null)
                        newShortRowData.VehicleModel = lh.GetMasterDataFromDataBaseUsingMstId(XEle.Attribute("ProductId").Value);

                    // ColorId is required for every loaded row.
                    newShortRowData.Color = lh.GetCommonMstData(XEle.Attribute("ColorId").Value);

                    // The pending voucher date, bill number and bill date are stored as text on
                    // the row for display and are optional.
                    if (XEle.Attribute("PendingVNoDate") != null)
                    {
                        newShortRowData.PendingDate = XEle.Attribute("PendingVNoDate").Value;
                    }

                    if (XEle.Attribute("RefBillNo") != null)
                    {
                        newShortRowData.PendingRefBillNo = XEle.Attribute("RefBillNo").Value;
                    }

                    if (XEle.Attribute("RefBillDate") != null)
                    {
                        newShortRowData.PendingRefBillDate = XEle.Attribute("RefBillDate").Value;
                    }

                    if (XEle.Attribute("SizeId") != null)
                    {
                        newShortRowData.Size = lh.GetCommonMstData(XEle.Attribute("SizeId").Value);
                    }

                    // LineInfo is required. It later becomes the ledger narration for the row's
                    // value and tax lines.
                    newShortRowData.LineInfo = XEle.Attribute("LineInfo").Value;
                    newShortRowData.PendingTypeId = Convert.ToInt32(pendingType);

                    // AreaId carries VehicleType.Id in every products builder, so it is resolved
                    // back against VehicleTypeList.
                    if (XEle.Attribute("AreaId") != null)
                    {
                        newShortRowData.VehicleType = lh.GetCommonMstDataByGivenList(XEle.Attribute("AreaId").Value, VehicleTypeList);
                    }

                    // BeatId carries Make.BaseData.Id, so it is resolved back against MakeList.
                    if (XEle.Attribute("BeatId") != null)
                    {
                        newShortRowData.Make = lh.GetPartyMstDataByGivenList(XEle.Attribute("BeatId").Value, MakeList);
                    }

                    if (XEle.Attribute("BeatId") != null)
                    {
                        newShortRowData.Make = lh.GetPartyMstDataByGivenList(XEle.Attribute("BeatId").Value, MakeList);
                    }

                    if (XEle.Attribute("Narration1") != null)
                    {
                        newShortRowData.Narration1 = XEle.Attribute("Narration1").Value;
                    }

                    if (XEle.Attribute("Narration2") != null)
                    {
                        newShortRowData.Narration2 = XEle.Attribute("Narration2").Value;
                    }

                    if (XEle.Attribute("Narration3") != null)
                    {
                        newShortRowData.Narration3 = XEle.Attribute("Narration3").Value;
                    }

                    if (XEle.Attribute("PendingVNo") != null)
                    {
                        newShortRowData.PendingVNo = XEle.Attribute("PendingVNo").Value;
                    }

                    // PendingQty and PendingBalanceQty are optional. PendingBalanceQty decides
                    // below which quantity the row takes.
                    if (XEle.Attribute("PendingQty") != null)
                    {
                        newShortRowData.PendingQty = Convert.ToDecimal(XEle.Attribute("PendingQty").Value);
                    }

                    if (XEle.Attribute("PendingBalanceQty") != null)
                    {
                        newShortRowData.PendingBalanceQty = Convert.ToDecimal(XEle.Attribute("PendingBalanceQty").Value);
                    }

                    // Keeping the saved PendingId lets GetPendingSetoffDataXElement set the row
                    // off against the same pending when the voucher is saved again.
                    if (XEle.Attribute("PendingId") != null)
                    {
                        newShortRowData.PendingId = Convert.ToInt64(XEle.Attribute("PendingId").Value);
                    }

                    // When the source carries a positive PendingBalanceQty, that remaining
                    // quantity becomes the row's Qty and QtyInBase instead of the saved Qty. This
                    // way only the unsettled part is pulled in.
                    if (newShortRowData.PendingBalanceQty > 0)
                    {
                        // A saved Qty of 5 with a PendingBalanceQty of 2 loads the row with Qty 2
                        // and QtyInBase 2. A PendingBalanceQty of 0 or less keeps the saved
                        // quantities.
                        newShortRowData.Qty = newShortRowData.PendingBalanceQty;
                        newShortRowData.QtyInBase = newShortRowData.PendingBalanceQty;
                    }
                    else
                    {
                        // Without a positive balance, Qty and QtyInBase are both required
                        // attributes.
                        newShortRowData.Qty = Convert.ToDecimal(XEle.Attribute("Qty").Value);
                        newShortRowData.QtyInBase = Convert.ToDecimal(XEle.Attribute("QtyInBase").Value);
                    }

                    // Rate and DiscRate are required. Gross, GrossMinusDisc, AssVal and Net are
                    // not read from the XML here.
                    newShortRowData.Rate = Convert.ToDecimal(XEle.Attribute("Rate").Value);
                    newShortRowData.DiscRate = Convert.ToDecimal(XEle.Attribute("DiscRate").Value);

                    // Disc, VAT and CST are optional and keep the row's constructor values when
                    // missing.
                    if (XEle.Attribute("Disc") != null)
                    {
                        newShortRowData.Disc = Convert.ToDecimal(XEle.Attribute("Disc").Value);
                    }

                    if (XEle.Attribute("VAT") != null)
                    {
                        newShortRowData.VAT = Convert.ToDecimal(XEle.Attribute("VAT").Value);
                    }

                    if (XEle.Attribute("CST") != null)
                    {
                        newShortRowData.CST = Convert.ToDecimal(XEle.Attribute("CST").Value);
                    }

                    // The import save writes each row's RoundOffAmount into the CustomsDutyRate
                    // slot, so it is read back from there.
                    if (XEle.Attribute("CustomsDutyRate") != null)
                    {
                        newShortRowData.RoundOffAmount = Convert.ToDecimal(XEle.Attribute("CustomsDutyRate").Value);
                    }

                    // The row's executive is applied only when ExecutiveId is present.
                    if (XEle.Attribute("ExecutiveId") != null)
                    {
                        newShortRowData.Executive = lh.GetCommonMstData(XEle.Attribute("ExecutiveId").Value);
                    }

                    // Child elements of a product row are its chassis lines. Each child must carry
                    // ChassisNo, EngNo, KeyNo, WheelType, BatteryNo, ManufacturingDate, AutoStart,
                    // Disc and Narration.
                    if (XEle.HasElements)
                    {
                        // Every child element becomes a chassis line, whatever its name.
                        foreach (XElement stockDataXEle in XEle.Elements())
                        {
                            ImportChassisData data = new ImportChassisData();

                            data.ChassisNo = stockDataXEle.Attribute("ChassisNo").Value;
                            data.EngineNo = stockDataXEle.Attribute("EngNo").Value;
                            data.KeyNo = stockDataXEle.Attribute("KeyNo").Value;
                            data.WheelType = stockDataXEle.Attribute("WheelType").Value;
                            data.BatteryNo = stockDataXEle.Attribute("BatteryNo").Value;
                            // ManufacturingDate is parsed with Convert.ToDateTime, and AutoStart
                            // and Disc are parsed as whole numbers, so a decimal text such as 1.5
                            // would not convert.
                            data.ManufacturingDate = Convert.ToDateTime(stockDataXEle.Attribute("ManufacturingDate").Value);
                            data.AutoStart = Convert.ToInt32(stockDataXEle.Attribute("AutoStart").Value);
                            data.Disc = Convert.ToInt32(stockDataXEle.Attribute("Disc").Value);
                            data.Narration = stockDataXEle.Attribute("Narration").Value;

                            // AgainstTransId is read only when VoucherNo, Date and AgainstTransId
                            // are all present. Otherwise it keeps the value given by the
                            // ImportChassisData constructor.
                            if (stockDataXEle.Attribute("VoucherNo") != null)
                                if (stockDataXEle.Attribute("Date") != null)
                                    if (stockDataXEle.Attribute("AgainstTransId") != null)
                                        data.AgainstTransId = Convert.ToInt64(stockDataXEle.Attribute("AgainstTransId").Value);

                            // BatteryMake is optional and keeps the chassis constructor value when
                            // missing.
                            if (stockDataXEle.Attribute("BatteryMake") != null)
                                data.BatteryMake = stockDataXEle.Attribute("BatteryMake").Value;

                            newShortRowData.ChassisDataSource.Add(data);
                        }
                    }

                    // The row is appended after any rows kept from before, in the order the XML
                    // lists them.
                    _bodyDataSource.Add(newShortRowData);
                }
            }

            // A new blank row always closes the grid, which restores the one-blank-row-at-the-end
            // rule.
            _bodyDataSource.Add(new ImportAutoPurchaseBodyData(this));
        }

        #endregion

        #region MR Save 

        /// <summary>
        /// Header for one imported material receipt. Before the record is built, this looks up the
        /// pending row for the row's RefBillNo and model and stores the returned transit bin in the
        /// header, so RouteId carries that bin. The looked-up pending id itself is not used here.
        /// ExchangeRate is written as 0 on the import path.
        /// </summary>
        public XElement GetHeaderDataXElementForImportSaveMR(ImportAutoPurchaseBodyData data)
        {
            XElement xHeader = new XElement("Header");
            long transitBinId = 0;
            // The lookup uses the row's RefBillNo and vehicle model, and the out value is the
            // transit bin of the pending that matched.
            long pendingId = GetPendingIdBasedonVoucherNo(data, out transitBinId);
            // This writes into the shared header. When the lookup finds nothing the id becomes 0,
            // and any later builder that reads TransitBin.Id, such as the MR stock ledger or
            // chassis remove, sees this value.
            _headerData.TransitBin.Id = transitBinId;

            // Date, DueDate and the other dates use the row's *AsString forms, not the yyyyMMdd
            // forms of the grid header. RouteId carries the looked-up transit bin and BinId the
            // storage bin.
            XElement xHeaderData = new XElement("HeaderData",
                                            new XAttribute("MenuItemId", _menuItemId),
                                            new XAttribute("TransId", _transId),
                                            new XAttribute("Date", data.DateAsString),
                                            new XAttribute("DueDate", data.DueDateAsString),
                                            new XAttribute("BranchId", _headerData.Branch.BaseData.Id),       // CommonMstId
                                            new XAttribute("LocationId", _headerData.Location.Id),      // CommonMstId
                                            new XAttribute("WarehouseId", 0),
                                            new XAttribute("AccountId", _headerData.Party.BaseData.Id),   // MstId
                                            new XAttribute("ContraAccountId", _headerData.ContraAccount.BaseData.Id),
                                            new XAttribute("VATAccountId", 0),
                                            new XAttribute("RoundoffAccountId", _headerData.RoundoffAccount.BaseData.Id),
                                            new XAttribute("TaxTypeId", data.FinancerAccount.BaseData.Id),
                                            new XAttribute("PriceListId", _headerData.PriceList.Id),
                                            new XAttribute("AgentId", data.Agent.Id),
                                            new XAttribute("TransporterId", data.Transporter.Id),
                                            new XAttribute("VoucherTypeId", data.VoucherType.Id),
                                            new XAttribute("ExecutiveId", data.Executive.Id),
                                            new XAttribute("DepartmentId", 0),
                                            new XAttribute("DivisionId", data.Division.Id),
                                            new XAttribute("ProjectId", data.Reason.Id),
                                            new XAttribute("ProfitCentreId", 0),
                                            new XAttribute("CostCentreId", data.CostCentre.Id),
                                            new XAttribute("AreaId", 0),
                                            new XAttribute("BeatId", 0),
                                            new XAttribute("RouteId", _headerData.TransitBin.Id),
                                            new XAttribute("OrderVNoId", Convert.ToInt32(_headerData.Inclusive)),
                                            new XAttribute("MRVNoId", 0),
                                            new XAttribute("RefBillNo", data.RefBillNo),
                                            new XAttribute("RefBillDate", data.RefBillDateAsString),
                                            new XAttribute("LRNo", data.LRNo),
                                            new XAttribute("LRDate", data.LRDateAsString),
                                            new XAttribute("Remarks", data.Remarks),
                                            new XAttribute("CSTAccountId", 0),                                 // MstId
                                            new XAttribute("TaxClassId", _headerData.TaxClass.Id),                         // CommonMstId
                                            new XAttribute("ServiceTaxAccountId", 0),                          // MstId
                                            new XAttribute("BEDAccountId", 0),                                 // MstId
                                            new XAttribute("EdCessAccountId", 0),                              // MstId
                                            new XAttribute("SHEdCessAccountId", 0),                            // MstId
                                            new XAttribute("Broker", data.Broker),
                                            new XAttribute("Waybill", data.Waybill),
                                            new XAttribute("Vehicle", data.Vehicle),
                                            new XAttribute("Driver", data.Driver),
                                            new XAttribute("CurrencyId", _headerData.Currency.Id),                         // CommonMstId
                                            new XAttribute("ExchangeRateTypeId", 0),                           // CommonMstId
                                            new XAttribute("ExchangeRate", 0),
                                            new XAttribute("BinId", _headerData.StorageBin.Id),                             // CommonMstId
                                            new XAttribute("BRSStatus", string.Empty),
                                            new XAttribute("BRSClearDate", LoginUserSession._defaultDate)
                                        );

            xHeader.Add(xHeaderData);

            // Returns one HeaderData built mostly from the given row, with branch, party, accounts
            // and bins taken from the header.
            return xHeader;
        }

        /// <summary>
        /// Header for one imported purchase invoice. Most fields come from the given row rather
        /// than from the header. BinId and RouteId both use the header's current TransitBin.
        /// TaxTypeId carries the row's financer account id.
        /// </summary>
        public XElement GetHeaderDataXElementForImportSave(ImportAutoPurchaseBodyData data)
        {
            // The method builds the Header wrapper for one imported invoice.
            XElement xHeader = new XElement("Header");

            // Nothing is looked up here. RouteId and BinId use whatever TransitBin.Id holds at
            // this moment, which an MR builder called earlier on this instance may already have
            // replaced.
            XElement xHeaderData = new XElement("HeaderData",
                                            new XAttribute("MenuItemId", _menuItemId),
                                            new XAttribute("TransId", _transId),
                                            new XAttribute("Date", data.DateAsString),
                                            new XAttribute("DueDate", data.DueDateAsString),
                                            new XAttribute("BranchId", _headerData.Branch.BaseData.Id),       // CommonMstId
                                            new XAttribute("LocationId", _headerData.Location.Id),      // CommonMstId
                                            new XAttribute("WarehouseId", 0),
                                            new XAttribute("AccountId", _headerData.Party.BaseData.Id),   // MstId
                                            new XAttribute("ContraAccountId", _headerData.ContraAccount.BaseData.Id),
                                            new XAttribute("VATAccountId", 0),
                                            new XAttribute("RoundoffAccountId", _headerData.RoundoffAccount.BaseData.Id),
                                            new XAttribute("TaxTypeId", data.FinancerAccount.BaseData.Id),
                                            new XAttribute("PriceListId", _headerData.PriceList.Id),
                                            new XAttribute("AgentId", data.Agent.Id),
                                            new XAttribute("TransporterId", data.Transporter.Id),
                                            new XAttribute("VoucherTypeId", data.VoucherType.Id),
                                            new XAttribute("ExecutiveId", data.Executive.Id),
                                            new XAttribute("DepartmentId", 0),
                                            new XAttribute("DivisionId", data.Division.Id),
                                            new XAttribute("ProjectId", data.Reason.Id),
                                            new XAttribute("ProfitCentreId", 0),
                                            new XAttribute("CostCentreId", data.CostCentre.Id),
                                            new XAttribute("AreaId", 0),
                                            new XAttribute("BeatId", 0),
                                            new XAttribute("RouteId", _headerData.TransitBin.Id),
                                            new XAttribute("OrderVNoId", Convert.ToInt32(_headerData.Inclusive)),
                                            new XAttribute("MRVNoId", 0),
                                            new XAttribute("RefBillNo", data.RefBillNo),
                                            new XAttribute("RefBillDate", data.RefBillDateAsString),
                                            new XAttribute("LRNo", data.LRNo),
                                            new XAttribute("LRDate", data.LRDateAsString),
                                            new XAttribute("Remarks", data.Remarks),
                                            new XAttribute("CSTAccountId", 0),                                 // MstId
                                            new XAttribute("TaxClassId", _headerData.TaxClass.Id),                         // CommonMstId
                                            new XAttribute("ServiceTaxAccountId", 0),                          // MstId
                                            new XAttribute("BEDAccountId", 0),                                 // MstId
                                            new XAttribute("EdCessAccountId", 0),                              // MstId
                                            new XAttribute("SHEdCessAccountId", 0),                            // MstId
                                            new XAttribute("Broker", data.Broker),
                                            new XAttribute("Waybill", data.Waybill),
                                            new XAttribute("Vehicle", data.Vehicle),
                                            new XAttribute("Driver", data.Driver),
                                            new XAttribute("CurrencyId", _headerData.Currency.Id),                         // CommonMstId
                                            new XAttribute("ExchangeRateTypeId", 0),                           // CommonMstId
                                            new XAttribute("ExchangeRate", 0),
                                            new XAttribute("BinId", _headerData.TransitBin.Id),                             // CommonMstId
                                            new XAttribute("BRSStatus", string.Empty),
                                            new XAttribute("BRSClearDate", LoginUserSession._defaultDate)
                                        );

            xHeader.Add(xHeaderData);

            // Returns the invoice header for the given row.
            return xHeader;
        }

        /// <summary>
        /// Products for an imported purchase invoice, one element per row in filterList. There is
        /// no blank row to skip here. A null or empty list gives an empty Products element.
        /// </summary>
        public XElement GetProductsDataXElementRowWiseForImportSave(List<ImportAutoPurchaseBodyData> filterList)
        {
            XElement xProducts = new XElement("Products");

            int rno = 0;
            // A null or empty list skips the loop, so an empty Products element is returned
            // instead of an exception.
            if (filterList != null && filterList.Count > 0)
            {
                foreach (var data in filterList)
                {
                    rno++;
                    string chassisPrefix = string.Empty;
                    string chassisSuffix = string.Empty;
                    // Prefix and suffix go into Narration4 and Narration5 only when the row has
                    // exactly one chassis line. With zero or several lines, both are written as
                    // empty.
                    var listPrefix = data.ChassisDataSource.Select(x => x.ChassisPrefix).ToList();
                    // ToList never returns null, so Count is the number of chassis lines. One line
                    // copies its prefix, while two or more leave Narration4 empty.
                    if (listPrefix != null && listPrefix.Count == 1)
                    {
                        chassisPrefix = listPrefix[0];
                    }

                    var listSuffix = data.ChassisDataSource.Select(x => x.ChassisSuffix).ToList();
                    if (listSuffix != null && listSuffix.Count == 1)
                    {
                        chassisSuffix = listSuffix[0];
                    }

                    // The RNo written back matches the position in filterList, starting at 1, not
                    // the row's grid position.
                    data.RNo = rno;

                    // Unlike the grid row, UnitId, CF, MRP and the service tax and cess fields
                    // come from the row, and no QtyInBase attribute is written. CustomsDutyRate
                    // carries RoundOffAmount, and BinId is the transit bin.
                    XElement xProductsData = new XElement("ProductsData",
                                                    new XAttribute("MenuItemId", _menuItemId),
                                                    new XAttribute("TransId", _transId),
                                                    new XAttribute("RNo", rno),
                                                    new XAttribute("PendingId", data.PendingId),
                                                    new XAttribute("ProductId", data.VehicleModel.Id),                            // MstId
                                                    new XAttribute("ContraAccountId", _headerData.ContraAccount.BaseData.Id),
                                                    new XAttribute("UnitId", data.Unit.Id),                                   // CommonMstId
                                                    new XAttribute("Qty", data.Qty),
                                                    new XAttribute("CF", data.CF),
                                                    new XAttribute("FreeUnitId", 0),
                                                    new XAttribute("FreeCF", 0),
                                                    new XAttribute("FreeQty", 0),
                                                    new XAttribute("MRP", data.MRP),
                                                    new XAttribute("MRPAmount",0),
                                                    new XAttribute("Rate", data.Rate),
                                                    new XAttribute("Gross", data.Gross),
                                                    new XAttribute("DiscRate", data.DiscRate),
                                                    new XAttribute("Disc", data.Disc), 
                                                    new XAttribute("AddlDiscRate", 0),
                                                    new XAttribute("AddlDisc", 0),
                                                    new XAttribute("GrossMinusDisc", data.GrossMinusDisc),
                                                    new XAttribute("AssVal", data.AssVal),
                                                    new XAttribute("ServiceTaxRate", data.STRate),
                                                    new XAttribute("ServiceTax", data.ST),
                                                    new XAttribute("BEDRate", 0.0),
                                                    new XAttribute("BED", 0.0),
                                                    new XAttribute("EdCessRate", data.EdCessRate),
                                                    new XAttribute("EdCess", data.EdCess),
                                                    new XAttribute("SHEdCessRate", data.SHEdCessRate),
                                                    new XAttribute("SHEdCess", data.SHEdCess),
                                                    new XAttribute("CSTRate", data.CSTRate),
                                                    new XAttribute("CST", data.CST),
                                                    new XAttribute("VATRate", data.VATRate),
                                                    new XAttribute("VAT", data.VAT),
                                                    new XAttribute("Net", data.Net),
                                                    new XAttribute("LocationId", _headerData.Location.Id),      // CommonMstId
                                                    new XAttribute("WarehouseId", 0),                                  // CommonMstId
                                                    new XAttribute("AgentId", data.Agent.Id),                                  // CommonMstId
                                                    new XAttribute("TransporterId", data.Transporter.Id),                                  // CommonMstId
                                                    new XAttribute("ExecutiveId", data.Executive.Id),
                                                    new XAttribute("DepartmentId",0),                                 // CommonMstId
                                                    new XAttribute("DivisionId", 0),                               // CommonMstId
                                                    new XAttribute("ProjectId", 0),                                // CommonMstId
                                                    new XAttribute("ProfitCentreId", 0),                               // CommonMstId
                                                    new XAttribute("CostCentreId", 0),                             // CommonMstId
                                                    new XAttribute("BinId",_headerData.TransitBin.Id),                             // CommonMstId 
                                                    new XAttribute("AreaId", data.VehicleType.Id),
                                                    new XAttribute("BeatId", data.Make.BaseData.Id),
                                                    new XAttribute("RouteId", 0),
                                                    new XAttribute("LineInfo", data.LineInfo),
                                                    new XAttribute("SizeId", data.Size.Id),                             // CommonMstId
                                                    new XAttribute("ColorId", data.Color.Id),
                                                    new XAttribute("DueDate", System.DateTime.Now.ToString("yyyy-MM-dd")),
                                                    new XAttribute("Narration1", data.Narration1),
                                                    new XAttribute("Narration2", data.Narration2),
                                                    new XAttribute("Narration3", data.Narration3),
                                                    new XAttribute("Narration4", chassisPrefix),
                                                    new XAttribute("Narration5", chassisSuffix),
                                                    new XAttribute("Date1", System.DateTime.Now.ToString("yyyy-MM-dd")),
                                                    new XAttribute("Date2", System.DateTime.Now.ToString("yyyy-MM-dd")),
                                                    new XAttribute("Date3", System.DateTime.Now.ToString("yyyy-MM-dd")),
                                                    new XAttribute("CustomsDutyRate", data.RoundOffAmount),                          // CustomsDuty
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

                    xProducts.Add(xProductsData);
                }
            }

            // Returns one ProductsData for each row in filterList.
            return xProducts;
        }

        /// <summary>
        /// Products for an imported material receipt. For each row, the pending id and transit bin
        /// are looked up first. ContraAccountId is written as 0. The transit bin id goes in
        /// DepartmentId, and BinId is the storage bin.
        /// </summary>
        public XElement GetProductsDataXElementRowWiseForImportSaveMR(List<ImportAutoPurchaseBodyData> filterList)
        {
            // The method builds the Products wrapper for an imported material receipt.
            XElement xProducts = new XElement("Products");

            int rno = 0;
            // A null or empty list returns an empty Products element.
            if (filterList != null && filterList.Count > 0)
            {
                foreach (var data in filterList)
                {
                    rno++;
                    string chassisPrefix = string.Empty;
                    string chassisSuffix = string.Empty;
                    // Same prefix and suffix rule as the invoice builder: values are copied only
                    // when the row has exactly one chassis line.
                    var listPrefix = data.ChassisDataSource.Select(x => x.ChassisPrefix).ToList();
                    if (listPrefix != null && listPrefix.Count == 1)
                    {
                        chassisPrefix = listPrefix[0];
                    }

                    var listSuffix = data.ChassisDataSource.Select(x => x.ChassisSuffix).ToList();
                    if (listSuffix != null && listSuffix.Count == 1)
                    {
                        chassisSuffix = listSuffix[0];
                    }

                    data.RNo = rno;
                    long transitBinId = 0;
                    // One database lookup per row. The returned PendingId is stored on the row,
                    // where GetPendingSetoffDataXElementForImportSaveForMR later reads it.
                    data.PendingId = GetPendingIdBasedonVoucherNo(data,out transitBinId);
                    // This overwrites the shared header's transit bin for every row, so after the
                    // loop it holds the bin of the last row.
                    _headerData.TransitBin.Id = transitBinId;

                    // CustomsDutyRate is 0 here, so a row's RoundOffAmount is not carried into
                    // receipt rows. As in the invoice import, no QtyInBase attribute is written.
                    XElement xProductsData = new XElement("ProductsData",
                                                    new XAttribute("MenuItemId", _menuItemId),
                                                    new XAttribute("TransId", _transId),
                                                    new XAttribute("RNo", rno),
                                                    new XAttribute("PendingId", data.PendingId),
                                                    new XAttribute("ProductId", data.VehicleModel.Id),                            // MstId
                                                    new XAttribute("ContraAccountId", 0),
                                                    new XAttribute("UnitId", data.Unit.Id),                                   // CommonMstId
                                                    new XAttribute("Qty", data.Qty),
                                                    new XAttribute("CF", data.CF),
                                                    new XAttribute("FreeUnitId", 0),
                                                    new XAttribute("FreeCF", 0),
                                                    new XAttribute("FreeQty", 0),
                                                    new XAttribute("MRP", data.MRP),
                                                    new XAttribute("MRPAmount", 0),
                                                    new XAttribute("Rate", data.Rate),
                                                    new XAttribute("Gross", data.Gross),
                                                    new XAttribute("DiscRate", data.DiscRate),
                                                    new XAttribute("Disc", data.Disc),
                                                    new XAttribute("AddlDiscRate", 0),
                                                    new XAttribute("AddlDisc", 0),
                                                    new XAttribute("GrossMinusDisc", data.GrossMinusDisc),
                                                    new XAttribute("AssVal", data.AssVal),
                                                    new XAttribute("ServiceTaxRate", data.STRate),
                                                    new XAttribute("ServiceTax", data.ST),
                                                    new XAttribute("BEDRate", 0.0),
                                                    new XAttribute("BED", 0.0),
                                                    new XAttribute("EdCessRate", data.EdCessRate),
                                                    new XAttribute("EdCess", data.EdCess),
                                                    new XAttribute("SHEdCessRate", data.SHEdCessRate),
                                                    new XAttribute("SHEdCess", data.SHEdCess),
                                                    new XAttribute("CSTRate", data.CSTRate),
                                                    new XAttribute("CST", data.CST),
                                                    new XAttribute("VATRate", data.VATRate),
                                                    new XAttribute("VAT", data.VAT),
                                                    new XAttribute("Net", data.Net),
                                                    new XAttribute("LocationId", _headerData.Location.Id),      // CommonMstId
                                                    new XAttribute("WarehouseId", 0),                                  // CommonMstId
                                                    new XAttribute("AgentId", data.Agent.Id),                                  // CommonMstId
                                                    new XAttribute("TransporterId", data.Transporter.Id),                                  // CommonMstId
                                                    new XAttribute("ExecutiveId", data.Executive.Id),
                                                    new XAttribute("DepartmentId", _headerData.TransitBin.Id),                                 // CommonMstId
                                                    new XAttribute("DivisionId", 0),                               // CommonMstId
                                                    new XAttribute("ProjectId", 0),                                // CommonMstId
                                                    new XAttribute("ProfitCentreId", 0),                               // CommonMstId
                                                    new XAttribute("CostCentreId", 0),                             // CommonMstId
                                                    new XAttribute("BinId",_headerData.StorageBin.Id),                             // CommonMstId 
                                                    new XAttribute("AreaId", data.VehicleType.Id),
                                                    new XAttribute("BeatId", data.Make.BaseData.Id),
                                                    new XAttribute("RouteId", 0),
                                                    new XAttribute("LineInfo", data.LineInfo),
                                                    new XAttribute("SizeId", data.Size.Id),                             // CommonMstId
                                                    new XAttribute("ColorId", data.Color.Id),
                                                    new XAttribute("DueDate", System.DateTime.Now.ToString("yyyy-MM-dd")),
                                                    new XAttribute("Narration1", data.Narration1),
                                                    new XAttribute("Narration2", data.Narration2),
                                                    new XAttribute("Narration3", data.Narration3),
                                                    new XAttribute("Narration4", chassisPrefix),
                                                    new XAttribute("Narration5", chassisSuffix),
                                                    new XAttribute("Date1", System.DateTime.Now.ToString("yyyy-MM-dd")),
                                                    new XAttribute("Date2", System.DateTime.Now.ToString("yyyy-MM-dd")),
                                                    new XAttribute("Date3", System.DateTime.Now.ToString("yyyy-MM-dd")),
                                                    new XAttribute("CustomsDutyRate", 0),                          // CustomsDuty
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

                    xProducts.Add(xProductsData);
                }
            }

            // Returns one ProductsData for each receipt row. Each row's PendingId and the header's
            // TransitBin.Id now reflect the lookups.
            return xProducts;
        }

        /// <summary>
        /// Set-off for the imported invoice rows that already reference a pending and have a
        /// positive QtyInBase. QtyInBase is the amount set off.
        /// </summary>
        public XElement GetPendingSetoffDataXElementForImportSave(List<ImportAutoPurchaseBodyData> filterList)
        {
            // The method returns the PendingSetoff wrapper for imported invoice rows.
            XElement xPendingSetoff = new XElement("PendingSetoff");

            int rno = 0;
            // There is no null check here, unlike the products builders, so filterList must not be
            // null.
            foreach (var data in filterList)
            {
                // Rows of (PendingId 5, QtyInBase 2) and (0, 4) give a single record, RNo 1 for
                // pending 5 with value 2.
                if (data.PendingId > 0 && data.QtyInBase > 0)
                {
                    rno++;
                    XElement xPendingSetoffData = new XElement("PendingSetoffData",
                                                    new XAttribute("PendingId", data.PendingId),
                                                    new XAttribute("MenuItemId", _menuItemId),
                                                    new XAttribute("TransId", _transId),
                                                    new XAttribute("RNo", rno),
                                                    new XAttribute("PendingSetoffValue", data.QtyInBase)
                                                );

                    xPendingSetoff.Add(xPendingSetoffData);
                }
            }

            // Returns the set-off records for the qualifying rows.
            return xPendingSetoff;
        }

        /// <summary>
        /// Set-off for the material receipt. Rows qualify on a nonblank RefBillNo and a positive
        /// QtyInBase, not on PendingId, so a row whose lookup returned 0 still produces a record
        /// with PendingId 0.
        /// </summary>
        public XElement GetPendingSetoffDataXElementForImportSaveForMR(List<ImportAutoPurchaseBodyData> filterList)
        {
            // The method returns the PendingSetoff wrapper for the material receipt.
            XElement xPendingSetoff = new XElement("PendingSetoff");

            int rno = 0;
            // As with the invoice set-off, filterList must not be null.
            foreach (var data in filterList)
            {
                // The PendingId written is whatever the row holds at this moment. Running
                // GetProductsDataXElementRowWiseForImportSaveMR first fills it from the lookup.
                if (data.QtyInBase > 0 && !string.IsNullOrEmpty(data.RefBillNo))
                {
                    rno++;
                    XElement xPendingSetoffData = new XElement("PendingSetoffData",
                                                    new XAttribute("PendingId", data.PendingId),
                                                    new XAttribute("MenuItemId", _menuItemId),
                                                    new XAttribute("TransId", _transId),
                                                    new XAttribute("RNo", rno),
                                                    new XAttribute("PendingSetoffValue", data.QtyInBase)
                                                );

                    xPendingSetoff.Add(xPendingSetoffData);
                }
            }

            // Returns one record for each row with a bill number and a positive QtyInBase.
            return xPendingSetoff;
        }

        /// <summary>
        /// Same lookup as the private overload, but it also returns TransitBinId. The last element
        /// wins. An empty result gives 0 for both the pending id and the bin, and the out value is
        /// always assigned.
        /// </summary>
        public long GetPendingIdBasedonVoucherNo(ImportAutoPurchaseBodyData data,out long transitBinId)
        {
            // pendingId and binId both start at 0, so an empty reply returns 0 with a transit bin
            // of 0.
            long pendingId = 0;
            long binId = 0;
            // The request matches the private overload, except that the bill number comes from the
            // row's RefBillNo rather than the header's.
            XElement XGetLatestDataFromDBforVNo = new XElement("Pending",
                                                    new XElement("PendingData",
                                                        new XAttribute("VNO", data.RefBillNo),
                                                        new XAttribute("PendingTypeId", Convert.ToInt32(LandevelEnums.PendingType.RowToBeInvoiceGenerated)),
                                                        new XAttribute("VehicleModelId", data.VehicleModel.Id)));

            var GetLatestXmlResult = dch.GetResultFromDataBase(LandevelEnums.SPName.FetchPendingIdForGivenReferenceBillNo.ToString(),
                                                           XGetLatestDataFromDBforVNo,
                                                           LandevelEnums.TransType.V.ToString());

            // A null or empty reply skips parsing, and both results stay 0.
            if (!string.IsNullOrEmpty(GetLatestXmlResult))
            {
                XElement xRes = XElement.Parse(GetLatestXmlResult);
                foreach (XElement element in xRes.Elements())
                {
                    pendingId = Convert.ToInt64(element.Attribute("PendingId").Value);
                    // Each returned element must carry TransitBinId as well as PendingId. For
                    // replies (pending 11, bin 3) then (14, 6), the method returns 14 with bin 6.
                    binId = Convert.ToInt64(element.Attribute("TransitBinId").Value);
                }
            }

            // The out value is assigned once, after the loop, from the last element read, or 0
            // when nothing came back.
            transitBinId = binId;
            return pendingId;
        }

        /// <summary>
        /// One pending record per real grid row with the caller's pending type. The value is the
        /// row's Qty for that vehicle model, and the pending is targeted at the header's own
        /// branch.
        /// </summary>
        public XElement GetPendingDataXElementMR(LandevelEnums.PendingType pendingType)
        {
            // The method returns the Pending wrapper with one record for each non-blank grid row.
            XElement xPending = new XElement("Pending");

            int rno = 0;
            foreach (var data in _bodyDataSource)
            {
                // Test-before-increment guard, so the trailing blank row never gets a pending.
                if (rno < _bodyDataSource.Count - 1)
                {
                    rno++;
                    // The counter is shared. If _pendingId is 4 before the call and the grid has
                    // two real rows, the records get PendingIds 5 and 6.
                    _pendingId++;
                    // PendingItemId is the row's vehicle model and PendingValue is its Qty, so the
                    // pending tracks units per model. PendingToBranchId repeats the header branch.
                    XElement xPendingData = new XElement("PendingData",
                                                new XAttribute("PendingId", _pendingId),
                                                new XAttribute("MenuItemId", _menuItemId),
                                                new XAttribute("TransId", _transId),
                                                new XAttribute("RNo", rno),
                                                new XAttribute("PendingTypeId", Convert.ToInt32(pendingType)),                            // CommonMstId
                                                new XAttribute("PendingBranchId", _headerData.Branch.BaseData.Id),
                                                new XAttribute("PendingBaseId", _headerData.Party.BaseData.Id),
                                                new XAttribute("PendingItemId", data.VehicleModel.Id),                   // CommonMstId
                                                new XAttribute("PendingValue", data.Qty),
                                                new XAttribute("PendingToBranchId", _headerData.Branch.BaseData.Id)
                                            );

                    xPending.Add(xPendingData);
                }
            }

            // Returns one pending record for each non-blank row.
            return xPending;
        }

        /// <summary>
        /// Filtered-list version of the method above. All rows are included and PendingToBranchId
        /// is 0.
        /// </summary>
        public XElement GetPendingDataXElementMR(LandevelEnums.PendingType pendingType, List<ImportAutoPurchaseBodyData> filterList)
        {
            // The method returns the Pending wrapper with one record for each row in filterList.
            XElement xPending = new XElement("Pending");

            int rno = 0;
            // filterList must not be null, and every row is included because the list carries no
            // blank row.
            foreach (var data in filterList)
            {
                rno++; 
                // Continues the same counter as the other pending builders, so ids stay distinct
                // across the sections built for one save.
                _pendingId++;

                XElement xPendingData = new XElement("PendingData",
                                                new XAttribute("PendingId", _pendingId),
                                                new XAttribute("MenuItemId", _menuItemId),
                                                new XAttribute("TransId", _transId),
                                                new XAttribute("RNo", rno),
                                                new XAttribute("PendingTypeId", Convert.ToInt32(pendingType)),                            // CommonMstId
                                                new XAttribute("PendingBranchId", _headerData.Branch.BaseData.Id),
                                                new XAttribute("PendingBaseId", _headerData.Party.BaseData.Id),
                                                new XAttribute("PendingItemId", data.VehicleModel.Id),                   // CommonMstId
                                                new XAttribute("PendingValue", data.Qty),
                                                new XAttribute("PendingToBranchId", 0)
                                            );

                xPending.Add(xPendingData);
            }

            // Returns one pending record for each row in the list.
            return xPending;
        }


        /// <summary>
        /// One pending record per row, each with RNo 1 and the row's Net as the value. Nothing is
        /// written when the header party is a cash or bank account. The test reads the header's
        /// party type directly, not a PartyList lookup.
        /// </summary>
        public XElement GetPendingBalanceDataXElementForImportSave(List<ImportAutoPurchaseBodyData> filterList)
        {
            // The method returns the Pending wrapper for the bill-value pendings of imported rows.
            XElement xPending = new XElement("Pending");
            // For MulitiplePending Data
            foreach (ImportAutoPurchaseBodyData data in filterList)
            {
                // The test depends only on the header party, so for a cash or bank party every row
                // is skipped and the wrapper stays empty, whatever the length of the list.
                if (_headerData.Party.BaseData.TypeId.Equals(Convert.ToInt32(LandevelEnums.MstTypeId.SUNDRYCASH)) ||
                                            _headerData.Party.BaseData.TypeId.Equals(Convert.ToInt32(LandevelEnums.MstTypeId.SUNDRYBANK)))
                {
                    //No - Pending
                }
                else
                {
                    // Rows with Net 100, 200 and 300 and a counter at 0 get PendingIds 1, 2 and 3,
                    // all with RNo 1.
                    _pendingId++;
                    XElement xPendingData = new XElement("PendingData",
                                                new XAttribute("PendingId", _pendingId),
                                                new XAttribute("MenuItemId", _menuItemId),
                                                new XAttribute("TransId", _transId),
                                                new XAttribute("RNo", 1),
                                                new XAttribute("PendingTypeId", Convert.ToInt32(LandevelEnums.PendingType.PositivePendingAgainstThePurchase)),                            // CommonMstId
                                                new XAttribute("PendingBranchId", _headerData.Branch.BaseData.Id),
                                                new XAttribute("PendingBaseId", _headerData.Party.BaseData.Id),
                                                new XAttribute("PendingItemId", 0),                   // CommonMstId
                                                new XAttribute("PendingValue", data.Net),
                                                new XAttribute("PendingToBranchId", 0)
                                            );

                    xPending.Add(xPendingData);
                }
            }

            // Returns one positive purchase pending for each row, or none for a cash or bank
            // party.
            return xPending;
        }

        /// <summary>
        /// Ledger for the imported invoice rows. It works like GetLedgerDataXElementRowWise, but
        /// each row posts its own discount, roundoff, charges and deductions, dated with the row's
        /// date. Charges and deductions carry the row's LineInfo.
        /// </summary>
        public XElement GetLedgerDataXElementRowWiseForImportSave(List<ImportAutoPurchaseBodyData> filterList)
        {
            // The method returns the Ledger wrapper for imported invoice rows.
            // AddLedgerDataXElement appends into it directly.
            XElement xLedger = new XElement("Ledger");

            int rno = 0;
            // A null or empty list returns an empty ledger, with no charges line either.
            if (filterList != null && filterList.Count > 0)
            {
                foreach (var data in filterList)
                {
                    // rno counts every row in the list, so a row that posts nothing still uses up
                    // its number.
                    rno++;
                    if (data.AssVal != 0)
                    {
                        new VoucherDataHelper().AddLedgerDataXElement(xLedger, _menuItemId, _transId, rno,
                                                                   data.DateAsyyyyMMdd,
                                                                   _headerData.Branch.BaseData.Id,
                                                                   _headerData.Party.BaseData.Id,
                                                                   _headerData.ContraAccount.BaseData.Id,
                                                               0, data.AssVal, data.LineInfo, 0,
                                                               0, data.AssVal);
                    }

                    // Same rule as the grid ledger: at most one tax line per row, with VAT taking
                    // priority and the contra account used when the row has no account of its own.
                    if (data.VAT != 0 || data.CST != 0)
                    {
                        decimal posVATCST;
                        posVATCST = new decimal();
                        long accountId = 0;

                        if (data.VAT != 0)
                        {
                            if (data.VATAccountId > 0)
                            {
                                accountId = data.VATAccountId;
                                posVATCST = data.VAT;
                            }
                            else
                            {
                                accountId = _headerData.ContraAccount.BaseData.Id;
                                posVATCST = data.VAT;
                            }
                        }
                        else if (data.CST != 0)
                        {
                            if (data.CSTAccountId > 0)
                            {
                                accountId = data.CSTAccountId;
                                posVATCST = data.CST;
                            }
                            else
                            {
                                accountId = _headerData.ContraAccount.BaseData.Id;
                                posVATCST = data.CST;
                            }
                        }

                        // The tax line is posted on the same side as AssVal and is dated with the
                        // row's date.
                        new VoucherDataHelper().AddLedgerDataXElement(xLedger, _menuItemId, _transId, rno,
                                                                   data.DateAsyyyyMMdd,
                                                                   _headerData.Branch.BaseData.Id,
                                                                   _headerData.Party.BaseData.Id,
                                                                       accountId,
                                                                    0, posVATCST, data.LineInfo, 0,
                                                                   0, posVATCST);
                    }

                    // Only the row's Disc is posted, not AddlDisc, and its narration is the header
                    // Remarks. Disc 30 is written as 30 and 0.
                    if ((data.Disc) != 0)
                    {
                        new VoucherDataHelper().AddLedgerDataXElement(xLedger, _menuItemId, _transId, rno,
                                                                   data.DateAsyyyyMMdd,
                                                                   _headerData.Branch.BaseData.Id,
                                                                   _headerData.Party.BaseData.Id,
                                                                   _headerData.ContraAccount.BaseData.Id,
                                                               (data.Disc),
                                                                   0, _headerData.Remarks, 0,
                                                               (data.Disc), 0);
                    }

                    // The row's signed roundoff is split the same way as the footer roundoff. For
                    // example, -0.25 gives 0.25 on the first side and 0 on the second.
                    if (data.RoundOffAmount != 0)
                    {
                        decimal negRoundoff;
                        negRoundoff = new decimal();

                        decimal posRoundoff;
                        posRoundoff = new decimal();

                        if (data.RoundOffAmount < 0)
                        {
                            negRoundoff = Math.Abs(data.RoundOffAmount);
                        }
                        else
                        {
                            posRoundoff = data.RoundOffAmount;
                        }

                        // Chooses the roundoff account again for each row and leaves the last
                        // choice on _headerData.RoundoffAccount.
                        GeneralSettingsRoundoffSettingsData generalSettingsData =
                                                           LoginUserSession._getGeneralSettingsData;

                        if (generalSettingsData.DoNotPostToPurchaseAccount == 1)
                        {
                            _headerData.RoundoffAccount = generalSettingsData.PurchaseRoundoffAccount;
                        }
                        else
                        {
                            _headerData.RoundoffAccount = _headerData.ContraAccount;
                        }

                        new VoucherDataHelper().AddLedgerDataXElement(xLedger, _menuItemId, _transId, 0,
                                                                   data.DateAsyyyyMMdd,
                                                                   _headerData.Branch.BaseData.Id,
                                                                   _headerData.Party.BaseData.Id,
                                                                   _headerData.RoundoffAccount.BaseData.Id,
                                                               negRoundoff,
                                                               posRoundoff, string.Empty, 0, negRoundoff,
                                                               posRoundoff);
                    }

                    // Posted with row 0 and flag 1, like the grid charges line, but once per row.
                    // Charges 10 and Deductions 4 are written as 4 and 10 with the row's LineInfo
                    // as narration.
                    if (data.Charges != 0 || data.Deductions != 0)
                    {
                        new VoucherDataHelper().AddLedgerDataXElement(xLedger, _menuItemId, _transId, 0,
                                                                   data.DateAsyyyyMMdd,
                                                                   _headerData.Branch.BaseData.Id,
                                                                  _headerData.Party.BaseData.Id,
                                                                   _headerData.ContraAccount.BaseData.Id,
                                                              data.Deductions,
                                                                  data.Charges, data.LineInfo, 1,
                                                              data.Deductions,
                                                                  data.Charges);
                    }
                }
            }

            // Returns the ledger for every imported row, with each row's lines in the order they
            // were posted.
            return xLedger;
        }

        /// <summary>
        /// Opening-stock valuation for imported rows at the storage bin, valued at Gross and dated
        /// with the row's date.
        /// </summary>
        public XElement GetStockValuationDataXElementRowWiseForInputForImportSaveForOpeningStock(List<ImportAutoPurchaseBodyData> filterList)
        {
            // The method returns the StockValuation wrapper for opening stock on imported rows.
            XElement xStockValuation = new XElement("StockValuation");

            int rno = 0;
            if (filterList != null && filterList.Count > 0)
            {
                foreach (var data in filterList)
                {
                    rno++;
                    // Valued at Gross in both value positions, at the storage bin, and dated with
                    // the row's DateAsString rather than the header date.
                    XElement xStock = new VoucherDataHelper().GetStockValuationDataXElement(_menuItemId, _transId, rno,
                                                                                   data.DateAsString,
                                                                                   _headerData.StorageBin.Id,
                                                                                   data.VehicleModel.Id,
                                                                                   data.Qty,
                                                                                   data.Gross,
                                                                                   data.Gross,
                                                                                   0, 0, 0,
                                                                                   _headerData.Currency.Id,
                                                                                   1, 0);

                    xStockValuation.Add(xStock);
                }
            }

            // Returns one valuation for each row in the list.
            return xStockValuation;
        }

        /// <summary>
        /// Opening-stock inward ledger for imported rows into the storage bin at Gross.
        /// </summary>
        public XElement GetStockLedgerDataXElementRowWiseForInputForImportSaveForOpeningStock(List<ImportAutoPurchaseBodyData> filterList)
        {
            // The method returns the StockLedger wrapper for opening stock on imported rows.
            XElement xStockLedger = new XElement("StockLedger");

            int rno = 0;
            if (filterList != null && filterList.Count > 0)
            {
                foreach (var data in filterList)
                {
                    rno++;
                    // Inward entry: Qty and Gross fill the first pair, with the row's size and
                    // colour and the storage bin.
                    XElement xStockLedgerData = new VoucherDataHelper().GetStockLedgerDataXElement(_menuItemId, _transId, rno,
                                                                            data.DateAsString,
                                                                            _headerData.Branch.BaseData.Id,
                                                                            _headerData.Location.Id,
                                                                            data.VehicleModel.Id,
                                                                            data.Qty,
                                                                            data.Gross,
                                                                            0, 0,
                                                                            data.Size.Id, data.Color.Id,
                                                                            _headerData.StorageBin.Id, 0,
                                                                            string.Empty, 0);

                    xStockLedger.Add(xStockLedgerData);
                }
            }
            // Returns one inward entry for each row, numbered like the valuation.
            return xStockLedger;
        }

        /// <summary>
        /// Valuation for imported invoice rows in the transit bin at AssVal.
        /// </summary>
        public XElement GetStockValuationDataXElementRowWiseForInputForImportSave(List<ImportAutoPurchaseBodyData> filterList)
        {
            // The method returns the StockValuation wrapper for imported invoice rows.
            XElement xStockValuation = new XElement("StockValuation");

            int rno = 0;
            if (filterList != null && filterList.Count > 0)
            {
                foreach (var data in filterList)
                {
                    rno++;
                    // Uses the header's current TransitBin.Id, so every row is valued in the same
                    // bin, whichever bin a previous MR lookup left there.
                    XElement xStock = new VoucherDataHelper().GetStockValuationDataXElement(_menuItemId, _transId, rno,
                                                                                   data.DateAsString,
                                                                                   _headerData.TransitBin.Id,
                                                                                   data.VehicleModel.Id,
                                                                                   data.Qty, data.AssVal,
                                                                                   data.AssVal,
                                                                                   0, 0, 0,
                                                                                   _headerData.Currency.Id,
                                                                                   1, 0);

                    xStockValuation.Add(xStock);
                }
            }
            // Returns one AssVal-based valuation for each row.
            return xStockValuation;
        }

        /// <summary>
        /// Inward ledger for imported invoice rows into the transit bin at AssVal.
        /// </summary>
        public XElement GetStockLedgerDataXElementRowWiseForInputForImportSave(List<ImportAutoPurchaseBodyData> filterList)
        {
            // The method returns the StockLedger wrapper for imported invoice rows.
            XElement xStockLedger = new XElement("StockLedger");

            int rno = 0;
            if (filterList != null && filterList.Count > 0)
            {
                foreach (var data in filterList)
                {
                    rno++;
                    // Inward entry into the transit bin at AssVal, matching the valuation above
                    // row for row.
                    XElement xStockLedgerData = new VoucherDataHelper().GetStockLedgerDataXElement(_menuItemId, _transId, rno,
                                                                            data.DateAsString,
                                                                            _headerData.Branch.BaseData.Id,
                                                                            _headerData.Location.Id,
                                                                            data.VehicleModel.Id,
                                                                            data.Qty,
                                                                            data.AssVal,
                                                                            0, 0,
                                                                            data.Size.Id, data.Color.Id,
                                                                            _headerData.TransitBin.Id, 0,
                                                                            string.Empty, 0);

                    xStockLedger.Add(xStockLedgerData);
                }
            }

            // Returns one inward entry for each row.
            return xStockLedger;
        }

        /// <summary>
        /// For each imported receipt row, writes a pair of entries under the same RNo: out of the
        /// transit bin (final argument 5) and into the storage bin. This matches the grid MR
        /// version.
        /// </summary>
        public XElement GetStockLedgerDataXElementRowWiseForInputForImportSaveForMR(List<ImportAutoPurchaseBodyData> filterList)
        {
            // The method returns the StockLedger wrapper with two entries for each imported
            // receipt row.
            XElement xStockLedger = new XElement("StockLedger");

            int rno = 0;
            if (filterList != null && filterList.Count > 0)
            {
                foreach (var data in filterList)
                {
                    rno++;
                    // The transit bin read here is the header's current value. After
                    // GetProductsDataXElementRowWiseForImportSaveMR it holds the last row's bin,
                    // so every row's out entry uses that bin.
                    XElement x = new VoucherDataHelper().GetStockLedgerDataXElement(_menuItemId, _transId, rno,
                                                                      data.DateAsString,
                                                                      _headerData.Branch.BaseData.Id,
                                                                      _headerData.Location.Id,
                                                                      data.VehicleModel.Id,
                                                                      0, 0, data.Qty, data.AssVal,
                                                                      0, 0,
                                                                      _headerData.TransitBin.Id, 0,
                                                                      string.Empty, 5);

                    xStockLedger.Add(x);

                    // The storage-bin entry is valued at Gross, while the transit entry uses
                    // AssVal, as in the grid MR ledger.
                    XElement y = new VoucherDataHelper().GetStockLedgerDataXElement(_menuItemId, _transId, rno,
                                                                      data.DateAsString,
                                                                      _headerData.Branch.BaseData.Id,
                                                                      _headerData.Location.Id,
                                                                      data.VehicleModel.Id,
                                                                      data.Qty, data.Gross,
                                                                      0, 0,
                                                                      0, 0,
                                                                      _headerData.StorageBin.Id, 0,
                                                                      string.Empty, 0);


                    xStockLedger.Add(y);
                }
            }

            // Returns the paired entries, two for each row and both sharing that row's RNo.
            return xStockLedger;
        }


        /// <summary>
        /// Tax accounts for imported rows, using the same fallback to the contra account. Rows are
        /// emitted only while rno is below the grid's _bodyDataSource.Count, not below filterList's
        /// count.
        /// </summary>
        public XElement GetBodyTaxAccountsDataXElementForImportSave(List<ImportAutoPurchaseBodyData> filterList)
        {
            // The method returns the BodyTaxAccounts wrapper for imported rows.
            XElement xBodyTaxAccounts = new XElement("BodyTaxAccounts");

            int rno = 0; 
            if (filterList != null && filterList.Count > 0)
            {
                foreach (var data in filterList)
                {
                    rno++;
                    // Increment-then-test against the grid's count. With 5 rows in the list and a
                    // grid Count of 3, only rows 1 and 2 are written.
                    if (rno < _bodyDataSource.Count)
                    {
                        // Same fallback as the grid builder: a missing VAT or CST account id is
                        // replaced by the contra account id.
                        long VatAccountId = 0;
                        long CstAccountId = 0;
                        if (data.VATAccountId > 0)
                            VatAccountId = data.VATAccountId;
                        else
                            VatAccountId = _headerData.ContraAccount.BaseData.Id;

                        if (data.CSTAccountId > 0)
                            CstAccountId = data.CSTAccountId;
                        else
                            CstAccountId = _headerData.ContraAccount.BaseData.Id;

                        XElement xBodyTaxAccountsData = new XElement("BodyTaxAccountsData",
                                                        new XAttribute("MenuItemId", _menuItemId),
                                                        new XAttribute("TransId", _transId),
                                                        new XAttribute("RNo", rno),
                                                        new XAttribute("VATAccountId", VatAccountId),
                                                        new XAttribute("CSTAccountId", CstAccountId),
                                                        new XAttribute("STAccountId", 0),                                           // MstId
                                                        new XAttribute("BEDAccountId", 0),                                          // MstId
                                                        new XAttribute("EdCessAccountId", 0),                                       // MstId
                                                        new XAttribute("SHEdCessAccountId", 0)                                      // MstId
                                                    );

                        xBodyTaxAccounts.Add(xBodyTaxAccountsData);
                    }
                }
            }
            // Returns the tax-account records that passed the grid-count test.
            return xBodyTaxAccounts;
        }

        /// <summary>
        /// Summary computed straight from the filtered rows instead of the footer. BillValue = Net
        /// + Charges - Deductions, for example 1000 + 50 - 20 = 1030. Adjusted, Payment and Balance
        /// are written as 0. Only RoundoffTypeId is taken from the footer.
        /// </summary>
        public XElement GetSummaryDataXElementForPurchaseVoucherMultiple(List<ImportAutoPurchaseBodyData> filterList)
        {
            // The method returns the Summary wrapper with one SummaryData built from the list
            // totals.
            XElement xSummary = new XElement("Summary");

            // Each total is a separate Sum over the list, so an empty list gives zeros and a null
            // list throws. Roundoff is the sum of the rows' RoundOffAmount and is not included in
            // BillValue.
            XElement xSummaryData = new XElement("SummaryData",
                                            new XAttribute("MenuItemId", _menuItemId),
                                            new XAttribute("TransId", _transId),
                                            new XAttribute("Qty", filterList.Sum(x => x.Qty)),
                                            new XAttribute("QtyInBase", filterList.Sum(x => x.QtyInBase)),
                                            new XAttribute("Gross", filterList.Sum(x => x.Gross)),
                                            new XAttribute("Disc", filterList.Sum(x => x.Disc)),
                                            new XAttribute("AddlDisc", filterList.Sum(x => x.AddlDisc)),
                                            new XAttribute("GrossMinusDisc", (filterList.Sum(x => x.GrossMinusDisc))),
                                            new XAttribute("AssVal", filterList.Sum(x => x.AssVal)),
                                            new XAttribute("ServiceTax", filterList.Sum(x => x.ST)),
                                            new XAttribute("BED", 0),
                                            new XAttribute("EdCess", filterList.Sum(x => x.EdCess)),
                                            new XAttribute("SHEdCess", filterList.Sum(x => x.SHEdCess)),
                                            new XAttribute("CST", filterList.Sum(x => x.CST)),
                                            new XAttribute("VAT", filterList.Sum(x => x.VAT)),
                                            new XAttribute("AddlVAT", 0),
                                            new XAttribute("Net", filterList.Sum(x => x.Net)),
                                            new XAttribute("Charges", filterList.Sum(x => x.Charges)),
                                            new XAttribute("Deductions", filterList.Sum(x => x.Deductions)),
                                            new XAttribute("RoundoffTypeId", _footerData.RoundoffType.Id),
                                            new XAttribute("Roundoff", filterList.Sum(x => x.RoundOffAmount)),
                                            new XAttribute("BillValue", (filterList.Sum(x => x.Net) + filterList.Sum(x => x.Charges) - filterList.Sum(x => x.Deductions))),
                                            new XAttribute("Adjusted", 0),
                                            new XAttribute("Payment", 0),
                                            new XAttribute("Balance", 0),
                                            new XAttribute("BillDiscRate", 0),
                                            new XAttribute("BillDisc", (filterList.Sum(x => x.Disc) + filterList.Sum(x => x.AddlDisc))),
                                            new XAttribute("TDS", 0),
                                            new XAttribute("OtherCosts", 0)
                                        );

            xSummary.Add(xSummaryData);

            // Returns the summary for the imported rows. Only the roundoff type depends on the
            // footer.
            return xSummary;
        }

        /// <summary>
        /// Chassis records for imported invoice rows, received into the transit bin. The guard
        /// compares against the grid row count, not the list count.
        /// </summary>
        public XElement GetVehicleChasssisDataXElementForImportSave(List<ImportAutoPurchaseBodyData> filterList)
        {
            // The method returns the AutoChassisNoInfo wrapper for imported invoice rows.
            XElement xAutoChassisNoInfo = new XElement("AutoChassisNoInfo");

            int rno = 0;
            if (filterList != null && filterList.Count > 0)
            {
                foreach (var data in filterList)
                {
                    // Test-before-increment against the grid's count. With a Count of 3, list rows
                    // 1 to 3 pass and rows 4 and 5 are skipped, one more row than the tax-account
                    // builder allows.
                    if (rno < _bodyDataSource.Count)
                    {
                        rno++;
                        // The chassis number restarts at 1 for each row, and RefRNo matches the
                        // row's position in the list.
                        int rNo = 0;
                        foreach (var child in data.ChassisDataSource)
                        {
                            rNo++;
                            // ReceivedQty repeats the row's Qty for each chassis, and BinId is the
                            // header's current transit bin.
                            XElement xAutoChassisNoInfoData = new XElement("AutoChassisNoInfoData",
                                                             new XAttribute("MenuItemId", _menuItemId),
                                                             new XAttribute("TransId", _transId),
                                                             new XAttribute("RefRNo", rno),
                                                             new XAttribute("RNo", rNo),
                                                             new XAttribute("ModelId", data.VehicleModel.Id),
                                                             new XAttribute("ChassisNo", child.ChassisNo),
                                                             new XAttribute("EngNo", child.EngineNo),
                                                             new XAttribute("KeyNo", child.KeyNo),
                                                             new XAttribute("ManufacturingDate", child.ManufacturingDateAsyyyyMMdd),
                                                             new XAttribute("BatteryNo", child.BatteryNo),
                                                             new XAttribute("BatteryMake", child.BatteryMake),
                                                             new XAttribute("WheelType", child.WheelType),
                                                             new XAttribute("Disc", child.Disc),
                                                             new XAttribute("AutoStart", child.AutoStart),
                                                             new XAttribute("ReceivedQty", data.Qty),
                                                             new XAttribute("IssuedQty", 0),
                                                             new XAttribute("AgainstTransId", child.AgainstTransId),
                                                             new XAttribute("Narration", child.Narration),
                                                             new XAttribute("BinId", _headerData.TransitBin.Id)
                                                             );

                            xAutoChassisNoInfo.Add(xAutoChassisNoInfoData);
                        }
                    }
                }
            }

            // Returns the chassis records for the rows that passed the grid-count test.
            return xAutoChassisNoInfo;
        }

        /// <summary>
        /// Chassis records for imported receipt rows, received into the storage bin.
        /// </summary>
        public XElement GetVehicleChasssisDataXElementForImportSaveForMRInsert(List<ImportAutoPurchaseBodyData> filterList)
        {
            // The method returns the AutoChassisNoInfo wrapper for chassis received into storage
            // on import.
            XElement xAutoChassisNoInfo = new XElement("AutoChassisNoInfo");

            int rno = 0;
            if (filterList != null && filterList.Count > 0)
            {
                foreach (var data in filterList)
                {
                    // The same guard against the grid count as the invoice chassis builder, so the
                    // rows beyond the grid's Count produce no chassis.
                    if (rno < _bodyDataSource.Count)
                    {
                        rno++;
                        int rNo = 0;
                        foreach (var child in data.ChassisDataSource)
                        {
                            rNo++;
                            // Identical to the invoice import record except for BinId, which is
                            // the storage bin.
                            XElement xAutoChassisNoInfoData = new XElement("AutoChassisNoInfoData",
                                                         new XAttribute("MenuItemId", _menuItemId),
                                                         new XAttribute("TransId", _transId),
                                                         new XAttribute("RefRNo", rno),
                                                         new XAttribute("RNo", rNo),
                                                         new XAttribute("ModelId", data.VehicleModel.Id),
                                                         new XAttribute("ChassisNo", child.ChassisNo),
                                                         new XAttribute("EngNo", child.EngineNo),
                                                         new XAttribute("KeyNo", child.KeyNo),
                                                         new XAttribute("ManufacturingDate", child.ManufacturingDateAsyyyyMMdd),
                                                         new XAttribute("BatteryNo", child.BatteryNo),
                                                         new XAttribute("BatteryMake", child.BatteryMake),
                                                         new XAttribute("WheelType", child.WheelType),
                                                         new XAttribute("Disc", child.Disc),
                                                         new XAttribute("AutoStart", child.AutoStart),
                                                         new XAttribute("ReceivedQty", data.Qty),
                                                         new XAttribute("IssuedQty", 0),
                                                         new XAttribute("AgainstTransId", child.AgainstTransId),
                                                         new XAttribute("Narration", child.Narration),
                                                         new XAttribute("BinId", _headerData.StorageBin.Id)
                                                         );

                            xAutoChassisNoInfo.Add(xAutoChassisNoInfoData);
                        }
                    }
                }
            }
            // Returns the storage-bin chassis records.
            return xAutoChassisNoInfo;
        }

        /// <summary>
        /// Issue side of the imported receipt. Elements are named AutoChassisNoInfoTBData and Qty
        /// goes in IssuedQty against the transit bin, so the chassis leave transit when the insert
        /// adds them to storage.
        /// </summary>
        public XElement GetVehicleChasssisDataXElementForImportSaveForMRRemove(List<ImportAutoPurchaseBodyData> filterList)
        {
            // The method returns the AutoChassisNoInfo wrapper for the transit-bin issue side of
            // an imported receipt.
            XElement xAutoChassisNoInfo = new XElement("AutoChassisNoInfo");

            int rno = 0;
            if (filterList != null && filterList.Count > 0)
            {
                foreach (var data in filterList)
                {
                    // Uses the same guard and numbering as the MR insert builder, so the issue and
                    // receipt records pair up by RefRNo and RNo.
                    if (rno < _bodyDataSource.Count)
                    {
                        rno++;
                        int rNo = 0;
                        foreach (var child in data.ChassisDataSource)
                        {
                            rNo++;
                            // IssuedQty carries the row's Qty and ReceivedQty is 0. BinId is the
                            // header's current transit bin, which an earlier MR lookup may have
                            // set.
                            XElement xAutoChassisNoInfoData = new XElement("AutoChassisNoInfoTBData",
                                                         new XAttribute("MenuItemId", _menuItemId),
                                                         new XAttribute("TransId", _transId),
                                                         new XAttribute("RefRNo", rno),
                                                         new XAttribute("RNo", rNo),
                                                         new XAttribute("ModelId", data.VehicleModel.Id),
                                                         new XAttribute("ChassisNo", child.ChassisNo),
                                                         new XAttribute("EngNo", child.EngineNo),
                                                         new XAttribute("KeyNo", child.KeyNo),
                                                         new XAttribute("ManufacturingDate", child.ManufacturingDateAsyyyyMMdd),
                                                         new XAttribute("BatteryNo", child.BatteryNo),
                                                         new XAttribute("BatteryMake", child.BatteryMake),
                                                         new XAttribute("WheelType", child.WheelType),
                                                         new XAttribute("Disc", child.Disc),
                                                         new XAttribute("AutoStart", child.AutoStart),
                                                         new XAttribute("ReceivedQty", 0),
                                                         new XAttribute("IssuedQty", data.Qty),
                                                         new XAttribute("AgainstTransId", child.AgainstTransId),
                                                         new XAttribute("Narration", child.Narration),
                                                         new XAttribute("BinId", _headerData.TransitBin.Id)
                                                         );

                            xAutoChassisNoInfo.Add(xAutoChassisNoInfoData);
                        }
                    }
                }
            }

            // Returns the issue records to match the storage-bin inserts.
            return xAutoChassisNoInfo;
        }

        #endregion

        #region Clearing Methods

        /// <summary>
        /// Resets only the free-text header fields and the BulkImport flag. Selected masters, dates
        /// and rows are kept.
        /// </summary>
        public void ClearingTextFields()
        {
            // Only text fields are blanked. Dates, selected masters, _transId and the grid keep
            // their values, so the next entry can reuse them.
            _headerData.RefBillNo = string.Empty;
            _headerData.Broker = string.Empty;
            _headerData.Waybill = string.Empty;
            _headerData.Vehicle = string.Empty;
            _headerData.Driver = string.Empty;
            _headerData.Remarks = string.Empty;
            _headerData.LRNo = string.Empty;
            // BulkImport is reset to 0 together with the text fields.
            _headerData.BulkImport = 0;
        }

        /// <summary>
        /// Clear must be followed by adding a blank row, because every grid builder assumes the
        /// last row is the empty entry row.
        /// </summary>
        public void ClearBody()
        {
            // Clear removes every row, including the blank entry row, so the next line must
            // restore it.
            _bodyDataSource.Clear();
            // The new blank row receives this view model and becomes the only row in the grid.
            _bodyDataSource.Add(new ImportAutoPurchaseBodyData(this));
        }

        #endregion

        #region Validation Methods

        /// <summary>
        /// A bill value of zero or less fails validation.
        /// </summary>
        public bool BillValueValidation()
        {
            // Reads the footer as it stands and does not recompute it. BillValue 0 or -5 returns
            // false, and 0.01 returns true.
            if (_footerData.BillValue > 0)
            {
                return true;
            }
            else
                return false;
        }

        #endregion
    }
}
