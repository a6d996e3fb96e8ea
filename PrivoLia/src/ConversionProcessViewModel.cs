/*
 * Holds the edit state for a conversion process master: a base master record plus two grids of
 * product rows, one for the products converted from and one for the products converted to. The
 * constructor seeds each grid with one blank row and loads the product and unit choices for the
 * pickers. On save, ProductionManagerMstXElementData builds a Mst element around the base record
 * and appends a FromProducts and a ToProducts element, each built from its own grid.
 * ClearingValues blanks the text fields and puts each grid back to one blank row, which matches
 * the state the constructor leaves.
 */
using TalleTor.Constants;
using TalleTor.DataModel;
using TalleTor.LandevelEnums;
using TalleTor.Helpers;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Xml.Linq;

namespace PrivoLia
{
    public class ConversionProcessViewModel
    {
        public CommonMstData _baseMstData;
        private ConversionProcessMstPropertiesData _fromProductsData;
        private ConversionProcessMstPropertiesData _toProductsData;
        /// <summary>
        /// Bound grid rows; the last row in each grid is treated as the blank entry row and is not
        /// saved.
        /// </summary>
        public ObservableCollection<ConversionProcessMstPropertiesData> _fromProductsDataSource;
        public ObservableCollection<ConversionProcessMstPropertiesData> _toProductsDataSource;

        public List<MstType> GroupList { get; set; }
        public List<ItemMstData> FromProductList;
        public List<ItemMstData> ToProductList;
        public List<CommonMstData> UnitsList;
        ListHelper lh;

        //==========================Constructor==========================//
        public ConversionProcessViewModel()
        {
            _baseMstData = new CommonMstData();
            GroupList = new List<MstType>();

            _fromProductsData = new ConversionProcessMstPropertiesData();
            _fromProductsDataSource = new ObservableCollection<ConversionProcessMstPropertiesData>();

            _toProductsData = new ConversionProcessMstPropertiesData();
            _toProductsDataSource = new ObservableCollection<ConversionProcessMstPropertiesData>();

            lh = new ListHelper();

            // Each grid starts with exactly one empty row, so a save straight after construction
            // writes empty FromProducts and ToProducts elements.
            _fromProductsDataSource.Add(_fromProductsData);
            _toProductsDataSource.Add(_toProductsData);
            // Product choices for both grids come from the product master type; units come from
            // the login session's cached master list, keeping only active units with group id 0.
            FromProductList = lh.GetTop50ItemMstDataList(MstTypeId.ProductMst);
            ToProductList = lh.GetTop50ItemMstDataList(MstTypeId.ProductMst);
            UnitsList = LoginUserSession._LoginMstDataList.Where(x => x.TypeId.Equals(Convert.ToInt32(MstTypeId.Units)) && x.Inactive == 0 && x.GroupId == 0).ToList();
        }

        //========================Xml Preparation for Save========================//
        public XElement ProductionManagerMstXElementData()
        {
            XElement mstDataXelement = new XElement("Mst");

            XElement baseMstXelement = lh.GetMasterDataXElement(_baseMstData);
            XElement fromProductsXelement = GetFromProductsXElementData();
            XElement toProductsXelement = GetToProductsXElementData();
            // From products are added before to products, so in the saved XML FromProducts comes
            // before ToProducts inside the base master element.
            baseMstXelement.Add(fromProductsXelement, toProductsXelement);
            mstDataXelement.Add(baseMstXelement);
            return mstDataXelement;
        }

        /// <summary>
        /// Builds a MstData element from the base record with trimmed Name, Code and Description;
        /// Trim needs all three to be non-null, and ClearingValues keeps that by setting them to
        /// empty.
        /// </summary>
        XElement MasterXElementData()
        {
            XElement MaterXelement = new XElement("MstData",
                new XAttribute("MstId", _baseMstData.Id),
                new XAttribute("Name", _baseMstData.Name.Trim()),
                new XAttribute("TypeId", _baseMstData.TypeId),
                new XAttribute("ParentId", _baseMstData.ParentId),
                new XAttribute("Code", _baseMstData.Code.Trim()),
                new XAttribute("Description", _baseMstData.Description.Trim()),
                new XAttribute("Inactive", _baseMstData.Inactive),
                new XAttribute("GroupId", _baseMstData.GroupId)
                );
            return MaterXelement;
        }

        public XElement GetToProductsXElementData()
        {
            XElement fromProductsMstXelement = new XElement("ToProducts");

            if (_toProductsDataSource.Count > 0)
            {
                int i = 0;

                foreach (var item in _toProductsDataSource)
                {
                    i = i + 1;

                    // The counter gives a 1-based row number, and this check drops the last row:
                    // with three rows, rows 1 and 2 are written with RNo 1 and 2 and the third is
                    // skipped; with a single row nothing is written.
                    if (i < _toProductsDataSource.Count)
                    {
                        // Each saved row needs Product (with its BaseData) and Unit set, since
                        // their Ids are read here; the master's TypeId fills both MenuItemId and
                        // TransId.
                        XElement itemMstXeleImg = new XElement("ToProductsData",
                                new XAttribute("MenuItemId", _baseMstData.TypeId),
                                new XAttribute("TransId", _baseMstData.TypeId),
                                new XAttribute("RNo", i),
                                new XAttribute("MstId", _baseMstData.Id),
                                new XAttribute("ProductId", item.Product.BaseData.Id),
                                new XAttribute("Qty", item.Qty),
                                new XAttribute("UnitId", item.Unit.Id),
                                new XAttribute("BaseQty", item.BaseQty),
                                new XAttribute("CF", item.CF)
                                  );

                        fromProductsMstXelement.Add(itemMstXeleImg);
                    }
                }
            }

            return fromProductsMstXelement;
        }


        public XElement GetFromProductsXElementData()
        {
            XElement fromProductsMstXelement = new XElement("FromProducts");
            if (_fromProductsDataSource.Count > 0)
            {
                int i = 0;
                foreach (var item in _fromProductsDataSource)
                {
                    i = i + 1;

                    // Same rule as the to-products grid: only rows before the last are saved,
                    // numbered from 1 in grid order.
                    if (i < _fromProductsDataSource.Count)
                    {
                        XElement itemMstXeleImg = new XElement("FromProductsData",
                                new XAttribute("MenuItemId", _baseMstData.TypeId),
                                new XAttribute("TransId", _baseMstData.TypeId),
                                new XAttribute("RNo", i),
                                new XAttribute("MstId", _baseMstData.Id),
                                new XAttribute("ProductId", item.Product.BaseData.Id),
                                new XAttribute("Qty", item.Qty),
                                new XAttribute("UnitId", item.Unit.Id),
                                new XAttribute("BaseQty", item.BaseQty),
                                new XAttribute("CF", item.CF)
                                  );

                        fromProductsMstXelement.Add(itemMstXeleImg);

                    }
                }
            }

            return fromProductsMstXelement;
        }
        //=====================================Clearing Values==========================//

        public void ClearingValues()
        {
            // Only the text fields are blanked; Id, TypeId and the other base fields keep their
            // values.
            _baseMstData.Name = string.Empty;
            _baseMstData.Code = string.Empty;
            _baseMstData.Description = string.Empty;

            // Clearing and re-adding keeps the same collection instances, so anything bound to
            // them sees the reset instead of losing its source.
            _fromProductsDataSource.Clear();
            _fromProductsDataSource.Add(new ConversionProcessMstPropertiesData());

            _toProductsDataSource.Clear();
            _toProductsDataSource.Add(new ConversionProcessMstPropertiesData());
        }
    }
}
