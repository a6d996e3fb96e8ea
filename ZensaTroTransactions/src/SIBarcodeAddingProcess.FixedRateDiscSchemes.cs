/*
 * Applies fixed-rate, flat-discount and percentage-discount schemes to rows of the barcode-assign
 * grid in a sales transaction. The schemes are described in an XML string.
 * ApplyFixedRateDiscSchemes parses that XML and visits scheme groups in ascending SchemeProType
 * order, checking branch eligibility. For each scheme line whose id matches the incoming row's
 * product, category or manufacturer, it calls ApplyFixedRateSchemeBasedOnProType. That method
 * loads the grid rows, narrows them by id and by gross-amount range, and writes FixedRateGPD or
 * FixedDPPD on each qualifying row in place. It calls AssignAppliedSchemeVarForFixedRate to flag
 * that row and its related rows. AssignAppliedSchemeVar does the same flagging with the IslMRP
 * keys, and GetFinalList flattens a scheme XML into one ordered list.
 */
#region Using Directives
using System;
using System.Xml.Linq;
using System.Linq;
using System.Collections.Generic;
using ZendaVan.BriroRen.Helpers;
using GarlaRex.Rules;
using TalleTor;
using GarlaRex.Helpers;
using System.Collections.ObjectModel;
using Constants = TalleTor.Constants;
#endregion
namespace ZensaTro.Transactions
{
    public partial struct SIBarcodeAddingProcess
    {
        #region FixedRate

        /// <summary>
        /// Marks the given row with IslMRPProductWiseApply, creating the key when the row's
        /// dictionary lacks it. It then marks related rows in _bodyDataSource according to the
        /// property type. Rows are changed in place and nothing is returned. A schemeProType that
        /// is none of Category, Brand or Manufacturer leaves every row untouched.
        /// </summary>
        private void AssignAppliedSchemeVar(int schemeProType, FTransDynamicData item, Boolean isBarcodeWise, ObservableCollection<FTransDynamicData> _bodyDataSource)
        {
            if (schemeProType == Convert.ToInt32(LandevelEnums.SchemeOffersPropertyTypes.Category))
            {
                if (item._MyDict.ContainsKey("IslMRPProductWiseApply")) item.AssignKeyValue("IslMRPProductWiseApply", true);
                else item.AddMemberToDict("IslMRPProductWiseApply", LandevelEnums.FDataTypes.Boolean.ToString(), true);
                // The trailing ToList forces the lazy Select to run; without it the AssignKeyValue
                // calls inside the lambda would never execute. Barcode-wise matching needs the
                // same ProductId and the same barcode, compared after lower-casing. Otherwise
                // every row of the product is flagged, with IslMRPBrandWiseApply instead.
                if (isBarcodeWise) _bodyDataSource.Where(x => x.GetCMDTValue(LandevelEnums.FCols.ProductId.ToString()).Id.Equals(item.GetCMDTValue(LandevelEnums.FCols.ProductId.ToString()).Id) && x.GetStringTValue(LandevelEnums.FCols.BarcodeNo.ToString()).ToLower().Equals(item.GetStringTValue(LandevelEnums.FCols.BarcodeNo.ToString()).ToLower())).Select(x => { x.AssignKeyValue("IslMRPProductWiseApply", true); return x; }).ToList();
                else _bodyDataSource.Where(x => x.GetCMDTValue(LandevelEnums.FCols.ProductId.ToString()).Id.Equals(item.GetCMDTValue(LandevelEnums.FCols.ProductId.ToString()).Id)).Select(x => { x.AssignKeyValue("IslMRPBrandWiseApply", true); return x; }).ToList();
            }
            else if (schemeProType == Convert.ToInt32(LandevelEnums.SchemeOffersPropertyTypes.Brand))
            {
                if (item._MyDict.ContainsKey("IslMRPProductWiseApply")) item.AssignKeyValue("IslMRPProductWiseApply", true);
                else item.AddMemberToDict("IslMRPProductWiseApply", LandevelEnums.FDataTypes.Boolean.ToString(), true);
                // Brand type flags every row sharing the item's ProductCategoryId, whatever its
                // barcode.
                _bodyDataSource.Where(x => x.GetCMDTValue(LandevelEnums.FCols.ProductCategoryId.ToString()).Id.Equals(item.GetCMDTValue(LandevelEnums.FCols.ProductCategoryId.ToString()).Id)).Select(x => { x.AssignKeyValue("IslMRPBrandWiseApply", true); return x; }).ToList();
            }
            else if (schemeProType == Convert.ToInt32(LandevelEnums.SchemeOffersPropertyTypes.Manufacturer))
            {
                if (item._MyDict.ContainsKey("IslMRPProductWiseApply")) item.AssignKeyValue("IslMRPProductWiseApply", true);
                else item.AddMemberToDict("IslMRPProductWiseApply", LandevelEnums.FDataTypes.Boolean.ToString(), true);
                // Manufacturer type flags every row sharing the item's ProductManfacturerId.
                _bodyDataSource.Where(x => x.GetCMDTValue(LandevelEnums.FCols.ProductManfacturerId.ToString()).Id.Equals(item.GetCMDTValue(LandevelEnums.FCols.ProductManfacturerId.ToString()).Id)).Select(x => { x.AssignKeyValue("IslMRPBrandWiseApply", true); return x; }).ToList();
            }
        }

        /// <summary>
        /// Applies to one transaction row any fixed-rate or discount scheme line from
        /// _sms.fixedRateSchemeData that matches it. The row is used only for matching; the amounts
        /// are written to the grid rows that ApplyFixedRateSchemeBasedOnProType loads and filters.
        /// </summary>
        public void ApplyFixedRateDiscSchemes(FTransDynamicData data, SMSchemesTypes _sms, FTransFeaturesData configData)
        {
            // Nothing happens unless product-wise schemes are enabled for the logged-in user and
            // the row has a positive quantity. A zero or negative quantity skips the row entirely.
            if (Constants.LoginUserOptions.EnableProductWiseSchemes && data != null && data.GetDecimalTValue(LandevelEnums.FCols.Quantity.ToString()) > 0)
            {
                // Any exception inside, such as an XML parse failure or a non-numeric attribute,
                // is swallowed. Processing stops at that point with no error reported, and rows
                // already updated keep their values.
                try
                {
                    //Products					
                    if (!string.IsNullOrEmpty(_sms.fixedRateSchemeData) && data.GetCMDTValue(LandevelEnums.FCols.ProductId.ToString()).Id > 0)
                    {
                        XElement rootEle = XElement.Parse(_sms.fixedRateSchemeData);
                        // Groups are the grandchildren of the root; each group's own children are
                        // the individual scheme lines handled in the inner loop.
                        List<XElement> xeSMList = rootEle.Elements().Elements().ToList();
                        // Groups without SchemeProType are dropped and the rest are sorted
                        // numerically by it. For example, types 3, 1, 2 are visited as 1, 2, 3.
                        List<XElement> getFilledXE = xeSMList?.Where(x => x.Attribute("SchemeProType") != null).OrderBy(x => Convert.ToDecimal(x.Attribute("SchemeProType").Value)).ToList();
                        if (getFilledXE != null && getFilledXE.Count > 0)
                        {
                            foreach (XElement xele in getFilledXE)//SchemeNo
                            {
                                // A SelectAll attribute of 1 makes the group apply to every
                                // branch, so no per-line branch check is needed.
                                Int32 selectAll = 0;
                                bool isSelectall = false;
                                if (xele.Attribute("SelectAll") != null) selectAll = Convert.ToInt32(xele.Attribute("SelectAll").Value);
                                // schemeNo restarts at zero for each group and counts the scheme
                                // lines that matched this row. ApplyFixedRateSchemeBasedOnProType
                                // uses it to decide whether a non-qualifying row is reset.
                                if (selectAll == 1) isSelectall = true;/*SchemeNo Itr Count*/Int32 schemeNo = 0;
                                foreach (XElement xeSchemeNo in xele.Elements())
                                {
                                    // Branch validation runs per line only until it first
                                    // succeeds. isSelectall is never cleared inside the group, so
                                    // once one line passes, all following lines of that group are
                                    // treated as eligible too.
                                    if (!isSelectall) isSelectall = BranchValidationForSchemesAndOffers(xele, xeSchemeNo, configData._headerData.GetCMDTValue(LandevelEnums.FCols.BillBranch.ToString()).Id);

                                    if (isSelectall)//Verify entire bill
                                    {
                                        // A line is usable only with ProductId, FromValue, ToValue
                                        // and at least one of FixedRate, Discount or
                                        // DiscPercentage.
                                        if (xeSchemeNo.Attribute("ProductId") != null && xeSchemeNo.Attribute("FromValue") != null && xeSchemeNo.Attribute("ToValue") != null &&
                                            (xeSchemeNo.Attribute("FixedRate") != null || xeSchemeNo.Attribute("Discount") != null || xeSchemeNo.Attribute("DiscPercentage") != null)
                                            && xele.Attribute("SchemeProType") != null)//SchemeNo Element
                                        {
                                            // The line's ProductId attribute is compared with the
                                            // row id that fits the group's type. That is the row's
                                            // ProductId for Category, ProductCategoryId for Brand
                                            // and ProductManfacturerId for Manufacturer. Each
                                            // branch also requires the group's SchemeProType to
                                            // equal its own type, so at most one branch runs per
                                            // line.
                                            if (data.GetCMDTValue(LandevelEnums.FCols.ProductId.ToString()).Id.Equals(Convert.ToInt64(xeSchemeNo.Attribute("ProductId").Value)) && ValidationToCheckIsBarcodeWiseSchemes(xeSchemeNo, data)
                                                && Convert.ToInt32(xele.Attribute("SchemeProType").Value).Equals(Convert.ToInt32(LandevelEnums.SchemeOffersPropertyTypes.Category)))//Scheme assign
                                            {
                                                schemeNo++;//SchemeNo Itr Count
                                                ApplyFixedRateSchemeBasedOnProType(data, xeSchemeNo, schemeNo, Convert.ToInt32(LandevelEnums.SchemeOffersPropertyTypes.Category), configData);
                                            }
                                            else if (data.GetCMDTValue(LandevelEnums.FCols.ProductCategoryId.ToString()).Id.Equals(Convert.ToInt64(xeSchemeNo.Attribute("ProductId").Value)) && ValidationToCheckIsBarcodeWiseSchemes(xeSchemeNo, data)
                                                && Convert.ToInt32(xele.Attribute("SchemeProType").Value).Equals(Convert.ToInt32(LandevelEnums.SchemeOffersPropertyTypes.Brand)))//Scheme assign
                                            {
                                                schemeNo++;//SchemeNo Itr Count
                                                ApplyFixedRateSchemeBasedOnProType(data, xeSchemeNo, schemeNo, Convert.ToInt32(LandevelEnums.SchemeOffersPropertyTypes.Brand), configData);
                                            }
                                            else if (data.GetCMDTValue(LandevelEnums.FCols.ProductManfacturerId.ToString()).Id.Equals(Convert.ToInt64(xeSchemeNo.Attribute("ProductId").Value)) && ValidationToCheckIsBarcodeWiseSchemes(xeSchemeNo, data)
                                                && Convert.ToInt32(xele.Attribute("SchemeProType").Value).Equals(Convert.ToInt32(LandevelEnums.SchemeOffersPropertyTypes.Manufacturer)))//Scheme assign
                                            {
                                                schemeNo++;//SchemeNo Itr Count
                                                ApplyFixedRateSchemeBasedOnProType(data, xeSchemeNo, schemeNo, Convert.ToInt32(LandevelEnums.SchemeOffersPropertyTypes.Manufacturer), configData);
                                            }
                                        }//SchemeNo Element
                                    }//Verify entire bill
                                }//SchemeNo Itr
                            }
                        }
                    }
                    //Products					
                }
                catch
                {
                }
            }
        }

        /// <summary>
        /// Flags rows in the same way as AssignAppliedSchemeVar but with the fixed-rate keys. The
        /// item always gets IsFixedRateProductWiseApply. Related rows get
        /// IsFixedRateCategoryWiseApply, except barcode-wise Category matches, which get
        /// IsFixedRateProductWiseApply.
        /// </summary>
        private void AssignAppliedSchemeVarForFixedRate(int schemeProType, FTransDynamicData item, Boolean isBarcodeWise, System.Collections.ObjectModel.ObservableCollection<FTransDynamicData> _bodyDataSource)
        {
            if (schemeProType == Convert.ToInt32(LandevelEnums.SchemeOffersPropertyTypes.Category))
            {
                if (item._MyDict.ContainsKey("IsFixedRateProductWiseApply")) item.AssignKeyValue("IsFixedRateProductWiseApply", true);
                else item.AddMemberToDict("IsFixedRateProductWiseApply", LandevelEnums.FDataTypes.Boolean.ToString(), true);
                // Rows must match both ProductId and barcode, compared after lower-casing. The
                // ToList is what makes the side-effecting Select run.
                if (isBarcodeWise) _bodyDataSource.Where(x => x.GetCMDTValue(LandevelEnums.FCols.ProductId.ToString()).Id.Equals(item.GetCMDTValue(LandevelEnums.FCols.ProductId.ToString()).Id) && x.GetStringTValue(LandevelEnums.FCols.BarcodeNo.ToString()).ToLower().Equals(item.GetStringTValue(LandevelEnums.FCols.BarcodeNo.ToString()).ToLower())).Select(x => { x.AssignKeyValue("IsFixedRateProductWiseApply", true); return x; }).ToList();
                else _bodyDataSource.Where(x => x.GetCMDTValue(LandevelEnums.FCols.ProductId.ToString()).Id.Equals(item.GetCMDTValue(LandevelEnums.FCols.ProductId.ToString()).Id)).Select(x => { x.AssignKeyValue("IsFixedRateCategoryWiseApply", true); return x; }).ToList();
            }
            else if (schemeProType == Convert.ToInt32(LandevelEnums.SchemeOffersPropertyTypes.Brand))
            {
                if (item._MyDict.ContainsKey("IsFixedRateProductWiseApply")) item.AssignKeyValue("IsFixedRateProductWiseApply", true);
                else item.AddMemberToDict("IsFixedRateProductWiseApply", LandevelEnums.FDataTypes.Boolean.ToString(), true);
                _bodyDataSource.Where(x => x.GetCMDTValue(LandevelEnums.FCols.ProductCategoryId.ToString()).Id.Equals(item.GetCMDTValue(LandevelEnums.FCols.ProductCategoryId.ToString()).Id)).Select(x => { x.AssignKeyValue("IsFixedRateCategoryWiseApply", true); return x; }).ToList();
            }
            else if (schemeProType == Convert.ToInt32(LandevelEnums.SchemeOffersPropertyTypes.Manufacturer))
            {
                if (item._MyDict.ContainsKey("IsFixedRateProductWiseApply")) item.AssignKeyValue("IsFixedRateProductWiseApply", true);
                else item.AddMemberToDict("IsFixedRateProductWiseApply", LandevelEnums.FDataTypes.Boolean.ToString(), true);
                _bodyDataSource.Where(x => x.GetCMDTValue(LandevelEnums.FCols.ProductManfacturerId.ToString()).Id.Equals(item.GetCMDTValue(LandevelEnums.FCols.ProductManfacturerId.ToString()).Id)).Select(x => { x.AssignKeyValue("IsFixedRateCategoryWiseApply", true); return x; }).ToList();
            }
        }

        /// <summary>
        /// Applies one scheme line, not a whole group, to the grid rows it covers, reading its
        /// values from the line's attributes.
        /// </summary>
        private void ApplyFixedRateSchemeBasedOnProType(FTransDynamicData data, XElement xele, int schemeNo, int schemeProType, FTransFeaturesData configData)
        {
            Decimal FromValue, ToValue;
            Boolean isBarcode = false;
            String barcodeNo = String.Empty;
            FromValue = ToValue = 0;
            Decimal fixedRateVal, discountVal, discPerctgeVal;
            fixedRateVal = discountVal = discPerctgeVal = 0;
            // The rows come from the Product_TransBarcodeAssign grid and are fetched again on each
            // call, so every scheme line works on the collection as it currently stands.
            BFD designerData = new TalleTor.LandevelDesigner.LandevelDesignerHelper().GetBFD(FTabs.Product_TransBarcodeAssign.ToString(), configData);
            ObservableCollection<FTransDynamicData> _bodyDataSource = _dexHelp.GetBodyDataSource(designerData);

            // Only the exact string 1 marks the line as barcode-wise; in that case its EANCode, if
            // present, becomes the barcode handed to ValidBarcodeOrProduct.
            if (xele.Attribute("IsBarcodeWise") != null && xele.Attribute("IsBarcodeWise").Value == "1")
            {
                isBarcode = true;
                if (xele.Attribute("EANCode") != null) barcodeNo = xele.Attribute("EANCode").Value;
            }
            // Missing From or To values stay zero, but the caller only passes lines that carry
            // both.
            if (xele.Attribute("FromValue") != null) FromValue = Convert.ToDecimal(xele.Attribute("FromValue").Value);
            if (xele.Attribute("ToValue") != null) ToValue = Convert.ToDecimal(xele.Attribute("ToValue").Value);

            if (xele.Attribute("FixedRate") != null) fixedRateVal = Convert.ToDecimal(xele.Attribute("FixedRate").Value);
            if (xele.Attribute("DiscPercentage") != null) discPerctgeVal = Convert.ToDecimal(xele.Attribute("DiscPercentage").Value);
            if (xele.Attribute("Discount") != null) discountVal = Convert.ToDecimal(xele.Attribute("Discount").Value);
            List<FTransDynamicData> filteredData = new List<FTransDynamicData>();
            // dupCheck sets how wide Brand and Manufacturer matching goes. A value of 1 takes
            // every row with the group id; 2 also requires the row's ProductId to equal the
            // incoming row's. Any other value leaves filteredData as the empty list, so nothing is
            // applied.
            Int32 dupCheck = IsProductExistInList(xele, data.GetCMDTValue(LandevelEnums.FCols.ProductId.ToString()).Id);
            // For Category the line's ProductId is compared with each row's ProductId, and
            // dupCheck plays no part.
            if (schemeProType == Convert.ToInt32(LandevelEnums.SchemeOffersPropertyTypes.Category)) filteredData = _bodyDataSource?.Where(x => x.GetCMDTValue(LandevelEnums.FCols.ProductId.ToString()).Id.Equals(Convert.ToInt64(xele.Attribute("ProductId").Value))).ToList();
            else if (schemeProType == Convert.ToInt32(LandevelEnums.SchemeOffersPropertyTypes.Brand))
            {
                if (dupCheck == 1) filteredData = _bodyDataSource?.Where(x => x.GetCMDTValue(LandevelEnums.FCols.ProductCategoryId.ToString()).Id.Equals(Convert.ToInt64(xele.Attribute("ProductId").Value))).ToList();
                else if (dupCheck == 2) filteredData = _bodyDataSource?.Where(x => x.GetCMDTValue(LandevelEnums.FCols.ProductCategoryId.ToString()).Id.Equals(Convert.ToInt64(xele.Attribute("ProductId").Value))
                           && x.GetCMDTValue(LandevelEnums.FCols.ProductId.ToString()).Id.Equals(data.GetCMDTValue(LandevelEnums.FCols.ProductId.ToString()).Id)).ToList();
            }
            else if (schemeProType == Convert.ToInt32(LandevelEnums.SchemeOffersPropertyTypes.Manufacturer))
            {
                if (dupCheck == 1) filteredData = _bodyDataSource?.Where(x => x.GetCMDTValue(LandevelEnums.FCols.ProductManfacturerId.ToString()).Id.Equals(Convert.ToInt64(xele.Attribute("ProductId").Value))).ToList();
                else if (dupCheck == 2) filteredData = _bodyDataSource?.Where(x => x.GetCMDTValue(LandevelEnums.FCols.ProductManfacturerId.ToString()).Id.Equals(Convert.ToInt64(xele.Attribute("ProductId").Value))
                           && x.GetCMDTValue(LandevelEnums.FCols.ProductId.ToString()).Id.Equals(data.GetCMDTValue(LandevelEnums.FCols.ProductId.ToString()).Id)).ToList();
            }
            // The gross-amount range is inclusive at both ends. With FromValue 100 and ToValue
            // 500, rows grossing 100, 250 or 500 qualify and 501 does not.
            filteredData = filteredData?.Where(x => x.GetDecimalTValue(LandevelEnums.FCols.GrossAmount.ToString()) >= FromValue && x.GetDecimalTValue(LandevelEnums.FCols.GrossAmount.ToString()) <= ToValue).ToList();
            foreach (FTransDynamicData item in filteredData)
            {
                // A row that passes ValidBarcodeOrProduct is flagged first and then priced.
                if (ValidBarcodeOrProduct(isBarcode, xele, item, barcodeNo, schemeProType))
                {
                    AssignAppliedSchemeVarForFixedRate(schemeProType, item, isBarcode, _bodyDataSource);
                    Decimal calculatedFixedRate = 0;
                    Decimal calculatedDiscPercntg = 0;
                    // Only the first positive value is used, in the order FixedRate, Discount,
                    // DiscPercentage. With FixedRate the per-row figure is gross minus the fixed
                    // rate, so gross 120 and rate 100 give 20.
                    if (fixedRateVal > 0) calculatedFixedRate = item.GetDecimalTValue(LandevelEnums.FCols.GrossAmount.ToString()) - fixedRateVal;
                    else if (discountVal > 0) calculatedFixedRate = discountVal;
                    else if (discPerctgeVal > 0) calculatedDiscPercntg = discPerctgeVal;
                    // The amount is scaled by quantity: 20 with quantity 3 stores 60 in
                    // FixedRateGPD, and a flat Discount of 5 with quantity 4 stores 20. If gross
                    // does not exceed the fixed rate, the difference is zero or negative. Nothing
                    // is then written, and DiscPercentage is not tried.
                    if (calculatedFixedRate > 0)
                    {
                        item.AssignKeyValue(LandevelEnums.FCols.FixedRateGPD.ToString(), item.GetDecimalTValue(LandevelEnums.FCols.Quantity.ToString()) * calculatedFixedRate);
                    }
                    else if (calculatedDiscPercntg > 0)
                    {
                        // A percentage is stored as given in FixedDPPD, without multiplying by
                        // quantity.
                        item.AssignKeyValue(LandevelEnums.FCols.FixedDPPD.ToString(), calculatedDiscPercntg);
                    }
                }
                else if (schemeNo <= 1)
                {
                    // A row failing the barcode or product check has FixedRateGPD cleared only for
                    // the first matching line of a group. For later lines (schemeNo 2 and up) the
                    // row is left alone, so an amount set by an earlier line of that group is
                    // kept.
                    item.AssignKeyValue(LandevelEnums.FCols.FixedRateGPD.ToString(), 0m);
                }
            }
        }

        #endregion

        /// <summary>
        /// Returns the grandchildren of SchemeXEle as one list. Those without SchemeProType come
        /// first in document order, followed by those with it in ascending numeric order.
        /// </summary>
        public List<XElement> GetFinalList(XElement SchemeXEle)
        {
            List<XElement> finList = new List<XElement>();
            List<XElement> allXE = SchemeXEle.Elements().Elements().ToList();
            if (allXE != null && allXE.Count > 0)
            {
                // Convert.ToDecimal throws on a non-numeric SchemeProType, and the exception is
                // not caught here.
                List<XElement> itemBasedOrderBy = allXE.Where(x => x.Attribute("SchemeProType") != null).OrderBy(x => Convert.ToDecimal(x.Attribute("SchemeProType").Value)).ToList();
                List<XElement> allElements = allXE.Where(x => x.Attribute("SchemeProType") == null).ToList();
                // Both branches produce the same order, and input with no grandchildren returns an
                // empty list.
                if (allElements != null && allElements.Count > 0)
                {
                    foreach (XElement item in allElements) finList.Add(item);
                    foreach (XElement item in itemBasedOrderBy) finList.Add(item);
                }
                else
                {
                    foreach (XElement item in itemBasedOrderBy) finList.Add(item);
                }
            }
            return finList;
        }
    }
}
