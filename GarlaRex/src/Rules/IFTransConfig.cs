/*
 * Config and restore click handlers returning TransFeaturesData rather than FTransFeaturesData.
 */
using GarlaRex.Helpers;
using System;

namespace GarlaRex.Rules
{
    public interface IFTransConfig
    {
        TransFeaturesData GetTransConfigBtnClick(Object sender);
        TransFeaturesData GetTransConfigRestoreClick(Object sender);
    }
}
