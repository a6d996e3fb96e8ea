using System;
using System.ComponentModel;

namespace PrivoLia
{
    /// <summary>
    /// One row of the collection and net sales report.
    /// </summary>
    public class SMCollectionAndNetSalesReportData : INotifyPropertyChanged
    {


        public event PropertyChangedEventHandler PropertyChanged;

        public void FirePropertyChanged(string propertyName)
        {
            if (PropertyChanged != null && !string.IsNullOrEmpty(propertyName))
                PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
        }
    }
}
