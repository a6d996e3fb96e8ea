using System.Collections.ObjectModel;
using System.Xml.Linq;

namespace RalbeFen
{
    /// <summary>
    /// Rows of the item rates import and of the EAN/PLU generation import. The last row of the
    /// grid is the blank entry row and is never sent.
    /// </summary>
    public class ItemMstSMViewModel
    {
        public ObservableCollection<ItemMstSMData> _importMasterDataSource;

        public ItemMstSMViewModel()
        {
            _importMasterDataSource = new ObservableCollection<ItemMstSMData>();
            _importMasterDataSource.Add(new ItemMstSMData());
        }

        /// <summary>
        /// The new selling price of each product, for MstSP (UpdateItemRatesImportData).
        /// </summary>
        public XElement PrepareItemRatestDataXElementForImport()
        {
            XElement root = new XElement("Mst");
            for (int i = 0; i < _importMasterDataSource.Count - 1; i++)
            {
                ItemMstSMData data = _importMasterDataSource[i];
                root.Add(new XElement("MstData",
                    new XAttribute("ProductId", data.Product.Id),
                    new XAttribute("SalesRate", data.SellingPrice)));
            }
            return root;
        }

        /// <summary>
        /// One product's codes and rates, for uspFinMstProductForImportItemMstOK.
        /// </summary>
        public XElement PrepareProductMstDataXElementForImportEANPLUGeneration(ItemMstSMData data)
        {
            return new XElement("Mst", new XElement("MstData",
                new XAttribute("ProductId", data.BaseData.Id),
                new XAttribute("Code", data.BaseData.Code ?? string.Empty),
                new XAttribute("EAN", data.EAN ?? string.Empty),
                new XAttribute("PLUCode", data.PLU ?? string.Empty),
                new XAttribute("MRP", data.MRP),
                new XAttribute("DiscRate", data.Disc),
                new XAttribute("SalesRate", data.SellingPrice),
                new XAttribute("PRate", data.PurchaseRate),
                new XAttribute("Qty", data.Qty)));
        }

        public void ClearingValues()
        {
            _importMasterDataSource.Clear();
        }
    }
}
