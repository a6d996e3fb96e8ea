/*
 * Edits the customer details and loyalty-point redemption of a point-of-sale bill in a modal
 * dialog. The constructor copies header and summary values from the given view model into a local
 * SMCustomerInfoData bound to the form, loads the loyalty definition for the bill date, and then
 * shows the dialog, blocking until it closes. Leaving or pressing Enter in the mobile or card
 * field sends an XML request to a stored procedure and fills the form from each returned element.
 * Only the Ok path writes the edited values back to the view model, and only after the redemption
 * checks pass.
 */
using PrivoLia;
using GarlaRex;
using GarlaRex.ControlFactory;
using GarlaRex.Helpers;
using TalleTor.Constants;
using TalleTor.FusilEnums;
using TalleTor.Helpers;
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Xml.Linq;
using DataConnHelper = TalleTor.Helpers.DataConnHelper;
using ListHelper = TalleTor.Helpers.ListHelper;
using LoginUserOptions = TalleTor.Constants.LoginUserOptions;
using MessageType = TalleTor.LandevelEnums.MessageType;

namespace RalbeFen
{
    /// <summary>
    /// Interaction logic for SMPOSCustomerInfoUC.xaml
    /// </summary>
    public partial class SMPOSCustomerInfoUC : UserControl
    {
        #region Variable Declaration

        /// <summary>
        /// Loyalty rule values: sale amount per points, minimum, maximum and value per point.
        /// GetCustomerLoyalityPointsDef fills them, the min/max panels bind to them, and
        /// UpdateCustomerInfoData copies the first four to the view model.
        /// </summary>
        public LoyalityPointsData _loyalityPointsDefData;
        public CustomWindow _cwin;
        public AccountingPOSViewModelNew _viewModel;
        /// <summary>
        /// Working copy of the customer data, bound to wpCustomerInfo; the view model changes only
        /// when UpdateCustomerInfoData succeeds, so closing any other way leaves it untouched.
        /// </summary>
        public SMCustomerInfoData _headerData;
        DataConnHelper dch = new DataConnHelper();
        ListHelper lh = new ListHelper();
        MSGHelper msh;
        ConfigurationHelper ch=new ConfigurationHelper();
        public bool IscardIssue = false;
        #endregion

        #region Constructors

        public SMPOSCustomerInfoUC(AccountingPOSViewModelNew viewModel)
        {
            InitializeComponent();
            _loyalityPointsDefData = new LoyalityPointsData();
            _headerData = new SMCustomerInfoData();
            // DataContexts are set before AssignCustomerInfoData so the bindings show the copied
            // values as soon as they are assigned.
            wpCustomerInfo.DataContext = _headerData;
            spMinimumRedimPoints.DataContext = _loyalityPointsDefData;
            spMaxRedimPoints.DataContext = _loyalityPointsDefData;
            _viewModel = viewModel;
            txtMobileNo.LostFocus += new RoutedEventHandler(txtMobileNo_LostFocus);
            // AssignCustomerInfoData tolerates a null view model, but GetCustomerLoyalityPointsDef
            // reads the bill date and BillValue from it, so the view model must be non-null
            // whenever loyalty points are enabled.
            AssignCustomerInfoData();
            if (LoginUserOptions.EnableLoyalityPoints)
            {
             GetCustomerLoyalityPointsDef();
            }
            Loaded += new RoutedEventHandler(SMPOSCustomerInfoUC_Loaded);
            // With isOkClickEventDisabled set and btnOk wired to btnOk_Click, Ok closes the window
            // only after UpdateCustomerInfoData returns true.
            _cwin = new CustomWindow(this, "Ok", "Cancel", "Customer Info");
            _cwin.Width = 700;
            _cwin.Height = 400;
            _cwin.isOkClickEventDisabled = true;
            _cwin.btnOk.Click += new RoutedEventHandler(btnOk_Click);
            // ShowDialog is modal, so the constructor returns only after the window closes;
            // callers then read the results from the view model and from _cwin.OKClicked.
            _cwin.ShowDialog();
        }

        #endregion

        #region Events

        private void SMPOSCustomerInfoUC_Loaded(object sender, RoutedEventArgs e)
        {
            ch.ControlFocusApplying(wpCustomerInfo);
        }

        #endregion

        #region Methods

        #region GetCustomerLoyalityPointsAndCustomerInfobyMobileNo
        /// <summary>
        /// Loyalty lookup takes precedence over the plain customer lookup; with neither option
        /// enabled, leaving the field does nothing.
        /// </summary>
        void txtMobileNo_LostFocus(object sender, RoutedEventArgs e)
        {
            if(LoginUserOptions.EnableLoyalityPoints)GetCustomerLoyalityPointsAndCustomerInfobyMobileNo();
           else if(LoginUserOptions.FetchCustomerNameByMobileNo) GetCustomerDataBasedOnMobileNumber();
        }
        private void GetCustomerLoyalityPointsAndCustomerInfobyMobileNo()
        {
            // The clear runs before the empty check, so leaving an empty mobile field still wipes
            // the customer and point fields; passing false keeps the typed mobile number and
            // clears the card number.
            ClearValuesOfLoyalityPoints(false);
            if (!string.IsNullOrEmpty(_headerData.MobileNo))
            {
                XElement xEle = new XElement("LoyalityPoints",
                    new XElement("LoyalityPointsData",
                                 new XAttribute("MobileNo", _headerData.MobileNo))

                    );
                string result = dch.GetResultFromDataBase(SPName.spGetXMLLoyalityPointsfrMobileNo.ToString(), xEle, TransType.GetTransInfoByMstType.ToString());
                if (!string.IsNullOrEmpty(result))
                {
                    XElement xeleData = XElement.Parse(result);
                    // Each returned element goes through LoyaltyPoints, so with several rows the
                    // last one's values remain.
                    foreach (XElement xele in xeleData.Elements())
                    {
                        LoyaltyPoints(xele,true);
                    }
                }
                else
                {
                    _headerData.AvailableLoyalityPoints = 0;
                    _headerData.RedimLoyalityPoints = 0;
                    _headerData.RedimValue = 0;
                    // Confirming closes the dialog without setting OKClicked, so nothing is
                    // written back to the view model.
                    if (msh.MessageBox(MessageType.Question, "Ther is no data for given card.\n You want to create a new card ?", "OK", "Cancel"))
                    {
                        _cwin.Close();
                    }
                }
            }

        }
        /// <summary>
        /// Fills the form from one lookup row. MstId and AvailablePoints must be present, because
        /// reading Value on a missing attribute throws; other attributes are optional and leave the
        /// current value when absent. Redemption is reset to zero because the available balance has
        /// just changed. mode is true for the mobile lookup, which takes CardNo from the row; the
        /// card lookup passes false so the typed card number stays.
        /// </summary>
        public void LoyaltyPoints(XElement xele,bool mode)
        {
            CommonMstData data = lh.GetMasterDataFromDataBaseUsingMstId(xele.Attribute("MstId").Value); 
            // Party is the master record found by MstId, passed through ValidateWithGivenIdAndList
            // against the view model's PartyList.
            _headerData.Party = lh.ValidateWithGivenIdAndList(data, _viewModel.PartyList);
            _headerData.AvailableLoyalityPoints = Convert.ToDecimal(xele.Attribute("AvailablePoints").Value);
            _headerData.RedimLoyalityPoints = 0;
            _headerData.RedimValue = 0;
            
            if (xele.Attribute("CustomerName") != null)
                _headerData.Customer = xele.Attribute("CustomerName").Value;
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
        #endregion

        /// <summary>
        /// Copies the bill's current customer values into the form; loyalty figures come from the
        /// view model's summary data, not its header. With a null view model nothing is copied and
        /// the form starts empty.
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
                _headerData.AvailableLoyalityPoints = _viewModel._summaryData.AvailableLoyalityPoints;
                _headerData.LoyalityPoints = _viewModel._summaryData.LoyalityPoints;
                _headerData.RedimValue = _viewModel._summaryData.RedimValue;
                _headerData.RedimLoyalityPoints = _viewModel._summaryData.RedimLoyalityPoints;
            }
        }

        private void txtLCardNo_LostFocus(object sender, System.Windows.RoutedEventArgs e)
        {
            GetCustomerLoyalityPointsAndCustomerInfoNew();
        }

        /// <summary>
        /// Mirrors the mobile lookup with the same stored procedure, but sends the card number as
        /// LCardNo under a different TransType, and clears MobileNo instead of CardNo.
        /// </summary>
        private void GetCustomerLoyalityPointsAndCustomerInfoNew()
        {
            ClearValuesOfLoyalityPoints(true);
            if (!string.IsNullOrEmpty(_headerData.CardNo))
            {
                XElement xEle = new XElement("LoyalityPoints",
                    new XElement("LoyalityPointsData",
                                 new XAttribute("LCardNo", _headerData.CardNo))

                    );
                string result = dch.GetResultFromDataBase(SPName.spGetXMLLoyalityPointsfrMobileNo.ToString(), xEle, TransType.GetTransInfoByMstTypeUsingCardNo.ToString());
                if (!string.IsNullOrEmpty(result))
                {
                    XElement xeleData = XElement.Parse(result);
                    foreach (XElement xele in xeleData.Elements())
                    {
                        LoyaltyPoints(xele, false);
                    }
                }
                else
                {
                    _headerData.AvailableLoyalityPoints = 0;
                    _headerData.RedimLoyalityPoints = 0;
                    _headerData.RedimValue = 0;
                    if (msh.MessageBox(MessageType.Question, "Ther is no data for given card.\n You want to create a new card ?", "OK", "Cancel"))
                    {
                        _cwin.Close();
                    }
                }
            }
        }
        /// <summary>
        /// Closes with OKClicked set only when the write-back succeeds; on failure a message has
        /// been shown and the dialog stays open for correction.
        /// </summary>
        private void btnOk_Click(object sender, System.Windows.RoutedEventArgs e)
        {
            if (UpdateCustomerInfoData())
            {
                _cwin.OKClicked = true;
                _cwin.Close();
            }
        }

        /// <summary>
        /// Returns true without changes when there is no view model. Otherwise redemption must not
        /// exceed the bill value and must pass the maximum check; for example, BillValue 500 with
        /// 600 points redeemed fails the first test. Only when both tests pass are the definition,
        /// header and summary values copied.
        /// </summary>
        private bool UpdateCustomerInfoData()
        {
            bool retVal = false;
            if (_viewModel != null)
            {
                if (_headerData.RedimLoyalityPoints <= _viewModel._summaryData.BillValue)
                {
                    if (ValidationForMaxRedimPoints(_headerData.RedimLoyalityPoints))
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
                        _viewModel._headerData.RefBillNo = _headerData.RefBillNo;
                        // Address lines are written to Broker, Waybill and Vehicle as well as
                        // Address1-3; GetCustomerDataBasedOnMobileNumber reads attributes with
                        // those names back into Address1-3, so both directions must keep the same
                        // mapping.
                        _viewModel._headerData.Broker = _headerData.Address1;
                        _viewModel._headerData.Waybill = _headerData.Address2;
                        _viewModel._headerData.Vehicle = _headerData.Address3;
                        _viewModel._headerData.Address1 = _headerData.Address1;
                        _viewModel._headerData.Address2 = _headerData.Address2;
                        _viewModel._headerData.Address3 = _headerData.Address3;
                        _viewModel._headerData.Remarks = _headerData.Remarks;
                        _viewModel._summaryData.AvailableLoyalityPoints = _headerData.AvailableLoyalityPoints;
                        _viewModel._summaryData.LoyalityPoints = _headerData.LoyalityPoints;
                        _viewModel._summaryData.RedimLoyalityPoints = _headerData.RedimLoyalityPoints;
                        _viewModel._summaryData.RedimValue = _headerData.RedimValue;
                        retVal = true;
                    }
                    else
                        msh.MessageBox(MessageType.Question, "Redim Points Should Be Less Than Or Equal To Max Redim Points. Please Reassign The Redemption Points");
                }
                else
                    msh.MessageBox(MessageType.Question, "Redim Points Should Be Less Than Or Equal To AvailableLoyalityPoints. Please Reassign The Redemption Points");
            }
            else
                retVal = true;
            return retVal;
        }
        /// <summary>
        /// A MaxRedimPoints of zero or less means no cap. With a maximum of 100, redeeming 100
        /// passes and 101 fails; with a maximum of 0, any amount passes.
        /// </summary>
        private bool ValidationForMaxRedimPoints(decimal redimPoints)
        {
            if (_loyalityPointsDefData.MaxRedimPoints > 0)
            {
                if (redimPoints <= _loyalityPointsDefData.MaxRedimPoints)
                    return true;
                else
                    return false;
            }
            else
                return true;
        }
        /// <summary>
        /// Requests the loyalty definition for the bill date. Each returned element overwrites the
        /// previous values, so the last row wins. MaxRedimPoints is optional and keeps its prior
        /// value when absent.
        /// </summary>
        private void GetCustomerLoyalityPointsDef()
        {
            if (LoginUserOptions.EnableLoyalityPoints)
            {
                XElement xEle = new XElement("Data",
                   new XAttribute("Date", _viewModel._headerData.DateAsyyyyMMdd)

                   );
                string result = dch.GetResultFromDataBase(SPName.spGetLoyalityPointsDefinition.ToString(), xEle, TransType.GetLoyalityPointsDef.ToString());
                if (!string.IsNullOrEmpty(result))
                {
                    XElement xeleData = XElement.Parse(result);
                    foreach (XElement xele in xeleData.Elements())
                    {
                        _loyalityPointsDefData.AmountValue =Convert.ToDecimal(xele.Attribute("ForSaleValue").Value);
                        _loyalityPointsDefData.Points =Convert.ToDecimal(xele.Attribute("Points").Value);
                        _loyalityPointsDefData.MinimumPoints =Convert.ToDecimal(xele.Attribute("MinPoints").Value);
                        _loyalityPointsDefData.PointsValue =Convert.ToDecimal(xele.Attribute("PointValue").Value);
                        if (xele.Attribute("MaxRedimPoints") != null)
                            _loyalityPointsDefData.MaxRedimPoints =Convert.ToDecimal(xele.Attribute("MaxRedimPoints").Value);
                        // The per-point value is also copied into the header data that the form
                        // binds to.
                        _headerData.EachPointValue = _loyalityPointsDefData.PointsValue;
                     }
                    }
                    // Earned points are BillValue * Points / AmountValue; for example, a bill of
                    // 1000 with 5 points per 100 earns 50. The AmountValue test avoids dividing by
                    // zero and gives zero points when no positive amount was loaded.
                    if (_loyalityPointsDefData.AmountValue > 0)
                        _headerData.LoyalityPoints = (_viewModel._summaryData.BillValue * _loyalityPointsDefData.Points) / _loyalityPointsDefData.AmountValue;
                    else
                        _headerData.LoyalityPoints = 0; 
            }
           
        }
        /// <summary>
        /// Enter runs the same option-dependent lookup as leaving the mobile field.
        /// </summary>
        private void txtMobileNo_KeyDown(object sender, System.Windows.Input.KeyEventArgs e)
        {
            if (e.Key == Key.Return)
            {
                if(LoginUserOptions.EnableLoyalityPoints) GetCustomerLoyalityPointsAndCustomerInfobyMobileNo();
               else if(LoginUserOptions.FetchCustomerNameByMobileNo) GetCustomerDataBasedOnMobileNumber();
            }
        }

        /// <summary>
        /// Used when loyalty points are off. It sends the menu item id with the mobile number.
        /// Unlike the loyalty path, it clears nothing first and does not prompt when no data is
        /// returned, so the fields keep their values. All five attributes must be present on each
        /// row.
        /// </summary>
        public void GetCustomerDataBasedOnMobileNumber()
        {
            if (!string.IsNullOrEmpty(_headerData.MobileNo))
            {
                XElement xEle = new XElement("Customer",
                    new XElement("CustomerData",
                                 new XAttribute("MenuItemId", Convert.ToInt32(_viewModel._menuItemId)), 
                                 new XAttribute("MobileNo", _headerData.MobileNo))

                    );
                string result = dch.GetResultFromDataBase(SPName.spGetCustomerbyMobileNo.ToString(), xEle, TransType.GetCustomerInfobyMobileNo.ToString());
                if (!string.IsNullOrEmpty(result))
                {
                    XElement xeleData = XElement.Parse(result);
                    foreach (XElement xele in xeleData.Elements())
                    {
                        // Each row overwrites these fields, so the last row wins.
                        _headerData.Customer = xele.Attribute("Customer").Value;
                        _headerData.Email = xele.Attribute("Email").Value;
                        _headerData.Address1 = xele.Attribute("Broker").Value;
                        _headerData.Address2 = xele.Attribute("Waybill").Value;
                        _headerData.Address3 = xele.Attribute("Vehicle").Value;
                    }
                }
            }
        }

        /// <summary>
        /// Out-of-range redemptions are reset to zero rather than clamped. With a minimum of 50 and
        /// 200 available, entering 30 or 250 becomes 0, while 120 is kept.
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

        private void txtLCardNo_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.Key == Key.Return)
            {
                // Looks up by card number, then moves focus to the next control in wpCustomerInfo.
                GetCustomerLoyalityPointsAndCustomerInfoNew();
                SetFocusToNextControl(sender);
            }
        }

        private void SetFocusToNextControl(object sender)
        {
            ch.HeaderKeyDownEventForFocusToNextControl(sender, wpCustomerInfo, null);
        }

        private void txtCustomer_KeyDown(object sender, KeyEventArgs e)
        {
           
        }

        /// <summary>
        /// fromCard decides which identifier survives: the card lookup keeps CardNo and clears
        /// MobileNo, and the mobile lookup does the reverse. Party, DOB, Remarks and earned
        /// LoyalityPoints are not touched.
        /// </summary>
        private void ClearValuesOfLoyalityPoints(bool fromCard)
        {
            _headerData.AvailableLoyalityPoints = decimal.Zero;
            _headerData.RedimLoyalityPoints = decimal.Zero;
            _headerData.RedimValue = decimal.Zero;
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
       
        #endregion
    }
}
