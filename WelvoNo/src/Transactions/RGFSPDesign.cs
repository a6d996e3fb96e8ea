using System;
using System.Collections.Generic;
using GarlaRex.Helpers;
using GarlaRex.Rules;
using TalleTor.Constants;
using TalleTor.DataModel;
using TalleTor.LandevelEnums;
using ZendaVan.BriroRen.Helpers;
using ZendaVan.FusilDesigner;
using ZensaTro.Transactions;

namespace WelvoNo.Transactions
{
    /// <summary>
    /// Layout of the garment stock planning screen (FMenuTypes.StockPlanning): the planning date
    /// and name, the product, brand and category selections that CYRARELStockPlanningUC saves to
    /// dbo.CYRARELStockPanningData, and the planning grid of the stock planning columns.
    /// </summary>
    public class RGFSPDesign
    {
        public RGFSPDesign(object obj)
        {
        }

        public FTransFeaturesData GetSystemDefinedColumns(FTransFeaturesData configData)
        {
            HFD h1 = new HFD(0);
            h1.MaxHeaderHeight = 300;
            h1.GridLength = 45;
            h1.GBName = "Header";
            h1.address = FTabs.Header.ToString();

            int d = 0;
            configData.HeaderColsList.Add(new FIDate(++d, h1.address).colData);
            configData.HeaderColsList.Add(new FIBranch(++d, h1.address).colData);
            configData.HeaderColsList.Add(new SMSPPlanningDate(++d, h1.address).colData);
            configData.HeaderColsList.Add(new SMSPPlanningName(++d, h1.address).colData);
            // Each selection holds a set of masters (a List<CommonMstData>), as the screen reads it.
            configData.HeaderColsList.Add(LevelsColumn(FCols.ProductLevels, MstTypeGroups.Products, "Products", ++d, h1.address));
            configData.HeaderColsList.Add(LevelsColumn(FCols.BrandLevels, MstTypeGroups.Brands, "Brands", ++d, h1.address));
            configData.HeaderColsList.Add(LevelsColumn(FCols.CategoryLevels, MstTypeGroups.Categories, "Categories", ++d, h1.address));
            configData.HfdList.Add(h1);

            BFD b1 = new BFD(1);
            b1.TabName = "Planning";
            b1.address = FTabs.StockPlanningUC.ToString();
            int p = 0;
            b1.bodyColsList.Add(new SMSPProductId(++p, b1.address).colData);
            b1.bodyColsList.Add(new SMSPBrandId(++p, b1.address).colData);
            b1.bodyColsList.Add(new SMSPCategoryId(++p, b1.address).colData);
            b1.bodyColsList.Add(new SMSPAvlQty(++p, b1.address, false).colData);
            configData.BfdList.Add(b1);

            return configData;
        }

        private TransColumnPropertiesData LevelsColumn(FCols column, MstTypeGroups group, string caption, int position, string address)
        {
            return new TransColumnPropertiesData()
            {
                ColumnName = column.ToString(),
                DataType = FDataTypes.CheckBoxListSelector.ToString(),
                MstTypeGroup = new MstType() { Id = Convert.ToInt64(group), Name = group.ToString() },
                Caption = caption,
                Position = position,
                Address = address,
            };
        }

        /// <summary>
        /// A plan moves no stock and posts nothing, so the list is empty: CYRARELStockPlanningUC's
        /// own save writes the plan to dbo.CYRARELStockPanningData, and the stock audit execution
        /// finds plans there by date and FLinkedData, not through pendings or ledgers.
        /// </summary>
        internal List<ScreenLevelFunctionalityData> Functionality(FTransFeaturesData configData)
        {
            return new List<ScreenLevelFunctionalityData>();
        }
    }
}
