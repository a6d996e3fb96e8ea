using System.ComponentModel;

namespace PrivoLia
{
    /// <summary>
    /// The loyalty points definition the point-of-sale screens work with: Points earned for each
    /// AmountValue of sale, what one point is worth, the minimum and the most points that can be
    /// redeemed; also the total of a loyalty card issue's available points.
    /// </summary>
    public class LoyalityPointsData : INotifyPropertyChanged
    {
        private decimal amountValue = decimal.Zero;
        private decimal points = decimal.Zero;
        private decimal pointsValue = decimal.Zero;
        private decimal minimumPoints = decimal.Zero;
        private decimal maxRedimPoints = decimal.Zero;
        private decimal availablePoints = decimal.Zero;

        public decimal AmountValue
        {
            get { return amountValue; }
            set { amountValue = value; FirePropertyChanged("AmountValue"); }
        }

        public decimal Points
        {
            get { return points; }
            set { points = value; FirePropertyChanged("Points"); }
        }

        public decimal PointsValue
        {
            get { return pointsValue; }
            set { pointsValue = value; FirePropertyChanged("PointsValue"); }
        }

        public decimal MinimumPoints
        {
            get { return minimumPoints; }
            set { minimumPoints = value; FirePropertyChanged("MinimumPoints"); }
        }

        public decimal MaxRedimPoints
        {
            get { return maxRedimPoints; }
            set { maxRedimPoints = value; FirePropertyChanged("MaxRedimPoints"); }
        }

        public decimal AvailablePoints
        {
            get { return availablePoints; }
            set { availablePoints = value; FirePropertyChanged("AvailablePoints"); }
        }

        public event PropertyChangedEventHandler PropertyChanged;

        private void FirePropertyChanged(string propertyName)
        {
            if (PropertyChanged != null)
            {
                PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
            }
        }
    }
}
