/*
 * Shows a dialog for editing an MRP and a rate, prefilled from four caller-supplied values. The
 * constructor builds the bound data object and fills it. It then applies a stored header
 * configuration that decides which input panels show, sizes the dialog by how many stay visible,
 * and opens it. Enter in the MRP box moves to the rate box, and Enter in the rate box marks the
 * entry valid and closes the dialog.
 */
using GarlaRex.ControlFactory;
using GarlaRex.Helpers;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Documents;
using System.Windows.Input;
using System.Xml.Linq;

namespace RalbeFen
{
    /// <summary>
    /// Interaction logic for CustomMRPAndRateUpdationWindow.xaml
    /// </summary>
    public partial class CustomMRPAndRateUpdationWindow : UserControl
    {
        /// <summary>
        /// This control sets it to true only when Enter is pressed in the rate box.
        /// </summary>
        public bool isValid = false;

        public CustomWindow _cwin;
        public CustomMRPAndRateUpdationData _data;
        ConfigurationHelper ch;
        int visibleColumnCount;

        public CustomMRPAndRateUpdationWindow(List<decimal> defaultValuesList)
        {
            this.InitializeComponent();
            ch = new ConfigurationHelper();
            _data = new CustomMRPAndRateUpdationData();
            wpHeader.DataContext = _data;

            SetDefaultValues(defaultValuesList);
            ApplyingConfiguration();

            txtUMRP.KeyDown += new KeyEventHandler(txtUMRP_KeyDown);
            txtURate.KeyDown += new KeyEventHandler(txtURate_KeyDown);
            this.Loaded += new RoutedEventHandler(CustomMRPAndRateUpdationWindow_Loaded);

            _cwin = new CustomWindow(this, "Ok", "Cancel", "Rate Updation");
            _cwin.Width = 120.0;
            // Height follows the visible panel count: four or more gives 250, three gives 200, and
            // anything fewer gives 100, including 0 when no configuration was found.
            if (visibleColumnCount >= 4)
                _cwin.Height = 250.0;
            else if (visibleColumnCount >= 3)
                _cwin.Height = 200.0;
            else
                _cwin.Height = 100.0;
            
            _cwin.ShowDialog();
        }

        /// <summary>
        /// Builds only the visual tree, with no data object, configuration helper, key handlers or
        /// dialog, so _data, ch and _cwin stay null.
        /// </summary>
        public CustomMRPAndRateUpdationWindow(bool forConfiguration)
        {
            this.InitializeComponent();
        }

        void ApplyingConfiguration()
        {
            XElement Main = ch.GetApplyingConfiguraionXElementForCustomWindows("SM MRP And Rate Updation Window");

            if (Main != null)
            {
                foreach (XElement Config in Main.Elements())
                {
                    if (Config.Name.ToString().Equals("Header"))
                    {
                        List<XElement> xeList = Config.Elements().ToList();
                        ch.GetMasterNameAndConfigValuesAfterConfiguration(xeList, new CustomMRPAndRateUpdationData(), wpHeader);

                        // Counts header panels that are visible and not zero-height. An unset
                        // Height is NaN, which does not equal zero, so auto-sized panels count.
                        // Every child of wpHeader is cast to StackPanel.
                        visibleColumnCount = 0;
                        foreach (StackPanel sp in wpHeader.Children)
                        {
                            if (sp.Visibility == System.Windows.Visibility.Visible && sp.Height != 0d)
                            {
                                visibleColumnCount++;
                            }
                        }
                    }
                }
            }
        }

        private void SetDefaultValues(List<decimal> defaultValuesList)
        {
            // Only a list of exactly four values is used, read in order as original MRP, updatable
            // MRP, original rate and updatable rate; for example, {120, 110, 80, 75} sets
            // UpdatableRate to 75. A null list or any other count leaves all four at zero.
            if (defaultValuesList != null && defaultValuesList.Count == 4)
            {
                _data.OriginalMRP = defaultValuesList[0];
                _data.UpdatableMRP = defaultValuesList[1];
                _data.OriginalRate = defaultValuesList[2];
                _data.UpdatableRate = defaultValuesList[3];
            }
        }

        private void CustomMRPAndRateUpdationWindow_Loaded(object sender, RoutedEventArgs e)
        {
            // With an MRP already set, focus skips to the rate. Otherwise the MRP box gets focus
            // only if its panel is visible, and if it is not, no box is focused.
            if (this._data.UpdatableMRP > 0)
                txtURate.Focus();
            else
                if (spUMRP.Visibility == System.Windows.Visibility.Visible)
                    txtUMRP.Focus();
        }

        private void txtUMRP_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.Key == Key.Return)
                txtURate.Focus();
        }

        private void txtURate_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.Key == Key.Return)
            {
                // Both flags are set before Close, so code reading them once the window closes
                // sees the accepted state.
                isValid = true;
                _cwin.OKClicked = true;
                _cwin.Close();
            }
        }

        public class CustomMRPAndRateUpdationData : INotifyPropertyChanged
        {
            private decimal originalMRP = 0;
            private decimal updatableMRP = 0;
            private decimal originalRate = 0;
            private decimal updatableRate = 0;

            public decimal OriginalMRP
            {
                get { return originalMRP; }
                set { originalMRP = value; }
            }

            public decimal UpdatableMRP
            {
                get { return updatableMRP; }
                set { updatableMRP = value; }
            }

            public decimal OriginalRate
            {
                get { return originalRate; }
                set { originalRate = value; }
            }

            public decimal UpdatableRate
            {
                get { return updatableRate; }
                set { updatableRate = value; }
            }

            public event PropertyChangedEventHandler PropertyChanged;
        }
    }
}
