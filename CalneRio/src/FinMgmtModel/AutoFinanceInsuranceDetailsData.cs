/*
 * Holds an insurance company name, premium and expiry date as a bindable object whose setters each
 * raise PropertyChanged under the property's own name.
 */
using TalleTor.Constants;
using System;
using System.ComponentModel;

namespace CalneRio.FinMgmtModel
{
   public class AutoFinanceInsuranceDetailsData : INotifyPropertyChanged
    {
        decimal insurancePremium = 0;
        string insuranceCompany = String.Empty;
        /// <summary>
        /// The expiry date defaults to the moment of construction.
        /// </summary>
        DateTime insuranceExpiryDate = DateTime.Now;

        public AutoFinanceInsuranceDetailsData()
        {
        }

        public String InsuranceCompany
        {
            get { return insuranceCompany; }
            set { insuranceCompany = value; FirePropertyChanged("InsuranceCompany"); }
        }

        public decimal InsurancePremium
        {
            get { return insurancePremium; }
            set { insurancePremium = value; FirePropertyChanged("InsurancePremium"); }
        }

        public DateTime InsuranceExpiryDate
        {
            get { return insuranceExpiryDate; }
            set { insuranceExpiryDate = value; FirePropertyChanged("InsuranceExpiryDate"); }
        }



        /// <summary>
        /// Starts null, so when no handler is attached FirePropertyChanged raises nothing. Unlike
        /// the agreement data class, no follow-up rules run here.
        /// </summary>
        public event PropertyChangedEventHandler PropertyChanged=null;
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
