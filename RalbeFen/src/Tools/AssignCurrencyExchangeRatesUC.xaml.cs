/*
 * A WPF user control for entering currency exchange rates in a grid and saving them as one voucher
 * through a stored procedure. The grid treats its last row as a blank entry row: the constructor,
 * a clear and a delete of the last row each leave one there, and it is never saved. When a row
 * edit ends, a new blank row is appended only if every row passes the checks in CanAddNewRow. The
 * company's own currency, read from the database, is left out of the currency choices and must
 * exist before a save. Saving builds a header and body XML, parses the returned voucher number and
 * resets the grid.
 */
using PrivoLia;
using GarlaRex;
using GarlaRex.ControlFactory;
using GarlaRex.Helpers;
using TalleTor.Constants;
using TalleTor.FusilEnums;
using TalleTor.Helpers;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Xml.Linq;
using ListHelper = TalleTor.Helpers.ListHelper;
using MessageType = TalleTor.LandevelEnums.MessageType;


namespace RalbeFen.Tools
{
    public partial class AssignCurrencyExchangeRatesUC : UserControl
    {
        #region Vriable Declaration

        AssignExchangeRatesData _headerData;
        ObservableCollection<AssignExchangeRatesData> _bodyDataSource;
        ListHelper _lh;
        FusilMenuItemData _fmData;
        /// <summary>
        /// Set from the configuration helper's value plus one at each save and written into every
        /// body row; reset to 0 after a successful save.
        /// </summary>
        long _transId = 0;
        /// <summary>
        /// Passed into the header XML at each save, so the first save sends 0 and later saves send
        /// the number returned by the previous save; it then receives the parsed stored procedure
        /// result.
        /// </summary>
        int voucherNo;
        /// <summary>
        /// Passed into GetAdvancedVoucherSeries as its last argument and replaced by that call's
        /// result on each save.
        /// </summary>
        string _voucherSeries = string.Empty;
        GarlaRex.Helpers.ConfigurationHelper ch;
        TalleTor.Helpers.DataConnHelper dch;
        MSGHelper msh;

        #endregion

        #region Constructor

        public AssignCurrencyExchangeRatesUC(FusilMenuItemData fmData)
        {
            this.InitializeComponent();
            ch = new GarlaRex.Helpers.ConfigurationHelper();
            dch = new TalleTor.Helpers.DataConnHelper();
            _fmData = fmData;
            _lh = new ListHelper();
            msh = new MSGHelper();
            _headerData = new AssignExchangeRatesData();
            _bodyDataSource = new ObservableCollection<AssignExchangeRatesData> { new AssignExchangeRatesData() };
            dgBody.ItemsSource = _bodyDataSource;
            GetCurrencysDataList();
            dgComboExchangeRateType.ItemsSource = _lh.GetCommonMstDataList(MstTypeId.ExchangeRateType);
            dgBody.LoadingRow += new EventHandler<DataGridRowEventArgs>(dgBody_LoadingRow);
            dgBody.RowEditEnding += new EventHandler<DataGridRowEditEndingEventArgs>(dgBody_RowEditEnding);
            wpVoucherDisplay.DataContext = _headerData;
            // Shows the last voucher from the menu item data until a save replaces it with the new
            // series and number.
            _headerData.LastVNo = _fmData.LastVoucherSeries + " " + _fmData.LastVoucherNo.ToString();
        }
        #endregion

        #region Events

        private void GetCurrencysDataList()
        {
            // The company currency is removed from the list, so it cannot be given a rate against
            // itself.
            long currencyId = GetCompanyInfoDataXEle();
            List<CommonMstData> clist = _lh.GetCommonMstDataList(MstTypeId.Currency);
            dgComboCurrency.ItemsSource = clist.Where(x => !x.Id.Equals(currencyId)).ToList();
        }

        private long GetCompanyInfoDataXEle()
        {
            long compCurrencyId = 0;
            XElement xele = new XElement("CompanyInfo");
            // Sends an empty CompanyInfo element as a Select; a null or empty result makes the
            // method return 0.
            string companyInfoDataXml = dch.GetResultFromDataBase(SPName.ADCompanyInfo.ToString(), xele, TransType.Select.ToString());
            if (!string.IsNullOrEmpty(companyInfoDataXml))
            {
                XElement xml = XElement.Parse(companyInfoDataXml);
                // Every child element is checked, so if several carry CompanyCurrencyId the last
                // one wins.
                foreach (XElement xlmdtlRow in xml.Elements())
                {
                    if (xlmdtlRow.Attribute("CompanyCurrencyId") != null)
                    {
                        compCurrencyId = Convert.ToInt64((xlmdtlRow.Attribute("CompanyCurrencyId").Value));
                    }
                }
            }

            return compCurrencyId;
        }
        private void dgBody_RowEditEnding(object sender, DataGridRowEditEndingEventArgs e)
        {
            // The new blank row is added only when every row, including the one just edited, is
            // complete and unique.
            if (CanAddNewRow())
                _bodyDataSource.Add(new AssignExchangeRatesData());
        }

        private bool CanAddNewRow()
        {
            int count = 0;
            foreach (AssignExchangeRatesData exchangeRateData in _bodyDataSource)
            {
                // Rows matching this row's currency, rate type and effective-from text; the row
                // itself is always among them, so a count above 1 means a duplicate.
                List<AssignExchangeRatesData> getExchangeRateData = _bodyDataSource.Where(x => x.Currency.Id.Equals(exchangeRateData.Currency.Id) && x.ExchangeRateType.Id.Equals(exchangeRateData.ExchangeRateType.Id) && x.EffectiveFromDateAsString.Equals(exchangeRateData.EffectiveFromDateAsString) == true).ToList();

                // Rows with no currency or rate type selected, or with a duplicate, are not
                // counted, so they make the total fall short below.
                if (exchangeRateData.Currency.Id > 0 && exchangeRateData.ExchangeRateType.Id > 0 && getExchangeRateData.Count <= 1)
                {
                    if (exchangeRateData.ExchangeRate > 0)
                    {
                        count = count + 1;
                    }
                    else
                    {
                        // A row with currency and type set but a rate of 0 or less stops the check
                        // at once, and the message goes on the last row, not on the faulty row.
                        int itemCount = _bodyDataSource.Count;
                        if (itemCount > 0)
                        {
                            _bodyDataSource[itemCount - 1].ErrorLabel = "*";
                            _bodyDataSource[itemCount - 1].ToolTip = "Please Enter Exchange Rate";
                        }
                        return false;
                    }
                }
            }
            // Example: three rows where two share currency, type and date. Neither of the pair is
            // counted, so count is 1, not 3, and the last row gets the duplicate message.
            if (count == _bodyDataSource.Count)
            {
                foreach (AssignExchangeRatesData stockData in _bodyDataSource)
                {
                    stockData.ErrorLabel = "";
                    stockData.ToolTip = "";
                }
                return true;
            }
            else
            {
                int itemCount = _bodyDataSource.Count;
                if (itemCount > 0)
                {
                    _bodyDataSource[itemCount - 1].ErrorLabel = "*";
                    _bodyDataSource[itemCount - 1].ToolTip = "Same Effective From, Currency and ExchangeRateType Exists";
                }
            }
            return false;
        }

        void dgBody_LoadingRow(object sender, DataGridRowEventArgs e)
        {
            // Row headers are 1-based row numbers; deletions renumber them through DataGridHelper.
            e.Row.Header = (e.Row.GetIndex() + 1).ToString();
        }

        private void btnSave_Click(object sender, RoutedEventArgs e)
        {
            SaveProcess();
        }

        #endregion

        #region Methods

        private void SaveProcess()
        {
            // Validation needs a company currency and at least two rows, i.e. one filled row
            // besides the trailing blank one.
            if (Validation())
            {
                _transId = Convert.ToInt64(new GarlaRex.Helpers.ConfigurationHelper().GetTransIdByRequiredUserAndBranch(10)) + 1;
                bool isSuccess = false;
                XElement xMain = new XElement("Trans");
                // The series depends on the menu item and the header's EffectiveFrom date.
                _voucherSeries = new VoucherHelper()
                    .GetAdvancedVoucherSeries(_fmData.MenuItemId, _headerData.EffectiveFrom, string.Empty, string.Empty, string.Empty, string.Empty, string.Empty, string.Empty, 0, _voucherSeries);
                XElement xHeader = ch.GetAdvancedVoucherDataXElement(_fmData.MenuItemId, _voucherSeries, voucherNo, 0, false, _transId, 0);
                XElement xBody = GetCurrencyXElement();
                xMain.Add(xHeader, xBody);
                string result = dch.GetResultFromDataBase(SPName.ADExchangeRates.ToString(), xMain, TransType.Insert.ToString());
                // Only a positive integer result counts as success; otherwise no message is shown
                // and the grid keeps its rows.
                isSuccess = int.TryParse(result, out voucherNo);
                if (isSuccess && voucherNo > 0)
                {
                    _headerData.LastVNo = _voucherSeries + " " + voucherNo.ToString();
                    msh.MessageBox(MessageType.Information, "Transaction saved successfully with VoucherNo " + _voucherSeries + " " + voucherNo.ToString());
                    ClearingValues();
                }
            }
        }

        private void ClearingValues()
        {
            // Only the rows and the transaction id are reset; the series and voucher number fields
            // keep their values for the next save.
            _bodyDataSource.Clear();
            _bodyDataSource.Add(new AssignExchangeRatesData());
            _transId = 0;
        }

        private bool Validation()
        {
            long currencyId = GetCompanyInfoDataXEle();
            if (currencyId > 0)
            {
                if (_bodyDataSource.Count > 1)
                {
                    return true;
                }
            }
            else
            {
                msh.MessageBox(MessageType.Information, "Please Assign Company Currency.");
            }
            return false;
        }

        /// <summary>
        /// Builds one ExchangeRatesData element per row with RNo numbered from 1.
        /// </summary>
        private XElement GetCurrencyXElement()
        {
            XElement xEleAssignCurrency = new XElement("ExchangeRates");
            int slNo = 0;
            foreach (AssignExchangeRatesData pvr in _bodyDataSource)
            {
                slNo = slNo + 1;
                // Skips the trailing blank row: with three rows, slNo 1 and 2 are written and row
                // 3 is left out.
                if (slNo < _bodyDataSource.Count)
                {
                    XElement xAssignExchangeRates = new XElement("ExchangeRatesData",
                        new XAttribute("MenuItemId", Convert.ToInt32(MenuItemId.AssignCurrencyExchangeRates)),
                        new XAttribute("TransId", _transId),
                        new XAttribute("RNo", slNo),
                        new XAttribute("EffectiveFrom", pvr.EffectiveFromDateAsString),
                        new XAttribute("CurrencyId", pvr.Currency.Id),
                        new XAttribute("ExchangeRate", pvr.ExchangeRate),
                        new XAttribute("ExchangeRateTypeId", pvr.ExchangeRateType.Id));
                    xEleAssignCurrency.Add(xAssignExchangeRates);
                }
            }
            return xEleAssignCurrency;
        }

        private void miDelete_Click(object sender, RoutedEventArgs e)
        {
            var cell = dgBody.CurrentCell;
            // With only one row, which is the blank entry row, nothing is deleted.
            if (_bodyDataSource.Count > 1)
            {
                AssignExchangeRatesData expenseEntryData = dgBody.CurrentCell.Item as AssignExchangeRatesData;
                if (msh.MessageBox(MessageType.Information, "Are you sure, want to delete the Row?", "Yes", "No"))
                {
                    // Deleting the last row would remove the blank entry row, so a new one is
                    // added back.
                    bool isLastRow = _bodyDataSource.IndexOf(expenseEntryData) == _bodyDataSource.Count - 1;
                    _bodyDataSource.Remove(expenseEntryData);
                    if (isLastRow)
                        _bodyDataSource.Add(new AssignExchangeRatesData());
                    DataGridHelper.RefreshingDataGridRowHeaderByRowDeletion(dgBody, _bodyDataSource.Count);
                    msh.MessageBox(MessageType.Information, "Row deleted successfully.");
                }
            }
            // Restores cell selection after DataGridRNo_MouseLeftButtonUp switched to full-row
            // selection.
            dgBody.SelectionUnit = DataGridSelectionUnit.CellOrRowHeader;
        }

        private void DataGridRNo_MouseLeftButtonUp(object sender, MouseButtonEventArgs e)
        {
            // Switching to full-row selection highlights the whole row whose row-number cell was
            // clicked, making clear which row miDelete_Click will remove.
            dgBody.SelectionUnit = DataGridSelectionUnit.FullRow;
            dgBody.SelectedItem = (dgBody.CurrentCell.Item as AssignExchangeRatesData);
        }
        #endregion
    }
}
