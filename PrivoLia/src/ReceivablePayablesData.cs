/*
 * Represents one pending row in a receivable or payable list (text date, VNo, bill and pending
 * values, ids, pending balance, amount to adjust and branch) as a bindable object. Its change
 * method keeps AmountAdjust within PendingBalance, and after an adjustment it calls the view
 * model's UpdateReceivablesSummaryData and UpdatePayablesSummaryData.
 */
using System;
using System.ComponentModel;
using BrivaVio;
using TalleTor.Constants;

namespace PrivoLia
{
    public class ReceivablePayablesData : INotifyPropertyChanged
    {
        /// <summary>
        /// Owner passed to the constructor; when it is null, AmountAdjust changes update no
        /// summary.
        /// </summary>
        private PartyReceiptsViewModel _viewModel;

        private string date;
        private string vNo;
        private decimal billValue;
        private decimal pendingValue;
        private long pendingId;
        private long transId;
        private decimal pendingBalance;
        private decimal amountAdjust;
        private PartyMstData branch;

        public PartyMstData Branch
        {
            get { return branch; }
            set
            {
                branch = value;
                FirePropertyChanges("Branch");
            }
        }

        /// <summary>
        /// Not rechecked when PendingBalance changes later; the cap applies only when AmountAdjust
        /// itself is set.
        /// </summary>
        public decimal AmountAdjust
        {
            get { return amountAdjust; }
            set
            {
                amountAdjust = value;
                FirePropertyChanges("AmountAdjust");
            }
        }

        public decimal PendingBalance
        {
            get { return pendingBalance; }
            set
            {
                pendingBalance = value;
                FirePropertyChanges("PendingBalance");
            }
        }

        public long TransId
        {
            get { return transId; }
            set
            {
                transId = value;
                FirePropertyChanges("TransId");
            }
        }

        public long PendingId
        {
            get { return pendingId; }
            set
            {
                pendingId = value;
                FirePropertyChanges("PendingId");
            }
        }

        public decimal PendingValue
        {
            get { return pendingValue; }
            set
            {
                pendingValue = value;
                FirePropertyChanges("PendingValue");
            }
        }

        public decimal BillValue
        {
            get { return billValue; }
            set
            {
                billValue = value;
                FirePropertyChanges("BillValue");
            }
        }

        public string VNo
        {
            get { return vNo; }
            set
            {
                vNo = value;
                FirePropertyChanges("VNo");
            }
        }

        /// <summary>
        /// Kept as text rather than a DateTime, and starts empty.
        /// </summary>
        public string Date
        {
            get { return date; }
            set
            {
                date = value;
                FirePropertyChanges("Date");
            }
        }

        /// <summary>
        /// Fields are assigned directly, so no event, cap or summary update runs while the row is
        /// built.
        /// </summary>
        public ReceivablePayablesData(PartyReceiptsViewModel viewModel)
        {
            _viewModel = viewModel;
            date = string.Empty;
            vNo = string.Empty;
            billValue = decimal.Zero;
            pendingValue = decimal.Zero;
            pendingId = 0;
            transId = 0;
            pendingBalance = decimal.Zero;
            amountAdjust = decimal.Zero;
            branch = new PartyMstData();
        }

        /// <summary>
        /// No default handler: with no subscriber FirePropertyChanges returns before the
        /// AmountAdjust cap, so an amount above PendingBalance is then stored unchanged.
        /// </summary>
        public event PropertyChangedEventHandler PropertyChanged;

        private void FirePropertyChanges(string propertyName)
        {
            if (PropertyChanged != null)
            {
                if (!string.IsNullOrEmpty(propertyName))
                {
                    // The check runs before the event goes out, so listeners and the summaries
                    // both see the value that is kept. Example:
                    // PendingBalance 500 and AmountAdjust 600 leave 0; 500 itself is accepted.
                    if (propertyName.Equals("AmountAdjust"))
                    {
                        if (amountAdjust > pendingBalance)
                        {
                            amountAdjust = decimal.Zero;
                        }
                    }

                    PropertyChanged(this, new PropertyChangedEventArgs(propertyName));

                    // Summaries are refreshed after listeners have been told, receivables first
                    // and then payables; at the time of these calls the field already holds the
                    // capped value.
                    if (propertyName.Equals("AmountAdjust"))
                    {
                        if (_viewModel != null)
                        {
                            _viewModel.UpdateReceivablesSummaryData();
                            _viewModel.UpdatePayablesSummaryData();
                        }
                    }
                    else if (propertyName == "Branch")
                    {
                        // A null Branch is announced, then replaced by an empty PartyMstData
                        // through the setter, which raises a second notification.
                        if (branch == null)
                        {
                            Branch = new PartyMstData();
                        }
                    }
                }
            }
        }
    }
}
