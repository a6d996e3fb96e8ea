using PrivoLia;
using PrivoLia.TransactionsModel;
using GarlaRex;
using GarlaRex.ControlFactory;
using GarlaRex.Helpers;
using BrivaVio;
using FensaLia;
using TalleTor.Constants;
using TalleTor.Rules;
using TalleTor.Helpers;
using RalbeFen.Helpers;
using RalbeFen.Reports;
using TalleTor.LandevelEnums;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Controls;
using System.Xml.Linq;
using BarcodesValidationHelper = TalleTor.Helpers.BarcodesValidationHelper;
using DataConnHelper = TalleTor.Helpers.DataConnHelper;
using ListHelper = TalleTor.Helpers.ListHelper;
using LoginUserOptions = TalleTor.Constants.LoginUserOptions;
using MasterType = TalleTor.LandevelEnums.MasterType;
using MessageType = TalleTor.LandevelEnums.MessageType;
using TransType = TalleTor.LandevelEnums.TransType;

namespace RalbeFen.Transactions
{
    /// <summary>
    /// The opening stock screen's fields, loading, save and transaction commands that no other
    /// piece holds. The data lives in OpeningStockAdvanceViewModel; a voucher goes to
    /// SaveTransactionValuesIntoDataBase as the update (OpeningStockAdvanceUC.cs) sends it, a new
    /// one with TransType.I (the update sends D and the read S), its answer being empty or the
    /// voucher number.
    /// </summary>
    public partial class OpeningStockAdvanceUC
    {
        private LandevelMenuItemData _fmData;
        public OpeningStockAdvanceViewModel _viewModel;
        int voucherNo = 0, editedVoucherNo = 0;
        string _voucherSeries = string.Empty, editedVoucherSeries = string.Empty;
        MstTypeId MstTypeIdForContraAccounts = MstTypeId.ContraAccountType;
        ConfigurationHelper ch;
        TrailVersionHelper tvh;
        ImportHelper ih;
        DataConnHelper dch;
        MSGHelper msh;
        AccountBarcodeHelper abh;
        ReportHelper rh;
        VoucherSeriesNoDisplayHelper vsd;
        SequenceHelper sh;
        ListHelper lh;
        CommonHelper cmh;
        BarcodesValidationHelper bvh;
        Dictionary<string, string> userRequiredBodyDict;
        List<SplitableBarcodeConfigurationData> sbConfigList;
        List<string> VoucherList;
        OpeningStockAdvanceEditBodyWindowUC editModifyUC;
        BarcodeGenerationUC uc;
        ProductDetailsGarmentsUC tempUC;
        ProductSizeDetailsForFootWearUC tempFootWearUC;
        MBProductSizeDetailsForGarmentsAndFootwearUC tempMBUC;
        CustomWindow cwin, tempCWin;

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
                        SalesScreenConfigurationAdjustmentProcess(wpHeader.Children.OfType<StackPanel>().Count(x => x.Visibility == System.Windows.Visibility.Visible));
                    }
                    else if (mainElem.Name.ToString() == "Body")
                    {
                        ch.ApplyingAdvancedBodyConfiguration(dgBody, dgFooter, null, mainElem, ref userRequiredBodyDict);
                    }
                }
            }
            else
            {
                ch.GetMasterNameAndConfigValuesAfterConfiguration(new List<XElement>(), _viewModel._headerData, wpHeader);
                ch.ApplyingAdvancedBodyConfiguration(dgBody, dgFooter, null, null, ref userRequiredBodyDict);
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

        /// <summary>The series of a new voucher, from the header's date, branch and executive.</summary>
        private void VoucherseriesNoGettingProcess()
        {
            _voucherSeries = new VoucherHelper().GetAdvancedVoucherSeries(_fmData.MenuItemId, _viewModel._headerData.Date, _viewModel._headerData.Branch.VoucherSeriesText, string.Empty, _viewModel._headerData.Executive.VoucherSeriesText, _viewModel._headerData.VoucherType.VoucherSeriesText, string.Empty, string.Empty, 0, _voucherSeries);
            _viewModel._headerData.VoucherSeries = _voucherSeries;
        }

        private string TransSaveProcess()
        {
            if (LoginUserOptions.EnableRMA)
                GetBarcodesForAccountModule();
            if (!ValidTransaction() || !ch.OnSaveBarcodeValidation(_viewModel._bodyDataSource, _viewModel._transId))
                return false.ToString();
            string result = dch.GetResultFromDataBase(SPName.SaveTransactionValuesIntoDataBase.ToString(), GetXElementForSave(), TransType.I.ToString());
            int savedNo = 0;
            if (!string.IsNullOrEmpty(result) && (!int.TryParse(result, out savedNo) || savedNo <= 0))
            {
                msh.MessageBox(MessageType.Error, "Please check the entered values.");
                return false.ToString();
            }
            if (savedNo > 0)
                voucherNo = savedNo;
            _viewModel._headerData.LastVNo = vsd.GetVoucherSeriesNoWithCharacter(_voucherSeries, voucherNo);
            _fmData.LastVoucherSeries = _voucherSeries;
            _fmData.LastVoucherNo = voucherNo;
            msh.MessageBox(MessageType.Infomation, "Transaction '" + _viewModel._headerData.LastVNo + "' saved successfully.");
            vsd.VoucherSeriesDisplay(_viewModel._headerData.LastVNo, 0);
            return true.ToString();
        }

        /// <summary>
        /// Serials left empty get barcode numbers; the instance number only moves up, as in the
        /// medicines purchase voucher.
        /// </summary>
        private bool GetBarcodesForAccountModule()
        {
            bool res = abh.AddingBarcodesAtSavingForOpeningStock(_viewModel, editMode);
            barcodeInstNo = Math.Max(barcodeInstNo, abh.barcodeInstNo);
            return res;
        }

        private bool TransUpdateProcess(bool printMode)
        {
            return UpdateMechanism(printMode);
        }

        /// <summary>
        /// The voucher of the screen: its series, header, rows with their stock ledger, valuation
        /// and ledger entries, document attachments and, with barcodes on, the rows' barcodes.
        /// </summary>
        private XElement GetXElementForSave()
        {
            if (!editMode)
            {
                _viewModel._headerData.TransactedUser = LoginUserSession._userName;
                VoucherseriesNoGettingProcess();
            }
            XElement transXElement = new XElement("Trans");
            if (!editMode)
                transXElement.Add(ch.GetAdvancedVoucherDataXElement(_fmData.MenuItemId, _voucherSeries, voucherNo, editedVoucherNo, editMode, _viewModel._transId, 0));
            transXElement.Add(_viewModel.GetHeaderDataXElement(),
                _viewModel.GetProductsDataXElementRowWise(editMode),
                _viewModel.GetStockLedgerDataXElementRowWiseForInputForOS(editMode),
                _viewModel.GetStockValuationDataXElementRowWiseForInputForOS(),
                _viewModel.GetLedgerDataXElementRowWise(),
                _viewModel.GetDocumentAttachmentsDataXElement());
            if (LoginUserOptions.EnableRMA)
            {
                transXElement.Add(editMode ? _viewModel.GetProductsBarcodeDataXElementRowWiseForRetailPurhaseVouchersEditMode() : _viewModel.GetProductsBarcodeDataXElementRowWiseForRetailPurhaseVouchers(),
                    _viewModel.GetBarcodeAttributesDataXElement(),
                    _viewModel.GetProductsBarcodeDataXElementRowWiseForMarginDetailsOfRetailPurhaseVouchers(),
                    new XElement("MaxInstNoData", new XAttribute("MaxInstNo", barcodeInstNo)));
            }
            return transXElement;
        }

        #region ITransaction Members

        public int TransID { get; set; }

        public string TransName { get; set; }

        public int SaveTransaction()
        {
            if (editMode)
                return TransUpdateProcess(false) ? 1 : 0;
            return Convert.ToBoolean(TransSaveProcess()) ? 1 : 0;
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

        public int DeleteTransaction()
        {
            DeleteMechanism();
            return 1;
        }

        public int ImportTransaction()
        {
            ImportFromExcelProcess();
            return 1;
        }

        public int GenerateStatementOfTransaction()
        {
            ch.GenerateStatementOfRequiredTransaction((MenuItemId)_fmData.MenuItemId, _fmData);
            return 1;
        }

        public void ViewTransaction()
        {
            ViewTransactionProcess();
        }

        public int ManualVoucherTransaction()
        {
            return ManualVoucherTransactionProcess();
        }

        public DateTime GettingTransactionDate(out int lockDays)
        {
            lockDays = _fmData.LockDays;
            return _viewModel._headerData.Date;
        }

        #endregion
    }
}
