/*
 * Holds numeric totals for an inventory voucher: quantity, gross amounts, weights, row count and
 * VAT ratios. Each is a property that raises PropertyChanged on every assignment. The class
 * computes nothing itself; all values are set from outside and start at zero.
 */
using System;
using System.ComponentModel;

namespace PrivoLia
{
    public class ProductionFENTAZAInventorySummaryData : INotifyPropertyChanged
    {
        private decimal qty = decimal.Zero;
        public decimal Qty
        {
            get { return qty; }
            set
            {
                qty = value;
                this.FirePropertyChanges("Qty");
            }
        }

        private decimal gross = decimal.Zero;
        public decimal Gross
        {
            get { return gross; }
            set
            {
                gross = value;
                this.FirePropertyChanges("Gross");
            }
        }

        private decimal grossInCC = decimal.Zero;
        public decimal GrossInCC
        {
            get { return grossInCC; }
            set
            {
                grossInCC = value;
                this.FirePropertyChanges("GrossInCC");
            }
        }

        private string lastVNo = string.Empty;

        private decimal unitWeight = decimal.Zero;
        public decimal UnitWeight
        {
            get { return unitWeight; }
            set
            {
                unitWeight = value;
                this.FirePropertyChanges("UnitWeight");
            }
        }

        private decimal totalWeight = decimal.Zero;

        public decimal TotalWeight
        {
            get { return totalWeight; }
            set
            {
                totalWeight = value;
                this.FirePropertyChanges("TotalWeight");
            }
        }

        private int rowCount = 0;
        public int RowCount
        {
            get { return rowCount; }
            set
            {
                rowCount = value;
                this.FirePropertyChanges("RowCount");
            }
        }

        private decimal ratioWithVAT = decimal.Zero;
        public decimal RatioWithVAT
        {
            get { return ratioWithVAT; }
            set
            {
                ratioWithVAT = value;
                FirePropertyChanges("RatioWithVAT");
            }
        }

        private decimal ratioWithoutVAT = decimal.Zero;
        public decimal RatioWithoutVAT
        {
            get { return ratioWithoutVAT; }
            set
            {
                ratioWithoutVAT = value;
                FirePropertyChanges("RatioWithoutVAT");
            }
        }



        /// <summary>
        /// Takes no arguments; every total already starts at zero from its initializer.
        /// </summary>
        public ProductionFENTAZAInventorySummaryData()
        {

        }

        public event PropertyChangedEventHandler PropertyChanged;
        /// <summary>
        /// Unlike the header class, this event has no initial handler, so the null check is what
        /// stops a raise with no subscribers from throwing. A null or empty name raises nothing.
        /// </summary>
        private void FirePropertyChanges(string propertyName)
        {
            if (this.PropertyChanged != null)
            {
                if (!String.IsNullOrEmpty(propertyName))
                {
                    this.PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
                }
            }
        }
    }
}
