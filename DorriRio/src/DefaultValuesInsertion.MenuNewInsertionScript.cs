/*
 * Builds a single SQL Server script, returned as one string, that seeds the dbo.Menu table with
 * two INSERT ... VALUES statements. Each statement is made of hand-written row tuples plus row
 * text spliced in from helper methods on the same partial class. The first statement ends at the
 * row whose first value is 3248, because it is the only tuple in that block with no trailing
 * comma. The second statement starts at the next INSERT keyword and ends at row 5810. The method
 * only builds and returns the text; running it is left to the caller.
 */
using System;
using System.Collections.Generic;

namespace DorriRio
{
    public partial class DefaultValuesInsertion
    {
        /// <summary>
        /// Returns the seed text and has no other effect. It calls 19 helpers in a fixed order:
        /// GetHotelManagementMenu and GetRetailMenu go inside the first INSERT, and the other 17 go
        /// inside the second. Their output is joined in as-is, so each one must return
        /// comma-separated tuples that end with a trailing comma, because the text after every
        /// helper starts straight with another tuple. A helper that returns an empty string still
        /// leaves valid syntax. A helper whose output lacks the final comma breaks the whole batch.
        /// SQL Server allows at most 1000 rows in one VALUES list, and each statement's count
        /// includes its helpers' rows.
        /// </summary>
        public string GetMenuNewDefaultValuesInsertionScript()
        {
            // Each tuple carries nine values in table column order, since no column list is given.
            // Some rows quote their numbers ('1') and others don't (1), and both depend on the
            // server converting them to the column types. The fourth value often equals the first
            // value of another row, forming chains. For example, 3081 'Ledger' points to 313, 313
            // points to 301, and 301 points to 3, whose fourth value is 0. Environment.NewLine is
            // only whitespace to SQL. A tuple added before the 3248 row needs a trailing comma,
            // and the 3248 row and the 5810 row must keep having none.
            return @" INSERT INTO dbo.Menu Values " + Environment.NewLine + 
                @" ('1','Masters','0','0','General','General','','0','0'),  " + Environment.NewLine +                   
                @" ('2','Transactions','0','0','General','General','','0','0'),  " + Environment.NewLine +                   
                @" ('3','Reports','0','0','General','General','','0','0'), " + Environment.NewLine +                   
                @" ('98','Settings','0','0','General','General','','0','0'), " + Environment.NewLine +                  
                @" ('99','Tools','0','0','General','General','','0','0'), " + Environment.NewLine +                   
                @" ('100','Help','0','0','General','General','','0','0'), " + Environment.NewLine +                    
                @" ('101','General','0','1','General','General','','0','0'), " + Environment.NewLine +                    
                @" ('103','Inventory','0','1','General','General','','0','0'),  " + Environment.NewLine +                                      
                @" ('201','Finance','0','2','Finance','Finance','','0','0')," + Environment.NewLine +                    
                @" ('202','Inventory','0','200','Accounting','Accounting','','0','0'), " + Environment.NewLine +                    
                @" ('203','Purchase','0','200','Accounting','Accounting','','0','0'), " + Environment.NewLine +                    
                @" ('204','Sales','0','200','Accounting','Accounting','','0','0'), " + Environment.NewLine +                    
                @" (210,'Others','0','2','Others','Others','','0','0'), " + Environment.NewLine +                    
                @" ('301','Finance','0','3','Finance','Finance','','0','0')," + Environment.NewLine +                    
                @" ('302','Inventory','0','300','Accounting','Accounting','','0','0'), " + Environment.NewLine +                 
                @" ('303','Purchase','0','300','Accounting','Accounting','','0','0'), " + Environment.NewLine +                    
                @" ('304','Sales','0','300','Accounting','Accounting','','0','0')," + Environment.NewLine +                    
                @" ('311','Listing Reports','0','301','Finance','Finance','','0','0'), " + Environment.NewLine +                    
                @" ('312','Statements','0','301','Finance','Finance','','0','0'), " + Environment.NewLine +                    
                @" ('313','Ledger','0','301','Finance','Finance','','0','0')," + Environment.NewLine +                    
                @" ('314','Balances','0','301','Finance','Finance','','0','0'), " + Environment.NewLine +                    
                @" ('315','Books','0','301','Finance','Finance','','0','0')," + Environment.NewLine +                    
                @" ('316','Tax Reports','0','301','Finance','Finance','','0','0')," + Environment.NewLine +                    
                @" ('391', 'Master Reports','0','3','General','General','','0','0'), " + Environment.NewLine +               
                @" ('399','Others','0','3','Others','Others','','0','0'), " + Environment.NewLine +                    
                @" ('981','Importing','0','98','General','General','','0','0')," + Environment.NewLine +  
                @" ('990','Security','0','99','General','General','','0','0'), " + Environment.NewLine +                    
                @" ('991','Configuration','0','99','General','General','','0','0'), " + Environment.NewLine +                    
                @" ('1002','Accounts','1','101','General','General','','0','0'), " + Environment.NewLine +                    
                @" ('1003','Customer Accounts','1','101','General','General','','0','0')," + Environment.NewLine +                    
                @" ('1004','Supplier Accounts','1','101','General','General','','0','0'), " + Environment.NewLine +                    
                @" ('1005','Cash Accounts','1','101','General','General','','0','0')," + Environment.NewLine +                    
                @" ('1006','Bank Accounts','1','101','General','General','','0','0'), " + Environment.NewLine +                    
                @" ('1007','Sales Accounts','1','101','General','General','','0','0')," + Environment.NewLine +                    
                @" ('1008','Purchase Accounts','1','101','General','General','','0','0'), " + Environment.NewLine +                    
                @" ('1101','Branches','1','101','General','General','','0','0'), " + Environment.NewLine +                    
                @" ('1102','Locations','1','101','General','General','','0','0'), " + Environment.NewLine +                    
                @" ('1104','Price Lists','1','101','General','General','','0','0')," + Environment.NewLine +  
                @" ('1105','Voucher Types','1','101','General','General','','0','1'), " + Environment.NewLine +             
                @" ('1106','Executives','1','101','General','General','','0','1'), " + Environment.NewLine +
                @" ('1107','Tax Classes','1','101','General','General','','0','0'),"+ Environment.NewLine + 
                @" ('1108','Tax Rates','1','101','General','General','','0','0')," + Environment.NewLine +
                @" ('1113','Cost Centres','1','101','General','General','',0,1)," + Environment.NewLine +
                @" ('1116', 'Reasons','1','101', 'General', 'General','','0','1')," + Environment.NewLine +
                @" ('1181','Agents','1','101','General','General','','0','1')," + Environment.NewLine +
                @" ('1182','Transporters','1','101','General','General','','0','1'), " + Environment.NewLine +
                @" ('1119','Products','1','103','General','General','','0','0'), " + Environment.NewLine +
                @" ('1120','Units','1','103','General','General','','0','0')," + Environment.NewLine +
                @" ('1121','Product Brands','1','103','General','General','','0','0')," + Environment.NewLine +
                @" ('1123','Product Categories','1','103','General','General','','0','0')," + Environment.NewLine +
                @" ('1124','Product Sub Categories','1','103','General','General','','0','0'), " + Environment.NewLine +
                @" (9820,'Import Teachers',98,981,'General','General','',0,'0')," + Environment.NewLine + 
                @" ('2002','Party Receipts','2','201','Finance','Finance','','0','0'), " + Environment.NewLine +                   
                @" ('2003','Party Payments','2','201','Finance','Finance','','0','0'), " + Environment.NewLine +                   
                @" ('2004','Cash Receipts','2','201','Finance','Finance','','0','0'), " + Environment.NewLine +                  
                @" ('2005','Cash Payments','2','201','Finance','Finance','','0','0')," + Environment.NewLine +                   
                @" ('2008','Bank Receipts','2','201','Finance','Finance','','0','0'), " + Environment.NewLine +                   
                @" ('2009','Bank Payments','2','201','Finance','Finance','','0','0'), " + Environment.NewLine +                   
                @" ('2016','Journal Entries','2','201','Finance','Finance','','0','0'), " + Environment.NewLine +                   
                @" ('2018','Contra Entries','2','201','Finance','Finance','','0','0'), " + Environment.NewLine +                    
                @" ('2022','Debit Notes','2','201','Finance','Finance','','0','0')," + Environment.NewLine +                    
                @" ('2024','Credit Notes','2','201','Finance','Finance','','0','0'), " + Environment.NewLine +                    
                @" ('2028','Opening Balances','2','201','Finance','Finance','','0','0'), " + Environment.NewLine +                    
                @" ('2030','BRS','2','201','Finance','Finance','','0','0'), " + Environment.NewLine +                    
                @" (2034,'Book Exchange Fluctuation',2,201,'Finance','Finance','',0,'0')," + Environment.NewLine +
                @" (2039,'Receivables Payables Setoff',2,201,'Finance','Finance','',0,0), " + Environment.NewLine +
                @" ('2041','Opening Stock','2','202','Accounting','Inventory','','0','0')," + Environment.NewLine +
                @" ('2042','Excess','2','202','Accounting','Inventory','','0','0')," + Environment.NewLine +
                @" ('2043','Shortages','2','202','Accounting','Inventory','','0','0')," + Environment.NewLine +
                @" ('2044','Internal Consumption','2','202','Accounting','Inventory','','0','0'), " + Environment.NewLine +
                @" ('2086','Purchase Orders','2','203','Accounting','Purchase','','0','0'), " + Environment.NewLine +                   
                @" ('2088','Material Receipts','2','203','Accounting','Purchase','','0','0')," + Environment.NewLine +                   
                @" ('2083','Proforma Purchases','2','203','Accounting','Purchase','','0','0')," + Environment.NewLine +
                @" ('2090','Purchase Vouchers','2','203','Accounting','Purchase','','0','0')," + Environment.NewLine +
                @" (2091,'Purchase Vouchers Against Material Receipts', 2, 203, 'Accounting','Purchase','',0,1)," + Environment.NewLine +
                @" ('2092','Purchase Orders Cancellation','2','203','Accounting','Purchase','','0','0')," + Environment.NewLine +
                @" ('2096','Purchase Returns','2','203','Accounting','Purchase','','0','0'), " + Environment.NewLine +                   
                @" ('2126','Sales Orders','2','204','Accounting','Sales','','0','0'), " + Environment.NewLine +                 
                @" ('2128','Deliveries','2','204','Accounting','Sales','','0','0')," + Environment.NewLine +
                @" ('2123','Proforma Sales','2','204','Accounting','Sales','','0','0')," + Environment.NewLine +
                @" ('2130','Sales Invoices','2','204','Accounting','Sales','','0','0')," + Environment.NewLine +
                @" ('2132','Sales Orders Cancellation','2','204','Accounting','Sales','','0','0')," + Environment.NewLine +
                @" ('2134','Delivery Returns','2','204','Accounting','Sales','','0','0')," + Environment.NewLine +
                @" ('2136','Sales Returns','2','204','Accounting','Sales','','0','0')," + Environment.NewLine +
                @" (2145,'Landevel Retail POS',2,204,'Accounting','Sales','',0,0), " + Environment.NewLine +                                                        
                @" ('3002','Party Receipts Report','3','311','Finance','Finance','','0','0')," + Environment.NewLine +
                @" ('3003','Party Payments Report','3','311','Finance','Finance','','0','0')," + Environment.NewLine +
                @" ('3004','Cash Receipts Report','3','311','Finance','Finance','','0','0')," + Environment.NewLine +
                @" ('3005','Cash Payments Report','3','311','Finance','Finance','','0','0')," + Environment.NewLine +
                @" ('3008','Bank Receipts Report','3','311','Finance','Finance','','0','0'), " + Environment.NewLine +
                @" ('3009','Bank Payments Report','3','311','Finance','Finance','','0','0')," + Environment.NewLine +
                @" ('3016','Journal Entries Report','3','311','Finance','Finance','','0','0')," + Environment.NewLine +
                @" ('3018','Contra Entries Report','3','311','Finance','Finance','','0','0'), " + Environment.NewLine +
                @" ('3022','Debit Notes Report','3','311','Finance','Finance','','0','0')," + Environment.NewLine +
                @" ('3024','Credit Notes Report','3','311','Finance','Finance','','0','0')," + Environment.NewLine +
                @" ('3028','Opening Balances Report','3','311','Finance','Finance','','0','0')," + Environment.NewLine +
                @" ('3030','Bank Reconciliation Statement','3','311','Finance','Finance','','0','0')," + Environment.NewLine +
                @" ('3051','Trial Balance','3','312','Finance','Finance','','0','0'), " + Environment.NewLine +
                @" ('3061','Profit and Loss','3','312','Finance','Finance','','0','0')," + Environment.NewLine +
                @" ('3071','Balance Sheet','3','312','Finance','Finance','','0','0')," + Environment.NewLine +
                @" ('3081','Ledger','3','313','Finance','Finance','','0','0'), " + Environment.NewLine +
                @" ('3091','Ledger Summary','3','313','Finance','Finance','','0','0'), " + Environment.NewLine +
                @" ('3093','Ledger All Accounts','3','313','Finance','Finance','','0','0'), " + Environment.NewLine +
                @" ('3096','Ledger With Product Details','3','313','Finance','Finance','','0','0')," + Environment.NewLine +
                @" ('3101','Balances All','3','314','Finance','Finance','','0','0')," + Environment.NewLine +
                @" ('3105','Customer Balances', '3','314','Finance','Finance','','0','0')," + Environment.NewLine +
                @" ('3106','Supplier Balances', '3','314','Finance','Finance','','0','0')," + Environment.NewLine + 
                @" ('3107','Customer Balances Ageing', '3','314','Finance','Finance','','0','0')," + Environment.NewLine +
                @" ('3108','Supplier Balances Ageing', '3','314','Finance','Finance','','0','0')," + Environment.NewLine +
                @" ('3109','Customer Bill Wise Ageing Report By Pendings', '3','314','Finance','Finance','','0','0')," + Environment.NewLine +
                @" ('3111','Receivable Balances','3','314','Finance','Finance','','0','0')," + Environment.NewLine +
                @" ('3121','Payable Balances','3','314','Finance','Finance','','0','0'), " + Environment.NewLine +
                @" ('3141','Cash Book','3','315','Finance','Finance','','0','0')," + Environment.NewLine +
                @" ('3151','Bank Book','3','315','Finance','Finance','','0','0')," + Environment.NewLine +
                @" ('3161','Day Book','3','315','Finance','Finance','','0','0'), " + Environment.NewLine +
                @" ('3162','Day Book Summary','3','315','Finance','Finance','','0','0'), " + Environment.NewLine +
                @" ('3171','VAT Report','3','316','Finance','Finance','','0','0')," + Environment.NewLine +
                @" ('3212','Stock Ledger','3','302','Accounting','Inventory','','0','0')," + Environment.NewLine +
                @"  ('3216','Stock Balances','3','302','Accounting','Inventory','','0','0')," + Environment.NewLine +
                @" ('3217','Stock Balances Summary','3','302','Accounting','Inventory','','0','0')," + Environment.NewLine +
                @" ('3221','Stock Valuation','3','302','Accounting','Inventory','','0','0')," + Environment.NewLine +
                @" (3230,'Item Wise Profitability Summary Report',3,302,'Accounting','Inventory','',0,1)," + Environment.NewLine +
                @" ('3241','Opening Stock Report','3','302','Accounting','Inventory','','0','0')," + Environment.NewLine +
                @" ('3242','Excess Report','3','302','Accounting','Inventory','','0','0')," + Environment.NewLine +
                @" ('3243','Shortages Report','3','302','Accounting','Inventory','','0','0'), " + Environment.NewLine +
                @" ('3244','Internal Consumption Report','3','302','Accounting','Inventory','','0','0')," + Environment.NewLine +
                @" ('3283','Proforma Purchases Report','3','303','Accounting','Purchase','','0','0')," + Environment.NewLine +
                @" ('3286','Purchase Orders Report','3','303','Accounting','Purchase','','0','0')," + Environment.NewLine +
                @" ('3287','Pending Purchase Orders Report','3','303','Accounting','Purchase','','0','0')," + Environment.NewLine +
                @" ('3288','Material Receipts Report','3','303','Accounting','Purchase','','0','0')," + Environment.NewLine +
                @" ('3289','Pending Material Receipts Report','3','303','Accounting','Purchase','','0','0'), " + Environment.NewLine +
                @" ('3290','Purchase Vouchers Report','3','303','Accounting','Purchase','','0','0'), " + Environment.NewLine +
                @" ('3291','Purchase Vouchers Against Material Receipts Report','3','303','Accounting','Purchase','','0',1), " + Environment.NewLine +
                @" ('3292','Purchase Orders Cancellation Report','3','303','Accounting','Purchase','','0','0')," + Environment.NewLine +                
                @" ('3294','Material Returns Report','3','303','Accounting','Purchase','','0','0'), " + Environment.NewLine +                
                @" ('3296','Purchase Returns Report','3','303','Accounting','Purchase','','0','0')," + Environment.NewLine +
                @" ('3298','Purchase Book','3','303','Accounting','Purchase','','0','0')," + Environment.NewLine +                
                @" ('3326','Sales Orders Report','3','304','Accounting','Sales','','0','0')," + Environment.NewLine +                
                @" ('3327','Pending Sales Orders Report','3','304','Accounting','Sales','','0','0')," + Environment.NewLine +                
                @" ('3328','Deliveries Report','3','304','Accounting','Sales','','0','0')," + Environment.NewLine +                
                @" ('3329','Pending Deliveries Report','3','304','Accounting','Sales','','0','0')," + Environment.NewLine +
                @" ('3323','Proforma Sales Report','3','304','Accounting','Sales','','0','0')," + Environment.NewLine +                
                @" ('3330','Sales Invoices Report','3','304','Accounting','Sales','','0','0')," + Environment.NewLine +                
                @" ('3332','Sales Orders Cancellation Report','3','304','Accounting','Sales','','0','0')," + Environment.NewLine +               
                @" ('3334','Delivery Returns Report','3','304','Accounting','Sales','','0','0')," + Environment.NewLine +                 
                @" ('3336','Sales Returns Report','3','304','Accounting','Sales','','0','0')," + Environment.NewLine +                
                @" ('3340','Sales Book','3','304','Accounting','Sales','','0','0')," + Environment.NewLine +                
                @" ('3351','Party Wise Product Wise Sales Report','3','304','Accounting','Sales','','0','0')," + Environment.NewLine +                
                @" ('3352','Party Wise Product Wise Sales Summary Report','3','304','Accounting','Sales','','0','0')," + Environment.NewLine +                
                @" ('3353','Product Wise Sales Summary Report','3','304','Accounting','Sales','','0','0')," + Environment.NewLine +                
                @" ('3354','Party Wise Sales Summary Report','3','304','Accounting','Sales','','0','0')," + Environment.NewLine +
                @" ('3581', 'All Masters Report','3','391','General','General','','0','0')," + Environment.NewLine +               
                @" ('3582', 'Products Report With Attributes','3','391','General','General','','0','0')," + Environment.NewLine +
                @" ('3585', 'Products Rates Report','3','391','General','General','','0','0')," + Environment.NewLine +
                @" ('3589','Products Report','3','391','General','General','','0','0')," + Environment.NewLine +                      
                @" ('3590','Party With Properties Report','3','391','General','General','','0','0')," + Environment.NewLine +                      
                @" ('9801','Change Password','98','98','General','General','','0','0')," + Environment.NewLine +                    
                @" ('9802','Backup','98','98','General','General','','0','0')," + Environment.NewLine +                    
                @" ('9803','Application Settings','98','98','General','General','','0','0'), " + Environment.NewLine +                   
                @" ('9804','User Shortcuts','98','98','General','General','','0','0'), " + Environment.NewLine +                    
                @" ('9811','Import Masters','98','981','General','General','','0','0'),"+ Environment.NewLine +                    
                @" ('9812','Import Products','98','981','General','General','','0','0'), "+ Environment.NewLine +                    
                @" ('9813','Import Accounts','98','981','General','General','','0','0'), " + Environment.NewLine +                    
                @" ('9850','Print Barcodes','98','98','General','General','','0','0')," + Environment.NewLine +                    
                @" ('9855','General Settings','99','99','General','General','','0','0')," + Environment.NewLine +                   
                @" ('9900','Company Info','99','99','General','General','','0','0'), " + Environment.NewLine +                    
                @" ('9901','Users','99','990','General','General','','0','0'), " + Environment.NewLine +                    
                @" ('9902','User Roles','99','990','General','General','','0','0')," + Environment.NewLine +                    
                @" ('9905','User Rights','99','990','General','General','','0','0')," + Environment.NewLine +                    
                @" ('9912','Transaction Configuration','99','991','General','General','','0','0'),"+ Environment.NewLine +                    
                @" ('9913','Report Configuration','99','991','General','General','','0','0'),"+ Environment.NewLine +                    
                @" ('9917','Email Configuration', '99','99','General','General','','0','0')," + Environment.NewLine +                    
                @" ('9921','Options','99','99','General','General','','0','0'), " + Environment.NewLine +                    
                @" ('9927','Preferences','99','99','General','General','','0','0')," + Environment.NewLine +                    
                @" ('9938','Menu Configuration','99','99','General','General','','0','0')," + Environment.NewLine +                    
                @" ('9980','About Us','100','100','General','General','','0','0'), " + Environment.NewLine +   
                @" (1685,'Barcode Policy',1,101,'General','General','',0,'0'),"+ Environment.NewLine +
                @" (2075,'Purchase Planning',2,203,'Accounting','Purchase','',0,1),"+ Environment.NewLine +     
                @" (2077,'Purchase Requisitions',2,203,'Accounting','Purchase','',0,1),"+ Environment.NewLine +     
                @" (2079,'Purchase Requisitions Cancellation',2,203,'Accounting','Purchase','',0,1),"+ Environment.NewLine +     
                @" (2081,'Purchase Orders Helper',2,203,'Accounting','Purchase','',0,1),"+ Environment.NewLine +
                @" (2098,'Define Inventory Levels',2,202,'Accounting','Purchase','',0,1),"+ Environment.NewLine +
                @" (2100,'Define Purchase Prices',2,203,'Accounting','Purchase','',0,1),"+ Environment.NewLine +
                @" (2102,'Define Preferred Vendors',2,203,'Accounting','Purchase','',0,1),"+ Environment.NewLine +
                @" (2104,'Rejected Stock Sent To HO',2,202,'Accounting','Inventory','',0,'1'),"+ Environment.NewLine +
                @" (2106,'Rejected Stock Received From Branches',2,203,'Accounting','Purchase','',0,1),"+ Environment.NewLine +
                @" (2108,'Purchase Returns Against Rejected Stock',2,203,'Accounting','Purchase','',0,1),"+ Environment.NewLine +
                @" (2110,'Purchase Price Difference Entry',2,203,'Accounting','Purchase','',0,1),"+ Environment.NewLine +
                @" (2201,'Stock Transfers Between Bins',2,202,'Accounting','Inventory','',0,1),"+ Environment.NewLine +
                @" (2203,'Stock Transfer To Branch',2,202,'Accounting','Inventory','',0,'1'),"+ Environment.NewLine +
                @" (2205,'Stock Received From Branch',2,202,'Accounting','Inventory','',0,'1'),"+ Environment.NewLine +
                @" (2207,'Funds Transfer To Branch',2,201,'Finance','Finance','',0,'1'),"+ Environment.NewLine +
                @" (2209,'Funds Received From Branch',2,201,'Finance','Finance','',0,'1'),"+ Environment.NewLine +
                @" (1145,'Branch Zones','1','101','General','General','','0','1'),"+ Environment.NewLine +
                @" (1147,'Storage Bins','1','101','General','General','','0','0'),"+ Environment.NewLine +
                @" (1187,'Currencies','1','101','General','General','','0','1'),"+ Environment.NewLine +
                @" (1188,'Exchange Rate Types','1','101','General','General','','0','1'),"+ Environment.NewLine +
                @" (1190,'Assign Exchange Rates Report','3','101','General','General','','0','1'),"+ Environment.NewLine +
                @" (1189,'Assign Exchange Rates','1','101','General','General','','0','1'),"+ Environment.NewLine +
                @" (3357,'Stock Transfers Between Bins Report',3,302,'Accounting','Inventory','',0,1),"+ Environment.NewLine +
                @" (3359,'Stock Transfer To Branch Report',3,302,'Accounting','Inventory','',0,'1'),"+ Environment.NewLine +
                @" (3371,'Stock Received From Branch Report',3,302,'Accounting','Inventory','',0,'1'),"+ Environment.NewLine +
                @" (3373,'Funds Transfer To Branch Report',3,311,'Finance','Finance','',0,'1'),"+ Environment.NewLine +
                @" (3375,'Funds Received From Branch Report',3,311,'Finance','Finance','',0,'1'),"+ Environment.NewLine +
                @" (3279,'Purchase Requisitions Cancellation Report',3,303,'Accounting','Purchase','',0,1),"+ Environment.NewLine +
                @" (3277,'Purchase Requisitions Report',3,303,'Accounting','Purchase','',0,1),"+ Environment.NewLine +
                @" (3300,'Define Inventory Levels Report',3,302,'Accounting','Inventory','',0,1),"+ Environment.NewLine +
                @" (3331,'Sales Invoices Time Range Report',3,304,'Accounting','Sales','',0,1),"+ Environment.NewLine +
                @" (3302,'Define Purchase Prices Report',3,303,'Accounting','Purchase','',0,1),"+ Environment.NewLine +
                @" (3304,'Define Preferred Vendors Report',3,303,'Accounting','Purchase','',0,1),"+ Environment.NewLine +
                @" (3306,'Rejected Stock Sent To HO Report',3,302,'Accounting','Inventory','',0,'1'),"+ Environment.NewLine +
                @" (3308,'Rejected Stock Received From Branches Report',3,303,'Accounting','Purchase','',0,1),"+ Environment.NewLine +
                @" (3310,'Purchase Returns Against Rejected Stock Report',3,303,'Accounting','Purchase','',0,1),"+ Environment.NewLine +
                @" (3414,'Barcode Wise Fast Moving Products Report',3,304,'Accounting','Sales','',0,1),"+ Environment.NewLine +
                @" (3416,'Barcode Wise Slow Moving Products Report',3,304,'Accounting','Sales','',0,1),"+ Environment.NewLine +
                @" (3466,'Sales Invoices With Payment Details',3,304,'Accounting','Sales','',0,1),"+ Environment.NewLine +
                @" (3236,'Barcode Wise Stock Ageing Report',3,302,'Accounting','Inventory','',0,1),"+ Environment.NewLine +
                @" (3402,'Sales Analysis Yearly Report',3,304,'Accounting','Sales','',0,1),"+ Environment.NewLine +
                @" (9960,'Synchronization',98,98,'General','General','',0,'0'),"+ Environment.NewLine +
                @" (9958,'Set Branch Status',99,99,'General','General','',0,'0'),"+ Environment.NewLine +
                @" (3278,'Pending Purchase Requisition Report',3,303,'Accounting','Purchase','',0,1),"+ Environment.NewLine +
                @" (3360,'Pending Stock Transfers To Branch Report',3,302,'Accounting','Inventory','',0,'1'),"+ Environment.NewLine +
                @" (3374,'Pending Funds Transfers To Branch Report',3,311,'Finance','Finance','',0,'1'),"+ Environment.NewLine +
                @" (1191,'Tax Types',1,101,'General','General','',0,'1'),"+ Environment.NewLine +
                @" (3307,'Pending Rejected Stock Sent to HO Report',3,302,'Accounting','Inventory','',0,'1'),"+ Environment.NewLine +
                @" (3312,'Landed Cost On Purchase Report',3,303,'Accounting','Purchase','',0,'0'),"+ Environment.NewLine +
                @" ('1133','Product Colors','1','103','General','General','','0','0'),"+ Environment.NewLine +
                @" (1137,'Product Size Sets',1,103,'General','General','',0,'0'),"+ Environment.NewLine +
                @" (1136,'Product Sizes',1,103,'General','General','',0,'0'),"+ Environment.NewLine +
                @" (1125,'Product Types',1,103,'General','General','',0,'0'),"+ Environment.NewLine +
                @" (1126,'Product Sub Types',1,103,'General','General','',0,'0'),"+ Environment.NewLine +
                @" (1130,'Product Variants',1,103,'General','General','',0,'0'),"+ Environment.NewLine +
                @" (1127,'Product Styles',1,103,'General','General','',0,'0'),"+ Environment.NewLine +
                @" ('2895','Chit Fund Agreements','2','241','Chit Funds','Chit Funds','','0','0'), " + Environment.NewLine +                   
                @" ('2896','Chit Fund Auction','2','241','Chit Funds','Chit Funds','','0','0'), " + Environment.NewLine +                    
                @" ('2897','Chit Fund Receipts','2','241','Chit Funds','Chit Funds','','0','0'), " + Environment.NewLine +                   
                @" ('2898','Payment To Member','2','241','Chit Funds','Chit Funds','','0','0'), " + Environment.NewLine +                   
                @" ('2899','Agent Commission Payment','2','241','Chit Funds','Chit Funds','','0','0'), " + Environment.NewLine +                   
                @" ('2881','Agreements','2','246','Financing','Financing','','0','0'), " + Environment.NewLine +                   
                @" ('2882','Finance Receipts','2','246','Financing','Financing','','0','0')," + Environment.NewLine +                    
                @" ('2887','Agreements Status','2','246','Financing','Financing','','0','0'), " + Environment.NewLine +                  
                @" ('2889','Finance Receipts Based on Agreement Nos','2','246','Financing','Financing','','0','0'), " + Environment.NewLine +                    
                @" ('2891','Finance Receipts Settlement','2','246','Financing','Financing','','0','0'), " + Environment.NewLine +                   
                @" ('2893','Agreements Settlement','2','246','Financing','Financing','','0','0')," + Environment.NewLine +
                @" (2894,'Chit Fund Opening',2,241,'Chit Funds','Chit Funds','',0,0), " + Environment.NewLine +
                @" (2900,'Chit Fund Receipts Manually',2,241,'Chit Funds','Chit Funds','',0,1), " + Environment.NewLine +
                @" (5581,'Chit Fund Opening Report',3,360,'Chit Funds','Chit Funds','',0,0), " + Environment.NewLine +
                @" ('5583','Chit Fund Auction Report','3','360','Chit Funds','Chit Funds','','0','0')," + Environment.NewLine +                    
                @" ('5586','Chit Wise History Report','3','360','Chit Funds','Chit Funds','','0','0'),                             " + Environment.NewLine +                   
                @" ('5587','Chit Fund Receipts Report','3','360','Chit Funds','Chit Funds','','0','0'), " + Environment.NewLine +                   
                @" ('5588','Payments To Member Report','3','360','Chit Funds','Chit Funds','','0','0'), " + Environment.NewLine +                    
                @" ('5589','Agent Commission Report','3','360','Chit Funds','Chit Funds','','0','0'),"+ Environment.NewLine +                   
                @" ('5595','Finance Agreements Report','3','365','Financing','Financing','','0','0'), " + Environment.NewLine +                   
                @" ('5597','Finance Receipts Report','3','365','Financing','Financing','','0','0'), " + Environment.NewLine +                   
                @" ('5600','Finance Receipts Settlement Report','3','365','Financing','Financing','','0','0'), " + Environment.NewLine +                   
                @" (5601,'Finance Agreements Status Report',3,365,'Financing','Financing','',0,0), " + Environment.NewLine +                   
                @" (5602,'Finance Agreements Settlements Report',3,365,'Financing','Financing','',0,0), " + Environment.NewLine +                   
                @" (5603,'Finance Receipts Based on Agreement Nos Report',3,365,'Financing','Financing','',0,0), " + Environment.NewLine +
                @" (1192,'Set Prices',1,101,'General','General','',0,'0'),"+ Environment.NewLine + 
                @" (1194,'Set Prices Report',3,101,'General','General','',0,'0'),"+ Environment.NewLine +
                @" (188,'Chit Funds',0,1,'Chit Funds','Chit Funds','',0,'0'),"+ Environment.NewLine +
                @" (1890,'Member Info',1,188,'Chit Funds','Chit Funds','',0,'0'),"+ Environment.NewLine +
                @" (9814,'Import Students',98,981,'General','General','',0,'0'),"+ Environment.NewLine +
                @" ('9956','Dashboard Configuration','99','99','General','General','','0','0'),"+ Environment.NewLine +
                @" ('2046','Stock Transfers','2','202','Accounting','Inventory','','0','0'),"+ Environment.NewLine +
                @" (2702, 'Employee Opening Info', 2 ,451 ,'Payroll', 'Employee','' , 0,'1'),"+ Environment.NewLine +
                @" (2703, 'Employee Opening Info - Bulk', 2, 451, 'Payroll', 'Employee','',  0,'1'),"+ Environment.NewLine +
                @" (2705, 'Salary Revisions', 2, 451, 'Payroll' ,'Employee','',  0,'1'),"+ Environment.NewLine +
                @" (2706, 'Employment Revisions', 2, 451, 'Payroll', 'Employee','',  0,'1'),"+ Environment.NewLine +
                @" (2708, 'Assign Holiday List', 2, 451 ,'Payroll', 'Employee','',  0,'1'),"+ Environment.NewLine +
                @" (2710, 'Resignation Info', 2, 451 ,'Payroll', 'Employee','',  0,'1'),"+ Environment.NewLine +
                @" (2711, 'Relieving Info', 2 ,451, 'Payroll', 'Employee','',  0,'1'),"+ Environment.NewLine +
                @" (2714 ,'Revise Emp Leave Entitlements', 2, 453, 'Payroll', 'Leaves','',  0,'1'),"+ Environment.NewLine +
                @" (2715 ,'Leave Applications', 2, 453, 'Payroll', 'Leaves' ,'', 0,'1'),"+ Environment.NewLine +
                @" (2716 ,'Process Leave Applications', 2, 453 ,'Payroll', 'Leaves','',  0,'1'),"+ Environment.NewLine +
                @" (2717 ,'Detailed Leaves', 2 ,453 ,'Payroll', 'Leaves','',  0,'1'),"+ Environment.NewLine +
                @" (2718 ,'Leave Encashment', 2, 453 ,'Payroll', 'Leaves','',  0,'1'),"+ Environment.NewLine +
                @" (2721 ,'Daily Attendance', 2 ,455, 'Payroll' ,'Attendance' ,'', 0,'0'),"+ Environment.NewLine +
                @" (2722 ,'Periodic-Attendance & Leaves', 2, 455 ,'Payroll', 'Attendance','',  0,'0'),"+ Environment.NewLine +
                @" (2723 ,'Import Attendance', 2, 455, 'Payroll', 'Attendance','',  0,'1'),"+ Environment.NewLine +
                @" (2726 ,'Generate Payslip', 2, 457, 'Payroll', 'Payslip','',  0,'0'),"+ Environment.NewLine +
                @" (2727 ,'Generate Bulk Payslip', 2, 457, 'Payroll' ,'Payslip','',  0,'0'),"+ Environment.NewLine +
                @" (2728 ,'Over Time', 2, 457 ,'Payroll', 'Payslip' ,'', 0,'1'),"+ Environment.NewLine +
                @" (2731 ,'Opening Loans', 2, 459 ,'Payroll', 'Loans','',  0,'0'),"+ Environment.NewLine +
                @" (2732 ,'Loans Granted', 2, 459 ,'Payroll', 'Loans','',  0,'1'),"+ Environment.NewLine +
                @" (2733 ,'Loans to Deduct', 2, 459, 'Payroll', 'Loans','',  0,'1'),"+ Environment.NewLine +
                @" (2735 ,'Opening Advances', 2, 461, 'Payroll', 'Advances','',  0,'0'),"+ Environment.NewLine +
                @" (2736 ,'Advance To Deduct', 2, 461 ,'Payroll', 'Advances','',  0,'1'),"+ Environment.NewLine +
                @" (2738 ,'Adhoc - Payments', 2 ,463, 'Payroll', 'Others','',  0,'1'),"+ Environment.NewLine +
                @" (2741 ,'Gratuity', 2, 465 ,'Payroll', 'Gratuity','',  0,'1'),"+ Environment.NewLine +
                @" (120, 'Payroll', 0, 1, 'Payroll', 'Payroll','',0,'0'),"+ Environment.NewLine +
                @" (220, 'Payroll', 0, 2 ,'Payroll','Payroll','',0,'0'),"+ Environment.NewLine +
                @" (431,'Setup' ,0 ,120, 'Payroll', 'Setup','',0,'0'),"+ Environment.NewLine +
                @" (433, 'Attendance' ,0, 120, 'Payroll' ,'Attendance','',0,'0'),"+ Environment.NewLine +
                @" (435, 'Leaves' ,0, 120, 'Payroll', 'Leaves','',0,'0'),"+ Environment.NewLine +
                @" (437, 'Remuneration' ,0, 120, 'Payroll' ,'Remuneration','',0,'0'),"+ Environment.NewLine +
                @" (439, 'Employees Info' ,0, 120 ,'Payroll', 'Employees Info','',0,'0'),"+ Environment.NewLine +
                @" (441, 'Others' ,0, 120, 'Payroll', 'Others','',0,'0'),"+ Environment.NewLine +
                @" (451, 'Employee' ,0, 220, 'Payroll', 'Employee','',0,'0'),"+ Environment.NewLine +
                @" (453, 'Leaves' ,0, 220, 'Payroll', 'Leaves','',0,'0'),"+ Environment.NewLine +
                @" (455, 'Attendance' ,0, 220, 'Payroll', 'Attendance','',0,'0'),"+ Environment.NewLine +
                @" (457, 'Payslip' ,0, 220, 'Payroll', 'Payslip','',0,'0'),"+ Environment.NewLine +
                @" (459, 'Loans' ,0, 220, 'Payroll' ,'Loans','',0,'0'),"+ Environment.NewLine +
                @" (461, 'Advances' ,0, 220 ,'Payroll', 'Advances','',0,'0'),"+ Environment.NewLine +
                @" (463, 'Others ',0, 220, 'Payroll', 'Others','',0,'0'),"+ Environment.NewLine +
                @" (465, 'Gratuity' ,0, 220, 'Payroll', 'Gratuity','',0,'0'),"+ Environment.NewLine +
                @" (1702, 'Pay Location Types',1, 431 ,'Payroll', 'PayRoll','',0,'1'),"+ Environment.NewLine +
                @" (1703, 'Pay Locations',1, 431 ,'Payroll', 'PayRoll','',0,'0'),"+ Environment.NewLine +
                @" (1705, 'Periodicities',1, 431 ,'Payroll', 'PayRoll','',0,'1'),"+ Environment.NewLine +
                @" (1706, 'Pay Periods',1, 431 ,'Payroll', 'PayRoll','',0,'1'),"+ Environment.NewLine +
                @" (1707, 'Payroll Years',1, 431 ,'Payroll', 'PayRoll','',0,'0'),"+ Environment.NewLine +
                @" (1709, 'Holiday Lists',1, 431 ,'Payroll', 'PayRoll','',0,'0'),"+ Environment.NewLine +
                @" (1712, 'Attendance Types',1, 433 ,'Payroll', 'PayRoll','',0,'0'),"+ Environment.NewLine +
                @" (1713, 'Shifts',1, 433 ,'PayRoll', 'Payroll','',0,'1'),"+ Environment.NewLine +
                @" (1716, 'Leave Types',1, 435 ,'Payroll', 'PayRoll','',0,'1'),"+ Environment.NewLine +
                @" (1717, 'Leave Entitlements',1, 435 ,'Payroll', 'PayRoll','',0,'1'),"+ Environment.NewLine +
                @" (1721, 'Pay Component Types',1, 437 ,'Payroll', 'PayRoll','',0,'1'),"+ Environment.NewLine +
                @" (1722, 'Pay Components',1, 437 ,'Payroll', 'PayRoll','',0,'0'),"+ Environment.NewLine +
                @" (1723, 'Pay Structures',1, 437 ,'Payroll', 'PayRoll','',0,'0'),"+ Environment.NewLine +
                @" (1726, 'Departments',1, 439 ,'Payroll', 'PayRoll','',0,'0'),"+ Environment.NewLine +
                @" (1730, 'Designations',1, 439 ,'Payroll', 'PayRoll','',0,'0'),"+ Environment.NewLine +
                @" (1732, 'Employment Types',1, 439 ,'Payroll', 'PayRoll','',0,'1'),"+ Environment.NewLine +
                @" (1733, 'Employee Types',1, 439 ,'Payroll', 'PayRoll','',0,'1'),"+ Environment.NewLine +
                @" (1734, 'Employees',1, 439 ,'Payroll', 'PayRoll','',0,'0'),"+ Environment.NewLine +
                @" (1740, 'Loan Types',1, 441 ,'Payroll', 'PayRoll','',0,'1'),"+ Environment.NewLine +
                @" (1741, 'Advance Types',1, 441 ,'Payroll', 'PayRoll','',0,'1'),"+ Environment.NewLine +
                @" (1742, 'Visa Types',1, 441 ,'Payroll', 'PayRoll','',0,'1'),"+ Environment.NewLine +
                @" (1743, 'Gratuity Types',1, 441 ,'Payroll', 'PayRoll','',0,'1'),"+ Environment.NewLine +
                @" (2871,'Gold Finance Agreements',2,244,'Financing','Financing','',0,'0'),"+ Environment.NewLine +
                @" (5610,'Gold Finance Agreements Report',3,363,'Financing','Financing','',0,'0'),"+ Environment.NewLine +
                @" (241,'Chit Funds',0,2,'Chit Funds','Chit Funds','',0,'0'),"+ Environment.NewLine +
                @" (242,'Financing',0,2,'Financing','Financing','',0,'0'),"+ Environment.NewLine +
                @" (243,'Daily Finance',0,242,'Financing','Financing','',0,'0'),"+ Environment.NewLine +
                @" (244,'Gold Finance',0,242,'Financing','Financing','',0,'0'),"+ Environment.NewLine +
                @" (245,'Hand Loan Finance',0,242,'Financing','Financing','',0,'0'),"+ Environment.NewLine +
                @" (246,'Auto Finance',0,242,'Financing','Financing','',0,'0'),"+ Environment.NewLine +
                @" (2873,'Hand Loan Agreements',2,245,'Financing','Financing','',0,'0'),"+ Environment.NewLine +
                @" (2874,'Hand Loan Closing',2,245,'Financing','Financing','',0,'0'),"+ Environment.NewLine +
                @" (2875,'Daily Finance Agreements',2,243,'Financing','Financing','',0,'0'),"+ Environment.NewLine +
                @" (2876,'Daily Finance Closing',2,243,'Financing','Financing','',0,'0'),"+ Environment.NewLine +
                @" (360,'Chit Funds',0,3,'Chit Funds','Chit Funds','',0,'0'),"+ Environment.NewLine +
                @" (361,'Financing',0,3,'Financing','Financing','',0,'0'),"+ Environment.NewLine +
                @" (362,'Daily Finance',0,361,'Financing','Financing','',0,'0'),"+ Environment.NewLine +
                @" (363,'Gold Finance',0,361,'Financing','Financing','',0,'0'),"+ Environment.NewLine +
                @" (364,'Hand Loan Finance',0,361,'Financing','Financing','',0,'0'),"+ Environment.NewLine +
                @" (365,'Auto Finance',0,361,'Financing','Financing','',0,'0'),"+ Environment.NewLine +
                @" (5613,'Hand Loan Agreements Report',3,364,'Financing','Financing','',0,'0'),"+ Environment.NewLine +
                @" (5615,'Hand Loan Closing Report',3,364,'Financing','Financing','',0,'0'),"+ Environment.NewLine +
                @" (5620,'Daily Finance Agreements Report',3,362,'Financing','Financing','',0,'0'),"+ Environment.NewLine +
                @" (5621,'Daily Finance Closing Report',3,362,'Financing','Financing','',0,'0'),"+ Environment.NewLine +
                @" (2878,'Gold Finance Receipt',2,244,'Financing','Financing','',0,0),"+ Environment.NewLine +
                @" (5612,'Gold Finance Receipt Report',3,363,'Financing','Financing','',0,0),"+ Environment.NewLine +
                @" ('2036','Deposit PDC Cheques','2','201','Finance','Finance','',0,0)," + Environment.NewLine +
                @" ('2038','Cheque Returns','2','201','Finance','Finance','',0,0)," + Environment.NewLine +
                @" ('2094','Material Returns','2','203','Accounting','Purchase','',0,0)," + Environment.NewLine +
                @" ('3034','Deposit PDC Cheques Report','3','311','Finance','Finance','',0,0)," + Environment.NewLine +
                @" ('3036','Cheque Returns Report','3','311','Finance','Finance','',0,0)," + Environment.NewLine +
                @" ('3173','Bill Wise VAT Report','3','316','Finance','Finance','',0,0)," + Environment.NewLine +
                @" ('3246','Stock Transfers Report','3','302','Accounting','Inventory','',0,0)," + Environment.NewLine +
                @" ('9907','Deleted Vouchers','9','990','General','General','',0,0)," + Environment.NewLine +
                @" (5598,'Finance Agreements History Report',3,365,'Financing','Financing','',0,0)," + Environment.NewLine +
                @" ('5584', 'Chit Fund Agreements Report','3','360', 'Chit Funds', 'Chit Funds','',0,0)," + Environment.NewLine +
                @" (3343,'Net Sales Summary Report',3,304,'Accounting','Sales','',0,0)," + Environment.NewLine +
                @" (3110,'Supplier Bill Wise Ageing Report By Pendings',3,314,'Finance','Finance','',0,0)," + Environment.NewLine +
                @" (9906,'Edited Vouchers',9,990,'General','General','',0,0)," + Environment.NewLine +
                @" (9805,'User Startup Screen',98,98,'General','General','',0,0)," + Environment.NewLine +
                @" (3033,'PDC Cheques To Be Deposited',3,311,'Finance','Finance','',0,0)," + Environment.NewLine +
                @" (3346,'Product Wise Net Sales Summary Report',3,304,'Accounting','Sales','',0,0)," + Environment.NewLine +
                @" (9915,'Others Configuration',99,991,'General','General','',0,0)," + Environment.NewLine +
                @" (5590,'Member History Report',3,360,'Chit Funds','Chit Funds','',0,0)," + Environment.NewLine +
                @" (200,'Accounting',0,2,'Accounting','Accounting','',0,0)," + Environment.NewLine +
                @" (300,'Accounting',0,3,'Accounting','Accounting','',0,0)," + Environment.NewLine +
               @"(3344,'Customer Sales Performance Report',3,304,'Accounting','Sales','',0,0)," + Environment.NewLine +
                @"(3347,'Bill Wise Customer Sales and Payments Report',3,304,'Accounting','Sales','',0,0)," + Environment.NewLine +
                @"(3348,'Customer Payments Ageing Report',3,304,'Accounting','Sales','',0,0)," + Environment.NewLine +
                @"(3349,'Customer Group Wise Payments Flow',3,304,'Accounting','Sales','',0,0)," + Environment.NewLine +
                @"(2156,'Stock Replacement',2,204,'Accounting','Sales','',0,1)," + Environment.NewLine +
                @"(3385,'Stock Replacement Report',3,304,'Accounting','Sales','',0,0)," + Environment.NewLine +
                @" (2112,'Automated Purchase Orders',2,203,'Accounting','Purchase','',0,1)," + Environment.NewLine +            
                @" (2138,'Root Sales',2,204,'Accounting','Sales','',0,1)," + Environment.NewLine +            
                @" (2150 ,'Sales Invoices Multiple',2,204,'Accounting','Sales','',0,1)," + Environment.NewLine +            
                @" (9909, 'Linked Transactions', 98,98,'General','General','',0,0)," + Environment.NewLine +            
                @" (3338,'Root Sales Report',3,304,'Accounting','Sales','',0,0)," + Environment.NewLine +           
                @" (2127,'Load Sheet',2,204,'Accounting','Sales', '',0,1)," + Environment.NewLine +           
                @" (2129,'Deliveries Multiple',2,204,'Accounting','Sales', '',0,1)," + Environment.NewLine +             
                @" (3337,'Load Sheet Report',3,304,'Accounting','Sales','',0,1)," + Environment.NewLine +           
                @" (-1,'File',0,0,'General','General','',0,0), " + Environment.NewLine +           
                @" (96,'Exit',-1,-1,'General','General','',0,0)," + Environment.NewLine +           
                @" (9925,'Voucher Series Configuration',99,99,'General','General','',0,0)," + Environment.NewLine +          
                @" (9911,'Master Configuration',99,991,'General','General','',0,0), " + Environment.NewLine +           
                @" (3223,'Day Wise Stock Movement Report',3,302,'Accounting','Inventory','',0,0), " + Environment.NewLine +            
                @" (3342,'Customer Group Wise Sales Performance Report',3,304,'Accounting','Sales','',0,0)," + Environment.NewLine +            
                @" (3345,'Customer Group Wise Product Wise Net Sales Summary Report',3,304,'Accounting','Sales','',0,0)," + Environment.NewLine +            
                @" (3388,'Customer Business Analysis Report',3,304,'Accounting','Sales','',0,0)," + Environment.NewLine +            
                @" (1110,'Divisions',1,101,'General','General','',0,1)," + Environment.NewLine +           
                @" (3392,'Customer Group Wise Bill Wise Customer Sales and Payments Report',3,304,'Accounting','Sales','',0,0), " + Environment.NewLine +            
                @" (3391,'Customer Balances With Payments Report',3,304,'Accounting','Sales','',0,0), " + Environment.NewLine +             
                @" (3314,'Purchase Voucher with Barcodes Report',3,303,'Accounting','Purchase','',0,0), " + Environment.NewLine +             
                @" (3175,'Tax Purchases Report',3,316,'Finance','Finance','',0,0), " + Environment.NewLine + 
                @" (3176,'Tax Sales Report',3,316,'Finance','Finance','',0,0), " + Environment.NewLine + 
                @" (3038,'Receivables Payables Setoff Report',3,311,'Finance','Finance','',0,0), " + Environment.NewLine +
                @" (2131,'POS',2,204,'Accounting','Sales','',0,0), " + Environment.NewLine +
                @" (1139,'Conversion Process',1,103,'General','General','',0,0), " + Environment.NewLine +
                @" (2048,'Stock Conversion',2,202,'Accounting','Inventory','',0,0), " + Environment.NewLine +
                @" (3592,'Customer Info Report',3,391,'General','General','',0,0), " + Environment.NewLine +
                @" (1892,'Finance Type',1,188,'Chit Funds','Chit Funds','',0,0), " + Environment.NewLine +
                @" (9823,'Check Products',98,981,'General','General','',0,0), " + Environment.NewLine + 
                @" (2137,'POS Returns',2,204,'Accounting','Sales','',0,0), " + Environment.NewLine +
                @" (3394,'Collection Report',3,304,'Accounting','Sales','',0,0), " + Environment.NewLine +
                @" (3395,'Stock Search Report',3,304,'Accounting','Sales','',0,0), " + Environment.NewLine +  
                @" (3396,'Barcode History Report',3,304,'Accounting','Sales','',0,0), " + Environment.NewLine +  
                @" (1196,'Disc Structures',1,101,'General','General','',0,1), " + Environment.NewLine +    
                @" (3250, 'Opening Stock with Barcodes Report',3,302,'Accounting','Inventory','',0,0), " + Environment.NewLine + 
                @" (3316, 'Material Receipt with Barcodes Report',3,303,'Accounting','Purchase','',0,0), " + Environment.NewLine + 
                @" (3219, 'Stock Balance With Barcodes Report',3,302,'Accounting','Inventory','',0,0), " + Environment.NewLine + 
                @" (9825, 'Import Disc Structures',98,981,'General','General','',0,0), " + Environment.NewLine +   
                @" (3220,'Branch Wise Stock Balance With Barcodes Report',3,302,'Accounting','Inventory','',0,0), " + Environment.NewLine +   
                @" (3218,'Stock Balances Color Wise Size Wise',3,302,'Accounting','Inventory','',0,0), " + Environment.NewLine + 
                @" (3225,'Rate Wise Stock Valuation Report',3,302,'Accounting','Inventory','',0,0), " + Environment.NewLine + 
                @" (3226,'Rate Wise Supplier Wise Stock Valuation Report',3,302,'Accounting','Inventory','',0,1),  " + Environment.NewLine +    
                @" (3393,'Collection Summary Report',3,304,'Accounting','Sales','',0,0), " + Environment.NewLine + 
                @" (3229,'Item Wise Profitability Report',3,302,'Accounting','Inventory','',0,0), " + Environment.NewLine + 
                @" (9807,'Accounts Creation',98,98,'General','General','',0,0), " + Environment.NewLine + 
                @" (9808,'Products Creation',98,98,'General','General','',0,0), " + Environment.NewLine + 
                @" (1171,'Document Structures',1,101,'General','General','',0,1), " + Environment.NewLine + 
                @" (3222,'Stock In-Out Report',3,302,'Accounting','Inventory','',0,0), " + Environment.NewLine + 
                @" (3224,'Stock Ledger With All Products',3,302,'Accounting','Inventory','',0,1), " + Environment.NewLine + 
                @" (355,'Payroll',0,3,'Payroll','Payroll','',0,0), " + Environment.NewLine + 
                @" (5450,'Employee Opening Info Report',3,355,'Payroll','Payroll','',0,1), " + Environment.NewLine + 
                @" (5453,'Employee Attendance Report',3,355,'Payroll','Payroll','',0,0), " + Environment.NewLine + 
                @" (5456,'Process Leave Applications Report',3,355,'Payroll','Payroll','',0,1), " + Environment.NewLine + 
                @" (5459,'Employee Over Time Report',3,355,'Payroll','Payroll','',0,1), " + Environment.NewLine + 
                @" (5462,'Employee Payslip Report',3,355,'Payroll','Payroll','',0,0), " + Environment.NewLine + 
                @" (5480,'Salary Revisions Report',3,355,'Payroll','Payroll','',0,1), " + Environment.NewLine + 
                @" (5482,'Employement Revisions Report',3,355,'Payroll','Payroll','',0,1), " + Environment.NewLine + 
                @" (3397,'Net Profitability Report',3,304,'Accounting','Sales','',0,0), " + Environment.NewLine + 
                @" (3398,'Sales Commission Detail Report',3,304,'Accounting','Sales','',0,0), " + Environment.NewLine + 
                @" (3586,'Recent Product Rates And Taxes Report',3,391,'General','General','',0,0), " + Environment.NewLine + 
                @" (3213,'Stock Ledger Summary',3,302,'Accounting','Inventory','',0,0), " + Environment.NewLine + 
                @" (3172,'Branch Wise VAT Report',3,316,'Finance','Finance','',0,0), " + Environment.NewLine + 
                @" (3432,'Stock Movement Report',3,304,'Accounting','Sales','',0,0), " + Environment.NewLine +
                @" (9965,'Barcode Modification',9, 98,'General','General','',0,0), " + Environment.NewLine +
                @" (3595, 'Products Reorder Levels Report',3,391,'General','General','',0,0), " + Environment.NewLine +
                @" (3318,'Sales Rate Updation Report',3,303,'Accounting','Purchase','',0,1), " + Environment.NewLine +
                @" (2050,'Shortages Adv',2,202,'Accounting','Inventory','',0,1), " + Environment.NewLine +
                @" (2052,'Excess Adv',2,202,'Accounting','Inventory','',0,1), " + Environment.NewLine +
                @" (3252,'Shortages Adv Report',3,302,'Accounting','Inventory','',0,0), " + Environment.NewLine +
                @" (3254,'Excess Adv Report',3,302,'Accounting','Inventory','',0,0), " + Environment.NewLine +
                @" (9930,'Create Company Template',99,99,'General','General','', 0,0), " + Environment.NewLine +
                @" (5716,'Stock Ledger',3,371,'Production','Inventory','',0,0), " + Environment.NewLine +
                @" (5718,'Stock Balances',3,371,'Production','Inventory','',0,0), " + Environment.NewLine +
                @" (3339,'Sales Book With Taxes Detailed Report',3,304,'Accounting','Sales','',0,1), " + Environment.NewLine +
                @" (3297,'Purchase Book With Taxes Detailed Report',3,303,'Accounting','Purchase','',0,1), " + Environment.NewLine +
                @" (3355,'Item Wise Sales Summary Report', 3,304,'Accounting','Sales','',0,1), " + Environment.NewLine +
                @" (3319,'Item Wise Purchases Summary Report', 3,303,'Accounting','Purchase','',0,1), " + Environment.NewLine +
                @" (3299, 'Purchase Returns With Taxes Detailed Report',3,303,'Accounting','Purchase','',0,1), " + Environment.NewLine +
                @" (3341,'Sales Returns With Taxes Detailed Report',3,304,'Accounting','Sales','',0,1), " + Environment.NewLine +
                @" (3231,'Stock In Out Detailed Report',3,302,'Accounting','Inventory','',0,1), " + Environment.NewLine +
                @" (3232,'Stock In Out Latest Rates Report',3,302,'Accounting','Inventory','',0,1) , " + Environment.NewLine +
                @" (3401,'Sales Analysis Report',3,304,'Accounting','Sales','',0,1), " + Environment.NewLine +
                @" (5605, 'Finance Receipts Summary Report',3,365,'Financing','Financing','', 0,0), " + Environment.NewLine +
                @" (5606, 'Pending Defaulter Report',3,365,'Financing','Financing','', 0,0), " + Environment.NewLine +
                @" (9967,'Retail Barcode Modification',98,98,'General','General','',0,0), " + Environment.NewLine +
                @" (9943,'Authorization Configuration', 98, 983,'General','General','', 0,0), " + Environment.NewLine +
                @" (9944,'Pending Authorizations', 98, 983,'General','General','', 0,0), " + Environment.NewLine +
                @" (5654,'Purchase Vouchers With Cost Report',3,372,'Production','Purchase','',0,0), " + Environment.NewLine +
                @" (9908,'Saved Vouchers',9,990,'General','General','',0,0), " + Environment.NewLine +
                @" (9946,'User Defined Report',99,990,'General','General','',0,0), " + Environment.NewLine +
                @" (3405,'Executive Wise Sales Performance Report',3,304,'Accounting','Sales','',0,0), " + Environment.NewLine +
                @" (3084,'Ledger With Instrument Details',3,313,'Finance','Finance','',0,1), " + Environment.NewLine +
                @" (3413,'Fast Moving Products Report',3,304,'Accounting','Sales','',0,1), " + Environment.NewLine +
                @" (3415,'Slow Moving Products Report',3,304,'Accounting','Sales','',0,1), " + Environment.NewLine +
                @" (3317,'Purchase Analysis Report',3,303,'Accounting','Purchase','',0,1), " + Environment.NewLine +
                @" (3234,'Alternative Unit Wise Stock Balances Report',3,302,'Accounting','Inventory','',0,1), " + Environment.NewLine +
                @" (2872,'Hand Loan Receipts',2,245,'Financing','Financing','',0,0), " + Environment.NewLine +
                @" (5614,'Hand Loan Receipts Report',3,364,'Financing','Financing','',0,0), " + Environment.NewLine +
                @" (5616,'Hand Loan Agreements History Report',3,364,'Financing','Financing','',0,0), " + Environment.NewLine +
                @" (5617,'Hand Loan Customer Wise Agreements History Report',3,364,'Financing','Financing','',0,0), " + Environment.NewLine +
                @" (5618,'Hand Loan Collection Report',3,364,'Financing','Financing','',0,0), " + Environment.NewLine +
                @" (5619,'Hand Loan OutStanding Report',3,364,'Financing','Financing','',0,0), " + Environment.NewLine +
                @" (3403,'Bill Wise Party Statement',3,304,'Accounting','Sales','',0,1), " + Environment.NewLine +
                @" (4786,'Item Wise Sales Report',3,308,'Restaurant','Restaurant','',0,1), " + Environment.NewLine +
                @" (4788,'Day Summary Report',3,308,'Restaurant','Restaurant','',0,1), " + Environment.NewLine +
                @" (2753,'Table Status',2,208,'Restaurant','Restaurant','',0,1), " + Environment.NewLine +
                @" (1692,'Stages',1,155,'Production','Production','',0,0), " + Environment.NewLine +
                @" (2054,'Stock Transfer PickList',2,202,'Accounting','Inventory','',0,1), " + Environment.NewLine +
                @" (2154,'Root Plan', 2,204,'Accounting','Sales','',0,1), " + Environment.NewLine +
                @" (9948,'Financial Year End',99,990,'General','General','',0,0), " + Environment.NewLine +
                @" (3063,'Profit and Loss T-Form Report',3,312,'Finance','Finance','',0,0), " + Environment.NewLine +
                @" (3408,'Shortages Adv with Sales Report',3,304,'Accounting','Sales','',0,1), " + Environment.NewLine +
                @" (3409,'Shortages Adv with Collection Report',3,304,'Accounting','Sales','',0,1), " + Environment.NewLine +
                @" (3410,'Shortages Adv with Collection Summary Report',3,304,'Accounting','Sales','',0,1), " + Environment.NewLine +
                @" (3417,'Root Plan Report',3,304,'Accounting','Sales','',0,1), " + Environment.NewLine +
                @" (3419,'Sales Report With Company Code',3,304,'Accounting','Sales','',0,1), " + Environment.NewLine +
                @" (2019,'Contra Entries MultiBr', 2,201,'Finance','Finance','',0,1), " + Environment.NewLine +
                @" (2012,'Book Expenses', 2,201,'Finance','Finance','',0,1), " + Environment.NewLine +
                @" (2013,'Book Expenses MultiBr',2,201,'Finance','Finance','',0,1), " + Environment.NewLine +
                @" (2014,'Book Incomes',2,201,'Finance','Finance','',0,1), " + Environment.NewLine +
                @" (2015,'Book Incomes MultiBr',2,201,'Finance','Finance','',0,1), " + Environment.NewLine +
                @" (3012,'Book Expenses Report', 3,311,'Finance','Finance','',0,1), " + Environment.NewLine +
                @" (3014,'Book Incomes Report',3,311,'Finance','Finance','',0,1), " + Environment.NewLine +
                @" (3315,'Pending Purchase Orders With Profit Percentage Report',3,303,'Accounting','Purchase','',0,0), " + Environment.NewLine +
                @" (3257,'Change Barcode Attributes', 2,302,'Accounting','Inventory','',0,1), " + Environment.NewLine +
                @" (9918,'SMS Configuration',99,99,'General','General','',0,0), " + Environment.NewLine +
                @" (9919,'Barcode Configuration',99,99,'General','General','',0,0), " + Environment.NewLine +
                @" (9970,'SMS URI',99,990,'General','General','',0,0), " + Environment.NewLine +
                @" (3215,'Stock Ledger With Attributes Report',3,302,'Accounting','Inventory','',0,1), " + Environment.NewLine +
                @" (2027,'Party Payments MultiBr',2,201,'Finance','Finance','',0,1), " + Environment.NewLine +
                @" (3178,'CST Report',3,316,'Finance','Finance','',0,0), " + Environment.NewLine +
                @" (3179,'Bill Wise CST Report',3,316,'Finance','Finance','',0,0), " + Environment.NewLine +
                @" (2026,'Party Receipts MultiBr',2,201,'Finance','Finance','',0,1), " + Environment.NewLine +
                @" (9830,'Update Product Rates',98,981,'General','General','',0,0), " + Environment.NewLine +
                @" (9835,'Update Product Taxes',98,981,'General','General','',0,0), " + Environment.NewLine +
                @" (9963,'Bonus Points',99,99,'General','General','',0,0), " + Environment.NewLine +
                @" (1197,'Coupons',1,101,'General','General','',0,1), " + Environment.NewLine +
                @" (3628,'Loyality Points Report',3,391,'General','General','',0,0), " + Environment.NewLine +
                @" (3631,'Loyality Points Summary Report',3,391,'General','General','',0,0), " + Environment.NewLine +
                @" (3634,'Bonus Points Report',3,391,'General','General','',0,0), " + Environment.NewLine +
                @" (3421,'Day End Report',3,304,'Accounting','Sales','',0,1), " + Environment.NewLine +
                @" (9950,'Restore The Deleted Voucher',9,990,'General','General','',0,0), " + Environment.NewLine +
                @" (2056,'Physical Stock Check',2,202,'Accounting','Inventory','',0,0), " + Environment.NewLine +
                @" (3227,'Price List Based Stock Valuation Report',3,302,'Accounting','Inventory','',0,1), " + Environment.NewLine +
                @" (3112,'Customer Bill Wise Ageing Report By Ledger',3,314,'Finance','Finance','',0,0), " + Environment.NewLine +
                @" (3113,'Supplier Bill Wise Ageing Report By Ledger',3,314,'Finance','Finance','',0,0), " + Environment.NewLine +
                @" (1198,'PayModes',1,101,'General','General','',0,1), " + Environment.NewLine +
                @" (3228,'Stock Valuation FIFO',3,302,'Accounting','Inventory','',0,1), " + Environment.NewLine +
                @" (3256,'Physical Stock Check Report',3,302,'Accounting','Inventory','',0,0), " + Environment.NewLine +
                @" (3235,'Stock Ageing Report',3,302,'Accounting','Inventory','',0,1), " + Environment.NewLine +
                @" (3065,'Trading and Profit and Loss',3,312,'Finance','Finance','',0,0), " + Environment.NewLine +
                @" (3259,'Stock Peak And Low Balances Report',3,302,'Accounting','Inventory','',0,1), " + Environment.NewLine +
                @" (3423,'ABC Analysis Report',3,304,'Accounting','Sales','',0,1), " + Environment.NewLine +
                @" (9952,'Voucher History',99,990,'General','General','',0,0), " + Environment.NewLine +
                @" (3324,'Unutilized Proforma Sales Report',3,304,'Accounting','Sales','',0,1), " + Environment.NewLine +
                @" (2017,'Journal Entries MultiBr',2,201,'Finance','Finance','',0,1), " + Environment.NewLine +
                @" (3261,'Stock Valuation Wt Avg Report',3,302,'Accounting','Inventory','',0,1), " + Environment.NewLine +
                @" (2060,'Closing Stock Entry',2,202,'Accounting','Inventory','',0,1), " + Environment.NewLine +
                @" (3255,'Closing Stock Entry Report',3,302,'Accounting','Inventory','',0,1), " + Environment.NewLine +
                @" (3425,'Holded Transactions Report',3,304,'Accounting','Sales','',0,1), " + Environment.NewLine +
                @" (3427,'Pending Holded Transactions Report',3,304,'Accounting','Sales','',0,1), " + Environment.NewLine +
                @" (9954,'Voucher Renumbering',99,990,'General','General','',0,0), " + Environment.NewLine +
                @" (3601,'Statistics Report',3,391,'General','General','',0,0), " + Environment.NewLine +
                @" (9955,'Reposting',99,990,'General','General','',0,0), " + Environment.NewLine +
                @" (3052,'Branch Wise Trial Balance',3,312,'Finance','Finance','',0, 1), " + Environment.NewLine +
                @" (3062,'Branch Wise Profit and Loss',3,312,'Finance','Finance','',0, 1), " + Environment.NewLine +
                @" (3072,'Branch Wise Balance Sheet',3,312,'Finance','Finance','',0, 1), " + Environment.NewLine +
                @" (3429,'Sales Book on MRP Tax Detailed Report',3,304,'Accounting','Sales','',0,1), " + Environment.NewLine +
                @" (3263,'Stock Balances All',3,302,'Accounting','Inventory','',0,0), " + Environment.NewLine +
                @" (9941,'Cancelled Vouchers',9,990,'General','General','',0,0), " + Environment.NewLine +
                @" (2063,'Day End-POS',2,202,'Accounting','Inventory','',0,1), " + Environment.NewLine +
                @" (2065,'Day End Audit',2,202,'Accounting','Inventory','',0,1), " + Environment.NewLine +
                @" (3267,'Day End-POS Report',3,302,'Accounting','Inventory','',0,1), " + Environment.NewLine +
                @" (3247,'Stock Tranfers Received Report',3,302,'Accounting','Inventory','',0,1), " + Environment.NewLine +
                @" (3067,'Profit and Loss Schedule VI',3,312,'Finance','Finance','',0,1), " + Environment.NewLine +
                @" (3075,'Balance Sheet Schedule VI',3,312,'Finance','Finance','',0,1), " + Environment.NewLine +
                @" (3356,'Group Sales Report',3,304,'Accounting','Sales','',0, 1), " + Environment.NewLine +
                @" (3077,'Adhoc Configuration',3,312,'Finance','Finance','',0,0), " + Environment.NewLine +
                @" (3078,'Adhoc Statements',3,312,'Finance','Finance','',0,0), " + Environment.NewLine +
                @" (3099,'Accounts Statement',3,313,'Finance','Finance','',0,1), " + Environment.NewLine +
                @" (9809,'Import Groups',98,981,'General','General','',0,0), " + Environment.NewLine +
                @" (3320,'Purchase Book on MRP Tax Detailed Report',3,303,'Accounting','Purchase','',0,1), " + Environment.NewLine +
                @" (2045,'Stock Returned Againest Internal Consumption',2,202,'Accounting','Inventory','',0,0), " + Environment.NewLine +
                @" (3245,'Stock Returned Againest Internal Consumption Report',3,302,'Accounting','Inventory','',0,0), " + Environment.NewLine +
                @" (3372,'Internal Consumption Valuvation Report',3,302,'Accounting','Inventory','',0,0), " + Environment.NewLine +
                @" (3435,'Net Sales Summary With Stock Valuation Report',3,304,'Accounting','Sales','',0,0), " + Environment.NewLine +
                @" (3436,'Product Wise Net Sales With Exchange Report',3,304,'Accounting','Sales','',0,0), " + Environment.NewLine +
                @" (3053,'Trial Balance With Date Range',3,312,'Finance','Finance','',0,1), " + Environment.NewLine +
                @" (3143,'Date Wise Cash Book',3,315,'Finance','Finance','',0,1), " + Environment.NewLine +
                @" (3153,'Date Wise Bank Book',3,315,'Finance','Finance','',0,1), " + Environment.NewLine +
                @" (3163,'Date Wise Day Book',3,315,'Finance','Finance','',0,1), " + Environment.NewLine +
                @" (3237,'Barcode Wise Ageing Report',3,302,'Accounting','Inventory','',0,1), " + Environment.NewLine +
                @" (3399,'Monthly Sales And Commission Report',3,304,'Accounting','Sales','',0,1), " + Environment.NewLine +
                @" (2020,'Multi Journal Entry',2,201,'Finance','Finance','',0,1), " + Environment.NewLine +
                @" (2214,'MCP Control',2,201,'Finance','Finance','',0,1), " + Environment.NewLine +
                @" (3017,'Multi Journal Entry Report',3,311,'Finance','Finance','',0,1), " + Environment.NewLine +
                @" (3042,'MCP Control Report',3,311,'Finance','Finance','',0,1), " + Environment.NewLine +
                @" (2151,'Sales Invoices NI',2,204,'Accounting','Sales','',0,1), " + Environment.NewLine +
                @" (2161,'Monthly Commission Structure',2,204,'Accounting','Sales','',0,1), " + Environment.NewLine +
                @" (3441,'Monthly Commission Structure Report',3,304,'Accounting','Sales','',0,1), " + Environment.NewLine +
                @" (3437,'Sales MIS Report',3,304,'Accounting','Sales','',0,1)," + Environment.NewLine +
                @" (3265,'Stock Balances MIS',3,302,'Accounting','Inventory','',0,1)," + Environment.NewLine +
                @" (3145,'User Wise Cash Book',3,315,'Finance','Finance','',0,1), " + Environment.NewLine +
                @" (3442,'Monthly Commission Report',3,304,'Accounting','Sales','',0,1), " + Environment.NewLine +
                @" (3115,'Customer Balances Ageing Report By Pendings',3,314,'Finance','Finance','',0,1), " + Environment.NewLine +
                @" (3116,'Supplier Balances Ageing Report By Pendings',3,314,'Finance','Finance','',0,1), " + Environment.NewLine +
                @" (3119,'Executive Wise Customer Balances Report',3,314,'Finance','Finance','',0,1), " + Environment.NewLine +
                @" (2220,'Cheque Deposit Slip',2,201,'Finance','Finance','',0,1), " + Environment.NewLine +
                @" (2222,'Cash Deposit Slip',2,201,'Finance','Finance','',0,1), " + Environment.NewLine +
                @" (3044,'Cheque Deposit Slip Report',3,311,'Finance','Finance','',0,1), " + Environment.NewLine +
                @" (3046,'Cash Deposit Slip Report',3,311,'Finance','Finance','',0,1), " + Environment.NewLine +
                @" (9942,'Clear Log Data',99,990,'General','General','',0,0), " + Environment.NewLine +
                @" (2116,'CForm Issues',2,203,'Accounting','Purchase','',0,1), " + Environment.NewLine +
                @" (3380,'C Form Issues Report',3,303,'Accounting','Purchase','',0,1), " + Environment.NewLine +
                @" (3381,'Pending C Form Issues Report',3,303,'Accounting','Purchase','',0,1), " + Environment.NewLine +
                @" (3450,'Sales Adhoc Report',3,304,'Accounting','Sales','',0,1)," + Environment.NewLine +
                @" (3452,'Adhoc Sales Report',3,304,'Accounting','Sales','',0,1)," + Environment.NewLine +
                @" (3455,'Loyality Balance Report',3,304,'Accounting','Sales','',0,1), " + Environment.NewLine +
                @" (1175,'Shifts',1,101,'General','General','',0,1), " + Environment.NewLine +
                @" (3447,'Sales With Return Detailed Report',3,304,'Accounting','Sales','',0,1)," + Environment.NewLine +
                @" (3593,'Customer Report',3,391,'General','General','',0,1), " + Environment.NewLine +
                @" (9972,'Adhoc Sales',99,990,'Accounting','Sales','',0,0), " + Environment.NewLine +
                @" (9962,'Day End Sync',98,98,'General','General','',0,0), " + Environment.NewLine +
                @" (3610,'Day End Sync',3,391,'General','General','',0,0), " + Environment.NewLine +
                @" (5465,'PaySlip Summary Report',3,355,'Payroll','Payroll','',0,0), " + Environment.NewLine +
                @" (5470,'Leave Balance Report',3,355,'Payroll','Payroll','',0,1)," + Environment.NewLine +
                @" (5473,'NAPSA Report',3,355,'Payroll','Payroll','',0,1), " + Environment.NewLine +
                @" (5475,'PAYE Report',3,355,'Payroll','Payroll','',0,1), " + Environment.NewLine +
                @" (3214,'Stock Ledger With Narration',3,302,'Accounting','Inventory','',0,1), " + Environment.NewLine +
                @" (2730,'Adhoc Earning And Deductions',2,457,'Payroll','Payslip','',0,1), " + Environment.NewLine +
                @" (3055,'Group Wise Ledger',3,312,'Finance','Finance','',0,1), " + Environment.NewLine +
                @" (1571,'Schemes and Incentives',1,101,'General','General','',0,0), " + Environment.NewLine +
                @" (1222,'Sales Price MarkUp MarkDown',1,101,'General','General','',0,1), " + Environment.NewLine +
                @" (3606,'Sales Price MarkUp MarkDown Report',3,391,'General','General','',0,1), " + Environment.NewLine +
                @" (3460,'Lots Status Report',3,304,'Accounting','Sales','',0,1), " + Environment.NewLine +
                @" (3463,'Sales Order With Payment Details',3,304,'Accounting','Sales','',0,1), " + Environment.NewLine +
                @" (3464,'Pending Sales Order With Payment Details',3,304,'Accounting','Sales','',0,1), " + Environment.NewLine +
                @" (3400,'Sales Incentives Summary Report',3,304,'Accounting','Sales','',0,1), " + Environment.NewLine +
                @" (3412,'Dead And Loss Stock Report',3,304,'Accounting','Sales','',0,1), " + Environment.NewLine +
                @" (3295,'Pending Material Returns Report',3,303,'Accounting','Purchase','',0,0), " + Environment.NewLine +
                @" (3433,'Branch And Month Wise Sales Summary Report',3,304,'Accounting','Sales','',0,1),"+ Environment.NewLine +
                @" (2541,'Commission Booking',2,224,'CTM','Commission','',0,0), " + Environment.NewLine +
                @" (2543,'Bill To Customer',2,224,'CTM','Commission','',0,0), " + Environment.NewLine +
                @" (4846,'Modify Barcodes Report',3,328,'Super Market','Super Market','',0,1), " + Environment.NewLine +
                @" (5151,'Commission Booking Report',3,334,'CTM','Commission','',0,0), " + Environment.NewLine +
                @" (5152,'Pending Commission Booking Report',3,334,'CTM','Commission','',0,0), " + Environment.NewLine +
                @" (5153,'Padam Report',3,334,'CTM','Commission','',0,0), " + Environment.NewLine +
                @" (3615,'Schemes And Incentives Report',3,391,'General','General','',0,0),"+ Environment.NewLine +
                @" (3239,'Barcode Wise Stock In-Out Report',3,302,'Accounting','Inventory','',0,1),"+ Environment.NewLine +
                @" (3262,'Stock Valuation Wt Avg With Barcodes Report',3,302,'Accounting','Inventory','',0,1),"+ Environment.NewLine +
                @" (3147,'Day End Cash',3,315,'Finance','Finance','',0,1),"+ Environment.NewLine +
                @" (3094,'Ledger With All Accounts',3,313,'Finance','Finance','',0,1), " + Environment.NewLine +
                @" (9827,'Import Conversion Process',98,981,'General','General','',0,0), " + Environment.NewLine +
                @" (3465,'Pending Sales Orders Delivery DateWise Report',3,304,'Accounting','Sales','',0,1),"+ Environment.NewLine +
                @" (2141,'Outlet Day End',2,204,'Accounting','Sales','',0,1), " + Environment.NewLine +
                @" (1141,'Racks',1,103,'General','General','',0,1), " + Environment.NewLine +
                @" (3470,'Inventory Outlet Day End Report',3,304,'Accounting','Sales','',0,1),"+ Environment.NewLine +    
                @" (3183,'GSTR3B',3,316,'Finance','Finance','',0,1), " + Environment.NewLine +
                @" (3184,'GSTR1',3,316,'Finance','Finance','',0,1), " + Environment.NewLine +
                @" (3190,'GSTR2',3,316,'Finance','Finance','',0,1), " + Environment.NewLine +
                @" (3468,'Sales Invoices With Supplier Details Report',3,304,'Accounting','Sales','',0,1), " + Environment.NewLine +
                @" (3422,'Day End Closing Report',3,304,'Accounting','Sales','',0,1), " + Environment.NewLine +
                @" (2087,'Purchase Orders Adv',2,203,'Accounting','Purchase','',0,1),"+ Environment.NewLine +
                @" (3285,'Purchase Orders Adv Report',3,303,'Accounting','Purchase','',0,1),"+ Environment.NewLine +
                @" (3475,'Production Raw Material Estimation Report',3,304,'Accounting','Sales','',0,1),"+ Environment.NewLine +
                @" (3476,'Production Raw Material Estimation Summary Report',3,304,'Accounting','Sales','',0,1),"+ Environment.NewLine +
                @" (3407,'Random Stock Search Report',3,304,'Accounting','Sales','',0,0), " + Environment.NewLine +
                @" (3167,'GST Report',3,316,'Finance','Finance','',0,0), " + Environment.NewLine +
                @" (4675,'SMS Sent Details For Attendence Report',3,484,'Education','Education','',0,1), " + Environment.NewLine +
                @" (2143,'Hold Transaction Cancellation',2,204,'Accounting','Sales','',0,1), " + Environment.NewLine +
                @" (3469,'Sales Invoices UPLUG Report',3,304,'Accounting','Sales','',0,1), " + Environment.NewLine +
                @" (3350,'Hold Transaction Cancellation Report',3,304,'Accounting','Sales','',0,1), " + Environment.NewLine +
                @" (3258,'Stock Transfer PickList Report',3,302,'Accounting','Inventory','',0,1), " + Environment.NewLine +
                @" (3377,'Stock Transfer Multiple Branches Report',3,302,'Accounting','Inventory','',0,1), " + Environment.NewLine +
                @" (3325,'Reverse Unutilized Proforma Sales Report',3,304,'Accounting','Sales','',0,0), " + Environment.NewLine +
                @" (3472,'SalesRate Difference For Barcodes Report',3,304,'Accounting','Sales','',0,1), " + Environment.NewLine +
                @" (3269,'Monthly Stock Difference Report',3,302,'Accounting','Inventory','',0,1), " + Environment.NewLine +
                @" (3440,'Monthly Cash Difference Report',3,304,'Accounting','Sales','',0,1), " + Environment.NewLine +
                @" (2057,'Physical Stock Adjustments',2,202,'Accounting','Inventory','',0,1), " + Environment.NewLine +
                @" (3637,'Loyality Customer Details Report',3,391,'General','General','',0,1), " + Environment.NewLine +
                @" (3640,'Loyality Redeem Report',3,391,'General','General','',0,1), " + Environment.NewLine +
                @" (3625,'Loyality Points Defination Report',3,391,'General','General','',0,1), " + Environment.NewLine +
                @" (9903,'Client Registration',99,990,'General','General','',0,0), " + Environment.NewLine +
                @" (1199,'Gift Vouchers',1,101,'General','General','',0,1), " + Environment.NewLine +
                @" (2230,'Gift Vouchers Issue',2,201,'Finance','Finance','',0,1), " + Environment.NewLine +
                @" (3198,'Gift Vouchers Issue Report',3,311,'Finance','Finance','',0,1), " + Environment.NewLine +
                @" (3321,'Purchase Returns Book',3,303,'Accounting','Purchase','',0,1), " + Environment.NewLine +
                @" (3430,'Sales Returns Book',3,304,'Accounting','Sales','',0,1), " + Environment.NewLine +
                @" (3428,'Sales Book With GST Detailed Report',3,304,'Accounting','Sales','',0,1), " + Environment.NewLine +
                @" (3411,'Stock Search For SM Report',3,304,'Accounting','Sales','',0,1),"+ Environment.NewLine +
                @" (3431,'Sales Returns With GST Detailed Report',3,304,'Accounting','Sales','',0,1), " + Environment.NewLine +
                @" (3301,'Purchase Book With GST Detailed Report',3,303,'Accounting','Purchase','',0,1), " + Environment.NewLine +
                @" (3322,'Purchase Returns With GST Detailed Report',3,303,'Accounting','Purchase','',0,1), " + Environment.NewLine +
                @" (3303,'Purchase Book With IGST Detailed Report',3,303,'Accounting','Purchase','',0,1), " + Environment.NewLine +
                @" (3379,'Purchase Returns With IGST Detailed Report',3,303,'Accounting','Purchase','',0,1),"+ Environment.NewLine +
                @" (3438,'Sales Book With IGST Detailed Report',3,304,'Accounting','Sales','',0,1), " + Environment.NewLine +
                @" (3439,'Sales Returns With IGST Detailed Report',3,304,'Accounting','Sales','',0,1), " + Environment.NewLine +
                @" (3636,'Loyality Customer Info Report',3,391,'General','General','',0,1), " + Environment.NewLine +
                @" (9978,'Index Rebuild',99,990,'General','General','',0,0), " + Environment.NewLine +
                @" (4858,'Day End Closing Report',3,328,'Super Market','Super Market','',0,1), " + Environment.NewLine +
                @" (3480,'Sales Movement Report',3,304,'Accounting','Sales','',0,1), " + Environment.NewLine +
                @" (3481,'Sales Movement With No Stock Report',3,304,'Accounting','Sales','',0,1), " + Environment.NewLine +
                @" (9953,'YearEnd Voucher Series Configuration',99,990,'General','General','',0,0), " + Environment.NewLine +
                @" (3618, 'Normal Schemes Report',3,391,'General','General','',0,1), " + Environment.NewLine +
                @" (3619, 'Combo Schemes Report',3,391,'General','General','',0,1), " + Environment.NewLine +
                @" (3620, 'Bill Schemes Report',3,391,'General','General','',0,1), " + Environment.NewLine +
                @" (2058,'Physical Stock Check For Barcodes',2,202,'Accounting','Inventory','',0,1), " + Environment.NewLine +
                @" (9969,'Voucher Renumbering Adv',99,990,'General','General','',0,0),"+ Environment.NewLine +
                @" (9971,'Adhoc Accounts',99,990,'Accounting','Sales','',0,0), " + Environment.NewLine +
                @" (3444,'Net Sales Summary With Excess Report',3,304,'Accounting','Sales','',0,1), " + Environment.NewLine +
                @" (3264,'Stock Balances All With Excess Report',3,302,'Accounting','Inventory','',0,1), " + Environment.NewLine +
                @" (2578,'Physical Stock Check For Barcodes',2,214,'Super Market','Super Market','',0,1), " + Environment.NewLine +
                @" (4864,'Physical Stock Check Report',3,328,'Super Market','Super Market','',0,1), " + Environment.NewLine +
                @" (4948,'Vehicle Sales Invoices ChassisNo Wise Report',3,421,'Auto Showroom','Auto Showroom','',0,1), " + Environment.NewLine +
                @" (2171,'Shift System',2,204,'Accounting','Sales','',0,1), " + Environment.NewLine +
                @" (3211,'Stock Ledger With Barcodes Report',3,302,'Accounting','Inventory','',0,1), " + Environment.NewLine +
                @" (3194,'Form-N',3,316,'Finance','Finance','',0,0), " + Environment.NewLine +
                @" (3193,'Pest Form XIII Report',3,316,'Finance','Finance','',0,0), " + Environment.NewLine +
                @" (3195,'Paddy Report',3,316,'Finance','Finance','',0,0)," + Environment.NewLine +
                @" (9851,'Print Barcodes For SM',2,98,'General','General','',0,0),"+ Environment.NewLine +
                @" (9977,'Adhoc Sales With Taxes',99,990,'Accounting','Sales','',0,0), " + Environment.NewLine +
                @" (3387,'Collection Report With Sales Order',3,304,'Accounting','Sales','',0,1), " + Environment.NewLine +
                @" (2049,'Packaging',2,202,'Accounting','Inventory','',0,1), " + Environment.NewLine +
                @" (3249,'Packaging Report',3,302,'Accounting','Inventory','',0,1), " + Environment.NewLine +
                @" (9945,'Authorize Report',3,983,'General','General','',0,0), " + Environment.NewLine +
                @" (9947,'Pending Authorizations Report',3,983,'General','General','',0,0), " + Environment.NewLine +
                @" (5484,'Loans Report',3,355,'Payroll','Payroll','',0,0), " + Environment.NewLine +
                @" (5485,'Pending Loans Report',3,355,'Payroll','Payroll','',0,0), " + Environment.NewLine +
                @" (5487,'Deducted Loans Report',3,355,'Payroll','Payroll','',0,0), " + Environment.NewLine +
                @" (5489,'Advances Report',3,355,'Payroll','Payroll','',0,0), " + Environment.NewLine +
                @" (5490,'Pending Advances Report',3,355,'Payroll','Payroll','',0,0), " + Environment.NewLine +
                @" (5492,'Deducted Advances Report',3,355,'Payroll','Payroll','',0,0), " + Environment.NewLine +
                @" (1677,'Loyality Card Issue',1,101,'General','General','',0,1), " + Environment.NewLine +
                @" (3406,'Stock Search For Reorder Report',3,304,'Accounting','Sales','',0,1), " + Environment.NewLine +
                @" (5463,'Monthly Wise Payslip Summary Report',3,355,'Payroll','Payroll','',0,1), " + Environment.NewLine +
                @" (3031,'Pending BRS Report',3,311,'Finance','Finance','',0,1), " + Environment.NewLine +
                @" (4797,'Product Cost Estimation Report',3,308,'Restaurant','Restaurant','',0,1), " + Environment.NewLine +
                @" (4798,'Sales Report With Consumption Costing',3,308,'Restaurant','Restaurant','',0,1), " + Environment.NewLine +
                @" (2029,'Opening Loyality Points',2,201,'Finance','Finance','',0,1), " + Environment.NewLine +
                @" (3029,'Opening Loyality Points Report',3,311,'Finance','Finance','',0,1), " + Environment.NewLine +
                @" (3461,'Branch Wise Lots Status Report',3,304,'Accounting','Sales','',0,1), " + Environment.NewLine +
                @" (3588,'Items Report',3,391,'General','General','',0,1), " + Environment.NewLine +
                @" (2197,'Stock Transfers Request',2,202,'Accounting','Inventory','',0,1), " + Environment.NewLine +
                @" (2198,'Approve Stock Transfer Request',2,202,'Accounting','Inventory','',0,1), " + Environment.NewLine +
                @" (3271,'Stock Transfer Request Report',3,302,'Accounting','Inventory','',0,1), " + Environment.NewLine +
                @" (3272,'Pending Stock Transfer Request Report',3,302,'Accounting','Inventory','',0,1), " + Environment.NewLine +
                @" (3273,'Approve Stock Transfer Request Report',3,302,'Accounting','Inventory','',0,1), " + Environment.NewLine +
                @" (3274,'Pending Approve Stock Transfer Request Report',3,302,'Accounting','Inventory','',0,1), " + Environment.NewLine +
                @" (3275,'Stock Transfer Request Status Report',3,302,'Accounting','Inventory','',0,1), " + Environment.NewLine +
                @" (9968,'Modify Voucher User',99,990,'General','General','',0,0), " + Environment.NewLine +
                @" (5472,'Adhoc Earnings And Deductions Report',3,355,'Payroll','Payroll','',0,1), " + Environment.NewLine +
                @" (2729,'Unhold Payslips',2,457,'Payroll','Payslip','',0,1), " + Environment.NewLine +
                @" (5467,'Hold Payslips Report',3,355,'Payroll','Payroll','',0,1),"+ Environment.NewLine +
                @" (5468,'UnHold Payslips Report',3,355,'Payroll','Payroll','',0,1), " + Environment.NewLine +
                @" (3443,'Shortages Adv With Net Sales Summary Report',3,304,'Accounting','Sales','',0,1), " + Environment.NewLine +
                @" (3418,'Branch Wise Fast Moving Products Report',3,304,'Accounting','Sales','',0,1), " + Environment.NewLine +
                @" (3478,'Production Variant Report',3,304,'Accounting','Sales','',0,1), " + Environment.NewLine +
                @" (5495,'Employee Advance Ledger Report',3,355,'Payroll','Payroll','',0,0), " + Environment.NewLine +
                @" (5466,'PaySlips Summary Report',3,355,'Payroll','Payroll','',0,1), " + Environment.NewLine +
                @" (4629,'Fee Status Report',3,483,'Education','Education','',0,1), " + Environment.NewLine +
                @" (3462,'Lots Status',3,304,'Accounting','Sales','',0,1), " + Environment.NewLine +
                @" (5445,'Employee Report',3,355,'Payroll','Payroll','',0,0), " + Environment.NewLine +
                @" (5446,'Employee Joining Report',3,355,'Payroll','Payroll','',0,0), " + Environment.NewLine +
                @" (5488,'Employee Loan Ledger Report',3,355,'Payroll','Payroll','',0,0), " + Environment.NewLine +
                @" (5464,'Salary Statement',3,355,'Payroll','Payroll','',0,1), " + Environment.NewLine +
                @" (5477,'PF Contribution Report',3,355,'Payroll','Payroll','',0,1), " + Environment.NewLine +
                @" (4991,'JobCard Invoice With GST Detailed Report',3,319,'Auto Service','Auto Service','',0,1), " + Environment.NewLine +
                @" (4992,'JobCard Invoice With IGST Detailed Report',3,319,'Auto Service','Auto Service','',0,1), " + Environment.NewLine +
                @" (3311,'Vendor Wise Stock Balance',3,303,'Accounting','Purchase','',0,1), " + Environment.NewLine +
                @" (2114,'Token System',2,203,'Accounting','Purchase','',0,1), " + Environment.NewLine +
                @" (3383,'Token System Report',3,304,'Accounting','Purchase','',0,1), " + Environment.NewLine +
                @" (3484,'Sales Commision Report',3,304,'Accounting','Sales','',0,1), " + Environment.NewLine +
                @" (2025,'Point Of Sales Party Receipts',2,201,'Finance','Finance','',0,1), " + Environment.NewLine +
                @" (3025,'Point Of Sales Party Receipts Report',3,311,'Finance','Finance','',0,1), " + Environment.NewLine +
                @" (3118,'Point Of Sales Customer balances Report',3,314,'Finance','Finance','',0,1), " + Environment.NewLine +
                @" (4735,'Police Station Report',3,307,'Hotel Rooms','Hotel Rooms','',0,1), " + Environment.NewLine +
                @" (4739,'Daily Room Sales And Revenue Report',3,307,'Hotel Rooms','Hotel Rooms','',0,1), " + Environment.NewLine +
                @" (3404,'Barcode Properties Updation',3,304,'Accounting','Sales','',0,1), " + Environment.NewLine +
                @" (9979,'Modify Rooms Amount',99,990,'General','General','',0,0), "+ Environment.NewLine +
                @" (9949,'UnAuthorize Report',3,983,'General','General','',0,0), " + Environment.NewLine +
                @" (3520,'Customer Sales Vs Balance Report',3,304,'Accounting','Sales','',0,1), " + Environment.NewLine +
                @" (3487,'Supplier Purchase Vs Balance Report',3,303,'Accounting','Purchase','',0,1), " + Environment.NewLine +
                @" (3240,'Stock Valuation For Non Barcodes Report',3,302,'Accounting','Inventory','',0,1), " + Environment.NewLine +
                @" (1811,'Referal Doctors',1,109,'Hospital Management','Hospital Management','',0,0), " + Environment.NewLine +
                @" (1838,'Document Type',1,109,'Hospital Management','Hospital Management','',0,0), " + Environment.NewLine +
                @" (1824,'Investigation Packages',1,109,'Hospital Management','Hospital Management','',0,0), " + Environment.NewLine +
                @" (2833,'Room Status',2,281,'Hospital Management','Hospital Management','',0,0), " + Environment.NewLine +
                @" (9335,'Stock Balances All Report',3,414,'Jewellery','Jewellery','',0,0), " + Environment.NewLine +
                @" (3384,'Number Of Invoice Report',3,304,'Accounting','Sales','',0,0), " + Environment.NewLine +
                @" (3522,'Sales VS Stock Report',3,304,'Accounting','Sales','', 0,0), " + Environment.NewLine +
                @" (2820,'Medicines Purchase Voucher',2,286,'Hospital Management','Hospital Management','',0,0), " + Environment.NewLine +
                @" (5520,'Medicines Purchase Voucher Report',3,386,'Hospital Management','Hospital Management','',0,0), " + Environment.NewLine +
                @" (4740,'Room Sales And Revenue Report',3,307,'Hotel Rooms','Hotel Rooms','',0,1), " + Environment.NewLine +
                @" (2734,'Loans Pre-Closure',2,459,'Payroll','Loans','',0,0), " + Environment.NewLine +
                @" (9304,'Jewellery Stock Transfer',2,295,'Jewellery','Jewellery','',0,0), " + Environment.NewLine +
                @" (9324,'Stock Transfer Report',3,414,'Jewellery','Jewellery','',0,0), " + Environment.NewLine +
                @" (3448,'Barcode Wise Stock Movement Report',3,304,'Accounting','Sales','',0,1), " + Environment.NewLine +
                @" (3266,'Current Stock Balances',3,302,'Accounting','Inventory','',0,1), " + Environment.NewLine +
                @" (2781,'Room Shift',2,207,'Hotel Rooms','Hotel Rooms','',0,1), " + Environment.NewLine +
                @" (9916,'New Report Generation',99,99,'LANDEVEL','LANDEVEL','',0,0), " + Environment.NewLine +
                @" (2084,'Purchase Indents',2,203,'Accounting','Purchase','',0,1), " + Environment.NewLine +
                @" (3280,'Purchase Indents Report',3,303,'Accounting','Purchase','',0,1), " + Environment.NewLine +
                @" (9920,'Transaction Tool',99, 99, 'LANDEVEL','LANDEVEL','',0,0), " + Environment.NewLine +
                @" (983,'Authorization',0,98,'General','General', '',0,0),  " + Environment.NewLine +
                @" (9914,'Transaction Configuration Adv',99,991,'General','General','',0,0), " + Environment.NewLine +
                @" (9924,'TCS Configuration', 99,99,'General','General','',0,0), " + Environment.NewLine +
                @" (9848,'Modify Product of Barcode',98,98, 'General','General','', 0,0)," + Environment.NewLine +
                GetHotelManagementMenu() + Environment.NewLine + 
                GetRetailMenu() + Environment.NewLine + 
                @" (3248,'Stock Conversion Report',3,302,'Accounting','Inventory','',0,0) " + Environment.NewLine + 
                @" INSERT INTO dbo.Menu Values " + Environment.NewLine + 
                GetAutoModuleMenu() + Environment.NewLine + 
                GetEduMgmtMenu() + Environment.NewLine + 
                GetProductionMenu() + Environment.NewLine + 
                GetProductionFENTAZAMenu() + Environment.NewLine + 
                GetSuperMarketMenu() + Environment.NewLine + 
                GetECMMenu() + Environment.NewLine + 
                GetCTMMenu() + Environment.NewLine + 
                GetHOSMgntMenu() + Environment.NewLine + 
                GetParkingMenu() + Environment.NewLine + 
                GetWaitingHallMenu() + Environment.NewLine + 
                GetBudgetMenu() + Environment.NewLine + 
                GetPMSMenu() + Environment.NewLine + 
                GetTMSMenu() + Environment.NewLine + 
                GetJewelleryMenu() + Environment.NewLine + 
                GetCloakRoomAndLockerRoom() + Environment.NewLine + 
                GetFIAccountingMenu() + Environment.NewLine +
                GetDALDEFENMenus() + Environment.NewLine +                
                @" (1570,'Schemes and Offers',1,101,'General', 'General','',0,0), " + Environment.NewLine +
                @" (3080,'Finance Dash Board',3,312,'Finance','Finance','',0,1), " + Environment.NewLine +
                @" (3445,'Product Group Wise Sales Summary Report',3,304,'Accounting','Sales','',0,1)," + Environment.NewLine +
                @" (3434,'Net Sales Summary With Exchange Report',3,304,'Accounting','Sales','',0,1), " + Environment.NewLine +
                @" (3185,'Monthly Party Receipts Status Report',3,311,'Finance','Finance','',0,1), " + Environment.NewLine +
                @" (9951,'Multi Voucher Printing',99,990,'General','General','',0,0)," + Environment.NewLine +
                @" (9904,'User and UserRole Status Report',3,990,'General','General','',0,0)," + Environment.NewLine +
                @" (2059,'Physical Stock Entry',2,202,'Accounting','Inventory','',0,0)," + Environment.NewLine +
                @" (2061,'Stock Audit',2,202,'Accounting','Inventory','',0,0)," + Environment.NewLine +
                @" (3260,'Physical Stock Entry Report',3,302,'Accounting','Inventory','',0,0)," + Environment.NewLine +
                @" (3268,'Stock Audit Report',3,302,'Accounting','Inventory','',0,0)," + Environment.NewLine +
                @" (5810,'Production Planning Reallocation Report',3,614,'Production FENTAZA','Sales','',0,0)";  
        }
    }
}
