/*
 * Holds one tax setup row for a form: a tax type, luxury and service tax rates with one account
 * each, a starting value, an effective-from date, a last voucher number and two int flags, plus an
 * error label and tooltip for the screen. Each settable property writes straight to its backing
 * field and then calls FirePropertyChanged with its own name, so a bound view is told of each
 * assignment. No setter validates, rounds or compares old and new values, so assigning the same
 * value again still raises the event.
 */
using TalleTor.Constants;
using System;
using System.ComponentModel;
namespace PrivoLia
{
    public class LuxuryTaxMstData : INotifyPropertyChanged
    {
        /// <summary>
        /// Held as an int, not a bool, and the setter stores any int without limiting it to
        /// particular values.
        /// </summary>
        public int DoesNotPostServiceTaxToIncomeAccount
        {
            get
            {
                return this.doesNotPostServiceTaxToIncomeAccount;
            }
            set
            {
                this.doesNotPostServiceTaxToIncomeAccount = value;
                this.FirePropertyChanged("DoesNotPostServiceTaxToIncomeAccount");
            }
        }

        /// <summary>
        /// Starts as an empty string rather than null, so a bound label shows nothing until a
        /// message is assigned.
        /// </summary>
        private string errorLabel = string.Empty;
        public string TaxType
        {
            get
            {
                return this.taxType;
            }
            set
            {
                this.taxType = value;
                this.FirePropertyChanged("TaxType");
            }
        }

        public decimal ServiceTaxRate
        {
            get
            {
                return this.serviceTaxRate;
            }
            set
            {
                this.serviceTaxRate = value;
                this.FirePropertyChanged("ServiceTaxRate");
            }
        }

        public PartyMstData ServiceTaxAccount
        {
            get
            {
                return this.serviceTaxAccount;
            }
            set
            {
                this.serviceTaxAccount = value;
                this.FirePropertyChanged("ServiceTaxAccount");
            }
        }

        public int LastVNo
        {
            get
            {
                return this.lastVNo;
            }
            set
            {
                this.lastVNo = value;
                this.FirePropertyChanged("LastVNo");
            }
        }

        /// <summary>
        /// The class never sets ErrorLabel or ToolTip itself; only outside code fills them, and
        /// they are announced like any other property.
        /// </summary>
        public string ErrorLabel
        {
            get
            {
                return this.errorLabel;
            }
            set
            {
                this.errorLabel = value;
                this.FirePropertyChanged("ErrorLabel");
            }
        }

        private string toolTip = string.Empty;
        public string ToolTip
        {
            get
            {
                return this.toolTip;
            }
            set
            {
                this.toolTip = value;
                this.FirePropertyChanged("ToolTip");
            }
        }

        /// <summary>
        /// Defaults to the moment the object is built, time of day included, so a row that is never
        /// edited still carries a date.
        /// </summary>
        private DateTime effectiveFrom = System.DateTime.Now;
        public DateTime EffectiveFrom
        {
            get
            {
                return this.effectiveFrom;
            }
            set
            {
                this.effectiveFrom = value;
                this.FirePropertyChanged("EffectiveFrom");
            }
        }

        /// <summary>
        /// Read-only and derived on every read: the time of day is dropped and month and day are
        /// zero-padded to two digits. Only "EffectiveFrom" is announced when the date changes, so
        /// anything bound to this string is not told to re-read it.
        /// </summary>
        public string EffectiveFromAsyyyyMMdd
        {
            get
            {
                return this.effectiveFrom.ToString("yyyy-MM-dd");
            }
        }

        public int DoesNotPostLuxuryTaxToIncomeAccount
        {
            get
            {
                return this.doesNotPostLuxuryTaxToIncomeAccount;
            }
            set
            {
                this.doesNotPostLuxuryTaxToIncomeAccount = value;
                this.FirePropertyChanged("DoesNotPostLuxuryTaxToIncomeAccount");
            }
        }

        public PartyMstData LuxuryTaxAccount
        {
            get
            {
                return this.luxuryTaxAccount;
            }
            set
            {
                this.luxuryTaxAccount = value;
                this.FirePropertyChanged("LuxuryTaxAccount");
            }
        }

        /// <summary>
        /// No range check, so zero or negative values are stored as given.
        /// </summary>
        public decimal FromValue
        {
            get
            {
                return this.fromValue;
            }
            set
            {
                this.fromValue = value;
                this.FirePropertyChanged("FromValue");
            }
        }

        public decimal LuxuryTaxRate
        {
            get
            {
                return this.luxuryTaxRate;
            }
            set
            {
                this.luxuryTaxRate = value;
                this.FirePropertyChanged("LuxuryTaxRate");
            }
        }

        decimal fromValue = 0;
        decimal luxuryTaxRate = 0;
        decimal serviceTaxRate = 0;
        /// <summary>
        /// Both account objects start as fresh instances, so reading either property gives a
        /// non-null value until a caller assigns null.
        /// </summary>
        PartyMstData luxuryTaxAccount = new PartyMstData();
        PartyMstData serviceTaxAccount = new PartyMstData();
        int doesNotPostLuxuryTaxToIncomeAccount = 0;
        int doesNotPostServiceTaxToIncomeAccount = 0;
        int lastVNo = 0;
        string taxType=string.Empty;
        
        public LuxuryTaxMstData()
        {

        }

        public event PropertyChangedEventHandler PropertyChanged;
        /// <summary>
        /// Raises PropertyChanged only when at least one handler is attached and the name is
        /// non-empty. With no subscribers the call does nothing, and setters still store their
        /// values.
        /// </summary>
        private void FirePropertyChanged(string propertyName)
        {
            if (PropertyChanged != null)
            {
                if (!string.IsNullOrEmpty(propertyName))
                {
                    PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
                }
            }
        }
    }
}
