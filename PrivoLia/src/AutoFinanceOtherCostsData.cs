/*
 * Holds ten decimal fee and charge amounts, each starting at 0, and raises PropertyChanged
 * whenever one is assigned so that a bound view can refresh. Every setter stores the value first
 * and then calls FirePropertyChanged with the property's own name. No value is checked, totalled
 * or compared with another, so assigning the same value again still raises the event. With no
 * subscriber the event is null and the notice is skipped.
 */
using System.ComponentModel;

namespace PrivoLia
{
    public class AutoFinanceOtherCostsData : INotifyPropertyChanged
    {
        #region Properties, Variables and Constructors

        #region Public Properties

        /// <summary>
        /// Backing fields for the ten properties below. Each starts at 0 and changes only through
        /// its setter, so every change made through the public surface is announced.
        /// </summary>
        decimal agreementFee = 0;
        decimal hypothecationFee = 0;
        decimal transferFee = 0;
        decimal bankFee = 0;
        decimal staffFee = 0;
        decimal insuranceFee = 0;
        decimal inspectionFee = 0;
        decimal hpCharges = 0;
        decimal toCharges = 0;
        decimal otherCharges = 0;

        public decimal AgreementFee
        {
            get { return agreementFee; }
            set
            {
                agreementFee = value;
                FirePropertyChanged("AgreementFee");
            }
        }
        public decimal HypothecationFee
        {
            get { return hypothecationFee; }
            set
            {
                hypothecationFee = value;
                FirePropertyChanged("HypothecationFee");
            }
        }
        public decimal TransferFee
        {
            get { return transferFee; }
            set
            {
                transferFee = value;
                FirePropertyChanged("TransferFee");
            }
        }
        public decimal BankFee
        {
            get { return bankFee; }
            set
            {
                bankFee = value;
                FirePropertyChanged("BankFee");
            }
        }
        public decimal StaffFee
        {
            get { return staffFee; }
            set
            {
                staffFee = value;
                FirePropertyChanged("StaffFee");
            }
        }
        public decimal InsuranceFee
        {
            get { return insuranceFee; }
            set
            {
                insuranceFee = value;
                FirePropertyChanged("InsuranceFee");
            }
        }
        public decimal InspectionFee
        {
            get { return inspectionFee; }
            set
            {
                inspectionFee = value;
                FirePropertyChanged("InspectionFee");
            }
        }
        /// <summary>
        /// TOCharges and HPCharges use the same store-then-notify pattern as the longer properties.
        /// The string passed must match the property name exactly, or bindings listening for that
        /// name never see the change.
        /// </summary>
        public decimal TOCharges { get { return toCharges; } set { toCharges = value; FirePropertyChanged("TOCharges"); } }
        public decimal HPCharges { get { return hpCharges; } set { hpCharges = value; FirePropertyChanged("HPCharges"); } }
        public decimal OtherCharges
        {
            get { return otherCharges; }
            set
            {
                otherCharges = value;
                FirePropertyChanged("OtherCharges");
            }
        }
        #endregion

        #region Constructors
        public AutoFinanceOtherCostsData()
        {
        }
        #endregion

        #endregion

        #region Public Events

        /// <summary>
        /// Stays null until a handler subscribes, which is why FirePropertyChanged checks it before
        /// raising.
        /// </summary>
        public event PropertyChangedEventHandler PropertyChanged;

        #endregion

        #region Property Notifying Methods

        /// <summary>
        /// Raises PropertyChanged only when a handler is attached and the name is neither null nor
        /// empty, so an empty name is never passed on as an all-properties notice.
        /// </summary>
        void FirePropertyChanged(string propertyName)
        {
            if (PropertyChanged != null)
            {
                if (!string.IsNullOrEmpty(propertyName))
                    PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
            }
        }
        #endregion
    }
}
