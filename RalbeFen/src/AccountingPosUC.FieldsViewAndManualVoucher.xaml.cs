using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Xml.Linq;
using PrivoLia;
using GarlaRex.Helpers;
using TalleTor.Constants;
using TalleTor.Helpers;
using TalleTor.Rules;
using GarlaRex;
using PrivoLia.Helpers;
using RalbeFen.Helpers;
using DataConnHelper = TalleTor.Helpers.DataConnHelper;
using ListHelper = TalleTor.Helpers.ListHelper;
using MessageType = TalleTor.LandevelEnums.MessageType;

namespace RalbeFen
{
    /// <summary>
    /// The point of sale's fields that the other pieces use: the menu item, the helpers the
    /// constructor makes, the scheme popups, the saved and edited voucher numbers and the pole
    /// display settings.
    /// </summary>
    public partial class AccountingPosUC : UserControl, ITransaction
    {
        private LandevelMenuItemData _fmData;
        private ConfigurationHelper ch;
        private ListHelper lh;
        private TransCommonHelper tch;
        private AccountBarcodeHelper abh;
        private VoucherSeriesNoDisplayHelper vsd;
        private ImportHelper ih;
        private SequenceHelper sh;
        private MasterPropertiesHelper _mph;
        private SchemesAndOffersHelper SOH;
        private PoleDisplayHelper pdh;
        private XElement poleDisplayXEle;
        private ResourceDictionary myStyle;
        private Dictionary<string, string> userRequiredBodyDict;
        private List<SplitableBarcodeConfigurationData> sbConfigList;
        private List<XElement> sciFreeProXele;
        private List<XElement> soFreeProXEleList;
        private AccPOSSchemesAndOffersFreeProductUC freePrUC;
        private FreeProductBrandPopUpUC freePrBrandUC;
        private CouponsWindowUC couponsUC;
        private int voucherNo = 0;
        private int editedVoucherNo = 0;

        /// <summary>
        /// Shift, Ctrl and Alt are remembered while held: a barcode entered with Shift held only
        /// moves the focus when it is empty.
        /// </summary>
        private void AccountingPosUC_KeyDown(object sender, KeyEventArgs e)
        {
            Key key = e.Key == Key.System ? e.SystemKey : e.Key;
            if (key == Key.LeftShift || key == Key.RightShift)
                isShiftKeyDown = true;
            else if (key == Key.LeftCtrl || key == Key.RightCtrl)
                isCtrlKeyDown = true;
            else if (key == Key.LeftAlt || key == Key.RightAlt)
                isAltKeyDown = true;
        }

        private void AccountingPosUC_KeyUp(object sender, KeyEventArgs e)
        {
            Key key = e.Key == Key.System ? e.SystemKey : e.Key;
            if (key == Key.LeftCtrl || key == Key.RightCtrl)
                isCtrlKeyDown = false;
            else if (key == Key.LeftAlt || key == Key.RightAlt)
                isAltKeyDown = false;
        }

        /// <summary>
        /// A scale barcode: split by the splitable barcode configuration into barcode and quantity,
        /// then scanned as a barcode entered in the barcode box.
        /// </summary>
        private void txtSplitableBarcode_PreviewKeyDown(object sender, KeyEventArgs e)
        {
            if ((e.Key == Key.Return || e.Key == Key.Tab) && !string.IsNullOrEmpty(txtSplitableBarcode.Text))
            {
                if (_viewModel._headerData.Branch != null && _viewModel._headerData.Branch.Id > 0)
                    BarcodeScaning(abh.BarcodeDataAddedtoBodyByEnteringSerialNo(txtSplitableBarcode.Text, _viewModel._headerData.StorageBin, txtSplitableBarcode, comboBranch, sbConfigList));
                else
                    msh.MessageBox(MessageType.Error, "Branch && Barcode is Required.");
            }
        }

        /// <summary>With IsZRA set the reference bill number takes digits only.</summary>
        private void txtRefBillNo_PreviewTextInput(object sender, TextCompositionEventArgs e)
        {
            if (_viewModel._summaryData.IsZRA.Equals(1))
                e.Handled = !e.Text.All(char.IsDigit);
        }

        /// <summary>
        /// A copied voucher whose lines the view model has added beside those of the vouchers copied
        /// before: its number joins the list of copied vouchers.
        /// </summary>
        private void BodyFillingValues(XElement copyXEle, string voucherSeries, int copyVoucherNo)
        {
            string copyVNo = vsd.GetVoucherSeriesNoWithCharacter(voucherSeries, copyVoucherNo);
            if (!multipleCopyVNoList.Contains(copyVNo))
                multipleCopyVNoList.Add(copyVNo);
        }

        /// <summary>
        /// The sheet named as the body grid gives the bill's lines, read under the grid's column
        /// headings; the import save then groups them into vouchers.
        /// </summary>
        private void ImportFromExcelProcess()
        {
            try
            {
                string path = ih.OpenDialogBox();
                if (string.IsNullOrEmpty(path))
                    return;
                Microsoft.Office.Interop.Excel.Application excel = new Microsoft.Office.Interop.Excel.Application();
                Microsoft.Office.Interop.Excel.Workbook workbook = excel.Workbooks.Open(path);
                foreach (Microsoft.Office.Interop.Excel.Worksheet sheet in workbook.Worksheets)
                {
                    if (sheet.Name == dgBody.Name)
                    {
                        _viewModel._bodyDataSource.Clear();
                        foreach (AccountingPOSBodyData row in ih.GetDataFromExcel(path, sheet.UsedRange, dgBody, new AccountingPOSBodyData(_viewModel), new object[] { _viewModel }, sheet.Name).Cast<AccountingPOSBodyData>())
                            _viewModel._bodyDataSource.Add(row);
                        _viewModel.UpdateSummaryData();
                    }
                }
                workbook.Close(false, System.Type.Missing, System.Type.Missing);
                excel.Quit();
            }
            catch (System.Exception ex)
            {
                msh.MessageBox(MessageType.Error, ex.Message);
            }
        }

        private void TransactionView()
        {
            NewEditTransactionWindow objWin = new NewEditTransactionWindow(_fmData, "View Transaction");
            objWin.txtVoucherNo.Focus();
            objWin.cwin.ShowDialog();
            if (objWin.cwin.OKClicked)
                ViewMechanism(objWin.VoucherSeries, objWin.VoucherNo);
            else
                RefreshTransaction();
        }

        /// <summary>The voucher is loaded read-only: edit mode stays off.</summary>
        private void ViewMechanism(string viewVoucherSeries, int viewVoucherNo)
        {
            if (viewVoucherNo > 0 && !string.IsNullOrEmpty(viewVoucherSeries))
            {
                string check = DoEditMechanism(viewVoucherSeries, viewVoucherNo, false);
                vsd.VoucherSeriesDisplay(_viewModel._summaryData.LastVno, 2);
                if (!string.IsNullOrEmpty(check))
                {
                    editMode = false;
                    LoginUserSession._viewTransactionClicked = true;
                }
                else
                    RefreshTransaction();
            }
        }

        private int TransactionManualVoucher()
        {
            if (editMode)
            {
                _viewModel.ClearingTheTransactionValues();
                SetColorToTheLastVoucherNo();
                editMode = false;
            }
            _voucherSeries = new VoucherHelper().GetAdvancedVoucherSeries(_fmData.MenuItemId, _viewModel._headerData.Date, _viewModel._headerData.Branch.VoucherSeriesText, _viewModel._headerData.Party.VoucherSeriesText, _viewModel._headerData.Executive.VoucherSeriesText, _viewModel._headerData.VoucherType.VoucherSeriesText, string.Empty, string.Empty, 0, string.Empty);
            ManualVoucherNoData mvnd = ch.ManualVoucherProcess(_fmData, _voucherSeries, _viewModel._headerData.VoucherNo);
            if (mvnd.saveClicked || mvnd.printClicked)
            {
                _viewModel._headerData.VoucherNo = mvnd.VoucherNo;
                voucherNo = _viewModel._headerData.VoucherNo;
                _voucherSeries = mvnd.VoucherSeries;
                _viewModel._headerData.VoucherSeries = mvnd.VoucherSeries;
                if (voucherNo > 0)
                {
                    _viewModel._headerData.ManualVoucher = 1;
                    if (mvnd.saveClicked)
                        SaveTransaction();
                    else
                        PrintTransaction();
                }
            }
            _viewModel._headerData.ManualVoucher = 0;
            voucherNo = 0;
            editMode = false;
            return 1;
        }
    }
}
