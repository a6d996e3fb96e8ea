using GarlaRex.Helpers;
using GarlaRex.Rules;
using TalleTor.Constants;
using TalleTor.DataModel;
using TalleTor.FusilEnums;
using TalleTor.Helpers;
using ZendaVan.FusilDesigner;
using ZendaVan.BriroRen.Helpers;
using System;
using System.Collections.Generic;

namespace TalvaTec.Transactions
{
    public struct GoldRateAssignDesign
    {
        private IFContextMenu _icontextMenu;
        private FusilMenuItemData _fmData;

        public GoldRateAssignDesign(object obj)
        {
            FusilBaseTrans fusilBaseTrans = obj as FusilBaseTrans;
            this._icontextMenu = obj as IFContextMenu;
            if (fusilBaseTrans != null)
                this._fmData = fusilBaseTrans.FMData;
            else
                this._fmData = new FusilMenuItemData();
        }

        public FTransFeaturesData GetSystemDefinedColumns(FTransFeaturesData configData)
        {
            configData.DefaultVS = "MTR";
            HFD hfd1 = new HFD(0);
            hfd1.MaxHeaderHeight = 25.0;
            hfd1.address = FTabs.Branch.ToString();
            int position1 = 0 + 1;
            configData.HeaderColsList.Add(new JwlBranch(position1, hfd1.address).colData);

            HFD hfd2 = new HFD(0);
            hfd2.MaxHeaderHeight = 100.0;
            hfd2.GridLength = 20.0;
            hfd2.GBName = "New GoldRate";
            hfd2.RowDefinitions = 0;
            hfd2.ColumnDefinitions = 0;
            hfd2.address = FTabs.Header.ToString();
            int position = 0 + 1;
            configData.HeaderColsList.Add(new JwlGoldRateDate(position, hfd2.address).colData);
            configData.HeaderColsList.Add(new JwlMetalType(position + 1, hfd2.address).colData);
            configData.HeaderColsList.Add(new JwlAssignGoldRate(position + 2, hfd2.address).colData);
            configData.HeaderColsList.Add(new JwlGoldRateRemarks(position + 3, hfd2.address).colData);

            HFD hfd3 = new HFD(0);
            hfd3.MaxHeaderHeight = 250.0;
            hfd3.GridLength = 10.0;
            hfd3.RowDefinitions = 0;
            hfd3.ColumnDefinitions = 1;
            hfd3.GBName = "Metal Type Wise Current Rates";
            hfd3.address = FTabs.SubHeader1.ToString();
            int position3 = 0;
            configData.HeaderColsList.Add(new JwlSIMetalType(position3 + 1, hfd3.address, false, false).colData);
            configData.HeaderColsList.Add(new JwlLastGoldRateDate(position3 + 2, hfd3.address).colData);
            configData.HeaderColsList.Add(new JwlLastAssignedGoldRate(position3 + 3, hfd3.address).colData);

            configData.HfdList.Add(hfd1);
            configData.HfdList.Add(hfd2);
            configData.HfdList.Add(hfd3);

            BFD bfd = new BFD(1);
            bfd.TabName = "Products";
            bfd.RequiredFooter = 1;
            bfd.address = FTabs.Body1.ToString();
            bfd.DontRequiredDefaultRow = 1;
            int position2 = 0;
            bfd.bodyColsList.Add(new JwlROGoldRateDate(position2 + 1, bfd.address).colData);
            bfd.bodyColsList.Add(new JwlROMetalType(position2 + 2, bfd.address).colData);
            bfd.bodyColsList.Add(new JwlROAssignGoldRate(position2 + 3, bfd.address).colData);
            bfd.bodyColsList.Add(new JwlROGoldRateRemarks(position2 + 4, bfd.address).colData);

            configData.BfdList.Add(bfd);

            return configData;
        }

        internal List<ScreenLevelFunctionalityData> Functionality(
          FTransFeaturesData configData)
        {
            List<ScreenLevelFunctionalityData> levelFunctionalityDataList = new List<ScreenLevelFunctionalityData>();

            return levelFunctionalityDataList;
        }
    }

    public struct JwlLocation
    {
        public TransColumnPropertiesData colData;

        public JwlLocation(int position, string address)
        {
            this.colData = new TransColumnPropertiesData()
            {
                ColumnName = JwlColNames.LocationId.ToString(),
                Caption = "Location",
                DataType = FDataTypes.ComboT.ToString(),
                IsRequired = true,
                MstTypeGroup = new MstType() { Id = Convert.ToInt64((object)MstTypeGroups.JwelleryLocationsEntry) },
                TableName = JwlTables.JwlHeader.ToString(),
                TableColumnName = JwlTableColumns.LocationId.ToString(),
                Position = position,
                Address = address
            };
        }
    }

    public struct JwlStorageBin
    {
        public TransColumnPropertiesData colData;

        public JwlStorageBin(int position, string address)
        {
            this.colData = new TransColumnPropertiesData()
            {
                ColumnName = JwlColNames.BinId.ToString(),
                Caption = "Storage Bin",
                DataType = FDataTypes.ComboT.ToString(),
                IsRequired = true,
                MstTypeGroup = new MstType() { Id = Convert.ToInt64((object)MstTypeGroups.StorageBins) },
                TableName = JwlTables.JwlHeader.ToString(),
                TableColumnName = JwlTableColumns.BinId.ToString(),
                Position = position,
                Address = address,
                EditCatogery = EditCatogery.NotEditable.ToString()
            };
        }
    }

    public struct JwlContraAccount
    {
        public TransColumnPropertiesData colData;

        public JwlContraAccount(int position, string address, bool isRequired, string caption, int typeId)
        {
            this.colData = new TransColumnPropertiesData()
            {
                ColumnName = JwlColNames.ContraAccId.ToString(),
                DataType = FDataTypes.ComboDTT.ToString(),
                Caption = caption,
                MstTypeGroup = new MstType() { Id = (long)typeId },
                TableName = JwlTables.JwlHeader.ToString(),
                TableColumnName = JwlTableColumns.ContraAccId.ToString(),
                Position = position,
                Address = address,
                IsRequired = isRequired,
                EditCatogery = EditCatogery.Editable.ToString()
            };
        }
    }

    public struct JwlPriceList
    {
        public TransColumnPropertiesData colData;

        public JwlPriceList(int position, string address)
        {
            this.colData = new TransColumnPropertiesData()
            {
                ColumnName = JwlColNames.PriceListId.ToString(),
                DataType = FDataTypes.ComboT.ToString(),
                Caption = "Price List",
                MstTypeGroup = new MstType() { Id = Convert.ToInt64((object)MstTypeGroups.JwelleryPriceListEntry) },
                TableName = JwlTables.JwlHeader.ToString(),
                TableColumnName = JwlTableColumns.PriceListId.ToString(),
                Position = position,
                Address = address,
                EditCatogery = EditCatogery.Editable.ToString()
            };
        }
    }

    public struct JwlBarcodePolicy
    {
        public TransColumnPropertiesData colData;

        public JwlBarcodePolicy(int position, string address)
        {
            this.colData = new TransColumnPropertiesData()
            {
                ColumnName = FCols.IFPostingDate.ToString(),
                DataType = FDataTypes.ComboT.ToString(),
                Caption = "Barcode Policy",
                MstTypeGroup = new MstType() { Id = Convert.ToInt64((object)MstTypeGroups.BarcodePolicy) },
                Position = position,
                Address = address,
                IsHidden = true,
                IsRequired = true
            };
        }
    }

    public struct JwlAddProducts
    {
        public TransColumnPropertiesData colData;

        public JwlAddProducts(int position, string address)
        {
            this.colData = new TransColumnPropertiesData()
            {
                ColumnName = JwlColNames.Add.ToString(),
                DataType = FDataTypes.Button.ToString(),
                Caption = "Add",
                Width = 100.0,
                Position = position,
                Address = address,
                DisableEnterKey = true
            };
        }
    }

    public struct JwlSRAddProducts
    {
        public TransColumnPropertiesData colData;

        public JwlSRAddProducts(int position, string address)
        {
            this.colData = new TransColumnPropertiesData()
            {
                ColumnName = JwlColNames.SRAdd.ToString(),
                DataType = FDataTypes.Button.ToString(),
                Caption = "Add",
                Width = 100.0,
                Position = position,
                Address = address,
                DisableEnterKey = true
            };
        }
    }

    public struct FHProductBarcode
    {
        public TransColumnPropertiesData colData;

        public FHProductBarcode(int position, string address)
        {
            this.colData = new TransColumnPropertiesData()
            {
                ColumnName = FCols.Barcode.ToString(),
                DataType = FDataTypes.stringT.ToString(),
                Caption = "Barcode",
                Position = position,
                Address = address,
                IsHidden = true,
                IsRequired = true,
                Width = 190.0,
                DisableEnterKey = true
            };
        }
    }

    public struct JwlRate
    {
        public TransColumnPropertiesData colData;

        public JwlRate(int position, string address)
        {
            this.colData = new TransColumnPropertiesData()
            {
                ColumnName = FCols.Rate.ToString(),
                DataType = FDataTypes.decimalT.ToString(),
                Caption = "Gold",
                TableName = FTables.PurchaseRevisionEntries.ToString(),
                TableColumnName = FTableColumns.RREGoldRate.ToString(),
                Position = position,
                Address = address,
                Width = 100.0,
                IsRequired = true,
                EditCatogery = EditCatogery.Editable.ToString()
            };
        }
    }

    public struct JwlRack
    {
        public TransColumnPropertiesData colData;

        public JwlRack(int position, string address, bool isReadOnly, bool isHidden)
        {
            this.colData = new TransColumnPropertiesData()
            {
                ColumnName = JwlColNames.RackId.ToString(),
                DataType = FDataTypes.ComboT.ToString(),
                Caption = "Rack",
                MstTypeGroup = new MstType() { Id = Convert.ToInt64((object)MstTypeGroups.AssignProductRack) },
                TableName = JwlTables.JwlProducts.ToString(),
                TableColumnName = JwlTableColumns.RackId.ToString(),
                Position = position,
                Address = address,
                IsHidden = isHidden,
                Width = 100.0,
                IsReadOnly = isReadOnly
            };
        }
    }

    public struct JwlWeight
    {
        public TransColumnPropertiesData colData;

        public JwlWeight(int position, string address)
        {
            this.colData = new TransColumnPropertiesData()
            {
                ColumnName = JwlColNames.Weight.ToString(),
                DataType = FDataTypes.decimalT.ToString(),
                Caption = "Weight",
                TableName = JwlTables.JwlProducts.ToString(),
                TableColumnName = JwlTableColumns.Weight.ToString(),
                Position = position,
                Address = address,
                Width = 100.0,
                EditCatogery = EditCatogery.Editable.ToString()
            };
        }
    }

    public struct JwlGrossWeight
    {
        public TransColumnPropertiesData colData;

        public JwlGrossWeight(int position, string address)
        {
            this.colData = new TransColumnPropertiesData()
            {
                ColumnName = JwlColNames.GrossWeight.ToString(),
                DataType = FDataTypes.decimalT.ToString(),
                Caption = "Gross Weight",
                IsReadOnly = true,
                Position = position,
                Address = address,
                Width = 100.0,
                EditCatogery = EditCatogery.Editable.ToString()
            };
        }
    }

    public struct JwlActualWeight
    {
        public TransColumnPropertiesData colData;

        public JwlActualWeight(int position, string address)
        {
            this.colData = new TransColumnPropertiesData()
            {
                ColumnName = JwlColNames.ActualWeight.ToString(),
                DataType = FDataTypes.decimalT.ToString(),
                Caption = "Actual Weight",
                IsReadOnly = true,
                Position = position,
                Address = address,
                Width = 100.0,
                EditCatogery = EditCatogery.Editable.ToString()
            };
        }
    }

    public struct JwlGivenPecentage
    {
        public TransColumnPropertiesData colData;

        public JwlGivenPecentage(int position, string address)
        {
            this.colData = new TransColumnPropertiesData()
            {
                ColumnName = JwlColNames.GivenPercentage.ToString(),
                DataType = FDataTypes.decimalT.ToString(),
                Caption = "Given %",
                TableName = JwlTables.JwlProducts.ToString(),
                TableColumnName = JwlTableColumns.GivenPercentage.ToString(),
                Position = position,
                Address = address,
                Width = 100.0,
                EditCatogery = EditCatogery.Editable.ToString()
            };
        }
    }

    public struct JwlGoldAmt
    {
        public TransColumnPropertiesData colData;

        public JwlGoldAmt(int position, string address)
        {
            this.colData = new TransColumnPropertiesData()
            {
                ColumnName = JwlColNames.GoldAmt.ToString(),
                DataType = FDataTypes.decimalT.ToString(),
                Caption = "Gold Amount",
                IsReadOnly = true,
                Position = position,
                Address = address,
                Width = 100.0,
                EditCatogery = EditCatogery.Editable.ToString()
            };
        }
    }

    public struct JwlWstPercentage
    {
        public TransColumnPropertiesData colData;

        public JwlWstPercentage(int position, string address)
        {
            this.colData = new TransColumnPropertiesData()
            {
                ColumnName = JwlColNames.WstPercentage.ToString(),
                DataType = FDataTypes.decimalT.ToString(),
                Caption = "Wst %",
                TableName = JwlTables.JwlProducts.ToString(),
                TableColumnName = JwlTableColumns.WstPercentage.ToString(),
                Position = position,
                Address = address,
                Width = 100.0,
                EditCatogery = EditCatogery.Editable.ToString()
            };
        }
    }

    public struct JwlWstAmt
    {
        public TransColumnPropertiesData colData;

        public JwlWstAmt(int position, string address)
        {
            this.colData = new TransColumnPropertiesData()
            {
                ColumnName = JwlColNames.WstAmt.ToString(),
                DataType = FDataTypes.decimalT.ToString(),
                Caption = "Wst Amount",
                IsReadOnly = true,
                Position = position,
                Address = address,
                Width = 100.0,
                EditCatogery = EditCatogery.Editable.ToString()
            };
        }
    }

    public struct JwlWstGrams
    {
        public TransColumnPropertiesData colData;

        public JwlWstGrams(int position, string address)
        {
            this.colData = new TransColumnPropertiesData()
            {
                ColumnName = JwlColNames.WstGrams.ToString(),
                DataType = FDataTypes.decimalT.ToString(),
                Caption = "Wst Grams",
                TableName = JwlTables.JwlProducts.ToString(),
                TableColumnName = JwlTableColumns.WstGrams.ToString(),
                Position = position,
                Address = address,
                Width = 100.0,
                EditCatogery = EditCatogery.Editable.ToString()
            };
        }
    }

    public struct JwlTotalWstAmt
    {
        public TransColumnPropertiesData colData;

        public JwlTotalWstAmt(int position, string address)
        {
            this.colData = new TransColumnPropertiesData()
            {
                ColumnName = JwlColNames.TotalWstAmt.ToString(),
                DataType = FDataTypes.decimalT.ToString(),
                Caption = "Total Wst Amount",
                IsReadOnly = true,
                Position = position,
                Address = address,
                Width = 100.0,
                EditCatogery = EditCatogery.Editable.ToString()
            };
        }
    }

    public struct JwlMakingCharges
    {
        public TransColumnPropertiesData colData;

        public JwlMakingCharges(int position, string address)
        {
            this.colData = new TransColumnPropertiesData()
            {
                ColumnName = JwlColNames.MakingCharges.ToString(),
                DataType = FDataTypes.decimalT.ToString(),
                Caption = "Making Charges",
                TableName = JwlTables.JwlProducts.ToString(),
                TableColumnName = JwlTableColumns.MakingCharges.ToString(),
                Position = position,
                Address = address,
                Width = 100.0,
                EditCatogery = EditCatogery.Editable.ToString()
            };
        }
    }

    public struct JwlTotalMakingCharges
    {
        public TransColumnPropertiesData colData;

        public JwlTotalMakingCharges(int position, string address)
        {
            this.colData = new TransColumnPropertiesData()
            {
                ColumnName = JwlColNames.TotalMakingCharges.ToString(),
                DataType = FDataTypes.decimalT.ToString(),
                Caption = "Total Making Chrgs",
                IsReadOnly = true,
                Position = position,
                Address = address,
                Width = 100.0,
                EditCatogery = EditCatogery.Editable.ToString()
            };
        }
    }

    public struct JwlStonesDetails
    {
        public TransColumnPropertiesData colData;

        public JwlStonesDetails(int position, string address)
        {
            this.colData = new TransColumnPropertiesData()
            {
                ColumnName = JwlColNames.StonesDetails.ToString(),
                DataType = FDataTypes.Button.ToString(),
                OtherTabId = Convert.ToInt32((object)FOtherTabs.StonesDetails),
                Caption = "Stone Details",
                Width = 100.0,
                Position = position,
                Address = address
            };
        }
    }

    public struct JwlCarat
    {
        public TransColumnPropertiesData colData;

        public JwlCarat(int position, string address)
        {
            this.colData = new TransColumnPropertiesData()
            {
                ColumnName = JwlColNames.Carat.ToString(),
                DataType = FDataTypes.intT.ToString(),
                Caption = "Carat",
                IsReadOnly = true,
                Position = position,
                Address = address,
                Width = 100.0,
                EditCatogery = EditCatogery.Editable.ToString()
            };
        }
    }

    public struct JwlWinCarat
    {
        public TransColumnPropertiesData colData;

        public JwlWinCarat(int position, string address, bool isReadOnly)
        {
            this.colData = new TransColumnPropertiesData()
            {
                ColumnName = JwlColNames.Carat.ToString(),
                DataType = FDataTypes.intT.ToString(),
                TableName = JwlTables.JwlStonesDetails.ToString(),
                TableColumnName = JwlTableColumns.Carat.ToString(),
                Caption = "Carat",
                IsReadOnly = isReadOnly,
                Position = position,
                Address = address,
                Width = 100.0,
                EditCatogery = EditCatogery.Editable.ToString()
            };
        }
    }

    public struct JwlStonesWeight
    {
        public TransColumnPropertiesData colData;

        public JwlStonesWeight(int position, string address)
        {
            this.colData = new TransColumnPropertiesData()
            {
                ColumnName = JwlColNames.StonesWeight.ToString(),
                DataType = FDataTypes.intT.ToString(),
                Caption = "Stones Weight",
                IsReadOnly = true,
                Position = position,
                Address = address,
                Width = 100.0,
                EditCatogery = EditCatogery.Editable.ToString()
            };
        }
    }

    public struct JwlWinStonesWeight
    {
        public TransColumnPropertiesData colData;

        public JwlWinStonesWeight(int position, string address, bool isReadOnly)
        {
            this.colData = new TransColumnPropertiesData()
            {
                ColumnName = JwlColNames.StonesWeight.ToString(),
                DataType = FDataTypes.intT.ToString(),
                TableName = JwlTables.JwlStonesDetails.ToString(),
                TableColumnName = JwlTableColumns.StonesWeight.ToString(),
                Caption = "Stones Weight",
                IsReadOnly = isReadOnly,
                Position = position,
                Address = address,
                Width = 100.0,
                EditCatogery = EditCatogery.Editable.ToString()
            };
        }
    }
}
