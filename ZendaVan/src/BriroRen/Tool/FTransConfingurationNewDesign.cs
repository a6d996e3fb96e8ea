/*
 * Builds layout definitions for a configuration screen by appending header and body-tab
 * descriptions to an FTransFeaturesData that is passed in. GetSystemDefinedColumns makes an H1
 * header of nine columns plus three body tabs. GetGroupValueCols and GetDefaultValueCols each make
 * an H1 header holding at most one column. Every method adds to the object it receives and returns
 * that same object, so calling a method twice on the same data appends its columns again. Each
 * column gets the list's current count as its index, so indexes follow the order of the Add calls.
 */
using GarlaRex.Rules;
using TalleTor.DataModel;

using System;
using ZendaVan.BriroRen.Helpers;

namespace ZendaVan.BriroRen.Tool
{
    public class FTransConfingurationNewDesign
    {
        IFContextMenu _icontextMenu;

        public FTransConfingurationNewDesign(object obj)
        {
            // The as operator yields null, not an exception, when obj does not implement
            // IFContextMenu.
            _icontextMenu = obj as IFContextMenu;
        }

        public FTransFeaturesData GetSystemDefinedColumns(FTransFeaturesData configData)
        {
            #region Header

            // All three methods set up the H1 header the same way: height capped at 300, grid
            // length 35, no required validation, and zero row and column definitions.
            var hfd = new HFD(0);
            hfd.MaxHeaderHeight = 300; hfd.GridLength = 35;
            hfd.address = FTabs.H1.ToString();
            hfd.RequiredValidation = false;
            hfd.RowDefinitions = 0; hfd.ColumnDefinitions = 0;
            // With an empty header list, FModule gets index 0, FTransaction gets 1, and so on up
            // to FEmail at 8. If the list already holds columns, numbering continues from its
            // count.
            configData.HeaderColsList.Add(new FModule(configData.HeaderColsList.Count, hfd.address).colData);

            configData.HeaderColsList.Add(new FTransaction(configData.HeaderColsList.Count, hfd.address).colData);
            configData.HeaderColsList.Add(new FUserRole(configData.HeaderColsList.Count, hfd.address).colData);
            configData.HeaderColsList.Add(new FGet(configData.HeaderColsList.Count, hfd.address).colData);
            configData.HeaderColsList.Add(new FRestoreDefault(configData.HeaderColsList.Count, hfd.address).colData);

            configData.HeaderColsList.Add(new FSave(configData.HeaderColsList.Count, hfd.address).colData);
            configData.HeaderColsList.Add(new FSaveAs(configData.HeaderColsList.Count, hfd.address).colData);
            configData.HeaderColsList.Add(new FSMS(configData.HeaderColsList.Count, hfd.address).colData);
            configData.HeaderColsList.Add(new FEmail(configData.HeaderColsList.Count, hfd.address).colData);
            // The header definition is added after its columns, all of which carry the H1 address.
            configData.HfdList.Add(hfd);
            #endregion

            #region Body Configuration

            // First body tab, B1, labelled Header Configuration. It has a footer and needs no
            // default row.
            var bfd = new BFD(1)
            {
                TabName = "Header Configuration",
                RequiredFooter = 1,
                address = FTabs.B1.ToString(),
                DontRequiredDefaultRow = 1
            };



            // Reordering or removing an Add here shifts the index of every later column in this
            // tab, because each index is the count at the time of its call. Here ColumnName is 0
            // and Foreground is 16.
            bfd.bodyColsList.Add(new FHColumnName(bfd.bodyColsList.Count, bfd.address).colData);
            bfd.bodyColsList.Add(new FHAddress(bfd.bodyColsList.Count, bfd.address).colData);
            bfd.bodyColsList.Add(new FHPosition(bfd.bodyColsList.Count, bfd.address).colData);
            bfd.bodyColsList.Add(new FHCaption(bfd.bodyColsList.Count, bfd.address).colData);
            bfd.bodyColsList.Add(new FHGroupValue(bfd.bodyColsList.Count, bfd.address).colData);
            bfd.bodyColsList.Add(new FHDefaultValue(bfd.bodyColsList.Count, bfd.address).colData);
            bfd.bodyColsList.Add(new FHMstTypeGroup(bfd.bodyColsList.Count, bfd.address).colData);

            bfd.bodyColsList.Add(new FHHide(bfd.bodyColsList.Count, bfd.address).colData);
            bfd.bodyColsList.Add(new FHIsRequired(bfd.bodyColsList.Count, bfd.address).colData);
            bfd.bodyColsList.Add(new FHIsReadOnly(bfd.bodyColsList.Count, bfd.address).colData);

            bfd.bodyColsList.Add(new FHHeight(bfd.bodyColsList.Count, bfd.address).colData);
            bfd.bodyColsList.Add(new FHWidth(bfd.bodyColsList.Count, bfd.address).colData);

            bfd.bodyColsList.Add(new FHUnload(bfd.bodyColsList.Count, bfd.address).colData);
            bfd.bodyColsList.Add(new FHFontSize(bfd.bodyColsList.Count, bfd.address).colData);
            bfd.bodyColsList.Add(new FHFontStyle(bfd.bodyColsList.Count, bfd.address).colData);
            bfd.bodyColsList.Add(new FHFontType(bfd.bodyColsList.Count, bfd.address).colData);
            bfd.bodyColsList.Add(new FHForeground(bfd.bodyColsList.Count, bfd.address).colData);
            configData.BfdList.Add(bfd);

            // Second tab, B2, has 11 of the B1 properties. It leaves out the default value,
            // height, font and foreground columns, and puts Width before Hide, so Width is index 6
            // here.
            var bfd1 = new BFD(1) { TabName = "Body Configuration", RequiredFooter = 1, address = FTabs.B2.ToString(), DontRequiredDefaultRow = 1 };
            bfd1.bodyColsList.Add(new FHColumnName(bfd1.bodyColsList.Count, bfd1.address).colData);
            bfd1.bodyColsList.Add(new FHAddress(bfd1.bodyColsList.Count, bfd1.address).colData);
            bfd1.bodyColsList.Add(new FHPosition(bfd1.bodyColsList.Count, bfd1.address).colData);
            bfd1.bodyColsList.Add(new FHCaption(bfd1.bodyColsList.Count, bfd1.address).colData);
            bfd1.bodyColsList.Add(new FHGroupValue(bfd1.bodyColsList.Count, bfd1.address).colData);
            bfd1.bodyColsList.Add(new FHMstTypeGroup(bfd1.bodyColsList.Count, bfd1.address).colData);
            bfd1.bodyColsList.Add(new FHWidth(bfd1.bodyColsList.Count, bfd1.address).colData);
            bfd1.bodyColsList.Add(new FHHide(bfd1.bodyColsList.Count, bfd1.address).colData);
            bfd1.bodyColsList.Add(new FHIsRequired(bfd1.bodyColsList.Count, bfd1.address).colData);
            bfd1.bodyColsList.Add(new FHIsReadOnly(bfd1.bodyColsList.Count, bfd1.address).colData);
            bfd1.bodyColsList.Add(new FHUnload(bfd1.bodyColsList.Count, bfd1.address).colData);
            configData.BfdList.Add(bfd1);

            // Third tab, B5, is created with 2 rather than 1 and sets no footer. It holds only the
            // window height and width columns, at indexes 0 and 1.
            var bfd3 = new BFD(2) { TabName = "Window Configuration", address = FTabs.B5.ToString(), DontRequiredDefaultRow = 1 };
            bfd3.bodyColsList.Add(new FHWindowHeight(bfd3.bodyColsList.Count, bfd3.address).colData);
            bfd3.bodyColsList.Add(new FHWindowWidth(bfd3.bodyColsList.Count, bfd3.address).colData);
            configData.BfdList.Add(bfd3);

            #endregion

            // Returns the same instance that was passed in, now with one more header definition,
            // nine more header columns and three more body tabs.
            return configData;
        }

        public FTransFeaturesData GetGroupValueCols(FTransFeaturesData configData)
        {
            #region Header

            var hfd = new HFD(0);
            hfd.MaxHeaderHeight = 300; hfd.GridLength = 35;
            hfd.address = FTabs.H1.ToString();
            hfd.RequiredValidation = false;
            hfd.RowDefinitions = 0; hfd.ColumnDefinitions = 0;
            // The header's only column is a group-value combo check box.
            configData.HeaderColsList.Add(new FGroupValueComboCheckBox(configData.HeaderColsList.Count, hfd.address).colData);
            configData.HfdList.Add(hfd);
            #endregion

            return configData;
        }

        public FTransFeaturesData GetDefaultValueCols(FTransFeaturesData configData, int mstTypeId, string colName, string groupValueIdsStr)
        {
            #region Header

            var hfd = new HFD(0);
            hfd.MaxHeaderHeight = 300; hfd.GridLength = 35;
            hfd.address = FTabs.H1.ToString();
            hfd.RequiredValidation = false;
            hfd.RowDefinitions = 0; hfd.ColumnDefinitions = 0;
            // With mstTypeId 0 or less, the header definition is still added but holds no column.
            // With 5, one default-value combo is added, and it receives colName and
            // groupValueIdsStr unchanged.
            if (mstTypeId > 0)
                configData.HeaderColsList.Add(new FDefaultValueCombo(configData.HeaderColsList.Count, hfd.address, mstTypeId, colName, groupValueIdsStr).colData);
            configData.HfdList.Add(hfd);
            #endregion

            return configData;
        }
    }

}
