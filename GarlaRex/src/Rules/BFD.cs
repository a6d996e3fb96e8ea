/*
 * Holds the configuration of one body section of a transaction screen, and its constructor picks
 * which kind of grid the section gets. The int argument selects the mode: 1 builds a DevExp grid
 * control unless advanced grids are switched off for the session, 2 marks a header-design section
 * with no body grid, and any other value builds a standard entry grid. The footer grid is created
 * in every mode.
 */
using GarlaRex.ControlFactory;
using TalleTor.DataModel;
using TalleTor.Constants;
using System.Collections.Generic;
using GarlaRex.Helpers;

namespace GarlaRex.Rules
{
    public struct BFD
    {
        public string address;
        public string TabName;
        public List<TransColumnPropertiesData> bodyColsList;
        public int RequiredFooter;
        public int DontRequiredDefaultRow;
        public CustomTabItem tabItem;
        public FTransEntryDataGrid dgBody;
        public FTransEntryFooterDataGrid dgFooter;
        public CustomMenuItem[] _menuItemsList;
        public string Key;
        public string Condition;
        public string ConditionValue;
        public bool CheckBody;
        public bool DevExpGrid;
        public object DevExpGC;
        public double MinDevExpGridHeight;
        public bool IsHeaderDesign;
        public bool EnableCopyPasteRows;

        /// <summary>
        /// Use this constructor rather than default(BFD), which leaves the list, tab item and grids
        /// null.
        /// </summary>
        public BFD(int isDevExpGrid)
        {
            address = string.Empty;
            TabName = string.Empty;
            bodyColsList = new List<TransColumnPropertiesData>();
            RequiredFooter = 0;
            tabItem = new CustomTabItem();
            IsHeaderDesign = false;
            DevExpGrid = false;
            // If the argument is 1 but DisableAdvGrid is set, control falls to the else branch, so
            // the section gets a standard grid and DevExpGrid stays false.
            if (isDevExpGrid == 1 && !LoginUserSession.DisableAdvGrid)
            {
                dgBody = null;
                DevExpGC = new FIDevExpHelper().GetDevExpGridControl();
                DevExpGrid = true;
            }
            else if (isDevExpGrid == 2)
            {
                dgBody = null;
                DevExpGC = null;
                IsHeaderDesign = true;
            }
            else
            {
                dgBody = new FTransEntryDataGrid();
                DevExpGrid = false;
                DevExpGC = null;
            }
            dgFooter = new FTransEntryFooterDataGrid();
            _menuItemsList = null;
            DontRequiredDefaultRow = 0;
            Key = string.Empty;
            Condition = string.Empty;
            ConditionValue = string.Empty;
            CheckBody = true;
            MinDevExpGridHeight = 0;
            EnableCopyPasteRows = false;
        }
    }
}
