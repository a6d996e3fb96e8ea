/*
 * Builds the screen layout for an exchange transaction, and the SQL text that records exchanged
 * barcodes in the stock ledger. FExchangeDesign.GetExchangeCols builds a header group and two grid
 * tabs, products and composite products, numbering each column in the order it is added.
 * GetFunctionality then describes the account postings and the stock posting that the body rows
 * drive. DALDEFENBarcodeHelper works on a filled products grid at save time:
 * BarcodeValidationWhileSave compares each row's barcode count with its quantity.
 * GetBarcodeMstAndCurrentStockQueryPreparation returns one batch of insert statements for new
 * barcode master rows and stock ledger rows. The insert builders only return text; the lookups
 * GetBarcodeOFNormalProduct, GetMaxBarcodeMstId and BarcodeExists are the members that query the
 * database.
 */
using GarlaRex.ControlFactory;
using GarlaRex.Helpers;
using GarlaRex.Rules;
using TalleTor.Constants;
using TalleTor.LandevelEnums;
using TalleTor.Helpers;
using ZendaVan.BriroRen.Helpers;
using System;
using System.Collections.Generic;
using System.Linq;

namespace PelsaRex.Transactions
{
    /// <summary>
    /// Exchange DALDEFEN design details contains product, composite products body column data
    /// </summary>
    public class FExchangeDesign
    {
        /// <summary>
        /// Context menu handler for the products grid; when it is null, GetExchangeCols attaches no
        /// Delete menu item.
        /// </summary>
        private IFContextMenu _iContextMenu;

        /// <summary>
        /// Accepts any object; the as-cast leaves _iContextMenu null instead of throwing when the
        /// argument does not implement IFContextMenu.
        /// </summary>
        public FExchangeDesign(object iContextMenu)
        {
            _iContextMenu = iContextMenu as IFContextMenu;
        }

        /// <summary>
        /// Get the Product Body Col details
        /// </summary>
        public FTransFeaturesData GetExchangeCols()
        {
            // A new configuration is built on each call. Header columns go into HeaderColsList,
            // and the grid tabs are added to BfdList in order, products first and composite
            // products second, so index 0 is the products tab.
            FTransFeaturesData configData = new FTransFeaturesData();
            // The default view state is stored as the enum member's name text rather than as the
            // enum value.
            configData.DefaultVS = EStateViewModes.SO.ToString();

            #region Header

            // The pre-increment runs before each constructor, so positions start at 1: ExBillNo is
            // column 1 and AgainstTransId is column 5. Inserting a column shifts the number of
            // every column after it.
            int headerColNo = 0;
            // The header allows up to 500 height and scrolls vertically only when needed;
            // horizontal scrolling is turned off.
            HFD hfd = new HFD(); hfd.MaxHeaderHeight = 500; hfd.HorizontalScrollBarVisibility = EScrollViewerVisibility.Disabled.ToString(); hfd.VerticalScrollBarVisibility = EScrollViewerVisibility.Auto.ToString();
            hfd.GridLength = 100;
            hfd.GBName = "Exchange";
            // Every header column is given this address, which ties it to the header tab. Row and
            // column definitions are left at zero.
            hfd.address = FTabs.Header.ToString(); hfd.RowDefinitions = 0; hfd.ColumnDefinitions = 0;

            configData.HeaderColsList.Add(new ExBillNo(++headerColNo, hfd.address).colData);
            configData.HeaderColsList.Add(new ExClear(++headerColNo, hfd.address).colData);
            configData.HeaderColsList.Add(new ExBillDate(++headerColNo, hfd.address).colData);
            configData.HeaderColsList.Add(new ExBillValue(++headerColNo, hfd.address).colData);
            configData.HeaderColsList.Add(new AgainstTransId(++headerColNo, hfd.address).colData);
            configData.HfdList.Add(hfd);

            #endregion Header

            #region Products

            // Products tab. Its address is the body tab name, and every column below is given that
            // address.
            BFD bfd = new BFD();
            bfd.TabName = "Products";
            // DontRequiredDefaultRow is also read by GetBarcodeMstAndCurrentStockQueryPreparation.
            // There, a value of 1 means every grid row is processed, and any other value leaves
            // out the last row.
            bfd.RequiredFooter = 1; bfd.address = FTabs.Body.ToString(); bfd.DontRequiredDefaultRow = 1;

            // Attaches a condition to the tab on the ExQty column: less_than with the value 0. The
            // column key, operator and value are all kept as strings.
            bfd.Key = DALDEFENColNames.ExQty.ToString(); bfd.Condition = FConditions.less_than.ToString(); bfd.ConditionValue = "0";
            // The Delete item is only created when a context menu handler was supplied. Otherwise
            // _menuItemsList keeps whatever default BFD gives it.
            if (_iContextMenu != null)
            {
                var customMenuItem = new CustomMenuItem(_iContextMenu, "Delete")
                {
                    address = bfd.address,
                };
                bfd._menuItemsList = new[] { customMenuItem };
            }
            // Body columns are numbered 1 to 22 in the order added: ExProduct is 1, ExQty is 4,
            // ExNet is 20 and ExNarration is 22.
            int bodyColNo = 0;
            bfd.bodyColsList.Add(new ExProduct(++bodyColNo, bfd.address).colData);
            bfd.bodyColsList.Add(new ExIssuedQty(++bodyColNo, bfd.address).colData);
            bfd.bodyColsList.Add(new ExReturnQty(++bodyColNo, bfd.address).colData);
            // ExQty alone is also given the stock ledger table name and its Qty column name.
            bfd.bodyColsList.Add(new ExQty(++bodyColNo, FTables.tbLandevelStockLedger.ToString(), FTableColumns.Qty.ToString(), bfd.address).colData);
            bfd.bodyColsList.Add(new DALDEFEN(++bodyColNo, bfd.address).colData);
            bfd.bodyColsList.Add(new ExNLC(++bodyColNo, bfd.address).colData);
            bfd.bodyColsList.Add(new ExRate(++bodyColNo, bfd.address).colData);
            bfd.bodyColsList.Add(new ExGross(++bodyColNo, bfd.address).colData);
            bfd.bodyColsList.Add(new ExMRP(++bodyColNo, bfd.address).colData);
            bfd.bodyColsList.Add(new ExDiscRate(++bodyColNo, bfd.address).colData);
            bfd.bodyColsList.Add(new ExDisc(++bodyColNo, bfd.address).colData);
            bfd.bodyColsList.Add(new ExGMD(++bodyColNo, bfd.address).colData);
            bfd.bodyColsList.Add(new ExAV(++bodyColNo, bfd.address).colData);
            bfd.bodyColsList.Add(new ExCGSTRate(++bodyColNo, bfd.address).colData);
            bfd.bodyColsList.Add(new ExCGST(++bodyColNo, bfd.address).colData);
            bfd.bodyColsList.Add(new ExSGSTRate(++bodyColNo, bfd.address).colData);
            bfd.bodyColsList.Add(new ExSGST(++bodyColNo, bfd.address).colData);
            bfd.bodyColsList.Add(new ExIGSTRate(++bodyColNo, bfd.address).colData);
            bfd.bodyColsList.Add(new ExIGST(++bodyColNo, bfd.address).colData);
            bfd.bodyColsList.Add(new ExNet(++bodyColNo, bfd.address).colData);
            // ExBarcodes takes an extra constructor argument, 150. The composite barcodes column
            // takes 250 in the same position.
            bfd.bodyColsList.Add(new ExBarcodes(++bodyColNo, 150, bfd.address).colData);
            bfd.bodyColsList.Add(new ExNarration(++bodyColNo, bfd.address).colData);
            configData.BfdList.Add(bfd);
            #endregion Products

            #region Composite Products

            // Composite products tab. It has its own column counter starting at 1 and its own
            // address, CompProducts. It is added to BfdList after the products tab.
            BFD bfd1 = new BFD();
            bfd1.TabName = "Composite Products";
            bfd1.RequiredFooter = 1; bfd1.address = FTabs.CompProducts.ToString(); bfd1.DontRequiredDefaultRow = 1;
            int bfd1BodyColNo = 0;
            bfd1.bodyColsList.Add(new ExCompProduct(++bfd1BodyColNo, bfd.address).colData);
            bfd1.bodyColsList.Add(new ExCompositeProduct(++bfd1BodyColNo, bfd.address).colData);
            bfd1.bodyColsList.Add(new ExCompQty(++bfd1BodyColNo, bfd.address).colData);
            bfd1.bodyColsList.Add(new DALDEFENExCompositePRNo(++bfd1BodyColNo,bfd1.address).colData);
            bfd1.bodyColsList.Add(new ExCompBarcodes(++bfd1BodyColNo, 250, bfd.address).colData);
            
            configData.BfdList.Add(bfd1);
            #endregion Composite Products
            // The caller receives the header list with one group and the tab list with two tabs.
            return configData;
        }

        /// <summary>
        /// Exchange account configuration details GST and exchange account.
        /// </summary>
        public List<ScreenLevelFunctionalityData> GetFunctionality(FTransFeaturesData configData)
        {
            // Returns a list holding exactly one ScreenLevelFunctionalityData for the body tab. It
            // carries four account ledger entries and one stock ledger entry.
            List<ScreenLevelFunctionalityData> featureList = new List<ScreenLevelFunctionalityData>();
            ScreenLevelFunctionalityData ledgerFeatures = new ScreenLevelFunctionalityData(0);
            ledgerFeatures.address = FTabs.Body.ToString();

            #region GST Config and Exchange ledger "Voucher Reg":  Dr Exchange Account Cr. SGST; Cr. CGST; Cr.IGST

            // Each ledger entry uses the same amount column as both Key and Credit, and shares the
            // Date, BranchMst, AccountMst and Narration fields. The entries differ only in the
            // amount column and the contra account field. This one posts ExAV against
            // ExchangeAccId.
            FTransLedgerData exDebitLedgerConfig = new FTransLedgerData(0);
            exDebitLedgerConfig.Key = DALDEFENColNames.ExAV.ToString();
            exDebitLedgerConfig.Date = FCols.Date.ToString();
            exDebitLedgerConfig.BranchId = FCols.BranchMst.ToString();
            exDebitLedgerConfig.AccountId = FCols.AccountMst.ToString();
            exDebitLedgerConfig.ContraAccountId = DALDEFENColNames.ExchangeAccId.ToString();
            exDebitLedgerConfig.Credit = DALDEFENColNames.ExAV.ToString();
            exDebitLedgerConfig.TabId = LedgerTabIds.Body.ToString();
            exDebitLedgerConfig.Narration = FCols.Narration.ToString();
            ledgerFeatures._screenLevelLedgerList.Add(exDebitLedgerConfig);

            // Posts the ExCGST amount, with the contra account taken from the ConfigurationSetting
            // field.
            FTransLedgerData cgstcreditLedgerConfig = new FTransLedgerData(0);
            cgstcreditLedgerConfig.Key = DALDEFENColNames.ExCGST.ToString();
            cgstcreditLedgerConfig.Date = FCols.Date.ToString();
            cgstcreditLedgerConfig.BranchId = FCols.BranchMst.ToString();
            cgstcreditLedgerConfig.AccountId = FCols.AccountMst.ToString();
            cgstcreditLedgerConfig.ContraAccountId = FCols.ConfigurationSetting.ToString();
            cgstcreditLedgerConfig.Credit = DALDEFENColNames.ExCGST.ToString();
            cgstcreditLedgerConfig.TabId = LedgerTabIds.Body.ToString();
            cgstcreditLedgerConfig.Narration = FCols.Narration.ToString();
            ledgerFeatures._screenLevelLedgerList.Add(cgstcreditLedgerConfig);

            // Posts the ExSGST amount, with the contra account taken from the VAT field.
            FTransLedgerData sgstcreditLedgerConfig = new FTransLedgerData(0);
            sgstcreditLedgerConfig.Key = DALDEFENColNames.ExSGST.ToString();
            sgstcreditLedgerConfig.Date = FCols.Date.ToString();
            sgstcreditLedgerConfig.BranchId = FCols.BranchMst.ToString();
            sgstcreditLedgerConfig.AccountId = FCols.AccountMst.ToString();
            sgstcreditLedgerConfig.ContraAccountId = FCols.VAT.ToString();
            sgstcreditLedgerConfig.Credit = DALDEFENColNames.ExSGST.ToString();
            sgstcreditLedgerConfig.TabId = LedgerTabIds.Body.ToString();
            sgstcreditLedgerConfig.Narration = FCols.Narration.ToString();
            ledgerFeatures._screenLevelLedgerList.Add(sgstcreditLedgerConfig);

            // Posts the ExIGST amount, with the contra account taken from the CST field.
            FTransLedgerData igstcreditLedgerConfig = new FTransLedgerData(0);
            igstcreditLedgerConfig.Key = DALDEFENColNames.ExIGST.ToString();
            igstcreditLedgerConfig.Date = FCols.Date.ToString();
            igstcreditLedgerConfig.BranchId = FCols.BranchMst.ToString();
            igstcreditLedgerConfig.AccountId = FCols.AccountMst.ToString();
            igstcreditLedgerConfig.ContraAccountId = FCols.CST.ToString();
            igstcreditLedgerConfig.Credit = DALDEFENColNames.ExIGST.ToString();
            igstcreditLedgerConfig.TabId = LedgerTabIds.Body.ToString();
            igstcreditLedgerConfig.Narration = FCols.Narration.ToString();
            ledgerFeatures._screenLevelLedgerList.Add(igstcreditLedgerConfig);
            #endregion GST Config and exchange ledger

            #region Exchange Stock Ledger

            // Stock posting for the body tab. It is keyed on ExQty and takes its quantity from
            // ExQty, its barcode id from the Product column, and its barcodes from
            // CompBarcodeList, read as a dynamic control.
            FTransStockLedgerData exStockLedger = new FTransStockLedgerData(0);
            exStockLedger.TransBarcodeType = TransBarcodeTypes.DynamicControl.ToString();
            exStockLedger.BarcodeList = FCols.CompBarcodeList.ToString();
            exStockLedger.Key = DALDEFENColNames.ExQty.ToString();
            exStockLedger.BarcodeId = FCols.Product.ToString();
            exStockLedger.BarcodeIdTabName = FTabs.Body.ToString(); exStockLedger.InputQty = DALDEFENColNames.ExQty.ToString();
            exStockLedger.InputQtyTabName = FTabs.Body.ToString();
            exStockLedger.TabId = StockLedgerTabIds.Body.ToString();
            ledgerFeatures._screenLevelStockLedgerList.Add(exStockLedger);
            #endregion Exchange Stock Ledger


            // Both ledger lists travel inside the single features object added here.
            featureList.Add(ledgerFeatures);
            return featureList;
        }
    }

    /// <summary>
    /// Barcode helper holds to maintain barcode related functions
    /// </summary>
    public struct DALDEFENBarcodeHelper
    {
        /// <summary>
        /// Helper that reads the grid rows of a BFD; it is used by BarcodeValidationWhileSave.
        /// </summary>
        private FIDevExpHelper _dexph;

        /// <summary>
        /// Get Barcode of the normal product
        /// </summary>
        /// <param name="productId">Product Id</param>
        /// <returns></returns>
        public CommonMstData GetBarcodeOFNormalProduct(long productId)
        {
            // Matches barcode master rows whose Barcode text equals the product id's decimal text;
            // for example, product id 1234 matches Barcode '1234'.
            var query = " Select * from dbo." + FTables.tbLandevelBarcodeMst.ToString()+" a where Barcode = '"+productId.ToString()+"'";
            var dTable = new GetDataBaseResultHelper().GetDataTableByQuery(query);
            // Only the first matching row is converted, because the loop body returns on its first
            // pass. A null table or no match gives a new, empty CommonMstData.
            if (dTable != null && dTable.Rows.Count > 0)
            {
                for (int i = 0; i < dTable.Rows.Count; i++)
                {
                    CommonMstData data = new CommonMstData();

                    if (dTable.Columns.Contains(FTableColumns.BarcodeId.ToString()))
                    {
                        long modelId = 0;
                        // If the BarcodeId value fails to parse, modelId stays 0, so Id is 0.
                        long.TryParse(dTable.Rows[i][FTableColumns.BarcodeId.ToString()].ToString(), out modelId);
                        data.Id = modelId;
                    }
                    if (dTable.Columns.Contains(FTableColumns.Barcode.ToString()))
                        data.Name = (string)dTable.Rows[i][FTableColumns.Barcode.ToString()];
                    return data;
                }
            }
            return new CommonMstData();
        }


        /// <summary>
        /// Barcode validation check while save.
        /// </summary>
        public bool BarcodeValidationWhileSave(BFD bfd)
        {
            // canValid starts false, so an empty grid fails validation. A class 1 or class 4 row
            // that fails its check returns false at once. Rows of any other class pass without a
            // check, so the grid passes only if it has at least one row and no row fails.
            bool canValid = false;
            List<FTransDynamicData> bodyList = _dexph.GetBodyDataSource(bfd).ToList();
            for (int i = 0; i < bodyList.Count; i++)
            {
                if (bodyList[i].GetIntTValue(FCols.ProductClass.ToString()).Equals(1)) // 1 - Normal products.
                {
                    if (BarcodeValidationCheck(bodyList[i]))
                    {
                        canValid = true;
                    }
                    else return false;
                }
                else if (bodyList[i].GetIntTValue(FCols.ProductClass.ToString()).Equals(4))// 4 - Composite products.
                {
                    if (BarcodeValidationCheckForComposite(bodyList[i]))
                    {
                        canValid = true;
                    }
                    else
                        return false;
                }
                else
                    canValid = true;
            }
            return canValid;
        }

        /// <summary>
        /// Barcode Validation Check
        /// </summary>
        private bool BarcodeValidationCheck(FTransDynamicData rowData)
        {
            // The comma-separated BarcodeList must have exactly as many entries as Qty. "A1,A2,A3"
            // gives 3 and passes only when Qty is 3. Empty entries are counted, so "A1," counts as
            // 2. A fractional Qty such as 2.5 can never match a whole count.
            if (!string.IsNullOrEmpty(rowData.GetStringTValue(FCols.BarcodeList.ToString())))
            {
                string[] barcodeList = rowData.GetStringTValue(FCols.BarcodeList.ToString()).Split(',');
                if (barcodeList != null && barcodeList.Count() > 0)
                {
                    if (barcodeList.Count()== rowData.GetDecimalTValue(FCols.Qty.ToString()))
                    {
                        return true;
                    }
                }
            }
            return false;
        }

        /// <summary>
        /// Composite BarcodeValidation Check
        /// </summary>
        private bool BarcodeValidationCheckForComposite(FTransDynamicData rowData)
        {
            // The CompBarcodeList value must be a List<CommonMstData> with exactly twice Qty
            // entries; Qty 3 needs 6 items. A null value or any other type fails.
            if (rowData.GetTValue(FCols.CompBarcodeList.ToString()) != null && 
                rowData.GetTValue(FCols.CompBarcodeList.ToString()) is List<CommonMstData>)
            {

                var bardoceList = rowData.GetTValue(FCols.CompBarcodeList.ToString()) as List<CommonMstData>;

                if (bardoceList != null)
                {
                    if (bardoceList.Count() == rowData.GetDecimalTValue(FCols.Qty.ToString())*2)
                    {
                        return true;
                    }
                }
            }

            return false;
        }

        /// <summary>
        /// Get BarcodeMst and CurrentStock Insert Query
        /// </summary>
        /// <returns></returns>
        public string GetBarcodeMstAndCurrentStockQueryPreparation(BFD bfd, FTransDynamicData headerData, long transId)
        {
            // One builder collects the statements for every qualifying row, in row order, and is
            // returned as a single text batch.
            System.Text.StringBuilder insertQuery = new System.Text.StringBuilder();
            // The current maximum id is read once. New barcodes are then numbered by incrementing
            // this local value: with a maximum of 100, the first two unknown barcodes get 101 and
            // 102.
            Int32 maxBarcodeId = GetMaxBarcodeMstId();

            int productBodyColCount = 0;
            // Sets how many leading rows of the grid data source are processed. When
            // DontRequiredDefaultRow is not 1, the last row is left out.
            if (bfd.DontRequiredDefaultRow == 1)
                productBodyColCount = bfd.dgBody._bodyDataSource.Count();
            else
                productBodyColCount = bfd.dgBody._bodyDataSource.Count() - 1;

            for (int loop = 0; loop < productBodyColCount; loop++)
            {
                // PRNo comes from the row's RNo. A zero RNo falls back to the 1-based row
                // position, so the third row with no RNo gets PRNo 3.
                int prno = bfd.dgBody._bodyDataSource[loop].GetIntTValue(FCols.RNo.ToString());
                if (prno == 0)
                    prno = loop + 1;
                // Only rows whose Billed value is 0 produce statements; billed rows are skipped
                // entirely.
                if (bfd.dgBody._bodyDataSource[loop].GetIntTValue(FCols.Billed.ToString()).Equals(0))
                {
                    // Class 1 and class 4 rows are written barcode by barcode. Any other class
                    // takes the else branch and gets one ledger row for its whole Qty.
                    if (bfd.dgBody._bodyDataSource[loop].GetIntTValue(FCols.ProductClass.ToString()).Equals(1) ||
                        bfd.dgBody._bodyDataSource[loop].GetIntTValue(FCols.ProductClass.ToString()).Equals(4))
                    {
                        // Both classes read the comma-separated BarcodeList text here. A row whose
                        // text is null or empty produces no statements.
                        var barcodeList = bfd.dgBody._bodyDataSource[loop].GetStringTValue(FCols.BarcodeList.ToString());

                        if (!string.IsNullOrEmpty(barcodeList))
                        {
                            var barcModels = barcodeList.Split(',');

                            string barcodeInsertQuery = string.Empty;

                            string insertQueryForDALDEFEN = string.Empty;

                            long prodId = bfd.dgBody._bodyDataSource[loop].GetCMDTValue(FCols.Product.ToString()).Id;

                            // Each barcode becomes one ledger row with InputQty 1, and RNo is its
                            // 1-based position in the list. "X,Y" yields two rows, RNo 1 and RNo
                            // 2, both with the row's PRNo.
                            for (int Bloop = 0; Bloop < barcModels.Count(); Bloop++)
                            {
                                var RNo = Bloop + 1;

                                //Get Barcodeid using barcode
                                int barcodeId = BarcodeExists(barcModels[Bloop]);

                                // BarcodeExists returns 0 for a barcode that is not in the master
                                // table. The pre-increment stores the new id in maxBarcodeId
                                // before slInput reads it, so the ledger row refers to the id just
                                // inserted.
                                if (barcodeId == 0)
                                {
                                    barcodeInsertQuery += InsertLandevelBarcodeMst(++maxBarcodeId, barcModels[Bloop], prodId);
                                    FStockLedgerColumns slInput = new FStockLedgerColumns(0)
                                    {
                                        TransId = transId,
                                        RNo = RNo ,
                                        PRNo = prno,
                                        BarcodeId = maxBarcodeId ,
                                        InputQty = 1,
                                    };
                                    insertQueryForDALDEFEN += InsertFStockLedger(slInput);
                                }
                                else
                                {
                                    FStockLedgerColumns slInput = new FStockLedgerColumns(0)
                                    {
                                        TransId = transId,
                                        RNo = RNo,
                                        PRNo = prno,
                                        BarcodeId = barcodeId,
                                        InputQty = 1,
                                    };
                                    insertQueryForDALDEFEN += InsertFStockLedger(slInput);
                                }
                            }

                            // For each row, the master inserts are appended before its ledger
                            // inserts. When the batch runs in order, new barcode rows therefore
                            // exist before the ledger rows that refer to them.
                            if (!string.IsNullOrEmpty(barcodeInsertQuery))
                            {
                                insertQuery.AppendLine(barcodeInsertQuery);
                            }
                            if (!string.IsNullOrEmpty(insertQueryForDALDEFEN))
                            {

                                insertQuery.AppendLine(insertQueryForDALDEFEN);
                            }

                        }
                    }
                    else
                    {
                        // Rows of other classes use the product id directly as BarcodeId, with RNo
                        // 1 and the row's decimal Qty as InputQty.
                        long prodId = bfd.dgBody._bodyDataSource[loop].GetCMDTValue(FCols.Product.ToString()).Id;
                        FStockLedgerColumns slInput = new FStockLedgerColumns(0)
                        {
                            TransId = transId,
                            RNo = 1,
                            PRNo = prno,
                            BarcodeId = prodId,
                            InputQty = bfd.dgBody._bodyDataSource[loop].GetDecimalTValue(FCols.Qty.ToString()),
                        };
                        insertQuery.AppendLine(InsertFStockLedger(slInput));
                    }
                }
            }
            // Returns an empty string when no row qualifies.
            return insertQuery.ToString();
        }

        /// <summary>
        /// Get Max BarcodeId
        /// </summary>
        public Int32 GetMaxBarcodeMstId()
        {
            // ISNULL makes an empty master table report 100. If the result is empty or does not
            // parse, the method returns 0.
            Int32 calBarcodeMstId = 0;
            var query = "select ISNULL(Max(BarcodeId),100) from dbo."+ FTables.tbLandevelBarcodeMst.ToString(); //100 is the default fixed value for barcodeMst
            var result = new GetDataBaseResultHelper().GetResultFromDB(query);
            if (!string.IsNullOrEmpty(result))
            {
                Int32.TryParse(result, out calBarcodeMstId);
            }
            return calBarcodeMstId;
        }

        /// <summary>
        /// Is Barcode Exists
        /// </summary>
        /// <param name="barcode"> Barcode </param>
        /// <returns></returns>
        public Int32 BarcodeExists(string barcode)
        {
            Int32 barcodeId = 0;
            // The barcode is trimmed and any single quotes are doubled before the lookup, so " A1
            // " matches a stored "A1".
            var query = " select BarcodeId as BarcodeId from dbo."+FTables.tbLandevelBarcodeMst.ToString()+" Where Barcode ='"+ barcode.Trim().Replace("'", "''") + "' ";

            var barcodeIdStr = new GetDataBaseResultHelper().GetResultFromDB(query);

            // When no row is found, or the value does not parse, barcodeId stays 0. Callers treat
            // 0 as "insert a new barcode".
            if (!string.IsNullOrEmpty(barcodeIdStr))
            {
                Int32.TryParse(barcodeIdStr, out barcodeId);
            }
            return barcodeId;
        }

        /// <summary>
        /// Insert Query for BarcodeMst
        /// </summary>
        private string InsertLandevelBarcodeMst(long barcodeId, string barcode, long productId)
        {
            // Single quotes in the barcode are doubled, and a null barcode is written as an empty
            // string literal. The barcode text is not trimmed here.
            var query = "Insert into dbo." + FTables.tbLandevelBarcodeMst.ToString()+ " ("+FTableColumns.BarcodeId.ToString()+"," + FTableColumns.Barcode.ToString() + "," + FTableColumns.Product.ToString() + ") values (" + barcodeId.ToString() + ",'" + barcode?.Replace("'", "''") + "'," + productId.ToString() + " )";
            return query;
        }

        /// <summary>
        /// Insert Query for StockLedger
        /// </summary>
        public string InsertFStockLedger(FStockLedgerColumns slValues)
        {
            // Writes seven columns in a fixed order. OutputQty and TabId are taken from slValues;
            // the callers in this file leave both at whatever FStockLedgerColumns(0) sets.
            var query = "Insert into dbo." + FTables.tbLandevelStockLedger.ToString() + " (" + FTableColumns.TransId.ToString() + "," + FTableColumns.RNo.ToString() + "," + FTableColumns.PRNo.ToString() + "," + FTableColumns.BarcodeId.ToString() + "," + FTableColumns.InputQty.ToString() + "," + FTableColumns.OutputQty.ToString() + "," + FTableColumns.TabId.ToString() + ") values( " + slValues.TransId.ToString() + "," + slValues.RNo.ToString() + " ," + slValues.PRNo.ToString() + "," + slValues.BarcodeId.ToString() + ", " + slValues.InputQty.ToString() + ", " + slValues.OutputQty.ToString() + ", " + slValues.TabId.ToString() + ")";
            return query;
        }

        /// <summary>
        /// Update Composite Barcode DataRowWiseInDataBase
        /// </summary>
        private string UpdateCompositeBarcodeDataRowWiseInDataBase(FTransDynamicData rowData, int refRno, Int32 cRNo, long transId)
        {
            // Each item in the CompBarcodeList becomes an outgoing ledger row: InputQty 0,
            // OutputQty 1, TabId 0. Each row also carries the given PRNo and CRNo, and RNo is its
            // 1-based position in the list.
            System.Text.StringBuilder insertQuery = new System.Text.StringBuilder();
            if (rowData.GetTValue(FCols.CompBarcodeList.ToString()) != null &&
                rowData.GetTValue(FCols.CompBarcodeList.ToString()) is List<CommonMstData>)
            {
                var barcodeList = rowData.GetTValue(FCols.CompBarcodeList.ToString()) as List<CommonMstData>;
                // A missing, non-list or empty CompBarcodeList gives an empty string.
                if (barcodeList != null && barcodeList.Count > 0)
                {
                    for (int loop = 0; loop < barcodeList.Count(); loop++)
                    {
                        var RNo = loop + 1;
                        insertQuery.AppendLine("Insert into dbo." + FTables.tbLandevelStockLedger.ToString() + " (TransId,RNo,PRNo,CRNo,BarcodeId,InputQty,OutputQty,TabId) values(" + transId.ToString() + "," + RNo.ToString() + "," + refRno.ToString() + "," + cRNo.ToString() + "," + barcodeList[loop].Id.ToString() + ",0,1,0)");
                    }
                }
            }
            return insertQuery.ToString();
        }

        /// <summary>
        /// Update SerialNo Qty In DataBase
        /// </summary>
        private string UpdateSerialNoQtyInDataBase(FTransDynamicData rowData, int refRno, long transId)
        {
            // Same outgoing rows as the composite version, but without a CRNo column. A missing or
            // non-list value leaves the list empty, and the method returns an empty string.
            System.Text.StringBuilder insertQuery = new System.Text.StringBuilder();
            List<CommonMstData> barcodeList = new List<CommonMstData>();
            if (rowData.GetTValue(FCols.CompBarcodeList.ToString()) != null &&
                rowData.GetTValue(FCols.CompBarcodeList.ToString()) is List<CommonMstData>)
            {
                 barcodeList = rowData.GetTValue(FCols.CompBarcodeList.ToString()) as List<CommonMstData>;

            }
            for (int loop = 0; loop < barcodeList.Count(); loop++)
            {
                var RNo = loop + 1;
                insertQuery.AppendLine("Insert into dbo." + FTables.tbLandevelStockLedger.ToString() + " (TransId,RNo,PRNo,BarcodeId,InputQty,OutputQty,TabId) values(" + transId.ToString() + "," + RNo.ToString() + "," + refRno.ToString() + ","  + barcodeList[loop].Id.ToString() + ",0,1,0)");
            }
            return insertQuery.ToString();
        }
    }
}
