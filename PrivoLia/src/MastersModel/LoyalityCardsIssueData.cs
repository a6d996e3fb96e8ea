/*
 * Holds one loyalty card issue entry as bindable properties, where each setter backed by a field
 * stores its value and then calls FirePropertyChanged. After raising the event, that method also
 * repairs state. A null Party, Branch, HeaderBranch or BranchForConfiguration is replaced with a
 * fresh empty object, and a positive AvailablePoints asks the owning view model to refresh its
 * footer. The view-model constructor sets Date from the server date. The parameterless constructor
 * leaves the helpers and the view model null, so the footer is never refreshed for such instances.
 */
using TalleTor.Constants;
using TalleTor.Helpers;
using System;
using System.ComponentModel;

namespace PrivoLia.MastersModel
{
    public class LoyalityCardsIssueData : INotifyPropertyChanged
    {
        /// <summary>
        /// Created only by the view-model constructor, so it stays null after the parameterless
        /// one.
        /// </summary>
        private DataConnHelper dch;
        private ListHelper lh;
        /// <summary>
        /// Receives the UpdateFooterData call when AvailablePoints becomes positive; it is null for
        /// instances built with the parameterless constructor, which turns that call off.
        /// </summary>
        LoyalityOpeningCardIssueViewModel _viewModel;

        #region Members
        /// <summary>
        /// Local clock value that the view-model constructor overwrites with the server date.
        /// </summary>
        private DateTime date = DateTime.Now;
        /// <summary>
        /// Party, Branch, HeaderBranch and BranchForConfiguration start as empty objects, and
        /// FirePropertyChanged puts a new empty object back whenever one of them is set to null.
        /// </summary>
        private PartyMstData party = new PartyMstData();
        private CommonMstData branch = new CommonMstData();
        private CommonMstData headerBranch = new CommonMstData();
        private string cardNo = String.Empty;
        private string customerName = string.Empty;
        private string mobileNo = String.Empty;
        private string address1 = String.Empty;
        private string address2 = String.Empty;
        private string address3 = String.Empty;
        private string email = String.Empty;
        private string refBillNo = String.Empty;
        private bool select = false;
        private string partyName = string.Empty;
        private string lastVNo = string.Empty;
        private decimal availablePoints = 0;
        private int manualVoucher = 0;
        private string transactedUser = String.Empty;
        private string remarks = String.Empty;
        private string errorLabel = String.Empty;
        private string toolTip = String.Empty;
        private int rNo = 0;
        private int voucherNo = 0;
        private string voucherSeries = String.Empty;
        private int import = 0;
        private int export = 0;
        private CommonMstData branchForConfiguration = new CommonMstData();

        #endregion

        #region Properties
        /// <summary>
        /// Setting null raises "BranchForConfiguration" twice, first with the null value and then
        /// with the replacement object.
        /// </summary>
        public CommonMstData BranchForConfiguration
        {

        
            get { return branchForConfiguration; }
            set
            {
                branchForConfiguration = value;
                FirePropertyChanged("BranchForConfiguration");
            }
        }
        public int Export
        {

            get { return export; }
            set
            {
                export = value;
                FirePropertyChanged("Export");
            }
        }
        public int Import
        {

            get { return import; }
            set
            {
                import = value;
                FirePropertyChanged("Import");
            }
        }
        public string VoucherSeries
        {

            get { return voucherSeries; }
            set
            {
                voucherSeries = value;
                FirePropertyChanged("VoucherSeries");
            }
        }
        public int VoucherNo
        {

            get { return voucherNo; }
            set
            {
                voucherNo = value;
                FirePropertyChanged("VoucherNo");
            }
        }
        /// <summary>
        /// Auto-property with no notification, so bound listeners are not told when it changes.
        /// </summary>
        public string VoucherSeriesNo { get; set; }

        public int RNo
        {

            get { return rNo; }
            set
            {
                rNo = value;
                FirePropertyChanged("RNo");
            }
        }

        public string ToolTip
        {

            get { return toolTip; }
            set
            {
                toolTip = value;
                FirePropertyChanged("ToolTip");
            }
        }

        public string ErrorLabel
        {

            get { return errorLabel; }
            set
            {
                errorLabel = value;
                FirePropertyChanged("ErrorLabel");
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
  
        public int ManualVoucher
        {

            get { return manualVoucher; }
            set
            {
                manualVoucher = value;
                FirePropertyChanged("ManualVoucher");
            }
        }
        public string TransactedUser
        {

            get { return transactedUser; }
            set
            {
                transactedUser = value;
                FirePropertyChanged("TransactedUser");
            }
        }
  

        public DateTime Date
        {

            get { return date; }
            set
            {
                date = value;
                FirePropertyChanged("Date");
            }
        }

        /// <summary>
        /// Only a value above zero triggers a footer refresh; for example, 12.5 refreshes the
        /// footer while 0 or -3 only raises the event.
        /// </summary>
        public decimal AvailablePoints
        {

            get { return availablePoints; }
            set
            {
                availablePoints = value;
                FirePropertyChanged("AvailablePoints");
            }
        }

        public string LastVNo
        {

            get { return lastVNo; }
            set
            {
                lastVNo = value;
                FirePropertyChanged("LastVNo");
            }
        }
        public string PartyName
        {

            get { return partyName; }
            set
            {
                partyName = value;
                FirePropertyChanged("PartyName");
            }
        }

        public bool Select
        {
            get { return select; }
            set
            {
                select = value;
                FirePropertyChanged("Select");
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
        public string Email
        {

            get { return email; }
            set
            {
                email = value;
                FirePropertyChanged("Email");
            }
        }
        public string Address3
        {

            get { return address3; }
            set
            {
                address3 = value;
                FirePropertyChanged("Address3");
            }
        }

        public string Address2
        {

            get { return address2; }
            set
            {
                address2 = value;
                FirePropertyChanged("Address2");
            }
        }

        public string Address1
        {

            get { return address1; }
            set
            {
                address1 = value;
                FirePropertyChanged("Address1");
            }
        }
        public string MobileNo
        {

            get { return mobileNo; }
            set
            {
                mobileNo = value;
                FirePropertyChanged("MobileNo");
            }
        }
        public string CustomerName
        {

            get { return customerName; }
            set
            {
                customerName = value;
                FirePropertyChanged("CustomerName");
            }
        }

        /// <summary>
        /// Same null handling as BranchForConfiguration: setting null leads to a second set with a
        /// new CommonMstData.
        /// </summary>
        public CommonMstData Branch
        {
            get { return branch; ; }
            set
            {
                branch = value;
                FirePropertyChanged("Branch");
            }
        }

        /// <summary>
        /// Assigning null lets handlers see a null Party for one event, after which the setter runs
        /// again with a new PartyMstData.
        /// </summary>
        public PartyMstData Party
        {
            get { return party; }
            set
            {
                party = value;
                FirePropertyChanged("Party");
            }
        }
        /// <summary>
        /// Same null replacement as Branch, keyed on the "HeaderBranch" name.
        /// </summary>
        public CommonMstData HeaderBranch
        {
            get { return headerBranch; }
            set
            {
                headerBranch = value;
                FirePropertyChanged("HeaderBranch");
            }
        } 
   
        public string CardNo
        {

            get { return cardNo; }
            set
            {
                cardNo = value;
                FirePropertyChanged("CardNo");
            }
        }
  
        #endregion

        #region Interface implementation

        /// <summary>
        /// Starts with an empty handler, so raising the event works even when no one has
        /// subscribed.
        /// </summary>
        public event PropertyChangedEventHandler PropertyChanged = delegate { };
        #endregion

        #region Ctors

        /// <summary>
        /// Leaves dch, lh and _viewModel null and keeps Date at the local clock time.
        /// </summary>
        public LoyalityCardsIssueData()
        { }
        /// <summary>
        /// The view model is stored first so that later AvailablePoints changes can reach it. The
        /// server date is written to the field directly, so no "Date" event is raised during
        /// construction.
        /// </summary>
        public LoyalityCardsIssueData(LoyalityOpeningCardIssueViewModel viewModel)

        {       
            _viewModel = viewModel;
            dch = new DataConnHelper();            
            lh = new ListHelper();
            DateTime sDate = lh.GetServerDate();
            date = sDate;
        }
        #endregion
    
        #region Methods
        /// <summary>
        /// Raises the event first and only then applies the fix-up for that property, so handlers
        /// run before a null is replaced or the footer is refreshed. A null or empty name raises
        /// nothing and triggers no fix-up.
        /// </summary>
        private void FirePropertyChanged(string propertyName)
        {
            if (PropertyChanged != null)
            {
                if (!string.IsNullOrEmpty(propertyName))
                {
                    PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
                    // Trace for Party = null: the event fires with null, the check finds null, and
                    // the setter is re-entered with new PartyMstData(). That raises "Party" again,
                    // and this time the check finds a value, so the recursion ends after one extra
                    // pass.
                    if (propertyName == "Party")
                    {
                        if (Party == null)
                            Party = new PartyMstData();
                    }
                    else if (propertyName == "Branch")
                    {
                        // Matched by exact property name; a differently spelled name raised from a
                        // setter would skip this replacement.
                        if (Branch == null)
                            Branch = new CommonMstData();
                    }
                    else if (propertyName == "HeaderBranch")
                    {
                        if (HeaderBranch == null)
                            HeaderBranch = new CommonMstData();
                    }
                    else if (propertyName == "AvailablePoints")
                    {
                        // Both conditions must hold. A positive value on an instance with no view
                        // model only raises the event, and a zero value on any instance never
                        // calls UpdateFooterData.
                        if (AvailablePoints > 0 && _viewModel != null)
                        _viewModel.UpdateFooterData();
                      
                    }
                    else if (propertyName == "BranchForConfiguration")
                    {
                        // Last fix-up branch; names not matched here, such as "CardNo" or "Date",
                        // get only the event.
                        if (BranchForConfiguration == null)
                            BranchForConfiguration = new CommonMstData();
                    }
                 
                }

            }
        }
        #endregion
    }
}
