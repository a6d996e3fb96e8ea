using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Data;
using System.Data.SqlClient;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Xml.Linq;
using PrivoLia;
using PrivoLia.SchemesAndOffers;
using GarlaRex;
using GarlaRex.Helpers;
using TalleTor.Constants;
using TalleTor.LandevelEnums;
using DataConnHelper = TalleTor.Helpers.DataConnHelper;
using ListHelper = TalleTor.Helpers.ListHelper;
using MasterType = TalleTor.LandevelEnums.MasterType;
using MessageType = TalleTor.LandevelEnums.MessageType;
using SchemeOffersPropertyTypes = TalleTor.LandevelEnums.SchemeOffersPropertyTypes;
using SchemeOffersTypes = TalleTor.LandevelEnums.SchemeOffersTypes;
using TransType = TalleTor.LandevelEnums.TransType;

namespace RalbeFen
{
    /// <summary>
    /// The schemes and offers screen's fields, constructor and the members its other pieces and
    /// its view in code (piece .7) call, as the infinity schemes screen (021's
    /// InfinitySchemesNewUC, the same screen over its own view model) does them.
    /// </summary>
    public partial class SchemesAndOffersUC : UserControl
    {
        SchemesAndOffersViewModel _viewModel;
        ConfigurationHelper ch;
        MSGHelper msh;
        ListHelper lh;
        DataConnHelper dch;
        long _transId;
        int _menuItemId;
        XElement voucherEditXEle;
        string editedVoucherSeries = string.Empty;
        int editedVoucherNo;

        public SchemesAndOffersUC()
        {
            InitializeComponent();
            _viewModel = new SchemesAndOffersViewModel();
            lh = new ListHelper();
            ch = new ConfigurationHelper();
            msh = new MSGHelper();
            dch = new DataConnHelper();
            _viewModel._userBranchesList = lh.GetTop50MastersFromDataBase(MstTypeId.branch, MasterType.master);

            wpBarcode.DataContext = _viewModel._headerData;
            wpNormalSchemes.DataContext = _viewModel._normalSchemesData;
            wpComboSchemes.DataContext = _viewModel._comboSchemesData;
            wpBillSchemes.DataContext = _viewModel._billSchemesData;
            _viewModel.schemeTypeList = Enum.GetValues(typeof(SchemeOffersTypes)).Cast<SchemeOffersTypes>().Select(x => new MstType(Convert.ToInt32(x), LoginUserSession.GetEnumDescription(x))).ToList();
            comboSchemeType.ItemsSource = _viewModel.schemeTypeList;
            _viewModel.schemePropertyTypeList = Enum.GetValues(typeof(SchemeOffersPropertyTypes)).Cast<SchemeOffersPropertyTypes>().Select(x => new MstType(Convert.ToInt32(x), LoginUserSession.GetEnumDescription(x))).ToList();
            comboSchemePropertyType.ItemsSource = _viewModel.schemePropertyTypeList;

            dgNSQty.ItemsSource = _viewModel._normalSchemesQtyDataSource;
            dgNSDiscount.ItemsSource = _viewModel._normalSchemesDiscountDataSource;
            dgNSQtyBase.ItemsSource = _viewModel._normalSchemesQtyBaseDataSource;
            dgNSLMRPD.ItemsSource = _viewModel._normalSchemesLMRPDataSource;
            dgNSFRD.ItemsSource = _viewModel._normalSchemesFRDataSource;
            dgCSDiscount.ItemsSource = _viewModel._comboSchemesDataSource;
            dgBSDiscount.ItemsSource = _viewModel._billSchemesDataSource;
            dgNSQty.LoadingRow += dgNSQty_LoadingRow;
            dgNSDiscount.LoadingRow += dgNSDiscount_LoadingRow;
            dgNSQtyBase.LoadingRow += dgNSQtyBase_LoadingRow;
            dgNSLMRPD.LoadingRow += dgNSLMRPD_LoadingRow;
            dgNSFRD.LoadingRow += dgNSFRD_LoadingRow;
            dgCSDiscount.LoadingRow += dgCSDiscount_LoadingRow;
            dgBSDiscount.LoadingRow += dgBSDiscount_LoadingRow;
            // The grid of the chosen normal scheme type is the one shown.
            comboSchemeType.SelectionChanged += (s, e) =>
            {
                ObservableCollection<SchemesAndOffersData> rows = NormalSchemeRows();
                spNSQtyDataGrid.Visibility = rows == _viewModel._normalSchemesQtyDataSource ? Visibility.Visible : Visibility.Collapsed;
                spNSDiscountDataGrid.Visibility = rows == _viewModel._normalSchemesDiscountDataSource ? Visibility.Visible : Visibility.Collapsed;
                spNSQtyBaseDataGrid.Visibility = rows == _viewModel._normalSchemesQtyBaseDataSource ? Visibility.Visible : Visibility.Collapsed;
                spNSLMRPDDataGrid.Visibility = rows == _viewModel._normalSchemesLMRPDataSource ? Visibility.Visible : Visibility.Collapsed;
                spNSFRDDataGrid.Visibility = rows == _viewModel._normalSchemesFRDataSource ? Visibility.Visible : Visibility.Collapsed;
            };
            AssignNormalQtyScheme();
            txtBarcode.Focus();
        }

        /// <summary>The entries with Id 1 of the scheme type and property type lists.</summary>
        private void AssignNormalQtyScheme()
        {
            List<MstType> mstSchemeType = _viewModel.schemeTypeList.Where(x => x.Id.Equals(1)).ToList();
            if (mstSchemeType != null && mstSchemeType.Count == 1)
            {
                _viewModel._normalSchemesData.SchemeType = null;
                _viewModel._normalSchemesData.SchemeType = mstSchemeType[0];
            }
            List<MstType> propertyType = _viewModel.schemePropertyTypeList.Where(x => x.Id.Equals(1)).ToList();
            if (propertyType != null && propertyType.Count == 1)
            {
                _viewModel._normalSchemesData.SchemePropertyType = null;
                _viewModel._normalSchemesData.SchemePropertyType = propertyType[0];
            }
        }

        /// <summary>The rows of the normal scheme grid that the chosen scheme type saves.</summary>
        private ObservableCollection<SchemesAndOffersData> NormalSchemeRows()
        {
            long type = _viewModel._normalSchemesData.SchemeType == null ? 0 : _viewModel._normalSchemesData.SchemeType.Id;
            if (type == Convert.ToInt32(SchemeOffersTypes.NormalSchemeDiscount))
                return _viewModel._normalSchemesDiscountDataSource;
            if (type == Convert.ToInt32(SchemeOffersTypes.NormalSchemeQtyBaseDiscount))
                return _viewModel._normalSchemesQtyBaseDataSource;
            if (type == Convert.ToInt32(SchemeOffersTypes.NormalSchemeLMRPDiscount))
                return _viewModel._normalSchemesLMRPDataSource;
            if (type == Convert.ToInt32(SchemeOffersTypes.NormalSchemeFixedRate))
                return _viewModel._normalSchemesFRDataSource;
            return _viewModel._normalSchemesQtyDataSource;
        }

        /// <summary>Every row but the trailing blank one has a product, a quantity, a free quantity and the same or a free product.</summary>
        private bool ValidationForNSQty()
        {
            List<SchemesAndOffersData> rows = _viewModel._normalSchemesQtyDataSource.Take(_viewModel._normalSchemesQtyDataSource.Count - 1).ToList();
            return rows.Count > 0 && rows.All(x => x.Product != null && x.Product.Id > 0 && x.Qty > 0 && x.FreeQty > 0 && (x.IsSameProduct.Equals(1) || (x.FreeProduct != null && x.FreeProduct.Id > 0)));
        }

        /// <summary>Every row but the trailing blank one has a product, a quantity and a discount rate or amount.</summary>
        private bool ValidationForNSDiscount()
        {
            List<SchemesAndOffersData> rows = _viewModel._normalSchemesDiscountDataSource.Take(_viewModel._normalSchemesDiscountDataSource.Count - 1).ToList();
            return rows.Count > 0 && rows.All(x => x.Product != null && x.Product.Id > 0 && x.Qty > 0 && (x.DiscPercentage > 0 || x.Discount > 0));
        }

        /// <summary>A loaded combo scheme: its TransId, dates, branches and rows.</summary>
        private void FillingValuesToComboSchems(XElement editXEle)
        {
            foreach (XElement ele0 in editXEle.Elements())
            {
                if (ele0.Attribute("TransId") != null)
                    _transId = Convert.ToInt64(ele0.Attribute("TransId").Value);
                if (ele0.Attribute("FromDate") != null)
                    _viewModel._comboSchemesData.FromDate = Convert.ToDateTime(ele0.Attribute("FromDate").Value);
                if (ele0.Attribute("ToDate") != null)
                    _viewModel._comboSchemesData.ToDate = Convert.ToDateTime(ele0.Attribute("ToDate").Value);
                foreach (XElement ele1 in ele0.Elements().Where(x => x.HasElements))
                {
                    if (ele1.Attribute("SelectAll") != null)
                        _viewModel._comboSchemesData.SelectAll = Convert.ToInt32(ele1.Attribute("SelectAll").Value);
                    if (_viewModel._comboSchemesData.SelectAll.Equals(0))
                        ApplyingSelectedBranches(_viewModel._comboSchemesData.selectedCSBranchList, ele1);
                    foreach (XElement ele2 in ele1.Elements("SchemesData"))
                    {
                        SchemesAndOffersData row = new SchemesAndOffersData(_viewModel);
                        if (ele2.Attribute("ProductId") != null) row.Product = lh.GetMasterDataFromDataBaseUsingMstId(ele2.Attribute("ProductId").Value);
                        if (ele2.Attribute("Qty") != null) row.Qty = Convert.ToDecimal(ele2.Attribute("Qty").Value);
                        if (ele2.Attribute("SRate") != null) row.SRate = Convert.ToDecimal(ele2.Attribute("SRate").Value);
                        if (ele2.Attribute("DiscRate") != null) row.DiscRate = Convert.ToDecimal(ele2.Attribute("DiscRate").Value);
                        if (ele2.Attribute("Discount") != null) row.Discount = Convert.ToDecimal(ele2.Attribute("Discount").Value);
                        if (ele2.Attribute("IsBarcodeWise") != null) row.IsBarcodeWise = Convert.ToInt32(ele2.Attribute("IsBarcodeWise").Value);
                        if (ele2.Attribute("SKUCode") != null) row.SKUCode = ele2.Attribute("SKUCode").Value;
                        if (ele2.Attribute("EANCode") != null) row.EANCode = ele2.Attribute("EANCode").Value;
                        if (ele2.Attribute("PLUCode") != null) row.PLUCode = ele2.Attribute("PLUCode").Value;
                        _viewModel._comboSchemesDataSource.Add(row);
                    }
                }
            }
        }

        private void btnCSUpdate_Click(object sender, RoutedEventArgs e)
        {
            _menuItemId = Convert.ToInt32(MenuItemId.ComboSchemes);
            if (ValidateCS())
                UpdateScheme(GetCSXelement());
        }

        /// <summary>The normal scheme of the chosen type, saved again over the loaded one, as the bill scheme's update does.</summary>
        private void btnNCUpdate_Click(object sender, RoutedEventArgs e)
        {
            _menuItemId = Convert.ToInt32(MenuItemId.SchemesNOffers);
            ObservableCollection<SchemesAndOffersData> rows = NormalSchemeRows();
            if (rows == _viewModel._normalSchemesDiscountDataSource && ValidateNSDiscount())
                UpdateScheme(GetNSDiscountXelement());
            else if (rows == _viewModel._normalSchemesQtyBaseDataSource && ValidateNSQtyBaseDiscount())
                UpdateScheme(GetNSQtyBaseDiscountXelement());
            else if (rows == _viewModel._normalSchemesLMRPDataSource && ValidateNSLMRPD())
                UpdateScheme(GetNSLMRPXelement());
            else if (rows == _viewModel._normalSchemesFRDataSource && ValidateNSFRD())
                UpdateScheme(GetNSFRXelement());
            else if (rows == _viewModel._normalSchemesQtyDataSource && ValidateNS())
                UpdateScheme(GetNSQtyXelement());
        }

        /// <summary>The loaded voucher's data goes, then the scheme is inserted (USP_VOUCHERDATA_UPD_DEL, USP_SCHEME_DETAILS).</summary>
        private void UpdateScheme(XElement schemeXEle)
        {
            if (voucherEditXEle != null)
                dch.GetResultFromDataBase(SPName.USP_VOUCHERDATA_UPD_DEL.ToString(), voucherEditXEle, TransType.D.ToString());
            dch.GetResultFromDataBase(SPName.USP_SCHEME_DETAILS.ToString(), schemeXEle, TransType.I.ToString());
            ClearProcess();
            msh.MessageBox(MessageType.Information, "Scheme updated successfully.");
        }

        /// <summary>A saved normal scheme of the chosen type into its grid, as the bill scheme's edit loads one.</summary>
        private void btnNCEdit_Click(object sender, RoutedEventArgs e)
        {
            if (_viewModel.isEdit)
                return;
            _viewModel.isEdit = true;
            NewEditTransactionWindow editWin = new NewEditTransactionWindow();
            editWin.txtVoucherSeries.Focus();
            editWin.cwin.ShowDialog();
            if (editWin.cwin.OKClicked && editWin.VoucherNo > 0 && !string.IsNullOrEmpty(editWin.VoucherSeries))
            {
                XElement editedXML = new XElement("Voucher", new XElement("VoucherData",
                    new XAttribute("MenuItemId", Convert.ToInt32(MenuItemId.SchemesNOffers)),
                    new XAttribute("SchemeType", _viewModel._normalSchemesData.SchemeType == null ? 0 : _viewModel._normalSchemesData.SchemeType.Id),
                    new XAttribute("VS", editWin.VoucherSeries),
                    new XAttribute("VN", editWin.VoucherNo)));
                string result = dch.GetResultFromDataBase(SPName.USP_SCHEME_DETAILS.ToString(), editedXML, TransType.S.ToString());
                if (!string.IsNullOrEmpty(result))
                {
                    ObservableCollection<SchemesAndOffersData> rows = NormalSchemeRows();
                    rows.Clear();
                    _viewModel._normalSchemesData.selectedBranchList.Clear();
                    XElement editXEle = XElement.Parse(result);
                    FillingValuesToNormalSchems(editXEle);
                    rows.Add(new SchemesAndOffersData(_viewModel));
                    editedVoucherNo = editWin.VoucherNo;
                    editedVoucherSeries = editXEle.Element("VoucherData").Attribute("VoucherNo").Value.Split(' ')[0];
                    voucherEditXEle = new TalleTor.Helpers.VoucherDataHelper().GetEditedVoucherDataXElement(Convert.ToInt32(MenuItemId.SchemesNOffers), editedVoucherSeries, editedVoucherNo, _transId);
                    voucherEditXEle.Add(editXEle);
                }
                else
                    msh.MessageBox(MessageType.Information, "Please enter valid Voucher No");
            }
            _viewModel.isEdit = false;
        }

        /// <summary>A scanned barcode's product on the blank row of the chosen normal scheme's grid, barcode-wise.</summary>
        private void txtBarcode_PreviewKeyDown(object sender, KeyEventArgs e)
        {
            if (e.Key != Key.Return)
                return;
            string barcode = txtBarcode.Text.Trim();
            DataTable dt = string.IsNullOrEmpty(barcode) ? null : new ZendaVan.BriroRen.Helpers.DBHelper().GetDataTable("select top 1 ProductId from dbo.UniqueAccountingBarcodes where Barcode = @Barcode", "@Barcode nvarchar(200)", new SqlParameter("@Barcode", barcode));
            if (dt == null || dt.Rows.Count == 0)
            {
                msh.MessageBox(MessageType.Information, "Barcode does not exist.");
                txtBarcode.Text = string.Empty;
                return;
            }
            ObservableCollection<SchemesAndOffersData> rows = NormalSchemeRows();
            if (rows.Count == 0)
                rows.Add(new SchemesAndOffersData(_viewModel));
            SchemesAndOffersData row = rows[rows.Count - 1];
            row.Product = lh.GetMasterDataFromDataBaseUsingMstId(Convert.ToString(dt.Rows[0][0]));
            row.SKUCode = barcode;
            row.IsBarcodeWise = 1;
            rows.Add(new SchemesAndOffersData(_viewModel));
            txtBarcode.Text = string.Empty;
        }
    }
}
