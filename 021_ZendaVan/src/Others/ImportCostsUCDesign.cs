using GarlaRex.Rules;
using TalleTor.DataModel;
using TalleTor.FusilEnums;
using ZendaVan.BriroRen.Helpers;
using System;
using System.Collections.Generic;
using System.Linq;

namespace ZendaVan.Others
{
    /// <summary>
    /// Supplies the column layout and the screen functions for the import costs sub-window.
    /// </summary>
    public struct ImportCostsUCDesign
    {
        ImportCostsUC _parent;

        public ImportCostsUCDesign(object parent)
        {
            // The parent stays null when the argument is not an ImportCostsUC, including when the
            // default constructor is used.
            _parent = parent as ImportCostsUC;
        }

        public FTransFeaturesData GetStandardColumns()
        {
            var trans = new FTransFeaturesData();

            #region #. Header
            // The header tab holds no columns and only carries the "Import Costs" group box title.
            var HFD1 = new HFD();
            HFD1.MaxHeaderHeight = 200;
            HFD1.GridLength = 100;
            HFD1.GBName = "Import Costs";            

            HFD1.address = FTabs.H1.ToString();

            HFD1.RowDefinitions = 0;
            HFD1.ColumnDefinitions = 0;

            trans.HfdList.Add(HFD1);
            #endregion

            #region #. Body
            var BFD1 = new BFD();
            BFD1.address = FTabs.B1.ToString();

            BFD1.RowDefinitions = 0;
            BFD1.ColumnDefinitions = 0;

            #region #. BFD1 Columns
            // Positions follow the order of adding: SNo 0, Ledger 1, Amount 2.
            trans.BodyColsList.Add(GetSNo(trans.BodyColsList.Count(), BFD1.address));
            trans.BodyColsList.Add(GetLedgerName(trans.BodyColsList.Count(), BFD1.address));
            trans.BodyColsList.Add(GetAmount(trans.BodyColsList.Count(), BFD1.address));
            #endregion

            trans.BfdList.Add(BFD1);

            #endregion

            return trans;
        }

        private TransColumnPropertiesData GetSNo(int position, string address)
        {
            TransColumnPropertiesData iTC = new TransColumnPropertiesData()
            {
                ColumnName = FCols.SNo.ToString(),
                DataType = FDataTypes.Int.ToString(),
                Position = position,
                Address = address,
                Width = 80,
                IsReadOnly = true
            };
            return iTC;
        }

        private TransColumnPropertiesData GetLedgerName(int position, string address)
        {
            TransColumnPropertiesData iTC = new TransColumnPropertiesData()
            {
                ColumnName = FCols.Ledger.ToString(),
                DataType = FSDataType.SearchCombo.ToString(),
                Position = position,
                Address = address,
                IsTotalInFooter = false,
                Width = 400
            };
            return iTC;
        }

        private TransColumnPropertiesData GetAmount(int position, string address)
        {
            TransColumnPropertiesData iTC = new TransColumnPropertiesData()
            {
                ColumnName = FCols.Amount.ToString(),
                DataType = FDataTypes.Decimal.ToString(),
                Position = position,
                Address = address,
                IsTotalInFooter = false,
                Width = 80
            };
            return iTC;
        }

        /// <summary>
        /// Registers a Sum update on the Amount column so the amounts are totalled into fields.
        /// </summary>
        public List<GarlaRex.Helpers.ScreenLevelFunctionalityData> GetFunctionality()
        {
            var funcList = new List<GarlaRex.Helpers.ScreenLevelFunctionalityData>();
            // This first instance is replaced straight away, and only the second one is added.
            GarlaRex.Helpers.ScreenLevelFunctionalityData funcData = new GarlaRex.Helpers.ScreenLevelFunctionalityData();

            funcData = new GarlaRex.Helpers.ScreenLevelFunctionalityData();
            funcData.EnumValue = FCols.Amount.ToString();
            funcData.RANK = 100;
            funcData.UniqueId = TalleTor.Constants.UIConstants.GenerateUniqueId().ToString();
            funcData.FunctionName = FusilFunctionEnums.Sum.ToString();
            funcData.FunctionType = GarlaRex.Helpers.ControlFunctionType.Update.ToString();
            funcData.ConnectTo = GarlaRex.Helpers.ConnectToEnum.Fields;
            funcData.TransactionType = GarlaRex.Helpers.TransactionTypeEnum.All;
            funcList.Add(funcData);

            return funcList;
        }
    }
}
