/*
 * Holds one line of a patient receipt entry: the account, amount, instrument number and date, and
 * details of a pending item (id, type, voucher number, amounts and date). Setters call
 * FirePropertyChanges, which raises PropertyChanged and then applies two rules. A null Account
 * becomes an empty CommonMstData, and a changed Amount is checked against the pending balance and
 * then makes the receipts view model recompute its footer. The event starts with an empty handler,
 * so it is not null and these rules run whether or not anything is bound. The view model passed to
 * the constructor must be present before Amount is set.
 */
using PrivoLia.HospitalManagementModel;
using TalleTor;
using System;
using System.ComponentModel;
using Constants = TalleTor.Constants;

namespace PrivoLia
{
    /// <summary>
    /// HSPPatientReceiptsHeaderData
    /// </summary>
    public class HSPPatientReceiptsHeaderData : HSPPatientBasicInfoData, INotifyPropertyChanged
    {
        /// <summary>
        /// list helper
        /// </summary>
        TalleTor.Helpers.ListHelper lh;

        /// <summary>
        /// view model
        /// </summary>
        HSPPatientReceiptsViewModel _viewModel;

        #region variables

        /// <summary>
        /// account
        /// </summary>
        PrivoLia.CommonMstData account = new PrivoLia.CommonMstData();
        /// <summary>
        /// amount
        /// </summary>
        decimal amount = decimal.Zero;
        /// <summary>
        /// instrument no
        /// </summary>
        string instrumentNo = string.Empty;
        /// <summary>
        /// instrument date
        /// </summary>
        DateTime instrumentDate = DateTime.Now;
        /// <summary>
        /// line info
        /// </summary>
        string lineInfo = string.Empty;
        /// <summary>
        /// error label
        /// </summary>
        string errorLabel = string.Empty;
        /// <summary>
        /// tool tip
        /// </summary>
        string toolTip = string.Empty;

        /// <summary>
        /// pending type id
        /// </summary>
        int pendingTypeId = 0;
        /// <summary>
        /// pending id
        /// </summary>
        long pendingId = 0;
        /// <summary>
        /// against the r no
        /// </summary>
        long againstRNo = 0;
        /// <summary>
        /// voucher no
        /// </summary>
        string voucherNo = string.Empty;
        /// <summary>
        /// pending amount
        /// </summary>
        decimal pendingAmount = 0;
        /// <summary>
        /// pending balnace amount
        /// </summary>
        decimal pendingBalanceAmount = 0;
        /// <summary>
        /// pending date
        /// </summary>
        string pendingDate = string.Empty;
        #endregion variables


        /// <summary>
        /// VoucherNo
        /// </summary>
        public string VoucherNo
        {
            get
            {
                return voucherNo;
            }
            set
            {
                voucherNo = value;
                // VoucherNo and the Pending values only notify; of them, only PendingId and
                // PendingBalanceAmount are read by the Amount check.
                FirePropertyChanges("VoucherNo");
            }
        }

        /// <summary>
        /// PendingAmount
        /// </summary>
        public decimal PendingAmount
        {
            get
            {
                return pendingAmount;
            }
            set
            {
                pendingAmount = value;
                FirePropertyChanges("PendingAmount");
            }
        }

        /// <summary>
        /// PendingBalanceAmount
        /// </summary>
        public decimal PendingBalanceAmount
        {
            get
            {
                return pendingBalanceAmount;
            }
            set
            {
                pendingBalanceAmount = value;
                // This is the upper limit for Amount when the receipt menu is active and PendingId
                // is non-zero. Amount is not re-checked when this value changes after Amount has
                // been set.
                FirePropertyChanges("PendingBalanceAmount");
            }
        }


        /// <summary>
        /// PendingDate
        /// </summary>
        public string PendingDate
        {
            get
            {
                return pendingDate;
            }
            set
            {
                pendingDate = value;
                FirePropertyChanges("PendingDate");
            }
        }

        /// <summary>
        /// AgainstRNo
        /// </summary>
        public long AgainstRNo
        {
            get
            {
                return againstRNo;
            }
            set
            {
                againstRNo = value;
                FirePropertyChanges("AgainstRNo");
            }
        }

        /// <summary>
        /// PendingId
        /// </summary>
        public long PendingId
        {
            get
            {
                return pendingId;
            }
            set
            {
                pendingId = value;
                // Zero means no pending item, which turns the Amount limit off.
                FirePropertyChanges("PendingId");
            }
        }

        /// <summary>
        /// PendingTypeId
        /// </summary>
        public int PendingTypeId
        {
            get
            {
                return pendingTypeId;
            }
            set
            {
                pendingTypeId = value;
                FirePropertyChanges("PendingTypeId");
            }
        }

        /// <summary>
        /// ErrorLabel
        /// </summary>
        public string ErrorLabel
        {
            get
            {
                return errorLabel;
            }
            set
            {
                errorLabel = value;
                // ErrorLabel and ToolTip only notify; no rule reads them.
                FirePropertyChanges("ErrorLabel");
            }
        }

        /// <summary>
        /// ToolTip
        /// </summary>
        public string ToolTip
        {
            get
            {
                return toolTip;
            }
            set
            {
                toolTip = value;
                FirePropertyChanges("ToolTip");
            }
        }

        /// <summary>
        /// Account
        /// </summary>
        public PrivoLia.CommonMstData Account
        {
            get { return account; }
            // A null Account is replaced with an empty CommonMstData inside FirePropertyChanges.
            set { account = value; FirePropertyChanges("Account"); }
        }

        /// <summary>
        /// Amount
        /// </summary>
        public decimal Amount
        {
            get { return amount; }
            // Every set, including a reset to zero by the limit check, ends with a call to the
            // view model's UpdateFooterData.
            set { amount = value; FirePropertyChanges("Amount"); }
        }

        /// <summary>
        /// instrument no
        /// </summary>
        public string InstrumentNo
        {
            get
            {
                return instrumentNo;
            }
            set
            {
                instrumentNo = value;
                FirePropertyChanges("InstrumentNo");
            }
        }

        /// <summary>
        /// instrument date
        /// </summary>
        public DateTime InstrumentDate
        {
            get
            {
                return instrumentDate;
            }
            set
            {
                instrumentDate = value;
                FirePropertyChanges("InstrumentDate");
            }
        }

        /// <summary>
        /// line info
        /// </summary>
        public string LineInfo
        {
            get { return lineInfo; }
            set { lineInfo = value; FirePropertyChanges("LineInfo"); }
        }

        /// <summary>
        /// RNo
        /// </summary>
        public int RNo { get; set; }

        /// <summary>
        /// property changed context
        /// </summary>
        public event PropertyChangedEventHandler PropertyChanged = delegate { };

        /// <summary>
        /// constructor
        /// </summary>
        /// <param name="viewModel">view model</param>
        public HSPPatientReceiptsHeaderData(HSPPatientReceiptsViewModel viewModel)
        {
            // Amount changes read this view model's _menuItemId and call its UpdateFooterData.
            _viewModel = viewModel;
            lh = new TalleTor.Helpers.ListHelper();
        }

        /// <summary>
        /// firing property changed event
        /// </summary>
        /// <param name="propertyName"></param>
        private void FirePropertyChanges(string propertyName)
        {
            // The event starts with an empty delegate, so this check passes even when nothing is
            // bound, and the rules below run on every set with a non-empty name.
            if (PropertyChanged != null)
            {
                if (!string.IsNullOrEmpty(propertyName))
                {
                    PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
                    if (propertyName == "Account")
                    {
                        if (Account == null)
                        {
                            // Re-enters this method with the new object, so the null check fails
                            // on the second pass and the recursion ends.
                            Account = new PrivoLia.CommonMstData();
                        }
                    }
                    else if (propertyName == "Amount")
                    {
                        // The limit applies only on the menu item whose id equals HPReceipt, and
                        // only when a pending item is set.
                        if (_viewModel._menuItemId == Convert.ToInt32(TalleTor.LandevelEnums.MenuItemId.HPReceipt))
                        {
                            if (PendingId != 0)
                            {
                                // Example: with PendingBalanceAmount 300, an Amount of 250 or 0 is
                                // kept, but 350 is reset to zero.
                                if (Amount <= PendingBalanceAmount || Amount == decimal.Zero)
                                {
                                }
                                else
                                {
                                    // This re-enters the method with zero, which passes the check
                                    // and updates the footer; the outer call then updates it
                                    // again.
                                    Amount = decimal.Zero;
                                }
                            }
                        }

                        if (_viewModel != null)
                        {
                            _viewModel.UpdateFooterData();
                        }
                    }


                }
            }
        }

    }
}
