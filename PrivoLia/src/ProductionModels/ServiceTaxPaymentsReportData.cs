using System;

namespace PrivoLia.ProductionModels
{
    /// <summary>
    /// Model for Service Tax Payment voucher Report.
    /// will store the information of all fields in the voucher's body section.
    /// Notifies attached UI controls when their values change.
    /// </summary>
    public class ServiceTaxPaymentsReportData:System.ComponentModel.INotifyPropertyChanged
    {
        // Attach the PropertyChageHandler
        public event System.ComponentModel.PropertyChangedEventHandler PropertyChanged;


        // Property to store the Abatement Amount.
        private decimal abitmentAmt = 0;
        /// <summary>
        /// Setters in this class only store the value and nothing is derived. AbitmentAmt,
        /// TaxableAmt and the other amounts must therefore arrive already computed.
        /// </summary>
        public decimal AbitmentAmt
        {
            get { return abitmentAmt; }
            // No notification is raised, so a change made after the row is bound is not pushed to
            // the UI.
            set { abitmentAmt = value; }
        }


        // Property to store the Taxable Amount.
        private decimal taxableAmt = 0;
        public decimal TaxableAmt
        {
            get { return taxableAmt; }
            set { taxableAmt = value; }
        }

        // Property to store the Year.
        private string year = string.Empty;
        public string Year
        {
            get { return year; }
            set { year = value; }
        }

        //Property to store the From Date as a string in YYYYMMDD format.
        public string FromDateAsyyyyMMdd { get { return FromDate.ToString("yyyy-MM-dd"); } }

        //Property to store the To Date as a string in YYYYMMDD format.
        public string ToDateAsyyyyMMdd { get { return ToDate.ToString("yyyy-MM-dd"); } }

        // Property to store the To Date.
        private DateTime toDate = DateTime.Now;
        /// <summary>
        /// Only ToDate and FromDate raise PropertyChanged in this class. FromDateAsyyyyMMdd and
        /// ToDateAsyyyyMMdd raise nothing, so their text is refreshed only when it is read again.
        /// Both dates default to the creation time of the row.
        /// </summary>
        public DateTime ToDate
        {
            get { return toDate; }
            set
            {
                toDate = value;
                FireProperyChanged("ToDate");
            }
        }

        // Property to store the From Date.
        private DateTime fromDate = DateTime.Now;
        public DateTime FromDate
        {
            get { return fromDate; }
            set
            {
                fromDate = value;
                FireProperyChanged("FromDate");
            }
        }

        //Property to store the Row Number.
        public int RNo { get; set; }

        //Property to store the Voucher Number.
        private string voucherNo = string.Empty;
        public string VoucherNo
        {
            get { return voucherNo; }
            set { voucherNo = value; }
        }

        // Property to store the Cost Centre.
        private string costCenter = string.Empty;
        public string CostCentre
        {
            get { return costCenter; }
            set { costCenter = value; }
        }

        //Property to store the Period.
        private string period = string.Empty;
        public string Period
        {
            get { return period; }
            set { period = value; }
        }

        // Property to store the Executive.
        private string executive = string.Empty;
        public string Executive
        {
            get { return executive; }
            set { executive = value; }
        }

        // Property to capture Division.
        private string division = string.Empty;
        public string Division
        {
            get { return division; }
            set { division = value; }
        }

        // Property to store the Voucher Type of the voucher.
        private string voucherType = string.Empty;
        public string VoucherType
        {
            get { return voucherType; }
            set { voucherType = value; }
        }

        // Property to store the Broker.
        private string broker = string.Empty;
        public string Broker
        {
            get { return broker; }
            set { broker = value; }
        }

        // Property to store the Waybill Number.
        private string waybill = string.Empty;
        public string Waybill
        {
            get { return waybill; }
            set { waybill = value; }
        }

        // Property to store the Vehicle No.
        private string vehicle = string.Empty;
        public string Vehicle
        {
            get { return vehicle; }
            set { vehicle = value; }
        }

        // Property to store the Driver Name.
        private string driver = string.Empty;
        public string Driver
        {
            get { return driver; }
            set { driver = value; }
        }


        // Property to store the Date.
        private string date = string.Empty;
        /// <summary>
        /// The date is kept as text in whatever format the caller supplies. Nothing here parses or
        /// checks it.
        /// </summary>
        public string Date
        {
            get { return date; }
            set { date = value; }
        }

        // Property to store the Branch.
        private string branch = string.Empty;
        public string Branch
        {
            get { return branch; }
            set { branch = value; }
        }

        // Property to store the Reference Bill Number.
        private string refBillNo = string.Empty;
        public string RefBillNo
        {
            get { return refBillNo; }
            set { refBillNo = value; }
        }

        // Property to capture Reference Bill Date.
        private string refBillDate = string.Empty;
        /// <summary>
        /// As with Date, the text is stored exactly as supplied.
        /// </summary>
        public string RefBillDate
        {
            get { return refBillDate; }
            set { refBillDate = value; }
        }

        // Property to capture Remarks.
        private string remarks = string.Empty;
        public string Remarks
        {
            get { return remarks; }
            set { remarks = value; }
        }

        // Property to capture Line Information
        private string lineInfo = string.Empty;
        public string LineInfo
        {
            get { return lineInfo; }
            set { lineInfo = value; }
        }

        // Property to capture Narration 1.
        private string narration1 = string.Empty;
        public string Narration1
        {
            get { return narration1; }
            set { narration1 = value; }
        }

        // Property to capture Narration 2.
        private string narration2 = string.Empty;
        public string Narration2
        {
            get { return narration2; }
            set { narration2 = value; }
        }

        //Property to store the Penalty Amount.
        private decimal penalty = 0;
        public decimal Penalty
        {
            get { return penalty; }
            set { penalty = value; }
        }

        //Property to store the Gross Amount.
        private decimal gross = 0;
        public decimal Gross
        {
            get { return gross; }
            set { gross = value; }
        }

        // Property to store Provider PCNT.
        private decimal provider = 0;
        public decimal Provider
        {
            get { return provider; }
            set { provider = value; }
        }

        // Property to store ABT PCNT
        private decimal aBDT = 0;
        public decimal Abdt
        {
            get { return aBDT; }
            set { aBDT = value; }
        }

        // Proerty to store the Receiver PCNT
        private decimal receiver = 0;
        /// <summary>
        /// Receiver starts at 0 here, while the body and summary models start it at 100. A row that
        /// never has it assigned reports 0.
        /// </summary>
        public decimal Receiver
        {
            get { return receiver; }
            set { receiver = value; }
        }

        // Property to store the A.V amount
        private decimal aV = 0;
        public decimal AV
        {
            get { return aV; }
            set { aV = value; }
        }

        //Property to store the S.T Rate.
        private decimal stRate = 0;
        /// <summary>
        /// The rate is stored only on the report row. The body model applies a fixed 14 percent and
        /// keeps no rate field.
        /// </summary>
        public decimal STRate
        {
            get { return stRate; }
            set { stRate = value; }
        }

        // Property to store the Service Tax Amount.
        private decimal serviceTax = 0;
        public decimal ServiceTax
        {
            get { return serviceTax; }
            set { serviceTax = value; }
        }

        // Property to store the SBC Amount
        private decimal sBC = 0;
        public decimal SBC
        {
            get { return sBC; }
            set { sBC = value; }
        }

        // Property to store the Interest Amount.
        private decimal interest = 0;
        public decimal Interest
        {
            get { return interest; }
            set { interest = value; }
        }

        // Property to store the Total Amount.
        private decimal total = 0;
        public decimal Total
        {
            get { return total; }
            set { total = value; }
        }

        // Property to hold the Account
        private string account = string.Empty;
        /// <summary>
        /// Account is plain text here, not the master record held by the body model.
        /// </summary>
        public string Account
        {
            get { return account; }
            set { account = value; }
        }

        /// <summary>
        /// PropertyChanged has no initial handler, so nothing is raised until a listener attaches.
        /// Null or empty names are ignored.
        /// </summary>
        private void FireProperyChanged(string propertyName)
        {
            if (PropertyChanged != null)
            {
                if (!string.IsNullOrEmpty(propertyName))
                {
                    PropertyChanged(this, new System.ComponentModel.PropertyChangedEventArgs(propertyName));
                }
            }
        }



    }
}
