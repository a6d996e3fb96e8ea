/*
 * Lets a user pick, for one master-configuration row passed in as an object, which account groups
 * apply and which default value to use. The constructor binds the row and fills the default-value
 * combo from the row's stored groups, from enum values or from masters in those groups, then wraps
 * the control in an Ok/Cancel window. When the group combo loads, it rebuilds the group list,
 * re-ticks the stored selections by Id and writes their names into a comma-joined string on the
 * row. Ticking or unticking a group updates currentCheckedGroupList, that string and the
 * default-value choices. For master-backed rows, typing and Backspace in the default-value combo
 * query masters in the ticked groups by prefix.
 */
using DevExpress.Xpf.Core;
using GarlaRex;
using GarlaRex.ControlFactory;
using PrivoLia;
using GarlaRex.Helpers;
using TalleTor.Constants;
using TalleTor.DataModel;
using TalleTor.FusilEnums;
using TalleTor.Helpers;
using RalbeFen.Masters;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media;
using ListHelper = TalleTor.Helpers.ListHelper;
using MessageType = TalleTor.LandevelEnums.MessageType;

namespace RalbeFen
{
    /// <summary>
    /// Interaction logic for GroupAndDefValueConfigWindowUC.xaml
    /// </summary>
    public partial class GroupAndDefValueConfigWindowUC : UserControl
    {
        //Declarations
        public CustomWindow _cwin;
        string defaultString = string.Empty;
        int index = -1;
        private MSGHelper msh;
        private ListHelper lh;
        private TextBox txtbox;
        MasterComboHelper mch;
        private object _obj;
        List<CommonMstData> allMastersList;
        private ConfigurationHelper ch;
        private MstHelper mh;
        ListHelperForEnum lhe;
        List<CommonMstData> ClassList;
        public ObservableCollection<MasterConfigurationData> screenConfigHeaderDataSource;
        /// <summary>
        /// The row being edited, cast from the constructor argument; only the group combo's Loaded
        /// handler checks it for null, and every other handler uses it directly.
        /// </summary>
        public MasterConfigurationData data;
        /// <summary>
        /// Groups currently ticked in the group combo. Loading rebuilds it, Checked adds to it and
        /// Unchecked filters it by name. It is passed to every master query that fills the
        /// default-value combo.
        /// </summary>
        public List<SectionSelectionCommonMstData> currentCheckedGroupList = new List<SectionSelectionCommonMstData>();
        //Constructor
        public GroupAndDefValueConfigWindowUC(object obj)
        {
            InitializeComponent();
            _obj = obj;
            msh = new MSGHelper();
            lh = new ListHelper();
            ch = new ConfigurationHelper();
            mh = new MstHelper();
            lhe = new ListHelperForEnum();
            // The argument must be a MasterConfigurationData; otherwise data is null and the
            // ColumnName check below throws.
            data = _obj as MasterConfigurationData;
            mch = new MasterComboHelper();
            wpgroupvalue.DataContext = data;
            txtGV.Padding = new Thickness(0);
            comboGroupValue.Loaded += comboGroupValue_Loaded;

            // There are three sources for the default choices: the stored groups themselves for
            // the "Group" column, the full enum list for the three enum master types, and
            // otherwise masters belonging to the stored groups.
            List<CommonMstData> DFL = new List<CommonMstData>();
            if (data.ColumnName.Equals("Group"))
            {
                DFL = PrepareGroupDefaultvalueList(data.HeaderSelectedAccountGroupsList);
            }
            else if (data.TypeId.Equals((int)MasterType.ENUM) || data.TypeId.Equals((int)MasterType.EnumDB) || data.TypeId.Equals((int)MasterType.EnumDBPrimaryID))
            {
                DFL = new ListHelperForEnum().GetTotalEnumList(data.TypeId);
            }
            else
            {
                DFL = PrepareMstDefaultvalueList(data.HeaderSelectedAccountGroupsList);
                // Prefix search on typing and Backspace is wired only in this branch; Group and
                // enum rows keep the combo's built-in editing.
                comboDefaultValue.PreviewTextInput += comboDefaultValue_PreviewTextInput;
                comboDefaultValue.PreviewKeyDown += comboDefaultValue_PreviewKeyDown;
            }
            comboDefaultValue.ItemsSource = DFL;
            if (data.CommonMst != null && data.CommonMst.Id > 0)
            {
                // A stored default is replaced by the entry with the same Id from DFL, so the row
                // refers to an item that is actually in the combo's ItemsSource.
                data.CommonMst = lh.GetCommonMstDataByGivenList(data.CommonMst.Id, DFL);
            }
            // The control hosts itself in a CustomWindow with Ok and Cancel buttons, sized 380 by
            // 400.
            _cwin = new CustomWindow(this, "Ok", "Cancel", "GroupValue And DefaultValue");
            _cwin.Width = 380;
            _cwin.Height = 400;
        }
        //Group combo Loaded
        private void comboGroupValue_Loaded(object sender, RoutedEventArgs e)
        {
            try
            {
                ComboBox cb = sender as ComboBox;
                if (cb != null)
                {
                    if (data != null)
                    {
                        List<CommonMstData> datalist = new List<CommonMstData> { };
                        // Parties rows look up account groups under the parties group type; every
                        // other row uses its own TypeId.
                        if (data.TypeId.Equals((int)MasterType.Parties))
                        {
                            datalist = lh.GetTop50MastersFromDataBase((int)new MstTypeGroup().PartiesGroup, (MasterType.AccountGroup));
                        }
                        else
                            datalist = lh.GetTop50MastersFromDataBase(data.TypeId, (MasterType.AccountGroup));
                        // The list is cleared and refilled on every Loaded event. Fresh
                        // SectionSelectionCommonMstData objects therefore replace earlier ones,
                        // and their ticks are re-derived from HeaderSelectedAccountGroupsList.
                        data.HeaderAccountGroupsList.Clear();
                        foreach (CommonMstData dt in datalist)
                        {
                            SectionSelectionCommonMstData sm = new SectionSelectionCommonMstData(dt.Id, dt.Name);
                            data.HeaderAccountGroupsList.Add(sm);
                        }
                        // SetCurrentSelectedList marks matching items Selected and resets
                        // currentCheckedGroupList; PrepareSelectedString then writes their names
                        // into GVSelected.
                        SetCurrentSelectedList(data.HeaderAccountGroupsList);
                        PrepareSelectedString(currentCheckedGroupList);
                        cb.ItemsSource = data.HeaderAccountGroupsList;
                        // Group selection is locked for DirectClose, Fileupload and Printing
                        // configurations, and for Datewise ones unless the row is a Product. The
                        // list and string above are still filled, so the stored selection stays
                        // visible.
                        if (data.ConfigTypeId == (int)MasterConfigTypes.DirectClose || (data.ConfigTypeId == (int)MasterConfigTypes.Datewise && data.TypeId != (int)MasterType.Product) ||
                            data.ConfigTypeId == (int)MasterConfigTypes.Fileupload || data.ConfigTypeId == (int)MasterConfigTypes.Printing)
                        {
                            cb.IsEnabled = false;
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                // Load errors are shown in a message box instead of propagating.
                msh.MessageBox(MessageType.Error, ex.Message);

            }
        }
        //Check events
        private void chbxDefaultGroupValue_Checked(object sender, RoutedEventArgs e)
        {
            CheckBox chbx = sender as CheckBox;
            if (chbx != null)
            {
                SectionSelectionCommonMstData cm = chbx.DataContext as SectionSelectionCommonMstData;
                if (cm != null)
                {
                    // The name is prepended to GVSelected instead of the whole string being
                    // rebuilt, so ticking A and then B gives "B,A".
                    currentCheckedGroupList.Add(cm);
                    AssignGivenStringvalue(cm.Name);
                    // Choices are recomputed from the ticked groups. For the Group column they are
                    // the ticked groups themselves, falling back to all groups of the type when
                    // none is ticked; for any other column they are masters in the ticked groups.
                    if(data.ColumnName.Equals("Group"))
                      comboDefaultValue.ItemsSource = PrepareGroupDefaultvalueList(currentCheckedGroupList);
                    else
                        comboDefaultValue.ItemsSource = PrepareMstDefaultvalueList(currentCheckedGroupList);
                }
            }
        }
        private void chbxDefaultGroupValue_Unchecked(object sender, RoutedEventArgs e)
        {
            CheckBox chbx = sender as CheckBox;
            if (chbx != null)
            {
                SectionSelectionCommonMstData cm = chbx.DataContext as SectionSelectionCommonMstData;
                if (cm != null)
                {
                    // Removal is by Name, so every ticked entry with that name is dropped. The
                    // string is then rebuilt in full from what remains.
                    currentCheckedGroupList = currentCheckedGroupList.Where(x => x.Name != cm.Name).ToList();
                    PrepareSelectedString(currentCheckedGroupList);
                    if (data.ColumnName.Equals("Group"))
                        comboDefaultValue.ItemsSource = PrepareGroupDefaultvalueList(currentCheckedGroupList);
                    else
                        comboDefaultValue.ItemsSource = PrepareMstDefaultvalueList(currentCheckedGroupList);
                }
            }
        }
        //MouseLeave MouseEnter Changed
        private void chbxDefaultGroupValue_MouseLeave(object sender, MouseEventArgs e)
        {
            CheckBox chbx = sender as CheckBox;
            if (chbx != null)
            {
                // Restores the normal colours when the pointer leaves.
                chbx.Background = Brushes.White;
                chbx.Foreground = Brushes.Black;
            }
        }
        private void chbxDefaultGroupValue_MouseEnter(object sender, MouseEventArgs e)
        {
            CheckBox chbx = sender as CheckBox;
            if (chbx != null)
            {
                // Hover highlight for a group entry.
                chbx.Background = Brushes.LightSkyBlue;
                chbx.Foreground = Brushes.Yellow;
            }
        }
        //Prepare Selected String
        private void PrepareSelectedString(List<SectionSelectionCommonMstData> selectedList)
        {
            // Starts empty and prepends each name, so the list [A, B, C] yields "C,B,A". A null or
            // empty list leaves GVSelected empty.
            data.GVSelected = string.Empty;
            if (selectedList != null && selectedList.Count() > 0)
            {
                foreach (SectionSelectionCommonMstData cm in selectedList)
                {
                    AssignGivenStringvalue(cm.Name);
                }
            }
        }
        //AssignGivenStringvalue
        private void AssignGivenStringvalue(string str)
        {
            // A null or empty GVSelected takes the name alone; otherwise the name goes in front,
            // followed by a comma.
            if (string.IsNullOrEmpty(data.GVSelected))
                data.GVSelected = str;
            else
                data.GVSelected = str + "," + data.GVSelected;
        }
        //SetCurrentSelectedList
        private void SetCurrentSelectedList(List<SectionSelectionCommonMstData> totalList)
        {
            // The ticked list is always reset first. If the row has no stored groups, it stays
            // empty and no item is marked. Matching is by Id, and items are only ever set to
            // Selected, never cleared.
            currentCheckedGroupList = new List<SectionSelectionCommonMstData>();
            if (data.HeaderSelectedAccountGroupsList.Count > 0)
            {
                foreach (SectionSelectionCommonMstData cmdata in totalList)
                {
                    List<SectionSelectionCommonMstData> d = data.HeaderSelectedAccountGroupsList.Where(x => x.Id.Equals(cmdata.Id)).ToList();
                    if (d != null && d.Count > 0)
                    {
                        cmdata.Selected = true;
                        currentCheckedGroupList.Add(cmdata);
                    }

                }
            }
        }
        //Prepare data from cached groups to set Default valuecombodata
        private List<CommonMstData> PrepareGroupDefaultvalueList(List<SectionSelectionCommonMstData> selectedList)
        {
            List<CommonMstData> templist = new List<CommonMstData>();
            // Each ticked group is copied into a CommonMstData with the same Id and Name. When the
            // list is null or empty, every group for the row's TypeId is offered instead.
            if (selectedList != null && selectedList.Count > 0)
            {
                foreach (SectionSelectionCommonMstData cm in selectedList)
                {
                    CommonMstData c = new CommonMstData();
                    c.Id = cm.Id;
                    c.Name = cm.Name;
                    templist.Add(c);
                }
            }
            else
            {
                templist = mh.GetMstGroupsListByGivenTypeId(data.TypeId);
            }
            return templist;
        }
        //Prepare default value List
        private List<CommonMstData> PrepareMstDefaultvalueList(List<SectionSelectionCommonMstData> selectedList)
        {
            List<CommonMstData> templist = new List<CommonMstData>();
            // Passes "%" with nothing before it, the same form the typing handlers build by
            // appending "%" to typed text.
            templist = mh.GetMstListByGivenGroups(selectedList, "%", data.TypeId);
            return templist;
        }
        //prepare Default value Dropdown Previewtext input for Parties
        private void comboDefaultValue_PreviewTextInput(object sender, TextCompositionEventArgs e)
        {
            ComboBox senderCB = sender as ComboBox;
            if (senderCB != null)
            {
                PartyComboBoxPreviewTextInputNew(data.TypeId, senderCB, e);
            }
        }
        //prepare Default value Dropdown Previewtext Keydown for Parties
        private void comboDefaultValue_PreviewKeyDown(object sender, KeyEventArgs e)
        {
            ComboBox senderCB = sender as ComboBox;
            if (senderCB != null)
            {
                ComboMastersPreviewKeyDown(data.TypeId, senderCB, e);
            }
        }
        //PartyComboBoxPreviewTextInputNew
        private void PartyComboBoxPreviewTextInputNew(int typeid, ComboBox senderCB, TextCompositionEventArgs e)
        {
            // Any exception during completion is swallowed. The keystroke then falls to default
            // handling unless Handled was already set.
            try
            {
                // Enter arrives as a carriage return and is left to the combo untouched.
                if (e.Text != "\r")
                {
                    bool FLAG = false;
                    string SACTEXT = string.Empty;
                    SACTEXT = SACTEXT + e.Text;
                    TextBox tbox = DataGridHelper.GetVisualChild<TextBox>(senderCB);
                    if (tbox != null && !string.IsNullOrEmpty(e.Text))
                    {
                        string textstr = tbox.Text;
                        // DTS is the typed text minus its last character, which is empty for a
                        // single keystroke, so this branch runs when the box is empty. Example:
                        // with an empty box and "a" typed, DTS "" equals textstr "", and masters
                        // are searched with "a%".
                        string DTS = SACTEXT.Remove(SACTEXT.Length - 1).ToString();
                        int SelectionStart = tbox.SelectionStart;
                        if (DTS == textstr)
                        {
                            // On a match, the first result fills the box and the text after its
                            // first character is selected. FLAG records that the selection must be
                            // reset to position 1 once the drop-down opens.
                            senderCB.ItemsSource = mh.GetMstListByGivenGroups(currentCheckedGroupList, SACTEXT + "%", data.TypeId);
                            if (senderCB.HasItems)
                            {
                                senderCB.SelectedIndex = 0;
                                tbox.Text = senderCB.Text.Trim();
                                tbox.SelectAll();
                                tbox.Select(1, tbox.Text.Length);
                                tbox.SelectionStart = SelectionStart + 1;
                                e.Handled = true;
                                FLAG = true;
                            }
                        }
                        else
                        {
                            SACTEXT = string.Empty;
                            // With the caret inside the text, suffix holds the text before the
                            // caret, because Remove drops everything from the caret on. The typed
                            // character is searched as if it replaced the rest. Example: for
                            // "Alpha" with the caret at 2 and "x" typed, the search is "Alx%".
                            if (SelectionStart < textstr.Length)
                            {
                                string suffix = textstr.Remove(SelectionStart);
                                senderCB.ItemsSource = mh.GetMstListByGivenGroups(currentCheckedGroupList, suffix + e.Text + "%", data.TypeId);
                                if (senderCB.HasItems)
                                {
                                    senderCB.SelectedIndex = 0;
                                    tbox.Text = senderCB.Text.Trim();
                                    tbox.SelectAll();
                                    tbox.Select((SelectionStart + 1), tbox.Text.Length);
                                    tbox.SelectionStart = SelectionStart + 1;
                                    e.Handled = true;
                                    // Only when the caret was at 0, making the query one character
                                    // long, does the selection need resetting to position 1.
                                    if ((suffix + e.Text).Length == 1)
                                    {
                                        FLAG = true;
                                    }
                                }
                                else
                                {
                                    // With no match and the caret just before the last character,
                                    // a typed character different from that last one replaces the
                                    // tail. If it is the same character, e stays unhandled and the
                                    // combo inserts it normally.
                                    if ((SelectionStart + 1) == textstr.Length)
                                    {
                                        string strdta = textstr[textstr.Length - 1].ToString();
                                        if (e.Text != strdta)
                                        {
                                            senderCB.Text = suffix + e.Text;
                                            tbox.SelectionStart = SelectionStart + 1;
                                            e.Handled = true;
                                        }
                                    }
                                    else
                                    {
                                        // With the caret further left, part2 ends with the
                                        // character right after the caret. The same
                                        // replace-or-pass-through rule is applied against that
                                        // character.
                                        string part2 = textstr.Remove(SelectionStart + 1);
                                        string strcmp = part2[part2.Length - 1].ToString();
                                        if (strcmp != e.Text)
                                        {
                                            senderCB.Text = suffix + e.Text;
                                            tbox.SelectionStart = SelectionStart + 1;
                                            e.Handled = true;
                                        }
                                    }
                                }
                            }
                            else
                            {
                                // With the caret at the end, the whole text plus the typed
                                // character becomes the search prefix. With no match, the
                                // character is simply appended and the caret moved past it.
                                senderCB.ItemsSource = mh.GetMstListByGivenGroups(currentCheckedGroupList, textstr + e.Text + "%", data.TypeId);
                                if (senderCB.HasItems)
                                {
                                    senderCB.SelectedIndex = 0;
                                    tbox.Text = senderCB.Text.Trim();
                                    tbox.SelectAll();
                                    tbox.Select(SelectionStart + 1, tbox.Text.Length);
                                    tbox.SelectionStart = SelectionStart + 1;
                                    e.Handled = true;
                                }
                                else
                                {
                                    senderCB.Text = textstr + e.Text;
                                    tbox.SelectionStart = SelectionStart + 1;
                                    e.Handled = true;
                                }
                            }
                        }
                        // Any keystroke that reaches this point opens the drop-down so the
                        // refreshed matches show. FLAG then moves the selection back to start at
                        // position 1.
                        senderCB.IsDropDownOpen = true;
                        if (FLAG)
                        {
                            tbox.Select(1, tbox.Text.Length);
                            tbox.SelectionStart = 1;
                            FLAG = false;
                        }
                    }
                }
            }
            catch
            { }
        }
        //Masters combo preview keydown
        public void ComboMastersPreviewKeyDown(int typeId, ComboBox senderCB, KeyEventArgs e)
        {
            try
            {
                // Only Backspace is intercepted; all other keys reach the combo unchanged.
                if (e.Key == Key.Back)    //Backspace 
                {
                    TextBox tbox = DataGridHelper.GetVisualChild<TextBox>(senderCB);
                    string textstr = tbox.Text;
                    int SelectionStart = tbox.SelectionStart;
                    if (tbox != null)
                    {
                        // With a selection, everything from the caret on is cut, not just the
                        // selected span, and at caret 0 the text becomes empty. Example: "Alpha"
                        // with "lpha" selected and the caret at 1 becomes "A", searched as "A%".
                        if (!string.IsNullOrEmpty(tbox.SelectedText))     //Selection found 
                        {
                            if (SelectionStart > 0)
                            {
                                textstr = textstr.Remove(SelectionStart).ToString();
                            }
                            else
                                textstr = "";
                        }
                        else
                        {
                            // With no selection the character before the caret is removed.
                            textstr = SelectionStart > 0 ? textstr.Remove(SelectionStart - 1, 1) : textstr;
                        }
                        // An emptied text gives the bare pattern "%", the same query
                        // PrepareMstDefaultvalueList uses.
                        senderCB.ItemsSource = mh.GetMstListByGivenGroups(currentCheckedGroupList, textstr + "%", typeId);
                        if (senderCB.HasItems)
                        {
                            senderCB.SelectedIndex = 0;
                            // After the first match is selected, the box is set back to the cut
                            // text rather than to that match's name.
                            tbox.Text = textstr;
                            tbox.SelectAll();
                            tbox.Select((SelectionStart + 1), tbox.Text.Length);
                            tbox.SelectionStart = SelectionStart + 1;
                            e.Handled = true;
                        }
                        else
                        {
                            senderCB.Text = textstr;
                            tbox.SelectionStart = SelectionStart + 1;
                            // Both branches mark the key handled, so the combo's own Backspace
                            // never also runs. Exceptions in this handler are swallowed.
                            e.Handled = true;
                        }
                        senderCB.IsDropDownOpen = true;
                    }
                }
            }
            catch
            { }
        }
    }
}
