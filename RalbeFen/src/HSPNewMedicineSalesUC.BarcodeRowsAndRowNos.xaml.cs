/*
 * Turns a product picked for a medicine-sales line into grid rows, and merges repeats into rows
 * that already hold the same barcode. BarcodeAddedtoRow sends the row's product id to one of two
 * stored procedures and opens MProductPanelUC on the returned lines. When OK is clicked there, it
 * passes the panel's xEle and the current row to AddSMMBarcodeDatatoRow. That method walks each
 * selected line: the first fills the row passed in, and each later one fills a new row inserted
 * right after it. A line that matches an existing row instead raises that row's quantity after a
 * stock check. All rows live in _viewModel._bodyDataSource, which the dgBody grid shows, and
 * UpdateRowNos renumbers them after every insertion.
 */
using PrivoLia.HospitalManagementModel;
using PrivoLia.TransactionsModel;
using GarlaRex.ControlFactory;
using GarlaRex.Helpers;
using TalleTor;
using TalleTor.Constants;
using TalleTor.LandevelEnums;
using TalleTor.Helpers;
using RalbeFen.Helpers;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Xml.Linq;

namespace RalbeFen
{
    /// <summary>
    /// Interaction logic for HSPNewMedicineSalesUC.xaml
    /// </summary>
    public partial class HSPNewMedicineSalesUC : TalleTor.Rules.ITransaction, HSPPatientCommonProperties
    {
        /// <summary>
        /// Needs data.Product.Id to be set already. If the database returns no lines, or the panel
        /// is closed without OK, the method ends without any message and the row is left as it was.
        /// </summary>
        private void BarcodeAddedtoRow(HSPMedicinesSalesBodyData data)
        {
            // A product id of 0 or below skips the lookup and goes to the warning in the else
            // branch.
            if (data.Product.Id > 0)
            {
                // _mProductpanellist is replaced with a fresh empty list before each lookup,
                // dropping whatever it held.
                _mProductpanellist = new List<MedicineSalesMproductPanelBodyData>();
                // The request is a single element, <SearchData><Data ProductId="…"/></SearchData>,
                // so a product id of 42 is sent as ProductId="42".
                XElement xRoot = new XElement("SearchData");

                XElement element = new XElement("Data",
                                                        new XAttribute("ProductId", data.Product.Id)
                                                );
                xRoot.Add(element);

                string output = string.Empty;
                // The user option picks the procedure. Without price-list-wise rates, the
                // display-panel procedure runs under the default transaction type. With them, the
                // list-and-rates procedure runs under the medicines-sales type.
                if (LoginUserOptions.EnablePriceListWiseRatesInRetail == false)
                {
                    output = dch.GetResultFromDataBase(SPName.SPR_GetMProductsForInvoiceDisplayPanelProductId.ToString(),
                                                                    xRoot, TransType.Default.ToString());
                }
                else
                {
                    output = dch.GetResultFromDataBase(SPName.SPR_GetMProductsListAndRatesForMedicineSalesProductId.ToString(),
                                                   xRoot, TransType.MedicinesSales.ToString());
                }
                // The procedure's result comes back as one string, and abh turns it into the list
                // of line elements shown in the panel.
                List<XElement> xElementlist = abh.GetXelementListByGivenString(output);
                // Both a null list and an empty list end the method here.
                if (xElementlist != null && xElementlist.Count > 0)
                {
                    // The panel receives the returned lines, the form's menu item id and the
                    // current row. Its cwin.OKClicked is read straight after construction, and
                    // only when it is true are the selected lines in xEle passed on, together with
                    // the form's editMode.
                    MProductPanelUC mProductForm = new MProductPanelUC(xElementlist, _fmData.MenuItemId, data);

                    if (mProductForm.cwin.OKClicked)
                        AddSMMBarcodeDatatoRow(mProductForm.xEle, editMode, data);
                }
            }
            else
            {
                // Reached when the row has no product yet, for example a product id of 0. Focus
                // goes back to the product combo so a product can be chosen.
                msh.MessageBox(MessageType.Warning, "Please check the values.");
                comboWSMProduct.Focus();
            }

        }

        /// <summary>
        /// The child elements of xelement are the selected lines, carrying attributes such as
        /// ProductId, UnitId, Barcode, SalesRate or ConversionRate. A null data does nothing. Any
        /// exception is swallowed by the empty catch at the end and silently stops the remaining
        /// lines. That covers a missing required attribute, text that will not convert to a number
        /// or date, and a failing lookup. Rows already filled, merged or inserted keep their
        /// changes.
        /// </summary>
        public void AddSMMBarcodeDatatoRow(XElement xelement, bool editMode, HSPMedicinesSalesBodyData data)
        {
            try
            {
                // xcount counts every line, expired ones included. So if the first line fails the
                // expiry check, the second line takes the new-row path, and data itself is left
                // untouched.
                int xcount = 0;
                if (data != null)
                {
                    foreach (XElement xele in xelement.Elements())
                    {
                        xcount++;
                        // A line refused by the view model's expiry check gets its own warning and
                        // is otherwise skipped.
                        if (_viewModel.DoNotAllowExpiryStockForSMProducts(xele))
                        {

                            // The first counted line fills data in place. Each later line goes to
                            // the else branch, which builds a separate row.
                            if (xcount == 1)
                            {
                                CommonMstData PData = new CommonMstData();
                                CommonMstData unitdata = new CommonMstData();
                                decimal bal = 0;

                                // The barcode is written into data's LineInfo here, even if this
                                // line is later merged into another row.
                                if (xele.Attribute("Barcode") != null)
                                    data.LineInfo = xele.Attribute("Barcode").Value;

                                // If the ProductId attribute is missing, PData stays an empty
                                // CommonMstData. The PData.Id check further down then stops
                                // everything past the balance lookup.
                                if (xele.Attribute("ProductId") != null)
                                    PData = lh.GetMasterDataFromDataBaseUsingMstId(xele.Attribute("ProductId").Value);

                                if (xele.Attribute("UnitId") != null)
                                    unitdata = lh.GetCommonMstData(xele.Attribute("UnitId").Value);

                                // When both UnitId and Unit are present, the lookup by unit name
                                // runs second and wins.
                                if (xele.Attribute("Unit") != null)
                                    unitdata = lh.GetCommonMstDataByMstName(xele.Attribute("Unit").Value);

                                // bal, the ceiling for the merge stock check, is the line's own
                                // Qty when one is given. Otherwise it is the product's balance for
                                // the header's branch, location and storage bin.
                                if (xele.Attribute("Qty") != null)
                                    bal = Convert.ToDecimal(xele.Attribute("Qty").Value);
                                else

                                    bal = data.GetBarcodeProductBalanceByBranchAndLocation(_viewModel._headerData.Branch.Id, _viewModel._headerData.Location.Id,
                                                                                           _viewModel._headerData.StorageBin.Id, PData);

                                decimal schemeQty = 0;
                                decimal schemeDisc = 0;
                                if (xele.Attribute("SchemeQty") != null)
                                { schemeQty = Convert.ToDecimal(xele.Attribute("SchemeQty").Value); }
                                if (xele.Attribute("SchemeDiscRate") != null)
                                { schemeDisc = Convert.ToDecimal(xele.Attribute("SchemeDiscRate").Value); }

                                // convrate is positive only when the line carries a positive
                                // SalesRate, and cf likewise only with a positive ConversionRate.
                                // Their signs, not their amounts, choose between the two merge
                                // rules below, and SalesRate takes precedence. When neither is
                                // positive, list stays empty and the line always fills the row.
                                decimal convrate = 0;
                                if (xele.Attribute("SalesRate") != null)
                                    convrate = Convert.ToDecimal(xele.Attribute("SalesRate").Value);

                                decimal cf = 0;
                                if (xele.Attribute("ConversionRate") != null)
                                { cf = Convert.ToDecimal(xele.Attribute("ConversionRate").Value); }
                                // Balance is looked up even when the line supplied Qty, so
                                // data.Balance and bal can differ.
                                data.Balance = data.GetBarcodeProductBalanceByBranchAndLocation(_viewModel._headerData.Branch.Id, _viewModel._headerData.Location.Id,
                                                                                           _viewModel._headerData.StorageBin.Id, PData);
                                {
                                    // Without a found product (null or id 0), the line changes
                                    // nothing beyond LineInfo and Balance.
                                    if (PData != null && PData.Id > 0)
                                    {
                                        // bunit supplies the fallback base unit. It also supplies
                                        // the serial-number barcode type that decides whether the
                                        // stock check applies.
                                        PrivoLia.MstBaseUnitData bunit = new MasterPropertiesHelper().GetMstBaseUnitDataByGivenId(PData.Id);
                                        if (unitdata.Id.Equals((long)0))
                                            unitdata = bunit.BaseUnit;

                                        // list starts empty, so it stays empty when neither rate
                                        // is positive.
                                        List<HSPMedicinesSalesBodyData> list = new List<HSPMedicinesSalesBodyData>();

                                        // A SalesRate on the line selects the first merge rule,
                                        // which matches product, unit, barcode, colour, size and
                                        // style number, with text compared case-insensitively.
                                        // These comparisons read UnitId and Barcode with .Value,
                                        // so both attributes have to be present. A missing
                                        // ColorId, SizeId or StyleNo matches any row.
                                        if (convrate > 0)
                                        {
                                            list = _viewModel._bodyDataSource.
                                                          Where(x => x.Product.Id.Equals(PData.Id) &&
                                                          x.Unit.Id.ToString().Equals(xele.Attribute("UnitId").Value)
                                                          && x.LineInfo.ToLower().Equals(xele.Attribute("Barcode").Value.ToLower())
                                                          && (xele.Attribute("ColorId") == null || x.Color.Id.ToString().Equals(xele.Attribute("ColorId").Value))
                                                          && (xele.Attribute("SizeId") == null || x.Size.Id.ToString().Equals(xele.Attribute("SizeId").Value))
                                                          && (xele.Attribute("StyleNo") == null || x.StyleNo.ToLower().Equals(xele.Attribute("StyleNo").Value.ToLower()))
                                                          ).ToList();
                                        }
                                        else if (cf > 0)
                                        {
                                            // The second rule runs when only ConversionRate is
                                            // positive, and adds a rate match. The row's Rate,
                                            // turned into text, must equal the ConversionRate
                                            // attribute text exactly, so a rate of 12.5 does not
                                            // match "12.50".
                                            list = _viewModel._bodyDataSource.
                                                          Where(x => x.Product.Id.Equals(PData.Id) &&
                                                          x.Unit.Id.ToString().Equals(xele.Attribute("UnitId").Value)
                                                          && x.LineInfo.ToLower().Equals(xele.Attribute("Barcode").Value.ToLower())
                                                          && (xele.Attribute("ColorId") == null || x.Color.Id.ToString().Equals(xele.Attribute("ColorId").Value))
                                                          && (xele.Attribute("SizeId") == null || x.Size.Id.ToString().Equals(xele.Attribute("SizeId").Value))
                                                          && x.Rate.ToString().Equals(xele.Attribute("ConversionRate").Value.ToString())
                                                          && (xele.Attribute("StyleNo") == null || x.StyleNo.ToLower().Equals(xele.Attribute("StyleNo").Value.ToLower()))
                                                          ).ToList();
                                        }
                                        // Each merge adds the quantity it would raise to the check.
                                        // For example, with an existing Qty of 5, a CF of 1 and a
                                        // bal of 5, the sum 6 exceeds bal and the merge is refused.
                                        decimal batchwithqty = 1;
                                        // Only the first matching row, list[0], is checked and
                                        // merged into. Any further matches are left alone.
                                        if (list != null && list.Count > 0)
                                        {
                                            // In edit mode, the matched row's PendingRaisedQty is
                                            // added to bal, which lets that row grow by that much
                                            // more before the check refuses it.
                                            if (editMode)
                                                bal = bal + list[0].PendingRaisedQty;
                                            // Under the ConversionQty rule, the increase is the
                                            // attribute's ConversionQty in units of CF. With an
                                            // existing ConversionQty of 2, a CF of 6, a Qty of 12
                                            // and an attribute ConversionQty of 1, batchwithqty is
                                            // (2 + 1) × 6 − 12 = 6, and the check compares 12 + 6
                                            // with bal.
                                            if (convrate > 0)
                                                batchwithqty = (list[0].ConversionQty + 1) * list[0].CF - list[0].Qty;
                                            else if (cf > 0)
                                                batchwithqty = (list[0].ConversionQty + Convert.ToDecimal(xele.Attribute("ConversionQty").Value)) * list[0].CF - list[0].Qty;

                                            // attributes changed as Barcode on xml itself
                                            if (!bunit.IsSerialNoProduct.Equals(Convert.ToInt32(BarcodeTypeId.ProductSerialNoBarCode)) &&
                                                !bunit.IsSerialNoProduct.Equals(Convert.ToInt32(BarcodeTypeId.ProductSerialNoBarCodeorBatchwithSerialNoBarCode)) && list[0].Qty + batchwithqty > bal && LoginUserOptions.DoNotAllowNegativeStock)
                                            {
                                                // The check only runs when negative stock is
                                                // disallowed and the product's barcode type is
                                                // neither serial-number type. Otherwise the merge
                                                // always goes ahead. A refusal leaves the matched
                                                // row unchanged.
                                                msh.MessageBox(MessageType.Warning, "Already scanned or Qty exceeded.");
                                            }
                                            else
                                            {
                                                // Merging keeps Qty equal to ConversionQty × CF.
                                                // With a CF of 6 and ConversionQty going from 2 to
                                                // 3, Qty becomes 18. The line's discount is added
                                                // from data, and data's Rate fills the row's rate
                                                // only while that rate is still 0.
                                                if (convrate > 0)
                                                {
                                                    list[0].ConversionQty = list[0].ConversionQty + 1;
                                                    list[0].Qty = list[0].ConversionQty * list[0].CF;
                                                    list[0].Disc = list[0].Disc + data.Disc;
                                                    if (list[0].Rate.Equals(0))
                                                        list[0].Rate = data.Rate;
                                                }
                                                else if (cf > 0)
                                                {
                                                    list[0].ConversionQty = list[0].ConversionQty + Convert.ToDecimal(xele.Attribute("ConversionQty").Value);
                                                    list[0].Qty = list[0].ConversionQty * list[0].CF;
                                                    list[0].Disc = list[0].Disc + data.Disc;
                                                    if (list[0].Rate.Equals(0))
                                                        list[0].Rate = data.Rate;
                                                }

                                                // The header's MProduct is cleared only after a
                                                // successful merge, not after a refusal.
                                                _viewModel._headerData.MProduct = null;
                                            }
                                            // Processing moves on to the next selected line after
                                            // a merged or refused one.
                                            continue;
                                        }
                                        else
                                        {
                                            // ConsignmentNo, BrandId, CategoryId and SubCategoryId
                                            // are read without a null check, as are PartNo2 and
                                            // UnitId below. A line lacking any of them throws, and
                                            // the outer catch then drops this line and every later
                                            // one.
                                            data.Product = PData;
                                            data.ConsignmentNo = xele.Attribute("ConsignmentNo").Value;
                                            data.Brand = lh.GetCommonMstData(xele.Attribute("BrandId").Value);
                                            data.Category = lh.GetCommonMstData(xele.Attribute("CategoryId").Value);
                                            data.SubCategory = lh.GetCommonMstData(xele.Attribute("SubCategoryId").Value);

                                            // Optional master-data attributes are looked up only
                                            // when present; otherwise data keeps its current
                                            // values for them.
                                            if (xele.Attribute("TypeId") != null)
                                                data.Type = lh.GetCommonMstData(xele.Attribute("TypeId").Value);

                                            if (xele.Attribute("SubTypeId") != null)
                                                data.SubType = lh.GetCommonMstData(xele.Attribute("SubTypeId").Value);

                                            if (xele.Attribute("StyleId") != null)
                                                data.Style = lh.GetCommonMstData(xele.Attribute("StyleId").Value);

                                            if (xele.Attribute("VariantId") != null)
                                                data.Variant = lh.GetCommonMstData(xele.Attribute("VariantId").Value);

                                            data.PartNo2 = xele.Attribute("PartNo2").Value;

                                            if (xele.Attribute("MRP") != null)
                                            {
                                                data.MRP = Convert.ToDecimal(xele.Attribute("MRP").Value);
                                            }

                                            if (xele.Attribute("SDiscRate") != null)
                                            {
                                                data.SaleDiscPercentage = Convert.ToDecimal(xele.Attribute("SDiscRate").Value);
                                            }

                                            // Unit is taken from UnitId directly, not from
                                            // unitdata, so the unit-name lookup and the base-unit
                                            // fallback above do not reach the row.
                                            data.Unit = lh.GetCommonMstData(xele.Attribute("UnitId").Value);

                                            if (xele.Attribute("Barcode") != null)
                                            {
                                                data.LineInfo = xele.Attribute("Barcode").Value;
                                            }

                                            // Qty and AvailableQty are copied as given. Without
                                            // them, data keeps its current values.
                                            if (xele.Attribute("Qty") != null)
                                                data.Qty = Convert.ToDecimal(xele.Attribute("Qty").Value);

                                            if (xele.Attribute("AvailableQty") != null)
                                                data.AvailableQty = Convert.ToDecimal(xele.Attribute("AvailableQty").Value);

                                            if (xele.Attribute("ColorId") != null)
                                                data.Color = lh.GetCommonMstData(xele.Attribute("ColorId").Value);

                                            if (xele.Attribute("SizeId") != null)
                                                data.Size = lh.GetCommonMstData(xele.Attribute("SizeId").Value);

                                            if (xele.Attribute("RackId") != null)
                                                data.Rack = lh.GetCommonMstData(xele.Attribute("RackId").Value);

                                            // The rate steps run in order, and later ones override
                                            // earlier ones. SalesRate sets both rates and a
                                            // ConversionQty of 1. An explicit ConversionQty then
                                            // replaces that 1. A ConversionRate attribute finally
                                            // switches both rates to the Rate attribute, which
                                            // must then be present.
                                            if (xele.Attribute("SalesRate") != null)
                                            {
                                                data.SalesRate = Convert.ToDecimal(xele.Attribute("SalesRate").Value);
                                                data.Rate = Convert.ToDecimal(xele.Attribute("SalesRate").Value);
                                                // ConversionRate is CF times the unit rate, using
                                                // whatever CF the row already holds. A CF of 10 and
                                                // a SalesRate of 2.5 give 25.
                                                data.ConversionRate = data.CF * data.Rate;
                                                data.ConversionQty = 1;
                                            }

                                            if (xele.Attribute("ConversionQty") != null)
                                            {
                                                data.ConversionQty = Convert.ToDecimal(xele.Attribute("ConversionQty").Value);
                                            }

                                            if (xele.Attribute("ConversionRate") != null)
                                            {
                                                // The ConversionRate attribute's own value is not
                                                // stored. Its presence only makes the rate come from
                                                // the Rate attribute.
                                                data.SalesRate = Convert.ToDecimal(xele.Attribute("Rate").Value);
                                                data.Rate = Convert.ToDecimal(xele.Attribute("Rate").Value);
                                                data.ConversionRate = data.CF * data.Rate;
                                            }

                                            if (xele.Attribute("MarginRate") != null)
                                            {
                                                data.MarginPercentage = Convert.ToDecimal(xele.Attribute("MarginRate").Value);
                                            }

                                            if (xele.Attribute("ExpiryDate") != null)
                                            {
                                                // Convert.ToDateTime parses with the current
                                                // culture, so the ExpiryDate text must be valid
                                                // there. The display string is then taken from the
                                                // row's ExpiryDateAsddMMyyyy form.
                                                data.ExpiryDate = Convert.ToDateTime(xele.Attribute("ExpiryDate").Value);
                                                data.ExpiryDateString = data.ExpiryDateAsddMMyyyy;
                                            }

                                            // StyleNo is stored last. It is also a merge key, so a
                                            // later identical line can match this row on it.
                                            if (xele.Attribute("StyleNo") != null)
                                                data.StyleNo = xele.Attribute("StyleNo").Value;

                                        }
                                    }
                                }
                            }
                            else
                            {
                                // Each later line gets its own new row, built on the view model
                                // and carrying the header's contra account. The row is added to
                                // the grid only on the new-row path, so a merged or expired line
                                // leaves it unused.
                                HSPMedicinesSalesBodyData newdata = new HSPMedicinesSalesBodyData(_viewModel);
                                CommonMstData PData = new CommonMstData();
                                CommonMstData unitdata = new CommonMstData();
                                decimal bal = 0;

                                newdata.ContraAccount.Id = _viewModel._headerData.contraAccount.Id;
                                if (xele.Attribute("Barcode") != null)
                                    newdata.LineInfo = xele.Attribute("Barcode").Value;

                                // From here to the merge search, the steps mirror the first-line
                                // branch, applied to newdata instead of data.
                                if (xele.Attribute("ProductId") != null)
                                    PData = lh.GetMasterDataFromDataBaseUsingMstId(xele.Attribute("ProductId").Value);

                                if (xele.Attribute("UnitId") != null)
                                    unitdata = lh.GetCommonMstData(xele.Attribute("UnitId").Value);

                                if (xele.Attribute("Unit") != null)
                                    unitdata = lh.GetCommonMstDataByMstName(xele.Attribute("Unit").Value);

                                // As above, bal is the line's Qty when present and the stored
                                // balance otherwise.
                                if (xele.Attribute("Qty") != null)
                                    bal = Convert.ToDecimal(xele.Attribute("Qty").Value);
                                else
                                    bal = newdata.GetBarcodeProductBalanceByBranchAndLocation(_viewModel._headerData.Branch.Id, _viewModel._headerData.Location.Id,
                                                                                           _viewModel._headerData.StorageBin.Id, PData);

                                decimal schemeQty = 0;
                                decimal schemeDisc = 0;
                                if (xele.Attribute("SchemeQty") != null)
                                { schemeQty = Convert.ToDecimal(xele.Attribute("SchemeQty").Value); }
                                if (xele.Attribute("SchemeDiscRate") != null)
                                { schemeDisc = Convert.ToDecimal(xele.Attribute("SchemeDiscRate").Value); }

                                decimal convrate = 0;
                                if (xele.Attribute("SalesRate") != null)
                                    convrate = Convert.ToDecimal(xele.Attribute("SalesRate").Value);

                                decimal cf = 0;
                                if (xele.Attribute("ConversionRate") != null)
                                { cf = Convert.ToDecimal(xele.Attribute("ConversionRate").Value); }
                                // newdata.Balance is filled here whether or not the row is later
                                // inserted.
                                newdata.Balance = newdata.GetBarcodeProductBalanceByBranchAndLocation(_viewModel._headerData.Branch.Id, _viewModel._headerData.Location.Id,
                                                                                           _viewModel._headerData.StorageBin.Id, PData);
                                {
                                    if (PData != null && PData.Id > 0)
                                    {
                                        // The base unit and barcode type come from the product, as
                                        // in the first branch.
                                        PrivoLia.MstBaseUnitData bunit = new MasterPropertiesHelper().GetMstBaseUnitDataByGivenId(PData.Id);
                                        if (unitdata.Id.Equals((long)0))
                                            unitdata = bunit.BaseUnit;

                                        List<HSPMedicinesSalesBodyData> list = new List<HSPMedicinesSalesBodyData>();

                                        // Rows filled or inserted by earlier lines of this same
                                        // call are already in _bodyDataSource and can be matched
                                        // here. Two identical selected lines can therefore end up
                                        // as one row with a larger ConversionQty.
                                        if (convrate > 0)
                                        {
                                            list = _viewModel._bodyDataSource.Where(x => x.Product.Id.Equals(PData.Id) &&
                                                        x.Unit.Id.ToString().Equals(xele.Attribute("UnitId").Value)
                                                        && x.LineInfo.ToLower().Equals(xele.Attribute("Barcode").Value.ToLower())
                                                        && (xele.Attribute("ColorId") == null || x.Color.Id.ToString().Equals(xele.Attribute("ColorId").Value))
                                                        && (xele.Attribute("SizeId") == null || x.Size.Id.ToString().Equals(xele.Attribute("SizeId").Value))
                                                        && (xele.Attribute("StyleNo") == null || x.StyleNo.ToLower().Equals(xele.Attribute("StyleNo").Value.ToLower()))
                                                        ).ToList();
                                        }
                                        else if (cf > 0)
                                        {
                                            // Same rate-as-text match as the first branch, so the
                                            // ConversionRate text must equal the matched row's
                                            // Rate string.
                                            list = _viewModel._bodyDataSource.Where(x => x.Product.Id.Equals(PData.Id) &&
                                                        x.Unit.Id.ToString().Equals(xele.Attribute("UnitId").Value)
                                                        && x.LineInfo.ToLower().Equals(xele.Attribute("Barcode").Value.ToLower())
                                                        && (xele.Attribute("ColorId") == null || x.Color.Id.ToString().Equals(xele.Attribute("ColorId").Value))
                                                        && (xele.Attribute("SizeId") == null || x.Size.Id.ToString().Equals(xele.Attribute("SizeId").Value))
                                                        && x.Rate.ToString().Equals(xele.Attribute("ConversionRate").Value.ToString())
                                                        && (xele.Attribute("StyleNo") == null || x.StyleNo.ToLower().Equals(xele.Attribute("StyleNo").Value.ToLower()))
                                                        ).ToList();
                                        }
                                        // batchwithqty stays 1 only if neither rule ran, and then
                                        // list is empty and it is never used.
                                        decimal batchwithqty = 1;
                                        if (list != null && list.Count > 0)
                                        {
                                            // Edit mode widens bal by the matched row's
                                            // PendingRaisedQty here too.
                                            if (editMode)
                                                bal = bal + list[0].PendingRaisedQty;
                                            if (convrate > 0)
                                                batchwithqty = (list[0].ConversionQty + 1) * list[0].CF - list[0].Qty;
                                            else if (cf > 0)
                                                batchwithqty = (list[0].ConversionQty + Convert.ToDecimal(xele.Attribute("ConversionQty").Value)) * list[0].CF - list[0].Qty;
                                            // attributes changed as Barcode on xml itself
                                            if (!bunit.IsSerialNoProduct.Equals(Convert.ToInt32(BarcodeTypeId.ProductSerialNoBarCode)) &&
                                                !bunit.IsSerialNoProduct.Equals(Convert.ToInt32(BarcodeTypeId.ProductSerialNoBarCodeorBatchwithSerialNoBarCode)) && list[0].Qty + batchwithqty > bal && LoginUserOptions.DoNotAllowNegativeStock)
                                            {
                                                // Same refusal rule as the first branch: it applies
                                                // only to non-serial barcode types, and only when
                                                // negative stock is disallowed.
                                                msh.MessageBox(MessageType.Warning, "Already scanned or Qty exceeded.");
                                            }
                                            else
                                            {
                                                if (convrate > 0)
                                                {
                                                    list[0].ConversionQty = list[0].ConversionQty + 1;
                                                    list[0].Qty = list[0].ConversionQty * list[0].CF;
                                                    // The discount and fallback rate come from newdata.
                                                    // Before this point, this method has set only its
                                                    // ContraAccount, LineInfo and Balance.
                                                    list[0].Disc = list[0].Disc + newdata.Disc;
                                                    if (list[0].Rate.Equals(0))
                                                        list[0].Rate = newdata.Rate;
                                                }
                                                else if (cf > 0)
                                                {
                                                    list[0].ConversionQty = list[0].ConversionQty + Convert.ToDecimal(xele.Attribute("ConversionQty").Value);
                                                    list[0].Qty = list[0].ConversionQty * list[0].CF;
                                                    list[0].Disc = list[0].Disc + newdata.Disc;
                                                    if (list[0].Rate.Equals(0))
                                                        list[0].Rate = newdata.Rate;
                                                }

                                                // As in the first branch, MProduct is cleared only
                                                // on a successful merge.
                                                _viewModel._headerData.MProduct = null;
                                            }
                                            // Processing moves on to the next remaining selected
                                            // line.
                                            continue;
                                        }
                                        else
                                        {
                                            // Filling follows the first branch field for field,
                                            // with the same attributes required, before the row is
                                            // inserted.
                                            newdata.Product = PData;
                                            newdata.ConsignmentNo = xele.Attribute("ConsignmentNo").Value;
                                            newdata.Brand = lh.GetCommonMstData(xele.Attribute("BrandId").Value);
                                            newdata.Category = lh.GetCommonMstData(xele.Attribute("CategoryId").Value);
                                            newdata.SubCategory = lh.GetCommonMstData(xele.Attribute("SubCategoryId").Value);

                                            if (xele.Attribute("TypeId") != null)
                                                newdata.Type = lh.GetCommonMstData(xele.Attribute("TypeId").Value);

                                            if (xele.Attribute("SubTypeId") != null)
                                                newdata.SubType = lh.GetCommonMstData(xele.Attribute("SubTypeId").Value);

                                            if (xele.Attribute("StyleId") != null)
                                                newdata.Style = lh.GetCommonMstData(xele.Attribute("StyleId").Value);

                                            if (xele.Attribute("VariantId") != null)
                                                newdata.Variant = lh.GetCommonMstData(xele.Attribute("VariantId").Value);

                                            newdata.PartNo2 = xele.Attribute("PartNo2").Value;

                                            if (xele.Attribute("MRP") != null)
                                            {
                                                newdata.MRP = Convert.ToDecimal(xele.Attribute("MRP").Value);
                                            }

                                            if (xele.Attribute("SDiscRate") != null)
                                            {
                                                newdata.SaleDiscPercentage = Convert.ToDecimal(xele.Attribute("SDiscRate").Value);
                                            }

                                            // As in the first branch, Unit comes from the UnitId
                                            // attribute rather than unitdata.
                                            newdata.Unit = lh.GetCommonMstData(xele.Attribute("UnitId").Value);


                                            if (xele.Attribute("Barcode") != null)
                                            {
                                                newdata.LineInfo = xele.Attribute("Barcode").Value;
                                            }

                                            if (xele.Attribute("Qty") != null)
                                                newdata.Qty = Convert.ToDecimal(xele.Attribute("Qty").Value);

                                            if (xele.Attribute("AvailableQty") != null)
                                                newdata.AvailableQty = Convert.ToDecimal(xele.Attribute("AvailableQty").Value);

                                            if (xele.Attribute("ColorId") != null)
                                                newdata.Color = lh.GetCommonMstData(xele.Attribute("ColorId").Value);

                                            if (xele.Attribute("SizeId") != null)
                                                newdata.Size = lh.GetCommonMstData(xele.Attribute("SizeId").Value);

                                            if (xele.Attribute("RackId") != null)
                                                newdata.Rack = lh.GetCommonMstData(xele.Attribute("RackId").Value);

                                            // Same override order as the first branch: SalesRate,
                                            // then ConversionQty, then the Rate attribute whenever
                                            // ConversionRate is present.
                                            if (xele.Attribute("SalesRate") != null)
                                            {
                                                newdata.SalesRate = Convert.ToDecimal(xele.Attribute("SalesRate").Value);
                                                newdata.Rate = Convert.ToDecimal(xele.Attribute("SalesRate").Value);
                                                newdata.ConversionRate = newdata.CF * newdata.Rate;
                                                newdata.ConversionQty = 1;
                                            }

                                            if (xele.Attribute("ConversionQty") != null)
                                            {
                                                newdata.ConversionQty = Convert.ToDecimal(xele.Attribute("ConversionQty").Value);
                                            }

                                            if (xele.Attribute("ConversionRate") != null)
                                            {
                                                newdata.SalesRate = Convert.ToDecimal(xele.Attribute("Rate").Value);
                                                newdata.Rate = Convert.ToDecimal(xele.Attribute("Rate").Value);
                                                newdata.ConversionRate = newdata.CF * newdata.Rate;
                                            }


                                            if (xele.Attribute("MarginRate") != null)
                                            {
                                                newdata.MarginPercentage = Convert.ToDecimal(xele.Attribute("MarginRate").Value);
                                            }

                                            if (xele.Attribute("ExpiryDate") != null)
                                            {
                                                // Parsed with the current culture, like the first
                                                // branch.
                                                newdata.ExpiryDate = Convert.ToDateTime(xele.Attribute("ExpiryDate").Value);
                                                newdata.ExpiryDateString = newdata.ExpiryDateAsddMMyyyy;
                                            }

                                            if (xele.Attribute("StyleNo") != null)
                                                newdata.StyleNo = xele.Attribute("StyleNo").Value;



                                            // Each new row goes directly after data, so later
                                            // lines land in front of earlier ones. With data at
                                            // index 0, the second line is inserted at 1, then the
                                            // third is also inserted at 1, pushing the second to
                                            // 2. If data is not in the collection, IndexOf gives
                                            // -1 and the row goes to the top.
                                            int ind = _viewModel._bodyDataSource.IndexOf(data);
                                            _viewModel._bodyDataSource.Insert(ind + 1, newdata);
                                            // The grid's row headers are refreshed for the new
                                            // count, then RNo is renumbered to match the new
                                            // order.
                                            DataGridHelper.RefreshingDataGridRowHeaderByRowDeletion(dgBody, _viewModel._bodyDataSource.Count);
                                            UpdateRowNos();
                                        }
                                    }
                                }
                            }

                        }
                        else
                        {
                            // The warning is shown once per expired line, and the loop carries on
                            // with the next line.
                            msh.MessageBox(MessageType.Warning, "Expired products should not be allowed.");
                        }

                    }

                }
            }
            catch { }
        }

        /// <summary>
        /// Numbers RNo from 1 in collection order, so it has to run after any insert or reorder.
        /// For three rows, they get 1, 2 and 3. An empty collection leaves nothing to set.
        /// </summary>
        private void UpdateRowNos()
        {
            int rowno = 0;
            foreach (HSPMedicinesSalesBodyData data in _viewModel._bodyDataSource)
            {
                rowno = rowno + 1;
                // RNo depends only on position, so any row's earlier number is overwritten.
                data.RNo = rowno;
            }
        }

    }
}
