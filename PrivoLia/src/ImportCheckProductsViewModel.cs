/*
 * Backs a product check and import grid in which each row names a product together with its base
 * unit, group and status. The constructor seeds one blank row, held in _checkProductsData, and
 * loads the active base units and the groups. CheckProductsData lists every row's product name,
 * while CreateProductXele turns only rows marked "New Product" into master elements with base unit
 * data. GetImportingProductsData wraps CreateProductXele's result under ImportProducts, and
 * ClearingValues resets the grid to one blank row.
 */
using System;
using System.Collections.Generic;
using TalleTor.Helpers;
using System.Collections.ObjectModel;
using TalleTor.Constants;
using System.Xml.Linq;
using TalleTor.LandevelEnums;
using System.Linq;
using System.Collections.ObjectModel;

namespace PrivoLia
{
    public class ImportCheckProductsViewModel
    {
        private int _menuItemId, _masterTypeId; public CheckProductsData _checkProductsData;
        public ObservableCollection<CheckProductsData> _checkProductDataSource;
        public List<CommonMstData> BaseUnitList { get; set; }
        public List<MstType> GroupList { get; set; }
        public ImportCheckProductsViewModel()
        {
            _menuItemId = Convert.ToInt32(MenuItemId.ImportCheckProducts);
            _masterTypeId = Convert.ToInt32(MstTypeId.InventoryItem);
            _checkProductsData = new CheckProductsData();
            _checkProductDataSource = new ObservableCollection<CheckProductsData>();
            _checkProductDataSource.Add(_checkProductsData);
            BaseUnitList = GetBaseUnitList();
            GroupList = new ListHelper().GetTop50GroupList(MstTypeId.InventoryItem);
        }
        /// <summary>
        /// Assigns BaseUnitList and also returns it; the filter keeps units of type Units with
        /// Inactive 0 and GroupId 0.
        /// </summary>
        public List<CommonMstData> GetBaseUnitList()
        {
            return BaseUnitList = LoginUserSession._LoginMstDataList.Where(x => x.TypeId.Equals(Convert.ToInt32(MstTypeId.Units))
                                && x.Inactive == 0 && x.GroupId == 0).ToList();
        }
        public void ClearingValues()
        {
            _checkProductDataSource.Clear(); _checkProductDataSource.Add(new CheckProductsData());
        }
        public XElement GetImportingProductsData()
        {
            XElement ImportProductsXele = new XElement("ImportProducts");
            XElement ProductXele = CreateProductXele(); ImportProductsXele.Add(ProductXele);            
            return ImportProductsXele;
        }

        public XElement CreateProductXele()
        {
            // Ids start at the first row's MstId and go up only for rows that are written; with
            // MstId 50 and rows New Product, other, New Product, blank, the results get ids 50 and
            // 51.
            XElement ProductXele = new XElement("Product"); long productId = _checkProductsData.MstId; int rno = 0;
            foreach (var item in _checkProductDataSource)
            {
                rno++;
                // The last row is skipped as the entry row, and the status check is an exact,
                // case-sensitive string match.
                if (rno < _checkProductDataSource.Count && item.Status.Equals("New Product"))
                {
                    CommonMstData prodObj = new CommonMstData();
                    prodObj.Id = productId++;
                    prodObj.Name = item.Product;
                    prodObj.TypeId = _masterTypeId;
                    // The selected group's Id becomes the product's ParentId.
                    prodObj.ParentId = item.Group.Id;

                    XElement commonMstDataXele = new ListHelper().GetMasterDataXElement(prodObj);
                    // Base unit data is nested inside each product's master element, with zero for
                    // the inventory and serial flags, weight and rate, and an empty HSN.
                    XElement basedataXele = new XElement("BaseUnitData",
                       new XAttribute("MenuItemId", _menuItemId),
                       new XAttribute("TransId", _masterTypeId),
                       new XAttribute("ProductName", item.Product),
                       new XAttribute("BaseUnitId", item.BaseUnit.Id),
                       new XAttribute("IsNonInventory", 0),
                       new XAttribute("IsSerialNoProduct", 0),
                       new XAttribute("Weight", 0),
                       new XAttribute("EDMRate", 0),
                       new XAttribute("HSN", string.Empty));

                    commonMstDataXele.Add(basedataXele); ProductXele.Add(commonMstDataXele);
                }
            }
            return ProductXele;
        }

        /// <summary>
        /// Returns false while any row, the blank one included, has no product name or base unit
        /// name; an empty grid gives true.
        /// </summary>
        public bool CanAddProductNewRow()
        {
            foreach (var item in _checkProductDataSource) {
                if (string.IsNullOrEmpty(item.Product) || string.IsNullOrEmpty(item.BaseUnit.Name)) { return false; }
            }
            return true;
        }

        /// <summary>
        /// Unlike CreateProductXele, this includes every row, the trailing blank one too, and
        /// ignores the status, sending only product names.
        /// </summary>
        public XElement CheckProductsData()
        {
            XElement checkProductsData = new XElement("Product");
            CommonMstData product = new CommonMstData();
            foreach (CheckProductsData item in _checkProductDataSource)
            {
                XElement checkProdsDataXele = new XElement("ProductCheckData",
                    new XAttribute("MenuItemId", _menuItemId), new XAttribute("TransId", _masterTypeId), new XAttribute("ProductName", item.Product));
                checkProductsData.Add(checkProdsDataXele);
            }
            return checkProductsData;
        }
    }
}
