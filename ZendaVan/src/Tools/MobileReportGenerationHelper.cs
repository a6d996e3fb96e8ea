/*
 * Reads report menu entries from the MA_ReportsMenu table into MobileReportDetailsData objects and
 * supplies a fixed palette of named colors. The struct holds no fields, so its two methods share
 * no state and can be called in any order on a default instance; each call builds a new list.
 */
using TalleTor.Helpers;
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;



namespace ZendaVan.Tools
{
    public struct MobileReportGenerationHelper
    {
        public List<MobileReportDetailsData> GetMobileReportsMenu()
        {
            List<MobileReportDetailsData> menuItemList = new List<MobileReportDetailsData>();
            string spColumnNames = string.Empty;
            // The query selects MenuItemId, MenuName and MenuTypeId aliased as MenuType; the loop
            // reads rows by these aliases, so renaming an alias here breaks the row lookups.
            spColumnNames =  "  select  MenuItemId as MenuItemId, MenuName as MenuName, MenuTypeId as MenuType from dbo.MA_ReportsMenu";
            List<MobileReportDetailsData> mobileReportParamsList = new List<MobileReportDetailsData>();
            GetDataBaseResultHelper dataBaseHelper = new GetDataBaseResultHelper();
            DataTable reportDetailsDataTable = dataBaseHelper.GetDataTableByQuery(spColumnNames);            
            // A null table or one with no rows skips the loop, so the method returns an empty list
            // rather than null.
            if (reportDetailsDataTable != null && reportDetailsDataTable.Rows.Count > 0)
            {

                for (int i = 0; i < reportDetailsDataTable.Rows.Count; i++)
                {
                    MobileReportDetailsData mobileReportDetailsData = new MobileReportDetailsData();
                    
                    // Convert.ToInt32 throws on a DBNull value, so one row with a null MenuItemId
                    // aborts the whole read with an exception.
                    mobileReportDetailsData.MenuItem.Id = Convert.ToInt32(reportDetailsDataTable.Rows[i]["MenuItemId"]);
                    mobileReportDetailsData.MenuItem.Name = reportDetailsDataTable.Rows[i]["MenuName"].ToString();
                    // Each of these three fields is copied only when the result table has a column
                    // of that name; otherwise it keeps whatever the MobileReportDetailsData
                    // constructor set.
                    if (reportDetailsDataTable.Columns.Contains("ListOfColumns")) mobileReportDetailsData.ListOfColumns = Convert.ToInt32(reportDetailsDataTable.Rows[i]["ListOfColumns"]);
                    if (reportDetailsDataTable.Columns.Contains("Position")) mobileReportDetailsData.Position = Convert.ToInt32(reportDetailsDataTable.Rows[i]["Position"]);
                    if (reportDetailsDataTable.Columns.Contains("Query")) mobileReportDetailsData.Query = reportDetailsDataTable.Rows[i]["Query"].ToString();
                    
                    menuItemList.Add(mobileReportDetailsData);
                }
            }
            return menuItemList;
        }

        public List<LandevelMobileAppColors> GetColorList()
        {
            // Ten entries are added in the fixed order below, and each call returns a new list of
            // new objects.
            List<LandevelMobileAppColors> colorsForDataRow = new List<LandevelMobileAppColors>();

            LandevelMobileAppColors cColor = new LandevelMobileAppColors();
            cColor.ColorName = "DarkGreen";
            // Codes use the #AARRGGBB form, where the leading FF means fully opaque; #FF006400 is
            // red 00, green 64, blue 00 in hex.
            cColor.ColorCode = "#FF006400";
            colorsForDataRow.Add(cColor);

            LandevelMobileAppColors cColor1 = new LandevelMobileAppColors();
            cColor1.ColorName = "Red";
            cColor1.ColorCode = "#FFFF0000";
            colorsForDataRow.Add(cColor1);

            LandevelMobileAppColors cColor2 = new LandevelMobileAppColors();
            cColor2.ColorName = "Blue";
            cColor2.ColorCode = "#FF0000FF";
            colorsForDataRow.Add(cColor2);

            LandevelMobileAppColors cColor3 = new LandevelMobileAppColors();
            cColor3.ColorName = "SaddleBrown";
            cColor3.ColorCode = "#FF8B4513";
            colorsForDataRow.Add(cColor3);

            LandevelMobileAppColors cColor4 = new LandevelMobileAppColors();
            cColor4.ColorName = "DarkBlue";
            cColor4.ColorCode = "#FF00008B";
            colorsForDataRow.Add(cColor4);

            LandevelMobileAppColors cColor5 = new LandevelMobileAppColors();
            cColor5.ColorName = "Black";
            cColor5.ColorCode = "#FF000000";
            colorsForDataRow.Add(cColor5);

            LandevelMobileAppColors cColor6 = new LandevelMobileAppColors();
            cColor6.ColorName = "Brown";
            cColor6.ColorCode = "#FFA52A2A";
            colorsForDataRow.Add(cColor6);

            LandevelMobileAppColors cColor7 = new LandevelMobileAppColors();
            cColor7.ColorName = "DarkOrange";
            cColor7.ColorCode = "#FFFF8C00";
            colorsForDataRow.Add(cColor7);

            LandevelMobileAppColors cColor8 = new LandevelMobileAppColors();
            // The name keeps its trailing " *" as written, so any lookup by ColorName must match
            // it exactly.
            cColor8.ColorName = "Purple *";
            cColor8.ColorCode = "#FF800080";
            colorsForDataRow.Add(cColor8);

            LandevelMobileAppColors cColor9 = new LandevelMobileAppColors();
            cColor9.ColorName = "DarkOliveGreen";
            cColor9.ColorCode = "#FF556B2F";
            colorsForDataRow.Add(cColor9);

            return colorsForDataRow;
        }
    }
}
