using GarlaRex.ControlFactory;
using PrivoLia;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Windows.Controls;
using System.Windows.Data;
using TalleTor.Constants;
using TalleTor.LandevelEnums;
using ListHelper = TalleTor.Helpers.ListHelper;

namespace RalbeFen
{
    /// <summary>
    /// The size-wise quantities of a footwear product: one quantity column for each size from the
    /// product details' From Size to its To Size (SizeQty1 ... SizeQty20, the size in the column's
    /// Tag), rows carrying the product details and their rates. The last row is the blank entry
    /// row, which the callers never copy.
    /// </summary>
    public partial class ProductSizeDetailsForFootWearUC : UserControl
    {
        public ObservableCollection<ProductDetailsFootWearBodyData> _bodyDataSource;
        OpeningStockAdvanceProductDetailsData _productDetailsData;

        public ProductSizeDetailsForFootWearUC(OpeningStockAdvanceProductDetailsData productDetailsData)
        {
            InitializeComponent();
            _productDetailsData = productDetailsData;
            List<CommonMstData> sizes = new ListHelper().GetCommonMstDataList(MstTypeId._1136_size);
            int from = sizes.FindIndex(x => x.Id.Equals(productDetailsData.FromSize.Id));
            int to = sizes.FindIndex(x => x.Id.Equals(productDetailsData.ToSize.Id));
            if (from >= 0 && to >= from)
            {
                // The row holds twenty size quantities, so at most twenty sizes get a column.
                int i = 0;
                foreach (CommonMstData size in sizes.Skip(from).Take(Math.Min(to - from + 1, 20)))
                {
                    i++;
                    dgBody.Columns.Add(new EntryDataGridQtyColumn() { Header = size.Name, Tag = size, SortMemberPath = "SizeQty" + i, Binding = new Binding("SizeQty" + i) });
                }
            }
            _bodyDataSource = new ObservableCollection<ProductDetailsFootWearBodyData>();
            _bodyDataSource.Add(NewRow());
            _bodyDataSource.Add(NewRow());
            dgBody.ItemsSource = _bodyDataSource;
            dgBody.RowEditEnding += dgBody_RowEditEnding;
        }

        private ProductDetailsFootWearBodyData NewRow()
        {
            // Date, price list and unit go before the product, whose setter reads them for the rates.
            ProductDetailsFootWearBodyData row = new ProductDetailsFootWearBodyData();
            row.Date = _productDetailsData.Date;
            row.PriceList = _productDetailsData.PriceList;
            row.AMLTSR = _productDetailsData.AMLTSR;
            row.FromSize = _productDetailsData.FromSize;
            row.ToSize = _productDetailsData.ToSize;
            row.Product = _productDetailsData.Product;
            row.Brand = _productDetailsData.Brand;
            row.Category = _productDetailsData.Category;
            row.SubCategory = _productDetailsData.SubCategory;
            row.Type = _productDetailsData.Type;
            row.SubType = _productDetailsData.SubType;
            row.Style = _productDetailsData.Style;
            row.Variant = _productDetailsData.Variant;
            row.Color = _productDetailsData.Color;
            row.ConsignmentNo = _productDetailsData.ConsignmentNo;
            row.PartNo2 = _productDetailsData.PartNo2;
            return row;
        }

        private void dgBody_RowEditEnding(object sender, DataGridRowEditEndingEventArgs e)
        {
            if (_bodyDataSource[_bodyDataSource.Count - 1].TotalQty > 0)
                _bodyDataSource.Add(NewRow());
        }

        private IEnumerable<ProductDetailsFootWearBodyData> EnteredRows()
        {
            return _bodyDataSource.Take(_bodyDataSource.Count - 1);
        }

        /// <summary>The quantity of a size column on a row.</summary>
        public decimal GetCellValue(DataGridColumn column, ProductDetailsFootWearBodyData row)
        {
            return Convert.ToDecimal(typeof(ProductDetailsFootWearBodyData).GetProperty(column.SortMemberPath).GetValue(row, null));
        }

        /// <summary>Every entered row has a sales rate.</summary>
        public bool ValidationForFootwear()
        {
            return EnteredRows().All(x => x.SalesRate > 0);
        }

        /// <summary>The entered rows' quantities add up to the product details' total quantity.</summary>
        public bool QtyValidation()
        {
            return EnteredRows().Any() && EnteredRows().Sum(x => x.TotalQty) == _productDetailsData.TotalQty;
        }
    }
}
