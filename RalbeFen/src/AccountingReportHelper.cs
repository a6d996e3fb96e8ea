/*
 * Builds the column layouts of four reports as XML trees, with one method per report. Each method
 * joins string literals into a ReportConfigurationData root that holds a StandardColumns list of
 * Column elements. Some columns get a TypeId attribute taken from a MstTypeId enum member, and the
 * finished text then goes to XElement.Parse. The methods use no fields and share no state, so they
 * can be called in any order, and every call returns a new, independent XElement. Only
 * SalesMIS3437 is public; the other three are private to AccountingReportHelper.
 */
using System;
using System.Xml.Linq;
using TalleTor;
using TalleTor.LandevelEnums;

namespace RalbeFen
{
    public partial class AccountingReportHelper
    {
        #region COMMISSION
        #region MONTHLY COMMISSION

        /// <summary>
        /// Monthly Commission Structure
        /// </summary>
        private XElement MonthlyCommissionStructure3441()
        {
            // Attributes are single-quoted inside double-quoted C# literals, so nothing needs
            // escaping. Any text added to an attribute must avoid a single quote, '<' or a bare
            // '&', or the parse below throws. The @ prefix changes nothing here, because none of
            // these literals holds a backslash or a doubled quote. The layout has 19 columns
            // numbered 0 to 18 in RNo order. Nine of them carry IsHidden='1': VS, VN, Time,
            // Voucher Type, Executive, Broker, Waybill, Vehicle and Driver. Every Total, GroupSum,
            // GroupCount, TotalSum and TotalCount flag is '0'.
            string reportConfigs =
@" <ReportConfigurationData> <StandardColumns>" +

@"<Column RNo='0' Binding='Month' ColumnName='Month' Caption='' DataType='Text' Width='100' IsHidden='0' Total='0' GroupSum='0' GroupCount='0'  TotalSum='0' TotalCount='0' PivotType='2'/>" +
@"<Column RNo='1' Binding='Year' ColumnName='Year' Caption='' DataType='Text' Width='100' IsHidden='0' Total='0' GroupSum='0' GroupCount='0'  TotalSum='0' TotalCount='0' PivotType='2'/>" +
@"<Column RNo='2' Binding='VS' ColumnName='VS' Caption='' DataType='Text' Width='100' IsHidden='1' Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0' PivotType='2'/>" +
@"<Column RNo='3' Binding='VN' ColumnName='VN' Caption='' DataType='Text' Width='100' IsHidden='1' Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0' PivotType='2'/>" +
@"<Column RNo='4' Binding='VoucherNo' ColumnName='Voucher No' Caption='' DataType='Text' Width='100' IsHidden='0' Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0' PivotType='2'/>" +
@"<Column RNo='5' Binding='Time' ColumnName='Time' Caption='' DataType='Text' Width='100' IsHidden='1' Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0' PivotType='2'/>" +
@"<Column RNo='6' Binding='Branch' ColumnName='Branch' Caption='' DataType='Text' Width='150' IsHidden='0' Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0' PivotType='0' TypeId ='" + Convert.ToInt32(MstTypeId.AccountingBranch) + "' />" +
@"<Column RNo='7' Binding='User' ColumnName='User' Caption='' DataType='Text' Width='150' IsHidden='0' Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0' PivotType='0' TypeId ='" + Convert.ToInt32(MstTypeId.User) + "' />" +
@"<Column RNo='8' Binding='VoucherType' ColumnName='Voucher Type' Caption='' DataType='Text' Width='150' IsHidden='1' Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0' PivotType='2' TypeId ='" + Convert.ToInt32(MstTypeId.AccountingSaleCategory) + "'/>" +
@"<Column RNo='9' Binding='Executive' ColumnName='Executive' Caption='' DataType='Text' Width='150' IsHidden='1' Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0' PivotType='2' TypeId ='" + Convert.ToInt32(MstTypeId.AccountingExecutive) + "'/>" +
@"<Column RNo='10' Binding='Broker' ColumnName='Broker' Caption='' DataType='Text' Width='150' IsHidden='1' Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0' PivotType='2'/>" +
@"<Column RNo='11' Binding='Waybill' ColumnName='Waybill' Caption='' DataType='Text' Width='150' IsHidden='1' Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0' PivotType='2'/>" +
@"<Column RNo='12' Binding='Vehicle' ColumnName='Vehicle' Caption='' DataType='Text' Width='150' IsHidden='1' Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0' PivotType='2'/>" +
@"<Column RNo='13' Binding='Driver' ColumnName='Driver' Caption='' DataType='Text' Width='150' IsHidden='1' Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0' PivotType='2'/>" +
@"<Column RNo='14' Binding='Remarks' ColumnName='Remarks' Caption='' DataType='Text' Width='150' IsHidden='0' Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0' PivotType='2'/>" +
@"<Column RNo='15' Binding='FromValue' ColumnName='From Value' Caption='' DataType='Rate' Width='100' IsHidden='0' Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0'  PivotType='2'/>" +
@"<Column RNo='16' Binding='ToValue' ColumnName='To Value' Caption='' DataType='Rate' Width='100' IsHidden='0' Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0'  PivotType='2'/>" +
@"<Column RNo='17' Binding='Commission' ColumnName='Commission' Caption='' DataType='Rate' Width='100' IsHidden='0' Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0' PivotType='2'/>" +
@"<Column RNo='18' Binding='Color' ColumnName='Color' Caption='' DataType='Text' Width='150' IsHidden='0' Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0' PivotType='2'/>" +

@" </StandardColumns> </ReportConfigurationData> ";

            // XElement.Parse builds the tree from the whole string and throws an XmlException if
            // any joined piece breaks well-formedness. A typo in one Column line therefore fails
            // the entire layout rather than dropping just that column. The spaces before and after
            // the root element are whitespace outside the document element and parse without
            // error. The returned element is ReportConfigurationData itself, not a document
            // wrapper.
            return XElement.Parse(reportConfigs);
        }

        #endregion

        #region MONTHLY COMMISSION REPORT

        /// <summary>
        /// Monthly Commission Report
        /// </summary>
        private XElement MonthlyCommission3442()
        {
            // Convert.ToInt32 on an enum member yields its underlying integer, and string
            // concatenation writes that integer as decimal digits between the quotes of TypeId.
            // The space before '=' in "TypeId ='" is legal XML, since whitespace is allowed on
            // either side of the equals sign. Binding='FromValue' with ColumnName='Value' shows
            // that the two attributes are set independently. The same binding is labelled 'From
            // Value' in MonthlyCommissionStructure3441. The first Column literal has no @ prefix,
            // unlike the others, which makes no difference to the resulting text.
            string reportConfigs =
@" <ReportConfigurationData> <StandardColumns>" +

"<Column RNo='0' Binding='User' ColumnName='User' Caption='' DataType='Text' Width='150' IsHidden='0' Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0' PivotType='0' TypeId ='" + Convert.ToInt32(MstTypeId.User) + "' />" +
@"<Column RNo='1' Binding='FromValue' ColumnName='Value' Caption='' DataType='Rate' Width='100' IsHidden='0' Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0'  PivotType='2'/>" +
@"<Column RNo='2' Binding='Commission' ColumnName='Commission' Caption='' DataType='Rate' Width='100' IsHidden='0' Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0' PivotType='2'/>" +

@" </StandardColumns> </ReportConfigurationData> ";

            // The string is parsed again on every call and nothing is cached, so each caller gets
            // its own tree and may change it without affecting later calls. The result is
            // ReportConfigurationData, then StandardColumns, then three Column children in RNo
            // order 0, 1, 2.
            return XElement.Parse(reportConfigs);
        }
        #endregion
        #endregion

        #region SALES REPORTS

        #region SALES MIS

        /// <summary>
        /// Sales MIS 
        /// </summary>
        public XElement SalesMIS3437()
        {
            // The first Column element shares a literal with the opening root tags, so removing
            // the Date column means keeping those two tags intact. The layout has 26 columns, RNo
            // 0 to 25. Qty and the amount columns from RNo 16 onward set Total, GroupSum and
            // TotalSum to '1' and GroupCount and TotalCount to '0'. The four InCC columns among
            // them are hidden. Bindings ST, VAT and CST carry the ColumnNames CGST, SGST and IGST.
            // PivotType is 0 for Date and Branch, 1 for Product, 3 for Qty and 2 for the rest.
            string reportConfigs =
"<ReportConfigurationData> <StandardColumns> <Column RNo='0' Binding='Date' ColumnName='Date' Caption='' DataType='Date'  Width='100' IsHidden='0' Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0' PivotType='0'/>" +
"<Column RNo='1' Binding='Month' ColumnName='Month' Caption='' DataType='Text'  Width='100' IsHidden='0' Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0' PivotType='2'/>" +
"<Column RNo='2' Binding='Branch' ColumnName='Branch' Caption='' DataType='Text' Width='150' IsHidden='0' Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0' PivotType='0' TypeId ='" + Convert.ToInt32(MstTypeId.AccountingBranch) + "' />" +
"<Column RNo='3' Binding='PSUser' ColumnName='PS User' Caption='' DataType='Text'  Width='150' IsHidden='1' Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0' PivotType='2' />" +
"<Column RNo='4' Binding='Product' ColumnName='Product' Caption='' DataType='Text' Width='200' IsHidden='0' Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0' PivotType='1' TypeId ='" + Convert.ToInt32(MstTypeId.AccountingLedger) + "'/>" +
"<Column RNo='5' Binding='ProductHSN' ColumnName='HSN' Caption='' DataType='Text' Width='150' IsHidden='1' Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0' PivotType='2'/>" +
"<Column RNo='6' Binding='ConsignmentNo' ColumnName='Cnsgmt No' Caption='' DataType='Text' Width='100' IsHidden='1' Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0' PivotType='2'/>" +
"<Column RNo='7' Binding='Brand' ColumnName='Brand' Caption='' DataType='Text' Width='150' IsHidden='1' Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0' PivotType='2'/>" +
"<Column RNo='8' Binding='Category' ColumnName='Category' Caption='' DataType='Text' Width='200' IsHidden='1' Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0' PivotType='2'/>" +
"<Column RNo='9' Binding='SubCategory' ColumnName='Sub Category' Caption='' DataType='Text' Width='200' IsHidden='1' Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0' PivotType='2'/>" +
"<Column RNo='10' Binding='Type' ColumnName='Type' Caption='' DataType='Text' Width='200' IsHidden='1' Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0' PivotType='2'/>" +
"<Column RNo='11' Binding='SubType' ColumnName='Sub Type' Caption='' DataType='Text' Width='200' IsHidden='1' Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0' PivotType='2'/>" +
"<Column RNo='12' Binding='Style' ColumnName='Style' Caption='' DataType='Text' Width='200' IsHidden='1' Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0' PivotType='2'/>" +
"<Column RNo='13' Binding='Variant' ColumnName='Variant' Caption='' DataType='Text' Width='200' IsHidden='1' Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0' PivotType='2'/>" +
"<Column RNo='14' Binding='PartNo2' ColumnName='PartNo2' Caption='' DataType='Text' Width='100' IsHidden='1' Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0' PivotType='2'/>" +
"<Column RNo='15' Binding='Qty' ColumnName='Qty' Caption='' DataType='Qty'  Width='100' IsHidden='0' Total='1' GroupSum='1' GroupCount='0' TotalSum='1' TotalCount='0' PivotType='3' />" +
"<Column RNo='16' Binding='Disc' ColumnName='Disc' Caption='' DataType='Amount'  Width='100' IsHidden='0' Total='1' GroupSum='1' GroupCount='0' TotalSum='1' TotalCount='0' PivotType='2' />" +
"<Column RNo='17' Binding='DiscInCC' ColumnName='Disc In CC' Caption='' DataType='Amount' Width='100' IsHidden='1' Total='1' GroupSum='1' GroupCount='0' TotalSum='1' TotalCount='0' PivotType='2' />" +
"<Column RNo='18' Binding='AssVal' ColumnName='Ass Val' Caption='' DataType='Amount'  Width='100' IsHidden='0' Total='1' GroupSum='1' GroupCount='0' TotalSum='1' TotalCount='0' PivotType='2' />" +
"<Column RNo='19' Binding='AssValInCC' ColumnName='Ass Val InCC' Caption='' DataType='Amount' Width='100' IsHidden='1' Total='1' GroupSum='1' GroupCount='0' TotalSum='1' TotalCount='0' PivotType='2' />" +
"<Column RNo='20' Binding='ST' ColumnName='CGST' Caption='' DataType='Amount'  Width='100' IsHidden='0' Total='1' GroupSum='1' GroupCount='0' TotalSum='1' TotalCount='0' PivotType='2' />" +
"<Column RNo='21' Binding='VAT' ColumnName='SGST' Caption='' DataType='Amount'  Width='100' IsHidden='0' Total='1' GroupSum='1' GroupCount='0' TotalSum='1' TotalCount='0' PivotType='2' />" +
"<Column RNo='22' Binding='VATInCC' ColumnName='VAT In CC' Caption='' DataType='Amount' Width='100' IsHidden='1' Total='1' GroupSum='1' GroupCount='0' TotalSum='1' TotalCount='0' PivotType='2' />" +
"<Column RNo='23' Binding='CST' ColumnName='IGST' Caption='' DataType='Amount'  Width='100' IsHidden='0' Total='1' GroupSum='1' GroupCount='0' TotalSum='1' TotalCount='0' PivotType='2' />" +
"<Column RNo='24' Binding='Net' ColumnName='Net' Caption='' DataType='Amount'  Width='100' IsHidden='0' Total='1' GroupSum='1' GroupCount='0' TotalSum='1' TotalCount='0' PivotType='2' />" +
"<Column RNo='25' Binding='NetInCC' ColumnName='Net In CC' Caption='' DataType='Amount' Width='100' IsHidden='1' Total='1' GroupSum='1' GroupCount='0' TotalSum='1' TotalCount='0' PivotType='2' />" +

"</StandardColumns></ReportConfigurationData>";

            // Because this method is public, it is the one layout in the file that can be reached
            // from outside AccountingReportHelper. The parse and its XmlException behaviour are
            // the same as in the private methods.
            return XElement.Parse(
                reportConfigs
                );
        }
        #endregion
        #endregion
        #region OPENING STOCK REPORTS

        #region OPENING STOCK

        /// <summary>
        /// Opening Stock
        /// </summary>
        private XElement OpeningStock3241()
        {

            // Many Column elements here are split across two literals in the middle of a tag. Each
            // split keeps a space at the end of the first piece or the start of the second,
            // because XML requires whitespace between attributes. For example, "IsHidden='0' "
            // followed by "  Total='0'" joins into "IsHidden='0'   Total='0'"; without the space
            // it would become "'0'Total", which makes the parse fail. Qty, Gross, Gross In CC and
            // Qty In Base are the only columns with Total, GroupSum and TotalSum set to '1'.
            // Product is the only column with PivotType='1', and Qty and Gross are the only ones
            // with '3'.
            string reportConfigs =

"<ReportConfigurationData>" +
 " <StandardColumns>" +
@" <Column RNo='0' Binding='AsAtDate' ColumnName='As At Date' Caption='' DataType='Date' Width='100' IsHidden='0' " +
@"  Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0' PivotType='0' />" +
@" <Column RNo='1' Binding='Date' ColumnName='Date' Caption='' DataType='Date' Width='100' IsHidden='0' " +
@"  Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0' PivotType='0' />" +
"<Column RNo='2' Binding='Month' ColumnName='Month' Caption='' DataType='Date' Width='100' IsHidden='1' Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0' " +
" PivotType='2'/>" +
"<Column RNo='3' Binding='MonthNo' ColumnName='Month No' Caption='' DataType='Date' Width='100' IsHidden='1' Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0' " +
" PivotType='2'/>" +
@" <Column RNo='4' Binding='VS' ColumnName='VS' Caption='' DataType='Text' Width='100' IsHidden='1' " +
@"  Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0' PivotType='2' />" +
@" <Column RNo='5' Binding='VN' ColumnName='VN' Caption='' DataType='Text' Width='100' IsHidden='1' " +
@"  Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0' PivotType='2' />" +
@" <Column RNo='6' Binding='VoucherNo' ColumnName='Voucher No' Caption='' DataType='Text' Width='100' IsHidden='0' " +
@"  Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0' PivotType='2' />" +
"<Column RNo='7' Binding='UserName' ColumnName='User' Caption='' DataType='Text' Width='100' IsHidden='1' Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0' PivotType='2'/>" +
"<Column RNo='8' Binding='Time' ColumnName='Time' Caption='' DataType='Text' Width='100' IsHidden='1' Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0' PivotType='2'/>" +
@" <Column RNo='9' Binding='Branch' ColumnName='Branch' Caption='' DataType='Text' Width='150' IsHidden='0' " +
@"  Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0' PivotType='0' TypeId ='" + Convert.ToInt32(MstTypeId.AccountingBranch) + "'/>" +
@" <Column RNo='10' Binding='BranchZoneForOpeningStock' ColumnName='Branch Zone' Caption='' DataType='Text' Width='150' IsHidden='1' " +
@"  Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0' PivotType='2' " +
@"  TypeId ='" + Convert.ToInt32(MstTypeId.BranchZone) + "'/>" +
@" <Column RNo='11' Binding='Location' ColumnName='Location' Caption='' DataType='Text' Width='150' IsHidden='0' " +
@"  Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0' PivotType='2' TypeId ='" + Convert.ToInt32(MstTypeId.AccountingLocation) + "'/>" +
@" <Column RNo='12' Binding='Remarks' ColumnName='Remarks' Caption='' DataType='Text' Width='150' IsHidden='0' " +
@"  Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0' PivotType='2' />" +
@" <Column RNo='13' Binding='Product' ColumnName='Product' Caption='' DataType='Text' Width='200' IsHidden='0' " +
@"  Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0' PivotType='1' TypeId ='" + Convert.ToInt32(MstTypeId.AccountingLedger) + "'/>" +
@"<Column RNo='14' Binding='ProductGroup' ColumnName='Product Group' Caption='' DataType='Text' Width='200' IsHidden='1' " +
@"  Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0' PivotType='2' />" +
@"<Column RNo='15' Binding='ProductCode' ColumnName='Product Code' Caption='' DataType='Text' Width='200' IsHidden='1' Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0' " +
" PivotType='2'/>" +
@"<Column RNo='16' Binding='ProductDescription' ColumnName='Product Description' Caption='' DataType='Text' Width='200' IsHidden='1' Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0' " +
" PivotType='2'/>" +
"<Column RNo='17' Binding='ProductHSN' ColumnName='HSN' Caption='' DataType='Text' Width='150' IsHidden='1' Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0' PivotType='2'/>" +
@"<Column RNo='18' Binding='ContraAccount' ColumnName='Supplier' Caption='' DataType='Text' Width='150' IsHidden='1' Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0' PivotType='2'/>" +
@"<Column RNo='19' Binding='StorageBin' ColumnName='Storage Bin' Caption='' DataType='Text' Width='150' IsHidden='0' " +
@" Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0' PivotType='2' TypeId ='" + Convert.ToInt32(MstTypeId.AccountingStorageBin) + "'/>" +
@"<Column RNo='20' Binding='ExpiryDate' ColumnName='Expiry Date' Caption='' DataType='Date' Width='100' IsHidden='1' " +
@" Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0' PivotType='0' />" +
@" <Column RNo='21' Binding='Qty' ColumnName='Qty' Caption='' DataType='Qty' Width='100' IsHidden='0' " +
@" Total='1' GroupSum='1' GroupCount='0' TotalSum='1' TotalCount='0' PivotType='3' />" +
@" <Column RNo='22' Binding='Rate' ColumnName='Rate' Caption='' DataType='Rate' Width='100' IsHidden='0' " +
@" Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0' PivotType='2' />" +
@" <Column RNo='23' Binding='MRP' ColumnName='MRP' Caption='' DataType='Rate' Width='100' IsHidden='1' " +
@"  Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0' PivotType='2' />" +
@" <Column RNo='24' Binding='MarginRate' ColumnName='Margin %' Caption='' DataType='Rate' Width='100' IsHidden='1' " +
@"  Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0' PivotType='2' />" +
@" <Column RNo='25' Binding='SDiscRate' ColumnName='S Disc %' Caption='' DataType='Rate' Width='100' IsHidden='1' " +
@"  Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0' PivotType='2' />" +
@" <Column RNo='26' Binding='Gross' ColumnName='Gross' Caption='' DataType='Amount' Width='100' IsHidden='0' " +
@" Total='1' GroupSum='1' GroupCount='0' TotalSum='1' TotalCount='0' PivotType='3' />" +
@" <Column RNo='27' Binding='GrossInCC' ColumnName='Gross In CC' Caption='' DataType='Amount' Width='100' IsHidden='1' " +
@" Total='1' GroupSum='1' GroupCount='0' TotalSum='1' TotalCount='0' PivotType='2' />" +
"<Column RNo='28' Binding='Executive' ColumnName='Executive' Caption='' DataType='Text' Width='150' IsHidden='0' " +
" Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0' PivotType='2' TypeId ='" + Convert.ToInt32(MstTypeId.AccountingExecutive) + "' />" +
"<Column RNo='29' Binding='CostCentre' ColumnName='Cost Centre' Caption='' DataType='Text' Width='150' IsHidden='0' " +
" Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0' PivotType='2' TypeId ='" + Convert.ToInt32(MstTypeId.AccountingCostCentre) + "' />" +
@" <Column RNo='30' Binding='LineInfo' ColumnName='Narration' Caption='' DataType='Text' Width='150' IsHidden='0' " +
@" Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0' PivotType='2' />" +
@" <Column RNo='31' Binding='Narration1' ColumnName='Narration1' Caption='' DataType='Text' Width='150' IsHidden='0' " +
@" Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0' PivotType='2' />" +
@" <Column RNo='32' Binding='Narration4' ColumnName='Narration4' Caption='' DataType='Text' Width='150' IsHidden='1' " +
@" Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0' PivotType='2' />" +
@" <Column RNo='33' Binding='Narration5' ColumnName='Narration5' Caption='' DataType='Text' Width='150' IsHidden='1' " +
@" Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0' PivotType='2' />" +
@" <Column RNo='34' Binding='PriceList' ColumnName='Price List' Caption='' DataType='Text' Width='150' IsHidden='1' " +
@" Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0' PivotType='2' TypeId ='" + Convert.ToInt32(MstTypeId.AccountingSalePriceList) + "'/>" +
@" <Column RNo='35' Binding='VoucherType' ColumnName='Voucher Type' Caption='' DataType='Text' Width='150' IsHidden='1' " +
@" Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0' PivotType='2' TypeId ='" + Convert.ToInt32(MstTypeId.AccountingSaleCategory) + "'/>" +
@" <Column RNo='36' Binding='RefBillNo' ColumnName='Ref Bill No' Caption='' DataType='Text' Width='150' IsHidden='1' " +
@" Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0' PivotType='2' />" +
@" <Column RNo='37' Binding='RefBillDate' ColumnName='Ref Bill Date' Caption='' DataType='Date' Width='150' IsHidden='1' " +
@" Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0' PivotType='2' />" +
"<Column RNo='38' Binding='ConsignmentNo' ColumnName='Cnsgmt No' Caption='' DataType='Text' Width='100' IsHidden='1' Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0' PivotType='2'/>" +
"<Column RNo='39' Binding='Brand' ColumnName='Brand' Caption='' DataType='Text' Width='150' IsHidden='1' Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0' PivotType='2'/>" +
"<Column RNo='40' Binding='Category' ColumnName='Category' Caption='' DataType='Text' Width='200' IsHidden='1' Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0' PivotType='2'/>" +
"<Column RNo='41' Binding='SubCategory' ColumnName='Sub Category' Caption='' DataType='Text' Width='200' IsHidden='1' Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0' PivotType='2'/>" +
"<Column RNo='42' Binding='Type' ColumnName='Type' Caption='' DataType='Text' Width='200' IsHidden='1' Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0' PivotType='2'/>" +
"<Column RNo='43' Binding='SubType' ColumnName='Sub Type' Caption='' DataType='Text' Width='200' IsHidden='1' Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0' PivotType='2'/>" +
"<Column RNo='44' Binding='Style' ColumnName='Style' Caption='' DataType='Text' Width='200' IsHidden='1' Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0' PivotType='2'/>" +
"<Column RNo='45' Binding='Variant' ColumnName='Variant' Caption='' DataType='Text' Width='200' IsHidden='1' Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0' PivotType='2'/>" +
"<Column RNo='46' Binding='PartNo2' ColumnName='PartNo2' Caption='' DataType='Text' Width='100' IsHidden='1' Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0' PivotType='2'/>" +
@" <Column RNo='47' Binding='Color' ColumnName='Color' Caption='' DataType='Text' Width='100' IsHidden='1' " +
@" Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0' PivotType='2' TypeId ='" + Convert.ToInt32(MstTypeId.ProductColor) + "'/>" +
@" <Column RNo='48' Binding='Size' ColumnName='Size' Caption='' DataType='Text' Width='100' IsHidden='1' " +
@" Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0' PivotType='2' TypeId ='" + Convert.ToInt32(MstTypeId.ProductSize) + "'/>" +
"<Column RNo='49' Binding='BaseUnit' ColumnName='Base Unit' Caption='' DataType='Text' Width='100' IsHidden='1' Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0' PivotType='2' />" +
@"<Column RNo='50' Binding='Unit' ColumnName='Unit' Caption='' DataType='Text' Width='100' IsHidden='1' Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0' PivotType='2' TypeId ='" + Convert.ToInt32(MstTypeId.AccountingUnit) + "'/>" +
@" <Column RNo='51' Binding='CF' ColumnName='CF' Caption='' DataType='Qty' Width='100' IsHidden='1' " +
@" Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0' PivotType='2' />" +
@" <Column RNo='52' Binding='QtyInBase' ColumnName='Qty In Base' Caption='' DataType='Qty' Width='100' IsHidden='1' " +
@" Total='1' GroupSum='1' GroupCount='0' TotalSum='1' TotalCount='0' PivotType='2' />" +
"<Column RNo='53' Binding='Broker' ColumnName='Broker' Caption='' DataType='Text' Width='150' IsHidden='1' Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0' " +
" PivotType='2' />" +
"<Column RNo='54' Binding='Waybill' ColumnName='Waybill' Caption='' DataType='Text' Width='150' IsHidden='1' Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0' " +
" PivotType='2' />" +
"<Column RNo='55' Binding='Vehicle' ColumnName='Vehicle' Caption='' DataType='Text' Width='150' IsHidden='1' Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0' " +
" PivotType='2' />" +
"<Column RNo='56' Binding='Driver' ColumnName='Driver' Caption='' DataType='Text' Width='150' IsHidden='1' Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0' " +
" PivotType='2' />" +
@"<Column RNo='57' Binding='Currency' ColumnName='Trans Currency' Caption='' DataType='Text' Width='150' IsHidden='1' Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0' " +
" PivotType='2' TypeId ='" + Convert.ToInt32(MstTypeId.Currency) + "' />" +
"<Column RNo='58' Binding='ExchangeRateType' ColumnName='Exchange Rate Type' Caption='' DataType='Text' Width='150' IsHidden='1' Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0' " +
" PivotType='2' TypeId ='" + Convert.ToInt32(MstTypeId.CurrencyExRateCategory) + "'/>" +
"<Column RNo='59' Binding='ExchangeRate' ColumnName='Exchange Rate' Caption='' DataType='Rate' Width='150' IsHidden='1' Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0' " +
" PivotType='2' />" +
@"<Column RNo='56' Binding='TransactionStatus' ColumnName='Voucher Status' Caption='' DataType='Text' Width='100' IsHidden='1' " +
@" Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0'  PivotType='2' />" +

" </StandardColumns> " +

 " </ReportConfigurationData> ";



            // Well-formedness of this long string is checked only here, at run time, on each call.
            // An error in any one piece, including a broken TypeId splice, shows up as an
            // XmlException every time OpeningStock3241 runs. The fourteen TypeId attributes, from
            // Branch through Exchange Rate Type, are computed on every call in the same way as in
            // the other layouts.
            return XElement.Parse(
                reportConfigs
                );
        }
        #endregion
        #endregion

    }
}
