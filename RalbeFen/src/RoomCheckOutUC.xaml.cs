/*
 * Builds the room check-out screen's day-by-day ledger and fills its room rows and header from XML
 * returned by database queries. IfLVEnabled works through each room row in the view model and
 * queries that room's figures using its check-in details. It turns those figures into dated ledger
 * rows, places a blank row carrying the running balance after each day, and calls UpdateFooterData
 * to copy the totals into the summary. The filling methods parse result XML, branch on group
 * element names such as Header, RoomCheckIn, RoomCheckOut, Advance and Pending, and then add rows
 * or adjust header amounts. Several of them add to AdvancePaid instead of overwriting it, so
 * running them more than once stacks the amounts. All shared state lives in _viewModel and in
 * roomIdList.
 */
using DevExpress.Xpf.Core;
using DevExpress.Xpf.Grid;
using PrivoLia;
using GarlaRex;
using GarlaRex.Helpers;
using TalleTor.Constants;
using TalleTor.Helpers;
using TalleTor.Rules;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Media.Animation;
using System.Xml.Linq;
using TalleTor;

namespace RalbeFen
{
    /// <summary>
    /// Interaction logic for RoomCheckOutUC.xaml
    /// </summary>
    public partial class RoomCheckOutUC : System.Windows.Controls.UserControl, ITransaction
    {
        #region Methods 

        /// <summary>
        /// Produces the ledger rows in _viewModel._roomCheckOutLVDataSource. It only appends to
        /// that list and never clears it. Any reset must therefore happen before the call, and
        /// every balance it computes also counts rows already in the list, including rows from
        /// earlier rooms.
        /// </summary>
        private void IfLVEnabled()
        {
            // With no room rows nothing is built and UpdateFooterData is not called, so the
            // summary keeps whatever values it already had.
            if (_viewModel._roomCheckOutDataSource.Count > 0)
            {
                foreach (RoomCheckOutBodyData i in _viewModel._roomCheckOutDataSource)
                {
                    // These lists start empty, so if a query returns nothing, the later lookups
                    // against them simply find no matches and the template defaults are used.
                    List<XElement> menuItemIdDataList = new List<XElement>();
                    List<XElement> menuItemIdAccountsList = new List<XElement>();

                    List<XElement> receiptsAccountList = new List<XElement>();
                    // Screen configuration is fetched again for each room. It supplies the display
                    // captions, which are matched by their ColumnName attribute.
                    List<XElement> XElementList = ApplyingScreenConfigurationForLV();

                    // The check-in date is the base for two things: the yyyy-MM-dd value sent in
                    // the request, and the date of the first ledger block built in the day loop
                    // below.
                    DateTime checkInDate = Convert.ToDateTime(i.CheckInDate);

                    // This one request element is reused for all three queries made for the room.
                    // It carries both menu item ids, the check-in transaction and the header's
                    // check-out date.
                    XElement menuItemIdData = new XElement("Room", new XElement("RoomData",
                                new XAttribute("ReceiptMenuItemId", Convert.ToInt32(TalleTor.LandevelEnums.MenuItemId.AcccountBillSundry)),
                                new XAttribute("ServicesMenuItemId", Convert.ToInt32(TalleTor.LandevelEnums.MenuItemId.AcccountSales)),
                                new XAttribute("CheckInDate", checkInDate.ToString("yyyy-MM-dd")),
                                new XAttribute("CheckInTransId", i.CheckinTransId),
                                new XAttribute("CheckOutDate", _viewModel._headerData.CheckOutDateAsString)
                        ));
                    string actionName7 = TalleTor.LandevelEnums.SPName.Use_SelectAccountByMenuItem.ToString();
                    string transType7 = TalleTor.LandevelEnums.TransType.SelectLVCommonSPMenuItemData.ToString();
                    // Only the first child element of this result is read below. Its attributes
                    // supply the room's per-day rent, tax, service, guest charge, discount and
                    // advance figures.
                    string dataXml7 = dch.GetResultFromDataBase(actionName7, menuItemIdData, transType7);
                    if (!string.IsNullOrEmpty(dataXml7))
                    {
                        XElement dataXele = XElement.Parse(dataXml7);
                        if (dataXele != null && dataXele.HasElements)
                        {
                            menuItemIdDataList = dataXele.Elements().ToList();
                        }
                    }
                    // days sets how many dated blocks are built. A value of zero or less builds no
                    // dated rows, so the advance row is not added, and the guest charge is left
                    // undivided.
                    int days = i.CheckIndays;

                    List<RoomCheckOutLVData> roomCheckoutList = new List<RoomCheckOutLVData>();

                    // The five per-day templates all follow one pattern. The caption comes from
                    // the first configuration element whose ColumnName equals the template name,
                    // and falls back to that name when there is no match or the caption is empty.
                    // The charge comes from the first per-room element when one exists.
                    RoomCheckOutLVData data1 = new RoomCheckOutLVData();
                    data1.Name = "Room Rent/Day";
                    // The lookup reads the ColumnName and Caption values directly, so every
                    // configuration element is expected to carry both attributes.
                    List<XElement> accntConfigxEle1 = XElementList.Where(x => x.Attribute("ColumnName").Value.Equals(data1.Name)).ToList();
                    if (accntConfigxEle1 != null && accntConfigxEle1.Count > 0)
                    {
                        if (!string.IsNullOrEmpty(accntConfigxEle1[0].Attribute("Caption").Value))
                        {
                            data1.Caption = accntConfigxEle1[0].Attribute("Caption").Value;
                        }
                        else
                        {
                            data1.Caption = "Room Rent/Day";
                        }
                    }
                    else
                    {
                        data1.Caption = "Room Rent/Day";
                    }
                    if (menuItemIdDataList != null && menuItemIdDataList.Count>0)
                        data1.Charges = Convert.ToDecimal(menuItemIdDataList[0].Attribute("RoomRentPerDay").Value);
                    roomCheckoutList.Add(data1);

                    RoomCheckOutLVData data2 = new RoomCheckOutLVData();
                    data2.Name = "Luxury Tax/Day";
                    List<XElement> accntConfigxEle2 = XElementList.Where(x => x.Attribute("ColumnName").Value.Equals(data2.Name)).ToList();
                    if (accntConfigxEle2 != null && accntConfigxEle2.Count > 0)
                    {
                        if (!string.IsNullOrEmpty(accntConfigxEle2[0].Attribute("Caption").Value))
                        {
                            data2.Caption = accntConfigxEle2[0].Attribute("Caption").Value;
                        }
                        else
                        {
                            data2.Caption = "Luxury Tax/Day";
                        }
                    }
                    else
                    {
                        data2.Caption = "Luxury Tax/Day";
                    }
                    if (menuItemIdDataList != null && menuItemIdDataList.Count > 0)
                        data2.Charges = Convert.ToDecimal(menuItemIdDataList[0].Attribute("LuxuryTaxPerDay").Value);
                    roomCheckoutList.Add(data2);

                    RoomCheckOutLVData data3 = new RoomCheckOutLVData();
                    data3.Name = "ST/Day";
                    List<XElement> accntConfigxEle3 = XElementList.Where(x => x.Attribute("ColumnName").Value.Equals(data3.Name)).ToList();
                    if (accntConfigxEle3 != null && accntConfigxEle3.Count > 0)
                    {
                        if (!string.IsNullOrEmpty(accntConfigxEle3[0].Attribute("Caption").Value))
                        {
                            data3.Caption = accntConfigxEle3[0].Attribute("Caption").Value;
                        }
                        else
                        {
                            data3.Caption = "ST/Day";
                        }
                    }
                    else
                    {
                        data3.Caption = "ST/Day";
                    }
                    if (menuItemIdDataList != null && menuItemIdDataList.Count > 0)
                        data3.Charges = Convert.ToDecimal(menuItemIdDataList[0].Attribute("STPerDay").Value);
                    roomCheckoutList.Add(data3);

                    RoomCheckOutLVData data4 = new RoomCheckOutLVData();
                    data4.Name = "Guest Charge/Day";
                    List<XElement> accntConfigxEle4 = XElementList.Where(x => x.Attribute("ColumnName").Value.Equals(data4.Name)).ToList();
                    if (accntConfigxEle4 != null && accntConfigxEle4.Count > 0)
                    {
                        if (!string.IsNullOrEmpty(accntConfigxEle4[0].Attribute("Caption").Value))
                        {
                            data4.Caption = accntConfigxEle4[0].Attribute("Caption").Value;
                        }
                        else
                        {
                            data4.Caption = "Guest Charge/Day";
                        }
                    }
                    else
                    {
                        data4.Caption = "Guest Charge/Day";
                    }
                    // The guest charge is divided across the stay. For example, a
                    // GuestChargePerDay of 300 with days 3 gives 100 on each day's row. The days>0
                    // test keeps a zero-day stay from dividing by zero.
                    if (menuItemIdDataList != null && menuItemIdDataList.Count > 0 && days>0)
                        data4.Charges = Convert.ToDecimal(menuItemIdDataList[0].Attribute("GuestChargePerDay").Value)/days;
                    roomCheckoutList.Add(data4);

                    RoomCheckOutLVData data5 = new RoomCheckOutLVData();
                    data5.Name = "Disc/Day";
                    List<XElement> accntConfigxEle5 = XElementList.Where(x => x.Attribute("ColumnName").Value.Equals(data5.Name)).ToList();
                    if (accntConfigxEle5 != null && accntConfigxEle5.Count > 0)
                    {
                        if (!string.IsNullOrEmpty(accntConfigxEle5[0].Attribute("Caption").Value))
                        {
                            data5.Caption = accntConfigxEle5[0].Attribute("Caption").Value;
                        }
                        else
                        {
                            data5.Caption = "Disc/Day";
                        }
                    }
                    else
                    {
                        data5.Caption = "Disc/Day";
                    }
                    if (menuItemIdDataList != null && menuItemIdDataList.Count > 0)
                        data5.Charges = Convert.ToDecimal(menuItemIdDataList[0].Attribute("DiscPerDay").Value);
                    roomCheckoutList.Add(data5);

                    // The last two templates take their name and caption from the session's menu
                    // item list, not from the screen configuration, and their charges are not set
                    // here. If no menu item matches, they still join the template list with
                    // default values.
                    RoomCheckOutLVData data6 = new RoomCheckOutLVData();
                    List<FusilMenuItemData> list1 = LoginUserSession._FusilMenuItemDataList.Where(x => x.MenuItemId.Equals(Convert.ToInt32(TalleTor.LandevelEnums.MenuItemId.AcccountSales))).ToList();
                    if (list1 != null && list1.Count>0)
                    {
                        data6.Name=list1[0].MenuItemName;
                        data6.Caption=list1[0].MenuItemCaption;
                        if(string.IsNullOrEmpty(data6.Caption))
                            data6.Caption = data6.Name;
                    }
                    roomCheckoutList.Add(data6);

                    RoomCheckOutLVData data7 = new RoomCheckOutLVData();
                    List<FusilMenuItemData> list2 = LoginUserSession._FusilMenuItemDataList.Where(x => x.MenuItemId.Equals(Convert.ToInt32(TalleTor.LandevelEnums.MenuItemId.AcccountBillSundry))).ToList();
                    if (list2 != null && list2.Count > 0)
                    {
                        data7.Name = list2[0].MenuItemName;
                        data7.Caption = list2[0].MenuItemCaption;
                        if (string.IsNullOrEmpty(data7.Caption))
                            data7.Caption = data7.Name;
                    }
                    roomCheckoutList.Add(data7);

                    // Two more queries reuse the same request. The first returns dated service
                    // entries and the second returns dated receipt entries. Both are matched later
                    // on their Date attribute in yyyy-MM-dd form.
                    string actionName1 = TalleTor.LandevelEnums.SPName.Use_SelectAccountByMenuItem.ToString();
                    string transType1 = TalleTor.LandevelEnums.TransType.SelectLVCommonSPReceiptsServices.ToString();
                    string dataXml1 = dch.GetResultFromDataBase(actionName1, menuItemIdData, transType1);
                    if (!string.IsNullOrEmpty(dataXml1))
                    {
                        XElement dataXele = XElement.Parse(dataXml1);
                        if (dataXele != null && dataXele.HasElements)
                        {
                            menuItemIdAccountsList = dataXele.Elements().ToList();
                        }
                    }

                    string actionName2 = TalleTor.LandevelEnums.SPName.Use_SelectAccountByMenuItem.ToString();
                    string transType2 = TalleTor.LandevelEnums.TransType.SelectLVCommonSPReceiptsAccounts.ToString();
                    string dataXml2 = dch.GetResultFromDataBase(actionName2, menuItemIdData, transType2);
                    if (!string.IsNullOrEmpty(dataXml2))
                    {
                        XElement dataXele = XElement.Parse(dataXml2);
                        if (dataXele != null && dataXele.HasElements)
                        {
                            receiptsAccountList = dataXele.Elements().ToList();
                        }
                    }

                    // c records whether the opening rows have been written for this room. It is
                    // reset for each room and incremented only once, so only the first template on
                    // the first day goes through the opening branch.
                    int c=0;
                    // One block of rows is built per day of stay, dated from check-in. For
                    // example, days 3 gives blocks for check-in day plus 0, 1 and 2 days.
                    for (int j = 0; j < days; j++)
                    {
                        DateTime date = checkInDate.AddDays(j);

                        foreach (RoomCheckOutLVData k in roomCheckoutList)
                        {
                            RoomCheckOutLVBodyData checkOutLVBodyDataObj = new RoomCheckOutLVBodyData();
                            // Displayed dates use dd-MM-yyyy, while matching against the account
                            // entries below uses yyyy-MM-dd. The two formats must not be mixed up.
                            checkOutLVBodyDataObj.Date = date.ToString("dd-MM-yyyy");
                            if (j == 0)
                            {
                                // The opening pair is the advance row followed by the first
                                // template, which is Room Rent/Day. Both are added without the
                                // non-zero filter. The continue skips the shared handling below,
                                // so that template is not added a second time on day 0.
                                if (c == 0)
                                {
                                    checkOutLVBodyDataObj.Desc = "Advance Paid";
                                    // The advance row's caption comes from the Total Paid
                                    // configuration entry, with Advance Paid as the fallback.
                                    List<XElement> accntConfigxEle = XElementList.Where(x => x.Attribute("ColumnName").Value.Equals("Total Paid")).ToList();
                                    if (accntConfigxEle != null && accntConfigxEle.Count > 0)
                                    {
                                        if (!string.IsNullOrEmpty(accntConfigxEle[0].Attribute("Caption").Value))
                                        {
                                            checkOutLVBodyDataObj.Caption = accntConfigxEle[0].Attribute("Caption").Value;
                                        }
                                        else
                                        {
                                            checkOutLVBodyDataObj.Caption = "Advance Paid";
                                        }
                                    }
                                    else
                                    {
                                        checkOutLVBodyDataObj.Caption = "Advance Paid";
                                    }
                                    if (menuItemIdDataList != null && menuItemIdDataList.Count>0)
                                        checkOutLVBodyDataObj.Credit = Convert.ToDecimal(menuItemIdDataList[0].Attribute("AdvancePaid").Value);

                                    _viewModel._roomCheckOutLVDataSource.Add(checkOutLVBodyDataObj);

                                    RoomCheckOutLVBodyData checkOutLVBodyDataObj1 = new RoomCheckOutLVBodyData();
                                    checkOutLVBodyDataObj1.Date = date.ToString("dd-MM-yyyy");
                                    checkOutLVBodyDataObj1.Desc = k.Name;
                                    checkOutLVBodyDataObj1.Caption = k.Caption;
                                    checkOutLVBodyDataObj1.Charges = k.Charges;
                                    _viewModel._roomCheckOutLVDataSource.Add(checkOutLVBodyDataObj1);
                                    c++;
                                    continue;
                                }
                            }
                            
                            checkOutLVBodyDataObj.Desc = k.Name;
                            checkOutLVBodyDataObj.Caption = k.Caption;
                            checkOutLVBodyDataObj.Charges = k.Charges;
                            // Only a row whose Name is exactly Room Services takes its charge from
                            // the service entries for this date. The first matching entry replaces
                            // the template charge. Because the two menu-based templates take their
                            // names from the session list, whether they match here depends on
                            // those names.
                            if (checkOutLVBodyDataObj.Desc.Equals("Room Services"))
                            {

                                List<decimal> Add = menuItemIdAccountsList.Where(x => x.Attribute("Date").Value.Equals(date.ToString("yyyy-MM-dd"))).Select(x => Convert.ToDecimal(x.Attribute("Credit").Value)).ToList();
                                if (Add != null && Add.Count > 0)
                                {
                                    checkOutLVBodyDataObj.Charges = Add[0];
                                }
                                
                            }
                            // Receipts work the same way, but the matched entry's Credit goes into
                            // the row's Credit, and the template charge stays in Charges.
                            if (checkOutLVBodyDataObj.Desc.Equals("Room Receipts"))
                            {

                                List<decimal> Add = receiptsAccountList.Where(x => x.Attribute("Date").Value.Equals(date.ToString("yyyy-MM-dd"))).Select(x => Convert.ToDecimal(x.Attribute("Credit").Value)).ToList();
                                if (Add != null && Add.Count > 0)
                                {
                                    checkOutLVBodyDataObj.Credit= Add[0];
                                }
                                
                            }

                            // Rows whose charge and credit are both zero or below are left out.
                            // For example, a zero-rate tax row does not appear for that day.
                            if (checkOutLVBodyDataObj.Charges > 0 || checkOutLVBodyDataObj.Credit > 0)
                            {
                                _viewModel._roomCheckOutLVDataSource.Add(checkOutLVBodyDataObj);
                            }
                        }

                        // This empty row separates one day's block from the next and carries the
                        // running balance computed just below.
                        _viewModel._roomCheckOutLVDataSource.Add(new RoomCheckOutLVBodyData());

                        if (_viewModel._roomCheckOutLVDataSource.Count > 0)
                        {
                            RoomCheckOutLVBodyData tempRowData = _viewModel._roomCheckOutLVDataSource[_viewModel._roomCheckOutLVDataSource.Count - 1];

                            if (tempRowData != null)
                            {
                                // The balance is taken over the whole list, including earlier
                                // days, earlier rooms and the opening advance row. For example,
                                // charges of 1000 and 120 against a credit of 500 give the blank
                                // row a balance of 620.
                                tempRowData.Balance = _viewModel._roomCheckOutLVDataSource.Sum(x => x.Charges) - _viewModel._roomCheckOutLVDataSource.Sum(x => x.Credit);
                            }
                        }
                    }
                    // The footer is refreshed after each room, so it reflects the last blank row
                    // written so far.
                    UpdateFooterData();
                }
            }
        }

        /// <summary>
        /// Copies the totals into the summary. Charges and Credit are summed over every row.
        /// Balance is copied from the last row, which after IfLVEnabled is the last day's blank
        /// row. On an empty list the sums become zero and Balance keeps its previous value.
        /// </summary>
        public void UpdateFooterData()
        {
            _viewModel._summaryLVData.Charges = _viewModel._roomCheckOutLVDataSource.Sum(x => x.Charges);
            _viewModel._summaryLVData.Credit = _viewModel._roomCheckOutLVDataSource.Sum(x => x.Credit);
            if (_viewModel._roomCheckOutLVDataSource.Count > 0)
            {
                RoomCheckOutLVBodyData tempRowData = _viewModel._roomCheckOutLVDataSource[_viewModel._roomCheckOutLVDataSource.Count - 1];

                if (tempRowData != null)
                {
                    _viewModel._summaryLVData.Balance = tempRowData.Balance;
                }
            }
        }

        //Get List of Column Headers values for LedgerView from Database

        private List<XElement> ApplyingScreenConfigurationForLV()
        {
            // Returns an empty list when no configuration is found, so every caption lookup falls
            // back to its default text.
            List<XElement> _ele = new List<XElement>();
            // Configuration is requested for the HotelBill menu item and the logged-in user's
            // role.
            XElement dataXele = ch.GetScreenConfigurationData(Convert.ToInt32(TalleTor.LandevelEnums.MenuItemId.HotelBill), LoginUserSession._userRoleId);
            if (dataXele != null && dataXele.HasElements)
            {
                foreach (XElement x in dataXele.Elements())
                {
                    // If there are several Header groups, each one overwrites _ele, so the last
                    // group is the one used.
                    if (x.Name.ToString() == "Header")
                    {
                        _ele = x.Elements().ToList();
                    }
                }
            }
            return _ele;
        }

        private void FillingProcessWhereVoucherChangedAtEditMode()
        {
            // Without a voucher number nothing runs, and that includes the follow-on
            // FillingProcessWhereVoucherChanged call.
            if (!string.IsNullOrEmpty(_viewModel._headerData.RCIVoucherNo))
            {
                // The helper's split is used first. If it does not yield exactly two parts, a
                // plain split on spaces is tried instead. Element 0 is then sent as VS and element
                // 1 as VN.
                string[] results=vsd.GetVoucherSeriesAndVoucherNoBySpliting(_viewModel._headerData.RCIVoucherNo);
                if (results.Length != 2)
                {
                    results = _viewModel._headerData.RCIVoucherNo.Split(' ');
                }
                
                XElement GroupRoomData = new XElement("Room", new XElement("RoomData",
                                          new XAttribute("VS", results[0]),
                                          new XAttribute("VN", results[1]),
                                          new XAttribute("MenuItemId", Convert.ToInt32(TalleTor.LandevelEnums.MenuItemId.HotelBill)),
                                          new XAttribute("TransId", _viewModel._transId)));

                string actionName = TalleTor.LandevelEnums.SPName.Use_SelectAccountByMenuItem.ToString();
                string transType = TalleTor.LandevelEnums.TransType.SelectCheckOutPermission.ToString();
                // The request ties the voucher to the HotelBill menu item and the current
                // transaction id, and asks for the checkout-permission data.
                string dataXml = dch.GetResultFromDataBase(actionName, GroupRoomData, transType);
                if (!string.IsNullOrEmpty(dataXml))
                {
                    XElement xEle = XElement.Parse(dataXml);
                    // roomIdList becomes the rooms returned for this voucher minus those already
                    // shown as rows. Remove drops only the first occurrence of each id, so an id
                    // returned twice keeps one copy. If the query returns nothing, roomIdList
                    // keeps its earlier contents.
                    roomIdList = xEle.Elements().Select(x => Convert.ToInt64(x.Attribute("RoomId").Value)).ToList();
                    foreach (RoomCheckOutBodyData i in _viewModel._roomCheckOutDataSource)
                    {
                        roomIdList.Remove(i.Room.Id);
                    }
                }
                // This runs whether or not the query returned data, as long as a voucher number
                // was present.
                FillingProcessWhereVoucherChanged();
            }
        }
        
        /// <summary>
        /// Queries each checkout transaction separately. All results are merged into the same room
        /// rows and header, and AdvancePaid grows with every transaction processed.
        /// </summary>
        private void FillingProcessWhereReceivableVoucherChanged(List<CommonMstData> CheckOutTransIdList)
        {
            if (CheckOutTransIdList != null && CheckOutTransIdList.Count > 0)
            {
                foreach (CommonMstData j in CheckOutTransIdList)
                {
                    // The request pairs one checkout transaction id with the RoomCheckOut menu
                    // item id.
                    XElement GroupRoomData = new XElement("Room", new XElement("RoomData",
                                new XAttribute("CheckOutTransId", j.Id),
                                new XAttribute("CheckOutMenuItemId", Convert.ToInt32(TalleTor.LandevelEnums.MenuItemId.RoomCheckOut))));

                    string actionName = TalleTor.LandevelEnums.SPName.Use_SelectAccountByMenuItem.ToString();
                    string transType = TalleTor.LandevelEnums.TransType.FillingProcessWhereReceivableVoucherChanged.ToString();
                    string dataXml = dch.GetResultFromDataBase(actionName, GroupRoomData, transType);
                    if (!string.IsNullOrEmpty(dataXml))
                    {
                        XElement xEle = XElement.Parse(dataXml);
                        if (xEle != null && xEle.HasElements)
                        {
                            // The root's children wrap the named groups, so the walk goes through
                            // grandchildren to reach Header, RoomCheckIn, RoomCheckOut and
                            // Pending.
                            foreach (XElement v in xEle.Elements().Elements())
                            {
                                // Header uses its own if statement. The RoomCheckIn chain below is
                                // checked independently for every group.
                                if (v.Name.ToString() == "Header")
                                {
                                    foreach (XElement j1 in v.Elements())
                                    {
                                        HeaderFillingValues(j1);
                                    }
                                }
                                if (v.Name.ToString() == "RoomCheckIn")
                                {
                                    foreach (XElement j1 in v.Elements())
                                    {
                                        foreach (RoomCheckOutBodyData i in _viewModel._roomCheckOutDataSource)
                                        {
                                            // An existing row is filled from the check-in element
                                            // when its room id matches. If several rows share that
                                            // room id, every one of them is filled.
                                            if (i.Room.Id == Convert.ToInt64(j1.Attribute("RoomId").Value))
                                            {
                                                FillingOfReceivableVoucherDetails(j1, i);
                                            }
                                        }
                                    }
                                }
                                else if (v.Name.ToString() == "RoomCheckOut")
                                {
                                    foreach (XElement j1 in v.Elements())
                                    {
                                        // Each checkout element becomes a new row. Its
                                        // intermediate date comes from the list item's Name parsed
                                        // as a date, and its time comes from TypeName.
                                        RoomCheckOutBodyData i = new RoomCheckOutBodyData(_viewModel);
                                        FillingOfReceivableCheckOutDetails(j1, i);
                                        i.IntermediateDate = Convert.ToDateTime(j.Name);
                                        i.IntermediateTime = j.TypeName;

                                        // The date and time are copied onto the first row only
                                        // while the list holds exactly one row. After the first
                                        // add the count is at least two, so later checkout
                                        // elements leave the first row unchanged.
                                        if (_viewModel._roomCheckOutDataSource.Count == 1)
                                        {
                                            _viewModel._roomCheckOutDataSource[0].IntermediateDate = i.IntermediateDate;
                                            _viewModel._roomCheckOutDataSource[0].IntermediateTime = i.IntermediateTime;
                                        }

                                        _viewModel._roomCheckOutDataSource.Add(i);


                                    }

                                    // Only the first element after a descending TransId ordering
                                    // adds to AdvancePaid, and only outside edit mode. For
                                    // example, AdvancePaid 500 with Advance 200 and Payment 100
                                    // becomes 800.
                                    List<XElement> transAdvances = v.Elements().OrderByDescending(x => x.Attribute("TransId").Value).ToList();

                                    if (transAdvances != null && transAdvances.Count>0)
                                    {
                                        if(!_viewModel._editMode)
                                            _viewModel._headerData.AdvancePaid = _viewModel._headerData.AdvancePaid + Convert.ToDecimal(transAdvances[0].Attribute("Advance").Value) + Convert.ToDecimal(transAdvances[0].Attribute("Payment").Value);
                                    }

                                    
                                        
                                }
                                else if (v.Name.ToString() == "Pending")
                                {
                                    foreach (XElement j1 in v.Elements())
                                    {
                                        if (j1.Attribute("PendingId") != null)
                                        {
                                            // When several pending elements carry a PendingId, the
                                            // last one stays in _pendingId.
                                            _viewModel._pendingId = Convert.ToInt64(j1.Attribute("PendingId").Value);
                                        }
                                        if (j1.Attribute("Balance") != null)
                                        {
                                            // When a Balance attribute is present,
                                            // PendingSetOffValue is read and added to AdvancePaid.
                                            // Balance itself is overwritten rather than added, so
                                            // the last pending element's balance is the one kept.
                                            _viewModel._headerData.AdvancePaid = _viewModel._headerData.AdvancePaid + Convert.ToDecimal(j1.Attribute("PendingSetOffValue").Value);
                                            _viewModel._headerData.Balance = Convert.ToDecimal(j1.Attribute("Balance").Value);
                                        }
                                    }
                                }
                            }
                            // Runs once per checkout transaction, after all groups in that
                            // transaction's response have been applied.
                            _viewModel.FillingOfVoucherDetails();
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Fills room rows and header amounts from a check-in result string. An empty string, or a
        /// result with no elements, changes nothing.
        /// </summary>
        private void FillRoomCheckOutValues(string result)
        {
            if (!string.IsNullOrEmpty(result))
            {
                XElement xEle = XElement.Parse(result);
                if (xEle != null && xEle.HasElements)
                {
                    //To assign only roomCheckIn data
                    List<XElement> dataXeleList = xEle.Elements().Elements("RoomCheckIn").ToList();

                    //To insert room object at current grid as a new row
                    if (dataXeleList != null && dataXeleList.Count > 0)
                    {
                        // The RoomCheckIn count checked just above controls this whole walk. A
                        // result with no RoomCheckIn group adds nothing, even if it has Header,
                        // Advance or RoomCheckOut groups.
                        foreach (XElement dataXele in xEle.Elements().Elements())
                        {
                            if (dataXele.Name.ToString() == "Header")
                            {
                                foreach (XElement j in dataXele.Elements())
                                {
                                    HeaderFillingValues(j);
                                }
                            }
                            else if (dataXele.Name.ToString() == "RoomCheckIn")
                            {
                                foreach (XElement j in dataXele.Elements())
                                {
                                    RoomCheckOutBodyData i = new RoomCheckOutBodyData(_viewModel);
                                    long roomId = Convert.ToInt64(j.Attribute("RoomId").Value);
                                    // A room is added only if its id appears in
                                    // _viewModel._roomsList. Check-ins for rooms outside that list
                                    // are skipped silently.
                                    List<CommonMstData> list = _viewModel._roomsList.Where(x => x.Id.Equals(roomId)).ToList();


                                    if (list != null && list.Count > 0)
                                    {
                                        FillingOfGroupCheckinDetails(j, i);
                                        _viewModel._roomCheckOutDataSource.Add(i);
                                    }

                                }

                            }
                            else if (dataXele.Name.ToString() == "Advance")
                            {
                                foreach (XElement j in dataXele.Elements())
                                {
                                    // TotalReceipts is overwritten for each element, so the last
                                    // Advance element decides the value.
                                    _viewModel._headerData.TotalReceipts = Convert.ToDecimal(j.Attribute("TotalReceiptPayment").Value);
                                }

                            }
                            else if (dataXele.Name.ToString() == "RoomCheckOut")
                            {
                                foreach (XElement j in dataXele.Elements())
                                {
                                    // BillValue is added onto the existing AdvancePaid. For
                                    // example, two elements with 400 and 250 raise it by 650.
                                    _viewModel._headerData.AdvancePaid = _viewModel._headerData.AdvancePaid + Convert.ToDecimal(j.Attribute("BillValue").Value);
                                }
                            }
                            else if (dataXele.Name.ToString() == "PassportDetails")
                            {
                                // The whole PassportDetails group is passed on, not its individual
                                // child elements.
                                PassportDetailsFillingValues(dataXele);
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Applies one header element to the view model's header data.
        /// </summary>
        private void HeaderFillingValues(XElement dataXele)
        {
            if(!_viewModel._editMode)
                _viewModel._headerData.Inclusive = Convert.ToBoolean(Convert.ToInt32(dataXele.Attribute("OrderVNoId").Value));

            if (dataXele.Attribute("PriceListId") != null)
            {
                // The price list is looked up by the id text, and only when the attribute exists.
                _viewModel._headerData.PriceList = lh.GetCommonMstData(dataXele.Attribute("PriceListId").Value);
            }

            if (dataXele.Attribute("WarehouseId") != null)
                _viewModel._headerData.IsIGST = Convert.ToBoolean(Convert.ToInt32(dataXele.Attribute("WarehouseId").Value));
        }

        #endregion
    }
}
