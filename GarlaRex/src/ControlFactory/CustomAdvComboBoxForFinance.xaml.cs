/*
 * Finance account lookup that, on each typing and key-down event, reloads its type list and master
 * type through TypeListLoading and then calls MasterComboHelper's finance-account searches. Paste
 * runs the same reload but calls the general paste search. Key-up goes straight to the helper
 * without a reload. One helper instance is created per control and reused for every event.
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
    /// <summary>
    /// Same as CustomAdvComboBox but typing and key handling use the finance account searches.
    /// </summary>
    public class CustomAdvComboBoxForFinance : CustomComboBox
    {
        /// <summary>
        /// Public, but replaced on every typing, key-down and paste event, so a list assigned from
        /// outside lasts only until the next one.
        /// </summary>
        public List<int> TypeIdList=null;
        private MasterComboHelper mch;
        private MasterType masterTypeData = default(MasterType);
        private int masterTypeId = 0;
       
        /// <summary>
        /// TypeListLoading overwrites this whenever MasterTypeId equals a MasterType member, so
        /// MasterTypeId is normally the setting to change.
        /// </summary>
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

        public CustomAdvComboBoxForFinance()
        {
            TypeIdList = new List<int>();
            mch = new MasterComboHelper();
            this.IsEditable = true;
            this.PreviewTextInput += new TextCompositionEventHandler(CustomAdvComboBox_PreviewTextInput);
            this.PreviewKeyDown += new KeyEventHandler(CustomAdvComboBox_PreviewKeyDown);
            this.PreviewKeyUp += new KeyEventHandler(CustomAdvComboBox_PreviewKeyUp);
            DataObject.AddPastingHandler(this, OnPaste);
        }

        /// <summary>
        /// Re-run on every event so later TypeId or MasterTypeId changes apply; an unmatched id
        /// keeps the previous MasterTypeData.
        /// </summary>
        public void TypeListLoading()
        {
            TypeIdList = mch.GetTypeIdList(this.TypeId);
            foreach (MasterType mt in Enum.GetValues(typeof(MasterType)))
            {
                // Compares the enum member's underlying number, e.g. a member defined as 5 is
                // picked when MasterTypeId is 5.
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
            // When GetTypeIdList returns null, no search runs and the input gets only the combo's
            // default handling.
            if (TypeIdList != null)
            {
                mch.ComboBoxPreviewTextInputEventProcessForFinanceAccounts(TypeIdList, sender as ComboBox, e, MasterTypeData);
            }
        }


        /// <summary>
        /// Key-down fires before text input for a typed character, so each such keystroke reloads
        /// the type list twice.
        /// </summary>
        void CustomAdvComboBox_PreviewKeyDown(object sender, KeyEventArgs e)
        {
            TypeListLoading();
            if (TypeIdList != null)
            {
                // The trailing 0 matches the value the general lookup passes.
                mch.ComboBoxPreviewKeyDownEventProcessForFinance(TypeIdList, sender as ComboBox, e, MasterTypeData,0);
            }
        }

    
        void OnPaste(object sender, DataObjectPastingEventArgs e)
        {
            TypeListLoading();
            if (TypeIdList != null)
            {
                // Paste uses the general search, not a finance-specific one.
                mch.ComboBoxPastingTextInputEventProcess(TypeIdList, sender as ComboBox, e,MasterTypeData,new CommonMstData());
            }
        }
    }
}
