/*
 * Holds one row of the outlet day-end inventory report: a product's opening stock, its movements
 * (receipts, sales, internal consumption, wastage, others) and its closing, manual closing and
 * difference closing stock, plus the report dates and branch. Only Date, ToDate and Branch raise
 * PropertyChanged when set, so bindings to the quantity properties are not told when those values
 * change. The yyyy-MM-dd string properties are read-only projections of Date and ToDate and raise
 * no change event of their own. A null Branch is swapped for an empty CommonMstData inside the
 * change-notification path.
 */
using TalleTor.Constants;
using System;

namespace PrivoLia.ReportsModel
{
    public class InventoryOutletDayEndReportData : System.ComponentModel.INotifyPropertyChanged
    {
        /// <summary>
        /// Defaults to the moment the row is created, so an unset Date is never DateTime.MinValue.
        /// </summary>
        private DateTime date = DateTime.Now;
        /// <summary>
        /// Recomputed from ToDate on each read; a binding to this property is not told when ToDate
        /// changes, because the ToDate setter raises only its own name.
        /// </summary>
        public string ToDateAsyyyyMMdd
        {
            get
            {
                return ToDate.ToString("yyyy-MM-dd");
            }
        }
        public DateTime ToDate
        {
            get
            {
                return toDate;
            }
            set
            {
                toDate = value;
                FireProperyChanged("ToDate");
            }
        }

        public string ProductHSN { get => productHSN; set => productHSN = value; }
        public DateTime Date
        {
            get
            {
                return date;
            }
            set
            {
                date = value;
                FireProperyChanged("Date");
            }
        }

        public string DateAsyyyyMMdd
        {
            get
            {
                return Date.ToString("yyyy-MM-dd");
            }
        }
        /// <summary>
        /// Starts as an empty instance rather than null, so Branch can be read without a null check
        /// until a caller assigns null.
        /// </summary>
        private CommonMstData branch = new CommonMstData();

        public CommonMstData Branch
        {
            get { return branch; }
            set { branch = value;
                FireProperyChanged("Branch");
            }
        }

        private string product = string.Empty;

        public string Product
        {
            get { return product; }
            set { product = value; }
        }

        private decimal openingStock;

        public decimal OpeningStock
        {
            get { return openingStock; }
            set { openingStock = value; }
        }

        private decimal receipts;

        public decimal Receipts
        {
            get { return receipts; }
            set { receipts = value; }
        }

        private decimal salesQty;

        public decimal SalesQty
        {
            get { return salesQty; }
            set { salesQty = value; }
        }

        private decimal internalConsumption;

        public decimal InternalConsumption
        {
            get { return internalConsumption; }
            set { internalConsumption = value; }
        }

        private decimal wastageQty;

        public decimal WastageQty
        {
            get { return wastageQty; }
            set { wastageQty = value; }
        }

        private decimal othersQty;

        public decimal OthersQty
        {
            get { return othersQty; }
            set { othersQty = value; }
        }

        private decimal closingStock;

        /// <summary>
        /// Closing, manual closing and difference values are stored as given; nothing here derives
        /// ClosingStock from the movement quantities or the difference from the two closing values.
        /// </summary>
        public decimal ClosingStock
        {
            get { return closingStock; }
            set { closingStock = value; }
        }

        private decimal manualClosingStock;

        public decimal ManualClosingStock
        {
            get { return manualClosingStock; }
            set { manualClosingStock = value; }
        }

        private decimal differenceClosingStock;

        public decimal DifferenceClosingStock
        {
            get { return differenceClosingStock; }
            set { differenceClosingStock = value; }
        }

        private string productHSN = string.Empty;
        private DateTime toDate = DateTime.Now;
        public event System.ComponentModel.PropertyChangedEventHandler PropertyChanged;
        /// <summary>
        /// Raises PropertyChanged only when a handler is attached and the name is non-empty. For
        /// Branch it then replaces a null value with a new CommonMstData. That assignment re-enters
        /// this method and raises Branch a second time, and it stops there because the new value is
        /// non-null. Handlers therefore see the null first, and when no handler is attached a null
        /// Branch stays null.
        /// </summary>
        private void FireProperyChanged(string propertyName)
        {
            if (PropertyChanged != null)
            {
                if (!string.IsNullOrEmpty(propertyName))
                {
                    PropertyChanged(this, new System.ComponentModel.PropertyChangedEventArgs(propertyName));
                    if (propertyName == "Branch")
                    {
                        if (Branch == null)
                        {
                            Branch = new CommonMstData();
                        }

                    }

                }
            }

        }
    }
}
