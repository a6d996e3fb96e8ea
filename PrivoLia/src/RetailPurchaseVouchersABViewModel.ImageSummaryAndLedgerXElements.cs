/*
 * Builds the XML fragments that describe a retail purchase voucher for saving: a base64-encoded
 * product image, barcode sales rows, margin rows, one summary row, stock ledger rows, pending and
 * setoff rows, and accounting ledger rows. Each method reads the view model's shared fields
 * (_menuItemId, _transId, _headerData, _footerData and the row collections) and returns its own
 * standalone XElement. The methods do not call each other, apart from the image method calling the
 * format lookup. Stock ledger and accounting rows are built through a new VoucherDataHelper per
 * row. GetPendingDataXElement advances the _pendingId field, so its output depends on how often it
 * has already been called.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Windows;
using System.Xml.Linq;
using PrivoLia.TransactionsModel;
using TalleTor.FusilEnums;
using TalleTor.Helpers;

namespace PrivoLia
{
    public partial class RetailPurchaseVouchersABViewModel
    {

        //Image Saving
        public XElement GetImageXElementForRetail(RetailPurchaseVouchersBodyData data)
        {
            // The returned element is always named Image. It gets an ImagePath child only when
            // ImagePath is set and encoding and path trimming finish without an exception;
            // otherwise it comes back empty.
            XElement header = new XElement("Image");
            if (string.IsNullOrEmpty(data.ImagePath) == false)
            {
                try
                {
                    string base64String = string.Empty;
                    double ImageSizeInKB = 0;
                    // The file is opened as a GDI+ bitmap so that its RawFormat can be inspected
                    // and it can be re-encoded in that same format below.
                    using (Bitmap bmp = new Bitmap(data.ImagePath))
                    if (bmp != null)
                    {
                        System.Drawing.Imaging.ImageFormat imgFormat = GetFormatOftheGivenImage(bmp);
                        if (imgFormat != null)
                        {
                            using (MemoryStream ms = new MemoryStream())
                            {
                                bmp.Save(ms, imgFormat);
                                // The encoded size is rounded up to whole kilobytes. For example,
                                // 150,000 bytes gives 146.48, so 147, which triggers the second
                                // pass below; 102,400 bytes gives exactly 100, which does not
                                // exceed the limit.
                                ImageSizeInKB= Math.Ceiling((double)ms.Length / 1024);
                                if (ms != null)
                                {
                                    byte[] byteArray = ms.ToArray();
                                    if (byteArray != null)
                                    {
                                        if (byteArray.Count() > 0)
                                        {
                                            // This first base64 string is the one stored unless
                                            // the over-100 KB branch below replaces it.
                                            base64String = Convert.ToBase64String(byteArray);
                                        }
                                    }
                                }
                            }
                            // Above 100 KB a second encoding is made. The file is loaded again as
                            // a separate bitmap, and the 120 by 120 pixel square at the top-left
                            // of the first bitmap is drawn onto the same square of that copy. The
                            // copy's encoding then replaces base64String, and the copy keeps the
                            // file's full dimensions.
                            if(ImageSizeInKB > 100)
                            {
                                using (MemoryStream ms = new MemoryStream())
                                {
                                    using (Bitmap newBmp = new Bitmap(data.ImagePath))
                                    if (newBmp != null)
                                    {
                                        using (var graphics = Graphics.FromImage(newBmp))
                                        {
                                            // Source and destination rectangles are identical, so
                                            // the drawn square is copied pixel for pixel with no
                                            // scaling.
                                            graphics.DrawImage(bmp, new Rectangle(0, 0, 120, 120), new Rectangle(0, 0, 120, 120),
                                                GraphicsUnit.Pixel);
                                        }

                                        // The copy is saved in the format detected for the
                                        // original, so the stored bytes keep the file's image
                                        // type.
                                        newBmp.Save(ms, imgFormat);
                                        double ImageSizeInKB2 = Math.Ceiling((double)ms.Length / 1024);
                                        if (ms != null)
                                        {
                                            byte[] byteArray = ms.ToArray();
                                            if (byteArray != null)
                                            {
                                                if (byteArray.Count() > 0)
                                                {
                                                    base64String = Convert.ToBase64String(byteArray);
                                                }
                                            }
                                        }
                                    }
                                }
                            }
                        }
                    }
                    string imagePathWithoutBaseDir = string.Empty;
                    if (string.IsNullOrEmpty(data.ImagePath) == false)
                    {
                        string currentDir = AppDomain.CurrentDomain.BaseDirectory;
                        // The application base directory is cut off the front by length alone, so
                        // ImagePath must start with it. For example, a base of C:\App\ and a path
                        // of C:\App\Images\a.jpg stores Images\a.jpg. A path shorter than the base
                        // throws, and the catch below turns that into a message with no ImagePath
                        // child.
                        imagePathWithoutBaseDir = data.ImagePath.Remove(0, currentDir.Length);
                    }
                    // The Image attribute holds an empty string when encoding produced no bytes,
                    // because base64String starts empty.
                    var imageNode = new XElement("ImagePath",
                        new XAttribute("Barcode", data.BarcodeNumber),
                        new XAttribute("ImagePath", imagePathWithoutBaseDir),
                    new XAttribute("Image", base64String));
                    header.Add(imageNode);
                }
                catch (System.Exception ex)
                {
                    // Any exception from loading, encoding or trimming is shown to the user and
                    // swallowed. The caller still receives the empty Image element and carries on.
                    MessageBox.Show(ex.Message);
                }

            }

            return header;
        }
        /// <summary>
        /// Compares the bitmap's RawFormat against the standard ImageFormat values in a fixed order
        /// and returns the first match. Any format not listed falls through to Wmf, so the result
        /// is never null.
        /// </summary>
        private System.Drawing.Imaging.ImageFormat GetFormatOftheGivenImage(Bitmap img)
        {
            if (img.RawFormat.Equals(System.Drawing.Imaging.ImageFormat.Jpeg))
                return System.Drawing.Imaging.ImageFormat.Jpeg;
            if (img.RawFormat.Equals(System.Drawing.Imaging.ImageFormat.Bmp))
                return System.Drawing.Imaging.ImageFormat.Bmp;
            if (img.RawFormat.Equals(System.Drawing.Imaging.ImageFormat.Png))
                return System.Drawing.Imaging.ImageFormat.Png;
            if (img.RawFormat.Equals(System.Drawing.Imaging.ImageFormat.Emf))
                return System.Drawing.Imaging.ImageFormat.Emf;
            if (img.RawFormat.Equals(System.Drawing.Imaging.ImageFormat.Exif))
                return System.Drawing.Imaging.ImageFormat.Exif;
            if (img.RawFormat.Equals(System.Drawing.Imaging.ImageFormat.Gif))
                return System.Drawing.Imaging.ImageFormat.Gif;
            if (img.RawFormat.Equals(System.Drawing.Imaging.ImageFormat.Icon))
                return System.Drawing.Imaging.ImageFormat.Icon;
            if (img.RawFormat.Equals(System.Drawing.Imaging.ImageFormat.MemoryBmp))
                return System.Drawing.Imaging.ImageFormat.MemoryBmp;
            if (img.RawFormat.Equals(System.Drawing.Imaging.ImageFormat.Tiff))
                return System.Drawing.Imaging.ImageFormat.Tiff;
            return System.Drawing.Imaging.ImageFormat.Wmf;
        }


        /// <summary>
        /// Emits one ProductsBarcodeSalesData row per detail line with a positive quantity,
        /// carrying sales rate, sales discount rate, MRP and the product's classification ids.
        /// </summary>
        public XElement GetProductsBarcodeSalesDataXElementRowWiseForPRT()
        {
            XElement header = new XElement("ProductsBarcodeSales");
            int rNo = 0;
            foreach (RPVDetailsData data in _debodyDataSource)
            {
                // rNo is counted before the quantity check, so skipped rows still use up a number.
                // With quantities 2, 0 and 3, the emitted rows get RNo 1 and 3, matching their
                // grid positions.
                rNo++;
                if (data.Qty > 0)
                {
                    var node = new XElement("ProductsBarcodeSalesData",
                        new XAttribute("MenuItemId", _menuItemId),
                        new XAttribute("TransId", _transId),
                        new XAttribute("RNo", rNo),
                        new XAttribute("ProductId", data.Product.BaseData.Id),
                        new XAttribute("BatchId", data.BatchId),
                        new XAttribute("BrandId", data.Brand.Id),
                        new XAttribute("CategoryId", data.Category.Id),
                        new XAttribute("SubCategoryId", data.SubCategory.Id),
                        new XAttribute("TypeId", data.Type.Id),
                        new XAttribute("SubTypeId", data.SubType.Id),
                        new XAttribute("StyleId", data.Style.Id),
                        new XAttribute("SizeId", data.Size.BaseData.Id),
                        new XAttribute("StyleNo", data.StyleNo),
                        new XAttribute("Barcode", data.BarcodeNumber),
                        new XAttribute("ColorId", data.Color.Id),
                        new XAttribute("Qty", data.Qty),
                        new XAttribute("Rate", data.SalesRate),
                        new XAttribute("DiscRate", data.SDiscRate),
                        new XAttribute("RefRowNo", rNo),
                        new XAttribute("VariantId", data.Variant.Id),
                        new XAttribute("AddlCommissionRate", data.AddlCommissionRate),
                        new XAttribute("PartNo2", data.PartNo2),
                        new XAttribute("MRP", data.MRP));
                    header.Add(node);
                }
            }
            return header;
        }
        /// <summary>
        /// Emits a ProductMarginData row for every detail line, including zero-quantity lines.
        /// PendingId is fixed at 0, and each row carries the purchase rate alongside the margin,
        /// add/less and resulting sales rate figures.
        /// </summary>
        public XElement GetProductMarginXElementRowWise()
        {
            XElement header = new XElement("ProductMargin");
            int rNo = 0;
            foreach (RPVDetailsData data in _debodyDataSource)
            {
                rNo++;
                var node = new XElement("ProductMarginData",
                    new XAttribute("MenuItemId", _menuItemId),
                    new XAttribute("TransId", _transId),
                    new XAttribute("RNo", rNo),
                    new XAttribute("Barcode", data.BarcodeNumber),
                    new XAttribute("PendingId", 0),
                    new XAttribute("ProductId", data.Product.BaseData.Id),
                    new XAttribute("Qty", data.Qty),
                    new XAttribute("Rate", data.Rate),
                    new XAttribute("Margin", data.Margin),
                    new XAttribute("MarginAmt", data.MarginAmount),
                    new XAttribute("Add", data.Add),
                    new XAttribute("Less", data.Less),
                    new XAttribute("NetMarginAmt", data.NetMarginAmount),
                    new XAttribute("NetMargin", data.NetMargin),
                    new XAttribute("SalesRate", data.SalesRate));
                header.Add(node);
            }
            return header;
        }
        /// <summary>
        /// Produces exactly one SummaryData row from the footer totals. Fields with no footer
        /// source (AddlDisc, BED, AddlVAT, OtherCosts, TDS) are written as 0.
        /// </summary>
        public XElement GetSummaryDataXElement()
        {
            XElement summary = new XElement("Summary");
            var node = new XElement("SummaryData",
                new XAttribute("MenuItemId", _menuItemId),
                new XAttribute("TransId", _transId),
                new XAttribute("Qty", _footerData.Qty),
                new XAttribute("QtyInBase", _footerData.Qty),
                new XAttribute("Gross", _footerData.Gross),
                new XAttribute("Disc", _footerData.Disc),
                new XAttribute("AddlDisc", 0),
                new XAttribute("GrossMinusDisc", _footerData.GrossMinusDisc),
                new XAttribute("AssVal", _footerData.AssVal),
                new XAttribute("ServiceTax", (_footerData.LBT + _footerData.ST)),
                new XAttribute("BED", 0),
                new XAttribute("EdCess", (_footerData.EdCess + _footerData.Cess)),
                new XAttribute("SHEdCess", _footerData.SHEdCess),
                new XAttribute("CST", _footerData.CST),
                new XAttribute("VAT", _footerData.VAT),
                new XAttribute("AddlVAT", 0),
                new XAttribute("Net", _footerData.Net),
                new XAttribute("Charges", _footerData.Charges),
                new XAttribute("Deductions", _footerData.Deductions),
                new XAttribute("RoundoffTypeId", _footerData.RoundoffType.Id),
                new XAttribute("Roundoff", _footerData.Roundoff),
                new XAttribute("BillValue", _footerData.BillValue),
                new XAttribute("Adjusted", _footerData.Adjusted),
                new XAttribute("Payment", _footerData.Payments),
                new XAttribute("Balance", _footerData.Balance),
                new XAttribute("BillDiscRate", _footerData.BillDiscRate),
                new XAttribute("BillDisc", _footerData.BillDisc),
                new XAttribute("OtherCosts", 0),
                new XAttribute("TDS", 0));

            summary.Add(node);

            return summary;
        }

        /// <summary>
        /// Stock ledger rows from the detail lines, one per line with no quantity filter. No
        /// storage bin is passed here; that position is 0.
        /// </summary>
        public XElement GetStockLedgerDataXElementRowWiseForInput()
        {
            XElement header = new XElement("StockLedger");
            int rNo = 0;

            foreach (RPVDetailsData data in _debodyDataSource)
            {
                rNo++;
                // Qty and Gross go in the first quantity and value pair and the second pair is
                // zero. The output methods below use the reverse placement.
                var node = new VoucherDataHelper().GetStockLedgerDataXElement(_menuItemId, _transId, rNo,
                    _headerData.DateAsString, _headerData.Branch.BaseData.Id, _headerData.Location.Id,
                    data.Product.BaseData.Id, data.Qty, data.Gross, 0, 0, data.Size.BaseData.Id, data.Color.Id, 0,
                    0, data.BarcodeNumber);
                header.Add(node);
            }
            return header;
        }

        /// <summary>
        /// Same row layout as the detail-based input method, but read from the product body
        /// collection, with the size taken from SizeCommonmstData and the header's storage bin
        /// included.
        /// </summary>
        public XElement GetStockLedgerDataXElementRowWiseForInputForRetailPurchaseVouchers()
        {
            XElement header = new XElement("StockLedger");
            int rNo = 0;

            foreach (RetailPurchaseVouchersBodyData data in _retailPurchaseVouchersProductsBodyDataSource)
            {
                rNo++;
                var node = new VoucherDataHelper().GetStockLedgerDataXElement(_menuItemId, _transId, rNo,
                    _headerData.DateAsString, _headerData.Branch.BaseData.Id, _headerData.Location.Id,
                    data.Product.BaseData.Id, data.Qty, data.Gross, 0, 0, data.SizeCommonmstData.Id, data.Color.Id, _headerData.StorageBin.Id,
                    0, data.BarcodeNumber);
                header.Add(node);
            }
            return header;
        }

        /// <summary>
        /// Identical to the previous method except that rows come from the caller's list, so an
        /// import can post only a chosen subset. An empty list yields an empty StockLedger element.
        /// </summary>
        public XElement GetStockLedgerDataXElementRowWiseForInputForRetailPurchaseVouchersForImportSave(List<RetailPurchaseVouchersBodyData> filterList)
        {
            XElement header = new XElement("StockLedger");
            int rNo = 0;

            foreach (RetailPurchaseVouchersBodyData data in filterList)
            {
                rNo++;
                var node = new VoucherDataHelper().GetStockLedgerDataXElement(_menuItemId, _transId, rNo,
                    _headerData.DateAsString, _headerData.Branch.BaseData.Id, _headerData.Location.Id,
                    data.Product.BaseData.Id, data.Qty, data.Gross, 0, 0, data.SizeCommonmstData.Id, data.Color.Id, _headerData.StorageBin.Id,
                    0, data.BarcodeNumber);
                header.Add(node);
            }
            return header;
        }

        /// <summary>
        /// Output stock ledger rows from the main body grid, with Qty and Gross placed in the
        /// second pair and the first pair zero.
        /// </summary>
        public XElement GetStockLedgerDataXElementRowWiseForOutput()
        {
            XElement header = new XElement("StockLedger");
            int rNo = 0;
            foreach (RetailPurchaseVouchersABBodyData data in _bodyDataSource)
            {
                // Only rows before the last are emitted, because rNo is compared with Count - 1
                // before it grows. With 4 rows, rows 1 to 3 are posted and the fourth is left out.
                // With 0 or 1 rows, nothing is posted.
                if (rNo < _bodyDataSource.Count - 1)
                {
                    rNo++;
                    var node = new VoucherDataHelper().GetStockLedgerDataXElement(_menuItemId, _transId, rNo,
                        _headerData.DateAsString, _headerData.Branch.BaseData.Id, _headerData.Location.Id,
                        data.Product.BaseData.Id, 0, 0, data.Qty, data.Gross, data.BaseSize.BaseData.Id, data.Color.Id, _headerData.StorageBin.Id,
                        0, data.Barcode);
                    header.Add(node);
                }
            }
            return header;
        }
        /// <summary>
        /// Output stock ledger rows from the detail lines, skipping lines whose quantity is not
        /// positive. As in the barcode sales method, rNo still advances for skipped lines.
        /// </summary>
        public XElement GetStockLedgerDataXElementRowWiseForOutputForPRT()
        {
            XElement header = new XElement("StockLedger");
            int rNo = 0;

            foreach (RPVDetailsData data in _debodyDataSource)
            {
                rNo++;
                if (data.Qty > 0)
                {
                    var node = new VoucherDataHelper().GetStockLedgerDataXElement(_menuItemId, _transId, rNo,
                        _headerData.DateAsString, _headerData.Branch.BaseData.Id, _headerData.Location.Id,
                        data.Product.BaseData.Id, 0, 0, data.Qty, data.Gross, data.Size.BaseData.Id, data.Color.Id,
                        _headerData.StorageBin.Id,
                        0, data.BarcodeNumber);
                    header.Add(node);
                }
            }
            return header;
        }
        /// <summary>
        /// Same row selection as the output method, including leaving out the last row, but Qty and
        /// Gross sit in the first pair as for input.
        /// </summary>
        public XElement GetStockLedgerDataXElementRowWiseForStockTransffersInput()
        {
            XElement header = new XElement("StockLedger");
            int rNo = 0;
            foreach (RetailPurchaseVouchersABBodyData data in _bodyDataSource)
            {
                if (rNo < _bodyDataSource.Count - 1)
                {
                    rNo++;
                    var node = new VoucherDataHelper().GetStockLedgerDataXElement(_menuItemId, _transId, rNo,
                        _headerData.DateAsString, _headerData.Branch.BaseData.Id, _headerData.Location.Id,
                        data.Product.BaseData.Id, data.Qty, data.Gross, 0, 0, data.BaseSize.BaseData.Id, data.Color.Id, _headerData.StorageBin.Id,
                        0, data.Barcode);
                    header.Add(node);
                }
            }
            return header;
        }

        /// <summary>
        /// Setoff rows against existing pending entries, one for each body row that has both a
        /// PendingId and a positive quantity. The set-off value is the row quantity.
        /// </summary>
        public XElement GetPendingSetoffDataXElementForStockTransfer()
        {
            XElement setoffHeader = new XElement("PendingSetoff");
            int rNo = 0;
            foreach (RetailPurchaseVouchersABBodyData data in _bodyDataSource)
            {
                // Here rNo grows only for emitted rows, so RNo values are consecutive. Rows
                // failing the test leave no gap.
                if (data.PendingId > 0 && data.Qty > 0)
                {
                    rNo++;
                    var setoffNode = new XElement("PendingSetoffData",
                        new XAttribute("PendingId", data.PendingId),
                        new XAttribute("MenuItemId", _menuItemId),
                        new XAttribute("TransId", _transId),
                        new XAttribute("RNo", rNo),
                        new XAttribute("PendingSetoffValue", data.Qty)
                        );
                    setoffHeader.Add(setoffNode);
                }
            }
            return setoffHeader;
        }

        /// <summary>
        /// Creates new pending entries for the body rows, again leaving out the last row through
        /// the Count - 1 check. Each entry records the branch, the target branch and the product as
        /// the pending item.
        /// </summary>
        public XElement GetPendingDataXElement(PendingType pendingType)
        {
            XElement pendingHeader = new XElement("Pending");
            int rNo = 0;
            foreach (RetailPurchaseVouchersABBodyData data in _bodyDataSource)
            {
                if (rNo < _bodyDataSource.Count - 1)
                {
                    // The shared _pendingId field is pre-incremented, so numbering continues from
                    // its current value. If it holds 10, three rows get 11, 12 and 13, and a later
                    // call starts at 14.
                    ++_pendingId;
                    rNo++;
                    var pendingNode = new XElement("PendingData",
                        new XAttribute("PendingId", _pendingId),
                        new XAttribute("MenuItemId", _menuItemId),
                        new XAttribute("TransId", _transId),
                        new XAttribute("RNo", rNo),
                        new XAttribute("PendingTypeId", Convert.ToInt32(pendingType)),
                        new XAttribute("PendingBranchId", _headerData.Branch.BaseData.Id),
                        new XAttribute("PendingBaseId", _headerData.Branch.BaseData.Id),
                        new XAttribute("PendingItemId", data.Product.BaseData.Id),
                        new XAttribute("PendingValue", data.Qty),
                        new XAttribute("PendingToBranchId", _headerData.ToBranch.BaseData.Id)
                        );
                    pendingHeader.Add(pendingNode);
                }
            }
            return pendingHeader;
        }

        /// <summary>
        /// Builds the accounting lines: one credit per row for assessable value, one tax credit per
        /// row, an optional roundoff line, and debit lines for payments.
        /// </summary>
        public XElement GetLedgerDataXElementRowWise()
        {
            XElement header = new XElement("Ledger");
            int rNo = 0;
            foreach (RPVDetailsData data in _debodyDataSource)
            {
                rNo++;
                // A nonzero assessable value is credited to the header's contra account, with the
                // same amount in the CC credit column.
                if (data.AssVal != 0)
                {
                    new VoucherDataHelper().AddLedgerDataXElement(header, _menuItemId, _transId, rNo,
                        _headerData.DateAsyyyyMMdd,
                        _headerData.Branch.BaseData.Id, _headerData.Party.BaseData.Id,
                        _headerData.ContraAccount.BaseData.Id,
                        debit: 0, credit: data.AssVal, narration: data.LineInfo, tabId: 0,
                        debitInCC: 0, creditInCC: data.AssVal);
                }

                if (data.VAT != 0 || data.CST != 0)
                {
                    decimal taxAmount = 0;
                    long accountId = 0;

                    // VAT takes precedence: when both VAT and CST are set, only the VAT amount is
                    // posted. For example, VAT 12 and CST 4 produce a single credit of 12.
                    if (data.VAT != 0)
                    {
                        // A row-level tax account is used when one is set; otherwise the amount
                        // goes to the row's own contra account.
                        if (data.VATAccountId > 0)
                        {
                            accountId = data.VATAccountId;
                        }
                        else
                        {
                            accountId = data.ContraAccount.BaseData.Id;
                        }
                        taxAmount = data.VAT;
                    }
                    else
                    {
                        if (data.CSTAccountId > 0)
                        {
                            accountId = data.CSTAccountId;
                        }
                        else
                        {
                            accountId = data.ContraAccount.BaseData.Id;
                        }
                        taxAmount = data.CST;
                    }
                    new VoucherDataHelper().AddLedgerDataXElement(header,
                        _menuItemId, _transId, rNo,
                        _headerData.DateAsyyyyMMdd,
                        _headerData.Branch.BaseData.Id, _headerData.Party.BaseData.Id,
                        accountId,
                        0,
                        taxAmount, narration: data.LineInfo
                        , tabId: 0, debitInCC: 0,
                        creditInCC: taxAmount);
                }
            }

            if (_footerData.Roundoff != 0)
            {
                decimal drAmount = 0;
                decimal crAmount = 0;
                // The sign decides the side. A roundoff of -0.40 becomes a debit of 0.40, while
                // +0.40 becomes a credit of 0.40.
                if (_footerData.Roundoff < 0)
                {
                    drAmount = Math.Abs(_footerData.Roundoff);
                }
                else
                {
                    crAmount = _footerData.Roundoff;
                }
                // The roundoff line uses row number 0 and repeats the same debit and credit
                // amounts in the CC columns.
                new VoucherDataHelper().AddLedgerDataXElement(header,
                    _menuItemId, _transId, 0,
                    _headerData.DateAsyyyyMMdd,
                    _headerData.Branch.BaseData.Id, _headerData.Party.BaseData.Id,
                    _headerData.RoundoffAccount.BaseData.Id,
                    drAmount,
                    crAmount, narration: string.Empty
                    , tabId: 0, debitInCC: drAmount,
                    creditInCC: crAmount);
            }
            // Payment lines are written only when the footer payment total is nonzero.
            if (_footerData.Payments != 0)
            {
                int srNo = 0;
                foreach (PaymentsData data in _paymentsDataSource)
                {
                    srNo++;
                    // The last entry in the payments collection is never posted. With 3 entries,
                    // only srNo 1 and 2 pass the check.
                    if (srNo < _paymentsDataSource.Count)
                    {
                        // Each payment is a debit to its own account, with tabId 2 and AmountInCC
                        // as the CC debit.
                        new VoucherDataHelper().AddLedgerDataXElement(header, _menuItemId,
                            _transId, srNo, _headerData.DateAsyyyyMMdd,
                            _headerData.Branch.BaseData.Id, _headerData.Party.BaseData.Id, data.Account.Id,
                            data.Amount, 0, data.LineInfo, 2, data.AmountInCC, 0);
                    }
                }
            }
            return header;
        }
    }

}
