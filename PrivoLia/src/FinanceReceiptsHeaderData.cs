using System ;
using System.ComponentModel ;

namespace PrivoLia
{
    #region FinanceReceiptsHeaderData
    /// <summary>
    /// It holds the Finance_Receipts Header data.
    /// </summary>
    public class FinanceReceiptsHeaderData : INotifyPropertyChanged
    {
        #region Private Variables

        /// <summary>
        /// It holds the date of the Finance_Receipts
        /// </summary>
        private DateTime date = DateTime.Now ;
              
        /// <summary>
        /// It holds the Branch of the Finance_Receipts
        /// </summary>
        private PartyMstData branch ;

        /// <summary>
        /// It holds the Executive of the Finance_Receipts
        /// </summary>
        private CommonMstData executive ;

        /// <summary>
        /// It holds the Interest Account of Finance_Receipts
        /// </summary>
        private PartyMstData interestAccount ;

        /// <summary>
        /// It holds the Payment Account of the Finance_Receipts
        /// </summary>
        private PartyMstData paymentAccount ;



        /// <summary>
        /// Both dates default to the local time at construction. Date and installment date are
        /// therefore not equal unless set, and they differ by the time taken between the two field
        /// initialisers.
        /// </summary>
        private DateTime installmentdate = DateTime.Now ;

        /// <summary>
        /// It holds the Remarks of the Finance_Receipts
        /// </summary>
        private string remarks = string.Empty ;

        #endregion

        #region Constructor

        /// <summary>
        /// Default Constructor
        /// </summary>
        public FinanceReceiptsHeaderData()
        {
            // All four reference fields start non-null, so bindings to their members work on a
            // fresh header.
            branch = new PartyMstData() ;
            executive = new CommonMstData() ;
            interestAccount = new PartyMstData() ;
            paymentAccount = new PartyMstData() ;
        }

        #endregion
        
        #region Property Signatures

        /// <summary>
        /// These three auto-properties raise no change notification. Screens bound to them will not
        /// update when code sets them.
        /// </summary>
        public string VoucherSeries
        {
            get;
            set;
        }

        public int VoucherNo
        {
            get; 
            set;
        }

        /// <summary>
        /// VoucherSeriesNo is stored on its own. It is not built from VoucherSeries and VoucherNo
        /// here.
        /// </summary>
        public string VoucherSeriesNo
        {
            get;
            set;
        }

        /// <summary>
        /// It holds the Date of the Finance_Receipts
        /// </summary>
        public DateTime Date
        {
            get
            {
                return date ;
            }
            set
            {
                // A DateTime cannot be null, so the Date property needs no default replacement.
                // Any value, including DateTime.MinValue, is accepted.
                date = value ;
                FirePropertyChanged("Date") ;
            }
        }

        /// <summary>
        /// It holds the Branch of the Finance_Receipts
        /// </summary>
        public PartyMstData Branch
        {
            get
            {
                return branch ;
            }
            set
            {
                branch = value ;
                FirePropertyChanged("Branch") ;
            }
        }

        /// <summary>
        /// It holds the Executive of the Finance_Receipts
        /// </summary>
        public CommonMstData Executive
        {
            get
            {
                return executive ;
            }
            set
            {
                executive = value ;
                FirePropertyChanged("Executive") ;
            }
        }

        public PartyMstData InterestAccount
        {
            get
            {
                return interestAccount ;
            }
            set
            {
                interestAccount = value ;
                FirePropertyChanged("InterestAccount") ;
            }
        }

        public PartyMstData PaymentAccount
        {
            get
            {
                return paymentAccount ;
            }
            set
            {
                paymentAccount = value ;
                FirePropertyChanged("PaymentAccount") ;
            }
        }



        public DateTime InstallmentDate
        {
            get
            {
                return installmentdate ;
            }
            set
            {
                installmentdate = value ;
                FirePropertyChanged("InstallmentDate") ;
            }
        }

        /// <summary>
        /// It holds the Remarks of the Finance_Receipts
        /// </summary>
        public string Remarks
        {
            get
            {
                return remarks ;
            }
            set
            {
                // Remarks are not normalised, so a null set here stays null.
                remarks = value ;
                FirePropertyChanged("Remarks") ;
            }
        }

        #endregion

        #region Event

        public event PropertyChangedEventHandler PropertyChanged ;

        /// <summary>
        /// It fires Property Changed Event
        /// </summary>
        /// <param name="propertyName"></param>
        private void FirePropertyChanged(string propertyName)
        {
            // Defaults replace nulls only when a handler is attached. Without listeners, Branch,
            // Executive and the accounts can stay null after a null set.
            if (PropertyChanged != null)
            {
                if (!string.IsNullOrEmpty(propertyName))
                {
                    // Listeners are notified before the replacement. The replacing assignment
                    // raises the same name once more with the new empty object.
                    PropertyChanged(this, new PropertyChangedEventArgs(propertyName)) ;

                    // The dates and Remarks are not listed, so only these four reference
                    // properties get defaults.
                    if (propertyName == "Branch")
                    {
                        if (Branch == null)
                        {
                            Branch = new PartyMstData();
                        }
                    }
                    else if (propertyName == "InterestAccount")
                    {
                        if (InterestAccount == null)
                        {
                            InterestAccount = new PartyMstData();
                        }
                    }
                    else if (propertyName == "PaymentAccount")
                    {
                        if (PaymentAccount == null)
                        {
                            PaymentAccount = new PartyMstData();
                        }
                    }
                    else if (propertyName == "Executive")
                    {
                        if (Executive == null)
                        {
                            Executive = new CommonMstData();
                        }
                    }
                }
            }
        }

        #endregion
    }
    #endregion
}
