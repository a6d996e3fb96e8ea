/*
 * Loads a sub-window's configuration for the given sender.
 */
using System;

namespace GarlaRex.Rules
{
    public interface IFSubWindowConfig
    {
        void GetConfigData(Object sender);
    }
}
