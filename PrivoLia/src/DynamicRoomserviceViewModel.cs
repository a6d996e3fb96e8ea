/*
 * Builds the rows and the totals row of a dynamic room service report from XML. GetReportDataList
 * turns each child element into a numbered DynamicRoomServiceData row, copying attributes onto
 * matching properties by reflection and rewriting the reservation time as 12-hour text.
 * SummaryData then fills the shared _summaryData object with sums of the columns the body layout
 * marks for totals, then hands formula columns to a ListHelper. The constructor loads rate entries
 * from LoginData\MstRates.xml, seeding the LoginData folder with empty XML files when it is
 * absent.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Xml.Linq;
using TalleTor.Helpers;
using System.Reflection;
using TalleTor.FusilEnums;
using TalleTor;

using System.Windows.Data;
using System.IO;

using System.Resources;

namespace PrivoLia
{
    public class DynamicRoomserviceViewModel
    {
        /// <summary>
        /// Holds the report totals; the constructor makes it the single element of
        /// _summaryDataSource, and SummaryData and UpdateFooterData write into this same instance.
        /// </summary>
        public DynamicRoomServiceData _summaryData;
        public List<DynamicRoomServiceData> _reportDataSource;

        public List<DynamicRoomServiceData> _reportDataSource1;

        public List<DynamicRoomServiceData> _summaryDataSource;

        public List<RoomDetailsData> _roomDetailsDataSource;

        

        VoucherDataHelper voucherDataHelper;
        /// <summary>
        /// Resolves master-data names for GetReportData and computes formula totals for
        /// SummaryData.
        /// </summary>
        ListHelper lh;
        public DynamicRoomserviceViewModel()
        {

            _summaryData = new DynamicRoomServiceData();
            _summaryDataSource = new List<DynamicRoomServiceData>();

            _reportDataSource = new List<DynamicRoomServiceData>();
            _reportDataSource1 = new List<DynamicRoomServiceData>();

            _roomDetailsDataSource = new List<RoomDetailsData>();


            // The same instance is added, not a copy, so later writes to _summaryData are seen
            // through _summaryDataSource.
            _summaryDataSource.Add(_summaryData);

            voucherDataHelper = new VoucherDataHelper();
            lh = new ListHelper();
            // Rates are loaded once here; if the rates file is missing, it is created (with the
            // data folder seeded when absent) before the filter runs.
            RatesList = GetRates();


        }

        /// <summary>
        /// Rate elements whose TransId equals MstTypeId.ItemMst, taken from any depth of the rates
        /// file.
        /// </summary>
        List<XElement> RatesList;
        private List<XElement> GetRates()
        {
            // The paths below are built by plain concatenation, relying on the base directory
            // ending with a separator.
            string _basedir = AppDomain.CurrentDomain.BaseDirectory;

            string _LogoPath = _basedir + @"LoginData\MstRates.xml";

            XElement _RatesXEle = new XElement("Data");

            // When the rates file is missing, it is created (the whole data folder is seeded only
            // if the folder does not exist) and this call filters the empty "Data" root, so
            // RatesList starts empty.
            if (File.Exists(_LogoPath))
            {
                // Load throws if the file exists but is not well-formed XML.
                _RatesXEle = XElement.Load(_LogoPath);
            }
            else if (!Directory.Exists(_basedir + @"LoginData")) { FilesTesting(); }
            else { new XElement("Rates").Save(_LogoPath); }

            // Descendants visits nested elements too, and each one must carry a numeric TransId: a
            // missing attribute throws on .Value and a non-numeric one throws FormatException. An
            // empty root gives an empty list.
            List<XElement> _MstElements = _RatesXEle.Descendants().Where(x => Convert.ToInt32(x.Attribute("TransId").Value).Equals(Convert.ToInt32(MstTypeId.ItemMst))).ToList();

            return _MstElements;

        }



        /// <summary>
        /// Produces ReportData wrapping one Options element; the date strings are stored as given,
        /// without parsing or validation.
        /// </summary>
        public XElement GetReportFilterXElement(int menuItemId, string fromDate, string toDate)
        {
            XElement Options = new XElement("ReportData", new XElement("Options",
                new XAttribute("MenuItemId", menuItemId),
                new XAttribute("FromDate", fromDate),
                new XAttribute("ToDate", toDate)
                ));


            return Options;

        }

        /// <summary>
        /// Each child element of dataXEle becomes one row in document order; RNo counts from 1, so
        /// three elements give rows numbered 1, 2 and 3.
        /// </summary>
        public List<DynamicRoomServiceData> GetReportDataList(XElement dataXEle, XElement formulaXEle)
        {
            List<DynamicRoomServiceData> _dataSource = new List<DynamicRoomServiceData>();

            int _RNo = 0;
            foreach (var item in dataXEle.Elements())
            {
                _RNo++;
                DynamicRoomServiceData rowData = GetReportData(item);
                rowData.RNo = _RNo;
                rowData.ReservationTime = GetCheckInTime(rowData.ReservationTime);

                _dataSource.Add(rowData);
            }

            return _dataSource;
        }
        /// <summary>
        /// Turns an "H:mm" 24-hour string into 12-hour text with AM or PM. Null, empty or
        /// colon-free input is returned unchanged, as is input whose minute part is not an integer.
        /// Parts after the second colon are dropped, so "14:05:30" becomes "02:05 PM".
        /// </summary>
        private string GetCheckInTime(string checkinTime)
        {
            if(!string.IsNullOrEmpty(checkinTime))
            {
                string[] strArr = checkinTime.Split(':');
                if(strArr != null && strArr.Count() > 1)
                {
                    // Unlike the minute part, the hour is parsed with Convert.ToInt32, which
                    // throws FormatException on a non-numeric hour.
                    int hrs = Convert.ToInt32(strArr[0]);
                    int min = 0;
                    bool flag = Int32.TryParse(strArr[1], out min);

                    if(flag)
                    {
                          // Hours 13 to 23 map to 1 to 11 PM, e.g. 22 gives cal 10 and "10:mm PM".
                          if(hrs > 12)
                          {
                            int cal = hrs % 12;
                            // cal is 0 only for hours that are multiples of 12 above 12, e.g.
                            // "24:00" becomes "12:00 AM".
                            if(cal == 0)
                            {
                                checkinTime = "12:" + min.ToString("00") + " AM";

                            }
                              else
                            {
                                // Pads a one-digit hour and minute to two digits: "14:5" gives cal
                                // 2 and becomes "02:05 PM".
                                if(cal.ToString().Length.Equals(1))
                                {
                                    if (min.ToString().Length.Equals(1)) checkinTime = "0" + cal.ToString() + ":0" + min.ToString() + " PM";
                                    else checkinTime = "0" + cal.ToString() + ":" + min.ToString() + " PM";
                                  
                                }
                                else checkinTime = cal.ToString() + ":" + min.ToString("00") + " PM";
                            }
                        }
                          else
                          {
                            // This is a string comparison, so only the exact text "12" takes this
                            // branch; "12:30" becomes "12:30 PM".
                            if(strArr[0] == "12" )
                            {
                                checkinTime = hrs.ToString() + ":" + min.ToString("00") + " PM";
                            }
                            else
                            {
                                // Hour 0 is midnight, so "0:15" becomes "12:15 AM"; other hours
                                // below 12 keep their value, e.g. "9:45" becomes "09:45 AM".
                                if (hrs == 0) checkinTime = "12:" + min.ToString("00") + " AM";
                                else
                                {
                                    if (hrs.ToString().Length.Equals(1))
                                    {
                                        if (min.ToString().Length.Equals(1)) checkinTime = "0" + hrs.ToString() + ":0" + min.ToString() + " AM";
                                        else checkinTime = "0" + hrs.ToString() + ":" + min.ToString() + " AM";

                                    }
                                    else checkinTime = hrs.ToString() + ":" + min.ToString("00") + " AM";
                                }
                                  
                            }

                          }
                    }
                   
                }
            }
            return checkinTime;

        }


        /// <summary>
        /// For every public property of DynamicRoomServiceData, looks for an attribute with exactly
        /// the same name and a non-empty value and converts it by the property's type name.
        /// Decimal, Int32 and String are converted directly; CommonMstData, PartyMstData and
        /// ItemMstData are looked up by name through lh. Properties of any other type, nullable
        /// ones included (their type name is Nullable`1), keep their default.
        /// </summary>
        public DynamicRoomServiceData GetReportData(XElement xele)
        {

            DynamicRoomServiceData dynRowData = new DynamicRoomServiceData();

            PropertyInfo[] properties = dynRowData.GetType().GetProperties();

            List<XElement> _groupElements = new List<XElement>();
            foreach (var item in properties)
            {
               
                _groupElements.Add(xele);
                if (xele.Attribute(item.Name) != null)
                {
                    if (!string.IsNullOrEmpty(xele.Attribute(item.Name).Value))
                    {
                        string colType = item.PropertyType.Name.ToString();
                        if (colType.Equals("Decimal"))
                        {
                            // Convert.ToDecimal follows the current culture's number format and
                            // throws FormatException on text it cannot parse.
                            dynRowData.GetType().GetProperty(item.Name).SetValue(dynRowData, Convert.ToDecimal(xele.Attribute(item.Name).Value));
                        }
                        else if (colType.Equals("Int32"))
                        {
                            dynRowData.GetType().GetProperty(item.Name).SetValue(dynRowData, Convert.ToInt32(xele.Attribute(item.Name).Value));
                        }


                        else if (colType.Equals("CommonMstData"))
                        {

                            dynRowData.GetType().GetProperty(item.Name).SetValue(dynRowData, lh.GetCommonMstDataByMstName(xele.Attribute(item.Name).Value));
                        }
                        else if (colType.Equals("PartyMstData"))
                        {

                            

                             dynRowData.GetType().GetProperty(item.Name).SetValue(dynRowData, lh.GetPartyMstDataByPartyName(xele.Attribute(item.Name).Value));
                        }
                        else if (colType.Equals("ItemMstData"))
                        {
                            dynRowData.GetType().GetProperty(item.Name).SetValue(dynRowData, lh.GetItemMstDataByItemName(xele.Attribute(item.Name).Value));
                        }
                        else
                        {
                            if (colType.Equals("String")) { dynRowData.GetType().GetProperty(item.Name).SetValue(dynRowData, xele.Attribute(item.Name).Value); }

                        }
                    }

                }

            }

            return dynRowData;
        }

        /// <summary>
        /// The grandchildren of bodyXEle are column definitions. Each with Total="1" and a Binding
        /// naming a property gets that property summed over all rows into _summaryData; for
        /// example, RoomRent values 100 and 250 give 350. An empty list gives 0. When bodyXEle is
        /// null no column totals are set, but the formula step still runs.
        /// </summary>
        public void SummaryData(List<DynamicRoomServiceData> list, XElement bodyXEle, XElement formulaXEle)
        {
            if (bodyXEle != null)
            {
                foreach (var item in bodyXEle.Elements().Elements())
                {
                    if (item.Attribute("Total") != null)
                    {
                        // Total must parse as an integer, or FormatException is thrown; any value
                        // other than 1 leaves the column untotalled.
                        int total = Convert.ToInt32(item.Attribute("Total").Value);
                        if (total == 1)
                        {
                            if (item.Attribute("Binding") != null)
                            {
                                string colName = item.Attribute("Binding").Value;
                                // Binding must match a property name exactly; an unknown name
                                // leaves myPropInfo null and the next line throws.
                                System.Reflection.PropertyInfo myPropInfo = _summaryData.GetType().GetProperty(colName);
                                Type colType = myPropInfo.PropertyType;

                                // Only Decimal and Int32 columns are summed; other types are
                                // skipped. Each row's value is read by reflection, and Convert
                                // turns a null into 0.
                                if (colType.Name == "Decimal") _summaryData.GetType().GetProperty(colName).SetValue(_summaryData, list.Sum(x => Convert.ToDecimal(x.GetType().GetProperty(colName).GetValue(x, null))));
                                else if (colType.Name == "Int32") _summaryData.GetType().GetProperty(colName).SetValue(_summaryData, list.Sum(x => Convert.ToInt32(x.GetType().GetProperty(colName).GetValue(x, null))));

                            }
                        }
                    }
                }

            }

            // Runs after the column totals, on the same _summaryData, so formula results can use
            // them.
            lh.GetSummaryDataForFormulaXEle(list, formulaXEle, _summaryData);

        }

        /// <summary>
        /// Creates LoginData when missing, then writes each listed file with an empty root element.
        /// Save replaces any existing file of that name, so calling this on a populated folder
        /// empties those files.
        /// </summary>
        public void FilesTesting()
        {
            string logan_dataPath = AppDomain.CurrentDomain.BaseDirectory + @"LoginData";
            DirectoryInfo myDir1 = new DirectoryInfo(logan_dataPath);
            // Try to create the directory.
            if (!myDir1.Exists)
            {
                // Directory creation must come before the saves below, which fail if the folder
                // does not exist.
                myDir1.Create();
            }


            string _MstPath = logan_dataPath + @"\Mst.xml";
            XElement rxe = new XElement("Mst");
            rxe.Save(_MstPath);

            string _Ratespath = logan_dataPath + @"\MstRates.xml";
            XElement rates = new XElement("Rates");
            rates.Save(_Ratespath);


            string _HotelRoompath = logan_dataPath + @"\MstHotelRooms.xml";
            XElement _Rom = new XElement("Rates");
            _Rom.Save(_HotelRoompath);

            ///LoginData/Voucher.xml
            string _Voucherpath = logan_dataPath + @"\Voucher.xml";
            XElement _Vouchers = new XElement("Voucher");
            _Vouchers.Save(_Voucherpath);


            ///LoginData/RoomUpdation.xml
            string _RoomUpdationpath = logan_dataPath + @"\RoomUpdation.xml";
            XElement _Updates = new XElement("RoomUpdation");
            _Updates.Save(_RoomUpdationpath);


            ///LoginData/RoomTransfer.xml
            string _RoomTransferpath = logan_dataPath + @"\RoomTransfer.xml";
            XElement _Transfers = new XElement("RoomTransfer");
            _Transfers.Save(_RoomTransferpath);


            ///LoginData/RoomStatus.xml
            string _RoomStatuspath = logan_dataPath + @"\RoomStatus.xml";
            XElement _RoomStatus = new XElement("Status");
            _RoomStatus.Save(_RoomStatuspath);



            ///LoginData/RoomReservation.xml
            string _RoomReservationpath = logan_dataPath + @"\RoomReservation.xml";
            XElement _RoomReservation = new XElement("RoomReservation");
            _RoomReservation.Save(_RoomReservationpath);

            ///LoginData/RoomCheckOut.xml
            string _RoomCheckOutpath = logan_dataPath + @"\RoomCheckOut.xml";
            XElement _RoomCheckOut = new XElement("RoomCheckOut");
            _RoomCheckOut.Save(_RoomCheckOutpath);

            ///LoginData/RoomCheckIn.xml
            string _RoomCheckInpath = logan_dataPath + @"\RoomCheckIn.xml";
            XElement _RoomCheckIn = new XElement("RoomCheckIn");
            _RoomCheckIn.Save(_RoomCheckInpath);


            ///LoginData/ReportConfiguration.xml
            string _ReportConfigurationpath = logan_dataPath + @"\ReportConfiguration.xml";
            XElement _ReportConfiguration = new XElement("ReportConfiguration");
            _ReportConfiguration.Save(_ReportConfigurationpath);


            ///LoginData/Ledger.xml
            string _legerpath = logan_dataPath + @"\Ledger.xml";
            XElement _leger = new XElement("Ledger");
            _leger.Save(_legerpath);


            ///LoginData/Accounts.xml
            string _Accountpath = logan_dataPath + @"\Accounts.xml";
            XElement _Account = new XElement("Accounts");
            _Account.Save(_Accountpath);


            ///LoginData/Header.xml
            string _Headerpath = logan_dataPath + @"\Header.xml";
            XElement _Header = new XElement("Header");
            _Header.Save(_Headerpath);

            ///LoginData/RoomServicesHeader.xml
            string _RoomServicesHeaderpath = logan_dataPath + @"\RoomServicesHeader.xml";
            XElement _RoomServices = new XElement("RoomServicesHeader");
            _RoomServices.Save(_RoomServicesHeaderpath);

            ///LoginData/RoomServicesBody.xml
            string _RoomServicesBodypath = logan_dataPath + @"\RoomServicesBody.xml";
            XElement _RoomServicesBody= new XElement("RoomServicesBody");
            _RoomServicesBody.Save(_RoomServicesBodypath);
        }

        /// <summary>
        /// Sums each footer field over the entries of _summaryDataSource and writes the result into
        /// _summaryData, the list's entry from the constructor.
        /// </summary>
        public void UpdateFooterData()
        {
            _summaryData.RoomRent = _summaryDataSource.Sum(x => x.RoomRent);
            _summaryData.TotalAmount = _summaryDataSource.Sum(x => x.TotalAmount);
            _summaryData.TotalNumbers = _summaryDataSource.Sum(x => x.TotalNumbers);
            _summaryData.Disc = _summaryDataSource.Sum(x => x.Disc);
            _summaryData.AdvancePaid = _summaryDataSource.Sum(x => x.AdvancePaid);
            _summaryData.GuestCharge = _summaryDataSource.Sum(x => x.GuestCharge);
            _summaryData.Disc = _summaryDataSource.Sum(x => x.Disc);
            _summaryData.ST = _summaryDataSource.Sum(x => x.ST);
            _summaryData.Balance = _summaryDataSource.Sum(x => x.Balance);
        }
    }


    
}
