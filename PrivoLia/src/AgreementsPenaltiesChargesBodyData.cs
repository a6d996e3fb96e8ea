/*
 * Holds one bindable row of agreement penalty or charge data. Each property setter stores its
 * value and then calls FirePropertyChanged with the property's name. FirePropertyChanged notifies
 * subscribers and then swaps a null Account or Penalty for an empty instance.
 */
using System.ComponentModel;

namespace PrivoLia
{
    public class AgreementsPenaltiesChargesBodyData : INotifyPropertyChanged
    {
        /// <summary>
        /// Penalty and Account start as empty instances, so a binding that reads their members
        /// finds an object before any value is assigned.
        /// </summary>
        private CommonMstData penalty = new CommonMstData();
        private PartyMstData account = new PartyMstData();
        private decimal amount = 0;
        private string lineInfo = string.Empty;
        private string date = string.Empty;
        private string lastVNo = string.Empty;
        private decimal penaltiesOrCharges = 0;
        private int installmentNo;

        public CommonMstData Penalty
        {
            get
            {
                return penalty;
            }
            set
            {
                penalty = value;
                FirePropertyChanged("Penalty");
            }
        }

        public PartyMstData Account
        {
            get
            {
                return account;
            }
            set
            {
                account = value;
                FirePropertyChanged("Account");
            }
        }

        public decimal Amount
        {
            get
            {
                return amount;
            }
            set
            {
                amount = value;
                FirePropertyChanged("Amount");
            }
        }

        public string LineInfo
        {
            get
            {
                return lineInfo;
            }
            set
            {
                lineInfo = value;
                FirePropertyChanged("LineInfo");
            }
        }

        public string LastVNo
        {
            get
            {
                return lastVNo;
            }
            set
            {
                lastVNo = value;
                FirePropertyChanged("LastVNo");
            }
        }

        public string Date
        {
            get
            {
                return date;
            }
            set
            {
                date = value;
                FirePropertyChanged("Date");
            }
        }

        public int InstallmentNo
        {
            get { return installmentNo; }
            set
            {
                installmentNo = value;
                FirePropertyChanged("InstallmentNo");
            }
        }

        #region INotifyPropertyChanged Members

        public event PropertyChangedEventHandler PropertyChanged;

        /// <summary>
        /// Nothing is raised when there are no subscribers or the name is null or empty. In that
        /// case the null checks below are skipped too, so a null Account or Penalty is kept as it
        /// was set.
        /// </summary>
        private void FirePropertyChanged(string propertyName)
        {
            if (PropertyChanged != null)
            {
                if (!string.IsNullOrEmpty(propertyName))
                {
                    PropertyChanged(this, new PropertyChangedEventArgs(propertyName));

                    // Assigning null to Account raises "Account" once. The setter is then
                    // re-entered with a new PartyMstData, which raises "Account" a second time. On
                    // that pass Account is not null, so the recursion ends. Penalty follows the
                    // same path.
                    if (propertyName == "Account")
                    {
                        if (Account == null)
                        {
                            Account = new PartyMstData();
                        }
                    }
                    else if (propertyName == "Penalty")
                    {
                        if (Penalty == null)
                        {
                            Penalty = new CommonMstData();
                        }
                    }
                }
            }
        }

        #endregion

        public decimal PenaltiesOrCharges
        {
            get { return penaltiesOrCharges; }
            set
            {
                penaltiesOrCharges = value;
                FirePropertyChanged("PenaltiesOrCharges");
            }
        }
    }
}
