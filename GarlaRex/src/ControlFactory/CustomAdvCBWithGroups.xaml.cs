/*
 * Account lookup combo that sends each typing, key-down and paste event to a search helper,
 * picking the helper by whether Tag lists parent group ids. Each of those events first calls
 * TypeListLoading, which rebuilds TypeIdList from TypeId and maps MasterTypeId onto
 * MasterTypeData. When Tag is non-empty, its text is split into a list of long ids and handed to
 * MasterAdvComboHelper; when it is empty, MasterComboHelper runs its finance-account search
 * instead. Key-up always goes to MasterComboHelper and skips the reload. Both helpers are created
 * once in the constructor and reused for every event.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Collections.Generic;
using TalleTor.DataModel;
using System;
using TalleTor.Constants;
using GarlaRex.Helpers;
using System.Linq;
using TalleTor.LandevelEnums;
using TalleTor.Helpers;

namespace GarlaRex.ControlFactory
{
    /// <summary>
    /// Account lookup that searches either within the account groups listed in Tag or across
    /// finance accounts.
    /// </summary>
    public class CustomAdvCBWithGroups : CustomComboBox
    {
        /// <summary>
        /// Public, but TypeListLoading replaces it on every typing, key-down and paste event, so a
        /// list assigned from outside lasts only until the next such event.
        /// </summary>
        public List<int> TypeIdList = null;
        /// <summary>
        /// mch handles key-up and every search made while Tag is empty; mach handles only the
        /// searches limited to the parent ids in Tag.
        /// </summary>
        private MasterComboHelper mch;
        MasterAdvComboHelper mach;
        private MasterType masterTypeData = default(MasterType);
        private int masterTypeId = 0;
        /// <summary>
        /// A value set here is overwritten on the next event whenever MasterTypeId equals a
        /// MasterType member, so MasterTypeId is normally the setting that decides it.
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
       
        /// <summary>
        /// The control is made editable so the user can type and paste search text, which the
        /// handlers registered below pick up.
        /// </summary>
        public CustomAdvCBWithGroups()
        {
            TypeIdList = new List<int>();
            mch = new MasterComboHelper();
            mach = new MasterAdvComboHelper();
            this.IsEditable = true;
            this.PreviewTextInput += new TextCompositionEventHandler(CustomAdvCBWithGroups_PreviewTextInput);
            this.PreviewKeyDown += new KeyEventHandler(CustomAdvCBWithGroups_PreviewKeyDown);
            this.PreviewKeyUp += new KeyEventHandler(CustomAdvCBWithGroups_PreviewKeyUp);
            DataObject.AddPastingHandler(this, OnPaste);
        }

       /// <summary>
       /// Refreshes the type list and the master type on every event, so TypeId or MasterTypeId
       /// changes made after construction take effect on the next key press.
       /// </summary>
       public void TypeListLoading()
       {
           TypeIdList = mch.GetTypeIdList(this.TypeId);
           // If no enum value equals MasterTypeId, MasterTypeData keeps its earlier value.
           foreach (MasterType mt in Enum.GetValues(typeof(MasterType)))
           {
               // Convert.ToInt32 gives the enum member's underlying number, e.g. a member defined
               // as 5 is picked when MasterTypeId is 5.
               if (Convert.ToInt32(mt) == this.MasterTypeId)
               {
                   MasterTypeData = mt;
                   break;
               }
           }
       }

       /// <summary>
       /// Key-up takes this one path whether or not Tag is set, and it does not reload the type
       /// list first.
       /// </summary>
       void CustomAdvCBWithGroups_PreviewKeyUp(object sender, KeyEventArgs e)
       {
             mch.ComboBoxPreviewKeyUPEventProcess(sender as ComboBox, e);

        }


       
       void CustomAdvCBWithGroups_PreviewTextInput(object sender, TextCompositionEventArgs e)
       {
           TypeListLoading();
           // A null list from GetTypeIdList skips both helpers, so the event gets only the combo's
           // default handling.
           if (TypeIdList != null)
           {
               string parentId = string.Empty;
               var cbx = sender as ComboBox;
               // Tag holds comma-separated parent group ids, e.g. "3,7" gives [3, 7].
               if (cbx != null && cbx.Tag != null)
               {
                   parentId = cbx.Tag.ToString();
               }
               if(!string.IsNullOrEmpty(parentId))
               {
                   // Built fresh on each event, so the ids always reflect the Tag value at that
                   // moment.
                   List<long> parentIdList=new List<long>();
                   string[] parIdList = parentId.Split(',');
                   if (parIdList != null && parIdList.Count() > 0)
                   {
                       foreach (string parId in parIdList)
                       {
                           // A non-numeric or empty piece, such as from "3,,7", throws a
                           // FormatException.
                           parentIdList.Add(Convert.ToInt64(parId));
                       }
                   }
               // With parent ids, the search is limited to those groups as AccGroup.
               mach.ComboBoxPreviewTextInputEventProcess(TypeIdList, sender as ComboBox, e, MasterType.AccGroup, parentIdList);
               }
               else
                   mch.ComboBoxPreviewTextInputEventProcessForFinanceAccounts(TypeIdList, sender as ComboBox, e,MasterTypeData);
           }
       }

       /// <summary>
       /// Key-down fires before text input for a typed character, so a keystroke that produces a
       /// character reloads the type list twice.
       /// </summary>
       void CustomAdvCBWithGroups_PreviewKeyDown(object sender, KeyEventArgs e)
       {
           TypeListLoading();
           if (TypeIdList != null)
           {
               string parentId = string.Empty;
               var cbx = sender as ComboBox;
               if (cbx != null && cbx.Tag != null)
               {
                   parentId = cbx.Tag.ToString();
               }
               // Same Tag rule as text input, so typing and key navigation search the same set.
               if (!string.IsNullOrEmpty(parentId))
               {
                   List<long> parentIdList = new List<long>();
                   string[] parIdList = parentId.Split(',');
                   if (parIdList != null && parIdList.Count() > 0)
                   {
                       foreach (string parId in parIdList)
                       {
                           parentIdList.Add(Convert.ToInt64(parId));
                       }
                   }
                   mach.ComboBoxPreviewKeyDownEventProcess(TypeIdList, sender as ComboBox, e, MasterType.AccGroup, parentIdList);
               }
               else
                   mch.ComboBoxPreviewKeyDownEventProcessForFinance(TypeIdList, sender as ComboBox, e, MasterTypeData,0);
           }
       }
    
      /// <summary>
      /// Paste follows the same reload and Tag split as typing; without Tag it uses the general
      /// paste search with a new CommonMstData rather than a finance-specific search.
      /// </summary>
      void OnPaste(object sender, DataObjectPastingEventArgs e)
       {
           TypeListLoading();
           if (TypeIdList != null)
           {
               string parentId = string.Empty;
               var cbx = sender as ComboBox;
               if (cbx != null && cbx.Tag != null)
               {
                   parentId = cbx.Tag.ToString();
               }
               if (!string.IsNullOrEmpty(parentId))
               {
                   List<long> parentIdList = new List<long>();
                   string[] parIdList = parentId.Split(',');
                   if (parIdList != null && parIdList.Count() > 0)
                   {
                       foreach (string parId in parIdList)
                       {
                           parentIdList.Add(Convert.ToInt64(parId));
                       }
                   }
                   // Pasting uses the configured master type here, while typing and keys use
                   // AccGroup.
                   mach.ComboBoxPastingTextByParentIdInputEventProcess(TypeIdList, sender as ComboBox, e, MasterTypeData,parentIdList);
               }
               else
                   mch.ComboBoxPastingTextInputEventProcess(TypeIdList, sender as ComboBox, e,MasterTypeData,new CommonMstData());
           }
       }

    }
}
