/*
 * Moves agreement penalty-and-charge data between XML and the view model. Agreement summary and
 * installment receipt elements are read into the header and the receipts collection. A saved
 * transaction is loaded through FillValuesOfTheTransactionForTheEditedVoucherNo, which sends
 * Header and PenaltyCharges elements to the header and grid loaders. GetHeaderDataXElement and
 * GetBodyDataXEle turn the edited state back into transaction XML, and HeaderValidation checks the
 * header fields the header writer dereferences. Every reader converts attribute text directly, so
 * a missing attribute or unparsable number throws rather than being skipped.
 */
using System;
using System.Linq;
using System.Xml.Linq;
using TalleTor.Constants;
using TalleTor.Helpers;
using TalleTor;

namespace CalneRio.FinMgmtModel
{
    public partial class AgrementsPenaltiesChargesViewModel
    {
        #region Filling Header and Body Data
        /// <summary>
        /// Reads the amount paid from each top-level child, then walks its grandchildren.
        /// AgreementsData sets the hirer and loan terms, and AgreementsInstallmentsData sets EMI
        /// and balance. Other element names are ignored, and later elements overwrite values set by
        /// earlier ones.
        /// </summary>
        public void AgreementsPenaltiesHeaderFilling(XElement dataXEle)
        {
            foreach (XElement headerXEle in dataXEle.Elements())
            {
                // AmountPaid is set before the nested loop, so the balance below uses the paid
                // amount from the same top-level element.
                _headerData.AmountPaid = Convert.ToDecimal(headerXEle.Attribute("AmountPaid").Value);

                foreach (XElement agreementXele in headerXEle.Elements())
                {
                    foreach (XElement agreementDataEle in agreementXele.Elements())
                    {
                        if(agreementDataEle.Name.ToString() == "AgreementsData")
                        {
                            _headerData.HirerName = lh.GetCommonMstDataByGivenList(Convert.ToInt64(agreementDataEle.Attribute("HirerNameId").Value), HirerNameList);
                            _headerData.FinanceDate = agreementDataEle.Attribute("FinanceDate").Value;
                            _headerData.FinalPaymentDate = agreementDataEle.Attribute("FinalPaymentDate").Value;
                            _headerData.AmountGiven = Convert.ToDecimal(agreementDataEle.Attribute("AmountGiven").Value);
                            _headerData.InterestRate = Convert.ToDecimal(agreementDataEle.Attribute("InterestRate").Value);
                            _headerData.Installments = Convert.ToInt32(agreementDataEle.Attribute("Installments").Value);
                            _headerData.Interest = Convert.ToDecimal(agreementDataEle.Attribute("Interest").Value);
                        }
                        else if(agreementDataEle.Name.ToString() == "AgreementsInstallmentsData")
                        {
                            _headerData.EMI = Convert.ToDecimal(agreementDataEle.Attribute("InstallmentAmount").Value);
                            // The balance uses whatever AmountGiven and Interest hold when this
                            // element is met, so AgreementsData must come first; e.g. given 10000,
                            // interest 2000 and paid 3000 give a balance of 9000.
                            _headerData.BalanceAmount = (_headerData.AmountGiven + _headerData.Interest) - _headerData.AmountPaid;
                        }
                    }
                }
                
            }
        }
        
        public void AgreementsPenaltiesBodyFilling(XElement dataXEle)
        {
            foreach (XElement bodyXEle in dataXEle.Elements())
            {
                // Builds one receipts row per child element and appends it; the collection is not
                // cleared first, so a second call adds rows after those from the first call.
                AgreementsPenaltiesChargesReceiptsData _bodyReceiptsData = new AgreementsPenaltiesChargesReceiptsData();
                _bodyReceiptsData.InstallmentNo = bodyXEle.Attribute("InstallmentNo").Value;
                _bodyReceiptsData.InstallmentDate = bodyXEle.Attribute("InstallmentDate").Value;
                _bodyReceiptsData.InstallmentAmount = Convert.ToDecimal(bodyXEle.Attribute("InstallmentAmount").Value);
                _bodyReceiptsData.ReceivedAmount = Convert.ToDecimal(bodyXEle.Attribute("ReceivedAmount").Value);
                _bodyReceiptsData.PenaltiesOrCharges = Convert.ToDecimal(bodyXEle.Attribute("PenaltiesOrCharges").Value);

                _bodyReceiptsDataSource.Add(_bodyReceiptsData);
            }
        }
        #endregion Filling Header and Body Data

        #region Generating XML Data for Filled Details of User

        #region Generating Header Data
        /// <summary>
        /// Wraps a single HeaderData element inside a Header element. Branch, VoucherType and
        /// Executive are dereferenced, so HeaderValidation should pass first. Most other ids are
        /// written as a fixed 0, and reference fields are written as empty strings.
        /// </summary>
        public XElement GetHeaderDataXElement()
        {
            XElement headerXEle = new XElement(LandevelEnums.TranXMLTags.Header.ToString());

            // DueDate and LRDate take today's date as yyyy-MM-dd rather than the voucher date,
            // LRNo carries the agreement number, and BRSClearDate takes the session's default
            // date.
            XElement headerDataXEle = new XElement(LandevelEnums.TranXMLTags.HeaderData.ToString(),
                                            new XAttribute(LandevelEnums.TranXMLTags.MenuItemId.ToString(), _menuItemId),
                                            new XAttribute(LandevelEnums.TranXMLTags.TransId.ToString(), _transId),
                                            new XAttribute(LandevelEnums.TranXMLTags.Date.ToString(), _headerData.DateAsString),
                                            new XAttribute(LandevelEnums.TranXMLTags.DueDate.ToString(), DateTime.Now.ToString("yyyy-MM-dd")),
                                            new XAttribute(LandevelEnums.TranXMLTags.BranchId.ToString(), _headerData.Branch.BaseData.Id),
                                            new XAttribute(LandevelEnums.TranXMLTags.LocationId.ToString(), 0),
                                            new XAttribute(LandevelEnums.TranXMLTags.AccountId.ToString(), 0),              // if No Value, Put 0 - Zero.
                                            new XAttribute(LandevelEnums.TranXMLTags.ContraAccountId.ToString(), 0),
                                            new XAttribute(LandevelEnums.TranXMLTags.VATAccountId.ToString(), 0),
                                            new XAttribute(LandevelEnums.TranXMLTags.RoundoffAccountId.ToString(), 0),    // if No Value, Put 0 - Zero.
                                            new XAttribute(LandevelEnums.TranXMLTags.VoucherTypeId.ToString(), _headerData.VoucherType.Id),
                                            new XAttribute(LandevelEnums.TranXMLTags.ExecutiveId.ToString(), _headerData.Executive.Id),
                                            new XAttribute(LandevelEnums.TranXMLTags.DepartmentId.ToString(), 0),
                                            new XAttribute(LandevelEnums.TranXMLTags.DivisionId.ToString(), 0),
                                            new XAttribute(LandevelEnums.TranXMLTags.ProjectId.ToString(), 0),
                                            new XAttribute(LandevelEnums.TranXMLTags.ProfitCentreId.ToString(), 0),
                                            new XAttribute(LandevelEnums.TranXMLTags.CostCentreId.ToString(), 0),
                                            new XAttribute(LandevelEnums.TranXMLTags.WarehouseId.ToString(), 0),
                                            new XAttribute(LandevelEnums.TranXMLTags.AreaId.ToString(), 0),
                                            new XAttribute(LandevelEnums.TranXMLTags.BeatId.ToString(), 0),
                                            new XAttribute(LandevelEnums.TranXMLTags.RouteId.ToString(), 0),
                                            new XAttribute(LandevelEnums.TranXMLTags.TaxTypeId.ToString(), 0),
                                            new XAttribute(LandevelEnums.TranXMLTags.PriceListId.ToString(), 0),
                                            new XAttribute(LandevelEnums.TranXMLTags.AgentId.ToString(), 0),
                                            new XAttribute(LandevelEnums.TranXMLTags.TransporterId.ToString(), 0),
                                            new XAttribute(LandevelEnums.TranXMLTags.OrderVNoId.ToString(), 0),
                                            new XAttribute(LandevelEnums.TranXMLTags.MRVNoId.ToString(), 0),
                                            new XAttribute(LandevelEnums.TranXMLTags.RefBillNo.ToString(), String.Empty),
                                            new XAttribute(LandevelEnums.TranXMLTags.RefBillDate.ToString(), String.Empty),
                                            new XAttribute(LandevelEnums.TranXMLTags.LRNo.ToString(), _headerData.AgreementNo),
                                            new XAttribute(LandevelEnums.TranXMLTags.LRDate.ToString(), DateTime.Now.ToString("yyyy-MM-dd")),
                                            new XAttribute(LandevelEnums.TranXMLTags.Remarks.ToString(), _headerData.Remarks),
                                            new XAttribute(LandevelEnums.TranXMLTags.CSTAccountId.ToString(), 0),
                                            new XAttribute(LandevelEnums.TranXMLTags.TaxClassId.ToString(), 0),
                                            new XAttribute(LandevelEnums.TranXMLTags.ServiceTaxAccountId.ToString(), 0),
                                            new XAttribute(LandevelEnums.TranXMLTags.BEDAccountId.ToString(), 0),
                                            new XAttribute(LandevelEnums.TranXMLTags.EdCessAccountId.ToString(), 0),
                                            new XAttribute(LandevelEnums.TranXMLTags.SHEdCessAccountId.ToString(), 0),
                                            new XAttribute(LandevelEnums.TranXMLTags.Broker.ToString(), 0),
                                            new XAttribute(LandevelEnums.TranXMLTags.Waybill.ToString(), 0),
                                            new XAttribute(LandevelEnums.TranXMLTags.Vehicle.ToString(), 0),
                                            new XAttribute(LandevelEnums.TranXMLTags.Driver.ToString(), 0),
                                            new XAttribute(LandevelEnums.TranXMLTags.CurrencyId.ToString(), 0),
                                            new XAttribute(LandevelEnums.TranXMLTags.ExchangeRateTypeId.ToString(), 0),
                                            new XAttribute(LandevelEnums.TranXMLTags.ExchangeRate.ToString(), 0),
                                            new XAttribute(LandevelEnums.TranXMLTags.BinId.ToString(), 0),
                                            new XAttribute(LandevelEnums.TranXMLTags.BRSStatus.ToString(), String.Empty),
                                            new XAttribute(LandevelEnums.TranXMLTags.BRSClearDate.ToString(), LoginUserSession._defaultDate)
                );

            headerXEle.Add(headerDataXEle);
            return headerXEle;
        }
        #endregion Generating Header Data

        #region Generating Body Data
        public XElement GetBodyDataXEle()
        {
            XElement bodyDataXEle = new XElement(LandevelEnums.TranXMLTags.PenaltyCharges.ToString());
            // i counts every grid row, including skipped ones, so RNo keeps each row's grid
            // position and can have gaps.
            int i = 0;
            // The loop variable shadows the _bodyData field; it is the current grid row, not the
            // row the constructor created.
            foreach (AgreementsPenaltiesChargesBodyData _bodyData in _bodyDataSource)
            {
                    int rowNo = ++i;
                    // The last row is the blank entry row and is never written, and of the rest
                    // only rows with a positive amount are written. E.g. with four rows where row
                    // 2 has amount 0, rows 1 and 3 are written with RNo 1 and 3.
                    if (i < _bodyDataSource.Count)
                    {
                    if (_bodyData.Amount > 0)
                    {
                        // Each written row repeats the header's agreement number, menu item and
                        // transaction id next to its own installment, penalty type, account and
                        // amount.
                        XElement prQtyXEle = new XElement(LandevelEnums.TranXMLTags.PenaltyChargesData.ToString(),
                                        new XAttribute(LandevelEnums.TranXMLTags.MenuItemId.ToString(), _menuItemId),
                                        new XAttribute(LandevelEnums.TranXMLTags.TransId.ToString(), _transId),
                                        new XAttribute(LandevelEnums.TranXMLTags.RNo.ToString(), rowNo),
                                        new XAttribute(LandevelEnums.TranXMLTags.AgreementNo.ToString(), _headerData.AgreementNo),
                                        new XAttribute(LandevelEnums.TranXMLTags.InstallmentNo.ToString(), _bodyData.InstallmentNo),
                                        new XAttribute(LandevelEnums.TranXMLTags.PenaltyChargeTypeId.ToString(), _bodyData.Penalty.Id),
                                        new XAttribute(LandevelEnums.TranXMLTags.AccountId.ToString(), _bodyData.Account.BaseData.Id),
                                        new XAttribute(LandevelEnums.TranXMLTags.Amount.ToString(), _bodyData.Amount),
                                        new XAttribute(LandevelEnums.TranXMLTags.LineInfo.ToString(), _bodyData.LineInfo)                                 
                            );

                        bodyDataXEle.Add(prQtyXEle);
                    }
                  }                   
            }

            // Returns the PenaltyCharges element even when no row qualified; in that case it
            // simply has no children.
            return bodyDataXEle;
        }
        #endregion Generating Body Data

        #endregion Generating XML Data for Filled Details of User

        #region Header Validation
        /// <summary>
        /// Passes only when there is a date, a branch with a positive id, an agreement number, an
        /// executive and a voucher type.
        /// </summary>
        public bool HeaderValidation()
        {
            if (!String.IsNullOrEmpty(_headerData.DateAsString) && _headerData.Branch != null  && !String.IsNullOrEmpty(_headerData.AgreementNo) && _headerData.Executive != null && _headerData.VoucherType != null)
            {
                // The id test comes after the null check on Branch, so Branch.BaseData is read
                // only when Branch exists; a branch whose id is 0 fails.
                if (_headerData.Branch.BaseData.Id > 0)
                {
                    return true;
                }
            }

            return false;
        }
        #endregion Header Validation

        #region Filling the Edit mode transaction
        /// <summary>
        /// Walks two levels below the given element and hands each grandchild to GetSubElements;
        /// editMode decides whether the loaded transaction id is kept.
        /// </summary>
        public void FillValuesOfTheTransactionForTheEditedVoucherNo(XElement editedDataXEle, bool editMode)
        {
            foreach (XElement editXEle in editedDataXEle.Elements())
            {
                foreach (XElement subEle in editXEle.Elements())
                {
                    GetSubElements(subEle, editMode);
                }
            }
        }

        private void GetSubElements(XElement XEle, bool editMode)
        {
            // Elements are routed by name: Header goes to the header loader, PenaltyCharges goes
            // to the grid loader, and any other name is ignored.
            if (XEle.Name.ToString() == LandevelEnums.TranXMLTags.Header.ToString())
            {
                APCHeaderFillingValues(XEle, editMode);
            }
            else if (XEle.Name.ToString() == LandevelEnums.TranXMLTags.PenaltyCharges.ToString())
            {
                APCBodyFillingValues(XEle);
            }
        }

        private void APCHeaderFillingValues(XElement headerXEle, bool editMode)
        {
            foreach (XElement headerDataXEle in headerXEle.Elements())
            {
                // In edit mode the stored TransId is kept, so XML generated later refers to the
                // same transaction; otherwise it is reset to 0, and the generated XML carries
                // TransId 0.
                if (editMode)
                {
                    _transId = Convert.ToInt64(headerDataXEle.Attribute(LandevelEnums.TranXMLTags.TransId.ToString()).Value);
                }
                else
                {
                    _transId = 0;
                }

                // Convert.ToDateTime parses the text using the current culture's rules.
                _headerData.Date = Convert.ToDateTime(headerDataXEle.Attribute(LandevelEnums.TranXMLTags.Date.ToString()).Value); // as per format - yyyy-MM-dd

                // Branch, executive and voucher type ids are resolved against the lists loaded in
                // the constructor, so the results depend on those lists holding the saved ids.
                _headerData.Branch = lh.GetPartyMstDataByGivenList(Convert.ToInt64(headerDataXEle.Attribute(LandevelEnums.TranXMLTags.BranchId.ToString()).Value), BranchList);
                _headerData.Executive = lh.GetCommonMstDataByGivenList(Convert.ToInt64(headerDataXEle.Attribute(LandevelEnums.TranXMLTags.ExecutiveId.ToString()).Value), ExecutiveList);
                _headerData.VoucherType = lh.GetCommonMstDataByGivenList(Convert.ToInt64(headerDataXEle.Attribute(LandevelEnums.TranXMLTags.VoucherTypeId.ToString()).Value), VoucherTypeList);
                
                _headerData.AgreementNo = headerDataXEle.Attribute(LandevelEnums.TranXMLTags.AgrementNo.ToString()).Value;
            }
        }

        /// <summary>
        /// Removes the trailing blank row, then appends the loaded rows after whatever rows are
        /// already in the grid.
        /// </summary>
        private void APCBodyFillingValues(XElement bodyXEle)
        {    
            // Without this guard, RemoveAt(-1) would throw when the grid is empty.
            if (_bodyDataSource.Count > 0)
            {
                _bodyDataSource.RemoveAt(_bodyDataSource.Count - 1);
            }
            foreach (XElement xele in bodyXEle.Elements())
            {
                // This local shadows the _bodyData field, so loading does not change which row the
                // field refers to.
                AgreementsPenaltiesChargesBodyData _bodyData = new AgreementsPenaltiesChargesBodyData();
                // Account and penalty ids are looked up in the AccountList and PenaltyList built
                // in the constructor; installment number and amount are parsed, so non-numeric
                // text throws.
                _bodyData.Account = lh.GetPartyMstDataByGivenList(Convert.ToInt64(xele.Attribute(LandevelEnums.TranXMLTags.AccountId.ToString()).Value), AccountList);
                _bodyData.Penalty = lh.GetCommonMstDataByGivenList(Convert.ToInt64(xele.Attribute(LandevelEnums.TranXMLTags.PenaltyChargeTypeId.ToString()).Value), PenaltyList);
                _bodyData.InstallmentNo = Convert.ToInt32(xele.Attribute(LandevelEnums.TranXMLTags.InstallmentNo.ToString()).Value);
                _bodyData.Amount = Convert.ToDecimal(xele.Attribute(LandevelEnums.TranXMLTags.Amount.ToString()).Value);
                _bodyData.LineInfo = xele.Attribute(LandevelEnums.TranXMLTags.LineInfo.ToString()).Value;
                

                _bodyDataSource.Add(_bodyData);
            }

            // Re-adds the blank last row that GetBodyDataXEle and BodyValidation skip; without it,
            // the last loaded row would be treated as the entry row and left out of the XML.
            _bodyDataSource.Add(new AgreementsPenaltiesChargesBodyData());
        }
        #endregion Filling the Edit mode transaction

        #region Body Validation
        //Body Validation for Charges transaction
        public Boolean BodyValidation()
        {
            // Starts false and becomes true only after a row passes, so a null grid, an empty
            // grid, or one holding only the blank row returns false.
            Boolean _result = false;

            if (_bodyDataSource != null && _bodyDataSource.Count > 0)
            {
                Int32 _countIndex = 0;
                foreach (AgreementsPenaltiesChargesBodyData _bd in _bodyDataSource)
                {
                    // _countIndex counts from 1, so the comparison below excludes exactly the last
                    // row.
                    _countIndex = _countIndex + 1;

                    // Every row before the last must have an account, an amount and an installment
                    // number, so a zero-amount row blocks saving even though the XML writer would
                    // skip it. A row with no Account fails validation.
                    if (_countIndex < _bodyDataSource.Count)
                    {
                        // Account is checked for null before BaseData is read, and the first
                        // failing row returns false at once; e.g. rows [valid, amount 0, blank]
                        // return false at row 2.
                        if( _bd.Account != null && _bd.Account.BaseData.Id > 0 && _bd.Amount > 0 && _bd.InstallmentNo > 0)
                        {
                            _result = true;
                        }
                        else
                            return false;
                    }
                }
            }

            return _result;
        }
        #endregion Body Validation
    }
}
