/*
 * Records a gold rate per metal type on a transaction screen built on the sales master transaction
 * base. The constructor collects the screen functionality list, then fills the Body1 grid with
 * previously assigned rates and copies the first row into the header. Saving validates, then
 * checks for an existing record matching the header. If one exists, it stores that record's
 * transaction id and voucher fields in the shared `_configData` and offers an update instead. The
 * update, print and delete paths all rely on that shared `_configData` and `_viewModel` state.
 */
namespace TalvaTec.Transactions
{
    using GarlaRex.Helpers;
    using GarlaRex.Rules;
    using TalleTor.Constants;
    using TalleTor.DataModel;
    using TalleTor.FusilEnums;
    using TalleTor.Helpers;
    using ZendaVan.FusilDesigner;
    using ZendaVan.BriroRen.Helpers;
    using System.Collections.Generic;
    using System.Collections.ObjectModel;
    using System.Text;
    using System.Windows;
    using System.Windows.Input;
    using ZendaVan.BriroRen.TransHelper;
    using GarlaRex;
    using GarlaRex.ControlFactory;
    using System.Data;
    using System;
    using TalleTor.LandevelEnums;

    public class GoldRateAssignUC : JwlSalesMasterTransaction
    {
        /// <summary>
        /// Passed to the common save query, the update query builder and the delete mechanism, so
        /// all three see the same functionality set.
        /// </summary>
        private List<ScreenLevelFunctionalityData> screenFunctionalityList;

        public GoldRateAssignUC(FusilMenuItemData fmData)
          : base(fmData)
        {
            this.FMData = fmData;
            GoldRateAssignDesign goldRateAssignDesign = new GoldRateAssignDesign((object)this);
            // The designer's `Functionality` returns an empty list, so any entries here come from
            // the configuration list appended next.
            this.screenFunctionalityList = goldRateAssignDesign.Functionality(this._configData);
            if (this._configData.screenFunctionalityList != null)
                this.screenFunctionalityList.AddRange((IEnumerable<ScreenLevelFunctionalityData>)this._configData.screenFunctionalityList);
            this.GetExistingData();
            // Stops Tab from moving focus between the tab control's pages.
            KeyboardNavigation.SetTabNavigation((DependencyObject)this._configData.tabControl, KeyboardNavigationMode.None);
        }

        public override void BaseTransaction_Loaded(object sender, RoutedEventArgs e)
        {
            base.BaseTransaction_Loaded(sender, e);
        }

        private void GetExistingData()
        {
            FTabs itab = FTabs.Body1;
            // Resolves the body definition for the Body1 grid, where the existing rates are
            // listed.
            BFD b = new FusilDesignerHelper().GetBFD(itab.ToString(), this._configData);
            string query = new JwlTransHelper().GetAssignedGoldRatesListQuery(this._configData._headerData);
            DataTable itemDT = new GetDataBaseResultHelper().GetDataTableByQuery(query);
            // With no rows returned, the grid stays empty and the header's last-rate fields are
            // left unset.
            if (itemDT != null && itemDT.Rows.Count > 0)
            {
                for (int i = 0; i < itemDT.Rows.Count; i++)
                {
                    // Each row starts from the body's default column dictionary, gets an `SNo` of
                    // 0, and then takes every result column by its column name.
                    FTransDynamicData newdata = new FTransDynamicData(new FV2DesignerHelper().GetDefaultDictionary(this._dexph.GetBodyDict(b)));
                    newdata.AddMemberToDict(FCols.SNo.ToString(), FDataTypes.longT.ToString(), 0);
                    for (int j = 0; j < itemDT.Columns.Count; j++)
                    {
                        DataColumn col = itemDT.Columns[j];
                        newdata.AssignKeyValue(col.ColumnName, itemDT.Rows[i][col]);
                    }
                    this._dexph.AddItemsToSource(b, newdata);
                }

                ObservableCollection<FTransDynamicData> ftransdata = this._dexph.GetBodyDataSource(b);
                // Only the first row feeds the header, so which rate shows as the last one depends
                // on the order the query returns.
                if (ftransdata != null && ftransdata.Count > 0)
                {
                    this._configData._headerData.AssignKeyValue(JwlColNames.LastDate.ToString(), ftransdata[0].GetDateTimeTValue(FCols.TDocDate.ToString()));
                    this._configData._headerData.AssignKeyValue(JwlColNames.LastAssignedGoldRate.ToString(), ftransdata[0].GetDecimalTValue(JwlColNames.GoldRate.ToString()));
                    this._configData._headerData.AssignKeyValue(JwlColNames.HMetalTypeId.ToString(), ftransdata[0].GetCMDTValue(JwlColNames.MetalTypeId.ToString()));
                }
            }
        }

        public override FusilMenuItemData FMData
        {
            get
            {
                return base.FMData;
            }
            set
            {
                base.FMData = value;
            }
        }

        /// <summary>
        /// Adds no screen-specific checks and returns the base result unchanged.
        /// </summary>
        public override bool ValidTransaction()
        {
            if (base.ValidTransaction())
                return true;
            else
                return false;
        }

        /// <summary>
        /// Returns true when no matching record exists, so a plain save can go ahead. On a match it
        /// returns false and stores the row's ids in the config data. For example, a row with
        /// TransId 42 sets `_EditTransId` to 42, which lets `UpdateProcess` pass its check.
        /// </summary>
        private bool SameDateSavingValidation()
        {
            string query = new JwlTransHelper().GetGoldRateSaveOrUpdateValidationQuery(this._configData._headerData);
            DataTable queryDT = new GetDataBaseResultHelper().GetDataTableByQuery(query);
            if (queryDT != null && queryDT.Rows.Count > 0)
            {
                // Reads only the first matching row.
                this._configData._editTransDetails._EditTransId = Convert.ToInt64(queryDT.Rows[0]["TransId"]);
                this._configData._headerData.AddMemberToDict("VoucherSeriesNo", FDataTypes.stringT.ToString(), queryDT.Rows[0]["VSNo"]);
                this._configData._headerData.AddMemberToDict("VoucherSeries", FDataTypes.stringT.ToString(), queryDT.Rows[0]["VS"]);
                this._configData._headerData.AddMemberToDict("VoucherNo", FDataTypes.stringT.ToString(), queryDT.Rows[0]["VN"]);
                return false;
            }
            else
                return true;

        }

        public override int SaveTransaction()
        {
            // Returns 1 whether or not the save succeeded, so callers cannot tell the outcome from
            // the value.
            if (this.SaveProcess())
                this.RefreshTransaction();
            return 1;
        }

        public bool SaveProcess()
        {
            if (this.ValidTransaction())
            {
                if (SameDateSavingValidation())
                {
                    string str = this.SavingTransaction();
                    // An empty string means success. A null result, returned when the transaction
                    // id check fails, falls through to the error message.
                    if (str != null && string.IsNullOrEmpty(str))
                    {
                        this._viewModel.GetMsgAfterSave(this._configData, this.FMData);
                        return true;
                    }
                    new CustomMessageBox(MessageType.Error, "Please check the entered values.").ShowDialog();
                }
                else
                {
                    // If the user answers Yes, the existing record is updated and refreshed inside
                    // `UpdateTransaction`. The method still returns false, so callers do not
                    // refresh or print a second time.
                    if (new TransHelpers().MessageBox(MessageType.Confirmation, ("Rate alreay assigned to '" + this._configData._headerData.GetCMDTValue(JwlColNames.MetalTypeId.ToString()).Name + "' on '" + this._configData._headerData.GetDateTimeTValue(FCols.TDocDate.ToString()).ToString("dd-MM-yyy") + "'. \nAre you want to update the new rate?"), "Yes", "No"))
                    {
                        UpdateTransaction();
                    }
                    else
                        return false;


                }
            }

            // Also reached when `ValidTransaction` fails or the insert returns an error, with no
            // message shown for a failed validation.
            return false;
        }

        public override string SavingTransaction()
        {
            string transCommonQuery = this._viewModel.GetFTransCommonQuery(this._configData, this.FMData, this.screenFunctionalityList);
            // The save runs only if `_viewModel._transId` passes the helper's check; otherwise
            // null is returned and nothing is written.
            if (this._fdh.CheckTransId(this._viewModel._transId))
            {
                StringBuilder stringBuilder = new StringBuilder();
                stringBuilder.AppendLine(transCommonQuery);
                return new GetDataBaseResultHelper().ExecuteQueryFromDB(stringBuilder.ToString());
            }
            return null;
        }

        public override int UpdateTransaction()
        {
            if (this.UpdateProcess())
                this.RefreshTransaction();
            return 0;
        }

        private bool UpdateProcess()
        {
            // Requires an edit id greater than zero, which `SameDateSavingValidation` sets when it
            // finds an existing record; otherwise nothing happens and false is returned.
            if (this._configData._editTransDetails._EditTransId > 0L)
            {
                if (this.ValidTransaction())
                {
                    StringBuilder stringBuilder = new StringBuilder();
                    // Builds the update for the stored edit id using the same functionality list
                    // as the save.
                    stringBuilder.AppendLine(new FusilTransEditProcess().FPrepareUpdateQuery(this._configData, this._configData._editTransDetails._EditTransId, this.screenFunctionalityList, this.FMData));
                    string str = new GetDataBaseResultHelper().ExecuteQueryFromDB(stringBuilder.ToString());
                    if (string.IsNullOrEmpty(str))
                    {
                        this._viewModel.GetMsgAfterUpdate(this._configData, this.FMData);
                        return true;
                    }
                    new CustomMessageBox(MessageType.Error, "Please check the entered values.").ShowDialog();
                }
            }
            return false;
        }

        public override int UpdatePrintTransaction()
        {
            if (this.UpdateProcess())
            {
                // Prints with mode 1, the same mode used after a fresh save; reprint uses 2.
                new FusilTransPrintProcess().PrintTransactionProcess(this.FMData, this._configData, 1);
                this.RefreshTransaction();
            }
            return 0;
        }

        public override bool PrintTransaction()
        {
            // Prints only after a successful save, yet always returns true.
            if (this.SaveProcess())
            {
                new FusilTransPrintProcess().PrintTransactionProcess(this.FMData, this._configData, 1);
                this.RefreshTransaction();
            }
            return true;
        }

        public override bool ReprintTransaction(bool showWindow)
        {
            long num = new TransReprintProcess().ReprintTransactionProcess(this.FMData, this._configData, (FusilBaseTrans)this, showWindow);
            // A positive value from the reprint process is required before printing and
            // refreshing.
            if (num > 0L)
            {
                new FusilTransPrintProcess().PrintTransactionProcess(this.FMData, this._configData, 2);
                this.RefreshTransaction();
            }
            return true;
        }

        public override int DeleteTransaction(bool showWindow)
        {
            // Passes the field list explicitly so the override below receives the same set the
            // save used.
            this.DeleteTransactionProcess(this.screenFunctionalityList, showWindow);
            return 0;
        }

        public override int DeleteTransactionProcess(List<ScreenLevelFunctionalityData> screenFunctionalityList, bool showWindow)
        {
            // Only the JwlGoldRates table is named for deletion.
            string[] strArray = new string[1]
            {
          FTables.JwlGoldRates.ToString()
            };
            FTransDeleteHelper ftransDeleteHelper = new FTransDeleteHelper();
            // Opens the delete prompt keyed by the header's document date and writes the chosen id
            // into `_viewModel._transId` through `out`.
            V2DeleteTransWindow deleteTransWindow = ftransDeleteHelper.DeleteTransactionProcess(this._configData._headerData.GetStringTValue(FCols.TDocDate.ToString()).ToString(), this.FMData, out this._viewModel._transId, showWindow);
            // When no id was chosen (zero or less), nothing is deleted and 0 is returned;
            // otherwise the voucher series and number from the prompt go to the delete mechanism.
            return this._viewModel._transId > 0L ? ftransDeleteHelper.DeleteMechanism((FusilBaseTrans)this, strArray, this._configData, this._viewModel._transId, deleteTransWindow.VoucherSeries, deleteTransWindow.VoucherNo, this.FMData, this._configData._headerData.GetStringTValue(FCols.TDocDate.ToString()).ToString(), screenFunctionalityList, string.Empty, showWindow) : 0;
        }
    }
}
