using System;
using System.Collections.Generic;
using System.Linq;
using System.Xml.Linq;
using System.Windows.Controls;
using PrivoLia;
using GarlaRex;
using GarlaRex.Helpers;
using TalleTor.Constants;
using TalleTor.LandevelEnums;
using TalleTor.Rules;
using RalbeFen.Helpers;
using DataConnHelper = TalleTor.Helpers.DataConnHelper;
using ListHelper = TalleTor.Helpers.ListHelper;
using TransType = TalleTor.LandevelEnums.TransType;

namespace RalbeFen.AutoModule
{
    /// <summary>
    /// Fields and the members the other pieces of JobCardInvoiceUC call.
    /// </summary>
    public partial class JobCardInvoiceUC : UserControl, ITransaction
    {
        AutoServiceViewModel _viewModel;
        LandevelMenuItemData _fmData;
        ConfigurationHelper ch;
        AutoServiceHelper ah;
        ListHelper lh;
        TrailVersionHelper tvh;
        AccountBarcodeHelper abh;
        VoucherSeriesNoDisplayHelper vsnd;
        MSGHelper msh;
        DataConnHelper dch;
        Dictionary<string, string> userRequiredBodyDict;
        Dictionary<string, string> userRequiredBodyDict1;
        string _voucherSeries = string.Empty;
        int voucherNo;
        string editedVoucherSeries = string.Empty;
        int editedVoucherNo;
        List<XElement> checkWithDBConfigList;

        /// <summary>Header fields, and the parts (Body) and labour (Body1) grids, follow the screen configuration.</summary>
        private void ApplyingScreenConfiguration()
        {
            XElement screenConfigXElement = ch.GetScreenConfigurationData(_fmData.MenuItemId, LoginUserSession._userRoleId);
            XElement body = null, body1 = null;
            if (screenConfigXElement != null)
            {
                if (screenConfigXElement.Attribute("SendSMS") != null)
                    sendSMS = Convert.ToBoolean(Convert.ToInt32(screenConfigXElement.Attribute("SendSMS").Value));
                if (screenConfigXElement.Attribute("SendEmail") != null)
                    sendEmail = Convert.ToBoolean(Convert.ToInt32(screenConfigXElement.Attribute("SendEmail").Value));
                foreach (XElement xe in screenConfigXElement.Elements())
                {
                    if (xe.Name.ToString() == "Header")
                        checkWithDBConfigList = xe.Elements().ToList();
                    else if (xe.Name.ToString() == "Body")
                        body = xe;
                    else if (xe.Name.ToString() == "Body1")
                        body1 = xe;
                }
            }
            ch.GetMasterNameAndConfigValuesAfterConfigurationNew(checkWithDBConfigList, _viewModel._footerData, wpSummary);
            ch.GetMasterNameAndConfigValuesAfterConfigurationNew(checkWithDBConfigList, _viewModel._headerData, wpHeader);
            ch.ApplyingAdvancedBodyConfigurationNew(dgBody, dgFooter, null, body, ref userRequiredBodyDict);
            ch.ApplyingAdvancedBodyConfigurationNew(dgBody1, dgFooter1, null, body1, ref userRequiredBodyDict1);
        }

        /// <summary>Rows loaded from a saved invoice keep their product and quantity, as rows filled from the job card do.</summary>
        private void DisableProductFieldsintheBodyAtEditMode()
        {
            DisableProductFieldsintheBody();
        }

        /// <summary>
        /// The edited invoice's job card is no longer pending, so it is put back as the only entry;
        /// the combo stays locked until ClearTransactionValues enables it again.
        /// </summary>
        private void ReassignJobcardNo()
        {
            string jobcardNo = _viewModel._headerData.JobcardNo;
            _viewModel.JobcardList = new List<string> { jobcardNo };
            comboJobcardNo.ItemsSource = _viewModel.JobcardList;
            _viewModel._headerData.JobcardNo = jobcardNo;
            comboJobcardNo.IsEnabled = false;
        }

        /// <summary>Rows linked to a pending get their pending type back from the database, one query per row.</summary>
        private void SetPendingDataForEdit()
        {
            foreach (JobcardInvoiceBodyData item in _viewModel._invoiceBodyDataSource)
            {
                if (item.PendingId > 0)
                {
                    XElement pendingDataXE = new XElement(ControlAttributes.Voucher,
                                                new XElement(ControlAttributes.VoucherData,
                                                    new XAttribute(ControlAttributes.PendingId, item.PendingId)));
                    string dbResult = dch.GetResultFromDataBase(SPName.SP_FAGetPendingsDataByPendingNo_New.ToString(), pendingDataXE, TransType.Load.ToString());
                    if (!string.IsNullOrEmpty(dbResult))
                    {
                        foreach (XElement pendingData in XElement.Parse(dbResult).Elements())
                        {
                            if (pendingData.Attribute(ControlAttributes.PendingTypeId) != null)
                                item.PendingTypeId = Convert.ToInt32(pendingData.Attribute(ControlAttributes.PendingTypeId).Value);
                        }
                    }
                }
            }
        }

        /// <summary>A voucher opened for viewing is loaded as for edit, then leaves edit mode.</summary>
        private void ViewMechanism(string viewVoucherSeries, int viewVoucherNo)
        {
            if (viewVoucherNo > 0 && !String.IsNullOrEmpty(viewVoucherSeries))
            {
                string result = DoEditMechanism(viewVoucherSeries, viewVoucherNo);
                if (!String.IsNullOrEmpty(result))
                    editMode = false;
                else
                    RefreshTransaction();
            }
        }

        public void ViewTransaction()
        {
            NewEditTransactionWindow frmViewVoucher = new NewEditTransactionWindow(_fmData);
            (frmViewVoucher.txtVoucherNo).Focus();
            frmViewVoucher.cwin.ShowDialog();
            if (frmViewVoucher.cwin.OKClicked)
            {
                ViewMechanism(frmViewVoucher.VoucherSeries, frmViewVoucher.VoucherNo);
                new ReportHelper().HideSaveAndEditTransactionOnView(this);
            }
        }

        public int CancelTransaction()
        {
            return 0;
        }

        public int ManualVoucherTransaction()
        {
            return 0;
        }

        public int ImportTransaction()
        {
            return 0;
        }

        public int GenerateStatementOfTransaction()
        {
            ch.GenerateStatementOfRequiredTransaction((MenuItemId)_fmData.MenuItemId, _fmData);
            return 1;
        }

        public DateTime GettingTransactionDate(out int lockDays)
        {
            lockDays = _fmData.LockDays;
            return _viewModel._headerData.Date;
        }
    }
}
