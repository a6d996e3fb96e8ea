/*
 * Supplies the column layout for a few report menu items as an XML tree with a
 * ReportConfigurationData root holding one StandardColumns list. A caller passes either menu item
 * data or a bare id, and either GetColumnXElementList overload maps that id through a switch to
 * one of three private builders. Each builder joins a fixed XML string, splicing in numeric
 * MstTypeId enum values for some columns, and parses it. The class keeps no state, so calls need
 * no set order and each call yields a freshly parsed tree. Ids without a case give null.
 */
using TalleTor;
using TalleTor.Constants;
using TalleTor.Helpers;
using System;
using System.Xml.Linq;

namespace PrivoLia
{
    public class BaseReportHelper
    {
        /// <summary>
        /// Nothing needs setting up: the class has no fields, so every instance behaves the same
        /// and one can be shared or created per call.
        /// </summary>
        public BaseReportHelper()
        {

        }
        /// <summary>
        /// Picks the column schema for a menu item, preferring its base menu item id over its own
        /// id, so items that share a base id get the same columns. It returns null when the chosen
        /// id has no case, and callers must check for that before reading StandardColumns.
        /// </summary>
        public XElement GetColumnXElementList(FusilMenuItemData fmData)
        {
            // fmData must not be null, since its property is read before any check. The base id is
            // taken first because a nonzero base id decides the schema on its own.
            int menuItemId = fmData.BaseMenuItemId;
            // Zero marks a missing base id, and only then is the item's own id used. For example,
            // base 0 with item 3044 gives the 3044 schema. Base 3002 with item 3046 gives the 3002
            // schema. Base 5000 with item 3044 gives null, because the fallback runs only on zero
            // and not on an unmatched base id.
            if (menuItemId == 0)
            {
                menuItemId = fmData.MenuItemId;
            }


            // Each case returns at once, so no case falls through to the null below. A new menu
            // item id needs its own case here and a matching builder method.
            switch (menuItemId)
            {

                case 3002:
                    {
                        return GetReportColumnsXelementList();
                    }
                case 3044:
                    {
                        return GetReportColumnsXelementList3044();
                    }

                case 3046:
                    {
                        return GetReportColumnsXelementList3046();
                    }



            }


            // Reached for any id with no case, including zero when both ids on fmData are zero.
            return null;
        }

        /// <summary>
        /// This overload takes the id as given, with no base id fallback, and has cases only for
        /// 3044 and 3046. Passing 3002 here returns null, while the overload above returns the 3002
        /// columns for that id. Callers holding only an id get no schema for it from this path.
        /// </summary>
        public XElement GetColumnXElementList(int menuItemId)
        {


            switch (menuItemId)
            {

                case 3044:
                    {
                        return GetReportColumnsXelementList3044();
                    }

                case 3046:
                    {
                        return GetReportColumnsXelementList3046();
                    }



            }


            // Any id other than 3044 or 3046 ends here with null, so callers must handle a missing
            // schema.
            return null;
        }







        /// <summary>
        /// Builds the 3002 schema of 41 columns, RNo 0 through 40 in order. Ten of them start
        /// visible (Date, Voucher No, Branch, Party, Executive, Cost Centre, Remarks, Account,
        /// Amount and Narration), and the other 31 have IsHidden set to 1. Seven columns carry a
        /// TypeId: Branch, Branch Zone, Executive, Cost Centre, Division, Currency and Exchange
        /// Rate Type. Three Amount-typed columns, Amount, Charges and Amount In CC, set Total,
        /// GroupSum and TotalSum to 1. Every other column leaves all total and count flags at 0.
        /// </summary>
        private XElement GetReportColumnsXelementList()
        {

            // Attribute values are single-quoted, so any new Caption or ColumnName text holding a
            // single quote, ampersand or less-than sign must be escaped, or the parse below
            // throws. Binding and ColumnName can differ here: ContraAccount shows as Account,
            // LineInfo as Narration and TransactionStatus as Voucher Status. Each TypeId is the
            // enum member converted to its integer value and written into the string as digits.
            string dynStr =
            " <ReportConfigurationData> " +
            "<StandardColumns>" +
           "<Column RNo='0' Binding='Date' ColumnName='Date' Caption='' DataType='Text' Width='100' IsHidden='0'  Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0'  PivotType='0'/>" +
           "<Column RNo='1' Binding='VS' ColumnName='VS' Caption='' DataType='Text' Width='100' IsHidden='1'  Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0'  PivotType='2'/>" +
           "<Column RNo='2' Binding='VN' ColumnName='VN' Caption='' DataType='Text' Width='100' IsHidden='1'  Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0'  PivotType='2'/>" +
           "<Column RNo='3' Binding='VoucherNo' ColumnName='Voucher No' Caption='' DataType='Text' Width='100' IsHidden='0'  Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0'  PivotType='2'/>" +
           "<Column RNo='4' Binding='Branch' ColumnName='Branch' Caption='' DataType='Text' Width='150' IsHidden='0'  Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0'  PivotType='0' TypeId ='" + Convert.ToInt32(TalleTor.LandevelEnums.MstTypeId.Branch) + "'/>" +
           "<Column RNo='5' Binding='BranchZone' ColumnName='Branch Zone' Caption='' DataType='Text' Width='150' IsHidden='1'  Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0'  PivotType='2' TypeId ='" + Convert.ToInt32(TalleTor.LandevelEnums.MstTypeId.BranchZone) + "'/>" +
           "<Column RNo='6' Binding='Party' ColumnName='Party' Caption='' DataType='Text' Width='150' IsHidden='0'  Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0'  PivotType='1'/>" +
           "<Column RNo='7' Binding='PartyGroup' ColumnName='Party Group' Caption='' DataType='Text' Width='150' IsHidden='1'  Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0'  PivotType='2' />" +
           "<Column RNo='8' Binding='PartyCode' ColumnName='Party Code' Caption='' DataType='Text' Width='150' IsHidden='1'  Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0'  PivotType='2' />" +
           "<Column RNo='9' Binding='PartyDescription' ColumnName='Party Description' Caption='' DataType='Text' Width='150' IsHidden='1'  Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0'  PivotType='2'/>" +
           "<Column RNo='10' Binding='PartyAddress1' ColumnName='Party Address1' Caption='' DataType='Text' Width='150' IsHidden='1'  Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0'  PivotType='2'/>" +
           "<Column RNo='11' Binding='PartyAddress2' ColumnName='Party Address2' Caption='' DataType='Text' Width='150' IsHidden='1'  Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0'  PivotType='2' />" +
           "<Column RNo='12' Binding='PartyMobile' ColumnName='Party Mobile' Caption='' DataType='Text' Width='150' IsHidden='1' Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0'  PivotType='2'/>" +
           "<Column RNo='13' Binding='PartyEmail' ColumnName='Party Email' Caption='' DataType='Text' Width='150' IsHidden='1'  Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0'  PivotType='2' />" +
           "<Column RNo='14' Binding='PartyPAN' ColumnName='Party PAN' Caption='' DataType='Text' Width='150' IsHidden='1'  Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0'  PivotType='2' />" +
           "<Column RNo='15' Binding='PartyTIN' ColumnName='Party TIN' Caption='' DataType='Text' Width='150' IsHidden='1'  Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0'  PivotType='2'/>" +
           "<Column RNo='16' Binding='PreExecutive' ColumnName='Party PreExecutive' Caption='' DataType='Text' Width='150' IsHidden='1'  Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0'  PivotType='2'/>" +
           "<Column RNo='17' Binding='Executive' ColumnName='Executive' Caption='' DataType='Text' Width='150' IsHidden='0'  Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0'  PivotType='2' TypeId ='" + Convert.ToInt32(TalleTor.LandevelEnums.MstTypeId.Executive) + "'/>" +
           "<Column RNo='18' Binding='CostCentre' ColumnName='Cost Centre' Caption='' DataType='Text' Width='150' IsHidden='0'  Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0'  PivotType='2' TypeId ='" + Convert.ToInt32(TalleTor.LandevelEnums.MstTypeId.CostCentre) + "' />" +
           "<Column RNo='19' Binding='Division' ColumnName='Division' Caption='' DataType='Text' Width='150' IsHidden='1'  Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0'  PivotType='2' TypeId ='" + Convert.ToInt32(TalleTor.LandevelEnums.MstTypeId.Division) + "'/>" +
           "<Column RNo='20' Binding='Remarks' ColumnName='Remarks' Caption='' DataType='Text' Width='150' IsHidden='0'  Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0'  PivotType='2'/>" +
           "<Column RNo='21' Binding='ContraAccount' ColumnName='Account' Caption='' DataType='Text' Width='150' IsHidden='0'  Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0'  PivotType='1'/>" +
           "<Column RNo='22' Binding='Amount' ColumnName='Amount' Caption='' DataType='Amount' Width='150' IsHidden='0' Total='1' GroupSum='1' GroupCount='0' TotalSum='1' TotalCount='0' PivotType='3'/>" +
           "<Column RNo='23' Binding='RefBillNo' ColumnName='Ref Bill No' Caption='' DataType='Text' Width='150' IsHidden='1'  Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0'  PivotType='2'/>" +
           "<Column RNo='24' Binding='RefBillDate' ColumnName='Ref Bill Date' Caption='' DataType='Text' Width='150' IsHidden='1'  Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0'  PivotType='2'/>" +
           "<Column RNo='25' Binding='InstrumentType' ColumnName='Instrument Type' Caption='' DataType='Text' Width='150' IsHidden='1'  Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0'  PivotType='2'/>" +
           "<Column RNo='26' Binding='InstrumentNo' ColumnName='Instrument No' Caption='' DataType='Text' Width='150' IsHidden='1'  Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0'  PivotType='2'/>" +
           "<Column RNo='27' Binding='InstrumentDate' ColumnName='Instrument Date' Caption='' DataType='Text' Width='150' IsHidden='1'  Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0'  PivotType='2'/>" +
           "<Column RNo='28' Binding='InstrumentDetails' ColumnName='Instrument Details' Caption='' DataType='Text' Width='150' IsHidden='1'  Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0'  PivotType='2'/>" +
           "<Column RNo='29' Binding='ChargesAccount' ColumnName='Charges Account' Caption='' DataType='Text' Width='150' IsHidden='1'  Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0'  PivotType='1'/>" +
           "<Column RNo='30' Binding='Charges' ColumnName='Charges' Caption='' DataType='Amount' Width='150' IsHidden='1' Total='1' GroupSum='1' GroupCount='0' TotalSum='1' TotalCount='0' PivotType='3'/>" +
           "<Column RNo='31' Binding='LineInfo' ColumnName='Narration' Caption='' DataType='Text' Width='150' IsHidden='0'  Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0'  PivotType='2'/>" +
           "<Column RNo='32' Binding='Broker' ColumnName='Broker' Caption='' DataType='Text' Width='150' IsHidden='1'  Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0'  PivotType='2'/>" +
           "<Column RNo='33' Binding='Waybill' ColumnName='Waybill' Caption='' DataType='Text' Width='150' IsHidden='1'  Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0'  PivotType='2'/>" +
           "<Column RNo='34' Binding='Vehicle' ColumnName='Vehicle' Caption='' DataType='Text' Width='150' IsHidden='1'  Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0'  PivotType='2'/>" +
           "<Column RNo='35' Binding='Driver' ColumnName='Driver' Caption='' DataType='Text' Width='150' IsHidden='1'  Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0'  PivotType='2'/>" +
            "<Column RNo='36' Binding='Currency' ColumnName='Currency' Caption='' DataType='Text' Width='150' IsHidden='1'  Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0'  PivotType='2' TypeId ='" + Convert.ToInt32(TalleTor.LandevelEnums.MstTypeId.Currency) + "'/>" +
            "<Column RNo='37' Binding='ExchangeRateType' ColumnName='Exchange Rate Type' Caption='' DataType='Text' Width='150' IsHidden='1'  Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0'  PivotType='2' TypeId ='" + Convert.ToInt32(TalleTor.LandevelEnums.MstTypeId.ExchangeRateType) + "'/>" +
           "<Column RNo='38' Binding='ExchangeRate' ColumnName='Exchange Rate' Caption='' DataType='Rate' Width='150' IsHidden='1'  Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0'  PivotType='2'/>" +
           "<Column RNo='39' Binding='AmountInCC' ColumnName='Amount In CC' Caption='' DataType='Amount' Width='150' IsHidden='1' Total='1' GroupSum='1' GroupCount='0' TotalSum='1' TotalCount='0' PivotType='3'/> " +
           "<Column RNo='40' Binding='TransactionStatus' ColumnName='Voucher Status' Caption='' DataType='Text' Width='100' IsHidden='1'  Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0'  PivotType='2'/> " +
           "</StandardColumns> </ReportConfigurationData> ";

            // Parsing the joined string builds a new element tree on every call, so a caller that
            // edits the returned element does not change what later calls return. A malformed
            // string surfaces here as an XmlException rather than at build time.
            return XElement.Parse(dynStr);

        }

        /// <summary>
        /// Builds the 3044 schema of 14 columns, RNo 0 through 13. Only User, Time, VS and VN start
        /// hidden. Branch is the only column with a TypeId, and Amount is the only column with its
        /// total and sum flags set to 1.
        /// </summary>
        private XElement GetReportColumnsXelementList3044()
        {

            // RNo 0 through 8 are identical to those in the 3046 builder, so a change to one of
            // these shared columns has to be made in both strings to keep the two reports aligned.
            // From RNo 9 on the layouts differ: this one adds Drawer, CHQ.No., Bank and Town as
            // text columns before Amount.
            string dynStr =
            " <ReportConfigurationData> " +
            "<StandardColumns>" +
           "<Column RNo='0' Binding='Date' ColumnName='Date' Caption='' DataType='Text' Width='100' IsHidden='0'  Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0'  PivotType='0'/>" +
           "<Column RNo='1' Binding='VS' ColumnName='VS' Caption='' DataType='Text' Width='100' IsHidden='1'  Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0'  PivotType='2'/>" +
           "<Column RNo='2' Binding='VN' ColumnName='VN' Caption='' DataType='Text' Width='100' IsHidden='1'  Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0'  PivotType='2'/>" +
           "<Column RNo='3' Binding='VoucherNo' ColumnName='Voucher No' Caption='' DataType='Text' Width='100' IsHidden='0'  Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0'  PivotType='2'/>" +
             "<Column RNo='4' Binding='UserName' ColumnName='User' Caption='' DataType='Text' Width='100' IsHidden='1' Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0' PivotType='2'/>" +
            "<Column RNo='5' Binding='Time' ColumnName='Time' Caption='' DataType='Text' Width='100' IsHidden='1' Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0' PivotType='2'/>" +
           "<Column RNo='6' Binding='Branch' ColumnName='Branch' Caption='' DataType='Text' Width='150' IsHidden='0'  Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0'  PivotType='0' TypeId ='" + Convert.ToInt32(TalleTor.LandevelEnums.MstTypeId.Branch) + "'/>" +
           "<Column RNo='7' Binding='NameOfAccount' ColumnName='Name Of Account' Caption='' DataType='Text' Width='150' IsHidden='0'  Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0'  PivotType='2'/>" +
           "<Column RNo='8' Binding='AccountNo' ColumnName='Account No' Caption='' DataType='Text' Width='150' IsHidden='0'  Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0'  PivotType='2'/>" +
           "<Column RNo='9' Binding='Drawer' ColumnName='Drawer' Caption='' DataType='Text' Width='150' IsHidden='0'  Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0'  PivotType='2'/>" +
           "<Column RNo='10' Binding='ChequeNo' ColumnName='CHQ.No.' Caption='' DataType='Text' Width='150' IsHidden='0'  Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0'  PivotType='2'/>" +
           "<Column RNo='11' Binding='Bank' ColumnName='Bank' Caption='' DataType='Text' Width='150' IsHidden='0'  Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0'  PivotType='2'/>"  +
           "<Column RNo='12' Binding='Town' ColumnName='Town' Caption='' DataType='Text' Width='150' IsHidden='0'  Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0'  PivotType='2'/>"  +
            "<Column RNo='13' Binding='Amount' ColumnName='Amount' Caption='' DataType='Amount' Width='150' IsHidden='0' Total='1' GroupSum='1' GroupCount='0' TotalSum='1' TotalCount='0' PivotType='3'/>" +
            "</StandardColumns> </ReportConfigurationData> ";

            // Same parse step as in the other builders, so the same escaping rules and
            // XmlException apply to this string.
            return XElement.Parse(dynStr);

        }


        /// <summary>
        /// Builds the 3046 schema of 13 columns, RNo 0 through 12, sharing its first nine columns
        /// with the 3044 schema. RNo 9 binds to Drawer but is labeled Currency Note, so the data
        /// field name and the shown heading differ. Qty uses its own Qty data type and a 60 width,
        /// and it is not totalled. Rate and Amount are both Amount-typed and have Total, GroupSum
        /// and TotalSum set to 1.
        /// </summary>
        private XElement GetReportColumnsXelementList3046()
        {

            // Widths here drop to 100 for Rate and Amount, against 150 in the 3044 schema. Hidden
            // columns are again limited to VS, VN, User and Time, leaving nine columns visible.
            string dynStr =
            " <ReportConfigurationData> " +
            "<StandardColumns>" +
           "<Column RNo='0' Binding='Date' ColumnName='Date' Caption='' DataType='Text' Width='100' IsHidden='0'  Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0'  PivotType='0'/>" +
           "<Column RNo='1' Binding='VS' ColumnName='VS' Caption='' DataType='Text' Width='100' IsHidden='1'  Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0'  PivotType='2'/>" +
           "<Column RNo='2' Binding='VN' ColumnName='VN' Caption='' DataType='Text' Width='100' IsHidden='1'  Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0'  PivotType='2'/>" +
           "<Column RNo='3' Binding='VoucherNo' ColumnName='Voucher No' Caption='' DataType='Text' Width='100' IsHidden='0'  Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0'  PivotType='2'/>" +
             "<Column RNo='4' Binding='UserName' ColumnName='User' Caption='' DataType='Text' Width='100' IsHidden='1' Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0' PivotType='2'/>" +
            "<Column RNo='5' Binding='Time' ColumnName='Time' Caption='' DataType='Text' Width='100' IsHidden='1' Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0' PivotType='2'/>" +
           "<Column RNo='6' Binding='Branch' ColumnName='Branch' Caption='' DataType='Text' Width='150' IsHidden='0'  Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0'  PivotType='0' TypeId ='" + Convert.ToInt32(TalleTor.LandevelEnums.MstTypeId.Branch) + "'/>" +
           "<Column RNo='7' Binding='NameOfAccount' ColumnName='Name Of Account' Caption='' DataType='Text' Width='150' IsHidden='0'  Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0'  PivotType='2'/>" +
           "<Column RNo='8' Binding='AccountNo' ColumnName='Account No' Caption='' DataType='Text' Width='150' IsHidden='0'  Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0'  PivotType='2'/>" +
           "<Column RNo='9' Binding='Drawer' ColumnName='Currency Note' Caption='' DataType='Text' Width='150' IsHidden='0'  Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0'  PivotType='2'/>" +
           "<Column RNo='10' Binding='Qty' ColumnName='Qty' Caption='' DataType='Qty' Width='60' IsHidden='0' Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0' PivotType='2'/>" +
           "<Column RNo='11' Binding='Rate' ColumnName='Rate' Caption='' DataType='Amount' Width='100' IsHidden='0' Total='1' GroupSum='1' GroupCount='0' TotalSum='1' TotalCount='0' PivotType='3'/>" +
            "<Column RNo='12' Binding='Amount' ColumnName='Amount' Caption='' DataType='Amount' Width='100' IsHidden='0' Total='1' GroupSum='1' GroupCount='0' TotalSum='1' TotalCount='0' PivotType='3'/>" +
            "</StandardColumns> </ReportConfigurationData> ";

            // Returns the ReportConfigurationData root, whose single StandardColumns child holds
            // the Column elements in RNo order.
            return XElement.Parse(dynStr);

        }
    }
}
