/*
 * An editable combo box styled from the resource library that adds keyboard shortcuts for master
 * entries. Enter puts the selected master's name back into the text box and selects it. Ctrl then
 * N opens the menu screen for TypeId, either for role id 1 or for other roles whose menu rights
 * allow viewing and saving. Setting IsRequired adds a background mark on focus loss, and the
 * static fields record the ids of the last instance that opened a screen.
 */
using GarlaRex.Helpers;
using TalleTor.Constants;
using TalleTor.DataModel;
using TalleTor.LandevelEnums;
using TalleTor.Helpers;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media;

namespace GarlaRex.ControlFactory
{
    public class CustomComboBox : ComboBox
    {
        private bool clicked = false;
        private int typeId = 0;
        private int uCTypeId = 0; 
        /// <summary>
        /// Static, so shared by every CustomComboBox; they hold the ids of the last instance that
        /// took Ctrl+N.
        /// </summary>
        public static bool accoountWindowOpened = false;
        public static int typeIdOfComboBox = 0;
        public static int UCTypeIdOfComboBox = 0;
        /// <summary>
        /// Created during static initialization, so it is a fresh CustomComboBox until the first
        /// Ctrl+N replaces it.
        /// </summary>
        public static CustomComboBox selfComboBox = new CustomComboBox();

        public CustomComboBox()
        {

            System.Windows.ResourceDictionary MyStyle = new System.Windows.ResourceDictionary();

            MyStyle.Source = new Uri("pack://application:,,,/LandevelResourcesLib;component/Resources/CustomStyle.xaml", UriKind.RelativeOrAbsolute);
            // Each instance loads the style file into a new dictionary and takes the ComboBoxStyle
            // entry from it.
            this.Style = (Style)MyStyle["ComboBoxStyle"];

            this.Height = 25;
            this.Width = 150;
            IsEditable = true;
            // The session font size set below replaces this 12.
            this.FontSize = 12;
            // Text clearing on focus loss applies to every instance, required or not.
            this.LostFocus += new RoutedEventHandler(CustomComboBox_LostFocus);
            this.Padding = new System.Windows.Thickness(2, 4, 0, 0);


            string _FontStyle = LoginUserSession._appFontStyle;
            this.FontSize = LoginUserSession._appFontSize;
            if (LoginUserSession._appFontType != null)
                this.FontFamily = new System.Windows.Media.FontFamily(LoginUserSession._appFontType);
            

            // Only the exact style "Bold" sets the weight.
            if (_FontStyle == "Bold")
            {
                this.FontWeight = FontWeights.Bold;
            }

            this.KeyDown += new KeyEventHandler(CustomComboBox_KeyDown);
            this.KeyUp += new KeyEventHandler(CustomComboBox_KeyUp);

            // Only key-up has a preview handler here; this class has no text-input or paste
            // handling.
            this.PreviewKeyUp += new KeyEventHandler(CustomComboBox_PreviewKeyUp);
        }

        #region Event for AutoComplete Concept
        private void CustomComboBox_PreviewKeyUp(object sender, KeyEventArgs e)
        {
            this.ComboMastersPreviewKeyUPForAuto(sender as ComboBox, e);
        }
        #endregion

        #region Events & Methods for open the MasterMnu window
        private void CustomComboBox_KeyUp(object sender, KeyEventArgs e)
        {
            // Ctrl sets the flag on key-down; the next key-up clears it, and opens the screen
            // first if that key is N.
            if (clicked)
            {
                if (e.Key == Key.N)
                {
                    this.AccountsMasterWindowOpen(sender as CustomComboBox);
                    // These are set after the attempt even when the role and rights checks opened
                    // nothing.
                    LoginUserSession.openParentWindow = true;
                    CustomComboBox.selfComboBox = sender as CustomComboBox;
                    CustomComboBox.accoountWindowOpened = true;
                }

                clicked = false;
            }
        }

        private void CustomComboBox_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.Key == Key.LeftCtrl || e.Key == Key.RightCtrl)
            {
                clicked = true;
            }
        }

        private void AccountsMasterWindowOpen(CustomComboBox customCombo)
        {
            // Role id 1 needs only a positive TypeId; other roles also need a menu item whose id
            // is TypeId itself, with CanView and CanSave both 1.
            if (LoginUserSession._userRoleId == 1 && new ModeHelper().GetServerValidation())
            {
                if (this.TypeId > 0)
                {
                    this.MasterWindowOpen();
                }
            }
            // Allow Sub Admin roles also to open the masters in combo box level.
            else if (LoginUserSession._userRoleId != 1 && new ModeHelper().GetServerValidation())
            {
                if (this.TypeId > 0)
                {
                    // This rights check uses the raw TypeId, while MasterWindowOpen may map it to
                    // 1002, so a TypeId of 1050 needs rights on menu item 1050 before menu 1002
                    // opens.
                    List<LandevelMenuItemData> lstLandevelMenuItmData = LoginUserSession._LandevelMenuItemDataList.Where(x => x.MenuItemId.Equals(this.TypeId)).ToList();

                    if (lstLandevelMenuItmData != null && lstLandevelMenuItmData.Count > 0)
                    {
                        LandevelMenuItemData landevelMenuItemData = lstLandevelMenuItmData[0];
                        if (landevelMenuItemData.CanView == 1 && landevelMenuItemData.CanSave == 1)
                        {
                            this.MasterWindowOpen();
                        }
                    }
                }
            }
        }

        private void MasterWindowOpen()
        {
            int _typeID = 0;
            // Ids are stored first, so they change even when no menu item is found.
            typeIdOfComboBox = this.TypeId;
            UCTypeIdOfComboBox = this.UCTypeId;

            // TypeId below 1001 or from 1009 to 1099 maps to 1002: 700 and 1010 give 1002, while
            // 1001 and 1100 stay as they are.
            if (((this.TypeId >= 1009 && this.TypeId < 1100) || this.TypeId < 1001)) _typeID = 1002;
            else _typeID = this.TypeId;

            List<LandevelMenuItemData> lstLandevelMenuItmData = LoginUserSession._LandevelMenuItemDataList.Where(x => x.MenuItemId.Equals(_typeID)).ToList();

            if (lstLandevelMenuItmData != null && lstLandevelMenuItmData.Count > 0)
            {
                LandevelMenuItemData landevelMenuItemData = lstLandevelMenuItmData[0];
                MainWindowPanelHelper menuHelper = new MainWindowPanelHelper();
                MainWindowPanel objMainWin = menuHelper.GetMainWindow();
                if (objMainWin != null)
                {
                    menuHelper.AssignScreenByGivenMenu(objMainWin, landevelMenuItemData.MenuItemId);
                    // Minimize container and main menu are left disabled; nothing here enables
                    // them again.
                    objMainWin.MinimizeContainer.IsEnabled = false;
                    objMainWin.MainMenu.IsEnabled = false;
                }
            }
        }
        #endregion

        private void CustomComboBox_LostFocus(object sender, RoutedEventArgs e)
        {
            if (this.SelectedIndex < 0)
            {
                this.Text = string.Empty;
            }
        }

        #region For Auto Complete functionalities

        public void ComboMastersPreviewKeyUPForAuto(ComboBox senderCB, KeyEventArgs e)
        {
            // Any exception, such as Trim on a master whose name is null, is swallowed and leaves
            // the text as it was.
            try
            {
                // Only Return is handled; other keys pass through untouched.
                if (e.Key == Key.Return)
                {
                    ComboBox senderCombo = senderCB;
                    int _selectedIndex = 0;
                    string _stringValue = string.Empty;
                    if (senderCombo != null)
                    {
                        _selectedIndex = senderCombo.SelectedIndex;

                        // The selected value is tried as a party, then a common, then an item
                        // master; if it is none of them the name stays empty, so Enter clears the
                        // box text.
                        PartyMstData tmpPartyMstData = senderCombo.SelectedValue as PartyMstData;
                        if (tmpPartyMstData != null)
                        {
                            _stringValue = tmpPartyMstData.BaseData.Name;
                        }
                        else
                        {
                            CommonMstData tmpCommonMstData = senderCombo.SelectedValue as CommonMstData;
                            if (tmpCommonMstData != null)
                            {
                                _stringValue = tmpCommonMstData.Name;
                            }
                            else
                            {
                                ItemMstData tmpIMItemMstData = senderCombo.SelectedValue as ItemMstData;
                                if (tmpIMItemMstData != null)
                                {
                                    _stringValue = tmpIMItemMstData.BaseData.Name;
                                }
                            }
                        }

                        // The editable ComboBox's inner TextBox is found in the visual tree;
                        // without it nothing changes.
                        var tbx = DataGridHelper.GetVisualChild<TextBox>(senderCombo);
                        if (tbx != null)
                        {
                            senderCombo.SelectedIndex = _selectedIndex;
                            tbx.Text = _stringValue.Trim();
                            // Selecting all the text lets the next keystroke replace the name.
                            tbx.SelectAll();
                        }
                    }
                }
            }
            catch
            { }
        }

        #endregion

        public int TypeId
        {
            get { return typeId; }
            set { typeId = value; }
        }

        public int UCTypeId
        {
            get { return uCTypeId; }
            set { uCTypeId = value; }
        }

        private bool isRequired;
        /// <summary>
        /// A required combo box left without a selection turns light yellow when it loses focus,
        /// the mark the required-field validation gives a field that fails.
        /// </summary>
        public bool IsRequired
        {
            get { return isRequired; }
            set
            {
                // The guard keeps the handler attached at most once; removing it with a new
                // delegate works because delegates compare by target and method.
                if (value && !isRequired)
                    this.LostFocus += new RoutedEventHandler(RequiredComboBox_LostFocus);
                else if (!value && isRequired)
                    this.LostFocus -= new RoutedEventHandler(RequiredComboBox_LostFocus);
                isRequired = value;
            }
        }

        void RequiredComboBox_LostFocus(object sender, RoutedEventArgs e)
        {
            // No selection turns the box light yellow; a selection clears the local background so
            // the style's brush shows again.
            if (this.SelectedIndex == -1)
                this.Background = Brushes.LightYellow;
            else
                this.ClearValue(BackgroundProperty);
        }

        /// <summary>
        /// The member of the items that the editable box shows for the selected item and matches
        /// typed text against (its TextSearch.TextPath).
        /// </summary>
        public string SelectedValueExtendedPath
        {
            get { return TextSearch.GetTextPath(this); }
            set { TextSearch.SetTextPath(this, value); }
        }

        // Entry setting that the screens' markup gives the combo box.
        public bool IsSmartFocus { get; set; }

        /// <summary>
        /// The member of the items that holds the master's value. The views give "MstData", the
        /// item itself: the type-ahead on Enter reads SelectedValue as the master, which it is
        /// while SelectedValuePath stays empty, so this is a plain setting.
        /// </summary>
        public string MstValueMember { get; set; }
    }
}
