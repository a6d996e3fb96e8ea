/*
 * Applies a per-menu-item, per-user-role screen configuration to WPF master entry screens. It
 * fetches a configuration XML for the menu item id and the session's role, then walks header
 * panels, body grids and tabs. On them it sets captions, visibility, widths, read-only state,
 * required markers, combo item sources and default values on the bound data object.
 * ApplyMasterConfiguration is the entry point and hands the Header, Body and Tabs sections to
 * GetMasterConfiguration, ApplyingMasterBodyConfiguration and ApplyTabsConfiguration. Header
 * required flags go onto each label's IsConfigurable, which DoUserRequiredHeaderValidation later
 * reads; required body columns are collected into a dictionary that
 * DoUserRequiredBodyValidationMst checks against rows, so validation only sees required fields
 * once the configuration has been applied.
 */
using PrivoLia;
using GarlaRex;
using GarlaRex.ControlFactory;
using GarlaRex.Helpers;
using TalleTor.Constants;
using TalleTor.DataModel;
using TalleTor.LandevelEnums;
using TalleTor.Helpers;
using RalbeFen.Tools;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Reflection;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;
using System.Windows.Documents;
using System.Windows.Media;
using System.Xml.Linq;
using DataConnHelper = TalleTor.Helpers.DataConnHelper;
using ListHelper = TalleTor.Helpers.ListHelper;
using MasterType = TalleTor.LandevelEnums.MasterType;
using TransType = TalleTor.LandevelEnums.TransType;
using AllMasterConfigurationNewUC = RalbeFen.Tools.MasterConfigurationUC;
namespace RalbeFen.Helpers
{
   /// <summary>
   /// Instances keep only helper objects and the scratch typeId. All screen state lives in the
   /// controls and data objects passed to each call.
   /// </summary>
   public class AllMasterConfigurationHelperNew
    {
        /// <summary>
        /// Used for master lookups: party and common master lists by parent ids, and resolving a
        /// configured default value into a master record.
        /// </summary>
        ListHelper lh;
        /// <summary>
        /// Supplies the enum-backed list used when a String property's default is configured with
        /// TypeId "31".
        /// </summary>
        ListHelperForEnum lhe;
        /// <summary>
        /// Runs the stored procedure that returns the configuration XML in
        /// GetScreenConfigurationData.
        /// </summary>
        DataConnHelper dch;
        MSGHelper msh;
        /// <summary>
        /// Scratch value that GetMasterHeaderFields resets to 0 and refills for each combo panel
        /// before passing it on explicitly, so nothing is carried from one panel to the next.
        /// </summary>
        int typeId = 0;
        /// <summary>
        /// Creates the list, enum-list and data-connection helpers that the lookup, default-value
        /// and configuration-fetch methods use.
        /// </summary>
        public AllMasterConfigurationHelperNew()
        {
            lh = new ListHelper();
            dch = new DataConnHelper();
            lhe = new ListHelperForEnum();
        } 
        /// <summary>
        /// Opens the configuration editor for one master screen, locked to that master and the
        /// logged-in user's role, as a modal window. If the editor reports a save, the content
        /// panel is rebuilt for the same menu item.
        /// </summary>
        public void ConfigurationInMaster(int masterTypeId)
        {
            AllMasterConfigurationNewUC aUC = new AllMasterConfigurationNewUC();
            // Picks the master by MenuItemId from the editor's list. When nothing matches, the
            // editor's existing hData.Master is kept and only its MenuItemId is overwritten.
            List<LandevelMenuItemData> f = aUC.MasterList.Where(x => x.MenuItemId.Equals(masterTypeId)).ToList();
            if (f != null && f.Count > 0)
            {
                aUC.hData.Master = f[0];
            }
            else
            {
                aUC.hData.Master.MenuItemId = masterTypeId;
            }
            if (aUC.hData.Master != null)
            {
                // The module combo shows the module of the chosen master, so the locked selector
                // still displays where the master belongs.
                aUC.hData.Module = aUC.hData.Master.Module;
                aUC.comboModule.Text = aUC.hData.Module;
            }
            // The role comes from the session's user role id; if the editor's role list has no
            // such id, hData.UserRole keeps whatever value the editor started with.
            List<CommonMstData> u = aUC.UserRoleList.Where(x => x.Id.Equals(LoginUserSession._userRoleId)).ToList();
            if (u != null && u.Count > 0)
            {
                aUC.hData.UserRole = u[0];
            }
            // Module, master and role selectors are disabled and Clear is hidden, so the editor
            // can only change values for this one master and role.
            aUC.spModule.IsEnabled = false;
            aUC.spMaster.IsEnabled = false;
            aUC.spUserRole.IsEnabled = false;
            aUC.btnClear.Visibility = Visibility.Collapsed;
            aUC.dgHeaderConfig.MinHeight = 150;
            aUC.dgBodyConfig.MinHeight = 180;
            aUC.dgTabConfig.MinHeight = 180;
            // Loads the configuration rows for the chosen master and role. It has to run after
            // Master and UserRole are set above, because it reads their ids.
            aUC.GettingConfigurationValuesOfSelectedTransactionNew(aUC.hData.Master.MenuItemId, aUC.hData.UserRole.Id);
            // The body and tab data sources are filled by the call above; a group with no rows is
            // collapsed rather than shown empty.
            if (aUC.screenConfigBodyDataSource.Count == 0)
            {
                aUC.gbBodyConfiguration.Visibility = Visibility.Collapsed;
            }
            if (aUC.screenConfigTabDataSource.Count == 0)
            {
                aUC.gbTabConfiguration.Visibility = Visibility.Collapsed;
            }
            // ShowDialog blocks until the window closes, so saveClicked is read only after the
            // user has finished in the editor.
            GarlaRex.ControlFactory.CustomWindow w = new GarlaRex.ControlFactory.CustomWindow(aUC, string.Empty, "Close", "Master Configuration");
            w.Title = "Master Configuration";
            w.Height = 1000;
            w.Width = 1250;
            w.ShowDialog();
            if (aUC.saveClicked)
            {
                // refreshClicked is true only while AssignScreenToContentPanel runs for this menu
                // item, and it is set back to false afterwards whether or not a save happened.
                LoginUserSession.refreshClicked = true;
                new MainWindowPanelHelper().AssignScreenToContentPanel(masterTypeId);
            }
            LoginUserSession.refreshClicked = false;
        }
        /// <summary>
        /// Builds the request XML, runs the configuration stored procedure and parses its text
        /// result. An empty result, or any exception from the call or the parse, gives null, which
        /// ApplyMasterConfiguration treats as no configuration.
        /// </summary>
        public XElement GetScreenConfigurationData(int menuItemId, long userRoleId)
        {
            XElement aXEle = null;
            try
            {
                // For menu item 12 and role 3 the request is
                // <TransactionConfiguration><TransactionConfigurationData MenuItemId="12"
                // UserRoleId="3" /></TransactionConfiguration>.
                XElement xEleSearchData = new XElement("TransactionConfiguration",
                  new XElement("TransactionConfigurationData",
                                new XAttribute("MenuItemId", menuItemId),
                                new XAttribute("UserRoleId", userRoleId)));
                // The procedure name and the transaction type are passed as the enum members'
                // names.
                String result = dch.GetResultFromDataBase(SPName.uspGetConfigurationDetails.ToString(), xEleSearchData, TransType.MasterInput.ToString());
                if (!string.IsNullOrEmpty(result))
                {
                    aXEle = XElement.Parse(result);
                    return aXEle;
                }
            }
            catch
            { }
            // Reached on an empty result or after the catch; aXEle is still null then.
            return aXEle;
        }

        #region User Required Validation
        /// <summary>
        /// Overload for callers holding the panel as object; anything that is not a WrapPanel is
        /// reported as invalid (false) without a message.
        /// </summary>
        public bool DoUserRequiredHeaderValidation(object wpHeader)
        {
            var wp = wpHeader as WrapPanel;
            if (wp != null)
            {
                return DoUserRequiredHeaderValidation(wp);
            }
            return false;
        }
        /// <summary>
        /// Checks the required header fields in one wrap panel, stopping at the first empty one: it
        /// highlights that control, warns through CustomMsg and returns false. It returns true when
        /// every required field has a value; an exception during the walk is caught and also ends
        /// in true.
        /// </summary>
        public bool DoUserRequiredHeaderValidation(WrapPanel wp)
        {
            try
            {
                // Each child of the wrap panel is cast to StackPanel by the foreach.
                foreach (StackPanel sp in wp.Children)
                {
                    // Collapsed panels are skipped, so a field hidden by the configuration never
                    // blocks saving even if it is marked required.
                    if (sp.Visibility == Visibility.Visible)
                    {
                        foreach (var labelControl in sp.Children)
                        {
                            if (labelControl is CustomLabel)
                            {
                                // IsConfigurable false is the required marker that
                                // GetCommonProperties sets when the configuration has IsRequired =
                                // 1; only then are the panel's inputs checked.
                                if ((labelControl as CustomLabel).IsConfigurable == false)
                                {
                                    foreach (var control in sp.Children)
                                    {
                                        // Types are tested in this order, and the first one a
                                        // control matches decides which rule applies to it.
                                        if (control is DecimalTextBox)
                                        {
                                            // Empty text passes. Text such as "0.00" parses to 0
                                            // and fails, while text that does not parse, such as
                                            // "abc", passes because TryParse returns false.
                                            if (!string.IsNullOrEmpty((control as DecimalTextBox).Text))
                                            {
                                                decimal d = 0;
                                                if (decimal.TryParse((control as DecimalTextBox).Text, out d))
                                                {
                                                    if (d == 0)
                                                    {
                                                        (control as DecimalTextBox).Background = Brushes.LightYellow;
                                                        // Returning on the first failure means only one
                                                        // control is highlighted per call; nothing here
                                                        // resets the yellow background of earlier failures.
                                                        return CustomMsg(wp);
                                                    }
                                                }
                                            }
                                        }
                                        else if (control is IntTextBox)
                                        {
                                            // Same rule as the decimal box, but the text is
                                            // trimmed for the emptiness test, so "   " passes,
                                            // while "0" fails.
                                            if (!string.IsNullOrEmpty((control as IntTextBox).Text.Trim()))
                                            {
                                                int d = 0;
                                                if (int.TryParse((control as IntTextBox).Text, out d))
                                                {
                                                    if (d == 0)
                                                    {
                                                        (control as CustomTextBox).Background = Brushes.LightYellow;
                                                        return CustomMsg(wp);
                                                    }
                                                }
                                            }
                                        }
                                        else if (control is CustomTextBox)
                                        {
                                            // Plain text boxes fail when their text is empty or
                                            // whitespace only.
                                            if (string.IsNullOrEmpty((control as CustomTextBox).Text.Trim()))
                                            {
                                                (control as CustomTextBox).Background = Brushes.LightYellow;
                                                return CustomMsg(wp);
                                            }
                                        }
                                        else if (control is CustomComboBox)
                                        {
                                            // A combo fails when nothing is selected
                                            // (SelectedIndex -1).
                                            if ((control as CustomComboBox).SelectedIndex == -1)
                                            {
                                                (control as CustomComboBox).Background = Brushes.LightYellow;
                                                return CustomMsg(wp);
                                            }
                                        }
                                        else if (control is CheckBox)
                                        {
                                            // A check box fails only when IsChecked is exactly
                                            // false; an indeterminate (null) state passes.
                                            if ((control as CheckBox).IsChecked == false)
                                            {
                                                (control as CheckBox).Background = Brushes.LightYellow;
                                                return CustomMsg(wp);
                                            }
                                        }
                                    }
                                }
                            }
                            // This break runs after the first child whatever it is, so only a
                            // panel whose first child is a CustomLabel is checked; a label placed
                            // later in the panel is never looked at.
                            break;
                        }
                    }
                }
            }
            catch
            {

            }
            // Reached when no required field was empty, or after an exception was caught.
            return true;
        }
        /// <summary>
        /// Names the place of the missing field in the warning and always returns false, so callers
        /// can return its result directly.
        /// </summary>
        private bool CustomMsg(WrapPanel wp)
        {
            // A panel placed directly in a tab uses the tab's header text in the message.
            if ((wp.Parent) is TabItem)
            {
                TabItem ti = (wp.Parent) as TabItem;
                msh.MessageBox(MessageType.Warning, "Please enter the required fields in " + ti.Header.ToString());
                return false;
            }
            else if ((wp.Parent) is ScrollViewer)
            {
                // A panel inside a ScrollViewer that sits in a tab also uses that tab's header. A
                // ScrollViewer with any other parent falls through to the generic message.
                ScrollViewer svRight = (wp.Parent) as ScrollViewer;
                if ((svRight.Parent) is TabItem)
                {
                    TabItem ti = (svRight.Parent as TabItem);
                    msh.MessageBox(MessageType.Warning, "Please enter the required fields in " + ti.Header.ToString());
                    return false;
                }
            }
            // Any other parent, such as a plain grid, gives the fixed "Header" wording.
            msh.MessageBox(MessageType.Warning, "Please enter the required fields in Header");
            return false;
        }
        #endregion

        #region Master Configuration
        /// <summary>
        /// Returns false on the first required cell that is zero or blank. It returns true when
        /// nothing is required or when the grid is valid, and false when any exception is raised.
        /// </summary>
        public bool DoUserRequiredBodyValidationMst(
            IEnumerable<object> bodyDataSource,
            Dictionary<string, string> columnNameAndType)
        {
            try
            {
                // An empty dictionary means nothing is required; the rows are not enumerated and
                // the method returns true.
                if (columnNameAndType.Count > 0)
                {
                    int row = 0;
                    foreach (var eachObj in bodyDataSource)
                    {
                        row++;
                        // The last element is never checked: with three items, row becomes 1, 2
                        // and 3, and only rows 1 and 2 pass row < 3. Count() enumerates the source
                        // again for every item.
                        if ((row < (bodyDataSource.Count())))
                        {
                            PropertyInfo[] propertyInfos;
                            propertyInfos = eachObj.GetType().GetProperties();
                            foreach (PropertyInfo info in propertyInfos)
                            {
                                // A property is checked only if its exact name is a key in the
                                // dictionary; the dictionary value (the column type) is not used
                                // here.
                                List<KeyValuePair<string, string>> l = columnNameAndType.Where(x => x.Key.Equals(info.Name.ToString())).ToList();
                                if (l != null && l.Count > 0)
                                {
                                    // The rule is chosen by the property's CLR type name: Decimal
                                    // and Int32 fail on 0, and every other type fails on blank
                                    // text.
                                    string value = info.PropertyType.Name.ToString();
                                    if (value.Equals("Decimal"))
                                    {
                                        string pvalue = GetPropertyValue(eachObj, l[0].Key);
                                        // Convert.ToDecimal turns the text from GetPropertyValue
                                        // back into a number, so a value of 0.00 fails this row.
                                        if (Convert.ToDecimal(pvalue).Equals(0))
                                        {
                                            return false;
                                        }
                                    }
                                    // This is a separate if, so a Decimal property also reaches
                                    // the else below; its text is never blank, so that second
                                    // check passes.
                                    if (value.Equals("Int32"))
                                    {
                                        string pvalue = GetPropertyValue(eachObj, l[0].Key);
                                        if (Convert.ToInt32(pvalue).Equals(0))
                                        {
                                            return false;
                                        }
                                    }
                                    else
                                    {
                                        // For CommonMstData, PartyMstData and ItemMstData the
                                        // value is the item's Name, taken from GetPropertyValue. A
                                        // null item throws, and the catch returns false.
                                        string pvalue = GetPropertyValue(eachObj, l[0].Key);
                                        if (string.IsNullOrEmpty(pvalue.Trim()))
                                        {
                                            return false;
                                        }
                                    }
                                }
                            }
                        }
                    }
                }
            }
            catch
            {
                return false;
            }
            return true;
        }


        /// <summary>
        /// Public entry for configuring one header wrap panel from the Header section's column
        /// elements; headerData is the object the panel's controls are bound to.
        /// </summary>
        public void GetMasterConfiguration(List<XElement> columnsXEleList, object headerData, WrapPanel wpHeader)
        {
            GetMasterHeaderFields(columnsXEleList, headerData, wpHeader);
        }

        /// <summary>
        /// For each horizontal panel it finds the bound property from the first input's binding
        /// path, then hands the label, the panel and that path to the setter that fits the input
        /// type. The path is later used as a property name on headerData when defaults are set.
        /// </summary>
        private void GetMasterHeaderFields(List<XElement> configColumnsXEleList, object headerData, WrapPanel wpHeader)
        {
            List<LandevelMenuItemData> fusMenuList = LoginUserSession._LandevelMenuItemDataList.Where(x => !string.IsNullOrEmpty(x.MenuItemCaption)).ToList();
            // Only HorizontalStackPanel children are configured; other children of the wrap panel
            // are left untouched.
            List<HorizontalStackPanel> hsPanelList = wpHeader.Children.OfType<HorizontalStackPanel>().ToList();
            if (hsPanelList != null && hsPanelList.Count > 0)
            {
                foreach (HorizontalStackPanel sp in hsPanelList)
                {
                    List<CustomLabel> labelsList = sp.Children.OfType<CustomLabel>().ToList();
                    List<ComboBox> comboList = sp.Children.OfType<ComboBox>().ToList();
                    List<TextBox> txtBoxlList = sp.Children.OfType<TextBox>().ToList();
                    List<DatePicker> dtpList = sp.Children.OfType<DatePicker>().ToList();
                    List<Button> btnsList = sp.Children.OfType<Button>().ToList();
                    List<CheckBox> chkList = sp.Children.OfType<CheckBox>().ToList();
                    // The check box test is a separate if, so a panel with a check box also enters
                    // the chain below; if it has no other input it reaches the last else and is
                    // configured again with an empty path, which skips defaults that second time.
                    if (chkList != null && chkList.Count > 0)
                    {
                        string mappingFields = string.Empty;
                        var chkbox = chkList[0];
                        var getBindingExpression = chkbox.GetBindingExpression(CheckBox.IsCheckedProperty);
                        if (getBindingExpression != null)
                        {
                            mappingFields = getBindingExpression.ParentBinding.Path.Path;
                        }
                        SetMasterConfigurationOfValues(mappingFields,
                                                       configColumnsXEleList,
                                                       labelsList, sp, headerData);
                    }
                    // Combos come first in the chain, so a panel holding both a combo and a text
                    // box is handled as a combo panel.
                    if (comboList != null && comboList.Count > 0)
                    {
                        string bindingMember = string.Empty;
                        // typeId is read from either combo subtype and stays 0 for a plain
                        // ComboBox; it selects the master type list that the CommonMstData combos
                        // are reloaded from.
                        typeId = 0;
                        var customComboBox = ((comboList[0]) as CustomComboBox);
                        var customPartyComboBox = new CustomPartyComboBox();
                        if (customComboBox == null)
                        {
                            customPartyComboBox = ((comboList[0]) as CustomPartyComboBox);
                            if (customPartyComboBox != null)
                            {
                                typeId = customPartyComboBox.TypeId;
                            }
                        }
                        else
                        {
                            typeId = customComboBox.TypeId;
                        }

                        // The SelectedItem binding path names the property on headerData that
                        // receives the default value.
                        var combo = comboList[0];
                        var getBindingExpression = combo.GetBindingExpression(ComboBox.SelectedItemProperty);
                        if (getBindingExpression != null)
                        {
                            bindingMember = getBindingExpression.ParentBinding.Path.Path;
                        }
                        SetMasterConfigurationOfValuesForCombo(bindingMember,
                                                               configColumnsXEleList,
                                                               labelsList, sp, headerData, combo, typeId);
                    }
                    else if (dtpList != null && dtpList.Count > 0)
                    {
                        // Date pickers use the SelectedDate binding path.
                        string bindingMember = string.Empty;
                        var dtp = dtpList[0];
                        var getBindingExpression = dtp.GetBindingExpression(DatePicker.SelectedDateProperty);
                        if (getBindingExpression != null)
                        {
                            bindingMember = getBindingExpression.ParentBinding.Path.Path;
                        }
                        SetMasterConfigurationOfValues(bindingMember,
                                                       configColumnsXEleList,
                                                       labelsList, sp, headerData);
                    }
                    else if (txtBoxlList != null && txtBoxlList.Count > 0)
                    {
                        // Text boxes use the Text binding path; a path of "A.B" is handled by the
                        // nested branch of SetDefaultValue.
                        string bindingMember = string.Empty;
                        var txtBox = txtBoxlList[0];
                        var getBindingExpression = txtBox.GetBindingExpression(TextBox.TextProperty);
                        if (getBindingExpression != null)
                        {
                            bindingMember = getBindingExpression.ParentBinding.Path.Path;
                        }
                        SetMasterConfigurationOfValues(bindingMember,
                                                           configColumnsXEleList,
                                                           labelsList, sp, headerData);
                    }
                    else if (btnsList != null && btnsList.Count > 0)
                    {
                        // Button panels are matched by button text rather than by label name, and
                        // they get no default value.
                        SetButtonsFieldsCaptions(configColumnsXEleList,
                                                       labelsList, sp,
                                                       btnsList);
                    }
                    else
                    {
                        // Panels with only a label are still configured for caption, visibility
                        // and required state, but the empty path skips defaults.
                        SetMasterConfigurationOfValues(string.Empty,
                                                     configColumnsXEleList,
                                                     labelsList, sp, headerData);
                    }

                }
            }
        }

        /// <summary>
        /// Applies the first Header element whose ParentName equals the label's Name: caption, then
        /// default value, then visibility, required and read-only flags through
        /// GetCommonProperties.
        /// </summary>
        private void SetMasterConfigurationOfValues(string bindingMember,
                                                    List<XElement> configColumnsXEleList,
                                                    List<CustomLabel> labelsList, HorizontalStackPanel sp,
                                                    object headerData)
        {
            if (labelsList.Count > 0)
            {
                // Labels are paired with configuration rows by control Name, so renaming a label
                // in XAML detaches it from its configuration.
                List<XElement> headerElement = configColumnsXEleList.Where(x => x.Attribute("ParentName").Value
                                                                           .Equals(labelsList[0].Name)).ToList();
                if (headerElement != null && headerElement.Count > 0)
                {
                    if (!string.IsNullOrEmpty(headerElement[0].Attribute("Caption").Value))
                    {
                        labelsList[0].Text = headerElement[0].Attribute("Caption").Value;
                        // Labels with ConfigTypeId 1 get an extra CustomRun after the caption.
                        // GetCommonProperties checks the inline count, so this run can stand in
                        // for its required marker.
                        if (labelsList[0].ConfigTypeId == 1)
                        {
                            CustomRun customRun = new CustomRun();
                            labelsList[0].Inlines.Add(customRun);
                        }
                    }
                    // A null combo list is passed, so master-typed properties fall back to the
                    // helper lookups in SetDefaultValue.
                    SetDefaultValue(headerElement[0], headerData, bindingMember, null);
                    GetCommonProperties(labelsList[0], sp, headerElement[0]);
                }
            }
        }

        /// <summary>
        /// Combo variant of the setter: besides the caption, it can reload the combo's ItemsSource
        /// from the configured group ids before picking the default from that list.
        /// </summary>
        private void SetMasterConfigurationOfValuesForCombo(string bindingMember,
                                                    List<XElement> configColumnsXEleList,
                                                    List<CustomLabel> labelsList, HorizontalStackPanel sp,
                                                    object headerData, ComboBox comboBox, int typeId)
        {
            if (labelsList.Count > 0)
            {
                // Starts from the combo's current items, so when no reload happens the default is
                // chosen from the list the combo already shows.
                object masterDataValue = comboBox.ItemsSource;
                List<XElement> headerElement = configColumnsXEleList.Where(
                    x => x.Attribute("ParentName").Value
                                           .Equals(labelsList[0].Name)).ToList();
                if (headerElement != null && headerElement.Count > 0)
                {
                    if (!string.IsNullOrEmpty(headerElement[0].Attribute("Caption").Value))
                    {
                        labelsList[0].Text = headerElement[0].Attribute("Caption").Value;
                        if (labelsList[0].ConfigTypeId == 1)
                        {
                            CustomRun customRun = new CustomRun();
                            labelsList[0].Inlines.Add(customRun);
                        }
                    }
                    // GroupValue is copied to both the label's GroupId and the combo's Tag. When
                    // the attribute is missing or empty, the label keeps any GroupId it already
                    // had, which is still used below.
                    if (headerElement[0].Attribute("GroupValue") != null)
                    {
                        if (!string.IsNullOrEmpty(headerElement[0].Attribute("GroupValue").Value))
                        {
                            labelsList[0].GroupId = headerElement[0].Attribute("GroupValue").Value;
                            comboBox.Tag = headerElement[0].Attribute("GroupValue").Value;
                        }
                    }
                    // GroupId is a comma-separated id list: "3,7" becomes [3, 7]. A segment that
                    // is not a number, such as the empty one after "3,", makes Convert.ToInt64
                    // throw, and nothing in this method catches it.
                    if (!string.IsNullOrEmpty(labelsList[0].GroupId))
                    {
                        List<long> idList = new List<long>();
                        string[] v = labelsList[0].GroupId.Split(',');
                        if (v != null && v.Count() > 0)
                        {
                            foreach (string s in v)
                            {
                                idList.Add(Convert.ToInt64(s));
                            }
                            PropertyInfo propInfo = null;
                            if (!string.IsNullOrEmpty(bindingMember))
                            {
                                if (headerData != null)
                                {
                                    // The reload happens only when the combo's binding path names
                                    // a property that headerData has, because that property's type
                                    // picks the list.
                                    propInfo = headerData.GetType().GetProperty(bindingMember);
                                }
                            }
                            if (propInfo != null)
                            {
                                // The reload source is chosen by the bound property's type name;
                                // for any other type the items are left as they are.
                                string className = propInfo.PropertyType.Name.ToString();
                                if (className.Equals("PartyMstData"))
                                {
                                    masterDataValue = lh.GetTop50AccountsMastersFromDataBaseBasedonParentId(idList);
                                    if (masterDataValue != null)
                                    {
                                        comboBox.ItemsSource = masterDataValue as List<PartyMstData>;
                                    }
                                }
                                else if (className.Equals("CommonMstData"))
                                {
                                    List<int> mstTypeList = new List<int>();
                                    mstTypeList.Add(typeId);

                                    // CommonMstData combos are reloaded for the single master type
                                    // taken from the combo's TypeId, limited to the group ids.
                                    masterDataValue = GetItemMstDataListByCommonMstDataFormat(mstTypeList,
                                        MasterType.Product, "%",
                                        idList);
                                    if (masterDataValue != null)
                                    {
                                        comboBox.ItemsSource = masterDataValue as List<CommonMstData>;
                                    }
                                }
                                else if (className.Equals("MstType"))
                                {
                                    // MstType combos are reloaded with the group records for the
                                    // given ids.
                                    masterDataValue = GetGroupsMstDataListByCommonMstDataFormat(idList);
                                    if (masterDataValue != null)
                                    {
                                        comboBox.ItemsSource = masterDataValue as List<MstType>;
                                    }
                                }
                            }
                        }
                    }
                    // Receives the reloaded list (or the original ItemsSource), so a default id
                    // can only be matched against items the combo can show.
                    SetDefaultValue(headerElement[0], headerData, bindingMember, masterDataValue);
                    GetCommonProperties(labelsList[0], sp, headerElement[0]);
                }
            }
        }
        /// <summary>
        /// Thin wrapper that returns the list helper's common masters for the given types, product
        /// type, text and parent ids.
        /// </summary>
        private List<CommonMstData> GetItemMstDataListByCommonMstDataFormat(List<int> mstTypeList, MasterType productType, string text, object parentsIdList)
        {
            List<CommonMstData> dataList = new List<CommonMstData>();
            dataList = lh.GetCommonMasterListByParentIdInCommonMstDataFormat(mstTypeList, productType, text, parentsIdList);
            return dataList;
        }
        /// <summary>
        /// Thin wrapper returning the group records for the given parent ids; the empty list is
        /// passed into the helper call together with the ids.
        /// </summary>
        private List<MstType> GetGroupsMstDataListByCommonMstDataFormat(object parentsIdList)
        {
            List<MstType> dataList = new List<MstType>();
            dataList = (new MstHelper()).GetResultFromDBCommonGroupData(parentsIdList, dataList, false);
            return dataList;
        }

        /// <summary>
        /// SetDefaultValue
        /// </summary>
        /// <param name="deElement"></param>
        private void SetDefaultValue(XElement deElement, object headerData, string bindingMember, object comboList)
        {
            // Nothing happens unless DefaultValue is present and non-empty and the control has a
            // binding path; an empty path is how label-only and button panels skip defaults.
            if (deElement.Attribute("DefaultValue") != null && !string.IsNullOrEmpty(deElement.Attribute("DefaultValue").Value))
            {
                if (!string.IsNullOrEmpty(bindingMember))
                {
                    List<XElement> dataEle = new List<XElement>();
                    // A path that is a direct property of headerData takes the first branch;
                    // otherwise, such as for "A.B", the nested branch further down is used.
                    PropertyInfo propertyInfo = headerData.GetType().GetProperty(bindingMember);
                    if (propertyInfo != null)
                    {
                        string value = propertyInfo.PropertyType.Name.ToString();
                        // The value is converted according to the property's CLR type name; a type
                        // not listed here is left unchanged.
                        if (value.Equals("MstType"))
                        {
                            if (deElement.Attribute("TypeId") != null)
                            {
                                if (comboList != null)
                                {
                                    List<MstType> a = comboList as List<MstType>;
                                    if (a != null && a.Count > 0)
                                    {
                                        // MstType defaults need a TypeId attribute and the combo
                                        // list, and are matched by Id; an id not in the list
                                        // leaves the property unchanged.
                                        List<MstType> b = a.Where(x => x.Id.Equals(Convert.ToInt64(deElement.Attribute("DefaultValue").Value))).ToList();
                                        if (b != null && b.Count > 0)
                                        {
                                            headerData.GetType().GetProperty(propertyInfo.Name).SetValue(headerData, b[0]);
                                        }
                                    }
                                }
                            }
                        }
                        else if (value.Equals("CommonMstData"))
                        {
                            if (comboList != null)
                            {
                                List<CommonMstData> a = comboList as List<CommonMstData>;
                                if (a != null && a.Count > 0)
                                {
                                    // The default is first looked up in the combo's list; an Id of
                                    // 0 means it was not found, and the record is then loaded by
                                    // id and checked against the list before it is assigned.
                                    var item = lh.GetCommonMstDataByGivenList(deElement.Attribute("DefaultValue").Value, a);
                                    if (item.Id > 0)
                                        headerData.GetType().GetProperty(propertyInfo.Name).SetValue(headerData, item);
                                    else
                                    {
                                        // The second lookup covers a default id that exists but is
                                        // not among the items currently in the list.
                                        item = lh.GetMasterDataFromDataBaseUsingMstId(deElement.Attribute("DefaultValue").Value);
                                        headerData.GetType().GetProperty(propertyInfo.Name).SetValue(headerData, lh.ValidateWithGivenIdAndList(item, a));
                                    }
                                }
                            }
                            else
                            {
                                // Without a combo list, the record is resolved by id through the
                                // helper alone.
                                headerData.GetType().GetProperty(propertyInfo.Name).SetValue(headerData, lh.GetCommonMstData(deElement.Attribute("DefaultValue").Value));
                            }
                        }
                        else if (value.Equals("ItemMstData"))
                        {
                            // ItemMstData defaults are set only when TypeId is exactly "29" and
                            // the combo list contains an item with the configured Id.
                            if (deElement.Attribute("TypeId") != null && deElement.Attribute("TypeId").Value.Equals("29"))
                            {
                                if (comboList != null)
                                {
                                    List<ItemMstData> a = comboList as List<ItemMstData>;
                                    if (a != null && a.Count > 0)
                                    {
                                        List<ItemMstData> b = a.Where(x => x.Id.Equals(Convert.ToInt64(deElement.Attribute("DefaultValue").Value))).ToList();
                                        if (b != null && b.Count > 0)
                                        {
                                            headerData.GetType().GetProperty(propertyInfo.Name).SetValue(headerData, b[0]);
                                        }
                                    }
                                }
                            }
                        }
                        else if (value.Equals("PartyMstData"))
                        {
                            if (comboList != null)
                            {
                                List<PartyMstData> a = comboList as List<PartyMstData>;
                                if (a != null && a.Count > 0)
                                {
                                    // Party defaults come from the combo's list when it has items,
                                    // or from a direct helper lookup when no list was given.
                                    headerData.GetType().GetProperty(propertyInfo.Name).SetValue(headerData, lh.GetPartyMstDataByGivenList(deElement.Attribute("DefaultValue").Value, a));
                                }
                            }
                            else
                            {
                                headerData.GetType().GetProperty(propertyInfo.Name).SetValue(headerData, lh.GetPartyMstData(deElement.Attribute("DefaultValue").Value));
                            }
                        }
                        else if (value.Equals("String"))
                        {
                            // With TypeId "31" the default is an id into the enum list for 31, and
                            // the matching entry's Name is stored; a non-numeric default makes
                            // Convert.ToInt32 throw.
                            if (deElement.Attribute("TypeId") != null && deElement.Attribute("TypeId").Value.Equals("31"))
                            {
                                List<CommonMstData> comDataVar = lhe.GetTotalEnumList(31).Where(x => x.Id.Equals(Convert.ToInt32(deElement.Attribute("DefaultValue").Value))).ToList();
                                if (comDataVar != null && comDataVar.Count > 0)
                                {
                                    headerData.GetType().GetProperty(propertyInfo.Name).SetValue(headerData, comDataVar[0].Name);
                                }
                            }
                            else
                            {
                                // Any other String property receives the configured text as it is.
                                headerData.GetType().GetProperty(propertyInfo.Name).SetValue(headerData, deElement.Attribute("DefaultValue").Value);
                            }
                        }
                        else if (value.Equals("Decimal"))
                        {
                            decimal dval = 0;
                            // A value that does not parse still sets the property: "abc" stores 0,
                            // because dval keeps its initial 0.
                            var isDecimal = decimal.TryParse(deElement.Attribute("DefaultValue").Value, out dval);
                            headerData.GetType().GetProperty(propertyInfo.Name).SetValue(headerData, dval);
                        }
                        else if (value.Equals("Int32"))
                        {
                            int dval = 0;
                            var isDecimal = int.TryParse(deElement.Attribute("DefaultValue").Value, out dval);
                            headerData.GetType().GetProperty(propertyInfo.Name).SetValue(headerData, dval);
                        }
                        else if (value.Equals("Boolean"))
                        {
                            // Booleans are configured as numbers: "1" and "2" give true, "0" gives
                            // false, and text such as "true" fails int.TryParse and so gives
                            // false.
                            int dval = 0;
                            var isDecimal = int.TryParse(deElement.Attribute("DefaultValue").Value, out dval);
                            bool res = Convert.ToBoolean(dval);
                            headerData.GetType().GetProperty(propertyInfo.Name).SetValue(headerData, res);
                        }
                    }
                    else
                    {
                        // The nested branch scans every property of headerData and sets memberName
                        // on each non-null property value that has a property of that name.
                        var type = headerData.GetType();
                        IList<PropertyInfo> props = new List<PropertyInfo>(type.GetProperties());
                        foreach (PropertyInfo info in props)
                        {
                            object value = info.GetValue(headerData, null);
                            // For a dotted path such as "A.B", only property A is used and B is
                            // looked up on its value.
                            string[] s = bindingMember.Split('.');
                            string memberName = bindingMember;
                            // With a dotted path only the first two parts are used: "A.B.C" looks
                            // for property B on A. A path without a dot is tried on every property
                            // value, so several nested objects can receive the default.
                            if (s != null && s.Count() > 1)
                            {
                                if (!info.Name.Equals(s[0]))
                                    continue;
                                memberName = s[1];
                            }
                            // A property whose value is null is skipped.
                            if (value == null)
                                continue;
                            // Only CommonMstData, PartyMstData, String, Decimal and Int32 are
                            // handled at this nested level; other types such as Boolean are left
                            // unchanged.
                            var secondPropInfo = value.GetType().GetProperty(memberName);
                            if (secondPropInfo != null)
                            {
                                string v = secondPropInfo.PropertyType.Name.ToString();
                                if (v.Equals("CommonMstData"))
                                {
                                    if (comboList != null)
                                    {
                                        List<CommonMstData> a = comboList as List<CommonMstData>;
                                        if (a != null && a.Count > 0)
                                        {
                                            // As in the direct branch, a list hit with Id > 0 is
                                            // used, and otherwise the record is loaded by id and
                                            // checked against the list. This branch runs only when
                                            // a combo list was passed.
                                            var item = lh.GetCommonMstDataByGivenList(deElement.Attribute("DefaultValue").Value, a);
                                            if (item.Id > 0)
                                                value.GetType().GetProperty(secondPropInfo.Name).SetValue(value, item);
                                            else
                                            {
                                                item = lh.GetMasterDataFromDataBaseUsingMstId(deElement.Attribute("DefaultValue").Value);
                                                value.GetType().GetProperty(secondPropInfo.Name).SetValue(value, lh.ValidateWithGivenIdAndList(item, a));
                                            }
                                        }
                                        else
                                        {
                                            value.GetType().GetProperty(secondPropInfo.Name).SetValue(value, lh.GetCommonMstData(deElement.Attribute("DefaultValue").Value));
                                        }
                                    }
                                }
                                else if (v.Equals("PartyMstData"))
                                {
                                    // A null or empty list falls back to the direct party lookup
                                    // by id.
                                    List<PartyMstData> a = comboList as List<PartyMstData>;
                                    if (a != null && a.Count > 0)
                                    {
                                        value.GetType().GetProperty(secondPropInfo.Name).SetValue(value, lh.GetPartyMstDataByGivenList(deElement.Attribute("DefaultValue").Value, a));
                                    }
                                    else
                                    {
                                        value.GetType().GetProperty(secondPropInfo.Name).SetValue(value, lh.GetPartyMstData(deElement.Attribute("DefaultValue").Value));
                                    }
                                }
                                else if (v.Equals("String"))
                                {
                                    // Nested strings receive the raw text; the TypeId "31" mapping
                                    // is applied only in the direct branch.
                                    value.GetType().GetProperty(secondPropInfo.Name).SetValue(value, deElement.Attribute("DefaultValue").Value);
                                }
                                else if (v.Equals("Decimal"))
                                {
                                    decimal dval = 0;
                                    var isDecimal = decimal.TryParse(deElement.Attribute("DefaultValue").Value, out dval);
                                    value.GetType().GetProperty(secondPropInfo.Name).SetValue(value, dval);
                                }
                                else if (v.Equals("Int32"))
                                {
                                    int dval = 0;
                                    var isDecimal = int.TryParse(deElement.Attribute("DefaultValue").Value, out dval);
                                    value.GetType().GetProperty(secondPropInfo.Name).SetValue(value, dval);
                                }
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Sets a button panel's caption and visibility from the element whose ColumnName equals
        /// the button's current text.
        /// </summary>
        private void SetButtonsFieldsCaptions(List<XElement> columnsXEleList,
                                                   List<CustomLabel> labelsList, StackPanel sp, List<Button> btnsList)
        {
            if (btnsList[0].Content != null)
            {
                // Content is replaced with the caption below, so a later call on the same panel
                // matches the caption text instead of the original column name.
                List<XElement> columnsList = columnsXEleList.Where(x => x.Attribute("ColumnName")
                   .Value.Equals(btnsList[0].Content.ToString())).ToList();
                if (columnsList != null && columnsList.Count > 0)
                {
                    if (!string.IsNullOrEmpty(columnsList[0].Attribute("Caption").Value))
                    {
                        btnsList[0].Content = columnsList[0].Attribute("Caption").Value;
                    }
                    // The string compare with "0" means only exactly "0" shows the panel; any
                    // other value, including a missing attribute's replacement, collapses it.
                    if (columnsList[0].Attribute("IsHidden").Value == "0")
                    {
                        sp.Visibility = Visibility.Visible;
                    }
                    else
                    {
                        sp.Visibility = Visibility.Collapsed;
                    }
                }
            }
        }
        /// <summary>
        /// Applies the shared flags to a configured header panel: IsHidden sets the panel's
        /// visibility, IsRequired = 1 adds a marker run and clears IsConfigurable, and IsReadOnly =
        /// 1 disables the whole panel. Neither flag is reversed here when its attribute is 0.
        /// </summary>
        private void GetCommonProperties(CustomLabel customLabel, StackPanel sp, XElement headerElement)
        {
            // IsHidden is required on every header element; it is converted to an int without a
            // null check, unlike the two attributes below.
            if (Convert.ToInt32(headerElement.Attribute("IsHidden").Value) == 0)
            {
                sp.Visibility = Visibility.Visible;
            }
            else
            {
                sp.Visibility = Visibility.Collapsed;
            }
            // Setting IsConfigurable to false is what makes DoUserRequiredHeaderValidation check
            // this panel's inputs.
            if (headerElement.Attribute("IsRequired") != null && (Convert.ToInt32(headerElement.Attribute("IsRequired").Value) == 1))
            {
                CustomRun customRun = new CustomRun();
                // The marker is added only while the label has at most one inline, so a label that
                // already holds the ConfigTypeId 1 run, or a marker from an earlier run, does not
                // get another one.
                if (!(customLabel.Inlines.Count > 1))
                    customLabel.Inlines.Add(customRun);
                customLabel.IsConfigurable = false;
            }
            // Disabling the StackPanel disables the label and every input it holds.
            if (headerElement.Attribute("IsReadOnly") != null && (Convert.ToInt32(headerElement.Attribute("IsReadOnly").Value) == 1))
            {
                sp.IsEnabled = false;
            }
        }

        /// <summary>
        /// Returns the named property's value as text, or an empty string when obj has no such
        /// property. For the three master types the record's Name is returned (the base Name for
        /// parties), so a blank name counts as an empty value.
        /// </summary>
        private string GetPropertyValue(object obj, string pname)
        {
            PropertyInfo[] propertyInfos;
            propertyInfos = obj.GetType().GetProperties();
            foreach (PropertyInfo info in propertyInfos)
            {
                if (info.Name == pname)
                {
                    var type = info.PropertyType;
                    // Types are told apart by CLR type name, so any class named CommonMstData in
                    // any namespace takes this path.
                    if (type.Name == "CommonMstData")
                    {
                        var x = obj.GetType().GetProperty(pname);
                        CommonMstData cmData = (CommonMstData)x.GetValue(obj);
                        return cmData.Name;
                    }
                    else if (type.Name == "PartyMstData")
                    {
                        var x = obj.GetType().GetProperty(pname);
                        PartyMstData pmData = (PartyMstData)x.GetValue(obj);
                        return pmData.BaseData.Name;
                    }
                    else if (type.Name == "ItemMstData")
                    {
                        var x = obj.GetType().GetProperty(pname);
                        ItemMstData imData = (ItemMstData)x.GetValue(obj);
                        return imData.Name;
                    }
                    // Other types use ToString, so an Int32 of 0 gives "0" and a Decimal of 0.00
                    // gives "0.00" for the caller to convert back.
                    return info.GetValue(obj).ToString();
                }
            }
            return string.Empty;
        }

        /// <summary>
        /// Configures every column of a body grid and, by index, the footer column at the same
        /// position. Required columns get their star label shown and their binding path added to
        /// userRequiredDict, which the body validation uses later.
        /// </summary>
        public void ApplyingMasterBodyConfiguration(DataGrid dgBody,
                                                    DataGrid dgFooter, WrapPanel starWrapPanel,
                                                XElement bodyXElement, ref Dictionary<string, string> userRequiredDict)
        {
            // fcol pairs body and footer columns by position; when the footer has fewer columns,
            // the extra body columns get no footer column.
            int fcol = 0;
            foreach (DataGridColumn dgBodyColumn in dgBody.Columns)
            {
                DataGridColumn dgFooterColumn = null;
                if (dgFooter != null)
                {
                    if (fcol < dgFooter.Columns.Count)
                    {
                        dgFooterColumn = dgFooter.Columns[fcol];
                    }
                }
                if (bodyXElement != null && bodyXElement.HasElements)
                {
                    // An element applies when its ParentName is the grid's Name and its ColumnName
                    // equals the column's current header text; the header is overwritten with the
                    // caption, so a second run matches by caption.
                    List<XElement> headerBodyElements = bodyXElement.Elements().Where(x => x.Attribute("ParentName")
                                              .Value.Equals(dgBody.Name.ToString()) &&
                                              x.Attribute("ColumnName").Value
                                              .Equals(dgBodyColumn.Header.ToString()))
                                              .ToList();
                    if (headerBodyElements != null && headerBodyElements.Count > 0)
                    {
                        Label li = null;
                        string columnName = string.Empty;
                        // The star label and the binding path are both needed for required
                        // handling; without a star panel, the column name stays empty and nothing
                        // is added to the dictionary.
                        if (starWrapPanel != null)
                        {
                            li = GetStarLableForRequiredColumn(dgBodyColumn, starWrapPanel);
                            if (li != null)
                            {
                                columnName = GetColumnNameOfBodyColumn(dgBodyColumn);
                            }
                        }
                        // The column type is passed as an empty string, so each dictionary entry
                        // this call adds has an empty value.
                        ApplyBodyFieldConfiguration(headerBodyElements[0],
                                                    columnName,
                                                    string.Empty,
                                                    dgBodyColumn,
                                                    dgFooterColumn,
                                                    li, ref userRequiredDict);
                    }
                    else
                    {
                        // Columns with no configuration, or grids with no configuration at all,
                        // still get a menu caption when they are combo columns.
                        ApplyingMasterCaptionToTheBodyComboBoxValues(dgBodyColumn);
                    }
                }
                else
                {
                    ApplyingMasterCaptionToTheBodyComboBoxValues(dgBodyColumn);
                }
                fcol = fcol + 1;
            }

        }

        /// <summary>
        /// Finds the star label for a column. It loads a fresh copy of the header template, expects
        /// a WrapPanel whose second child is a TextBlock bound by ElementName for Visibility, and
        /// returns the first star-panel Label with that name, or null.
        /// </summary>
        private Label GetStarLableForRequiredColumn(DataGridColumn dgBodyColumn, WrapPanel starWrapPanel)
        {
            DataTemplate dt = dgBodyColumn.HeaderTemplate;
            if (dt != null)
            {
                // LoadContent creates a new instance, so only the binding's ElementName is read
                // from it; the returned label is the one in starWrapPanel.
                WrapPanel wp = dt.LoadContent() as WrapPanel;
                if (wp != null)
                {
                    if (wp.Children.Count > 1)
                    {
                        string bindingMember = string.Empty;
                        // Only the second child is examined; a template with a single child gives
                        // null.
                        TextBlock tb = (wp.Children[1]) as TextBlock;
                        var dataElement = tb.GetBindingExpression(TextBlock.VisibilityProperty);
                        if (dataElement != null)
                        {
                            if (dataElement.ParentBinding.ElementName != null)
                            {
                                bindingMember = dataElement.ParentBinding.ElementName.ToString();
                                List<Label> l = starWrapPanel.Children.OfType<Label>().ToList();
                                if (l != null && l.Count > 0)
                                {
                                    // The match is on the Label's Name; the first match is
                                    // returned.
                                    List<Label> li = l.Where(x => x.Name.Equals(bindingMember)).ToList();
                                    if (li != null && li.Count > 0)
                                    {
                                        return li[0];
                                    }
                                }
                            }
                        }
                    }
                }
            }
            return null;
        }

        /// <summary>
        /// Applies one body element to a column and its footer: caption, width, visibility,
        /// required flag and read-only style. A hidden column returns early, so its required and
        /// read-only settings are not applied.
        /// </summary>
        public void ApplyBodyFieldConfiguration(XElement bodyElement, string columnName, string columnType,
                                                DataGridColumn col, DataGridColumn footerCol, Label lbl,
                                                ref Dictionary<string, string> userRequiredDict)
        {
            // ConfigTypeId comes from whichever of the four entry column types the column is;
            // other column types keep 0.
            int configTypeId = 0;
            if (col is EntryDataGridTextColumn)
            {
                configTypeId = (col as EntryDataGridTextColumn).ConfigTypeId;
            }
            else if (col is EntryDataGridComboBoxColumn)
            {
                configTypeId = (col as EntryDataGridComboBoxColumn).ConfigTypeId;
            }
            else if (col is EntryDataGridTemplateColumn)
            {
                configTypeId = (col as EntryDataGridTemplateColumn).ConfigTypeId;
            }
            else if (col is EntryDataGridCheckBoxColumn)
            {
                configTypeId = (col as EntryDataGridCheckBoxColumn).ConfigTypeId;
            }
            // With no caption, combo columns take the caption of the menu item whose id equals the
            // column's TypeId, as unconfigured combo columns do.
            if (!string.IsNullOrEmpty(bodyElement.Attribute("Caption").Value))
            {
                col.Header = bodyElement.Attribute("Caption").Value;
            }
            else
            {
                if (col is EntryDataGridComboBoxColumn)
                {
                    var dgc = (col as EntryDataGridComboBoxColumn);
                    List<LandevelMenuItemData> fusMenuList = LoginUserSession._LandevelMenuItemDataList.Where(x => !string.IsNullOrEmpty(x.MenuItemCaption)).ToList();
                    List<LandevelMenuItemData> fusMenu = fusMenuList.Where(x => x.MenuItemId.Equals(dgc.TypeId)).ToList();
                    if (fusMenu != null && fusMenu.Count > 0)
                    {
                        col.Header = fusMenu[0].MenuItemCaption;
                    }
                }
            }
            // The width is applied to the body and footer columns alike, so "120" gives both 120
            // device-independent units and keeps them aligned.
            if (!string.IsNullOrEmpty(bodyElement.Attribute("Width").Value))
            {
                col.Width = Convert.ToDouble(bodyElement.Attribute("Width").Value);
                if (footerCol != null)
                {
                    footerCol.Width = Convert.ToDouble(bodyElement.Attribute("Width").Value);
                }
            }
            // Columns with ConfigTypeId 1 ignore IsHidden and keep their current visibility.
            if (configTypeId != 1)
            {
                if (Convert.ToInt32(bodyElement.Attribute("IsHidden").Value) == 1)
                {
                    col.Visibility = Visibility.Collapsed;
                    if (footerCol != null)
                    {
                        footerCol.Visibility = Visibility.Collapsed;
                    }
                    // The early return skips the required and read-only steps for hidden columns,
                    // so a hidden required column is never added to the dictionary.
                    return;
                }
                else
                {
                    col.Visibility = Visibility.Visible;
                    if (footerCol != null)
                    {
                        footerCol.Visibility = Visibility.Visible;
                    }
                }
            }
            // A required marker needs both a star label and a binding path, and both come from
            // ApplyingMasterBodyConfiguration.
            if (lbl != null && !string.IsNullOrEmpty(columnName))
            {
                if (Convert.ToInt32(bodyElement.Attribute("IsRequired").Value) == 1)
                {
                    lbl.Visibility = Visibility.Visible;
                    // ContainsKey guards the Add, so a path that is already present keeps its
                    // first value and Add never throws on a duplicate.
                    if (userRequiredDict != null && !userRequiredDict.ContainsKey(columnName))
                    {
                        // The key check lets the same binding path be added twice, for example
                        // when two grids share a column path in one ApplyMasterConfiguration
                        // call, or when this runs twice on one dictionary.
                        userRequiredDict.Add(columnName, columnType);
                    }
                }
            }
            // Read-only columns get the read-only cell style from a resource dictionary, which is
            // loaded from the pack URI each time this branch runs.
            if (bodyElement.Attribute("IsReadOnly") != null && (Convert.ToInt32(bodyElement.Attribute("IsReadOnly").Value) == 1))
            {
                col.IsReadOnly = true;
                ResourceDictionary res = new ResourceDictionary();
                res.Source = new Uri("pack://application:,,,/LandevelResourcesLib;component/Resources/DataGridCellStyle.xaml", UriKind.RelativeOrAbsolute);
                col.CellStyle = (Style)res["DataGridCellReadOnlyStyle"];
            }

        }

        /// <summary>
        /// Returns the binding path of a column's value. Text, check box and formula columns use
        /// their Binding; combo columns use SelectedItemBinding; template columns use the
        /// SelectedItem binding of a ComboBox at the root of the editing template. Anything else
        /// gives an empty string.
        /// </summary>
        private string GetColumnNameOfBodyColumn(DataGridColumn dgBodyColumn)
        {
            string columnName = string.Empty;
            if (dgBodyColumn is EntryDataGridTextColumn)
            {
                DataGridTextColumn dgc = dgBodyColumn as DataGridTextColumn;
                columnName = (dgc.Binding as Binding).Path.Path.ToString();
            }
            else if (dgBodyColumn is EntryDataGridComboBoxColumn)
            {
                DataGridComboBoxColumn dgc = dgBodyColumn as DataGridComboBoxColumn;
                columnName = (dgc.SelectedItemBinding as Binding).Path.Path.ToString();
            }
            else if (dgBodyColumn is EntryDataGridCheckBoxColumn)
            {
                var dgc = dgBodyColumn as EntryDataGridCheckBoxColumn;
                columnName = (dgc.Binding as Binding).Path.Path.ToString();
            }
            else if (dgBodyColumn is EntryDataGridTemplateColumn)
            {
                DataGridTemplateColumn dgc = dgBodyColumn as DataGridTemplateColumn;
                if (dgc != null)
                {
                    // Only template columns whose editing template's root is a ComboBox yield a
                    // path; other template columns give an empty name and are never marked
                    // required.
                    if (dgc.CellEditingTemplate != null)
                    {
                        UIElement cEle = dgc.CellEditingTemplate.LoadContent() as UIElement;
                        if (cEle != null && cEle is ComboBox)
                        {
                            ComboBox combo = (ComboBox)cEle;
                            if (combo != null)
                            {
                                var getBindingExpression = combo.GetBindingExpression(ComboBox.SelectedItemProperty);
                                if (getBindingExpression != null)
                                    columnName = getBindingExpression.ParentBinding.Path.Path.ToString();
                            }
                        }
                    }
                }
            }
            else if (dgBodyColumn is EntryDataGridFormulaColumn)
            {
                // Formula columns are read through the DataGridTextColumn Binding, the same as
                // text columns.
                DataGridTextColumn dgc = dgBodyColumn as DataGridTextColumn;
                columnName = (dgc.Binding as Binding).Path.Path.ToString();
            }
            return columnName;
        }

        /// <summary>
        /// Gives an unconfigured combo column the caption of the first menu item with a non-empty
        /// caption whose id equals the column's TypeId; other column types are left unchanged.
        /// </summary>
        private void ApplyingMasterCaptionToTheBodyComboBoxValues(DataGridColumn col)
        {
            if (col is EntryDataGridComboBoxColumn)
            {
                var dgc = (col as EntryDataGridComboBoxColumn);
                List<LandevelMenuItemData> fusMenuList = LoginUserSession._LandevelMenuItemDataList.Where(x => !string.IsNullOrEmpty(x.MenuItemCaption)).ToList();
                List<LandevelMenuItemData> fusMenu = fusMenuList.Where(x => x.MenuItemId.Equals(dgc.TypeId)).ToList();
                if (fusMenu != null && fusMenu.Count > 0)
                {
                    col.Header = fusMenu[0].MenuItemCaption;
                }
            }
        }
        #endregion

        #region Tabs
        /// <summary>
        /// Applies captions and visibility to each tab from the Tabs elements whose TabName equals
        /// the tab's Name, and selects the first visible tab in list order. If no tab ends up
        /// marked visible, the whole tab control is collapsed.
        /// </summary>
        public void ApplyTabsConfiguration(XElement tabsElement, List<TabItem> tabsList, TabControl tabControl)
        {
            if (tabsList != null && tabsList.Count > 0)
            {
                List<TabItem> tabsToSelect = new List<TabItem>();
                foreach (TabItem tab in tabsList)
                {
                    // Tabs without a matching element are neither hidden nor counted as visible,
                    // so if no tab matches any element the control is collapsed even though its
                    // tabs are still showing.
                    foreach (XElement tabXEle in tabsElement.Elements().Where(x => x.Attribute("TabName").Value.Equals(tab.Name)))
                    {
                        if (!string.IsNullOrEmpty(tabXEle.Attribute("Caption").Value))
                        {
                            tab.Header = tabXEle.Attribute("Caption").Value;
                        }
                        if (Convert.ToInt32(tabXEle.Attribute("IsHidden").Value) == 1)
                        {
                            tab.Visibility = Visibility.Collapsed;
                        }
                        else
                        {
                            tab.Visibility = Visibility.Visible;
                            tabsToSelect.Add(tab);
                        }
                    }
                }
                // Selection follows the order of tabsList, not the order of the XML elements.
                if (tabsToSelect.Count > 0)
                {
                    tabControl.SelectedItem = tabsToSelect[0];
                }
                else
                {
                    tabControl.Visibility = Visibility.Collapsed;
                }
            }
        }
        #endregion

        #region Tabs

        /// <summary>
        /// Loads the configuration for the menu item and the session role, then applies each
        /// top-level section, in XML order, to the screen's controls. A null or empty result leaves
        /// the screen unchanged. Required body paths are added to the caller's dictionary.
        /// </summary>
        public void ApplyMasterConfiguration(int masterTypeI,
            INotifyPropertyChanged data,
            List<WrapPanel> wpList, List<DataGrid> dgList,
            List<TabItem> tabList, WrapPanel wpStar, TabControl tab, Dictionary<string, string> userRequiredBodyDict,
            WrapPanel wpMas)
        {
            // The role always comes from the session, so the configuration is per logged-in role,
            // not per user.
            XElement configData = GetScreenConfigurationData(masterTypeI, LoginUserSession._userRoleId);
            if (configData != null && configData.HasElements)
            {
                foreach (XElement eachSection in configData.Elements())
                {
                    // Sections are recognised by element name; elements other than Header, Body
                    // and Tabs are ignored.
                    if (eachSection.Name.ToString() == "Header")
                    {
                        List<XElement> headerColumns = eachSection.Elements().ToList();
                        foreach (WrapPanel wp in wpList)
                        {
                            GetMasterConfiguration(headerColumns, data, wp);
                        }
                        if (wpMas != null)
                        {
                            // After the header is configured, the visible StackPanel children of
                            // wpMas are counted to size it. The count reflects the visibility just
                            // set from IsHidden.
                            int vCount = 0;
                            foreach (StackPanel sp in wpMas.Children)
                            {
                                if (sp.Visibility == Visibility.Visible)
                                {
                                    vCount++;
                                }
                            }
                            MasterScreenConfigurationAdjustmentProcess(vCount, wpMas);
                        }
                    }
                    else if (eachSection.Name.ToString() == "Body")
                    {
                        // Body grids are configured without a footer, and all of them share the
                        // same star panel and dictionary.
                        foreach (DataGrid dg in dgList)
                        {
                            ApplyingMasterBodyConfiguration(dg, null, wpStar, eachSection, ref userRequiredBodyDict);

                        }
                    }
                    else if (eachSection.Name.ToString() == "Tabs")
                    {
                        ApplyTabsConfiguration(eachSection, tabList, tab);
                    }
                }
            }
        }

        /// <summary>
        /// Caps the master panel's height by the number of visible fields: 4 gives 150, 10 gives
        /// 180, and 17 or more leaves MaxHeight as it was.
        /// </summary>
        private void MasterScreenConfigurationAdjustmentProcess(int visibleColumnCount, WrapPanel wpMas)
        {
            if (visibleColumnCount > 5 && visibleColumnCount < 17)
            {
                wpMas.MaxHeight = 180;
            }
            if (visibleColumnCount < 6)
            {
                wpMas.MaxHeight = 150;
            }
        }
        #endregion
    }
}
