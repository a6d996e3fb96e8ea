/*
 * Fetches transaction feature configuration on config and restore clicks, or for a sub-window's
 * menu item.
 */
using System;

namespace GarlaRex.Rules
{
    public interface IFConfig
    {
        FTransFeaturesData GetTransConfigBtnClick(Object sender);
        FTransFeaturesData GetTransConfigRestoreClick(Object sender);
        FTransFeaturesData GetSubWindowsConfigData(Object sender,Int32 menuItemId);
    }
}
