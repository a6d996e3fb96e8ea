using GarlaRex.ControlFactory;
using TalleTor;
using TalleTor.LandevelEnums;
using TalleTor.Helpers;
using TalleTor.Constants;
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Xml.Linq;

namespace GarlaRex.Helpers
{
    /// <summary>
    /// This is for functionalities related to delete transactions.
    /// </summary>
    public class DeletionHelper
    {
        DataConnHelper dch;
        MSGHelper msh;
        /// <summary>
        /// This is to initialize nuclear objects one by one.
        /// </summary>
        public DeletionHelper()
        {
            dch = new DataConnHelper();
            msh = new MSGHelper();
        }

        /// <summary>
        /// This is the main method which shows all the business process related to transactions deletion process.
        /// </summary>
        /// <param name="_fmData">unique menu item data</param>
        /// <param name="vs">entry of deleted voucher series</param>
        /// <param name="vno">entry of deleted voucher no</param>
        /// <param name="spName">stored procedure name for transactions delete process</param>
        /// <returns>result of transactions deletion process weather it is success or failure</returns>
        public int TransactionsDeletionProcessForAccounting(LandevelMenuItemData _fmData, string vs, int vno, string spName)
        {
            int _res = 0;

            try
            {
                string sResult = string.Empty;
                XElement parameters = new XElement("Voucher",
                    new XElement("VoucherData",
                               new XAttribute("MenuItemId", _fmData.MenuItemId),
                               new XAttribute("VS", vs),
                               new XAttribute("VN", vno)
                               ));
                // This first call only looks up the voucher. Its result is reused as the log entry
                // after deletion.
                sResult = dch.GetResultFromDataBase(spName, parameters, TransType.TransactionsDelete.ToString());

                if (!string.IsNullOrEmpty(sResult))
                {
                    XElement editResult = XElement.Parse(sResult);
                    List<string> strTransId = new List<string>();
                    // A result without TransId or VS attributes throws here. The empty catch
                    // swallows it and the method returns 0.
                    strTransId.Add(editResult.Attribute("TransId").Value);

                    List<string> strVoucherSeriesNo = new List<string>();
                    strVoucherSeriesNo.Add(editResult.Attribute("VS").Value);

                    string _voucherSeriesNo = string.Empty;
                    if (strVoucherSeriesNo != null && strVoucherSeriesNo.Count() > 0)
                    {
                        _voucherSeriesNo = strVoucherSeriesNo[0];
                    }

                    string _transId = string.Empty;
                    if (strTransId.Count() > 0)
                    {
                        _transId = strTransId[0];
                    }

                    if (!string.IsNullOrEmpty(_transId))
                    {
                        if (GenerateOTPForDeletionOrEditionProcess(vs, vno, _fmData, true, null, null))
                        {
                            string sVsNo = new VoucherSeriesNoDisplayHelper().GetVoucherSeriesNoWithCharacter(_voucherSeriesNo, vno);
                            if (msh.MessageBox(TalleTor.LandevelEnums.MessageType.Question, "Are you sure want to delete the transaction " + sVsNo, "Yes", "No"))
                            {
                                // A restore copy is written before the delete, so it exists even
                                // if the delete step then fails.
                                XElement restorerList = new VoucherDataHelper().GetDeletedVoucherDataXElement(_fmData.MenuItemId, _voucherSeriesNo, vno, Convert.ToInt64(_transId));
                                restorerList.Add(editResult);
                                string delsResult = dch.GetResultFromDataBase(SPName.SRV_DeletedVouchersXML.ToString(), restorerList,
                                    TransType.DeletedVouchersXML.ToString());

                                XElement deletionparameters = new XElement("Delete",
                                        new XElement("DeleteData",
                                        new XAttribute("MenuItemId", _fmData.MenuItemId),
                                        new XAttribute("TransId", _transId)
                                        ));
                                string sDeleteResult = dch.GetResultFromDataBase(spName, deletionparameters, TransType.TransDelete.ToString());
                                // An empty result from the delete call means success. Any returned
                                // text is treated as failure and nothing is logged.
                                if (string.IsNullOrEmpty(sDeleteResult))
                                {
                                    DeletedVoucherDataSaveIntoAFile(_fmData.MenuItemId, _transId);
                                    DeletionDataSavingIntoAFileProcess(sResult);
                                    _res = 1;
                                    // _res is set before this call, so a failure here is swallowed
                                    // by the catch but the method still returns 1.
                                    RemoveBRSTransactionDetails(Convert.ToInt64(_transId));

                                    msh.MessageBox(LandevelEnums.MessageType.Question, "Transaction Deleted Successfully.");
                                    // The cached last number is refreshed only when the deleted
                                    // voucher was the last one in its series.
                                    if(_fmData.LastVoucherNo==vno)
                                    new VoucherHelper().GetLastVoucherSeriesNo(_fmData);
                                }
                            }
                            else
                            {
                                _res = 2;
                            }
                        }
                    }
                    else
                    {
                        msh.MessageBox(LandevelEnums.MessageType.Question, "Please enter valid Voucher No.");
                        _res = 3;
                    }
                }
                else
                {
                    msh.MessageBox(LandevelEnums.MessageType.Question, "Please enter valid Voucher No.");
                    _res = 3;
                }
            }
            catch { }

            return _res;
        }

        /// <summary>
        /// This method is to verify weather the user select options based OTP state.
        /// </summary>
        /// <param name="_deleteVoucherSeries">delete voucher series</param>
        /// <param name="_deleteVoucherNo">delete voucher no</param>
        /// <param name="_fmData">unique menu item data</param>
        /// <param name="type">whether deleting or editing</param>
        /// <param name="headerObj">header object</param>
        /// <param name="footerObj">footer object</param>
        public bool GenerateOTPForDeletionOrEditionProcess(string _deleteVoucherSeries, int _deleteVoucherNo, LandevelMenuItemData _fmData, bool type, object headerObj, object footerObj)
        {
            // type is true for delete and false for edit. When the option is on, the outcome of
            // the OTP dialog is returned.
            if ((type == true && LoginUserOptions.OTPWhileDeleting == true) || (type == false && LoginUserOptions.OTPWhileEditing == true))
            {
                return GenerataOTPForDeleteAndEditProcess(_deleteVoucherSeries, _deleteVoucherNo, _fmData, type);
            }
            else if (_fmData.EditAuth == 1 || _fmData.DeleteAuth == 1)
            {
                GenerateOTPWindow w = new GenerateOTPWindow(_deleteVoucherSeries, _deleteVoucherNo, _fmData, type, headerObj, footerObj);
                w.tboxOTP.Focus();
                w.cwin.ShowDialog();
                // Success needs both OK to be clicked and the OTP to validate.
                if (w.cwin.OKClicked == true)
                {
                    if (w.otpvalid == true)
                    {
                        return true;
                    }
                }
            }
            else
            {
                return true;
            }
            return false;
        }

        /// <summary>
        /// This is to generate, store and validate OTP  while deleting the transactions
        /// </summary>
        /// <param name="_deleteVoucherSeries">deleting voucher series no</param>
        /// <param name="_deleteVoucherNo">deleting voucher no</param>
        /// <param name="_fmData">unique menu item data</param>
        /// <param name="type">whether deleting or editing</param>
        /// <returns>OTP variable type value true or false</returns>
        private bool GenerataOTPForDeleteAndEditProcess(string _deleteVoucherSeries, int _deleteVoucherNo, LandevelMenuItemData _fmData, bool type)
        {
            GenerateOTPWindow win = new GenerateOTPWindow(_deleteVoucherSeries, _deleteVoucherNo, _fmData, type);
            win.tboxOTP.Focus();
            win.cwin.ShowDialog();
            if (win.cwin.OKClicked == true)
            {
                if (win.otpvalid == true)
                {
                    return true;
                }
            }
            return false;
        }

        /// <summary>
        /// This is to record the deleted voucher data in the database.
        /// </summary>
        /// <param name="menuItemId">unique menu item id</param>
        /// <param name="transId">deleted trans id</param>
        public void DeletedVoucherDataSaveIntoAFile(int menuItemId, string transId)
        {
            XElement parameters = new XElement("TransDelete",
                              new XElement("TransDeleteData",
                              new XAttribute("MenuItemId", menuItemId),
                              new XAttribute("TransId", transId)
                              ));
            // Despite its name, this method only writes to the database and not to a file.
            string sResult = dch.GetResultFromDataBase(LandevelEnums.SPName.SRV_DeletedVouchersXML.ToString(), parameters, LandevelEnums.TransType.DeletedVouchersData.ToString());
        }

        /// <summary>
        /// This is to save the deletion data Into A File.
        /// </summary>
        /// <param name="editResult">edited voucher results</param>
        public void DeletionDataSavingIntoAFileProcess(string editResult)
        {
            try
            {
                // Null or empty input is ignored. Parse or save errors are silently dropped, so
                // deletion never fails because of logging.
                if (!string.IsNullOrEmpty(editResult))
                {
                    PrivoLia.TrailVersionHelper _trailDetails = new PrivoLia.TrailVersionHelper();
                    XElement editData = XElement.Parse(editResult);
                    XElement DeletionRes = _trailDetails.GetXElementDataByGivenTableNameInBaseDirectory("TransactionsDeletionLog.xml");
                    // The log is appended to the existing root, or a TransactionsDeletion root is
                    // created on first use.
                    if (DeletionRes != null)
                    {
                        DeletionRes.Add(editData);
                        DeletionRes.Save(_trailDetails.GetBaseDirectoryPathWithFileName("TransactionsDeletionLog.xml"));
                    }
                    else
                    {
                        XElement DeleRes = new XElement("TransactionsDeletion");
                        DeleRes.Add(editData);
                        DeleRes.Save(_trailDetails.GetBaseDirectoryPathWithFileName("TransactionsDeletionLog.xml"));
                    }
                }
            }
            catch{}
        }

        public void RemoveBRSTransactionDetails(long transId)
        {
            // With the option off, bank reconciliation entries for the transaction are kept.
            if (LoginUserOptions.RemoveBRSDetailsOnEdit)
            {
                DeleteBRSTransaction(transId);
            }
        }
        private void DeleteBRSTransaction(long transId)
        {
            XElement parameters = new XElement("Trans",
                                     new XElement("TransData",
                                     new XAttribute("TransId", transId)
                                     ));
            dch.GetResultFromDataBase(LandevelEnums.SPName.SRV_BRSXML.ToString(), parameters, TransType.DeleteBRSTransLog.ToString());
        }
    }
}
