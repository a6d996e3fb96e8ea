/*
 * Holds one body line of the import auto service reports. A line carries cash, card and cheque
 * amounts, instrument details, five decimal formula values, and its own copies of party, voucher,
 * transport and reference-bill fields. Every settable property except RNo stores its value and
 * then calls FirePropertyChanges. That method raises PropertyChanged and replaces a null with a
 * new empty CommonMstData for each of the seven master-data properties. A line is built with an
 * ImportAutoServiceReportsViewModel, which it keeps in a private field.
 */
namespace PrivoLia
{
    using TalleTor.Constants;
    using System;
    using System.ComponentModel;
    using System.Runtime.CompilerServices;

    public class ImportAutoServiceReportsBodyData : INotifyPropertyChanged
    {
        /// <summary>
        /// Set once by the constructor; no member of this class assigns it again.
        /// </summary>
        private ImportAutoServiceReportsViewModel _viewModel;
        /// <summary>
        /// RNo is an auto-property. It starts at zero and, unlike every other settable property of
        /// the line, raises no PropertyChanged when assigned.
        /// </summary>
        public int RNo { get; set; }
        /// <summary>
        /// The three amounts start at zero. No setter checks sign or range, so negative amounts are
        /// stored as given.
        /// </summary>
        private decimal cashAmount = decimal.Zero;
        private decimal cardAmount = decimal.Zero;
        private decimal chequeAmount = decimal.Zero;
        private string instrumentType = string.Empty;
        private string instrumentNo = string.Empty;
        /// <summary>
        /// instrumentDate, date, lrDate and refBillDate each take DateTime.Now at construction,
        /// read one after another, so they start at nearly the same moment.
        /// </summary>
        private DateTime instrumentDate = DateTime.Now;
        private string instrumentDetails = string.Empty;

        /// <summary>
        /// lineInfo and the five formula values start empty or zero and only hold what callers
        /// assign; nothing in this class computes them.
        /// </summary>
        private string lineInfo = string.Empty;
        private decimal formula1 = decimal.Zero;
        private decimal formula2 = decimal.Zero;
        private decimal formula3 = decimal.Zero;
        private decimal formula4 = decimal.Zero;
        private decimal formula5 = decimal.Zero;
        /// <summary>
        /// Each CommonMstData field starts as its own new instance, so a fresh line holds no null
        /// reference until one is assigned.
        /// </summary>
        private CommonMstData party = new CommonMstData();
        private CommonMstData executive = new CommonMstData();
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
        private CommonMstData agent = new CommonMstData();
        private CommonMstData transporter = new CommonMstData();
        private string refBillNo = string.Empty;
        private CommonMstData division = new CommonMstData();
        private CommonMstData costCentre = new CommonMstData();

        /// <summary>
        /// Stores first and notifies second, like every notifying setter here. A null assigned
        /// while a handler is attached is swapped for a new CommonMstData by FirePropertyChanges.
        /// </summary>
        public CommonMstData Executive
        {
            get
            {
                return this.executive;
            }
            set
            {
                this.executive = value;
                FirePropertyChanges("Executive");
            }
        }

        public CommonMstData Agent
        {
            get
            {
                return this.agent;
            }
            set
            {
                this.agent = value;
                FirePropertyChanges("Agent");
            }
        }

        public CommonMstData Transporter
        {
            get
            {
                return this.transporter;
            }
            set
            {
                this.transporter = value;
                FirePropertyChanges("Transporter");
            }
        }

        public CommonMstData CostCentre
        {
            get
            {
                return this.costCentre;
            }
            set
            {
                this.costCentre = value;
                FirePropertyChanges("CostCentre");
            }
        }

        public CommonMstData Division
        {
            get
            {
                return this.division;
            }
            set
            {
                this.division = value;
                FirePropertyChanges("Division");
            }
        }

        public string Remarks
        {
            get
            {
                return this.remarks;
            }
            set
            {
                this.remarks = value;
                FirePropertyChanges("Remarks");
            }
        }

        public string Driver
        {
            get
            {
                return this.driver;
            }
            set
            {
                this.driver = value;
                FirePropertyChanges("Driver");
            }
        }

        public string Vehicle
        {
            get
            {
                return this.vehicle;
            }
            set
            {
                this.vehicle = value;
                FirePropertyChanges("Vehicle");
            }
        }

        public string Waybill
        {
            get
            {
                return this.waybill;
            }
            set
            {
                this.waybill = value;
                FirePropertyChanges("Waybill");
            }
        }
        
        public string Broker
        {
            get
            {
                return this.broker;
            }
            set
            {
                this.broker = value;
                FirePropertyChanges("Broker");
            }
        }

        public DateTime LRDate
        {
            get
            {
                return this.lrDate;
            }
            set
            {
                this.lrDate = value;
                FirePropertyChanges("LRDate");
            }
        }

        public string LRNo
        {
            get
            {
                return this.lrNo;
            }
            set
            {
                this.lrNo = value;
                FirePropertyChanges("LRNo");
            }
        }

        public CommonMstData VoucherType
        {
            get
            {
                return this.voucherType;
            }
            set
            {
                this.voucherType = value;
                FirePropertyChanges("VoucherType");
            }
        }

        /// <summary>
        /// Setting Date raises only Date. DateAsString is computed on each read and gets no event
        /// of its own.
        /// </summary>
        public DateTime Date
        {
            get
            {
                return this.date;
            }
            set
            {
                this.date = value;
                FirePropertyChanges("Date");
            }
        }

        /// <summary>
        /// Four-digit year, two-digit month and two-digit day with literal hyphens, using the
        /// current culture's calendar for the year.
        /// </summary>
        public string DateAsString
        {
            get
            {
                return this.date.ToString("yyyy-MM-dd");
            }
        }

        public DateTime RefBillDate
        {
            get
            {
                return this.refBillDate;
            }
            set
            {
                this.refBillDate = value;
                FirePropertyChanges("RefBillDate");
            }
        }

        public string RefBillDateAsString
        {
            get
            {
                return this.refBillDate.ToString("yyyy-MM-dd");
            }
        }

        public string RefBillNo
        {
            get
            {
                return this.refBillNo;
            }
            set
            {
                this.refBillNo = value;
                FirePropertyChanges("RefBillNo");
            }
        }

        public CommonMstData Party
        {
            get
            {
                return this.party;
            }
            set
            {
                this.party = value;
                FirePropertyChanges("Party");
            }
        }

        /// <summary>
        /// This setter notifies only CashAmount. Any total kept elsewhere, such as in
        /// ImportAutoServiceReportsSummaryData, is not changed by it.
        /// </summary>
        public decimal CashAmount
        {
            get
            {
                return this.cashAmount;
            }
            set
            {
                this.cashAmount = value;
                FirePropertyChanges("CashAmount");
            }
        }

        public decimal CardAmount
        {
            get
            {
                return this.cardAmount;
            }
            set
            {
                this.cardAmount = value;
                FirePropertyChanges("CardAmount");
            }
        }

        public decimal ChequeAmount
        {
            get
            {
                return this.chequeAmount;
            }
            set
            {
                this.chequeAmount = value;
                FirePropertyChanges("ChequeAmount");
            }
        }

        public string InstrumentType
        {
            get
            {
                return this.instrumentType;
            }
            set
            {
                this.instrumentType = value;
                FirePropertyChanges("InstrumentType");
            }
        }

        public string InstrumentNo
        {
            get
            {
                return this.instrumentNo;
            }
            set
            {
                this.instrumentNo = value;
                FirePropertyChanges("InstrumentNo");
            }
        }

        public string InstrumentDetails
        {
            get
            {
                return this.instrumentDetails;
            }
            set
            {
                this.instrumentDetails = value;
                FirePropertyChanges("InstrumentDetails");
            }
        }

        public DateTime InstrumentDate
        {
            get
            {
                return this.instrumentDate;
            }
            set
            {
                this.instrumentDate = value;
                FirePropertyChanges("InstrumentDate");
            }
        }

        /// <summary>
        /// InstrumentDateAsString and InstrumentDateAsyyyyMMdd share one format string and return
        /// the same text. The ddMMyyyy and MMddyyyy variants reorder day and month, all with
        /// literal hyphens.
        /// </summary>
        public string InstrumentDateAsString
        {
            get
            {
                return this.instrumentDate.ToString("yyyy-MM-dd");
            }
        }

        public string InstrumentDateAsddMMyyyy
        {
            get
            {
                return this.instrumentDate.ToString("dd-MM-yyyy");
            }
        }

        public string InstrumentDateAsMMddyyyy
        {
            get
            {
                return this.instrumentDate.ToString("MM-dd-yyyy");
            }
        }

        public string InstrumentDateAsyyyyMMdd
        {
            get
            {
                return this.instrumentDate.ToString("yyyy-MM-dd");
            }
        }

        public string LineInfo
        {
            get
            {
                return this.lineInfo;
            }
            set
            {
                this.lineInfo = value;
                FirePropertyChanges("LineInfo");
            }
        }

        public decimal Formula1
        {
            get
            {
                return this.formula1;
            }
            set
            {
                this.formula1 = value;
                FirePropertyChanges("Formula1");
            }
        }

        public decimal Formula2
        {
            get
            {
                return this.formula2;
            }
            set
            {
                this.formula2 = value;
                FirePropertyChanges("Formula2");
            }
        }

        public decimal Formula3
        {
            get
            {
                return this.formula3;
            }
            set
            {
                this.formula3 = value;
                FirePropertyChanges("Formula3");
            }
        }

        public decimal Formula4
        {
            get
            {
                return this.formula4;
            }
            set
            {
                this.formula4 = value;
                FirePropertyChanges("Formula4");
            }
        }

        public decimal Formula5
        {
            get
            {
                return this.formula5;
            }
            set
            {
                this.formula5 = value;
                FirePropertyChanges("Formula5");
            }
        }

        /// <summary>
        /// Raised only from FirePropertyChanges, after the new value is stored.
        /// </summary>
        public event PropertyChangedEventHandler PropertyChanged;
        /// <summary>
        /// A line can only be created with a view model argument, which is stored without a null
        /// check.
        /// </summary>
        public ImportAutoServiceReportsBodyData(ImportAutoServiceReportsViewModel viewModel)
        {
            _viewModel = viewModel;
        }

        /// <summary>
        /// Raises PropertyChanged, then, for the seven master-data properties, swaps a null for a
        /// new CommonMstData by calling the setter again. That call re-enters this method, so the
        /// same name is raised a second time with the new instance. Nothing happens when no handler
        /// is attached, so a null assigned to an unwatched line stays null. There is no
        /// exchange-rate rule here, unlike in the header class.
        /// </summary>
        void FirePropertyChanges(string propertyName)
        {
            if (PropertyChanged != null)
            {
                if (!string.IsNullOrEmpty(propertyName))
                {
                    // Handlers run before the null repair, so during this call a property being
                    // repaired still reads null.
                    PropertyChanged(this, new PropertyChangedEventArgs(propertyName));

                    // Only the seven CommonMstData names are checked here. String, date and
                    // decimal properties never match and are kept as assigned, null strings
                    // included.
                    if (propertyName == "Party")
                    {
                        if (Party == null)
                        {
                            Party = new CommonMstData();
                        }
                    }

                    else if (propertyName == "Division")
                    {
                        if (Division == null)
                        {
                            Division = new CommonMstData();
                        }
                    }

                    else if (propertyName == "CostCentre")
                    {
                        if (CostCentre == null)
                        {
                            CostCentre = new CommonMstData();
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

                    else if (propertyName == "Executive")
                    {
                        if (Executive == null)
                        {
                            Executive = new CommonMstData();
                        }
                    }

                    else if (propertyName == "VoucherType")
                    {
                        if (VoucherType == null)
                        {
                            VoucherType = new CommonMstData();
                        }
                    }
                }
            }
        }
    }
}
