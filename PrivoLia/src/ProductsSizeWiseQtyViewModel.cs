/*
 * Wires one header row, a list of body rows and one footer row together, so that a Qty change in a
 * linked row re-totals _footerData.
 */
using Newtonsoft.Json;
using System.Collections.Generic;

namespace PrivoLia
{
    public class ProductsSizeWiseQtyViewModel
    {
        public ProductsSizeWiseQtyData _headerData;
        public ProductsSizeWiseQtyFooterData _footerData;
        public List<ProductsSizeWiseQtyData> bodyDataSource;
        public List<ProductsSizeWiseQtyFooterData> footerDataSource;
        

        public ProductsSizeWiseQtyViewModel()
        {
            _footerData = new ProductsSizeWiseQtyFooterData();
            _headerData = new ProductsSizeWiseQtyData(this);
            bodyDataSource = new List<ProductsSizeWiseQtyData>();
            footerDataSource = new List<ProductsSizeWiseQtyFooterData>();
            // footerDataSource holds the same instance as _footerData, so totals written to
            // _footerData appear in this list too.
            footerDataSource.Add(_footerData);
        }

    }
}
