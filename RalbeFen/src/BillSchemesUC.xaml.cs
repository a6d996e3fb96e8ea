using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Windows.Controls;
using PrivoLia;
using PrivoLia.SchemesAndOffers;
using TalleTor.LandevelEnums;
using ListHelper = TalleTor.Helpers.ListHelper;
using MasterType = TalleTor.LandevelEnums.MasterType;

namespace RalbeFen
{
    /// <summary>
    /// The products (with quantity) of a bill scheme row. The list always ends with one blank row,
    /// which the caller drops on OK.
    /// </summary>
    public partial class BillSchemesUC : UserControl
    {
        public ObservableCollection<BillSchemesData> _billsSchemesDataSource;

        public BillSchemesUC(List<BillSchemesData> billSchemes)
        {
            InitializeComponent();
            dgcmbProduct.ItemsSource = new ListHelper().GetTop50MastersFromDataBase(Convert.ToInt32(MstTypeId.products), MasterType.account);
            _billsSchemesDataSource = new ObservableCollection<BillSchemesData>(billSchemes);
            _billsSchemesDataSource.Add(new BillSchemesData());
            dgProducts.ItemsSource = _billsSchemesDataSource;
            dgProducts.RowEditEnding += (s, e) =>
            {
                BillSchemesData last = _billsSchemesDataSource.Last();
                if (last.Product != null && last.Product.Id > 0)
                    Dispatcher.BeginInvoke(new Action(() => _billsSchemesDataSource.Add(new BillSchemesData())));
            };
        }
    }
}
