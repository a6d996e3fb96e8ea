/*
 * Shows a modal customer-info dialog for a retail POS bill and edits a working copy of the bill's
 * customer and loyalty fields. The constructor copies the view model's header and summary values
 * into that copy and opens the window. Pressing Return in the card or mobile box looks the
 * customer up through stored-procedure calls and fills the copy from the returned XML rows. The
 * edits are written back to the view model only when OK passes the redeem-point checks.
 */
#region using directives

using PrivoLia;
using GarlaRex;
using GarlaRex.ControlFactory;
using GarlaRex.Helpers;
using TalleTor;
using TalleTor.Constants;
using TalleTor.LandevelEnums;
using TalleTor.Helpers;
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Xml.Linq;
using DataConnHelper = TalleTor.Helpers.DataConnHelper;
using ListHelper = TalleTor.Helpers.ListHelper;
using LoginUserOptions = TalleTor.Constants.LoginUserOptions;
using MstTypeGroup = TalleTor.MstTypeGroup;
using TransType = TalleTor.LandevelEnums.TransType;

#endregion using directives

namespace RalbeFen
{
    public partial class RetailPOSCustomerInfoUC : UserControl
    {
        #region Declarations

        /// <summary>
        /// Shows the info and validation messages for lookups and the OK checks.
        /// </summary>
        MSGHelper msh = new MSGHelper();
        /// <summary>
        /// Runs the stored-procedure lookups by card number and by mobile number.
        /// </summary>
        DataConnHelper dch = new DataConnHelper();
        public CustomWindow _cwin;
        public RetailPOSViewModel _viewModel;
        /// <summary>
        /// Working copy bound to the form; the view model sees its changes only when
        /// UpdateCustomerInfoData succeeds.
        /// </summary>
        public SMCustomerInfoData _headerData;

        #endregion Declarations

        #region Constructor

        /// <summary>
        /// ShowDialog runs inside the constructor, so the constructor returns only after the window
        /// closes. Callers can then read _cwin.OKClicked to see whether the values were written
        /// back.
        /// </summary>
        public RetailPOSCustomerInfoUC(RetailPOSViewModel viewModel)
        {
            InitializeComponent();
            // The copy must exist before it becomes the panel's DataContext and before
            // AssignCustomerInfoData fills it.
            this._headerData = new SMCustomerInfoData();
            this._viewModel = viewModel;
            this.wpCustomerInfo.DataContext = _headerData;
            // The minimum and maximum redeem-point panels bind to the view model's loyalty
            // definition data, not to the working copy.
            this.spMinimumRedimPoints.DataContext = _viewModel._loyalityPointsDefData;
            this.spMaxRedimPoints.DataContext = this._viewModel._loyalityPointsDefData;
            AssignCustomerInfoData();
            // Subscribed before ShowDialog, because showing the window is what raises Loaded.
            this.Loaded += new RoutedEventHandler(RetailPOSCustomerInfoUC_Loaded);

            _cwin = new CustomWindow(this, "Ok", "Cancel", "Customer Info");
            _cwin.Width = 700;
            _cwin.Height = 450;
            // The OK button's Click is routed to btnOk_Click, which closes the window only after
            // validation passes.
            _cwin.isOkClickEventDisabled = true;
            _cwin.btnOk.Click += new RoutedEventHandler(btnOk_Click);
            _cwin.ShowDialog();
        }

        /// <summary>
        /// Runs ConfigurationHelper.ControlFocusApplying on the customer panel once the control is
        /// loaded and its child controls exist.
        /// </summary>
        void RetailPOSCustomerInfoUC_Loaded(object sender, RoutedEventArgs e)
        {
            ConfigurationHelper configHelper = new ConfigurationHelper();
            configHelper.ControlFocusApplying(this.wpCustomerInfo);
        }

        #endregion Constructor

        #region Methods

        /// <summary>
        /// Copies the header fields and the loyalty summary fields (available, earned, redeemed
        /// points and redeem value) from the view model into the working copy. With a null view
        /// model the copy keeps its defaults.
        /// </summary>
        private void AssignCustomerInfoData()
        {
            if (this._viewModel != null)
            {
                this._headerData.CardNo = this._viewModel._headerData.CardNo;
                this._headerData.Party = this._viewModel._headerData.Party;
                this._headerData.Customer = this._viewModel._headerData.Customer;
                this._headerData.MobileNo = this._viewModel._headerData.MobileNo;
                this._headerData.Email = this._viewModel._headerData.Email;
                this._headerData.DOB = this._viewModel._headerData.DOB;
                this._headerData.Address1 = this._viewModel._headerData.Address1;
                this._headerData.Address2 = this._viewModel._headerData.Address2;
                this._headerData.Address3 = this._viewModel._headerData.Address3;
                this._headerData.Remarks = this._viewModel._headerData.Remarks;
                this._headerData.RefBillNo = this._viewModel._headerData.RefBillNo;
                this._headerData.AvailableLoyalityPoints = this._viewModel._summaryData.AvailableLoyalityPoints;
                this._headerData.LoyalityPoints = this._viewModel._summaryData.LoyalityPoints;
                this._headerData.RedimValue = this._viewModel._summaryData.RedimValue;
                _headerData.RedimLoyalityPoints = this._viewModel._summaryData.RedimLoyalityPoints;
            }
        }

        /// <summary>
        /// Leaves the window open when validation fails, so the user can correct the redeem points
        /// after the message.
        /// </summary>
        private void btnOk_Click(object sender, RoutedEventArgs e)
        {
            if (this.UpdateCustomerInfoData())
            {
                _cwin.OKClicked = true;
                _cwin.Close();
            }
        }

        /// <summary>
        /// Return in the card-number box starts the lookup by card.
        /// </summary>
        private void txtLCardNo_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.Key == Key.Return)
            {
                GetCustomerLoyalityPointsAndCustomerInfoNew();
            }
        }

        /// <summary>
        /// When EnableLoyalityPoints is on, the loyalty lookup by mobile wins over the name-only
        /// lookup. If both options are off, Return does nothing.
        /// </summary>
        private void txtMobileNo_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.Key == Key.Return)
            {
                if (LoginUserOptions.EnableLoyalityPoints)
                    GetCustomerLoyalityPointsAndCustomerInfobyMobileNo();
                else if (LoginUserOptions.FetchCustomerNameByMobileNo)
                    GetCustomerDataBasedOnMobileNumber();
            }
        }

        private void btnLCI_Click(object sender, RoutedEventArgs e)
        {
            LoyalityCardIssueBtnClickProcess();
        }

        /// <summary>
        /// Any out-of-range value is reset to 0 rather than clamped. For example, with
        /// MinimumPoints 100 and 500 available points, an entry of 50 or 600 becomes 0, while 300
        /// stays.
        /// </summary>
        private void txtRedimLoyalityPoints_LostFocus(object sender, RoutedEventArgs e)
        {
            if (_headerData.RedimLoyalityPoints < _viewModel._loyalityPointsDefData.MinimumPoints)
            {
                _headerData.RedimLoyalityPoints = 0;
            }
            if (_headerData.RedimLoyalityPoints > _headerData.AvailableLoyalityPoints)
            {
                _headerData.RedimLoyalityPoints = 0;
            }
        }

        /// <summary>
        /// Clears with fromCard true, which keeps CardNo and clears MobileNo. An empty card number
        /// therefore leaves a blanked form and sends no query.
        /// </summary>
        private void GetCustomerLoyalityPointsAndCustomerInfoNew()
        {
            this.ClearValuesOfLoyalityPoints(true);
            if (!string.IsNullOrEmpty(_headerData.CardNo))
            {
                // Sends <LoyalityPoints><LoyalityPointsData LCardNo="…"/></LoyalityPoints> with
                // the card-number transaction type.
                XElement inputXml = new XElement("LoyalityPoints",
                                            new XElement("LoyalityPointsData",
                                                new XAttribute("LCardNo", _headerData.CardNo)));
                string retVal = dch.GetResultFromDataBase(SPName.SPFin_Billing_OPFin_GetCustomerLoyalityPointsByCardNo_ForBilling.ToString(),
                                                           inputXml, TransType.Loyality_Points_By_Card_No.ToString());
                if (!string.IsNullOrEmpty(retVal))
                {
                    XElement detailsXML = XElement.Parse(retVal);

                    // Each child of the result root goes to LoyaltyPoints, so when several rows
                    // come back the last one's values remain.
                    foreach (XElement subItemReader in detailsXML.Elements())
                    {
                        // Passes mode false, so the card number the user typed is not overwritten
                        // by the row.
                        LoyaltyPoints(subItemReader, false);
                    }
                }
                else
                {
                    // An empty result zeroes the point fields again before the message, so no old
                    // balance stays on screen.
                    _headerData.AvailableLoyalityPoints = 0;
                    _headerData.RedimLoyalityPoints = 0;
                    _headerData.RedimValue = 0;
                    msh.MessageBox(
                       MessageType.Display,
                       "Ther is no data for given card.",
                       "OK",
                       "Cancel"
                       );
                }
            }
        }

        /// <summary>
        /// Fills the working copy from one result row. MstId and AvailablePoints are read without a
        /// null check, so a row missing either throws. The other attributes are optional, and a
        /// missing one leaves its field as ClearValuesOfLoyalityPoints left it.
        /// </summary>
        public void LoyaltyPoints(XElement xele, bool mode)
        {
            ListHelper lstHelper = new ListHelper();
            var PartyMstId = lstHelper.GetMasterDataFromDataBaseUsingMstId(xele.Attribute("MstId").Value);
            // Resolves the party by looking up the master record from MstId and matching it
            // against the view model's PartyList.
            _headerData.Party = lstHelper.ValidateWithGivenIdAndList(PartyMstId, _viewModel.PartyList);
            _headerData.AvailableLoyalityPoints = Convert.ToDecimal(xele.Attribute("AvailablePoints").Value);
            // Any redemption entered earlier is reset, since the available balance has just
            // changed.
            _headerData.RedimLoyalityPoints = 0;
            _headerData.RedimValue = 0;
            if (xele.Attribute("CustomerName") != null)
                _headerData.Customer = xele.Attribute("CustomerName").Value;
            // Only the mobile lookup passes true, because there the card number is the unknown
            // value to fill in.
            if (mode)
            {
                if (xele.Attribute("CardNo") != null)
                    _headerData.CardNo = xele.Attribute("CardNo").Value;
            }
            if (xele.Attribute("MobileNo") != null)
                _headerData.MobileNo = xele.Attribute("MobileNo").Value;

            if (xele.Attribute("Address1") != null)
                _headerData.Address1 = xele.Attribute("Address1").Value;

            if (xele.Attribute("Address2") != null)
                _headerData.Address2 = xele.Attribute("Address2").Value;
            if (xele.Attribute("Address3") != null)
                _headerData.Address3 = xele.Attribute("Address3").Value;
            if (xele.Attribute("Email") != null)
                _headerData.Email = xele.Attribute("Email").Value;

            if (xele.Attribute("RefBillNo") != null)
                _headerData.RefBillNo = xele.Attribute("RefBillNo").Value;
        }

        /// <summary>
        /// Clears the balance and the customer fields, but keeps whichever key the lookup searches
        /// by. fromCard true keeps CardNo and clears MobileNo; false does the reverse. Party, DOB,
        /// Remarks and LoyalityPoints are left as they are.
        /// </summary>
        private void ClearValuesOfLoyalityPoints(bool fromCard)
        {
            _headerData.AvailableLoyalityPoints = 0;
            _headerData.RedimLoyalityPoints = 0;
            _headerData.RedimValue = 0;
            if (!fromCard)
                _headerData.CardNo = string.Empty;
            else
                _headerData.MobileNo = string.Empty;
            _headerData.Customer = string.Empty;
            _headerData.Address1 = string.Empty;
            _headerData.Address2 = string.Empty;
            _headerData.Address3 = string.Empty;
            _headerData.Email = string.Empty;
            _headerData.RefBillNo = string.Empty;
        }

        /// <summary>
        /// Mirrors the card lookup. It keeps MobileNo, calls the same stored procedure with the
        /// mobile transaction type, and passes mode true so the returned CardNo fills the card box.
        /// </summary>
        private void GetCustomerLoyalityPointsAndCustomerInfobyMobileNo()
        {
            this.ClearValuesOfLoyalityPoints(false);
            if (!string.IsNullOrEmpty(_headerData.MobileNo))
            {
                XElement inputXml = new XElement("LoyalityPoints",
                                            new XElement("LoyalityPointsData",
                                                new XAttribute("MobileNo", _headerData.MobileNo)));
                string retVal = dch.GetResultFromDataBase(SPName.SPFin_Billing_OPFin_GetCustomerLoyalityPointsByCardNo_ForBilling.ToString(),
                                                           inputXml, TransType.Loyality_Points_By_MobileNo.ToString());
                if (!string.IsNullOrEmpty(retVal))
                {
                    XElement detailsXML = XElement.Parse(retVal);

                    foreach (XElement subItemReader in detailsXML.Elements())
                    {
                        LoyaltyPoints(subItemReader, true);
                    }
                }
                else
                {
                    _headerData.AvailableLoyalityPoints = 0;
                    _headerData.RedimLoyalityPoints = 0;
                    _headerData.RedimValue = 0;
                    msh.MessageBox(
                       MessageType.Display,
                       "Ther is no data for given card.",
                       "OK",
                       "Cancel"
                       );
                }
            }
        }

        /// <summary>
        /// Name-only lookup, used when loyalty points are off. It does not clear the form first,
        /// and an empty result leaves every field unchanged and shows no message.
        /// </summary>
        public void GetCustomerDataBasedOnMobileNumber()
        {
            if (!string.IsNullOrEmpty(_headerData.MobileNo))
            {
                // Sends the view model's menu item id, converted to an int, together with the
                // mobile number.
                XElement inputXml = new XElement("Customer",
                                            new XElement("CustomerData",
                                                            new XAttribute("MenuItemId", Convert.ToInt32(_viewModel._menuItemId)),
                                                            new XAttribute("MobileNo", _headerData.MobileNo)));
                string retVal = dch.GetResultFromDataBase(SPName.SPFin_Billing_OPFin_GetCustomerDataBasedOnMobileNo.ToString(),
                                                           inputXml, TransType.CUSTOMERINFOBASEDONMOBILENO.ToString());
                if (!string.IsNullOrEmpty(retVal))
                {
                    XElement detailsXML = XElement.Parse(retVal);

                    foreach (XElement subItemReader in detailsXML.Elements())
                    {
                        // All five attributes are required on each row. Broker, Waybill and
                        // Vehicle are written into Address1, Address2 and Address3.
                        _headerData.Customer = subItemReader.Attribute("Customer").Value;
                        _headerData.Email = subItemReader.Attribute("Email").Value;
                        _headerData.Address1 = subItemReader.Attribute("Broker").Value;
                        _headerData.Address2 = subItemReader.Attribute("Waybill").Value;
                        _headerData.Address3 = subItemReader.Attribute("Vehicle").Value;
                    }
                }
            }
        }

        /// <summary>
        /// Runs two checks in order: redeem points against the bill value, then against the
        /// maximum. Only when both pass does it copy the working copy back. For example, with
        /// BillValue 250 and MaxRedimPoints 200, 300 points fails the first check, 220 fails the
        /// second, and 180 is accepted. With no view model it returns true and copies nothing.
        /// </summary>
        private bool UpdateCustomerInfoData()
        {
            bool isSuccess = false;
            if (this._viewModel != null)
            {
                if (_headerData.RedimLoyalityPoints <= _viewModel._summaryData.BillValue)
                {
                    if (ValidationForMaxRedimPoints(_headerData.RedimLoyalityPoints))
                    {
                        // The write-back also covers DOB, Remarks and the earned LoyalityPoints,
                        // which the lookups never change.
                        this._viewModel._headerData.CardNo = this._headerData.CardNo;
                        this._viewModel._headerData.Party = this._headerData.Party;
                        this._viewModel._headerData.Customer = this._headerData.Customer;
                        this._viewModel._headerData.MobileNo = this._headerData.MobileNo;
                        this._viewModel._headerData.Email = this._headerData.Email;
                        this._viewModel._headerData.DOB = this._headerData.DOB;
                        this._viewModel._headerData.RefBillNo = this._headerData.RefBillNo;
                        this._viewModel._headerData.Address1 = this._headerData.Address1;
                        this._viewModel._headerData.Address2 = this._headerData.Address2;
                        this._viewModel._headerData.Address3 = this._headerData.Address3;
                        this._viewModel._headerData.Remarks = this._headerData.Remarks;
                        this._viewModel._summaryData.AvailableLoyalityPoints = this._headerData.AvailableLoyalityPoints;
                        this._viewModel._summaryData.LoyalityPoints = this._headerData.LoyalityPoints;
                        this._viewModel._summaryData.RedimLoyalityPoints = this._headerData.RedimLoyalityPoints;
                        this._viewModel._summaryData.RedimValue = this._headerData.RedimValue;
                        isSuccess = true;
                    }
                    else
                        msh.MessageBox(
                          MessageType.Display,
                          "Redim Points Should Be Less Than Or Equal To Max Redim Points. Please Reassign The Redemption Points"
                          );
                }
                else
                    msh.MessageBox(
                          MessageType.Display,
                          "Redim Points Should Be Less Than Or Equal To BillValue. Please Reassign The Redemption Points"
                          );
            }
            else
                isSuccess = true;

            return isSuccess;
        }

        /// <summary>
        /// A MaxRedimPoints of 0 or less means no limit, so any amount passes. Otherwise the amount
        /// must be at most the maximum; with a maximum of 200, 200 passes and 201 fails.
        /// </summary>
        private bool ValidationForMaxRedimPoints(decimal redimPoints)
        {
            if (_viewModel._loyalityPointsDefData.MaxRedimPoints > 0)
            {
                if (redimPoints <= _viewModel._loyalityPointsDefData.MaxRedimPoints)
                    return true;
                else
                    return false;
            }
            return true;
        }

        /// <summary>
        /// Opens the loyalty card issue dialog and, when it is confirmed, fills the working copy
        /// from the new card. A branch with an Id above 0 must be selected on the bill first.
        /// </summary>
        private void LoyalityCardIssueBtnClickProcess()
        {
            if (_viewModel._headerData.Branch != null && _viewModel._headerData.Branch.Id > 0)
            {
                ListHelper lstHelper = new ListHelper();
                MstTypeGroup mstTypeG = new MstTypeGroup();
                // Takes the party list from the customer, cash, bank and OD account group.
                var accHead = mstTypeG.CustomerAccountsWithCashBankODAccounts;
                var lstPrtyMstDataLst = lstHelper.GetTop50PartyMstDataList(accHead);

                // Passes the view model's party, not the one edited in this window, along with the
                // POS billing menu id and the branch id.
                LoyalityCardIssuesNewUC loyalityCardIssueUC = new LoyalityCardIssuesNewUC(lstPrtyMstDataLst, Convert.ToInt32(MenuItemId.RetailPOSBilling), _viewModel._headerData.Branch.Id,
                                      _viewModel._headerData.Party);
                // Blocks until the issue window closes; OKClicked then tells whether a card was
                // issued.
                loyalityCardIssueUC.lciwin.ShowDialog();
                if (loyalityCardIssueUC.lciwin.OKClicked)
                {
                    // Copies only the card and contact fields; Party and the point balances keep
                    // their current values. These reach the view model only if this window's OK
                    // later passes UpdateCustomerInfoData.
                    _headerData.CardNo = loyalityCardIssueUC._headerData.CardNo;
                    _headerData.Customer = loyalityCardIssueUC._headerData.CustomerName;
                    _headerData.MobileNo = loyalityCardIssueUC._headerData.MobileNo;
                    _headerData.Email = loyalityCardIssueUC._headerData.Email;
                    _headerData.Address1 = loyalityCardIssueUC._headerData.Address1;
                    _headerData.Address2 = loyalityCardIssueUC._headerData.Address2;
                    _headerData.Address3 = loyalityCardIssueUC._headerData.Address3;
                    _headerData.RefBillNo = loyalityCardIssueUC._headerData.RefBillNo;
                }
            }
            else
            {
                msh.MessageBox(MessageType.Display, "Please select the branch.");
            }
        }
        #endregion Methods

    }
}
