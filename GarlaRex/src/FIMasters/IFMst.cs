/*
 * Contract for a master-record screen with a master type and menu data, covering save,
 * configuration, refresh, clearing and creation.
 */
using TalleTor.Constants;
using TalleTor.DataModel;
using System;

namespace GarlaRex.FIMasters
{
    public interface IFMst
    {
        Int32 MasterTypeId { get; set; }
        LandevelMenuItemData FMData { get; set; }

        Int32 SaveMaster();
        Boolean SaveConfiguration();
        void Refresh();
        void ClearAllControls();
        void ShowInactiveMasters();
        void CreateGroup();
        void CreateMaster();
    }
}
