/*
 * Backs editing of a shift master record and serializes it for saving. PrepareXelementData places
 * the ListHelper master element under a Mst root and appends four single-row sections to it: shift
 * timings, regular attendance, overtime and holiday. Each section repeats MenuItemId, TransId and
 * MstId from BaseData. ClearingValues resets only the base name, code and description, so the
 * timings and ShiftsInfoData keep their values.
 */
#region NameSpaces

using System.Collections.Generic;

using System.Xml.Linq;


using TalleTor.Helpers;

using BrivaVio;
using TalleTor.Constants;

using TalleTor.LandevelEnums;

#endregion

namespace PrivoLia
{
    public class ShiftsMstViewModel
    {
        #region Public Variables

        public List<MstType> GroupList { get; set; }

        public List<CommonMstData> AttendanceTypeList = new List<CommonMstData>();

        #endregion

        #region Private Variables

        public ShiftsMstData _shiftsMstData;

        private ListHelper lh;

        #endregion

        #region Constructor

        /// <summary>
        /// Only creates the record, the helper and an empty group list. No lookup list is loaded
        /// here, so AttendanceTypeList stays empty unless something outside this class assigns it.
        /// </summary>
        public ShiftsMstViewModel()
        {
            _shiftsMstData = new ShiftsMstData();

            lh = new ListHelper();

            GroupList = new List<MstType>();
        }

        #endregion

        #region Methods

        #region Clearing Values

        public void ClearingValues()
        {
            _shiftsMstData.BaseData.Name = string.Empty;

            _shiftsMstData.BaseData.Code = string.Empty;

            _shiftsMstData.BaseData.Description = string.Empty;
        }

        #endregion

        #region Data

        public XElement PrepareXelementData()
        {
            XElement xe = new XElement("Mst");

            XElement master = new ListHelper().GetMasterDataXElement(_shiftsMstData.BaseData);

            // The attribute named Select carries AnySpecialPayOnHolidays. The remaining attributes
            // hold the shift's times, grace periods, duration and comments as stored on the
            // record.
            XElement shiftsInfoXE = new XElement(new XElement("ShiftTimings",
                                    new XElement("ShiftTimingsData",
                                    new XAttribute("MenuItemId", _shiftsMstData.BaseData.TypeId),
                                    new XAttribute("TransId", _shiftsMstData.BaseData.TypeId),
                                    new XAttribute("MstId", _shiftsMstData.BaseData.Id),
                                    new XAttribute("FromTime", _shiftsMstData.FromTime),
                                    new XAttribute("GraceInTime", _shiftsMstData.GraceInTime),
                                    new XAttribute("ToTime", _shiftsMstData.ToTime),
                                    new XAttribute("GraceOutTime", _shiftsMstData.GraceOutTime),
                                    new XAttribute("ShiftDuration", _shiftsMstData.ShiftDuration),
                                    new XAttribute("Select", _shiftsMstData.AnySpecialPayOnHolidays),
                                    new XAttribute("Comments", _shiftsMstData.Comments))));


            // ShiftsInfoData and its AttendanceType must be set, because AttendanceType.Id is read
            // directly.
            XElement shiftsInfoAttendanceInfoXE = new XElement(new XElement("ShiftsAttendanceInfo",
                                    new XElement("ShiftsAttendanceInfoData",
                                    new XAttribute("MenuItemId", _shiftsMstData.BaseData.TypeId),
                                    new XAttribute("TransId", _shiftsMstData.BaseData.TypeId),
                                    new XAttribute("MstId", _shiftsMstData.BaseData.Id),
                                    new XAttribute("AttendanceSequence", _shiftsMstData.ShiftsInfoData.AttendanceSequence),
                                    new XAttribute("AttendanceTypeId", _shiftsMstData.ShiftsInfoData.AttendanceType.Id),
                                    new XAttribute("MaxDuration", _shiftsMstData.ShiftsInfoData.MaxDuration),
                                    new XAttribute("PayRate", _shiftsMstData.ShiftsInfoData.PayRate),
                                    new XAttribute("Days", _shiftsMstData.ShiftsInfoData.Days))));

            // The overtime row reuses the AttendanceSequence, AttendanceTypeId and PayRate
            // attribute names of the regular row. MaxHours comes from OTMaxHrs and PayRate holds
            // OTPayDefinition, and OTAttendanceType must be set.
            XElement shiftsInfoOTXE = new XElement(new XElement("ShiftsOTInfo",
                                    new XElement("ShiftsOTInfoData",
                                    new XAttribute("MenuItemId", _shiftsMstData.BaseData.TypeId),
                                    new XAttribute("TransId", _shiftsMstData.BaseData.TypeId),
                                    new XAttribute("MstId", _shiftsMstData.BaseData.Id),
                                    new XAttribute("AttendanceSequence", _shiftsMstData.ShiftsInfoData.OTAttendanceSequence),
                                    new XAttribute("AttendanceTypeId", _shiftsMstData.ShiftsInfoData.OTAttendanceType.Id),
                                    new XAttribute("MaxHours", _shiftsMstData.ShiftsInfoData.OTMaxHrs),
                                    new XAttribute("PayRate", _shiftsMstData.ShiftsInfoData.OTPayDefinition))));

            // The holiday row mirrors the overtime row's attribute names, filled from the Holiday
            // fields. HolidayAttendanceType must be set.
            XElement shiftsInfoHolidayXE = new XElement(new XElement("ShiftsHolidayInfo",
                                    new XElement("ShiftsHolidayInfoData",
                                    new XAttribute("MenuItemId", _shiftsMstData.BaseData.TypeId),
                                    new XAttribute("TransId", _shiftsMstData.BaseData.TypeId),
                                    new XAttribute("MstId", _shiftsMstData.BaseData.Id),
                                    new XAttribute("AttendanceSequence", _shiftsMstData.ShiftsInfoData.HolidayAttendanceSequence),
                                    new XAttribute("AttendanceTypeId", _shiftsMstData.ShiftsInfoData.HolidayAttendanceType.Id),
                                    new XAttribute("MaxHours", _shiftsMstData.ShiftsInfoData.HolidayMaxHrs),
                                    new XAttribute("PayRate", _shiftsMstData.ShiftsInfoData.HolidayPayDefinition))));

            // Append order fixes the child order under the master element: timings, attendance,
            // overtime, holiday.
            master.Add(shiftsInfoXE);
            master.Add(shiftsInfoAttendanceInfoXE);
            master.Add(shiftsInfoOTXE);
            master.Add(shiftsInfoHolidayXE);
            xe.Add(master);

            return xe;
        }

        #endregion

        #endregion
    }
}
