using System;
using System.ComponentModel;

namespace PrivoLia
{
    /// <summary>
    /// One row of the sales versus stock report.
    /// </summary>
    public class SalesVSStockReportData : INotifyPropertyChanged
    {


        public event PropertyChangedEventHandler PropertyChanged;

        public void FirePropertyChanged(string propertyName)
        {
            if (PropertyChanged != null && !string.IsNullOrEmpty(propertyName))
                PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
        }
    }
}
