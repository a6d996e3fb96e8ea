/*
 * Holds the working state of an advanced point-of-sale accounting entry and turns it into XML for
 * posting. The constructor loads master lists, builds the header and summary objects, and then
 * picks the roundoff account from the general settings. The body, charges and exchange collections
 * are edited elsewhere. The posting methods read the header, summary and body rows and build
 * separate XML elements for the header, the product rows, the pending balance and the pending
 * setoff. Every posting method stamps its elements with the same menu item id and transaction id,
 * so these fields must be set before any of them is called.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Xml.Linq;
using System.Windows.Controls;
using System.Linq;
using TalleTor;
using BrivaVio;
using TalleTor.Constants;
using TalleTor.DataModel;
using TalleTor.Helpers;
using TalleTor.LandevelEnums;


namespace PrivoLia
{
    public partial class AccountingPOSAdvancedViewModel
    {
        /// <summary>
        /// Header values such as branch, party, accounts, dates and remarks. The posting methods
        /// read `.Id` straight from its members, so each one must be set before posting.
        /// </summary>
        public AccountingPOSAdvancedHeaderData _headerData;
        /// <summary>
        /// The same instance is also the only item put into the footer collection, so the footer
        /// and the posting code see the same totals.
        /// </summary>
        public AccountingPOSAdvancedSummaryData _summaryData;
        /// <summary>
        /// Product rows, posted in this collection's order. The product-row builder renumbers each
        /// row's `RNo` from this order.
        /// </summary>
        public ObservableCollection<AccountingPOSAdvancedBodyData> _bodyDataSource;
        public ObservableCollection<AccountingPOSAdvancedSummaryData> _footerDataSource;
        /// <summary>
        /// Charges and deductions, exchange rows and loyalty point settings live here alongside the
        /// product rows. Of these, only the charges and exchange collections are emptied by
        /// `ClearingAccountsBodyValues`.
        /// </summary>
        public ObservableCollection<SMChargesAndDeductionsData> _chargesDeductionDataSource;
        public ObservableCollection<SMPOSExchangeData> _exchangebodyDataSource;
        public LoyalityPointsData _loyalityPointsDefData;
        public ListHelper lh;
        public TrailVersionHelper tvH;
        private MasterPropertiesHelper _mph;
        /// <summary>
        /// `_transId` goes into the `TransId` attribute of every posting element. `_pendingId` is
        /// increased each time a pending balance row is built, so it keeps growing across calls.
        /// </summary>
        public long _transId = 0, _pendingId = 0;
        public int _menuItemId = 0;
        public bool isPartyEnabled = false;
        /// <summary>
        /// Starts as an empty `CommonMstData` object rather than null.
        /// </summary>
        public CommonMstData _configurationParty = new CommonMstData();
        public List<SMCouponWindowData> _couponsDataSource;
        public List<SMCardWindowData> _cardsDataSource;
        public bool _newCard = false;
        /// <summary>
        /// Exchange rows are kept here separately from `_exchangebodyDataSource`. The constructor
        /// only creates it empty.
        /// </summary>
        public List<SMPOSExchangeData> beforeEditingExchangeList;
        public List<MstType> roundoffTypeList = new List<MstType>();
        public List<CommonMstData> BranchList;
        public List<CommonMstData> CurrencyList;
        public List<CommonMstData> ExchangeRateTypeList;
        public List<CommonMstData> LocationList;
        public List<CommonMstData> StorageBinList;
        public List<CommonMstData> PartyList;
        public List<CommonMstData> SalesAccountList;
        public List<CommonMstData> CashAccountList;
        public List<CommonMstData> CardAccountList; 
        public List<CommonMstData> LoyalityAccountList;
        public List<CommonMstData> CouponsAccountList;
        public List<CommonMstData> TaxClassList;
        public List<CommonMstData> PriceListList;
        public List<CommonMstData> ExecutiveList;
        public List<CommonMstData> VoucherTypeList;
        public List<CommonMstData> AgentList;
        public List<CommonMstData> TransporterList;
        public string discMember = string.Empty;
        /// <summary>
        /// The order of steps matters here. The master lists load first. The header and summary
        /// objects are then built with a reference to this view model. The roundoff account is set
        /// last, because it writes into `_headerData` and, in one branch, reads
        /// `_headerData.SalesAccount`.
        /// </summary>
        public AccountingPOSAdvancedViewModel(int menuItemId)
        {
            lh = new ListHelper();
            tvH = new TrailVersionHelper();
            _mph = new MasterPropertiesHelper();
            _menuItemId = menuItemId;

            // Filling The DataSources ...............
            FillHeaderMasterDataByLoginSession();
            // The header is created before the collections and the summary that follow. The
            // roundoff setup at the end of the constructor depends on it already existing.
            _headerData = new AccountingPOSAdvancedHeaderData(this);
            _loyalityPointsDefData = new LoyalityPointsData();
            _bodyDataSource = new ObservableCollection<AccountingPOSAdvancedBodyData>();
            _couponsDataSource = new List<SMCouponWindowData>();
            _exchangebodyDataSource = new ObservableCollection<SMPOSExchangeData>();
            _chargesDeductionDataSource = new ObservableCollection<SMChargesAndDeductionsData>();

            // The summary object is built, then wrapped in a one-item observable collection so it
            // can act as the footer's data source.
            _summaryData = new AccountingPOSAdvancedSummaryData(this);
            _footerDataSource = new ObservableCollection<AccountingPOSAdvancedSummaryData>();
            _footerDataSource.Add(_summaryData);
            _cardsDataSource = new List<SMCardWindowData>();
            beforeEditingExchangeList = new List<SMPOSExchangeData>();
            // Must run after `_headerData` exists. Calling it earlier would dereference a null
            // header.
            SetRoundoffAccountByLoginUserSession();
        }
        /// <summary>
        /// Picks the roundoff account from the login session's general settings. When
        /// `DoNotPostToSaleAccount` is 1, the dedicated sales roundoff account from settings is
        /// used. Any other value makes roundoff post to the header's current sales account.
        /// </summary>
        public void SetRoundoffAccountByLoginUserSession()
        {
            GeneralSettingsRoundoffSettingsData settingsData = TalleTor.Constants.LoginUserSession._getGeneralSettingsData;
            // Only the exact value 1 selects the dedicated account. Both 0 and any other number
            // fall through to the sales account.
            if (settingsData.DoNotPostToSaleAccount == 1)
            {
                _headerData.RoundoffAccount = settingsData.SalesRoundoffAccount.BaseData;
            }
            else
            {
                // This copies whatever sales account the header holds at this moment. If the sales
                // account is changed later, the roundoff account does not follow unless this
                // method is called again.
                _headerData.RoundoffAccount = _headerData.SalesAccount;
            }
        }
        /// <summary>
        /// Empties the product, charges/deductions and exchange collections. Coupons, cards, the
        /// footer summary and the header are left as they are.
        /// </summary>
        public void ClearingAccountsBodyValues()
        {
            _bodyDataSource.Clear();
            _chargesDeductionDataSource.Clear();
            _exchangebodyDataSource.Clear();
        }
        /// <summary>
        /// Fills the master lists used by the header from the list helper, one master type per
        /// list.
        /// </summary>
        private void FillHeaderMasterDataByLoginSession()
        {
            CurrencyList = lh.GetCommonMstDataList(MstTypeId.Currency);
            ExchangeRateTypeList = lh.GetCommonMstDataList(MstTypeId.ExchangeRateType);
            LocationList = lh.GetCommonMstDataList((int)MstTypeId.BranchLocationLink);
            StorageBinList = lh.GetCommonMstDataList((int)MstTypeId.BinMaster);
            // Coupon accounts come from the account group through a separate helper call, not from
            // `GetCommonMstDataList` like the other lists.
            CouponsAccountList = lh.GetTop50MastersFromDataBase(new MstTypeGroup().AccountsGroup, MasterType.Account);
            TaxClassList = lh.GetCommonMstDataList((int)MstTypeId.TaxClass);
            PriceListList = lh.GetCommonMstDataList((int)MstTypeId.PriceList);
            ExecutiveList = lh.GetCommonMstDataList((int)MstTypeId.Executives);
            VoucherTypeList = lh.GetCommonMstDataList((int)MstTypeId.VoucherTypeLink);
            AgentList = lh.GetCommonMstDataList((int)MstTypeId.Agent);
            TransporterList = lh.GetCommonMstDataList((int)MstTypeId.Transporter);
        } 
        #region Posting Methods
        /// <summary>
        /// Builds a `Header` root holding one `HeaderData` element. Both `DueDate` and
        /// `RefBillDate` use today's date in `yyyy-MM-dd` form, not the bill date. Several
        /// attribute slots carry other header values, as written.
        /// </summary>
        public XElement GetHeaderDataXElement()
        {
            XElement xRoot = new XElement("Header");
            // A few slots hold data other than their names suggest. `ProfitCentreId` carries
            // `IsCreditBill`, `BeatId` carries `ByCard`, and `RouteId` carries
            // `HoldedAgainstTransId`. `OrderVNoId` carries the summary's `Inclusive` value as an
            // integer. `Broker`, `Waybill` and `Vehicle` carry `Address1`, `Address2` and
            // `Address3`. Fields with no data here are sent as 0 or an empty string.
            XElement xHeaderData = new XElement("HeaderData",
                                        new XAttribute("MenuItemId", this._menuItemId),
                                        new XAttribute("TransId", this._transId),
                                        new XAttribute("Date", _headerData.DateAsString),
                                        new XAttribute("DueDate", DateTime.Now.ToString("yyyy-MM-dd")),
                                        new XAttribute("BranchId", _headerData.Branch.Id),
                                        new XAttribute("LocationId", _headerData.Location.Id),
                                        new XAttribute("WarehouseId", 0),
                                        new XAttribute("AccountId", _headerData.Party.Id),
                                        new XAttribute("ContraAccountId", _headerData.SalesAccount.Id),
                                        new XAttribute("VATAccountId", _headerData.VATAccount.Id),
                                        new XAttribute("RoundoffAccountId", _headerData.RoundoffAccount.Id),
                                        new XAttribute("VoucherTypeId", _headerData.VoucherType.Id),
                                        new XAttribute("ExecutiveId", _headerData.Executive.Id),
                                        new XAttribute("DepartmentId", 0),
                                        new XAttribute("DivisionId", _headerData.Division.Id),
                                        new XAttribute("ProjectId", 0),
                                        new XAttribute("ProfitCentreId", _headerData.IsCreditBill),
                                        new XAttribute("CostCentreId", 0),
                                        new XAttribute("AreaId", 0),
                                        new XAttribute("BeatId", _headerData.ByCard),
                                        new XAttribute("RouteId", _headerData.HoldedAgainstTransId),
                                        new XAttribute("TaxTypeId", 0),
                                        new XAttribute("PriceListId", _headerData.PriceList.Id),
                                        new XAttribute("AgentId", _headerData.Agent.Id),
                                        new XAttribute("TransporterId", _headerData.Transporter.Id),
                                        new XAttribute("OrderVNoId", Convert.ToInt32(_summaryData.Inclusive)),
                                        new XAttribute("MRVNoId", 0),
                                        new XAttribute("RefBillNo", string.Empty),
                                        new XAttribute("RefBillDate", DateTime.Now.ToString("yyyy-MM-dd")),
                                        new XAttribute("LRNo", _headerData.LRNo),
                                        new XAttribute("LRDate", _headerData.LRDateAsString),
                                        new XAttribute("Remarks", _headerData.Remarks),

                                        new XAttribute("CSTAccountId", _headerData.CSTAccount.Id),
                                        new XAttribute("TaxClassId", _headerData.TaxClass.Id),
                                        new XAttribute("ServiceTaxAccountId", 0),
                                        new XAttribute("BEDAccountId", 0),
                                        new XAttribute("EdCessAccountId", 0),
                                        new XAttribute("SHEdCessAccountId", 0),
                                        new XAttribute("Broker", _headerData.Address1),
                                        new XAttribute("Waybill", _headerData.Address2),
                                        new XAttribute("Vehicle", _headerData.Address3),
                                        new XAttribute("Driver", _headerData.Driver),
                                        new XAttribute("CurrencyId", _headerData.Currency.Id),
                                        new XAttribute("ExchangeRateTypeId", _headerData.ExchangeRateType.Id),
                                        new XAttribute("ExchangeRate", _headerData.ExchangeRate),
                                        new XAttribute("BinId", _headerData.StorageBin.Id),
                                        new XAttribute("BRSStatus", string.Empty),
                                        new XAttribute("BRSClearDate", LoginUserSession._defaultDate)
                                        );
            xRoot.Add(xHeaderData);
            return xRoot;
        }
        /// <summary>
        /// Builds a `Products` root with one `ProductsData` element per body row. Each row is
        /// renumbered as it goes, and the new number is written back into the row itself. As a
        /// result, calling this method also changes the row models.
        /// </summary>
        public XElement GetProductsDataXElementRowWise()
        {
            XElement xRoot = new XElement("Products");
            // `rNo` is the sequence number written to each row. With three rows it takes the
            // values 1, 2 and 3 in collection order.
            int rNo = 0,
                refRowNo = 0;
            foreach (AccountingPOSAdvancedBodyData bd in _bodyDataSource)
            {
                if (rNo < _bodyDataSource.Count())
                {
                    // The row's own `RNo` is overwritten with the new sequence number before the
                    // XML is built. Because of this, `RNo` and `RefRowNo` on each element always
                    // hold the same value.
                    rNo++;
                    refRowNo++;
                   
                    /* Row ReNumber */
                    /* For Self Referencing Child Rows ... */
                    bd.RNo = rNo;
                    // As in the header, some slots carry other row values. `WarehouseId` carries
                    // `DiscApply` and `CostCentreId` carries `IsComboSchemeApplied`, both as
                    // integers. `AreaId`, `BeatId` and `RouteId` carry brand, category and
                    // subcategory ids. Narrations 2 to 5 carry the EAN, PLU, consignment number
                    // and `PartNo2`. The customs and additional duty slots carry sales rate, the
                    // two discount percentages and the bill discount after net. `BED` carries
                    // `PRate`.
                    XElement xBodyData = new XElement("ProductsData",
                                            new XAttribute("MenuItemId", this._menuItemId),
                                            new XAttribute("TransId", this._transId),
                                            new XAttribute("RNo", rNo),
                                            new XAttribute("PendingId", 0),
                                            new XAttribute("ProductId", bd.Product.Id),
                                            new XAttribute("ContraAccountId", bd.SalesAccount.Id),
                                            new XAttribute("UnitId", bd.Unit.Id),
                                            new XAttribute("CF", "1"),
                                            new XAttribute("Qty", bd.Qty),
                                            new XAttribute("FreeUnitId", 0),
                                            new XAttribute("FreeCF", 0),
                                            new XAttribute("FreeQty", 0),
                                            new XAttribute("MRP", bd.MRP),
                                            new XAttribute("MRPAmount", bd.MRPAmount),
                                            new XAttribute("Rate", bd.Rate),
                                            new XAttribute("Gross", bd.Gross),
                                            new XAttribute("DiscRate", bd.DiscRate),
                                            new XAttribute("Disc", bd.Disc),
                                            new XAttribute("AddlDiscRate", 0),
                                            new XAttribute("AddlDisc", 0),
                                            new XAttribute("GrossMinusDisc", bd.GrossMinusDisc),
                                            new XAttribute("AssVal", bd.AssVal),
                                            new XAttribute("ServiceTaxRate", bd.STRate),
                                            new XAttribute("ServiceTax", bd.ST),
                                            new XAttribute("BEDRate", 0),
                                            new XAttribute("BED", bd.PRate),
                                            new XAttribute("EdCessRate", bd.CessRate),
                                            new XAttribute("EdCess", bd.Cess),
                                            new XAttribute("SHEdCessRate", 0),
                                            new XAttribute("SHEdCess", 0),
                                            new XAttribute("CSTRate", bd.CSTRate),
                                            new XAttribute("CST", bd.CST),
                                            new XAttribute("VATRate", bd.VATRate),
                                            new XAttribute("VAT", bd.VAT),
                                            new XAttribute("Net", bd.Net),
                                            new XAttribute("LocationId", _headerData.Location.Id),
                                            new XAttribute("WarehouseId", Convert.ToInt32(bd.DiscApply)),
                                            new XAttribute("AgentId", 0),
                                            new XAttribute("TransporterId", 0),
                                            new XAttribute("ExecutiveId", 0),
                                            new XAttribute("DepartmentId", 0),
                                            new XAttribute("DivisionId", 0),
                                            new XAttribute("ProjectId", 0),
                                            new XAttribute("ProfitCentreId", 0),
                                            new XAttribute("CostCentreId", Convert.ToInt32(bd.IsComboSchemeApplied)),
                                            new XAttribute("BinId", _headerData.StorageBin.Id),
                                            new XAttribute("AreaId", bd.Brand.Id),
                                            new XAttribute("BeatId", bd.Category.Id),
                                            new XAttribute("RouteId", bd.SubCategory.Id),
                                            new XAttribute("LineInfo", bd.SKUCode),
                                            new XAttribute("Barcode", bd.SKUCode),
                                            new XAttribute("BatchId", 0),
                                            new XAttribute("SizeId", bd.Size.Id),
                                            new XAttribute("ColorId", bd.Color.Id),
                                            new XAttribute("BrandId", 0),
                                            new XAttribute("CategoryId", 0),
                                            new XAttribute("SubCategoryId", 0),
                                            new XAttribute("TypeId", bd.Type.Id),
                                            new XAttribute("SubTypeId", bd.SubType.Id),
                                            new XAttribute("StyleId", bd.Style.Id),
                                            new XAttribute("VariantId", bd.Variant.Id),
                                            new XAttribute("RefRowNo", bd.RNo),
                                            new XAttribute("DueDate", DateTime.Now.ToString("yyyy-MM-dd")),
                                            new XAttribute("Narration1", bd.Narration1),
                                            new XAttribute("Narration2", bd.EANCode),
                                            new XAttribute("Narration3", bd.PLUCode),
                                            new XAttribute("Narration4", bd.ConsignmentNo),
                                            new XAttribute("Narration5", bd.PartNo2),
                                            new XAttribute("Date1", bd.ExpiryDateAsString),
                                            new XAttribute("Date2", DateTime.Now.ToString("yyyy-MM-dd")),
                                            new XAttribute("Date3", DateTime.Now.ToString("yyyy-MM-dd")),
                                            new XAttribute("CustomsDutyRate", bd.SalesRate),
                                            new XAttribute("CustomsDuty", bd.Disc1Percentage),
                                            new XAttribute("AddlDutyRate", bd.Disc2Percentage),
                                            new XAttribute("AddlDuty", bd.BillDiscAfterNet),
                                            new XAttribute("PartNo2", string.Empty),
                                            new XAttribute("MarginRate", bd.MarginPercentage),
                                            new XAttribute("SDiscRate", bd.SDiscRate),
                                            new XAttribute("RackId", 0),
                                            new XAttribute("StyleNo", string.Empty),
                                            new XAttribute("UPLUG", 0)
                                            );
                    xRoot.Add(xBodyData);
                }
            }
            // With an empty body collection, this returns an empty `Products` element.
            return xRoot;
        }

        /// <summary>
        /// Emits at most one `PendingData` row, holding the customer's outstanding balance on a
        /// credit bill. In every other case it returns an empty `Pending` element.
        /// </summary>
        public XElement GetPendingBalanceDataXElement()
        {
            XElement xRoot = new XElement("Pending");

            // A pending row is written only when the credit bill flag is exactly 1 and the
            // summary's `BalanceTotal` is positive. A zero or negative balance produces no row.
            if (_headerData.IsCreditBill == 1)
            {
                if (_summaryData.BalanceTotal > 0)
                {
                    // Each call that writes a row increases `_pendingId` before using it. Starting
                    // from 0, the first row gets id 1 and a second call would get id 2.
                    _pendingId++;
                    // The row is typed as customer pending. It is keyed to the header's branch and
                    // party, and its value is the full `BalanceTotal`.
                    XElement xPendingData = new XElement("PendingData",
                                                new XAttribute("MenuItemId", this._menuItemId),
                                                new XAttribute("TransId", this._transId),
                                                new XAttribute("PendingId", _pendingId),
                                                new XAttribute("RNo", 1),
                                                new XAttribute("PendingTypeId", Convert.ToInt32(PendingType.Customer)),
                                                new XAttribute("PendingBranchId", _headerData.Branch.Id),
                                                new XAttribute("PendingBaseId", _headerData.Party.Id),
                                                new XAttribute("PendingItemId", 0),
                                                new XAttribute("PendingValue", _summaryData.BalanceTotal),
                                                new XAttribute("PendingToBranchId", 0)
                                                );
                    xRoot.Add(xPendingData);
                }
            }
            return xRoot;
        }
        /// <summary>
        /// Builds the `PendingSetoff` root, which always carries the menu item id and transaction
        /// id. It adds a child setoff row only when the summary refers to an earlier pending entry.
        /// </summary>
        public XElement GetPendingSetoffDataXElement()
        {
            XElement xRoot = new XElement("PendingSetoff",
                                            new XAttribute("MenuItemId", this._menuItemId),
                                            new XAttribute("TransId", this._transId));
            // A `PendingId` of zero or less means there is nothing to set off. In that case the
            // root is returned with no children.
            if (_summaryData.PendingId > 0)
            {
                // The amount set off against the referenced pending entry is the summary's
                // `CreditVoucherAmount`, on row number 1.
                XElement xPendingSetoffData = new XElement("PendingSetoffData",
                                                    new XAttribute("PendingId", _summaryData.PendingId),
                                                    new XAttribute("MenuItemId", this._menuItemId),
                                                    new XAttribute("TransId", this._transId),
                                                    new XAttribute("RNo", 1),
                                                    new XAttribute("PendingSetoffValue", _summaryData.CreditVoucherAmount));
                xRoot.Add(xPendingSetoffData);
            }
            return xRoot;
        }
        #endregion Posting Methods
    }
}
