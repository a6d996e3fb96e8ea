/*
 * Builds, for each business module, a block of comma-separated rows in SQL VALUES syntax that
 * together describe a menu tree. Each row holds an id, a caption, a kind number, a parent id, two
 * text labels, an empty string and two flags. Five private methods each return one module's block
 * as a string; they share no state and can be called in any order. Rows of kind 0 are headings
 * whose parent is 1, 2 or 3, or another heading. Leaf rows carry kind 1, 2 or 3 and point at a
 * heading by id, and every block ends in a comma, so blocks can be joined end to end.
 */
using System;

namespace DorriRio
{
    public partial class DefaultValuesInsertion
    {
        /// <summary>
        /// Returns the Super Market rows in three sections. Heading 114 sits under root 1 and holds
        /// item and import entries, heading 214 sits under root 2 and holds stock and sale
        /// transactions, and heading 328 sits under root 3 and holds reports. Two tool rows follow.
        /// The tool rows 9852 and 9966 have kind 1 and parent 114, so they sit beside the masters
        /// rather than under a heading of their own. For example, 4819 'Goods Returns Report' has
        /// kind 3 and parent 328, and 328 has kind 0 and parent 3, which places it two steps below
        /// the reports root.
        /// </summary>
        private string GetSuperMarketMenu()
        {
            // The leading empty literal only starts the concatenation. Each row is followed by a
            // comma and Environment.NewLine, which is read at run time, so the string is built on
            // each call and its line breaks follow the platform. Inside a VALUES list those
            // breaks, and the extra spaces some rows carry before them, are only whitespace. The
            // ninth value is 1 on eight rows here (2572, 2580, 4819, 4825, 4857, 4865, 4867 and
            // 4868) and 0 on the rest. Rows follow their heading rather than numeric order; 1567
            // comes before 1566.
            string Query = "" +
                   //SuperMarket

                   //Master
                    " (114,'Super Market',0,1,'Super Market','Super Market','',0,0), " + Environment.NewLine +
                    " (1565,'Items',1,114,'Super Market','Super Market','',0,0), " + Environment.NewLine +
                    " (1567,'Import Items',1,114,'Super Market','Super Market','',0,0), " + Environment.NewLine +
                    " (1566,'EAN/PLU',1,114,'Super Market','Super Market','',0,0), " + Environment.NewLine +
                    " (1568,'Import EAN/PLU',1, 114,'Super Market','Super Market','',0,0), " + Environment.NewLine +
                    " (1569,'Import Item Rates',1,114,'Super Market','Super Market','',0,0), " + Environment.NewLine +

                    //Transaction
                    " (214,'Super Market',0,2,'Super Market','Super Market','',0,0), " + Environment.NewLine +
                    " (2564,'Goods Receipts',2,214,'Super Market','Super Market','',0,0), " + Environment.NewLine +
                    " (2565,'Purchase Vouchers',2,214,'Super Market','Super Market','',0,0), " + Environment.NewLine +
                    " (2568,'POS',2,214,'Super Market','Super Market','',0,0), " + Environment.NewLine +
                    " (2569,'POS Returns',2,214,'Super Market','Super Market','',0,0), " + Environment.NewLine +
                    " (2561,'Opening Stock',2,214,'Super Market','Super Market','',0,0), " + Environment.NewLine +
                    " (2566,'Packaging',2,214,'Super Market','Super Market','',0,0)," + Environment.NewLine +
                    " (2571,'Purchase Returns',2,214,'Super Market','Super Market','',0,0), " + Environment.NewLine +
                    " (2572,'Goods Returns',2,214,'Super Market','Super Market','',0,1), " + Environment.NewLine +
                    " (2573,'Excess',2,214,'Super Market','Super Market','',0,0), " + Environment.NewLine +
                    " (2574,'Shortages',2,214,'Super Market','Super Market','',0,0), " + Environment.NewLine +
                    " (2576,'Stock Transfer Out',2,214,'Super Market','Super Market','',0,0), " + Environment.NewLine +
                    " (2577,'Stock Transfer In',2,214,'Super Market','Super Market','',0,0), " + Environment.NewLine +
                    " (2580,'Hold Transaction Cancellation',2,214,'Super Market','Super Market','',0,1), " + Environment.NewLine +


                    //Reports
                    " (328,'Super Market',0,3,'Super Market','Super Market','',0,0), " + Environment.NewLine +
                    " (4802,'Opening Stock Report',3,328,'Super Market','Super Market','',0,0), " + Environment.NewLine +
                    " (4809,'Goods Receipts Report',3,328,'Super Market','Super Market','',0,0), " + Environment.NewLine +
                    " (4810,'Purchase Vouchers Report',3,328,'Super Market','Super Market','',0,0), " + Environment.NewLine +
                    " (4812,'Packaging Report',3,328,'Super Market','Super Market','',0,0)," + Environment.NewLine +
                    " (4815,'POS Report',3,328,'Super Market','Super Market','',0,0), " + Environment.NewLine +
                    " (4816,'POS Returns Report',3,328,'Super Market','Super Market','',0,0), " + Environment.NewLine +
                    " (4818,'Purchase Returns Report',3,328,'Super Market','Super Market','',0,0), " + Environment.NewLine +
                    " (4819,'Goods Returns Report',3,328,'Super Market','Super Market','',0,1), " + Environment.NewLine +
                    " (4820,'Excess Report',3,328,'Super Market','Super Market','',0,0), " + Environment.NewLine +
                    " (4821,'Shortages Report',3,328,'Super Market','Super Market','',0,0),  " + Environment.NewLine +
                    " (4824,'Stock Transfer Out Report',3,328,'Super Market','Super Market','',0,0), " + Environment.NewLine +
                    " (4825,'Pending Stock Transfer Report',3,328,'Super Market','Super Market','',0,1)," + Environment.NewLine +
                    " (4826,'Stock Transfer IN Report',3,328,'Super Market','Super Market','',0,0), " + Environment.NewLine +
                    " (4830,'Stock Ledger',3,328,'Super Market','Super Market','',0,0), " + Environment.NewLine +
                    " (4831,'Stock Ledger With Summary',3,328,'Super Market','Super Market','',0,0), " + Environment.NewLine +
                    " (4834,'Stock Balances',3,328,'Super Market','Super Market','',0,0), " + Environment.NewLine +
                    " (4835,'Stock Balances With Barcodes Report',3,328,'Super Market','Super Market','',0,0), " + Environment.NewLine +
                    " (4842,'Barcode History',3,328,'Super Market','Super Market','',0,0), " + Environment.NewLine +
                    " (4844,'Stock Search Report',3,328,'Super Market','Super Market','',0,0), " + Environment.NewLine +
                    " (4847,'Purchase Vouchers Summary Report',3,328,'Super Market','Super Market','',0,0), " + Environment.NewLine +
                    " (4850,'Collection Report',3,328,'Super Market','Super Market','',0,0), " + Environment.NewLine +
                    " (4851,'Collection Summary Report',3,328,'Super Market','Super Market','',0,0), " + Environment.NewLine +
                    " (4853,'Sales Summary Report',3,328,'Super Market','Super Market','',0,0), " + Environment.NewLine +
                    " (4855,'Net Sales Summary Report',3,328,'Super Market','Super Market','',0,0), " + Environment.NewLine +
                    " (4857,'Day End Report',3,328,'Super Market','Super Market','',0,1), " + Environment.NewLine +
                    " (4860,'Stock Valuation Report',3,328,'Super Market','Super Market','',0,0), " + Environment.NewLine +
                    " (4862,'Item Wise Profitability Report',3,328,'Super Market','Super Market','',0,0), " + Environment.NewLine +
                    " (4865,'Holded Transaction Report',3,328,'Super Market','Super Market','',0,1), " + Environment.NewLine +
                    " (4867,'Pending Holded Transaction Report',3,328,'Super Market','Super Market','',0,1)," + Environment.NewLine +
                    " (4868,'Hold Transaction Cancellation Report',3,328,'Super Market','Super Market','',0,1), " + Environment.NewLine +

                    //Tools
                    " (9852,'SM Print Barcodes',1,114,'Super Market','Super Market','',0,0)," + Environment.NewLine +
                    " (9966,'Barcode Modification',1,114,'Super Market','Super Market','',0,0),";

            // The string ends with a comma after row 9966 and no newline, so another module's
            // block can be appended directly and the list continues. Used on its own as a VALUES
            // clause, the final comma would still have to be removed.
            return Query;
        }
        /// <summary>
        /// Returns the ECM rows, with 'ECM' in both label columns and 0 in the ninth column of
        /// every row. Leaf ids use seven digits whose leading digit equals the kind: 1000102 to
        /// 1000126 for masters, 2000102 to 2000110 for transactions and 3000102 to 3000114 for
        /// reports. They mostly step by 2, though the masters skip from 1000120 to 1000124. For
        /// example, 2000106 'Fee Collection' has kind 2 and parent 215, and 215 hangs under root 2.
        /// </summary>
        private string GetECMMenu()
        {
            // All three headings, 115, 215 and 413, come first, one under each root 1, 2 and 3,
            // and all leaves follow. The Super Market block instead puts each heading at the start
            // of its own section. In both layouts a leaf is tied to its heading only by the parent
            // id in its fourth value, not by its position in the text.
            string Query =

        //ECM
       //Masters//
        " (115,'ECM',0,1,'ECM','ECM','',0,0), " + Environment.NewLine +

        //Transaction  
        " (215,'ECM',0,2,'ECM','ECM','',0,0), " + Environment.NewLine +

        //Reports        
        " (413,'ECM',0,3,'ECM','ECM','',0,0), " + Environment.NewLine +

        //1.Masters
        " (1000102,'Acadamic Years',1,115,'ECM','ECM','',0,0), " + Environment.NewLine +
        " (1000104,'Courses',1,115,'ECM','ECM','',0,0), " + Environment.NewLine +
        " (1000106,'Students',1,115,'ECM','ECM','',0,0), " + Environment.NewLine +
        " (1000108,'Document Types',1,115,'ECM','ECM','',0,0), " + Environment.NewLine +
        " (1000110,'Admission Types',1,115,'ECM','ECM','',0,0), " + Environment.NewLine +
        " (1000112,'Castes',1,115,'ECM','ECM','',0,0), " + Environment.NewLine +
        " (1000114,'Countries',1,115,'ECM','ECM','',0,0), " + Environment.NewLine +
        " (1000116,'Universities',1,115,'ECM','ECM','',0,0), " + Environment.NewLine +
        " (1000118,'Medium Of Instructions',1,115,'ECM','ECM','',0,0), " + Environment.NewLine +
        " (1000120,'Joining Years',1,115,'ECM','ECM','',0,0), " + Environment.NewLine +
        " (1000124,'Fee Components',1,115,'ECM','ECM','',0,0), " + Environment.NewLine +
        " (1000126,'Fee Structures',1,115,'ECM','ECM','',0,0), " + Environment.NewLine +

        //2.Transactions
        " (2000102,'Enquiry',2,215,'ECM','ECM','',0,0), " + Environment.NewLine +
        " (2000104,'Admission',2,215,'ECM','ECM','',0,0), " + Environment.NewLine +
        " (2000106,'Fee Collection',2,215,'ECM','ECM','',0,0), " + Environment.NewLine +
        " (2000108,'Other Process',2,215,'ECM','ECM','',0,0), " + Environment.NewLine +
        " (2000110,'Set Exchange Rate',2,215,'ECM','ECM','',0,0), " + Environment.NewLine +

        //3.Reports
        " (3000102,'Enquiry Report',3,413,'ECM','ECM','',0,0), " + Environment.NewLine +
        " (3000104,'Enquiry Followup Report',3,413,'ECM','ECM','',0,0), " + Environment.NewLine +
        " (3000106,'Admission Report',3,413,'ECM','ECM','',0,0), " + Environment.NewLine +
        " (3000108,'Documents Status Report',3,413,'ECM','ECM','',0,0), " + Environment.NewLine +
        " (3000110,'Fee Collection Report',3,413,'ECM','ECM','',0,0), " + Environment.NewLine +
        " (3000112,'Fee Balances Report',3,413,'ECM','ECM','',0,0), " + Environment.NewLine +
        " (3000114,'Student Master Report',3,413,'ECM','ECM','',0,0),";


            // Like the other blocks, this string ends with a comma after the last report row,
            // 3000114.
            return Query;
        }
        /// <summary>
        /// Returns the accounting and finance rows as a two-level heading tree under roots 2 and 3
        /// only; no row in this block has kind 1. Under root 2, heading 190 holds sub-headings 192,
        /// 193 and 194, while heading 191 holds the finance transactions directly. Under root 3,
        /// heading 298 holds sub-headings 341, 342 and 343, and heading 299 holds sub-heading 346.
        /// For example, 13071 'Balance Sheet' has parent 346, whose parent is 299, whose parent is
        /// 3, so it sits three steps below the reports root.
        /// </summary>
        private string GetFIAccountingMenu()
        {

            // The fifth column names the top heading, 'FI Accounting' or 'FI Finance', and the
            // sixth names the nearest group. Leaves under 192, 193 and 194 therefore carry
            // 'Inventory', 'Purchase' or 'Sales' in the sixth column, matching those headings'
            // captions. Rows are grouped by heading rather than sorted by id: 8061 comes before
            // 8048, and 8203 and 8205 follow them under 192. The finance rows put a space after
            // the id inside the tuple, which VALUES syntax ignores. Captions repeat across
            // modules, as with 'Opening Stock' here as 8041 and in the Super Market block as 2561,
            // so the id is what tells rows apart.
            string Query =
           //Financial Accounting

         //Transactions
         " (190,'FI Accounting',0,2,'FI Accounting','FI Accounting','',0,0)," + Environment.NewLine +
         " (191,'FI Finance',0,2,'FI Finance','FI Finance','',0,0)," + Environment.NewLine +
         " (192,'Inventory',0,190,'FI Accounting','FI Accounting','',0,0)," + Environment.NewLine +
         " (193,'Purchase',0,190,'FI Accounting','FI Accounting','',0,0)," + Environment.NewLine +
         " (194,'Sales',0,190,'FI Accounting','FI Accounting','',0,0)," + Environment.NewLine +

         //Reports
         " (298,'FI Accounting',0,3,'FI Accounting','FI Accounting','',0,0)," + Environment.NewLine +
         " (299,'FI Finance',0,3,'FI Finance','FI Finance','',0,0)," + Environment.NewLine +
         " (341,'Inventory',0,298,'FI Accounting','FI Accounting','',0,0)," + Environment.NewLine +
         " (342,'Purchase',0,298,'FI Accounting','FI Accounting','',0,0)," + Environment.NewLine +
         " (343,'Sales',0,298,'FI Accounting','FI Accounting','',0,0)," + Environment.NewLine +

         //Reports
         " (346,'Statements',0,299,'FI Finance','FI Finance','',0,0)," + Environment.NewLine +

         //2.Transactions
         " (8002, 'Party Receipts',2,191,'FI Finance','FI Finance','',0,0)," + Environment.NewLine +
            " (8003, 'Party Payments',2,191,'FI Finance','FI Finance','',0,0)," + Environment.NewLine +
            " (8004, 'Cash Receipts',2,191,'FI Finance','FI Finance','',0,0)," + Environment.NewLine +
            " (8005, 'Cash Payments',2,191,'FI Finance','FI Finance','',0,0)," + Environment.NewLine +
            " (8008, 'Bank Receipts',2,191,'FI Finance','FI Finance','',0,0)," + Environment.NewLine +
            " (8009, 'Bank Payments',2,191,'FI Finance','FI Finance','',0,0)," + Environment.NewLine +
            " (8012, 'Book Expenses',2,191,'FI Finance','FI Finance','',0,0)," + Environment.NewLine +
            " (8014, 'Book Incomes',2,191,'FI Finance','FI Finance','',0,0)," + Environment.NewLine +
            " (8016, 'Journal Entries',2,191,'FI Finance','FI Finance','',0,0)," + Environment.NewLine +
            " (8018, 'Contra Entries',2,191,'FI Finance','FI Finance','',0,0)," + Environment.NewLine +
            " (8022, 'Debit Notes',2,191,'FI Finance','FI Finance','',0,0)," + Environment.NewLine +
            " (8024, 'Credit Notes',2,191,'FI Finance','FI Finance','',0,0)," + Environment.NewLine +
            " (8028, 'Opening Balances',2,191,'FI Finance','FI Finance','',0,0)," + Environment.NewLine +
            " (8030, 'BRS',2,191,'FI Finance','FI Finance','',0,0)," + Environment.NewLine +
            " (8034, 'Book Exchange Fluctuation',2,191,'FI Finance','FI Finance','',0,0)," + Environment.NewLine +

           //Inventory
           " (8041,'Opening Stock',2,192,'FI Accounting','Inventory','',0,0)," + Environment.NewLine +
            " (8043,'Shortages',2,192,'FI Accounting','Inventory','',0,0)," + Environment.NewLine +
            " (8046,'Stock Transfers',2,192,'FI Accounting','Inventory','',0,0)," + Environment.NewLine +
            " (8061,'Stock Audit',2,192,'FI Accounting','Inventory','',0,0)," + Environment.NewLine +
            " (8048,'Stock Conversion',2,192,'FI Accounting','Inventory','',0,0)," + Environment.NewLine +
            " (8203,'Stock Transfer To Branch',2,192,'FI Accounting','Inventory','',0,0)," + Environment.NewLine +
            " (8205,'Stock Received From Branch',2,192,'FI Accounting','Inventory','',0,0)," + Environment.NewLine +

            //Purchase
            " (8086,'Purchase Orders',2,193,'FI Accounting','Purchase','',0,0)," + Environment.NewLine +
            " (8088,'Material Receipts',2,193,'FI Accounting','Purchase','',0,0)," + Environment.NewLine +
            " (8090,'Purchase Vouchers',2,193,'FI Accounting','Purchase','',0,0)," + Environment.NewLine +
            " (8092,'Purchase Orders Cancellation',2,193,'FI Accounting','Purchase','',0,0)," + Environment.NewLine +
            " (8094,'Material Returns',2,193,'FI Accounting','Purchase','',0,0)," + Environment.NewLine +
            " (8096,'Purchase Returs',2,193,'FI Accounting','Purchase','',0,0)," + Environment.NewLine +

            //Sales
            " (8126,'Sales Orders',2,194,'FI Accounting','Sales','',0,0)," + Environment.NewLine +
            " (8128,'Deliveries',2,194,'FI Accounting','Sales','',0,0)," + Environment.NewLine +
            " (8130,'Sales Invoices',2,194,'FI Accounting','Sales','',0,0)," + Environment.NewLine +
            " (8132,'Sales Orders Cancellation',2,194,'FI Accounting','Sales','',0,0)," + Environment.NewLine +
            " (8134,'Delivery Returns',2,194,'FI Accounting','Sales','',0,0)," + Environment.NewLine +
            " (8136,'Sales Returns',2,194,'FI Accounting','Sales','',0,0)," + Environment.NewLine +


            //3.Reports
            " (13051,'Trial Balance',3,346,'FI Finance','FI Finance','',0,0)," + Environment.NewLine +
            " (13061,'Profit and Loss',3,346,'FI Finance','FI Finance','',0,0)," + Environment.NewLine +
            " (13065,'Trading and Profit and Loss',3,346,'FI Finance','FI Finance','',0,0)," + Environment.NewLine +
            " (13071,'Balance Sheet',3,346,'FI Finance','FI Finance','',0,0),";

            // Returns the block, which ends with a comma after the 'Balance Sheet' row.
            return Query;
        }
        /// <summary>
        /// Returns the hospital rows. Heading 109 under root 1 takes all masters directly, while
        /// headings 209 and 309, under roots 2 and 3, each split into four sub-headings. The
        /// transaction sub-headings 281, 285, 286 and 289 pair with the report sub-headings 381,
        /// 385, 386 and 389. Each pair is 100 apart, as 209 and 309 are, and has the same caption.
        /// A leaf joins its group only through its parent id. For example, 2806 'IN Patients' runs
        /// to 281, then 209, then root 2, and report 5507 runs to 381, then 309, then root 3.
        /// </summary>
        private string GetHOSMgntMenu()
        {
            // Every row uses 'Hospital Management' in both label columns. The ninth value is 1 on
            // masters 1818, 1825, 1827, 1828, 1843 and 1845 and 0 on every other row in this
            // block. Several In-Patients transaction rows contain extra spaces, such as ' ,' and
            // '0 ,0', which do not change the values. Leaves under one heading are not kept
            // together: the transaction list moves from 285 to 281, then to 289 and 286, and back
            // to 281. The parent id, not the position, decides where each row belongs.
            string Query =


                //HMS
                //Masters
                " (109,'Hospital Management',0,1,'Hospital Management','Hospital Management','',0,0), " + Environment.NewLine +

                //Transaction
                " (209,'Hospital Management',0,2,'Hospital Management','Hospital Management','',0,0), " + Environment.NewLine +
                " (309,'Hospital Management',0,3,'Hospital Management','Hospital Management','',0,0), " + Environment.NewLine +
                " (281,'In-Patients',0,209,'Hospital Management','Hospital Management','',0,0), " + Environment.NewLine +
                " (285,'Out-Patients',0,209,'Hospital Management','Hospital Management','',0,0), " + Environment.NewLine +
                " (286,'Pharmacy',0,209,'Hospital Management','Hospital Management','',0,0), " + Environment.NewLine +
                " (289,'Diagnostics',0,209,'Hospital Management','Hospital Management','',0,0), " + Environment.NewLine +

                //Reports
                " (381,'In-Patients',0,309,'Hospital Management','Hospital Management','',0,0), " + Environment.NewLine +
                " (385,'Out-Patients',0,309,'Hospital Management','Hospital Management','',0,0),  " + Environment.NewLine +
                " (386,'Pharmacy',0,309,'Hospital Management','Hospital Management','',0,0), " + Environment.NewLine +
                " (389,'Diagnostics',0,309,'Hospital Management','Hospital Management','',0,0), " + Environment.NewLine +

               //1.Masters
                " (1805,'Patients',1,109,'Hospital Management','Hospital Management','',0,0)," + Environment.NewLine +
                " (1810,'Doctors',1,109,'Hospital Management','Hospital Management','',0,0), " + Environment.NewLine +
                " (1815,'Disease',1,109,'Hospital Management','Hospital Management','',0,0), " + Environment.NewLine +
                " (1818,'Medicines',1,109,'Hospital Management','Hospital Management','',0,1), " + Environment.NewLine +
                " (1820,'Investigations',1,109,'Hospital Management','Hospital Management','',0,0), " + Environment.NewLine +
                " (1821,'Charges',1,109,'Hospital Management','Hospital Management','',0,0), " + Environment.NewLine +
                " (1822,'Services',1,109,'Hospital Management','Hospital Management','',0,0), " + Environment.NewLine +
                " (1823,'Operations',1,109,'Hospital Management','Hospital Management','',0,0), " + Environment.NewLine +
                " (1825,'Departments',1,109,'Hospital Management','Hospital Management','',0,1), " + Environment.NewLine +
                " (1827,'Insurances',1,109,'Hospital Management','Hospital Management','',0,1), " + Environment.NewLine +
                " (1828,'Specializations',1,109,'Hospital Management','Hospital Management','',0,1), " + Environment.NewLine +
                " (1830,'Designations',1,109,'Hospital Management','Hospital Management','',0,0), " + Environment.NewLine +
                " (1840,'Rooms',1,109,'Hospital Management','Hospital Management','',0,0), " + Environment.NewLine +
                " (1841,'Room Types',1,109,'Hospital Management','Hospital Management','',0,0), " + Environment.NewLine +
                " (1843,'Beds',1,109,'Hospital Management','Hospital Management','',0,1), " + Environment.NewLine +
                " (1845,'Wards',1,109,'Hospital Management','Hospital Management','',0,1), " + Environment.NewLine +


                //2.Transactions
                " (2801,'Appointments Bookings',2,285,'Hospital Management','Hospital Management','',0,0), " + Environment.NewLine +
                " (2803,'Appointments Bookings Cancellations',2,285,'Hospital Management','Hospital Management','',0,0), " + Environment.NewLine +
                " (2804,'Doctor Consultation',2,285,'Hospital Management','Hospital Management','',0,0), " + Environment.NewLine +
                " (2805,'Consultation',2,285,'Hospital Management','Hospital Management','',0,0), " + Environment.NewLine +
                " (2806,'IN Patients',2,281,'Hospital Management','Hospital Management','',0,0), " + Environment.NewLine +
                " (2810,'Search',2,281,'Hospital Management','Hospital Management','',0,0), " + Environment.NewLine +
                " (2812,'Investigations Requests',2,289,'Hospital Management','Hospital Management','',0,0), " + Environment.NewLine +
                " (2814,'Investigations Requests Cancellations',2,289,'Hospital Management','Hospital Management','',0,0), " + Environment.NewLine +
                " (2816,'Investigations Bills',2,289,'Hospital Management','Hospital Management','',0,0), " + Environment.NewLine +
                " (2817,'Investigations Pending Bill Collection',2,289,'Hospital Management','Hospital Management','',0,0), " + Environment.NewLine +
                " (2818,'Investigations Results',2,289,'Hospital Management','Hospital Management','',0,0), " + Environment.NewLine +
                " (2821,'Medicines Purchase Returns',2,286,'Hospital Management','Hospital Management','',0,0), " + Environment.NewLine +
                " (2822,'Medicines Requests',2,286,'Hospital Management','Hospital Management','',0,0), " + Environment.NewLine +
                " (2824,'Medicines Requests Cancellations',2,286,'Hospital Management','Hospital Management','',0,0), " + Environment.NewLine +
                " (2826,'Medicines Sales',2,286,'Hospital Management','Hospital Management','',0,0), " + Environment.NewLine +
                " (2828,'Medicines Sales Returns',2,286,'Hospital Management','Hospital Management','',0,0), " + Environment.NewLine +
                " (2829,'Patient Reciepts Request',2,281,'Hospital Management','Hospital Management','',0,0), " + Environment.NewLine +
                " (2830,'Patient Reciepts',2,281,'Hospital Management','Hospital Management','',0,0), " + Environment.NewLine +
                " (2831,'Patient Reciepts Request Cancellations',2,281,'Hospital Management','Hospital Management','',0,0)," + Environment.NewLine +
                " (2832,'Patient payments',2,281,'Hospital Management','Hospital Management','',0,0), " + Environment.NewLine +
                " (2834,'Room Allocations',2,281,'Hospital Management','Hospital Management','',0,0), " + Environment.NewLine +
                " (2836,'Room Transfers',2,281,'Hospital Management','Hospital Management','',0,0), " + Environment.NewLine +
                " (2839,'Operation Bookings Request',2,281,'Hospital Management' ,'Hospital Management','',0 ,0), " + Environment.NewLine +
                " (2840,'Operation Bookings Request Cancellations',2,281,'Hospital Management' ,'Hospital Management','',0 ,0), " + Environment.NewLine +
                " (2841,'Operation Receipts',2,281,'Hospital Management' ,'Hospital Management','',0 ,0), " + Environment.NewLine +
                " (2843,'Doctor Visits Request',2,281,'Hospital Management' ,'Hospital Management','',0 ,0), " + Environment.NewLine +
                " (2844,'Doctor Visits  Request Cancellations',2,281,'Hospital Management' ,'Hospital Management','',0 ,0), " + Environment.NewLine +
                " (2845,'Doctor Visits',2,281,'Hospital Management','Hospital Management','',0,0), " + Environment.NewLine +
                " (2848,'Other Services Requests',2,281,'Hospital Management','Hospital Management','',0,0), " + Environment.NewLine +
                " (2850,'Other Services Requests Cancellations',2,281,'Hospital Management','Hospital Management','',0,0), " + Environment.NewLine +
                " (2852,'Other Services Receipts',2,281,'Hospital Management','Hospital Management','',0,0), " + Environment.NewLine +
                " (2855,'Final Bill',2,281,'Hospital Management','Hospital Management','',0,0), " + Environment.NewLine +
                " (2857,'Discharge Summary',2,281,'Hospital Management','Hospital Management','',0,0), " + Environment.NewLine +


                //3.Reports
                " (5501,'Appointments Booking Report',3,385,'Hospital Management','Hospital Management','',0,0), " + Environment.NewLine +
                " (5502,'Pending Appointments Booking Report',3,385,'Hospital Management','Hospital Management','',0,0), " + Environment.NewLine +
                " (5503,'Appointments Bookings Cancellations Report',3,385,'Hospital Management','Hospital Management','',0,0), " + Environment.NewLine +
                " (5504,'Out Patients Report',3,385,'Hospital Management','Hospital Management','',0,0), " + Environment.NewLine +
                " (5505,'Pending Out Patients Report',3,385,'Hospital Management','Hospital Management','',0,0), " + Environment.NewLine +
                " (5506,'Out Patient Receipts Report',3,385,'Hospital Management','Hospital Management','',0,0), " + Environment.NewLine +
                " (5507,'IN Patients Report',3,381,'Hospital Management','Hospital Management','',0,0)," + Environment.NewLine +
                " (5508,'Admitted Patients Report',3,381,'Hospital Management','Hospital Management','',0,0), " + Environment.NewLine +
                " (5509,'Admitted Patients Detail Report',3,381,'Hospital Management','Hospital Management','',0,0), " + Environment.NewLine +
                " (5510,'Patients Search Report',3,381,'Hospital Management','Hospital Management','',0,0), " + Environment.NewLine +
                " (5511,'Patients Ledger Report',3,381,'Hospital Management','Hospital Management','',0,0)," + Environment.NewLine +
                " (5512,'Investigations Requests Report',3,389,'Hospital Management','Hospital Management','',0,0), " + Environment.NewLine +
                " (5513,'Pending Investigations Requests Report',3,389,'Hospital Management','Hospital Management','',0,0), " + Environment.NewLine +
                " (5514,'Investigations Requests Cancellations Report',3,389,'Hospital Management','Hospital Management','',0,0), " + Environment.NewLine +
                " (5516,'Investigations Bills Report',3,389,'Hospital Management','Hospital Management','',0,0), " + Environment.NewLine +
                " (5517,'Investigations PendingBill Collection Report',3,389,'Hospital Management','Hospital Management','',0,0), " + Environment.NewLine +
                " (5518,'Investigations Result Report',3,389,'Hospital Management','Hospital Management','',0,0), " + Environment.NewLine +
                " (5519,'Investigations Pending Bills Report',3,389,'Hospital Management','Hospital Management','',0,0), " + Environment.NewLine +
                " (5521,'Medicines Purchase Returns Report',3,386,'Hospital Management','Hospital Management','',0,0), " + Environment.NewLine +
                " (5522,'Medicines Requests Report',3,386,'Hospital Management','Hospital Management','',0,0), " + Environment.NewLine +
                " (5523,'Pending Medicines Requests Report',3,386,'Hospital Management','Hospital Management','',0,0), " + Environment.NewLine +
                " (5524,'Medicines Requests Cancellations Report',3,386,'Hospital Management','Hospital Management','',0,0), " + Environment.NewLine +
                " (5526,'Medicines Reciepts Report',3,386,'Hospital Management','Hospital Management','',0,0), " + Environment.NewLine +
                " (5528,'Medicines Returns Report',3,386,'Hospital Management','Hospital Management','',0,0), " + Environment.NewLine +
                " (5529,'Patient Reciepts Request Report',3,381,'Hospital Management','Hospital Management','',0,0), " + Environment.NewLine +
                " (5530,'Patient Reciepts Report',3,381,'Hospital Management','Hospital Management','',0,0), " + Environment.NewLine +
                " (5531,'OP With Next Appointment Date Report',3,385,'Hospital Management','Hospital Management','',0,0), " + Environment.NewLine +
                " (5532,'Patient payments Report',3,381,'Hospital Management','Hospital Management','',0,0), " + Environment.NewLine +
                " (5534,'Room Allocations Report',3,381,'Hospital Management','Hospital Management','',0,0), " + Environment.NewLine +
                " (5536,'Room Transfers Report',3,381,'Hospital Management','Hospital Management','',0,0), " + Environment.NewLine +
                " (5537,'Room Status Report',3,381,'Hospital Management','Hospital Management','',0,0), " + Environment.NewLine +
                " (5538,'Other Services Requests Report',3,381,'Hospital Management','Hospital Management','',0,0), " + Environment.NewLine +
                " (5539,'Pending Other Services Requests Report',3,381,'Hospital Management','Hospital Management','',0,0), " + Environment.NewLine +
                " (5540,'Other Services Requests Cancellations Report',3,381,'Hospital Management','Hospital Management','',0,0), " + Environment.NewLine +
                " (5542,'Other Services Receipts Report',3,381,'Hospital Management','Hospital Management','',0,0), " + Environment.NewLine +
                " (5543,'Pending Patient Reciepts Request Report',3,381,'Hospital Management','Hospital Management','',0,0), " + Environment.NewLine +
                " (5544,'Patient Reciepts Request Cancellations Report',3,381,'Hospital Management','Hospital Management','',0,0), " + Environment.NewLine +
                " (5546,'Operation Bookings Request Report',3,381,'Hospital Management','Hospital Management','',0,0), " + Environment.NewLine +
                " (5547,'Pending Operations Bookings Request Report',3,381,'Hospital Management','Hospital Management','',0,0), " + Environment.NewLine +
                " (5549,'Operation Bookings Request Cancellations Report',3,381,'Hospital Management','Hospital Management','',0,0), " + Environment.NewLine +
                " (5551,'Operation Receipts Report',3,381,'Hospital Management','Hospital Management','',0,0), " + Environment.NewLine +
                " (5552,'Pending Operations Receipts Report',3,381,'Hospital Management','Hospital Management','',0,0), " + Environment.NewLine +
                " (5555,'Doctor Visits Requests Report',3,381,'Hospital Management','Hospital Management','',0,0), " + Environment.NewLine +
                " (5556,'Pending Doctor Visits Request Report',3,381,'Hospital Management','Hospital Management','',0,0), " + Environment.NewLine +
                " (5557,'Doctor Visits Request Cancellations Report',3,381,'Hospital Management','Hospital Management','',0,0), " + Environment.NewLine +
                " (5560,'Doctor Visits Report',3,381,'Hospital Management','Hospital Management','',0,0), " + Environment.NewLine +
                " (5561,'Pending Doctor Visits Report',3,381,'Hospital Management','Hospital Management','',0,0), " + Environment.NewLine +
                " (5565,'Final Bill Report',3,381,'Hospital Management','Hospital Management','',0,0), " + Environment.NewLine +
                " (5570,'Discharge Summary Report',3,381,'Hospital Management','Hospital Management','',0,0)," + Environment.NewLine +
                " (5575,'Collection Report',3,381,'Hospital Management','Hospital Management','',0,0)," + Environment.NewLine +
                " (5578,'Medicines Sales Summary',3,386,'Hospital Management','Hospital Management','',0,0),";

            // Returns the block. Its last row, 5578 'Medicines Sales Summary', sits under the
            // Pharmacy report heading 386, and like every row here it ends with a comma.
            return Query;

        }

        /// <summary>
        /// Returns the parking rows together with luggage storage rows. Parking has only a
        /// transaction heading, 293 under root 2, and a report heading, 393 under root 3; there is
        /// no kind-1 heading or master row. The luggage rows carry 'Others' in both label columns
        /// and point at parents 210 and 399, which none of the methods here emit. Their place in
        /// the tree therefore depends on rows with those ids being present.
        /// </summary>
        private string GetParkingMenu()
        {
            // Report ids are not in numeric order in the text; 5113 appears before 5111. Two rows
            // contain extra spaces, '0,0 )' in 5105 and ') ,' in 5109, which leave the values
            // unchanged. Luggage transaction rows use kind 2 and luggage report rows use kind 3,
            // the same kind numbers as the parking rows, although their parents are different
            // headings.
            string Query =
                //Transaction  
                " (293,'Parking',0,2,'Parking','Parking','',0,0), " + Environment.NewLine +

                //Reports        
                " (393,'Parking',0,3,'Parking','Parking','',0,0), " + Environment.NewLine +

                    //2.Transactions
                    " (2591,'Vehicle In',2,293,'Parking','Parking','',0,0), " + Environment.NewLine +
                    " (2593,'Vehicle Out',2,293,'Parking','Parking','',0,0), " + Environment.NewLine +
                    " (2595,'Vehicle In And Out',2,293,'Parking','Parking','',0,0), " + Environment.NewLine +
                    " (2598,'Parking Configuration',2,293,'Parking','Parking','',0,0)," + Environment.NewLine +

                    //Parking Reports
                    " (5101,'Vehicle In Report',3,393,'Parking','Parking','',0,0), " + Environment.NewLine +
                    " (5103,'Vehicle Out Report',3,393,'Parking','Parking','',0,0), " + Environment.NewLine +
                    " (5105,'Remaining Vehicles Report',3,393,'Parking','Parking','',0,0 )," + Environment.NewLine +
                    " (5107,'Daily Collection Report',3,393,'Parking','Parking','',0,0)," + Environment.NewLine +
                    " (5109,'Un Settlement Report',3,393,'Parking','Parking','',0,0) , " + Environment.NewLine +
                    " (5113,'User Shift Wise Vehicle In And Out Report',3,393,'Parking','Parking','',0,0), " + Environment.NewLine +
                    " (5111,'Settlement Report',3,393,'Parking','Parking','',0,0), " + Environment.NewLine +



                    //Luggage Storage Booking
                    " (9211,'Luggage Bookings',2,210,'Others','Others','',0,0), " + Environment.NewLine +
                    " (9213,'Luggage Deliveries',2,210,'Others','Others','',0,0), " + Environment.NewLine +

                    //Reports
                    " (9221,'Luggage Bookings Report',3,399,'Others','Others','',0,0), " + Environment.NewLine +
                    " (9223,'Luggage Deliveries Report',3,399,'Others','Others','',0,0), " + Environment.NewLine +
                    " (9224,'Remaining Luggage Report',3,399,'Others','Others','',0,0), " + Environment.NewLine +
                    " (9226,'Luggage Daily Collection Report',3,399,'Others','Others','',0,0), " + Environment.NewLine +
                    " (9228,'Luggage Unsettlement Report',3,399,'Others','Others','',0,0)," + Environment.NewLine +
                    " (9229,'Luggage Settlement Report',3,399,'Others','Others','',0,0)," + Environment.NewLine +
                    " (9231,'User Shift Wise Luggage Booking And Delivery Report',3,399,'Others','Others','',0,0),";

            // The returned string ends with a comma after row 9231, like the other blocks, so it
            // can be joined in front of or behind any of them.
            return Query;
        }
    }
}
