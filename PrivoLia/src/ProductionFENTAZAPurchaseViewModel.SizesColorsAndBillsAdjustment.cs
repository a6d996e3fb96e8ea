/*
 * Loads the size sets, sizes and colours tied to a product, and automatically spreads a purchase's
 * bill value over the party's pending bills. Each lookup builds an XML filter and passes it, with
 * a transaction type name, to a stored procedure through a data helper. It then parses the
 * returned XML into items, and a null or empty result gives an empty list. The auto adjustment
 * fetches pending sundry-creditor bills into the shared _billsAdjustmentsDataSource field, fills
 * in each bill's Adjustments, and then refreshes the summary.
 */
using TalleTor.Constants;
using TalleTor.FusilEnums;
using TalleTor.Helpers;
using System;
using System.Collections.Generic;
using System.Xml.Linq;
using System.Collections.ObjectModel;
using System.Windows.Threading;

namespace PrivoLia
{
    public partial class ProductionFENTAZAPurchaseViewModel
    {
        /// <summary>
        /// Only result rows that carry a SizeSetId attribute are used. Each SizeSetId value is
        /// handed to lh.GetCommonMstData, and whatever that returns is added in row order.
        /// </summary>
        public List<CommonMstData> GetSizeSetListBasedOnProductId(long productId)
        {
            List<CommonMstData> sizeSetList = new List<CommonMstData>();
            XElement productsData = new XElement("ProductsData",
               new XAttribute("ProductId", productId),
               new XAttribute("TypeId", Convert.ToInt32(MstTypeId.Product)));
            DataConnHelper connHelper = new DataConnHelper();
            string result = connHelper.GetResultFromDataBase(SPName.uspProductsDataFetch.ToString(), productsData, TransType.SizeSetsListBasedOnProductSelecting.ToString());
            if (!string.IsNullOrEmpty(result))
            {
                XElement resultElement = XElement.Parse(result);
                foreach (XElement itemData in resultElement.Elements())
                {
                    if (itemData.Attribute("SizeSetId") != null)
                    {
                        CommonMstData sizeSetData = new CommonMstData();
                        sizeSetData = lh.GetCommonMstData(itemData.Attribute("SizeSetId").Value);
                        sizeSetList.Add(sizeSetData);
                    }
                }
            }
            return sizeSetList;
        }
        /// <summary>
        /// Only sizeSet.Id goes into the filter, so sizeSet must not be null. Every returned row
        /// must have SizeId and SizeName attributes, or Attribute(...).Value throws
        /// NullReferenceException. SizeId must also parse as a 64-bit integer.
        /// </summary>
        public List<CommonMstData> GetSizesListBasedOnSizeSetId(CommonMstData sizeSet)
        {
            List<CommonMstData> itemSizesList = new List<CommonMstData>();
            XElement xmle = new XElement("MstData",
                new XAttribute("SizeSetId", sizeSet.Id));
            DataConnHelper dConnHelper = new DataConnHelper();
            string result = dConnHelper.GetResultFromDataBase(SPName.uspMstDataFetch.ToString(), xmle, TransType.ActiveSizesListBasedOnSizeSetId.ToString());
            if (!string.IsNullOrEmpty(result))
            {
                XElement vxmle = XElement.Parse(result);
                foreach (XElement xle in vxmle.Elements())
                {
                    CommonMstData itemSizeData = new CommonMstData();
                    itemSizeData.Id = Convert.ToInt64(xle.Attribute("SizeId").Value);
                    itemSizeData.Name = xle.Attribute("SizeName").Value;
                    itemSizesList.Add(itemSizeData);
                }
            }
            return itemSizesList;
        }
        /// <summary>
        /// This follows the size-set lookup, but asks for the ActiveColorsListBasedOnProductId
        /// transaction and keeps only rows that have a ColorId attribute.
        /// </summary>
        public List<CommonMstData> GetColorsListBasedOnProductId(long productId)
        {
            List<CommonMstData> colorLst = new List<CommonMstData>();
            XElement productsData = new XElement("ProductsData",
               new XAttribute("ProductId", productId),
               new XAttribute("TypeId", Convert.ToInt32(MstTypeId.Product)));
            DataConnHelper connHelper = new DataConnHelper();
            string result = connHelper.GetResultFromDataBase(SPName.uspProductsDataFetch.ToString(), productsData, TransType.ActiveColorsListBasedOnProductId.ToString());
            if (!string.IsNullOrEmpty(result))
            {
                XElement resultElement = XElement.Parse(result);
                foreach (XElement itemData in resultElement.Elements())
                {
                    if (itemData.Attribute("ColorId") != null)
                    {
                        CommonMstData colorData = new CommonMstData();
                        colorData = lh.GetCommonMstData(itemData.Attribute("ColorId").Value);
                        colorLst.Add(colorData);
                    }
                }
            }
            return colorLst;
        }
        /// <summary>
        /// Branch, Party and Currency must all have positive ids. If any is zero or negative,
        /// nothing runs and the existing data source and adjustments stay as they were.
        /// </summary>
        public void AutoBillsAdjustmentProcessWhenAutoSalesBAEnabled()
        {
            //Get the data sources based on the provided Branch, Party, Currency
            if (_headerData.Branch.Id > 0 && _headerData.Party.Id > 0 && _headerData.Currency.Id > 0)
            {
                XElement filterXEle = new XElement("Pendings",
                          new XElement("PendingsData", new XAttribute("BranchId", _headerData.Branch.Id),
                                                       new XAttribute("AccountId", _headerData.Party.Id),
                                                       new XAttribute("PendingTypeId", Convert.ToInt32(PendingType.Sundry_Creditors)),
                                                       new XAttribute("CurrencyId", _headerData.Currency.Id)));
                _billsAdjustmentsDataSource = GetBillsAdjustmentsDataList(filterXEle);
                // The whole bill amount is Balance plus what is already Adjusted, so a new run
                // redistributes everything. For example, Balance 40 and Adjusted 110 give 150 to
                // allocate.
                decimal billValue = _footerData.Balance + _footerData.Adjusted;
                GetAutoBillSAdjustmentDataSource(billValue);
                UpdateBillsAdjustmentsSummary();
            }
        }
        /// <summary>
        /// Allocates billValue greedily in the order the pending bills were returned. Each bill
        /// takes the smaller of its Balance and what is left. For example, 150 over balances 100,
        /// 80 and 30 gives adjustments of 100, 50 and 0.
        /// </summary>
        private void GetAutoBillSAdjustmentDataSource(decimal billValue)
        {
            foreach (BillsAdjustmentsData adjustmentsData in _billsAdjustmentsDataSource)
            {
                if (billValue > 0)
                {
                    decimal ruleOffValue = adjustmentsData.Balance;
                    // When the remainder is larger than the bill's balance, the balance is cleared
                    // in full and the loop carries the rest forward.
                    if (billValue > ruleOffValue)
                    {
                        billValue -= ruleOffValue;
                        adjustmentsData.Adjustments = ruleOffValue;
                    }
                    else
                    {
                        // If the remainder equals or is below the balance, it is all used, so
                        // billValue becomes 0. Every later bill then falls into the zero branch.
                        if (billValue == ruleOffValue)
                        {
                            adjustmentsData.Adjustments = ruleOffValue;
                        }
                        else
                        {
                            adjustmentsData.Adjustments = billValue;
                        }
                        billValue -= adjustmentsData.Adjustments;
                    }
                }
                else
                {
                    // Once the value is used up, the remaining bills are set to 0 explicitly. This
                    // also clears adjustments left over from an earlier run.
                    adjustmentsData.Adjustments = 0;
                }
            }
        }
        /// <summary>
        /// A null filter gives an empty collection and no database call. The result is an
        /// ObservableCollection, which raises change notifications when items are added.
        /// </summary>
        private ObservableCollection<BillsAdjustmentsData> GetBillsAdjustmentsDataList(XElement filterXEle)
        {
            ObservableCollection<BillsAdjustmentsData> adjustmentsDataLst = new ObservableCollection<BillsAdjustmentsData>();
            if (filterXEle != null)
            {
                string results = dch.GetResultFromDataBase(SPName.uspGetAccountPendings.ToString(), filterXEle, TransType.AccountwisePendingsFetchingForBillsAdjustments.ToString());
                if (!string.IsNullOrEmpty(results))
                {
                    //Parsing string to xml element 
                    XElement purXMLEle = XElement.Parse(results);
                    foreach (XElement pele in purXMLEle.Elements())
                    {
                        BillsAdjustmentsData adjustData = GetBillsAdjustmentsData(pele);
                        // Bills whose pending balance is exactly zero are dropped. Every other
                        // balance, including a negative one, is kept and takes part in the
                        // allocation.
                        if (adjustData.Balance != 0)
                        {
                            adjustmentsDataLst.Add(adjustData);
                        }
                    }
                }
            }
            return adjustmentsDataLst;
        }
        /// <summary>
        /// PendingId, Date, VoucherNo, AgainstTransId, PendingRaised and PendingBalance are
        /// required, and a missing one throws NullReferenceException. RefBillNo and RefBillDate are
        /// optional and keep their defaults when absent.
        /// </summary>
        private BillsAdjustmentsData GetBillsAdjustmentsData(XElement xele)
        {
            BillsAdjustmentsData billsAdjustmentsData = new BillsAdjustmentsData(new BillsAdjustmentsViewModel());
            billsAdjustmentsData.PendingId = Convert.ToInt64(xele.Attribute("PendingId").Value);
            billsAdjustmentsData.Date = xele.Attribute("Date").Value;
            billsAdjustmentsData.VoucherNo = xele.Attribute("VoucherNo").Value;
            if (xele.Attribute("RefBillNo") != null) billsAdjustmentsData.RefBillNo = xele.Attribute("RefBillNo").Value;
            if (xele.Attribute("RefBillDate") != null) billsAdjustmentsData.RefBillDate = xele.Attribute("RefBillDate").Value;
            billsAdjustmentsData.AgainstTransId = Convert.ToInt64(xele.Attribute("AgainstTransId").Value);
            billsAdjustmentsData.PendingRaised = Convert.ToDecimal(xele.Attribute("PendingRaised").Value);
            // Balance comes from the PendingBalance attribute. The allocation compares and reduces
            // against this value. Convert.ToDecimal parses it with the current culture.
            billsAdjustmentsData.Balance = Convert.ToDecimal(xele.Attribute("PendingBalance").Value);
            return billsAdjustmentsData;
        }
    }
}
