/*
 * Loads pending sales-order data into the medicine sales form and handles voucher authorization,
 * header discount rates, remarks and the non-inventory checkbox. Pending orders are fetched as
 * XML, either as a summary list (GetPendingsDataCollection) or as full voucher data
 * (GetPendingOrdersList). BodyFillingValuesForSI then turns the product elements into body rows of
 * the view model. For authorization, ValidAuthVNo and ValidationForVoucherNo look up a voucher and
 * keep its pending id and value in _authPendingData. DoPendingAuthorizationMechanism later reads
 * that state to save ledger and set-off data. All handlers share _viewModel, whose _bodyDataSource
 * and _headerData are read and rewritten throughout.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Documents;
using System.Windows.Input;
using System.Windows.Media;
using TalleTor.Constants;
using System.Collections.ObjectModel;
using System.Xml.Linq;
using TalleTor.DataModel;
using TalleTor.Helpers;
using PrivoLia;
using GarlaRex;
using FensaLia;
using GarlaRex.ControlFactory;
using TalleTor.Rules;
using TalleTor.LandevelEnums;

using Newtonsoft.Json;
using PrivoLia.HospitalManagementModel;
using LoginUserOptions = TalleTor.Constants.LoginUserOptions;
using PendingType = PrivoLia.PendingType;
using TransType = TalleTor.LandevelEnums.TransType;

namespace RalbeFen
{
    public partial class HSPNewMedicineSalesUC : UserControl, ITransaction, HSPPatientCommonProperties
    {
        #region previous data collection
        /// <summary>
        /// Asks PendingsHelper for the pending sales orders of one account and branch on a date,
        /// and turns each child of the returned XML into a PendingsData item. An empty or null
        /// result gives an empty collection, never null.
        /// </summary>
        private ObservableCollection<PendingsData> GetPendingsDataCollection(long partyId, long branchId, int menuItemId, string Date)
        {
            ObservableCollection<PendingsData> _pendingDataCollection = new ObservableCollection<PendingsData>();

            // The request always carries PendingSalesOrder as the pending type, whatever menu item
            // is passed; the menu item goes in a nested Data element.
            XElement xele = new XElement("PendingsData"
                                , new XAttribute("AccountId", partyId)
                                , new XAttribute("BranchId", branchId)
                                , new XAttribute("PendingTypeId", Convert.ToInt32(PendingType.PendingSalesOrder))
                                , new XAttribute("Date", Date)
                                );

            XElement xel = new XElement("Data", new XAttribute("MenuItemId", menuItemId));
            xele.Add(xel);

            string result = new PendingsHelper().GetPendingRequestsoucherData(xele/*From UI*/);

            if (!String.IsNullOrEmpty(result))
            {
                XElement xeleResult = XElement.Parse(result);

                // One PendingsData per child element, in document order. An attribute that is
                // missing leaves that property at its default, so an element with only VoucherNo
                // and Name yields an item whose TransId is unset.
                foreach (XElement xEle in xeleResult.Elements())
                {
                    PendingsData pData = new PendingsData();

                    if (xEle.Attribute("TransId") != null)
                        pData.TransId = Convert.ToInt64(xEle.Attribute("TransId").Value);

                    if (xEle.Attribute("VoucherNo") != null)
                        pData.VoucherNo = xEle.Attribute("VoucherNo").Value;

                    if (xEle.Attribute("Date") != null)
                        pData.Date = xEle.Attribute("Date").Value;

                    if (xEle.Attribute("RefBillDate") != null)
                        pData.RefBillDate = xEle.Attribute("RefBillDate").Value;

                    if (xEle.Attribute("Name") != null)
                        pData.Name = xEle.Attribute("Name").Value;

                    if (xEle.Attribute("ContactNo") != null)
                        pData.ContactNo = xEle.Attribute("ContactNo").Value;

                    if (xEle.Attribute("PatienId") != null)
                        pData.PatienId = xEle.Attribute("PatienId").Value;

                    _pendingDataCollection.Add(pData);
                }
            }

            return _pendingDataCollection;
        }
        #endregion previous data collection

        #region Get Voucher data from DB
        /// <summary>
        /// Fetches the stored voucher XML for a voucher number through the GetVirtualPurSal
        /// procedure. Only PendingType.SalesOrder is handled; any other pending type, or an empty
        /// database result, returns null, so callers must check for null.
        /// </summary>
        XElement GetPendingOrdersList(string voucherNo, PendingType pendingType) //Is used for to get pending orders.
        {
            XElement xeleVirtual = null;

            if (pendingType.Equals(PendingType.SalesOrder))
            {

                XElement xEleSend = new XElement("Voucher");

                XElement xele = new XElement("VoucherData"
                                                , new XAttribute("VoucherNo", voucherNo)
                                                , new XAttribute("MenuItemId", Convert.ToInt32(MenuItemId.MedicineSalesOrder))
                                                );

                xEleSend.Add(xele); //Sets MenuItemId for SO Entry.

                string result = dch.GetResultFromDataBase(SPName.GetVirtualPurSal.ToString(), xEleSend, TransType.Trans.ToString());

                if (!String.IsNullOrEmpty(result))
                {
                    xeleVirtual = XElement.Parse(result);
                }
                else
                {
                    xeleVirtual = null;
                }
            }
            return xeleVirtual;

        }
        #endregion Get Voucher data from DB

        #region BodyFilling.
        /// <summary>
        /// Rebuilds grid rows from ProductsData elements whose PendingTypeId matches pendingType,
        /// then appends a fresh entry row. When ClearingRequired is false the last row is removed
        /// first and re-added at the end, so new pending rows land above the entry row and not
        /// after it.
        /// </summary>
        public void BodyFillingValuesForSI(XElement productsXEle, XElement acceptedRejectedXele, bool ClearingRequired, PendingType pendingType)
        {
            if (ClearingRequired) //for clearing the old data which is in _viewModel._bodyDataSource grid.
            {
                _viewModel._bodyDataSource.Clear();
            }
            else //for removing the last empty row which is in _viewModel._bodyDataSource grid.
            {
                _viewModel._bodyDataSource.RemoveAt(_viewModel._bodyDataSource.Count - 1);
            }

            // RowNo counts every child element, including ones skipped by the name or pending-type
            // filters, so it matches the element's position in productsXEle. The third child gets
            // RowNo 3 and pairs with an accepted/rejected element whose RNo is "3".
            int RowNo = 0;
            foreach (XElement productsDataXEle in productsXEle.Elements())
            {
                RowNo++;

                if (productsDataXEle.Name.ToString() == "ProductsData")
                {
                    // Elements without a PendingTypeId attribute are skipped silently, as are
                    // those of another pending type.
                    if (productsDataXEle.Attribute("PendingTypeId") != null && Convert.ToInt32(pendingType) == Convert.ToInt32(productsDataXEle.Attribute("PendingTypeId").Value))
                    {
                        HSPMedicinesSalesBodyData bodyData = new HSPMedicinesSalesBodyData(_viewModel);

                        CommonMstData CMDobj = new CommonMstData();

                        // The in-memory ProductList is searched first; only when no product has
                        // the id is the database queried. ProductId must be present, since its
                        // Value is read without a null check.
                        List<CommonMstData> products = _viewModel.ProductList.Where(x => x.Id.Equals(Convert.ToInt64(productsDataXEle.Attribute("ProductId").Value))).ToList();
                        if (products != null && products.Count > 0)
                        {
                            bodyData.Product = products[0];
                        }
                        else
                        {
                            bodyData.Product = lh.GetMasterDataFromDataBaseUsingMstId(productsDataXEle.Attribute("ProductId").Value);
                        }


                        // If UnitId is missing or resolves to a record with id 0, the product's
                        // base unit is used instead.
                        if (productsDataXEle.Attribute("UnitId") != null)
                            bodyData.Unit = lh.GetCommonMstData(productsDataXEle.Attribute("UnitId").Value);
                        if (bodyData.Unit.Id == 0)
                        {
                            MstBaseUnitData mstBaseUnitData = new MasterPropertiesHelper().GetMstBaseUnitDataByGivenId(bodyData.Product.Id);
                            bodyData.Unit = mstBaseUnitData.BaseUnit;

                        }

                        bodyData.Description = bodyData.Product.Description;
                        bodyData.ProductGroup = bodyData.Product.Group.Name;


                        // ColorId, SizeId, ContraAccountId and CF are read without null checks, so
                        // each must exist on every matching element.
                        bodyData.Color = lh.GetCommonMstData(productsDataXEle.Attribute("ColorId").Value);

                        bodyData.Size = lh.GetCommonMstData(productsDataXEle.Attribute("SizeId").Value);

                        bodyData.ContraAccount = lh.GetMasterDataFromDataBaseUsingMstId(productsDataXEle.Attribute("ContraAccountId").Value);
                        // A contra account that resolves to id 0 falls back to the header's contra
                        // account.
                        if (bodyData.ContraAccount.Id == 0)
                        {
                            bodyData.ContraAccount = _viewModel._headerData.ContraAccount;
                        }

                        bodyData.PendingTypeId = Convert.ToInt32(pendingType);

                        bodyData.CF = Convert.ToDecimal(productsDataXEle.Attribute("CF").Value);

                        // The same PendingId fills both PendingId and AgainstRNo, tying the row to
                        // the pending record it settles.
                        if (productsDataXEle.Attribute("PendingId") != null)
                        {
                            bodyData.PendingId = Convert.ToInt64(productsDataXEle.Attribute("PendingId").Value);
                            bodyData.AgainstRNo = Convert.ToInt64(productsDataXEle.Attribute("PendingId").Value);
                        }

                        // Order-reference fields are copied only for PendingSalesOrder. AgentId
                        // sets the header agent, not the row, so with several rows the last one
                        // that carries an AgentId decides the header value.
                        if (pendingType.Equals(PendingType.PendingSalesOrder))
                        {
                            if (productsDataXEle.Attribute("PendingVNo") != null)
                            {
                                bodyData.PendingOrderVNo = productsDataXEle.Attribute("PendingVNo").Value;
                            }
                            if (productsDataXEle.Attribute("PendingVNoDate") != null)
                            {
                                bodyData.PendingOrderDate = productsDataXEle.Attribute("PendingVNoDate").Value;
                            }
                            if (productsDataXEle.Attribute("RefBillNo") != null)
                            {
                                bodyData.PendingOrderRefBillNo = productsDataXEle.Attribute("RefBillNo").Value;
                            }
                            if (productsDataXEle.Attribute("RefBillDate") != null)
                            {
                                bodyData.PendingOrderRefBillDate = productsDataXEle.Attribute("RefBillDate").Value;
                            }
                            if (productsDataXEle.Attribute("AgentId") != null)
                            {
                                _viewModel._headerData.Agent = lh.GetCommonMstData(productsDataXEle.Attribute("AgentId").Value);
                            }
                            if (productsDataXEle.Attribute("Date2") != null)
                            {
                                bodyData.DeliveryDate = Convert.ToDateTime(productsDataXEle.Attribute("Date2").Value);
                            }
                        }


                        if (productsDataXEle.Attribute("PendingQty") != null)
                        {
                            bodyData.PendingQty = Convert.ToDecimal(productsDataXEle.Attribute("PendingQty").Value);
                        }
                        if (productsDataXEle.Attribute("PendingBalanceQty") != null)
                        {
                            bodyData.PendingBalanceQty = Convert.ToDecimal(productsDataXEle.Attribute("PendingBalanceQty").Value);
                        }
                        if (productsDataXEle.Attribute("RouteId") != null)
                        {
                            bodyData.Reason = lh.GetCommonMstData(productsDataXEle.Attribute("RouteId").Value);
                        }

                        // With a positive balance, ConversionQty takes the balance and Qty is that
                        // times CF: a balance of 5 with CF 10 gives Qty 50. Otherwise
                        // PendingBalanceQty and QtyInBase are read directly and must both be
                        // present, or .Value throws.
                        if (bodyData.PendingBalanceQty > 0)
                        {
                            bodyData.ConversionQty = bodyData.PendingBalanceQty;
                            bodyData.Qty = bodyData.ConversionQty * bodyData.CF;
                        }
                        else
                        {
                            bodyData.ConversionQty = Convert.ToDecimal(productsDataXEle.Attribute("PendingBalanceQty").Value);
                            bodyData.QtyInBase = Convert.ToDecimal(productsDataXEle.Attribute("QtyInBase").Value);
                            bodyData.Qty = bodyData.ConversionQty * bodyData.CF; //InBase=>Qty

                        }

                        if (productsDataXEle.Attribute("AddlDuty") != null)
                        {
                            bodyData.PAVPQty = Convert.ToDecimal(productsDataXEle.Attribute("AddlDuty").Value);
                        }

                        // Every accepted/rejected element with a matching RNo is applied in turn,
                        // so when there are duplicates the last one's quantities win.
                        if (acceptedRejectedXele != null && acceptedRejectedXele.HasElements)
                        {
                            List<XElement> xEleList = acceptedRejectedXele.Elements().Where(x => Convert.ToInt32(x.Attribute("RNo").Value).Equals(RowNo)).ToList();
                            foreach (XElement dr in xEleList)
                            {
                                bodyData.AcceptedQty = Convert.ToDecimal(dr.Attribute("AcceptedQty").Value);
                                bodyData.RejectedQty = Convert.ToDecimal(dr.Attribute("RejectedQty").Value);
                            }
                        }

                        #region SetRates
                        if (productsDataXEle.Attribute("MRP") != null) //For Credit Note MRP is not adding so we required this validation. 
                            bodyData.MRP = Convert.ToDecimal(productsDataXEle.Attribute("MRP").Value);

                        // The one Rate attribute fills both Rate and ConversionRate; when it is
                        // absent, both keep their defaults.
                        if (productsDataXEle.Attribute("Rate") != null)
                            bodyData.Rate = Convert.ToDecimal(productsDataXEle.Attribute("Rate").Value);

                        if (productsDataXEle.Attribute("Rate") != null)
                            bodyData.ConversionRate = Convert.ToDecimal(productsDataXEle.Attribute("Rate").Value);

                        if (productsDataXEle.Attribute("DiscRate") != null)
                            bodyData.DiscRate = Convert.ToDecimal(productsDataXEle.Attribute("DiscRate").Value);

                        if (productsDataXEle.Attribute("Disc") != null)
                            bodyData.Disc = Convert.ToDecimal(productsDataXEle.Attribute("Disc").Value);

                        if (productsDataXEle.Attribute("ServiceTaxRate") != null)
                        {
                            bodyData.STRate = Convert.ToDecimal(productsDataXEle.Attribute("ServiceTaxRate").Value);
                        }

                        if (productsDataXEle.Attribute("EdCessRate") != null)
                        {
                            bodyData.EdCessRate = Convert.ToDecimal(productsDataXEle.Attribute("EdCessRate").Value);
                        }

                        if (productsDataXEle.Attribute("SHEdCessRate") != null)
                        {
                            bodyData.SHEdCessRate = Convert.ToDecimal(productsDataXEle.Attribute("SHEdCessRate").Value);
                        }

                        if (productsDataXEle.Attribute("VATRate") != null)
                        {
                            bodyData.VATRate = Convert.ToDecimal(productsDataXEle.Attribute("VATRate").Value);
                        }

                        if (productsDataXEle.Attribute("CSTRate") != null)
                        {
                            bodyData.CSTRate = Convert.ToDecimal(productsDataXEle.Attribute("CSTRate").Value);
                        }
                        #endregion SetRates

                        // ExecutiveId and LineInfo have no null checks and are required on every
                        // matching element.
                        bodyData.Executive = lh.GetCommonMstData(productsDataXEle.Attribute("ExecutiveId").Value);

                        bodyData.LineInfo = productsDataXEle.Attribute("LineInfo").Value;

                        if (productsDataXEle.Attribute("Narration1") != null)
                            bodyData.Narration1 = productsDataXEle.Attribute("Narration1").Value;


                        // The barcode balance is computed only when RMA is enabled and the barcode
                        // validation accepts the row's serial-number flag; it uses the header's
                        // branch, location and storage bin.
                        if (LoginUserOptions.EnableRMA && _viewModel.bvh.ValidationForAllBarcodeTypes(bodyData.IsSerialNoProduct))
                            bodyData.Balance = bodyData.GetBarcodeProductBalanceByBranchAndLocation(_viewModel._headerData.Branch.Id, _viewModel._headerData.Location.Id, _viewModel._headerData.StorageBin.Id, bodyData.Product);

                        _viewModel._bodyDataSource.Add(bodyData);

                        // Select is lazy, so ToList is what actually runs SetTaxRates and
                        // SetInclFields. The pass covers every row after each add, so earlier rows
                        // are recomputed again as later ones arrive.
                        _viewModel._bodyDataSource.Select(x =>
                        {
                            x.SetTaxRates();
                            x.SetInclFields();
                            return x;
                        }).ToList();
                    }
                }
            }

            // Runs even when no element matched, so the grid always ends with an entry row.
            _viewModel.AddNewRowToTheDataGridWithHeaderMstValues();
        }
        #endregion BodyFilling.

        #region ClearTheFilledDataOnPending
        /// <summary>
        /// Drops every body row of the given pending type by building a new collection. Because
        /// _bodyDataSource becomes a different instance, anything still bound to the old collection
        /// does not see the change from this method alone.
        /// </summary>
        void ClearTheFilledPendingData(int pendingTypeId)
        {
            _viewModel._bodyDataSource = new ObservableCollection<HSPMedicinesSalesBodyData>(_viewModel._bodyDataSource.Where(x => !x.PendingTypeId.Equals(pendingTypeId)).ToList());
        }
        #endregion ClearTheFilledDataOnPending

        #region common funcs
        /// <summary>
        /// Copies the first body row's pending order and pending voucher number and date into the
        /// header. This happens only when the session approval value is 1 or 2 and there is at
        /// least one row; otherwise the header is left as it is.
        /// </summary>
        void SetPendingHeaderFieldsData()
        {
            if (LoginUserSession._approval == 1 || LoginUserSession._approval == 2) //For Authorize and UnAuthorize
            {

                if (_viewModel._bodyDataSource != null && _viewModel._bodyDataSource.Count > 0)
                {
                    #region Set Pending Data in HeaderDataSource
                    _viewModel._headerData.PendingOrderVNo = _viewModel._bodyDataSource[0].PendingOrderVNo;
                    _viewModel._headerData.PendingOrderDate = _viewModel._bodyDataSource[0].PendingOrderDate;
                    _viewModel._headerData.PendingVNo = _viewModel._bodyDataSource[0].PendingVNo;
                    _viewModel._headerData.PendingDate = _viewModel._bodyDataSource[0].PendingDate;
                    #endregion Set Pending Data in HeaderDataSource
                }
            }
        }
        #endregion


        #region Present Data Entry Form
        private void btnCopyFill_Click(object sender, RoutedEventArgs e)
        {
        }
        #endregion Present Data Entry Form

        #region Current Data Entry Form
        #region Pending Authorization
        /// <summary>
        /// Saves the authorization for the voucher previously loaded through txtAuthVNo.
        /// </summary>
        private void btnAuth_Click(object sender, RoutedEventArgs e)
        {
            DoPendingAuthorizationMechanism();
        }

        /// <summary>
        /// Only the Return key starts the lookup; other keys pass through untouched.
        /// </summary>
        private void txtAuthVNo_PreviewKeyDown(object sender, KeyEventArgs e)
        {
            if (e.Key == Key.Return)
            {
                ValidAuthVNo();
            }
        }

        /// <summary>
        /// Splits the typed text into series and number with vsd, then loads the voucher when both
        /// parts are present. Blank text does nothing and shows no message.
        /// </summary>
        void ValidAuthVNo()
        {
            if (!String.IsNullOrEmpty(((TextBox)txtAuthVNo).Text.Trim()))
            {
                string[] vs_n = vsd.GetVoucherSeriesAndVoucherNoBySpliting(((TextBox)txtAuthVNo).Text.Trim());
                string voucherSeries = vs_n[0];
                if (!String.IsNullOrEmpty(voucherSeries))
                {
                    // Convert.ToInt32 throws on a number part that is not numeric or is out of int
                    // range, such as "12a". The catch turns that into the same "Invalid Voucher
                    // Number." message as an empty number part.
                    try
                    {
                        string Number = vs_n[1];
                        if (!String.IsNullOrEmpty(Number))
                        {
                            int VoucherNumber = Convert.ToInt32(vs_n[1]);
                            DoAuthVNoFillMechanism(voucherSeries.Trim(), VoucherNumber);
                        }
                        else
                        {
                            msh.MessageBox(MessageType.Information, "Invalid Voucher Number.");
                        }
                    }
                    catch
                    {
                        msh.MessageBox(MessageType.Information, "Invalid Voucher Number.");
                    }
                }
                else
                {
                    msh.MessageBox(MessageType.Information, "Invalid Voucher Series.");
                }
            }
        }

        /// <summary>
        /// Loads the voucher for viewing only after ValidationForVoucherNo has filled
        /// _authPendingData. isAuth is true only while ViewMechanism and the save/edit hiding run,
        /// so code reading it during that load sees authorization mode.
        /// </summary>
        void DoAuthVNoFillMechanism(string vs, int vn)
        {
            if (ValidationForVoucherNo(vs, vn))
            {
                _viewModel.isAuth = true;
                ViewMechanism(vs, vn);
                new GarlaRex.Helpers.ReportHelper().HideSaveAndEditTransactionOnView(this);
                _viewModel.isAuth = false;
            }
            else
            {
                msh.MessageBox(MessageType.Information, "Invalid Voucher Number.");
            }
        }

        /// <summary>
        /// Queries the pending record of a Sales-type voucher for this form's menu item by series
        /// and number, and stores its pending id and value in _authPendingData. With several result
        /// elements, each one replaces the previous object, so only the last element's values
        /// remain.
        /// </summary>
        bool ValidationForVoucherNo(string vs, int vn)
        {
            XElement xeleSend = new XElement("Voucher"
                                                , new XElement("VoucherData"
                                                                , new XAttribute("MenuItemId", _fmData.MenuItemId)
                                                                , new XAttribute("VS", vs)
                                                                , new XAttribute("VN", vn)
                                                                , new XAttribute("PendingTypeId", Convert.ToInt32(PendingType.Sales))
                                                    )
                                       );

            _authPendingData = new PendingAuthorizationData();
            string result = dch.GetResultFromDataBase(SPName.GetPendingDataByPendingIdForAuth.ToString(), xeleSend, TransType.Pendings.ToString());

            if (!String.IsNullOrEmpty(result))
            {
                XElement xeleResult = XElement.Parse(result);
                if (xeleResult != null && xeleResult.HasElements)
                {
                    foreach (XElement xele in xeleResult.Elements())
                    {
                        _authPendingData = new PendingAuthorizationData();
                        if (xele.Attribute("PendingId") != null)
                            _authPendingData.PendingId = Convert.ToInt64(xele.Attribute("PendingId").Value);

                        if (xele.Attribute("PendingValue") != null)
                            _authPendingData.Amount = Convert.ToDecimal(xele.Attribute("PendingValue").Value);
                    }
                }
            }
            // A voucher counts as valid only when a pending id and a positive pending value were
            // found. _authPendingData is reset first, so data from an earlier lookup cannot
            // satisfy this check when the new result is empty.
            if (_authPendingData != null && _authPendingData.PendingId > 0 && _authPendingData.Amount > 0)
                return true;
            else
                return false;
        }

        /// <summary>
        /// Disables every cell of every row so the loaded voucher cannot be edited. The grid
        /// virtualizes rows, so a row with no container yet is brought into view after a layout
        /// pass, and the lookup is then tried again. Rows whose container still cannot be found are
        /// skipped.
        /// </summary>
        public void SetNonEditableFieldsInBody(ObservableCollection<HSPMedicinesSalesBodyData> _bodyDataSource, System.Windows.Controls.DataGrid dgBody)
        {
            int i = 0;
            foreach (HSPMedicinesSalesBodyData data in _bodyDataSource) //forBody
            {
                DataGridRow row = (DataGridRow)(dgBody.ItemContainerGenerator.ContainerFromIndex(i));
                if (row == null)
                {
                    dgBody.UpdateLayout();
                    dgBody.ScrollIntoView(dgBody.Items[i]);
                    row = (DataGridRow)(dgBody.ItemContainerGenerator.ContainerFromIndex(i));
                }
                if (row != null)
                {
                    // If the cells presenter is not yet realized, the row is scrolled into view at
                    // the first column and the search is retried once.
                    DataGridCellsPresenter cp = GetVisualChild<DataGridCellsPresenter>(row);
                    if (cp == null)
                    {
                        dgBody.ScrollIntoView(i, dgBody.Columns[0]);
                        cp = GetVisualChild<DataGridCellsPresenter>(row);
                    }
                    if (cp != null)
                    {
                        int j = 0;
                        // Goes through every column index; cells with no realized container are
                        // left as they are.
                        for (j = 0; j <= dgBody.Columns.Count() - 1; j++)
                        {
                            DataGridCell cell = (DataGridCell)(cp.ItemContainerGenerator.ContainerFromIndex(j));
                            if (cell != null)
                            {
                                cell.IsEnabled = false;
                            }
                        }
                    }
                }
                i++;
            }
        }

        /// <summary>
        /// Requires a voucher validated by ValidationForVoucherNo, meaning a positive pending id
        /// and amount, plus at least one body row. Otherwise the user is asked to enter
        /// authorization details.
        /// </summary>
        void DoPendingAuthorizationMechanism()
        {
            if (_authPendingData != null && _authPendingData.PendingId > 0 && _authPendingData.Amount > 0 && _viewModel._bodyDataSource.Count > 0)
            {

                XElement xeleSendTrans = new XElement("Trans");
                XElement xEleSendLedger = _viewModel.GetLedgerDataXElementRowWiseForAT();


                // Passes the TransId, PendingId and Amount held in _authPendingData to build the
                // pending set-off part of the save request.
                XElement xeleSendPendings = _viewModel.GetPendingSetoffDataXElementForAuthorization(_authPendingData.TransId, _authPendingData.PendingId, _authPendingData.Amount);


                // Ledger rows and pending set-off are sent together under one Trans element in a
                // single TransSave call.
                xeleSendTrans.Add(xEleSendLedger, xeleSendPendings);


                string result = dch.GetResultFromDataBase(TalleTor.LandevelEnums.SPName.TransSave.ToString(), xeleSendTrans, TalleTor.LandevelEnums.TransType.HospitalManagement.ToString());

                // An empty result from TransSave is treated as success; only then is the message
                // shown and the transaction refreshed. A non-empty result gives no message.
                if (String.IsNullOrEmpty(result))
                {
                    msh.MessageBox(MessageType.Information, "Authorization Completed Successfully");
                    RefreshTransaction();
                }
            }
            else
            {
                msh.MessageBox(MessageType.Information, "Enter Authorization Details.");
            }
        }

        #endregion Pending Authorization
        #region Disc Perc & Addl Disc Calc
        /// <summary>
        /// Copies the validated header discount rate to every row whose product id is positive;
        /// ToList forces the lazy Select to run. Other rows are left unchanged.
        /// </summary>
        private void btnDiscUpdate_Click(object sender, RoutedEventArgs e)
        {
            if (IsValidDiscRate())
            {
                _viewModel._bodyDataSource.Where(x => x.Product.Id > 0).Select(x =>
                {
                    x.DiscRate = _viewModel._headerData.DiscRate;
                    return x;
                }).ToList();
            }
        }

        /// <summary>
        /// A zero rate returns false with nothing changed. Admin users are checked by
        /// PercentageHelper; other users must be at or below their session maximum. With a maximum
        /// of 10, a rate of 12 is reset to 0 and false is returned, so no rows are updated. A rate
        /// of 8 passes and is applied.
        /// </summary>
        bool IsValidDiscRate()
        {
            if (_viewModel._headerData.DiscRate != 0)
            {
                if (UserValidationHelper.ValidationForAdminUser()) //If Admin User
                {
                    if (PercentageHelper.DiscPercValidation(_viewModel._headerData.DiscRate))
                    {
                        return true;
                    }
                    else
                    {
                        _viewModel._headerData.DiscRate = 0;
                    }
                }
                else
                {
                    if (_viewModel._headerData.DiscRate <= LoginUserSession._userMaxDiscRate)
                    {
                        return true;
                    }
                    else
                    {
                        _viewModel._headerData.DiscRate = 0;
                    }
                }

            }
            return false;
        }

        /// <summary>
        /// Same flow as the discount update, but for the additional discount rate, which is copied
        /// to rows with a positive product id.
        /// </summary>
        private void btnUpdate_Click(object sender, RoutedEventArgs e)
        {
            if (IsValidAddlDiscRate())
            {
                _viewModel._bodyDataSource.Where(x => x.Product.Id > 0).Select(x =>
                {
                    x.AddlDiscRate = _viewModel._headerData.AddlDiscRate;
                    return x;
                }).ToList();
            }
        }


        /// <summary>
        /// Same rules as IsValidDiscRate, applied to AddlDiscRate: zero is rejected untouched, and
        /// an out-of-range value is reset to 0.
        /// </summary>
        bool IsValidAddlDiscRate()
        {
            if (_viewModel._headerData.AddlDiscRate != 0)
            {
                if (UserValidationHelper.ValidationForAdminUser()) //If Admin User
                {
                    if (PercentageHelper.DiscPercValidation(_viewModel._headerData.AddlDiscRate))
                    {
                        return true;
                    }
                    else
                    {
                        _viewModel._headerData.AddlDiscRate = 0;
                    }
                }
                else
                {
                    if (_viewModel._headerData.AddlDiscRate <= LoginUserSession._userMaxDiscRate)
                    {
                        return true;
                    }
                    else
                    {
                        _viewModel._headerData.AddlDiscRate = 0;
                    }
                }

            }
            return false;
        }
        #endregion Disc Perc & Addl Disc Calc
        #region Narration
        private void remarksNotePad_Click(object sender, RoutedEventArgs e)
        {
            NotePadCallingForRemarks();
        }

        /// <summary>
        /// The editor opens only when Remarks is not null; a null Remarks opens nothing. The header
        /// is updated only after the window reports OK, and any exception is shown as an error
        /// message.
        /// </summary>
        void NotePadCallingForRemarks()
        {
            try
            {
                if (_viewModel._headerData.Remarks != null)
                {
                    NarrationShortCutKeyForBodyUC nsc = new NarrationShortCutKeyForBodyUC(_viewModel._headerData.Remarks, "Remarks");
                    if (nsc.win.OKClicked)
                    {
                        _viewModel._headerData.Remarks = nsc._narrationData.Narration1;
                    }
                }
            }
            catch (Exception ex)
            {
                msh.MessageBox(MessageType.Error, ex.Message);
            }
        }
        #endregion Narration

        #region Is NI Item SI CheckBox Checked Changed
        /// <summary>
        /// GetPreferedNIProduct is called only when the sender really is a CheckBox.
        /// </summary>
        private void chbxNonInventory_Checked(object sender, RoutedEventArgs e)
        {
            CheckBox checkBox = sender as CheckBox;
            if (checkBox != null)
            {
                GetPreferedNIProduct();
            }
        }

        /// <summary>
        /// Empties the body, adds a fresh entry row, then rebinds the grid to whatever collection
        /// instance _bodyDataSource holds now.
        /// </summary>
        private void chbxNonInventory_Unchecked(object sender, RoutedEventArgs e)
        {
            _viewModel._bodyDataSource.Clear();
            _viewModel.AddNewRowToTheDataGridWithHeaderMstValues();
            ((ItemsControl)dgBody).ItemsSource = _viewModel._bodyDataSource;
        }
        #endregion Is NI Item SI CheckBox Checked Changed
        #endregion Current Data Entry Form
    }
}
