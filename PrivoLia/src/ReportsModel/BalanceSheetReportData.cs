/*
 * Carries one balance sheet report record as a bindable object. Each side, liabilities and assets,
 * has an account, a display name, balance, debit and credit amounts with InCC counterparts, and
 * totals; each side also has ten numbered B1 to B10 slots, each holding an account string, a Bal
 * amount and a Tot amount. Row-level fields include Branch, AsAt, TypeId, IsBold and ParentName.
 * All values are plain stored data: no property computes or checks another, so totals and balances
 * hold whatever the caller assigns. Every setter except LiabilitiesAccount and AssetsAccount
 * stores its value and then calls FirePropertyChanged with its own name.
 */
using System.ComponentModel;
namespace PrivoLia.ReportsModel
{
    /// <summary>
    /// Has all members of a Balance Sheet report
    /// </summary>
    public class BalanceSheetReportData : INotifyPropertyChanged
    {
        /// <summary>
        /// Starts as a fresh PartyMstData rather than null, so a reader can use Branch before
        /// anything is assigned. The setter accepts null and would store it in the field.
        /// </summary>
        private PartyMstData branch = new PartyMstData();
        /// <summary>
        /// The account objects for both sides start non-null. LiabilitiesAccountName and
        /// AssetsAccountName live in separate fields and are never read from or written to these
        /// objects.
        /// </summary>
        private CommonMstData liabilitiesAccount = new CommonMstData();
        private string liabilitiesAccountName = string.Empty;
        /// <summary>
        /// All liability amounts start at decimal.Zero. Decimal keeps base-ten values exactly, so
        /// 0.1 plus 0.2 equals 0.3 here, unlike with double.
        /// </summary>
        private decimal liabilitiesBalance = decimal.Zero;
        private decimal liabilitiesDebit = decimal.Zero;
        private decimal liabilitiesCredit = decimal.Zero;
        /// <summary>
        /// The InCC amounts are separate fields with no conversion in this class. Filling
        /// LiabilitiesDebit does not change LiabilitiesDebitInCC, and the reverse also holds.
        /// </summary>
        private decimal liabilitiesDebitInCC = decimal.Zero;
        private decimal liabilitiesCreditInCC = decimal.Zero;
        private CommonMstData assetsAccount = new CommonMstData();
        private string assetsAccountName = string.Empty;
        /// <summary>
        /// The assets amounts mirror the liabilities fields one for one and also start at zero.
        /// </summary>
        private decimal assetsBalance = decimal.Zero;
        private decimal assetsDebit = decimal.Zero;
        private decimal assetsCredit = decimal.Zero;
        private decimal assetsDebitInCC = decimal.Zero;
        private decimal assetsCreditInCC = decimal.Zero;
        /// <summary>
        /// Defaults to the local time at construction, including the time of day, until AsAt is
        /// assigned.
        /// </summary>
        private System.DateTime asAt = System.DateTime.Now;
        private decimal liabilitiesBalanceInCC = decimal.Zero;
        private decimal assetsBalanceInCC = decimal.Zero;
        /// <summary>
        /// Starts at 0. The class attaches no meaning to particular values and accepts any int.
        /// </summary>
        private int typeId = 0;
        /// <summary>
        /// Grand totals for each side are stored independently; nothing here adds up the balances
        /// or slot totals to produce them.
        /// </summary>
        private decimal liabilitiesTotal = decimal.Zero;
        private decimal assetsTotal = decimal.Zero;
        private decimal liabilitiesTotalInCC = decimal.Zero;
        private decimal assetsTotalInCC = decimal.Zero;

        /// <summary>
        /// Ten string slots per side, B1 to B10, each starting empty. The slots are individual
        /// fields rather than an array, so a caller picks a slot by property name, and there is no
        /// indexer or count.
        /// </summary>
        private string b1LibAC = string.Empty;
        private string b2LibAC = string.Empty;
        private string b3LibAC = string.Empty;
        private string b4LibAC = string.Empty;
        private string b5LibAC = string.Empty;
        private string b6LibAC = string.Empty;
        private string b7LibAC = string.Empty;
        private string b8LibAC = string.Empty;
        private string b9LibAC = string.Empty;
        private string b10LibAC = string.Empty;

        /// <summary>
        /// Bal amounts for slots B1 to B10, one per Lib slot, starting at zero. Slot n here pairs
        /// with bnLibAC only by its number.
        /// </summary>
        private decimal b1LibBal = decimal.Zero;
        private decimal b2LibBal = decimal.Zero;
        private decimal b3LibBal = decimal.Zero;
        private decimal b4LibBal = decimal.Zero;
        private decimal b5LibBal = decimal.Zero;
        private decimal b6LibBal = decimal.Zero;
        private decimal b7LibBal = decimal.Zero;
        private decimal b8LibBal = decimal.Zero;
        private decimal b9LibBal = decimal.Zero;
        private decimal b10LibBal = decimal.Zero;

        /// <summary>
        /// Tot amounts for the same ten Lib slots, kept separate from the Bal fields and from
        /// liabilitiesTotal.
        /// </summary>
        private decimal b1LibTot = decimal.Zero;
        private decimal b2LibTot = decimal.Zero;
        private decimal b3LibTot = decimal.Zero;
        private decimal b4LibTot = decimal.Zero;
        private decimal b5LibTot = decimal.Zero;
        private decimal b6LibTot = decimal.Zero;
        private decimal b7LibTot = decimal.Zero;
        private decimal b8LibTot = decimal.Zero;
        private decimal b9LibTot = decimal.Zero;
        private decimal b10LibTot = decimal.Zero;

        /// <summary>
        /// The Ass slots repeat the Lib layout: ten account strings, ten Tot amounts and ten Bal
        /// amounts, all starting empty or zero.
        /// </summary>
        private string b1AssAC = string.Empty;
        private string b2AssAC = string.Empty;
        private string b3AssAC = string.Empty;
        private string b4AssAC = string.Empty;
        private string b5AssAC = string.Empty;
        private string b6AssAC = string.Empty;
        private string b7AssAC = string.Empty;
        private string b8AssAC = string.Empty;
        private string b9AssAC = string.Empty;
        private string b10AssAC = string.Empty;

        private decimal b1AssTot = decimal.Zero;
        private decimal b2AssTot = decimal.Zero;
        private decimal b3AssTot = decimal.Zero;
        private decimal b4AssTot = decimal.Zero;
        private decimal b5AssTot = decimal.Zero;
        private decimal b6AssTot = decimal.Zero;
        private decimal b7AssTot = decimal.Zero;
        private decimal b8AssTot = decimal.Zero;
        private decimal b9AssTot = decimal.Zero;
        private decimal b10AssTot = decimal.Zero;

        private decimal b1AssBal = decimal.Zero;
        private decimal b2AssBal = decimal.Zero;
        private decimal b3AssBal = decimal.Zero;
        private decimal b4AssBal = decimal.Zero;
        private decimal b5AssBal = decimal.Zero;
        private decimal b6AssBal = decimal.Zero;
        private decimal b7AssBal = decimal.Zero;
        private decimal b8AssBal = decimal.Zero;
        private decimal b9AssBal = decimal.Zero;
        private decimal b10AssBal = decimal.Zero;

        /// <summary>
        /// The int literal 0 converts implicitly to decimal, so these start at the same value as
        /// decimal.Zero.
        /// </summary>
        private decimal newBalance = 0;
        private decimal oldBalance = 0;
        private bool isBold = false;
        private string parentName = string.Empty;
        /// <summary>
        /// An int rather than a bool: any int may be stored, 0 by default, and the class does not
        /// restrict it to 0 or 1.
        /// </summary>
        private int isAdded = 0;

        /// <summary>
        /// A third account object, distinct from liabilitiesAccount and assetsAccount, that also
        /// starts non-null.
        /// </summary>
        private CommonMstData account = new CommonMstData();

        /// <summary>
        /// Unlike LiabilitiesAccount and AssetsAccount, this account property raises a notification
        /// on assignment.
        /// </summary>
        public CommonMstData Account
        {
            get { return account; }
            set
            {
                account = value;
                FirePropertyChanged("Account");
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
        /// Stores any string, null included. The empty default means an unassigned record has empty
        /// parent text rather than null.
        /// </summary>
        public string ParentName
        {
            get { return parentName; }
            set
            {
                parentName = value;
                FirePropertyChanged("ParentName");
            }
        }

        /// <summary>
        /// Raises IsBold on every assignment, including when the value is unchanged, so a bound
        /// view refreshes even on a repeated false.
        /// </summary>
        public bool IsBold
        {
            get { return isBold; }
            set
            {
                isBold = value;
                FirePropertyChanged("IsBold");
            }
        }

        /// <summary>
        /// NewBalance and OldBalance are independent; neither setter reads or updates the other or
        /// any side balance.
        /// </summary>
        public decimal NewBalance
        {
            get { return newBalance; }
            set
            {
                newBalance = value;
                FirePropertyChanged("NewBalance");
            }
        }

        public decimal OldBalance
        {
            get { return oldBalance; }
            set
            {
                oldBalance = value;
                FirePropertyChanged("OldBalance");
            }
        }

        /// <summary>
        /// Each slot property raises a notification whose name string is written out by hand. The
        /// string must match the property name exactly, or views bound to the property receive no
        /// update.
        /// </summary>
        public string B1LibAC
        {
            get { return b1LibAC; }
            set
            {
                b1LibAC = value;
                FirePropertyChanged("B1LibAC");
            }
        }

        public string B2LibAC
        {
            get { return b2LibAC; }
            set
            {
                b2LibAC = value;
                FirePropertyChanged("B2LibAC");
            }
        }

        public string B3LibAC
        {
            get { return b3LibAC; }
            set
            {
                b3LibAC = value;
                FirePropertyChanged("B3LibAC");
            }
        }

        public string B4LibAC
        {
            get { return b4LibAC; }
            set
            {
                b4LibAC = value;
                FirePropertyChanged("B4LibAC");
            }
        }

        public string B5LibAC
        {
            get { return b5LibAC; }
            set
            {
                b5LibAC = value;
                FirePropertyChanged("B5LibAC");
            }
        }

        public string B6LibAC
        {
            get { return b6LibAC; }
            set
            {
                b6LibAC = value;
                FirePropertyChanged("B6LibAC");
            }
        }

        public string B7LibAC
        {
            get { return b7LibAC; }
            set
            {
                b7LibAC = value;
                FirePropertyChanged("B7LibAC");
            }
        }

        public string B8LibAC
        {
            get { return b8LibAC; }
            set
            {
                b8LibAC = value;
                FirePropertyChanged("B8LibAC");
            }
        }

        public string B9LibAC
        {
            get { return b9LibAC; }
            set
            {
                b9LibAC = value;
                FirePropertyChanged("B9LibAC");
            }
        }

        /// <summary>
        /// B10 is the last slot on the Lib side; there is no further slot to spill into.
        /// </summary>
        public string B10LibAC
        {
            get { return b10LibAC; }
            set
            {
                b10LibAC = value;
                FirePropertyChanged("B10LibAC");
            }
        }

        /// <summary>
        /// Slot Tot setters store the amount as given. A Tot is not derived from the matching Bal,
        /// nor summed into LiabilitiesTotal.
        /// </summary>
        public decimal B1LibTot
        {
            get { return b1LibTot; }
            set
            {
                b1LibTot = value;
                FirePropertyChanged("B1LibTot");
            }
        }

        public decimal B2LibTot
        {
            get { return b2LibTot; }
            set
            {
                b2LibTot = value;
                FirePropertyChanged("B2LibTot");
            }
        }

        public decimal B3LibTot
        {
            get { return b3LibTot; }
            set
            {
                b3LibTot = value;
                FirePropertyChanged("B3LibTot");
            }
        }

        public decimal B4LibTot
        {
            get { return b4LibTot; }
            set
            {
                b4LibTot = value;
                FirePropertyChanged("B4LibTot");
            }
        }

        public decimal B5LibTot
        {
            get { return b5LibTot; }
            set
            {
                b5LibTot = value;
                FirePropertyChanged("B5LibTot");
            }
        }

        public decimal B6LibTot
        {
            get { return b6LibTot; }
            set
            {
                b6LibTot = value;
                FirePropertyChanged("B6LibTot");
            }
        }

        public decimal B7LibTot
        {
            get { return b7LibTot; }
            set
            {
                b7LibTot = value;
                FirePropertyChanged("B7LibTot");
            }
        }

        public decimal B8LibTot
        {
            get { return b8LibTot; }
            set
            {
                b8LibTot = value;
                FirePropertyChanged("B8LibTot");
            }
        }

        public decimal B9LibTot
        {
            get { return b9LibTot; }
            set
            {
                b9LibTot = value;
                FirePropertyChanged("B9LibTot");
            }
        }

        public decimal B10LibTot
        {
            get { return b10LibTot; }
            set
            {
                b10LibTot = value;
                FirePropertyChanged("B10LibTot");
            }
        }

        /// <summary>
        /// Slot Bal amounts are likewise stored as given and raise only their own names.
        /// </summary>
        public decimal B1LibBal
        {
            get { return b1LibBal; }
            set
            {
                b1LibBal = value;
                FirePropertyChanged("B1LibBal");
            }
        }

        public decimal B2LibBal
        {
            get { return b2LibBal; }
            set
            {
                b2LibBal = value;
                FirePropertyChanged("B2LibBal");
            }
        }

        public decimal B3LibBal
        {
            get { return b3LibBal; }
            set
            {
                b3LibBal = value;
                FirePropertyChanged("B3LibBal");
            }
        }

        public decimal B4LibBal
        {
            get { return b4LibBal; }
            set
            {
                b4LibBal = value;
                FirePropertyChanged("B4LibBal");
            }
        }

        public decimal B5LibBal
        {
            get { return b5LibBal; }
            set
            {
                b5LibBal = value;
                FirePropertyChanged("B5LibBal");
            }
        }

        public decimal B6LibBal
        {
            get { return b6LibBal; }
            set
            {
                b6LibBal = value;
                FirePropertyChanged("B6LibBal");
            }
        }

        public decimal B7LibBal
        {
            get { return b7LibBal; }
            set
            {
                b7LibBal = value;
                FirePropertyChanged("B7LibBal");
            }
        }

        public decimal B8LibBal
        {
            get { return b8LibBal; }
            set
            {
                b8LibBal = value;
                FirePropertyChanged("B8LibBal");
            }
        }

        public decimal B9LibBal
        {
            get { return b9LibBal; }
            set
            {
                b9LibBal = value;
                FirePropertyChanged("B9LibBal");
            }
        }

        public decimal B10LibBal
        {
            get { return b10LibBal; }
            set
            {
                b10LibBal = value;
                FirePropertyChanged("B10LibBal");
            }
        }

        /// <summary>
        /// The Ass slots follow the Lib slots exactly: B1AssAC pairs with B1AssTot and B1AssBal
        /// only by number.
        /// </summary>
        public string B1AssAC
        {
            get { return b1AssAC; }
            set
            {
                b1AssAC = value;
                FirePropertyChanged("B1AssAC");
            }
        }

        public string B2AssAC
        {
            get { return b2AssAC; }
            set
            {
                b2AssAC = value;
                FirePropertyChanged("B2AssAC");
            }
        }

        public string B3AssAC
        {
            get { return b3AssAC; }
            set
            {
                b3AssAC = value;
                FirePropertyChanged("B3AssAC");
            }
        }

        public string B4AssAC
        {
            get { return b4AssAC; }
            set
            {
                b4AssAC = value;
                FirePropertyChanged("B4AssAC");
            }
        }

        public string B5AssAC
        {
            get { return b5AssAC; }
            set
            {
                b5AssAC = value;
                FirePropertyChanged("B5AssAC");
            }
        }

        public string B6AssAC
        {
            get { return b6AssAC; }
            set
            {
                b6AssAC = value;
                FirePropertyChanged("B6AssAC");
            }
        }

        public string B7AssAC
        {
            get { return b7AssAC; }
            set
            {
                b7AssAC = value;
                FirePropertyChanged("B7AssAC");
            }
        }

        public string B8AssAC
        {
            get { return b8AssAC; }
            set
            {
                b8AssAC = value;
                FirePropertyChanged("B8AssAC");
            }
        }

        public string B9AssAC
        {
            get { return b9AssAC; }
            set
            {
                b9AssAC = value;
                FirePropertyChanged("B9AssAC");
            }
        }

        public string B10AssAC
        {
            get { return b10AssAC; }
            set
            {
                b10AssAC = value;
                FirePropertyChanged("B10AssAC");
            }
        }

        public decimal B1AssTot
        {
            get { return b1AssTot; }
            set
            {
                b1AssTot = value;
                FirePropertyChanged("B1AssTot");
            }
        }

        public decimal B2AssTot
        {
            get { return b2AssTot; }
            set
            {
                b2AssTot = value;
                FirePropertyChanged("B2AssTot");
            }
        }

        public decimal B3AssTot
        {
            get { return b3AssTot; }
            set
            {
                b3AssTot = value;
                FirePropertyChanged("B3AssTot");
            }
        }

        public decimal B4AssTot
        {
            get { return b4AssTot; }
            set
            {
                b4AssTot = value;
                FirePropertyChanged("B4AssTot");
            }
        }

        public decimal B5AssTot
        {
            get { return b5AssTot; }
            set
            {
                b5AssTot = value;
                FirePropertyChanged("B5AssTot");
            }
        }

        public decimal B6AssTot
        {
            get { return b6AssTot; }
            set
            {
                b6AssTot = value;
                FirePropertyChanged("B6AssTot");
            }
        }

        public decimal B7AssTot
        {
            get { return b7AssTot; }
            set
            {
                b7AssTot = value;
                FirePropertyChanged("B7AssTot");
            }
        }

        public decimal B8AssTot
        {
            get { return b8AssTot; }
            set
            {
                b8AssTot = value;
                FirePropertyChanged("B8AssTot");
            }
        }

        public decimal B9AssTot
        {
            get { return b9AssTot; }
            set
            {
                b9AssTot = value;
                FirePropertyChanged("B9AssTot");
            }
        }

        public decimal B10AssTot
        {
            get { return b10AssTot; }
            set
            {
                b10AssTot = value;
                FirePropertyChanged("B10AssTot");
            }
        }

        /// <summary>
        /// The Ass Bal slots are stored separately from the Ass Tot slots, so setting B1AssTot
        /// leaves B1AssBal at its prior value.
        /// </summary>
        public decimal B1AssBal
        {
            get { return b1AssBal; }
            set
            {
                b1AssBal = value;
                FirePropertyChanged("B1AssBal");
            }
        }

        public decimal B2AssBal
        {
            get { return b2AssBal; }
            set
            {
                b2AssBal = value;
                FirePropertyChanged("B2AssBal");
            }
        }

        public decimal B3AssBal
        {
            get { return b3AssBal; }
            set
            {
                b3AssBal = value;
                FirePropertyChanged("B3AssBal");
            }
        }

        public decimal B4AssBal
        {
            get { return b4AssBal; }
            set
            {
                b4AssBal = value;
                FirePropertyChanged("B4AssBal");
            }
        }

        public decimal B5AssBal
        {
            get { return b5AssBal; }
            set
            {
                b5AssBal = value;
                FirePropertyChanged("B5AssBal");
            }
        }

        public decimal B6AssBal
        {
            get { return b6AssBal; }
            set
            {
                b6AssBal = value;
                FirePropertyChanged("B6AssBal");
            }
        }

        public decimal B7AssBal
        {
            get { return b7AssBal; }
            set
            {
                b7AssBal = value;
                FirePropertyChanged("B7AssBal");
            }
        }

        public decimal B8AssBal
        {
            get { return b8AssBal; }
            set
            {
                b8AssBal = value;
                FirePropertyChanged("B8AssBal");
            }
        }

        public decimal B9AssBal
        {
            get { return b9AssBal; }
            set
            {
                b9AssBal = value;
                FirePropertyChanged("B9AssBal");
            }
        }

        public decimal B10AssBal
        {
            get { return b10AssBal; }
            set
            {
                b10AssBal = value;
                FirePropertyChanged("B10AssBal");
            }
        }

        /// <summary>
        /// Stored InCC total for the liabilities side; setting LiabilitiesTotal does not touch it.
        /// </summary>
        public decimal LiabilitiesTotalInCC
        {
            get { return liabilitiesTotalInCC; }
            set
            {
                liabilitiesTotalInCC = value;
                FirePropertyChanged("LiabilitiesTotalInCC");
            }
        }

        /// <summary>
        /// The assets-side counterpart, equally stored and notified on its own.
        /// </summary>
        public decimal AssetsTotalInCC
        {
            get { return assetsTotalInCC; }
            set
            {
                assetsTotalInCC = value;
                FirePropertyChanged("AssetsTotalInCC");
            }
        }

        /// <summary>
        /// Stored, not computed. A caller that changes LiabilitiesBalance or any B slot amount must
        /// also assign this total itself if the two are to agree.
        /// </summary>
        public decimal LiabilitiesTotal
        {
            get { return liabilitiesTotal; }
            set
            {
                liabilitiesTotal = value;
                FirePropertyChanged("LiabilitiesTotal");
            }
        }

        /// <summary>
        /// Stored on its own; nothing here compares it with LiabilitiesTotal.
        /// </summary>
        public decimal AssetsTotal
        {
            get { return assetsTotal; }
            set
            {
                assetsTotal = value;
                FirePropertyChanged("AssetsTotal");
            }
        }

        /// <summary>
        /// Raises TypeId; the class does not branch on this value anywhere.
        /// </summary>
        public int TypeId
        {
            get { return typeId; }
            set
            {
                typeId = value;
                FirePropertyChanged("TypeId");
            }
        }

        /// <summary>
        /// Stored InCC balance for liabilities; it is not recomputed when LiabilitiesBalance
        /// changes.
        /// </summary>
        public decimal LiabilitiesBalanceInCC
        {
            get { return liabilitiesBalanceInCC; }
            set
            {
                liabilitiesBalanceInCC = value;
                FirePropertyChanged("LiabilitiesBalanceInCC");
            }
        }

        /// <summary>
        /// The assets InCC balance, likewise stored independently of AssetsBalance.
        /// </summary>
        public decimal AssetsBalanceInCC
        {
            get { return assetsBalanceInCC; }
            set
            {
                assetsBalanceInCC = value;
                FirePropertyChanged("AssetsBalanceInCC");
            }
        }

        /// <summary>
        /// Assigning AsAt raises only AsAt; no other property is derived from it.
        /// </summary>
        public System.DateTime AsAt
        {
            get { return asAt; }
            set
            {
                asAt = value;
                FirePropertyChanged("AsAt");
            }
        }
        /// <summary>
        /// Accepts null, and later reads then return null because nothing replaces it.
        /// </summary>
        public PartyMstData Branch
        {
            get { return branch; }
            set
            {
                branch = value;
                FirePropertyChanged("Branch");
            }
        }
        /// <summary>
        /// Has no notification call, so a bound view is not told when the liabilities account
        /// object is replaced. Null is stored as given.
        /// </summary>
        public CommonMstData LiabilitiesAccount
        {
            get { return liabilitiesAccount; }
            set { liabilitiesAccount = value; }
        }
        /// <summary>
        /// Independent of LiabilitiesAccount: assigning one leaves the other unchanged.
        /// </summary>
        public string LiabilitiesAccountName
        {
            get { return liabilitiesAccountName; }
            set
            {
                liabilitiesAccountName = value;
                FirePropertyChanged("LiabilitiesAccountName");
            }
        }
        /// <summary>
        /// Not derived from LiabilitiesDebit and LiabilitiesCredit; the caller sets the balance. A
        /// debit of 100 and a credit of 40 do not yield 60 here unless 60 is assigned.
        /// </summary>
        public decimal LiabilitiesBalance
        {
            get { return liabilitiesBalance; }
            set
            {
                liabilitiesBalance = value;
                FirePropertyChanged("LiabilitiesBalance");
            }
        }
        /// <summary>
        /// Accepts any decimal, negative included, and raises only its own name.
        /// </summary>
        public decimal LiabilitiesDebit
        {
            get { return liabilitiesDebit; }
            set
            {
                liabilitiesDebit = value;
                FirePropertyChanged("LiabilitiesDebit");
            }
        }
        public decimal LiabilitiesCredit
        {
            get { return liabilitiesCredit; }
            set
            {
                liabilitiesCredit = value;
                FirePropertyChanged("LiabilitiesCredit");
            }
        }

        /// <summary>
        /// The InCC debit and credit are stored beside the plain amounts, with no conversion
        /// between them.
        /// </summary>
        public decimal LiabilitiesDebitInCC
        {
            get { return liabilitiesDebitInCC; }
            set
            {
                liabilitiesDebitInCC = value;
                FirePropertyChanged("LiabilitiesDebitInCC");
            }
        }

        public decimal LiabilitiesCreditInCC
        {
            get { return liabilitiesCreditInCC; }
            set
            {
                liabilitiesCreditInCC = value;
                FirePropertyChanged("LiabilitiesCreditInCC");
            }
        }

        /// <summary>
        /// Like LiabilitiesAccount, assigning this raises no PropertyChanged event.
        /// </summary>
        public CommonMstData AssetsAccount
        {
            get { return assetsAccount; }
            set { assetsAccount = value; }
        }

        public string AssetsAccountName
        {
            get { return assetsAccountName; }
            set
            {
                assetsAccountName = value;
                FirePropertyChanged("AssetsAccountName");
            }
        }

        /// <summary>
        /// The assets balance is stored, not derived from AssetsDebit and AssetsCredit.
        /// </summary>
        public decimal AssetsBalance
        {
            get { return assetsBalance; }
            set
            {
                assetsBalance = value;
                FirePropertyChanged("AssetsBalance");
            }
        }

        /// <summary>
        /// A stored amount; this class does not check that it is non-negative, so a negative debit
        /// is kept as given.
        /// </summary>
        public decimal AssetsDebit
        {
            get { return assetsDebit; }
            set
            {
                assetsDebit = value;
                FirePropertyChanged("AssetsDebit");
            }
        }
        public decimal AssetsCredit
        {
            get { return assetsCredit; }
            set
            {
                assetsCredit = value;
                FirePropertyChanged("AssetsCredit");
            }
        }

        /// <summary>
        /// The assets InCC amounts are separate from AssetsDebit and AssetsCredit and raise their
        /// own names.
        /// </summary>
        public decimal AssetsDebitInCC
        {
            get { return assetsDebitInCC; }
            set
            {
                assetsDebitInCC = value;
                FirePropertyChanged("AssetsDebitInCC");
            }
        }

        public decimal AssetsCreditInCC
        {
            get { return assetsCreditInCC; }
            set
            {
                assetsCreditInCC = value;
                FirePropertyChanged("AssetsCreditInCC");
            }
        }



        #region INotifyPropertyChanged Members

        /// <summary>
        /// The event's backing delegate: the combined list of subscribers, or null when there are
        /// none. Add and remove replace it with a new delegate rather than editing it.
        /// </summary>
        private PropertyChangedEventHandler PropertyChangedEvent;
        public event PropertyChangedEventHandler PropertyChanged
        {
            // Lock-free subscribe. It reads the list, builds a combined delegate with value
            // appended, and installs it with Interlocked.CompareExchange only if the field still
            // equals what was read. If another thread swapped the field first, the returned value
            // differs and the loop retries with that newer list. Subscribing the same handler
            // twice adds it twice, so it is then called twice per change.
            add
            {
                PropertyChangedEventHandler _currentPropertyChangedHandler = PropertyChangedEvent;
                PropertyChangedEventHandler _PropertyChangedHandler;
                do
                {
                    _PropertyChangedHandler = _currentPropertyChangedHandler;
                    PropertyChangedEventHandler _newPropertyChangedHandler =
                        (PropertyChangedEventHandler)System.Delegate.Combine(_PropertyChangedHandler, value);
                    _currentPropertyChangedHandler =
                        System.Threading.Interlocked.
                        CompareExchange<PropertyChangedEventHandler>
                        (ref PropertyChangedEvent, _newPropertyChangedHandler, _PropertyChangedHandler);

                } while (_currentPropertyChangedHandler != _PropertyChangedHandler);
            }
            // Mirror of add using Delegate.Remove, which removes the last occurrence of value.
            // Removing a handler that is not subscribed leaves the list as it was, and removing
            // the only one sets the field back to null.
            remove
            {
                PropertyChangedEventHandler _currentPropertyChangedHandler = PropertyChangedEvent;
                PropertyChangedEventHandler _PropertyChangedHandler;
                do
                {
                    _PropertyChangedHandler = _currentPropertyChangedHandler;
                    PropertyChangedEventHandler _newPropertyChangedHandler =
                        (PropertyChangedEventHandler)System.Delegate.Remove(_PropertyChangedHandler, value);
                    _currentPropertyChangedHandler =
                        System.Threading.Interlocked.
                        CompareExchange<PropertyChangedEventHandler>
                        (ref PropertyChangedEvent,
                        _newPropertyChangedHandler,
                        _PropertyChangedHandler);

                } while (_currentPropertyChangedHandler != _PropertyChangedHandler);
            }
        }

        /// <summary>
        /// Raises PropertyChanged with this object as sender. Nothing is raised when no one is
        /// subscribed or when the name is null or empty. Handlers run synchronously on the calling
        /// thread, so a setter returns only after every subscriber has handled the change.
        /// </summary>
        private void FirePropertyChanged(string propertyName)
        {
            if (PropertyChangedEvent != null)
            {
                if (string.IsNullOrEmpty(propertyName) == false)
                {
                    this.PropertyChangedEvent(
                        this,
                        new PropertyChangedEventArgs(propertyName));
                }
            }
        }
        #endregion
    }
}
