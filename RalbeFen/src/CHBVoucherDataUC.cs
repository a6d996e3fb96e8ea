using PrivoLia;
using System.Collections.ObjectModel;
using System.Windows.Controls;
using System.Windows.Data;

namespace RalbeFen
{
    /// <summary>
    /// Picker of the reservations that match a customer: one row per reservation's hall, ticked
    /// rows (Status 1) are the ones chosen.
    /// </summary>
    public class CHBVoucherDataUC : UserControl
    {
        public ObservableCollection<KOTStatusUpdationData> _voucherDataSource;

        public CHBVoucherDataUC(ObservableCollection<KOTStatusUpdationData> voucherDataSource)
        {
            _voucherDataSource = voucherDataSource;
            DataGrid dgVouchers = new DataGrid { AutoGenerateColumns = false, CanUserAddRows = false };
            dgVouchers.Columns.Add(new DataGridCheckBoxColumn { Header = "Select", Binding = new Binding("Status") { Converter = new IntToBoolConverter() } });
            dgVouchers.Columns.Add(new DataGridTextColumn { Header = "Hall", Binding = new Binding("Room.Name"), IsReadOnly = true });
            dgVouchers.ItemsSource = _voucherDataSource;
            Content = dgVouchers;
        }

        /// <summary>
        /// Status is kept as 0/1.
        /// </summary>
        class IntToBoolConverter : IValueConverter
        {
            public object Convert(object value, System.Type targetType, object parameter, System.Globalization.CultureInfo culture)
            {
                return value is int && (int)value == 1;
            }

            public object ConvertBack(object value, System.Type targetType, object parameter, System.Globalization.CultureInfo culture)
            {
                return value is bool && (bool)value ? 1 : 0;
            }
        }
    }
}
