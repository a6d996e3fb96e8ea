/*
 * Holds the header fields of a room group check-out: dates, guest and contact details, linked
 * accounts, voucher numbers and advance amounts. Each field is exposed for data binding, and every
 * setter except the three voucher auto-properties stores its value and then calls
 * FirePropertyChanged with the property's name. The constructor replaces the local-clock defaults
 * with the date and time from ListHelper. While a handler is attached, FirePropertyChanged swaps a
 * null account or lookup value for a fresh empty instance. It also recomputes BalanceAdvance as
 * TotalAdvance minus ReservationAdvancePaid whenever either of those two changes.
 */
using TalleTor.Constants;
using TalleTor.Helpers;
using System;
using System.ComponentModel;

namespace PrivoLia
{
    public class RoomGroupCheckOutHeaderData : INotifyPropertyChanged
    {
        /// <summary>
        /// Helper created in the constructor; it supplies the server date and time for the initial
        /// date fields.
        /// </summary>
        ListHelper lh;
        /// <summary>
        /// Starts at the local clock but is overwritten by the constructor with the server date
        /// before the object is handed out.
        /// </summary>
        DateTime date = DateTime.Now;
        /// <summary>
        /// Every account and lookup field starts as an empty instance, so bindings that read nested
        /// members do not meet null right after construction.
        /// </summary>
        CommonMstData priceList = new CommonMstData();
        PartyMstData branch = new PartyMstData();
        CommonMstData executive = new CommonMstData();
        CommonMstData gCIVoucherNo = new CommonMstData();
        DateTime groupCheckOutDate = DateTime.Now;
        /// <summary>
        /// Formats as 24-hour hours and minutes with zero padding, for example 09:05. The
        /// constructor then replaces it with the server time string.
        /// </summary>
        string groupCheckOutTime = string.Format("{0:HH:mm}", DateTime.Now);
        string remarks = string.Empty;
        string lastVNo = string.Empty;
        PartyMstData cashAccount = new PartyMstData();
        PartyMstData cardAccount = new PartyMstData();
        PartyMstData party = new PartyMstData();
        long checkinTransId = 0;
        string rciVoucherNo = string.Empty;
        string address1 = string.Empty;
        string address2 = string.Empty;
        string city = string.Empty;
        string pin = string.Empty;
        string phone = string.Empty;
        string mobile = string.Empty;
        string comingFrom = string.Empty;
        string stayingFor = string.Empty;
        string name = string.Empty;
        int age;
        CommonMstData gender = new CommonMstData();
        string lastName = string.Empty;
        string email = string.Empty;
        string imagePath = string.Empty;
        CommonMstData idProof = new CommonMstData();
        PartyMstData customerAccount = new PartyMstData();
        PartyMstData incomeAccount = new PartyMstData();
        CommonMstData purpose = new CommonMstData();
        string nameForPrinting = string.Empty;
        int creditBill = 0;
        CommonMstData currency = new CommonMstData();
        int isETWCO = 0;
        int card = 0;
        bool isIGST = false;
        int manualVoucher = 0;
        /// <summary>
        /// BalanceAdvance is derived from the other two. It only stays in step through the
        /// recalculation in FirePropertyChanged.
        /// </summary>
        decimal reservationAdvancePaid = default;
        decimal totalAdvance = default;
        decimal balanceAdvance = default;

        /// <summary>
        /// Writable, but any later change to TotalAdvance or ReservationAdvancePaid (with a handler
        /// attached) overwrites a value set here directly.
        /// </summary>
        public decimal BalanceAdvance
        {
            get => balanceAdvance;
            set
            {
                balanceAdvance = value;
                FirePropertyChanged("BalanceAdvance");
            }
        }

        /// <summary>
        /// After storing, FirePropertyChanged recomputes BalanceAdvance, so a bound view receives a
        /// TotalAdvance notification followed by a BalanceAdvance one.
        /// </summary>
        public decimal TotalAdvance
        {
            get => totalAdvance;
            set
            {
                totalAdvance = value;
                FirePropertyChanged("TotalAdvance");
            }
        }

        /// <summary>
        /// Same recalculation as TotalAdvance. The order in which the two are set does not matter,
        /// because each recalculation reads both current fields.
        /// </summary>
        public decimal ReservationAdvancePaid
        {
            get => reservationAdvancePaid;
            set
            {
                reservationAdvancePaid = value;
                FirePropertyChanged("ReservationAdvancePaid");
            }
        }

        /// <summary>
        /// Plain int with default 0 and no range check. Callers decide what the stored values mean.
        /// </summary>
        public int ManualVoucher
        {
            get => manualVoucher;
            set
            {
                manualVoucher = value;
                FirePropertyChanged("ManualVoucher");
            }
        }

        public bool IsIGST
        {
            get => isIGST;
            set
            {
                isIGST = value;
                FirePropertyChanged("IsIGST");
            }
        }

        public int Card
        {
            get => card;
            set
            {
                card = value;
                FirePropertyChanged("Card");
            }
        }

        public int IsETWCO
        {
            get => isETWCO;
            set
            {
                isETWCO = value;
                FirePropertyChanged("IsETWCO");
            }
        }

        /// <summary>
        /// If set to null while a handler is attached, FirePropertyChanged replaces it with a new
        /// empty CommonMstData.
        /// </summary>
        public CommonMstData Currency
        {
            get => currency;
            set
            {
                currency = value;
                FirePropertyChanged("Currency");
            }
        }

        public int CreditBill
        {
            get => creditBill;
            set
            {
                creditBill = value;
                FirePropertyChanged("CreditBill");
            }
        }

        /// <summary>
        /// String properties get no null substitution: a null assigned here stays null and is
        /// passed to bindings as null.
        /// </summary>
        public string NameForPrinting
        {
            get => nameForPrinting;
            set
            {
                nameForPrinting = value;
                FirePropertyChanged("NameForPrinting");
            }
        }

        public string Address1
        {
            get => address1;
            set
            {
                address1 = value;
                FirePropertyChanged("Address1");
            }
        }

        public string Address2
        {
            get => address2;
            set
            {
                address2 = value;
                FirePropertyChanged("Address2");
            }
        }

        public string City
        {
            get => city;
            set
            {
                city = value;
                FirePropertyChanged("City");
            }
        }

        public string Pin
        {
            get => pin;
            set
            {
                pin = value;
                FirePropertyChanged("Pin");
            }
        }

        public string Phone
        {
            get => phone;
            set
            {
                phone = value;
                FirePropertyChanged("Phone");
            }
        }

        public string Mobile
        {
            get => mobile;
            set
            {
                mobile = value;
                FirePropertyChanged("Mobile");
            }
        }

        public string Email
        {
            get => email;
            set
            {
                email = value;
                FirePropertyChanged("Email");
            }
        }

        public string ComingFrom
        {
            get => comingFrom;
            set
            {
                comingFrom = value;
                FirePropertyChanged("ComingFrom");
            }
        }

        public string StayingFor
        {
            get => stayingFor;
            set
            {
                stayingFor = value;
                FirePropertyChanged("StayingFor");
            }
        }

        public string Name
        {
            get => name;
            set
            {
                name = value;
                FirePropertyChanged("Name");
            }
        }

        /// <summary>
        /// No validation; zero and negative ages are stored as given.
        /// </summary>
        public int Age
        {
            get => age;
            set
            {
                age = value;
                FirePropertyChanged("Age");
            }
        }

        public CommonMstData Gender
        {
            get => gender;
            set
            {
                gender = value;
                FirePropertyChanged("Gender");
            }
        }

        public string LastName
        {
            get => lastName;
            set
            {
                lastName = value;
                FirePropertyChanged("LastName");
            }
        }

        public string ImagePath
        {
            get => imagePath;
            set
            {
                imagePath = value;
                FirePropertyChanged("ImagePath");
            }
        }
        /// <summary>
        /// Null is replaced by an empty CommonMstData, as for the other lookup properties, but only
        /// while PropertyChanged has subscribers.
        /// </summary>
        public CommonMstData IdProof
        {
            get => idProof;
            set
            {
                idProof = value;
                FirePropertyChanged("IdProof");
            }
        }

        /// <summary>
        /// Null is replaced by an empty PartyMstData through the same fix-up path in
        /// FirePropertyChanged.
        /// </summary>
        public PartyMstData CustomerAccount
        {
            get => customerAccount;
            set
            {
                customerAccount = value;
                FirePropertyChanged("CustomerAccount");
            }
        }

        public PartyMstData IncomeAccount
        {
            get => incomeAccount;
            set
            {
                incomeAccount = value;
                FirePropertyChanged("IncomeAccount");
            }
        }
        public CommonMstData Purpose
        {
            get => purpose;
            set
            {
                purpose = value;
                FirePropertyChanged("Purpose");
            }
        }

        /// <summary>
        /// These three auto-properties raise no PropertyChanged, so a bound view does not refresh
        /// when they are assigned in code.
        /// </summary>
        public string VoucherSeries { get; set; }
        public int VoucherNo { get; set; }
        public string VoucherSeriesNo { get; set; }

        public string RCIVoucherNo
        {
            get => rciVoucherNo;
            set
            {
                rciVoucherNo = value;
                FirePropertyChanged("RCIVoucherNo");
            }
        }

        /// <summary>
        /// Defaults to 0 until a check-in transaction id is assigned.
        /// </summary>
        public long CheckinTransId
        {
            get => checkinTransId;
            set
            {
                checkinTransId = value;
                FirePropertyChanged("CheckinTransId");
            }
        }

        /// <summary>
        /// Assigns the backing fields directly, so no PropertyChanged is raised during
        /// construction, and the field initializers' DateTime.Now values are discarded.
        /// </summary>
        public RoomGroupCheckOutHeaderData()
        {
            lh = new ListHelper();
            // One server date is read and used for both Date and GroupCheckOutDate, so the two
            // start equal even if the call spans midnight.
            DateTime dt = lh.GetServerDate();
            date = dt;
            groupCheckOutDate = dt;
            // The server time string is taken as returned; it is not reformatted to the HH:mm
            // pattern used by the initializer.
            groupCheckOutTime = lh.GetServerTime();
        }

        /// <summary>
        /// A null assignment is turned into an empty PartyMstData when a handler is attached, after
        /// the null itself has been announced.
        /// </summary>
        public PartyMstData Party
        {
            get => party;
            set
            {
                party = value;
                FirePropertyChanged("Party");
            }
        }

        public PartyMstData CashAccount
        {
            get => cashAccount;
            set
            {
                cashAccount = value;
                FirePropertyChanged("CashAccount");
            }
        }

        public PartyMstData CardAccount
        {
            get => cardAccount;
            set
            {
                cardAccount = value;
                FirePropertyChanged("CardAccount");
            }
        }

        /// <summary>
        /// Computed from the date field at read time as year-month-day with zero padding. No
        /// notification is raised for DateAsString when Date changes, so a binding to it does not
        /// refresh by itself.
        /// </summary>
        public string DateAsString => date.ToString("yyyy-MM-dd");

        public string LastVNo
        {
            get => lastVNo;
            set
            {
                lastVNo = value;
                FirePropertyChanged("LastVNo");
            }
        }

        public CommonMstData PriceList
        {
            get => priceList;
            set
            {
                priceList = value;
                FirePropertyChanged("PriceList");
            }
        }

        /// <summary>
        /// Independent of GroupCheckOutDate; changing one does not change the other.
        /// </summary>
        public DateTime Date
        {
            get => date;
            set
            {
                date = value;
                FirePropertyChanged("Date");
            }
        }

        public PartyMstData Branch
        {
            get => branch;
            set
            {
                branch = value;
                FirePropertyChanged("Branch");
            }
        }

        public CommonMstData Executive
        {
            get => executive;
            set
            {
                executive = value;
                FirePropertyChanged("Executive");
            }
        }

        /// <summary>
        /// Typed as CommonMstData rather than a string, and covered by the null-to-empty fix-up.
        /// </summary>
        public CommonMstData GCIVoucherNo
        {
            get => gCIVoucherNo;
            set
            {
                gCIVoucherNo = value;
                FirePropertyChanged("GCIVoucherNo");
            }
        }

        /// <summary>
        /// Initialised from the server date in the constructor. Afterwards it is changed only by
        /// assignment.
        /// </summary>
        public DateTime GroupCheckOutDate
        {
            get => groupCheckOutDate;
            set
            {
                groupCheckOutDate = value;
                FirePropertyChanged("GroupCheckOutDate");
            }
        }

        /// <summary>
        /// Stored as free text with no format or range check.
        /// </summary>
        public string GroupCheckOutTime
        {
            get => groupCheckOutTime;
            set
            {
                groupCheckOutTime = value;
                FirePropertyChanged("GroupCheckOutTime");
            }
        }

        public string Remarks
        {
            get => remarks;
            set
            {
                remarks = value;
                FirePropertyChanged("Remarks");
            }
        }

        /// <summary>
        /// Raised once per setter call. A null fix-up or a balance recalculation raises it again,
        /// for a second property name or a second time for the same one.
        /// </summary>
        public event PropertyChangedEventHandler PropertyChanged;

        /// <summary>
        /// Public, so callers can also use it to force a refresh. Passing TotalAdvance or
        /// ReservationAdvancePaid here recomputes BalanceAdvance, and passing a reference
        /// property's name applies the null fix-up.
        /// </summary>
        public void FirePropertyChanged(string propertyName)
        {
            // With no subscribers the method does nothing. Null values are then not replaced and
            // BalanceAdvance is not recomputed.
            if (PropertyChanged != null)
            {
                // A null or empty name is ignored entirely, so no event fires and no fix-up runs.
                if (!string.IsNullOrEmpty(propertyName))
                {
                    // The event fires before the fix-up, so handlers first see the null value.
                    PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
                    if (propertyName.Equals("Branch"))
                    {
                        // Trace: setting Branch to null raises Branch and finds it null. The
                        // setter is then re-entered with a new instance, which raises Branch
                        // again, and the second check finds it non-null, so the recursion stops
                        // after one round.
                        if (Branch == null)
                        {
                            Branch = new PartyMstData();
                        }
                    }
                    else if (propertyName.Equals("Party"))
                    {
                        if (Party == null)
                        {
                            Party = new PartyMstData();
                        }
                    }
                    else if (propertyName.Equals("PriceList"))
                    {
                        if (PriceList == null)
                        {
                            PriceList = new CommonMstData();
                        }
                    }
                    else if (propertyName.Equals("Executive"))
                    {
                        if (Executive == null)
                        {
                            Executive = new CommonMstData();
                        }
                    }
                    else if (propertyName.Equals("CashAccount"))
                    {
                        if (CashAccount == null)
                        {
                            CashAccount = new PartyMstData();
                        }
                    }
                    else if (propertyName.Equals("CardAccount"))
                    {
                        if (CardAccount == null)
                        {
                            CardAccount = new PartyMstData();
                        }
                    }
                    else if (propertyName.Equals("GCIVoucherNo"))
                    {
                        if (GCIVoucherNo == null)
                        {
                            GCIVoucherNo = new CommonMstData();
                        }
                    }
                    else if (propertyName.Equals("Purpose"))
                    {
                        if (Purpose == null)
                        {
                            Purpose = new CommonMstData();
                        }
                    }
                    else if (propertyName.Equals("IncomeAccount"))
                    {
                        if (IncomeAccount == null)
                        {
                            IncomeAccount = new PartyMstData();
                        }
                    }
                    else if (propertyName.Equals("CustomerAccount"))
                    {
                        if (CustomerAccount == null)
                        {
                            CustomerAccount = new PartyMstData();
                        }
                    }
                    else if (propertyName.Equals("IdProof"))
                    {
                        if (IdProof == null)
                        {
                            IdProof = new CommonMstData();
                        }
                    }
                    else if (propertyName.Equals("Gender"))
                    {
                        if (Gender == null)
                        {
                            Gender = new CommonMstData();
                        }
                    }
                    else if (propertyName.Equals("Currency"))
                    {
                        if (Currency == null)
                        {
                            Currency = new CommonMstData();
                        }
                    }
                    else if (propertyName.Equals("TotalAdvance"))
                    {
                        // Example: TotalAdvance 5000 with ReservationAdvancePaid 1500 gives 3500.
                        // The result can go below zero, for example 1000 minus 1200 gives -200.
                        // Assigning through the property raises BalanceAdvance, which matches no
                        // branch here, so nothing loops.
                        BalanceAdvance = totalAdvance - reservationAdvancePaid;
                    }
                    else if (propertyName.Equals("ReservationAdvancePaid"))
                    {
                        // Same formula as for TotalAdvance, reading both backing fields after the
                        // new value has been stored.
                        BalanceAdvance = totalAdvance - reservationAdvancePaid;
                    }
                }
            }
        }
    }
}
