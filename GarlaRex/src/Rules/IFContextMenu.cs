/*
 * Transaction-grid counterpart of IFMstContextMenu, working on FTransDynamicData rows.
 */
using System;

namespace GarlaRex.Rules
{
    public interface IFContextMenu
    {
        FTransDynamicData MenuItemClick(Object sender);
        Boolean RowDeleteValidations(FTransDynamicData rowData);
    }
}
