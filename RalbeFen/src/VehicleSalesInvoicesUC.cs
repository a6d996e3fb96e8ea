/*
 * Drives the vehicle sales invoice screen through the ITransaction entry points: it loads pending
 * sales orders or delivery notes into the body grid, checks the header, body, finance and
 * vehicle-master rules, and posts the voucher as one XML document through named stored procedures.
 * The main flow is SaveTransaction or PrintTransaction, then SaveMechanism or UpdateMechanism.
 * SaveMechanism runs ValidTransaction and ProductsTabValidation, takes a new trans id, builds the
 * XML in GetXElementForSave and parses the returned voucher number into the voucherNo field.
 * Several fields tie the methods together: editMode, ordersDataFilled, deliveriesDataFilled,
 * isReposting, voucherNo and _voucherSeries, plus the view model's _transId, _pendingId and
 * _editedMstId. After a successful save these are reset so the next voucher starts clean. Edit and
 * reprint reopen their voucher dialogs until a valid series and number are entered or the dialog
 * is cancelled.
 */
#region 

using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Xml.Linq;
using PrivoLia;
using PrivoLia.TransactionsModel;
using GarlaRex;
using GarlaRex.ControlFactory;
using GarlaRex.Helpers;
using TalleTor;
using TalleTor.Constants;
using TalleTor.DataModel;
using TalleTor.FusilEnums;
using TalleTor.Helpers;
using TalleTor.Rules;
using ValdaVio;
using RalbeFen.Helpers;
using RalbeFen.Transactions;
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Media;
using LoginUserOptions = TalleTor.Constants.LoginUserOptions;
using MessageType = TalleTor.LandevelEnums.MessageType;

#endregion

namespace RalbeFen
{
    /// <summary>
    /// Interaction logic for VehicleSalesInvoicesUC.xaml
    /// </summary>
    public partial class VehicleSalesInvoicesUC : ITransaction
    {
        /// <summary>
        /// Checks Branch, Location, StorageBin and Party in that order, and the first one with an
        /// id of 0 or less gets a message and input focus. Only when all four are set does it query
        /// pendings for that party, branch, menu item, currency and yyyyMMdd date, show the picker,
        /// and merge the chosen vouchers into the body.
        /// </summary>
        private void DoPendingsProcess(PendingType pendingType, int menuItemId)
        {
            if (_viewModel._headerData.Branch.BaseData.Id > 0)
            {
                if (_viewModel._headerData.Location.Id > 0)
                {
                    if (_viewModel._headerData.StorageBin.Id > 0)
                    {
                        if (_viewModel._headerData.Party.BaseData.Id > 0)
                        {
                            var pendingsHelper = new PendingsHelper();
                            var pendingsData =
                                pendingsHelper.GetPendingsDataCollection(_viewModel._headerData.Party.BaseData.Id,
                                    _viewModel._headerData.Branch.BaseData.Id, menuItemId, _viewModel._headerData.Currency.Id, _viewModel._headerData.DateAsyyyyMMdd);
                            // An empty result shows a message naming the pending type and the
                            // party's name, and the body is not touched.
                            if (pendingsData.Count > 0)
                            {
                                var pendingsWindow = new PendingsWindow(pendingsData, pendingType.ToString());
                                // The picker is modal, so SelectedVouchersList is read only after
                                // it closes. If nothing was chosen, the body and the combos stay
                                // as they were.
                                pendingsWindow.cwin.ShowDialog();
                                if (pendingsWindow.SelectedVouchersList.Count > 0)
                                {
                                    // The detail rows come from AutoServiceHelper's lookup of the
                                    // chosen voucher numbers, not from the method of the same name
                                    // in this class.
                                    var selectedPendsvaouchers =
                                        new AutoServiceHelper().GetInventoryPendingDataBySelectedVoucherNos(
                                            pendingsWindow.SelectedVouchersList);
                                    // fillMask stays true unless the clear-data prompt below
                                    // returns false. In that case it is turned off and is passed
                                    // on to BodyFillingValues.
                                    bool fillMask = true;
                                    // Elsewhere in this class the last body item is treated as the
                                    // entry row and skipped, so Count > 1 means at least one
                                    // filled row already exists.
                                    if (_viewModel._bodyDataSource.Count > 1)
                                    {
                                        if (!editMode)
                                        {
                                            // The prompt appears only when the two pending kinds
                                            // are mixed: loading orders after deliveries were
                                            // loaded, or deliveries after orders.
                                            if ((pendingType == PendingType.SalesOrderToInvoice && deliveriesDataFilled) || (pendingType == PendingType.DeliveryNoteToInvoice && ordersDataFilled))

                                            {
                                                if (!msh.MessageBox(
                                             MessageType.Critical, "Do you want to clear the data?", "Yes", "No"))
                                                {
                                                    fillMask = false;
                                                    // This removes the rows whose PendingTypeId equals
                                                    // the type now being loaded and replaces the
                                                    // collection instance. That is why ItemsSource is
                                                    // reassigned after filling.
                                                    ClearTheFilledPendingData(Convert.ToInt32(pendingType));
                                                }
                                            }
                                        }
                                        else
                                        {
                                            // In edit mode, the first pending load just leaves
                                            // edit mode and skips the prompt, so a later load in
                                            // the same session can prompt.
                                            editMode = false;                                            
                                        }
                                    }
                                    _viewModel.BodyFillingValues(selectedPendsvaouchers, fillMask, pendingType);
                                    // The grid has to be pointed at the current collection again,
                                    // because ClearTheFilledPendingData may have swapped the
                                    // instance the grid was bound to.
                                    dgBody.ItemsSource = _viewModel._bodyDataSource;
                                    _viewModel.UpdateFooterData();
                                    // Loaded orders lock party and branch. Loaded delivery notes
                                    // also lock storage bin and location. Both kinds disable the
                                    // model and colour cells of the filled rows, so the pulled
                                    // rows cannot be re-keyed.
                                    if(pendingType==PendingType.SalesOrderToInvoice)
                                    {
                                        ordersDataFilled = true;
                                        DisableVehicleModelAndColorComboColumns();
                                        comboParty.IsEnabled = false;
                                        comboBranch.IsEnabled = false;
                                    }
                                    else if(pendingType==PendingType.DeliveryNoteToInvoice)
                                    {
                                        deliveriesDataFilled = true;
                                        DisableVehicleModelAndColorComboColumns();
                                        comboStorageBin.IsEnabled = false;
                                        comboParty.IsEnabled = false;
                                        comboLocation.IsEnabled = false;
                                        comboBranch.IsEnabled = false;
                                    }
                                }
                            }
                            else
                            {
                                msh.MessageBox(MessageType.Critical,
                                    "There are no Pending " + pendingType + " for the Selected Party '" +
                                    _viewModel._headerData.Party.BaseData.Name + "'");
                            }
                        }
                        else
                        {
                            msh.MessageBox(MessageType.Critical, "Please select the Party.");
                            comboParty.Focus();
                        }
                    }
                    else
                    {
                        msh.MessageBox(MessageType.Critical, "Please select the StorageBin.");
                        comboStorageBin.Focus();
                    }
                }
                else
                {
                    msh.MessageBox(MessageType.Critical, "Please select the Location.");
                    comboLocation.Focus();
                }
            }
            else
            {
                msh.MessageBox(MessageType.Critical, "Please select the Branch.");
                comboBranch.Focus();
            }
        }

        /// <summary>
        /// Disables the vehicle model and colour cells of every body row except the last. Each
        /// row's container is realised first, because under row virtualisation ContainerFromIndex
        /// returns null for rows that have not been generated. A row or cell that still cannot be
        /// found after the retry is skipped without any message.
        /// </summary>
        void DisableVehicleModelAndColorComboColumns()
        {
            int rowIndex = 0;
            foreach (var rowValues in _viewModel._bodyDataSource)
            {
                // Excluding the final index leaves the trailing entry row editable. With Count of
                // 1, no row is touched.
                if (rowIndex < _viewModel._bodyDataSource.Count() - 1)
                {
                    var row = (DataGridRow)dgBody.ItemContainerGenerator.ContainerFromIndex(rowIndex);

                    if (row == null)
                    {
                        // Forcing a layout pass and scrolling the item into view makes the
                        // DataGrid generate the row container, so the second lookup can succeed.
                        dgBody.UpdateLayout();
                        dgBody.ScrollIntoView(dgBody.Items[rowIndex]);
                        row = (DataGridRow)dgBody.ItemContainerGenerator.ContainerFromIndex(rowIndex);
                    }

                    if (row != null)
                    {
                        var presenter = GetVisualChild<DataGridCellsPresenter>(row);
                        if (presenter == null)
                        {
                            // The cells presenter is part of the row template and may not exist
                            // yet. Scrolling to column 0 of that row gives the template a chance
                            // to be applied before the second search.
                            dgBody.ScrollIntoView(rowIndex, dgBody.Columns[0]);
                            presenter = GetVisualChild<DataGridCellsPresenter>(row);
                        }

                        if (presenter != null)
                        {
                            if (presenter.Items != null)
                            {
                                // IndexOf returns -1 when the column is not in dgBody.Columns, and
                                // each cell is then skipped by the >= 0 checks below.
                                int vehModelIndex = dgBody.Columns.IndexOf(dgComboVehicleModel);
                                int colorIndex = dgBody.Columns.IndexOf(dgtmpColor);
                                if (vehModelIndex >= 0)
                                {
                                    DataGridCell vehModelCell =
                                        (DataGridCell)
                                            presenter.ItemContainerGenerator.ContainerFromIndex(vehModelIndex);
                                    if (vehModelCell != null)
                                    {
                                        // IsEnabled is set on the generated cell container, not on
                                        // the bound data, so the lock holds only while that
                                        // container exists.
                                        vehModelCell.IsEnabled = false;
                                    }
                                }

                                if (colorIndex >= 0)
                                {
                                    DataGridCell colorCell =
                                        (DataGridCell)presenter.ItemContainerGenerator.ContainerFromIndex(colorIndex);
                                    if (colorCell != null)
                                    {
                                        colorCell.IsEnabled = false;
                                    }
                                }
                            }
                        }
                    }
                }
                rowIndex += 1;
            }
        }

        /// <summary>
        /// Searches depth-first and returns the first descendant of type T. Each child is tested,
        /// then its whole subtree is searched before the next sibling is tried. The parent itself
        /// is never tested. The result is null when no match exists or the parent has no visual
        /// children.
        /// </summary>
        public static T GetVisualChild<T>(Visual parent) where T : Visual
        {
            T child = default(T);

            int numVisuals = VisualTreeHelper.GetChildrenCount(parent);
            for (int i = 0; i < numVisuals; i++)
            {
                Visual v = (Visual)VisualTreeHelper.GetChild(parent, i);
                child = v as T;
                if (child == null)
                {
                    child = GetVisualChild<T>(v);
                }
                // A match from either the direct test or the recursive call stops the loop.
                // Otherwise child is null again and the next sibling is searched.
                if (child != null)
                {
                    break;
                }
            }
            return child;
        }

        /// <summary>
        /// Builds a PendingVouchersData root with one VoucherData element per voucher number,
        /// carried in a VoucherNo attribute, and sends it with the Select transaction type. An
        /// empty list still sends the bare root. A null or empty reply returns null, and any other
        /// reply is parsed, so a non-XML reply makes XElement.Parse throw.
        /// </summary>
        public XElement GetInventoryPendingDataBySelectedVoucherNos(List<string> selectedPendingVouchers)
        {
            var xmlElem = new XElement("PendingVouchersData");
            foreach (var pendVoucher in selectedPendingVouchers)
            {

                XElement xmlRow = new XElement("VoucherData", new XAttribute("VoucherNo", pendVoucher));
                xmlElem.Add(xmlRow);
            }
            var resultXml =
                dch.GetResultFromDataBase(SPName.FillInventoryPendingDataBySelectedVoucherNos.ToString(), xmlElem,
                    TransType.Select.ToString());
            if (!string.IsNullOrEmpty(resultXml))
            {
                xmlElem = XElement.Parse(resultXml);
            }
            else
            {
                xmlElem = null;
            }
            return xmlElem;
        }

        /// <summary>
        /// Keeps only the rows whose PendingTypeId differs from the given id, inside a new
        /// ObservableCollection. For example, ids [1, 2, 2] with pendingTypeId 2 leave [1]. Because
        /// the instance changes, any control still bound to the old collection must be rebound by
        /// the caller.
        /// </summary>
        void ClearTheFilledPendingData(int pendingTypeId)
        {
            _viewModel._bodyDataSource =
                new ObservableCollection<AutoSalesBodyData>(
                    _viewModel._bodyDataSource.Where(x => !x.PendingTypeId.Equals(pendingTypeId)).ToList());
        }
        #region ITransaction Members

        public int TransID { get; set; }

        public string TransName { get; set; }

        /// <summary>
        /// Refreshes _pendingId first, then chooses a save path. A new voucher with Import and INT
        /// both 0 goes through SaveMechanism. Import == 1 is tested before INT == 1, so a voucher
        /// with both set takes the import path. Any other combination leaves the result at 0. Edit
        /// mode goes through UpdateMechanism. A positive result resets the screen for the next
        /// voucher.
        /// </summary>
        public int SaveTransaction()
        {
            _viewModel._pendingId = ch.GetPendingIdForARequiredBranchAndUserId(_viewModel._headerData.Branch.BaseData.Id);
            var resultVal = 0;
           
            if(!editMode)
            {
                if(_viewModel._headerData.Import==0 && _viewModel._headerData.INT == 0)
                {
                    // Convert.ToInt32 turns the bool from SaveMechanism into 1 or 0, which matches
                    // the int contract of this method.
                    resultVal = Convert.ToInt32(SaveMechanism());
                }
                else if (_viewModel._headerData.Import == 1)
                {
                    if (ImportValidation())
                    {
                        resultVal = Convert.ToInt32(ImportSaveProcess(false));
                        if (resultVal>0)
                        {
                            // Only the Import path refreshes the voucher series display. The INT
                            // path below shows the same message without it.
                            vsnd.VoucherSeriesDisplay(_viewModel._headerData.LastVNo, 0);
                            msh.MessageBox(MessageType.Critical, "Transactions saved successfully.");                            
                        }
                    }                        
                }
                else if (_viewModel._headerData.INT == 1)
                {
                    if (ImportValidation())
                    {
                        resultVal = Convert.ToInt32(ImportSaveProcess(false));
                        if (resultVal > 0)
                        {                            
                            msh.MessageBox(MessageType.Critical, "Transactions saved successfully.");
                        }
                    }
                }
            }
            else
            {
                resultVal =Convert.ToInt32(UpdateMechanism(false));
                if (resultVal > 0)
                {
                    SetColorToTheLastVoucherNo();
                    // RefreshTransaction is skipped once when a repost is in progress. The flag is
                    // cleared right after, so the next update refreshes normally.
                    if(!isReposting)
                    RefreshTransaction();
                    isReposting = false;
                }
            }
            if (resultVal > 0)
            {
                // A voucher filled from orders or deliveries also gets a refresh, which is how the
                // combos locked by DoPendingsProcess get reset.
                if (ordersDataFilled || deliveriesDataFilled)
                {
                    RefreshTransaction();
                }
                ClearingTheTransactionValues();
                _viewModel.UpdateFooterData();
                // These ids and editMode are zeroed here rather than in the save methods, so a
                // failed save keeps them for a retry.
                _viewModel._transId = 0;
                _viewModel._pendingId = 0;
                _viewModel._editedMstId = 0;
                editMode = false;
                // The chassis column and, with integration on, the vehicle group panel are made
                // visible again as part of the reset.
                dgtmpChassisNo.Visibility = Visibility.Visible;
                if (LoginUserOptions.EnableShowroomToServiceIntegration)
                {
                    spVehicleGroup.Visibility = Visibility.Visible;
                }
            }
            return resultVal;
        }

        /// <summary>
        /// Opens the voucher picker and passes the chosen series and number to EditMechanism only
        /// when the dialog is confirmed with OK.
        /// </summary>
        public void EditTransaction()
        {
            var enwin = new NewEditTransactionWindow(_fmData);
            enwin.txtVoucherNo.Focus();
            enwin.cwin.ShowDialog();
            if (enwin.cwin.OKClicked)
            {
                EditMechanism(enwin.VoucherSeries, enwin.VoucherNo);
            }
        }

        /// <summary>
        /// The checks run in order: a usable series and number, then the chassis rule, then the
        /// voucher's validity for this menu item, then no executed pendings, then the OTP step. A
        /// missing series or number, or an invalid voucher, reopens the picker. This repeats until
        /// valid input is given or the dialog is cancelled.
        /// </summary>
        private void EditMechanism(string editVoucherSeries, int editVoucherNo)
        {
            if (editVoucherNo > 0 && !string.IsNullOrEmpty(editVoucherSeries))
            {
                if(ChassisUpdationOrDeletionValid(editVoucherSeries,editVoucherNo))
                {
                    var voucherSeries = editVoucherSeries;
                    var voucherNo = editVoucherNo;
                    if (ch.GivenIdIsValid(voucherSeries, voucherNo, _fmData.MenuItemId))
                    {
                        var pendId = ch.CheckPendingsExecuted(voucherSeries, voucherNo, _fmData.MenuItemId);
                        // Any id other than 0 from CheckPendingsExecuted means the voucher is
                        // blocked from editing, and the body is cleared after the message.
                        if (pendId == 0)
                        {
                            // DoEditMechanism runs only when the OTP step returns true. When it
                            // fails, nothing further happens here.
                            if (ch.GenerateOTPForDeletionOrEditionProcess(voucherSeries, voucherNo, _fmData, false, _viewModel._headerData, _viewModel._footerData))
                            {
                                DoEditMechanism(voucherSeries, voucherNo);
                            }
                        }
                        else
                        {
                            var vouNoWithchar = vsnd.GetVoucherSeriesNoWithCharacter(voucherSeries, voucherNo);
                            msh.MessageBox(MessageType.Critical,
                                "Transaction '" + vouNoWithchar + "' can not be edited \n because of pendings executed.");
                            _viewModel.ClearBody();
                        }
                    }
                    else
                    {
                        msh.MessageBox(MessageType.Critical, "Please Enter Valid VoucherSeries & VoucherNo");
                        EditTransaction();
                    }
                }
                else
                {
                    msh.MessageBox(MessageType.Critical, "You cant edit this transaction because some of the Chassis Nos in this transaction are returned");
                }                
            }
            else
            {
                EditTransaction();
            }
        }

        /// <summary>
        /// Points the branch, party and contra account combos at the lists the view model holds
        /// now. An assigned ItemsSource keeps its old reference, so replaced lists would otherwise
        /// not show.
        /// </summary>
        private void ReassigningPartyMstDataItemsSources()
        {
            comboBranch.ItemsSource = _viewModel.BranchList;
            comboParty.ItemsSource = _viewModel.PartyList;
            comboContraAccount.ItemsSource = _viewModel.ContraAccountList;
        }

        /// <summary>
        /// Hands the print designer the header, the summary and five named section objects, in the
        /// order Body1, Body2, Charges Deductions, Payments, Bills Adjustments, with
        /// PrintMode.First.
        /// </summary>
        public void PrintDesignTransaction()
        {
            var pdh = new NewPrintDesignHelper(_menuItemId);
            var dataObjList = new List<PrintingDataObjects>();


            dataObjList.Add(new PrintingDataObjects()
            {
                Name = "Body1",
                Obj = new AutoSalesBodyData(_viewModel)
            });

            dataObjList.Add(new PrintingDataObjects()
            {
                Name = "Body2",
                Obj = new AutoProductsBodyData(_viewModel   )
            });
            // The charges section is built from the header date, the literal 1, the header tax
            // class and the string "2". Those arguments pass through unchanged.
            dataObjList.Add(new PrintingDataObjects()
            {
                Name = "Charges Deductions",
                Obj =
                    new ChargesDeductionData(_viewModel._headerData.Date, 1,
                        _viewModel._headerData.TaxClass, "2")
            });

            dataObjList.Add(new PrintingDataObjects()
            {
                Name = "Payments",
                Obj = new PaymentsData()
            });

            dataObjList.Add(new PrintingDataObjects()
            {
                Name = "Bills Adjustments",
                Obj = new BillsAdjustmentsData(new BillsAdjustmentsViewModel())
            });

            pdh.PrintDesignProcess(new AutoSalesHeaderData(_viewModel), dataObjList,
                new AutoSalesSummaryData(_viewModel),
                PrintMode.First.ToString());
        }

        /// <summary>
        /// Printing happens only after a successful save (new voucher) or update (edit mode).
        /// Unlike SaveTransaction, this path does not use the Import or INT branches and does not
        /// run the post-save reset.
        /// </summary>
        public bool PrintTransaction()
        {
            _viewModel._pendingId = ch.GetPendingIdForARequiredBranchAndUserId(_viewModel._headerData.Branch.BaseData.Id);
            bool result = false;
            if(!editMode)
            {
                if (SaveMechanism())
                {
                    result = PrintMechanism((int)PrintMode.First);
                }
            }
            else
            {
                if (UpdateMechanism(true))
                {
                    SetColorToTheLastVoucherNo();
                    // editMode is dropped before printing, so the next save treats the screen as a
                    // new voucher.
                    editMode = false;
                    result = PrintMechanism((int)PrintMode.First);
                }                
            }
            return result;
        }

        /// <summary>
        /// Returns true whether or not the dialog was confirmed or the reprint ran.
        /// </summary>
        public bool ReprintTransaction()
        {
            var enwin = new ReprintWindow(_menuItemId);
            enwin.txtVoucherSeries.Focus();
            enwin.cwin.ShowDialog();

            if (enwin.cwin.OKClicked)
            {
                ReprintMechanism(enwin.VoucherSeries, enwin.VoucherNo);
            }
            return true;
        }
 #endregion
        /// <summary>
        /// The chosen number is stored in the voucherNo field before reprinting, and the screen is
        /// refreshed afterwards. A zero number or a missing series reopens the dialog.
        /// </summary>
        private void ReprintMechanism(string reprintVoucherSeries, int reprintVoucherNo)
        {
            if (reprintVoucherNo > 0 && !string.IsNullOrEmpty(reprintVoucherSeries))
            {
                var voucherSeries = reprintVoucherSeries;
                var voucherNo = reprintVoucherNo;
                this.voucherNo = voucherNo;
                
                DoReprintMechanism(voucherSeries, voucherNo);
                RefreshTransaction();
            }
            else
            {
                ReprintTransaction();
            }
        }

        /// <summary>
        /// A BaseMenuItemId above 0 configures the grids with the combo-box control type, otherwise
        /// with the text-box type. Either way it returns true.
        /// </summary>
        public bool ConfigureTransaction()
        {
            if (_fmData.BaseMenuItemId > 0)
            {
                TransCofigForMultiDataGrid(_fmData, this, (int)ControlType.ComboBox);
            }
            else
                TransCofigForMultiDataGrid(_fmData, this, (int)ControlType.TextBox);

            return true;
        }

        public void RefreshTransaction()
        {
            ch.NewMenuCallingWhenRefreshTransaction(_fmData);
        }

        public void ClearTransaction()
        {
            ch.NewMenuCallingWhenClearTransaction(_fmData);
        }

        /// <summary>
        /// Returns 1 whatever DeleteMechanism did.
        /// </summary>
        public int DeleteTransaction()
        {
            DeleteMechanism();
            return 1;
        }

        #region Transaction Processing Methods
        /// <summary>
        /// Works out the voucher series from the menu item, date, manual flag, the current series
        /// and the branch, party and executive series texts, and stores it in _voucherSeries. That
        /// field is read by SaveMechanism for the voucher display. All section elements are built
        /// in both modes.
        /// </summary>
        private XElement GetXElementForSave()
        {
            var voucherTrans = new XElement("Trans");
            _voucherSeries = new VoucherHelper().GetAdvancedVoucherSeries(_fmData.MenuItemId, _viewModel._headerData.Date, _viewModel._headerData.Branch.VoucherSeriesText,
                 _viewModel._headerData.Party.VoucherSeriesText, _viewModel._headerData.Executive.VoucherSeriesText, "", "", "", _viewModel._headerData.ManualVoucher, _voucherSeries);
            // The voucher data element is built from the current voucherNo, editedVoucherNo,
            // editMode and _transId. It is added to the document only for a new voucher.
            XElement voucherData = ch.GetAdvancedVoucherDataXElement(_fmData.MenuItemId, _voucherSeries, voucherNo, editedVoucherNo, editMode,
                _viewModel._transId, _viewModel._headerData.ManualVoucher);

            var headerDataXml = _viewModel.GetHeaderDataXElement();
            var bodyDataXml = _viewModel.GetBodyDataXElement();
            var pendingBalanceDataXml = _viewModel.GetPendingBalanceDataXElement();
            var pendingSetoffDataXml = _viewModel.GetPendingSetoffDataXElement();
            var ledgerDataXml = _viewModel.GetLedgerDataXElementRowWise();
            var stockLedgerDataXml = _viewModel.GetStockLedgerDataXElementRowWiseForOutput();
            var chargesDedDataXml = new VoucherDataHelper().GetChargesDeductionXElement(_fmData.MenuItemId, _viewModel._transId,
                _viewModel._chargesDeductionDataSource.ToList());
            var summaryDataXml = _viewModel.GetSummaryDataXElement();
            var autoChassisNoInfoXcDataXml = _viewModel.GetAutoChassisNoInfoDataXElement();
            var paymentsDataXml = _viewModel.GetPaymentsDataXElement();
            var billsAdjustmentsDataXml = _viewModel.GetBillsAdjustmentDataXElement();

            var productsDataXml = _viewModel.GetAutoProductsDataXElement();
            var bodyTaxAccountsDataXml = _viewModel.GetBodyTaxAccountsDataXElement();
            // In edit mode the voucher element is left out, and the header comes before the bills
            // adjustments. A new voucher starts with the voucher element, then bills adjustments,
            // then the header. The remaining sections follow in the same order in both modes.
            if (editMode)
            {
                voucherTrans.Add(headerDataXml, billsAdjustmentsDataXml, bodyDataXml, pendingBalanceDataXml,
                    pendingSetoffDataXml, ledgerDataXml, stockLedgerDataXml, summaryDataXml,
                    autoChassisNoInfoXcDataXml, paymentsDataXml, chargesDedDataXml, productsDataXml, 
                    bodyTaxAccountsDataXml);
            }
            else
            {
                voucherTrans.Add(voucherData, billsAdjustmentsDataXml, headerDataXml, bodyDataXml,
                    pendingBalanceDataXml, pendingSetoffDataXml, ledgerDataXml, stockLedgerDataXml,
                    summaryDataXml, autoChassisNoInfoXcDataXml, paymentsDataXml, chargesDedDataXml, productsDataXml, 
                    bodyTaxAccountsDataXml);
            }
            return voucherTrans;
        }

        #endregion

        public bool ValidTransaction()
        {
            if(DoTransactionValidation())
            {
                return true;
            }
            return false;
        }

        /// <summary>
        /// Runs the checks in order and stops at the first failure with a single message: header
        /// fields, hypothecation, vehicle master, required header controls, vehicle body rows,
        /// required body cells, then amounts. VehicleCreationValid has no else branch here because
        /// it shows its own messages.
        /// </summary>
        private bool DoTransactionValidation()
        {
            var headerTransValid = _viewModel.DoHeaderTransactionValidation(); 
            if(headerTransValid)
            {
                if(HypothecationValid())
                {
                    if (VehicleCreationValid())
                    {
                        var headerReqValid = ch.DoUserRequiredHeaderValidation(wpHeader);
                        if (headerReqValid)
                        {
                            var bodyTransValid = DoBodyTransactionValidationForVehicleSalesInvoice();
                            if (bodyTransValid)
                            {
                                var bodyReqValid = ch.DoUserRequiredBodyValidation(dgBody, _viewModel._bodyDataSource,
                                    _viewModel._bodyDataSource.Count, userRequiredBodyDict);
                                if (bodyReqValid)
                                {
                                    if (_viewModel.AmountValidation())
                                    {
                                        return true;
                                    }
                                    // Reached only when every earlier check passed and
                                    // AmountValidation returned false.
                                    msh.MessageBox(MessageType.Critical, "Bill value should be greater than or equal to adjustments amount.");
                                }
                                else
                                {
                                    msh.MessageBox(MessageType.Critical, "Please enter the required fields in Body.");
                                }
                            }
                            else
                            {
                                msh.MessageBox(MessageType.Critical, "Please enter the required fields in Body.");
                            }
                        }
                        else
                        {
                            msh.MessageBox(MessageType.Critical, "Please enter the required fields in Header.");
                        }
                    }
                }
                else
                {
                    msh.MessageBox(MessageType.Critical, "Financer and Party should not be equal or empty.");
                }        
            }
            else
            {
                msh.MessageBox(MessageType.Critical, "Please enter the required fields in Header.");
            }
            return false;
        }


        /// <summary>
        /// Applies only when Hypothecation is 1. Payments plus adjusted must equal the customer
        /// amount after each side is rounded with Math.Round, which rounds halves to even. For
        /// example, 10.5 + 0 gives 10 against an amount of 10.4, which also gives 10, so the check
        /// passes.
        /// </summary>
        private bool FinancialValidation()
        {
            if (_viewModel._headerData.Hypothecation == 1)
            {
                if (Math.Round(_viewModel._footerData.Payments + _viewModel._footerData.Adjusted) != Math.Round(_viewModel._headerData.CustomerAmount))
                {
                    return false;
                }
            }
            return true;
        }

        /// <summary>
        /// Applies only when showroom-to-service integration is on. A vehicle group with id 1 or
        /// more is required. The body must hold exactly two items, one vehicle row plus the
        /// trailing entry row, and the first row must carry exactly one chassis. Every chassis on
        /// every row is then checked against the vehicle master.
        /// </summary>
        private bool VehicleCreationValid()
        {
            if (LoginUserOptions.EnableShowroomToServiceIntegration)
            {
                if (_viewModel._headerData.VehicleGroup == null || _viewModel._headerData.VehicleGroup.Id < 1)
                {
                    msh.MessageBox(MessageType.Critical, "Vehicle Group should not be empty");
                    return false;
                }
                else if (_viewModel._bodyDataSource.Count==2)
                {
                    if(_viewModel._bodyDataSource[0].ChassisDataSource.Count != 1)
                    {
                        msh.MessageBox(MessageType.Critical,"Only one chassis no can be sold at a time while chassisNo to vehicle master integration enabled");
                        return false;
                    }
                }
                else
                {
                    msh.MessageBox(MessageType.Critical, "Only one chassis no can be sold at a time while chassisNo to vehicle master integration enabled");
                    return false;
                }
                // VehicleValidation returns true when it finds a conflict, so a true result here
                // fails the whole check.
                foreach (var rowvalues in _viewModel._bodyDataSource)
                {
                    foreach (var row in rowvalues.ChassisDataSource)
                    {
                        // The temporary registration number is used as the vehicle name when
                        // present. Otherwise the chassis number is used in both positions.
                        if (!string.IsNullOrEmpty(row.TemporaryRegNo))
                        {
                            if(VehicleValidation(row.TemporaryRegNo,row.ChassisNo))
                            {
                                return false;
                            }
                        }
                        else
                        {
                            if (VehicleValidation(row.ChassisNo, row.ChassisNo))
                            {
                                return false;
                            }
                        }
                    }
                }
            }
            return true;
        }

        /// <summary>
        /// Sends the chassis number, _editedMstId, the vehicle type id and the name to the validate
        /// procedure. Returns true, after showing a message, for a reply of "0" (chassis already on
        /// another vehicle) or "2" (name already used). A reply of "3", an empty reply or any other
        /// reply returns false, meaning no conflict.
        /// </summary>
        private bool VehicleValidation(string tempRegNo,string chassisNo)
        {
            XElement mstData = new XElement("MstData", new XAttribute("ChassisNo", chassisNo),
                new XAttribute("MstId", _viewModel._editedMstId),
                new XAttribute("TypeId", Convert.ToInt32(MstTypeId.Vehicle)),
                new XAttribute("TempRegNo", tempRegNo));
            var resultVal = dch.GetResultFromDataBase(SPName.GetVehicleMstDetailsByRegNoAndChassisNo.ToString(), mstData, TransType.Validate.ToString());
            if (!string.IsNullOrEmpty(resultVal))
            {
                if (resultVal == "0")
                {
                    msh.MessageBox(MessageType.Critical, "Already ChassisNo :" + chassisNo + " is assigned another Vehicle in Vehicle Masters");
                    return true;
                }
                else if (resultVal == "2")
                {
                    msh.MessageBox(MessageType.Critical, "Already Vehicle Master Exists With Name :" + tempRegNo);
                    return true;
                }
                else if (resultVal == "3")
                {
                    return false;
                }
            }
            return false;
        }
        /// <summary>
        /// Applies only when Hypothecation is 1. In that case a financer account with id above 0 is
        /// required, and it must differ from the party. For example, a party id of 15 with a
        /// financer id of 15 fails. Any other Hypothecation value passes.
        /// </summary>
        private bool HypothecationValid()
        {
            if(_viewModel._headerData.Hypothecation==1)
            {
                if(_viewModel._headerData.FinancerAccount != null && _viewModel._headerData.FinancerAccount.BaseData.Id > 0)
                {
                    if(_viewModel._headerData.Party.BaseData.Id==_viewModel._headerData.FinancerAccount.BaseData.Id)
                    {
                        return false;
                    }
                }
                else
                {
                    return false;
                }
            }
            return true;
        }

        #region Validation Methods


        public bool ProductsTabValidation()
        {
            if (DoTransactionValidationForProductsTab())
            {
                return true;
            }
            return false;
        }

        /// <summary>
        /// Checks the product rows in _autoBodyDataSource, but runs the required-field check on the
        /// vehicle grid and _bodyDataSource. Either failure shows the same body message.
        /// </summary>
        private bool DoTransactionValidationForProductsTab()
        {
            var bodyTransValid = DoBodyTransactionValidationForProductSalesInvoice();
            if (bodyTransValid)
            {
                var bodyReqValid = ch.DoUserRequiredBodyValidation(dgBody, _viewModel._bodyDataSource,
                    _viewModel._bodyDataSource.Count, userRequiredBodyDict);
                if (bodyReqValid)
                {
                    return true;
                }
                msh.MessageBox(MessageType.Critical, "Please enter the required fields in Body.");
            }
            else
            {
                msh.MessageBox(MessageType.Critical, "Please enter the required fields in Body.");
            }
            return false;
        }

        /// <summary>
        /// Returns false when the body holds no more than the entry row. Every other row needs a
        /// model id above 0, a nonzero Qty and a non-empty chassis list, and Qty must equal the
        /// chassis count. For example, Qty 2 with one chassis fails.
        /// </summary>
        public bool DoBodyTransactionValidationForVehicleSalesInvoice()
        {
            bool result = false;
            int rowIndex = 0;
            if(_viewModel._bodyDataSource.Count>1)
            {
                foreach (var rowValues in _viewModel._bodyDataSource)
                {
                    // rowIndex is incremented before the comparison, so the check rowIndex < Count
                    // excludes only the final item.
                    rowIndex += 1;
                    if (rowIndex < _viewModel._bodyDataSource.Count)
                    {                       
                        if (rowValues.VehicleModel.Id > 0 && rowValues.Qty != 0 && rowValues.ChassisDataSource.Count > 0)
                        {
                            if (rowValues.Qty == rowValues.ChassisDataSource.Count)
                            {
                                result = true;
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
            return result;
        }
        /// <summary>
        /// Unlike the vehicle check, an empty products list (Count &lt;= 1) passes, so the products
        /// tab is optional. Filled rows need a product id above 0 and a nonzero Qty, with no
        /// chassis matching.
        /// </summary>
        public bool DoBodyTransactionValidationForProductSalesInvoice()
        {
            bool result = false;
            int rowIndex = 0;
            if(_viewModel._autoBodyDataSource.Count>1)
            {
                foreach (var rowValues in _viewModel._autoBodyDataSource)
                {
                    rowIndex += 1;
                    if (rowIndex < _viewModel._autoBodyDataSource.Count)
                    {
                        if (rowValues.Product.Id > 0 && rowValues.Qty != 0)
                        {
                            result = true;
                        }
                        else
                        {
                            return false;
                        }
                    }
                }
            }
            else
            {
                return true;
            }
            return result;
        }
#endregion

        #region Old uses

        public bool ValidTransactionForProductsTab()
        {
            if (DoTransactionValidation1())
            {
                return true;
            }
            return false;
        }

        /// <summary>
        /// This chain checks header fields, required header controls, product rows and required
        /// body cells only. It skips the hypothecation, vehicle master and amount checks used by
        /// DoTransactionValidation.
        /// </summary>
        private bool DoTransactionValidation1()
        {
            var headerTransValid = _viewModel.DoHeaderTransactionValidation();
            if (headerTransValid)
            {
                var headerReqValid = ch.DoUserRequiredHeaderValidation(wpHeader);
                if (headerReqValid)
                {
                        var bodyTransValid = DoBodyTransactionValidationForProductSalesInvoice();
                        if (bodyTransValid)
                        {
                            var bodyReqValid = ch.DoUserRequiredBodyValidation(dgBody, _viewModel._bodyDataSource,
                                _viewModel._bodyDataSource.Count, userRequiredBodyDict);
                            if (bodyReqValid)
                            {
                                return true;
                            }
                            msh.MessageBox(MessageType.Critical, "Please enter the required fields in Body.");
                        }
                        else
                        {
                            msh.MessageBox(MessageType.Critical, "Please enter the required fields in Body.");
                        }
                }
                else
                {
                    msh.MessageBox(MessageType.Critical, "Please enter the required fields in Header.");
                }
            }
            else
            {
                msh.MessageBox(MessageType.Critical, "Please enter the required fields in Header.");
            }
            return false;
        }
#endregion

        /// <summary>
        /// Runs both validations, takes the branch's current trans id plus 1, posts the XML with
        /// Insert, and parses the reply into the voucherNo field. TryParse sets voucherNo to 0 when
        /// parsing fails. A parsed 0 returns true with no message, while an unparseable reply shows
        /// the check message and returns false.
        /// </summary>
        public bool SaveMechanism()
        {
            bool result = false;
            if (ValidTransaction())
            {
                if (ProductsTabValidation())
                {
                    _viewModel._transId = ch.GetTransIdForARequiredBranchAndUserId(_viewModel._headerData.Branch.BaseData.Id) + 1;
                    var voucherTransXml = GetXElementForSave();

                    var resultVal = dch.GetResultFromDataBase(SPName.ProcessVoucherDetails.ToString(), voucherTransXml,
                      TransType.Insert.ToString());
                    result = int.TryParse(resultVal, out voucherNo);
                    if (result && voucherNo > 0)
                    {
                        // The master record is created before the chassis XML is rebuilt just
                        // below, so that XML is built after SaveProcessForTheNewlyCreatedMst has
                        // run.
                        if (LoginUserOptions.EnableShowroomToServiceIntegration)
                        {
                            SaveProcessForTheNewlyCreatedMst();
                        }

                        var autoChassisNoInfoXcDataXml = _viewModel.GetAutoChassisNoInfoDataXElement();
                        // LastVNo combines _voucherSeries, as set in GetXElementForSave, with the
                        // new number. The same text is used for the message and the series
                        // display.
                        _viewModel._headerData.LastVNo = vsnd.GetVoucherSeriesNoWithCharacter(_voucherSeries, voucherNo);
                        msh.MessageBox(MessageType.Critical, "Transaction saved successfully with VoucherNo " +
                                                            _viewModel._headerData.LastVNo);
                        // The chassis bill-to update is a second call sent with the Update type,
                        // and it runs only after the voucher insert returned a positive number.
                        string resultVal1 =
                           dch.GetResultFromDataBase(SPName.UpdateTransBillToToMstAutoChassisNoFormTable.ToString(),
                               autoChassisNoInfoXcDataXml, TransType.Update.ToString());

                        vsnd.VoucherSeriesDisplay(_viewModel._headerData.LastVNo, 0);

                        // The series and number just saved are recorded on _fmData, which the
                        // other helpers in this class receive.
                        _fmData.LastVoucherSeries = _voucherSeries;
                        _fmData.LastVoucherNo = voucherNo;
                        if (sendSMS)
                        {
                            var smsHelper = new SMSHelper();
                            smsHelper.SMSProcess(_fmData, _viewModel._headerData, _viewModel._footerData);
                        }
                    }
                    else if (result && voucherNo == 0)
                    {
                    }
                    else
                    {
                        msh.MessageBox(MessageType.Information, "Please check the entered values.");
                    }
                }
                else
                {
                    msh.MessageBox(MessageType.Information, "Please check the entered values.");
                }
            }            
            return result;
        }

        /// <summary>
        /// Copies the vehicle fields of the first body item into the header, then stops. An empty
        /// body leaves the header unchanged. The first item's Color, VehicleType and VehicleModel
        /// must be non-null, or reading their Name throws.
        /// </summary>
        private void GetVehicleDetailsToHeader()
        {
            foreach (var rows in _viewModel._bodyDataSource)
            {
                _viewModel._headerData.VehicleCode = rows.Code;
                _viewModel._headerData.VehicleDescription = rows.Description;
                _viewModel._headerData.Color = rows.Color.Name;
                _viewModel._headerData.VehicleType = rows.VehicleType.Name;
                _viewModel._headerData.VehicleModel = rows.VehicleModel.Name;
                _viewModel._headerData.UnladenWeight = rows.UnladenWeight;
                _viewModel._headerData.BodyType = rows.BodyType;
                _viewModel._headerData.FrontA = rows.FrontA;
                _viewModel._headerData.RearA = rows.RearA;
                _viewModel._headerData.OtherAxle = rows.OtherAxle;
                _viewModel._headerData.TandemAxle = rows.TandemAxle;
                break;
            }
        }
    }
}
