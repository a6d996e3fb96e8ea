/*
 * Holds the attendance type being edited, clears it between entries and turns it into an XML
 * document rooted at "Mst". PrepareXelementData asks ListHelper for the master element built from
 * BaseData. It then nests two child elements under that master element: one carries the unit and
 * pay rate, the other carries the default, holiday and overtime flags and the comments.
 * ClearingValues sets BaseUnit to null, so a unit must be chosen again before the XML is built.
 */
using TalleTor.Constants;
using TalleTor.LandevelEnums;
using TalleTor.Helpers;
using System.Collections.Generic;
using System.Xml.Linq;

namespace PrivoLia
{
    public class AttendanceTypesMstViewModel
    {
        #region ==========Declarations==========
        /// <summary>
        /// Single record shared by ClearingValues and PrepareXelementData; the constructor creates
        /// it once, and later entries reuse it instead of replacing it.
        /// </summary>
        public AttendanceTypesMstData _attendanceTypeMstData;
        public List<MstType> GroupList { get; set; }
        public List<CommonMstData> UnitList = new List<CommonMstData>();
        ListHelper lh;
        #endregion

        #region ==========Constructor==========
        public AttendanceTypesMstViewModel()
        {
            _attendanceTypeMstData = new AttendanceTypesMstData();
            lh = new ListHelper();
            GroupList = new List<MstType>();
        }
        #endregion

        /// <summary>
        /// Only the editable fields are reset; BaseData.Id and TypeId keep their values, so the
        /// record keeps its identity and menu type after clearing.
        /// </summary>
        public void ClearingValues()
        {
            _attendanceTypeMstData.BaseData.Name = string.Empty;
            _attendanceTypeMstData.BaseData.Code = string.Empty;
            _attendanceTypeMstData.BaseData.Description = string.Empty;
            _attendanceTypeMstData.BaseUnit = null;
            _attendanceTypeMstData.PayRate = 0;
            _attendanceTypeMstData.AttendanceInfoData.IsDefaultAttendance = 0;
            _attendanceTypeMstData.AttendanceInfoData.IsHolidayAttendance = 0;
            _attendanceTypeMstData.AttendanceInfoData.IsOverTimeAttendance = 0;
            _attendanceTypeMstData.AttendanceInfoData.Comments = string.Empty;
        }
        /// <summary>
        /// BaseUnit must be set before this is called, because its Id is read for the UnitId
        /// attribute. The result has the shape Mst &gt; master element &gt;
        /// AttendanceType/AttendanceTypeData plus AttendanceTypeInfo/AttendanceTypeInfoData.
        /// </summary>
        public XElement PrepareXelementData()
        {
            XElement elements = new XElement("Mst");
            XElement masterXE = lh.GetMasterDataXElement(_attendanceTypeMstData.BaseData);
            #region AttendanceType
            // MenuItemId and TransId both take BaseData.TypeId, and the Qty attribute carries
            // PayRate.
            XElement attendanceTypeDataXE = new XElement(new XElement("AttendanceType",
                                             new XElement("AttendanceTypeData",
                                                 new XAttribute("MenuItemId", _attendanceTypeMstData.BaseData.TypeId), new XAttribute("TransId", _attendanceTypeMstData.BaseData.TypeId),
                                                 new XAttribute("MstId", _attendanceTypeMstData.BaseData.Id), new XAttribute("UnitId", _attendanceTypeMstData.BaseUnit.Id),
                                                 new XAttribute("Qty", _attendanceTypeMstData.PayRate))));
            #endregion
            #region AttendanceTypeInfo
            XElement attendanceTypeInfoDataXE = new XElement(new XElement("AttendanceTypeInfo",
                                             new XElement("AttendanceTypeInfoData",
                                                 new XAttribute("MenuItemId", _attendanceTypeMstData.BaseData.TypeId), new XAttribute("TransId", _attendanceTypeMstData.BaseData.TypeId),
                                                 new XAttribute("MstId", _attendanceTypeMstData.BaseData.Id), new XAttribute("IsDefaultAttendance", _attendanceTypeMstData.AttendanceInfoData.IsDefaultAttendance),
                                                 new XAttribute("IsHolidayAttendance", _attendanceTypeMstData.AttendanceInfoData.IsHolidayAttendance),
                                                 new XAttribute("IsOverTimeAttendance", _attendanceTypeMstData.AttendanceInfoData.IsOverTimeAttendance),
                                                 new XAttribute("Comments", _attendanceTypeMstData.AttendanceInfoData.Comments))));
            #endregion

            // Both sections go inside the master element, not beside it under Mst.
            masterXE.Add(attendanceTypeDataXE, attendanceTypeInfoDataXE);

            elements.Add(masterXE);

            return elements;
        }

    }
}
