/*
 * Holds the header of a patient room allocation, extending HSPPatientBasicInfoData with voucher,
 * reference, account, room, check-in and charge fields. Most properties store their value and
 * raise PropertyChanged, while the few auto-properties raise nothing. FirePropertyChanged also
 * replaces a null assigned to several CommonMstData properties with an empty object, but only
 * while a handler is attached. The read-only date properties give Date as text in different
 * orderings.
 */
using TalleTor.Constants;
using TalleTor.Helpers;
using System;
using System.ComponentModel;

namespace PrivoLia
{
    public class HSPRoomAllocationsHeaderData : HospitalManagementModel.HSPPatientBasicInfoData, INotifyPropertyChanged
    {
        DataConnHelper dch = new DataConnHelper();

        int import = 0;
        public int Import
        {
            get { return import; }
            set
            {
                import = value;
                FirePropertyChanged("Import");
            }
        }
        int manualVoucher = 0;
        public int ManualVoucher
        {
            get { return manualVoucher; }
            set
            {
                manualVoucher = value;
                FirePropertyChanged("ManualVoucher");
            }
        }
        /// <summary>
        /// These auto-properties, like PartyEmail below, raise no change notification, so bound
        /// views are not told when they are assigned.
        /// </summary>
        public string VoucherSeries { get; set; }
        public int VoucherNo { get; set; }
        public string VoucherSeriesNo { get; set; }
        /// <summary>
        /// Date and the other DateTime fields here default to the clock reading at construction,
        /// time of day included.
        /// </summary>
        DateTime date = DateTime.Now;
        public DateTime Date
        {
            get { return date; }
            set
            {
                date = value;
                FirePropertyChanged("Date");
            }
        }

        DateTime refBillDate = DateTime.Now;
        public DateTime RefBillDate
        {
            get { return refBillDate; }
            set
            {
                refBillDate = value;
                FirePropertyChanged("RefBillDate");
            }
        }

        string refBillNo = string.Empty;
        public string RefBillNo
        {
            get { return refBillNo; }
            set
            {
                refBillNo = value;
                FirePropertyChanged("RefBillNo");
            }
        }

        string remarks = string.Empty;
        public string Remarks
        {
            get { return remarks; }
            set
            {
                remarks = value;
                FirePropertyChanged("Remarks");
            }
        }

        string registrationId = string.Empty;
        public string RegistrationId
        {
            get { return registrationId; }
            set
            {
                registrationId = value;
                FirePropertyChanged("RegistrationId");
            }
        }

        string name = string.Empty;
        public string Name
        {
            get { return name; }
            set
            {
                name = value;
                FirePropertyChanged("Name");
            }
        }

        string hName = string.Empty;
        public string HName
        {
            get { return hName; }
            set
            {
                hName = value;
                FirePropertyChanged("HName");
            }
        }

        string lastVNo = string.Empty;
        public string LastVNo
        {
            get { return lastVNo; }
            set
            {
                lastVNo = value;
                FirePropertyChanged("LastVNo");
            }
        }

        string transactedUser = string.Empty;
        public string TransactedUser
        {
            get { return transactedUser; }
            set
            {
                transactedUser = value;
                FirePropertyChanged("TransactedUser");
            }
        }

        CommonMstData branch = new CommonMstData();
        /// <summary>
        /// Assigning null is turned into an empty CommonMstData by FirePropertyChanged, provided a
        /// handler is attached.
        /// </summary>
        public CommonMstData Branch
        {
            get { return branch; }
            set
            {
                branch = value;
                FirePropertyChanged("Branch");
            }

        }
        /// <summary>
        /// PriceList is not in the null-replacement list of FirePropertyChanged, so it keeps null
        /// if null is assigned.
        /// </summary>
        CommonMstData priceList = new CommonMstData();
        public CommonMstData PriceList
        {
            get { return priceList; }
            set
            {
                priceList = value;
                FirePropertyChanged("PriceList");
            }

        }
        CommonMstData salesAccount = new CommonMstData();
        public CommonMstData SalesAccount
        {
            get { return salesAccount; }
            set
            {
                salesAccount = value;
                FirePropertyChanged("SalesAccount");
            }

        }

        CommonMstData patientAccount = new CommonMstData();
        public CommonMstData PatientAccount
        {
            get { return patientAccount; }
            set
            {
                patientAccount = value;
                FirePropertyChanged("PatientAccount");
            }

        }

        DateTime lRDate = DateTime.Now;
        public DateTime LRDate
        {
            get { return lRDate; }
            set
            {
                lRDate = value;
                FirePropertyChanged("LRDate");
            }
        }
        string lRNo = string.Empty;
        public string LRNo
        {
            get { return lRNo; }
            set
            {
                lRNo = value;
                FirePropertyChanged("LRNo");
            }
        }

        CommonMstData room = new CommonMstData();
        public CommonMstData Room
        {
            get { return room; }
            set
            {
                room = value;
                FirePropertyChanged("Room");
            }

        }
        CommonMstData roomType = new CommonMstData();
        public CommonMstData RoomType
        {
            get { return roomType; }
            set
            {
                roomType = value;
                FirePropertyChanged("RoomType");
            }

        }

        CommonMstData cashAccount = new CommonMstData();
        public CommonMstData CashAccount
        {
            get { return cashAccount; }
            set
            {
                cashAccount = value;
                FirePropertyChanged("CashAccount");
            }

        }

        CommonMstData cardAccount = new CommonMstData();
        public CommonMstData CardAccount
        {
            get { return cardAccount; }
            set
            {
                cardAccount = value;
                FirePropertyChanged("CardAccount");
            }

        }

        public string PartyEmail { get; set; }

        decimal roomAmount = 0;
        public decimal RoomAmount
        {
            get { return roomAmount; }
            set
            {
                roomAmount = value;
                FirePropertyChanged("RoomAmount");
            }
        }

        DateTime checkInDate = DateTime.Now;
        /// <summary>
        /// CheckInTime is stored as separate text and is not derived from CheckInDate, so changing
        /// one leaves the other as it was; its default is the construction time in 24-hour hours
        /// and minutes, such as 14:05.
        /// </summary>
        string checkInTime = string.Format("{0:HH:mm}", DateTime.Now);
        public DateTime CheckInDate
        {
            get { return checkInDate; }
            set
            {
                checkInDate = value;
                FirePropertyChanged("CheckInDate");
            }
        }

        public string CheckInTime
        {
            get { return checkInTime; }
            set
            {
                checkInTime = value;
                FirePropertyChanged("CheckInTime");
            }
        }

        /// <summary>
        /// Charges is also absent from the null-replacement list, so it can hold null.
        /// </summary>
        CommonMstData charges = new CommonMstData();
        public CommonMstData Charges
        {
            get { return charges; }
            set
            {
                charges = value;
                FirePropertyChanged("Charges");
            }

        }

        /// <summary>
        /// Unlike the line Amount in the investigations body data, this value triggers no
        /// recalculation.
        /// </summary>
        decimal amount = 0;
        public decimal Amount
        {
            get { return amount; }
            set
            {
                amount = value;
                FirePropertyChanged("Amount");
            }

        }

        /// <summary>
        /// These read-only views of Date drop its time of day and raise no notification of their
        /// own, so bindings to them are not told when Date changes.
        /// </summary>
        public string DateAsString
        {
            get { return this.date.ToString("yyyy-MM-dd"); }
        }

        public string DateAsddMMyyyy
        {
            get { return this.date.ToString("dd-MM-yyyy"); }
        }

        public string DateAsMMddyyyy
        {
            get { return this.date.ToString("MM-dd-yyyy"); }
        }
        
        /// <summary>
        /// Produces the same text as DateAsString.
        /// </summary>
        public string DateAsyyyyMMdd
        {
            get { return this.date.ToString("yyyy-MM-dd"); }
        }

        /// <summary>
        /// Declared without an initial handler, so until something subscribes FirePropertyChanged
        /// does nothing, including the null replacements.
        /// </summary>
        public event PropertyChangedEventHandler PropertyChanged;
        /// <summary>
        /// After raising the event, replaces a null in Branch, CashAccount, CardAccount,
        /// SalesAccount, PatientAccount, RoomType or Room with an empty CommonMstData. The
        /// replacing assignment re-enters this method with a non-null value, so listeners see that
        /// property name raised twice: first while it holds null, then with the empty object.
        /// </summary>
        private void FirePropertyChanged(string propertyName)
        {
            if (PropertyChanged != null)
            {
                if (!string.IsNullOrEmpty(propertyName))
                {
                    this.PropertyChanged(this, new PropertyChangedEventArgs(propertyName));

                    if (propertyName == "Branch")
                    {
                        if (Branch == null)
                        {
                            Branch = new CommonMstData();
                        }
                    }
                    else if (propertyName == "CashAccount")
                    {
                        if (CashAccount == null)
                        {
                            CashAccount = new CommonMstData();
                        }
                    }
                    else if (propertyName == "CardAccount")
                    {
                        if (CardAccount == null)
                        {
                            CardAccount = new CommonMstData();
                        }
                    }
                    else if (propertyName == "SalesAccount")
                    {
                        if (SalesAccount == null)
                        {
                            SalesAccount = new CommonMstData();
                        }
                    }
                    else if (propertyName == "PatientAccount")
                    {
                        if (PatientAccount == null)
                        {
                            PatientAccount = new CommonMstData();
                        }
                    }
                    else if (propertyName == "RoomType")
                    {
                        if (RoomType == null)
                        {
                            RoomType = new CommonMstData();
                        }
                    }
                    else if (propertyName == "Room")
                    {
                        if (Room == null)
                        {
                            Room = new CommonMstData();
                        }
                    }

                }
            }
        }
    }
}
