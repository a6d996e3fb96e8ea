/*
 * Holds one imported alternative-unit row for a product: the unit, its conversion factor, a
 * barcode, and ErrorLabel and ToolTip text, each set raising a change notification. Nothing in
 * this class fills ErrorLabel or ToolTip; they are only stored and announced.
 */
using System;
using System.ComponentModel;
using TalleTor.Constants;

namespace PrivoLia.ImportModel
{
    public class ImportProductAlternativeUnitsData : INotifyPropertyChanged
    {
        /// <summary>
        /// Product is plain text here, not a CommonMstData lookup, so no null replacement applies
        /// to it.
        /// </summary>
        private string product = string.Empty;
        private CommonMstData alternativeUnit = new CommonMstData();
        /// <summary>
        /// Starts at 0 and is stored unchecked, so zero or negative factors pass through as given.
        /// </summary>
        private decimal conversionFactor = 0;
        private string errorLabel = string.Empty, toolTip = string.Empty;
        private string barcode = string.Empty;

        public string Product
        {
            get { return product; }
            set
            {
                product = value;
                FirePropertyChanged("Product");
            }
        }

        public CommonMstData AlternativeUnit
        {
            get { return alternativeUnit; }
            set
            {
                alternativeUnit = value;
                FirePropertyChanged("AlternativeUnit");
            }
        }

        public decimal ConversionFactor
        {
            get { return conversionFactor; }
            set
            {
                conversionFactor = value;
                FirePropertyChanged("ConversionFactor");
            }
        }
        public string ErrorLabel
        {
            get { return errorLabel; }
            set
            {
                errorLabel = value;
                FirePropertyChanged("ErrorLabel");
            }
        }
        public string ToolTip
        {
            get { return toolTip; }
            set
            {
                toolTip = value;
                FirePropertyChanged("ToolTip");
            }
        }
        public string Barcode
        {
            get { return barcode; }
            set
            {
                barcode = value;
                FirePropertyChanged("Barcode");
            }
        }
        /// <summary>
        /// Raises the event for the named property and, only for AlternativeUnit, swaps a null
        /// value for a new CommonMstData, which notifies a second time through the setter. Without
        /// a subscriber this step is skipped and the null stays.
        /// </summary>
        private void FirePropertyChanged(String propertyName)
        {
            if (this.PropertyChanged != null)
            {
                if (!string.IsNullOrEmpty(propertyName))
                {
                    PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
                    if (propertyName == "AlternativeUnit")
                    {
                        if (this.AlternativeUnit == null)
                        {
                            this.AlternativeUnit = new CommonMstData();
                        }
                    }
                }
            }
        }
        public event PropertyChangedEventHandler PropertyChanged;
    }
}
