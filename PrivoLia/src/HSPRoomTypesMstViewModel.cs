/*
 * Holds the editing state for a room-type master with its charge rows, and for a room master tied
 * to a room type, and turns each into an XML tree under a "Mst" root for saving. The shared header
 * _hspHeaderData supplies the ids and text placed in every element built here. ListHelper builds
 * the master element, and the detail elements are appended inside it. Charge rows live in an
 * observable collection that starts with one entry and is reset to one. ClearingValues blanks the
 * name fields and resets the charges, while ClearingValuesForRooms blanks the name fields plus
 * floor, ward and room type.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Xml.Linq;
using TalleTor;
using TalleTor.Constants;
using TalleTor.Helpers;

namespace PrivoLia
{
    public class HSPRoomTypesMstViewModel
    {
        private readonly ListHelper lh;
        public HSPRoomTypesMstData _hspHeaderData;
        public HSPChargesData _hspChargesData;
        /// <summary>
        /// The constructor seeds this collection with _hspChargesData, so the field and the first
        /// grid row are the same object until ClearingValues replaces the contents.
        /// </summary>
        public ObservableCollection<HSPChargesData> _hspChargesDataSource;
        public List<CommonMstData> ChargesList;
        public List<CommonMstData> RoomTypeList;
        public List<MstType> GroupList;
        public HSPRoomTypesMstViewModel()
        {
            lh = new ListHelper();
            _hspHeaderData = new HSPRoomTypesMstData();
            GroupList = new List<MstType>();
            _hspChargesData = new HSPChargesData();
            _hspChargesDataSource = new ObservableCollection<HSPChargesData> {_hspChargesData};
            ChargesList = new List<CommonMstData>();
            RoomTypeList = new List<CommonMstData>();
        }

        public void ClearingValues()
        {
            _hspHeaderData.BaseData.Name = string.Empty;
            _hspHeaderData.BaseData.Code = string.Empty;
            _hspHeaderData.BaseData.Description = string.Empty;
            // Clear then Add leaves exactly one new entry, the same shape the constructor starts
            // with. Because the charges save never writes the last entry, a freshly cleared model
            // saves an empty Charges block.
            _hspChargesDataSource.Clear();
            _hspChargesDataSource.Add(new HSPChargesData());
        }

        /// <summary>
        /// The Charges block is appended inside the element GetMasterDataXElement returns, not
        /// beside it, and that element is then wrapped in Mst.
        /// </summary>
        public XElement SaveRoomTypesMstDataXElement()
        {
            var mst = new XElement("Mst");
            var gmData = lh.GetMasterDataXElement(_hspHeaderData.BaseData);
            var charges = SaveChargesDataXElement();
            gmData.Add(charges);
            mst.Add(gmData);
            return mst;
        }
        private XElement SaveChargesDataXElement()
        {
            var e = new XElement("Charges");
            var i = 0;
            foreach (var rates in _hspChargesDataSource)
            {
                // i is raised before the check, so it is the 1-based position and the last entry
                // is skipped. With 3 rows, rows 1 and 2 are written with VisitNo 1 and 2, and row
                // 3 is not.
                i++;
                if (i >= _hspChargesDataSource.Count) continue;
                // Uses a general attribute layout: Weight carries the charge amount and DoctorId
                // the selected charge's Id, so rates.Charges must be set on every written row. The
                // zeros and empty strings fill unused slots, and both date attributes get the
                // current time.
                var el = new XElement("ChargesData",
                                new XAttribute("MenuItemId", _hspHeaderData.BaseData.TypeId),
                                new XAttribute("TransId", _hspHeaderData.BaseData.TypeId),
                                new XAttribute("DiseaseId", _hspHeaderData.BaseData.Id),
                                new XAttribute("VisitNo",i),
                                new XAttribute("Height", 0),
                                new XAttribute("Weight", rates.Amount),
                                new XAttribute("BP", 0),
                                new XAttribute("ProblemDescription", String.Empty),
                                new XAttribute("NextVisit", System.DateTime.Now),
                                new XAttribute("RegNo", string.Empty),
                                new XAttribute("Date", System.DateTime.Now),
                                new XAttribute("DoctorId", rates.Charges.Id),
                                new XAttribute("PatientId", 0));

                e.Add(el);
            }
            return e;
        }


        /// <summary>
        /// Appends the rooms block and then the room-type block to the master element. Both read
        /// _hspHeaderData.RoomType.Id, so RoomType must be set before calling;
        /// ClearingValuesForRooms sets it to null, and building after that without a new selection
        /// throws NullReferenceException.
        /// </summary>
        public XElement SaveMasterAndRoomsMstDataXElement()
        {
            var mst = new XElement("Mst");
            var gmData = lh.GetMasterDataXElement(_hspHeaderData.BaseData);
            var rooms = SaveRoomsMstDataXElement();
            var roomtype = RoomTypeDataXElement();
            gmData.Add(rooms);
            gmData.Add(roomtype);
            mst.Add(gmData);
            return mst;
        }
        public XElement SaveRoomsMstDataXElement()
        {
            // Writes a single row: ProblemDescription carries the floor, RegNo the ward and
            // PatientId the room type id, while DiseaseId is the master's own Id.
            var el = new XElement("HSPRoomsMst",
                                    new XElement("HSPRoomsMstData",
                                    new XAttribute("MenuItemId", _hspHeaderData.BaseData.TypeId),
                                    new XAttribute("TransId", _hspHeaderData.BaseData.TypeId),
                                    new XAttribute("DiseaseId", _hspHeaderData.BaseData.Id),
                                    new XAttribute("VisitNo", 0),
                                    new XAttribute("Height", 0),
                                    new XAttribute("Weight", 0),
                                    new XAttribute("BP", 0),
                                    new XAttribute("ProblemDescription", _hspHeaderData.Floor),
                                    new XAttribute("NextVisit", DateTime.Now),
                                    new XAttribute("RegNo", _hspHeaderData.Ward),
                                    new XAttribute("Date", DateTime.Now),
                                    new XAttribute("DoctorId", 0),
                                    new XAttribute("PatientId", _hspHeaderData.RoomType.Id)));
            return el;
        }
        public XElement RoomTypeDataXElement()
        {
            // MstId is the master's Id and RoomTypeId the chosen room type's Id; FloorId is always
            // written as 0.
            var el = new XElement("HSPRoomTypeMst",
                                    new XElement("HSPRoomTypeMstData",
                                    new XAttribute("MenuItemId", _hspHeaderData.BaseData.TypeId),
                                    new XAttribute("TransId", _hspHeaderData.BaseData.TypeId),
                                    new XAttribute("MstId", _hspHeaderData.BaseData.Id),
                                    new XAttribute("RoomTypeId", _hspHeaderData.RoomType.Id),
                                    new XAttribute("FloorId", 0)));
            return el;
        }
        
        public void ClearingValuesForRooms()
        {
            _hspHeaderData.BaseData.Name = string.Empty;
            _hspHeaderData.BaseData.Code = string.Empty;
            _hspHeaderData.BaseData.Description = string.Empty;
            _hspHeaderData.RoomType = null;
            _hspHeaderData.Floor = string.Empty;
            _hspHeaderData.Ward = string.Empty;
        }
    }
}
