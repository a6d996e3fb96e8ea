/*
 * Builds two menu lists from database rows: the report menu and the user-transaction menu, each
 * shaped by the current login session. Both methods follow the same path. They pick one of two SQL
 * texts depending on whether UserValidationHelper reports an administrator, run it through
 * GetDataBaseResultHelper into a DataTable, then map each row into a new item and append it in row
 * order. The administrator queries don't join UserRights, while other users only get rows whose
 * UserRights entry has CanView = 1 for the session's role id. The struct has no fields, so each
 * call depends only on LoginUserSession and the database at the time of the call.
 */
using TalleTor.Constants;
using TalleTor.Helpers;
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;

namespace GarlaRex.UserReports
{
    /// <summary>
    /// Holds no fields, so a default instance is enough and calls don't affect one another.
    /// </summary>
    public struct NewReportGenerationHelper
    {
        /// <summary>
        /// Returns one UserReportDetailsData per report or pivot row visible to the session,
        /// ordered by submodule and then position. If the query returns null or no rows, the result
        /// is an empty list, never null.
        /// </summary>
        public List<UserReportDetailsData> GetUserReportsMenu()
        {
            List<UserReportDetailsData> currentUserReports = new List<UserReportDetailsData>();
            string query = string.Empty;

            // The administrator branch lists every report without rights columns, so CanView and
            // the other rights stay at their defaults for admin rows.
            if (UserValidationHelper.ValidationForAdminUser())
            {
                // Four UNION ALL parts: system reports, pivots over system reports, user reports
                // and pivots over user reports. A pivot row reuses the MenuItemId of the report it
                // joins and takes PivotName as its name, with IsPivotReport 1. A report with two
                // pivot configurations therefore yields three rows sharing one MenuItemId. Only
                // rows whose SubModule exists in dbo.Menu are kept.
                query = "select MenuItemId as MenuItemId, MenuItemName as MenuItemName, SubModule as SubModule, \r\n"
                    + "  dbo.MenuItemName(SubModule) as SubModuleName, dbo.GetModule(SubModule) as ModuleId, \r\n"
                    + "  dbo.MenuItemName(dbo.GetModule(SubModule)) as ModuleName,  Position as Position,\r\n"
                    + "  ExistingReportMenuItemId as ExistingReportMenuItemId, ISNULL(ExistingTransactionId,'0') as ExistingTransactionId, \r\n"
                    + "  IsHidden as IsHidden, 0 as IsPivotReport\r\n"
                    + "  from dbo.SystemReports   \r\n"
                    + "  where SubModule in (select MenuItemId from dbo.Menu)\r\n"
                    + "  Union all\r\n"
                    + "  select a.MenuItemId as MenuItemId, PivotName as MenuItemName, SubModule as SubModule, \r\n"
                    + "  dbo.MenuItemName(SubModule) as SubModuleName, dbo.GetModule(SubModule) as ModuleId, \r\n"
                    + "  dbo.MenuItemName(dbo.GetModule(SubModule)) as ModuleName,  Position as Position,\r\n"
                    + "  ExistingReportMenuItemId as ExistingReportMenuItemId, ISNULL(ExistingTransactionId,'0') as ExistingTransactionId, \r\n"
                    + "  IsHidden as IsHidden, 1 as IsPivotReport\r\n"
                    + "  from dbo.PivotConfiguration a\r\n"
                    + "  join dbo.SystemReports b on a.MenuItemId = b.MenuItemId\r\n"
                    + "  where SubModule in (select MenuItemId from dbo.Menu)  \r\n"
                    + "  Union All\r\n"
                    + "  select MenuItemId as MenuItemId, MenuItemName as MenuItemName, SubModule as SubModule, \r\n"
                    + "  dbo.MenuItemName(SubModule) as SubModuleName, dbo.GetModule(SubModule) as ModuleId, \r\n"
                    + "  dbo.MenuItemName(dbo.GetModule(SubModule)) as ModuleName,  Position as Position,\r\n"
                    + "  ExistingReportMenuItemId as ExistingReportMenuItemId, ISNULL(ExistingTransactionId,'0') as ExistingTransactionId, \r\n"
                    + "  IsHidden as IsHidden, 0 as IsPivotReport\r\n"
                    + "  from dbo.UserReports   \r\n"
                    + "  where SubModule in (select MenuItemId from dbo.Menu)\r\n"
                    + "  Union all\r\n"
                    + "  select a.MenuItemId as MenuItemId, PivotName as MenuItemName, SubModule as SubModule, \r\n"
                    + "  dbo.MenuItemName(SubModule) as SubModuleName, dbo.GetModule(SubModule) as ModuleId, \r\n"
                    + "  dbo.MenuItemName(dbo.GetModule(SubModule)) as ModuleName,  Position as Position,\r\n"
                    + "  ExistingReportMenuItemId as ExistingReportMenuItemId, ISNULL(ExistingTransactionId,'0') as ExistingTransactionId, \r\n"
                    + "  IsHidden as IsHidden, 1 as IsPivotReport\r\n"
                    + "  from dbo.PivotConfiguration a\r\n"
                    + "  join dbo.UserReports b on a.MenuItemId = b.MenuItemId\r\n"
                    + "  where SubModule in (select MenuItemId from dbo.Menu) \r\n"
                    + "  order by SubModule, Position ";
            }
            else
            {
                // Same four parts as the administrator query, but each is joined to dbo.UserRights
                // and filtered on CanView = 1 and the session's role id. The per-role rights
                // columns are added, so one role's rights decide every action flag. The role id is
                // put into the text as a number.
                query = " select  b.MenuItemId as MenuItemId, b.MenuItemName as MenuItemName, SubModule as SubModule, \r\n"
                    + "  dbo.MenuItemName(SubModule) as SubModuleName, dbo.GetModule(SubModule) as ModuleId, \r\n"
                    + "  dbo.MenuItemName(dbo.GetModule(SubModule)) as ModuleName,  Position as Position,  \r\n"
                    + "  a.CanView as  CanView,   a.CanPrint as CanPrint ,  a.CanPrintDesign as CanPrintDesign,  \r\n"
                    + "  a.CanExport as CanExport,  a.CanEmail as CanEmail,  a.CanCancel as CanCancel,  a.CanConfiguration  \r\n"
                    + "  as CanConfiguration,b.ExistingReportMenuItemId as ExistingReportMenuItemId,\r\n"
                    + "  ISNULL(b.ExistingTransactionId,'0') as ExistingTransactionId,b.IsHidden as IsHidden  , 0 as IsPivotReport\r\n"
                    + "  From dbo.UserRights a \r\n"
                    + "  join dbo.SystemReports b ON a.MenuItemId = b.MenuItemId \r\n"
                    + "  Where CanView = 1  \r\n"
                    + "  And a.UserRoleId = " + LoginUserSession._userRoleId.ToString() + " \r\n"
                    + "  and b.SubModule in (Select MenuItemId From dbo.Menu)   \r\n"
                    + "  Union all\r\n"
                    + "  select  c.MenuItemId as MenuItemId, c.PivotName as MenuItemName, SubModule as SubModule, \r\n"
                    + "  dbo.MenuItemName(SubModule) as SubModuleName, dbo.GetModule(SubModule) as ModuleId, \r\n"
                    + "  dbo.MenuItemName(dbo.GetModule(SubModule)) as ModuleName,  Position as Position,  \r\n"
                    + "  a.CanView as  CanView,   a.CanPrint as CanPrint ,  a.CanPrintDesign as CanPrintDesign,  \r\n"
                    + "  a.CanExport as CanExport,  a.CanEmail as CanEmail,  a.CanCancel as CanCancel,  a.CanConfiguration  \r\n"
                    + "  as CanConfiguration,b.ExistingReportMenuItemId as ExistingReportMenuItemId,\r\n"
                    + "  ISNULL(b.ExistingTransactionId,'0') as ExistingTransactionId,b.IsHidden as IsHidden , 1 as IsPivotReport\r\n"
                    + "  From dbo.UserRights a \r\n"
                    + "  join dbo.PivotConfiguration c on a.MenuItemId = c.MenuItemId\r\n"
                    + "  join dbo.SystemReports b ON c.MenuItemId = b.MenuItemId \r\n"
                    + "  Where CanView = 1  \r\n"
                    + "  And a.UserRoleId = " + LoginUserSession._userRoleId.ToString() + " \r\n"
                    + "  and b.SubModule in (Select MenuItemId From dbo.Menu)   \r\n"
                    + " Union all\r\n"
                    + " select  b.MenuItemId as MenuItemId, b.MenuItemName as MenuItemName, SubModule as SubModule, \r\n"
                    + "  dbo.MenuItemName(SubModule) as SubModuleName, dbo.GetModule(SubModule) as ModuleId, \r\n"
                    + "  dbo.MenuItemName(dbo.GetModule(SubModule)) as ModuleName,  Position as Position,  \r\n"
                    + "  a.CanView as  CanView,   a.CanPrint as CanPrint ,  a.CanPrintDesign as CanPrintDesign,  \r\n"
                    + "  a.CanExport as CanExport,  a.CanEmail as CanEmail,  a.CanCancel as CanCancel,  a.CanConfiguration  \r\n"
                    + "  as CanConfiguration,b.ExistingReportMenuItemId as ExistingReportMenuItemId,\r\n"
                    + "  ISNULL(b.ExistingTransactionId,'0') as ExistingTransactionId,b.IsHidden as IsHidden  , 0 as IsPivotReport\r\n"
                    + "  From dbo.UserRights a \r\n"
                    + "  join dbo.UserReports b ON a.MenuItemId = b.MenuItemId \r\n"
                    + "  Where CanView = 1  \r\n"
                    + "  And a.UserRoleId = " + LoginUserSession._userRoleId.ToString() + " \r\n"
                    + "  and b.SubModule in (Select MenuItemId From dbo.Menu)   \r\n"
                    + "  Union all\r\n"
                    + "  select  c.MenuItemId as MenuItemId, c.PivotName as MenuItemName, SubModule as SubModule, \r\n"
                    + "  dbo.MenuItemName(SubModule) as SubModuleName, dbo.GetModule(SubModule) as ModuleId, \r\n"
                    + "  dbo.MenuItemName(dbo.GetModule(SubModule)) as ModuleName,  Position as Position,  \r\n"
                    + "  a.CanView as  CanView,   a.CanPrint as CanPrint ,  a.CanPrintDesign as CanPrintDesign,  \r\n"
                    + "  a.CanExport as CanExport,  a.CanEmail as CanEmail,  a.CanCancel as CanCancel,  a.CanConfiguration  \r\n"
                    + "  as CanConfiguration,b.ExistingReportMenuItemId as ExistingReportMenuItemId,\r\n"
                    + "  ISNULL(b.ExistingTransactionId,'0') as ExistingTransactionId,b.IsHidden as IsHidden , 1 as IsPivotReport\r\n"
                    + "  From dbo.UserRights a \r\n"
                    + "  join dbo.PivotConfiguration c on a.MenuItemId = c.MenuItemId\r\n"
                    + "  join dbo.UserReports b ON c.MenuItemId = b.MenuItemId \r\n"
                    + "  Where CanView = 1  \r\n"
                    + "  And a.UserRoleId = " + LoginUserSession._userRoleId.ToString() + " \r\n"
                    + "  and b.SubModule in (Select MenuItemId From dbo.Menu)   \r\n"
                    + "  Order by b.SubModule, b.Position ";
            }
            // Any null result or empty table falls through to the empty list.
            DataTable dtr = new GetDataBaseResultHelper().GetDataTableByQuery(query);
            if (dtr != null && dtr.Rows.Count > 0)
            {
                for (int i = 0; i < dtr.Rows.Count; i++)
                {
                    // A fresh object per row, so no value carries over from the previous row when
                    // a column is skipped.
                    UserReportDetailsData reportData = new UserReportDetailsData();
                    if (dtr.Rows[i]["MenuItemId"] != null)
                        reportData.MenuItem.Id = Convert.ToInt32(dtr.Rows[i]["MenuItemId"]);
                    if (dtr.Rows[i]["MenuItemName"] != null)
                        reportData.MenuItem.Name = dtr.Rows[i]["MenuItemName"].ToString();
                    if (dtr.Rows[i]["SubModule"] != null)
                        reportData.SubModule.Id = Convert.ToInt32(dtr.Rows[i]["SubModule"]);
                    if (dtr.Rows[i]["SubModuleName"] != null)
                        reportData.SubModule.Name = dtr.Rows[i]["SubModuleName"].ToString();
                    if (dtr.Rows[i]["ModuleId"] != null)
                        reportData.Module.Id = Convert.ToInt32(dtr.Rows[i]["ModuleId"]);
                    if (dtr.Rows[i]["ModuleName"] != null)
                        reportData.Module.Name = dtr.Rows[i]["ModuleName"].ToString();
                    // When the resolved module id is 3, the submodule is moved into the module
                    // slot. For example, ModuleId 3 with SubModule 17 "Sales Reports" ends as
                    // Module 17 "Sales Reports". The check runs after both pairs are read so the
                    // submodule values are already set.
                    if (reportData.Module.Id.Equals(3))
                    {
                        reportData.Module.Id = reportData.SubModule.Id;
                        reportData.Module.Name = reportData.SubModule.Name;
                    }
                    // Position is only read when not DBNull, otherwise it keeps its default.
                    if (dtr.Rows[i]["Position"] != DBNull.Value)
                        reportData.Position = Convert.ToInt32(dtr.Rows[i]["Position"]);

                    // Copies the identity into ReportData so that consumers of ReportData alone
                    // still see the menu item id and name.
                    reportData.ReportData.MenuItemId = Convert.ToInt32(reportData.MenuItem.Id);
                    reportData.ReportData.MenuItemName = reportData.MenuItem.Name;
                    // The rights columns exist only in the non-administrator query, so the
                    // Contains checks leave these fields at their defaults for administrators
                    // instead of throwing on a missing column.
                    if (dtr.Columns.Contains("CanView") && dtr.Rows[i]["CanView"] != DBNull.Value)
                        reportData.ReportData.CanView = Convert.ToInt32(dtr.Rows[i]["CanView"]);
                    if (dtr.Columns.Contains("CanPrint") && dtr.Rows[i]["CanPrint"] != DBNull.Value)
                        reportData.ReportData.CanPrint = Convert.ToInt32(dtr.Rows[i]["CanPrint"]);
                    if (dtr.Columns.Contains("CanPrintDesign") && dtr.Rows[i]["CanPrintDesign"] != DBNull.Value)
                        reportData.ReportData.CanPrintDesign = Convert.ToInt32(dtr.Rows[i]["CanPrintDesign"]);
                    if (dtr.Columns.Contains("CanExport") && dtr.Rows[i]["CanExport"] != DBNull.Value)
                        reportData.ReportData.CanExport = Convert.ToInt32(dtr.Rows[i]["CanExport"]);
                    if (dtr.Columns.Contains("CanEmail") && dtr.Rows[i]["CanEmail"] != DBNull.Value)
                        reportData.ReportData.CanEmail = Convert.ToInt32(dtr.Rows[i]["CanEmail"]);
                    if (dtr.Columns.Contains("CanCancel") && dtr.Rows[i]["CanCancel"] != DBNull.Value)
                        reportData.ReportData.CanCancel = Convert.ToInt32(dtr.Rows[i]["CanCancel"]);
                    if (dtr.Columns.Contains("CanConfiguration") && dtr.Rows[i]["CanConfiguration"] != DBNull.Value)
                        reportData.ReportData.CanConfiguration = Convert.ToInt32(dtr.Rows[i]["CanConfiguration"]);
                    // ExistingReportMenuItemId is stored as UserReportId; a DBNull leaves the
                    // default.
                    if (dtr.Rows[i]["ExistingReportMenuItemId"] != DBNull.Value)
                        reportData.ReportData.UserReportId = Convert.ToInt32(dtr.Rows[i]["ExistingReportMenuItemId"]);

                    // The SQL wraps this column in ISNULL(...,'0'), so a report with no existing
                    // transaction yields the string "0" rather than an empty string.
                    if (dtr.Columns.Contains("ExistingTransactionId") && dtr.Rows[i]["ExistingTransactionId"] != null)
                        reportData.ReportData.ExistingTransactionId = dtr.Rows[i]["ExistingTransactionId"].ToString();
                    // IsHidden is parsed leniently: any text that isn't an integer, including the
                    // empty string DBNull gives, leaves MenuItemHide at 0.
                    if (dtr.Columns.Contains("IsHidden") && dtr.Rows[i]["IsHidden"] != null)
                    {
                        int isHide = 0;
                        Int32.TryParse(dtr.Rows[i]["IsHidden"].ToString(), out isHide);
                        reportData.ReportData.MenuItemHide = isHide;
                    }
                    currentUserReports.Add(reportData);
                }
            }

            return currentUserReports;
        }



        /// <summary>
        /// Returns one LandevelMenuItem per row of dbo.LandevelUserTransactions visible to the
        /// session. Each item carries rights, module names and the user's last voucher series and
        /// number for that menu item. If there are no rows, the result is an empty list.
        /// </summary>
        public List<ControlFactory.LandevelMenuItem> GetLandevelUserTransactionsList()
        {
            string query = string.Empty;
            // A null user name becomes empty, and each single quote is doubled so the name stays
            // inside the SQL string literal it is placed in. For example, O'Neil becomes O''Neil.
            string userName = (LoginUserSession._userName ?? string.Empty).Replace("'", "''");

            if (UserValidationHelper.ValidationForAdminUser())
            {
                // Administrators get every row of LandevelUserTransactions, with each right set to
                // the constant 1. Selecting * also brings DefaultVoucherSeries and WithoutPostings
                // into the result when the table has them. LastVoucherSeries and LastVoucherNo
                // come from the most recent voucher, the highest TransId, for this menu item
                // entered by this user. A voucher whose UserId resolves to no name is counted as
                // 'Administrator'.
                query = " select   (Select top(1) VS from dbo.Voucher V where V.MenuItemId = b.MenuItemId  And IsNull(dbo.MstName(V.UserId),'Administrator')= '" + userName + "'  Order by TransId Desc) as LastVoucherSeries,   (Select top(1) VN from dbo.Voucher V where V.MenuItemId = b.MenuItemId  And IsNull(dbo.MstName(V.UserId),'Administrator')= '" + userName + "'  Order by TransId Desc) as LastVoucherNo ,dbo.MenuItemName(dbo.GetModule(b.MenuItemParentId)) as ModuleName, dbo.GetModule(b.MenuItemParentId) as ModuleId,dbo.MenuItemName(b.MenuItemParentId) as SubModuleName,1 as  CanView,  1 as CanSave,1 as CanPrint ,  1 as CanPrintDesign,  1 as CanReprint,1 as CanEdit,1  as CanConfiguration, * from dbo.LandevelUserTransactions b";
            }
            else
            {
                // The non-administrator query names its columns explicitly and joins UserRights on
                // the session's role id. It selects no CanEdit and no DefaultVoucherSeries, so
                // CanEdit and Tag stay at their defaults for these users. The two voucher
                // subqueries match the administrator query's.
                query = "Select b.WithoutPostings as WithoutPostings,  b.MenuItemId as MenuItemId, b.MenuItemName as MenuItemName, b.BaseMenuItemId as BaseMenuItemId, b.MenuItemParentId as MenuItemParentId,  dbo.MenuItemName(b.MenuItemParentId) as SubModuleName, dbo.GetModule(b.MenuItemParentId) as ModuleId,  dbo.MenuItemName(dbo.GetModule(b.MenuItemParentId)) as ModuleName,  Position as Position,  a.CanView as  CanView,  a.CanSave as CanSave, a.CanPrint as CanPrint ,  a.CanPrintDesign as CanPrintDesign,  a.CanReprint as CanReprint,   a.CanConfiguration  as CanConfiguration,   (Select top(1) VS from dbo.Voucher V where V.MenuItemId = b.MenuItemId  And IsNull(dbo.MstName(V.UserId),'Administrator')= '" + userName + "' Order by TransId Desc) as LastVoucherSeries,  (Select top(1) VN from dbo.Voucher V where V.MenuItemId = b.MenuItemId  And IsNull(dbo.MstName(V.UserId),'Administrator')='" + userName + "'  Order by TransId Desc) as LastVoucherNo  From dbo.UserRights a  join dbo.LandevelUserTransactions b ON a.MenuItemId = b.MenuItemId Where CanView = 1  And a.UserRoleId = " + LoginUserSession._userRoleId.ToString();
            }

            // Starts empty, so a null or empty result table returns an empty list.
            List<ControlFactory.LandevelMenuItem> menuList = new List<ControlFactory.LandevelMenuItem>();
            DataTable dtr = new GetDataBaseResultHelper().GetDataTableByQuery(query);
            if (dtr != null && dtr.Rows.Count > 0)
            {
                for (int i = 0; i < dtr.Rows.Count; i++)
                {
                    ControlFactory.LandevelMenuItem menuData = new ControlFactory.LandevelMenuItem();

                    // MenuItemId, BaseMenuItemId and MenuItemName are read without a Contains
                    // check. Both queries must therefore return these columns, and the
                    // administrator query relies on the table providing them through *.
                    menuData._Data.MenuItemId = Convert.ToInt32(dtr.Rows[i]["MenuItemId"]);
                    menuData._Data.BaseMenuItemId = Convert.ToInt32(dtr.Rows[i]["BaseMenuItemId"]);
                    menuData._Data.MenuItemName = dtr.Rows[i]["MenuItemName"].ToString();
                    // These Contains checks let one mapping loop serve both queries even though
                    // their column sets differ.
                    if (dtr.Columns.Contains("MenuItemParentId"))
                        menuData._Data.MenuItemParentId = Convert.ToInt32(dtr.Rows[i]["MenuItemParentId"]);
                    if (dtr.Columns.Contains("SubModuleName"))
                        menuData._Data.SubModule = dtr.Rows[i]["SubModuleName"].ToString();

                    // moduleId stays 0 when the column is absent, so the module-2 substitution
                    // below is then skipped.
                    int moduleId = 0;
                    if (dtr.Columns.Contains("ModuleId"))
                        moduleId = Convert.ToInt32(dtr.Rows[i]["ModuleId"]);
                    if (dtr.Columns.Contains("ModuleName"))
                        menuData._Data.Module = dtr.Rows[i]["ModuleName"].ToString();

                    // DBNull from a user with no matching voucher becomes an empty string here.
                    if (dtr.Columns.Contains("LastVoucherSeries"))
                        menuData._Data.LastVoucherSeries = dtr.Rows[i]["LastVoucherSeries"].ToString();

                    if (dtr.Columns.Contains("LastVoucherNo"))
                    {
                        // The subquery returns DBNull when the user has no voucher for the item.
                        // DBNull's text is empty, so LastVoucherNo keeps its default instead of
                        // Convert.ToInt32 being handed DBNull.
                        if (!string.IsNullOrEmpty(dtr.Rows[i]["LastVoucherNo"].ToString()))
                        {
                            menuData._Data.LastVoucherNo = Convert.ToInt32(dtr.Rows[i]["LastVoucherNo"]);
                        }
                    }



                    // When the module id is 2, the submodule name replaces the module name. For
                    // example, ModuleId 2 with SubModuleName "Purchases" gives Module "Purchases".
                    // This runs after both names have been read.
                    if (moduleId.Equals(2))
                    {

                        menuData._Data.Module = menuData._Data.SubModule;

                    }





                    // For administrators these come from the constant 1 columns in the query; for
                    // other users they come from the role's UserRights row.
                    if (dtr.Columns.Contains("CanView"))
                        menuData._Data.CanView = Convert.ToInt32(dtr.Rows[i]["CanView"]);
                    if (dtr.Columns.Contains("CanSave"))
                        menuData._Data.CanSave = Convert.ToInt32(dtr.Rows[i]["CanSave"]);
                    if (dtr.Columns.Contains("CanPrint"))
                        menuData._Data.CanPrint = Convert.ToInt32(dtr.Rows[i]["CanPrint"]);
                    if (dtr.Columns.Contains("CanPrintDesign"))
                        menuData._Data.CanPrintDesign = Convert.ToInt32(dtr.Rows[i]["CanPrintDesign"]);
                    if (dtr.Columns.Contains("CanReprint"))
                        menuData._Data.CanReprint = Convert.ToInt32(dtr.Rows[i]["CanReprint"]);
                    if (dtr.Columns.Contains("CanEdit"))
                        menuData._Data.CanEdit = Convert.ToInt32(dtr.Rows[i]["CanEdit"]);
                    if (dtr.Columns.Contains("CanConfiguration"))
                        menuData._Data.CanConfiguration = Convert.ToInt32(dtr.Rows[i]["CanConfiguration"]);


                    menuData._Data.Module = menuData._Data.Module;
                    menuData._Data.MenuItemParentId = menuData._Data.MenuItemParentId;
                    // Every item built here is marked as menu item type 2 and flagged as a user
                    // transaction, regardless of the row's content.
                    menuData._Data.MenuItemTypeId = 2;
                    menuData._Data.UserTransaction = true;
                    // WithoutPostings is read without a Contains check. The column must be in both
                    // results, and a DBNull value makes Convert.ToInt32 throw
                    // InvalidCastException.
                    menuData._Data.WithoutPostings = Convert.ToInt32(dtr.Rows[i]["WithoutPostings"]);
                    // DefaultVoucherSeries can only appear through the administrator query's *, so
                    // Tag is set only on that path.
                    if (dtr.Columns.Contains("DefaultVoucherSeries"))
                        menuData._Data.Tag = dtr.Rows[i]["DefaultVoucherSeries"].ToString();
                    menuList.Add(menuData);
                }
            }

            return menuList;
        }

    }
}
