/*
 * Handles a master grid's context-menu clicks and vets a row before deletion.
 */
using System;

namespace GarlaRex.FIMasters
{
    public interface IFMstContextMenu
    {
        FMstDynamicData MenuItemClick(Object sender);
        Boolean RowDeleteValidations(FMstDynamicData rowData);
    }
}
