/*
 * Turns XML returned for a saved sales transaction back into the view model's grids, header,
 * footer and attachment fields, and builds the loyalty-point XML to save with it. Each filling
 * method walks the child elements of the XElement it is given and reads their attributes into new
 * row objects or into the shared _headerData, _footerData and _documentAttachmentsData. Master ids
 * are resolved to objects through lh. Several methods end by appending one fresh row to their
 * collection. Rows built by ChargesDeductionsFillingValues and PaymentsDataFillingProcess copy
 * _headerData.ExchangeRate when they are constructed, so FillingMultiCurrencyHeaderValues has to
 * run before them for those rows to get the loaded rate.
 */
using PrivoLia.TransactionsModel;
using TalleTor.Constants;
using TalleTor.DataModel;
using TalleTor.LandevelEnums;
using TalleTor.Helpers;
using System;
using System.IO;
using System.Windows;
using System.Windows.Documents;
using System.Windows.Media;
using System.Xml.Linq;
using System.Collections.Generic;
using System.Linq;

namespace PrivoLia.TransactionsModel
{
    public partial class AccountingSalesViewModel
    {
        /// <summary>
        /// Rebuilds the product grid from the ProductsData children of productsXEle. With
        /// ClearingRequired true every existing row goes. Otherwise the existing rows are kept and
        /// only the last one is removed, so the loaded rows are appended after the earlier ones and
        /// AddNewRowToTheDataGridWithHeaderMstValues then runs after them. An attribute read
        /// without a null check must be present, or reading its Value throws
        /// NullReferenceException: ProductId, ColorId, SizeId, AreaId, ContraAccountId, CF,
        /// GrossMinusDisc, AssVal and ExecutiveId.
        /// </summary>
        public void BodyFillingValuesForSMProducts(XElement productsXEle, bool ClearingRequired)
        {
            if (ClearingRequired)
                _bodyDataSource.Clear();
            else
                _bodyDataSource.RemoveAt(_bodyDataSource.Count - 1);

            foreach (var smXEle in productsXEle.Elements())
            {
                // Child elements with any other name are skipped, so this loop only adds rows for
                // ProductsData.
                if (smXEle.Name.ToString() == "ProductsData")
                {
                    AccountingSalesBodyData data = new AccountingSalesBodyData(this);
                    // The ProjectId attribute, when present, is stored as an integer in IsFQ.
                    if (smXEle.Attribute("ProjectId") != null)
                        data.IsFQ = Convert.ToInt32(smXEle.Attribute("ProjectId").Value);
                    data.Product = lh.GetMasterDataFromDataBaseUsingMstId(smXEle.Attribute("ProductId").Value);
                    // Description and ProductGroup are copied from the product object that was
                    // just looked up, so that lookup has to come first.
                    data.Description = data.Product.Description;
                    data.ProductGroup = data.Product.Group.Name;
                    data.Color = lh.GetCommonMstData(smXEle.Attribute("ColorId").Value);
                    data.Size = lh.GetCommonMstData(smXEle.Attribute("SizeId").Value);
                    // Brand is taken from the AreaId attribute.
                    data.Brand = lh.GetCommonMstData(smXEle.Attribute("AreaId").Value);
                    if (smXEle.Attribute("UnitId") != null)
                        data.Unit = lh.GetCommonMstData(smXEle.Attribute("UnitId").Value);

                    if (smXEle.Attribute("BeatId") != null)
                        data.Category = lh.GetCommonMstData(smXEle.Attribute("BeatId").Value);

                    // RouteId is read twice: here it fills SubCategory, and further down the same
                    // id also fills Reason.
                    if (smXEle.Attribute("RouteId") != null)
                        data.SubCategory = lh.GetCommonMstData(smXEle.Attribute("RouteId").Value);

                    if (smXEle.Attribute("TypeId") != null)
                        data.Type = lh.GetCommonMstData(smXEle.Attribute("TypeId").Value);

                    if (smXEle.Attribute("SubTypeId") != null)
                        data.SubType = lh.GetCommonMstData(smXEle.Attribute("SubTypeId").Value);

                    if (smXEle.Attribute("StyleId") != null)
                        data.Style = lh.GetCommonMstData(smXEle.Attribute("StyleId").Value);

                    if (smXEle.Attribute("VariantId") != null)
                        data.Variant = lh.GetCommonMstData(smXEle.Attribute("VariantId").Value);

                    // When LineInfo is present, its text is stored both as LineInfo and as
                    // SKUCode.
                    if (smXEle.Attribute("LineInfo") != null)
                    {
                        data.LineInfo = smXEle.Attribute("LineInfo").Value;
                        data.SKUCode = data.LineInfo;
                    }
                    // The narration attributes go to these fields: Narration3 becomes PLUCode and
                    // Narration2 becomes EANCode, while Narration4 and Narration5 keep their own
                    // names.
                    if (smXEle.Attribute("Narration3") != null)
                        data.PLUCode = smXEle.Attribute("Narration3").Value;

                    if (smXEle.Attribute("Narration2") != null)
                        data.EANCode = Convert.ToString(smXEle.Attribute("Narration2").Value);
                    if (smXEle.Attribute("Narration4") != null)
                        data.Narration4 = smXEle.Attribute("Narration4").Value;
                    if (smXEle.Attribute("Narration5") != null)
                        data.Narration5 = smXEle.Attribute("Narration5").Value;
                    data.ContraAccount = lh.GetMasterDataFromDataBaseUsingMstId(smXEle.Attribute("ContraAccountId").Value);
                    // A contra account lookup that gives an entry with Id 0 falls back to the
                    // header's contra account, so the row still carries an account.
                    if (data.ContraAccount.Id == 0)
                    {
                        data.ContraAccount = _headerData.ContraAccount;
                    }
                    // CF is read before PendingBalanceQty because that value is divided by it
                    // below.
                    data.CF = Convert.ToDecimal(smXEle.Attribute("CF").Value);
                    if (smXEle.Attribute("Qty") != null)
                    {
                        data.Qty = Convert.ToDecimal(smXEle.Attribute("Qty").Value);
                        // A loaded quantity also becomes PendingRaisedQty, so both start equal,
                        // e.g. Qty 5 gives PendingRaisedQty 5.
                        data.PendingRaisedQty = data.Qty;
                    }
                    if (smXEle.Attribute("PendingVNo") != null)
                    {
                        data.PendingVNo = smXEle.Attribute("PendingVNo").Value;
                    }
                    if (smXEle.Attribute("PendingVNoDate") != null)
                    {
                        data.PendingDate = smXEle.Attribute("PendingVNoDate").Value;
                    }
                    if (smXEle.Attribute("RefBillNo") != null)
                    {
                        data.PendingRefBillNo = smXEle.Attribute("RefBillNo").Value;
                    }
                    if (smXEle.Attribute("RefBillDate") != null)
                    {
                        data.PendingRefBillDate = smXEle.Attribute("RefBillDate").Value;
                    }
                    // The stored balance is divided by the row's CF, e.g. 24 with CF 12 gives 2. A
                    // CF of 0 makes the decimal division throw DivideByZeroException.
                    if (smXEle.Attribute("PendingBalanceQty") != null)
                    {

                        data.PendingBalanceQty = Convert.ToDecimal(smXEle.Attribute("PendingBalanceQty").Value) / data.CF;
                    }
                    // The same PendingId value is written to both PendingId and AgainstRNo.
                    if (smXEle.Attribute("PendingId") != null)
                    {
                        data.PendingId = Convert.ToInt64(smXEle.Attribute("PendingId").Value);
                        data.AgainstRNo = Convert.ToInt64(smXEle.Attribute("PendingId").Value);
                    }
                    if (smXEle.Attribute("RouteId") != null)
                    {
                        data.Reason = lh.GetCommonMstData(smXEle.Attribute("RouteId").Value);
                    }
                    if (smXEle.Attribute("FreeUnitId") != null)
                    {
                        data.FreeUnit = lh.GetCommonMstData(smXEle.Attribute("FreeUnitId").Value);
                    }
                    if (smXEle.Attribute("FreeCF") != null)
                    {
                        data.FreeCF = Convert.ToDecimal(smXEle.Attribute("FreeCF").Value);
                    }
                    if (smXEle.Attribute("Rate") != null)
                    {
                        data.Rate = Convert.ToDecimal(smXEle.Attribute("Rate").Value);
                    }
                    if (smXEle.Attribute("MRP") != null)
                    {
                        data.MRP = Convert.ToDecimal(smXEle.Attribute("MRP").Value);
                    }
                    if(smXEle.Attribute("MRPAmount")!=null)
                        data.MRPAmount = Convert.ToDecimal(smXEle.Attribute("MRPAmount").Value);
                    // Date1 holds the expiry date. It is parsed with Convert.ToDateTime, which
                    // uses the current culture, and ExpiryDateString is copied from
                    // ExpiryDateAsddMMyyyy only after ExpiryDate is assigned.
                    if (smXEle.Attribute("Date1") != null)
                    {
                        data.ExpiryDate = Convert.ToDateTime(smXEle.Attribute("Date1").Value);
                        data.ExpiryDateString = data.ExpiryDateAsddMMyyyy;
                    }
                    // CustomsDutyRate fills SalesRate and, two attributes later, BEDRate fills
                    // MinRate.
                    if (smXEle.Attribute("CustomsDutyRate") != null)
                        data.SalesRate = Convert.ToDecimal(smXEle.Attribute("CustomsDutyRate").Value);
                    if (smXEle.Attribute("DiscRate") != null)
                        data.DiscRate = Convert.ToDecimal(smXEle.Attribute("DiscRate").Value);
                    if (smXEle.Attribute("Disc") != null)
                        data.Disc = Convert.ToDecimal(smXEle.Attribute("Disc").Value);

                    if (smXEle.Attribute("SDiscRate") != null)
                        data.SaleDiscPercentage = Convert.ToDecimal(smXEle.Attribute("SDiscRate").Value);

                    if (smXEle.Attribute("BEDRate") != null)
                        data.MinRate = Convert.ToDecimal(smXEle.Attribute("BEDRate").Value);
                    if (smXEle.Attribute("MarginRate") != null)
                        data.MarginPercentage = Convert.ToDecimal(smXEle.Attribute("MarginRate").Value);
                    // These differences use whatever MRP, Rate, MRPAmount and Gross the row holds
                    // at this point, e.g. MRP 120 and Rate 100 give 20. If an attribute is absent,
                    // the object's existing value is used. Gross is not assigned in this method.
                    data.MRPMinusRate = data.MRP - data.Rate;
                    data.MRPAmountMinusGross = data.MRPAmount - data.Gross;
                    if (smXEle.Attribute("AddlDiscRate") != null)
                        data.AddlDiscRate = Convert.ToDecimal(smXEle.Attribute("AddlDiscRate").Value);
                    if (smXEle.Attribute("AddlDisc") != null)
                        data.AddlDisc = Convert.ToDecimal(smXEle.Attribute("AddlDisc").Value);
                    data.GrossMinusDisc = Convert.ToDecimal(smXEle.Attribute("GrossMinusDisc").Value);
                    data.AssVal = Convert.ToDecimal(smXEle.Attribute("AssVal").Value);
                    data.Executive = lh.GetCommonMstData(smXEle.Attribute("ExecutiveId").Value);
                    if (smXEle.Attribute("Narration1") != null)
                        data.Narration1 = smXEle.Attribute("Narration1").Value;
                    _bodyDataSource.Add(data);
                }
            }
            AddNewRowToTheDataGridWithHeaderMstValues();
        }

        /// <summary>
        /// Decides the quantity to use for a product. When isUnique is 1, the product's base unit
        /// data is fetched and its IsSerialNoProduct value is checked by
        /// bvh.ValidationForBatchBarcodeTypes. If that check passes, qty comes back unchanged; if
        /// not, the result is 1. For example, isUnique 1, qty 5 and a failed check give 1. Any
        /// other isUnique value returns qty as given.
        /// </summary>
        public decimal GetRMAQty(int isUnique, decimal qty, CommonMstData product)
        {
            if (isUnique.Equals(1))
            {
                MasterPropertiesHelper mph = new MasterPropertiesHelper();
                MstBaseUnitData mstBaseUnitDataproduct = mph.GetMstBaseUnitDataByGivenId(product.Id);
                if (bvh.ValidationForBatchBarcodeTypes(mstBaseUnitDataproduct.IsSerialNoProduct))
                    return qty;
                else
                    return 1;
            }
            else
            {
                return qty;
            }

        }
        /// <summary>
        /// Asks the database for the stock of one barcode of the row's product in the header's
        /// storage bin. It builds a BarcodeData element carrying the bin id, product id and
        /// barcode, and passes it to the dbo_GetStockInfoForSelectedBarCodes procedure. The text it
        /// gets back is parsed as a decimal. A null, empty or non-numeric result gives 0, e.g.
        /// "12.5" gives 12.5 and "abc" gives 0.
        /// </summary>
        private decimal GetBarcodeAvlQty(AccountingSalesBodyData data, string barcodeStr)
        {
            decimal qty = 0;
            XElement barcodeXEle = new XElement("BarcodeData",
                new XAttribute("BinId", _headerData.StorageBin.Id),
                new XAttribute("ProductId", data.Product.Id),
                new XAttribute("Barcode", barcodeStr));
            string val = dch.GetResultFromDataBase(SPName.dbo_GetStockInfoForSelectedBarCodes.ToString(), barcodeXEle, TransType.Inventory.ToString());
            if (!string.IsNullOrEmpty(val))
            {
                if (decimal.TryParse(val, out qty))
                {
                    return qty;
                }
                else
                    return 0;
            }
            else
                return qty;
        }

        /// <summary>
        /// Replaces the charges/deductions grid with the ChargesDeductionsData children of
        /// headerXEle. AccountId, Charges, Deductions, ChargesInCC, DeductionsInCC, ExecutiveId and
        /// LineInfo must be present. Each row is constructed with the header's date, exchange rate
        /// and tax class as they stand at call time.
        /// </summary>
        private void ChargesDeductionsFillingValues(XElement headerXEle)
        {
            _chargesDeductionDataSource.Clear();
            foreach (var smXEle in headerXEle.Elements())
            {
                if (smXEle.Name.ToString() == "ChargesDeductionsData")
                {
                    ChargesDeductionData data = new ChargesDeductionData(_headerData.Date, _headerData.ExchangeRate, _headerData.TaxClass, "2");
                    data.Account = lh.GetMasterDataFromDataBaseUsingMstId(smXEle.Attribute("AccountId").Value);
                    // Optional attributes map to these fields: SHEdCess becomes Percentage and
                    // EdCessRate becomes CessRate.
                    if (smXEle.Attribute("SHEdCess") != null)
                        data.Percentage = Convert.ToDecimal(smXEle.Attribute("SHEdCess").Value);
                    data.Charges = Convert.ToDecimal(smXEle.Attribute("Charges").Value);
                    data.Deductions = Convert.ToDecimal(smXEle.Attribute("Deductions").Value);
                    data.ChargesInCC = Convert.ToDecimal(smXEle.Attribute("ChargesInCC").Value);
                    data.DeductionsInCC = Convert.ToDecimal(smXEle.Attribute("DeductionsInCC").Value);
                    if (smXEle.Attribute("VATRate") != null)
                        data.VATRate = Convert.ToDecimal(smXEle.Attribute("VATRate").Value);
                    if (smXEle.Attribute("CSTRate") != null)
                        data.CSTRate = Convert.ToDecimal(smXEle.Attribute("CSTRate").Value);
                    if (smXEle.Attribute("EdCessRate") != null)
                        data.CessRate = Convert.ToDecimal(smXEle.Attribute("EdCessRate").Value);

                    data.Executive = lh.GetCommonMstData(smXEle.Attribute("ExecutiveId").Value);
                    data.LineInfo = smXEle.Attribute("LineInfo").Value;
                    _chargesDeductionDataSource.Add(data);
                }
            }
            // One fresh row is always appended after the loaded rows, even when no
            // ChargesDeductionsData element was found.
            _chargesDeductionDataSource.Add(new ChargesDeductionData(_headerData.Date,
                _headerData.ExchangeRate, _headerData.TaxClass, "2"));
        }
        /// <summary>
        /// Reads every child element whatever its name, so when there are several the last one's
        /// card number and points win. Each child must carry LCardNo, RedimPoints and
        /// AvailablePoints.
        /// </summary>
        public void LoyalityPointsFilling(XElement XEle)
        {
            foreach (var smXEle in XEle.Elements())
            {
                _headerData.CardNo = smXEle.Attribute("LCardNo").Value;
                _footerData.RedimLoyalityPoints = Convert.ToDecimal(smXEle.Attribute("RedimPoints").Value);
                _footerData.AvailableLoyalityPoints = Convert.ToDecimal(smXEle.Attribute("AvailablePoints").Value);
            }
        }

        /// <summary>
        /// Copies TCS figures from TCSData children into the footer: PrincipalAmount becomes
        /// TCSEligibleAmt, InterestAmount becomes TCSRate and InstallmentAmount becomes TCSAmount.
        /// LineInfo, parsed as a decimal, becomes the header's PartyTurnover. An absent attribute
        /// leaves its field at its previous value.
        /// </summary>
        public void TCSFillingValues(XElement headerXEle)
        {
            foreach (var smXEle in headerXEle.Elements())
            {
                if (smXEle.Name.ToString() == "TCSData")
                {
                    if (smXEle.Attribute("PrincipalAmount") != null)
                        _footerData.TCSEligibleAmt = Convert.ToDecimal(smXEle.Attribute("PrincipalAmount").Value);
                    if (smXEle.Attribute("InterestAmount") != null)
                        _footerData.TCSRate = Convert.ToDecimal(smXEle.Attribute("InterestAmount").Value);
                    if (smXEle.Attribute("InstallmentAmount") != null)
                        _footerData.TCSAmount = Convert.ToDecimal(smXEle.Attribute("InstallmentAmount").Value);
                    if (smXEle.Attribute("LineInfo") != null)
                        _headerData.PartyTurnover = Convert.ToDecimal(smXEle.Attribute("LineInfo").Value);
                }
            }
        }

        /// <summary>
        /// Loads footer totals from SummaryData children. All attributes are optional except
        /// RoundoffTypeId, whose absence makes the lookup throw.
        /// </summary>
        public void SummaryFillingValues(XElement headerXEle)
        {
            foreach (XElement dataXEle in headerXEle.Elements())
            {
                if (dataXEle.Name.ToString() == "SummaryData")
                {
                    if (dataXEle.Attribute("Charges") != null)
                        _footerData.Charges = Convert.ToDecimal(dataXEle.Attribute("Charges").Value);
                    if (dataXEle.Attribute("Deductions") != null)
                        _footerData.Deductions = Convert.ToDecimal(dataXEle.Attribute("Deductions").Value);
                    // The roundoff type is found by matching Id in roundoffTypeList, and the first
                    // match is used. When no type matches, the footer keeps its current
                    // RoundoffType.
                    List<MstType> roundoffList = roundoffTypeList.Where(x => x.Id.Equals(Convert.ToInt64(dataXEle.Attribute("RoundoffTypeId").Value))).ToList();
                    if (roundoffList != null && roundoffList.Count > 0)
                    {
                        _footerData.RoundoffType = roundoffList[0];
                    }
                    if (dataXEle.Attribute("BillDiscRate") != null)
                    {
                        _footerData.BillDiscRate = Convert.ToDecimal(dataXEle.Attribute("BillDiscRate").Value);
                    }
                    if (dataXEle.Attribute("BillDisc") != null)
                    {
                        _footerData.BillDisc = Convert.ToDecimal(dataXEle.Attribute("BillDisc").Value);
                    }
                    if (dataXEle.Attribute("Adjusted") != null)
                    {
                        _footerData.Adjusted = Convert.ToDecimal(dataXEle.Attribute("Adjusted").Value);
                    }
                    if (dataXEle.Attribute("Roundoff") != null)
                    {
                        _footerData.Roundoff = Convert.ToDecimal(dataXEle.Attribute("Roundoff").Value);
                    }


                    // The OtherCosts attribute is stored as the footer's TotalBillDisc.
                    if(dataXEle.Attribute("OtherCosts")!=null)
                    {
                        _footerData.TotalBillDisc =Convert.ToDecimal(dataXEle.Attribute("OtherCosts").Value);
                    }
                }
            }
        }

        /// <summary>
        /// Builds the loyalty points earned on this bill. The wrapper element is always returned,
        /// and it gets one LoyalityPointsData child only when a card number is set and the
        /// definition's AmountValue is above 0. That check also keeps the division below from
        /// dividing by zero.
        /// </summary>
        public XElement GetLoyalityPointsXElement()
        {
            decimal loyaltyPoint = 0;
            XElement LoyalityPointsXEle = new XElement("LoyalityPoints");
            if (!string.IsNullOrEmpty(_headerData.CardNo) && _loyalityPointsDefData.AmountValue > 0)
            {
                // Points are proportional to the bill value times the exchange rate. For example,
                // BillValue 1000, Points 1, ExchangeRate 1 and AmountValue 100 give 10 points.
                loyaltyPoint = (_footerData.BillValue * _loyalityPointsDefData.Points * _headerData.ExchangeRate) / _loyalityPointsDefData.AmountValue;
                XElement LoyalityPointsDataXEle = new XElement("LoyalityPointsData",
                    new XAttribute("MenuItemId", _menuItemId),
                    new XAttribute("TransId", _transId),
                    new XAttribute("CustomerId", _headerData.Party.Id),
                    new XAttribute("CardNo", _headerData.CardNo),
                    new XAttribute("Points", loyaltyPoint),
                    new XAttribute("Value", _footerData.BillValue));
                LoyalityPointsXEle.Add(LoyalityPointsDataXEle);
            }
            return LoyalityPointsXEle;
        }

        /// <summary>
        /// Builds the redemption record. It returns an empty LoyalityRedemptionPoints element
        /// unless a card number is set and RedimLoyalityPoints is above 0.
        /// </summary>
        public XElement GetRedemptionLoyalityPointsXElement()
        {
            XElement LoyalityRedemPointsXEle = new XElement("LoyalityRedemptionPoints");
            if (!string.IsNullOrEmpty(_headerData.CardNo) && _footerData.RedimLoyalityPoints > 0)
            {
                XElement LoyalityRedePointsDataXEle = new XElement("LoyalityRedemptionPointsData",
                    new XAttribute("MenuItemId", _menuItemId),
                    new XAttribute("TransId", _transId),
                    new XAttribute("CustomerId", _headerData.Party.Id),
                    new XAttribute("CardNo", _headerData.CardNo),
                    new XAttribute("Points", _footerData.AvailableLoyalityPoints),
                    new XAttribute("RedimPoints", _footerData.RedimLoyalityPoints));
                LoyalityRedemPointsXEle.Add(LoyalityRedePointsDataXEle);
            }
            return LoyalityRedemPointsXEle;
        }


        /// <summary>
        /// Replaces the payments grid with the AccountsData children of headerXEle. Those rows are
        /// loaded only when IsCashBill is 0 or isAuth is set; otherwise the grid ends up holding
        /// just the fresh row added at the end. Every attribute read here must be present.
        /// </summary>
        private void PaymentsDataFillingProcess(XElement headerXEle)
        {
            _paymentsDataSource.Clear();
            if (_headerData.IsCashBill == 0 || isAuth)
            {
                foreach (XElement smXEle in headerXEle.Elements())
                {
                    if (smXEle.Name.ToString() == "AccountsData")
                    {
                        PaymentsData data = new PaymentsData(_headerData.ExchangeRate);
                        data.Account = lh.GetMasterDataFromDataBaseUsingMstId(smXEle.Attribute("ContraAccountId").Value);
                        data.Amount = Convert.ToDecimal(smXEle.Attribute("Amount").Value);
                        data.AmountInCC = Convert.ToDecimal(smXEle.Attribute("AmountInCC").Value);
                        data.InstrumentType = smXEle.Attribute("InstrumentType").Value;
                        data.InstrumentNo = smXEle.Attribute("InstrumentNo").Value;
                        // InstrumentDate is parsed with Convert.ToDateTime, which uses the current
                        // culture.
                        data.InstrumentDate = Convert.ToDateTime(smXEle.Attribute("InstrumentDate").Value);
                        data.InstrumentDetails = smXEle.Attribute("InstrumentDetails").Value;
                        data.Executive = lh.GetCommonMstData(smXEle.Attribute("ExecutiveId").Value);
                        data.LineInfo = smXEle.Attribute("LineInfo").Value;
                        _paymentsDataSource.Add(data);
                    }
                }
            }
            // This fresh row is always added, whether or not any payment rows were loaded.
            _paymentsDataSource.Add(new PaymentsData(_headerData.ExchangeRate));
        }
        /// <summary>
        /// Replaces the bills adjustment grid with children named exactly BillsAdjusmentData.
        /// Unlike the charges and payments grids, no fresh row is appended afterwards. Each row
        /// gets its own new BillsAdjustmentsViewModel. PendingId, Date, VoucherNo, AgainstTransId,
        /// PendingRaised, Balance and AmountAdjust are required.
        /// </summary>
        private void BillsAdjustmentFillingValues(XElement billsAdjustmentsXEle)
        {
            _billsAdjustmentsDataSource.Clear();
            foreach (XElement smXEle in billsAdjustmentsXEle.Elements())
            {
                if (smXEle.Name.ToString() == "BillsAdjusmentData")
                {
                    BillsAdjustmentsData data = new BillsAdjustmentsData(new BillsAdjustmentsViewModel());
                    data.PendingId = Convert.ToInt64(smXEle.Attribute("PendingId").Value);
                    data.Date = smXEle.Attribute("Date").Value;
                    data.VoucherNo = smXEle.Attribute("VoucherNo").Value;
                    data.AgainstTransId = Convert.ToInt64(smXEle.Attribute("AgainstTransId").Value);
                    if (smXEle.Attribute("RefBillDate") != null)
                        data.RefBillDate = smXEle.Attribute("RefBillDate").Value;
                    if (smXEle.Attribute("RefBillNo") != null)
                        data.RefBillNo = smXEle.Attribute("RefBillNo").Value;
                    data.PendingRaised = Convert.ToDecimal(smXEle.Attribute("PendingRaised").Value);
                    data.Balance = Convert.ToDecimal(smXEle.Attribute("Balance").Value);
                    // The AmountAdjust attribute fills the Adjustments field.
                    data.Adjustments = Convert.ToDecimal(smXEle.Attribute("AmountAdjust").Value);
                    _billsAdjustmentsDataSource.Add(data);
                }
            }
        }

        /// <summary>
        /// Sets the header currency, rate type and exchange rate from every child element, so the
        /// last child wins. All three attributes are required.
        /// </summary>
        private void FillingMultiCurrencyHeaderValues(XElement XEle)
        {
            foreach (XElement smXEle in XEle.Elements())
            {
                _headerData.Currency = lh.GetCommonMstData(smXEle.Attribute("CurrencyId").Value);
                _headerData.ExchangeRateType = lh.GetCommonMstData(smXEle.Attribute("ExchangeRateTypeId").Value);
                _headerData.ExchangeRate = Convert.ToDecimal(smXEle.Attribute("ExchangeRate").Value);
            }
        }

        /// <summary>
        /// Blanks all twelve attachment path fields. DocumentAttachmentFillingProcess sets only
        /// DocPath and DocumentPath, and only for non-empty attributes, so running this first keeps
        /// paths from an earlier transaction from surviving into the loaded one.
        /// </summary>
        private void DocumentAttachmentClearProcess()
        {
            _documentAttachmentsData.DocumentPath1 = string.Empty;
            _documentAttachmentsData.DocumentPath2 = string.Empty;
            _documentAttachmentsData.DocumentPath3 = string.Empty;
            _documentAttachmentsData.DestinationPath1 = string.Empty;
            _documentAttachmentsData.DestinationPath2 = string.Empty;
            _documentAttachmentsData.DestinationPath3 = string.Empty;
            _documentAttachmentsData.ImagePath1 = string.Empty;
            _documentAttachmentsData.ImagePath2 = string.Empty;
            _documentAttachmentsData.ImagePath3 = string.Empty;
            _documentAttachmentsData.DocPath1 = string.Empty;
            _documentAttachmentsData.DocPath2 = string.Empty;
            _documentAttachmentsData.DocPath3 = string.Empty;
        }

        /// <summary>
        /// Fills the attachment paths from each child element. DocumentPath1, DocumentPath2 and
        /// DocumentPath3 must all exist as attributes, though each may be empty, and an empty one
        /// leaves its fields unchanged.
        /// </summary>
        private void DocumentAttachmentFillingProcess(XElement XEle)
        {
            foreach (XElement smXEle in XEle.Elements())
            {
                string directory = AppDomain.CurrentDomain.BaseDirectory;
                DirectoryInfo direc = new DirectoryInfo(directory);
                if (!direc.Exists)
                    direc.Create();
                // The text "Documents\" is ten characters, so when a stored value starts with it,
                // Remove(0, 10) leaves the name relative to that folder. DocumentPath keeps the
                // full stored value behind the application base directory. For example, with base
                // directory C:\App\ the value Documents\inv.pdf gives DocPath inv.pdf and
                // DocumentPath C:\App\Documents\inv.pdf.
                if (!string.IsNullOrEmpty(smXEle.Attribute("DocumentPath1").Value))
                {
                    _documentAttachmentsData.DocPath1 = smXEle.Attribute("DocumentPath1").Value;
                    if (_documentAttachmentsData.DocPath1.Contains("Documents\\"))
                        _documentAttachmentsData.DocPath1 = _documentAttachmentsData.DocPath1.Remove(0, 10);
                    _documentAttachmentsData.DocumentPath1 = directory + smXEle.Attribute("DocumentPath1").Value;
                }
                if (!string.IsNullOrEmpty(smXEle.Attribute("DocumentPath2").Value))
                {
                    _documentAttachmentsData.DocPath2 = smXEle.Attribute("DocumentPath2").Value;
                    if (_documentAttachmentsData.DocPath2.Contains("Documents\\"))
                        _documentAttachmentsData.DocPath2 = _documentAttachmentsData.DocPath2.Remove(0, 10);
                    _documentAttachmentsData.DocumentPath2 = directory + smXEle.Attribute("DocumentPath2").Value;
                }
                if (!string.IsNullOrEmpty(smXEle.Attribute("DocumentPath3").Value))
                {
                    _documentAttachmentsData.DocPath3 = smXEle.Attribute("DocumentPath3").Value;
                    if (_documentAttachmentsData.DocPath3.Contains("Documents\\"))
                        _documentAttachmentsData.DocPath3 = _documentAttachmentsData.DocPath3.Remove(0, 10);
                    _documentAttachmentsData.DocumentPath3 = directory + smXEle.Attribute("DocumentPath3").Value;
                }
            }
        }

        /// <summary>
        /// Appends one copy-voucher row per child element, whatever the child is named, without
        /// clearing _copyVNoDataSource first, so calling it twice adds the rows twice. ChitName
        /// becomes CopyVoucher and ChitNameId becomes TransId. An absent attribute leaves the new
        /// object's default value.
        /// </summary>
        private void CopyVNoFillingValues(XElement dataXEle)
        {
            foreach (XElement copyVNoXEle in dataXEle.Elements())
            {
                MultipleCopyVNoBodyData copyVNoData = new MultipleCopyVNoBodyData();
                if (copyVNoXEle.Attribute("ChitName") != null)
                    copyVNoData.CopyVoucher = copyVNoXEle.Attribute("ChitName").Value;
                if (copyVNoXEle.Attribute("ChitNameId") != null)
                    copyVNoData.TransId = Convert.ToInt64(copyVNoXEle.Attribute("ChitNameId").Value);
                if (copyVNoXEle.Attribute("Date") != null)
                {
                    copyVNoData.VoucherDate = Convert.ToDateTime(copyVNoXEle.Attribute("Date").Value);
                }
                _copyVNoDataSource.Add(copyVNoData);
            }
        }
    }
}
