/*
 * Builds XML payloads from the voucher body rows and checks those rows against stock balances. The
 * barcode, stock-ledger and barcode-sales builders read
 * _retailPurchaseVouchersProductsBodyDataSource together with the branch, location and storage bin
 * in _headerData. The ledger and sales builders number rows from 1 in list order, so the RNo
 * values of the two payloads line up row for row. Reloading an edited stock-adjustment voucher
 * hands its Header and Products elements to separate fill routines and then recomputes the
 * summary. The two negative-stock checks share one algorithm, one over _bodyDataSource and one
 * over _debodyDataSource, and report each short product once by name.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Xml.Linq;
using TalleTor.Constants;
using TalleTor.Helpers;
using TalleTor;
using PrivoLia.TransactionsModel;
using System.Data;

namespace PrivoLia
{
    public partial class RetailPurchaseVouchersABViewModel
    {
        #region - Functions -
       
        #region BarcodeWise

        /// <summary>
        /// Flattens one body row into a ProductsBarcodeData element: every item dimension comes
        /// from the row, but branch, location and bin come from the header, which therefore needs
        /// Branch, Location and StorageBin set, since each is dereferenced. AddlCommissionRate is
        /// fixed at 0 and PartNo2 is always empty.
        /// </summary>
        public XElement GetUniqueProductBarcodeXElementForEditOrDelete(
            RetailPurchaseVouchersBodyData data)
        {
            XElement xeleWhole = new XElement("ProductsBarcodeData", 
                new XAttribute("Barcode", data.BarcodeNumber),                 
                new XAttribute("ProductId", data.Product.BaseData.Id),
                new XAttribute("ColorId", data.Color.Id), 
                new XAttribute("SizeId", data.SizeCommonmstData.Id), 
                new XAttribute("BrandId", data.Brand.Id),
                new XAttribute("CategoryId", data.Category.Id),
                new XAttribute("SubCategoryId", data.SubCategory.Id),
                new XAttribute("TypeId", data.Type.Id),
                new XAttribute("SubTypeId", data.SubType.Id),
                new XAttribute("StyleId", data.Style.Id),
                new XAttribute("VariantId", data.Variant.Id), 
                new XAttribute("Qty", data.Qty),
                new XAttribute("Rate", data.Rate),
                new XAttribute("StyleNo", data.StyleNo),
                new XAttribute("DiscRate", data.DiscRate),
                new XAttribute("AddlCommissionRate", 0),               
                new XAttribute("PartNo2", string.Empty),
                new XAttribute("MRP", data.MRP),
                new XAttribute("BranchId", _headerData.Branch.BaseData.Id),
                new XAttribute("LocationId", _headerData.Location.Id), new XAttribute("BinId", _headerData.StorageBin.Id));
            return xeleWhole;
        }
        #endregion

        #region StockAdjustment

        /// <summary>
        /// Returns one StockLedger element holding one child per body row, in list order. An empty
        /// list gives an empty StockLedger element. The quantity is passed exactly as data.Qty,
        /// with no sign change at this point.
        /// </summary>
        public XElement GetStockLedgerDataXElementRowWiseForStockAdjustment()
        {
            XElement xeleWhole = new XElement("StockLedger");
            // The counter is incremented before use, so three rows are numbered 1, 2 and 3,
            // matching the numbering of the barcode-sales payload built from the same list.
            int rNo = 0;
            foreach (RetailPurchaseVouchersBodyData data in _retailPurchaseVouchersProductsBodyDataSource)
            {
                rNo = rNo + 1;
                // The helper's arguments are positional, so their order must be kept when editing.
                // Branch, location, bin and date come from the header; product, size, colour,
                // quantity and barcode come from the row.
                XElement xeleRow = new VoucherDataHelper().GetStockLedgerDataXElement(
                    _menuItemId, _transId, rNo,
                    _headerData.DateAsString, _headerData.Branch.BaseData.Id,
                    _headerData.Location.Id, data.Product.BaseData.Id, 0, 0,
                    data.Qty,
                    0, data.SizeCommonmstData.Id, data.Color.Id, _headerData.StorageBin.Id, 0,
                    data.BarcodeNumber, 0);
                xeleWhole.Add(xeleRow);
            }
            return xeleWhole;
        }

        /// <summary>
        /// Builds the ProductsBarcodeSales payload with the same iteration and numbering as the
        /// stock ledger, so row n of both payloads carries RNo n. The DiscRate attribute here takes
        /// the row's SDiscRate, unlike the barcode element, which uses DiscRate. PendingId, BatchId
        /// and Margin are fixed at 0, and RefRowNo carries the row's ReferenceRNo.
        /// </summary>
        public XElement GetProductsBarcodeSalesDataXElementRowWiseForStockAdjustment()
        {
            XElement xeleWhole = new XElement("ProductsBarcodeSales");
            int rNo = 0;
            foreach (RetailPurchaseVouchersBodyData data in _retailPurchaseVouchersProductsBodyDataSource)
            {
                rNo = rNo + 1;
                XElement xeleRow =
                  new XElement("ProductsBarcodeSalesData",
                    new XAttribute("MenuItemId", _menuItemId),
                    new XAttribute("TransId", _transId),
                    new XAttribute("RNo", rNo),
                    new XAttribute("RefRowNo", data.ReferenceRNo),
                    new XAttribute("Barcode", data.BarcodeNumber),
                    new XAttribute("PendingId", 0),
                    new XAttribute("ProductId", data.Product.BaseData.Id),
                    new XAttribute("BatchId", 0),
                    new XAttribute("ColorId", data.Color.Id),
                    new XAttribute("SizeId", data.SizeCommonmstData.Id),
                    new XAttribute("BrandId", data.Brand.Id),
                    new XAttribute("CategoryId", data.Category.Id),
                    new XAttribute("SubCategoryId", data.SubCategory.Id),
                    new XAttribute("TypeId", data.Type.Id),
                    new XAttribute("SubTypeId", data.SubType.Id),
                    new XAttribute("StyleId", data.Style.Id),
                    new XAttribute("VariantId", data.Variant.Id),
                    new XAttribute("Qty", data.Qty),
                    new XAttribute("Rate", data.Rate),
                    new XAttribute("DiscRate", data.SDiscRate),
                    new XAttribute("Margin", 0),
                    new XAttribute("StyleNo", data.StyleNo),
                    new XAttribute("LocationId", _headerData.Location.Id),
                    new XAttribute("SalesRate", data.SalesRate),
                    new XAttribute("PartNo2", string.Empty),
                    new XAttribute("MRP", data.MRP)
                    );
                xeleWhole.Add(xeleRow);
            }
            return xeleWhole;
        }
        #endregion

        #region Kapda Sales

        /// <summary>
        /// Each child of editedDataXEle is a transaction whose Header and Products children are
        /// dispatched by name; children with any other name are ignored. Products rows are appended
        /// to the existing list without clearing it, so several transaction children accumulate
        /// rows.
        /// </summary>
        public void FillValuesOfTheTransactionForTheEditedVoucherNoForSTAD(XElement editedDataXEle, bool editMode)
        {
            foreach (XElement editDataXEle in editedDataXEle.Elements())
            {
                XElement tranXEle = new XElement("Trans");
                foreach (XElement xele in editDataXEle.Elements())
                {
                    // XName.ToString includes a namespace as "{ns}Name", so only elements with no
                    // namespace match these literals.
                    if (xele.Name.ToString() == "Header")
                    {
                        HeaderFillingValues(xele, editMode);
                    }
                    else if (xele.Name.ToString() == "Products")
                    {
                        ProductBarcodesFillingValuesForSTAD(xele);
                        tranXEle = xele;
                    }
                }
            }
            // Runs once, after every transaction has been read, so the totals cover the complete
            // row list.
            UpdateSummaryData();
        }

        /// <summary>
        /// Receives the Products element passed in by the fill method above and turns each
        /// ProductsData child into a new body row. Every attribute except StyleNo is read through
        /// .Value directly, so a missing attribute throws NullReferenceException. Rate, MRP,
        /// DiscRate and ReferenceRNo are not set here.
        /// </summary>
        private void ProductBarcodesFillingValuesForSTAD(XElement headerXEle)
        {
            foreach (XElement xele in headerXEle.Elements())
            {
                if (xele.Name.ToString() == "ProductsData")
                {
                    RetailPurchaseVouchersBodyData bodyData = new RetailPurchaseVouchersBodyData(this);

                    bodyData.Product = lh.GetItemMstData(xele.Attribute("ProductId").Value);
                    bodyData.BarcodeNumber = xele.Attribute("Barcode").Value;
                    bodyData.Color = lh.GetCommonMstData(xele.Attribute("ColorId").Value);
                    bodyData.Brand = lh.GetCommonMstData(xele.Attribute("BrandId").Value);
                    bodyData.SizeCommonmstData =
                        lh.GetCommonMstData(xele.Attribute("SizeId").Value);
                    bodyData.Category = lh.GetCommonMstData(xele.Attribute("CategoryId").Value);
                    bodyData.SubCategory = lh.GetCommonMstData(xele.Attribute("SubCategoryId").Value);
                    bodyData.Type = lh.GetCommonMstData(xele.Attribute("TypeId").Value);
                    bodyData.SubType = lh.GetCommonMstData(xele.Attribute("SubTypeId").Value);
                    bodyData.Style = lh.GetCommonMstData(xele.Attribute("StyleId").Value);
                    // StyleNo is the only optional attribute; when it is absent, the row keeps
                    // whatever value it was constructed with.
                    if (xele.Attribute("StyleNo") != null)
                    {
                        bodyData.StyleNo = xele.Attribute("StyleNo").Value;
                    }
                   
                    bodyData.Variant = lh.GetCommonMstData(xele.Attribute("VariantId").Value);
                    // Convert.ToDecimal(string) parses with the current culture and throws
                    // FormatException for non-numeric text.
                    bodyData.Qty = Convert.ToDecimal(xele.Attribute("Qty").Value);
                    bodyData.SalesRate = Convert.ToDecimal(xele.Attribute("SalesRate").Value);
                    bodyData.SDiscRate = Convert.ToDecimal(xele.Attribute("SDiscRate").Value);

                    _retailPurchaseVouchersProductsBodyDataSource.Add(bodyData);
                }
            }
        }
        #endregion

        #region DoNotAllowNegativeStockValidation

        /// <summary>
        /// Returns an empty list unless negative-stock warnings or blocking are enabled; the
        /// foreach is the body of that if. Otherwise each row's available balance is compared with
        /// the quantity it needs.
        /// </summary>
        public List<NegativeBalancesData> DoNotAllowNegativeStockValidation()
        {
            List<NegativeBalancesData> negativeBalance = new List<NegativeBalancesData>();
            if (LoginUserOptions.EnableNegativeStockWarnings ||
                LoginUserOptions.DoNotAllowNegativeStock)
                foreach (RetailPurchaseVouchersABBodyData data in _bodyDataSource)
                {
                    // With no storage bin on the header, the balance is looked up with bin id 0.
                    decimal balance = data.GetBarcodeProductBalanceByBranchAndLocation(
                        _headerData.Branch.BaseData.Id, _headerData.Location.Id,
                        _headerData.StorageBin != null ? _headerData.StorageBin.Id : 0, data.Product);

                    decimal alreadyRaisedQty = 0;
                    decimal totalQty = 0;

                    // Single, serial-number and IMEI barcodes are checked row by row on their own
                    // quantity. Other products sum Qty and PendingRaisedQty over every row with
                    // the same Product.Id, because those rows share one balance. Example: rows of
                    // product 7 with Qty 3 and 4 against a balance of 5 give a totalQty of 7, so
                    // the product is flagged.
                    if (data.IsSerialNoProduct.Equals(Convert.ToInt64(PrivoLia.BarcodeTypeId.Single)) ||
                        data.IsSerialNoProduct.Equals(Convert.ToInt64(PrivoLia.BarcodeTypeId.Serialnumber)) ||
                        data.IsSerialNoProduct.Equals(Convert.ToInt64(PrivoLia.BarcodeTypeId.IMEI)))
                    {
                        totalQty = data.Qty;
                        alreadyRaisedQty = data.PendingRaisedQty;
                    }
                    else
                    {
                        totalQty = _bodyDataSource.Where(x => x.Product.Id.Equals(data.Product.Id)).Sum(x => x.Qty);
                        alreadyRaisedQty = _bodyDataSource.Where(x => x.Product.Id.Equals(data.Product.Id)).Sum(x => x.PendingRaisedQty);

                    }
                    // The row's Balance stores the looked-up value, raised only by its own
                    // PendingRaisedQty. The local balance used for the check is raised by the
                    // aggregated alreadyRaisedQty instead.
                    data.Balance = balance;

                    // When the header bin equals EditBinId, the quantity already raised by this
                    // voucher counts as available. Example: balance 2, alreadyRaisedQty 5 and
                    // totalQty 6 give 7 ≥ 6, so nothing is flagged. No add-back happens when there
                    // is no storage bin.
                    if (_headerData.StorageBin != null)
                        if (_headerData.StorageBin.Id == _headerData.EditBinId)
                        {
                            data.Balance = data.Balance + data.PendingRaisedQty;
                            balance = balance + alreadyRaisedQty;
                        }

                    // A balance below zero is flagged even when totalQty is also negative, for
                    // example a balance of −1 against a totalQty of −2.
                    if (balance < 0 || balance < totalQty)
                    {
                        // Entries are de-duplicated by product name rather than Id, so several
                        // short rows of one product, or two products sharing a name, yield a
                        // single entry.
                        if (negativeBalance != null)
                            if (negativeBalance.Where(x => x.Product.Equals(data.Product.Name)).Count() == 0)
                            {
                                var valuesToWrite = new NegativeBalancesData();
                                valuesToWrite.Product = data.Product.Name;
                                valuesToWrite.Description = data.Product.Description;
                                negativeBalance.Add(valuesToWrite);
                            }
                    }
                }
            return negativeBalance;
        }

        /// <summary>
        /// Runs the same check as above over the RPVDetailsData rows in _debodyDataSource. It uses
        /// the same per-barcode-type quantity rule, the same add-back when the bin matches
        /// EditBinId and the same name-based de-duplication.
        /// </summary>
        public List<NegativeBalancesData> DoNotAllowNegativeStockValidationForPurchaseRetruns()
        {
            List<NegativeBalancesData> negativeBalance = new List<NegativeBalancesData>();
            if (LoginUserOptions.EnableNegativeStockWarnings ||
                LoginUserOptions.DoNotAllowNegativeStock)
                foreach (RPVDetailsData data in _debodyDataSource)
                {
                    decimal balance = data.GetBarcodeProductBalanceByBranchAndLocation(
                        _headerData.Branch.BaseData.Id, _headerData.Location.Id,
                        _headerData.StorageBin != null ? _headerData.StorageBin.Id : 0, data.Product);

                    decimal alreadyRaisedQty = 0;
                    decimal totalQty = 0;

                    if (data.IsSerialNoProduct.Equals(Convert.ToInt64(PrivoLia.BarcodeTypeId.Single)) ||
                        data.IsSerialNoProduct.Equals(Convert.ToInt64(PrivoLia.BarcodeTypeId.Serialnumber)) ||
                        data.IsSerialNoProduct.Equals(Convert.ToInt64(PrivoLia.BarcodeTypeId.IMEI)))
                    {
                        totalQty = data.Qty;
                        alreadyRaisedQty = data.PendingRaisedQty;
                    }
                    else
                    {
                        // Non-serial rows again pool Qty and PendingRaisedQty across every detail
                        // row of the same Product.Id.
                        totalQty = _debodyDataSource.Where(x => x.Product.Id.Equals(data.Product.Id)).Sum(x => x.Qty);
                        alreadyRaisedQty = _debodyDataSource.Where(x => x.Product.Id.Equals(data.Product.Id)).Sum(x => x.PendingRaisedQty);

                    }
                    data.Balance = balance;

                    if (_headerData.StorageBin != null)
                        if (_headerData.StorageBin.Id == _headerData.EditBinId)
                        {
                            // As above, the row keeps only its own PendingRaisedQty, while the
                            // compared balance takes the pooled amount.
                            data.Balance = data.Balance + data.PendingRaisedQty;
                            balance = balance + alreadyRaisedQty;
                        }

                    // The same shortfall rule applies, adding a product when its balance is
                    // negative or below the needed quantity.
                    if (balance < 0 || balance < totalQty)
                    {
                        if (negativeBalance != null)
                            if (negativeBalance.Where(x => x.Product.Equals(data.Product.Name)).Count() == 0)
                            {
                                var valuesToWrite = new NegativeBalancesData();
                                valuesToWrite.Product = data.Product.Name;
                                valuesToWrite.Description = data.Product.Description;
                                negativeBalance.Add(valuesToWrite);
                            }
                    }
                }
            return negativeBalance;
        }

        #endregion

        #endregion
    }
}
