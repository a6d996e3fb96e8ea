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
using DevExpress.Data.Filtering;
using TalleTor.DataModel;

namespace GarlaRex.ControlFactory
{
    /// <summary>
    /// Derived class of DevExpress.Xpf.Editors.ComboBoxEdit
    /// </summary>
    public class FDevExpComboCheckBox : ComboBoxEdit
    {
        #region********************Constructors*************

        /// <summary>
        /// Constructor of FDevExpComboCheckBox
        /// </summary>
        public FDevExpComboCheckBox()
            : base()
        {
            this.AutoComplete = true;//This controls text autocompletion similar to that of a address bar info
            this.IncrementalFiltering = true;
            this.ImmediatePopup = true;//This options enables us to open the popupcontrol immediately
            this.ValidateOnTextInput = false;
            this.ClearSelectionOnBackspace = true;
            // Shows the items with checkboxes so that more than one can be chosen.
            CheckedComboBoxStyleSettings _StyleSettings = new CheckedComboBoxStyleSettings();
            this.StyleSettings = _StyleSettings;
            this.Height = 25;
            this.Width = 150;
            this.FontSize = 12;
            this.Padding = new Thickness(2, 4, 0, 0);
            string _FontStyle = LoginUserSession._appFontStyle;
            // Overrides the 12 set above with the user's size setting.
            this.FontSize = LoginUserSession._appFontSize;
            if (LoginUserSession._appFontType != null)
                this.FontFamily = new FontFamily(LoginUserSession._appFontType);
            if (_FontStyle == "Bold")
            {
                this.FontWeight = FontWeights.Bold;
            }
            
            // Contains or StartsWith matching follows the same user option as the other combo
            // boxes.
            if (LoginUserOptions.AdvMasterFiltering)
                this.FilterCondition = new Nullable<FilterCondition>(DevExpress.Data.Filtering.FilterCondition.Contains);
            else this.FilterCondition = new Nullable<FilterCondition>(DevExpress.Data.Filtering.FilterCondition.StartsWith);

            // Clearing the text gives null instead of an empty string.
            this.AssignNullValueOnClearingEditText = true;//When we clear the text edit, this helps
            //the editvalue to be null. That is value null instead of ""

        }
        #endregion***********************************************
    }
    // Clas End###############################################################
}
