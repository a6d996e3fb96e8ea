/*
 * Holds ten fee and charge amounts as a bindable object. Each setter stores its value and raises
 * PropertyChanged under the property's name through FirePropertyChanged. Nothing here sums the
 * charges or checks their sign, so any total or validation is left to the code that reads them.
 * All amounts start at zero.
 */
using TalleTor.Constants;
using System;
using System.ComponentModel;

namespace CalneRio.FinMgmtModel
{
   public class AutoFinanceOtherCostsData : INotifyPropertyChanged
    {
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

        public AutoFinanceOtherCostsData()
        {
        }

        public decimal AgreementFee
        {
            get { return agreementFee; }
            set { agreementFee = value; FirePropertyChanged("AgreementFee"); }
        }

        public decimal HypothecationFee
        {
            get { return hypothecationFee; }
            set { hypothecationFee = value; FirePropertyChanged("HypothecationFee"); }
        }

        public decimal TransferFee
        {
            get { return transferFee; }
            set { transferFee = value; FirePropertyChanged("TransferFee"); }
        }

        public decimal BankFee
        {
            get { return bankFee; }
            set { bankFee = value; FirePropertyChanged("BankFee"); }
        }

        public decimal StaffFee
        {
            get { return staffFee; }
            set { staffFee = value; FirePropertyChanged("StaffFee"); }
        }

        public decimal InsuranceFee
        {
            get { return insuranceFee; }
            set { insuranceFee = value; FirePropertyChanged("InsuranceFee"); }
        }

        public decimal InspectionFee
        {
            get { return inspectionFee; }
            set { inspectionFee = value; FirePropertyChanged("InspectionFee"); }
        }

        /// <summary>
        /// TOCharges and HPCharges keep these exact capitalised names in their event text, so
        /// bindings must use the same spelling.
        /// </summary>
        public decimal TOCharges
        {
            get { return toCharges; }
            set { toCharges = value; FirePropertyChanged("TOCharges"); }
        }

        public decimal HPCharges
        {
            get { return hpCharges; }
            set { hpCharges = value; FirePropertyChanged("HPCharges"); }
        }

        public decimal OtherCharges
        {
            get { return otherCharges; }
            set { otherCharges = value; FirePropertyChanged("OtherCharges"); }
        }


        /// <summary>
        /// Null until a handler is added; with no subscriber, setting any amount raises nothing.
        /// </summary>
        public event PropertyChangedEventHandler PropertyChanged = null;
        /// <summary>
        /// Skips a null or empty name. Each setter passes its own fixed name, which has to match
        /// the property name for bound views to refresh.
        /// </summary>
        private void FirePropertyChanged(string propertyName)
        {
            if (PropertyChanged != null)
            {
                if (!String.IsNullOrEmpty(propertyName))
                    PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
            }
        }
    }
}
