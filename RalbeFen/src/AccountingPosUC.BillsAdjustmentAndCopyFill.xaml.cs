/*
 * Handles the accounting POS control's scheme discounts, complementary bills, bills adjustment,
 * copy-voucher filling, gift vouchers and product and item lookups, all working on the body rows,
 * header and summary held in _viewModel. SetDiscSchemes reads a scheme XML in three passes: it
 * totals the eligible quantity per product, rounds it down to whole scheme lots, then spreads the
 * percentage discount over matching rows. Copy filling turns a typed voucher number into a series
 * and number and loads that voucher into the view model. When enabled, it then loads barcode
 * attributes keyed by the header's CopyVNoTransId. Dialog-based steps copy results back only when
 * OK is clicked.
 */
using PrivoLia;
using GarlaRex;
using GarlaRex.ControlFactory;
using GarlaRex.Helpers;
using TalleTor;
using TalleTor.Constants;
using TalleTor.LandevelEnums;
using TalleTor.Helpers;
using TalleTor.Rules;
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Xml.Linq;
using LoginUserOptions = TalleTor.Constants.LoginUserOptions;
using MasterType = TalleTor.LandevelEnums.MasterType;
using PendingType = TalleTor.LandevelEnums.PendingType;
using TransType = TalleTor.LandevelEnums.TransType;

namespace RalbeFen
{
    /// <summary>
    /// Interaction logic for AccountingPosUC.xaml
    /// </summary>
    public partial class AccountingPosUC : UserControl, ITransaction
    {
        /// <summary>
        /// Applies percentage discounts from a scheme XML to body rows. Elements two levels under
        /// the root are scheme entries, and their children are product lines with ProductId, Qty
        /// and DiscPercentage attributes. A SelectAll of 1 makes every line of an entry valid.
        /// Otherwise BranchValidationForSchemesAndOffers is asked line by line, and once one line
        /// passes, validBranch stays true for the rest of that entry. Each of the three passes
        /// repeats this same validity walk, so changing it in one pass alone would make them
        /// disagree.
        /// </summary>
        private void SetDiscSchemes(string discSchemeData)
        {
            try
            {
                // Nothing happens for empty scheme data or an empty body grid.
                if (!string.IsNullOrEmpty(discSchemeData) && _viewModel._bodyDataSource.Count() > 0)
                {
                    // Maps a product id to the quantity eligible for the scheme, summed over all
                    // body rows of that product.
                    Dictionary<long, decimal> bodyData = new Dictionary<long, decimal>();

                    XElement discElement = XElement.Parse(discSchemeData);
                    foreach (XElement item in discElement.Elements().Elements())
                    {
                        int selectAll = 0;
                        bool validBranch = false;
                        if (item.Attribute("SelectAll") != null)
                            selectAll = Convert.ToInt32(item.Attribute("SelectAll").Value);
                        if (selectAll == 1)
                            validBranch = true;
                        foreach (XElement xele in item.Elements())
                        {
                            if (!validBranch)
                                validBranch = BranchValidationForSchemesAndOffers(item, xele);
                            if (validBranch)
                            {
                                if (xele.Attribute("ProductId") != null)
                                {
                                    foreach (AccountingPOSBodyData data in _viewModel._bodyDataSource)
                                    {
                                        if (data.Product.Id.Equals(Convert.ToInt64(xele.Attribute("ProductId").Value)))
                                        {
                                            // A row not yet given a scheme discount adds its full
                                            // Qty. A row already discounted adds only TempFreeQty,
                                            // the part an earlier run left uncovered. Rows with
                                            // FreeQtyGiven and no TempFreeQty add nothing.
                                            if (!data.FreeQtyGiven)
                                            {
                                                if (bodyData.Keys.Contains(data.Product.Id))
                                                {
                                                    // Sum over Where on a dictionary just reads the
                                                    // single value for this key; the remove-then-add
                                                    // writes back the new total.
                                                    decimal bQty = bodyData.Where(x => x.Key.Equals(data.Product.Id)).Sum(x => x.Value);
                                                    bQty = bQty + data.Qty;
                                                    bodyData.Remove(data.Product.Id);
                                                    bodyData.Add(data.Product.Id, bQty);
                                                }
                                                else
                                                    bodyData.Add(data.Product.Id, data.Qty);
                                            }
                                            else if (data.TempFreeQty > 0)
                                            {
                                                if (bodyData.Keys.Contains(data.Product.Id))
                                                {
                                                    decimal bQty = bodyData.Where(x => x.Key.Equals(data.Product.Id)).Sum(x => x.Value);
                                                    bQty = bQty + data.TempFreeQty;
                                                    bodyData.Remove(data.Product.Id);
                                                    bodyData.Add(data.Product.Id, bQty);
                                                }
                                                else
                                                    bodyData.Add(data.Product.Id, data.TempFreeQty);
                                            }
                                        }
                                    }
                                }
                            }
                        }
                    }

                    // bodyData is never null here; the count check skips the later passes when no
                    // body row matched a scheme product.
                    if (bodyData != null && bodyData.Count() > 0)
                    {
                        Dictionary<long, decimal> schemeData = new Dictionary<long, decimal>();
                        // Every matched product key is removed in the first pass over the entries.
                        // Keys left after that pass have no usable entry and are dropped, so the
                        // loop ends after one pass.
                        while (bodyData.Count() > 0)
                        {
                            // Second pass: turns each eligible total into the quantity that forms
                            // whole lots of the line's Qty.
                            foreach (XElement xmele in discElement.Elements().Elements())
                            {
                                int selectAll = 0;
                                bool validBranch = false;
                                if (xmele.Attribute("SelectAll") != null)
                                    selectAll = Convert.ToInt32(xmele.Attribute("SelectAll").Value);
                                if (selectAll == 1)
                                    validBranch = true;
                                foreach (XElement xele in xmele.Elements())
                                {
                                    if (!validBranch)
                                        validBranch = BranchValidationForSchemesAndOffers(xmele, xele);
                                    if (validBranch)
                                    {
                                        if (xele.Attribute("ProductId") != null && xele.Attribute("Qty") != null)
                                        {
                                            if (bodyData.Keys.Contains(Convert.ToInt64(xele.Attribute("ProductId").Value)))
                                            {
                                                decimal bQty = bodyData.Where(x => x.Key.Equals(Convert.ToInt64(xele.Attribute("ProductId").Value))).Sum(x => x.Value);
                                                int remainder = 0;
                                                // Rounds the eligible quantity down to whole lots.
                                                // For example, 7 eligible with Qty 3 gives 7/3 =
                                                // 2.333…, whose invariant text splits on '.' to "2",
                                                // so remainder is 2 and 6 units qualify. Less than
                                                // one lot gives 0. The invariant culture keeps '.'
                                                // as the separator. A Qty of 0 throws, and the empty
                                                // catch then ends the whole method.
                                                string[] remainders = (bQty / Convert.ToDecimal(xele.Attribute("Qty").Value)).ToString(System.Globalization.CultureInfo.InvariantCulture).Split('.');
                                                if (remainders != null && remainders.Count() > 0)
                                                {
                                                    int.TryParse(remainders[0], out remainder);
                                                }
                                                // Removing the key here means only the first valid
                                                // line for a product sets its lot size, so
                                                // schemeData.Add never meets a duplicate key.
                                                bodyData.Remove(Convert.ToInt64(xele.Attribute("ProductId").Value));
                                                schemeData.Add(Convert.ToInt64(xele.Attribute("ProductId").Value), Convert.ToDecimal(remainder) * Convert.ToDecimal(xele.Attribute("Qty").Value));
                                            }
                                        }
                                    }
                                }
                            }
                            bodyData.Clear();
                        }

                        if (schemeData != null && schemeData.Count() > 0)
                        {
                            // A sum of 0 means no product reached one full lot, so no row is
                            // discounted.
                            if (schemeData.Sum(x => x.Value) > 0)
                            {
                                foreach (XElement xmele in discElement.Elements().Elements())
                                {
                                    int selectAll = 0;
                                    bool validBranch = false;
                                    if (xmele.Attribute("SelectAll") != null)
                                        selectAll = Convert.ToInt32(xmele.Attribute("SelectAll").Value);
                                    if (selectAll == 1)
                                        validBranch = true;
                                    foreach (XElement xele in xmele.Elements())
                                    {
                                        if (!validBranch)
                                            validBranch = BranchValidationForSchemesAndOffers(xmele, xele);
                                        if (validBranch)
                                        {
                                            // Lines without DiscPercentage are skipped here even
                                            // if the second pass counted them, so their qualifying
                                            // quantity can stay unused.
                                            if (xele.Attribute("ProductId") != null && xele.Attribute("Qty") != null && xele.Attribute("DiscPercentage") != null)
                                            {
                                                foreach (AccountingPOSBodyData data in _viewModel._bodyDataSource)
                                                {
                                                    // qry is the qualifying quantity still left for this
                                                    // product. Rows are consumed in grid order until it
                                                    // reaches 0 and the key is removed, after which
                                                    // later rows of that product are skipped.
                                                    if (data.Product.Id.Equals(Convert.ToInt64(xele.Attribute("ProductId").Value)) && schemeData.Keys.Contains(data.Product.Id))
                                                    {
                                                        decimal qry = schemeData.Where(x => x.Key.Equals(data.Product.Id)).Sum(x => x.Value);
                                                        if (qry > 0)
                                                        {
                                                            if (!data.FreeQtyGiven)
                                                            {
                                                                if (data.Qty < qry)
                                                                {
                                                                    // A positive DiscRate is kept in TemporaryDiscRate
                                                                    // before Disc is set from the scheme.
                                                                    if (data.DiscRate > 0)
                                                                        data.TemporaryDiscRate = data.DiscRate;
                                                                    // The whole row fits in the remaining quantity, so
                                                                    // Disc is replaced by the scheme amount for all its
                                                                    // units. For example, Qty 5, Rate 20 and 10% give
                                                                    // round(5*20*10/100, 2) = 10, and qry drops by 5.
                                                                    data.Disc = Math.Round(((data.Qty * data.Rate) * Convert.ToDecimal(xele.Attribute("DiscPercentage").Value)) / 100, 2);
                                                                    data.TempFreeQty = 0;
                                                                    qry = qry - data.Qty;
                                                                    schemeData.Remove(data.Product.Id);
                                                                    schemeData.Add(data.Product.Id, qry);
                                                                    if (qry <= 0)
                                                                        schemeData.Remove(data.Product.Id);
                                                                    data.FreeQtyGiven = true;
                                                                }
                                                                else
                                                                {
                                                                    if (data.DiscRate > 0)
                                                                        data.TemporaryDiscRate = data.DiscRate;
                                                                    // Only qry units qualify, and a Qty equal to qry
                                                                    // also lands here. Their scheme amount is added to
                                                                    // Disc, and the Qty - qry uncovered units go to
                                                                    // TempFreeQty. For example, qry 1 on a row of 4 at
                                                                    // Rate 20 and 10% adds 2 and leaves TempFreeQty 3,
                                                                    // which a later run counts in its first pass.
                                                                    data.Disc = data.Disc + (Math.Round(((qry * data.Rate) * Convert.ToDecimal(xele.Attribute("DiscPercentage").Value)) / 100, 2));
                                                                    data.TempFreeQty = data.Qty - qry;
                                                                    qry = qry - qry;
                                                                    schemeData.Remove(data.Product.Id);
                                                                    schemeData.Add(data.Product.Id, qry);
                                                                    if (qry <= 0)
                                                                        schemeData.Remove(data.Product.Id);
                                                                    data.FreeQtyGiven = true;
                                                                }
                                                            }
                                                            else if (data.FreeQtyGiven && data.TempFreeQty > 0)
                                                            {
                                                                // A row discounted before can take more only on its
                                                                // TempFreeQty units. When these are fewer than qry,
                                                                // all of them are used, qry drops by that amount and
                                                                // TempFreeQty becomes 0.
                                                                if (data.TempFreeQty < qry)
                                                                {
                                                                    if (data.DiscRate > 0)
                                                                        data.TemporaryDiscRate = data.DiscRate;
                                                                    // This adds the amount for the uncovered units to
                                                                    // the line's earlier Disc, as the branch below does.
                                                                    data.Disc = data.Disc + (Math.Round(((data.TempFreeQty * data.Rate) * Convert.ToDecimal(xele.Attribute("DiscPercentage").Value)) / 100, 2));
                                                                    qry = qry - data.TempFreeQty;
                                                                    data.TempFreeQty = 0;
                                                                    schemeData.Remove(data.Product.Id);
                                                                    schemeData.Add(data.Product.Id, qry);
                                                                    if (qry <= 0)
                                                                        schemeData.Remove(data.Product.Id);
                                                                    data.FreeQtyGiven = true;
                                                                }
                                                                else
                                                                {
                                                                    if (data.DiscRate > 0)
                                                                        data.TemporaryDiscRate = data.DiscRate;
                                                                    data.Disc = data.Disc + (Math.Round(((qry * data.Rate) * Convert.ToDecimal(xele.Attribute("DiscPercentage").Value)) / 100, 2));
                                                                    // The leftover covers qry: TempFreeQty shrinks by
                                                                    // qry and the product's key is dropped.
                                                                    data.TempFreeQty = data.TempFreeQty - qry;
                                                                    qry = qry - qry;
                                                                    schemeData.Remove(data.Product.Id);
                                                                    schemeData.Add(data.Product.Id, qry);
                                                                    if (qry <= 0)
                                                                        schemeData.Remove(data.Product.Id);
                                                                    data.FreeQtyGiven = true;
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
                    }
                }
            }
            catch
            {
            }
        }


        /// <summary>
        /// Applies or clears the complementary state on every body row according to the summary's
        /// IsComplementary flag. When the flag is 1, each row gets DiscRate 100 and the
        /// discount-rate and discount columns become read-only. FinalNet is then set to Net minus
        /// BillDiscAfterNet, and the summary is recalculated after each row. Otherwise every row's
        /// DiscRate is set to 0, whatever it was before, and both columns become editable. With no
        /// rows, the columns' read-only state is left as it was.
        /// </summary>
        private void Complementary()
        {
            int r = 0;
            foreach (AccountingPOSBodyData BodyData in _viewModel._bodyDataSource)
            {
                if (r < _viewModel._bodyDataSource.Count)
                {
                    r++;
                    if (_viewModel._summaryData.IsComplementary == 1)
                    {
                        BodyData.DiscRate = 100;
                        dgtcDiscRate.IsReadOnly = true;
                        dgtcDisc.IsReadOnly = true;
                        BodyData.FinalNet = BodyData.Net - BodyData.BillDiscAfterNet;
                       _viewModel.UpdateSummaryData();
                    }
                    else
                    {
                        BodyData.DiscRate = 0;
                        dgtcDiscRate.IsReadOnly = false;
                        dgtcDisc.IsReadOnly = false;
                    }
                }
            }
        }



        /// <summary>
        /// Opens the bills-adjustment dialog for the current party. Branch, party and currency must
        /// all be selected; they are checked in that order, and each failure shows its own message.
        /// The dialog receives pending references for that branch, party and currency, the amount
        /// BalanceTotal + Adjusted, the existing adjustment list and the current AutoAdjust
        /// setting.
        /// </summary>
        private void DoBillsAdjustmentProcess()
        {
            if (_viewModel._headerData.Branch.Id > 0)
            {
                if (_viewModel._headerData.Party.Id > 0)
                {
                    if (_viewModel._headerData.Currency.Id > 0)
                    {
                        XElement inputElements = new VoucherDataHelper().BillsAdjustmentInputsXElement(_viewModel._headerData.Branch, _viewModel._headerData.Party, PendingType.AgainstReference, _viewModel._headerData.Currency, false);
                        BillsAdjustment billsAdjustment = new BillsAdjustment(inputElements, _viewModel._summaryData.BalanceTotal + _viewModel._summaryData.Adjusted, editMode, atEditMode, _viewModel._billsAdjustmentsDataSource,true, _fmData.MenuItemId);
                        billsAdjustment._viewModel._headerData.AutoAdjust = _viewModel._billsAdjustmentsHeaderData.AutoAdjust;
                        // ShowDialog blocks until the dialog closes. Only OK copies results back,
                        // so Cancel leaves the earlier adjustments and AutoAdjust untouched.
                        billsAdjustment.cwin.ShowDialog();
                        if (billsAdjustment.cwin.OKClicked)
                        {
                            _viewModel._billsAdjustmentsHeaderData.AutoAdjust = billsAdjustment._viewModel._headerData.AutoAdjust;
                            // The dialog's list replaces this view's list, then both summaries are
                            // recalculated so the totals here reflect the new adjustments.
                            _viewModel._billsAdjustmentsDataSource = billsAdjustment._viewModel._billsAdjustmentsDataSource;
                            billsAdjustment._viewModel.UpdateSummaryData();
                           _viewModel.UpdateBillsAdjustmentsSummary();
                            // In edit mode atEditMode is set, and later openings pass it to the
                            // dialog's constructor.
                            if (editMode)
                            {
                                atEditMode = true;
                            }
                        }
                    }
                    else
                    {
                        msh.MessageBox(MessageType.Exclamation, "Please Select Currency.");
                    }
                }
                else
                {
                    msh.MessageBox(MessageType.Exclamation, "Please Select Party.");
                }
            }
            else
            {
                msh.MessageBox(MessageType.Exclamation, "Please Select Branch.");
            }
        }

        /// <summary>
        /// Runs the same header checks and constructs the bills-adjustment dialog without showing
        /// it, then takes the adjustment list straight from its view model. A header missing a
        /// branch, party or currency does nothing and shows no message.
        /// </summary>
        private void DoSalesOrderBillsAdjustmentProcess()
        {
            if (_viewModel._headerData.Branch.Id > 0)
            {
                if (_viewModel._headerData.Party.Id > 0)
                {
                    if (_viewModel._headerData.Currency.Id > 0)
                    {
                        XElement inputElements = new VoucherDataHelper().BillsAdjustmentInputsXElement(_viewModel._headerData.Branch, _viewModel._headerData.Party, PendingType.AgainstReference, _viewModel._headerData.Currency, false);
                        BillsAdjustment billsAdjustment = new BillsAdjustment(inputElements, _viewModel._summaryData.BalanceTotal + _viewModel._summaryData.Adjusted, editMode, atEditMode, _viewModel._billsAdjustmentsDataSource, true, _fmData.MenuItemId);
                        _viewModel._billsAdjustmentsDataSource = billsAdjustment._viewModel._billsAdjustmentsDataSource;
                    }
                }
            }
        }


        /// <summary>
        /// Loads data for every voucher in the multiple-copy list in one database call. Each row
        /// becomes a VoucherData element carrying its TransId under one Voucher root, and an empty
        /// list sends an empty root. The reply fills the view model and, when
        /// EnableCopyVNoBasedOnAvailableStock is on, also drives the barcode-attribute fill. An
        /// empty reply or any exception shows a message instead.
        /// </summary>
        private void GetMultipleCopyVNoDataByTransId()
        {
            try
            {
                XElement xe = new XElement("Voucher");
                foreach (MultipleCopyVNoBodyData data in _viewModel._copyVNoDataSource)
                {
                    XElement xele = new XElement("VoucherData", new XAttribute("TransId", data.TransId));
                    xe.Add(xele);
                }

                // The procedure name and transaction type are passed as the enum members' names
                // through ToString.
                string result = dch.GetResultFromDataBase(SPName.VW_GetMultipleCopyVNoDataByTransId.ToString(), xe, TransType.MultipleCopyVoucherNo.ToString());
                if (!string.IsNullOrEmpty(result))
                {
                    XElement xmele = XElement.Parse(result);
                    _viewModel.FillingForMultipleCopyVNo(xmele);
                    if (LoginUserOptions.EnableCopyVNoBasedOnAvailableStock)
                    {
                        DoCopyVNoFillMechanismForBarcodeAttributes(xmele);
                    }
                }
                else
                {
                    msh.MessageBox(MessageType.Exclamation, "Please enter valid Voucher No.");
                }
            }
            catch (Exception ex)
            {
                msh.MessageBox(MessageType.Error, ex.Message);
            }
        }



        /// <summary>
        /// Sets RFM on every body row to 1 when the summary's FMIR flag is 1 and to 0 otherwise, so
        /// the rows follow the header checkbox. An empty grid is left alone.
        /// </summary>
        private void BodyFMFilling()
        {
            if (_viewModel._bodyDataSource.Count > 0)
            {
                int r = 0;
                foreach (AccountingPOSBodyData BodyData in _viewModel._bodyDataSource)
                {
                    if (r < _viewModel._bodyDataSource.Count)
                    {
                        if (_viewModel._summaryData.FMIR == 1)
                            BodyData.RFM = 1;
                        else
                            BodyData.RFM = 0;
                    }
                }
            }
        }

        /// <summary>
        /// Gives the checkbox keyboard focus as soon as it is loaded.
        /// </summary>
        private void chbxRFM_Loaded(object sender, RoutedEventArgs e)
        {
            (sender as CheckBox).Focus();
        }


        /// <summary>
        /// Opens the gift-voucher dialog with the current vouchers and the header date. On OK, a
        /// non-empty result replaces the voucher list and sets GiftVoucherAmount to the sum of
        /// VoucherValue; for example, vouchers of 500 and 250 give 750. A null or empty result
        /// clears the list and sets the amount to 0. Cancel changes nothing, and any exception is
        /// swallowed without a message.
        /// </summary>
        private void GiftVouchersCliskProcess()
        {
            try
            {
                AccGiftVouchersUC window = new AccGiftVouchersUC(_viewModel._giftVouchersDataSource, _viewModel._headerData.DateAsyyyyMMdd);
                window._cwin.ShowDialog();
                if (window._cwin.OKClicked)
                {
                    if (window._bodyDataSource != null && window._bodyDataSource.Count > 0)
                    {
                        decimal voucherVals = new decimal();
                        voucherVals = window._bodyDataSource.Sum(x => x.VoucherValue);
                        _viewModel._giftVouchersDataSource = window._bodyDataSource;
                        _viewModel._summaryData.GiftVoucherAmount = voucherVals;
                    }
                    else
                    {
                        _viewModel._giftVouchersDataSource.Clear();
                        _viewModel._summaryData.GiftVoucherAmount = 0;
                    }
                }
            }
            catch
            {
            }
        }

        private void btnCopyVNoFill_Click(object sender, RoutedEventArgs e)
        {
            // Copies the voucher whose number is typed in txtCopyVNo, with surrounding spaces
            // removed.
            ValidCopyVNo(txtCopyVNo.Text.Trim());
        }

        /// <summary>
        /// Validates a typed voucher number before copying. Blank text is ignored silently. vsd
        /// splits the text into a series and a number; an empty series shows the series message,
        /// and an empty, non-numeric or too-large number shows the number message.
        /// </summary>
        private void ValidCopyVNo(string text)
        {
            if (!string.IsNullOrEmpty(text))
            {
                string[] vnArray = vsd.GetVoucherSeriesAndVoucherNoBySpliting(text);
                string voucherSeries_Copy = vnArray[0];
                if (!string.IsNullOrEmpty(voucherSeries_Copy.ToLower()))
                {
                    try
                    {
                        // A split result with no second element throws here and is reported by the
                        // catch as an invalid number.
                        string voucherNo_Copy1 = vnArray[1];
                        if (!string.IsNullOrEmpty(voucherNo_Copy1))
                        {
                            // Convert.ToInt32 throws for text such as "12a" or for values above
                            // Int32.MaxValue, and both cases end in the catch below.
                            int voucherNo_Copy = Convert.ToInt32(vnArray[1]);
                            // DoCopyVNoFillMechanism catches its own exceptions, so the catch here
                            // only sees parsing failures.
                            DoCopyVNoFillMechanism(voucherSeries_Copy, voucherNo_Copy);
                        }
                        else
                        {
                            msh.MessageBox(MessageType.Exclamation, "Invalid Voucher Number.");
                        }
                    }
                    catch
                    {
                        msh.MessageBox(MessageType.Exclamation, "Invalid Voucher Number.");
                    }
                }
                else
                {
                    msh.MessageBox(MessageType.Exclamation, "Invalid Voucher Series.");
                }
            }
        }

        /// <summary>
        /// Loads an earlier voucher by series and number into the current one, passing false as the
        /// fill call's second argument. When enabled, barcode attributes are loaded next. When
        /// isMultipleCopyVNo is set, the body rows are also filled from the same XML. ValidVNo is
        /// set to true only after all of this succeeds; an empty reply or an exception leaves it
        /// unchanged.
        /// </summary>
        private void DoCopyVNoFillMechanism(string voucherSeries_Copy, int voucherNo_Copy)
        {
            try
            {
                // CopyVNoTransId is cleared first because the barcode step reads it; after this
                // point no id from an earlier copy remains unless the fill sets one.
                _viewModel._headerData.CopyVNoTransId = 0;
                string result = ch.GetCopyVNoDataByVSVN(voucherSeries_Copy, voucherNo_Copy);
                if (!string.IsNullOrEmpty(result))
                {
                    XElement xe = XElement.Parse(result);
                    _viewModel.FillValuesOfTheTransactionForTheEditedVoucherNoForCopyVNo(xe, false);
                    if (LoginUserOptions.EnableCopyVNoBasedOnAvailableStock)
                    {
                        DoCopyVNoFillMechanismForBarcodeAttributes(xe);
                    }
                    if (_viewModel.isMultipleCopyVNo)
                    {
                        BodyFillingValues(xe, voucherSeries_Copy, voucherNo_Copy);
                    }
                    ValidVNo = true;
                }
                else
                {
                    msh.MessageBox(MessageType.Exclamation, "Please enter valid Voucher No.");
                }
            }
            catch (Exception ex)
            {
                msh.MessageBox(MessageType.Error, ex.Message);
            }
        }

        /// <summary>
        /// Fetches barcode attribute data for the transaction in the header's CopyVNoTransId and
        /// passes it, together with the voucher XML the caller already parsed, to the view model.
        /// It reads CopyVNoTransId when called, so both callers run it after their voucher fill. An
        /// empty reply does nothing, and errors are shown as messages.
        /// </summary>
        private void DoCopyVNoFillMechanismForBarcodeAttributes(XElement xele)
        {
            try
            {
                string result = ch.GetCopyVNoDataForBarcodeAttributes(_viewModel._headerData.CopyVNoTransId);
                if (!string.IsNullOrEmpty(result))
                {
                    XElement xmel = XElement.Parse(result);
                    _viewModel.FillValuesOfTheTransactionForTheCopyVNoOfBarcodeAttributes(xmel, xele);
                }
            }
            catch (Exception ex)
            {
                msh.MessageBox(MessageType.Error, ex.Message);
            }
        }

        private void comboArticle_Loaded(object sender, RoutedEventArgs e)
        {
            LoadedForProductComboBox(sender);
        }

        /// <summary>
        /// Fills comboArticle with products. With a Tag on the combo, the list comes from the
        /// groups tch builds from it, passing "%". The price-list query is used when
        /// EnablePriceListWiseProducts is on, and the wholesale parent otherwise. Without a Tag,
        /// products without serial numbers are loaded (price-list based when enabled) and kept in
        /// WSProductList, which the key and text handlers search later.
        /// </summary>
        private void LoadedForProductComboBox(object sender)
        {
            List<CommonMstData> CMDList = new List<CommonMstData>();
            ComboBox combo = sender as ComboBox;
            if (combo != null && combo.Tag != null)
            {
                if(LoginUserOptions.EnablePriceListWiseProducts)
                    CMDList = lh.GetProductCommonMasterListInCommonMstDataFormatByPriceList(Convert.ToInt32(MstTypeId.WholeSale), MasterType.ProductsBasedOnMasterTypeAndProductTypeOrgPriceList, "%", _viewModel._headerData.PriceList.Id, tch.PrepareConfiguredGroupList(combo));
                else
                {
                    List<int> parentsIDsList = new List<int>();
                    parentsIDsList.Add(Convert.ToInt32(MstTypeId.WholeSale));
                    CMDList = lh.GetCommonMasterListByParentIdInCommonMstDataFormat(parentsIDsList, MasterType.Product, "%", tch.PrepareConfiguredGroupList(combo));
                }
            }
            else
            {
                if (LoginUserOptions.EnablePriceListWiseProducts)
                    _viewModel.WSProductList = lh.GetWithOutSerialNoProductListBaedOnPriceListInCommonMstFormat(false, _viewModel._headerData.PriceList);
                else
                    _viewModel.WSProductList = lh.GetWithOutSerialNoProductListCommonMstFormat(false);
                CMDList = _viewModel.WSProductList;
            }
            // The list goes to comboArticle whichever combo raised the event.
            comboArticle.ItemsSource = CMDList;
        }

        /// <summary>
        /// Passes the key to the shared combo search helper. The price-list option takes precedence
        /// over the Tag: when it is on, the price-list handler is used for any combo. Otherwise a
        /// tagged combo searches Product masters by group, and an untagged one searches the cached
        /// WSProductList.
        /// </summary>
        private void comboArticle_PreviewKeyDown(object sender, System.Windows.Input.KeyEventArgs e)
        {
            ComboBox combo = sender as ComboBox;
            if (LoginUserOptions.EnablePriceListWiseProducts)
                ch.ComboMastersPreviewKeyDownForProductByPriceList(MstTypeId.WholeSale, sender as ComboBox, e, _viewModel.WSProductList, MasterType.ProductsBasedOnMasterTypeAndProductTypeOrgPriceList, _viewModel._headerData.PriceList.Id, tch.PrepareConfiguredGroupList(combo));
            else if (combo != null && combo.Tag != null)
                ch.ComboMastersPreviewKeyDownForAuto(MstTypeId.WholeSale, sender as ComboBox, e, MasterType.Product, tch.PrepareConfiguredGroupList(combo));
            else
                ch.ComboMastersPreviewKeyDownForAuto(MstTypeId.WholeSale, sender as ComboBox, e, _viewModel.WSProductList, MasterType.WholeSaleItemBasedOnMasterType);

            // Enter or Tab confirms the choice, so units for the selected product are loaded after
            // the helper has handled the key.
            if (e.Key.Equals(System.Windows.Input.Key.Enter) || e.Key.Equals(System.Windows.Input.Key.Tab))
            {
                GetProductUnits(true);
            }
        }

        /// <summary>
        /// Chooses the text-input search helper with the same precedence as the key handler, but
        /// loads no units.
        /// </summary>
        private void comboArticle_PreviewTextInput(object sender, System.Windows.Input.TextCompositionEventArgs e)
        {
            ComboBox combo = sender as ComboBox;
            if (LoginUserOptions.EnablePriceListWiseProducts)
                ch.MasterComboBoxPreviewTextInputNewForProductsBasedOnPriceList(MstTypeId.WholeSale, sender as ComboBox, e, _viewModel.WSProductList, MasterType.ProductsBasedOnMasterTypeAndProductTypeOrgPriceList, _viewModel._headerData.PriceList.Id, tch.PrepareConfiguredGroupList(combo));
            else if (combo != null && combo.Tag != null)
                ch.MasterComboBoxPreviewTextInputNewForAuto(MstTypeId.WholeSale, sender as ComboBox, e, MasterType.Product, tch.PrepareConfiguredGroupList(sender as ComboBox));
            else
                ch.MasterComboBoxPreviewTextInputNewForAuto(MstTypeId.WholeSale, sender as ComboBox, e, _viewModel.WSProductList, MasterType.WholeSaleItemBasedOnMasterType);
        }

        private void comboItems_Loaded(object sender, RoutedEventArgs e)
        {
            LoadedForItemsComboBox(sender);
        }

        /// <summary>
        /// Fills comboItems with item masters. When a Tag is set, it loads ItemName masters for the
        /// Tag's groups. Otherwise it loads the list from GetTop50MastersFromDataBase and keeps it
        /// in ItemsList.
        /// </summary>
        private void LoadedForItemsComboBox(object sender)
        {
            List<CommonMstData> CMDList = new List<CommonMstData>();
            ComboBox combo = sender as ComboBox;
            if (combo != null && combo.Tag != null)
            {
                List<int> parentsIDsList = new List<int>();
                parentsIDsList.Add(Convert.ToInt32(MstTypeId.WholeSale));
                CMDList = lh.GetCommonMasterListByParentIdInCommonMstDataFormat(parentsIDsList, MasterType.ItemName, "%", tch.PrepareConfiguredGroupList(combo));
            }
            else
            {
                _viewModel.ItemsList = lh.GetTop50MastersFromDataBase(MstTypeId.WholeSale, MasterType.Item);
                CMDList = _viewModel.ItemsList;
            }

            comboItems.ItemsSource = CMDList;
        }

    

        /// <summary>
        /// Checked and Unchecked both call Complementary, which decides from
        /// _summaryData.IsComplementary rather than from the event.
        /// </summary>
        private void chbxIsComplementary_Checked(object sender, RoutedEventArgs e)
        {
            Complementary();
        }

        private void chbxIsComplementary_Unchecked(object sender, RoutedEventArgs e)
        {
            Complementary();
        }

        private void btnBillsAdjustment_Click(object sender, RoutedEventArgs e)
        {
            DoBillsAdjustmentProcess();
        }

        /// <summary>
        /// Both FM checkbox events call BodyFMFilling, which reads FMIR to choose the value for
        /// every row.
        /// </summary>
        private void chbxFM_Checked(object sender, RoutedEventArgs e)
        {
            BodyFMFilling();
        }

        private void chbxFM_Unchecked(object sender, RoutedEventArgs e)
        {
            BodyFMFilling();
        }

        private void btnGV_Click(object sender, RoutedEventArgs e)
        {
            GiftVouchersCliskProcess();
        }

        /// <summary>
        /// Key-up handling for the items combo is left entirely to the shared helper.
        /// </summary>
        private void comboItems_PreviewKeyUp(object sender, System.Windows.Input.KeyEventArgs e)
        {
            ch.ComboMastersPreviewKeyUPForAuto(sender as ComboBox, e); ;
        }
    }
}
