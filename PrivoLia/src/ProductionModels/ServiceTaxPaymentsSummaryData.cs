namespace PrivoLia.ProductionModels
{
    // Model for Service Tax Payment voucher Summary
    // will store the information of all fields in the summary section.
    // Notifies attached UI controls when their values change.    
    public class ServiceTaxPaymentsSummaryData : System.ComponentModel.INotifyPropertyChanged
    {
        //---------------------------------------------------------------------------------
        //----------PROPERTIES-------------------------------------------------------------
        //---------------------------------------------------------------------------------


        // Attach the PropertyChageHandler
        public event System.ComponentModel.PropertyChangedEventHandler PropertyChanged = delegate { };


        // Property to store the RowNo
        public int RNo
        {
            get { return rno; }
            set
            {
                rno = value;
                FirePropertyChanged("RNo");
            }
        }

        // Property to store the Line Information
        public string LineInfo
        {
            get { return lineInfo; }
            set
            {
                lineInfo = value;
                FirePropertyChanged("LineInfo");
            }
        }

        // Property to store the Narration 1
        public string Narration1
        {
            get { return narration1; }
            set
            {
                narration1 = value;
                FirePropertyChanged("Narration1");
            }
        }

        // Property to store the Narration 2
        public string Narration2
        {
            get { return narration2; }
            set
            {
                narration2 = value;
                FirePropertyChanged("Narration2");
            }
        }

        // Property to store the Penalty Amount.
        public decimal Penalty
        {
            get { return penalty; }
            set
            {
                penalty = value;
                FirePropertyChanged("Penalty");
            }
        }

        // Property to store the Gross Amount
        public decimal Gross
        {
            get { return gross; }
            set
            {
                // Unlike the body model, changing Gross, Abdt, Provider, Interest or Penalty here
                // recalculates nothing and updates no footer. Receiver, AV, ServiceTax, SBC and
                // Total must be set to values that are already derived.
                gross = value;
                FirePropertyChanged("Gross");
            }
        }

        // Property to store the Provider PCNT
        public decimal Provider
        {
            get { return provider; }
            set
            {
                provider = value;
                FirePropertyChanged("Provider");
            }
        }

        // Property to store the ABT PCNT
        public decimal Abdt
        {
            get { return aBDT; }
            set
            {
                // Values are stored as given. The upper-bound reset that the body model applies to
                // Abdt and Provider is absent here, so shares over 100 are kept.
                aBDT = value;
                FirePropertyChanged("Abdt");
            }
        }

        // Property to store the Receiver PCNT
        public decimal Receiver
        {
            get { return receiver; }
            set
            {
                receiver = value;
                FirePropertyChanged("Receiver");
            }
        }

        // Property to store the A.V. Amount
        public decimal AV
        {
            get { return aV; }
            set
            {
                aV = value;
                FirePropertyChanged("AV");
            }
        }

        // Property to store the Service Tax amount.
        public decimal ServiceTax
        {
            get { return serviceTax; }
            set
            {
                serviceTax = value;
                FirePropertyChanged("ServiceTax");
            }
        }

        // Property to store the SBC Amount.
        public decimal SBC
        {
            get { return sBC; }
            set
            {
                sBC = value;
                FirePropertyChanged("SBC");
            }
        }

        // Property to store the Interest.
        public decimal Interest
        {
            get { return interest; }
            set
            {
                interest = value;
                FirePropertyChanged("Interest");
            }
        }

        // Property to store the Total Amount.
        public decimal Total
        {
            get { return total; }
            set
            {
                total = value;
                FirePropertyChanged("Total");
            }
        }

        // Propery to store the Account
        private string account = string.Empty;
        /// <summary>
        /// Account is plain text here, unlike the master record held by the body model.
        /// </summary>
        public string Account
        {
            get { return account; }
            set
            {
                account = value;
                FirePropertyChanged("Account");
            }
        }


        // method to invoke the notifier of the property to update the UI.
        public void FirePropertyChanged(string propertyName)
        {
            // PropertyChanged starts as an empty delegate, so this check always passes. Names that
            // are null or empty are dropped.
            if (PropertyChanged != null)
            {
                if (!string.IsNullOrEmpty(propertyName))
                {
                    // Each setter raises only its own name. No dependent values are recomputed or
                    // announced.
                    PropertyChanged(this, new System.ComponentModel.PropertyChangedEventArgs(propertyName));
                }
            }
        }


        //---------------------------------------------------------------------------------
        //----------FIELDS-----------------------------------------------------------------
        //---------------------------------------------------------------------------------

        private decimal gross = 0;
        private decimal aBDT = 0;
        private decimal provider = 0;
        /// <summary>
        /// Receiver starts at 100, matching the body model, so a row with no shares assigned shows
        /// the full percentage.
        /// </summary>
        private decimal receiver = 100;
        private decimal aV = 0;        
        private decimal serviceTax = 0;
        private decimal sBC = 0;
        private decimal interest = 0;
        private decimal penalty = 0;
        private decimal total = 0;

        private string lineInfo = string.Empty;
        private string narration1 = string.Empty;
        private string narration2 = string.Empty;

        private int rno = 0;
    }
}
