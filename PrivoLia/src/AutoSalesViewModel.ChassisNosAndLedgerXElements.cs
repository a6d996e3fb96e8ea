/*
 * Builds the XML fragments that an auto-sales save or delete hands on, from the view model's
 * header, footer and body grids and from the chassis lists held in each body row, plus deleted
 * chassis, charges and deductions, and payments. The grid loops here stop before the grid's last
 * row. Ledger lines are all added by VoucherDataHelper.AddLedgerDataXElement into one "Ledger"
 * element, in a fixed order. The two pending builders draw ids from the shared _pendingId field,
 * and each call moves it on, so the ids in a save depend on how many times and in what order these
 * methods are called. The edit-mode chassis builder reads the loaded _editXelement instead of the
 * grids.
 */
using TalleTor.Helpers;
using System;
using System.Xml.Linq;
using System.Linq;
using TalleTor.DataModel;
using TalleTor.Constants;
using TalleTor.LandevelEnums;
using PrivoLia.TransactionsModel;

namespace PrivoLia
{
    public partial class AutoSalesViewModel
    {
        #region For AutoSales View
        /// <summary>
        /// Same GetUniqueAutoChassisNosDataXElement but for Edit Mode this func is used (for Updating data only)
        /// </summary>
        /// <returns></returns>
        public XElement GetUniqueAutoChassisNosDataXElementAtEditMode()
        {
            // The root gets one child per chassis element found under any "Products" element, and
            // is returned empty when there are none.
            XElement xElement = new XElement("SIEditUniqueAutoChassisNos");
            // Elements().Elements() walks the grandchildren of _editXelement, so a "Products"
            // element is only found when it sits at exactly that depth.
            foreach (XElement headerElement in _editXelement.Elements().Elements())
            {
                if (headerElement.Name.ToString() == "Products")
                {
                    foreach (XElement product in headerElement.Elements())
                    {
                        // A product element with no children holds no chassis and adds nothing to
                        // the result.
                        if (product.HasElements)
                        {
                            foreach (XElement chassis in product.Elements())
                            {
                                // Model, color, size, rate and the other product-level ids are
                                // read from the product element and repeated on every chassis row
                                // under it, while chassis-level values come from the chassis
                                // element. A missing attribute becomes "0" for ids, numbers and
                                // flags, an empty string for text, and 1800-01-01 for the
                                // manufacturing date. Qty is fixed at 1 because each element
                                // stands for one chassis.
                                XElement newElement = new XElement("SIEditUniqueAutoChassisNosData",
                                     new XAttribute("ModelId", product.Attribute("ProductId") != null ? product.Attribute("ProductId").Value : "0"),
                                     new XAttribute("VehicleTypeId", product.Attribute("AreaId") != null ? product.Attribute("AreaId").Value : "0"),
                                     new XAttribute("MakeId", product.Attribute("BeatId") != null ? product.Attribute("BeatId").Value : "0"),
                                     new XAttribute("ColorId", product.Attribute("ColorId") != null ? product.Attribute("ColorId").Value : "0"),
                                     new XAttribute("SizeId", product.Attribute("SizeId") != null ? product.Attribute("SizeId").Value : "0"),
                                     new XAttribute("ChassisNo", chassis.Attribute("ChassisNo") != null ? chassis.Attribute("ChassisNo").Value : ""),
                                     new XAttribute("EngNo", chassis.Attribute("EngNo") != null ? chassis.Attribute("EngNo").Value : ""),
                                     new XAttribute("KeyNo", chassis.Attribute("KeyNo") != null ? chassis.Attribute("KeyNo").Value : ""),
                                     new XAttribute("ManufacturingDate", chassis.Attribute("ManufacturingDate") != null ? chassis.Attribute("ManufacturingDate").Value : "1800-01-01"),
                                     new XAttribute("BatteryNo", chassis.Attribute("BatteryNo") != null ? chassis.Attribute("BatteryNo").Value : ""),
                                     new XAttribute("BatteryMake", chassis.Attribute("BatteryMake") != null ? chassis.Attribute("BatteryMake").Value : ""),
                                     new XAttribute("WheelType", chassis.Attribute("WheelType") != null ? chassis.Attribute("WheelType").Value : ""),
                                     new XAttribute("Disc", chassis.Attribute("Disc") != null ? chassis.Attribute("Disc").Value : "0"),
                                     new XAttribute("AutoStart", chassis.Attribute("AutoStart") != null ? chassis.Attribute("AutoStart").Value : "0"),
                                     new XAttribute("Qty", 1),
                                     new XAttribute("Rate", product.Attribute("Rate") != null ? product.Attribute("Rate").Value : "0")
                                 );
                                xElement.Add(newElement);
                            }
                        }
                    }
                }
            }


            return xElement;
        }

        /// <summary>
        /// Loop only body grid
        /// Loop only BodyData / Chassis at a time; Qty = 1 and Rate = to body row Rate
        /// </summary>
        /// <returns></returns>
        public XElement GetUniqueAutoChassisNosDataXElement()
        {
            // Each body row adds one child per entry in its ChassisDataSource, so a row with an
            // empty chassis list adds nothing.
            XElement xElement = new XElement("UniqueAutoChassisNos");
            Int32 bcount = 0;
            foreach (AutoSalesBodyData bodyData in _bodyDataSource)
            {
                // bcount limits the loop to the first Count-1 rows. With 3 rows, the first row
                // moves bcount from 0 to 1 and the second from 1 to 2, then 2 < 2 fails on the
                // third, so the last row is left out.
                if (bcount < _bodyDataSource.Count - 1)
                {
                    bcount++;
                    Int32 count = 0;
                    foreach (ChassisData chassisData in bodyData.ChassisDataSource)
                    {
                        count++;
                        // Each chassis takes model, color, size and rate from its body row.
                        // VehicleTypeId and MakeId are written as 0, while the edit-mode builder
                        // reads them from the product element. BinId comes from the header storage
                        // bin and is the same on every chassis.
                        XElement newElement = new XElement("UniqueAutoChassisNosData",
                                 new XAttribute("ModelId", bodyData.VehicleModel.Id),
                                 new XAttribute("VehicleTypeId", 0),
                                 new XAttribute("MakeId", 0),
                                 new XAttribute("ColorId", bodyData.Color.Id),
                                 new XAttribute("SizeId", bodyData.Size.Id),
                                 new XAttribute("ChassisNo", chassisData.ChassisNo),
                                 new XAttribute("EngNo", chassisData.EngineNo),
                                 new XAttribute("KeyNo", chassisData.KeyNo),
                                 new XAttribute("ManufacturingDate", chassisData.ManufacturingDateAsyyyyMMdd),
                                 new XAttribute("BatteryNo", chassisData.BatteryNo),
                                 new XAttribute("BatteryMake", chassisData.BatteryMake),
                                 new XAttribute("WheelType", chassisData.WheelType),
                                 new XAttribute("Disc", chassisData.Disc),
                                 new XAttribute("AutoStart", chassisData.AutoStart),
                                 new XAttribute("Qty", 1),
                                 new XAttribute("Rate", bodyData.Rate),
                                 new XAttribute("BinId", _headerData.StorageBin.Id)
                             );
                        xElement.Add(newElement);
                    }
                }
            }
            return xElement;
        }

        /// <summary>
        /// Loop only deleting data / Chassis at a time
        /// </summary>
        /// <returns></returns>
        public XElement GetPrimaryKeyDataXElementForSavinginVSI()
        {
            // Lists every chassis in _deletingDataSource with the transaction id it belongs to,
            // and gives an empty root when nothing is being deleted.
            XElement primaryKeyElement = new XElement("PrimaryKeyInsert");
            Int32 pkcount = 0;
            foreach (ChassisData deletingData in _deletingDataSource)
            {
                // pkcount is never reset, so RNo runs 1, 2, 3 and so on across the whole deleting
                // collection, in enumeration order.
                pkcount++;
                XElement pkNewElement = new XElement("PrimaryKeyInsertData",
                         new XAttribute("MenuItemId", _menuItemId),
                         new XAttribute("TransId", deletingData.AgainstTransId),
                         new XAttribute("RNo", pkcount),
                         new XAttribute("ReferenceNo", deletingData.ChassisNo)
                     );
                primaryKeyElement.Add(pkNewElement);
            }
            return primaryKeyElement;
        }

        /// <summary>
        /// Loop only body grid
        /// Loop only BodyData.ChassisData / Chassis at a time
        /// </summary>
        /// <returns></returns>
        public XElement GetPrimaryKeyDataXElementForDeleteTransactionInVSI()
        {
            // Walks the same rows as GetUniqueAutoChassisNosDataXElement: every body row but the
            // last, and every chassis in each of them.
            XElement primaryKeyElement = new XElement("PrimaryKeyDelete");
            Int32 bcount = 0;
            foreach (AutoSalesBodyData bodyData in _bodyDataSource)
            {
                if (bcount < _bodyDataSource.Count - 1)
                {
                    bcount++;
                    // count starts again at 0 for each body row, so RNo runs 1..n within a row and
                    // repeats across rows. Two rows with two chassis each give RNo 1, 2, 1, 2.
                    Int32 count = 0;
                    foreach (ChassisData chassisData in bodyData.ChassisDataSource)
                    {
                        count++;
                        XElement pkNewElement = new XElement("PrimaryKeyDeleteData",
                                 new XAttribute("MenuItemId", _menuItemId),
                                 new XAttribute("TransId", chassisData.AgainstTransId),
                                 new XAttribute("RNo", count),
                                 new XAttribute("ReferenceNo", chassisData.ChassisNo)
                             );
                        primaryKeyElement.Add(pkNewElement);
                    }
                }
            }
            return primaryKeyElement;
        }
        #endregion

        #region For AutoSales Returns in View Mode
        /// <summary>
        /// Loop only deleting data / Chassis at a time
        /// </summary>
        /// <returns></returns>
        public XElement GetPrimaryKeyDataXElementForSavinginVSR()
        {
            // Has the same shape as the VSI saving builder, but the root and children are named
            // PrimaryKeyDelete and PrimaryKeyDeleteData, so deleted chassis in a return go out
            // under the delete element names.
            XElement primaryKeyElement = new XElement("PrimaryKeyDelete");
            Int32 pkcount = 0;
            foreach (ChassisData deletingData in _deletingDataSource)
            {
                // RNo counts through the whole deleting collection, starting at 1.
                pkcount++;
                XElement pkNewElement = new XElement("PrimaryKeyDeleteData",
                         new XAttribute("MenuItemId", _menuItemId),
                         new XAttribute("TransId", deletingData.AgainstTransId),
                         new XAttribute("RNo", pkcount),
                         new XAttribute("ReferenceNo", deletingData.ChassisNo)
                     );
                primaryKeyElement.Add(pkNewElement);
            }
            return primaryKeyElement;
        }

        /// <summary>
        /// Loop only body grid
        /// Loop only BodyData.ChassisData / Chassis at a time
        /// </summary>
        /// <returns></returns>
        public XElement GetPrimaryKeyDataXElementForDeleteTransactionInVSR()
        {
            // For returns, the body-grid chassis go out under the PrimaryKeyInsertVSR names. This
            // mirrors the VSI pair with the insert and delete names swapped.
            XElement primaryKeyElement = new XElement("PrimaryKeyInsertVSR");
            Int32 bcount = 0;
            foreach (AutoSalesBodyData bodyData in _bodyDataSource)
            {
                // The last body row is left out, as in the other body loops.
                if (bcount < _bodyDataSource.Count - 1)
                {
                    bcount++;
                    Int32 count = 0;
                    // RNo starts again for each body row, so the same RNo can appear under
                    // different rows.
                    foreach (ChassisData chassisData in bodyData.ChassisDataSource)
                    {
                        count++;
                        XElement pkNewElement = new XElement("PrimaryKeyInsertVSRData",
                                 new XAttribute("MenuItemId", _menuItemId),
                                 new XAttribute("TransId", chassisData.AgainstTransId),
                                 new XAttribute("RNo", count),
                                 new XAttribute("ReferenceNo", chassisData.ChassisNo)
                             );
                        primaryKeyElement.Add(pkNewElement);
                    }
                }
            }

            return primaryKeyElement;
        }
        #endregion

        #region Commons For All
        /// <summary>
        /// With hypothecation, the financer amount is posted as pending against the financer
        /// </summary>
        /// <returns></returns>
        public XElement GetPendingBalanceDataXElement()
        {
            // When the header has no party, or the party id is not positive, an empty "Pending"
            // root is returned and _pendingId is left unchanged.
            XElement xElement = new XElement("Pending");
            if (_headerData.Party != null && _headerData.Party.BaseData.Id > 0)
            {
                #region Calculate Balance Amount to Pending

                Decimal balanceToBePending = 0;
                Int32 pendingType = 0;
                Int64 pendingAgainstId = 0;

                // Hypothecation only applies when Hypothecation is exactly 1 and a financer
                // account with a positive id is set. Otherwise the whole footer balance is charged
                // to the party.
                if (_headerData.Hypothecation == 1 && _headerData.FinancerAccount != null && _headerData.FinancerAccount.BaseData.Id > 0)
                {
                    // The financer entry takes the next _pendingId, so in this branch the counter
                    // moves on twice in one call: once here and once for the party entry below.
                    _pendingId += 1;
                    pendingAgainstId = _headerData.FinancerAccount.BaseData.Id;
                    // The party's share leaves out what the financer covers. With CustomerAmount
                    // 50000, Payments 20000 and Adjusted 5000, 25000 stays pending against the
                    // party, while FinancerAmount goes in its own Debtor entry against the
                    // financer account.
                    balanceToBePending = (_headerData.CustomerAmount - _footerData.Payments - _footerData.Adjusted);

                    XElement pendingData = new XElement("PendingData",
                    new XAttribute("PendingId", _pendingId),
                    new XAttribute("MenuItemId", _menuItemId),
                    new XAttribute("TransId", _transId),
                    new XAttribute("RNo", 1),
                    new XAttribute("PendingTypeId", Convert.ToInt32(PendingType.Debtor)),
                    new XAttribute("PendingBranchId", _headerData.Branch.BaseData.Id),
                    new XAttribute("PendingBaseId", pendingAgainstId),
                    new XAttribute("PendingItemId", 0),
                    new XAttribute("PendingValue", _headerData.FinancerAmount),
                    new XAttribute("PendingToBranchId", 0)
                    );
                    xElement.Add(pendingData);
                }
                else
                {
                    pendingAgainstId = _headerData.Party.BaseData.Id;
                    // Without financing, the footer balance is used unchanged as the party's
                    // pending amount.
                    balanceToBePending = _footerData.Balance;
                }
                #endregion

                // The counter moves on before the zero check, so a call whose balance is zero
                // still uses up an id without adding an element.
                _pendingId += 1;
                if (balanceToBePending != 0)
                {
                    // The sign picks the side: a positive balance makes a Debtor entry and a
                    // negative one a Creditor entry. PendingValue always holds the size of the
                    // balance, so a balance of -750 posts Creditor 750.
                    if (balanceToBePending > 0)
                    {
                        pendingType = Convert.ToInt32(PendingType.Debtor);
                    }
                    else
                    {
                        pendingType = Convert.ToInt32(PendingType.Creditor);
                    }

                    XElement pendingData = new XElement("PendingData",
                    new XAttribute("PendingId", _pendingId),
                    new XAttribute("MenuItemId", _menuItemId),
                    new XAttribute("TransId", _transId),
                    new XAttribute("RNo", 1),
                    new XAttribute("PendingTypeId", pendingType),
                    new XAttribute("PendingBranchId", _headerData.Branch.BaseData.Id),
                    new XAttribute("PendingBaseId", _headerData.Party.BaseData.Id),
                    new XAttribute("PendingItemId", 0),
                    new XAttribute("PendingValue", Math.Abs(balanceToBePending)),
                    new XAttribute("PendingToBranchId", 0)
                    );

                    xElement.Add(pendingData);
                }
            }

            return xElement;
        }

        /// <summary>
        /// Loop from body grid DataSource; Except last row
        /// </summary>
        /// <returns></returns>
        public XElement GetLedgerDataXElementRowWise()
        {
            // Every ledger line of the voucher is added to this element in a fixed order: body
            // rows, auto-product rows, bill discount, round-off, charges and deductions, payments,
            // then the financer line.
            XElement xElement = new XElement("Ledger");
            Int32 count = 0;
            foreach (AutoSalesBodyData bodyData in _bodyDataSource)
            {
                count++;
                // count < Count skips the grid's last row; with 4 rows, rows 1 to 3 are posted.
                // count also supplies the row number for most lines of a row.
                if (count < _bodyDataSource.Count)
                {
                    // Rows with zero assessable value post no base line. The amount goes to the
                    // contra account, in the same argument position that the round-off step fills
                    // with its credit value.
                    if (bodyData.AssVal != 0)
                    {
                        new VoucherDataHelper().AddLedgerDataXElement(xElement, _menuItemId, _transId, count, _headerData.DateAsyyyyMMdd, _headerData.Branch.BaseData.Id, _headerData.Party.BaseData.Id, _headerData.ContraAccount.BaseData.Id, bodyData.AssVal, 0, bodyData.LineInfo, 0, bodyData.AssVal, 0);
                    }

                    // Each tax line goes to the row's own account when that id is positive, and
                    // otherwise to the header contra account. ST, VAT and CST follow the same
                    // rule.
                    if (bodyData.Cess != 0)
                    {
                        Int64 cessAccountId = 0;
                        if (bodyData.CessAccountId > 0)
                        {
                            cessAccountId = bodyData.CessAccountId;
                        }
                        else
                        {
                            cessAccountId = _headerData.ContraAccount.BaseData.Id;
                        }
                        new VoucherDataHelper().AddLedgerDataXElement(xElement, _menuItemId, _transId, count, _headerData.DateAsyyyyMMdd, _headerData.Branch.BaseData.Id, _headerData.Party.BaseData.Id, cessAccountId, bodyData.Cess, 0, bodyData.LineInfo, 0, bodyData.Cess, 0);
                    }

                    if (bodyData.ST != 0)
                    {
                        Int64 STAccountId = 0;
                        if (bodyData.STAccountId > 0)
                        {
                            STAccountId = bodyData.STAccountId;
                        }
                        else
                        {
                            STAccountId = _headerData.ContraAccount.BaseData.Id;
                        }
                        new VoucherDataHelper().AddLedgerDataXElement(xElement, _menuItemId, _transId, bodyData.RNo, _headerData.DateAsyyyyMMdd, _headerData.Branch.BaseData.Id, _headerData.Party.BaseData.Id, STAccountId, bodyData.ST, 0, bodyData.LineInfo, 0, bodyData.ST, 0);
                    }

                    // VAT and CST never both post for one row. When VAT is non-zero only VAT is
                    // posted, even if CST is also non-zero. CST is posted only when VAT is zero.
                    // Either way the row gets one tax line.
                    if (bodyData.VAT != 0 || bodyData.CST != 0)
                    {
                        Decimal tax = 0;
                        Int64 taxAccountId = 0;
                        if (bodyData.VAT != 0)
                        {
                            if (bodyData.VATAccountId > 0)
                            {
                                taxAccountId = bodyData.VATAccountId;
                            }
                            else
                            {
                                taxAccountId = _headerData.ContraAccount.BaseData.Id;
                            }
                            tax = bodyData.VAT;
                        }
                        else
                        {
                            if (bodyData.CSTAccountId > 0)
                            {
                                taxAccountId = bodyData.CSTAccountId;
                            }
                            else
                            {
                                taxAccountId = _headerData.ContraAccount.BaseData.Id;
                            }
                            tax = bodyData.CST;
                        }
                        new VoucherDataHelper().AddLedgerDataXElement(xElement, _menuItemId, _transId, count, _headerData.DateAsyyyyMMdd, _headerData.Branch.BaseData.Id, _headerData.Party.BaseData.Id, taxAccountId, tax, 0, bodyData.LineInfo, 0, tax, 0);
                    }
                }
            }

            Int32 count2 = 0;
            // Auto-product rows are read only when that grid has more than one row. A lone row
            // would be its excluded last row and would post nothing anyway.
            if (_autoBodyDataSource != null && _autoBodyDataSource.Count > 1)
            {
                foreach (AutoProductsBodyData autoBodyData in _autoBodyDataSource)
                {
                    count2++;
                    if (count2 < _autoBodyDataSource.Count)
                    {
                        // Uses the same account and fallback rules as the body rows, with the
                        // row's Narration in place of LineInfo.
                        if (autoBodyData.AssVal != 0)
                        {
                            new VoucherDataHelper().AddLedgerDataXElement(xElement, _menuItemId, _transId, count, _headerData.DateAsyyyyMMdd, _headerData.Branch.BaseData.Id, _headerData.Party.BaseData.Id, _headerData.ContraAccount.BaseData.Id, autoBodyData.AssVal, 0, autoBodyData.Narration, 3, autoBodyData.AssVal, 0);
                        }

                        if (autoBodyData.Cess != 0)
                        {
                            Int64 cessAccountId = 0;
                            if (autoBodyData.CessAccountId > 0)
                            {
                                cessAccountId = autoBodyData.CessAccountId;
                            }
                            else
                            {
                                cessAccountId = _headerData.ContraAccount.BaseData.Id;
                            }
                            new VoucherDataHelper().AddLedgerDataXElement(xElement, _menuItemId, _transId, count, _headerData.DateAsyyyyMMdd, _headerData.Branch.BaseData.Id, _headerData.Party.BaseData.Id, cessAccountId, autoBodyData.Cess, 0, autoBodyData.Narration, 0, autoBodyData.Cess, 0);
                        }

                        if (autoBodyData.ST != 0)
                        {
                            Int64 STAccountId = 0;
                            if (autoBodyData.STAccountId > 0)
                            {
                                STAccountId = autoBodyData.STAccountId;
                            }
                            else
                            {
                                STAccountId = _headerData.ContraAccount.BaseData.Id;
                            }
                            new VoucherDataHelper().AddLedgerDataXElement(xElement, _menuItemId, _transId, autoBodyData.RNo, _headerData.DateAsyyyyMMdd, _headerData.Branch.BaseData.Id, _headerData.Party.BaseData.Id, STAccountId, autoBodyData.ST, 0, autoBodyData.Narration, 0, autoBodyData.ST, 0);
                        }

                        if (autoBodyData.VAT != 0 || autoBodyData.CST != 0)
                        {
                            Decimal tax = 0;
                            Int64 taxAccountId = 0;
                            if (autoBodyData.VAT != 0)
                            {
                                if (autoBodyData.VATAccountId > 0)
                                {
                                    taxAccountId = autoBodyData.VATAccountId;
                                }
                                else
                                {
                                    taxAccountId = _headerData.ContraAccount.BaseData.Id;
                                }
                                tax = autoBodyData.VAT;
                            }
                            else
                            {
                                if (autoBodyData.CSTAccountId > 0)
                                {
                                    taxAccountId = autoBodyData.CSTAccountId;
                                }
                                else
                                {
                                    taxAccountId = _headerData.ContraAccount.BaseData.Id;
                                }
                                tax = autoBodyData.CST;
                            }
                            new VoucherDataHelper().AddLedgerDataXElement(xElement, _menuItemId, _transId, count, _headerData.DateAsyyyyMMdd, _headerData.Branch.BaseData.Id, _headerData.Party.BaseData.Id, taxAccountId, tax, 0, autoBodyData.Narration, 0, tax, 0);
                        }

                    }
                }
            }


            // The bill discount is posted to the contra account in the second amount position, the
            // side opposite to the sale amounts above.
            if (_footerData.BillDisc != 0)
            {
                new VoucherDataHelper().AddLedgerDataXElement(xElement, _menuItemId, _transId, count, _headerData.DateAsyyyyMMdd, _headerData.Branch.BaseData.Id, _headerData.Party.BaseData.Id, _headerData.ContraAccount.BaseData.Id, 0, _footerData.BillDisc, String.Empty, 0, 0, _footerData.BillDisc);
            }

            // The round-off sign picks the side. A round-off of -0.40 becomes debit 0.40, and
            // +0.40 becomes credit 0.40. Zero posts nothing and leaves RoundoffAccount as it was.
            if (_footerData.Roundoff != 0)
            {
                Decimal debit = 0;
                Decimal credit = 0;
                if (_footerData.Roundoff < 0)
                {
                    debit = Math.Abs(_footerData.Roundoff);
                }
                else
                {
                    credit = _footerData.Roundoff;
                }
                // The session settings choose the account. The choice is stored in
                // _headerData.RoundoffAccount, so the header keeps it after this call returns.
                GeneralSettingsRoundoffSettingsData ofs = LoginUserSession._getGeneralSettingsData;
                if (ofs.DoNotPostToSaleAccount == 1)
                {
                    _headerData.RoundoffAccount = ofs.SalesRoundoffAccount;
                }
                else
                {
                    _headerData.RoundoffAccount = _headerData.ContraAccount;
                }
                // The round-off line is posted with row number 0 and no narration.
                new VoucherDataHelper().AddLedgerDataXElement(xElement, _menuItemId, _transId, 0, _headerData.DateAsyyyyMMdd, _headerData.Branch.BaseData.Id, _headerData.Party.BaseData.Id, _headerData.RoundoffAccount.BaseData.Id, credit, debit, String.Empty, 0, credit, debit);
            }

            // Charges and deductions are read only when at least one footer total is non-zero.
            // Each grid row but the last posts one line to its own account, carrying both its
            // charges and its deductions.
            if (_footerData.Charges != 0 || _footerData.Deductions != 0)
            {
                Int32 chargesDeductionCount = 0;
                foreach (ChargesDeductionData chDData in _chargesDeductionDataSource)
                {
                    chargesDeductionCount++;
                    if (chargesDeductionCount < _chargesDeductionDataSource.Count)
                    {
                        new VoucherDataHelper().AddLedgerDataXElement(xElement, _menuItemId, _transId, chargesDeductionCount, _headerData.DateAsyyyyMMdd, _headerData.Branch.BaseData.Id, _headerData.Party.BaseData.Id, chDData.Account.Id, chDData.Charges, chDData.Deductions, chDData.LineInfo, 1, chDData.Charges, chDData.Deductions);
                    }
                }
            }

            // Each payment row except the last posts its Amount in the debit position against its
            // own payment account.
            if (_footerData.Payments != 0)
            {
                Int32 paymentsDataCount = 0;
                foreach (PaymentsData payData in _paymentsDataSource)
                {
                    paymentsDataCount++;
                    if (paymentsDataCount < _paymentsDataSource.Count)
                    {
                        new VoucherDataHelper().AddLedgerDataXElement(xElement, _menuItemId, _transId, paymentsDataCount, _headerData.DateAsyyyyMMdd, _headerData.Branch.BaseData.Id, _headerData.Party.BaseData.Id, payData.Account.Id, 0, payData.Amount, payData.LineInfo, 2, 0, payData.Amount);
                    }
                }
            }

            // The financer account takes FinancerAmount in the debit position with row number 1.
            // It is guarded by the same condition as the financer pending entry in
            // GetPendingBalanceDataXElement, so the two appear together.
            if (_headerData.Hypothecation == 1)
            {
                if (_headerData.FinancerAccount != null && _headerData.FinancerAccount.BaseData.Id > 0)
                {
                    new VoucherDataHelper().AddLedgerDataXElement(xElement, _menuItemId, _transId, 1, _headerData.DateAsyyyyMMdd, _headerData.Branch.BaseData.Id, _headerData.Party.BaseData.Id, _headerData.FinancerAccount.BaseData.Id, 0, _headerData.FinancerAmount, String.Empty, 2, 0, _headerData.FinancerAmount);
                }
            }

            return xElement;
        }

        /// <summary>
        /// Tax accounts per body row; falls back to the contra account when a row has none
        /// </summary>
        /// <returns></returns>
        public XElement GetBodyTaxAccountsDataXElement()
        {
            // One child per body row except the last, holding the tax accounts for that row, with
            // RNo following the same count as the ledger rows.
            XElement xElement = new XElement("BodyTaxAccounts");
            Int32 count = 0;
            foreach (AutoSalesBodyData bodyData in _bodyDataSource)
            {
                count++;
                if (count < _bodyDataSource.Count)
                {
                    Int64 bodyVATAccountId = 0;
                    Int64 bodyCSTAccountId = 0;
                    // Applies the same fallback to the contra account that the ledger uses when a
                    // row's VAT or CST account id is not positive.
                    if (bodyData.VATAccountId > 0) bodyVATAccountId = bodyData.VATAccountId; else bodyVATAccountId = _headerData.ContraAccount.BaseData.Id;
                    if (bodyData.CSTAccountId > 0) bodyCSTAccountId = bodyData.CSTAccountId; else bodyCSTAccountId = _headerData.ContraAccount.BaseData.Id;

                    // The ST, BED and SHEdCess accounts are written as 0. EdCessAccountId takes
                    // the row's CessAccountId directly with no fallback, so it can be 0 even where
                    // the ledger posted cess to the contra account.
                    XElement bodyTaxAccount = new XElement("BodyTaxAccountsData",
                         new XAttribute("MenuItemId", _menuItemId),
                         new XAttribute("TransId", _transId),
                         new XAttribute("RNo", count),

                         new XAttribute("VATAccountId", bodyVATAccountId),
                         new XAttribute("CSTAccountId", bodyCSTAccountId),
                         new XAttribute("STAccountId", 0),
                         new XAttribute("BEDAccountId", 0),
                         new XAttribute("EdCessAccountId", bodyData.CessAccountId),
                         new XAttribute("SHEdCessAccountId", 0)
                     );
                    xElement.Add(bodyTaxAccount);
                }
            }
            return xElement;
        }
        #endregion

        #region For AutoSaleReturns
        /// <summary>
        /// Only for AutoSales Returns
        /// Parties of type Customer or Employee are not posted in pending
        /// </summary>
        /// <returns></returns>
        public XElement GetPendingBalanceDataXElementForVehicleSalesReturns()
        {
            // Returns an empty "Pending" root when the party is a customer or employee, or when
            // the footer balance is zero.
            XElement xElement = new XElement("Pending");

            // The party is looked up by its header id with no null check, so _headerData.Party has
            // to be set before this call. The sales variant checks for that instead.
            PartyMstData pmd = lh.GetPartyMstData(_headerData.Party.BaseData.Id);

            // The party's type id is compared with the Customer and Employee values. Only other
            // party types go on to the balance check.
            if (!pmd.BaseData.TypeId.Equals(Convert.ToInt32(MstTypeId.Customer)) && !pmd.BaseData.TypeId.Equals(Convert.ToInt32(MstTypeId.Employee)))
            {
                if (_footerData.Balance != 0)
                {
                    Int32 pendingType = 0;
                    // The sign works the opposite way from the sales variant: a positive balance
                    // makes a Creditor entry and a negative one a Debtor entry. For example, 1200
                    // posts Creditor 1200, and -300 posts Debtor 300.
                    if (_footerData.Balance > 0)
                    {
                        pendingType = Convert.ToInt32(PendingType.Creditor);
                    }
                    else
                    {
                        pendingType = Convert.ToInt32(PendingType.Debtor);
                    }

                    // Here _pendingId moves on only when an entry is actually added. In the sales
                    // variant it moves on even when nothing is added.
                    _pendingId += 1;
                    XElement pendingData = new XElement("PendingData",
                    new XAttribute("PendingId", _pendingId),
                    new XAttribute("MenuItemId", _menuItemId),
                    new XAttribute("TransId", _transId),
                    new XAttribute("RNo", 1),
                    new XAttribute("PendingTypeId", pendingType),
                    new XAttribute("PendingBranchId", _headerData.Branch.BaseData.Id),
                    new XAttribute("PendingBaseId", _headerData.Party.BaseData.Id),
                    new XAttribute("PendingItemId", 0),
                    new XAttribute("PendingValue", Math.Abs(_footerData.Balance)),
                    new XAttribute("PendingToBranchId", 0)
                    );

                    xElement.Add(pendingData);
                }
            }

            return xElement;
        }
        #endregion
    }
}
