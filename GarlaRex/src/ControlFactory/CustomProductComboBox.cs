/*
 * An editable combo box whose typing, key-down, key-up and paste events are handed to
 * MasterComboHelper, along with a list of type ids and a master type. TypeListLoading runs before
 * each key-down, text input and paste. This means the helper always gets TypeIdList and
 * MasterTypeData derived from the current TypeId and MasterTypeId. Leaving the box with nothing
 * selected clears its text.
 */
using GarlaRex.Helpers;
using TalleTor;
using TalleTor.Constants;
using System;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media;

namespace GarlaRex.ControlFactory
{
    public class CustomProductComboBox : ComboBox
    {
        public List<int> TypeIdList;
        private MasterComboHelper mch;
        private int masterTypeId = 0;
        private int typeId = 0;
        /// <summary>
        /// Starts at MasterType.Select and keeps its last value whenever MasterTypeId matches no
        /// MasterType member.
        /// </summary>
        private LandevelEnums.MasterType masterTypeData = TalleTor.LandevelEnums.MasterType.Select;

        public CustomProductComboBox()
        {
            TypeIdList = new List<int>();
            mch = new MasterComboHelper();
            this.Height = 25;
            IsEditable = true;
            string appStyle = LoginUserSession._appFontStyle;
            this.FontSize = LoginUserSession._appFontSize;

            // FontFamily keeps its default when the session has no font type.
            if(LoginUserSession._appFontType != null)
            this.FontFamily = new System.Windows.Media.FontFamily(LoginUserSession._appFontType);

            if (appStyle == "Bold")
            {
                this.FontWeight = FontWeights.Bold;
            }

            this.Padding = new Thickness(2, 4, 0, 0);
            this.LostFocus += new RoutedEventHandler(CustomComboBox_LostFocus);
            this.PreviewTextInput += new TextCompositionEventHandler(CustomProductComboBox_PreviewTextInput);
            this.PreviewKeyDown += new KeyEventHandler(CustomProductComboBox_PreviewKeyDown);
            this.PreviewKeyUp += new KeyEventHandler(CustomProductComboBox_PreviewKeyUp);
            DataObject.AddPastingHandler(this, OnPaste);
        }

        void CustomComboBox_LostFocus(object sender, RoutedEventArgs e)
        {
            if (this.SelectedIndex < 0)
            {
                Text = String.Empty;
            }
        }

        void CustomProductComboBox_PreviewKeyUp(object sender, KeyEventArgs e)
        {
            mch.ComboBoxPreviewKeyUPEventProcess(sender as ComboBox, e);
        }

        void CustomProductComboBox_PreviewKeyDown(object sender, KeyEventArgs e)
        {
            TypeListLoading();

            // The helper's processing is skipped whenever no list came back from GetTypeIdList.
            if (TypeIdList != null)
            {
                mch.ComboBoxPreviewKeyDownEventProcess(TypeIdList, sender as ComboBox, e, this.MasterTypeData, 0);
            }
        }

        void CustomProductComboBox_PreviewTextInput(object sender, TextCompositionEventArgs e)
        {
            TypeListLoading();
            if (TypeIdList != null)
            {
                mch.ComboBoxPreviewTextInputEventProcess(TypeIdList, sender as ComboBox, e, MasterTypeData);
            }
        }

        private void OnPaste(object sender, DataObjectPastingEventArgs e)
        {
            TypeListLoading();
            if(TypeIdList != null)
            {
                // Paste hands the helper a new, empty CommonMstData as its last argument.
                mch.ComboBoxPastingTextInputEventProcess(TypeIdList, sender as ComboBox, e, this.MasterTypeData, new CommonMstData());
            }
        }

        /// <summary>
        /// Rebuilds TypeIdList from TypeId and maps MasterTypeId onto a MasterType member by
        /// integer value. The DashBoardAni.ProductMaster value is first swapped for HSN when
        /// DonotShowNonInventoryProductsInProductsTab is set, otherwise for Product. Example: a
        /// MasterTypeId equal to ProductMaster with the option off sets MasterTypeData to Product.
        /// A value that no member has leaves MasterTypeData unchanged.
        /// </summary>
        public void TypeListLoading()
        {
            TypeIdList = mch.GetTypeIdList(this.TypeId);

            int value = this.MasterTypeId;

            if (value == (int)TalleTor.LandevelEnums.DashBoardAni.ProductMaster)
            {
                if (LoginUserOptions.DonotShowNonInventoryProductsInProductsTab)
                    value = Convert.ToInt32(LandevelEnums.MasterType.HSN);
                else
                    value = Convert.ToInt32(LandevelEnums.MasterType.Product);
            }

            foreach (TalleTor.LandevelEnums.MasterType id in Enum.GetValues(typeof(TalleTor.LandevelEnums.MasterType)))
            {
                // The first member whose value equals the mapped number is taken and the search
                // stops.
                if (Convert.ToInt32(id) == value)
                {
                    MasterTypeData = id;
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

        public TalleTor.LandevelEnums.MasterType MasterTypeData
        {
            get { return masterTypeData; }
            set { masterTypeData = value; }
        }
    }
}
