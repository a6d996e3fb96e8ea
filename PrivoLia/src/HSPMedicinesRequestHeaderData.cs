/*
 * Holds the editable header of a medicines request (patient, party, accounts, location, dates and
 * voucher details) and announces changes through INotifyPropertyChanged so bound views can
 * refresh. Most setters store the value and then call FirePropertyChanged. That method raises
 * PropertyChanged and, for each CommonMstData property, replaces an assigned null with an empty
 * CommonMstData. A change of PriceList also re-prices every medicine line of the linked view
 * model, if one is attached. Both the null replacement and the re-pricing run only while
 * PropertyChanged has at least one subscriber.
 */
using TalleTor.Constants;
using TalleTor.Helpers;
using System;
using System.ComponentModel;
using System.Linq;

namespace PrivoLia
{
    public class HSPMedicinesRequestHeaderData : PrivoLia.HospitalManagementModel.HSPPatientBasicInfoData, INotifyPropertyChanged
    {
        private int import = 0;
        private int manualVoucher = 0;
        private DataConnHelper dch = new DataConnHelper();
        /// <summary>
        /// date, refBillDate and lRDate are read from the clock when the object is created, so a
        /// new header starts at the current date and time of day until a caller assigns them.
        /// </summary>
        private DateTime date = DateTime.Now;
        private DateTime refBillDate = DateTime.Now;
        private string refBillNo = string.Empty;
        private string remarks = string.Empty;
        private string registrationId = string.Empty;
        private string mobileNo = string.Empty;
        private string name = string.Empty;
        private string hName = string.Empty;
        private string lastVNo = string.Empty;
        private string transactedUser = string.Empty;
        private string rDoctor = string.Empty;
        /// <summary>
        /// All nine CommonMstData fields start as empty instances rather than null, so a freshly
        /// built header can be read without null checks before any value is assigned.
        /// </summary>
        private CommonMstData branch = new CommonMstData();
        private CommonMstData priceList = new CommonMstData();
        private CommonMstData salesAccount = new CommonMstData();
        private CommonMstData patientAccount = new CommonMstData();
        private DateTime lRDate = DateTime.Now;
        private string lRNo = string.Empty;
        private CommonMstData cashAccount = new CommonMstData();
        private CommonMstData cardAccount = new CommonMstData();
        private CommonMstData location = new CommonMstData();
        private CommonMstData storageBin = new CommonMstData();
        private CommonMstData party = new CommonMstData();
        /// <summary>
        /// This is a public field, so a view model can be attached or replaced after construction;
        /// while it is null, PriceList changes re-price nothing.
        /// </summary>
        public HSPMedicinesRequestViewModel _viewModel;
        /// <summary>
        /// PartyEmail has no backing field and raises no PropertyChanged, so bindings to it are not
        /// refreshed when code changes it.
        /// </summary>
        public string PartyEmail { get; set; }
        /// <summary>
        /// No setter compares old and new values, so assigning the same instance again still raises
        /// PropertyChanged and runs any follow-up in FirePropertyChanged.
        /// </summary>
        public CommonMstData Party
        {
            get => party;
            set
            {
                party = value;
                FirePropertyChanged("Party");
            }
        }
        public CommonMstData Location
        {
            get => location;
            set
            {
                location = value;
                FirePropertyChanged("Location");
            }
        }
        public CommonMstData StorageBin
        {
            get => storageBin;
            set
            {
                storageBin = value;
                FirePropertyChanged("StorageBin");
            }
        }
        public string RDoctor
        {
            get => rDoctor;
            set
            {
                rDoctor = value;
                FirePropertyChanged("RDoctor");
            }
        }
        public CommonMstData CardAccount
        {
            get => cardAccount;
            set
            {
                cardAccount = value;
                FirePropertyChanged("CardAccount");
            }
        }
        public CommonMstData CashAccount
        {
            get => cashAccount;
            set
            {
                cashAccount = value;
                FirePropertyChanged("CashAccount");
            }
        }
        public CommonMstData SalesAccount
        {
            get => salesAccount;
            set
            {
                salesAccount = value;
                FirePropertyChanged("SalesAccount");
            }
        }
        public CommonMstData PatientAccount
        {
            get => patientAccount;
            set
            {
                patientAccount = value;
                FirePropertyChanged("PatientAccount");
            }
        }
        public DateTime LRDate
        {
            get => lRDate;
            set
            {
                lRDate = value;
                FirePropertyChanged("LRDate");
            }
        }
        public string LRNo
        {
            get => lRNo;
            set
            {
                lRNo = value;
                FirePropertyChanged("LRNo");
            }
        }
        /// <summary>
        /// Every assignment, even of the current price list, reaches the re-pricing branch of
        /// FirePropertyChanged when a view model with medicine lines is attached and
        /// PropertyChanged has a subscriber.
        /// </summary>
        public CommonMstData PriceList
        {
            get => priceList;
            set
            {
                priceList = value;
                FirePropertyChanged("PriceList");
            }
        }
        public int ManualVoucher
        {
            get => manualVoucher;
            set
            {
                manualVoucher = value;
                FirePropertyChanged("ManualVoucher");
            }
        }
        public int Import
        {
            get => import;
            set
            {
                import = value;
                FirePropertyChanged("Import");
            }
        }
        public CommonMstData Branch
        {
            get => branch;
            set
            {
                branch = value;
                FirePropertyChanged("Branch");
            }
        }
        public string TransactedUser
        {
            get => transactedUser;
            set
            {
                transactedUser = value;
                FirePropertyChanged("TransactedUser");
            }
        }
        /// <summary>
        /// These three auto-properties, like PartyEmail, change silently; only LastVNo in this
        /// group notifies.
        /// </summary>
        public string VoucherSeries { get; set; }
        public int VoucherNo { get; set; }
        public string VoucherSeriesNo { get; set; }
        public string LastVNo
        {
            get => lastVNo;
            set
            {
                lastVNo = value;
                FirePropertyChanged("LastVNo");
            }
        }
        public string MobileNo
        {
            get => mobileNo;
            set
            {
                mobileNo = value;
                FirePropertyChanged("MobileNo");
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
        public string HName
        {
            get => hName;
            set
            {
                hName = value;
                FirePropertyChanged("HName");
            }
        }
        public string RegistrationId
        {
            get => registrationId;
            set
            {
                registrationId = value;
                FirePropertyChanged("RegistrationId");
            }
        }
        public DateTime Date
        {
            get => date;
            set
            {
                date = value;
                FirePropertyChanged("Date");
            }
        }
        public DateTime RefBillDate
        {
            get => refBillDate;
            set
            {
                refBillDate = value;
                FirePropertyChanged("RefBillDate");
            }
        }
        public string RefBillNo
        {
            get => refBillNo;
            set
            {
                refBillNo = value;
                FirePropertyChanged("RefBillNo");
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
        /// Formats only the Date property; the custom pattern pads month and day to two digits, so
        /// month 3 and day 7 end in "-03-07".
        /// </summary>
        public string DateAsString
        {
            get
            {
                return this.date.ToString("yyyy-MM-dd");
            }
        }
        /// <summary>
        /// Hyphens in a custom format string are literals, unlike '/', which .NET replaces with the
        /// culture's date separator, so the output always uses hyphens.
        /// </summary>
        public string DateAsddMMyyyy
        {
            get
            {
                return this.date.ToString("dd-MM-yyyy");
            }
        }
        public string DateAsMMddyyyy
        {
            get
            {
                return this.date.ToString("MM-dd-yyyy");
            }
        }
        /// <summary>
        /// Produces exactly the same text as DateAsString.
        /// </summary>
        public string DateAsyyyyMMdd
        {
            get
            {
                return this.date.ToString("yyyy-MM-dd");
            }
        }
        /// <summary>
        /// Attaching the view model here is what lets a PriceList change reach the medicine lines.
        /// </summary>
        public HSPMedicinesRequestHeaderData(HSPMedicinesRequestViewModel viewModel) => _viewModel = viewModel;

        /// <summary>
        /// Leaves _viewModel null, so PriceList changes re-price nothing unless a view model is
        /// assigned later.
        /// </summary>
        public HSPMedicinesRequestHeaderData()
        {
        }
        public event PropertyChangedEventHandler PropertyChanged;
        /// <summary>
        /// Raises the event first and then applies per-property follow-up. When a null is replaced,
        /// the replacement goes back through the setter. Subscribers therefore get two
        /// notifications for that property: one while it is null, then one with the empty
        /// CommonMstData. The nested call finds a non-null value and stops, so the recursion is
        /// only one level deep.
        /// </summary>
        private void FirePropertyChanged(string propertyName)
        {
            // With no subscriber nothing below runs, so a null assigned to any CommonMstData
            // property stays null and PriceList changes do not re-price.
            if (PropertyChanged != null)
            {
                // Only exact property names match the branches below; any other name just raises
                // the event.
                if (!string.IsNullOrEmpty(propertyName))
                {
                    this.PropertyChanged(this, new PropertyChangedEventArgs(propertyName));

                    if (propertyName == "Branch")
                    {
                        if (this.Branch == null)
                        {
                            // The assignment re-enters this method through the Branch setter; the
                            // value is now non-null, so that nested call only raises the event.
                            this.Branch = new CommonMstData();
                        }
                    }
                    else if (propertyName == "PriceList")
                    {
                        if (this.PriceList == null)
                        {
                            // The nested PriceList notification from this assignment already
                            // re-prices the lines. Control then returns here, where PriceList is
                            // non-null, so the lines are re-priced again by the block below.
                            this.PriceList = new CommonMstData();
                        }
                        // Re-pricing needs _viewModel, and only the constructor taking a view model
                        // sets it; without one there are no medicine lines to re-price.
                        if (this.PriceList != null && this._viewModel != null && this._viewModel._medicinesbodyDataSource.Count > 0)
                        {
                            // Select is lazy, so ToList is what makes the call run on every line,
                            // in list order; the resulting list is discarded.
                            _viewModel._medicinesbodyDataSource.Select(x =>
                            {
                                x.SetRateMRPAndDiscRateByChangeOfProductOrUnitForMedicines();
                                return x;
                            }).ToList();
                        }
                    }
                    else if (propertyName == "CashAccount")
                    {
                        // Cash and card accounts are guarded separately; assigning one never
                        // alters the other.
                        if (this.CashAccount == null)
                        {
                            this.CashAccount = new CommonMstData();
                        }
                    }
                    else if (propertyName == "CardAccount")
                    {
                        if (this.CardAccount == null)
                        {
                            this.CardAccount = new CommonMstData();
                        }
                    }
                    else if (propertyName == "SalesAccount")
                    {
                        // The sales and patient accounts follow the same null-to-empty rule as the
                        // other CommonMstData properties.
                        if (this.SalesAccount == null)
                        {
                            this.SalesAccount = new CommonMstData();
                        }
                    }
                    else if (propertyName == "PatientAccount")
                    {
                        if (this.PatientAccount == null)
                        {
                            this.PatientAccount = new CommonMstData();
                        }
                    }
                    else if (propertyName == "StorageBin")
                    {
                        // StorageBin and Location are reset independently; changing Location does
                        // not clear or replace StorageBin here.
                        if (this.StorageBin == null)
                        {
                            this.StorageBin = new CommonMstData();
                        }
                    }
                    else if (propertyName == "Location")
                    {
                        if (this.Location == null)
                        {
                            this.Location = new CommonMstData();
                        }
                    }
                    else if (propertyName == "Party")
                    {
                        // Replacing a null Party does not touch PartyEmail, which keeps whatever
                        // value it had.
                        if (this.Party == null)
                        {
                            this.Party = new CommonMstData();
                        }
                    }
                }
            }
        }
    }
}
