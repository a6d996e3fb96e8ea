/*
 * Collects the grid tabs of a transaction screen into a list of named print objects, adds the tabs
 * of sub-windows opened from header button columns, and hands the list and the header values to a
 * print helper. PrintDesignProcess uses each tab's column dictionary to lay out a print design.
 * PrintTransactionProcess uses each tab's row data to print or reprint. Each public method builds
 * the main-tab list first, then its private helper appends the sub-window tabs to that same list
 * and returns it.
 */
using System;
using System.Collections.Generic;
using System.Windows;
using GarlaRex.ControlFactory;
using GarlaRex.Helpers;
using GarlaRex.Rules;
using GarlaRex.UserReports;
using TalleTor;
using TalleTor.Constants;
using TalleTor.DataModel;
using TalleTor.LandevelDesigner;
using TalleTor.LandevelEnums;
using System.Linq;
using ZendaVan.BriroRen.Helpers;

namespace ZendaVan.LandevelDesigner
{
    /// <summary>
    /// Holds no state, because every helper it uses is created inside each call.
    /// </summary>
    public struct LandevelTransPrintProcess
    {
        public void PrintDesignProcess(LandevelBaseTrans baseTrans, LandevelMenuItemData fmData, LandevelPrintMode printMode,
            FTransFeaturesData configData)
        {
            // Any exception is caught and dropped, so a failed design print ends with no message
            // and no result, unlike PrintTransactionProcess.
            try
            {
                var printhelp = new LandevelAdvPrintHelper(fmData);

                printhelp.selectedPrintMode = printMode.ToString();
                var dictList = new List<PrintingDataObjects>();
                for (int k = 0; k < configData.BfdList.Count(); k++)
                {
                    BFD desBfd = configData.BfdList[k];
                    Dictionary<string, FTransValuesData> bodyDict = new FIDevExpHelper().GetBodyDict(
                        configData.BfdList[k]);
                    // The B1 tab is listed twice, as Body1 and under its tab name, with the same
                    // dictionary object, so a layout can use either name; other tabs get only the
                    // tab-name entry.
                    if (desBfd.address.Equals(FTabs.B1.ToString()))
                        dictList.Add(new PrintingDataObjects() { Name = "Body1", Obj = bodyDict });
                    dictList.Add(new PrintingDataObjects() { Name = desBfd.TabName, Obj = bodyDict });
                }

                dictList = AddSubMenuButtonsInPrintingDesign(baseTrans, configData, dictList);

                printhelp.PrintDesignProcess(configData._headerData._MyDict, dictList,
                    new Dictionary<string, object>());
            }
            catch (Exception)
            {
            }
        }

        /// <summary>
        /// Sub-windows come from header columns whose DataType is Button and whose OtherTabId is
        /// above zero; the list passed in is changed in place and also returned.
        /// </summary>
        private List<PrintingDataObjects> AddSubMenuButtonsInPrintingDesign(LandevelBaseTrans baseTrans,
            FTransFeaturesData configData, List<PrintingDataObjects> list)
        {
            TransColumnPropertiesData[] arrList =
                configData.HeaderColsList.Where(
                    y => y.DataType.Equals(FDataTypes.Button.ToString()) && y.OtherTabId > 0).ToArray();
            if (arrList != null && arrList.Count() > 0)
            {
                for (int k = 0; k < arrList.Count(); k++)
                {
                    // With a null baseTrans this newly built configuration is kept instead of a
                    // fetched one, and the count check below decides whether it adds anything.
                    FTransFeaturesData subConfigData = new FTransFeaturesData(0);
                    if (baseTrans != null)
                        subConfigData = baseTrans.GetSubWindowsConfigData(baseTrans, arrList[k].OtherTabId);
                    // A sub-window with header columns but no tabs passes this check, yet its loop
                    // adds nothing.
                    if (subConfigData.HeaderColsList.Count > 0 || subConfigData.BfdList.Count > 0)
                    {
                        for (int i = 0; i < subConfigData.BfdList.Count(); i++)
                        {
                            BFD desBfd = subConfigData.BfdList[i];
                            Dictionary<string, FTransValuesData> bodyDict = new FIDevExpHelper().GetBodyDict(
                                subConfigData.BfdList[i]);
                            // A dictionary with 0 or 1 entries is filled from the tab's columns
                            // before it is listed; sub-window tabs never get a Body1 entry.
                            if (bodyDict.Count < 2)
                                new LandevelTransViewProcess(null).AddColumnsToDictionary(subConfigData.BfdList[i],
                                    bodyDict);
                            list.Add(
                                new PrintingDataObjects()
                                {
                                    Name = desBfd.TabName,
                                    Obj = bodyDict
                                });
                        }
                    }
                }
            }

            return list;
        }

        /// <summary>
        /// printVariation 1 prints and 2 reprints; screens that only print leave it out.
        /// </summary>
        public bool PrintTransactionProcess(LandevelMenuItemData fmData, FTransFeaturesData configData,
            int printVariation = 1)
        {
            // Stays false unless PrintProcessForAll returns true.
            bool success = false;
            try
            {
                var printhelp = new AdvPrintHelper(fmData);
                var dictList = new List<PrintingDataObjects>();
                for (int k = 0; k < configData.BfdList.Count(); k++)
                {
                    var tds =
                        new FIDevExpHelper().GetBodyDataSource(configData.BfdList[k]);
                    if (configData.BfdList[k].address.Equals(FTabs.B1.ToString()))
                    {
                        // When DontRequiredDefaultRow is 0 the last row is removed before
                        // printing; for example 4 rows give 3 printed rows, and an empty source is
                        // left as it is, so RemoveAt never gets index -1.
                        if (configData.BfdList[k].DontRequiredDefaultRow == 0)
                        {
                            if (tds.Count() > 0)
                            {
                                tds.RemoveAt(tds.Count - 1);
                            }
                        }
                        // Both entries share the same tds list, so Body1 and the tab name print
                        // identical rows.
                        dictList.Add(new PrintingDataObjects() { Name = "Body1", ObjList = tds });
                        dictList.Add(new PrintingDataObjects() { Name = configData.BfdList[k].TabName, ObjList = tds });
                    }
                    else
                    {
                        if (configData.BfdList[k].DontRequiredDefaultRow == 0)
                        {
                            if (tds.Count() > 0)
                            {
                                tds.RemoveAt(tds.Count - 1);
                            }
                        }
                        dictList.Add(new PrintingDataObjects() { Name = configData.BfdList[k].TabName, ObjList = tds });
                    }
                }

                dictList = AddSubMenuButtonsInPrintingTransaction(configData, dictList);

                success = printhelp.PrintProcessForAll(configData._headerData._MyDict, dictList,
                    new Dictionary<string, object>(), printVariation);
            }
            catch (Exception ex)
            {
                // The exception text is shown as a warning dialog, which blocks until it is
                // closed, and then false is returned.
                Window message =
                    new CustomMessageBox(MessageType.Warning, ex.Message);
                message.ShowDialog();
            }

            return success;
        }

        /// <summary>
        /// Sub-window data is read from the header value stored under each button column's
        /// ColumnName rather than fetched through a base transaction, and a value that is missing
        /// or not an FTransFeaturesData is skipped.
        /// </summary>
        private List<PrintingDataObjects> AddSubMenuButtonsInPrintingTransaction(FTransFeaturesData configData,
            List<PrintingDataObjects> list)
        {
            TransColumnPropertiesData[] arrList =
                configData.HeaderColsList.Where(
                    y => y.DataType.Equals(FDataTypes.Button.ToString()) && y.OtherTabId > 0).ToArray();
            if (arrList != null && arrList.Count() > 0)
            {
                for (int k = 0; k < arrList.Count(); k++)
                {
                    FTransValuesData htd = configData._headerData.GetValue(arrList[k].ColumnName);
                    if (htd != null && htd.TValue is FTransFeaturesData)
                    {
                        FTransFeaturesData subConfigData = (FTransFeaturesData) htd.TValue;
                        for (int i = 0; i < subConfigData.BfdList.Count(); i++)
                        {
                            var tds =
                                new FIDevExpHelper().GetBodyDataSource(subConfigData.BfdList[i]);
                            // Uses the same trimming rule as the main tabs.
                            if (subConfigData.BfdList[i].DontRequiredDefaultRow == 0)
                            {
                                if (tds.Count() > 0)
                                {
                                    tds.RemoveAt(tds.Count - 1);
                                }
                            }
                            list.Add(new PrintingDataObjects() { Name = subConfigData.BfdList[i].TabName, ObjList = tds});
                        }
                    }
                }
            }

            return list;
        }
    }
}
