/*
 * Turns a barcode scanned into the transaction header into a body row. Both paths run a SQL lookup
 * that joins the barcode master with its rates, attributes and token rows. The bin path also
 * requires a current-stock row in the selected bin. The first matching row's columns fill a fresh
 * body dictionary, which goes with a one-item barcode list to RGFSIAddProcess. Line calculations,
 * margins, bill value and the grid summary are then recomputed, and the header barcode is cleared.
 * If the lookup returns no row, SIBarcodeAddingProcess.StaticBarcodeProcess handles the raw
 * barcode instead.
 */
using GarlaRex.ControlFactory;
using GarlaRex.Helpers;
using GarlaRex.Rules;
using TalleTor.Constants;
using TalleTor.FusilEnums;
using TalleTor.Helpers;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using ZendaVan.BriroRen.TransHelper;
using ZendaVan.BriroRen.Helpers;
using MessageType = TalleTor.LandevelEnums.MessageType;

namespace WelvoNo.Transactions
{
    /// <summary>
    /// Each method news up the helpers it needs and works only on the configData passed in, so the
    /// methods keep no state between calls.
    /// </summary>
    public struct CYRARELHelper
    {
        PrepareQueryHelper _pqh;
        /// <summary>
        /// Handles a scan without any bin check. It reads the barcode from the header itself, so it
        /// takes no barcode argument.
        /// </summary>
        public void ProductBarcodeProcessWithoutBin(FTransFeaturesData configData)
        {
            // An empty or null header barcode makes the method do nothing: there is no lookup, no
            // fallback and no recalculation.
            string sBarcode = configData._headerData.GetStringTValue(FCols.sBarcode.ToString());
            if (!string.IsNullOrEmpty(sBarcode))
            {
                // The body grid definition for the Item tab is fetched once here. It is used both
                // to build the empty row dictionary and, at the end, to refresh the summary.
                BFD bFD = new FusilDesignerHelper().GetBFD(FTabs.Item.ToString(), configData);
                // All joins are inner joins, so a barcode missing its rates, attributes or token
                // row gives no result and falls through to the static process. Single quotes are
                // doubled, so AB'C is sent as 'AB''C'. Qty is fixed at 1, so each scan adds one
                // unit.
                string _query = "" +
                                " select ProductId as ProductId, 1 as Qty, a.BarcodeId as BarcodeId, Barcode as Barcodes, " + Environment.NewLine +
                                " b.PRate as Rate,b.PDiscRate as DiscRate, b.PDisc as Disc,b.PDiscPerQty as PDiscPerQty,b.PCost as PCost, b.MRP as MRP, b.RSP as RSP,b.RSPDisc as RSPDisc,b.RSPDiscRate as RSPDiscRate, b.RSPDisc as RSPDisc,c.BrandId as BrandId, " + Environment.NewLine +
                                " c.CategoryId as CategoryId, c.ColourId as ColourId,c.DesignNo as DesignNo,c.PartNo as PartNo, " + Environment.NewLine +
                                " c.SizeId as SizeId,c.StyleNo as StyleNo,c.SubCategoryId as SubCategoryId,c.TypeId as TypeId, " + Environment.NewLine +
                                " d.TokenRate as TokenRate,TokenAmt as TokenAmt " + Environment.NewLine +
                                " From dbo.FBarcodeMst a " + Environment.NewLine +
                                " join dbo.FBRates b on a.BarcodeId = b.BarcodeId " + Environment.NewLine +
                                " join dbo.FBAttributes c on a.BarcodeId=c.BarcodeId " + Environment.NewLine +
                                " join dbo.FBToken d on a.BarcodeId = d.BarcodeId " + Environment.NewLine +
                                " Where Barcode = '" + sBarcode.Replace("'", "''") + "'";

                // A null table and a table with no rows are treated alike; both lead to the else
                // branch.
                var dt = new GetDataBaseResultHelper().GetDataTableByQuery(_query);

                //If barcode is available in FBarcodeMst table query will bring result data table
                if (dt != null && dt.Rows.Count > 0)
                {
                    // Starts from the default body dictionary so that every grid column has a
                    // value, even the ones the query does not return.
                    FTransDynamicData ftdd = new FTransDynamicData(new FV2DesignerHelper()
                                .GetDefaultDictionary(new FIDevExpHelper().GetBodyDict(bFD)));
                    // Copies only the columns whose names match a dictionary key, and always takes
                    // them from the first row. Any extra rows for the same barcode are ignored.
                    for (int j = 0; j < dt.Columns.Count; j++)
                    {
                        if (ftdd._MyDict.ContainsKey(dt.Columns[j].ColumnName))
                            ftdd.AssignKeyValue(dt.Columns[j].ColumnName, dt.Rows[0][dt.Columns[j]]);
                    }

                    // The list holds exactly one entry, built from BarcodeId and Barcodes. A
                    // missing column leaves that field at its default.
                    List<CommonMstData> lstBarcodes = new List<CommonMstData>();
                    CommonMstData cmdd = new CommonMstData();
                    if (dt.Columns.Contains("BarcodeId"))
                        cmdd.Id = Convert.ToInt64(dt.Rows[0]["BarcodeId"]);
                    if (dt.Columns.Contains("Barcodes"))
                        cmdd.Name = dt.Rows[0]["Barcodes"].ToString();
                    lstBarcodes.Add(cmdd);
                    // Stores the same barcode list on the row under lOrgBarcodes, and also passes
                    // it on to the add step below.
                    ftdd.AddMemberToDict(FCols.lOrgBarcodes.ToString(), FDataTypes.ListOfClass.ToString(),
                                    lstBarcodes);

                    // The add step returns the row that was placed in the body. That returned row,
                    // not ftdd, is what the line calculations below receive.
                    FTransDynamicData _ftd = new RGFSIAddProcess().
                                        AddAllProductsToBodyWhileBarcodeScan(ftdd, lstBarcodes, configData);
                    // The four boolean flags are passed in this fixed order. Both barcode paths
                    // use the same values.
                    new CYRARELCalculationHelper().CYRARELCalculations(_ftd,
                                    configData._headerData, false, true, true, false);
                    new CYRARELTransHelper().CalculateMargings(ftdd);
                    // The header barcode is cleared only when the add step returned a row, so a
                    // failed add leaves the scanned text in place.
                    if (_ftd != null)
                    {
                        configData._headerData.AssignKeyValue(FCols.sBarcode.ToString(), string.Empty);
                    }
                    // The bill-value steps run after the add and line calculations, with the
                    // round-off value computed before the bill value and balance. The grid summary
                    // is refreshed last.
                    new CYRARELCalculationHelper().CalculateBVBfrRoundoff(bFD, configData);
                    new CYRARELCalculationHelper().CalculateBillValueAndBalance(configData);

                    new FIDevExpHelper().UpdateBodySummaryData(bFD);
                }
                //If not available we are add barcode using normal process
                else
                {
                    // The fallback receives the original barcode string, not the escaped one.
                    new SIBarcodeAddingProcess().
                        StaticBarcodeProcess(sBarcode, configData);
                }
            }
        }

        /// <summary>
        /// Requires a bin to be chosen before scanning. Without one, the user gets a prompt and
        /// nothing is added.
        /// </summary>
        public void ProductBarcodeProcessWithBin(FTransFeaturesData configData)
        {
            // A bin Id of zero or less counts as no bin selected.
            long lBinId = configData._headerData.GetCMDTValue(FCols.cmdBin.ToString()).Id;
            if (lBinId > 0)
            {
                string sBarcode = configData._headerData.GetStringTValue(FCols.sBarcode.ToString());
                ProductBarcodeAddingToBodyProcess(sBarcode, configData);
            }
            else
            {
                // The dialog is modal, so the method returns only after the user dismisses it.
                new CustomMessageBox(MessageType.Information, "Please Select Bin").ShowDialog();
                return;
            }
        }

        /// <summary>
        /// Can also be called directly with a barcode. The barcode comes from the argument, but the
        /// bin is still read from the header.
        /// </summary>
        public void ProductBarcodeAddingToBodyProcess(string productbarcode, FTransFeaturesData configData)
        {
            // An empty barcode means no work at all.
            if (!string.IsNullOrEmpty(productbarcode))
            {
                // The bin Id is read again here and is not checked. When called directly with no
                // bin, the query filters on BinId = 0.
                long lBinId = configData._headerData.GetCMDTValue(FCols.cmdBin.ToString()).Id;
                BFD bFD = new FusilDesignerHelper().GetBFD(FTabs.Item.ToString(), configData);
                // Same lookup as the no-bin path, plus a join to current stock filtered on the
                // bin. A barcode with no stock row in that bin returns nothing and goes to the
                // static process.
                string _query = "" +
                                " select ProductId as ProductId, 1 as Qty, a.BarcodeId as BarcodeId, Barcode as Barcodes, " + Environment.NewLine +
                                " b.PRate as Rate,b.PDiscRate as DiscRate, b.PDisc as Disc,b.PDiscPerQty as PDiscPerQty,b.PCost as PCost, b.MRP as MRP, b.RSP as RSP,b.RSPDisc as RSPDisc,b.RSPDiscRate as RSPDiscRate,c.BrandId as BrandId, " + Environment.NewLine +
                                " c.CategoryId as CategoryId, c.ColourId as ColourId,c.DesignNo as DesignNo,c.PartNo as PartNo, " + Environment.NewLine +
                                " c.SizeId as SizeId,c.StyleNo as StyleNo,c.SubCategoryId as SubCategoryId,c.TypeId as TypeId, " + Environment.NewLine +
                                " d.TokenRate as TokenRate,TokenAmt as TokenAmt " + Environment.NewLine +
                                " From dbo.FBarcodeMst a " + Environment.NewLine +
                                " join dbo.FBRates b on a.BarcodeId = b.BarcodeId " + Environment.NewLine +
                                " join dbo.FBAttributes c on a.BarcodeId=c.BarcodeId " + Environment.NewLine +
                                " join dbo.FBToken d on a.BarcodeId = d.BarcodeId " + Environment.NewLine +
                                " join dbo.FCurrentStock e on a.BarcodeId = e.BarcodeId " + Environment.NewLine +
                                " Where Barcode = '" + productbarcode.Replace("'", "''") + "' and e.BinId = " + lBinId;

                // For a given barcode, an empty result here can come from a missing stock row,
                // even when the no-bin query would have found it.
                var dt = new GetDataBaseResultHelper().GetDataTableByQuery(_query);

                //If barcode is available in FBarcodeMst table query will bring result data table
                if (dt != null && dt.Rows.Count > 0)
                {
                    FTransDynamicData ftdd = new FTransDynamicData(new FV2DesignerHelper()
                                .GetDefaultDictionary(new FIDevExpHelper().GetBodyDict(bFD)));
                    // Same first-row, matching-keys-only copy as in the no-bin path.
                    for (int j = 0; j < dt.Columns.Count; j++)
                    {
                        if (ftdd._MyDict.ContainsKey(dt.Columns[j].ColumnName))
                            ftdd.AssignKeyValue(dt.Columns[j].ColumnName, dt.Rows[0][dt.Columns[j]]);
                    }

                    List<CommonMstData> lstBarcodes = new List<CommonMstData>();
                    CommonMstData cmdd = new CommonMstData();
                    if (dt.Columns.Contains("BarcodeId"))
                        cmdd.Id = Convert.ToInt64(dt.Rows[0]["BarcodeId"]);
                    if (dt.Columns.Contains("Barcodes"))
                        cmdd.Name = dt.Rows[0]["Barcodes"].ToString();
                    lstBarcodes.Add(cmdd);
                    ftdd.AddMemberToDict(FCols.lOrgBarcodes.ToString(), FDataTypes.ListOfClass.ToString(),
                                    lstBarcodes);

                    // The add, calculation, margin and clearing steps below repeat the no-bin path
                    // unchanged. A change to one path needs the same change in the other.
                    FTransDynamicData _ftd = new RGFSIAddProcess().
                                        AddAllProductsToBodyWhileBarcodeScan(ftdd, lstBarcodes, configData);
                    new CYRARELCalculationHelper().CYRARELCalculations(_ftd,
                                    configData._headerData, false, true, true, false);
                    new CYRARELTransHelper().CalculateMargings(ftdd);
                    // The barcode is cleared only after a successful add, so the user can correct
                    // the scanned text and try again.
                    if (_ftd != null)
                    {
                        configData._headerData.AssignKeyValue(FCols.sBarcode.ToString(), string.Empty);
                    }
                    new CYRARELCalculationHelper().CalculateBVBfrRoundoff(bFD, configData);
                    new CYRARELCalculationHelper().CalculateBillValueAndBalance(configData);

                    new FIDevExpHelper().UpdateBodySummaryData(bFD);
                }
                //If not available we are add barcode using normal process
                else
                {
                    // The bin is not passed to the fallback, which works from the barcode and the
                    // transaction data alone.
                    new SIBarcodeAddingProcess().
                        StaticBarcodeProcess(productbarcode, configData);
                }
            }
        }
    }
}
