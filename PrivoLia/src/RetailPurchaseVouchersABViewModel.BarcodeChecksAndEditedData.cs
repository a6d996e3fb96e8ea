/*
 * Builds and checks the barcode-level rows of a retail purchase voucher. Summary rows are read
 * from XML, and detail rows are then tied back to them by matching twelve attributes. Scanned
 * articles are merged into the detail list, with stock balances drawn from the header's branch,
 * location and storage bin. Rate digits are encoded through a lookup table loaded from a config
 * file, and barcode rows are turned into XML elements for saving or updating. Footer charge and
 * payment totals are also summed here, and the rate table must be loaded before any rate text is
 * requested.
 */
using PrivoLia.RetailModel;
using PrivoLia.TransactionsModel;
using BrivaVio;
using TalleTor;
using TalleTor.Constants;
using TalleTor.DataModel;
using TalleTor.LandevelEnums;
using TalleTor.Helpers;
using System;
using System.Linq;
using System.Collections;
using System.Collections.Generic;
using System.Data;
using System.Windows;
using System.Xml.Linq;
using System.IO;
using MessageType = TalleTor.LandevelEnums.MessageType;

namespace PrivoLia
{
    public partial class RetailPurchaseVouchersABViewModel
    {
        /// <summary>
        /// Turns each child element of data into a summary row, in document order. Every element
        /// must carry all the attributes read below, because XElement.Attribute returns null for a
        /// missing name and reading .Value then throws, which aborts the loop after the rows
        /// already added.
        /// </summary>
        private void FillingSummaryTabValues(XElement data)
        {
            // Running 1-based position of the element, used as the row's ReferenceRNo, so the
            // third element gets 3.
            int count = 0;
            foreach (var item in data.Elements())
            {
                count += 1;
                var purchaseExchangeCancelData = new RPVDetailsData(this);
                purchaseExchangeCancelData.Product = lh.GetItemMstDataByItemName(item.Attribute("Product").Value);
                // Convert.ToDecimal parses with the current culture, so the numeric attributes
                // must be written in that culture's number format.
                purchaseExchangeCancelData.Qty = Convert.ToDecimal(item.Attribute("Qty").Value);
                purchaseExchangeCancelData.Rate = Convert.ToDecimal(item.Attribute("PurchaseRate").Value);
                purchaseExchangeCancelData.DiscRate = Convert.ToDecimal(item.Attribute("DiscRate").Value);
                purchaseExchangeCancelData.VATRate = Convert.ToDecimal(item.Attribute("VATRate").Value);
                purchaseExchangeCancelData.Margin = Convert.ToDecimal(item.Attribute("Margin").Value);
                purchaseExchangeCancelData.SalesRate = Convert.ToDecimal(item.Attribute("SalesRate").Value);
                purchaseExchangeCancelData.SDiscRate = Convert.ToDecimal(item.Attribute("SDiscRate").Value);
                purchaseExchangeCancelData.Add = Convert.ToDecimal(item.Attribute("Add").Value);
                purchaseExchangeCancelData.Less = Convert.ToDecimal(item.Attribute("Less").Value);
                purchaseExchangeCancelData.Brand = lh.GetCommonMstDataByMstName(item.Attribute("Brand").Value);
                purchaseExchangeCancelData.Category = lh.GetCommonMstDataByMstName(item.Attribute("Category").Value);
                purchaseExchangeCancelData.SubCategory = lh.GetCommonMstDataByMstName(item.Attribute("SubCategory").Value);
                purchaseExchangeCancelData.StyleNo = item.Attribute("StyleNo").Value;
                purchaseExchangeCancelData.Style = lh.GetCommonMstDataByMstName(item.Attribute("Style").Value);
                purchaseExchangeCancelData.Variant = lh.GetCommonMstDataByMstName(item.Attribute("Variant").Value);
                // Size is an existing object on the new row, and only its BaseData is replaced.
                purchaseExchangeCancelData.Size.BaseData = lh.GetCommonMstDataByMstName(item.Attribute("Size").Value);
                purchaseExchangeCancelData.Color = lh.GetCommonMstDataByMstName(item.Attribute("Color").Value);
                purchaseExchangeCancelData.Type = lh.GetCommonMstDataByMstName(item.Attribute("Type").Value);
                purchaseExchangeCancelData.SubType = lh.GetCommonMstDataByMstName(item.Attribute("SubType").Value);
                // This position is the key that AssignReferenceRowNoToDetailsTab later copies onto
                // the matching detail rows.
                purchaseExchangeCancelData.ReferenceRNo = count;
                _summaryDataSource.Add(purchaseExchangeCancelData);                
                // Runs after every single add rather than once at the end, so the summary is
                // refreshed as each row arrives.
                UpdateSummaryDataForSummaryTab();
            }
        }

        public void AssignReferenceRowNoToDetailsTab()
        {
            // Assigns the summary row's RefRowNo to each details row
            // that matches it on the unique column data,
            // so that the summary tab can display the proper values.

            if (_debodyDataSource != null && _debodyDataSource.Count > 0 && _summaryDataSource != null && _summaryDataSource.Count > 0)
            {
                // Each summary row is applied in turn, so a detail row that matches several
                // summary rows ends up with the ReferenceRNo of the last one. Detail rows that
                // match none keep whatever value they already had.
                foreach (RPVDetailsData summaryData in _summaryDataSource)
                {
                    // Decimal Equals compares by value, so a Rate of 10.0 matches 10.00. StyleNo
                    // uses string Equals, which is ordinal and case-sensitive, so "ab1" does not
                    // match "AB1".
                    IEnumerable<RPVDetailsData> dataList = _debodyDataSource.Where(n => n.Product.BaseData.Id.Equals(summaryData.Product.BaseData.Id)
                           && n.Size.BaseData.Id.Equals(summaryData.Size.BaseData.Id)
                           && n.Brand.Id.Equals(summaryData.Brand.Id)
                           && n.Category.Id.Equals(summaryData.Category.Id)
                           && n.SubCategory.Id.Equals(summaryData.SubCategory.Id)
                           && n.Rate.Equals(summaryData.Rate)
                           && n.Type.Id.Equals(summaryData.Type.Id)
                           && n.SubType.Id.Equals(summaryData.SubType.Id)
                           && n.Style.Id.Equals(summaryData.Style.Id)
                           && n.Variant.Id.Equals(summaryData.Variant.Id)
                           && n.StyleNo.Equals(summaryData.StyleNo)
                           && n.Color.Id.Equals(summaryData.Color.Id));

                    // Materialised first so the assignments below run over a fixed list.
                    List<RPVDetailsData> filterList = dataList.ToList();

                    if (filterList != null && filterList.Count > 0)
                    {
                        foreach (RPVDetailsData filterData in filterList)
                        {
                            filterData.ReferenceRNo = summaryData.ReferenceRNo;
                        }
                    }
                }
            }
        }



        /// <summary>
        /// Returns false as soon as a body row carries the same barcode, and true when none does or
        /// the list is null or empty. Callers read true as "barcode is free". The comparison is
        /// ordinal and case-sensitive.
        /// </summary>
        public bool CheckSameBarcodeExist(string barCode)
        {
            if (_bodyDataSource != null && _bodyDataSource.Count > 0)
            {
                foreach (RetailPurchaseVouchersABBodyData data in _bodyDataSource)
                {
                    if (data.Barcode.Equals(barCode))
                    {
                        return false;
                    }
                }
            }
            return true;
        }

        /// <summary>
        /// Loads the digit-to-text table used by GetPurchaseRateTextByRate from an XML file next to
        /// the executable, one Key/Value pair per child element. If the file is missing or has no
        /// elements, the current table is left as it is.
        /// </summary>
        private void GetBarcodeSpecificationData()
        {
            string barConfigPath = AppDomain.CurrentDomain.BaseDirectory + "PurchaseRateSpecification.xml";
            if (File.Exists(barConfigPath))
            {
                XElement loadConfig = XElement.Load(barConfigPath);
                if (loadConfig != null && loadConfig.HasElements)
                {
                    foreach (var barcodeXele in loadConfig.Elements())
                    {
                        // Both keys and values must be unique. A pair is rejected if its key is
                        // already used, and equally if its value is already used by another key.
                        List<KeyValuePair<string, string>> tempKeyValuePairlist = bCodeSpecificationList.Where(x => x.Key.Equals(barcodeXele.Attribute("Key").Value)).ToList();
                        List<KeyValuePair<string, string>> tempValueKeyValuePairlist = bCodeSpecificationList.Where(x => x.Value.Equals(barcodeXele.Attribute("Value").Value)).ToList();

                        // On the first duplicate, the whole table is replaced by an empty one and
                        // loading stops, which discards pairs added earlier in this loop too.
                        // Because the check also sees entries from earlier loads, running this
                        // again over the same file empties the table.
                        if ((tempKeyValuePairlist != null && tempKeyValuePairlist.Count > 0) || (tempValueKeyValuePairlist != null && tempValueKeyValuePairlist.Count > 0))
                        {
                            bCodeSpecificationList = new Dictionary<string, string>();
                            break;
                        }
                        else
                        {
                            // This Add cannot hit a duplicate-key exception, since the key was
                            // checked just above.
                            bCodeSpecificationList.Add(barcodeXele.Attribute("Key").Value, barcodeXele.Attribute("Value").Value);                            
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Encodes a rate as text by mapping each decimal digit through the specification table. It
        /// returns an empty string when the rate is zero or negative, or when the table is empty.
        /// </summary>
        internal string GetPurchaseRateTextByRate(decimal rate)
        {
            string specialRateText = string.Empty;

            if (rate > 0)
            {
                if (bCodeSpecificationList != null && bCodeSpecificationList.Count > 0)
                {
                    // Convert.ToInt32 rounds to the nearest whole number and sends halves to the
                    // even neighbour. So 125.5 becomes 126, 124.5 becomes 124, and fractional
                    // digits never reach the encoding.
                    int intRate = Convert.ToInt32(rate);
                    string convertRate = intRate.ToString();

                    foreach (var charac in convertRate)
                    {
                        // Keys are compared as single-character strings, so only table keys that
                        // are one digit long can ever match.
                        List<string> tempBCodeSpecification = bCodeSpecificationList.Where(x => x.Key.Equals(Convert.ToString(charac))).Select(x => x.Value).ToList();
                        if (tempBCodeSpecification != null && tempBCodeSpecification.Count > 0)
                        {
                            // Digits with no entry are skipped rather than failing. With keys "1"
                            // and "2" mapped to "A" and "B" and no "0", a rate of 102 yields "AB".
                            specialRateText += tempBCodeSpecification[0];
                        }
                    }
                }
            }

            return specialRateText;
        }

        /// <summary>
        /// Adds a scanned article to the detail list or merges it into a row already present.
        /// Nothing happens when the article has no product or its product id is not positive, and
        /// the row built here is then dropped.
        /// </summary>
        public void AddArticlesDataToBody(RetailPurchaseVouchersArticleData data)
        {
            RPVDetailsData rPVDetailsData = new RPVDetailsData(this);
            rPVDetailsData.BarcodeNumber = data.Barcode;
            rPVDetailsData.Product = data.Product;
            if (data.Product != null)
            {
                if (data.Product.BaseData.Id > 0)
                {
                    // A row counts as the same article when product, unit, rate and discount match
                    // and the barcode matches regardless of case.
                    List<RPVDetailsData> existedList = _debodyDataSource.Where(x => x.Product.Id.Equals(data.Product.Id)
                                                          && x.Unit.Id.Equals(data.Unit.Id)
                                                          && x.BarcodeNumber.ToLower().Equals(data.Barcode.ToLower())
                                                          && x.Rate.Equals(data.Rate)
                                                          && x.DiscRate.Equals(data.DiscRate)).ToList();

                    // Base-unit data is fetched for the product id to learn whether it is a
                    // serial-number product, and the merge check below needs that.
                    MstBaseUnitData temMstBaseUnitData = new MasterPropertiesHelper().GetMstBaseUnitDataByGivenId(data.Product.BaseData.Id);

                    if (existedList != null && existedList.Count > 0)
                    {
                        // For serial-number products, scanning stops once the existing quantity
                        // has reached the available quantity. With Qty 2 and AvailableQty 2, a
                        // further scan shows the warning and leaves the row unchanged. The check
                        // uses the quantity before this scan is added.
                        if (!temMstBaseUnitData.IsSerialNoProduct.Equals(0) && existedList[0].Qty >= data.AvailableQty)
                        {
                            DataLibCustomMessageBox customMBox = new DataLibCustomMessageBox(BrivaVio.MessageType.Warning, "Already Scanned or Qty exceeded.");
                            customMBox.ShowDialog();
                            return;
                        }
                        // Merging adds the scanned quantity, so Qty 2 plus a scan of 1 gives 3.
                        // The balance is then reread for the header's branch, location and bin.
                        existedList[0].Qty = existedList[0].Qty + data.Qty;
                        existedList[0].Balance = existedList[0].GetBarcodeProductBalanceByBranchAndLocation(_headerData.Branch.BaseData.Id,
                                                                                                            _headerData.Location.Id,
                                                                                                             _headerData.StorageBin.Id,
                                                                                                            existedList[0].Product);

                        // When the header's current bin equals EditBinId, the row's
                        // PendingRaisedQty is added back onto the balance that was just read.
                        if (_headerData.StorageBin.Id.Equals(_headerData.EditBinId)) existedList[0].Balance = existedList[0].Balance + existedList[0].PendingRaisedQty;


                        // The article panel is given the same balance as the row, so both show the
                        // same figure.
                        _articlesData.Balance = existedList[0].Balance;
                    }
                    else
                    {
                        // A new row takes the product's base unit, not data.Unit. The match above
                        // compares against data.Unit.
                        rPVDetailsData.Unit = data.Product.BaseUnit;

                        // With barcode images enabled the scanned article's own image is kept;
                        // otherwise the row falls back to the product's image path.
                        if (LoginUserOptions.EnableBarcodeImage)
                        {
                            rPVDetailsData.ImagePath = data.ImagePath;
                            rPVDetailsData.Image = data.Image;
                        }
                        else
                            rPVDetailsData.ImagePath = rPVDetailsData.Product.ImagePath;

                        rPVDetailsData.HSN = data.HSN;
                        rPVDetailsData.Executive = data.Executive;
                        rPVDetailsData.BarcodeNumber = data.Barcode;
                        rPVDetailsData.Color = data.Color;
                        rPVDetailsData.Size.BaseData = data.Size;
                        rPVDetailsData.Brand = data.ProductBrand;
                        rPVDetailsData.Category = data.ProductCategory;
                        rPVDetailsData.SubCategory = data.ProductSubCategory;
                        rPVDetailsData.Type = data.ProductType;
                        rPVDetailsData.SubType = data.ProductSubType;
                        rPVDetailsData.Style = data.ProductStyle;
                        rPVDetailsData.StyleNo = data.StyleNo;
                        rPVDetailsData.Variant = data.ProductVariant;
                        rPVDetailsData.Qty = data.Qty;
                        rPVDetailsData.Rate = data.Rate;
                        rPVDetailsData.MRP = data.MRP;
                        rPVDetailsData.DiscRate = data.DiscRate;
                        rPVDetailsData.VATRate = data.VATRate;
                        rPVDetailsData.CSTRate = data.CSTRate;
                        rPVDetailsData.LBTRate = data.LBTRate;
                        rPVDetailsData.Margin = data.Margin;
                        rPVDetailsData.SalesRate = data.SalesRate;
                        rPVDetailsData.SDiscRate = data.SDiscRate;
                        // The contra account comes from the voucher header, not from the article.
                        rPVDetailsData.ContraAccount = _headerData.ContraAccount;
                        rPVDetailsData.Balance = rPVDetailsData.GetBarcodeProductBalanceByBranchAndLocation(_headerData.Branch.BaseData.Id,
                                                                                                           _headerData.Location.Id,
                                                                                                           _headerData.StorageBin.Id,
                                                                                                           rPVDetailsData.Product);
                        // Unlike the merge branch, a new row's balance is used as read, without
                        // the PendingRaisedQty adjustment.
                        _articlesData.Balance = rPVDetailsData.Balance;

                        _debodyDataSource.Add(rPVDetailsData);
                    }
                }
            }
        }

        /// <summary>
        /// Returns false when the barcode is already on a detail row whose product type is
        /// serial-number barcode, and true otherwise. An empty barcode always returns true. Rows of
        /// other barcode types are ignored, so their barcodes may repeat.
        /// </summary>
        public bool CheckSameBarcodeExistForPRT(string barCode)
        {
            if (barCode != string.Empty)
            {
                if (_debodyDataSource != null && _debodyDataSource.Count > 0)
                {
                    foreach (RPVDetailsData data in _debodyDataSource)
                    {
                        if (data.Product.IsSerialNoProduct.Equals(Convert.ToInt32(BarcodeTypeId.SerialNoBarcode)))
                        {
                            if (data.BarcodeNumber.Equals(barCode))
                            {
                                return false;
                            }
                        }
                    }
                }
            }
            return true;
        }

        /// <summary>
        /// Builds one barcode element for a body row, carrying the sales rate and sales discount
        /// under the Rate and DiscRate names. AddlCommissionRate and MRP are fixed at 0 and PartNo2
        /// is empty, while branch, location and bin come from the header.
        /// </summary>
        public XElement GetProductsDataXElementForBarcodeUpDatingForBST(RetailPurchaseVouchersABBodyData data)
        {
            XElement PBSObj = new XElement("ProductsBarcodeData",
                    new XAttribute("ProductId", data.Product.BaseData.Id),
                        new XAttribute("BrandId", data.Brand.Id),
                        new XAttribute("CategoryId", data.Category.Id),
                        new XAttribute("SubCategoryId", data.SubCategory.Id),
                        new XAttribute("TypeId", data.Type.Id),
                        new XAttribute("SubTypeId", data.SubType.Id),
                        new XAttribute("StyleId", data.Style.Id),
                        new XAttribute("SizeId", data.BaseSize.BaseData.Id),
                        new XAttribute("StyleNo", data.StyleNo),
                        new XAttribute("Barcode", data.Barcode),
                        new XAttribute("ColorId", data.Color.Id),
                        new XAttribute("Qty", data.Qty),
                        new XAttribute("Rate", data.SalesRate),
                        new XAttribute("DiscRate", data.SDiscRate),
                        new XAttribute("LocationId", _headerData.Location.Id),
                        new XAttribute("VariantId", data.Variant.Id),
                        new XAttribute("AddlCommissionRate", 0),
                        new XAttribute("PartNo2", string.Empty),
                        new XAttribute("MRP", 0),
                        new XAttribute("BranchId", _headerData.Branch.BaseData.Id),
                        new XAttribute("BinId", _headerData.StorageBin.Id));

            return PBSObj;
        }

        /// <summary>
        /// Wraps every row of beforeEditingList in a ProductsBarcode root. A null or empty list
        /// gives a root with no children.
        /// </summary>
        public XElement GetEditedDataInXelementForm()
        {
            XElement xEle = new XElement("ProductsBarcode");
            if (beforeEditingList != null && beforeEditingList.Count > 0)
            {
                foreach (RetailPurchaseVouchersBodyData data in beforeEditingList)
                {
                    // Each element carries both the header's current BinId and its EditBinId, so
                    // the reader sees the bin now selected beside the bin stored for the edit.
                    XElement PBSObj = new XElement("ProductsBarcodeData",
                        new XAttribute("Barcode", data.BarcodeNumber),
                            new XAttribute("ProductId", data.Product.BaseData.Id),
                            new XAttribute("ColorId", data.Color.Id),
                            new XAttribute("SizeId", data.Size.BaseData.Id),
                            new XAttribute("BrandId", data.Brand.Id),
                            new XAttribute("CategoryId", data.Category.Id),
                            new XAttribute("SubCategoryId", data.SubCategory.Id),
                            new XAttribute("TypeId", data.Type.Id),
                            new XAttribute("SubTypeId", data.SubType.Id),
                            new XAttribute("StyleId", data.Style.Id),
                            new XAttribute("VariantId", data.Variant.Id),
                            new XAttribute("Qty", data.Qty),
                            new XAttribute("Rate", data.SalesRate),
                            new XAttribute("StyleNo", data.StyleNo),
                            new XAttribute("DiscRate", data.SDiscRate),
                            new XAttribute("AddlCommissionRate", data.AddlCommissionRate),
                            new XAttribute("PartNo2", data.PartNo2),
                            new XAttribute("MRP", data.MRP),
                            new XAttribute("BranchId", _headerData.Branch.BaseData.Id),
                            new XAttribute("LocationId", _headerData.Location.Id),
                            new XAttribute("BinId", _headerData.StorageBin.Id),
                            new XAttribute("EditedBinId", _headerData.EditBinId));

                    xEle.Add(PBSObj);
                }
            }
            return xEle;
        }

        /// <summary>
        /// Same shape as GetEditedDataInXelementForm but for beforeEditingListForBST. PendingId and
        /// BatchId are fixed at 0, and the element has no branch, location or bin attributes.
        /// </summary>
        public XElement GetEditedDataInXelementFormForBSR()
        {
            XElement xEle = new XElement("ProductsBarcode");
            if (beforeEditingListForBST != null && beforeEditingListForBST.Count > 0)
            {
                foreach (RetailPurchaseVouchersABBodyData data in beforeEditingListForBST)
                {
                    XElement PBSObj = new XElement("ProductsBarcodeData",
                         new XAttribute("Barcode", data.Barcode),
                         new XAttribute("PendingId", 0),
                            new XAttribute("ProductId", data.Product.BaseData.Id),
                            new XAttribute("BatchId", 0),
                            new XAttribute("ColorId", data.Color.Id),
                            new XAttribute("SizeId", data.BaseSize.BaseData.Id),
                            new XAttribute("BrandId", data.Brand.Id),
                            new XAttribute("CategoryId", data.Category.Id),
                            new XAttribute("SubCategoryId", data.SubCategory.Id),
                            new XAttribute("TypeId", data.Type.Id),
                            new XAttribute("SubTypeId", data.SubType.Id),
                            new XAttribute("StyleId", data.Style.Id),
                            new XAttribute("VariantId", data.Variant.Id),
                            new XAttribute("Qty", data.Qty),
                            new XAttribute("Rate", data.SalesRate),
                            new XAttribute("StyleNo", data.StyleNo),
                            new XAttribute("DiscRate", data.SDiscRate));

                    xEle.Add(PBSObj);
                }
            }            
            return xEle;
        }

        /// <summary>
        /// Builds one sales-barcode element per detail row, in list order, tagged with the current
        /// menu item and transaction id.
        /// </summary>
        public XElement GetUniqueProductBarcodeUpdationforPRT()
        {
            XElement xEle = new XElement("ProductsBarcodeSales");

            // 1-based position counter. It fills both RNo and RefRowNo, so the second row gets 2
            // in each, rather than the ReferenceRNo held on the row.
            int unqRNo = 0;
            foreach (RPVDetailsData data in _debodyDataSource)
            {
                unqRNo += 1;

                XElement PBSObj = new XElement("ProductsBarcodeSalesData",
                    new XAttribute("MenuItemId", _menuItemId),
                    new XAttribute("TransId", _transId),
                    new XAttribute("RNo", unqRNo),
                    new XAttribute("ProductId", data.Product.BaseData.Id),
                    new XAttribute("BatchId", 0),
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
                    new XAttribute("RefRowNo", unqRNo),
                    new XAttribute("VariantId", data.Variant.Id),
                    new XAttribute("AddlCommissionRate", data.AddlCommissionRate),
                    new XAttribute("BranchId", _headerData.Branch.BaseData.Id),
                    new XAttribute("LocationId", _headerData.Location.Id),
                    new XAttribute("BinId", _headerData.StorageBin.Id),
                    new XAttribute("PartNo2", data.PartNo2),
                    new XAttribute("MRP", data.MRP));

                xEle.Add(PBSObj);
            }

            return xEle;
        }

        /// <summary>
        /// Rewrites a barcode element in place so it uses sales pricing. The element must already
        /// have Rate, SalesRate and SDiscRate. It must not already have DiscRate, because
        /// XElement.Add throws when an attribute name is already present.
        /// </summary>
        public void SettingSalesAndDiscRate(XElement xele)
        {
            if (xele != null && xele.HasAttributes)
            {
                xele.Attribute("Rate").Value = xele.Attribute("SalesRate").Value;
                xele.Add(new XAttribute("DiscRate", xele.Attribute("SDiscRate").Value));
                // Header branch, location and bin fill in only what is missing, so values the
                // element already carries are kept.
                if (xele.Attribute("BranchId") == null)
                {
                    xele.Add(new XAttribute("BranchId", _headerData.Branch.BaseData.Id));
                }
                if (xele.Attribute("LocationId") == null)
                {
                    xele.Add(new XAttribute("LocationId", _headerData.Location.Id));
                }

                if (xele.Attribute("BinId") == null)
                {
                    xele.Add(new XAttribute("BinId", _headerData.StorageBin.Id));
                }

                // A missing commission rate defaults to 0, the same as the other builders here.
                if (xele.Attribute("AddlCommissionRate") == null)
                {
                    xele.Add(new XAttribute("AddlCommissionRate", 0));
                }
            }
        }

        /// <summary>
        /// Enumerable.Sum returns 0 for an empty collection, so an empty grid clears the footer
        /// totals rather than leaving old values.
        /// </summary>
        public void UpdateChargedDeductionsSummary()
        {
            _footerData.Charges = _chargesDeductionDataSource.Sum(x => x.Charges);
            _footerData.Deductions = _chargesDeductionDataSource.Sum(x => x.Deductions);
        }

        /// <summary>
        /// Same summing rule as the charges total: no payment rows gives 0.
        /// </summary>
        public void UpdatePaymentsSummary()
        {
            _footerData.Payments = _paymentsDataSource.Sum(x => x.Amount);
        }

        /// <summary>
        /// Valid only when the list is non-empty and every row has a positive product id and
        /// quantity. Rows whose product type is serial, IMEI or chassis must also have a barcode.
        /// An empty list returns false, and the first failing row returns false at once, so one row
        /// with Qty 0 among valid rows fails the whole check.
        /// </summary>
        public bool BarcodeValidationForRetailOSandPV()
        {
            bool isValid = false;
            if (_retailPurchaseVouchersProductsBodyDataSource.Count > 0)
            {
                foreach (RetailPurchaseVouchersBodyData data in _retailPurchaseVouchersProductsBodyDataSource)
                {
                    if (data.Product.BaseData.Id > 0 && data.Qty > 0)
                    {
                        if (data.Product.IsSerialNoProduct.Equals(Convert.ToInt32(BarcodeTypeId.SerialNoBarcode))
                            || data.Product.IsSerialNoProduct.Equals(Convert.ToInt32(BarcodeTypeId.IMEINoBarcode))
                            || data.Product.IsSerialNoProduct.Equals(Convert.ToInt32(BarcodeTypeId.ChassisNoBarcode)))
                        {
                            if (!string.IsNullOrEmpty(data.BarcodeNumber))
                            {
                                isValid = true;
                            }
                            else
                            {
                                return false;
                            }
                        }
                        else
                        {
                            isValid = true;
                        }
                    }
                    else
                    {
                        return false;
                    }
                }
            }
            return isValid;
        }

        /// <summary>
        /// Builds the save element for a single row, carrying the purchase Rate and DiscRate rather
        /// than the sales figures used by the other builders. Size comes from SizeCommonmstData,
        /// AddlCommissionRate is fixed at 0 and PartNo2 is empty.
        /// </summary>
        public XElement GetUniqueProductBarcodeXElementForSave(RetailPurchaseVouchersBodyData data)
        {
            XElement PBSObj = new XElement("ProductsBarcodeSalesData",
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
                new XAttribute("LocationId", _headerData.Location.Id),
                new XAttribute("BinId", _headerData.StorageBin.Id));

            return PBSObj;
        }
    }
}
