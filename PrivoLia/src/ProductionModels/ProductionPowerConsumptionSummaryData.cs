/*
 * Holds four decimal totals for a production power-consumption summary, all starting at zero, and
 * raises PropertyChanged with the matching property name on each set so bound views can refresh.
 * Every setter notifies even when the new value equals the old one.
 */
using System;
using System.ComponentModel;

namespace PrivoLia.ProductionModels
{
    public class ProductionPowerConsumptionSummaryData : INotifyPropertyChanged
    {
        decimal unitsConsumed = 0;
        public decimal UnitsConsumed
        {
            get => unitsConsumed; set
            {
                // The field is stored before notifying, so handlers that read UnitsConsumed see
                // the new value.
                unitsConsumed = value;
                FirePropertyChanges("UnitsConsumed");
            }
        }

        decimal kwh = 0;
        public decimal KWH
        {
            get => kwh; set
            {
                kwh = value;
                FirePropertyChanges("KWH");
            }
        }

        decimal kvah = 0;
        public decimal KVAH
        {
            get => kvah; set
            {
                kvah = value;
                FirePropertyChanges("KVAH");
            }
        }

        decimal kva = 0;
        public decimal KVA
        {
            get => kva; set
            {
                kva = value;
                FirePropertyChanges("KVA");
            }
        }

        public event PropertyChangedEventHandler PropertyChanged;

        private void FirePropertyChanges(string propertyName)
        {
            // Nothing is raised while no handler is attached or when the name is null or empty.
            if (PropertyChanged != null)
                if (!String.IsNullOrEmpty(propertyName))
                    PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
        }
    }
}
