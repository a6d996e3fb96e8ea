/*
 * Provides an editable ComboBox whose items show as check boxes bound to "Selected" and "Name",
 * with the same style and session font setup as the other check box combo. It attaches no Checked
 * or Unchecked handlers, so `Text` is not built from check states. Typed text and key presses go
 * to `MasterComboHelper` instead. Before every such event, `TypeListLoading` fetches `TypeIdList`
 * for `TypeId` and maps `MasterTypeId` to a `MasterType` member. Callers therefore need to set
 * `TypeId` and `MasterTypeId` before the user types.
 */
using GarlaRex.Helpers;
using TalleTor.Constants;
using TalleTor.LandevelEnums;
using System;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;
using System.Windows.Input;
using System.Windows.Media;

namespace GarlaRex.ControlFactory
{
    public class CustomComboWithCheckBox : ComboBox
    {
        /// <summary>
        /// One helper per instance serves both the type-list lookup and the keyboard and text-input
        /// processing.
        /// </summary>
        private MasterComboHelper mch;
        /// <summary>
        /// Public, but `TypeListLoading` replaces it on every key press and text input, so values
        /// assigned from outside do not last until the helper sees them.
        /// </summary>
        public List<int> TypeIdList;
        private int masterTypeId = 0;
        private int typeId = 0;
        /// <summary>
        /// Starts as the enum value 0 and stays that way until `TypeListLoading` finds a member
        /// matching `MasterTypeId`.
        /// </summary>
        private MasterType masterTypeData = 0;

        public CustomComboWithCheckBox()
        {
            mch = new MasterComboHelper();
            TypeIdList = new List<int>();
            var dic = new ResourceDictionary
            {
                Source = new Uri("pack://application:,,,/LandevelResourcesLib;component/Resources/CustomStyle.xaml", UriKind.RelativeOrAbsolute)
            };
            this.Style = (Style)dic["ComboBoxStyle"];
            this.Height = 25;
            this.Width = 150;
            this.IsEditable = true;
            this.FontSize = 12;
            this.Padding = new Thickness(2, 4, 0, 0);
            var fontStyle = LoginUserSession._appFontStyle;

            this.FontSize = (double)LoginUserSession._appFontSize;
            this.FontFamily = new FontFamily(LoginUserSession._appFontType);

            if (fontStyle == "Bold")
            {
                this.FontWeight = System.Windows.FontWeights.Bold;
            }

            var fac = GetFrameWorkFactoryForComboBox();
            fac.Name = "dgcomboSelected";
            var binding = new System.Windows.Data.Binding("Selected");
            binding.Mode = System.Windows.Data.BindingMode.TwoWay;
            binding.UpdateSourceTrigger = UpdateSourceTrigger.PropertyChanged;
            fac.SetBinding(CheckBox.IsCheckedProperty, binding);
            var namebinding = new System.Windows.Data.Binding("Name");
            namebinding.Mode = System.Windows.Data.BindingMode.TwoWay;
            namebinding.UpdateSourceTrigger = UpdateSourceTrigger.PropertyChanged;
            fac.SetBinding(CheckBox.IsCheckedProperty, binding);
            fac.SetBinding(CheckBox.ContentProperty, namebinding);
            fac.SetValue(CheckBox.WidthProperty, this.Width);
            fac.AddHandler(CheckBox.MouseEnterEvent, new System.Windows.Input.MouseEventHandler(chbx_MouseEnter));
            fac.AddHandler(CheckBox.MouseLeaveEvent, new System.Windows.Input.MouseEventHandler(chbx_MouseLeave));
            var template = new DataTemplate();
            template.VisualTree = fac;
            this.ItemTemplate = template;
            // The preview events fire before the ComboBox's own text box handles the input, so the
            // helper sees each key first.
            this.PreviewTextInput += CustomComboWithCheckBox_PreviewTextInput;
            this.PreviewKeyDown += CustomComboWithCheckBox_PreviewKeyDown;
        }

        /// <summary>
        /// Reloads the type list and master type on every key press, then hands the combo, the key
        /// event and a ledger id of 0 to the helper.
        /// </summary>
        private void CustomComboWithCheckBox_PreviewKeyDown(object sender, KeyEventArgs e)
        {
            this.TypeListLoading();
            // The helper is called only when the reloaded list is not null.
            if (this.TypeIdList != null)
            {
                long typeLegerId = 0;
                mch.ComboBoxPreviewKeyDownEventProcess(this.TypeIdList, sender as ComboBox, e, this.MasterTypeData, typeLegerId);
            }
        }

        /// <summary>
        /// Follows the same reload-then-delegate order as the key handler, without the ledger id.
        /// </summary>
        private void CustomComboWithCheckBox_PreviewTextInput(object sender, TextCompositionEventArgs e)
        {
            this.TypeListLoading();
            if (this.TypeIdList != null)
            {
                mch.ComboBoxPreviewTextInputEventProcess(this.TypeIdList, sender as ComboBox, e, this.MasterTypeData);
            }
        }

        private void chbx_MouseLeave(object sender, System.Windows.Input.MouseEventArgs e)
        {
            var chb = sender as System.Windows.Controls.CheckBox;

            if (chb != null)
            {
                chb.Background = Brushes.White;
                chb.Foreground = Brushes.Black;
            }
        }

        private void chbx_MouseEnter(object sender, System.Windows.Input.MouseEventArgs e)
        {
            var chb = sender as System.Windows.Controls.CheckBox;
            if (chb != null)
            {
                chb.Background = Brushes.LightSkyBlue;
                chb.Foreground = Brushes.Yellow;
            }
        }

        private FrameworkElementFactory GetFrameWorkFactoryForComboBox()
        {
            return new FrameworkElementFactory(typeof(CheckBox));
        }

        /// <summary>
        /// Fetches the id list for `TypeId`, then picks the first `MasterType` member whose integer
        /// value equals `MasterTypeId`. For example, 3 selects the member with value 3. If no
        /// member matches, `MasterTypeData` keeps its previous value.
        /// </summary>
        public void TypeListLoading()
        {
            this.TypeIdList = mch.GetTypeIdList(this.TypeId);
            int masterTypeId = this.MasterTypeId;
            foreach (MasterType master in Enum.GetValues(typeof(MasterType)))
            {
                if ((Convert.ToInt32(master)) == masterTypeId)
                {
                    this.MasterTypeData = master;
                    break;
                }
            }
        }

        /// <summary>
        /// Read by `TypeListLoading` to choose `MasterTypeData`; setting it has no effect until the
        /// next key event.
        /// </summary>
        public int MasterTypeId
        {
            get { return this.masterTypeId; }
            set { this.masterTypeId = value; }
        }

        /// <summary>
        /// Passed to the helper's `GetTypeIdList` each time the list reloads.
        /// </summary>
        public int TypeId
        {
            get { return this.typeId; }
            set { this.typeId = value; }
        }

        /// <summary>
        /// Normally set by `TypeListLoading` and passed to the helper with each key event; a value
        /// set directly is replaced on the next reload when a member matches.
        /// </summary>
        public MasterType MasterTypeData
        {
            get { return this.masterTypeData; }
            set { this.masterTypeData = value; }
        }
    }
}
