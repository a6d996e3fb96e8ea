using System;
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
using TalleTor.DataModel;
using TalleTor.LandevelEnums;
using DataConnHelper = TalleTor.Helpers.DataConnHelper;
using ListHelper = TalleTor.Helpers.ListHelper;
using MessageType = TalleTor.LandevelEnums.MessageType;
using TransType = TalleTor.LandevelEnums.TransType;
using MasterType = TalleTor.LandevelEnums.MasterType;

namespace RalbeFen
{
    /// <summary>
    /// The supermarket purchase voucher's fields and the members its other pieces call: the data
    /// lives in SMPurchaseVouchersViewModel, the helpers are made in PrepareConstructorObjects, and
    /// a scanned code fills the barcode panel as on the SM barcode modification screen.
    /// </summary>
    public partial class SMPurchaseVouchersUC : UserControl
    {
        FusilMenuItemData _fmData;
        public SMPurchaseVouchersViewModel _viewModel;
        int voucherNo = 0;
        string _voucherSeries = string.Empty, editedVoucherSeries = string.Empty;
        Dictionary<string, string> userRequiredBodyDict;
        List<SplitableBarcodeConfigurationData> sbConfigList;
        ListHelper lh;
        ImportHelper ih;
        DataConnHelper dch;
        TrailVersionHelper tvh;
        ConfigurationHelper ch;
        SuperMarketHelper smh;
        SMTransactionHelper sth;
        VoucherSeriesNoDisplayHelper vsnd;
        MSGHelper msh;

        /// <summary>Enter on the SKU/PLU/EAN box looks the code up in the header's bin and fills the barcode panel.</summary>
        private void txtBarcode_PreviewKeyDown(object sender, KeyEventArgs e)
        {
            if (e.Key != Key.Return)
                return;
            string code = txtSKUPLUEANCode.Text.Trim();
            if (string.IsNullOrEmpty(code))
            {
                msh.MessageBox(MessageType.Information, "Barcode should not be empty.");
                return;
            }
            XElement mstXEle = sth.BarcodeDataAddedtoBodyByEnteringSerialNo(code, _viewModel._headerData.StorageBin, _fmData.MenuItemId);
            if (mstXEle != null && mstXEle.HasAttributes)
            {
                _viewModel._barcodePrpertiesData.Barcode = code;
                FillBarcodePropertiesPanelData(mstXEle);
                SetFocus();
            }
            else
            {
                msh.MessageBox(MessageType.Information, "Barcode does not exist.");
                txtSKUPLUEANCode.Text = string.Empty;
            }
        }

        private void FillBarcodePropertiesPanelData(XElement mstXEle)
        {
            SMPurchaseVouchersBarcodePropertiesData data = _viewModel._barcodePrpertiesData;
            Func<string, decimal?> dec = name => mstXEle.Attribute(name) == null ? (decimal?)null : Convert.ToDecimal(mstXEle.Attribute(name).Value);
            if (mstXEle.Attribute("MstId") != null) data.Product = lh.GetMasterDataFromDataBaseUsingMstId(mstXEle.Attribute("MstId").Value);
            if (mstXEle.Attribute("ProductId") != null) data.Product = lh.GetMasterDataFromDataBaseUsingMstId(mstXEle.Attribute("ProductId").Value);
            if (mstXEle.Attribute("BaseUnitId") != null) data.Unit = lh.GetMasterDataFromDataBaseUsingMstId(mstXEle.Attribute("BaseUnitId").Value);
            if (mstXEle.Attribute("IsSerialNoProduct") != null) data.IsSerialNoProduct = Convert.ToInt32(mstXEle.Attribute("IsSerialNoProduct").Value);
            if (mstXEle.Attribute("ENCode") != null) data.ENCode = mstXEle.Attribute("ENCode").Value;
            if (mstXEle.Attribute("PLUCode") != null) data.PLUCode = mstXEle.Attribute("PLUCode").Value;
            if (mstXEle.Attribute("ExpiryDate") != null) data.ExpiryDate = Convert.ToDateTime(mstXEle.Attribute("ExpiryDate").Value);
            data.BasicCost = dec("BasicCost") ?? data.BasicCost;
            data.Disc1Percentage = dec("Disc1") ?? data.Disc1Percentage;
            data.Disc2Percentage = dec("Disc2") ?? data.Disc2Percentage;
            data.MRP = dec("MRP") ?? data.MRP;
            data.SalesDiscount = dec("SDiscRate") ?? data.SalesDiscount;
            data.SalesPrice = dec("SalesRate") ?? data.SalesPrice;
            data.WSPrice = dec("WSPrice") ?? data.WSPrice;
        }

        private void comboShortDesc_PreviewTextInput(object sender, TextCompositionEventArgs e)
        {
            ch.MasterComboBoxPreviewTextInputNewForAuto(MstTypeId.cmbShortDesc, sender as ComboBox, e, _viewModel.ProductsList, MasterType.Product, 0);
        }

        private void comboShortDesc_PreviewKeyUp(object sender, KeyEventArgs e)
        {
            ch.ComboMastersPreviewKeyUPForAuto(sender as ComboBox, e);
        }

        /// <summary>Enter on the short description takes the chosen product for the barcode panel (a new row with "New").</summary>
        private void ShortDescKeyEnter(object sender, KeyEventArgs e)
        {
            CommonMstData product = comboShortDesc.SelectedItem as CommonMstData;
            if (e.Key == Key.Return && product != null && product.Id > 0)
            {
                _viewModel._barcodePrpertiesData.CShortDesc = product;
                _viewModel._barcodePrpertiesData.Product = product;
                txtLongDesc.Focus();
            }
        }

        private void txtLongDesc_PreviewKeyDown(object sender, KeyEventArgs e)
        {
            if (e.Key == Key.Return)
                txtPLUCode.Focus();
        }

        /// <summary>As on the retail purchase voucher, a PLU code takes at most 8 characters.</summary>
        private void txtPLUCode_PreviewTextInput(object sender, TextCompositionEventArgs e)
        {
            CustomTextBox txtbx = sender as CustomTextBox;
            e.Handled = txtbx == null || (txtbx.Text.Length >= 8 && txtbx.SelectedText.Length == 0);
        }

        /// <summary>
        /// Copy VNo: the rows of the voucher named there are loaded as an edited voucher is, and
        /// saved as a new one that keeps the source's TransId (BeatId of the header).
        /// </summary>
        private void btnFill_Click(object sender, RoutedEventArgs e)
        {
            if (string.IsNullOrEmpty(txtCopyVNo.Text.Trim()))
                return;
            string[] vsvn = vsnd.GetVoucherSeriesAndVoucherNoBySpliting(txtCopyVNo.Text.Trim());
            int copyVNo;
            if (vsvn.Length < 2 || string.IsNullOrEmpty(vsvn[0]) || !int.TryParse(vsvn[1], out copyVNo))
            {
                msh.MessageBox(MessageType.Information, "Invalid Voucher Number.");
                return;
            }
            XElement voucher = new XElement("Voucher", new XElement("VoucherData",
                new XAttribute("MenuItemId", _fmData.MenuItemId), new XAttribute("VS", vsvn[0]), new XAttribute("VN", copyVNo)));
            string data = dch.GetResultFromDataBase(SPName.spTVouchers.ToString(), voucher, TransType.Select.ToString());
            if (string.IsNullOrEmpty(data))
            {
                msh.MessageBox(MessageType.Error, "Please enter valid Voucher No.");
                return;
            }
            ClearingTheTransactionValues();
            XElement source = XElement.Parse(data);
            // Filled as a new voucher (TransId 0); the source's TransId is kept as the copy's.
            _viewModel.FillValuesOfTheTransactionForTheEditedVoucherNo(source, true, false);
            XElement sourceHeader = source.Descendants("Header").Elements().FirstOrDefault();
            _viewModel._copyVNoNo = sourceHeader != null && sourceHeader.Attribute("TransId") != null ? Convert.ToInt64(sourceHeader.Attribute("TransId").Value) : 0;
            ReassignPartyMstDataItemsSources();
        }
    }
}
