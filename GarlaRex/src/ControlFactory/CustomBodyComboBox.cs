/*
 * An editable combo box for master entries that sends each typed character, key press and paste to
 * the finance-accounts type-ahead methods of a helper, after refreshing TypeIdList and
 * MasterTypeData from TypeId and MasterTypeId. Those two properties therefore need setting before
 * the user types. Ctrl then N opens the menu screen for TypeId when the user has role id 1, and
 * records the ids in static fields shared by all instances.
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
    public class CustomBodyComboBox : ComboBox
    {
        /// <summary>
        /// Replaced by the helper's list for TypeId before each key-down, text input and paste; a
        /// null list from the helper makes that handler skip processing.
        /// </summary>
        public List<int> TypeIdList;
        /// <summary>
        /// Static, so one value for all instances: the ids of the instance that last took Ctrl+N.
        /// </summary>
        public static bool accoountWindowOpened = false;
        public static int typeIdOfComboBox = 0;
        public static int UCTypeIdOfComboBox = 0;
        private MasterComboHelper mch;
        /// <summary>
        /// True from a Ctrl key-down until the next key-up of any key.
        /// </summary>
        private bool clicked = false;
        public static CustomComboBox selfComboBox = new CustomComboBox();
        private int masterTypeId = 0;
        private int typeId = 0;
        private int uCTypeId = 0;
        /// <summary>
        /// INVALID until a TypeListLoading call finds an enum member whose value equals
        /// MasterTypeId.
        /// </summary>
        private MasterType masterTypeData = MasterType.INVALID;

        public CustomBodyComboBox()
        {
            TypeIdList = new List<int>();
            mch = new MasterComboHelper();

            this.Height = 25;
            IsEditable = true;

            string _FontStyle = LoginUserSession._appFontStyle;
            this.FontSize = LoginUserSession._appFontSize;
            if (LoginUserSession._appFontType != null)
                this.FontFamily = new System.Windows.Media.FontFamily(LoginUserSession._appFontType);

            // Only the exact style "Bold" sets a weight; other styles keep the default.
            if (_FontStyle == "Bold")
            {
                this.FontWeight = FontWeights.Bold;
            }

            this.Padding = new System.Windows.Thickness(2, 4, 0, 0);

            this.LostFocus += new RoutedEventHandler(CustomComboBox_LostFocus);
            this.KeyDown += new KeyEventHandler(CustomComboBox_KeyDown);
            this.KeyUp += new KeyEventHandler(CustomComboBox_KeyUp);

            this.PreviewKeyDown += new KeyEventHandler(CustomBodyComboBox_PreviewKeyDown);
            this.PreviewTextInput += new TextCompositionEventHandler(CustomBodyComboBox_PreviewTextInput);
            this.PreviewKeyUp += new KeyEventHandler(CustomBodyComboBox_PreviewKeyUp);

            // Pasted text is handed to the helper like typed text, after the same refresh.
            DataObject.AddPastingHandler(this, OnPaste);
        }

        private void CustomBodyComboBox_PreviewKeyUp(object sender, KeyEventArgs e)
        {
            // Key-up goes to the helper without refreshing the type list.
            mch.ComboBoxPreviewKeyUPEventProcess(sender as ComboBox, e);
        }

        private void CustomComboBox_LostFocus(object sender, RoutedEventArgs e)
        {
            // Leaving the box with no selected item wipes any unmatched typed text.
            if (this.SelectedIndex < 0)
            {
                this.Text = string.Empty;
            }
        }

        private void CustomBodyComboBox_PreviewTextInput(object sender, TextCompositionEventArgs e)
        {
            this.TypeListLoading();
            if (TypeIdList != null)
            {
                mch.ComboBoxPreviewTextInputEventProcessForFinanceAccounts(TypeIdList, sender as ComboBox, e, MasterTypeData);
            }
        }

        private void CustomBodyComboBox_PreviewKeyDown(object sender, KeyEventArgs e)
        {
            this.TypeListLoading();
            if (TypeIdList != null)
            {
                mch.ComboBoxPreviewKeyDownEventProcessForFinance(TypeIdList, sender as ComboBox, e, MasterTypeData, 0); 
            }
        }

        private void OnPaste(object sender, DataObjectPastingEventArgs e)
        {
            this.TypeListLoading();
            if (TypeIdList != null)
            {
                mch.ComboBoxPastingTextInputEventProcess(TypeIdList, sender as ComboBox, e, MasterTypeData, new CommonMstData());
            }
        }

        private void CustomComboBox_KeyUp(object sender, KeyEventArgs e)
        {
            // N opens the screen only as the first key released after Ctrl; any key-up clears the
            // flag.
            if (clicked)
            {
                if (e.Key == Key.N)
                {
                    this.AccountsMasterWindowOpen(sender as CustomComboBox);
                    LoginUserSession.openParentWindow = true;
                    CustomBodyComboBox.selfComboBox = sender as CustomComboBox;
                    CustomBodyComboBox.accoountWindowOpened = true;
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
            // Opens nothing unless the role id is 1, server validation passes and TypeId is
            // positive.
            if (LoginUserSession._userRoleId == 1 && new ModeHelper().GetServerValidation())
            {
                if (this.TypeId > 0)
                {
                    int _typeID = 0;
                    // Ids are stored before the lookup, even if no menu item then matches.
                    typeIdOfComboBox = this.TypeId;
                    UCTypeIdOfComboBox = this.UCTypeId;

                    // For example, TypeId 1020 or 800 opens menu 1002, while TypeId 1003 or 1200
                    // opens its own id.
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
                            // The main menu and minimize container stay disabled after this; this
                            // class does not re-enable them.
                            menuHelper.AssignScreenByGivenMenu(objMainWin, landevelMenuItemData.MenuItemId);
                            objMainWin.MinimizeContainer.IsEnabled = false;
                            objMainWin.MainMenu.IsEnabled = false;
                        }
                    }
                }
            }
        }

        public void TypeListLoading()
        {
            // Enum values are compared as integers; with no match MasterTypeData keeps its earlier
            // value.
            this.TypeIdList = mch.GetTypeIdList(this.TypeId);
            foreach (MasterType masterType in Enum.GetValues(typeof(MasterType)))
            {
                if (Convert.ToInt32(masterType) == this.MasterTypeId)
                {
                    this.MasterTypeData = masterType;
                    break;
                }
            }
        }

        public int MasterTypeId
        {
            get { return masterTypeId; }
            set { masterTypeId = value; }
        }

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

        /// <summary>
        /// Overwritten by TypeListLoading on each key-down, text input and paste when an enum
        /// member matches MasterTypeId.
        /// </summary>
        public MasterType MasterTypeData
        {
            get { return masterTypeData; }
            set { masterTypeData = value; }
        }
    }
}
