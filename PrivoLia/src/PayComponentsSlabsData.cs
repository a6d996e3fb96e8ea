/*
 * Holds one amount slab for a pay component as bindable state: a range given by MinAmount and
 * MaxAmount, a cap in MaxLimitAmount, and text fields for a formula, its final expression, an
 * error label and a tooltip. Every setter stores the value and then calls FirePropertyChanged,
 * which raises PropertyChanged so bound views refresh.
 */
using System;
using System.ComponentModel;
using TalleTor.Constants;

namespace PrivoLia
{
    public class PayComponentsSlabsData : INotifyPropertyChanged
    {
        /// <summary>
        /// Amounts default to zero and the strings to String.Empty; setters store values as given,
        /// and nothing here enforces that MinAmount stays at or below MaxAmount.
        /// </summary>
        private decimal maxAmount = 0;
        private decimal minAmount = 0;
        private string formula = String.Empty;
        private string errorLabel = String.Empty;
        private string toolTip = String.Empty;
        private string finalExpression = String.Empty;
        private decimal maxLimitAmount = 0;

        public decimal MaxLimitAmount
        {
            get { return this.maxLimitAmount; }
            set
            {
                this.maxLimitAmount = value;
                FirePropertyChanged("MaxLimitAmount");
            }
        }

        public string FinalExpression
        {
            get { return this.finalExpression; }
            set 
            {
                this.finalExpression = value;
                FirePropertyChanged("FinalExpression"); 
            }
        }

        public string ErrorLabel
        {
            get { return this.errorLabel; }
            set 
            {
                this.errorLabel = value;
                FirePropertyChanged("ErrorLabel"); 
            }
        }

        public string ToolTip
        {
            get { return this.toolTip; }
            set 
            {
                this.toolTip = value;
                FirePropertyChanged("ToolTip"); 
            }
        }

        public string Formula
        {
            get { return this.formula; }
            set 
            {
                this.formula = value;
                FirePropertyChanged("Formula"); 
            }
        }

        public decimal MaxAmount
        {
            get { return this.maxAmount; }
            set 
            {
                this.maxAmount = value;
                FirePropertyChanged("MaxAmount"); 
            }
        }

        public decimal MinAmount
        {
            get { return this.minAmount; }
            set 
            {
                this.minAmount = value;
                FirePropertyChanged("MinAmount"); 
            }
        }

        #region INotifyPropertyChanged Members

        public event PropertyChangedEventHandler PropertyChanged;

        /// <summary>
        /// Raises the event only when a handler is attached and the name is non-empty. Unlike the
        /// master data classes, it never replaces a null, so the string properties here become null
        /// if null is assigned.
        /// </summary>
        private void FirePropertyChanged(String propertyName)
        {
            if (PropertyChanged != null)
            {
                if (!String.IsNullOrEmpty(propertyName))
                {
                    PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
                }
            }
        }

        #endregion

    }
}
