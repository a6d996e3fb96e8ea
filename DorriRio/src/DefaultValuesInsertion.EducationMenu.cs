/*
 * Builds the seed rows for an education menu tree as one block of SQL-style value tuples, for
 * other parts of the partial class to splice into an insert statement. Each tuple has nine fields:
 * an id, a caption, a depth value, the id of another row it hangs under, two category captions, an
 * empty string and two flags. The parent links chain together. For example, 2603 'Fee Receivables'
 * points to 233 'Fee Management', which points to 206, whose fourth field is 2. The method only
 * returns text and does not open a connection or run any command.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Data.SqlClient;
using License;

namespace DorriRio
{
    public partial class DefaultValuesInsertion
    {
        #region Education Management Menu List
        /// <summary>
        /// Returns the menu rows as text, not as a statement. Each tuple is followed by a comma and
        /// a line break, including the last one, so the result ends in ", " plus a newline. A
        /// caller can therefore append more tuples after it, but must trim that ending if these are
        /// the final rows. A new string is concatenated on each call, and nothing is cached.
        /// </summary>
        string GetEduMgmtMenu()
        {
            // Tuples are grouped by their third field. Rows 106, 206 and 306 use 0 there and put
            // 1, 2 or 3 in the fourth field. The other 0 rows hang under them: 130–134 under 106,
            // 230–236 under 206, and 480–486 under 306. Rows with 1 (ids 16xx) point to 130, 132
            // or 134. Rows with 2 (26xx) point to 230–236, and rows with 3 (46xx) point to
            // 480–486. Some numeric fields are quoted and others are bare, so the receiving
            // columns must accept both forms. A few rows carry other categories, such as 'Hotel
            // Rooms', 'Hospital Management', 'Accounting'/'Sales' and 'General'. Their parent ids,
            // such as 101, 286, 304 or 990, are not ids of any row in this string. Captions can
            // repeat under different parents: 'Marks Entry - Subject Wise' appears as 2670 under
            // 235 and as 4613 under 485. Ids must stay distinct even when captions match. The last
            // field is 0 or 1 and varies from row to row.
            string eduMenu = " ('106', 'Education', '0', '1', 'Education','Education','','0','0')," + Environment.NewLine +
                " ('206', 'Education', '0', '2', 'Education','Education','','0','0')," + Environment.NewLine +
                " ('306', 'Education', '0', '3', 'Education','Education','','0','0')," + Environment.NewLine +
                " (230,'Schedulling',0,206,'Education','Education','',0,'0')," + Environment.NewLine +
                " (232,'Academics',0,206,'Education','Education','',0,'0')," + Environment.NewLine +
                " (234,'Attendance',0,206,'Education','Education','',0,'0')," + Environment.NewLine +
                " (235,'Exam Management',0,206,'Education','Education','',0,'0')," + Environment.NewLine +
                " (236,'Library Management',0,206,'Education','Education','',0,0), " + Environment.NewLine +
                " (233,'Fee Management',0,206,'Education','Education','',0,0)," + Environment.NewLine +
                " (480,'Schedulling',0,306,'Education','Education','',0,'0')," + Environment.NewLine +
                " (482,'Academics',0,306,'Education','Education','',0,'0')," + Environment.NewLine +
                " (484,'Attendance',0,306,'Education','Education','',0,'0')," + Environment.NewLine +
                " (485,'Exam Management',0,306,'Education','Education','',0,'0')," + Environment.NewLine +
                " (483,'Fee Management',0,306,'Education','Education','',0,0)," + Environment.NewLine +
                " (486,'Library Management',0,306,'Education','Education','',0,0), " + Environment.NewLine +
                " (130,'General',0,106,'Education','Education','',0,'0')," + Environment.NewLine +
                " (132,'Admissions',0,106,'Education','Education','',0,'0')," + Environment.NewLine +
                " (134,'Academics',0,106,'Education','Education','',0,'0')," + Environment.NewLine +
                " ('1610','State','1','130','Education','Education','','0','0')," + Environment.NewLine +
                " ('1611','City','1','130','Education','Education','','0','0')," + Environment.NewLine +
                " ('1613','Area','1','130','Education','Education','','0','0')," + Environment.NewLine +
                " ('1616','Institute Types','1','130','Education','Education','','0','0')," + Environment.NewLine +
                " ('1618','Institute Mediums','1','130','Education','Education','','0','0')," + Environment.NewLine +
                " ('1620','Institute Profile','1','130','Education','Education','','0','0')," + Environment.NewLine +
                " ('1624','Academic Years','1','132','Education','Education','','0','0')," + Environment.NewLine +
                " ('1626','Fee Components','1','132','Education','Education','','0','0')," + Environment.NewLine +
                " ('1628','Fee Structures','1','132','Education','Education','','0','0')," + Environment.NewLine +
                " ('1630','Subject Types','1','134','Education','Education','','0','0'), " + Environment.NewLine +
                " ('1631','Subjects','1','134','Education','Education','','0','0')," + Environment.NewLine +
                " ('1633','Exam Types','1','134','Education','Education','','0','0'), " + Environment.NewLine +
                " ('1634','Exams','1','134','Education','Education','','0','0')," + Environment.NewLine +
                " ('1636','Sections','1','134','Education','Education','','0','0'), " + Environment.NewLine +
                " ('1638','Classes','1','134','Education','Education','','0','0'), " + Environment.NewLine +
                " ('1644','Holiday Lists','1','130','Education','Education','','0','0'), " + Environment.NewLine +
                " ('1646','Teachers','1','130','Education','Education','','0','0')," + Environment.NewLine +
                " (1647,'Staff',1,130,'Education','Education','',0,1)," + Environment.NewLine +
                " ('1648','Document Types','1','101','General','General','','0','1')," + Environment.NewLine +
                " ('1649','Admission Types','1','130','Education','Education','','0','0'), " + Environment.NewLine +
                " ('1650','Castes','1','130','Education','Education','','0','0'), " + Environment.NewLine +
                " ('1653','Students','1','132','Education','Education','','0','0')," + Environment.NewLine +
                " (1659,'Marks Grades',1,134,'Education','Education','',0,'0')," + Environment.NewLine +
                " (1661,'Marks Grade Structures',1,134,'Education','Education','',0,'0')," + Environment.NewLine +
                " (2603,'Fee Receivables',2,233,'Education','Education','',0,'0')," + Environment.NewLine +
                " (2608,'Assign Classes for Absent Teachers',2,230,'Education','Education','',0,0), " + Environment.NewLine +
                " ('2622', 'Student Admissions','2','232', 'Education', 'Education','','0','0')," + Environment.NewLine +
                " ('2626', 'Fee Collections','2','233', 'Education', 'Education','','0','0')," + Environment.NewLine +
                " (2628,'School Material Issue',2,232,'Education','Education','',0,0)," + Environment.NewLine +
                " ('2632', 'Fee Cancellation','2','233', 'Education', 'Education','',0,0)," + Environment.NewLine +
                " (2619,'Assign Exam Time Table',2,230,'Education','Education','',0,0)," + Environment.NewLine +
                " (2609,'Assign Grade Structures',2,230,'Education','Education','',0,0)," + Environment.NewLine +
                " (2617,'Assign MarksStructures',2,230,'Education','Education','',0,0)," + Environment.NewLine +
                " (2621,'Student Registration Form',2,232,'Education','Education','',0,1), " + Environment.NewLine +
                " (2638,'Notice Board',2,232,'Education','Education','',0,1)," + Environment.NewLine +
                " (2651,'Staff Attendance-Daily',2,234,'Education','Education','',0,1)," + Environment.NewLine +
                " (2654,'Students Attendance - Daily',2,234,'Education','Education','',0,'0')," + Environment.NewLine +
                " (2655,'Students Attendance - Periodic',2,234,'Education','Education','',0,'0')," + Environment.NewLine +
                " (2658,'Exam Wise Attendance',2,234,'Education','Education','',0,'0')," + Environment.NewLine +
                " (2666,'Issue Hall Tickets',2,235,'Education','Education','',0,'0')," + Environment.NewLine +
                " (2670,'Marks Entry - Subject Wise',2,235,'Education','Education','',0,'0')," + Environment.NewLine +
                " (2671,'Marks Entry - Student Wise',2,235,'Education','Education','',0,'0')," + Environment.NewLine +
                " (2673,'Books Issue to Student',2,236,'Education','Education','',0,0), " + Environment.NewLine +
                " (2674,'Books Received from Student',2,236,'Education','Education','',0,0), " + Environment.NewLine +
                " ('2630', 'Student Class Transfer','2','232', 'Education', 'Education','','0','0')," + Environment.NewLine +
                " (2631,'TC Issue',2,232,'Education','Education','',0,0)," + Environment.NewLine +
                " ('2634', 'Student Section Transfer','2','232', 'Education', 'Education','',0,0)," + Environment.NewLine +
                " ('2606', 'Class Time Table','2','230', 'Education', 'Education','',0,0), " + Environment.NewLine +
                " ('2607', 'Teacher Time Table','2','230', 'Education', 'Education','',0,0)," + Environment.NewLine +
                " (4613,'Marks Entry - Subject Wise',3,485,'Education','Education','',0,'0')," + Environment.NewLine +
                " (4614,'Marks Entry - Student Wise',3,485,'Education','Education','',0,'0')," + Environment.NewLine +
                " (4668,'Students Attendance - Daily',3,484,'Education','Education','',0,'0')," + Environment.NewLine +
                " (4672,'Exam Wise Attendance',3,484,'Education','Education','',0,'0')," + Environment.NewLine +
                " (4676,'Issue Hall Tickets',3,485,'Education','Education','',0,'0')," + Environment.NewLine +
                " (4605,'Assign Grade Structures Report',3,480,'Education','Education','',0,'0')," + Environment.NewLine +
                " (4609,'Assign Marks Structures Report',3,480,'Education','Education','',0,'0')," + Environment.NewLine +
                " (4610,'Assign Exam Time Tables Report',3,480,'Education','Education','',0,'0')," + Environment.NewLine +
                " (4611,'Student Registration Form Report',3,482,'Education','Education','',0,1), " + Environment.NewLine +
                 " ('4612', 'Student Admissions Report','3','482', 'Education', 'Education','','0','0')," + Environment.NewLine +
                 " ('4622', 'Fee Collections Report','3','483', 'Education', 'Education','','0','0')," + Environment.NewLine +
                " (4616,'Student Class Transfer Report',3,482,'Education','Education','',0,'0')," + Environment.NewLine +
                " (4618,'Day Summary Report',3,483,'Education','Education','',0,'0')," + Environment.NewLine +
                " ('4619', 'Print Annual Progress Cards','3','485', 'Education', 'Education','',0,0), " + Environment.NewLine +
                " (4621,'Collections Report',3,483,'Education', 'Education','',0,1), " + Environment.NewLine +
                " (4623,'Collections Summary Report',3,483,'Education', 'Education','',0,1), " + Environment.NewLine +
                " (4625,'Month Wise Fee Collection Report',3,483,'Education','Education','',0,1), " + Environment.NewLine +
                " (4627,'Transportation Report',3,483,'Education','Education','',0,1), " + Environment.NewLine +
                " (4628,'Transportation Cancellation Report',3,483,'Education','Education','',0,1), " + Environment.NewLine +
                " (4630,'Successors Report',3,483,'Education','Education','',0,1), " + Environment.NewLine +
                " (4632,'Fee Balances Report',3,483,'Education','Education','',0,0)," + Environment.NewLine +
                " (4633,'Defaultors Detailed Report',3,483,'Education','Education','',0,1)," + Environment.NewLine +
                " (4634,'Defaultors Report',3,483,'Education','Education','',0,0)," + Environment.NewLine +
                " (4636,'School Material Issue Report',3,482,'Education','Education','',0,0)," + Environment.NewLine +
                " (4635,'Fee Cancellation Report',3,483,'Education','Education','',0,0)," + Environment.NewLine +
                " (4638,'TC Issue Report',3,482,'Education','Education','',0,0)," + Environment.NewLine +
                " (4640,'All Students Report',3,482,'Education','Education','',0,0), " + Environment.NewLine +
                " (4646,'Notice Board Report',3,482,'Education','Education','',0,1), " + Environment.NewLine +
                " (4648,'ID Card',3,482,'Education','Education','',0,1), " + Environment.NewLine +
                " (4650,'Class Wise Exam Report',3,485,'Education','Education','',0,1), " + Environment.NewLine +
                " (4651,'Annual Exam Report',3,485,'Education','Education','',0,1)," + Environment.NewLine +
                " (4652,'Class And Subject Wise Exam Report',3,485,'Education','Education','',0,1)," + Environment.NewLine +
                " (4653,'Exam Result Report',3,485,'Education','Education','',0,1)," + Environment.NewLine +
                " (4654,'Class Attendance Status Report',3,484,'Education','Education','',0,1), " + Environment.NewLine +
                " (4656,'Student Attendance Status Report',3,484,'Education','Education','',0,1), " + Environment.NewLine +
                " (4620,'Fee Receivables Report',3,483,'Education','Education','',0,0)," + Environment.NewLine +
                " (4624,'Fee Collection Summary Report',3,483,'Education','Education','',0,0), " + Environment.NewLine +
                 " ('4601', 'Class Time Table Report','3','480', 'Education', 'Education','',0,0), " + Environment.NewLine +
                 " ('4603', 'Teacher Time Table Report','3','480', 'Education', 'Education','',0,0), " + Environment.NewLine +
                " (4604,'Assign Classes for Absent Teachers Report',3,480,'Education','Education','',0,0), " + Environment.NewLine +
                " ('4617', 'Student Section Transfer Report','3','482', 'Education', 'Education','',0,0), " + Environment.NewLine +
                " ('4642', 'Student History Report','3','483', 'Education', 'Education','',0,0), " + Environment.NewLine +
                " (4615,'Print Progress Cards',3,485,'Education','Education','',0,0), " + Environment.NewLine +
                " (4665,'Staff Attendance-Daily Report',3,484,'Education','Education','',0,1), " + Environment.NewLine +
                " (4669,'Student Attendance Subject Wise Report',3,484,'Education','Education','',0,1), " + Environment.NewLine +
                " (4674,'Student Monthly Attendance Report',3,484,'Education','Education','',0,0), " + Environment.NewLine +
                " (4678,'Books Issue to Student Report',3,486,'Education','Education','',0,0), " + Environment.NewLine +
                " (4679,'Books Received from Student Report',3,486,'Education','Education','',0,0), " + Environment.NewLine +
                " (4680,'Pending Books Report',3,486,'Education','Education','',0,0), " + Environment.NewLine +
                " (4644,'All Teachers Report',3,482,'Education','Education','',0,0), " + Environment.NewLine +
                " (9840,'Students Creation',98,98,'Education','Education','',0,0)," + Environment.NewLine +
                " (2633,'Bonafied Issue',2,232,'Education','Education','',0,1), " + Environment.NewLine +
                " (4639,'Bonafied Issue Report',3,482,'Education','Education','',0,0)," + Environment.NewLine +
                " (9974,'Adhoc Rooms',99,990,'Hotel Rooms','Hotel Rooms','',0,0), " + Environment.NewLine +
                " (4710,'Day End Detail Report',3,307,'Hotel Rooms','Hotel Rooms','',0,0), " + Environment.NewLine +
                " (2624,'Exam Fee Collections',2,233,'Education','Education','',0,0), " + Environment.NewLine +
                " (2668,'Grades Entry - Subject Wise',2,235,'Education','Education','',0,0), " + Environment.NewLine +
                " (4626,'Exam Fee Collection Report',3,483,'Education','Education','',0,0), " + Environment.NewLine +
                " (2819,'Medicines Opening Stock',2,286,'Hospital Management','Hospital Management','',0,0), " + Environment.NewLine +
                " (5500,'Medicines Opening Stock Report',3,386,'Hospital Management','Hospital Management','',0,0), " + Environment.NewLine +
                " (5515,'Investigation Result Status Report',3,389,'Hospital Management','Hospital Management','',0,0), " + Environment.NewLine +
                " (3525,'Proforma Sales Status Report',3,304,'Accounting','Sales','',0,1), " + Environment.NewLine +
                " (2808,'OP Other Services Receipts',2,285,'Hospital Management','Hospital Management','',0,0), " + Environment.NewLine +
                " (5533,'OP Other Services Receipts Report',3,385,'Hospital Management','Hospital Management','',0,0), " + Environment.NewLine +
                " (1143,'EAN/PLU',1,103,'General','General','',0,1), " ;


            // The returned text still carries the trailing comma and line break of the last tuple,
            // so joining code must allow for that ending.
            return eduMenu;
        }
        #endregion
    }
}
