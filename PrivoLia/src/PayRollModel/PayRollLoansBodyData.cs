/*
 * Holds one bindable row of monthly loan or advance data: a date, month, year, per-month loan and
 * advance amounts, pending ids, and display text such as an error label and tooltip. Each setter
 * stores its value and then raises PropertyChanged through one shared helper. That helper also
 * asks the owning view model to rebuild its footer when the matching amount changes. Which view
 * model gets notified depends on the constructor used.
 */
using TalleTor.Constants;
using System;
using System.ComponentModel;

namespace PrivoLia.PayRollModel
{
    public class PayRollLoansBodyData : INotifyPropertyChanged
    {
        /// <summary>
        /// Defaults to the local time at which the row object is created.
        /// </summary>
        private DateTime date = DateTime.Now;
        /// <summary>
        /// Month and Year start as new empty instances, so they are never null unless a setter
        /// assigns null.
        /// </summary>
        private MstType month = new MstType();
        private CommonMstData year = new CommonMstData();
        private decimal loanAmountPerMonth = 0;
        private string errorLabel = string.Empty;
        private string toolTip = string.Empty;
        private int rNo = 0;
        private long mstId = 0;
        private string lineInfo = string.Empty;
        private decimal advanceAmountPerMonth = 0;
        private long pendingIdForLoan = 0;
        private long pendingIdForAdvance = 0;

        public long PendingIdForAdvance
        {
            get { return pendingIdForAdvance; }
            set { pendingIdForAdvance = value; FirePropertyChanged("PendingIdForAdvance"); }
        }

        public long PendingIdForLoan
        {
            get { return pendingIdForLoan; }
            set { pendingIdForLoan = value; FirePropertyChanged("PendingIdForLoan"); }
        }

        public decimal AdvanceAmountPerMonth
        {
            get { return advanceAmountPerMonth; }
            set { advanceAmountPerMonth = value; FirePropertyChanged("AdvanceAmountPerMonth"); }
        }

        public string LineInfo
        {
            get { return lineInfo; }
            set { lineInfo = value; FirePropertyChanged("LineInfo"); }
        }

        public long MstId
        {
            get { return mstId; }
            set { mstId = value; FirePropertyChanged("MstId"); }
        }

        public int RNo
        {
            get { return rNo; }
            set { rNo = value; FirePropertyChanged("RNo"); }
        }

        public string ToolTip
        {
            get { return toolTip; }
            set { toolTip = value; FirePropertyChanged("ToolTip"); }
        }

        public string ErrorLabel
        {
            get { return errorLabel; }
            set { errorLabel = value; FirePropertyChanged("ErrorLabel"); }
        }

        public decimal LoanAmountPerMonth
        {
            get { return loanAmountPerMonth; }
            set { loanAmountPerMonth = value; FirePropertyChanged("LoanAmountPerMonth"); }
        }

        public CommonMstData Year
        {
            get { return year; }
            set { year = value; FirePropertyChanged("Year"); }
        }

        public MstType Month
        {
            get { return month; }
            set { month = value; FirePropertyChanged("Month"); }
        }

        public DateTime Date
        {
            get { return date; }
            set { date = value; FirePropertyChanged("Date"); }
        }

        /// <summary>
        /// The constructors set at most one of these; the parameterless constructor leaves both
        /// null, so no footer refresh happens.
        /// </summary>
        LoansViewModel _viewModel;
        PayRollAdvancesViewModel _advanceViewModel;

        public event PropertyChangedEventHandler PropertyChanged;
        /// <summary>
        /// After notifying subscribers, this routes amount changes to the matching view model's
        /// UpdateFooterData, so totals follow edits made in the row.
        /// </summary>
        void FirePropertyChanged(string propertyName)
        {
            // With no subscriber attached, the method exits here and also skips the footer
            // refresh, even when a view model is set.
            if (PropertyChanged != null)
            {
                if (string.IsNullOrEmpty(propertyName) == false)
                {
                    PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
                    // This compares against the exact literal passed by the LoanAmountPerMonth
                    // setter, so the two strings must stay identical or the footer stops updating.
                    if (propertyName == "LoanAmountPerMonth")
                    {
                        if (_viewModel != null)
                        {
                                _viewModel.UpdateFooterData();
                        }
                    }

                    // Same literal match as above, for the AdvanceAmountPerMonth setter and the
                    // advances view model.
                    if (propertyName == "AdvanceAmountPerMonth")
                    {
                        if (_advanceViewModel != null)
                        {
                                _advanceViewModel.UpdateFooterData();
                        }
                    }
                }
            }
        }

        long bodyPendingId = 0;

        public long BodyPendingId
        {
            get { return bodyPendingId; }
            set { bodyPendingId = value; FirePropertyChanged("BodyPendingId"); }
        }



        /// <summary>
        /// Links the row to a loans view model, so LoanAmountPerMonth changes refresh that view
        /// model's footer.
        /// </summary>
        public PayRollLoansBodyData(LoansViewModel viewModel)
        {
            _viewModel = viewModel;
        }

        /// <summary>
        /// Links the row to an advances view model, so AdvanceAmountPerMonth changes refresh that
        /// view model's footer.
        /// </summary>
        public PayRollLoansBodyData(PayRollAdvancesViewModel advanceViewModel)
        {
            _advanceViewModel = advanceViewModel;
        }

        public PayRollLoansBodyData()
        {

        }
    }
}
