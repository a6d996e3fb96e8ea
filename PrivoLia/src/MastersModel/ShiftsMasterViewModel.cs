/*
 * Builds the XML payload for saving a shift master record and resets the form fields between
 * entries. ShiftsMstXElementData takes the common master element that ListHelper builds from
 * BaseData, appends a ShiftTimings element built from the shift's own fields, and wraps both in an
 * Mst root. Both methods read or write through BaseData, so it must be set before either one runs.
 */
using System;
using System.Collections.Generic;
using TalleTor.Constants;
using System.ComponentModel;
using System.Xml.Linq;
using TalleTor.LandevelEnums;
using TalleTor.Helpers;

namespace PrivoLia.MastersModel
{
    public class ShiftsMasterViewModel
    {
        public GeneralShiftsMstData _shiftsMstData;
        public List<MstType> GroupList { get; set; }
        ListHelper lh;

        public ShiftsMasterViewModel()
        {
            _shiftsMstData = new GeneralShiftsMstData();
            lh = new ListHelper();
            GroupList = new List<MstType>();
        }

        public XElement ShiftsMstXElementData()
        {
            XElement MstXElementData = new XElement("Mst");

            // The timings element goes inside the base master element as its last child, not
            // beside it under Mst.
            XElement BaseData = lh.GetMasterDataXElement(_shiftsMstData.BaseData);
            XElement Timings = ShiftTimingsXElementData();
            BaseData.Add(Timings);
            MstXElementData.Add(BaseData);

            return MstXElementData;
        }

        private XElement ShiftTimingsXElementData()
        {
            // MenuItemId and TransId both take the master's TypeId. The grace times and comments
            // are written as empty strings and Select as 0, so only FromTime, ToTime and
            // ShiftDuration carry values from the shift itself.
            XElement ShiftTimings = new XElement(new XElement("ShiftTimings",
                                                                new XElement("ShiftTimingsData",
                                                                new XAttribute("MenuItemId", _shiftsMstData.BaseData.TypeId),
                                                                new XAttribute("TransId", _shiftsMstData.BaseData.TypeId),
                                                                new XAttribute("MstId", _shiftsMstData.BaseData.Id),
                                                                new XAttribute("FromTime", _shiftsMstData.FromTime),
                                                                new XAttribute("GraceInTime", string.Empty),
                                                                new XAttribute("ToTime", _shiftsMstData.ToTime),
                                                                new XAttribute("GraceOutTime", string.Empty),
                                                                new XAttribute("ShiftDuration", _shiftsMstData.ShiftDuration),
                                                                new XAttribute("Select", 0),
                                                                new XAttribute("Comments", string.Empty)
                                                                )));
            return ShiftTimings;

        }

        public void ClearingValues()
        {
            _shiftsMstData.BaseData.Name = string.Empty;
            _shiftsMstData.BaseData.Code = string.Empty;
            _shiftsMstData.BaseData.Description = string.Empty;
            // The argument is a string, which does not implement IFormattable, so the HH:mm
            // specifier is ignored and both times become the literal "00:00".
            _shiftsMstData.FromTime = String.Format("{0:HH:mm}", "00:00");
            _shiftsMstData.ToTime = String.Format("{0:HH:mm}", "00:00");
        }

    }
}
