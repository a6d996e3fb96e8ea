using System;
using System.Collections.ObjectModel;
using System.ComponentModel;
using TalleTor.Constants;

namespace PrivoLia
{
    /// <summary>
    /// One row of the report, filled by name from the attributes of the returned row element.
    /// </summary>
    public class HSPCollectionReportData : INotifyPropertyChanged
    {
        public event PropertyChangedEventHandler PropertyChanged;

        private void FirePropertyChanged(string propertyName)
        {
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));
        }
    }
}
