/*
 * Builds the XML for saving a hotel room type record and holds the editable rate and tax grids
 * behind it. The constructor seeds each grid with one row and fills the picker lists from
 * ListHelper. The Save methods read the shared _hotelRoomTypesMstData and nest rates, grace and
 * sequence elements under the master element that ListHelper builds. Each row loop writes every
 * row except the last, so the trailing row is never saved. ClearingValues resets the form to the
 * same one-row state the constructor leaves.
 */
using TalleTor.Constants;
using TalleTor.DataModel;
using TalleTor.LandevelEnums;
using TalleTor.Helpers;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Xml.Linq;

namespace PrivoLia
{
    public class HotelRoomTypesMstViewModel
    {
        /// <summary>
        /// Shared state that every Save method reads and ClearingValues resets; its BaseData
        /// supplies the TypeId and Id stamped on each child element.
        /// </summary>
        public HotelRoomTypesMstData _hotelRoomTypesMstData;
        /// <summary>
        /// First row of RatesDataSource, set in the constructor; it is the only rate row given
        /// PriceListList and OccupancyTypeList here.
        /// </summary>
        public ProductRatesData _ratesRowData;
        public ProductTaxesData _taxesRowData;
        public List<MstType> GroupList { get; set; }
        public List<CommonMstData> TaxClassList;
        public List<CommonMstData> TaxRatesList;
        private ListHelper lh = new ListHelper();
        public HotelRoomTypesMstViewModel()
        {
            _hotelRoomTypesMstData = new HotelRoomTypesMstData();
            _ratesRowData = new ProductRatesData();
            _taxesRowData = new ProductTaxesData();
            GroupList = new List<MstType>();
            // Each grid starts with one row; since the row loops skip the last row, this first row
            // is written only once another row follows it.
            _hotelRoomTypesMstData.RatesDataSource.Add(_ratesRowData);
            _hotelRoomTypesMstData.TaxesDataSource.Add(_taxesRowData);
            _ratesRowData.PriceListList = lh.GetCommonMstDataList(LandevelEnums.MstTypeId.PriceList);
            _ratesRowData.OccupancyTypeList = lh.GetCommonMstDataList(LandevelEnums.MstTypeId.UnitOfMeasureType);
            // Tax pickers are held on the view model rather than on a row, unlike the rate pickers
            // above.
            TaxClassList = lh.GetCommonMstDataList(LandevelEnums.MstTypeId.TaxClass);
            TaxRatesList = lh.GetCommonMstDataList(LandevelEnums.MstTypeId.TaxRate);
        }
        public XElement SaveHotelMstDataXElement()
        {
            XElement xMain = new XElement("Mst");
            // ListHelper builds the master element from BaseData; rates, grace and sequence are
            // appended inside it in that order, and the result is wrapped in a Mst root.
            XElement xMstData = lh.GetMasterDataXElement(_hotelRoomTypesMstData.BaseData);
            XElement xGrace = SaveMasterGraceDataXElement();
            XElement xSequence = SaveMasterSequenceDataXElement();
            XElement xRates = SaveRatesDataXElement();
            xMstData.Add(xRates, xGrace, xSequence);
            xMain.Add(xMstData);
            return xMain;
        }
        public XElement SaveMasterGraceDataXElement()
        {
            XElement xMain = new XElement("MstGrace");
            // A Grace of zero or less leaves MstGrace empty rather than omitting it, so the caller
            // always gets the element; MenuItemId and TransId both carry BaseData.TypeId.
            if (_hotelRoomTypesMstData.Grace > 0)
            {
                XElement xData = new XElement("MstGraceData",
                         new XAttribute("MenuItemId", _hotelRoomTypesMstData.BaseData.TypeId),
                         new XAttribute("TransId", _hotelRoomTypesMstData.BaseData.TypeId),
                         new XAttribute("MstId", _hotelRoomTypesMstData.BaseData.Id),
                         new XAttribute("Grace", _hotelRoomTypesMstData.Grace));
                xMain.Add(xData);
            }
            return xMain;
        }
        public XElement SaveMasterSequenceDataXElement()
        {
            XElement xMain = new XElement("MstSequence");
            // Same rule as grace: a Sequence of 0 or less yields an empty MstSequence; otherwise
            // one row stores Sequence as FromDueDays, with fixed zero or empty values in the other
            // columns.
            if (_hotelRoomTypesMstData.Sequence > 0)
            {
                XElement xData = new XElement("MstSequenceData",
                                new XAttribute("MenuItemId", _hotelRoomTypesMstData.BaseData.TypeId),
                                new XAttribute("TransId", _hotelRoomTypesMstData.BaseData.TypeId),
                                new XAttribute("MstId", _hotelRoomTypesMstData.BaseData.Id),
                                new XAttribute("RNo", 0),
                                new XAttribute("FromDueDays", _hotelRoomTypesMstData.Sequence),
                                new XAttribute("ToDueDays", 0),
                                new XAttribute("Modifier", string.Empty),
                                new XAttribute("Charge", decimal.Zero));
                xMain.Add(xData);
            }
            return xMain;
        }
        public XElement SaveRatesDataXElement()
        {
            XElement xMain = new XElement("Rates");
            var rowCount = 0;
            foreach (ProductRatesData row in _hotelRoomTypesMstData.RatesDataSource)
            {
                // rowCount is 1-based and becomes RNo; a row is written only while rowCount is
                // below Count, so the last row is skipped: with 3 rows, RNo 1 and 2 are written,
                // and with 1 row nothing is.
                rowCount++;
                if (rowCount < _hotelRoomTypesMstData.RatesDataSource.Count)
                {
                    // PriceList and OccupancyTypes must be set on every written row because their
                    // Id is read directly.
                    XElement xData = new XElement("RatesData",
                            new XAttribute("MenuItemId", _hotelRoomTypesMstData.BaseData.TypeId),
                            new XAttribute("TransId", _hotelRoomTypesMstData.BaseData.TypeId),
                            new XAttribute("MstId", _hotelRoomTypesMstData.BaseData.Id),
                            new XAttribute("RNo", rowCount),
                            new XAttribute("PriceListId", row.PriceList.Id),
                            new XAttribute("EffectiveFrom", row.DateAsyyyyMMdd),
                            new XAttribute("Rate", row.Rate),
                            new XAttribute("MRP", row.MRP),
                            new XAttribute("DiscRate", row.DiscRate),
                            new XAttribute("Disc", row.Disc),
                            new XAttribute("UnitId", row.OccupancyTypes.Id),
                            new XAttribute("MinRate", row.MinRate),
                            new XAttribute("MaxRate", 0),
                            new XAttribute("NLC", 0));
                    xMain.Add(xData);
                }
            }
            return xMain;
        }
        /// <summary>
        /// Builds a MstData element with the given mstId instead of BaseData.Id; Name, Code and
        /// Description are trimmed, so they must not be null, and ClearingValues sets them to empty
        /// strings.
        /// </summary>
        public XElement SaveMasterDataXElement(int mstId)
        {
            XElement xMain = new XElement("MstData", new XAttribute("MstId", mstId),
                                     new XAttribute("Name", _hotelRoomTypesMstData.BaseData.Name.Trim()),
                                    new XAttribute("TypeId", _hotelRoomTypesMstData.BaseData.TypeId),
                                    new XAttribute("ParentId", _hotelRoomTypesMstData.BaseData.ParentId),
                                    new XAttribute("Code", _hotelRoomTypesMstData.BaseData.Code.Trim()),
                                    new XAttribute("Description", _hotelRoomTypesMstData.BaseData.Description.Trim()),
                                    new XAttribute("Inactive", _hotelRoomTypesMstData.BaseData.Inactive),
                                    new XAttribute("GroupId", _hotelRoomTypesMstData.BaseData.GroupId)

                                        );
            return xMain;
        }
        /// <summary>
        /// Same last-row rule as the rates loop: the trailing tax row is not written, and every
        /// written row needs TaxClass and TaxRate set.
        /// </summary>
        public XElement PrepareTaxesDataXElement()
        {
            XElement xMain = new XElement("Taxes");
            var rowCount = 0;
            foreach (ProductTaxesData row in _hotelRoomTypesMstData.TaxesDataSource)
            {
                rowCount++;
                if (rowCount < _hotelRoomTypesMstData.TaxesDataSource.Count)
                {
                    XElement xData = new XElement("TaxesData",
                            new XAttribute("MenuItemId", _hotelRoomTypesMstData.BaseData.TypeId),
                                 new XAttribute("TransId", _hotelRoomTypesMstData.BaseData.TypeId),
                                 new XAttribute("RNo", rowCount),
                                 new XAttribute("MstId", _hotelRoomTypesMstData.BaseData.Id),
                                 new XAttribute("EffectiveFrom", row.DateAsyyyyMMdd),
                                 new XAttribute("TaxClassId", row.TaxClass.Id),
                                 new XAttribute("TaxRateId", row.TaxRate.Id));
                    xMain.Add(xData);
                }
            }
            return xMain;
        }
        /// <summary>
        /// Overload that stamps the given mstId on each row instead of BaseData.Id and leaves out
        /// MinRate, MaxRate and NLC; row selection and RNo numbering match the parameterless
        /// version.
        /// </summary>
        public XElement SaveRatesDataXElement(int mstId)
        {
            XElement xMain = new XElement("Rates");
            var rowCount = 0;
            foreach (ProductRatesData row in _hotelRoomTypesMstData.RatesDataSource)
            {
                rowCount++;
                if (rowCount < _hotelRoomTypesMstData.RatesDataSource.Count)
                {
                    XElement xData = new XElement("RatesData",
                            new XAttribute("MenuItemId", _hotelRoomTypesMstData.BaseData.TypeId),
                            new XAttribute("TransId", _hotelRoomTypesMstData.BaseData.TypeId),
                            new XAttribute("MstId", mstId),
                            new XAttribute("RNo", rowCount),
                            new XAttribute("PriceListId", row.PriceList.Id),
                            new XAttribute("EffectiveFrom", row.DateAsyyyyMMdd),
                            new XAttribute("Rate", row.Rate),
                            new XAttribute("MRP", row.MRP),
                            new XAttribute("DiscRate", row.DiscRate),
                            new XAttribute("Disc", row.Disc),
                            new XAttribute("UnitId", row.OccupancyTypes.Id));
                    xMain.Add(xData);
                }
            }
            return xMain;
        }

        /// <summary>
        /// Restores the one-empty-row state the constructor creates; Inactive, GroupId, TypeId and
        /// the ids in BaseData keep their values.
        /// </summary>
        public void ClearingValues()
        {
            _hotelRoomTypesMstData.BaseData.Name = string.Empty;
            _hotelRoomTypesMstData.BaseData.Code = string.Empty;
            _hotelRoomTypesMstData.BaseData.Description = string.Empty;
            _hotelRoomTypesMstData.Grace = 0;
            _hotelRoomTypesMstData.Sequence = 0;
            // The rows added below are new objects, so _ratesRowData and _taxesRowData go on
            // referring to the removed rows, and the new rate row is not given the price list and
            // occupancy lists the constructor set.
            _hotelRoomTypesMstData.RatesDataSource.Clear();
            _hotelRoomTypesMstData.TaxesDataSource.Clear();
            _hotelRoomTypesMstData.RatesDataSource.Add(new ProductRatesData());
            _hotelRoomTypesMstData.TaxesDataSource.Add(new ProductTaxesData());
        }
    }
}
