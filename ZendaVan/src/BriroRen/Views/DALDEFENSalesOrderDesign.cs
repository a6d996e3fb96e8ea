/*
 * Builds the pending-list setup for a sales order screen from its header and body column
 * definitions. Functionality adds a transaction-level pending, matched by branch and party and
 * tracking payments, then an item-level pending, matched by branch, party and product and tracking
 * quantity. Each pending is bound to a column address, and the struct keeps no state between
 * calls.
 */
namespace ZendaVan.BriroRen.Views
{
    using System;
    using System.Collections.Generic;
    using System.Linq;
    
    using TalleTor;
    using GarlaRex;
    using GarlaRex.Helpers;
    using System.Data.SqlClient;
    using ZendaVan.BriroRen.Helpers;

    public struct DALDEFENSalesOrderDesign
    {
        public DALDEFENSalesOrderDesign(object obj)
        {
        }
        /// <summary>
        /// Hands back the same configData it receives, unchanged.
        /// </summary>
        public TransFeaturesData GetSystemDefinedColumns(TransFeaturesData configData)
        {
            return configData;
        }
        public List<ScreenLevelFunctionalityData> Functionality(TransFeaturesData configData)
        {
            List<ScreenLevelFunctionalityData> screenFunctionList = new List<ScreenLevelFunctionalityData>();
            // Pendings List For Transaction
            if (configData.TransHeaderColsList.Count() > 0)
            {
                // The header pending is bound to the address of the first header column, so it is
                // added only when at least one header column exists.
                ScreenLevelFunctionalityData pendList = new ScreenLevelFunctionalityData((object)0);
                TransPendingsData pending = new TransPendingsData(0);
                pending.PendingBranch = FColumnNames.Branch.ToString();
                pending.PendingBase = FColumnNames.Party.ToString();
                pending.Condition = FConditions.Equal.ToString();
                // Condition and ConditionValue are set only on the header pending; the item
                // pending leaves both unset.
                pending.ConditionValue = "0";
                pending.PendingValue = FColumnNames.Payments.ToString();
                pending.PendingType = Convert.ToInt32(TalleTor.LandevelEnums.PendingType.SalesQuotation_Transactions);
                pendList.address = configData.TransHeaderColsList[0].address;
                pendList._screenLevelPendingsList.Add(pending);
                screenFunctionList.Add(pendList);
            }
            // Pendings list for Transaction Item
            TransBodyFeaturesData[] itemPendList = configData.TransBodyColsList.Where(x => x.address.Equals(FTabs.B1.ToString())).ToArray();
            // Only body columns on tab B1 count, and the first one's address is used. With no such
            // column, no item pending is added.
            if (itemPendList != null && itemPendList.Count() > 0)
            {
                ScreenLevelFunctionalityData itemPendings = new ScreenLevelFunctionalityData((object)0);
                TransPendingsData pendingItem = new TransPendingsData(0);
                pendingItem.PendingBranch = FColumnNames.Branch.ToString();
                pendingItem.PendingBase = FColumnNames.Party.ToString();
                pendingItem.PendingItem = FColumnNames.Product.ToString();
                pendingItem.PendingValue = FColumnNames.Qty.ToString();
                pendingItem.PendingType = Convert.ToInt32(TalleTor.LandevelEnums.PendingType.SalesQuotation_Items);
                itemPendings.address = itemPendList[0].address;
                itemPendings._screenLevelPendingsList.Add(pendingItem);
                screenFunctionList.Add(itemPendings);
            }
            // The result holds zero, one or two entries, with the header entry ahead of the item
            // entry.
            return screenFunctionList;
        }
    }
}
