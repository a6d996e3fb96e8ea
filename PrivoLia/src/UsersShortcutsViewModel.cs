/*
 * Supplies the choices for assigning shortcut keys to menu items per user. _headerData holds the
 * row being edited, _bodyDataSource the rows already assigned, and UsersList the users to pick
 * from. GetShortcutKeyList and GetMenuList each return a fresh list of choices minus those already
 * used by a row in _bodyDataSource, so calling them again after adding a row narrows the choices.
 * GetUserList builds the user choices from the session's master list, with a fixed administrator
 * entry first.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using BrivaVio;
using System.Collections.ObjectModel;

namespace PrivoLia
{
    public class UsersShortcutsViewModel
    {
        public UsersShortcutsData _headerData = null;
        public ObservableCollection<UsersShortcutsData> _bodyDataSource = null;

        public List<CommonMstData> UsersList = null;

        /// <summary>
        /// Creates empty holders so the list methods can run before any rows are loaded.
        /// </summary>
        public UsersShortcutsViewModel()
        {
            _headerData = new UsersShortcutsData();
            _bodyDataSource = new ObservableCollection<UsersShortcutsData>();
            UsersList = new List<CommonMstData>();
        }

        /// <summary>
        /// Builds the eight function-key choices and removes each key already held by a body row.
        /// List.Remove removes at most one entry and ignores keys not in the list, so duplicate or
        /// unknown keys in the body cause no error. With rows using F5 and F9, the result is F3,
        /// F6, F7, F8, F11, F12.
        /// </summary>
        public List<string> GetShortcutKeyList()
        {
            List<string> shortcutKeyList = new List<string>();
            shortcutKeyList.Add("F3");
            shortcutKeyList.Add("F5");
            shortcutKeyList.Add("F6");
            shortcutKeyList.Add("F7");
            shortcutKeyList.Add("F8");
            shortcutKeyList.Add("F9");
            shortcutKeyList.Add("F11");
            shortcutKeyList.Add("F12");

            if (_bodyDataSource.Count > 0)
            {
                foreach (UsersShortcutsData data in _bodyDataSource)
                {
                    shortcutKeyList.Remove(data.ShortcutKey);
                }
            }

            return shortcutKeyList;
        }

        /// <summary>
        /// Returns a longer fixed list of function, Ctrl and Alt keys and removes none of the ones
        /// in use.
        /// </summary>
        public List<string> FutureGetShortcutKeyList()
        {
            List<string> shortcutKeyList = new List<string>();
            shortcutKeyList.Add("F3");
            shortcutKeyList.Add("F5");
            shortcutKeyList.Add("F6");
            shortcutKeyList.Add("F7");
            shortcutKeyList.Add("F8");
            shortcutKeyList.Add("F9");
            shortcutKeyList.Add("F11");
            shortcutKeyList.Add("F12");
            shortcutKeyList.Add("Ctrl + A");
            shortcutKeyList.Add("Ctrl + B");
            shortcutKeyList.Add("Ctrl + E");
            shortcutKeyList.Add("Ctrl + F");
            shortcutKeyList.Add("Ctrl + H");
            shortcutKeyList.Add("Ctrl + I");
            shortcutKeyList.Add("Ctrl + J");
            shortcutKeyList.Add("Ctrl + K");
            shortcutKeyList.Add("Ctrl + M");
            shortcutKeyList.Add("Ctrl + N");
            shortcutKeyList.Add("Ctrl + Q");
            shortcutKeyList.Add("Ctrl + T");
            shortcutKeyList.Add("Ctrl + U");
            shortcutKeyList.Add("Ctrl + V");
            shortcutKeyList.Add("Ctrl + W");
            shortcutKeyList.Add("Alt + A");
            shortcutKeyList.Add("Alt + B");
            shortcutKeyList.Add("Alt + E");
            shortcutKeyList.Add("Alt + F");
            shortcutKeyList.Add("Alt + H");
            shortcutKeyList.Add("Alt + I");
            shortcutKeyList.Add("Alt + J");
            shortcutKeyList.Add("Alt + K");
            shortcutKeyList.Add("Alt + M");
            shortcutKeyList.Add("Alt + N");
            shortcutKeyList.Add("Alt + Q");
            shortcutKeyList.Add("Alt + T");
            shortcutKeyList.Add("Alt + U");
            shortcutKeyList.Add("Alt + V");
            shortcutKeyList.Add("Alt + W");
            shortcutKeyList.Add("Ctrl + 1");
            shortcutKeyList.Add("Ctrl + 2");
            shortcutKeyList.Add("Ctrl + 3");
            shortcutKeyList.Add("Ctrl + 4");
            shortcutKeyList.Add("Ctrl + 5");
            shortcutKeyList.Add("Ctrl + 6");
            shortcutKeyList.Add("Ctrl + 7");
            shortcutKeyList.Add("Ctrl + 8");
            shortcutKeyList.Add("Ctrl + 9");

            return shortcutKeyList;
        }

        /// <summary>
        /// typeId is parsed with Convert.ToInt32, which throws on non-numeric text. Items already
        /// assigned are looked up in the session list, which yields the same instance the filtered
        /// menuList holds, so List.Remove matches it.
        /// </summary>
        public List<FusilMenuItemData> GetMenuList(string typeId)
        {
            List<FusilMenuItemData> menuList = LoginUserSession._FusilMenuItemDataList.Where(x => x.MenuItemTypeId.Equals(Convert.ToInt32(typeId))).ToList();

            #region Remove MenuItems if they are already used in _bodyDataSource

            if (_bodyDataSource.Count > 0)
            {
                foreach (UsersShortcutsData data in _bodyDataSource)
                {
                    // Yields null if an assigned menu item id is not in the session menu list; then
                    // nothing is removed.
                    FusilMenuItemData menuData = LoginUserSession._FusilMenuItemDataList.Where(x => x.MenuItemId.Equals(data.MenuItemData.MenuItemId)).FirstOrDefault();

                    menuList.Remove(menuData);
                }
            }

            #endregion Remove MenuItems if they are already used in _bodyDataSource

            //Do not remove from LoginUserSession._FusilMenuItemDataList, it will be used for menu item grid filters

            return menuList;
        }

        /// <summary>
        /// Each call builds a new list and inserts a new Administrator entry with id 1 at index 0,
        /// ahead of the users from the session master list. It does not fill the UsersList field.
        /// </summary>
        public List<CommonMstData> GetUserList()
        {
            List<CommonMstData> usersList = LoginUserSession._LoginMstDataList.Where(x => x.TypeId.Equals(Convert.ToInt32(MstTypeId.Users))).ToList();

            CommonMstData data = new CommonMstData((Int64)1, "Administrator");

            usersList.Insert(0, data);

            return usersList;
        }
    }
}
