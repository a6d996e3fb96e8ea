/*
 * Holds the values of a final-bill report (filter dates, voucher and party text, account names,
 * amounts, payment split and formula strings) as a bindable object. Most setters store the value
 * and raise PropertyChanged under the property's own name. InPatientNo, MobileNo, RoundOff,
 * BillDisc and Formula1 to Formula5 only store. No value is derived from another except the two
 * read-only strings that format FromDate and ToDate as year-month-day text. Every field starts as
 * an empty string, zero, or the construction time.
 */
using System;
using System.ComponentModel;

namespace PrivoLia
{
    /// <summary>
    /// A plain data holder with no constructor logic. Its fields are declared at the end of the
    /// class and initialized there.
    /// </summary>
    public class HSPFinalBillReportData: INotifyPropertyChanged
    {
        /// <summary>
        /// Has no initializer, so the event is null until a handler subscribes, and
        /// FirePropertyChanged does nothing until then.
        /// </summary>
        public event PropertyChangedEventHandler PropertyChanged;

        #region Constructor

        #endregion

        #region Methods

        /// <summary>
        /// Raises PropertyChanged only when a handler is attached and the name is non-empty. Unlike
        /// the body-row class, no name triggers any further recomputation or refresh.
        /// </summary>
        private void FirePropertyChanged(string propertyName)
        {
            if (PropertyChanged != null)
            {
                if (!string.IsNullOrEmpty(propertyName))
                {
                    PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
                }
            }
        }

        #endregion

        #region Properties

        public string ReferenceDoctor
        {
            get { return referenceDoctor; }
            set
            {
                referenceDoctor = value;
                FirePropertyChanged("ReferenceDoctor");

            }
        }


        public string Doctor
        {
            get { return doctor; }
            set
            {
                doctor = value;
                FirePropertyChanged("Doctor");

            }
        }

        /// <summary>
        /// Stored independently: BillDisc is not computed from this rate, and BillDisc raises no
        /// notification of its own.
        /// </summary>
        public decimal BillDiscRate
        {
            get { return billDiscRate; }
            set
            {
                billDiscRate = value;
                FirePropertyChanged("BillDiscRate");

            }
        }

        /// <summary>
        /// InPatientNo through Formula5 skip FirePropertyChanged, so a change made after a view has
        /// bound is not announced to it.
        /// </summary>
        public string InPatientNo
        {
            get { return inPatientNo; }
            set { inPatientNo = value; }
        }

        public string MobileNo
        {
            get { return mobileNo; }
            set { mobileNo = value; }
        }

        /// <summary>
        /// Stored as given. Nothing here rounds Amount or TotalAmount to produce this value or
        /// applies it to them.
        /// </summary>
        public decimal RoundOff
        {
            get { return roundOff; }
            set { roundOff = value; }
        }

        public decimal BillDisc
        {
            get { return billDisc; }
            set { billDisc = value; }
        }

        /// <summary>
        /// Free-text slots returned exactly as set. Nothing in this class parses or evaluates them.
        /// </summary>
        public string Formula1
        {
            get { return formula1; }
            set { formula1 = value; }
        }

        public string Formula2
        {
            get { return formula2; }
            set { formula2 = value; }
        }

        public string Formula3
        {
            get { return formula3; }
            set { formula3 = value; }
        }

        public string Formula4
        {
            get { return formula4; }
            set { formula4 = value; }
        }

        public string Formula5
        {
            get { return formula5; }
            set { formula5 = value; }
        }

        /// <summary>
        /// Starts at construction time, time of day included. FromDateAsyyyyMMdd drops the time
        /// part when it formats this value.
        /// </summary>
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
        /// Text kept apart from FromDate and ToDate, with nothing here keeping them consistent.
        /// </summary>
        public string Date
        {
            get { return date; }
            set
            {
                date = value;
                FirePropertyChanged("Date");
                
            }
        }

        public string VoucherNo
        {
            get { return voucherNo; }
            set
            {
                voucherNo = value;
                FirePropertyChanged("VoucherNo");
                
            }
        }

        public string VS
        {
            get { return vS; }
            set
            {
                vS = value;
                FirePropertyChanged("VS");
                
            }
        }


        public string VN
        {
            get { return vN; }
            set
            {
                vN = value;
                FirePropertyChanged("VN");
                
            }
        }


        public string Name
        {
            get { return name; }
            set
            {
                name = value;
                FirePropertyChanged("Name");
                
            }
        }


        public string Branch
        {
            get { return branch; }
            set
            {
                branch = value;
                FirePropertyChanged("Branch");
                
            }
        }

        public string PriceLists
        {
            get { return priceLists; }
            set
            {
                priceLists = value;
                FirePropertyChanged("PriceLists");
                
            }
        }


        public string RefBillNo
        {
            get { return refBillNo; }
            set
            {
                refBillNo = value;
                FirePropertyChanged("RefBillNo");
                
            }
        }


        public string RefBillDate
        {
            get { return refBillDate; }
            set
            {
                refBillDate = value;
                FirePropertyChanged("RefBillDate");
                
            }
        }


        public string Narrations
        {
            get { return narrations; }
            set
            {
                narrations = value;
                FirePropertyChanged("Narrations");
                
            }
        }


        public string Remarks
        {
            get { return remarks; }
            set
            {
                remarks = value;
                FirePropertyChanged("Remarks");
                
            }
        }


        public string Investigations
        {
            get { return investigations; }
            set
            {
                investigations = value;
                FirePropertyChanged("Investigations");
                
            }
        }

        public string Medicines
        {
            get { return medicines; }
            set
            {
                medicines = value;
                FirePropertyChanged("Medicines");
                
            }
        }

        /// <summary>
        /// Amount, TotalAmount, PaidAmount and FinalBillAmount are separate stored values. Setting
        /// one never changes another, and no balance is computed from them.
        /// </summary>
        public decimal Amount
        {
            get { return amount; }
            set
            {
                amount = value;
                FirePropertyChanged("Amount");
                
            }
        }


        public string UserName
        {
            get { return userName; }
            set
            {
                userName = value;
                FirePropertyChanged("UserName");
                
            }
        }


        public string MenuItemName
        {
            get { return menuItemName; }
            set
            {
                menuItemName = value;
                FirePropertyChanged("MenuItemName");
                
            }
        }

        public string BranchZone
        {
            get { return branchZone; }
            set
            {
                branchZone = value;
                FirePropertyChanged("BranchZone");

            }
        }

        public string Time
        {
            get { return time; }
            set
            {
                time = value;
                FirePropertyChanged("Time");

            }
        }

        public string RegistrationId
        {
            get { return registrationId; }
            set
            {
                registrationId = value;
                FirePropertyChanged("RegistrationId");

            }
        }

        /// <summary>
        /// Stored and announced like the other text fields. Nothing here groups or sorts values by
        /// it.
        /// </summary>
        public string GroupName
        {
            get { return groupName; }
            set
            {
                groupName = value;
                FirePropertyChanged("GroupName");

            }
        }

        /// <summary>
        /// Unlike RNo in the body-row class, this one raises a notification on change.
        /// </summary>
        public int RNo
        {
            get { return rNo; }
            set
            {
                rNo = value;
                FirePropertyChanged("RNo");

            }
        }

        public string Code
        {
            get { return code; }
            set
            {
                code = value;
                FirePropertyChanged("Code");

            }
        }

        /// <summary>
        /// The four account names are plain text, and nothing here links them to the Cash, Card or
        /// amount values.
        /// </summary>
        public string SalesAccounts
        {
            get { return salesAccounts; }
            set
            {
                salesAccounts = value;
                FirePropertyChanged("SalesAccounts");

            }
        }

        public string PatientAccounts
        {
            get { return patientAccounts; }
            set
            {
                patientAccounts = value;
                FirePropertyChanged("PatientAccounts");

            }
        }

        public string CashAccounts
        {
            get { return cashAccounts; }
            set
            {
                cashAccounts = value;
                FirePropertyChanged("CashAccounts");

            }
        }

        public string CardAccounts
        {
            get { return cardAccounts; }
            set
            {
                cardAccounts = value;
                FirePropertyChanged("CardAccounts");

            }
        }


        /// <summary>
        /// LRNo and LRDate are both text, so no date parsing or validation happens for LRDate.
        /// </summary>
        public string LRNo
        {
            get { return lRNo; }
            set
            {
                lRNo = value;
                FirePropertyChanged("LRNo");

            }
        }

        public string LRDate
        {
            get { return lRDate; }
            set
            {
                lRDate = value;
                FirePropertyChanged("LRDate");

            }
        }


        public decimal TotalAmount
        {
            get { return totalAmount; }
            set
            {
                totalAmount = value;
                FirePropertyChanged("TotalAmount");

            }
        }

        public decimal PaidAmount
        {
            get { return paidAmount; }
            set
            {
                paidAmount = value;
                FirePropertyChanged("PaidAmount");

            }
        }

        public decimal FinalBillAmount
        {
            get { return finalBillAmount; }
            set
            {
                finalBillAmount = value;
                FirePropertyChanged("FinalBillAmount");

            }
        }

        /// <summary>
        /// Cash, Card and Refund are stored as assigned. Cash plus Card is not checked against
        /// PaidAmount or FinalBillAmount, and Refund is not derived from any difference.
        /// </summary>
        public decimal Cash
        {
            get { return cash; }
            set
            {
                cash = value;
                FirePropertyChanged("Cash");

            }
        }

        public decimal Card
        {
            get { return card; }
            set
            {
                card = value;
                FirePropertyChanged("Card");

            }
        }

        public decimal Refund
        {
            get { return refund; }
            set
            {
                refund = value;
                FirePropertyChanged("Refund");

            }
        }

        /// <summary>
        /// Computed on each read from FromDate with the custom pattern yyyy-MM-dd: four-digit year,
        /// two-digit month and day, joined by hyphens, with the time dropped. No notification is
        /// raised under this name when FromDate changes, so a binding to this property alone does
        /// not refresh.
        /// </summary>
        public string FromDateAsyyyyMMdd
        {
            get
            {
                return FromDate.ToString("yyyy-MM-dd");
            }
        }

        /// <summary>
        /// Same pattern applied to ToDate, also recomputed on each read and also never announced
        /// when ToDate changes.
        /// </summary>
        public string ToDateAsyyyyMMdd
        {
            get
            {
                return ToDate.ToString("yyyy-MM-dd");
            }
        }



        #endregion

        #region Class Level Declarations

        /// <summary>
        /// Both dates read the current local time when the object is built, time of day included,
        /// until a caller sets them.
        /// </summary>
        private DateTime fromDate = DateTime.Now;
        private DateTime toDate = DateTime.Now;
        private string date = string.Empty;
        private string voucherNo = string.Empty;
        private string vS = string.Empty;
        private string vN = string.Empty;
        private string name = string.Empty;
        private string branch = string.Empty;
        private string priceLists = string.Empty;
        private string refBillNo = string.Empty;
        private string refBillDate = string.Empty;
        private string narrations = string.Empty;
        private string remarks = string.Empty;
        private string investigations = string.Empty;
        /// <summary>
        /// Holds text, unlike Medicines in the body-row class, which holds a CommonMstData
        /// selection.
        /// </summary>
        private string medicines = string.Empty;
        private decimal amount = 0;
        private string userName = string.Empty;
        private string menuItemName = string.Empty;
        private string branchZone = string.Empty;
        private string time = string.Empty;
        private string registrationId = string.Empty;
        private string groupName = string.Empty;
        private int rNo = 0;
        private string code = string.Empty;

        private string lRNo = string.Empty;
        private string lRDate = string.Empty;

        private string salesAccounts = string.Empty;
        private string patientAccounts = string.Empty;
        private string cashAccounts = string.Empty;
        private string cardAccounts = string.Empty;

        /// <summary>
        /// All amounts start at zero, so an unfilled report shows zero totals rather than missing
        /// values.
        /// </summary>
        private decimal paidAmount = 0;
        private decimal totalAmount = 0;
        private decimal finalBillAmount = 0;

        private decimal cash = 0;
        private decimal card = 0;
        private decimal refund = 0;

        /// <summary>
        /// The formula slots start empty and only change when a caller assigns them.
        /// </summary>
        private string formula1 = string.Empty;
        private string formula2 = string.Empty;
        private string formula3 = string.Empty;
        private string formula4 = string.Empty;
        private string formula5 = string.Empty;

        private decimal billDisc = 0;
        private decimal roundOff = 0;

        private string mobileNo = string.Empty;
        private string inPatientNo = string.Empty;

        private decimal billDiscRate = 0;

        private string doctor = string.Empty;
        private string referenceDoctor = string.Empty;


        #endregion
    }
}
