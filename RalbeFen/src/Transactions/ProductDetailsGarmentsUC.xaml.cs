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

namespace RalbeFen.Transactions
{
    /// <summary>
    /// The size and colour quantities of a garment product: one row for each size from the product
    /// details' From Size to its To Size (or the From Size alone), one quantity column for each of
    /// the product's colours (ColorQty1 ... ColorQty10, the colour in the column's Tag), with the
    /// rates of each size.
    /// </summary>
    public partial class ProductDetailsGarmentsUC : UserControl
    {
        public ObservableCollection<ProductDetailsBodyData> _bodyDataSource;

        public ProductDetailsGarmentsUC(OpeningStockAdvanceProductDetailsData productDetailsData)
        {
            InitializeComponent();
            List<CommonMstData> colors = new MasterPropertiesHelper().GetColorsListBasedOnProductId(productDetailsData.Product.Id);
            if (colors.Count == 0 && productDetailsData.Color.Id > 0)
                colors.Add(productDetailsData.Color);
            // The row holds ten colour quantities, so at most ten colours get a column.
            int i = 0;
            foreach (CommonMstData color in colors.Take(10))
            {
                i++;
                dgBody.Columns.Add(new EntryDataGridQtyColumn() { Header = color.Name, Tag = color, SortMemberPath = "ColorQty" + i, Binding = new Binding("ColorQty" + i) });
            }
            List<CommonMstData> sizes = new ListHelper().GetCommonMstDataList(MstTypeId._1136_size);
            int from = sizes.FindIndex(x => x.Id.Equals(productDetailsData.FromSize.Id));
            int to = Math.Max(from, sizes.FindIndex(x => x.Id.Equals(productDetailsData.ToSize.Id)));
            _bodyDataSource = new ObservableCollection<ProductDetailsBodyData>();
            if (from >= 0)
            {
                foreach (CommonMstData size in sizes.Skip(from).Take(to - from + 1))
                {
                    ProductDetailsBodyData row = new ProductDetailsBodyData() { AMLTSR = productDetailsData.AMLTSR, SMarkUp = productDetailsData.SMarkUp };
                    row.Size = new SizeSetSizesData() { Id = size.Id, Name = size.Name };
                    _bodyDataSource.Add(row);
                }
            }
            dgBody.ItemsSource = _bodyDataSource;
        }

        /// <summary>The quantity of a colour column on a row.</summary>
        public decimal GetCellValue(DataGridColumn column, ProductDetailsBodyData row)
        {
            return Convert.ToDecimal(typeof(ProductDetailsBodyData).GetProperty(column.SortMemberPath).GetValue(row, null));
        }

        private decimal RowQty(ProductDetailsBodyData row)
        {
            return dgBody.Columns.Where(x => x.SortMemberPath.StartsWith("ColorQty")).Sum(x => GetCellValue(x, row));
        }

        /// <summary>Every size with a quantity has a sales rate.</summary>
        public bool SaleRateValidation()
        {
            return _bodyDataSource.Where(x => RowQty(x) > 0).All(x => x.SalesRate > 0);
        }

        /// <summary>Some size has a quantity.</summary>
        public bool QtyValidation()
        {
            return _bodyDataSource.Any(x => RowQty(x) > 0);
        }
    }
}
