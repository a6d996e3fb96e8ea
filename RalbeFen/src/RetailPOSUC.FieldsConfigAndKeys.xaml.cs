using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Xml.Linq;
using PrivoLia;
using GarlaRex;
using GarlaRex.ControlFactory;
using GarlaRex.Helpers;
using TalleTor.Constants;
using TalleTor.Helpers;
using RalbeFen.Helpers;
using TalleTor.LandevelEnums;
using ZendaVan.Configuration;
using DataConnHelper = TalleTor.Helpers.DataConnHelper;
using ListHelper = TalleTor.Helpers.ListHelper;
using MessageType = TalleTor.LandevelEnums.MessageType;

namespace RalbeFen
{
    /// <summary>
    /// The retail point of sale's fields that the other pieces use (the menu item and the
    /// point-of-sale menu item it saves under, the view model, the helpers the constructor makes,
    /// the free-product popup, the "More" window, the pole display settings, the saved and edited
    /// voucher numbers) and the members no piece held: the screen configuration, the barcode scan
    /// and the key handlers, as the accounting retail point of sale (AccRetailPOSUC) has them.
    /// </summary>
    public partial class RetailPOSUC : UserControl
    {
        private LandevelMenuItemData _fmData;
        private LandevelMenuItemData _posFMData;
        public RetailPOSViewModel _viewModel = null;
        private MasterPropertiesHelper _mph;
        private ConfigurationHelper ch;
        private ListHelper lh;
        private MSGHelper msh;
        private AccountBarcodeHelper abh;
        private DataConnHelper dch;
        private VoucherSeriesNoDisplayHelper vsd;
        private SuperMarketHelper smh;
        private SMTransactionHelper sth;
        private PoleDisplayHelper pdh;
        private XElement poleDisplayXEle;
        private XElement discountsConigXELe;
        private List<SplitableBarcodeConfigurationData> sbConfigList;
        private Dictionary<string, string> userRequiredBodyDict;
        private List<XElement> soFreeProXEleList;
        private RetailPOSSchemesAndOffersFreeProductUC freePrUC;
        private CustomWindow moreCwin;
        private int voucherNo = 0;
        private int editedVoucherNo = 0;

        /// <summary>
        /// The menu item's header settings name the header, summary and last-voucher fields (the
        /// discounts window takes the same header settings); its body settings the grid columns.
        /// </summary>
        private void ApplyingScreenConfiguration()
        {
            XElement xele = ch.GetScreenConfigurationData(_fmData.MenuItemId, LoginUserSession._userRoleId);
            if (xele != null && xele.Attribute("SendSMS") != null)
                sendSMS = System.Convert.ToBoolean(System.Convert.ToInt32(xele.Attribute("SendSMS").Value));
            if (xele != null && xele.Attribute("SendEmail") != null)
                sendEmail = System.Convert.ToBoolean(System.Convert.ToInt32(xele.Attribute("SendEmail").Value));
            XElement header = xele != null ? xele.Element("Header") : null;
            XElement body = xele != null ? xele.Element("Body") : null;
            List<XElement> xl = header != null ? header.Elements().ToList() : new List<XElement>();
            discountsConigXELe = header;
            ch.GetMasterNameAndConfigValuesAfterConfigurationNew(xl, _viewModel._headerData, wpHeader);
            ch.GetMasterNameAndConfigValuesAfterConfigurationNew(xl, _viewModel._summaryData, wpSummary);
            ch.GetMasterNameAndConfigValuesAfterConfigurationNew(xl, _viewModel._summaryData, wpLastVoucherDetails);
            ch.ApplyingAdvancedBodyConfigurationNew(dgBody, dgFooter, wpCustomRunBinding, body, ref userRequiredBodyDict);
        }

        private void RetailPOSUC_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.Key == Key.LeftCtrl || e.Key == Key.RightCtrl)
                isCtrlKeyDown = true;
        }

        private void RetailPOSUC_KeyUp(object sender, KeyEventArgs e)
        {
            if (e.Key == Key.LeftCtrl || e.Key == Key.RightCtrl)
                isCtrlKeyDown = false;
        }

        /// <summary>Enter or Tab looks the barcode up in the header's bin and adds it to the bill.</summary>
        private void txtBarcode_PreviewKeyDown(object sender, KeyEventArgs e)
        {
            if (!e.IsRepeat && (e.Key == Key.Return || e.Key == Key.Tab) && e.KeyboardDevice.Modifiers != ModifierKeys.Shift)
            {
                if (!string.IsNullOrEmpty(txtBarcode.Text) && _viewModel._headerData.StorageBin != null && _viewModel._headerData.StorageBin.Id > 0)
                {
                    string result = abh.BarcodeDataAddedtoBodyByEnteringSerialNo(txtBarcode.Text, _viewModel._headerData.StorageBin, txtBarcode, comboBranch, sbConfigList);
                    BarcodeScaning(result, 0);
                    POSPoleDisplayProcess(2, dgBody.CurrentItem as AccountingPOSBodyData);
                }
                else if (e.Key != Key.Tab)
                {
                    msh.MessageBox(MessageType.Information, "Branch && Barcode is Required.", true);
                    txtBarcode.Focus();
                }
            }
        }

        /// <summary>
        /// One match is added straight away, several are picked in the duplicate barcode
        /// popup; a split quantity above zero adds the line as a split scan.
        /// </summary>
        private void BarcodeScaning(string result, decimal splitQty)
        {
            List<XElement> xlmnt = abh.GetXelementListByGivenString(result);
            if (xlmnt != null && xlmnt.Count > 0)
            {
                XElement xEle = xlmnt[0];
                if (xlmnt.Count > 1)
                {
                    DuplicateBarcodePopUpUC dp = new DuplicateBarcodePopUpUC(xlmnt, (int)MenuItemId.BarcodeWindow);
                    xEle = dp.cwin.OKClicked ? dp.xEle : null;
                }
                if (xEle != null)
                {
                    int index = 0;
                    FillingValuesOfTheEnteredBarcodeByScan(xEle, ref index, splitQty, splitQty > 0);
                    GetBorderRowFocus(index);
                    ShowingFocusOnRecentlyAddedProduct(index);
                }
            }
            txtBarcode.Text = string.Empty;
            _viewModel._headerData.Items = null;
            txtBarcode.Focus();
            txtBarcode.SelectAll();
        }
    }
}
