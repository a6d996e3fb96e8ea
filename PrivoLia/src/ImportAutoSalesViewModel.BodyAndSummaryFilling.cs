/*
 * Turns imported voucher XML into the sales view model's editable rows and totals, and builds the
 * header XML used when saving an imported row. BodyFillingValues and
 * BodyFillingValuesForSparesInvoices read each ProductsData element into a body row, resolve its
 * ids through lh, and append it to _bodyDataSource or _sparesBodyDataSource. Any chassis and
 * insurance children are attached to that row. Both methods then call
 * AddNewRowToTheDataGridWithHeaderMstValues. SummaryFillingValues copies SummaryData figures into
 * _footerData, and GetChargesAndDeductionsRowWise spreads the footer charges and deductions over
 * the sales rows by quantity. The methods share _headerData, _footerData, _editedMstId and the two
 * row collections, so the order of calls decides which values stay.
 */
using TalleTor.Constants;
using TalleTor.Helpers;
using TalleTor;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Xml.Linq;
using TalleTor.LandevelEnums;

namespace PrivoLia
{
    public partial class ImportAutoSalesViewModel
    {
        /// <summary>
        /// Rebuilds the vehicle sales rows from a products element. Attributes read through
        /// Attribute(...).Value without a null check are required: if one is missing, Attribute
        /// returns null and reading Value throws. Attributes checked against null are optional and
        /// leave the row's default value when absent. Numbers go through Convert, which parses with
        /// the current culture, so the import text must use that culture's decimal separator.
        /// </summary>
        public void BodyFillingValues(XElement productsXEle, Boolean ClearingRequired, PendingType pendingType)
        {
            // With ClearingRequired true, every existing row is dropped and the grid holds only
            // what this element describes.
            if (ClearingRequired)
            {
                _bodyDataSource.Clear();
            }
            else
            {
                // Otherwise only the final row is removed, and the imported rows are appended
                // after the remaining ones. On an empty collection the index here would be -1.
                _bodyDataSource.RemoveAt(_bodyDataSource.Count - 1);
            }

            // Only direct children are scanned. Children with any other name are skipped, so one
            // element can carry other sections next to the product lines.
            foreach (var productItem in productsXEle.Elements())
            {
                if (productItem.Name.ToString() == "ProductsData")
                {
                    ImportAutoSalesBodyData bodyData = new ImportAutoSalesBodyData(this);

                    // The same ProductId is looked up twice: once as a common master entry for
                    // VehicleModel and once as a product item for Product.
                    bodyData.VehicleModel = lh.GetCommonMstData(productItem.Attribute("ProductId").Value);
                    bodyData.Product = lh.GetProductMstItemMstDataById(productItem.Attribute("ProductId").Value);

                    bodyData.Color = lh.GetCommonMstData(productItem.Attribute("ColorId").Value);
                    bodyData.Size = lh.GetCommonMstData(productItem.Attribute("SizeId").Value);
                    // The party is searched only within ContraAccountList. An Id of 0 on the
                    // result is treated below as "not found".
                    bodyData.ContraAccount = lh.GetPartyMstDataByGivenList(productItem.Attribute("ContraAccountId").Value, ContraAccountList);
                    if (productItem.Attribute("AreaId")!=null)
                    {
                        bodyData.VehicleType= lh.GetCommonMstData(productItem.Attribute("AreaId").Value);
                    }
                    // A line with no matching contra account falls back to the header's contra
                    // account.
                    if (bodyData.ContraAccount.BaseData.Id == 0)
                    {
                        bodyData.ContraAccount = _headerData.ContraAccount;
                    }

                    // Every row from this call gets the same pending type, taken from the enum's
                    // numeric value.
                    bodyData.PendingTypeId = Convert.ToInt32(pendingType);

                    if (productItem.Attribute("PendingVNo") != null)
                    {
                        bodyData.PendingVNo = productItem.Attribute("PendingVNo").Value;
                    }

                    if (productItem.Attribute("PendingQty") != null)
                    {
                        bodyData.PendingQty = Convert.ToDecimal(productItem.Attribute("PendingQty").Value);
                    }

                    if (productItem.Attribute("PendingBalanceQty") != null)
                    {
                        bodyData.PendingBalanceQty = Convert.ToDecimal(productItem.Attribute("PendingBalanceQty").Value);
                    }

                    if (productItem.Attribute("PendingId") != null)
                    {
                        bodyData.PendingId = Convert.ToInt64(productItem.Attribute("PendingId").Value);
                    }
                    bodyData.Unit = lh.GetCommonMstData(productItem.Attribute("UnitId").Value);
                    bodyData.CF = Convert.ToDecimal(productItem.Attribute("CF").Value);

                    // A positive pending balance overrides the file's quantities and sets Qty and
                    // QtyInBase to the same number without applying CF. For example,
                    // PendingBalanceQty 3 with Qty 5 in the file gives Qty 3 and QtyInBase 3. With
                    // no balance, or zero, both come from the required Qty and QtyInBase
                    // attributes.
                    if (bodyData.PendingBalanceQty > 0)
                    {
                        bodyData.Qty = bodyData.PendingBalanceQty;
                        bodyData.QtyInBase = bodyData.PendingBalanceQty;
                    }
                    else
                    {
                        bodyData.Qty = Convert.ToDecimal(productItem.Attribute("Qty").Value);
                        bodyData.QtyInBase = Convert.ToDecimal(productItem.Attribute("QtyInBase").Value);
                    }
                    // Duty attributes go into differently named row fields: BED into Charges,
                    // CustomsDuty into Disbursement, AddlDutyRate into CorDisc, AddlDuty into
                    // LoyalityBonus and BEDRate into Deductions.
                    if (productItem.Attribute("BED") != null)
                    {
                        bodyData.Charges = Convert.ToDecimal(productItem.Attribute("BED").Value);
                    }
                    if (productItem.Attribute("CustomsDuty") != null)
                    {
                        bodyData.Disbursement = Convert.ToDecimal(productItem.Attribute("CustomsDuty").Value);
                    }
                    if (productItem.Attribute("AddlDutyRate") != null)
                    {
                        bodyData.CorDisc = Convert.ToDecimal(productItem.Attribute("AddlDutyRate").Value);
                    }
                    if (productItem.Attribute("AddlDuty") != null)
                    {
                        bodyData.LoyalityBonus = Convert.ToDecimal(productItem.Attribute("AddlDuty").Value);
                    }
                    if (productItem.Attribute("BEDRate") != null)
                    {
                        bodyData.Deductions = Convert.ToDecimal(productItem.Attribute("BEDRate").Value);
                    }
                    bodyData.MRP = Convert.ToDecimal(productItem.Attribute("MRP").Value);
                    bodyData.Rate = Convert.ToDecimal(productItem.Attribute("Rate").Value);
                    // MRPAmount is recomputed from the chosen Qty rather than read from the file.
                    // For example, Qty 3 and MRP 1000 give 3000. It therefore follows the pending
                    // balance when that balance replaced Qty.
                    bodyData.MRPAmount = bodyData.Qty * bodyData.MRP;
                    bodyData.DiscRate = Convert.ToDecimal(productItem.Attribute("DiscRate").Value);
                    bodyData.Disc = Convert.ToDecimal(productItem.Attribute("Disc").Value);

                    if (productItem.Attribute("AddlDiscRate") != null)
                        bodyData.AddlDiscRate = Convert.ToDecimal(productItem.Attribute("AddlDiscRate").Value);
                    if (productItem.Attribute("AddlDisc") != null)
                        bodyData.AddlDisc = Convert.ToDecimal(productItem.Attribute("AddlDisc").Value);
                    bodyData.VATRate = Convert.ToDecimal(productItem.Attribute("VATRate").Value);
                    if (productItem.Attribute("CSTRate") != null)
                    {
                        bodyData.CSTRate = Convert.ToDecimal(productItem.Attribute("CSTRate").Value);

                    }
                    if (productItem.Attribute("VAT") != null)
                        bodyData.VAT = Convert.ToDecimal(productItem.Attribute("VAT").Value);
                    if (productItem.Attribute("CST") != null)
                    {
                        bodyData.CST = Convert.ToDecimal(productItem.Attribute("CST").Value);
                    }

                    // Location and Executive fall back to the header values when the lookup
                    // returns Id 0. ContraAccount works the same way above.
                    bodyData.Location = lh.GetCommonMstData(productItem.Attribute("LocationId").Value);
                    if (bodyData.Location.Id == 0)
                    {
                        bodyData.Location = _headerData.Location;
                    }
                    bodyData.Executive = lh.GetCommonMstData(productItem.Attribute("ExecutiveId").Value);
                    if (bodyData.Executive.Id == 0)
                    {
                        bodyData.Executive = _headerData.Executive;
                    }
                    bodyData.LineInfo = productItem.Attribute("LineInfo").Value;
                    // Narration and Narration1 both take the Narration1 attribute, so that
                    // attribute is required while Narration2 and Narration3 are optional.
                    bodyData.Narration = productItem.Attribute("Narration1").Value;
                    bodyData.Narration1 = productItem.Attribute("Narration1").Value;
                    if (productItem.Attribute("Narration2") != null)
                    {
                        bodyData.Narration2 = productItem.Attribute("Narration2").Value;
                    }
                    if (productItem.Attribute("Narration3") != null)
                    {
                        bodyData.Narration3 = productItem.Attribute("Narration3").Value;
                    }

                    // Net is read only when the screen is the car invoice menu item. For other
                    // menu items the row keeps whatever Net it is given elsewhere.
                    if (productItem.Attribute("Net") != null && _menuItemId == (int)MenuItemId.CarInvoice)
                    {
                        bodyData.Net = Convert.ToDecimal(productItem.Attribute("Net").Value);
                    }
                    // Every child element of a product line is read as a chassis record, whatever
                    // its name, so each child must carry all eleven chassis attributes.
                    if (productItem.HasElements)
                    {
                        foreach (var childItem in productItem.Elements())   
                        {
                            ImportChassisData chassisDataForTheChildRecord = new ImportChassisData();

                            chassisDataForTheChildRecord.ChassisNo = childItem.Attribute("ChassisNo").Value;
                            chassisDataForTheChildRecord.EngineNo = childItem.Attribute("EngNo").Value;
                            chassisDataForTheChildRecord.KeyNo = childItem.Attribute("KeyNo").Value;
                            chassisDataForTheChildRecord.WheelType = childItem.Attribute("WheelType").Value;
                            chassisDataForTheChildRecord.BatteryNo = childItem.Attribute("BatteryNo").Value;
                            chassisDataForTheChildRecord.BatteryMake = childItem.Attribute("BatteryMake").Value;
                            // ManufacturingDate is parsed with the current culture. AutoStart and
                            // Disc must be whole numbers because they go through ToInt32.
                            chassisDataForTheChildRecord.ManufacturingDate = Convert.ToDateTime(childItem.Attribute("ManufacturingDate").Value);
                            chassisDataForTheChildRecord.AutoStart = Convert.ToInt32(childItem.Attribute("AutoStart").Value);
                            chassisDataForTheChildRecord.Disc = Convert.ToInt32(childItem.Attribute("Disc").Value);
                            chassisDataForTheChildRecord.Narration = childItem.Attribute("Narration").Value;
                            chassisDataForTheChildRecord.AgainstTransId = Convert.ToInt64(childItem.Attribute("AgainstTransId").Value);

                            // Inside a chassis record, only InsuranceData children are read. Other
                            // grandchildren are ignored.
                            foreach (var insuranceItem in childItem.Elements())
                            {
                                if (insuranceItem.Name.ToString() == "InsuranceData")
                                {
                                    // _editedMstId is model-wide state. When several chassis carry
                                    // insurance data, the last one processed decides its value,
                                    // and the same holds for the header's VehicleGroup below.
                                    _editedMstId = Convert.ToInt64(insuranceItem.Attribute("MstId").Value);
                                    chassisDataForTheChildRecord.MstId = Convert.ToInt64(insuranceItem.Attribute("MstId").Value);
                                    // The ParentId lookup sets the header's VehicleGroup, not the
                                    // row's, searching only within VehicleGroupList.
                                    _headerData.VehicleGroup = lh.GetMstTypeDataByGivenList(insuranceItem.Attribute("ParentId").Value, VehicleGroupList);
                                    chassisDataForTheChildRecord.CRMData.InsurancePolicyNo = insuranceItem.Attribute("InsurancePolicyNo").Value;
                                    chassisDataForTheChildRecord.CRMData.InsuranceCompany = insuranceItem.Attribute("InsuranceCompany").Value;
                                    chassisDataForTheChildRecord.CRMData.InsuranceDueDate = Convert.ToDateTime(insuranceItem.Attribute("InsuranceDueDate").Value);
                                    chassisDataForTheChildRecord.CRMData.InsurancePremium = Convert.ToDecimal(insuranceItem.Attribute("InsurancePremium").Value);
                                    chassisDataForTheChildRecord.CRMData.InsuranceType = insuranceItem.Attribute("InsuranceType").Value;
                                    chassisDataForTheChildRecord.CRMData.InsuranceValue = Convert.ToDecimal(insuranceItem.Attribute("InsuranceValue").Value);
                                    chassisDataForTheChildRecord.CRMData.InsuranceInfo1 = insuranceItem.Attribute("InsuranceInfo1").Value;
                                    chassisDataForTheChildRecord.CRMData.InsuranceInfo2 = insuranceItem.Attribute("InsuranceInfo2").Value;
                                    // The temporary registration number comes from the insurance
                                    // element's Name attribute.
                                    chassisDataForTheChildRecord.TemporaryRegNo = insuranceItem.Attribute("Name").Value;
                                }
                            }
                            // Each chassis is added to its product line in document order, whether
                            // or not it had insurance data.
                            bodyData.ChassisDataSource.Add(chassisDataForTheChildRecord);
                        }
                    }
                    // The row is appended only after all its fields and chassis records are set. A
                    // parse failure partway through leaves the rows added so far, with this row
                    // not yet added.
                    _bodyDataSource.Add(bodyData);
                }
            }
            // Runs after all lines are appended, so the row it adds lands at the end of the
            // collection, after the imported lines.
            AddNewRowToTheDataGridWithHeaderMstValues();
        }
        /// <summary>
        /// Does the same import for spares invoices into _sparesBodyDataSource, with
        /// ImportAutoSparesBodyData rows. It reads the same required and optional attributes except
        /// CustomsDuty, AddlDutyRate, AddlDuty and Net, which this method never reads. Chassis and
        /// insurance children are read the same way, and they also overwrite _editedMstId and the
        /// header's VehicleGroup.
        /// </summary>
        public void BodyFillingValuesForSparesInvoices(XElement productsXEle, Boolean ClearingRequired, PendingType pendingType)
        {
            if (ClearingRequired)
            {
                _sparesBodyDataSource.Clear();
            }
            else
            {
                // Same rule as the sales import: without clearing, the final spares row is removed
                // before the new rows are appended.
                _sparesBodyDataSource.RemoveAt(_sparesBodyDataSource.Count - 1);
            }

            foreach (var productItem in productsXEle.Elements())
            {
                if (productItem.Name.ToString() == "ProductsData")
                {
                    ImportAutoSparesBodyData bodyData = new ImportAutoSparesBodyData(this);

                    bodyData.VehicleModel = lh.GetCommonMstData(productItem.Attribute("ProductId").Value);
                    bodyData.Product = lh.GetProductMstItemMstDataById(productItem.Attribute("ProductId").Value);

                    bodyData.Color = lh.GetCommonMstData(productItem.Attribute("ColorId").Value);
                    bodyData.Size = lh.GetCommonMstData(productItem.Attribute("SizeId").Value);
                    bodyData.ContraAccount = lh.GetPartyMstDataByGivenList(productItem.Attribute("ContraAccountId").Value, ContraAccountList);
                    if (productItem.Attribute("AreaId") != null)
                    {
                        bodyData.VehicleType = lh.GetCommonMstData(productItem.Attribute("AreaId").Value);
                    }
                    if (bodyData.ContraAccount.BaseData.Id == 0)
                    {
                        bodyData.ContraAccount = _headerData.ContraAccount;
                    }

                    bodyData.PendingTypeId = Convert.ToInt32(pendingType);

                    if (productItem.Attribute("PendingVNo") != null)
                    {
                        bodyData.PendingVNo = productItem.Attribute("PendingVNo").Value;
                    }
                    if (productItem.Attribute("PendingQty") != null)
                    {
                        bodyData.PendingQty = Convert.ToDecimal(productItem.Attribute("PendingQty").Value);
                    }

                    if (productItem.Attribute("PendingBalanceQty") != null)
                    {
                        bodyData.PendingBalanceQty = Convert.ToDecimal(productItem.Attribute("PendingBalanceQty").Value);
                    }

                    if (productItem.Attribute("PendingId") != null)
                    {
                        bodyData.PendingId = Convert.ToInt64(productItem.Attribute("PendingId").Value);
                    }
                    bodyData.Unit = lh.GetCommonMstData(productItem.Attribute("UnitId").Value);
                    bodyData.CF = Convert.ToDecimal(productItem.Attribute("CF").Value);

                    // A positive pending balance replaces both quantities here too, without
                    // applying CF.
                    if (bodyData.PendingBalanceQty > 0)
                    {
                        bodyData.Qty = bodyData.PendingBalanceQty;
                        bodyData.QtyInBase = bodyData.PendingBalanceQty;
                    }
                    else
                    {
                        bodyData.Qty = Convert.ToDecimal(productItem.Attribute("Qty").Value);
                        bodyData.QtyInBase = Convert.ToDecimal(productItem.Attribute("QtyInBase").Value);
                    }
                   // BED and BEDRate map to Charges and Deductions, as in the sales import.
                   if (productItem.Attribute("BED") != null)
                    {
                        bodyData.Charges = Convert.ToDecimal(productItem.Attribute("BED").Value);
                    }                   
                    if (productItem.Attribute("BEDRate") != null)
                    {
                        bodyData.Deductions = Convert.ToDecimal(productItem.Attribute("BEDRate").Value);
                    }
                    bodyData.MRP = Convert.ToDecimal(productItem.Attribute("MRP").Value);
                    bodyData.Rate = Convert.ToDecimal(productItem.Attribute("Rate").Value);
                    // MRPAmount follows the chosen Qty. For example, Qty 2 and MRP 450 give 900.
                    bodyData.MRPAmount = bodyData.Qty * bodyData.MRP;
                    bodyData.DiscRate = Convert.ToDecimal(productItem.Attribute("DiscRate").Value);
                    bodyData.Disc = Convert.ToDecimal(productItem.Attribute("Disc").Value);

                    if (productItem.Attribute("AddlDiscRate") != null)
                        bodyData.AddlDiscRate = Convert.ToDecimal(productItem.Attribute("AddlDiscRate").Value);
                    if (productItem.Attribute("AddlDisc") != null)
                        bodyData.AddlDisc = Convert.ToDecimal(productItem.Attribute("AddlDisc").Value);
                    bodyData.VATRate = Convert.ToDecimal(productItem.Attribute("VATRate").Value);
                    if (productItem.Attribute("CSTRate") != null)
                    {
                        bodyData.CSTRate = Convert.ToDecimal(productItem.Attribute("CSTRate").Value);

                    }
                    if (productItem.Attribute("VAT") != null)
                        bodyData.VAT = Convert.ToDecimal(productItem.Attribute("VAT").Value);
                    if (productItem.Attribute("CST") != null)
                    {
                        bodyData.CST = Convert.ToDecimal(productItem.Attribute("CST").Value);
                    }

                    bodyData.Location = lh.GetCommonMstData(productItem.Attribute("LocationId").Value);
                    if (bodyData.Location.Id == 0)
                    {
                        bodyData.Location = _headerData.Location;
                    }
                    bodyData.Executive = lh.GetCommonMstData(productItem.Attribute("ExecutiveId").Value);
                    if (bodyData.Executive.Id == 0)
                    {
                        bodyData.Executive = _headerData.Executive;
                    }
                    bodyData.LineInfo = productItem.Attribute("LineInfo").Value;
                    bodyData.Narration = productItem.Attribute("Narration1").Value;
                    bodyData.Narration1 = productItem.Attribute("Narration1").Value;
                    if (productItem.Attribute("Narration2") != null)
                    {
                        bodyData.Narration2 = productItem.Attribute("Narration2").Value;
                    }
                    if (productItem.Attribute("Narration3") != null)
                    {
                        bodyData.Narration3 = productItem.Attribute("Narration3").Value;
                    }

                    // Every child element is taken as a chassis record, with the same required
                    // attributes as the sales import.
                    if (productItem.HasElements)
                    {
                        foreach (var childItem in productItem.Elements())
                        {
                            ImportChassisData chassisDataForTheChildRecord = new ImportChassisData();

                            chassisDataForTheChildRecord.ChassisNo = childItem.Attribute("ChassisNo").Value;
                            chassisDataForTheChildRecord.EngineNo = childItem.Attribute("EngNo").Value;
                            chassisDataForTheChildRecord.KeyNo = childItem.Attribute("KeyNo").Value;
                            chassisDataForTheChildRecord.WheelType = childItem.Attribute("WheelType").Value;
                            chassisDataForTheChildRecord.BatteryNo = childItem.Attribute("BatteryNo").Value;
                            chassisDataForTheChildRecord.BatteryMake = childItem.Attribute("BatteryMake").Value;
                            chassisDataForTheChildRecord.ManufacturingDate = Convert.ToDateTime(childItem.Attribute("ManufacturingDate").Value);
                            chassisDataForTheChildRecord.AutoStart = Convert.ToInt32(childItem.Attribute("AutoStart").Value);
                            chassisDataForTheChildRecord.Disc = Convert.ToInt32(childItem.Attribute("Disc").Value);
                            chassisDataForTheChildRecord.Narration = childItem.Attribute("Narration").Value;
                            chassisDataForTheChildRecord.AgainstTransId = Convert.ToInt64(childItem.Attribute("AgainstTransId").Value);

                            foreach (var insuranceItem in childItem.Elements())
                            {
                                if (insuranceItem.Name.ToString() == "InsuranceData")
                                {
                                    // The last InsuranceData processed across all spares lines
                                    // sets _editedMstId and the header's VehicleGroup.
                                    _editedMstId = Convert.ToInt64(insuranceItem.Attribute("MstId").Value);
                                    chassisDataForTheChildRecord.MstId = Convert.ToInt64(insuranceItem.Attribute("MstId").Value);
                                    _headerData.VehicleGroup = lh.GetMstTypeDataByGivenList(insuranceItem.Attribute("ParentId").Value, VehicleGroupList);
                                    chassisDataForTheChildRecord.CRMData.InsurancePolicyNo = insuranceItem.Attribute("InsurancePolicyNo").Value;
                                    chassisDataForTheChildRecord.CRMData.InsuranceCompany = insuranceItem.Attribute("InsuranceCompany").Value;
                                    chassisDataForTheChildRecord.CRMData.InsuranceDueDate = Convert.ToDateTime(insuranceItem.Attribute("InsuranceDueDate").Value);
                                    chassisDataForTheChildRecord.CRMData.InsurancePremium = Convert.ToDecimal(insuranceItem.Attribute("InsurancePremium").Value);
                                    chassisDataForTheChildRecord.CRMData.InsuranceType = insuranceItem.Attribute("InsuranceType").Value;
                                    chassisDataForTheChildRecord.CRMData.InsuranceValue = Convert.ToDecimal(insuranceItem.Attribute("InsuranceValue").Value);
                                    chassisDataForTheChildRecord.CRMData.InsuranceInfo1 = insuranceItem.Attribute("InsuranceInfo1").Value;
                                    chassisDataForTheChildRecord.CRMData.InsuranceInfo2 = insuranceItem.Attribute("InsuranceInfo2").Value;
                                    chassisDataForTheChildRecord.TemporaryRegNo = insuranceItem.Attribute("Name").Value;
                                }
                            }
                            bodyData.ChassisDataSource.Add(chassisDataForTheChildRecord);
                        }
                    }
                    // Rows go to the spares collection. _bodyDataSource is left untouched.
                    _sparesBodyDataSource.Add(bodyData);
                }
            }
            // The same closing call as the sales import runs here, after the spares rows are
            // appended.
            AddNewRowToTheDataGridWithHeaderMstValues();
        }
        /// <summary>
        /// Copies summary totals from every SummaryData child into the footer. Charges, Deductions
        /// and RoundoffTypeId are required, and the rest are optional. With several SummaryData
        /// elements, each attribute present in a later one overwrites the earlier value.
        /// </summary>
        private void SummaryFillingValues(XElement headerXEle)
        {
            foreach (var dataXEle in headerXEle.Elements())
            {
                if (dataXEle.Name.ToString() == "SummaryData")
                {
                    _footerData.Charges = Convert.ToDecimal(dataXEle.Attribute("Charges").Value);
                    _footerData.Deductions = Convert.ToDecimal(dataXEle.Attribute("Deductions").Value);
                    // Convert.ToInt32 runs inside the predicate, once for each list entry. A
                    // RoundoffTypeId that is not an integer throws even when the list is empty.
                    List<MstType> roundoffType = roundoffTypeList.Where(x => x.Id.Equals(Convert.ToInt32(dataXEle.Attribute("RoundoffTypeId").Value))).ToList();
                    // When no entry matches, RoundoffType keeps its previous value. With duplicate
                    // ids, the first entry in roundoffTypeList wins.
                    if (roundoffType != null && roundoffType.Count > 0)
                    {
                        _footerData.RoundoffType = roundoffType[0];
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
                    // The AddlDisc attribute sets the header's FinancerAmount here and is read
                    // again below into the footer's AddlDisc, so one value feeds both fields.
                    if (dataXEle.Attribute("AddlDisc") != null)
                    {
                        _headerData.FinancerAmount = Convert.ToDecimal(dataXEle.Attribute("AddlDisc").Value);
                    }
                    if (dataXEle.Attribute("Roundoff") != null)
                    {
                        _footerData.Roundoff = Convert.ToDecimal(dataXEle.Attribute("Roundoff").Value);
                    }
                    if (dataXEle.Attribute("Disc") != null)
                    {
                        _footerData.Disc = Convert.ToDecimal(dataXEle.Attribute("Disc").Value);
                    }
                    if (dataXEle.Attribute("AddlDisc") != null)
                    {
                        _footerData.AddlDisc = Convert.ToDecimal(dataXEle.Attribute("AddlDisc").Value);
                    }
                }
            }
        }
        /// <summary>
        /// Splits the footer's Charges and Deductions across the sales rows in proportion to each
        /// row's Qty, overwriting the Charges and Deductions those rows held. For example, Charges
        /// 300 over rows with Qty 2 and 4 gives 50 per unit, so 100 and 200. Spares rows are not
        /// touched.
        /// </summary>
        public void GetChargesAndDeductionsRowWise()
        {
            Decimal chargesPerQty = 0;
            Decimal deductionsPerQty = 0;
            // The total uses the current Qty of every row in _bodyDataSource, including any row
            // that has a Qty of zero.
            Decimal totalQty = _bodyDataSource.Sum(x => x.Qty);
            // When the total is zero or negative, both per-unit amounts stay 0, which avoids
            // dividing by zero and sets every row's Charges and Deductions to 0.
            if (totalQty > 0)
            {
                // Decimal division keeps about 28 significant digits. For example, 100 over a Qty
                // of 3 gives 33.333..., so the row amounts can differ from the footer total in the
                // last digits.
                chargesPerQty = _footerData.Charges / totalQty;
                deductionsPerQty = _footerData.Deductions / totalQty;
            }
            // The lambda changes each row object in place. ToList forces the lazy Select to run,
            // and that is what applies the assignments to the rows.
            List<ImportAutoSalesBodyData> result = _bodyDataSource.Select(x => { x.Charges = x.Qty * chargesPerQty; x.Deductions = x.Qty * deductionsPerQty; return x; }).ToList();
        }

        /// <summary>
        /// Builds a Header element with one HeaderData child for saving a single imported row.
        /// Per-row values such as dates, party, agent and executive come from data. Branch,
        /// location, contra, VAT, roundoff, price list, tax class, currency and bin come from
        /// _headerData. An XAttribute cannot take a null value, so string fields such as RefBillNo,
        /// Remarks or Driver must not be null.
        /// </summary>
        public XElement GetHeaderDataXElementForImportSave(ImportAutoSalesBodyData data)
        {
            XElement headerRootEle = new XElement("Header");

            // Several attributes carry fields with other names: TaxTypeId holds the financer
            // account id, ProjectId the reason id, VATAccountId the header Account, BEDAccountId
            // the disbursement account, and OrderVNoId the Inclusive flag as 1 or 0. Warehouse,
            // department, area, beat, route and other ids are fixed at 0.
            XElement headerEle = new XElement("HeaderData", new XAttribute("MenuItemId", _menuItemId),
                        new XAttribute("TransId", _transId),
                        new XAttribute("Date", data.DateAsString),
                        new XAttribute("DueDate", data.DueDateAsString),
                        new XAttribute("BranchId", _headerData.Branch.BaseData.Id),
                        new XAttribute("LocationId", _headerData.Location.Id),
                        new XAttribute("WarehouseId", 0),
                        new XAttribute("AccountId", data.Party.BaseData.Id),
                        new XAttribute("ContraAccountId", _headerData.ContraAccount.BaseData.Id),
                        new XAttribute("VATAccountId", _headerData.Account.BaseData.Id),
                        new XAttribute("RoundoffAccountId", _headerData.RoundoffAccount.BaseData.Id),
                        new XAttribute("TaxTypeId", data.FinancerAccount.BaseData.Id),
                        new XAttribute("PriceListId", _headerData.PriceList.Id),
                        new XAttribute("AgentId", data.Agent.Id),
                        new XAttribute("TransporterId", data.Transporter.Id),
                        new XAttribute("VoucherTypeId", data.VoucherType.Id),
                        new XAttribute("ExecutiveId", data.Executive.Id),
                        new XAttribute("DepartmentId", 0),
                        new XAttribute("DivisionId", data.Division.Id),
                        new XAttribute("ProjectId", data.Reason.Id),
                        new XAttribute("ProfitCentreId", 0),
                        new XAttribute("CostCentreId", data.CostCentre.Id),
                        new XAttribute("AreaId", 0),
                        new XAttribute("BeatId", 0),
                        new XAttribute("RouteId", 0),
                        new XAttribute("OrderVNoId", Convert.ToInt32(_headerData.Inclusive)),
                        new XAttribute("MRVNoId", 0),
                        new XAttribute("RefBillNo", data.RefBillNo),
                        new XAttribute("RefBillDate", data.RefBillDateAsString),
                        new XAttribute("LRNo", data.LRNo),
                        new XAttribute("LRDate", data.LRDateAsString),
                        new XAttribute("Remarks", data.Remarks),
                        new XAttribute("CSTAccountId", 0),
                        new XAttribute("TaxClassId", _headerData.TaxClass.Id),
                        new XAttribute("ServiceTaxAccountId", 0),
                        new XAttribute("BEDAccountId", _headerData.DisbursementAccount.BaseData.Id),
                        new XAttribute("EdCessAccountId", 0),
                        new XAttribute("SHEdCessAccountId", 0),
                        new XAttribute("Broker", data.Broker),
                        new XAttribute("Waybill", data.Waybill),
                        new XAttribute("Vehicle", data.Vehicle),
                        new XAttribute("Driver", data.Driver),
                        new XAttribute("CurrencyId", _headerData.Currency.Id),
                        new XAttribute("ExchangeRateTypeId", 0),
                        new XAttribute("ExchangeRate", 0),
                        new XAttribute("BinId", _headerData.StorageBin.Id),
                        new XAttribute("BRSStatus", string.Empty),
                        new XAttribute("BRSClearDate", LoginUserSession._defaultDate)
                        );
            // The caller receives the wrapping Header element, not HeaderData itself.
            headerRootEle.Add(headerEle);
            return headerRootEle;
        }
    }
}
