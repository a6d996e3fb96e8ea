/*
 * Implements a barcode purchase voucher screen on top of QuaveNiaPurchaseMasterTransaction. The
 * constructor builds one functionality list, which every save, update and delete query here uses.
 * Save and print validate, run the generated query, treat an empty result as success, and then
 * clear the form. Update and update-print also need an edit id above zero, and they refresh
 * instead of clearing. The AddProducts header button reads From Size, To Size and Total Qty, loads
 * the sizes lying between them in sequence, and opens a dialog. Each positive size quantity in
 * that dialog's grid becomes a new body row, and the bill is then recalculated.
 */
using System;
using System.Linq;
using System.Text;
using System.Windows.Input;
using System.Collections.Generic;
using LandevelDesigner = ZendaVan.LandevelDesigner;
using TalleTor.Constants;
using TalleTor.DataModel;
using GarlaRex.Helpers;
using GarlaRex.Rules;
using TalleTor.LandevelDesigner;
using TalleTor.LandevelEnums;
using TalleTor.Helpers;
using FTransDynamicData = GarlaRex.Rules.FTransDynamicData;
using FC = ZendaVan.BriroRen.Helpers.FColumnNames;
using FTabs = ZendaVan.BriroRen.Helpers.FTabs;
using GarlaRex.ControlFactory;
using System.Data;

namespace Landevel.QuaveNia.Transactions
{
    public class QuaveNiaBarcodePurchaseVouchersUC : QuaveNiaPurchaseMasterTransaction
    {
        /// <summary>
        /// Design-supplied functionality rows come first, followed by any rows from the
        /// configuration. The list is passed to the save query builder, to PrepareUpdateQuery and
        /// to DeleteTransactionProcess.
        /// </summary>
        List<ScreenLevelFunctionalityData> screenFunctionalityList;

        public QuaveNiaBarcodePurchaseVouchersUC(LandevelMenuItemData fmData)
            : base(fmData)
        {
            FMData = fmData;

            // Reads _configData after the base constructor has run. The configuration list may be
            // null, so it is appended only when present.
            screenFunctionalityList = new PVBarcodeDesign(this).Functionality(_configData);

            if (_configData.screenFunctionalityList != null)
                screenFunctionalityList.AddRange(_configData.screenFunctionalityList);

            // KeyboardNavigationMode.None stops the Tab key from moving focus through the tab
            // control's children.
            KeyboardNavigation.SetTabNavigation(_configData.tabControl, KeyboardNavigationMode.None);
        }

        #region Screen Initial Values

        public override void BaseTransaction_Loaded(object sender, System.Windows.RoutedEventArgs e)
        {
            base.BaseTransaction_Loaded(sender, e);
        }

        #region FMData

        public override LandevelMenuItemData FMData
        {
            get { return base.FMData; }
            set { base.FMData = value; }
        }

        #endregion

        #endregion

        #region Transaction Validation

        /// <summary>
        /// There are no screen-specific checks here, so the result is exactly what the base
        /// validation returns.
        /// </summary>
        public override bool ValidTransaction()
        {
            if (base.ValidTransaction())
            {
                return true;
            }

            return false;
        }

        #endregion

        #region OperativeMethods

        /// <summary>
        /// Returns 1 whether or not the save succeeded. The form is cleared only on success, so a
        /// failed save keeps the entered values.
        /// </summary>
        public override int SaveTransaction()
        {
            if (SaveProcess())
            {
                TransClearProcess();
            }

            return 1;
        }

        public override string SavingTransaction()
        {
            string finalQuery = _viewModel.GetFTransCommonQuery(_configData, FMData, this.screenFunctionalityList);

            // The query runs only when the transaction id passes CheckTransId. Otherwise an error
            // text is returned, and SaveProcess treats it as a failed save.
            if (_fdh.CheckTransId(_viewModel._transId))
            {
                StringBuilder qsb = new StringBuilder();
                BFD inventoryBfd = _fdh.GetBFD(FTabs.BodyDtl.ToString(), _configData);

                qsb.AppendLine(finalQuery);

                // A null or empty result counts as success in SaveProcess. Any other returned text
                // is treated as a database error.
                string output = new GetDataBaseResultHelper().ExecuteQueryFromDB(qsb.ToString());

                return output;

            }

            return "Invalid transaction id.";
        }

        /// <summary>
        /// Returns true only when validation passes and the executed query returns null or empty
        /// text. Any other text, including the invalid-id message, shows one generic error. Failed
        /// validation returns false without a message here.
        /// </summary>
        public bool SaveProcess()
        {
            if (ValidTransaction())
            {
                string output = SavingTransaction();

                if (string.IsNullOrEmpty(output))
                {
                    _viewModel.GetMsgAfterSave(_configData, FMData);
                    return true;
                }
                else
                {
                    new CustomMessageBox(MessageType.Error, "Please check the entered values.").ShowDialog();
                }
            }

            return false;
        }

        /// <summary>
        /// Printing uses the configuration as it stood when saved, before TransClearProcess wipes
        /// it. The method returns true even when the save fails and nothing prints.
        /// </summary>
        public override bool PrintTransaction()
        {
            if (SaveProcess())
            {
                LandevelDesigner.LandevelTransPrintProcess fTransPrintProcess = new LandevelDesigner.LandevelTransPrintProcess();

                fTransPrintProcess.PrintTransactionProcess(this.FMData, _configData, 1);
                TransClearProcess();
            }

            return true;
        }

        /// <summary>
        /// Returns 0 in every case. Refreshing happens only after a successful update.
        /// </summary>
        public override int UpdateTransaction()
        {
            if (UpdateProcess())
            {
                RefreshTransaction();
            }

            return 0;
        }

        /// <summary>
        /// An edit id of zero or less means no stored voucher is loaded, so the method returns
        /// false silently. Success follows the same rule as saving: the update query must return
        /// null or empty text.
        /// </summary>
        private bool UpdateProcess()
        {
            if (this._EditTransId > 0)
            {
                if (ValidTransaction())
                {
                    var editProcess = new LandevelTransEditProcess();
                    string updateQuery = editProcess.PrepareUpdateQuery(_configData, this._EditTransId,
                                                                        screenFunctionalityList, FMData);

                    string output = new GetDataBaseResultHelper().ExecuteQueryFromDB(updateQuery);

                    if (string.IsNullOrEmpty(output))
                    {
                        _viewModel.GetMsgAfterUpdate(_configData, FMData);
                        return true;
                    }
                    else
                    {
                        new CustomMessageBox(MessageType.Error, "Please check the entered values.").ShowDialog();
                    }
                }
            }

            return false;
        }

        /// <summary>
        /// Prints after a successful update but before the refresh, so the printout reflects the
        /// updated values.
        /// </summary>
        public override int UpdatePrintTransaction()
        {
            if (UpdateProcess())
            {
                LandevelDesigner.LandevelTransPrintProcess fTransPrintProcess = new LandevelDesigner.LandevelTransPrintProcess();

                //Print Transaction Process
                fTransPrintProcess.PrintTransactionProcess(this.FMData, _configData, 1);
                RefreshTransaction();
            }

            return 0;
        }
        #endregion

        /// <summary>
        /// Returns 0 whatever DeleteTransactionProcess reports.
        /// </summary>
        public override int DeleteTransaction()
        {
            if (DeleteTransactionProcess(screenFunctionalityList) == 1)
            {
            }

            return 0;
        }

        /// <summary>
        /// Only header columns (those whose address starts with "H") named AddProducts are handled
        /// here. Every call, handled or not, then goes on to the base, which receives the header
        /// data in place of rowData.
        /// </summary>
        public override int ButtonProcess(object sender, TalleTor.DataModel.TransColumnPropertiesData columnData, GarlaRex.Rules.FTransDynamicData rowData)
        {
            if (columnData != null)
            {
                BFD inventoryBfd = new TalleTor.LandevelDesigner.LandevelDesignerHelper().GetBFD(FTabs.Footer.ToString(), _configData);

                if (columnData.Address.StartsWith("H"))
                {
                    switch (columnData.ColumnName)
                    {
                        case "AddProducts":
                            {
                                this.AddProductsButtonProcess();

                                BFD bodyBfd = _fdh.GetBFD(FTabs.BodyDtl.ToString(), _configData);
                                // Bill totals are recalculated from the main body grid after the
                                // add-products step, even when no rows were added.
                                new QuaveNiaCalculationHelper().CalculateBillValue(bodyBfd, _configData);
                            }
                            break;
                        default:
                            break;
                    }
                }
            }

            return base.ButtonProcess(sender, columnData, _configData._headerData);
        }

        /// <summary>
        /// Looks up the sequence numbers of both size ids and returns every size whose sequence
        /// lies between them, inclusive. For example, sequences 3 and 6 give sizes 3, 4, 5 and 6.
        /// If the from-sequence is greater than the to-sequence, or either id has no sequence row,
        /// the comparison matches nothing and an empty list comes back. No ORDER BY is used, so the
        /// list keeps the database's row order.
        /// </summary>
        private List<CommonMstData> GetSizesBySequence(long fromSizeId, long toSizeId)
        {
            List<CommonMstData> commonMstResultData = new List<CommonMstData>();

            string query = " declare @fromSequence int" +
                         " declare @toSequence int" +
                         " Begin set @fromSequence=(select Sequence from dbo.MstSizeSequence  where MstId=" + fromSizeId + ") " +
                         " set @toSequence=(select Sequence from dbo.MstSizeSequence  where MstId=" + toSizeId + ")" +
                         " select MstId,Sequence, dbo.MstName(MstId) as Name from dbo.MstSizeSequence " +
                         " where Sequence >= @fromSequence and Sequence <= @toSequence" +
                         " end";

            DataTable barcodeValuesTable = new GetDataBaseResultHelper().GetDataTableByQuery(query);

            // A null or empty table yields an empty list, not null. Callers can therefore filter
            // it without a null check.
            if (barcodeValuesTable != null && barcodeValuesTable.Rows.Count > 0)
            {
                for (int f = 0; f < barcodeValuesTable.Rows.Count; f++)
                {
                    CommonMstData commonMstData = new CommonMstData();
                    commonMstData.Name = barcodeValuesTable.Rows[f]["Name"].ToString();
                    commonMstData.Id = Convert.ToInt64(barcodeValuesTable.Rows[f]["MstId"]);
                    commonMstResultData.Add(commonMstData);
                }
            }


            return commonMstResultData;
        }

        /// <summary>
        /// Checks From Size, then To Size, then quantity. The first one missing shows its message
        /// and stops. A quantity of zero or less is rejected before any database lookup.
        /// </summary>
        private void AddProductsButtonProcess()
        {
            long fromSizeId = _configData._headerData.GetCMDTValue(QuaveNiaColNames.FromSize.ToString()).Id;
            if (fromSizeId > 0)
            {
                long toSizeId = _configData._headerData.GetCMDTValue(QuaveNiaColNames.ToSize.ToString()).Id;

                if (toSizeId > 0)
                {
                    decimal qty = this._configData._headerData.GetDecimalTValue(QuaveNiaColNames.TotalQty.ToString());
                    if (qty > 0)
                    {
                        this.AddProductsSizesWiseToBody(fromSizeId, toSizeId, qty);

                        TalleTor.LandevelDesigner.LandevelDesignerHelper landevelDesignerHelper = new TalleTor.LandevelDesigner.LandevelDesignerHelper();
                        // Header clearing runs once a positive quantity reaches the dialog step,
                        // whether or not the user confirmed the dialog.
                        landevelDesignerHelper.HeaderClearProcessByAddress(this._configData, FTabs.Body.ToString());
                    }
                    else
                    {
                        new CustomMessageBox(MessageType.Information, "Qty should not be less than One.").ShowDialog();
                    }
                }
                else
                {
                    new CustomMessageBox(MessageType.Information, "Please select To Size.").ShowDialog();
                }
            }
            else
            {
                new CustomMessageBox(MessageType.Information, "Please select From Size.").ShowDialog();
            }
        }

        /// <summary>
        /// Opens the dialog with the header data, quantity, size range and the main body's column
        /// definitions, and disposes it afterwards. Rows are copied only when OK was clicked and
        /// the dialog's configuration holds a body layout.
        /// </summary>
        private void AddProductsSizesWiseToBody(long fromSizeId, long toSizeId, decimal qty)
        {
            BFD bodyBfd = _fdh.GetBFD(FTabs.BodyDtl.ToString(), _configData);
            List<CommonMstData> listOfCommonMstData = this.GetSizesBySequence(fromSizeId, toSizeId);

            using (ZendaVan.FusilDesigner.FBarcodeAddProductsUC barcodeProductAddView = new ZendaVan.FusilDesigner.FBarcodeAddProductsUC(this._configData._headerData, qty, listOfCommonMstData, bodyBfd.bodyColsList))
            {
                if (barcodeProductAddView.cwin.OKClicked)
                {
                    if (barcodeProductAddView._configData.BfdList != null)
                    {
                        BFD proBfd = _fdh.GetBFD(FTabs.BodyDtl.ToString(), barcodeProductAddView._configData);

                        if (proBfd.bodyColsList.Count > 0)
                        {
                            // Visits every dialog row against every column, so one row with
                            // several positive size columns produces several body rows.
                            for (int r = 0; r < proBfd.dgBody._bodyDataSource.Count; r++)
                            {
                                for (int c = 0; c < proBfd.bodyColsList.Count(); c++)
                                {
                                    decimal availableQty = 0m;
                                    string sizeName = string.Empty;

                                    // A column named like Size<name>Id carries one size. Any other
                                    // column leaves sizeName empty and is skipped.
                                    if (proBfd.bodyColsList[c].ColumnName.StartsWith("Size") && proBfd.bodyColsList[c].ColumnName.EndsWith("Id"))
                                    {
                                        sizeName = proBfd.bodyColsList[c].ColumnName.Remove(0, 4);
                                        // For "SizeXLId", removing four leading characters gives
                                        // "XLId", and removing the last two gives "XL". A plain
                                        // "SizeId" column reduces to an empty name and is skipped.
                                        sizeName = sizeName.Remove(sizeName.Length - 2, 2);
                                    }

                                    if (!string.IsNullOrEmpty(sizeName))
                                    {
                                        // The match is exact and case-sensitive against the sizes
                                        // in the selected range. A size column outside that range
                                        // keeps availableQty at zero, so it adds no row.
                                        List<CommonMstData> selectedSizes = listOfCommonMstData.Where(x => x.Name.Equals(sizeName)).ToList();

                                        if (selectedSizes.Count > 0)
                                        {
                                            // Reads the decimal value stored under that same
                                            // Size<name>Id column, which holds the quantity
                                            // entered for the size.
                                            availableQty = proBfd.dgBody._bodyDataSource[r].GetDecimalTValue("Size" + selectedSizes[0].Name + "Id");
                                        }

                                        if (availableQty > 0)
                                        {
                                            FV2DesignerHelper h2DesignerHelper = new FV2DesignerHelper();
                                            var dict = new FIDevExpHelper().GetBodyDict(bodyBfd);
                                            // Starts from the default values for the main body's
                                            // columns. Only keys that exist there are copied from
                                            // the dialog row; all other keys are dropped.
                                            FTransDynamicData ftdm = new FTransDynamicData(h2DesignerHelper.GetDefaultDictionary(dict));

                                            for (int s = 0; s < proBfd.dgBody._bodyDataSource[r]._MyDict.Count; s++)
                                            {
                                                var v = proBfd.dgBody._bodyDataSource[r]._MyDict.ElementAt(s);
                                                if (ftdm._MyDict.ContainsKey(v.Key))
                                                {
                                                    // Quantity is replaced by the size's quantity. For a
                                                    // row with SizeS=2, SizeM=0 and SizeL=5, two rows
                                                    // are added, with quantities 2 and 5.
                                                    if (v.Key.Equals(FC.Quantity.ToString()))
                                                        ftdm.AssignKeyValue(FC.Quantity.ToString(), availableQty);
                                                    else
                                                        ftdm.AssignKeyValue(v.Key, proBfd.dgBody._bodyDataSource[r].GetTValue(v.Key));
                                                }
                                            }
                                            // Stores the whole matched CommonMstData object under
                                            // ProductSizeId, not just its id. With duplicate
                                            // names, the first match is used.
                                            ftdm.AssignKeyValue(FC.ProductSizeId.ToString(), selectedSizes[0]);

                                            // Each new row is calculated against the header data
                                            // before it joins the grid, so it enters with computed
                                            // values.
                                            new QuaveNiaCalculationHelper().QuaveNiaCalculations(ftdm, this._configData._headerData, false, true, true, false);

                                            _dexph.AddItemsToSource(bodyBfd, ftdm);
                                        }


                                    }
                                }
                            }
                        }
                    }
                }
            }
        }
    }
}
