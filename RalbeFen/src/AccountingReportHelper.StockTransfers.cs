/*
 * Supplies fixed column layouts for two stock-transfer reports as XML: one for stock transfers and
 * one for approving stock-transfer requests. Each method concatenates a ReportConfigurationData
 * document with one StandardColumns list, splices in numeric TypeId values taken from the
 * MstTypeId enumeration, and parses the text into a fresh XElement. Every Column element carries
 * the same attribute set. The attributes are a row number, a data binding, a display name, an
 * empty caption, a data type, a width, a hidden flag, five total/count flags and a pivot type. The
 * methods share no state and can be called in any order.
 */
using TalleTor;
using System;
using System.Collections.Generic;
using System.Xml.Linq;

namespace RalbeFen
{
    public partial class AccountingReportHelper
    {
        /// <summary>
        /// Returns the column configuration for the stock-transfer report. It covers voucher
        /// identity, date and time, the source and destination branch, location and storage bin,
        /// product attributes, quantities and rates, cost centres, narrations, logistics details
        /// and voucher status. Only Qty, Gross, GrossInCC, QtyInBase, MRP, PRate, SalesRate,
        /// SDiscRate and SchemeQty set Total, GroupSum and TotalSum to 1. Every column, summed or
        /// not, leaves GroupCount and TotalCount at 0. Most columns are hidden; the visible set
        /// includes Date, Voucher No, the six from/to place columns, Product, Qty, Rate and Gross.
        /// </summary>
        public XElement StockTransfers()
        {
            // The markup is built as one expression of adjacent literals, so nothing separates one
            // Column element from the next. Every piece must keep its own quotes and closing "/>"
            // intact, or the whole document fails to parse. Attribute values use single quotes so
            // the C# string needs no escaping. TypeId is appended only to columns that name a
            // master type: the enum member is converted with Convert.ToInt32, so the attribute
            // holds its integer value, not its name. "TypeId =" with a space before the equals
            // sign is still valid XML. PivotType is 0 for Date and Branch, 1 for Product, 3 for
            // the main quantity and amount columns, and 2 for the rest.
            string sXML = "<ReportConfigurationData> " +
                          "<StandardColumns>" +

                           "<Column RNo='0' Binding='Date' ColumnName='Date' Caption='' DataType='Date' " +
                           "Width='100' IsHidden='0' Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0' PivotType='0' />" +

                            "<Column RNo='1' Binding='VS' ColumnName='VS' Caption='' DataType='Text' " +
                             "Width='100' IsHidden='1'  Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0' PivotType='2' />" +

                            "<Column RNo='2' Binding='VN' ColumnName='VN' Caption='' DataType='Text' " +
                            "Width='100' IsHidden='1'  Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0' PivotType='2' />" +

                            "<Column RNo='3' Binding='VoucherNo' ColumnName='Voucher No' Caption='' DataType='Text' " +
                            "Width='100' IsHidden='0' Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0' PivotType='2' />" +

                            "<Column RNo='4' Binding='UserName' ColumnName='User' Caption='' DataType='Text' " +
                            "Width='100' IsHidden='1' Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0' PivotType='2'/>" +

                            "<Column RNo='5' Binding='Time' ColumnName='Time' Caption='' DataType='Text' " +
                            "Width='100' IsHidden='1' Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0' PivotType='2'/>" +

                            "<Column RNo='6' Binding='Branch' ColumnName='From Branch' Caption='' DataType='Text' " +
                            "Width='150' IsHidden='0' Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0' PivotType='0' " +
                            "TypeId ='" + Convert.ToInt32(TalleTor.LandevelEnums.MstTypeId.BranchMst)  + "' />" +

                            "<Column RNo='7' Binding='FromLocation' ColumnName='From Location' Caption='' DataType='Text' " +
                            "Width='150' IsHidden='0' Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0' PivotType='2' " +
                            "TypeId ='" + Convert.ToInt32(TalleTor.LandevelEnums.MstTypeId.LocationMST) + "' />" +

                            "<Column RNo='8' Binding='StorageBin' ColumnName='Storage Bin' Caption='' DataType='Text' " +
                            "Width='150' IsHidden='0' Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0' PivotType='2' " +
                            "TypeId ='" + Convert.ToInt32(TalleTor.LandevelEnums.MstTypeId.StorageBinMst) + "'/>" +

                            "<Column RNo='9' Binding='ToBranch' ColumnName='To Branch' Caption='' DataType='Text' " +
                            "Width='150' IsHidden='0' Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0' PivotType='2' " +
                            "TypeId ='" + Convert.ToInt32(TalleTor.LandevelEnums.MstTypeId.BranchMst) + "'  />" +

                            "<Column RNo='10' Binding='ToLocation' ColumnName='To Location' Caption='' DataType='Text' " +
                            "Width='150' IsHidden='0' Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0' PivotType='2' " +
                            "TypeId ='" + Convert.ToInt32(TalleTor.LandevelEnums.MstTypeId.LocationMST) + "'/>" +

                            "<Column RNo='11' Binding='ToStorageBin' ColumnName='To Storage Bin' Caption='' DataType='Text' " +
                            "Width='150' IsHidden='0' Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0' PivotType='2' " +
                            "TypeId ='" + Convert.ToInt32(TalleTor.LandevelEnums.MstTypeId.StorageBinMst) + "'/>" +

                            "<Column RNo='12' Binding='Remarks' ColumnName='Remarks' Caption='' DataType='Text' " +
                            "Width='150' IsHidden='0' Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0' PivotType='2' />" +

                            "<Column RNo='13' Binding='Product' ColumnName='Product' Caption='' DataType='Text' " +
                            "Width='200' IsHidden='0' Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0' PivotType='1' />" +

                            "<Column RNo='14' Binding='ProductGroup' ColumnName='Product Group' Caption='' DataType='Text' " +
                            "Width='200' IsHidden='1' Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0' PivotType='2' />" +

                            "<Column RNo='15' Binding='ProductCode' ColumnName='Product Code' Caption='' DataType='Text' " +
                            "Width='200' IsHidden='1' Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0'  PivotType='2'/>" +

                            "<Column RNo='16' Binding='ProductDescription' ColumnName='Product Description' Caption='' DataType='Text' " +
                            "Width='200' IsHidden='1' Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0'  PivotType='2'/>" +

                            "<Column RNo='17' Binding='ProductHSN' ColumnName='HSN' Caption='' DataType='Text' " +
                            "Width='150' IsHidden='1' Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0' PivotType='2'/>" +

                            "<Column RNo='18' Binding='ConsignmentNo' ColumnName='Cnsgmt No' Caption='' DataType='Text' " +
                            "Width='100' IsHidden='1' Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0' PivotType='2'/>" +

                            "<Column RNo='19' Binding='Brand' ColumnName='Brand' Caption='' DataType='Text' " +
                            "Width='150' IsHidden='1' Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0' PivotType='2'/>" +

                            "<Column RNo='20' Binding='Category' ColumnName='Category' Caption='' DataType='Text' " +
                            "Width='200' IsHidden='1' Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0' PivotType='2'/>" +

                            "<Column RNo='21' Binding='SubCategory' ColumnName='Sub Category' Caption='' DataType='Text' " +
                            "Width='200' IsHidden='1' Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0' PivotType='2'/>" +

                            "<Column RNo='22' Binding='PartNo2' ColumnName='PartNo2' Caption='' DataType='Text' " +
                            "Width='100' IsHidden='1' Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0' PivotType='2'/>" +

                            "<Column RNo='23' Binding='Qty' ColumnName='Qty' Caption='' DataType='Qty' " +
                            "Width='100' IsHidden='0' Total='1' GroupSum='1' GroupCount='0' TotalSum='1' TotalCount='0' PivotType='3' />" +

                             "<Column RNo='24' Binding='Rate' ColumnName='Rate' Caption='' DataType='Rate' " +
                             "Width='100' IsHidden='0' Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0' PivotType='2' />" +

                            "<Column RNo='25' Binding='Gross' ColumnName='Gross' Caption='' DataType='Amount' " +
                            "Width='100' IsHidden='0' Total='1' GroupSum='1' GroupCount='0' TotalSum='1' TotalCount='0' PivotType='3' />" +

                            "<Column RNo='26' Binding='GrossInCC' ColumnName='Gross In CC' Caption='' DataType='Amount' " +
                            "Width='100' IsHidden='1' Total='1' GroupSum='1' GroupCount='0' TotalSum='1' TotalCount='0' PivotType='2' />" +

                            "<Column RNo='27' Binding='Executive' ColumnName='Executive' Caption='' DataType='Text' " +
                            "Width='150' IsHidden='0' Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0' PivotType='2' " +
                            "TypeId ='" + Convert.ToInt32(TalleTor.LandevelEnums.MstTypeId.ExecutiveMst) + "' />" +

                            "<Column RNo='28' Binding='RCostCentre' ColumnName='RCost Centre' Caption='' DataType='Text' " +
                            "Width='150' IsHidden='1' Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0' PivotType='2' " +
                            "TypeId ='" + Convert.ToInt32(TalleTor.LandevelEnums.MstTypeId.CostCentreMst) + "' />" +

                             "<Column RNo='29' Binding='CostCentre' ColumnName='Cost Centre' Caption='' DataType='Text' " +
                            "Width='150' IsHidden='0' Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0' PivotType='2' " +
                            "TypeId ='" + Convert.ToInt32(TalleTor.LandevelEnums.MstTypeId.CostCentreMst) + "' />" +

                            "<Column RNo='30' Binding='LineInfo' ColumnName='Narration' Caption='' DataType='Text' " +
                            "Width='150' IsHidden='0' Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0' PivotType='2' />" +

                            "<Column RNo='31' Binding='Narration1' ColumnName='Narration1' Caption='' DataType='Text' " +
                            "Width='150' IsHidden='0' Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0' PivotType='2' />" +

                             "<Column RNo='32' Binding='Narration4' ColumnName='Narration4' Caption='' DataType='Text' " +
                             "Width='150' IsHidden='1'  Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0' PivotType='2' />" +

                            "<Column RNo='33' Binding='Narration5' ColumnName='Narration5' Caption='' DataType='Text' " +
                            "Width='150' IsHidden='1'  Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0' PivotType='2' />" +

                            "<Column RNo='34' Binding='PriceList' ColumnName='Price List' Caption='' DataType='Text' " +
                            "Width='150' IsHidden='1' Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0' PivotType='2' " +
                            "TypeId ='" + Convert.ToInt32(TalleTor.LandevelEnums.MstTypeId.PriceListMst) + "'/>" +

                            "<Column RNo='35' Binding='VoucherType' ColumnName='Voucher Type' Caption='' DataType='Text' " +
                            "Width='150' IsHidden='1' Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0' PivotType='2' " +
                            "TypeId ='" + Convert.ToInt32(TalleTor.LandevelEnums.MstTypeId.VoucherTypeMst) + "'/>" +

                            "<Column RNo='36' Binding='RefBillNo' ColumnName='Ref Bill No' Caption='' DataType='Text' " +
                            "Width='150' IsHidden='1' Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0' PivotType='2' />" +

                            "<Column RNo='37' Binding='RefBillDate' ColumnName='Ref Bill Date' Caption='' DataType='Date' " +
                            "Width='150' IsHidden='1' Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0' PivotType='2' />" +

                             "<Column RNo='34' Binding='Type' ColumnName='Type' Caption='' DataType='Text' " +
                             "Width='200' IsHidden='1'  Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0' PivotType='2'/>" +

                            "<Column RNo='35' Binding='SubType' ColumnName='Sub Type' Caption='' DataType='Text' " +
                            "Width='200' IsHidden='1'  Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0' PivotType='2'/>" +

                            "<Column RNo='36' Binding='Style' ColumnName='Style' Caption='' DataType='Text' " +
                            "Width='200' IsHidden='1'  Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0' PivotType='2'/>" +

                            "<Column RNo='37' Binding='Variant' ColumnName='Variant' Caption='' DataType='Text' " +
                            "Width='200' IsHidden='1'  Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0' PivotType='2'/>" +

                             "<Column RNo='38' Binding='Color' ColumnName='Color' Caption='' DataType='Text' " +
                             "Width='150' IsHidden='1' Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0' PivotType='2' " +
                             "TypeId ='" + Convert.ToInt32(TalleTor.LandevelEnums.MstTypeId.ColorMST) + "'/>" +

                             "<Column RNo='39' Binding='Size' ColumnName='Size' Caption='' DataType='Text' " +
                             "Width='100' IsHidden='1' Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0' PivotType='2' " +
                             "TypeId ='" + Convert.ToInt32(TalleTor.LandevelEnums.MstTypeId.SizeMST) + "'/>" +

                              "<Column RNo='40' Binding='Rack' ColumnName='Rack' Caption='' DataType='Text' " +
                              "Width='150' IsHidden='1' Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0' PivotType='2'/> " +

                             "<Column RNo='41' Binding='BaseUnit' ColumnName='Base Unit' Caption='' DataType='Text' " +
                             "Width='100' IsHidden='1' Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0' PivotType='2' />" +

                             "<Column RNo='42' Binding='Unit' ColumnName='Unit' Caption='' DataType='Text' " +
                             "Width='100' IsHidden='1' Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0' PivotType='2' " +
                             "TypeId ='" + Convert.ToInt32(TalleTor.LandevelEnums.MstTypeId.UnitMST) + "'/>" +

                             "<Column RNo='43' Binding='CF' ColumnName='CF' Caption='' DataType='Qty' " +
                             "Width='100' IsHidden='1' Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0' PivotType='2' />" +

                              "<Column RNo='44' Binding='QtyInBase' ColumnName='Qty In Base' Caption='' DataType='Qty' " +
                             "Width='100' IsHidden='1' Total='1' GroupSum='1' GroupCount='0' TotalSum='1' TotalCount='0' PivotType='2' />" +

                              "<Column RNo='45' Binding='Broker' ColumnName='Broker' Caption='' DataType='Text' " +
                             "Width='150' IsHidden='1' Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0' PivotType='2' />" +

                              "<Column RNo='46' Binding='Waybill' ColumnName='Waybill' Caption='' DataType='Text' " +
                             "Width='150' IsHidden='1' Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0' PivotType='2' />" +

                              "<Column RNo='47' Binding='Vehicle' ColumnName='Vehicle' Caption='' DataType='Text' " +
                             "Width='150' IsHidden='1' Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0' PivotType='2' />" +

                              "<Column RNo='48' Binding='Driver' ColumnName='Driver' Caption='' DataType='Text' " +
                             "Width='150' IsHidden='1' Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0' PivotType='2' />" +

                              "<Column RNo='49' Binding='ExchangeRateType' ColumnName='Exchange Rate Type' Caption='' DataType='Text' " +
                             "Width='150' IsHidden='1' Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0' PivotType='2' />" +

                              "<Column RNo='50' Binding='MRP' ColumnName='MRP' Caption='' DataType='Amount' " +
                             "Width='100' IsHidden='1' Total='1' GroupSum='1' GroupCount='0' TotalSum='1' TotalCount='0' PivotType='3' />" +

                              "<Column RNo='51' Binding='PRate' ColumnName='PRate' Caption='' DataType='Amount' " +
                             "Width='100' IsHidden='1' Total='1' GroupSum='1' GroupCount='0' TotalSum='1' TotalCount='0' PivotType='3' />" +

                              "<Column RNo='52' Binding='SalesRate' ColumnName='Sales Rate' Caption='' DataType='Amount' " +
                             "Width='100' IsHidden='1' Total='1' GroupSum='1' GroupCount='0' TotalSum='1' TotalCount='0' PivotType='3' />" +

                              "<Column RNo='53' Binding='SDiscRate' ColumnName='S Disc Rate' Caption='' DataType='Amount' " +
                             "Width='100' IsHidden='1' Total='1' GroupSum='1' GroupCount='0' TotalSum='1' TotalCount='0' PivotType='3' />" +

                              "<Column RNo='54' Binding='MarginRate' ColumnName='Margin %' Caption='' DataType='Rate' " +
                             "Width='100' IsHidden='1'  Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0' PivotType='2' />" +

                              "<Column RNo='55' Binding='RatioWithVAT' ColumnName='R W VAT' Caption='' DataType='Rate' " +
                             "Width='100' IsHidden='0' Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0' PivotType='2' />" +

                             "<Column RNo='56' Binding='RatioWithoutVAT' ColumnName='RWO VAT' Caption='' DataType='Rate' " +
                             "Width='100' IsHidden='0' Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0' PivotType='2' />" +

                              "<Column RNo='57' Binding='SchemeQty' ColumnName='Scheme Qty' Caption='' DataType='Qty' " +
                             "Width='100' IsHidden='0' Total='1' GroupSum='1' GroupCount='0' TotalSum='1' TotalCount='0' PivotType='3' />" +

                             "<Column RNo='58' Binding='SchemeDiscRate' ColumnName='Scheme Disc Rate' Caption='' DataType='Rate' " +
                             "Width='100' IsHidden='0' Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0' PivotType='2' />" +

                             "<Column RNo='48' Binding='StyleNo' ColumnName='Style No' Caption='' DataType='Text' " +
                            "Width='150' IsHidden='1' Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0' PivotType='2' />" +

                            "<Column RNo='59' Binding='ExchangeRate' ColumnName='Exchange Rate' Caption='' DataType='Amount' " +
                            "Width='150' IsHidden='1' Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0' PivotType='2' />" +

                             "<Column RNo='60' Binding='TransactionStatus' ColumnName='Voucher Status' Caption='' DataType='Text' " +
                             "Width='100' IsHidden='1'  Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0'  PivotType='2'/> " +

                          "</StandardColumns></ReportConfigurationData>  ";

            // Parsing happens on every call, so each caller receives its own XElement rooted at
            // ReportConfigurationData and may edit it without affecting later calls. The spaces
            // after the opening root tag and after the closing tag are accepted by the parser. If
            // an edit to the literals above breaks well-formedness, for example a lost quote or an
            // unclosed element, XElement.Parse throws an XmlException here rather than returning a
            // partial result.
            return XElement.Parse(sXML);
        }

        /// <summary>
        /// Returns the column configuration for approving stock-transfer requests. Compared with
        /// the transfer report it adds branch zones, the transaction currency, the exchange-rate
        /// type, tax class, LR number and date, expiry date, rejected quantity, tax and net
        /// amounts. It drops the location and storage-bin columns. Several bindings are shown under
        /// different names: Qty as "Accepted Qty", VATRate as "GST Rate", VAT as "GST", LineInfo as
        /// "Narration" and TransactionStatus as "Voucher Status". The summing flags are set on Qty,
        /// QtyInBase, RejectedQty, Gross, GrossInCC, VAT, VATInCC, Net and NetInCC. GroupCount and
        /// TotalCount stay 0 throughout.
        /// </summary>
        public XElement ApproveStockTransferRequest()
        {
            // The string follows the same construction rules as the transfer report: adjacent
            // single-quoted literals, an integer TypeId spliced from MstTypeId where a master type
            // applies, and an identical attribute set on each Column. ToBranchZone carries no
            // TypeId, while BranchZone does. BaseUnit and Unit both take the UnitMST value.
            // PivotType is 0 for Date, Branch and ExpiryDate, 1 for Product, 3 for Qty,
            // RejectedQty and Gross, and 2 for every other column. Date is 150 wide here, against
            // 100 in the transfer report. Widths elsewhere are 100, 150 or 200.
            string sXML = "<ReportConfigurationData> " +
                        "<StandardColumns>" +

                         "<Column RNo='0' Binding='Date' ColumnName='Date' Caption='' DataType='Date' " +
                         "Width='150' IsHidden='0' Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0' PivotType='0' />" +

                          "<Column RNo='1' Binding='VS' ColumnName='VS' Caption='' DataType='Text' " +
                           "Width='100' IsHidden='1'  Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0' PivotType='2' />" +

                          "<Column RNo='2' Binding='VN' ColumnName='VN' Caption='' DataType='Text' " +
                          "Width='100' IsHidden='1'  Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0' PivotType='2' />" +

                          "<Column RNo='3' Binding='VoucherNo' ColumnName='Voucher No' Caption='' DataType='Text' " +
                          "Width='150' IsHidden='0' Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0' PivotType='2' />" +

                          "<Column RNo='4' Binding='UserName' ColumnName='User' Caption='' DataType='Text' " +
                          "Width='100' IsHidden='1' Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0' PivotType='2'/>" +

                          "<Column RNo='5' Binding='Time' ColumnName='Time' Caption='' DataType='Text' " +
                          "Width='100' IsHidden='1' Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0' PivotType='2'/>" +

                          "<Column RNo='6' Binding='Branch' ColumnName='Branch' Caption='' DataType='Text' " +
                          "Width='150' IsHidden='0' Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0' PivotType='0' " +
                          "TypeId ='" + Convert.ToInt32(TalleTor.LandevelEnums.MstTypeId.BranchMst) + "' />" +

                          "<Column RNo='7' Binding='BranchZone' ColumnName='Branch Zone' Caption='' DataType='Text' " +
                          "Width='150' IsHidden='0' Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0' PivotType='2' " +
                           "TypeId ='" + Convert.ToInt32(TalleTor.LandevelEnums.MstTypeId.BranchZoneMst) + "' />" +

                          "<Column RNo='8' Binding='Currency' ColumnName='Trans Currency' Caption='' DataType='Text' " +
                          "Width='150' IsHidden='1' Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0' PivotType='2' " +
                          "TypeId ='" + Convert.ToInt32(TalleTor.LandevelEnums.MstTypeId.Currency) + "' />" +

                          "<Column RNo='9' Binding='ExchangeRateType' ColumnName='Exchange Rate Type' Caption='' DataType='Text' " +
                          "Width='150' IsHidden='1' Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0' PivotType='2' " +
                          "TypeId ='" + Convert.ToInt32(TalleTor.LandevelEnums.MstTypeId.ExchangeRate) + "' />" +

                          "<Column RNo='10' Binding='ExchangeRate' ColumnName='Exchange Rate' Caption='' DataType='Rate' " +
                          "Width='150' IsHidden='1' Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0' PivotType='2' />" +

                          "<Column RNo='11' Binding='ToBranch' ColumnName='To Branch' Caption='' DataType='Text' " +
                          "Width='150' IsHidden='0' Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0' PivotType='2' " +
                          "TypeId ='" + Convert.ToInt32(TalleTor.LandevelEnums.MstTypeId.BranchMst) + "'  />" +

                          "<Column RNo='12' Binding='ToBranchZone' ColumnName='To Branch Zone' Caption='' DataType='Text' " +
                          "Width='150' IsHidden='0' Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0' PivotType='2' />" +

                          "<Column RNo='13' Binding='TaxClass' ColumnName='TaxClass' Caption='' DataType='Text' " +
                          "Width='150' IsHidden='0' Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0' PivotType='2' " +
                           "TypeId ='" + Convert.ToInt32(TalleTor.LandevelEnums.MstTypeId.TaxClass) + "' />" +

                          "<Column RNo='14' Binding='PriceList' ColumnName='PriceList' Caption='' DataType='Text' " +
                          "Width='150' IsHidden='0' Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0' PivotType='2' " +
                          "TypeId ='" + Convert.ToInt32(TalleTor.LandevelEnums.MstTypeId.PriceListMst) + "' />" +

                          "<Column RNo='15' Binding='RefBillNo' ColumnName='Ref Bill No' Caption='' DataType='Text' " +
                          "Width='150' IsHidden='1' Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0' PivotType='2' />" +

                          "<Column RNo='16' Binding='RefBillDate' ColumnName='Ref Bill Date' Caption='' DataType='Date' " +
                          "Width='150' IsHidden='1' Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0' PivotType='2' />" +

                          "<Column RNo='17' Binding='LRNo' ColumnName='LR No' Caption='' DataType='Text' " +
                          "Width='150' IsHidden='1' Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0' PivotType='2' />" +

                          "<Column RNo='18' Binding='LRDate' ColumnName='LR Date' Caption='' DataType='Date' " +
                          "Width='150' IsHidden='1' Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0' PivotType='2' />" +

                         "<Column RNo='19' Binding='Remarks' ColumnName='Remarks' Caption='' DataType='Text' " +
                         "Width='150' IsHidden='0' Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0' PivotType='2' />" +

                         "<Column RNo='20' Binding='Product' ColumnName='Product' Caption='' DataType='Text' " +
                         "Width='200' IsHidden='0' Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0' PivotType='1'/>" +

                         "<Column RNo='21' Binding='ProductGroup' ColumnName='Product Group' Caption='' DataType='Text' " +
                         "Width='200' IsHidden='1' Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0' PivotType='2'/>" +

                         "<Column RNo='22' Binding='ProductCode' ColumnName='Product Code' Caption='' DataType='Text' " +
                         "Width='200' IsHidden='1' Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0'  PivotType='2'/>" +

                         "<Column RNo='23' Binding='ProductDescription' ColumnName='Product Description' Caption='' DataType='Text' " +
                         "Width='200' IsHidden='1' Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0'  PivotType='2'/>" +

                          "<Column RNo='24' Binding='ProductHSN' ColumnName='HSN' Caption='' DataType='Text' " +
                         "Width='150' IsHidden='1' Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0' PivotType='2'/>" +

                         "<Column RNo='25' Binding='Brand' ColumnName='Brand' Caption='' DataType='Text' " +
                         "Width='150' IsHidden='1' Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0' PivotType='2'/>" +

                         "<Column RNo='26' Binding='Category' ColumnName='Category' Caption='' DataType='Text' " +
                         "Width='200' IsHidden='1' Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0' PivotType='2'/>" +

                         "<Column RNo='27' Binding='SubCategory' ColumnName='Sub Category' Caption='' DataType='Text' " +
                         "Width='200' IsHidden='1' Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0' PivotType='2'/>" +

                         "<Column RNo='28' Binding='RCostCentre' ColumnName='RCost Centre' Caption='' DataType='Text' " +
                         "Width='200' IsHidden='1' Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0' PivotType='2' " +
                         "TypeId ='" + Convert.ToInt32(TalleTor.LandevelEnums.MstTypeId.CostCentreMst) + "' />" +

                         "<Column RNo='29' Binding='BaseUnit' ColumnName='BaseUnit' Caption='' DataType='Text' " +
                         "Width='100' IsHidden='1' Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0' PivotType='2' " +
                         "TypeId ='" + Convert.ToInt32(TalleTor.LandevelEnums.MstTypeId.UnitMST) + "' />" +

                         "<Column RNo='30' Binding='Unit' ColumnName='Unit' Caption='' DataType='Text' " +
                         "Width='100' IsHidden='1' Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0' PivotType='2' " +
                         "TypeId ='" + Convert.ToInt32(TalleTor.LandevelEnums.MstTypeId.UnitMST) + "' />" +

                          "<Column RNo='31' Binding='ExpiryDate' ColumnName='Expiry Date' Caption='' DataType='Date' " +
                         "Width='100' IsHidden='1' Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0' PivotType='0' />" +

                         "<Column RNo='32' Binding='Qty' ColumnName='Accepted Qty' Caption='' DataType='Qty' " +
                         "Width='100' IsHidden='0' Total='1' GroupSum='1' GroupCount='0' TotalSum='1' TotalCount='0' PivotType='3' />" +

                         "<Column RNo='33' Binding='QtyInBase' ColumnName='Qty In Base' Caption='' DataType='Qty' " +
                         "Width='100' IsHidden='1' Total='1' GroupSum='1' GroupCount='0' TotalSum='1' TotalCount='0' PivotType='2' />" +

                         "<Column RNo='32' Binding='RejectedQty' ColumnName='Rejected Qty' Caption='' DataType='Qty' " +
                         "Width='100' IsHidden='0' Total='1' GroupSum='1' GroupCount='0' TotalSum='1' TotalCount='0' PivotType='3' />" +

                         "<Column RNo='34' Binding='Rate' ColumnName='Rate' Caption='' DataType='Rate' " +
                         "Width='100' IsHidden='0' Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0' PivotType='2' />" +

                         "<Column RNo='35' Binding='Gross' ColumnName='Gross' Caption='' DataType='Amount' " +
                         "Width='100' IsHidden='0' Total='1' GroupSum='1' GroupCount='0' TotalSum='1' TotalCount='0' PivotType='3' />" +

                        "<Column RNo='36' Binding='GrossInCC' ColumnName='Gross In CC' Caption='' DataType='Amount' " +
                        "Width='100' IsHidden='1' Total='1' GroupSum='1' GroupCount='0' TotalSum='1' TotalCount='0' PivotType='2' />" +

                         "<Column RNo='37' Binding='VATRate' ColumnName='GST Rate' Caption='' DataType='Rate' " +
                         "Width='100' IsHidden='0' Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0' PivotType='2' />" +

                         "<Column RNo='38' Binding='VAT' ColumnName='GST' Caption='' DataType='Amount' " +
                         "Width='100' IsHidden='0' Total='1' GroupSum='1' GroupCount='0' TotalSum='1' TotalCount='0' PivotType='2' />" +

                        "<Column RNo='39' Binding='VATInCC' ColumnName='GST In CC' Caption='' DataType='Amount' " +
                        "Width='100' IsHidden='1' Total='1' GroupSum='1' GroupCount='0' TotalSum='1' TotalCount='0' PivotType='2' />" +

                        "<Column RNo='40' Binding='Net' ColumnName='Net' Caption='' DataType='Amount' " +
                        "Width='100' IsHidden='0' Total='1' GroupSum='1' GroupCount='0' TotalSum='1' TotalCount='0' PivotType='2' />" +

                        "<Column RNo='41' Binding='NetInCC' ColumnName='Net In CC' Caption='' DataType='Amount' " +
                        "Width='100' IsHidden='1' Total='1' GroupSum='1' GroupCount='0' TotalSum='1' TotalCount='0' PivotType='2' />" +

                         "<Column RNo='42' Binding='Executive' ColumnName='Executive' Caption='' DataType='Text' " +
                         "Width='150' IsHidden='1' Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0' PivotType='2' " +
                         "TypeId ='" + Convert.ToInt32(TalleTor.LandevelEnums.MstTypeId.ExecutiveMst) + "' />" +

                        "<Column RNo='43' Binding='LineInfo' ColumnName='Narration' Caption='' DataType='Text' " +
                        "Width='150' IsHidden='0' Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0' PivotType='2' />" +

                         "<Column RNo='44' Binding='Narration1' ColumnName='Narration1' Caption='' DataType='Text' " +
                         "Width='150' IsHidden='1'  Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0' PivotType='2' />" +

                        "<Column RNo='45' Binding='Narration4' ColumnName='Narration4' Caption='' DataType='Text' " +
                        "Width='150' IsHidden='1'  Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0' PivotType='2' />" +

                        "<Column RNo='46' Binding='Narration5' ColumnName='Narration5' Caption='' DataType='Text' " +
                        "Width='150' IsHidden='1'  Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0' PivotType='2' />" +

                        "<Column RNo='47' Binding='TransactionStatus' ColumnName='Voucher Status' Caption='' DataType='Text' " +
                        "Width='100' IsHidden='1'  Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0'  PivotType='2'/> " +

                        " </StandardColumns></ReportConfigurationData>  ";

            // Each call returns a newly parsed element, so changes a caller makes to the returned
            // tree do not carry over to later calls. A malformed edit to the literals surfaces
            // here as an XmlException from XElement.Parse.
            return XElement.Parse(sXML);
        }
    }
}
