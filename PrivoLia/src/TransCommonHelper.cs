/*
 * Provides helpers for WPF combo boxes and one invoice check. They copy item sources into combos,
 * read them back as typed lists when the combo's Tag is set, parse a comma-separated Tag into
 * group ids, and ask the database whether an invoice may be returned. A non-null Tag marks a combo
 * whose current ItemsSource is preferred over the list the caller passes. None of the methods keep
 * state between calls.
 */
using BrivaVio;
using TalleTor.Constants;
using TalleTor.DataModel;
using TalleTor.Helpers;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Controls;
using System.Xml.Linq;

namespace PrivoLia
{
    public class TransCommonHelper
    {
        #region Publics..

        /// <summary>
        /// Sets each key combo's ItemsSource to its paired value, in dictionary enumeration order.
        /// </summary>
        public void AssignItemsSourceToComboBoxes(Dictionary<ComboBox, IEnumerable<object>> list)
        {
            foreach (var item in list)
            {
                SetComboboxItemsource(item.Key, item.Value);
            }
        }

        void SetComboboxItemsource(ComboBox cb, IEnumerable<object> list)
        {
            cb.ItemsSource = list;
        }

        /// <summary>
        /// Iterates a snapshot from ToList because the loop writes back into the same dictionary.
        /// For combos with a Tag, the entry becomes the combo's current ItemsSource, or null when
        /// that source is not an IEnumerable&lt;object&gt;, such as a List&lt;long&gt;.
        /// </summary>
        public void AssignComboBoxItemsSourceToList(Dictionary<ComboBox, IEnumerable<object>> list)
        {
            foreach (var item in list.ToList())
            {
                SetComboboxItemsourceToList(item.Key, item.Value);
                if (item.Key.Tag != null)
                {
                    list[item.Key] = item.Key.ItemsSource as IEnumerable<object>;
                }
            }
        }
        void SetComboboxItemsourceToList(ComboBox cb, IEnumerable<object> list)
        {
            if (cb.Tag != null)
            {
                list = cb.ItemsSource as IEnumerable<object>;                
            }

        }

        public bool ValidComboTag(ComboBox combo)
        {
            if (combo.Tag != null)
            {
                return true;
            }

            return false;
        }

        /// <summary>
        /// Returns the combo's ItemsSource when its Tag is set, else the list passed in. The as
        /// cast yields null unless the source is a List&lt;CommonMstData&gt;, so a tagged combo
        /// bound to another type returns null rather than the caller's list. The overloads below
        /// follow the same pattern.
        /// </summary>
        public List<CommonMstData> GetItemsSourceByGivenComboCommonMst(ComboBox combo, List<CommonMstData> list)
        {
            if (ValidComboTag(combo))
            {

                list = combo.ItemsSource as List<CommonMstData>;
            }
            return list;
        }

        public List<PartyMstData> GetItemsSourceByGivenComboPartyMst(ComboBox combo, List<PartyMstData> list)
        {
            if (ValidComboTag(combo))
            {

                list = combo.ItemsSource as List<PartyMstData>;
            }
            return list;
        }

        public List<BarcodePolicyMstData> GetItemsSourceByGivenComboBarcodePolicyMst(ComboBox combo, List<BarcodePolicyMstData> list)
        {
            if (ValidComboTag(combo))
            {

                list = combo.ItemsSource as List<BarcodePolicyMstData>;
            }
            return list;
        }

        public List<MstType> GetItemsSourceByGivenComboMstType(ComboBox combo, List<MstType> list)
        {
            if (ValidComboTag(combo))
            {

                list = combo.ItemsSource as List<MstType>;
            }
            return list;
        }

        /// <summary>
        /// Shares its name with the MstType overload above; the compiler picks between them by the
        /// element type of the list argument.
        /// </summary>
        public List<CommonMstData> GetItemsSourceByGivenComboMstType(ComboBox combo, List<CommonMstData> list)
        {
            if (ValidComboTag(combo))
            {

                list = combo.ItemsSource as List<CommonMstData>;
            }
            return list;
        }

        public List<ItemMstData> GetItemsSourceByGivenComboItemMst(ComboBox combo, List<ItemMstData> list)
        {
            if (ValidComboTag(combo))
            {

                list = combo.ItemsSource as List<ItemMstData>;
            }
            return list;
        }

        public List<string> GetItemsSourceByGivenComboString(ComboBox combo, List<string> list)
        {
            if (ValidComboTag(combo))
            {

                list = combo.ItemsSource as List<string>;
            }
            return list;
        }

        /// <summary>
        /// Reads Tag as comma-separated ids, so "3,7,12" gives 3, 7 and 12. A Tag that is not a
        /// string, or is an empty string, gives an empty list; an empty part, as in "3,,7", makes
        /// Convert.ToInt64 throw FormatException.
        /// </summary>
        public List<long> PrepareConfiguredGroupList(ComboBox combo)
        {
            var configuredgrouplist = new List<long>();
            if (combo.Tag != null)
            {
                var groupId = combo.Tag as string;
                if (!string.IsNullOrEmpty(groupId))
                {
                    var grpids = groupId.Split(',');
                    if (grpids != null && grpids.Count() > 0)
                    {
                        foreach (var item in grpids)
                        {
                            configuredgrouplist.Add(Convert.ToInt64(item));
                        }
                    }
                }

            };
            return configuredgrouplist;
        }


        /// <summary>
        /// Returns true only when the stored procedure answers "1". For "2" and "0" it first shows
        /// a modal message, then returns false; any other answer, including null or empty, returns
        /// false with no message.
        /// </summary>
        public bool IsValidAgainstInv(XElement input)
        {
            var result = new DataConnHelper().GetResultFromDataBase(TalleTor.LandevelEnums.SPName.spFusilRecordCountByHandle.ToString(), input, TalleTor.LandevelEnums.TransType.UHIR.ToString());
            if (!string.IsNullOrEmpty(result))
            {
                if (result == "1")
                {
                    return true;
                }
                if (result == "2")
                {
                    DataLibCustomMessageBox nitificationmessagebox = new DataLibCustomMessageBox(MessageType.Confirmation, "Please enter valid Voucher No.");
                    nitificationmessagebox.ShowDialog();
                }
                if (result == "0")
                {
                    DataLibCustomMessageBox nitificationmessagebox = new DataLibCustomMessageBox(MessageType.Confirmation, "Invoice already returned.");
                    nitificationmessagebox.ShowDialog();
                }

            }
            return false;
        }

        #endregion Publics..
    }
}
