/*
 * Builds the XML fragments a sales or delivery voucher is saved with, and fills the view model
 * back from a saved voucher's XML. The builders read the partial class's shared state
 * (_menuItemId, _transId, _headerData, _footerData, _bodyDataSource and _pendingId). Each builder
 * returns one root element whose child rows carry MenuItemId and TransId, and the pending builders
 * also advance _pendingId. Barcode rows are built through VoucherDataHelper, with each product's
 * base-unit master record looked up per row to decide whether the row qualifies. The filling side
 * walks each voucher element's children and dispatches on element name to section fillers,
 * recomputing the matching summary right after each section. It relies on AcceptedRejectedInfo
 * coming before Products so the body filler receives it.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Xml.Linq;
using BrivaVio;
using TalleTor.LandevelEnums;
using TalleTor.DataModel;
using TalleTor.Helpers;

namespace PrivoLia.TransactionsModel
{
    public partial class SalesInvoicesViewModel
    {
        #region XML Creation

        /// <summary>
        /// Wraps the header's currency, exchange-rate type and exchange rate in a single
        /// MultiCurrencyHeaderData row. Currency and ExchangeRateType must both be set, since their
        /// Id is read directly.
        /// </summary>
        public XElement GetMultiCurrencyHeaderDataXElement()
        {
            XElement MainXEle = new XElement("MultiCurrencyHeader");

            XElement SubXELe = new XElement("MultiCurrencyHeaderData", new XAttribute("MenuItemId", _menuItemId), //0
                                                            new XAttribute("TransId", _transId), //1
                                                            new XAttribute("CurrencyId", _headerData.Currency.Id), //2
                                                            new XAttribute("ExchangeRateTypeId", _headerData.ExchangeRateType.Id), //3
                                                            new XAttribute("ExchangeRate", _headerData.ExchangeRate) //4
                                                            );
            MainXEle.Add(SubXELe);
            return MainXEle;
        }

        public XElement GetDocumentAttachmentsDataXElement()
        {
            XElement MainXEle = new XElement("VoucherDocuments");

            // When all three paths are null or empty, the VoucherDocuments element is returned
            // with no child row.
            if (!string.IsNullOrEmpty(_documentAttachmentsData.DocumentPath1) ||
                !string.IsNullOrEmpty(_documentAttachmentsData.DocumentPath2) ||
                !string.IsNullOrEmpty(_documentAttachmentsData.DocumentPath3))
            {
                // Stored paths are made relative by cutting off as many leading characters as the
                // application base directory has, so each path is expected to start with that
                // directory. For example, base C:\App\ and C:\App\Documents\a.jpg give
                // Documents\a.jpg. A non-empty path shorter than the base directory makes Remove
                // throw ArgumentOutOfRangeException.
                string filePath = AppDomain.CurrentDomain.BaseDirectory;

                string img1 = string.Empty;
                if (!string.IsNullOrEmpty(_documentAttachmentsData.DocumentPath1))
                {
                    img1 = _documentAttachmentsData.DocumentPath1.Remove(0, filePath.Length);
                }

                string img2 = string.Empty;
                if (!string.IsNullOrEmpty(_documentAttachmentsData.DocumentPath2))
                {
                    img2 = _documentAttachmentsData.DocumentPath2.Remove(0, filePath.Length);
                }

                string img3 = string.Empty;
                if (!string.IsNullOrEmpty(_documentAttachmentsData.DocumentPath3))
                {
                    img3 = _documentAttachmentsData.DocumentPath3.Remove(0, filePath.Length);
                }

                // Empty paths are still written as empty attributes and the photo attributes are
                // always empty, so every row has the same eight attributes.
                // DocumentAttachmentFillingProcess reads the three path attributes back.
                XElement SubXELe = new XElement("VoucherDocumentsData", new XAttribute("MenuItemId", _menuItemId), //0
                                                new XAttribute("TransId", _transId), //1
                                                new XAttribute("DocumentPath1", img1),
                                                new XAttribute("DocumentPhoto1", ""),
                                                new XAttribute("DocumentPath2", img2),
                                                new XAttribute("DocumentPhoto2", ""),
                                                new XAttribute("DocumentPath3", img3),
                                                new XAttribute("DocumentPhoto3", "")
                                                );

                MainXEle.Add(SubXELe);
            }

            return MainXEle;
        }

        /// <summary>
        /// Writes one row of currency-converted amounts per body row with positive Qty. The rows
        /// are numbered consecutively from 1, so the numbers skip zero-quantity rows.
        /// </summary>
        public XElement GetMultiCurrencyBodyDataXElementForSRAgainstInvoice()
        {
            XElement MainXEle = new XElement("MultiCurrencyBody");

            int rNo = 0;
            foreach (SalesInvoicesBodyData item in _bodyDataSource)
            {
                if (item.Qty > 0)
                {
                    rNo++;
                    // rNo is incremented before this test, so a qualifying row is written only
                    // while its number stays below the total row count. With three rows all above
                    // zero, rows 1 and 2 are written and the third reaches rNo 3 and is left out.
                    // With one zero-quantity row among three, the other two are both written as 1
                    // and 2.
                    if (rNo < _bodyDataSource.Count)
                    {
                        XElement SubXEle = new XElement("MultiCurrencyBodyData",
                                        new XAttribute("MenuItemId", _menuItemId),//0
                                        new XAttribute("TransId", _transId), //1
                                        new XAttribute("RNo", rNo), //2
                                        new XAttribute("GrossMinusDiscInCC", item.GMDInCC),
                                        new XAttribute("AssValInCC", item.AssValInCC),
                                        new XAttribute("GrossInCC", item.GrossInCC),
                                        new XAttribute("DiscInCC", item.DiscInCC),
                                        new XAttribute("VATInCC", item.VATInCC),
                                        new XAttribute("NetInCC", item.NetInCC)
                                        );

                        MainXEle.Add(SubXEle);
                    }
                }
            }
            return MainXEle;
        }

        /// <summary>
        /// Emits a single pending row for the whole voucher rather than one per product. The footer
        /// Qty is recorded against the executive, with PendingItemId 0 and the transit bin as the
        /// destination.
        /// </summary>
        public XElement GetPendingDataXElementForTripSheet()
        {
            XElement MainXEle = new XElement("Pending");
            // The shared counter is advanced before use, so the row gets the next id after any
            // pending rows already built from this view model. Two calls produce two distinct ids.
            _pendingId += 1;

            XElement SubXEle = new XElement("PendingData", new XAttribute("MenuItemId", _menuItemId),
                                                            new XAttribute("TransId", _transId),
                                                            new XAttribute("PendingId", _pendingId),
                                                            new XAttribute("RNo", 1),
                                                            new XAttribute("PendingTypeId", Convert.ToInt32(PendingType.PendingFromTripSheetWithoutQuantity)),
                                                            new XAttribute("PendingBranchId", _headerData.Branch.Id),
                                                            new XAttribute("PendingBaseId", _headerData.Executive.Id),
                                                            new XAttribute("PendingItemId", 0),
                                                            new XAttribute("PendingValue", _footerData.Qty),
                                                            new XAttribute("PendingToBranchId", _headerData.TransitBin.Id)
                                                            );
            MainXEle.Add(SubXEle);
            return MainXEle;
        }

        /// <summary>
        /// Load-sheet counterpart of the trip-sheet pending row. It uses the
        /// PendingToTripSheetWithOutQuantity type, takes its value from the selected body rows and
        /// sends it to the storage bin.
        /// </summary>
        public XElement GetPendingDataXElementForLoadSheet()
        {
            XElement MainXEle = new XElement("Pending");
            _pendingId += 1;
            // Only rows with Select equal to 1 count, and their base-unit quantities are summed
            // into PendingValue. For example, selected rows with QtyInBase 10 and 2.5 give 12.5;
            // with no selected rows the sum is 0.
            List<SalesInvoicesBodyData> filterList = _bodyDataSource.Where(x => x.Select.Equals(1)).ToList();
            XElement SubXEle = new XElement("PendingData", new XAttribute("MenuItemId", _menuItemId),
                                                           new XAttribute("TransId", _transId),
                                                           new XAttribute("PendingId", _pendingId),
                                                           new XAttribute("RNo", 1),
                                                           new XAttribute("PendingTypeId", Convert.ToInt32(PendingType.PendingToTripSheetWithOutQuantity)),
                                                           new XAttribute("PendingBranchId", _headerData.Branch.Id),
                                                           new XAttribute("PendingBaseId", _headerData.Executive.Id),
                                                           new XAttribute("PendingItemId", 0),
                                                           new XAttribute("PendingValue", filterList.Sum(x => x.QtyInBase)),
                                                           new XAttribute("PendingToBranchId", _headerData.StorageBin.Id)
                                                           );
            MainXEle.Add(SubXEle);
            return MainXEle;
        }

        /// <summary>
        /// Writes one set-off row per selected body row that came from an earlier pending entry.
        /// Each row carries that entry's own PendingId and the body row's base quantity as the
        /// set-off amount.
        /// </summary>
        public XElement GetPendingSetoffDataXElementForLoadSheet()
        {
            XElement MainXEle = new XElement("PendingSetoff");

            int rNo = 0;
            foreach (SalesInvoicesBodyData item in _bodyDataSource)
            {
                if (item.Select == 1)
                {
                    // Rows with no pending origin (PendingTypeId 0 or less), rows tied to either
                    // trip-sheet pending type and rows with no base quantity are skipped. rNo
                    // counts only the rows actually written.
                    if (item.PendingTypeId > 0 && !item.PendingTypeId.Equals(Convert.ToInt32(PendingType.PendingFromTripSheetWithoutQuantity))
                        && !item.PendingTypeId.Equals(Convert.ToInt32(PendingType.PendingToTripSheetWithOutQuantity)) && item.QtyInBase > 0)
                    {
                        rNo++;
                        XElement SubXEle = new XElement("PendingSetoffData",
                                        new XAttribute("PendingId", item.PendingId), //0
                                        new XAttribute("MenuItemId", _menuItemId),//1
                                        new XAttribute("TransId", _transId), //2
                                        new XAttribute("RNo", rNo), //3
                                        new XAttribute("PendingSetoffValue", item.QtyInBase) //4
                                        );

                        MainXEle.Add(SubXEle);
                    }
                }
            }
            return MainXEle;
        }

        /// <summary>
        /// For each body row except the last, writes two stock ledger rows that share the same rNo
        /// and the header date. The first puts QtyInBase in the later quantity argument against the
        /// storage bin. The second puts it in the earlier quantity argument against the transit
        /// bin.
        /// </summary>
        public XElement GetStockLedgerDataXElementRowWiseForTripSheet()
        {
            //Storage Balance
            XElement MainXEle = new XElement("StockLedger");

            int rNo = 0;

            foreach (SalesInvoicesBodyData item in _bodyDataSource)
            {
                // Checked before incrementing, so with four body rows rNo runs 1 to 3 and the
                // fourth row produces nothing. With a single row, no ledger entries are written.
                if (rNo < _bodyDataSource.Count - 1)
                {
                    rNo += 1;

                    // A new VoucherDataHelper is created for each call, and both entries of a row
                    // use the same product, branch and location.
                    XElement SubXEle10 = new VoucherDataHelper().GetStockLedgerDataXElement(_menuItemId, _transId, rNo, _headerData.DateAsString,
                                                                    _headerData.Branch.Id, _headerData.Location.Id, item.Product.Id, decimal.Zero,
                                                                    decimal.Zero, item.QtyInBase, decimal.Zero, 0, 0, _headerData.StorageBin.Id, 0, string.Empty, 0);

                    MainXEle.Add(SubXEle10);

                    XElement SubXEle11 = new VoucherDataHelper().GetStockLedgerDataXElement(_menuItemId, _transId, rNo, _headerData.DateAsString,
                                                                     _headerData.Branch.Id, _headerData.Location.Id, item.Product.Id, item.QtyInBase,
                                                                     decimal.Zero, decimal.Zero, decimal.Zero, 0, 0, _headerData.TransitBin.Id, 0, string.Empty, 0);

                    MainXEle.Add(SubXEle11);
                }
            }

            return MainXEle;
        }

        /// <summary>
        /// Writes one accounting barcode row per body row whose LineInfo is non-empty and whose
        /// product passes the barcode-type check. LineInfo is used as the barcode value.
        /// </summary>
        public XElement GetProductsBarcodeSalesDataXElementRowWiseForDeliveries()
        {
            VoucherDataHelper vh = new VoucherDataHelper();

            XElement MainXEle = new XElement("AccountingBarcodes");

            int TransRow = 0;
            int mRNo = 0;
            foreach (SalesInvoicesBodyData item in _bodyDataSource)
            {
                // TransRow is always below Count when tested, since it rises once per row after
                // the test, so every row passes and TransRow is the row's 1-based position. mRNo
                // counts only rows written. If rows 1 and 3 qualify, they get mRNo 1 and 2 with
                // TransRow 1 and 3.
                if (TransRow < _bodyDataSource.Count)
                {
                    TransRow++;
                    // validation for eliminating  empty bardcode datarow
                    MstBaseUnitData bData = new MasterPropertiesHelper().GetMstBaseUnitDataByGivenId(item.Product.Id);

                    // The base-unit master record is fetched separately for each row by product
                    // Id, and its IsSerialNoProduct flag is what the check receives.
                    if (!string.IsNullOrEmpty(item.LineInfo) && bvh.ValidationForAllBarcodeTypes(bData.IsSerialNoProduct))
                    {
                        mRNo++;
                        // Product attributes, rates, ratios, currency and expiry come from the
                        // body row, while branch, location and storage bin come from the header.
                        XElement SubXEle = vh.GetAccountingBarcodesXelementData(_menuItemId, _transId, mRNo, TransRow,
                            _headerData.Branch.Id, _headerData.Location.Id, _headerData.StorageBin.Id, item.LineInfo, item.Product.Id,
                            item.Color.Id, item.Size.Id, item.Brand.Id, item.Category.Id, item.SubCategory.Id, 0, 0, item.Qty, item.Rate, item.ConsignmentNo,
                            item.PartNo2, item.PRate, item.RatioWithVAT, item.RatioWithoutVAT, item.SalesRate, item.CurrencyId, item.ExchangeRate,
                            item.ExpiryDateAsString, item.MRP, item.Type.Id, item.SubType.Id, item.Style.Id, item.Variant.Id,
                            item.MarginPercentage, item.SaleDiscPercentage, item.Rack.Id, item.StyleNo, item.UPLUG, 0,0);

                        MainXEle.Add(SubXEle);
                    }
                }
                
            }

            return MainXEle;
        }

        /// <summary>
        /// Writes one barcode row per serial number held in a body row's RMADataSource. Rows whose
        /// pending type is PendingFromDeliveryNote and rows without serial data produce nothing.
        /// </summary>
        public XElement GetProductsBarcodeSalesDataXElementRowWiseForMultiBarcodesInDeliveries()
        {
            VoucherDataHelper vh = new VoucherDataHelper();

            XElement MainXEle = new XElement("AccountingBarcodes");
            int TransRow = 0;
            int mRNo = 0;
            foreach (SalesInvoicesBodyData item in _bodyDataSource)
            {
                if (TransRow < _bodyDataSource.Count)
                {
                    TransRow++;
                    // Rows pulled in from a delivery note are skipped here, but TransRow has
                    // already been advanced, so later rows keep their true grid positions.
                    if (item.PendingTypeId != Convert.ToInt32(PendingType.PendingFromDeliveryNote))
                    {
                        // validation for eliminating  empty bardcode datarow
                        MstBaseUnitData bData = new MasterPropertiesHelper().GetMstBaseUnitDataByGivenId(item.Product.Id);

                        if (bvh.ValidationForAllBarcodeTypes(bData.IsSerialNoProduct))
                        {
                            if (item.RMADataSource != null && item.RMADataSource.Count > 0)
                            {
                                // With Qty 5 and two serials, the row yields two barcode rows of
                                // quantity 5 each when IsUnique is not 1, and two rows of quantity
                                // 1 each when it is.
                                decimal Qty = 0;
                                ////If unique barcode then qty = 1 else barcode count.
                                if (item.IsUnique.Equals(1))
                                    Qty = 1;
                                else
                                    Qty = item.Qty;

                                // mRNo keeps counting across all body rows, while every serial of
                                // one body row shares the same TransRow. The serial number
                                // replaces LineInfo as the barcode value.
                                foreach (RMAData rData in item.RMADataSource)
                                {
                                    mRNo++;
                                    XElement SubXEle = vh.GetAccountingBarcodesXelementData(_menuItemId, _transId, mRNo, TransRow,
                                        _headerData.Branch.Id, _headerData.Location.Id, _headerData.StorageBin.Id, rData.SerialNo, item.Product.Id,
                                        item.Color.Id, item.Size.Id, item.Brand.Id, item.Category.Id, item.SubCategory.Id, 0, 0, Qty, item.Rate, item.ConsignmentNo,
                                        item.PartNo2, item.PRate, item.RatioWithVAT, item.RatioWithoutVAT, item.SalesRate, item.CurrencyId, item.ExchangeRate,
                                        item.ExpiryDateAsString, item.MRP, item.Type.Id, item.SubType.Id, item.Style.Id, item.Variant.Id,
                                        item.MarginPercentage, item.SaleDiscPercentage, item.Rack.Id, item.StyleNo, item.UPLUG, 0,0);

                                    MainXEle.Add(SubXEle);
                                }
                            }
                        }
                    }
                }
            }

            return MainXEle;
        }
        /// <summary>
        /// Import counterpart of the per-row barcode writer, working on a caller-supplied list. It
        /// writes zero for type, subtype, style, variant, margin percentage and sale discount
        /// percentage instead of the row's values.
        /// </summary>
        public XElement GetProductsBarcodeSalesDataXElementRowWiseForDeliveriesImport(List<SalesInvoicesBodyData> filterList)
        {
            VoucherDataHelper vh = new VoucherDataHelper();

            XElement MainXEle = new XElement("AccountingBarcodes");

            int TransRow = 0;
            int mRNo = 0;
            foreach (SalesInvoicesBodyData item in filterList)
            {
               
                    // There is no position guard here, so every list item advances TransRow, which
                    // becomes its 1-based position in filterList rather than in the grid.
                    TransRow++;
                    // validation for eliminating  empty bardcode datarow
                 MstBaseUnitData   bData = new MasterPropertiesHelper().GetMstBaseUnitDataByGivenId(item.Product.Id);

                    if (!string.IsNullOrEmpty(item.LineInfo)
                        && bvh.ValidationForAllBarcodeTypes(bData.IsSerialNoProduct))
                    {
                        mRNo++;
                        XElement SubXEle = vh.GetAccountingBarcodesXelementData(_menuItemId, _transId, mRNo, TransRow,
                            _headerData.Branch.Id, _headerData.Location.Id, _headerData.StorageBin.Id, item.LineInfo, item.Product.Id,
                            item.Color.Id, item.Size.Id, item.Brand.Id, item.Category.Id, item.SubCategory.Id, 0, 0, item.Qty, item.Rate, item.ConsignmentNo,
                            item.PartNo2, item.PRate, item.RatioWithVAT, item.RatioWithoutVAT, item.SalesRate, item.CurrencyId, item.ExchangeRate,
                            item.ExpiryDateAsString, item.MRP, 0, 0, 0, 0,
                            0, 0, item.Rack.Id, item.StyleNo, item.UPLUG, 0,0);

                        MainXEle.Add(SubXEle);
                    }
                   
            
            }

            return MainXEle;
        }

        /// <summary>
        /// Serial-number barcode writer over a caller-supplied list. Unlike the grid version, it
        /// has no PendingFromDeliveryNote skip, and it passes the row's type, style and percentage
        /// values through.
        /// </summary>
        public XElement GetProductsBarcodeSalesDataXElementRowWiseForMultiBarcodesImportSaveInDeliveries(List<SalesInvoicesBodyData> filterList)
        {
            VoucherDataHelper vh = new VoucherDataHelper();

            XElement MainXEle = new XElement("AccountingBarcodes");
            int TransRow = 0;
            int mRNo = 0;
            foreach (SalesInvoicesBodyData item in filterList)
            {
                // As in the grid version, this test always holds, so TransRow is each item's
                // 1-based position in filterList.
                if (TransRow < filterList.Count)
                {
                    TransRow++;
                    // validation for eliminating  empty bardcode datarow
                    MstBaseUnitData bData = new MasterPropertiesHelper().GetMstBaseUnitDataByGivenId(item.Product.Id);

                    if (bvh.ValidationForAllBarcodeTypes(bData.IsSerialNoProduct))
                    {
                        if (item.RMADataSource != null && item.RMADataSource.Count > 0)
                        {
                            decimal Qty = 0;
                            ////If unique barcode then qty = 1 else barcode count.
                            if (item.IsUnique.Equals(1))
                                Qty = 1;
                            else
                                Qty = item.Qty;

                            foreach (RMAData rData in item.RMADataSource)
                            {
                                mRNo++;
                                XElement SubXEle = vh.GetAccountingBarcodesXelementData(_menuItemId, _transId, mRNo, TransRow,
                                    _headerData.Branch.Id, _headerData.Location.Id, _headerData.StorageBin.Id, rData.SerialNo, item.Product.Id,
                                    item.Color.Id, item.Size.Id, item.Brand.Id, item.Category.Id, item.SubCategory.Id, 0, 0, Qty, item.Rate, item.ConsignmentNo,
                                    item.PartNo2, item.PRate, item.RatioWithVAT, item.RatioWithoutVAT, item.SalesRate, item.CurrencyId, item.ExchangeRate,
                                    item.ExpiryDateAsString, item.MRP,item.Type.Id, item.SubType.Id, item.Style.Id, item.Variant.Id,
                                    item.MarginPercentage, item.SaleDiscPercentage, item.Rack.Id, item.StyleNo, item.UPLUG, 0,0);

                                MainXEle.Add(SubXEle);
                            }
                        }
                    }
                }
            }

            return MainXEle;
        }
        #endregion

        #region XML Filling

        /// <summary>
        /// Loads a saved voucher into the view model through FillingValuesForServer, passing
        /// requiredClear and editMode on unchanged.
        /// </summary>
        public void FillValuesOfTheTransactionForTheEditedVoucherNo(XElement editedDataXEle, bool requiredClear, bool editMode)
        {
            FillingValuesForServer(editedDataXEle, requiredClear, editMode);
        }

        /// <summary>
        /// Same loading path, but the header goes through HeaderFillingValuesForDel.
        /// </summary>
        public void FillValuesOfTheTransactionForTheEditedVoucherNoForDel(XElement editedDataXEle, bool requiredClear, bool editMode)
        {
            FillingValuesForServerForDel(editedDataXEle, requiredClear, editMode);
        }

        /// <summary>
        /// Same loading path, but routed to the proforma loader, which handles fewer sections and
        /// its own body filler.
        /// </summary>
        public void FillValuesOfTheTransactionForTheEditedVoucherNoForProformaSales(XElement editedDataXEle, bool requiredClear, bool editMode)
        {
            FillingValuesForServerForProformaSales(editedDataXEle, requiredClear, editMode);
        }

        /// <summary>
        /// Same dispatch as FillingValuesForServer except that the Header element is filled by
        /// HeaderFillingValuesForDel.
        /// </summary>
        public void FillingValuesForServerForDel(XElement editedDataXEle, bool requiredClear, bool editMode)
        {
            //Vlaues are filling from the database storage based on given voucher no
            foreach (XElement XE in editedDataXEle.Elements())
            {
                // Each voucher starts with an empty Data placeholder. The body filler receives
                // that placeholder when Products arrives before or without an AcceptedRejectedInfo
                // element, or when requiredClear is false.
                XElement AccountingBarcodesXele = new XElement("Data");
                //If he has given the Voucher No the filling the required values
                foreach (XElement XE1 in XE.Elements())
                {
                    // Names are compared through XName.ToString, which puts any namespace in
                    // braces, so only un-namespaced elements match. Header is tested on its own,
                    // then two separate if/else chains follow; since the names differ, each child
                    // reaches at most one filler.
                    if (XE1.Name.ToString() == "Header") //THIS IS THE HEADER PROCESS
                    {
                        //For True direct filling and false enter into DataGrid
                        if (requiredClear)
                        {
                            HeaderFillingValuesForDel(XE1, editMode);
                        }
                    }
                    // requiredClear gates the header, this section and Collections. When it is
                    // false, those parts of the view model are left as they are.
                    if (XE1.Name.ToString() == "AcceptedRejectedInfo")
                    {
                        if (requiredClear)
                        {
                            AcceptedRejectedInfoFillingValues(XE1, editMode);
                            AccountingBarcodesXele = XE1;
                        }
                    }
                    else if (XE1.Name.ToString() == "Products")
                    {
                        // Footer totals are recomputed right after the body rows are filled, so
                        // they reflect exactly the rows just loaded.
                        BodyFillingValues(XE1, AccountingBarcodesXele, requiredClear, 0, true);

                        UpdateFooterData();
                    }
                    else if (XE1.Name.ToString() == "ChargesDeductions")
                    {
                        ChargesDeductionsFillingValues(XE1);
                        UpdateChargedDeductionsSummary();
                    }
                    else if (XE1.Name.ToString() == "Summary")
                    {
                        SummaryFillingValues(XE1);
                    }
                    if (XE1.Name.ToString() == "Collections")
                    {
                        if (requiredClear)
                        {
                            CollectionsFillingValues(XE1, editMode);
                        }

                    }
                    else if (XE1.Name.ToString() == "Accounts")
                    {
                        // Payments are loaded whether or not requiredClear is set, unlike
                        // Collections.
                        PaymentsDataFillingProcess(XE1);

                        UpdatePaymentsSummary();
                    }
                    else if (XE1.Name.ToString() == "BillsAdjusment")
                    {
                        BillsAdjustmentFillingValues(XE1);
                        UpdateBillsAdjustmentsSummary();
                    }
                    else if (XE1.Name.ToString() == "VoucherDocuments")
                    {
                        // Attachments are cleared first because the filler only sets paths that
                        // are non-empty in the XML, and stale paths would otherwise remain.
                        DocumentAttachmentClearProcess();
                        DocumentAttachmentFillingProcess(XE1);
                    }
                    else if (XE1.Name.ToString() == "Pendings")
                    {
                        // Pending ids are restored only in edit mode; otherwise the Pendings
                        // element is ignored.
                        if (editMode)
                        {
                            FillingPendingIdForEdit(XE1);
                        }
                    }
                    else if (XE1.Name.ToString() == "Loyality")
                    {
                        LoyalityPointsFillingforSR(XE1);
                    }
                    else if (XE1.Name.ToString() == "LoyalityRedeemPoints")
                    {
                        LoyalityRedeemPointsFilling(XE1);
                    }
                    else if (XE1.Name.ToString() == "InvRedeemValue")
                    {
                        InvLoyalityRedeemValueFilling(XE1);
                    }
                    else if (XE1.Name.ToString() == "InvRedeemPoints")
                    {
                        InvLoyalityRedeemPointsFilling(XE1);
                    }
                }
            }
        }
        /// <summary>
        /// Walks each voucher element under editedDataXEle and sends every child section to its
        /// filler. The related summary (footer, charges and deductions, payments, bills adjustment)
        /// is refreshed right after each section.
        /// </summary>
        public void FillingValuesForServer(XElement editedDataXEle, bool requiredClear, bool editMode)
        {
            //Vlaues are filling from the database storage based on given voucher no
            foreach (XElement XE in editedDataXEle.Elements())
            {
                XElement AccountingBarcodesXele = new XElement("Data");
                //If he has given the Voucher No the filling the required values
                foreach (XElement XE1 in XE.Elements())
                {
                    if (XE1.Name.ToString() == "Header") //THIS IS THE HEADER PROCESS
                    {
                        //For True direct filling and false enter into DataGrid
                        if (requiredClear)
                        {
                            HeaderFillingValues(XE1, editMode);
                        }
                    }
                    // This test must stay ahead of the Products branch in document order for the
                    // info to reach BodyFillingValues. Within one voucher, the replacement carries
                    // over to the later Products element.
                    if (XE1.Name.ToString() == "AcceptedRejectedInfo")
                    {
                        if (requiredClear)
                        {
                            AcceptedRejectedInfoFillingValues(XE1, editMode);
                            AccountingBarcodesXele = XE1;
                        }
                    }
                    else if (XE1.Name.ToString() == "Products")
                    {
                        BodyFillingValues(XE1, AccountingBarcodesXele, requiredClear, 0, true);

                        UpdateFooterData();
                    }
                    else if (XE1.Name.ToString() == "ChargesDeductions")
                    {
                        ChargesDeductionsFillingValues(XE1);
                        UpdateChargedDeductionsSummary();
                    }
                    else if (XE1.Name.ToString() == "Summary")
                    {
                        SummaryFillingValues(XE1);
                    }
                    if (XE1.Name.ToString() == "Collections")
                    {
                        if (requiredClear)
                        {
                            CollectionsFillingValues(XE1, editMode);
                        }

                    }
                    else if (XE1.Name.ToString() == "Accounts")
                    {
                            // Runs regardless of requiredClear, and the payments summary is
                            // recomputed immediately afterwards.
                            PaymentsDataFillingProcess(XE1);

                        UpdatePaymentsSummary();
                    }
                    else if (XE1.Name.ToString() == "BillsAdjusment")
                    {
                        BillsAdjustmentFillingValues(XE1);
                        UpdateBillsAdjustmentsSummary();
                    }
                    else if (XE1.Name.ToString() == "VoucherDocuments")
                    {
                        DocumentAttachmentClearProcess();
                        DocumentAttachmentFillingProcess(XE1);
                    }
                    else if (XE1.Name.ToString() == "Pendings")
                    {
                        if (editMode)
                        {
                            // Only reached in edit mode.
                            FillingPendingIdForEdit(XE1);
                        }
                    }
                    else if (XE1.Name.ToString() == "Loyality")
                    {
                        LoyalityPointsFillingforSR(XE1);
                    }
                    else if (XE1.Name.ToString() == "LoyalityRedeemPoints")
                    {
                        LoyalityRedeemPointsFilling(XE1);
                    }
                    else if (XE1.Name.ToString() == "InvRedeemValue")
                    {
                        InvLoyalityRedeemValueFilling(XE1);
                    }
                    else if (XE1.Name.ToString() == "InvRedeemPoints")
                    {
                        InvLoyalityRedeemPointsFilling(XE1);
                    }
                }
            }
        }

        /// <summary>
        /// Proforma loading handles only header, documents, collections, accepted/rejected info,
        /// products, charges, summary, accounts and bills adjustment. Pendings and loyalty sections
        /// are ignored, and products go through BodyFillingValuesForProformaSales.
        /// </summary>
        public void FillingValuesForServerForProformaSales(XElement editedDataXEle, bool requiredClear, bool editMode)
        {
            //Vlaues are filling from the database storage based on given voucher no
            foreach (XElement XE in editedDataXEle.Elements())
            {
                // As in the other loaders, AcceptedRejectedInfo must come before Products within
                // the voucher element for the body filler to receive it instead of this
                // placeholder.
                XElement AccountingBarcodesXele = new XElement("Data");
                //If he has given the Voucher No the filling the required values
                foreach (XElement XE1 in XE.Elements())
                {
                    if (XE1.Name.ToString() == "Header") //THIS IS THE HEADER PROCESS
                    {
                        //For True direct filling and false enter into DataGrid
                        if (requiredClear)
                        {
                            HeaderFillingValues(XE1, editMode);
                        }
                    }
                    else if (XE1.Name.ToString() == "VoucherDocuments")
                    {
                        DocumentAttachmentClearProcess();
                        DocumentAttachmentFillingProcess(XE1);
                    }
                    // Tested separately from the Header chain, so a Collections element is still
                    // handled after any earlier branch.
                    if (XE1.Name.ToString() == "Collections")
                    {
                        if (requiredClear)
                        {
                            CollectionsFillingValues(XE1, editMode);
                        }

                    }
                    if (XE1.Name.ToString() == "AcceptedRejectedInfo")
                    {
                        if (requiredClear)
                        {
                            AcceptedRejectedInfoFillingValues(XE1, editMode);
                            AccountingBarcodesXele = XE1;
                        }
                    }
                    else if (XE1.Name.ToString() == "Products")
                    {
                        BodyFillingValuesForProformaSales(XE1, AccountingBarcodesXele, requiredClear, 0);

                        UpdateFooterData();
                    }
                    else if (XE1.Name.ToString() == "ChargesDeductions")
                    {
                        ChargesDeductionsFillingValues(XE1);
                        UpdateChargedDeductionsSummary();
                    }
                    else if (XE1.Name.ToString() == "Summary")
                    {
                        SummaryFillingValues(XE1);
                    }
                    else if (XE1.Name.ToString() == "Accounts")
                    {
                        PaymentsDataFillingProcess(XE1);
                        UpdatePaymentsSummary();
                    }
                    else if (XE1.Name.ToString() == "BillsAdjusment")
                    {
                        BillsAdjustmentFillingValues(XE1);
                        UpdateBillsAdjustmentsSummary();
                    }
                }
            }
        }


        /// <summary>
        /// Reverses GetDocumentAttachmentsDataXElement. Each stored relative path is prefixed with
        /// the application base directory to form DocumentPathN, while DocPathN keeps the stored
        /// value with a leading Documents\ folder cut off.
        /// </summary>
        private void DocumentAttachmentFillingProcess(XElement XEle)
        {
            foreach (XElement XEleScope in XEle.Elements())
            {
                
                string filePath = AppDomain.CurrentDomain.BaseDirectory;
                System.IO.DirectoryInfo di = new System.IO.DirectoryInfo(filePath);
                // The base directory check and creation run once for every child row.
                if (!di.Exists) di.Create();

                // Attributes are read without a null check, so a row lacking any of the three path
                // attributes throws NullReferenceException. Empty paths leave the current values
                // untouched, and with several rows the last non-empty value wins.
                if (!string.IsNullOrEmpty(XEleScope.Attribute("DocumentPath1").Value))
                {
                    _documentAttachmentsData.DocPath1 = XEleScope.Attribute("DocumentPath1").Value;
                    // The literal Documents\ is 10 characters, so Remove(0, 10) drops exactly that
                    // prefix. For example, Documents\a.jpg gives DocPath1 a.jpg and DocumentPath1
                    // as the base directory plus Documents\a.jpg. Contains matches anywhere in the
                    // string, but the first ten characters are removed regardless of where the
                    // match was.
                    if (_documentAttachmentsData.DocPath1.Contains(@"Documents\")) _documentAttachmentsData.DocPath1 = _documentAttachmentsData.DocPath1.Remove(0, 10);
                    _documentAttachmentsData.DocumentPath1 = filePath + XEleScope.Attribute("DocumentPath1").Value;
               
                }
                if (!string.IsNullOrEmpty(XEleScope.Attribute("DocumentPath2").Value))
                {
                    _documentAttachmentsData.DocPath2 = XEleScope.Attribute("DocumentPath2").Value;
                    // Same treatment for the second attachment.
                    if (_documentAttachmentsData.DocPath2.Contains(@"Documents\")) _documentAttachmentsData.DocPath2 = _documentAttachmentsData.DocPath2.Remove(0, 10);
                    _documentAttachmentsData.DocumentPath2 = filePath + XEleScope.Attribute("DocumentPath2").Value;
                }
                if (!string.IsNullOrEmpty(XEleScope.Attribute("DocumentPath3").Value)) 
                {
                    _documentAttachmentsData.DocPath3 = XEleScope.Attribute("DocumentPath3").Value;
                    if (_documentAttachmentsData.DocPath3.Contains(@"Documents\")) _documentAttachmentsData.DocPath3 = _documentAttachmentsData.DocPath3.Remove(0, 10);
                    // The full path is built from the unstripped stored value, so it keeps the
                    // Documents\ folder.
                    _documentAttachmentsData.DocumentPath3 = filePath + XEleScope.Attribute("DocumentPath3").Value;
                }
            }
        }

        /// <summary>
        /// Sets currency, exchange-rate type and rate from each child row in turn, so the last row
        /// wins. ExchangeRate is parsed with Convert.ToDecimal under the current culture, and a
        /// missing attribute throws.
        /// </summary>
        private void FillingMultiCurrencyHeaderValues(XElement XEle)
        {
            foreach (XElement XErow in XEle.Elements())
            {
                _headerData.Currency = lh.GetCommonMstData(XErow.Attribute("CurrencyId").Value);
                _headerData.ExchangeRateType = lh.GetCommonMstData(XErow.Attribute("ExchangeRateTypeId").Value);
                _headerData.ExchangeRate = Convert.ToDecimal(XErow.Attribute("ExchangeRate").Value);
            }
        }

        /// <summary>
        /// Copies the loyalty card number from the first child only. Any exception, such as a
        /// missing LCardNo attribute, is swallowed and the card number is left unchanged.
        /// </summary>
        public void LoyalityPointsFillingforSR(XElement XEle)
        {
            try
            {
                foreach (XElement XEleScope in XEle.Elements())
                {
                    _headerData.CardNo = XEleScope.Attribute("LCardNo").Value;
                    break;
                }
            }
            catch
            {
            }
        }

        /// <summary>
        /// Takes the first child that has a RedeemPoints attribute and stores its magnitude, so a
        /// stored -25 loads as 25. decimal.Parse uses the current culture and throws on a
        /// non-numeric value.
        /// </summary>
        private void LoyalityRedeemPointsFilling(XElement XEle)
        {
            foreach (XElement XEleScope in XEle.Elements())
            {
                if (XEleScope.Attribute("RedeemPoints") != null)
                {
                    _footerData.RevRedeemLoyalityPoints = Math.Abs(decimal.Parse(XEleScope.Attribute("RedeemPoints").Value));
                    break;
                }
            }
        }

        /// <summary>
        /// Same pattern for the Value attribute: the first child carrying it sets RevRedeemValue to
        /// its absolute value, and children without it are passed over.
        /// </summary>
        private void LoyalityRedeemValueFilling(XElement XEle)
        {
            foreach (XElement XEleScope in XEle.Elements())
            {
                if (XEleScope.Attribute("Value") != null)
                {
                    _footerData.RevRedeemValue = Math.Abs(decimal.Parse(XEleScope.Attribute("Value").Value));
                    break;
                }
            }
        }
        #endregion
    }
}
