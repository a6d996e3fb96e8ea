using PrivoLia;
using GarlaRex;
using GarlaRex.Helpers;
using TalleTor.Helpers;
using TalleTor.LandevelEnums;
using TalleTor.Rules;
using System;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Xml.Linq;
using DataConnHelper = TalleTor.Helpers.DataConnHelper;
using TransType = TalleTor.LandevelEnums.TransType;

namespace RalbeFen
{
    /// <summary>
    /// The hall check-out's transaction actions (ITransaction), its voucher load, save and
    /// delete steps and the import helper field.
    /// </summary>
    public partial class ConferenceHallCheckOutUC : UserControl, ITransaction
    {
        ImportHelper ih = null;

        #region ITransaction

        public void EditTransaction()
        {
            ReEditTransaction();
        }

        /// <summary>
        /// The hall check-out has no print layout of its own to design.
        /// </summary>
        public void PrintDesignTransaction()
        {
        }

        /// <summary>
        /// Saves the check-out; true when it was saved.
        /// </summary>
        public bool PrintTransaction()
        {
            return _viewModel._editMode ? UpdateMechanism(true) : SaveMechanism();
        }

        public bool ReprintTransaction()
        {
            ReprintWindow _reprintWindow = new ReprintWindow(_fmData.MenuItemId);
            _reprintWindow.txtVoucherSeries.Focus();
            _reprintWindow.cwin.ShowDialog();
            if (_reprintWindow.cwin.OKClicked && _reprintWindow.VoucherNo > 0 && !string.IsNullOrEmpty(_reprintWindow.VoucherSeries))
            {
                ReprintMechanism(_reprintWindow.VoucherSeries, _reprintWindow.VoucherNo);
            }
            return true;
        }

        public bool ConfigureTransaction()
        {
            return new RalbeFen.Helpers.ConfigHelperForTrans().GetTransactionConfigurationForGroupFiltering(_fmData, this);
        }

        /// <summary>
        /// A hall with at least one row to check out, a branch and the accounts must be chosen.
        /// </summary>
        public bool ValidTransaction()
        {
            if (_viewModel._headerData.Room == null || _viewModel._headerData.Room.Id <= 0 || _viewModel._roomCheckOutDataSource.Count == 0)
            {
                msh.MessageBox(MessageType.Stop, "Please select a Hall to check out.");
                return false;
            }
            if (_viewModel._headerData.Branch == null || _viewModel._headerData.Branch.BaseData.Id <= 0)
            {
                msh.MessageBox(MessageType.Stop, "Please select a Branch.");
                return false;
            }
            if (_viewModel._headerData.CashAccount == null || _viewModel._headerData.CardAccount == null || _viewModel._headerData.CustomerAccount == null)
            {
                msh.MessageBox(MessageType.Stop, "Please select the Cash, Card and Customer accounts.");
                return false;
            }
            return true;
        }

        public void RefreshTransaction()
        {
            ch.NewMenuCallingWhenRefreshTransaction(_fmData);
        }

        public void ClearTransaction()
        {
            ClearingTheTransactionValues();
        }

        public int DeleteTransaction()
        {
            NewDeleteTransactionWindow _deleteWindow = new NewDeleteTransactionWindow(_viewModel._headerData.DateAsString, _fmData);
            _deleteWindow.txtVoucherNo.Focus();
            _deleteWindow.cwin.ShowDialog();
            if (_deleteWindow.cwin.OKClicked)
            {
                DeleteMechanism(_deleteWindow.VoucherSeries, _deleteWindow.VoucherNo);
            }
            return 1;
        }

        /// <summary>
        /// No statement report exists for the hall check-out.
        /// </summary>
        public int GenerateStatementOfTransaction()
        {
            return 0;
        }

        public void ViewTransaction()
        {
            NewEditTransactionWindow _viewTransWindow = new NewEditTransactionWindow(_fmData, "View Transaction");
            _viewTransWindow.txtVoucherNo.Focus();
            _viewTransWindow.cwin.ShowDialog();
            if (_viewTransWindow.cwin.OKClicked && _viewTransWindow.VoucherNo > 0 && !string.IsNullOrEmpty(_viewTransWindow.VoucherSeries))
            {
                ViewMechanism(_viewTransWindow.VoucherSeries, _viewTransWindow.VoucherNo);
            }
        }

        public int ManualVoucherTransaction()
        {
            if (_viewModel._editMode)
            {
                ClearingTheTransactionValues();
                SetColorToTheLastVoucherNo();
                _viewModel._editMode = false;
            }
            return 1;
        }

        /// <summary>
        /// Check-outs are not imported.
        /// </summary>
        public int ImportTransaction()
        {
            return 0;
        }

        #endregion ITransaction

        #region Voucher actions

        private void ApplyingScreenConfiguration()
        {
            XElement masterElement = ch.GetScreenConfigurationData(_fmData.MenuItemId, TalleTor.Constants.LoginUserSession._userRoleId);
            if (masterElement != null && masterElement.Attribute("SendSMS") != null)
            {
                sendSMS = Convert.ToBoolean(Convert.ToInt32(masterElement.Attribute("SendSMS").Value));
            }
        }

        private string EditMechanism(string voucherSeries_Edit, int voucherNo_Edit)
        {
            return EditMechanism(voucherSeries_Edit, voucherNo_Edit, false);
        }

        /// <summary>
        /// Loads the voucher read only: edit mode stays off so it is not saved again.
        /// </summary>
        private void ViewMechanism(string viewVoucherSeries, int viewVoucherNo)
        {
            if (viewVoucherNo > 0 && !string.IsNullOrEmpty(viewVoucherSeries))
            {
                if (!string.IsNullOrEmpty(EditMechanism(viewVoucherSeries, viewVoucherNo, false)))
                {
                    _viewModel._editMode = false;
                    SetReadOnlyFields();
                }
            }
        }

        /// <summary>
        /// The hall check-out has no print layout: a reprint shows the saved voucher read only.
        /// </summary>
        private void ReprintMechanism(string reprintVoucherSeries, int reprintVoucherNo)
        {
            ViewMechanism(reprintVoucherSeries, reprintVoucherNo);
        }

        private void DeleteMechanism(string deleteVoucherSeries, int deleteVoucherNo)
        {
            if (deleteVoucherNo > 0 && !string.IsNullOrEmpty(deleteVoucherSeries))
            {
                int status = ch.TransactionsDeletionProcess(_fmData, deleteVoucherSeries, deleteVoucherNo, SPName.ProcTransInfo.ToString());
                if (status == 3)
                {
                    DeleteTransaction();
                }
            }
        }

        /// <summary>
        /// Saves the loaded voucher again under its own number; true when the database accepted it.
        /// </summary>
        private bool UpdateMechanism(bool printMode)
        {
            bool result = false;
            if (ValidTransaction())
            {
                string updateMessage = dch.GetResultFromDataBase(SPName.FsnGetDataIntoXElement.ToString(), GetXElementForSave(),
                    TransType.Update_Transaction_Conference_Hall_CheckOut.ToString());
                if (string.IsNullOrEmpty(updateMessage))
                {
                    if (printMode)
                    {
                        _voucherSeries = editedVoucherSeries;
                        voucherNo = editedVoucherNo;
                    }
                    msh.MessageBox(MessageType.Hand, "Transaction '" + vsd.GetVoucherSeriesNoWithCharacter(_voucherSeries, editedVoucherNo) + "' updated successfully.");
                    UpdateRoomStatusTables();
                    result = true;
                    comboRoom.IsEnabled = true;
                    _viewModel._transId = 0;
                }
            }
            return result;
        }

        private void ClearingTheTransactionValues()
        {
            _viewModel.ClearValues();
            _viewModel._editMode = false;
            modifyMode = false;
        }

        private void SetColorToTheLastVoucherNo()
        {
            _viewModel._headerData.LastVNo = vsd.GetVoucherSeriesNoWithCharacter(_fmData.LastVoucherSeries, _fmData.LastVoucherNo);
            vsd.VoucherSeriesDisplay(_viewModel._headerData.LastVNo, 0);
        }

        private bool ValidTransactionForModify()
        {
            return _viewModel._roomCheckOutModifyDataSource.Count > 0 && ValidTransaction();
        }

        private XElement GetXElementForSave()
        {
            return GetXElementForSaveModify();
        }

        /// <summary>
        /// Records the check-out against each selected hall and the check-in it closes, as the
        /// room check-out does.
        /// </summary>
        private void UpdateRoomStatusTables()
        {
            foreach (ConHallCheckOutBodyData data in _viewModel._roomCheckOutDataSource.Where(x => x.Select == 1))
            {
                XElement xele = new XElement("Room", new XElement("RoomData",
                                    new XAttribute("RoomId", data.Room.Id),
                                    new XAttribute("CheckinTransId", _viewModel._headerData.CheckinTransId),
                                    new XAttribute("CheckoutTransId", _viewModel._transId)));
                dch.GetResultFromDataBase(SPName.INSERT.ToString(), xele, TransType.ADDROOMCHECKOUTTRANSID.ToString());
            }
        }

        private void SMSProcess()
        {
            new SMSHelper().SMSProcess(_fmData, _viewModel._headerData, null);
        }

        private long GetCheckInTransIdByVoucherNo()
        {
            return _viewModel._headerData.CheckinTransId;
        }

        /// <summary>
        /// Shows the charges and deductions of the check-out.
        /// </summary>
        private void btnChargesDeductions_Click(object sender, RoutedEventArgs e)
        {
            spChargesDeductions.Visibility = spChargesDeductions.Visibility == Visibility.Visible ? Visibility.Collapsed : Visibility.Visible;
        }

        #endregion Voucher actions
    }
}
