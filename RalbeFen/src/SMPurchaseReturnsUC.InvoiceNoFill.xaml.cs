/*
 * Fills a purchase return screen from an existing purchase invoice. Checking the against-invoice
 * box shows the invoice number panel and locks the party and account grid. The fill button then
 * runs ValidInvoiceNo, which splits the typed number into series and number and passes them to
 * DoInvNoFillMechanism. That method fetches the invoice as XML through GetInvoiceNoData, parses
 * it, and hands it to FillingInvoiceValues, which routes Header data to HeaderFillingValues and
 * Products data to BodyFillingValues. All of these write into the shared _viewModel header, body
 * list and barcode entry, and the handlers also read and reset the editMode field.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using PrivoLia;
using System.Xml.Linq;
using DevExpress.Xpf.Grid;
using TalleTor.Constants;
using TalleTor.Helpers;
using TalleTor.DataModel;
using System.Windows.Controls;
using GarlaRex;
using TalleTor.LandevelEnums;
using PendingType = TalleTor.LandevelEnums.PendingType;
using TransType = TalleTor.LandevelEnums.TransType;
namespace RalbeFen
{
    /// <summary>
    /// Interaction logic for SMPurchaseReturnsUC.xaml
    /// </summary>
    public partial class SMPurchaseReturnsUC
    {
        /// <summary>
        /// Resets the barcode entry held in _viewModel._barcodePrpertiesData. Text fields become
        /// empty strings, the product becomes null, and every amount, rate and quantity listed here
        /// becomes zero, ready for a fresh product line.
        /// </summary>
        void ClearCaluculationValues()
        {
            _viewModel._barcodePrpertiesData.Barcode = string.Empty;
            _viewModel._barcodePrpertiesData.PLUCode = string.Empty;
            _viewModel._barcodePrpertiesData.Product = null;
            _viewModel._barcodePrpertiesData.HSN = string.Empty;
            // ExpiryDate is given the fixed value parsed from this string instead of null, so the
            // property always holds a real DateTime after a reset.
            _viewModel._barcodePrpertiesData.ExpiryDate = Convert.ToDateTime("1800-01-01 00:00:00.000");
            _viewModel._barcodePrpertiesData.ENCode = string.Empty;
            _viewModel._barcodePrpertiesData.BasicCost = 0;
            _viewModel._barcodePrpertiesData.CostPrice = 0;
            _viewModel._barcodePrpertiesData.MRP = 0;
            _viewModel._barcodePrpertiesData.SalesDiscount = 0;
            _viewModel._barcodePrpertiesData.SalesPrice = 0;
            _viewModel._barcodePrpertiesData.WSPrice = 0;
            _viewModel._barcodePrpertiesData.Qty = 0;
            _viewModel._barcodePrpertiesData.FreeQty = 0;
            _viewModel._barcodePrpertiesData.CPValue = 0;
            _viewModel._barcodePrpertiesData.Disc1Percentage = 0;
            _viewModel._barcodePrpertiesData.Disc2Percentage = 0;
            _viewModel._barcodePrpertiesData.CDPercentage = 0;
            _viewModel._barcodePrpertiesData.CashDisc = 0;
            _viewModel._barcodePrpertiesData.VATRate = 0;
            _viewModel._barcodePrpertiesData.VAT = 0;
            _viewModel._barcodePrpertiesData.CSTRate = 0;
            _viewModel._barcodePrpertiesData.CST = 0;
            _viewModel._barcodePrpertiesData.Net = 0;
            _viewModel._barcodePrpertiesData.Remarks = string.Empty;
        }
        /// <summary>
        /// Runs when the against-invoice box is ticked. It shows the invoice panel and locks the
        /// party and grid through SetAgainstInvNoConfiguration, then moves the cursor to the
        /// invoice number box. The party is cleared only outside edit mode, and the account body
        /// values are always cleared.
        /// </summary>
        private void cbAgainstInvNo_Checked(object sender, RoutedEventArgs e)
        {
            SetAgainstInvNoConfiguration();
            txtInvNo.Focus();
            // In edit mode the party already loaded from the saved voucher is kept. A new return
            // starts with no party, so the party can then come from the invoice header.
            if (!editMode)
                _viewModel._headerData.Party = null;
            ClearingAccountsBodyValues();
        }

        /// <summary>
        /// Undoes the against-invoice setup. It re-enables the branch, party and grid, hides the
        /// panel, and clears the party, the account body values and InvNo, so nothing from a
        /// previously filled invoice remains.
        /// </summary>
        private void cbAgainstInvNo_Unchecked(object sender, RoutedEventArgs e)
        {
            // editMode is forced to false here, so the next tick of the box also clears the party
            // in cbAgainstInvNo_Checked.
            editMode = false;
            SetColorToTheLastVoucherNo();
            comboBranch.IsReadOnly = false;
            comboBranch.IsEnabled = true;
            spInvNo.Visibility = Visibility.Collapsed;
            comboParty.IsEnabled = true;
            dgPurchaseAcc.IsReadOnly = false;
            _viewModel._headerData.Party = null;
            ClearingAccountsBodyValues();
            _viewModel._headerData.InvNo = string.Empty;
        }

        /// <summary>
        /// Shows the invoice number panel and locks the party combo and the account grid. The
        /// branch combo is not changed here, but the Unchecked handler still makes it editable
        /// again.
        /// </summary>
        private void SetAgainstInvNoConfiguration()
        {
            spInvNo.Visibility = Visibility.Visible;
            comboParty.IsEnabled = false;
            dgPurchaseAcc.IsReadOnly = true;

        }

        /// <summary>
        /// The fill button only starts validation. All fetching and filling follows from
        /// ValidInvoiceNo.
        /// </summary>
        private void btnInvFill_Click(object sender, RoutedEventArgs e)
        {
            ValidInvoiceNo();
        }

        /// <summary>
        /// Validates the typed invoice number and starts the fill only when both series and number
        /// are usable. A blank or whitespace-only InvNo does nothing and shows no message. InvNo
        /// must not be null here, because Trim is called on it directly; the Unchecked handler
        /// resets it to an empty string rather than null.
        /// </summary>
        private void ValidInvoiceNo()
        {
            if (!string.IsNullOrEmpty(_viewModel._headerData.InvNo.Trim()))
            {
                // The split result is used positionally: index 0 is the voucher series and index 1
                // the number. For example, if the split gives "PI" and "25", the fill runs with
                // ("PI", 25).
                string[] vsvn_Copy = vsnd.GetVoucherSeriesAndVoucherNoBySpliting(_viewModel._headerData.InvNo);
                string voucherSeries_Copy = vsvn_Copy[0];

                // An empty series stops the fill and shows the series message. Calling ToLower
                // does not change whether the string is empty.
                if (!string.IsNullOrEmpty(voucherSeries_Copy.ToLower()))
                {
                    // This try block covers three failures: a split result with no second element,
                    // a non-numeric number such as "12a" (FormatException), and a number beyond
                    // the int range such as "3000000000" (OverflowException). Each of these ends
                    // in the same "Invalid Voucher Number." message.
                    try
                    {
                        string voucherNo = vsvn_Copy[1];
                        // An empty number part is reported without throwing, with the same text
                        // the catch block shows.
                        if (!string.IsNullOrEmpty(voucherNo))
                        {
                            int voucherNo_Copy = Convert.ToInt32(vsvn_Copy[1]);
                            DoInvNoFillMechanism(voucherSeries_Copy, voucherNo_Copy);
                        }
                        else
                        {
                            msh.MessageBox(MessageType.MessageBox, "Invalid Voucher Number.");
                        }
                    }
                    catch
                    {
                        msh.MessageBox(MessageType.MessageBox, "Invalid Voucher Number.");
                    }
                }
                else
                {
                    msh.MessageBox(MessageType.MessageBox, "Invalid Voucher Series.");
                }
            }
        }
        /// <summary>
        /// Fetches the invoice XML for the series and number, parses it, and fills the screen with
        /// requiredClear set to true and editMode set to false. This means the header is always
        /// written and the existing body rows are replaced. Focus is then moved to the newly filled
        /// rows.
        /// </summary>
        private void DoInvNoFillMechanism(string voucherSeries_Copy, int voucherNo_Copy)
        {
            try
            {
                string invNoXML = GetInvoiceNoData(voucherSeries_Copy, voucherNo_Copy);
                if (!string.IsNullOrEmpty(invNoXML))
                {
                    // XElement.Parse throws on malformed XML. That exception lands in the catch
                    // below and its message is shown to the user.
                    XElement invNoXEle = XElement.Parse(invNoXML);
                    // Passing true makes FillingInvoiceValues fill the header and also makes
                    // BodyFillingValues clear the old rows before adding the invoice lines.
                    bool requiredClear = true;
                    FillingInvoiceValues(invNoXEle, requiredClear, false);
                    // Row number 0 is the row handed to both focus helpers below.
                    int focusRNo = 0;
                    ShowingFocusOnRecentlyAddedProduct(focusRNo);

                    if (focusRNo >= 0)
                        ShowFocusOnQtyFieldInBody(focusRNo);
                }
                else
                {
                    // A null or empty reply from the database call is treated as an unknown
                    // voucher number.
                    MessageBox.Show("Please enter valid Voucher No", "Message", MessageBoxButton.OK);
                }
            }
            catch (Exception ex)
            {
                // Any exception raised while fetching, parsing or filling is shown with its
                // message. Values already written before the failure stay on screen, because
                // nothing is rolled back.
                msh.MessageBox(MessageType.MessageBoxWithError, ex.Message);
            }
        }
        /// <summary>
        /// Builds the request &lt;Voucher&gt;&lt;VoucherData MenuItemId PRMenuItemId VS
        /// VN/&gt;&lt;/Voucher&gt;, with both menu item ids converted to integers. It sends this to
        /// dch.GetResultFromDataBase under the GetPurchaseVoucher procedure name and the
        /// SalesModuleVoucher transaction type, and returns the reply as a raw string. For example,
        /// vs "PI" and vno 25 give VS="PI" and VN="25".
        /// </summary>
        public string GetInvoiceNoData(string vs, int vno)
        {
            XElement getInvoiceNoDataXML = new XElement("Voucher",
                 new XElement("VoucherData",
                 new XAttribute("MenuItemId", Convert.ToInt32(MenuItemId.PurchaseInvoice)),
                 new XAttribute("PRMenuItemId", Convert.ToInt32(MenuItemId.PurchaseReturn)),
                 new XAttribute("VS", vs),
                 new XAttribute("VN", vno)));

            return dch.GetResultFromDataBase(SPName.GetPurchaseVoucher.ToString(),getInvoiceNoDataXML, TransType.SalesModuleVoucher.ToString());
        }
        /// <summary>
        /// Walks two levels below the root and acts only on grandchildren named Header or Products;
        /// any other names are ignored. The header is applied only when requiredClear is true.
        /// Products are always loaded, with requiredClear deciding whether old rows are cleared
        /// first. The editMode parameter, not the class field of the same name, is what reaches
        /// HeaderFillingValues.
        /// </summary>
        public void FillingInvoiceValues(XElement editedDataXEle, bool requiredClear, bool editMode)
        {
            foreach (XElement xele in editedDataXEle.Elements())
            {
                foreach (XElement xele2 in xele.Elements())
                {
                    if (xele2.Name.ToString() == "Header")
                    {
                        if (requiredClear)
                        {
                            HeaderFillingValues(xele2, editMode);
                        }
                    }
                    else if (xele2.Name.ToString() == "Products")
                    {
                        BodyFillingValues(xele2, requiredClear, PendingType.NoPendingAccount);
                        // The summary is recalculated right after each Products element is loaded,
                        // so totals reflect the rows just added.
                        _viewModel.UpdateSummaryData();
                    }
                }
            }
        }
        /// <summary>
        /// Treats each child of the Header element as one header record. If there are several,
        /// later records overwrite earlier ones. TransId is required. Every other attribute is
        /// optional, and a missing one leaves the existing header value untouched.
        /// </summary>
        public void HeaderFillingValues(XElement headerXEle, bool editMode)
        {
            foreach (XElement xele2 in headerXEle.Elements())
            {
                XElement headerDataXEle = xele2;
                // TransId is read without a null check. If it is missing, a NullReferenceException
                // is thrown, which DoInvNoFillMechanism catches and reports.
                _viewModel._headerData.MrVNo = headerDataXEle.Attribute("TransId").Value;
                // The return is dated now. The invoice's own date is kept separately in InvDate
                // further down.
                _viewModel._headerData.Date = DateTime.Now;
                if (headerDataXEle.Attribute("BranchId") != null)
                {
                    // Branch, party and contra account are looked up and then passed through
                    // ValidateWithGivenIdAndList against the matching view model list. The VAT,
                    // round-off and CST accounts below skip that step.
                    CommonMstData branch = lh.GetMasterDataFromDataBaseUsingMstId(headerDataXEle.Attribute("BranchId").Value);
                    _viewModel._headerData.Branch = lh.ValidateWithGivenIdAndList(branch, _viewModel.BranchList);
                }
                if (headerDataXEle.Attribute("LocationId") != null)
                {
                    _viewModel._headerData.Location = lh.GetCommonMstData(headerDataXEle.Attribute("LocationId").Value);
                }
                if (headerDataXEle.Attribute("AccountId") != null)
                {
                    CommonMstData party = lh.GetMasterDataFromDataBaseUsingMstId(headerDataXEle.Attribute("AccountId").Value);
                    _viewModel._headerData.Party = lh.ValidateWithGivenIdAndList(party, _viewModel.PartyList);
                }
                if (headerDataXEle.Attribute("ContraAccountId") != null)
                {
                    CommonMstData contraAccount = lh.GetMasterDataFromDataBaseUsingMstId(headerDataXEle.Attribute("ContraAccountId").Value);
                    _viewModel._headerData.ContraAccount = lh.ValidateWithGivenIdAndList(contraAccount, _viewModel.ContraAccountList);
                }
                if (headerDataXEle.Attribute("VATAccountId") != null)
                {
                    _viewModel._headerData.VATAccount = lh.GetMasterDataFromDataBaseUsingMstId(headerDataXEle.Attribute("VATAccountId").Value);
                }
                if (headerDataXEle.Attribute("RoundoffAccountId") != null)
                {
                    _viewModel._headerData.RoundoffAccount = lh.GetMasterDataFromDataBaseUsingMstId(headerDataXEle.Attribute("RoundoffAccountId").Value);
                }
                if (headerDataXEle.Attribute("TaxTypeId") != null)
                {
                }
                if (headerDataXEle.Attribute("PriceListId") != null)
                {
                    _viewModel._headerData.PriceList = lh.GetCommonMstData(headerDataXEle.Attribute("PriceListId").Value);
                }
                if (headerDataXEle.Attribute("AgentId") != null)
                {
                    _viewModel._headerData.Agent = lh.GetCommonMstData(headerDataXEle.Attribute("AgentId").Value);
                }
                if (headerDataXEle.Attribute("TransporterId") != null)
                {
                    _viewModel._headerData.Transporter = lh.GetCommonMstData(headerDataXEle.Attribute("TransporterId").Value);
                }
                if (headerDataXEle.Attribute("VoucherTypeId") != null)
                {
                    _viewModel._headerData.VoucherType = lh.GetCommonMstData(headerDataXEle.Attribute("VoucherTypeId").Value);
                }
                if (headerDataXEle.Attribute("ExecutiveId") != null)
                {
                    _viewModel._headerData.Executive = lh.GetCommonMstData(headerDataXEle.Attribute("ExecutiveId").Value);
                }
                if (headerDataXEle.Attribute("BeatId") != null)
                {
                    // Values read with Convert.ToInt64, Convert.ToInt32 or Convert.ToDateTime
                    // throw on badly formatted text, which aborts the rest of the header fill.
                    _viewModel._copyVNoNo = Convert.ToInt64(headerDataXEle.Attribute("BeatId").Value);
                }
                if (headerDataXEle.Attribute("RouteId") != null)
                {
                    _viewModel._headerData.TransitBin = lh.GetCommonMstData(headerDataXEle.Attribute("RouteId").Value);
                }
                if (headerDataXEle.Attribute("OrderVNoId") != null)
                {
                    // The text is read as an integer first and then as a boolean. So "0" gives
                    // false, any other integer such as "1" gives true, and the text "true" throws
                    // a FormatException.
                    _viewModel._headerData.Inclusive = Convert.ToBoolean(Convert.ToInt32( headerDataXEle.Attribute("OrderVNoId").Value));
                }
                if (headerDataXEle.Attribute("RefBillNo") != null)
                {
                    _viewModel._headerData.RefBillNo = headerDataXEle.Attribute("RefBillNo").Value;
                }
                if (headerDataXEle.Attribute("RefBillDate") != null)
                {
                    // RefBillDate and RefBillNo are each read twice. Here they fill RefBillDate as
                    // a DateTime and RefBillNo as text; below, they fill InvRefBillDate as a short
                    // date string and InvRefBillNo as text.
                    _viewModel._headerData.RefBillDate = Convert.ToDateTime(headerDataXEle.Attribute("RefBillDate").Value);
                }
                if (headerDataXEle.Attribute("Date") != null)
                {
                    // ToShortDateString formats using the current culture, so the text shown for
                    // InvDate depends on the machine's regional settings.
                    _viewModel._headerData.InvDate = Convert.ToDateTime(headerDataXEle.Attribute("Date").Value).ToShortDateString();
                }
                if (headerDataXEle.Attribute("RefBillDate") != null)
                {
                    _viewModel._headerData.InvRefBillDate = Convert.ToDateTime(headerDataXEle.Attribute("RefBillDate").Value).ToShortDateString();
                }
                if (headerDataXEle.Attribute("RefBillNo") != null)
                {
                    _viewModel._headerData.InvRefBillNo = headerDataXEle.Attribute("RefBillNo").Value;
                }
                if (headerDataXEle.Attribute("Remarks") != null)
                {
                    _viewModel._headerData.Remarks = headerDataXEle.Attribute("Remarks").Value;
                }
                if (headerDataXEle.Attribute("CSTAccountId") != null)
                {
                    _viewModel._headerData.CSTAccount = lh.GetMasterDataFromDataBaseUsingMstId(headerDataXEle.Attribute("CSTAccountId").Value);
                }
                if (headerDataXEle.Attribute("TaxClassId") != null)
                {
                    _viewModel._headerData.TaxClass = lh.GetCommonMstData(headerDataXEle.Attribute("TaxClassId").Value);
                }
                if (headerDataXEle.Attribute("BEDAccountId") != null)
                {
                    // The attribute value is matched against BarCodePolicyList by BaseData.Id, and
                    // the first match becomes BarcodePolicyData. If nothing matches, the previous
                    // policy stays. The id is converted inside the lambda, so an empty list
                    // performs no conversion.
                    List<BarcodePolicyMstData> data = _viewModel.BarCodePolicyList.Where(x => x.BaseData.Id.Equals(Convert.ToInt64(headerDataXEle.Attribute("BEDAccountId").Value))).ToList();
                    if (data != null && data.Count > 0)
                    {
                        _viewModel._headerData.BarcodePolicyData = data[0];
                    }
                }
                if (headerDataXEle.Attribute("CurrencyId") != null)
                {
                    _viewModel._headerData.Currency = lh.GetCommonMstData(headerDataXEle.Attribute("CurrencyId").Value);
                }
                if (headerDataXEle.Attribute("BinId") != null)
                {
                    _viewModel._headerData.StorageBin = lh.GetCommonMstData(headerDataXEle.Attribute("BinId").Value);
                }

            }
        }

        /// <summary>
        /// Optionally clears the body list, then builds one SMPurchaseVouchersBodyData row, bound
        /// to the view model, for each ProductsData child and appends it. Children with other names
        /// are skipped, and rows keep the order they have in the XML.
        /// </summary>
        public void BodyFillingValues(XElement productsXEle, bool ClearingRequired, PendingType pendingType)
        {
            if (ClearingRequired)
            {
                _viewModel._bodyDataSource.Clear();
            }
            foreach (XElement xele in productsXEle.Elements())
            {
                if (xele.Name.ToString() == "ProductsData")
                {
                    SMPurchaseVouchersBodyData editBodyData = new SMPurchaseVouchersBodyData(_viewModel);
                    // RNo is effectively required on every ProductsData element. It is optional
                    // for RNo itself, but AgainstRNo below reads it without a null check.
                    if (xele.Attribute("RNo") != null)
                        editBodyData.RNo = Convert.ToInt32(xele.Attribute("RNo").Value);

                    if (xele.Attribute("ProductId") != null)
                        editBodyData.Product = lh.GetMasterDataFromDataBaseUsingMstId(xele.Attribute("ProductId").Value);

                    if (xele.Attribute("ContraAccountId") != null)
                    {
                        editBodyData.ContraAccount = lh.GetMasterDataFromDataBaseUsingMstId(xele.Attribute("ContraAccountId").Value);
                    }
                    if (xele.Attribute("UnitId") != null)
                        editBodyData.Unit = lh.GetCommonMstData(xele.Attribute("UnitId").Value);

                    // AgainstRNo records which invoice line this return row comes from, taken from
                    // the same RNo attribute.
                    editBodyData.AgainstRNo = Convert.ToInt64(xele.Attribute("RNo").Value);

                    // PendingQty holds the invoiced quantity, and PendingBalanceQty holds the
                    // invoiced quantity minus what has already been returned. For example, Qty 10
                    // and ReturnQty 4 give a balance of 6, and Qty is prefilled with 6.
                    if (xele.Attribute("Qty") != null)
                    {
                        editBodyData.PendingQty = Convert.ToDecimal(xele.Attribute("Qty").Value);
                    }
                    if (xele.Attribute("ReturnQty") != null)
                    {
                        editBodyData.PendingBalanceQty = editBodyData.PendingQty - Convert.ToDecimal(xele.Attribute("ReturnQty").Value);
                    }
                    // When the balance is not positive, as with Qty 10 and ReturnQty 10, Qty is
                    // not prefilled. Instead the row records InvQty 10 and ReturnQty 10.
                    if (editBodyData.PendingBalanceQty > 0)
                    {
                        editBodyData.Qty = editBodyData.PendingBalanceQty;
                    }
                    else
                    {
                        // This branch reads Qty without a null check, so it also expects the Qty
                        // attribute to be present.
                        editBodyData.InvQty = Convert.ToDecimal(xele.Attribute("Qty").Value);
                        if (xele.Attribute("ReturnQty") != null)
                        {
                            editBodyData.ReturnQty = Convert.ToDecimal(xele.Attribute("ReturnQty").Value);
                        }
                    }

                    if (xele.Attribute("FreeQty") != null)
                    {
                        editBodyData.FreeQty = Convert.ToDecimal(xele.Attribute("FreeQty").Value);
                    }
                    if (xele.Attribute("BeatId") != null)
                    {
                        // The BeatId attribute fills IsItemPrice as an integer.
                        editBodyData.IsItemPrice = Convert.ToInt32(xele.Attribute("BeatId").Value);
                    }
                    if (xele.Attribute("MRP") != null)
                    {
                        editBodyData.MRP = Convert.ToDecimal(xele.Attribute("MRP").Value);
                    }
                    // Several XML attribute names differ from the properties they fill. Rate fills
                    // BasicCost, AssVal fills CPValue and BEDRate fills CostPrice. CustomsDutyRate
                    // and CustomsDuty fill SalesPrice and WSPrice. AddlDutyRate and AddlDuty fill
                    // CDPercentage and CashDisc. LineInfo fills Barcode, Narration2 and Narration3
                    // fill ENCode and PLUCode, and Date1 fills ExpiryDate.
                    if (xele.Attribute("Rate") != null)
                    {
                        editBodyData.BasicCost = Convert.ToDecimal(xele.Attribute("Rate").Value);
                    }
                   
                    if (xele.Attribute("DiscRate") != null)
                    {
                        editBodyData.Disc1Percentage = Convert.ToDecimal(xele.Attribute("DiscRate").Value);
                    }
                    if (xele.Attribute("Disc") != null)
                    {
                        editBodyData.Disc1 = Convert.ToDecimal(xele.Attribute("Disc").Value);
                    }
                    if (xele.Attribute("AddlDiscRate") != null)
                    {
                        editBodyData.Disc2Percentage = Convert.ToDecimal(xele.Attribute("AddlDiscRate").Value);
                    }
                    if (xele.Attribute("AddlDisc") != null)
                    {
                        editBodyData.Disc2 = Convert.ToDecimal(xele.Attribute("AddlDisc").Value);
                    }
                    if (xele.Attribute("AssVal") != null)
                    {
                        editBodyData.CPValue = Convert.ToDecimal(xele.Attribute("AssVal").Value);
                    }
                    if (xele.Attribute("BEDRate") != null)
                    {
                        editBodyData.CostPrice = Convert.ToDecimal(xele.Attribute("BEDRate").Value);
                    }
                    if (xele.Attribute("ServiceTaxRate") != null)
                    {
                        editBodyData.STRate = Convert.ToDecimal(xele.Attribute("ServiceTaxRate").Value);
                    }
                    if (xele.Attribute("ServiceTax") != null)
                    {
                        editBodyData.ST = Convert.ToDecimal(xele.Attribute("ServiceTax").Value);
                    }
                    if (xele.Attribute("CSTRate") != null)
                    {
                        editBodyData.CSTRate = Convert.ToDecimal(xele.Attribute("CSTRate").Value);
                    }
                    if (xele.Attribute("CST") != null)
                    {
                        editBodyData.CST = Convert.ToDecimal(xele.Attribute("CST").Value);
                    }
                    if (xele.Attribute("VATRate") != null)
                    {
                        editBodyData.VATRate = Convert.ToDecimal(xele.Attribute("VATRate").Value);
                    }
                    if (xele.Attribute("VAT") != null)
                    {
                        editBodyData.VAT = Convert.ToDecimal(xele.Attribute("VAT").Value);
                    }
                    if (xele.Attribute("EdCessRate") != null)
                    {
                        editBodyData.CessRate = Convert.ToDecimal(xele.Attribute("EdCessRate").Value);
                    }
                    if (xele.Attribute("EdCess") != null)
                    {
                        editBodyData.Cess = Convert.ToDecimal(xele.Attribute("EdCess").Value);
                    }
                    if (xele.Attribute("Net") != null)
                    {
                        // Net is copied from the invoice as stored; this method does not compute
                        // it.
                        editBodyData.Net = Convert.ToDecimal(xele.Attribute("Net").Value);
                    }
                    if (xele.Attribute("LineInfo") != null)
                    {
                        editBodyData.Barcode = xele.Attribute("LineInfo").Value;
                    }
                    if (xele.Attribute("Narration1") != null)
                    {
                        editBodyData.Narration = xele.Attribute("Narration1").Value;
                    }
                    if (xele.Attribute("Narration2") != null)
                    {
                        editBodyData.ENCode = xele.Attribute("Narration2").Value;
                    }
                    if (xele.Attribute("Narration3") != null)
                    {
                        editBodyData.PLUCode = xele.Attribute("Narration3").Value;
                    }
                    if (xele.Attribute("Date1") != null)
                        editBodyData.ExpiryDate = Convert.ToDateTime(xele.Attribute("Date1").Value);                  

                    if (xele.Attribute("CustomsDutyRate") != null)
                    {
                        editBodyData.SalesPrice = Convert.ToDecimal(xele.Attribute("CustomsDutyRate").Value);
                    }
                    if (xele.Attribute("CustomsDuty") != null)
                    {
                        editBodyData.WSPrice = Convert.ToDecimal(xele.Attribute("CustomsDuty").Value);
                    }
                    if (xele.Attribute("AddlDutyRate") != null)
                    {
                        editBodyData.CDPercentage = Convert.ToDecimal(xele.Attribute("AddlDutyRate").Value);
                    }
                    if (xele.Attribute("AddlDuty") != null)
                    {
                        editBodyData.CashDisc = Convert.ToDecimal(xele.Attribute("AddlDuty").Value);
                    }
                    if (xele.Attribute("SDiscRate") != null)
                    {
                        editBodyData.SalesDiscount = Convert.ToDecimal(xele.Attribute("SDiscRate").Value);
                    }
                    if (xele.Attribute("MarginRate") != null)
                    {
                        editBodyData.MarginPercentage = Convert.ToDecimal(xele.Attribute("MarginRate").Value);
                    }
                    // The row is added only after all its fields are set. FillingInvoiceValues
                    // updates the summary once the whole Products element has been processed.
                    _viewModel._bodyDataSource.Add(editBodyData);
                }
            }
        }
    }
}
