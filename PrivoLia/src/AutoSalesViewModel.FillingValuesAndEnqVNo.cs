/*
 * Loads a saved or pending auto-sales voucher, held as XML, into the view model's header, footer,
 * body rows, charges/deductions, payments, bills adjustments and customer data, and derives
 * per-row charges and a ledger XML element from that state. Each filling method walks the child
 * elements of the element it is given and, in most sections, picks elements by name. Required
 * attributes are read directly, and guarded ones are read only when present. The header has to be
 * filled before the body and charges/deductions, because rows fall back to header values and new
 * charge rows take the header's date and tax class. The charges/deductions and payments
 * collections end with a blank row after loading, and the ledger builder skips the last
 * charges/deductions row to match.
 */
using PrivoLia.TransactionsModel;
using BrivaVio;
using TalleTor.Constants;
using TalleTor.DataModel;
using TalleTor.LandevelEnums;
using TalleTor.Helpers;
using Newtonsoft.Json;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Data.SqlClient;
using System.Linq;
using System.Linq.Expressions;
using System.Media;
using System.Timers;
using System.Windows;
using System.Xml.Linq;

namespace PrivoLia
{
    public partial class AutoSalesViewModel
    {
        /// <summary>
        /// Every child element of headerXEle is applied in turn, so when there are several, the
        /// last one's values are what remain in _headerData and _footerData. Attributes read
        /// without a null check are required: a missing one makes .Value throw
        /// NullReferenceException, and a malformed date or number makes Convert throw
        /// FormatException.
        /// </summary>
        public void HeaderFillingValues(XElement headerXEle, Boolean editMode)
        {
            foreach (XElement dataXEle in headerXEle.Elements())
            {
                // The stored TransId and Date are taken over only in edit mode. Otherwise _transId
                // is reset to 0 and the date to the current time, while every other field below is
                // still copied from the XML.
                if (editMode)
                {
                    _transId = Convert.ToInt64(dataXEle.Attribute("TransId").Value);
                    _headerData.Date = Convert.ToDateTime(dataXEle.Attribute("Date").Value);
                }
                else
                {
                    _transId = 0;
                    _headerData.Date = DateTime.Now;
                }

                // Branch, party and contra account are matched against lists the view model
                // already holds (BranchList, PartyList, ContraAccountList), so their results
                // depend on those lists being filled before this call. The other ids go through
                // GetCommonMstData.
                _headerData.Branch = lh.GetPartyMstDataByGivenList(dataXEle.Attribute("BranchId").Value, BranchList);
                _headerData.Location = lh.GetCommonMstData(dataXEle.Attribute("LocationId").Value);
                _headerData.StorageBin = lh.GetCommonMstData(dataXEle.Attribute("BinId").Value);
                _headerData.Party = lh.GetPartyMstDataByGivenList(dataXEle.Attribute("AccountId").Value, PartyList);

                _headerData.DueDate = Convert.ToDateTime(dataXEle.Attribute("DueDate").Value);

                _headerData.ContraAccount = lh.GetPartyMstDataByGivenList(dataXEle.Attribute("ContraAccountId").Value, ContraAccountList);
                // TaxClassId, AgentId and the other guarded attributes are optional. When one is
                // absent, the matching field keeps whatever value it had before and is not
                // cleared.
                if (dataXEle.Attribute("TaxClassId") != null)
                {
                    _headerData.TaxClass = lh.GetCommonMstData    (dataXEle.Attribute("TaxClassId").Value);
                }
                _headerData.PriceList = lh.GetCommonMstData(dataXEle.Attribute("PriceListId").Value);
                if (dataXEle.Attribute("AgentId") != null)
                {
                    _headerData.Agent = lh.GetCommonMstData(dataXEle.Attribute("AgentId").Value);
                }
                _headerData.Transporter = lh.GetCommonMstData(dataXEle.Attribute("TransporterId").Value);
                _headerData.VoucherType = lh.GetCommonMstData(dataXEle.Attribute("VoucherTypeId").Value);
                _headerData.Executive = lh.GetCommonMstData(dataXEle.Attribute("ExecutiveId").Value);

                // Attribute names map to fields as they stand: MRVNoId is stored as the integer
                // Hypothecation, TaxTypeId is resolved against FinancerAccountList into
                // FinancerAccount, and ProjectId becomes Reason.
                if (dataXEle.Attribute("MRVNoId") != null)
                {
                    _headerData.Hypothecation = Convert.ToInt32(dataXEle.Attribute("MRVNoId").Value);
                }
                if (dataXEle.Attribute("TaxTypeId") != null)
                {
                    _headerData.FinancerAccount = lh.GetPartyMstDataByGivenList(dataXEle.Attribute("TaxTypeId").Value, FinancerAccountList);
                }

                if (dataXEle.Attribute("DivisionId") != null)
                {
                    _headerData.Division = lh.GetCommonMstData(dataXEle.Attribute("DivisionId").Value);
                }

                if (dataXEle.Attribute("ProjectId") != null)
                {
                    _headerData.Reason = lh.GetCommonMstData(dataXEle.Attribute("ProjectId").Value);
                }
                if (dataXEle.Attribute("CostCentreId") != null)
                {
                    _headerData.CostCentre = lh.GetCommonMstData(dataXEle.Attribute("CostCentreId").Value);
                }

                // RefBillDate is parsed twice, once into the DateTime RefBillDate and once into
                // the short-date string InvRefBillDate, whose format follows the current culture.
                // RefBillNo is likewise copied to both RefBillNo and InvRefBillNo.
                _headerData.RefBillNo = dataXEle.Attribute("RefBillNo").Value;
                _headerData.RefBillDate = Convert.ToDateTime(dataXEle.Attribute("RefBillDate").Value);
                // PendingVNoDate, when present, feeds only the string InvDate; it leaves the
                // DateTime fields untouched.
                if (dataXEle.Attribute("PendingVNoDate") != null)
                    _headerData.InvDate = Convert.ToDateTime(dataXEle.Attribute("PendingVNoDate").Value).ToShortDateString();
                _headerData.InvRefBillDate = Convert.ToDateTime(dataXEle.Attribute("RefBillDate").Value).ToShortDateString();
                _headerData.InvRefBillNo = dataXEle.Attribute("RefBillNo").Value;

                if (dataXEle.Attribute("LRNo") != null)
                {
                    _headerData.LRNo = dataXEle.Attribute("LRNo").Value;
                }
                if (dataXEle.Attribute("LRDate") != null)
                {
                    _headerData.LRDate = Convert.ToDateTime(dataXEle.Attribute("LRDate").Value);
                }
                // Inclusive follows the sign of OrderVNoId: "12" gives true, while "0" or any
                // negative value gives false. A missing attribute leaves Inclusive unchanged.
                if (dataXEle.Attribute("OrderVNoId") != null)
                {
                    if (Convert.ToInt64(dataXEle.Attribute("OrderVNoId").Value) > 0)
                    {
                        _headerData.Inclusive = true;
                    }
                    else
                    {
                        _headerData.Inclusive = false;
                    }
                }
                if (dataXEle.Attribute("Broker") != null)
                {
                    _headerData.Broker = dataXEle.Attribute("Broker").Value;
                }
                if (dataXEle.Attribute("Waybill") != null)
                {
                    _headerData.Waybill = dataXEle.Attribute("Waybill").Value;
                }
                if (dataXEle.Attribute("Vehicle") != null)
                {
                    _headerData.Vehicle = dataXEle.Attribute("Vehicle").Value;
                }
                if (dataXEle.Attribute("Driver") != null)
                {
                    _headerData.Driver = dataXEle.Attribute("Driver").Value;
                }
                // The bill discount rate and round-off go to _footerData, not _headerData. A later
                // SummaryFillingValues call that finds BillDiscRate overwrites it again.
                if (dataXEle.Attribute("BillDiscRate") != null)
                {
                    _footerData.BillDiscRate = Convert.ToDecimal(dataXEle.Attribute("BillDiscRate").Value);
                }
                if (dataXEle.Attribute("Roundoff") != null)
                {
                    _footerData.Roundoff = Convert.ToDecimal(dataXEle.Attribute("Roundoff").Value);
                }
                _headerData.Remarks = dataXEle.Attribute("Remarks").Value;
            }
        }

        /// <summary>
        /// Rebuilds the product grid from AutoProductsData elements and skips other element names.
        /// With ClearingRequired the collection is emptied first; otherwise only its last row is
        /// removed and the loaded rows are appended after the rest. On an empty collection that
        /// index is -1, which RemoveAt rejects. AddNewRowToTheProductDataGridWithHeaderMstValues
        /// runs once, after all loaded rows.
        /// </summary>
        public void ProductBodyFillingValues(XElement productsXEle,  Boolean ClearingRequired, PendingType pendingType)
        {
            if (ClearingRequired)
            {
                _autoBodyDataSource.Clear();
            }
            else
            {
                _autoBodyDataSource.RemoveAt(_autoBodyDataSource.Count - 1);
            }

            foreach (XElement dataXEle in productsXEle.Elements())
            {
                if (dataXEle.Name == "AutoProductsData")
                {
                    AutoProductsBodyData gp = new AutoProductsBodyData(this);
                    ChassisData cd = new ChassisData();
                    // The product returned here must have non-null BaseData and AttributesData
                    // with Group, Brand, Category and SubCategory, because their names are read
                    // straight away.
                    gp.Product = lh.GetProductMstItemMstDataById(dataXEle.Attribute("ProductId").Value);
                    gp.Description = gp.Product.BaseData.Description;
                    gp.ProductGroup = gp.Product.BaseData.Group.Name;
                    gp.ProductBrand = gp.Product.AttributesData.Brand.Name;
                    gp.ProductCategory = gp.Product.AttributesData.Category.Name;
                    gp.ProductSubCategory = gp.Product.AttributesData.SubCategory.Name;
                    // Qty, Rate, Gross, Disc, VAT and Net are each read from their own attribute;
                    // this method derives none of them from the others.
                    gp.Qty = Convert.ToDecimal(dataXEle.Attribute("Qty").Value);
                    gp.Rate = Convert.ToDecimal(dataXEle.Attribute("Rate").Value);
                    gp.Gross = Convert.ToDecimal(dataXEle.Attribute("Gross").Value);
                    gp.DiscRate = Convert.ToDecimal(dataXEle.Attribute("DiscRate").Value);
                    gp.Disc = Convert.ToDecimal(dataXEle.Attribute("Disc").Value);
                    gp.VATRate = Convert.ToDecimal(dataXEle.Attribute("VATRate").Value);
                    gp.VAT = Convert.ToDecimal(dataXEle.Attribute("VAT").Value);
                    if (dataXEle.Attribute("CSTRate") != null)
                    {
                        gp.CSTRate = Convert.ToDecimal(dataXEle.Attribute("CSTRate").Value);
                    }
                    if (dataXEle.Attribute("CST") != null)
                    {
                        gp.CST = Convert.ToDecimal(dataXEle.Attribute("CST").Value);
                    }
                    gp.Net = Convert.ToDecimal(dataXEle.Attribute("Net").Value);
                    gp.Narration = dataXEle.Attribute("Narration").Value;
                    _autoBodyDataSource.Add(gp);
                }
            }
            AddNewRowToTheProductDataGridWithHeaderMstValues();
        }
        
        /// <summary>
        /// Loads vehicle rows from ProductsData elements into _bodyDataSource, using the same
        /// clear-or-drop-last-row rule as ProductBodyFillingValues. Contra account, location and
        /// executive fall back to header values, so HeaderFillingValues should run first for those
        /// fallbacks to pick up the loaded header.
        /// </summary>
        public void BodyFillingValues(XElement productsXEle, Boolean ClearingRequired, PendingType pendingType)
        {
            if (ClearingRequired)
            {
                _bodyDataSource.Clear();
            }
            else
            {
                _bodyDataSource.RemoveAt(_bodyDataSource.Count - 1);
            }

            foreach (XElement dataXEle in productsXEle.Elements())
            {
                if (dataXEle.Name == "ProductsData")
                {
                    AutoSalesBodyData gp = new AutoSalesBodyData(this);
                    ChassisData cd = new ChassisData();
                    gp.VehicleModel = lh.GetCommonMstData(dataXEle.Attribute("ProductId").Value);
                    gp.Color = lh.GetCommonMstData(dataXEle.Attribute("ColorId").Value);
                    gp.Size = lh.GetCommonMstData(dataXEle.Attribute("SizeId").Value);
                    // A contra account whose id resolves to 0 is replaced by the header's contra
                    // account, so rows without an account of their own use the voucher-level one.
                    gp.ContraAccount = lh.GetPartyMstDataByGivenList(dataXEle.Attribute("ContraAccountId").Value, ContraAccountList);
                    if (dataXEle.Attribute("AreaId") != null)
                    {
                        gp.VehicleType = lh.GetCommonMstData(dataXEle.Attribute("AreaId").Value);
                    }
                    if (gp.ContraAccount.BaseData.Id == 0)
                    {
                        gp.ContraAccount = _headerData.ContraAccount;
                    }
                    // The pendingType argument is stored on every row as its integer enum value.
                    gp.PendingTypeId = Convert.ToInt32(pendingType);
                    if (dataXEle.Attribute("PendingVNo") != null)
                    {
                        gp.PendingVNo = dataXEle.Attribute("PendingVNo").Value;
                    }

                    if (dataXEle.Attribute("PendingQty") != null)
                    {
                        gp.PendingQty = Convert.ToDecimal(dataXEle.Attribute("PendingQty").Value);
                    }
                    if (dataXEle.Attribute("PendingBalanceQty") != null)
                    {
                        gp.PendingBalanceQty = Convert.ToDecimal(dataXEle.Attribute("PendingBalanceQty").Value);
                    }
                    if (dataXEle.Attribute("PendingId") != null)
                    {
                        gp.PendingId = Convert.ToInt64(dataXEle.Attribute("PendingId").Value);
                    }
                    gp.Unit = lh.GetCommonMstData(dataXEle.Attribute("UnitId").Value);

                    gp.CF = Convert.ToDecimal(dataXEle.Attribute("CF").Value);

                    // A positive PendingBalanceQty takes priority over the row's own quantities.
                    // With PendingBalanceQty 3 and Qty 5, both Qty and QtyInBase become 3, and CF
                    // is not applied. Qty and QtyInBase are read from the XML only when the
                    // balance is 0, negative or absent, and both attributes are then required.
                    if (gp.PendingBalanceQty > 0)
                    {

                        gp.Qty = gp.PendingBalanceQty;
                        gp.QtyInBase = gp.PendingBalanceQty;
                    }
                    else
                    {
                        gp.Qty = Convert.ToDecimal(dataXEle.Attribute("Qty").Value);
                        gp.QtyInBase = Convert.ToDecimal(dataXEle.Attribute("QtyInBase").Value);
                    }

                    // BED is stored in Charges and BEDRate in Deductions, as mapped here.
                    // GetChargesAndDeductionsRowWise later overwrites both fields on every row.
                    if (dataXEle.Attribute("BED") != null)
                    {
                        gp.Charges = Convert.ToDecimal(dataXEle.Attribute("BED").Value);
                    }
                    if (dataXEle.Attribute("BEDRate")!=null)
                    {
                        gp.Deductions = Convert.ToDecimal(dataXEle.Attribute("BEDRate").Value);
                    }
                    gp.MRP = Convert.ToDecimal(dataXEle.Attribute("MRP").Value);
                    gp.Rate = Convert.ToDecimal(dataXEle.Attribute("Rate").Value);
                    // MRPAmount is computed after the quantity choice above, so it uses the
                    // pending balance when that applied: Qty 3 at MRP 1200 gives 3600.
                    gp.MRPAmount = gp.Qty * gp.MRP;
                    gp.DiscRate = Convert.ToDecimal(dataXEle.Attribute("DiscRate").Value);
                    gp.Disc = Convert.ToDecimal(dataXEle.Attribute("Disc").Value);
                    gp.VATRate = Convert.ToDecimal(dataXEle.Attribute("VATRate").Value);
                    if (dataXEle.Attribute("CSTRate") != null)
                    {
                        gp.CSTRate = Convert.ToDecimal(dataXEle.Attribute("CSTRate").Value);
                    }
                    if (dataXEle.Attribute("ServiceTaxRate") != null)
                        gp.STRate = Convert.ToDecimal(dataXEle.Attribute("ServiceTaxRate").Value);
                    // Location and Executive use the same fallback as the contra account: an id of
                    // 0 takes the header's value.
                    gp.Location = lh.GetCommonMstData(dataXEle.Attribute("LocationId").Value);
                    if (gp.Location.Id == 0)
                    {
                        gp.Location = _headerData.Location;
                    }
                    gp.Executive = lh.GetCommonMstData(dataXEle.Attribute("ExecutiveId").Value);
                    if (gp.Executive.Id == 0)
                    {
                        gp.Executive = _headerData.Executive;
                    }
                    if (dataXEle.Attribute("EdCessRate") != null)
                        gp.CessRate = Convert.ToDecimal(dataXEle.Attribute("EdCessRate").Value);
                    
                    gp.LineInfo = dataXEle.Attribute("LineInfo").Value;
                    gp.Narration = dataXEle.Attribute("Narration1").Value;
                    if (dataXEle.Attribute("Narration2") != null)
                    {
                        gp.Narration2 = dataXEle.Attribute("Narration2").Value;
                    }
                    if (dataXEle.Attribute("Narration3") != null)
                    {
                        gp.Narration3 = dataXEle.Attribute("Narration3").Value;
                    }

                    // Every child element of a ProductsData row is read as a chassis entry,
                    // whatever its name, and all the attributes listed for it are required.
                    if (dataXEle.HasElements)
                    {
                        foreach (XElement chassisDataEle in dataXEle.Elements())
                        {
                            ChassisData cbd = new ChassisData();
                            cbd.ChassisNo = chassisDataEle.Attribute("ChassisNo").Value;
                            cbd.VoucherNo = chassisDataEle.Attribute("VoucherNo").Value;
                            cbd.Date = chassisDataEle.Attribute("Date").Value;
                            cbd.EngineNo = chassisDataEle.Attribute("EngNo").Value;
                            cbd.KeyNo = chassisDataEle.Attribute("KeyNo").Value;
                            cbd.WheelType = chassisDataEle.Attribute("WheelType").Value;
                            cbd.BatteryNo = chassisDataEle.Attribute("BatteryNo").Value;
                            cbd.BatteryMake= chassisDataEle.Attribute("BatteryMake").Value;
                            cbd.ManufacturingDate = Convert.ToDateTime(chassisDataEle.Attribute("ManufacturingDate").Value);
                            cbd.AutoStart = Convert.ToInt32(chassisDataEle.Attribute("AutoStart").Value);
                            cbd.Disc = Convert.ToInt32(chassisDataEle.Attribute("Disc").Value);
                            cbd.Narration = chassisDataEle.Attribute("Narration").Value;
                            cbd.AgainstTransId = Convert.ToInt64(chassisDataEle.Attribute("AgainstTransId").Value);
                            // Only InsuranceData children are used. Besides filling the chassis
                            // entry, each one overwrites _editedMstId and
                            // _headerData.VehicleGroup, so with several chassis entries the last
                            // InsuranceData read sets those values.
                            foreach(XElement elements in chassisDataEle.Elements())
                            {
                                if (elements.Name == "InsuranceData")
                                {
                                    _editedMstId= Convert.ToInt64(elements.Attribute("MstId").Value);
                                    cbd.MstId = Convert.ToInt64(elements.Attribute("MstId").Value);
                                    _headerData.VehicleGroup = lh.GetMstTypeDataByGivenList(elements.Attribute("ParentId").Value, VehicleGroupList);
                                    cbd.CRMData.InsurancePolicyNo = elements.Attribute("InsurancePolicyNo").Value;
                                    cbd.CRMData.InsuranceCompany = elements.Attribute("InsuranceCompany").Value;
                                    cbd.CRMData.InsuranceDueDate = Convert.ToDateTime(elements.Attribute("InsuranceDueDate").Value);
                                    cbd.CRMData.InsurancePremium = Convert.ToDecimal(elements.Attribute("InsurancePremium").Value);
                                    cbd.CRMData.InsuranceType = elements.Attribute("InsuranceType").Value;
                                    cbd.CRMData.InsuranceValue = Convert.ToDecimal(elements.Attribute("InsuranceValue").Value);
                                    cbd.CRMData.InsuranceInfo1 = elements.Attribute("InsuranceInfo1").Value;
                                    cbd.CRMData.InsuranceInfo2 = elements.Attribute("InsuranceInfo2").Value;
                                    cbd.TemporaryRegNo = elements.Attribute("Name").Value;
                                }
                            }
                            gp.ChassisDataSource.Add(cbd);
                        }
                    }
                    _bodyDataSource.Add(gp);
                }
            }
            AddNewRowToTheDataGridWithHeaderMstValues();
        }
        /// <summary>
        /// Rebuilds the charges/deductions grid from ChargesDeductionsData elements. Each new row
        /// takes the header's date and tax class, so HeaderFillingValues has to run first.
        /// </summary>
        void ChargesDeductionsFillingValues(XElement headerXEle)
        {
            _chargesDeductionDataSource.Clear();

            foreach (XElement dataXEle in headerXEle.Elements())
            {
                if (dataXEle.Name == "ChargesDeductionsData")
                {
                    ChargesDeductionData cdd = new ChargesDeductionData(_headerData.Date, 1, _headerData.TaxClass,"2");

                    cdd.Account = lh.GetMasterDataFromDataBaseUsingMstId(dataXEle.Attribute("AccountId").Value);
                    cdd.Charges = Convert.ToDecimal(dataXEle.Attribute("Charges").Value);
                    cdd.Deductions = Convert.ToDecimal(dataXEle.Attribute("Deductions").Value);
                    cdd.Executive = lh.GetCommonMstData(dataXEle.Attribute("ExecutiveId").Value);
                    cdd.LineInfo = dataXEle.Attribute("LineInfo").Value;

                    _chargesDeductionDataSource.Add(cdd);
                }
            }
            // A blank row is always appended, even when no element matched.
            // GetLedgerDataXElementRowWiseDeliveryReturns leaves out the last row of this
            // collection.
            _chargesDeductionDataSource.Add(new ChargesDeductionData(_headerData.Date, 1, _headerData.TaxClass, "2"));
        }

        /// <summary>
        /// Applies SummaryData elements to _footerData, plus FinancerAmount on the header. Nothing
        /// is cleared first, and a later element overwrites an earlier one.
        /// </summary>
        void SummaryFillingValues(XElement headerXEle)
        {
            foreach (XElement dataXEle in headerXEle.Elements())
            {
                if (dataXEle.Name == "SummaryData")
                {
                    _footerData.Charges = Convert.ToDecimal(dataXEle.Attribute("Charges").Value);
                    _footerData.Deductions = Convert.ToDecimal(dataXEle.Attribute("Deductions").Value);
                    // RoundoffTypeId is required and must parse as an integer. The first entry of
                    // roundoffTypeList with that id is used; if none matches, RoundoffType keeps
                    // its previous value.
                    List<MstType> roundoffTypeTempList = roundoffTypeList.Where(x => x.Id.Equals(Convert.ToInt32(dataXEle.Attribute("RoundoffTypeId").Value))).ToList();
                    if (roundoffTypeTempList != null && roundoffTypeTempList.Count > 0)
                    {
                        _footerData.RoundoffType = roundoffTypeTempList[0];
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
                    // AddlDisc is stored in the header's FinancerAmount, not in a footer field.
                    if (dataXEle.Attribute("AddlDisc") != null)
                    {
                        _headerData.FinancerAmount = Convert.ToDecimal(dataXEle.Attribute("AddlDisc").Value);
                    }
                }
            }
        }

        /// <summary>
        /// Rebuilds the payments grid from AccountsData elements, resolving each ContraAccountId
        /// through GetMasterDataFromDataBaseUsingMstId. A blank PaymentsData row is appended after
        /// the loaded ones, also when none were loaded.
        /// </summary>
        void PaymentsDataFillingProcess(XElement headerXEle)
        {
            _paymentsDataSource.Clear();

            foreach (XElement dataXEle in headerXEle.Elements())
            {
                if (dataXEle.Name == "AccountsData")
                {
                    PaymentsData pd = new PaymentsData();

                    pd.Account = lh.GetMasterDataFromDataBaseUsingMstId(dataXEle.Attribute("ContraAccountId").Value);
                    pd.Amount = Convert.ToDecimal(dataXEle.Attribute("Amount").Value);
                    pd.InstrumentType = dataXEle.Attribute("InstrumentType").Value;
                    pd.InstrumentNo = dataXEle.Attribute("InstrumentNo").Value;
                    pd.InstrumentDate = Convert.ToDateTime(dataXEle.Attribute("InstrumentDate").Value);
                    pd.InstrumentDetails = dataXEle.Attribute("InstrumentDetails").Value;
                    pd.Executive = lh.GetCommonMstData(dataXEle.Attribute("ExecutiveId").Value);
                    pd.LineInfo = dataXEle.Attribute("LineInfo").Value;
                    _paymentsDataSource.Add(pd);
                }
            }
            _paymentsDataSource.Add(new PaymentsData());
        }

        /// <summary>
        /// Appends rows from elements named BillsAdjusmentData, matched by that exact spelling,
        /// without clearing _billsAdjustmentsDataSource first. Rows from an earlier call stay in
        /// place and the new ones follow them.
        /// </summary>
        void BillsAdjustmentFillingValues(XElement billsAdjustmentsXEle)
        {
            foreach (XElement dataXEle in billsAdjustmentsXEle.Elements())
            {
                if (dataXEle.Name == "BillsAdjusmentData")
                {
                    // Each row gets its own new BillsAdjustmentsViewModel. AmountAdjust becomes
                    // Adjustments, RefBillDate and RefBillNo are optional, and the other
                    // attributes are required.
                    BillsAdjustmentsData ba = new BillsAdjustmentsData(new BillsAdjustmentsViewModel());
                    ba.PendingId = Convert.ToInt64(dataXEle.Attribute("PendingId").Value);
                    ba.Date = dataXEle.Attribute("Date").Value;
                    ba.VoucherNo = dataXEle.Attribute("VoucherNo").Value;
                    ba.AgainstTransId = Convert.ToInt64(dataXEle.Attribute("AgainstTransId").Value);
                    if (dataXEle.Attribute("RefBillDate") != null)
                        ba.RefBillDate = dataXEle.Attribute("RefBillDate").Value;
                    if (dataXEle.Attribute("RefBillNo") != null)
                        ba.RefBillNo = dataXEle.Attribute("RefBillNo").Value;
                    ba.PendingRaised = Convert.ToDecimal(dataXEle.Attribute("PendingRaised").Value);
                    ba.Balance = Convert.ToDecimal(dataXEle.Attribute("Balance").Value);
                    ba.Adjustments = Convert.ToDecimal(dataXEle.Attribute("AmountAdjust").Value);
                    _billsAdjustmentsDataSource.Add(ba);
                }
            }
        }
        /// <summary>
        /// Builds a Ledger element with one entry per charges/deductions row, numbered from 1,
        /// using the header's branch and party ids and _transId. When both footer totals are 0,
        /// nothing is added and the element is returned empty.
        /// </summary>
        public XElement GetLedgerDataXElementRowWiseDeliveryReturns()
        {
            XElement LedgerXEle = new XElement("Ledger");

            if (_footerData.Charges != 0 || _footerData.Deductions != 0)
            {
                int i = 0;
                foreach (ChargesDeductionData cdd in _chargesDeductionDataSource)
                {
                    // i is the 1-based position of the row, and the last row is left out, which
                    // matches the blank row ChargesDeductionsFillingValues appends. With two
                    // loaded rows plus the blank one, Count is 3, so rows 1 and 2 are written and
                    // row 3 is not.
                    i++;
                    if (i < _chargesDeductionDataSource.Count)
                    {
                        VoucherDataHelper vdhp = new VoucherDataHelper();
                        vdhp.AddLedgerDataXElement(LedgerXEle, _menuItemId , _transId, i , _headerData.DateAsyyyyMMdd, _headerData.Branch.BaseData.Id,
                                                                _headerData.Party.BaseData.Id, cdd.Account.Id, cdd.Deductions, cdd.Charges, cdd.LineInfo, 1, cdd.Deductions, cdd.Charges);
                    }
                }
            }
            return LedgerXEle;
        }

        /// <summary>
        /// Copies the body type, unladen weight and axle details from the first body row into the
        /// header. The break stops after that row, and with no rows the header is left unchanged.
        /// </summary>
        public void GetVehicleDetailsToHeader()
        {
            foreach(AutoSalesBodyData d in _bodyDataSource )
            {
                _headerData.UnladenWeight = d.UnladenWeight;
                _headerData.BodyType = d.BodyType;
                _headerData.FrontA = d.FrontA;
                _headerData.RearA = d.RearA;
                _headerData.OtherAxle = d.OtherAxle;
                _headerData.TandemAxle = d.TandemAxle;
                break;
            }
        }
        
        /// <summary>
        /// Spreads the footer's total charges and deductions over the body rows by quantity. For
        /// example, Charges 300 over rows with Qty 1 and 2 gives 100 per unit, so the rows get 100
        /// and 200. When the total quantity is 0 or less, every row's Charges and Deductions become
        /// 0.
        /// </summary>
        public void GetChargesAndDeductionsRowWise()
        {
            decimal charges = 0, deductions = 0;
            decimal totalQty = _bodyDataSource.Sum(x => x.Qty);
            if (totalQty > 0)
            {
                charges = _footerData.Charges / totalQty;
                deductions = _footerData.Deductions / totalQty;
            }
            // The assignments run inside Select, which LINQ evaluates only when enumerated. ToList
            // forces that over every row; without it, no row would change.
            List<AutoSalesBodyData> ASBDl = _bodyDataSource.Select(x => { x.Charges = x.Qty * charges; x.Deductions = x.Qty * deductions; return x; }).ToList();
        }
        /// <summary>
        /// Prepares a new voucher from an enquiry. For each element, _transId is reset to 0 and the
        /// date to now, and the enquiry's own TransId, when present, is kept in EnqVNoTransId.
        /// </summary>
        public void HeaderFillingValuesForEnqVNo(XElement headerXEle, Boolean editMode)
        {
            foreach (XElement dataXEle in headerXEle.Elements())
            {
                 _transId = 0;
                    _headerData.Date = DateTime.Now;
                
                if (dataXEle.Attribute("TransId") != null)
                {
                    _headerData.EnqVNoTransId = Convert.ToInt64(dataXEle.Attribute("TransId").Value);
                }

                // The executive is fetched by MstId through GetMasterDataFromDataBaseUsingMstId
                // and then passed with ExecutiveList to ValidateWithGivenIdAndList, whose result
                // becomes the header's executive.
                _headerData.Executive = lh.ValidateWithGivenIdAndList(lh.GetMasterDataFromDataBaseUsingMstId(dataXEle.Attribute("ExecutiveId").Value), ExecutiveList);

                _headerData.Remarks = dataXEle.Attribute("Remarks").Value;
            }
        }
        /// <summary>
        /// Loads enquiry rows from ProductsData elements with only model, colour and quantity.
        /// These rows use VehicleModel and Color attribute names rather than ProductId and ColorId.
        /// The clear-or-drop-last-row rule and the closing
        /// AddNewRowToTheDataGridWithHeaderMstValues call match BodyFillingValues.
        /// </summary>
        public void BodyFillingValuesForEnqVNo(XElement productsXEle, Boolean ClearingRequired)
        {
            if (ClearingRequired)
            {
                _bodyDataSource.Clear();
            }
            else
            {
                _bodyDataSource.RemoveAt(_bodyDataSource.Count - 1);
            }

            foreach (XElement dataXEle in productsXEle.Elements())
            {
                if (dataXEle.Name == "ProductsData")
                {
                    AutoSalesBodyData gp = new AutoSalesBodyData(this);
                    ChassisData cd = new ChassisData();

                    gp.VehicleModel = lh.GetCommonMstData(dataXEle.Attribute("VehicleModel").Value);
                    gp.Color = lh.GetCommonMstData(dataXEle.Attribute("Color").Value);
                    gp.Qty = Convert.ToDecimal(dataXEle.Attribute("Qty").Value);
                   
                    _bodyDataSource.Add(gp);
                }
            }
            AddNewRowToTheDataGridWithHeaderMstValues();
        }
        /// <summary>
        /// Copies customer contact fields from every child element into _CRMData. All six
        /// attributes are required, and with several children the last one's values remain.
        /// </summary>
        public void CustomerDataFillingForEnqVNo(XElement headerXEle, Boolean editMode)
        {
            foreach (XElement dataXEle in headerXEle.Elements())
            {
                _CRMData.CustomerName = dataXEle.Attribute("CustomerName").Value;
                _CRMData.MobileNo = dataXEle.Attribute("MobileNo").Value;
                _CRMData.Email = dataXEle.Attribute("Email").Value;
                _CRMData.Address1 = dataXEle.Attribute("Address1").Value;
                _CRMData.Address2 = dataXEle.Attribute("Address2").Value;
                _CRMData.Address3 = dataXEle.Attribute("Address3").Value;

            }
        }
    }

}
