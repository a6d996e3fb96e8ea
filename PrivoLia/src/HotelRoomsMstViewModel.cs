/*
 * Builds the XML for saving a hotel room record, placing one room element with its room type and
 * floor under the master element ListHelper makes from BaseData. Every method reads the shared
 * _hotelRoomMstData, and the int overloads stamp a given master id in place of BaseData.Id.
 * RoomTypeList and FloorList start empty and are not filled in this class.
 */
using TalleTor.Constants;
using TalleTor.DataModel;
using TalleTor.Helpers;
using System;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;
using System.Xml.Linq;
using TalleTor.LandevelEnums;

namespace PrivoLia
{
    public class HotelRoomsMstViewModel
    {
        public HotelRoomsMstData _hotelRoomMstData;
        public List<CommonMstData> RoomTypeList;
        public List<CommonMstData> FloorList;
        ListHelper lh;
        public HotelRoomsMstViewModel()
        {
            _hotelRoomMstData = new HotelRoomsMstData();
            RoomTypeList = new List<CommonMstData>();
            FloorList = new List<CommonMstData>();
            lh = new ListHelper();
        }
        /// <summary>
        /// The room element is nested inside the master element, which is then wrapped in a Mst
        /// root.
        /// </summary>
        public XElement SaveMasterAndRoomsMstDataXElement()
        {
            XElement xMain = new XElement("Mst");
            XElement xMstData = lh.GetMasterDataXElement(_hotelRoomMstData.BaseData);
            XElement xRoomData = SaveRoomsMstDataXElement();
            xMstData.Add(xRoomData);
            xMain.Add(xMstData);
            return xMain;
        }
        public XElement SaveRoomsMstDataXElement()
        {
            // RoomType and Floor must be set before this runs because their Id is read directly;
            // after ClearingValues both are null. TypeId is written as both MenuItemId and
            // TransId.
            XElement xMain = new XElement("HotelRoomsMst",
                                    new XElement("HotelRoomsMstData",
                                    new XAttribute("MenuItemId", _hotelRoomMstData.BaseData.TypeId),
                                    new XAttribute("TransId", _hotelRoomMstData.BaseData.TypeId),
                                    new XAttribute("MstId", _hotelRoomMstData.BaseData.Id),
                                    new XAttribute("RoomTypeId", _hotelRoomMstData.RoomType.Id),
                                    new XAttribute("FloorId", _hotelRoomMstData.Floor.Id)));
            return xMain;
        }

        /// <summary>
        /// Name, Code and Description are trimmed and so must not be null.
        /// </summary>
        public XElement SaveMasterDataXElement(int mstId)
        {
            XElement xMain = new XElement("MstData", new XAttribute("MstId", mstId),
                                          new XAttribute("Name", _hotelRoomMstData.BaseData.Name.Trim()),
                                         new XAttribute("TypeId", _hotelRoomMstData.BaseData.TypeId),
                                         new XAttribute("ParentId", _hotelRoomMstData.BaseData.ParentId),
                                         new XAttribute("Code", _hotelRoomMstData.BaseData.Code.Trim()),
                                         new XAttribute("Description", _hotelRoomMstData.BaseData.Description.Trim()),
                                         new XAttribute("Inactive", _hotelRoomMstData.BaseData.Inactive),
                                         new XAttribute("GroupId", _hotelRoomMstData.BaseData.GroupId)

                                             );
            return xMain;
        }
        /// <summary>
        /// Same output as the parameterless version, except that MstId comes from the argument.
        /// </summary>
        public XElement SaveRoomsMstDataXElement(int mstId)
        {
            XElement xMain = new XElement("HotelRoomsMst",
                                   new XElement("HotelRoomsMstData",
                                   new XAttribute("MenuItemId", _hotelRoomMstData.BaseData.TypeId),
                                   new XAttribute("TransId", _hotelRoomMstData.BaseData.TypeId),
                                   new XAttribute("MstId", mstId),
                                   new XAttribute("RoomTypeId", _hotelRoomMstData.RoomType.Id),
                                   new XAttribute("FloorId", _hotelRoomMstData.Floor.Id)));
            return xMain;
        }
        /// <summary>
        /// Clears the text fields and the two selections; TypeId, ParentId, GroupId and Inactive
        /// keep their values.
        /// </summary>
        public void ClearingValues()
        {
            _hotelRoomMstData.BaseData.Name = string.Empty;
            _hotelRoomMstData.BaseData.Code = string.Empty;
            _hotelRoomMstData.BaseData.Description = string.Empty;
            _hotelRoomMstData.RoomType = null;
            _hotelRoomMstData.Floor = null;
        }
    }
}
