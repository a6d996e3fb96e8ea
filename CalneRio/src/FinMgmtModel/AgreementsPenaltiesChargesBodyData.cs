/*
 * Holds one penalty or charge line of an agreement: a Penalty object, an Account object, two
 * decimal amounts, an installment number, and text for the date, line info and last V number. Each
 * setter stores the value and notifies through FirePropertyChanged. That method also puts a new
 * default instance back into Penalty or Account whenever either is set to null while a listener is
 * attached, so bound views reading their members do not meet a null parent.
 */
namespace CalneRio.FinMgmtModel
{
    using TalleTor.Constants;
    using System.ComponentModel;

    public class AgreementsPenaltiesChargesBodyData : INotifyPropertyChanged
    {
        /// <summary>
        /// Both object fields start as default-constructed instances rather than null.
        /// </summary>
        CommonMstData penalty = new CommonMstData();
        PartyMstData account = new PartyMstData();
        decimal amount = 0.0M;
        string lineInfo = string.Empty;
        decimal penaltiesOrCharges = 0;
        /// <summary>
        /// Has no initializer, so it starts at 0 like the other numeric fields.
        /// </summary>
        int installmentNo;
        string date = string.Empty;
        string lastVNo = string.Empty;

        public event PropertyChangedEventHandler PropertyChanged;
        
        public CommonMstData Penalty
        {
            get { return penalty; }
            set { penalty = value; FirePropertyChanged("Penalty"); }
        }

        public PartyMstData Account
        {
            get { return account; }
            set { account = value; FirePropertyChanged("Account"); }
        }

        public decimal Amount
        {
            get { return amount; }
            set { amount = value; FirePropertyChanged("Amount"); }
        }

        public string LineInfo
        {
            get { return lineInfo; }
            set { lineInfo = value; FirePropertyChanged("LineInfo"); }
        }

        public string LastVNo
        {
            get { return lastVNo; }
            set { lastVNo = value; FirePropertyChanged("LastVNo"); }
        }

        public decimal PenaltiesOrCharges
        {
            get { return penaltiesOrCharges; }
            set { penaltiesOrCharges = value; FirePropertyChanged("PenaltiesOrCharges"); }
        }


        public string Date
        {
            get { return date; }
            set { date = value; FirePropertyChanged("Date"); }
        }

        public int InstallmentNo
        {
            get { return installmentNo; }
            set { installmentNo = value; FirePropertyChanged("InstallmentNo"); }
        }

        public AgreementsPenaltiesChargesBodyData()
        {
        }

        private void FirePropertyChanged(string propertyName)
        {
            if (PropertyChanged != null)
            {
                if (!string.IsNullOrEmpty(propertyName))
                {
                    PropertyChanged(this, new PropertyChangedEventArgs(propertyName));

                    // The replacement goes through the setter, so listeners get two notifications
                    // for the same name, the first while the property still reads null. The second
                    // pass stops because the value is no longer null. With no handler attached
                    // this block is never reached, and a null assignment stays null.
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
    }
}
