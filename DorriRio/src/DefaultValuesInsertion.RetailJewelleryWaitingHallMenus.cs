/*
 * Builds, one method per module, fixed text fragments of parenthesised rows that describe menu
 * entries. Each row holds an id, a label, a number, a parent id, two name columns, an empty string
 * and two trailing values. Every method only joins string literals with Environment.NewLine
 * between rows and returns the result. None of them reads or writes shared state, so they can be
 * called in any order and any number of times. Rows form a tree through the fourth value: header
 * rows, which have 0 as their third value, hang from 1, 2 or 3 or from another header, and the
 * other rows hang from a parent id. Each fragment ends with a comma after its last row, so
 * fragments can be appended to one another without an added separator.
 */
using System;

namespace DorriRio
{
    public partial class DefaultValuesInsertion
    {
        /// <summary>
        /// Returns thirteen rows: header 294 under 2 with four leaves, and header 394 under 3 with
        /// seven leaves whose labels all end in Report. On every leaf the third value matches the
        /// root of its header, 2 for the 294 branch and 3 for the 394 branch, which is the pattern
        /// most rows in this class follow. A new leaf should copy the third and fourth values of a
        /// sibling in the same branch.
        /// </summary>
        string GetWaitingHallMenu()
        {
            // Only the first literal carries the @ prefix; no literal here holds a backslash or a
            // double quote, so verbatim and regular literals give the same text. Labels sit inside
            // single quotes, so a new label with an apostrophe would have to double it, or it
            // would close the quoted value early and break the row.
            string WaitingHallMenu= @" (294,'Waiting Hall',0,2,'Waiting Hall','Waiting Hall','',0,0), " + Environment.NewLine +
                                  " (9241,'Hall In',2,294,'Waiting Hall','Waiting Hall','',0,0), " + Environment.NewLine +
                                 "(9243,'Hall Out',2,294,'Waiting Hall','Waiting Hall','',0,0), " + Environment.NewLine +
                                 "(9245,'Hall In And Out',2,294,'Waiting Hall','Waiting Hall','',0,0), " + Environment.NewLine +
                                 "(9248,'Hall Configuration',2,294,'Waiting Hall','Waiting Hall','',0,0), " + Environment.NewLine +
                                 "(394,'Waiting Hall',0,3,'Waiting Hall','Waiting Hall','',0,0), " + Environment.NewLine +
                                 "(9251,'Hall In Report',3,394,'Waiting Hall','Waiting Hall','',0,0), " + Environment.NewLine +
                                 "(9253,'Hall Out Report',3,394,'Waiting Hall','Waiting Hall','',0,0), " + Environment.NewLine +
                                 "(9255,'Remaining Persons Report',3,394,'Waiting Hall','Waiting Hall','',0,0), " + Environment.NewLine +
                                 "(9257,'Daily Collection Report',3,394,'Waiting Hall','Waiting Hall','',0,0), " + Environment.NewLine +
                                 "(9259,'Un Settlement Report',3,394,'Waiting Hall','Waiting Hall','',0,0), " + Environment.NewLine +
                                 "(9261,'Settlement Report',3,394,'Waiting Hall','Waiting Hall','',0,0), " + Environment.NewLine +
                                 "(9263,'User Shift Wise Hall In And Out Report',3,394,'Waiting Hall','Waiting Hall','',0,0),";
            return WaitingHallMenu;
        }

        /// <summary>
        /// Returns fourteen rows that all hang from the single header 228, which itself hangs from
        /// 2. Budget has no second header under 3, unlike the other modules here. Its leaves with
        /// third value 3, the 52xx reports, and 1902, with third value 1, still name 228 as parent.
        /// So for this module the third value does not repeat the root of the parent's chain, and
        /// it cannot be worked out from the parent id.
        /// </summary>
        string GetBudgetMenu()
        {
            // Environment.NewLine is a carriage return and line feed on Windows and a single line
            // feed elsewhere, so the returned text differs in length by platform. The breaks
            // always fall between one row's comma and the next row's opening parenthesis, never
            // inside a quoted value.
            string BudgetMenu = @" (228,'Budget',0,2,'Budget','Budget','',0,0)," + Environment.NewLine +
                                 " (1902,'Budget',1,228,'Budget','Budget','',0,0)," + Environment.NewLine +
                                 " (2282,'Add Sanctioned Works',2,228,'Budget','Budget','',0,0)," + Environment.NewLine +
                                 " (2283,'Expenditure',2,228,'Budget','Budget','',0,0)," + Environment.NewLine +
                                 " (2285,'Close Sanctioned Works',2,228,'Budget','Budget','',0,0)," + Environment.NewLine +
                                 " (2286,'Refund',2,228,'Budget','Budget','',0,0)," + Environment.NewLine +
                                 " (5203,'Add Sanctioned Works Report',3,228,'Budget','Budget','',0,0)," + Environment.NewLine +
                                 " (5204,'Pending Add Sanctioned Works Report',3,228,'Budget','Budget','',0,0)," + Environment.NewLine +
                                 " (5207,'Expenditure Report',3,228,'Budget','Budget','',0,0)," + Environment.NewLine +
                                 " (5209,'Close Sanctioned Works Report',3,228,'Budget','Budget','',0,0), " + Environment.NewLine +
                                 " (5211,'Refund Report',3,228,'Budget','Budget','',0,0), " + Environment.NewLine +
                                 " (5213,'Budget Report',3,228,'Budget','Budget','',0,0), " + Environment.NewLine +
                                 " (5215,'Expenditure Monthly Report',3,228,'Budget','Budget','',0,0)," + Environment.NewLine +
                                 " (5217,'Sanctioned Work Progress Report',3,228,'Budget','Budget','',0,0), ";
            return BudgetMenu;
        }

        /// <summary>
        /// Returns ten rows: three headers, 129, 229 and 329, hung from 1, 2 and 3, then three
        /// leaves under 129, two under 229 and two under 329. Each leaf's third value repeats the
        /// root of its header, so moving a leaf to another header means changing the third and
        /// fourth values together.
        /// </summary>
        string GetPMSMenu()
        {
            // Leaves 1928, 1926 and 1930 are not in id order. Nothing in this method relies on row
            // order, so the returned text keeps rows exactly in the order the literals are
            // written.
            string PMSMenu = @" (129,'PMS',0,1,'PMS','PMS','',0,0), " + Environment.NewLine +
                             " (229,'PMS',0,2,'PMS','PMS','',0,0), " + Environment.NewLine +
                             " (329,'PMS',0,3,'PMS','PMS','',0,0), " + Environment.NewLine +
                             " (1928,'Score',1,129,'PMS','PMS','',0,0), " + Environment.NewLine +
                             " (1926,'Tasks',1,129,'PMS','PMS','',0,0)," + Environment.NewLine +
                             " (1930,'Incentives',1,129,'PMS','PMS','',0,0)," + Environment.NewLine +
                             " (2258,'Shop Performance Scoring',2,229,'PMS','PMS','',0,0)," + Environment.NewLine +
                             " (2259,'Monthly Incentives',2,229,'PMS','PMS','',0,0)," + Environment.NewLine +
                             " (5258,'Shop Performance Scoring Report',3,329,'PMS','PMS','',0,0)," + Environment.NewLine +
                             " (5259,'Monthly Incentives Report',3,329,'PMS','PMS','',0,0),";
            // Every PMS row uses 'PMS' for both name columns and an empty seventh value, the same
            // layout the other fragments use.
            return PMSMenu;
        }

        /// <summary>
        /// Returns sixteen rows in the same three-header shape as PMS: 127, 227 and 327 under 1, 2
        /// and 3. There are three leaves under 127, four under 227 and six report leaves under 327,
        /// and each leaf's third value again repeats its header's root.
        /// </summary>
        string GetTMSMenu()
        {
            // Spacing around the commas varies from row to row. Outside the single quotes, that
            // spacing is only whitespace between values in the tuple text, so it does not change
            // any value.
            string TMSMenu = @" (127,'TMS',0,1,'TMS','TMS','',0,0)," + Environment.NewLine +
                             " (227,'TMS',0,2,'TMS','TMS','',0,0)," + Environment.NewLine +
                             " (327,'TMS',0,3,'TMS','TMS','',0,0)," + Environment.NewLine +
                             " (1883,'Workers' ,1, 127, 'TMS',' TMS','',0,0)," + Environment.NewLine +
                             " (1885,'Items' ,1, 127, 'TMS',' TMS','',  0, 0)," + Environment.NewLine +
                             " (1887,'Job Works ',1, 127, 'TMS',' TMS','',  0, 0)," + Environment.NewLine +
                             " (2863,'Bookings' ,2 ,227 ,'TMS',' TMS', '', 0, 0)," + Environment.NewLine +
                             " (2865,'Job Work Allocations' ,2 ,227 ,'TMS',' TMS', '', 0, 0)," + Environment.NewLine +
                             " (2866,'Deliveries' ,2 ,227 ,'TMS',' TMS', '', 0, 0)," + Environment.NewLine +
                             " (2868,'Expenses' ,2 ,227 ,'TMS',' TMS', '', 0, 0)," + Environment.NewLine +
                             " (3863,'Bookings Report' ,3 ,327 ,'TMS',' TMS', '', 0, 0)," + Environment.NewLine +
                             " (3864,'Pending Bookings Report' ,3 ,327 ,'TMS',' TMS', '', 0, 0)," + Environment.NewLine +
                             " (3865,'JobWorkAllocation Report' ,3 ,327 ,'TMS',' TMS', '', 0, 0)," + Environment.NewLine +
                             " (3866,'Deliveries Report' ,3 ,327 ,'TMS',' TMS', '', 0, 0)," + Environment.NewLine +
                             " (3868,'Expenses Report' ,3 ,327 ,'TMS',' TMS','', 0, 0)," + Environment.NewLine +
                             " (3869,'Collection Report' ,3 ,327 ,'TMS',' TMS', '', 0, 0),";
            return TMSMenu;
        }

        /// <summary>
        /// Returns twenty-two rows: header 295 under 2 with eight leaves, and header 414 under 3
        /// with twelve leaves, most of them reports. The leaf ids fall between 9301 and 9346 but
        /// are not listed in order; 9314 and 9329 appear near the end, after ids larger than their
        /// own. So finding a free id means checking the whole list, not just the last row.
        /// </summary>
        string GetJewelleryMenu()
        {
            
            // The header under 3 is 414, not an id near 295. It is the fourth value of each leaf,
            // not how close the ids are, that decides which header the leaf sits under.
            string JewelleryMenu = @"(295,'Jewellery',0,2,'Jewellery','Jewellery','',0,0), " + Environment.NewLine +
                           "(414,'Jewellery',0,3,'Jewellery','Jewellery','',0,0), " + Environment.NewLine +
                           "(9301,'Jewellery Opening Stock',2,295,'Jewellery','Jewellery','',0,0), " + Environment.NewLine +
                           "(9302,'Jewellery Shortages',2,295,'Jewellery','Jewellery','',0,0), " + Environment.NewLine +
                           "(9303,'Jewellery Purchase Voucher',2,295,'Jewellery','Jewellery','',0,0), " + Environment.NewLine +
                           "(9305,'Jewellery Sales Orders',2,295,'Jewellery','Jewellery','',0,0), " + Environment.NewLine +
                           "(9307,'Jewellery Sales Invoice',2,295,'Jewellery','Jewellery','',0,0), " + Environment.NewLine +
                           "(9310,'Jewellery Sales Returns',2,295,'Jewellery','Jewellery','',0,0), " + Environment.NewLine +
                           "(9313,'Jewellery Purchase Returns',2,295,'Jewellery','Jewellery','',0,0), " + Environment.NewLine +
                           "(9321,'Opening Stock Report',3,414,'Jewellery','Jewellery','',0,0), " + Environment.NewLine +
                           "(9322,'Shortages Report',3,414,'Jewellery','Jewellery','',0,0), " + Environment.NewLine +
                           "(9323,'Purchase Voucher Report',3,414,'Jewellery','Jewellery','',0,0), " + Environment.NewLine +
                           "(9325,'Sales Orders Report',3,414,'Jewellery','Jewellery','',0,0), " + Environment.NewLine +
                           "(9327,'Pending Sales Order Report',3,414,'Jewellery','Jewellery','',0,0), " + Environment.NewLine +
                           "(9331,'Sales Return Report',3,414,'Jewellery','Jewellery','',0,0), " + Environment.NewLine +
                           "(9333,'Stock Ledger Jewellery',3,414,'Jewellery','Jewellery','',0,0), " + Environment.NewLine +
                           "(9339,'Rack Wise Inventory Report',3,414,'Jewellery','Jewellery','',0,0), " + Environment.NewLine +
                           "(9332,'Purchase Return Report',3,414,'Jewellery','Jewellery','',0,0), " + Environment.NewLine +
                           "(9314,'Old Gold Credit Voucher',2,295,'Jewellery','Jewellery','',0,0), " + Environment.NewLine +
                           "(9329,'Sales Invoice Report',3,414,'Jewellery','Jewellery','',0,0), " + Environment.NewLine +
                           "(9346,'Pending OldGold CreditVoucher Report',3,414,'Jewellery','Jewellery','',0,0), " + Environment.NewLine +
                           "(9345,'Old Gold Credit Voucher Report',3,414,'Jewellery','Jewellery','',0,0), ";
            // The returned text keeps the written order, so voucher rows and report rows are
            // interleaved near its end.
            return JewelleryMenu;
        }

        /// <summary>
        /// Returns eleven rows: header 292 under 2 with two leaves, and header 392 under 3 with
        /// seven report leaves. Every row uses 'Cloak Room And Locker' for both name columns.
        /// </summary>
        string GetCloakRoomAndLockerRoom()
        {
            // The labels shorten the module name to CR And LR, while the name columns keep the
            // full form on every row. Renaming the module therefore means editing both name
            // columns on all eleven rows.
            string CloakRoomAndLockerRoom = @"(292,'Cloak Room And Locker',0,2,'Cloak Room And Locker','Cloak Room And Locker','',0,0), " + Environment.NewLine +
                "(392,'Cloak Room And Locker',0,3,'Cloak Room And Locker','Cloak Room And Locker','',0,0),  " + Environment.NewLine +
               "(9271,'CR And LR Bookings',2,292,'Cloak Room And Locker','Cloak Room And Locker','',0,0), " + Environment.NewLine +
               "(9273,'CR And LR Deliveries',2,292,'Cloak Room And Locker','Cloak Room And Locker','',0,0), " + Environment.NewLine +
               "(9278,'CR And LR Bookings Report',3,392,'Cloak Room And Locker','Cloak Room And Locker','',0,0), " + Environment.NewLine +
               "(9279,'CR And LR Deliverys Report',3,392,'Cloak Room And Locker','Cloak Room And Locker','',0,0), " + Environment.NewLine +
               "(9280,'CR And LR Remaining Luggage Report',3,392,'Cloak Room And Locker','Cloak Room And Locker','',0,0), " + Environment.NewLine +
               "(9281,'CR And LR Daily Collection Report',3,392,'Cloak Room And Locker','Cloak Room And Locker','',0,0), " + Environment.NewLine +
               "(9282,'CR And LR Unsettlement Report',3,392,'Cloak Room And Locker','Cloak Room And Locker','',0,0), " + Environment.NewLine +
               "(9283,'CR And LR Settlement Report',3,392,'Cloak Room And Locker','Cloak Room And Locker','',0,0), " + Environment.NewLine +
               "(9284,'User Shift Wise CR And LR Booking And Delivery Report ',3,392,'Cloak Room And Locker','Cloak Room And Locker','',0,0),";
            return CloakRoomAndLockerRoom;

        }

        /// <summary>
        /// Returns twenty-eight rows in a two-level header tree: 218 under 2 and 350 under 3, each
        /// with its own Inventory, Purchase and Sales headers (251 to 253 and 351 to 353). The
        /// twenty leaves hang from the sub-headers 251 to 253 rather than from 218. Each carries 2
        /// as its third value, the root of that chain, not the sub-header id.
        /// </summary>
        string GetDALDEFENMenus()
        {
            // For leaf rows the group column names the sub-group (Inventory, Purchase, Sales),
            // while the module column stays 'DALDEFEN'. A new leaf must set the group to match the
            // sub-group its parent id points to.
            string DALDEFENMenu = @"(218,'DALDEFEN',0,2,'DALDEFEN','DALDEFEN','',0,0)," + Environment.NewLine +
                            "(251,'Inventory',0,218,'DALDEFEN','DALDEFEN','',0,0)," + Environment.NewLine +
                            "(252,'Purchase',0,218,'DALDEFEN','DALDEFEN','',0,0)," + Environment.NewLine +
                            "(253,'Sales',0,218,'DALDEFEN','DALDEFEN','',0,0)," + Environment.NewLine +
                            "(350,'DALDEFEN',0,3,'DALDEFEN','DALDEFEN','',0,0)," + Environment.NewLine +
                            "(351,'Inventory',0,350,'DALDEFEN','DALDEFEN','',0,0)," + Environment.NewLine +
                            "(352,'Purchase',0,350,'DALDEFEN','DALDEFEN','',0,0)," + Environment.NewLine +
                            "(353,'Sales',0,350,'DALDEFEN','DALDEFEN','',0,0)," + Environment.NewLine +
                            "(9351,'Opening Stock',2,251,'DALDEFEN','Inventory','',0,0)," + Environment.NewLine +
                            "(9352,'Stock Audit',2,251,'DALDEFEN','Inventory','',0,0)," + Environment.NewLine +
                            "(9353,'Shortages',2,251,'DALDEFEN','Inventory','',0,0)," + Environment.NewLine +
                            "(9357,'Stock Transfers',2,251,'DALDEFEN','Inventory','',0,0)," + Environment.NewLine +
                            "(9358,'Stock Transfer To Branch',2,251,'DALDEFEN','Inventory','',0,0)," + Environment.NewLine +
                            "(9359,'Stock Received From Branch',2,251,'DALDEFEN','Inventory','',0,0)," + Environment.NewLine +
                            "(9364,'Purchase Orders',2,252,'DALDEFEN','Purchase','',0,0)," + Environment.NewLine +
                            "(9366,'Material Receipts',2,252,'DALDEFEN','Purchase','',0,0)," + Environment.NewLine +
                            "(9368,'Purchase Vouchers',2,252,'DALDEFEN','Purchase','',0,0)," + Environment.NewLine +
                            "(9370,'Purchase Orders Cancellation',2,252,'DALDEFEN','Purchase','',0,0)," + Environment.NewLine +
                            "(9372,'Material Returns',2,252,'DALDEFEN','Purchase','',0,0)," + Environment.NewLine +
                            "(9374,'Purchase Returns',2,252,'DALDEFEN','Purchase','',0,0)," + Environment.NewLine +
                            "(9380,'Proforma Sales',2,253,'DALDEFEN','Sales','',0,0)," + Environment.NewLine +
                            "(9382,'Sales Orders',2,253,'DALDEFEN','Sales','',0,0)," + Environment.NewLine +
                            "(9384,'Deliveries',2,253,'DALDEFEN','Sales','',0,0)," + Environment.NewLine +
                            "(9386,'Sales Invoices',2,253,'DALDEFEN','Sales','',0,0)," + Environment.NewLine +
                            "(9389,'Sales Orders Cancellation',2,253,'DALDEFEN','Sales','',0,0)," + Environment.NewLine +
                            "(9391,'Delivery Returns',2,253,'DALDEFEN','Sales','',0,0)," + Environment.NewLine +
                            "(9393,'Sales Returns',2,253,'DALDEFEN','Sales','',0,0)," + Environment.NewLine +
                            "(9395,'Card Settlements',2,253,'DALDEFEN','Sales','',0,0),";
            // The sub-header rows 251 to 253 and 351 to 353 still carry 'DALDEFEN' in both name
            // columns. Only the leaf rows carry the sub-group name in the group column.
            return DALDEFENMenu;


        }

        /// <summary>
        /// Returns the largest fragment: header 125 under 1, and headers 205 under 2 and 305 under
        /// 3. Each of the last two has Inventory, Purchase and Sales sub-headers (504, 506 and 508,
        /// and 604, 605 and 606). Unlike DALDEFEN, the leaves keep 'Retail' in both name columns
        /// even though they hang from these sub-headers.
        /// </summary>
        string GetRetailMenu()
        {

            // Rows 1673 and 1675 hang from 101 with 'General' in both name columns, and 3095 hangs
            // from 313 with 'Finance'. So these three entries sit outside the Retail tree even
            // though this method adds them. Together with 4530, they also end in 1 rather than 0.
            // Report leaves under 604, 605 and 606 are interleaved, so each row's parent value,
            // not its position in the list, decides where it belongs.
            string RetailMenu = @" (125,'Retail',0,1,'Retail','Retail','',0,'0')," + Environment.NewLine +
                                " (205,'Retail',0,2,'Retail','Retail','',0,'0')," + Environment.NewLine +
                                " (504,'Inventory',0,205,'Retail','Retail','',0,'0')," + Environment.NewLine +
                                " (506,'Purchase',0,205,'Retail','Retail','',0,'0')," + Environment.NewLine +
                                " (508,'Sales',0,205,'Retail','Retail','',0,'0')," + Environment.NewLine +
                                " (305,'Retail',0,3,'Retail','Retail','',0,'0')," + Environment.NewLine +
                                " (604,'Inventory',0,305,'Retail','Retail','',0,'0')," + Environment.NewLine +
                                " (605,'Purchase',0,305,'Retail','Retail','',0,'0')," + Environment.NewLine +
                                " (606,'Sales',0,305,'Retail','Retail','',0,'0')," + Environment.NewLine +
                                " (1673,'Scheme Definitions',1,101,'General','General','',0,'1')," + Environment.NewLine +
                                " (1675,'Loyality Points Definition',2,101,'General','General','',0,'1')," + Environment.NewLine +
                                " (2507,'Opening Stock',2,504,'Retail','Retail','',0,'0')," + Environment.NewLine +
                                " (2510,'Stock Transfers',2,504,'Retail','Retail','',0,0), " + Environment.NewLine +
                                " (2512,'Stock Adjustments',2,504,'Retail','Retail','',0,'0')," + Environment.NewLine +
                                " (2514,'Physical Stock Check',2,504,'Retail','Retail','',0,'0')," + Environment.NewLine +
                                " (2516,'Branch Stock Issues',2,504,'Retail','Retail','',0,'0')," + Environment.NewLine +
                                " (2518,'Branch Stock Receipts',2,504,'Retail','Retail','',0,'0')," + Environment.NewLine +
                                " (2506,'Purchase Vouchers',2,506,'Retail','Retail','',0,'0')," + Environment.NewLine +
                                " (2520,'Material Receipts',2,506,'Retail','Retail','',0,'0')," + Environment.NewLine +
                                " (2524,'Purchase Returns',2,506,'Retail','Retail','',0,'0')," + Environment.NewLine +
                                " (2526,'Material Returns',2,506,'Retail','Retail','',0,'0')," + Environment.NewLine +
                                " (2502,'Retail Sales Invoices',2,508,'Retail','Retail','',0,'0')," + Environment.NewLine +
                                " (2534,'POS Returns',2,508,'Retail','Retail','',0,'0'), " + Environment.NewLine +
                                " (4512,'Attributes Wise Stock Ledger',3,604,'Retail','Retail','',0,'0')," + Environment.NewLine +
                                " (4516,'Attributes Wise Stock Balances',3,604,'Retail','Retail','',0,'0')," + Environment.NewLine +
                                " (4517,'Attributes Wise Stock Balances Summary',3,604,'Retail','Retail','',0,'0')," + Environment.NewLine +
                                " (4520,'Opening Stock Report',3,604,'Retail','Retail','',0,'0')," + Environment.NewLine +
                                " (4532,'Purchase Vouchers Report',3,605,'Retail','Retail','',0,'0')," + Environment.NewLine +
                                " (4547,'Attributes Wise Purchase Summary Report',3,605,'Retail','Retail','',0,'0')," + Environment.NewLine +
                                " (4550,'Bill Wise Purchase Summary',3,605,'Retail','Retail','',0,'0')," + Environment.NewLine +
                                " (4502,'Retail Sales Invoices Report',3,606,'Retail','Retail','',0,'0')," + Environment.NewLine +
                                " (4503,'Retail Sales Report',3,606,'Retail','Retail','',0,'0')," + Environment.NewLine +
                                " (4506,'Collections Report',3,606,'Retail','Retail','',0,'0')," + Environment.NewLine +
                                " (4544,'POS Returns Report',3,606,'Retail','Retail','',0,'0')," + Environment.NewLine +
                                " (4546,'Stock Ageing Report',3,606,'Retail','Retail','',0,'0')," + Environment.NewLine +
                                " (3363,'Item Wise Profitability Report',3,604,'Retail','Retail','',0,'0')," + Environment.NewLine +
                                " (3364,'Item Wise Profitability Summary Report',3,604,'Retail','Retail','',0,'0')," + Environment.NewLine +
                                " (3365,'Item Wise Profitability FIFO Report',3,604,'Retail','Retail','',0,'0')," + Environment.NewLine +
                                " (3366,'Item Wise Profitability FIFO Summary Report',3,604,'Retail','Retail','',0,'0')," + Environment.NewLine +
                                " (4548,'Barcode History Report',3,606,'Retail','Retail','',0,'0')," + Environment.NewLine +
                                " (4504,'Sales Summary Report',3,606,'Retail','Retail','' ,0,'0')," + Environment.NewLine +
                                " (4505,'Party Wise Sales Report',3,606,'Retail','Retail','',0,'0')," + Environment.NewLine +
                                " (4507,'Attribute Wise Sales Summary Report',3,606,'Retail','Retail','',0,0)," + Environment.NewLine +
                                " (4510,'Stock Movement Report',3,604,'Retail','Retail','',0,0), " + Environment.NewLine +
                                " (4545,'Stock Search Report',3,606,'Retail','Retail','',0,'0')," + Environment.NewLine +
                                " (4526,'Branch Stock Issues Report',3,604,'Retail','Retail','',0,0)," + Environment.NewLine +
                                " (4527,'Pending Branch Stock Issues Report',3,604,'Retail','Retail','',0,0), " + Environment.NewLine +
                                " (4528,'Branch Stock Receipts Report',3,604,'Retail','Retail','',0,0)," + Environment.NewLine +
                                " (4534,'Purchase Returns Report',3,605,'Retail','Retail','',0,0)," + Environment.NewLine +
                                " (4598,'Sales Executive Commissions Report',3,606,'Retail','Retail','',0,0)," + Environment.NewLine +
                                " (4524,'Physical Stock Check Report',3,604,'Retail','Retail','',0,0), " + Environment.NewLine +
                                " (4530,'Stock Transfers Report',3,604,'Retail','Retail','',0,1), " + Environment.NewLine +
                                " (4590,'Day Wise Sales Summary Report',3,606,'Retail','Retail','',0,0), " + Environment.NewLine +
                                " (4592,'Day Wise Sales Summary with VAT Report',3,606,'Retail','Retail','',0,0), " + Environment.NewLine +
                                " (4593,'Sales Adhoc Report',3,606,'Retail','Retail','',0,0), " + Environment.NewLine +
                                " (4594,'Loyality Points Report',3,606,'Retail','Retail','',0,0), " + Environment.NewLine +
                                " (4599,'Product Wise Executive Commissions Report',3,606,'Retail','Retail','',0,0), " + Environment.NewLine +
                                " (4519,'Attributes Wise Stock Balances with Rate',3,604,'Retail','Retail','',0,0), " + Environment.NewLine +
                                " (4529,'Assign Disc Or Addl Commission Report',3,604,'Retail','Retail','',0,0), " + Environment.NewLine +
                                " (4580,'Net Profitability Report',3,606,'Retail','Retail','',0,0), " + Environment.NewLine +
                                " (4582,'Fast Moving Products Report',3,606,'Retail','Retail','',0,0), " + Environment.NewLine +
                                " (3095,'Ledger With All Accounts Summary Report',3,313,'Finance','Finance','',0,1), " + Environment.NewLine +
                                " (4584,'Slow Moving Products Report',3,606,'Retail','Retail','',0,0), ";
            // To keep ids distinct as they are now, a new row should avoid every id in all the
            // fragments of this class; none of the ids shown repeats across the methods. Retail
            // ids are spread over several separate ranges, with headers from 125 to 606 and leaves
            // from 1673 to 4599, so a gap in one range may already be used in another fragment.
            return RetailMenu;                 
                                 
        }
    }
}
