/*
 * Rebuilds the body rows and header fields of a sales voucher from voucher XML, loads a per-party
 * list of ids from the database, and runs formula calculations over body rows.
 * BodyFillingValuesMultipleCopyVno turns each ProductsData element into an AccountingSalesBodyData
 * row in _bodyDataSource and then calls AddNewRowToTheDataGridWithHeaderMstValues.
 * CollectionsFillingValuesForMultipleCopyVNo reads CollectionsData elements into _transId and
 * _headerData. The three calculation methods pass rows with the shared FormulaEle to a new
 * FormulaHelper, and two of them raise a CalcAssVal change so bound cells refresh.
 * PartyDiscRateWithProductType rebuilds productTypeList for the header's party.
 */
#region USINGDIRECTIVES

using PrivoLia.Helpers;
using TalleTor.Constants;
using TalleTor.Helpers;
using TalleTor.DataModel;
using TalleTor.LandevelEnums;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Xml.Linq;
using System.Windows.Controls;
using System.Windows;

#endregion

namespace PrivoLia.TransactionsModel
{
   public partial class AccountingSalesViewModel
   {
        #region Methods       
        /// <summary>
        /// Builds one grid row per ProductsData element. When requiredClear is true the grid is
        /// emptied first; otherwise only its last row is removed, so the list must then hold at
        /// least one row, because RemoveAt(Count - 1) on an empty list throws. notCopyVNo controls
        /// whether bill discount and tax rates are taken from the XML.
        /// </summary>
        private void BodyFillingValuesMultipleCopyVno(XElement productsXEle, bool requiredClear, bool notCopyVNo)
        {
            if (requiredClear)
                _bodyDataSource.Clear();
            else
                _bodyDataSource.RemoveAt(_bodyDataSource.Count - 1);

            // Expected shape: root, then blocks, then one grouping level, then ProductsData
            // elements. Elements().Elements() reaches two levels below each block, and elements
            // with any other name are skipped.
            foreach (XElement productBlock in productsXEle.Elements())
            {
                foreach (XElement element in productBlock.Elements().Elements())
                {
                    if (element.Name.ToString() == "ProductsData")
                    {
                        // A new row is created for every ProductsData element, even if the barcode
                        // filter near the end of the loop later drops it.
                        AccountingSalesBodyData bodyData = new AccountingSalesBodyData(this);
                        // With EnableRMA, only the first child element is read here, because the
                        // break at the end of the loop body exits after one pass. The same
                        // children are read again below as barcode entries.
                        if (LoginUserOptions.EnableRMA)
                        {
                            if (element.HasElements)
                            {
                                foreach (XElement rmaEle in element.Elements())
                                {
                                    // Color, Size, Brand, Category and SubCategory set in this
                                    // block are assigned again further down from the ProductsData
                                    // element's own attributes. Color, Size and Brand are replaced
                                    // unconditionally, and Category and SubCategory are replaced
                                    // when BeatId or RouteId is present.
                                    if (rmaEle.Attribute("ColorId") != null)
                                        bodyData.Color = lh.GetCommonMstData(rmaEle.Attribute("ColorId").Value);

                                    if (rmaEle.Attribute("SizeId") != null)
                                        bodyData.Size = lh.GetCommonMstData(rmaEle.Attribute("SizeId").Value);

                                    if (rmaEle.Attribute("BrandId") != null)
                                        bodyData.Brand = lh.GetCommonMstData(rmaEle.Attribute("BrandId").Value);

                                    if (rmaEle.Attribute("CategoryId") != null)
                                        bodyData.Category = lh.GetCommonMstData(rmaEle.Attribute("CategoryId").Value);

                                    if (rmaEle.Attribute("SubCategoryId") != null)
                                        bodyData.SubCategory = lh.GetCommonMstData(rmaEle.Attribute("SubCategoryId").Value);

                                    if (rmaEle.Attribute("ConsignmentNo") != null)
                                        bodyData.ConsignmentNo = rmaEle.Attribute("ConsignmentNo").Value;

                                    if (rmaEle.Attribute("PartNo2") != null)
                                        bodyData.PartNo2 = rmaEle.Attribute("PartNo2").Value;

                                    // Convert.ToDecimal parses with the current culture and throws
                                    // FormatException on text it cannot parse. The same holds for
                                    // every decimal and integer attribute converted in this
                                    // method.
                                    if (rmaEle.Attribute("PRate") != null)
                                    {
                                        bodyData.PRate = Convert.ToDecimal(rmaEle.Attribute("PRate").Value);
                                    }

                                    if (rmaEle.Attribute("SalesRate") != null)
                                    {
                                        bodyData.SalesRate = Convert.ToDecimal(rmaEle.Attribute("SalesRate").Value);
                                    }

                                    if (rmaEle.Attribute("RatioWithVAT") != null)
                                    {
                                        bodyData.RatioWithVAT = Convert.ToDecimal(rmaEle.Attribute("RatioWithVAT").Value);
                                    }

                                    if (rmaEle.Attribute("RatioWithoutVAT") != null)
                                    {
                                        bodyData.RatioWithoutVAT = Convert.ToDecimal(rmaEle.Attribute("RatioWithoutVAT").Value);
                                    }

                                    if (rmaEle.Attribute("CurrencyId") != null)
                                    {
                                        bodyData.CurrencyId = Convert.ToInt64(rmaEle.Attribute("CurrencyId").Value);
                                    }

                                    if (rmaEle.Attribute("ExchangeRate") != null)
                                    {
                                        bodyData.ExchangeRate = Convert.ToDecimal(rmaEle.Attribute("ExchangeRate").Value);
                                    }

                                    if (rmaEle.Attribute("RackId") != null)
                                        bodyData.Rack = lh.GetCommonMstData(rmaEle.Attribute("RackId").Value);

                                    if (rmaEle.Attribute("StyleNo") != null)
                                        bodyData.StyleNo = rmaEle.Attribute("StyleNo").Value;

                                    if (rmaEle.Attribute("UPLUG") != null)
                                        bodyData.UPLUG =Convert.ToInt32( rmaEle.Attribute("UPLUG").Value);

                                    break;
                                }
                            }
                        }

                        // int.TryParse leaves projectId at 0 for non-numeric text, so IsFQ becomes
                        // 0 rather than throwing.
                        if (element.Attribute("ProjectId") != null)
                        {
                            int projectId = 0;
                            int.TryParse(element.Attribute("ProjectId").Value, out projectId);
                            bodyData.IsFQ = projectId;
                        }

                        // ProductId, ColorId, SizeId, AreaId, ContraAccountId, CF, UnitId, Qty,
                        // QtyInBase, MRP, Rate, DiscRate, Disc, GrossMinusDisc, AssVal and
                        // ExecutiveId are read without a null check, so a missing attribute throws
                        // NullReferenceException. Description and ProductGroup are copied from the
                        // loaded product master.
                        bodyData.Product = lh.GetMasterDataFromDataBaseUsingMstId(element.Attribute("ProductId").Value);
                        bodyData.Description = bodyData.Product.Description;
                        bodyData.ProductGroup = bodyData.Product.Group.Name;
                        bodyData.Color = lh.GetCommonMstData(element.Attribute("ColorId").Value);
                        bodyData.Size = lh.GetCommonMstData(element.Attribute("SizeId").Value);
                        // Brand is filled from the AreaId attribute.
                        bodyData.Brand = lh.GetCommonMstData(element.Attribute("AreaId").Value);

                        if (element.Attribute("BeatId") != null)
                        {
                            bodyData.Category = lh.GetCommonMstData(element.Attribute("BeatId").Value);
                        }

                        if (element.Attribute("RouteId") != null)
                        {
                            bodyData.SubCategory = lh.GetCommonMstData(element.Attribute("RouteId").Value);
                        }

                        if (element.Attribute("TypeId") != null)
                            bodyData.Type = lh.GetCommonMstData(element.Attribute("TypeId").Value);

                        if (element.Attribute("SubTypeId") != null)
                            bodyData.SubType = lh.GetCommonMstData(element.Attribute("SubTypeId").Value);

                        if (element.Attribute("StyleId") != null)
                            bodyData.Style = lh.GetCommonMstData(element.Attribute("StyleId").Value);

                        if (element.Attribute("VariantId") != null)
                            bodyData.Variant = lh.GetCommonMstData(element.Attribute("VariantId").Value);

                        if (element.Attribute("RackId") != null)
                            bodyData.Rack = lh.GetCommonMstData(element.Attribute("RackId").Value);

                        if (element.Attribute("StyleNo") != null)
                            bodyData.StyleNo = element.Attribute("StyleNo").Value;

                        if (element.Attribute("MarginRate") != null)
                            bodyData.MarginPercentage = Convert.ToDecimal(element.Attribute("MarginRate").Value);

                        if (element.Attribute("SDiscRate") != null)
                            bodyData.SaleDiscPercentage = Convert.ToDecimal(element.Attribute("SDiscRate").Value);

                        // Bill discount is restored only when the menu is EDIT_SALESVOUCHER and
                        // notCopyVNo is true. A plain copy leaves BillDisc at its default.
                        if (element.Attribute("BED") != null && _baseMenuItemId == (Int64)MenuItemId.EDIT_SALESVOUCHER && notCopyVNo)
                            bodyData.BillDisc = Convert.ToDecimal(element.Attribute("BED").Value);

                        if (element.Attribute("Narration3") != null)
                        {
                            bodyData.ConsignmentNo = Convert.ToString(element.Attribute("Narration3").Value);
                        }

                        if (element.Attribute("Narration2") != null)
                        {
                            bodyData.PartNo2 = Convert.ToString(element.Attribute("Narration2").Value);
                        }

                        if (element.Attribute("Narration4") != null)
                        {
                            bodyData.Narration4 = element.Attribute("Narration4").Value;
                        }

                        if (element.Attribute("Narration5") != null)
                        {
                            bodyData.Narration5 = element.Attribute("Narration5").Value;
                        }

                        if (element.Attribute("Date1") != null)
                        {
                            bodyData.ExpiryDate = Convert.ToDateTime(element.Attribute("Date1").Value);
                            bodyData.ExpiryDateString = bodyData.ExpiryDateAsddMMyyyy;
                        }

                        // A contra account whose looked-up Id is 0 is replaced by the header's
                        // contra account, so every row carries one.
                        bodyData.ContraAccount = lh.GetMasterDataFromDataBaseUsingMstId(element.Attribute("ContraAccountId").Value);
                        if (bodyData.ContraAccount.Id == 0)
                        {
                            bodyData.ContraAccount = _headerData.ContraAccount;
                        }
                        // CF must be set before the pending quantities below, because they are
                        // divided by it. For example, PendingQty 24 with CF 12 gives 2. A CF of 0
                        // throws DivideByZeroException.
                        bodyData.CF = Convert.ToDecimal(element.Attribute("CF").Value);

                        if (element.Attribute("PendingVNo") != null)
                        {
                            bodyData.PendingVNo = element.Attribute("PendingVNo").Value;
                        }

                        if (element.Attribute("PendingVNoDate") != null)
                        {
                            bodyData.PendingDate = element.Attribute("PendingVNoDate").Value;
                        }

                        if (element.Attribute("RefBillNo") != null)
                        {
                            bodyData.PendingRefBillNo = element.Attribute("RefBillNo").Value;
                        }

                        if (element.Attribute("RefBillDate") != null)
                        {
                            bodyData.PendingRefBillDate = element.Attribute("RefBillDate").Value;
                        }

                        if (element.Attribute("PendingQty") != null)
                        {
                            bodyData.PendingQty = Convert.ToDecimal(element.Attribute("PendingQty").Value) / bodyData.CF;
                        }

                        if (element.Attribute("PendingBalanceQty") != null)
                        {
                            bodyData.PendingBalanceQty = Convert.ToDecimal(element.Attribute("PendingBalanceQty").Value) / bodyData.CF;
                        }

                        // The same PendingId value is stored both as PendingId and as AgainstRNo.
                        if (element.Attribute("PendingId") != null)
                        {
                            bodyData.PendingId = Convert.ToInt64(element.Attribute("PendingId").Value);
                            bodyData.AgainstRNo = Convert.ToInt64(element.Attribute("PendingId").Value);
                        }

                        // For ITEM_INVOICE_AGAINST_ALL, PAVPQty is assessable value per pending
                        // unit. For example, AssVal 500 with PendingQty 2 gives 250. The > 0 check
                        // avoids dividing by zero. Other pending types take AddlDuty as PAVPQty
                        // directly.
                        if (bodyData.PendingTypeId.Equals(Convert.ToInt32(PendingType.ITEM_INVOICE_AGAINST_ALL)))
                        {
                            if (element.Attribute("AssVal") != null)
                            {
                                decimal iAssVal = Convert.ToDecimal(element.Attribute("AssVal").Value);
                                if (bodyData.PendingQty > 0)
                                    bodyData.PAVPQty = iAssVal / bodyData.PendingQty;
                            }
                        }
                        else
                        {
                            if (element.Attribute("AddlDuty") != null)
                            {
                                bodyData.PAVPQty = Convert.ToDecimal(element.Attribute("AddlDuty").Value);
                            }
                        }

                        // When RouteId is present it feeds both SubCategory above and Reason here.
                        if (element.Attribute("RouteId") != null)
                        {
                            bodyData.Reason = lh.GetCommonMstData(element.Attribute("RouteId").Value);
                        }
                        bodyData.Unit = lh.GetCommonMstData(element.Attribute("UnitId").Value);

                        // A positive remaining pending balance takes the place of the stored
                        // quantity, so a copied line starts at what is still open. QtyInBase is
                        // then set to that value times CF.
                        if (bodyData.PendingBalanceQty > 0)
                        {
                            bodyData.Qty = bodyData.PendingBalanceQty;
                            bodyData.QtyInBase = bodyData.PendingBalanceQty * bodyData.CF;
                        }
                        else
                        {
                            // With no positive pending balance, both quantities are taken as
                            // stored and QtyInBase is not recomputed from CF.
                            bodyData.Qty = Convert.ToDecimal(element.Attribute("Qty").Value);
                            bodyData.QtyInBase = Convert.ToDecimal(element.Attribute("QtyInBase").Value);
                        }

                        if (element.Attribute("FreeUnitId") != null)
                        {
                            bodyData.FreeUnit = lh.GetCommonMstData(element.Attribute("FreeUnitId").Value);
                        }

                        if (element.Attribute("FreeCF") != null)
                        {
                            bodyData.FreeCF = Convert.ToDecimal(element.Attribute("FreeCF").Value);
                        }

                        bodyData.MRP = Convert.ToDecimal(element.Attribute("MRP").Value);

                        if (element.Attribute("BEDRate") != null)
                        {
                            bodyData.MinRate = Convert.ToDecimal(element.Attribute("BEDRate").Value);
                        }

                        // PendingRaisedQty mirrors the Qty chosen above, either the pending
                        // balance or the stored quantity.
                        bodyData.PendingRaisedQty = bodyData.Qty;
                        bodyData.Rate = Convert.ToDecimal(element.Attribute("Rate").Value);
                        // Math.Round on a decimal uses round-half-to-even by default, so 12.345
                        // shows as 12.34 and 12.355 as 12.36. ToString then formats with the
                        // current culture.
                        if (LoginUserOptions.ShowLastFiveSalesRatesPartyWiseForProducts)
                            bodyData.LTIContent = Math.Round(bodyData.Rate, 2).ToString();
                        // For example, Qty 3 and MRP 100 give MRPAmount 300, and Rate 80 gives
                        // MRPMinusRate 20. MRPAmountMinusGross uses Gross as the row reports it
                        // once Qty and Rate are assigned.
                        bodyData.MRPAmount = bodyData.Qty * bodyData.MRP;
                        bodyData.MRPMinusRate = bodyData.MRP - bodyData.Rate;
                        bodyData.MRPAmountMinusGross = bodyData.MRPAmount - bodyData.Gross;
                        bodyData.DiscRate = Convert.ToDecimal(element.Attribute("DiscRate").Value);
                        bodyData.Disc = Convert.ToDecimal(element.Attribute("Disc").Value);

                        if (element.Attribute("AddlDiscRate") != null)
                            bodyData.AddlDiscRate = Convert.ToDecimal(element.Attribute("AddlDiscRate").Value);

                        if (element.Attribute("AddlDisc") != null)
                            bodyData.AddlDisc = Convert.ToDecimal(element.Attribute("AddlDisc").Value);

                        bodyData.GrossMinusDisc = Convert.ToDecimal(element.Attribute("GrossMinusDisc").Value);
                        bodyData.AssVal = Convert.ToDecimal(element.Attribute("AssVal").Value);

                        // Tax rates are restored only when notCopyVNo is true. A copied voucher
                        // keeps whatever rates the new row object starts with.
                        if (notCopyVNo)
                        {
                            if (element.Attribute("ServiceTaxRate") != null)
                            {
                                bodyData.STRate = Convert.ToDecimal(element.Attribute("ServiceTaxRate").Value);
                            }

                            if (element.Attribute("EdCessRate") != null)
                            {
                                // For IGST or CGST tax types the EdCessRate attribute goes into
                                // CessRate. For any other tax type it goes into EdCessRate.
                                if (bodyData.taxTypeId.Equals(Convert.ToInt32(TaxType.IGST)) || bodyData.taxTypeId.Equals(Convert.ToInt32(TaxType.CGST)))
                                    bodyData.CessRate = Convert.ToDecimal(element.Attribute("EdCessRate").Value);
                                else
                                    bodyData.EdCessRate = Convert.ToDecimal(element.Attribute("EdCessRate").Value);
                            }

                            if (element.Attribute("SHEdCessRate") != null)
                            {
                                bodyData.SHEdCessRate = Convert.ToDecimal(element.Attribute("SHEdCessRate").Value);
                            }

                            if (element.Attribute("VATRate") != null)
                            {
                                bodyData.VATRate = Convert.ToDecimal(element.Attribute("VATRate").Value);
                            }

                            if (element.Attribute("CSTRate") != null)
                            {
                                bodyData.CSTRate = Convert.ToDecimal(element.Attribute("CSTRate").Value);
                            }
                        }

                        bodyData.Executive = lh.GetCommonMstData(element.Attribute("ExecutiveId").Value);
                        if (element.Attribute("LineInfo") != null)
                        {
                            bodyData.LineInfo = element.Attribute("LineInfo").Value;
                        }

                        if (element.Attribute("Narration1") != null)
                            bodyData.Narration1 = element.Attribute("Narration1").Value;

                        // Barcode rows are rebuilt only with EnableRMA and at least one of the
                        // row-wise barcode options. CostCentreId is stored into IsUnique before
                        // GetRMAQty reads it.
                        if (LoginUserOptions.EnableRMA && (LoginUserOptions.EnableRowWiseMultipleBarcodes || LoginUserOptions.EnableRowWiseSingleBarcode))
                        {
                            if (element.Attribute("CostCentreId") != null)
                                bodyData.IsUnique =Convert.ToInt32( element.Attribute("CostCentreId").Value);
                            if (element.HasElements)
                            {
                                // Clearing first keeps a repeated call from duplicating barcode
                                // entries on the row.
                                bodyData.RMADataSource.Clear();
                                foreach (XElement barcodeEle in element.Elements())
                                {
                                    // Each child must carry a Barcode attribute. Available
                                    // quantity is looked up per serial, while PreviousQty is
                                    // computed from the row's IsUnique, Qty and Product, so it is
                                    // the same for every entry of the row.
                                    RMAData rmaData = new RMAData();
                                    rmaData.SerialNo = barcodeEle.Attribute("Barcode").Value;
                                    rmaData.ValidAvailableQty = GetBarcodeAvlQty(bodyData, rmaData.SerialNo);
                                    rmaData.PreviousQty = GetRMAQty(bodyData.IsUnique, bodyData.Qty, bodyData.Product);
                                    bodyData.RMADataSource.Add(rmaData);
                                }

                                // Any LineInfo read from the attribute above is replaced by the
                                // serials joined with ", ". Only the last serial has no separator,
                                // so "A", "B", "C" give "A, B, C".
                                int k = 0;
                                bodyData.LineInfo =String.Empty;
                                foreach (RMAData ss in bodyData.RMADataSource)
                                {
                                    k++;
                                    if (k < bodyData.RMADataSource.Count)
                                    {
                                        bodyData.LineInfo = bodyData.LineInfo + ss.SerialNo + ", ";
                                    }
                                    else
                                    {
                                        bodyData.LineInfo = bodyData.LineInfo + ss.SerialNo;
                                    }
                                }
                            }
                        }

                        // When transaction-level product attributes are enabled and
                        // vdh.IsValidMenu accepts the line's MenuItemId against RECEIPT_VOUCHER,
                        // these attributes map into ExchangeRate, CurrencyId, PRate, SalesRate,
                        // RatioWithVAT and RatioWithoutVAT. They override values read from the
                        // first child element earlier. Otherwise the same attributes fill FreeQty,
                        // MaxRate and NLC.
                        if (LoginUserOptions.EnableRMA && LoginUserOptions.EnableTransactionLevelProductAttributes && element.Attribute("MenuItemId") != null && vdh.IsValidMenu(Convert.ToInt32(MenuItemId.RECEIPT_VOUCHER), Convert.ToInt32(element.Attribute("MenuItemId").Value)))
                        {
                            if (element.Attribute("FreeQty") != null)
                            {
                                bodyData.ExchangeRate = Convert.ToDecimal(element.Attribute("FreeQty").Value);
                            }

                            if (element.Attribute("ProjectId") != null)
                            {
                                bodyData.CurrencyId = Convert.ToInt64(element.Attribute("ProjectId").Value);
                            }

                            if (element.Attribute("BED") != null)
                            {
                                bodyData.PRate = Convert.ToDecimal(element.Attribute("BED").Value);
                            }

                            if (element.Attribute("CustomsDuty") != null)
                            {
                                bodyData.SalesRate = Convert.ToDecimal(element.Attribute("CustomsDuty").Value);
                            }

                            if (element.Attribute("CustomsDutyRate") != null)
                            {
                                bodyData.RatioWithVAT = Convert.ToDecimal(element.Attribute("CustomsDutyRate").Value);
                            }

                            if (element.Attribute("AddlDuty") != null)
                            {
                                bodyData.RatioWithoutVAT = Convert.ToDecimal(element.Attribute("AddlDuty").Value);
                            }

                        }
                        else
                        {
                            if (element.Attribute("FreeQty") != null)
                            {
                                bodyData.FreeQty = Convert.ToDecimal(element.Attribute("FreeQty").Value);
                            }

                            if (element.Attribute("FreeQty") != null)
                            {
                                bodyData.FreeQty = Convert.ToDecimal(element.Attribute("FreeQty").Value);
                            }

                            if (element.Attribute("CustomsDutyRate") != null)
                            {
                                bodyData.MaxRate = Convert.ToDecimal(element.Attribute("CustomsDutyRate").Value);
                            }

                            if (element.Attribute("CustomsDuty") != null)
                            {
                                bodyData.NLC = Convert.ToDecimal(element.Attribute("CustomsDuty").Value);
                            }
                        }
                        // When validBarcodesList has entries, a row is kept only if its whole
                        // LineInfo equals an entry exactly. For example, LineInfo "A, B" matches
                        // the entry "A, B" but not "A". Rows that do not match are dropped. An
                        // empty or null list keeps every row.
                        if (validBarcodesList != null && validBarcodesList.Count > 0)
                        {
                            List<string> barCodes = validBarcodesList.Where(x => x.Equals(bodyData.LineInfo)).ToList();
                            if (barCodes != null && barCodes.Count > 0)
                            {
                                _bodyDataSource.Add(bodyData);
                            }
                        }
                        else
                        {
                            _bodyDataSource.Add(bodyData);
                        }
                    }
                }
            }

            // Runs once after all copied rows have been added, so anything it appends follows
            // them.
            AddNewRowToTheDataGridWithHeaderMstValues();
        }

        /// <summary>
        /// Copies header fields from every CollectionsData element found at the same depth as
        /// ProductsData. If several are present, the last one's values remain. In edit mode TransId
        /// is required and kept. Otherwise _transId is reset to 0 and the voucher date is set to
        /// the current time.
        /// </summary>
        private void CollectionsFillingValuesForMultipleCopyVNo(XElement headerXEle, bool editMode)
        {
            foreach (XElement headerBlockXEle in headerXEle.Elements())
            {
                foreach (XElement headerElemnt in headerBlockXEle.Elements().Elements())
                {
                    if (headerElemnt.Name.ToString() == "CollectionsData")
                    {
                        if (editMode)
                        {
                            _transId = Convert.ToInt64(headerElemnt.Attribute("TransId").Value);
                        }
                        else
                        {
                            _transId = 0;
                            _headerData.Date = DateTime.Now;
                        }

                        // Customer and MobileNo are optional and leave the header values unchanged
                        // when absent.
                        if (headerElemnt.Attribute("Customer") != null)
                        {
                            _headerData.Customer = headerElemnt.Attribute("Customer").Value;
                        }

                        if (headerElemnt.Attribute("MobileNo") != null)
                        {
                            _headerData.MobileNo = headerElemnt.Attribute("MobileNo").Value;
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Does nothing unless the header has a party with Id above 0. In that case productTypeList
        /// is replaced by a new list even when the query returns nothing, so earlier entries are
        /// discarded.
        /// </summary>
        public void PartyDiscRateWithProductType()
        {
            if (_headerData.Party != null && _headerData.Party.Id > 0)
            {
                productTypeList = new List<long>();
                // The request is a single Data element whose only attribute is PartyId.
                XElement xml = new XElement("Data",
                    new XAttribute("PartyId", _headerData.Party.Id));

                string result = new DataConnHelper().GetResultFromDataBase(SPName.FN_GET_INCOMETAX_DEDUCTION_PARTY_PRODUCT_TYPE_DATA.ToString(), xml, TransType.Select.ToString());
                if (!string.IsNullOrEmpty(result))
                {
                    // XElement.Parse throws on text that is not well-formed XML, and this method
                    // does not catch it.
                    XElement inpuXml = XElement.Parse(result);
                    if (inpuXml != null && inpuXml.HasElements)

                    {
                        // academicYearId is declared outside the loop, so a child without
                        // AcademicYearId repeats the previous child's value, or 0 for the first
                        // child. For example, children with 5, none and 7 yield [5, 5, 7].
                        long academicYearId = 0;
                        foreach (XElement element in inpuXml.Elements())
                        {
                            if (element.Attribute("AcademicYearId") != null)
                            {
                                academicYearId = Convert.ToInt64(element.Attribute("AcademicYearId").Value);
                            }

                            productTypeList.Add(academicYearId);
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Applies the formula to the row above the grid's current cell, not to the current row. No
        /// calculation runs when the current item is not a body row, is not in _bodyDataSource
        /// (index -1) or is the first row (index 0). Exceptions are caught and ignored.
        /// </summary>
        public void CalculateFormula(System.Windows.Controls.DataGrid dg)
        {
            try
            {
                AccountingSalesBodyData obj = dg.CurrentCell.Item as AccountingSalesBodyData;
                if (obj != null)
                {
                    int index = _bodyDataSource.IndexOf(obj);
                    if (index > 0)
                    {
                        AccountingSalesBodyData previousObj = _bodyDataSource[index - 1];
                        if (previousObj != null)
                        {
                            FormulaHelper formulaHelper = new FormulaHelper();
                            // The row is passed with the shared FormulaEle set. Raising CalcAssVal
                            // afterwards lets bindings on that property refresh.
                            formulaHelper.CalcaulationForFormula(previousObj, FormulaEle);

                            previousObj.FirePropertyChanged("CalcAssVal");
                        }
                    }
                }
            }
            catch { }
        }

        /// <summary>
        /// Runs the formula on every body row in list order. The try wraps the whole loop, so an
        /// exception in one row stops the calculation for all rows after it.
        /// </summary>
        public void CalculateFormulaInEditMode()
        {
            try
            {
                foreach (AccountingSalesBodyData previousObj in _bodyDataSource)
                {
                    // A Narration4 that parses to a number above 0, for example "2.5", sets
                    // HitNarr4 and clears HitFormula before the calculation. Non-numeric text
                    // parses as 0 and leaves both flags unchanged.
                    decimal narration4 = 0;
                    bool success = decimal.TryParse(previousObj.Narration4, out narration4);
                    if (narration4 > 0)
                    {
                        previousObj.HitNarr4 = true;
                        previousObj.HitFormula = false;
                    }
                        
                    FormulaHelper formulaHelper = new FormulaHelper();
                    formulaHelper.CalcaulationForFormula(previousObj, FormulaEle);

                    previousObj.FirePropertyChanged("CalcAssVal");
                }
            }
            catch { }
        }

        /// <summary>
        /// When isFormula is false, the calculation runs only if no formula element has a
        /// ColumnName containing propertyName. Contains is a substring test, so propertyName "Rate"
        /// is blocked by a ColumnName of "DiscRate". When isFormula is true, it always runs,
        /// passing propertyName and the flag through.
        /// </summary>
        public void CalculateFormula(string propertyName, Object dgRow, bool isFormula)
        {
            if (!isFormula)
            {
                List<XElement> element = FormulaEle.Where(x => x.Attribute("ColumnName") != null && x.Attribute("ColumnName").Value.Contains(propertyName)).ToList();
                if (element != null && element.Count == 0)
                {
                    FormulaHelper formulaHelper = new FormulaHelper();
                    formulaHelper.CalcaulationForFormula(dgRow, FormulaEle, propertyName, isFormula);
                }
            }
            else
            {
                FormulaHelper formulaHelper = new FormulaHelper();
                formulaHelper.CalcaulationForFormula(dgRow, FormulaEle, propertyName, isFormula);
            }
        }

        #endregion
    }
}
