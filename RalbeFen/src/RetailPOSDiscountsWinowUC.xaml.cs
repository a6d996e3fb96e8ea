using System.Collections.Generic;
using System.Linq;
using System.Windows.Controls;
using System.Xml.Linq;
using GarlaRex;
using GarlaRex.ControlFactory;
using GarlaRex.Helpers;
using PrivoLia;

namespace RalbeFen
{
    /// <summary>
    /// The retail point of sale's discounts window: a discount on every line (percent or amount)
    /// and a bill discount (rate or amount), starting from the bill's current ones; the screen's
    /// header settings show or hide the fields. The caller shows cwin and applies _data on OK.
    /// </summary>
    public partial class RetailPOSDiscountsWinowUC : UserControl
    {
        /// <summary>The discounts typed in the window.</summary>
        public class DiscountsData
        {
            public decimal DiscPercentage { get; set; }
            public decimal DiscAmount { get; set; }
            public decimal BillDiscRate { get; set; }
            public decimal BillDisc { get; set; }
        }

        public CustomWindow cwin;
        public DiscountsData _data = new DiscountsData();

        public RetailPOSDiscountsWinowUC(RetailPOSViewModel viewModel, XElement configXEle)
        {
            InitializeComponent();
            _data.DiscPercentage = viewModel._headerData.DiscPercentage;
            _data.DiscAmount = viewModel._headerData.DiscAmount;
            _data.BillDiscRate = viewModel._summaryData.BillDiscRate;
            _data.BillDisc = viewModel._summaryData.BillDisc;
            new ConfigurationHelper().GetMasterNameAndConfigValuesAfterConfigurationNew(configXEle != null ? configXEle.Elements().ToList() : new List<XElement>(), _data, wpHeader);
            wpHeader.DataContext = _data;
            cwin = new CustomWindow(this, "Ok", "Cancel", "Discounts");
        }
    }
}
