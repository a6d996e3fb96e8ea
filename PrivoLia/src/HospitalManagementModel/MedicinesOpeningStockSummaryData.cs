/*
 * Holds running totals for the opening-stock body as bindable properties: quantity, gross amounts,
 * weights, row count, VAT ratios and conversion values. Each setter stores its value and raises
 * PropertyChanged without checking or deriving anything, so the code that fills these totals must
 * keep them consistent.
 */
using System.ComponentModel;

namespace PrivoLia.HospitalManagementModel
{
    public class MedicinesOpeningStockSummaryData : INotifyPropertyChanged
    {
        private decimal qty = 0;
        public decimal Qty
        {
            get { return qty; }
            set { qty = value; FirePropertyChanges("Qty"); }
        }

        private decimal gross = 0;
        public decimal Gross
        {
            get { return gross; }
            set { gross = value; FirePropertyChanges("Gross"); }
        }

        private decimal grossInCC = 0;
        public decimal GrossInCC
        {
            get { return grossInCC; }
            set { grossInCC = value; FirePropertyChanges("GrossInCC"); }
        }

        private string lastVNo = string.Empty;

        private decimal unitWeight = 0;
        public decimal UnitWeight
        {
            get { return unitWeight; }
            set { unitWeight = value; FirePropertyChanges("UnitWeight"); }
        }

        private decimal totalWeight = 0;
        public decimal TotalWeight
        {
            get { return totalWeight; }
            set { totalWeight = value; FirePropertyChanges("TotalWeight"); }
        }

        private int rowCount = 0;
        public int RowCount
        {
            get { return rowCount; }
            set { rowCount = value; FirePropertyChanges("RowCount"); }
        }

        private decimal ratioWithVAT = 0;
        public decimal RatioWithVAT
        {
            get { return ratioWithVAT; }
            set { ratioWithVAT = value; FirePropertyChanges("RatioWithVAT"); }
        }

        private decimal ratioWithoutVAT = 0;
        public decimal RatioWithoutVAT
        {
            get { return ratioWithoutVAT; }
            set { ratioWithoutVAT = value; FirePropertyChanges("RatioWithoutVAT"); }
        }

        private decimal conversionQty = 0;
        public decimal ConversionQty
        {
            get { return conversionQty; }
            set { conversionQty = value; FirePropertyChanges("ConversionQty"); }
        }

        private decimal conversionRate = 0;
        public decimal ConversionRate
        {
            get { return conversionRate; }
            set { conversionRate = value; FirePropertyChanges("ConversionRate"); }
        }

        /// <summary>
        /// No default handler is attached here, unlike the header class. The null check in
        /// FirePropertyChanges therefore keeps a setter from failing when nothing is subscribed.
        /// </summary>
        public event PropertyChangedEventHandler PropertyChanged;

        /// <summary>
        /// Raises the event only when at least one handler is attached and the name is neither null
        /// nor empty; it has no side effects beyond that.
        /// </summary>
        private void FirePropertyChanges(string propertyName)
        {
            if (PropertyChanged != null)
            {
                if (!string.IsNullOrEmpty(propertyName))
                {
                    this.PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
                }
            }
        }
    }
}
