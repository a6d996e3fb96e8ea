/*
 * Builds the logged-in user's quick menu as entries from
 * LoginUserSession._LandevelMenuItemDataList, chosen by ids from one of two sources. One method
 * asks a stored procedure, and the other reads QuickMenu.xml from the application base directory
 * and keeps only the rows whose UserId matches the session user.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Xml.Linq;
using TalleTor.LandevelEnums;
using TalleTor.Helpers;
using TalleTor.Constants;

namespace GarlaRex.DashBoard
{
    public class DashboardHelper
    {
        public DashboardHelper()
        { }
        /// <summary>
        /// Every MenuItemId in the result must exist in LoginUserSession._LandevelMenuItemDataList.
        /// An unmatched id makes the [0] index throw. Result order is kept.
        /// </summary>
        public List<LandevelMenuItemData> GetQuickMenuListByLoginUserByDatabase()
        {
            List<LandevelMenuItemData> dataList = new List<LandevelMenuItemData>();

            // The request is a QuickMenuData root with one QuickMenu child that carries the
            // session user id.
            XElement quickMenuDataXML = new XElement("QuickMenuData");
            XElement quickMenuXML = new XElement("QuickMenu",
            new XAttribute("UserId", LoginUserSession._userId));
            quickMenuDataXML.Add(quickMenuXML);

            DataConnHelper dch = new DataConnHelper();
            string resultXML = dch.GetResultFromDataBase(SPName.SP_QuickMenuProcedure.ToString(), quickMenuDataXML, TransType.SelectQuickMenu.ToString());
            if (!string.IsNullOrEmpty(resultXML))
            {
                XElement employeesXML = XElement.Parse(resultXML);

                // Each returned element must have a MenuItemId attribute, and its value is read as
                // an int.
                foreach (var xele in employeesXML.Elements())
                {
                    LandevelMenuItemData data = LoginUserSession._LandevelMenuItemDataList.Where(x => x.MenuItemId.Equals(Convert.ToInt32(xele.Attribute("MenuItemId").Value))).ToList()[0];
                    dataList.Add(data);
                }
            }
            return dataList;
        }
        /// <summary>
        /// Returns an empty list when QuickMenu.xml does not exist, and keeps the order of the
        /// file's rows.
        /// </summary>
        public List<LandevelMenuItemData> GetQuickMenuListByLoginUserByLocalFile()
        {
            List<LandevelMenuItemData> dataList = new List<LandevelMenuItemData>();
            string quickMenuFile = AppDomain.CurrentDomain.BaseDirectory + "QuickMenu.xml";
            if (File.Exists(quickMenuFile))
            {
                XElement quickMenuDataXML = XElement.Load(quickMenuFile);

                foreach (var xele in quickMenuDataXML.Elements())
                {
                    // The file can hold rows for several users, and only rows whose UserId equals
                    // the session user are used.
                    if (Convert.ToInt64(xele.Attribute("UserId").Value) == LoginUserSession._userId)
                    {
                        List<LandevelMenuItemData> List = LoginUserSession._LandevelMenuItemDataList.Where(x => x.MenuItemId.Equals(Convert.ToInt32(xele.Attribute("MenuItemId").Value))).ToList();
                        // Unlike the database method, ids with no matching menu item are skipped
                        // instead of causing an error.
                        if (List.Count > 0)
                        {
                            LandevelMenuItemData data = List[0];
                            dataList.Add(data);
                        }
                    }
                }
            }
            return dataList;
        }
    }
}
