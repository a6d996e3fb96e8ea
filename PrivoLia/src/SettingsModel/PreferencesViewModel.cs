/*
 * Backs a per-user preferences screen. It offers fixed choices for date format, decimal places,
 * integration mode and amount format, keeps the chosen values in a PreferencesData object, and
 * converts them to and from XML. The menu item id given to the constructor is stamped on every
 * save, while the load filter uses only the user id from _preferData.User. Option lists are built
 * once in the constructor, and RestorePreferencesDefaultValues picks defaults from them by index,
 * so it relies on them being filled.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Xml.Linq;

namespace PrivoLia.SettingsModel
{
    public class PreferencesViewModel
    {
        #region Variables

        private Int32 _menuItemId;
        public PreferencesData _preferData;
        public List<String> DateFormatList { get; private set; }
        public List<String> QtyDecimalPlacesList { get; private set; }
        public List<String> RateDecimalPlacesList { get; private set; }
        public List<String> AmountDecimalPlacesList { get; private set; }
        public List<String> IntegrationModeList { get; private set; }
        /// <summary>
        /// Unlike the other lists, AmountFormatList is a public field, so outside code can reassign
        /// it.
        /// </summary>
        public List<String> AmountFormatList;


        #endregion

        #region Constructors

        /// <summary>
        /// The three decimal-place lists come from separate GetValuesList calls, so they are
        /// distinct instances with the same content; changing one leaves the others untouched.
        /// </summary>
        public PreferencesViewModel(Int32 menuItemId)
        {
            _preferData = new PreferencesData();
            _menuItemId = menuItemId;

            DateFormatList = GetDateFormatList();
            QtyDecimalPlacesList = GetValuesList();
            RateDecimalPlacesList = GetValuesList();
            AmountDecimalPlacesList = GetValuesList();
            IntegrationModeList = GetIntegrationModeList();

            AmountFormatList = GetAmountFormatList();
        }

        #endregion

        #region Methods

        /// <summary>
        /// Holds 24 formats, with '-' variants ahead of '/' ones and no year-only entries. Index 0,
        /// "dd'-'MM'-'yyyy", is the restored default.
        /// </summary>
        public List<String> GetDateFormatList()
        {
            List<String> dateFormatList = new List<String>() {
            "dd'-'MM'-'yyyy",
            "dd'/'MM'/'yyyy",
            "ddMMyyyy",
            "dd'-'MMM'-'yyyy",
            "dd'/'MMM'/'yyyy",
            "ddMMMyyyy",

            "dd'-'MM'-'yy",
            "dd'/'MM'/'yy" ,
            "ddMMyy",
            "dd'-'MMM'-'yy",
            "dd'/'MMM'/'yy" ,
            "ddMMMyy",

            "yyyy'-'MM'-'dd",
            "yyyy'/'MM'/'dd",
            "yyyyMMdd",
            "yyyy'-'MMM'-'dd",
            "yyyy'/'MMM'/'dd" ,
            "yyyyMMMdd",

            "yy'-'MM'-'dd",
            "yy'/'MM'/'dd",
            "yyMMdd",
            "yy'-'MMM'-'dd",
            "yy'/'MMM'/'dd",
            "yyMMMdd"
                };


            return dateFormatList;
        }

        /// <summary>
        /// Seven choices, "0" through "6"; index 2, which is "2", is the restored default for all
        /// three decimal-place settings.
        /// </summary>
        public List<String> GetValuesList()
        {
            List<String> valuesList = new List<String>() { "0", "1", "2", "3", "4", "5", "6" };

            return valuesList;
        }

        /// <summary>
        /// Lists IntegrationMode names in Enum.GetValues order, which is ascending by underlying
        /// value; entry 0 becomes the restored default.
        /// </summary>
        public List<String> GetIntegrationModeList()
        {
            List<String> integrationModeList = new List<String>();
            foreach (IntegrationMode mode in Enum.GetValues(typeof(IntegrationMode)))
            {
                integrationModeList.Add(mode.ToString());
            }
            return integrationModeList;
        }

        public List<String> GetAmountFormatList()
        {
            List<String> amountFormatList = new List<String>() { "None", "India", "US" };

            return amountFormatList;
        }

        #region XElement Methods

        /// <summary>
        /// MenuItemId and TransId both carry the constructor's menu item id. The attribute names
        /// match the ones SetTheRetrivedXElementData reads back.
        /// </summary>
        public XElement GetPreferencesInputXElementForSave()
        {
            #region Preferences

            XElement dataXelements = new XElement("PreferencesData",
                      new XElement("Preferences",
                      new XAttribute("MenuItemId", _menuItemId),
                      new XAttribute("TransId", _menuItemId),
                      new XAttribute("UserId", _preferData.User.Id),
                      new XAttribute("DateFormat", _preferData.DateFormat),
                      new XAttribute("QtyDecimalPlaces", _preferData.QtyDecimalPlaces),
                      new XAttribute("RateDecimalPlaces", _preferData.RateDecimalPlaces),
                      new XAttribute("AmountDecimalPlaces", _preferData.AmountDecimalPlaces),
                      new XAttribute("IntegrationMode", _preferData.IntegrationMode),
                      new XAttribute("AmountFormat", _preferData.AmountFormat)));
            #endregion

            return dataXelements;
        }

        /// <summary>
        /// Filters only by UserId, so loading is not tied to the menu item id that saving records.
        /// </summary>
        public XElement GetFilterXElementForPreferences()
        {
            #region Preferences

            XElement filterXelements = new XElement("PreferencesData",
                      new XElement("Preferences", new XAttribute("UserId", _preferData.User.Id)));
            #endregion

            return filterXelements;
        }

        /// <summary>
        /// Walks every child of the passed element, so it expects the PreferencesData wrapper; if
        /// several children come back, the last one wins. The four base attributes are required and
        /// throw if missing, while IntegrationMode and AmountFormat keep their current values when
        /// absent.
        /// </summary>
        public void SetTheRetrivedXElementData(XElement preferencesDataXEle)
        {
            foreach (var item in preferencesDataXEle.Elements())
            {
                _preferData.DateFormat = item.Attribute("DateFormat").Value;
                _preferData.QtyDecimalPlaces = item.Attribute("QtyDecimalPlaces").Value;
                _preferData.RateDecimalPlaces = item.Attribute("RateDecimalPlaces").Value;
                _preferData.AmountDecimalPlaces = item.Attribute("AmountDecimalPlaces").Value;

                if (item.Attribute("IntegrationMode") != null)
                {
                    _preferData.IntegrationMode = item.Attribute("IntegrationMode").Value;
                }
                if (item.Attribute("AmountFormat") != null)
                {
                    _preferData.AmountFormat = item.Attribute("AmountFormat").Value;
                }
            }
        }

        #endregion

        /// <summary>
        /// Keeps session master entries whose TypeId equals the Users type, then inserts an entry
        /// built from 1 and "Administrator" at index 0, so the result always has at least one item.
        /// </summary>
        public List<CommonMstData> GetUserList()
        {
            List<CommonMstData> usersList = new List<CommonMstData>();
            usersList = LoginUserSession._LoginMstDataList.Where(x => x.TypeId.Equals(Convert.ToInt32(MstTypeId.Users))).ToList();


            CommonMstData commonMstData = new CommonMstData(1, "Administrator");
            usersList.Insert(0, commonMstData);
            return usersList;
        }

        /// <summary>
        /// Picks by index: date format "dd'-'MM'-'yyyy", "2" for all three decimal-place settings,
        /// the first IntegrationMode name and "None" for amount format. An IntegrationMode enum
        /// with no members would make index 0 throw ArgumentOutOfRangeException.
        /// </summary>
        public void RestorePreferencesDefaultValues()
        {
            _preferData.DateFormat = DateFormatList[0];
            _preferData.QtyDecimalPlaces = QtyDecimalPlacesList[2];
            _preferData.RateDecimalPlaces = RateDecimalPlacesList[2];
            _preferData.AmountDecimalPlaces = AmountDecimalPlacesList[2];
            _preferData.IntegrationMode = IntegrationModeList[0];
            _preferData.AmountFormat = AmountFormatList[0];
        }

        #endregion
    }
}
