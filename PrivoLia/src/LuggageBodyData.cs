/*
 * Holds one luggage line (item, description, quantity, rate, amount) and keeps Amount equal to Qty
 * times Rate. Setting Qty or Rate notifies, then recomputes Amount. Setting Amount notifies and
 * asks the owning view model to refresh its footer totals.
 */
using TalleTor.Constants;
using System;
using System.ComponentModel;

namespace PrivoLia
{
    public class LuggageBodyData:INotifyPropertyChanged
    {
        LuggageViewModel _viewModel;
        private CommonMstData item = new CommonMstData();
        public CommonMstData Item { get { return item; } set { item = value; FirePropertyChanges("Item"); } }

        private string description = String.Empty;
        public string Description { get { return description; } set { description = value; FirePropertyChanges("Description"); } }

        private int qty = 0;
        public int Qty { get { return qty; } set { qty = value; FirePropertyChanges("Qty"); } }

        private decimal rate = 0;
        public decimal Rate { get { return rate; } set { rate = value; FirePropertyChanges("Rate"); } }


        private decimal amount = 0;
        public decimal Amount { get { return amount; } set { amount = value; FirePropertyChanges("Amount"); } }

        /// <summary>
        /// Starts with an empty handler, so the null check in FirePropertyChanges passes even with
        /// no subscriber, and the Amount and footer chain still runs.
        /// </summary>
        public event PropertyChangedEventHandler PropertyChanged = delegate { };
        /// <summary>
        /// viewModel must not be null, because any later Qty, Rate or Amount set reaches
        /// UpdateFooterData.
        /// </summary>
        public LuggageBodyData(LuggageViewModel viewModel)
        {
            _viewModel = viewModel;
            item = new CommonMstData();
        }
        void FirePropertyChanges(string propertyName)
        {
            if (PropertyChanged != null)
            {
                if (!String.IsNullOrEmpty(propertyName))
                {
                    PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
                    if (propertyName == "Qty")
                    {

                        // Example: Qty 3 and Rate 2.50 give Amount 7.50. Setting Qty first while
                        // Rate is still 0 yields 0 until Rate is set.
                        this.Amount = qty * this.rate;
                    }
                    if (propertyName == "Rate")
                    {

                        this.Amount = qty * this.rate;
                    }
                    if (propertyName.Equals("Amount"))
                    {
                        _viewModel.UpdateFooterData();
                    }

                }
            }
        }
    }
}
