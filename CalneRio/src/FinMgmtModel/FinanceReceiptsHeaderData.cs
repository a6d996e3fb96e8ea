/*
 * Holds the header of a finance receipt: voucher numbering, date, branch, executive, the interest
 * and payment accounts, an instalment date and remarks. The constructor fills every reference
 * property with an empty instance, and FirePropertyChanged puts a fresh instance back whenever
 * null is assigned while a listener is attached. Each settable property raises PropertyChanged
 * after storing its value. The three voucher properties are plain auto-properties and raise
 * nothing.
 */
using TalleTor.Constants;
using System;
using System.ComponentModel;

namespace CalneRio.FinMgmtModel
{
    public class FinanceReceiptsHeaderData : INotifyPropertyChanged
    {
        /// <summary>
        /// Date and InstallmentDate both start at the moment the header is created.
        /// </summary>
        private DateTime date = DateTime.Now;
        private PartyMstData branch;
        private CommonMstData executive;
        private PartyMstData interestAccount;
        private PartyMstData paymentAccount;
        private DateTime installmentdate = DateTime.Now;
        private string remarks = string.Empty;
        /// <summary>
        /// VoucherSeries, VoucherNo and VoucherSeriesNo raise no PropertyChanged, so listeners are
        /// not told when they change.
        /// </summary>
        public string VoucherSeries { get; set; }
        public int VoucherNo { get; set; }
        public string VoucherSeriesNo { get; set; }
        /// <summary>
        /// Because these start as empty instances, code that reads members of Branch, Executive or
        /// either account does not meet a null before anything has been chosen.
        /// </summary>
        public FinanceReceiptsHeaderData()
        {
            branch = new PartyMstData();
            executive = new CommonMstData();
            interestAccount = new PartyMstData();
            paymentAccount = new PartyMstData();
        }
        public DateTime Date
        {
            get { return date; }
            set { date = value; FirePropertyChanged("Date"); }
        }
        public PartyMstData Branch
        {
            get { return branch; }
            set { branch = value; FirePropertyChanged("Branch"); }
        }
        public CommonMstData Executive
        {
            get { return executive; }
            set { executive = value; FirePropertyChanged("Executive"); }
        }
        public PartyMstData InterestAccount
        {
            get { return interestAccount; }
            set { interestAccount = value; FirePropertyChanged("InterestAccount"); }
        }
        public PartyMstData PaymentAccount
        {
            get { return paymentAccount; }
            set { paymentAccount = value; FirePropertyChanged("PaymentAccount"); }
        }
        public DateTime InstallmentDate
        {
            get { return installmentdate; }
            set { installmentdate = value; FirePropertyChanged("InstallmentDate"); }
        }
        public string Remarks
        {
            get { return remarks; }
            set { remarks = value; FirePropertyChanged("Remarks"); }
        }
        public event PropertyChangedEventHandler PropertyChanged;
        /// <summary>
        /// The event is raised before the null check, so listeners first receive the null and then
        /// a second notification with the replacement. None of this runs while no handler is
        /// attached, so an unobserved header keeps any null assigned to it.
        /// </summary>
        private void FirePropertyChanged(string propertyName)
        {
            if (PropertyChanged != null)
            {
                if (!string.IsNullOrEmpty(propertyName))
                {
                    PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
                    switch (propertyName)
                    {
                        // Replacing through the property setter re-enters this method with a
                        // non-null value, which ends the recursion. The same holds for each case
                        // below.
                        case "Branch":
                            {
                                if (Branch == null)
                                {
                                    Branch = new PartyMstData();
                                }
                                break;
                            }
                        case "InterestAccount":
                            {
                                if (InterestAccount == null)
                                {
                                    InterestAccount = new PartyMstData();
                                }
                                break;
                            }
                        case "PaymentAccount":
                            {
                                if (PaymentAccount == null)
                                {
                                    PaymentAccount = new PartyMstData();
                                }
                                break;
                            }
                        case "Executive":
                            {
                                if (Executive == null)
                                {
                                    Executive = new CommonMstData();
                                }
                                break;
                            }
                    }
                }
            }
        }
    }
}
