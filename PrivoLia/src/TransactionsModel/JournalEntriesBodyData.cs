/*
 * Holds one line of a journal voucher for data binding and keeps its amounts consistent as they
 * are edited. Each property setter stores its value and calls FirePropertyChanges, which raises
 * PropertyChanged and then reacts by name. It reads MECC and ExchangeRate from the owning view
 * model's _headerData: when MECC is 0, Debit or Credit is multiplied by the rate into the InCC
 * amounts; otherwise the InCC amounts are typed in directly. Whenever one side of a line is set
 * above zero, the other side is cleared, and the view model's UpdateFooterData is called.
 * Reference fields that are set to null are replaced with empty objects. Choosing a contra account
 * also fills in its group and, when an option is on, its balance.
 */
using BrivaVio;
using TalleTor.Constants;
using TalleTor.Helpers;
using System;
using System.ComponentModel;
using System.Windows;

namespace PrivoLia.TransactionsModel
{
    /// <summary>
    /// The header re-fires "Debit" and "Credit" on every row through FirePropertyChanges whenever
    /// its exchange rate changes, so the InCC amounts follow the new rate.
    /// </summary>
    public class JournalEntriesBodyData : INotifyPropertyChanged
    {
        public event PropertyChangedEventHandler PropertyChanged = delegate { };
        /// <summary>
        /// Amounts in voucher currency. Setting either one above zero zeroes the other, so at most
        /// one of them is positive after a setter runs.
        /// </summary>
        decimal debit = decimal.Zero;
        decimal credit = decimal.Zero;
        /// <summary>
        /// The InCC pair is derived from Debit or Credit when header MECC is 0. When MECC is 1 it
        /// is entered directly, and setting one side above zero zeroes the other.
        /// </summary>
        decimal debitInCC = decimal.Zero;
        decimal creditInCC = decimal.Zero;

        /// <summary>
        /// Reference fields start non-null so bindings and the Id check on ContraAccount have an
        /// object to read.
        /// </summary>
        private PartyMstData contraAccount = new PartyMstData();
        private CommonMstData executive = new CommonMstData();

        private string lineInfo = string.Empty;
        private string billNo = string.Empty;
        private decimal billAmount = decimal.Zero;
        private DateTime billDate = DateTime.Now;
        private DateTime date = DateTime.Now;
        private DateTime refBillDate = DateTime.Now;

        private CommonMstData voucherType = new CommonMstData();
        private string lrNo = string.Empty;
        private DateTime lrDate = DateTime.Now;
        private string broker = string.Empty;
        private string waybill = string.Empty;
        private string vehicle = string.Empty;
        private string driver = string.Empty;
        private string remarks = string.Empty;

        private PartyMstData party = new PartyMstData();
        private CommonMstData agent = new CommonMstData();
        private CommonMstData transporter = new CommonMstData();
        private string refBillNo = string.Empty;
        private DateTime dueDate = DateTime.Now;
        private PartyMstData account = new PartyMstData();
        private CommonMstData currency = new CommonMstData();
        private decimal balance = decimal.Zero;
        private decimal balanceInCC = decimal.Zero;
        private decimal balancePerCurrentExchangeRate = decimal.Zero;
        private decimal exchangeFluctuation = decimal.Zero;
        private PartyMstData branch = new PartyMstData();

        /// <summary>
        /// Filled only by the "ContraAccount" handler, from the chosen account's group name and
        /// balance.
        /// </summary>
        private string contraAccountGroup = string.Empty;
        private decimal contraAccountBalance = decimal.Zero;

        /// <summary>
        /// Owning view model. It supplies _headerData.MECC and _headerData.ExchangeRate and
        /// receives UpdateFooterData calls after amount changes.
        /// </summary>
        private JournalEntriesViewModel _viewModel;
        private long bodyPendingId = 0;

        /// <summary>
        /// The view model, with its _headerData, must be in place before any amount is set, because
        /// the amount handlers dereference it.
        /// </summary>
        public JournalEntriesBodyData(JournalEntriesViewModel viewModel)
        {
            _viewModel = viewModel;
        }

        public long BodyPendingId {
            get
            {
                return bodyPendingId;
            }
            set
            {
                bodyPendingId = value;
                FirePropertyChanges("BodyPendingId");
            }
        }

        public decimal ContraAccountBalance {
            get
            {
                return contraAccountBalance;
            }
            set
            {
                contraAccountBalance = value;
                FirePropertyChanges("ContraAccountBalance");
            }
        }

        public string ContraAccountGroup {
            get
            {
                return contraAccountGroup;
            }
            set
            {
                contraAccountGroup = value;
                FirePropertyChanges("ContraAccountGroup");
            }
        }

        public PartyMstData Branch {
            get
            {
                return branch;
            }
            set
            {
                branch = value;
                FirePropertyChanges("Branch");
            }
        }

        public decimal ExchangeFluctuation {
            get
            {
                return exchangeFluctuation;
            }
            set
            {
                exchangeFluctuation = value;
                FirePropertyChanges("ExchangeFluctuation");
            }
        }

        public decimal BalancePerCurrentExchangeRate {
            get
            {
                return balancePerCurrentExchangeRate;
            }
            set
            {
                balancePerCurrentExchangeRate = value;
                FirePropertyChanges("BalancePerCurrentExchangeRate");
            }
        }

        public decimal BalanceInCC {
            get
            {
                return balanceInCC;
            }
            set
            {
                balanceInCC = value;
                FirePropertyChanges("BalanceInCC");
            }
        }

        public decimal Balance {
            get
            {
                return balance;
            }
            set
            {
                balance = value;
                FirePropertyChanges("Balance");
            }
        }

        public CommonMstData Currency {
            get
            {
                return currency;
            }
            set
            {
                currency = value;
                FirePropertyChanges("Currency");
            }
        }

        public DateTime DueDate {
            get
            {
                return dueDate;
            }
            set
            {
                dueDate = value;
                FirePropertyChanges("DueDate");
            }
        }

        public string Remarks {
            get
            {
                return remarks;
            }
            set
            {
                remarks = value;
                FirePropertyChanges("Remarks");
            }
        }

        public string Driver {
            get
            {
                return driver;
            }
            set
            {
                driver = value;
                FirePropertyChanges("Driver");
            }
        }

        public string Vehicle {
            get
            {
                return vehicle;
            }
            set
            {
                vehicle = value;
                FirePropertyChanges("Vehicle");
            }
        }

        public string Waybill {
            get
            {
                return waybill;
            }
            set
            {
                waybill = value;
                FirePropertyChanges("Waybill");
            }
        }

        public string Broker {
            get
            {
                return broker;
            }
            set
            {
                broker = value;
                FirePropertyChanges("Broker");
            }
        }

        public DateTime LRDate {
            get
            {
                return lrDate;
            }
            set
            {
                lrDate = value;
                FirePropertyChanges("LRDate");
            }
        }

        public string LRNo {
            get
            {
                return lrNo;
            }
            set
            {
                lrNo = value;
                FirePropertyChanges("LRNo");
            }
        }

        public CommonMstData VoucherType { 
            get
            {
                return voucherType;
            }
            set
            {
                voucherType = value;
                FirePropertyChanges("VoucherType");
            }
        }

        public DateTime Date {
            get
            {
                return date;
            }
            set
            {
                date = value;
                FirePropertyChanges("Date");
            }
        }

        /// <summary>
        /// Computed on every read. Setting Date raises only "Date", so a binding to this name is
        /// not told to refresh.
        /// </summary>
        public string DateAsString {
            get
            {
                return date.ToString("yyyy-MM-dd");
            }
        }

        public DateTime RefBillDate {
            get
            {
                return refBillDate;
            }
            set
            {
                refBillDate = value;
                FirePropertyChanges("RefBillDate");
            }
        }

        public string RefBillNo {
            get
            {
                return refBillNo;
            }
            set
            {
                refBillNo = value;
                FirePropertyChanges("RefBillNo");
            }
        }

        public string RefBillDateAsString {
            get
            {
                return refBillDate.ToString("yyyy-MM-dd");
            }
        }

        public PartyMstData Account {
            get
            {
                return account;
            }
            set
            {
                account = value;
                FirePropertyChanges("Account");
            }
        }

        public CommonMstData Agent {
            get
            {
                return agent;
            }
            set
            {
                agent = value;
                FirePropertyChanges("Agent");
            }
        }

        public CommonMstData Transporter {
            get
            {
                return transporter;
            }
            set
            {
                transporter = value;
                FirePropertyChanges("Transporter");
            }
        }

        public DateTime BillDate {
            get
            {
                return billDate;
            }
            set
            {
                billDate = value;
                FirePropertyChanges("BillDate");
            }
        }

        public string BillDateAsString {
            get
            {
                return billDate.ToString("yyyy-MM-dd");
            }
        }

        /// <summary>
        /// Three text forms of BillDate, day-month-year, month-day-year and year-month-day. The
        /// last gives the same string as BillDateAsString.
        /// </summary>
        public string BillDateAsddMMyyyy {
            get
            {
                return billDate.ToString("dd-MM-yyyy");
            }
        }
        public string BillDateAsMMddyyyy {
            get
            {
                return billDate.ToString("MM-dd-yyyy");
            }
        }
        public string BillDateAsyyyyMMdd {
            get
            {
                return billDate.ToString("yyyy-MM-dd");
            }
        }

        public string BillNo {
            get
            {
                return billNo;
            }
            set
            {
                billNo = value;
                FirePropertyChanges("BillNo");
            }
        }

        public decimal BillAmount {
            get
            {
                return billAmount;
            }
            set
            {
                billAmount = value;
                FirePropertyChanges("BillAmount");
            }
        }

        /// <summary>
        /// Plain auto-property: assigning it raises no PropertyChanged and runs no handler.
        /// </summary>
        public int RNo { get; set; }

        public decimal DebitInCC {
            get
            {
                return debitInCC;
            }
            set
            {
                debitInCC = value;
                FirePropertyChanges("DebitInCC");
            }
        }

        public decimal CreditInCC {
            get
            {
                return creditInCC;
            }
            set
            {
                creditInCC = value;
                FirePropertyChanges("CreditInCC");
            }
        }

        public PartyMstData ContraAccount {
            get
            {
                return contraAccount;
            }
            set
            {
                contraAccount = value;
                FirePropertyChanges("ContraAccount");
            }
        }

        public CommonMstData Executive {
            get
            {
                return executive;
            }
            set
            {
                executive = value;
                FirePropertyChanges("Executive");
            }
        }

        public decimal Debit {
            get
            {
                return debit;
            }
            set
            {
                debit = value;
                FirePropertyChanges("Debit");
            }
        }

        public decimal Credit {
            get
            {
                return credit;
            }
            set
            {
                credit = value;
                FirePropertyChanges("Credit");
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
                FirePropertyChanges("LineInfo");
            }
        }

        /// <summary>
        /// Raises PropertyChanged and then applies the rules for the named property. Setters called
        /// from inside it fire this method again, so one edit can cascade; for example, a positive
        /// Debit under MECC 0 sets Credit, which runs the "Credit" branch. The whole body runs
        /// inside a try. Any exception, including one from UpdateFooterData or the balance lookup,
        /// is shown in a message box rather than passed back to the setter.
        /// </summary>
        public void FirePropertyChanges(string propertyName)
        {
            try
            {
                if (PropertyChanged != null)
                {
                    if (!string.IsNullOrEmpty(propertyName))
                    {
                        PropertyChanged(this, new PropertyChangedEventArgs(propertyName));

                        // The "Debit" and "Credit" branches mirror each other, and both end by
                        // refreshing the footer whatever MECC is.
                        if (propertyName == "Debit")
                        {
                            // With MECC 0 the InCC amount is always derived. For example, a Debit
                            // of 100 at ExchangeRate 1.5 gives DebitInCC 150, and Credit and
                            // CreditInCC both become 0.
                            if (_viewModel._headerData.MECC == 0)
                            {
                                if (debit > decimal.Zero)
                                {
                                    DebitInCC = Debit * _viewModel._headerData.ExchangeRate;
                                    // Setting Credit to zero fires the "Credit" branch, which sets
                                    // CreditInCC to 0 and calls UpdateFooterData. The footer is
                                    // therefore refreshed more than once for a single debit edit.
                                    Credit = decimal.Zero;
                                    CreditInCC = decimal.Zero;
                                }
                                else
                                    DebitInCC = decimal.Zero;
                            }
                            else
                            {
                                // For any non-zero MECC only the opposite voucher-currency amount
                                // is cleared. DebitInCC is left as entered.
                                if (debit > decimal.Zero)
                                {
                                    Credit = decimal.Zero;
                                }
                            }
                            // Runs after the cascade above, so the footer sees the final values of
                            // this row.
                            _viewModel.UpdateFooterData();
                        }
                        else if (propertyName == "Credit")
                        {
                            if (_viewModel._headerData.MECC == 0)
                            {
                                // Same rule as for debit. A Credit of 40 at rate 2 gives
                                // CreditInCC 80, and Debit and DebitInCC become 0.
                                if (credit > decimal.Zero)
                                {
                                    CreditInCC = Credit * _viewModel._headerData.ExchangeRate;
                                    Debit = decimal.Zero;
                                    DebitInCC = decimal.Zero;
                                }
                                else
                                    CreditInCC = decimal.Zero;
                            }
                            else
                            {
                                // With non-zero MECC a positive credit only zeroes Debit, which
                                // fires the "Debit" branch and its own footer refresh.
                                if (credit > decimal.Zero)
                                    Debit = decimal.Zero;
                            }
                            _viewModel.UpdateFooterData();
                        }
                        else if (propertyName == "DebitInCC")
                        {
                            // Directly entered InCC amounts are handled only when MECC is exactly
                            // 1. Under MECC 0 they are outputs of the Debit and Credit branches,
                            // so these branches do nothing there.
                            if (_viewModel._headerData.MECC == 1)
                            {
                                if (debitInCC > decimal.Zero)
                                    CreditInCC = decimal.Zero;

                                // The footer is refreshed here even when the value is zero,
                                // because the totals change either way.
                                _viewModel.UpdateFooterData();
                            }
                        }
                        else if (propertyName == "CreditInCC")
                        {
                            if (_viewModel._headerData.MECC == 1)
                            {
                                if (creditInCC > decimal.Zero)
                                    DebitInCC = decimal.Zero;

                                _viewModel.UpdateFooterData();
                            }
                        }
                        else if (propertyName == "Executive")
                        {
                            // Replacing null goes back through the setter, which fires this branch
                            // once more with a non-null value and then stops.
                            if (Executive == null)
                            {
                                Executive = new CommonMstData();
                            }
                        }
                        else if (propertyName == "ContraAccount")
                        {
                            if (ContraAccount == null)
                            {
                                ContraAccount = new PartyMstData();
                            }
                            // An Id above 0 marks a chosen account. Anything else, including the
                            // new empty object put in place of null just above, clears the group
                            // and balance.
                            if (ContraAccount.BaseData.Id > 0)
                            {
                                ContraAccountGroup = ContraAccount.BaseData.Group.Name;
                                // The balance is looked up only while this login option is on.
                                // When it is off, ContraAccountBalance keeps whatever it last
                                // held.
                                if (LoginUserOptions.ShowAccountBalancesInFinanceModule)
                                {
                                    MasterPropertiesHelper masterPropertiesHelper = new MasterPropertiesHelper();
                                    ContraAccountBalance = masterPropertiesHelper.GetAccountBalanceData(ContraAccount.BaseData.Id);
                                }
                            }
                            else
                            {
                                ContraAccountGroup = string.Empty;
                                ContraAccountBalance = Decimal.Zero;
                            }
                        }
                        else if (propertyName == "VoucherType")
                        {
                            if (VoucherType == null)
                            {
                                VoucherType = new CommonMstData();
                            }
                        }
                        else if (propertyName == "Agent")
                        {
                            if (Agent == null)
                            {
                                Agent = new CommonMstData();
                            }
                        }
                        else if (propertyName == "Transporter")
                        {
                            if (Transporter == null)
                            {
                                Transporter = new CommonMstData();
                            }
                        }
                        else if (propertyName == "Branch")
                        {
                            if (Branch == null)
                            {
                                Branch = new PartyMstData();
                            }
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                // Errors go to a modal message box and are not rethrown, so the property keeps the
                // value already stored by its setter.
                DataLibCustomMessageBox dataLibCustomMessageBox = new DataLibCustomMessageBox(MessageType.Error, ex.Message);
                dataLibCustomMessageBox.ShowDialog();
            }
        }
    }
}
