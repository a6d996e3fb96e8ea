using TalleTor.Constants;
using TalleTor.DataModel;
using TalleTor.Helpers;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Xml.Linq;
using TalleTor.FusilEnums;
using PrivoLia.AutoModel;
using PrivoLia.TransactionsModel;

namespace PrivoLia
{
    /// <summary>
    /// The job card invoice: header, spare (invoice) lines, labour lines, charges and deductions,
    /// and the footer that totals them; it builds the XML sections saved to the database and
    /// refills itself from job-card or saved-invoice XML, as ImportAutoServiceViewModel does for
    /// the import screen.
    /// </summary>
    public class AutoServiceViewModel
    {
        #region Variables

        public int _menuItemId;
        public long _transId = 0;
        public long _pendingId = 0;
        public JobcardInvoiceHeaderData _headerData;
        public AutoServiceChargesDeductionSummaryData _footerData;
        public ObservableCollection<JobcardInvoiceBodyData> _invoiceBodyDataSource;
        public ObservableCollection<JobcardInvoiceNonInventoryProductsBodyData> _labourBodyDataSource;
        public ObservableCollection<AutoServiceChargesDeductionSummaryData> _footerDataSource, _footerLabourDataSource;
        public ObservableCollection<ChargesDeductionData> _chargesDeductionDataSource;
        public ObservableCollection<PaymentsData> _paymentsDataSource;
        public ObservableCollection<BillsAdjustmentsData> _billsAdjustmentsDataSource;
        public List<CommonMstData> BranchList, ContraAccountList, LabourContraAccountList, LocationList, TaxClassList, PriceListList, VoucherTypeList, ExecutiveList, ReasonsList, ServiceTypeList,
                                   ServiceExecutiveList, IssueTypeList, ClaimList, FuelStatusList, VehicleList, ProductList;
        public List<CommonMstData> ProductAliasList = new List<CommonMstData>();
        public List<ItemMstData> NonInventoryProductList;
        public List<PartyMstData> PartyList = new List<PartyMstData>();
        public List<CommonMstData> CashAccountList;
        public List<string> JobcardList = new List<string>();
        public List<CommonMstData> StorageBinList;
        public List<CommonMstData> DocumentStructuresList;
        public List<CommonMstData> InsuranceCompanyAccountList;

        public List<MstType> RoundoffTypeList;
        public List<CommonMstData> SupAccList;

        public List<CommonMstData> AgentList, TransporterList, DivisionList, CostCentresList;
        public bool checking = false;
        public int _baseMenuItemId = 0;
        private ListHelper lh;
        private VoucherDataHelper vdh;

        public AutoServiceViewModel(int menuItemId)
        {

            lh = new ListHelper();
            vdh = new VoucherDataHelper();
            _menuItemId = menuItemId;
            _baseMenuItemId = lh.GetBaseMenuItemId(_menuItemId);
            _headerData = new JobcardInvoiceHeaderData(this);
            _invoiceBodyDataSource = new ObservableCollection<JobcardInvoiceBodyData>();

            // The grid always starts with one empty trailing row; several loops below treat the
            // last row as that blank entry row and skip it.
            _invoiceBodyDataSource.Add(new JobcardInvoiceBodyData(this));
            _labourBodyDataSource = new ObservableCollection<JobcardInvoiceNonInventoryProductsBodyData>();
            _labourBodyDataSource.Add(new JobcardInvoiceNonInventoryProductsBodyData(this));
            _footerData = new AutoServiceChargesDeductionSummaryData(this);
            _footerDataSource = new ObservableCollection<AutoServiceChargesDeductionSummaryData>();
            _footerLabourDataSource = new ObservableCollection<AutoServiceChargesDeductionSummaryData>();
            // The footer collection holds the same _footerData instance, so totals written to
            // _footerData show in the bound footer grid.
            _footerDataSource.Add(_footerData);
            _footerLabourDataSource.Add(_footerData);
            _chargesDeductionDataSource = new ObservableCollection<ChargesDeductionData>();
            _chargesDeductionDataSource.Add(new ChargesDeductionData(_headerData.Date, 1, _headerData.TaxClass, "2"));
            _paymentsDataSource = new ObservableCollection<PaymentsData>();
            _billsAdjustmentsDataSource = new ObservableCollection<BillsAdjustmentsData>();

            // Master lists must be loaded before the roundoff account is set, since the else
            // branch copies the header contra account.
            FillHeaderDataByLoginSession();
            SetRoundoffAccountByLoginUserSession();
        }

        /// <summary>
        /// Chooses the roundoff ledger account: the configured sales roundoff account when
        /// DoNotPostToSaleAccount is 1, otherwise the header contra account.
        /// </summary>
        public void SetRoundoffAccountByLoginUserSession()
        {
            GeneralSettingsRoundoffSettingsData roundoffSettingsData = LoginUserSession._getGeneralSettingsData;
            if (roundoffSettingsData.DoNotPostToSaleAccount == 1)
            {
                _headerData.RoundoffAccount = roundoffSettingsData.SalesRoundoffAccount;
            }
            else
            {
                // Only the BaseData inside the existing RoundoffAccount object is replaced here,
                // so RoundoffAccount itself must already be non-null.
                _headerData.RoundoffAccount.BaseData = _headerData.ContraAccount;
            }
        }

        #endregion "Variables"

        public void FillHeaderDataByLoginSession()
        {
            InsuranceCompanyAccountList = new List<CommonMstData>();
            BranchList = lh.GetTop50MastersFromDataBase(MstTypeId.Branch, MasterType.Common);

            // Parties of every type in the group are appended to one list; the list is created at
            // declaration and not cleared here, so calling this twice duplicates entries.
            foreach (int partyType in new MstTypeGroup().PartiesGroup)
            {
                PartyList.AddRange(lh.GetTop50PartyMstDataList(partyType));
            }

            // Contra and labour contra lists are loaded from the same sales-account master type,
            // so both dropdowns offer the same accounts.
            ContraAccountList = lh.GetTop50MastersFromDataBase(MstTypeId.SalesAccount, MasterType.Account);
            LabourContraAccountList = lh.GetTop50MastersFromDataBase(MstTypeId.SalesAccount, MasterType.Account);
            DocumentStructuresList = lh.GetCommonMstDataList(MstTypeId.DocumentStructure);
            LocationList = lh.GetCommonMstDataList(MstTypeId.Location);
            TaxClassList = lh.GetCommonMstDataList(MstTypeId.TaxClass);
            PriceListList = lh.GetCommonMstDataList(MstTypeId.PriceList);
            VoucherTypeList = lh.GetCommonMstDataList(MstTypeId.VoucherType);
            ExecutiveList = lh.GetCommonMstDataList(MstTypeId.Executive);
            ReasonsList = lh.GetCommonMstDataList(MstTypeId.Reasons);
            // Product, vehicle, issue type and roundoff type lists start empty here and must be
            // filled elsewhere before lookups against them can match.
            ProductList = new List<CommonMstData>();
            ServiceExecutiveList = lh.GetCommonMstDataList(MstTypeId.ServiceExecutive);
            ClaimList = lh.GetCommonMstDataList(MstTypeId.Claim);
            CashAccountList = lh.GetTop50MastersFromDataBase(new MstTypeGroup().CashBankODAccountsGroup, MasterType.Account);
            SupAccList = lh.GetTop50MastersFromDataBase(MstTypeId.SupAcc, MasterType.Account);
            VehicleList = new List<CommonMstData>();
            IssueTypeList = new List<CommonMstData>();
            RoundoffTypeList = new List<MstType>();
            StorageBinList = lh.GetCommonMstDataList(MstTypeId.StorageBin);
            AgentList = lh.GetCommonMstDataList(MstTypeId.Agent);
            TransporterList = lh.GetCommonMstDataList(MstTypeId.Transporter);
            DivisionList = lh.GetCommonMstDataList(MstTypeId.Division);
            CostCentresList = lh.GetCommonMstDataList(MstTypeId.CostCentre);
        }

        /// <summary>
        /// Resets the grid to a single blank row and clears the vehicle, service and insurance
        /// fields when the job card selection changes; branch, accounts and other session defaults
        /// are kept.
        /// </summary>
        public void ClearingValuesWhenSelectionChanged()
        {
            _invoiceBodyDataSource.Clear();
            _invoiceBodyDataSource.Add(new JobcardInvoiceBodyData(this));
            _headerData.EngNo = string.Empty;
            _headerData.ChassisNo = string.Empty;
            _headerData.ServiceType = null;
            _headerData.ServiceExecutive = null;
            _headerData.ServiceExecutive1 = null;
            _headerData.ServiceExecutive2 = null;
            _headerData.ServiceExecutive3 = null;
            _headerData.ServiceExecutive4 = null;
            _headerData.ServiceExecutive5 = null;
            _headerData.Mileage = string.Empty;
            _headerData.CurrentKms = 0;
            _headerData.NextServiceKms = 0;
            _headerData.AvgKmsPerDay = 0;
            _headerData.CouponNo = string.Empty;
            _headerData.Vehicle = null;
            // Vehicle and document structure are set to null and then to a fresh empty object,
            // which raises two change notifications and leaves a non-null value with Id 0 for
            // later Id checks.
            _headerData.Vehicle = new CommonMstData();
            _headerData.Customer = new CommonMstData();
            _headerData.DocumentStructure = null;
            _headerData.DocumentStructure = new CommonMstData();
            _headerData.MobileNo = string.Empty;
            _headerData.DeliveryDate = System.DateTime.Now;
            _headerData.DeliveryTime = string.Empty;
            _headerData.Remarks = string.Empty;
            _headerData.RefBillNo = string.Empty;
            _headerData.InsuranceCompany = string.Empty;
            _headerData.InsurancePolicyNo = string.Empty;
            _headerData.InsuranceInfo1 = string.Empty;
            _headerData.InsuranceInfo2 = string.Empty;
            _headerData.InsuranceType = string.Empty;
            _headerData.InsurancePremium = 0;
            _headerData.InsuranceValue = 0;
            _headerData.InsuranceDueDate = LoginUserSession._defaultDate;
           
            // Totals are recomputed so the footer reflects the now-empty grid.
            UpdateSummaryDataForJI();
        }

        /// <summary>
        /// Builds the filter sent when fetching job card data, carrying the menu ids of every
        /// related service document so the lookup can find linked bookings, spares movements and
        /// invoices for this job card.
        /// </summary>
        public XElement GetFilterXElement()
        {
            XElement filterXEle = new XElement("Voucher",
                                      new XElement("VoucherData",
                                        new XAttribute("Date", _headerData.DateAsyyyyMMdd),
                                        new XAttribute("JCBMenuItemId", Convert.ToInt32(MenuItemId.JobCardBooking)),
                                        new XAttribute("SparesRequestMenuItemId", Convert.ToInt32(MenuItemId.SparesRequest)),
                                        new XAttribute("SparesIssuesMenuItemId", Convert.ToInt32(MenuItemId.SparesIssues)),
                                        new XAttribute("ICEMenuItemId", Convert.ToInt32(MenuItemId.ICE)),
                                        new XAttribute("SparesReturnsMenuItemId", Convert.ToInt32(MenuItemId.SparesReturns)),
                                        new XAttribute("JobcardInvoiceMenuItemId", Convert.ToInt32(MenuItemId.JobCardInvoice)),
                                        new XAttribute("WCMenuItemId", Convert.ToInt32(MenuItemId.WarehouseConsumption)),
                                        new XAttribute("JobcardNo", _headerData.JobcardNo),
                                        new XAttribute("BranchId", _headerData.Branch.Id),
                                        new XAttribute("JobcardTransId", _headerData.JobcardTransId),
                                           new XAttribute("CloseJobCardOnProforma", Convert.ToInt32(LoginUserOptions.CloseJobCardOnProforma)),
                                              new XAttribute("PJIMenuItemId", Convert.ToInt32(MenuItemId.PJI))
                                        )
                                     );

            return filterXEle;
        }

        /// <summary>
        /// Smaller filter used when only proforma job card invoices (PJI) for this job card are
        /// needed.
        /// </summary>
        public XElement GetFilterXElementForPJI()
        {
            XElement filterXEle = new XElement("Voucher",
                                    new XElement("VoucherData",
                                          new XAttribute("Date", _headerData.DateAsyyyyMMdd),
                                              new XAttribute("PJIMenuItemId", Convert.ToInt32(MenuItemId.PJI)),
                                                    new XAttribute("JobcardNo", _headerData.JobcardNo),
                                        new XAttribute("BranchId", _headerData.Branch.Id),
                                        new XAttribute("JobcardTransId", _headerData.JobcardTransId)
                                        )
                                     );

            return filterXEle;
        }

        /// <summary>
        /// Builds the invoice header row. Several database columns are reused for other values, and
        /// the edit loaders read them back from the same columns, so both sides must change
        /// together.
        /// </summary>
        public XElement GetHeaderDataXElementForJI()
        {
            XElement headerXEle = new XElement("Header");
            XElement headerDataXEle = new XElement("HeaderData",
                                            new XAttribute("MenuItemId", _menuItemId),
                                            new XAttribute("TransId", _transId),
                                            new XAttribute("Date", _headerData.DateAsyyyyMMdd),
                                            new XAttribute("DueDate", _headerData.InsuranceDueDateAsyyyyMMdd),
                                            new XAttribute("BranchId", _headerData.Branch.Id),
                                            new XAttribute("LocationId", _headerData.Location.Id),
                                            new XAttribute("AccountId", _headerData.Customer.Id),
                                            new XAttribute("ContraAccountId", _headerData.ContraAccount.Id),
                                            new XAttribute("VATAccountId", _headerData.VATAccount.BaseData.Id),
                                            new XAttribute("RoundoffAccountId", _headerData.RoundoffAccount.BaseData.Id),
                                            new XAttribute("VoucherTypeId", _headerData.VoucherType.Id),
                                            new XAttribute("ExecutiveId", _headerData.Executive.Id),
                                            new XAttribute("DepartmentId", 0),
                                            new XAttribute("DivisionId", _headerData.Division.Id),
                                            new XAttribute("ProjectId", _headerData.CashAccount.Id),
                                            new XAttribute("ProfitCentreId", _headerData.LabourContraAccount.Id),
                                            new XAttribute("CostCentreId", _headerData.CostCentre.Id),
                                            new XAttribute("WarehouseId", 0),
                                            new XAttribute("AreaId", 0),
                                            new XAttribute("BeatId", 0),
                                            new XAttribute("RouteId", 0),
                                            new XAttribute("TaxTypeId", _headerData.DocumentStructure != null ? _headerData.DocumentStructure.Id : 0),
                                            new XAttribute("PriceListId", _headerData.PriceList.Id),
                                            new XAttribute("AgentId", _headerData.Agent.Id),
                                            new XAttribute("TransporterId", _headerData.Transporter.Id),
                                            new XAttribute("OrderVNoId", Convert.ToInt32(_headerData.Inclusive)),
                                            new XAttribute("MRVNoId", 0),
                                            new XAttribute("RefBillNo", _headerData.RefBillNo),
                                            new XAttribute("RefBillDate", _headerData.RefBillDateAsString),
                                            new XAttribute("LRNo", string.Empty),
                                            new XAttribute("LRDate", _headerData.NextServiceDateAsyyyyMMdd),
                                            new XAttribute("Remarks", _headerData.Remarks),
                                            new XAttribute("CSTAccountId", 0),
                                            new XAttribute("TaxClassId", _headerData.TaxClass.Id),
                                            new XAttribute("ServiceTaxAccountId", 0),
                                            new XAttribute("BEDAccountId", _headerData.InsuranceCompanyAccount.Id),
                                            new XAttribute("EdCessAccountId", 0),
                                            new XAttribute("SHEdCessAccountId", 0),
                                            new XAttribute("Broker", _headerData.DaysForNextService),
                                            new XAttribute("Waybill", _headerData.Waybill),
                                            new XAttribute("Vehicle", _headerData.Vehicles),
                                            new XAttribute("Driver", _headerData.Driver),
                                            new XAttribute("CurrencyId", _headerData.Currency.Id),
                                            new XAttribute("ExchangeRateTypeId", 0),
                                            new XAttribute("ExchangeRate", 1),
                                            new XAttribute("BinId", _headerData.StorageBin.Id),
                                            new XAttribute("BRSStatus", string.Empty),
                                            new XAttribute("BRSClearDate", LoginUserSession._defaultDate)
                                    );

            headerXEle.Add(headerDataXEle);
            return headerXEle;
        }

        /// <summary>
        /// Builds the service header row. Most job-card fields are written as zero or empty because
        /// they belong to the job card itself; this row carries the service executives, kilometre
        /// readings and fuel status.
        /// </summary>
        public XElement GetServiceHeaderDataXElementForJI()
        {
            XElement serviceheaderXEle = new XElement("ServiceHeader");
            XElement serviceheaderDataXEle = new XElement("ServiceHeaderData",
                                            new XAttribute("MenuItemId", _menuItemId),
                                            new XAttribute("TransId", _transId),
                                            new XAttribute("Date", _headerData.InsuranceDueDateAsyyyyMMdd),
                                            new XAttribute("BranchId", 0),
                                            new XAttribute("ExecutiveId", 0),
                                            new XAttribute("PriceListId", 0),
                                            new XAttribute("AgentId", 0),
                                            new XAttribute("TransporterId", 0),
                                            new XAttribute("VoucherTypeId", 0),
                                            new XAttribute("ServiceExecutiveId", _headerData.ServiceExecutive.Id),
                                            new XAttribute("ServiceExecutiveId1", _headerData.ServiceExecutive1.Id),
                                            new XAttribute("ServiceExecutiveId2", _headerData.ServiceExecutive2.Id),
                                            new XAttribute("ServiceExecutiveId3", _headerData.ServiceExecutive3.Id),
                                            new XAttribute("ServiceExecutiveId4", _headerData.ServiceExecutive4.Id),
                                            new XAttribute("ServiceExecutiveId5", _headerData.ServiceExecutive5.Id),
                                            new XAttribute("RefBillNo", string.Empty),
                                            new XAttribute("JobcardNo", string.Empty),
                                            new XAttribute("VehicleId", 0),
                                            new XAttribute("VehicleTypeId", 0),
                                            new XAttribute("ManufacturerId", 0),
                                            new XAttribute("ModelId", 0),
                                            new XAttribute("EngNo", string.Empty),
                                            new XAttribute("ChassisNo", string.Empty),
                                            new XAttribute("ServiceTypeId", 0),
                                            new XAttribute("CouponNo", string.Empty),
                                            new XAttribute("NextServiceKms", _headerData.NextServiceKms),
                                            new XAttribute("Mailage", _headerData.Mileage),
                                            new XAttribute("FuelStatus", _headerData.FuelStatus.Id),
                                            new XAttribute("CustomerId", 0),
                                            new XAttribute("MobileNo", string.Empty),
                                            new XAttribute("Address", string.Empty),
                                            new XAttribute("PhoneNo", string.Empty),
                                            new XAttribute("Email", string.Empty),
                                            new XAttribute("DeliveryDate", _headerData.NextServiceDateAsyyyyMMdd),
                                            new XAttribute("DeliveryTime", string.Empty),
                                            new XAttribute("TaxClassId", _headerData.JobcardTransId),
                                            new XAttribute("CurrentKms", _headerData.CurrentKms),
                                            new XAttribute("AvgKmsPerDay", _headerData.AvgKmsPerDay),
                                            new XAttribute("Remarks", string.Empty),
                                            new XAttribute("Advance", 0)
                                    );
            serviceheaderXEle.Add(serviceheaderDataXEle);
            return serviceheaderXEle;
        }

        /// <summary>
        /// Builds one Body row for each grid line that has a product name and a positive Qty; the
        /// blank trailing row and zero-quantity lines are left out.
        /// </summary>
        public XElement GetProductsDataXElementRowWiseForJI()
        {
            XElement productdataXEle = new XElement("Body");
            int index = 0;

            foreach (JobcardInvoiceBodyData bodyData in _invoiceBodyDataSource)
            {
                if (!string.IsNullOrEmpty(bodyData.Product.Name) && bodyData.Qty > 0)
                {
                    index++;
                    // RNo is written back to the row so other sections built after this use the
                    // same numbering; GetSparesIssueTypeInfoDataXElementRowWise repeats the same
                    // filter so the numbers match.
                    bodyData.RNo = index;
                    XElement dataXEle = new XElement("BodyData",
                                        new XAttribute("MenuItemId", _menuItemId),
                                        new XAttribute("TransId", _transId),
                                        new XAttribute("RNo", index),
                                        new XAttribute("ProductId", bodyData.Product.Id),
                                        new XAttribute("ContraAccountId", bodyData.ContraAccount.Id),
                                        new XAttribute("UnitId", bodyData.Unit.Id),
                                        new XAttribute("IssQty", bodyData.IssuedQty),
                                        new XAttribute("RetQty", bodyData.ReturnedQty),
                                        new XAttribute("Qty", bodyData.Qty),
                                        new XAttribute("CF", 1),
                                        new XAttribute("FreeUnitId", 0),
                                        new XAttribute("FreeCF", 0),
                                        new XAttribute("FreeQty", 0),
                                        new XAttribute("SizeId", 0),
                                        new XAttribute("ColorId", 0),
                                        new XAttribute("MRP", 0),
                                        new XAttribute("MRPAmount", 0),
                                        new XAttribute("Rate", bodyData.Rate),
                                        new XAttribute("Gross", bodyData.Gross),
                                        new XAttribute("DiscRate", bodyData.DiscRate),
                                        new XAttribute("Disc", bodyData.Disc),
                                        new XAttribute("AddlDiscRate", bodyData.LCDiscRate),
                                        new XAttribute("AddlDisc", bodyData.LCDisc),
                                        new XAttribute("GrossMinusDisc", bodyData.GrossMinusDisc),
                                        new XAttribute("AssVal", bodyData.AssVal),
                                        new XAttribute("ServiceTaxRate", bodyData.STRate),
                                        new XAttribute("ServiceTax", bodyData.ST),
                                        new XAttribute("BEDRate", bodyData.LCAssVal),
                                        new XAttribute("BED", bodyData.LCNet),
                                        new XAttribute("EdCessRate", bodyData.EdCessRate),
                                        new XAttribute("EdCess", bodyData.EdCess),
                                        new XAttribute("SHEdCessRate", bodyData.SHEdCessRate),
                                        new XAttribute("SHEdCess", bodyData.SHEdCess),
                                        new XAttribute("CSTRate", 0),
                                        new XAttribute("CST", 0),
                                        new XAttribute("VATRate", bodyData.VATRate),
                                        new XAttribute("VAT", bodyData.VAT),
                                        new XAttribute("Net", bodyData.Net),
                                        new XAttribute("LocationId", 0),
                                        new XAttribute("WarehouseId", 0),
                                        new XAttribute("AgentId", 0),
                                        new XAttribute("TransporterId", 0),
                                        new XAttribute("ExecutiveId", bodyData.Executive.Id),
                                        new XAttribute("DepartmentId", 0),
                                        new XAttribute("DivisionId", 0),
                                        new XAttribute("ProjectId", 0),
                                        new XAttribute("ProfitCentreId", 0),
                                        new XAttribute("CostCentreId", 0),
                                        new XAttribute("BinId", _headerData.StorageBin.Id),
                                        new XAttribute("AreaId", 0),
                                        new XAttribute("BeatId", 0),
                                        new XAttribute("RouteId", 0),
                                        new XAttribute("LineInfo", bodyData.LineInfo),
                                        new XAttribute("PendingId", bodyData.PendingId),
                                        new XAttribute("ClaimId", bodyData.Claim.Id),
                                        new XAttribute("DueDate", System.DateTime.Now.ToString("yyyy-MM-dd")),
                                        new XAttribute("IssueTypeId", bodyData.IssueType.Id),
                                        new XAttribute("Narration1", string.Empty),
                                        new XAttribute("Narration2", string.Empty),
                                        new XAttribute("Narration3", string.Empty),
                                        new XAttribute("Narration4", string.Empty),
                                        new XAttribute("Narration5", string.Empty),
                                        new XAttribute("Date1", System.DateTime.Now),
                                        new XAttribute("Date2", System.DateTime.Now),
                                        new XAttribute("Date3", System.DateTime.Now),
                                        new XAttribute("CustomsDutyRate", bodyData.LCSTRate),
                                        new XAttribute("CustomsDuty", bodyData.LCST),
                                        new XAttribute("AddlDutyRate", bodyData.LabourChargesRate),
                                        new XAttribute("AddlDuty", bodyData.LCGross),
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
                    productdataXEle.Add(dataXEle);
                }
            }

            return productdataXEle;
        }

        /// <summary>
        /// Writes issue type, claim and issued and returned quantities per line, using the same row
        /// filter and numbering as the Body section so the RNo values match.
        /// </summary>
        public XElement GetSparesIssueTypeInfoDataXElementRowWise()
        {
            XElement sparesIssueTypeInfoDataXEle = new XElement("SparesIssueTypeInfo");
            int index = 0;
            foreach (JobcardInvoiceBodyData bodyData in _invoiceBodyDataSource)
            {
                if (!string.IsNullOrEmpty(bodyData.Product.Name) && bodyData.Qty > 0)
                {
                    index++;
                    bodyData.RNo = index;
                    XElement dataXEle = new XElement("SparesIssueTypeInfoData",
                                        new XAttribute("MenuItemId", _menuItemId),
                                        new XAttribute("TransId", _transId),
                                        new XAttribute("RNo", index),
                                        new XAttribute("IssueTypeId", bodyData.IssueType.Id),
                                        new XAttribute("ClaimId", bodyData.Claim.Id),
                                        new XAttribute("IssQty", bodyData.IssuedQty),
                                        new XAttribute("RetQty", bodyData.ReturnedQty)
                        );
                    sparesIssueTypeInfoDataXEle.Add(dataXEle);
                }
            }
            return sparesIssueTypeInfoDataXEle;
        }

        /// <summary>
        /// Builds the summary row. Part totals, labour totals (LCGross, LCNet and the like) and
        /// Amount are summed into single Gross, AssVal and Net figures.
        /// </summary>
        public XElement GetSummaryDataXElement()
        {
            XElement summaryXEle = new XElement("Summary");
            XElement summaryDataXEle = new XElement("SummaryData",
                                            new XAttribute("MenuItemId", _menuItemId),
                                            new XAttribute("TransId", _transId),
                                            new XAttribute("Qty", _footerData.Qty),
                                            new XAttribute("QtyInBase", _footerData.QtyInBase),
                                            new XAttribute("Gross", _footerData.Gross + _footerData.LCGross + _footerData.Amount),
                                            new XAttribute("Disc", _footerData.Disc),
                                            new XAttribute("AddlDisc", _headerData.InsuranceCompanyAmount),
                                            new XAttribute("GrossMinusDisc", _footerData.GrossMinusDisc + _footerData.LCGross + _footerData.Amount),
                                            new XAttribute("AssVal", _footerData.AssVal + _footerData.LCAssVal + _footerData.Amount),
                                            new XAttribute("ServiceTax", _footerData.ST + _footerData.LCST + _footerData.LabourST),
                                            new XAttribute("BED", _footerData.Refund),
                                            new XAttribute("EdCess", _footerData.EdCess + _footerData.LabourEdCess),
                                            new XAttribute("SHEdCess", _footerData.LabourSHEdCess + _footerData.SHEdCess),
                                            new XAttribute("CST", 0),
                                            new XAttribute("VAT", _footerData.VAT),
                                            new XAttribute("AddlVAT", _footerData.LCDisc),
                                            new XAttribute("Net", _footerData.Net + _footerData.LabourNet + _footerData.LCNet),
                                            new XAttribute("Charges", _footerData.Charges),
                                            new XAttribute("Deductions", _footerData.Deductions),
                                            new XAttribute("RoundoffTypeId", _footerData.RoundoffType.Id),
                                            new XAttribute("Roundoff", _footerData.Roundoff),
                                            new XAttribute("BillValue", _footerData.BillValue),
                                            new XAttribute("Payment", _footerData.Payments),
                                            new XAttribute("Adjusted", _footerData.Adjusted),
                                            new XAttribute("Balance", _footerData.Balance),
                                            new XAttribute("BillDiscRate", _footerData.BillDiscRate),
                                            new XAttribute("BillDisc", _footerData.BillDisc),
                                            new XAttribute("TDS",0),
                                            new XAttribute("OtherCosts",0)
                                    );

            summaryXEle.Add(summaryDataXEle);
            return summaryXEle;
        }

        /// <summary>
        /// Links this invoice to its source job card so the job card can be traced from the
        /// invoice.
        /// </summary>
        public XElement PrepareXelementForLinkedTransId()
        {
            XElement againesttranXEle = new XElement("AgainestTrans");
            XElement summaryDataXEle = new XElement("AgainestTransData",
                                            new XAttribute("MenuItemId", _menuItemId),
                                            new XAttribute("TransId", _transId),
                                            new XAttribute("LinkedTransId", _headerData.JobcardTransId)
                                    );

            againesttranXEle.Add(summaryDataXEle);
            return againesttranXEle;
        }

        /// <summary>
        /// Builds the open-balance rows for the customer, and for the insurer when the accident
        /// workflow applies. Nothing is written when no customer is selected.
        /// </summary>
        public XElement GetPendingBalanceDataXElement()
        {
            XElement pendingBalanceXEle = new XElement("Pending");
            if (_headerData.Customer.Id > 0)
            {
                int pendingTypeId = 0;
                // _pendingId is raised on every call; the insurer row takes the next number after
                // it, so the customer and insurer rows never share an id within one save.
                _pendingId++;
                decimal pendingBalance = 0.0m;
                if (LoginUserOptions.EnableAccidentalWorkflowInService)
                {
                    if (_headerData.DocumentStructure != null && _headerData.DocumentStructure.Id > 0)
                    {
                        long newPendingId = _pendingId + 1;

                        // With an insurance split the customer owes the bill less advance,
                        // adjustments, payments and the insurer share. Example: bill 10,000,
                        // advance 1,000, insurer 6,000 gives 3,000 due from the customer.
                        pendingBalance = _footerData.BillValue - _footerData.Advance - _footerData.Adjusted - _footerData.Payments - _headerData.InsuranceCompanyAmount;

                        // The insurer row is always written when a document structure is selected,
                        // even when the insurer amount is 0.
                        XElement dataXEle = new XElement("PendingData", 
                                            new XAttribute("MenuItemId", _menuItemId),
                                            new XAttribute("TransId", _transId),
                                            new XAttribute("PendingId", newPendingId),
                                            new XAttribute("RNo", 1),
                                            new XAttribute("PendingTypeId", (Convert.ToInt32(PendingType.SaleBooking))),
                                            new XAttribute("PendingBranchId", _headerData.Branch.Id),
                                            new XAttribute("PendingBaseId", _headerData.InsuranceCompanyAccount.Id),
                                            new XAttribute("PendingItemId", 0),
                                            new XAttribute("PendingToBranchId", 0),
                                            new XAttribute("PendingValue", _headerData.InsuranceCompanyAmount)
                                        );

                        pendingBalanceXEle.Add(dataXEle);
                    }
                    else
                    {
                        pendingBalance = _footerData.BillValue - _footerData.Advance - _footerData.Adjusted - _footerData.Payments;
                    }
                }
                else
                {
                    pendingBalance = _footerData.BillValue - _footerData.Advance - _footerData.Adjusted - _footerData.Payments;
                }

                if (pendingBalance != 0)
                {
                    // A positive balance is money owed by the customer; a negative one is money
                    // owed back to the customer.
                    if (pendingBalance > 0)
                    {
                        pendingTypeId = Convert.ToInt32(PendingType.SaleBooking);
                    }
                    else
                    {
                        pendingTypeId = Convert.ToInt32(PendingType.SaleBookingRefund);
                    }

                    // A refund balance is skipped when refund handling is on, either as a setting
                    // or from the loaded invoice, because GetLedgerDataXElement then posts the
                    // refund to the cash account instead.
                    if (pendingTypeId != Convert.ToInt32(PendingType.SaleBookingRefund) ||
                        (!LoginUserOptions.EnableRefundFunctionalityInJobcardInvoice && !_footerData.IsRefundFunctionality))
                    {
                        XElement dataXEle = new XElement("PendingData",
                                        new XAttribute("MenuItemId", _menuItemId),
                                        new XAttribute("TransId", _transId),
                                        new XAttribute("PendingId", _pendingId),
                                        new XAttribute("RNo", 1),
                                        new XAttribute("PendingTypeId", pendingTypeId),
                                        new XAttribute("PendingBranchId", _headerData.Branch.Id),
                                        new XAttribute("PendingBaseId", _headerData.Customer.Id),
                                        new XAttribute("PendingItemId", 0),
                                        new XAttribute("PendingToBranchId", 0),
                                        new XAttribute("PendingValue", Math.Abs(pendingBalance))
                                    );

                        pendingBalanceXEle.Add(dataXEle);
                    }
                }
            }
            return pendingBalanceXEle;
        }

        /// <summary>
        /// Writes stock issues only for inventory items and only for quantity not already issued on
        /// the job card. Example: Qty 5, issued 3, returned 1 gives an entry of 3.
        /// </summary>
        public XElement GetStockLedgerDataXElementRowWiseForOutputForJI()
        {
            XElement stockLedgerXEle = new XElement("StockLedger");
            int rNo = 0;
            foreach (JobcardInvoiceBodyData bodyData in _invoiceBodyDataSource)
            {
                // Skips the last row, the blank entry row; rNo counts the other rows whether or
                // not they produce an entry, so numbering follows grid position.
                if (rNo < _invoiceBodyDataSource.Count - 1)
                {
                    rNo++;
                    bool isNonInventory = false;
                    MstBaseUnitData baseUnitData = new MasterPropertiesHelper().GetMstBaseUnitDataByGivenId(bodyData.Product.Id);
                    if (baseUnitData != null)
                    {
                        if (baseUnitData.IsNonInventory > 0) isNonInventory = true;
                    }

                    if (!isNonInventory)
                    {
                        // When the invoiced quantity does not exceed issued less returned, stock
                        // was already moved by spares issues and no entry is written.
                        if (bodyData.Qty != 0 && bodyData.Qty > bodyData.IssuedQty - bodyData.ReturnedQty)
                        {
                            XElement dataXEle = new VoucherDataHelper().GetStockLedgerDataXElement(_menuItemId, _transId, rNo,
                                _headerData.DateAsyyyyMMdd, _headerData.Branch.Id, _headerData.Location.Id, bodyData.Product.Id, 0, 0,
                                bodyData.Qty - bodyData.IssuedQty + bodyData.ReturnedQty, bodyData.Gross, 0, 0, _headerData.StorageBin.Id, 0, string.Empty, 0);
                            stockLedgerXEle.Add(dataXEle);
                        }
                    }
                }
            }

            return stockLedgerXEle;
        }

        /// <summary>
        /// Sets off the open spares issue lines linked to invoice rows by the net quantity issued,
        /// issued less returned.
        /// </summary>
        public XElement GetPendingSetoffDataXElement()
        {
            XElement pendingSetoffXEle = new XElement("PendingSetoff");
            int rNo = 0;
            foreach (JobcardInvoiceBodyData bodyData in _invoiceBodyDataSource)
            {
                if (bodyData.PendingId > 0)
                {
                    rNo++;
                    XElement dataXEle = new XElement("PendingSetoffData",
                                        new XAttribute("PendingId", bodyData.PendingId),
                                        new XAttribute("MenuItemId", _menuItemId),
                                        new XAttribute("TransId", _transId),
                                        new XAttribute("RNo", rNo),
                                        new XAttribute("PendingSetoffValue", bodyData.IssuedQty - bodyData.ReturnedQty)
                                        );

                    pendingSetoffXEle.Add(dataXEle);
                }
            }
            return pendingSetoffXEle;
        }

        // posting to the ledger table ex. post to the sales doc to the ledger
        public XElement GetLedgerDataXElement()
        {
            XElement ledgerXEle = new XElement("Ledger");
            int sNo = 0;

            if (_footerData.Net != 0)
            {
                // Part sales, labour net and labour charge net post separately; the last two both
                // post to the labour contra account.
                vdh.AddLedgerDataXElement(ledgerXEle, _menuItemId, _transId, 0, _headerData.DateAsString, _headerData.Branch.Id,
                    _headerData.ContraAccount.Id, _headerData.Customer.Id, 0, _footerData.Net, _headerData.Remarks, 0, 0, _footerData.Net);
            }

            if (_footerData.LabourNet != 0)
            {
                vdh.AddLedgerDataXElement(ledgerXEle, _menuItemId, _transId, 0, _headerData.DateAsString, _headerData.Branch.Id,
                    _headerData.LabourContraAccount.Id, _headerData.Customer.Id, 0, _footerData.LabourNet, _headerData.Remarks, 0, 0, _footerData.LabourNet);
            }

            if (_footerData.LCNet != 0)
            {
                vdh.AddLedgerDataXElement(ledgerXEle, _menuItemId, _transId, 0, _headerData.DateAsString, _headerData.Branch.Id,
                    _headerData.LabourContraAccount.Id, _headerData.Customer.Id, 0, _footerData.LCNet, _headerData.Remarks, 0, 0, _footerData.LCNet);
            }

            if (_footerData.BillDisc != 0)
            {
                // Bill discount reverses the direction, debiting the customer side against the
                // contra account.
                vdh.AddLedgerDataXElement(ledgerXEle, _menuItemId, _transId, sNo, _headerData.DateAsyyyyMMdd, _headerData.Branch.Id,
                    _headerData.Customer.Id, _headerData.ContraAccount.Id, 0, _footerData.BillDisc, string.Empty, 0, 0, _footerData.BillDisc);
            }

            if (_footerData.Roundoff != 0)
            {
                decimal roundoffDr = 0;
                decimal roundoffCr = 0;

                // A negative roundoff becomes a debit and a positive one a credit. Example:
                // roundoff -0.40 gives a 0.40 debit.
                if (_footerData.Roundoff < 0)
                {
                    roundoffDr = Math.Abs(_footerData.Roundoff);
                }
                else
                {
                    roundoffCr = _footerData.Roundoff;
                }

                // The roundoff account is chosen again at save time, so a settings change after
                // the screen opened takes effect.
                GeneralSettingsRoundoffSettingsData roundoffSettingsData = LoginUserSession._getGeneralSettingsData;
                if (roundoffSettingsData.DoNotPostToSaleAccount == 1)
                {
                    _headerData.RoundoffAccount = roundoffSettingsData.SalesRoundoffAccount;
                }
                else
                {
                    _headerData.RoundoffAccount.BaseData = _headerData.ContraAccount;
                }

                vdh.AddLedgerDataXElement(ledgerXEle, _menuItemId, _transId, 0, _headerData.DateAsyyyyMMdd, _headerData.Branch.Id,
                    _headerData.RoundoffAccount.BaseData.Id, _headerData.Customer.Id, roundoffDr, roundoffCr, _headerData.Remarks, 0, roundoffDr, roundoffCr);
            }

            if (LoginUserOptions.EnableAccidentalWorkflowInService)
            {
                if (_headerData.DocumentStructure != null && _headerData.DocumentStructure.Id > 0)
                {
                    if (_headerData.InsuranceCompanyAccount != null && _headerData.InsuranceCompanyAccount.Id > 0)
                    {
                        if (_headerData.InsuranceCompanyAmount > 0)
                        {
                            // The insurer share moves from the customer side to the insurer
                            // account; both the document structure and the insurer account must be
                            // set for this entry.
                            vdh.AddLedgerDataXElement(ledgerXEle, _menuItemId, _transId, 1, _headerData.DateAsyyyyMMdd, _headerData.Branch.Id,
                                _headerData.Customer.Id, _headerData.InsuranceCompanyAccount.Id, 0, _headerData.InsuranceCompanyAmount, string.Empty, 2, 0, _headerData.InsuranceCompanyAmount);
                        }
                    }
                }
            }

            // The refund is paid from the cash account, held in the header ProjectId column, to
            // the customer.
            if (LoginUserOptions.EnableRefundFunctionalityInJobcardInvoice || _footerData.IsRefundFunctionality)
            {
                if (_footerData.Refund > 0)
                {
                    vdh.AddLedgerDataXElement(ledgerXEle, _menuItemId, _transId, 0, _headerData.DateAsyyyyMMdd, _headerData.Branch.Id,
                        _headerData.CashAccount.Id, _headerData.Customer.Id, 0, _footerData.Refund, _headerData.Remarks, 0, 0, _footerData.Refund);
                }
            }

            return ledgerXEle;
        }

        #region "Editing Specific Methods"

        /// <summary>
        /// Fills the header from a fetched job card. Lookups that return nothing or Id 0 keep the
        /// current tax class, price list, executive and voucher type instead of clearing them.
        /// </summary>
        public void HeaderFillingValuesForGetJobcardDataClicked(XElement headerXEle, bool editMode)
        {
            foreach (XElement dataXEle in headerXEle.Elements())
            {
                // BranchId, RefBillNo, TransId, CouponNo, the service executive ids, Mailage, the
                // kilometre fields, Remarks and the delivery fields are read without a null check,
                // so the job card XML must carry them.
                _headerData.Branch = lh.ValidateWithGivenIdAndList(lh.GetMasterDataFromDataBaseUsingMstId(dataXEle.Attribute("BranchId").Value), BranchList);

                if (dataXEle.Attribute("TaxClassId") != null)
                {
                    CommonMstData taxClass = lh.GetCommonMstDataByGivenList(dataXEle.Attribute("TaxClassId").Value, TaxClassList);
                    if (taxClass != null && taxClass.Id > 0)
                    {
                        _headerData.TaxClass = taxClass;
                    }
                }

                if (dataXEle.Attribute("PriceListId") != null)
                {
                    CommonMstData priceList = lh.GetCommonMstDataByGivenList(dataXEle.Attribute("PriceListId").Value, PriceListList);
                    if (priceList != null && priceList.Id > 0)
                    {
                        _headerData.PriceList = priceList;
                    }
                }

                _headerData.RefBillNo = dataXEle.Attribute("RefBillNo").Value;
                if (dataXEle.Attribute("RefBillDate") != null) _headerData.RefBillDates = Convert.ToDateTime(dataXEle.Attribute("RefBillDate").Value).ToShortDateString();
                // The fetched TransId is the job card's own id and is kept as the link for
                // PrepareXelementForLinkedTransId.
                _headerData.JobcardTransId = Convert.ToInt64(dataXEle.Attribute("TransId").Value);
                if (dataXEle.Attribute("VehicleId") != null)
                {
                    _headerData.Vehicle = lh.ValidateWithGivenIdAndList(lh.GetMasterDataFromDataBaseUsingMstId(dataXEle.Attribute("VehicleId").Value), VehicleList);
                }
                _headerData.CouponNo = dataXEle.Attribute("CouponNo").Value;
                _headerData.ServiceType = lh.GetCommonMstDataByGivenList(dataXEle.Attribute("ServiceTypeId").Value, ServiceTypeList);
                _headerData.ServiceExecutive = lh.GetCommonMstDataByGivenList(dataXEle.Attribute("ServiceExecutiveId").Value, ServiceExecutiveList);
                _headerData.ServiceExecutive1 = lh.GetCommonMstDataByGivenList(dataXEle.Attribute("ServiceExecutiveId1").Value, ServiceExecutiveList);
                _headerData.ServiceExecutive2 = lh.GetCommonMstDataByGivenList(dataXEle.Attribute("ServiceExecutiveId2").Value, ServiceExecutiveList);
                _headerData.ServiceExecutive3 = lh.GetCommonMstDataByGivenList(dataXEle.Attribute("ServiceExecutiveId3").Value, ServiceExecutiveList);
                _headerData.ServiceExecutive4 = lh.GetCommonMstDataByGivenList(dataXEle.Attribute("ServiceExecutiveId4").Value, ServiceExecutiveList);
                _headerData.ServiceExecutive5 = lh.GetCommonMstDataByGivenList(dataXEle.Attribute("ServiceExecutiveId5").Value, ServiceExecutiveList);

                CommonMstData executive = lh.GetCommonMstDataByGivenList(dataXEle.Attribute("ExecutiveId").Value, ExecutiveList);
                if (executive != null && executive.Id > 0)
                {
                    _headerData.Executive = executive;
                }
                CommonMstData voucherType = lh.GetCommonMstDataByGivenList(dataXEle.Attribute("VoucherTypeId").Value, VoucherTypeList);
                if (voucherType != null && voucherType.Id > 0)
                {
                    _headerData.VoucherType = voucherType;
                }
                _headerData.Mileage = dataXEle.Attribute("Mailage").Value;
                _headerData.CurrentKms = Convert.ToDecimal(dataXEle.Attribute("CurrentKms").Value);
                _headerData.NextServiceKms = Convert.ToInt32(dataXEle.Attribute("NextServiceKms").Value);
               _headerData.AvgKmsPerDay = Convert.ToDecimal(dataXEle.Attribute("AvgKmsPerDay").Value);
                // Advance is copied only when above 0, so a zero advance leaves any earlier value
                // in place.
                if (dataXEle.Attribute("Advance") != null && Convert.ToDecimal(dataXEle.Attribute("Advance").Value) > 0)
                {
                    _headerData.Advance = Convert.ToDecimal(dataXEle.Attribute("Advance").Value);
                    _footerData.Advance = _headerData.Advance;
                }

                if (FuelStatusList != null)
                {
                    _headerData.FuelStatus = lh.GetCommonMstDataByGivenList(dataXEle.Attribute("FuelStatus").Value, FuelStatusList);
                }

                _headerData.Remarks = dataXEle.Attribute("Remarks").Value;
                _headerData.DeliveryDate = Convert.ToDateTime(dataXEle.Attribute("DeliveryDate").Value);
                _headerData.DelDate = _headerData.DeliveryDate.ToLongDateString();
                _headerData.DeliveryTime = dataXEle.Attribute("DeliveryTime").Value;

                if (LoginUserOptions.EnableAccidentalWorkflowInService)
                {
                    _headerData.DocumentStructure = lh.GetCommonMstData(dataXEle.Attribute("DocumentStructureId").Value);
                }

                // Each child element overwrites the insurance fields, so the last one wins.
                if (dataXEle.HasElements)
                {
                    foreach (XElement x in dataXEle.Elements())
                    {
                        _headerData.InsuranceCompany = x.Attribute("InsuranceCompany").Value;

                        _headerData.InsuranceType = x.Attribute("InsuranceType").Value;
                        _headerData.InsurancePolicyNo = x.Attribute("InsurancePolicyNo").Value;
                        _headerData.InsuranceInfo1 = x.Attribute("InsuranceInfo1").Value;
                        _headerData.InsuranceInfo2 = x.Attribute("InsuranceInfo2").Value;
                        _headerData.InsuranceDueDate = Convert.ToDateTime(x.Attribute("InsuranceDueDate").Value);


                        _headerData.InsuranceValue = Convert.ToDecimal(x.Attribute("InsuranceValue").Value);
                        _headerData.InsurancePremium = Convert.ToDecimal(x.Attribute("InsurancePremium").Value);

                    }
                }

            }
        }

        /// <summary>
        /// Sets JobcardTransId from each child element; with several children the last one wins.
        /// </summary>
        public void HeaderJobcardTransIdFilling(XElement headerXEle, bool editMode)
        {
            foreach (XElement dataXEle in headerXEle.Elements())
            {
                _headerData.JobcardTransId = Convert.ToInt64(dataXEle.Attribute("JobcardTransId").Value);
            }
        }

        /// <summary>
        /// Refills the screen from a saved invoice. Each wrapper may hold Header, Products, Summary
        /// and BillsAdjusment sections, handled in document order.
        /// </summary>
        public void FillValuesOfTheSPRTransactionForTheEditedVoucherNo(XElement editedDataXEle, bool editMode)
        {
            foreach (XElement dataXEle in editedDataXEle.Elements())
            {
                foreach (XElement headerXEle in dataXEle.Elements())
                {
                    if (headerXEle.Name.ToString() == "Header")
                    {
                        HeaderFillingValue(headerXEle, editMode);
                    }
                    else if (headerXEle.Name.ToString() == "Products")
                    {
                        // Passes 0 as the pending type.
                        DoProductsFillingValuesForJobcardInvoiceEditing(headerXEle, 0);
                    }
                    else if (headerXEle.Name.ToString() == "Summary")
                    {
                        SummaryFillingValues(headerXEle);
                    }
                    else if (headerXEle.Name.ToString() == "ChargesDeductions")
                    {
                        DoLabourFillingValuesForJobcardInvoiceEditing(headerXEle);
                    }
                    else if (headerXEle.Name.ToString() == "BillsAdjusment")
                    {
                        UpdateBillsAdjustmentsSummary();
                    }
                }
            }
        }

        /// <summary>
        /// Refills the header from a saved invoice. In edit mode the saved TransId and date are
        /// kept so saving updates the same voucher; otherwise TransId is 0 and the date is now, so
        /// saving creates a new one.
        /// </summary>
        public void HeaderFillingValue(XElement headerXEle, bool editMode)
        {
            foreach (XElement dataXEle in headerXEle.Elements())
            {
                if (editMode)
                {
                    _transId = Convert.ToInt64(dataXEle.Attribute("TransId").Value);
                    _headerData.Date = Convert.ToDateTime(dataXEle.Attribute("Date").Value);
                }

                else
                {
                    _transId = 0;
                    _headerData.Date = System.DateTime.Now;
                }

                CommonMstData branch = lh.GetMasterDataFromDataBaseUsingMstId(dataXEle.Attribute("BranchId").Value);
                _headerData.Branch = lh.ValidateWithGivenIdAndList(branch, BranchList);
                _headerData.TaxClass = lh.GetCommonMstDataByGivenList(dataXEle.Attribute("TaxClassId").Value, TaxClassList);
                _headerData.Location = lh.GetCommonMstDataByGivenList(dataXEle.Attribute("LocationId").Value, LocationList);
                if (dataXEle.Attribute("TransactedUser") != null)
                {
                    _headerData.TransactedUser = dataXEle.Attribute("TransactedUser").Value;
                }

                if (dataXEle.Attribute("BinId") != null)
                {
                    _headerData.StorageBin = lh.GetCommonMstDataByGivenList(dataXEle.Attribute("BinId").Value, StorageBinList);
                }

                _headerData.ContraAccount = lh.ValidateWithGivenIdAndList(lh.GetMasterDataFromDataBaseUsingMstId(dataXEle.Attribute("ContraAccountId").Value), ContraAccountList);

                // The nested service header is read before PriceList and the remaining attributes,
                // so values set here after it win.
                foreach (XElement headerXele1 in dataXEle.Elements())
                {
                    if (headerXele1.Name.ToString() == "ServiceHeader")
                    {
                        ServiceHeaderFillingValues(headerXele1, editMode);
                    }
                }
                _headerData.PriceList = lh.GetCommonMstDataByGivenList(dataXEle.Attribute("PriceListId").Value, PriceListList);
                if (dataXEle.Attribute("DueDate") != null)
                {
                    _headerData.InsuranceDueDate = Convert.ToDateTime(dataXEle.Attribute("DueDate").Value);
                }
                if (dataXEle.Attribute("RefBillDate") != null)
                {
                    _headerData.RefBillDate = Convert.ToDateTime(dataXEle.Attribute("RefBillDate").Value);
                    _headerData.RefBillDates = Convert.ToDateTime(dataXEle.Attribute("RefBillDate").Value).ToShortDateString();
                }
                if (dataXEle.Attribute("RefBillNo") != null)
                {
                    _headerData.RefBillNo = dataXEle.Attribute("RefBillNo").Value;
                }

                // Broker holds DaysForNextService; it is set before ServiceHeaderFillingValues
                // keeps it.
                if (dataXEle.Attribute("Broker") != null)
                {
                    int days = 0;
                    bool result = Int32.TryParse(dataXEle.Attribute("Broker").Value, out days);
                    if (result) { _headerData.DaysForNextService = days; }
                }

                if (dataXEle.Attribute("Waybill") != null)
                {
                    _headerData.Waybill = dataXEle.Attribute("Waybill").Value;
                }

                if (dataXEle.Attribute("Vehicle") != null)
                {
                    _headerData.Vehicles = dataXEle.Attribute("Vehicle").Value;
                }

                if (dataXEle.Attribute("Driver") != null)
                {
                    _headerData.Driver = dataXEle.Attribute("Driver").Value;
                }

                // ProfitCentreId, ProjectId, OrderVNoId and BEDAccountId are read back as the
                // labour contra account, cash account, Inclusive flag and insurer account,
                // matching GetHeaderDataXElementForJI.
                if (dataXEle.Attribute("ProfitCentreId") != null)
                {
                    _headerData.LabourContraAccount = lh.ValidateWithGivenIdAndList(lh.GetMasterDataFromDataBaseUsingMstId(dataXEle.Attribute("ProfitCentreId").Value), LabourContraAccountList);
                }

                if (dataXEle.Attribute("ProjectId") != null)
                {
                    _headerData.CashAccount = lh.ValidateWithGivenIdAndList(lh.GetMasterDataFromDataBaseUsingMstId(dataXEle.Attribute("ProjectId").Value), CashAccountList);
                }

                if (dataXEle.Attribute("OrderVNoId") != null)
                {
                    if (Convert.ToInt64(dataXEle.Attribute("OrderVNoId").Value) > 0)
                    {
                        _headerData.Inclusive = true;
                    }
                    else
                    {
                        _headerData.Inclusive = false;
                    }
                }

                // TaxTypeId is read as the document structure, matching GetHeaderDataXElementForJI.
                if (dataXEle.Attribute("TaxTypeId") != null)
                {
                    _headerData.DocumentStructure = lh.GetCommonMstDataByGivenList(dataXEle.Attribute("TaxTypeId").Value, DocumentStructuresList);
                }
                if (dataXEle.Attribute("BEDAccountId") != null)
                {
                    _headerData.InsuranceCompanyAccount = lh.ValidateWithGivenIdAndList(lh.GetMasterDataFromDataBaseUsingMstId(dataXEle.Attribute("BEDAccountId").Value), InsuranceCompanyAccountList);
                }
                // ExecutiveId, VoucherTypeId, LRDate and Remarks are required; a missing one
                // throws.
                long executiveId = Convert.ToInt64(dataXEle.Attribute("ExecutiveId").Value);
                if (executiveId > 0)
                {
                    List<CommonMstData> myList = ExecutiveList.Where(x => x.Id.Equals(executiveId)).ToList();
                    if (myList != null && myList.Count > 0)
                    {
                        _headerData.Executive = myList[0];
                    }
                }

                long voucherTypeId = Convert.ToInt64(dataXEle.Attribute("VoucherTypeId").Value);
                if (voucherTypeId > 0)
                {
                    List<CommonMstData> myList = VoucherTypeList.Where(x => x.Id.Equals(voucherTypeId)).ToList();
                    if (myList != null && myList.Count > 0)
                    {
                        _headerData.VoucherType = myList[0];
                    }
                }
                if (dataXEle.Attribute("AgentId") != null)
                {
                    _headerData.Agent = lh.GetCommonMstDataByGivenList(dataXEle.Attribute("AgentId").Value, AgentList);
                }

                if (dataXEle.Attribute("TransporterId") != null)
                {
                    _headerData.Transporter = lh.GetCommonMstDataByGivenList(dataXEle.Attribute("TransporterId").Value, TransporterList);
                }

                if (dataXEle.Attribute("CostCentreId") != null)
                {
                    _headerData.CostCentre = lh.GetCommonMstDataByGivenList(dataXEle.Attribute("CostCentreId").Value, CostCentresList);
                }

                if (dataXEle.Attribute("DivisionId") != null)
                {
                    _headerData.Division = lh.GetCommonMstDataByGivenList(dataXEle.Attribute("DivisionId").Value, DivisionList);
                }


                _headerData.NextServiceDate = Convert.ToDateTime(dataXEle.Attribute("LRDate").Value);
                _headerData.Remarks = dataXEle.Attribute("Remarks").Value;
            }
        }

        /// <summary>
        /// Refills service fields from the service header. Most attributes are optional; an id of 0
        /// or one not in its list leaves the current value.
        /// </summary>
        public void ServiceHeaderFillingValues(XElement headerXEle, bool editMode)
        {
            foreach (XElement dataXEle in headerXEle.Elements())
            {
                // ServiceExecutiveId2 is also read as BaseTransId.
                if (dataXEle.Attribute("ServiceExecutiveId2") != null) _headerData.BaseTransId = Convert.ToInt64(dataXEle.Attribute("ServiceExecutiveId2").Value);

                if (dataXEle.Attribute("JobcardNo") != null)
                {
                    string jobcardNo = dataXEle.Attribute("JobcardNo").Value;
                    if (jobcardNo != null)
                    {
                        // A job card number not yet in JobcardList is added so the selector can
                        // show it.
                        List<string> myList = JobcardList.Where(x => x.Equals(jobcardNo)).ToList();
                        if (myList != null && myList.Count > 0)
                        {
                            _headerData.JobcardNo = myList[0];
                        }
                        else
                        {
                            JobcardList.Add(jobcardNo);
                            _headerData.JobcardNo = jobcardNo;
                        }

                    }
                   
                }

                if (dataXEle.Attribute("VehicleId") != null)
                {
                    _headerData.Vehicle = lh.ValidateWithGivenIdAndList(lh.GetMasterDataFromDataBaseUsingMstId(dataXEle.Attribute("VehicleId").Value), VehicleList);
                }
                if (dataXEle.Attribute("CouponNo") != null) _headerData.CouponNo = dataXEle.Attribute("CouponNo").Value;

                if (dataXEle.Attribute("ServiceTypeId") != null)
                {
                    long serviceTypeId = Convert.ToInt64(dataXEle.Attribute("ServiceTypeId").Value);
                    if (serviceTypeId > 0)
                    {
                        List<CommonMstData> myList = ServiceTypeList.Where(x => x.Id.Equals(serviceTypeId)).ToList();
                        if (myList != null && myList.Count > 0)
                        {
                            _headerData.ServiceType = myList[0];
                        }
                    }
                }

                if (dataXEle.Attribute("ServiceExecutiveId") != null)
                {
                    long serviceExecutiveId = Convert.ToInt64(dataXEle.Attribute("ServiceExecutiveId").Value);
                    if (serviceExecutiveId > 0)
                    {
                        List<CommonMstData> myList = ServiceExecutiveList.Where(x => x.Id.Equals(serviceExecutiveId)).ToList();
                        if (myList != null && myList.Count > 0)
                        {
                            _headerData.ServiceExecutive = myList[0];
                        }
                    }
                }
                if (dataXEle.Attribute("ServiceExecutiveId1") != null)
                {
                    long serviceExecutiveId1 = Convert.ToInt64(dataXEle.Attribute("ServiceExecutiveId1").Value);
                    
                    if (serviceExecutiveId1 > 0)
                    {
                        List<CommonMstData> myList = ServiceExecutiveList.Where(x => x.Id.Equals(serviceExecutiveId1)).ToList();
                        if (myList != null && myList.Count > 0)
                        {
                            _headerData.ServiceExecutive1 = myList[0];
                        }
                    }
                }

                // Reason is looked up only when CouponNo is present, using the ServiceExecutiveId1
                // value, which then must also be present.
                if (dataXEle.Attribute("CouponNo") != null)
                    _headerData.Reason = lh.GetCommonMstDataByGivenList(Convert.ToInt64(dataXEle.Attribute("ServiceExecutiveId1").Value), ReasonsList);
                if (dataXEle.Attribute("ServiceExecutiveId2") != null)
                {
                    long serviceExecutiveId2 = Convert.ToInt64(dataXEle.Attribute("ServiceExecutiveId2").Value);
                    if (serviceExecutiveId2 > 0)
                    {
                        List<CommonMstData> myList = ServiceExecutiveList.Where(x => x.Id.Equals(serviceExecutiveId2)).ToList();
                        if (myList != null && myList.Count > 0)
                        {
                            _headerData.ServiceExecutive2 = myList[0];
                        }
                    }
                }

                if (dataXEle.Attribute("ServiceExecutiveId3") != null)
                {
                    long serviceExecutiveId3 = Convert.ToInt64(dataXEle.Attribute("ServiceExecutiveId3").Value);
                    if (serviceExecutiveId3 > 0)
                    {
                        List<CommonMstData> myList = ServiceExecutiveList.Where(x => x.Id.Equals(serviceExecutiveId3)).ToList();
                        if (myList != null && myList.Count > 0)
                        {
                            _headerData.ServiceExecutive3 = myList[0];
                        }
                    }
                }

                if (dataXEle.Attribute("ServiceExecutiveId4") != null)
                {
                    long serviceExecutiveId4 = Convert.ToInt64(dataXEle.Attribute("ServiceExecutiveId4").Value);
                    if (serviceExecutiveId4 > 0)
                    {
                        List<CommonMstData> myList = ServiceExecutiveList.Where(x => x.Id.Equals(serviceExecutiveId4)).ToList();
                        if (myList != null && myList.Count > 0)
                        {
                            _headerData.ServiceExecutive4 = myList[0];
                        }
                    }
                }

                if (dataXEle.Attribute("ServiceExecutiveId5") != null)
                {
                    long serviceExecutiveId5 = Convert.ToInt64(dataXEle.Attribute("ServiceExecutiveId5").Value);
                    if (serviceExecutiveId5 > 0)
                    {
                        List<CommonMstData> myList = ServiceExecutiveList.Where(x => x.Id.Equals(serviceExecutiveId5)).ToList();
                        if (myList != null && myList.Count > 0)
                        {
                            _headerData.ServiceExecutive5 = myList[0];
                        }
                    }
                }

                if (dataXEle.Attribute("Mailage") != null) _headerData.Mileage = dataXEle.Attribute("Mailage").Value;

                // DaysForNextService is held aside and restored after the kilometre fields are
                // set.
                int days = 0;
                if (_headerData.DaysForNextService > 0)
                {
                    days = _headerData.DaysForNextService;
                }
                if (dataXEle.Attribute("CurrentKms") != null) _headerData.CurrentKms = Convert.ToDecimal(dataXEle.Attribute("CurrentKms").Value);
                if (dataXEle.Attribute("NextServiceKms") != null) _headerData.NextServiceKms = Convert.ToInt32(dataXEle.Attribute("NextServiceKms").Value);
                if (dataXEle.Attribute("AvgKmsPerDay") != null) _headerData.AvgKmsPerDay = Convert.ToDecimal(dataXEle.Attribute("AvgKmsPerDay").Value);
                _headerData.DaysForNextService = days;
                if (dataXEle.Attribute("FuelStatus") != null)
                {
                    if (FuelStatusList != null)
                    {
                        long fuelStatusId = Convert.ToInt64(dataXEle.Attribute("FuelStatus").Value);
                        if (fuelStatusId > 0)
                        {
                            List<CommonMstData> myList = FuelStatusList.Where(x => x.Id.Equals(fuelStatusId)).ToList();
                            if (myList != null && myList.Count > 0)
                            {
                                _headerData.FuelStatus = myList[0];
                            }
                        }
                    }
                }

                if (dataXEle.Attribute("Advance") != null && Convert.ToDecimal(dataXEle.Attribute("Advance").Value) > 0)
                {
                    _headerData.Advance = Convert.ToDecimal(dataXEle.Attribute("Advance").Value);
                    _footerData.Advance = _headerData.Advance;
                }

                if (dataXEle.Attribute("DeliveryDate") != null) _headerData.DeliveryDate = Convert.ToDateTime(dataXEle.Attribute("DeliveryDate").Value);

                _headerData.DelDate = _headerData.DeliveryDate.ToLongDateString();
                if (dataXEle.Attribute("DeliveryTime") != null) _headerData.DeliveryTime = dataXEle.Attribute("DeliveryTime").Value;
                // ModelId is read as AppointmentCancel.
                if (dataXEle.Attribute("ModelId") != null) _headerData.AppointmentCancel = Convert.ToInt32(dataXEle.Attribute("ModelId").Value);

                if (dataXEle.Attribute("RefBillNo") != null)
                {
                    // The reference bill number is not taken on job card booking, estimate or
                    // quotation screens, checked on both the menu and its base menu.
                    if (_menuItemId != (Int32)MenuItemId.JobCardBooking &&
                        _menuItemId != (Int32)MenuItemId.JobCardEstimate &&
                        _menuItemId != (Int32)MenuItemId.JobCardQuotation &&
                        _baseMenuItemId != (Int32)MenuItemId.JobCardBooking &&
                        _baseMenuItemId != (Int32)MenuItemId.JobCardEstimate &&
                        _baseMenuItemId != (Int32)MenuItemId.JobCardQuotation) _headerData.RefBillNo = dataXEle.Attribute("RefBillNo").Value;
                }

                if (dataXEle.Attribute("RefBillDate") != null)
                {
                    // Only the booking screen is excluded here, not estimate or quotation.
                    if (_menuItemId != (Int32)MenuItemId.JobCardBooking && _baseMenuItemId != (Int32)MenuItemId.JobCardBooking) _headerData.RefBillDates = Convert.ToDateTime(dataXEle.Attribute("RefBillDate").Value).ToShortDateString();
                }

                if (dataXEle.Attribute("DocumentStructureId") != null)
                {
                    _headerData.DocumentStructure = lh.GetCommonMstData(dataXEle.Attribute("DocumentStructureId").Value);
                }

                // Each child sets all insurance fields, so the last one wins and every listed
                // attribute must be present.
                foreach (XElement dataXEle1 in dataXEle.Elements())
                {
                    _headerData.InsuranceCompany = dataXEle1.Attribute("InsuranceCompany").Value;

                    _headerData.InsuranceType = dataXEle1.Attribute("InsuranceType").Value;
                    _headerData.InsurancePolicyNo = dataXEle1.Attribute("InsurancePolicyNo").Value;
                    _headerData.InsuranceInfo1 = dataXEle1.Attribute("InsuranceInfo1").Value;
                    _headerData.InsuranceInfo2 = dataXEle1.Attribute("InsuranceInfo2").Value;
                    _headerData.InsuranceDueDate = Convert.ToDateTime(dataXEle1.Attribute("InsuranceDueDate").Value);


                    _headerData.InsuranceValue = Convert.ToDecimal(dataXEle1.Attribute("InsuranceValue").Value);
                    _headerData.InsurancePremium = Convert.ToDecimal(dataXEle1.Attribute("InsurancePremium").Value);

                }


            }
        }

        /// <summary>
        /// Appends saved invoice lines after the rows already in the grid and then adds one blank
        /// trailing row; callers must clear the grid first to avoid duplicates.
        /// </summary>
        public void DoProductsFillingValuesForJobcardInvoiceEditing(XElement productsDataXEle, PendingType pendingTypeId)
        {
            foreach (XElement dataXEle in productsDataXEle.Elements())
            {
                JobcardInvoiceBodyData bodyData = new JobcardInvoiceBodyData(this);
                bodyData.Product = lh.GetMasterDataFromDataBaseUsingMstId(dataXEle.Attribute("ProductId").Value);
                bodyData.ContraAccount = lh.ValidateWithGivenIdAndList(lh.GetMasterDataFromDataBaseUsingMstId(dataXEle.Attribute("ContraAccountId").Value), ContraAccountList);
                // A line saved without its own contra account, or with one outside
                // ContraAccountList, falls back to the header contra account.
                if (bodyData.ContraAccount.Id == 0)
                {
                    bodyData.ContraAccount = _headerData.ContraAccount;
                }
                // Reads IssuedQty and ReturnedQty, while the Body section is written with IssQty
                // and RetQty.
                bodyData.IssuedQty = Convert.ToDecimal(dataXEle.Attribute("IssuedQty").Value);
                bodyData.ReturnedQty = Convert.ToDecimal(dataXEle.Attribute("ReturnedQty").Value);
                bodyData.Qty = Convert.ToDecimal(dataXEle.Attribute("Qty").Value);
                // EditedQty keeps the saved quantity next to Qty.
                bodyData.EditedQty = Convert.ToDecimal(dataXEle.Attribute("Qty").Value);
                if (dataXEle.Attribute("PendingId") != null) bodyData.PendingId = Convert.ToInt64(dataXEle.Attribute("PendingId").Value);
                bodyData.PendingTypeId = Convert.ToInt32(pendingTypeId);

                long issueTypeId = Convert.ToInt64(dataXEle.Attribute("IssueTypeId").Value);
                if (issueTypeId > 0)
                {
                    // A nonzero issue type or claim id not found in its list keeps the row's
                    // current value.
                    bodyData.IssueType = IssueTypeList.FirstOrDefault(x => x.Id.Equals(issueTypeId)) ?? bodyData.IssueType;
                }

                long claimId = Convert.ToInt64(dataXEle.Attribute("ClaimId").Value);
                if (claimId > 0)
                {
                    bodyData.Claim = ClaimList.FirstOrDefault(x => x.Id.Equals(claimId)) ?? bodyData.Claim;
                }

                bodyData.Rate = Convert.ToDecimal(dataXEle.Attribute("Rate").Value);
                bodyData.Gross = Convert.ToDecimal(dataXEle.Attribute("Gross").Value);
                bodyData.AssVal = Convert.ToDecimal(dataXEle.Attribute("AssVal").Value);
                bodyData.DiscRate = Convert.ToDecimal(dataXEle.Attribute("DiscRate").Value);
                bodyData.Disc = Convert.ToDecimal(dataXEle.Attribute("Disc").Value);
               
                bodyData.STRate = Convert.ToDecimal(dataXEle.Attribute("ServiceTaxRate").Value);
                if (dataXEle.Attribute("EdCessRate") != null) bodyData.EdCessRate = Convert.ToDecimal(dataXEle.Attribute("EdCessRate").Value);
                if (dataXEle.Attribute("SHEdCessRate") != null) bodyData.SHEdCessRate = Convert.ToDecimal(dataXEle.Attribute("SHEdCessRate").Value);
                bodyData.VATRate = Convert.ToDecimal(dataXEle.Attribute("VATRate").Value);
                bodyData.Net = Convert.ToDecimal(dataXEle.Attribute("Net").Value);

                if (dataXEle.Attribute("AddlDutyRate") != null)
                {
                    bodyData.LabourChargesRate = Convert.ToDecimal(dataXEle.Attribute("AddlDutyRate").Value);
                }
                if (dataXEle.Attribute("LCDiscRate") != null)
                {
                    bodyData.LCDiscRate = Convert.ToDecimal(dataXEle.Attribute("LCDiscRate").Value);
                }

                // LCDisc is read without a null check, and CustomDutyRate is looked up although
                // the Body section writes CustomsDutyRate.
                bodyData.LCDisc = Convert.ToDecimal(dataXEle.Attribute("LCDisc").Value);
                if (dataXEle.Attribute("CustomDutyRate") != null)
                {
                    bodyData.LCSTRate = Convert.ToDecimal(dataXEle.Attribute("CustomDutyRate").Value);
                }
                bodyData.Executive = lh.GetCommonMstData(dataXEle.Attribute("ExecutiveId").Value);
                bodyData.LineInfo = dataXEle.Attribute("LineInfo").Value;
                _invoiceBodyDataSource.Add(bodyData);
            }
            AddNewRowToTheDataGridWithHeaderMstValuesForJI();
        }

        /// <summary>
        /// Restores footer totals and the insurer and customer split from the saved summary; only
        /// SummaryData children are read.
        /// </summary>
        private void SummaryFillingValues(XElement headerXEle)
        {
            foreach (XElement dataXEle in headerXEle.Elements())
            {
                if (dataXEle.Name.ToString() == "SummaryData")
                {
                    if (dataXEle.Attribute("BED") != null)
                    {
                        // A saved refund amount above 0 turns refund mode on for this invoice,
                        // changing how pending rows and ledger entries are written.
                        if (Convert.ToDecimal(dataXEle.Attribute("BED").Value) > 0)
                        {
                            _footerData.IsRefundFunctionality = true;
                        }
                    }
                    _footerData.BillValue = Convert.ToDecimal(dataXEle.Attribute("BillValue").Value);
                    _footerData.Roundoff = Convert.ToDecimal(dataXEle.Attribute("Roundoff").Value);
                    _footerData.LCDisc = Convert.ToDecimal(dataXEle.Attribute("AddlVAT").Value);

                    if (dataXEle.Attribute("RoundoffTypeId") != null)
                    {
                        List<MstType> myList = RoundoffTypeList.Where(x => x.Id.Equals(Convert.ToInt64(dataXEle.Attribute("RoundoffTypeId").Value))).ToList();
                        if (myList != null && myList.Count > 0)
                        {
                            _footerData.RoundoffType = myList[0];
                        }
                    }

                    if(dataXEle.Attribute("AddlDisc")!= null)
                    {
                        _headerData.InsuranceCompanyAmount = Convert.ToDecimal(dataXEle.Attribute("AddlDisc").Value);
                        // The customer share is the bill value less the insurer share. Example:
                        // bill 10,000 and AddlDisc 6,000 gives 4,000.
                        _headerData.CustomerAmount = _footerData.BillValue - _headerData.InsuranceCompanyAmount;
                    }

                    if (dataXEle.Attribute("BillDiscRate") != null)
                    {
                        _footerData.BillDiscRate = Convert.ToDecimal(dataXEle.Attribute("BillDiscRate").Value);
                    }

                    if (dataXEle.Attribute("BillDisc") != null)
                    {
                        _footerData.BillDisc = Convert.ToDecimal(dataXEle.Attribute("BillDisc").Value);
                    }
                }
            }
        }

        #endregion "Editing Specific Methods"

        #region "Update Summary Methods"

        /// <summary>
        /// Totals the spare lines (and their labour charge columns), the labour lines and the
        /// charges and deductions into the footer.
        /// </summary>
        public void UpdateSummaryDataForJI()
        {
            _footerData.Qty = _invoiceBodyDataSource.Sum(x => x.Qty);
            _footerData.IssuedQty = _invoiceBodyDataSource.Sum(x => x.IssuedQty);
            _footerData.ReturnedQty = _invoiceBodyDataSource.Sum(x => x.ReturnedQty);
            _footerData.Gross = _invoiceBodyDataSource.Sum(x => x.Gross);
            _footerData.InclGross = _invoiceBodyDataSource.Sum(x => x.InclGross);
            _footerData.Disc = _invoiceBodyDataSource.Sum(x => x.Disc);
            _footerData.InclDisc = _invoiceBodyDataSource.Sum(x => x.InclDisc);
            _footerData.GrossMinusDisc = _invoiceBodyDataSource.Sum(x => x.GrossMinusDisc);
            _footerData.AssVal = _invoiceBodyDataSource.Sum(x => x.AssVal);
            _footerData.VAT = _invoiceBodyDataSource.Sum(x => x.VAT);
            _footerData.CST = _invoiceBodyDataSource.Sum(x => x.CST);
            _footerData.Cess = _invoiceBodyDataSource.Sum(x => x.Cess);
            _footerData.ST = _invoiceBodyDataSource.Sum(x => x.ST);
            _footerData.EdCess = _invoiceBodyDataSource.Sum(x => x.EdCess);
            _footerData.SHEdCess = _invoiceBodyDataSource.Sum(x => x.SHEdCess);
            _footerData.TotalST = _invoiceBodyDataSource.Sum(x => x.TotalST);
            _footerData.LCGross = _invoiceBodyDataSource.Sum(x => x.LCGross);
            _footerData.InclLCGross = _invoiceBodyDataSource.Sum(x => x.InclLCGross);
            _footerData.LCDisc = _invoiceBodyDataSource.Sum(x => x.LCDisc);
            _footerData.InclLCDisc = _invoiceBodyDataSource.Sum(x => x.InclLCDisc);
            _footerData.LCAssVal = _invoiceBodyDataSource.Sum(x => x.LCAssVal);
            _footerData.LCST = _invoiceBodyDataSource.Sum(x => x.LCST);
            _footerData.LCVAT = _invoiceBodyDataSource.Sum(x => x.LCVAT);
            _footerData.LCCST = _invoiceBodyDataSource.Sum(x => x.LCCST);
            _footerData.LCCess = _invoiceBodyDataSource.Sum(x => x.LCCess);
            _footerData.LCNet = _invoiceBodyDataSource.Sum(x => x.LCNet);
            _footerData.Net = _invoiceBodyDataSource.Sum(x => x.Net);
            _footerData.TotalNet = _invoiceBodyDataSource.Sum(x => x.TotalNet);
            _footerData.Amount = _labourBodyDataSource.Sum(x => x.Amount);
            _footerData.LabourST = _labourBodyDataSource.Sum(x => x.ST);
            _footerData.LabourEdCess = _labourBodyDataSource.Sum(x => x.EdCess);
            _footerData.LabourSHEdCess = _labourBodyDataSource.Sum(x => x.SHEdCess);
            _footerData.LabourTotalST = _footerData.LabourST + _footerData.LabourEdCess + _footerData.LabourSHEdCess;
            _footerData.LabourNet = _labourBodyDataSource.Sum(x => x.LabourNet);
            _footerData.Charges = _chargesDeductionDataSource.Sum(x => x.Charges);
            _footerData.Deductions = _chargesDeductionDataSource.Sum(x => x.Deductions);
        }

        public void UpdateBillsAdjustmentsSummary()
        {
        }

        #endregion "Update Summary Methods"

        /// <summary>
        /// Resets header and footer for a new invoice; the job card number is kept when it is
        /// numbered automatically.
        /// </summary>
        public void ClearHeader()
        {
            if (!LoginUserOptions.EnableAutoJobcardNumber)
            {
                _headerData.JobcardNo = null;
            }
            _headerData.Customer = null;
            _headerData.Branch = null;
            _headerData.Location = null;
            _headerData.StorageBin = null;
            _headerData.Executive = null;
            _headerData.VoucherType = null;
            _headerData.Remarks = string.Empty;
            _headerData.ServiceType = null;
            _headerData.FuelStatus = null;
            _headerData.TaxClass = null;
            _headerData.PriceList = null;
            _headerData.RefBillNo = string.Empty;
            _headerData.RefBillDate = System.DateTime.Now;
            _headerData.Vehicle = null;
            _headerData.ChassisNo = string.Empty;
            _headerData.EngNo = string.Empty;
            _headerData.CouponNo = string.Empty;
            _headerData.Mileage = string.Empty;
            _headerData.DeliveryDate = System.DateTime.Now;
            _headerData.DelDate = string.Empty;
            _headerData.DeliveryTime = string.Empty;
            _headerData.NextServiceKms = 0;
            _headerData.CurrentKms = 0;
            _headerData.TransactedUser = string.Empty;
            _headerData.NextServiceDate = LoginUserSession._defaultDate;
            _headerData.InsuranceDueDate = LoginUserSession._defaultDate;

            _footerData.Deductions = 0;
            _footerData.Charges = 0;
            _footerData.Payments = 0;
            _footerData.BillValue = 0;
            _footerData.Adjusted = 0;
            _footerData.Balance = 0;
            _footerData.Roundoff = 0;
            _footerData.IsRefundFunctionality = false;
        }

        #region "Adding New Empty Row Methods"

        /// <summary>
        /// Adds the blank trailing row, taking the header contra account and executive as defaults.
        /// </summary>
        public void AddNewRowToTheDataGridWithHeaderMstValuesForJI()
        {
            JobcardInvoiceBodyData bodyData = new JobcardInvoiceBodyData(this);

            bodyData.ContraAccount = _headerData.ContraAccount;
            bodyData.Executive = _headerData.Executive;
            _invoiceBodyDataSource.Add(bodyData);
        }

        public void AddNewRowToTheLabourDataGridWithHeaderMstValues()
        {
            _labourBodyDataSource.Add(new JobcardInvoiceNonInventoryProductsBodyData(this));
        }

        #endregion "Adding New Empty Row Methods"

        /// <summary>
        /// Re-applies the sales account on every row only when a header contra account with Id
        /// above 0 is set.
        /// </summary>
        public void SetHeaderValuesToBodyWhenJobcardNoChanged()
        {
            if (_headerData.ContraAccount != null && _headerData.ContraAccount.Id > 0)
            {
                foreach (JobcardInvoiceBodyData bodyData in _invoiceBodyDataSource)
                {
                    bodyData.SetSalesAccountWhenProductChanged();
                }
            }
        }

        /// <summary>
        /// Looks up the job card booking's TransId for the entered number; a result that is not a
        /// whole number sets 0, and an empty result leaves the current value.
        /// </summary>
        public void GetJobcardTransIdBasedOnJobcardNo()
        {
            if (!string.IsNullOrEmpty(_headerData.JobcardNo))
            {
                XElement getTransIdXElement = new XElement("JobcardData",
                                        new XAttribute("JobcardNo", _headerData.JobcardNo),
                                        new XAttribute("MenuItemId", Convert.ToInt32(MenuItemId.JobCardBooking))
                                        );

                string transId = new DataConnHelper().GetResultFromDataBase(SPName.CheckAvailabilityOfGivenJobcardNo.ToString(), getTransIdXElement, TransType.Check.ToString());

                if (!string.IsNullOrEmpty(transId))
                {
                    long _valueToCheck = 0;

                    bool result = Int64.TryParse(transId, out _valueToCheck);

                    if (result) _headerData.JobcardTransId = _valueToCheck; else _headerData.JobcardTransId = 0;
                }
            }
        }

        /// <summary>
        /// The labour lines, as charge rows in the layout that the proforma invoice's
        /// ChargesDeductions also hold (the labour product in AccountId, its amount in Charges,
        /// LabourNet in TotalCharges). Lines without a labour product, such as the blank entry
        /// row, are not written; the charges and deductions of the invoice go in the summary.
        /// </summary>
        public XElement GetChargesDataXElementRowWise()
        {
            XElement chargesXEle = new XElement("ChargesDeduction");
            int rNo = 0;
            foreach (JobcardInvoiceNonInventoryProductsBodyData labourData in _labourBodyDataSource)
            {
                if (labourData.Product.BaseData.Id > 0)
                {
                    rNo++;
                    chargesXEle.Add(new XElement("ChargesDeductionData",
                                        new XAttribute("MenuItemId", _menuItemId),
                                        new XAttribute("TransId", _transId),
                                        new XAttribute("RNo", rNo),
                                        new XAttribute("AccountId", labourData.Product.BaseData.Id),
                                        new XAttribute("Charges", labourData.Amount),
                                        new XAttribute("Deductions", 0),
                                        new XAttribute("ChargesInCC", labourData.Amount),
                                        new XAttribute("DeductionsInCC", 0),
                                        new XAttribute("ExecutiveId", _headerData.Executive.Id),
                                        new XAttribute("LineInfo", labourData.LineInfo ?? string.Empty),
                                        new XAttribute("PreVAT", 0),
                                        new XAttribute("ServiceTaxRate", labourData.STRate),
                                        new XAttribute("ServiceTax", labourData.ST),
                                        new XAttribute("EdCessRate", labourData.EdCessRate),
                                        new XAttribute("EdCess", labourData.EdCess),
                                        new XAttribute("SHEdCessRate", labourData.SHEdCessRate),
                                        new XAttribute("SHEdCess", labourData.SHEdCess),
                                        new XAttribute("VATRate", 0),
                                        new XAttribute("VAT", 0),
                                        new XAttribute("CSTRate", 0),
                                        new XAttribute("CST", 0),
                                        new XAttribute("TotalCharges", labourData.LabourNet),
                                        new XAttribute("Abeitment", 0)));
                }
            }
            return chargesXEle;
        }

        /// <summary>
        /// Reads the saved labour lines back (the ChargesDeductions rows written by
        /// GetChargesDataXElementRowWise), ending with the blank entry row.
        /// </summary>
        public void DoLabourFillingValuesForJobcardInvoiceEditing(XElement chargesDataXEle)
        {
            foreach (XElement dataXEle in chargesDataXEle.Elements())
            {
                JobcardInvoiceNonInventoryProductsBodyData labourData = new JobcardInvoiceNonInventoryProductsBodyData(this);
                labourData.Product = lh.GetItemMstData(dataXEle.Attribute("AccountId").Value);
                labourData.Amount = Convert.ToDecimal(dataXEle.Attribute("Charges").Value);
                labourData.STRate = Convert.ToDecimal(dataXEle.Attribute("ServiceTaxRate").Value);
                labourData.EdCessRate = Convert.ToDecimal(dataXEle.Attribute("EdCessRate").Value);
                labourData.SHEdCessRate = Convert.ToDecimal(dataXEle.Attribute("SHEdCessRate").Value);
                labourData.LabourNet = Convert.ToDecimal(dataXEle.Attribute("TotalCharges").Value);
                labourData.LineInfo = dataXEle.Attribute("LineInfo").Value;
                _labourBodyDataSource.Add(labourData);
            }
            AddNewRowToTheLabourDataGridWithHeaderMstValues();
        }

        /// <summary>
        /// Payment rows against the customer, as the sales invoice writes them; the last entry,
        /// the blank entry row, is not written.
        /// </summary>
        public XElement GetPaymentsDataXElement()
        {
            XElement Records = new XElement("Accounts");
            int RNo = 0;
            foreach (PaymentsData item in _paymentsDataSource)
            {
                if (RNo < _paymentsDataSource.Count - 1)
                {
                    RNo++;
                    XElement Record = vdh.GetAccountsDataXElement(_menuItemId, _transId, RNo, _headerData.Customer.Id, item.Account.Id, item.Amount, 0, 0, 0, 0, item.Amount, item.Executive.Id,
                        0, _headerData.Division.Id, 0, 0, 0, 0, 0, 0, 0, 0, item.LineInfo, string.Empty, 0, item.InstrumentType, item.InstrumentNo, item.InstrumentDate, item.InstrumentDetails, 0, 0, item.AmountInCC, 0, 0);
                    Records.Add(Record);
                }
            }
            return Records;
        }

        /// <summary>
        /// Only bills with a positive adjustment are written, numbered from 1.
        /// </summary>
        public XElement GetBillsAdjustmentDataXElement()
        {
            XElement Records = new XElement("BillsAdjusment");
            int RNo = 0;
            foreach (BillsAdjustmentsData item in _billsAdjustmentsDataSource)
            {
                if (item.Adjustments > 0)
                {
                    RNo++;
                    Records.Add(new XElement("BillsAdjusmentData",
                                            new XAttribute("MenuItemId", _menuItemId),
                                            new XAttribute("TransId", _transId),
                                            new XAttribute("RNo", RNo),
                                            new XAttribute("PendingSetoffValue", item.Adjustments),
                                            new XAttribute("PendingId", item.PendingId),
                                            new XAttribute("Date", item.Date),
                                            new XAttribute("VoucherNo", item.VoucherNo),
                                            new XAttribute("AgainstTransId", item.AgainstTransId),
                                            new XAttribute("PendingRaised", item.PendingRaised),
                                            new XAttribute("Balance", item.Balance),
                                            new XAttribute("AmountAdjust", item.Adjustments),
                                            new XAttribute("TabId", 0)));
                }
            }
            return Records;
        }

        /// <summary>
        /// The valuation rows of the stock that GetStockLedgerDataXElementRowWiseForOutputForJI
        /// issues: inventory lines, for the quantity not already issued on the job card, with the
        /// same row numbers.
        /// </summary>
        public XElement GetStockValuationDataXElementRowWiseForJI()
        {
            XElement stockValuationXEle = new XElement("StockValuation");
            int rNo = 0;
            foreach (JobcardInvoiceBodyData bodyData in _invoiceBodyDataSource)
            {
                if (rNo < _invoiceBodyDataSource.Count - 1)
                {
                    rNo++;
                    if (!IsNonInventory(bodyData.Product.Id) && bodyData.Qty != 0 && bodyData.Qty > bodyData.IssuedQty - bodyData.ReturnedQty)
                    {
                        stockValuationXEle.Add(vdh.GetStockValuationDataXElement(_menuItemId, _transId, rNo, _headerData.DateAsString, _headerData.StorageBin.Id, bodyData.Product.Id,
                            0, 0, 0, bodyData.Qty - bodyData.IssuedQty + bodyData.ReturnedQty, bodyData.AssVal, bodyData.AssVal, _headerData.Currency.Id, 1, 0));
                    }
                }
            }
            return stockValuationXEle;
        }

        /// <summary>
        /// Each inventory product, once by name, whose balance in the header's branch, location
        /// and bin does not cover the quantity this invoice issues (the quantity beyond what the
        /// job card already issued, summed over the product's lines). Empty unless one of the two
        /// negative-stock options is on.
        /// </summary>
        public List<NegativeBalancesData> DoNotAllowNegativeStockValidation()
        {
            List<NegativeBalancesData> negativeDataList = new List<NegativeBalancesData>();
            if (LoginUserOptions.EnableNegativeStockWarnings || LoginUserOptions.DoNotAllowNegativeStock)
            {
                int rNo = 0;
                foreach (JobcardInvoiceBodyData data in _invoiceBodyDataSource)
                {
                    rNo++;
                    if (rNo < _invoiceBodyDataSource.Count && data.Product.Id > 0 && !IsNonInventory(data.Product.Id))
                    {
                        decimal balance = data.GetBalanceByBranchAndLocation(_headerData.Branch.Id, _headerData.Location.Id, _headerData.StorageBin.Id, data.Product);
                        decimal issueQty = _invoiceBodyDataSource.Where(x => x.Product.Id.Equals(data.Product.Id)).Sum(x => x.Qty - x.IssuedQty + x.ReturnedQty);
                        data.Balance = balance;
                        if ((balance < 0 || balance < issueQty) && negativeDataList.Where(x => x.Product.Equals(data.Product.Name)).Count() == 0)
                        {
                            negativeDataList.Add(new NegativeBalancesData { Product = data.Product.Name, Description = data.Product.Description });
                        }
                    }
                }
            }
            return negativeDataList;
        }

        private bool IsNonInventory(long productId)
        {
            MstBaseUnitData baseUnitData = new MasterPropertiesHelper().GetMstBaseUnitDataByGivenId(productId);
            return baseUnitData != null && baseUnitData.IsNonInventory > 0;
        }
    }
}
