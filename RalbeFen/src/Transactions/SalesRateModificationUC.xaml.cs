/*
 * Shows a dialog grid of candidate sales rates, worked out from a purchase rate, a with-VAT ratio
 * and a without-VAT ratio at markups stepped by 5 percent. Double-clicking a rate copies it into
 * the shared data object as the sales rate. The first constructor builds the grid at once and then
 * applies the "CSR" window configuration. The exchange-rate constructor builds nothing until the
 * new exchange rate is changed. At that point the grid is rebuilt with every rate multiplied by
 * NewExchangeRate, and the configuration is applied again because the new rows start with default
 * captions and visibility.
 */
using PrivoLia;
using GarlaRex.ControlFactory;
using GarlaRex.Helpers;
using TalleTor.Helpers;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using System.Windows.Input;
using System.Xml.Linq;
namespace RalbeFen.Transactions
{
    public partial class SalesRateModificationUC : UserControl
    {
        /// <summary>
        /// Bound to the header panel. It carries the inputs and receives the SalesRate and
        /// ProfitPerc picked by double-click, and it is public so the host can read them.
        /// </summary>
        public SalesRateModificationData _data;
        /// <summary>
        /// The Ok/Cancel window that hosts this control. It is sized by each constructor: 400 high
        /// without exchange rate, 450 with it.
        /// </summary>
        public CustomWindow cwin;
        #region Constructor
        /// <summary>
        /// Builds the rate grid right away, before ApplyingConfiguration, because the body
        /// configuration can only hide or recaption rows that already exist.
        /// </summary>
        public SalesRateModificationUC(decimal ratioWithVAT, decimal ratioWithoutVAT, decimal salesRate, decimal pRate)
        {
            InitializeComponent();
            cwin = new CustomWindow(this, "Ok", "Cancel", "Sales Rate Modification");
            cwin.Width = 800;
            cwin.Height = 400;
            _data = new SalesRateModificationData();
            _data.RatioWithVAT = ratioWithVAT;
            _data.RatioWithoutVAT = ratioWithoutVAT;
            _data.SalesRate = salesRate;
            _data.PRate = pRate;
            spExchangeRate.Visibility = Visibility.Collapsed;
            wpHeader.DataContext = _data;
            GetBody();
            ApplyingConfiguration();
        }
        public SalesRateModificationUC(decimal ratioWithVAT, decimal ratioWithoutVAT, decimal salesRate, decimal pRate, decimal exchangeRate, long currencyId, string prevPerc, decimal newExchangeRate)
        {
            InitializeComponent();
            cwin = new CustomWindow(this, "Ok", "Cancel", "Sales Rate Modification");
            cwin.Width = 800;
            cwin.Height = 450;
            _data = new SalesRateModificationData();
            _data.RatioWithVAT = ratioWithVAT;
            _data.RatioWithoutVAT = ratioWithoutVAT;
            _data.SalesRate = salesRate;
            _data.PRate = pRate;
            _data.ExchangeRate = exchangeRate;
            // A new exchange rate of 0 or less falls back to the current exchange rate, so the
            // rebuilt grid never multiplies by zero from a missing value.
            if (newExchangeRate > 0)
                _data.NewExchangeRate = newExchangeRate;
            else
                _data.NewExchangeRate = _data.ExchangeRate;
            _data.ProfitPerc = prevPerc;
            // The currency is looked up from master data by its id passed as a string. No body
            // rows are built here, so the grid stays empty until
            // dpNewExchangeRate_SelectionChanged runs.
            _data.Currency = new TalleTor.Helpers.ListHelper().GetMasterDataFromDataBaseUsingMstId(currencyId.ToString());
            wpHeader.DataContext = _data;
            gbHeader.Height = 170;

            txtSalesRate.GotFocus += txtSalesRate_GotFocus;
            txtNewExchangeRate.GotFocus += txtNewExchangeRate_GotFocus;

        }

        #endregion
        #region Apply Config
        private void ApplyingConfiguration()
        {
            ConfigurationHelper config = new ConfigurationHelper();
            // Only the children named "Header" and "Body" are used, and others are ignored.
            // Nothing happens when the "CSR" element is missing or empty.
            XElement xmlHeaderFields = config.GetApplyingConfiguraionXElementForCustomWindows("CSR");
            if (xmlHeaderFields != null && xmlHeaderFields.HasElements)
            {
                foreach (XElement xmlElements in xmlHeaderFields.Elements())
                {
                    if (xmlElements.Name.ToString().Equals("Header"))
                    {
                        List<XElement> headerConfig = xmlElements.Elements().ToList();
                        config.GetMasterNameAndConfigValuesAfterConfiguration(headerConfig, _data, wpHeader);
                    }
                    else if (xmlElements.Name.ToString().Equals("Body"))
                    {
                        List<XElement> bodyConfig = xmlElements.Elements().ToList();
                        SetBodyConfiguration(bodyConfig);
                    }
                }
            }
        }

        /// <summary>
        /// For each config element, finds the row whose first child is a TextBox with a Name equal
        /// to ColumnName. An IsHidden value of "1" collapses the whole row, and any other value
        /// shows it. A non-empty Caption replaces that first cell's text. Each element is expected
        /// to carry ColumnName, IsHidden and Caption attributes.
        /// </summary>
        private void SetBodyConfiguration(List<XElement> list)
        {
            foreach (var item in list)
            {
                foreach (StackPanel sp in wpBody.Children)
                {
                    TextBox cmbTmp = sp.Children[0] as TextBox;
                    if (cmbTmp != null && cmbTmp.Name == item.Attribute("ColumnName").Value)
                    {
                        if (item.Attribute("IsHidden").Value == "1")
                        {
                            sp.Visibility = Visibility.Collapsed;
                        }
                        else
                        {
                            sp.Visibility = Visibility.Visible;
                        }
                        if (!string.IsNullOrEmpty(item.Attribute("Caption").Value))
                        {
                            cmbTmp.Text = item.Attribute("Caption").Value;
                        }
                    }
                }
            }
        }
        #endregion
        //For COnfig Only
        public SalesRateModificationUC(bool forConfiguration)
        {
            // Only the XAML is initialised, so _data and cwin stay null in this mode.
            InitializeComponent();
        }
        private void txtNewExchangeRate_GotFocus(object sender, RoutedEventArgs e)
        {
            txtNewExchangeRate.SelectAll();
        }
        private void txtSalesRate_GotFocus(object sender, RoutedEventArgs e)
        {
            txtSalesRate.SelectAll();
        }
        private void GetBody()
        {
            // Builds 4 rows of 21 cells. Column 0 of each row is a named caption cell that
            // SetBodyConfiguration can match. Rows 0 and 2 label the markups 5% to 100%, and rows
            // 1 and 3 hold the with-VAT and without-VAT rates below them.
            for (int j = 0; j < 4; j++)
            {
                StackPanel sp = new StackPanel();
                sp.Orientation = Orientation.Horizontal;
                for (int i = 0; i <= 20; i++)
                {
                    if (i == 0 && j == 0)
                    {
                        CustomTextBox tb = new CustomTextBox();
                        tb.Name = "WithVAT";
                        tb.IsReadOnly = true;
                        tb.Width = 100;
                        tb.Text = "With VAT";
                        sp.Children.Add(tb);
                    }
                    else if (i == 0 && j == 1)
                    {
                        CustomTextBox tb = new CustomTextBox();
                        tb.Name = "WithVATSalesRate";
                        tb.IsReadOnly = true;
                        tb.Width = 100;
                        tb.Text = "Sales Rate";
                        sp.Children.Add(tb);
                    }
                    else if (i == 0 && j == 2)
                    {
                        CustomTextBox tb = new CustomTextBox();
                        tb.Name = "WithoutVAT";
                        tb.IsReadOnly = true;
                        tb.Width = 100;
                        tb.Text = "Without VAT";
                        sp.Children.Add(tb);
                    }
                    else if (i == 0 && j == 3)
                    {
                        CustomTextBox tb = new CustomTextBox();
                        tb.Name = "WithoutVATSalesRate";
                        tb.IsReadOnly = true;
                        tb.Width = 100;
                        tb.Text = "Sales Rate";
                        sp.Children.Add(tb);
                    }
                    else if ((i > 0 && j == 0) || (i > 0 && j == 2)) // Row #0 and #2
                    {
                        CustomTextBox tb = new CustomTextBox();
                        tb.IsReadOnly = true;
                        tb.Width = 100;
                        tb.Text = (i * 5).ToString() + "%";
                        sp.Children.Add(tb);
                    }
                    else
                    {
                        CustomTextBox tb = new CustomTextBox();
                        tb.IsReadOnly = true;
                        tb.Width = 100;
                        tb.ToolTip = "Plz double-click to set Sale Rate";
                        // tempVal is the markup fraction. For example, i = 2 gives 0.10, and the
                        // factor is 0.10 + 0.015 + 1 = 1.115. With PRate 100 and a ratio of 1, the
                        // rate is 111.5, rounded up to "112.00".
                        decimal tempVal = (Convert.ToDecimal(i)) * 5 / 100;
                        if (j == 1)
                        {
                            tb.Text = Math.Ceiling(_data.PRate * _data.RatioWithVAT * ((tempVal + (tempVal * 15 / 100)) + 1)).ToString("0.00");
                        }
                        else if (j == 3)
                        {
                            tb.Text = Math.Ceiling(_data.PRate * _data.RatioWithoutVAT * ((tempVal + (tempVal * 15 / 100)) + 1)).ToString("0.00");
                        }
                        tb.MouseDoubleClick += tb_MouseDoubleClick;
                        sp.Children.Add(tb);
                    }
                }
                wpBody.Children.Add(sp);
            }
        }

        /// <summary>
        /// Same layout as GetBody but with 22 cells per row. The extra column 1 is a 0% markup, so
        /// column i stands for (i - 1) × 5%, from 0% up to 100%.
        /// </summary>
        private void GetBodyByExchangeRate()
        {
            // The four rows built earlier, if any, are removed first.
            wpBody.Children.RemoveRange(0, Math.Min(4, wpBody.Children.Count));
            for (int j = 0; j < 4; j++)
            {
                StackPanel sp = new StackPanel();
                sp.Orientation = Orientation.Horizontal;
                for (int i = 0; i <= 21; i++)
                {
                    if (i == 0 && j == 0)
                    {
                        CustomTextBox tb = new CustomTextBox();
                        tb.Name = "WithVAT";
                        tb.IsReadOnly = true;
                        tb.Width = 100;
                        tb.Text = "With VAT";
                        sp.Children.Add(tb);
                    }
                    else if (i == 0 && j == 1)
                    {
                        CustomTextBox tb = new CustomTextBox();
                        tb.Name = "WithVATSalesRate";
                        tb.IsReadOnly = true;
                        tb.Width = 100;
                        tb.Text = "Sales Rate";
                        sp.Children.Add(tb);
                    }
                    else if (i == 0 && j == 2)
                    {
                        CustomTextBox tb = new CustomTextBox();
                        tb.Name = "WithoutVAT";
                        tb.IsReadOnly = true;
                        tb.Width = 100;
                        tb.Text = "Without VAT";
                        sp.Children.Add(tb);
                    }
                    else if (i == 0 && j == 3)
                    {
                        CustomTextBox tb = new CustomTextBox();
                        tb.Name = "WithoutVATSalesRate";
                        tb.IsReadOnly = true;
                        tb.Width = 100;
                        tb.Text = "Sales Rate";
                        sp.Children.Add(tb);
                    }
                    else if ((i > 0 && j == 0) || (i > 0 && j == 2)) // Row #0 and #2
                    {
                        CustomTextBox tb = new CustomTextBox();
                        tb.IsReadOnly = true;
                        tb.Width = 100;
                        if (i == 1)
                        {
                            tb.Text = "0%";
                        }
                        else
                        {
                            tb.Text = ((i - 1) * 5).ToString() + "%";
                        }
                        sp.Children.Add(tb);
                    }
                    else
                    {
                        CustomTextBox tb = new CustomTextBox();
                        tb.IsReadOnly = true;
                        tb.Width = 100;
                        tb.ToolTip = "Plz double-click to set Sale Rate";
                        decimal tempVal = (Convert.ToDecimal(i - 1)) * 5 / 100;
                        // The percentage is stored in Tag so that a double-click can also record
                        // ProfitPerc. Cells built by GetBody have no Tag and leave ProfitPerc
                        // unchanged.
                        tb.Tag = ((i - 1) * 5).ToString() + "%";
                        if (j == 1)
                        {
                            // The result is scaled by NewExchangeRate before rounding up. For
                            // example, with PRate 10, a ratio of 1, i = 3 (10%) and a rate of 110,
                            // the value is 10 × 1.115 × 110 = 1226.5, shown as "1227.00".
                            tb.Text = Math.Ceiling(_data.PRate * _data.RatioWithVAT * ((tempVal + (tempVal * 15 / 100)) + 1) * _data.NewExchangeRate).ToString("0.00");
                        }
                        else if (j == 3)
                        {
                            tb.Text = Math.Ceiling(_data.PRate * _data.RatioWithoutVAT * ((tempVal + (tempVal * 15 / 100)) + 1) * _data.NewExchangeRate).ToString("0.00");
                        }
                        tb.MouseDoubleClick += tb_MouseDoubleClick;
                        sp.Children.Add(tb);
                    }
                }
                wpBody.Children.Add(sp);
            }
        }

        private void tb_MouseDoubleClick(object sender, MouseButtonEventArgs e)
        {
            // Double-clicks are ignored unless the sales rate panel is visible. A cell whose text
            // does not parse as a decimal leaves SalesRate unchanged.
            if (spSalesRate.Visibility == Visibility.Visible)
            {
                CustomTextBox tb = sender as CustomTextBox;
                if (tb != null)
                {
                    string val = tb.Text;
                    decimal tempVal;
                    if (decimal.TryParse(val, out tempVal))
                    {
                        _data.SalesRate = tempVal;
                    }
                    if (tb.Tag != null)
                    {
                        _data.ProfitPerc = tb.Tag.ToString();
                    }
                }
            }
        }

        private void dpExchangeRate_SelectionChanged(object sender, RoutedEventArgs e)
        {
        }

        private void dpNewExchangeRate_SelectionChanged(object sender, RoutedEventArgs e)
        {
            // Text that does not parse keeps the previous NewExchangeRate, but the grid is still
            // rebuilt with that value.
            DecimalTextBox dp = sender as DecimalTextBox;
            if (dp != null)
            {
                string val = dp.Text;
                decimal tempVal;
                if (decimal.TryParse(val, out tempVal))
                {
                    _data.NewExchangeRate = tempVal;
                }
            }
            // The grid is rebuilt only when the original exchange rate is above 0. The
            // configuration is then applied again so the fresh rows get their configured captions
            // and visibility.
            if (_data.ExchangeRate > 0)
            {
                GetBodyByExchangeRate();
                ApplyingConfiguration();
            }
        }
    }
}
