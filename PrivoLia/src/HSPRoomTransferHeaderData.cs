/*
 * Holds the header of a hospital room transfer as a bindable object. Each notifying setter stores
 * its value and calls one shared notifier, which raises PropertyChanged, replaces nulls in the
 * master-data properties and recomputes dependent figures. Choosing a room type pulls its rate
 * from the owning view model. Choosing a transfer room, or changing the transfer date or time,
 * recomputes the day count from check-in to transfer, and a new day count or previous-room rate
 * recomputes the total as rate times days. Check-in date and time must be filled first, and all of
 * this runs only while PropertyChanged has a subscriber.
 */
using PrivoLia.HospitalManagementModel;
using TalleTor.Constants;
using TalleTor.Helpers;
using System;
using System.ComponentModel;

namespace PrivoLia
{
    /// <summary>
    /// Extends HSPPatientBasicInfoData with voucher, account, room and timing fields for one
    /// transfer; most properties notify, and the notifier chains their dependencies.
    /// </summary>
    public class HSPRoomTransferHeaderData : HSPPatientBasicInfoData, INotifyPropertyChanged
    {
        /// <summary>
        /// Owning view model: the notifier calls it for room rates and, through its hmh member, for
        /// day counts, so it must be non-null before RoomType, TransferRoom, TransferDate or
        /// TransferTime change.
        /// </summary>
        HSPRoomTransferViewModel _viewModel;
        /// <summary>
        /// Plain auto property: it raises no change notification, so bound views do not refresh
        /// when code sets it.
        /// </summary>
        public string PartyEmail { get; set; }
        //Hospital Room Tranfer
        int import = 0;
        int manualVoucher = 0;
        private DataConnHelper dch = new DataConnHelper();
        DateTime date = DateTime.Now;
        DateTime refBillDate = DateTime.Now;
        string refBillNo = string.Empty;
        string remarks = string.Empty;
        string registrationId = string.Empty;
        string mobileNo = string.Empty;
        string name = string.Empty;
        string hName = string.Empty;
        string lastVNo = string.Empty;
        string transactedUser = string.Empty;
        private CommonMstData branch = new CommonMstData();
        private CommonMstData priceList = new CommonMstData();
        private CommonMstData salesAccount = new CommonMstData();
        private CommonMstData patientAccount = new CommonMstData();
        private DateTime lRDate = DateTime.Now;
        private string lRNo = string.Empty;
        private CommonMstData room = new CommonMstData();
        private CommonMstData roomType = new CommonMstData();

        private CommonMstData cashAccount = new CommonMstData();
        private CommonMstData cardAccount = new CommonMstData();
        private CommonMstData previousRoom = new CommonMstData();
        private CommonMstData transferRoom = new CommonMstData();
        decimal roomAmount = 0;
        private CommonMstData fromRoomType = new CommonMstData();
        decimal fromRoomAmount = 0;
        /// <summary>
        /// Starts at the session default date, which NoOfDaysCalculation reads as check-in not yet
        /// set, so no day count is computed until CheckInDate is assigned.
        /// </summary>
        DateTime checkInDate = LoginUserSession._defaultDate;
        DateTime transferDate = DateTime.Now;
        string checkInTime = string.Empty;
        /// <summary>
        /// Defaults to the current clock time as a 24-hour string, for example 14:05, and is passed
        /// unchanged to the day count.
        /// </summary>
        string transferTime = $"{DateTime.Now:HH:mm}";
        /// <summary>
        /// Kept equal to fromRoomAmount times noOfDays by the notifier rather than set by callers.
        /// </summary>
        decimal totalRoomAmount = 0;
        int noOfDays = 0;
        private long checkInTransId = 0;
        /// <summary>
        /// Only stores the view model; the notifier uses it later, not here.
        /// </summary>
        public HSPRoomTransferHeaderData(HSPRoomTransferViewModel viewmodel)
        {
            this._viewModel = viewmodel;
        }
        public long CheckInTransId
        {
            get { return checkInTransId; }
            set { checkInTransId = value; FirePropertyChanged("CheckInTransId"); }
        }
        public int NoOfDays
        {
            get { return noOfDays; }
            // Any change, including one made by NoOfDaysCalculation, makes the notifier recompute
            // TotalRoomAmount.
            set { noOfDays = value; FirePropertyChanged("NoOfDays"); }
        }
        public decimal TotalRoomAmount
        {
            get { return totalRoomAmount; }
            set { totalRoomAmount = value; FirePropertyChanged("TotalRoomAmount"); }
        }

        public string TransferTime
        {
            get { return transferTime; }
            set { transferTime = value; FirePropertyChanged("TransferTime"); }
        }

        public string CheckInTime
        {
            get { return checkInTime; }
            set { checkInTime = value; FirePropertyChanged("CheckInTime"); }
        }

        public DateTime TransferDate
        {
            get { return transferDate; }
            set { transferDate = value; FirePropertyChanged("TransferDate"); }
        }

        public DateTime CheckInDate
        {
            get { return checkInDate; }
            set { checkInDate = value; FirePropertyChanged("CheckInDate"); }
        }

        public decimal FromRoomAmount
        {
            get { return fromRoomAmount; }
            // Changing the previous room's rate also recomputes TotalRoomAmount with the current
            // day count.
            set { fromRoomAmount = value; FirePropertyChanged("FromRoomAmount"); }
        }

        public CommonMstData FromRoomType
        {
            get { return fromRoomType; }
            set { fromRoomType = value; FirePropertyChanged("FromRoomType"); }
        }

        public decimal RoomAmount
        {
            get { return roomAmount; }
            set { roomAmount = value; FirePropertyChanged("RoomAmount"); }
        }

        public CommonMstData PreviousRoom
        {
            get { return previousRoom; }
            set { previousRoom = value; FirePropertyChanged("PreviousRoom"); }
        }

        public CommonMstData TransferRoom
        {
            get { return transferRoom; }
            // Setting this triggers a day count, or a reset to zero days when the room Id is 0.
            set { transferRoom = value; FirePropertyChanged("TransferRoom"); }
        }

        public CommonMstData CardAccount
        {
            get { return cardAccount; }
            set { cardAccount = value; FirePropertyChanged("CardAccount"); }
        }

        public CommonMstData CashAccount
        {
            get { return cashAccount; }
            set { cashAccount = value; FirePropertyChanged("CashAccount"); }
        }

        public CommonMstData SalesAccount
        {
            get { return salesAccount; }
            set { salesAccount = value; FirePropertyChanged("SalesAccount"); }
        }

        public CommonMstData PatientAccount
        {
            get { return patientAccount; }
            set { patientAccount = value; FirePropertyChanged("PatientAccount"); }
        }

        public DateTime LRDate
        {
            get { return lRDate; }
            set { lRDate = value; FirePropertyChanged("LRDate"); }
        }

        public string LRNo
        {
            get { return lRNo; }
            set { lRNo = value; FirePropertyChanged("LRNo"); }
        }

        public CommonMstData Room
        {
            get { return room; }
            set { room = value; FirePropertyChanged("Room"); }
        }

        public CommonMstData RoomType
        {
            get { return roomType; }
            // Setting a room type with a positive Id refreshes RoomAmount from the view model.
            set { roomType = value; FirePropertyChanged("RoomType"); }
        }

        public CommonMstData PriceList
        {
            get { return priceList; }
            set { priceList = value; FirePropertyChanged("PriceList"); }
        }

        public int ManualVoucher
        {
            get { return manualVoucher; }
            set { manualVoucher = value; FirePropertyChanged("ManualVoucher"); }
        }

        public int Import
        {
            get { return import; }
            set { import = value; FirePropertyChanged("Import"); }
        }

        public CommonMstData Branch
        {
            get { return branch; }
            set { branch = value; FirePropertyChanged("Branch"); }
        }

        public string TransactedUser
        {
            get { return transactedUser; }
            set { transactedUser = value; FirePropertyChanged("TransactedUser"); }
        }

        /// <summary>
        /// Like PartyEmail, these three voucher properties raise no change notification.
        /// </summary>
        public string VoucherSeries { get; set; }

        public int VoucherNo { get; set; }

        public string VoucherSeriesNo { get; set; }

        public string LastVNo
        {
            get { return lastVNo; }
            set { lastVNo = value; FirePropertyChanged("LastVNo"); }
        }

        public string MobileNo
        {
            get { return mobileNo; }
            set { mobileNo = value; FirePropertyChanged("MobileNo"); }
        }

        public string Name
        {
            get { return name; }
            set { name = value; FirePropertyChanged("Name"); }
        }

        public string HName
        {
            get { return hName; }
            set { hName = value; FirePropertyChanged("HName"); }
        }

        public string RegistrationId
        {
            get { return registrationId; }
            set { registrationId = value; FirePropertyChanged("RegistrationId"); }
        }
        public DateTime Date
        {
            get { return date; }
            set { date = value; FirePropertyChanged("Date"); }
        }

        public DateTime RefBillDate
        {
            get { return refBillDate; }
            set { refBillDate = value; FirePropertyChanged("RefBillDate"); }
        }

        public string RefBillNo
        {
            get { return refBillNo; }
            set { refBillNo = value; FirePropertyChanged("RefBillNo"); }
        }
        public string Remarks
        {
            get { return remarks; }
            set { remarks = value; FirePropertyChanged("Remarks"); }
        }


        public event PropertyChangedEventHandler PropertyChanged;
        /// <summary>
        /// Raises the event before running dependent logic. When it replaces a null, it does so
        /// through the setter, which re-enters this method, so subscribers get two notifications:
        /// first with null, then with the fresh empty CommonMstData.
        /// </summary>
        void FirePropertyChanged(string propertyName)
        {
            // With no subscriber attached, nulls are left in place and no derived value is
            // computed, so derived fields update only once a view has bound.
            if (PropertyChanged != null)
            {
                if (!string.IsNullOrEmpty(propertyName))
                {
                    PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
                    if (propertyName == nameof(this.Branch))
                    {
                        if (this.Branch == null) { this.Branch = new CommonMstData(); }
                    }
                    else if (propertyName == nameof(this.PriceList))
                    {
                        if (this.PriceList == null) { this.PriceList = new CommonMstData(); }
                    }
                    else if (propertyName == nameof(this.CashAccount))
                    {
                        if (this.CashAccount == null) { this.CashAccount = new CommonMstData(); }
                    }
                    else if (propertyName == nameof(this.CardAccount))
                    {
                        if (this.CardAccount == null) { this.CardAccount = new CommonMstData(); }
                    }
                    else if (propertyName == nameof(this.SalesAccount))
                    {
                        if (this.SalesAccount == null) { this.SalesAccount = new CommonMstData(); }
                    }
                    else if (propertyName == nameof(this.PatientAccount))
                    {
                        if (this.PatientAccount == null) { this.PatientAccount = new CommonMstData(); }
                    }
                    else if (propertyName == nameof(this.Room))
                    {
                        if (this.Room == null) { this.Room = new CommonMstData(); }
                    }
                    else if (propertyName == nameof(this.RoomType))
                    {
                        if (this.RoomType == null) { this.RoomType = new CommonMstData(); }
                        // The re-entrant call for a replaced null has already run; the Id check
                        // means an empty selection leaves RoomAmount at its previous value.
                        if (this.RoomType != null && RoomType.Id > 0)
                        {
                            // Sets the new room type's rate, which does not feed TotalRoomAmount;
                            // the total uses FromRoomAmount.
                            this.RoomAmount = this._viewModel.GetRoomAmount(RoomType.Id);
                        }
                    }
                    else if (propertyName == nameof(this.FromRoomType))
                    {
                        if (this.FromRoomType == null) { this.FromRoomType = new CommonMstData(); }
                    }
                    else if (propertyName == nameof(this.PreviousRoom))
                    {
                        if (this.PreviousRoom == null) { this.PreviousRoom = new CommonMstData(); }
                    }
                    else if (propertyName == nameof(this.TransferRoom))
                    {
                        if (this.TransferRoom == null) { this.TransferRoom = new CommonMstData(); }
                        // An Id of 0 means no transfer room, so days drop to zero, and that
                        // cascades TotalRoomAmount to zero.
                        if (this.TransferRoom.Id == 0)
                        {
                            this.NoOfDays = 0;
                        }
                        else
                        {
                            NoOfDaysCalculation();
                        }
                    }
                    else if (propertyName == nameof(this.TransferDate) || propertyName == nameof(this.TransferTime))
                    {
                        // Runs whether or not a transfer room is chosen, so editing the date or
                        // time alone still refreshes the day count.
                        NoOfDaysCalculation();
                    }
                    else if(propertyName == nameof(this.NoOfDays))
                    { 
                        // Setting NoOfDays from inside the notifier re-enters it here, which gives
                        // the chain TransferRoom to NoOfDays to TotalRoomAmount.
                        TotalRoomAmountcalculation();
                    }
                    else if (propertyName == nameof(this.FromRoomAmount))
                    {
                        TotalRoomAmountcalculation();
                    }
                }
            }
        }

        private void TotalRoomAmountcalculation()
        {
            // Reads the fields directly, so it uses the values just stored; for example, a rate of
            // 1500 over 3 days gives 4500.
            this.TotalRoomAmount = this.fromRoomAmount * this.noOfDays;
        }

        private void NoOfDaysCalculation()
        {
            // All three conditions must hold: check-in date differs from the session default, and
            // both times are non-empty. Otherwise NoOfDays keeps its previous value and the total
            // is not recomputed.
            if(LoginUserSession._defaultDate!=this.CheckInDate && !string.IsNullOrEmpty(CheckInTime) && !string.IsNullOrEmpty(TransferTime))
            NoOfDays = _viewModel.hmh.GetDaysCount(CheckInDate, CheckInTime,TransferDate, TransferTime);
        }
    }
}
