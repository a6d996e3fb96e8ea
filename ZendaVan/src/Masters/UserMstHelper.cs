/*
 * Reads menu and master-table metadata and maps it into plain arrays for the master screens. Each
 * query method builds SQL, runs it through DBHelper.GetJSONResult, parses the returned text as a
 * JSON array and copies selected fields row by row, keeping an empty array when the result is null
 * or empty. The struct holds no fields, so the methods can be called in any order;
 * GetSubModulesList takes a module such as one from GetModulesList, and GetMenuItemId derives the
 * next id from the highest one already stored.
 */
using System;
using System.Linq;
using Newtonsoft.Json.Linq;
using System.Windows.Controls;
using System.Windows;
using TalleTor.DataModel;
using TalleTor.LandevelEnums;
using TalleTor.Constants;
using System.Data;
using TalleTor.Helpers;

using ZendaVan.BriroRen.Helpers;
namespace ZendaVan.Masters
{
    public struct UserMstHelper
    {
      
        /// <summary>
        /// Maps a JSON array string into one column-properties entry per element, reading menu
        /// item, submodule and module ids and names along with position and caption; null or empty
        /// input, or an empty array, returns a zero-length array.
        /// </summary>
        public MstColumnPropertiesData[] GetUserMasterList(string result)
        {
            MstColumnPropertiesData[] data = new MstColumnPropertiesData[0];
            if (!string.IsNullOrEmpty(result))
            {
                var jobject = JArray.Parse(result);
                if (jobject != null && jobject.Count() > 0)
                {
                    data = new MstColumnPropertiesData[jobject.Count()];
                    for (int i = 0; i < jobject.Count(); i++)
                    {
                        data[i] = new MstColumnPropertiesData();
                        // MenuItemId is converted to a 32-bit int first and then widened to long,
                        // while the other ids are converted to long directly.
                        data[i].MenuItem.Id = (long)(Int32)jobject[i]["MenuItemId"];
                        data[i].MenuItem.Name = (string)jobject[i]["MenuItemName"];
                        data[i].SubModule.Id = (long)jobject[i]["SubModuleId"];
                        data[i].SubModule.Name = (string)jobject[i]["SubModuleName"];
                        data[i].Position = (Int32)jobject[i]["Position"];
                        data[i].Caption = (string)jobject[i]["Caption"];
                        data[i].Module.Id = (long)jobject[i]["ModuleId"];
                        data[i].Module.Name = (string)jobject[i]["ModuleName"];
                    }
                }
            }
            return data;
        }
        /// <summary>
        /// Returns the TableName of every row in LandevelMstTables, or an empty array when there
        /// are none.
        /// </summary>
        public string[] GetExistingTablesList()
        {
            string[] users = new string[0];
            var Sql = @"select * from dbo.LandevelMstTables ";
            var x = new DBHelper().GetJSONResult(Sql);
            if (!String.IsNullOrEmpty(x))
            {
                var jobject = JArray.Parse(x);
                if (jobject != null && jobject.Count() > 0)
                {
                    users = new string[jobject.Count()];
                    for (int i = 0; i < jobject.Count(); i++)
                    {
                        users[i] = (string)jobject[i]["TableName"];
                    }
                }
            }
            return users;
        }

        /// <summary>
        /// Returns id and name pairs for the menu rows whose MenuItemParentId is 1, in the order
        /// the query yields them.
        /// </summary>
        public MstType[] GetModulesList()
        {
            MstType[] modulesList = new MstType[0];

            var Sql = @" select * from dbo.Menu where  MenuItemParentId = 1";

            var x = new DBHelper().GetJSONResult(Sql);
            if (!String.IsNullOrEmpty(x))
            {
                var jobject = JArray.Parse(x);
                if (jobject != null && jobject.Count() > 0)
                {
                    modulesList = new MstType[jobject.Count()];
                    for (int i = 0; i < jobject.Count(); i++)
                    {
                        modulesList[i] = new MstType();
                        modulesList[i].Id = (long)jobject[i]["MenuItemId"];
                        modulesList[i].Name = (string)jobject[i]["MenuItemName"];
                        var checkModule = LoginUserSession._AppConfigModulesList.Where(name => name.Equals(modulesList[i].Name)).ToArray();
                    }

                }
            }
            return modulesList;
        }
        public MstType[] GetSubModulesList(MstType module)
        {
            MstType[] modulesList = new MstType[0];
            // Selects the given module's child menu rows whose MenuItemTypeId is 0.
            var Sql = @"select * from dbo.Menu where MenuItemParentId = " + module.Id.ToString() + "and MenuItemTypeId = 0";
            var x = new DBHelper().GetJSONResult(Sql);
            if (!String.IsNullOrEmpty(x))
            {
                var jobject = JArray.Parse(x);
                if (jobject != null && jobject.Count() > 0)
                {
                    modulesList = new MstType[jobject.Count()];
                    for (int i = 0; i < jobject.Count(); i++)
                    {
                        modulesList[i] = new MstType();
                        modulesList[i].Id = (long)jobject[i]["MenuItemId"];
                        modulesList[i].Name = (string)jobject[i]["MenuItemName"];
                    }

                }
            }
            // With no child rows the module itself is returned as the only entry, so the result is
            // never empty; a module with no submodules yields a one-element array holding that
            // module.
            if (modulesList.Count() == 0)
            {
                modulesList = new MstType[1];
                modulesList[0] = new MstType();
                modulesList[0] = module;
            }
            return modulesList;
        }


        /// <summary>
        /// Computes the next menu item id for a user master; the argument is not read, and ISNULL
        /// turns an empty table into 0.
        /// </summary>
        public long GetMenuItemId(MstColumnPropertiesData data)
        {
            var SQL = @"select ISNULL(MAX(MenuItemId),0) TypeId from dbo.LandevelUserMasters";
            var result = new GetDataBaseResultHelper().GetResultFromDB(SQL);
            if (!string.IsNullOrEmpty(result))
            {
                // A stored maximum of 0, or no result at all, yields 80000; otherwise the maximum
                // plus one is returned, so a stored 80004 gives 80005.
                if (result.Equals("0"))
                    return 80000;
                else
                    return Convert.ToInt32(result) + 1;
            }
            else
                return 80000;
        }
    }
}
