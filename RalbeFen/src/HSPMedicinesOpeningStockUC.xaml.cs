/*
 * Handles entry of medicine opening-stock vouchers: saving new ones, updating edited ones and
 * loading an existing voucher for editing. SaveTransactionProcess chooses save or update from
 * editMode. A save with header Import 0 stores the whole grid as one voucher through
 * SaveMechanism. A save with Import 1 groups the rows and stores each group as its own voucher
 * through ImportSaveProcess and SavingTransactionsProcess. Every path builds a "Trans" XElement
 * from view-model pieces and passes it to Pro_TrnTran2 with a Save, Update or Edit type. Fields
 * such as editMode, voucherNo, _voucherSeries, editedVoucherNo/Series, barcodeInstNo,
 * pluMaxInstNo, VoucherList and _viewModel._transId are written by one step and read by later
 * ones, so the call order matters.
 */
#region Using directives
using PrivoLia;
using PrivoLia.HospitalManagementModel;
using GarlaRex;
using GarlaRex.ControlFactory;
using GarlaRex.Helpers;
using TalleTor;
using TalleTor.Constants;
using TalleTor.DataModel;
using TalleTor.LandevelEnums;
using TalleTor.Helpers;
using TalleTor.Rules;
using RalbeFen.Helpers;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Xml.Linq;
using CheckBarcodeExistsData = TalleTor.DataModel.CheckBarcodeExistsData;
using LoginUserOptions = TalleTor.Constants.LoginUserOptions;
using TransType = TalleTor.LandevelEnums.TransType;
#endregion

namespace RalbeFen
{
    /// <summary>
    /// Main Controller
    /// </summary>
    public partial class HSPMedicinesOpeningStockUC : UserControl, ITransaction
    {
        #region ITransaction Mehtods
        /// <summary> 
        ///Method:DeleteTransaction
        ///Purpose:This method used to call deleteMechanism method 
        ///Date of Creation:06/14/2017
        ///Date of Modification:06/14/2017
        /// </summary>
        /// <param></param>			
        /// <returns></returns>
        public int DeleteTransaction()
        {
            // The return value is fixed at 1; no outcome of DeleteMechanism is passed back through
            // it.
            DeleteMechanism();
            return 1;
        }

        /// <summary> 
        ///Method:ImportTransaction
        ///Purpose:This method used to call import from excel process method 
        ///Date of Creation:06/14/2017 
        ///Date of Modification:06/14/2017
        /// </summary>
        /// <param></param>			
        /// <returns></returns>
        public int ImportTransaction()
        {
            // As with deletion, 1 is returned whatever the import process did.
            ImportFromExcelProcess();
            return 1;
        }

        /// <summary>
        /// Generates the statement of transaction.
        /// </summary>
        /// <returns></returns>
        public int GenerateStatementOfTransaction()
        {
            // The statement is requested under the browse menu item id, with this form's data.
            ch.GenerateStatementOfRequiredTransaction(MenuItemId.HSPMedicinesOpeningStockBrowse, _fmData);
            return 1;
        }

        /// <summary> 
        ///Method:ViewTransaction
        ///Purpose:This method used to call viewing mechanism method 
        ///Date of Creation:06/14/2017 
        ///Date of Modification:06/14/2017
        /// </summary>
        /// <param></param>			
        /// <returns></returns>
        public void ViewTransaction()
        {
            ViewTransactionProcess();
        }

        /// <summary>
        /// Manuals the voucher transaction.
        /// </summary>
        /// <returns></returns>
        public int ManualVoucherTransaction()
        {
            // Unlike the other ITransaction methods, the process result is passed straight
            // through.
            return ManualVoucherTransactionProcess();
        }

        /// <summary>
        /// Gettings the transaction date.
        /// </summary>
        /// <param name="lockDays">The lock days.</param>
        /// <returns></returns>
        public DateTime GettingTransactionDate(out int lockDays)
        {
            // Both values are read from current state: lock days from the form data, and the date
            // from the header as it stands when this is called.
            lockDays = _fmData.LockDays;
            return _viewModel._headerData.Date;
        }
        #endregion

        #region  Data Saving Process

        /// <summary>
        /// Gets the x element for save.
        /// </summary>
        /// <returns></returns>
        private XElement GetXElementForSave()
        {
            // Child elements are appended below in a fixed order, and which ones appear depends on
            // editMode and the login options.
            XElement trans = new XElement("Trans");

            // Only new vouchers are stamped with the logged-in user; in edit mode the user loaded
            // with the voucher is kept.
            if (!editMode)
                _viewModel._headerData.TransactedUser = LoginUserSession._userName;

            // The series is derived from the menu item, header date, branch, executive, voucher
            // type and manual-voucher flag, with the current _voucherSeries passed as the last
            // argument. The result is kept in the field because SaveMechanism later uses it to
            // format the voucher number.
            _voucherSeries = new VoucherHelper().GetAdvancedVoucherSeries(_fmData.MenuItemId, _viewModel._headerData.Date,
                _viewModel._headerData.Branch.VoucherSeriesText, string.Empty, _viewModel._headerData.Executive.VoucherSeriesText,
                _viewModel._headerData.VoucherType.VoucherSeriesText, string.Empty, string.Empty, _viewModel._headerData.ManualVoucher, _voucherSeries);

            // Built from the current voucherNo, editedVoucherNo and _transId, but it is only
            // attached for new vouchers.
            XElement transactionData = ch.GetAdvancedVoucherDataXElement(_fmData.MenuItemId, _voucherSeries, voucherNo, editedVoucherNo, editMode,
                _viewModel._transId, _viewModel._headerData.ManualVoucher);

            XElement headerData = _viewModel.GetHeaderDataXElement();

            // The products, stock ledger and stock valuation elements are all built row-wise from
            // the grid, and two of them vary with editMode.
            XElement productsData = _viewModel.GetProductsDataXElementRowWise(editMode);

            XElement stockledgerData = _viewModel.GetStockLedgerDataXElementRowWiseForInputForOS(editMode);

            XElement stockValuationData = _viewModel.GetStockValuationDataXElementRowWiseForInputForOS();

            XElement attachmentsData = _viewModel.GetDocumentAttachmentsDataXElement();

            // The attachment-saving call runs here, while the XML is being built and before the
            // stored procedure is invoked.
            if (_viewModel._documentAttachmentsData != null)
                new ConfigHelperForTrans().DocumentAttachmentDataSaving(_viewModel._documentAttachmentsData);

            // Edit mode leaves out the voucher-numbering element; a new save puts it first in the
            // "Trans" element.
            if (editMode)
            {
                trans.Add(headerData, productsData, stockledgerData, stockValuationData, attachmentsData);
            }
            else
            {
                trans.Add(transactionData, headerData, productsData, stockledgerData, stockValuationData, attachmentsData);
            }

            // A ledger element is added only when integrated inventory is enabled.
            if (LoginUserOptions.EnableIntegratedInventory)
            {
                XElement ledgerData = _viewModel.GetLedgerDataXElementRowWise();
                trans.Add(ledgerData);
            }

            // With RMA enabled, barcode, margin, attribute and instance-number elements are added,
            // and the barcode element has separate builders for new and edited vouchers.
            if (LoginUserOptions.EnableRMA)
            {
                XElement productsBarcodeData = new XElement("Barcode");

                if (!editMode)
                {
                    productsBarcodeData = _viewModel.GetProductsBarcodeDataXElementRowWiseForRetailPurhaseVouchers();
                }
                else
                {
                    productsBarcodeData = _viewModel.GetProductsBarcodeDataXElementRowWiseForRetailPurhaseVouchersEditMode();
                }

                XElement attributesData = _viewModel.GetBarcodeAttributesDataXElement();

                XElement barcodeMarginDetailsData = _viewModel.GetProductsBarcodeDataXElementRowWiseForMarginDetailsOfRetailPurhaseVouchers();

                // barcodeInstNo comes from GetBarcodesForAccountModule, which never lets it fall
                // below its earlier value.
                XElement maxInstNoData = new XElement("MaxInstNoData", new XAttribute("MaxInstNo", barcodeInstNo));

                trans.Add(productsBarcodeData, barcodeMarginDetailsData, maxInstNoData, attributesData);

                // The PLU element is included only when part-number generation has set
                // pluMaxInstNo above zero.
                if (pluMaxInstNo > 0)
                {
                    XElement maxPLUNoData = new MasterPropertiesHelper().GetMaxProductPLUCodeXElementForAccountingNew(pluMaxInstNo);

                    trans.Add(maxPLUNoData);
                }
            }

            return trans;
        }

        /// <summary>
        /// Saves the transaction process.
        /// </summary>
        /// <returns></returns>
        private int SaveTransactionProcess()
        {
            int val = 0;
            if (!editMode)
            {
                val = TransSaveProcess();
            }
            else
                val = TransUpdateProcess(false);

            // A result above zero counts as success. Success optionally prints barcodes, then
            // resets the form: values are cleared, the footer is recalculated, _transId goes to 0
            // and edit mode ends. A zero result leaves the entered data on screen.
            if (val > 0)
            {
                if (isBarcodeGenerate)
                {
                    new PrintHelper().BarcodeFileGenerationAndPrintProcessForRMA(_viewModel._headerData,
                        _viewModel._bodyDataSource, _viewModel._headerData.BarcodePolicyData.DoubleDesignPanel);
                }
                ClearingTheTransactionValues();
                _viewModel.UpdateFooterData();
                // Resetting _transId makes the next save take a fresh id from the database helper.
                _viewModel._transId = 0;
                editMode = false;
            }
            return val;
        }

        /// <summary>
        /// Transes the save process.
        /// </summary>
        /// <returns></returns>
        private int TransSaveProcess()
        {
            int val = 0;

            // The grid's row-edit-ending handler is called directly with null args, so row-edit
            // processing runs on the current grid state before the rows are read.
            dgBodyRowEditEndingProcess(dgBody, null);

            // Import 0 saves the grid as one voucher and Import 1 saves grouped imported rows as
            // several vouchers. Any other value leaves val at 0.
            if (_viewModel._headerData.Import == 0)
            {
                val = Convert.ToInt32(SaveMechanism());
            }
            else if (_viewModel._headerData.Import == 1)
            {
                if (LoginUserOptions.EnableRMA)
                {
                    GetBarcodesForAccountModule();
                }

                //Getting Again the Part numbers if they are being selected along with Import
                if (LoginUserOptions.EnableRMA && LoginUserOptions.EnableSM)
                {
                    // Part numbers are generated here before ImportValidation, the same way
                    // SaveMechanism does it for a single voucher, so pluMaxInstNo is current when
                    // the XML is built.
                    abh.AutoGenerationOfPartNo2ForHSPMedicinesOpeningStock(_viewModel);
                    pluMaxInstNo = abh.pluMaxInstNo;
                }

                if (ImportValidation())
                {
                    // Clearing the list first means the success message lists only vouchers from
                    // this import.
                    VoucherList.Clear();

                    val = Convert.ToInt32(ImportSaveProcess(false));

                    if (val > 0)
                    {
                        // After an import, LastVNo holds the number of the last group that was
                        // saved.
                        vsd.VoucherSeriesDisplay(_viewModel._headerData.LastVNo, 0);

                        DisplaySavedVouchers();
                    }
                }

            }
            return val;
        }

        /// <summary>
        /// Gets the barcodes for account module.
        /// </summary>
        /// <returns></returns>
        private bool GetBarcodesForAccountModule()
        {
            // The helper adds barcodes to the view-model rows. barcodeInstNo takes the helper's
            // counter, but only if it is not lower; for example, old 120 and helper 100 keeps 120,
            // while helper 130 gives 130.
            bool isValid = true;
            AccountBarcodeHelper accBArcodeHelper = new AccountBarcodeHelper();
            isValid = accBArcodeHelper.AddingBarcodesAtSavingForHSPMedicinesOpeningStockAdvance(_viewModel, editMode);
            int OldbarcodeInstNo = barcodeInstNo;
            barcodeInstNo = accBArcodeHelper.barcodeInstNo;
            if (barcodeInstNo < OldbarcodeInstNo)
                barcodeInstNo = OldbarcodeInstNo;
            return isValid;
        }

        /// <summary>
        /// Displays the saved vouchers.
        /// </summary>
        private void DisplaySavedVouchers()
        {
            if (VoucherList != null)
            {
                // With several vouchers a range is shown from the first and last entries. For
                // example, ["A/5","A/6","A/7"] gives "A/5 - A/7 Transactions saved successfully."
                if (VoucherList.Count > 1)
                {
                    msh.MessageBox(MessageType.Success, VoucherList[0] + " - " + VoucherList[VoucherList.Count - 1] + " Transactions saved successfully.");
                }
                else
                {
                    msh.MessageBox(MessageType.Success, "Transaction saved successfully with VoucherNo " + VoucherList[0]);
                }
            }
            else
            {
                msh.MessageBox(MessageType.Success, "Transactions saved successfully");
            }
        }

        /// <summary>
        /// Mechanism of Save handling
        /// </summary>
        /// <returns>bool</returns>
        private bool SaveMechanism()
        {

            // Barcodes and part numbers are regenerated first, then the transaction is validated,
            // then barcodes are checked for duplicates. A new transaction id is taken next, and
            // only then is the XML built and saved with type Save.
            bool valid = false;

            if (LoginUserOptions.EnableRMA)
            {
                GetBarcodesForAccountModule();
            }

            //Getting Again the Part numbers if they are being selected along with Import
            if (LoginUserOptions.EnableRMA && LoginUserOptions.EnableSM)
            {
                abh.AutoGenerationOfPartNo2ForHSPMedicinesOpeningStock(_viewModel);
                pluMaxInstNo = abh.pluMaxInstNo;
            }

            if (ValidTransaction())
            {
                // The save goes ahead only when the duplicate list is non-null and empty;
                // otherwise the duplicate-handling path decides the result.
                List<CheckBarcodeExistsData> duplicatesData = ch.OnSaveBarcodeValidationNew(_viewModel._bodyDataSource, 0);

                if (duplicatesData != null && duplicatesData.Count == 0)
                {
                    // The new id is the current id for the branch and user plus one; for example,
                    // 41 becomes 42.
                    _viewModel._transId = ch.GetTransIdForARequiredBranchAndUserId(_viewModel._headerData.Branch.Id) + 1;

                    var data = GetXElementForSave();

                    string outputVal = dch.GetResultFromDataBase(SPName.Pro_TrnTran2.ToString(), data, TransType.Save.ToString());

                    // The voucherNo field is written by TryParse, so a non-numeric result sets it
                    // to 0 and valid to false.
                    valid = int.TryParse(outputVal, out voucherNo);

                    if (valid && voucherNo > 0)
                    {
                        // The message and the last-voucher bookkeeping run only when the parsed
                        // number is above zero.
                        _viewModel._headerData.LastVNo = vsd.GetVoucherSeriesNoWithCharacter(_voucherSeries, voucherNo);

                        msh.MessageBox(MessageType.Success, "Transaction saved successfully with VoucherNo " + _viewModel._headerData.LastVNo);

                        vsd.VoucherSeriesDisplay(_viewModel._headerData.LastVNo, 0);

                        // These form-data values are later read by SetColorToTheLastVoucherNo to
                        // show the last saved voucher after an update.
                        _fmData.LastVoucherSeries = _voucherSeries;

                        _fmData.LastVoucherNo = voucherNo;
                    }
                    else if (!valid)
                    {
                        msh.MessageBox(MessageType.Warning, "Please check the entered values.");
                    }
                }
                else
                {
                    // This may call SaveMechanism again, so the final result can come from a
                    // second save attempt.
                    valid = ClearDuplicateBarcodes(duplicatesData, _viewModel, editMode);
                }
            }

            return valid;
        }

        /// <summary>
        /// Clears the duplicate barcodes.
        /// </summary>
        /// <param name="list">The list.</param>
        /// <param name="viewModel">The view model.</param>
        /// <param name="editMode">if set to <c>true</c> [edit mode].</param>
        /// <returns></returns>
        private bool ClearDuplicateBarcodes(List<CheckBarcodeExistsData> list, HSPMedicinesOpeningStockViewModel viewModel, bool editMode)
        {
            bool isValid = false;

            if (viewModel._bodyDataSource != null && viewModel._bodyDataSource.Count > 0)
            {
                //Getting available count to see whether there are any non manual barcodes in the given rows
                int availableCount = 0;

                foreach (MedicinesOpeningStockBodyData item in viewModel._bodyDataSource)
                {
                    var unitData = new MasterPropertiesHelper().GetMstBaseUnitDataByGivenId(item.Product.Id);

                    if (bvh.ValidationForAllBarcodeTypes(unitData.IsSerialNoProduct))
                    {
                        foreach (RMAData rmaData in item.RMADataSource)
                        {
                            // The barcode and serial number are both lower-cased before comparing,
                            // so "ab12" matches "AB12".
                            List<CheckBarcodeExistsData> entityList = (from x in list where (x.Barcode.ToLower()).Equals(rmaData.SerialNo.ToLower()) select x).ToList();

                            if (entityList != null && entityList.Count > 0)
                            {
                                // A duplicate on an auto-barcode row is not counted, so only
                                // duplicates the user typed in block the automatic retry.
                                if (item.ManualBarcode == 1)
                                    availableCount++;
                            }
                        }
                    }
                }

                //If there are not manual barcodes in the displayed rows alone we are deleting again Barcodes For further Save
                if (availableCount == 0)
                {
                    foreach (MedicinesOpeningStockBodyData item in viewModel._bodyDataSource)
                    {
                        var unitData = new MasterPropertiesHelper().GetMstBaseUnitDataByGivenId(item.Product.Id);
                        // Counting uses the all-barcode-types check, but clearing uses only the
                        // serial and batch check, so other barcode types keep their entries.
                        if (bvh.ValidationForSerialAndBatchBarcodeTypes(unitData.IsSerialNoProduct))
                        {
                            if (item.ManualBarcode.Equals(0))
                            {
                                // Only rows with ManualBarcode 0 lose their serials, along with
                                // their LineInfo text, so regeneration cannot overwrite
                                // user-entered barcodes.
                                item.RMADataSource.Clear();
                                item.LineInfo = string.Empty;
                            }
                        }
                    }

                    isValid = SaveMechanism();
                }
                else
                {
                    ch.DuplicateBarcodesWindow(list);
                }
            }

            return isValid;
        }

        /// <summary>
        /// Imports the validation.
        /// </summary>
        /// <returns></returns>
        private bool ImportValidation()
        {
            // The header is checked first, so the body message appears only after the header
            // passes.
            if (ImportHeaderValidation())
            {
                if (ImportBodyValidation())
                {
                    return true;
                }
                else
                {
                    msh.MessageBox(MessageType.Success, "Please enter required fields in Body.");
                    return false;
                }
            }
            else
            {
                msh.MessageBox(MessageType.Success, "Please enter required fields in Header.");
                return false;
            }
        }

        /// <summary>
        /// Imports the body validation.
        /// </summary>
        /// <returns></returns>
        private bool ImportBodyValidation()
        {
            // The last row of _bodyDataSource is left out here and in ImportSaveProcess, so at
            // least two rows are needed for one to be checked. For example, 3 rows means rows 1
            // and 2 are checked.
            bool isValidation = false;

            if (_viewModel._bodyDataSource.Count > 1)
            {
                int index = 0;

                foreach (MedicinesOpeningStockBodyData item in _viewModel._bodyDataSource)
                {
                    index++;

                    if (index < _viewModel._bodyDataSource.Count)
                    {

                        // Every checked row needs a product and a positive quantity; the first row
                        // that fails stops validation with a message.
                        if (item.Product.Id > 0 && item.Qty > 0)
                        {
                            MstBaseUnitData unitData = new MasterPropertiesHelper().GetMstBaseUnitDataByGivenId(item.Product.Id);

                            if (LoginUserOptions.EnableRMA && _viewModel.bvh.ValidationForAllBarcodeTypes(unitData.IsSerialNoProduct))
                            {
                                // Unique serial or manual rows need exactly one RMA entry per
                                // unit, so Qty 5 needs 5 entries. Other barcoded rows need exactly
                                // one entry.
                                if (_viewModel.bvh.ValidationForSerialAndManualBarcodeTypes(unitData.IsSerialNoProduct) && item.IsUnique.Equals(1))
                                {
                                    if (item.Qty == item.RMADataSource.Count)
                                    {
                                        isValidation = true;
                                    }
                                    else
                                    {
                                        return false;
                                    }
                                }
                                else
                                {
                                    if (item.RMADataSource.Count == 1)
                                    {
                                        isValidation = true;
                                    }
                                    else
                                    {
                                        return false;
                                    }
                                }
                            }
                            
                            // Any row that reaches this point sets the flag, so the result is true
                            // only when every checked row passes.
                            isValidation = true;
                        }
                        else
                        {
                            msh.MessageBox(MessageType.Success, "Please enter required fields in body.");
                            return false;
                        }
                    }
                }
            }
            else
            {
                msh.MessageBox(MessageType.Success, "Please enter at least one row in body.");
                return false;
            }

            return isValidation;
        }

        /// <summary>
        /// Imports the header validation.
        /// </summary>
        /// <returns></returns>
        private bool ImportHeaderValidation()
        {
            // Branch must be non-null, and the branch, location and storage bin ids must all be
            // positive.
            if (_viewModel._headerData.Branch != null)
            {
                if(_viewModel._headerData.Branch.Id > 0  &&  _viewModel._headerData.Location.Id > 0  && _viewModel._headerData.StorageBin.Id > 0)
                    return true;
            }

            return false;
        }

        /// <summary>
        /// Imports the save process method for compund transaction
        /// </summary>
        /// <param name="printMode">if set to <c>true</c> [print mode].</param>
        /// <returns></returns>
        private bool ImportSaveProcess(bool printMode)
        {
            // Rows that share date, account, ref bill number, remarks, voucher type, ref bill date
            // and executive form one voucher. For example, 5 rows where 3 share these values and 2
            // share others give 2 vouchers, each saved by its own stored-procedure call.
            // Processing stops at the first group that fails, so groups saved before it stay
            // saved. The result is that of the last group processed.
            bool isValid = false;

            List<MedicinesOpeningStockBodyData> importRows = _viewModel._bodyDataSource.Take(_viewModel._bodyDataSource.Count - 1).ToList();

            var groupedList = from t in importRows
                              group t by new { t.DateAsString, PartyId = t.Account.Id, t.RefBillNo, t.Remarks, VoucherTypeId = t.VoucherType.Id, t.RefBillDateAsString, ExecutiveId = t.Executive.Id };

            // Dates are grouped by their string forms and parsed back with Convert.ToDateTime. The
            // party and voucher type are reloaded from master data by id.
            var distinctedList = groupedList.Select(grp => new MedicinesOpeningStockBodyData(_viewModel) { Date = Convert.ToDateTime(grp.Key.DateAsString), Party = _viewModel.lh.GetMasterDataFromDataBaseUsingMstId(grp.Key.PartyId.ToString()), RefBillNo = grp.Key.RefBillNo, Remarks = grp.Key.Remarks, VoucherType = _viewModel.lh.GetCommonMstData(grp.Key.VoucherTypeId), RefBillDate = Convert.ToDateTime(grp.Key.RefBillDateAsString), Executive = _viewModel.lh.GetCommonMstData(grp.Key.ExecutiveId) });

            List<MedicinesOpeningStockBodyData> list = distinctedList.ToList();

            if (list != null && list.Count > 0)
            {
                foreach (MedicinesOpeningStockBodyData data in list)
                {
                    // Rows are matched back to their group by comparing date parts and ids, rather
                    // than by reusing the grouping result.
                    List<MedicinesOpeningStockBodyData> filterList = (from x in importRows where (x.Date).Date.Equals((Convert.ToDateTime(data.Date)).Date) && x.Account.Id.Equals(data.Party.Id) && x.RefBillNo.Equals(data.RefBillNo) && x.Remarks.Equals(data.Remarks) && x.VoucherType.Id.Equals(data.VoucherType.Id) && (x.RefBillDate).Date.Equals((Convert.ToDateTime(data.RefBillDate)).Date) && x.Executive.Id.Equals(data.Executive.Id) select x).ToList();

                    if (filterList != null && filterList.Count > 0)
                    {
                        isValid = SavingTransactionsProcess(filterList);

                        if (!isValid)
                        {
                            // On an early return the attachments are not saved. VoucherList still
                            // holds the vouchers already stored, but they are not displayed
                            // because the caller sees 0.
                            return false;
                        }
                    }
                }
                
                // Attachments are saved once for the whole import, after all groups.
                if (_viewModel._documentAttachmentsData != null)
                    new ConfigHelperForTrans().DocumentAttachmentDataSaving(_viewModel._documentAttachmentsData);
            }

            return isValid;
        }

        /// <summary>
        /// Savings the transactions process.
        /// </summary>
        /// <param name="filterList">The filter list.</param>
        /// <returns></returns>
        private bool SavingTransactionsProcess(List<MedicinesOpeningStockBodyData> filterList)
        {
            // Mirrors SaveMechanism for one group. It uses the boolean barcode check and adds the
            // formatted number to VoucherList instead of showing a message per voucher.
            bool IsValid = false;

            if (ch.OnSaveBarcodeValidation(filterList, 0))
            {
                // A transaction id is fetched again for each group, just before that group's XML
                // is built.
                _viewModel._transId = ch.GetTransIdForARequiredBranchAndUserId(_viewModel._headerData.Branch.Id) + 1;

                var data = GetXElementForSave(filterList);

                string outputVal = dch.GetResultFromDataBase(SPName.Pro_TrnTran2.ToString(), data, TransType.Save.ToString());

                IsValid = int.TryParse(outputVal, out voucherNo);

                if (IsValid && voucherNo > 0)
                {
                    string vchNo = vsd.GetVoucherSeriesNoWithCharacter(_voucherSeries, voucherNo);

                    _viewModel._headerData.LastVNo = vchNo;

                    VoucherList.Add(vchNo);

                    _fmData.LastVoucherSeries = _voucherSeries;

                    _fmData.LastVoucherNo = voucherNo;
                }
                else if (!IsValid)
                {
                    msh.MessageBox(MessageType.Warning, "Please check the entered values.");
                }
            }

            return IsValid;
        }

        /// <summary>
        /// Gets the x element for save.
        /// </summary>
        /// <param name="filterList">The filter list.</param>
        /// <returns></returns>
        private XElement GetXElementForSave(List<MedicinesOpeningStockBodyData> filterList)
        {
            XElement trans = new XElement("Trans");

            // The series uses the group's first-row date, executive and voucher type rather than
            // the header's, so different groups can land in different series.
            _voucherSeries = new VoucherHelper().GetAdvancedVoucherSeries(_fmData.MenuItemId, filterList[0].Date,
                _viewModel._headerData.Branch.VoucherSeriesText, string.Empty, filterList[0].Executive.VoucherSeriesText,
                filterList[0].VoucherType.VoucherSeriesText, string.Empty, string.Empty, _viewModel._headerData.ManualVoucher,
                _voucherSeries);

            XElement transactionData = ch.GetAdvancedVoucherDataXElement(_fmData.MenuItemId, _voucherSeries, voucherNo, editedVoucherNo, editMode, _viewModel._transId, _viewModel._headerData.ManualVoucher);

            XElement headerData = _viewModel.GetHeaderDataXElementForImportSave(filterList[0]);

            XElement productsData = _viewModel.GetProductsDataXElementRowWiseForImportSave(filterList);

            XElement stockledgerData = _viewModel.GetStockLedgerDataXElementRowWiseForInputForOSForImportSave(filterList);

            XElement stockValuationData = _viewModel.GetStockValuationDataXElementRowWiseForInputForOSForImportSave(filterList);

            // On the path through TransSaveProcess editMode is false, so the voucher-numbering
            // element is included.
            if (editMode)
            {
                trans.Add(headerData, productsData, stockledgerData, stockValuationData);
            }
            else
            {
                trans.Add(transactionData, headerData, productsData, stockledgerData, stockValuationData);
            }

            // Unlike the grid overload, no attachments element is added, and the barcode elements
            // are built only from the group's rows.
            if (LoginUserOptions.EnableRMA)
            {
                XElement productsBarcodeData = _viewModel.GetProductsBarcodeDataXElementRowWiseForImportSave(filterList);

                XElement attributesData = _viewModel.GetBarcodeAttributesDataXElementForImporting(filterList);

                XElement barcodeMarginDetailsData = _viewModel.GetProductsBarcodeDataXElementRowWiseForMarginDetailsForImportSave(filterList);

                XElement maxInstNoData = new XElement("MaxInstNoData", new XAttribute("MaxInstNo", barcodeInstNo));

                trans.Add(productsBarcodeData, barcodeMarginDetailsData, maxInstNoData, attributesData);

                if (pluMaxInstNo > 0)
                {
                    XElement maxPLUNoData = new MasterPropertiesHelper().GetMaxProductPLUCodeXElementForAccountingNew(pluMaxInstNo);

                    trans.Add(maxPLUNoData);
                }
            }

            return trans;
        }

        /// <summary>
        /// Transes the update process.
        /// </summary>
        /// <returns></returns>
        private int TransUpdateProcess(bool printMode)
        {
            // The grid edit is committed before the update. On success the last saved voucher is
            // shown again and the transaction is refreshed.
            dgBodyRowEditEndingProcess(dgBody, null);

            int val = Convert.ToInt32(UpdateMechanism(printMode));

            if (val > 0)
            {
                SetColorToTheLastVoucherNo();
                RefreshTransaction();
            }

            return val;
        }

        /// <summary>
        /// Updates the mechanism.
        /// </summary>
        /// <returns>bool</returns>
        private bool UpdateMechanism(bool printMode)
        {
            // Runs the same barcode and part-number regeneration as SaveMechanism. The barcode
            // check passes the current _transId, whereas the new-save path uses 0 or the boolean
            // check.
            bool valid = false;

            if (LoginUserOptions.EnableRMA)
            {
                GetBarcodesForAccountModule();
            }

            //Getting Again the Part numbers if they are being selected along with Import
            if (LoginUserOptions.EnableRMA && LoginUserOptions.EnableSM)
            {
                abh.AutoGenerationOfPartNo2ForHSPMedicinesOpeningStock(_viewModel);
                pluMaxInstNo = abh.pluMaxInstNo;
            }

            if (ValidTransaction())
            {
                if (ch.OnSaveBarcodeValidation(_viewModel._bodyDataSource, _viewModel._transId))
                {
                    // The edit entry is recorded with Pro_TrnVoucherEditEntries2 before the update
                    // call, so it is written whatever the update returns.
                    ch.VoucherEditInsertionProcess(_fmData, editedVoucherSeries, editedVoucherNo, _viewModel._transId,
                        SPName.Pro_TrnVoucherEditEntries2.ToString());

                    var data = GetXElementForSave();

                    string outputVal = dch.GetResultFromDataBase(SPName.Pro_TrnTran2.ToString(), data, TransType.Update.ToString());

                    // An update signals success with a null or empty result, unlike a save, which
                    // returns a voucher number.
                    if (string.IsNullOrEmpty(outputVal))
                    {
                        // In print mode the edited series and number are copied into
                        // _voucherSeries and voucherNo, so code reading those fields afterwards
                        // sees the edited voucher.
                        if (printMode)
                        {
                            _voucherSeries = editedVoucherSeries;
                            voucherNo = editedVoucherNo;
                        }

                        valid = true;

                        _viewModel._transId = 0;

                        string vchNo = vsd.GetVoucherSeriesNoWithCharacter(editedVoucherSeries, editedVoucherNo);

                        msh.MessageBox(MessageType.Success, "Transaction '" + vchNo + "' updated successfully.");
                    }
                }
            }

            return valid;
        }

        /// <summary>
        /// Sets the color to the last voucher no.
        /// </summary>
        private void SetColorToTheLastVoucherNo()
        {
            // Shows the last voucher saved as recorded in form data, not the edited one, using
            // display mode 0; the edit load uses mode 1.
            _viewModel._headerData.LastVNo = vsd.GetVoucherSeriesNoWithCharacter(_fmData.LastVoucherSeries, _fmData.LastVoucherNo);
            vsd.VoucherSeriesDisplay(_viewModel._headerData.LastVNo, 0);
        }

        #endregion  

        #region To Edit the Transaction

        /// <summary>
        /// Edits the transaction process.
        /// </summary>
        private void EditTransactionProcess()
        {
            // The edit runs only when the dialog closes with OK; cancelling does nothing.
            NewEditTransactionWindow editTransactionWindow = new NewEditTransactionWindow(_fmData);

            editTransactionWindow.txtVoucherNo.Focus();

            editTransactionWindow.cwin.ShowDialog();

            if (editTransactionWindow.cwin.OKClicked)
            {
                EditMechanism(editTransactionWindow.VoucherSeries, editTransactionWindow.VoucherNo);
            }
        }

        /// <summary>
        /// Edits the mechanism.
        /// </summary>
        /// <param name="editVoucherSeries">The voucher series_ edit.</param>
        /// <param name="editVoucherNo">The voucher no_ edit.</param>
        private void EditMechanism(string editVoucherSeries, int editVoucherNo)
        {
            // A voucher must be a valid id for this menu item, not cancelled, and pass the OTP
            // step. If the OTP step returns false nothing happens. An empty series or a number of
            // 0 or less goes straight to EditTransaction instead.
            if (editVoucherNo > 0 && !string.IsNullOrEmpty(editVoucherSeries))
            {
                string vchNoSeries = editVoucherSeries;

                int vchNo = editVoucherNo;

                if (ch.GivenIdIsValid(vchNoSeries, vchNo, _fmData.MenuItemId))
                {
                    // A true result means the voucher is not cancelled; false shows the "is
                    // Cancelled" message.
                    if (ch.CheckForVoucherCancellation(vchNoSeries, vchNo, _fmData.MenuItemId))
                    {
                        if (ch.GenerateOTPForDeletionOrEditionProcess(vchNoSeries, vchNo, _fmData, false, _viewModel._headerData, _viewModel._summaryData))
                        {
                            DoEditMechanism(vchNoSeries, vchNo);
                        }
                    }
                    else
                    {
                        string doctNo = vsd.GetVoucherSeriesNoWithCharacter(vchNoSeries, vchNo);
                        msh.MessageBox(MessageType.Success, "Transaction '" + doctNo + "' is Cancelled");
                    }
                }
                else
                {
                    string doctNo = vsd.GetVoucherSeriesNoWithCharacter(vchNoSeries, vchNo);
                    msh.MessageBox(MessageType.Success, "Transaction '" + doctNo + "' can not be edited");
                }
            }
            else
            {
                EditTransaction();
            }
        }

        /// <summary>
        /// Does the edit mechanism.
        /// </summary>
        /// <param name="voucherSeries_Edit">The voucher series_ edit.</param>
        /// <param name="voucherNo_Edit">The voucher no_ edit.</param>
        private void DoEditMechanism(string voucherSeries_Edit, int voucherNo_Edit)
        {
            try
            {
                // EditProcess returns the raw database string. An empty string means nothing was
                // loaded, so edit mode is turned off and EditTransaction is called again.
                // Exceptions are shown as a warning.
                string data = EditProcess(voucherSeries_Edit, voucherNo_Edit);

                if (string.IsNullOrEmpty(data))
                {
                    editMode = false;
                    EditTransaction();
                }
            }
            catch (Exception ex)
            {
                msh.MessageBox(MessageType.Warning, ex.Message);
            }
        }

        /// <summary>
        /// Edits the process.
        /// </summary>
        /// <param name="voucherSeries_Edit">The voucher series_ edit.</param>
        /// <param name="voucherNo_Edit">The voucher no_ edit.</param>
        /// <returns></returns>
        private string EditProcess(string voucherSeries_Edit, int voucherNo_Edit)
        {
            // The request is a Voucher/VoucherData element carrying MenuItemId, VS and VN, sent to
            // Pro_TrnTran2 with type Edit.
            XElement data = new XElement("Voucher", new XElement("VoucherData", new XAttribute("MenuItemId", _fmData.MenuItemId), new XAttribute("VS", voucherSeries_Edit), new XAttribute("VN", voucherNo_Edit)));

            string dataFromDatabase = dch.GetResultFromDataBase(SPName.Pro_TrnTran2.ToString(), data, TransType.Edit.ToString());

            if (!string.IsNullOrEmpty(dataFromDatabase))
            {
                // The form is cleared before any loaded data is applied.
                ClearingTheTransactionValues();

                if (LoginUserOptions.EnableRMA)
                {
                    _viewModel._maxBarcodeRNo = 0;
                    // _maxBarcodeRNo is reset to 0 and then filled through the out argument, while
                    // _maxRNo takes the return value.
                    _viewModel._maxRNo = ch.GetMaxRNoandBarcodeRNo(voucherSeries_Edit, voucherNo_Edit, _fmData.MenuItemId, out _viewModel._maxBarcodeRNo);

                }

                XElement dataforDataAsignment = cmh.ConvertStringToXElement(dataFromDatabase);

                // A non-empty result that does not parse or has no child elements leaves the form
                // cleared and editMode unchanged. It is still returned, so DoEditMechanism does
                // not reopen the edit.
                if (dataforDataAsignment != null && dataforDataAsignment.HasElements)
                {
                    editMode = true;

                    _viewModel.FillValuesOfTheTransactionForTheEditedVoucherNo(dataforDataAsignment, true, editMode);

                    SetBarcodePreviousQtyAtEditing();

                    comboBranch.ItemsSource = _viewModel.BranchList;

                    // The branch list is reloaded and locked, so the branch cannot change during
                    // an edit.
                    comboBranch.IsEnabled = false;

                    // The edited number comes from the user's input, but the edited series comes
                    // from element 0 of the split voucher string returned by the database.
                    editedVoucherNo = voucherNo_Edit;

                    string editedVchNo = tvh.GetEditedVoucherVS(dataforDataAsignment);

                    _viewModel._headerData.LastVNo = editedVchNo;

                    vsd.VoucherSeriesDisplay(_viewModel._headerData.LastVNo, 1);

                    string[] vsArray = vsd.GetVoucherSeriesAndVoucherNoBySpliting(editedVchNo);

                    editedVoucherSeries = vsArray[0];

                    SetBarcodePreviousQty(true);

                    if (LoginUserOptions.EnableRMA)
                        SetNonEditableFieldsInBody(_viewModel._bodyDataSource, dgBody);
                }
            }
            else
            {
                // An empty result turns edit mode off and is returned as is, so DoEditMechanism
                // calls EditTransaction again.
                msh.MessageBox(MessageType.Success, "Please enter valid Voucher No.");

                editMode = false;
            }

            return dataFromDatabase;
        }

        #endregion
    }
}
