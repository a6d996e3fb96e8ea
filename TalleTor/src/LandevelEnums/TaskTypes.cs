/*
 * Kinds of task measure, each with display text. Numbering starts at 1, so zero matches no member.
 */
using System.ComponentModel;

namespace TalleTor.LandevelEnums
{  
    public enum TaskTypes
    {
        [Description("Sales Value")]
        SalesValue=1,
        /// <summary>
        /// Later members take implicit values counting up from 1, so SalesQuantity is 2 and Manual
        /// is 10. Inserting a member renumbers the rest.
        /// </summary>
        [Description("Sales Quantity")]
        SalesQuantity,
        [Description("Number Of Customers")]
        NumberOfCustomers,
        [Description("Average Sales Per Invoice")]
        AverageSalesPerInvoice,
        [Description("Collection Vs Sales")]
        CollectionVsSales,
        [Description("Outstanding Vs Sales")]
        OutstandingVsSales,
        [Description("Average Score Per Shop")]
        AverageScorePerShop,
        [Description("Number Of Shop Visits")]
        NumberOfShopVisits,
        [Description("Shop Performace")]
        ShopPerformace,
        [Description("Manual")]
        Manual
                
    }
}
