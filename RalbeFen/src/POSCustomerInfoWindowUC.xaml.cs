/*
 * A modal point-of-sale dialog for editing the customer and loyalty-card details of the current
 * bill. The constructor copies header and summary values from the view model into a local
 * POSCustomerInfoData bound to the form, loads the loyalty rule for the bill date, works out the
 * points the bill earns, and then blocks in ShowDialog. Pressing Enter in the card or mobile box,
 * or leaving the card box, runs a stored-procedure lookup that fills in party, points or contact
 * fields. Edits reach the view model only in the OK handler, through UpdateCustomerInfoData.
 */
#region USING_DIRECTIVES
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Data.SqlClient;
using TalleTor.Helpers;
using TalleTor.LandevelEnums;
using PrivoLia;
using System.Xml.Linq;
using TalleTor.Constants;
using GarlaRex.ControlFactory;
using GarlaRex.Helpers;
using DataConnHelper = TalleTor.Helpers.DataConnHelper;
using ListHelper = TalleTor.Helpers.ListHelper;
using LoginUserOptions = TalleTor.Constants.LoginUserOptions;
using TransType = TalleTor.LandevelEnums.TransType;
using POSCustomerInfoData = PrivoLia.SMCustomerInfoData;
#endregion USING_DIRECTIVES

namespace RalbeFen
{
    /// <summary>
    /// Interaction logic for POSCustomerInfoWindowUC.xaml
    /// </summary>
    public partial class POSCustomerInfoWindowUC : UserControl
    {
        #region VARIABLES

        /// <summary>
        /// Loyalty rule (amount per points, minimum redeemable points, value per point) filled by
        /// GetCustomerLoyalityPointsDef, bound to spMinimumRedimPoints and copied to the view model
        /// on OK.
        /// </summary>
        public LoyalityPointsData _loyalityPointsDefData;
        public CustomWindow _cwin;

        public AdvancedPOSViewModel _viewModel;
        /// <summary>
        /// Working copy the form edits, so the view model's header stays unchanged until OK.
        /// </summary>
        public POSCustomerInfoData _headerData;

        private DataConnHelper dch;
        private ListHelper lh;
        private ConfigurationHelper ch;
        /// <summary>
        /// Set true when a card lookup finds no record; read from and written back to the view
        /// model's _newCard.
        /// </summary>
        public bool newCard = false;

        #endregion VARIABLES

        #region CONSTRUCTOR_METHOD

        /// <summary>
        /// The order matters: the data contexts need the controls that InitializeComponent creates,
        /// and AssignCustomerInfoData runs before GetCustomerLoyalityPointsDef so the freshly
        /// computed LoyalityPoints replaces the copied one. ShowDialog is last and blocks, so the
        /// constructor returns only after the window closes.
        /// </summary>
        public POSCustomerInfoWindowUC(AdvancedPOSViewModel viewModel)
        {
            InitializeComponent();
            lh = new ListHelper();
            dch = new DataConnHelper();
            ch = new ConfigurationHelper();

            _loyalityPointsDefData = new LoyalityPointsData();
            _headerData = new POSCustomerInfoData();

            wpCustomerInfo.DataContext = _headerData;
            spMinimumRedimPoints.DataContext = _loyalityPointsDefData;

            _viewModel = viewModel;
            AssignCustomerInfoData();
            GetCustomerLoyalityPointsDef();
            //To Register Keydown Event Handler at Control level irrespective of Visible or Not
            //To Register Keyup Event Handler Control level irrespective of Visible or Not
            this.KeyDown += new KeyEventHandler(POSCustomerInfoWindowUC_KeyDown);
            this.KeyUp += new KeyEventHandler(POSCustomerInfoWindowUC_KeyUp);

            _cwin = new CustomWindow(this, "Ok", "Cancel", "Customer Info");
            _cwin.Width = 700;
            _cwin.Height = 500;
            // With this flag set, btnOk_Click sets OKClicked and closes the window itself.
            _cwin.isOkClickEventDisabled = true;
            _cwin.btnOk.Click += btnOk_Click;

            _cwin.ShowDialog();
        }

        #endregion CONSTRUCTOR_METHOD

        #region METHODS

        /// <summary>
        /// Copies the view model's header fields, and the loyalty figures from its summary, into
        /// the local copy. With a null view model the form starts from a new, empty
        /// POSCustomerInfoData.
        /// </summary>
        private void AssignCustomerInfoData()
        {
            if (_viewModel != null)
            {
                _headerData.CardNo = _viewModel._headerData.CardNo;
                _headerData.Party = _viewModel._headerData.Party;
                _headerData.Customer = _viewModel._headerData.Customer;
                _headerData.MobileNo = _viewModel._headerData.MobileNo;
                _headerData.Email = _viewModel._headerData.Email;
                _headerData.DOB = _viewModel._headerData.DOB;
                _headerData.Address1 = _viewModel._headerData.Address1;
                _headerData.Address2 = _viewModel._headerData.Address2;
                _headerData.Address3 = _viewModel._headerData.Address3;
                _headerData.Remarks = _viewModel._headerData.Remarks;
                _headerData.RefBillNo = _viewModel._headerData.RefBillNo;
                _headerData.RefBillDate = _viewModel._headerData.RefBillDate;
                _headerData.AvailableLoyalityPoints = _viewModel._summaryData.AvailableLoyalityPoints;
                _headerData.LoyalityPoints = _viewModel._summaryData.LoyalityPoints;
                _headerData.RedimValue = _viewModel._summaryData.RedimValue;
                _headerData.RedimLoyalityPoints = _viewModel._summaryData.RedimLoyalityPoints;
                newCard = _viewModel._newCard;
            }
        }

        void POSCustomerInfoWindowUC_KeyUp(object sender, KeyEventArgs e)
        {
            switch (e.Key)
            {
            }
        }

        void POSCustomerInfoWindowUC_KeyDown(object sender, KeyEventArgs e)
        {
            switch (e.Key)
            {
            }
        }

        /// <summary>
        /// Writes the edits back before flagging OK and closing, so the caller sees the updated
        /// view model once ShowDialog returns.
        /// </summary>
        void btnOk_Click(object sender, RoutedEventArgs e)
        {
            UpdateCustomerInfoData();

            _cwin.OKClicked = true;
            _cwin.Close();
        }

        /// <summary>
        /// Mirror of AssignCustomerInfoData that also pushes the loyalty rule. EachPointValue is
        /// not copied back.
        /// </summary>
        private void UpdateCustomerInfoData()
        {
            if (_viewModel != null)
            {
                _viewModel._loyalityPointsDefData.AmountValue = _loyalityPointsDefData.AmountValue;
                _viewModel._loyalityPointsDefData.Points = _loyalityPointsDefData.Points;
                _viewModel._loyalityPointsDefData.MinimumPoints = _loyalityPointsDefData.MinimumPoints;
                _viewModel._loyalityPointsDefData.PointsValue = _loyalityPointsDefData.PointsValue;

                _viewModel._headerData.CardNo = _headerData.CardNo;
                _viewModel._headerData.Party = _headerData.Party;
                _viewModel._headerData.Customer = _headerData.Customer;
                _viewModel._headerData.MobileNo = _headerData.MobileNo;
                _viewModel._headerData.Email = _headerData.Email;
                _viewModel._headerData.DOB = _headerData.DOB;
                _viewModel._headerData.Address1 = _headerData.Address1;
                _viewModel._headerData.Address2 = _headerData.Address2;
                _viewModel._headerData.Address3 = _headerData.Address3;
                _viewModel._headerData.Remarks = _headerData.Remarks;
                _viewModel._headerData.RefBillNo = _headerData.RefBillNo;
                _viewModel._headerData.RefBillDate = _headerData.RefBillDate;

                _viewModel._summaryData.AvailableLoyalityPoints = _headerData.AvailableLoyalityPoints;
                _viewModel._summaryData.LoyalityPoints = _headerData.LoyalityPoints;
                _viewModel._summaryData.RedimLoyalityPoints = _headerData.RedimLoyalityPoints;
                _viewModel._summaryData.RedimValue = _headerData.RedimValue;
                _viewModel._newCard = newCard;
            }
        }

        private void txtLCardNo_LostFocus(object sender, RoutedEventArgs e)
        {
            GetCustomerLoyalityPointsInfo();
        }

        /// <summary>
        /// Looks up the typed card number and does nothing when it is empty. A result with rows
        /// marks the card as existing, resolves its party and available points, and resets the
        /// redemption fields. An empty result marks a new card with the configured default party
        /// and zero points.
        /// </summary>
        private void GetCustomerLoyalityPointsInfo()
        {
            if (!string.IsNullOrEmpty(_headerData.CardNo))
            {
                var Data = new XElement("LoyalityPoints", new XElement("LoyalityPointsData",
                                        new XAttribute("LCardNo", _headerData.CardNo)));

                var resultData = dch.GetResultFromDataBase(SPName.spXml_Common.ToString(), Data, TransType.GetLoyalityCardInfo.ToString());

                if (!string.IsNullOrEmpty(resultData))
                {
                    XElement root = XElement.Parse(resultData);
                    // Each returned element overwrites the same fields, so with several rows the
                    // last one wins.
                    foreach (XElement CurListofData in root.Elements())
                    {
                        // MstId is resolved to a party object through ListHelper.
                        _headerData.Party = lh.GetMasterDataFromDataBaseUsingMstId(CurListofData.Attribute("MstId").Value);
                        _headerData.AvailableLoyalityPoints = Convert.ToDecimal(CurListofData.Attribute("AvailablePoints").Value);
                        _headerData.RedimLoyalityPoints = decimal.Zero;
                        _headerData.RedimValue = decimal.Zero;
                    }
                    // Set after the loop, so a result whose root has no child elements still marks
                    // the card as existing while the fields stay unchanged.
                    newCard = false;
                }
                else
                {
                    newCard = true;
                    _headerData.Party = null;
                    _headerData.Party = _viewModel._configurationParty;
                    _headerData.AvailableLoyalityPoints = decimal.Zero;
                    _headerData.RedimLoyalityPoints = decimal.Zero;
                    _headerData.RedimValue = decimal.Zero;
                }
            }
        }

        /// <summary>
        /// Runs only when loyalty points are enabled; otherwise LoyalityPoints keeps the value
        /// copied from the summary. The rule is fetched for the bill date in yyyyMMdd form.
        /// </summary>
        private void GetCustomerLoyalityPointsDef()
        {
            if (LoginUserOptions.EnableLoyalityPoints == true)
            {
                var Date = new XElement("Data", new XAttribute("Date", _viewModel._headerData.DateAsyyyyMMdd));

                var resultData = dch.GetResultFromDataBase(SPName.spXml_UtilityGeneric.ToString(), Date, TransType.GetLoyalityBillValue.ToString());

                if (!string.IsNullOrEmpty(resultData))
                {
                    XElement root = XElement.Parse(resultData);
                    foreach (XElement CurListofData in root.Elements())
                    {
                        _loyalityPointsDefData.AmountValue = Convert.ToDecimal(CurListofData.Attribute("ForSaleValue").Value);
                        _loyalityPointsDefData.Points = Convert.ToDecimal(CurListofData.Attribute("Points").Value);
                        _loyalityPointsDefData.MinimumPoints = Convert.ToDecimal(CurListofData.Attribute("MinPoints").Value);
                        _loyalityPointsDefData.PointsValue = Convert.ToDecimal(CurListofData.Attribute("PointValue").Value);

                        // Copied onto the header data so the bound form has the value per point.
                        _headerData.EachPointValue = _loyalityPointsDefData.PointsValue;
                    }
                }
                // Points earned = BillValue * Points / AmountValue, with no rounding. Example:
                // rule 5 points per 100 and a bill of 450 give 450 * 5 / 100 = 22.5. The check
                // avoids dividing by zero when the rule has no amount or no row came back.
                if (_loyalityPointsDefData.AmountValue > 0)
                    _headerData.LoyalityPoints = (_viewModel._summaryData.BillValue) * (_loyalityPointsDefData.Points) / (_loyalityPointsDefData.AmountValue);
                else
                    _headerData.LoyalityPoints = decimal.Zero;
            }
        }

        /// <summary>
        /// Enter runs the lookup first, then moves focus, so the next field already shows any
        /// filled-in data.
        /// </summary>
        private void txtMobileNo_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.Key == Key.Enter)
            {
                GetCustomerDataBasedOnMobileNumber();
                SetFocusToNextControl(sender);
            }
        }

        /// <summary>
        /// Fetches customer details by mobile number within the current menu item. It does nothing
        /// when the number is empty, and clears nothing when no row matches. The last returned
        /// element wins.
        /// </summary>
        public void GetCustomerDataBasedOnMobileNumber()
        {
            if (!string.IsNullOrEmpty(_headerData.MobileNo))
            {
                var Data = new XElement("Customer", new XElement("CustomerData", new XAttribute("MenuItemId", Convert.ToInt32(_viewModel._menuItemId)),
                                          new XAttribute("MobileNo", _headerData.MobileNo)));

                var resultData = dch.GetResultFromDataBase(SPName.spXml_Common.ToString(), Data, TransType.GetCustomerDataByMobile.ToString());

                if (!string.IsNullOrEmpty(resultData))
                {
                    XElement root = XElement.Parse(resultData);
                    foreach (XElement CurListofData in root.Elements())
                    {
                        _headerData.Customer = CurListofData.Attribute("Customer").Value;
                        _headerData.Email = CurListofData.Attribute("Email").Value;
                        // The three address lines take the Broker, Waybill and Vehicle attributes
                        // of the result.
                        _headerData.Address1 = CurListofData.Attribute("Broker").Value;
                        _headerData.Address2 = CurListofData.Attribute("Waybill").Value;
                        _headerData.Address3 = CurListofData.Attribute("Vehicle").Value;
                    }
                }
            }
        }


        /// <summary>
        /// Redemption outside the allowed range resets to zero rather than being clamped. Example:
        /// minimum 100 and 250 available: 50 becomes 0, 300 becomes 0, 150 is kept. RedimValue is
        /// not recomputed here.
        /// </summary>
        private void txtRedimLoyalityPoints_LostFocus(object sender, RoutedEventArgs e)
        {
            if (_headerData.RedimLoyalityPoints < _loyalityPointsDefData.MinimumPoints)
            {
                _headerData.RedimLoyalityPoints = decimal.Zero;
            }
            if (_headerData.RedimLoyalityPoints > _headerData.AvailableLoyalityPoints)
            {
                _headerData.RedimLoyalityPoints = decimal.Zero;
            }
        }

        /// <summary>
        /// Same lookup as txtLCardNo_LostFocus, followed by a move to the next field.
        /// </summary>
        private void txtLCardNo_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.Key == Key.Enter)
            {
                GetCustomerLoyalityPointsInfo();
                SetFocusToNextControl(sender);
            }
        }

        /// <summary>
        /// Delegates the move to ConfigurationHelper, limited to the controls inside
        /// wpCustomerInfo.
        /// </summary>
        private void SetFocusToNextControl(object sender)
        {
            ch.HeaderKeyDownEventForFocusToNextControl(sender, wpCustomerInfo, null);
        }

        /// <summary>
        /// The customer name has no lookup, so Enter only advances focus.
        /// </summary>
        private void txtCustomer_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.Key == Key.Enter)
            {
                SetFocusToNextControl(sender);
            }
        }

        #endregion METHODS
    }
}
