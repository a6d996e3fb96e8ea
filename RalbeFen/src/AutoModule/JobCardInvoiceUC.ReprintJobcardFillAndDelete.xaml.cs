/*
 * Prints, reprints and deletes job card invoices, and fills the invoice grids from job card or
 * proforma data. Reprint opens a dialog, checks the series and number, then DoReprintMechanism
 * fetches the voucher XML, refills the view model and hands off to PrintMechanism. PrintMechanism
 * trims the trailing entry rows, prints both grids and clears the form when printing succeeds.
 * Deletion follows the same pattern: a dialog, then pending checks, then the delete call. All of
 * these paths share the view model's collections and the voucher series and number fields, so each
 * step depends on the state left by the one before it.
 */
using PrivoLia;
using PrivoLia.AutoModel;
using GarlaRex;
using GarlaRex.Helpers;
using TalleTor;
using TalleTor.Constants;
using TalleTor.DataModel;
using TalleTor.LandevelEnums;
using TalleTor.Helpers;
using TalleTor.Rules;
using RalbeFen.Tools;
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Xml.Linq;
using System.Windows;
using LoginUserOptions = TalleTor.Constants.LoginUserOptions;
using MasterType = TalleTor.LandevelEnums.MasterType;
using PendingType = TalleTor.LandevelEnums.PendingType;
using TransType = TalleTor.LandevelEnums.TransType;

namespace RalbeFen.AutoModule
{
    /// <summary>
    /// Interaction logic for JobCardInvoiceUC.xaml
    /// </summary>
    public partial class JobCardInvoiceUC : System.Windows.Controls.UserControl, ITransaction
    {
        private bool PrintMechanism()
        {
            // The voucher series, number and combined series-number are copied into the header
            // before printing, because the print helper reads them from the header and not from
            // the form fields.
            bool flag = false;
            _viewModel._headerData.VoucherSeries = _voucherSeries;
            _viewModel._headerData.VoucherNo = voucherNo;
            _viewModel._headerData.VoucherSeriesNo = vsnd.GetVoucherSeriesNoWithCharacter(_viewModel._headerData.VoucherSeries, voucherNo);
            NewPrintHelper nph = new NewPrintHelper(_fmData.MenuItemId);

            //To remove the blank row
            if (_viewModel._invoiceBodyDataSource.Count > 0)
            {
                // The last element is removed with no check that it is empty. The list is assumed
                // to end with the blank entry row; a list without one would lose its last real
                // line from the printout.
                _viewModel._invoiceBodyDataSource.RemoveAt(_viewModel._invoiceBodyDataSource.Count - 1);
            }

            if (_viewModel._labourBodyDataSource.Count > 0)
            {
                _viewModel._labourBodyDataSource.RemoveAt(_viewModel._labourBodyDataSource.Count - 1);
            }

            // When the sendEmail flag is set, the helper is switched to email mode and gets the
            // formatted voucher series-number and the party's email address from the header.
            if (sendEmail)
            {
                nph._emailPrintHelper = true;
                nph._emailVoucherNo = _viewModel._headerData.VoucherSeriesNo;
                nph._toMailId = _viewModel._headerData.PartyEmail;
            }

            // Products and labour go to the print helper as two named lists, "Body1" and "Body2",
            // along with the header and footer data.
            List<PrintingDataObjects> printingDataObjectsList = new List<PrintingDataObjects>();
            printingDataObjectsList.Add(new PrintingDataObjects() { Name = "Body1", ObjList = _viewModel._invoiceBodyDataSource });
            printingDataObjectsList.Add(new PrintingDataObjects() { Name = "Body2", ObjList = _viewModel._labourBodyDataSource });
            flag = nph.PrintProcess(_viewModel._headerData, printingDataObjectsList, _viewModel._footerData, true);

            // On success the form is reset and the summary recalculated. On failure the trimmed
            // lists stay as they are and nothing is cleared.
            if (flag)
            {
                ClearTransactionValues();
                _viewModel.UpdateSummaryDataForJI();
            }

            return flag;
        }

        // Reprint Mechanism
        public bool ReprintTransaction()
        {
            // The reprint dialog is built for this menu item, and its series box gets focus before
            // it is shown modally.
            ReprintWindow rw = new ReprintWindow(_fmData.MenuItemId);
            rw.txtVoucherSeries.Focus();
            rw.cwin.ShowDialog();

            // Cancel just returns. The method returns true whether or not the reprint printed.
            if (rw.cwin.OKClicked)
            {
                ReprintMechanism(rw.VoucherSeries, rw.VoucherNo);
            }

            return true;
        }

        private void ReprintMechanism(string reprintVoucherSeries, int reprintVoucherNo)
        {
            // A missing series or a number of zero or less reopens the dialog through
            // ReprintTransaction. The dialog therefore repeats until valid input is given or the
            // user cancels.
            if (reprintVoucherNo > 0 && !string.IsNullOrEmpty(reprintVoucherSeries))
            {
                string reprint_vs = reprintVoucherSeries;
                int reprint_vn = reprintVoucherNo;

                // The series and number are checked against this menu item before anything is
                // loaded. An invalid pair shows a message and reopens the dialog.
                if (ch.GivenIdIsValid(reprint_vs, reprint_vn, _fmData.MenuItemId))
                {
                    // The form's voucher series and number are overwritten before the reprint,
                    // because PrintMechanism copies these fields into the printed header.
                    _voucherSeries = reprint_vs;
                    voucherNo = reprint_vn;
                    DoReprintMechanism(reprint_vs, reprint_vn);
                    // The screen is refreshed after every reprint attempt, whatever
                    // DoReprintMechanism returned.
                    RefreshTransaction();
                }
                else
                {
                    msh.MessageBox(MessageType.Information, "Please Enter Valid VoucherSeries & VoucherNo");
                    ReprintTransaction();
                }
            }
            else
            {
                ReprintTransaction();
            }
        }

        private bool DoReprintMechanism(string voucherSeries_Reprint, int voucherNo_Reprint)
        {
            try
            {
                // The request is a Voucher element with one VoucherData child. Its attributes
                // carry this screen's menu item id, the series (VS), the number (VN) and the job
                // card invoice menu id.
                XElement xEle = new XElement("Voucher",
                                    new XElement("VoucherData",
                                            new XAttribute("MenuItemId", _fmData.MenuItemId),
                                            new XAttribute("VS", voucherSeries_Reprint),
                                            new XAttribute("JCBMenuItemId", Convert.ToInt32(MenuItemId._Job_Card_Invoice)),
                                            new XAttribute("VN", voucherNo_Reprint)));

                // The voucher is read through spr_Transactions1 in Master mode. An empty or null
                // result counts as "not found".
                string serviceXMLData = dch.GetResultFromDataBase(SPName.spr_Transactions1.ToString(), xEle, TransType.Master.ToString());

                if (!string.IsNullOrEmpty(serviceXMLData))
                {
                    // ClearTransactionValues resets the header and adds a blank entry row. The
                    // Clear calls that follow then empty both body lists again, so the fill starts
                    // from empty grids.
                    ClearTransactionValues();
                    // editTransaction stays true only while the stored voucher is being loaded,
                    // and is reset before printing starts.
                    editTransaction = true;
                    XElement xEle2 = XElement.Parse(serviceXMLData);
                    _viewModel._invoiceBodyDataSource.Clear();
                    _viewModel._labourBodyDataSource.Clear();

                    _viewModel.FillValuesOfTheSPRTransactionForTheEditedVoucherNo(xEle2, true);

                    // After the fill, party data sources, pending data, insurance fields and the
                    // job card number are reassigned, and then the summary totals are
                    // recalculated.
                    ReassigningPartyMstDataItemSources();
                    SetPendingDataForEdit();
                    EnableInsuranceCompanyAccAndAmounts();
                    ReassignJobcardNo();
                    _viewModel.UpdateSummaryDataForJI();
                    editTransaction = false;
                    // The print result becomes this method's result. ReprintTransaction ignores
                    // it.
                    return PrintMechanism();
                }
                else
                {
                    msh.MessageBox(MessageType.Information, "Please enter valid Voucher No.");
                    // An empty result opens the reprint dialog again.
                    ReprintTransaction();
                }
            }
            catch (Exception ex)
            {
                // Any exception from the query, parsing or filling is shown as an error, and the
                // method returns false.
                msh.MessageBox(MessageType.Error, ex.Message);
            }
            return false;
        }

        // To Configure the transaction based on user role
        public bool ConfigureTransaction()
        {
            // A base menu item id above zero passes saveAs 2, which hides the Save As button in
            // the configuration window. Otherwise 1 is passed and the button stays visible.
            if (_fmData.BaseMenuItemId > 0)
            {
                TransCofigForMultiDataGrid(_fmData, this, 2);
            }
            else
                TransCofigForMultiDataGrid(_fmData, this, 1);

            return true;
        }

        public void RefreshTransaction()
        {
            ch.NewMenuCallingWhenRefreshTransaction(_fmData);
        }

        public void ClearTransaction()
        {
            ch.NewMenuCallingWhenClearTransaction(_fmData);
        }

        /// <summary>
        /// Resets the date, edit flags, header and invoice-side lists. The product grid is left
        /// with one blank entry row. The labour list is not touched here.
        /// </summary>
        public void ClearTransactionValues()
        {
            dpDate.ClearSelDate();
            editMode = false;

            _viewModel.ClearHeader();
            _viewModel._invoiceBodyDataSource.Clear();
            _viewModel._invoiceBodyDataSource.Add(new JobcardInvoiceBodyData(_viewModel));
            _viewModel._chargesDeductionDataSource.Clear();
            _viewModel._billsAdjustmentsDataSource.Clear();
            _viewModel._paymentsDataSource.Clear();
            // A default charges line is built from the header's date and tax class, read after
            // ClearHeader, so it takes the values of the cleared header.
            _viewModel._chargesDeductionDataSource.Add(new ChargesDeductionData(_viewModel._headerData.Date, 1, _viewModel._headerData.TaxClass, "2"));

            atEditMode = false;
            // The job card selector is enabled again, so a new job card can be picked after a
            // clear.
            comboJobcardNo.IsEnabled = true;
        }


        private void btnGetJobcardData_Click(object sender, RoutedEventArgs e)
        {
            // A branch and a job card number are both required, checked in that order. Each
            // missing value shows a message and moves focus to its combo box.
            if (_viewModel._headerData.Branch.Id > 0)
            {
                if (!string.IsNullOrEmpty(_viewModel._headerData.JobcardNo))
                {
                    XElement filterXElement = _viewModel.GetFilterXElement();

                    // Header data for the selected job card comes from spr_Billing2 and is applied
                    // to the header together with the current editMode.
                    string serviceXMLData = dch.GetResultFromDataBase(SPName.spr_Billing2.ToString(),
                                                                        filterXElement,
                                                                        TransType.JIJobCardSelection.ToString());

                    if (!string.IsNullOrEmpty(serviceXMLData))
                    {
                        XElement xEle = XElement.Parse(serviceXMLData);
                        _viewModel.HeaderFillingValuesForGetJobcardDataClicked(xEle, editMode);

                        // For ProformaInvoice products
                        if (_viewModel._headerData.JobcardTransId > 0)
                        {
                            // With CloseJobCardOnProforma set, the body comes from the proforma
                            // query, spr_Billing4, whose result holds both products and labour.
                            // Otherwise it comes from the job card query, spr_Billing3, which
                            // holds products only.
                            if (LoginUserOptions.CloseJobCardOnProforma)
                            {
                                XElement filterXElementForPJI = _viewModel.GetFilterXElementForPJI();

                                string serviceXMLData3 = dch.GetResultFromDataBase(SPName.spr_Billing4.ToString(),
                                                                                    filterXElementForPJI,
                                                                                    TransType.JIProformaInvoiceSelection.ToString());

                                if (!string.IsNullOrEmpty(serviceXMLData3))
                                {
                                    XElement xEle3 = XElement.Parse(serviceXMLData3);
                                    DoProductsFillingValuesForPJI(xEle3, PendingType.DeliveryAgainstMemorandum);

                                    _viewModel.UpdateSummaryDataForJI();

                                    // Cells are disabled after the lists are filled and totals
                                    // updated, because the method works on the row containers the
                                    // grid builds for the current items.
                                    DisableProductFieldsintheBody();
                                }
                            }
                            else
                            {
                                XElement filterXElementForJI = _viewModel.GetFilterXElement();

                                string serviceXMLData2 = dch.GetResultFromDataBase(SPName.spr_Billing3.ToString(),
                                                                                    filterXElementForJI,
                                                                                    TransType.JIJobCardInvoiceSelection.ToString());

                                if (!string.IsNullOrEmpty(serviceXMLData2))
                                {
                                    XElement xEle2 = XElement.Parse(serviceXMLData2);
                                    DoProductsFillingValuesForJCI(xEle2, PendingType.DeliveryAgainstMemorandum);

                                    _viewModel.UpdateSummaryDataForJI();

                                    DisableProductFieldsintheBody();
                                }
                            }
                        }
                        // Under the accidental workflow, a chosen document structure shows the
                        // insurance account, insurance amount and customer amount panels. Without
                        // one, the insurance account is reset to an empty CommonMstData and all
                        // three panels are collapsed.
                        if (LoginUserOptions.EnableAccidentalWorkflowInService)
                        {
                            //visibility for insurance company account
                            if (_viewModel._headerData.DocumentStructure != null && _viewModel._headerData.DocumentStructure.Id > 0)
                            {
                                spInsuranceCompanyAccount.Visibility = Visibility.Visible;
                                spInsuranceCompanyAmount.Visibility = Visibility.Visible;
                                spCustomerAmount.Visibility = Visibility.Visible;
                            }
                            else
                            {
                                _viewModel._headerData.InsuranceCompanyAccount = null;
                                _viewModel._headerData.InsuranceCompanyAccount = new CommonMstData();
                                spInsuranceCompanyAccount.Visibility = Visibility.Collapsed;
                                spInsuranceCompanyAmount.Visibility = Visibility.Collapsed;
                                spCustomerAmount.Visibility = Visibility.Collapsed;
                            }
                        }
                    }
                }
                else
                {
                    msh.MessageBox(MessageType.Information, "Please select the JobCard No.");
                    comboJobcardNo.Focus();
                }
            }
            else
            {
                msh.MessageBox(MessageType.Information, "Please select the Branch.");
                comboBranch.Focus();
            }
        }

        /// <summary>
        /// Disables the product and quantity cells of every row except the last, which is the entry
        /// row. For example, with four rows, indexes 0 to 2 are locked and index 3 stays editable.
        /// </summary>
        private void DisableProductFieldsintheBody()
        {
            int i = 0;
            // The loop variable itself is unused; i counts the row index matching each item.
            foreach (JobcardInvoiceBodyData qty in _viewModel._invoiceBodyDataSource)
            {
                if (i < _viewModel._invoiceBodyDataSource.Count() - 1)
                {
                    var dataGrid = (System.Windows.Controls.DataGridRow)dgBody.ItemContainerGenerator.ContainerFromIndex(i);
                    // The grid builds row containers only for rows it has laid out, so a missing
                    // container triggers a layout pass and a scroll to that item before a second
                    // lookup.
                    if (dataGrid == null)
                    {
                        dgBody.UpdateLayout();
                        dgBody.ScrollIntoView(dgBody.Items[i]);
                        dataGrid = (System.Windows.Controls.DataGridRow)dgBody.ItemContainerGenerator.ContainerFromIndex(i);
                    }

                    if (dataGrid != null)
                    {
                        System.Windows.Controls.Primitives.DataGridCellsPresenter dataPresenter = GetVisualChild<System.Windows.Controls.Primitives.DataGridCellsPresenter>(dataGrid);

                        if (dataPresenter == null)
                        {
                            dgBody.ScrollIntoView(i, dgBody.Columns[0]);
                            dataPresenter = GetVisualChild<System.Windows.Controls.Primitives.DataGridCellsPresenter>(dataGrid);
                        }

                        if (dataPresenter != null)
                        {
                            if (dataPresenter.Items != null)
                            {
                                // IndexOf returns -1 when a column is not in the grid, and that
                                // cell is then skipped.
                                int prCol = dgBody.Columns.IndexOf(dgtmpProduct);
                                int Qty = dgBody.Columns.IndexOf(dgtcQty);
                                if (prCol >= 0)
                                {
                                    System.Windows.Controls.DataGridCell batchCel = (System.Windows.Controls.DataGridCell)dataPresenter.ItemContainerGenerator.ContainerFromIndex(prCol);
                                    if (batchCel != null)
                                    {
                                        batchCel.IsEnabled = false;
                                    }

                                }

                                if (Qty >= 0)
                                {
                                    System.Windows.Controls.DataGridCell qtyCel = (System.Windows.Controls.DataGridCell)dataPresenter.ItemContainerGenerator.ContainerFromIndex(Qty);
                                    if (qtyCel != null)
                                    {
                                        qtyCel.IsEnabled = false;
                                    }
                                }
                            }
                        }
                    }
                }
                i++;
            }
        }

        /// <summary>
        /// Depth-first search of the visual tree. Each child is tested first, then its own subtree,
        /// before moving to the next sibling, so the first match in that order is returned, or null
        /// when none exists.
        /// </summary>
        public static T GetVisualChild<T>(System.Windows.Media.Visual parent) where T : System.Windows.Media.Visual
        {
            T child = default(T);
            int numVisuals = System.Windows.Media.VisualTreeHelper.GetChildrenCount(parent);
            for (int i = 0; i < numVisuals; i++)
            {
                System.Windows.Media.Visual v = (System.Windows.Media.Visual)System.Windows.Media.VisualTreeHelper.GetChild(parent, i);
                child = v as T;
                if (child == null)
                {
                    child = GetVisualChild<T>(v);
                }
                if (child != null)
                {
                    break;
                }
            }
            return child;
        }

        /// <summary>
        /// Rebuilds the product grid from the job card result, one row per child element. Every
        /// attribute read here except Disc must be present, or reading its Value throws.
        /// </summary>
        public void DoProductsFillingValuesForJCI(XElement productsDataXEle, PendingType pendingTypeId)
        {
            _viewModel._invoiceBodyDataSource.Clear();
            foreach (XElement xEle2 in productsDataXEle.Elements())
            {
                _viewModel._invoiceBodyDataSource.Add(new JobcardInvoiceBodyData(_viewModel));
                // The new row is added first and then fetched back from the end of the list, so
                // the fields below are set on the instance the grid already holds.
                JobcardInvoiceBodyData jibd = _viewModel._invoiceBodyDataSource[_viewModel._invoiceBodyDataSource.Count - 1];
                jibd.Product = lh.GetMasterDataFromDataBaseUsingMstId(xEle2.Attribute("ProductId").Value);

                #region setting sales a/c taking product level to header level
                // With product-wise sales accounts, each row takes its sales account from its
                // product. Otherwise every row takes the header's contra account.
                if (LoginUserOptions.EnableProductWiseSalesAccounts)
                {
                    jibd.SetSalesAccountWhenProductChanged();
                }
                else
                {
                    jibd.ContraAccount = _viewModel._headerData.ContraAccount;
                }
                #endregion

                jibd.IssuedQty = Convert.ToDecimal(xEle2.Attribute("IssuedQty").Value);
                jibd.ReturnedQty = Convert.ToDecimal(xEle2.Attribute("ReturnedQty").Value);
                // The quantity to bill is the issued amount minus what was returned. For example,
                // 5 issued and 2 returned gives a Qty of 3.
                jibd.Qty = jibd.IssuedQty - jibd.ReturnedQty;

                long issueTypeId = Convert.ToInt64(xEle2.Attribute("IssueTypeId").Value);
                if (issueTypeId > 0)
                {
                    // A nonzero issue type or claim id has to exist in the view model's list,
                    // because the first match is taken by index and an empty result throws.
                    jibd.IssueType = _viewModel.IssueTypeList.Where(x => x.Id.Equals(issueTypeId)).ToList()[0];
                }

                long claimId = Convert.ToInt64(xEle2.Attribute("ClaimId").Value);
                if (claimId > 0)
                {
                    jibd.Claim = _viewModel.ClaimList.Where(x => x.Id.Equals(claimId)).ToList()[0];
                }

                jibd.Rate = Convert.ToDecimal(xEle2.Attribute("Rate").Value);
                jibd.DiscRate = Convert.ToDecimal(xEle2.Attribute("DiscRate").Value);
                if (xEle2.Attribute("Disc") != null)
                    jibd.Disc = Convert.ToDecimal(xEle2.Attribute("Disc").Value);

                jibd.PendingId = Convert.ToInt64(xEle2.Attribute("PendingId").Value);
                jibd.PendingTypeId = Convert.ToInt32(pendingTypeId);

                // A fully returned line is dropped right after it is filled. For example, 3 issued
                // and 3 returned removes that row, so it never reaches the grid.
                if (jibd.IssuedQty == jibd.ReturnedQty)
                {
                    _viewModel._invoiceBodyDataSource.RemoveAt(_viewModel._invoiceBodyDataSource.Count - 1);
                }
            }
            // Called once after the loop, so the entry row is added exactly once, after the last
            // product.
            _viewModel.AddNewRowToTheDataGridWithHeaderMstValuesForJI();
        }

        /// <summary>
        /// Reads a nested proforma result. Under each top element, "Products" children hold
        /// ProductsData rows and "ChargesDeductions" children hold labour lines. Qty is taken
        /// directly from the data, and fully returned lines are kept.
        /// </summary>
        public void DoProductsFillingValuesForPJI(XElement productsDataXEle, PendingType pendingTypeId)
        {
            _viewModel._invoiceBodyDataSource.Clear();
            bool labourLoaded = false;
            foreach (XElement xEle in productsDataXEle.Elements())
            {
                foreach (XElement xEle2 in xEle.Elements())
                {
                    if (xEle2.Name.ToString() == "Products")
                    {
                        foreach (XElement productXEle in xEle2.Elements())
                        {
                            if (productXEle.Name.ToString() == "ProductsData")
                            {
                                _viewModel._invoiceBodyDataSource.Add(new JobcardInvoiceBodyData(_viewModel));
                                JobcardInvoiceBodyData jibd = _viewModel._invoiceBodyDataSource[_viewModel._invoiceBodyDataSource.Count - 1];
                                jibd.Product = lh.GetMasterDataFromDataBaseUsingMstId(productXEle.Attribute("ProductId").Value);

                                #region setting sales a/c taking product level to header level
                                if (LoginUserOptions.EnableProductWiseSalesAccounts)
                                {
                                    jibd.SetSalesAccountWhenProductChanged();
                                }
                                else
                                {
                                    jibd.ContraAccount = _viewModel._headerData.ContraAccount;
                                }
                                #endregion

                                jibd.IssuedQty = Convert.ToDecimal(productXEle.Attribute("IssuedQty").Value);
                                jibd.ReturnedQty = Convert.ToDecimal(productXEle.Attribute("ReturnedQty").Value);
                                // Unlike the job card fill, Qty is read as stored and not computed
                                // from the issued and returned amounts.
                                jibd.Qty = Convert.ToDecimal(productXEle.Attribute("Qty").Value);

                                long issueTypeId = Convert.ToInt64(productXEle.Attribute("IssueTypeId").Value);
                                if (issueTypeId > 0)
                                {
                                    jibd.IssueType = _viewModel.IssueTypeList.Where(x => x.Id.Equals(issueTypeId)).ToList()[0];
                                }

                                long claimId = Convert.ToInt64(productXEle.Attribute("ClaimId").Value);
                                if (claimId > 0)
                                {
                                    jibd.Claim = _viewModel.ClaimList.Where(x => x.Id.Equals(claimId)).ToList()[0];
                                }

                                jibd.Rate = Convert.ToDecimal(productXEle.Attribute("Rate").Value);
                                jibd.DiscRate = Convert.ToDecimal(productXEle.Attribute("DiscRate").Value);
                                if (productXEle.Attribute("Disc") != null)
                                {
                                    jibd.Disc = Convert.ToDecimal(productXEle.Attribute("Disc").Value);
                                }

                                // Proforma rows also carry labour charge rate, labour discount
                                // rate and labour discount amount, which the job card fill does
                                // not set.
                                jibd.LabourChargesRate = Convert.ToDecimal(productXEle.Attribute("LabourChargesRate").Value);
                                jibd.LCDiscRate = Convert.ToDecimal(productXEle.Attribute("LCDiscRate").Value);
                                jibd.LCDisc = Convert.ToDecimal(productXEle.Attribute("LCDisc").Value);

                                jibd.PendingId = Convert.ToInt64(productXEle.Attribute("PendingId").Value);
                                // The pending type is set only for rows linked to a pending entry
                                // (PendingId above zero).
                                if (jibd.PendingId > 0)
                                    jibd.PendingTypeId = Convert.ToInt32(pendingTypeId);
                            }
                        }
                    }
                    else if (xEle2.Name.ToString() == "ChargesDeductions")
                    {
                        // The labour grid is cleared at the first ChargesDeductions element, gathers
                        // the lines of all of them and ends with a blank entry row.
                        if (!labourLoaded)
                        {
                            _viewModel._labourBodyDataSource.Clear();
                            labourLoaded = true;
                        }
                        foreach (XElement xEle3 in xEle2.Elements())
                        {
                            if (xEle3.Name.ToString() == "ChargesDeductionsData")
                            {
                                JobcardInvoiceNonInventoryProductsBodyData jibd = new JobcardInvoiceNonInventoryProductsBodyData(_viewModel);
                                // Each labour line's product is looked up by the AccountId
                                // attribute, and its amounts and tax rates are read from the same
                                // element.
                                jibd.Product = lh.GetItemMstData(xEle3.Attribute("AccountId").Value);
                                jibd.Amount = Convert.ToDecimal(xEle3.Attribute("Charges").Value);
                                jibd.STRate = Convert.ToDecimal(xEle3.Attribute("ServiceTaxRate").Value);
                                jibd.EdCessRate = Convert.ToDecimal(xEle3.Attribute("EdCessRate").Value);
                                jibd.SHEdCessRate = Convert.ToDecimal(xEle3.Attribute("SHEdCessRate").Value);
                                jibd.LabourNet = Convert.ToDecimal(xEle3.Attribute("TotalCharges").Value);
                                jibd.LineInfo = xEle3.Attribute("LineInfo").Value;
                                _viewModel._labourBodyDataSource.Add(jibd);
                            }
                        }
                    }
                }
            }
            // When the result had no ChargesDeductions element, the labour grid keeps its previous
            // contents and no extra blank row is added.
            if (labourLoaded)
                _viewModel._labourBodyDataSource.Add(new JobcardInvoiceNonInventoryProductsBodyData(_viewModel));
            // This runs once after all top elements, so a single blank row ends the grid.
            _viewModel.AddNewRowToTheDataGridWithHeaderMstValuesForJI();
        }

        #region Other Tasks

        /// <summary>
        /// The search window is opened without waiting (Show, not ShowDialog), and nothing here
        /// reads its result.
        /// </summary>
        private void Search_Click(object sender, RoutedEventArgs e)
        {
            ProductSearchUC productSearch = new ProductSearchUC();
            ControlFactory.CustomWindow window = new ControlFactory.CustomWindow(productSearch, "OK", "Cancel", "Search");
            window.Width = productSearch.Width + 50;
            window.Height = productSearch.Height + 50;
            window.Show();
        }

        private void btnChargesDeductions_Click(object sender, RoutedEventArgs e)
        {
            ChargesDeductionsUC cd = new ChargesDeductionsUC();
            ControlFactory.CustomWindow window = new ControlFactory.CustomWindow(cd, "Ok", "Close", "Charges Deductions");
            window.Width = 900;
            window.Height = 400;
            // A non-empty charges list is handed to the dialog as the same collection instance, so
            // edits made in its grid act on the view model's list directly.
            if (_viewModel._chargesDeductionDataSource.Count > 0)
            {
                cd._chargesDeductionDataSource = _viewModel._chargesDeductionDataSource;
                cd.dgBody.ItemsSource = cd._chargesDeductionDataSource;
            }
            window.ShowDialog();
            if (window.OKClicked)
            {
                if (cd.Validation())
                {
                    // Only validated dialog data is assigned back. The summary is recalculated
                    // after any OK, even when validation fails.
                    _viewModel._chargesDeductionDataSource = cd._chargesDeductionDataSource;
                }
                _viewModel.UpdateSummaryDataForJI();
            }
        }

        private void comboContraAccount_SelectionChanged(object sender, System.Windows.Controls.SelectionChangedEventArgs e)
        {
            // The round-off account is set on every selection change. Sales accounts per row are
            // recalculated only outside editMode.
            _viewModel.SetRoundoffAccountByLoginUserSession();

            if (!editMode)
            {
                // Both branches run the same per-row update, so the result does not depend on
                // whether a contra account is chosen.
                if (_viewModel._headerData.ContraAccount != null && _viewModel._headerData.ContraAccount.Id > 0)
                {
                    foreach (JobcardInvoiceBodyData item in _viewModel._invoiceBodyDataSource)
                    {
                        item.SetSalesAccountWhenProductChanged();
                    }
                }
                else
                {
                    foreach (JobcardInvoiceBodyData item in _viewModel._invoiceBodyDataSource)
                    {
                        item.SetSalesAccountWhenProductChanged();
                    }
                }
            }
        }
        #endregion
        
        #region Delete mechanism

        /// <summary>
        /// Always returns 1, whatever the deletion outcome.
        /// </summary>
        public int DeleteTransaction()
        {
            DeleteMechanism();
            return 1;
        }

        private void DeleteMechanism()
        {
            // The delete dialog gets the header date as a string and the menu data, and its
            // voucher number box gets focus before it opens.
            NewDeleteTransactionWindow dtw = new NewDeleteTransactionWindow(_viewModel._headerData.DateAsString, _fmData);
            dtw.txtVoucherNo.Focus();
            dtw.cwin.ShowDialog();
            if (dtw.cwin.OKClicked)
            {
                DeleteMechanism(dtw.VoucherSeries, dtw.VoucherNo);
            }
        }

        private void DeleteMechanism(string deleteVoucherSeries, int deleteVoucherNo)
        {
            // A missing series or a number of zero or less reopens the delete dialog, as the
            // reprint flow does.
            if (deleteVoucherNo > 0 && !string.IsNullOrEmpty(deleteVoucherSeries))
            {
                // Deletion needs both pending counts to be zero, first for executed pendings and
                // then for cheque pendings. A nonzero first count shows a message; a nonzero
                // cheque count ends silently here.
                int count = ch.CheckPendingsExecuted(deleteVoucherSeries, deleteVoucherNo, _fmData.MenuItemId);
                if (count == 0)
                {
                    int count2 = ch.CheckPendingsExecutedForCheques(deleteVoucherSeries, deleteVoucherNo, _fmData.MenuItemId);
                    if (count2 == 0)
                    {
                        // Deletion runs through spr_TransBillAdj1. A result of 3 reopens the
                        // delete dialog, and any other result refreshes the screen.
                        int result = ch.TransactionsDeletionProcessForAccounting(_fmData, deleteVoucherSeries, deleteVoucherNo,
                                                                                    SPName.spr_TransBillAdj1.ToString());
                        if (result == 3)
                        {
                            DeleteMechanism();
                        }
                        else
                        {
                            RefreshTransaction();
                        }
                    }
                }
                else
                {
                    string instDeletionPendencyVSNNo = vsnd.GetVoucherSeriesNoWithCharacter(deleteVoucherSeries, deleteVoucherNo);
                    msh.MessageBox(MessageType.Information, "Transaction '" + instDeletionPendencyVSNNo + "'" + " can not be edited \n because of pendings executed.");
                }
            }
            else
            {
                DeleteMechanism();
            }
        }

        #endregion

        private void comboProduct_Loaded(object sender, RoutedEventArgs e)
        {
            var comboBox = sender as System.Windows.Controls.ComboBox;
            if (comboBox != null)
            {
                // The product combo is prepared only while constructorOpen is set and no account
                // window is open. The combo also takes focus.
                if (constructorOpen && !ControlFactory.ProductComboBox.accoountWindowOpened)
                {
                    comboBox.Focus();

                    var mstVal = comboBox.DataContext as JobcardInvoiceBodyData;
                    if (mstVal != null)
                    {
                        List<CommonMstData> mstData = new List<CommonMstData>();
                        // A row without a product (Id 0) gets the top 50 masters, of type Product
                        // or SalesItems depending on the login option. A row that already has a
                        // product passes an empty list.
                        if (mstVal.Product.Id == 0)
                        {
                            if (LoginUserOptions.DonotShowNonInventoryProductsInProductsTab)
                                mstData = lh.GetTop50MastersFromDataBase(MstTypeId._item, MasterType.Product);
                            else
                                mstData = lh.GetTop50MastersFromDataBase(MstTypeId._item, MasterType.SalesItems);
                        }

                        ch.GetMastersListInMasterLoadedEventForAllTypes(comboBox, mstVal.Product, _viewModel.ProductList, mstData);
                    }
                }
            }
        }

        /// <summary>
        /// Opens the configuration window for this menu item and the current user role, with the
        /// transaction and role pickers disabled. The first grid tab is renamed Labour, and the
        /// second grid tab and the Clear button are hidden.
        /// </summary>
        public void TransCofigForMultiDataGrid(TalleTor.Constants.LandevelMenuItemData fmData, System.Windows.Controls.UserControl uc, int saveAs)
        {
            TransConfigForMultiDataGrids tc = new TransConfigForMultiDataGrids();
            // The first header transaction whose MenuItemId matches is taken by index, so this
            // menu item has to be in the list.
            tc.hData.Transaction = tc.headerTransactionsList.Where(x => x.MenuItemId.Equals(Convert.ToInt32(fmData.MenuItemId))).ToList()[0];
            tc.hData.UserRole = new ConfigurationHelper().GetUserRoleData(tc.headerUserslist, tc.comboUserRole);

            tc.spTransaction.IsEnabled = false;
            tc.spUserRole.IsEnabled = false;
            tc.detailsTabItem.Header = "Products";
            tc.tbDataGrid1.Header = "Labour";
            if (saveAs == 2)
            {
                tc.btnSaveAs.Visibility = Visibility.Collapsed;
            }
            tc.tbDataGrid2.Visibility = Visibility.Collapsed;
            tc.btnClear.Visibility = Visibility.Collapsed;

            tc.dgHeaderConfig.MinHeight = 150;
            tc.dgBodyConfig.MinHeight = 150;

            tc.GettingConfigurationValuesOfSelectedTransaction(tc.hData.Transaction.MenuItemId, tc.hData.UserRole.Id);

            ControlFactory.CustomWindow cwin = new ControlFactory.CustomWindow(tc, string.Empty, "Close", "Transaction Configuration");
            cwin.Title = "Transaction Configuration";
            cwin.Height = 1000;
            cwin.Width = 1200;
            cwin.ShowDialog();
            // After a save, the screen is loaded again into the content panel, so the new
            // configuration applies.
            if (tc.saveClicked)
            {
                MainWindowPanelHelper mwph = new MainWindowPanelHelper();
                mwph.AssignScreenToContentPanel(fmData.MenuItemId);
            }
        }
    }
}
