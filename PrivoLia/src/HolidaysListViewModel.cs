/*
 * Turns one holiday master record, held in _holidayMstData, into an XML tree rooted at "Mst".
 * HolidaysListMasterXElementData takes the master-data element from ListHelper and appends child
 * sections to it in a fixed order: academic year, weekly header, weekly body, public, optional and
 * bulk holidays. Every section reads the same shared record, and each row is stamped with the
 * record's Id and TypeId. ClearingValues resets that record to blanks and reseeds each holiday
 * list with one empty row. GetWeeklyHolidaysData hands out a copy of the weekly header.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Json = Newtonsoft.Json;
using System.Xml.Linq;
using TalleTor.Helpers;
using System.Windows;
using TalleTor.Constants;


namespace PrivoLia
{
    public class HolidaysListViewModel
    {
        /// <summary>
        /// The one record that every export method reads and that ClearingValues resets; it is
        /// public, so callers fill its fields directly before exporting.
        /// </summary>
        public LocalHolidaysListData _holidayMstData;
        WeeklyHolidaysBodyData _weeklyHolidaysData;
        PublicHolidaysData _publicHolidaysData;
        OptionalHolidaysData _optionalHolidaysData;
        BulkHolidaysData _bulkHolidayData;
        public List<MstType> GroupList;
        public List<CommonMstData> AcademicYearList;

        /// <summary>
        /// Gives the public, optional and bulk lists one blank row each, while the weekly body list
        /// gets none here. ClearingValues later gives all four lists a row.
        /// </summary>
        public HolidaysListViewModel()
        {
            GroupList = new List<MstType>();
            _holidayMstData = new LocalHolidaysListData();
            _weeklyHolidaysData = new WeeklyHolidaysBodyData();
            _publicHolidaysData = new PublicHolidaysData();
            _optionalHolidaysData = new OptionalHolidaysData();
            _bulkHolidayData = new BulkHolidaysData();
            _holidayMstData.PublicHolidaysBodyDataSource.Add(_publicHolidaysData);
            _holidayMstData.OptionalHolidaysBodyDataSource.Add(_optionalHolidaysData);
            _holidayMstData.BulkHolidaysDataSource.Add(_bulkHolidayData);
        }

        /// <summary>
        /// Child order is fixed: ListHelper's master element first, then the six sections in call
        /// order, all nested under the Mst root. This call throws a NullReferenceException while
        /// AcadYear or WeeklyHolidaysHeaderData.AcademicYear is null, since both read .Id. That
        /// includes the state ClearingValues leaves behind, so an academic year must be assigned
        /// again before exporting.
        /// </summary>
        public XElement HolidaysListMasterXElementData()
        {
            XElement mstElement= new XElement("Mst");
            // The master data comes from ListHelper, not from MasterXElementData in this class, so
            // the element name and attributes follow that helper's format.
            XElement mstDataElement = new ListHelper().GetMasterDataXElement(_holidayMstData.BaseData);
            XElement acedmicYear = GetAcademicYearXElement();
            mstDataElement.Add(acedmicYear);
            XElement weeklyHolidaysHeaderEle = GetWeeklyHolidaysHeaderDataXEle();
            mstDataElement.Add(weeklyHolidaysHeaderEle);
            XElement weeklyHolidaysBodyEle = GetWeeklyHolidaysBodyDataXEle();
            mstDataElement.Add(weeklyHolidaysBodyEle);
            XElement publicHolidaysBodyEle = GetPublicHolidaysBodyDataXEle();
            mstDataElement.Add(publicHolidaysBodyEle);
            XElement optionalHolidaysBodyEle = GetOptionalHolidaysBodyDataXEle();
            mstDataElement.Add(optionalHolidaysBodyEle);
            XElement bulkHolidaysBodyEle = GetBulkHolidaysBodyDataXEle();
            mstDataElement.Add(bulkHolidaysBodyEle);
            mstElement.Add(mstDataElement);
            return mstElement;
        }
        /// <summary>
        /// Builds a flat MstData element from BaseData, trimming Name, Code and Description. A null
        /// in any of those three throws on Trim. ClearingValues sets them to empty strings, which
        /// trim to empty attributes.
        /// </summary>
        XElement MasterXElementData()
        {
            XElement masterData = new XElement("MstData",
                                new XAttribute("MstId", _holidayMstData.BaseData.Id),
                                new XAttribute("Name", _holidayMstData.BaseData.Name.Trim()),
                                new XAttribute("TypeId", _holidayMstData.BaseData.TypeId),
                                new XAttribute("ParentId", _holidayMstData.BaseData.ParentId),
                                new XAttribute("Code", _holidayMstData.BaseData.Code.Trim()),
                                new XAttribute("Description", _holidayMstData.BaseData.Description.Trim()),
                                new XAttribute("Inactive", _holidayMstData.BaseData.Inactive),
                                new XAttribute("GroupId", _holidayMstData.BaseData.GroupId)
                            );
            return masterData;
        }

        /// <summary>
        /// Wraps one AcademicYearData row holding the record's Id and the chosen year's Id.
        /// MenuItemId and TransId are both filled from BaseData.TypeId, as in every other section
        /// here.
        /// </summary>
        XElement GetAcademicYearXElement()
        {
            XElement academicYear = new XElement("AcademicYear",
                                    new XElement("AcademicYearData",
                                    new XAttribute("MenuItemId", _holidayMstData.BaseData.TypeId),
                                    new XAttribute("TransId", _holidayMstData.BaseData.TypeId),
                                    new XAttribute("MstId", _holidayMstData.BaseData.Id),
                                    new XAttribute("AcademicYearId", _holidayMstData.AcadYear.Id)
                                    )
                                    );
            return academicYear;
        }

        /// <summary>
        /// The seven day attributes are written exactly as stored in the header. ClearingValues
        /// sets each of them to 0. AcademicYearId is read from the header's own AcademicYear, which
        /// is separate from the record's AcadYear used in GetAcademicYearXElement.
        /// </summary>
        XElement GetWeeklyHolidaysHeaderDataXEle()
        {
            XElement weeklyHolidaysHeader = new XElement("WeeklyHolidaysHeader",
                                            new XElement("WeeklyHolidaysHeaderData",
                                            new XAttribute("MenuItemId", _holidayMstData.BaseData.TypeId),
                                            new XAttribute("TransId", _holidayMstData.BaseData.TypeId),
                                            new XAttribute("MstId", _holidayMstData.BaseData.Id),
                                            new XAttribute("AcademicYearId", _holidayMstData.WeeklyHolidaysHeaderData.AcademicYear.Id),
                                            new XAttribute("Sunday", _holidayMstData.WeeklyHolidaysHeaderData.Sunday),
                                            new XAttribute("Monday", _holidayMstData.WeeklyHolidaysHeaderData.Monday),
                                            new XAttribute("Tuesday", _holidayMstData.WeeklyHolidaysHeaderData.Tuesday),
                                            new XAttribute("Wednesday", _holidayMstData.WeeklyHolidaysHeaderData.Wednesday),
                                            new XAttribute("Thursday", _holidayMstData.WeeklyHolidaysHeaderData.Thursday),
                                            new XAttribute("Friday", _holidayMstData.WeeklyHolidaysHeaderData.Friday),
                                            new XAttribute("Saturday", _holidayMstData.WeeklyHolidaysHeaderData.Saturday)
                                            )
                                            );
            return weeklyHolidaysHeader;

        }

        /// <summary>
        /// Always returns a WeeklyHolidaysBody element, so the section is present but childless
        /// when the list is empty.
        /// </summary>
        XElement GetWeeklyHolidaysBodyDataXEle()
        {
            XElement weeklyHolidaysBody = new XElement("WeeklyHolidaysBody");
            if (_holidayMstData.WeeklyHolidaysBodyDataSource.Count > 0)
            {
                int index = 0;

                foreach (var row in _holidayMstData.WeeklyHolidaysBodyDataSource)
                {
                    // The counter is bumped before use, so RNo is 1-based: the first row gets RNo
                    // 1, the second RNo 2.
                    index++;
                    if (index <= _holidayMstData.WeeklyHolidaysBodyDataSource.Count)
                    {
                        // Date goes through Convert.ToDateTime, so its written form follows
                        // DateTime formatting. The public, optional and bulk sections instead
                        // write their prepared ...AsString values. A null Day, Enable or
                        // Description throws, because XAttribute rejects null values.
                        XElement weeklyHolidaysBodyData = new XElement(
                            "WeeklyHolidaysBodyData",
                            new XAttribute("MenuItemId", _holidayMstData.BaseData.TypeId),
                            new XAttribute("TransId", _holidayMstData.BaseData.TypeId),
                            new XAttribute("RNo", index),
                            new XAttribute("MstId", _holidayMstData.BaseData.Id),
                            new XAttribute("Date", Convert.ToDateTime(row.Date)),
                            new XAttribute("Day", row.Day),
                            new XAttribute("Enable", row.Enable),
                            new XAttribute("Description", row.Description)
                            );
                        weeklyHolidaysBody.Add(weeklyHolidaysBodyData);
                    }
                }
            }
            return weeklyHolidaysBody;
        }


        /// <summary>
        /// Same layout as the weekly body, but each row supplies its own preformatted date string,
        /// day and holiday name.
        /// </summary>
        XElement GetPublicHolidaysBodyDataXEle()
        {
            XElement publicHolidaysBody = new XElement("PublicHolidaysBody");
            if (_holidayMstData.PublicHolidaysBodyDataSource.Count > 0)
            {
                int index = 0;

                foreach (var row in _holidayMstData.PublicHolidaysBodyDataSource)
                {
                    // RNo is the row's 1-based position in PublicHolidaysBodyDataSource, counted
                    // before the filter below.
                    index++;
                    if (index < _holidayMstData.PublicHolidaysBodyDataSource.Count)
                    {
                        // Every value passed to XAttribute must be non-null. A blank row still in
                        // the list needs non-null PublicHolidayDateAsString, Day, Name and
                        // Description to get past this line.
                        XElement publicHolidaysBodyData = new XElement(
                            "PublicHolidaysBodyData",
                            new XAttribute("MenuItemId", _holidayMstData.BaseData.TypeId),
                            new XAttribute("TransId", _holidayMstData.BaseData.TypeId),
                            new XAttribute("RNo", index),
                            new XAttribute("MstId", _holidayMstData.BaseData.Id),
                            new XAttribute("Date", row.PublicHolidayDateAsString),
                            new XAttribute("Day", row.PublicHolidayDay),
                            new XAttribute("HolidayName", row.PublicHolidayName),
                            new XAttribute("Description", row.PublicHolidayDescription)
                            );
                        publicHolidaysBody.Add(publicHolidaysBodyData);
                    }
                }
            }
            return publicHolidaysBody;
        }

        /// <summary>
        /// Mirrors GetPublicHolidaysBodyDataXEle field for field, reading the Optional...
        /// properties instead, and produces an empty OptionalHolidaysBody element when the list has
        /// no rows.
        /// </summary>
        XElement GetOptionalHolidaysBodyDataXEle()
        {
            XElement optionalHolidaysBody = new XElement("OptionalHolidaysBody");
            if (_holidayMstData.OptionalHolidaysBodyDataSource.Count > 0)
            {
                int index = 0;

                foreach (var row in _holidayMstData.OptionalHolidaysBodyDataSource)
                {
                    // 1-based row counter. For example, the second row in the list gets RNo 2.
                    index++;
                    if (index < _holidayMstData.OptionalHolidaysBodyDataSource.Count)
                    {
                        XElement optionalHolidaysBodyData = new XElement(
                            "OptionalHolidaysBodyData",
                            new XAttribute("MenuItemId", _holidayMstData.BaseData.TypeId),
                            new XAttribute("TransId", _holidayMstData.BaseData.TypeId),
                            new XAttribute("RNo", index),
                            new XAttribute("MstId", _holidayMstData.BaseData.Id),
                            new XAttribute("Date", row.OptionalHolidayDateAsString),
                            new XAttribute("Day", row.OptionalHolidayDay),
                            new XAttribute("HolidayName", row.OptionalHolidayName),
                            new XAttribute("Description", row.OptionalHolidayDescription)
                            );
                        optionalHolidaysBody.Add(optionalHolidaysBodyData);
                    }
                }
            }
            return optionalHolidaysBody;
        }

        /// <summary>
        /// Bulk rows describe a date range, not a single day, so each row carries FromDate and
        /// ToDate strings and no Day or HolidayName.
        /// </summary>
        XElement GetBulkHolidaysBodyDataXEle()
        {
            XElement bulkHolidaysBody = new XElement("BulkHolidaysBody");
            if (_holidayMstData.BulkHolidaysDataSource.Count > 0)
            {
                int index = 0;

                foreach (var row in _holidayMstData.BulkHolidaysDataSource)
                {
                    // RNo counts the row's 1-based position in BulkHolidaysDataSource, in the same
                    // way as the other body sections.
                    index++;
                    if (index < _holidayMstData.BulkHolidaysDataSource.Count)
                    {
                        // FromDateAsString and ToDateAsString are written as given, with no
                        // parsing, so the order of the range is not checked here.
                        XElement bulkHolidaysBodyData = new XElement("BulkHolidaysBodyData",
                            new XAttribute("MenuItemId", _holidayMstData.BaseData.TypeId),
                            new XAttribute("TransId", _holidayMstData.BaseData.TypeId),
                            new XAttribute("RNo", index),
                            new XAttribute("MstId", _holidayMstData.BaseData.Id),
                            new XAttribute("FromDate", row.FromDateAsString),
                            new XAttribute("ToDate", row.ToDateAsString),
                            new XAttribute("Description", row.Description)
                            );
                        bulkHolidaysBody.Add(bulkHolidaysBodyData);
                    }
                }
            }
            return bulkHolidaysBody;
        }


        /// <summary>
        /// Returns the shared record to its blank state so a new entry can begin. Nothing resets
        /// BaseData's Id, TypeId, ParentId, Inactive or GroupId, so a following export still
        /// carries those values.
        /// </summary>
        public void ClearingValues()
        {

            // Empty strings, not null, so that Trim in MasterXElementData and the XAttribute
            // constructors can still take these fields.
            _holidayMstData.BaseData.Name = string.Empty;
            _holidayMstData.BaseData.Code = string.Empty;
            _holidayMstData.BaseData.Description = string.Empty;
            // Both academic-year references become null, and HolidaysListMasterXElementData throws
            // until they are set again.
            _holidayMstData.WeeklyHolidaysHeaderData.AcademicYear = null;
            _holidayMstData.AcadYear = null;
            // 0 is the cleared value for every weekday flag.
            _holidayMstData.WeeklyHolidaysHeaderData.Sunday = 0;
            _holidayMstData.WeeklyHolidaysHeaderData.Monday = 0;
            _holidayMstData.WeeklyHolidaysHeaderData.Tuesday = 0;
            _holidayMstData.WeeklyHolidaysHeaderData.Wednesday = 0;
            _holidayMstData.WeeklyHolidaysHeaderData.Thursday = 0;
            _holidayMstData.WeeklyHolidaysHeaderData.Friday = 0;
            _holidayMstData.WeeklyHolidaysHeaderData.Saturday = 0;
            // Each list is emptied and then reseeded with exactly one fresh row. These new rows
            // are separate objects, so the _publicHolidaysData, _optionalHolidaysData and
            // _bulkHolidayData fields no longer refer to anything in the lists.
            _holidayMstData.WeeklyHolidaysBodyDataSource.Clear();
            _holidayMstData.WeeklyHolidaysBodyDataSource.Add(new WeeklyHolidaysBodyData());
            _holidayMstData.PublicHolidaysBodyDataSource.Clear();
            _holidayMstData.PublicHolidaysBodyDataSource.Add(new PublicHolidaysData());
            _holidayMstData.OptionalHolidaysBodyDataSource.Clear();
            _holidayMstData.OptionalHolidaysBodyDataSource.Add(new OptionalHolidaysData());
            _holidayMstData.BulkHolidaysDataSource.Clear();
            _holidayMstData.BulkHolidaysDataSource.Add(new BulkHolidaysData());
        }
        /// <summary>
        /// Returns a new header object, so changing its day fields leaves the stored header alone.
        /// AcademicYear is assigned as is rather than copied field by field, and it is null after
        /// ClearingValues.
        /// </summary>
        public WeeklyHolidaysHeaderData GetWeeklyHolidaysData()
        {
            WeeklyHolidaysHeaderData data = new WeeklyHolidaysHeaderData();
            data.AcademicYear = _holidayMstData.WeeklyHolidaysHeaderData.AcademicYear;
            data.Sunday = _holidayMstData.WeeklyHolidaysHeaderData.Sunday;
            data.Monday = _holidayMstData.WeeklyHolidaysHeaderData.Monday;
            data.Tuesday = _holidayMstData.WeeklyHolidaysHeaderData.Tuesday;
            data.Wednesday = _holidayMstData.WeeklyHolidaysHeaderData.Wednesday;
            data.Thursday = _holidayMstData.WeeklyHolidaysHeaderData.Thursday;
            data.Friday = _holidayMstData.WeeklyHolidaysHeaderData.Friday;
            data.Saturday = _holidayMstData.WeeklyHolidaysHeaderData.Saturday;
            return data;
        }
    }
}
