/*
 * Loads the unpaid KOT bills for a selected table or room, fills the view model with them, and
 * saves or updates the collection voucher that settles them. GettingKOTBillData asks a stored
 * procedure for the pending bills, keeps the raw bill elements in itemWiseBillXelement, and has
 * the view model fill the header, body and footer. SaveTransaction then sends an XML payload that
 * GetXElementForSave (or the tender variant) builds from the view model. It goes through
 * SaveMechanism for a new voucher or UpdateMechanism in edit mode. When bills are charged to a
 * room, SaveRoomServices or UpdateRoomServices first posts one room service voucher per matching
 * bill, reusing the stored bill elements. Shared fields such as voucherNo, _voucherSeries,
 * _voucherSeries1, newCard and isCollAssignedToRoom carry state between these steps, so the call
 * order matters.
 */
using Newtonsoft.Json;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Xml.Linq;
using System.Windows.Controls.Primitives;
using PrivoLia;
using GarlaRex.ControlFactory;
using GarlaRex.Helpers;
using FensaLia;
using TalleTor;
using TalleTor.Constants;
using TalleTor.Helpers;
using TalleTor.Rules;
using ValdaVio;
using RalbeFen;
using LoginUserOptions = TalleTor.Constants.LoginUserOptions;

namespace RalbeFen
{
    public partial class KOTBillCollections : UserControl, ITransaction
    {
        /// <summary>
        /// Sends the current user role and the KOT bill collection menu id to the section user role
        /// procedure and turns each child element of the reply into a PartyMstData. An empty reply
        /// gives an empty list.
        /// </summary>
        public List<PartyMstData> GetSectionUserRoleWiseTableList()
        {
            List<PartyMstData> tableLst = new List<PartyMstData>();

            XElement xele = new XElement(LandevelEnums.Mst.Mst.ToString(), new XElement(LandevelEnums.Mst.MstData.ToString(),
                                        new XAttribute(LandevelEnums.BaseData.UserRoleId.ToString(), LoginUserSession._userRoleId),
                                        new XAttribute(LandevelEnums.MstColumns.MenuItemId.ToString(), Convert.ToInt32(LandevelEnums.MenuItemId.KOTBillCollection))));

            string Str = dch.GetResultFromDataBase(LandevelEnums.SPName.SP_GetSectionUserRoleMst.ToString(), xele, LandevelEnums.TransType.SectionUserRoleMst.ToString());

            if (!String.IsNullOrEmpty(Str))
            {
                XElement MstXEle = XElement.Parse(Str);

                foreach (XElement ele in MstXEle.Elements())
                {
                    PartyMstData tableObj = new PartyMstData();

                    // MstId, Name, TypeId, Code, Description and Inactive are read without null
                    // checks. If one of these attributes is missing, .Value throws
                    // NullReferenceException. A non-numeric value in a converted field throws
                    // FormatException.
                    tableObj.BaseData.Id = Convert.ToInt64(ele.Attribute(PrivoLia.PartyMstData.MstId.ToString()).Value);
                    tableObj.BaseData.Name = ele.Attribute(PrivoLia.PartyMstData.Name.ToString()).Value;
                    tableObj.BaseData.TypeId = Convert.ToInt32(ele.Attribute(PrivoLia.PartyMstData.TypeId.ToString()).Value);
                    tableObj.BaseData.Code = ele.Attribute(PrivoLia.PartyMstData.Code.ToString()).Value;
                    tableObj.BaseData.Description = ele.Attribute(PrivoLia.PartyMstData.Description.ToString()).Value;
                    tableObj.BaseData.Inactive = Convert.ToInt32(ele.Attribute(PrivoLia.PartyMstData.Inactive.ToString()).Value);

                    if (ele.Attribute(PrivoLia.PartyMstData.PriceListId.ToString()) != null)
                    {
                        tableObj.PreferencesData.PriceList = lh.GetCommonMstData(ele.Attribute(PrivoLia.PartyMstData.PriceListId.ToString()).Value);
                    }
                    if (ele.Attribute(PrivoLia.PartyMstData.TemporaryTable.ToString()) != null)
                    {
                        // The TemporaryTable attribute is stored in DueDays. A non-zero value
                        // switches on the DivisionId handling below.
                        tableObj.PreferencesData.DueDays = Convert.ToInt32(ele.Attribute(PrivoLia.PartyMstData.TemporaryTable.ToString()).Value);
                    }
                    if (tableObj.PreferencesData.DueDays != 0)
                    {
                        if (ele.Attribute(PrivoLia.PartyMstData.DivisionId.ToString()) != null)
                        {
                            // Only a positive DivisionId changes the row. For example, Name "T1"
                            // with TemporaryTable "1" and DivisionId "3" becomes "T1 3" with
                            // Transporter.RoleId 3. DivisionId "0" leaves the name unchanged.
                            if (Convert.ToInt32(ele.Attribute(PrivoLia.PartyMstData.DivisionId.ToString()).Value) > 0)
                            {
                                tableObj.BaseData.Name = tableObj.BaseData.Name + " " + ele.Attribute(PrivoLia.PartyMstData.DivisionId.ToString()).Value;
                                tableObj.PreferencesData.Transporter.RoleId = Convert.ToInt32(ele.Attribute(PrivoLia.PartyMstData.DivisionId.ToString()).Value);
                            }
                        }
                    }

                    tableLst.Add(tableObj);
                }
            }
            return tableLst;
        }



        /// <summary>
        /// Pressing Enter in the table combo loads the pending bills for the chosen table or room.
        /// Other keys do nothing here.
        /// </summary>
        private void comboTableNo_KeyDown(object sender, System.Windows.Input.KeyEventArgs e)
        {
            if (e.Key == System.Windows.Input.Key.Return)
            {
               GettableWiseKOTBillData();
            }
        }



        /// <summary>
        /// Clears the previous bill's waiter, remarks, customer details, bill number, cash and card
        /// amounts, instrument fields and body rows, then reloads. Clearing first stops values from
        /// the last table from mixing into the new one. If neither a table nor a room id is
        /// positive, it only warns, and the wording depends on IsRoom.
        /// </summary>
        private void GettableWiseKOTBillData()
        {
            if(_viewModel._headerData.TableNo.BaseData.Id >0 || _viewModel._headerData.Room.Id>0)
            { 
                _viewModel._headerData.Waiter = null;
                _viewModel._headerData.Remarks = string.Empty;
                _viewModel._headerData.Mobile = string.Empty;
                _viewModel._headerData.CustomerName = string.Empty;
                _viewModel._bodyData.BillNo = string.Empty;
                _viewModel._KOTBillCollectionSummaryData.Cash = decimal.Zero;
                _viewModel._KOTBillCollectionSummaryData.Card = decimal.Zero;
                _viewModel._KOTBillCollectionSummaryData.InstrumentNo = string.Empty;
                _viewModel._KOTBillCollectionSummaryData.InstrumentDetails = string.Empty;
                _viewModel._bodyDataSource.Clear();
                
                GettingKOTBillData();
            }
            else
            {
                if (_viewModel._headerData.IsRoom == 0)
                {
                    msh.MessageBox(LandevelEnums.MessageType.Warning, "Please Select the Table");
                }
                else
                {
                    msh.MessageBox(LandevelEnums.MessageType.Warning, "Please Select the Room");
                }
              
            }
        }
       

        /// <summary>
        /// Queries the pending bills for the current table or room and split, then fills the view
        /// model in a set order. The header and body must be filled before
        /// UpdateFooterDataKOTBillCollection totals them. AssignBillValueToCash then reads those
        /// totals.
        /// </summary>
        public void GettingKOTBillData()
        {
            int splitId = 0;

            // A Split.Id of 0 falls back to MultiSplit. For example, Split.Id 0 and MultiSplit 2
            // send SplitId 2, while Split.Id 5 sends 5.
            if (_viewModel._headerData.Split.Id == 0)
                splitId = _viewModel._headerData.MultiSplit;
            else
                splitId= Convert.ToInt32(_viewModel._headerData.Split.Id);

            long tableIdRoomID = 0;

            // IsRoom 0 sends the table id and IsRoom 1 sends the room id. Any other IsRoom value
            // sends 0.
            if(_viewModel._headerData.IsRoom==0)
                tableIdRoomID = _viewModel._headerData.TableNo.BaseData.Id;

            if (_viewModel._headerData.IsRoom == 1)
                tableIdRoomID = _viewModel._headerData.Room.Id;

            XElement xeleForKOTBillSearch = new XElement(LandevelEnums.Trans.Trans.ToString(), new XElement(LandevelEnums.Trans.TransData.ToString(),
            new XAttribute(LandevelEnums.TableData.MenuItemId.ToString(), Convert.ToInt32(LandevelEnums.MenuItemId.KOTBillCollection)),
            new XAttribute(LandevelEnums.Trans.TableNoId.ToString(), tableIdRoomID),
            new XAttribute(LandevelEnums.BaseData.SplitId.ToString(),splitId)));

            string str = dch.GetResultFromDataBase(LandevelEnums.SPName.SP_GetKOTBillCollectionData.ToString(), xeleForKOTBillSearch, LandevelEnums.TransType.KOTBillCollection.ToString());

            if (!string.IsNullOrEmpty(str))
            {
                XElement xele = XElement.Parse(str);

                // The raw bill elements are kept for SaveRoomServices and UpdateRoomServices,
                // which match them to body rows by BillNo. A reply with no child elements leaves
                // the earlier list in place.
                if (xele != null && xele.HasElements)
                {
                    itemWiseBillXelement = xele.Elements().ToList<XElement>();
                }

                _viewModel.FillHeaderDataForCollection(xele);
                _viewModel.FillBodyDataForKOTBillColl(xele);
                _viewModel.UpdateFooterDataKOTBillCollection();
                AssignBillValueToCash();
            }
            else
            {
                // With no reply, the footer is still recomputed so that totals from the cleared
                // body show zero before the warning.
                _viewModel.UpdateFooterDataKOTBillCollection();
                msh.MessageBox(LandevelEnums.MessageType.Warning, "There are No Pending Bills");
            }
           
            comboTableNo.Focus();
        }



        /// <summary>
        /// Pre-fills the payment amounts from the footer totals. When the bills go to a room, both
        /// cash and card are zeroed. With multi-currency payments on, nothing is changed. A credit
        /// bill also zeroes both. Otherwise cash is set to the bill value minus the redeemed value,
        /// for example 500 - 50 = 450, and card is left as it is.
        /// </summary>
        void AssignBillValueToCash()
        {
            if (_viewModel._KOTBillCollectionSummaryData.Room != null && _viewModel._KOTBillCollectionSummaryData.Room.Id > 0)
            {
                _viewModel._KOTBillCollectionSummaryData.Cash = decimal.Zero;
                _viewModel._KOTBillCollectionSummaryData.Card = decimal.Zero;
            }
            else
            {
                if (LoginUserOptions.EnableMultiCurrencyPayments == false)
                {
                    if (_viewModel._headerData.IsCreditBill == 0)
                        _viewModel._KOTBillCollectionSummaryData.Cash = _viewModel._KOTBillCollectionSummaryData.BillValue - _viewModel._KOTBillCollectionSummaryData.RedimValue;
                    else
                    {
                        _viewModel._KOTBillCollectionSummaryData.Cash = decimal.Zero;
                        _viewModel._KOTBillCollectionSummaryData.Card = decimal.Zero;
                    }
                }
            }
        }




        public int TransID { get; set; }
        public string TransName { get; set; }

        /// <summary>
        /// Refreshes _pendingId for the branch first, then saves or updates. SaveMechanism and
        /// UpdateMechanism return bool, so Convert.ToInt32 gives 1 on success and 0 on failure, not
        /// the voucher number. On success the screen is cleared for the next table, newCard is
        /// reset and the party combo is enabled again.
        /// </summary>
        public int SaveTransaction()
        {
            int voucherNo = 0;
            _viewModel._pendingId = ch.GetPendingIdForARequiredBranchAndUserId(_viewModel._headerData.Branch.Id);

            if (!editMode)
            {
                voucherNo = Convert.ToInt32(SaveMechanism(false));
            }
            else
            {
                // After a successful update, edit mode and the room-assignment flag are reset
                // before RefreshTransaction. This way the next save is treated as a new voucher.
                voucherNo = Convert.ToInt32(UpdateMechanism(false));
                if (voucherNo > 0)
                {
                    editMode = false;
                    isCollAssignedToRoom = false;
                    RefreshTransaction();
                }
            }
            if (voucherNo > 0)
            {
                TableListRefressProcess();
                _viewModel.HeaderClearingProcess();
                _viewModel.DataGridClearingProcess();
                SetColorToTheLastVoucherNo();
                newCard = false;
                comboParty.IsEnabled = true;
            }
            comboTableNo.Focus();
            return voucherNo;
        }

        /// <summary>
        /// Shows the last voucher as series plus number. It reads the _fmData values that
        /// SaveMechanism writes after a successful save.
        /// </summary>
        void SetColorToTheLastVoucherNo()
        {
            _viewModel._headerData.LastVNo = vsd.GetVoucherSeriesNoWithCharacter(_fmData.LastVoucherSeries, _fmData.LastVoucherNo);

            vsd.VoucherSeriesDisplay(_viewModel._headerData.LastVNo, 0);
        }




        /// <summary>
        /// Updates an edited voucher. Both validations run up front, so LoyalityPointsValidation
        /// can set newCard even when the transaction is not valid. At least one body row must be
        /// selected (Select == 1). VoucherEditInsertionProcess and room service changes run before
        /// the main update call.
        /// </summary>
        private bool UpdateMechanism(bool printMode)
        {
            bool result = false;
            bool isValidTransaction = ValidTransaction();
            bool isLoyaltvCardNoAssignedCorrectly = LoyalityPointsValidation();

            if (isValidTransaction)
            {
                if (isLoyaltvCardNoAssignedCorrectly)
                {

                    List<KOTBodyData> array = _viewModel._bodyDataSource.Where(x => x.Select.Equals(1)).ToList();
                    if (array != null && array.Count > 0)
                    {
                        ch.VoucherEditInsertionProcess(_fmData, editedVoucherSeries, editedVoucherNo, _viewModel._transId, LandevelEnums.SPName.SP_GetData.ToString());
                        UpdateRoomServices();
                        string str = string.Empty;

                        XElement xele = new XElement(LandevelEnums.Trans.Data.ToString());

                        // Multi-currency setups send the tender payload to a separate procedure.
                        // Both paths use the Update transaction type.
                        if (LoginUserOptions.EnableMultiCurrencyPayments)
                        {
                            xele = GetXElementForSaveForTender();
                            str = dch.GetResultFromDataBase(LandevelEnums.SPName.SP_MultiCurrencyTenderBillSettelment.ToString(), xele, LandevelEnums.TransType.Update.ToString());
                        }
                        else
                        {
                            xele = GetXElementForSave();
                            str = dch.GetResultFromDataBase(LandevelEnums.SPName.SP_KOTBillCollection.ToString(), xele, LandevelEnums.TransType.Update.ToString());
                        }



                        // An update counts as successful only when the procedure returns an empty
                        // string. This differs from SaveMechanism, which expects a positive
                        // voucher number.
                        if (string.IsNullOrEmpty(str))
                        {
                            if (printMode)
                            {
                                // In print mode, the edited series and number are copied into the
                                // fields that hold the current voucher, so later printing uses the
                                // edited voucher.
                                _voucherSeries = editedVoucherSeries;
                                voucherNo = editedVoucherNo;
                            }
                            result = true;
                            string voucher = vsd.GetVoucherSeriesNoWithCharacter(editedVoucherSeries, editedVoucherNo);
                            _viewModel._transId = 0;
                            if (ch.IsSaveMsgPromtTobeShow(printMode))
                            {
                                msh.MessageBox(LandevelEnums.MessageType.Warning, string.Format("Transaction '{0}' updated successfully.", voucher));

                            }
                            if (sendSMS)
                            {
                                new SMSHelper().SMSProcess(_fmData, _viewModel._headerData, _viewModel._KOTBillCollectionSummaryData);
                            }
                            // listAllSaved is set only when every body row was selected. Partial
                            // selections leave it unchanged.
                            if (array.Count.Equals(_viewModel._bodyDataSource.ToList().Count))
                            {
                                listAllSaved = true;
                            }
                        }
                    }
                    else
                    {
                        msh.MessageBox(LandevelEnums.MessageType.Error, "Please Select Atlest One Bill.");
                    }
                }
                else
                {
                    msh.MessageBox(LandevelEnums.MessageType.Error, "The Given LCardNo is Not Assigned To This Party.");
                }
            }
            return result;
        }

        /// <summary>
        /// Reconciles room service vouchers during an edit by comparing the current
        /// AssignBillToRoom with isCollAssignedToRoom, which records whether the saved collection
        /// was already assigned to a room. If it is still assigned, existing services are updated.
        /// If it is now unassigned, they are deleted. If it is newly assigned, new services are
        /// created. If neither was assigned, nothing happens.
        /// </summary>
        void UpdateRoomServices()
        {
            bool b = false;
            if (_viewModel._KOTBillCollectionSummaryData.AssignBillToRoom == 1 && _viewModel._KOTBillCollectionSummaryData.Room != null
                && _viewModel._KOTBillCollectionSummaryData.Room.Id > 0 && isCollAssignedToRoom)
            {
                // Each stored bill element is matched to body rows by BillNo, with no check on
                // Select. Every match sends its own Update call to SP_BT.
                foreach (XElement xele in itemWiseBillXelement)
                {
                    foreach (KOTBodyData data in _viewModel._bodyDataSource)
                    {
                        if (xele.Attribute(LandevelEnums.Trans.BillNo.ToString()).Value == data.BillNo)
                        {
                            XElement xeleUpdate = GetServicesXElementForSave(xele, data);
                            string str = dch.GetResultFromDataBase(LandevelEnums.SPName.SP_BT.ToString(), xeleUpdate, LandevelEnums.TransType.Update.ToString());
                            int outValue = 0;
                            b = Int32.TryParse(str, out outValue);
                            // A positive integer reply is recorded, together with _voucherSeries1,
                            // as the last voucher on the RoomKOTService menu data.
                            if (b && outValue > 0)
                            {
                                TalleTor.Constants.LandevelMenuItemData _fmData1 = lh.GetLandevelMenuItemData(Convert.ToInt32(LandevelEnums.MenuItemId.RoomKOTService));
                                _fmData1.LastVoucherSeries = _voucherSeries1;
                                _fmData1.LastVoucherNo = outValue;
                            }
                        }
                    }
                }
            }
            else if (_viewModel._KOTBillCollectionSummaryData.AssignBillToRoom == 0 && isCollAssignedToRoom)
            {
                DeleteRoomServicesAssigned();
            }

            else if (isCollAssignedToRoom == false && _viewModel._KOTBillCollectionSummaryData.AssignBillToRoom == 1 && _viewModel._KOTBillCollectionSummaryData.Room != null
                && _viewModel._KOTBillCollectionSummaryData.Room.Id > 0)
            {
                GetKOTBillsAndAssignThemToRoom();
            }
        }



        /// <summary>
        /// Rebuilds the item-wise room service data for a collection that was saved without a room.
        /// It then posts new service vouchers through the same path as a fresh save. The order
        /// matters because SaveRoomServices reads what the first call prepares.
        /// </summary>
        void GetKOTBillsAndAssignThemToRoom()
        {
            GetRoomServicesItemWiseAtEditModeWhenInitiallyCollNotAssignedToRoom();
            SaveRoomServices();
        }

        /// <summary>
        /// Sends one delete request per body row, keyed by that row's ServiceTransId, regardless of
        /// Select. The procedure's reply is not checked.
        /// </summary>
        void DeleteRoomServicesAssigned()
        {
            foreach (KOTBodyData data in _viewModel._bodyDataSource)
            {
                XElement xeleDel = new XElement("Delete", new XElement(LandevelEnums.TransData.DeleteData.ToString(),
                                   new XAttribute(LandevelEnums.BaseData.ServiceTransId.ToString(), data.ServiceTransId),
                                   new XAttribute(LandevelEnums.TransData.ServiceMenuItemId.ToString(), Convert.ToInt32(LandevelEnums.MenuItemId.RoomKOTService))));
                string serviceDelResult = dch.GetResultFromDataBase(LandevelEnums.SPName.SP_GetData.ToString(), xeleDel, LandevelEnums.TransType.RoomServiceDeleteVoucher.ToString());
            }
        }

        /// <summary>
        /// Runs a chain of checks and stops at the first one that fails, showing one message and
        /// returning false. The chain covers table or room presence for the current mode, a branch
        /// and at least one body row, the posting accounts, required header and summary fields, the
        /// collection amount, the credit limit, the loyalty account, a non-zero PendingId on every
        /// row, and pendings not yet executed (skipped in edit mode).
        /// </summary>
        public bool EnteredDataIsValid()
        {
            // The && binds tighter than ||, so this reads as (table mode with TableNo set) or
            // (room mode with Room set). An IsRoom value other than 0 or 1 returns false without a
            // message.
            if (_viewModel._headerData.IsRoom.Equals(0) && _viewModel._headerData.TableNo != null || _viewModel._headerData.IsRoom.Equals(1) && _viewModel._headerData.Room != null)
            {
                bool headerDataIsValid = (_viewModel._headerData.Branch.Id > 0 && ((_viewModel._headerData.IsRoom.Equals(0) && _viewModel._headerData.TableNo.BaseData.Id > 0) || 
                    (_viewModel._headerData.IsRoom.Equals(1) && _viewModel._headerData.Room.Id > 0)) && _viewModel._bodyDataSource.Count > 0);

                if (headerDataIsValid)
                {
                    if (_viewModel._headerData.Party != null && _viewModel._headerData.SalesAccount != null && _viewModel._headerData.VATAccount != null
                        && _viewModel._headerData.RoundoffAccount != null && _viewModel._headerData.STAccount != null)
                    {

                        // Every account id must be positive. For example, a VATAccount with Id 0
                        // gives the generic header message.
                        if (_viewModel._headerData.Party.Id > 0 && _viewModel._headerData.SalesAccount.Id > 0 && _viewModel._headerData.VATAccount.Id > 0
                       && _viewModel._headerData.RoundoffAccount.Id > 0 && _viewModel._headerData.STAccount.Id > 0 && _viewModel._headerData.EdCessAccount.Id > 0
                        && _viewModel._headerData.SHEdCessAccount.Id > 0)
                        {
                            bool bln1 = ch.DoUserRequiredHeaderValidation(wpHeader);
                            if (bln1)
                            {
                                bool bln = ch.DoUserRequiredHeaderValidation(wpBody);
                                if (bln)
                                {
                                    if (_viewModel.CollectionValidation())
                                    {
                                        if (CreditLimtValidation())
                                        {
                                            if (ValidationForLoyalityAccount())
                                            {
                                                // Any row with PendingId 0 blocks saving, because
                                                // the pending set-off data is built from those ids.
                                                if (_viewModel._bodyDataSource.Where(x => x.PendingId == 0).Count() == 0)
                                                {
                                                    // In edit mode the already-executed pendings check
                                                    // is skipped, because the edited voucher itself
                                                    // executed them.
                                                    if (_viewModel.CheckPendingsExecuted((int)LandevelEnums.LandevelType.BillSettlement) || editMode)
                                                    {
                                                        return true;
                                                    }
                                                    msh.MessageBox(LandevelEnums.MessageType.Warning, "Pendings Are Already Executed.");
                                                }
                                                else
                                                {
                                                    msh.MessageBox(LandevelEnums.MessageType.Warning, "Pending(s) are not getting properly please refresh the screen.");
                                                }
                                            }
                                            else
                                            {
                                                msh.MessageBox(LandevelEnums.MessageType.Warning, "Please Select Loyality Account.");
                                                comboLoyalityAccount.Focus();
                                            }
                                        }
                                        else
                                        {
                                            msh.MessageBox(LandevelEnums.MessageType.Warning, "Transaction could not be saved because " + _viewModel._headerData.Party.Name + " your credit limit exceeded");
                                        }
                                    }
                                    else
                                    {
                                        msh.MessageBox(LandevelEnums.MessageType.Warning, "Collection should not be less than Bill Value.");
                                    }
                                }
                                else
                                {
                                    msh.MessageBox(LandevelEnums.MessageType.Warning, "Please enter the required fields in Summary.");
                                }
                            }
                            else
                            {
                                msh.MessageBox(LandevelEnums.MessageType.Warning, "Please enter the required fields in Header.");
                            }

                        }
                        else
                        {
                            msh.MessageBox(LandevelEnums.MessageType.Warning, "Enter the Required Header Values");
                        }
                    }
                    else
                    {
                        msh.MessageBox(LandevelEnums.MessageType.Warning, "Enter the Required Header Values");
                    }
                }
                else if (_viewModel._headerData.TableNo.BaseData.Id <= 0 || _viewModel._headerData.Room.Id <= 0)
                {
                    if (_viewModel._headerData.IsRoom == 0)
                    {
                        msh.MessageBox(LandevelEnums.MessageType.Warning, "Please Select the Table");
                    }
                    else if (_viewModel._headerData.IsRoom == 1)
                    {
                        msh.MessageBox(LandevelEnums.MessageType.Warning, "Please Select the Room");
                    }
                }
            }
            return false;
        }

        /// <summary>
        /// Fails only when loyalty points are enabled, some value is being redeemed and no loyalty
        /// account with Id of at least 1 is chosen. Every other case passes.
        /// </summary>
        bool ValidationForLoyalityAccount()
        {
            if (LoginUserOptions.EnableLoyalityPoints)
            {
                if (_viewModel._KOTBillCollectionSummaryData.RedimValue > decimal.Zero)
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
        /// Applies only to credit bills when the hotel credit limit option is on. Party balance is
        /// fetched fresh each time. The remaining limit is limit - (balance - editedFooterBalance +
        /// bill value). For example, 10000 - (8000 - 0 + 2500) = -500 fails. When editing with
        /// editedFooterBalance 1500, it becomes 10000 - 9000 = 1000 and passes.
        /// </summary>
        public bool CreditLimtValidation()
        {
            if (_viewModel._headerData.IsCreditBill == 1 && (LoginUserOptions.DoNotSaveTransactionIfCreditLimitExceededInHotel == true))
            {
                _viewModel._headerData.PartyBalance = new MasterPropertiesHelper().GetAccountBalanceData(_viewModel._headerData.Party.Id);

                decimal balance = _viewModel._headerData.PartyCreditLimit - (_viewModel._headerData.PartyBalance - editedFooterBalance + _viewModel._KOTBillCollectionSummaryData.BillValue);

                if (balance < 0)
                {
                    return false;
                }
            }
            return true;
        }

        /// <summary>
        /// Saves a new voucher. After the validations, the cash/card dialog can cancel the save
        /// without any message. Room services are posted before the main voucher, so those calls
        /// see the _voucherSeries left from the previous save.
        /// </summary>
        private bool SaveMechanism(bool printMode)
        {
            bool result = false;
            bool isValidTransaction = ValidTransaction();
            bool isLoyaltvCardNoAssignedCorrectly = LoyalityPointsValidation();

            if (isValidTransaction)
            {
                if (isLoyaltvCardNoAssignedCorrectly)
                {
                    if (ShowCashOrCardOnSaveAndPrint())
                    {
                        List<KOTBodyData> array = _viewModel._bodyDataSource.Where(x => x.Select.Equals(1)).ToList();
                        if (array != null && array.Count > 0)
                        {
                            SaveRoomServices();
                            // The trans id is the branch's current id plus one. It is fetched
                            // after the room services, because each service row also takes an id
                            // the same way.
                            _viewModel._transId = ch.GetTransIdForARequiredBranchAndUserId(_viewModel._headerData.Branch.Id) + 1;
                            if (array.Count.Equals(_viewModel._bodyDataSource.ToList().Count))
                            {
                                listAllSaved = true;
                            }
                            string str = string.Empty;
                            XElement xele = new XElement(LandevelEnums.Trans.Data.ToString());
                            if (LoginUserOptions.EnableMultiCurrencyPayments)
                            {
                                xele = GetXElementForSaveForTender();
                                str = dch.GetResultFromDataBase(LandevelEnums.SPName.SP_MultiCurrencyTenderBillSettelment.ToString(), xele, LandevelEnums.TransType.BT.ToString());
                            }
                            else
                            {
                                xele = GetXElementForSave();
                                str = dch.GetResultFromDataBase(LandevelEnums.SPName.SP_KOTBillCollection.ToString(), xele, LandevelEnums.TransType.BT.ToString());
                            }
                            // The procedure's reply is parsed into the voucherNo field. Only a
                            // positive integer counts as success. A non-numeric or zero reply
                            // shows the check-values error.
                            result = Int32.TryParse(str, out voucherNo) && voucherNo > 0;

                            if (result && voucherNo > 0)
                            {
                                _viewModel._headerData.LastVNo = vsd.GetVoucherSeriesNoWithCharacter(_voucherSeries, voucherNo);

                                if (ch.IsSaveMsgPromtTobeShow(printMode))
                                {
                                    msh.MessageBox(LandevelEnums.MessageType.Warning, "Transaction saved successfully with VoucherNo " + _viewModel._headerData.LastVNo);
                                }
                                
                                if (sendSMS)
                                {
                                    new SMSHelper().SMSProcess(_fmData, _viewModel._headerData, _viewModel._KOTBillCollectionSummaryData);
                                }
                                vsd.VoucherSeriesDisplay(_viewModel._headerData.LastVNo, 0);
                                // These values feed SetColorToTheLastVoucherNo, which runs after
                                // SaveTransaction sees success.
                                _fmData.LastVoucherSeries = _voucherSeries;
                                _fmData.LastVoucherNo = voucherNo;
                            }
                            else if (!result)
                            {
                                msh.MessageBox(LandevelEnums.MessageType.Error, "Please check the entered values.");
                            }
                        }
                        else
                        {
                            msh.MessageBox(LandevelEnums.MessageType.Error, "Please Select Atlest One Bill.");
                        }
                    }
                }
                else
                {
                    msh.MessageBox(LandevelEnums.MessageType.Error, "The Given LCardNo is Not Assigned To This Party.");
                }
            }
            return result;
        }

        /// <summary>
        /// Asks for cash or card only when IsSPOSAP is 1 and the bill is not credit. Choosing card
        /// marks every body row ByCard = 1. ToList is needed because Select is lazy and would
        /// otherwise never run. Cancelling or choosing neither returns false.
        /// </summary>
        bool ShowCashOrCardOnSaveAndPrint()
        {
            if (_viewModel._headerData.IsSPOSAP == 1 && _viewModel._headerData.IsCreditBill != 1)
            {
                CashOrCardWindow cashOrCard = new CashOrCardWindow();
                cashOrCard.cwin.ShowDialog();
                if (cashOrCard.cwin.OKClicked)
                {
                    if (cashOrCard.isCash)
                        return true;
                    else if (cashOrCard.isCard)
                    {
                        _viewModel._bodyDataSource.Select(x => x.ByCard = 1).ToList();
                        return true;
                    }
                    else
                        return false;
                }
                else
                    return false;
            }
            else
                return true;
        }

        /// <summary>
        /// Returns true when hotel loyalty points are off, or when a party is set and no card
        /// number is entered. A party is required whenever the option is on. When a card number is
        /// entered, the lookup must return this party's id, or "0" for an unassigned card. "0" sets
        /// newCard, so GetXElementForSave adds the new-card element. Any other reply fails.
        /// </summary>
        bool LoyalityPointsValidation()
        {
            bool result = false;
            if (LoginUserOptions.EnableLoyalityPointsInHotelManagement)
            {
                if (_viewModel._headerData.Party != null && _viewModel._headerData.Party.Id > 0)
                {
                    if (!string.IsNullOrEmpty(_viewModel._headerData.LCardNo))
                    {
                        XElement xele1 = new XElement(LandevelEnums.LoyalityCardData.LoyalityCardData.ToString(),
                                    new XAttribute(LandevelEnums.LoyalityCardData.LCardNo.ToString(), _viewModel._headerData.LCardNo));
                        string str1 = dch.GetResultFromDataBase(LandevelEnums.SPName.SP_GetData.ToString(), xele1, LandevelEnums.TransType.LoyalityCardNo.ToString());
                        if (!string.IsNullOrEmpty(str1))
                        {
                            if (str1 == _viewModel._headerData.Party.Id.ToString())
                            {
                                result = true;
                            }
                            else if (str1 == "0")
                            {
                                result = true;
                                newCard = true;
                            }
                        }
                    }
                    else
                    {
                        result = true;
                    }
                }
            }
            else
            {
                result = true;
            }
            return result;
        }

        /// <summary>
        /// Posts one room service voucher per stored bill element that matches a selected body row
        /// by BillNo. This runs only when the bills are assigned to a room with a positive id. Each
        /// match fetches a fresh ServiceTransId (current id plus one) before building its payload,
        /// so rows do not share an id.
        /// </summary>
        private void SaveRoomServices()
        {
                if (_viewModel._KOTBillCollectionSummaryData.AssignBillToRoom == 1 && _viewModel._KOTBillCollectionSummaryData.Room != null
            && _viewModel._KOTBillCollectionSummaryData.Room.Id > 0)
                {
                    bool b = false;

                    foreach (XElement xele in itemWiseBillXelement)
                    {
                        foreach (KOTBodyData data in _viewModel._bodyDataSource)
                        {
                            if (xele.Attribute(LandevelEnums.Trans.BillNo.ToString()).Value == data.BillNo && data.Select.Equals(1))
                            {
                                data.ServiceTransId = ch.GetTransIdForARequiredBranchAndUserId(_viewModel._headerData.Branch.Id) + 1;
                                XElement xeleUpdate = GetServicesXElementForSave(xele, data);
                                string str = dch.GetResultFromDataBase(LandevelEnums.SPName.SP_BT.ToString(), xeleUpdate, LandevelEnums.TransType.BT.ToString());
                                Int32 outValue = 0;
                                b = Int32.TryParse(str, out outValue);
                                if (b && outValue > 0)
                                {
                                    TalleTor.Constants.LandevelMenuItemData _fmData1 = lh.GetLandevelMenuItemData(Convert.ToInt32(LandevelEnums.MenuItemId.RoomKOTService));
                                    _fmData1.LastVoucherSeries = _voucherSeries1;
                                    _fmData1.LastVoucherNo = outValue;
                                }

                            }
                        }
                    }
                }
        }

        /// <summary>
        /// Builds the room service payload for one bill and row. It first computes _voucherSeries1
        /// for the RoomKOTService menu, then gathers the header, room header, product, summary and
        /// collection parts. The voucher head is left out only when editing a collection already
        /// assigned to a room, because that service voucher already exists. New or newly assigned
        /// services include it.
        /// </summary>
        XElement GetServicesXElementForSave(XElement xele, KOTBodyData data)
        {
            XElement xeleResult = new XElement(LandevelEnums.Trans.Trans.ToString());
            _voucherSeries1 = new VoucherHelper().GetAdvancedVoucherSeries(Convert.ToInt32(LandevelEnums.MenuItemId.RoomKOTService), _viewModel._headerData.Date,
                    _viewModel._headerData.Branch.VoucherSeriesText, _viewModel._headerData.Party.VoucherSeriesText,
                     string.Empty, string.Empty, string.Empty, string.Empty, _viewModel._headerData.ManualVoucher, _voucherSeries);
            XElement xeleHead = ch.GetAdvancedVoucherDataXElement(Convert.ToInt32(LandevelEnums.MenuItemId.RoomKOTService), _voucherSeries1, voucherNo, editedVoucherNo, editMode, data.ServiceTransId, 0);
            XElement xeleHeaderData = _viewModel.GetHeaderDataXElementForServices(xele, data);
            XElement xeleRoomServicesHeaderData = _viewModel.GetRoomServicesHeaderDataXElement(data);
            XElement xeleProductsData = _viewModel.GetProductsDataXElementRowWise(xele, data);
            XElement xeleSummaryData = _viewModel.GetSummaryDataXElementForServices(xele, data);
            XElement kOTCollectionXElement = _viewModel.GetRoomCollectionXElement(data);
            if (editMode)
            {
                if (!isCollAssignedToRoom)
                    xeleResult.Add(xeleHead, xeleHeaderData, xeleRoomServicesHeaderData, xeleProductsData, xeleSummaryData, kOTCollectionXElement);
                else
                    xeleResult.Add(xeleHeaderData, xeleRoomServicesHeaderData, xeleProductsData, xeleSummaryData, kOTCollectionXElement);
            }
            else
            {
                xeleResult.Add(xeleHead, xeleHeaderData, xeleRoomServicesHeaderData, xeleProductsData, xeleSummaryData, kOTCollectionXElement);
            }
            return xeleResult;
        }

        /// <summary>
        /// Builds the main collection payload. It recomputes _voucherSeries for the date, branch,
        /// party and manual voucher setting, then gathers every section from the view model. In
        /// edit mode the voucher head is left out, since the voucher already exists. The sections
        /// are otherwise identical and in the same order.
        /// </summary>
        public XElement GetXElementForSave()
        {
            XElement xeleResult = new XElement(LandevelEnums.Trans.Trans.ToString());
            _voucherSeries = new VoucherHelper().GetAdvancedVoucherSeries(_fmData.MenuItemId, _viewModel._headerData.Date,
                    _viewModel._headerData.Branch.VoucherSeriesText, _viewModel._headerData.Party.VoucherSeriesText,
                    string.Empty, string.Empty, string.Empty, string.Empty, _viewModel._headerData.ManualVoucher, _voucherSeries);
            XElement xeleHead = ch.GetAdvancedVoucherDataXElement(_fmData.MenuItemId, _voucherSeries, voucherNo, editedVoucherNo, editMode, _viewModel._transId, _viewModel._headerData.ManualVoucher);
            XElement xeleHeaderData = _viewModel.GetHeaderDataXElement();
            XElement KOTHeaderDataXElement = _viewModel.GetKotHeaderDataXElement();
            XElement xeleCollectionData = _viewModel.GetCollectionDataXElement();
            XElement xelePendingBalanceData = _viewModel.GetPendingBalanceDataXElement();
            XElement xelePendingData = _viewModel.GetPendingSetoffDataXElementForBillCollection();
            XElement xeleBillCollData = _viewModel.GetBillCollectionDataXElement();
            XElement xeleSummData = _viewModel.GetSummaryDataXElementForBillCollections();
            XElement xeleLedData = _viewModel.GetLedgerDataXElementRowWiseForKOTBillColl();
            XElement loyalityPointsXelement = _viewModel.GetLoyalityPointsXElement();
            XElement redemptionLoyalityPointsXElement = _viewModel.GetRedemptionLoyalityPointsXElement();
            // newCard comes from LoyalityPointsValidation, so that validation must run before this
            // payload is built.
            XElement newLoyalityCardXelement = _viewModel.GetNewLoyalityCardXElement(newCard);
            XElement xeleTaxAccounts = _viewModel.GetBodyTaxAccountsDataXElement();

            if (editMode)
            {
                xeleResult.Add(xeleHeaderData, KOTHeaderDataXElement, xeleCollectionData, xeleBillCollData, xeleLedData, xelePendingBalanceData,
                    xelePendingData, xeleSummData, loyalityPointsXelement, redemptionLoyalityPointsXElement, newLoyalityCardXelement, xeleTaxAccounts);
            }
            else
            {
                xeleResult.Add(xeleHead, xeleHeaderData, KOTHeaderDataXElement, xeleCollectionData, xeleBillCollData, xeleLedData, xelePendingBalanceData,
                    xelePendingData, xeleSummData, loyalityPointsXelement, redemptionLoyalityPointsXElement, newLoyalityCardXelement, xeleTaxAccounts);
            }
            return xeleResult;
        }
    }
}
