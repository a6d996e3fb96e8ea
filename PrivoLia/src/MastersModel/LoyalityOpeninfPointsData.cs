using System;
using System.Collections.ObjectModel;
using System.ComponentModel;
using TalleTor.Constants;

namespace PrivoLia.MastersModel
{
    /// <summary>
    /// Footer of the loyalty opening points: the total of the cards' available points.
    /// </summary>
    public class LoyalityOpeninfPointsData : INotifyPropertyChanged
    {
        public event PropertyChangedEventHandler PropertyChanged;

        private void FirePropertyChanged(string propertyName)
        {
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));
        }

        private decimal availablePoints = 0;
        public decimal AvailablePoints { get { return availablePoints; } set { availablePoints = value; FirePropertyChanged("AvailablePoints"); } }
    }
}
