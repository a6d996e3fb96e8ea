/*
 * Moves keyboard focus when a screen opens, either into the first body grid cell in edit mode or,
 * through FV2DesignerHelper.FirstControlFocus, to the first header control of one of three
 * configuration types.
 */
using GarlaRex.Helpers;
using GarlaRex.Rules;
using TalleTor.DataModel;
using System.Linq;
using System.Windows.Controls;

namespace ZendaVan.BriroRen.TransHelper
{
    public struct FControlsFocusHelper
    {
        #region Local method

        internal void GotFocusToBodyDataGrid(DataGrid dgBody)
        {
            dgBody.Focus();
            // When GetCell returns null the grid keeps plain focus and no cell enters edit mode.
            DataGridCell cell = DataGridHelper.GetCell(dgBody, 0, 0);
            if (cell != null)
            {
                DataGridCellInfo cellInfo = new DataGridCellInfo(cell);
                dgBody.CurrentCell = cellInfo;
                dgBody.BeginEdit();
            }
        }
        #endregion

        public void ScreenOpenFirstControlGotFocus(TransFeaturesData configData)
        {
            // Header columns are grouped, so the groups are flattened into one array before the
            // first control is sought.
            TransColumnPropertiesData[] propertiesDatasArray = configData.TransHeaderColsList.SelectMany(x => x.headerColsList).ToArray();
            FV2DesignerHelper virtualFocusHelper = new FV2DesignerHelper();
            virtualFocusHelper.FirstControlFocus(propertiesDatasArray);
        }

        public void ScreenOpenFirstControlGotFocus(FTransFeaturesData configData)
        {
            FV2DesignerHelper virtualFocusHelper = new FV2DesignerHelper();
            virtualFocusHelper.FirstControlFocus(configData.HeaderColsList.ToArray());
        }
        public void ScreenOpenFirstControlGotFocus(GarlaRex.FIMasters.FMstFeaturesData configData)
        {
            FV2DesignerHelper virtualFocusHelper = new FV2DesignerHelper();
            virtualFocusHelper.FirstControlFocus(configData.HeaderColsList.ToArray());
        }
    }
}
