/*
 * An editable combo box for master entries that passes typing, key presses and pastes to a
 * type-ahead helper, picked by its Tag: a comma-separated list of group ids goes to the grouped
 * helper, and an empty Tag goes to the plain one. Before each of these, TypeListLoading refreshes
 * TypeIdList and MasterTypeData from TypeId and MasterTypeId, so those two must be set before the
 * user types. Ctrl then N opens the menu screen for TypeId when the role id is 1, and records the
 * ids in static fields.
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
    public class CustomBodyAdvCBWithGroups : ComboBox
    {
        /// <summary>
        /// Refilled from the helper for TypeId at the start of each key-down, text-input and paste
        /// handler, which then skip their work only when the helper returned null.
        /// </summary>
        public List<int> TypeIdList;
        /// <summary>
        /// These three are static, so every instance of this class shares them; they hold the ids
        /// of whichever instance last took Ctrl+N.
        /// </summary>
        public static bool accoountWindowOpened = false;
        public static int typeIdOfComboBox = 0;
        public static int UCTypeIdOfComboBox = 0;
        private MasterComboHelper mch;
        private MasterAdvComboHelper mach;
        /// <summary>
        /// Set when either Ctrl key goes down and cleared by the next key-up, so N opens a screen
        /// only when it is the first key released after Ctrl.
        /// </summary>
        private bool clicked = false;
        public static CustomComboBox selfComboBox = new CustomComboBox();
        private int masterTypeId = 0;
        private int typeId = 0;
        private int uCTypeId = 0;
        private MasterType masterTypeData = MasterType.INVALID;

        public CustomBodyAdvCBWithGroups()
        {
            TypeIdList = new List<int>();
            mch = new MasterComboHelper();
            mach = new MasterAdvComboHelper();

            this.Height = 25;
            IsEditable = true;

            string _FontStyle = LoginUserSession._appFontStyle;
            this.FontSize = LoginUserSession._appFontSize;
            if (LoginUserSession._appFontType != null)
                this.FontFamily = new System.Windows.Media.FontFamily(LoginUserSession._appFontType);

            // Only the exact string "Bold" changes the weight; any other session style keeps the
            // default.
            if (_FontStyle == "Bold")
            {
                this.FontWeight = FontWeights.Bold;
            }

            this.Padding = new System.Windows.Thickness(2, 4, 0, 0);

            this.LostFocus += new RoutedEventHandler(CustomComboBox_LostFocus);
            this.KeyDown += new KeyEventHandler(CustomComboBox_KeyDown);
            this.KeyUp += new KeyEventHandler(CustomComboBox_KeyUp);

            // Preview events reach this control before the ComboBox's own key and text handling,
            // so the helpers see each key and character first.
            this.PreviewKeyDown += new KeyEventHandler(CustomBodyAdvCBWithGroups_PreviewKeyDown);
            this.PreviewTextInput += new TextCompositionEventHandler(CustomBodyAdvCBWithGroups_PreviewTextInput);
            this.PreviewKeyUp += new KeyEventHandler(CustomBodyAdvCBWithGroups_PreviewKeyUp);

            // Pasted text goes through the same refresh and Tag routing as typed text.
            DataObject.AddPastingHandler(this, OnPaste);
        }       

        private void CustomBodyAdvCBWithGroups_PreviewKeyUp(object sender, KeyEventArgs e)
        {
            // Key-up skips the type list refresh and goes to the plain helper whatever the Tag
            // holds.
            mch.ComboBoxPreviewKeyUPEventProcess(sender as ComboBox, e);
        }

        private void CustomComboBox_LostFocus(object sender, RoutedEventArgs e)
        {
            // Typed text that matches no item is cleared when focus leaves, so no text stays
            // behind without a selection.
            if (this.SelectedIndex < 0)
            {
                this.Text = string.Empty;
            }
        }

        private void CustomBodyAdvCBWithGroups_PreviewTextInput(object sender, TextCompositionEventArgs e)
        {
            // Refreshing first means a TypeId or MasterTypeId set since the last key applies to
            // this character.
            this.TypeListLoading();
            if (TypeIdList != null)
            {
                string tagValue = string.Empty;
                ComboBox cboTmp = sender as ComboBox;
                if (cboTmp != null && cboTmp.Tag != null)
                {
                    tagValue = cboTmp.Tag.ToString();
                }

                // A null Tag, or one whose text is empty, sends the character to the plain
                // helper's finance-accounts method with the refreshed MasterTypeData.
                if (!string.IsNullOrEmpty(tagValue))
                {
                    List<long> bindGroupList = new List<long>();
                    // A Tag of "3,7" gives the group list [3, 7]; Convert.ToInt64 throws
                    // FormatException on an empty or non-numeric part, such as the trailing one in
                    // "3,", before any helper runs.
                    string[] splits = tagValue.Split(',');
                    if (splits != null && splits.Count() > 0)
                    {
                        foreach (string group in splits)
                        {
                            bindGroupList.Add(Convert.ToInt64(group));
                        }
                    }
                    mach.ComboBoxPreviewTextInputEventProcess(TypeIdList, sender as ComboBox, e, MasterType.INVENTORY, bindGroupList);
                }
                else
                    mch.ComboBoxPreviewTextInputEventProcessForFinanceAccounts(TypeIdList, sender as ComboBox, e, MasterTypeData);
            }
        }

        private void CustomBodyAdvCBWithGroups_PreviewKeyDown(object sender, KeyEventArgs e)
        {
            this.TypeListLoading();
            if (TypeIdList != null)
            {
                string tagValue = string.Empty;
                ComboBox cboTmp = sender as ComboBox;
                if (cboTmp != null && cboTmp.Tag != null)
                {
                    tagValue = cboTmp.Tag.ToString();
                }

                if (!string.IsNullOrEmpty(tagValue))
                {
                    List<long> bindGroupList = new List<long>();
                    string[] splits = tagValue.Split(',');
                    if (splits != null && splits.Count() > 0)
                    {
                        foreach (string group in splits)
                        {
                            bindGroupList.Add(Convert.ToInt64(group));
                        }
                    }
                    mach.ComboBoxPreviewKeyDownEventProcess(TypeIdList, sender as ComboBox, e, MasterType.INVENTORY, bindGroupList);
                }
                else
                    mch.ComboBoxPreviewKeyDownEventProcessForFinance(TypeIdList, sender as ComboBox, e, MasterTypeData, 0);

            }
        }

        private void OnPaste(object sender, DataObjectPastingEventArgs e)
        {
            this.TypeListLoading();
            if (TypeIdList != null)
            {
                string tagValue = string.Empty;
                ComboBox cboTmp = sender as ComboBox;
                if (cboTmp != null && cboTmp.Tag != null)
                {
                    tagValue = cboTmp.Tag.ToString();
                }

                if (!string.IsNullOrEmpty(tagValue))
                {
                    List<long> bindGroupList = new List<long>();
                    string[] splits = tagValue.Split(',');
                    if (splits != null && splits.Count() > 0)
                    {
                        foreach (string group in splits)
                        {
                            bindGroupList.Add(Convert.ToInt64(group));
                        }
                    }
                    // The grouped paste passes the refreshed MasterTypeData, where grouped typing
                    // and key-down pass MasterType.INVENTORY.
                    mach.ComboBoxPastingTextByParentIdInputEventProcess(TypeIdList, sender as ComboBox, e, MasterTypeData, bindGroupList);
                }
                else
                    mch.ComboBoxPastingTextInputEventProcess(TypeIdList, sender as ComboBox, e, MasterTypeData, new CommonMstData());
            }
        }

        private void CustomComboBox_KeyUp(object sender, KeyEventArgs e)
        {
            if (clicked)
            {
                // Only the N key-up after Ctrl opens the screen; any key-up, N or not, clears the
                // flag.
                if (e.Key == Key.N)
                {
                    this.AccountsMasterWindowOpen(sender as CustomComboBox);
                    // These flags are set after the opening call even when its role or TypeId
                    // checks opened nothing.
                    LoginUserSession.openParentWindow = true;
                    CustomBodyAdvCBWithGroups.selfComboBox = sender as CustomComboBox;
                    CustomBodyAdvCBWithGroups.accoountWindowOpened = true;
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
            // Needs role id 1, a passing server validation and a positive TypeId; otherwise
            // nothing happens.
            if (LoginUserSession._userRoleId == 1 && new ModeHelper().GetServerValidation())
            {
                if (this.TypeId > 0)
                {
                    int _typeID = 0;
                    // The static ids are recorded before the menu lookup, so they change even when
                    // no menu item matches.
                    typeIdOfComboBox = this.TypeId;
                    UCTypeIdOfComboBox = this.UCTypeId;

                    // TypeIds below 1001 or from 1009 to 1099 map to menu 1002: 1050 and 500 give
                    // 1002, while 1005 and 1100 stay as they are.
                    if (((this.TypeId >= 1009 && this.TypeId < 1100) || this.TypeId < 1001)) _typeID = 1002;
                    else _typeID = this.TypeId;

                    // The first menu item with that id is used; with none, no screen opens.
                    List<LandevelMenuItemData> lstLandevelMenuItmData = LoginUserSession._LandevelMenuItemDataList.Where(x => x.MenuItemId.Equals(_typeID)).ToList();

                    if (lstLandevelMenuItmData != null && lstLandevelMenuItmData.Count > 0)
                    {
                        LandevelMenuItemData landevelMenuItemData = lstLandevelMenuItmData[0];
                        MainWindowPanelHelper menuHelper = new MainWindowPanelHelper();
                        MainWindowPanel objMainWin = menuHelper.GetMainWindow();
                        if (objMainWin != null)
                        {
                            menuHelper.AssignScreenByGivenMenu(objMainWin, landevelMenuItemData.MenuItemId);
                            // Once the screen is assigned, the minimize container and main menu
                            // are disabled; nothing in this class turns them back on.
                            objMainWin.MinimizeContainer.IsEnabled = false;
                            objMainWin.MainMenu.IsEnabled = false;
                        }
                    }
                }
            }
        }

        public void TypeListLoading()
        {
            // With MasterTypeId 5 and no enum member of value 5, the loop ends without a match and
            // MasterTypeData keeps whatever it held, INVALID at first.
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
        /// TypeListLoading overwrites this on every key-down, text input and paste when an enum
        /// member matches MasterTypeId, so an outside value lasts only until the next such event.
        /// </summary>
        public MasterType MasterTypeData
        {
            get { return masterTypeData; }
            set { masterTypeData = value; }
        }
    }
}
