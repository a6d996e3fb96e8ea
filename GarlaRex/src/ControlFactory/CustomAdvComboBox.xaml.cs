/*
 * An editable combo box that hands typing, key presses and pasted text to MasterComboHelper.
 * Before text input, key down or paste, it calls TypeListLoading. That method asks the helper for
 * the type ids that belong to TypeId and looks up the MasterType whose number equals MasterTypeId,
 * and the helper then works with that list and master type. Key up goes to the helper without this
 * refresh.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Collections.Generic;
using TalleTor.DataModel;
using System;
using TalleTor.Constants;
using GarlaRex.Helpers;
using TalleTor.LandevelEnums;
using TalleTor.Helpers;

namespace GarlaRex.ControlFactory
{
    public class CustomAdvComboBox : CustomComboBox
    {
        public List<int> TypeIdList=null;
        private MasterComboHelper mch;
        private MasterType masterTypeData = default(MasterType);
        private int masterTypeId = 0;
       
        public MasterType MasterTypeData
        {
            get { return masterTypeData; }
            set { masterTypeData = value; }
        }

        public int MasterTypeId
        {
            get { return masterTypeId; }
            set { masterTypeId = value; }
        }

        public CustomAdvComboBox()
        {
            TypeIdList = new List<int>();
            mch = new MasterComboHelper();
            this.IsEditable = true;
            this.PreviewTextInput += new TextCompositionEventHandler(CustomAdvComboBox_PreviewTextInput);
            this.PreviewKeyDown += new KeyEventHandler(CustomAdvComboBox_PreviewKeyDown);
            this.PreviewKeyUp += new KeyEventHandler(CustomAdvComboBox_PreviewKeyUp);
            DataObject.AddPastingHandler(this, OnPaste);
        }

        public void TypeListLoading()
        {
            TypeIdList = mch.GetTypeIdList(this.TypeId);
            // Convert.ToInt32 gives each enum member's numeric value, and the first member equal
            // to MasterTypeId is taken; if none matches, MasterTypeData keeps its previous value,
            // at first the enum default.
            foreach (MasterType mt in Enum.GetValues(typeof(MasterType)))
            {
                if (Convert.ToInt32(mt) == this.MasterTypeId)
                {
                    MasterTypeData = mt;
                    break;
                }
            }
        }

        void CustomAdvComboBox_PreviewKeyUp(object sender, KeyEventArgs e)
        {
            mch.ComboBoxPreviewKeyUPEventProcess(sender as ComboBox, e);

        }
       
        void CustomAdvComboBox_PreviewTextInput(object sender, TextCompositionEventArgs e)
        {
            TypeListLoading();
            // A null list from the helper lets the event pass through without the helper's
            // processing.
            if (TypeIdList != null)
            {
                mch.ComboBoxPreviewTextInputEventProcess(TypeIdList, sender as ComboBox, e,MasterTypeData);
            }
        }

        void CustomAdvComboBox_PreviewKeyDown(object sender, KeyEventArgs e)
        {
            TypeListLoading();
            if (TypeIdList != null)
            {
                mch.ComboBoxPreviewKeyDownEventProcess(TypeIdList, sender as ComboBox, e, MasterTypeData,0);
            }
        }

     
        void OnPaste(object sender, DataObjectPastingEventArgs e)
        {
            TypeListLoading();
            if (TypeIdList != null)
            {
                // Each paste hands the helper a fresh CommonMstData.
                mch.ComboBoxPastingTextInputEventProcess(TypeIdList, sender as ComboBox, e,MasterTypeData,new CommonMstData());
            }
        }
    }
}
