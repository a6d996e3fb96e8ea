/*
 * Opens a dialog for editing MRP and rate. The constructor copies four default decimals into a
 * data object bound to wpHeader, applies the saved header layout, sizes the dialog by how many
 * header panels remain visible, and then shows it. Enter moves from the MRP box to the rate box
 * and then accepts, setting isValid and OKClicked. The edited values stay in the public _data.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System;
using System.Collections.Generic;
using System.Linq;
using GarlaRex.ControlFactory;
using System.Xml.Linq;
using GarlaRex.Helpers;

namespace CyviRex.OtherUC
{
    public partial class CustomMRPAndRateUpdationWindow : UserControl
    {
        #region Declaration
        public CustomWindow _cwin;
        public CustomMRPAndRateUpdationData _data;
        public bool isValid = false;
        private ConfigurationHelper ch;
        /// <summary>
        /// Count of wpHeader StackPanels left visible with nonzero height; it stays 0 when no
        /// configuration or Header element exists.
        /// </summary>
        int visibleColumnCount;
        #endregion

        #region Constructor
        public CustomMRPAndRateUpdationWindow(List<decimal> defaultValuesList)
        {
            InitializeComponent();

            ch = new ConfigurationHelper();
            _data = new CustomMRPAndRateUpdationData();
            wpHeader.DataContext = _data;
            SetDefaultValues(defaultValuesList);

            // Must run before the sizing below, since it sets visibleColumnCount.
            ApplyingConfiguration();

            txtUMRP.KeyDown += new KeyEventHandler(txtUMRP_KeyDown);
            txtURate.KeyDown += new KeyEventHandler(txtURate_KeyDown);
            this.Loaded += new RoutedEventHandler(CustomMRPAndRateUpdationWindow_Loaded);

            _cwin = new CustomWindow(this, "Ok", "Cancel", "Rate Updation");
            _cwin.Width = 120;
            // Four or more visible panels give height 250, exactly three give 200, and zero to two
            // give 100.
            if (visibleColumnCount >= 4)
                _cwin.Height = 250;
            else if (visibleColumnCount >= 3)
                _cwin.Height = 200;
            else
                _cwin.Height = 100;
            _cwin.ShowDialog();
        }

        /// <summary>
        /// Builds only the visual tree, with no data, configuration, handlers or dialog, so _cwin
        /// stays null.
        /// </summary>
        public CustomMRPAndRateUpdationWindow(bool forConfiguration)
        {
            InitializeComponent();
        }
        #endregion

        #region Custom Methods
        void ApplyingConfiguration()
        {
            XElement x = ch.GetApplyingConfiguraionXElementForCustomWindows("SM MRP And Rate Updation Window");
            if (x != null)
            {
                foreach (XElement xe in x.Elements())
                {
                    if (xe.Name.ToString().Equals("Header"))
                    {
                        List<XElement> xeList = xe.Elements().ToList();
                        ch.GetMasterNameAndConfigValuesAfterConfiguration(xeList, new CustomMRPAndRateUpdationData(), wpHeader);

                        //Window Height based on visible stackpanel
                        visibleColumnCount = 0;
                        // Every child of wpHeader must be a StackPanel, or the cast in this
                        // foreach throws.
                        foreach (StackPanel sp in wpHeader.Children)
                        {
                            if (sp.Visibility == Visibility.Visible && sp.Height != 0)
                            {
                                visibleColumnCount = visibleColumnCount + 1;
                            }
                        }
                    }
                }
            }
        }

        void SetDefaultValues(List<decimal> defaultValuesList)
        {
            // Values are taken only when exactly four are given, in the order original MRP,
            // updatable MRP, original rate, updatable rate; null or any other count leaves all
            // four at 0.
            if (defaultValuesList != null && defaultValuesList.Count == 4)
            {
                _data.OriginalMRP = defaultValuesList[0];
                _data.UpdatableMRP = defaultValuesList[1];
                _data.OriginalRate = defaultValuesList[2];
                _data.UpdatableRate = defaultValuesList[3];
            }
        }
        #endregion

        #region Controls Events
        /// <summary>
        /// With defaults {100, 95, 80, 0}, UpdatableMRP is 95, so focus goes to the rate box; when
        /// it is 0, the MRP box gets focus only if its panel is visible, and otherwise nothing is
        /// focused.
        /// </summary>
        void CustomMRPAndRateUpdationWindow_Loaded(object sender, RoutedEventArgs e)
        {
            if (_data.UpdatableMRP > 0)
                txtURate.Focus();
            else if (spUMRP.Visibility == Visibility.Visible)
                txtUMRP.Focus();
        }

        private void txtUMRP_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.Key == Key.Return)
            {
                txtURate.Focus();
            }
        }

        private void txtURate_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.Key == Key.Return)
            {
                // Enter in the rate box acts as Ok, flagging success before the window closes.
                isValid = true;
                _cwin.OKClicked = true;
                _cwin.Close();
            }
        }
        #endregion

        /// <summary>
        /// Plain holder for the four prices bound on wpHeader; every field starts at 0.
        /// </summary>
        public class CustomMRPAndRateUpdationData : System.ComponentModel.INotifyPropertyChanged
        {
            decimal originalMRP = 0;
            decimal updatableMRP = 0;
            decimal originalRate = 0;
            decimal updatableRate = 0;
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

            #region INotifyPropertyChanged Members
            public event System.ComponentModel.PropertyChangedEventHandler PropertyChanged;
            #endregion
        }
    }
}
