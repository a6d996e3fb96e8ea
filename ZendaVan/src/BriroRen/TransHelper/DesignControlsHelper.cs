/*
 * Shows or hides header input fields inside a named group box of a nested designer grid. A public
 * call finds the group box's WrapPanel, then inserts or removes one StackPanel per listed column
 * name. Each change also sets the matching header column config entry's IsHidden and IsRequired
 * flags. Stack panels are matched by the name "sp" plus the column name.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Controls;
using GarlaRex;
using GarlaRex.ControlFactory;
using GarlaRex.Helpers;
using TalleTor.DataModel;

namespace ZendaVan.BriroRen.TransHelper
{
    public class DesignControlsHelper
    {
        /// <summary>
        /// Inserts the fields right after the stack panel named by controlName; nothing happens if
        /// the group box or its wrap panel can't be found.
        /// </summary>
        public void AddHeaderFields(CustomGrid mainGrid, string controlName, string gbName, TransFeaturesData configData, List<string> columnsList, DesignerHelper dh)
        {
            // Any exception ends the call silently, and insertions made before it stay in the
            // panel.
            try
            {
                WrapPanel wp = GetHeaderWrapPanel(mainGrid, gbName);
                if (wp != null)
                {
                    // A missing anchor gives 0, so insertion then starts at index 1.
                    int position = GetStackPanelIndex(wp, controlName);
                    AddStackPanelToWrapPanel(wp, configData, columnsList, dh, position);
                }
            }
            catch { }
        }

        /// <summary>
        /// Removes the listed columns' stack panels and marks their config entries hidden and not
        /// required.
        /// </summary>
        public void RemoveHeaderFields(CustomGrid mainGrid, string gbName, TransFeaturesData configData, List<string> columnsList)
        {
            try
            {
                WrapPanel wp = GetHeaderWrapPanel(mainGrid, gbName);
                if (wp != null)
                {
                    RemoveStackPanelToWrapPanel(wp, configData, columnsList);
                }
            }
            catch { }
        }

        /// <summary>
        /// Returns null when the group box, its scroll viewer or the wrap panel inside it is
        /// missing.
        /// </summary>
        private WrapPanel GetHeaderWrapPanel(CustomGrid mainGrid, string gbName)
        {
            WrapPanel wp = null;
            CustomGroupBox cb = GetHeaderGroupBoxByGivenGridandGbName(mainGrid, gbName);
            if(cb != null)
            {
                wp = GetHeaderWrapPanelByGivenGroupBox(cb);
            }
            return wp;
        }

        /// <summary>
        /// Walks mainGrid's child 1, then that grid's child 0, then every grid child of it,
        /// checking their direct group boxes by name. The loop never breaks, so when several group
        /// boxes share gbName the last one wins.
        /// </summary>
        private CustomGroupBox GetHeaderGroupBoxByGivenGridandGbName(CustomGrid mainGrid, string gbName)
        {
            CustomGroupBox cb = null;
            if (mainGrid.Children.Count > 0)
            {
                CustomGrid cg_1 = mainGrid.Children[1] as CustomGrid;
                if(cg_1 != null && cg_1.Children.Count > 0)
                {
                    CustomGrid cg_0 = cg_1.Children[0] as CustomGrid;
                    if(cg_0 != null && cg_0.Children.Count > 0)
                    {
                        foreach(var each in cg_0.Children)
                        {
                            if(each is CustomGrid)
                            {
                                CustomGrid cg_any_0 = each as CustomGrid;
                                if(cg_any_0 != null && cg_any_0.Children.Count>0)
                                {
                                    foreach(var anyEach in cg_any_0.Children)
                                    {
                                        if(anyEach is CustomGroupBox)
                                        {
                                            CustomGroupBox result = anyEach as CustomGroupBox;
                                            if (result != null && result.Name.Equals(gbName))
                                            {
                                                cb = result;
                                            }
                                        }
                                    }
                                }
                            }
                        }
                    }
                }
            }
            return cb;
        }

        /// <summary>
        /// Expects the group box's content to be a CustomScrollViewer whose content is the
        /// WrapPanel.
        /// </summary>
        private WrapPanel GetHeaderWrapPanelByGivenGroupBox(CustomGroupBox gb)
        {
            WrapPanel wp = null;
            CustomScrollViewer csv = gb.Content as CustomScrollViewer;
            if(csv != null)
            {
                wp = csv.Content as WrapPanel;
            }
            return wp;
        }

        /// <summary>
        /// Example: with the anchor at index 3 and columns A and B, A goes to 4 and B to 5, keeping
        /// list order after the anchor. Names with no header config entry are skipped and don't
        /// move the position.
        /// </summary>
        private void AddStackPanelToWrapPanel(WrapPanel wp, TransFeaturesData configData, List<string> columnsList, DesignerHelper dh, int position)
        {
            foreach (string each in columnsList)
            {
                List<TransColumnPropertiesData> curColPropData = configData.headerConfigList.Where(x => x.ColumnName.Equals(each)).ToList();
                if (curColPropData != null && curColPropData.Count > 0)
                {
                    position++;
                    // Only the first config entry with a matching ColumnName is changed and used
                    // to build the panel.
                    curColPropData[0].IsHidden = false;
                    curColPropData[0].IsRequired = true;
                    wp.Children.Insert(position, dh.PrepareStackPanel(curColPropData[0], configData._headerData._MyDict));
                }
            }
        }

        /// <summary>
        /// Flags change only for names found in headerConfigList, but the panel is looked up and
        /// removed for every name.
        /// </summary>
        private void RemoveStackPanelToWrapPanel(WrapPanel wp, TransFeaturesData configData, List<string> columnsList)
        {
            foreach (string each in columnsList)
            {
                List<TransColumnPropertiesData> curColPropData = configData.headerConfigList.Where(x => x.ColumnName.Equals(each)).ToList();
                if (curColPropData != null && curColPropData.Count > 0)
                {
                    curColPropData[0].IsHidden = true;
                    curColPropData[0].IsRequired = false;
                }
                int position = GetStackPanelIndex(wp, each);
                // 0 is the not-found value, so a matching panel at index 0 is never removed.
                if (position != 0)
                    wp.Children.RemoveAt(position);
            }
        }

        /// <summary>
        /// The index counts every child of the wrap panel, not only stack panels, so it can be used
        /// directly with Children.
        /// </summary>
        private int GetStackPanelIndex(WrapPanel wp, string spName)
        {
            int position = 0;
            foreach (var each in wp.Children)
            {
                if(each is StackPanel)
                {
                    StackPanel cur = each as StackPanel;
                    if (cur.Name.Equals("sp" + spName))
                        return position;
                }
                position++;
            }
            return 0;
        }
    }
}
