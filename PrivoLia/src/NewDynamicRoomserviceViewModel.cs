/*
 * Supports room service, check-in and collection reports. It builds XML filter elements from menu
 * ids and dates, totals report rows into one summary object per report type, and works out stayed
 * days for a row from the server clock. The constructor creates each summary object once and
 * places it as the only item of its summary list. SummaryData, SummaryDataNew and SummaryDataColl
 * therefore write into objects those lists already hold, and UpdateFooterData copies totals from
 * the first list into the footer object. The constructor also reads rate entries from LoginData
 * under the application folder, which creates that folder and its empty XML files when the folder
 * is absent.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Xml.Linq;
using TalleTor.Helpers;
using TalleTor.Constants;
using TalleTor.LandevelEnums;
using System.Collections.ObjectModel;
using System.IO;
using System.Reflection;

namespace PrivoLia
{
    /// <summary>
    /// Holds three parallel sets of report state, one per row type (NewDynamicRoomServiceData,
    /// DynamicRoomCheckInReportData and DynamicRoomCollectionReportData). Each set has a summary
    /// object, two report lists and a summary list, all created in the constructor.
    /// </summary>
    public class NewDynamicRoomserviceViewModel
    {
        /// <summary>
        /// Totals row for NewDynamicRoomServiceData reports. SummaryData writes into it, and it is
        /// also the only item of _summaryDataSource, so assigning a new object to this field would
        /// separate it from that list.
        /// </summary>
        public NewDynamicRoomServiceData _summaryData;
        public List<NewDynamicRoomServiceData> _reportDataSource;
        public List<NewDynamicRoomServiceData> _reportDataSource1;//for new data
        public List<NewDynamicRoomServiceData> _summaryDataSource;

        /// <summary>
        /// Check-in report counterpart of _summaryData, filled by SummaryDataNew. GetDatesList
        /// reads its FromDate and ToDate as the first and last entries.
        /// </summary>
        public DynamicRoomCheckInReportData _summaryDataNew;
        public List<DynamicRoomCheckInReportData> _reportDataSourceNew;
        public List<DynamicRoomCheckInReportData> _reportDataSource1New;//for new data
        public List<DynamicRoomCheckInReportData> _summaryDataSourceNew;

        /// <summary>
        /// Collection report counterpart of _summaryData, filled by SummaryDataColl and held as the
        /// only item of _summaryDataSourceColl.
        /// </summary>
        public DynamicRoomCollectionReportData _summaryDataColl;
        public List<DynamicRoomCollectionReportData> _reportDataSourceColl;
        public List<DynamicRoomCollectionReportData> _reportDataSource1Coll;//for new data
        public List<DynamicRoomCollectionReportData> _summaryDataSourceColl;


        public List<RoomDetailsData> _roomDetailsDataSource;

        /// <summary>
        /// Helper that supplies the server date and time used for stay days, and the formula step
        /// that runs after each set of column sums.
        /// </summary>
        public ListHelper lh = new ListHelper();
        /// <summary>
        /// Filled once by the constructor through GetRates and not reloaded when the XML file
        /// changes afterwards.
        /// </summary>
        List<XElement> RatesList = new List<XElement>();
        public List<CommonMstData> AccountList = new List<CommonMstData>();
        public List<CommonMstData> CompanyList = new List<CommonMstData>();
        public  ObservableCollection<NewDynamicRoomServiceData> _dataSourceCompany;
        /// <summary>
        /// Filled by UpdateFooterData. It is the single item of _footerDataSourceCompany, so
        /// anything bound to that collection reads this same object.
        /// </summary>
        public NewDynamicRoomServiceData _footerData;
        public ObservableCollection<NewDynamicRoomServiceData> _footerDataSourceCompany;

        public NewDynamicRoomserviceViewModel()
        {
            _summaryData = new NewDynamicRoomServiceData();
            _summaryDataSource = new List<NewDynamicRoomServiceData>();
            _reportDataSource = new List<NewDynamicRoomServiceData>();
            _reportDataSource1 = new List<NewDynamicRoomServiceData>();
            _summaryDataNew = new DynamicRoomCheckInReportData();
            _summaryDataSourceNew = new List<DynamicRoomCheckInReportData>();            
            _reportDataSourceNew = new List<DynamicRoomCheckInReportData>();
            _reportDataSource1New = new List<DynamicRoomCheckInReportData>();
            _summaryDataColl = new DynamicRoomCollectionReportData();
            _summaryDataSourceColl = new List<DynamicRoomCollectionReportData>();
            _reportDataSourceColl = new List<DynamicRoomCollectionReportData>();
            _reportDataSource1Coll = new List<DynamicRoomCollectionReportData>();
            _roomDetailsDataSource = new List<RoomDetailsData>();
            // Each summary object is added to its own list here, so later writes through the
            // summary field can be seen through the list without adding it again.
            _summaryDataSource.Add(_summaryData);
            _summaryDataSourceNew.Add(_summaryDataNew);
            _summaryDataSourceColl.Add(_summaryDataColl);
            // Because rates are read here, constructing the view model touches the disk and may
            // create the LoginData folder and its files.
            RatesList = GetRates();
            AccountList = new List<CommonMstData>();
            _dataSourceCompany = new ObservableCollection<NewDynamicRoomServiceData>();
            _footerData = new NewDynamicRoomServiceData();
            _footerDataSourceCompany = new ObservableCollection<NewDynamicRoomServiceData>();
            _footerDataSourceCompany.Add(_footerData);
        }

        /// <summary>
        /// Reads the rate entries from LoginData\MstRates.xml under the application base directory.
        /// When the file is missing, it is created (all local data files are created only when the
        /// LoginData folder is absent) and the root stays an empty "Data" element, so the result is
        /// an empty list. Every descendant must carry a numeric TransId attribute. A missing
        /// attribute throws NullReferenceException, and a non-numeric value throws FormatException.
        /// </summary>
        List<XElement> GetRates()
        {
            var BaseDir = AppDomain.CurrentDomain.BaseDirectory;
            var rootPath = BaseDir + "LoginData\\MstRates.xml";

            XElement Root = new XElement("Data");
            if (File.Exists(rootPath))
            {
                Root = XElement.Load(rootPath);
                
            }
            else if (!Directory.Exists(BaseDir + "LoginData"))
            {
                FilesTesting();
            }
            else
            {
                // The folder exists but this file does not, so only MstRates.xml is written, with
                // a Rates root. The in-memory root stays the empty Data element for this call.
                new XElement("Rates").Save(rootPath);
            }
            // Descendants walks every nesting level, not just the root's children, and keeps the
            // elements whose TransId equals the rate type number.
            var List = Root.Descendants().Where(x => Convert.ToInt32(x.Attribute("TransId").Value).Equals(Convert.ToInt32(MstTypeId.RateType))).ToList();

            return List;
        }

        //For Report Filter Options
        public XElement GetReportFilterXElement(int menuItemId, string fromDate, string toDate)
        {
            // Produces ReportData with one Options child that carries MenuItemId, FromDate and
            // ToDate as attributes. The date strings are stored exactly as given, with no parsing
            // or reformatting.
            XElement xEle = new XElement("ReportData",
                                  new XElement("Options", new XAttribute[] {
                                        new XAttribute("MenuItemId",menuItemId),
                                        new XAttribute("FromDate", fromDate),                                        
                                        new XAttribute("ToDate", toDate)}));

            return xEle;
        }
        public XElement GetHRDSReportFilterXElement(long accountId, string fromDate, string toDate)
        {
            // Builds a Room element with one RoomData child carrying the cash account id, eight
            // menu item ids converted to integers, the date range, and the user id read from
            // LoginUserSession at the moment of the call.
            XElement xEle = new XElement("Room",
                                    new XElement("RoomData", new XAttribute[] { 
                                        new XAttribute("CashAccountId",accountId),    
                                        new XAttribute("RRMenuItemId", Convert.ToInt32(MenuItemId.RoomRequest)),
                                        new XAttribute("RRVMenuItemId", Convert.ToInt32(MenuItemId.RoomRemarks)),
                                        new XAttribute("RSUMenuItemId", Convert.ToInt32(MenuItemId.RoomStatusUpdation)),
                                        new XAttribute("RCOUTMenuItemId", Convert.ToInt32(MenuItemId.RoomCheckOutTransResIn)),            
                                        new XAttribute("RCINMenuItemId", Convert.ToInt32(MenuItemId.RoomCheckIn)),
                                        new XAttribute("RSMenuItemId", Convert.ToInt32(MenuItemId.RoomServicesMain)),
                                        new XAttribute("KOTMenuItemId", Convert.ToInt32(MenuItemId.KOT)),
                                        new XAttribute("LaundryMenuItemId", Convert.ToInt32(MenuItemId.Laundry)),
                                        new XAttribute("FromDate",fromDate),
                                        new XAttribute("ToDate",toDate),
                                        new XAttribute("UserId",LoginUserSession._userId)}));
            return xEle;
        }

        public XElement GetReportFilterXElementForRoomAvailability(int menuItemId, int rrMenuItemId, int typeId, string fromDate, string toDate)
        {
            // Same shape as GetReportFilterXElement, with RRMenuItemId and TypeId added to
            // Options.
            XElement xEle = new XElement("ReportData",
                                  new XElement("Options", new XAttribute[] {
                                        new XAttribute("MenuItemId",menuItemId),
                                        new XAttribute("RRMenuItemId", rrMenuItemId),
                                        new XAttribute("TypeId", typeId),
                                        new XAttribute("FromDate", fromDate),
                                        new XAttribute("ToDate", toDate)}));

            return xEle;
        }

        public XElement GetReportFilterXElementForPS(int rcimenuItemId, int rcoMenuItemId, string fromDate, string toDate)
        {
            // FDateWithTime joins fromDate, a space and _summaryData.FromTime, so FromTime must be
            // set on the summary object before this call. ToDate gets no time part.
            XElement xEle = new XElement("ReportData",
                                  new XElement("Options", new XAttribute[] {
                                        new XAttribute("FromDate", fromDate),
                                        new XAttribute("FDateWithTime", fromDate + " " + _summaryData.FromTime),
                                        new XAttribute("ToDate", toDate)}));
            // The two menu ids go into separate elements after Options, check-in first and then
            // check-out, and both use the element name MenuItemId.
            xEle.Add(new XElement("MenuItemId", new XAttribute("MenuItemId", rcimenuItemId)));
            xEle.Add(new XElement("MenuItemId", new XAttribute("MenuItemId", rcoMenuItemId)));

            return xEle;
        }

        public XElement GetReportFilterXElementForRoomSales(int rcimenuItemId, int rcoMenuItemId)
        {
            // Date and time come from the local clock at call time, formatted as yyyy-MM-dd and
            // 24-hour HH:mm. They do not use the server date that the stay-day calculation uses.
            XElement xEle = new XElement("ReportData",
                                  new XElement("Options", new XAttribute[] {
                                        new XAttribute("Date", DateTime.Now.ToString("yyyy-MM-dd")),
                                        new XAttribute("Time", DateTime.Now.ToString("HH:mm"))}));
            xEle.Add(new XElement("MenuItemId", new XAttribute("MenuItemId", rcimenuItemId)));
            xEle.Add(new XElement("MenuItemId", new XAttribute("MenuItemId", rcoMenuItemId)));
            return xEle;
        }



        //To calculate Summary Data
        public void SummaryData(List<NewDynamicRoomServiceData> list, XElement bodyXEle, XElement formulaXEle)
        {
            // A null body skips the column totals, but the formula step below still runs.
            if (bodyXEle != null)
            {
                // Elements().Elements() visits the body's grandchildren, the items two levels
                // below it. Elements at other depths are not checked.
                foreach (var item in bodyXEle.Elements().Elements())
                {
                    if (item.Attribute("Total") != null)
                    {
                        // Total must parse as an integer or a FormatException is thrown. Only the
                        // value 1 turns on summing for that column.
                        int Total = Convert.ToInt32(item.Attribute("Total").Value);
                        if (Total == 1)
                        {
                            if (item.Attribute("Binding") != null)
                            {

                                String PropName = item.Attribute("Binding").Value;
                                // A Binding that names no property of the summary type leaves prop
                                // null, and the next line then throws NullReferenceException.
                                PropertyInfo prop = _summaryData.GetType().GetProperty(PropName);
                                Type typ = prop.PropertyType;

                                // Only properties whose type is exactly Decimal or Int32 are
                                // summed, so nullable, string and other types keep their previous
                                // values. Each row's value is read by reflection, a null counts as
                                // 0, and an empty list gives 0. Example: rows with RoomRent 100
                                // and 250 set the summary RoomRent to 350. An Int32 total outside
                                // the int range throws OverflowException.
                                if (typ.Name == "Decimal") _summaryData.GetType().GetProperty(PropName).SetValue(_summaryData, list.Sum(x => Convert.ToDecimal(x.GetType().GetProperty(PropName).GetValue(x, null))), null);
                                else if (typ.Name == "Int32") _summaryData.GetType().GetProperty(PropName).SetValue(_summaryData, list.Sum(x => Convert.ToInt32(x.GetType().GetProperty(PropName).GetValue(x, null))), null);
                            }
                        }
                    }
                }


            }
            // Runs after the column sums, with the same list and summary object, even when
            // bodyXEle is null.
            lh.GetSummaryDataForFormulaXEle(list, formulaXEle, _summaryData);


        }


        /// <summary>
        /// Same steps as SummaryData, applied to check-in rows and written into _summaryDataNew.
        /// </summary>
        public void SummaryDataNew(List<DynamicRoomCheckInReportData> list, XElement bodyXEle, XElement formulaXEle)
        {
            if (bodyXEle != null)
            {
                foreach (var item in bodyXEle.Elements().Elements())
                {
                    if (item.Attribute("Total") != null)
                    {
                        int Total = Convert.ToInt32(item.Attribute("Total").Value);
                        if (Total == 1)
                        {
                            if (item.Attribute("Binding") != null)
                            {

                                String PropName = item.Attribute("Binding").Value;
                                PropertyInfo prop = _summaryDataNew.GetType().GetProperty(PropName);
                                Type typ = prop.PropertyType;

                                if (typ.Name == "Decimal") _summaryDataNew.GetType().GetProperty(PropName).SetValue(_summaryDataNew, list.Sum(x => Convert.ToDecimal(x.GetType().GetProperty(PropName).GetValue(x, null))), null);
                                else if (typ.Name == "Int32") _summaryDataNew.GetType().GetProperty(PropName).SetValue(_summaryDataNew, list.Sum(x => Convert.ToInt32(x.GetType().GetProperty(PropName).GetValue(x, null))), null);
                            }
                        }
                    }
                }


            }
            lh.GetSummaryDataForFormulaXEle(list, formulaXEle, _summaryDataNew);
        }

        /// <summary>
        /// Same steps as SummaryData, applied to collection rows and written into _summaryDataColl.
        /// </summary>
        public void SummaryDataColl(List<DynamicRoomCollectionReportData> list, XElement bodyXEle, XElement formulaXEle)
        {
            if (bodyXEle != null)
            {
                foreach (var item in bodyXEle.Elements().Elements())
                {
                    if (item.Attribute("Total") != null)
                    {
                        int Total = Convert.ToInt32(item.Attribute("Total").Value);
                        if (Total == 1)
                        {
                            if (item.Attribute("Binding") != null)
                            {

                                String PropName = item.Attribute("Binding").Value;
                                PropertyInfo prop = _summaryDataColl.GetType().GetProperty(PropName);
                                Type typ = prop.PropertyType;

                                if (typ.Name == "Decimal") _summaryDataColl.GetType().GetProperty(PropName).SetValue(_summaryDataColl, list.Sum(x => Convert.ToDecimal(x.GetType().GetProperty(PropName).GetValue(x, null))), null);
                                else if (typ.Name == "Int32") _summaryDataColl.GetType().GetProperty(PropName).SetValue(_summaryDataColl, list.Sum(x => Convert.ToInt32(x.GetType().GetProperty(PropName).GetValue(x, null))), null);
                            }
                        }
                    }
                }


            }
            lh.GetSummaryDataForFormulaXEle(list, formulaXEle, _summaryDataColl);
        }

        /// <summary>
        /// Creates the LoginData folder if needed and writes sixteen XML files, each holding only
        /// an empty root element. XElement.Save overwrites, so every call replaces the content of
        /// all these files, not only the missing ones. GetRates calls this only when the folder is
        /// absent.
        /// </summary>
        public void FilesTesting()
        {
            var BaseDir = AppDomain.CurrentDomain.BaseDirectory;
            var rootPath = BaseDir + "LoginData";
            DirectoryInfo di = new DirectoryInfo(rootPath);

            //Folder
            if (!di.Exists)
            {
                di.Create();
            }
            //Mst
            var fileName = rootPath + "\\Mst.xml";
            XElement xEle1 = new XElement("Mst");
            xEle1.Save(fileName);

            //MstRates
            var MstRatesfileName = rootPath + "\\MstRates.xml";
            XElement xEle2 = new XElement("Rates");
            xEle2.Save(MstRatesfileName);

            //MstHotelRooms
            var MstHotelRoomsfileName = rootPath + "\\MstHotelRooms.xml";
            XElement xEle3 = new XElement("Rates");
            xEle3.Save(MstHotelRoomsfileName);

            //Voucher
            var VoucherfileName = rootPath + "\\Voucher.xml";
            XElement xEle4 = new XElement("Voucher");
            xEle4.Save(VoucherfileName);

            //RoomUpdation
            var RoomUpdationfileName = rootPath + "\\RoomUpdation.xml";
            XElement xEle5 = new XElement("RoomUpdation");
            xEle5.Save(RoomUpdationfileName);

            //RoomTransfer
            var RoomTransferfileName = rootPath + "\\RoomTransfer.xml";
            XElement xEle6 = new XElement("RoomTransfer");
            xEle6.Save(RoomTransferfileName);

            //RoomStatus
            var RoomStatusfileName = rootPath + "\\RoomStatus.xml";
            XElement xEle7 = new XElement("Status");
            xEle7.Save(RoomStatusfileName);

            //RoomReservation
            var RoomReservationfileName = rootPath + "\\RoomReservation.xml";
            XElement xEle8 = new XElement("RoomReservation");
            xEle8.Save(RoomReservationfileName);

            //RoomCheckOut
            var RoomCheckOutfileName = rootPath + "\\RoomCheckOut.xml";
            XElement xEle9 = new XElement("RoomCheckOut");
            xEle9.Save(RoomCheckOutfileName);

            //RoomCheckIn
            var RoomCheckInfileName = rootPath + "\\RoomCheckIn.xml";
            XElement xEle10 = new XElement("RoomCheckIn");
            xEle10.Save(RoomCheckInfileName);

            //ReportConfiguration
            var ReportConfigurationfileName = rootPath + "\\ReportConfiguration.xml";
            XElement xEle11 = new XElement("ReportConfiguration");
            xEle11.Save(ReportConfigurationfileName);

            //Ledger
            var Ledgerfile = rootPath + "\\Ledger.xml";
            XElement xEle12 = new XElement("Ledger");
            xEle12.Save(Ledgerfile);

            //Accounts
            var Accountsfile = rootPath + "\\Accounts.xml";
            XElement xEle13 = new XElement("Accounts");
            xEle13.Save(Accountsfile);

            //Header
            var Headerfile = rootPath + "\\Header.xml";
            XElement xEle14 = new XElement("Header");
            xEle14.Save(Headerfile);

            //RoomServicesHeader
            var RoomServicesHeaderfile = rootPath + "\\RoomServicesHeader.xml";
            XElement xEle15 = new XElement("RoomServicesHeader");
            xEle15.Save(RoomServicesHeaderfile);

            //RoomServicesBody
            var RoomServicesBodyfile = rootPath + "\\RoomServicesBody.xml";
            XElement xEle16 = new XElement("RoomServicesBody");
            xEle16.Save(RoomServicesBodyfile);
        }

        /// <summary>
        /// Sums each footer field over _summaryDataSource into _footerData. That list holds
        /// _summaryData itself, so while it has only that entry the footer takes the summary totals.
        /// </summary>
        public void UpdateFooterData()
        {
            _footerData.RoomRent = _summaryDataSource.Sum(x => x.RoomRent);
            _footerData.TotalAmount = _summaryDataSource.Sum(x => x.TotalAmount);
            _footerData.TotalNumbers = _summaryDataSource.Sum(x => x.TotalNumbers);
            _footerData.Disc = _summaryDataSource.Sum(x => x.Disc);
            _footerData.AdvancePaid = _summaryDataSource.Sum(x => x.AdvancePaid);            		
            _footerData.GuestCharge = _summaryDataSource.Sum(x => x.GuestCharge);
            _footerData.Qty = _summaryDataSource.Sum(x => x.Qty);
            _footerData.QtyInBase = _summaryDataSource.Sum(x => x.QtyInBase);
            _footerData.Gross = _summaryDataSource.Sum(x => x.Gross);
            _footerData.Disc = _summaryDataSource.Sum(x => x.Disc);
            _footerData.VAT = _summaryDataSource.Sum(x => x.VAT);
            _footerData.CST = _summaryDataSource.Sum(x => x.CST);
            _footerData.ST = _summaryDataSource.Sum(x => x.ST);
            _footerData.EdCess = _summaryDataSource.Sum(x => x.EdCess);
            _footerData.SHEdCess = _summaryDataSource.Sum(x => x.SHEdCess);
            _footerData.Net = _summaryDataSource.Sum(x => x.Net);
            _footerData.Balance = _summaryDataSource.Sum(x => x.Balance);
            _footerData.MRP = _summaryDataSource.Sum(x => x.MRP);
        }    


        /// <summary>
        /// Returns the check-in report's FromDate first, then each child date from the XML string
        /// in document order, then ToDate, all as culture-dependent short date strings. Example: a
        /// string whose root has two children with Date attributes gives four entries, and a null
        /// or empty string gives two. Duplicates are kept.
        /// </summary>
        public List<String> GetDatesList(string dates)
        {
            List<string> dateList = new List<string>();

            dateList.Add(_summaryDataNew.FromDate.ToShortDateString());

            if (!string.IsNullOrEmpty(dates))
            {
                // Malformed XML throws XmlException here. A Date value that Convert.ToDateTime
                // cannot read throws FormatException below, and children without a Date attribute
                // are skipped.
                var ele = XElement.Parse(dates);
                if (ele != null)
                {
                    foreach (var item in ele.Elements())
                    {
                        if (item.Attribute("Date") != null)
                        {
                            var dd = Convert.ToDateTime(item.Attribute("Date").Value).ToShortDateString();
                            if (!string.IsNullOrEmpty(dd)) dateList.Add(dd);
                        }
                    }
                }
            }
            dateList.Add(_summaryDataNew.ToDate.ToShortDateString());
            return dateList;
        }

        /// <summary>
        /// Sets data.CheckIndays from the calendar-day gap between the check-in date and the server
        /// date, then adjusts it by comparing the check-in time plus data.Grace with the server
        /// time. An empty CheckInDate leaves the row unchanged.
        /// </summary>
        public void GetDaysByDateDiffAndTimeDiffForBody(NewDynamicRoomServiceData data)
        {

            //This to get Days by date difference

            if (!string.IsNullOrEmpty(data.CheckInDate))
            {
                DateTime dt = lh.GetServerDate();
                string time = lh.GetServerTime();
                // Only the date parts are compared, so days is 0 on the check-in day and negative
                // when check-in is in the future.
                var ddays = (dt.Date - Convert.ToDateTime(data.CheckInDate).Date).Days;
                int days = Convert.ToInt32(ddays);
                //check-in time
                int ctime = GetTimeinMins(data.CheckInTime); //601 for 10:01
                //server time
                int dtimne = GetTimeinMins(time); //600 for 10.00

                // On the same day, a check-in earlier than the server time counts as one day and a
                // later or equal one as zero. Grace is not applied in this case.
                if (dt.Date == Convert.ToDateTime(data.CheckInDate).Date)
                {
                    if (ctime < dtimne)
                    {
                        data.CheckIndays = days + 1;
                    }
                    else if (ctime == dtimne)
                    {
                        data.CheckIndays = days;
                    }
                    else if (ctime > dtimne)
                    {
                        data.CheckIndays = days;
                    }
                }
                else if (dt.Date > Convert.ToDateTime(data.CheckInDate).Date)
                {

                    // Grace is added as minutes. Example: check-in at 10:00 (600) with Grace 60,
                    // and the server two days later. At 11:30 (690) the sum 660 is earlier, giving
                    // 3 days. At 10:30 (630) it gives 2.
                    if (ctime + data.Grace < 1440) //1440 is 24*60 so 23.59-00.00
                    {
                        if (ctime + data.Grace < dtimne)
                        {
                            data.CheckIndays = days + 1;
                        }
                        else if (ctime + data.Grace == dtimne)
                        {
                            data.CheckIndays = days;
                        }
                        else if (ctime + data.Grace > dtimne)
                        {
                            data.CheckIndays = days;
                        }

                    }
                    else
                    {
                        // Check-in plus grace runs past midnight, so the overflow minutes are
                        // compared with the server time instead. Example: check-in at 23:00 (1380)
                        // with Grace 120 gives an extratime of 60, and at 02:00 (120) the next day
                        // the result is 1.
                        int extratime = ctime + data.Grace - 1440;
                        if (extratime < dtimne)
                        {
                            data.CheckIndays = days;
                        }
                        else if (extratime == dtimne)
                        {
                            // A day is taken off only when days exceeds 1. With days equal to 1,
                            // CheckIndays is left as it was.
                            if (days > 1)
                                data.CheckIndays = days - 1;
                        }
                        else if (extratime > dtimne)
                        {
                            if (days > 1)
                                data.CheckIndays = days - 1;
                        }
                    }
                }
                else if (dt.Date < Convert.ToDateTime(data.CheckInDate).Date)
                {
                    // A check-in date after the server date counts as zero days.
                    data.CheckIndays = 0;
                }

            }
        }

        /// <summary>
        /// Converts a colon-separated time to minutes after midnight from its first two parts.
        /// Extra parts such as seconds are ignored and there is no range check, so "9" gives 540,
        /// "10:01:30" gives 601 and "25:70" gives 1570. A null time throws NullReferenceException
        /// at Trim.
        /// </summary>
        public int GetTimeinMins(string time)
        {
            int hoursltime = 0;
            string[] str = time.Trim().Split(':');
            int a = 0, b = 0;
            if (str.Count() > 1)
            {
                // Any part that is not an integer stays 0. A dotted value such as "10.00" has no
                // colon, fails to parse as one part and returns 0.
                bool p = Int32.TryParse(str[0], out a);
                bool p1 = Int32.TryParse(str[1], out b);
            }
            else
            {
                bool p = Int32.TryParse(str[0], out a);
            }

            hoursltime = (a * 60 + b);
            return hoursltime;
        }
    }
}
