/*
 * Code-behind for the main window. It hosts a ReleasesUC given a reference to this window, shows
 * the assembly version, styles the header buttons from a resource dictionary, and handles help,
 * minimize, maximize and close clicks. Help opens an AboutUSUC in a modal CustomWindow.
 */
using ControlFactory;
using DorriRio.SystemInfo;
using System;
using System.Windows;
using System.Windows.Controls;

namespace DorriRio
{
    /// <summary>
    /// Interaction logic for MainWindow.xaml
    /// </summary>
    public partial class MainWindow : Window
    {
        /// <summary>
        /// The close button resets this public flag to false before closing.
        /// </summary>
        public bool OKClicked = false;
        public MainWindow()
        {
            InitializeComponent();
            // A failure in any step here is swallowed and the steps after it are skipped, so the
            // window can open without the release control, version label or button styles.
            try
            {
                mainGrid.Children.Add(new ReleasesUC(this));
                ResourceDictionary buttonThemedav = new ResourceDictionary();
                Version version = System.Reflection.Assembly.GetExecutingAssembly().GetName().Version;
                lblReleaseNo.Text = " " + version.Major.ToString() + "." + version.Minor.ToString();
                // Assigning Source loads the dictionary from the pack URI; the four buttons then
                // share its btnStyle entry.
                buttonThemedav.Source = new Uri("pack://application:,,,/DorriRio;component/Resources/ButtonStyleRD.xaml", UriKind.RelativeOrAbsolute);

                btnHelp.Style = (Style)buttonThemedav["btnStyle"];
                btnClose.Style = (Style)buttonThemedav["btnStyle"];
                btnMax.Style = (Style)buttonThemedav["btnStyle"];
                btnMin.Style = (Style)buttonThemedav["btnStyle"];
            }
            catch (Exception ex)
            { }
        }

        #region Help Click
        private void btnHelp_Click(object sender, RoutedEventArgs e)
        {
            AboutUsUC();
        }
        private void AboutUsUC()
        {
            InitializeComponent();
            AboutUSUC aboutUsUC = new AboutUSUC();
            // The About dialog is modal, with a fixed size of 450 by 315.
            CustomWindow customWindow = new CustomWindow(aboutUsUC, "", "", "About Us");
            customWindow.Height = 315;
            customWindow.Width = 450;
            customWindow.ShowDialog();

            if (customWindow.OKClicked)
            { 
                
            }
        }
        #endregion

        #region Button Header

        private void btnMin_Click(object sender, RoutedEventArgs e)
        {
            this.WindowState = WindowState.Minimized;
        }
        private void btnMax_Click(object sender, RoutedEventArgs e)
        {
            // Any state other than Normal, including Maximized, restores to Normal.
            if (this.WindowState == WindowState.Normal)
            {
                this.WindowState = WindowState.Maximized;
            }
            else
            {
                this.WindowState = WindowState.Normal;
            }
        }
        private void btnClose_Click(object sender, RoutedEventArgs e)
        {
            OKClicked = false;
            this.Close();
        }
        #endregion
    }
}
