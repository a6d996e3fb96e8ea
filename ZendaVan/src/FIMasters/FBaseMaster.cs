/*
 * A WPF UserControl base for master screens that stores the menu item data it is built with and
 * offers overridable hooks for building, saving, refreshing and reacting to control events. Each
 * hook does nothing here and returns a fixed default (1, true, or a new row object), so a subclass
 * overrides only the events it handles. Only the text box key hook keeps state, recording its
 * sender in LastUIElement.
 */
using GarlaRex.FIMasters;
using TalleTor;
using TalleTor.Constants;
using TalleTor.DataModel;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;

namespace ZendaVan.FIMasters
{
    public class FBaseMaster : UserControl, IFMst, IFMstControls
    {
        public FMstFeaturesData _configData;

        public FBaseMaster(LandevelMenuItemData fmData)
        {
            // FMData is virtual, so an override of its setter runs here, before any derived
            // constructor body has run.
            FMData = fmData;
            this.Loaded += FBaseMaster_Loaded;
        }

        private void FBaseMaster_Loaded(object sender, RoutedEventArgs e)
        {
        }

        public virtual int MasterTypeId { get; set; }
        public virtual LandevelMenuItemData FMData { get; set; }
        public virtual void ClearAllControls()
        {
        }

        public virtual void CreateGroup()
        {

        }

        public virtual void CreateMaster()
        {

        }

        public virtual void Refresh()
        {

        }

        public virtual bool SaveConfiguration()
        {
            return true;
        }

        public virtual int SaveMaster()
        {
            return 1;
        }

        public virtual void ShowInactiveMasters()
        {

        }

        public virtual int DatePickerSelectedDateChanged(object sender, FMstColumnPropertiesData columnData)
        {

            return 1;
        }

        /// <summary>
        /// Overrides that skip the base call leave LastUIElement unchanged.
        /// </summary>
        public virtual int TextBoxPreviewKeyDown(object sender, FMstColumnPropertiesData columnData, FMstDynamicData rowData, KeyEventArgs e)
        {
            LastUIElement = sender;
            return 1;
        }

        public virtual int LostKeyboardFocus(object sender, FMstColumnPropertiesData columnData, FMstDynamicData rowData)
        {
            return 1;
        }

        public virtual int ComboBoxLoadedProcess(object sender, FMstColumnPropertiesData columnData, FMstDynamicData rowData)
        {
            return 1;
        }

        public virtual int ComboBoxSelectionChangedProcess(object sender, FMstColumnPropertiesData columnData, FMstDynamicData rowData)
        {
            return 1;
        }

        public virtual int ButtonProcess(object sender, FMstColumnPropertiesData columnData, FMstDynamicData rowData)
        {
            return 1;
        }

        public virtual int CheckBoxProcess(object sender, FMstColumnPropertiesData columnData, FMstDynamicData rowData)
        {
            return 1;
        }

        public virtual FMstDynamicData DataGridRowEditEnding(FMstEntryDataGrid dg, DataGridRowEditEndingEventArgs e, MstBFD bfd)
        {
            // The cast on null selects the IDictionary constructor overload, and callers get a new
            // row object rather than null.
            return new FMstDynamicData((IDictionary<string, FMstValuesData>)null);
        }

        public virtual FMstDynamicData ModifyRowProcess(List<FMstColumnPropertiesData> colsList, FMstDynamicData rowData, string currentCellValue)
        {
            return new FMstDynamicData((IDictionary<string, FMstValuesData>)null);
        }

        public virtual int ForLocalSelfEventsProcess(object sender, object colData)
        {
            return 1;
        }
        /// <summary>
        /// Holds the sender of the latest text box key press seen by the base hook, and stays null
        /// until the first one.
        /// </summary>
        public object LastUIElement;
    }
}
