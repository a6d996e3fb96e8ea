/*
 * A WPF point-of-sale sales screen whose header, body grids and payment fields are built at run
 * time from menu configuration through TransDynamicViewModel. Products are entered in header
 * fields and moved into the B1 body by the Add button, and composite parts go into the B2 body,
 * tied to their B1 parent by RefRNo, the parent's 1-based position. Each change to a price field,
 * checkbox or combo box recomputes the row, then the bill value, then the cash, card, UPI, refund
 * and balance split held in _configData._headerData. Saving runs a chain of validations, then
 * sends one SQL batch that holds the common transaction query and, unless WithoutInverntory is
 * set, the composite part rows and the stock ledger rows for the sale and for any exchange. After
 * a successful save or print the header and bodies are cleared.
 */
using GarlaRex;
using GarlaRex.ControlFactory;
using GarlaRex.Helpers;
using TalleTor.Constants;
using TalleTor.DataModel;
using TalleTor.LandevelEnums;
using TalleTor.Helpers;
using TalleTor.Rules;
using ValdaVio.Helper;
using ZendaVan.BriroRen.Helpers;
using ZendaVan.BriroRen.TransHelper;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Data;
using System.IO;
using System.Linq;
using System.Text;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

namespace ZendaVan.BriroRen.Views
{
    /// <summary>
    /// Accounting POS transaction screen
    /// </summary>
    public class AccountingPOSJSON : UserControl, ILandevelTransaction,ITransactionControls, IMenuItem
    {
        /// <summary>
        /// View Model
        /// </summary>
        private TransDynamicViewModel _viewModel ;

        /// <summary>
        /// Configuration shared by almost every method here. _headerData holds the header values
        /// (the product being entered, totals, payment amounts and flags such as IsFinance, CB,
        /// ByCard and WithoutInverntory), and the body lookups by tab name read their grids from
        /// it. The constructor assigns it twice: first the system-defined columns, then the value
        /// returned by ApplyScreenConfiguraion, which all later code uses.
        /// </summary>
        TransFeaturesData _configData;

        long maxEditId;

        /// <summary>
        /// Builds the screen in a fixed order. System-defined columns are loaded, the view model is
        /// created, the configuration is applied and replaces _configData, the main grid data
        /// source is prepared, and then Design lays out the header and body. After that, tab
        /// navigation on the configured tab control is switched off, the finance band fields are
        /// added if IsFinance is already set, and the default round-off account is applied. Focus
        /// and screen-loading work wait for the Loaded event.
        /// </summary>
        public AccountingPOSJSON(TalleTor.Constants.LandevelMenuItemData fmData)
        {
            // Filling the Menu Item Details
            FMData = fmData;

            // Getting System Defined Columns
            _configData = new EHASIDesign(this).GetSystemDefinedColumns();
            // The view model receives this control as its first argument, and the menu item. Every
            // _viewModel member used below (_dh, _fsh, _th, _valHel, _helper, _transId and the
            // manual voucher fields) hangs off this one instance.
            _viewModel = new TransDynamicViewModel(this, FMData);

            // Configurating Screen
            _configData = _viewModel.ApplyScreenConfiguraion(fmData,_configData);

            //New DataSource Design
            _viewModel.MainGridProcess();

            // Design related functions
            Design();

            // To Control the Tab Cotrols - 12-07-2021
            KeyboardNavigation.SetTabNavigation(_configData.tabControl, KeyboardNavigationMode.None);

            // Passing true adds the Financier and AuthCode header fields, but
            // IsFinanceBandColumnsAddOrRemoveProcess does nothing unless IsFinance is already true
            // in the header at this point.
            IsFinanceBandColumnsAddOrRemoveProcess(true);

          
            // Runs once at construction. It runs again whenever the SalesAccount combo box changes
            // in ComboBoxSelectionChangedProcess.
            _viewModel._fsh.DefaultRoundOffAccountForSales(_configData._headerData);



            // Screen loading and first focus are deferred to Loaded, so they run once the control
            // is part of a loaded visual tree rather than while it is still being built.
            this.Loaded += AccountingPOSJSON_Loaded;
          


        }


        private void AccountingPOSJSON_Loaded(object sender, RoutedEventArgs e)
        {
            // Runs with the configuration already applied by the constructor. It is followed at
            // once by moving focus to the Product combo box, so the cashier can start entering
            // items.
            _viewModel.ScreenLoadingProcess(_configData);

          
            // Focus goes to the Product header combo box when the screen opens and again after
            // each Add in ButtonProcess.
            ProductComboBoxFocus();
           


          
        }


       
        /// <summary>
        /// Finds the header column named Product and focuses its control when that control is a
        /// ComboBox. When the header column list is null or empty, the same lookup is tried with
        /// that list. If no Product control is found, or it is not a ComboBox, focus is left where
        /// it is.
        /// </summary>
        private void ProductComboBoxFocus()
        {
            // The header columns gathered from every header group in _configData; both branches
            // below look up the Product control in this array.
            TransColumnPropertiesData[] headerColumnsList = _viewModel._dh.GetHeaderColumnsList(_configData);
            if (headerColumnsList != null && headerColumnsList.Count() > 0)
            {
                TransColumnPropertiesData[] bodyColsData = headerColumnsList.Where(x => x.ColumnName.Equals(FColumnNames.Product.ToString()) && !x.IsHidden).ToArray();

                // Getting the Control
                object obj = _viewModel._dh.GetControlByColumnName(headerColumnsList, FColumnNames.Product.ToString());
                // The type test also covers the null case, because is returns false for null, so a
                // Product column set up as a different control is silently skipped.
                if (obj != null && obj is ComboBox)
                {
                    (obj as ComboBox).Focus();
                }
            }
            else
            {
                // Getting the Control
                object obj = _viewModel._dh.GetControlByColumnName(headerColumnsList, FColumnNames.Product.ToString());
                if (obj != null && obj is ComboBox)
                {
                    (obj as ComboBox).Focus();
                }
            }
        }


        /// <summary>
        /// Builds an instance without running any configuration or design, so _viewModel,
        /// _configData and FMData stay unset for it.
        /// </summary>
        public AccountingPOSJSON(bool forConfiguration)
        {
          
        }

        /// <summary>
        /// Dynamic Design related Functions
        /// </summary>
        private void Design()
        {

            // The panel prepared by the view model becomes the control's content before the header
            // and body designs are built into _viewModel.mainGrid.
            this.Content = _viewModel.mainGridPanel;


            // Header Design start and end
            _configData._headerData = _viewModel._dh.GetHeaderDesignProcess(_configData, _viewModel.mainGrid, _configData._headerData);

            // Body Design start and end
            _viewModel.mainGrid = _viewModel._dh.BodyDesignProcess(_configData, _viewModel.mainGrid);

        }

        /// <summary>
        /// Menu Item Data
        /// </summary>
        public TalleTor.Constants.LandevelMenuItemData FMData { get; set ; }

        /// <summary>
        /// Invoked when a SubMenu Items are Clicked
        /// </summary>
        /// <param name="sender"></param>
        /// <returns></returns>
        public int MenuItemClickEvent(object sender)
        {
            // Handles the grid context menu. Only CustomMenuItem senders whose Header equals
            // "Delete" or "Insert" do anything; any other sender is ignored, and the method always
            // returns 0.
            if (sender != null)
            {
                // An as-cast gives null for a sender of any other type, and the null check below
                // then skips it.
                CustomMenuItem item = sender as CustomMenuItem;
                if (item != null)
                {
                    // Header is compared by value with the literal text, so a menu item whose
                    // caption differs in case or wording matches neither branch.
                    if (item.Header.Equals("Delete"))
                    {

                        // RowDeleteProcess on _dh takes the menu item and configuration and
                        // returns the removed B1 row, or null. The local RowDeleteProcess below
                        // then tidies B2 and renumbers RefRNo based on that result.
                        TransDynamicData deletedRow = _viewModel._dh.RowDeleteProcess(item, _configData);
                        // Must run after the B1 delete, because the renumbering loop reads B1
                        // positions as they stand once the row is gone.
                        RowDeleteProcess(deletedRow);
                    }
                    else if (item.Header.Equals("Insert"))
                    {
                        // The insert handler has an empty body, so Insert currently changes
                        // nothing.
                        RowInsertProcess();
                    }
                }
            }
            // The return value is the same whether or not a menu action ran.
            return 0;
        }

        /// <summary>
        /// Keeps B1 and B2 consistent after a B1 row is removed. B2 part rows whose RefRNo matches
        /// the removed row are deleted first. Then the RefRNo of every B1 row and its parts is
        /// renumbered to the row's 1-based position. The save queries match parts to parents by
        /// that position, so this invariant has to hold.
        /// </summary>
        private void RowDeleteProcess(TransDynamicData deletedRow)
        {
            if (deletedRow != null)
            {
                // The removed row's RefRNo is its old 1-based position. It is the key that links
                // it to its composite parts in B2.
                int refRno = deletedRow.GetIntResultOfMember(FColumnNames.RefRNo.ToString());

                //Getting the Body Details
                TransBodyFeaturesData bfdBody2 = _viewModel._dh.GetTransBodyFeaturesData(FTabs.B2.ToString(), _configData);

                // With no B2 rows there are no parts to remove, but renumbering below still runs.
                if (bfdBody2.dgBody._bodyDataSource.Count() > 0)
                {
                    //Getting Composite Rows list
                    TransDynamicData[] compositeRowData = bfdBody2.dgBody._bodyDataSource.Where(x => x.GetIntResultOfMember(FColumnNames.RefRNo.ToString()).Equals(refRno)).ToArray();
                    // The filtered array is materialized before the loop, so removing items from
                    // the source collection does not disturb the iteration.
                    if (compositeRowData != null && compositeRowData.Count() > 0)
                    {
                        // Each matching part is removed by reference from B2's collection.
                        // Example: deleting the row with RefRNo 2 removes every B2 row that
                        // carries RefRNo 2.
                        for (int m = 0; m < compositeRowData.Count(); m++)
                        {
                            // Removing the deleted row's parts before renumbering matters.
                            // Otherwise parts of the following row, renumbered from 3 to 2, would
                            // merge with the old parts that still carry 2.
                            bfdBody2.dgBody._bodyDataSource.Remove(compositeRowData[m]); // deleted from Body 2 also.
                        }
                    }
                }

                // Rows after a deleted one move up one position, and their parts follow them. A row
                // that keeps its position, as when the delete is not confirmed, is left as it is.
                TransBodyFeaturesData bfdBody1 = _viewModel._dh.GetTransBodyFeaturesData(FTabs.B1.ToString(), _configData);
                // Walks B1 by position. m is zero-based, so the expected RefRNo of each row is m +
                // 1.
                for (int m = 0; m < bfdBody1.dgBody._bodyDataSource.Count(); m++)
                {
                    // The row's current RefRNo is read before it is changed, so it can still be
                    // used to find the row's parts.
                    int rowRefRno = bfdBody1.dgBody._bodyDataSource[m].GetIntResultOfMember(FColumnNames.RefRNo.ToString());
                    // Example: B1 held rows with RefRNo 1, 2 and 3, and row 2 is deleted. At m = 1
                    // the remaining row still reads 3, which differs from 2, so it and its parts
                    // are set to 2.
                    if (rowRefRno != m + 1)
                    {
                        // ToList copies the matching parts first, so their RefRNo can be rewritten
                        // while they are being enumerated. Parts are updated before their parent,
                        // while rowRefRno still holds the old key.
                        foreach (TransDynamicData part in bfdBody2.dgBody._bodyDataSource.Where(x => x.GetIntResultOfMember(FColumnNames.RefRNo.ToString()).Equals(rowRefRno)).ToList())
                            part.AddMemberToDict(FColumnNames.RefRNo.ToString(), m + 1);
                        // The parent is renumbered last. Because rows are visited in order and
                        // each only moves down by one, a new number never collides with a parent
                        // that has not been visited yet.
                        bfdBody1.dgBody._bodyDataSource[m].AddMemberToDict(FColumnNames.RefRNo.ToString(), m + 1);
                    }
                }
            }
        }



        private void RowInsertProcess()
        {


        }

        /// <summary>
        /// Save Transaction
        /// </summary>
        public int SaveTransaction()
        {
            // Clearing happens only when SaveProcess reports success. A failed validation or
            // database error leaves all entered values on screen for correction.
            if(SaveProcess())
            {
                ClearProcess();
            }


            // Always returns 1, whether or not the save succeeded. Callers cannot tell the outcome
            // from this value.
            return 1;
        }

    
        /// <summary>
        /// Used only when the bill is on finance or on credit (CB). In either case a positive
        /// BalanceTotal has to remain, because that balance is what is financed or owed. Plain cash
        /// or card bills pass without this check.
        /// </summary>
        private bool ValidateTransactionRequiredFields(TransFeaturesData configData)
        {
           
            // Both flags route to the same balance check. CBAndFinancingValidation has already
            // rejected bills with both flags set before this runs.
            if (_configData._headerData.GetBoolResultOfMember(FColumnNames.IsFinance.ToString()))
            {
                return ValidateBalanceValue(configData); 
            }
            else if (_configData._headerData.GetBoolResultOfMember(FColumnNames.CB.ToString()))
            {
                return ValidateBalanceValue(configData);
            }
            // Bills that are neither financed nor on credit pass this check whatever BalanceTotal
            // holds. BillValueValidation deals with a left-over balance on such bills.
            return true;

        }

        

        /// <summary>
        /// Checks the exchange amount against the bill. Example: with BillValue 500 and
        /// ExchangeAmount 600 the check fails, and ValidTransaction shows the exchange warning.
        /// With ExchangeAmount 0 the check is skipped and passes.
        /// </summary>
        private bool ValidateExchangeValue(TransFeaturesData configData)
        {


            // A zero or negative exchange amount means no exchange is in play, so there is nothing
            // to compare.
            if (_configData._headerData.GetDecimalResultOfMember(FColumnNames.ExchangeAmount.ToString()) > 0)
            {
                // Equal amounts pass, so an exchange that covers the whole bill exactly is
                // allowed.
                if(_configData._headerData.GetDecimalResultOfMember(FColumnNames.BillValue.ToString()) < _configData._headerData.GetDecimalResultOfMember(FColumnNames.ExchangeAmount.ToString()))
                {
                    return false;
                }
            }

            return true;
        }


        /// <summary>
        /// Returns true only for a strictly positive BalanceTotal. A balance of exactly 0 fails,
        /// which is why a financed or credit bill with nothing left to pay is rejected.
        /// </summary>
        private bool ValidateBalanceValue(TransFeaturesData configData)
        {


            // Reads the balance that AssignCashCardValues and CalculateRefund last wrote into the
            // header.
            if (_configData._headerData.GetDecimalResultOfMember(FColumnNames.BalanceTotal.ToString()) > 0)
            {
                return true;
            }
            return false;
        }




        /// <summary>
        /// Save Mechanism
        /// </summary>
        /// <returns></returns>
        private bool SaveProcess()
        {
            // Every check in ValidTransaction runs before any query is built. A failure returns
            // false here with no database work done.
            if (ValidTransaction())
            {
                
                    // For financed bills the current outstanding balance is copied into
                    // FinancierBalance before the common query is built, so that query sees the
                    // copied value.
                    if (_configData._headerData.GetBoolResultOfMember(FColumnNames.IsFinance.ToString()))
                    {
                        // Example: BalanceTotal 4500 on a financed bill gives FinancierBalance
                        // 4500.
                        _configData._headerData.AddMemberToDict(FColumnNames.FinancierBalance.ToString(), _configData._headerData.GetDecimalResultOfMember(FColumnNames.BalanceTotal.ToString()));
                    }
                    // Builds the main transaction query from the header and bodies. _transId is
                    // read only after this call has run.
                    string query1 = _viewModel.GetTransCommonQuery(_configData, FMData);
                    // A _transId of 0 or less skips the database call entirely and only writes a
                    // log line, and the method then returns false.
                    if (_viewModel._transId > 0)
                    {
                        StringBuilder query = new StringBuilder();
                        query.AppendLine(query1);
                        // Screens marked WithoutInverntory send only the common query, with no
                        // composite part rows and no stock ledger rows.
                        if (!_configData._headerData.GetBoolResultOfMember(FColumnNames.WithoutInverntory.ToString()))
                        {
                            // Composite part rows for the sale, built from B2 of the current
                            // screen.
                            string compositeProductQuery = GetCompositeProductsBodyQuery(_viewModel._transId);
                            query.AppendLine(compositeProductQuery);
                            // Composite part rows for an exchange, taken from the
                            // TransFeaturesData stored in the header's Ex member. This adds
                            // nothing when no exchange data is there.
                            query.AppendLine(GetExchangeCompositeProductsBodyQuery(_viewModel._transId));
                            // Stock ledger rows for the items sold. Quantities go into OutputQty.
                            query.AppendLine(BarcodeUpdationInDB());
                            // Stock ledger rows for items taken back in an exchange. Quantities go
                            // into InputQty.
                            query.AppendLine(ExchangeBarcodeUpdationInDB());
                        }

                        // Committing the Query in Database
                        string result = new GetDataBaseResultHelper().ExecuteQueryFromDB(query.ToString());
                        // An empty or null result from ExecuteQueryFromDB counts as success. Any
                        // other text counts as a failure, and the error box below is shown.
                        if (string.IsNullOrEmpty(result))
                        {
                            // The post-save message comes from the view model and is shown before
                            // any SMS is sent.
                            _viewModel.GetMsgAfterSave(_configData);

                            // The SMS step runs only after a successful save and only when SendSMS
                            // is set in the configuration.
                            if (_configData.SendSMS)
                                new SMSHelper().AdvSMSProcess(FMData,_configData);

                            return true;
                        }
                        // Shown when the batch returns text. The method then goes on to return
                        // false, so nothing is cleared.
                        new CustomMessageBox(MessageType.Error, $"Please check the entered values.").ShowDialog();
                    }
                    else
                    {
                        // The log file sits in the application base directory and is appended to,
                        // never overwritten. Each failed attempt adds one entry.
                        using (StreamWriter stream = File.AppendText(AppDomain.CurrentDomain.BaseDirectory + "/TransId.Log.txt"))
                        {
                            // Each entry records the local time, the _transId value read here and
                            // a fixed message.
                            stream.WriteLine(DateTime.Now + "\t" + "TransId : " + _viewModel._transId.ToString() + "\n" + "TransId Getting Failed in Sales Invoice Screen.");
                        }
                    }
                
            }
            return false;
        }


        /// <summary>
        /// Builds one insert per B2 row into FCompositeProducts, grouped by product. Within each
        /// product, RNo counts that product's parts from 1, and PRNo is the part's RefRNo. Example:
        /// B2 rows for products A, B and A give A's parts RNo 1 and 2, then B's part RNo 1.
        /// </summary>
        private string GetCompositeProductsBodyQuery(long transId)
        {
            StringBuilder query = new StringBuilder();
            // The B2 body holds the composite parts, even though the variable is named for the
            // first body.
            TransBodyFeaturesData bfdBody1 = _viewModel._dh.GetTransBodyFeaturesData(FTabs.B2.ToString(), _configData);
            // Products are made distinct by Id, and rows are then matched by Id, so each
            // product's rows are written once.
            List<CommonMstData> ProdtList = bfdBody1.dgBody._bodyDataSource.Select(x => x.GetCommonMstDataResultOfMember(FColumnNames.Product.ToString())).GroupBy(x => x.Id).Select(g => g.First()).ToList();


            // ToList never returns null here, so it is the Count check that matters. An empty B2
            // gives an empty string.
            if (ProdtList != null && ProdtList.Count > 0)
            {
                // The outer loop fixes the insert order: products in the order they first appear
                // in B2, and each product's rows in B2 order.
                for (int k = 0; k < ProdtList.Count(); k++)
                {
                    // l is reset to 0 for each product, so RNo numbering starts again at 1 per
                    // product. j scans the whole body every time.
                    for (int l = 0, j = 0; j < bfdBody1.dgBody._bodyDataSource.Count(); j++)
                    {
                        // Rows are matched on the Product Id, so parts of two B1 rows for the same
                        // product share one RNo sequence.
                        if (bfdBody1.dgBody._bodyDataSource[j].GetCommonMstDataResultOfMember(FColumnNames.Product.ToString()).Id.Equals(ProdtList[k].Id))
                        {
                            l++;
                            // Values are written into the statement as text: transId, RNo, PRNo
                            // from RefRNo, the composite product's Id and the decimal Qty in its
                            // invariant-free ToString form.
                            query.AppendLine(" Insert into dbo." + FTables.FCompositeProducts.ToString() + " (TransId,RNo,PRNo,CompositeProductId,Qty) values  ( " + transId.ToString() + " , " + l.ToString() + "," + bfdBody1.dgBody._bodyDataSource[j].GetIntResultOfMember(FColumnNames.RefRNo.ToString()).ToString() + "," + bfdBody1.dgBody._bodyDataSource[j].GetCommonMstDataResultOfMember(FColumnNames.CompositeProduct.ToString()).Id.ToString() + "," + bfdBody1.dgBody._bodyDataSource[j].GetDecimalResultOfMember(FColumnNames.Qty.ToString()).ToString() + ")");
                        }
                    }
                }
            }
            return query.ToString();
        }

        /// <summary>
        /// Builds the exchange counterpart of GetCompositeProductsBodyQuery. It reads B2 of the
        /// TransFeaturesData kept in the header's Ex member and writes to DALDEFENExComProducts.
        /// The per-product numbering is the same. Without exchange data it returns an empty string.
        /// </summary>
        private string GetExchangeCompositeProductsBodyQuery(long transId)
        {
            StringBuilder query = new StringBuilder();
            // The Ex member can hold anything, or nothing. Only a TransFeaturesData instance
            // counts as exchange data.
            if (_configData._headerData.GetObjectResultOfMember(FColumnNames.Ex.ToString()) is TransFeaturesData)
            {
                TransFeaturesData exTransFtData = (TransFeaturesData)_configData._headerData.GetObjectResultOfMember(FColumnNames.Ex.ToString());
                // The exchange screen's own B2 body, not this screen's.
                TransBodyFeaturesData bfdBody1 = _viewModel._dh.GetTransBodyFeaturesData(FTabs.B2.ToString(), exTransFtData);


                // Same distinct-by-Id product list as for the sale, so each exchange part is
                // written once under its product's numbering.
                List<CommonMstData> ProdtList = bfdBody1.dgBody._bodyDataSource.Select(x => x.GetCommonMstDataResultOfMember(FColumnNames.Product.ToString())).GroupBy(x => x.Id).Select(g => g.First()).ToList();

                if (ProdtList != null && ProdtList.Count > 0)
                {
                    for (int k = 0; k < ProdtList.Count(); k++)
                    {
                        for (int l = 0, j = 0; j < bfdBody1.dgBody._bodyDataSource.Count(); j++)
                        {
                            if (bfdBody1.dgBody._bodyDataSource[j].GetCommonMstDataResultOfMember(FColumnNames.Product.ToString()).Id.Equals(ProdtList[k].Id))
                            {
                                l++;
                                int rno = bfdBody1.dgBody._bodyDataSource[j].GetIntResultOfMember(FColumnNames.RefRNo.ToString());
                                // PRNo comes from the exchange part's RefRNo, which links it to
                                // its row in the exchange screen's B1 body.
                                query.AppendLine(" Insert into dbo." + FTables.DALDEFENExComProducts.ToString() + " (TransId,RNo,PRNo,CompositeProductId,Qty) values  ( " + transId.ToString() + " , " + l.ToString() + "," + rno.ToString() + "," + bfdBody1.dgBody._bodyDataSource[j].GetCommonMstDataResultOfMember(FColumnNames.CompositeProduct.ToString()).Id.ToString() + "," + bfdBody1.dgBody._bodyDataSource[j].GetDecimalResultOfMember(FColumnNames.Qty.ToString()).ToString() + ")");
                            }
                        }
                    }
                }
            }

            return query.ToString();
        }


        /// <summary>
        /// Builds stock ledger inserts for items taken back in an exchange, by walking B1 of the
        /// exchange data in the header's Ex member. Each row is sent by IsSerialNoProduct: 1 to the
        /// per-barcode builder, 4 (composite) to the per-part builder, and any other value to one
        /// row with the product Id as BarcodeId. All rows use InputQty and the TabId value 3.
        /// </summary>
        private string ExchangeBarcodeUpdationInDB()
        {
            StringBuilder query = new StringBuilder();

            if (_configData._headerData.GetObjectResultOfMember(FColumnNames.Ex.ToString()) is TransFeaturesData)
            {
                TransFeaturesData exTransFtData = (TransFeaturesData)_configData._headerData.GetObjectResultOfMember(FColumnNames.Ex.ToString());
                // The exchange screen's B1 body. The row numbers passed on are positions in this
                // list.
                TransBodyFeaturesData bfdBody1 = _viewModel._dh.GetTransBodyFeaturesData(FTabs.B1.ToString(), exTransFtData);

                if (bfdBody1.dgBody._bodyDataSource.Count() > 0)
                {
                    for (int i = 0; i < bfdBody1.dgBody._bodyDataSource.Count(); i++)
                    {
                        // The 1-based position becomes PRNo and ties these ledger rows to the
                        // exchange row.
                        int rno = i + 1;
                        // The result is compared with 1 through Equals, so only an exact 1 goes
                        // down the serial-number path.
                        if (bfdBody1.dgBody._bodyDataSource[i].GetIntResultOfMember(FColumnNames.IsSerialNoProduct.ToString()).Equals(1))
                        {
                            query.Append(ExchangeUpdateSerialNoQtyInDataBase(bfdBody1.dgBody._bodyDataSource[i], rno, _viewModel._transId));
                        }
                        else if (bfdBody1.dgBody._bodyDataSource[i].GetIntResultOfMember(FColumnNames.IsSerialNoProduct.ToString()).Equals(4)) // Composite Product
                        {
                            query.Append(ExchangeUpdateCompositeQtyInDataBase(bfdBody1.dgBody._bodyDataSource[i], rno, _viewModel._transId));
                        }
                        else
                        {
                            // newRNO only copies the position. RNo is written as the constant 1,
                            // because a plain product has a single ledger line per row.
                            int newRNO = rno;
                            long productId = bfdBody1.dgBody._bodyDataSource[i].GetCommonMstDataResultOfMember("Product").Id;
                            // The product's Id goes into BarcodeId and the row's Qty into
                            // InputQty, with OutputQty 0. Example: position 2, product 57, Qty 3
                            // writes RNo 1, PRNo 2, BarcodeId 57, InputQty 3.
                            query.AppendLine("Insert into dbo." + FTables.FStockLedger.ToString() + " (TransId,RNo,PRNo,BarcodeId,InputQty,OutputQty,TabId) values(" + _viewModel._transId.ToString() + ",1," + newRNO.ToString() + "," + productId.ToString() + "," + bfdBody1.dgBody._bodyDataSource[i].GetDecimalResultOfMember(FColumnNames.Qty.ToString()).ToString() + ",0,3)");
                        }
                    }
                }

            }
            return query.ToString();

        }

        /// <summary>
        /// Writes one ledger row per barcode in the exchange row's BarcodesList, each with InputQty
        /// 1. RNo counts the barcodes from 1 and PRNo is the row position. A missing BarcodesList,
        /// or one of another type, leaves the empty list in place and returns an empty string.
        /// </summary>
        private string ExchangeUpdateSerialNoQtyInDataBase(TalleTor.DataModel.TransDynamicData rowData, int refRno, long transId)
        {
            StringBuilder query = new StringBuilder();
            List<CommonMstData> barcodeList = new List<CommonMstData>();
            // The is test excludes both null and any other stored type.
            // ClearProductsFieldsInHeader, for example, stores a plain object in this member.
            if (rowData.GetObjectResultOfMember(FColumnNames.BarcodesList.ToString()) != null && rowData.GetObjectResultOfMember(FColumnNames.BarcodesList.ToString()) is List<CommonMstData>)
            {
                barcodeList = rowData.GetObjectResultOfMember(FColumnNames.BarcodesList.ToString()) as List<CommonMstData>;
            }

            // Example: barcodes with Ids 801 and 802 for row 3 give (RNo 1, PRNo 3, 801) and (RNo
            // 2, PRNo 3, 802), each with InputQty 1.
            for (int i = 0; i < barcodeList.Count(); i++)
            {
                int newRno = i + 1;
                int oldRNO = refRno;
                // OutputQty is 0 and TabId 3, matching the other exchange ledger rows.
                query.AppendLine("Insert into dbo." + FTables.FStockLedger.ToString() + " (TransId,RNo,PRNo,BarcodeId,InputQty,OutputQty,TabId) values(" + transId.ToString() + "," + newRno.ToString() + "," + oldRNO.ToString() + "," + barcodeList[i].Id.ToString() + ",1,0,3)");
            }
            return query.ToString();
        }

        /// <summary>
        /// Finds the exchange B2 parts whose RefRNo equals the exchange row position rno. It
        /// numbers them 1, 2, ... as CRNo and collects the per-barcode rows for each.
        /// </summary>
        private string ExchangeUpdateCompositeQtyInDataBase(TalleTor.DataModel.TransDynamicData transDynamicData, int rno, long transId)
        {
            StringBuilder query = new StringBuilder();
            // This repeats the Ex type check made by its caller. With no exchange data it returns
            // an empty string.
            if (_configData._headerData.GetObjectResultOfMember(FColumnNames.Ex.ToString()) is GarlaRex.Helpers.TransFeaturesData)
            {
                GarlaRex.Helpers.TransFeaturesData exTransFtData = (GarlaRex.Helpers.TransFeaturesData)_configData._headerData.GetObjectResultOfMember(FColumnNames.Ex.ToString());
                // Parts come from the exchange's B2, not this screen's.
                TransBodyFeaturesData bfdBody2 = _viewModel._dh.GetTransBodyFeaturesData(FTabs.B2.ToString(), exTransFtData);
                // number counts only matching parts, so CRNo restarts at 1 for each parent row,
                // whatever the part's place in B2.
                int number = 0;
                for (int i = 0; i < bfdBody2.dgBody._bodyDataSource.Count(); i++)
                {
                    // A part belongs to the parent when its RefRNo equals the parent's 1-based
                    // position, the same key that RowDeleteProcess keeps in step.
                    if (bfdBody2.dgBody._bodyDataSource[i].GetIntResultOfMember(FColumnNames.RefRNo.ToString()).Equals(rno))
                    {
                        number++;
                        // AppendLine adds a line break after each part's block, so empty blocks
                        // leave blank lines in the batch.
                        query.AppendLine(ExchangeUpdateCompositeBarcodeDataRowWiseInDataBase(bfdBody2.dgBody._bodyDataSource[i], rno, number, transId));
                    }
                }
            }
            return query.ToString();
        }

        /// <summary>
        /// Writes one exchange ledger row per barcode of a single composite part. RNo counts
        /// barcodes, PRNo is the parent position and CRNo the part's number under that parent. Each
        /// row has InputQty 1 and TabId 3. A part without a List&lt;CommonMstData&gt; in
        /// BarcodesList writes nothing.
        /// </summary>
        private string ExchangeUpdateCompositeBarcodeDataRowWiseInDataBase(TransDynamicData rowData, int refRno, int cRNo, long transId)
        {
            StringBuilder query = new StringBuilder();
            if (rowData.GetObjectResultOfMember(FColumnNames.BarcodesList.ToString()) != null && rowData.GetObjectResultOfMember(FColumnNames.BarcodesList.ToString()) is List<CommonMstData>)
            {
                List<CommonMstData> barcodeList = rowData.GetObjectResultOfMember(FColumnNames.BarcodesList.ToString()) as List<CommonMstData>;
                if (barcodeList != null && barcodeList.Count > 0)
                {
                    for (int i = 0; i < barcodeList.Count(); i++)
                    {
                        int newRNo = i + 1;
                        int refRNo = refRno;
                        // Example: parent 2, part 1, barcodes 901 and 902 give (1,2,1,901) and
                        // (2,2,1,902) as RNo, PRNo, CRNo, BarcodeId.
                        query.AppendLine("Insert into dbo." + FTables.FStockLedger.ToString() + " (TransId,RNo,PRNo,CRNo,BarcodeId,InputQty,OutputQty,TabId) values(" + transId.ToString() + "," + newRNo.ToString() + "," + refRNo.ToString() + "," + cRNo.ToString() + "," + barcodeList[i].Id.ToString() + ",1,0,3)");
                    }
                }
            }
            return query.ToString();
        }

        /// <summary>
        /// Committing Query in Data Base for Barcode Stock Ledger Entry Insert query
        /// </summary>
        /// <returns></returns>
        private string BarcodeUpdationInDB()
        {
            // Builds the ledger rows for items sold, by walking this screen's B1. It has the same
            // three-way split on IsSerialNoProduct as the exchange builder, but quantities go into
            // OutputQty and TabId is 0.
            StringBuilder query = new StringBuilder();
            // The current screen's first body, which holds one row per product line on the bill.
            TransBodyFeaturesData bfdBody1 = _viewModel._dh.GetTransBodyFeaturesData(FTabs.B1.ToString(), _configData);


            if (bfdBody1.dgBody._bodyDataSource.Count() > 0)
            {
                for (int i = 0; i < bfdBody1.dgBody._bodyDataSource.Count(); i++)
                {
                    // The 1-based position is used as PRNo and as the key for finding composite
                    // parts. It matches RefRNo as long as RowDeleteProcess has kept B1 and B2
                    // renumbered.
                    int rno = i + 1;
                    // Serial-number products (1) write one ledger row per scanned barcode, with
                    // quantity 1 each.
                    if (bfdBody1.dgBody._bodyDataSource[i].GetIntResultOfMember(FColumnNames.IsSerialNoProduct.ToString()).Equals(1))
                    {
                        query.Append(UpdateSerialNoQtyInDataBase(bfdBody1.dgBody._bodyDataSource[i], rno, _viewModel._transId));
                    }
                    else if (bfdBody1.dgBody._bodyDataSource[i].GetIntResultOfMember(FColumnNames.IsSerialNoProduct.ToString()).Equals(4)) // Composite Product
                    {
                        // Composite products (4) write rows for each part in B2 whose RefRNo
                        // equals this position.
                        query.Append(UpdateCompositeQtyInDataBase(bfdBody1.dgBody._bodyDataSource[i], rno, _viewModel._transId));
                    }
                    else
                    {
                        // The literal "Product" is used here instead of the FColumnNames name. The
                        // member read is the same as long as that enum value's name is "Product".
                        long productId = bfdBody1.dgBody._bodyDataSource[i].GetCommonMstDataResultOfMember("Product").Id;
                        // A plain product writes one row: RNo 1, PRNo as the position, the product
                        // Id as BarcodeId, InputQty 0 and the row Qty as OutputQty. Example:
                        // position 1, product 12, Qty 2.5 gives OutputQty 2.5.
                        query.AppendLine("Insert into dbo." + FTables.FStockLedger.ToString() + " (TransId,RNo,PRNo,BarcodeId,InputQty,OutputQty,TabId) values(" + _viewModel._transId.ToString() + ",1," + rno.ToString() + "," + productId.ToString() + ",0," + bfdBody1.dgBody._bodyDataSource[i].GetDecimalResultOfMember(FColumnNames.Qty.ToString()).ToString() + ",0)");

                    }
                }
            }

            return query.ToString();
        }

        /// <summary>
        /// Sale-side version of ExchangeUpdateCompositeQtyInDataBase. It numbers this screen's B2
        /// parts that carry RefRNo rno as CRNo 1, 2, ... and joins their per-barcode rows.
        /// </summary>
        private string UpdateCompositeQtyInDataBase(TalleTor.DataModel.TransDynamicData transDynamicData, int rno, long transId)
        {
            StringBuilder query = new StringBuilder();
            // Reads this screen's B2 on every call, once per composite row in B1.
            TransBodyFeaturesData bfdBody2 = _viewModel._dh.GetTransBodyFeaturesData(FTabs.B2.ToString(), _configData);
            // Restarts at 0 for each parent, so CRNo is local to the parent row.
            int number = 0;
            for (int i = 0; i < bfdBody2.dgBody._bodyDataSource.Count(); i++)
            {
                // Example: with B2 RefRNo values 1, 2, 2, 1 and rno 2, the two middle parts get
                // CRNo 1 and 2.
                if (bfdBody2.dgBody._bodyDataSource[i].GetIntResultOfMember(FColumnNames.RefRNo.ToString()).Equals(rno))
                {
                    number++;
                    query.AppendLine(UpdateCompositeBarcodeDataRowWiseInDataBase(bfdBody2.dgBody._bodyDataSource[i], rno, number, transId));
                }
            }
            return query.ToString();
        }




        /// <summary>
        /// Writes one sale ledger row per barcode of a composite part, with InputQty 0, OutputQty 1
        /// and TabId 0. Parts without a barcode list of the PrivoLia.CommonMstData list type write
        /// nothing.
        /// </summary>
        private string UpdateCompositeBarcodeDataRowWiseInDataBase(TalleTor.DataModel.TransDynamicData rowData, int refRno, int cRNo, long transId)
        {
            StringBuilder query = new StringBuilder();
            // The check is against List<PrivoLia.CommonMstData>, while the exchange version checks
            // List<CommonMstData>. The lists the dialogs store must be of the type tested, or the
            // part is skipped.
            if (rowData.GetObjectResultOfMember(FColumnNames.BarcodesList.ToString()) != null && rowData.GetObjectResultOfMember(FColumnNames.BarcodesList.ToString()) is List<PrivoLia.CommonMstData>)
            {
                List<PrivoLia.CommonMstData> barcodeList = rowData.GetObjectResultOfMember(FColumnNames.BarcodesList.ToString()) as List<PrivoLia.CommonMstData>;
                if (barcodeList != null && barcodeList.Count > 0)
                {
                    for (int i = 0; i < barcodeList.Count(); i++)
                    {
                        int newRNo = i + 1;
                        // Example: parent 1, part 2, barcodes 31 and 32 give (RNo 1, PRNo 1, CRNo
                        // 2, 31) and (RNo 2, PRNo 1, CRNo 2, 32).
                        query.AppendLine("Insert into dbo." + FTables.FStockLedger.ToString() + " (TransId,RNo,PRNo,CRNo,BarcodeId,InputQty,OutputQty,TabId) values(" + transId.ToString() + "," + newRNo.ToString() + "," + refRno.ToString() + "," + cRNo.ToString() + "," + barcodeList[i].Id.ToString() + ",0,1,0)");
                    }
                }
            }
            return query.ToString();
        }



        /// <summary>
        /// Updating SerialNo Qty to DataBase Process
        /// </summary>
        /// <param name="rowData"></param>
        /// <param name="refRno"></param>
        private string UpdateSerialNoQtyInDataBase(TalleTor.DataModel.TransDynamicData rowData, int refRno, long transId)
        {
            // Writes one sale ledger row per barcode of a serial-number row, each with OutputQty
            // 1. The row count equals the number of barcodes, not the row's Qty. BarcodeValidation
            // checks before save that the two agree.
            StringBuilder query = new StringBuilder();
            // Starts empty, so a row without a usable barcode list produces no ledger rows instead
            // of failing.
            List<CommonMstData> barcodeList = new List<CommonMstData>();
            if (rowData.GetObjectResultOfMember(FColumnNames.BarcodesList.ToString()) != null && rowData.GetObjectResultOfMember(FColumnNames.BarcodesList.ToString()) is List<CommonMstData>)
            {
                barcodeList = rowData.GetObjectResultOfMember(FColumnNames.BarcodesList.ToString()) as List<CommonMstData>;
            }



            // RNo counts barcodes from 1 within the row, and PRNo is the row's position.
            for (int i = 0; i < barcodeList.Count(); i++)
            {
                int newRno = i + 1;


                // TabId 0 and the InputQty/OutputQty order (0, 1) mark these as the sale side. The
                // exchange version writes 1, 0 and TabId 3.
                query.AppendLine("Insert into dbo." + FTables.FStockLedger.ToString() + " (TransId,RNo,PRNo,BarcodeId,InputQty,OutputQty,TabId) values(" + transId.ToString() + "," + newRno.ToString() + "," + refRno.ToString() + "," + barcodeList[i].Id.ToString() + ",0,1,0)");
            }
            return query.ToString();
        }

        /// <summary>
        /// Reseting the Mechanism of the Screen 
        /// </summary>
        private void ClearProcess()
        {
            // The finance band fields are removed before clearing, so the header clear does not
            // run over Financier and AuthCode controls that may then disappear.
            IsFinanceBandColumnsAddOrRemoveProcess(false);

            // Clears the header values held in _headerData along with their controls.
            _viewModel._dh.HeaderClearProcess( _configData, _configData._headerData);

            // Body clearing follows the header, with the configuration passed in so each body grid
            // can be found.
            _viewModel._dh.BodyClearProcess(_configData);


            // Re-adds the band only if IsFinance is still true after the clear. If the clear reset
            // IsFinance, the band stays removed.
            IsFinanceBandColumnsAddOrRemoveProcess(true);


        }

        #region ILandevelTransaction

        #region Edit
        /// <summary>
        /// Text of the record kept for an edit. GetVoucherEditQuery writes it into the EditedData
        /// column with single quotes doubled.
        /// </summary>
        public string EditResult { get; set; }
        /// <summary>
        /// Transaction id found for the voucher series and number chosen for editing. It stays 0
        /// when no voucher matched.
        /// </summary>
        public long EditTransId { get; set; }

        /// <summary>
        /// Builds an insert into VoucherEdit that records who edited transId and when. It returns
        /// the SQL text without running it.
        /// </summary>
        public string GetVoucherEditQuery(long transId)
        {
            DateTime todayDate = DateTime.Now;
            // The date is formatted yyyy-MM-dd and the time HH:mm:ss, both from the local clock,
            // and both are embedded as quoted strings.
            string todayDateStr = todayDate.ToString("yyyy-MM-dd");
            string todayTimeStr = string.Format("{0:HH:mm:ss}", DateTime.Now);

            // Doubling single quotes keeps an apostrophe in EditResult from closing the SQL string
            // literal early. A null EditResult gives an empty string literal.
            string query = $"Insert into dbo.VoucherEdit (TransId,UserId,EditedDate,EditedTime,EditedData) Values ({transId.ToString()},{LoginUserSession._userId.ToString()},'{todayDateStr}','{todayTimeStr}','{EditResult?.Replace("'", "''")}')";
            return query;
        }

        private void HeaderFillingValues(string result)
        {
        }



        /// <summary>
        /// Edit Transaction
        /// </summary>
        /// <returns></returns>
        public void EditTransaction()
        {
            // Only forwards to the private process. The edit flow does not read back or load any
            // values into the screen.
            EditTransactionProcess();



        }


        /// <summary>
        /// Shows the edit voucher picker. Only when OK was clicked are its series and number used
        /// to look up the transaction.
        /// </summary>
        private void EditTransactionProcess()
        {
            // The window is built from the menu item data. Reading cwin.OKClicked right after
            // construction means the constructor runs the dialog.
            NewEditTransactionWindow win = new NewEditTransactionWindow(FMData);
            if (win.cwin.OKClicked)
            {
                // Passes the chosen series and number on. EditMechanism resolves them to a
                // TransId.
                EditMechanism(win.VoucherSeries, win.VoucherNo);
            }



        }


        /// <summary>
        /// Looks up the TransId of the voucher that has this menu item, series and number. It
        /// returns 0 when the query gives an empty result or text that does not parse as a long.
        /// </summary>
        private long GetEditTransId(string vs, int vno, int menuItemId)
        {
            long transId = 0;
            // The series is quote-doubled before being embedded. The menu item id and number are
            // integers, so they are written as they are.
            string query = " Select v.TransId From dbo.Voucher v Where v.MenuItemId= " + menuItemId.ToString() + " And v.VS= '" + vs?.Replace("'", "''") + "' And v.VN=" + vno.ToString();

            string result = new GetDataBaseResultHelper().GetResultFromDB(query);
            if (!string.IsNullOrEmpty(result))
            {
                // TryParse sets transId to 0 on failure, so a non-numeric result counts the same
                // as no voucher.
                long.TryParse(result, out transId);
            }
            return transId;
        }

        /// <summary>
        /// Sets EditTransId for the chosen voucher. When one is found, it collects the distinct
        /// source table names of the header columns and prepares a select for each by that TransId.
        /// </summary>
        private void EditMechanism(string vs, int vno)
        {
            // Getting TransID
            EditTransId = GetEditTransId(vs, vno, FMData.MenuItemId);
            if (EditTransId > 0)
            {
                // Both a null and an empty header group list skip the table scan.
                if (_configData.TransHeaderColsList != null && _configData.TransHeaderColsList.Count() > 0)
                {
                    // Flattens every header group's columns into one list, so tables are found
                    // across all header sections.
                    List<TransColumnPropertiesData> sourceTablesList = _configData.TransHeaderColsList.SelectMany(x => x.headerColsList).ToList();
                    // Columns with no TableName are dropped, and Distinct keeps each table once.
                    // Example: columns on tables A, A and B give A and B.
                    List<string> sourceTablesNameList = sourceTablesList.Where(z => !string.IsNullOrEmpty(z.TableName)).Select(y => y.TableName).Distinct().ToList();
                    if (sourceTablesNameList != null && sourceTablesNameList.Count() > 0)
                    {
                        for (int i = 0; i < sourceTablesNameList.Count(); i++)
                        {
                            // Each pass builds a select over the table, filtered by the edited
                            // TransId.
                            string sourceTableQuery = " select * from dbo." + sourceTablesNameList[i] + " where TransId = " + EditTransId.ToString();
                        }
                    }
                }
            }               
            
        }

        /// <summary>
        /// Clears the screen and then sets EditResult to an empty Trans element.
        /// </summary>
        private void EditProcess()
        {
            // Clear the Header Fields
            ClearProcess();

            // To Fetch the Header Source Tables
            List<string> srcTableNames = _configData.TransHeaderColsList.SelectMany(x => x.headerColsList.Where(z => !string.IsNullOrEmpty(z.TableName)).Select(y => y.TableName)).Distinct().ToList();
            if (srcTableNames != null && srcTableNames.Count() > 0)
            {
            }




            System.Text.StringBuilder aa = new System.Text.StringBuilder();

            aa.Append("<Trans>");

            aa.Append("</Trans>");
            // EditResult becomes the literal "<Trans></Trans>", since nothing is appended between
            // the tags.
            EditResult = aa.ToString();
        }
        #endregion

        #region Save
        /// <summary>
        /// Update Transaction
        /// </summary>
        /// <returns></returns>
        public int UpdateTransaction()
        {
            // The update routine only tests EditResult, and this method always returns 0.
            UpdateMechanism();
            // The result is 0 whether or not EditResult is set.
            return 0;

        }

        private void UpdateMechanism()
        {
            if (!string.IsNullOrEmpty(EditResult))
            {
            }
        }




        #endregion
        /// <summary>
        /// UpdateTransaction
        /// </summary>
        /// <returns></returns>
        public bool UpdatePrintTransaction()
        {
            // Always reports success without doing any work.
            return true;
        }

        /// <summary>
        /// Getting Max Edit History Id
        /// </summary>
        /// <returns></returns>
        private long GetMaxEditHistoryId()
        {
            long maxId = 0;
            // MAX over no rows gives NULL, and ISNULL turns it into ''. The parse below leaves
            // such a result at 0.
            string query = "Select ISNULL(MAX(EditId),'') as EditId From dbo.TransEditHistory Where TransId = " + EditTransId.ToString();
            string result = new GetDataBaseResultHelper().GetResultFromDB(query);
            if (!string.IsNullOrEmpty(result))
            {
                // A failed parse leaves maxId at 0, so a missing history and a bad result look the
                // same to callers.
                long.TryParse(result, out maxId);
            }
            return maxId;
        }

        #region Print

        /// <summary>
        /// Print Design Code
        /// </summary>
        /// <returns></returns>
        public void PrintDesignTransaction()
        {
            // Opens the print layout designer for this menu item in Design mode, using the current
            // configuration.
            _viewModel._th.PrintDesignProcess(FMData, LandevelPrintMode.Design, _configData);
        }

        /// <summary>
        /// Print Transaction
        /// </summary>
        /// <returns></returns>
        public bool PrintTransaction()
        {
            // Printing is tied to saving. A failed save prints nothing and leaves the screen as it
            // was.
            if(SaveProcess())
            {
                // Printing runs before ClearProcess, because it reads the header and bodies that
                // the clear would empty.
                _viewModel._th.PrintTransactionProcess(FMData, _configData);
                ClearProcess();
            }
            // Always returns true, even when the save and print did not happen.
            return true;
        }

        /// <summary>
        /// Lets the user pick a saved transaction, fills its composite parts into B2, prints it,
        /// and clears the screen. The method always returns true.
        /// </summary>
        public bool ReprintTransaction()
        {
            TransReprintProcess tp = new TransReprintProcess();
            // A returned id of 0 or less means nothing was chosen, and no print or clear takes
            // place.
            long transId = tp.ReprintTransactionProcess(FMData, _configData);
            if (transId > 0)
            {
                // A fresh TransViewProcess fills B2 from FCompositeProducts for the chosen
                // transaction before printing.
                ViewCalCulation(new TransViewProcess(), transId);
                _viewModel._th.PrintTransactionProcess(FMData, _configData);
                ClearProcess();
            }
            return true;
        }

        #endregion

        /// <summary>
        /// CaluculationOfSummary
        /// </summary>
        private void CaluculationOfSummary()
        {


        }


        #region Configuration Menu Item

        /// <summary>
        /// Configuring the Accounting JSON Transactions For GroupFiltering Process
        /// </summary>
        public bool ConfigureTransaction()
        {
            // The finance band fields are removed before the configuration dialog runs, so they
            // are not part of the layout being configured. This method does not add them back.
            IsFinanceBandColumnsAddOrRemoveProcess(false);
            // The literal 1 is passed through to ConfigurationInTransactionsForGroupFiltering as
            // given.
            _viewModel._th.ConfigurationInTransactionsForGroupFiltering(FMData, 1, _configData);
            return true;
        }
        #endregion

        /// <summary>
        /// Validation Process in Save Event
        /// </summary>
        /// <returns></returns>
        public bool ValidTransaction()
        {
            // Runs the checks in a fixed order and stops at the first failure, showing one
            // warning. When HeaderValidation or BodyValidation fails, no message is shown from
            // this method.
            if (_viewModel._valHel.HeaderValidation(_configData, _configData._headerData))
            {
                // Rejects bills flagged as both financed and credit before any body check runs.
                if(CBAndFinancingValidation())
                {
                    // Body validation comes after the header checks. A failure here returns false
                    // with no message from this method.
                    if (_viewModel._valHel.BodyValidation(_configData))
                    {
                        // Financed or credit bills need a positive BalanceTotal. Otherwise the "no
                        // Balance" warning is shown.
                        if (ValidateTransactionRequiredFields(_configData))
                        {
                            // Checks that each serial or composite row has as many barcodes as its
                            // quantity, unless WithoutInverntory is set.
                            if (BarcodeValidation())
                            {
                                // Checked after the barcode checks, so a bad exchange amount is
                                // reported only once the items are valid.
                                if (ValidateExchangeValue(_configData))
                                {
                                    // This is the last check. Only when it passes does
                                    // ValidTransaction return true.
                                    if (BillValueValidation())
                                        return true;
                                    else
                                        new CustomMessageBox(MessageType.Warning, $"Collection Amount should not be less than Bill Value.").ShowDialog();
                                }
                                else
                                    new CustomMessageBox(MessageType.Warning, $"Exchange Amount should not be less than Bill Balue.").ShowDialog();
                            }
                            else
                                new CustomMessageBox(MessageType.Warning, $"Mismatch of Qty and Barcodes.").ShowDialog();
                        }
                        else
                            new CustomMessageBox(MessageType.Warning, $"There is no Balance for Financing/Credit Bill.").ShowDialog();
                    }
                }
                else
                    new CustomMessageBox(MessageType.Warning, $"Credit Bill and Financing Bill should not be allowed in single Invoice.").ShowDialog();
            }
            // Reached after any failure. Each branch above shows at most one message box.
            return false;
        }

        private bool CBAndFinancingValidation()
        {
            // A bill may be financed or on credit but not both. Example: IsFinance true and CB
            // true gives false.
            if(_configData._headerData.GetBoolResultOfMember(FColumnNames.IsFinance.ToString()) && _configData._headerData.GetBoolResultOfMember(FColumnNames.CB.ToString()))
            {
                return false;
            }
            return true;
        }


        /// <summary>
        /// Lets a positive BalanceTotal stand only on financed or credit bills. Example: balance
        /// 200 on a cash bill fails, and the "Collection Amount" warning is shown. A balance of 0
        /// or less always passes.
        /// </summary>
        private bool BillValueValidation()
        {
            // Zero or negative balances need no special bill type and pass at once.
            if (_configData._headerData.GetDecimalResultOfMember(FColumnNames.BalanceTotal.ToString()) > 0)
            {
                // Either flag is enough. Having both is rejected earlier by
                // CBAndFinancingValidation.
                if (_configData._headerData.GetBoolResultOfMember(FColumnNames.IsFinance.ToString()) || _configData._headerData.GetBoolResultOfMember(FColumnNames.CB.ToString()))
                {
                    return true;

                }
                return false;

            }
            return true;
        }

        /// <summary>
        /// Barcode Validation
        /// </summary>
        /// <returns></returns>
        private bool BarcodeValidation()
        {
            // Screens without inventory skip the barcode check entirely, since their rows carry no
            // barcodes to compare.
            if(!_configData._headerData.GetBoolResultOfMember(FColumnNames.WithoutInverntory.ToString()))
            {
                TransBodyFeaturesData bfdBody1 = _viewModel._dh.GetTransBodyFeaturesData(FTabs.B1.ToString(), _configData);
                // The check over B1 is done by LandevelBarcodeHelper. Its false result falls
                // through to return false.
                if (new LandevelBarcodeHelper().BarcodeValidationWhileSave(bfdBody1))
                {
                    return true;
                }
            }
            else
            {
                // With WithoutInverntory set, the check always passes.
                return true;
            }
            return false;
        }



        /// <summary>
        /// Refreshing the Screen 
        /// </summary>
        public void RefreshTransaction()
        {
            // Refresh and clear both rebuild through the same helper by passing FMData. This
            // control does not reset its own state in either one.
            _viewModel._th.NewMenuCallingWhenRefreshTransaction(FMData);
        }

        public void ClearTransaction()
        {
            // Clear goes through NewMenuCallingWhenClearTransaction instead of the local
            // ClearProcess.
            _viewModel._th.NewMenuCallingWhenClearTransaction(FMData);
        }

        /// <summary>
        /// Returns 0 without taking any action.
        /// </summary>
        public int CancelTransaction()
        {
            return 0;
        }

        /// <summary>
        /// Delete Transaction
        /// </summary>
        /// <returns></returns>
        public int DeleteTransaction()
        {
            // The result is always 0, whatever happened in the delete dialog.
            DeleteTransactionProcess();
            return 0;

        }

        /// <summary>
        /// Opens the delete dialog for the current header date and menu item. The chosen
        /// transaction id is written straight into the view model's _transId.
        /// </summary>
        private void DeleteTransactionProcess()
        {
            string[] tbl = new string[] { FTables.FStockLedger.ToString(),FTables.FCompositeProducts.ToString() };
            // The header Date is passed as its default ToString text. The out parameter overwrites
            // _viewModel._transId, which SaveProcess also reads.
            NewDeleteTransactionWindow win = _viewModel._th.DeleteTransactionProcess(_configData._headerData.GetDateTimeResultOfMember(FColumnNames.Date.ToString()).ToString(), FMData, out _viewModel._transId);
            // The id check has an empty body, so nothing more runs here after a delete was chosen.
            if (_viewModel._transId > 0)
            {

            }

        }

        /// <summary>
        /// Returns 0 without importing anything.
        /// </summary>
        public int ImportTransaction()
        {
            return 0;

        }

        public int GenerateStatementOfTransaction()
        {
            // Creates a new helper per call and passes only the menu item. The 0 returned does not
            // depend on what the helper did.
            GenerateStatementHelper helper = new GenerateStatementHelper();
            helper.GetTransactionToReportData(FMData);
            return 0;
        }

        /// <summary>
        /// Public entry point for viewing. It delegates to the private process.
        /// </summary>
        public void ViewTransaction()
        {
            ViewTransactionProcess();
        }
        /// <summary>
        /// Lets the user pick a saved transaction. Then the composite parts for it are loaded into
        /// B2 from FCompositeProducts.
        /// </summary>
        private void ViewTransactionProcess()
        {

            // The same TransViewProcess instance is passed on, so the part lookups below use the
            // object that chose the transaction.
            TransViewProcess vp = new TransViewProcess();
            // An id of 0 or less means nothing was picked, and B2 is left untouched.
            long transId = vp.ViewTransactionProcess(FMData, _configData);
            if (transId > 0)
            {
                ViewCalCulation(vp, transId);
            }
        }


        /// <summary>
        /// Loading a saved transaction only fills B2 composite parts.
        /// </summary>
        private void ViewCalCulation(TransViewProcess vp, long transId)
        {
            // CompositeProductsFilling
            CompositeProductsFilling(vp, transId);
        }

        #region ...Filling Composite Products...


        /// <summary>
        /// Rebuilds B2 from the FCompositeProducts rows of a saved transaction. For each stored row
        /// it sets RefRNo from PRNo, the product from the B1 row whose RNo matches, and the
        /// composite product, quantity, part RNo, barcode text and BarcodesList. B2 is cleared
        /// first, so parts from an earlier transaction are not mixed in.
        /// </summary>
        private void CompositeProductsFilling(TransViewProcess vp, long transId)
        {
            TransBodyFeaturesData bfd1 = _viewModel._dh.GetTransBodyFeaturesData(FTabs.B1.ToString(), _configData);
            TransBodyFeaturesData bfdBody2 = _viewModel._dh.GetTransBodyFeaturesData(FTabs.B2.ToString(), _configData);
            // B2 is emptied before loading, so the screen shows only this transaction's parts.
            bfdBody2.dgBody._bodyDataSource.Clear();


            // The stored part rows for transId, in the order the helper returns them.
            DataTable dt = vp.GetDataTableByTableName(FTables.FCompositeProducts.ToString(), transId);
            for (int i = 0; i < dt.Rows.Count; i++)
            {
                // Each new row is built on B2's body dictionary, so it has the same members as
                // rows entered by hand.
                TransDynamicData rowData = new TransDynamicData(bfdBody2.dgBody._bodyDict);
                // RefRNo and RNo start at 0, so both members exist even when the stored value is
                // missing.
                rowData.AddMemberToDict(FColumnNames.RefRNo.ToString(), 0);
                rowData.AddMemberToDict(FColumnNames.RNo.ToString(), 0);

                // The stored PRNo, the parent's position at save time, becomes the part's RefRNo.
                if (dt.Rows[i]["PRNo"] != null)
                    rowData.AddMemberToDict(FColumnNames.RefRNo.ToString(), dt.Rows[i]["PRNo"]);

                // The parent is found by RNo in B1, which has to be loaded already. If no B1 row
                // matches, the part gets no Product.
                TransDynamicData[] rowDataSet = bfd1.dgBody._bodyDataSource.Where(x=>x.GetIntResultOfMember(FColumnNames.RNo.ToString()).Equals(rowData.GetIntResultOfMember(FColumnNames.RefRNo.ToString()))).ToArray();
                if (rowDataSet != null && rowDataSet.Count()>0)
                {
                    // Only the first matching parent is used, when more than one B1 row carries
                    // that RNo.
                    rowData.AssignKeyValue(FColumnNames.Product.ToString(), rowDataSet[0].GetCommonMstDataResultOfMember(FColumnNames.Product.ToString()));
                }

                // The composite product is looked up from its stored Id, through the view helper.
                if (dt.Rows[i]["CompositeProductId"] != null)
                    rowData.AssignKeyValue(FColumnNames.CompositeProduct.ToString(), vp.GetCommonMstData(dt.Rows[i]["CompositeProductId"].ToString()));

                if (dt.Rows[i]["Qty"] != null)
                    rowData.AssignKeyValue(FColumnNames.Qty.ToString(), dt.Rows[i]["Qty"]);


                // The barcode lookups need RNo, so they run only when it is present.
                if (dt.Rows[i]["RNo"] != null)
                {
                    int rno = (int)dt.Rows[i]["RNo"];

                    rowData.AssignKeyValue(FColumnNames.RNo.ToString(), rno);

                    // Barcode text for this part is fetched by transaction, parent position and
                    // part RNo. The trailing 0 is passed as given.
                    string serialNos = new GetBarcodesInfo().GetCompositBarcodesString(transId, rowData.GetIntResultOfMember(FColumnNames.RefRNo.ToString()), rno, 0);
                    rowData.AssignKeyValue(FColumnNames.Barcodes.ToString(), serialNos);

                    // The matching comma-separated barcode Ids are fetched the same way. Ids and
                    // names are paired by position below.
                    string Ids = new GetBarcodesInfo().GetCompositBarcodesIdsString(transId, rowData.GetIntResultOfMember(FColumnNames.RefRNo.ToString()), rno, 0);
                    if (!string.IsNullOrEmpty(Ids))
                    {
                        List<CommonMstData> list = new List<CommonMstData>();
                        // Example: Ids "11,12,13" with names "A,B" give the pairs (11, A) and (12,
                        // B). The third Id has no name and is skipped.
                        string[] idsList = Ids.Split(',');
                        for (int j = 0; j < idsList.Count(); j++)
                        {
                            // With no barcode names, the list stays empty even when Ids exist.
                            if (!string.IsNullOrEmpty(serialNos))
                            {
                                string[] serList = serialNos.Split(',');
                                // Splitting on every pass gives the same array each time. The
                                // count check guards against there being fewer names than Ids.
                                if (serList.Count() > j)
                                {
                                    // Convert.ToInt64 throws when an Id piece is not numeric.
                                    // Nothing here catches it.
                                    list.Add(new CommonMstData(Convert.ToInt64(idsList[j]), serList[j]));
                                }
                            }
                        }

                        // The list is stored even when empty, so BarcodesList is a
                        // List<CommonMstData> on every row that had Ids.
                        rowData.AddMemberToDict(FColumnNames.BarcodesList.ToString(), list);

                    }

                }
                // Rows are appended in the order the stored rows were read.
                bfdBody2.dgBody._bodyDataSource.Add(rowData);
            }
            // Called once, after all parts are added.
            _viewModel._th.UpdateSummaryData(bfdBody2);
        }

        #endregion




        #endregion

        /// <summary>
        /// Show the Manual Vouchers
        /// </summary>
        public int ManualVoucherTransaction()
        {
            // Always returns 1, whether the dialog was saved, printed or cancelled.
            ManualVoucherProcess();
            return 1;
        }

        /// <summary>
        /// Manual Voucher Process
        /// </summary>
        public void ManualVoucherProcess()
        {
            // Builds the manual voucher dialog with a fixed title and the menu item. ShowDialog
            // blocks until it closes.
            ZendaVan.BriroRen.Tool.ManualVoucherJSON manualVoucher = new ZendaVan.BriroRen.Tool.ManualVoucherJSON("Manual Voucher", FMData);
            manualVoucher.cwin.ShowDialog();
            // Cancelling leaves the view model's manual voucher fields untouched.
            if (manualVoucher._data.saveClicked || manualVoucher._data.printClicked)
            {
                // The chosen series and number are placed on the view model before saving or
                // printing, where the save path can read them.
                _viewModel.manualVoucherSeries = manualVoucher._data.VoucherSeries;
                _viewModel.manualVoucherNo = manualVoucher._data.VoucherNo;
                _viewModel.manualVoucher = true;
                // A number of 0 or less skips both save and print, though the flag was briefly
                // set.
                if (_viewModel.manualVoucherNo > 0)
                {

                    // Save takes precedence if both flags are somehow set.
                    if (manualVoucher._data.saveClicked)
                    {
                        SaveTransaction();
                    }

                    else if (manualVoucher._data.printClicked)
                    {
                        PrintTransaction();
                    }
                }
                // The number and flag are reset after the one save or print, so the next normal
                // save gets no manual voucher. The series is not reset.
                _viewModel.manualVoucherNo = 0;
                _viewModel.manualVoucher = false;
            }

        }

        /// <summary>
        /// Returns the header Date and passes the menu item's LockDays out through lockDays, for a
        /// caller that checks whether the date is inside the locked period.
        /// </summary>
        public DateTime GettingTransactionDate(out int lockDays)
        {
            // LockDays comes from the menu item data, not from the header.
            lockDays = FMData.LockDays;
            return _configData._headerData.GetDateTimeResultOfMember(FColumnNames.Date.ToString());
        }

        #region ITransactionControls



        /// <summary>
        /// ComboBoxLoadedProcess
        /// </summary>
        /// <param name="sender"></param>
        /// <returns></returns>
        public int ComboBoxLoadedProcess(object sender, TransColumnPropertiesData columnData)
        {
            // Returns 0 and does nothing when a combo box loads.
            return 0;
        }

        /// <summary>
        /// ComboBoxSelectionChangedProcess
        /// </summary>
        /// <param name="sender"></param>
        /// <returns></returns>
        public int ComboBoxSelectionChangedProcess(object sender, TransColumnPropertiesData columnData)
        {
            {
                // A null columnData skips everything, including the header formula pass at the
                // end.
                if (columnData != null)
                {
                    // Addresses beginning with H are header fields. Body fields are matched
                    // against the exact B1 tab name below.
                    if (columnData.Address.StartsWith("H"))
                    {
                        TransBodyFeaturesData bfdBody1 = _viewModel._dh.GetTransBodyFeaturesData(FTabs.B1.ToString(), _configData);
                        // Only the listed columns trigger extra calculations. Any other header
                        // combo box still gets the formula pass after the switch.
                        switch (columnData.ColumnName)
                        {
                            case "Branch":
                            case "Location":
                                // Branch and Location share one handler, which is passed the
                                // changed column.
                                _viewModel._th.HeaderBranchLocationStorageBinLoadingProcess(columnData, _configData);
                                break;
                            case "PriceList":
                                // The new price list is applied to every B1 row and to the product
                                // being entered in the header. Then the bill is totalled again.
                                _viewModel._fsh.PriceListCalculation(bfdBody1, _configData._headerData);
                                _viewModel._fsh.PriceListCalculationForHeader(_configData._headerData);
                                // The bill value is rebuilt from the recalculated row nets, and
                                // payments are then split again.
                                CalculateBillValue(bfdBody1);
                               
                                break;
                            case "TaxClass":
                                // A tax class change recomputes taxes on B1 rows and on the header
                                // entry, then the bill value.
                                _viewModel._fsh.SalesTaxClassCalculation(bfdBody1, _configData._headerData);
                                _viewModel._fsh.SalesTaxClassCalculationForHeader(_configData._headerData);
                                CalculateBillValue(bfdBody1);
                                break;
                            case "SalesAccount":
                                // Same round-off account step the constructor runs, applied again
                                // for the newly chosen sales account.
                                _viewModel._fsh.DefaultRoundOffAccountForSales(_configData._headerData);
                                break;
                            case "Product":
                                // Picking a product fills its base unit first, then runs the
                                // date-based product calculation on the header.
                                _viewModel._fsh.GetBaseUnitByProduct(_configData._headerData);
                                _viewModel._fsh.SalesHeaderProductCalculationForDate(_configData._headerData);
                                break;
                            case "RoundoffType":
                                // Changing the rounding type only needs the bill value rebuilt,
                                // since the rows themselves do not change.
                                CalculateBillValue(bfdBody1);

                                break;
                        }
                        // Custome Formula Calculation
                        _viewModel._helper.FunctionCalculation(_viewModel._dh.GetHeaderColumnsList(_configData), columnData, _configData._headerData);
                    }
                    else if (columnData.Address.Equals(FTabs.B1.ToString()))
                    {
                        // Body combo boxes look up B1 and the row behind the sender, and run the
                        // custom formulas on that row only.
                        TransBodyFeaturesData TransBodyFeatures = _viewModel._dh.GetTransBodyFeaturesData(FTabs.B1.ToString(), _configData);
                        // The row is found from the control that raised the event.
                        TransDynamicData rowData = _viewModel._dh.GetRowDataByControls(sender);
                        // Custome Formula Calculation
                        _viewModel._helper.FunctionCalculation(TransBodyFeatures.bodyColsList.ToArray(), columnData, rowData);
                    }

                    // A new helper instance is created for each event.
                    TransactionFunctionalityHelper _fh = new TransactionFunctionalityHelper();
                    // Runs for both header and body changes, so header formulas are refreshed
                    // after any combo box change.
                    _fh.FunctionCalculationForRowAdd(_viewModel._dh.GetHeaderColumnsList(_configData), _configData._headerData);

                }
            }
            return 0;
        }


        /// <summary>
        /// Handling Button Events
        /// </summary>
        /// <param name="sender"></param>
        /// <returns></returns>
        public int ButtonProcess(object sender, TransColumnPropertiesData columnData)
        {
            // A null columnData makes the click do nothing and return 0.
            if(columnData != null)
            {
                // B2 is fetched up front, because the body DALDEFEN button hands its rows to the
                // dialog.
                TransBodyFeaturesData bfdBody2 = _viewModel._dh.GetTransBodyFeaturesData(FTabs.B2.ToString(), _configData);

                if(columnData.Address.StartsWith("H"))
                {
                    // A button whose Tag holds pending set-off data is handled by that process
                    // alone. The named buttons below are then not checked.
                    if(columnData.Tag != null && columnData.Tag is GarlaRex.Helpers.LandevelCustomPendingsSetoffData)
                    {
                        TransBodyFeaturesData bfdBody1 = _viewModel._dh.GetTransBodyFeaturesData(FTabs.B1.ToString(), _configData);
                        // The set-off works on B1 with the current configuration. Afterwards B1's
                        // summary is refreshed.
                        new CustomPendingsSetoffHelper().CustomPendingSetoffProcess(columnData, _configData, bfdBody1);
                        // Summary refresh comes after the set-off, so totals include any rows it
                        // changed.
                        _viewModel._dh.UpdateSummaryData(bfdBody1);

                        // Clears the header product entry fields, so the next item can be entered.
                        ClearProductsFieldsInHeader();
                    }
                    else
                    {
                        // Header buttons also look up a row from the sender. Only the Ex button
                        // uses it.
                        TransDynamicData rowData = _viewModel._dh.GetRowDataByControls(sender);

                        switch (columnData.ColumnName)
                        {
                            case "Add":
                                // The header itself is passed as the row being added, along with
                                // an empty list of composite rows for the dialog.
                                AddButtonClickProcess(_configData._headerData, new List<TransDynamicData>());
                                // Focus returns to Product after each Add, including Adds rejected
                                // by validation.
                                ProductComboBoxFocus();
                                break;
                            case "BB":
                                // Buy-back resets the header quantity and rate, then splits
                                // payments again.
                                BuyBackButtonProcess();
                                break;
                            case "DiscPersFill":
                                DiscPercentageFillButtonProcess();
                                break;
                            case "PC":
                                PartyCreationProcess();
                                break;
                            case "CS":
                                BtnCustomerSearch();
                                break;
                            case "CC":
                                CustomerCreationProcess();
                                break;
                            case "Ex":
                                // Exchange receives the row found from the sender.
                                ExchangeProcess(rowData);
                                break;
                            case "CD":
                                ChargesDeductionsProcess();
                                break;
                            case "MstRefresh":
                                // Reloads master lists and rebuilds the screen.
                                MstRefreshProcess();
                                break;


                        }
                    }
                }
                else if(columnData.Address.StartsWith("B"))
                {
                    // Body buttons act only when a row can be found behind the sender.
                    TransDynamicData rowData = _viewModel._dh.GetRowDataByControls(sender);
                   
                    if(rowData != null)
                    {
                        switch (columnData.ColumnName)
                        {
                            case "DALDEFEN":
                                // ToList passes a new list holding the same B2 row objects. The
                                // dialog can change those rows, but not B2's collection.
                                DALDEFENButtonClickProcess(rowData, bfdBody2.dgBody._bodyDataSource.ToList());
                                break;



                        }
                    }
                }


            }

            return 0;
        }


        /// <summary>
        /// Master Refresh
        /// </summary>
        private void MstRefreshProcess()
        {
            // The session's master list is emptied before it is reloaded, so stale entries do not
            // remain.
            LoginUserSession.LoginSessionMstList.Clear();
            GetMstListHelper helper = new GetMstListHelper();
            // Reloads the master lists for the logged-in session.
            helper.GetLoginMstListLoading();

            // Rebuilds the screen, so combo boxes use the reloaded lists.
            RefreshTransaction();
        }


        #region ...Buttons Click Calculation...

        /// <summary>
        /// Disc Percentage Fill Button Process
        /// </summary>
        private void DiscPercentageFillButtonProcess()
        {
            // Applies the header DiscPercentage to every B1 row as its DiscRate. Then each row's
            // discount and taxes are recomputed and the bill is totalled again.
            TransBodyFeaturesData bfd = _viewModel._dh.GetTransBodyFeaturesData(FTabs.B1.ToString(), _configData);
            for (int i = 0; i < bfd.dgBody._bodyDataSource.Count(); i++)
            {
                // Example: header DiscPercentage 10 sets DiscRate 10 on every row, overwriting
                // per-row rates.
                bfd.dgBody._bodyDataSource[i].AssignKeyValue(FColumnNames.DiscRate.ToString(), _configData._headerData.GetDecimalResultOfMember(FColumnNames.DiscPercentage.ToString()));

                // Discount comes from the new rate, then after-discount and taxes follow, in the
                // same order used everywhere else, with the header's Inclusive flag.
                _viewModel._fsh.GetDiscValue(bfd.dgBody._bodyDataSource[i]);
                _viewModel._fsh.GetAfterDiscCalculation(bfd.dgBody._bodyDataSource[i], _configData._headerData.GetBoolResultOfMember(FColumnNames.Inclusive.ToString()));
                _viewModel._fsh.GetTaxesCalculation(bfd.dgBody._bodyDataSource[i], _configData._headerData.GetBoolResultOfMember(FColumnNames.Inclusive.ToString()));
            }

            // Summary and bill value are updated once, after all rows.
            _viewModel._dh.UpdateSummaryData(bfd);
            CalculateBillValue(bfd);

            // The header percentage is reset to 0 after use, so it takes effect only once per
            // press.
            _configData._headerData.AssignKeyValue(FColumnNames.DiscPercentage.ToString(), (decimal)0);
        }

        /// <summary>
        /// Charges and Deductions Process
        /// </summary>
        private void ChargesDeductionsProcess()
        {
            // The dialog is built from the header data and the literal 2. The bill value is
            // recomputed before it is disposed.
            using (ChargesDeductionsJSONUC win = new ChargesDeductionsJSONUC(_configData._headerData, 2))
            {
                TransBodyFeaturesData bfd = _viewModel._dh.GetTransBodyFeaturesData(FTabs.B1.ToString(), _configData);
                // Recalculation adds CDTotalCharges and subtracts CDDeductions from the net sum.
                // See CalculateNetWithCD.
                CalculateBillValue(bfd);
            }
        }

        /// <summary>
        /// CustomerCreationProcess
        /// </summary>
        private void CustomerCreationProcess()
        {
            // The using block is empty, so all the work happens in the constructor, and the window
            // is disposed at once.
            using (CustomerCreation win = new CustomerCreation( _configData._headerData)) { }
        }

        /// <summary>
        /// Exchange Process
        /// </summary>
        private void ExchangeProcess(TransDynamicData rowData)
        {
            // After the exchange window runs, the header quantity is set to 1 and payments are
            // split again, taking in any ExchangeAmount now in the header.
            using (Exchange win = new Exchange(FMData, rowData))
            {
                // The integer 1 is assigned, not a decimal literal as in BuyBackButtonProcess.
                _configData._headerData.AssignKeyValue(FColumnNames.Qty.ToString(), 1);
                // The exchange amount is subtracted from the bill when cash, card and balance are
                // worked out again.
                AssignCashCardValues();
            }
        }

        /// <summary>
        /// Party Creation Process
        /// </summary>
        private void PartyCreationProcess()
        {
            // Opens account creation in a fixed 950 by 800 window, titled for customer creation.
            GarlaRex.Masters.AccountsCreationUC AccountsCreationWin = new GarlaRex.Masters.AccountsCreationUC(new LandevelMenuItemData());
            // The window has Ok and Cancel buttons. ShowDialog below blocks until it closes.
            CustomWindow cwin = new CustomWindow(AccountsCreationWin, "Ok", "Cancel", "Customer Creation");
            cwin.Height = 800;
            cwin.Width = 950;
            cwin.ShowDialog();
            // The new account's Id comes back through the control's Tag. A null Tag means nothing
            // was created.
            if (AccountsCreationWin.Tag != null)
            {
                long transId = 0;
                // A Tag that does not parse leaves the Id at 0, and a 0-Id party is still assigned
                // below.
                long.TryParse(AccountsCreationWin.Tag.ToString(), out transId);
                // The Party control is looked up by name among the header columns.
                object obj = _viewModel._dh.GetControlByColumnName(_viewModel._dh.GetHeaderColumnsList(_configData), "Party");
                if (obj != null)
                {
                    ComboBox cmb = obj as ComboBox;
                    if (cmb != null)
                    {
                        List<CommonMstData> customersList = new List<CommonMstData>();
                        CommonMstData cmbData = new CommonMstData() { Id = transId, Name = new GetMstListHelper().GetMstNameById(transId.ToString()) };
                        customersList.Add(cmbData);
                        // The combo box's items are replaced with a one-item list holding only the
                        // new party, so other parties are no longer listed until it is reloaded.
                        cmb.ItemsSource = customersList;
                        // The header value is set directly as well, so it matches what the combo
                        // box shows.
                        _configData._headerData.AssignKeyValue(FColumnNames.Party.ToString(), cmbData);
                    }
                }
            }
        }

        /// <summary>
        /// BtnCustomerSearch
        /// </summary>
        private void BtnCustomerSearch()
        {
            // The search window is built and disposed in place. The using block does no other
            // work.
            using (CustomerSearch win = new CustomerSearch(_configData._headerData)) { }
        }

        /// <summary>
        /// Buy Back Button Process
        /// </summary>
        private void BuyBackButtonProcess()
        {
            // After buy-back, the header entry is reset to quantity 1 and rate 0, and payments are
            // split again, taking in BBAmt.
            using (BuyBack win = new BuyBack(_configData._headerData))
            {
                // Header Qty and Rate are reset after the window, ready for the next item.
                _configData._headerData.AssignKeyValue(FColumnNames.Qty.ToString(), 1);
                _configData._headerData.AssignKeyValue(FColumnNames.Rate.ToString(), (decimal)0);
                AssignCashCardValues();
            }
        }

        /// <summary>
        /// Add Button Click Process
        /// </summary>
        private void AddButtonClickProcess(TransDynamicData rowData, List<TransDynamicData> cpBodyDataSource)
        {
            // A product Id of 0 or less means no product was picked, and the "empty" warning is
            // shown.
            if (rowData.GetCommonMstDataResultOfMember(FColumnNames.Product.ToString()).Id > 0)
            {
                // Quantities below 1 are refused. Example: 0.5 shows the warning and adds nothing.
                if (rowData.GetDecimalResultOfMember(FColumnNames.Qty.ToString()) >= 1)
                {
                    // With WithoutInverntory set, every product is added as a plain product,
                    // skipping the serial and composite dialogs.
                    if(rowData.GetBoolResultOfMember(FColumnNames.WithoutInverntory.ToString()))
                    {
                        NormalProductsAdding(rowData);
                    }
                    else
                    {
                        // 1 and 4 follow the existing case comments. Any other value is added as a
                        // plain product.
                        switch (rowData.GetIntResultOfMember(FColumnNames.IsSerialNoProduct.ToString()))
                        {
                            case 1: // SerialNo Products
                                AddSerialNoProductsProcess(rowData);
                                break;
                            case 4: // Composite Products
                                // Composite products get the caller's list of rows, which is empty
                                // for the header Add button.
                                AddCompositeProductProcess(rowData, cpBodyDataSource);
                                break;
                            default:
                                NormalProductsAdding(rowData);
                                break;
                        }
                    }
                    
                }
                else
                    new CustomMessageBox(MessageType.Warning, "Qty should not be less than One.").ShowDialog();
            }
            else
            {
                new CustomMessageBox(MessageType.Warning, "Product Should not be empty.").ShowDialog();

            }


        }


       /// <summary>
       /// Adds a plain product with the single barcode that GetBarcodeOFNormalProduct returns for
       /// it, then clears the header entry fields.
       /// </summary>
       private void NormalProductsAdding(TransDynamicData rowData)
        {
            // One barcode is fetched by product Id. Whatever it returns is wrapped in a one-item
            // list.
            CommonMstData barcodeData = new LandevelBarcodeHelper().GetBarcodeOFNormalProduct(rowData.GetCommonMstDataResultOfMember(FColumnNames.Product.ToString()).Id);
            List<CommonMstData> barcodeList = new List<CommonMstData>();
            barcodeList.Add(barcodeData);
            // The list is stored on the header row as well as passed on, so AddAllProductsToBody
            // sees the same object.
            rowData.AssignKeyValue(FColumnNames.BarcodesList.ToString(), barcodeList);
            // Either merges into an existing B1 line for the product or adds a new one, depending
            // on DoNotAppendQtyWhileScanning.
            AddAllProductsToBody(rowData, barcodeList);
            ClearProductsFieldsInHeader();
        }

        /// <summary>
        /// Handles the DALDEFEN button on an existing body row. Serial products (1) reopen the
        /// barcode picker for the row, composite products (4) reopen the parts dialog, and other
        /// types do nothing. The product and quantity checks match the Add button's.
        /// </summary>
        private void DALDEFENButtonClickProcess(TransDynamicData rowData, List<TransDynamicData> cpBodyDataSource)
        {

            // The same product check as AddButtonClickProcess, but here on the grid row.
            if (rowData.GetCommonMstDataResultOfMember(FColumnNames.Product.ToString()).Id > 0)
            {
                if (rowData.GetDecimalResultOfMember(FColumnNames.Qty.ToString()) >= 1)
                {


                    // No default case, so plain products ignore the button.
                    switch (rowData.GetIntResultOfMember(FColumnNames.IsSerialNoProduct.ToString()))
                    {
                        case 1: // SerialNo Products
                            DALDEFENBtnProductProcess(rowData);
                            break;
                        case 4: // Composite Products
                            DALDEFENBtnCompositeProductProcess(rowData, cpBodyDataSource);
                            break;
                    }
                }
                else
                    new CustomMessageBox(MessageType.Warning, "Qty should not be less than One.").ShowDialog();
            }
            else
            {
                new CustomMessageBox(MessageType.Warning, "Product Should not be empty.").ShowDialog();

            }


        }

        /// <summary>
        /// Resets header group H1 after an item is added. Its field values are cleared, Barcodes
        /// and BarcodesList are reset, and focus goes back to Product. Other header groups keep
        /// their values.
        /// </summary>
        private void ClearProductsFieldsInHeader()
        {
            // Walks every header group, but only the one addressed H1 is changed.
            foreach (TransHeaderFeaturesData headerFeaturesData in _configData.TransHeaderColsList)
            {
                // Payment and total fields in other groups are not touched.
                if (headerFeaturesData.address.Equals(FTabs.H1.ToString()))
                {
                    // Clears the values of H1's columns in _headerData.
                    _viewModel._valHel.HeaderValueClearingProcess(headerFeaturesData.headerColsList, _configData._headerData);

                    _configData._headerData.AssignKeyValue(FColumnNames.Barcodes.ToString(), string.Empty);
                    // A plain object is stored instead of a list. The "is List<CommonMstData>"
                    // checks elsewhere then treat the header as having no barcodes.
                    _configData._headerData.AssignKeyValue(FColumnNames.BarcodesList.ToString(), new object());

                    // The Product column is found by name in H1, and its control gets focus.
                    TransColumnPropertiesData[] colData = headerFeaturesData.headerColsList.Where(x => x.ColumnName.Equals(FColumnNames.Product.ToString())).ToArray();
                    if (colData != null && colData.Count() > 0)
                    {
                        if (colData[0].Element != null)
                        {
                            if (colData[0].Element is ComboBox)
                            {
                                (colData[0].Element as ComboBox).Focus();
                            }
                        }
                    }

                }
            }
        }

        #endregion
        #region CheckBoxProcess

        /// <summary>
        /// CheckBoxProcess
        /// </summary>
        /// <param name="sender"></param>
        /// <returns></returns>
        public int CheckBoxProcess(object sender, TransColumnPropertiesData columnData)
        {
            // A null columnData does nothing. Body checkboxes have an empty branch.
            if (columnData != null)
            {
                // Only header checkboxes act. B-addressed checkboxes reach an empty branch.
                if (columnData.Address.StartsWith("H"))
                {
                    TransBodyFeaturesData bfdBody1 = _viewModel._dh.GetTransBodyFeaturesData(FTabs.B1.ToString(), _configData);
                    switch (columnData.ColumnName)
                    {
                        // Toggling Inclusive recomputes B1 rows and the header entry, since
                        // tax-inclusive prices change every tax value, and then the bill value.
                        case "Inclusive":
                            _viewModel._fsh.InclusiveCalculation(bfdBody1, _configData._headerData);
                            _viewModel._fsh.InclusiveCalculationForHeader(_configData._headerData);
                            CalculateBillValue(bfdBody1);
                            break;

                        // ByCard only changes how the amount due is split between cash and card.
                        // Row values stay as they are.
                        case "ByCard": // By Card
                            AssignCashCardValues();
                            break;
                        case "IsFinance":
                            // The checkbox's own state decides whether the finance band is added
                            // or removed.
                            IsFinanceClickProcess(sender, columnData);
                            break;
                        // CB toggles credit. The split below moves the amount due into
                        // BalanceTotal.
                        case "CB":
                            AssignCashCardValues();
                            break;
                        case "WithoutInverntory":
                            // Hides or shows the inventory-related parts of the screen.
                            WithoutInvertoryProcess();
                            break;
                    }
                }
                else if (columnData.Address.StartsWith("B"))
                {

                }
            }
            return 0;
        }

        /// <summary>
        /// When WithoutInverntory is set, it hides the B2 tab and the DALDEFEN and Barcodes
        /// columns, empties B1, and rebuilds totals. When the flag is cleared, it shows them again.
        /// Rows removed from B1 are not restored.
        /// </summary>
        private void WithoutInvertoryProcess()
        {
            // Reads the flag as the checkbox left it.
            if(_configData._headerData.GetBoolResultOfMember(FColumnNames.WithoutInverntory.ToString()))
            {
                TransBodyFeaturesData bfdBody2 = _viewModel._dh.GetTransBodyFeaturesData(FTabs.B2.ToString(), _configData);
                // Bodies without a tab item are skipped, and the rest still runs.
                if(bfdBody2.tabItem != null)
                {
                    bfdBody2.tabItem.Visibility = Visibility.Collapsed;
                }
                // Related DALDEFEN Columns hidden.
                TransBodyFeaturesData bfdBody1 = _viewModel._dh.GetTransBodyFeaturesData(FTabs.B1.ToString(), _configData);
                if (bfdBody1.bodyColsList.Count() > 0)
                {
                    // All B1 rows are removed when inventory is turned off, because they were
                    // added with barcode handling. B2's rows stay as they are.
                    bfdBody1.dgBody._bodyDataSource.Clear();
                    // Matches the columns named DALDEFEN or Barcodes in B1's configured columns.
                    TransColumnPropertiesData[] daldefenList = bfdBody1.bodyColsList.Where(x => x.ColumnName.Equals(FColumnNames.DALDEFEN.ToString()) || x.ColumnName.Equals(FColumnNames.Barcodes.ToString())).ToArray();
                    if(daldefenList != null && daldefenList.Count() >0)
                    {
                        for (int i = 0; i < daldefenList.Count(); i++)
                        {
                            // ColIndex is used for both the body and footer grids, so they must
                            // have the same column layout.
                            bfdBody1.dgBody.Columns[daldefenList[i].ColIndex].Visibility = Visibility.Collapsed;
                            bfdBody1.dgFooter.Columns[daldefenList[i].ColIndex].Visibility = Visibility.Collapsed;
                        }
                    }

                    // Run after rows are cleared, so summary and bill value come out of an empty
                    // body.
                    bfdBody1.dgBody.UpdateSummaryData(bfdBody1);

                    // With B1 empty, CalculateBillValue does nothing, so the header's earlier bill
                    // value and payments stay as they were.
                    CalculateBillValue(bfdBody1);
                }
            }
            else
            {
                // Making B2 visible again leaves its rows unchanged.
                TransBodyFeaturesData bfdBody2 = _viewModel._dh.GetTransBodyFeaturesData(FTabs.B2.ToString(), _configData);
                if (bfdBody2.tabItem != null)
                {
                    bfdBody2.tabItem.Visibility = Visibility.Visible;
                }
                // Related DALDEFEN Columns shown.
                TransBodyFeaturesData bfdBody1 = _viewModel._dh.GetTransBodyFeaturesData(FTabs.B1.ToString(), _configData);
                // The same columns are shown again in the body and footer. B1's rows are not
                // cleared in this direction.
                if (bfdBody1.bodyColsList.Count() > 0)
                {
                    TransColumnPropertiesData[] daldefenList = bfdBody1.bodyColsList.Where(x => x.ColumnName.Equals(FColumnNames.DALDEFEN.ToString()) || x.ColumnName.Equals(FColumnNames.Barcodes.ToString())).ToArray();
                    if (daldefenList != null && daldefenList.Count() > 0)
                    {
                        for (int i = 0; i < daldefenList.Count(); i++)
                        {
                            bfdBody1.dgBody.Columns[daldefenList[i].ColIndex].Visibility = Visibility.Visible;
                            bfdBody1.dgFooter.Columns[daldefenList[i].ColIndex].Visibility = Visibility.Visible;
                        }
                    }

                }
            }
        }


        /// <summary>
        /// IsFinanceClickProcess
        /// </summary>
        /// <param name="sender"></param>
        private void IsFinanceClickProcess(object sender, TransColumnPropertiesData columnData)
        {
            // Only a CustomCheckBox sender is handled. Other senders leave the band unchanged.
            CustomCheckBox cbx = sender as CustomCheckBox;
            if (cbx != null)
            {
                // IsChecked is a nullable bool. .Value turns its current state into add (true) or
                // remove (false).
                IsFinanceCheckUnCheckProcess(cbx.IsChecked.Value, columnData);
            }
        }

        #endregion

        #region IsFinance Band Concepts

        /// <summary>
        /// IsFinanceBandColumnsAddOrRemoveProcess
        /// </summary>
        /// <param name="istrue"></param>
        private void IsFinanceBandColumnsAddOrRemoveProcess(bool istrue)
        {
            // Acts only when IsFinance is true in the header. When it is false, neither adding nor
            // removing happens here.
            if (_configData._headerData.GetBoolResultOfMember(FColumnNames.IsFinance.ToString()))
            {
                // The IsFinance column is looked up in headerConfigList, and its address tells the
                // design helper where the band goes.
                TransColumnPropertiesData colData = _viewModel._dh.GetColumnPropertiesDataByColumnName(_configData.headerConfigList.ToArray(), FColumnNames.IsFinance.ToString());
                if (colData != null)
                    IsFinanceCheckUnCheckProcess(istrue, colData);
            }
        }

        /// <summary>
        /// IsFinanceCheckUnCheckProcess
        /// </summary>
        /// <param name="isChecked"></param>
        private void IsFinanceCheckUnCheckProcess(bool isChecked, TransColumnPropertiesData columnData)
        {
            // The list passed to the design helper holds the two band fields, Financier and
            // AuthCode.
            List<string> netRemoved = new List<string>();
            netRemoved.Add(FColumnNames.Financier.ToString());
            netRemoved.Add(FColumnNames.AuthCode.ToString());
            if (isChecked)
            {
                // Adds the fields next to the IsFinance column's address, inside the main grid.
                new DesignControlsHelper().AddHeaderFields(_viewModel.mainGrid, columnData.ColumnName, columnData.Address, _configData, netRemoved, _viewModel._dh);
            }
            else
            {
                // Removing needs no column name, only the address and the field list.
                new DesignControlsHelper().RemoveHeaderFields(_viewModel.mainGrid, columnData.Address, _configData, netRemoved);
            }
        }


        #endregion


        #region ...Cash, Card and UPI Calculation...

        /// <summary>
        /// Assign Cash And Card Values
        /// </summary>
        private void AssignCashCardValues()
        {
            // Splits the amount due across the payment fields. The amount due is BillValue minus
            // BBAmt minus ExchangeAmount. Example: bill 1000, buy-back 200, exchange 100 gives 700
            // due. On credit it all goes to BalanceTotal. With ByCard it all goes to Card,
            // otherwise to Cash. An amount of 0 or less sets every payment field and the balance
            // to 0.
            TransBodyFeaturesData bfd = _viewModel._dh.GetTransBodyFeaturesData(FTabs.B1.ToString(), _configData);
            // With no B1 rows, nothing is changed, so the old payment values stay.
            if (bfd.dgBody._bodyDataSource.Count > 0)
            {
                // All three amounts are read once, so every branch uses the same figures.
                decimal billValue = _configData._headerData.GetDecimalResultOfMember(FColumnNames.BillValue.ToString());
                decimal exAmt = _configData._headerData.GetDecimalResultOfMember(FColumnNames.ExchangeAmount.ToString());
                decimal bbAmt = _configData._headerData.GetDecimalResultOfMember(FColumnNames.BBAmt.ToString());

                // Credit takes precedence over ByCard: no money is collected now.
                if (_configData._headerData.GetBoolResultOfMember(FColumnNames.CB.ToString()))
                {
                    _configData._headerData.AssignKeyValue(FColumnNames.Cash.ToString(), (decimal)0);
                    _configData._headerData.AssignKeyValue(FColumnNames.Card.ToString(), (decimal)0);
                    _configData._headerData.AssignKeyValue(FColumnNames.UPI.ToString(), (decimal)0);
                    _configData._headerData.AssignKeyValue(FColumnNames.Refund.ToString(), (decimal)0);
                    // The full amount due becomes the balance. Example: 700 due gives BalanceTotal
                    // 700, with cash, card, UPI and refund all 0.
                    _configData._headerData.AssignKeyValue(FColumnNames.BalanceTotal.ToString(), billValue - bbAmt - exAmt);
                }
                else
                {

                    // Only a positive amount due is split. Exactly 0 falls to the all-zero branch.
                    if (billValue - bbAmt - exAmt > 0)
                    {
                        // ByCard sends the whole amount to Card and none to UPI. UPI is never
                        // filled here.
                        if (_configData._headerData.GetBoolResultOfMember(FColumnNames.ByCard.ToString()))
                        {
                            _configData._headerData.AssignKeyValue(FColumnNames.Cash.ToString(), (decimal)0);
                            _configData._headerData.AssignKeyValue(FColumnNames.UPI.ToString(), (decimal)0);
                            // Example: 700 due by card gives Card 700 and BalanceTotal 0.
                            _configData._headerData.AssignKeyValue(FColumnNames.Card.ToString(), billValue - bbAmt - exAmt);
                            _configData._headerData.AssignKeyValue(FColumnNames.Refund.ToString(), (decimal)0);
                            _configData._headerData.AssignKeyValue(FColumnNames.BalanceTotal.ToString(), (decimal)0);
                            
                        }
                        else
                        {
                            // The default is cash for the whole amount, with nothing left owing.
                            _configData._headerData.AssignKeyValue(FColumnNames.Cash.ToString(), billValue - bbAmt - exAmt);
                            _configData._headerData.AssignKeyValue(FColumnNames.Card.ToString(), (decimal)0);
                            _configData._headerData.AssignKeyValue(FColumnNames.UPI.ToString(), (decimal)0);
                            _configData._headerData.AssignKeyValue(FColumnNames.Refund.ToString(), (decimal)0);
                            _configData._headerData.AssignKeyValue(FColumnNames.BalanceTotal.ToString(), (decimal)0);
                        }
                        
                       
                        
                    }
                    else
                    {
                        // When buy-back and exchange cover the bill or more, everything is set to
                        // 0, including Refund. CalculateRefund is not called here.
                        _configData._headerData.AssignKeyValue(FColumnNames.Cash.ToString(), (decimal)0);
                        _configData._headerData.AssignKeyValue(FColumnNames.Card.ToString(), (decimal)0);
                        _configData._headerData.AssignKeyValue(FColumnNames.UPI.ToString(), (decimal)0);
                        _configData._headerData.AssignKeyValue(FColumnNames.Refund.ToString(), (decimal)0);
                        _configData._headerData.AssignKeyValue(FColumnNames.BalanceTotal.ToString(), (decimal)0);
                    }
                }
            }
        }

        /// <summary>
        /// Calculate Bill Value
        /// </summary>
        /// <param name="bfd"></param>
        private void CalculateBillValue(TransBodyFeaturesData bfd)
        {
            // An empty B1 leaves BillValue and the payment fields unchanged.
            if (bfd.dgBody._bodyDataSource.Count > 0)
            {
                // The bill starts from the sum of every B1 row's Net. Example: 500.40 and 300 give
                // 800.40.
                decimal net = bfd.dgBody._bodyDataSource.Sum(x => x.GetDecimalResultOfMember(FColumnNames.Net.ToString()));
                // Charges are added and deductions subtracted. Example: 800.40 + 50 − 20 = 830.40.
                decimal net1 = CalculateNetWithCD(net);
                // Round-off writes the rounded result into the header's BillValue member, using
                // the header's rounding settings.
                _viewModel._fsh.CalculateRoundoff(FColumnNames.BillValue.ToString(), net1, _configData._headerData);

                // Payments are always split again after the bill value changes, so typed cash or
                // card amounts are replaced.
                AssignCashCardValues();
            }
        }
        /// <summary>
        /// Calculate Net Value With CD
        /// </summary>
        /// <param name="net"></param>
        /// <returns></returns>
        private decimal CalculateNetWithCD(decimal net)
        {
            // Missing values read as whatever the accessor gives for an unset member. The caller
            // uses the result as it is.
            decimal d = _configData._headerData.GetDecimalResultOfMember(FColumnNames.CDDeductions.ToString());
            decimal c = _configData._headerData.GetDecimalResultOfMember(FColumnNames.CDTotalCharges.ToString());

            // Example: net 1000, charges 40, deductions 15 gives 1025.
            return net + c - d;
        }

        /// <summary>
        /// Calculate Refund
        /// </summary>
        private void CalculateRefund()
        {
            // Works out change or balance after the cashier types cash, card or UPI amounts.
            decimal billValue = _configData._headerData.GetDecimalResultOfMember(FColumnNames.BillValue.ToString());
            decimal exAmt = _configData._headerData.GetDecimalResultOfMember(FColumnNames.ExchangeAmount.ToString());
            decimal bbAmt = _configData._headerData.GetDecimalResultOfMember(FColumnNames.BBAmt.ToString());
            decimal cashAmt = _configData._headerData.GetDecimalResultOfMember(FColumnNames.Cash.ToString());
            decimal cardAmt = _configData._headerData.GetDecimalResultOfMember(FColumnNames.Card.ToString());
            decimal upiAmt = _configData._headerData.GetDecimalResultOfMember(FColumnNames.UPI.ToString());
            // A negative bill goes to the else branch: everything paid counts as refund.
            if (billValue >= 0)
            {
                // Paying at least the amount due gives change. Example: bill 1000, buy-back 100,
                // cash 950 gives refund 50 and balance 0.
                if (cashAmt + cardAmt + upiAmt >= billValue - bbAmt - exAmt)
                {
                    // Refund is what was paid minus the amount due after buy-back and exchange.
                    _configData._headerData.AssignKeyValue(FColumnNames.Refund.ToString(), cashAmt + cardAmt + upiAmt - (billValue - bbAmt - exAmt));
                    _configData._headerData.AssignKeyValue(FColumnNames.BalanceTotal.ToString(), (decimal)0);
                }
                else if (cashAmt + cardAmt + upiAmt < billValue)
                {
                    _configData._headerData.AssignKeyValue(FColumnNames.Refund.ToString(), (decimal)0);
                    // Example: bill 1000, buy-back 100, cash 500. 500 is below both 900 and 1000,
                    // so the balance is 900 − 500 = 400 and the refund is 0.
                    _configData._headerData.AssignKeyValue(FColumnNames.BalanceTotal.ToString(), billValue - bbAmt - exAmt - (cashAmt + cardAmt + upiAmt));
                }
            }
            else
            {
                // Example: bill −50 with 20 paid gives refund 20 and balance 0.
                _configData._headerData.AssignKeyValue(FColumnNames.Refund.ToString(), cashAmt + cardAmt + upiAmt);
                _configData._headerData.AssignKeyValue(FColumnNames.BalanceTotal.ToString(), (decimal)0);
            }
        }

        #endregion

        /// <summary>
        /// Adds a composite product. After the bin check, it opens the parts dialog with barcodes
        /// already used by this product's B2 parts. On OK it merges into or adds the parent row in
        /// B1, then merges the dialog's parts into B2 under the parent's position. Cancelling the
        /// dialog changes nothing.
        /// </summary>
        private void AddCompositeProductProcess(TransDynamicData rowData, List<TransDynamicData> cpBodyDataSource)
        {
            // Stops here, with a warning, when no storage bin is chosen in the header.
            if (BinValidation())
            {
                // B2, the parts body, is read for barcodes already used by this product.
                TransBodyFeaturesData bfd = _viewModel._dh.GetTransBodyFeaturesData(FTabs.B2.ToString(), _configData);
                // to fetch the existing products list
                List<TransDynamicData> ExistedList = bfd.dgBody._bodyDataSource.Where(x => x.GetCommonMstDataResultOfMember(FColumnNames.Product.ToString()).Id.Equals(rowData.GetCommonMstDataResultOfMember(FColumnNames.Product.ToString()).Id)).ToList();

                List<CommonMstData> barcodesList = new List<CommonMstData>();
                // Barcodes from every part row of this product are gathered, so the dialog can
                // tell them apart from new ones.
                if (ExistedList != null && ExistedList.Count > 0)
                {
                    for (int j = 0; j < ExistedList.Count(); j++)
                    {
                        if (ExistedList[j].GetObjectResultOfMember(FColumnNames.BarcodesList.ToString()) != null && ExistedList[j].GetObjectResultOfMember(FColumnNames.BarcodesList.ToString()) is List<CommonMstData>)
                        {
                            barcodesList.AddRange(ExistedList[j].GetObjectResultOfMember(FColumnNames.BarcodesList.ToString()) as List<CommonMstData>);
                        }
                    }
                }

                // The dialog gets the header row, the caller's part rows, the collected barcodes,
                // the header bin Id and true.
                DALDEFENSalesCompositeProductsDesign win = new DALDEFENSalesCompositeProductsDesign(rowData, cpBodyDataSource, barcodesList, _configData._headerData.GetCommonMstDataResultOfMember(FColumnNames.StorageBin.ToString()).Id, true);

                // Nothing below runs unless OK was clicked.
                if (win.cwin.OKClicked)
                {
                    // Handling DALDEFEN Body
                    TransBodyFeaturesData daldefenBodyFeatures = _viewModel._dh.GetTransBodyFeaturesData(FTabs.B1.ToString(), _configData);
                    // Looks for an existing B1 line for the same product, to add quantity to it
                    // rather than add a second line.
                    List<TransDynamicData> excitedList1 = daldefenBodyFeatures.dgBody._bodyDataSource.Where(x => x.GetCommonMstDataResultOfMember(FColumnNames.Product.ToString()).Id.Equals(rowData.GetCommonMstDataResultOfMember(FColumnNames.Product.ToString()).Id)).ToList();
                    // When the line exists, its Qty grows by the header Qty, and gross, discount,
                    // after-discount and taxes are recomputed in order.
                    if (excitedList1 != null && excitedList1.Count > 0)
                    {
                        // Example: line Qty 2 plus entered Qty 1 gives 3.
                        excitedList1[0].AssignKeyValue(FColumnNames.Qty.ToString(), excitedList1[0].GetDecimalResultOfMember(FColumnNames.Qty.ToString()) + rowData.GetDecimalResultOfMember(FColumnNames.Qty.ToString()));
                        _viewModel._fsh.GetGrossValue(excitedList1[0]);

                        _viewModel._fsh.GetDiscValue(excitedList1[0]);
                        _viewModel._fsh.GetAfterDiscCalculation(excitedList1[0], _configData._headerData.GetBoolResultOfMember(FColumnNames.Inclusive.ToString()));
                        _viewModel._fsh.GetTaxesCalculation(excitedList1[0], _configData._headerData.GetBoolResultOfMember(FColumnNames.Inclusive.ToString()));
                        _viewModel._dh.UpdateSummaryData(daldefenBodyFeatures);
                        CalculateBillValue(daldefenBodyFeatures);
                    }
                    else
                    {
                        // A new line is appended with the dialog's barcodes, and its RefRNo is its
                        // new 1-based position.
                        AddProductsToBody(daldefenBodyFeatures, rowData, win.barcodesList);
                    }

                    // The parent position for new parts: the existing line's index + 1, or the new
                    // B1 count, since the new line was just appended last. Example: adding to a
                    // 2-row B1 gives 3.
                    int parentRNo = (excitedList1 != null && excitedList1.Count > 0) ? daldefenBodyFeatures.dgBody._bodyDataSource.IndexOf(excitedList1[0]) + 1 : daldefenBodyFeatures.dgBody._bodyDataSource.Count();

                    // To Handle the Body Barcode and QTY
                    int rDCount = bfd.dgBody._bodyDataSource.Count();
                    // An empty B2 is handled separately below, by replacing the whole collection.
                    if (rDCount > 0)
                    {

                        // Each dialog part is merged by its CompositeProduct Id.
                        for (int i = 0; i < win._daldefenBodyDataSource.Count(); i++)
                        {

                            // The match is on CompositeProduct Id alone, across every parent row
                            // in B2.
                            List<TransDynamicData> rd1 = bfd.dgBody._bodyDataSource.Where(x => x.GetCommonMstDataResultOfMember(FColumnNames.CompositeProduct.ToString()).Id.Equals(win._daldefenBodyDataSource[i].GetCommonMstDataResultOfMember(FColumnNames.CompositeProduct.ToString()).Id)).ToList();
                            // Existing parts have Qty, barcode text and barcode list extended. New
                            // parts are added with the parent's position.
                            if (rd1 != null && rd1.Count > 0)
                            {
                                // rDCount was taken before any parts were added, so rows added in
                                // this loop are not scanned again.
                                for (int j = 0; j < rDCount; j++)
                                {
                                    long id = bfd.dgBody._bodyDataSource[j].GetCommonMstDataResultOfMember(FColumnNames.CompositeProduct.ToString()).Id;
                                    if (id.Equals(win._daldefenBodyDataSource[i].GetCommonMstDataResultOfMember(FColumnNames.CompositeProduct.ToString()).Id))
                                    {
                                        // Example: an existing part with Qty 2, and the dialog
                                        // adds 1, gives 3.
                                        bfd.dgBody._bodyDataSource[j].AssignKeyValue(FColumnNames.Qty.ToString(), bfd.dgBody._bodyDataSource[j].GetDecimalResultOfMember(FColumnNames.Qty.ToString()) + win._daldefenBodyDataSource[i].GetDecimalResultOfMember(FColumnNames.Qty.ToString()));
                                        // Barcode text is joined with a comma. Example: "A,B" and
                                        // "C" give "A,B,C".
                                        bfd.dgBody._bodyDataSource[j].AssignKeyValue(FColumnNames.Barcodes.ToString(), bfd.dgBody._bodyDataSource[j].GetStringResultOfMember(FColumnNames.Barcodes.ToString()) + "," + win._daldefenBodyDataSource[i].GetStringResultOfMember(FColumnNames.Barcodes.ToString()));

                                        // Added on 15-07-2021
                                        List<PrivoLia.CommonMstData> l1 = win._daldefenBodyDataSource[i].GetObjectResultOfMember(FColumnNames.BarcodesList.ToString()) as List<PrivoLia.CommonMstData>;
                                        // The dialog's list is appended only when the existing row
                                        // already holds a list of that type. Otherwise only Qty
                                        // and text change.
                                        if (bfd.dgBody._bodyDataSource[j].GetObjectResultOfMember(FColumnNames.BarcodesList.ToString()) != null && bfd.dgBody._bodyDataSource[j].GetObjectResultOfMember(FColumnNames.BarcodesList.ToString()) is List<PrivoLia.CommonMstData>)
                                        {
                                            List<PrivoLia.CommonMstData> l = bfd.dgBody._bodyDataSource[j].GetObjectResultOfMember(FColumnNames.BarcodesList.ToString()) as List<PrivoLia.CommonMstData>;
                                            // AddRange changes the stored list in place. The
                                            // assignment then stores the same object again.
                                            l.AddRange(l1);
                                            bfd.dgBody._bodyDataSource[j].AssignKeyValue(FColumnNames.BarcodesList.ToString(), l);
                                        }
                                    }
                                }
                            }
                            else
                            {
                                // A new part's RefRNo is the position of its parent row in the
                                // first body, whether just added or already present.
                                win._daldefenBodyDataSource[i].AddMemberToDict(FColumnNames.RefRNo.ToString(), parentRNo); // Added for Composite Trans
                                // The dialog's row object itself is added to B2, not a copy.
                                bfd.dgBody._bodyDataSource.Add(win._daldefenBodyDataSource[i]);
                            }
                        }
                    }
                    else
                    {
                        // A new ObservableCollection is built from the dialog rows and replaces
                        // B2's collection, instead of adding to the old one.
                        bfd.dgBody._bodyDataSource = new ObservableCollection<TransDynamicData>(win._daldefenBodyDataSource);

                        // Added for Composite Products
                        for (int i = 0; i < bfd.dgBody._bodyDataSource.Count(); i++)
                        {
                            // Every dialog part gets the parent's position as RefRNo.
                            bfd.dgBody._bodyDataSource[i].AddMemberToDict(FColumnNames.RefRNo.ToString(), parentRNo); // Added for Composite Trans
                        }

                        // The grid is bound to the new collection, since it was still showing the
                        // replaced one.
                        bfd.dgBody.ItemsSource = bfd.dgBody._bodyDataSource;
                    }

                    // Summary is refreshed for B2 after the parts change.
                    _viewModel._dh.UpdateSummaryData(bfd);
                    // Resets the header entry and focuses Product, ready for the next item.
                    ClearProductsFieldsInHeader();
                }
            }
        }

        /// <summary>
        /// Collects the barcodes of the given part rows into one list. After a row is looked at, if
        /// nothing has been gathered yet, the list becomes rowData's own BarcodesList when it has
        /// one. An empty or null list1 returns an empty list.
        /// </summary>
        private List<CommonMstData> GetExistingBarcodesList(List<TransDynamicData> list1, TransDynamicData rowData)
        {
            // Starts as a new list, so the return value is never null.
            List<CommonMstData> barcodesList = new List<CommonMstData>();
            if (list1 != null && list1.Count > 0)
            {
                // Rows are visited in order, and each one's list is appended.
                for (int j = 0; j < list1.Count(); j++)
                {
                    if (list1[j].GetObjectResultOfMember(FColumnNames.BarcodesList.ToString()) != null && list1[j].GetObjectResultOfMember(FColumnNames.BarcodesList.ToString()) is List<CommonMstData>)
                    {
                        barcodesList.AddRange(list1[j].GetObjectResultOfMember(FColumnNames.BarcodesList.ToString()) as List<CommonMstData>);
                    }
                    // Checked after every row, so rowData's list is used only while the gathered
                    // rows have had no barcodes.
                    if (barcodesList.Count() == 0)
                    {
                        if (rowData.GetObjectResultOfMember(FColumnNames.BarcodesList.ToString()) != null && rowData.GetObjectResultOfMember(FColumnNames.BarcodesList.ToString()) is List<CommonMstData>)
                        {
                            // This assigns rowData's list object itself, not a copy, so later
                            // AddRange calls in the loop append to it.
                            barcodesList = rowData.GetObjectResultOfMember(FColumnNames.BarcodesList.ToString()) as List<CommonMstData>;
                        }
                    }

                }
            }
            return barcodesList;
        }

       /// <summary>
       /// Reopens the parts dialog for a composite row already in the body. On OK, each B2 part of
       /// this product that matches a dialog part has its Qty set to the parent's Qty and its
       /// barcodes replaced by the dialog's.
       /// </summary>
       private void DALDEFENBtnCompositeProductProcess(TransDynamicData rowData, List<TransDynamicData> cpBodyDataSource)
        {
            // Picks the part rows of this product out of the snapshot passed from ButtonProcess.
            List<TransDynamicData> list2 = cpBodyDataSource.Where(x => x.GetCommonMstDataResultOfMember(FColumnNames.Product.ToString()).Id.Equals(rowData.GetCommonMstDataResultOfMember(FColumnNames.Product.ToString()).Id)).ToList();


            // Barcodes already used by this product's parts are collected for the dialog.
            List<CommonMstData> barcodesList = GetExistingBarcodesList(list2, rowData);


            // Same dialog as AddCompositeProductProcess, but given only this product's part rows.
            DALDEFENSalesCompositeProductsDesign win = new DALDEFENSalesCompositeProductsDesign(rowData, list2, barcodesList, _configData._headerData.GetCommonMstDataResultOfMember(FColumnNames.StorageBin.ToString()).Id, true);
            // Cancelling leaves B2 unchanged.
            if (win.cwin.OKClicked)
            {
                // Handling DALDEFEN Body
                TransBodyFeaturesData daldefenBodyFeatures = _viewModel._dh.GetTransBodyFeaturesData(FTabs.B2.ToString(), _configData);
                // An empty B2 has nothing to update.
                if (daldefenBodyFeatures.dgBody._bodyDataSource.Count() > 0)
                {
                    string aa = string.Empty;
                    for (int i = 0; i < daldefenBodyFeatures.dgBody._bodyDataSource.Count(); i++)
                    {
                        // Finds the dialog parts with the same CompositeProduct as this B2 row.
                        List<TransDynamicData> list1 = win._daldefenBodyDataSource.Where(x => x.GetCommonMstDataResultOfMember(FColumnNames.CompositeProduct.ToString()).Id.Equals(daldefenBodyFeatures.dgBody._bodyDataSource[i].GetCommonMstDataResultOfMember(FColumnNames.CompositeProduct.ToString()).Id)).ToList();
                        // Both the composite product and the parent product must match. Parts of
                        // other products with the same component stay untouched.
                        if (list1 != null && list1.Count > 0 && daldefenBodyFeatures.dgBody._bodyDataSource[i].GetCommonMstDataResultOfMember(FColumnNames.Product.ToString()).Id.Equals(rowData.GetCommonMstDataResultOfMember(FColumnNames.Product.ToString()).Id))
                        {
                            // Every matched part of this bundle takes the parent row's quantity and
                            // the dialog's barcodes, replacing its old values.
                            daldefenBodyFeatures.dgBody._bodyDataSource[i].AssignKeyValue(FColumnNames.Qty.ToString(), rowData.GetDecimalResultOfMember(FColumnNames.Qty.ToString()));
                            // Only the first matching dialog part supplies the barcode text and
                            // list.
                            daldefenBodyFeatures.dgBody._bodyDataSource[i].AssignKeyValue(FColumnNames.Barcodes.ToString(), list1[0].GetStringResultOfMember(FColumnNames.Barcodes.ToString()));

                            // Added on 15-07-2021
                            List<PrivoLia.CommonMstData> l1 = list1[0].GetObjectResultOfMember(FColumnNames.BarcodesList.ToString()) as List<PrivoLia.CommonMstData>;
                            // The barcode list is replaced only when the row already holds a list
                            // of that type.
                            if (daldefenBodyFeatures.dgBody._bodyDataSource[i].GetObjectResultOfMember(FColumnNames.BarcodesList.ToString()) != null && daldefenBodyFeatures.dgBody._bodyDataSource[i].GetObjectResultOfMember(FColumnNames.BarcodesList.ToString()) is List<PrivoLia.CommonMstData>)
                            {
                                // The dialog's list object replaces the old one. Nothing is
                                // merged.
                                daldefenBodyFeatures.dgBody._bodyDataSource[i].AssignKeyValue(FColumnNames.BarcodesList.ToString(), l1);
                            }
                        }
                        if (!String.IsNullOrEmpty(aa))
                            aa = aa + "," + daldefenBodyFeatures.dgBody._bodyDataSource[i].GetStringResultOfMember(FColumnNames.Barcodes.ToString());
                        else
                            aa = aa + daldefenBodyFeatures.dgBody._bodyDataSource[i].GetStringResultOfMember(FColumnNames.Barcodes.ToString());
                    }

                    // Refreshes B2's summary once, after all parts.
                    _viewModel._dh.UpdateSummaryData(daldefenBodyFeatures);
                }
            }
        }

        /// <summary>
        /// Reopens the serial-number picker for an existing row. It starts from the row's current
        /// barcodes, and on OK replaces both the barcode text and the list with the dialog's
        /// choice.
        /// </summary>
        private void DALDEFENBtnProductProcess(TransDynamicData rowData)
        {
            List<CommonMstData> serialNosList = new List<CommonMstData>();
            // A row without a list of this type opens the dialog with no barcodes preselected.
            if (rowData.GetObjectResultOfMember(FColumnNames.BarcodesList.ToString()) != null && rowData.GetObjectResultOfMember(FColumnNames.BarcodesList.ToString()) is List<CommonMstData>)
            {
                serialNosList = rowData.GetObjectResultOfMember(FColumnNames.BarcodesList.ToString()) as List<CommonMstData>;
            }

            // The dialog gets the row, its product Id, the current barcodes, the header bin, the
            // name of the Qty member and true.
            DALDEFENSalesDesign win = new DALDEFENSalesDesign(rowData, rowData.GetCommonMstDataResultOfMember(FColumnNames.Product.ToString()).Id, serialNosList, _configData._headerData.GetCommonMstDataResultOfMember(FColumnNames.StorageBin.ToString()).Id, FColumnNames.Qty.ToString(), true);

            if (win.cwin.OKClicked)
            {
                // The barcode text is rebuilt as comma-joined names from the dialog's list.
                rowData.AssignKeyValue(FColumnNames.Barcodes.ToString(), GetConatinationBarodes(win.barcodesList));
                rowData.AssignKeyValue(FColumnNames.BarcodesList.ToString(), win.barcodesList);
            }
        }

        /// <summary>
        /// Adds a serial-number product. After the bin check, it opens the barcode picker with the
        /// barcodes of the first B1 line for this product. On OK it adds or merges the line and
        /// clears the header.
        /// </summary>
        private void AddSerialNoProductsProcess(TransDynamicData rowData)
        {
            // No bin means no dialog and no change.
            if (BinValidation())
            {
                TransBodyFeaturesData bfd = _viewModel._dh.GetTransBodyFeaturesData(FTabs.B1.ToString(), _configData);
                // to fetch the existing products list
                List<TransDynamicData> list1 = bfd.dgBody._bodyDataSource.Where(x => x.GetCommonMstDataResultOfMember(FColumnNames.Product.ToString()).Id.Equals(rowData.GetCommonMstDataResultOfMember(FColumnNames.Product.ToString()).Id)).ToList();
                List<CommonMstData> serialNosList = new List<CommonMstData>();
                // Only the first existing line's barcodes are passed in, as the ones already
                // taken.
                if (list1 != null && list1.Count > 0)
                {
                    // The existing line's list object itself is handed to the dialog.
                    if (list1[0].GetObjectResultOfMember(FColumnNames.BarcodesList.ToString()) != null && list1[0].GetObjectResultOfMember(FColumnNames.BarcodesList.ToString()) is List<CommonMstData>)
                    {
                        serialNosList = list1[0].GetObjectResultOfMember(FColumnNames.BarcodesList.ToString()) as List<CommonMstData>;
                    }
                }

                // Same picker as DALDEFENBtnProductProcess, but driven by the header row.
                DALDEFENSalesDesign win = new DALDEFENSalesDesign(rowData, rowData.GetCommonMstDataResultOfMember(FColumnNames.Product.ToString()).Id, serialNosList, _configData._headerData.GetCommonMstDataResultOfMember(FColumnNames.StorageBin.ToString()).Id, FColumnNames.Qty.ToString(), true);
                if (win.cwin.OKClicked)
                {
                        // The dialog's barcodes go with the row into the merge-or-add step.
                        AddAllProductsToBody(rowData, win.barcodesList);
                        ClearProductsFieldsInHeader();
                }
            }
        }

        /// <summary>
        /// Passes when the header StorageBin has an Id above 0. Otherwise it warns "Please Select
        /// Bin" and returns false.
        /// </summary>
        private bool BinValidation()
        {
            // An unselected bin reads as Id 0 here.
            if (_configData._headerData.GetCommonMstDataResultOfMember(FColumnNames.StorageBin.ToString()).Id > 0)
            {
                return true;
            }
            else
                new CustomMessageBox(MessageType.Warning, "Please Select Bin").ShowDialog();
            return false;
        }
        /// <summary>
        /// Adds a product line to B1. Unless DoNotAppendQtyWhileScanning is set, an existing line
        /// for the same product takes the extra Qty and barcodes, and its values are recomputed.
        /// Otherwise, or when no such line exists, a new line is added.
        /// </summary>
        private void AddAllProductsToBody(TransDynamicData rowData, List<CommonMstData> barcodeList)
        {

            // B1, the bill lines body.
            TransBodyFeaturesData bfd = _viewModel._dh.GetTransBodyFeaturesData(FTabs.B1.ToString(), _configData);

            // A login option that keeps each scan as its own line.
            if (!LoginUserOptions.DoNotAppendQtyWhileScanning)
            {

                // to fetch the existing products and update the serialnos and qty.
                List<TransDynamicData> list1 = bfd.dgBody._bodyDataSource.Where(x => x.GetCommonMstDataResultOfMember(FColumnNames.Product.ToString()).Id.Equals(rowData.GetCommonMstDataResultOfMember("Product").Id)).ToList();
                // Only the first matching line is updated, when there are several.
                if (list1 != null && list1.Count > 0)
                {
                    // Example: existing Qty 2 plus scanned Qty 1 gives 3.
                    list1[0].AssignKeyValue(FColumnNames.Qty.ToString(), list1[0].GetDecimalResultOfMember(FColumnNames.Qty.ToString()) + rowData.GetDecimalResultOfMember(FColumnNames.Qty.ToString()));

                    // Barcodes are merged only for serial-number and composite barcode types. A
                    // plain product keeps its one stored barcode.
                    if (list1[0].GetIntResultOfMember(FColumnNames.IsSerialNoProduct.ToString()).Equals(Convert.ToInt32(BarcodeTypeId.SerialNoBarcode)) || list1[0].GetIntResultOfMember(FColumnNames.IsSerialNoProduct.ToString()).Equals(Convert.ToInt32(BarcodeTypeId.CompositeBarcode)))
                    {
                        if (list1[0].GetObjectResultOfMember(FColumnNames.BarcodesList.ToString()) != null && list1[0].GetObjectResultOfMember(FColumnNames.BarcodesList.ToString()) is List<CommonMstData>)
                        {
                            List<CommonMstData> serialNosList = list1[0].GetObjectResultOfMember(FColumnNames.BarcodesList.ToString()) as List<CommonMstData>;
                            // Appends to the line's own list in place, then stores it back and
                            // rebuilds the comma-joined text.
                            serialNosList.AddRange(barcodeList);
                            list1[0].AssignKeyValue(FColumnNames.BarcodesList.ToString(), serialNosList);
                            list1[0].AssignKeyValue(FColumnNames.Barcodes.ToString(), GetConatinationBarodes(serialNosList));
                        }
                    }

                    // The same order as a new line: gross, discount, after-discount, taxes, then
                    // summary and bill value.
                    _viewModel._fsh.GetGrossValue(list1[0]);

                    _viewModel._fsh.GetDiscValue(list1[0]);
                    _viewModel._fsh.GetAfterDiscCalculation(list1[0], _configData._headerData.GetBoolResultOfMember(FColumnNames.Inclusive.ToString()));
                    _viewModel._fsh.GetTaxesCalculation(list1[0], _configData._headerData.GetBoolResultOfMember(FColumnNames.Inclusive.ToString()));
                    _viewModel._dh.UpdateSummaryData(bfd);
                    // The bill value is rebuilt, so payments are split again.
                    CalculateBillValue(bfd);

                    // Header formulas run first, then formulas for every column of the updated
                    // line.
                    TransactionFunctionalityHelper _fh = new TransactionFunctionalityHelper();
                    _fh.FunctionCalculationForRowAdd(_viewModel._dh.GetHeaderColumnsList(_configData), _configData._headerData);
                    _fh.FunctionCalculationForAllCols(bfd.bodyColsList.ToArray(), list1[0]);
                }
                else
                {
                    // No existing line, so a new one is added at the end.
                    AddProductsToBody(bfd, rowData, barcodeList);
                }
            }
            else
            {
                // With appending off, every scan is a new line, even for a product already listed.
                AddProductsToBody(bfd, rowData, barcodeList);
            }

        }

        /// <summary>
        /// AddProductsToBody
        /// </summary>
        /// <param name="bfd"></param>
        /// <param name="rowData"></param>
        /// <param name="barcodesList"></param>
        private void AddProductsToBody(TransBodyFeaturesData bfd, TransDynamicData rowData,  List<CommonMstData> barcodesList)
        {
            // The new row is built on B1's body dictionary, so it has every configured member.
            TransDynamicData _transRowData = new TransDynamicData(bfd.dgBody._bodyDict);
            // Count + 1 is the row's position once appended. It becomes RefRNo, the key that
            // composite parts and save queries use.
            _transRowData = AddProducts(rowData, bfd.dgBody._bodyDataSource.Count() + 1, _transRowData);
            // Composite barcode rows get no barcode text. Their barcodes are on the parts in B2.
            if (!_transRowData.GetIntResultOfMember(FColumnNames.IsSerialNoProduct.ToString()).Equals(Convert.ToInt32(BarcodeTypeId.CompositeBarcode)))
            {
                _transRowData.AssignKeyValue(FColumnNames.Barcodes.ToString(), GetConatinationBarodes(barcodesList));
            }
            // The list is stored on every new row, including composite ones.
            _transRowData.AddMemberToDict(FColumnNames.BarcodesList.ToString(), barcodesList);
            // Values are calculated before the row is added, so the grid gets the row already
            // filled in.
            bfd.dgBody._bodyDataSource.Add(_transRowData);

            // Summary, then bill value and payment split, are refreshed after the add.
            _viewModel._dh.UpdateSummaryData(bfd);

            // Rebuilds BillValue from all row nets and splits payments again.
            CalculateBillValue(bfd);

            TransactionFunctionalityHelper _fh = new TransactionFunctionalityHelper();
            // Formulas for every column of the new row run after the row is added.
            _fh.FunctionCalculationForAllCols(bfd.bodyColsList.ToArray(), _transRowData);

            // Header formulas run last, with the new totals.
            _fh.FunctionCalculationForRowAdd(_viewModel._dh.GetHeaderColumnsList(_configData), _configData._headerData);
        }

        /// <summary>
        /// Joins barcode names with commas and no trailing comma. Example: A, B, C give "A,B,C". An
        /// empty list gives "". Calling it with a null list throws.
        /// </summary>
        private string GetConatinationBarodes(List<CommonMstData> barcodeList)
        {
            string aa = string.Empty;
            for (int i = 0; i < barcodeList.Count(); i++)
            {
                // The last item gets no comma after it.
                if (i == barcodeList.Count() - 1)
                {
                    aa = aa + barcodeList[i].Name;
                }
                else
                {
                    aa = aa + barcodeList[i].Name + ",";
                }
            }
            return aa;
        }

        /// <summary>
        /// AddProducts
        /// </summary>
        /// <param name="rowData"></param>
        /// <param name="refRno"></param>
        /// <param name="bodyData"></param>
        /// <returns></returns>
        private TransDynamicData AddProducts(TransDynamicData rowData, int refRno, TransDynamicData bodyData)
        {
            // Copies the header entry's product, type, quantity, prices, discount rate and GST
            // rates onto the new body row.
            bodyData.AssignKeyValue(FColumnNames.Product.ToString(), rowData.GetCommonMstDataResultOfMember(FColumnNames.Product.ToString()));
            bodyData.AddMemberToDict(FColumnNames.IsSerialNoProduct.ToString(), rowData.GetIntResultOfMember(FColumnNames.IsSerialNoProduct.ToString()));
            // RefRNo is the position passed in by AddProductsToBody.
            bodyData.AddMemberToDict(FColumnNames.RefRNo.ToString(), refRno);
            bodyData.AssignKeyValue(FColumnNames.Qty.ToString(), rowData.GetDecimalResultOfMember(FColumnNames.Qty.ToString()));
            bodyData.AssignKeyValue(FColumnNames.NLC.ToString(), rowData.GetDecimalResultOfMember(FColumnNames.NLC.ToString()));
            bodyData.AssignKeyValue(FColumnNames.Rate.ToString(), rowData.GetDecimalResultOfMember(FColumnNames.Rate.ToString()));
            bodyData.AssignKeyValue(FColumnNames.MRP.ToString(), rowData.GetDecimalResultOfMember(FColumnNames.MRP.ToString()));
            bodyData.AssignKeyValue(FColumnNames.DiscRate.ToString(), rowData.GetDecimalResultOfMember(FColumnNames.DiscRate.ToString()));
            bodyData.AssignKeyValue(FColumnNames.CGSTRate.ToString(), rowData.GetDecimalResultOfMember(FColumnNames.CGSTRate.ToString()));
            bodyData.AssignKeyValue(FColumnNames.SGSTRate.ToString(), rowData.GetDecimalResultOfMember(FColumnNames.SGSTRate.ToString()));
            bodyData.AssignKeyValue(FColumnNames.IGSTRate.ToString(), rowData.GetDecimalResultOfMember(FColumnNames.IGSTRate.ToString()));


            // The calculations run in the usual order: gross, discount, after-discount, then
            // taxes.
            _viewModel._fsh.GetGrossValue(bodyData);

            _viewModel._fsh.GetDiscValue(bodyData);
            _viewModel._fsh.GetAfterDiscCalculation(bodyData, _configData._headerData.GetBoolResultOfMember(FColumnNames.Inclusive.ToString()));
            // Product-specific sales taxes are fetched with the header before the tax calculation.
            // This step runs only when a line is first added.
            _viewModel._fsh.GetSalesProductTaxes(bodyData, _configData._headerData);
            _viewModel._fsh.GetTaxesCalculation(bodyData, _configData._headerData.GetBoolResultOfMember(FColumnNames.Inclusive.ToString()));

            return bodyData;
        }


        #region DatePicker

        /// <summary>
        /// Date Picker Change Event
        /// </summary>
        /// <param name="sender"></param>
        /// <returns></returns>
        public int DatePickerSelectedDateChanged(object sender, TransColumnPropertiesData columnData)
        {
            // Header dates are stored in yyyy-MM-dd form in the header. Body dates are stored the
            // same way on their row.
            if (columnData.Address.StartsWith("H"))
            {
                // The date string is added before the switch, so the Date calculations below can
                // read it.
                _viewModel._dh.AddDateyyyymmddFromatToDictionary(_configData._headerData, columnData);
                TransBodyFeaturesData bfdBody1 = _viewModel._dh.GetTransBodyFeaturesData(FTabs.B1.ToString(), _configData);
                switch (columnData.ColumnName)
                {
                    // A new header Date recomputes B1 rows and the header entry with the
                    // date-dependent calculations, then the bill value.
                    case "Date":
                        _viewModel._fsh.PurchaseDateSelectionCalculation(bfdBody1, _configData._headerData);
                        _viewModel._fsh.PurchaseHeaderProductCalculationForDate(_configData._headerData);
                        // The bill value is rebuilt after the rows change.
                        CalculateBillValue(bfdBody1);
                        break;
                }
            }
            else if(columnData.Address.StartsWith("B"))
            {
                // Body dates act only when a row is found behind the sender. Nothing else is
                // recalculated.
                TransDynamicData rowData = _viewModel._dh.GetRowDataByControls(sender);
                if (rowData != null)
                {
                    // Only the formatted date is stored. Nothing is recalculated for body rows.
                    _viewModel._dh.AddDateyyyymmddFromatToDictionary(rowData, columnData);
                }
            }
            return 0;
        }

        /// <summary>
        /// Assigning Inbound Data
        /// </summary>
        /// <param name="colsList"></param>
        /// <param name="colData"></param>
        /// <param name="headerData"></param>
        private void AssignInboundConcept(TransColumnPropertiesData[] colsList, TransColumnPropertiesData colData, TransDynamicData headerData)
        {
            // A column that has its own inbound code is assigned its current value again, with its
            // column data attached.
            if (!string.IsNullOrEmpty(colData.InboundColCode))
            {
                // The current value is passed back, together with the column's properties.
                headerData.AssignKeyValue(colData.ColumnName, headerData.GetObjectResultOfMember(colData.ColumnName), colData);
            }
            else
            {
                // Otherwise, finds the columns with an inbound code whose InboundColParameters
                // contain this column's name, and assigns each of them again in the same way.
                TransColumnPropertiesData[] colInboundData = colsList.Where(x => !string.IsNullOrEmpty(x.InboundColCode) && x.InboundColParameters != null && x.InboundColParameters.Contains(colData.ColumnName)).ToArray();
                if(colInboundData != null && colInboundData.Count() >0)
                {
                    for(int i=0;i<colInboundData.Count();i++)
                    {
                        // Each dependent column is passed its own current value and properties.
                        headerData.AssignKeyValue(colInboundData[i].ColumnName, headerData.GetObjectResultOfMember(colInboundData[i].ColumnName), colInboundData[i]);
                    }
                }
            }
        }

        #endregion

        /// <summary>
        /// LostKeyboardFocus
        /// </summary>
        /// <param name="sender"></param>
        /// <returns></returns>
        public int LostKeyboardFocus(object sender, TransColumnPropertiesData columnData)
        {
            // A null columnData skips all calculation.
            if (columnData != null)
            {
                // If sender is a header
                if (columnData.Address.StartsWith("H"))
                {
                    // Header columns are read once per event and used for inbound columns and
                    // formulas.
                    TransColumnPropertiesData[] headerColumnsList = _viewModel._dh.GetHeaderColumnsList(_configData);

                    switch (columnData.ColumnName)
                    {
                        // The starting step follows the field edited. Qty or Rate starts from
                        // gross, DiscRate from discount, Disc from after-discount. Earlier steps
                        // are skipped, so an edited Disc is not worked out again from DiscRate.
                        case "Qty":
                        case "Rate":
                            _viewModel._fsh.GetGrossValue(_configData._headerData);
                            _viewModel._fsh.GetDiscValue(_configData._headerData);
                            _viewModel._fsh.GetAfterDiscCalculation(_configData._headerData, _configData._headerData.GetBoolResultOfMember(FColumnNames.Inclusive.ToString()));
                            _viewModel._fsh.GetTaxesCalculation(_configData._headerData, _configData._headerData.GetBoolResultOfMember(FColumnNames.Inclusive.ToString()));
                            break;
                        // A rate change starts at GetDiscValue.
                        case "DiscRate":
                            _viewModel._fsh.GetDiscValue(_configData._headerData);
                            _viewModel._fsh.GetAfterDiscCalculation(_configData._headerData, _configData._headerData.GetBoolResultOfMember(FColumnNames.Inclusive.ToString()));
                            _viewModel._fsh.GetTaxesCalculation(_configData._headerData, _configData._headerData.GetBoolResultOfMember(FColumnNames.Inclusive.ToString()));
                            break;
                        // A typed discount amount starts at after-discount.
                        case "Disc":
                            _viewModel._fsh.GetAfterDiscCalculation(_configData._headerData, _configData._headerData.GetBoolResultOfMember(FColumnNames.Inclusive.ToString()));
                            _viewModel._fsh.GetTaxesCalculation(_configData._headerData, _configData._headerData.GetBoolResultOfMember(FColumnNames.Inclusive.ToString()));
                            break;
                        // Typing any payment amount works out the refund or balance again from the
                        // current figures.
                        case "Cash":
                        case "Card":
                        case "UPI":
                            CalculateRefund();
                            break;
                        // Other header fields only update inbound-dependent columns.
                        default:
                            AssignInboundConcept(headerColumnsList, columnData, _configData._headerData);
                            break;
                    }
                    // Header formulas run after every header field loses focus, whichever case
                    // ran.
                    _viewModel._fsh.FormulaCalculation(_configData._headerData, headerColumnsList);
                }
                else if (columnData.Address.StartsWith("B"))
                {
                    // The body is found by the column's own address, so this works for B1 and B2.
                    TransBodyFeaturesData TransBodyFeatures = _viewModel._dh.GetTransBodyFeaturesData(columnData.Address, _configData);
                    // Row-level calculation needs the row behind the sender. Summary and bill
                    // value are refreshed even when none is found.
                    TransDynamicData rowData = _viewModel._dh.GetRowDataByControls(sender);
                    if (rowData != null)
                    {
                        switch (columnData.ColumnName)
                        {
                            case "Qty":
                            case "Rate":
                                _viewModel._fsh.GetGrossValue(rowData);
                                _viewModel._fsh.GetDiscValue(rowData);
                                // In the body, after-discount also takes the body's columns.
                                _viewModel._fsh.GetAfterDiscCalculation(rowData, _configData._headerData.GetBoolResultOfMember(FColumnNames.Inclusive.ToString()), TransBodyFeatures.bodyColsList.ToArray());
                                _viewModel._fsh.GetTaxesCalculation(rowData, _configData._headerData.GetBoolResultOfMember(FColumnNames.Inclusive.ToString()));
                                break;

                            case "DiscRate":
                                _viewModel._fsh.GetDiscValue(rowData);
                                _viewModel._fsh.GetAfterDiscCalculation(rowData, _configData._headerData.GetBoolResultOfMember(FColumnNames.Inclusive.ToString()), TransBodyFeatures.bodyColsList.ToArray());
                                _viewModel._fsh.GetTaxesCalculation(rowData, _configData._headerData.GetBoolResultOfMember(FColumnNames.Inclusive.ToString()));
                                break;
                            case "Disc":
                                _viewModel._fsh.GetAfterDiscCalculation(rowData, _configData._headerData.GetBoolResultOfMember(FColumnNames.Inclusive.ToString()), TransBodyFeatures.bodyColsList.ToArray());
                                _viewModel._fsh.GetTaxesCalculation(rowData, _configData._headerData.GetBoolResultOfMember(FColumnNames.Inclusive.ToString()));
                                break;
                            default:
                                AssignInboundConcept(TransBodyFeatures.bodyColsList.ToArray(), columnData, rowData);
                                break;
                        }
                        // Formula and function calculations run on the row after the price steps.
                        _viewModel._fsh.FormulaCalculation(rowData, TransBodyFeatures.bodyColsList.ToArray());
                        //Formula Calculation and All Cols
                        _viewModel._helper.FunctionCalculation(TransBodyFeatures.bodyColsList.ToArray(), columnData, rowData);
                    }
                    // Summary and bill value are refreshed for the body that was edited.
                    _viewModel._dh.UpdateSummaryData(TransBodyFeatures);
                    CalculateBillValue(TransBodyFeatures);
                }

                // Header formulas run once more, after any header or body change.
                TransactionFunctionalityHelper _fh = new TransactionFunctionalityHelper();
                _fh.FunctionCalculationForRowAdd(_viewModel._dh.GetHeaderColumnsList(_configData), _configData._headerData);
            }
            return 0;
        }


        /// <summary>
        /// Data Grid Process
        /// </summary>
        /// <param name="dg"></param>
        /// <returns></returns>
        public int DataGridRowEditEnding(TransEntryDataGrid dg, DataGridRowEditEndingEventArgs e, TransBodyFeaturesData bfd)
        {
            // The view model carries out the extra calculations when a grid row edit ends. The
            // return value is always 0.
            _viewModel.CalculateAdditionalFunctionality(_configData);
            return 0;
        }

        /// <summary>
        /// Checks whether any body row has matching barcodes
        /// </summary>
        /// <param name="bfd"></param>
        /// <returns></returns>
        private bool AddNewRow(TransBodyFeaturesData bfd)
        {
            // Returns true if any row in the body passes BarcodeValidationCheck. An empty body
            // returns false.
            bool flag = false;
            // All rows are checked, and the loop keeps going after a match.
            for (int i = 0; i < bfd.dgBody._bodyDataSource.Count(); i++)
            {

                if (BarcodeValidationCheck(bfd.dgBody._bodyDataSource[i]))
                {
                    flag = true;
                }

            }
            // The flag only goes from false to true.
            return flag;
        }


        /// <summary>
        /// Serial (1) and composite (4) rows pass only when Qty equals the number of barcodes in
        /// their list. Example: Qty 3 with 3 barcodes passes, and with 2 it fails. Other rows
        /// always pass.
        /// </summary>
        private bool BarcodeValidationCheck(TransDynamicData rowData)
        {
            List<CommonMstData> barcodeList = new List<CommonMstData>();
            // A missing list, or one of another type, counts as zero barcodes.
            if (rowData.GetObjectResultOfMember(FColumnNames.BarcodesList.ToString()) != null && rowData.GetObjectResultOfMember(FColumnNames.BarcodesList.ToString()) is List<CommonMstData>)
            {
                barcodeList = rowData.GetObjectResultOfMember(FColumnNames.BarcodesList.ToString()) as List<CommonMstData>;
            }

            // Only types 1 and 4 are compared.
            if (rowData.GetIntResultOfMember(FColumnNames.IsSerialNoProduct.ToString()).Equals(1) || rowData.GetIntResultOfMember(FColumnNames.IsSerialNoProduct.ToString()).Equals(4))
            {

                // The int count is widened to decimal before comparing, so a fractional Qty such
                // as 2.5 never matches.
                if (rowData.GetDecimalResultOfMember(FColumnNames.Qty.ToString()).Equals(barcodeList.Count()))
                    return true;
                else
                    return false;
            }

            // Plain products pass without any barcode check.
            return true;

        }
        #endregion

        #region TransactionMainSearch

        /// <summary>
        /// TransID
        /// </summary>
        public int TransID { get; set; }
        /// <summary>
        /// TransName
        /// </summary>
        public string TransName { get; set; }

        /// <summary>
        /// Textbox Preview Key Down
        /// </summary>
        /// <param name="sender"></param>
        /// <returns></returns>
        public int TextBoxPreviewKeyDown(object sender, TransColumnPropertiesData columnData, KeyEventArgs e)
        {
            // Always returns 0.
            return 0;
        }


        /// <summary>
        /// ImportSaveTransaction
        /// </summary>
        /// <returns></returns>
        public int ImportSaveTransaction()
        {
            // Always returns 0 and imports nothing.
            return 0;
        }

        /// <summary>
        /// ImportTransaction
        /// </summary>
        /// <returns></returns>
        public int ImportCalculateTransaction()
        {
            // Always returns 0.
            return 0;
        }

        #endregion
    }
}
