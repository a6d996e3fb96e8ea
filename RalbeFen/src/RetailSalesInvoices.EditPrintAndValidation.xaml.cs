/*
 * Handles editing, deleting, printing, reprinting and save-time validation of a retail sales
 * voucher on this partial UserControl. Edit and delete first ask the user for a voucher series and
 * number and check with the database that no pendings were executed. Edit then loads the voucher
 * into the view model, while delete removes it and updates barcode and accounting data. Edit state
 * lives in editMode, editedVoucherNo and editedVoucherSeries, and PrintTransactionProcess reads
 * editMode to choose between save and update before printing. Validation runs a fixed chain of
 * header, body, loyalty, bill value and negative-stock checks and stops at the first one that
 * fails. Database calls go through dch.GetResultFromDataBase, which takes a stored procedure name,
 * an XML filter and a transaction-type string, and returns a string that is parsed as XML or as an
 * integer.
 */
using PrivoLia;
using PrivoLia.TransactionsModel;
using GarlaRex;
using GarlaRex.ControlFactory;
using GarlaRex.Helpers;
using TalleTor;
using TalleTor.Constants;
using TalleTor.FusilEnums;
using TalleTor.Helpers;
using TalleTor.Rules;
using ValdaVio;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Xml.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using DevExpress.Xpf.Grid;
using RalbeFen.Helpers;
using static RalbeFen.Helpers.ConfigHelperForTrans;
using LoginUserOptions = TalleTor.Constants.LoginUserOptions;
using MessageType = TalleTor.LandevelEnums.MessageType;

namespace RalbeFen
{
    /// <summary>
    /// Interaction logic for RetailSalesInvoices.xaml
    /// </summary>
    //Sales voucher
    public partial class RetailSalesInvoices : UserControl, ITransaction
    {
        /// <summary>
        /// Looks the voucher up by menu item, series and number with the Select_MaxId transaction
        /// type. A non-empty result is appended to the edit-data XML built by VoucherDataHelper and
        /// sent to SP_GetEditXML with the Insert type. Every exception is caught and ignored, so a
        /// failure here never reaches the caller.
        /// </summary>
        public void VoucherEditInsertionProcess(FusilMenuItemData fmData, string vs, int vn, long transId, string spName)
        {
            try
            {
                // This Voucher/VoucherData element with MenuItemId, VS and VN attributes is the
                // same filter shape built in EditProcess, CheckPendingsExecuted and
                // DoReprintMechanism; DeleteMechanism adds an RMenuItemId attribute to it.
                XElement filter = new XElement("Voucher",
               new XElement("VoucherData",
                   new XAttribute("MenuItemId", fmData.MenuItemId),
                   new XAttribute("VS", vs),
                   new XAttribute("VN", vn)));

                string Results = dch.GetResultFromDataBase(spName, filter, TransType.Select_MaxId.ToString());
                if (!string.IsNullOrEmpty(Results))
                {
                    XElement todo = XElement.Parse(Results);
                    // A root with no child elements is treated like an empty result, so no insert
                    // is made.
                    if (todo != null && todo.HasElements)
                    {
                        XElement editTransXEle = new VoucherDataHelper().GetEditedVoucherDataXElement(fmData.MenuItemId, vs, vn, transId);
                        editTransXEle.Add(todo);
                        string returns = dch.GetResultFromDataBase(SPName.SP_GetEditXML.ToString(), editTransXEle, TransType.Insert.ToString());
                    }
                }
            }
            catch
            {
            }
        }

        /// <summary>
        /// Rebuilds the last-voucher text from the series and number stored on _fmData and
        /// redisplays it. PrintTransactionProcess calls this after an update, so the display no
        /// longer shows the edited voucher.
        /// </summary>
        private void SetColorToTheLastVoucherNo()
        {
            _viewModel._summaryData.LastVno = vsd.GetVoucherSeriesNoWithCharacter(_fmData.LastVoucherSeries, _fmData.LastVoucherNo);
            vsd.VoucherSeriesDisplay(_viewModel._summaryData.LastVno, 0);
        }

        /// <summary>
        /// The prompt is modal; only an OK click continues into EditMechanism with the entered
        /// series and number.
        /// </summary>
        private void EditTransactionProcess()
        {

            NewEditTransactionWindow editWin = new NewEditTransactionWindow(_fmData);
            editWin.txtVoucherNo.Focus();
            editWin.cwin.ShowDialog();
            if (editWin.cwin.OKClicked)
            {
                EditMechanism(editWin.VoucherSeries, editWin.VoucherNo);
            }
        }

        /// <summary>
        /// Gates an edit. A nonzero result from CheckPendingsExecuted refuses the edit with a
        /// message. A zero result still needs ch.GenerateOTPForDeletionOrEditionProcess to return
        /// true before the voucher is loaded. A number of zero or less, or an empty series, loads
        /// nothing and hands control back to EditTransaction; for example, series "A" with number 0
        /// takes that path.
        /// </summary>
        private void EditMechanism(string editVoucherSeries, int editVoucherNo)
        {
            if (editVoucherNo > 0 && !string.IsNullOrEmpty(editVoucherSeries))
            {
                string voucherSeries_Edit = editVoucherSeries;
                int voucherNo_Edit = editVoucherNo;
                // Only 0 counts as editable; any other count, such as 1, takes the refusal branch.
                int executed = CheckPendingsExecuted(voucherSeries_Edit, voucherNo_Edit, _fmData.MenuItemId);
                if (executed == 0)
                {
                    if (ch.GenerateOTPForDeletionOrEditionProcess(voucherSeries_Edit, voucherNo_Edit, _fmData, false, _viewModel._headerData, _viewModel._summaryData))
                    {
                        DoEditMechanism(voucherSeries_Edit, voucherNo_Edit);
                    }
                }
                else
                {
                    string vsnowc = vsd.GetVoucherSeriesNoWithCharacter(voucherSeries_Edit, voucherNo_Edit);
                    msh.MessageBox(MessageType.Information, "Transaction '" + vsnowc + "' can not be edited " +
                        "\n because of pendings executed.");
                }
            }
            else
            {
                EditTransaction();
            }
        }





        /// <summary>
        /// Runs EditProcess. An empty return resets editMode and calls EditTransaction, while a
        /// non-empty return needs nothing more here because EditProcess has already filled the
        /// form. Exceptions from the database call or from XML parsing are shown as error messages
        /// instead of being thrown further.
        /// </summary>
        private void DoEditMechanism(string voucherSeries_Edit, int voucherNo_Edit)
        {
            try
            {
                string Results = EditProcess(voucherSeries_Edit, voucherNo_Edit);
                if (!string.IsNullOrEmpty(Results))
                {

                }
                else
                {
                    editMode = false;
                    EditTransaction();
                }
            }
            catch (Exception ex)
            {
                msh.MessageBox(MessageType.Error, ex.Message);
            }
        }

        /// <summary>
        /// Loads a saved voucher into the form for editing. Returned and exchanged barcodes are
        /// read first with the same filter. The voucher XML from SP_GetEditXML with
        /// Get_Edit_RetailSales then replaces all current view model values. Grid rows and cells
        /// are locked afterwards. Returns the raw result string, which is empty when no voucher
        /// matched.
        /// </summary>
        private string EditProcess(string voucherSeries_Edit, int voucherNo_Edit)
        {
            XElement filter = new XElement("Voucher",
               new XElement("VoucherData",
                   new XAttribute("MenuItemId", Convert.ToInt32(this._menuItemId)),
                   new XAttribute("VS", voucherSeries_Edit),
                   new XAttribute("VN", voucherNo_Edit)));

            //to retrieve return and exchange barcodes from db
            List<string> _barcodelst = GetReturnedBCList(filter);
            // Both lists use the same filter, and they are merged further down.
            List<string> _barcodeExlst = GetExchangedBCList(filter);
            string Results = dch.GetResultFromDataBase(SPName.SP_GetEditXML.ToString(), filter, TransType.Get_Edit_RetailSales.ToString());
            if (!string.IsNullOrEmpty(Results))
            {
                _viewModel.ClearingTheTransactionValues();
                XElement todo = XElement.Parse(Results);
                // editMode has to be true before FillValuesOfTheTransactionForTheEditedVoucherNo
                // runs, because that call receives it as its mode flag.
                editMode = true;
                _viewModel.FillValuesOfTheTransactionForTheEditedVoucherNo(todo, editMode);
                if (_viewModel._headerData.StorageBin != null)
                    _viewModel._headerData.StorageBin = _viewModel._headerData.StorageBin;
                // With loyalty points on, a voucher that carries a card number has its party and
                // card fields locked. Loyalty definitions are loaded whether or not a card number
                // is present.
                if (LoginUserOptions.EnableLoyalityPoints)
                {
                    if (!string.IsNullOrEmpty(_viewModel._headerData.CardNo))
                    {
                        this.comboParty.IsEnabled = false;
                        this.txtLCardNo.IsEnabled = false;
                    }
                    this.GetCustomerLoyalityPointsDef();
                }

                // Runs after the view model is filled because it walks _bodyDataSource and the
                // grid rows generated from it.
                DisableFieldsWhenSchemeEnabledAtEditMode();


                // Exchanged barcodes are appended to the returned ones and duplicates are dropped,
                // so a barcode in both lists is passed once. For example, ["B1","B2"] plus
                // ["B2","B3"] gives ["B1","B2","B3"].
                _barcodelst.AddRange(_barcodeExlst);
                List<string> _tempbarcodelst = ((from x in (from x in _barcodelst select x)
                                                 select x).ToList()).Distinct().ToList();

                if (_tempbarcodelst != null && _tempbarcodelst.Count > 0)
                {
                    DisableRowWhenSomeBarcodesAreReturned(_tempbarcodelst);
                }
                // editedVoucherNo comes from the parameter, while editedVoucherSeries is split out
                // of the voucher text returned by the database.
                editedVoucherNo = voucherNo_Edit;

                // The VoucherNo attribute of the Voucher element holds the combined
                // series-and-number text. That text is shown with the EDIT action and then split
                // by vsd into series and number.
                string _vsnowc = todo.Element("Voucher").Attribute("VoucherNo").Value.ToString();
                _viewModel._summaryData.LastVno = _vsnowc;
                vsd.VoucherSeriesDisplay(_viewModel._summaryData.LastVno, (int)VoucherAction.EDIT);
                string[] vsvn = vsd.GetVoucherSeriesAndVoucherNoBySpliting(_vsnowc);
                editedVoucherSeries = vsvn[0];
            }
            else
            {
                msh.MessageBox(MessageType.Information, "Please enter valid Voucher No");
                editMode = false;
                EditTransaction();
            }
            return Results;
        }

        /// <summary>
        /// Collects the Barcode attribute of every child of the result root; an empty result gives
        /// an empty list.
        /// </summary>
        private List<string> GetReturnedBCList(XElement filterXElement)
        {
            List<string> lst = new List<string>();
            string Results = dch.GetResultFromDataBase(SPName.SP_GetBarcodesXML.ToString(), filterXElement, TransType.Get_ReturnedBarcodes_ForEdit.ToString());
            if (!string.IsNullOrEmpty(Results))
            {
                XElement todo = XElement.Parse(Results);
                foreach (XElement _xele in todo.Elements())
                {
                    lst.Add(_xele.Attribute("Barcode").Value);
                }
            }
            return lst;
        }
        /// <summary>
        /// Same steps as GetReturnedBCList, but it uses the Get_ExchangedBarcodes_ForEdit
        /// transaction type.
        /// </summary>
        private List<string> GetExchangedBCList(XElement filterXElement)
        {
            List<string> lst = new List<string>();
            string Results = dch.GetResultFromDataBase(SPName.SP_GetBarcodesXML.ToString(), filterXElement, TransType.Get_ExchangedBarcodes_ForEdit.ToString());
            if (!string.IsNullOrEmpty(Results))
            {
                XElement todo = XElement.Parse(Results);
                foreach (XElement _xele in todo.Elements())
                {
                    lst.Add(_xele.Attribute("Barcode").Value);
                }
            }
            return lst;
        }

        /// <summary>
        /// For each body row whose barcode occurs exactly once in the list, sets
        /// IsReturnedorExchanged to Exchanged and disables every generated cell of that row's grid
        /// container. rowCount starts at 1, so the grid index is rowCount - 1. For example, with
        /// list ["B2"] and rows B1, B2, B3, only the row at index 1 is marked and disabled.
        /// </summary>
        private void DisableRowWhenSomeBarcodesAreReturned(List<string> returnedBCList)
        {
            int rowCount = 1;
            foreach (RetailSalesInvoicesBodyData data in _viewModel._bodyDataSource)
            {
                if (returnedBCList != null && returnedBCList.Count > 0)
                {
                    List<string> lst = ((from x in (from x in returnedBCList select x)
                                         where x.Equals(data.Barcode)
                                         select x).ToList());
                    if (lst != null && lst.Count == 1)
                    {
                        data.IsReturnedorExchanged = (int)BarcodeExchange.Exchanged;

                        int i = 0;
                        // The cell loop below runs once for each column of dgBody, and each pass
                        // covers cell indices 0 through the column count. Indices with no cell
                        // container come back null and are skipped.
                        foreach (DataGridColumn column in dgBody.Columns)
                        {
                            if (i <= dgBody.Columns.Count)
                            {
                                // ContainerFromIndex returns null for a row whose container has
                                // not been generated yet. UpdateLayout plus ScrollIntoView
                                // realizes it so the second lookup can find it.
                                DataGridRow row = (DataGridRow)dgBody.ItemContainerGenerator.ContainerFromIndex(rowCount - 1);
                                if (row == null)
                                {
                                    dgBody.UpdateLayout();
                                    dgBody.ScrollIntoView(dgBody.Items[rowCount - 1]);
                                    row = (DataGridRow)dgBody.ItemContainerGenerator.ContainerFromIndex(rowCount - 1);
                                }

                                if (row != null)
                                {
                                    // GetVisualChild searches the row's visual tree for its cells
                                    // presenter. Before the row template is applied none exists,
                                    // so the row is scrolled into view and searched once more.
                                    DataGridCellsPresenter presenter = GetVisualChild<DataGridCellsPresenter>(row);

                                    if (presenter == null)
                                    {
                                        dgBody.ScrollIntoView((rowCount - 1), dgBody.Columns[0]);
                                        presenter = GetVisualChild<DataGridCellsPresenter>(row);
                                    }

                                    if (presenter != null)
                                    {
                                        for (int cellcnt = dgBody.Columns.Count(), i1 = 0; i1 <= cellcnt; i1++)
                                        {
                                            DataGridCell cell = (DataGridCell)presenter.ItemContainerGenerator.ContainerFromIndex(i1);
                                            if (cell != null)
                                            {
                                                string str = cell.Column.Header.ToString();
                                                cell.IsEnabled = false;
                                            }
                                        }
                                    }
                                }

                            }
                            i++;
                        }

                    }
                }
                rowCount++;
            }
        }

        /// <summary>
        /// Asks SP_GetEditXML with Select_CheckPendingsExecuted about the given voucher and
        /// converts the returned string to an int. Convert.ToInt32 of a null string gives 0, and
        /// EditMechanism treats 0 as editable.
        /// </summary>
        public int CheckPendingsExecuted(string vs, int vn, int _menuItemId)
        {
            int pendingsExecuted = 0;
            XElement xmlin = new XElement("Voucher",
              new XElement("VoucherData",
                  new XAttribute("MenuItemId", _menuItemId),
                  new XAttribute("VS", vs),
                  new XAttribute("VN", vn)));
            string results = dch.GetResultFromDataBase(SPName.SP_GetEditXML.ToString(), xmlin, TransType.Select_CheckPendingsExecuted.ToString());
            pendingsExecuted = Convert.ToInt32(results);
            return pendingsExecuted;
        }

        /// <summary>
        /// Locks scheme-linked rows after an edit load. RefProductRNo holds the 1-based position of
        /// the row it refers to. A row with a positive RefProductRNo is disabled as a whole. A row
        /// that other rows point to gets its dgScheme and dgtcNA cells disabled. Example: row 1 has
        /// RefProductRNo 0 and row 2 has RefProductRNo 1, so row 2 is disabled, and row 1 keeps its
        /// other cells but loses its scheme and NA cells.
        /// </summary>
        private void DisableFieldsWhenSchemeEnabledAtEditMode()
        {
            int rowCount = 0;
            foreach (RetailSalesInvoicesBodyData data in _viewModel._bodyDataSource)
            {
                // This index is 0-based, unlike the 1-based counter in
                // DisableRowWhenSomeBarcodesAreReturned. Unrealized rows are brought into view
                // before a second lookup.
                DataGridRow row = (DataGridRow)dgBody.ItemContainerGenerator.ContainerFromIndex(rowCount);
                if (row == null)
                {
                    dgBody.UpdateLayout();
                    dgBody.ScrollIntoView(dgBody.Items[rowCount]);
                    row = (DataGridRow)dgBody.ItemContainerGenerator.ContainerFromIndex(rowCount);
                }
                if (row != null)
                {
                    if (data.RefProductRNo > 0)
                    {
                        // When no rows presenter is found inside the row even after scrolling, the
                        // row itself is disabled. When one is found, its child at the same index
                        // is disabled if that child exists.
                        DataGridRowsPresenter p = GetVisualChild<DataGridRowsPresenter>(row);
                        if (p == null)
                        {
                            dgBody.UpdateLayout();
                            dgBody.ScrollIntoView((rowCount), dgBody.Columns[0]);
                            p = GetVisualChild<DataGridRowsPresenter>(row);
                        }
                        if (p == null)
                        {
                            row.IsEnabled = false;
                        }
                        if (p != null)
                        {
                            if (p.Children != null && p.Children.Count > rowCount)
                            {
                                DataGridRow r = p.Children[rowCount] as DataGridRow;
                                if (r != null)
                                {
                                    r.IsEnabled = false;
                                }
                            }
                        }
                    }
                    else
                    {
                        DataGridCellsPresenter presenter = GetVisualChild<DataGridCellsPresenter>(row);

                        if (presenter == null)
                        {
                            dgBody.UpdateLayout();
                            dgBody.ScrollIntoView(rowCount, dgBody.Columns[0]);
                            presenter = GetVisualChild<DataGridCellsPresenter>(row);
                        }
                        if (presenter != null)
                        {
                            int columnSchemeIndex = dgBody.Columns.IndexOf(dgScheme);
                            int columnNARegularPriceIndex = dgBody.Columns.IndexOf(dgtcNA);
                            DataGridCell cellSchemeOrNARegularPrice = (DataGridCell)presenter.ItemContainerGenerator.ContainerFromIndex(columnSchemeIndex);
                            DataGridCell cellSchemeOrNARegularPrice1 = (DataGridCell)presenter.ItemContainerGenerator.ContainerFromIndex(columnNARegularPriceIndex);

                            // IndexOf(data) + 1 turns the current row's 0-based position into the
                            // 1-based number stored in RefProductRNo.
                            List<RetailSalesInvoicesBodyData> _filteredListSchemeOrNARegularPriceData =
                                     (from x in _viewModel._bodyDataSource
                                      where x.RefProductRNo.Equals((_viewModel._bodyDataSource.IndexOf(data) + 1))
                                      select x).ToList();
                            if (_filteredListSchemeOrNARegularPriceData != null && _filteredListSchemeOrNARegularPriceData.Count > 0)
                            {
                                if (cellSchemeOrNARegularPrice != null)
                                {
                                    cellSchemeOrNARegularPrice.IsEnabled = false;
                                }
                                if (cellSchemeOrNARegularPrice1 != null)
                                {
                                    cellSchemeOrNARegularPrice1.IsEnabled = false;
                                }
                            }
                        }
                    }
                }
                rowCount++;
            }
        }

        /// <summary>
        /// Opens the print-mode picker. On OK with a mode chosen, fresh header, body and summary
        /// data objects built from the view model are passed with that mode to a
        /// NewPrintDesignHelper created in Portrait. OK without a mode shows a message and calls
        /// PrintDesignTransaction.
        /// </summary>
        private void PrintDesignTransactionProcess()
        {
            NewPrintDesignHelper pdh = new NewPrintDesignHelper(_menuItemId, PrintMode.Portrait.ToString());
            PrintModeWindow pmwin = new PrintModeWindow();
            pmwin.cwin.ShowDialog();
            if (pmwin.cwin.OKClicked)
            {
                if (!string.IsNullOrEmpty(pmwin._data.PrintMode))
                {
                    pdh.PrintDesignProcess(new RetailSalesInvoicesHeaderData(_viewModel), new RetailSalesInvoicesBodyData(_viewModel),
                       new RetailSalesInvoicesSummaryData(_viewModel), pmwin._data.PrintMode);
                }
                else
                {
                    msh.MessageBox(MessageType.Information, "Please Select Print Mode.");
                    PrintDesignTransaction();
                }
            }

        }

        /// <summary>
        /// Refreshes the view model's pending id for the header branch, then saves a new voucher
        /// with SaveMechanism or updates an edited one with UpdateMechanism(true). It prints only
        /// when that step returned true, so the result is false otherwise. After a successful
        /// update, the last-voucher display is reset and editMode is cleared before printing. Focus
        /// moves to the article combo at the end in every case.
        /// </summary>
        private bool PrintTransactionProcess()
        {
            _viewModel._pendingId = ch.GetPendingIdForARequiredBranchAndUserId(_viewModel._headerData.Branch.BaseData.Id);
            
            bool b = false;
            if (!editMode)
            {
                if (SaveMechanism())
                    b = PrintMechanism();
            }
            else
            {
                if (UpdateMechanism(true))
                {
                    SetColorToTheLastVoucherNo();
                    editMode = false;
                    b = PrintMechanism();
                }
            }
            comboArticle.Focus();
            return b;
        }

        /// <summary>
        /// Copies _voucherSeries and voucherNo into the header, along with their combined text, so
        /// the printed header carries the voucher held in these fields. After a successful print,
        /// the tender window opens if ShowTenderWindowAfterSave is on, and its result changes
        /// nothing. The form is then cleared, the summary recomputed, and focus goes to the barcode
        /// box if it is enabled and visible, otherwise to the article combo.
        /// </summary>
        private bool PrintMechanism()
        {
            bool b = false;

            _viewModel._headerData.VoucherSeries = _voucherSeries;
            _viewModel._headerData.VoucherNo = voucherNo;
            _viewModel._headerData.VoucherSeriesNo = vsd.GetVoucherSeriesNoWithCharacter(_viewModel._headerData.VoucherSeries, voucherNo);
            NewPrintHelper nph = new NewPrintHelper(_fmData.MenuItemId);
            b = nph.PrintProcess(_viewModel._headerData, _viewModel._bodyDataSource, _viewModel._summaryData, true);
            if (b)
            {
                if (LoginUserOptions.ShowTenderWindowAfterSave)
                {
                    ShowTenderWindowAfterSaveUC tenderWin = new ShowTenderWindowAfterSaveUC(_viewModel._summaryData);
                    tenderWin.cwin.ShowDialog();
                    if (tenderWin.cwin.OKClicked)
                    {

                    }
                }

                ClearTransaction();
                _viewModel.UpdateSummaryData();
                if (txtBarcode.IsEnabled && spBarcode.Visibility == System.Windows.Visibility.Visible)
                {
                    txtBarcode.Focus();
                    txtBarcode.SelectAll();
                }
                else
                {
                    comboArticle.Focus();
                }
            }
            return b;
        }

        /// <summary>
        /// Returns true whether or not the user confirmed or the reprint succeeded.
        /// </summary>
        private bool ReprintTransactionProcess()
        {
            ReprintWindow reprintWin = new ReprintWindow(Convert.ToInt32(this._menuItemId));
            reprintWin.txtVoucherSeries.Focus();
            reprintWin.cwin.ShowDialog();
            if (reprintWin.cwin.OKClicked)
            {
                ReprintMechanism(reprintWin.VoucherSeries, reprintWin.VoucherNo);
            }
            return true;
        }

        /// <summary>
        /// Sets _voucherSeries and voucherNo to the requested voucher before loading, because
        /// PrintMechanism copies these fields into the header. A number of zero or less, or an
        /// empty series, calls ReprintTransaction instead.
        /// </summary>
        private void ReprintMechanism(string reprintVoucherSeries, int reprintVoucherNo)
        {
            if (reprintVoucherNo > 0 && !string.IsNullOrEmpty(reprintVoucherSeries))
            {
                string voucherSeries_Reprint = reprintVoucherSeries;
                int voucherNo_Reprint = reprintVoucherNo;
                _voucherSeries = voucherSeries_Reprint;
                voucherNo = voucherNo_Reprint;
                DoReprintMechanism(voucherSeries_Reprint, voucherNo_Reprint);
            }
            else
            {
                ReprintTransaction();
            }
        }

        /// <summary>
        /// Loads the voucher with the same query as edit and fills the view model with the current
        /// editMode value, then prints. Returns PrintMechanism's result, or false when no voucher
        /// matched or an exception was shown. A successful print also clears the form through
        /// PrintMechanism.
        /// </summary>
        private bool DoReprintMechanism(string voucherSeries_Reprint, int voucherNo_Reprint)
        {
            try
            {
                XElement filter = new XElement("Voucher",
               new XElement("VoucherData",
                   new XAttribute("MenuItemId", Convert.ToInt32(this._menuItemId)),
                   new XAttribute("VS", voucherSeries_Reprint),
                   new XAttribute("VN", voucherNo_Reprint)));
                string Results = dch.GetResultFromDataBase(SPName.SP_GetEditXML.ToString(), filter, TransType.Get_Edit_RetailSales.ToString());
                if (!string.IsNullOrEmpty(Results))
                {
                    _viewModel.ClearingTheTransactionValues();
                    XElement todo = XElement.Parse(Results);
                    _viewModel.FillValuesOfTheTransactionForTheEditedVoucherNo(todo, editMode);
                    return PrintMechanism();
                }
                else
                {
                    msh.MessageBox(MessageType.Information, "Please enter valid Voucher No");
                    ReprintTransaction();
                }
            }
            catch (Exception ex)
            {
                msh.MessageBox(MessageType.Error, ex.Message);
            }
            return false;
        }

        /// <summary>
        /// Checks run in this order: the view model save check, user-required header fields, body
        /// validation, user-required body fields, loyalty account, then bill value and negative
        /// stock. Returns true only when every step reached passes. A bill whose CreditBill is
        /// nonzero skips the bill-value and negative-stock checks. Negative stock blocks saving
        /// only when DoNotAllowNegativeStock is on and the negative-balances window returns true;
        /// otherwise the result is true.
        /// </summary>
        private bool ValidTransactionProcess()
        {
            if (_viewModel.TransactionValidForSave())
            {
                bool b = ch.DoUserRequiredHeaderValidation(wpHeader);
                if (b)
                {
                    if (_viewModel.BodyValidation())
                    {
                        bool ubd = ch.DoUserRequiredBodyValidation(dgBody, _viewModel._bodyDataSource, _viewModel._bodyDataSource.Count + 1, userRequiredBodyDict);
                        if (ubd)
                        {
                            if (ValidationForLoyalityAccount())
                            {
                                if (_viewModel._summaryData.CreditBill == 0)
                                {
                                    if (BillValueValidation())
                                    {
                                        List<NegativeBalancesData> negativeBal = _viewModel.DoNotAllowNegativeStockValidation();
                                        if (negativeBal.Count > 0)
                                        {
                                            if (LoginUserOptions.DoNotAllowNegativeStock)
                                            {
                                                if (new ConfigHelperForTrans().NegativeBalancesListWindow(negativeBal, true))
                                                {
                                                    return false;
                                                }
                                            }
                                        }
                                        else
                                        {
                                            return true;
                                        }
                                        return true;
                                    }
                                    return false;
                                }
                                return true;
                            }
                            // Reached only when ValidationForLoyalityAccount returns false,
                            // because that method shows no message of its own.
                            msh.MessageBox(MessageType.Information, "Please select Loyality Account.");
                        }
                        else
                        {
                            msh.MessageBox(MessageType.Information, "Please enter required fields in Body.");
                        }
                    }
                    else
                    {
                        msh.MessageBox(MessageType.Information, "Please enter required fields in Body.");
                    }

                }
                else
                {
                    msh.MessageBox(MessageType.Information, "Please enter the required Fields in Header.");
                }
            }
            else
            {
                msh.MessageBox(MessageType.Information, "Please enter the required Fields in Header.");
            }
            return false;
        }

        /// <summary>
        /// A loyalty account with Id of at least 1 is required only when loyalty points are enabled
        /// and RedimValue is positive; every other case returns true.
        /// </summary>
        private bool ValidationForLoyalityAccount()
        {
            if (LoginUserOptions.EnableLoyalityPoints)
            {
                if (_viewModel._summaryData.RedimValue > 0)
                {
                    if (_viewModel._headerData.LoyalityAccount.Id < 1)
                    {
                        return false;
                    }
                }
            }
            return true;
        }


        /// <summary>
        /// The bill must be positive, the non-cash credits (CV, redeem, exchange) must not exceed
        /// it, and all collections must cover it. Example: BillValue 1000, CV 200, RedimValue 50,
        /// ExchangeAmount 100 gives 350, which passes the first check. Cash 500 plus Card 100 plus
        /// 350 is 950, which is below 1000 and fails with the collection message. Cash 550 brings
        /// the total to 1000, which passes.
        /// </summary>
        private bool BillValueValidation()
        {
            if (_viewModel._summaryData.BillValue > 0)
            {
                if (_viewModel._summaryData.CreditVoucherAmount + _viewModel._summaryData.RedimValue + _viewModel._summaryData.ExchangeAmount <= _viewModel._summaryData.BillValue)
                {
                    if (_viewModel._summaryData.Cash + _viewModel._summaryData.Card + _viewModel._summaryData.CreditVoucherAmount + _viewModel._summaryData.RedimValue + _viewModel._summaryData.ExchangeAmount >= _viewModel._summaryData.BillValue)
                    {
                        return true;
                    }
                    msh.MessageBox(MessageType.Information, "Collection Amount should not be less than bill value.");
                }
                else
                {
                    msh.MessageBox(MessageType.Information, "CV Amount + Exchange Amount + Redim Value should be less than or equal to Bill Value.");
                }
            }
            else
            {
                msh.MessageBox(MessageType.Information, "Bill Value should be greater than zero.");
            }
            return false;
        }

        /// <summary>
        /// Returns true when there is no exchange amount. Otherwise it needs a positive Net, a
        /// non-negative BillValue, and Cash + Card + CV + RedimValue covering BillValue; the
        /// exchange amount itself is left out of that sum. No messages are shown.
        /// </summary>
        private bool BillValueValidationForExchangeAmount()
        {
            if (_viewModel._summaryData.ExchangeAmount > 0)
            {
                if (_viewModel._summaryData.Net > 0 && _viewModel._summaryData.BillValue >= 0)
                {
                    if (_viewModel._summaryData.Cash + _viewModel._summaryData.Card + _viewModel._summaryData.CreditVoucherAmount + _viewModel._summaryData.RedimValue >= _viewModel._summaryData.BillValue)
                    {
                        return true;
                    }
                    return false;
                }
                else
                {
                    return false;
                }
            }
            else
            {
                return true;
            }
        }

        /// <summary>
        /// Passes when there is no credit voucher amount. Otherwise the bill value must be positive
        /// and at least the CV amount; for example, CV 300 against bill 250 fails with the first
        /// message.
        /// </summary>
        public bool BillValueValidationForCreditVoucherAmount()
        {
            if (_viewModel._summaryData.CreditVoucherAmount > 0)
            {
                if (_viewModel._summaryData.BillValue > 0)
                {
                    if (_viewModel._summaryData.CreditVoucherAmount <= _viewModel._summaryData.BillValue)
                    {

                        return true;
                    }
                    msh.MessageBox(MessageType.Information, "Credit Voucher Amount Should be Less than or equals to Bill Value.");
                }
                else
                {
                    msh.MessageBox(MessageType.Information, "Bill Value Should not be Zero.");
                }
            }
            else
            {
                return true;
            }
            return false;
        }

        /// <summary>
        /// Returns the form to new-voucher state: clears editMode, all view model values and both
        /// before-editing lists, recomputes the summary, and shows the last saved voucher with the
        /// NEW action.
        /// </summary>
        private void ClearTransactionProcess()
        {
            editMode = false;
            _viewModel.ClearingTheTransactionValues();
            _viewModel.beforeEditingList = new List<RetailSalesInvoicesBodyData>();
            _viewModel.beforeEditingExchangeList = new List<RetailExchangeData>();
            _viewModel.UpdateSummaryData();
            _viewModel._summaryData.LastVno = vsd.GetVoucherSeriesNoWithCharacter(_fmData.LastVoucherSeries, _fmData.LastVoucherNo);
            vsd.VoucherSeriesDisplay(_viewModel._summaryData.LastVno, (int)VoucherAction.NEW);
        }

        /// <summary>
        /// The prompt receives the header date; only an OK click passes its series and number to
        /// the overload below.
        /// </summary>
        private void DeleteMechanism()
        {
            NewDeleteTransactionWindow deleteWin = new NewDeleteTransactionWindow(_viewModel._headerData.DateAsString, _fmData);

            deleteWin.txtVoucherNo.Focus();
            deleteWin.cwin.ShowDialog();
            if (deleteWin.cwin.OKClicked)
            {
                DeleteMechanism(deleteWin.VoucherSeries, deleteWin.VoucherNo);
            }
        }

        /// <summary>
        /// Pendings are checked through ch rather than this class's CheckPendingsExecuted. The
        /// delete call passes the retail sales return menu item as RMenuItemId and continues only
        /// when SP_DeleteVou returns 0; any other value is reported as returned or exchanged
        /// barcodes. A number of zero or less, or an empty series, reopens the delete prompt.
        /// </summary>
        private void DeleteMechanism(string deleteVoucherSeries, int deleteVoucherNo)
        {
            if (deleteVoucherNo > 0 && !string.IsNullOrEmpty(deleteVoucherSeries))
            {
                int searchResult = ch.CheckPendingsExecuted(deleteVoucherSeries, deleteVoucherNo, _fmData.MenuItemId);
                if (searchResult == 0)
                {
                    XElement filter = new XElement("Voucher",
                        new XElement("VoucherData",
                            new XAttribute("MenuItemId", _fmData.MenuItemId),
                            new XAttribute("RMenuItemId", Convert.ToInt32(MenuItemId.RetailSalesReturn)),   //Retail sales return 
                            new XAttribute("VS", deleteVoucherSeries),
                            new XAttribute("VN", deleteVoucherNo)));
                    string Results = dch.GetResultFromDataBase(SPName.SP_DeleteVou.ToString(), filter, TransType.Delete_RetailSales.ToString());
                    int result = Convert.ToInt32(Results);
                    if (result == 0)
                    {
                        // Barcode data for the deleted voucher is collected before the accounting
                        // deletion runs, and it is used only when that step returns 1.
                        XElement xele = ch.GetDeletedXelementForUpdateBarcodesData(_fmData, deleteVoucherSeries, deleteVoucherNo, SPName.SP_GetBarcodesXML.ToString());
                        int accountingTransactionDeletion = ch.TransactionsDeletionProcessForAccounting(_fmData, deleteVoucherSeries, deleteVoucherNo, SPName.SP_GetBarcodesXML.ToString());

                        // A result of 3 reopens the delete prompt without refreshing. A result of
                        // 1 also updates barcode data, and every value other than 3 ends with
                        // RefreshTransaction.
                        if (accountingTransactionDeletion == 3)
                        {
                            DeleteMechanism();
                        }
                        else
                        {
                            if (accountingTransactionDeletion == 1)
                            {
                                // Lifts the grandchildren of xele under a new Voucher root,
                                // removing one level. For example, <X><A><B/><B/></A></X> becomes
                                // <Voucher><B/><B/></Voucher>. The discount rate is then added
                                // before the barcode update.
                                XElement _Elementss = new XElement("Voucher");
                                _Elementss.Add(xele.Elements().Elements());
                                AddDiscRateToExistingXele(_Elementss);
                                UpdateBarcodesDataForDelete(_Elementss);
                            }
                            RefreshTransaction();
                        }
                    }
                    else
                    {
                        string vsnowc = vsd.GetVoucherSeriesNoWithCharacter(deleteVoucherSeries, deleteVoucherNo);
                        msh.MessageBox(MessageType.Information, "Transaction '" + vsnowc + "' can not be Deleted \n because of Barcodes Returned/Exchanged.");
                    }
                }
                else
                {
                    string vsnowc = vsd.GetVoucherSeriesNoWithCharacter(deleteVoucherSeries, deleteVoucherNo);
                    msh.MessageBox(MessageType.Information, "Transaction '" + vsnowc + "' can not be deleted");
                }
            }
            else
            {
                DeleteMechanism();
            }
        }

    }
}
