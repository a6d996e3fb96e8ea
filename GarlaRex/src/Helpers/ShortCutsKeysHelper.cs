/*
 * Builds and shows a modal help window listing the keyboard shortcuts for one screen. WindowHelper
 * asks HelperDesign for a Grid, which wraps the stack panel from PrepareMainSP. PrepareMainSP
 * picks a fixed shortcut set by window type id and appends the common set. For type 20 it also
 * adds a screen-specific box when TransWiseShortcutKeys has a list for the menu item, and it ends
 * with a Description box. The field _gbHeight carries the summed height of the shortcut boxes, so
 * the Description box, built last, takes what is left of a 390-unit budget.
 */
using GarlaRex.ControlFactory;
using TalleTor;
using TalleTor.Constants;
using System;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;

namespace GarlaRex.Helpers
{
    public class ShortCutsKeysHelper
    {
        /// <summary>
        /// Running total of the shortcut box heights: PrepareShortCutkeys sets it,
        /// PrepareScreenWiseShortCutkeys adds to it, and PrepareGB subtracts it from 390, so
        /// PrepareGB must run after both.
        /// </summary>
        int _gbHeight = 0;

        /// <summary>
        /// Each entry becomes one row in the window: the key is the action label and the value is
        /// the key text shown in bold.
        /// </summary>
        Dictionary<string, string> MastersInterfaceShortCuts = new Dictionary<string, string>() {
        {"Save", "Ctrl +S/F1"},
        {"Clear", "Ctrl + L"},
        {"Refresh", "Ctrl + F5"},
        {"Show Inacative", "Ctrl +T"},
        {"Configuration", "Ctrl + G"},
        {"New Group", "Ctrl + P"},
        {"New Master", "Ctrl + N"}
        };

        Dictionary<string, string> TranscationInterfaceShortCuts = new Dictionary<string, string>() {
        {"Save", "Ctrl + S/F1"},
        {"Clear", "Ctrl + L"},
        {"Refresh", "Ctrl + F5"},
        {"Reprint", "Ctrl + F2"},
        {"Print Design", "Ctrl + D"},
        {"Configuration", "Ctrl + G"},
        {"Edit", "Ctrl + E"},
        {"Print", "Ctrl + P"},
        {"Delete", "Ctrl + Del"},
        {"Cancel", "Ctrl + F4"},
        {"View", "Ctrl + W"},
        {"Report ","Ctrl + F6"}
        };

        Dictionary<string, string> ReportInterfaceShortCuts = new Dictionary<string, string>() {
        {"Print", "Ctrl + P"},
        {"Print Design", "Ctrl + D"},
        {"Clear", "Ctrl + L"},
        {"Configuration", "CLT + G"},
        {"Email", "Ctrl + E"},
        {"Export", "Ctrl + X"},
        {"SMS", "Ctrl + M"}
        };

        Dictionary<string, string> ImportInterfaceShortCuts = new Dictionary<string, string>() {
        {"Save", "Ctrl + S / F1"},
        {"Clear", "Ctrl + L"}
        };

        /// <summary>
        /// Appended after every type-specific set, so it is counted in that box's height.
        /// </summary>
        Dictionary<string, string> CommonInterfaceShortCuts = new Dictionary<string, string>() {
        {"Help", "Ctrl + F1"},
        {"Minimize", "Ctrl + I"},
        {"Close", "Esc"}
        };

        public ShortCutsKeysHelper()
        { 

        }

        /// <summary>
        /// The title carries the menu item name and id, plus the base menu id only when it is
        /// positive; for example, name "Sales", id 2131 and base 0 give "Help  (Sales - 2131)".
        /// </summary>
        public void WindowHelper(LandevelMenuItemData fmdata, int windowTypeId)
        {
            Grid mainGrid = null;

            mainGrid = HelperDesign(fmdata, windowTypeId);

            if (mainGrid != null)
            {
                string bmInfo = string.Empty;
                if (fmdata.BaseMenuItemId > 0)
                {
                    bmInfo = " --> BaseMenu - " + fmdata.BaseMenuItemId.ToString();
                }
                CustomWindow cwin = new CustomWindow(mainGrid, string.Empty, string.Empty, "Help  (" + fmdata.MenuItemName + " - " + fmdata.MenuItemId + bmInfo + ")");
                // Reset once the layout has taken its heights, so a later call on the same
                // instance starts its Description budget from zero again.
                _gbHeight = 0;
                cwin.Height = 500;
                cwin.Width = 800;
                cwin.ShowDialog();
            }
        }

        Grid HelperDesign(LandevelMenuItemData fmdata, int windowTypeId)
        {
            Grid mainGrid = new Grid();
            mainGrid.Children.Add(PrepareMainSP(fmdata.MenuItemId, windowTypeId));
            return mainGrid;
        }

        /// <summary>
        /// For Masters (7 + 3 = 10 entries) the shortcut box is 70 high, which leaves 390 - 70 =
        /// 320 for this box.
        /// </summary>
        private GroupBox PrepareGB()
        {
            CustomGroupBox groupBox = new CustomGroupBox();
            groupBox.FontSize = 13;

            groupBox.Height = 390 - _gbHeight;
            groupBox.Header = "Description";

            return groupBox;
        }

        private GroupBox PrepareShortCutkeys(Dictionary<string, string> interfaceList, Dictionary<string, string> commonList)
        {
            CustomGroupBox groupBox = new CustomGroupBox();
            int gbHeight = PrepareGroupBoxHeight(interfaceList, commonList, null);
            groupBox.Height = gbHeight;
            // Overwrites rather than adds, because this is always the first shortcut box in the
            // layout.
            _gbHeight = gbHeight;
            groupBox.Header = "Shortcut Keys";

            WrapPanel wrapPanel = new WrapPanel();
            wrapPanel.Orientation = Orientation.Vertical;

            foreach (var data in interfaceList)
            {
                wrapPanel.Children.Add(PrepareSPForShortcuts(data));
            }
            foreach (var data in commonList)
            {
                wrapPanel.Children.Add(PrepareSPForShortcuts(data));
            }
            groupBox.Content = wrapPanel;

            return groupBox;
        }

        /// <summary>
        /// Reserves 25 units per group of four entries, rounded up, plus padding that grows with
        /// the total count; null lists count as zero. For example, Transaction 12 + common 3 = 15
        /// gives padding 45 and ceil(15 / 4) = 4, so 100 + 45 = 145. An empty total still gives 40.
        /// </summary>
        private int PrepareGroupBoxHeight(Dictionary<string, string> interfaceList, Dictionary<string, string> commonList, Dictionary<string, string> screenWiseList)
        {
            int listCount = 0; int gbHeight = 0;
            if (interfaceList != null) listCount += interfaceList.Count;
            if (commonList != null) listCount += commonList.Count;
            if (screenWiseList != null) listCount += screenWiseList.Count;
            if (listCount <= 12)
            {
                gbHeight = 40;
            }
            else if (listCount <= 16)
            {
                gbHeight = 45;
            }
            else if (listCount <= 20)
            {
                gbHeight = 50;
            }
            else if (listCount > 20)
            {
                gbHeight = 60;
            }

            decimal val = Convert.ToDecimal(listCount) / 4;
            return (Convert.ToInt32(Math.Ceiling(val)) * 25) + gbHeight;
        }

        private GroupBox PrepareScreenWiseShortCutkeys(Dictionary<string, string> ScreenWiseList)
        {
            CustomGroupBox groupBox = new CustomGroupBox();
            int temp = PrepareGroupBoxHeight(null, null, ScreenWiseList);
            // Added to the total so the Description box shrinks by both shortcut boxes.
            _gbHeight = _gbHeight + temp;
            groupBox.Height = temp;
            groupBox.Header = "Screen Wise Shortcut Keys";

            WrapPanel wrapPanel = new WrapPanel();
            wrapPanel.Orientation = Orientation.Vertical;           

            foreach (var data in ScreenWiseList)
            {
                wrapPanel.Children.Add(PrepareSPForShortcuts(data));
            }
            groupBox.Content = wrapPanel;
            return groupBox;
        }

        /// <summary>
        /// One row: the action label is 100 wide and the key text is bold and 80 wide.
        /// </summary>
        private StackPanel PrepareSPForShortcuts(KeyValuePair<string, string> data)
        {
            StackPanel sp = new StackPanel();
            sp.Orientation = Orientation.Horizontal;
            sp.Margin = new Thickness(5, 0, 0, 5);

            CustomLabel lblData = new CustomLabel();
            lblData.Width = 100;
            lblData.Height = 25;
            lblData.FontSize = 13;
            lblData.Text = data.Key;

            CustomLabel lblKey = new CustomLabel();
            lblKey.Width = 80;
            lblKey.Height = 25;
            lblKey.FontSize = 13;
            lblKey.FontWeight = FontWeights.Bold;
            lblKey.Text = data.Value;

            sp.Children.Add(lblData);
            sp.Children.Add(lblKey);

            return sp;
        }

        /// <summary>
        /// Types 21 and 20 share the transaction set, but only 20 looks up screen-specific keys.
        /// Types 30 and 31 both use the report set. Any other id adds no shortcut box, leaving only
        /// the Description box at the full 390 when _gbHeight is zero.
        /// </summary>
        private StackPanel PrepareMainSP(int menuItemId, int windowTypeId)
        {
            StackPanel sp = new StackPanel();
            sp.Orientation = Orientation.Vertical;
            sp.Margin = new Thickness(10, 20, 0, 0);

            switch (windowTypeId)
            {
                case 10:
                    sp.Children.Add(PrepareShortCutkeys(MastersInterfaceShortCuts, CommonInterfaceShortCuts));
                    break;
                case 20:
                    // The lookup returns null for menu ids without a list, and in that case no
                    // extra box is added.
                    Dictionary<string, string> screenWiseList = new TransWiseShortcutKeys().ScreenWiseShortcutKeysList(menuItemId);
                    sp.Children.Add(PrepareShortCutkeys(TranscationInterfaceShortCuts, CommonInterfaceShortCuts));
                    if (screenWiseList != null) sp.Children.Add(PrepareScreenWiseShortCutkeys(screenWiseList));
                    break;
                case 21:
                    sp.Children.Add(PrepareShortCutkeys(TranscationInterfaceShortCuts, CommonInterfaceShortCuts));
                    break;
                case 30:
                    sp.Children.Add(PrepareShortCutkeys(ReportInterfaceShortCuts, CommonInterfaceShortCuts));
                    break;
                case 31:
                    sp.Children.Add(PrepareShortCutkeys(ReportInterfaceShortCuts, CommonInterfaceShortCuts));
                    break;
                case 40:
                    sp.Children.Add(PrepareShortCutkeys(ImportInterfaceShortCuts, CommonInterfaceShortCuts));
                    break;
            }
            // Added last because its height depends on the _gbHeight left by the boxes above.
            sp.Children.Add(PrepareGB());
            return sp;
        }
    }
}
