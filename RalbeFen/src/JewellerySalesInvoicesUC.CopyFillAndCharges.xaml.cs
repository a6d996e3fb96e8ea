/*
 * Fills the jewellery sales invoice grid from stored voucher XML and opens the
 * charges-and-deductions and payment steps. BodyFillingValuesForJewellerySI turns each
 * ProductsData element of a matching pending type into a body line, and reads nested RMA child
 * elements only when LoginUserOptions.EnableRMA is on. It ends by appending a fresh grid row. The
 * copy-voucher path runs from the button through ValidCopyVNo, which splits and checks the typed
 * series and number, to DoCopyVNoFillMechanism, which fetches the voucher and decides whether the
 * body is cleared; with RMA on, CheckBarcodeExistsOrNotAndThenAddProductsIntoBody first checks the
 * voucher's barcodes against the header storage bin. These methods read and replace state held on
 * _viewModel, chiefly _bodyDataSource, _headerData and _chargesDeductionDataSource.
 */
using PrivoLia.JewelleryModel;
using GarlaRex;
using GarlaRex.ControlFactory;
using GarlaRex.Helpers;
using TalleTor.Constants;
using TalleTor.LandevelEnums;
using TalleTor.Helpers;
using TalleTor.Rules;
using ValdaVio;
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Xml.Linq;
using System.Windows;
using System.Windows.Controls;

using System.Windows.Media;

using DevExpress.Xpf.Grid;
using RalbeFen.Jewellery;

namespace RalbeFen
{
    /// <summary>
    /// Interaction logic for JewellerySalesInvoicesUC.xaml
    /// </summary>
    public partial class JewellerySalesInvoicesUC : UserControl, ITransaction
    {
        #region Body Methods

        /// <summary>
        /// Builds invoice body lines from productsXEle for one pending type; acceptedRejectedXele
        /// is not read here. The attributes ProductId, ColorId, SizeId, ContraAccountId, CF,
        /// UnitId, MRP, Rate, MRPAmount, Gross, GrossMinusDisc, AssVal, ExecutiveId and LineInfo
        /// are read without a null check, so every matching ProductsData element must carry them or
        /// .Value throws.
        /// </summary>
        public void BodyFillingValuesForJewellerySI(XElement productsXEle, XElement acceptedRejectedXele, bool ClearingRequired, PendingType pendingType)
        {
            if (ClearingRequired)
            {
                // Starting over drops every row, including the trailing entry row, because a new
                // row is appended at the end of this method anyway.
                _viewModel._bodyDataSource.Clear();
            }
            else
            {
                // Keeping rows still drops the last one, so the appended lines land before the row
                // added at the end; this needs at least one row, as RemoveAt(-1) on an empty
                // collection throws ArgumentOutOfRangeException.
                _viewModel._bodyDataSource.RemoveAt(_viewModel._bodyDataSource.Count - 1);
            }

            // Only direct children named ProductsData are turned into lines; children with any
            // other name are skipped.
            foreach (var productsDataXEle in productsXEle.Elements())
            {
                if (productsDataXEle.Name.ToString() == "ProductsData")
                {
                    // Lines of another pending type, or without a PendingTypeId attribute, are
                    // ignored. The enum is compared by its underlying integer value against the
                    // parsed attribute.
                    if ((productsDataXEle.Attribute("PendingTypeId") != null) && (Convert.ToInt32(pendingType) == Convert.ToInt32(productsDataXEle.Attribute("PendingTypeId").Value)))
                    {
                        JewellerySalesInvoicesBodyData _bodyData = new JewellerySalesInvoicesBodyData(_viewModel);
                        // The product comes from the already loaded ProductList when an entry's Id
                        // equals ProductId, taking the first match; only when none matches is
                        // GetMasterDataFromDataBaseUsingMstId used.
                        List<CommonMstData> _list = _viewModel.ProductList.Where(x => x.Id.Equals(Convert.ToInt64(productsDataXEle.Attribute("ProductId").Value))).ToList();
                        if (_list != null && _list.Count > 0)
                            _bodyData.Product = _list[0];
                        else
                            _bodyData.Product = lh.GetMasterDataFromDataBaseUsingMstId(productsDataXEle.Attribute("ProductId").Value);
                        // Description and group name are copied from the resolved product rather
                        // than read from the XML.
                        _bodyData.Description = _bodyData.Product.Description;
                        _bodyData.ProductGroup = _bodyData.Product.Group.Name;
                        _bodyData.Color = lh.GetCommonMstData(productsDataXEle.Attribute("ColorId").Value);
                        _bodyData.Size = lh.GetCommonMstData(productsDataXEle.Attribute("SizeId").Value);
                        _bodyData.ContraAccount = lh.GetMasterDataFromDataBaseUsingMstId(productsDataXEle.Attribute("ContraAccountId").Value);
                        // A contra account resolved with Id 0 falls back to the header's contra
                        // account, so a line without its own account takes the invoice-level one.
                        if (_bodyData.ContraAccount.Id == 0)
                        {
                            _bodyData.ContraAccount = _viewModel._headerData.ContraAccount;
                        }
                        // The line is tagged with the requested pending type, which
                        // ClearTheFilledPendingData later uses to remove these lines as a group.
                        _bodyData.PendingTypeId = Convert.ToInt32(pendingType);
                        _bodyData.CF = Convert.ToDecimal(productsDataXEle.Attribute("CF").Value);
                        if (productsDataXEle.Attribute("PendingId") != null)
                        {
                            _bodyData.PendingId = Convert.ToInt64(productsDataXEle.Attribute("PendingId").Value);
                        }
                        // Voucher number, date, reference bill fields and agent are read only for
                        // pending orders; each of these attributes is guarded, so an absent one
                        // leaves the line's default.
                        if (pendingType.Equals(PendingType.PendingOrder))
                        {
                            if (productsDataXEle.Attribute("PendingVNo") != null)
                            {
                                _bodyData.PendingOrderVNo = productsDataXEle.Attribute("PendingVNo").Value;
                            }
                            if (productsDataXEle.Attribute("PendingVNoDate") != null)
                            {
                                _bodyData.PendingOrderDate = productsDataXEle.Attribute("PendingVNoDate").Value;
                            }
                            if (productsDataXEle.Attribute("RefBillNo") != null)
                            {
                                _bodyData.PendingOrderRefBillNo = productsDataXEle.Attribute("RefBillNo").Value;
                            }
                            if (productsDataXEle.Attribute("RefBillDate") != null)
                            {
                                _bodyData.PendingOrderRefBillDate = productsDataXEle.Attribute("RefBillDate").Value;
                            }
                            if (productsDataXEle.Attribute("AgentId") != null)
                            {
                                // The agent is written to the header, not to the line, so with
                                // several pending-order lines the last one carrying AgentId
                                // decides it.
                                _viewModel._headerData.Agent = lh.GetCommonMstData(productsDataXEle.Attribute("AgentId").Value);
                            }
                        }
                        // PendingQty and PendingBalanceQty are optional; when absent they keep the
                        // line's defaults, which then decide the quantity choice below.
                        if (productsDataXEle.Attribute("PendingQty") != null)
                        {
                            _bodyData.PendingQty = Convert.ToDecimal(productsDataXEle.Attribute("PendingQty").Value);
                        }
                        if (productsDataXEle.Attribute("PendingBalanceQty") != null)
                        {
                            _bodyData.PendingBalanceQty = Convert.ToDecimal(productsDataXEle.Attribute("PendingBalanceQty").Value);
                        }

                        _bodyData.Unit = lh.GetCommonMstData(productsDataXEle.Attribute("UnitId").Value);

                        // A positive pending balance overrides the stored quantity: PendingQty 10
                        // with PendingBalanceQty 4 gives Qty and QtyInBase of 4, while a balance
                        // of 0 or below falls back to the Qty and QtyInBase attributes.
                        if (_bodyData.PendingBalanceQty > 0)
                        {
                            _bodyData.Qty = _bodyData.PendingBalanceQty;
                            _bodyData.QtyInBase = _bodyData.PendingBalanceQty;
                        }
                        else
                        {
                            _bodyData.Qty = Convert.ToDecimal(productsDataXEle.Attribute("Qty").Value);
                            _bodyData.QtyInBase = Convert.ToDecimal(productsDataXEle.Attribute("QtyInBase").Value);
                        }
                        // From here stored attributes are read into jewellery fields under other
                        // names, for example MRP into RawWeight, BedRate into MakingCharges,
                        // CustomsDuty into TotalWeight and Gross into GoldAmount, so the
                        // attribute-to-property pairing is the only link between them.
                        _bodyData.RawWeight = Convert.ToDecimal(productsDataXEle.Attribute("MRP").Value);
                        _bodyData.GrossWeight = Convert.ToDecimal(productsDataXEle.Attribute("Rate").Value);
                        _bodyData.GrossWeight = Convert.ToDecimal(productsDataXEle.Attribute("MRPAmount").Value);

                        if (productsDataXEle.Attribute("BedRate") != null)
                        {
                            _bodyData.MakingCharges = Convert.ToDecimal(productsDataXEle.Attribute("BedRate").Value);
                        }
                        if (productsDataXEle.Attribute("CustomsDutyRate") != null)
                        {
                            _bodyData.GrossPlusWstWeight = Convert.ToDecimal(productsDataXEle.Attribute("CustomsDutyRate").Value);
                        }
                        if (productsDataXEle.Attribute("CustomsDuty") != null)
                        {
                            _bodyData.TotalWeight = Convert.ToDecimal(productsDataXEle.Attribute("CustomsDuty").Value);
                        }
                        _bodyData.Gold = Convert.ToDecimal(productsDataXEle.Attribute("Rate").Value);
                        _bodyData.GoldAmount = Convert.ToDecimal(productsDataXEle.Attribute("Gross").Value);

                        if (productsDataXEle.Attribute("AddlDiscRate") != null)
                            _bodyData.WastagePercentage = Convert.ToDecimal(productsDataXEle.Attribute("AddlDiscRate").Value);
                        if (productsDataXEle.Attribute("AddlDisc") != null)
                            _bodyData.WastageGrams = Convert.ToDecimal(productsDataXEle.Attribute("AddlDisc").Value);
                        // GrossMinusDisc has no null check, unlike the neighbouring AddlDiscRate,
                        // AddlDisc and MarginRate, so it is required on every line.
                        _bodyData.WastageAmount = Convert.ToDecimal(productsDataXEle.Attribute("GrossMinusDisc").Value);
                        if (productsDataXEle.Attribute("MarginRate") != null)
                            _bodyData.AmountPlusWastageAmount = Convert.ToDecimal(productsDataXEle.Attribute("MarginRate").Value);

                        _bodyData.AssVal = Convert.ToDecimal(productsDataXEle.Attribute("AssVal").Value);

                        if (productsDataXEle.Attribute("ServiceTaxRate") != null)
                        {
                            _bodyData.STRate = Convert.ToDecimal(productsDataXEle.Attribute("ServiceTaxRate").Value);
                        }
                        if (productsDataXEle.Attribute("EdCessRate") != null)
                        {
                            // The EdCessRate attribute feeds CessRate when the line's taxTypeId is
                            // VAT or CenVAT and EdCessRate otherwise; taxTypeId is whatever the
                            // new line object holds here, since nothing above sets it.
                            if (_bodyData.taxTypeId.Equals(Convert.ToInt32(TaxType.VAT)) || _bodyData.taxTypeId.Equals(Convert.ToInt32(TaxType.CenVAT)))
                                _bodyData.CessRate = Convert.ToDecimal(productsDataXEle.Attribute("EdCessRate").Value);
                            else
                                _bodyData.EdCessRate = Convert.ToDecimal(productsDataXEle.Attribute("EdCessRate").Value);
                        }

                        // The Free and SHEdCess attributes carry stone fields: FreeQty goes to
                        // StoneCarat, FreeCF to StoneCF, SHEdCessRate to StonesCharges and
                        // SHEdCess to StonesWeight.
                        if (productsDataXEle.Attribute("FreeQty") != null)
                            _bodyData.StoneCarat = Convert.ToDecimal(productsDataXEle.Attribute("FreeQty").Value);

                        if (productsDataXEle.Attribute("FreeCF") != null)
                            _bodyData.StoneCF = Convert.ToDecimal(productsDataXEle.Attribute("FreeCF").Value);

                        if (productsDataXEle.Attribute("SHEdCessRate") != null)
                            _bodyData.StonesCharges = Convert.ToDecimal(productsDataXEle.Attribute("SHEdCessRate").Value);

                        if (productsDataXEle.Attribute("SHEdCess") != null)
                            _bodyData.StonesWeight = Convert.ToDecimal(productsDataXEle.Attribute("SHEdCess").Value);

                        if (productsDataXEle.Attribute("VATRate") != null)
                        {
                            _bodyData.VATRate = Convert.ToDecimal(productsDataXEle.Attribute("VATRate").Value);
                        }
                        if (productsDataXEle.Attribute("CSTRate") != null)
                        {
                            _bodyData.CSTRate = Convert.ToDecimal(productsDataXEle.Attribute("CSTRate").Value);
                        }


                        _bodyData.Executive = lh.GetCommonMstData(productsDataXEle.Attribute("ExecutiveId").Value);
                        // LineInfo is required and is the same attribute that
                        // CheckBarcodeExistsOrNotAndThenAddProductsIntoBody collects and sends as
                        // the barcode string.
                        _bodyData.LineInfo = productsDataXEle.Attribute("LineInfo").Value;
                        if (productsDataXEle.Attribute("Narration1") != null)
                            _bodyData.Narration1 = productsDataXEle.Attribute("Narration1").Value;
                        // Child elements are read only when RMA is enabled; otherwise any nested
                        // RMAData, StoneData, OldGoldExchange or DocumentData is ignored.
                        if (LoginUserOptions.EnableRMA)
                        {
                            if (productsDataXEle.HasElements)
                            {
                                // Existing stones are cleared first, so the list ends up holding
                                // only this element's StoneData children.
                                _bodyData.StonesDataSource.Clear();
                                // Each child is handled by its name and unknown names are skipped.
                                // Several RMAData children would each overwrite the same line
                                // fields, so the last one wins.
                                foreach (var RMADataXmlEle in productsDataXEle.Elements())
                                {
                                    if (RMADataXmlEle.Name.ToString() == "RMAData")
                                    {
                                        if (RMADataXmlEle.Attribute("ColorId") != null)
                                            _bodyData.Color = lh.GetCommonMstData(RMADataXmlEle.Attribute("ColorId").Value);
                                        if (RMADataXmlEle.Attribute("SizeId") != null)
                                            _bodyData.Size = lh.GetCommonMstData(RMADataXmlEle.Attribute("SizeId").Value);
                                        if (RMADataXmlEle.Attribute("BrandId") != null)
                                            _bodyData.Brand = lh.GetCommonMstData(RMADataXmlEle.Attribute("BrandId").Value);
                                        if (RMADataXmlEle.Attribute("CategoryId") != null)
                                            _bodyData.Category = lh.GetCommonMstData(RMADataXmlEle.Attribute("CategoryId").Value);
                                        if (RMADataXmlEle.Attribute("SubCategoryId") != null)
                                            _bodyData.SubCategory = lh.GetCommonMstData(RMADataXmlEle.Attribute("SubCategoryId").Value);
                                        if (RMADataXmlEle.Attribute("TypeId") != null)
                                            _bodyData.Type = lh.GetCommonMstData(RMADataXmlEle.Attribute("TypeId").Value);
                                        if (RMADataXmlEle.Attribute("SubTypeId") != null)
                                            _bodyData.SubType = lh.GetCommonMstData(RMADataXmlEle.Attribute("SubTypeId").Value);
                                        if (RMADataXmlEle.Attribute("StyleId") != null)
                                            _bodyData.Style = lh.GetCommonMstData(RMADataXmlEle.Attribute("StyleId").Value);
                                        if (RMADataXmlEle.Attribute("VariantId") != null)
                                            _bodyData.Variant = lh.GetCommonMstData(RMADataXmlEle.Attribute("VariantId").Value);
                                        // RMAData can overwrite values already set from the line
                                        // attributes, such as StonesCharges and StonesWeight here
                                        // and RawWeight, WastagePercentage, WastageGrams and
                                        // MakingCharges further down.
                                        if (RMADataXmlEle.Attribute("MarginRate") != null)
                                            _bodyData.StonesCharges = Convert.ToDecimal(RMADataXmlEle.Attribute("MarginRate").Value);
                                        if (RMADataXmlEle.Attribute("SDiscRate") != null)
                                            _bodyData.StonesWeight = Convert.ToDecimal(RMADataXmlEle.Attribute("SDiscRate").Value);
                                        if (RMADataXmlEle.Attribute("ConsignmentNo") != null)
                                            _bodyData.ConsignmentNo = RMADataXmlEle.Attribute("ConsignmentNo").Value;
                                        if (RMADataXmlEle.Attribute("PartNo2") != null)
                                            _bodyData.PartNo2 = RMADataXmlEle.Attribute("PartNo2").Value;
                                        if (RMADataXmlEle.Attribute("ExpiryDate") != null)
                                        {
                                            // Convert.ToDateTime parses with the current culture,
                                            // so the stored text has to match it; ExpiryDateString
                                            // is read from ExpiryDateAsddMMyyyy only after the
                                            // date is set, so this order matters.
                                            _bodyData.ExpiryDate = Convert.ToDateTime(RMADataXmlEle.Attribute("ExpiryDate").Value);
                                            _bodyData.ExpiryDateString = _bodyData.ExpiryDateAsddMMyyyy;
                                        }
                                        // Each RMAData element sets the quantity to 1, replacing
                                        // the value chosen from PendingBalanceQty or Qty earlier.
                                        _bodyData.Qty = 1;
                                        if (RMADataXmlEle.Attribute("PRate") != null)
                                        {
                                            _bodyData.RawWeight = Convert.ToDecimal(RMADataXmlEle.Attribute("PRate").Value);
                                        }
                                        if (RMADataXmlEle.Attribute("SalesRate") != null)
                                        {
                                            _bodyData.SalesRate = Convert.ToDecimal(RMADataXmlEle.Attribute("SalesRate").Value);
                                            _bodyData.SRate = Convert.ToDecimal(RMADataXmlEle.Attribute("SalesRate").Value);

                                        }
                                        if (RMADataXmlEle.Attribute("RatioWithoutVAT") != null)
                                        {
                                            _bodyData.WastagePercentage = Convert.ToDecimal(RMADataXmlEle.Attribute("RatioWithoutVAT").Value);
                                        }
                                        if (RMADataXmlEle.Attribute("RatioWithVAT") != null)
                                        {
                                            _bodyData.WastageGrams = Convert.ToDecimal(RMADataXmlEle.Attribute("RatioWithVAT").Value);
                                        }
                                        if (RMADataXmlEle.Attribute("MRP") != null)
                                        {
                                            _bodyData.MakingCharges = Convert.ToDecimal(RMADataXmlEle.Attribute("MRP").Value);
                                        }
                                        if (RMADataXmlEle.Attribute("CurrencyId") != null)
                                        {
                                            _bodyData.CurrencyId = Convert.ToInt64(RMADataXmlEle.Attribute("CurrencyId").Value);
                                        }
                                        if (RMADataXmlEle.Attribute("ExchangeRate") != null)
                                        {
                                            _bodyData.ExchangeRate = Convert.ToDecimal(RMADataXmlEle.Attribute("ExchangeRate").Value);
                                        }
                                        if (RMADataXmlEle.Attribute("RackId") != null)
                                            _bodyData.Rack = lh.GetCommonMstData(RMADataXmlEle.Attribute("RackId").Value);
                                        if (RMADataXmlEle.Attribute("StyleNo") != null)
                                            _bodyData.StyleNo = RMADataXmlEle.Attribute("StyleNo").Value;

                                        if (RMADataXmlEle.Attribute("UPLUG") != null)
                                            _bodyData.UPLUG = Convert.ToInt32(RMADataXmlEle.Attribute("UPLUG").Value);

                                    }
                                    else if (RMADataXmlEle.Name.ToString() == "StoneData")
                                    {
                                        // Each StoneData child adds one stone whose Item,
                                        // NetWeight, Weight, EligibleAmount and AmountGiven
                                        // attributes are all required; Item is resolved through
                                        // GetMasterDataFromDataBaseUsingMstId.
                                        StoneDeatilsData StoneData = new StoneDeatilsData();
                                        StoneData.Stone = lh.GetMasterDataFromDataBaseUsingMstId(RMADataXmlEle.Attribute("Item").Value);
                                        StoneData.StoneCarat = Convert.ToDecimal(RMADataXmlEle.Attribute("NetWeight").Value);
                                        StoneData.StoneWeight = Convert.ToDecimal(RMADataXmlEle.Attribute("Weight").Value);
                                        StoneData.StoneCharge = Convert.ToDecimal(RMADataXmlEle.Attribute("EligibleAmount").Value);
                                        StoneData.TotalValue = Convert.ToDecimal(RMADataXmlEle.Attribute("AmountGiven").Value);
                                        _bodyData.StonesDataSource.Add(StoneData);
                                    }
                                    else if (RMADataXmlEle.Name.ToString() == "OldGoldExchange")
                                    {
                                        // Old gold exchange entries go to the view model rather
                                        // than to this line, and its summary is refreshed after
                                        // each one.
                                        _viewModel.OldGoldExchangeProductsDataFilling(RMADataXmlEle);
                                        _viewModel.UpdateOldGoldSummary();
                                    }
                                    else if (RMADataXmlEle.Name.ToString() == "DocumentData")
                                    {
                                        // Attachment paths are built against the application's
                                        // base directory, which is created if it does not exist.
                                        string basePath = System.AppDomain.CurrentDomain.BaseDirectory;
                                        DirectoryInfo imagesDir = new DirectoryInfo(basePath);
                                        if (!imagesDir.Exists)
                                            imagesDir.Create();

                                        // All three DocumentPath attributes must be present
                                        // because .Value is read before the empty check; an empty
                                        // value leaves that attachment slot untouched.
                                        if (!string.IsNullOrEmpty(RMADataXmlEle.Attribute("DocumentPath1").Value))
                                        {
                                            _bodyData.DocumentAttachmentsData.DocPath1 = RMADataXmlEle.Attribute("DocumentPath1").Value;
                                            // DocPath keeps the name without its folder: the word
                                            // Documents plus a backslash is ten characters, so
                                            // Documents\a.jpg becomes a.jpg. Remove cuts the first
                                            // ten characters whenever that text appears anywhere,
                                            // so the prefix is expected at the start.
                                            if (_bodyData.DocumentAttachmentsData.DocPath1.Contains("Documents\\"))
                                                _bodyData.DocumentAttachmentsData.DocPath1 = _bodyData.DocumentAttachmentsData.DocPath1.Remove(0, 10);
                                            // DocumentPath joins the base directory and the stored
                                            // value with no added separator, so a base of C:\App\
                                            // and Documents\a.jpg give C:\App\Documents\a.jpg.
                                            _bodyData.DocumentAttachmentsData.DocumentPath1 = basePath + RMADataXmlEle.Attribute("DocumentPath1").Value;
                                        }
                                        if (!string.IsNullOrEmpty(RMADataXmlEle.Attribute("DocumentPath2").Value))
                                        {
                                            _bodyData.DocumentAttachmentsData.DocPath2 = RMADataXmlEle.Attribute("DocumentPath2").Value;
                                            if (_bodyData.DocumentAttachmentsData.DocPath2.Contains("Documents\\"))
                                                _bodyData.DocumentAttachmentsData.DocPath2 = _bodyData.DocumentAttachmentsData.DocPath2.Remove(0, 10);
                                            _bodyData.DocumentAttachmentsData.DocumentPath2 = basePath + RMADataXmlEle.Attribute("DocumentPath2").Value;
                                        }
                                        if (!string.IsNullOrEmpty(RMADataXmlEle.Attribute("DocumentPath3").Value))
                                        {
                                            _bodyData.DocumentAttachmentsData.DocPath3 = RMADataXmlEle.Attribute("DocumentPath3").Value;
                                            if (_bodyData.DocumentAttachmentsData.DocPath3.Contains("Documents\\"))
                                                _bodyData.DocumentAttachmentsData.DocPath3 = _bodyData.DocumentAttachmentsData.DocPath3.Remove(0, 10);
                                            _bodyData.DocumentAttachmentsData.DocumentPath3 = basePath + RMADataXmlEle.Attribute("DocumentPath3").Value;
                                        }
                                    }
                                }
                                // When at least one stone was loaded a single blank
                                // StoneDeatilsData is appended after them; with no stones the list
                                // stays empty.
                                if (_bodyData.StonesDataSource != null && _bodyData.StonesDataSource.Count > 0)
                                {
                                    _bodyData.StonesDataSource.Add(new StoneDeatilsData());
                                }
                            }
                        }


                        // The branch, location and storage bin balance is fetched only when
                        // ValidationForAllBarcodeTypes accepts the line's IsSerialNoProduct flag,
                        // and the three header objects must be set.
                        if (_viewModel.bvh.ValidationForAllBarcodeTypes(_bodyData.IsSerialNoProduct))
                            _bodyData.Balance = _bodyData.GetBarcodeProductBalanceByBranchAndLocation(_viewModel._headerData.Branch.Id, _viewModel._headerData.Location.Id, _viewModel._headerData.StorageBin.Id, _bodyData.Product);

                        // The line is added only after all its fields are filled, so an exception
                        // part-way leaves it out while lines added earlier stay.
                        _viewModel._bodyDataSource.Add(_bodyData);
                    }
                }
            }
            // A fresh row with the header master values is appended after the loop even when no
            // ProductsData element matched.
            _viewModel.AddNewRowToTheDataGridWithHeaderMstValues();
        }

        /// <summary>
        /// Removes every line tagged with pendingTypeId by replacing _bodyDataSource with a new
        /// ObservableCollection of the other lines; any code holding the old collection instance
        /// still sees the removed lines.
        /// </summary>
        private void ClearTheFilledPendingData(int pendingTypeId)
        {
            _viewModel._bodyDataSource = new System.Collections.ObjectModel.ObservableCollection<JewellerySalesInvoicesBodyData>(_viewModel._bodyDataSource.Where(x => !x.PendingTypeId.Equals(pendingTypeId)).ToList());
        }
        #endregion

        #region CopyVNo Methods
        /// <summary>
        /// Delegates to ValidCopyVNo, which does all the checks and shows the messages.
        /// </summary>
        private void btnCopyFill_Click(object sender, RoutedEventArgs e)
        {
            ValidCopyVNo();
        }

        /// <summary>
        /// Starts the copy only when the typed text yields both a series and a number that parses
        /// as Int32. Blank input returns without any message.
        /// </summary>
        private void ValidCopyVNo()
        {
            if (!string.IsNullOrEmpty(txtCopyVNo.Text.Trim()))
            {
                // text[0] is taken as the series and text[1] as the number; the ToLower call does
                // not change the emptiness check on the series.
                string[] text = vsd.GetVoucherSeriesAndVoucherNoBySpliting(txtCopyVNo.Text.Trim());
                string voucherSeries_Copy = text[0];
                if (!string.IsNullOrEmpty(voucherSeries_Copy.ToLower()))
                {
                    // The try covers the number part: a missing second element, a non-numeric
                    // value or one past Int32.MaxValue all reach the catch and show the same
                    // message as an empty number. DoCopyVNoFillMechanism catches its own
                    // exceptions, so those do not reach this catch.
                    try
                    {
                        string validVoucherNo = text[1];
                        if (!string.IsNullOrEmpty(validVoucherNo))
                        {
                            int voucherNo_Copy = Convert.ToInt32(text[1]);
                            DoCopyVNoFillMechanism(voucherSeries_Copy, voucherNo_Copy);
                        }
                        else
                        {
                            msh.MessageBox(MessageType.Error, "Invalid Voucher Number.");
                        }
                    }
                    catch
                    {
                        msh.MessageBox(MessageType.Error, "Invalid Voucher Number.");
                    }
                }
                else
                {
                    msh.MessageBox(MessageType.Error, "Invalid Voucher Series.");
                }
            }
        }

        /// <summary>
        /// Fetches the voucher by series and number for the jewellery sales invoice menu and fills
        /// the invoice from it, with the clearing flag set by the prompt below.
        /// </summary>
        private void DoCopyVNoFillMechanism(string voucherSeries_Copy, int voucherNo_Copy)
        {
            try
            {
                // CopyVNoTransId is reset before the lookup, so an empty or failed lookup leaves
                // no id from an earlier copy.
                _viewModel._headerData.CopyVNoTransId = 0;
                string _copyVNoResultStr = ch.GetCopyVNoDataByVSVNForJewellery(voucherSeries_Copy, voucherNo_Copy, Convert.ToInt32(MenuItemId.JewellerySalesInvoices));
                if (!string.IsNullOrEmpty(_copyVNoResultStr))
                {
                    XElement _copyVNoResultXEle = XElement.Parse(_copyVNoResultStr);
                    bool bodyClearingRequired = true;
                    // With one row or none the body is cleared without asking. With more rows the
                    // user is asked unless editMode is on; then clearing stays on and editMode is
                    // switched off, so the next copy asks again.
                    if (_viewModel._bodyDataSource.Count > 1)
                    {
                        if (!editMode)
                        {
                            // Answering No passes false as the clearing flag to the fill that
                            // follows.
                            if (!msh.MessageBox(MessageType.Error, "Do you want to clear the data?", "Yes", "No"))
                            {
                                bodyClearingRequired = false;
                            }
                        }
                        else
                            editMode = false;
                    }
                    // With RMA on, the voucher's barcodes are checked against the current storage
                    // bin before anything is filled.
                    if (LoginUserOptions.EnableRMA)
                    {
                        CheckBarcodeExistsOrNotAndThenAddProductsIntoBody(_copyVNoResultXEle, bodyClearingRequired);
                    }
                    else
                    {
                        _viewModel.FillValuesOfTheTransactionForTheEditedVoucherNoForCopyVNo(_copyVNoResultXEle, bodyClearingRequired, false);
                    }
                }
                else
                {
                    msh.MessageBox(MessageType.Error, "Please enter valid Voucher No.");
                }
            }
            catch (Exception ex)
            {
                // Any exception, including a failure to parse the returned XML, is shown as a
                // message and the fill stops.
                msh.MessageBox(MessageType.Exception, ex.Message);
            }
        }

        /// <summary>
        /// Checks each barcode in the voucher against the header storage bin and fills the invoice
        /// when all are found or the user accepts the found ones; when none is found it only
        /// reports the barcodes.
        /// </summary>
        private void CheckBarcodeExistsOrNotAndThenAddProductsIntoBody(XElement editedVoucherNoDataXEle, bool bodyClearingRequired)
        {
            // Products are grandchildren of the voucher root; each of their children contributes
            // its LineInfo attribute, and children without one add nothing.
            List<XElement> products = editedVoucherNoDataXEle.Elements().Elements("Products").ToList();
            if (products != null && products.Count > 0)
            {
                List<string> barcodeList = products.Elements().Attributes("LineInfo").Select(x => x.Value).ToList();
                if (barcodeList != null && barcodeList.Count > 0)
                {
                    // The request names the bin once and adds one BarcodeData per non-empty
                    // barcode, so barcodes A, empty and B produce two BarcodeData elements.
                    XElement barcode_XEle = new XElement("Barcode", new XAttribute("BinId", _viewModel._headerData.StorageBin.Id));
                    foreach (string barcodeStr in barcodeList)
                    {
                        if (!string.IsNullOrEmpty(barcodeStr))
                        {
                            XElement BarcodeData_XEle = new XElement("BarcodeData", new XAttribute("BarcodeString", barcodeStr));
                            barcode_XEle.Add(BarcodeData_XEle);
                        }

                    }
                    // The database function is called with the PR transaction type, and each child
                    // of the XML it returns carries a Barcode attribute.
                    string _barcodeResult = dch.GetResultFromDataBase(Convert.ToString(SPName.fun_GetTransactionDataForGivenBinIdAndBarcodeString), barcode_XEle, Convert.ToString(TransType.PR));
                    if (!string.IsNullOrEmpty(_barcodeResult))
                    {
                        XElement dataXEle = XElement.Parse(_barcodeResult);
                        // A result with no child elements ends the method with neither a fill nor
                        // a message.
                        if (dataXEle.HasElements)
                        {
                            // The found barcodes replace validBarcodesList on the view model,
                            // where they remain after this method returns.
                            _viewModel.validBarcodesList = new List<string>();
                            foreach (var item in dataXEle.Elements())
                            {
                                _viewModel.validBarcodesList.Add(item.Attribute("Barcode").Value);
                            }
                            if (_viewModel.validBarcodesList != null && _viewModel.validBarcodesList.Count > 0)
                            {
                                // The count check includes empty LineInfo values and duplicates,
                                // so counts can differ with nothing invalid: A, empty and B
                                // against found A and B gives 3 against 2, the invalid list stays
                                // empty, and the fill in the else branch below runs.
                                if (!(barcodeList.Count == _viewModel.validBarcodesList.Count))
                                {
                                    List<string> invalidBarcodeList = new List<string>();
                                    foreach (string barcodeStr in barcodeList)
                                    {
                                        if (!string.IsNullOrEmpty(barcodeStr))
                                        {
                                            // A barcode counts as invalid when no found barcode
                                            // equals it exactly, compared case-sensitively.
                                            List<string> _barcodelist = _viewModel.validBarcodesList.Where(x => x.Equals(barcodeStr)).ToList();
                                            if (_barcodelist != null && _barcodelist.Count == 0)
                                            {
                                                invalidBarcodeList.Add(barcodeStr);
                                            }
                                        }

                                    }
                                    string invalidBarcodes = string.Empty;
                                    if (invalidBarcodeList != null && invalidBarcodeList.Count > 0)
                                    {
                                        foreach (string barcodeStr in invalidBarcodeList)
                                        {
                                            if (string.IsNullOrEmpty(invalidBarcodes))
                                            {
                                                invalidBarcodes = barcodeStr;
                                            }
                                            else
                                            {
                                                // Invalid barcodes are joined with a spaced comma,
                                                // so X and Y become X , Y in the message.
                                                invalidBarcodes = invalidBarcodes + " , " + barcodeStr;
                                            }
                                        }

                                        // Confirming passes the whole voucher XML unchanged to the
                                        // fill; declining fills nothing.
                                        if (msh.MessageBox(MessageType.Error, "Given barcodes " + invalidBarcodes + " are invalid. \n Are you sure want to add remaining barcodes ?", true))
                                        {
                                            _viewModel.FillValuesOfTheTransactionForTheEditedVoucherNoForCopyVNo(editedVoucherNoDataXEle, bodyClearingRequired, false);
                                        }

                                    }
                                    else
                                    {
                                        _viewModel.FillValuesOfTheTransactionForTheEditedVoucherNoForCopyVNo(editedVoucherNoDataXEle, bodyClearingRequired, false);
                                    }
                                }
                                else
                                {
                                    _viewModel.FillValuesOfTheTransactionForTheEditedVoucherNoForCopyVNo(editedVoucherNoDataXEle, bodyClearingRequired, false);
                                }
                            }
                            else
                            {
                                string invalidBarcodes = string.Empty;
                                foreach (string barcodeStr in barcodeList)
                                {
                                    if (string.IsNullOrEmpty(invalidBarcodes))
                                    {
                                        invalidBarcodes = barcodeStr;
                                    }
                                    else
                                    {
                                        invalidBarcodes = invalidBarcodes + " , " + barcodeStr;
                                    }
                                }
                                msh.MessageBox(MessageType.Error, "Given barcodes " + invalidBarcodes + " are invalid.");
                            }

                        }
                    }
                    else
                    {
                        // An empty database result marks every collected barcode invalid, empty
                        // LineInfo values included, and nothing is filled.
                        string invalidBarcodes = string.Empty;
                        foreach (string barcodeStr in barcodeList)
                        {
                            if (string.IsNullOrEmpty(invalidBarcodes))
                            {
                                invalidBarcodes = barcodeStr;
                            }
                            else
                            {
                                invalidBarcodes = invalidBarcodes + " , " + barcodeStr;
                            }
                        }
                        msh.MessageBox(MessageType.Error, "Given barcodes " + invalidBarcodes + " are invalid.");
                    }
                }
            }
        }

        #endregion


        #region ChargesAndDeductions Methods

        private void btnChargesDeductions_Click(object sender, RoutedEventArgs e)
        {
            ChargesAndDeductionsBtnClickProcess();
        }

        /// <summary>
        /// Opens the charges-and-deductions dialog seeded with the header exchange rate, date and
        /// tax class and the footer quantity, and on OK takes its rows if they validate.
        /// </summary>
        private void ChargesAndDeductionsBtnClickProcess()
        {
            ChargesDeductionsUC _chargesDeductionsUC = new ChargesDeductionsUC(_viewModel._headerData.ExchangeRate,
                                _viewModel._headerData.Date, _viewModel._headerData.TaxClass, "2", _viewModel._footerData.Qty, 1);
            CustomWindow _customWindow = new CustomWindow(_chargesDeductionsUC, "Ok", "Close", "Charges Deductions");
            _customWindow.Width = 900;
            _customWindow.Height = 400;
            // Existing charges are recalculated against the total quantity and handed to the
            // dialog; setting ItemsSource to null first makes the grid bind afresh to the
            // collection.
            if (_viewModel._chargesDeductionDataSource.Count > 0)
            {
                _viewModel.SetChargesValueBasedOnTotalQty();
                _chargesDeductionsUC._chargesDeductionDataSource = _viewModel._chargesDeductionDataSource;
                _chargesDeductionsUC.dgBody.ItemsSource = null;
                _chargesDeductionsUC.dgBody.ItemsSource = _chargesDeductionsUC._chargesDeductionDataSource;
            }
            _customWindow.ShowDialog();
            // Close leaves the view model untouched. On OK the rows are taken only if Validation
            // passes, but the summary is refreshed either way.
            if (_customWindow.OKClicked)
            {
                if (_chargesDeductionsUC.Validation())
                {
                    _viewModel._chargesDeductionDataSource = _chargesDeductionsUC._chargesDeductionDataSource;

                }
                _viewModel.UpdateChargedDeductionsSummary();
            }
        }
        #endregion

        /// <summary>
        /// Payment handling is left entirely to DoPaymentsProcess.
        /// </summary>
        private void btnPay_Click(object sender, RoutedEventArgs e)
        {
            DoPaymentsProcess();
        }

    }
}
