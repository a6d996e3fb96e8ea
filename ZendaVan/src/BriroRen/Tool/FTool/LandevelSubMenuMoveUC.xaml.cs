/*
 * Lets a user move an existing menu entry under a different parent in the menu tables. Selections
 * cascade: choosing a menu type loads its modules and the move-to targets, choosing a module loads
 * its sub modules, and choosing a sub module loads the menu items that can be picked. The current
 * choices are held in one shared SubMenuData object, which is the data context of the header
 * panel, and the handlers read the user's choices from it. Clicking Move validates the choices,
 * then runs one SQL batch that re-parents the chosen item in whichever of three tables holds its
 * id.
 */
using GarlaRex.ControlFactory;
using TalleTor;
using TalleTor.Constants;
using TalleTor.Helpers;
using ZendaVan.BriroRen.Helpers;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Data;

namespace ZendaVan.BriroRen.Tool.FTool
{
    /// <summary>
    /// Interaction logic for LandevelSubMenuMoveUC.xaml
    /// </summary>
    public partial class LandevelSubMenuMoveUC : UserControl
    {
        #region Declarations
        /// <summary>
        /// Holds every selection the handlers and validation read; the constructor makes it the
        /// data context of wpheader.
        /// </summary>
        SubMenuData _headerData;
        /// <summary>
        /// Modules for the current menu type; GetMoveTo reads it to limit the move-to targets, so
        /// it must be filled first.
        /// </summary>
        List<MstType> modulesList;
        List<MstType> subModuleslist;
        List<MstType> moveSubModuleslist;
        List<MstType> menuTypelist;
        /// <summary>
        /// Items offered in comboMenu for the chosen sub module, from the database or from the
        /// FOtherTabs enum.
        /// </summary>
        List<LandevelMenuItemData> MenuItemNameList;
        UserTransHelper _th;
        List<string> tabNamesList;
        #endregion
        #region constructor
        /// <summary>
        /// constructor
        /// </summary>
        public LandevelSubMenuMoveUC()
        {
            InitializeComponent();
            _headerData = new SubMenuData();
            _th = new UserTransHelper();

            menuTypelist = new List<MstType>();
            wpheader.DataContext = _headerData;
            tabNamesList = _th.GetTabNamesList();
            // Only menu rows with ids 1 to 3 are offered as menu types; see MenuTypeList.
            comboMenuType.ItemsSource = MenuTypeList();
            comboModule.Focus();
            comboMoveSubModule.SelectionChanged += ComboMoveSubModule_SelectionChanged;
        }
        #endregion
        #region Events
        /// <summary>
        /// Looks up the Module column of the chosen move-to item and shows it in ModuleName; a
        /// blank result leaves the previous value in place.
        /// </summary>
        private void ComboMoveSubModule_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            if (_headerData.MoveSubModule != null && _headerData.MoveSubModule.Id > 0)
            {
                string Query = "select Module from dbo.Menu where MenuItemId = " + _headerData.MoveSubModule.Id;
                GetDataBaseResultHelper _getDataBaseResultHelper = new GetDataBaseResultHelper();
                string _moduleValue = _getDataBaseResultHelper.GetResultFromDB(Query);
                if (!string.IsNullOrEmpty(_moduleValue))
                {
                    _headerData.ModuleName = _moduleValue;
                }
            }
        }
        /// <summary>
        /// Move Button Click Event
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void btnMove_Click(object sender, RoutedEventArgs e)
        {
            // Order matters: Validation ensures SubModule and MoveSubModule are non-null before
            // SubModuleValidation reads their Ids.
            if (Validation())
            {
                if (SubModuleValidation())
                {
                    MoveMenuQueryProcess();
                }
                else
                {
                    CustomMessageBox _customMessageBox = new CustomMessageBox(LandevelEnums.MessageType.Message, " Sub module and move to should not be same.  Please select another move to.");
                    _customMessageBox.ShowDialog();
                    comboMoveSubModule.Focus();
                }
            }
        }
        /// <summary>
        /// Checks Module, then SubModule, then MoveSubModule; only the first missing one is
        /// reported, its combo gets focus, and false is returned.
        /// </summary>
        private bool Validation()
        {
            if (_headerData.Module != null && !string.IsNullOrEmpty(_headerData.Module.Name))
            {
                if (_headerData.SubModule != null && !string.IsNullOrEmpty(_headerData.SubModule.Name))
                {
                    if (_headerData.MoveSubModule != null && !string.IsNullOrEmpty(_headerData.MoveSubModule.Name))
                    {
                        return true;
                    }
                    else
                    {
                        CustomMessageBox _customMessageBox = new CustomMessageBox(LandevelEnums.MessageType.Message, "Please Select Move To.");
                        _customMessageBox.ShowDialog();
                        comboMoveSubModule.Focus();
                        return false;
                    }
                }
                else
                {
                    CustomMessageBox _customMessageBox = new CustomMessageBox(LandevelEnums.MessageType.Message, "Please Select Sub Module.");
                    _customMessageBox.ShowDialog();
                    comboSubModule.Focus();
                }
            }
            else
            {
                CustomMessageBox _customMessageBox = new CustomMessageBox(LandevelEnums.MessageType.Message, "Please Select Module.");
                _customMessageBox.ShowDialog();
                comboModule.Focus();
            }
            
            return false;
        }

        /// <summary>
        /// Compares only ids, so a sub module 12 with move-to target 12 returns false and blocks
        /// the move.
        /// </summary>
        private bool SubModuleValidation()
        {
            if (_headerData.SubModule.Id != _headerData.MoveSubModule.Id)
            {
                return true;
            }
            else return false;
        }

        /// <summary>
        /// Clear Button Click Event
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void btnClear_Click(object sender, RoutedEventArgs e)
        {
            _headerData.Module = null;
            _headerData.SubModule = null;
            _headerData.SubMenu = null;
            ClearProcess();
        }
        /// <summary>
        /// Resets the selections and ModuleName after a clear or a successful move; MoveSubModule
        /// and Menu are not reset here.
        /// </summary>
        private void ClearProcess()
        {
            _headerData.MenuType = null;
            _headerData.SubMenu = string.Empty;
            _headerData.Module = null;
            _headerData.SubModule = null;
            btnMove.Visibility = Visibility.Visible;
            _headerData.ModuleName = string.Empty;
        }
        /// <summary>
        /// Menu Type Selection Changed Event
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void comboMenuType_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            // An id of 0 or less counts as no selection and empties the module and move-to lists.
            if (_headerData.MenuType != null && _headerData.MenuType.Id > 0)
            {
                modulesList = _th.GetModulesList(_headerData.MenuType.Id);                
                comboModule.ItemsSource = modulesList;
                // Must run after modulesList is assigned, because GetMoveTo reads it.
                comboMoveSubModule.ItemsSource = GetMoveTo();
            }
            else
            {
                modulesList = new List<MstType>();
                comboModule.ItemsSource = modulesList;
                comboMoveSubModule.ItemsSource = null;
            }
        }

        /// <summary>
        /// Builds the move-to choices: the menu type itself comes first, then the type-0 menu items
        /// belonging to one of the type's modules that sit either directly under the menu type or
        /// under a type-0 child of it.
        /// </summary>
        private List<MstType> GetMoveTo()
        {
            List<MstType> _val = new List<MstType>();
            _val.Add(_headerData.MenuType);
            if (modulesList.Count > 0)
            {
                string _moduleList = string.Empty;
                for (int i = 0; i < modulesList.Count; i++)
                {
                    // Doubles each apostrophe so a name stays one SQL string literal; for modules
                    // A and A'B the list becomes 'A','A''B'.
                    string _moduleName = (modulesList[i].Name ?? string.Empty).Replace("'", "''");
                    if (i == 0)
                    {
                        _moduleList = _moduleList + "'" + _moduleName + "'";
                    }
                    else
                    {
                        _moduleList = _moduleList + ",'" + _moduleName + "'";
                    }
                }
                string Query = "select MenuItemId as MenuItemId, MenuItemName as MenuItemName   from dbo." + FTables.Menu + " where MenuItemTypeId = 0" +
                    "and Module in (" + _moduleList + ")" +
                    "and MenuItemParentId IN (select MenuItemId from dbo." + FTables.Menu + " where MenuItemTypeId = 0 and MenuItemParentId = " + _headerData.MenuType.Id+ ")" +
                    "union all " +
                    "select MenuItemId as MenuItemId,MenuItemName as MenuItemName " +
                    "from dbo."+ FTables.Menu + " where MenuItemTypeId = 0 and Module in (" + _moduleList + ") " +
                    "and MenuItemParentId IN (" + _headerData.MenuType.Id + ")";
                GetDataBaseResultHelper _getDataBaseResultHelper = new GetDataBaseResultHelper();
                DataTable _dt = _getDataBaseResultHelper.GetDataTableByQuery(Query);
                if(_dt!=null && _dt.Rows.Count > 0)
                {
                    for(int i = 0; i < _dt.Rows.Count; i++)
                    {
                        MstType _type = new MstType();
                        // Each row maps to an MstType by MenuItemId and MenuItemName, appended
                        // after the menu-type entry in query order.
                        _type.Id = (int)_dt.Rows[i]["MenuItemId"];
                        _type.Name = (string)_dt.Rows[i]["MenuItemName"];
                        _val.Add(_type);
                    }
                }
            }
            return _val;
        }
        /// <summary>
        /// Moves the chosen menu item under MoveSubModule, or the sub module itself when no menu
        /// item with a positive id is chosen.
        /// </summary>
        private void MoveMenuQueryProcess()
        {
            long moveMenuId = _headerData.SubModule.Id;
            if (_headerData.Menu != null && _headerData.Menu.MenuItemId > 0)
            {
                moveMenuId = _headerData.Menu.MenuItemId;
            }
            // One batch checks Menu, then UserDefinedMenu, then UserReports, and updates only the
            // first table that holds the id; in UserDefinedMenu both MenuItemParentId and
            // PositionId take the target id, in UserReports the SubModule column does.
            string QueryText = " if exists(select * from dbo." + FTables.Menu + " where MenuItemId = " + moveMenuId + ")" +Environment.NewLine +
                " Update " + FTables.Menu + " set MenuItemParentId = " + _headerData.MoveSubModule.Id + " where MenuItemId = " + moveMenuId + Environment.NewLine +
                " else if exists(select * from dbo." + FTables.UserDefinedMenu + " where UserMenuItemId = " + moveMenuId + ")" + Environment.NewLine +
                " Update dbo." + FTables.UserDefinedMenu + " set MenuItemParentId = " + _headerData.MoveSubModule.Id +
                " , PositionId = "+ _headerData.MoveSubModule.Id + Environment.NewLine +
                " where UserMenuItemId = " + moveMenuId + Environment.NewLine + 
                " else if exists(select * from dbo." + FTables.UserReports + " where MenuItemId = " + moveMenuId + ")" +Environment.NewLine +
                " Update dbo." + FTables.UserReports + " set SubModule = " + _headerData.MoveSubModule.Id + " where MenuItemId = " + moveMenuId;
            GetDataBaseResultHelper _getDataBaseResultHelper = new GetDataBaseResultHelper();
            string _result = _getDataBaseResultHelper.ExecuteQueryFromDB(QueryText);
            // An empty result from ExecuteQueryFromDB is taken as success; any other text shows a
            // generic message and keeps the selections for another try.
            if (String.IsNullOrEmpty(_result))
            {
                CustomMessageBox _customMessageBox = new CustomMessageBox(LandevelEnums.MessageType.Message, "Menu Moved Successfully.");
                _customMessageBox.ShowDialog();
                ClearProcess();
            }
            else
            {
                CustomMessageBox _customMessageBox = new CustomMessageBox(LandevelEnums.MessageType.Message, "Please Check Details.");
                _customMessageBox.ShowDialog();
            }
        }
        /// <summary>
        /// Returns the module's type-0 children plus the type-0 children of any of its direct
        /// children, so sub modules two levels down appear too.
        /// </summary>
        public List<MstType> GetSubModuleList()
        {
            List<MstType> typeList = new List<MstType>();
            string Query = " select * from dbo. " + FTables.Menu + " where MenuItemParentId = " + _headerData.Module.Id + " and MenuItemTypeId = 0 " +
                "union all " +
                " select * from dbo. " + FTables.Menu + " where MenuItemParentId IN (select MenuItemId from dbo. " + FTables.Menu + " where MenuItemParentId = " + _headerData.Module.Id + ") and MenuItemTypeId  = 0";
            GetDataBaseResultHelper _getDataBaseResultHelper = new GetDataBaseResultHelper();
            DataTable dt = _getDataBaseResultHelper.GetDataTableByQuery(Query);
            for (int i = 0; i < dt.Rows.Count; i++)
            {
                MstType type = new MstType();
                type.Id = (int)dt.Rows[i]["MenuItemId"];
                type.Name = (string)dt.Rows[i]["MenuItemName"];
                typeList.Add(type);
            }
            return typeList;
        }
        private void comboModule_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            if (_headerData.Module != null && _headerData.Module.Id > 0)
            {
                subModuleslist = GetSubModuleList();
                // A module with no sub modules is offered as its own sub module, so it can still
                // be selected and moved.
                if (subModuleslist.Count() == 0)
                {
                    subModuleslist.Add(_headerData.Module);
                }
                comboSubModule.ItemsSource = subModuleslist;
            }
            else
            {
                // Clearing SubModule here makes a later Move click fail validation until a sub
                // module is picked again.
                _headerData.SubModule = null;
                comboSubModule.ItemsSource = null;
            }
        }
        private void comboSubModule_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            if (_headerData.SubModule != null && _headerData.SubModule.Id > 0)
            {
                MenuItemNameList = _th.GetMenuItemNameList(_headerData.SubModule.Id);
                comboMenu.ItemsSource = MenuItemNameList;
            }
            else if (_headerData.SubModule != null && _headerData.SubModule.Id == 0)
            {
                // A sub module with id 0 gets its items from the FOtherTabs enum instead of a
                // query: each value's number becomes the id and its description the name.
                MenuItemNameList = new List<LandevelMenuItemData>();
                foreach (LandevelEnums.FOtherTabs mode in Enum.GetValues(typeof(LandevelEnums.FOtherTabs)))
                {
                    LandevelMenuItemData menuData = new LandevelMenuItemData();
                    menuData.MenuItemId = Convert.ToInt32(mode);
                    menuData.MenuItemName = LoginUserSession.GetEnumDescription(mode);
                    MenuItemNameList.Add(menuData);
                }
                comboMenu.ItemsSource = MenuItemNameList;
            }
            else
            {
                // Clearing the menu keeps an item from an earlier sub module from being used as
                // the move id.
                _headerData.Menu = null;
                comboMenu.ItemsSource = null;
            }
        }
        #endregion
        #region Other methods

        #region Get Methods
        /// <summary>
        /// Reads menu rows with ids 1 through 3 and a non-negative type; a null or empty result
        /// gives an empty list.
        /// </summary>
        public List<MstType> MenuTypeList()
        {
            List<MstType> typeList = new List<MstType>();
            string Query = "select * from dbo." + FTables.Menu + " where MenuItemId >0 and MenuItemId < 4 " +
                " and MenuItemTypeId >=0";
            GetDataBaseResultHelper _getDataBaseResultHelper = new GetDataBaseResultHelper();
            DataTable dt = _getDataBaseResultHelper.GetDataTableByQuery(Query);
            if (dt != null && dt.Rows.Count > 0)
            {
                for (int i = 0; i < dt.Rows.Count; i++)
                {
                    MstType type = new MstType();
                    type.Id = (int)dt.Rows[i]["MenuItemId"];
                    type.Name = (string)dt.Rows[i]["MenuItemName"];
                    typeList.Add(type);
                }
            }
            return typeList;
        }
        #endregion
        #endregion
    }
}
