/*
 * Builds the inter-branch document's grid lines and footer totals from scanned barcode elements or
 * a product picked in the header, and also packages the attached document paths as XML. Every
 * method works on shared view-model state: the _bodyDataSource row list, _headerData for branch,
 * location, bin, price list and rate flags, and _footerData for totals. Row-adding code fills the
 * last row of _bodyDataSource, then calls AddNewRowToTheDataGridWithHeaderMstValues so a fresh
 * last row exists for the next entry. After rows change, UpdateFooterData recomputes the totals.
 * GetBarcodePurchaseRate later refreshes the rates of barcode-tracked lines in one database round
 * trip.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Xml.Linq;
using BrivaVio;
using TalleTor;
using TalleTor.Constants;
using TalleTor.DataModel;
using TalleTor.Helpers;

namespace PrivoLia
{
    public partial class InterBranchViewModel
    {
        #region Get Documnet Attachment Data
        public XElement GetDocumentAttachmentsDataXElement()
        {
            // The VoucherDocuments root is returned in every case; it has no child when all three
            // paths are null or empty, so callers never receive null.
            XElement xele = new XElement("VoucherDocuments");
            if (!string.IsNullOrEmpty(_documentAttachmentsData.DocumentPath1) || !string.IsNullOrEmpty(_documentAttachmentsData.DocumentPath2) || !string.IsNullOrEmpty(_documentAttachmentsData.DocumentPath3))
            {
                // Each non-empty path loses as many leading characters as the application base
                // directory has, without checking that it starts with it; e.g. base C:\App\ and
                // C:\App\Docs\a.pdf give Docs\a.pdf, while a path shorter than the base throws.
                String currentDirectory = AppDomain.CurrentDomain.BaseDirectory;
                String strDocumentPath1 = string.Empty;
                if (!string.IsNullOrEmpty(_documentAttachmentsData.DocumentPath1))
                {
                    strDocumentPath1 = _documentAttachmentsData.DocumentPath1.Remove(0, currentDirectory.Length);
                }
                String strDocumentPath2 = string.Empty;
                if (!string.IsNullOrEmpty(_documentAttachmentsData.DocumentPath2))
                {
                    strDocumentPath2 = _documentAttachmentsData.DocumentPath2.Remove(0, currentDirectory.Length);
                }
                String strDocumentPath3 = string.Empty;
                if (!string.IsNullOrEmpty(_documentAttachmentsData.DocumentPath3))
                {
                    strDocumentPath3 = _documentAttachmentsData.DocumentPath3.Remove(0, currentDirectory.Length);
                }
                // A single child carries all three slots, with an empty string for any unset path,
                // and the three photo attributes are always written empty.
                XElement xele1 = new XElement("VoucherDocumentsData",
                    new XAttribute("MenuItemId", _menuItemId),
                    new XAttribute("TransId", _transId),
                    new XAttribute("DocumentPath1", strDocumentPath1),
                    new XAttribute("DocumentPhoto1", ""),
                    new XAttribute("DocumentPath2", strDocumentPath2),
                    new XAttribute("DocumentPhoto2", ""),
                    new XAttribute("DocumentPath3", strDocumentPath3),
                    new XAttribute("DocumentPhoto3", ""));
                xele.Add(xele1);
            }
            return xele;
        }
        #endregion

        #region Update Footer Values
        public void UpdateFooterData()
        {
            // Each total is a full re-sum over every row in _bodyDataSource rather than an
            // incremental update, so it stays correct after edits or removals; an empty source
            // gives zero for every total.
            _footerData.Qty = _bodyDataSource.Sum(x => x.Qty);
            _footerData.QtyInBase = _bodyDataSource.Sum(x => x.QtyInBase);
            _footerData.Gross = _bodyDataSource.Sum(x => x.Gross);
            _footerData.GrossInCC = _bodyDataSource.Sum(x => x.GrossInCC);
            _footerData.Disc = _bodyDataSource.Sum(x => x.Disc);
            _footerData.PendingBalanceQty = _bodyDataSource.Sum(x => x.PendingBalanceQty);
            _footerData.PendingQty = _bodyDataSource.Sum(x => x.PendingQty);
            _footerData.Balance = _bodyDataSource.Sum(x => x.Balance);
            _footerData.VAT = _bodyDataSource.Sum(x => x.VAT);
            _footerData.ST = _bodyDataSource.Sum(x => x.ST);
            _footerData.CST = _bodyDataSource.Sum(x => x.CST);
            _footerData.Cess = _bodyDataSource.Sum(x => x.Cess);
            _footerData.Net = _bodyDataSource.Sum(x => x.Net);
        }
        #endregion

        #region Add RMA Row To Grid
        /// <summary>
        /// Adds or updates a grid line from a scanned barcode element. Any failure is shown in an
        /// error message, and a bad scan leaves the grid as it was at the point of failure.
        /// </summary>
        public void AddRMADatatoDataGrid(XElement xele, bool editMode)
        {
            try
            {
                // The grid always keeps one trailing blank row; a new product is written into that
                // row and AddNewRowToTheDataGridWithHeaderMstValues then appends the next blank
                // one. An empty list makes this index -1 and throws, which the catch below
                // reports.
                InterBranchBodyData ibInvt = _bodyDataSource[_bodyDataSource.Count - 1];
                // All work below happens only when the last row exists; a null last row makes the
                // scan do nothing, with no message.
                if (ibInvt != null)
                {
                    CommonMstData product = new CommonMstData();
                    CommonMstData unit = new CommonMstData();
                    decimal qty = 0;
                    // The lookups run in order, so when both ProductId and Product are present the
                    // name lookup wins; likewise Unit overrides UnitId.
                    if (xele.Attribute("ProductId") != null)
                        product = lh.GetMasterDataFromDataBaseUsingMstId(xele.Attribute("ProductId").Value);
                    if (xele.Attribute("Product") != null)
                        product = lh.GetMasterDataFromDataBaseUsingName(xele.Attribute("Product").Value, Convert.ToInt32(LandevelEnums.MstTypeId.Product));
                    if (xele.Attribute("UnitId") != null)
                        unit = lh.GetMstNamefromDBifnotexistinLogsession(xele.Attribute("UnitId").Value);
                    if (xele.Attribute("Unit") != null)
                        unit = lh.GetCommonMstDataByMstName(xele.Attribute("Unit").Value);
                    // Without a Qty attribute qty stays 0; it is used only as the ceiling for
                    // merging into an existing line, never as the quantity of a new line.
                    if (xele.Attribute("Qty") != null)
                        qty = Convert.ToDecimal(xele.Attribute("Qty").Value);
                    // When no product resolves (Id 0), nothing is changed and no message is shown.
                    if (product.Id > 0)
                    {
                        MasterPropertiesHelper mstPropHelper = new MasterPropertiesHelper();
                        MstBaseUnitData mstBaseUnitData = mstPropHelper.GetMstBaseUnitDataByGivenId(product.Id);
                        // When the scan names no usable unit, the product's base unit is used, so
                        // matching and rate lookup below always have a unit.
                        if (unit.Id == 0)
                            unit = mstBaseUnitData.BaseUnit;
                        List<InterBranchBodyData> chk = new List<InterBranchBodyData>();
                        // The strict match applies only when one of the three options is on and
                        // the product passes the barcode-type check; otherwise the looser match in
                        // the else branch is used.
                        if ((LoginUserOptions.EnableSM || LoginUserOptions.EnableGarments || LoginUserOptions.EnableFootwear) && bvh.ValidationForAllBarcodeTypes(mstBaseUnitData.IsSerialNoProduct))
                        {
                            // For barcode-tracked products under supermarket, garments or footwear
                            // settings, a scan merges into an existing line only when every priced
                            // and batch attribute matches, so the same barcode at a different MRP,
                            // rate, expiry or margin gets its own line. The price, expiry, margin
                            // and discount attributes are read without null checks, so a missing
                            // one throws and the scan is dropped with an error message. A missing
                            // ColorId, SizeId, RackId, StyleNo or UPLUG matches any line.
                            chk = _bodyDataSource.Where(x => x.Product.Id.Equals(product.Id) &&
                                    x.Unit.Id.Equals(unit.Id) &&
                                    x.LineInfo.ToLower().Equals(xele.Attribute("Barcode").Value.ToLower()) &&
                                    x.MRP.Equals(Convert.ToDecimal(xele.Attribute("MRP").Value)) &&
                                    x.PRate.Equals(Convert.ToDecimal(xele.Attribute("PRate").Value)) &&
                                    x.SalesRate.Equals(Convert.ToDecimal(xele.Attribute("SalesRate").Value)) &&
                                    x.ExpiryDate.Date.Equals(Convert.ToDateTime(xele.Attribute("ExpiryDate").Value).Date) &&
                                    x.MarginPercentage.Equals(Convert.ToDecimal(xele.Attribute("MarginRate").Value)) &&
                                    x.SaleDiscPercentage.Equals(Convert.ToDecimal(xele.Attribute("SDiscRate").Value)) &&
                                    (xele.Attribute("ColorId") == null || x.Color.Id.ToString().Equals(xele.Attribute("ColorId").Value)) &&
                                    (xele.Attribute("SizeId") == null || x.Size.Id.ToString().Equals(xele.Attribute("SizeId").Value)) &&
                                    (xele.Attribute("RackId") == null || x.Rack.Id.ToString().Equals(xele.Attribute("RackId").Value)) &&
                                    (xele.Attribute("StyleNo") == null || x.StyleNo.ToLower().Equals(xele.Attribute("StyleNo").Value.ToLower())) &&
                                    (xele.Attribute("UPLUG") == null || Convert.ToInt32(xele.Attribute("UPLUG").Value).Equals(x.UPLUG))).ToList();
                        }
                        else
                        {
                            // This looser match ignores MRP, rates, expiry, margin and discount,
                            // so rescanning a barcode at a different price merges into the same
                            // line. The barcode comparison ignores letter case.
                            chk = _bodyDataSource.Where(x => x.Product.Id.Equals(product.Id) &&
                                x.Unit.Id.Equals(unit.Id) &&
                                x.LineInfo.ToLower().Equals(xele.Attribute("Barcode").Value.ToLower()) &&
                                (xele.Attribute("ColorId") == null || x.Color.Id.ToString().Equals(xele.Attribute("ColorId").Value)) &&
                                (xele.Attribute("SizeId") == null || x.Size.Id.ToString().Equals(xele.Attribute("SizeId").Value)) &&
                                (xele.Attribute("RackId") == null || x.Rack.Id.ToString().Equals(xele.Attribute("RackId").Value)) &&
                                (xele.Attribute("StyleNo") == null || x.StyleNo.ToLower().Equals(xele.Attribute("StyleNo").Value.ToLower())) &&
                                (xele.Attribute("UPLUG") == null || Convert.ToInt32(xele.Attribute("UPLUG").Value).Equals(x.UPLUG))
                                ).ToList();
                        }


                        // A matching line exists, so the scan adds to it instead of filling the
                        // last row; only the first match, chk[0], is updated.
                        if (chk != null && chk.Count > 0)
                        {
                            // In edit mode the quantity already raised on the line is added to the
                            // ceiling; e.g. Qty 5 with PendingRaisedQty 2 allows the line to reach
                            // 7.
                            if (editMode)
                                qty = qty + chk[0].PendingRaisedQty;
                            MstBaseUnitData mst = mstPropHelper.GetMstBaseUnitDataByGivenId(chk[0].Product.Id);
                            // For products whose barcode type is not Serial, the line may grow
                            // only while below the ceiling: Qty attribute 5 with the line at 4
                            // raises it to 5, and the next scan warns. Without a Qty attribute the
                            // ceiling is 0, so such products always warn. Serial-type products
                            // skip this check and always add one.
                            if (!(mst.IsSerialNoProduct.Equals(Convert.ToInt32(PrivoLia.BarcodeTypeId.Serial))) && chk[0].Qty >= qty)
                            {
                                DataLibCustomMessageBox dataLibCmsg = new DataLibCustomMessageBox(MessageType.Warning, "Already scanned or Qty exceeded.");
                                dataLibCmsg.ShowDialog();
                            }
                            else
                            {
                                chk[0].Qty = chk[0].Qty + 1;
                                // When the selected bin equals EditBinId, the line's
                                // PendingRaisedQty is added to the stock balance; for any other
                                // bin the plain stock balance is used.
                                if (_headerData.StorageBin.Id == _headerData.EditBinId)
                                    chk[0].Balance = chk[0].GetBarcodeProductBalanceByBranchAndLocation(_headerData.Branch.Id, _headerData.Location.Id, _headerData.StorageBin.Id, chk[0].Product) + chk[0].PendingRaisedQty;
                                else
                                    chk[0].Balance = chk[0].GetBarcodeProductBalanceByBranchAndLocation(_headerData.Branch.Id, _headerData.Location.Id, _headerData.StorageBin.Id, chk[0].Product);

                                // The rate source is chosen by header flags in priority order: the
                                // scanned purchase rate, then the weighted average, then the
                                // master price list.
                                if (_headerData.GetBarcodePurchaseRate == 1)
                                {
                                    if (xele.Attribute("PRate") != null)
                                        ibInvt.Rate = Convert.ToDecimal(xele.Attribute("PRate").Value);
                                }
                                else if (_headerData.GetWGTAvgRate == 1)
                                {
                                    ibInvt.Rate = GetWgtAvgRateByProduct(ibInvt.Product.Id);
                                }
                                else
                                {
                                    //get rate from master
                                    MasterPropertiesHelper mstPropHelper1 = new MasterPropertiesHelper();
                                    List<ItemRatesData> lstMstRates = mstPropHelper1.GetMstRatesDataByGivenId(ibInvt.Product.Id);
                                    if (lstMstRates.Count > 0)
                                    {
                                        // Master rates are sorted newest first and filtered to
                                        // those effective on or before the document date for the
                                        // header price list and resolved unit, so the first
                                        // survivor is the current one; e.g. rates from the 1st at
                                        // 90 and the 10th at 95 with a document dated the 5th give
                                        // 90. With no survivor the rate stays unchanged.
                                        var chkRates = from rd in lstMstRates.OrderByDescending(rd => rd.EffectiveFrom) where rd.EffectiveFrom <= _headerData.Date && rd.PriceList.Id.Equals(_headerData.PriceList.Id) && rd.Unit.Id.Equals(unit.Id) select rd;
                                        List<ItemRatesData> lstChkRates = chkRates.ToList();
                                        if (lstChkRates.Count > 0)
                                        {
                                            ibInvt.Rate = lstChkRates[0].Rate;
                                        }
                                    }
                                }
                                // Totals are refreshed and the header SerialNo cleared only after
                                // a successful merge; the warning path leaves both as they were.
                                UpdateFooterData();
                                _headerData.SerialNo = String.Empty;
                            }
                        }
                        else
                        {
                            // No match, so the scan becomes a new line written into the last row.
                            // A unit with Id 0 leaves the row's existing unit.
                            ibInvt.Product = product;
                            if (unit.Id > 0)
                                ibInvt.Unit = unit;
                            // A new line always starts at quantity 1, whatever the Qty attribute
                            // says.
                            ibInvt.Qty = 1;
                            if (xele.Attribute("Barcode") != null)
                                ibInvt.LineInfo = xele.Attribute("Barcode").Value;
                            // Each optional id attribute is resolved to its master record; an
                            // absent attribute leaves that field of the row as it was.
                            if (xele.Attribute("ColorId") != null)
                                ibInvt.Color = lh.GetMstNamefromDBifnotexistinLogsession(xele.Attribute("ColorId").Value);
                            if (xele.Attribute("SizeId") != null)
                                ibInvt.Size = lh.GetMstNamefromDBifnotexistinLogsession(xele.Attribute("SizeId").Value);
                            if (xele.Attribute("BrandId") != null)
                                ibInvt.Brand = lh.GetMstNamefromDBifnotexistinLogsession(xele.Attribute("BrandId").Value);
                            if (xele.Attribute("CategoryId") != null)
                                ibInvt.Category = lh.GetMstNamefromDBifnotexistinLogsession(xele.Attribute("CategoryId").Value);
                            if (xele.Attribute("SubCategoryId") != null)
                                ibInvt.SubCategory = lh.GetMstNamefromDBifnotexistinLogsession(xele.Attribute("SubCategoryId").Value);
                            if (xele.Attribute("TypeId") != null)
                                ibInvt.Type = lh.GetMstNamefromDBifnotexistinLogsession(xele.Attribute("TypeId").Value);
                            if (xele.Attribute("SubTypeId") != null)
                                ibInvt.SubType = lh.GetMstNamefromDBifnotexistinLogsession(xele.Attribute("SubTypeId").Value);
                            if (xele.Attribute("StyleId") != null)
                                ibInvt.Style = lh.GetMstNamefromDBifnotexistinLogsession(xele.Attribute("StyleId").Value);
                            if (xele.Attribute("VariantId") != null)
                                ibInvt.Variant = lh.GetMstNamefromDBifnotexistinLogsession(xele.Attribute("VariantId").Value);
                            if (xele.Attribute("MarginRate") != null)
                                ibInvt.MarginPercentage = Convert.ToDecimal(xele.Attribute("MarginRate").Value);
                            if (xele.Attribute("SDiscRate") != null)
                                ibInvt.SaleDiscPercentage = Convert.ToDecimal(xele.Attribute("SDiscRate").Value);
                            if (xele.Attribute("ConsignmentNo") != null)
                                ibInvt.ConsignmentNo = xele.Attribute("ConsignmentNo").Value;
                            if (xele.Attribute("PartNo2") != null)
                                ibInvt.PartNo2 = xele.Attribute("PartNo2").Value;
                            if (xele.Attribute("ExpiryDate") != null)
                            {
                                // ExpiryDateString is copied from the formatted property only
                                // after ExpiryDate is set, so the display text follows the scanned
                                // date.
                                ibInvt.ExpiryDate = Convert.ToDateTime(xele.Attribute("ExpiryDate").Value);
                                ibInvt.ExpiryDateString = ibInvt.ExpiryDateAsddMMyyyy;
                            }

                            // With the purchase-rate flag on, Rate comes from the PRate attribute
                            // and PRate mirrors it; if PRate is absent, both keep the row's
                            // existing Rate.
                            if (_headerData.GetBarcodePurchaseRate == 1)
                            {
                                if (xele.Attribute("PRate") != null)
                                    ibInvt.Rate = Convert.ToDecimal(xele.Attribute("PRate").Value);
                                ibInvt.PRate = ibInvt.Rate;
                            }
                            else if (_headerData.GetWGTAvgRate == 1)
                            {
                                // The weighted-average rate also becomes the row's PRate.
                                ibInvt.Rate = GetWgtAvgRateByProduct(ibInvt.Product.Id);
                                ibInvt.PRate = ibInvt.Rate;
                            }
                            else
                            {
                                //get rate from master
                                MasterPropertiesHelper mstPropHelper1 = new MasterPropertiesHelper();
                                List<ItemRatesData> lstMstRates = mstPropHelper1.GetMstRatesDataByGivenId(ibInvt.Product.Id);
                                if (lstMstRates.Count > 0)
                                {
                                    // Same newest-effective master rate selection as for merges
                                    // above.
                                    var chkRates = from rd in lstMstRates.OrderByDescending(rd => rd.EffectiveFrom) where rd.EffectiveFrom <= _headerData.Date && rd.PriceList.Id.Equals(_headerData.PriceList.Id) && rd.Unit.Id.Equals(unit.Id) select rd;
                                    List<ItemRatesData> lstChkRates = chkRates.ToList();
                                    if (lstChkRates.Count > 0)
                                    {
                                        ibInvt.Rate = lstChkRates[0].Rate;
                                    }
                                }
                                // In the master-rate path PRate is taken from the scan
                                // independently of Rate, so the two can differ.
                                if (xele.Attribute("PRate") != null)
                                    ibInvt.PRate = Convert.ToDecimal(xele.Attribute("PRate").Value);
                            }
                            if (xele.Attribute("MRP") != null)
                            {
                                ibInvt.MRP = Convert.ToDecimal(xele.Attribute("MRP").Value);
                            }
                            if (xele.Attribute("RatioWithVAT") != null)
                                ibInvt.RatioWithVAT = Convert.ToDecimal(xele.Attribute("RatioWithVAT").Value);
                            if (xele.Attribute("SalesRate") != null)
                                ibInvt.SalesRate = Convert.ToDecimal(xele.Attribute("SalesRate").Value);
                            // When the purchase-rate flag is off, a SalesRate attribute overrides
                            // whatever Rate the weighted-average or master path chose; e.g. master
                            // rate 90 and SalesRate 100 leave Rate at 100.
                            if (_headerData.GetBarcodePurchaseRate == 0)
                            {
                                if (xele.Attribute("SalesRate") != null)
                                    ibInvt.Rate = Convert.ToDecimal(xele.Attribute("SalesRate").Value);
                            }
                            if (xele.Attribute("RatioWithoutVAT") != null)
                                ibInvt.RatioWithoutVAT = Convert.ToDecimal(xele.Attribute("RatioWithoutVAT").Value);
                            if (xele.Attribute("CurrencyId") != null)
                            {
                                ibInvt.CurrencyId = Convert.ToInt64(xele.Attribute("CurrencyId").Value);
                            }
                            if (xele.Attribute("ExchangeRate") != null)
                            {
                                ibInvt.ExchangeRate = Convert.ToDecimal(xele.Attribute("ExchangeRate").Value);
                            }
                            if (xele.Attribute("RackId") != null)
                                ibInvt.Rack = lh.GetMstNamefromDBifnotexistinLogsession(xele.Attribute("RackId").Value);
                            if (xele.Attribute("StyleNo") != null)
                                ibInvt.StyleNo = xele.Attribute("StyleNo").Value;
                            if (xele.Attribute("UPLUG") != null)
                                ibInvt.UPLUG = Convert.ToInt32(xele.Attribute("UPLUG").Value);
                            if (xele.Attribute("SchemeQty") != null)
                                ibInvt.SchemeQty = Convert.ToDecimal(xele.Attribute("SchemeQty").Value);
                            if (xele.Attribute("SchemeDiscRate") != null)
                                ibInvt.SchemeDiscRate = Convert.ToDecimal(xele.Attribute("SchemeDiscRate").Value);

                            // The balance for a new line is the plain stock balance for the header
                            // branch, location and bin, with no pending quantity added.
                            ibInvt.Balance = ibInvt.GetBarcodeProductBalanceByBranchAndLocation(_headerData.Branch.Id, _headerData.Location.Id, _headerData.StorageBin.Id, ibInvt.Product);
                            // The next empty row is appended only after the last row is fully
                            // filled, and before the footer is summed.
                            AddNewRowToTheDataGridWithHeaderMstValues();
                            UpdateFooterData();
                            _headerData.SerialNo = String.Empty;
                        }
                    }
                }

            }
            catch (Exception ex)
            {
                // Any exception, such as a missing required attribute or a value that fails
                // conversion, is shown as an error; row fields set before the failure keep their
                // new values.
                DataLibCustomMessageBox dataLibCmsg = new DataLibCustomMessageBox(MessageType.Error, ex.Message);
                dataLibCmsg.ShowDialog();
            }
        }
        #endregion

        #region Add Product Row To Grid
        /// <summary>
        /// Adds one unit of the header-selected product to the grid. Matching is by product and
        /// base unit only, with barcode ignored. The header Product must be set, since its Id is
        /// read at once, and the grid must hold at least one row when no line matches.
        /// </summary>
        public void AddProductDatatoDataGrid()
        {
            MasterPropertiesHelper mstPropsHelper2 = new MasterPropertiesHelper();
            MstBaseUnitData mstBaseUnitData = mstPropsHelper2.GetMstBaseUnitDataByGivenId(_headerData.Product.Id);

            // Only lines in the product's base unit can absorb the new unit, so a line in another
            // unit leads to a new line instead.
            var chk = from x in _bodyDataSource where (x.Product.Id.Equals(_headerData.Product.Id) && x.Unit.Id.Equals(mstBaseUnitData.BaseUnit.Id)) select x;
            List<InterBranchBodyData> lstbarr = chk.ToList();
            if (lstbarr != null && lstbarr.Count > 0)
            {
                // As with scans, the balance includes PendingRaisedQty only when the selected bin
                // is the one being edited.
                lstbarr[0].Qty = lstbarr[0].Qty + 1;
                if (_headerData.StorageBin.Id == _headerData.EditBinId)
                    lstbarr[0].Balance = lstbarr[0].GetBarcodeProductBalanceByBranchAndLocation(_headerData.Branch.Id, _headerData.Location.Id, _headerData.StorageBin.Id, lstbarr[0].Product) + lstbarr[0].PendingRaisedQty;
                else
                    lstbarr[0].Balance = lstbarr[0].GetBarcodeProductBalanceByBranchAndLocation(_headerData.Branch.Id, _headerData.Location.Id, _headerData.StorageBin.Id, lstbarr[0].Product);
            }
            else
            {
                // With no match, the last row is filled; this happens only if its Product is not
                // null, otherwise nothing is added.
                InterBranchBodyData ivInBranch = _bodyDataSource[_bodyDataSource.Count - 1];
                if (ivInBranch.Product != null)
                {
                    ivInBranch.Product = _headerData.Product;
                    ivInBranch.Qty = 1;
                    ivInBranch.Balance = ivInBranch.GetBarcodeProductBalanceByBranchAndLocation(_headerData.Branch.Id, _headerData.Location.Id, _headerData.StorageBin.Id, ivInBranch.Product);
                    AddNewRowToTheDataGridWithHeaderMstValues();
                }
            }
            // The header product is cleared in every case, so the same selection cannot be added
            // twice by accident.
            _headerData.Product = null;
        }
        #endregion

        #region GetBarcodePurchaseRate
        /// <summary>
        /// Replaces the Rate of each barcode-tracked grid line with the purchase rate returned by
        /// one stored-procedure call for the header storage bin. Errors are not caught here and
        /// pass to the caller.
        /// </summary>
        public void GetBarcodePurchaseRate()
        {
            Int32 cnt = 0;
            XElement xEleSending = new XElement("Barcode", new XAttribute("StorageBin", _headerData.StorageBin.Id));
            foreach (InterBranchBodyData invt in _bodyDataSource)
            {
                cnt = cnt + 1;
                // The counter skips the last row, so the trailing empty entry row is never sent or
                // updated.
                if (cnt < _bodyDataSource.Count)
                {
                    MasterPropertiesHelper mstPropsHelper3 = new MasterPropertiesHelper();
                    MstBaseUnitData mstBaseUnitData = mstPropsHelper3.GetMstBaseUnitDataByGivenId(invt.Product.Id);
                    // Only lines that have a barcode and whose product passes the barcode-type
                    // check are sent; two lines with the same barcode add two request elements.
                    if (!string.IsNullOrEmpty(invt.LineInfo) && bvh.ValidationForAllBarcodeTypes(mstBaseUnitData.IsSerialNoProduct))
                    {
                        XElement xele1 = new XElement("BarcodeData", new XAttribute("Barcode", invt.LineInfo), new XAttribute("ProductId", invt.Product.Id));
                        xEleSending.Add(xele1);
                    }
                }
            }
            if (xEleSending.HasElements)
            {
                DataConnHelper dc = new DataConnHelper();
                // The request goes out only when at least one line qualified; an empty result
                // string leaves every rate unchanged.
                string strResult = dc.GetResultFromDataBase(LandevelEnums.SPName.PGetBarcodePurchaseAndSalesRate.ToString(), xEleSending, LandevelEnums.TransType.BAR.ToString());
                if (!string.IsNullOrEmpty(strResult))
                {
                    XElement xEleResult = XElement.Parse(strResult);
                    if (xEleResult != null && xEleResult.HasElements)
                    {
                        // The second pass repeats the first pass's row and product checks, so only
                        // the lines that were sent can receive a rate.
                        cnt = 0;
                        foreach (InterBranchBodyData invt in _bodyDataSource)
                        {
                            cnt = cnt + 1;
                            if (cnt < _bodyDataSource.Count)
                            {
                                MasterPropertiesHelper mstPropsHelper4 = new MasterPropertiesHelper();
                                MstBaseUnitData mstBaseUnitData = mstPropsHelper4.GetMstBaseUnitDataByGivenId(invt.Product.Id);
                                if (!string.IsNullOrEmpty(invt.LineInfo) && bvh.ValidationForAllBarcodeTypes(mstBaseUnitData.IsSerialNoProduct))
                                {
                                    // Result elements are matched to a line by exact,
                                    // case-sensitive barcode text; a result element without a
                                    // Barcode attribute throws here.
                                    var chk = from x in xEleResult.Elements() where x.Attribute("Barcode").Value.Equals(invt.LineInfo) select x;
                                    List<XElement> lstchk = chk.ToList();
                                    if (lstchk != null && lstchk.Count > 0)
                                    {
                                        foreach (XElement xele in lstchk)
                                        {
                                            if (xele.Attribute("ProductId") != null)
                                            {
                                                // The product id must also match. If several result
                                                // elements pass, each overwrites Rate in turn, so
                                                // the last one wins; a matching element without
                                                // PRate throws.
                                                if (xele.Attribute("ProductId").Value.Equals(invt.Product.Id.ToString()))
                                                {
                                                    invt.Rate = Convert.ToDecimal(xele.Attribute("PRate").Value);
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
        #endregion
    }
}
