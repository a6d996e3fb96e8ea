/*
 * Backs an import screen for conversion products that has three editable grids: master rows, input
 * products and output products. Each grid is seeded with one blank row, and that row's object is
 * also held in a field. The constructor loads the lookup lists the grids choose from, and the
 * CanAdd methods block a new row until every existing row is complete. GetImportingProductsData
 * joins the output of the three grid serializers under one ImportMst element. Each serializer
 * skips the last grid row, treating it as the blank entry row, and ClearingValues puts every grid
 * back to a single blank row.
 */
using System;
using System.Collections.Generic;
using TalleTor.Helpers;
using System.Collections.ObjectModel;
using TalleTor.Constants;
using System.Xml.Linq;
using TalleTor.LandevelEnums;
using System.Linq;
using TalleTor.DataModel;
using System.Collections.ObjectModel;

namespace PrivoLia
{
    public class ImportCPViewModel
    {
        /// <summary>
        /// Both ids come from enum values; every product element written below carries them as
        /// MenuItemId and TransId.
        /// </summary>
        private int _menuItemId, _masterTypeId;
        /// <summary>
        /// _importMstData is the first master row, and its MstId seeds the ids handed out in
        /// GetMstXElement_ImportingDataGrid.
        /// </summary>
        public ImportCPMstData _importMstData; public ImportCPProductsData _importInputProductData, _importOutputProductData;
        public ObservableCollection<ImportCPMstData> _importMstDataSource;
        public ObservableCollection<ImportCPProductsData> _importInputProductDataSource;
        public ObservableCollection<ImportCPProductsData> _importOutputProductDataSource;
        public List<MstType> GroupList { get; set; }
        public List<ItemMstData> FromProductList,ToProductList,AllProductsList;
        public List<CommonMstData> UnitsList;
        /// <summary>
        /// Shared helper that supplies the lookup lists and builds master-data XML elements.
        /// </summary>
        ListHelper lh = new ListHelper();

        public ImportCPViewModel()
        {
            _menuItemId = Convert.ToInt32(MenuItemId.ImportCPMst);
            _masterTypeId = Convert.ToInt32(MstTypeId.ConversionProduct);
            _importMstData = new ImportCPMstData(); _importInputProductData = new ImportCPProductsData();
            _importOutputProductData = new ImportCPProductsData();
            _importMstDataSource = new ObservableCollection<ImportCPMstData>();
            _importInputProductDataSource = new ObservableCollection<ImportCPProductsData>();
            _importOutputProductDataSource = new ObservableCollection<ImportCPProductsData>();
            // The single starting row in each grid is the trailing entry row, which the
            // serializers leave out.
            _importMstDataSource.Add(_importMstData);
            _importInputProductDataSource.Add(_importInputProductData);
            _importOutputProductDataSource.Add(_importOutputProductData);
            ListPreparation();
        }
        private void ListPreparation()
        {
            GroupList = lh.GetTop50GroupList(MstTypeId.ConversionProduct);
            FromProductList = lh.GetTop50ItemMstDataList(MstTypeId.InventoryItem);
            ToProductList = lh.GetTop50ItemMstDataList(MstTypeId.InventoryItem);
            // AllProductsList is loaded with the full-list call, while the From and To lists come
            // from the Top50 call.
            AllProductsList = lh.GetAllItemMstDataList(MstTypeId.InventoryItem);
            // Units come from the session's master list and are kept only when their type is
            // Units, Inactive is 0 and GroupId is 0.
            UnitsList = LoginUserSession._LoginMstDataList.Where(x => x.TypeId.Equals(Convert.ToInt32(MstTypeId.Units))
                                && x.Inactive == 0 && x.GroupId == 0).ToList();
        }
        public void ClearingValues()
        {
            _importMstDataSource.Clear(); _importInputProductDataSource.Clear();
            _importOutputProductDataSource.Clear();

            // After clearing, each grid gets a fresh blank row. The new first master row becomes
            // _importMstData, so the starting id comes from it.
            _importMstData = new ImportCPMstData();
            _importMstDataSource.Add(_importMstData); 
            _importInputProductDataSource.Add(new ImportCPProductsData()); 
            _importOutputProductDataSource.Add(new ImportCPProductsData());
        }
        /// <summary>
        /// Returns false as soon as any row, the blank one included, has an empty trimmed name or
        /// an empty group name, so a new row can only be added once every row is filled in; an
        /// empty grid gives true.
        /// </summary>
        public bool CanAddMasterNewRow()
        {
            foreach (var item in _importMstDataSource) { if (string.IsNullOrEmpty(item.Name.Trim()) || string.IsNullOrEmpty(item.Group.Name)) { return false; } }
            return true;
        }
        /// <summary>
        /// Applies the same rule to input rows, which also need a product name, a unit name and a
        /// Qty above zero; a row with Qty 0 blocks the new row.
        /// </summary>
        public bool CanAddInputProductsNewRow()
        {
            foreach (var item in _importInputProductDataSource) {
                if (string.IsNullOrEmpty(item.Name.Trim()) || string.IsNullOrEmpty(item.Product.Name) || string.IsNullOrEmpty(item.Unit.Name) 
                    || item.Qty <= 0) { return false; }
            }
            return true;
        }
        /// <summary>
        /// Same checks as CanAddInputProductsNewRow, applied to the output grid.
        /// </summary>
        public bool CanAddOutputProductsNewRow()
        {
            foreach (var item in _importOutputProductDataSource) {
                if (string.IsNullOrEmpty(item.Name.Trim()) || string.IsNullOrEmpty(item.Product.Name) || string.IsNullOrEmpty(item.Unit.Name)
                    || item.Qty <= 0) { return false; }
            }
            return true;
        }
        public XElement GetImportingProductsData()
        {
            // The root gets its Mst, FromProducts and ToProducts children in that order.
            XElement ImportProductsXele = new XElement("ImportMst");
            XElement MstXele = GetMstXElement_ImportingDataGrid();
            XElement InputProductsXele = GetInputProductsXElement();
            XElement OutputProductsXele = GetOutputProductsXElement();

            ImportProductsXele.Add(MstXele, InputProductsXele, OutputProductsXele);
            return ImportProductsXele;
        }
        public XElement GetMstXElement_ImportingDataGrid()
        {
            // Ids run on from the first row's MstId; with MstId 100 and three rows, rows 1 and 2
            // get 100 and 101, and row 3 is skipped.
            XElement MstXele = new XElement("Mst"); int rno = 0; long mstId = _importMstData.MstId;
            foreach (ImportCPMstData item in _importMstDataSource)
            {
                rno++;
                // rno < Count leaves out the last row, which is the blank entry row.
                if (rno < _importMstDataSource.Count)
                {
                    CommonMstData itemData = new CommonMstData();
                    itemData.Id = mstId++;
                    itemData.Name = item.Name.Trim();
                    itemData.TypeId = _masterTypeId;
                    // The chosen group's Id is stored as ParentId; Name is trimmed, but Code and
                    // Description are written as entered.
                    itemData.ParentId = item.Group.Id;
                    itemData.Code = item.Code;
                    itemData.Description = item.Description;
                    XElement mstCommonData = lh.GetMasterDataXElement(itemData); MstXele.Add(mstCommonData);
                }
            }
            return MstXele;
        }
        public XElement GetInputProductsXElement()
        {
            XElement FromProductsXele = new XElement("FromProducts");
            int rNo = 0;
            foreach (ImportCPProductsData item in _importInputProductDataSource)
            {
                rNo++;
                // RNo is the 1-based position in the grid, so three rows give elements with RNo 1
                // and 2.
                if (rNo < _importInputProductDataSource.Count)
                {
                    XElement products = new XElement("FromProductsData",
                        new XAttribute("MenuItemId", _menuItemId),
                        new XAttribute("TransId", _masterTypeId),
                        new XAttribute("RNo", rNo),
                        new XAttribute("Name", item.Name),
                        new XAttribute("ProductId", item.Product.BaseData.Id),
                        new XAttribute("Qty", item.Qty),
                        new XAttribute("UnitId", item.Unit.Id),
                        new XAttribute("BaseQty", item.BaseQty),
                        new XAttribute("CF", item.CF));
                    FromProductsXele.Add(products);
                }
            }
            return FromProductsXele;
        }
        /// <summary>
        /// Builds the same attribute layout as GetInputProductsXElement from the output grid, under
        /// ToProducts and ToProductsData elements.
        /// </summary>
        public XElement GetOutputProductsXElement()
        {
            XElement ToPdocutsXele = new XElement("ToProducts");
            int rNo = 0;
            foreach (ImportCPProductsData item in _importOutputProductDataSource)
            {
                rNo++;
                if (rNo < _importOutputProductDataSource.Count)
                {
                    XElement products = new XElement("ToProductsData",
                        new XAttribute("MenuItemId", _menuItemId),
                        new XAttribute("TransId", _masterTypeId),
                        new XAttribute("RNo", rNo),
                        new XAttribute("Name", item.Name),
                        new XAttribute("ProductId", item.Product.BaseData.Id),
                        new XAttribute("Qty", item.Qty),
                        new XAttribute("UnitId", item.Unit.Id),
                        new XAttribute("BaseQty", item.BaseQty),
                        new XAttribute("CF", item.CF));
                    ToPdocutsXele.Add(products);
                }
            }
            return ToPdocutsXele;
        }
    }
}
