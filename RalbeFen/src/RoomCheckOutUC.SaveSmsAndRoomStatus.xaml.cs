/*
 * Saves a room checkout from a WPF user control. It checks the typed checkout time, fills the
 * combo boxes from view-model lists and database queries, and sends the checkout to the database
 * as one XML document. SaveTransaction picks the new-save, update or modify-update path from the
 * edit and modify flags. The new-save path builds the XML in GetXElementForSave, inserts it, then
 * writes room-status rows and may hand the header to an SMS helper. GetCheckinRooms fills both the
 * room list and a room-to-check-in-transaction map, and the group status update reads that map
 * later. Data passes through view-model fields and the voucherNo and _voucherSeries fields, so
 * GetXElementForSave must run before the status updates that read the ids it sets.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using System.Windows.Input;
using TalleTor;
using TalleTor.LandevelEnums;
using TalleTor.Constants;
using TalleTor.Helpers;
using TalleTor.DataModel;
using PrivoLia;
using System.Xml.Linq;
using GarlaRex.ControlFactory;
using GarlaRex;
using GarlaRex.Helpers;
using System.Data;
using System.Net;
using System.IO;
using TalleTor.Rules;
using RalbeFen.Helpers;
using TransType = TalleTor.LandevelEnums.TransType;


namespace RalbeFen
{    
    /// <summary>
    /// Interaction logic for RoomCheckOutUC.xaml
    /// </summary>
    public partial class RoomCheckOutUC : UserControl, ITransaction
    {
        /// <summary>
        /// Finds room checkout transid
        /// </summary>
        public int TransID { get; set; }
        /// <summary>
        /// finds room checkout transname
        /// </summary>
        public String TransName { get; set; }

       
        #region Class Variables
        /// <summary>
        /// Editing Voucher Series
        /// </summary>
        private string editedVoucherSeries = string.Empty;
        /// <summary>
        /// When true, SaveMechanism passes the header data to SMSHelper after a successful insert.
        /// </summary>
        bool sendSMS = false;
        bool sendEmail = false;

        /// <summary>
        /// Editing RoomId, incase of editing the checkout 
        /// </summary>
        long editedRoomId = 0;
        /// <summary>
        /// In case of editing mode it should be true
        /// </summary>
        bool modifyMode = false;
        /// <summary>
        /// Total paid amount that modify mode must keep. SaveTransaction compares it with Cash plus
        /// Card and refuses the save if they differ.
        /// </summary>
        decimal originalPayment = 0;

        /// <summary>
        /// list of RoomTransIds, if editing mode
        /// </summary>
        private List<CommonMstData> RTTransIdsList = new List<CommonMstData>();
        /// <summary>
        /// used in the place of querstion making or voucher printing
        /// </summary>
        bool editFillBody = false;
        bool isReprint = false;
        #endregion

        #region Constructors
        /// <summary>
        /// InitializeComponent must run first, because the label assignments below touch controls
        /// that it creates from the XAML.
        /// </summary>
        public RoomCheckOutUC(bool forConfiguration)
        {
            InitializeComponent();

            SettingMstTypeIdsToCustomLabelsForConfiguration();
        }
        #endregion

        /// <summary>
        /// Gives each configurable label a master type id. Four come from the MstTypeId enum and
        /// the last two are literal values.
        /// </summary>
        private void SettingMstTypeIdsToCustomLabelsForConfiguration()
        {
            lblBranch.TypeId = Convert.ToInt32(MstTypeId.Branch);
            lblExecutive.TypeId = Convert.ToInt32(MstTypeId.Executive);
            lblCashAccount.TypeId = Convert.ToInt32(MstTypeId.CashAccount);
            lblCardAccount.TypeId = Convert.ToInt32(MstTypeId.CardAccount);
            lblCustomerAccount.TypeId = 2;
            lblRoundoffType.TypeId = 10;
        }

        #region Common Validations
        /// <summary>
        /// Resets the checkout time to the current time in HH:mm format when it is empty, has no
        /// colon, has an empty hour or minute part, or has an hour above 24 or a minute above 60.
        /// For example, "25:10" and "9:75" are both replaced. A part that fails to parse stays 0
        /// and so passes the range check. The day count and voucher details are recalculated
        /// afterwards in every case, whether or not the time was replaced.
        /// </summary>
        private void txtCheckOutTime_LostFocus(object sender, RoutedEventArgs e)
        {
            if (!string.IsNullOrEmpty(_viewModel._headerData.CheckOutTime))
            {
                if (_viewModel._headerData.CheckOutTime.Contains(":"))
                {
                    string[] splitTime = _viewModel._headerData.CheckOutTime.Split(new char[] { ':' });
                    if (splitTime.Count() > 1)
                    {
                        if (!string.IsNullOrEmpty(splitTime[0]) && !string.IsNullOrEmpty(splitTime[1]))
                        {
                            int hour = 0;
                            bool success = int.TryParse(splitTime[0], out hour);
                            int min = 0;
                            bool success2 = int.TryParse(splitTime[1], out min);
                            if (hour > 24 || min > 60)
                            {
                                _viewModel._headerData.CheckOutTime = string.Empty;
                                _viewModel._headerData.CheckOutTime = string.Format("{0:HH:mm}", DateTime.Now);
                            }
                        }
                        else
                        {
                            _viewModel._headerData.CheckOutTime = string.Empty;
                            _viewModel._headerData.CheckOutTime = string.Format("{0:HH:mm}", DateTime.Now);
                        }

                    }
                    else
                    {
                        _viewModel._headerData.CheckOutTime = string.Empty;
                        _viewModel._headerData.CheckOutTime = string.Format("{0:HH:mm}", DateTime.Now);
                    }
                }
                else
                {
                    _viewModel._headerData.CheckOutTime = string.Empty;
                    _viewModel._headerData.CheckOutTime = string.Format("{0:HH:mm}", DateTime.Now);
                }
            }
            else
            {
                _viewModel._headerData.CheckOutTime = string.Format("{0:HH:mm}", DateTime.Now);
            }
            _viewModel.GetDaysByDateDiffAndTimeDiffForBody();
            _viewModel.FillingOfVoucherDetails();
        }
        /// <summary>
        /// Setting Handled to true swallows the keystroke, so the helper's true result means the
        /// input is rejected.
        /// </summary>
        private void txtCheckOutTime_PreviewTextInput(object sender, TextCompositionEventArgs e)
        {
            e.Handled = AllAreValidNumericValues(e.Text);
        }
        /// <summary>
        /// Looks only at the first character, because both branches return inside the first loop
        /// pass. For example, "7" returns false and is accepted, while "a" returns true and is
        /// blocked. Text that is exactly ":" is accepted, and empty text falls through to false,
        /// which also lets it through.
        /// </summary>
        private bool AllAreValidNumericValues(string text)
        {
            foreach (char c in text)
            {
                if (char.IsNumber(c) || text.Equals(":"))
                {
                    return false;
                }
                else
                {
                    return true;
                }
            }
            return false;
        }
        #endregion

        /// <summary>
        /// Binds each combo box to its view-model list. Branches and room types are fetched fresh,
        /// and rooms come from GetCheckinRooms, which also rebuilds the room-to-transaction map.
        /// </summary>
        private void GroupCheckinItemsources()
        {
            //Branches
            _viewModel.BranchList = ch.GetBranchesListBranchWise();
            comboBranch.ItemsSource = _viewModel.BranchList;

            //Executives
            comboExecutive.ItemsSource = _viewModel.ExecutiveList;

            //CustomerAccounts
            comboCustomerAccount.ItemsSource = _viewModel.CustomerAccountList;

            //CashAccounts
            comboCashAccount.ItemsSource = _viewModel.CashAccountList;

            //CardAccounts
            comboCardAccount.ItemsSource = _viewModel.CardAccountList;

            //Gender List
            comboGender.ItemsSource = _viewModel.GenderList;

            //Purpose List
            comboPurpose.ItemsSource = _viewModel.PurposeList;
            comboIncomeAccount.ItemsSource = _viewModel.IncomeAccountList;

            //RoomType List
            _viewModel.RoomTypeList = _roomServiceHelper.GetRoomTypeList();
            // The room-type list is reduced to its BaseData entries only when the fetch returned
            // something. Otherwise the previous _roomTypeList is kept.
            if (_viewModel.RoomTypeList != null && _viewModel.RoomTypeList.Count > 0)
            {
                _viewModel._roomTypeList = _viewModel.RoomTypeList.Select(x => x.BaseData).ToList();
            }

            //Room List
            _viewModel._roomsList = GetCheckinRooms();

            //CheckInVoucher numbers
            comboRCIVoucherNo.ItemsSource = _viewModel.CheckInVoucherList;
            comboRoom.ItemsSource = _viewModel._roomsList;

            //IdProofList
            comboIdProof.ItemsSource = _viewModel.IdProofList;
        }


        /// <summary>
        /// In case ,while loading if some are to be loaded from sibling application
        /// </summary>
        private void SetRoomId()
        {
            // The tag is matched by name against the check-in rooms. It is cleared only when a
            // room with a positive id is found, so one match consumes it and an unmatched tag
            // stays for a later call.
            if (_fmData.Tag != null)
            {
                string tagValue = _fmData.Tag.ToString();
                CommonMstData data = lh.GetCommonMstDataByGivenList(tagValue, _viewModel._roomsList);
                if (data != null && data.Id > 0)
                {
                    //reset the tag value
                    _fmData.Tag = null;
                    _viewModel._headerData.Room = data;
                }
            }
        }

        private void GetGraceBasedOnRoomType()
        {
            foreach (RoomCheckOutBodyData data in _viewModel._roomCheckOutDataSource)
            {
                XElement xele = new XElement("RoomType",
                            new XElement("RoomTypeData",
                                new XAttribute("RoomTypeId", data.RoomType.Id))
                               );
                string result = dch.GetResultFromDataBase(SPName.INSERT.ToString(), xele, TransType.GETGRACEBASEDONROOMTYPE.ToString());
                if (!string.IsNullOrEmpty(result))
                {
                    XElement roomParent = XElement.Parse(result);
                    List<int> graceList = roomParent.Elements("RoomData").Select(x => Convert.ToInt32(x.Attribute("Grace").Value)).ToList();
                    if (graceList != null && graceList.Count > 0)
                    {
                        data.Grace = graceList[0];
                    }
                }
            }
        }

        /// <summary>
        /// roomwise
        /// </summary>
        private void GetGraceBasedOnRoomTypeForGivenData(RoomCheckOutBodyData data)
        {
            // Same query as GetGraceBasedOnRoomType, but for a single row, whose RoomType must be
            // set.
            XElement xele = new XElement("RoomType",
                        new XElement("RoomTypeData",
                            new XAttribute("RoomTypeId", data.RoomType.Id))
                           );
            string result = dch.GetResultFromDataBase(SPName.INSERT.ToString(), xele, TransType.GETGRACEBASEDONROOMTYPE.ToString());
            if (!string.IsNullOrEmpty(result))
            {
                XElement roomParent = XElement.Parse(result);
                List<int> graceList = roomParent.Elements("RoomData").Select(x => Convert.ToInt32(x.Attribute("Grace").Value)).ToList();
                if (graceList != null && graceList.Count > 0)
                {
                    data.Grace = graceList[0];
                }
            }
        }

        /// <summary>
        /// Given Format: "11:56"; 
        /// </summary>
        private int GetTimeinMins(string time)
        {
            // Converts "hours:minutes" into a minute count. For example, "11:56" gives 11*60+56 =
            // 716, and "5" with no colon gives 300. Any part that fails to parse counts as 0, and
            // a null time fails at Trim.
            int totalMins = 0;
            string[] timeSplit = time.Trim().Split(new char[] { ':' });
            int hours = 0; int mins = 0;
            if (timeSplit.Count() > 1)
            {
                bool hoursInt = int.TryParse(timeSplit[0], out hours);
                bool minsInt = int.TryParse(timeSplit[1], out mins);
            }
            else
            {
                bool hoursInt = int.TryParse(timeSplit[0], out hours);
            }
            totalMins = (hours * 60) + mins;
            return totalMins;
        }

        /// <summary>
        /// Get the Rooms where Room Checkin only
        /// </summary>
        private List<CommonMstData> GetCheckinRooms()
        {
            // The map is recreated on each call, so it only ever holds rooms from the latest
            // query.
            _viewModel._roomAndTransIdList = new Dictionary<long, long>();

            XElement xele = new XElement("Mst",
                                new XElement("MstData",
                                    new XAttribute("MenuItemId", Convert.ToInt32(MenuItemId.Contract_RoomCheckin))));

            // Asks the database for rooms currently checked in under the room check-in menu item.
            // Each returned element carries a RoomId and a TransId.
            string result = dch.GetResultFromDataBase(SPName.FETCHHOTELMST.ToString(), xele, TransType.GETROOMSFORROOMCHECKIN.ToString());
            if (!string.IsNullOrEmpty(result))
            {
                XElement xParent = XElement.Parse(result);
                _viewModel._roomsList = new List<CommonMstData>();
                var all = _viewModel.AllRoomsList;
                foreach (var xele1 in xParent.Elements())
                {
                    // Rooms are taken from AllRoomsList by id, so a returned RoomId that is not in
                    // that list is skipped entirely.
                    var rooms = all.Where(x => x.Id.Equals(Convert.ToInt64(xele1.Attribute("RoomId").Value))).ToList();
                    if (rooms != null && rooms.Count > 0)
                    {
                        _viewModel._roomsList.AddRange(rooms);
                        // If a RoomId appears twice, its rooms are added twice, but the map keeps
                        // the first TransId seen.
                        if (!_viewModel._roomAndTransIdList.ContainsKey(Convert.ToInt64(xele1.Attribute("RoomId").Value)))
                        {
                            _viewModel._roomAndTransIdList.Add(Convert.ToInt64(xele1.Attribute("RoomId").Value), Convert.ToInt64(xele1.Attribute("TransId").Value));
                        }
                    }
                }
            }

            // When the query returns nothing, the previous _roomsList is not reset and is only
            // re-sorted by name here.
            _viewModel._roomsList = _viewModel._roomsList.OrderBy(x => x.Name).ToList();
            return _viewModel._roomsList;
        }

        #region ITransaction Methods
        /// <summary>
        /// saving room checkout
        /// </summary>
        public int SaveTransaction()
        {
            int success = 0;

            // The pending id is fetched per branch before any save path, so the header's Branch
            // must already be selected.
            _viewModel._pendingId = ch.GetPendingIdForARequiredBranchAndUserId(_viewModel._headerData.Branch.BaseData.Id);
            if (!_viewModel._editMode)
            {
                success = Convert.ToInt32(SaveMechanism());
            }
            else
            {
                if (!modifyMode)
                {
                    success = Convert.ToInt32(UpdateMechanism(false));
                }
                else
                {
                    // Modify mode allows the paid amount to be split differently between cash and
                    // card but not changed in total. For example, with an original 1000, cash 600
                    // and card 400 passes, while 600 and 500 shows the message and leaves success
                    // at 0.
                    if (originalPayment == _viewModel._headerData.Cash + _viewModel._headerData.Card)
                    {
                        success = Convert.ToInt32(ModifyUpdateMechanism(false));
                    }
                    else
                    {
                        msh.MessageBox(MessageType.Info, "You Can Split The Previous Amount b/w Cash And Card But Cant Change Total Paid Value");
                    }
                }
                // After a successful edit the control leaves edit mode and shows the room selector
                // again, so the next save is a new checkout.
                if (success > 0)
                {
                    _viewModel._editMode = false;
                    spRoom.Visibility = Visibility.Visible;
                }
            }
            // The bool results are converted to 1 or 0 above. Adhoc mode skips this reset, so the
            // form keeps its values after saving.
            if (success > 0 && !_viewModel.isAdhoc)
            {
                _viewModel._roomsList = GetCheckinRooms();
                _viewModel._roomCheckOutDataSource.Clear();
                ClearingTheTransactionValues();
                UpdateFooterData();
                spRoom.Visibility = Visibility.Visible;
                UnSetReadOnlyFields();
                RefreshTransaction();
                SetColorToTheLastVoucherNo();
                _viewModel._headerData.CheckOutTime = string.Format("{0:HH:mm}", DateTime.Now);
            }
            return success;
        }

        /// <summary>
        /// saving the room checkout mechanism
        /// </summary>
        public bool SaveMechanism()
        {
            string result = string.Empty;
            bool success = false;
            if (ValidTransaction())
            {
                // The new transaction id is the branch's current id plus one, and it is stored on
                // the view model. The room-status update after the insert reads it.
                _viewModel._transId = ch.GetTransIdForARequiredBranchAndUserId(_viewModel._headerData.Branch.BaseData.Id) + 1;
                // A non-zero status from OnSaveRoomCheckoutValidation means the room is already
                // checked out or has changed status. In that case no insert is sent and result
                // stays empty.
                if (OnSaveRoomCheckoutValidation() == 0)
                {
                    XElement xele = GetXElementForSave();
                    result = dch.GetResultFromDataBase(SPName.INSERT.ToString(), xele, TransType.ADD.ToString());
                }
                else
                {
                    //room checkedout or status changed
                    msh.MessageBox(MessageType.Info, "Already Room '" + _viewModel._headerData.Room.Name + "' Checkedout Or status changed.\nPlease select another Room.");
                }
                // voucherNo is the class field. The insert returns the new voucher number as text,
                // and the room-status update and voucher display below read it.
                success = int.TryParse(result, out voucherNo);
                if (success && voucherNo > 0)
                {
                    // Room status is written only after the voucher insert has returned a positive
                    // number, so these rows always refer to a saved checkout.
                    UpdateRoomStatusTables();
                    success = true;
                    _viewModel._summaryData.LastVNo = vsd.GetVoucherSeriesNoWithCharacter(_voucherSeries, voucherNo);

                    //Success Message
                    msh.MessageBox(MessageType.Info, "Transaction saved successfully with VoucherNo " + _viewModel._summaryData.LastVNo);
                    //SMS Processing
                    if (sendSMS)
                    {
                        new SMSHelper().SMSProcess(_fmData, _viewModel._headerData, null);
                    }
                    // Records the last series and number on the shared form data. Other code
                    // reading _fmData then sees this voucher as the latest.
                    vsd.VoucherSeriesDisplay(_viewModel._headerData.LastVNo, 0);
                    _fmData.LastVoucherSeries = _voucherSeries;
                    _fmData.LastVoucherNo = voucherNo;
                }
                else
                {
                    //Please check the entered values.
                    msh.MessageBox(MessageType.Info, "Please check the entered values.");
                }
            }

            return success;
        }


        /// <summary>
        /// To check whether the same room is already checkedout or not
        /// </summary>
        private int OnSaveRoomCheckoutValidation()
        {
            // Returns 0 when no room is selected, which SaveMechanism treats the same as a room
            // that is free to check out.
            int result = 0;
            if (_viewModel._headerData.Room != null && _viewModel._headerData.Room.Id > 0)
            {
                result = ch.GetRoomCurrentStatusToCheckout(_viewModel._headerData.Room.Id,_viewModel._headerData.CheckinTransId);
            }
            return result;
        }

        /// <summary>
        /// Builds and sends SMS messages from SMSConfiguration.xml. Only top-level elements whose
        /// MenuItemId equals this form's menu item are used, and each child of such an element is
        /// one recipient. A recipient's Type is either "Constant", meaning its Value is the mobile
        /// number, or anything else, meaning Value names a header property holding the number. The
        /// recipient's own children are the message parts, joined with single spaces.
        /// </summary>
        private void SMSProcess()
        {
            XElement xParent = GetSMSConfigurationXElement();
            if (xParent != null)
            {
                foreach (XElement xele in xParent.Elements())
                {
                    if (Convert.ToInt32(xele.Attribute("MenuItemId").Value).Equals(_fmData.MenuItemId))
                    {
                        ReportConfigGroupByHelper helper = new ReportConfigGroupByHelper();
                        foreach (XElement xele1 in xele.Elements())
                        {
                            // The URL template is read from SMSUri.txt again for each recipient,
                            // so every message starts from an unreplaced template.
                            string url = GetSMSUri();
                            string mobileValue = string.Empty;
                            if (xele1.Attribute("Type").Value == "Constant")
                            {
                                mobileValue = xele1.Attribute("Value").Value;
                            }
                            else
                            {
                                object obj = _viewModel._headerData;
                                mobileValue = helper.GetPropertyValue(obj, xele1.Attribute("Value").Value);
                            }

                            string msgValue = string.Empty;
                            foreach (XElement xele2 in xele1.Elements())
                            {
                                if (xele2.Attribute("Type").Value == "Constant")
                                {
                                    msgValue = msgValue + " " + xele2.Attribute("Value").Value;
                                }
                                else if (xele2.Attribute("Type").Value == "Variable")
                                {
                                    // A "Room" variable lists the Room of every body row,
                                    // comma-separated with no trailing comma. For example, two
                                    // rows 101 and 102 give " 101,102". Other variables are read
                                    // from the header.
                                    if (xele2.Attribute("Value").Value == "Room")
                                    {
                                        string roomValues = string.Empty;
                                        int roomcount = 0;
                                        foreach (RoomCheckOutBodyData data in _viewModel._roomCheckOutDataSource)
                                        {
                                            roomcount = roomcount + 1;
                                            object obj = data;
                                            string n = helper.GetPropertyValue(obj, xele2.Attribute("Value").Value);
                                            if (roomcount < _viewModel._roomCheckOutDataSource.Count())
                                            {
                                                roomValues = roomValues + n + ",";
                                            }
                                            else
                                            {
                                                roomValues = roomValues + n;
                                            }
                                        }
                                        msgValue = msgValue + " " + roomValues;
                                    }
                                    else
                                    {
                                        object obj = _viewModel._headerData;
                                        string n = helper.GetPropertyValue(obj, xele2.Attribute("Value").Value);
                                        msgValue = msgValue + " " + n;
                                    }
                                }
                            }
                            msgValue = msgValue.Trim();
                            // Message and mobile are URL-escaped before they replace their
                            // placeholders, so spaces and commas survive in the query string.
                            url = url.Replace("xxxfusilmsgxxx", Uri.EscapeDataString(msgValue));
                            url = url.Replace("xxxfusilmobilexxx", Uri.EscapeDataString(mobileValue ?? string.Empty));
                            SendSMSUsingUrl(url);

                        }
                    }
                }

            }
        }
        /// <summary>
        /// Returns the first line of SMSUri.txt in the application folder, or an empty string when
        /// the file is absent.
        /// </summary>
        string GetSMSUri()
        {
            string uriString = string.Empty;
            string currentDirectory = AppDomain.CurrentDomain.BaseDirectory;
            string filePath = currentDirectory + @"SMSUri.txt";
            if (File.Exists(filePath))
            {
                StreamReader sr = new StreamReader(filePath);
                uriString = sr.ReadLine();
            }
            return uriString;
        }
        /// <summary>
        /// Sends a GET request and discards the response body. Returns true once any response
        /// arrives. WebRequest and HttpWebRequest throw for an empty or invalid URL and for error
        /// HTTP statuses, and those cases show the message and return false.
        /// </summary>
        public bool SendSMSUsingUrl(string smsUri)
        {
            try
            {
                HttpWebRequest myReq = null;

                myReq = (HttpWebRequest)WebRequest.Create(smsUri);

                HttpWebResponse HttpWResp;

                HttpWResp = (HttpWebResponse)myReq.GetResponse();

                StreamReader sr = new StreamReader(HttpWResp.GetResponseStream());

                string content = sr.ReadToEnd();

                sr.Close();

                HttpWResp.Close();

                return true;
            }
            catch (Exception ex)
            {
                msh.MessageBox(MessageType.Error, ex.Message);
                return false;
            }
        }

        /// <summary>
        /// Returns null when SMSConfiguration.xml is absent, and SMSProcess then sends nothing.
        /// </summary>
        XElement GetSMSConfigurationXElement()
        {
            string currentDirectory = AppDomain.CurrentDomain.BaseDirectory;
            string filePath = currentDirectory + @"SMSConfiguration.xml";
            if (File.Exists(filePath))
            {
                return XElement.Load(filePath);
            }
            return null;
        }

        /// <summary>
        /// Single-room checkout always uses the per-room status update. The group version is kept
        /// as a separate method.
        /// </summary>
        private void UpdateRoomStatusTables()
        {
                UpdateRoomStatusAndRoomCollectionTable();
        }
      
        /// <summary>
        /// For Only Multi Room Checkout
        /// </summary>
        private void UpdateRoomStatusAndRoomCollectionTableForGroupCheckOut()
        {
            // Each TransData pairs a room with its check-in transaction id from the map built by
            // GetCheckinRooms. A room missing from the map is sent with TransId 0.
            XElement xele = new XElement("Trans");

            foreach (RoomCheckOUTData data in _viewModel._groupCheckOutList)
            {
                long transId = 0;
                List<KeyValuePair<long, long>> list = _viewModel._roomAndTransIdList.Where(x => x.Key.Equals(data.Room.Id)).ToList();
                if (list != null && list.Count > 0)
                {
                    transId = list[0].Value;
                }
                XElement xele1 = new XElement("TransData",
                                           new XAttribute("RoomId", data.Room.Id),
                                           new XAttribute("TransId", transId));
                xele.Add(xele1);
            }
            // The checkout's transaction id is looked up from the menu item, series and voucherNo.
            // This only works after the insert has set voucherNo.
            long roomCheckoutTransId = _roomServiceHelper.GetTransId(_fmData.MenuItemId, _voucherSeries, voucherNo);
            XElement checkin_roomstatus_elements = _viewModel.GetRoomStatusDataXElementForGroupCheckOutDB(roomCheckoutTransId);
            xele.Add(checkin_roomstatus_elements);

            string result1 = dch.GetResultFromDataBase(SPName.INSERT.ToString(), xele, TransType.RECHECKOUTUPDATESTATUS.ToString());

            //For Roomcollection updation(Voucher wise transaction summarization 
            XElement checkin_roomcollection_elements = _viewModel.GetRoomCollectionDataXElementForGroupCheckOutDB(roomCheckoutTransId, _viewModel._groupCheckOutList);
            // Room collection rows are sent in a second, separate database call after the status
            // update. Neither result is inspected.
            string result2 = dch.GetResultFromDataBase(SPName.INSERT.ToString(), checkin_roomcollection_elements, TransType.ADDROOMCOLLECTIONGROUP.ToString());
        }
      
        /// <summary>
        /// Status rows use _viewModel._transId, which SaveMechanism computes before the insert.
        /// </summary>
        private void UpdateRoomStatusAndRoomCollectionTable()
        {
            //For RoomStatus Updation
            XElement xele = _viewModel.GetRoomStatusDataXElementForDB(_viewModel._transId);
            string result = dch.GetResultFromDataBase(SPName.INSERT.ToString(), xele, TransType.RECHECKOUTUPDATESTATUS.ToString());

            //For Checking RoomGridLock 
            if (_viewModel._roomCheckOutDataSource != null && _viewModel._roomCheckOutDataSource.Count > 0)
            {
                foreach (RoomCheckOutBodyData data in _viewModel._roomCheckOutDataSource)
                {
                    // Only selected rows, where Select is 1, are linked. Each is sent in its own
                    // call, pairing the room with the header's check-in and checkout transaction
                    // ids.
                    if (data.Select == 1)
                    {
                        XElement xele1 = new XElement("Room");
                        XElement xele2 = new XElement("RoomData",
                                            new XAttribute("RoomId", data.Room.Id),
                                            new XAttribute("CheckinTransId", _viewModel._headerData.CheckinTransId),
                                            new XAttribute("CheckoutTransId", _viewModel._transId));

                        xele1.Add(xele2);
                        string result1 = dch.GetResultFromDataBase(SPName.INSERT.ToString(), xele1, TransType.ADDROOMCHECKOUTTRANSID.ToString());
                    }
                }
            }
        }
     
        /// <summary>
        /// Getting all XElement Data gathered into a single XML Document, inorder to manage
        /// Single Database connection and Transaction management
        /// </summary>
        private XElement GetXElementForSave()
        {
            XElement xele = new XElement("Trans");

            // The check-in transaction id is set here, before the element builders run. Both the
            // pending elements below and the later room-status update depend on it.
            _viewModel._headerData.CheckinTransId = GetCheckInTransIdByVoucherNo();

            // Voucher Series based on date range changed.
            _voucherSeries = new VoucherHelper().GetAdvancedVoucherSeries(_fmData.MenuItemId, _viewModel._headerData.Date,
                _viewModel._headerData.Branch.VoucherSeriesText, _viewModel._headerData.CustomerAccount.VoucherSeriesText,
                _viewModel._headerData.Executive.VoucherSeriesText,string.Empty,string.Empty,string.Empty,
                _viewModel._headerData.ManualVoucher, _voucherSeries);
            XElement voucher_elements = ch.GetAdvancedVoucherDataXElement(_fmData.MenuItemId, _voucherSeries, voucherNo, editedVoucherNo, _viewModel._editMode, _viewModel._transId, _viewModel._headerData.ManualVoucher);
           
            XElement header_elements = _viewModel.GetHeaderDataXElement();
            XElement checkin_collection_elements = _viewModel.GetCollectionDataXElement();
            XElement ledger_elements = _viewModel.GetLedgerDataXElementRowWiseForCredit();
            XElement pending_elements = _viewModel.GetPendingDataXElement(editRoomsList.Count(), _viewModel._headerData.CheckinTransId);
            XElement customer_info_details_elements = _viewModel.GetCustomerInfoDataXElement();
            XElement chargesdeduction = new VoucherDataHelper().GetChargesDeductionXElement(_fmData.MenuItemId, _viewModel._transId,_viewModel._chargesDeductionsDataSource.ToList());
            XElement summary_elements = _viewModel.GetSummaryDataXElement();
            XElement roomotertaxes_elements = _viewModel.GetRoomOtherTaxesXElementRowWise();
            
            XElement checkout_elements = _viewModel.GetGroupCheckOUTDataXElementForDB();

            bool isDateAndTimeExtraChargeExist = false;
            // The extra date-and-time charge is flagged only while the intermediate-date grid
            // column is visible.
            if (dgtcIntermediateDate.Visibility == System.Windows.Visibility.Visible)
            {
                isDateAndTimeExtraChargeExist = true;
            }
            XElement checkin_elements = _viewModel.GetCheckInDataXElementForGroupCheckin(isDateAndTimeExtraChargeExist);

            XElement extraPersonsAndBeds_elements = _viewModel.GetExtraPersonsAndBedsDataXElementForDB();

            XElement roomservicedetails = _viewModel.GetRoomServiceDetailsForCheckOut();
           
            // Nothing is added unless the group checkout element has children, in which case an
            // empty Trans root is returned. Edit mode leaves out the voucher elements and orders
            // the rest differently.
            if (checkout_elements != null && checkout_elements.HasElements)
            {
                if (!_viewModel._editMode)
                    xele.Add(voucher_elements, header_elements, customer_info_details_elements, pending_elements, extraPersonsAndBeds_elements, checkin_elements, checkout_elements, roomotertaxes_elements, 
                        checkin_collection_elements,ledger_elements,chargesdeduction,summary_elements,roomservicedetails);
                else
                    xele.Add(header_elements,  checkin_elements, customer_info_details_elements, pending_elements, extraPersonsAndBeds_elements, checkout_elements, checkin_collection_elements, ledger_elements, roomotertaxes_elements,chargesdeduction,summary_elements,roomservicedetails);
            }


            return xele;
        }
        #endregion
    }
}
