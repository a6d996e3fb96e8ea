/*
 * A WPF user control for choosing a user, editing that user's application settings (screen size
 * and font type, style and size) and saving or loading them through a stored-procedure call. The
 * constructor creates the view model and helper objects, fills the combo boxes from the view
 * model's lists, resets the settings to defaults and binds mainGrid to the view model's
 * AppSettingsData. Save and Get both require a selected user with a positive Id. Both then send an
 * XElement built by the view model to dch.GetResultFromDataBase under the same procedure name with
 * different transaction types. Whenever the settings object is reset or replaced, the grid's
 * DataContext is cleared first and bound again afterwards.
 */
using GarlaRex;
using TalleTor.Constants;
using TalleTor.Helpers;
using TalleTor.SettingsModel;
using TalleTor.LandevelEnums;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using System.Windows.Media;
using System.Xml.Linq;

namespace ZendaVan.Settings
{
    /// <summary>
    /// Interaction logic for ApplicationSettings.xaml
    /// </summary>
    public partial class ApplicationSettings : UserControl
    {
        /// <summary>
        /// Owns the settings object that mainGrid is bound to; every load, reset and save goes
        /// through it.
        /// </summary>
        private ApplicationSettingsViewModel _viewModel;
        private List<CommonMstData> userList;
        private TrailVersionHelper tvh;
        private MSGHelper msh;
        private DataConnHelper dch;
        public ApplicationSettings()
        {
            InitializeComponent();
            _viewModel = new ApplicationSettingsViewModel();
            tvh = new TrailVersionHelper();
            dch = new DataConnHelper();
            msh = new MSGHelper();
            // The user list is read once, at construction, so users added later appear only when a
            // new control is created.
            userList = GetUserList();
            comboUser.ItemsSource = userList;
            comboScreenSize.ItemsSource = _viewModel.AppScreenSizeList;
            comboFontType.ItemsSource = _viewModel.AppFontTypeList;
            comboFontStyle.ItemsSource = _viewModel.AppFontStyleList;
            comboFontSize.ItemsSource = _viewModel.AppFontSizeList;
            // Defaults are restored before the first binding so the grid starts with a filled
            // AppSettingsData.
            _viewModel.RestoreAppSettingsDefaultValues();
            mainGrid.DataContext = _viewModel.AppSettingsData ;
        }

        private List<CommonMstData> GetUserList()
        {
            return _viewModel.GetUserList();
        }

        private void btnSave_Click(object sender, RoutedEventArgs e)
        {
            SaveMechanism();
        }

        private void SaveMechanism()
        {
            if (ValidTransaction())
            {
                XElement inputXElement = _viewModel.GetApplicationSettingsInputXElementForSave();
                string filePath = string.Empty;
                // A null or empty result counts as success; any non-empty text is treated as a
                // failure and shows no message.
                filePath = dch.GetResultFromDataBase(SPName.SPName_App_Settings_Save.ToString(), inputXElement, TransType.TransType_Save.ToString());
                if (string.IsNullOrEmpty(filePath))
                {
                    msh.MessageBox(MessageType.Information, "Application Settings saved for User '" + _viewModel.AppSettingsData.User.Name + "'");
                }
            }
        }

        /// <summary>
        /// Reads ApplicationSettings.xml and removes every element whose UserId matches the
        /// logged-in session user. It then appends each child of the input and writes the file
        /// back. It returns "Data" when the input has no children and an empty string otherwise,
        /// the same empty-means-success convention SaveMechanism checks.
        /// </summary>
        private string UpdateApplicationSettings(XElement inputXElement)
        {
            string result = "Data";
            XElement fileDataXelement = tvh.GetXElementDataByGivenTableName("ApplicationSettings.xml");
            fileDataXelement.Elements().Where(x => x.Attribute("UserId").Value.Equals(LoginUserSession._userId.ToString())).Remove();
            foreach (XElement ele in inputXElement.Elements())
            {
                fileDataXelement.Add(ele);
                result = string.Empty;
            }
            fileDataXelement.Save(tvh.GetFilePath("ApplicationSettings.xml"));
            return result;
        }

        private bool ValidTransaction()
        {
            bool result = false;
            // An Id of zero or less means no user is selected, so the message is shown and false
            // is returned.
            if (_viewModel.AppSettingsData.User.Id > 0)
            {
                result = true;
            }
            else
            {
                msh.MessageBox(MessageType.Information, "Pease select the User.");
            }
            return result;
        }

        private void btnClear_Click(object sender, RoutedEventArgs e)
        {
            ClearingTheApplicationSettings();
        }

        private void ClearingTheApplicationSettings()
        {
            // Clearing DataContext first makes WPF rebind even when
            // RestoreAppSettingsDefaultValues changes the same object in place, which re-assigning
            // the same reference would not do.
            mainGrid.DataContext = null;
            _viewModel.RestoreAppSettingsDefaultValues();
            mainGrid.DataContext = _viewModel.AppSettingsData;
        }

        private void btnGet_Click(object sender, RoutedEventArgs e)
        {
            if (ValidTransaction())
            {
                XElement filterXelement = _viewModel.GetFilterXElementToRetriveTheAppSettings();
                string resultFilePath = string.Empty;
                // Uses the save procedure name with TransType_Get; the returned string is XML
                // text, and XElement.Parse throws if it is not well-formed.
                resultFilePath = dch.GetResultFromDataBase(SPName.SPName_App_Settings_Save.ToString(), filterXelement, TransType.TransType_Get.ToString());
                if (!string.IsNullOrEmpty(resultFilePath))
                {
                    XElement resultXElement = XElement.Parse(resultFilePath);
                    mainGrid.DataContext = null;
                    _viewModel.SetTheRetrivedXElementData(resultXElement );
                    mainGrid.DataContext = _viewModel.AppSettingsData;
                }
                else
                {
                    msh.MessageBox(MessageType.Information, "Settings not found for the Selected User.");
                    // With no stored settings, the form falls back to defaults rather than keeping
                    // the previous user's values.
                    mainGrid.DataContext = null;
                    _viewModel.RestoreAppSettingsDefaultValues();
                    mainGrid.DataContext = _viewModel.AppSettingsData;
                }
            }
        }
        /// <summary>
        /// Returns the XML string of the first ApplicationSettings.xml element whose UserId
        /// attribute matches userId, or an empty string when none match.
        /// </summary>
        private string GetButtonClickForFileSystem(long userId)
        {
            string result = string.Empty;
            XElement filleDataXelement = tvh.GetXElementDataByGivenTableName("ApplicationSettings.xml");
            XElement resultXelement = new XElement("Data");
            List<XElement> xEleList = tvh.GetXElementListDataByGivenTableNameandAttribute("ApplicationSettings.xml", "UserId", userId.ToString());
            if (xEleList != null && xEleList.Count > 0)
            {
                result = xEleList[0].ToString();
            }
            return result;
        }

        private void btnRestoreDefaults_Click(object sender, RoutedEventArgs e)
        {
            mainGrid.DataContext = null;
            _viewModel.RestoreAppSettingsDefaultValues();
            mainGrid.DataContext = _viewModel.AppSettingsData;
        }

        private void comboFontSize_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            if (comboFontSize.SelectedItem != null)
            {
                // The selected item goes through Convert.ToInt32 and is then widened to double, so
                // an item of 14 gives a preview FontSize of 14.0.
                double fontSize = Convert.ToInt32(comboFontSize.SelectedItem );
                txtCustomisedFont.FontSize = fontSize;
            }
        }

        private void comboFontType_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            if (comboFontType.SelectedItem != null)
            {
                string fontType = comboFontType.SelectedItem.ToString();
                // The item's string form is used directly as the font family name for the preview
                // text.
                txtCustomisedFont.FontFamily = new System.Windows.Media.FontFamily(fontType);
            }
        }

        private void comboFontStyle_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            if (comboFontStyle.SelectedItem != null)
            {
                string fontStyle = comboFontStyle.SelectedItem.ToString();
                // Only the exact strings "Bold" and "Regular" change the weight; any other style
                // leaves the previous weight on the preview.
                if (fontStyle == "Bold")
                {
                    txtCustomisedFont.FontWeight = System.Windows.FontWeights.Bold;
                }
                else if (fontStyle == "Regular")
                {
                    txtCustomisedFont.FontWeight = System.Windows.FontWeights.Regular;
                }
            }
        }
    }
}
