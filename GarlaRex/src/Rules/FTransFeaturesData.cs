/*
 * Gathers what one transaction screen needs: functionality flags, header data, the header and body
 * section lists, the tab control, window size and edit details. The constructor gives each list
 * and control an empty instance so callers can add to them at once, while
 * TransUserDefinedColumnsList starts null. Because this is a struct holding lists, a copy shares
 * the same list objects with the original.
 */
using GarlaRex.ControlFactory;
using GarlaRex.Helpers;
using TalleTor;
using TalleTor.DataModel;
using TalleTor.LandevelDesigner;
using System.Collections.Generic;

namespace GarlaRex.Rules
{
    public struct FTransFeaturesData
    {
        public List<ScreenLevelFunctionalityData> screenFunctionalityList;
        public bool SendSMS;
        public bool SendEmail;
        public FTransDynamicData _headerData;
        public string DefaultVS;
        public string configJSONFormat;
        public TransColumnPropertiesData[] TransUserDefinedColumnsList;
        public List<HFD> HfdList;
        public List<BFD> BfdList;
        public List<TransColumnPropertiesData> HeaderColsList;
        public CustomTabControl tabControl;
        public double WindowHeight;
        public double WindowWidth;
        public EditTransDetails _editTransDetails;
        public bool IsEdit_View_Reprint;
		public FTransFeaturesData(int test)
        {
            screenFunctionalityList = new List<ScreenLevelFunctionalityData>();
            SendSMS = false; 
            SendEmail = false;
            _headerData = new FTransDynamicData(new Dictionary<string, FTransValuesData>());
            DefaultVS = string.Empty;
            configJSONFormat = string.Empty;
            TransUserDefinedColumnsList = null;
            HfdList = new List<HFD>();
            BfdList = new List<BFD>();
            tabControl = new CustomTabControl();
            WindowHeight = 0;
            WindowWidth = 0;
            HeaderColsList = new List<TransColumnPropertiesData>();
            _editTransDetails = new EditTransDetails();
            IsEdit_View_Reprint=false;
        }

        // How a screen's window is shown (a sub window sets the pop-up window).
        public int LoadWindowConfig;
    }

    /// <summary>
    /// This is a class rather than a struct, so every copy of FTransFeaturesData refers to the same
    /// edit details. The empty constructor leaves _EditTransId at 0 and EditCatogery null.
    /// </summary>
    public class EditTransDetails
    {
        public long _EditTransId;
        public string EditCatogery;

        public EditTransDetails()
        {
        }
    }
}
