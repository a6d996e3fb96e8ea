using System;
using System.ComponentModel;

namespace PrivoLia.Helpers
{
    public class HSPInvestigationsRequestHeaderData : INotifyPropertyChanged
    {
        public event PropertyChangedEventHandler PropertyChanged;

        private void FirePropertyChanged(string propertyName)
        {
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));
        }
    }
}
