using System;
using System.Windows.Controls;
using GarlaRex.ControlFactory;

namespace RalbeFen.Tools
{
    /// <summary>
    /// The rate calculator of the transaction grids: the amount entered for the row's quantity
    /// gives the rate (amount / quantity). When the voucher's rates are not inclusive of tax, the
    /// amount is taken as tax-inclusive and the row's tax rate (VATRate) is taken out. The row is
    /// any grid row with Qty (and VATRate) properties; the dialog is shown by the constructor and
    /// the caller reads _calculatordata.Rate after OK. The view is built in code.
    /// </summary>
    public class CalculatorUC : UserControl
    {
        public class CalculatorData
        {
            public decimal Amount { get; set; }
            public decimal Rate { get; set; }
        }

        public CalculatorData _calculatordata = new CalculatorData();
        public CustomWindow win;

        public CalculatorUC(object row, bool inclusive, bool forBarcodeProperties = false)
        {
            TextBox txtAmount = new TextBox();
            StackPanel panel = new StackPanel();
            panel.Children.Add(new Label { Content = "Amount" });
            panel.Children.Add(txtAmount);
            Content = panel;
            win = new CustomWindow(this, "Ok", "Cancel", "Calculator");
            win.Loaded += (s, e) => txtAmount.Focus();
            win.ShowDialog();
            decimal amount;
            if (win.OKClicked && decimal.TryParse(txtAmount.Text, out amount))
            {
                decimal qty = GetDecimal(row, "Qty");
                decimal taxRate = inclusive ? 0 : GetDecimal(row, "VATRate");
                _calculatordata.Amount = amount;
                _calculatordata.Rate = (qty > 0 ? amount / qty : amount) * 100 / (100 + taxRate);
            }
        }

        static decimal GetDecimal(object row, string property)
        {
            var info = row == null ? null : row.GetType().GetProperty(property);
            return info == null ? 0 : Convert.ToDecimal(info.GetValue(row));
        }
    }
}
