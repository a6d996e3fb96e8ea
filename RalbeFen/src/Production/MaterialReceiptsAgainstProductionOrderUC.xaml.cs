/*
 * Drives the save, edit, view, delete, print, reprint and configuration actions of a production
 * screen that records material receipts against a production order, working on the finished goods,
 * raw material (BOM), scrap, adhoc and pending invoice grids held by the view model. Save, edit
 * loading, view, reprint and delete all name the same stored procedure, and the TransType argument
 * picks the action. The fields editMode, voucherNo, _voucherSeries and editedVoucherNo are shared
 * across the methods: an edit load sets editMode, and later save and print calls read it to choose
 * between the new voucher path and the update path. Dialog flows (edit, reprint, delete, print
 * design) show their window again when the user confirms without a usable voucher series and
 * number.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using System.Xml.Linq;
using TalleTor.Constants;
using TalleTor.DataModel;
using TalleTor.LandevelEnums;
using GarlaRex;
using GarlaRex.Helpers;
using PrivoLia;
using TalleTor.Rules;
using PrivoLia.ProductionModels;
using TalleTor.Helpers;
using ValdaVio;
using RalbeFen.Tools;
using LoginUserOptions = TalleTor.Constants.LoginUserOptions;
using TransType = TalleTor.LandevelEnums.TransType;

namespace RalbeFen.Production
{
    /// <summary>
    /// Interaction logic for MaterialReceiptsAgainstProductionOrderUC.xaml
    /// </summary>
    public partial class MaterialReceiptsAgainstProductionOrderUC : UserControl, ITransaction
    {
        /// <summary>
        /// Validates, builds the save XML and sends it with TransType.Save; returns true only when
        /// the database output parses as an integer, which also becomes voucherNo. Validation
        /// failure returns false without touching the database.
        /// </summary>
        bool SaveMechanism()
        {
            bool saveStatus = false;
            if (ValidTransaction())
            {
                // The transaction id is the latest id for the header branch and current user plus
                // one, so it must be set before GetXElementForSave, which embeds _transId in the
                // config and charges blocks.
                _viewModel._transId = ch.GetTransIdForARequiredBranchAndUserId(_viewModel._headerData.Branch.Id) + 1;

                XElement saveXml = GetXElementForSave();

                string savedOutput = dch.GetResultFromDataBase(SPName.FCT3_FG_SpProductionVoucherTransSave.ToString(), saveXml, TransType.Save.ToString());

                // TryParse writes the parsed number into the voucherNo field even when it is zero
                // or negative; on a parse failure voucherNo is set to 0.
                saveStatus = Int32.TryParse(savedOutput, out voucherNo);

                // A parsed value of 0 or less still returns true but shows no message and leaves
                // the last voucher display and _fmData unchanged.
                if (saveStatus && voucherNo > 0)
                {
                    msh.MessageBox(MessageType.Msg, "Transaction saved successfully with VoucherNo " + _voucherSeries + " " + voucherNo);
                    // The last voucher text is the series and number joined by one space, for
                    // example series "A" and number 15 give "A 15"; display mode 0 is used for a
                    // freshly saved voucher.
                    _viewModel._headerData.LastVNo = _voucherSeries + " " + voucherNo;
                    vsnd.VoucherSeriesDisplay(_viewModel._headerData.LastVNo, 0);
                    // _fmData keeps the last saved series and number so SetColorToTheLastVoucherNo
                    // and the reprint path can restore them later.
                    _fmData.LastVoucherSeries = _voucherSeries;
                    _fmData.LastVoucherNo = voucherNo;
                }
                else if (!saveStatus)
                {
                    msh.MessageBox(MessageType.Err, "Please check the entered values.");
                }
            }
            return saveStatus;
        }

        private XElement GetXElementForSave()
        {
            // A body row built from the view model is appended and then removed again before any
            // XML is built, so the body list ends at its original length.
            _viewModel._bodyDataSource.Add(new ProductionProductionBodyData(_viewModel));

            XElement saveXml = new XElement("Trans");

            _viewModel._bodyDataSource.RemoveAt(_viewModel._bodyDataSource.Count - 1);

            VoucherHelper vh = new VoucherHelper();

            // The voucher series is derived from the menu item, header date, the branch, executive
            // and voucher type series texts and the manual voucher flag; the current
            // _voucherSeries is passed in as well.
            _voucherSeries = vh.GetAdvancedVoucherSeries(_fmData.MenuItemId, _viewModel._headerData.Date,
                _viewModel._headerData.Branch.VoucherSeriesText,
                string.Empty,
                _viewModel._headerData.Executive.VoucherSeriesText,
                _viewModel._headerData.VoucherType.VoucherSeriesText,
                string.Empty,
                string.Empty,
                _viewModel._headerData.ManualVoucher, _voucherSeries);

            // The config block carries the series, number, edited voucher number, edit flag and
            // transaction id, and is only added to the output when not in edit mode.
            XElement transConfigXml = ch.GetAdvancedVoucherDataXElement(_fmData.MenuItemId, _voucherSeries, voucherNo, editedVoucherNo, editMode, _viewModel._transId, _viewModel._headerData.ManualVoucher);
            XElement headerDataXml = _viewModel.GetHeaderDataXElement();
            XElement bodyDataXml = _viewModel.GetProductsDataXElementRowWise();
            XElement bodyDataForBOMProductsXml = _viewModel.GetProductsDataXElementRowWiseForBOMProducts();
            XElement bodyDataForPOBalanceXml = _viewModel.GetInvoicePendingBalanceDataXElement();
            XElement pendingSetoffXml = _viewModel.GetPendingSetoffDataXElementForMaterialReceiptAgainestProductionOrder();
            XElement addToCostValuesXml = _viewModel.GetAddToCostValuesDataXEle();

            XElement stockLedgerXml = _viewModel.GetStockLedgerDataXElementRowWiseForInputForMaterialReceiptAgainestPO();
            XElement chargesDeductionXml = new VoucherDataHelper().GetChargesDeductionXElement(_fmData.MenuItemId, _viewModel._transId, _viewModel._chargesDeductionDataSource.ToList());
            XElement powerConsumptionXml = _viewModel.GetPowerConsumptionDataXElementForMaterialReceiptAgainestPO();
            XElement logsheetXml = _viewModel.GetLogSheetDataXElementForMaterialReceiptAgainestPO();
            // In edit mode the root "Trans" element holds ten children, starting with the header;
            // a new voucher gets the config block first and eleven children in all, in the order
            // given here.
            if (editMode)
            {
                saveXml.Add(headerDataXml, bodyDataXml, bodyDataForBOMProductsXml, bodyDataForPOBalanceXml, pendingSetoffXml, chargesDeductionXml, addToCostValuesXml,
                    stockLedgerXml, powerConsumptionXml, logsheetXml);
            }
            else
            {
                saveXml.Add(transConfigXml, headerDataXml, bodyDataXml, bodyDataForBOMProductsXml, bodyDataForPOBalanceXml, pendingSetoffXml, chargesDeductionXml,
                    addToCostValuesXml, stockLedgerXml, powerConsumptionXml, logsheetXml);
            }
            return saveXml;
        }

        /// <summary>
        /// Opens the voucher selection dialog and loads the chosen voucher only when the user
        /// confirms; cancelling leaves the screen unchanged.
        /// </summary>
        public void EditTransaction()
        {
            NewEditTransactionWindow infoGrid = new NewEditTransactionWindow(_fmData);
            infoGrid.txtVoucherNo.Focus();
            infoGrid.cwin.ShowDialog();
            if (infoGrid.cwin.OKClicked)
            {
                EditMechanism(infoGrid.VoucherSeries, infoGrid.VoucherNo);
            }
        }

        private void EditMechanism(string editVoucherSeries, int editVoucherNo)
        {
            // A number of zero or less or an empty series reopens the selection dialog, so the
            // user loops until valid input or cancel.
            if (editVoucherNo > 0 && !string.IsNullOrEmpty(editVoucherSeries))
            {
                string voucherSeries_Edit = editVoucherSeries;
                int voucherNo_Edit = editVoucherNo;

                // Two checks in order: the voucher must be valid for this menu item, and
                // CheckPendingsExecuted must return 0; any other result blocks the edit with a
                // message.
                if (ch.GivenIdIsValid(voucherSeries_Edit, voucherNo_Edit, _fmData.MenuItemId))
                {
                    int pendingResult = ch.CheckPendingsExecuted(voucherSeries_Edit, voucherNo_Edit, _fmData.MenuItemId);
                    if (pendingResult == 0)
                        DoEditMechanism(voucherSeries_Edit, voucherNo_Edit);
                    else
                    {
                        msh.MessageBox(MessageType.Msg, "Transaction \'" + voucherSeries_Edit + " " + voucherNo_Edit + "\' can not be edited \n because of pendings executed.");
                    }
                }
                else
                    msh.MessageBox(MessageType.Msg, "Transaction \'" + voucherSeries_Edit + " " + voucherNo_Edit + "\' can not be edited");
            }
            else
                EditTransaction();
        }

        /// <summary>
        /// Runs the edit load and catches any exception from it, showing the exception message
        /// instead of letting it propagate.
        /// </summary>
        private void DoEditMechanism(string voucherSeries_Edit, int voucherNo_Edit)
        {
            try
            {
                string savedOutput = EditProcess(voucherSeries_Edit, voucherNo_Edit);

                // An empty database result means nothing was loaded, so edit mode is reset and the
                // selection dialog is shown again.
                if (string.IsNullOrEmpty(savedOutput))
                {
                    editMode = false;
                    EditTransaction();
                }
            }
            catch (System.Exception ex)
            {
                msh.MessageBox(MessageType.Err, ex.Message);
            }
        }

        /// <summary>
        /// Loads a saved voucher into the screen by calling the save procedure with TransType.Edit
        /// and a VoucherData element holding the menu item, series (VS) and number (VN); returns
        /// the raw result, or an empty string when nothing was found.
        /// </summary>
        string EditProcess(string voucherSeries_Edit, int voucherNo_Edit)
        {
            string savedOutput = string.Empty;

            XElement editTransactionXml = new XElement("Voucher",
                new XElement("VoucherData",
                new XAttribute("MenuItemId", _fmData.MenuItemId),
                new XAttribute("VS", voucherSeries_Edit),
                new XAttribute("VN", voucherNo_Edit)));

            savedOutput = dch.GetResultFromDataBase(SPName.FCT3_FG_SpProductionVoucherTransSave.ToString(), editTransactionXml, TransType.Edit.ToString());

            if (!string.IsNullOrEmpty(savedOutput))
            {
                ClearingAccountsBodyValues();

                XElement editTrans = XElement.Parse(savedOutput);

                // editMode is set before the view model fill, which receives it as an argument,
                // and before the BOM and component loads that follow.
                editMode = true;

                // The fill order matters: header and finished goods first, then scrap and pending
                // data for those rows, then BOM data before its product values are filled, and
                // totals last once every grid is populated.
                _viewModel.FillValuesOfTheTransactionForTheEditedVoucherNo(editTrans, true, editMode);

                GetScrapDataInEditMode();

                SetPendingDataForEdit();

                // The production planning panel is hidden while editing an existing voucher.
                spGetProductionPlanning.Visibility = Visibility.Collapsed;

                GetBOMData();

                _viewModel.FillingValuesOfBOMProducts(editTrans, editMode);

                GetComponentDataOfFinishedProductInEditMode();

                _viewModel.GetTotalValuesOfTotalCostsAndLCostPerUnit();

                // The branch is locked during an edit, since the transaction id and voucher series
                // depend on it.
                comboBranch.IsEnabled = false;

                editedVoucherNo = voucherNo_Edit;

                string voucherSeriesNo = tvh.GetEditedVoucherVS(editTrans);
                _viewModel._headerData.LastVNo = voucherSeriesNo;
                vsnd.VoucherSeriesDisplay(_viewModel._headerData.LastVNo, 1);
                // The edited series is the text before the first space of the loaded "series
                // number" string; for "A 15" editedVoucherSeries becomes "A". A series that itself
                // holds a space would be cut at that space.
                string[] vsSplit = voucherSeriesNo.Split(' ');
                editedVoucherSeries = vsSplit[0];

            }
            else
            {
                // Edit mode is reset here so a failed load does not leave later save or print
                // calls on the update path.
                msh.MessageBox(MessageType.Msg, "Please enter valid Voucher No.");
                editMode = false;
            }
            return savedOutput;
        }

        /// <summary>
        /// Clears every body collection through the view model and rebinds all five grids to them;
        /// focus moves to the first grid only when not editing.
        /// </summary>
        void ClearingAccountsBodyValues()
        {
            _viewModel.ClearBody();

            dgBody.ItemsSource = _viewModel._bodyDataSource;
            dgBody1.ItemsSource = _viewModel._bodyDataSourceForBOMProducts;
            dgBody2.ItemsSource = _viewModel._bodyDataSourceForScrapProducts;
            dgBody3.ItemsSource = _viewModel._bodyDataSourceForAdhocProducts;
            dgBody4.ItemsSource = _viewModel._bodyDataSourceForInvoicePending;

            if (!editMode)
                ch.GotFocusToBodyDataGrid(dgBody);
        }

        /// <summary>
        /// Shows the print mode window and, on confirm with a chosen mode, opens the print designer
        /// with sample objects built from the view model for each of the four printed sections.
        /// </summary>
        public void PrintDesignTransaction()
        {
            NewPrintDesignHelper printDesign = new NewPrintDesignHelper(_fmData.MenuItemId, PrintMode.DOTMatrix.ToString());

            PrintModeWindow view = new PrintModeWindow();
            view.cwin.ShowDialog();

            if (view.cwin.OKClicked)
            {
                // An empty print mode shows a message and reopens the same flow, repeating until a
                // mode is chosen or the window is cancelled.
                if (!string.IsNullOrEmpty(view._data.PrintMode))
                {
                    List<PrintingDataObjects> printingObjList = new List<PrintingDataObjects>();
                    printingObjList.Add(new PrintingDataObjects { Name = "Body1", Obj = new ProductionProductionBodyData(_viewModel) });
                    printingObjList.Add(new PrintingDataObjects { Name = "Raw Materials", Obj = new ProductionProductionBodyData(_viewModel) });
                    printingObjList.Add(new PrintingDataObjects { Name = "Scrap", Obj = new ProductionProductionBodyData(_viewModel) });
                    printingObjList.Add(new PrintingDataObjects { Name = "Pending Invoices", Obj = new ProductionProductionBodyData(_viewModel) });
                    printDesign.PrintDesignProcess(new ProductionProductionheaderData(_viewModel), printingObjList, new ProductionProductionSummaryData(_viewModel), PrintMode.DOTMatrix.ToString());
                }
                else
                {
                    msh.MessageBox(MessageType.Msg, "Please Select Print Mode.");
                    PrintDesignTransaction();
                }
            }
        }

        /// <summary>
        /// Saves then prints a new voucher, or updates then prints an edited one; printing only
        /// happens when the save or update reports success, and the method returns the print
        /// result.
        /// </summary>
        public bool PrintTransaction()
        {
            // The pending id for the header branch and current user is refreshed before either
            // save path runs.
            _viewModel._pendingId = ch.GetPendingIdForARequiredBranchAndUserId(_viewModel._headerData.Branch.Id);

            bool printingStatus = false;
            if (!editMode)
            {
                if (Convert.ToBoolean(TransSaveProcess()))
                {
                    printingStatus = PrintMechanism(1);
                }
            }
            else if (editMode)
            {
                if (Convert.ToBoolean(TransUpdateProcess(true)))
                {
                    // After a successful update the last voucher display is restored to the last
                    // saved voucher and edit mode is cleared before printing.
                    SetColorToTheLastVoucherNo();
                    editMode = false;
                    printingStatus = PrintMechanism(1);
                }
            }
            return printingStatus;
        }

        /// <summary>
        /// Prints the current voucher with the given variation: 1 is passed from the save or update
        /// path and 2 from reprint. On success the screen is cleared and the footer is updated.
        /// </summary>
        private bool PrintMechanism(int printVariation)
        {
            bool printingStatus = false;
            _viewModel._headerData.VoucherSeries = _voucherSeries;
            _viewModel._headerData.VoucherNo = voucherNo;
            // VoucherSeriesNo joins series and number with one space, matching the format used for
            // LastVNo.
            _viewModel._headerData.VoucherSeriesNo = _viewModel._headerData.VoucherSeries + " " + _viewModel._headerData.VoucherNo;
            NewPrintHelper printingHelper = new NewPrintHelper(_fmData.MenuItemId);

            // The last row of the finished goods list and of the pending invoice list is dropped
            // before printing, and only when each list is not empty.
            if (_viewModel._bodyDataSource.Count() > 0)
                _viewModel._bodyDataSource.RemoveAt(_viewModel._bodyDataSource.Count - 1);

            if (_viewModel._bodyDataSourceForInvoicePending.Count() > 0)
                _viewModel._bodyDataSourceForInvoicePending.RemoveAt(_viewModel._bodyDataSourceForInvoicePending.Count - 1);

            // RowCount is taken after the removal, so it counts the finished goods rows actually
            // printed.
            _viewModel._summaryData.RowCount = _viewModel._bodyDataSource.Count;

            List<PrintingDataObjects> printingObjList = new List<PrintingDataObjects>();
            // Section names here match those used by PrintDesignTransaction, and each section gets
            // the live list rather than a single sample object.
            printingObjList.Add(new PrintingDataObjects { Name = "Body1", ObjList = _viewModel._bodyDataSource });
            printingObjList.Add(new PrintingDataObjects { Name = "Raw Materials", ObjList = _viewModel._bodyDataSourceForBOMProducts });
            printingObjList.Add(new PrintingDataObjects { Name = "Scrap", ObjList = _viewModel._bodyDataSourceForScrapProducts });
            printingObjList.Add(new PrintingDataObjects { Name = "Pending Invoices", ObjList = _viewModel._bodyDataSourceForInvoicePending });

            printingStatus = printingHelper.PrintProcess(_viewModel._headerData, printingObjList, _viewModel._summaryData, true, printVariation);

            if (printingStatus)
            {
                ClearingTheTransactionValues();
                _viewModel.UpdateFooterData();
            }
            return printingStatus;
        }

        /// <summary>
        /// Shows the last saved voucher from _fmData in display mode 0, replacing whatever voucher
        /// the screen was showing.
        /// </summary>
        void SetColorToTheLastVoucherNo()
        {
            _viewModel._headerData.LastVNo = _fmData.LastVoucherSeries + " " + _fmData.LastVoucherNo;
            vsnd.VoucherSeriesDisplay(_viewModel._headerData.LastVNo, 0);
        }

        /// <summary>
        /// Shows the reprint dialog and reprints on confirm; always returns true, whatever the
        /// dialog or print outcome.
        /// </summary>
        public bool ReprintTransaction()
        {
            ReprintWindow infoGrid = new ReprintWindow(_fmData.MenuItemId);
            infoGrid.txtVoucherSeries.Focus();
            infoGrid.cwin.ShowDialog();
            if (infoGrid.cwin.OKClicked)
            {
                ReprintMechanism(infoGrid.VoucherSeries, infoGrid.VoucherNo);
            }
            return true;
        }

        private void ReprintMechanism(string reprintVoucherSeries, int reprintVoucherNo)
        {
            // Invalid input reopens the reprint dialog, just as the edit flow does.
            if (reprintVoucherNo > 0 && !string.IsNullOrEmpty(reprintVoucherSeries))
            {
                string voucherSeries_Reprint = reprintVoucherSeries;
                int voucherNo_Reprint = reprintVoucherNo;

                // voucherNo is overwritten with the reprinted number because PrintMechanism copies
                // that field into the header.
                voucherNo = reprintVoucherNo;

                DoReprintMechanism(voucherSeries_Reprint, voucherNo_Reprint);
                // The screen is refreshed after the reprint attempt, whether or not it printed.
                RefreshTransaction();
            }
            else
                ReprintTransaction();
        }

        /// <summary>
        /// Loads a saved voucher with TransType.Edit, fills the grids and prints it with variation
        /// 2, without entering edit mode on this control; returns the print result, or false on an
        /// empty result or an exception.
        /// </summary>
        public bool DoReprintMechanism(string voucherSeries_Reprint, int voucherNo_Reprint)
        {
            try
            {
                XElement reprintTransactionXml = new XElement("Voucher",
                    new XElement("VoucherData",
                    new XAttribute("MenuItemId", _fmData.MenuItemId),
                    new XAttribute("VS", voucherSeries_Reprint),
                    new XAttribute("VN", voucherNo_Reprint)));

                string savedOutput = string.Empty;
                savedOutput = dch.GetResultFromDataBase(SPName.FCT3_FG_SpProductionVoucherTransSave.ToString(), reprintTransactionXml, TransType.Edit.ToString());

                if (!string.IsNullOrEmpty(savedOutput))
                {
                    // Current values are cleared before the loaded voucher is filled in, so no
                    // rows from the screen mix into the reprint.
                    ClearingTheTransactionValues();

                    XElement editTrans = XElement.Parse(savedOutput);

                    string voucherSeriesNo = tvh.GetEditedVoucherVS(editTrans);
                    string[] vsSplit = voucherSeriesNo.Split(' ');
                    // The loaded voucher's series is applied for the fill and the print, and then
                    // replaced by the last saved series.
                    _voucherSeries = vsSplit[0];

                    // The third argument passes true as the edit flag to the view model fill even
                    // though editMode itself is not changed here.
                    _viewModel.FillValuesOfTheTransactionForTheEditedVoucherNo(editTrans, true, true);

                    SetPendingDataForEdit();

                    bool printed = PrintMechanism(2);
                    _voucherSeries = _fmData.LastVoucherSeries;

                    return printed;
                }
                else
                {
                    msh.MessageBox(MessageType.Msg, "Please enter valid Voucher No.");
                    // An empty result shows a message and reopens the reprint dialog; false is
                    // returned once that dialog flow ends.
                    ReprintTransaction();
                }
            }
            catch (System.Exception ex)
            {
                msh.MessageBox(MessageType.Err, ex.Message);
            }
            return false;
        }

        /// <summary>
        /// A menu item with a base menu item id above zero opens configuration with saveAs 2, which
        /// hides the Save As button; any other id uses 1.
        /// </summary>
        public bool ConfigureTransaction()
        {
            if (_fmData.BaseMenuItemId > 0)
            {
                TransCofigForMultiDataGrid(_fmData, this, 2);
            }
            else
                TransCofigForMultiDataGrid(_fmData, this, 1);

            return true;
        }

        /// <summary>
        /// Opens the transaction configuration window for this menu item with the transaction and
        /// user role pickers locked, and reloads this screen into the content panel when the user
        /// saved.
        /// </summary>
        public void TransCofigForMultiDataGrid(LandevelMenuItemData fmData, UserControl uc, int saveAs)
        {
            TransConfigForMultiDataGrids transConfig = new TransConfigForMultiDataGrids();
            // The first header transaction whose MenuItemId equals the menu item id is picked; if
            // none matches, indexing the empty list throws ArgumentOutOfRangeException.
            transConfig.hData.Transaction = transConfig.headerTransactionsList.Where(x => x.MenuItemId.Equals(Convert.ToInt32(fmData.MenuItemId))).ToList()[0];
            transConfig.hData.UserRole = new ConfigurationHelper().GetUserRoleData(transConfig.headerUserslist, transConfig.comboUserRole);

            transConfig.spTransaction.IsEnabled = false;
            transConfig.spUserRole.IsEnabled = false;

            // The tab headers are renamed to the three grids this screen uses: finished goods, raw
            // materials and scrap.
            transConfig.detailsTabItem.Header = "Finished Goods";
            transConfig.tbDataGrid1.Header = "Raw Materials";
            transConfig.tbDataGrid2.Header = "Scrap";

            if (saveAs == 2)
            {
                transConfig.btnSaveAs.Visibility = Visibility.Collapsed;
            }
            transConfig.btnClear.Visibility = Visibility.Collapsed;

            transConfig.dgHeaderConfig.MinHeight = 150;
            transConfig.dgBodyConfig.MinHeight = 150;

            transConfig.GettingConfigurationValuesOfSelectedTransaction(transConfig.hData.Transaction.MenuItemId,
                 transConfig.hData.UserRole.Id);

            GarlaRex.ControlFactory.CustomWindow _cwin =
            new GarlaRex.ControlFactory.CustomWindow
            (transConfig, string.Empty, "Close", "Transaction Configuration");
            _cwin.Title = "Transaction Configuration";
            _cwin.Height = 800;
            _cwin.Width = 1200;
            _cwin.ShowDialog();
            if (transConfig.saveClicked)
            {
                new MainWindowPanelHelper().AssignScreenToContentPanel(fmData.MenuItemId);
            }
        }

        /// <summary>
        /// Only finished goods rows with a PendingId above zero are refreshed from the pendings
        /// table; others keep their values.
        /// </summary>
        void SetPendingDataForEdit()
        {
            foreach (ProductionProductionBodyData data in _viewModel._bodyDataSource)
            {
                if (data.PendingId > 0)
                {
                    SetRowPendingDataByPendingId(data.PendingId, data);
                }
            }
        }

        /// <summary>
        /// Queries the pendings procedure with TransType.View for one pending id and copies its
        /// values into the row; if the result has several elements, each overwrites the row, so the
        /// last one wins.
        /// </summary>
        void SetRowPendingDataByPendingId(long pendingId, ProductionProductionBodyData data)
        {
            XElement getDataFromPendingsXml = new XElement("Voucher", new XElement("VoucherData", new XAttribute("PendingId", pendingId)));

            string savedOutput = dch.GetResultFromDataBase(SPName.FCT3_SpGetDataFromPendings.ToString(), getDataFromPendingsXml, TransType.View.ToString());


            if (!string.IsNullOrEmpty(savedOutput))
            {
                XElement getDataFromPendingsXmlResult = XElement.Parse(savedOutput);
                foreach (XElement VData in getDataFromPendingsXmlResult.Elements())
                {
                    // PendingTypeId and PendingSetoffValue are read without a null check, so every
                    // returned element must carry both; the other three attributes are optional
                    // and leave the row value as is when absent.
                    data.PendingTypeId = Convert.ToInt32(VData.Attribute("PendingTypeId").Value);
                    if (VData.Attribute("PendingVNo") != null)
                        data.PendingVNo = VData.Attribute("PendingVNo").Value;
                    if (VData.Attribute("PendingDate") != null)
                        data.PendingDate = VData.Attribute("PendingDate").Value;
                    if (VData.Attribute("PendingValue") != null)
                        data.PendingQty = Convert.ToDecimal(VData.Attribute("PendingValue").Value);
                    decimal pendingSetOffValue = Convert.ToDecimal(VData.Attribute("PendingSetoffValue").Value);
                    // The row's own base quantity is added back to the balance: pending 100,
                    // set-off 60 and QtyInBase 20 give a balance of 60.
                    data.PendingBalanceQty = data.PendingQty - pendingSetOffValue + data.QtyInBase;
                }
            }
        }

        #region ValidateTransaction

        /// <summary>
        /// Returns the result of DoTransactionValidation unchanged.
        /// </summary>
        public bool ValidTransaction()
        {
            if (DoTransactionValidation())
            {
                return true;
            }
            return false;
        }

        /// <summary>
        /// Runs the checks in a fixed order and stops at the first failure: view model header, user
        /// required header fields, user required body fields, negative stock, scrap and damaged
        /// quantity, raw material grade, power consumption and log sheet. Returns true only when
        /// all pass.
        /// </summary>
        public bool DoTransactionValidation()
        {
            bool isValidTransaction = false;

            if (_viewModel.DoHeaderValidationForMaterialIssueAndMaterialReceipts())
            {
                bool userHeaderStatus = ch.DoUserRequiredHeaderValidation(wpHeader);

                if (userHeaderStatus)
                {
                    bool userBodyStatus = ch.DoUserRequiredBodyValidation(dgBody, _viewModel._bodyDataSource, _viewModel._bodyDataSource.Count, userRequiredBodyDict);

                    if (userBodyStatus)
                    {
                        // The negative stock, scrap, power consumption and log sheet checks show
                        // their own messages or none, so only the grade check among the later ones
                        // gets a message here.
                        if (DoNegativeStockValidation())
                        {
                            if (DoScrapAndDamagedQtyValidation())
                            {
                                if (DoBodyValidationForGradeOfRawMaterials())
                                {
                                    if (PowerConsumptiomTabValid())
                                    {
                                        if (LogSheetTabValid())
                                        {
                                            return true;
                                        }
                                    }
                                }
                                else
                                {
                                    msh.MessageBox(MessageType.Msg, "Please enter the Grade for BOM Products(RawMaterials).");
                                }
                            }
                        }
                    }
                    else
                    {
                        msh.MessageBox(MessageType.Msg, "Please enter the required fields in Body.");
                    }
                }
                else
                {
                    msh.MessageBox(MessageType.Msg, "Please enter the required fields in Header.");
                }
            }
            else
            {
                msh.MessageBox(MessageType.Msg, "Please enter the required fields in Header.");
            }
            return isValidTransaction;
        }

        /// <summary>
        /// Every log sheet row except the last must have both FromTime and ToTime; with three rows
        /// only the first two are checked. A null or empty list passes.
        /// </summary>
        private bool LogSheetTabValid()
        {
            if (_viewModel._logSheetBodyDataSource != null && _viewModel._logSheetBodyDataSource.Count > 0)
            {
                int counter = 0;
                foreach (ProductionLogSheetBodyData data in _viewModel._logSheetBodyDataSource)
                {
                    counter++;
                    if (counter < _viewModel._logSheetBodyDataSource.Count)
                    {
                        if (string.IsNullOrEmpty(data.FromTime) || string.IsNullOrEmpty(data.ToTime))
                        {
                            msh.MessageBox(MessageType.Msg, "Please enter required fields in Log Sheet Tab.");
                            return false;
                        }
                    }
                }

            }
            return true;
        }

        /// <summary>
        /// Every power consumption row except the last must have UnitsConsumed above zero; a null
        /// or empty list passes.
        /// </summary>
        private bool PowerConsumptiomTabValid()
        {
            if (_viewModel._powerConsumptionBodyDataSource != null && _viewModel._powerConsumptionBodyDataSource.Count > 0)
            {
                int counter = 0;
                foreach (ProductionPowerConsumptionBodyData data in _viewModel._powerConsumptionBodyDataSource)
                {
                    counter++;
                    if (counter < _viewModel._powerConsumptionBodyDataSource.Count)
                    {
                        if (data.UnitsConsumed <= 0)
                        {
                            msh.MessageBox(MessageType.Msg, "Please enter required fields in Power Consumption Tab.");
                            return false;
                        }
                    }
                }

            }
            return true;
        }

        /// <summary>
        /// Raw material and adhoc component balances are checked only when the login option forbids
        /// negative stock; otherwise the check passes.
        /// </summary>
        bool DoNegativeStockValidation()
        {
            if (LoginUserOptions.DoNotAllowNegativeStock)
            {
                if (DoBodyValidationForBalnceOfRawMaterials())
                {
                    if (DoBodyValidationForBalanceOfAdhocComponents())
                    {
                        return true;
                    }
                    return false;
                }
                return false;
            }
            else
            {
                return true;
            }
        }

        /// <summary>
        /// Each finished goods row with a scrap or damaged quantity above zero must have a scrap
        /// product with a non-zero id, or the check fails with a message naming the product. An
        /// empty body list returns false, because isValid only becomes true inside the loop.
        /// </summary>
        public bool DoScrapAndDamagedQtyValidation()
        {
            bool isValid = false;
            foreach (ProductionProductionBodyData data in _viewModel._bodyDataSource)
            {
                if (data.ScrapQty > 0 || data.DamagedQty > 0)
                {
                    if (data.ScrapQty > 0 && data.DamagedQty > 0)
                    {
                        if (data.Scrap.Id == 0)
                        {
                            msh.MessageBox(MessageType.Msg, "There is no Scrap Product for \'" + data.Product.Name + "\' but given Scrap Qty and Damaged Qty.");
                            return false;
                        }
                        else
                            isValid = true;
                    }
                    else if (data.ScrapQty > 0)
                    {
                        if (data.Scrap.Id == 0)
                        {
                            msh.MessageBox(MessageType.Msg, "There is no Scrap Product for \'" + data.Product.Name + "\' but given Scrap Qty.");
                            return false;
                        }
                        else
                            isValid = true;
                    }
                    // This check runs after either branch above, so a row with both quantities set
                    // and a scrap product passes the same scrap id test twice.
                    if (data.DamagedQty > 0)
                    {
                        if (data.Scrap.Id == 0)
                        {
                            msh.MessageBox(MessageType.Msg, "There is no Scrap Product for  \'" + data.Product.Name + "\' but given Damaged Qty.");
                            return false;
                        }
                        else
                            isValid = true;
                    }
                }
                else
                {
                    isValid = true;
                }
            }
            return isValid;
        }

        #endregion

        /// <summary>
        /// Refresh and clear both hand this menu item back to the shared helper, which reopens the
        /// screen.
        /// </summary>
        public void RefreshTransaction()
        {
            ch.NewMenuCallingWhenRefreshTransaction(_fmData);
        }

        public void ClearTransaction()
        {
            ch.NewMenuCallingWhenClearTransaction(_fmData);
        }

        /// <summary>
        /// Body values are cleared first, then the header text fields.
        /// </summary>
        private void ClearingTheTransactionValues()
        {
            ClearingBodyValues();
            ClearingHeaderValues();
        }

        void ClearingHeaderValues()
        {
            _viewModel.ClearingTextFields();
        }

        /// <summary>
        /// Only the finished goods grid is rebound here, unlike ClearingAccountsBodyValues, which
        /// rebinds all five grids.
        /// </summary>
        void ClearingBodyValues()
        {
            _viewModel.ClearBody();

            dgBody.ItemsSource = _viewModel._bodyDataSource;

            if (!editMode)
                ch.GotFocusToBodyDataGrid(dgBody);
        }

        /// <summary>
        /// Runs the delete dialog flow and always returns 1, whatever the outcome.
        /// </summary>
        public int DeleteTransaction()
        {
            DeleteMechanism();
            return 1;
        }

        private void DeleteMechanism()
        {
            // The delete dialog is created with the header date in yyyyMMdd form together with the
            // menu data.
            NewDeleteTransactionWindow infoGrid = new NewDeleteTransactionWindow(_viewModel._headerData.DateAsyyyyMMdd, _fmData);
            infoGrid.txtVoucherNo.Focus();
            infoGrid.cwin.ShowDialog();
            if (infoGrid.cwin.OKClicked)
            {
                DeleteMechanism(infoGrid.VoucherSeries, infoGrid.VoucherNo);
            }
        }

        /// <summary>
        /// Deletion needs valid input and CheckPendingsExecuted returning 0. A deletion result of 3
        /// reopens the delete dialog; any other result refreshes the screen.
        /// </summary>
        private void DeleteMechanism(string deleteVoucherSeries, int deleteVoucherNo)
        {
            if (deleteVoucherNo > 0 && !string.IsNullOrEmpty(deleteVoucherSeries))
            {
                int pendingResult = ch.CheckPendingsExecuted(deleteVoucherSeries, deleteVoucherNo, _fmData.MenuItemId);

                if (pendingResult == 0)
                {
                    int deleteResult = ch.TransactionsDeletionProcess(_fmData, deleteVoucherSeries, deleteVoucherNo, SPName.FCT3_FG_SpProductionVoucherTransSave.ToString());
                    if (deleteResult == 3)
                    {
                        DeleteMechanism();
                    }
                    else
                    {
                        RefreshTransaction();
                    }
                }
                else
                {
                    msh.MessageBox(MessageType.Msg, "Transaction \'" + deleteVoucherSeries + " " + deleteVoucherNo + "\' can not be deleted");
                }
            }
            else
                DeleteMechanism();
        }

        public int ImportTransaction()
        {
            return 1;
        }

        /// <summary>
        /// Asks the shared helper for the statement of this menu item's transactions and returns 1.
        /// </summary>
        public int GenerateStatementOfTransaction()
        {
            ch.GenerateStatementOfRequiredTransaction(MenuItemId.MaterialReceiptsAgainstProductionOrder, _fmData);
            return 1;
        }

        /// <summary>
        /// Uses the edit selection dialog with a "View Transaction" caption and loads the chosen
        /// voucher only when the user confirms.
        /// </summary>
        public void ViewTransaction()
        {
            NewEditTransactionWindow infoGrid = new NewEditTransactionWindow(_fmData, "View Transaction");
            infoGrid.txtVoucherNo.Focus();
            infoGrid.cwin.ShowDialog();
            if (infoGrid.cwin.OKClicked)
            {
                ViewMechanism(infoGrid.VoucherSeries, infoGrid.VoucherNo);
            }
        }

        /// <summary>
        /// Reuses EditProcess to load the voucher, then clears editMode, so a later save or print
        /// does not take the update path; the session flag records that a view was opened. Invalid
        /// input does nothing.
        /// </summary>
        private void ViewMechanism(string viewVoucherSeries, int viewVoucherNo)
        {
            if (viewVoucherNo > 0 && !string.IsNullOrEmpty(viewVoucherSeries))
            {
                string savedOutput = EditProcess(viewVoucherSeries, viewVoucherNo);
                // Display mode 2 is applied whether or not the load succeeded; an empty result
                // then refreshes the screen.
                vsnd.VoucherSeriesDisplay(_viewModel._headerData.LastVNo, 2);
                if (!string.IsNullOrEmpty(savedOutput))
                {
                    editMode = false;
                    LoginUserSession._viewTransactionClicked = true;
                }
                else
                {
                    RefreshTransaction();
                }
            }
        }

        /// <summary>
        /// Leaving edit mode first clears the screen and restores the last voucher display, so the
        /// manual voucher flow always starts from a new transaction. Always returns 1.
        /// </summary>
        public int ManualVoucherTransaction()
        {
            if (editMode)
            {
                ClearingTheTransactionValues();
                SetColorToTheLastVoucherNo();
                editMode = false;
            }
            ManuVoucherProcess();
            return 1;
        }

    }
}
