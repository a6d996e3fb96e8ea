/*
 * Start screen for release maintenance. On construction it checks that the release number matches
 * between the database and both the source code and the insert file. Its buttons either swap the
 * main window's grid to another screen or run a major or minor release update. Both update buttons
 * share one flow: an awaited authorization check decides between running the update and opening
 * the authorization window. The two helpers are created once here and reused by every handler.
 */
using System;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Controls;
using ControlFactory;

namespace DorriRio
{
    /// <summary>
    /// Interaction logic for ReleasesUC.xaml
    /// </summary>
    /// 
    public partial class ReleasesUC : UserControl
    {
        private MainWindow _mainWindow;
        ReleaseUpdationHelper ruh;
        AuthorizationHelper ah;
        Boolean isValidLandevelDataScript = false;
        Boolean isValidLandevelInsertScript = false;
        /// <summary>
        /// Passed to the helpers and screens below and not changed anywhere in this class.
        /// </summary>
        bool isEncryption = false;
        public ReleasesUC(MainWindow mainWindow)
        {
            InitializeComponent();
            _mainWindow = mainWindow;
            ruh = new ReleaseUpdationHelper();
            ah = new AuthorizationHelper(mainWindow);
            isValidLandevelDataScript = ruh.VerifyRelNoInBothDataBaseAndSourceCode();
            isValidLandevelInsertScript = ruh.VerifyRelNoInBothDataBaseAndInsertFile();

            // If either release-number check fails the main window is closed, though the rest of
            // the constructor still runs.
            if (!isValidLandevelDataScript || !isValidLandevelInsertScript)
            {
                _mainWindow.Close();
            }
            var currentVersion = System.Reflection.Assembly.GetExecutingAssembly().GetName().Version;
            string appDescription = String.Empty;
            System.Reflection.Assembly appAssembly = this.GetType().Assembly;
            
            if (appAssembly != null)
            {
                object[] attributes =
                    appAssembly.GetCustomAttributes(typeof(System.Reflection.AssemblyDescriptionAttribute), false);

                if (attributes.Length == 1)
                {
                    appDescription = ((System.Reflection.AssemblyDescriptionAttribute)attributes[0]).Description;
                }
            }

            // A minor version of 0 disables the minor update button; for example version 2.0
            // disables it while 2.3 leaves it enabled.
            if (currentVersion.Minor == 0)
            {
                btnMinorReleaseUpdation.IsEnabled = false;
            }
        }

        #region Button Clicks
        private void btnCreateNewCompany_Click(object sender, RoutedEventArgs e)
        {
            CreateDBSetupUC formDBSetupCtrl = new CreateDBSetupUC(_mainWindow, isEncryption);
            // Clearing the grid before adding makes the new control replace the current screen
            // rather than stack on it.
            _mainWindow.mainGrid.Children.Clear();
            _mainWindow.mainGrid.Children.Add(formDBSetupCtrl);
        }

        private async void btnUpdateRelease_Click(object sender, RoutedEventArgs e)
        {
            await ReleaseUpdationButtonClickProcess();
        }

        private async Task ReleaseUpdationButtonClickProcess()
        {
            // Only a true result from the awaited check runs the major update; any other outcome
            // sends the user to the authorization window instead.
            bool IsValid = await ruh.ValidationForReleaseUpdationAutorization(isEncryption);
            if (IsValid == true)
            {
                ruh.MajorReleaseUpdation();
            }
            else
            {
                ah.AuthWindow(isEncryption);
            }
        }

        private async void btnMinorReleaseUpdation_Click(object sender, RoutedEventArgs e)
        {
            bool IsValid = await ruh.ValidationForReleaseUpdationAutorization(isEncryption);
            if (IsValid == true)
            {
                ruh.MinorReleaseUpdation();
            }
            else
            {
                ah.AuthWindow(isEncryption);
            }
        }

        private void btnAuthorization_Click(object sender, RoutedEventArgs e)
        {
            ah.AuthWindow(isEncryption);
        }

        private void btnSystemInfo_Click(object sender, RoutedEventArgs e)
        {
            SystemInfoUC systemInfoCtrl = new SystemInfoUC(_mainWindow);
            _mainWindow.mainGrid.Children.Clear();
            _mainWindow.mainGrid.Children.Add(systemInfoCtrl);
        }
        #endregion
    }
}
