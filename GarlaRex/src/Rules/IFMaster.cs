/*
 * Master-screen actions as in IFMst, without its master type and menu data properties.
 */
using System;

namespace GarlaRex.Rules
{
    public interface IFMaster
    {
        Int32 SaveMaster();
        Boolean SaveConfiguration();
        void Refresh();
        void ClearAllControls();
        void ShowInactiveMasters();
        void CreateGroup();
        void CreateMaster();
    }
}
