/*
 * Moves keyboard focus to the first enterable control inside a header panel, trying a fixed series
 * of layout shapes in turn. Each overload first checks two static flags on the combo box classes
 * and does nothing if either is true. It then assumes the header's children are StackPanels of
 * controls. If enumerating them as that type throws, the catch falls back to the next shape,
 * ending with the header's own direct children. The instance field focusApplied carries the "focus
 * was set" signal from an inner control loop out to the loop over panels, so both loops can stop.
 */
using System.Windows;
using System.Windows.Controls;


using GarlaRex.ControlFactory;

namespace GarlaRex.Helpers
{
    public class FocusHelper
    {
        /// <summary>
        /// Set when a matching control has been given focus inside an inner loop, and read by the
        /// enclosing loop to stop scanning further panels; the nested-panel paths clear it before
        /// leaving that loop.
        /// </summary>
        bool focusApplied = false;
        /// <summary>
        /// For a WrapPanel header, tries three layouts in order: rows of StackPanels, then
        /// WrapPanels of HorizontalStackPanels, then controls placed directly in the header; the
        /// searched types are CustomTextBox, CustomComboBox and CustomPartyComboBox.
        /// </summary>
        public void ControlFocusApplying(WrapPanel wpHeader)
        {
            // When either static accoountWindowOpened flag is true, nothing is focused and the
            // method returns at once.
            if (ControlFactory.CustomComboBox.accoountWindowOpened == false && ControlFactory.ProductComboBox.accoountWindowOpened == false)
            {
                try
                {
                    // The typed foreach casts each child to StackPanel, so the first child of
                    // another type throws InvalidCastException and sends control to the catch,
                    // after the panels before it were already scanned; any other exception here,
                    // including one from Focus, also leads to the fallback.
                    foreach (StackPanel spPanel in wpHeader.Children)
                    {
                        // Hidden, collapsed or disabled panels are skipped, so focus lands in the
                        // first visible, enabled panel that holds a matching control.
                        if ((spPanel as UIElement).Visibility == System.Windows.Visibility.Visible && (spPanel as UIElement).IsEnabled)
                        {
                            // Children are checked in collection order, so the first control of
                            // any listed type wins; the bool returned by Focus is not checked, and
                            // the scan stops at the match either way.
                            foreach (UIElement child in spPanel.Children)
                            {
                                if (child is CustomTextBox)
                                {
                                    (child as CustomTextBox).Focus();
                                    focusApplied = true;
                                    break;
                                }
                                else if (child is CustomComboBox)
                                {
                                    (child as CustomComboBox).Focus();
                                    focusApplied = true;
                                    break;
                                }
                                else if (child is CustomPartyComboBox)
                                {
                                    (child as CustomPartyComboBox).Focus();
                                    focusApplied = true;
                                    break;
                                }
                            }
                            // Clearing the flag and breaking here ends the scan at the first panel
                            // that took focus; a visible panel with no matching control leaves the
                            // flag false, and the next panel is tried.
                            if (focusApplied)
                            {
                                focusApplied = false;
                                break;
                            }
                        }
                    }
                }
                catch
                {
                    // Example: a header holding [StackPanel with no matching control, Button]
                    // scans the StackPanel and then throws on the Button; this block throws at
                    // once because a StackPanel is not a WrapPanel, and the final catch finds
                    // neither child matching, so nothing gets focus.
                    try
                    {
                        // Every header child must be a WrapPanel, and every child of those a
                        // HorizontalStackPanel, or the cast throws and the last fallback runs.
                        foreach (WrapPanel wpPanel in wpHeader.Children)
                        {
                            if ((wpPanel as UIElement).Visibility == System.Windows.Visibility.Visible && (wpPanel as UIElement).IsEnabled)
                            {
                                foreach (HorizontalStackPanel spPanel in (wpPanel as WrapPanel).Children)
                                {
                                    if ((spPanel as UIElement).Visibility == System.Windows.Visibility.Visible && (spPanel as UIElement).IsEnabled)
                                    {
                                        foreach (UIElement child in spPanel.Children)
                                        {
                                            if (child is CustomTextBox)
                                            {
                                                (child as CustomTextBox).Focus();
                                                focusApplied = true;
                                                break;
                                            }
                                            else if (child is CustomComboBox)
                                            {
                                                (child as CustomComboBox).Focus();
                                                focusApplied = true;
                                                break;
                                            }
                                            else if (child is CustomPartyComboBox)
                                            {
                                                (child as CustomPartyComboBox).Focus();
                                                focusApplied = true;
                                                break;
                                            }
                                        }
                                        // This break leaves only the HorizontalStackPanel loop;
                                        // the flag stays true so the check below can also stop the
                                        // WrapPanel loop.
                                        if (focusApplied)
                                        {
                                            break;
                                        }
                                    }
                                }
                                // This check runs once per WrapPanel, after its inner panels
                                // have been scanned or one of them has taken focus.
                                if (focusApplied)
                                {
                                    focusApplied = false;
                                    break;
                                }
                            }
                        }
                    }
                    catch
                    {
                        // Only this path checks the header's own visibility and enabled state,
                        // since the try blocks above check only their child panels; an exception
                        // thrown here is not caught and reaches the caller.
                        if (wpHeader.Visibility == System.Windows.Visibility.Visible && wpHeader.IsEnabled)
                        {
                            foreach (UIElement item in wpHeader.Children)
                            {
                                if (item is CustomTextBox)
                                {
                                    (item as CustomTextBox).Focus();
                                    focusApplied = true;
                                    break;
                                }
                                else if (item is CustomComboBox)
                                {
                                    (item as CustomComboBox).Focus();
                                    focusApplied = true;
                                    break;
                                }
                                else if (item is CustomPartyComboBox)
                                {
                                    (item as CustomPartyComboBox).Focus();
                                    focusApplied = true;
                                    break;
                                }
                                if (focusApplied)
                                {
                                    focusApplied = false;
                                    break;
                                }
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// For a StackPanel header, tries just two layouts: child StackPanels of controls, then
        /// controls directly in the header. The nested scan looks for CustomTextBox,
        /// CustomComboBox, CustomComboCheckBox and ReportDatePicker, while the direct-children
        /// fallback also accepts ReportAdvancedFilterTextBox, so that control can be focused only
        /// on the fallback path.
        /// </summary>
        public void ControlFocusApplying(StackPanel wpHeader)
        {
            if (ControlFactory.CustomComboBox.accoountWindowOpened == false && ControlFactory.ProductComboBox.accoountWindowOpened == false)
            {
                try
                {
                    // As in the WrapPanel overload, a child that is not a StackPanel throws and
                    // moves control to the catch.
                    foreach (StackPanel spPanel in wpHeader.Children)
                    {
                        if ((spPanel as UIElement).Visibility == System.Windows.Visibility.Visible && (spPanel as UIElement).IsEnabled)
                        {
                            foreach (UIElement child in spPanel.Children)
                            {
                                if (child is CustomTextBox)
                                {
                                    (child as CustomTextBox).Focus();
                                    focusApplied = true;
                                    break;
                                }
                                else if (child is CustomComboBox)
                                {
                                    (child as CustomComboBox).Focus();
                                    focusApplied = true;
                                    break;
                                }
                                else if (child is CustomComboCheckBox)
                                {
                                    (child as CustomComboCheckBox).Focus();
                                    focusApplied = true;
                                    break;
                                }
                                else if (child is ReportDatePicker)
                                {
                                    (child as ReportDatePicker).Focus();
                                    focusApplied = true;
                                    break;
                                }
                            }
                            // Example: children [hidden StackPanel, StackPanel holding a
                            // ReportDatePicker] skip the first panel, focus the date picker, clear
                            // the flag and stop.
                            if (focusApplied)
                            {
                                focusApplied = false;
                                break;
                            }
                        }
                    }
                }
                catch
                {
                    // Runs only after the loop above threw, and unlike that loop it requires the
                    // header itself to be visible and enabled; an exception here reaches the
                    // caller.
                    if (wpHeader.Visibility == System.Windows.Visibility.Visible && wpHeader.IsEnabled)
                    {
                        foreach (UIElement item in wpHeader.Children)
                        {
                            if (item is CustomTextBox)
                            {
                                (item as CustomTextBox).Focus();
                                focusApplied = true;
                                break;
                            }
                            else if (item is CustomComboBox)
                            {
                                (item as CustomComboBox).Focus();
                                focusApplied = true;
                                break;
                            }
                            else if (item is CustomComboCheckBox)
                            {
                                (item as CustomComboCheckBox).Focus();
                                focusApplied = true;
                                break;
                            }
                            else if (item is ReportDatePicker)
                            {
                                (item as ReportDatePicker).Focus();
                                focusApplied = true;
                                break;
                            }
                            else if (item is ReportAdvancedFilterTextBox)
                            {
                                (item as ReportAdvancedFilterTextBox).Focus();
                                focusApplied = true;
                                break;
                            }
                            if (focusApplied)
                            {
                                focusApplied = false;
                                break;
                            }
                        }
                    }
                }
            }
        }
    }
}
