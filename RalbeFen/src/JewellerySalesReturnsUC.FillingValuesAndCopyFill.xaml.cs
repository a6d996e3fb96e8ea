/*
 * Loads a jewellery sales-return voucher from XML into the control's view model, and supports
 * copy-filling from another voucher number and picking a party by alias. HeaderFillingValues
 * copies header attributes into _viewModel._headerData, BodyFillingValues turns each ProductsData
 * element into a row of _viewModel._bodyDataSource, and CollectionsFillingValues adds the customer
 * name and mobile number. The body step reads the header's Branch, Location, StorageBin and
 * ContraAccount, so the header has to be filled first. Master records are resolved by id through
 * the lh helper. The copy path runs from the button through ValidCopyVNo, which splits the typed
 * text into series and number, to DoCopyVNoFillMechanism, which fetches the voucher XML via ch and
 * hands it to the view model along with the clearing choice.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Threading;
using System.Xml.Linq;
using DevExpress.Xpf.Grid;
using PrivoLia.JewelleryModel;
using GarlaRex;
using GarlaRex.ControlFactory;
using GarlaRex.Helpers;
using TalleTor;
using TalleTor.Constants;
using TalleTor.Helpers;
using TalleTor.Rules;
using RalbeFen.Jewellery;
using DevExpress.Xpf.Grid.TreeList;
using System.Windows.Media;
using PrivoLia;
using DevExpress.Xpf.Editors;
using LoginUserOptions = TalleTor.Constants.LoginUserOptions;

namespace RalbeFen
{
    public partial class JewellerySalesReturnsUC : UserControl, ITransaction
    {
        /// <summary>
        /// Each child element of headerXEle is applied in turn to the same header object, so with
        /// several children the last one's values win. Attributes read without a null check are
        /// required: a missing one makes .Value throw before the later fields are set, which leaves
        /// the header partly filled.
        /// </summary>
        public void HeaderFillingValues(XElement headerXEle, bool editMode)
        {
            foreach (XElement xele in headerXEle.Elements())
            {
                // The voucher number comes from TransId. Date is set to the current time rather
                // than taken from the XML, and the stored date survives only as the InvDate text
                // further down.
                _viewModel._headerData.MrVNo = xele.Attribute("TransId").Value;
                _viewModel._headerData.Date = DateTime.Now;

                // Branch, Party and ContraAccount are each looked up by id and then passed with
                // their selection list to ValidateWithGivenIdAndList. The body code treats an Id
                // of 0 from that helper as no match.
                CommonMstData branch = lh.GetMasterDataFromDataBaseUsingMstId(xele.Attribute("BranchId").Value);
                _viewModel._headerData.Branch = lh.ValidateWithGivenIdAndList(branch, _viewModel.BranchList);

                _viewModel._headerData.Location = lh.GetCommonMstData(xele.Attribute("LocationId").Value);

                CommonMstData party = lh.GetMasterDataFromDataBaseUsingMstId(xele.Attribute("AccountId").Value);
                _viewModel._headerData.Party = lh.ValidateWithGivenIdAndList(party, _viewModel.PartyList);

                // Convert.ToDateTime parses with the current culture, so the stored date strings
                // must be in a format that culture accepts, or the call throws.
                _viewModel._headerData.DueDate = Convert.ToDateTime(xele.Attribute("DueDate").Value);

                CommonMstData contraAccount = lh.GetMasterDataFromDataBaseUsingMstId(xele.Attribute("ContraAccountId").Value);
                _viewModel._headerData.ContraAccount = lh.ValidateWithGivenIdAndList(contraAccount, _viewModel.ContraAccountList);

                // Optional attributes are applied only when present, so a missing one leaves the
                // header's existing value in place.
                if (xele.Attribute("BinId") != null)
                {
                    _viewModel._headerData.StorageBin = lh.GetCommonMstData(xele.Attribute("BinId").Value);
                }

                if (xele.Attribute("TaxClassId") != null)
                {
                    _viewModel._headerData.TaxClass = lh.GetCommonMstData(xele.Attribute("TaxClassId").Value);
                }

                if (xele.Attribute("TaxTypeId") != null)
                {
                    _viewModel._headerData.TaxType = lh.GetCommonMstData(xele.Attribute("TaxTypeId").Value);
                }

                // PriceList is read without a presence check, so PriceListId must exist on every
                // header element.
                _viewModel._headerData.PriceList = lh.GetCommonMstData(xele.Attribute("PriceListId").Value);

                if (xele.Attribute("SHEdCessAccountId") != null)
                {
                    // DiscStructure is filled from the SHEdCessAccountId attribute.
                    _viewModel._headerData.DiscStructure = lh.GetCommonMstData(xele.Attribute("SHEdCessAccountId").Value);
                }

                long agentId = Convert.ToInt64(xele.Attribute("AgentId").Value);
                if (agentId > 0)
                {
                    // An agent not in AgentList, or an AgentId of 0 or less, leaves Agent
                    // unchanged.
                    var agent = _viewModel.AgentList.Where(x => x.Id.Equals(agentId)).FirstOrDefault();
                    if (agent != null)
                        _viewModel._headerData.Agent = agent;
                }

                // Transporter, VoucherType and Executive are read unconditionally, so their id
                // attributes are required.
                _viewModel._headerData.Transporter = lh.GetCommonMstData(xele.Attribute("TransporterId").Value);

                _viewModel._headerData.VoucherType = lh.GetCommonMstData(xele.Attribute("VoucherTypeId").Value);
                _viewModel._headerData.Executive = lh.GetCommonMstData(xele.Attribute("ExecutiveId").Value);

                _viewModel._headerData.RefBillNo = xele.Attribute("RefBillNo").Value;

                _viewModel._headerData.RefBillDate = Convert.ToDateTime(xele.Attribute("RefBillDate").Value);

                // InvDate and InvRefBillDate are text produced by ToShortDateString, so their
                // format follows the current culture. RefBillNo is copied to both RefBillNo and
                // InvRefBillNo.
                _viewModel._headerData.InvDate = Convert.ToDateTime(xele.Attribute("Date").Value).ToShortDateString();
                _viewModel._headerData.InvRefBillDate = Convert.ToDateTime(xele.Attribute("RefBillDate").Value).ToShortDateString();
                _viewModel._headerData.InvRefBillNo = xele.Attribute("RefBillNo").Value;

                if (xele.Attribute("LRNo") != null)
                {
                    _viewModel._headerData.LRNo = xele.Attribute("LRNo").Value;
                }

                if (xele.Attribute("LRDate") != null)
                {
                    _viewModel._headerData.LRDate = Convert.ToDateTime(xele.Attribute("LRDate").Value);
                }

                // An OrderVNoId above 0 sets Inclusive to true. A zero, negative or absent id
                // leaves Inclusive as it was rather than setting it to false.
                if (xele.Attribute("OrderVNoId") != null)
                {
                    if (Convert.ToInt64(xele.Attribute("OrderVNoId").Value) > 0)
                    {
                        _viewModel._headerData.Inclusive = true;
                    }
                }

                if (xele.Attribute("Broker") != null)
                {
                    _viewModel._headerData.Broker = xele.Attribute("Broker").Value;
                }

                if (xele.Attribute("Waybill") != null)
                {
                    _viewModel._headerData.Waybill = xele.Attribute("Waybill").Value;
                }

                if (xele.Attribute("Vehicle") != null)
                {
                    _viewModel._headerData.Vehicle = xele.Attribute("Vehicle").Value;
                }

                if (xele.Attribute("Driver") != null)
                {
                    _viewModel._headerData.Driver = xele.Attribute("Driver").Value;
                }

                // Remarks is required here even though the transport fields above it are optional.
                _viewModel._headerData.Remarks = xele.Attribute("Remarks").Value;

                _viewModel._headerData.Currency = lh.GetCommonMstData(xele.Attribute("CurrencyId").Value);

                _viewModel._headerData.ExchangeRateType = lh.GetCommonMstData(xele.Attribute("ExchangeRateTypeId").Value);

                // ExchangeRate must parse as a decimal, because Convert.ToDecimal throws on text
                // that is not a number.
                _viewModel._headerData.ExchangeRate = Convert.ToDecimal(xele.Attribute("ExchangeRate").Value);
            }
        }

        /// <summary>
        /// Builds one JewellerySalesInvoicesBodyData row per ProductsData child of productsXEle and
        /// ends by calling AddNewRowToTheDataGridWithHeaderMstValues on the view model. Required
        /// attributes are read without checks, so a missing one throws and stops the fill midway,
        /// and rows added before that point stay in the body.
        /// </summary>
        public void BodyFillingValues(XElement productsXEle, bool ClearingRequired, TalleTor.LandevelEnums.PendingType pendingType, bool fillQty)
        {
            // ClearingRequired replaces the whole body. Without it, only the last row is removed
            // and the new rows are appended after the remaining ones. The closing call to
            // AddNewRowToTheDataGridWithHeaderMstValues then adds a row at the end again. The
            // collection must hold at least one row in that case, because Count - 1 is -1 when it
            // is empty.
            if (ClearingRequired)
            {
                _viewModel._bodyDataSource.Clear();
            }
            else
            {
                _viewModel._bodyDataSource.RemoveAt(_viewModel._bodyDataSource.Count - 1);
            }

            int m_RowIdx = 0;
            foreach (XElement xele in productsXEle.Elements())
            {
                m_RowIdx++;
                // Child elements with any other name produce no row.
                if (xele.Name.ToString() == "ProductsData")
                {
                    JewellerySalesInvoicesBodyData jsiData = new JewellerySalesInvoicesBodyData(_viewModel);

                    jsiData.LineInfo = xele.Attribute("LineInfo").Value;
                    if (xele.Attribute("Narration1") != null)
                        jsiData.Narration1 = xele.Attribute("Narration1").Value;
                    if (xele.Attribute("Narration4") != null)
                        jsiData.Narration4 = xele.Attribute("Narration4").Value;

                    if (xele.Attribute("Narration5") != null)
                        jsiData.Narration5 = xele.Attribute("Narration5").Value;

                    CommonMstData contraAccount;
                    // RMA detail is read only when EnableRMA is on and the product element has
                    // children. Only RMAData children are used here; StoneData and
                    // VoucherDocumentsData children are handled after the row is added.
                    if (LoginUserOptions.EnableRMA)
                    {
                        if (xele.HasElements)
                        {
                            foreach (XElement xele1 in xele.Elements())
                            {
                                if (xele1.Name.ToString() == "RMAData")
                                {
                                    if (xele1.Attribute("ColorId") != null)
                                        jsiData.Color = lh.GetCommonMstData(xele1.Attribute("ColorId").Value);
                                    if (xele1.Attribute("SizeId") != null)
                                        jsiData.Size = lh.GetCommonMstData(xele1.Attribute("SizeId").Value);
                                    if (xele1.Attribute("RackId") != null)
                                        jsiData.Rack = lh.GetCommonMstData(xele1.Attribute("RackId").Value);
                                    if (xele1.Attribute("BrandId") != null)
                                        jsiData.Brand = lh.GetCommonMstData(xele1.Attribute("BrandId").Value);
                                    if (xele1.Attribute("CategoryId") != null)
                                        jsiData.Category = lh.GetCommonMstData(xele1.Attribute("CategoryId").Value);
                                    if (xele1.Attribute("SubCategoryId") != null)
                                        jsiData.SubCategory = lh.GetCommonMstData(xele1.Attribute("SubCategoryId").Value);
                                    if (xele1.Attribute("TypeId") != null)
                                        jsiData.Type = lh.GetCommonMstData(xele1.Attribute("TypeId").Value);
                                    if (xele1.Attribute("SubTypeId") != null)
                                        jsiData.SubType = lh.GetCommonMstData(xele1.Attribute("SubTypeId").Value);
                                    if (xele1.Attribute("StyleId") != null)
                                        jsiData.Style = lh.GetCommonMstData(xele1.Attribute("StyleId").Value);
                                    if (xele1.Attribute("VariantId") != null)
                                        jsiData.Variant = lh.GetCommonMstData(xele1.Attribute("VariantId").Value);
                                    if (xele1.Attribute("MarginRate") != null)
                                        jsiData.MarginPercentage = Convert.ToDecimal(xele1.Attribute("MarginRate").Value);
                                    if (xele1.Attribute("SDiscRate") != null)
                                        jsiData.SaleDiscPercentage = Convert.ToDecimal(xele1.Attribute("SDiscRate").Value);
                                    if (xele1.Attribute("ConsignmentNo") != null)
                                        jsiData.ConsignmentNo = xele1.Attribute("ConsignmentNo").Value;
                                    if (xele1.Attribute("PartNo2") != null)
                                        jsiData.PartNo2 = xele1.Attribute("PartNo2").Value;
                                    if (xele1.Attribute("PRate") != null)
                                    {
                                        jsiData.PRate = Convert.ToDecimal(xele1.Attribute("PRate").Value);
                                    }
                                    // SalesRate fills both SalesRate and SRate with the same
                                    // value.
                                    if (xele1.Attribute("SalesRate") != null)
                                    {
                                        jsiData.SalesRate = Convert.ToDecimal(xele1.Attribute("SalesRate").Value);
                                        jsiData.SRate = Convert.ToDecimal(xele1.Attribute("SalesRate").Value);
                                    }
                                    if (xele1.Attribute("RatioWithVAT") != null)
                                    {
                                        jsiData.RatioWithVAT = Convert.ToDecimal(xele1.Attribute("RatioWithVAT").Value);
                                    }
                                    if (xele1.Attribute("RatioWithoutVAT") != null)
                                    {
                                        jsiData.RatioWithoutVAT = Convert.ToDecimal(xele1.Attribute("RatioWithoutVAT").Value);
                                    }
                                    if (xele1.Attribute("CurrencyId") != null)
                                    {
                                        jsiData.CurrencyId = Convert.ToInt64(xele1.Attribute("CurrencyId").Value);
                                    }
                                    if (xele1.Attribute("ExchangeRate") != null)
                                    {
                                        jsiData.ExchangeRate = Convert.ToDecimal(xele1.Attribute("ExchangeRate").Value);
                                    }
                                    if (xele1.Attribute("SchemeQty") != null)
                                        jsiData.SchemeQty = Convert.ToDecimal(xele1.Attribute("SchemeQty").Value);
                                    if (xele1.Attribute("SchemeDiscRate") != null)
                                        jsiData.BSchemeDiscRate = Convert.ToDecimal(xele1.Attribute("SchemeDiscRate").Value);
                                }
                            }
                        }
                    }
                    // Product is resolved from ProductId first because Description, Code and
                    // ProductGroup are copied from the product master rather than from the XML.
                    // The product must have a Group for Group.Name to be read.
                    jsiData.Product = lh.GetMasterDataFromDataBaseUsingMstId(xele.Attribute("ProductId").Value);
                    if (xele.Attribute("RNo") != null)
                        jsiData.RNo = Convert.ToInt32(xele.Attribute("RNo").Value);
                    jsiData.Description = jsiData.Product.Description;
                    jsiData.Code = jsiData.Product.Code;
                    jsiData.ProductGroup = jsiData.Product.Group.Name;
                    // Balance uses the header's Branch, Location and StorageBin ids, so
                    // HeaderFillingValues must have set them before this runs.
                    jsiData.Balance = jsiData.GetBalanceByBranchAndLocation(_viewModel._headerData.Branch.Id, _viewModel._headerData.Location.Id, _viewModel._headerData.StorageBin.Id, jsiData.Product);

                    // These product-level attributes are read after the RMAData block. For Color,
                    // Size, Brand, Category, SubCategory, ConsignmentNo, PartNo2 and Rack they
                    // replace whatever that block set. Color, Size and Brand are read
                    // unconditionally: Brand comes from AreaId, Category from BeatId and
                    // SubCategory from RouteId.
                    jsiData.Color = lh.GetCommonMstData(xele.Attribute("ColorId").Value);
                    jsiData.Size = lh.GetCommonMstData(xele.Attribute("SizeId").Value);
                    jsiData.Brand = lh.GetCommonMstData(xele.Attribute("AreaId").Value);
                    if (xele.Attribute("BeatId") != null)
                    {
                        jsiData.Category = lh.GetCommonMstData(xele.Attribute("BeatId").Value);
                    }
                    if (xele.Attribute("RouteId") != null)
                    {
                        jsiData.SubCategory = lh.GetCommonMstData(xele.Attribute("RouteId").Value);
                    }
                    if (xele.Attribute("Narration3") != null)
                    {
                        jsiData.ConsignmentNo = Convert.ToString(xele.Attribute("Narration3").Value);
                    }
                    if (xele.Attribute("Narration2") != null)
                    {
                        jsiData.PartNo2 = Convert.ToString(xele.Attribute("Narration2").Value);
                    }
                    if (xele.Attribute("Date1") != null)
                    {
                        jsiData.ExpiryDate = Convert.ToDateTime(xele.Attribute("Date1").Value);
                        // ExpiryDateString is taken from ExpiryDateAsddMMyyyy, so it has to come
                        // after ExpiryDate is set.
                        jsiData.ExpiryDateString = jsiData.ExpiryDateAsddMMyyyy;
                    }
                    if (xele.Attribute("Date2") != null)
                        jsiData.DeliveryDate = Convert.ToDateTime(xele.Attribute("Date2").Value);

                    // If the list check returns an account with Id 0, the line falls back to the
                    // header's ContraAccount, so a line without a valid account of its own
                    // inherits the voucher's.
                    contraAccount = lh.GetMasterDataFromDataBaseUsingMstId(xele.Attribute("ContraAccountId").Value);
                    jsiData.ContraAccount = lh.ValidateWithGivenIdAndList(contraAccount, _viewModel.ContraAccountList);
                    if (jsiData.ContraAccount.Id == 0)
                    {
                        jsiData.ContraAccount = _viewModel._headerData.ContraAccount;
                    }

                    // The enum is stored as its underlying integer. AgainstRNo reads RNo without a
                    // presence check, so RNo is required at this point even though the RNo
                    // property above is set only when the attribute is present.
                    jsiData.PendingTypeId = Convert.ToInt32(pendingType);
                    jsiData.AgainstRNo = Convert.ToInt64(xele.Attribute("RNo").Value);
                    jsiData.CF = Convert.ToDecimal(xele.Attribute("CF").Value);

                    // The source-document fields are optional. The row's own RefBillNo and
                    // RefBillDate go into PendingRefBillNo and PendingRefBillDate, not into the
                    // header, and PendingVNoDate is kept as text.
                    if (xele.Attribute("AgainestTransId") != null)
                    {
                        jsiData.AgainstTransId = Convert.ToInt64(xele.Attribute("AgainestTransId").Value);
                    }

                    if (xele.Attribute("PendingVNo") != null)
                    {
                        jsiData.PendingVNo = xele.Attribute("PendingVNo").Value;
                    }

                    if (xele.Attribute("PendingVNoDate") != null)
                    {
                        jsiData.PendingDate = xele.Attribute("PendingVNoDate").Value;
                    }

                    if (xele.Attribute("RefBillNo") != null)
                    {
                        jsiData.PendingRefBillNo = xele.Attribute("RefBillNo").Value;
                    }

                    if (xele.Attribute("RefBillDate") != null)
                    {
                        jsiData.PendingRefBillDate = xele.Attribute("RefBillDate").Value;
                    }


                    // Pending quantities are divided by CF to express them in the line's unit. For
                    // example, PendingBalanceQty 20 with CF 10 gives 2. A CF of 0 makes the
                    // decimal division throw.
                    if (xele.Attribute("PendingQty") != null)
                    {
                        jsiData.PendingQty = Convert.ToDecimal(xele.Attribute("PendingQty").Value) / jsiData.CF;
                    }
                    if (xele.Attribute("PendingBalanceQty") != null)
                    {
                        jsiData.PendingBalanceQty = Convert.ToDecimal(xele.Attribute("PendingBalanceQty").Value) / jsiData.CF;
                    }

                    if (xele.Attribute("PendingId") != null)
                    {
                        jsiData.PendingId = Convert.ToInt64(xele.Attribute("PendingId").Value);
                    }

                    if (xele.Attribute("RackId") != null)
                    {
                        jsiData.Rack = lh.GetCommonMstData(xele.Attribute("RackId").Value);
                    }

                    jsiData.Unit = lh.GetCommonMstData(xele.Attribute("UnitId").Value);
                    // A positive pending balance sets Qty and rebuilds the base quantity with CF,
                    // so 2 with CF 10 gives QtyInBase 20. Otherwise InvQty is read from Qty as
                    // stored, without dividing by CF. On the pending path InvQty is not set from
                    // the XML.
                    if (jsiData.PendingBalanceQty > 0)
                    {
                        jsiData.Qty = jsiData.PendingBalanceQty;

                        jsiData.QtyInBase = jsiData.PendingBalanceQty * jsiData.CF;
                    }
                    else
                    {
                        jsiData.InvQty = Convert.ToDecimal(xele.Attribute("Qty").Value);
                    }

                    // When present, ReturnQty works with InvQty in the quantity rule further down.
                    if (xele.Attribute("ReturnQty") != null)
                    {
                        jsiData.ReturnQty = Convert.ToDecimal(xele.Attribute("ReturnQty").Value);
                    }

                    // Jewellery values come from fixed, generically named attributes. MRP gives
                    // RawWeight, MRPAmount gives GrossWeight, Rate gives Gold, Gross gives
                    // GoldAmount and GrossMinusDisc gives WastageAmount. These, together with
                    // AssVal, DiscRate and Disc, are required.
                    jsiData.RawWeight = Convert.ToDecimal(xele.Attribute("MRP").Value);
                    jsiData.GrossWeight = Convert.ToDecimal(xele.Attribute("MRPAmount").Value);

                    if (xele.Attribute("BEDRate") != null)
                    {
                        jsiData.MakingCharges = Convert.ToDecimal(xele.Attribute("BEDRate").Value);
                    }

                    if (xele.Attribute("CustomsDutyRate") != null)
                    {
                        jsiData.GrossPlusWstWeight = Convert.ToDecimal(xele.Attribute("CustomsDutyRate").Value);
                    }

                    if (xele.Attribute("CustomsDuty") != null)
                    {
                        jsiData.TotalWeight = Convert.ToDecimal(xele.Attribute("CustomsDuty").Value);
                    }

                    jsiData.Gold = Convert.ToDecimal(xele.Attribute("Rate").Value);

                    jsiData.GoldAmount = Convert.ToDecimal(xele.Attribute("Gross").Value);

                    if (xele.Attribute("AddlDiscRate") != null)
                        jsiData.WastagePercentage = Convert.ToDecimal(xele.Attribute("AddlDiscRate").Value);

                    if (xele.Attribute("AddlDisc") != null)
                        jsiData.WastageGrams = Convert.ToDecimal(xele.Attribute("AddlDisc").Value);

                    jsiData.WastageAmount = Convert.ToDecimal(xele.Attribute("GrossMinusDisc").Value);


                    if (xele.Attribute("MarginRate") != null)
                        jsiData.AmountPlusWastageAmount = Convert.ToDecimal(xele.Attribute("MarginRate").Value);

                    jsiData.AssVal = Convert.ToDecimal(xele.Attribute("AssVal").Value);

                    if (xele.Attribute("ServiceTaxRate") != null)
                    {
                        jsiData.STRate = Convert.ToDecimal(xele.Attribute("ServiceTaxRate").Value);
                    }

                    // Where EdCessRate goes depends on the line's taxTypeId as it stands here. For
                    // either GST composition tax type it fills CessRate; otherwise it fills
                    // EdCessRate.
                    if (xele.Attribute("EdCessRate") != null)
                    {
                        if (jsiData.taxTypeId.Equals(Convert.ToInt32(TalleTor.LandevelEnums.TaxType.GSTWithCompositionNotLiableForTax)) ||
                            jsiData.taxTypeId.Equals(Convert.ToInt32(TalleTor.LandevelEnums.TaxType.GSTWithCompositionLiableForTax)))
                            jsiData.CessRate = Convert.ToDecimal(xele.Attribute("EdCessRate").Value);
                        else
                            jsiData.EdCessRate = Convert.ToDecimal(xele.Attribute("EdCessRate").Value);
                    }

                    // The stone totals are mapped from attributes as follows: FreeQty to
                    // StoneCarat, FreeCF to StoneCF, SHEdCessRate to StonesCharges and SHEdCess to
                    // StonesWeight.
                    if (xele.Attribute("FreeQty") != null)
                        jsiData.StoneCarat = Convert.ToDecimal(xele.Attribute("FreeQty").Value);

                    if (xele.Attribute("FreeCF") != null)
                        jsiData.StoneCF = Convert.ToDecimal(xele.Attribute("FreeCF").Value);

                    if (xele.Attribute("SHEdCessRate") != null)
                        jsiData.StonesCharges = Convert.ToDecimal(xele.Attribute("SHEdCessRate").Value);

                    if (xele.Attribute("SHEdCess") != null)
                        jsiData.StonesWeight = Convert.ToDecimal(xele.Attribute("SHEdCess").Value);


                    jsiData.DiscRate = Convert.ToDecimal(xele.Attribute("DiscRate").Value);
                    jsiData.Disc = Convert.ToDecimal(xele.Attribute("Disc").Value);

                    if (xele.Attribute("VATRate") != null)
                    {
                        jsiData.VATRate = Convert.ToDecimal(xele.Attribute("VATRate").Value);
                    }

                    if (xele.Attribute("CSTRate") != null)
                    {
                        jsiData.CSTRate = Convert.ToDecimal(xele.Attribute("CSTRate").Value);
                    }

                    if (xele.Attribute("AddlDuty") != null)
                    {
                    }

                    // Executive is required on every product element.
                    jsiData.Executive = lh.GetCommonMstData(xele.Attribute("ExecutiveId").Value);

                    // ReturnBalance uses only the header's StorageBin id and the product. Balance,
                    // by contrast, also uses the branch and location.
                    jsiData.ReturnBalance = jsiData.GetBarcodeProductReturnBalanceByBranchAndLocation(_viewModel._headerData.StorageBin.Id, jsiData.Product);

                    // A positive pending balance keeps the Qty set from it above. Otherwise the
                    // quantity offered for return is what was invoiced minus what was already
                    // returned, and only when FillBalance is 1. For example, InvQty 5 and
                    // ReturnQty 2 give Qty 3. Otherwise it starts at 0, including when everything
                    // was already returned.
                    if (jsiData.PendingBalanceQty > 0)
                        jsiData.Qty = jsiData.PendingBalanceQty;
                    else if (jsiData.InvQty > jsiData.ReturnQty && _viewModel._headerData.FillBalance == 1)
                        jsiData.Qty = jsiData.InvQty - jsiData.ReturnQty;
                    else
                        jsiData.Qty = 0;

                    // The row is added here, before its stone list and document attachments are
                    // filled in below.
                    _viewModel._bodyDataSource.Add(jsiData);

                    if (LoginUserOptions.EnableRMA)
                    {
                        if (xele.HasElements)
                        {
                            // The stone list is cleared whenever the element has any children. If
                            // none of them is StoneData, the list ends up empty and no blank row
                            // is appended.
                            jsiData.StonesDataSource.Clear();

                            foreach (XElement xele2 in xele.Elements())
                            {
                                if (xele2.Name.ToString() == "StoneData")
                                {
                                    StoneDeatilsData stoneData = new StoneDeatilsData();

                                    // Each StoneData child maps Item to the stone master,
                                    // NetWeight to StoneCarat, CurrentRate to StoneCF, Weight to
                                    // StoneWeight, EligibleAmount to StoneCharge and AmountGiven
                                    // to TotalValue. All six attributes are required.
                                    stoneData.Stone = lh.GetMasterDataFromDataBaseUsingMstId(xele2.Attribute("Item").Value);
                                    stoneData.StoneCarat = Convert.ToDecimal(xele2.Attribute("NetWeight").Value);
                                    stoneData.StoneCF = Convert.ToDecimal(xele2.Attribute("CurrentRate").Value);
                                    stoneData.StoneWeight = Convert.ToDecimal(xele2.Attribute("Weight").Value);
                                    stoneData.StoneCharge = Convert.ToDecimal(xele2.Attribute("EligibleAmount").Value);
                                    stoneData.TotalValue = Convert.ToDecimal(xele2.Attribute("AmountGiven").Value);

                                    jsiData.StonesDataSource.Add(stoneData);
                                }
                            }
                            // When at least one stone was read, an empty StoneDeatilsData is
                            // appended after the stones as a blank trailing row.
                            if (jsiData.StonesDataSource != null && jsiData.StonesDataSource.Count > 0)
                            {
                                jsiData.StonesDataSource.Add(new StoneDeatilsData());
                            }
                        }
                    }

                    // Document attachments are read whether or not EnableRMA is on.
                    if (xele.HasElements)
                    {
                        foreach (XElement xele2 in xele.Elements())
                        {
                            if (xele2.Name.ToString() == "VoucherDocumentsData")
                            {
                                // Attachment paths are built on the application base directory,
                                // which is created if it does not exist.
                                string appDir = AppDomain.CurrentDomain.BaseDirectory;
                                DirectoryInfo di = new DirectoryInfo(appDir);

                                if (!di.Exists)
                                    di.Create();

                                // DocumentPath1, DocumentPath2 and DocumentPath3 must all be
                                // present on the element. An empty value only leaves that slot
                                // unfilled.
                                if (!string.IsNullOrEmpty(xele2.Attribute("DocumentPath1").Value))
                                {
                                    jsiData.DocumentAttachmentsData.DocPath1 = xele2.Attribute("DocumentPath1").Value;
                                    // Remove(0, 10) drops the first ten characters, which is the
                                    // length of "Documents\", whenever that text occurs anywhere
                                    // in the value. It therefore yields the bare name only when
                                    // the value starts with it: "Documents\a.pdf" gives DocPath1
                                    // "a.pdf". The full path joins the base directory string
                                    // directly to the unmodified stored value, with no separator
                                    // added. The same steps repeat for slots 2 and 3.
                                    if (jsiData.DocumentAttachmentsData.DocPath1.Contains(@"Documents\")) jsiData.DocumentAttachmentsData.DocPath1 = jsiData.DocumentAttachmentsData.DocPath1.Remove(0, 10);
                                    jsiData.DocumentAttachmentsData.DocumentPath1 = appDir + xele2.Attribute("DocumentPath1").Value;
                                }
                                if (!string.IsNullOrEmpty(xele2.Attribute("DocumentPath2").Value))
                                {
                                    jsiData.DocumentAttachmentsData.DocPath2 = xele2.Attribute("DocumentPath2").Value;
                                    if (jsiData.DocumentAttachmentsData.DocPath2.Contains(@"Documents\")) jsiData.DocumentAttachmentsData.DocPath2 = jsiData.DocumentAttachmentsData.DocPath2.Remove(0, 10);
                                    jsiData.DocumentAttachmentsData.DocumentPath2 = appDir + xele2.Attribute("DocumentPath2").Value;
                                }

                                if (!string.IsNullOrEmpty(xele2.Attribute("DocumentPath3").Value))
                                {
                                    jsiData.DocumentAttachmentsData.DocPath3 = xele2.Attribute("DocumentPath3").Value;
                                    if (jsiData.DocumentAttachmentsData.DocPath3.Contains(@"Documents\")) jsiData.DocumentAttachmentsData.DocPath3 = jsiData.DocumentAttachmentsData.DocPath3.Remove(0, 10);
                                    jsiData.DocumentAttachmentsData.DocumentPath3 = appDir + xele2.Attribute("DocumentPath3").Value;
                                }
                            }
                        }
                    }
                }
            }

            // This runs after all rows are added, so the row it adds ends up last in the body.
            _viewModel.AddNewRowToTheDataGridWithHeaderMstValues();
        }

        /// <summary>
        /// Only Customer and MobileNo are copied, and only when present. Absent attributes keep
        /// their current values, and with several children the last one carrying an attribute wins.
        /// </summary>
        public void CollectionsFillingValues(System.Xml.Linq.XElement headerXEle, bool editMode)
        {
            foreach (XElement xele in headerXEle.Elements())
            {
                if (xele.Attribute("Customer") != null)
                {
                    _viewModel._headerData.Customer = xele.Attribute("Customer").Value;
                }
                if (xele.Attribute("MobileNo") != null)
                {
                    _viewModel._headerData.MobileNo = xele.Attribute("MobileNo").Value;
                }
            }
        }

        private void btnCopyFill_Click(object sender, RoutedEventArgs e)
        {
            ValidCopyVNo();
        }

        /// <summary>
        /// Empty or whitespace-only text in txtCopyVNo returns without any message.
        /// </summary>
        private void ValidCopyVNo()
        {
            if (!string.IsNullOrEmpty(txtCopyVNo.Text.Trim()))
            {
                // vsd splits the text into a series at index 0 and a number at index 1. The series
                // check runs before the try; reading index 1 and parsing it happen inside.
                string[] voucherData = this.vsd.GetVoucherSeriesAndVoucherNoBySpliting(txtCopyVNo.Text.Trim());
                string voucherSeries_Copy = voucherData[0];
                if (!string.IsNullOrEmpty(voucherSeries_Copy.ToLower()))
                {
                    // Any exception in this block ends in the same invalid-number message. That
                    // includes a split result with fewer than two parts, text that Convert.ToInt32
                    // cannot parse, or a failure in ExpiryDateForScanning.
                    try
                    {
                        string voucherNo_S = voucherData[1];
                        if (!string.IsNullOrEmpty(voucherNo_S))
                        {
                            int voucherNo_Copy = Convert.ToInt32(voucherData[1]);
                            DoCopyVNoFillMechanism(voucherSeries_Copy, voucherNo_Copy);
                            // ExpiryDateForScanning runs after every fill attempt with a parsed
                            // number. This includes the case where no voucher was found, because
                            // DoCopyVNoFillMechanism reports that and returns without throwing.
                            ExpiryDateForScanning();
                        }
                        else
                        {
                            msh.MessageBox(TalleTor.LandevelEnums.MessageType.Info, "Invalid Voucher Number.");
                        }
                    }
                    catch
                    {
                        msh.MessageBox(TalleTor.LandevelEnums.MessageType.Info, "Invalid Voucher Number.");
                    }
                }
                else
                {
                    msh.MessageBox(TalleTor.LandevelEnums.MessageType.Info, "Invalid Voucher Series.");
                }
            }
        }

        /// <summary>
        /// Fetches the voucher for this menu item, series and number as an XML string and decides
        /// whether existing body rows are cleared. It then passes the parsed XML and that choice to
        /// the view model's FillValuesOfTheTransactionForTheEditedVoucherNo, with false as the
        /// third argument. Errors from the fetch, the XML parse or the fill are shown as an error
        /// message carrying the exception text.
        /// </summary>
        private void DoCopyVNoFillMechanism(string voucherSeries_Copy, int voucherNo_Copy)
        {
            try
            {
                string resultString = ch.GetCopyVNoData(_fmData.MenuItemId, voucherSeries_Copy, voucherNo_Copy);

                // A null or empty result is treated as an unknown voucher and only shows a message
                // box.
                if (!string.IsNullOrEmpty(resultString))
                {
                    XElement xele = XElement.Parse(resultString);

                    bool ClearingRequired = true;
                    // Clearing is the default. The user is asked only when the body holds more
                    // than one row and the control is not in edit mode.
                    if (_viewModel._bodyDataSource.Count > 1)
                    {
                        if (!editMode)
                        {
                            // A false result from the Yes/No prompt keeps the existing rows, so
                            // the copied rows are appended instead.
                            if (!msh.MessageBox(TalleTor.LandevelEnums.MessageType.Info, "Do you want to clear the data?", "Yes", "No"))
                            {
                                ClearingRequired = false;
                            }
                        }
                        else
                        {
                            // In edit mode there is no prompt. The body is cleared and the
                            // control's editMode flag is turned off, so later code that reads it
                            // sees a non-edit state.
                            editMode = false;
                        }
                    }
                    _viewModel.FillValuesOfTheTransactionForTheEditedVoucherNo(xele, ClearingRequired, false);
                }
                else
                {
                    System.Windows.MessageBox.Show("Please enter valid Voucher No", "Message", System.Windows.MessageBoxButton.OK);
                }
            }
            catch (Exception ex)
            {
                msh.MessageBox(TalleTor.LandevelEnums.MessageType.Error, ex.Message);
            }
        }

        /// <summary>
        /// Resolves the header Party from the selected alias through
        /// ComboBoxSelectionChangedPartyAlias. This happens only when EnableMasterAlias is on and
        /// isParty is false.
        /// </summary>
        private void comboPartyAlias_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            if (LoginUserOptions.EnableMasterAlias)
            {
                if (!isParty)
                {
                    // isPartyAlias is true only for the duration of the lookup, so code that reads
                    // it during that call sees the change as coming from the alias combo.
                    this.isPartyAlias = true;
                    _viewModel._headerData.Party = this.ch.ComboBoxSelectionChangedPartyAlias(comboParty, _viewModel._headerData.PartyAlias, _viewModel.PartyList, false);
                    this.isPartyAlias = false;
                }
            }
        }
    }
}
