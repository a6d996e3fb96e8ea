/*
 * Keeps a grid of product tax rows and turns them into XML. The constructor loads the tax class
 * and tax rate lookup lists and adds one empty row for the grid to edit. CanAddVatNewRow checks
 * that every row is filled in before another row is added. GetImportingProductsTaxesData wraps the
 * rows in an ImportProducts root for submission. ClearingValues empties the rows, so the XML built
 * after it holds no TaxesData elements.
 */
using TalleTor.Constants;
using TalleTor.FusilEnums;
using TalleTor.Helpers;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Data.SqlClient;
using System.Xml.Linq;

namespace PrivoLia
{
    public class UpdateProductTaxesViewModel
    {
        #region Entity

        #region Properties

        /*** Properties ***/
        private int _menuItemId;
        /// <summary>
        /// Written as the TransId attribute on every row element.
        /// </summary>
        private int _masterTypeId;

        #endregion

        #region Objects

        /*** Objects ***/
        public UpdateProductTaxesData _importProductTaxesData;

        /// <summary>
        /// Bound rows of the grid; it starts with _importProductTaxesData as its only item, so
        /// edits to that row appear here until the rows are cleared.
        /// </summary>
        public ObservableCollection<UpdateProductTaxesData> _importProductTaxesDataSource;

        #endregion

        #endregion

        #region Reference Objects

        /*** Reference Objects ***/
        private ListHelper lh;

        #endregion

        #region Reference Collections

        /*** Reference Collections ***/
        public List<CommonMstData> TaxClassList;
        public List<CommonMstData> TaxRateList;
        public List<CommonMstData> UnitList { get; set; }

        #endregion

        #region Methods

        #region Other Methods

        /*** Other Methods ***/
        public UpdateProductTaxesViewModel()
        {
            lh = new ListHelper();

            //Properties
            _menuItemId = Convert.ToInt32(TalleTor.LandevelEnums.MenuItemId.Import_Products_Taxes);
            _masterTypeId = Convert.ToInt32(TalleTor.LandevelEnums.MstTypeId.Upload_Product_Tax);

            //Objects
            _importProductTaxesData = new UpdateProductTaxesData();
            //Reference Collections
            TaxClassList = lh.GetCommonMstDataList(TalleTor.LandevelEnums.MstTypeId.Tax_Class);
            TaxRateList = lh.GetCommonMstDataList(TalleTor.LandevelEnums.MstTypeId.Tax_Rate);

            _importProductTaxesDataSource = new ObservableCollection<UpdateProductTaxesData>();
            // Adding the seed row gives the grid one row to fill in straight away.
            _importProductTaxesDataSource.Add(_importProductTaxesData);
        }


        public void ClearingValues()
        {
            // Removes every row, the seed row too; nothing here adds it back.
            _importProductTaxesDataSource.Clear();
        }

        public XElement GetImportingProductsTaxesData()
        {
            XElement xmlProducts = new XElement("ImportProducts");

            XElement xmlTaxDetails = GetTaxesXElementFromTaxesDataGrid();
            xmlProducts.Add(xmlTaxDetails);

            return xmlProducts;
        }

        public XElement GetTaxesXElementFromTaxesDataGrid()
        {
            XElement xmlTaxDetails = new XElement("Taxes");
            // Gives each row a 1-based number sent as RNo, so the third row gets RNo 3.
            int rowCount = 0;
            foreach (UpdateProductTaxesData productData in _importProductTaxesDataSource)
            {
                rowCount++;
                XElement xmlSubData = new XElement("TaxesData",
                    new XAttribute("MenuItemId", _menuItemId),
                    new XAttribute("TransId", _masterTypeId),
                    new XAttribute("RNo", rowCount),

                    new XAttribute("MstId", productData.Item.Id), //pRODUCT or Variant Id
                    new XAttribute("EffectiveFrom", productData.EffectiveFrom.ToString("yyyy-MM-dd")),
                    new XAttribute("TaxClassId", productData.NewTaxClass.Id),
                    new XAttribute("TaxRateId", productData.NewTaxRate.Id)
                );
                xmlTaxDetails.Add(xmlSubData);
            }
            return xmlTaxDetails;
        }

        public bool CanAddVatNewRow()
        {
            foreach (UpdateProductTaxesData productData in _importProductTaxesDataSource)
            {
                // A row blocks a new row if its tax class or tax rate Id is zero or negative, or
                // if its product text is blank after trimming. With no rows the loop does nothing
                // and true is returned.
                if (productData.TaxClass.Id <= 0 || productData.TaxRate.Id <= 0 || string.IsNullOrEmpty(productData.Product.Trim()))
                {
                    return false;
                }
            }
            return true;
        }

        #endregion

        #endregion

    }
}
