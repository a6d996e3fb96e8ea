using System.Windows;
using System.Windows.Controls;
using DevExpress.Xpf.Editors;
using DevExpress.Xpf.Editors.Settings;
using TalleTor.Constants;
using TalleTor.Helpers;
using TalleTor.LandevelDesigner;
using System;
using System.Linq;
using System.Windows.Media;
using System.Windows.Input;
using DevExpress.Data.Filtering;
using TalleTor.DataModel;
using DevExpress.Xpf.Bars;

namespace GarlaRex.ControlFactory
{
    /// <summary>
    /// Derived class of DevExpress.Xpf.Editors.ComboBoxEdit
    /// </summary>
    public class FDevExpComboBox : ComboBoxEdit
    {
        #region********************Constructors*************

        /// <summary>
        /// Constructor of FDevExpComboBox
        /// </summary>
        public FDevExpComboBox()
            : base()
        {
            // Typed text is completed from the item list and the popup opens at once with matching
            // items.
            this.AutoComplete = true;//This controls text autocompletion similar to that of a address bar info
            this.IncrementalFiltering = true;
            this.ImmediatePopup = true;//This options enables us to om=pen the popupcontrol immediately
            // Input is not validated on each keystroke, so partial text is allowed while
            // filtering.
            this.ValidateOnTextInput = false;
            this.ClearSelectionOnBackspace = true;
            
            this.Height = 25;
            this.Width = 150;
            this.FontSize = 12;
            this.Padding = new Thickness(2, 4, 0, 0);
            string _FontStyle = LoginUserSession._appFontStyle;
            // Overrides the 12 set above with the user's size; a size of 0 is not guarded here.
            this.FontSize = LoginUserSession._appFontSize;
            // Only a null font name is skipped here, so an empty name still reaches FontFamily.
            if (LoginUserSession._appFontType != null)
                this.FontFamily = new FontFamily(LoginUserSession._appFontType);
            // Only "Bold" changes the weight; every other style keeps the theme weight.
            if (_FontStyle == "Bold")
            {
                this.FontWeight = FontWeights.Bold;
            }

            // The advanced filtering option matches items containing the typed text; otherwise
            // only items starting with it.
            if (LoginUserOptions.AdvMasterFiltering)
                this.FilterCondition = new Nullable<FilterCondition>(DevExpress.Data.Filtering.FilterCondition.Contains);
            else this.FilterCondition = new Nullable<FilterCondition>(DevExpress.Data.Filtering.FilterCondition.StartsWith);
            
            // Clearing the text sets the edit value to null rather than an empty string.
            this.AssignNullValueOnClearingEditText = true;//When we clear the text edit, this helps
            //the editvalue to be null. That is value null instead of ""
        }


        #endregion***********************************************
    }

        #region***** Control fro advance masters and master*****   

    /// <summary>
    /// Combo box for masters with a create button in front of the dropdown button.
    /// </summary>
    public class FAdvDevExpComboBox : ComboBoxEdit
    {
        #region********************Constructors*************

        /// <summary>
        /// Constructor of FAdvDevExpComboBox
        /// </summary>
        public FAdvDevExpComboBox()
            : base()
        {
            this.AutoComplete = true;//This controls text autocompletion similar to that of a address bar info
            this.IncrementalFiltering = true;
            this.ImmediatePopup = true;//This options enables us to om=pen the popupcontrol immediately
            this.ValidateOnTextInput = false;
            this.ClearSelectionOnBackspace = true;

            this.Height = 25;
            this.Width = 150;
            this.FontSize = 12;
            this.Padding = new Thickness(2, 4, 0, 0);
            string _FontStyle = LoginUserSession._appFontStyle;
            this.FontSize = LoginUserSession._appFontSize;
            if (LoginUserSession._appFontType != null)
                this.FontFamily = new FontFamily(LoginUserSession._appFontType);
            if (_FontStyle == "Bold")
            {
                this.FontWeight = FontWeights.Bold;
            }

            if (LoginUserOptions.AdvMasterFiltering)
                this.FilterCondition = new Nullable<FilterCondition>(DevExpress.Data.Filtering.FilterCondition.Contains);
            else this.FilterCondition = new Nullable<FilterCondition>(DevExpress.Data.Filtering.FilterCondition.StartsWith);

            this.AssignNullValueOnClearingEditText = true;//When we clear the text edit, this helps
            // The default dropdown button is turned off and rebuilt below, so the create button
            // comes first.
            this.AllowDefaultButton = false;
            ButtonInfo ibCreate = new ButtonInfo();
            ibCreate.GlyphKind = GlyphKind.Plus;
            ibCreate.ToolTip = "Create Master";
            ibCreate.Click += new RoutedEventHandler(BtnCreate_Click);
            ButtonInfo ibDrop = new ButtonInfo();
            // Marking this button as default keeps it opening the popup.
            ibDrop.GlyphKind = GlyphKind.DropDown;ibDrop.IsDefaultButton = true;

            this.Buttons.Add(ibCreate);
            this.Buttons.Add(ibDrop);
        }

        /// <summary>
        /// Looks up the owning combo and its column properties from the clicked button; the action
        /// runs only for a master type group with a positive Id.
        /// </summary>
        private void BtnCreate_Click(object sender, RoutedEventArgs e)
        {
            // Its data context is expected to be the ButtonInfo, whose Parent is the owning combo
            // box.
            Button btn = sender as Button;
            if (btn != null)
            {
                if (btn.DataContext != null && btn.DataContext is ButtonInfo)
                {
                    ButtonInfo btnInfo = btn.DataContext as ButtonInfo;
                    {
                        if (btnInfo != null && btnInfo.Parent is FAdvDevExpComboBox)
                        {
                            FAdvDevExpComboBox cmb = btnInfo.Parent as FAdvDevExpComboBox;
                            if(cmb != null && cmb.Tag != null && cmb.Tag is TransColumnPropertiesData)
                            {
                                TransColumnPropertiesData _transProperties = cmb.Tag as TransColumnPropertiesData;
                                if (_transProperties != null && _transProperties.MstTypeGroup != null && _transProperties.MstTypeGroup.Id > 0)
                                {
                                }
                            }

                        }
                        
                    }
                }
            }
        }

        #endregion********************Constructors END*************
    }
    #endregion

    /// <summary>
    /// Derived class of DevExpress.Xpf.Editors.ComboBoxEdit
    /// </summary>
    public class FDevExpCustomComboBox : ComboBoxEdit
    {
        #region********************Constructors*************

        /// <summary>
        /// Constructor of FDevExpCustomComboBox
        /// </summary>
        public FDevExpCustomComboBox()
            : base()
        {
            this.AutoComplete = true;//This controls text autocompletion similar to that of a address bar info
            this.IncrementalFiltering = true;
            this.ImmediatePopup = true;//This options enables us to om=pen the popupcontrol immediately
            this.ValidateOnTextInput = false;
            this.ClearSelectionOnBackspace = true;

            this.Height = 25;
            this.Width = 150;
            this.FontSize = 12;
            //Because the grid must refresh every time while searching
            this.AllowCollectionView = true;
            this.AllowRecreatePopupContent = true;
            this.Padding = new Thickness(2, 4, 0, 0);
            string _FontStyle = LoginUserSession._appFontStyle;
            this.FontSize = LoginUserSession._appFontSize;
            if (LoginUserSession._appFontType != null)
                this.FontFamily = new FontFamily(LoginUserSession._appFontType);
            if (_FontStyle == "Bold")
            {
                this.FontWeight = FontWeights.Bold;
            }

            if (LoginUserOptions.AdvMasterFiltering)
            {
                this.FilterCondition = new Nullable<FilterCondition>(DevExpress.Data.Filtering.FilterCondition.Contains);
            }
            else this.FilterCondition = new Nullable<FilterCondition>(DevExpress.Data.Filtering.FilterCondition.StartsWith);
            this.AssignNullValueOnClearingEditText = true;//When we clear the text edit, this helps
            //the editvalue to be null. That is value null instead of ""
           
        }

        /// <summary>
        /// Traps the PreviewTextinError
        /// This is useful when we want to change our combobox display 
        /// based on a text it is recieveing. Just like a textbox !
        /// If not the below code, it will be very difficult to add text to
        /// a combo box
        /// </summary>
        /// <param name="e"></param>
        protected override void OnPreviewTextInput(TextCompositionEventArgs e)
        {
            base.OnPreviewTextInput(e);
            // The shared helper runs after the base handling so it sees the text the base has
            // already processed.
            default(GarlaRex.Helpers.FIControlEvents).DevExpCustomComboPreviewTextInput(this, e);
        }

        protected override void OnPreviewKeyDown(KeyEventArgs e)
        {
            // The base key handling runs both before and after the shared helper.
            base.OnPreviewKeyDown(e);
            default(GarlaRex.Helpers.FIControlEvents).DevExpCustomComboPreviewKeyDown(this, e);
            base.OnPreviewKeyDown(e);
        }
        #endregion***********************************************
    }
    // Clas End################################################################################
}
