/*
 * Holds the working state of a sales voucher for one menu item. That state is a header object, row
 * collections for vehicles, products, chassis entries, payments, charges and bill adjustments, and
 * the master lists that supply their choices. The constructor creates every container and puts one
 * blank row into each of the two product row collections. It then loads the master lists through a
 * ListHelper and chooses the round-off account from the session's general settings. The
 * Get...XElement methods turn the header and rows into attribute-only XML elements that carry the
 * menu item id and transaction id, and they write running row numbers back onto the row objects.
 * BillsAdjustmentsAmountValidation compares the summary balance with the total of the bill
 * adjustments.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using TalleTor.Constants;
using TalleTor.DataModel;
using TalleTor.LandevelEnums;
using TalleTor.Helpers;
using System.Xml.Linq;
using PrivoLia.TransactionsModel;


namespace PrivoLia
{
    public partial class AutoSalesViewModel
    {
        /// <summary>
        /// Menu item this voucher belongs to, set once by the constructor and written as MenuItemId
        /// on the header element and on every row element.
        /// </summary>
        public int _menuItemId;
        public long _pendingId = 0;
        /// <summary>
        /// Written as TransId into the header and into each row element. Like any long field it is
        /// 0 until something assigns it, and then the XML carries 0.
        /// </summary>
        public long _transId;
        /// <summary>
        /// Header fields of the voucher. It is built with a reference back to this view model, and
        /// GetHeaderDataXElement reads most of its attributes from it.
        /// </summary>
        public AutoSalesHeaderData _headerData;
        /// <summary>
        /// Vehicle rows. The constructor seeds one blank row, and GetBodyDataXElement emits every
        /// row except the last one in the collection.
        /// </summary>
        public ObservableCollection<AutoSalesBodyData> _bodyDataSource;
        /// <summary>
        /// Product rows with their own tax columns. Like _bodyDataSource it starts with one row,
        /// and both product XML builders leave out the last row.
        /// </summary>
        public ObservableCollection<AutoProductsBodyData> _autoBodyDataSource;
        public ObservableCollection<ChassisData> _tempDataSource;
        public ObservableCollection<ChassisData> _deletingDataSource;
        public ObservableCollection<PaymentsData> _paymentsDataSource;
        public ObservableCollection<ChargesDeductionData> _chargesDeductionDataSource;
        /// <summary>
        /// Summary totals. The same instance is the single item placed in _footerDataSource, and
        /// its Balance is the upper limit used by BillsAdjustmentsAmountValidation.
        /// </summary>
        public AutoSalesSummaryData _footerData;
        /// <summary>
        /// Header and summary adjustment objects are separate instances, each built on its own
        /// BillsAdjustmentsViewModel. Only the summary's Adjustments value is compared against the
        /// balance.
        /// </summary>
        public BillsAdjustmentsData _billsAdjustmentsHeaderData;
        public BillsAdjustmentsData _billsAdjustmentsSummaryData;
        public ObservableCollection<BillsAdjustmentsData> _billsAdjustmentsDataSource;
        /// <summary>
        /// After construction this holds exactly the _footerData instance, so a change made through
        /// either reference reaches the same object.
        /// </summary>
        public ObservableCollection<AutoSalesSummaryData> _footerDataSource;
        public ObservableCollection<AutoProductsSummaryData> _autoFooterDataSource;

        /// <summary>
        /// Product summary totals. The same instance is the single item of _autoFooterDataSource.
        /// </summary>
        public AutoProductsSummaryData _autoFooterData;
        //Lists
        public List<ItemMstData> ProductList = new List<ItemMstData>();
        /// <summary>
        /// The field initializer is replaced by a new empty list in
        /// FillHeaderMasterDataByLoginSession, which loads no branches.
        /// </summary>
        public List<PartyMstData> BranchList = new List<PartyMstData>();
        /// <summary>
        /// Filled by appending up to 50 parties per party group id, so its length can reach 50
        /// times the number of group ids.
        /// </summary>
        public List<PartyMstData> PartyList = new List<PartyMstData>();
        public List<PartyMstData> ContraAccountList = new List<PartyMstData>();
        public List<PartyMstData> TaxAndRoundoffAccountList = new List<PartyMstData>(); //Roundoff and tax account Lists
        public List<CommonMstData> VoucherTypeList = new List<CommonMstData>();
        /// <summary>
        /// Has no initializer and stays null until FillHeaderMasterDataByLoginSession assigns it.
        /// The constructor runs that method, so the list is set once construction finishes.
        /// </summary>
        public List<CommonMstData> TaxClassList;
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
        /// Also has no initializer. FillHeaderMasterDataByLoginSession sets it to an empty list
        /// rather than loading entries.
        /// </summary>
        public List<CommonMstData> StorageBinList;
        public List<CommonMstData> VehicleTypeList = new List<CommonMstData>();
        public List<MstType> roundoffTypeList = new List<MstType>();
        public List<MstType> VehicleGroupList = new List<MstType>();
        public List<CommonMstData> DivisionList = new List<CommonMstData>();
        public List<CommonMstData> ReasonList = new List<CommonMstData>();
        public List<CommonMstData> CostCentreList = new List<CommonMstData>();
        public List<PartyMstData> FinancerAccountList = new List<PartyMstData>();
        public XElement _editXelement = new XElement("Data");
        public long _editedMstId = 0;
        public AutoCRMCustomerData _CRMData;
      

        /// <summary>
        /// Created in the constructor, not at declaration. It must be assigned before
        /// FillHeaderMasterDataByLoginSession runs, because that method calls it for every list.
        /// </summary>
        ListHelper lh;
        VoucherDataHelper vdh;
        /// <summary>
        /// The order of steps matters. _headerData must exist before
        /// SetRoundoffAccountByLoginUserSession reads and writes its accounts, and lh must exist
        /// before FillHeaderMasterDataByLoginSession uses it. Moving either call above its
        /// dependency would throw a NullReferenceException.
        /// </summary>
        public AutoSalesViewModel(int menuItemId)
        {
            _menuItemId = menuItemId;
            // The header receives this view model, so it exists before any of the row or summary
            // objects that follow.
            _headerData = new AutoSalesHeaderData(this);
            _autoFooterData = new AutoProductsSummaryData();

            _bodyDataSource = new ObservableCollection<AutoSalesBodyData>();
            _autoBodyDataSource = new ObservableCollection<AutoProductsBodyData>();
            _chargesDeductionDataSource = new ObservableCollection<ChargesDeductionData>();

            _paymentsDataSource = new ObservableCollection<PaymentsData>();
            // Each product row collection begins with one row. The XML builders skip the last row
            // of a collection, so with only this seeded row they return an empty parent element.
            _bodyDataSource.Add(new AutoSalesBodyData(this));
            _autoBodyDataSource.Add(new AutoProductsBodyData(this));

            _tempDataSource = new ObservableCollection<ChassisData>();
            _deletingDataSource = new ObservableCollection<ChassisData>();

            // The summary object is created after the rows and also receives this view model.
            _footerData = new AutoSalesSummaryData(this);
            // Each adjustment object gets a fresh BillsAdjustmentsViewModel, so the header and
            // summary objects do not share one.
            _billsAdjustmentsHeaderData = new BillsAdjustmentsData(new BillsAdjustmentsViewModel());
            _billsAdjustmentsSummaryData = new BillsAdjustmentsData(new BillsAdjustmentsViewModel());
            _billsAdjustmentsDataSource = new ObservableCollection<BillsAdjustmentsData>();
            _footerDataSource = new ObservableCollection<AutoSalesSummaryData>();
            _autoFooterDataSource = new ObservableCollection<AutoProductsSummaryData>();


            _CRMData = new AutoCRMCustomerData();
            // The same instances created above go into these collections, so edits made through
            // the fields and through the collections reach one object.
            _footerDataSource.Add(_footerData);
            _autoFooterDataSource.Add(_autoFooterData);
            // Both helpers are assigned here, just before the list loading that depends on lh.
            lh = new ListHelper();
            vdh = new VoucherDataHelper();
            // Replaces most master lists wholesale but appends to PartyList and
            // FinancerAccountList. It is called once here during construction.
            FillHeaderMasterDataByLoginSession();
            // Reads _headerData.ContraAccount, so it runs only after the header object exists.
            SetRoundoffAccountByLoginUserSession();
        }

        /// <summary>
        /// Only a DoNotPostToSaleAccount value of exactly 1 selects the sales round-off account
        /// from the general settings. A value of 0 or any other value assigns the header's
        /// ContraAccount instead. The ContraAccount used is whatever the header holds at the time
        /// of the call; a later change of contra account does not carry over unless this method
        /// runs again.
        /// </summary>
        public void SetRoundoffAccountByLoginUserSession()
        {
            // Settings come from the static login session. If that property is null, reading
            // DoNotPostToSaleAccount on the next line throws a NullReferenceException.
            GeneralSettingsRoundoffSettingsData genSettings = LoginUserSession._getGeneralSettingsData;
            if (genSettings.DoNotPostToSaleAccount == 1)
            {
                _headerData.RoundoffAccount = genSettings.SalesRoundoffAccount;
            }
            else
            {
                _headerData.RoundoffAccount = _headerData.ContraAccount;
            }

        }

        //Header Details
        private void FillHeaderMasterDataByLoginSession()
        {
            // No branches are loaded. The list is only reset to empty, replacing the instance
            // created by the field initializer.
            BranchList = new List<PartyMstData>();
            // Each party group id leads to two separate helper calls, one for each list, and both
            // results are appended with AddRange. Running this method a second time would add
            // every party again, because neither list is cleared first.
            foreach (int id in new MstTypeGroup().PartiesGroup)
            {
                PartyList.AddRange(lh.GetTop50PartyMstDataList(id));
                FinancerAccountList.AddRange(lh.GetTop50PartyMstDataList(id));
            }

            // Contra accounts are taken only from revenue accounts, limited by the helper to its
            // top 50 entries.
            ContraAccountList = lh.GetTop50PartyMstDataList(MstTypeId.RevenueAccounts);

            // From here on, each list is replaced by a new result instead of appended to, so
            // repeated calls do not make these lists grow.
            TaxTypeList = lh.GetCommonMstDataList(MstTypeId.GeneralTaxType);

            PriceListList = lh.GetCommonMstDataList(MstTypeId.PriceList);
            VoucherTypeList = lh.GetCommonMstDataList(MstTypeId.VoucherType);
            LocationList = lh.GetCommonMstDataList(MstTypeId.Location);
            AgentList = lh.GetCommonMstDataList(MstTypeId.AutoAgent);
            TransporterList = lh.GetCommonMstDataList(MstTypeId.AutoTransporter);
            ExecutiveList = lh.GetCommonMstDataList(MstTypeId.AutoExecutive);


            UnitList = lh.GetCommonMstDataList(MstTypeId.Unit);
            SizeList = lh.GetCommonMstDataList(MstTypeId.Size);

            TaxClassList = lh.GetCommonMstDataList(MstTypeId.TaxClass);
            VehicleModelList = lh.GetCommonMstDataList((MstTypeId.AutoVehicleModel));

            // StorageBinList and ProductList are set to empty lists, not loaded. Code that reads
            // them afterwards gets no entries rather than null.
            StorageBinList = new List<CommonMstData>();
            ProductList = new List<ItemMstData>();
            VehicleTypeList = lh.GetCommonMstDataList(MstTypeId.AutoVehicleType);

            DivisionList = lh.GetCommonMstDataList(MstTypeId.Divisions);
            ReasonList = lh.GetCommonMstDataList(MstTypeId.Reason);
            CostCentreList = lh.GetCommonMstDataList(MstTypeId.CostCentre);

        }
        /// <summary>
        /// Returns true when the summary balance covers the adjustments, equality included. For
        /// example, Balance 500 with Adjustments 500 gives true, and Balance 499.99 with
        /// Adjustments 500 gives false. The value is computed fresh from both summary objects on
        /// each call.
        /// </summary>
        public bool BillsAdjustmentsAmountValidation()
        {
            decimal Balance = this._footerData.Balance;
            decimal Adjustments = this._billsAdjustmentsSummaryData.Adjustments;
            if (Balance >= Adjustments)
            {
                return true;
            }
            else
                return false;
        }
        /// <summary>
        /// Builds a Header element with one HeaderData child whose attributes come from
        /// _headerData, the menu item id and the transaction id. Every navigation such as
        /// Branch.BaseData.Id or Location.Id is dereferenced directly, so a null selection throws a
        /// NullReferenceException. Many attributes are fixed: several ids are 0, ExchangeRate is 1,
        /// BRSStatus is empty and BRSClearDate is the session default date. DueDate is the clock
        /// time when the element is built, not the voucher date.
        /// </summary>
        public XElement GetHeaderDataXElement()
        {            
            XElement xElmntheader = new XElement("Header");
            XElement xElmntHeaderData = new XElement("HeaderData",
                                            new XAttribute("MenuItemId", this._menuItemId),
                                            new XAttribute("TransId", this._transId), 
                                            new XAttribute("Date", _headerData.DateAsyyyyMMdd),
                                            new XAttribute("DueDate", DateTime.Now),
                                            new XAttribute("BranchId", this._headerData.Branch.BaseData.Id),
                                            new XAttribute("LocationId", this._headerData.Location.Id),
                                            new XAttribute("WarehouseId", 0),
                                            new XAttribute("AccountId", this._headerData.Party.BaseData.Id),
                                            new XAttribute("ContraAccountId", this._headerData.ContraAccount.BaseData.Id),
                                            new XAttribute("VATAccountId", 0),
                                            new XAttribute("RoundoffAccountId", this._headerData.RoundoffAccount.BaseData.Id),
                                            new XAttribute("TaxTypeId", this._headerData.FinancerAccount.BaseData.Id),
                                            new XAttribute("PriceListId", this._headerData.PriceList.Id),
                                            new XAttribute("AgentId", this._headerData.Agent.Id),
                                            new XAttribute("TransporterId", this._headerData.Transporter.Id),
                                            new XAttribute("VoucherTypeId", this._headerData.VoucherType.Id),
                                            new XAttribute("ExecutiveId", this._headerData.Executive.Id),
                                            new XAttribute("DepartmentId", 0),
                                            new XAttribute("DivisionId", 0),
                                            new XAttribute("ProjectId", 0),
                                            new XAttribute("ProfitCentreId", 0),
                                            new XAttribute("CostCentreId", 0),
                                            new XAttribute("AreaId", this._headerData.EnqVNoTransId),
                                            new XAttribute("BeatId", 0),
                                            new XAttribute("RouteId", 0),
                                            new XAttribute("OrderVNoId", Convert.ToInt32(this._headerData.Inclusive)),
                                            new XAttribute("MRVNoId", this._headerData.Hypothecation),
                                            new XAttribute("RefBillNo", this._headerData.RefBillNo),
                                            new XAttribute("RefBillDate", this._headerData.RefBillDateAsString),
                                            new XAttribute("LRNo", this._headerData.LRNo),
                                            new XAttribute("LRDate", this._headerData.LRDateAsString),
                                            new XAttribute("Remarks", this._headerData.Remarks),
                                            new XAttribute("CSTAccountId", 0),
                                            new XAttribute("TaxClassId", this._headerData.TaxClass.Id),
                                            new XAttribute("ServiceTaxAccountId", 0),
                                            new XAttribute("BEDAccountId", 0),
                                            new XAttribute("EdCessAccountId", 0),
                                            new XAttribute("SHEdCessAccountId", 0),
                                            new XAttribute("Broker", this._headerData.Broker),
                                            new XAttribute("Waybill", this._headerData.Waybill),
                                            new XAttribute("Vehicle", this._headerData.Vehicle),
                                            new XAttribute("Driver", this._headerData.Driver),
                                            new XAttribute("CurrencyId", this._headerData.Currency.Id),
                                            new XAttribute("ExchangeRateTypeId", 0),
                                            new XAttribute("ExchangeRate", 1),
                                            new XAttribute("BinId", this._headerData.StorageBin.Id),
                                            new XAttribute("BRSStatus", string.Empty),
                                            new XAttribute("BRSClearDate", LoginUserSession._defaultDate)
                );
            // The single HeaderData element is wrapped in Header before it is returned, so callers
            // always receive the Header root.
            xElmntheader.Add(xElmntHeaderData);
            return xElmntheader;
        }

        /// <summary>
        /// Builds a Products element with one ProductsData child per vehicle row, skipping the last
        /// row. As it goes, it assigns each emitted row its running number through data.RNo.
        /// Location, executive and storage bin are read from the header for every row, so all rows
        /// carry the same values for those three.
        /// </summary>
        public XElement GetBodyDataXElement()
        {
            // rNo counts the rows already emitted and also acts as the stop condition, because it
            // is compared with the collection size.
            int rNo = 0;
            XElement xElmntbody = new XElement("Products");
            foreach (AutoSalesBodyData data in this._bodyDataSource)
            {
                // Because rNo rises once per emitted row, this condition lets through exactly the
                // first Count minus 1 rows. With 3 rows, rows 1 and 2 are emitted and the third is
                // skipped. With 1 or 0 rows nothing is emitted, since 0 is not less than 0 or
                // minus 1.
                if (rNo < this._bodyDataSource.Count - 1)
                {
                    rNo++;
                    // The number is written back onto the row object, so after a call the rows
                    // show the same RNo as the XML. The skipped last row keeps whatever RNo it had
                    // before.
                    data.RNo = rNo;
                    // UnitId is a fixed literal with CF 1, while Qty and QtyInBase are both taken
                    // from the row. The DueDate and Date1 to Date3 attributes take the current
                    // clock time.
                    XElement xElmntbodyData = new XElement("ProductsData",
                                            new XAttribute("MenuItemId", this._menuItemId),
                                            new XAttribute("TransId", this._transId),
                                            new XAttribute("RNo", rNo),
                                            new XAttribute("PendingId", data.PendingId),
                                            new XAttribute("ProductId", data.VehicleModel.Id),
                                            new XAttribute("ContraAccountId", data.ContraAccount.BaseData.Id),
                                            new XAttribute("UnitId", 10010100000052),
                                            new XAttribute("Qty", data.Qty),
                                            new XAttribute("QtyInBase", data.QtyInBase),
                                            new XAttribute("CF", 1),
                                            new XAttribute("FreeUnitId", 0),
                                            new XAttribute("FreeCF", 0),
                                            new XAttribute("FreeQty", 0),
                                            new XAttribute("MRP", data.MRP),
                                            new XAttribute("MRPAmount", 0.00),
                                            new XAttribute("Rate", data.Rate),
                                            new XAttribute("Gross", data.Gross),
                                            new XAttribute("DiscRate", data.DiscRate),
                                            new XAttribute("Disc", data.Disc),
                                            new XAttribute("AddlDiscRate", 0.00),
                                            new XAttribute("AddlDisc", 0.00),
                                            new XAttribute("GrossMinusDisc", data.GrossMinusDisc),
                                            new XAttribute("AssVal", data.AssVal),
                                            new XAttribute("ServiceTaxRate", data.STRate),
                                            new XAttribute("ServiceTax", data.ST),
                                            new XAttribute("BEDRate", data.Deductions),
                                            new XAttribute("BED", data.Charges),
                                            new XAttribute("EdCessRate", data.CessRate),
                                            new XAttribute("EdCess", data.Cess),
                                            new XAttribute("SHEdCessRate", 0),
                                            new XAttribute("SHEdCess", 0),
                                            new XAttribute("CSTRate", data.CSTRate),
                                            new XAttribute("CST", data.CST),
                                            new XAttribute("VATRate", data.VATRate),
                                            new XAttribute("VAT", data.VAT),
                                            new XAttribute("Net", data.Net),
                                            new XAttribute("LocationId", this._headerData.Location.Id),
                                            new XAttribute("WarehouseId", 0),
                                            new XAttribute("AgentId", 0),
                                            new XAttribute("TransporterId", 0),
                                            new XAttribute("ExecutiveId", this._headerData.Executive.Id),
                                            new XAttribute("DepartmentId", 0),
                                            new XAttribute("DivisionId", 0),
                                            new XAttribute("ProjectId", 0),
                                            new XAttribute("ProfitCentreId", 0),
                                            new XAttribute("CostCentreId", 0),
                                            new XAttribute("BinId", this._headerData.StorageBin.Id),
                                            new XAttribute("AreaId", data.VehicleType.Id),
                                            new XAttribute("BeatId", 0),
                                            new XAttribute("RouteId", 0),
                                            new XAttribute("LineInfo", data.LineInfo),
                                            new XAttribute("SizeId", data.Size.Id),
                                            new XAttribute("ColorId", data.Color.Id),
                                            new XAttribute("DueDate", DateTime.Now),
                                            new XAttribute("Narration1", data.Narration),
                                            new XAttribute("Narration2", string.Empty),
                                            new XAttribute("Narration3", string.Empty),
                                            new XAttribute("Narration4", string.Empty),
                                            new XAttribute("Narration5", string.Empty),
                                            new XAttribute("Date1", DateTime.Now),
                                            new XAttribute("Date2", DateTime.Now),
                                            new XAttribute("Date3", DateTime.Now),
                                            new XAttribute("CustomsDutyRate", 0M),
                                            new XAttribute("CustomsDuty", 0M),
                                            new XAttribute("AddlDutyRate", 0M),
                                            new XAttribute("AddlDuty", 0M),
                                            new XAttribute("TypeId", 0),
                                            new XAttribute("SubTypeId", 0),
                                            new XAttribute("StyleId", 0),
                                            new XAttribute("VariantId", 0),
                                            new XAttribute("MarginRate", 0M),
                                            new XAttribute("SDiscRate", 0M),
                                            new XAttribute("RackId", 0),
                                            new XAttribute("StyleNo", string.Empty),
                                            new XAttribute("UPLUG", 0)
                );
                    // Only rows that pass the count check are added, so the order of children
                    // matches the order of the collection.
                    xElmntbody.Add(xElmntbodyData);
                }
            }

            // Returns the Products element even when it has no children, for example when only the
            // seeded row exists.
            return xElmntbody;
        }
        /// <summary>
        /// Builds an AutoProducts element from _autoBodyDataSource using the same skip-last-row
        /// rule and the same RNo write-back as GetBodyDataXElement. Each child carries the product
        /// id, quantity, rate, discount, tax and net values, plus service tax and cess.
        /// Product.BaseData is dereferenced directly, so a row with no product set throws a
        /// NullReferenceException.
        /// </summary>
        public XElement GetAutoProductsDataXElement()
        {
            int rNo = 0;
            XElement xElmntbody = new XElement("AutoProducts");
            foreach (AutoProductsBodyData data in this._autoBodyDataSource)
            {
                // Same counting guard as in GetBodyDataXElement: with 4 rows, rows 1 to 3 are
                // emitted and the last is left out.
                if (rNo < this._autoBodyDataSource.Count - 1)
                {
                    rNo++;
                    // The running number is stored on the row before its element is built, so rows
                    // that are left out keep their earlier RNo.
                    data.RNo = rNo;
                    XElement xElmntbodyData = new XElement("AutoProductsData",
                                            new XAttribute("MenuItemId", this._menuItemId),
                                            new XAttribute("TransId", this._transId),
                                            new XAttribute("RNo", rNo),
                                            new XAttribute("ProductId", data.Product.BaseData.Id),
                                            new XAttribute("Qty", data.Qty),
                                            new XAttribute("Rate", data.Rate),
                                            new XAttribute("Gross", data.Gross),
                                            new XAttribute("DiscRate", data.DiscRate),
                                            new XAttribute("Disc", data.Disc),
                                            new XAttribute("AssVal", data.AssVal),
                                            new XAttribute("CSTRate", data.CSTRate),
                                            new XAttribute("CST", data.CST),
                                            new XAttribute("VATRate", data.VATRate),
                                            new XAttribute("VAT", data.VAT),
                                            new XAttribute("Net", data.Net),
                                            new XAttribute("Narration", data.Narration),
                                            new XAttribute("ServiceTaxRate", data.STRate),
                                            new XAttribute("ServiceTax", data.ST),
                                            new XAttribute("CessRate", data.CessRate),
                                            new XAttribute("Cess", data.Cess)
                );
                    // Children are appended in collection order, one per emitted row.
                    xElmntbody.Add(xElmntbodyData);
                }
            }

            // Returns the AutoProducts element, which may be empty when the collection has only
            // one row.
            return xElmntbody;

        }

        /// <summary>
        /// Uses the same element names and the same skip-last-row rule as
        /// GetAutoProductsDataXElement, but each row stops at Narration and leaves out
        /// ServiceTaxRate, ServiceTax, CessRate and Cess. It also writes the running number back to
        /// each emitted row.
        /// </summary>
        public XElement GetProductsDataXElementRowWiseSalesInvoiceMultiple()
        {
            XElement xElmntbody = new XElement("AutoProducts");
            int rNo = 0;
            foreach (AutoProductsBodyData data in this._autoBodyDataSource)
            {
                // With 2 rows, only the first is emitted with RNo 1, and the second is skipped by
                // this check.
                if (rNo < this._autoBodyDataSource.Count - 1)
                {
                    rNo++;
                    data.RNo = rNo;
                    XElement xElmntbodyData = new XElement("AutoProductsData",
                        new XAttribute("MenuItemId", this._menuItemId),
                        new XAttribute("TransId", this._transId),
                        new XAttribute("RNo", rNo),
                        new XAttribute("ProductId", data.Product.BaseData.Id),
                        new XAttribute("Qty", data.Qty),
                        new XAttribute("Rate", data.Rate),
                        new XAttribute("Gross", data.Gross),
                        new XAttribute("DiscRate", data.DiscRate),
                        new XAttribute("Disc", data.Disc),
                        new XAttribute("AssVal", data.AssVal),
                        new XAttribute("CSTRate", data.CSTRate),
                        new XAttribute("CST", data.CST),
                        new XAttribute("VATRate", data.VATRate),
                        new XAttribute("VAT", data.VAT),
                        new XAttribute("Net", data.Net),
                        new XAttribute("Narration", data.Narration));
                    xElmntbody.Add(xElmntbodyData);
                }
            }
            // The returned AutoProducts element holds one AutoProductsData child per emitted row,
            // in the order of the collection.
            return xElmntbody;

        }

    }
}
