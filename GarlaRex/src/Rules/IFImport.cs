/*
 * Transaction import steps: browse through a CustomWindow, import columns, calculate, save and
 * summarise body rows, each returning an int.
 */
using GarlaRex.ControlFactory;
using TalleTor.DataModel;
using System;
using System.Collections.Generic;
using System.Windows;

namespace GarlaRex.Rules
{
    public interface IFImport
    {
        Int32 ImportTransaction();
        Int32 ImportColumns();
        Int32 GSF();
        int BrowseAndImport(CustomWindow win);
        Int32 ImportCalculateTransaction();
        Int32 ImportSaveTransaction();
        int ImportCalculateSummaryValues(List<FTransDynamicData> bodyDataSource);
    }
}
