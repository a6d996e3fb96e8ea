using PrivoLia;
using PrivoLia.HospitalManagementModel;
using PrivoLia.TransactionsModel;
using GarlaRex;
using GarlaRex.ControlFactory;
using GarlaRex.Helpers;
using TalleTor.Constants;
using TalleTor.Rules;
using TalleTor.Helpers;
using TalleTor.LandevelEnums;
using RalbeFen.Helpers;
using RalbeFen.Transactions;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Xml.Linq;
using BarcodesValidationHelper = TalleTor.Helpers.BarcodesValidationHelper;
using DataConnHelper = TalleTor.Helpers.DataConnHelper;
using ListHelper = TalleTor.Helpers.ListHelper;
using LoginUserOptions = TalleTor.Constants.LoginUserOptions;
using MasterType = TalleTor.LandevelEnums.MasterType;

namespace RalbeFen
{
    /// <summary>
    /// The medicines opening stock screen's fields, its constructor from the menu entry, loading,
    /// screen configuration and the transaction commands that no other piece holds, as the opening
    /// stock screen (Transactions/OpeningStockAdvanceUC) does them. The view is built in code
    /// (piece .7); the data lives in HSPMedicinesOpeningStockViewModel.
    /// </summary>
    public partial class HSPMedicinesOpeningStockUC
    {
        private LandevelMenuItemData _fmData;
        public HSPMedicinesOpeningStockViewModel _viewModel;
        int voucherNo = 0, editedVoucherNo = 0, barcodeInstNo = 0, currentDisplayIndex = -1;
        long pluMaxInstNo = 0;
        string _voucherSeries = string.Empty, editedVoucherSeries = string.Empty;
        bool editMode, constructorOpen, isBarcodeGenerate, StopDisplayIndexChanging, editTransactionFromReport;
        ConfigHelperForTrans ch;
        TrailVersionHelper tvh;
        ImportHelper ih;
        DataConnHelper dch;
        MSGHelper msh;
        AccountBarcodeHelper abh;
        VoucherSeriesNoDisplayHelper vsd;
        SequenceHelper sh;
        ListHelper lh;
        CommonHelper cmh;
        BarcodesValidationHelper bvh;
        Dictionary<string, string> userRequiredBodyDict;
        List<SplitableBarcodeConfigurationData> sbConfigList;
        List<string> VoucherList;
        MedicinesEditBodyWindow editModifyUC;
        BarcodeGenerationUC uc;
        ProductDetailsGarmentsUC tempUC;
        ProductSizeDetailsForFootWearUC tempFootWearUC;
        MBProductSizeDetailsForGarmentsAndFootwearUC tempMBUC;
        CustomWindow cwin, tempCWin;

        public HSPMedicinesOpeningStockUC(LandevelMenuItemData fmData) : this()
        {
            _fmData = fmData;
            PrepareConstructorObjects();
        }

        private void PrepareConstructorObjects()
        {
            _viewModel = new HSPMedicinesOpeningStockViewModel(_fmData.MenuItemId);
            userRequiredBodyDict = new Dictionary<string, string>();
            sbConfigList = new List<SplitableBarcodeConfigurationData>();
            ch = new ConfigHelperForTrans();
            tvh = new TrailVersionHelper();
            ih = new ImportHelper();
            dch = new DataConnHelper();
            msh = new MSGHelper();
            abh = new AccountBarcodeHelper();
            vsd = new VoucherSeriesNoDisplayHelper();
            sh = new SequenceHelper();
            lh = new ListHelper();
            cmh = new CommonHelper();
            bvh = new BarcodesValidationHelper();
            constructorOpen = true;
            VoucherList = new List<string>();
            wpHeader.DataContext = _viewModel._headerData;
            wpSerialNo.DataContext = _viewModel._headerData;
            wpProductsDetails.DataContext = _viewModel._productDetailsData;
            wpVoucherDisplay.DataContext = _viewModel._headerData;
            dgBody.ItemsSource = _viewModel._bodyDataSource;
            dgFooter.ItemsSource = _viewModel._summaryDataSource;
            dgBody.LoadingRow += dgBody_LoadingRow;
            dgBody.PreviewKeyDown += dgBody_PreviewKeyDown;
            dgBody.RowEditEnding += dgBody_RowEditEnding;
            dgBody.ColumnReordering += dgBody_ColumnReordering;
            dgBody.ColumnDisplayIndexChanged += dgBody_ColumnDisplayIndexChanged;
            comboBranch.SelectionChanged += comboBranch_SelectionChanged;
            comboLocation.SelectionChanged += comboLocation_SelectionChanged;
            comboExecutive.SelectionChanged += comboExecutive_SelectionChanged;
            txtExchangeRate.LostFocus += txtExchangeRate_LostFocus;
            Loaded += (s, e) => LoadingProcess();
            AssignComboBoxesItemsSource();
            SettingMstTypeIdsToCustomLabelsForConfiguration();
            DateTime fyStartDate = DateTime.Today.Date;
            _viewModel._headerData.Currency = ch.GetCompanyCurrencyForOpeningStock(out fyStartDate);
            _viewModel._headerData.Date = fyStartDate;
            _viewModel._headerData.AsAtDate = fyStartDate.AddDays(-1);
            ApplyingScreenConfiguration();
            sh.SequenceWiseBodySettingProcess(_fmData, dgBody, dgFooter);
            _viewModel._headerData.LastVNo = vsd.GetVoucherSeriesNoWithCharacter(_fmData.LastVoucherSeries, _fmData.LastVoucherNo);
        }

        private void AssignComboBoxesItemsSource()
        {
            _viewModel.BranchList = _viewModel.lh.GetTop50MastersFromDataBase(MstTypeId.Master, MasterType.Branch);
            comboBranch.ItemsSource = _viewModel.BranchList;
            comboLocation.ItemsSource = _viewModel.LocationList;
            comboStorageBin.ItemsSource = _viewModel.StorageBinList;
            comboVoucherType.ItemsSource = _viewModel.VoucherTypeList;
            comboPriceList.ItemsSource = _viewModel.PriceListList;
            comboExecutive.ItemsSource = _viewModel.ExecutiveList;
            comboCurrency.ItemsSource = _viewModel.CurrencyList;
            comboExchangeRateType.ItemsSource = _viewModel.ExchangeRateTypeList;
            comboCostCentre.ItemsSource = _viewModel.CostCentresList;
            comboRack.ItemsSource = _viewModel.RacksLIst;
            dgComboExecutive.ItemsSource = _viewModel.ExecutiveList;
            _viewModel.BarCodePolicyList = new MstHelper().GetBarcodePolicyList();
            comboBarcodePolicy.ItemsSource = _viewModel.BarCodePolicyList;
            _viewModel.AccountList = ch.GetPartyListWithCashAndBankAccountsBasedOnBranch(new MstTypeGroup().CashAccountsGroup, MasterType.Account_OR_Owner, _viewModel._headerData.Branch);
            comboAccount.ItemsSource = _viewModel.AccountList;
            _viewModel.ContraAccountList = ch.GetPartyListWithCashAndBankAccountsBasedOnBranch(MstTypeId.ContraAccountType, MasterType.Account_OR_Owner, _viewModel._headerData.Branch);
            comboContraAccount.ItemsSource = _viewModel.ContraAccountList;
            if (LoginUserOptions.EnableGarments || LoginUserOptions.EnableFootwear)
            {
                _viewModel.PDProductList = _viewModel.lh.GetTop50MastersFromDataBase(MstTypeId.POSItemGroupType, MasterType.Account_OR_Owner);
                comboProduct.ItemsSource = _viewModel.PDProductList;
                comboBrand.ItemsSource = _viewModel.BrandList;
                comboCategory.ItemsSource = _viewModel.CategoryList;
                comboSubCategory.ItemsSource = _viewModel.SubCategoryList;
                comboType.ItemsSource = _viewModel.TypeList;
                comboSubType.ItemsSource = _viewModel.SubTypeList;
                comboStyle.ItemsSource = _viewModel.StyleList;
                comboVariant.ItemsSource = _viewModel.VariantList;
                comboColor.ItemsSource = _viewModel.ColorList;
                comboFromSize.ItemsSource = _viewModel.SizeList;
                comboToSize.ItemsSource = _viewModel.SizeList;
            }
            _viewModel.WSProductList = lh.GetWithOutSerialNoProductListCommonMstFormat(false);
            comboWSProduct.ItemsSource = _viewModel.WSProductList;
        }

        private void SettingMstTypeIdsToCustomLabelsForConfiguration()
        {
            lblBranch.TypeId = 7;
            lblLocation.TypeId = 8;
            lblStorageBin.TypeId = 9;
            lblAccount.TypeId = Convert.ToInt32(MstTypeId.CashType);
            lblContraAccount.TypeId = Convert.ToInt32(MstTypeId.ContraAccountType);
            lblBarcodePolicy.TypeId = Convert.ToInt32(MstTypeId.BarcodePolicy);
            lblPriceList.TypeId = Convert.ToInt32(MstTypeId.Tariff);
            lblVoucherType.TypeId = Convert.ToInt32(MstTypeId.VoucherType);
            lblExecutive.TypeId = Convert.ToInt32(MstTypeId.Executive);
            lblCurrency.TypeId = Convert.ToInt32(MstTypeId.Currency);
            lblExchangeRateType.TypeId = Convert.ToInt32(MstTypeId.ExchangeRateType);
            lblCostCentre.TypeId = Convert.ToInt32(MstTypeId.CostCenter);
            lblWSProduct.TypeId = Convert.ToInt32(MstTypeId.POSItemGroupType);
        }

        private void LoadingProcess()
        {
            vsd.VoucherSeriesDisplay(_viewModel._headerData.LastVNo, 0);
            ch.ControlFocusApplying(wpHeader);
            if (LoginUserSession.editTransactionFromReport && !editTransactionFromReport)
            {
                DoEditMechanism(LoginUserSession.voucherSeries, LoginUserSession.voucherNo);
                editTransactionFromReport = true;
            }
        }

        private void ApplyingScreenConfiguration()
        {
            XElement screenConfigurationData = ch.GetScreenConfigurationData(_fmData.MenuItemId, LoginUserSession._userRoleId);
            if (screenConfigurationData != null && screenConfigurationData.HasElements)
            {
                foreach (XElement mainElem in screenConfigurationData.Elements())
                {
                    if (mainElem.Name.ToString() == "Header")
                    {
                        List<XElement> mainElemChildren = mainElem.Elements().ToList();
                        ch.GetMasterNameAndConfigValuesAfterConfiguration(mainElemChildren, _viewModel._headerData, wpHeader);
                        ch.GetTopFieldsConfiguraion(mainElemChildren, wpVoucherDisplay);
                        SalesScreenConfigurationAdjustmentProcess(wpHeader.Children.OfType<StackPanel>().Count(x => x.Visibility == Visibility.Visible));
                    }
                    else if (mainElem.Name.ToString() == "Body")
                    {
                        ch.ApplyingAdvancedBodyConfiguration(dgBody, dgFooter, wpCustomRunBinding, mainElem, ref userRequiredBodyDict);
                    }
                }
            }
            else
            {
                ch.GetMasterNameAndConfigValuesAfterConfiguration(new List<XElement>(), _viewModel._headerData, wpHeader);
                ch.ApplyingAdvancedBodyConfiguration(dgBody, dgFooter, wpCustomRunBinding, null, ref userRequiredBodyDict);
            }
        }

        /// <summary>The header panel's height steps with the number of visible header fields.</summary>
        private void SalesScreenConfigurationAdjustmentProcess(int visibleColumnCount)
        {
            if (visibleColumnCount > 16 && visibleColumnCount < 21)
                wpHeader.MaxHeight = 190d;
            if (visibleColumnCount > 12 && visibleColumnCount < 17)
                wpHeader.MaxHeight = 150d;
            if (visibleColumnCount < 13)
                wpHeader.MaxHeight = 120d;
        }

        #region ITransaction Members

        public int TransID { get; set; }

        public string TransName { get; set; }

        public int SaveTransaction()
        {
            return SaveTransactionProcess();
        }

        public void EditTransaction()
        {
            EditTransactionProcess();
        }

        public void PrintDesignTransaction()
        {
            PrintDesignTransactionProcess();
        }

        public bool PrintTransaction()
        {
            return PrintTransactionProcess();
        }

        public bool ReprintTransaction()
        {
            return ReprintTransactionProcess();
        }

        public bool ConfigureTransaction()
        {
            return ConfigureTransactionProcess();
        }

        public bool ValidTransaction()
        {
            return ValidTransactionProcess();
        }

        public void RefreshTransaction()
        {
            ch.NewMenuCallingWhenRefreshTransaction(_fmData);
        }

        public void ClearTransaction()
        {
            ch.NewMenuCallingWhenClearTransaction(_fmData);
        }

        public int CancelTransaction()
        {
            CancelMechanism();
            return 1;
        }

        #endregion
    }
}
