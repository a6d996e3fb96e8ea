/*
 * Holds the state behind the preferences screen: the choice lists shown to the user and one
 * PreferencesData object that is loaded, reset, edited and saved. The constructor fills every list
 * first, and RestorePreferencesDefaultValues picks fixed positions from them, so it only works
 * after construction. Loading copies attributes from a returned XML tree into _preferData. Saving
 * and filtering go the other way, building XML from _preferData keyed by FusilEnums.InputKeys
 * names. GetUserList puts a fixed administrator entry ahead of the session's user records.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Xml.Linq;

namespace TalleTor.SettingsModel
{
    public class PreferencesViewModel
    {
        /// <summary>
        /// Sent as both MenuItemId and TransId when saving.
        /// </summary>
        int _menuItemId;

        /// <summary>
        /// The single preferences record shared by load, reset and save; it is public, so code
        /// outside this class can read it or replace it.
        /// </summary>
        public PreferencesData _preferData = null;

        public List<string> DateFormatList { get; private set; }

        public List<string> AmountFormatList;

        public List<string> QtyDecimalPlacesList { get; private set; }

        public List<string> RateDecimalPlacesList { get; private set; }

        public List<string> AmountDecimalPlacesList { get; private set; }

        public List<string> IntegrationModeList { get; private set; }

        public PreferencesViewModel(int menuItemId)
        {
            _preferData = new PreferencesData();

            _menuItemId = menuItemId;

            // Built here before anything else, because RestorePreferencesDefaultValues indexes
            // into these lists.
            DateFormatList = GetDateFormatList();
            QtyDecimalPlacesList = GetValuesList();
            RateDecimalPlacesList = GetValuesList();
            AmountDecimalPlacesList = GetValuesList();
            IntegrationModeList = GetIntegrationModeList();
            AmountFormatList = GetAmountFormatList();
        }

        /// <summary>
        /// Custom .NET date patterns with quoted separators, so they print literally rather than as
        /// the culture's date separator that an unquoted / would give. The 24 entries cover
        /// day-first and year-first orders, numeric (MM) or abbreviated-name (MMM) months, and
        /// four- or two-digit years.
        /// </summary>
        public List<string> GetDateFormatList()
        {
            List<string> dateFormatListStr = new List<string>();

            dateFormatListStr.Add("dd'-'MM'-'yyyy");
            dateFormatListStr.Add("dd'/'MM'/'yyyy");
            dateFormatListStr.Add("ddMMyyyy");
            dateFormatListStr.Add("dd'-'MMM'-'yyyy");
            dateFormatListStr.Add("dd'/'MMM'/'yyyy");
            dateFormatListStr.Add("ddMMMyyyy");
           
            dateFormatListStr.Add("dd'-'MM'-'yy");
            dateFormatListStr.Add("dd'/'MM'/'yy");
            dateFormatListStr.Add("ddMMyy");
            dateFormatListStr.Add("dd'-'MMM'-'yy");
            dateFormatListStr.Add("dd'/'MMM'/'yy");
            dateFormatListStr.Add("ddMMMyy");

            dateFormatListStr.Add("yyyy'-'MM'-'dd");
            dateFormatListStr.Add("yyyy'/'MM'/'dd");
            dateFormatListStr.Add("yyyyMMdd");
            dateFormatListStr.Add("yyyy'-'MMM'-'dd");
            dateFormatListStr.Add("yyyy'/'MMM'/'dd");
            dateFormatListStr.Add("yyyyMMMdd");
           
            dateFormatListStr.Add("yy'-'MM'-'dd");
            dateFormatListStr.Add("yy'/'MM'/'dd");
            dateFormatListStr.Add("yyMMdd");
            dateFormatListStr.Add("yy'-'MMM'-'dd");
            dateFormatListStr.Add("yy'/'MMM'/'dd");
            dateFormatListStr.Add("yyMMMdd");

            return dateFormatListStr;
        }

        /// <summary>
        /// Decimal-place choices 0 to 6 as strings; index 2 holds 2, the default used by
        /// RestorePreferencesDefaultValues.
        /// </summary>
        public List<string> GetValuesList()
        {
            List<string> valuesListStr = new List<string>();

            valuesListStr.Add("0");
            valuesListStr.Add("1");
            valuesListStr.Add("2");
            valuesListStr.Add("3");
            valuesListStr.Add("4");
            valuesListStr.Add("5");
            valuesListStr.Add("6");

            return valuesListStr;
        }

        public List<string> GetIntegrationModeList()
        {
            List<string> integrationModeListList = new List<string>();
            // Enum.GetValues returns members ordered by underlying value, so index 0, the default,
            // is the lowest-valued IntegrationMode.
            foreach (Enum entry in Enum.GetValues(typeof(TalleTor.LandevelEnums.IntegrationMode)))
            {
                integrationModeListList.Add(entry.ToString());
            }
            return integrationModeListList;
        }

        public List<string> GetAmountFormatList()
        {
            List<string> amountFormatList = new List<string>();

            // None comes first and is therefore the default amount format.
            amountFormatList.Add("None");
            amountFormatList.Add("India");
            amountFormatList.Add("US");

            return amountFormatList;
        }

        /// <summary>
        /// _preferData.User must be set, since its Id is read without a null check. XAttribute
        /// rejects null values, so every preference field must be non-null too, as it is after a
        /// reset or a load.
        /// </summary>
        public XElement GetPreferencesInputXElementForSave()
        {
            XElement tranXEle = new XElement(TalleTor.FusilEnums.InputKeys.PreferencesData.ToString(),
                   new XElement(TalleTor.FusilEnums.InputKeys.Preferences.ToString(),
               new XAttribute(TalleTor.FusilEnums.InputKeys.MenuItemId.ToString(), _menuItemId),
               new XAttribute(TalleTor.FusilEnums.InputKeys.TransId.ToString(), _menuItemId),
               new XAttribute(TalleTor.FusilEnums.InputKeys.UserId.ToString(), _preferData.User.Id),
               new XAttribute(TalleTor.FusilEnums.InputKeys.DateFormat.ToString(), _preferData.DateFormat),
               new XAttribute(TalleTor.FusilEnums.InputKeys.QtyDecimalPlaces.ToString(), _preferData.QtyDecimalPlaces),
               new XAttribute(TalleTor.FusilEnums.InputKeys.RateDecimalPlaces.ToString(), _preferData.RateDecimalPlaces),
               new XAttribute(TalleTor.FusilEnums.InputKeys.AmountDecimalPlaces.ToString(), _preferData.AmountDecimalPlaces),
               new XAttribute(TalleTor.FusilEnums.InputKeys.IntegrationMode.ToString(), _preferData.IntegrationMode),
               new XAttribute(TalleTor.FusilEnums.InputKeys.AmountFormat.ToString(), _preferData.AmountFormat)
                   ));
            return tranXEle;
        }
               
        /// <summary>
        /// Same envelope as the save input, but carrying only the UserId attribute.
        /// </summary>
        public XElement GetFilterXElementForPreferences()
        {
            XElement tranXEle = new XElement(TalleTor.FusilEnums.InputKeys.PreferencesData.ToString(),
                   new XElement(TalleTor.FusilEnums.InputKeys.Preferences.ToString(),
               new XAttribute(TalleTor.FusilEnums.InputKeys.UserId.ToString(), _preferData.User.Id)));
            return tranXEle;
        }

        public void SetTheRetrivedXElementData(XElement preferencesDataXEle)
        {
            // Each child element overwrites the same fields, so with several children the last one
            // wins, and with none nothing changes.
            foreach (XElement PreferencesDataXEle in preferencesDataXEle.Elements())
            {
                // DateFormat and the three decimal-place attributes are required; if one is
                // missing, reading Value throws NullReferenceException.
                _preferData.DateFormat = PreferencesDataXEle.Attribute(TalleTor.FusilEnums.InputKeys.DateFormat.ToString()).Value;
                _preferData.QtyDecimalPlaces = PreferencesDataXEle.Attribute(TalleTor.FusilEnums.InputKeys.QtyDecimalPlaces.ToString()).Value;
                _preferData.RateDecimalPlaces = PreferencesDataXEle.Attribute(TalleTor.FusilEnums.InputKeys.RateDecimalPlaces.ToString()).Value;
                _preferData.AmountDecimalPlaces = PreferencesDataXEle.Attribute(TalleTor.FusilEnums.InputKeys.AmountDecimalPlaces.ToString()).Value;
                // IntegrationMode and AmountFormat are optional; when one is absent, its previous
                // value stays.
                if (PreferencesDataXEle.Attribute(TalleTor.FusilEnums.InputKeys.IntegrationMode.ToString()) != null)
                {
                    _preferData.IntegrationMode = PreferencesDataXEle.Attribute(TalleTor.FusilEnums.InputKeys.IntegrationMode.ToString()).Value;
                }

                if (PreferencesDataXEle.Attribute(TalleTor.FusilEnums.InputKeys.AmountFormat.ToString()) != null)
                {
                    _preferData.AmountFormat = PreferencesDataXEle.Attribute(TalleTor.FusilEnums.InputKeys.AmountFormat.ToString()).Value;
                }
            }
        }

        public List<PrivoLia.CommonMstData> GetUserList()
        {
            // Keeps the session master records whose TypeId is the Users type. ToList makes a new
            // list, so the insert below leaves the session data untouched.
            List<PrivoLia.CommonMstData> userList = Constants.LoginUserSession._LoginMstDataList.Where(x => x.TypeId.Equals(Convert.ToInt32(TalleTor.LandevelEnums.MstTypeId.Users))).ToList();

            // A fixed entry with id 1 named Administrator is always placed at index 0, ahead of
            // the filtered users.
            PrivoLia.CommonMstData userData = new PrivoLia.CommonMstData(1, "Administrator");

            userList.Insert(0, userData);
            return userList;
        }

        public void RestorePreferencesDefaultValues()
        {
            // Defaults: the first date format dd'-'MM'-'yyyy, 2 decimal places for quantity, rate
            // and amount, the lowest integration mode, and the None amount format.
            _preferData.DateFormat = DateFormatList[0];
            _preferData.QtyDecimalPlaces = QtyDecimalPlacesList[2];
            _preferData.RateDecimalPlaces = RateDecimalPlacesList[2];
            _preferData.AmountDecimalPlaces = AmountDecimalPlacesList[2];
            _preferData.IntegrationMode = IntegrationModeList[0];
            _preferData.AmountFormat = AmountFormatList[0];
        }
    }
}
