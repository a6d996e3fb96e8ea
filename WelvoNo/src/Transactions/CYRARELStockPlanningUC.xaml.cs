using GarlaRex;
using GarlaRex.ControlFactory;
using GarlaRex.Helpers;
using GarlaRex.Rules;
using TalleTor.Constants;
using TalleTor.DataModel;
using TalleTor.FusilEnums;
using TalleTor.Helpers;
using ZendaVan.FusilDesigner;
using ZendaVan.BriroRen;
using ZendaVan.BriroRen.Helpers;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using System.Windows.Input;
using MessageType = TalleTor.LandevelEnums.MessageType;

namespace WelvoNo.Transactions
{
    public class CYRARELStockPlanningUC : CYRARELPurchaseMasterTransaction
    {
        List<ScreenLevelFunctionalityData> screenFunctionalityList;

        public CYRARELStockPlanningUC(TalleTor.Constants.LandevelMenuItemData fmData)
            : base(fmData)
        {
            FMData = fmData;

            // The screen's own design list comes first, and any configured functionality is
            // appended after it, so both sets go to the save, update and delete queries.
            screenFunctionalityList = new RGFSPDesign(this).Functionality(_configData);

            if (_configData.screenFunctionalityList != null)
                screenFunctionalityList.AddRange(_configData.screenFunctionalityList);

            // Turns off Tab cycling on the header tab control for this screen.
            KeyboardNavigation.SetTabNavigation(_configData.tabControl, KeyboardNavigationMode.None);
        }
        public override void BaseTransaction_Loaded(object sender, RoutedEventArgs e)
        {
            base.BaseTransaction_Loaded(sender, e);
        }
        public override FusilMenuItemData FMData
        {
            get { return base.FMData; }
            set
            {
                base.FMData = value;
            }
        }
        public override bool ValidTransaction()
        {
            if (base.ValidTransaction())
            {
                return true;
            }
            else return false;
        }
        /// <summary>
        /// Always returns 1, whether or not the save went through; the outcome is shown to the user
        /// in message boxes instead.
        /// </summary>
        public override int SaveTransaction()
        {   
            if (SaveProcess())
            {     
                RefreshTransaction();
            }
            return 1; 
        }

        /// <summary>
        /// Returns an error text when the transaction id check fails, and otherwise returns the
        /// database result text. SaveProcess counts a null or empty result as a successful save.
        /// </summary>
        public override string SavingTransaction()
        {
            string transCommonQuery = _viewModel.GetFTransCommonQuery(_configData, FMData, screenFunctionalityList);
            // The common voucher query and the planning insert run together as one batch, and only
            // when the transaction id passes the check.
            if(_fdh.CheckTransId(_viewModel._transId))
            {
                StringBuilder sb = new StringBuilder();
                BFD _bfd = _fdh.GetBFD(FTabs.StockPlanningUC.ToString(), _configData);
                sb.AppendLine(transCommonQuery);
                sb.AppendLine(PreparingQueryForStockPlanning(_viewModel._transId));
              
                return new GetDataBaseResultHelper().ExecuteQueryFromDB(sb.ToString());
            }
            return "Invalid transaction id.";
        }
        /// <summary>
        /// Builds a single insert holding the planning header and the selected product, brand and
        /// category ids, each as comma-separated text.
        /// </summary>
        private String PreparingQueryForStockPlanning(long transId)
        {
            StringBuilder query = new StringBuilder();

            List<CommonMstData> productLevelsList = _configData._headerData.GetTValue(FCols.ProductLevels.ToString()) as List<CommonMstData>;
            List<CommonMstData> brandLevelsList = _configData._headerData.GetTValue(FCols.BrandLevels.ToString()) as List<CommonMstData>;
            List<CommonMstData> categoryLevelsList = _configData._headerData.GetTValue(FCols.CategoryLevels.ToString()) as List<CommonMstData>;

            string _productLevels = string.Empty;
            string _brandLevels = string.Empty;
            string _categoryLevels=string.Empty;

            if (productLevelsList != null && productLevelsList.Count > 0)
            {
                // When the first selected entry has Id 1, only "1" is stored and every other
                // selection is dropped. For example, ids [1,4,7] give "1", while [3,5] give "3,5".
                if (productLevelsList[0].Id == 1)
                {
                    _productLevels = productLevelsList[0].Id.ToString();
                }
                else
                {
                    for (int cnt = 0; productLevelsList.Count > cnt; cnt++)
                    {
                        // A comma follows every id except the last one, so the stored text has no
                        // trailing separator.
                        if(!(productLevelsList.Count>cnt+1))
                            _productLevels += productLevelsList[cnt].Id.ToString();
                        else _productLevels += productLevelsList[cnt].Id.ToString()+",";
                    }
                }
            }
            // Brands follow the same rule as products: a leading Id 1 stands alone, and otherwise
            // all ids are joined with commas. An empty or null list stays as an empty string.
            if (brandLevelsList != null && brandLevelsList.Count > 0)
            {
                if (brandLevelsList[0].Id == 1)
                {
                    _brandLevels = brandLevelsList[0].Id.ToString();
                }
                else
                {
                    for (int cnt = 0; brandLevelsList.Count > cnt; cnt++)
                    {
                        if(!(brandLevelsList.Count>cnt+1))
                            _brandLevels += brandLevelsList[cnt].Id.ToString();
                        else _brandLevels += brandLevelsList[cnt].Id.ToString()+",";
                    }
                }
            }
            // Categories follow the same rule as products and brands.
            if (categoryLevelsList != null && categoryLevelsList.Count > 0)
            {
                if (categoryLevelsList[0].Id == 1)
                {
                    _categoryLevels = categoryLevelsList[0].Id.ToString();
                }
                else
                {
                    for (int cnt = 0; categoryLevelsList.Count > cnt; cnt++)
                    {
                        if(!(categoryLevelsList.Count>cnt+1))
                            _categoryLevels += categoryLevelsList[cnt].Id.ToString();
                        else _categoryLevels += categoryLevelsList[cnt].Id.ToString()+",";
                    }
                }
            }            

            string _query = string.Empty;

            string _planningName = _configData._headerData.GetStringTValue(CYRARELColNames.PlanningName.ToString());
            // Doubles every single quote so that the name stays inside its SQL string literal. For
            // example, O'Neil becomes O''Neil.
            if (_planningName != null)
                _planningName = _planningName.Replace("'", "''");

            // The date is written as yyyy-MM-dd so the text does not depend on the current
            // culture. The id columns receive the strings built above, which are empty when
            // nothing was chosen at that level.
            _query = "Insert into dbo.CYRARELStockPanningData (TransId,PlanningDate,PlanningName,ProductIds,BrandIds,CategoryIds)" +
                "Values(" + transId.ToString() + ",'" + _configData._headerData.GetDateTimeTValue(CYRARELColNames.PlanningDate.ToString()).ToString("yyyy-MM-dd") + "','" +
                _planningName + "','" + _productLevels + "','" +
                _brandLevels + "','" + _categoryLevels + "')";

            return _query;
        }
        public bool SaveProcess()
        {
            // Header validation and the at-least-one-attribute rule have to pass before anything
            // is written.
            if (ValidationForSaving())
            {
                string sqlResult = SavingTransaction();
                if (string.IsNullOrEmpty(sqlResult))
                {
                    _viewModel.GetMsgAfterSave(_configData, FMData);
                    return true;
                }
                else new CustomMessageBox(MessageType.Error, "Please check the entered values.").ShowDialog();
            }

            return false;
        }
        /// <summary>
        /// Passes when the header is valid and at least one of the product, brand or category lists
        /// has an entry. If all three are null or empty, the user sees an error.
        /// </summary>
        private bool ValidationForSaving()
        {
            FusilTransValidationHelper validHelp = new FusilTransValidationHelper();

            if (validHelp.HeaderValidation(_configData, _configData._headerData))
            {
                List<CommonMstData> productLevelsList = _configData._headerData.GetTValue(FCols.ProductLevels.ToString()) as List<CommonMstData>;
                List<CommonMstData> brandLevelsList = _configData._headerData.GetTValue(FCols.BrandLevels.ToString()) as List<CommonMstData>;
                List<CommonMstData> categoryLevelsList = _configData._headerData.GetTValue(FCols.CategoryLevels.ToString()) as List<CommonMstData>;              

                if ((productLevelsList!=null && productLevelsList.Count>0) || (brandLevelsList!=null &&  brandLevelsList.Count>0) || (categoryLevelsList!=null && categoryLevelsList.Count>0))
                {
                    return true;
                }
                else
                {
                    new CustomMessageBox(MessageType.Error, "Please select atleast one attribute.").ShowDialog();
                    return false;
                }
            }
            else return false;
        }
        /// <summary>
        /// Printing always saves first. The form is cleared only after the voucher is confirmed as
        /// stored and printed. The method returns true whatever the outcome.
        /// </summary>
        public override bool PrintTransaction()
        {
            if (SaveProcess())
            {
                FusilTransPrintProcess transPrint = new FusilTransPrintProcess();

                if (_viewModel.CheckTransIdBeforePrint(_viewModel._transId, _viewModel._voucherSeries, _viewModel.voucherNo))
                {
                    transPrint.PrintTransactionProcess(FMData, _configData, 1);
                    TransClearProcess();
                }
            }

            return true;
        }
        public override int UpdateTransaction()
        {
            if (UpdateProcess())
            {
                RefreshTransaction();
            }
            return 0;
        }
        private bool UpdateProcess()
        {
            // Only applies when a voucher is loaded for editing, that is, when the edit id is
            // above zero.
            if (_configData._editTransDetails._EditTransId > 0)
            {
                if (ValidationForSaving())
                {
                    StringBuilder sqlQuery = new StringBuilder();

                    // The old planning row is deleted before the new one is inserted, which keeps
                    // one row per TransId. The delete, the common update and the insert are sent
                    // as one batch in that order.
                    sqlQuery.Append("Delete from dbo.CYRARELStockPanningData where TransId = " + _configData._editTransDetails._EditTransId);

                    FusilTransEditProcess fEdit = new FusilTransEditProcess();
                    sqlQuery.AppendLine(fEdit.FPrepareUpdateQuery(_configData, _configData._editTransDetails._EditTransId, screenFunctionalityList, FMData));
                    sqlQuery.AppendLine(PreparingQueryForStockPlanning(_configData._editTransDetails._EditTransId));

                    string sqlResult = new GetDataBaseResultHelper().ExecuteQueryFromDB(sqlQuery.ToString());
                    if (string.IsNullOrEmpty(sqlResult))
                    {
                        _viewModel.GetMsgAfterUpdate(_configData, FMData); return true;
                    }
                    else
                        new CustomMessageBox(MessageType.Error, "Please check the entered values.").ShowDialog();
                }
            }
            return false;
        }




        /// <summary>
        /// Prints only when the update succeeded, and then refreshes the screen.
        /// </summary>
        public override int UpdatePrintTransaction()
        {
            if (UpdateProcess())
            {
                FusilTransPrintProcess transPrint = new FusilTransPrintProcess();
                transPrint.PrintTransactionProcess(FMData, _configData, 1);
                RefreshTransaction();
            }
            return 0;
        } 
        public override int DeleteTransaction(bool showWindow)
        {
            DeleteTransactionProcess(screenFunctionalityList, showWindow);
            return 0;
        }
        public override int DeleteTransactionProcess(List<ScreenLevelFunctionalityData> screenFunctionalityList, bool showWindow)
        {
            string[] columnNames = null;
            FTransDeleteHelper fObj = new FTransDeleteHelper();

            // The helper writes the chosen voucher's id into _viewModel._transId. A value of zero
            // or less means no voucher was chosen, and nothing is deleted.
            V2DeleteTransWindow dWindow = fObj.DeleteTransactionProcess(_configData._headerData.GetStringTValue(FCols.TransactionNo.ToString()).ToString(), FMData, out _viewModel._transId, showWindow);
            if (_viewModel._transId > 0)
            {
                CYRARELTransHelper cyrarelObj = new CYRARELTransHelper();

                // The delete is refused once any of the voucher's barcodes have been executed.
                if (cyrarelObj.DeleteTransactionValidationForInputBarcodes(_viewModel._transId))
                {
                    StringBuilder barcodeUpdateQuery = new StringBuilder();

                    // The barcode master cleanup and the planning row removal go to
                    // DeleteMechanism as extra SQL, so they run as part of its delete.
                    barcodeUpdateQuery.AppendLine(cyrarelObj.PrepareDeleteQueryFromBarcodeMstAttributesRatesSeries(cyrarelObj.BarcodesListByVoucher(_viewModel._transId)));
                    barcodeUpdateQuery.Append("Delete from dbo.CYRARELStockPanningData where TransId = " + _viewModel._transId);

                    return fObj.DeleteMechanism(this, columnNames, _configData, _viewModel._transId, dWindow.VoucherSeries, dWindow.VoucherNo, FMData, _configData._headerData.GetStringTValue(FCols.TransactionNo.ToString()).ToString(), screenFunctionalityList, barcodeUpdateQuery.ToString(), showWindow);
                }
                else
                    new CustomMessageBox(MessageType.Warning, "Barcodes executed. you can not delete the transaction.").ShowDialog();
            }
            return 0;
        }
        
    }
}
