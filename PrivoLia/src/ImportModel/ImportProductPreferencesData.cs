/*
 * Holds one row of a product preferences import for binding: sales and purchase quantities, rates,
 * MRP, accounts, units, a vendor and lead days. Each setter stores its value and raises
 * PropertyChanged. While a handler is attached, FirePropertyChanged then replaces a null
 * SalesAccount, PurchaseAccount, SalesUnit, PurchaseUnit or Vendor with a new empty object. Unlike
 * the product master and rate rows, setting Product runs no validation here, so ErrorLabel and
 * ToolTip change only when assigned directly.
 */
namespace PrivoLia.ImportModel
{
#pragma warning disable 1591

    using System.ComponentModel;
    using TalleTor.Constants;

    public class ImportProductPreferencesData : INotifyPropertyChanged
    {
        #region Variable Declaration
        private string product = string.Empty;
        /// <summary>
        /// No setter checks sign or range, so negative or zero quantities, rates and MRP are stored
        /// exactly as given.
        /// </summary>
        private decimal salesQty = 0;
        private decimal purchaseQty = 0;
        private decimal salesRate = 0;
        private decimal purchaseRate = 0;
        private decimal mrp = 0;
        private PartyMstData salesAccount;
        private PartyMstData purchaseAccount;
        private CommonMstData salesUnit;
        private CommonMstData purchaseUnit;
        private string errorLabel = string.Empty;
        private string toolTip = string.Empty;
        private PartyMstData vendor;
        /// <summary>
        /// Plain int with no bounds check. Negative values are accepted.
        /// </summary>
        private int leadDays = 0;

        #endregion

        #region Constructor
        /// <summary>
        /// Builds all five reference members up front, so a new row never exposes null for them
        /// unless null is assigned later.
        /// </summary>
        public ImportProductPreferencesData()
        {
            salesAccount = new PartyMstData();
            purchaseAccount = new PartyMstData();
            salesUnit = new CommonMstData();
            purchaseUnit = new CommonMstData();
            vendor = new PartyMstData();
        }
        #endregion

        #region Public Member

        /// <summary>
        /// Non-null after a null assignment only when a handler is attached. Without one, a null
        /// assigned here stays null.
        /// </summary>
        public PartyMstData Vendor
        {
            get { return vendor; }
            set
            {
                vendor = value;
                FirePropertyChanged("Vendor");
            }
        }
        public int LeadDays
        {
            get
            {
                return leadDays;
            }
            set
            {

                leadDays = value;
                FirePropertyChanged("LeadDays");
            }
        }

        public string Product
        {
            get
            {
                return product;
            }
            set
            {

                product = value;
                FirePropertyChanged("Product");
            }
        }


        public decimal SalesQty
        {
            get
            {
                return salesQty;
            }
            set
            {

                salesQty = value;
                FirePropertyChanged("SalesQty");

            }
        }

        public decimal PurchaseQty
        {
            get
            {
                return purchaseQty;
            }
            set
            {

                purchaseQty = value;
                FirePropertyChanged("PurchaseQty");

            }
        }


        public decimal SalesRate
        {
            get
            {
                return salesRate;
            }
            set
            {

                salesRate = value;
                FirePropertyChanged("SalesRate");

            }
        }

        public decimal PurchaseRate
        {
            get
            {
                return purchaseRate;
            }
            set
            {

                purchaseRate = value;
                FirePropertyChanged("PurchaseRate");

            }
        }


        public decimal MRP
        {
            get
            {
                return mrp;
            }
            set
            {

                mrp = value;
                FirePropertyChanged("MRP");

            }
        }

        public PartyMstData SalesAccount
        {
            get
            {
                return salesAccount;
            }
            set
            {
                salesAccount = value;
                FirePropertyChanged("SalesAccount");
            }
        }

        public PartyMstData PurchaseAccount
        {
            get
            {
                return purchaseAccount;
            }
            set
            {
                purchaseAccount = value;
                FirePropertyChanged("PurchaseAccount");
            }
        }

        public CommonMstData SalesUnit
        {
            get
            {
                return salesUnit;
            }
            set
            {
                salesUnit = value;
                FirePropertyChanged("SalesUnit");
            }
        }

        public CommonMstData PurchaseUnit
        {
            get
            {
                return purchaseUnit;
            }
            set
            {
                purchaseUnit = value;
                FirePropertyChanged("PurchaseUnit");
            }
        }


        public string ErrorLabel
        {
            get
            {
                return errorLabel;
            }
            set
            {
                errorLabel = value;
                FirePropertyChanged("ErrorLabel");
            }
        }

        public string ToolTip
        {
            get
            {
                return toolTip;
            }
            set
            {
                toolTip = value;
                FirePropertyChanged("ToolTip");
            }
        }

        #endregion Public Member
        #region Property Changed Event Implementation

        public event PropertyChangedEventHandler PropertyChanged;
        #endregion

        /// <summary>
        /// Runs only with a subscriber and a non-empty name. Handlers receive the event before any
        /// null replacement, so they can see the null. The replacement then re-enters through the
        /// setter, which raises the same name once more with the new object and stops there because
        /// the value is no longer null.
        /// </summary>
        private void FirePropertyChanged(string propertyName)
        {
            if (PropertyChanged != null)
            {
                if (!string.IsNullOrEmpty(propertyName))
                {
                    PropertyChanged(this, new PropertyChangedEventArgs(propertyName));

                    // Each of the five checks below matches one name, so at most one replacement
                    // happens per call.
                    if (propertyName == "SalesAccount")
                    {
                        if (SalesAccount == null)
                        {
                            SalesAccount = new PartyMstData();
                        }
                    }

                    if (propertyName == "PurchaseAccount")
                    {
                        if (PurchaseAccount == null)
                        {
                            PurchaseAccount = new PartyMstData();
                        }
                    }

                    if (propertyName == "SalesUnit")
                    {
                        if (SalesUnit == null)
                        {
                            SalesUnit = new CommonMstData();
                        }
                    }

                    if (propertyName == "PurchaseUnit")
                    {
                        if (PurchaseUnit == null)
                        {
                            PurchaseUnit = new CommonMstData();
                        }
                    }

                    if (propertyName == "Vendor")
                    {
                        if (Vendor == null)
                        {
                            Vendor = new PartyMstData();
                        }
                    }
                }
            }
        }
    }
}
