/*
 * Builds the System.Xml.Linq fragments for a medicines purchase voucher: accepted and rejected bin
 * quantities, the inventory header, pending entries and pending set-offs. Each public method reads
 * the view model's header, footer, body rows or bill adjustments and returns a new root element
 * holding zero or more child rows, each stamped with _menuItemId and _transId. Methods that need a
 * pending id reuse a stored one when it is nonzero, and otherwise increment the shared _pendingId
 * field. Every such call on one instance therefore draws the next number, and repeated calls give
 * different ids. Most body-row loops leave out the last row of _bodyDataSource; the comments on
 * each method say which.
 */
namespace PrivoLia.HospitalManagementModel
{
    using System;
    using System.Linq;

    using System.Xml.Linq;

    using TalleTor;

    using Newtonsoft.Json;

    using Newtonsoft.Json.Linq;

    using Newtonsoft.Json.Serialization;

    using Newtonsoft.Json.Converters;


    public partial class HSPMedicinesPurchaseVouchersViewModel
    {
        #region Create And Modify Public Methods.

        #region GetAcceptedRejectedInfoDataXElement.
        /// <summary>
        /// Emits one AcceptedRejectedInfoData per body row except the last. Every row uses the
        /// header's AcceptedBin and RejectedBin, while the quantities come from the row itself. An
        /// empty source returns the bare AcceptedRejectedInfo element with no children.
        /// </summary>
        public System.Xml.Linq.XElement GetAcceptedRejectedInfoDataXElement()
        {
            // The root is returned as is even when no row passes the test, so callers always get
            // an element, never null.
            System.Xml.Linq.XElement acceptedRejectedInfo = new System.Xml.Linq.XElement("AcceptedRejectedInfo");

            int i = 0;
            foreach (MedicinesPurchaseVouchersBodyData item in _bodyDataSource)
            {
                // The counter is bumped before the test. With three rows, i becomes 1 and 2, both
                // below Count 3, so those rows are written with RNo 1 and 2. It then becomes 3,
                // which fails the test and drops the third row.
                ++i;
                if (i < _bodyDataSource.Count)
                {
                    // RNo is the counter itself, so written rows are numbered 1 to Count minus 1
                    // with no gaps.
                    System.Xml.Linq.XElement acceptedRejectedInfoData = new System.Xml.Linq.XElement(
                                               "AcceptedRejectedInfoData",
                                                  new System.Xml.Linq.XAttribute("MenuItemId", _menuItemId),
                                                  new System.Xml.Linq.XAttribute("TransId", _transId),
                                                  new System.Xml.Linq.XAttribute("RNo", i),
                                                  new System.Xml.Linq.XAttribute("AcceptedBinId", _headerData.AcceptedBin.Id),
                                                  new System.Xml.Linq.XAttribute("RejectedBinId", _headerData.RejectedBin.Id),
                                                  new System.Xml.Linq.XAttribute("AcceptedQty", item.AcceptedQty),
                                                  new System.Xml.Linq.XAttribute("RejectedQty", item.RejectedQty)
                                               );
                    acceptedRejectedInfo.Add(acceptedRejectedInfoData);
                }
            }

            return acceptedRejectedInfo;
        }
        #endregion GetAcceptedRejectedInfoDataXElement.

        #region GetAcceptedRejectedInfoDataXElementForPVAMR.
        /// <summary>
        /// Uses the same row walk and last-row cutoff as GetAcceptedRejectedInfoDataXElement, but
        /// each row supplies its own bins. StorageBin becomes AcceptedBinId and TransitBin becomes
        /// RejectedBinId, so the header's AcceptedBin and RejectedBin are not read here at all.
        /// </summary>
        public System.Xml.Linq.XElement GetAcceptedRejectedInfoDataXElementForPVAMR()
        {
            System.Xml.Linq.XElement acceptedRejectedInfo = new System.Xml.Linq.XElement("AcceptedRejectedInfo");

            int i = 0;
            foreach (MedicinesPurchaseVouchersBodyData item in _bodyDataSource)
            {
                ++i;
                if (i < _bodyDataSource.Count)
                {
                    // Bin ids can differ from row to row here. In the header-based version they
                    // are the same for every row.
                    System.Xml.Linq.XElement acceptedRejectedInfoData = new System.Xml.Linq.XElement(
                                               "AcceptedRejectedInfoData",
                                                  new System.Xml.Linq.XAttribute("MenuItemId", _menuItemId),
                                                  new System.Xml.Linq.XAttribute("TransId", _transId),
                                                  new System.Xml.Linq.XAttribute("RNo", i),
                                                  new System.Xml.Linq.XAttribute("AcceptedBinId", item.StorageBin.Id),
                                                  new System.Xml.Linq.XAttribute("RejectedBinId", item.TransitBin.Id),
                                                  new System.Xml.Linq.XAttribute("AcceptedQty", item.AcceptedQty),
                                                  new System.Xml.Linq.XAttribute("RejectedQty", item.RejectedQty)
                                               );
                    acceptedRejectedInfo.Add(acceptedRejectedInfoData);
                }
            }

            return acceptedRejectedInfo;
        }
        #endregion GetAcceptedRejectedInfoDataXElementForPVAMR.
        #region GetDefineInventoryHeaderDataXElement.
        /// <summary>
        /// Always returns exactly one DefineInventoryHeaderData child built only from the header.
        /// It reads no body rows and leaves _pendingId unchanged.
        /// </summary>
        public System.Xml.Linq.XElement GetDefineInventoryHeaderDataXElement()
        {
            System.Xml.Linq.XElement defineInventoryHeader = new System.Xml.Linq.XElement("DefineInventoryHeader");

            // The header's SalesDays is written under the attribute name SaleDays, so anything
            // reading this XML must use that spelling, while StockDays keeps its own name.
            System.Xml.Linq.XElement defineInventoryHeaderData = new System.Xml.Linq.XElement(
                                                                        "DefineInventoryHeaderData",
                                                                            new System.Xml.Linq.XAttribute("MenuItemId", _menuItemId),
                                                                            new System.Xml.Linq.XAttribute("TransId", _transId),
                                                                            new System.Xml.Linq.XAttribute("ProductCategoryId", _headerData.ProductCategory.Id),
                                                                            new System.Xml.Linq.XAttribute("SaleDays", _headerData.SalesDays),
                                                                            new System.Xml.Linq.XAttribute("StockDays", _headerData.StockDays)
                                                                );
            defineInventoryHeader.Add(defineInventoryHeaderData);
            return defineInventoryHeader;
        }
        #endregion GetDefineInventoryHeaderDataXElement.

        #region GetPendingBalanceDataXElement.
        /// <summary>
        /// Returns a Pending element with at most one PendingData, which records the footer balance
        /// as a receivable or payable. Nothing is added when the party's TypeId matches any of the
        /// three listed master types, or when Balance is zero. In those cases _pendingId is also
        /// left unchanged.
        /// </summary>
        public System.Xml.Linq.XElement GetPendingBalanceDataXElement()
        {
            System.Xml.Linq.XElement pending = new System.Xml.Linq.XElement("Pending");
            // The party must be none of the cards, corporate or parties master types. Matching any
            // one of them skips the pending entry entirely and returns the empty root.
            if ((!_headerData.Party.TypeId.Equals(Convert.ToInt32(LandevelEnums.MstTypeId.mstType1005Cards)) &&
                !_headerData.Party.TypeId.Equals(Convert.ToInt32(LandevelEnums.MstTypeId.mstType1006Corporate))) &&
                !_headerData.Party.TypeId.Equals(Convert.ToInt32(LandevelEnums.MstTypeId.mstType1040Parties)))
            {
                // The id step sits inside this branch, so a zero balance neither writes a row nor
                // advances the shared counter.
                if (_footerData.Balance != 0)
                {
                    int pendingType = 0;
                    // The sign of Balance picks the type, and Math.Abs below drops the sign from
                    // the value. A Balance of 250 gives AR with PendingValue 250, and -250 gives
                    // AP with PendingValue 250.
                    if (_footerData.Balance > 0)
                    {
                        pendingType = Convert.ToInt32(LandevelEnums.PendingType.AR);
                    }
                    else
                    {
                        pendingType = Convert.ToInt32(LandevelEnums.PendingType.AP);
                    }

                    // A nonzero FooterPendingId is reused unchanged. Only when it is zero is the
                    // shared _pendingId advanced, for example from 40 to 41, and 41 is written.
                    // The footer's stored id is not updated here, so two calls with a zero
                    // FooterPendingId hand out two different ids.
                    Int64 pendingId = 0;
                    if (_footerData.FooterPendingId == 0)
                    {
                        _pendingId = _pendingId + 1;
                        pendingId = _pendingId;
                    }
                    else
                        pendingId = _footerData.FooterPendingId;

                    // As a single summary row, it has RNo fixed at 1, and PendingItemId and
                    // PendingToBranchId written as 0. PendingBaseId carries the party id and
                    // PendingBranchId the header's branch.
                    System.Xml.Linq.XElement pendingData = new System.Xml.Linq.XElement(
                                                                  "PendingData",
                                                                     new System.Xml.Linq.XAttribute("PendingId", pendingId),
                                                                     new System.Xml.Linq.XAttribute("MenuItemId", _menuItemId),
                                                                     new System.Xml.Linq.XAttribute("TransId", _transId),
                                                                     new System.Xml.Linq.XAttribute("RNo", 1),
                                                                     new System.Xml.Linq.XAttribute("PendingTypeId", pendingType),
                                                                     new System.Xml.Linq.XAttribute("PendingBranchId", _headerData.Branch.Id),
                                                                     new System.Xml.Linq.XAttribute("PendingBaseId", _headerData.Party.Id),
                                                                     new System.Xml.Linq.XAttribute("PendingItemId", 0),
                                                                     new System.Xml.Linq.XAttribute("PendingValue", Math.Abs(_footerData.Balance)),
                                                                     new System.Xml.Linq.XAttribute("PendingToBranchId", 0)
                                                                );
                    pending.Add(pendingData);
                }
            }

            return pending;
        }
        #endregion GetPendingBalanceDataXElement.

        #region GetPendingBalanceDataXElementForForms.
        /// <summary>
        /// Writes the pending entry for the form case. It is added only when the header's FCForm is
        /// exactly 1 and BillValue is nonzero. The party type is not checked here, unlike the
        /// balance methods.
        /// </summary>
        public System.Xml.Linq.XElement GetPendingBalanceDataXElementForForms()
        {
            System.Xml.Linq.XElement pending = new System.Xml.Linq.XElement("Pending");
            if (_headerData.FCForm == 1)
            {
                if (_footerData.BillValue != 0)
                {
                    int pendingType = 0;
                    // Only a positive BillValue sets NonMedicalAR. For a negative BillValue,
                    // pendingType keeps its initial 0, and that 0 is what PendingTypeId receives.
                    if (_footerData.BillValue > 0)
                    {
                        pendingType = Convert.ToInt32(LandevelEnums.PendingType.NonMedicalAR);
                    }

                    Int64 pendingId = 0;
                    // Follows the same reuse-or-allocate rule as the balance entry, but is keyed
                    // on FooterPendingIdforCForm, a separate footer field from FooterPendingId. A
                    // zero value advances the shared _pendingId.
                    if (_footerData.FooterPendingIdforCForm == 0)
                    {
                        _pendingId = _pendingId + 1;
                        pendingId = _pendingId;
                    }
                    else
                        pendingId = _footerData.FooterPendingIdforCForm;

                    // PendingValue here is BillValue as is, with no Math.Abs, so a negative bill
                    // value keeps its sign in the XML.
                    System.Xml.Linq.XElement pendingData = new System.Xml.Linq.XElement(
                                                                  "PendingData",
                                                                     new System.Xml.Linq.XAttribute("MenuItemId", _menuItemId),
                                                                     new System.Xml.Linq.XAttribute("TransId", _transId),
                                                                     new System.Xml.Linq.XAttribute("PendingId", pendingId),
                                                                     new System.Xml.Linq.XAttribute("RNo", 1),
                                                                     new System.Xml.Linq.XAttribute("PendingTypeId", pendingType),
                                                                     new System.Xml.Linq.XAttribute("PendingBranchId", _headerData.Branch.Id),
                                                                     new System.Xml.Linq.XAttribute("PendingBaseId", _headerData.Party.Id),
                                                                     new System.Xml.Linq.XAttribute("PendingItemId", 0),
                                                                     new System.Xml.Linq.XAttribute("PendingValue", _footerData.BillValue),
                                                                     new System.Xml.Linq.XAttribute("PendingToBranchId", 0)
                                                                );
                    pending.Add(pendingData);
                }
            }

            return pending;
        }
        #endregion GetPendingBalanceDataXElementForForms.
        #region GetPendingBalanceDataXElementPurchaseReturns.
        /// <summary>
        /// Purchase-return counterpart of GetPendingBalanceDataXElement. It has the same excluded
        /// party types, zero-balance skip, FooterPendingId reuse and absolute PendingValue, but
        /// swaps the receivable and payable types. Its attributes are listed in a different order,
        /// but the set written is the same.
        /// </summary>
        public System.Xml.Linq.XElement GetPendingBalanceDataXElementPurchaseReturns()
        {
            System.Xml.Linq.XElement pending = new System.Xml.Linq.XElement("Pending");
            if ((!_headerData.Party.TypeId.Equals(Convert.ToInt32(LandevelEnums.MstTypeId.mstType1005Cards)) &&
                !_headerData.Party.TypeId.Equals(Convert.ToInt32(LandevelEnums.MstTypeId.mstType1006Corporate))) &&
                !_headerData.Party.TypeId.Equals(Convert.ToInt32(LandevelEnums.MstTypeId.mstType1040Parties)))
            {
                if (_footerData.Balance != 0)
                {
                    int pendingType = 0;
                    // The sign mapping is inverted here: a Balance of 100 yields AP and -100
                    // yields AR, each with PendingValue 100.
                    if (_footerData.Balance > 0)
                    {
                        pendingType = Convert.ToInt32(LandevelEnums.PendingType.AP);
                    }
                    else
                    {
                        pendingType = Convert.ToInt32(LandevelEnums.PendingType.AR);
                    }

                    // Shares FooterPendingId with GetPendingBalanceDataXElement. When that id is
                    // zero and both methods are called on one instance, they take two consecutive
                    // counter values.
                    Int64 pendingId = 0;
                    if (_footerData.FooterPendingId == 0)
                    {
                        _pendingId = _pendingId + 1;
                        pendingId = _pendingId;
                    }
                    else
                        pendingId = _footerData.FooterPendingId;

                    System.Xml.Linq.XElement pendingData = new System.Xml.Linq.XElement(
                                                                  "PendingData",
                                                                     new System.Xml.Linq.XAttribute("MenuItemId", _menuItemId),
                                                                     new System.Xml.Linq.XAttribute("PendingId", pendingId),
                                                                     new System.Xml.Linq.XAttribute("TransId", _transId),
                                                                     new System.Xml.Linq.XAttribute("RNo", 1),
                                                                     new System.Xml.Linq.XAttribute("PendingTypeId", pendingType),
                                                                     new System.Xml.Linq.XAttribute("PendingBranchId", _headerData.Branch.Id),
                                                                     new System.Xml.Linq.XAttribute("PendingBaseId", _headerData.Party.Id),
                                                                     new System.Xml.Linq.XAttribute("PendingItemId", 0),
                                                                     new System.Xml.Linq.XAttribute("PendingToBranchId", 0),
                                                                     new System.Xml.Linq.XAttribute("PendingValue", Math.Abs(_footerData.Balance))
                                                                );
                    pending.Add(pendingData);
                }
            }

            return pending;
        }
        #endregion GetPendingBalanceDataXElementPurchaseReturns.

        #region GetPendingDataXElementForMaterialReturns.
        /// <summary>
        /// Writes one PendingData per body row except the last. Every row uses the caller's
        /// pendingType, the row's product id as PendingItemId and its QtyInBase as PendingValue,
        /// and PendingToBranchId is fixed at 0.
        /// </summary>
        public System.Xml.Linq.XElement GetPendingDataXElementForMaterialReturns(LandevelEnums.PendingType pendingType)
        {
            System.Xml.Linq.XElement pending = new System.Xml.Linq.XElement("Pending");

            int i = 0;
            foreach (MedicinesPurchaseVouchersBodyData item in _bodyDataSource)
            {
                // Here the test runs before the increment. With three rows, i passes at 0 and 1,
                // written as RNo 1 and 2, and fails at 2, leaving the third row out. With an empty
                // source, Count - 1 is -1, but the loop body never runs anyway.
                if (i < _bodyDataSource.Count - 1)
                {
                    ++i;
                    Int64 pendingId = 0;
                    // A row keeps its nonzero BodyPendingId. Each row with zero takes the next
                    // _pendingId, so two new rows after a counter value of 10 get 11 and 12, in
                    // body order.
                    if (item.BodyPendingId == 0)
                    {
                        _pendingId = _pendingId + 1;
                        pendingId = _pendingId;
                    }
                    else
                        pendingId = item.BodyPendingId;

                    // Branch and party come from the header, so PendingBranchId and PendingBaseId
                    // are the same for every row. Only PendingId, RNo, PendingItemId and
                    // PendingValue vary.
                    System.Xml.Linq.XElement pendingData = new System.Xml.Linq.XElement(
                                                                  "PendingData",
                                                                     new System.Xml.Linq.XAttribute("MenuItemId", _menuItemId),
                                                                     new System.Xml.Linq.XAttribute("TransId", _transId),
                                                                     new System.Xml.Linq.XAttribute("PendingId", pendingId),
                                                                     new System.Xml.Linq.XAttribute("RNo", i),
                                                                     new System.Xml.Linq.XAttribute("PendingTypeId", Convert.ToInt32(pendingType)),
                                                                     new System.Xml.Linq.XAttribute("PendingBranchId", _headerData.Branch.Id),
                                                                     new System.Xml.Linq.XAttribute("PendingBaseId", _headerData.Party.Id),
                                                                     new System.Xml.Linq.XAttribute("PendingItemId", item.Product.Id),
                                                                     new System.Xml.Linq.XAttribute("PendingValue", item.QtyInBase),
                                                                     new System.Xml.Linq.XAttribute("PendingToBranchId", 0)
                                                                );
                    pending.Add(pendingData);
                }
            }

            return pending;
        }
        #endregion GetPendingDataXElementForMaterialReturns.

        #region GetPendingDataXElementForAuthorization.
        /// <summary>
        /// Always emits exactly one PendingData, with no condition on header, footer or body
        /// values.
        /// </summary>
        public System.Xml.Linq.XElement GetPendingDataXElementForAuthorization(LandevelEnums.PendingType pendingType)
        {
            System.Xml.Linq.XElement pending = new System.Xml.Linq.XElement("Pending");

            // The id comes from FooterPendingIdForAuth, a third footer id field, or from the next
            // _pendingId when that field is zero.
            Int64 pendingId = 0;
            if (_footerData.FooterPendingIdForAuth == 0)
            {
                _pendingId = _pendingId + 1;
                pendingId = _pendingId;
            }
            else
                pendingId = _footerData.FooterPendingIdForAuth;

            // PendingItemId is written as Convert.ToInt32(true), which is 1. PendingValue is the
            // signed BillValue, and PendingToBranchId is the header's FromBranch id.
            System.Xml.Linq.XElement pendingData = new System.Xml.Linq.XElement(
                                                          "PendingData",
                                                             new System.Xml.Linq.XAttribute("PendingId", pendingId),
                                                             new System.Xml.Linq.XAttribute("MenuItemId", _menuItemId),
                                                             new System.Xml.Linq.XAttribute("TransId", _transId),
                                                             new System.Xml.Linq.XAttribute("RNo", 1),
                                                             new System.Xml.Linq.XAttribute("PendingTypeId", Convert.ToInt32(pendingType)),
                                                             new System.Xml.Linq.XAttribute("PendingBranchId", _headerData.Branch.Id),
                                                             new System.Xml.Linq.XAttribute("PendingBaseId", _headerData.Party.Id),
                                                             new System.Xml.Linq.XAttribute("PendingItemId", Convert.ToInt32(true)),
                                                             new System.Xml.Linq.XAttribute("PendingValue", _footerData.BillValue),
                                                             new System.Xml.Linq.XAttribute("PendingToBranchId", _headerData.FromBranch.Id)
                                                        );
            pending.Add(pendingData);

            return pending;
        }
        #endregion GetPendingDataXElementForAuthorization.

        #region GetPendingDataXElement.
        /// <summary>
        /// Uses the same row walk, last-row cutoff and id rule as
        /// GetPendingDataXElementForMaterialReturns. The only difference is that PendingToBranchId
        /// carries the header's FromBranch id instead of 0.
        /// </summary>
        public System.Xml.Linq.XElement GetPendingDataXElement(LandevelEnums.PendingType pendingType)
        {
            System.Xml.Linq.XElement pending = new System.Xml.Linq.XElement("Pending");

            int i = 0;
            foreach (MedicinesPurchaseVouchersBodyData item in _bodyDataSource)
            {
                if (i < _bodyDataSource.Count - 1)
                {
                    ++i;
                    // Every row with a zero BodyPendingId advances the shared counter, so the
                    // number of new ids drawn equals the number of such rows before the last.
                    Int64 pendingId = 0;
                    if (item.BodyPendingId == 0)
                    {
                        _pendingId = _pendingId + 1;
                        pendingId = _pendingId;
                    }
                    else
                        pendingId = item.BodyPendingId;

                    System.Xml.Linq.XElement pendingData = new System.Xml.Linq.XElement(
                                                                  "PendingData",
                                                                     new System.Xml.Linq.XAttribute("MenuItemId", _menuItemId),
                                                                     new System.Xml.Linq.XAttribute("TransId", _transId),
                                                                     new System.Xml.Linq.XAttribute("PendingId", pendingId),
                                                                     new System.Xml.Linq.XAttribute("RNo", i),
                                                                     new System.Xml.Linq.XAttribute("PendingTypeId", Convert.ToInt32(pendingType)),
                                                                     new System.Xml.Linq.XAttribute("PendingBranchId", _headerData.Branch.Id),
                                                                     new System.Xml.Linq.XAttribute("PendingBaseId", _headerData.Party.Id),
                                                                     new System.Xml.Linq.XAttribute("PendingItemId", item.Product.Id),
                                                                     new System.Xml.Linq.XAttribute("PendingValue", item.QtyInBase),
                                                                     new System.Xml.Linq.XAttribute("PendingToBranchId", _headerData.FromBranch.Id)
                                                                );
                    pending.Add(pendingData);
                }
            }

            return pending;
        }
        #endregion GetPendingDataXElement.

        #region GetPendingDataXElementForMR.
        /// <summary>
        /// Behaves like GetPendingDataXElement, including FromBranch as PendingToBranchId and the
        /// omitted last row. RNo, however, is the row's own RNo rather than the loop counter.
        /// </summary>
        public System.Xml.Linq.XElement GetPendingDataXElementForMR(LandevelEnums.PendingType pendingType)
        {
            System.Xml.Linq.XElement pending = new System.Xml.Linq.XElement("Pending");

            int i = 0;
            foreach (MedicinesPurchaseVouchersBodyData item in _bodyDataSource)
            {
                // Here i only limits how many rows are written. Any gaps or ordering in the body
                // RNo values pass straight through to the XML.
                if (i < _bodyDataSource.Count - 1)
                {
                    ++i;
                    Int64 pendingId = 0;
                    if (item.BodyPendingId == 0)
                    {
                        _pendingId = _pendingId + 1;
                        pendingId = _pendingId;
                    }
                    else
                        pendingId = item.BodyPendingId;

                    System.Xml.Linq.XElement pendingData = new System.Xml.Linq.XElement(
                                                                  "PendingData",
                                                                     new System.Xml.Linq.XAttribute("MenuItemId", _menuItemId),
                                                                     new System.Xml.Linq.XAttribute("TransId", _transId),
                                                                     new System.Xml.Linq.XAttribute("PendingId", pendingId),
                                                                     new System.Xml.Linq.XAttribute("RNo", item.RNo),
                                                                     new System.Xml.Linq.XAttribute("PendingTypeId", Convert.ToInt32(pendingType)),
                                                                     new System.Xml.Linq.XAttribute("PendingBranchId", _headerData.Branch.Id),
                                                                     new System.Xml.Linq.XAttribute("PendingBaseId", _headerData.Party.Id),
                                                                     new System.Xml.Linq.XAttribute("PendingItemId", item.Product.Id),
                                                                     new System.Xml.Linq.XAttribute("PendingValue", item.QtyInBase),
                                                                     new System.Xml.Linq.XAttribute("PendingToBranchId", _headerData.FromBranch.Id)
                                                                );
                    pending.Add(pendingData);
                }
            }

            return pending;
        }
        #endregion GetPendingDataXElementForMR.

        #region GetPendingDataXElementForRSRB.
        /// <summary>
        /// Matches GetPendingDataXElement except for the row limit: comparing against Count rather
        /// than Count - 1 means every body row is written.
        /// </summary>
        public System.Xml.Linq.XElement GetPendingDataXElementForRSRB(LandevelEnums.PendingType pendingType)
        {
            System.Xml.Linq.XElement pending = new System.Xml.Linq.XElement("Pending");

            int i = 0;
            foreach (MedicinesPurchaseVouchersBodyData item in _bodyDataSource)
            {
                // With three rows, i passes at 0, 1 and 2, so RNo runs 1 to 3 and the final row is
                // included as well.
                if (i < _bodyDataSource.Count)
                {
                    ++i;
                    Int64 pendingId = 0;
                    if (item.BodyPendingId == 0)
                    {
                        _pendingId = _pendingId + 1;
                        pendingId = _pendingId;
                    }
                    else
                        pendingId = item.BodyPendingId;

                    System.Xml.Linq.XElement pendingData = new System.Xml.Linq.XElement(
                                                                  "PendingData",
                                                                     new System.Xml.Linq.XAttribute("MenuItemId", _menuItemId),
                                                                     new System.Xml.Linq.XAttribute("TransId", _transId),
                                                                     new System.Xml.Linq.XAttribute("PendingId", pendingId),
                                                                     new System.Xml.Linq.XAttribute("RNo", i),
                                                                     new System.Xml.Linq.XAttribute("PendingTypeId", Convert.ToInt32(pendingType)),
                                                                     new System.Xml.Linq.XAttribute("PendingBranchId", _headerData.Branch.Id),
                                                                     new System.Xml.Linq.XAttribute("PendingBaseId", _headerData.Party.Id),
                                                                     new System.Xml.Linq.XAttribute("PendingItemId", item.Product.Id),
                                                                     new System.Xml.Linq.XAttribute("PendingValue", item.QtyInBase),
                                                                     new System.Xml.Linq.XAttribute("PendingToBranchId", _headerData.FromBranch.Id)
                                                                );
                    pending.Add(pendingData);
                }
            }

            return pending;
        }
        #endregion GetPendingDataXElementForRSRB.
        #region GetPendingDataXElementForRSHO.
        /// <summary>
        /// Same as GetPendingDataXElement, last row omitted, except that PendingToBranchId is the
        /// header's ToBranch id rather than FromBranch.
        /// </summary>
        public System.Xml.Linq.XElement GetPendingDataXElementForRSHO(LandevelEnums.PendingType pendingType)
        {
            System.Xml.Linq.XElement pending = new System.Xml.Linq.XElement("Pending");

            int i = 0;
            foreach (MedicinesPurchaseVouchersBodyData item in _bodyDataSource)
            {
                // Uses the same Count - 1 limit as the other transfer-style loops, so with four
                // rows only RNo 1 to 3 are written.
                if (i < _bodyDataSource.Count - 1)
                {
                    ++i;
                    Int64 pendingId = 0;
                    if (item.BodyPendingId == 0)
                    {
                        _pendingId = _pendingId + 1;
                        pendingId = _pendingId;
                    }
                    else
                        pendingId = item.BodyPendingId;

                    System.Xml.Linq.XElement pendingData = new System.Xml.Linq.XElement(
                                                                  "PendingData",
                                                                     new System.Xml.Linq.XAttribute("MenuItemId", _menuItemId),
                                                                     new System.Xml.Linq.XAttribute("TransId", _transId),
                                                                     new System.Xml.Linq.XAttribute("PendingId", pendingId),
                                                                     new System.Xml.Linq.XAttribute("RNo", i),
                                                                     new System.Xml.Linq.XAttribute("PendingTypeId", Convert.ToInt32(pendingType)),
                                                                     new System.Xml.Linq.XAttribute("PendingBranchId", _headerData.Branch.Id),
                                                                     new System.Xml.Linq.XAttribute("PendingBaseId", _headerData.Party.Id),
                                                                     new System.Xml.Linq.XAttribute("PendingItemId", item.Product.Id),
                                                                     new System.Xml.Linq.XAttribute("PendingValue", item.QtyInBase),
                                                                new System.Xml.Linq.XAttribute("PendingToBranchId", _headerData.ToBranch.Id)
                                                                );
                    pending.Add(pendingData);
                }
            }

            return pending;
        }
        #endregion GetPendingDataXElementForRSHO.

        #region GetPendingSetoffDataXElement.
        /// <summary>
        /// Collects set-off rows from two sources under one PendingSetoff root. Body rows that
        /// point at an existing pending id with a positive base quantity come first, followed by
        /// bill adjustments with a positive amount. Every row of both sources is examined, and
        /// _pendingId is not used, because each set-off carries a PendingId that is already stored.
        /// </summary>
        public System.Xml.Linq.XElement GetPendingSetoffDataXElement()
        {
            System.Xml.Linq.XElement pending = new System.Xml.Linq.XElement("PendingSetoff");

            int i = 0;
            foreach (MedicinesPurchaseVouchersBodyData item in _bodyDataSource)
            {
                // Both conditions must hold. The row's own RNo is written, so skipped rows leave
                // gaps: qualifying rows with RNo 1 and 3 keep those numbers.
                if (item.PendingId > 0 && item.QtyInBase > 0)
                {
                    ++i;

                    // Set-off rows carry only the pending reference, row number and value. No
                    // branch, party or type attributes are written, unlike PendingData.
                    System.Xml.Linq.XElement pendingData = new System.Xml.Linq.XElement(
                                                                  "PendingSetoffData",
                                                                     new System.Xml.Linq.XAttribute("PendingId", item.PendingId),
                                                                     new System.Xml.Linq.XAttribute("MenuItemId", _menuItemId),
                                                                     new System.Xml.Linq.XAttribute("TransId", _transId),
                                                                     new System.Xml.Linq.XAttribute("RNo", item.RNo),
                                                                     new System.Xml.Linq.XAttribute("PendingSetoffValue", item.QtyInBase)
                                                                );
                    pending.Add(pendingData);
                }
            }

            // Adjustments are numbered by j from 1, independently of the body rows, so an
            // adjustment and a body row under the same root can carry the same RNo.
            int j = 0;
            foreach (BillsAdjustmentsData item in _billsAdjustmentsDataSource)
            {
                // Only positive Adjustments are written. Zero and negative ones are skipped
                // without advancing j, so the written adjustment RNo values stay consecutive.
                if (item.Adjustments > 0)
                {
                    ++j;

                    System.Xml.Linq.XElement pendingData = new System.Xml.Linq.XElement(
                                                                  "PendingSetoffData",
                                                                     new System.Xml.Linq.XAttribute("PendingId", item.PendingId),
                                                                     new System.Xml.Linq.XAttribute("MenuItemId", _menuItemId),
                                                                     new System.Xml.Linq.XAttribute("TransId", _transId),
                                                                     new System.Xml.Linq.XAttribute("RNo", j),
                                                                     new System.Xml.Linq.XAttribute("PendingSetoffValue", item.Adjustments)
                                                                );
                    pending.Add(pendingData);
                }

            }

            return pending;
        }
        #endregion GetPendingSetoffDataXElement.

        #region GetPendingSetoffDataXElementForPurchaseReturns.
        /// <summary>
        /// Uses the same two-source set-off as GetPendingSetoffDataXElement with identical filters,
        /// except that body rows are renumbered. Their RNo comes from counter i over qualifying
        /// rows only.
        /// </summary>
        public System.Xml.Linq.XElement GetPendingSetoffDataXElementForPurchaseReturns()
        {
            System.Xml.Linq.XElement pending = new System.Xml.Linq.XElement("PendingSetoff");

            int i = 0;
            foreach (MedicinesPurchaseVouchersBodyData item in _bodyDataSource)
            {
                if (item.PendingId > 0 && item.QtyInBase > 0)
                {
                    // i advances only for qualifying rows. If the first and third of three rows
                    // qualify, they are written as RNo 1 and 2, not with their own RNo values.
                    ++i;

                    System.Xml.Linq.XElement pendingData = new System.Xml.Linq.XElement(
                                                                  "PendingSetoffData",
                                                                     new System.Xml.Linq.XAttribute("PendingId", item.PendingId),
                                                                     new System.Xml.Linq.XAttribute("MenuItemId", _menuItemId),
                                                                     new System.Xml.Linq.XAttribute("TransId", _transId),
                                                                     new System.Xml.Linq.XAttribute("RNo", i),
                                                                     new System.Xml.Linq.XAttribute("PendingSetoffValue", item.QtyInBase)
                                                                );
                    pending.Add(pendingData);
                }
            }

            // Adjustments restart numbering at 1 through j, as in the purchase version, so RNo
            // values can repeat between the body group and the adjustment group.
            int j = 0;
            foreach (BillsAdjustmentsData item in _billsAdjustmentsDataSource)
            {
                if (item.Adjustments > 0)
                {
                    ++j;

                    System.Xml.Linq.XElement pendingData = new System.Xml.Linq.XElement(
                                                                  "PendingSetoffData",
                                                                     new System.Xml.Linq.XAttribute("PendingId", item.PendingId),
                                                                     new System.Xml.Linq.XAttribute("MenuItemId", _menuItemId),
                                                                     new System.Xml.Linq.XAttribute("TransId", _transId),
                                                                     new System.Xml.Linq.XAttribute("RNo", j),
                                                                     new System.Xml.Linq.XAttribute("PendingSetoffValue", item.Adjustments)
                                                                );
                    pending.Add(pendingData);
                }
            }

            return pending;
        }
        #endregion GetPendingSetoffDataXElementForPurchaseReturns.
        #endregion Create And Modify Public Methods.
    }
}
