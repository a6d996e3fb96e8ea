using System.Collections.Generic;
using System.Text;
using System.Windows.Input;
using GarlaRex.Helpers;
using GarlaRex.ControlFactory;
using GarlaRex.Rules;
using TalleTor.Constants;
using TalleTor.LandevelDesigner;
using TalleTor.LandevelEnums;
using TalleTor.Helpers;
using ZendaVan.BriroRen;
using ZendaVan.LandevelDesigner;

namespace TalvaTec.Transactions.Inventory
{
    /// <summary>
    /// Jewellery stock transfer entry (menu 9404), on the stock transfer design: save, update and
    /// delete send the voucher query with the stock update query in one batch, as the sales order
    /// screen does.
    /// </summary>
    internal class JwlStockTransfersUC : JwlSalesMasterTransaction
    {
        List<ScreenLevelFunctionalityData> screenFunctionalityList;
        public JwlStockTransfersUC(LandevelMenuItemData fmData) : base(fmData)
        {
            this.FMData = fmData;
            screenFunctionalityList = new TalvaTec.Transactions.InfinityJwlDesigns.JwlSTDesign(this).Functionality(_configData);
            if (_configData.screenFunctionalityList != null)
                screenFunctionalityList.AddRange(_configData.screenFunctionalityList);
            _configData.tabControl.SetValue(KeyboardNavigation.TabNavigationProperty, KeyboardNavigationMode.None);
        }

        public override int SaveTransaction()
        {
            if (this.ValidTransaction())
            {
                string result = this.SavingTransaction();
                if (result != null && string.IsNullOrEmpty(result))
                {
                    this._viewModel.GetMsgAfterSave(this._configData, FMData);
                    this.TransClearProcess();
                }
                else new CustomMessageBox(MessageType.error, "Please check the entered values.").ShowDialog();
            }
            return 1;
        }

        public override string SavingTransaction()
        {
            string query = this._viewModel.GetFTransCommonQuery(this._configData, FMData, screenFunctionalityList);
            if (this._fdh.CheckTransId(this._viewModel._transId))
            {
                StringBuilder sb = new StringBuilder();
                sb.AppendLine(query);
                sb.AppendLine(new JwlCurrentStockHelper().JwlCurrentStockUpdationQuery(this._viewModel._transId));
                return new GetDataBaseResultHelper().ExecuteQueryFromDB(sb.ToString());
            }
            return null;
        }

        public override int UpdateTransaction()
        {
            if (_configData._editTransDetails._EditTransId > 0 && this.ValidTransaction())
            {
                StringBuilder sb = new StringBuilder();
                sb.AppendLine(new JwlCurrentStockHelper().JwlStockLedgerBackupBeforeEdit(_configData._editTransDetails._EditTransId));
                sb.AppendLine(new LandevelTransEditProcess().FPrepareUpdateQuery(this._configData, this._configData._editTransDetails._EditTransId, this.screenFunctionalityList, FMData));
                sb.AppendLine(new JwlCurrentStockHelper().JwlCurrentStockUpdationQueryInEdit(_configData._editTransDetails._EditTransId));
                if (string.IsNullOrEmpty(new GetDataBaseResultHelper().ExecuteQueryFromDB(sb.ToString())))
                {
                    this._viewModel.GetMsgAfterUpdate(this._configData, FMData);
                    this.RefreshTransaction();
                }
                else new CustomMessageBox(MessageType.error, "Please check the entered values.").ShowDialog();
            }
            return 0;
        }

        public override int DeleteTransaction(bool showWindow)
        {
            return this.DeleteTransactionProcess(screenFunctionalityList, showWindow);
        }
    }
}
