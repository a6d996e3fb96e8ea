/*
 * Loads a list of master records into a combo box and, when Enter is pressed in it, passes the
 * combo and its column properties to an IFControls instance for processing. Two combo types get
 * the same treatment, the DevExpress ComboBoxEdit and the WPF ComboBox, and any other element is
 * ignored. AssignBarcodesListToComboBox stores the IFControls reference that the key handler
 * reads, then attaches that handler. FocusToComboBox only reloads the items and moves focus; it
 * attaches nothing.
 */
using GarlaRex.Rules;
using TalleTor.Constants;
using TalleTor.DataModel;
using TalleTor.LandevelDesigner;
using System.Collections.Generic;

namespace GarlaRex.Helpers
{
    /// <summary>
    /// Because this is a struct, subscribing cb_PreviewKeyDown captures a boxed copy of it. The
    /// handler therefore sees the _ifControls value set just before the subscription, not any later
    /// change to the original.
    /// </summary>
    public struct FIComboBoxEvents
    {
        private IFControls _ifControls;
        public void AssignBarcodesListToComboBox(FTransValuesData fData, List<CommonMstData> barcodesList, IFControls ifControls)
        {
            _ifControls = ifControls;
            if (fData != null && fData.Element != null)
            {
                if (fData.Element is DevExpress.Xpf.Editors.ComboBoxEdit)
                {
                    DevExpress.Xpf.Editors.ComboBoxEdit cb = (fData.Element as DevExpress.Xpf.Editors.ComboBoxEdit);
                    // Setting null before the new list makes the item source change even when the
                    // same list instance is passed again.
                    cb.ItemsSource = null;
                    cb.ItemsSource = barcodesList;
                    // Each call adds one more subscription, and none is removed here.
                    cb.PreviewKeyDown += new System.Windows.Input.KeyEventHandler(cb_PreviewKeyDown);
                }
                else if (fData.Element is System.Windows.Controls.ComboBox)
                {
                    System.Windows.Controls.ComboBox cb = (fData.Element as System.Windows.Controls.ComboBox);
                    cb.ItemsSource = null;
                    cb.ItemsSource = barcodesList;
                    cb.PreviewKeyDown += new System.Windows.Input.KeyEventHandler(cb_PreviewKeyDown);
                }
            }
        }
        void cb_PreviewKeyDown(object sender, System.Windows.Input.KeyEventArgs e)
        {
            // Only the Return key is acted on, and the event is not marked handled.
            if (e.Key == System.Windows.Input.Key.Return)
            {
                if (_ifControls != null)
                {
                    if (sender is DevExpress.Xpf.Editors.ComboBoxEdit)
                    {
                        DevExpress.Xpf.Editors.ComboBoxEdit cb = sender as DevExpress.Xpf.Editors.ComboBoxEdit;
                        // The Tag is cast with as, so a Tag that is not a
                        // TransColumnPropertiesData reaches ForLocalSelfEventsProcess as null.
                        if (cb != null && cb.Tag != null)
                        {
                            _ifControls.ForLocalSelfEventsProcess(sender, cb.Tag as TransColumnPropertiesData);
                        }
                    }
                    else if (sender is System.Windows.Controls.ComboBox)
                    {
                        System.Windows.Controls.ComboBox cb = sender as System.Windows.Controls.ComboBox;
                        if (cb != null && cb.Tag != null)
                        {
                            _ifControls.ForLocalSelfEventsProcess(sender, cb.Tag as TransColumnPropertiesData);
                        }
                    }
                }
            }
        }
        /// <summary>
        /// Unlike AssignBarcodesListToComboBox, this method neither stores an IFControls reference
        /// nor attaches a key handler.
        /// </summary>
        public void FocusToComboBox(FTransValuesData tvData, List<CommonMstData> barcodesList)
        {
            if (tvData != null && tvData.Element != null)
            {
                if (tvData.Element is DevExpress.Xpf.Editors.ComboBoxEdit)
                {
                    DevExpress.Xpf.Editors.ComboBoxEdit cb = (tvData.Element as DevExpress.Xpf.Editors.ComboBoxEdit);
                    cb.ItemsSource = null;
                    cb.ItemsSource = barcodesList;
                    cb.Focus();
                }
                else if (tvData.Element is System.Windows.Controls.ComboBox)
                {
                    System.Windows.Controls.ComboBox cb = (tvData.Element as System.Windows.Controls.ComboBox);
                    cb.ItemsSource = null;
                    cb.ItemsSource = barcodesList;
                    cb.Focus();
                }
            }
        }
    }
}
