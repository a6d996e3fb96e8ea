/*
 * Holds one auto-finance agreement record for data binding: customer, account, date and amount
 * fields whose setters mostly raise PropertyChanged through FirePropertyChanged. After raising the
 * event, FirePropertyChanged applies follow-up rules keyed on the property name. Null object
 * values and a null agreement number are swapped for empty ones. Interest and HirerReceivable are
 * recomputed from InterestRate and AmountGiven, and FinalPaymentDate is set to the finance date
 * when Installments is 0. When the record is built with a receipts view model, setting AP or
 * APOnAgNo re-runs the per-row calculations of that view model's receipt lists.
 */
using TalleTor.Constants;
using System;
using System.ComponentModel;
using System.Linq;

namespace CalneRio.FinMgmtModel
{
   public class AutoFinanceAgrementData:INotifyPropertyChanged
    {
        /// <summary>
        /// Date and the other DateTime fields start at the moment of construction rather than a
        /// blank value, so an unset date still formats to a real day in the string getters below.
        /// </summary>
        DateTime date = DateTime.Now;
        /// <summary>
        /// Object-valued fields start as empty instances. Branch, Executive, HirerName,
        /// CashAccount, HirerAccount and PaymentAccount also have a null rule in
        /// FirePropertyChanged that keeps them non-null. Agent, Member, FinanceType,
        /// InterestAccount and FinanceAccount only start non-null and can still be set to null.
        /// </summary>
        PartyMstData branch = new PartyMstData();
        CommonMstData executive = new CommonMstData();
        string agreementNo = String.Empty;
        CommonMstData agent = new CommonMstData();
        PartyMstData interestAccount = new PartyMstData();
        PartyMstData hirerAccount = new PartyMstData();
        PartyMstData cashAccount = new PartyMstData();
        PartyMstData paymentAccount = new PartyMstData();
        DateTime installmentdate = DateTime.Now;
        CommonMstData member = new CommonMstData();
        CommonMstData financeType = new CommonMstData();
        CommonMstData hirerName = new CommonMstData();
        int age = 0;
        String fatherName = String.Empty;
        String firmName = String.Empty;
        String address1 = String.Empty;
        String address2 = String.Empty;
        String city = String.Empty;
        String pin = String.Empty;
        String phone = String.Empty;
        String mobile = String.Empty;
        String strFinanceDate = String.Empty;
        String strFinanceDueDate = String.Empty;
        String businessType = String.Empty;
        decimal balanceAmount = 0;
        decimal paidAmount = 0;
        String imagePath = String.Empty;
        String altMobile = String.Empty;
        decimal amountGiven = 0;
        decimal billValue = 0;
        decimal payment = 0;
        decimal totalAmountGiven = 0;
        decimal totalAmount = 0;
        decimal principalAmount = 00;
        decimal interestRate = 0;
        int installments = 0;
        decimal interest = 0;
        decimal paidInterest = 0;
        decimal totalInterest = 0;
        decimal totalPaidInterest = 0;
        decimal hirerReceivable = 0;
        decimal extraAmount = 0;
        decimal penality = 0;
        decimal totalInstallmentAmountPaid = 0;
        decimal amountPaid = 0;
        /// <summary>
        /// The three pending-installment counts are only stored here; nothing in this class
        /// computes or checks them.
        /// </summary>
        int getCurrentDatePendingInstallments = 0;
        int getAsAtDatePendingInstallments = 0;
        int getAllPendingInstallments = 0;
        /// <summary>
        /// aP and aPOnAgNo are switches read by FirePropertyChanged. A value of 1 selects the
        /// allocation calculation and any other value selects the plain amount calculation, each
        /// over a different row list of the view model.
        /// </summary>
        int aP = 0;
        String lastVNo = String.Empty;
        int multiple = 0;
        PartyMstData financeAccount = new PartyMstData();
        DateTime financeDate = DateTime.Now;
        DateTime financeDueDate = DateTime.Now;
        DateTime finalPaymentDate = DateTime.Now;
        String remarks = String.Empty;
        String lineInfo = String.Empty;
        int manualVoucher = 0;
        int aPOnAgNo = 0;
        String currentFinanceDate = String.Empty;
        long againestTransId = 0;
        String address3 = String.Empty;
        /// <summary>
        /// The three voucher members are auto-properties, so they raise no change event. They start
        /// null, unlike the string fields above, which start empty.
        /// </summary>
        public String VoucherSeries { get; set; }
        public int VoucherNo { get; set; }
        public String VoucherSeriesNo { get; set; }
        /// <summary>
        /// Starts with a no-op handler that outside code holds no reference to and so cannot
        /// remove, and nothing in the class clears it. The null check in FirePropertyChanged
        /// therefore passes, and the follow-up rules run even when no view subscribes.
        /// </summary>
        public event PropertyChangedEventHandler PropertyChanged = (i, x) => { };
        /// <summary>
        /// Receipts view model whose row lists the AP and APOnAgNo rules recalculate; only the
        /// second constructor sets it.
        /// </summary>
        private AutoFinanceReceiptsViewModel _viewModel;
        /// <summary>
        /// With this constructor _viewModel stays null, so setting AP or APOnAgNo refreshes no
        /// rows.
        /// </summary>
        public AutoFinanceAgrementData() { }

        /// <summary>
        /// Use this constructor when the AP and APOnAgNo switches should drive recalculation of the
        /// view model's receipt rows.
        /// </summary>
        public AutoFinanceAgrementData(AutoFinanceReceiptsViewModel viewModel)
        {
            _viewModel = viewModel;
        }

        /// <summary>
        /// Setting this to 1 re-runs CalculateAllocatePropanality on each row of the view model's
        /// agreement-number receipt list. Any other value, 0 included, re-runs CalculatingAmounts
        /// instead. Assigning the same value again repeats the work, because the setter does not
        /// compare old and new values.
        /// </summary>
        public int APOnAgNo
        {
            get { return aPOnAgNo; }
            set { aPOnAgNo = value; FirePropertyChanged("APOnAgNo"); }
        }
        public int ManualVoucher
        {
            get { return manualVoucher; }
            set { manualVoucher = value; FirePropertyChanged("ManualVoucher"); }
        }
        public int Multiple
        {
            get { return multiple; }
            set { multiple = value; FirePropertyChanged("Multiple"); }
        }

        public String LastVNo
        {
            get { return lastVNo; }
            set { lastVNo = value; FirePropertyChanged("LastVNo"); }
        }

        /// <summary>
        /// Same switch as APOnAgNo, but it drives the view model's _bodyDataSource rows.
        /// </summary>
        public int AP
        {
            get { return aP; }
            set { aP = value; FirePropertyChanged("AP"); }
        }

        public decimal AmountPaid
        {
            get { return amountPaid; }
            set { amountPaid = value; FirePropertyChanged("AmountPaid"); }
        }

        public decimal TotalInstallmentAmountPaid
        {
            get { return totalInstallmentAmountPaid; }
            set { totalInstallmentAmountPaid = value; FirePropertyChanged("TotalInstallmentAmountPaid"); }
        }
        public int GetCurrentDatePendingInstallments
        {
            get { return getCurrentDatePendingInstallments; }
            set { getCurrentDatePendingInstallments = value; FirePropertyChanged("GetCurrentDatePendingInstallments"); }
        }

        public int GetAsAtDatePendingInstallments
        {
            get { return getAsAtDatePendingInstallments; }
            set { getAsAtDatePendingInstallments = value; FirePropertyChanged("GetAsAtDatePendingInstallments"); }
        }

        public int GetAllPendingInstallments
        {
            get { return getAllPendingInstallments; }
            set { getAllPendingInstallments = value; FirePropertyChanged("GetAllPendingInstallments"); }
        }
        public decimal Penality
        {
            get { return penality; }
            set { penality = value; FirePropertyChanged("Penality"); }
        }

        /// <summary>
        /// These getters format the stored date field with literal dashes. Setting Date raises only
        /// "Date", so no change event is raised under these names or under DateAsString.
        /// </summary>
        public String DateAsyyyyMMdd
        {
            get { return date.ToString("yyyy-MM-dd"); }
        }

        public String DateAsddMMyyyy
        {
            get { return date.ToString("dd-MM-yyyy"); }
        }

        public String DateAsMMddyyyy
        {
            get { return date.ToString("MM-dd-yyyy"); }
        }

        public decimal ExtraAmount
        {
            get { return extraAmount; }
            set { extraAmount = value; FirePropertyChanged("ExtraAmount"); }
        }

        public decimal HirerReceivable
        {
            get { return hirerReceivable; }
            set { hirerReceivable = value; FirePropertyChanged("HirerReceivable"); }
        }

        public PartyMstData CashAccount
        {
            get { return cashAccount; }
            set { cashAccount = value; FirePropertyChanged("CashAccount"); }
        }

        /// <summary>
        /// Unlike most setters here, ImagePath raises no change event.
        /// </summary>
        public String ImagePath
        {
            get { return imagePath; }
            set { imagePath = value;  }
        }

        public DateTime Date
        {
            get { return date; }
            set { date = value; FirePropertyChanged("Date"); }
        }

        public String DateAsString
        {
            get { return Date.ToString("yyyy-MM-dd"); }
        }

        public String InstallmentDateAsyyyyMMdd
        {
            get { return installmentdate.ToString("yyyy-MM-dd"); }
        }

        /// <summary>
        /// StrFinanceDate, StrFinanceDueDate and CurrentFinanceDate are free strings kept apart
        /// from the FinanceDate and FinanceDueDate values, so setting one side does not update the
        /// other.
        /// </summary>
        public String StrFinanceDate
        {
            get { return strFinanceDate; }
            set { strFinanceDate = value; FirePropertyChanged("StrFinanceDate"); }
        }

        public String CurrentFinanceDate
        {
            get { return currentFinanceDate; }
            set { currentFinanceDate = value; FirePropertyChanged("CurrentFinanceDate"); }
        }

        public String StrFinanceDueDate
        {
            get { return strFinanceDueDate; }
            set { strFinanceDueDate = value; FirePropertyChanged("StrFinanceDueDate"); }
        }

        public PartyMstData PaymentAccount
        {
            get { return paymentAccount; }
            set { paymentAccount = value; FirePropertyChanged("PaymentAccount"); }
        }

        public PartyMstData HirerAccount
        {
            get { return hirerAccount; }
            set { hirerAccount = value; FirePropertyChanged("HirerAccount"); }
        }

        public DateTime Installmentdate
        {
            get { return installmentdate; }
            set { installmentdate = value; FirePropertyChanged("Installmentdate"); }
        }

        /// <summary>
        /// FirePropertyChanged undoes an assignment of null here: the event fires once with null,
        /// then the setter runs again with a new empty PartyMstData and fires a second time.
        /// Executive, HirerName and the cash, hirer and payment accounts behave the same way.
        /// </summary>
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

        /// <summary>
        /// A null agreement number is replaced by an empty string in the same two-event way, so
        /// readers see empty text instead of null.
        /// </summary>
        public String AgreementNo
        {
            get { return agreementNo; }
            set { agreementNo = value; FirePropertyChanged("AgreementNo"); }
        }

        public long AgainestTransId
        {
            get { return againestTransId; }
            set { againestTransId = value; FirePropertyChanged("AgainestTransId"); }
        }

        public CommonMstData Agent
        {
            get { return agent; }
            set { agent = value; FirePropertyChanged("Agent"); }
        }

        public CommonMstData Member
        {
            get { return member; }
            set { member = value; FirePropertyChanged("Member"); }
        }

        public CommonMstData FinanceType
        {
            get { return financeType; }
            set { financeType = value; FirePropertyChanged("FinanceType"); }
        }

        public CommonMstData HirerName
        {
            get { return hirerName; }
            set { hirerName = value; FirePropertyChanged("HirerName"); }
        }

        public int Age
        {
            get { return age; }
            set { age = value; FirePropertyChanged("Age"); }
        }

        /// <summary>
        /// PrincipalAmount raises no change event, and no rule in this class reads it.
        /// </summary>
        public decimal PrincipalAmount
        {
            get { return principalAmount; }
            set { principalAmount = value; }
        }
        public decimal PaidAmount
        {
            get { return paidAmount; }
            set { paidAmount = value; FirePropertyChanged("PaidAmount"); }
        }
        public decimal TotalAmount
        {
            get { return totalAmount; }
            set { totalAmount = value; FirePropertyChanged("TotalAmount"); }
        }
        public decimal Payment
        {
            get { return payment; }
            set { payment = value; FirePropertyChanged("Payment"); }
        }
        public decimal PaidInterest
        {
            get { return paidInterest; }
            set { paidInterest = value; FirePropertyChanged("PaidInterest"); }
        }
        public decimal TotalPaidInterest
        {
            get { return totalPaidInterest; }
            set { totalPaidInterest = value; FirePropertyChanged("TotalPaidInterest"); }
        }

        public String FatherName
        {
            get { return fatherName; }
            set { fatherName = value; FirePropertyChanged("FatherName"); }
        }
        public String FirmName
        {
            get { return firmName; }
            set { firmName = value; FirePropertyChanged("FirmName"); }
        }

        public String Address1
        {
            get { return address1; }
            set { address1 = value; FirePropertyChanged("Address1"); }
        }

        public String Address2
        {
            get { return address2; }
            set { address2 = value; FirePropertyChanged("Address2"); }
        }
        public String Address3
        {
            get { return address3; }
            set { address3 = value; FirePropertyChanged("Address3"); }
        }

        public String City
        {
            get { return city; }
            set { city = value; FirePropertyChanged("City"); }
        }

        public String PIN
        {
            get { return pin; }
            set { pin = value; FirePropertyChanged("PIN"); }
        }

        public String Phone
        {
            get { return phone; }
            set { phone = value; FirePropertyChanged("Phone"); }
        }
        public String BusinessType
        {
            get { return businessType; }
            set { businessType = value; FirePropertyChanged("BusinessType"); }
        }
        /// <summary>
        /// Setting AmountGiven triggers the rule in FirePropertyChanged that either rebuilds
        /// Interest and HirerReceivable or sets both to 0.
        /// </summary>
        public decimal AmountGiven
        {
            get { return amountGiven; }
            set { amountGiven = value; FirePropertyChanged("AmountGiven"); }
        }

        public decimal BillValue
        {
            get { return billValue; }
            set { billValue = value; FirePropertyChanged("BillValue"); }
        }

        public decimal TotalAmountGiven
        {
            get { return totalAmountGiven; }
            set { totalAmountGiven = value; FirePropertyChanged("TotalAmountGiven"); }
        }

        /// <summary>
        /// Setting InterestRate recomputes Interest and HirerReceivable only when Interest is
        /// already above 0 and AmountGiven is above 0. Otherwise a rate of 0 copies AmountGiven
        /// into HirerReceivable, and a positive rate with Interest still at 0 changes nothing.
        /// </summary>
        public decimal InterestRate
        {
            get { return interestRate; }
            set { interestRate = value; FirePropertyChanged("InterestRate"); }
        }

        public decimal TotalInterest
        {
            get { return totalInterest; }
            set { totalInterest = value; FirePropertyChanged("TotalInterest"); }
        }

        /// <summary>
        /// Interest and HirerReceivable have no follow-up rule, so writes from the InterestRate and
        /// AmountGiven rules end after one event each.
        /// </summary>
        public decimal Interest
        {
            get { return interest; }
            set { interest = value; FirePropertyChanged("Interest"); }
        }
        public decimal BalanceAmount
        {
            get { return balanceAmount; }
            set { balanceAmount = value; FirePropertyChanged("BalanceAmount"); }
        }
        /// <summary>
        /// Setting Installments to 0 copies the finance date into FinalPaymentDate through the rule
        /// in FirePropertyChanged.
        /// </summary>
        public int Installments
        {
            get { return installments; }
            set { installments = value; FirePropertyChanged("Installments"); }
        }

        public String Mobile
        {
            get { return mobile; }
            set { mobile = value; FirePropertyChanged("Mobile"); }
        }

        public String AltMobile
        {
            get { return altMobile; }
            set { altMobile = value; FirePropertyChanged("AltMobile"); }
        }

        public PartyMstData InterestAccount
        {
            get { return interestAccount; }
            set { interestAccount = value; FirePropertyChanged("InterestAccount"); }
        }

        public PartyMstData FinanceAccount
        {
            get { return financeAccount; }
            set { financeAccount = value; FirePropertyChanged("FinanceAccount"); }
        }
        public DateTime FinanceDate
        {
            get { return financeDate; }
            set { financeDate = value; FirePropertyChanged("FinanceDate"); }
        }
        public DateTime FinanceDueDate
        {
            get { return financeDueDate; }
            set { financeDueDate = value; FirePropertyChanged("FinanceDueDate"); }
        }

        /// <summary>
        /// FinanceDateAsString and FinanceDueDateAsString read the DateTime properties, not the
        /// Str* strings.
        /// </summary>
        public String FinanceDateAsString
        {
            get { return FinanceDate.ToString("yyyy-MM-dd"); }
        }

        public String FinanceDueDateAsString
        {
            get { return FinanceDueDate.ToString("yyyy-MM-dd"); }
        }

       

        

        public DateTime FinalPaymentDate
        {
            get { return finalPaymentDate; }
            set { finalPaymentDate = value; FirePropertyChanged("FinalPaymentDate"); }
        }

        public String FinalPaymentDateAsString
        {
            get { return FinalPaymentDate.ToString("yyyy-MM-dd"); }
        }

        public String Remarks
        {
            get { return remarks; }
            set { remarks = value; FirePropertyChanged("Remarks"); }
        }

        public String LineInfo
        {
            get { return lineInfo; }
            set { lineInfo = value; FirePropertyChanged("LineInfo"); }
        }

        /// <summary>
        /// Raises PropertyChanged for a non-empty name, then applies the rule for that name. A rule
        /// that assigns a property goes back through that property's setter and so calls this
        /// method again. Each chain stops after one step, because the replacement is non-null or
        /// the target property has no rule of its own. A null or empty name raises nothing and
        /// matches no rule.
        /// </summary>
        private void FirePropertyChanged(string propertyName)
        {
            if (PropertyChanged != null)
            {
                if (!String.IsNullOrEmpty(propertyName))
                    PropertyChanged(this, new PropertyChangedEventArgs(propertyName));

                if (propertyName == "HirerName")
                {
                    if (HirerName == null)
                        HirerName = new CommonMstData();
                }
                else if (propertyName == "Branch")
                {
                    if (Branch == null)
                        Branch = new PartyMstData();
                }

                else if (propertyName == "Installments")
                {
                    // Reads the financeDate field at this moment, so a later FinanceDate change
                    // does not move FinalPaymentDate again. Any other Installments value leaves
                    // FinalPaymentDate unchanged.
                    if (Installments == 0)
                        FinalPaymentDate = financeDate;
                }
                else if (propertyName == "Executive")
                {
                    if (Executive == null)
                        Executive = new CommonMstData();
                }
                else if (propertyName == "CashAccount")
                {
                    if (CashAccount == null)
                        CashAccount = new PartyMstData();
                }
                else if (propertyName == "HirerAccount")
                {
                    if (HirerAccount == null)
                        HirerAccount = new PartyMstData();
                }
                else if (propertyName == "PaymentAccount")
                {
                    if (PaymentAccount == null)
                        PaymentAccount = new PartyMstData();
                }
                else if (propertyName == "AgreementNo")
                {
                    if (AgreementNo == null)
                        AgreementNo = String.Empty;
                }
                else if (propertyName == "InterestRate")
                {
                    if (Interest > 0&&AmountGiven>0)
                    {
                        // Interest is recomputed first and HirerReceivable then uses the new value,
                        // so swapping these two lines changes the result. Example: AmountGiven 10000
                        // and rate 12 give Interest 1200, then HirerReceivable 8800. Interest has no
                        // rule of its own, so setting it does not recurse.
                        Interest = interestRate * amountGiven / 100;
                        HirerReceivable = amountGiven - interest;
                    }
                    else if (InterestRate == 0)
                    {
                        // Reached when the guard above fails and the rate is 0. HirerReceivable
                        // becomes the full AmountGiven and Interest keeps its value. Example:
                        // AmountGiven 5000 with rate 0 gives HirerReceivable 5000.
                        HirerReceivable = AmountGiven;
                    }
                }
                else if (propertyName == "APOnAgNo" && _viewModel != null)
                {
                    // When no view model was given, this branch is skipped and no later name
                    // matches, so the switch value is only stored.
                    if (APOnAgNo == 1)
                    {
                        // A null or empty list is skipped, so the switch can be set before any
                        // rows are loaded.
                        if (_viewModel._financeReceiptsOnAgNoBodyDataSource != null && _viewModel._financeReceiptsOnAgNoBodyDataSource.Count > 0)
                        {
                            // Select is lazy, and the trailing ToList forces it to run over every
                            // row; without ToList none of the calculations would run. The built
                            // list is discarded, so only the calls' side effects matter.
                            _viewModel._financeReceiptsOnAgNoBodyDataSource.Select(x =>
                            {
                                x.CalculateAllocatePropanality();
                                return x;
                            }).ToList();
                        }
                    }
                    else
                    {
                        if (_viewModel._financeReceiptsOnAgNoBodyDataSource != null && _viewModel._financeReceiptsOnAgNoBodyDataSource.Count > 0)
                        {
                            _viewModel._financeReceiptsOnAgNoBodyDataSource.Select(x =>
                            {
                                x.CalculatingAmounts();
                                return x;
                            }).ToList();
                        }
                    }
                }
                else if (propertyName == "AP" && _viewModel != null)
                {
                    if (AP == 1)
                    {
                        // Same pattern as the APOnAgNo rule, applied to _bodyDataSource.
                        if (_viewModel._bodyDataSource != null && _viewModel._bodyDataSource.Count > 0)
                        {
                            _viewModel._bodyDataSource.Select(x =>
                            {
                                x.CalculateAllocatePropanality();
                                return x;
                            }).ToList();
                        }
                    }
                    else
                    {
                        if (_viewModel._bodyDataSource != null && _viewModel._bodyDataSource.Count > 0)
                        {
                            _viewModel._bodyDataSource.Select(x =>
                            {
                                x.CalculatingAmounts();
                                return x;
                            }).ToList();
                        }
                    }
                }
                else if (propertyName =="AmountGiven")
                {
                   
                    // Uses the same guard and order as the InterestRate rule. Example: AmountGiven
                    // 20000 and rate 10 give Interest 2000, then HirerReceivable 18000.
                    if (Interest > 0 && AmountGiven>0)
                    {
                        Interest = interestRate*amountGiven / 100;
                        HirerReceivable =amountGiven- interest;
                    } else
                    {
                        // Any other case, such as Interest still 0 or AmountGiven 0 or less, sets
                        // both to 0. Example: setting AmountGiven to 10000 while Interest is 0
                        // leaves Interest and HirerReceivable at 0. Later InterestRate or
                        // AmountGiven changes then keep skipping the recompute until other code
                        // sets Interest above 0.
                        Interest = 0;
                        HirerReceivable = 0;
                    }
                }
            }
        }
    }
}
