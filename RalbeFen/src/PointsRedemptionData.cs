using System;
using System.ComponentModel;

namespace RalbeFen
{
    /// <summary>
    /// One loyalty redemption of LoyalityPointsUC: TotalValue is RedimPoints times the value of
    /// one point, divided by the bill's exchange rate, rounded to two places.
    /// </summary>
    public class PointsRedemptionData : INotifyPropertyChanged
    {
        private decimal availablePoints, pointValue, redimPoints, totalValue;
        private decimal exchangeRate = decimal.One;

        public decimal AvailablePoints { get { return availablePoints; } set { availablePoints = value; FirePropertyChanged("AvailablePoints"); } }
        public decimal PointValue { get { return pointValue; } set { pointValue = value; FirePropertyChanged("PointValue"); } }
        public decimal ExchangeRate { get { return exchangeRate; } set { exchangeRate = value; FirePropertyChanged("ExchangeRate"); } }
        public decimal RedimPoints { get { return redimPoints; } set { redimPoints = value; FirePropertyChanged("RedimPoints"); } }
        /// <summary>The value of one point, as the redemption callers name it.</summary>
        public decimal EachPointValue { get { return PointValue; } }
        public decimal TotalValue { get { return totalValue; } set { totalValue = value; FirePropertyChanged("TotalValue"); } }

        public event PropertyChangedEventHandler PropertyChanged;

        public void FirePropertyChanged(string propertyName)
        {
            if (PropertyChanged != null)
                PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
            if (propertyName == "RedimPoints" || propertyName == "PointValue" || propertyName == "ExchangeRate")
                TotalValue = Math.Round(redimPoints * pointValue / exchangeRate, 2);
        }
    }
}
