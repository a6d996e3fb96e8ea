/*
 * Defines the fixed layout for the barcode validation window: one header tab carrying two message
 * labels, and one body tab with a product column and a barcode column. GetSystemDefinedColumns
 * assembles the FTransFeaturesData that the window consumes. GetMsgLabel and GetMsgLabel2 supply
 * the header captions, and JwlProductId wraps the product column definition. Functionality returns
 * the screen functionality list that the window assigns after the columns are built.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using GarlaRex.Rules;
using GarlaRex.Helpers;
using TalleTor.Constants;
using TalleTor.DataModel;
using GarlaRex.ControlFactory;
using TalleTor.LandevelDesigner;
using TalleTor.LandevelEnums;
using ZendaVan.BriroRen.Helpers;

namespace TalvaTec.Transactions
{
    public struct JwlBarcodeValidationWindowDesign
    {
        IFContextMenu _iContextMenu;

        /// <summary>
        /// The argument is kept only if it implements IFContextMenu. Any other object, or null,
        /// leaves _iContextMenu null.
        /// </summary>
        public JwlBarcodeValidationWindowDesign(object iContextMenu)
        {
            _iContextMenu = iContextMenu as IFContextMenu;
        }

        public FTransFeaturesData GetSystemDefinedColumns()
        {
            FTransFeaturesData configData = new FTransFeaturesData(0);

            HFD _headerData = new HFD(0);

            _headerData.MaxHeaderHeight = 80;
            _headerData.GridLength = 100;
            _headerData.address = FTabs.H1.ToString();
            _headerData.RowDefinitions = 0;
            _headerData.ColumnDefinitions = 0;
            // Each label takes the current list count as its position, so the first label gets 0
            // and the second gets 1. Both sit at the H1 address.
            configData.HeaderColsList.Add(GetMsgLabel(configData.HeaderColsList.Count(), _headerData.address));
            configData.HeaderColsList.Add(GetMsgLabel2(configData.HeaderColsList.Count(), _headerData.address));
            configData.HfdList.Add(_headerData);

            BFD _bodyData = new BFD(1);

            _bodyData.TabName = "Add Products";
            _bodyData.address = FTabs.B1.ToString();
            // Both flags are set as the integer 1 rather than a bool, on the B1 tab only.
            _bodyData.RequiredFooter = 1;
            _bodyData.DontRequiredDefaultRow = 1;
            // i hands out consecutive column positions: the product column gets 0 and the barcode
            // column gets 1.
            int i = 0;

            // The product column is read-only, visible and 150 wide.
            _bodyData.bodyColsList.Add(new JwlProductId(i++, _bodyData.address, true, false, 150).colData);
            _bodyData.bodyColsList.Add(new ZendaVan.FusilDesigner.FIBarcodes(i++, _bodyData.address).colData);

            configData.BfdList.Add(_bodyData);

            return configData;
        }

        public TransColumnPropertiesData GetMsgLabel(int position, string address)
        {
            TransColumnPropertiesData colData = new TransColumnPropertiesData
            {
                ColumnName = "Text",
                Caption = "Transaction could not be saved.",
                DataType = FDataTypes.Label.ToString(),
                Position = position,
                Address = address,
                Width = 350
            };
            return colData;
        }
        /// <summary>
        /// Has the same shape as GetMsgLabel but carries the second caption. Both labels share
        /// ColumnName "Text" and width 350, and they differ only in position and caption.
        /// </summary>
        public TransColumnPropertiesData GetMsgLabel2(int position, string address)
        {
            TransColumnPropertiesData colData = new TransColumnPropertiesData
            {
                ColumnName = "Text",
                Caption = "The below products have negative stock.",
                DataType = FDataTypes.Label.ToString(),
                Position = position,
                Address = address,
                Width = 350
            };
            return colData;
        }
        public List<ScreenLevelFunctionalityData> Functionality(FTransFeaturesData configData)
        {
            var screenFunctionalityData = new List<ScreenLevelFunctionalityData>();
            if (configData.HfdList.Count() > 0)
            {
            }
            if (configData.BfdList.Count > 0)
            {
            }
            return screenFunctionalityData;
        }
    }

    /// <summary>
    /// Wraps one column definition keyed CTValueCol1 with the ProductByBarcodeSearchUpDown data
    /// type. The window writes the caller's product value into this same key.
    /// </summary>
    public struct JwlProductId
    {
        public TransColumnPropertiesData colData;

        public JwlProductId(int position, string address, bool isReadonly, bool isHidden, double width)
        {
            colData = new TransColumnPropertiesData()
            {
                ColumnName = FCols.CTValueCol1.ToString(),
                DataType = FDataTypes.ProductByBarcodeSearchUpDown.ToString(),
                IsHidden = isHidden,
                Caption = "Product",
                Position = position,
                Address = address,
                IsReadOnly = isReadonly,
                Width = width
            };
        }
    }
}
