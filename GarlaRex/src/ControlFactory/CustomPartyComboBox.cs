/*
 * An editable combo box for choosing party or other master records, with shortcuts into the
 * matching master screens. The KeyDown and KeyUp handlers track Ctrl+N through the clicked flag.
 * On N's key-up the combo opens the master screen for TypeId if the server check and the user's
 * menu rights allow it, and records itself and its type ids in public static fields. A context
 * menu, rebuilt each time ComboTypeId is set, offers Edit and Ledger actions on the selected
 * PartyMstData or CommonMstData item. Enter rewrites the edit text with the selected master's
 * name, and leaving the box with nothing selected clears the text.
 */
using GarlaRex.Helpers;
using TalleTor;
using TalleTor.Constants;
using TalleTor.DataModel;
using TalleTor.Helpers;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media;
using System.Xml.Linq;

namespace GarlaRex.ControlFactory
{
    public class CustomPartyComboBox : ComboBox
    {
        private ListHelper lh;
        DataConnHelper dch;
        /// <summary>
        /// Set by a Ctrl key-down. It is cleared by a key-down of anything other than Ctrl or
        /// Ctrl+N, or by N's key-up once the shortcut has fired. KeyUp opens the master screen only
        /// while it is set.
        /// </summary>
        private bool clicked = false;
        /// <summary>
        /// Set to true, together with selfComboBox, each time Ctrl+N is handled on any instance;
        /// nothing in this class sets it back to false.
        /// </summary>
        public static bool accoountWindowOpened = false;
        /// <summary>
        /// Copies of TypeId and UCTypeId taken by MasterWindowOpen before TypeId is remapped, so
        /// they keep the combo's own value: a TypeId of 1050 stays 1050 here while the property
        /// becomes 1002.
        /// </summary>
        public static int typeIdOfComboBox = 0;
        public static int UCTypeIdOfComboBox = 0;
        private int typeId = 0;
        private int uCTypeId = 0;
        private int comboTypeId = 0;

        /// <summary>
        /// Built by the static initializer, which runs the full constructor (style load, session
        /// fonts, context menu) when the type is first used; KeyUp replaces it with the combo that
        /// handled Ctrl+N.
        /// </summary>
        public static CustomPartyComboBox selfComboBox = new CustomPartyComboBox();

        public CustomPartyComboBox()
        {
            // A new dictionary is loaded from the resource assembly for every combo, and its
            // ComboBoxStyle entry becomes this control's style.
            ResourceDictionary MyStyle = new ResourceDictionary();
            MyStyle.Source = new Uri("pack://application:,,,/LandevelResourcesLib;component/Resources/CustomStyle.xaml", UriKind.RelativeOrAbsolute);
            this.Style = (Style)MyStyle["ComboBoxStyle"];
            this.Height = 25;
            this.Width = 150;
            IsEditable = true;
            this.FontSize = 12;
            this.LostFocus += new RoutedEventHandler(CustomComboBox_LostFocus);
            this.Padding = new Thickness(2, 4, 0, 0);
            string appStyle = LoginUserSession._appFontStyle;
            // Replaces the 12 set above with the session font size, used as it comes with no range
            // check.
            this.FontSize = LoginUserSession._appFontSize;
            this.FontFamily = new System.Windows.Media.FontFamily(LoginUserSession._appFontType);

            if (appStyle == "Bold")
            {
                this.FontWeight = FontWeights.Bold;
            }

            this.KeyDown += CustomComboBox_KeyDown;
            this.KeyUp += new KeyEventHandler(CustomComboBox_KeyUp);
            this.PreviewKeyUp += new KeyEventHandler(CustomPartyComboBox_PreviewKeyUp);

            // lh has to exist before GetContextMenu runs, because building the menu asks it for
            // the ledger menu entry.
            lh = new ListHelper();
            dch = new DataConnHelper();
            GetContextMenu();
        }

        private void CustomPartyComboBox_PreviewKeyUp(object sender, KeyEventArgs e)
        {
            // Runs the Enter handling on the tunnelling key-up, before the bubbling KeyUp that
            // handles Ctrl+N.
            ComboMastersPreviewKeyUPForAuto(sender as ComboBox, e);
        }

        void CustomComboBox_KeyUp(object sender, KeyEventArgs e)
        {
            // Example: Ctrl down sets clicked, N down with Ctrl held leaves it set, and N up here
            // opens the screen; pressing N without Ctrl clears clicked on key-down, so nothing
            // opens.
            if (clicked)
            {
                if (e.Key == Key.N)
                {
                     AccountsMasterWindowOpen(sender as CustomPartyComboBox);
                     // These flags and selfComboBox are set whenever the shortcut fires, whether
                     // or not AccountsMasterWindowOpen actually opened a screen.
                     LoginUserSession.openParentWindow = true;
                     selfComboBox = sender as CustomPartyComboBox;
                     accoountWindowOpened = true;
                     // Reset after N; any other key clears clicked on key down.
                     clicked = false;
                }
            }
        }

        void CustomComboBox_KeyDown(object sender, KeyEventArgs e)
        {
            // Either Ctrl key arms the shortcut; any other key, or N without Ctrl, disarms it.
            if (e.Key == Key.LeftCtrl || e.Key == Key.RightCtrl)
            {
                clicked = true;
            }
            else if (e.Key != Key.N || (Keyboard.Modifiers & ModifierKeys.Control) == 0)
            {
                clicked = false;
            }
        }

        /// <summary>
        /// Both branches need ModeHelper().GetServerValidation() to return true and TypeId to be
        /// positive. Role 1 opens the screen with no further check. Any other role needs TypeId's
        /// entry in the session menu list with CanView and CanSave both equal to IsAvailable. The
        /// two role tests exclude each other, so at most one branch runs.
        /// </summary>
        private void AccountsMasterWindowOpen(CustomPartyComboBox customCombo)
        {
            //only adminwise   - user validation    Server mode - validation
            if ((LoginUserSession._userRoleId == 1) && (new ModeHelper().GetServerValidation()))
            {
                if(TypeId > 0)
                {
                   MasterWindowOpen();
                }
            }

            //not adminwise -   user validation   Server mode - validation
            if ((LoginUserSession._userRoleId != 1) && (new ModeHelper().GetServerValidation()))
            {
                if(TypeId>0)
                {
                    // The first entry whose MenuItemId equals TypeId decides; with no such entry
                    // the screen stays closed.
                    List<LandevelMenuItemData> fmItems = LoginUserSession._LandevelMenuItemDataList.Where(x => x.MenuItemId.Equals(TypeId)).ToList();
                    if (fmItems != null && fmItems.Count > 0)
                    {
                        LandevelMenuItemData fmData = fmItems[0];
                        if ((fmData.CanView == (int)LandevelEnums.UserRightsMenuItemLevelId.IsAvailable) && (fmData.CanSave == (int)LandevelEnums.UserRightsMenuItemLevelId.IsAvailable))
                        {
                            MasterWindowOpen();
                        }
                    }
                }
            }
        }

        private void MasterWindowOpen()
        {
            typeIdOfComboBox = TypeId;
            UCTypeIdOfComboBox = UCTypeId;
            // Ids 1009 through 1099 are folded onto 1002, and this overwrites the TypeId property
            // itself, so the combo reports 1002 from then on; for example, 1050 becomes 1002.
            if (TypeId > 1008 && TypeId < 1100)
                TypeId = 1002;
            // Takes the first menu entry for the possibly remapped TypeId; the session list must
            // contain one, or indexing [0] throws ArgumentOutOfRangeException.
            LandevelMenuItemData fmData = LoginUserSession._LandevelMenuItemDataList.Where(x => x.MenuItemId.Equals(TypeId)).ToList()[0];
            MainWindowPanelHelper mwp = new MainWindowPanelHelper();
            MainWindowPanel mp = mwp.GetMainWindow();
            // With no main window found, no screen is assigned and the menus stay enabled.
            if (mp != null)
            {
                mwp.AssignScreenByGivenMenu(mp, fmData.MenuItemId);
                // The minimize container and main menu are disabled after the screen is assigned;
                // nothing in this class enables them again.
                mp.MinimizeContainer.IsEnabled = false;
                mp.MainMenu.IsEnabled = false;
            }
        }

        void CustomComboBox_LostFocus(object sender, RoutedEventArgs e)
        {
            // Free text that did not select an item is discarded when focus leaves the box.
            if (this.SelectedIndex < 0)
            {
                Text = String.Empty;
            }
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

        public int ComboTypeId
        {
            get { return comboTypeId; }
            // Every assignment, even of the same value, drops the current menu and rebuilds it,
            // since GetContextMenu branches on this value.
            set { comboTypeId = value; this.ContextMenu = null; GetContextMenu(); }
        }

        /// <summary>
        /// Builds a fresh menu on each call. For ComboTypeId 5, Edit appears only if at least one
        /// group id in PartiesGroupWithCashBankODAccounts has an entry in the session menu list.
        /// For any other value, including the constructor's 0, Edit is always added. Ledger is
        /// added when the trial balance and ledger menu entry comes back with a positive
        /// MenuItemId.
        /// </summary>
        private void GetContextMenu()
        {
            ContextMenu cm = new ContextMenu();
            List<LandevelMenuItemData> fmList = new List<LandevelMenuItemData>();
            LandevelMenuItemData fmData;

            if (ComboTypeId == 5) //party
            {
                List<int> mstGroupIdList = new MstTypeGroup().PartiesGroupWithCashBankODAccounts;

                foreach (int groupTypeId in mstGroupIdList)
                {
                    LandevelMenuItemData fData = GetMstTypeId(groupTypeId);
                    if (fData != null)
                    {
                        fmList.Add(fData);
                    }
                }

                if (fmList.Count > 0)
                {
                    MenuItem mi = new MenuItem() { Header = "Edit" };
                    mi.Click += miModify_Click;                   
                    cm.Items.Add(mi);
                }
            }
            else
            {
                MenuItem mi = new MenuItem() { Header = "Edit" };
                mi.Click += miModify_Click;
                cm.Items.Add(mi);
            }
                            
            fmData = lh.GetLandevelMenuItemData(LandevelEnums.MenuItemId.TrialBalanceAndLedgerReport);
            if (fmData != null && fmData.MenuItemId > 0)
            {
                MenuItem mi = new MenuItem() { Header = "Ledger" };
                mi.Click += miLedger_Click;
                cm.Items.Add(mi);
            }

            // The menu is assigned only when it has items, so a type 5 combo with no matching
            // group and no ledger entry ends up with no context menu after ComboTypeId's setter
            // cleared it.
            if (cm.HasItems)
            {
                this.ContextMenu = cm;
                this.ContextMenu.Background = new SolidColorBrush(Colors.LightYellow);
            }
        }
        /// <summary>
        /// Returns the first session menu entry with this MenuItemId, or null for a zero, negative
        /// or unmatched id.
        /// </summary>
        public LandevelMenuItemData GetMstTypeId(int typeId)
        {
            if (typeId > 0)
            {
                List<LandevelMenuItemData> fmtypeId = LoginUserSession._LandevelMenuItemDataList.Where(x => x.MenuItemId.Equals(typeId)).ToList();
                if (fmtypeId != null && fmtypeId.Count > 0)
                {
                    return fmtypeId[0];
                }
            }

            return null;
        }

        /// <summary>
        /// Acts only on a selected item. The name comes from PartyMstData.BaseData.Name, else from
        /// CommonMstData.Name; any other item type, or an empty name, does nothing. The name is
        /// placed in the ledger menu entry's Tag before AssignScreenToContentPanel is called with
        /// that entry's MenuItemId.
        /// </summary>
        void miLedger_Click(object sender, RoutedEventArgs e)
        {
            if (this.SelectedItem != null && this.SelectedIndex > -1)
            {
                string name = string.Empty;
                PartyMstData partyMstData = this.SelectedItem as PartyMstData;
                CommonMstData commonMstData = new CommonMstData();
                if (partyMstData != null)
                {
                    name = partyMstData.BaseData.Name;
                }
                else
                {
                    commonMstData = this.SelectedItem as CommonMstData;
                    if (commonMstData != null)
                        name = commonMstData.Name;
                }

                if (!string.IsNullOrEmpty(name))
                {
                    LandevelMenuItemData fmi = new ListHelper().GetLandevelMenuItemData(LandevelEnums.MenuItemId.TrialBalanceAndLedgerReport);
                    fmi.Tag = name;
                    new MainWindowPanelHelper().AssignScreenToContentPanel(fmi.MenuItemId);
                }
            }
        }

        /// <summary>
        /// Picks the selected item's id the way miLedger_Click picks the name. For a PartyMstData
        /// the menu entry is looked up by the combo's TypeId. For a CommonMstData it is looked up
        /// by the item's own TypeId, which then stays on this combo.
        /// </summary>
        void miModify_Click(object sender, RoutedEventArgs e)
        {
            if (this.SelectedItem != null && this.SelectedIndex > -1)
            {
                long id = 0;
                PartyMstData partyMstData = this.SelectedItem as PartyMstData;
                CommonMstData commonMstData = new CommonMstData();
                if (partyMstData != null)
                {
                    id = partyMstData.BaseData.Id;
                }
                else
                {
                    commonMstData = this.SelectedItem as CommonMstData;
                    if (commonMstData != null)
                    {
                        id = commonMstData.Id;

                        // This also overwrites the TypeId backing field.
                        typeId = commonMstData.TypeId;
                    }
                }

                // A zero or negative id, or an item of neither type, leaves every menu entry
                // untouched.
                if (id > 0)
                {
                    LandevelMenuItemData fmi = new ListHelper().GetLandevelMenuItemData(typeId);
                    fmi.Tag = id;
                }
            }
        }
        /// <summary>
        /// Fetches the rights rows for all transaction menu items of the current role from the
        /// UserRightsTransactions procedure. It then copies onto a new object the attributes of
        /// each row whose MenuItemId equals the argument. A null or empty reply, or no matching
        /// row, returns the object with its defaults. If several rows match, later rows overwrite
        /// earlier ones attribute by attribute.
        /// </summary>
        public UserRightsTransactionsData GetUserRightsData(int MenuItemId)
        {
            UserRightsTransactionsData urtData = new UserRightsTransactionsData();
            XElement xlmq = GetFilterXElementForMenuItemType((int)LandevelEnums.MstMenuItemType.AnyTransaction);
            string reTR = dch.GetResultFromDataBase(LandevelEnums.SPName.UserRightsTransactions.ToString(), xlmq, LandevelEnums.TransType.ComboAddExcangeBtn.ToString());
            if (!string.IsNullOrEmpty(reTR))
            {
                XElement retElement = XElement.Parse(reTR);
                foreach (XElement xlm in retElement.Elements())
                {
                    // Every child element of the reply must carry a MenuItemId attribute that
                    // parses as Int32.
                    if (MenuItemId == Convert.ToInt32(xlm.Attribute("MenuItemId").Value))
                    {
                        if (xlm.Attribute("SubModule") != null)
                        {
                            urtData.SubModule = xlm.Attribute("SubModule").Value;
                        }

                        if (xlm.Attribute("CanView") != null)
                        {
                            // Flags arrive as integer strings: "1" gives true, "0" false, and any
                            // other non-zero integer also true; a missing attribute leaves the
                            // default.
                            urtData.View = Convert.ToBoolean(Convert.ToInt32(xlm.Attribute("CanView").Value));
                        }

                        if (xlm.Attribute("CanSave") != null)
                        {
                            urtData.Save = Convert.ToBoolean(Convert.ToInt32(xlm.Attribute("CanSave").Value));
                        }

                        if (xlm.Attribute("CanEdit") != null)
                        {
                            urtData.Edit = Convert.ToBoolean(Convert.ToInt32(xlm.Attribute("CanEdit").Value));
                        }
                    }
                }
            }

            return urtData;
        }
        /// <summary>
        /// Produces &lt;URData&gt;&lt;UR MenuItemTypeId="…" UserRoleId="…"/&gt;&lt;/URData&gt;,
        /// with the role taken from the login session.
        /// </summary>
        private XElement GetFilterXElementForMenuItemType(int menuItemTypeId)
        {
            XElement xelemFilter = new XElement("URData",
                new XElement("UR",
                        new XAttribute("MenuItemTypeId", menuItemTypeId),
                        new XAttribute("UserRoleId", LoginUserSession._userRoleId)));

            return xelemFilter;
        }

        /// <summary>
        /// Works on any ComboBox. On Return it reads the selected value as PartyMstData,
        /// CommonMstData or ItemMstData, in that order. It restores the selected index, writes that
        /// master's trimmed name into the combo's inner TextBox and selects all of it. Other keys
        /// do nothing.
        /// </summary>
        public void ComboMastersPreviewKeyUPForAuto(ComboBox senderCB, KeyEventArgs e)
        {
            // Any exception here is swallowed, so a failure just stops the update at the step that
            // threw.
            try
            {
                if(e.Key == Key.Return)
                {
                    int indx = 0;
                    string text = string.Empty;
                    ComboBox comboBox = senderCB;
                    if (comboBox != null)
                    {
                        indx = comboBox.SelectedIndex;
                        // With no selection, or a value of none of the three types, text stays
                        // empty and Enter clears the edit box.
                        PartyMstData partyMstData = comboBox.SelectedValue as PartyMstData;

                        if (partyMstData != null)
                        {
                            text = partyMstData.BaseData.Name;
                        }
                        else
                        {
                            CommonMstData commonMstData = comboBox.SelectedValue as CommonMstData;

                            if (commonMstData != null)
                            {
                                text = commonMstData.Name;
                            }
                            else
                            {
                                ItemMstData itemMstData = comboBox.SelectedValue as ItemMstData;
                                if (itemMstData != null)
                                {
                                    text = itemMstData.BaseData.Name;
                                }
                            }
                        }

                        // Looks for the TextBox in the combo's visual tree; if none is found,
                        // neither the index nor the text is touched.
                        TextBox textBox = DataGridHelper.GetVisualChild<TextBox>(comboBox);
                        if (textBox != null)
                        {
                            comboBox.SelectedIndex = indx;
                            textBox.Text = text.Trim();
                            textBox.SelectAll();
                        }
                    }
                }
            }
            catch
            {
            }
        }

        /// <summary>
        /// The member of the items that holds the master's value. The views give "MstData", the
        /// item itself: the type-ahead on Enter reads SelectedValue as the master, which it is
        /// while SelectedValuePath stays empty, so this is a plain setting.
        /// </summary>
        public string MstValueMember { get; set; }
    }
}
