/*
 * Handles part of the KOT bill collection screen. It hides screen links the user's role has no
 * rights to, and switches a bill between a table and a room, reloading the room or table list each
 * time. It also narrows account combos as the user types, and restores a deleted voucher's XML
 * into the shared _viewModel for a read-only view. DeletedViewProcess hides the buttons, fetches
 * the voucher and hands it to FillValuesOfTheTransactionForDeletedVoucherNo. That method must read
 * the KOTHeader block before the Header block, because HeaderFillingValuesForDeletedVoucherNo
 * reads the table chosen there.
 */
using PrivoLia;
using GarlaRex;
using GarlaRex.ControlFactory;
using GarlaRex.Helpers;
using TalleTor;
using TalleTor.Constants;
using TalleTor.Helpers;
using TalleTor.Rules;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using TalleTor.LandevelEnums;
using System.Xml.Linq;
using static System.Windows.Visibility;
using DataConnHelper = TalleTor.Helpers.DataConnHelper;
using ListHelper = TalleTor.Helpers.ListHelper;
using LoginUserOptions = TalleTor.Constants.LoginUserOptions;
using MstTypeGroup = TalleTor.MstTypeGroup;
using MasterType = TalleTor.LandevelEnums.MasterType;
using TransType = PrivoLia.TransType;
namespace RalbeFen
{
    public partial class KOTBillCollections : UserControl, ITransaction
    {

        #region Declarations

        /// <summary>
        /// Menu-item data for this screen. GettingTransactionDate reads its LockDays, so it must be
        /// set before that method is called.
        /// </summary>
        private LandevelMenuItemData _fmData;

        /// <summary>
        /// Shared state for every handler in this class: header data, the collection summary, and
        /// the lists bound to the combos. The handlers change its lists in place or replace them.
        /// </summary>
        public KOTViewModel _viewModel;
        /// <summary>
        /// Supplies the type-ahead filtering used by the account combo PreviewTextInput handlers.
        /// </summary>
        private ConfigurationHelper ch = new ConfigurationHelper();
        /// <summary>
        /// Looks up masters by id, either in a given list or from the database, and fetches the XML
        /// of a deleted voucher.
        /// </summary>
        private ListHelper lh = new ListHelper();
        /// <summary>
        /// Runs a named stored procedure with an XML argument and a transaction-type string, and
        /// returns the XML result as text.
        /// </summary>
        private DataConnHelper dch = new DataConnHelper();
        /// <summary>
        /// Turns a voucher series and number into display text and shows it.
        /// </summary>
        private VoucherSeriesNoDisplayHelper vsd = new VoucherSeriesNoDisplayHelper();
        #endregion

        #region Events


        /// <summary>
        /// Filters the ed cess account combo while typing. It searches accounts in the non-party
        /// accounts group and matches them against EdCessAccountList.
        /// </summary>
        private void comboEdCessAccount_PreviewTextInput(object sender, TextCompositionEventArgs e)
        {
            ch.PartyComboBoxPreviewTextInputNewForAuto(new MstTypeGroup().NonPartiesAccountsGroup, sender as ComboBox, e, _viewModel.EdCessAccountList, MasterType.Account);
        }
        /// <summary>
        /// Same type-ahead as the ed cess combo, but matched against RoundoffAccountList.
        /// </summary>
        private void comboRoundoffAccount_PreviewTextInput(object sender, TextCompositionEventArgs e)
        {
            ch.PartyComboBoxPreviewTextInputNewForAuto(new MstTypeGroup().NonPartiesAccountsGroup, sender as ComboBox, e, _viewModel.RoundoffAccountList, MasterType.Account);
        }
        /// <summary>
        /// Cash and card combos search by a common master type id (the KOT bill cash or card
        /// accounts) rather than by an account group.
        /// </summary>
        private void comboCashAccount_PreviewTextInput(object sender, TextCompositionEventArgs e)
        {
            ch.comboCommonMstPreviewTextInput(MstTypeId.BCMT_KotBillCashAccounts, sender as ComboBox, e, _viewModel.CashAccountList, MasterType.Account);
        }
        private void comboCardAccount_PreviewTextInput(object sender, TextCompositionEventArgs e)
        {
            ch.comboCommonMstPreviewTextInput(MstTypeId.BCMT_KotBillCardAccounts, sender as ComboBox, e, _viewModel.CardAccountList, MasterType.Account);
        }

        #endregion

        #region Functions

        /// <summary>
        /// Gives the caller the header date and, through the out parameter, the lock-day count from
        /// the menu data, in one call.
        /// </summary>
        public DateTime GettingTransactionDate(out int lockDays)
        {
            lockDays = _fmData.LockDays;
            return _viewModel._headerData.Date;
        }

        private void comboSection_PreviewTextInput(object sender, TextCompositionEventArgs e)
        {
        }

        /// <summary>
        /// Shows or hides the link panels for six screens: KOT, KOT cancellation, table transfer,
        /// KOT bill, take away and table status. It sends &lt;URData&gt;&lt;UR MenuItemTypeId
        /// UserRoleId/&gt;&lt;/URData&gt; for the logged-in role, and each returned element is
        /// matched by MenuItemId. An empty result, or elements for other menu ids, leave panel
        /// visibility unchanged.
        /// </summary>
        private void AssignUserRights()
        {
            XElement XEle = new XElement("URData", new XElement("UR", new XAttribute("MenuItemTypeId", MenuItemType.ParentMenuItem_ChildMenuItems), new XAttribute("UserRoleId", LoginUserSession._userRoleId)));
            string Result = new DataConnHelper().GetResultFromDataBase(SPName._TransSP_BCSP.ToString(), XEle, TransType.URData.ToString());
            if (!string.IsNullOrEmpty(Result))
            {
                var res = XElement.Parse(Result);
                if (res != null)
                {
                    foreach (var e in res.Elements())
                    {
                        // MenuItemId must be numeric, or Convert.ToInt32 throws. Example:
                        // CanSave="0", CanPrint="0", CanReprint="0", CanView="1" shows spKOT, and
                        // all four "0" collapses it. Only the exact text "1" counts as a right.
                        if (e.Attribute("MenuItemId") != null && Convert.ToInt32(e.Attribute("MenuItemId").Value) == Convert.ToInt32(MenuItemId.KOT))
                        {
                            // The panel is collapsed only when all four right attributes are
                            // present. If any one is missing, the panel is shown without checking
                            // values.
                            if (e.Attribute("CanSave") != null && e.Attribute("CanPrint") != null && e.Attribute("CanReprint") != null && e.Attribute("CanView") != null)
                            {
                                if ((e.Attribute("CanPrint").Value == "1") || (e.Attribute("CanSave").Value == "1") || (e.Attribute("CanReprint").Value == "1") || (e.Attribute("CanView").Value == "1"))
                                    spKOT.Visibility = Visibility.Visible;
                                else spKOT.Visibility = Visibility.Collapsed;
                            }
                            else
                                spKOT.Visibility = Visibility.Visible;
                        }

                        else if (e.Attribute("MenuItemId") != null && Convert.ToInt32(e.Attribute("MenuItemId").Value) == Convert.ToInt32(MenuItemId.KOTCancellation))
                        {
                            if (e.Attribute("CanSave") != null && e.Attribute("CanPrint") != null && e.Attribute("CanReprint") != null && e.Attribute("CanView") != null)
                            {
                                if ((e.Attribute("CanPrint").Value == "1") || (e.Attribute("CanSave").Value == "1") || (e.Attribute("CanReprint").Value == "1") || (e.Attribute("CanView").Value == "1"))
                                    spKOTCancellation.Visibility = System.Windows.Visibility.Visible;
                                else spKOTCancellation.Visibility = System.Windows.Visibility.Collapsed;
                            }
                            else
                                spKOTCancellation.Visibility = System.Windows.Visibility.Visible;
                        }
                        else if (e.Attribute("MenuItemId") != null && Convert.ToInt32(e.Attribute("MenuItemId").Value) == Convert.ToInt32(MenuItemId.TableTransfer))
                        {
                            if (e.Attribute("CanSave") != null && e.Attribute("CanPrint") != null && e.Attribute("CanReprint") != null && e.Attribute("CanView") != null)
                            {
                                if ((e.Attribute("CanPrint").Value == "1") || (e.Attribute("CanSave").Value == "1") || (e.Attribute("CanReprint").Value == "1") || (e.Attribute("CanView").Value == "1"))
                                {
                                    spTableTransfer.Visibility = System.Windows.Visibility.Visible;
                                }
                                else
                                {
                                    spTableTransfer.Visibility = System.Windows.Visibility.Collapsed;
                                }
                            }
                            else
                                spTableTransfer.Visibility = System.Windows.Visibility.Visible;
                        }

                        else if (e.Attribute("MenuItemId") != null && Convert.ToInt32(e.Attribute("MenuItemId").Value) == Convert.ToInt32(MenuItemId.KOTBill))
                        {
                            if (e.Attribute("CanSave") != null && e.Attribute("CanPrint") != null && e.Attribute("CanReprint") != null && e.Attribute("CanView") != null)
                            {
                                if ((e.Attribute("CanPrint").Value == "1") || (e.Attribute("CanSave").Value == "1") || (e.Attribute("CanReprint").Value == "1") || (e.Attribute("CanView").Value == "1"))
                                {
                                    spKOTBill.Visibility = System.Windows.Visibility.Visible;
                                }
                                else
                                {
                                    spKOTBill.Visibility = System.Windows.Visibility.Collapsed;
                                }
                            }
                            else
                                spKOTBill.Visibility = System.Windows.Visibility.Visible;
                        }

                        else if (e.Attribute("MenuItemId") != null && Convert.ToInt32(e.Attribute("MenuItemId").Value) == Convert.ToInt32(MenuItemId.TakeAway))
                        {
                            if (e.Attribute("CanSave") != null && e.Attribute("CanPrint") != null && e.Attribute("CanReprint") != null && e.Attribute("CanView") != null)
                            {
                                if ((e.Attribute("CanPrint").Value == "1") || (e.Attribute("CanSave").Value == "1") || (e.Attribute("CanReprint").Value == "1") || (e.Attribute("CanView").Value == "1"))
                                    spTakeAway.Visibility = System.Windows.Visibility.Visible;
                                else spTakeAway.Visibility = System.Windows.Visibility.Collapsed;
                            }
                            else
                                spTakeAway.Visibility = System.Windows.Visibility.Visible;
                        }
                        else if (e.Attribute("MenuItemId") != null && Convert.ToInt32(e.Attribute("MenuItemId").Value) == Convert.ToInt32(MenuItemId.TableStatus))
                        {
                            if (e.Attribute("CanSave") != null && e.Attribute("CanPrint") != null && e.Attribute("CanReprint") != null && e.Attribute("CanView") != null)
                            {
                                if ((e.Attribute("CanPrint").Value == "1") || (e.Attribute("CanSave").Value == "1") || (e.Attribute("CanReprint").Value == "1") || (e.Attribute("CanView").Value == "1"))
                                    spTableStatus.Visibility = System.Windows.Visibility.Visible;
                                else spTableStatus.Visibility = System.Windows.Visibility.Collapsed;
                            }
                            else
                                spTableStatus.Visibility = System.Windows.Visibility.Visible;
                        }
                    }
                }
            }
           
        }

        /// <summary>
        /// Reports 1 to the ITransaction caller without changing any state.
        /// </summary>
        public int CancelTransaction()
        {
            return 1;
        }

        #endregion

        /// <summary>
        /// Acts only if the bound IsRoom is already 1. It marks the summary as billed to a room,
        /// swaps the table panel for the rooms panel and reloads the rooms from the database. It
        /// then resets both combos, clears the grid and reassigns the bill value to cash, so no
        /// amounts from the earlier table stay behind.
        /// </summary>
        private void chbxIsRoom_Checked(object sender, RoutedEventArgs e)
        {
            if (_viewModel._headerData.IsRoom == 1)
            {
                _viewModel._KOTBillCollectionSummaryData.AssignBillToRoom = 1;
                spTableNo.Visibility = System.Windows.Visibility.Collapsed;
                spRooms.Visibility = System.Windows.Visibility.Visible;
                _viewModel.KotBillRoomsList = GetKotBilledRooms();
                // Setting ItemsSource to null first makes the combo rebind even when the new list
                // is the same instance.
                comboRooms.ItemsSource = null;
                comboRooms.ItemsSource = _viewModel.KotBillRoomsList;
                comboTableNo.ItemsSource = null;
                // The selections are reset to new empty objects, not to null.
                comboTableNo.SelectedItem = new PartyMstData();
                comboRooms.SelectedItem = new CommonMstData();
                _viewModel.DataGridClearingProcess();
                AssignBillValueToCash();
            }
        }

        /// <summary>
        /// Mirror of the room case, acting only when IsRoom is 0. It restores the table panel and
        /// rebuilds the table list before rebinding the combo, then clears the grid and cash value
        /// the same way.
        /// </summary>
        private void chbxIsRoom_Unchecked(object sender, RoutedEventArgs e)
        {
            if (_viewModel._headerData.IsRoom == 0)
            {
                _viewModel._KOTBillCollectionSummaryData.AssignBillToRoom = 0;
                spTableNo.Visibility = Visibility.Visible;
                spRooms.Visibility = Visibility.Collapsed;
                comboRooms.ItemsSource = null;
                comboTableNo.ItemsSource = null;
                comboTableNo.SelectedItem = new PartyMstData();
                comboRooms.SelectedItem = new CommonMstData();
                // With the role-wise option on, only the tables for the user's role and section
                // are listed. Otherwise the full table list is loaded.
                if (LoginUserOptions.DisplayUserRoleWiseTables)
                {
                    _viewModel.TableNoList = GetSectionUserRoleWiseTableList();
                }
                else
                {
                    _viewModel.TableNoList = TableListLoading();
                }
                comboTableNo.ItemsSource = _viewModel.TableNoList;
                _viewModel.DataGridClearingProcess();
                AssignBillValueToCash();
            }
        }

        /// <summary>
        /// Asks _MstCommonSP (transaction type GetRooms) for rooms, sending the areas master type
        /// id and the KOT bill menu id. It maps each returned element to a CommonMstData. An empty
        /// result gives an empty list, never null.
        /// </summary>
        private List<CommonMstData> GetKotBilledRooms()
        {
            List<CommonMstData> KotBillRoomsList = new List<CommonMstData>();
            var xEle = new XElement("KOT", new XElement("KOTData",
                                  new XAttribute("TypeId", Convert.ToInt32(MstTypeId.BCMT_Areas)),
                                  new XAttribute("MenuItemId", Convert.ToInt32(MenuItemId.KOTBill))));

            string result = dch.GetResultFromDataBase(SPName._MstCommonSP.ToString(), xEle, TransType.GetRooms.ToString());
            if (!string.IsNullOrEmpty(result))
            {
                var res = XElement.Parse(result);
                foreach (XElement e in res.Elements())
                {
                    CommonMstData data = new CommonMstData();
                    // Every element must carry MstId, Name, TypeId, Code, Description and
                    // Inactive. A missing attribute throws a NullReferenceException, and a
                    // non-numeric id or flag throws a FormatException.
                    data.Id = Convert.ToInt64(e.Attribute("MstId").Value);
                    data.Name = e.Attribute("Name").Value;
                    data.TypeId = Convert.ToInt32(e.Attribute("TypeId").Value);
                    data.Code = e.Attribute("Code").Value;
                    data.Description = e.Attribute("Description").Value;
                    data.Inactive = Convert.ToInt32(e.Attribute("Inactive").Value);
                    KotBillRoomsList.Add(data);
                }
            }
            return KotBillRoomsList;
        }
        /// <summary>
        /// Reloads the bill data for the selected table or room.
        /// </summary>
        private void btnGetRMDetails_Click(object sender, RoutedEventArgs e)
        {
            GettableWiseKOTBillData();
        }

        /// <summary>
        /// Finds the table transfer menu item in the session's menu list and opens it in the main
        /// content panel. If that item is absent, ToList()[0] throws ArgumentOutOfRangeException.
        /// </summary>
        private void btnTableTransfer_Click(object sender, RoutedEventArgs e)
        {
            var fm = LoginUserSession._LandevelMenuItemDataList.Where(x => x.MenuItemId
                         .Equals(Convert.ToInt32(MenuItemId.TableTransfer))).ToList()[0];
            new MainWindowPanelHelper().AssignScreenToContentPanel(fm.MenuItemId);
        }

        #region Private Functions

        /// <summary>
        /// Does nothing for a null or empty transId. Otherwise it hides the action buttons, shifts
        /// the control's margin and loads the deleted voucher's XML into the screen.
        /// </summary>
        private void DeletedViewProcess(string transId)
        {
            if (!string.IsNullOrEmpty(transId))
            {
                buttonsGrid.Visibility = Visibility.Collapsed;
                this.Margin = new Thickness(0, 12, 0, -35);
                XElement Data = lh.GetDeletedVoucherData(transId);
                FillValuesOfTheTransactionForDeletedVoucherNo(Data);
            }
        }

        /// <summary>
        /// Expects a root carrying VS and VN attributes. Its children are KOTHeader, Header,
        /// Collection, KOTBillCollection and Summary/SummaryData. The method sets editMode first,
        /// and a null or childless root leaves everything unchanged.
        /// </summary>
        public void FillValuesOfTheTransactionForDeletedVoucherNo(XElement editedDataXEle)
        {
            editMode = true;
            if (editedDataXEle != null && editedDataXEle.HasElements)
            {
                // KOTHeader is required. If it is absent, Element returns null and the following
                // Elements() call throws.
                var HeaderXEle = editedDataXEle.Element("KOTHeader");
                foreach (var headerXEle in HeaderXEle.Elements())
                {
                    // SectionId is required and must be numeric. If no section in SectionList has
                    // that id, the previous section is kept.
                    List<PartyMstData> temp = _viewModel.SectionList.Where(x => x.BaseData.Id.Equals(Convert.ToInt64(headerXEle.Attribute("SectionId").Value))).ToList();
                    if (temp.Count > 0)
                    {
                        _viewModel._headerData.Section = temp[0];
                    }
                    if (headerXEle.Attribute("TableNoId") != null)
                    {
                        _viewModel._headerData.TableNo = lh.GetPartyMstDataByGivenList(headerXEle.Attribute("TableNoId").Value, _viewModel.AllTableNoList);
                        if (headerXEle.Attribute("TemporaryTable") != null)
                        {
                            // Stores the temporary-table flag in PreferencesData.DueDays. A value
                            // of 1 later makes the header step treat DivisionId as a multi-split
                            // number.
                            _viewModel._headerData.TableNo.PreferencesData.DueDays = Convert.ToInt32(headerXEle.Attribute("TemporaryTable").Value);
                        }
                    }
                    if (headerXEle.Attribute("WaiterId") != null)
                    {
                        _viewModel._headerData.Waiter = lh.GetCommonMstDataByGivenList(headerXEle.Attribute("WaiterId").Value, _viewModel.WaiterList);
                    }
                    if (headerXEle.Attribute("CaptainId") != null)
                    {
                        _viewModel._headerData.Captain = lh.GetCommonMstDataByGivenList(headerXEle.Attribute("CaptainId").Value, _viewModel.CaptainList);
                    }
                }
                // The remaining blocks are handled in document order. Names other than Header,
                // Collection and KOTBillCollection are ignored.
                foreach (var element in editedDataXEle.Elements())
                {
                    if (element.Name.ToString() == "Header")
                    {
                        if (element.HasElements)
                        {
                            foreach (var headerXEle in element.Elements())
                            {
                                HeaderFillingValuesForDeletedVoucherNo(headerXEle);
                            }
                        }
                    }
                    else if (element.Name.ToString() == "Collection")
                    {
                        foreach (var CollectionXEle in element.Elements())
                        {
                            CollectionFillingValuesForDeletedVoucherNo(CollectionXEle);
                        }
                    }
                    else if (element.Name.ToString() == "KOTBillCollection")
                    {
                        // Summary/SummaryData is looked up when KOTBillCollection is reached and
                        // passed to every child. If Summary is missing, this line throws.
                        var SummaryXEle = editedDataXEle.Element("Summary").Element("SummaryData");
                        foreach (var KOTBillCollectionXEle in element.Elements())
                        {
                            KOTBillCollFillingValuesForDeletedVoucherNo(KOTBillCollectionXEle, SummaryXEle);
                        }
                    }
                }
                // Narrows the table list to the one restored table, so the combo shows only that
                // table. If no TableNoId was read, the single entry is whatever TableNo already
                // held.
                _viewModel.TableNoList.Clear();
                _viewModel.TableNoList.Add(_viewModel._headerData.TableNo);
                comboTableNo.ItemsSource = null;
                comboTableNo.ItemsSource = _viewModel.TableNoList;
                // Narrows the room list to the restored room in the same way. The room is then
                // reselected as the list's first entry, which is the one just added.
                _viewModel.KotBillRoomsList.Clear();
                _viewModel.KotBillRoomsList.Add(_viewModel._headerData.Room);
                comboRooms.ItemsSource = null;
                comboRooms.ItemsSource = _viewModel.KotBillRoomsList;
                if (_viewModel.KotBillRoomsList != null && _viewModel.KotBillRoomsList.Count() > 0)
                    _viewModel._headerData.Room = _viewModel.KotBillRoomsList[0];

                // VS and VN are both required, and VN must be numeric. The formatted series number
                // becomes LastVNo before it is displayed.
                string VoucherSeriesNo = vsd.GetVoucherSeriesNoWithCharacter(editedDataXEle.Attribute("VS").Value,
                    Convert.ToInt32(editedDataXEle.Attribute("VN").Value));
                _viewModel._headerData.LastVNo = VoucherSeriesNo;
                vsd.VoucherSeriesDisplay(_viewModel._headerData.LastVNo, 3);
            }
        }
        /// <summary>
        /// editMode is set true just before the check, so _transId always comes from TransId, which
        /// must be present. This method runs after the KOTHeader pass, which it relies on: TableNo
        /// must be non-null here.
        /// </summary>
        private void HeaderFillingValuesForDeletedVoucherNo(XElement XEle)
        {
            editMode = true;
            if (editMode)
            {
                _viewModel._transId = Convert.ToInt64(XEle.Attribute("TransId").Value);
            }
            else
            {
                _viewModel._transId = 0;
            }
            if (XEle.Attribute("DivisionId") != null)
            {
                // Example: for table "T5" with DueDays 1 and DivisionId "2", MultiSplit becomes 2
                // and the table name becomes "T5 2". With DueDays not 1 and DivisionId "3", the
                // split whose Id is 3 is taken from SplitList, and nothing happens if there is
                // none. A DivisionId of 0 on an ordinary table only sets MultiSplit to 0.
                long splitId = Convert.ToInt64(XEle.Attribute("DivisionId").Value);
                if (splitId > 0 && !((_viewModel._headerData.TableNo.PreferencesData.DueDays == 1)))
                {
                    var divisionList = _viewModel.SplitList.Where(x => x.Id.Equals(splitId)).ToList();
                    if (divisionList != null && divisionList.Count > 0)
                    {
                        _viewModel._headerData.Split = divisionList[0];
                    }
                }
                else
                {
                    _viewModel._headerData.MultiSplit = Convert.ToInt32(XEle.Attribute("DivisionId").Value);
                    if (((_viewModel._headerData.TableNo.PreferencesData.DueDays == 1)))
                    {
                        _viewModel._headerData.TableNo.PreferencesData.Transporter.RoleId = _viewModel._headerData.MultiSplit;
                        _viewModel._headerData.TableNo.BaseData.Name = _viewModel._headerData.TableNo.BaseData.Name + " " + _viewModel._headerData.TableNo.PreferencesData.Transporter.RoleId;
                    }
                }
            }

            // Convert.ToDateTime parses with the current culture.
            if (XEle.Attribute("Date") != null)
            {
                _viewModel._headerData.Date = Convert.ToDateTime(XEle.Attribute("Date").Value);
            }

            if (XEle.Attribute("BranchId") != null)
            {
                _viewModel._headerData.Branch = lh.GetMasterDataWithVSTextFromDataBaseUsingMstId(XEle.Attribute("BranchId").Value);
            }
            if (XEle.Attribute("LocationId") != null)
            {
                _viewModel._headerData.Location = lh.GetCommonMstData(XEle.Attribute("LocationId").Value);
            }
            if (XEle.Attribute("BinId") != null)
            {
                _viewModel._headerData.StorageBin = lh.GetCommonMstData(XEle.Attribute("BinId").Value);
            }

            if (XEle.Attribute("DepartmentId") != null)
            {
                _viewModel._headerData.Division = lh.GetCommonMstDataByGivenList(XEle.Attribute("DepartmentId").Value, _viewModel.DivisionList);
            }

            // Attribute names are mapped as stored, not as named: Broker fills Address, Waybill
            // fills NoOfPersons, RefBillNo fills CustomerName and LRNo fills Mobile.
            if (XEle.Attribute("Broker") != null)
            {
                _viewModel._headerData.Address = XEle.Attribute("Broker").Value;
            }
            if (XEle.Attribute("Waybill") != null)
            {
                int nop = 0;
                // A non-numeric Waybill leaves nop at 0, so the person count becomes 0 instead of
                // throwing.
                int.TryParse(XEle.Attribute("Waybill").Value, out nop);
                _viewModel._headerData.NoOfPersons = nop;
            }
            if (XEle.Attribute("AccountId") != null)
            {
                // The account is fetched from the database by id, then resolved against PartyList
                // so the party combo can bind it.
                var account = lh.GetMasterDataFromDataBaseUsingMstId(XEle.Attribute("AccountId").Value);
                _viewModel._headerData.Party = lh.ValidateWithGivenIdAndList(account, _viewModel.PartyList);
            }
            if (XEle.Attribute("RefBillNo") != null)
            {
                _viewModel._headerData.CustomerName = XEle.Attribute("RefBillNo").Value;
            }

            if (XEle.Attribute("LRNo") != null)
            {
                _viewModel._headerData.Mobile = XEle.Attribute("LRNo").Value;
            }
            // The sales, tax, cess and round-off accounts, Remarks, IsRoom and Room are only read
            // when ContraAccountId is present. Each account is fetched by id and resolved against
            // its own combo list.
            if (XEle.Attribute("ContraAccountId") != null)
            {
                var SA = lh.GetMasterDataFromDataBaseUsingMstId(XEle.Attribute("ContraAccountId").Value);
                _viewModel._headerData.SalesAccount = lh.ValidateWithGivenIdAndList(SA, _viewModel.SalesAccountList);

                if (XEle.Attribute("VATAccountId") != null)
                {
                    var VA = lh.GetMasterDataFromDataBaseUsingMstId(XEle.Attribute("VATAccountId").Value);
                    _viewModel._headerData.VATAccount = lh.ValidateWithGivenIdAndList(VA, _viewModel.VATAccountList);
                }
                if (XEle.Attribute("STAccountId") != null)
                {
                    var STA = lh.GetMasterDataFromDataBaseUsingMstId(XEle.Attribute("STAccountId").Value);
                    _viewModel._headerData.STAccount = lh.ValidateWithGivenIdAndList(STA, _viewModel.STAccountList);
                }
                if (XEle.Attribute("SHEdCessAccountId") != null)
                {
                    var SHEA = lh.GetMasterDataFromDataBaseUsingMstId(XEle.Attribute("SHEdCessAccountId").Value);
                    _viewModel._headerData.SHEdCessAccount = lh.ValidateWithGivenIdAndList(SHEA, _viewModel.SHEdCessAccountList);
                }
                if (XEle.Attribute("EdCessAccountId") != null)
                {
                    var EA = lh.GetMasterDataFromDataBaseUsingMstId(XEle.Attribute("EdCessAccountId").Value);
                    _viewModel._headerData.EdCessAccount = lh.ValidateWithGivenIdAndList(EA, _viewModel.EdCessAccountList);
                }
                if (XEle.Attribute("RoundoffAccountId") != null)
                {
                    var ROA = lh.GetMasterDataFromDataBaseUsingMstId(XEle.Attribute("RoundoffAccountId").Value);
                    _viewModel._headerData.RoundoffAccount = lh.ValidateWithGivenIdAndList(ROA, _viewModel.RoundoffAccountList);
                }

                // Remarks has no null check. When ContraAccountId is present, a missing Remarks
                // attribute throws.
                _viewModel._headerData.Remarks = XEle.Attribute("Remarks").Value;
                if (XEle.Attribute("BeatId") != null)
                {
                    int ir = 0;
                    // A non-numeric BeatId leaves IsRoom unchanged.
                    if (int.TryParse(XEle.Attribute("BeatId").Value, out ir))
                        _viewModel._headerData.IsRoom = ir;
                }
                // When RoomsList has entries, the fetched room is looked up by Id in
                // KotBillRoomsList, so the combo selects the instance it already holds. If no
                // match is found, the fetched room is added. When RoomsList is empty, the room is
                // added without searching.
                if (XEle.Attribute("AreaId") != null)
                {
                    var sRoom = lh.GetCommonMstData(XEle.Attribute("AreaId").Value);
                    if (_viewModel.RoomsList.Count > 0)
                    {
                        List<CommonMstData> temp = _viewModel.KotBillRoomsList.Where(x => x.Id.Equals(sRoom.Id)).ToList();
                        if (temp != null && temp.Count > 0)
                        {
                            _viewModel._headerData.Room = temp[0];
                        }
                        else
                        {
                            _viewModel.KotBillRoomsList.Add(sRoom);
                            _viewModel._headerData.Room = sRoom;
                        }
                    }
                    else
                    {
                        _viewModel.KotBillRoomsList.Add(sRoom);
                        _viewModel._headerData.Room = sRoom;
                    }
                }
            }
        }

        #endregion
    }
}
