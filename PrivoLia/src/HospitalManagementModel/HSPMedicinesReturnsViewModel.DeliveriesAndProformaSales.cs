/*
 * Builds the XML fragments that make up a saved medicines-returns voucher: document attachments,
 * per-row multi-currency values, pending and pending set-off records, paired stock ledger rows and
 * accounting barcodes. It builds them from the view model's header, body rows and footer. It also
 * loads an edited voucher's XML back into that same state. Every fragment is stamped with the
 * shared _menuItemId and _transId, and the pending builders advance the shared _pendingId counter.
 * Attachment paths are written relative to the application base directory and made absolute again
 * on load, so the two directions must agree on that prefix.
 */
using PrivoLia.TransactionsModel;
using TalleTor;
using TalleTor.DataModel;
using TalleTor.Helpers;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.IO;
using System.Linq;
using System.Xml.Linq;
using PendingType = TalleTor.LandevelEnums.PendingType;

namespace PrivoLia.HospitalManagementModel
{
    public partial class HSPMedicinesReturnsViewModel
    {
        #region VoucherData XElement

        /// <summary>
        /// Returns an empty VoucherDocuments element unless at least one of the three attachment
        /// paths is set; otherwise the element holds a single VoucherDocumentsData child.
        /// </summary>
        public XElement GetDocumentAttachmentsDataXElement()
        {
            XElement documentsXEle = new XElement("VoucherDocuments");
            // The condition reduces to "path 1, 2 or 3 is non-empty": the negated AND covers paths
            // 1 and 2, and the OR adds path 3.
            if (!(string.IsNullOrEmpty(_documentAttachmentsData.DocumentPath1) && string.IsNullOrEmpty(_documentAttachmentsData.DocumentPath2)) || !string.IsNullOrEmpty(_documentAttachmentsData.DocumentPath3))
            {
                // Each stored path is assumed to begin with this base directory. Its first
                // filepath.Length characters are cut off, so the saved value is relative. If a
                // path is shorter than the base directory, Remove throws.
                string filepath = AppDomain.CurrentDomain.BaseDirectory;
                string imagePath1 = string.Empty;
                if (!string.IsNullOrEmpty(_documentAttachmentsData.DocumentPath1))
                {
                    // Example: base "C:\App\" (7 characters) and path "C:\App\Documents\a.jpg"
                    // give "Documents\a.jpg". DocumentAttachmentFillingProcess later prepends the
                    // base directory again to rebuild the absolute path.
                    imagePath1 = _documentAttachmentsData.DocumentPath1.Remove(0, filepath.Length);
                }
                string imagePath2 = string.Empty;
                if (!string.IsNullOrEmpty(_documentAttachmentsData.DocumentPath2))
                {
                    imagePath2 = _documentAttachmentsData.DocumentPath2.Remove(0, filepath.Length);
                }
                string imagePath3 = string.Empty;
                if (!string.IsNullOrEmpty(_documentAttachmentsData.DocumentPath3))
                {
                    imagePath3 = _documentAttachmentsData.DocumentPath3.Remove(0, filepath.Length);
                }

                // The three DocumentPhoto attributes are always written as empty strings, so only
                // the relative paths carry data. Paths that were not set are written as empty
                // attributes rather than left out.
                XElement documentsDataXEle = new XElement("VoucherDocumentsData",
                                        new XAttribute("MenuItemId", _menuItemId),
                                        new XAttribute("TransId", _transId),
                                        new XAttribute("DocumentPath1", imagePath1),
                                        new XAttribute("DocumentPhoto1", ""),
                                        new XAttribute("DocumentPath2", imagePath2),
                                        new XAttribute("DocumentPhoto2", ""),
                                        new XAttribute("DocumentPath3", imagePath3),
                                        new XAttribute("DocumentPhoto3", ""));

                documentsXEle.Add(documentsDataXEle);
            }

            return documentsXEle;
        }
        /// <summary>
        /// Emits one MultiCurrencyBodyData element per body row with a positive Qty, carrying that
        /// row's company-currency amounts. RNo counts only those positive-quantity rows, not grid
        /// positions.
        /// </summary>
        public XElement GetMultiCurrencyBodyDataXElementForSRAgainstInvoice()
        {
            XElement exchangeRatesXele = new XElement("MultiCurrencyBody");
            int lineNo = 0;

            foreach (HSPMedicinesReturnsNewBodyData bdata in this._bodyDataSource)
            {
                // Rows with zero or negative Qty are skipped without advancing lineNo, so RNo
                // stays consecutive among the emitted rows.
                if (bdata.Qty > 0)
                {
                    lineNo++;

                    // Compares the positive-row counter with the total row count. If every row has
                    // Qty > 0, the last one is dropped: for three rows, RNo 1 and 2 are written,
                    // and 3 fails 3 < 3. For quantities [5, 0, 2], rows one and three are written
                    // as RNo 1 and 2.
                    if (lineNo < this._bodyDataSource.Count)
                    {
                        XElement exchangeRateDataXelement = new XElement("MultiCurrencyBodyData",
                                                                        new XAttribute("MenuItemId", _menuItemId),
                                                                        new XAttribute("TransId", _transId),
                                                                        new XAttribute("RNo", lineNo),
                                                                        new XAttribute("GrossMinusDiscInCC", bdata.GMDInCC),
                                                                        new XAttribute("AssValInCC", bdata.AssValInCC),
                                                                        new XAttribute("GrossInCC", bdata.GrossInCC),
                                                                        new XAttribute("DiscInCC", bdata.DiscInCC),
                                                                        new XAttribute("VATInCC", bdata.VATInCC),
                                                                        new XAttribute("NetInCC", bdata.NetInCC));

                        exchangeRatesXele.Add(exchangeRateDataXelement);
                    }
                }
            }

            return exchangeRatesXele;
        }
        /// <summary>
        /// Builds a single pending record of type MovingForTripSheet for the whole voucher. It is
        /// keyed on the header branch and executive, its value is the footer Qty, and its target is
        /// the header transit bin.
        /// </summary>
        public XElement GetPendingDataXElementForTripSheet()
        {
            XElement pendingDatasXele = new XElement("Pending");

            // _pendingId is a shared counter advanced before use, so every call consumes a new id.
            // Calling this twice, or together with the load-sheet builder, yields different
            // PendingId values depending on call order.
            _pendingId++;

            // PendingItemId is 0 and RNo is fixed at 1 because the record covers the voucher total
            // rather than any single product row.
            XElement pendingDataXele = new XElement("PendingData",
                                            new XAttribute("MenuItemId", this._menuItemId),
                                            new XAttribute("TransId", _transId),
                                            new XAttribute("PendingId", _pendingId),
                                            new XAttribute("RNo", 1),
                                            new XAttribute("PendingTypeId", Convert.ToInt32(PendingType.MovingForTripSheet)),
                                            new XAttribute("PendingBranchId", _headerData.Branch.Id),
                                            new XAttribute("PendingBaseId", _headerData.Executive.Id),
                                            new XAttribute("PendingItemId", 0),
                                            new XAttribute("PendingValue", _footerData.Qty),
                                            new XAttribute("PendingToBranchId", _headerData.TransitBin.Id));

            pendingDatasXele.Add(pendingDataXele);

            return pendingDatasXele;
        }
        /// <summary>
        /// Builds the single MovingForLoadSheet pending record. Its target is the header storage
        /// bin, and its value is the base-unit quantity of the selected rows only.
        /// </summary>
        public XElement GetPendingDataXElementForLoadSheet()
        {
            XElement pendingDatasXele = new XElement("Pending");

            // Shares the same _pendingId counter as the trip-sheet builder, so the order of calls
            // decides which record gets which id.
            _pendingId++;

            // Only rows with Select equal to 1 count. With nothing selected, the list is empty and
            // Sum gives a PendingValue of 0, but the record is still written.
            var list = this._bodyDataSource.Where(x => x.Select.Equals(1)).ToList();

            XElement pendingDataXele = new XElement("PendingData",
                                                           new XAttribute("MenuItemId", this._menuItemId),
                                                           new XAttribute("TransId", _transId),
                                                           new XAttribute("PendingId", _pendingId),
                                                           new XAttribute("RNo", 1),
                                                           new XAttribute("PendingTypeId", Convert.ToInt32(PendingType.MovingForLoadSheet)),
                                                           new XAttribute("PendingBranchId", _headerData.Branch.Id),
                                                           new XAttribute("PendingBaseId", _headerData.Executive.Id),
                                                           new XAttribute("PendingItemId", 0),
                                                           new XAttribute("PendingValue", list.Sum(x => (x.QtyInBase))),
                                                           new XAttribute("PendingToBranchId", _headerData.StorageBin.Id));

            pendingDatasXele.Add(pendingDataXele);

            return pendingDatasXele;
        }
        /// <summary>
        /// Emits a set-off line for each selected row that came from an earlier pending entry. Each
        /// line consumes that row's own PendingId by the row's QtyInBase.
        /// </summary>
        public XElement GetPendingSetoffDataXElementForLoadSheet()
        {
            XElement pendingSetOffDatasXele = new XElement("PendingSetoff");

            int lineNo = 0;

            foreach (HSPMedicinesReturnsNewBodyData bdata in _bodyDataSource)
            {
                // A row qualifies only when all of these hold: it is selected, it has a positive
                // PendingTypeId other than the trip-sheet and load-sheet types this voucher raises
                // itself, and it has a positive base quantity. Rows with PendingTypeId 0 have no
                // earlier pending entry to set off.
                if (bdata.Select == 1 && (bdata.PendingTypeId > 0 && !bdata.PendingTypeId.Equals(Convert.ToInt32(PendingType.MovingForTripSheet)) && !bdata.PendingTypeId.Equals(Convert.ToInt32(PendingType.MovingForLoadSheet))) && bdata.QtyInBase > 0)
                {
                    // lineNo advances only for qualifying rows, so RNo runs 1, 2, 3 over the
                    // written set-off lines regardless of row positions.
                    lineNo++;

                    XElement pendingSetoffDataXele = new XElement("PendingSetoffData",
                                                              new XAttribute("PendingId", bdata.PendingId),
                                                              new XAttribute("MenuItemId", _menuItemId),
                                                              new XAttribute("TransId", _transId),
                                                              new XAttribute("RNo", lineNo),
                                                              new XAttribute("PendingSetoffValue", bdata.QtyInBase));
                    pendingSetOffDatasXele.Add(pendingSetoffDataXele);
                }
            }
            return pendingSetOffDatasXele;
        }

        /// <summary>
        /// Writes two stock ledger entries per body row, sharing the same RNo, to record the row's
        /// base quantity against two bins. The first entry uses the storage bin and the second uses
        /// the transit bin.
        /// </summary>
        public XElement GetStockLedgerDataXElementRowWiseForTripSheet()
        {
            XElement stockDatasXele = new XElement("StockLedger");

            int lineNo = 0;
            foreach (HSPMedicinesReturnsNewBodyData bdata in this._bodyDataSource)
            {
                // The guard lineNo < Count - 1 lets every row through except the last. Three rows
                // give RNo 1 and 2 only; one row or an empty list gives no entries, since 0 < 0
                // and 0 < -1 are false.
                if (lineNo < this._bodyDataSource.Count - 1)
                {
                    lineNo++;

                    VoucherDataHelper vdh = new VoucherDataHelper();
                    // Here QtyInBase goes in the tenth argument with the storage bin. The paired
                    // call below puts it in the eighth argument with the transit bin, so the two
                    // entries carry the quantity in different positions.
                    XElement negativeXele = vdh.GetStockLedgerDataXElement(
                                                                            _menuItemId,
                                                                            _transId,
                                                                            lineNo,
                                                                            _headerData.DateAsString,
                                                                            _headerData.Branch.Id,
                                                                            _headerData.Location.Id,
                                                                            bdata.Product.Id,
                                                                            0,
                                                                            0,
                                                                            bdata.QtyInBase,
                                                                            0,
                                                                            0,
                                                                            0,
                                                                            _headerData.StorageBin.Id,
                                                                            0, string.Empty, 0);
                    stockDatasXele.Add(negativeXele);

                    VoucherDataHelper vdh1 = new VoucherDataHelper();
                    // Same date, branch, location, product and RNo as the entry above. Only the
                    // quantity's argument position and the bin differ, which keeps the pair
                    // matched on one line number.
                    XElement positiveXele = vdh1.GetStockLedgerDataXElement(
                                                                            _menuItemId,
                                                                            _transId,
                                                                            lineNo,
                                                                            _headerData.DateAsString,
                                                                            _headerData.Branch.Id,
                                                                            _headerData.Location.Id,
                                                                            bdata.Product.Id,
                                                                            bdata.QtyInBase,
                                                                            0,
                                                                            0,
                                                                            0,
                                                                            0,
                                                                            0,
                                                                            _headerData.TransitBin.Id,
                                                                            0, string.Empty, 0);
                    stockDatasXele.Add(positiveXele);

                }
            }
            return stockDatasXele;
        }

        #endregion

        
        /// <summary>
        /// Emits one AccountingBarcodes element per body row that carries a LineInfo value and
        /// passes the barcode check for its product. LineInfo is passed as the barcode value and
        /// the row's own Qty as the quantity.
        /// </summary>
        public XElement GetProductsBarcodeSalesDataXElementRowWiseForDeliveries()
        {
            VoucherDataHelper vdh = new VoucherDataHelper();
            XElement barcodeXelementsXele = new XElement("AccountingBarcodes");

            // lineIndex is the 1-based position of the row in the body. lineNo counts only the
            // barcode elements actually written, so the two differ once a row is skipped.
            int lineIndex = 0;
            int lineNo = 0;

            foreach (HSPMedicinesReturnsNewBodyData bdata in this._bodyDataSource)
            {
                // lineIndex equals the number of rows already visited, which is always below Count
                // inside this loop, so this guard passes for every row.
                if (lineIndex < this._bodyDataSource.Count)
                {
                    lineIndex++;

                    //Get Product Transaction Related Enable Status
                    MasterPropertiesHelper mph = new MasterPropertiesHelper();
                    // A fresh helper and master-data lookup are made for every row. The result's
                    // IsSerialNoProduct flag feeds the bvh check that decides whether the row gets
                    // a barcode entry.
                    MstBaseUnitData bioData = mph.GetMstBaseUnitDataByGivenId(bdata.Product.Id);


                    // Both conditions must hold. A row with empty LineInfo is skipped even if the
                    // product passes the check, and vice versa.
                    if (!string.IsNullOrEmpty(bdata.LineInfo) && this.bvh.ValidationForAllBarcodeTypes(bioData.IsSerialNoProduct))
                    {
                        lineNo++;
                        XElement barcodesXEle = vdh.GetAccountingBarcodesXelementData(
                                                                                this._menuItemId,
                                                                                this._transId,
                                                                                lineNo,
                                                                                lineIndex,
                                                                                this._headerData.Branch.Id,
                                                                                this._headerData.Location.Id,
                                                                                this._headerData.StorageBin.Id,
                                                                                bdata.LineInfo,
                                                                                bdata.Product.Id,
                                                                                bdata.Color.Id,
                                                                                bdata.Size.Id,
                                                                                bdata.Brand.Id,
                                                                                bdata.Category.Id,
                                                                                bdata.SubCategory.Id,
                                                                                0,
                                                                                0,
                                                                                bdata.Qty,
                                                                                bdata.Rate,
                                                                                bdata.ConsignmentNo,
                                                                                bdata.PartNo2,
                                                                                bdata.PRate,
                                                                                bdata.RatioWithVAT,
                                                                                bdata.RatioWithoutVAT,
                                                                                bdata.SalesRate,
                                                                                bdata.CurrencyId,
                                                                                bdata.ExchangeRate,
                                                                                bdata.ExpiryDateAsString,
                                                                                bdata.MRP,
                                                                                bdata.Type.Id,
                                                                                bdata.SubType.Id,
                                                                                bdata.Style.Id,
                                                                                bdata.Variant.Id,
                                                                                bdata.MarginPercentage,
                                                                                bdata.SaleDiscPercentage,
                                                                                bdata.Rack.Id,
                                                                                bdata.StyleNo,
                                                                                bdata.UPLUG,
                                                                                0,
                                                                                0);
                        barcodeXelementsXele.Add(barcodesXEle);
                    }
                }

            }

            return barcodeXelementsXele;
        }
        /// <summary>
        /// Writes one barcode element per serial number in each row's RMADataSource, rather than
        /// one per row. Rows of type MovingForDelivery are left out entirely.
        /// </summary>
        public XElement GetProductsBarcodeSalesDataXElementRowWiseForMultiBarcodesInDeliveries()
        {
            VoucherDataHelper vdh = new VoucherDataHelper();
            XElement barcodeXelementsXele = new XElement("AccountingBarcodes");

            int lineIndex = 0;
            int lineNo = 0;
            foreach (HSPMedicinesReturnsNewBodyData bdata in this._bodyDataSource)
            {

                if (lineIndex < this._bodyDataSource.Count)
                {
                    lineIndex++;
                    // Rows whose PendingTypeId is MovingForDelivery produce no barcode elements
                    // here, but they still advance lineIndex, so later rows keep their true
                    // positions.
                    if (!(bdata.PendingTypeId == Convert.ToInt32(PendingType.MovingForDelivery)))
                    {
                        //Get Product Transaction Related Enable Status
                        MasterPropertiesHelper mph = new MasterPropertiesHelper();
                        MstBaseUnitData bioData = mph.GetMstBaseUnitDataByGivenId(bdata.Product.Id);

                        if (this.bvh.ValidationForAllBarcodeTypes(bioData.IsSerialNoProduct))
                        {
                            // A row with a null or empty RMADataSource writes nothing, even if its
                            // product passes the barcode check.
                            if (bdata.RMADataSource != null && bdata.RMADataSource.Count > 0)
                            {
                                decimal qty;
                                qty = 0;
                                // When IsUnique is 1, each serial entry carries a quantity of 1.
                                // Otherwise each entry repeats the row's full Qty: a row of Qty 3
                                // with three serials writes three elements of Qty 3 each, versus
                                // three of Qty 1 when unique.
                                if (bdata.IsUnique.Equals(1))
                                {
                                    qty = 1;
                                }
                                else
                                    qty = bdata.Qty;

                                // lineNo runs across all serials of all rows, while lineIndex
                                // stays at the row's position. Several elements can therefore
                                // share one lineIndex, with distinct lineNo values.
                                foreach (RMAData item in bdata.RMADataSource)
                                {
                                    lineNo++;
                                    XElement barcodesXEle = vdh.GetAccountingBarcodesXelementData(
                                                                                           this._menuItemId,
                                                                                            this._transId,
                                                                                            lineNo,
                                                                                            lineIndex,
                                                                                            this._headerData.Branch.Id,
                                                                                            this._headerData.Location.Id,
                                                                                            this._headerData.StorageBin.Id,
                                                                                            item.SerialNo,
                                                                                            bdata.Product.Id,
                                                                                            bdata.Color.Id,
                                                                                            bdata.Size.Id,
                                                                                            bdata.Brand.Id,
                                                                                            bdata.Category.Id,
                                                                                            bdata.SubCategory.Id,
                                                                                            0,
                                                                                            0,
                                                                                            qty,
                                                                                            bdata.Rate,
                                                                                            bdata.ConsignmentNo,
                                                                                            bdata.PartNo2,
                                                                                            bdata.PRate,
                                                                                            bdata.RatioWithVAT,
                                                                                            bdata.RatioWithoutVAT,
                                                                                            bdata.SalesRate,
                                                                                            bdata.CurrencyId,
                                                                                            bdata.ExchangeRate,
                                                                                            bdata.ExpiryDateAsString,
                                                                                            bdata.MRP,
                                                                                            bdata.Type.Id,
                                                                                            bdata.SubType.Id,
                                                                                            bdata.Style.Id,
                                                                                            bdata.Variant.Id,
                                                                                            bdata.MarginPercentage,
                                                                                            bdata.SaleDiscPercentage,
                                                                                            bdata.Rack.Id,
                                                                                            bdata.StyleNo,
                                                                                            bdata.UPLUG,
                                                                                            0,
                                                                                            0);
                                    barcodeXelementsXele.Add(barcodesXEle);
                                }
                            }
                        }
                    }
                }

            }

            return barcodeXelementsXele;
        }
        /// <summary>
        /// Import variant of the per-row barcode builder. It walks the caller's filterList instead
        /// of the body, has no position guard, and writes zeros for Type, SubType, Style, Variant,
        /// margin percentage and sale discount percentage.
        /// </summary>
        public XElement GetProductsBarcodeSalesDataXElementRowWiseForDeliveriesImport(List<HSPMedicinesReturnsNewBodyData> filterList)
        {
            VoucherDataHelper vdh = new VoucherDataHelper();
            XElement barcodeXelementsXele = new XElement("AccountingBarcodes");

            int lineIndex = 0;
            int lineNo = 0;

            foreach (HSPMedicinesReturnsNewBodyData bdata in filterList)
            {
                // lineIndex is the position within filterList, not within the body grid, so the
                // same row can get a different index here than in the non-import builder.
                lineIndex++;

                //Get Product Transaction Related Enable Status
                MasterPropertiesHelper mph = new MasterPropertiesHelper();
                MstBaseUnitData bioData = mph.GetMstBaseUnitDataByGivenId(bdata.Product.Id);

                // Same gate as the non-import version: a row needs a LineInfo value and must pass
                // the bvh check on its product's IsSerialNoProduct flag.
                if (!string.IsNullOrEmpty(bdata.LineInfo) && this.bvh.ValidationForAllBarcodeTypes(bioData.IsSerialNoProduct))
                {
                    lineNo++;
                    XElement barcodesXEle = vdh.GetAccountingBarcodesXelementData(
                                                                            this._menuItemId,
                                                                            this._transId,
                                                                            lineNo,
                                                                            lineIndex,
                                                                             this._headerData.Branch.Id,
                                                                             this._headerData.Location.Id,
                                                                             this._headerData.StorageBin.Id,
                                                                            bdata.LineInfo,
                                                                            bdata.Product.Id,
                                                                            bdata.Color.Id,
                                                                            bdata.Size.Id,
                                                                            bdata.Brand.Id,
                                                                             bdata.Category.Id,
                                                                             bdata.SubCategory.Id,
                                                                            0,
                                                                            0,
                                                                            bdata.Qty,
                                                                            bdata.Rate,
                                                                            bdata.ConsignmentNo,
                                                                            bdata.PartNo2,
                                                                            bdata.PRate,
                                                                            bdata.RatioWithVAT,
                                                                            bdata.RatioWithoutVAT,
                                                                            bdata.SalesRate,
                                                                            bdata.CurrencyId,
                                                                            bdata.ExchangeRate,
                                                                            bdata.ExpiryDateAsString,
                                                                            bdata.MRP,
                                                                            0,
                                                                            0,
                                                                            0,
                                                                            0,
                                                                            0,
                                                                            0,
                                                                            bdata.Rack.Id,
                                                                            bdata.StyleNo,
                                                                            bdata.UPLUG,
                                                                            0,
                                                                            0);
                    barcodeXelementsXele.Add(barcodesXEle);
                }

            }

            return barcodeXelementsXele;
        }
        /// <summary>
        /// Import counterpart of the serial-number builder. It works from filterList and, unlike
        /// the body version, does not exclude MovingForDelivery rows, so every listed row with
        /// serials and a passing check is written.
        /// </summary>
        public XElement GetProductsBarcodeSalesDataXElementRowWiseForMultiBarcodesImportSaveInDeliveries(List<HSPMedicinesReturnsNewBodyData> filterList)
        {
            VoucherDataHelper vdh = new VoucherDataHelper();
            XElement barcodeXelementsXele = new XElement("AccountingBarcodes");

            int lineIndex = 0;
            int lineNo = 0;
            foreach (HSPMedicinesReturnsNewBodyData bdata in filterList)
            {

                // lineIndex counts rows already visited in filterList, so this comparison is true
                // on every iteration.
                if (lineIndex < filterList.Count)
                {
                    lineIndex++;
                    //Get Product Transaction Related Enable Status
                    MasterPropertiesHelper mph = new MasterPropertiesHelper();
                    MstBaseUnitData bioData = mph.GetMstBaseUnitDataByGivenId(bdata.Product.Id);

                    if (this.bvh.ValidationForAllBarcodeTypes(bioData.IsSerialNoProduct))
                    {
                        if (bdata.RMADataSource != null && bdata.RMADataSource.Count > 0)
                        {
                            decimal qty;
                            qty = 0;
                            // The same quantity rule as the body version: 1 per serial for unique
                            // rows, otherwise the row's full Qty repeated on every serial entry.
                            if (bdata.IsUnique.Equals(1))
                            {
                                qty = 1;
                            }
                            else
                                qty = bdata.Qty;
                            // One element per RMAData item, each with the next lineNo and the
                            // item's SerialNo as the barcode value.
                            foreach (RMAData item in bdata.RMADataSource)
                            {
                                lineNo++;
                                XElement barcodesXEle = vdh.GetAccountingBarcodesXelementData(
                                                                                        this._menuItemId,
                                                                                        this._transId,
                                                                                        lineNo,
                                                                                        lineIndex,
                                                                                        this._headerData.Branch.Id,
                                                                                        this._headerData.Location.Id,
                                                                                        this._headerData.StorageBin.Id,
                                                                                        item.SerialNo,
                                                                                        bdata.Product.Id,
                                                                                        bdata.Color.Id,
                                                                                        bdata.Size.Id,
                                                                                        bdata.Brand.Id,
                                                                                        bdata.Category.Id,
                                                                                        bdata.SubCategory.Id,
                                                                                        0,
                                                                                        0,
                                                                                        qty,
                                                                                        bdata.Rate,
                                                                                        bdata.ConsignmentNo,
                                                                                        bdata.PartNo2,
                                                                                        bdata.PRate,
                                                                                        bdata.RatioWithVAT,
                                                                                        bdata.RatioWithoutVAT,
                                                                                        bdata.SalesRate,
                                                                                        bdata.CurrencyId,
                                                                                        bdata.ExchangeRate,
                                                                                        bdata.ExpiryDateAsString,
                                                                                        bdata.MRP,
                                                                                        bdata.Type.Id,
                                                                                        bdata.SubType.Id,
                                                                                        bdata.Style.Id,
                                                                                        bdata.Variant.Id,
                                                                                        bdata.MarginPercentage,
                                                                                        bdata.SaleDiscPercentage,
                                                                                        bdata.Rack.Id,
                                                                                        bdata.StyleNo,
                                                                                        bdata.UPLUG,
                                                                                        0,
                                                                                        0);
                                barcodeXelementsXele.Add(barcodesXEle);
                            }


                        }
                    }
                }
            }
            return barcodeXelementsXele;
        }

        #region Process Full Fill For Server

        /// <summary>
        /// Entry point for loading an edited voucher. It hands all three arguments straight to
        /// FillingValuesForServerForProformaSales.
        /// </summary>
        public void FillValuesOfTheTransactionForTheEditedVoucherNoForProformaSales(XElement editedDataXEle, bool requiredClear, bool editMode)
        {
            this.FillingValuesForServerForProformaSales(editedDataXEle, requiredClear, editMode);
        }

        /// <summary>
        /// Walks each voucher child of the root and dispatches each of its sections by element name
        /// to the matching filling method. Most sections are followed by a summary refresh, and
        /// names not listed here are ignored. Names are compared as plain strings, so a namespaced
        /// element would not match.
        /// </summary>
        public void FillingValuesForServerForProformaSales(XElement editedDataXEle, bool requiredClear, bool editMode)
        {
            foreach (XElement voucherXEle in editedDataXEle.Elements())
            {
                // Reset for each voucher to an empty Data element. A voucher without an
                // AcceptedRejectedInfo section, or loaded with requiredClear false, gives the body
                // filling this empty element.
                XElement accAckRejInfoXEle = new XElement("Data");

                foreach (XElement transactionEle in voucherXEle.Elements())
                {
                    if (transactionEle.Name.ToString() == "Header")
                    {
                        // Header, Collections and AcceptedRejectedInfo are loaded only when
                        // requiredClear is true. The remaining sections are loaded in both cases.
                        if (requiredClear)
                        {
                            HeaderFillingValues(transactionEle, editMode);
                        }
                    }
                    if (transactionEle.Name.ToString() == "Collections")
                    {
                        if (requiredClear)
                        {
                            CollectionsFillingValues(transactionEle, editMode);
                        }
                    }
                    if (transactionEle.Name.ToString() == "AcceptedRejectedInfo")
                    {
                        if (requiredClear)
                        {
                            AcceptedRejectedInfoFillingValues(transactionEle, editMode);

                            // The captured section is only visible to Products if it appears
                            // before Products in the XML. Sections are processed in document
                            // order, and a later AcceptedRejectedInfo arrives too late for the
                            // body.
                            accAckRejInfoXEle = transactionEle;
                        }
                    }
                    else if (transactionEle.Name.ToString() == "Products")
                    {
                        // requiredClear is passed on so the body filling can decide for itself
                        // whether to replace existing rows. PendingType.None is passed, and the
                        // footer totals are recalculated right after.
                        this.BodyFillingValuesForProformaSales(transactionEle, accAckRejInfoXEle, requiredClear, PendingType.None);
                        this.UpdateFooterData();
                    }
                    else if (transactionEle.Name.ToString() == "ChargesDeductions")
                    {
                        ChargesDeductionsFillingValues(transactionEle);
                        // The charges summary is recalculated only after all charge rows are
                        // filled, so it reflects the loaded values.
                        this.UpdateChargedDeductionsSummary();
                    }
                    else if (transactionEle.Name.ToString() == "Summary")
                    {
                        SummaryFillingValues(transactionEle);
                    }
                    else if (transactionEle.Name.ToString() == "Accounts")
                    {
                        this.PaymentsDataFillingProcess(transactionEle);
                        this.UpdatePaymentsSummary();
                    }
                    else if (transactionEle.Name.ToString() == "BillsAdjusment")
                    {
                        this.BillsAdjustmentFillingValues(transactionEle);
                        this.UpdateBillsAdjustmentsSummary();
                    }
                    else if (transactionEle.Name.ToString() == "VoucherDocuments")
                    {
                        // Clearing first matters because the filling below only overwrites paths
                        // whose attributes are non-empty. Without the clear, attachments from a
                        // previously loaded voucher would survive.
                        this.DocumentAttachmentClearProcess();
                        this.DocumentAttachmentFillingProcess(transactionEle);
                    }
                }
            }
        }

        /// <summary>
        /// Restores attachment paths from saved VoucherDocumentsData children. For each non-empty
        /// path attribute, the value is stored twice: DocumentPath gets the base directory
        /// prepended, and DocPath is trimmed to the file part. Each child must carry all three
        /// DocumentPath attributes, since a missing one makes .Value fail on null.
        /// </summary>
        public void DocumentAttachmentFillingProcess(XElement XEle)
        {
            foreach (XElement bodyDataXEle in XEle.Elements())
            {
                string filepath = AppDomain.CurrentDomain.BaseDirectory;
                DirectoryInfo source = new DirectoryInfo(filepath);
                // Creates the application base directory if it is missing before any path under it
                // is built.
                if (!source.Exists)
                    source.Create();

                // Empty attributes are skipped, so a path that was not saved keeps its current
                // value. With several children, a later non-empty value overwrites an earlier one.
                if (!string.IsNullOrEmpty(bodyDataXEle.Attribute("DocumentPath1").Value))
                {
                    this._documentAttachmentsData.DocPath1 = bodyDataXEle.Attribute("DocumentPath1").Value;
                    // "Documents\" is 10 characters, so Remove(0, 10) drops exactly that prefix.
                    // For example, "Documents\a.jpg" gives "a.jpg". The cut is always taken from
                    // the start of the string, even if the prefix appears later in it.
                    if (this._documentAttachmentsData.DocPath1.Contains("Documents\\"))
                        this._documentAttachmentsData.DocPath1 = this._documentAttachmentsData.DocPath1.Remove(0, 10);

                    // Prepends the base directory to the stored relative value, undoing the trim
                    // done in GetDocumentAttachmentsDataXElement. For example, "Documents\a.jpg"
                    // becomes "C:\App\Documents\a.jpg" under a base of "C:\App\".
                    this._documentAttachmentsData.DocumentPath1 = filepath + bodyDataXEle.Attribute("DocumentPath1").Value;
                }
                if (!string.IsNullOrEmpty(bodyDataXEle.Attribute("DocumentPath2").Value))
                {
                    this._documentAttachmentsData.DocPath2 = bodyDataXEle.Attribute("DocumentPath2").Value;
                    if (this._documentAttachmentsData.DocPath2.Contains("Documents\\"))
                        this._documentAttachmentsData.DocPath2 = this._documentAttachmentsData.DocPath2.Remove(0, 10);
                    this._documentAttachmentsData.DocumentPath2 = filepath + bodyDataXEle.Attribute("DocumentPath2").Value;
                }
                if (!string.IsNullOrEmpty(bodyDataXEle.Attribute("DocumentPath3").Value))
                {
                    this._documentAttachmentsData.DocPath3 = bodyDataXEle.Attribute("DocumentPath3").Value;
                    if (this._documentAttachmentsData.DocPath3.Contains("Documents\\"))
                        this._documentAttachmentsData.DocPath3 = this._documentAttachmentsData.DocPath3.Remove(0, 10);

                    this._documentAttachmentsData.DocumentPath3 = filepath + bodyDataXEle.Attribute("DocumentPath3").Value;
                }
            }
        }


        /// <summary>
        /// Copies the currency, exchange-rate type and exchange rate from each child element into
        /// the header. With several children, the last one wins.
        /// </summary>
        private void FillingMultiCurrencyHeaderValues(XElement XEle)
        {
            foreach (XElement headerDataXEle in XEle.Elements())
            {
                this._headerData.Currency = lh.GetCommonMstData(headerDataXEle.Attribute("CurrencyId").Value);
                this._headerData.ExchangeRateType = lh.GetCommonMstData(headerDataXEle.Attribute("ExchangeRateTypeId").Value);
                // Convert.ToDecimal on a string parses with the current culture, so the saved rate
                // text must use that culture's decimal separator. A missing attribute fails on
                // null.
                this._headerData.ExchangeRate = Convert.ToDecimal(headerDataXEle.Attribute("ExchangeRate").Value);
            }
        }

        #endregion
    }
}
