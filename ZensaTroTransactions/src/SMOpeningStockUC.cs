using ZensaTro.Transactions;
using BribeVo.BarcodePrinting;
using GarlaRex.ControlFactory;
using GarlaRex.Helpers;
using GarlaRex.Rules;
using TalleTor;
using TalleTor.Constants;
using TalleTor.DataModel;
using TalleTor.Helpers;
using ZendaVan.LandevelDesigner;
using ZendaVan.BriroRen;
using System;
using System.Collections.Generic;
using System.Text;
using System.Windows;
using System.Windows.Input;
using FTabs = ZendaVan.BriroRen.Helpers.FTabs;

namespace ZensaTro.Transactions
{
    /// <summary>
    /// Opening stock entry screen. It adds purchase barcode validation against the party, printing
    /// of barcode labels by row or for the whole voucher, and header barcode entry.
    /// </summary>
    public class SMOpeningStockUC : SMPurchaseMasterTransaction
    {
        /// <summary>
        /// Screen level functionality list
        /// </summary>
        List<ScreenLevelFunctionalityData> screenFunctionalityList;

        /// <summary>
        /// The constructor for opening stock
        /// </summary>
        /// <param name="fmData"></param>
        public SMOpeningStockUC(LandevelMenuItemData fmData)
            : base(fmData)
        {
            FMData = fmData;

            screenFunctionalityList = new SMOSDesign(this).Functionality(_configData);

            if (_configData.screenFunctionalityList != null)
                screenFunctionalityList.AddRange(_configData.screenFunctionalityList);

            //Default tab navigation set to None
            KeyboardNavigation.SetTabNavigation(_configData.tabControl,
               KeyboardNavigationMode.None);
        }

        /// <summary>
        /// The event on Control Loaded Event
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        public override void BaseTransaction_Loaded(object sender, RoutedEventArgs e)
        {
            base.BaseTransaction_Loaded(sender, e);
        }

        /// <summary>
        /// Property which executes when variable is assigned with value
        /// </summary>
        public override LandevelMenuItemData FMData
        {
            get
            {
                return base.FMData;
            }
            set
            {
                base.FMData = value;
            }
        }

        /// <summary>
        /// The method to validate the values based on the row definitions
        /// </summary>
        /// <returns></returns>
        public override bool ValidTransaction()
        {
            if (base.ValidTransaction())
            {
                // Reads the party id from the header. Barcode validation is checked against this
                // party.
                long partyId = _configData._headerData.GetCMDTValue(LandevelEnums.FCols.PARTY.ToString()).Id;

                if (new SMTransHelper().PurchaseBarcodeValidation(_configData, partyId))
                {
                    return true;
                }
            }

            return false;
        }

        /// <summary>
        /// The method to save the current transaction
        /// </summary>
        /// <returns></returns>
        public override int SaveTransaction()
        {
            if (SaveProcess())
            {
                base.TransClearProcess();
            }
            return 1;
        }

        /// <summary>
        /// The method which return messages after process the records
        /// </summary>
        /// <returns></returns>
        public override string SavingTransaction()
        {
            string preparedQry = _viewModel.GetFTransCommonQuery(_configData, FMData, screenFunctionalityList);

            if (_fdh.CheckTransId(_viewModel._transId))
            {
                StringBuilder queryStr = new StringBuilder();
                // bodyData is fetched here but not used before the queries run.
                GarlaRex.Rules.BFD bodyData = _fdh.GetBFD(FTabs.T1.ToString(), _configData);

                queryStr.AppendLine(preparedQry);

                //Update FCurrentStock
                SMCurrentStockHelper cs = new SMCurrentStockHelper();
                queryStr.AppendLine(cs.SMFCurrentStockUpdationQuery(_viewModel._transId));

                return new GetDataBaseResultHelper().ExecuteQueryFromDB(queryStr.ToString());
            }

            return "Invalid transaction id.";
        }

        /// <summary>
        /// The method which is used to save process the transaction
        /// </summary>
        /// <returns></returns>
        public bool SaveProcess()
        {
            if (ValidTransaction())
            {
                string res = SavingTransaction();

                if (string.IsNullOrEmpty(res))
                {
                    _viewModel.GetMsgAfterSave(_configData, FMData);
                    return true;
                }
                else
                {
                    new CustomMessageBox(LandevelEnums.MessageType.Error, "Please check the entered values.").ShowDialog();
                }
            }
            return false;
        }

        /// <summary>
        /// The method to save and print the transaction
        /// </summary>
        /// <returns></returns>
        public override bool PrintTransaction()
        {
            if (SaveProcess())
            {
                LandevelTransPrintProcess pp = new LandevelTransPrintProcess();
                pp.PrintTransactionProcess(FMData, _configData, 1);
                base.TransClearProcess();
            }
            return true;
        }

        /// <summary>
        /// The method which is used to update the current transaction
        /// </summary>
        /// <returns></returns>
        public override int UpdateTransaction()
        {
            if (UpdateProcess())
            {
                base.RefreshTransaction();
            }
            return 0;
        }

        /// <summary>
        /// The method which is used to update the transaction
        /// </summary>
        /// <returns></returns>
        private bool UpdateProcess()
        {
            if (_configData._editTransDetails._EditTransId > 0)
            {
                if (ValidTransaction())
                {
                    StringBuilder queryStr = new StringBuilder();

                    SMCurrentStockHelper cs = new SMCurrentStockHelper();
                    queryStr.AppendLine(cs.SMStockLedgerBackupBeforeEdit(_configData._editTransDetails._EditTransId));
                    queryStr.AppendLine(new LandevelTransEditProcess().FPrepareUpdateQuery(_configData, _configData._editTransDetails._EditTransId, screenFunctionalityList, FMData));
                    queryStr.AppendLine(cs.SMCurrentStockUpdationQueryInEdit(_configData._editTransDetails._EditTransId));

                    string updateResult = new GetDataBaseResultHelper().ExecuteQueryFromDB(queryStr.ToString());
                    if (string.IsNullOrEmpty(updateResult))
                    {
                        _viewModel.GetMsgAfterUpdate(_configData, FMData);
                        return true;
                    }
                    else
                    {
                        new CustomMessageBox(LandevelEnums.MessageType.Error, "Please check the entered values.").ShowDialog();
                    }
                }
            }
            return false;
        }

        /// <summary>
        /// The method which is used to update print the transaction
        /// </summary>
        /// <returns></returns>
        public override int UpdatePrintTransaction()
        {
            if (UpdateProcess())
            {
                LandevelTransPrintProcess pp = new LandevelTransPrintProcess();
                pp.PrintTransactionProcess(FMData, _configData, 1);
                base.RefreshTransaction();
            }
            return 0;
        }

        /// <summary>
        /// The method which is used to validate the row before deleting it
        /// </summary>
        /// <param name="rowData"></param>
        /// <returns></returns>
        public override bool RowDeleteValidations(FTransDynamicData rowData)
        {
            SMTransHelper smth = new SMTransHelper();
            if (smth.CheckBarcodesExecutedWhileDeleteRow(rowData))
            {
                return true;
            }
            else
            {
                new CustomMessageBox(LandevelEnums.MessageType.Warning, "You cannot delete row because barcodes executed.").ShowDialog();
                return false;
            }
        }

        /// <summary>
        /// The method which is used to perfrom the button click inside the grid
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="columnData"></param>
        /// <param name="rowData"></param>
        /// <returns></returns>
        public override int ButtonProcess(object sender, TransColumnPropertiesData columnData, FTransDynamicData rowData)
        {
            if (columnData != null)
            {
                BFD bodyData = _fdh.GetBFD(FTabs.T1.ToString(), _configData);

                // Header buttons have addresses that start with "H". Grid buttons are matched only
                // on the exact address "B1".
                if (columnData.Address.StartsWith("H"))
                {
                    switch (columnData.ColumnName)
                    {
                        case "BC":
                            BCButtonProcess();
                            break;

                        default:
                            break;
                    }
                }
                else if (columnData.Address.Equals("B1"))
                {
                    if (rowData != null)
                    {
                        switch (columnData.ColumnName)
                        {
                            case "BCPrint":
                                BCPrintProcess(columnData, rowData);
                                break;

                            default:
                                break;
                        }
                    }
                }
            }
            // The base handler always runs after the buttons handled here, including after BC and
            // BCPrint.
            return base.ButtonProcess(sender, columnData, rowData);
        }

        /// <summary>
        /// The method which is used to print the barcodes
        /// </summary>
        /// <param name="columnData"></param>
        /// <param name="rowData"></param>
        private void BCPrintProcess(TransColumnPropertiesData columnData, FTransDynamicData rowData)
        {
            // Only the one clicked row goes to the label printer.
            List<FTransDynamicData> _listFDD = new List<FTransDynamicData>();
            _listFDD.Add(rowData);

            //Barcode generation and printing with transactional objects
            BarcodePrintHelper bph = new BarcodePrintHelper();
            bph.BarcodeFileGenerationAndPrintProcessForTransactions(_configData._headerData, _listFDD);
        }

        /// <summary>
        /// The method which is used to barcode print and clear the screen data
        /// </summary>
        private void BCButtonProcess()
        {
            bool saveProcessedSts = false;

            // A voucher loaded for editing is updated, and a new one is saved. Labels are printed
            // only when that step succeeds, so labels always match what is stored.
            if (_configData._editTransDetails._EditTransId > 0)
                saveProcessedSts = UpdateProcess();
            else
                saveProcessedSts = SaveProcess();

            if (saveProcessedSts)
            {
                GarlaRex.Rules.BFD bodyData = _fdh.GetBFD(FTabs.T1.ToString(), _configData);

                //Barcode generation and printing with transactional objects
                BarcodePrintHelper bph = new BarcodePrintHelper();
                // Labels are taken from the grid before the screen is refreshed or cleared,
                // because both of those would discard the rows.
                bph.BarcodeFileGenerationAndPrintProcessForTransactions(_configData._headerData, _dexph.GetBodyDataSource(bodyData));

                if (_configData._editTransDetails._EditTransId > 0)
                    RefreshTransaction();
                else
                    TransClearProcess();
            }
        }

        /// <summary>
        /// The textbox preview key down
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="columnData"></param>
        /// <param name="rowData"></param>
        /// <param name="e"></param>
        /// <returns></returns>
        public override int TextBoxPreviewKeyDown(object sender, TransColumnPropertiesData columnData, FTransDynamicData rowData, KeyEventArgs e)
        {

            // Only Enter in the header barcode column is handled here. Every other key returns 0
            // with no action.
            if (e.Key == Key.Return)
            {
                if (columnData != null)
                {
                    //The barcode entered in the header barcode column
                    if (columnData.ColumnName.Equals(LandevelEnums.FCols.HBARCODE.ToString()))
                    {
                        //Barcode genreatation and handled with screen objects
                        SMHelper smh = new SMHelper();
                        // Adds the scanned product into the grid using the selected storage bin.
                        smh.ProductBarcodeProcessWithBin(_configData);

                        GarlaRex.Rules.BFD bodyData = _fdh.GetBFD(FTabs.T1.ToString(), _configData);

                        //Clear the entered barcode
                        rowData.AssignKeyValue(LandevelEnums.FCols.HBARCODE.ToString(), string.Empty);

                        // The grid values before rounding are worked out first, and the bill
                        // totals are then built from them.
                        _smCalHelper.CalculateBVBfrRoundoff(bodyData, _configData);

                        //Total calculations
                        _smCalHelper.CalculateBillValueAndBalance(_configData);
                    }
                }
            }
            return 0;
        }

        /// <summary>
        /// The method which is used to delete the transaction
        /// </summary>
        /// <param name="showWindow"></param>
        /// <returns></returns>
        public override int DeleteTransaction(bool showWindow)
        {
            DeleteTransactionProcess(screenFunctionalityList, showWindow);
            return 0;
        }

        /// <summary>
        /// The method which is used to delete the process
        /// </summary>
        /// <param name="screenFunctionalityList"></param>
        /// <param name="showWindow"></param>
        /// <returns></returns>
        public override int DeleteTransactionProcess(List<ScreenLevelFunctionalityData> screenFunctionalityList, bool showWindow)
        {
            string[] splQueries = null;

            FTransDeleteHelper deleteHelper = new FTransDeleteHelper();
            var dltWindow = deleteHelper.DeleteTransactionProcess(_configData._headerData.GetStringTValue(LandevelEnums.FCols.VN.ToString()).ToString(),
                FMData, out _viewModel._transId, showWindow);

            if (_viewModel._transId > 0)
            {
                // A voucher whose barcodes have been used elsewhere cannot be deleted, and the
                // user is shown a warning instead.
                if (new SMTransHelper().DeleteTransactionValidationForInputBarcodes(_viewModel._transId))
                {
                    StringBuilder queryStr = new StringBuilder();

                    //Update FCurrentStock
                    queryStr.AppendLine(new CYRARELCurrentStockHelper().CYRARELUpdateFcurrentStockQueryInDelete(_viewModel._transId));

                    return deleteHelper.DeleteMechanism(this, splQueries, _configData, _viewModel._transId,
                        dltWindow.VoucherSeries, dltWindow.VoucherNo, FMData,
                        _configData._headerData.GetStringTValue(LandevelEnums.FCols.VN.ToString()).ToString(),
                        screenFunctionalityList, queryStr.ToString(), showWindow);
                }
                else
                {
                    new CustomMessageBox(LandevelEnums.MessageType.Warning, "Barcodes executed. you can not delete the transaction.").ShowDialog();
                }
            }
            return 0;
        }
    }
}
