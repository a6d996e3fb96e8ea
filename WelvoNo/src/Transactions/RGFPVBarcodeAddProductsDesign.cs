/*
 * Builds the default layout for the add-products size dialog: one header section holding a total
 * quantity and a CopyMRPToRSP toggle, and one body tab. The body takes the caller's editable
 * columns except SizeId, BCQty and Qty, plus read-only PCost and NetRSP. After that it splices in
 * one decimal column per size, followed by a read-only SizeId column whose formula sums them. The
 * struct holds only the optional context-menu owner, which decides whether the tab gets a Delete
 * item.
 */
using GarlaRex.ControlFactory;
using GarlaRex.Helpers;
using GarlaRex.Rules;
using TalleTor.Constants;
using TalleTor.DataModel;
using TalleTor.FusilEnums;
using ZendaVan.FusilDesigner;
using ZendaVan.BriroRen.Helpers;
using System.Collections.Generic;
using System.Linq;

namespace WelvoNo.Transactions
{
    public struct RGFPVBarcodeAddProductsDesign
    {
        IFContextMenu _iContextMenu;
        /// <summary>
        /// An argument that is not an IFContextMenu leaves _iContextMenu null, and the body tab is
        /// then built without a Delete item.
        /// </summary>
        public RGFPVBarcodeAddProductsDesign(object iContextMenu)
        {
            _iContextMenu = iContextMenu as IFContextMenu;
        }
        public FTransFeaturesData GetBCAddProductsColumns(List<CommonMstData> sizesList, List<TransColumnPropertiesData> bodyColsList)
        {
            FTransFeaturesData configdata = new FTransFeaturesData();
            configdata.DefaultVS = "PV";
            //AddProducts Form Headers Rows

            #region AddProducts Header Rows Design

            HFD hfd2 = new HFD();
            hfd2.MaxHeaderHeight = 50;
            hfd2.GridLength = 100;
            hfd2.address = FTabs.H1.ToString();
            hfd2.RowDefinitions = 0;
            hfd2.ColumnDefinitions = 0;

            // Each header column gets the current list count as its index, so indexes follow
            // insertion order: 0, then 1.
            configdata.HeaderColsList.Add(new BCROTotalQty(configdata.HeaderColsList.Count(), hfd2.address).colData);
            configdata.HeaderColsList.Add(new CYRARELCopyMRPToRSP(configdata.HeaderColsList.Count(), hfd2.address).colData);
            configdata.HfdList.Add(hfd2);
            #endregion AddProducts Screen Header Rows Design

            #region AddProducts Body Columns Design

            BFD bfd2 = new BFD();
            bfd2.TabName = "Add Products";
            bfd2.address = FTabs.AddProductTab.ToString();
            bfd2.RequiredFooter = 1;
            if (_iContextMenu != null)
            {
                CustomMenuItem delItem = new CustomMenuItem(_iContextMenu, "Delete");
                delItem.address = bfd2.address;
                bfd2._menuItemsList = new CustomMenuItem[] { delItem };
            }

            bfd2.bodyColsList.Add(new FIAddProduct().colData);
            // An empty bodyColsList skips this loop, so neither the size columns nor SizeId are
            // added.
            for (int i = 0; i < bodyColsList.Count(); i++)
            {
                TransColumnPropertiesData col = bodyColsList[i];
                if (!bodyColsList[i].IsReadOnly)
                {
                    // SizeId, BCQty and Qty are left out here; AddSizesToDesign supplies its own
                    // SizeId.
                    if (!bodyColsList[i].ColumnName.Equals(FColumnNames.SizeId.ToString()) && !bodyColsList[i].ColumnName.Equals(FColumnNames.BCQty.ToString()) && !bodyColsList[i].ColumnName.Equals(FCols.Qty.ToString()))
                    {
                        bfd2.bodyColsList.Add(col);
                    }
                }
                // PCost and NetRSP are added even when read-only, so the computed costs stay
                // visible. A column that is both editable and one of these is added once.
                if (bodyColsList[i].IsReadOnly && (bodyColsList[i].ColumnName.Equals(CYRARELColNames.PCost.ToString()) || bodyColsList[i].ColumnName.Equals(CYRARELColNames.NetRSP.ToString())))
                {
                    bfd2.bodyColsList.Add(col);
                }
                // The size columns are inserted after the column at source index 7 is processed,
                // or after the last one when the source list has fewer than eight entries.
                if (i == 7 || (i < 7 && i == bodyColsList.Count() - 1))
                {
                    bfd2.bodyColsList.AddRange(AddSizesToDesign(bfd2.bodyColsList.Count(), bfd2.address,sizesList));
                }
            }
            // Positions are renumbered from 0 in final list order, replacing the positions
            // AddSizesToDesign set.
            for (int i = 0; i < bfd2.bodyColsList.Count(); i++)
            {
                bfd2.bodyColsList[i].Position = i;
            }
            configdata.BfdList.Add(bfd2);

            #endregion
            return configdata;
        }

        /// <summary>
        /// Creates one decimal column per size, named from its Name, then a required read-only
        /// SizeId column whose formula joins them with +, so sizes S and M give SizeSId+SizeMId. An
        /// empty size list returns no columns, not even SizeId. Positions start at position + 1.
        /// </summary>
        private List<TransColumnPropertiesData> AddSizesToDesign(int position, string address, List<CommonMstData> sizescmdList)
        {
            List<TransColumnPropertiesData> colList = new List<TransColumnPropertiesData>();

            if (sizescmdList.Count > 0)
            {
                string sString = string.Empty;
                for (int i = 0; i < sizescmdList.Count(); i++)
                {
                    TransColumnPropertiesData col = new TransColumnPropertiesData();
                    col.ColumnName = "Size" + sizescmdList[i].Name + "Id";
                    col.DataType = FDataTypes.decimalType.ToString();
                    col.Caption = "Size " + sizescmdList[i].Name;
                    col.Position = ++position;
                    col.Address = address;
                    col.Width = 100;
                    if (string.IsNullOrEmpty(sString)) sString = col.ColumnName; else sString += "+" + col.ColumnName;
                    colList.Add(col);
                }
                TransColumnPropertiesData col1 = new TransColumnPropertiesData();
                col1.ColumnName = FColumnNames.SizeId.ToString();
                col1.DataType = FDataTypes.decimalType.ToString();
                col1.Position = ++position;
                col1.Address = address;
                col1.Width = 100;
                col1.Formula = sString;
                col1.IsReadOnly = true;
                col1.IsRequired = true;
                colList.Add(col1);
            }
            return colList;
        }
        /// <summary>
        /// Returns a new empty list on every call without reading configData.
        /// </summary>
        internal List<ScreenLevelFunctionalityData> Functionality(FTransFeaturesData configData)
        {
            return new List<ScreenLevelFunctionalityData>();
        }
    }
}
