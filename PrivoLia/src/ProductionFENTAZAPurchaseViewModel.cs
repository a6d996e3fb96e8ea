using BrivaVio;
using TalleTor;
using TalleTor.Constants;
using TalleTor.DataModel;
using TalleTor.Helpers;
using System.Linq;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System;
using System.Windows;
using PrivoLia.TransactionsModel;

namespace PrivoLia
{
    public partial class ProductionFENTAZAPurchaseViewModel
    {
        
        public ProductionFENTAZAPurchaseHeaderData _headerData;
        public ProductionFENTAZAPurchaseSummaryData _footerData;
        public OtherCostsData _otherCostsHeaderData;
        public ChargesDeductionData _chargesDeductionHeaderData;
        public BillsAdjustmentsData _billsAdjustmentsHeaderData;
        public BillsAdjustmentsData _billsAdjustmentsSummaryData;
        public DocumentAttachment _documentAttachmentsData;
        public AllocatedCostsSummaryData _allocatedCostsSummaryData;

        public ObservableCollection<ProductionFENTAZAPurchaseHeaderData> vendorDataSource;
        public ObservableCollection<ProductionFENTAZAPurchaseBodyData> _bodyDataSource;
        public ObservableCollection<ProductionFENTAZAPurchaseSummaryData> _footerDataSource;
        public List<ProductionFENTAZAPurchaseBodyData> beforeEditingList;
        public ObservableCollection<ChargesDeductionData> _chargesDeductionDataSource;
        public ObservableCollection<OtherCostsData> _otherCostsDataSource;
        public ObservableCollection<BillsAdjustmentsData> _billsAdjustmentsDataSource;
        public ObservableCollection<PaymentsData> _paymentsDataSource;
        public ObservableCollection<AllocatedCostData> _allocatedCostsDataSource;
        public ObservableCollection<ImportCostData> _importCostsDataSource;
        public ObservableCollection<RMAData> _tempDataSource;
        public ObservableCollection<RMAData> _deletingDataSource;

        public AccountingPOSSearchPanelData _searchPanelData;
        public List<ProductionFENTAZAPurchaseBodyData> _searchPanelList;
        public List<ProductionFENTAZAPurchaseBodyData> _accountingBarcodeModifiedDataList;


        #region Constructor
        public ProductionFENTAZAPurchaseViewModel(int menuItemId, int transId)
        {
            _menuItemId = menuItemId;
            _transId = transId;
            lh = new TalleTor.Helpers.ListHelper();
            dch = new DataConnHelper();
            tvH = new TrailVersionHelper();
            _mph = new MasterPropertiesHelper();
            vdh = new VoucherDataHelper();


            // The header and body rows get this view model passed in, so they can read its lookup
            // lists and settings.
            _headerData = new ProductionFENTAZAPurchaseHeaderData(this);
            _documentAttachmentsData = new DocumentAttachment();
            vendorDataSource = new ObservableCollection<ProductionFENTAZAPurchaseHeaderData>();
            vendorDataSource.Add(new ProductionFENTAZAPurchaseHeaderData(this));
            // Body aggregate Root
            _bodyDataSource = new ObservableCollection<ProductionFENTAZAPurchaseBodyData>();
            // The grid starts with one empty row; the body checks leave out the last row, which is
            // this one.
            _bodyDataSource.Add(new ProductionFENTAZAPurchaseBodyData(this));
            // Summary     
            _footerData = new ProductionFENTAZAPurchaseSummaryData(this);
            _footerDataSource = new ObservableCollection<ProductionFENTAZAPurchaseSummaryData>();
            // The footer collection holds the same instance as _footerData, so bill value changes
            // in the grid are what BillValueValidation reads.
            _footerDataSource.Add(_footerData);
            _otherCostsHeaderData = new OtherCostsData();
            // The charges header copies the header's date, exchange rate and tax class as they are
            // at construction; later header edits do not reach it here.
            _chargesDeductionHeaderData = new ChargesDeductionData(_headerData.Date, _headerData.ExchangeRate, _headerData.TaxClass, "1");
            _chargesDeductionDataSource = new ObservableCollection<ChargesDeductionData>();
            _otherCostsDataSource = new ObservableCollection<OtherCostsData>();
            _allocatedCostsDataSource = new ObservableCollection<AllocatedCostData>();
            _importCostsDataSource = new ObservableCollection<ImportCostData>();
            _billsAdjustmentsHeaderData = new BillsAdjustmentsData(new BillsAdjustmentsViewModel());
            _billsAdjustmentsSummaryData = new BillsAdjustmentsData(new BillsAdjustmentsViewModel());
            _billsAdjustmentsDataSource = new ObservableCollection<BillsAdjustmentsData>();
            _paymentsDataSource = new ObservableCollection<PaymentsData>();
            beforeEditingList = new List<ProductionFENTAZAPurchaseBodyData>();
            _tempDataSource = new ObservableCollection<RMAData>();
            _deletingDataSource = new ObservableCollection<RMAData>();
            _allocatedCostsSummaryData = new AllocatedCostsSummaryData();
            // Lists are filled before the round-off account is set, and both run only after
            // _headerData exists, because the round-off step reads and writes the header.
            FillHeaderMasterDataByLoginSession();
            SetRoundoffAccountByLoginUserSession();

            //Accounting POS
            _searchPanelData = new AccountingPOSSearchPanelData();
            _searchPanelList = new List<ProductionFENTAZAPurchaseBodyData>();
            _accountingBarcodeModifiedDataList = new List<ProductionFENTAZAPurchaseBodyData>();

        }
        #endregion

        private TalleTor.Helpers.ListHelper lh;
        private DataConnHelper dch;
        private TrailVersionHelper tvH;
        private MasterPropertiesHelper _mph;
        private VoucherDataHelper vdh;

        public List<CommonMstData> BranchList = new List<CommonMstData>();
        public List<CommonMstData> ToBranchList = new List<CommonMstData>();
        public List<CommonMstData> PartyAliasList = new List<CommonMstData>();
        public List<CommonMstData> PartyList = new List<CommonMstData>();
        public List<CommonMstData> ContraAccountList = new List<CommonMstData>();
        public List<CommonMstData> TaxAndRoundoffAccountList = new List<CommonMstData>();
        public List<CommonMstData> VoucherTypeList = new List<CommonMstData>();
        public List<CommonMstData> TaxClassList;
        public List<CommonMstData> TaxTypeList = new List<CommonMstData>();
        public List<CommonMstData> PriceListList = new List<CommonMstData>();
        public List<CommonMstData> LocationList = new List<CommonMstData>();
        public List<CommonMstData> AgentList = new List<CommonMstData>();
        public List<CommonMstData> TransporterList = new List<CommonMstData>();
        public List<CommonMstData> ExecutiveList = new List<CommonMstData>();
        public List<CommonMstData> StorageBinList = new List<CommonMstData>();
        public List<CommonMstData> ProductAliasList = new List<CommonMstData>();
        public List<CommonMstData> ProductList = new List<CommonMstData>();
        public List<CommonMstData> WSProductList = new List<CommonMstData>();
        public List<CommonMstData> UnitList = new List<CommonMstData>();
        public List<CommonMstData> ColorList = new List<CommonMstData>();
        public List<CommonMstData> SizeList = new List<CommonMstData>();
        public List<CommonMstData> SizeSetList = new List<CommonMstData>();
        public List<MstType> roundoffTypeList = new List<MstType>();
        public List<CommonMstData> CurrencyList = new List<CommonMstData>();
        public List<CommonMstData> ExchangeRateTypeList = new List<CommonMstData>();
        public List<CommonMstData> BranchZoneList = new List<CommonMstData>();
        public List<CommonMstData> ProductCategoryList = new List<CommonMstData>();
        public List<CommonMstData> VendorList = new List<CommonMstData>();
        public List<CommonMstData> StorageBinTypeList = new List<CommonMstData>();
        public List<CommonMstData> ReasonList = new List<CommonMstData>();

        public List<CommonMstData> AcceptedBinList = new List<CommonMstData>();
        public List<CommonMstData> RejectedBinList = new List<CommonMstData>();
        public List<CommonMstData> TransitBinList = new List<CommonMstData>();
        public List<BarcodePolicyMstData> BarCodePolicyList = new List<BarcodePolicyMstData>();
        public List<CommonMstData> CostCentresList = new List<CommonMstData>();
        public List<CommonMstData> BrandList = new List<CommonMstData>();
        public List<CommonMstData> CategoryList = new List<CommonMstData>();
        public List<CommonMstData> SubCategoryList = new List<CommonMstData>();


        public int _menuItemId;
        public long _transId;
        public long _pendingId;


        #region MasterFilling

        /// <summary>
        /// Sets the Roundoff account based 
        /// on the General settings <see cref="GeneralSettingsRoundoffSettingsData"/> DoNotPostToPurchaseAccount field
        /// </summary>
        public void SetRoundoffAccountByLoginUserSession()
        {
            GeneralSettingsRoundoffSettingsData _generalSettingsData = LoginUserSession._getGeneralSettingsData;
            // A value of 1 posts round-off to the dedicated purchase round-off account from
            // general settings; any other value posts it to the header contra account.
            if (_generalSettingsData.DoNotPostToPurchaseAccount == 1)
            {
                _headerData.RoundoffAccount = _generalSettingsData.PurchaseRoundoffAccount.BaseData;
            }

            else
            {
                // This copies whatever the contra account holds when this runs; during
                // construction that is the header's initial value, so it does not follow later
                // changes to the contra account.
                _headerData.RoundoffAccount = _headerData.ContraAccount;
            }

        }
        /// <summary>
        ///  To get the Party list based on login options
        /// </summary>
        /// <returns></returns>
        public List<CommonMstData> GetPartyListBasedOnBranch()
        {
            List<CommonMstData> list = new List<CommonMstData>();

            // The list starts from suppliers alone or from the whole parties group, depending on
            // the login option; both are limited to the top 50 masters.
            if (LoginUserOptions.ShowOnlySuppliersInPurchase == true)
            {
                list = lh.GetTop50MastersFromDataBase(LandevelEnums.MstTypeId.Supplier, LandevelEnums.MasterType.OLE);



                // With branch-wise financial accounts on, an empty or unset branch gives an empty
                // list; when a valid branch is set the fetched list is returned unchanged.
                if (LoginUserOptions.EnableBranchWiseFinancialAccounts == true)
                {
                    if (this._headerData.Branch != null && this._headerData.Branch.Id > 0)
                    {

                    }

                    else
                    {
                        list = new List<CommonMstData>();
                    }
                }
            }

            else
            {
                list.AddRange(lh.GetTop50MastersFromDataBase(new MstTypeGroup().PartiesGroup, LandevelEnums.MasterType.OLE));


                if (LoginUserOptions.EnableBranchWiseFinancialAccounts == true)
                {
                    if (this._headerData.Branch != null && this._headerData.Branch.Id > 0)
                    {

                    }

                    else
                    {
                        list = new List<CommonMstData>();
                    }
                }
            }
            return list;

        }

        /// <summary>
        ///  To get the Party list based on login options
        /// </summary>
        /// <returns></returns>
        public List<CommonMstData> GetPartyListWithCashAndBankAccountsBasedOnBranch()
        {
            List<CommonMstData> list = new List<CommonMstData>();

            // This picks parties by the sales customer option, even though the method sits in the
            // purchase view model.
            if (LoginUserOptions.ShowOnlyCustomersInSales == true)
            {
                list = lh.GetTop50MastersFromDataBase(LandevelEnums.MstTypeId.Customer, LandevelEnums.MasterType.OLE);



                if (LoginUserOptions.EnableBranchWiseFinancialAccounts == true)
                {
                    if (this._headerData.Branch != null && this._headerData.Branch.Id > 0)
                    {

                    }

                    else
                    {
                        list = new List<CommonMstData>();
                    }
                }
            }

            else
            {
                // The wider group adds cash, bank and OD accounts to the parties, so payments can
                // be posted against those accounts as well.
                list.AddRange(lh.GetTop50MastersFromDataBase(new MstTypeGroup().PartiesGroupWithCashBankODAccounts, LandevelEnums.MasterType.OLE));


                // As in the party list above, a missing or zero branch empties the result when
                // branch-wise financial accounts are enabled.
                if (LoginUserOptions.EnableBranchWiseFinancialAccounts == true)
                {
                    if (this._headerData.Branch != null && this._headerData.Branch.Id > 0)
                    {

                    }

                    else
                    {
                        list = new List<CommonMstData>();
                    }
                }
            }
            return list;

        }
        #region FillHeaderMasterDataByLoginSession


        /// <summary>
        /// Creates Masterdata from the file/Database and assigns to the data members contained by the class
        /// </summary>
        public void FillHeaderMasterDataByLoginSession()
        {
            TaxAndRoundoffAccountList = new List<CommonMstData>();
            // Tax and round-off accounts are gathered from every master type in the tax accounts
            // group, with up to 50 entries from each type added in turn.
            foreach (int item in new MstTypeGroup().TaxAccountsGroup)
            {
                TaxAndRoundoffAccountList.AddRange(lh.GetTop50MastersFromDataBase(item, LandevelEnums.MasterType.OLE));
            }
            TaxTypeList = lh.GetCommonMstDataList(LandevelEnums.MstTypeId.TaxType);
            PriceListList = lh.GetCommonMstDataList(LandevelEnums.MstTypeId.PriceListType);
            LocationList = lh.GetCommonMstDataList(LandevelEnums.MstTypeId.BranchBasedLocation);
            AgentList = lh.GetCommonMstDataList(LandevelEnums.MstTypeId.Agent);
            TransporterList = lh.GetCommonMstDataList(LandevelEnums.MstTypeId.Transporter);
            VoucherTypeList = lh.GetCommonMstDataList(LandevelEnums.MstTypeId.VoucherType);
            ExecutiveList = lh.GetCommonMstDataList(LandevelEnums.MstTypeId.Executive);
            UnitList = lh.GetCommonMstDataList(LandevelEnums.MstTypeId.UnitName);
            ColorList = lh.GetCommonMstDataList(LandevelEnums.MstTypeId.Color);
            TaxClassList = lh.GetCommonMstDataList(LandevelEnums.MstTypeId.TaxClass);
            // The product list starts empty instead of being loaded up front, unlike the other
            // lists filled here.
            ProductList = new List<CommonMstData>();
            CurrencyList = lh.GetCommonMstDataList(LandevelEnums.MstTypeId.Currency);
            ExchangeRateTypeList = lh.GetCommonMstDataList(LandevelEnums.MstTypeId.ExchangeRateType);
            BranchZoneList = lh.GetCommonMstDataList(LandevelEnums.MstTypeId.BranchZone);
            ProductCategoryList = lh.GetCommonMstDataList(LandevelEnums.MstTypeId.MainCategory);
            StorageBinList = lh.GetCommonMstDataList(LandevelEnums.MstTypeId.StorageBinBasedOnBranch);
            StorageBinTypeList = lh.GetCommonMstDataList(LandevelEnums.MstTypeId.StorageBinType);
            ReasonList = lh.GetCommonMstDataList(LandevelEnums.MstTypeId.Reason);
            // Target branches come from the zone master type rather than from the common list
            // lookup the other lists use.
            ToBranchList = lh.GetTop50MastersFromDataBase(LandevelEnums.MstTypeId.Branch,LandevelEnums.MasterType.ZONE);
            CostCentresList = lh.GetCommonMstDataList(LandevelEnums.MstTypeId.CostCentre);
            BrandList = lh.GetCommonMstDataList(LandevelEnums.MstTypeId.Brand);
            // CategoryList and ProductCategoryList are both loaded from the MainCategory master
            // type.
            CategoryList = lh.GetCommonMstDataList(LandevelEnums.MstTypeId.MainCategory);
            SubCategoryList = lh.GetCommonMstDataList(LandevelEnums.MstTypeId.SubCategory);
            SizeSetList = lh.GetCommonMstDataList(LandevelEnums.MstTypeId.SizeSet);


        }
        #endregion

        #endregion

        #region NormalVouchers

        #region PurchaseVoucher
        /// <summary>
        /// Makes sure the Header transaction is validated, chacks if #Branch,#Vendor,#ContraAccount,Date,
        /// Location and StorageBin are defined/set.
        /// Decision gets taken based on these parameters, data tansfer takes place at a later stage
        /// </summary>
        /// <returns></returns>
        public bool DoHeaderTransactionValidation()                                 // Rules For Saving Header Transaction
        {
            // The null checks run first so the Id tests below never dereference a missing
            // selection; an Id of zero or less also counts as not chosen.
            if (!string.IsNullOrEmpty(_headerData.DateAsString) && _headerData.Branch != null && _headerData.Party != null && _headerData.ContraAccount != null && _headerData.Location != null && _headerData.StorageBin != null)
            {
                if (_headerData.Branch.Id > 0 && _headerData.Party.Id > 0 && _headerData.ContraAccount.Id > 0 && _headerData.Location.Id > 0 && _headerData.StorageBin.Id > 0)
                {
                    return true;
                }

                else

                    return false;
            }

            else
                return false;
        }

        /// <summary>
        /// Makes sure that _bodyDataSource contains data, the first object contained at the last index will not be validated,
        /// if the product and qty are set, validation gets passed on, if not it fails
        /// </summary>
        /// <returns></returns>
        public bool DoBodyTransactionValidation()                                   // Rules For Saving body Transaction
        {
            bool valid = false;
            if (_bodyDataSource.Count > 0)
            {
                int currentIndex = 0;

                foreach (ProductionFENTAZAPurchaseBodyData item in this._bodyDataSource)
                {
                    currentIndex += 1;
                    // The last row in the grid is left out, so with 3 rows only the first 2 are
                    // checked; a grid holding just that one row returns false because valid is
                    // never set.
                    if (currentIndex < this._bodyDataSource.Count)
                    {
                        // This check needs a quantity strictly above zero, so negative quantities
                        // fail here while the other body checks accept them.
                        if (item.Product != null && item.Qty > 0)
                        {
                            valid = true;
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
        /// Makes sure the Header transaction is validated, chacks if #Branch,#Supplier,#ContraAccount,#Currency and #Date
        /// are defined/set.
        /// Decision gets taken based on these parameters, data transfer takes place at a later stage
        /// </summary>
        /// <returns></returns>
        public bool DoHeaderTransactionValidationForPReturns()                      // Rules For Saving Header Transaction
        {
            if (!string.IsNullOrEmpty(_headerData.DateAsString) && _headerData.Branch != null && _headerData.Party != null && _headerData.ContraAccount != null)
            {
                // Currency is read without a null check, so this needs the header Currency to be
                // set before validation runs.
                if (_headerData.Branch.Id > 0 && _headerData.Party.Id > 0 && _headerData.ContraAccount.Id > 0 && _headerData.Currency.Id > 0)
                {
                    return true;
                }

                else

                    return false;
            }

            else
                return false;

        }
        /// <summary>
        /// Makes sure that _bodyDataSource contains data, the first object contained at the last index will not be validated,
        /// if the product, qty and Contraaccount are set, validation gets passed on, if not it fails
        /// </summary>
        /// <returns></returns>
        public bool DoBodyTransactionValidationForPReturns()                        // Rules For Saving body Transaction
        {
            bool valid = false;
            if (_bodyDataSource.Count > 0)
            {
                int currentIndex = 0;

                foreach (ProductionFENTAZAPurchaseBodyData item in this._bodyDataSource)
                {
                    currentIndex += 1;
                    if (currentIndex < this._bodyDataSource.Count)
                    {
                        // A row whose product or contra account is still null is skipped rather
                        // than failed; it adds nothing to the result, so a grid of only such rows
                        // returns false.
                        if (item.Product != null && item.ContraAccount != null)
                        {
                            // Qty is tested with not-equal-zero, so a negative quantity passes
                            // here, unlike the purchase voucher body check, which needs a quantity
                            // above zero.
                            if (item.Product.Id > 0 && item.ContraAccount.Id > 0 && item.Qty != 0)
                            {
                                valid = true;
                            }
                            else
                            {
                                return false;
                            }
                        }
                    }
                }
            }
            return valid;
        }

        /// <summary>
        /// Passes only when the bill value of the summary is greater than zero
        /// </summary>
        /// <returns></returns>
        public bool BillValueValidation()
        {
            // A bill value of zero or below fails the check, so a voucher whose total is negative
            // cannot pass.
            if (_footerData.BillValue > 0)
            {
                return true;
            }

            else
                return false;
        }

        #region Purchase Vouchers Against Material Receipts

        /// <summary>
        /// Makes sure the Header transaction is validated, chacks if #Branch, #Supplier And #ContraAccount are defined/set.
        /// Decision gets taken based on these parameters, data transfer takes place at a later stage
        /// </summary>
        /// <returns></returns>
        public bool DoHeaderTransactionValidationForPurchaseVouchersAgainstMR()                // Rules For Saving Header Transaction
        {
            if (!string.IsNullOrEmpty(_headerData.DateAsString) && _headerData.Branch != null && _headerData.Party != null && _headerData.ContraAccount != null)
            {
                if (_headerData.Branch.Id > 0 && _headerData.Party.Id > 0 && _headerData.ContraAccount.Id > 0)
                {
                    return true;
                }

                else

                    return false;
            }

            else
                return false;
        }
        #endregion
        #endregion

        #region Material Receipt

        /// <summary>
        /// Makes sure the Header transaction is validated, chacks if #Branch,#Supplier,#AcceptedBin,#RejectedBin, Location and Date 
        /// are defined/set.
        /// Decision gets taken based on these parameters, data tansfer takes place at a later stage
        /// </summary>
        /// <returns></returns>
        public bool DoHeaderTransactionValidationForMaterialReceipts()              // Rules For Saving Header Transaction
        {
            // Material receipts need both an accepted and a rejected bin, because body lines split
            // their quantity between the two.
            if (!string.IsNullOrEmpty(_headerData.DateAsString) && _headerData.Branch != null && _headerData.Party != null && _headerData.Location != null && _headerData.AcceptedBin != null && _headerData.RejectedBin != null)
            {
                if (_headerData.Branch.Id > 0 && _headerData.Party.Id > 0 && _headerData.Location.Id > 0 && _headerData.RejectedBin.Id > 0 && _headerData.AcceptedBin.Id > 0)
                {
                    return true;
                }

                else

                    return false;
            }

            else
                return false;
        }

        /// <summary>
        /// This is the accounting variant, which asks only for date, branch, party and location,
        /// with no bins.
        /// </summary>
        public bool DoHeaderTransactionValidationForAccMaterialReceipts()              // Rules For Saving Header Transaction
        {
            if (!string.IsNullOrEmpty(_headerData.DateAsString) && _headerData.Branch != null && _headerData.Party != null && _headerData.Location != null)
            {
                if (_headerData.Branch.Id > 0 && _headerData.Party.Id > 0 && _headerData.Location.Id > 0)
                {
                    return true;
                }

                else

                    return false;
            }

            else
                return false;
        }

        /// <summary>
        /// Makes sure the Header transaction is validated, chacks if #Branch,#Vendor,#StorageBin,Date 
        /// and Location are defined/set.
        /// Decision gets taken based on these parameters, data tansfer takes place at a later stage
        /// </summary>
        /// <returns></returns>
        public bool DoHeaderTransactionValidationForMaterialReturns()                                 // Rules For Saving Header Transaction
        {
            // Material returns need a single storage bin instead of the accepted and rejected pair
            // that receipts use.
            if (!string.IsNullOrEmpty(_headerData.DateAsString) && _headerData.Branch != null && _headerData.Party != null && _headerData.Location != null && _headerData.StorageBin != null)
            {
                if (_headerData.Branch.Id > 0 && _headerData.Party.Id > 0 && _headerData.Location.Id > 0 && _headerData.StorageBin.Id > 0)
                {
                    return true;
                }

                else

                    return false;
            }

            else
                return false;
        }

        /// <summary>
        /// Makes sure that _bodyDataSource contains data, the first object contained at the last index will not be validated,
        /// if the product and qty are set, validation gets passed on, if not it fails
        /// </summary>
        /// <returns></returns>
        public bool DoBodyTransactionValidationForMaterialReturns()                // Rules For Saving body Transaction
        {
            bool valid = false;
            if (_bodyDataSource.Count > 0)
            {
                int currentIndex = 0;

                foreach (ProductionFENTAZAPurchaseBodyData item in this._bodyDataSource)
                {
                    currentIndex += 1;
                    if (currentIndex < this._bodyDataSource.Count)
                    {
                        // A row with no product is skipped instead of failed, so blank rows
                        // between filled ones do not block saving.
                        if (item.Product != null)
                        {
                            if (item.Product.Id > 0 && item.Qty != 0)
                            {
                                valid = true;
                            }
                            else
                            {
                                return false;
                            }
                        }
                    }
                }
            }
            return valid;
        }

        /// <summary>
        /// Makes sure that _bodyDataSource contains data, the first object contained at the last index will not be validated,
        /// if the product and qty are set and accepted plus rejected qty equals the qty, validation gets passed on, if not it fails
        /// </summary>
        /// <returns></returns>
        public bool DoBodyTransactionValidationForMaterialReceipts()                // Rules For Saving body Transaction
        {
            bool valid = false;
            if (_bodyDataSource.Count > 0)
            {
                int currentIndex = 0;

                foreach (ProductionFENTAZAPurchaseBodyData item in this._bodyDataSource)
                {
                    currentIndex += 1;
                    if (currentIndex < this._bodyDataSource.Count)
                    {
                        if (item.Product != null)
                        {
                            if (item.Product.Id > 0 && item.Qty != 0)
                            {
                                // Quantity counts only as split when the accepted and rejected
                                // quantities add up to it exactly, for example accepted 8 plus
                                // rejected 2 against a quantity of 10; any other split stops the
                                // check with false.
                                if (item.AcceptedQty + item.RejectedQty == item.Qty)
                                {
                                    // Looked up once per line that reaches this point; the result
                                    // is dereferenced without a null check, so the product id must
                                    // resolve to base unit data.
                                    MstBaseUnitData myData = _mph.GetMstBaseUnitDataByGivenId(item.Product.Id);
                                    // The serial number checks run only when RMA is enabled and
                                    // the product's barcode type is SN, SNStrict or PartialEntry;
                                    // every other product skips straight to the assignment below.
                                    if (LoginUserOptions.EnableRMA == true && (myData.IsSerialNoProduct.Equals(Convert.ToInt32(PrivoLia.BarcodeTypeId.SN)) || myData.IsSerialNoProduct.Equals(Convert.ToInt32(PrivoLia.BarcodeTypeId.SNStrict)) || myData.IsSerialNoProduct.Equals(Convert.ToInt32(PrivoLia.BarcodeTypeId.PartialEntry))))
                                    {
                                        // SN and SNStrict products marked unique need one RMA
                                        // entry per unit, so a quantity of 5 needs exactly 5 RMA
                                        // rows; a quantity of 5 with 4 rows fails.
                                        if ((myData.IsSerialNoProduct.Equals(Convert.ToInt32(PrivoLia.BarcodeTypeId.SN)) || myData.IsSerialNoProduct.Equals(Convert.ToInt32(PrivoLia.BarcodeTypeId.SNStrict))) && item.IsUnique.Equals(1))
                                        {
                                            if (item.Qty == item.RMADataSource.Count)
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
                                            // PartialEntry products, and SN or SNStrict products
                                            // not marked unique, must carry exactly one RMA entry
                                            // whatever the quantity; zero or two entries fail.
                                            if (item.RMADataSource.Count == 1)
                                            {
                                                valid = true;
                                            }
                                            else
                                            {
                                                return false;
                                            }
                                        }
                                    }
                                    // Reached whenever the accepted and rejected split matches and
                                    // the RMA branch above did not return false, so a line without
                                    // RMA rules is accepted here.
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
            }
            return valid;

        }
        #endregion

        #region Production FENTAZA Purchases
        /// <summary>
        /// Makes sure the Header transaction is validated, chacks if #Branch and #Vendor are defined/set.
        /// Decision gets taken based on these parameters, data transfer takes place at a later stage
        /// </summary>
        /// <returns></returns>
        public bool DoHeaderTransactionValidationForPurchaseOrders()                // Rules For Saving Header Transaction
        {
            // Only date, branch and party are needed, since orders do not post to a contra
            // account.
            if (!string.IsNullOrEmpty(_headerData.DateAsString) && _headerData.Branch != null && _headerData.Party != null)
            {
                if (_headerData.Branch.Id > 0 && _headerData.Party.Id > 0)
                {
                    return true;
                }

                else

                    return false;
            }

            else
                return false;
        }
        /// <summary>
        /// Makes sure that _bodyDataSource contains data, the first object contained at the last index will not be validated,
        /// if the product and qty are set, validation gets passed on, if not it fails
        /// </summary>
        /// <returns></returns>
        public bool DoBodyTransactionValidationForPurchaseOrders()                  // Rules For Saving body Transaction
        {
            bool valid = false;
            if (_bodyDataSource.Count > 0)
            {
                int currentIndex = 0;

                foreach (ProductionFENTAZAPurchaseBodyData item in this._bodyDataSource)
                {
                    currentIndex += 1;
                    if (currentIndex < this._bodyDataSource.Count)
                    {
                        if (item.Product != null)
                        {
                            if (item.Product.Id > 0 && item.Qty != 0)
                            {
                                valid = true;

                            }
                            else
                            {
                                return false;
                            }

                        }
                    }
                }
            }
            return valid;
        }

        public bool DoHeaderTransactionValidationForDefineInventoryLevels()                // Rules For Saving Header Transaction
        {
            // Inventory levels are set per product category, so the category must be chosen
            // instead of a party.
            if (!string.IsNullOrEmpty(_headerData.DateAsString) && _headerData.Branch != null && _headerData.ProductCategory != null)
            {
                if (_headerData.Branch.Id > 0 && _headerData.ProductCategory.Id > 0)
                {
                    return true;
                }

                else

                    return false;
            }

            else
                return false;
        }

        public bool DoBodyTransactionValidationForDefineInventoryLevelsBody()                // Rules For Saving body Transaction
        {
            // Only the total across all rows is tested, so one row with a positive re-order level
            // lets the save pass even if the other rows are zero.
            if (_bodyDataSource.Sum(x => x.ReOrderLevel) > 0)
            {
                return true;
            }

            else

                return false;
        }
        #endregion

        #region StockTransfer/Production/Purchase Orders/Quotation/Proforma Purchase/Purchase Order Cancellation/Material Transfer
        /// <summary>
        /// Makes sure the Header transaction is validated, chacks if #Branch and #Party are defined/set.
        /// Decision gets taken based on these parameters, data tansfer takes place at a later stage
        /// </summary>
        /// <returns></returns>
        public bool DoHeaderTransactionValidationForPurchaseOrdersProformaPurchaseAndPurchaseOrderCancellation()                // Rules For Saving Header Transaction
        {

            if (!string.IsNullOrEmpty(_headerData.DateAsString) && _headerData.Branch != null && _headerData.Party != null)
            {
                if (_headerData.Branch.Id > 0 && _headerData.Party.Id > 0)
                {
                    return true;
                }

                else

                    return false;
            }

            else
                return false;
        }
        /// <summary>
        /// Makes sure that _bodyDataSource contains data, the first object contained at the last index will not be validated,
        /// if the product and qty are set, validation gets passed on, if not it fails
        /// </summary>
        /// <returns></returns>
        public bool DoBodyTransactionValidationForPurchaseOrdersProformaPurchaseAndPurchaseOrderCancellation()                // Rules For Saving body Transaction
        {
            bool valid = false;
            if (_bodyDataSource.Count > 0)
            {
                int currentIndex = 0;

                foreach (ProductionFENTAZAPurchaseBodyData item in this._bodyDataSource)
                {
                    currentIndex += 1;
                    if (currentIndex < this._bodyDataSource.Count)
                    {
                        if (item.Product != null)
                        {
                            if (item.Product.Id > 0 && item.Qty != 0)
                            {
                                valid = true;
                            }
                            else
                            {
                                return false;
                            }

                        }
                    }
                }
            }
            return valid;
        }

        /// <summary>
        /// Makes sure that _bodyDataSource contains data, every object including the last one gets validated,
        /// if the product and qty are set, validation gets passed on, if not it fails
        /// </summary>
        /// <returns></returns>
        public bool DoBodyTransactionValidationForRejectedStockReceivedFromBranches()                // Rules For Saving body Transaction
        {
            bool valid = false;
            if (_bodyDataSource.Count > 0)
            {
                int currentIndex = 0;

                foreach (ProductionFENTAZAPurchaseBodyData item in this._bodyDataSource)
                {
                    currentIndex += 1;
                    // With less-than-or-equal every row passes this test, so the last row is
                    // checked too; 3 rows means all 3 are validated.
                    if (currentIndex <= this._bodyDataSource.Count)
                    {
                        if (item.Product != null)
                        {
                            if (item.Product.Id > 0 && item.Qty != 0)
                            {
                                valid = true;
                            }
                            else
                            {
                                return false;
                            }

                        }
                    }
                }
            }
            return valid;
        }

        public bool DoBodyTransactionValidationForPurchaseRequisitionCancellation()                // Rules For Saving body Transaction
        {
            bool valid = false;
            if (_bodyDataSource.Count > 0)
            {


                // No index is tracked here, so every row including the last is checked; rows with
                // no product are skipped and do not affect the result.
                foreach (ProductionFENTAZAPurchaseBodyData item in this._bodyDataSource)
                {

                    if (item.Product != null)
                    {
                        if (item.Product.Id > 0 && item.Qty != 0)
                        {
                            valid = true;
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

        #endregion

        #region Purchase Requistion
        /// <summary>
        /// Makes sure the Header transaction is validated, chacks if #Branch and #Currency are defined/set.
        /// Decision gets taken based on these parameters, data tansfer takes place at a later stage
        /// </summary>
        /// <returns></returns>
        public bool DoHeaderTransactionValidationForPurchaseRequisition()                // Rules For Saving Header Transaction
        {
            if (!string.IsNullOrEmpty(_headerData.DateAsString) && _headerData.Branch != null)
            {
                // Currency is dereferenced here without a null check, unlike Branch, which is
                // tested above.
                if (_headerData.Branch.Id > 0 && _headerData.Currency.Id > 0)
                {
                    return true;
                }

                else

                    return false;
            }

            else
                return false;
        }
        #endregion

        #region Pending/SetOff
        public bool DoValidationForPendingAndPendingSetOff()                // Rules For Saving Header Transaction
        {
            bool valid = false;
            if (_bodyDataSource.Count > 0)
            {
                int currentIndex = 0;

                foreach (ProductionFENTAZAPurchaseBodyData item in this._bodyDataSource)
                {
                    currentIndex += 1;
                    // Rows with no product are skipped, and the last row is not left out here; if
                    // no row has a product the method returns false.
                    if (item.Product != null)
                    {
                        // Only the calendar dates are compared, so a pending voucher dated the
                        // same day as the header passes whatever its time of day; a later date
                        // fails the whole check.
                        if (item.PendingVDate.Date <= _headerData.Date.Date)
                        {
                            valid = true;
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
        #endregion

        #region Rejected stock received from branches

        /// <summary>
        /// Makes sure the Header transaction is validated, chacks if #Branch, #FromBranch and Date 
        /// are defined/set.
        /// Decision gets taken based on these parameters, data tansfer takes place at a later stage
        /// </summary>
        /// <returns></returns>
        public bool DoHeaderTransactionValidationForRejectedStockReceivedFromBranches()              // Rules For Saving Header Transaction
        {
            // Rejected stock from branches needs the source branch as well as the receiving
            // branch.
            if (!string.IsNullOrEmpty(_headerData.DateAsString) && _headerData.Branch != null && _headerData.FromBranch != null)
            {
                if (_headerData.Branch.Id > 0 && _headerData.FromBranch.Id > 0)
                {
                    return true;
                }

                else

                    return false;
            }

            else
                return false;
        }
        #endregion

        #endregion
    }
}
