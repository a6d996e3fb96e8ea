using GarlaRex.ControlFactory;
using PrivoLia.HospitalManagementModel;
using PrivoLia.TransactionsModel;
using System.Collections.ObjectModel;
using System.Linq;
using System.Reflection;
using System.Windows.Controls;

namespace RalbeFen
{
    /// <summary>
    /// The modify window of a saved medicine line whose barcode is locked (purchase voucher:
    /// _headerData, opening stock: _headerDataOS): it edits a copy of the line with copies of its
    /// serials, which the caller copies back on OK; on close the caller puts back the serials
    /// kept in _rmaTempDataSource. The caller wires the window's buttons and shows it.
    /// </summary>
    public partial class MedicinesEditBodyWindow : UserControl
    {
        public MedicinesPurchaseVouchersBodyData _headerData;
        public MedicinesOpeningStockBodyData _headerDataOS;
        public ObservableCollection<RMAData> _rmaTempDataSource;
        public CustomWindow win;
        public bool constructorOpen = true;

        public MedicinesEditBodyWindow(MedicinesPurchaseVouchersBodyData row)
        {
            InitializeComponent();
            _headerData = Copy(row);
            _headerData.RMADataSource = new ObservableCollection<RMAData>(row.RMADataSource.Select(Copy));
            Open(row.RMADataSource, _headerData);
        }

        public MedicinesEditBodyWindow(MedicinesOpeningStockBodyData row)
        {
            InitializeComponent();
            _headerDataOS = Copy(row);
            _headerDataOS.RMADataSource = new ObservableCollection<RMAData>(row.RMADataSource.Select(Copy));
            Open(row.RMADataSource, _headerDataOS);
        }

        private void Open(ObservableCollection<RMAData> rmaDataSource, object headerData)
        {
            _rmaTempDataSource = new ObservableCollection<RMAData>(rmaDataSource.Select(Copy));
            dpMain.DataContext = headerData;
            win = new CustomWindow(this, "OK", "Cancel", "Modify");
        }

        static T Copy<T>(T source)
        {
            return (T)typeof(object).GetMethod("MemberwiseClone", BindingFlags.Instance | BindingFlags.NonPublic).Invoke(source, null);
        }
    }
}
