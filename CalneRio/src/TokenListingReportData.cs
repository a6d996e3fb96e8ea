/*
 * Carries the values for a token listing report. It holds a date range that can be read back as
 * year-month-day text, along with per-token fields for vehicle check-in and check-out, users,
 * durations, amounts, tax parts, shifts and counts. Most setters store their value and then call
 * FirePropertyChanged with the property's name; a handful of text properties and RNo store without
 * notifying. The two formatted date properties are read-only and computed on each read. Defaults
 * that depend on time are taken from the local clock when the object is constructed, so each new
 * instance starts from its own creation moment.
 */
using System;
using System.ComponentModel;

namespace CalneRio
{
    public class TokenListingReportData : INotifyPropertyChanged
    {
        string date = string.Empty;
        /// <summary>
        /// Date and Month have plain setters that raise no PropertyChanged, so a bound view shows a
        /// new value only when it reads the object again.
        /// </summary>
        public string Date
        {
            get { return date; }
            set { date = value; }
        }

        string month = string.Empty;
        public string Month
        {
            get { return month; }
            set { month = value; }
        }

        /// <summary>
        /// Defaults to the local date and time at construction, including the time of day rather
        /// than midnight; ToDate starts the same way.
        /// </summary>
        DateTime fromDate = DateTime.Now;
        public DateTime FromDate
        {
            get { return fromDate; }
            set { fromDate = value; FirePropertyChanged("FromDate"); }
        }

        DateTime toDate = DateTime.Now;
        public DateTime ToDate
        {
            get { return toDate; }
            set { toDate = value; FirePropertyChanged("ToDate"); }
        }

        /// <summary>
        /// Recomputed from FromDate on every read, using the current culture, with the month and
        /// day zero-padded to two digits, so month 9 becomes 09. Setting FromDate raises only
        /// "FromDate", not this property's name, so a binding to this value refreshes only when it
        /// reads the object again.
        /// </summary>
        public string FromDateAsyyyyMMdd { get { return FromDate.ToString("yyyy-MM-dd"); } }

        /// <summary>
        /// Built the same way as FromDateAsyyyyMMdd, but from ToDate.
        /// </summary>
        public string ToDateAsyyyyMMdd { get { return ToDate.ToString("yyyy-MM-dd"); } }

        string vS = string.Empty;
        public string VS
        {
            get { return vS; }
            set { vS = value; FirePropertyChanged("VS"); }
        }

        string vN = string.Empty;
        public string VN
        {
            get { return vN; }
            set { vN = value; FirePropertyChanged("VN"); }
        }

        string voucherNo = string.Empty;
        /// <summary>
        /// Stores without notifying, unlike CheckInVoucherNo below.
        /// </summary>
        public string VoucherNo
        {
            get { return voucherNo; }
            set { voucherNo = value; }
        }

        string checkInDate = string.Empty;
        public string CheckInDate
        {
            get { return checkInDate; }
            set { checkInDate = value; FirePropertyChanged("CheckInDate"); }
        }
        /// <summary>
        /// Captured once at construction as 24-hour hours and minutes with the current culture's
        /// time separator, so a 2:05 PM start typically gives "14:05". Because it is text, it does
        /// not advance afterwards and is not linked to CheckInDate.
        /// </summary>
        string checkInTime = string.Format("{0:HH:mm}", DateTime.Now);
        public string CheckInTime
        {
            get { return checkInTime; }
            set { checkInTime = value; FirePropertyChanged("CheckInTime"); }
        }

        string companyName = string.Empty;
        /// <summary>
        /// CompanyName, LocationName and ContractorDetails store without notifying.
        /// </summary>
        public string CompanyName
        {
            get { return companyName; }
            set { companyName = value; }
        }

        string locationName = string.Empty;
        public string LocationName
        {
            get { return locationName; }
            set { locationName = value; }
        }

        string contractorDetails = string.Empty;
        public string ContractorDetails
        {
            get { return contractorDetails; }
            set { contractorDetails = value; }
        }

        string checkInUserName = string.Empty;
        public string CheckInUserName
        {
            get { return checkInUserName; }
            set { checkInUserName = value; FirePropertyChanged("CheckInUserName"); }
        }

        string vehicleNo = string.Empty;
        public string VehicleNo
        {
            get { return vehicleNo; }
            set { vehicleNo = value; FirePropertyChanged("VehicleNo"); }
        }

        string tokenSeries = string.Empty;
        public string TokenSeries
        {
            get { return tokenSeries; }
            set { tokenSeries = value; FirePropertyChanged("TokenSeries"); }
        }

        int tokenNo = 0;
        public int TokenNo
        {
            get { return tokenNo; }
            set { tokenNo = value; FirePropertyChanged("TokenNo"); }
        }

        string checkOutDate = string.Empty;
        public string CheckOutDate
        {
            get { return checkOutDate; }
            set { checkOutDate = value; FirePropertyChanged("CheckOutDate"); }
        }

        /// <summary>
        /// Defaults like CheckInTime, from the clock at construction, so a new instance holds its
        /// creation time here until the value is set.
        /// </summary>
        string checkOutTime = string.Format("{0:HH:mm}", DateTime.Now);
        public string CheckOutTime
        {
            get { return checkOutTime; }
            set { checkOutTime = value; FirePropertyChanged("CheckOutTime"); }
        }

        /// <summary>
        /// Duration is decimal while TotalDuration is int. Nothing here derives either one from the
        /// other or from the check-in and check-out fields.
        /// </summary>
        decimal duartion = 0;
        public decimal Duration
        {
            get { return duartion; }
            set { duartion = value; FirePropertyChanged("Duration"); }
        }

        int totalDuration = 0;
        public int TotalDuration
        {
            get { return totalDuration; }
            set { totalDuration = value; FirePropertyChanged("TotalDuration"); }
        }

        /// <summary>
        /// TotalAmount, SettledAmount and PendingAmount are stored as assigned; this class never
        /// computes one from the others.
        /// </summary>
        decimal totalAmount = 0;
        public decimal TotalAmount
        {
            get { return totalAmount; }
            set { totalAmount = value; FirePropertyChanged("TotalAmount"); }
        }

        string vehicleType = string.Empty;
        public string VehicleType
        {
            get { return vehicleType; }
            set { vehicleType = value; FirePropertyChanged("VehicleType"); }
        }

        string tarrif = string.Empty;
        public string Tarrif
        {
            get { return tarrif; }
            set { tarrif = value; FirePropertyChanged("Tarrif"); }
        }

        int vType = 0;
        public int VType
        {
            get { return vType; }
            set { vType = value; FirePropertyChanged("VType"); }
        }

        string checkOutUserName = string.Empty;
        public string CheckOutUserName
        {
            get { return checkOutUserName; }
            set { checkOutUserName = value; FirePropertyChanged("CheckOutUserName"); }
        }

        string checkInVoucherNo = string.Empty;
        public string CheckInVoucherNo
        {
            get { return checkInVoucherNo; }
            set { checkInVoucherNo = value; FirePropertyChanged("CheckInVoucherNo"); }
        }

        string settlement = string.Empty;
        public string Settlement
        {
            get { return settlement; }
            set { settlement = value; FirePropertyChanged("Settlement"); }
        }

        long userId = 0;
        public long UserId
        {
            get { return userId; }
            set { userId = value; FirePropertyChanged("UserId"); }
        }

        decimal settledAmount = 0;
        public decimal SettledAmount
        {
            get { return settledAmount; }
            set { settledAmount = value; FirePropertyChanged("SettledAmount"); }
        }

        string remarks = string.Empty;
        public string Remarks
        {
            get { return remarks; }
            set { remarks = value; FirePropertyChanged("Remarks"); }
        }

        decimal pendingAmount = 0;
        public decimal PendingAmount
        {
            get { return pendingAmount; }
            set { pendingAmount = value; FirePropertyChanged("PendingAmount"); }
        }

        /// <summary>
        /// Five independent formula text slots, each empty until set and each notifying under its
        /// own name.
        /// </summary>
        string formula1 = string.Empty;
        public string Formula1
        {
            get { return formula1; }
            set { formula1 = value; FirePropertyChanged("Formula1"); }
        }
        string formula2 = string.Empty;
        public string Formula2
        {
            get { return formula2; }
            set { formula2 = value; FirePropertyChanged("Formula2"); }
        }
        string formula3 = string.Empty;
        public string Formula3
        {
            get { return formula3; }
            set { formula3 = value; FirePropertyChanged("Formula3"); }
        }
        string formula4 = string.Empty;
        public string Formula4
        {
            get { return formula4; }
            set { formula4 = value; FirePropertyChanged("Formula4"); }
        }
        string formula5 = string.Empty;
        public string Formula5
        {
            get { return formula5; }
            set { formula5 = value; FirePropertyChanged("Formula5"); }
        }
        string settledDate = string.Empty;
        public string SettledDate
        {
            get { return settledDate; }
            set { settledDate = value; FirePropertyChanged("SettledDate"); }
        }

        long shiftId = 0;
        public long ShiftId
        {
            get { return shiftId; }
            set { shiftId = value; FirePropertyChanged("ShiftId"); }
        }

        string shift = string.Empty;
        public string Shift
        {
            get { return shift; }
            set { shift = value; FirePropertyChanged("Shift"); }
        }

        string time = string.Empty;
        public string Time
        {
            get { return time; }
            set { time = value; FirePropertyChanged("Time"); }
        }

        /// <summary>
        /// Plain ints starting at 0; nothing here keeps the in and out counts related or
        /// non-negative.
        /// </summary>
        int vehicleInCount = 0;
        public int VehicleInCount
        {
            get { return vehicleInCount; }
            set { vehicleInCount = value; FirePropertyChanged("VehicleInCount"); }
        }

        int vehicleOutCount = 0;
        public int VehicleOutCount
        {
            get { return vehicleOutCount; }
            set { vehicleOutCount = value; FirePropertyChanged("VehicleOutCount"); }
        }

        /// <summary>
        /// An auto-property, so assigning it raises no PropertyChanged.
        /// </summary>
        public int RNo { get; set; }

        /// <summary>
        /// AssVal, CGST, SGST and Roundoff are kept separately from FinalAmount, whose getter
        /// returns finalAmt as set rather than their sum.
        /// </summary>
        decimal assVal = 0;
        public decimal AssVal
        {
            get { return assVal; }
            set { assVal = value; FirePropertyChanged("AssVal"); }
        }

        decimal cGST = 0;
        public decimal CGST
        {
            get { return cGST; }
            set { cGST = value; FirePropertyChanged("CGST"); }
        }

        decimal sGST = 0;
        public decimal SGST
        {
            get { return sGST; }
            set { sGST = value; FirePropertyChanged("SGST"); }
        }

        decimal roundoff = 0;
        public decimal Roundoff
        {
            get { return roundoff; }
            set { roundoff = value; FirePropertyChanged("Roundoff"); }
        }

        decimal finalAmt = 0;
        public decimal FinalAmount
        {
            get { return finalAmt; }
            set { finalAmt = value; FirePropertyChanged("FinalAmount"); }
        }

        /// <summary>
        /// VInVno and VOutVno store without notifying.
        /// </summary>
        string vInVno = string.Empty;
        public string VInVno
        {
            get { return vInVno; }
            set { vInVno = value; }
        }

        string vOutVno = string.Empty;
        public string VOutVno
        {
            get { return vOutVno; }
            set { vOutVno = value; }
        }

        public TokenListingReportData()
        {
        }

        /// <summary>
        /// Stays null until a handler subscribes; FirePropertyChanged tests this before raising.
        /// </summary>
        public event PropertyChangedEventHandler PropertyChanged;

        /// <summary>
        /// Raises the event for the given name only when a handler is attached and the name is
        /// non-empty. Properties whose setters skip this call never raise anything.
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
    }
}
