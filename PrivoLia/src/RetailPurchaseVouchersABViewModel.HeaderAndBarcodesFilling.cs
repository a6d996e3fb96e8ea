/*
 * Rebuilds a retail purchase voucher's view-model state from XML holding a saved transaction:
 * header fields, summary totals, charges and deductions, payments, and barcode product rows for
 * two row types. The fillers share _headerData, _footerData and several bound collections. The
 * header must be filled first, because the later fillers copy Date, TaxClass, Branch, Party,
 * Location, StorageBin and ContraAccount from _headerData. Barcode rows also query the database
 * for each barcode's stock status and, when enabled, its image. The public method at the end is
 * the entry point for stock-transfer data and dispatches Header and Products elements.
 */
using TalleTor;
using TalleTor.Helpers;
using TalleTor.Constants;
using TalleTor.LandevelEnums;
using TalleTor.DataModel;
using PrivoLia.TransactionsModel;
using PrivoLia.RetailModel;
using System.Xml.Linq;
using System.Data;
using System.Windows.Controls;
using System.Windows;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Xml.XPath;
using System.Text;
using System.Drawing;

namespace PrivoLia
{
    public partial class RetailPurchaseVouchersABViewModel
    {
        #region FillValuesOfTheTransactionForTheEditedVoucherNoForSTB
        /// <summary>
        /// Reads charges, deductions and round-off type into _footerData from each child named
        /// SummaryData and ignores every other child. With several SummaryData children, the last
        /// one wins.
        /// </summary>
        private void ChargesDeductionsCollectionFillingProcess(XElement headerXEle)
        {
            foreach (XElement rowXElement in headerXEle.Elements())
            {
                if (rowXElement.Name.ToString() == "SummaryData")
                {
                    _footerData.Charges = Convert.ToDecimal(rowXElement.Attribute("Charges").Value);

                    _footerData.Deductions = Convert.ToDecimal(rowXElement.Attribute("Deductions").Value);

                    // RoundoffTypeId is parsed inside the predicate, so it is converted once per
                    // list entry, and a missing or non-numeric attribute throws. When no entry
                    // matches, RoundoffType keeps whatever it held before.
                    List<MstType> roundOff = roundoffTypeList.Where(x => x.Id.Equals(Convert.ToInt64(rowXElement.Attribute("RoundoffTypeId").Value))).ToList();

                    // ToList never returns null, so only Count decides here. Taking [0] means the
                    // first match is used if Ids repeat.
                    if (roundOff != null && roundOff.Count > 0)
                    {
                        _footerData.RoundoffType = roundOff[0];
                    }
                }
            }
        }

        /// <summary>
        /// Copies header attributes into _headerData and _transId. Every child element is processed
        /// and overwrites the same fields, so the last child wins. Each attribute read through
        /// .Value without a null check is required: if it is missing, Attribute returns null and
        /// .Value throws NullReferenceException.
        /// </summary>
        private void HeaderFillingValues(XElement headerXEle, bool editMode)
        {
            foreach (XElement headerDataXEle in headerXEle.Elements())
            {
                // In edit mode the TransId attribute is required; otherwise _transId is reset to
                // 0, so the loaded values carry no stored transaction id.
                if (editMode)
                {
                    _transId = Convert.ToInt64(headerDataXEle.Attribute("TransId").Value);
                }
                else
                {
                    _transId = 0;
                }

                if (_headerData.AgainstInvNo != 0 && _articlesData.InvNo != null)
                {
                }

                _headerData.Date = Convert.ToDateTime(headerDataXEle.Attribute("Date").Value);
                _headerData.Branch = lh.GetPartyMstDataByGivenList(headerDataXEle.Attribute("BranchId").Value, BranchList);
                _headerData.Location = lh.GetCommonMstDataByGivenList(headerDataXEle.Attribute("LocationId").Value, LocationList);
                _headerData.ContraAccount = lh.GetPartyMstDataByGivenList(headerDataXEle.Attribute("ContraAccountId").Value, ContraAccountList);
                _headerData.Party = lh.GetPartyMstDataByGivenList(headerDataXEle.Attribute("AccountId").Value, PartyList);
                _headerData.DueDate = Convert.ToDateTime(headerDataXEle.Attribute("DueDate").Value);
                _headerData.TaxClass = lh.GetCommonMstData(headerDataXEle.Attribute("TaxClassId").Value);
                _headerData.PriceList = lh.GetCommonMstData(headerDataXEle.Attribute("PriceListId").Value);
                // Inclusive is read from the OrderVNoId attribute, parsed as an int and then
                // turned into a bool. So "0" gives false, "1" or "5" gives true, and "true" throws
                // FormatException.
                _headerData.Inclusive = Convert.ToBoolean(Convert.ToInt32(headerDataXEle.Attribute("OrderVNoId").Value));
                _headerData.SalesPriceList = lh.GetCommonMstData(headerDataXEle.Attribute("MRVNoId").Value);
                _headerData.VoucherType = lh.GetCommonMstData(headerDataXEle.Attribute("VoucherTypeId").Value);

                _headerData.Executive = lh.GetCommonMstData(headerDataXEle.Attribute("ExecutiveId").Value);

                _headerData.RefBillNo = headerDataXEle.Attribute("RefBillNo").Value;
                _headerData.RefBillDate = Convert.ToDateTime(headerDataXEle.Attribute("RefBillDate").Value);
                // AgainstInvNo is taken from the AreaId attribute as an Int32.
                _headerData.AgainstInvNo = Convert.ToInt32(headerDataXEle.Attribute("AreaId").Value);
                // InvTransId and Excess (read from WarehouseId) are optional. When the attribute
                // is absent, the previous value on _headerData stays.
                if (headerDataXEle.Attribute("InvTransId") != null) _headerData.InvTransId = Convert.ToInt64(headerDataXEle.Attribute("InvTransId").Value);
                if (headerDataXEle.Attribute("WarehouseId") != null) _headerData.Excess = Convert.ToInt32(headerDataXEle.Attribute("WarehouseId").Value);
                _headerData.StorageBin = lh.GetCommonMstDataByGivenList(headerDataXEle.Attribute("BinId").Value, StorageBinList);
                // EditBinId records the Id of the bin just loaded. StorageBin must be non-null
                // here, or this line throws.
                _headerData.EditBinId = _headerData.StorageBin.Id;
                // The LRNo attribute is stored on _articlesData.InvNo rather than on _headerData.
                _articlesData.InvNo = headerDataXEle.Attribute("LRNo").Value;

                // The barcode policy is matched by the BEDAccountId attribute against each
                // policy's BaseData.Id. If the attribute is absent or nothing matches,
                // BarcodePolicyData is left unchanged and the first match wins.
                if (headerDataXEle.Attribute("BEDAccountId") != null)
                {
                    List<BarcodePolicyMstData> barPolicy = BarcodePolicyDataList.Where(x => x.BaseData.Id.Equals(Convert.ToInt64(headerDataXEle.Attribute("BEDAccountId").Value))).ToList();

                    if (barPolicy != null && barPolicy.Count > 0)
                    {
                        _headerData.BarcodePolicyData = barPolicy[0];
                    }
                }

                // Waybill must exist but may be empty. An empty string skips the parse, so
                // BillMargin keeps its prior value; whitespace-only text still reaches
                // Convert.ToDecimal and throws FormatException.
                if (headerDataXEle.Attribute("Waybill").Value != string.Empty)
                {
                    _headerData.BillMargin = Convert.ToDecimal(headerDataXEle.Attribute("Waybill").Value);
                }

                _headerData.Remarks = headerDataXEle.Attribute("Remarks").Value;
            }
        }

        /// <summary>
        /// Reads total quantity, total discount and the add and less amounts into _headerData. All
        /// four attributes are required, and each child overwrites them, so the last child wins.
        /// </summary>
        private void HeaderValidDataFillingValues(XElement headerXEle)
        {
            foreach (XElement headerDataXEle in headerXEle.Elements())
            {
                _headerData.TotalValidationQty = Convert.ToDecimal(headerDataXEle.Attribute("TotalQty").Value);
                _headerData.TotalDisc = Convert.ToDecimal(headerDataXEle.Attribute("TotalDisc").Value);
                _headerData.Add = Convert.ToDecimal(headerDataXEle.Attribute("AddValue").Value);
                _headerData.Less = Convert.ToDecimal(headerDataXEle.Attribute("LessValue").Value);
            }
        }

        /// <summary>
        /// Rebuilds _chargesDeductionDataSource. Clearing first keeps a reload from stacking
        /// entries. Example: two ChargesDeductionsData children give three entries, the two loaded
        /// rows plus one blank row at the end. It reads _headerData.Date and TaxClass, so the
        /// header must already be filled.
        /// </summary>
        private void ChargesDeductionsFillingValues(XElement headerXEle)
        {
            _chargesDeductionDataSource.Clear();
            foreach (XElement dataXele in headerXEle.Elements())
            {
                if (dataXele.Name.ToString() == "ChargesDeductionsData")
                {
                    ChargesDeductionData accData = new ChargesDeductionData(_headerData.Date, 1, _headerData.TaxClass, "1");// "1" is LineInfo

                    // Charges rows resolve their account from the AccountId attribute; payment
                    // rows use ContraAccountId instead.
                    accData.Account = lh.GetMasterDataFromDataBaseUsingMstId(dataXele.Attribute("AccountId").Value);
                    accData.Charges = Convert.ToDecimal(dataXele.Attribute("Charges").Value);
                    accData.Deductions = Convert.ToDecimal(dataXele.Attribute("Deductions").Value);

                    // An ExecutiveId that matches no ExecutiveList entry leaves Executive as the
                    // constructor set it; with duplicate Ids, the first match wins.
                    List<CommonMstData> ExecList = ExecutiveList.Where(x => x.Id.Equals(Convert.ToInt64(dataXele.Attribute("ExecutiveId").Value))).ToList();

                    if (ExecList != null && ExecList.Count > 0)
                    {
                        accData.Executive = ExecList[0];
                    }
                    // The stored LineInfo replaces the value passed to the constructor.
                    accData.LineInfo = dataXele.Attribute("LineInfo").Value;

                    _chargesDeductionDataSource.Add(accData);
                }
            }

            // Exactly one blank entry is appended after the loaded rows. With no matching
            // children, the collection holds only this entry.
            _chargesDeductionDataSource.Add(new ChargesDeductionData(_headerData.Date, 1, _headerData.TaxClass, "1"));// "1" is LineInfo
        }

        /// <summary>
        /// Rebuilds _paymentsDataSource in the same shape as the charges list: clear, one entry per
        /// AccountsData child, then one blank entry at the end. Every attribute read below is
        /// required.
        /// </summary>
        private void PaymentsDataFillingProcess(XElement headerXEle) // Getting Payments Data
        {
            _paymentsDataSource.Clear();
            foreach (XElement dataXEle in headerXEle.Elements())
            {
                if (dataXEle.Name.ToString() == "AccountsData")
                {
                    PaymentsData pay = new PaymentsData(1);

                    pay.Account = lh.GetMasterDataFromDataBaseUsingMstId(dataXEle.Attribute("ContraAccountId").Value);
 
                    pay.Amount = Convert.ToDecimal(dataXEle.Attribute("Amount").Value);

                    pay.InstrumentType = dataXEle.Attribute("InstrumentType").Value;

                    pay.InstrumentNo = dataXEle.Attribute("InstrumentNo").Value;

                    // Convert.ToDateTime parses with the current culture, and an empty
                    // InstrumentDate attribute throws FormatException.
                    pay.InstrumentDate = Convert.ToDateTime(dataXEle.Attribute("InstrumentDate").Value);

                    pay.InstrumentDetails = dataXEle.Attribute("InstrumentDetails").Value;

                    pay.Executive = lh.GetCommonMstData(dataXEle.Attribute("ExecutiveId").Value);

                    pay.LineInfo = dataXEle.Attribute("LineInfo").Value;

                    _paymentsDataSource.Add(pay);
                }
            }

            // Even with no AccountsData children, this blank entry is added, so the collection
            // always ends with one.
            _paymentsDataSource.Add(new PaymentsData(1));
        }

        /// <summary>
        /// Builds one RetailPurchaseVouchersBodyData per ProductsBarcodesData child and appends it
        /// to _retailPurchaseVouchersProductsBodyDataSource. That collection is not cleared here,
        /// so a second call adds the rows again. Fields come from the article element, its
        /// ProductsData grandchildren and the ProductMarginData elements below those.
        /// </summary>
        private void ProductBarcodesFillingValues(XElement headerXEle)
        {
            foreach (XElement articleXele in headerXEle.Elements())
            {
                if (articleXele.Name.ToString() == "ProductsBarcodesData")
                {
                    RetailPurchaseVouchersBodyData data = new RetailPurchaseVouchersBodyData(this);
                    data.Product = lh.GetProductMstItemMstDataById(articleXele.Attribute("ProductId").Value);
                    data.BarcodeNumber = (string)articleXele.Attribute("Barcode").Value;

                    // For serial-type products, the stock procedure is asked whether the barcode
                    // exists for this user's branch, location and bin. A result of 1 marks the row
                    // unsold (IsSold 0), and any other integer marks it sold. A null result
                    // converts to 0, while non-numeric text throws FormatException.
                    if (data.Product.IsSerialNoProduct.Equals((long)(BarcodeTypeId.SERIAL)))
                    {
                        XElement passXml = new XElement("Barcode",
                       new XElement("BarcodeData",
                           new XAttribute("UserId", TalleTor.Constants.LoginUserSession._userId),
                           new XAttribute("BranchId", _headerData.Branch.BaseData.Id),
                           new XAttribute("LocationId", _headerData.Location.Id),
                           new XAttribute("BinId", _headerData.StorageBin.Id),
                           new XAttribute("Barcode", data.BarcodeNumber)));

                        string result = dch.GetResultFromDataBase(SPName.PR_FETCH_STOCK.ToString(), passXml, TransType.BARCODE_EXISTS.ToString());
                        int statuscount = Convert.ToInt32(result);

                        if (statuscount == 1)
                        {
                            data.IsSold = 0;
                        }
                        else
                        {
                            data.IsSold = 1;
                        }
                    }

                    // Capillary products query with only the barcode and BARCODE_EXISTS_BOTH, and
                    // the mapping is reversed: a result of 1 sets IsSold to 1, anything else sets
                    // it to 0.
                    if (data.Product.IsSerialNoProduct.Equals((long)(BarcodeTypeId.CAPILLARY)))
                    {
                        XElement passXml = new XElement("Barcode",
                       new XElement("BarcodeData", new XAttribute("Barcode", data.BarcodeNumber)));

                        string result = dch.GetResultFromDataBase(SPName.PR_FETCH_STOCK.ToString(), passXml, TransType.BARCODE_EXISTS_BOTH.ToString());
                        int statuscount = Convert.ToInt32(result);

                        if (statuscount == 1)
                        {
                            data.IsSold = 1;
                        }
                        else
                        {
                            data.IsSold = 0;
                        }
                    }

                    data.Color = lh.GetCommonMstData(articleXele.Attribute("ColorId").Value);
                    data.Brand = lh.GetCommonMstData(articleXele.Attribute("BrandId").Value);
                    data.SizeCommonmstData = lh.GetCommonMstData(articleXele.Attribute("SizeId").Value);

                    /******Image Filling*******************************************************************/

                    BarcodeImageFilling(data);

                    /**************************************************************************************/
                    data.Category = lh.GetCommonMstData(articleXele.Attribute("CategoryId").Value);
                    data.SubCategory = lh.GetCommonMstData(articleXele.Attribute("SubCategoryId").Value);
                    data.Type = lh.GetCommonMstData(articleXele.Attribute("TypeId").Value);
                    data.SubType = lh.GetCommonMstData(articleXele.Attribute("SubTypeId").Value);
                    data.Style = lh.GetCommonMstData(articleXele.Attribute("StyleId").Value);
                    // StyleNo and PartNo2 are optional; without them, the row keeps its
                    // constructor values.
                    if (articleXele.Attribute("StyleNo") != null)
                    {
                        data.StyleNo = articleXele.Attribute("StyleNo").Value;
                    }
                    if (articleXele.Attribute("PartNo2") != null)
                    {
                        data.PartNo2 = articleXele.Attribute("PartNo2").Value;
                    }
                    data.Variant = lh.GetCommonMstData(articleXele.Attribute("VariantId").Value);
                    data.Qty = Convert.ToDecimal(articleXele.Attribute("Qty").Value);
                    data.Rate = Convert.ToDecimal(articleXele.Attribute("Rate").Value);

                    if (articleXele.Attribute("MRP") != null)
                    {
                        data.MRP = Convert.ToDecimal(articleXele.Attribute("MRP").Value);
                    }

                    // PurchaseRateText is derived from the Rate just read from the article, so it
                    // must follow that assignment.
                    data.PurchaseRateText = GetPurchaseRateTextByRate(data.Rate);

                    if (articleXele.Attribute("SDiscRate") != null)
                        data.SDiscRate = Convert.ToDecimal(articleXele.Attribute("SDiscRate").Value);

                    // Header values are copied onto every row, which is why HeaderFillingValues
                    // has to run first.
                    data.Date = _headerData.Date;
                    data.Branch = _headerData.Branch;
                    data.Party = _headerData.Party;
                    data.RefBillDate = _headerData.RefBillDate;
                    data.RefBillNo = _headerData.RefBillNo;
                    data.Remarks = _headerData.Remarks;

                    // RefRowNo is required and must parse as an Int32.
                    data.ReferenceRNo = Convert.ToInt32(articleXele.Attribute("RefRowNo").Value);

                    // Walks the article's grandchildren. Only those named ProductsData fill unit,
                    // price and tax fields, and several ProductsData grandchildren would overwrite
                    // one another, with the last one winning.
                    foreach (XElement rowXEle in articleXele.Elements().Elements())
                    {
                        if (rowXEle.Name.ToString() == "ProductsData")
                        {
                            data.Unit = lh.GetCommonMstData(rowXEle.Attribute("UnitId").Value);
                            data.Branch = _headerData.Branch;
                            data.Party = _headerData.Party;

                            data.Gross = Convert.ToDecimal(rowXEle.Attribute("Gross").Value);

                            data.RNo = Convert.ToInt32(rowXEle.Attribute("RNo").Value);

                            data.ContraAccount = lh.GetPartyMstDataByGivenList(rowXEle.Attribute("ContraAccountId").Value, ContraAccountList);
                            // A row whose contra account resolves to an entry with Id 0 falls back
                            // to the header's contra account.
                            if (data.ContraAccount.BaseData.Id == 0)
                            {
                                data.ContraAccount = _headerData.ContraAccount;
                            }

                            data.DiscRate = Convert.ToDecimal(rowXEle.Attribute("DiscRate").Value);
                            data.Disc = Convert.ToDecimal(rowXEle.Attribute("Disc").Value);
                            data.VATRate = Convert.ToDecimal(rowXEle.Attribute("VATRate").Value);
                            data.VAT = Convert.ToDecimal(rowXEle.Attribute("VAT").Value);

                            if (rowXEle.Attribute("ServiceTaxRate") != null)
                            {
                                // ServiceTaxRate goes to STRate when the row's taxTypeId equals
                                // either listed TaxType value, and to LBTRate otherwise. The test
                                // uses taxTypeId as the row holds it at this point, and nothing in
                                // this method assigns it.
                                if (data.taxTypeId.Equals(Convert.ToInt32(TaxType.CST_10_P_D2DIV_1)) || data.taxTypeId.Equals(Convert.ToInt32(TaxType.CST_10_P_D2DIV_1_AT_L5_E_D2DIV_2YEARSAC)))
                                    data.STRate = Convert.ToDecimal(rowXEle.Attribute("ServiceTaxRate").Value);
                                else
                                    data.LBTRate = Convert.ToDecimal(rowXEle.Attribute("ServiceTaxRate").Value);
                            }

                            data.CSTRate = Convert.ToDecimal(rowXEle.Attribute("CSTRate").Value);
                            data.CST = Convert.ToDecimal(rowXEle.Attribute("CST").Value);

                            if (rowXEle.Attribute("EdCessRate") != null)
                            {
                                // EdCessRate follows the same rule: CessRate for the two listed
                                // tax types, EdCessRate for all others.
                                if (data.taxTypeId.Equals(Convert.ToInt32(TaxType.CST_10_P_D2DIV_1)) || data.taxTypeId.Equals(Convert.ToInt32(TaxType.CST_10_P_D2DIV_1_AT_L5_E_D2DIV_2YEARSAC)))
                                    data.CessRate = Convert.ToDecimal(rowXEle.Attribute("EdCessRate").Value);
                                else
                                    data.EdCessRate = Convert.ToDecimal(rowXEle.Attribute("EdCessRate").Value);
                            }
                            data.Net = Convert.ToDecimal(rowXEle.Attribute("Net").Value);

                            // Margin is taken from AddlDiscRate and SalesRate from AddlDisc.
                            data.Margin = Convert.ToDecimal(rowXEle.Attribute("AddlDiscRate").Value);
                            data.SalesRate = Convert.ToDecimal(rowXEle.Attribute("AddlDisc").Value);
                        }
                        // This loop runs for every grandchild, not only ProductsData, and looks
                        // two levels below it. Each ProductMarginData found overwrites Add and
                        // Less, so the last one wins.
                        foreach (XElement rowsEle in rowXEle.Elements().Elements())
                        {
                            if (rowsEle.Name.ToString() == "ProductMarginData")
                            {
                                data.Add = Convert.ToDecimal(rowsEle.Attribute("Add").Value);
                                data.Less = Convert.ToDecimal(rowsEle.Attribute("Less").Value);
                            }
                        }
                    }
                    // The row is added only after every field, including sold status and image,
                    // has been set.
                    _retailPurchaseVouchersProductsBodyDataSource.Add(data);
                }
            }
        }

        /// <summary>
        /// Does nothing when EnableBarcodeImage is off. Otherwise it fetches the barcode's image
        /// rows and reads each non-null first-column byte array as UTF-16 text holding Base64, then
        /// decodes it. For example, bytes spelling the UTF-16 text "AQID" decode to {1, 2, 3}.
        /// Every row is decoded and the last non-empty result wins, while invalid Base64 throws
        /// FormatException.
        /// </summary>
        private void BarcodeImageFilling(RetailPurchaseVouchersBodyData data)
        {
            if (LoginUserOptions.EnableBarcodeImage)
            {
                XElement passXml = new XElement("Image", new XElement("ImageData",
                    new XAttribute("Barcode", data.BarcodeNumber)));

                DataTable dt = dch.GetDataTableForWithoutXMLQueries(SPName.CM_FETCH_DATA.ToString(), passXml, TransType.GET_BARCODE_IMAGE.ToString());

                if (dt != null && dt.Rows != null && dt.Rows.Count > 0)
                {
                    foreach (DataRow dataRow in dt.Rows)
                    {
                        // A DBNull in the first column is read as null and skipped by the null
                        // check below.
                        byte[] byteImage = dataRow[0] as byte[];

                        if (byteImage != null)
                        {
                            byte[] imageBytes = Convert.FromBase64String(System.Text.Encoding.Unicode.GetString(byteImage));

                            // FromBase64String never returns null, but an empty string yields a
                            // zero-length array. That case is skipped, so Image keeps its previous
                            // value.
                            if (imageBytes != null && imageBytes.Count() > 0)
                            {
                                data.Image = imageBytes;
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Builds RPVDetailsData rows from ProductsBarcodesDataForPRT children into
        /// _debodyDataSource, which is not cleared here. Unlike the retail row filler, it runs no
        /// sold-status query. It also reads BatchId and MarginAmt, starts PendingRaisedQty at Qty,
        /// and takes Rate from the ProductsData row.
        /// </summary>
        private void ProductBarcodesFillingValuesForPRT(XElement headerXEle)
        {
            foreach (XElement articleXElement in headerXEle.Elements())
            {
                if (articleXElement.Name.ToString() == "ProductsBarcodesDataForPRT")
                {
                    RPVDetailsData data = new RPVDetailsData(this);
                    data.Product = lh.GetProductMstItemMstDataById(articleXElement.Attribute("ProductId").Value);

                    data.BarcodeNumber = (string)articleXElement.Attribute("Barcode").Value;

                    /******Image Filling*******************************************************************/

                    BarcodeImageFillingProcess(data);

                    /**************************************************************************************/
                    data.Color = lh.GetCommonMstData(articleXElement.Attribute("ColorId").Value);
                    data.Brand = lh.GetCommonMstData(articleXElement.Attribute("BrandId").Value);
                    // Only Size.BaseData is assigned, so data.Size must already be non-null after
                    // construction.
                    data.Size.BaseData = lh.GetCommonMstData(articleXElement.Attribute("SizeId").Value);
                    data.Category = lh.GetCommonMstData(articleXElement.Attribute("CategoryId").Value);
                    data.SubCategory = lh.GetCommonMstData(articleXElement.Attribute("SubCategoryId").Value);
                    data.Type = lh.GetCommonMstData(articleXElement.Attribute("TypeId").Value);
                    data.SubType = lh.GetCommonMstData(articleXElement.Attribute("SubTypeId").Value);
                    data.Style = lh.GetCommonMstData(articleXElement.Attribute("StyleId").Value);
                    if (articleXElement.Attribute("StyleNo") != null)
                    {
                        data.StyleNo = articleXElement.Attribute("StyleNo").Value;
                    }

                    if (articleXElement.Attribute("PartNo2") != null)
                    {
                        data.PartNo2 = articleXElement.Attribute("PartNo2").Value;
                    }

                    if (articleXElement.Attribute("BatchId") != null)
                    {
                        // BatchId is optional and parsed as Int64.
                        data.BatchId = Convert.ToInt64(articleXElement.Attribute("BatchId").Value);
                    }

                    data.Variant = lh.GetCommonMstData(articleXElement.Attribute("VariantId").Value);
                    data.Qty = Convert.ToDecimal(articleXElement.Attribute("Qty").Value);

                    // The pending quantity starts equal to the loaded quantity, so a Qty of 12
                    // gives a PendingRaisedQty of 12.
                    data.PendingRaisedQty = (data.Qty);

                    // The article's Rate first goes to SalesRate. When a ProductsData grandchild
                    // exists, SalesRate is later overwritten from its AddlDisc attribute.
                    data.SalesRate = Convert.ToDecimal(articleXElement.Attribute("Rate").Value);

                    if (articleXElement.Attribute("MRP") != null)
                    {
                        data.MRP = Convert.ToDecimal(articleXElement.Attribute("MRP").Value);
                    }

                    data.PurchaseRateText = GetPurchaseRateTextByRate(data.Rate);

                    if (articleXElement.Attribute("SDiscRate") != null)
                        data.SDiscRate = Convert.ToDecimal(articleXElement.Attribute("SDiscRate").Value);
                    
                    data.Date = _headerData.Date;
                    data.Branch = _headerData.Branch;
                    data.Party = _headerData.Party;
                    data.RefBillDate = _headerData.RefBillDate;
                    data.RefBillNo = _headerData.RefBillNo;
                    data.Remarks = _headerData.Remarks;

                    foreach (XElement rowXEle in articleXElement.Elements().Elements())
                    {
                        if (rowXEle.Name.ToString() == "ProductsData")
                        {
                            data.Unit = lh.GetCommonMstData(rowXEle.Attribute("UnitId").Value);
                            data.Branch = _headerData.Branch;
                            data.Party = _headerData.Party;

                            data.Gross = Convert.ToDecimal(rowXEle.Attribute("Gross").Value);

                            data.RNo = Convert.ToInt32(rowXEle.Attribute("RNo").Value);
                            // Rate comes from the ProductsData row here, not from the article
                            // element.
                            data.Rate = Convert.ToDecimal(rowXEle.Attribute("Rate").Value);

                            data.ContraAccount = lh.GetPartyMstDataByGivenList(rowXEle.Attribute("ContraAccountId").Value, ContraAccountList);
                            // A contra account with Id 0 falls back to the header's contra
                            // account.
                            if (data.ContraAccount.BaseData.Id == 0)
                            {
                                data.ContraAccount = _headerData.ContraAccount;
                            }

                            data.DiscRate = Convert.ToDecimal(rowXEle.Attribute("DiscRate").Value);
                            data.Disc = Convert.ToDecimal(rowXEle.Attribute("Disc").Value);
                            data.VATRate = Convert.ToDecimal(rowXEle.Attribute("VATRate").Value);
                            data.VAT = Convert.ToDecimal(rowXEle.Attribute("VAT").Value);

                            data.CSTRate = Convert.ToDecimal(rowXEle.Attribute("CSTRate").Value);
                            data.CST = Convert.ToDecimal(rowXEle.Attribute("CST").Value);

                            if (rowXEle.Attribute("ServiceTaxRate") != null)
                            {
                                // Uses the same tax-type test as the retail rows to choose between
                                // STRate and LBTRate.
                                if (data.taxTypeId.Equals(Convert.ToInt32(TaxType.CST_10_P_D2DIV_1)) || data.taxTypeId.Equals(Convert.ToInt32(TaxType.CST_10_P_D2DIV_1_AT_L5_E_D2DIV_2YEARSAC)))
                                    data.STRate = Convert.ToDecimal(rowXEle.Attribute("ServiceTaxRate").Value);
                                else
                                    data.LBTRate = Convert.ToDecimal(rowXEle.Attribute("ServiceTaxRate").Value);
                            }

                            if (rowXEle.Attribute("EdCessRate") != null)
                            {
                                if (data.taxTypeId.Equals(Convert.ToInt32(TaxType.CST_10_P_D2DIV_1)) || data.taxTypeId.Equals(Convert.ToInt32(TaxType.CST_10_P_D2DIV_1_AT_L5_E_D2DIV_2YEARSAC)))
                                    data.CessRate = Convert.ToDecimal(rowXEle.Attribute("EdCessRate").Value);
                                else
                                    data.EdCessRate = Convert.ToDecimal(rowXEle.Attribute("EdCessRate").Value);
                            }

                            data.Net = Convert.ToDecimal(rowXEle.Attribute("Net").Value);

                            data.Margin = Convert.ToDecimal(rowXEle.Attribute("AddlDiscRate").Value);
                            // Overwrites the SalesRate set from the article's Rate attribute.
                            data.SalesRate = Convert.ToDecimal(rowXEle.Attribute("AddlDisc").Value);
                        }
                        foreach (XElement rowsEle in rowXEle.Elements().Elements())
                        {
                            if (rowsEle.Name.ToString() == "ProductMarginData")
                            {
                                // MarginAmt is read only for this row type, alongside Add and
                                // Less. Each ProductMarginData found overwrites all three.
                                data.MarginAmount = Convert.ToDecimal(rowsEle.Attribute("MarginAmt").Value);

                                data.Add = Convert.ToDecimal(rowsEle.Attribute("Add").Value);
                                data.Less = Convert.ToDecimal(rowsEle.Attribute("Less").Value);
                            }
                        }
                    }
                    _debodyDataSource.Add(data);
                }
            }
        }
       
        /// <summary>
        /// Performs the same image lookup and decoding as BarcodeImageFilling, but for
        /// RPVDetailsData. The last non-empty decoded image wins, and invalid Base64 throws
        /// FormatException.
        /// </summary>
        private void BarcodeImageFillingProcess(RPVDetailsData data)
        {
            if (LoginUserOptions.EnableBarcodeImage)
            {
                XElement passXml = new XElement("Image", new XElement("ImageData",
                    new XAttribute("Barcode", data.BarcodeNumber)));

                DataTable dt = dch.GetDataTableForWithoutXMLQueries(SPName.CM_FETCH_DATA.ToString(), passXml, TransType.GET_BARCODE_IMAGE.ToString());

                if (dt != null && dt.Rows != null && dt.Rows.Count > 0)
                {
                    foreach (DataRow dataRow in dt.Rows)
                    {
                        byte[] byteImage = dataRow[0] as byte[];

                        if (byteImage != null)
                        {
                            byte[] imageBytes = Convert.FromBase64String(System.Text.Encoding.Unicode.GetString(byteImage));

                            if (imageBytes != null && imageBytes.Count() > 0)
                            {
                                data.Image = imageBytes;
                            }
                        }
                    }
                }
            }
        }
        #endregion


        /// <summary>
        /// Walks the grandchildren of the edited-data element in document order. Header elements
        /// are applied only when requiredClear is true. Products elements are always passed to the
        /// stock-transfer body filler along with requiredClear, and a Header that appears before
        /// Products is applied first.
        /// </summary>
        public void FillValuesOfTheTransactionForTheEditedVoucherNoForSTB(XElement editedDataXEle, bool requiredClear, bool editMode)
        {
            XElement headerXEle = new XElement("Data");
            string containersLocations = string.Empty;
            foreach (XElement xEle in editedDataXEle.Elements())
            {
                foreach (XElement xEle1 in xEle.Elements())
                {
                    if (xEle1.Name.ToString() == "Header")
                    {
                        if (requiredClear)
                        {
                            HeaderFillingValuesAtEditModeForSTB(xEle1, editMode);
                        }
                    }
                    else if (xEle1.Name.ToString() == "Products")
                    {
                        // The summary is recomputed right after each Products element, so several
                        // Products elements trigger several updates.
                        BodyFillingValuesForStockTransfer(xEle1, requiredClear);
                        UpdateSummaryDataForBranchTransffers();
                    }
                }
            }
        }
    }
}
