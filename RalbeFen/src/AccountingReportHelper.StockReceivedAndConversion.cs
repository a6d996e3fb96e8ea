/*
 * Supplies fixed column layouts for two stock reports: one for transfers received between
 * branches, and one for conversions of input products into output products. Each method joins
 * interpolated string fragments into a single ReportConfigurationData document holding one
 * StandardColumns list of Column elements, then parses it with XElement.Parse and returns the root
 * element. The methods share no fields and neither calls the other, so they may be called in any
 * order. Each call yields a new tree that a caller can change without touching the result of a
 * later call. The only values filled in at run time are TypeId attributes, which are int casts of
 * MstTypeId enum members.
 */
using TalleTor;
using System.Xml.Linq;

namespace RalbeFen
{
    public partial class AccountingReportHelper
    {
        /// <summary>
        /// Layout for the transfers received report, made of 48 Column elements numbered RNo 0 to
        /// 47. Source and destination sit side by side: Branch, FromLocation and StorageBin
        /// describe the sending side, and ToBranch, ToLocation and ToStorageBin describe the
        /// receiving side. Each of these six carries a TypeId from MstTypeId. Seventeen columns
        /// start visible with IsHidden='0'; the rest, such as product details, units, transport
        /// fields and exchange rate, start hidden. Four columns set Total, GroupSum and TotalSum to
        /// 1: Qty, Gross, GrossInCC and QtyInBase. Only Qty and Gross of those four are visible by
        /// default.
        /// </summary>
        public XElement StockTrasfersRecieved()
        {
            // Every fragment carries the $ prefix, so any literal brace added to an attribute must
            // be doubled as {{ or }}, or the line will no longer compile. Some fragments begin
            // with spaces; these fall between elements and are dropped as insignificant whitespace
            // when parsed, so they do not change the result. RNo values follow document order, one
            // higher per element, so inserting a column in the middle means renumbering the
            // columns after it to keep that sequence. PivotType is 0 on Date and Branch, 1 on
            // Product, 3 on Qty and Gross, and 2 on every other column.
            string xml = $"<ReportConfigurationData> <StandardColumns>" +
                        $"<Column RNo='0' Binding='Date' ColumnName='Date' Caption='' DataType='Date' Width='100' IsHidden='0' Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0' PivotType='0' />" +
                        $"<Column RNo='1' Binding='VS' ColumnName='VS' Caption='' DataType='Text' Width='100' IsHidden='1'  Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0' PivotType='2' />" +
                        $"  <Column RNo='2' Binding='VN' ColumnName='VN' Caption='' DataType='Text' Width='100' IsHidden='1'  Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0' PivotType='2' />" +
                        $"  <Column RNo='3' Binding='VoucherNo' ColumnName='Voucher No' Caption='' DataType='Text' Width='100' IsHidden='0' Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0' PivotType='2' />" +
                        $"<Column RNo='4' Binding='UserName' ColumnName='User' Caption='' DataType='Text' Width='100' IsHidden='1' Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0' PivotType='2'/>" +
                        $"<Column RNo='5' Binding='Time' ColumnName='Time' Caption='' DataType='Text' Width='100' IsHidden='1' Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0' PivotType='2'/>" +
                        $"<Column RNo='6' Binding='Branch' ColumnName='From Branch' Caption='' DataType='Text' Width='150' IsHidden='0' Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0' PivotType='0' TypeId ='{(int)TalleTor.LandevelEnums.MstTypeId.Branch}' />" +
                        $"<Column RNo='7' Binding='FromLocation' ColumnName='From Location' Caption='' DataType='Text' Width='150' IsHidden='0' Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0' PivotType='2' TypeId ='{(int)TalleTor.LandevelEnums.MstTypeId.Location}' />" +
                        $"<Column RNo='8' Binding='StorageBin' ColumnName='Storage Bin' Caption='' DataType='Text' Width='150' IsHidden='0' Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0' PivotType='2' TypeId ='{(int)TalleTor.LandevelEnums.MstTypeId.StorageBin}'/>" +
                        $"<Column RNo='9' Binding='ToBranch' ColumnName='To Branch' Caption='' DataType='Text' Width='150' IsHidden='0' Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0' PivotType='2' TypeId ='{(int)TalleTor.LandevelEnums.MstTypeId.Branch}'  />" +
                        $"<Column RNo='10' Binding='ToLocation' ColumnName='To Location' Caption='' DataType='Text' Width='150' IsHidden='0' Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0' PivotType='2' TypeId ='{(int)TalleTor.LandevelEnums.MstTypeId.Location}'/>" +
                        $"<Column RNo='11' Binding='ToStorageBin' ColumnName='To Storage Bin' Caption='' DataType='Text' Width='150' IsHidden='0' Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0' PivotType='2' TypeId ='{(int)TalleTor.LandevelEnums.MstTypeId.StorageBin}'/>" +
                        $"<Column RNo='12' Binding='Remarks' ColumnName='Remarks' Caption='' DataType='Text' Width='150' IsHidden='0' Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0' PivotType='2' />" +
                        $"<Column RNo='13' Binding='Product' ColumnName='Product' Caption='' DataType='Text' Width='200' IsHidden='0' Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0' PivotType='1' />" +

                        $"<Column RNo='14' Binding='ProductGroup' ColumnName='Product Group' Caption='' DataType='Text' Width='200' IsHidden='1' Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0' PivotType='2' />" +
                        $"<Column RNo='15' Binding='ProductCode' ColumnName='Product Code' Caption='' DataType='Text' Width='200' IsHidden='1' Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0'  PivotType='2'/>" +
                        $"<Column RNo='16' Binding='ProductDescription' ColumnName='Product Description' Caption='' DataType='Text' Width='200' IsHidden='1' Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0'  PivotType='2'/>" +
                        $"<Column RNo='17' Binding='ProductHSN' ColumnName='HSN' Caption='' DataType='Text' Width='150' IsHidden='1' Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0' PivotType='2'/>" +

                        $"<Column RNo='18' Binding='ConsignmentNo' ColumnName='Cnsgmt No' Caption='' DataType='Text' Width='100' IsHidden='1' Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0' PivotType='2'/>" +
                        $"<Column RNo='19' Binding='Brand' ColumnName='Brand' Caption='' DataType='Text' Width='150' IsHidden='1' Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0' PivotType='2'/>" +
                        $"<Column RNo='20' Binding='Category' ColumnName='Category' Caption='' DataType='Text' Width='200' IsHidden='1' Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0' PivotType='2'/>" +
                        $"<Column RNo='21' Binding='SubCategory' ColumnName='Sub Category' Caption='' DataType='Text' Width='200' IsHidden='1' Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0' PivotType='2'/>" +
                        $"<Column RNo='22' Binding='PartNo2' ColumnName='PartNo2' Caption='' DataType='Text' Width='100' IsHidden='1' Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0' PivotType='2'/>" +

                        $"<Column RNo='23' Binding='Qty' ColumnName='Qty' Caption='' DataType='Qty' Width='100' IsHidden='0' Total='1' GroupSum='1' GroupCount='0' TotalSum='1' TotalCount='0' PivotType='3' />" +
                        $"<Column RNo='24' Binding='Rate' ColumnName='Rate' Caption='' DataType='Rate' Width='100' IsHidden='0' Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0' PivotType='2' />" +
                        $"<Column RNo='25' Binding='Gross' ColumnName='Gross' Caption='' DataType='Amount' Width='100' IsHidden='0' Total='1' GroupSum='1' GroupCount='0' TotalSum='1' TotalCount='0' PivotType='3' />" +
                        $"<Column RNo='26' Binding='GrossInCC' ColumnName='Gross In CC' Caption='' DataType='Amount' Width='100' IsHidden='1' Total='1' GroupSum='1' GroupCount='0' TotalSum='1' TotalCount='0' PivotType='2' />" +

                        $"<Column RNo='27' Binding='Executive' ColumnName='Executive' Caption='' DataType='Text' Width='150' IsHidden='0' Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0' PivotType='2' TypeId ='{(int)TalleTor.LandevelEnums.MstTypeId.Executive}' />" +
                        $"<Column RNo='28' Binding='CostCentre' ColumnName='Cost Centre' Caption='' DataType='Text' Width='150' IsHidden='0' Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0' PivotType='2' TypeId ='{(int)TalleTor.LandevelEnums.MstTypeId.CostCentre}' />" +
                        $"<Column RNo='29' Binding='LineInfo' ColumnName='Narration' Caption='' DataType='Text' Width='150' IsHidden='0' Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0' PivotType='2' />" +
                        $"<Column RNo='30' Binding='Narration1' ColumnName='Narration1' Caption='' DataType='Text' Width='150' IsHidden='0' Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0' PivotType='2' />" +

                        $"  <Column RNo='31' Binding='PriceList' ColumnName='Price List' Caption='' DataType='Text' Width='150' IsHidden='1' Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0' PivotType='2' TypeId ='{(int)TalleTor.LandevelEnums.MstTypeId.PriceLevel}'/>" +
                        $"<Column RNo='32' Binding='VoucherType' ColumnName='Voucher Type' Caption='' DataType='Text' Width='150' IsHidden='1' Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0' PivotType='2' TypeId ='{(int)TalleTor.LandevelEnums.MstTypeId.VoucherType}'/>" +
                        $"<Column RNo='33' Binding='RefBillNo' ColumnName='Ref Bill No' Caption='' DataType='Text' Width='150' IsHidden='1' Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0' PivotType='2' />" +
                        $"<Column RNo='34' Binding='RefBillDate' ColumnName='Ref Bill Date' Caption='' DataType='Date' Width='150' IsHidden='1' Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0' PivotType='2' />" +

                        $"<Column RNo='35' Binding='Color' ColumnName='Color' Caption='' DataType='Text' Width='150' IsHidden='1' Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0' PivotType='2' TypeId ='{(int)TalleTor.LandevelEnums.MstTypeId.Colour}'/>" +
                        $"<Column RNo='36' Binding='Size' ColumnName='Size' Caption='' DataType='Text' Width='100' IsHidden='1' Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0' PivotType='2' TypeId ='{(int)TalleTor.LandevelEnums.MstTypeId.Size}'/>" +
                        $"<Column RNo='37' Binding='BaseUnit' ColumnName='Base Unit' Caption='' DataType='Text' Width='100' IsHidden='1' Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0' PivotType='2' />" +
                        $"<Column RNo='38' Binding='Unit' ColumnName='Unit' Caption='' DataType='Text' Width='100' IsHidden='1' Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0' PivotType='2' TypeId ='{(int)TalleTor.LandevelEnums.MstTypeId.Unit}'/>" +
                        $"<Column RNo='39' Binding='CF' ColumnName='CF' Caption='' DataType='Qty' Width='100' IsHidden='1' Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0' PivotType='2' />" +
                        $"<Column RNo='40' Binding='QtyInBase' ColumnName='Qty In Base' Caption='' DataType='Qty' Width='100' IsHidden='1' Total='1' GroupSum='1' GroupCount='0' TotalSum='1' TotalCount='0' PivotType='2' />" +

                        $"<Column RNo='41' Binding='Broker' ColumnName='Broker' Caption='' DataType='Text' Width='150' IsHidden='1' Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0' PivotType='2' />" +
                        $"<Column RNo='42' Binding='Waybill' ColumnName='Waybill' Caption='' DataType='Text' Width='150' IsHidden='1' Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0' PivotType='2' />" +
                        $"<Column RNo='43' Binding='Vehicle' ColumnName='Vehicle' Caption='' DataType='Text' Width='150' IsHidden='1' Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0' PivotType='2' />" +
                        $"<Column RNo='44' Binding='Driver' ColumnName='Driver' Caption='' DataType='Text' Width='150' IsHidden='1' Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0' PivotType='2' />" +
                        $"<Column RNo='45' Binding='ExchangeRateType' ColumnName='Exchange Rate Type' Caption='' DataType='Text' Width='150' IsHidden='1' Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0' PivotType='2' />" +
                        $"<Column RNo='46' Binding='ExchangeRate' ColumnName='Exchange Rate' Caption='' DataType='Amount' Width='150' IsHidden='1' Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0' PivotType='2' />" +
                        $" <Column RNo='47' Binding='TransactionStatus' ColumnName='Voucher Status' Caption='' DataType='Text' Width='100' IsHidden='1'  Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0'  PivotType='2'/>" +
                        $" </StandardColumns></ReportConfigurationData>  ";
            // Parsing happens on every call, so the text is checked only at run time, never at
            // compile time. An unescaped ampersand or angle bracket in a ColumnName, a missing
            // quote or an unclosed element makes XElement.Parse throw an XmlException each time
            // the method runs. The trailing spaces after the closing root tag are allowed by XML
            // and ignored. The returned element is the ReportConfigurationData root itself, not
            // the StandardColumns child, so callers reach the Column elements two levels down:
            // first StandardColumns, then each Column under it.
            return XElement.Parse(xml);
        }

        /// <summary>
        /// Layout for the stock conversion report, made of 31 Column elements numbered RNo 0 to 30.
        /// After the voucher header columns come two mirrored blocks: RNo 12 to 20 describe the
        /// input product and RNo 21 to 29 the output product. Each block has product, group, code,
        /// description, HSN, quantity, rate, gross and narration in the same order. Input and
        /// output quantity and gross are the only four columns with Total, GroupSum and TotalSum
        /// set to 1 and PivotType 3, giving one summed pair on each side. Eighteen columns start
        /// visible, including every quantity, rate, gross and narration column in both blocks.
        /// </summary>
        public XElement StockConversion()
        {
            // The first six columns, Date through Time, repeat the bindings and flags of the
            // transfer layout. Here Branch is captioned plainly as Branch with no From prefix, and
            // the layout has no destination columns. Only Branch, Location and Executive carry a
            // TypeId. InputPriceList and OutputPriceList are plain text columns without one,
            // unlike the PriceList column of the transfer layout, which carries
            // MstTypeId.PriceLevel. PivotType 1 appears twice here, on InputProduct and
            // OutputProduct, while the transfer layout uses it once, on Product. PivotType 0 again
            // marks only Date and Branch.
            string xml = $"<ReportConfigurationData>  <StandardColumns>  " +
                        $"<Column RNo='0' Binding='Date' ColumnName='Date' Caption='' DataType='Date' Width='100' IsHidden='0' Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0' PivotType='0' />" +
                        $"  <Column RNo='1' Binding='VS' ColumnName='VS' Caption='' DataType='Text' Width='100' IsHidden='1'  Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0' PivotType='2' />" +
                        $"  <Column RNo='2' Binding='VN' ColumnName='VN' Caption='' DataType='Text' Width='100' IsHidden='1'  Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0' PivotType='2' />" +
                        $"  <Column RNo='3' Binding='VoucherNo' ColumnName='Voucher No' Caption='' DataType='Text' Width='100' IsHidden='0' Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0' PivotType='2' />" +
                        $"  <Column RNo='4' Binding='UserName' ColumnName='User' Caption='' DataType='Text' Width='100' IsHidden='1' Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0' PivotType='2'/>" +
                        $"<Column RNo='5' Binding='Time' ColumnName='Time' Caption='' DataType='Text' Width='100' IsHidden='1' Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0' PivotType='2'/>" +
                        $"<Column RNo='6' Binding='Branch' ColumnName='Branch' Caption='' DataType='Text' Width='150' IsHidden='0' Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0' PivotType='0' TypeId ='{(int)TalleTor.LandevelEnums.MstTypeId.Branch}'/>" +
                        $"  <Column RNo='7' Binding='Location' ColumnName='Location' Caption='' DataType='Text' Width='150' IsHidden='0' Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0' PivotType='2'  TypeId ='{(int)TalleTor.LandevelEnums.MstTypeId.Location}'/>" +
                        $"  <Column RNo='8' Binding='InputPriceList' ColumnName='Input Price List' Caption='' DataType='Text' Width='150' IsHidden='0' Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0' PivotType='2'  />" +
                        $"<Column RNo='9' Binding='OutputPriceList' ColumnName='Output Price List' Caption='' DataType='Text' Width='150' IsHidden='0' Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0' PivotType='2' />" +
                        $"  <Column RNo='10' Binding='Executive' ColumnName='Executive' Caption='' DataType='Text' Width='150' IsHidden='0' Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0' PivotType='2' TypeId ='{(int)TalleTor.LandevelEnums.MstTypeId.Executive}' />" +
                        $"<Column RNo='11' Binding='Remarks' ColumnName='Remarks' Caption='' DataType='Text' Width='100' IsHidden='0' Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0' PivotType='2' />" +

                        $"  <Column RNo='12' Binding='InputProduct' ColumnName='Input Product' Caption='' DataType='Text' Width='150' IsHidden='0' Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0' PivotType='1'  />" +
                        $"<Column RNo='13' Binding='InputProductGroup' ColumnName='Input Product Group' Caption='' DataType='Text' Width='200' IsHidden='1' Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0' PivotType='2' />" +
                        $"<Column RNo='14' Binding='InputProductCode' ColumnName='Input Product Code' Caption='' DataType='Text' Width='200' IsHidden='1' Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0'  PivotType='2'/>" +
                        $"<Column RNo='15' Binding='InputProductDescription' ColumnName=' Input Product Description' Caption='' DataType='Text' Width='200' IsHidden='1' Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0'  PivotType='2'/>" +
                        $"<Column RNo='16' Binding='InputProductHSN' ColumnName='Input HSN' Caption='' DataType='Text' Width='150' IsHidden='1' Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0' PivotType='2'/>" +
                        $"<Column RNo='17' Binding='InputQty' ColumnName='Input Qty' Caption='' DataType='Qty' Width='100' IsHidden='0' Total='1' GroupSum='1' GroupCount='0' TotalSum='1' TotalCount='0' PivotType='3' />" +
                        $"  <Column RNo='18' Binding='InputRate' ColumnName='Input Rate' Caption='' DataType='Rate' Width='100' IsHidden='0' Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0' PivotType='2' />" +
                        $"<Column RNo='19' Binding='InputGross' ColumnName='Input Gross' Caption='' DataType='Amount' Width='100' IsHidden='0' Total='1' GroupSum='1' GroupCount='0' TotalSum='1' TotalCount='0' PivotType='3'/>" +
                        $"<Column RNo='20' Binding='InputLineInfo' ColumnName=' Input Narration' Caption='' DataType='Text' Width='110' IsHidden='0' Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0' PivotType='2'/>" +

                        $"<Column RNo='21' Binding='OutputProduct' ColumnName='Output Product' Caption='' DataType='Text' Width='150' IsHidden='0' Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0' PivotType='1'/>" +
                        $"<Column RNo='22' Binding='OutputProductGroup' ColumnName='Output Product Group' Caption='' DataType='Text' Width='200' IsHidden='1' Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0' PivotType='2' />" +
                        $"<Column RNo='23' Binding='OutputProductCode' ColumnName='Output Product Code' Caption='' DataType='Text' Width='200' IsHidden='1' Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0'  PivotType='2'/>" +
                        $"<Column RNo='24' Binding='OutputProductDescription' ColumnName='Output Product Description' Caption='' DataType='Text' Width='200' IsHidden='1' Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0'  PivotType='2'/>" +
                        $"<Column RNo='25' Binding='OutputProductHSN' ColumnName='Output HSN' Caption='' DataType='Text' Width='150' IsHidden='1' Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0' PivotType='2'/>" +
                        $"<Column RNo='26' Binding='OutputQty' ColumnName='Output Qty' Caption='' DataType='Qty' Width='100' IsHidden='0' Total='1' GroupSum='1' GroupCount='0' TotalSum='1' TotalCount='0' PivotType='3' />" +
                        $"  <Column RNo='27' Binding='OutputRate' ColumnName='Output Rate' Caption='' DataType='Rate' Width='100' IsHidden='0' Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0' PivotType='2' />" +
                        $"  <Column RNo='28' Binding='OutputGross' ColumnName='Output Gross' Caption='' DataType='Amount' Width='100' IsHidden='0' Total='1' GroupSum='1' GroupCount='0' TotalSum='1' TotalCount='0' PivotType='3'/>" +
                        $"<Column RNo='29' Binding='OutputLineInfo' ColumnName='Output Narration' Caption='' DataType='Text' Width='110' IsHidden='0' Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0' PivotType='2'/>" +
                        $" <Column RNo='30' Binding='TransactionStatus' ColumnName='Voucher Status' Caption='' DataType='Text' Width='100' IsHidden='1'  Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0'  PivotType='2'/>" +
                        $" </StandardColumns>  </ReportConfigurationData>  ";
            // This is the same parse step as in the transfer layout, producing a new
            // ReportConfigurationData root on each call. Malformed fragment text raises an
            // XmlException here at run time rather than at compile time. The two ColumnName values
            // that begin with a space, at RNo 15 and RNo 20, keep that space in the parsed
            // attribute. XML attribute normalisation only turns tabs and line breaks into spaces
            // and does not trim, so code that matches columns by ColumnName text sees those values
            // with the leading space intact.
            return XElement.Parse(xml);
        }
    }

}
