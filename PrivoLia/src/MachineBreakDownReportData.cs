/*
 * Holds one report record as string fields plus a FromDate/ToDate range, and reports most changes
 * to listeners through INotifyPropertyChanged. Each notifying setter stores the new value first
 * and then passes its own property name to FireProperyChanged, which raises PropertyChanged only
 * when something has subscribed. Date, Time, TransactionStatus, VoucherNo and RNo store values
 * without notifying. The two yyyy-MM-dd strings are computed from FromDate and ToDate on every
 * read. No setter validates or compares values, so null is accepted and assigning an unchanged
 * value still raises an event.
 */
using System;
using System.ComponentModel;

namespace PrivoLia
{
    public class MachineBreakDownReportData : INotifyPropertyChanged
    {
        /// <summary>
        /// Every string backing field starts as an empty string, so reading a property before it is
        /// set gives "" rather than null. A setter can still store null later.
        /// </summary>
        private string branch = string.Empty;
        public string Branch
        {
            get => branch;
            set
            {
                branch = value;
                // The name is a hand-written literal that must match the property name exactly. If
                // the property is renamed and this literal is not, listeners receive a name that
                // no longer matches any property and bound views stop refreshing. The same holds
                // for every setter below.
                FireProperyChanged("Branch");
            }
        }

        private string date = string.Empty;
        /// <summary>
        /// Unlike most properties here, Date's setter raises no change notification. A listener
        /// only sees a new value when it reads the property again.
        /// </summary>
        public string Date {
            get => date;
            set => date = value;
        }

        private string agent = string.Empty;
        public string Agent
        {
            get => agent;
            set
            {
                agent = value;
                FireProperyChanged("Agent");
            }
        }

        private string transporter = string.Empty;
        public string Transporter
        {
            get => transporter;
            set
            {
                transporter = value;
                FireProperyChanged("Transporter");
            }
        }


        /// <summary>
        /// LRNo and LRDate are both held as plain strings, so no date parsing or format check
        /// happens on assignment.
        /// </summary>
        private string lrNo = string.Empty;
        public string LRNo
        {
            get => lrNo;
            set
            {
                lrNo = value;
                FireProperyChanged("LRNo");
            }
        }

        private string lrDate = string.Empty;
        public string LRDate
        {
            get => lrDate;
            set
            {
                lrDate = value;
                FireProperyChanged("LRDate");
            }
        }

        private string broker = string.Empty;
        public string Broker
        {
            get => broker;
            set
            {
                broker = value;
                FireProperyChanged("Broker");
            }
        }

        private string waybill = string.Empty;

        public string Waybill
        {
            get => waybill;
            set
            {
                waybill = value;
                FireProperyChanged("Waybill");
            }
        }

        private string vehicle = string.Empty;

        public string Vehicle
        {
            get => vehicle;
            set
            {
                vehicle = value;
                FireProperyChanged("Vehicle");
            }
        }

        private string driver = string.Empty;
        public string Driver
        {
            get => driver;
            set
            {
                driver = value;
                FireProperyChanged("Driver");
            }
        }

        private string lastVNo = string.Empty;

        /// <summary>
        /// Stored and announced like the other text fields. Nothing in this class looks the value
        /// up or interprets it.
        /// </summary>
        private string priceList = string.Empty;
        public string PriceList
        {
            get => priceList;
            set
            {
                priceList = value;
                FireProperyChanged("PriceList");
            }
        }



        private string voucherType = string.Empty;
        public string VoucherType
        {
            get => voucherType;
            set
            {
                voucherType = value;
                FireProperyChanged("VoucherType");
            }
        }

        private string executive = string.Empty;
        public string Executive
        {
            get => executive;
            set
            {
                executive = value;
                FireProperyChanged("Executive");
            }
        }

        /// <summary>
        /// RefBillDate is a string like LRDate, separate from the DateTime-typed FromDate and
        /// ToDate below.
        /// </summary>
        private string refBillDate = string.Empty;
        public string RefBillDate
        {
            get => refBillDate;
            set
            {
                refBillDate = value;
                FireProperyChanged("RefBillDate");
            }
        }

        private string refBillNo = string.Empty;
        public string RefBillNo
        {
            get => refBillNo;
            set
            {
                refBillNo = value;
                FireProperyChanged("RefBillNo");
            }
        }



        private string remarks = string.Empty;
        public string Remarks
        {
            get => remarks;
            set
            {
                remarks = value;
                FireProperyChanged("Remarks");
            }
        }

        /// <summary>
        /// FromTime, ToTime and TotTime are independent strings, so TotTime is not derived from the
        /// other two and must be set by the caller.
        /// </summary>
        private string fromTime = string.Empty;
        public string FromTime
        {
            get => fromTime;
            set
            {
                fromTime = value;
                FireProperyChanged("FromTime");
            }
        }

        private string toTime = string.Empty;
        public string ToTime
        {
            get => toTime;
            set
            {
                toTime = value;
                FireProperyChanged("ToTime");
            }
        }

        private string machine = string.Empty;
        public string Machine
        {
            get => machine;
            set
            {
                machine = value;
                FireProperyChanged("Machine");
            }
        }

        private string totTime = string.Empty;
        public string TotTime
        {
            get => totTime;
            set
            {
                totTime = value;
                FireProperyChanged("TotTime");
            }
        }

        private string shift = string.Empty;
        public string Shift
        {
            get => shift;
            set
            {
                shift = value;
                FireProperyChanged("Shift");
            }
        }

        private string breakDown = string.Empty;
        public string BreakDown
        {
            get => breakDown;
            set
            {
                breakDown = value;
                FireProperyChanged("BreakDown");
            }
        }

        /// <summary>
        /// Stored as given under the name RootCase; the literal passed to FireProperyChanged must
        /// keep this exact spelling.
        /// </summary>
        private string rootCase = string.Empty;
        public string RootCase
        {
            get => rootCase;
            set
            {
                rootCase = value;
                FireProperyChanged("RootCase");
            }
        }

        private string actionPlanned = string.Empty;
        public string ActionPlanned
        {
            get => actionPlanned;
            set
            {
                actionPlanned = value;
                FireProperyChanged("ActionPlanned");
            }
        }

        private string narration = string.Empty;
        public string Narration
        {
            get => narration;
            set
            {
                narration = value;
                FireProperyChanged("Narration");
            }
        }

        private string narration1 = string.Empty;
        public string Narration1
        {
            get => narration1;
            set
            {
                narration1 = value;
                FireProperyChanged("Narration1");
            }
        }

        private string sftSupvr = string.Empty;
        public string SftSupvr
        {
            get => sftSupvr;
            set
            {
                sftSupvr = value;
                FireProperyChanged("SftSupvr");
            }
        }

        private string prdnInch = string.Empty;
        public string PrdnInch
        {
            get => prdnInch;
            set
            {
                prdnInch = value;
                FireProperyChanged("PrdnInch");
            }
        }

        /// <summary>
        /// An auto-property with no notification, so it reads 0 until assigned.
        /// </summary>
        public int RNo { get; set; }

        /// <summary>
        /// The initializer captures the local time at construction, including the time of day, not
        /// just the date. toDate's initializer runs separately a moment later, so the two fields
        /// can differ by a few ticks.
        /// </summary>
        private DateTime fromDate=DateTime.Now;

        /// <summary>
        /// The custom format keeps only the date part, with a four-digit year and two-digit month
        /// and day. For example, month 7 and day 4 end the string in -07-04. Changing FromDate
        /// raises only "FromDate", so a binding to this string is not told to reread it.
        /// </summary>
        public string FromDateAsyyyyMMdd => FromDate.ToString("yyyy-MM-dd");
        public string ToDateAsyyyyMMdd => ToDate.ToString("yyyy-MM-dd");


        private DateTime toDate=DateTime.Now ;

        public DateTime ToDate
        {
            get => toDate;
            set
            {
                // No check ties ToDate to FromDate, so a range that ends before it starts is
                // stored as given.
                toDate = value;
                FireProperyChanged("ToDate");
            }
        }

        public DateTime FromDate

        {
            get => fromDate;
            set
            {
                // The field is written before the event is raised, so a handler reading FromDate
                // or FromDateAsyyyyMMdd inside the callback already sees the new value.
                fromDate = value;
                FireProperyChanged("FromDate");
            }
        }

        /// <summary>
        /// Formula1 through Formula5 are plain strings with change notification. This class never
        /// evaluates or combines them.
        /// </summary>
        private string formula1 = string.Empty;
        public string Formula1
        {
            get => formula1;
            set
            {
                formula1 = value;
                FireProperyChanged("Formula1");
            }
        }

        private string formula2 = string.Empty;
        public string Formula2
        {
            get => formula2;
            set
            {
                formula2 = value;
                FireProperyChanged("Formula2");
            }
        }

        private string formula3 = string.Empty;
        public string Formula3
        {
            get => formula3;
            set
            {
                formula3 = value;
                FireProperyChanged("Formula3");
            }
        }

        private string formula4 = string.Empty;
        public string Formula4
        {
            get => formula4;
            set
            {
                formula4 = value;
                FireProperyChanged("Formula4");
            }
        }

        private string formula5 = string.Empty;
        public string Formula5
        {
            get => formula5;
            set
            {
                formula5 = value;
                FireProperyChanged("Formula5");
            }
        }

        private string vN = string.Empty;
        /// <summary>
        /// VN and VS notify like the other text fields. Nothing here links them to each other or to
        /// VoucherNo.
        /// </summary>
        public string VN {
            get => vN;
            set
            {
                vN = value;
                FireProperyChanged("VN");
            }
        }
        private string vS = string.Empty;
        public string VS
        {
            get => vS;
            set
            {
                vS = value;
                FireProperyChanged("VS");
            }
        }

        /// <summary>
        /// Time stores without notifying, so a view bound to it only shows a new value after it
        /// rereads the property.
        /// </summary>
        private string time = string.Empty;
        public string Time
        {
            get => time;
            set => time = value;
        }

        /// <summary>
        /// TransactionStatus accepts any string. There is no fixed set of allowed values and no
        /// change event.
        /// </summary>
        private string transactionStatus = string.Empty;
        public string TransactionStatus
        {
            get => transactionStatus;
            set => transactionStatus = value;
        }

        /// <summary>
        /// VoucherNo has no change notification either, unlike VoucherType above.
        /// </summary>
        private string voucherNo = string.Empty;
        public string VoucherNo
        {
            get => voucherNo;
            set => voucherNo = value;
        }

        /// <summary>
        /// Handlers receive this record as sender and the property name in the event arguments.
        /// </summary>
        public event PropertyChangedEventHandler PropertyChanged;
        private void FireProperyChanged(string propertyName)
        {
            // With no subscribers the event is null, so the method returns instead of invoking it.
            if (PropertyChanged is null) return;
            // Every call in this class passes a non-empty literal, so this guard never stops an
            // event raised from here.
            if (string.IsNullOrEmpty(propertyName)) return;
            PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
        }

        /// <summary>
        /// All initial state comes from the field initializers. The constructor adds nothing, so a
        /// new record has empty strings, RNo 0, and both dates set to the construction time.
        /// </summary>
        public MachineBreakDownReportData()
        {
        }
    }

}
