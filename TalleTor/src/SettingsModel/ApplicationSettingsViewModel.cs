/*
 * Holds one user's display settings (screen size, font type, font style and font size) and moves
 * them between the settings object and XML. The constructor builds the choice lists and then seeds
 * the settings from fixed positions in them, and RestoreAppSettingsDefaultValues repeats that
 * seeding. The save builder and the retrieve filter both read the settings' User id, so User must
 * be set before either is called. Two readers copy values back: one from the children of a wrapper
 * element and one from a single element's own attributes.
 */
using TalleTor.Constants;
using TalleTor.FusilEnums;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Xml.Linq;

namespace TalleTor.SettingsModel
{
    public class ApplicationSettingsViewModel
    {
        /// <summary>
        /// The constructor always creates this backing field, but the public setter can replace it
        /// with null, after which every method that reads it throws.
        /// </summary>
        private ApplicationSettingsData appSettingsData;
        public ApplicationSettingsData AppSettingsData
        {
            get
            {
                return appSettingsData;
            }
            set
            {
                appSettingsData = value;
            }
        }

        public List<string> AppScreenSizeList { get; private set; }
        public List<string> AppFontTypeList { get; private set; }
        public List<string> AppFontStyleList { get; private set; }
        public List<string> AppFontSizeList { get; private set; }

        /// <summary>
        /// The lists must be built before the defaults below, because the defaults index into them.
        /// Index 1 of the screen sizes is "Medium", and index 0 of the other lists gives "Arial",
        /// "Regular" and "12". User is not set here.
        /// </summary>
        public ApplicationSettingsViewModel()
        {
            AppScreenSizeList = GetAppScreenSizeList();
            AppFontTypeList = GetAppFontTypeList();
            AppFontStyleList = GetAppFontStyleList();
            AppFontSizeList = GetAppFontSizeList();
            appSettingsData = new ApplicationSettingsData();
            appSettingsData.AppScreenSize = AppScreenSizeList[1]; // Make Default Screen Size AS 'Medium'.
            appSettingsData.AppFontType = AppFontTypeList[0];
            appSettingsData.AppFontStyle = AppFontStyleList[0];
            appSettingsData.AppFontSize = AppFontSizeList[0];
        }

        public XElement GetFilterXElementForUserMstType(int userMasterTypeId)
        {
            XElement filterXle = new XElement("MstData", new XElement("Mst",
                                    new XAttribute("TypeId", userMasterTypeId)));
            return filterXle;
        }

        public List<CommonMstData> GetUserList()
        {
            // ToList makes a new list, so inserting the Administrator entry leaves the session's
            // list unchanged. The result has that entry at index 0, followed in their original
            // order by the entries whose TypeId equals MstTypeId.Users cast to int.
            List<CommonMstData> users = LoginUserSession._LoginMstDataList.Where(x => x.TypeId.Equals(Convert.ToInt32(MstTypeId.Users))).ToList();
            CommonMstData admin = new CommonMstData(1L, "Administrator");
            users.Insert(0, admin);
            return users;
        }

        public List<string> GetAppScreenSizeList()
        {
            List<string> appScreenSizeList = new List<string>();
            appScreenSizeList.Add("Small");
            appScreenSizeList.Add("Medium");
            appScreenSizeList.Add("Large");
            return appScreenSizeList;
        }


        public List<string> GetAppFontTypeList()
        {
            List<string> appFontTypeList = new List<string>();
            appFontTypeList.Add("Arial");
            appFontTypeList.Add("Arial Black");
            appFontTypeList.Add("Calibri");
            appFontTypeList.Add("Ms Sans Serif");
            appFontTypeList.Add("Tahoma");
            appFontTypeList.Add("Times New Roman");
            appFontTypeList.Add("Verdana");
            return appFontTypeList;
        }

        public List<string> GetAppFontStyleList()
        {
            List<string> appFontStyleList = new List<string>();
            appFontStyleList.Add("Regular");
            appFontStyleList.Add("Bold");
            return appFontStyleList;
        }

        public List<string> GetAppFontSizeList()
        {
            List<string> appFontSizeList = new List<string>();
            appFontSizeList.Add("12");
            appFontSizeList.Add("13");
            appFontSizeList.Add("14");
            return appFontSizeList;
        }

        /// <summary>
        /// TransId and UserId both carry the selected user's id, and MenuItemId is the fixed value
        /// 4003. The four display values go out as the strings held in the settings.
        /// </summary>
        public XElement GetApplicationSettingsInputXElementForSave()
        {

            XElement appSettingsXEle = new XElement("ApplicationSettings",
                                                                    new XElement("ApplicationSettingsData",
                                                                    new XAttribute("MenuItemId", 4003),
                                                                    new XAttribute("TransId", appSettingsData.User.Id),
                                                                    new XAttribute("UserId",  appSettingsData.User.Id),
                                                                    new XAttribute("AppScreenSize",appSettingsData.AppScreenSize),
                                                                    new XAttribute("AppFontType", appSettingsData.AppFontType),
                                                                    new XAttribute("AppFontStyle", appSettingsData.AppFontStyle),
                                                                    new XAttribute("AppFontSize", appSettingsData.AppFontSize)
                                                                ));

            return appSettingsXEle;
        }

    


        public XElement GetFilterXElementToRetriveTheAppSettings()
        {
            XElement filterXle = new XElement("ApplicationSettings", new XElement("ApplicationSettingsData",
                                                                      new XAttribute("UserId", AppSettingsData.User.Id)));
            return filterXle;
        }

        /// <summary>
        /// Reads each child element in turn, so with several children the last one's values win,
        /// and with none the settings stay unchanged. Each child must carry all four attributes, or
        /// the .Value access on the missing one throws.
        /// </summary>
        public void SetTheRetrivedXElementData(XElement appSettingsXEle)
        {
       

            foreach (var ele in appSettingsXEle.Elements())
            {
                AppSettingsData.AppScreenSize = ele.Attribute("AppScreenSize").Value;
                AppSettingsData.AppFontType = ele.Attribute("AppFontType").Value;
                AppSettingsData.AppFontStyle = ele.Attribute("AppFontStyle").Value;
                AppSettingsData.AppFontSize = ele.Attribute("AppFontSize").Value;
            }
        }

        /// <summary>
        /// Unlike SetTheRetrivedXElementData, this reads the four attributes from the given element
        /// itself rather than from its children.
        /// </summary>
        public void SetTheRetrivedXElementDataForFileSystem(XElement appSettingsXEle)
        {
            AppSettingsData.AppScreenSize = appSettingsXEle.Attribute("AppScreenSize").Value;
            AppSettingsData.AppFontType = appSettingsXEle.Attribute("AppFontType").Value;
            AppSettingsData.AppFontStyle = appSettingsXEle.Attribute("AppFontStyle").Value;
            AppSettingsData.AppFontSize = appSettingsXEle.Attribute("AppFontSize").Value;
        }

        /// <summary>
        /// Sets the same defaults as the constructor; User and the rest of the settings object are
        /// left as they are.
        /// </summary>
        public void RestoreAppSettingsDefaultValues()
        {
            appSettingsData.AppScreenSize = AppScreenSizeList[1]; // Make Default Screen Size AS 'Medium'.
            appSettingsData.AppFontType = AppFontTypeList[0];
            appSettingsData.AppFontStyle = AppFontStyleList[0];
            appSettingsData.AppFontSize = AppFontSizeList[0];
        }
    }
}
