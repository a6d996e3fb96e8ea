/*
 * Sets up the state for a transaction tool screen: header data, a transaction helper and a module
 * list loaded at construction, along with empty pending type and tab lists. All of it is held in
 * private fields, so none of it is reachable from outside the class.
 */
using TalleTor.Constants;
using ZendaVan.BriroRen.Helpers;
using System;
using System.Collections.Generic;

namespace ZendaVan.BriroRen.Tool
{
    public class FTransToolViewModel
    {
        UserAssigningColumnsData _headerData;
        private List<MstType> modulesList;
        private List<MstType> subModuleslist;
        UserTransHelper _th;

        private List<FusilMenuItemData> MenuItemNameList;
        private List<String> tabNamesList;
        private List<CommonMstData> pendingTypesList;

        public FTransToolViewModel()
        {            
            _headerData = new UserAssigningColumnsData();
            _th = new UserTransHelper();
            pendingTypesList = new List<CommonMstData>();
            tabNamesList = new List<string>();
            modulesList = _th.GetModulesList(); 
        }
    }
}
