/*
 * Holds the header of a group check-in: guest identity and contact fields, linked master records
 * and accounts, head counts, dates, tax settings and payments. Each property setter stores its
 * value and calls FirePropertyChanged, which notifies listeners and then applies a few rules by
 * name. Master-record and account properties set to null are replaced with new empty instances, a
 * gender choice sets the gents and ladies counts, head counts are summed into TotalNumbers, and
 * cash, card and advance are summed into AdvancePaid. Several date properties are read-only
 * formatted views of a stored DateTime, and a few members are plain fields or auto-properties that
 * raise no notice.
 */
using BrivaVio;
using TalleTor.Constants;
using TalleTor.DataModel;
using System;
using System.ComponentModel;

namespace PrivoLia
{
    public class GroupCheckInData : INotifyPropertyChanged
    {
        private GroupCheckInViewModel _viewModel;

        public GroupCheckInData(GroupCheckInViewModel viewModel)
        {
            _viewModel = viewModel;
        }

        /// <summary>
        /// Starting with an empty handler keeps the event non-null with no subscribers, so the
        /// rules in FirePropertyChanged still run.
        /// </summary>
        public event PropertyChangedEventHandler PropertyChanged = delegate {
        };

        /// <summary>
        /// Notifies listeners first, then runs the rule for the name if one exists. Rules set other
        /// properties, whose setters notify and may run rules in turn. No setter compares values,
        /// so an unchanged assignment still notifies. Names with no case, such as Name or Date,
        /// only notify.
        /// </summary>
        public void FirePropertyChanged(string propertyName)
        {
            if (PropertyChanged != null)
            {
                if (!string.IsNullOrEmpty(propertyName))
                {
                    this.PropertyChanged((object)this, new PropertyChangedEventArgs(propertyName));
                    switch (propertyName)
                    {
                        // Setting Executive to null installs a new CommonMstData. That assignment
                        // re-enters this method with a non-null value and ends there, so the
                        // property is not left null after a set. IdProof, PriceList, Agent,
                        // Purpose and the PartyMstData properties below follow the same pattern.
                        case "Executive":
                            if (Executive == null)
                                Executive = new CommonMstData();
                            break;
                        case "IdProof":
                            if (IdProof == null)
                                IdProof = new CommonMstData();
                            break;
                        case "PriceList":
                            if (PriceList == null)
                                PriceList = new CommonMstData();
                            break;
                        // Branch, Company and the account properties use PartyMstData instead of
                        // CommonMstData for the replacement instance.
                        case "Branch":
                            if (Branch == null)
                                Branch = new PartyMstData();
                            break;
                        case "Agent":
                            if (Agent == null)
                                Agent = new CommonMstData();
                            break;
                        // Gender sets a one-person count. A Name exactly equal to "Male"
                        // (case-sensitive) gives Gents 1 and Ladies 0, and any other name, null
                        // included, gives Ladies 1 and Gents 0. A null Gender is first replaced by
                        // a new instance, whose assignment re-enters this case and sets the counts
                        // from that instance's Name.
                        case "Gender":
                            if (Gender == null)
                                Gender = new CommonMstData();
                            else
                            {
                                if (Gender.Name == "Male")
                                {
                                    // Each count assignment runs the Gents or Ladies case, so
                                    // TotalNumbers briefly includes the old Ladies value until the
                                    // second assignment. With Children 2 and "Male", it ends at 3.
                                    Gents = 1;
                                    Ladies = 0;
                                }
                                else
                                {
                                    Ladies = 1;
                                    Gents = 0;
                                }
                            }
                            break;
                        // A null reservation number becomes an empty string, so readers of ResvNo
                        // need not handle null.
                        case "ResvNo":
                            if (ResvNo == null)
                                ResvNo = string.Empty;
                            break;
                        case "Company":
                            if (Company == null)
                                Company = new PartyMstData();
                            break;
                        case "CashAccount":
                            if (CashAccount == null)
                                CashAccount = new PartyMstData();
                            break;
                        case "CardAccount":
                            if (CardAccount == null)
                                CardAccount = new PartyMstData();
                            break;
                        // AdvancePaid is recomputed as cash plus card plus advance whenever any
                        // one of them changes; 1000, 500 and 2000 give 3500. Nothing in this class
                        // recomputes Balance from it.
                        case "Cash":
                        case "Card":
                            AdvancePaid = Cash + Card + Advance;
                            break;
                        case "Advance":
                            AdvancePaid = Cash + Card + Advance;
                            break;
                        case "CustomerAccount":
                            if (CustomerAccount == null)
                                CustomerAccount = new PartyMstData();
                            break;
                        case "Purpose":
                            if (Purpose == null)
                                Purpose = new CommonMstData();
                            break;
                        case "IncomeAccount":
                            if (IncomeAccount == null)
                                IncomeAccount = new PartyMstData();
                            break;
                        // Sums the backing fields directly, so the reads raise no extra notices.
                        // TotalNumbers has no rule of its own, and a direct assignment to it is
                        // overwritten on the next head-count change.
                        case "Gents":
                        case "Ladies":
                        case "Children":
                            TotalNumbers = gents + ladies + children;
                            break;
                    }
                }
            }
        }

        #region Properties

        /// <summary>
        /// Defaults to the local time when the object is built. The string views below are computed
        /// on each read and raise no notice of their own, so listeners of a Date change get only
        /// "Date".
        /// </summary>
        private DateTime date = DateTime.Now;
        public DateTime Date
        {
            set
            {
                date = value;
                FirePropertyChanged("Date");
            }
            get
            {

                return date;
            }
        }

        /// <summary>
        /// Four-digit year, two-digit month and two-digit day joined by hyphens, which sorts in
        /// date order as text.
        /// </summary>
        public string DateAsString
        {
            get
            {
                return date.ToString("yyyy-MM-dd");
            }
        }
        /// <summary>
        /// The same parts as DateAsString, day first.
        /// </summary>
        public string DateAsddMMyyyy
        {
            get
            {
                return date.ToString("dd-MM-yyyy");
            }
        }

        private PartyMstData branch = new PartyMstData();
        public PartyMstData Branch
        {
            set
            {
                branch = value;
                FirePropertyChanged("Branch");
            }
            get
            {

                return branch;
            }
        }

        private CommonMstData executive = new CommonMstData();
        public CommonMstData Executive
        {
            set
            {
                executive = value;
                FirePropertyChanged("Executive");
            }
            get
            {

                return executive;
            }
        }

        private CommonMstData priceList = new CommonMstData();
        public CommonMstData PriceList
        {
            set
            {
                priceList = value;
                FirePropertyChanged("PriceList");
            }
            get
            {

                return priceList;
            }
        }

        private CommonMstData agent = new CommonMstData();
        public CommonMstData Agent
        {
            set
            {
                agent = value;
                FirePropertyChanged("Agent");
            }
            get
            {

                return agent;
            }
        }

        private CommonMstData purpose = new CommonMstData();
        public CommonMstData Purpose
        {
            set
            {
                purpose = value;
                FirePropertyChanged("Purpose");
            }
            get
            {
                return purpose;
            }
        }

        private CommonMstData idProof = new CommonMstData();
        public CommonMstData IdProof
        {
            set
            {
                idProof = value;
                FirePropertyChanged("IdProof");
            }
            get
            {
                return idProof;
            }
        }

        private string lastName = string.Empty;
        public string LastName
        {
            set
            {
                lastName = value;
                FirePropertyChanged("LastName");
            }
            get
            {

                return lastName;
            }
        }

        private string name = string.Empty;
        public string Name
        {
            set
            {
                name = value;
                FirePropertyChanged("Name");
            }
            get
            {

                return name;
            }
        }

        /// <summary>
        /// Starts at 0 until a value is set.
        /// </summary>
        private int age;
        public int Age
        {
            set
            {
                age = value;
                FirePropertyChanged("Age");
            }
            get
            {

                return age;
            }
        }

        private CommonMstData gender = new CommonMstData();
        public CommonMstData Gender
        {
            set
            {
                gender = value;
                FirePropertyChanged("Gender");
            }
            get
            {

                return gender;
            }
        }

        private PartyMstData company = new PartyMstData();
        public PartyMstData Company
        {
            set
            {
                company = value;
                FirePropertyChanged("Company");
            }
            get
            {
                return company;
            }
        }


        private string address1 = string.Empty;
        public string Address1
        {
            set
            {
                address1 = value;
                FirePropertyChanged("Address1");
            }
            get
            {

                return address1;
            }
        }

        private string address2 = string.Empty;
        public string Address2
        {
            set
            {
                address2 = value;
                FirePropertyChanged("Address2");
            }
            get
            {

                return address2;
            }
        }

        private string city = string.Empty;
        public string City
        {
            set
            {
                city = value;
                FirePropertyChanged("City");
            }
            get
            {

                return city;
            }
        }

        private string pin = string.Empty;
        public string Pin
        {
            set
            {
                pin = value;
                FirePropertyChanged("Pin");
            }
            get
            {

                return pin;
            }
        }

        private string phone = string.Empty;
        public string Phone
        {
            set
            {
                phone = value;
                FirePropertyChanged("Phone");
            }
            get
            {

                return phone;
            }
        }

        public string Email
        {
            set
            {
                email = value;
                FirePropertyChanged("Email");
            }
            get
            {
                return email;
            }
        }

        private string mobile = string.Empty;
        public string Mobile
        {
            set
            {
                mobile = value;
                FirePropertyChanged("Mobile");
            }
            get
            {
                return mobile;
            }
        }

        private string comingFrom = string.Empty;
        public string ComingFrom
        {
            set
            {
                comingFrom = value;
                FirePropertyChanged("ComingFrom");
            }
            get
            {

                return comingFrom;
            }
        }

        /// <summary>
        /// Gents, Ladies and Children start at 0. Each setter runs the case that refreshes
        /// TotalNumbers.
        /// </summary>
        private int gents;
        public int Gents
        {
            set
            {
                gents = value;
                FirePropertyChanged("Gents");
            }
            get
            {
                return gents;
            }
        }

        private int ladies;
        public int Ladies
        {
            set
            {
                ladies = value;
                FirePropertyChanged("Ladies");
            }
            get
            {

                return ladies;
            }
        }

        private int children;
        public int Children
        {
            set
            {
                children = value;
                FirePropertyChanged("Children");
            }
            get
            {

                return children;
            }
        }

        private int totalNumbers;
        public int TotalNumbers
        {
            set
            {
                totalNumbers = value;
                FirePropertyChanged("TotalNumbers");
            }
            get
            {

                return totalNumbers;
            }
        }

        /// <summary>
        /// Defaults to the construction time. CheckInDateAsString and CheckInDateddMMyyyy format it
        /// the way DateAsString and DateAsddMMyyyy format Date.
        /// </summary>
        private DateTime checkInDate = DateTime.Now;
        public DateTime CheckInDate
        {
            set
            {
                checkInDate = value;
                FirePropertyChanged("CheckInDate");
            }
            get
            {

                return checkInDate;
            }
        }

        public string CheckInDateAsString
        {
            get
            {
                return checkInDate.ToString("yyyy-MM-dd");
            }
        }
        public string CheckInDateddMMyyyy
        {
            get
            {
                return checkInDate.ToString("dd-MM-yyyy");
            }
        }

        /// <summary>
        /// The check-out date is stored as text set by callers, with no DateTime behind it. No
        /// format is applied or checked here, unlike the check-in strings.
        /// </summary>
        private string checkOutDateAsString = string.Empty;
        public string CheckOutDateAsString
        {
            set
            {
                checkOutDateAsString = value;
                FirePropertyChanged("CheckOutDateAsString");
            }
            get
            {

                return checkOutDateAsString;
            }
        }

        /// <summary>
        /// Setting Inclusive only notifies; no rule in this class reacts to it.
        /// </summary>
        private bool inclusive = false;
        public bool Inclusive
        {
            set
            {
                inclusive = value;
                FirePropertyChanged("Inclusive");
            }
            get
            {

                return inclusive;
            }
        }

        /// <summary>
        /// Captured once at construction as two-digit 24-hour hours and minutes joined by the
        /// culture's time separator. It is not refreshed afterwards.
        /// </summary>
        private string checkInTime = string.Format("{0:HH:mm}", DateTime.Now);
        public string CheckInTime
        {
            set
            {
                checkInTime = value;
                FirePropertyChanged("CheckInTime");
            }
            get
            {

                return checkInTime;
            }
        }

        private HotelRoomTypesMstData roomType = new HotelRoomTypesMstData();
        public HotelRoomTypesMstData RoomType
        {
            set
            {
                roomType = value;
                FirePropertyChanged("RoomType");
            }
            get
            {

                return roomType;
            }
        }

        private string singleOccupancy = string.Empty;
        public string SingleOccupancy
        {
            set
            {
                singleOccupancy = value;
                FirePropertyChanged("SingleOccupancy");
            }
            get
            {

                return singleOccupancy;
            }
        }

        /// <summary>
        /// This field backs the Email property declared above. The remaining fields below back the
        /// properties that follow them.
        /// </summary>
        private string email = string.Empty;

        private PartyMstData cashAccount = new PartyMstData();

        private PartyMstData cardAccount = new PartyMstData();

        private decimal cash = 0;

        private decimal card = 0;

        private PartyMstData incomeAccount = new PartyMstData();

        private PartyMstData customerAccount = new PartyMstData();
        /// <summary>
        /// Backs RNo1, whose setter raises no change notice.
        /// </summary>
        private int RNo = 0;

        private string imagePath = string.Empty;

        private string lastVNo = string.Empty;

        private string remarks = string.Empty;

        /// <summary>
        /// A public field, so writes to it raise no notice.
        /// </summary>
        public string TaxesResult = string.Empty;

        private string resvNo = string.Empty;

        private decimal refund = 0;

        private decimal vatRate = 0;

        private CommonMstData taxClass = new CommonMstData();

        private decimal advancePaid = 0;

        private string status = string.Empty;

        private decimal advance = 0;

        private decimal balance = 0;


        /// <summary>
        /// Unlike most properties here, setting RNo1 does not call FirePropertyChanged.
        /// </summary>
        public int RNo1
        {
            get { return RNo; }
            set { RNo = value; }
        }

        public string LastVNo
        {
            get
            {
                return lastVNo;
            }
            set
            {
                lastVNo = value;
                FirePropertyChanged("LastVNo");
            }
        }

        public string ImagePath
        {
            set
            {
                imagePath = value;
                FirePropertyChanged("ImagePath");
            }
            get
            {

                return imagePath;
            }
        }

        /// <summary>
        /// These auto-properties raise no change notice, so bound views do not see updates to the
        /// voucher fields.
        /// </summary>
        public string VoucherSeries { get; set; }
        public int VoucherNo { get; set; }
        public string VoucherSeriesNo { get; set; }

        /// <summary>
        /// Its notice runs the rule that sums AdvancePaid again.
        /// </summary>
        public decimal Advance
        {
            get
            {
                return advance;
            }

            set
            {
                advance = value;
                FirePropertyChanged("Advance");
            }
        }
        public string Status
        {
            get
            {
                return status;
            }

            set
            {
                status = value;
                FirePropertyChanged("Status");
            }
        }


        /// <summary>
        /// Normally derived from Cash, Card and Advance, so a direct assignment is overwritten the
        /// next time any of them changes. Its own notice triggers no rule in this class.
        /// </summary>
        public decimal AdvancePaid
        {
            get
            {
                return advancePaid;
            }

            set
            {
                advancePaid = value;
                FirePropertyChanged("AdvancePaid");
            }
        }



        /// <summary>
        /// TaxClass and VATRate only notify; no rule in this class reads them.
        /// </summary>
        public CommonMstData TaxClass
        {
            get
            {
                return taxClass;
            }

            set
            {
                taxClass = value;
                FirePropertyChanged("TaxClass");
            }
        }
        public decimal VATRate
        {
            get
            {
                return vatRate;
            }

            set
            {
                vatRate = value;
                FirePropertyChanged("VATRate");
            }
        }

        /// <summary>
        /// Refund only notifies and does not affect AdvancePaid or Balance here.
        /// </summary>
        public decimal Refund
        {
            get
            {
                return refund;
            }

            set
            {
                refund = value;
                FirePropertyChanged("Refund");
            }
        }

        /// <summary>
        /// Cash and Card each run the rule that sums AdvancePaid again.
        /// </summary>
        public decimal Cash
        {
            get
            {
                return cash;
            }

            set
            {
                cash = value;
                FirePropertyChanged("Cash");
            }
        }


        public decimal Card
        {
            get
            {
                return card;
            }

            set
            {
                card = value;
                FirePropertyChanged("Card");
            }
        }


        public string ResvNo
        {
            get
            {
                return resvNo;
            }

            set
            {
                resvNo = value;
                FirePropertyChanged("ResvNo");
            }
        }

        public string Remarks
        {
            get
            {
                return remarks;
            }

            set
            {
                remarks = value;
                FirePropertyChanged("Remarks");
            }
        }


        /// <summary>
        /// The account properties are replaced with a new PartyMstData when set to null, as
        /// described in FirePropertyChanged.
        /// </summary>
        public PartyMstData IncomeAccount
        {
            get
            {
                return incomeAccount;
            }

            set
            {
                incomeAccount = value;
                FirePropertyChanged("IncomeAccount");
            }
        }

        public PartyMstData CustomerAccount
        {
            get
            {
                return customerAccount;
            }

            set
            {
                customerAccount = value;
                FirePropertyChanged("CustomerAccount");
            }
        }

        public PartyMstData CashAccount
        {
            get
            {
                return cashAccount;
            }

            set
            {
                cashAccount = value;
                FirePropertyChanged("CashAccount");
            }
        }


        public PartyMstData CardAccount
        {
            get
            {
                return cardAccount;
            }

            set
            {
                cardAccount = value;
                FirePropertyChanged("CardAccount");
            }
        }

        /// <summary>
        /// Set only through this setter; no rule in this class computes Balance.
        /// </summary>
        public decimal Balance
        {
            set
            {
                balance = value;
                FirePropertyChanged("Balance");
            }
            get
            {

                return balance;
            }
        }
        #endregion
    }
}
