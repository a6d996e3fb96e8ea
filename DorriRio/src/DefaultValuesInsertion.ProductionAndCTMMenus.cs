/*
 * Builds the row lists for SQL VALUES clauses as plain text, seeding a menu tree for three
 * modules: a general 'Production' module, a 'Production FENTAZA' variant and a module captioned
 * 'CTM'. Each method joins constant tuples with Environment.NewLine and returns the result without
 * reading or writing any field, so the methods share no state and can be called in any order or
 * repeatedly. Every tuple has nine values, and the fourth value of each row names another row's
 * id, which links the rows into parent and child levels. Each returned string ends with a comma,
 * so it is a fragment meant to sit inside a longer list, not a complete clause.
 */
using System;
using System.Linq;
using System.Net.Http;
using System.Net.Http.Headers;
using Newtonsoft.Json;

namespace DorriRio
{
    public partial class DefaultValuesInsertion
    {

        /// <summary>
        /// Returns the rows for the general 'Production' module. There are three top rows: 155
        /// (fourth value 1), 255 (fourth value 2) and 370 (fourth value 3). Rows 257 to 264 are
        /// groups under 255, rows 371 to 379 are report groups under 370, and 1690 'Grades' is the
        /// single entry under 155. For example, 2401 'Production Order' reaches the top by way of
        /// 259 and then 255, and its report counterpart 5686 reaches the top by way of 373 and then
        /// 370.
        /// </summary>
        string GetProductionMenu()
        {
            // The values in each tuple are, by position: the id; the caption; a number that is 0
            // on grouping rows and otherwise equals the fourth value of the row's top ancestor (1
            // for 1690, 2 for entries 2351 to 2454, 3 for reports 5630 to 5869); the parent id;
            // the module caption; a group caption; an empty string; 0; and a flag that is 1 only
            // on 2401, 5686, 5694 and 5697. Captions are wrapped in single quotes, so a new
            // caption containing an apostrophe must double it or the text stops parsing. The ids
            // are not in order, but each parent row comes before its children.
            string fsInsertValues = " (155,'Production',0,1,'Production','Production','',0,0)," + System.Environment.NewLine +
                           " (255,'Production',0,2,'Production','Production','',0,0)," + System.Environment.NewLine +
                           " (370,'Production',0,3,'Production','Production','',0,0)," + System.Environment.NewLine +
                           " (257,'Inventory',0,255,'Production','Production','',0,0),"+ System.Environment.NewLine + 
                           " (258,'Purchase',0,255,'Production','Production','',0,0)," + System.Environment.NewLine +
                           " (259,'Production',0,255,'Production','Production','',0,0)," + System.Environment.NewLine +
                           " (260,'Sales',0,255,'Production','Production','',0,0)," + System.Environment.NewLine +
                           " (261,'Taxes',0,255,'Production','Production','',0,0), " + System.Environment.NewLine +
                           " (262,'Jobwork In',0,255,'Production','Production','',0,0), " + System.Environment.NewLine +
                           " (264,'Deliveries',0,255,'Production','Production','',0,0), " + System.Environment.NewLine +
                           " (263,'Jobwork Out',0,255,'Production','Production','',0,0), " + System.Environment.NewLine +
                           " (371,'Inventory',0,370,'Production','Production','',0,0)," + System.Environment.NewLine +
                           " (372,'Purchase',0,370,'Production','Production','',0,0)," + System.Environment.NewLine +
                           " (373,'Production',0,370,'Production','Production','',0,0)," + System.Environment.NewLine +
                           " (374,'Sales',0,370,'Production','Production','',0,0)," + System.Environment.NewLine +
                           " (376,'Jobwork In',0,370,'Production','Production','',0,0), " + System.Environment.NewLine +
                           " (377,'Jobwork Out',0,370,'Production','Production','',0,0), " + System.Environment.NewLine +
                           " (379,'Deliveries',0,370,'Production','Production','',0,0), " + System.Environment.NewLine +
                           " (1690,'Grades',1,155,'Production','Production','',0,0), " + System.Environment.NewLine +
                           " (2351,'Opening Stock',2,257,'Production','Inventory','',0,0)," + System.Environment.NewLine +
                           " (2352,'Excess',2,257,'Production','Inventory','',0,0)," + System.Environment.NewLine +
                           " (2353,'Shortages',2,257,'Production','Inventory','',0,0)," + System.Environment.NewLine +
                           " (2354,'Internal Consumption',2,257,'Production','Inventory','',0,0), " + System.Environment.NewLine +
                           " (2355,'Stock Transfers',2,257,'Production','Inventory','',0,0), " + System.Environment.NewLine +
                           " (2356,'Stock Transfer To Branch',2,257,'Production','Inventory','',0,0), " + System.Environment.NewLine +
                           " (2357,'Stock Received From Branch',2,257,'Production','Inventory','',0,0), " + System.Environment.NewLine +
                           " (2415,'Stock Adjustments',2,257,'Production','Inventory','',0,0), " + System.Environment.NewLine +
                           " (2358,'Proforma Purchases',2,258,'Production','Purchase','',0,0)," + System.Environment.NewLine +
                           "(2360,'Purchase Enquiry',2,258,'Production','Purchase','',0,0)," + System.Environment.NewLine +
                           "(2361,'Purchase Quotations',2,258,'Production','Purchase','',0,0)," + System.Environment.NewLine +
                           "(2362,'Compare Quotations',2,258,'Production','Purchase','',0,0)," + System.Environment.NewLine +
                           "(2370,'Purchase Enquiry Cancellation',2,258,'Production','Purchase','',0,0)," + System.Environment.NewLine +
                           "(2371,'Purchase Quotations Cancellation',2,258,'Production','Purchase','',0,0)," + System.Environment.NewLine +
                           "(2372,'Purchase Order Cancellation',2,258,'Production','Purchase','',0,0)," + System.Environment.NewLine +
                           " (2364,'Purchase Orders',2,258,'Production','Purchase','',0,0)," + System.Environment.NewLine +
                           " (2366,'Material Receipts',2,258,'Production','Purchase','',0,0)," + System.Environment.NewLine +
                           " (2368,'Purchase Vouchers',2,258,'Production','Purchase','',0,0)," + System.Environment.NewLine +
                           " (2369,'Additional Disc And Purchases',2,258,'Production','Purchase','',0,0)," + System.Environment.NewLine +
                           " (2374,'Material Returns',2,258,'Production','Purchase','',0,0)," + System.Environment.NewLine +
                           " (2376,'Purchase Returns',2,258,'Production','Purchase','',0,0)," + System.Environment.NewLine +
                           " (2377,'Additional Discounts Receipts',2,258,'Production','Purchase','',0,0), " + System.Environment.NewLine +
                           " (2378,'Opening Balance For Exces CG',2,258,'Production','Purchase','',0,0), " + System.Environment.NewLine +
                           " (2380,'Opening Balances Mould Wise',2,258,'Production','Purchase','',0,0), " + System.Environment.NewLine +
                           " (2400,'Production Planning',2,259,'Production','Production','',0,0), " + System.Environment.NewLine +
                           " (2401,'Production Order',2,259,'Production','Production','',0,1), " + System.Environment.NewLine +
                           " (2402,'Material Indent',2,259,'Production','Production','',0,0), " + System.Environment.NewLine +
                           " (2404,'Material Issues To Production',2,259,'Production','Production','',0,0), " + System.Environment.NewLine +
                           " (2405,'Material Receipts From Production',2,259,'Production','Production','',0,0), " + System.Environment.NewLine +
                           " (2407,'Close Production Order',2,259,'Production','Production','',0,0), " + System.Environment.NewLine +
                           " (2408,'Close Material Indent',2,259,'Production','Production','',0,0), " + System.Environment.NewLine +
                           " (2410,'Assign Standard Rates To Inventory',2,259,'Production','Production','',0,0), " + System.Environment.NewLine +
                           " (2412,'Assign Standard Rates to Finished Goods',2,259,'Production','Production','',0,0), " + System.Environment.NewLine +
                           " (2414, 'Machine BreakDown Register',2,259,'Production','Production','',0,0), " + System.Environment.NewLine +
                           " (2383,'Proforma Sales',2,260,'Production','Sales','',0,0)," + System.Environment.NewLine +
                           " (2385,'Sales Orders',2,260,'Production','Sales','',0,0)," + System.Environment.NewLine +
                           " (2387,'Deliveries',2,260,'Production','Sales','',0,0)," + System.Environment.NewLine +
                           " (2389,'Sales Invoices',2,260,'Production','Sales','',0,0)," + System.Environment.NewLine +
                           " (2391,'Sales Orders Cancellation',2,260,'Production','Sales','',0,0)," + System.Environment.NewLine +
                           " (2393,'Delivery Returns',2,260,'Production','Sales','',0,0)," + System.Environment.NewLine +
                           " (2395,'Sales Returns',2,260,'Production','Sales','',0,0)," + System.Environment.NewLine +
                           " (2397,'Captive Invoices',2,260,'Production','Sales','',0,0)," + System.Environment.NewLine +
                           " (2420,'Tax Payments',2,261,'Production','Taxes','',0,0), " + System.Environment.NewLine +
                           " (2421,'Tax Adjustments',2,261,'Production','Taxes','',0,0), " + System.Environment.NewLine +
                           " (2422,'C Form Receipts',2,261,'Production','Taxes','',0,0), " + System.Environment.NewLine +
                           " (2423,'C Form Issues',2,261,'Production','Taxes','',0,0), " + System.Environment.NewLine +
                           " (2430,'Material Return From JW',2,263,'Production','Jobwork Out','',0,0), " + System.Environment.NewLine +
                           " (2438,'Material Return To JW',2,262,'Production','Jobwork In','',0,0), " + System.Environment.NewLine +
                           " (2447,'F Form Receipts',2,261,'Production','Taxes','',0,0), " + System.Environment.NewLine +
                           " (2448,'F Form Isuues',2,261,'Production','Taxes','',0,0), " + System.Environment.NewLine +
                           " (2449,'Service Tax Payments',2,261,'Production','Taxes','',0,0), " + System.Environment.NewLine +
                           " (2425,'Jobwork Planning',2,263,'Production','Jobwork Out','',0,0), " + System.Environment.NewLine +
                           " (2426,'Material Issues to Jobwork',2,263,'Production','Jobwork Out','',0,0), " + System.Environment.NewLine +
                           " (2427,'Material Receipts from Jobwork',2,263,'Production','Jobwork Out','',0,0),   " + System.Environment.NewLine +
                           " (2428,'Invoice Against Jobwork',2,263,'Production','Jobwork Out','',0,0), " + System.Environment.NewLine +
                           " (2429,'Close Jobwork Order',2,263,'Production','Jobwork Out','',0,0), " + System.Environment.NewLine +
                           " (2432,'Jobwork Planning In',2,262,'Production','Jobwork In','',0,0), " + System.Environment.NewLine +
                           " (2434,'RM Received For JW In',2,262,'Production','Jobwork In','',0,0), " + System.Environment.NewLine +
                           " (2436,'MI To Production For JW In',2,262,'Production','Jobwork In','',0,0), " + System.Environment.NewLine +
                           " (2437,'MR From Production For JW In',2,262,'Production','Jobwork In','',0,0), " + System.Environment.NewLine +
                           " (2439,'Delivery Note JW In',2,262,'Production','Jobwork In','',0,0), " + System.Environment.NewLine +
                           " (2441,'Invoice For JW In',2,262,'Production','Jobwork In','',0,0), " + System.Environment.NewLine +
                           " (2443,'Close Jobwork Planning In',2,262,'Production','Jobwork In','',0,0), " + System.Environment.NewLine +
                           " (2452,'Deliveries',2,264,'Production','Deliveries','',0,0), " + System.Environment.NewLine +
                           " (2454,'Goods Returned Againest Delivery',2,264,'Production','Deliveries','',0,0), " + System.Environment.NewLine +
                           " (5630,'Opening Stock Tunnage Report',3,371,'Production','Inventory','',0,0), " + System.Environment.NewLine +
                           " (5631,'Opening Stock Report',3,371,'Production','Inventory','',0,0)," + System.Environment.NewLine +
                           " (5632,'Excess Report',3,371,'Production','Inventory','',0,0)," + System.Environment.NewLine +
                           " (5633,'Shortages Report',3,371,'Production','Inventory','',0,0)," + System.Environment.NewLine +
                           " (5634,'Internal Consumption Report',3,371,'Production','Inventory','',0,0), " + System.Environment.NewLine +
                           " (5635,'Stock Transfers Report',3,371,'Production','Inventory','',0,0), " + System.Environment.NewLine +
                           " (5637,'Stock Transfer To Branch Report',3,371,'Production','Inventory','',0,0), " + System.Environment.NewLine +
                           " (5638,'Pending Stock Transfer To Branch Report',3,371,'Production','Inventory','',0,0), " + System.Environment.NewLine +
                           " (5639,'Stock Received From Branch Report',3,371,'Production','Inventory','',0,0), " + System.Environment.NewLine +
                           " (5640,'Stock Adjustments Report',3,371,'Production','Inventory','',0,0), " + System.Environment.NewLine +
                           " (5641,'Proforma Purchases Report',3,372,'Production','Purchase','',0,0)," + System.Environment.NewLine +
                           " (5643,'Purchase Enquiry Report', 3, 372,'Production', 'Purchase','', 0, 0), " + System.Environment.NewLine +
                           " (5645,'Purchase Quotations Report', 3, 372,'Production', 'Purchase','', 0, 0), " + System.Environment.NewLine +
                           " (5647,'Compare Quotations Report', 3, 372,'Production', 'Purchase','', 0, 0), " + System.Environment.NewLine +
                           " (5649,'Purchase Orders Report',3,372,'Production','Purchase','',0,0)," + System.Environment.NewLine +
                           " (5651,'Material Receipts Report',3,372,'Production','Purchase','',0,0)," + System.Environment.NewLine +
                           " (5653,'Purchase Vouchers Report',3,372,'Production','Purchase','',0,0)," + System.Environment.NewLine +
                           " (5655,'Additional Disc And Purchases Report', 3, 372,'Production', 'Purchase','', 0, 0), " + System.Environment.NewLine +
                           " (5656,'Purchase Enquiry Cancellation Report',3,372,'Production','Purchase','',0,0)," + System.Environment.NewLine +
                           " (5657,'Purchase Quotations Cancellation Report', 3, 372,'Production', 'Purchase','', 0, 0), " + System.Environment.NewLine +
                           " (5659,'Purchase Order Cancellation Report', 3, 372,'Production', 'Purchase','', 0, 0), " + System.Environment.NewLine +
                           " (5661,'Material Returns Report',3,372,'Production','Purchase','',0,0)," + System.Environment.NewLine +
                           " (5663,'Purchase Returns Report',3,372,'Production','Purchase','',0,0)," + System.Environment.NewLine +
                           " (5650,'Pending Purchase Orders Report',3,372,'Production','Purchase','',0,0), " + System.Environment.NewLine +
                           " (5652,'Pending Material Receipts Report',3,372,'Production','Purchase','',0,0), " + System.Environment.NewLine +
                           " (5664,'Additional Discount Receipts Report',3,372,'Production','Purchase','',0,0), " + System.Environment.NewLine +
                           " (5665,'Purchase Book',3,372,'Production','Purchase','',0,0), " + System.Environment.NewLine +
                           " (5667,'Capital Good Exice CG Report',3,372,'Production','Purchase','',0,0), " + System.Environment.NewLine +
                           " (5669,'Pending Additional Discount Report',3,372,'Production','Purchase','',0,0), " + System.Environment.NewLine +
                           " (5670,'Proforma Sales Report',3,374,'Production','Sales','',0,0),"+ System.Environment.NewLine +
                           " (5672,'Sales Orders Report',3,374,'Production','Sales','',0,0),"+ System.Environment.NewLine +
                           " (5674,'Deliveries Report',3,374,'Production','Sales','',0,0)," + System.Environment.NewLine +
                           " (5676,'Sales Invoices Report',3,374,'Production','Sales','',0,0)," + System.Environment.NewLine +
                           " (5678,'Sales Orders Cancellation Report',3,374,'Production','Sales','',0,0)," + System.Environment.NewLine +
                           " (5680,'Delivery Returns Report',3,374,'Production','Sales','',0,0)," + System.Environment.NewLine +
                           " (5682,'Sales Returns Report',3,374,'Production','Sales','',0,0)," + System.Environment.NewLine +
                           " (5673,'Pending Sales Orders Report',3,374,'Production','Sales','',0,0), " + System.Environment.NewLine +
                           " (5675,'Pending Deliveries Report',3,374,'Production','Sales','',0,0), " + System.Environment.NewLine +
                           " (5683,'Sales Tunnage Report',3,374,'Production','Sales','',0,0), " + System.Environment.NewLine +
                           " (5684,'Sales Book',3,374,'Production','Sales','',0,0)," + System.Environment.NewLine +
                           " (5685,'Production Planning Report',3,373,'Production','Production','',0,0), " + System.Environment.NewLine +
                           " (5686,'Production Order Report',3,373,'Production','Production','',0,1), " + System.Environment.NewLine +
                           " (5687,'Material Indent Report',3,373,'Production','Production','',0,0), " + System.Environment.NewLine +
                           " (5689,'Material Issues To Production Report',3,373,'Production','Production','',0,0), " + System.Environment.NewLine +
                           " (5690,'Material Receipts From Production Report',3,373,'Production','Production','',0,0), " + System.Environment.NewLine +
                           " (5692,'Close Production Order Report',3,373,'Production','Production','',0,0), " + System.Environment.NewLine +
                           " (5693,'Close Material Indent Report',3,373,'Production','Production','',0,0)," + System.Environment.NewLine +
                           " (5694,'Machine BreakDown Register Report',3,373,'Production','Production','',0,1), " + System.Environment.NewLine +
                           " (5695,'Assign Standard Rates To Inventory Report',3,373,'Production','Production','',0,0), " + System.Environment.NewLine +
                           " (5696,'Assign Standard Rates to Finished Goods Report',3,373,'Production','Production','',0,0), " + System.Environment.NewLine +
                           " (5697,'Pending Production Order Report',3,373,'Production','Production','',0,1), " + System.Environment.NewLine +
                           " (5698,'Pending Material Indents Report',3,373,'Production','Production','',0,0), " + System.Environment.NewLine +
                           " (5699,'Pending Close Production Order Report',3,373,'Production','Production','',0,0), " + System.Environment.NewLine +
                           " (5701,'Power Consumption Report',3,373,'Production','Production','',0,0)," + System.Environment.NewLine +
                           " (5702,'Log Sheet Report',3,373,'Production','Production','',0,0)," + System.Environment.NewLine +
                           " (5704,'Production Tunnage Report',3,373,'Production','Production','',0,0)," + System.Environment.NewLine +
                           " (375,'Tax Reports',0,370,'Production','Production','',0,0), " + System.Environment.NewLine +
                           " (5705,'RG 1 Daily Stock Account Report',3,375,'Production','Production','',0,0), " + System.Environment.NewLine +
                           " (5706,'RG 23 A Part I Report',3,375,'Production','Production','',0,0), " + System.Environment.NewLine +
                           " (5707,'RG 23 A Part II Report',3,375,'Production','Production','',0,0), " + System.Environment.NewLine +
                           " (5708,'RG 23 C Part I Report',3,375,'Production','Production','',0,0), " + System.Environment.NewLine +
                           " (5709,'RG 23 C Part II Report',3,375,'Production','Production','',0,0), " + System.Environment.NewLine +
                           " (5710,'Personal Ledger Account Report',3,375,'Production','Production','',0,0)," + System.Environment.NewLine +
                           " (5711,'Tax Payments Report',3,375,'Production','Production','',0,0), " + System.Environment.NewLine +
                           " (5712,'Tax Adjustments Report',3,375,'Production','Production','',0,0)," + System.Environment.NewLine +
                           " (5713,'Jobwork Annexure IV Report',3,375,'Production','Production','',0,0), " + System.Environment.NewLine +
                           " (5714,'Jobwork Annexure V Report',3,375,'Production','Production','',0,0), " + System.Environment.NewLine +
                           " (5715,'FORM ER1 Report',3,375,'Production','Production','',0,0), " + System.Environment.NewLine +
                           " (5719,'Cost Sheet Comparison',3,371,'Production','Inventory','',0,0), " + System.Environment.NewLine +
                           " (5850,'Service Tax Payments Report',3,375,'Production','Production','',0,0), " + System.Environment.NewLine +
                           " (5851,'C Form Receipts Report',3,375,'Production','Production','',0,0), " + System.Environment.NewLine +
                           " (5852,'Pending C Form Receipts Report',3,375,'Production','Production','',0,0), " + System.Environment.NewLine +
                           " (5853,'C Form Issues Report',3,375,'Production','Production','',0,0), " + System.Environment.NewLine +
                           " (5854,'Pending C Form Issues Report',3,375,'Production','Production','',0,0), " + System.Environment.NewLine +
                           " (5857,'F Form Receipts Report',3,375,'Production','Production','',0,0), " + System.Environment.NewLine +
                           " (5858,'Pending F Form Receipts Report',3,375,'Production','Production','',0,0), " + System.Environment.NewLine +
                           " (5859,'F Form Issues Report',3,375,'Production','Production','',0,0), " + System.Environment.NewLine +
                           " (5860,'Pending F Form Issues Report',3,375,'Production','Production','',0,0), " + System.Environment.NewLine +
                           " (5862,'FORM ER6 Report',3,375,'Production','Production','',0,0), " + System.Environment.NewLine +
                           " (5863,'Opening Balances Mould Wise Report',3,372,'Production','Purchase','',0,0), " + System.Environment.NewLine +
                           " (5865,'Deliveries Report',3,379,'Production','Deliveries','',0,0), " + System.Environment.NewLine +
                           " (5867,'Pending Deliveries Report',3,379,'Production','Deliveries','',0,0), " + System.Environment.NewLine +
                           " (5868,'Pending Balances Mould Wise Report',3,372,'Production','Purchase','',0,0), " + System.Environment.NewLine +
                           " (5869,'Goods Returned Againest Delivery Report',3,379,'Production','Deliveries','',0,0), " + System.Environment.NewLine +
                           " (5720,'Cost Sheet',3,371,'Production','Inventory','',0,0), " + System.Environment.NewLine +
                           " (5721,'Finished Good Costing',3,371,'Production','Inventory','',0,0), " + System.Environment.NewLine +
                           " (5722,'Finished Good Costing Report',3,371,'Production','Inventory','',0,0), " + System.Environment.NewLine +
                           " (5723,'Jobwork Planning Report',3,377,'Production','Jobwork Out','',0,0), " + System.Environment.NewLine +
                           " (5724,'Material Issues to Jobwork Report',3,377,'Production','Jobwork Out','',0,0), " + System.Environment.NewLine +
                           " (5725,'Material Receipts from Jobwork Report',3,377,'Production','Jobwork Out','',0,0),  " + System.Environment.NewLine +
                           " (5726,'Invoice Against Jobwork Report',3,377,'Production','Jobwork Out','',0,0), " + System.Environment.NewLine +
                           " (5727,'Close Jobwork Order Report',3,377,'Production','Jobwork Out','',0,0), " + System.Environment.NewLine +
                           " (5728,'Pending Material Receipts from Jobwork Report',3,377,'Production','Jobwork Out','',0,0), " + System.Environment.NewLine +
                           " (5729,'Material Return From JW Report',3,377,'Production','Jobwork Out','',0,0), " + System.Environment.NewLine +
                           " (5731,'Jobwork Planning In Report',3,376,'Production','Jobwork In','',0,0), " + System.Environment.NewLine +
                           " (5732,'Pending JW Planning In Report',3,376,'Production','Jobwork In','',0,0), " + System.Environment.NewLine +
                           " (5733,'RM Received For JW In Report',3,376,'Production','Jobwork In','',0,0), " + System.Environment.NewLine +
                           " (5734,'MI To Production For JW In Report',3,376,'Production','Jobwork In','',0,0), " + System.Environment.NewLine +
                           " (5735,'MR From Production For JW In Report',3,376,'Production','Jobwork In','',0,0), " + System.Environment.NewLine +
                           " (5736,'Pending MR From Production For JW In Report',3,376,'Production','Jobwork In','',0,0), " + System.Environment.NewLine +
                           " (5737,'Delivery Note JW In Report',3,376,'Production','Jobwork In','',0,0), " + System.Environment.NewLine +
                           " (5738,'Pending Delivery Note JW In Report',3,376,'Production','Jobwork In','',0,0), " + System.Environment.NewLine +
                           " (5739,'Invoice For JW In Report',3,376,'Production','Jobwork In','',0,0), " + System.Environment.NewLine +
                           " (5740,'Pending Invoice For JW In Report',3,376,'Production','Jobwork In','',0,0), " + System.Environment.NewLine +
                           " (5742,'Close Jobwork Planning In Report',3,376,'Production','Jobwork In','',0,0), " + System.Environment.NewLine +
                           " (5746,'FG Cost Sheet Report',3,371,'Production','Inventory','',0,0)," + System.Environment.NewLine +
                           " (5741,'Material Return To JW Report',3,376,'Production','Jobwork In','',0,0), " + System.Environment.NewLine +
                           " (5745,'Daily Stock Statement Report',3,371,'Production','Inventory','',0,0)," + System.Environment.NewLine +
                           " (5748,'MB Reconsilation Report',3,371,'Production','Inventory','',0,0), ";
                           // The returned text ends with a comma and a space after row 5748, with
                           // no newline after it, so it cannot end a VALUES list as it stands:
                           // more tuples must follow or the last comma must be trimmed. Ids must
                           // stay distinct because children find their parent by the first value;
                           // a second row with id 375 would make the parent of 5705 to 5862
                           // ambiguous. For most entries the sixth value repeats the parent's
                           // caption, as 2420 under 261 'Taxes' carries 'Taxes'. The reports under
                           // 375 'Tax Reports' are an exception and carry 'Production'.
                           return fsInsertValues;
                         }

        /// <summary>
        /// Returns the default menu rows for the 'Production FENTAZA' variant, using the same
        /// nine-field layout as GetProductionMenu and ending with the same trailing comma. Its ids
        /// do not overlap the ids in GetProductionMenu or GetCTMMenu, so any mix of these fragments
        /// can go into one insert. New rows must keep that property.
        /// </summary>
        string GetProductionFENTAZAMenu()
        {
            // Follows the same pattern as GetProductionMenu, with two top rows: 275 (fourth value
            // 2) over groups 277 to 280, and 378 (fourth value 3) over report groups 611 to 614.
            // Entries under 277 to 280 carry third value 2 and ids 2292 to 2343, and reports under
            // 611 to 614 carry 3 and ids 5751 to 5807. Every group row has 'Production FENTAZA' as
            // its sixth value, while each entry repeats its parent's caption; for example, 2316
            // sits under 279 'Production' and carries 'Production'. Every ninth value here is 0,
            // and no row plays the level-1 role that 1690 has in GetProductionMenu.
            string fsInsertValues = " (275,'Production FENTAZA',0,2,'Production FENTAZA','Production FENTAZA','',0,0), " + System.Environment.NewLine +
                                " (277,'Inventory',0,275,'Production FENTAZA','Production FENTAZA','',0,0), " + System.Environment.NewLine +
                                " (278,'Purchase',0,275,'Production FENTAZA','Production FENTAZA','',0,0), " + System.Environment.NewLine +
                                " (279,'Production',0,275,'Production FENTAZA','Production FENTAZA','',0,0), " + System.Environment.NewLine +
                                " (280,'Sales',0,275,'Production FENTAZA','Production FENTAZA','',0,0), " + System.Environment.NewLine +
                                " (378,'Production FENTAZA',0,3,'Production FENTAZA','Production FENTAZA','',0,0), " + System.Environment.NewLine +
                                " (611,'Inventory',0,378,'Production FENTAZA','Production FENTAZA','',0,0), " + System.Environment.NewLine +
                                " (612,'Purchase',0,378,'Production FENTAZA','Production FENTAZA','',0,0), " + System.Environment.NewLine +
                                " (613,'Production',0,378,'Production FENTAZA','Production FENTAZA','',0,0), " + System.Environment.NewLine +
                                " (614,'Sales',0,378,'Production FENTAZA','Production FENTAZA','',0,0), " + System.Environment.NewLine +
                                " (2292,'Opening Stock',2,277,'Production FENTAZA','Inventory','',0,0), " + System.Environment.NewLine +
                                " (2293,'Excess',2,277,'Production FENTAZA','Inventory','',0,0), " + System.Environment.NewLine +
                                " (2294,'Shortages',2,277,'Production FENTAZA','Inventory','',0,0), " + System.Environment.NewLine +
                                " (2296,'Stock Transfers',2,277,'Production FENTAZA','Inventory','',0,0), " + System.Environment.NewLine +
                                " (2298,'Stock Transfer To Branch',2,277,'Production FENTAZA','Inventory','',0,0), " + System.Environment.NewLine +
                                " (2299,'Stock Received From Branch',2,277,'Production FENTAZA','Inventory','',0,0), " + System.Environment.NewLine +
                                " (2305,'Material Receipts',2,278,'Production FENTAZA','Purchase','',0,0), " + System.Environment.NewLine +
                                " (2307,'Purchase Vouchers',2,278,'Production FENTAZA','Purchase','',0,0), " + System.Environment.NewLine +
                                " (2310,'Purchase Returns',2,278,'Production FENTAZA','Purchase','',0,0), " + System.Environment.NewLine +
                                " (2316,'Production Planning',2,279,'Production FENTAZA','Production','',0,0), " + System.Environment.NewLine +
                                " (2317,'Multiple Production Planning',2,279,'Production FENTAZA','Production','',0,0), " + System.Environment.NewLine +
                                " (2319,'Material Issues To Production',2,279,'Production FENTAZA','Production','',0,0), " + System.Environment.NewLine +
                                " (2321,'Stages Execution',2,279,'Production FENTAZA','Production','',0,0), " + System.Environment.NewLine +
                                " (2323,'Material Receipts From Production',2,279,'Production FENTAZA','Production','',0,0), " + System.Environment.NewLine +
                                " (2331,'Sales Orders',2,280,'Production FENTAZA','Sales','',0,0), " + System.Environment.NewLine +
                                " (2335,'Sales Invoices',2,280,'Production FENTAZA','Sales','',0,0), " + System.Environment.NewLine +
                                " (2339,'Sales Orders Cancellation',2,280,'Production FENTAZA','Sales','',0,0), " + System.Environment.NewLine +
                                " (2343,'Sales Returns',2,280,'Production FENTAZA','Sales','',0,0), " + System.Environment.NewLine +
                                " (5751,'Opening Stock Report',3,611,'Production FENTAZA','Inventory','',0,0), " + System.Environment.NewLine +
                                " (5752,'Excess Report',3,611,'Production FENTAZA','Inventory','',0,0), " + System.Environment.NewLine +
                                " (5753,'Shortages Report',3,611,'Production FENTAZA','Inventory','',0,0), " + System.Environment.NewLine +
                                " (5755,'Stock Transfers Report',3,611,'Production FENTAZA','Inventory','',0,0), " + System.Environment.NewLine +
                                " (5757,'Stock Transfer To Branch Report',3,611,'Production FENTAZA','Inventory','',0,0), " + System.Environment.NewLine +
                                " (5758,'Pending Stock Transfer To Branch Report',3,611,'Production FENTAZA','Inventory','',0,0), " + System.Environment.NewLine +
                                " (5759,'Stock Received From Branch Report',3,611,'Production FENTAZA','Inventory','',0,0), " + System.Environment.NewLine +
                                " (5760,'Stock Adjustments Report',3,611,'Production FENTAZA','Inventory','',0,0), " + System.Environment.NewLine +
                                " (5763,'Stock Ledger',3,611,'Production FENTAZA','Inventory','',0,0), " + System.Environment.NewLine +
                                " (5764,'Packs Wise Stock Ledger',3,611,'Production FENTAZA','Inventory','',0,0)," + System.Environment.NewLine +
                                " (5765,'Stock Balances',3,611,'Production FENTAZA','Inventory','',0,0), " + System.Environment.NewLine +
                                " (5766,'Packs Wise Stock Balances',3,611,'Production FENTAZA','Inventory','',0,0), " + System.Environment.NewLine +
                                " (5772,'Purchase Vouchers Report',3,612,'Production FENTAZA','Purchase','',0,0), " + System.Environment.NewLine +
                                " (5776,'Purchase Returns Report',3,612,'Production FENTAZA','Purchase','',0,0), " + System.Environment.NewLine +
                                " (5780,'Production Planning Allocation Report',3,613,'Production FENTAZA','Production','',0,0), " + System.Environment.NewLine +
                                " (5781,'Production Replanning  Report',3,613,'Production FENTAZA','Production','',0,0), " + System.Environment.NewLine +
                                " (5782,'Production Planning Report',3,613,'Production FENTAZA','Production','',0,0), " + System.Environment.NewLine +
                                " (5783,'Pending Production Planning Report',3,613,'Production FENTAZA','Production','',0,0), " + System.Environment.NewLine +
                                " (5784,'Production Planning Status Report',3,613,'Production FENTAZA','Production','',0,0), " + System.Environment.NewLine +
                                " (5785,'Material Issues To Production Report',3,613,'Production FENTAZA','Production','',0,0), " + System.Environment.NewLine +
                                " (5786,'Pending Material Issues Report',3,613,'Production FENTAZA','Production','',0,0), " + System.Environment.NewLine +
                                " (5787,'Stages Execution Report',3,613,'Production FENTAZA','Production','',0,0), " + System.Environment.NewLine +
                                " (5788,'Pending Material Receipts From Production Report',3,613,'Production FENTAZA','Production','',0,0), " + System.Environment.NewLine +
                                " (5789,'Packs Wise Pending Material Receipts From Production Report',3,613,'Production FENTAZA','Production','',0,0), " + System.Environment.NewLine +
                                " (5790,'Material Receipts From Production Report',3,613,'Production FENTAZA','Production','',0,0), " + System.Environment.NewLine +
                                " (5795,'Sales Orders Report',3,614,'Production FENTAZA','Sales','',0,0), " + System.Environment.NewLine +
                                " (5796,'Pending Sales Orders Report',3,614,'Production FENTAZA','Sales','',0,0), " + System.Environment.NewLine +
                                " (5797,'User Wise Pending Sales Orders Report',3,614,'Production FENTAZA','Sales','',0,0), " + System.Environment.NewLine +
                                " (5791,'General Consumables Consumption Report',3,613,'Production FENTAZA','Production','',0,0), " + System.Environment.NewLine +
                                " (5800,'Sales Invoices Report',3,614,'Production FENTAZA','Sales','',0,0), " + System.Environment.NewLine +
                                " (5803,'Sales Orders Cancellation Report',3,614,'Production FENTAZA','Sales','',0,0), " + System.Environment.NewLine +
                                " (5807,'Sales Returns Report',3,614,'Production FENTAZA','Sales','',0,0), ";
            // The returned text ends with a comma and a space after row 5807, with no newline
            // after it, so like the other fragments it cannot close a VALUES list by itself. Rows
            // 5791 and 5800 come after 5797, which shows that position in the string does not
            // follow id order. The order that does hold is that every parent, such as 611 or 613,
            // appears before the rows that name it.
            return fsInsertValues;
        }

        /// <summary>
        /// Returns the rows for the module captioned 'CTM', the smallest of the three. Its top rows
        /// are 223 (fourth value 2) and 333 (fourth value 3), and each has two groups, 'Commission'
        /// and 'Transportation'. Only the Transportation groups, 225 and 335, have children. Groups
        /// 224 and 334 have no child rows in this string. Entries under 225 carry third value 2 and
        /// ids 2552 to 2559, and reports under 335 carry 3 and ids 5176 to 5184.
        /// </summary>
        string GetCTMMenu()
        {
            // In the other two methods a group row carries the module caption as its sixth value.
            // Here a group row carries its own caption: 224 has 'Commission' and 225 has
            // 'Transportation', while the top rows 223 and 333 carry 'CTM'. Some tuples have a
            // space after a comma, as in 'CTM', 'CTM'. Whitespace between values is insignificant
            // in VALUES syntax, so tuples can be reformatted without changing the data they hold.
            string fsInsertValues = " (223,'CTM',0,2,'CTM', 'CTM','',0,0), " + System.Environment.NewLine +
                                " (224,'Commission',0,223,'CTM', 'Commission','',0,0), " + System.Environment.NewLine +
                                " (225,'Transportation',0,223,'CTM', 'Transportation','',0,0), " + System.Environment.NewLine +
                                " (2552,'Gate Pass',2,225,'CTM','Transportation','',0,0), " + System.Environment.NewLine +
                                " (2553,'Lorry Receipts',2,225,'CTM','Transportation','',0,0), " + System.Environment.NewLine +
                                " (2555,'Transport Contract',2,225,'CTM','Transportation','',0,0), " + System.Environment.NewLine +
                                " (2557,'Rake Handling',2,225,'CTM','Transportation','',0,0), " + System.Environment.NewLine +
                                " (2559,'Loading And Unloading',2,225,'CTM','Transportation','',0,0), " + System.Environment.NewLine +
                                " (333,'CTM',0,3,'CTM', 'CTM','',0,0), " + System.Environment.NewLine +
                                " (334,'Commission',0,333,'CTM', 'Commission','',0,0), " + System.Environment.NewLine +
                                " (335,'Transportation',0,333,'CTM', 'Transportation','',0,0), " + System.Environment.NewLine +
                                " (5176,'Gate Pass Report',3,335,'CTM','Transportation','',0,0), " + System.Environment.NewLine +
                                " (5178,'Lorry Receipts Report',3,335,'CTM','Transportation','',0,0), " + System.Environment.NewLine +
                                " (5180,'Transport Contract Report',3,335,'CTM','Transportation','',0,0), " + System.Environment.NewLine +
                                " (5177,'Pending Gate Pass Report',3,335,'CTM','Transportation','',0,0), " + System.Environment.NewLine +
                                " (5179,'Pending Lorry Receipts Report',3,335,'CTM','Transportation','',0,0), " + System.Environment.NewLine +
                                " (5181,'Lorry Receipts Summary Report',3,335,'CTM','Transportation','',0,0)," + System.Environment.NewLine +
                                " (5182,'Rake Handling Report',3,335,'CTM','Transportation','',0,0)," + System.Environment.NewLine +
                                " (5183,'Rake Handling Summary Report',3,335,'CTM','Transportation','',0,0)," + System.Environment.NewLine +
                                " (5184,'Loading And Unloading Report',3,335,'CTM','Transportation','',0,0),";
            // The text ends with a bare comma after row 5184, with no space or newline. This
            // differs from the comma-and-space endings of the other two fragments but has the same
            // effect: something must follow the comma or remove it before the list is complete.
            // Appending Environment.NewLine and then another fragment after it produces an
            // unbroken run of rows.
            return fsInsertValues;
        }

    }
}
