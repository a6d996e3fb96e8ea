/*
 * Holds one row of a profit and loss report as a bindable object: account and group names, debit
 * and credit amounts in two forms each, income and expense amounts, a date range, and ten numbered
 * Dr/Cr pairs. Every setter except those of TreeId and RNo stores the value and then calls
 * FirePropertyChanged with the property's own name. Subscribers to PropertyChanged therefore hear
 * of each assignment, including ones that repeat the current value. FirePropertyChanged also keeps
 * Accounts and Branch from staying null while someone is listening, by swapping in a fresh
 * CommonMstData and notifying again. No member computes totals or checks values; the class only
 * stores what callers assign.
 */
using System;
using TalleTor.Constants;
using System.ComponentModel;

namespace PrivoLia.ReportsModel
{
    /// <summary>
    /// Instances start fully populated with defaults, so a row made with the parameterless
    /// constructor can be read without null checks on its strings or on Accounts and Branch.
    /// </summary>
    public class ProfitAndLossReportData : INotifyPropertyChanged
    {
        /// <summary>
        /// Text fields start as empty strings rather than null, so reading them before assignment
        /// never returns null; assigning null through a setter is not blocked.
        /// </summary>
        private string detailedAccountName = string.Empty;
        private string accountName = string.Empty;
        private decimal debit = decimal.Zero;
        private decimal credit = decimal.Zero;
        /// <summary>
        /// Each date defaults to the local clock at construction, time of day included; the two
        /// initializers call DateTime.Now separately, so FromDate and ToDate can differ by a few
        /// ticks on a new instance.
        /// </summary>
        private DateTime fromDate = System.DateTime.Now;
        private DateTime toDate = System.DateTime.Now;
        private decimal debitInCC = decimal.Zero;
        private decimal creditInCC = decimal.Zero;

        private string accountGroup = string.Empty;
        private string typeName = string.Empty;

        /// <summary>
        /// Does no work of its own; all defaults come from the field initializers, which run before
        /// this body.
        /// </summary>
        public ProfitAndLossReportData()
        {
        }

        /// <summary>
        /// Part and IsBold start at zero and false and change only through their setters; nothing
        /// in this class reads them.
        /// </summary>
        private int part = 0;
        private bool isBold = false;

        private int accountTypeId = 0;


        /// <summary>
        /// The plain and InCC income and expense amounts are stored independently; setting one
        /// never updates the other.
        /// </summary>
        private decimal incomesAmount = decimal.Zero;
        private decimal expensesAmount = decimal.Zero;
        private decimal incomesAmountInCC = decimal.Zero;
        private decimal expensesAmountInCC = decimal.Zero;
        private string expenseAccount = string.Empty;
        private string expenseAccountGroup = string.Empty;
        private string expenseTypeName = string.Empty;
        /// <summary>
        /// Accounts and Branch each start as their own new CommonMstData instance, so rows do not
        /// share these objects unless a caller assigns a shared one.
        /// </summary>
        private CommonMstData accounts = new CommonMstData();
        /// <summary>
        /// TreeId has no change notification, so listeners are not told when it is assigned.
        /// </summary>
        private long treeId = 0;
        private CommonMstData branch = new CommonMstData();

        private string parentName = string.Empty;
        /// <summary>
        /// IsAdded is an int rather than a bool, so any integer can be stored; the class gives no
        /// meaning to particular values.
        /// </summary>
        private int isAdded = 0;

        public string ParentName
        {
            get { return parentName; }
            set
            {
                parentName = value;
                FirePropertyChanged("ParentName");
            }
        }

        public int IsAdded
        {
            get { return isAdded; }
            set
            {
                isAdded = value;
                FirePropertyChanged("IsAdded");
            }
        }

        /// <summary>
        /// Assigning null here while PropertyChanged has subscribers results in a new CommonMstData
        /// being stored, as FirePropertyChanged shows.
        /// </summary>
        public CommonMstData Branch
        {
            get { return branch; }
            set
            {
                branch = value;
                FirePropertyChanged("Branch");
            }
        }

        /// <summary>
        /// The ten numbered Dr and Cr fields form matching pairs by number, each starting at zero;
        /// the class never sums or compares them.
        /// </summary>
        private decimal b1Dr = decimal.Zero;
        private decimal b2Dr = decimal.Zero;
        private decimal b3Dr = decimal.Zero;
        private decimal b4Dr = decimal.Zero;
        private decimal b5Dr = decimal.Zero;
        private decimal b6Dr = decimal.Zero;
        private decimal b7Dr = decimal.Zero;
        private decimal b8Dr = decimal.Zero;
        private decimal b9Dr = decimal.Zero;
        private decimal b10Dr = decimal.Zero;

        private decimal b1Cr = decimal.Zero;
        private decimal b2Cr = decimal.Zero;
        private decimal b3Cr = decimal.Zero;
        private decimal b4Cr = decimal.Zero;
        private decimal b5Cr = decimal.Zero;
        private decimal b6Cr = decimal.Zero;
        private decimal b7Cr = decimal.Zero;
        private decimal b8Cr = decimal.Zero;
        private decimal b9Cr = decimal.Zero;
        private decimal b10Cr = decimal.Zero;

        /// <summary>
        /// Each numbered property raises a notification with its exact name, so a binding to, say,
        /// B3Cr hears only of changes to b3Cr.
        /// </summary>
        public decimal B1Dr
        {
            get { return b1Dr; }
            set
            {
                b1Dr = value;
                FirePropertyChanged("B1Dr");
            }
        }

        public decimal B2Dr
        {
            get { return b2Dr; }
            set
            {
                b2Dr = value;
                FirePropertyChanged("B2Dr");
            }
        }

        public decimal B3Dr
        {
            get { return b3Dr; }
            set
            {
                b3Dr = value;
                FirePropertyChanged("B3Dr");
            }
        }

        public decimal B4Dr
        {
            get { return b4Dr; }
            set
            {
                b4Dr = value;
                FirePropertyChanged("B4Dr");
            }
        }

        public decimal B5Dr
        {
            get { return b5Dr; }
            set
            {
                b5Dr = value;
                FirePropertyChanged("B5Dr");
            }
        }

        public decimal B6Dr
        {
            get { return b6Dr; }
            set
            {
                b6Dr = value;
                FirePropertyChanged("B6Dr");
            }
        }

        public decimal B7Dr
        {
            get { return b7Dr; }
            set
            {
                b7Dr = value;
                FirePropertyChanged("B7Dr");
            }
        }

        public decimal B8Dr
        {
            get { return b8Dr; }
            set
            {
                b8Dr = value;
                FirePropertyChanged("B8Dr");
            }
        }

        public decimal B9Dr
        {
            get { return b9Dr; }
            set
            {
                b9Dr = value;
                FirePropertyChanged("B9Dr");
            }
        }

        public decimal B10Dr
        {
            get { return b10Dr; }
            set
            {
                b10Dr = value;
                FirePropertyChanged("B10Dr");
            }
        }

        public decimal B1Cr
        {
            get { return b1Cr; }
            set
            {
                b1Cr = value;
                FirePropertyChanged("B1Cr");
            }
        }

        public decimal B2Cr
        {
            get { return b2Cr; }
            set
            {
                b2Cr = value;
                FirePropertyChanged("B2Cr");
            }
        }

        public decimal B3Cr
        {
            get { return b3Cr; }
            set
            {
                b3Cr = value;
                FirePropertyChanged("B3Cr");
            }
        }

        public decimal B4Cr
        {
            get { return b4Cr; }
            set
            {
                b4Cr = value;
                FirePropertyChanged("B4Cr");
            }
        }

        public decimal B5Cr
        {
            get { return b5Cr; }
            set
            {
                b5Cr = value;
                FirePropertyChanged("B5Cr");
            }
        }

        public decimal B6Cr
        {
            get { return b6Cr; }
            set
            {
                b6Cr = value;
                FirePropertyChanged("B6Cr");
            }
        }

        public decimal B7Cr
        {
            get { return b7Cr; }
            set
            {
                b7Cr = value;
                FirePropertyChanged("B7Cr");
            }
        }

        public decimal B8Cr
        {
            get { return b8Cr; }
            set
            {
                b8Cr = value;
                FirePropertyChanged("B8Cr");
            }
        }

        public decimal B9Cr
        {
            get { return b9Cr; }
            set
            {
                b9Cr = value;
                FirePropertyChanged("B9Cr");
            }
        }

        public decimal B10Cr
        {
            get { return b10Cr; }
            set
            {
                b10Cr = value;
                FirePropertyChanged("B10Cr");
            }
        }

        /// <summary>
        /// Unlike the other hand-written setters this one stores the value silently, so a bound
        /// view showing TreeId keeps the old value until it rereads it.
        /// </summary>
        public long TreeId
        {
            get { return treeId; }
            set
            {
                treeId = value;
            }
        }

        /// <summary>
        /// With subscribers present, setting this to null triggers two notifications for
        /// "Accounts": one while the field is null, then a second after FirePropertyChanged assigns
        /// a new CommonMstData. Without subscribers the null is kept.
        /// </summary>
        public CommonMstData Accounts
        {
            get { return accounts; }
            set
            {
                accounts = value;
                FirePropertyChanged("Accounts");
            }
        }

        public string ExpenseTypeName
        {
            get { return expenseTypeName; }
            set
            {
                expenseTypeName = value;
                FirePropertyChanged("ExpenseTypeName");
            }
        }

        public string ExpenseAccountGroup
        {
            get { return expenseAccountGroup; }
            set
            {
                expenseAccountGroup = value;
                FirePropertyChanged("ExpenseAccountGroup");
            }
        }

        public string ExpenseAccount
        {
            get { return expenseAccount; }
            set
            {
                expenseAccount = value;
                FirePropertyChanged("ExpenseAccount");
            }
        }

        public decimal IncomesAmountInCC
        {
            get { return incomesAmountInCC; }
            set
            {
                incomesAmountInCC = value;
                FirePropertyChanged("IncomesAmountInCC");
            }
        }

        public decimal ExpensesAmountInCC
        {
            get { return expensesAmountInCC; }
            set
            {
                expensesAmountInCC = value;
                FirePropertyChanged("ExpensesAmountInCC");
            }
        }

        public decimal IncomesAmount
        {
            get { return incomesAmount; }
            set
            {
                incomesAmount = value;
                FirePropertyChanged("IncomesAmount");
            }
        }

        /// <summary>
        /// OldAmount and NewAmount are independent stores; no member derives one from the other or
        /// from Debit and Credit.
        /// </summary>
        private decimal oldAmount = decimal.Zero;
        private decimal newAmount = decimal.Zero;

        public decimal OldAmount
        {
            get { return oldAmount; }
            set
            {
                oldAmount = value;
                FirePropertyChanged("OldAmount");
            }
        }

        public decimal NewAmount
        {
            get { return newAmount; }
            set
            {
                newAmount = value;
                FirePropertyChanged("NewAmount");
            }
        }

        public decimal ExpensesAmount
        {
            get { return expensesAmount; }
            set
            {
                expensesAmount = value;
                FirePropertyChanged("ExpensesAmount");
            }
        }

        public int AccountTypeId
        {
            get { return accountTypeId; }
            set
            {
                accountTypeId = value;
                FirePropertyChanged("AccountTypeId");
            }
        }

        public bool IsBold
        {
            get { return isBold; }
            set
            {
                isBold = value;
                FirePropertyChanged("IsBold");
            }
        }

        public int Part
        {
            get { return part; }
            set
            {
                part = value;
                FirePropertyChanged("Part");
            }
        }

        public string AccountGroup
        {
            get { return accountGroup; }
            set
            {
                accountGroup = value;
                FirePropertyChanged("AccountGroup");
            }
        }

        public string TypeName
        {
            get { return typeName; }
            set
            {
                typeName = value;
                FirePropertyChanged("TypeName");
            }
        }

        public decimal DebitInCC
        {
            get { return debitInCC; }
            set
            {
                debitInCC = value;
                FirePropertyChanged("DebitInCC");
            }
        }

        public decimal CreditInCC
        {
            get { return creditInCC; }
            set
            {
                creditInCC = value;
                FirePropertyChanged("CreditInCC");
            }
        }

        /// <summary>
        /// Formats FromDate with a custom pattern of four-digit year, two-digit month and two-digit
        /// day joined by hyphens, with the time of day dropped; ToString uses the current culture's
        /// calendar. Because FromDate's setter raises only "FromDate", a listener keyed to this
        /// name receives no notification when the date changes.
        /// </summary>
        public string FromDateAsyyyyMMdd
        {
            get
            {
                return FromDate.ToString("yyyy-MM-dd");
            }
        }

        /// <summary>
        /// Same pattern for ToDate; it is read-only and recomputed on every access.
        /// </summary>
        public string ToDateAsyyyyMMdd
        {
            get
            {
                return ToDate.ToString("yyyy-MM-dd");
            }
        }

        public DateTime FromDate
        {
            get { return fromDate; }
            set
            {
                fromDate = value;
                FirePropertyChanged("FromDate");
            }
        }

        public DateTime ToDate
        {
            get { return toDate; }
            set
            {
                toDate = value;
                FirePropertyChanged("ToDate");
            }
        }

        /// <summary>
        /// RNo is an auto-property without notification, unlike most of the class, and starts at
        /// zero.
        /// </summary>
        public int RNo { get; set; }

        public string AccountName
        {
            get { return accountName; }
            set
            {
                accountName = value;
                FirePropertyChanged("AccountName");
            }
        }

        public string DetailedAccountName
        {
            get { return detailedAccountName; }
            set
            {
                detailedAccountName = value;
                FirePropertyChanged("DetailedAccountName");
            }
        }

        /// <summary>
        /// Debit and Credit are stored separately from DebitInCC and CreditInCC; assigning one pair
        /// leaves the other unchanged.
        /// </summary>
        public decimal Debit
        {
            get { return debit; }
            set
            {
                debit = value;
                FirePropertyChanged("Debit");
            }
        }

        public decimal Credit
        {
            get { return credit; }
            set
            {
                credit = value;
                FirePropertyChanged("Credit");
            }
        }

        /// <summary>
        /// Subscribers attach here; when none are attached, FirePropertyChanged does nothing.
        /// </summary>
        public event PropertyChangedEventHandler PropertyChanged;

        /// <summary>
        /// Shared notifier used by every notifying setter; it runs after the field is updated, so
        /// handlers read the new value through the getter.
        /// </summary>
        private void FirePropertyChanged(string propertyName)
        {
            // With no subscribers, the null replacement below is skipped too, so Accounts and
            // Branch can remain null on an instance nobody is listening to.
            if (PropertyChanged != null)
            {
                // A null or empty name raises nothing; every caller in this class passes a fixed
                // non-empty name.
                if (!string.IsNullOrEmpty(propertyName))
                {
                    // Handlers run synchronously on the calling thread, in subscription order,
                    // before the null repair below.
                    this.PropertyChanged(
                        this,
                        new PropertyChangedEventArgs(propertyName));

                    // Only these two names get the null repair; other properties, text ones
                    // included, keep whatever value was assigned.
                    if (propertyName.Equals("Accounts"))
                    {
                        // Assigning through the property rather than the field re-enters this
                        // method with "Accounts"; the second pass sees a non-null field and stops,
                        // so the recursion ends after one level.
                        if (accounts == null)
                            Accounts = new CommonMstData();
                    }
                    else if (propertyName.Equals("Branch"))
                    {
                        // Same repair for Branch: the property setter raises "Branch" again with
                        // the new instance, and the next pass finds the field set and returns.
                        if (branch == null)
                            Branch = new CommonMstData();
                    }
                }
            }

        }

    }
}
