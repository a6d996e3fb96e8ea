/*
 * Holds one nominee's name, relation, age, mobile number and address parts for binding, plus
 * display text in ErrorLabel and ToolTip. Each setter stores its value and then raises
 * PropertyChanged under the property's own name through FirePropertyChanged. No value is checked,
 * so any age or string, including null, is accepted.
 */
using System.ComponentModel;
using TalleTor.Constants;
namespace CalneRio.FinMgmtModel
{
    public class ChitFundNomineeInfodata:INotifyPropertyChanged
    {
        #region Fields

        private string errorLabel = string.Empty;
        public string ErrorLabel
        {
            get { return errorLabel; }
            set { errorLabel = value; FirePropertyChanged("ErrorLabel"); }
        }
        private string toolTip = string.Empty;
        public string ToolTip
        {
            get { return toolTip; }
            set { toolTip = value; FirePropertyChanged("ToolTip"); }
        }


        #endregion

        #region Properties
        /// <summary>
        /// String fields start as empty strings and nomineeAge starts at 0, so a new instance reads
        /// as blank rather than null.
        /// </summary>
        private string masterName = string.Empty;
        private string nominee = string.Empty;
        private string nomineeRelation = string.Empty;
        /// <summary>
        /// Because this is an int, an unset age and an age of 0 look the same to readers.
        /// </summary>
        private int nomineeAge = 0;
        /// <summary>
        /// The mobile number is held as a string, so leading zeros or a plus sign survive exactly
        /// as typed.
        /// </summary>
        private string nomMobileNo = string.Empty;
        private string nomDoorno = string.Empty;
        private string nomStreet = string.Empty;
        private string nomDistrict = string.Empty;
        private string nomCity = string.Empty;
        #endregion

        #region Fields Property
        public string MasterName
        {
            get
            {
                return masterName;
            }
            set
            {
                masterName = value;
                FirePropertyChanged("MasterName");
            }
        }
        public string NomMobileNo
        {
            get
            {
                return nomMobileNo;
            }
            set
            {
                nomMobileNo = value;
                FirePropertyChanged("NomMobileNo");
            }
        }
        public string Nominee
        {
            get
            {
                return nominee;
            }
            set
            {
                nominee = value;
                FirePropertyChanged("Nominee");
            }
        }
        public string NomineeRelation
        {
            get
            {
                return nomineeRelation;
            }
            set
            {
                nomineeRelation = value;
                FirePropertyChanged("NomineeRelation");
            }
        }
        public int NomineeAge
        {
            get
            {
                return nomineeAge;
            }
            set
            {
                nomineeAge = value;
                // The event is raised even when the age is set to the value it already holds:
                // setting 30 and then 30 again gives two events.
                FirePropertyChanged("NomineeAge");
            }
        }
        public string NomDoorNo
        {
            get
            {
                return nomDoorno;
            }
            set
            {
                nomDoorno = value;
                // The field is spelled nomDoorno, but the event uses the property name NomDoorNo,
                // which is the name a binding on NomDoorNo listens for.
                FirePropertyChanged("NomDoorNo");
            }
        }
        public string NomStreet
        {
            get
            {
                return nomStreet;
            }
            set
            {
                nomStreet = value;
                FirePropertyChanged("NomStreet");
            }
        }
        public string NomDistrict
        {
            get
            {
                return nomDistrict;
            }
            set
            {
                nomDistrict = value;
                FirePropertyChanged("NomDistrict");
            }
        }
        public string NomCity
        {
            get
            {
                return nomCity;
            }
            set
            {
                nomCity = value;
                FirePropertyChanged("NomCity");
            }
        }
        #endregion

        #region PropertyChanged
        public event PropertyChangedEventHandler PropertyChanged;
        /// <summary>
        /// Raises the event only for a non-empty name with at least one handler attached; every
        /// setter here passes a fixed non-empty literal, so the empty check never stops one of
        /// them.
        /// </summary>
        private void FirePropertyChanged(string PropertyName)
        {
            if (!string.IsNullOrEmpty(PropertyName))
            {
                if (PropertyChanged != null)
                {
                    PropertyChanged(this, new PropertyChangedEventArgs(PropertyName));
                }
            }
        }
        #endregion
    }
}
