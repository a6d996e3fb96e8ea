/*
 * Serves application settings. It offers fixed choice lists for screen size, font type, font style
 * and font size, holds the current choices in an ApplicationSettingsData, and converts them to and
 * from XElement trees. The constructor builds the lists first, then seeds the choices from fixed
 * list positions; RestoreAppSettingsDefaultValues reuses the same positions. The save and retrieve
 * builders read the Id of AppSettingsData.User. Retrieved data is read back either from the child
 * elements of a wrapper or from a single element, depending on which Set method is called.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Xml.Linq;

namespace PrivoLia.SettingsModel
{
    public class ApplicationSettingsViewModel
    {
        #region Properties

        private ApplicationSettingsData appSettingsData;
        public ApplicationSettingsData AppSettingsData
        {
            get { return appSettingsData; }
            set { appSettingsData = value; }
        }

        /// <summary>
        /// Only the constructor assigns these lists, but their contents can still be changed
        /// through the returned references.
        /// </summary>
        public List<string> AppScreenSizeList { get; private set; }
        public List<string> AppFontTypeList { get; private set; }
        public List<string> AppFontStyleList { get; private set; }
        public List<string> AppFontSizeList { get; private set; }

        #endregion

        #region Constructor

        public ApplicationSettingsViewModel()
        {
            // The lists must exist before the indexing below, which needs at least two screen
            // sizes and at least one entry in each of the other lists.
            AppScreenSizeList = GetAppScreenSizeList();
            AppFontTypeList = GetAppFontTypeList();
            AppFontStyleList = GetAppFontStyleList();
            AppFontSizeList = GetAppFontSizeList();

            appSettingsData = new ApplicationSettingsData();
            appSettingsData.AppScreenSize = AppScreenSizeList[1]; // Medium
            appSettingsData.AppFontType = AppFontTypeList[0]; // Arial
            appSettingsData.AppFontStyle = AppFontStyleList[0]; // Regular
            appSettingsData.AppFontSize = AppFontSizeList[0]; // 12           
        }

        #endregion

        #region Fill UI Lists

        /// <summary>
        /// Reads no instance state. For 3 it returns MstData holding one Mst element whose TypeId
        /// attribute is "3".
        /// </summary>
        public XElement GetFilterXElementForUserMstType(int userMasterTypeId)
        {
            XElement xFilteredUserMstType = new XElement("MstData",
                new XElement("Mst",
                    new XAttribute("TypeId", userMasterTypeId)));

            return xFilteredUserMstType;

        }

        public List<CommonMstData> GetUserList()
        {
            // ToList copies the matching session entries into a new list, so the Insert below
            // leaves the session list itself unchanged.
            var subUserMstLst = LoginUserSession._LoginMstDataList.Where(x => x.TypeId.Equals(Convert.ToInt32(MstTypeId.Users)))
                .ToList<CommonMstData>();

            //Add Administrator at Top of this User Collection
            var commonMstData = new CommonMstData
                (
                    1, // Used 1 because 1 is always reserved for Administrator Mst Id for Users
                    "Administrator"
                );

            // Inserted at index 0 whatever the filter matched, so the result always has at least
            // one entry with Administrator first.
            subUserMstLst.Insert(0,commonMstData);

            return subUserMstLst;
        }

        /// <summary>
        /// Each call builds a fresh list; the index-based defaults depend on this order, with
        /// Medium at position 1.
        /// </summary>
        public List<string> GetAppScreenSizeList()
        {
            List<string> appScreenSizeList = new List<string>()
            {
                "Small", "Medium", "Large"
            };

            return appScreenSizeList;
        }

        public List<string> GetAppFontTypeList()
        {
            List<string> appFontTypeList = new List<string>()
            {
                "Arial","Arial Black","Calibri","Ms Sans Serif","Tahoma","Times New Roman","Verdana"
            };

            return appFontTypeList;
        }

        public List<string> GetAppFontStyleList()
        {
            List<string> appFontStyleList = new List<string>()
            {
                "Regular","Bold"
            };

            return appFontStyleList;
        }

        public List<string> GetAppFontSizeList()
        {
            List<string> appFontSizeList = new List<string>()
            {
                "12","13","14"
            };

            return appFontSizeList;
        }

        #endregion

        #region Save

        /// <summary>
        /// TransId and UserId both carry User.Id, and MenuItemId is the fixed 4003. A null
        /// selection makes the XAttribute constructor throw ArgumentNullException.
        /// </summary>
        public XElement GetApplicationSettingsInputXElementForSave()
        {
            XElement xApplicationSettings = new XElement("ApplicationSettings",
                                               new XElement("ApplicationSettingsData",
                                                   new XAttribute("MenuItemId", 4003),
                                                   new XAttribute("TransId", AppSettingsData.User.Id),
                                                   new XAttribute("UserId", AppSettingsData.User.Id),
                                                   new XAttribute("AppScreenSize", AppSettingsData.AppScreenSize),
                                                   new XAttribute("AppFontType", AppSettingsData.AppFontType),
                                                   new XAttribute("AppFontStyle", AppSettingsData.AppFontStyle),
                                                   new XAttribute("AppFontSize", AppSettingsData.AppFontSize)
                                                   ));

            return xApplicationSettings;
        }

        #endregion

        #region Retrieve

        /// <summary>
        /// Uses the same element names as the save tree but carries only UserId.
        /// </summary>
        public XElement GetFilterXElementToRetriveTheAppSettings()
        {
            XElement xApplicationSettings = new XElement("ApplicationSettings",
                                               new XElement("ApplicationSettingsData",
                                                   new XAttribute("UserId", AppSettingsData.User.Id)));

            return xApplicationSettings;
        }

        /// <summary>
        /// Overwrites all four choices from every child element in turn, so the last child wins and
        /// an element with no children changes nothing. Attribute returns null for a missing name,
        /// so reading Value then throws NullReferenceException.
        /// </summary>
        public void SetTheRetrivedXElementData(XElement appSettingsXEle)
        {
            foreach (XElement appSettingsData in appSettingsXEle.Elements())
            {
                AppSettingsData.AppScreenSize = appSettingsData.Attribute("AppScreenSize").Value;
                AppSettingsData.AppFontType = appSettingsData.Attribute("AppFontType").Value;
                AppSettingsData.AppFontStyle = appSettingsData.Attribute("AppFontStyle").Value;
                AppSettingsData.AppFontSize = appSettingsData.Attribute("AppFontSize").Value;
            }
        }

        /// <summary>
        /// Reads the four attributes directly from the given element, not from its children. A
        /// missing attribute throws just as in SetTheRetrivedXElementData.
        /// </summary>
        public void SetTheRetrivedXElementDataForFileSystem(XElement appSettingsXEle)
        {
            AppSettingsData.AppScreenSize = appSettingsXEle.Attribute("AppScreenSize").Value;
            AppSettingsData.AppFontType = appSettingsXEle.Attribute("AppFontType").Value;
            AppSettingsData.AppFontStyle = appSettingsXEle.Attribute("AppFontStyle").Value;
            AppSettingsData.AppFontSize = appSettingsXEle.Attribute("AppFontSize").Value;
        }

        #endregion

        #region RestoreToDefaultValues

        /// <summary>
        /// Uses the same list positions as the constructor, so reordering a list changes both the
        /// initial and the restored defaults.
        /// </summary>
        public void RestoreAppSettingsDefaultValues()
        {
            appSettingsData.AppScreenSize = AppScreenSizeList[1];// Medium
            appSettingsData.AppFontType = AppFontTypeList[0]; // Arial
            appSettingsData.AppFontStyle = AppFontStyleList[0]; // Regular
            appSettingsData.AppFontSize = AppFontSizeList[0]; // 12 
        }

        #endregion
    }
}
