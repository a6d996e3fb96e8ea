/*
 * Holds one tax assignment for an item: a tax class and rate taken from master data, the date it
 * takes effect and two ids, plus error label and tooltip text for display. Setters announce
 * changes through FirePropertyChanged, which also replaces a null TaxClass or TaxRates with an
 * empty CommonMstData while a listener is attached.
 */
using System;
using System.ComponentModel;

namespace PrivoLia
{
    public class ItemTaxesData : INotifyPropertyChanged
    {
        #region PROPERTIES

        string errorLabel = string.Empty;
        string toolTip = string.Empty;
        int transId = 0;
        int mstId = 0;
        DateTime effectiveFrom = DateTime.Now;
        CommonMstData taxClass = new CommonMstData();
        CommonMstData taxRates = new CommonMstData();

        public string ErrorLabel
        {
            get { return errorLabel; }
            set { errorLabel = value; FirePropertyChanged("ErrorLabel"); }
        }

        public string ToolTip
        {
            get { return toolTip; }
            set { toolTip = value; FirePropertyChanged("ToolTip"); }
        }
        public int TransId
        {
            get { return transId; }
            set
            {
                transId = value;
                FirePropertyChanged("TransId");
            }
        }

        public int MstId
        {
            get { return mstId; }
            set
            {
                mstId = value;
                FirePropertyChanged("MstId");
            }
        }
        public DateTime EffectiveFrom
        {
            get { return effectiveFrom; }
            set
            {
                effectiveFrom = value;
                FirePropertyChanged("EffectiveFrom");
            }
        }

        /// <summary>
        /// The three read-only date strings are computed from effectiveFrom on every read and raise
        /// no notification of their own; only EffectiveFrom is announced. Day 7 of month 2 appears
        /// as …-02-07, 07-02-… and 02-07-… in the three formats, with the hyphens as literal
        /// separators.
        /// </summary>
        public string DateAsyyyyMMdd
        {
            get { return effectiveFrom.ToString("yyyy-MM-dd"); }
        }

        public string DateAsddMMyyyy
        {
            get { return effectiveFrom.ToString("dd-MM-yyyy"); }
        }

        public string DateAsMMddyyyy
        {
            get { return effectiveFrom.ToString("MM-dd-yyyy"); }
        }

        public CommonMstData TaxClass
        {
            get { return taxClass; }
            set
            {
                taxClass = value;
                FirePropertyChanged("TaxClass");
            }
        }

        public CommonMstData TaxRates
        {
            get { return taxRates; }
            set
            {
                taxRates = value;
                FirePropertyChanged("TaxRates");
            }
        }
        #endregion PROPERTIES
        #region ProertyChange

        public event PropertyChangedEventHandler PropertyChanged;

        void FirePropertyChanged(string propertyName)
        {
            if (PropertyChanged != null)
            {
                if (!String.IsNullOrEmpty(propertyName))
                {
                    PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
                    // A null assignment comes back through the setter once, and the second pass
                    // finds the new instance and stops. With no subscriber nothing runs, and the
                    // property stays null.
                    if (propertyName == "TaxClass")
                    {
                        if (TaxClass == null)
                            TaxClass = new CommonMstData();
                    }
                    else if (propertyName == "TaxRates")
                    {
                        if (TaxRates == null)
                            TaxRates = new CommonMstData();
                    }
                }
            }
        }
        #endregion ProertyChange
    }
}
