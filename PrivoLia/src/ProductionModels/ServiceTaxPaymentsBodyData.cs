/*
 * Holds one body row of the service tax payment voucher and keeps its derived amounts consistent.
 * Each property setter stores its value and calls FirePropertyChanged, which first notifies
 * listeners and then, for Gross, Abdt, Provider, Interest and Penalty, recalculates the dependent
 * amounts through their setters, so each recalculated value raises its own notification. After any
 * such recalculation it asks the parent view model passed to the constructor to refresh the
 * footer. The event starts with an empty delegate, so it is never null and the recalculation runs
 * even when no UI is attached.
 */
using TalleTor.Constants;
using TalleTor.Helpers;
using System;


namespace PrivoLia.ProductionModels
{
    /// <summary>
    /// Model for Service Tax Payment voucher Body.
    /// will store the information of all fields in the voucher's body section.
    /// Notifies attached UI controls when their values change.
    /// </summary>
    public class ServiceTaxPaymentsBodyData : System.ComponentModel.INotifyPropertyChanged
    {
        //-----------------------------------------------------------------------------------
        //----------PROPERTIES-----------------------------------------------------------
        //-----------------------------------------------------------------------------------

        public event System.ComponentModel.PropertyChangedEventHandler PropertyChanged = delegate { };

        // Property to store the row number.
        public int RNo
        {
            get { return rno; }
            set
            {
                rno = value;
                // RNo matches no recalculation branch in FirePropertyChanged, so setting it only
                // notifies listeners.
                FirePropertyChanged("RNo");
            }
        }

        // Property to store the Line Information.
        public string LineInfo
        {
            get { return lineInfo; }
            set
            {
                lineInfo = value;
                FirePropertyChanged("LineInfo");
            }
        }

        // Property to store the Narration 1.
        public string Narration1
        {
            get { return narration1; }
            set
            {
                narration1 = value;
                FirePropertyChanged("Narration1");
            }
        }

        // Property to store the Narration 2.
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
                // Setting Penalty recalculates Total and refreshes the footer; the tax amounts
                // stay as they are.
                penalty = value;
                FirePropertyChanged("Penalty");
            }
        }

        // Property to store the Gross Amount.
        public decimal Gross
        {
            get { return gross; }
            set
            {
                // Setting Gross runs the full chain: Receiver, AV, ServiceTax, SBC and Total are
                // recalculated, then the footer is refreshed.
                gross = value;
                FirePropertyChanged("Gross");
            }
        }

        // Property to store the Provider PCNT.
        public decimal Provider
        {
            get { return provider; }
            set
            {
                provider = value;
                FirePropertyChanged("Provider");
            }
        }

        // Property to store the ABT PCNT.
        public decimal Abdt
        {
            get { return aBDT; }
            set
            {
                // Setting Abdt is range-checked against Provider in FirePropertyChanged and may be
                // reset to 0 before Receiver is recalculated.
                aBDT = value;
                FirePropertyChanged("Abdt");
            }
        }

        // Property to store the Receiver PCNT.
        public decimal Receiver
        {
            get { return receiver; }
            set
            {
                // Setting Receiver directly does not recalculate AV; AV follows Receiver only when
                // Gross, Abdt or Provider change.
                receiver = value;
                FirePropertyChanged("Receiver");
            }
        }

        // Property to store the A.V. Amount.
        public decimal AV
        {
            get { return aV; }
            set
            {
                aV = value;
                FirePropertyChanged("AV");
            }
        }

        // Property to store the Service Tax Amount.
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

        
        //Property to store the Account.
        private CommonMstData account = new CommonMstData();
        public CommonMstData Account
        {
            get { return account; }
            set
            {
                // A null assignment is replaced with a new CommonMstData through this same setter,
                // so listeners receive a second "Account" notification carrying the non-null
                // value.
                account = value;
                FirePropertyChanged("Account");
            }
        }

        //-----------------------------------------------------------------------------------
        //----------FIELDS---------------------------------------------------------------
        //-----------------------------------------------------------------------------------

        private decimal gross = 0;
        private decimal aBDT = 0;
        private decimal provider = 0;
        /// <summary>
        /// Receiver starts at 100, which equals 100 - Abdt - Provider while both are still 0.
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
               
        /// <summary>
        /// Parent view model; its UpdateFooterData is called after every recalculation, so it must
        /// be non-null before any amount setter runs.
        /// </summary>
        private ServiceTaxPaymentsViewModel _viewModel;
        private MasterPropertiesHelper _mph;

        /// <summary>
        /// Constructor. Attach all the models with their parent ViewModel for calculations.
        /// </summary>
        /// <param name="viewModel">Parent VM</param>
        public ServiceTaxPaymentsBodyData(ServiceTaxPaymentsViewModel viewModel)
        {
            // The view model reference is stored for footer updates triggered by amount changes.
            _viewModel = viewModel;
            _mph = new MasterPropertiesHelper();
        }


        /// <summary>
        /// invoke the notifier of the property to update the ui
        /// </summary>
        /// <param name="propertyName">the name of the property changed</param>
        public void FirePropertyChanged(string propertyName)
        {
            if (PropertyChanged !=null)
            {
                if (!string.IsNullOrEmpty(propertyName))
                {
                    // Listeners are told about the changed property before any derived value is
                    // recalculated, so they see it first and each derived property afterwards.
                    PropertyChanged(this, new System.ComponentModel.PropertyChangedEventArgs(propertyName));
                    if (propertyName == "Account")
                    {
                        // Account is kept non-null, so binding code can read its members without a
                        // null check.
                        if (Account == null)
                        {
                            Account = new CommonMstData();
                        }
                    }
                    else if (propertyName == "Gross")
                    {
                        // The order matters because each line reads fields set by the line before
                        // it. For example, Gross 1000, Abdt 30 and Provider 10 give Receiver 60
                        // and AV 600, then ServiceTax 84 at 14%, SBC 3 at 0.5%, and Total 87 plus
                        // interest and penalty.
                        Receiver = 100 - aBDT - provider;
                        AV = gross * receiver / 100;
                        ServiceTax = aV * 14 / 100;
                        // Convert.ToDecimal(0.5) is 0.5m, so SBC is half a percent of AV.
                        SBC = aV * Convert.ToDecimal(0.5) / 100;
                        Total = serviceTax + sBC + interest + penalty;

                        // The footer is refreshed only after Total is set, so it reads the row's
                        // final values.
                        this._viewModel.UpdateFooterData();
                    }
                    else if (propertyName == "Abdt")
                    {
                        // If Abdt plus Provider exceeds 100, or Abdt alone does, Abdt falls back
                        // to 0 so Receiver cannot drop below 0 for non-negative inputs. For
                        // example, Provider 40 with Abdt 70 gives 110, so Abdt becomes 0 and
                        // Receiver 60. The field is written directly, so no further "Abdt"
                        // notification is raised.
                        decimal val = aBDT + provider;
                        if (val > 100 || aBDT > 100)
                        {
                            aBDT = 0;
                        }
                        Receiver = 100 - aBDT - provider;
                        AV = gross * receiver / 100;
                        ServiceTax = aV * 14 / 100;
                        SBC = aV * Convert.ToDecimal(0.5) / 100;
                        Total = serviceTax + sBC + interest + penalty;

                        this._viewModel.UpdateFooterData();
                    }
                    else if (propertyName == "Provider")
                    {
                        // This mirrors the Abdt branch: when the sum exceeds 100, Provider is
                        // reset to 0. For example, Abdt 70 with Provider 40 makes Provider 0 and
                        // Receiver 30.
                        decimal val = aBDT + provider;
                        if (val > 100 || provider > 100)
                        {
                            provider = 0;
                        }
                        Receiver = 100 - aBDT - provider;
                        AV = gross * receiver / 100;
                        ServiceTax = aV * 14 / 100;
                        SBC = aV * Convert.ToDecimal(0.5) / 100;
                        Total = serviceTax + sBC + interest + penalty;

                        this._viewModel.UpdateFooterData();
                    }
                    else if (propertyName == "Interest")
                    {                        
                        // Interest only feeds Total, so AV and the taxes are not recalculated.
                        Total = serviceTax + sBC + interest + penalty;

                        this._viewModel.UpdateFooterData();
                    }
                    else if (propertyName == "Penalty")
                    {
                        // Penalty changes Total just as Interest does, using the current tax
                        // amounts.
                        Total = serviceTax + sBC + interest + penalty;

                        this._viewModel.UpdateFooterData();
                    }
                    
                }
            }
        }
    }
}
