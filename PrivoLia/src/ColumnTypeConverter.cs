using System;
using System.Collections.ObjectModel;
using System.ComponentModel;
using TalleTor.Constants;

namespace PrivoLia
{
    /// <summary>
    /// A column of a voucher grid as the formula helper reads it: its name and whether the footer
    /// totals it.
    /// </summary>
    public class ColumnTypeConverter : INotifyPropertyChanged
    {
        public event PropertyChangedEventHandler PropertyChanged;

        private void FirePropertyChanged(string propertyName)
        {
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));
        }

        private string columnName = string.Empty;
        public string ColumnName { get { return columnName; } set { columnName = value; FirePropertyChanged("ColumnName"); } }

        private bool isTotal = false;
        public bool IsTotal { get { return isTotal; } set { isTotal = value; FirePropertyChanged("IsTotal"); } }
    }
}
