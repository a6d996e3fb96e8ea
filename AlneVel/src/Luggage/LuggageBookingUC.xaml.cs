using GarlaRex;
using GarlaRex.Helpers;
using PrivoLia;
using TalleTor.Constants;
using TalleTor.Helpers;
using TalleTor.LandevelEnums;
using TransType = PrivoLia.TransType;
using System;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Xml.Linq;

namespace AlneVel.Luggage
{
    /// <summary>
    /// Luggage booking and delivery (one screen, told apart by the menu item that opens it), and
    /// its transaction configuration. Booking saves the header, items and summary of
    /// LuggageViewModel; delivery saves the check-out layout (GetHeaderDataXElementForOut), charged
    /// by LuggageHelper's hourly rule. Both go through TransSave, as the transaction screens do.
    /// </summary>
    public partial class LuggageBookingUC : UserControl
    {
        #region Properties and Fields
        LandevelMenuItemData _fmData = null;
        public LuggageViewModel _viewModel;
        TalleTor.Helpers.DataConnHelper dch = new TalleTor.Helpers.DataConnHelper();
        MSGHelper msh = new MSGHelper();
        bool _isConfiguration = false;
        #endregion

        #region Constructor
        /// <summary>
        /// The transaction configuration opens the screen without menu data: no lists are loaded
        /// and nothing is saved.
        /// </summary>
        public LuggageBookingUC(bool isConfiguration)
        {
            InitializeComponent();
            _isConfiguration = isConfiguration;
            _viewModel = new LuggageViewModel(0, 0);
            SetDataContexts();
            btnSave.IsEnabled = false;
        }

        public LuggageBookingUC(LandevelMenuItemData fmData)
        {
            InitializeComponent();
            _fmData = fmData;
            _viewModel = new LuggageViewModel(_fmData.MenuItemId, 0);
            _viewModel.BranchList = LoginUserSession._LoginMstDataList.Where(x => x.TypeId.Equals(Convert.ToInt32(MstTypeId.Branch))).ToList();
            _viewModel.AgentsList = LoginUserSession._LoginMstDataList.Where(x => x.TypeId.Equals(Convert.ToInt32(MstTypeId.Executive)) && x.GroupId == 0).ToList();
            _viewModel.ItemsList = GetLuggageItems();
            _viewModel._headerData.Date = DateTime.Now;
            _viewModel._headerData.Bookingdate = DateTime.Now;
            _viewModel._headerData.BookingTime = DateTime.Now.ToString("HH:mm");
            _viewModel.BodyFilling();
            SetDataContexts();
            lblHours.Visibility = txtHours.Visibility = IsDelivery ? Visibility.Visible : Visibility.Collapsed;
        }
        #endregion

        #region Methods
        bool IsDelivery { get { return _fmData != null && _fmData.MenuItemId == (int)AlneVel.Helpers.FusilMenuItemIdEnum.LuggageDeliveryTransaction; } }

        void SetDataContexts()
        {
            wpHeader.DataContext = _viewModel._headerData;
            cmbProof.ItemsSource = _viewModel.AgentsList;
            dgBody.ItemsSource = _viewModel._bodyDataSource;
            tbQty.DataContext = tbAmount.DataContext = _viewModel._footerData;
        }

        /// <summary>
        /// The luggage items are the products of the luggage barcode type, read as the cloak room
        /// screen reads them.
        /// </summary>
        System.Collections.Generic.List<CommonMstData> GetLuggageItems()
        {
            var items = new System.Collections.Generic.List<CommonMstData>();
            XElement mstXEle = new XElement("ProductMst", new XAttribute("TypeId", Convert.ToInt32(MstTypeId.LuggaeBarcodes)));
            string resultXML = dch.GetResultFromDataBase(SPName.splstproducts_acc.ToString(), mstXEle, TransType.Dataset.ToString());
            if (!string.IsNullOrEmpty(resultXML))
            {
                foreach (XElement rowEle in XElement.Parse(resultXML).Elements())
                {
                    CommonMstData item = new CommonMstData();
                    if (rowEle.Attribute("Id") != null) item.Id = Convert.ToInt64(rowEle.Attribute("Id").Value);
                    if (rowEle.Attribute("Name") != null) item.Name = rowEle.Attribute("Name").Value;
                    items.Add(item);
                }
            }
            return items;
        }

        void UpdateAmounts()
        {
            foreach (LuggageBodyData row in _viewModel._bodyDataSource)
            {
                row.Amount = row.Qty * row.Rate;
            }
            _viewModel.UpdateFooterData();
            if (IsDelivery)
            {
                _viewModel._headerData.TotalAmount = new LuggageHelper().HourlyBasesAmountCalculation(_viewModel._headerData.TotalDuration) * _viewModel._footerData.Qty;
            }
        }

        XElement GetXElementForSave()
        {
            int menuItemId = _fmData.MenuItemId;
            string vs = new VoucherHelper().GetAdvancedVoucherSeries(menuItemId, _viewModel._headerData.Date, string.Empty, string.Empty, string.Empty, string.Empty, string.Empty, string.Empty, 0, string.Empty);
            XElement voucherDataXEle = new ConfigurationHelper().GetAdvancedVoucherDataXElement(menuItemId, vs, 0, 0, false, _viewModel._transId);
            XElement trans = new XElement("Trans", voucherDataXEle);
            if (IsDelivery)
            {
                _viewModel._headerData.CheckOutDate = DateTime.Now;
                _viewModel._headerData.CheckOutTime = DateTime.Now.ToString("HH:mm");
                trans.Add(_viewModel.GetHeaderDataXElementForOut(menuItemId, _viewModel._transId, _viewModel.BranchList[0].Id),
                    _viewModel.GetItemsDataXElementRowWise(menuItemId, _viewModel._transId),
                    _viewModel.GetSummaryDataXElement(menuItemId, _viewModel._transId));
            }
            else
            {
                trans.Add(_viewModel.GetHeaderDataXElement(menuItemId), _viewModel.GetItemsDataXElementRowWise(menuItemId), _viewModel.GetSummaryDataXElement(menuItemId));
            }
            return trans;
        }
        #endregion

        #region UI/Control Events
        void dgBody_CellEditEnding(object sender, DataGridCellEditEndingEventArgs e)
        {
            Dispatcher.BeginInvoke(new Action(UpdateAmounts));
        }

        void btnSave_Click(object sender, RoutedEventArgs e)
        {
            UpdateAmounts();
            if (!_viewModel.DoHeaderTransactionValidation())
            {
                msh.MessageBox(MessageType.Information, "Enter Rack No.");
                return;
            }
            if (!_viewModel.DoBodyTransactionValidation())
            {
                msh.MessageBox(MessageType.Information, "Enter the luggage quantity.");
                return;
            }
            if (_viewModel._headerData.Proof == null || _viewModel.BranchList.Count == 0)
            {
                msh.MessageBox(MessageType.Information, "Select the proof.");
                return;
            }
            string result = dch.GetResultFromDataBase(SPName.TransSave.ToString(), GetXElementForSave(), TransType.Transaction.ToString());
            int voucherNo;
            if (int.TryParse(result, out voucherNo) && voucherNo > 0)
            {
                lblLastVNo.Content = voucherNo.ToString();
                msh.MessageBox(MessageType.Information, "Transaction saved successfully with VoucherNo " + voucherNo);
                btnClear_Click(sender, e);
            }
            else
            {
                msh.MessageBox(MessageType.Information, "Transaction not saved. " + result);
            }
        }

        void btnClear_Click(object sender, RoutedEventArgs e)
        {
            _viewModel._transId = 0;
            _viewModel.ClearingHeaderValues();
            _viewModel.BodyFilling();
            _viewModel.UpdateFooterData();
        }
        #endregion
    }
}
