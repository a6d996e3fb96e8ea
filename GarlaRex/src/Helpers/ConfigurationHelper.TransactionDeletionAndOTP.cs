/*
 * Deletes one stored voucher, picked by menu item, voucher series and voucher number, and records
 * what was removed. Each deletion method follows the same path: it asks the database for the
 * voucher's data, reads the TransId and series out of the returned XML, and in most variants
 * passes an OTP or authorisation check and a Yes/No prompt. It then copies the voucher data into a
 * deleted-vouchers record and deletes by TransId. After a delete it logs the removal and, when the
 * deleted number was the menu item's last voucher number, recomputes that number. The variants
 * differ in the XML shape they expect back, the checks they run and what they return.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Xml.Linq;
using System.Data.SqlClient;
using DevExpress.Xpf.Editors;

namespace GarlaRex.Helpers
{
    public partial class ConfigurationHelper
    {
        /// <summary>
        /// Returns true only when the delete call comes back with an empty string. This overload
        /// runs no OTP check and asks for no confirmation. It reads TransIds from the child
        /// elements named Voucher of the returned root. A missing voucher, a missing TransId or an
        /// exception all leave it false.
        /// </summary>
        public bool TransactionsDeletionProcess(int menuItemId, string vs, int vno, string spName, List<string> tableNamesList)
        {
            bool result = false;
            try
            {
                string resultMsg = string.Empty;
                // The lookup request has the shape <Voucher><VoucherData MenuItemId VS
                // VN/></Voucher>. Every deletion method below sends this same shape with the
                // RetriveVoucherDataForDelete type.
                XElement xElement = new XElement("Voucher", new XElement("VoucherData", new XAttribute("MenuItemId", menuItemId), new XAttribute("VS", vs),
                new XAttribute("VN", vno)));
                // The returned string is XML describing the voucher. An empty or null string means
                // nothing matched, and nothing further happens.
                resultMsg = dch.GetResultFromDataBase(spName, xElement, TalleTor.LandevelEnums.TransType.RetriveVoucherDataForDelete.ToString());
                if (!string.IsNullOrEmpty(resultMsg))
                {
                    var transXEle = XElement.Parse(resultMsg);

                    // Only the first Voucher child's TransId is used further down. If any Voucher
                    // child has no TransId attribute, .Value throws and the catch ends the method
                    // with result still false.
                    List<string> TransIds = transXEle.Elements("Voucher")
                                         .Select(x => x.Attribute("TransId").Value)
                                         .ToList();

                    string transId = string.Empty;
                    if (TransIds.Count() > 0)
                    {
                        transId = TransIds[0];
                    }

                    // An empty transId means the lookup returned XML with no Voucher children. In
                    // that case no delete request is sent.
                    if (!string.IsNullOrEmpty(transId))
                    {
                        // The delete request has the shape <Delete><DeleteData MenuItemId
                        // TransId/></Delete>. It goes to the same spName as the lookup and is told
                        // apart by the DeleteVoucherDataUsingTransId type.
                        XElement cxElement = new XElement("Delete", new XElement("DeleteData", new XAttribute("MenuItemId", menuItemId),
                       new XAttribute("TransId", transId)));
                        string cresultMsg = dch.GetResultFromDataBase(spName, cxElement, TalleTor.LandevelEnums.TransType.DeleteVoucherDataUsingTransId.ToString());
                        // An empty reply is read as success. Any non-empty reply skips all logging
                        // and the LastVoucherNo reset.
                        if (string.IsNullOrEmpty(cresultMsg))
                        {
                            // The raw lookup XML in resultMsg is saved here, after the delete has
                            // succeeded, so it holds the voucher as it was before removal.
                            DeletionDataSavingIntoAFileProcess(resultMsg);
                            DeletedVoucherDataSaveIntoAFile(menuItemId, transId);
                            result = true;
                            msh.MessageBox(TalleTor.LandevelEnums.MessageType.Information, "Transaction Deleted Successfully.");
                            // The menu item data is fetched again here because this overload only
                            // receives the id. If that fetch returns null, the last-number reset
                            // is skipped.
                            TalleTor.Constants.LandevelMenuItemData fmData = lh.GetLandevelMenuItemData(menuItemId);
                            if (fmData != null)
                            {
                                int lastVNo = fmData.LastVoucherNo;
                                // For example, if LastVoucherNo is 57 and voucher 57 was deleted,
                                // the number is recomputed. Deleting voucher 40 leaves it at 57.
                                if (lastVNo == vno)  // Resetting LastVoucherNo Based on the Deleted Voucher No
                                    new TalleTor.Helpers.VoucherHelper().GetLastVoucherSeriesNo(fmData);
                            }
                        }
                    }
                }
            }
            catch { }
            return result;
        }

        /// <summary>
        /// Sends a &lt;TransDelete&gt;&lt;TransDeleteData MenuItemId
        /// TransId/&gt;&lt;/TransDelete&gt; element to the TxnVoucherDelete procedure with the
        /// InsertIntoTransDeleteData type, which logs which TransId was removed for which menu
        /// item. Every successful delete path in this class calls it.
        /// </summary>
        public void DeletedVoucherDataSaveIntoAFile(int menuItemId, string transId)
        {
            XElement xElement1 = new XElement("TransDelete", new XElement("TransDeleteData", new XAttribute("MenuItemId", menuItemId),
                 new XAttribute("TransId", transId)));
            string resultMessage1 = dch.GetResultFromDataBase(TalleTor.LandevelEnums.SPName.TxnVoucherDelete.ToString(), xElement1, TalleTor.LandevelEnums.TransType.InsertIntoTransDeleteData.ToString());
            if (string.IsNullOrEmpty(resultMessage1))
            {
            }
        }

        #region => Transcation Deletion Process
        /// <summary>
        /// Returns an int code. 1 means deleted. 2 means the user answered No at the confirmation.
        /// 3 means no voucher or TransId was found, and a "Please enter valid Voucher No." message
        /// is shown. 0 means the OTP check failed, the delete call returned a message, or an
        /// exception was caught.
        /// </summary>
        public int TransactionsDeletionProcess(TalleTor.Constants.LandevelMenuItemData _fmData, string vs, int vno, string spName)
        {
            int result = 0;
            try
            {
                string resultMsg = string.Empty;
                XElement xElement = new XElement("Voucher", new XElement("VoucherData", new XAttribute("MenuItemId", _fmData.MenuItemId), new XAttribute("VS", vs),
                new XAttribute("VN", vno)));
                resultMsg = dch.GetResultFromDataBase(spName, xElement, TalleTor.LandevelEnums.TransType.RetriveVoucherDataForDelete.ToString());
                if (!string.IsNullOrEmpty(resultMsg))
                {
                    var transXEle = XElement.Parse(resultMsg);

                    // Like the bool overload, this expects the lookup result as a root holding one
                    // or more Voucher children, each carrying TransId and VS attributes.
                    List<string> TransIds = transXEle.Elements("Voucher")
                                         .Select(x => x.Attribute("TransId").Value)
                                         .ToList();

                    // The series is read from the stored voucher rather than taken from the vs
                    // argument. The stored value is what is shown to the user and written into the
                    // deleted-vouchers record.
                    List<string> voucherSeries = transXEle.Elements("Voucher")
                                    .Select(x => x.Attribute("VS").Value)
                                    .ToList();

                    string voucherSeries1 = string.Empty;
                    if (voucherSeries != null && voucherSeries.Count() > 0)
                    {
                        voucherSeries1 = voucherSeries[0];
                    }

                    string transId = string.Empty;
                    if (TransIds.Count() > 0)
                    {
                        transId = TransIds[0];
                    }

                    // Reaching the else branch means the lookup returned XML with no usable
                    // TransId. That is reported the same way as an empty lookup, with code 3.
                    if (!string.IsNullOrEmpty(transId))
                    {
                        // true marks this as a delete rather than an edit. No header or footer
                        // objects are passed. A false result leaves result at 0 and shows no
                        // message from this method.
                        if (GenerateOTPForDeletionOrEditionProcess(vs, vno, _fmData, true, null, null))
                        {
                            // The series and number are combined into the display label used in
                            // the confirmation prompt.
                            string vsWithCharector = vsdh.GetVoucherSeriesNoWithCharacter(voucherSeries1, vno);
                            // This overload of MessageBox is used as a Yes/No question. Its bool
                            // result decides between deleting and returning 2.
                            if (msh.MessageBox(TalleTor.LandevelEnums.MessageType.Information, "Are you sure want to delete the transaction " + vsWithCharector, "Yes", "No"))
                            {
                                #region => Adding into Deleted Vouchers File
                                // The deleted-vouchers record is built from the menu item id, the
                                // stored series, the number and the numeric TransId. The full
                                // lookup XML is appended to it as a child. Convert.ToInt64 throws
                                // on a non-numeric TransId, and the catch then returns 0.
                                XElement vocherInfoXEle = new TalleTor.Helpers.VoucherDataHelper().GetDeletedVoucherDataXElement(_fmData.MenuItemId, voucherSeries1, vno,
                                Convert.ToInt64(transId));
                                vocherInfoXEle.Add(transXEle);
                                // The archive record is written before the delete request is sent.
                                string resultMsg1 = dch.GetResultFromDataBase(TalleTor.LandevelEnums.SPName.TxnDeletedVouchers.ToString(), vocherInfoXEle,
                                TalleTor.LandevelEnums.TransType.InsertIntoDeletedVouchersData.ToString());
                                #endregion
                                XElement cxElement = new XElement("Delete", new XElement("DeleteData", new XAttribute("MenuItemId", _fmData.MenuItemId),
                                new XAttribute("TransId", transId)));
                                // The delete request goes to the same spName used for the lookup.
                                string cresultMsg = dch.GetResultFromDataBase(spName, cxElement, TalleTor.LandevelEnums.TransType.DeleteVoucherDataUsingTransId.ToString());
                                if (string.IsNullOrEmpty(cresultMsg))
                                {
                                    DeletedVoucherDataSaveIntoAFile(_fmData.MenuItemId, transId);
                                    DeletionDataSavingIntoAFileProcess(resultMsg);
                                    result = 1;
                                    msh.MessageBox(TalleTor.LandevelEnums.MessageType.Information, "Transaction Deleted Successfully.");
                                    // The LastVoucherNo comparison uses the _fmData instance
                                    // passed in. It is not fetched again as it is in the bool
                                    // overload.
                                    if (_fmData.LastVoucherNo == vno) // Resetting LastVoucherNo Based on the Deleted Voucher No
                                        new TalleTor.Helpers.VoucherHelper().GetLastVoucherSeriesNo(_fmData);
                                }

                            }
                            else
                            {
                                // Code 2 lets the caller tell a declined confirmation apart from a
                                // failure, which returns 0.
                                result = 2;
                            }
                           
                        }
                    }
                    else
                    {
                        // Code 3 is returned both here and in the branch below. Callers cannot
                        // tell an empty lookup apart from XML that has no TransId.
                        msh.MessageBox(TalleTor.LandevelEnums.MessageType.Information, "Please enter valid Voucher No.");
                        result = 3;
                    }
                }
                else
                {
                    msh.MessageBox(TalleTor.LandevelEnums.MessageType.Information, "Please enter valid Voucher No.");
                    result = 3;
                }
            }
            catch { }
            return result;
        }
        #endregion

        /// <summary>
        /// Shows the OTP window and blocks until it closes. It returns true only when the user
        /// pressed OK and the window marked the entered OTP as valid. Cancelling, or OK with an
        /// invalid OTP, returns false.
        /// </summary>
        private bool GenerataOTPForDeleteAndEditProcess(string _deleteVoucherSeries, int _deleteVoucherNo, TalleTor.Constants.LandevelMenuItemData _fmData, bool type)
        {
            ControlFactory.GenerateOTPWindow gotp = new ControlFactory.GenerateOTPWindow(_deleteVoucherSeries, _deleteVoucherNo, _fmData, type);
            // Focus is set before ShowDialog because ShowDialog does not return until the window
            // is closed.
            gotp.tboxOTP.Focus();
            gotp.cwin.ShowDialog();
            if (gotp.cwin.OKClicked)
            {
                if (gotp.otpvalid)
                {
                    return true;
                }
            }

            return false;
        }

        /// <summary>
        /// type true means a delete and false means an edit. There are three outcomes. If the login
        /// option for this kind of action is on, the OTP window is shown without header or footer
        /// data. Otherwise, if the menu item has EditAuth or DeleteAuth set to 1, the window is
        /// shown with headerObj and footerObj. In every other case the method returns true with no
        /// prompt.
        /// </summary>
        public bool GenerateOTPForDeletionOrEditionProcess(string _deleteVoucherSeries, int _deleteVoucherNo, TalleTor.Constants.LandevelMenuItemData _fmData, bool type, object headerObj, object footerObj = null)
        {
            // && binds tighter than ||, so this reads as (delete and OTPWhileDeleting) or (edit
            // and OTPWhileEditing). For example, an edit with only OTPWhileDeleting turned on
            // falls through to the authorisation check.
            if (type == true && TalleTor.Constants.LoginUserOptions.OTPWhileDeleting == true ||
                     type == false && TalleTor.Constants.LoginUserOptions.OTPWhileEditing == true)
            {
                return GenerataOTPForDeleteAndEditProcess(_deleteVoucherSeries, _deleteVoucherNo, _fmData, type);
            }
            else if (_fmData.EditAuth == 1 || _fmData.DeleteAuth == 1)
            {
                // The else-if above tests either authorisation flag whatever the value of type. A
                // menu item with only EditAuth set to 1 therefore also prompts on delete.
                ControlFactory.GenerateOTPWindow gotp = new ControlFactory.GenerateOTPWindow(_deleteVoucherSeries, _deleteVoucherNo, _fmData, type, headerObj, footerObj);
                gotp.tboxOTP.Focus();
                gotp.cwin.ShowDialog();
                if (gotp.cwin.OKClicked)
                {
                    if (gotp.otpvalid)
                    {
                        return true;
                    }
                }


            }
            else
            {
                // Neither the OTP options nor the menu item's authorisation flags ask for a check
                // here, so the action is allowed with no window.
                return true;
            }

            // Only reached from the authorisation branch when the window was cancelled or the OTP
            // was not valid.
            return false;
        }

        #region => Transcation Deletion Process
        /// <summary>
        /// Uses the same 0, 1, 2 and 3 codes as the general overload. It expects the lookup result
        /// to carry TransId and VS as attributes on the root element itself rather than on Voucher
        /// children. After a successful delete it also calls RemoveBRSTransactionDetails for the
        /// TransId.
        /// </summary>
        public int TransactionsDeletionProcessForAccounting(TalleTor.Constants.LandevelMenuItemData _fmData, string vs, int vno, string spName)
        {
            int result = 0;
            try
            {
                string resultMsg = string.Empty;
                XElement xElement = new XElement("Voucher", new XElement("VoucherData", new XAttribute("MenuItemId", _fmData.MenuItemId), new XAttribute("VS", vs),
                new XAttribute("VN", vno)));
                resultMsg = dch.GetResultFromDataBase(spName, xElement, TalleTor.LandevelEnums.TransType.RetriveVoucherDataForDelete.ToString());
                if (!string.IsNullOrEmpty(resultMsg))
                {
                    var transXEle = XElement.Parse(resultMsg);

                    // The list has exactly one entry here. A missing TransId attribute throws a
                    // NullReferenceException before the list is used, and the catch returns 0. An
                    // empty-string attribute gives an empty transId, which falls through to code
                    // 3.
                    List<string> TransIds = new List<string>();
                    TransIds.Add(transXEle.Attribute("TransId").Value);

                    List<string> voucherSeries = new List<string>();
                    voucherSeries.Add(transXEle.Attribute("VS").Value);

                    string voucherSeries1 = string.Empty;
                    if (voucherSeries != null && voucherSeries.Count() > 0)
                    {
                        voucherSeries1 = voucherSeries[0];
                    }

                    string transId = string.Empty;
                    if (TransIds.Count() > 0)
                    {
                        transId = TransIds[0];
                    }

                    if (!string.IsNullOrEmpty(transId))
                    {
                        if (GenerateOTPForDeletionOrEditionProcess(vs, vno, _fmData, true, null, null))
                        {
                            string vsWithCharector = vsdh.GetVoucherSeriesNoWithCharacter(voucherSeries1, vno);
                            if (msh.MessageBox(TalleTor.LandevelEnums.MessageType.Information, "Are you sure want to delete the transaction " + vsWithCharector, "Yes", "No"))
                            {
                                #region => Adding into Deleted Vouchers File
                                XElement vocherInfoXEle = new TalleTor.Helpers.VoucherDataHelper().GetDeletedVoucherDataXElement(_fmData.MenuItemId, voucherSeries1, vno,
                                Convert.ToInt64(transId));
                                vocherInfoXEle.Add(transXEle);
                                // This variant writes the archive record to the TxnVoucherDelete
                                // procedure, while the other variants write it to
                                // TxnDeletedVouchers. Both use the InsertIntoDeletedVouchersData
                                // type.
                                string resultMsg1 = dch.GetResultFromDataBase(TalleTor.LandevelEnums.SPName.TxnVoucherDelete.ToString(), vocherInfoXEle,
                                TalleTor.LandevelEnums.TransType.InsertIntoDeletedVouchersData.ToString());
                                #endregion
                                XElement cxElement = new XElement("Delete", new XElement("DeleteData", new XAttribute("MenuItemId", _fmData.MenuItemId),
                                new XAttribute("TransId", transId)));
                                string cresultMsg = dch.GetResultFromDataBase(spName, cxElement, TalleTor.LandevelEnums.TransType.DeleteVoucherDataUsingTransId.ToString());
                                if (string.IsNullOrEmpty(cresultMsg))
                                {
                                    DeletedVoucherDataSaveIntoAFile(_fmData.MenuItemId, transId);
                                    DeletionDataSavingIntoAFileProcess(resultMsg);
                                    result = 1;
                                    // The BRS details are removed only after the delete reply was
                                    // empty and both logs were written. It runs before the success
                                    // message is shown.
                                    RemoveBRSTransactionDetails(Convert.ToInt64(transId));
                                    msh.MessageBox(TalleTor.LandevelEnums.MessageType.Information, "Transaction Deleted Successfully.");
                                    if (_fmData.LastVoucherNo == vno) // Resetting LastVoucherNo Based on the Deleted Voucher No
                                        new TalleTor.Helpers.VoucherHelper().GetLastVoucherSeriesNo(_fmData);
                                }

                            }
                            else
                            {
                                result = 2;
                            }

                        }
                    }
                    else
                    {
                        msh.MessageBox(TalleTor.LandevelEnums.MessageType.Information, "Please enter valid Voucher No.");
                        result = 3;
                    }
                }
                else
                {
                    msh.MessageBox(TalleTor.LandevelEnums.MessageType.Information, "Please enter valid Voucher No.");
                    result = 3;
                }
            }
            catch { }
            return result;
        }
        #endregion


        /// <summary>
        /// Deletes with no OTP check, no confirmation and no return value. It reads TransId and VS
        /// from the root's attributes, as the accounting variant does. On success it only logs the
        /// TransId, and showMsg decides whether a success message is shown. It does not save the
        /// lookup XML through DeletionDataSavingIntoAFileProcess, and it does not reset
        /// LastVoucherNo.
        /// </summary>
        public void TransactionsDeletionProcessForParking(int MenuItemId, string vs, int vno, string spName, bool showMsg)
        {
            try
            {
                string resultMsg = string.Empty;
                XElement xElement = new XElement("Voucher", new XElement("VoucherData", new XAttribute("MenuItemId", MenuItemId), new XAttribute("VS", vs),
                new XAttribute("VN", vno)));
                resultMsg = dch.GetResultFromDataBase(spName, xElement, TalleTor.LandevelEnums.TransType.RetriveVoucherDataForDelete.ToString());
                if (!string.IsNullOrEmpty(resultMsg))
                {
                    var transXEle = XElement.Parse(resultMsg);

                    List<string> TransIds = new List<string>();
                    TransIds.Add(transXEle.Attribute("TransId").Value);

                    List<string> voucherSeries = new List<string>();
                    voucherSeries.Add(transXEle.Attribute("VS").Value);

                    string voucherSeries1 = string.Empty;
                    if (voucherSeries != null && voucherSeries.Count() > 0)
                    {
                        voucherSeries1 = voucherSeries[0];
                    }

                    string transId = string.Empty;
                    if (TransIds.Count() > 0)
                    {
                        transId = TransIds[0];
                    }

                    // An empty transId ends the method silently. Unlike the int variants, this
                    // method shows no "valid Voucher No." message.
                    if (!string.IsNullOrEmpty(transId))
                    {
                        // The label computed here is not shown, because this variant asks for no
                        // confirmation.
                        string vsWithCharector = vsdh.GetVoucherSeriesNoWithCharacter(voucherSeries1, vno);

                        #region => Adding into Deleted Vouchers File
                        XElement vocherInfoXEle = new TalleTor.Helpers.VoucherDataHelper().GetDeletedVoucherDataXElement(MenuItemId, voucherSeries1, vno,
                        Convert.ToInt64(transId));
                        vocherInfoXEle.Add(transXEle);
                        string resultMsg1 = dch.GetResultFromDataBase(TalleTor.LandevelEnums.SPName.TxnDeletedVouchers.ToString(), vocherInfoXEle,
                        TalleTor.LandevelEnums.TransType.InsertIntoDeletedVouchersData.ToString());
                        #endregion

                        XElement cxElement = new XElement("Delete", new XElement("DeleteData", new XAttribute("MenuItemId", MenuItemId),
                        new XAttribute("TransId", transId)));
                        string cresultMsg = dch.GetResultFromDataBase(spName, cxElement, TalleTor.LandevelEnums.TransType.DeleteVoucherDataUsingTransId.ToString());
                        // With showMsg false, a successful delete produces no visible output. A
                        // non-empty reply ends the method with nothing shown either way.
                        if (string.IsNullOrEmpty(cresultMsg))
                        {
                            DeletedVoucherDataSaveIntoAFile(MenuItemId, transId);
                            if (showMsg)
                                msh.MessageBox(TalleTor.LandevelEnums.MessageType.Information, "Transaction Deleted Successfully.");
                        }

                    }
                }
            }
            catch { }
        }

        #region => Transcation Deletion Process For Group CheckIn
        /// <summary>
        /// Same flow and codes as the accounting variant, including the BRS cleanup. It expects
        /// TransId and VS on a TransData child of the returned root. If that child is missing,
        /// Element returns null, the attribute access throws, and the catch returns 0.
        /// </summary>
        public int TransactionsDeletionProcessForGroupCheckIn(TalleTor.Constants.LandevelMenuItemData _fmData, string vs, int vno, string spName)
        {
            int result = 0;
            try
            {
                string resultMsg = string.Empty;
                XElement xElement = new XElement("Voucher", new XElement("VoucherData", new XAttribute("MenuItemId", _fmData.MenuItemId), new XAttribute("VS", vs),
                new XAttribute("VN", vno)));
                resultMsg = dch.GetResultFromDataBase(spName, xElement, TalleTor.LandevelEnums.TransType.RetriveVoucherDataForDelete.ToString());
                if (!string.IsNullOrEmpty(resultMsg))
                {
                    var transXEle = XElement.Parse(resultMsg);

                    List<string> TransIds = new List<string>();
                    TransIds.Add(transXEle.Element("TransData").Attribute("TransId").Value);

                    List<string> voucherSeries = new List<string>();
                    voucherSeries.Add(transXEle.Element("TransData").Attribute("VS").Value);

                    string voucherSeries1 = string.Empty;
                    if (voucherSeries != null && voucherSeries.Count() > 0)
                    {
                        voucherSeries1 = voucherSeries[0];
                    }

                    string transId = string.Empty;
                    if (TransIds.Count() > 0)
                    {
                        transId = TransIds[0];
                    }

                    if (!string.IsNullOrEmpty(transId))
                    {
                        if (GenerateOTPForDeletionOrEditionProcess(vs, vno, _fmData, true, null, null))
                        {
                            string vsWithCharector = vsdh.GetVoucherSeriesNoWithCharacter(voucherSeries1, vno);
                            if (msh.MessageBox(TalleTor.LandevelEnums.MessageType.Information, "Are you sure want to delete the transaction " + vsWithCharector, "Yes", "No"))
                            {
                                #region => Adding into Deleted Vouchers File
                                XElement vocherInfoXEle = new TalleTor.Helpers.VoucherDataHelper().GetDeletedVoucherDataXElement(_fmData.MenuItemId, voucherSeries1, vno,
                                Convert.ToInt64(transId));
                                // The whole lookup root, including its TransData child, is
                                // appended to the archive record.
                                vocherInfoXEle.Add(transXEle);
                                string resultMsg1 = dch.GetResultFromDataBase(TalleTor.LandevelEnums.SPName.TxnDeletedVouchers.ToString(), vocherInfoXEle,
                                TalleTor.LandevelEnums.TransType.InsertIntoDeletedVouchersData.ToString());
                                #endregion
                                XElement cxElement = new XElement("Delete", new XElement("DeleteData", new XAttribute("MenuItemId", _fmData.MenuItemId),
                                new XAttribute("TransId", transId)));
                                string cresultMsg = dch.GetResultFromDataBase(spName, cxElement, TalleTor.LandevelEnums.TransType.DeleteVoucherDataUsingTransId.ToString());
                                if (string.IsNullOrEmpty(cresultMsg))
                                {
                                    DeletedVoucherDataSaveIntoAFile(_fmData.MenuItemId, transId);
                                    DeletionDataSavingIntoAFileProcess(resultMsg);
                                    result = 1;
                                    RemoveBRSTransactionDetails(Convert.ToInt64(transId));
                                    msh.MessageBox(TalleTor.LandevelEnums.MessageType.Information, "Transaction Deleted Successfully.");
                                    if (_fmData.LastVoucherNo == vno) // Resetting LastVoucherNo Based on the Deleted Voucher No
                                        new TalleTor.Helpers.VoucherHelper().GetLastVoucherSeriesNo(_fmData);
                                }

                            }
                            else
                            {
                                result = 2;
                            }

                        }
                    }
                    else
                    {
                        msh.MessageBox(TalleTor.LandevelEnums.MessageType.Information, "Please enter valid Voucher No.");
                        result = 3;
                    }
                }
                else
                {
                    msh.MessageBox(TalleTor.LandevelEnums.MessageType.Information, "Please enter valid Voucher No.");
                    result = 3;
                }
            }
            catch { }
            return result;
        }
        #endregion

        #region => Transcation Deletion Process For Group CheckOut
        /// <summary>
        /// Like the group check-in flow, but it reads TransId and VS from root attributes and runs
        /// no Yes/No confirmation. It shows no success message either. A passed OTP check goes
        /// straight to archiving and deleting, so the possible codes are 0, 1 and 3, never 2.
        /// </summary>
        public int TransactionsDeletionProcessForGroupCheckOut(TalleTor.Constants.LandevelMenuItemData _fmData, string vs, int vno, string spName)
        {
            int result = 0;
            try
            {
                string resultMsg = string.Empty;
                XElement xElement = new XElement("Voucher", new XElement("VoucherData", new XAttribute("MenuItemId", _fmData.MenuItemId), new XAttribute("VS", vs),
                new XAttribute("VN", vno)));
                resultMsg = dch.GetResultFromDataBase(spName, xElement, TalleTor.LandevelEnums.TransType.RetriveVoucherDataForDelete.ToString());
                if (!string.IsNullOrEmpty(resultMsg))
                {
                    var transXEle = XElement.Parse(resultMsg);

                    List<string> TransIds = new List<string>();
                    TransIds.Add(transXEle.Attribute("TransId").Value);

                    List<string> voucherSeries = new List<string>();
                    voucherSeries.Add(transXEle.Attribute("VS").Value);

                    string voucherSeries1 = string.Empty;
                    if (voucherSeries != null && voucherSeries.Count() > 0)
                    {
                        voucherSeries1 = voucherSeries[0];
                    }

                    string transId = string.Empty;
                    if (TransIds.Count() > 0)
                    {
                        transId = TransIds[0];
                    }

                    if (!string.IsNullOrEmpty(transId))
                    {
                        // A failed OTP check is the only way this variant stops between finding
                        // the voucher and deleting it. That case returns 0.
                        if (GenerateOTPForDeletionOrEditionProcess(vs, vno, _fmData, true, null, null))
                        {
                                #region => Adding into Deleted Vouchers File
                                XElement vocherInfoXEle = new TalleTor.Helpers.VoucherDataHelper().GetDeletedVoucherDataXElement(_fmData.MenuItemId, voucherSeries1, vno,
                                Convert.ToInt64(transId));
                                vocherInfoXEle.Add(transXEle);
                                string resultMsg1 = dch.GetResultFromDataBase(TalleTor.LandevelEnums.SPName.TxnDeletedVouchers.ToString(), vocherInfoXEle,
                                TalleTor.LandevelEnums.TransType.InsertIntoDeletedVouchersData.ToString());
                                #endregion
                                XElement cxElement = new XElement("Delete", new XElement("DeleteData", new XAttribute("MenuItemId", _fmData.MenuItemId),
                                new XAttribute("TransId", transId)));
                                string cresultMsg = dch.GetResultFromDataBase(spName, cxElement, TalleTor.LandevelEnums.TransType.DeleteVoucherDataUsingTransId.ToString());
                                if (string.IsNullOrEmpty(cresultMsg))
                                {
                                    DeletedVoucherDataSaveIntoAFile(_fmData.MenuItemId, transId);
                                    DeletionDataSavingIntoAFileProcess(resultMsg);
                                    result = 1;
                                    // As in the other variants, the LastVoucherNo reset runs after
                                    // the BRS cleanup and only when the deleted number matches the
                                    // stored last number.
                                    RemoveBRSTransactionDetails(Convert.ToInt64(transId));
                                    if (_fmData.LastVoucherNo == vno) // Resetting LastVoucherNo Based on the Deleted Voucher No
                                        new TalleTor.Helpers.VoucherHelper().GetLastVoucherSeriesNo(_fmData);
                                }

                        }
                    }
                    else
                    {
                        msh.MessageBox(TalleTor.LandevelEnums.MessageType.Information, "Please enter valid Voucher No.");
                        result = 3;
                    }
                }
                else
                {
                    msh.MessageBox(TalleTor.LandevelEnums.MessageType.Information, "Please enter valid Voucher No.");
                    result = 3;
                }
            }
            catch { }
            return result;
        }
        #endregion

        #region => Transcation Deletion Process For Production Sales, Production Opening
        /// <summary>
        /// Two menu item ids are involved. menuItemId is used for the lookup, the archive and the
        /// delete. _fmData drives the OTP check and the LastVoucherNo reset. originalMenuitemId,
        /// together with any contra account found in the voucher header, decides whether the delete
        /// is blocked. Codes match the general overload.
        /// </summary>
        public int TransactionsDeletionProcessForProductionSalesinvoicesAndCaptiveInvoices(TalleTor.Constants.LandevelMenuItemData _fmData, int menuItemId, string vs, int vno, string spName, List<string> tableNamesList, long originalMenuitemId)
        {
            int result = 0;
            try
            {
                string resultMsg = string.Empty;
                XElement xElement = new XElement("Voucher", new XElement("VoucherData", new XAttribute("MenuItemId", menuItemId), new XAttribute("VS", vs),
                new XAttribute("VN", vno)));
                resultMsg = dch.GetResultFromDataBase(spName, xElement, TalleTor.LandevelEnums.TransType.RetriveVoucherDataForDelete.ToString());
                // commonMstData starts as a fresh instance. It is replaced only when a header
                // element carries ContraAccountId, so its Id reflects either that lookup or the
                // default instance.
                PrivoLia.CommonMstData commonMstData = new PrivoLia.CommonMstData();
                if (!string.IsNullOrEmpty(resultMsg))
                {
                    XElement transXEle = XElement.Parse(resultMsg);
                    // This walks root, then each child, then any element named Header, then the
                    // Header's children. Every header child with a ContraAccountId triggers a
                    // fetch. When there are several, the last one visited wins.
                    foreach (XElement v in transXEle.Elements())
                    {
                        foreach (XElement v1 in v.Elements())
                        {
                            if (v1.Name.ToString() == "Header")
                            {
                                foreach (XElement hdr in v1.Elements())
                                {
                                    if (hdr.Attribute("ContraAccountId") != null)
                                        commonMstData = lh.GetMasterDataFromDataBaseUsingMstId(hdr.Attribute("ContraAccountId").Value);
                                }
                            }
                        }
                    }

                    string transId = string.Empty;
                    string voucherSeries = string.Empty;
                    // Both of the first two branches leave transId empty, which leads to code 3
                    // and the "Please enter valid Voucher No." message. The first blocks when Id
                    // is 0 and the original menu item is SIProduction. The second blocks when Id
                    // is above 0 and it is COpening. For example, a COpening voucher whose header
                    // names an existing contra account is refused, while an SIProduction voucher
                    // with that same account proceeds.
                    if (commonMstData.Id == 0 && originalMenuitemId == Convert.ToInt32(TalleTor.LandevelEnums.MenuItemId.SIProduction))
                    {
                    }
                    else if (commonMstData.Id > 0 && originalMenuitemId == Convert.ToInt32(TalleTor.LandevelEnums.MenuItemId.COpening))
                    {
                    }
                    else
                    {
                        // In the allowed case, the Voucher children are read the same way as in
                        // the general overload, with the first TransId and the first VS taken.
                        List<string> TransIds = transXEle.Elements("Voucher")
                                             .Select(x => x.Attribute("TransId").Value)
                                             .ToList();

                        List<string> voucherSeries1 = transXEle.Elements("Voucher")
                                         .Select(x => x.Attribute("VS").Value)
                                         .ToList();

                        if (voucherSeries1 != null && voucherSeries1.Count() > 0)
                        {
                            voucherSeries = voucherSeries1[0];
                        }

                        if (TransIds.Count() > 0)
                        {
                            transId = TransIds[0];
                        }
                    }

                    if (!string.IsNullOrEmpty(transId))
                    {
                        if (GenerateOTPForDeletionOrEditionProcess(vs, vno, _fmData, true, null, null))
                        {
                            string vsWithCharector = vsdh.GetVoucherSeriesNoWithCharacter(voucherSeries, vno);
                            if (msh.MessageBox(TalleTor.LandevelEnums.MessageType.Information, "Are you sure want to delete the transaction " + vsWithCharector, "Yes", "No"))
                            {
                                #region => Adding into Deleted Vouchers File
                                // The archive record and the delete request below both use
                                // menuItemId, not _fmData.MenuItemId.
                                XElement vocherInfoXEle = new TalleTor.Helpers.VoucherDataHelper().GetDeletedVoucherDataXElement(menuItemId, voucherSeries, vno,
                                Convert.ToInt64(transId));
                                vocherInfoXEle.Add(transXEle);
                                string resultMsg1 = dch.GetResultFromDataBase(TalleTor.LandevelEnums.SPName.TxnDeletedVouchers.ToString(), vocherInfoXEle,
                                TalleTor.LandevelEnums.TransType.InsertIntoDeletedVouchersData.ToString());
                                #endregion
                                XElement cxElement = new XElement("Delete", new XElement("DeleteData", new XAttribute("MenuItemId", menuItemId),
                                new XAttribute("TransId", transId)));
                                string cresultMsg = dch.GetResultFromDataBase(spName, cxElement, TalleTor.LandevelEnums.TransType.DeleteVoucherDataUsingTransId.ToString());
                                if (string.IsNullOrEmpty(cresultMsg))
                                {
                                    DeletedVoucherDataSaveIntoAFile(menuItemId, transId);
                                    DeletionDataSavingIntoAFileProcess(resultMsg);
                                    result = 1;
                                    msh.MessageBox(TalleTor.LandevelEnums.MessageType.Information, "Transaction Deleted Successfully.");
                                    if (_fmData.LastVoucherNo == vno) // Resetting LastVoucherNo Based on the Deleted Voucher No
                                        new TalleTor.Helpers.VoucherHelper().GetLastVoucherSeriesNo(_fmData);
                                }

                            }
                            else
                            {
                                result = 2;
                            }
                        }
                    }
                    else
                    {
                        // Reached for a blocked production or opening case as well as for a lookup
                        // without a TransId. Both show the same message and return 3.
                        msh.MessageBox(TalleTor.LandevelEnums.MessageType.Information, "Please enter valid Voucher No.");
                        result = 3;
                    }
                }
                else
                {
                    msh.MessageBox(TalleTor.LandevelEnums.MessageType.Information, "Please enter valid Voucher No.");
                    result = 3;
                }
            }
            catch { }
            return result;
        }
        #endregion
    }
}
