using System;
using System.ComponentModel;

namespace PrivoLia.ReportsModel
{
    /// <summary>
    /// One row of the stock conversion report; its columns come from the report's configuration and are totalled by name.
    /// </summary>
    public class StockConverionReportData : INotifyPropertyChanged
    {


        public event PropertyChangedEventHandler PropertyChanged;

        public void FirePropertyChanged(string propertyName)
        {
            if (PropertyChanged != null && !string.IsNullOrEmpty(propertyName))
                PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
        }
    }
}
