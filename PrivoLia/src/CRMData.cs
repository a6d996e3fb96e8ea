/*
 * Holds one master record's consumption, insurance, nominee and due-date details as bindable
 * properties. Each settable property stores its value and then raises PropertyChanged under its
 * own name through FirePropertyChanged, so bound views can refresh. No setter validates or
 * converts its input. The three yyyy-MM-dd string properties are computed from the date fields on
 * every read and raise no event of their own. ErrorLabel, ToolTip and MasterName carry display
 * state alongside the data.
 */
using System;
using BrivaVio;
using System.ComponentModel;

namespace PrivoLia
{
    public class CRMData : INotifyPropertyChanged
    {
        #region "Fields"

        private long mstId = 0;
        private int avgConsumptionPerDay = 0;
        /// <summary>
        /// The insurance due date starts at the session's shared default date, while the PUC and
        /// road-tax dates below start at the moment the object is constructed.
        /// </summary>
        private DateTime insuranceDueDate = LoginUserSession._defaultDate;
        private DateTime pUCDueDate = DateTime.Now;
        private DateTime roadTaxDueDate = DateTime.Now;
        private string insuranceType = string.Empty;
        private string insuranceCompany = string.Empty;
        private string insurancePolicyNo = string.Empty;
        private string insuranceInfo1 = string.Empty;
        private string insuranceInfo2 = string.Empty;
        private decimal insuranceValue = 0;
        private decimal insurancePremium = 0;
        private string nomineeName = string.Empty;
        private string nomineeRelation = string.Empty;
        private Int32 nomineeAge = 0;
        private string masterName = string.Empty;
        private string errorLabel = string.Empty;
        private string toolTip = string.Empty;

        #endregion "Fields"

        #region "Properties"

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

        public string MasterName
        {
            get { return masterName; }
            set { masterName = value; FirePropertyChanged("MasterName"); }
        }

        public int NomineeAge
        {
            get { return nomineeAge; }
            set { nomineeAge = value; FirePropertyChanged("NomineeAge"); }
        }

        public string NomineeRelation
        {
            get { return nomineeRelation; }
            set { nomineeRelation = value; FirePropertyChanged("NomineeRelation"); }
        }

        public string NomineeName
        {
            get { return nomineeName; }
            set { nomineeName = value; FirePropertyChanged("NomineeName"); }
        }

        public string InsurancePolicyNo
        {
            get { return insurancePolicyNo; }
            set { insurancePolicyNo = value; FirePropertyChanged("InsurancePolicyNo"); }
        }

        public string InsuranceInfo1
        {
            get { return insuranceInfo1; }
            set { insuranceInfo1 = value; FirePropertyChanged("InsuranceInfo1"); }
        }

        public string InsuranceInfo2
        {
            get { return insuranceInfo2; }
            set { insuranceInfo2 = value; FirePropertyChanged("InsuranceInfo2"); }
        }

        public decimal InsuranceValue
        {
            get { return insuranceValue; }
            set { insuranceValue = value; FirePropertyChanged("InsuranceValue"); }
        }

        public decimal InsurancePremium
        {
            get { return insurancePremium; }
            set { insurancePremium = value; FirePropertyChanged("InsurancePremium"); }
        }

        public long MstId
        {
            get { return mstId; }
            set { mstId = value; FirePropertyChanged("MstId"); }
        }

        public int AvgConsumptionPerDay
        {
            get { return avgConsumptionPerDay; }
            set { avgConsumptionPerDay = value; FirePropertyChanged("AvgConsumptionPerDay"); }
        }

        public DateTime InsuranceDueDate
        {
            get { return insuranceDueDate; }
            set { insuranceDueDate = value; FirePropertyChanged("InsuranceDueDate"); }
        }

        /// <summary>
        /// Read-only text of InsuranceDueDate in year-month-day order, built on each read. The
        /// InsuranceDueDate setter notifies only under its own name, so no event is raised under
        /// this name and a binding reads it again only when it re-queries.
        /// </summary>
        public string InsuranceDueDateAsyyyyMMdd
        {
            get { return insuranceDueDate.ToString("yyyy-MM-dd"); }
        }

        public DateTime PUCDueDate
        {
            get { return pUCDueDate; }
            set { pUCDueDate = value; FirePropertyChanged("PUCDueDate"); }
        }

        /// <summary>
        /// Formatted the same way from pUCDueDate, with no change event of its own.
        /// </summary>
        public string PUCDueDateAsyyyyMMdd
        {
            get { return pUCDueDate.ToString("yyyy-MM-dd"); }
        }

        public DateTime RoadTaxDueDate
        {
            get { return roadTaxDueDate; }
            set { roadTaxDueDate = value; FirePropertyChanged("RoadTaxDueDate"); }
        }

        /// <summary>
        /// Formatted the same way from roadTaxDueDate, with no change event of its own.
        /// </summary>
        public string RoadTaxDueDateAsyyyyMMdd
        {
            get { return roadTaxDueDate.ToString("yyyy-MM-dd"); }
        }

        public string InsuranceType
        {
            get { return insuranceType; }
            set { insuranceType = value; FirePropertyChanged("InsuranceType"); }
        }

        public string InsuranceCompany
        {
            get { return insuranceCompany; }
            set { insuranceCompany = value; FirePropertyChanged("InsuranceCompany"); }
        }

        #endregion "Properties"

        /// <summary>
        /// Leaves every field at its initializer value.
        /// </summary>
        public CRMData()
        {
        }

        #region "Fire Field Properties"

        /// <summary>
        /// Raises PropertyChanged only when at least one handler is attached and the name is
        /// non-empty. Otherwise the call does nothing, so setters can run before any view
        /// subscribes.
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

        public event PropertyChangedEventHandler PropertyChanged;

        #endregion "FireFieldProperties"
    }
}
