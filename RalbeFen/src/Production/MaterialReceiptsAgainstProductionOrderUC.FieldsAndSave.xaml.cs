using GarlaRex;
using GarlaRex.ControlFactory;
using GarlaRex.Helpers;
using PrivoLia.ProductionModels;
using TalleTor.Constants;
using TalleTor.DataModel;
using TalleTor.Helpers;
using TalleTor.LandevelEnums;
using TalleTor.Rules;
using ValdaVio;
using System;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;
using System.Xml.Linq;

namespace RalbeFen.Production
{
    public partial class MaterialReceiptsAgainstProductionOrderUC : UserControl, ITransaction
    {
        private LandevelMenuItemData _fmData = null;
        public ProductionProductionViewModel _viewModel = null;
        private ConfigurationHelper ch = null;
        private Dictionary<string, string> userRequiredBodyDict = null;
        private TrailVersionHelper tvh = null;
        private ListHelper lh = null;
        private VoucherSeriesNoDisplayHelper vsnd = null;
        private MSGHelper msh;
        private ImportHelper ih;
        private DataConnHelper dch = null;
        private bool constructorOpen = false;
        bool editMode = false;
        int editedVoucherNo = 0;
        string editedVoucherSeries = string.Empty;
        int voucherNo = 0;
        string _voucherSeries = string.Empty;

        public MaterialReceiptsAgainstProductionOrderUC(LandevelMenuItemData fmData)
        {
            this.InitializeComponent();
            _fmData = fmData;
            constructorOpen = true;
            this.ch = new ConfigurationHelper();
            this.dch = new DataConnHelper();
            this.tvh = new TrailVersionHelper();
            this.lh = new ListHelper();
            this.vsnd = new VoucherSeriesNoDisplayHelper();
            this.msh = new MSGHelper();
            this.ih = new ImportHelper();
            this._viewModel = new ProductionProductionViewModel(this._fmData.MenuItemId);
            this.userRequiredBodyDict = new Dictionary<string, string>();
            this.wpVoucherDisplay.DataContext = _viewModel._headerData;
            this.wpHeader.DataContext = this._viewModel._headerData;
            this.dgBody.ItemsSource = _viewModel._bodyDataSource;
            this.dgBody1.ItemsSource = _viewModel._bodyDataSourceForBOMProducts;
            this.dgBody2.ItemsSource = _viewModel._bodyDataSourceForScrapProducts;
            this.dgBody3.ItemsSource = _viewModel._bodyDataSourceForAdhocProducts;
            this.dgBody4.ItemsSource = _viewModel._bodyDataSourceForInvoicePending;
            this.dgBody5.ItemsSource = _viewModel._powerConsumptionBodyDataSource;
            this.dgBody6.ItemsSource = _viewModel._logSheetBodyDataSource;
            this.dgFooter.ItemsSource = this._viewModel._summaryDataSource;
            _viewModel._headerData.LastVNo = _fmData.LastVoucherSeries + " " + _fmData.LastVoucherNo;
            _viewModel._headerData.Currency = ch.GetCompanyCurrency();
            _viewModel.BranchList = lh.GetTop50MastersFromDataBase(MstTypeId.AC20BranchMst1101, MasterType.Branch);
            this.comboBranch.ItemsSource = _viewModel.BranchList;
            this.comboCurrency.ItemsSource = _viewModel.TranseCurrencyList;
            this.comboExchangeRateType.ItemsSource = _viewModel.ExchangeRateTypeList;
            this.comboPlant.ItemsSource = _viewModel.LocationList;
            this.comboLocation.ItemsSource = _viewModel.LocationList;
            List<CommonMstData> bins = lh.GetCommonMstDataList(MstTypeId.Bin);
            this.comboRMStorageBin.ItemsSource = bins;
            this.comboStorageBin.ItemsSource = bins;
            this.comboScrapBin.ItemsSource = bins;
            this.comboAdhocBin.ItemsSource = bins;
            this.comboVoucherType.ItemsSource = _viewModel.VoucherTypeList;
            this.comboExecutiv.ItemsSource = _viewModel.ExecutiveList;
            this.Loaded += (s, e) => vsnd.VoucherSeriesDisplay(_viewModel._headerData.LastVNo, 0);
        }

        public int TransID { get; set; }
        public string TransName { get; set; }

        public int SaveTransaction()
        {
            _viewModel._pendingId = ch.GetPendingIdForARequiredBranchAndUserId(_viewModel._headerData.Branch.Id);
            int voucherNo = editMode ? TransUpdateProcess(false) : TransSaveProcess();
            if (voucherNo > 0)
            {
                ClearingTheTransactionValues();
                _viewModel.UpdateFooterData();
                editMode = false;
            }
            return voucherNo;
        }

        private int TransSaveProcess()
        {
            return Convert.ToInt32(SaveMechanism());
        }

        private int TransUpdateProcess(bool printMode)
        {
            int voucherNo = Convert.ToInt32(UpdateMechanism(printMode));
            if (voucherNo > 0)
            {
                SetColorToTheLastVoucherNo();
                RefreshTransaction();
            }
            return voucherNo;
        }

        private bool UpdateMechanism(bool printMode)
        {
            bool result = false;
            if (ValidTransaction())
            {
                XElement updateXml = GetXElementForSave();
                string res = dch.GetResultFromDataBase(SPName.FCT3_FG_SpProductionVoucherTransSave.ToString(), updateXml, TransType.Update.ToString());
                if (string.IsNullOrEmpty(res))
                {
                    if (printMode)
                    {
                        _voucherSeries = editedVoucherSeries;
                        voucherNo = editedVoucherNo;
                    }
                    result = true;
                    _viewModel._transId = 0;
                    msh.MessageBox(MessageType.Information, "Transaction '" + _voucherSeries + " " + editedVoucherNo + "' updated successfully.");
                }
            }
            return result;
        }
    }
}
