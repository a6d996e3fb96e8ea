/*
 * Builds the layout for an "Add Products" grid in which a quantity is split across sizes.
 * GetBCAddProductsColumns creates a header with a BCTotalQty column. It then builds a body that
 * starts with a product column and keeps the caller's editable columns other than Qty, Disc and
 * SizeId. A block of per-size columns plus a computed Qty column is inserted at a fixed point, and
 * finally every position is renumbered. AddSizesToDesign produces that block from the sizes list,
 * and Functionality returns an empty list.
 */
using GarlaRex.ControlFactory;
using GarlaRex.Helpers;
using GarlaRex.Rules;
using TalleTor.Constants;
using TalleTor.DataModel;
using TalleTor.FusilEnums;
using ZendaVan.BriroRen.Helpers;
using System.Collections.Generic;
using System.Linq;

namespace ZendaVan.FusilDesigner
{
    public struct FBarcodeAddProductsDesign
    {
        /// <summary>
        /// Null when the constructor argument is not an IFContextMenu, and then the body gets no
        /// "Delete" menu item.
        /// </summary>
        IFContextMenu _iContextMenu;
        public FBarcodeAddProductsDesign(object iContextMenu)
        {
            _iContextMenu = iContextMenu as IFContextMenu;
        }
        public FTransFeaturesData GetBCAddProductsColumns(List<CommonMstData> sizesList, List<TransColumnPropertiesData> bodyColsList)
        {
            FTransFeaturesData _configData = new FTransFeaturesData(0);
            _configData.DefaultVS = "PV";
            HFD _hfd = new HFD(0);
            _hfd.MaxHeaderHeight = 50;
            _hfd.GridLength = 100;
            _hfd.address = FTabs.H1.ToString();
            _hfd.RowDefinitions = 0;
            _hfd.ColumnDefinitions = 0;
            _configData.HeaderColsList.Add(new BCTotalQty(_configData.HeaderColsList.Count(), _hfd.address).colData);
            _configData.HfdList.Add(_hfd);
            BFD _bfd = new BFD(0);
            _bfd.TabName = "Add Products";
            _bfd.address = FTabs.B1.ToString();
            _bfd.RequiredFooter = 1;
            if (_iContextMenu != null)
            {
                CustomMenuItem[] _menuItemsList = new CustomMenuItem[1];
                CustomMenuItem cmiPrint = new CustomMenuItem(_iContextMenu, "Delete");
                cmiPrint.address = _bfd.address;
                _menuItemsList[0] = cmiPrint;
                _bfd._menuItemsList = _menuItemsList;
            }

            // The product column is always first, at position 0, ahead of all caller columns.
            _bfd.bodyColsList.Add(new FWinProduct(0, FTabs.B1.ToString()).colData);

            for (int i = 0; i < bodyColsList.Count(); i++)
            {
                var currColumn = bodyColsList[i];
                // Read-only caller columns are dropped. Qty, Disc and SizeId are also dropped,
                // because the size block supplies its own Qty column.
                if (!bodyColsList[i].IsReadOnly)
                {
                    if (!bodyColsList[i].ColumnName.Equals(FColumnNames.Qty.ToString()) && !bodyColsList[i].ColumnName.Equals(FColumnNames.Disc.ToString()) && !bodyColsList[i].ColumnName.Equals(FColumnNames.SizeId.ToString()))
                    {
                        _bfd.bodyColsList.Add(currColumn);
                    }

                }

                // The size block goes in when the loop reaches the eighth caller column, or the
                // last caller column when there are fewer, whether or not that column was kept.
                if (i == 7 || (i < 7 && i == bodyColsList.Count() - 1))
                {
                    // With three caller columns the block follows i = 2; with ten, it follows i =
                    // 7 and the remaining two columns come after it. An empty caller list never
                    // enters the loop, so no size block is added.
                    _bfd.bodyColsList.AddRange(AddSizesToDesign(_bfd.bodyColsList.Count(), _bfd.address, sizesList));
                }
            }
            // Overwrites the positions set earlier, including those from AddSizesToDesign, so that
            // each column's Position equals its index in the final list.
            for (int i = 0; i < _bfd.bodyColsList.Count(); i++)
            {
                
                _bfd.bodyColsList[i].Position = i;
            }


            _configData.BfdList.Add(_bfd);
            return _configData;
        }
        /// <summary>
        /// Returns an empty list when there are no sizes, so in that case no computed Qty column
        /// exists either. Numbering starts at position + 1.
        /// </summary>
        List<TransColumnPropertiesData> AddSizesToDesign(int position, string address, List<CommonMstData> sizescmdList)
        {
            List<TransColumnPropertiesData> sizesColDatasList = new List<TransColumnPropertiesData>();
            if (sizescmdList.Count > 0)
            {
                string sizesFormula = string.Empty;
                for (int i = 0; i < sizescmdList.Count(); i++)
                {
                    TransColumnPropertiesData sizesColData = new TransColumnPropertiesData
                    {
                        ColumnName = "Size" + sizescmdList[i].Name + "Id",
                        DataType = FDataTypes.decimalNN.ToString(),
                        Caption = "Size " + sizescmdList[i].Name,
                        Position = ++position,
                        Address = address,
                        Width = 100
                    };
                    // Column names are joined with '+': sizes named S and M give the formula
                    // "SizeSId+SizeMId".
                    if (string.IsNullOrEmpty(sizesFormula))
                        sizesFormula = sizesColData.ColumnName;
                    else
                        sizesFormula = sizesFormula + '+' + sizesColData.ColumnName;

                    sizesColDatasList.Add(sizesColData);
                }

                // The Qty column is read-only and required, and its value comes from the summing
                // formula, so only the per-size columns are entered by hand.
                TransColumnPropertiesData totalQtyColData = new TransColumnPropertiesData
                {
                    ColumnName = FColumnNames.Qty.ToString(),
                    DataType = FDataTypes.decimalNN.ToString(),
                    Position = ++position,
                    Address = address,
                    Width = 100,
                    Formula = sizesFormula,
                    IsReadOnly = true,
                    IsRequired = true
                };
                sizesColDatasList.Add(totalQtyColData);
            }

            return sizesColDatasList;
        }
        /// <summary>
        /// Ignores configData and always returns a new empty list.
        /// </summary>
        internal List<ScreenLevelFunctionalityData> Functionality(FTransFeaturesData configData)
        {
            return new List<ScreenLevelFunctionalityData>();
        }
    }
}
