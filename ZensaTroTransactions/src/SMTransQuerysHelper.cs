/*
 * Builds T-SQL batch text for three jobs: product scanning, searching for sales that can be
 * exchanged, and searching for held vouchers. It returns the text as a string for the caller to
 * run. Typed values come from FTransDynamicData, or from the header data inside
 * FTransFeaturesData, read by enum-name keys, and are spliced into the SQL. Text values pass
 * through EscapeSqlValue first, while ids, dates and quantities are formatted directly. The
 * exchange searches also read the session's ExchangeDays setting and the held-voucher searches
 * read the session user id, so the same arguments can give different text under a different login.
 */
using System;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using TalleTor;
using TalleTor.FusilEnums;
using GarlaRex;
using GarlaRex.Settings;
using GarlaRex.Rules;
using ZendaVan.Others;
using BribeVo;

namespace ZensaTro.Transactions
{
    /// <summary>
    /// Has no fields, so a default instance serves for every call. The query methods are instance
    /// members in form only and read nothing from the instance.
    /// </summary>
    public struct SMTransQuerysHelper
    {
        /// <summary>
        /// Doubles every single quote so that a value placed between quotes in the generated SQL
        /// stays one literal. For example, it's becomes it''s, which SQL Server reads back as it's.
        /// </summary>
        private static string EscapeSqlValue(string value)
        {
            // A null value is returned as null. C# string concatenation treats null as empty, so
            // the caller's SQL ends up holding the empty literal ''.
            if (value == null)
                return null;

            return value.Replace("'", "''");
        }

        #region PrefixNearValue Scanning

        public string GetBarcodeValuesInPVWithoutOptionQuery(FTransDynamicData headerData)
        {
            // If no FBarcodeMst row matches, the scalar subquery yields NULL; NULL > 0 is not
            // true, so the else branch runs. The branches return different column sets (rates and
            // attributes from FBRates and FBAttributes, versus master and RoomReservation
            // columns), so the reader must handle either shape. The fallback matches Code,
            // reservation Name or Pin, limited to IsSerialNoProduct 2 or 4 and to active masters.
            // Because of the left join, a Code match with no reservation row comes back with null
            // reservation columns.
            string query = " declare @barcodeId bigint set @barcodeId = (select BarcodeId from dbo.FBarcodeMst where Barcode ='" +
                           EscapeSqlValue(headerData.GetStringTValue(FCols.BarCode.ToString())) + "') " + Environment.NewLine +
                           " if(@barcodeId > 0) " + Environment.NewLine +
                           " begin " + Environment.NewLine +
                           " select ProductId as ProductId, 1 as Qty, a.BarcodeId as BarcodeId, Barcode as Barcodes, " + Environment.NewLine +
                           " b.PRate as Rate,b.PDiscRate as DiscRate, b.PDisc as Disc,b.PDiscPerQty as PDiscPerQty,b.PCost as PCost, b.MRP as MRP, b.RSP as RSP,b.RSPDisc as RSPDisc,b.RSPDiscRate as RSPDiscRate, b.RSPDisc as RSPDisc,c.BrandId as BrandId, " + Environment.NewLine +
                           " c.CategoryId as CategoryId, c.ColourId as ColourId,c.DesignNo as DesignNo,c.PartNo as PartNo, " + Environment.NewLine +
                           " c.SizeId as SizeId,c.StyleNo as StyleNo,c.SubCategoryId as SubCategoryId,c.TypeId as TypeId " + Environment.NewLine +
                           " From dbo.FBarcodeMst a " + Environment.NewLine +
                           " join dbo.FBRates b on a.BarcodeId = b.BarcodeId " + Environment.NewLine +
                           " join dbo.FBAttributes c on a.BarcodeId=c.BarcodeId " + Environment.NewLine +
                           " Where a.BarcodeId = @barcodeId " + Environment.NewLine +
                           " End " + Environment.NewLine +
                           " else" + Environment.NewLine +
                           " begin" + Environment.NewLine +
                           " declare @barcode nvarchar(250) set @barcode = '" + EscapeSqlValue(headerData.GetStringTValue(FCols.BarCode.ToString())) + "'" + Environment.NewLine +
                           " select ISNULL(m.Code,'') as Code,ISNULL(rr.Name,'') as EAN,ISNULL(rr.Pin,'') as PLU,m.MstId as ProductId,rr.Address1 as ConsignmentNo,1 as Qty,rr.RoomRent as Rate," + Environment.NewLine +
                           " 0 as BrandId,0 as CategoryId,0 as SubcategoryId,0 as TypeId,0 as ColourId,0 as SizeId,'' as PartNo,'' as StyleNo,'' as DesignNo,bu.IsSerialNoProduct as IsSerialNoProduct," + Environment.NewLine +
                           " rr.RoomRent as PRate,rr.VAT as RSP,rr.ReservationDate as ExpiryDate,rr.VATRate as MRP,rr.Address2 as StyleNo,ISNULL(rr.Name,'') as Barcodes" + Environment.NewLine +
                           " from dbo.Mst m" + Environment.NewLine +
                           " join dbo.MstBaseUnit bu on m.MstId = bu.MstId" + Environment.NewLine +
                           " left join dbo.RoomReservation rr on m.MstId = rr.BranchId where bu.IsSerialNoProduct in (2,4)" + Environment.NewLine +
                           " and (m.Code = @barcode or rr.Name = @barcode or rr.Pin = @barcode)  and m.Inactive != 1" + Environment.NewLine +
                           " end";

            return query;
        }

        #endregion

        /// <summary>
        /// Looks up a product for a grid row. The id comes from the row's ProductId cell through
        /// .Id and is written unquoted as a number.
        /// </summary>
        public string GetProductTypeWiseValuesQueryInPV(FTransDynamicData rowData)
        {
            // The inner join to RoomReservation means a product with no reservation row returns an
            // empty result, and a product with several such rows returns several rows. PLU and
            // PLUCode carry rr.Pin without ISNULL, so a NULL pin stays NULL in both columns. The
            // IsSerialNoProduct filter admits 9, which the header-barcode fallback above leaves
            // out.
            string query = " declare @productId bigint set @productId = " + rowData.GetCMDTValue(FCols.ProductId.ToString()).Id.ToString() + Environment.NewLine +
                           " select ISNULL(m.Code,'') as Code,ISNULL(rr.Name,'') as EAN,rr.Pin as PLU,m.MstId as ProductId,rr.Address1 as ConsignmentNo,rr.Pin as PLUCode,1 as Qty,rr.RoomRent as Rate, " + Environment.NewLine +
                           " 0 as BrandId,0 as CategoryId,0 as SubcategoryId,0 as TypeId,0 as ColourId,0 as SizeId,'' as PartNo,'' as StyleNo,'' as DesignNo,bu.IsSerialNoProduct as IsSerialNoProduct, " + Environment.NewLine +
                           " rr.RoomRent as PRate,rr.VAT as RSP,rr.ReservationDate as ExpiryDate,rr.VATRate as MRP,rr.Address2 as StyleNo " + Environment.NewLine +
                           " from dbo.Mst m " + Environment.NewLine +
                           " Join dbo.RoomReservation rr on m.MstId = rr.BranchId " + Environment.NewLine +
                           " JOIN dbo.MstBaseUnit bu ON m.MstId = bu.MstId " + Environment.NewLine +
                           " Where m.TypeId = 1119 and (m.MstId = @productId) and m.Inactive! = 1  and bu.IsSerialNoProduct in (2,4,9)";

            return query;
        }



        #region BarcodeInWindowActive

        #region BarcodeScanning

        /// <summary>
        /// Resolves a scanned value in three tiers where the first match wins: product Code, then
        /// reservation Pin, then a combined Code, Pin or Name check. Rate is taken from
        /// rr.RoomRent.
        /// </summary>
        public string GetProductBarcodeDataFromMasterQuery(string barcode)
        {   
            // The first EXISTS does not touch RoomReservation, so any active product with this
            // Code takes the first branch. Its left join returns one row per reservation, or one
            // row with null reservation columns if there is none. The Pin branch uses an inner
            // join. When the last branch runs, neither Code nor Pin matched under the same
            // filters, so it returns rows only where rr.Name equals the value, and an empty result
            // otherwise. For example, a value that is one product's Code and another product's Pin
            // resolves to the Code product.
            string query = " Begin " + Environment.NewLine +
                           " Declare @Barcode nvarchar(250) set @Barcode = '" + EscapeSqlValue(barcode) + "'"+ Environment.NewLine +
                           " IF Exists(select m.MstId from dbo.Mst m  " + Environment.NewLine +
                           " JOIN dbo.MstBaseUnit bu ON m.MstId=bu.MstId " + Environment.NewLine +
                           " Where m.TypeId=1119 and m.Inactive != 1 and bu.IsSerialNoProduct in (2,4,9) and m.Code = @Barcode) " + Environment.NewLine +
                           " Begin  " + Environment.NewLine +
                           " select ISNULL(m.Code,'') as Code,ISNULL(rr.Name,'') as EAN,ISNULL(rr.Pin,'') as PLU,m.MstId as ProductId,rr.Address1 as ConsignmentNo,1 as Qty,rr.RoomRent as Rate, " + Environment.NewLine +
                           " 0 as BrandId,0 as CategoryId,0 as SubcategoryId,0 as TypeId,0 as ColourId,0 as SizeId,'' as PartNo,'' as StyleNo,'' as DesignNo,bu.IsSerialNoProduct as IsSerialNoProduct," + Environment.NewLine +
                           " rr.RoomRent as PRate,rr.VAT as RSP,rr.ReservationDate as ExpiryDate,rr.VATRate as MRP,rr.Address2 as StyleNo " + Environment.NewLine +
                           " from dbo.Mst m " + Environment.NewLine +
                           " JOIN dbo.MstBaseUnit bu ON m.MstId=bu.MstId " + Environment.NewLine +
                           " Left Join dbo.RoomReservation rr on rr.BranchId=m.MstId " + Environment.NewLine +
                           " Where m.TypeId=1119 and m.Inactive != 1 and bu.IsSerialNoProduct in (2,4,9) and m.Code=@Barcode " + Environment.NewLine +
                           " End " + Environment.NewLine +
                           " Else " + Environment.NewLine +
                           " IF Exists(select * from dbo.Mst m " + Environment.NewLine +
                           " JOIN dbo.MstBaseUnit bu ON m.MstId=bu.MstId " + Environment.NewLine +
                           " Join dbo.RoomReservation rr on m.MstId=rr.BranchId " + Environment.NewLine +
                           " Where m.TypeId = 1119 and m.Inactive != 1 and bu.IsSerialNoProduct in (2,4,9) and rr.Pin = @Barcode) " + Environment.NewLine +
                           " Begin " + Environment.NewLine +
                           " select ISNULL(m.Code,'') as Code,ISNULL(rr.Name,'') as EAN,ISNULL(rr.Pin,'') as PLU,m.MstId as ProductId,rr.Address1 as ConsignmentNo,1 as Qty,rr.RoomRent as Rate, " + Environment.NewLine +
                           " 0 as BrandId,0 as CategoryId,0 as SubcategoryId,0 as TypeId,0 as ColourId,0 as SizeId,'' as PartNo,'' as StyleNo,'' as DesignNo,bu.IsSerialNoProduct as IsSerialNoProduct," + Environment.NewLine +
                           " rr.RoomRent as PRate,rr.VAT as RSP,rr.ReservationDate as ExpiryDate,rr.VATRate as MRP,rr.Address2 as StyleNo " + Environment.NewLine +
                           " from dbo.Mst m " + Environment.NewLine +
                           " JOIN dbo.MstBaseUnit bu ON m.MstId=bu.MstId " + Environment.NewLine +
                           " Join dbo.RoomReservation rr on m.MstId=rr.BranchId " + Environment.NewLine +
                           " Where m.TypeId=1119 and m.Inactive != 1 and bu.IsSerialNoProduct in (2,4,9) and rr.Pin = @Barcode " + Environment.NewLine +
                           " End " + Environment.NewLine +
                           " Else " + Environment.NewLine +
                           " Begin " + Environment.NewLine +
                           " select ISNULL(m.Code,'') as Code,ISNULL(rr.Name,'') as EAN,ISNULL(rr.Pin,'') as PLU,m.MstId as ProductId,rr.Address1 as ConsignmentNo,1 as Qty,rr.RoomRent as Rate, " + Environment.NewLine +
                           " 0 as BrandId,0 as CategoryId,0 as SubcategoryId,0 as TypeId,0 as ColourId,0 as SizeId,'' as PartNo,'' as StyleNo,'' as DesignNo,bu.IsSerialNoProduct as IsSerialNoProduct," + Environment.NewLine +
                           " rr.RoomRent as PRate,rr.VAT as RSP,rr.ReservationDate as ExpiryDate,rr.VATRate as MRP,rr.Address2 as StyleNo " + Environment.NewLine +
                           " from dbo.Mst m " + Environment.NewLine +
                           " Join dbo.RoomReservation rr on m.MstId=rr.BranchId " + Environment.NewLine +
                           " JOIN dbo.MstBaseUnit bu ON m.MstId=bu.MstId " + Environment.NewLine +
                           " Where m.TypeId = 1119 and (m.Code = @Barcode or  rr.Pin = @Barcode or rr.Name = @Barcode) and m.Inactive != 1 and bu.IsSerialNoProduct in (2,4,9) " + Environment.NewLine +
                           " End " + Environment.NewLine +
                           " End";
            return query;
        }

        /// <summary>
        /// Uses the same three-tier Code, Pin, Name lookup as GetProductBarcodeDataFromMasterQuery.
        /// Here Rate comes from rr.VAT instead of rr.RoomRent, so the sales line receives that
        /// column as its rate while PRate still carries RoomRent.
        /// </summary>
        public string GetProductBarcodeDataFromMastersForSalesScanningQuery(string barcode, long binId)
        {
            // As in the master lookup, the Code branch keeps products without reservation rows
            // through the left join. The Pin branch and the final branch need a matching
            // RoomReservation row.
            string query = "   Begin " + Environment.NewLine +
                           "   Declare @Barcode nvarchar(250) set @Barcode= '" + EscapeSqlValue(barcode) + "' " + Environment.NewLine +
                           "   IF Exists(select m.MstId from dbo.Mst m " + Environment.NewLine +
                           "   JOIN dbo.MstBaseUnit bu ON m.MstId=bu.MstId " + Environment.NewLine +
                           "   Where m.TypeId=1119 and m.Inactive!=1 and bu.IsSerialNoProduct in (2,4,9) and m.Code=@Barcode) " + Environment.NewLine +
                           "   Begin " + Environment.NewLine +
                           "   select ISNULL(m.Code,'') as Code,ISNULL(rr.Name,'') as EAN,ISNULL(rr.Pin,'') as PLU,m.MstId as ProductId,rr.Address1 as ConsignmentNo,1 as Qty,rr.VAT as Rate, " + Environment.NewLine +
                           "   0 as BrandId,0 as CategoryId,0 as SubcategoryId,0 as TypeId,0 as ColourId,0 as SizeId,'' as PartNo,'' as StyleNo,'' as DesignNo,bu.IsSerialNoProduct as IsSerialNoProduct, " + Environment.NewLine +
                           "   rr.RoomRent as PRate,rr.VAT as RSP,rr.ReservationDate as ExpiryDate,rr.VATRate as MRP,rr.Address2 as StyleNo " + Environment.NewLine +
                           "   from dbo.Mst m " + Environment.NewLine +
                           "   JOIN dbo.MstBaseUnit bu ON m.MstId=bu.MstId " + Environment.NewLine +
                           "   Left Join dbo.RoomReservation rr on rr.BranchId=m.MstId " + Environment.NewLine +
                           "   Where m.TypeId=1119 and m.Inactive!=1 and bu.IsSerialNoProduct in (2,4,9) and m.Code=@Barcode " + Environment.NewLine +
                           "   End " + Environment.NewLine +
                           "   Else " + Environment.NewLine +
                           "   IF Exists(select * from dbo.Mst m " + Environment.NewLine +
                           "   JOIN dbo.MstBaseUnit bu ON m.MstId=bu.MstId " + Environment.NewLine +
                           "   Join dbo.RoomReservation rr on m.MstId=rr.BranchId " + Environment.NewLine +
                           "   Where m.TypeId=1119 and m.Inactive!=1 and bu.IsSerialNoProduct in (2,4,9) and rr.Pin=@Barcode) " + Environment.NewLine +
                           "   Begin " + Environment.NewLine +
                           "   select ISNULL(m.Code,'') as Code,ISNULL(rr.Name,'') as EAN,ISNULL(rr.Pin,'') as PLU,m.MstId as ProductId,rr.Address1 as ConsignmentNo,1 as Qty,rr.VAT as Rate, " + Environment.NewLine +
                           "   0 as BrandId,0 as CategoryId,0 as SubcategoryId,0 as TypeId,0 as ColourId,0 as SizeId,'' as PartNo,'' as StyleNo,'' as DesignNo,bu.IsSerialNoProduct as IsSerialNoProduct, " + Environment.NewLine +
                           "   rr.RoomRent as PRate,rr.VAT as RSP,rr.ReservationDate as ExpiryDate,rr.VATRate as MRP,rr.Address2 as StyleNo " + Environment.NewLine +
                           "   from dbo.Mst m " + Environment.NewLine +
                           "   JOIN dbo.MstBaseUnit bu ON m.MstId=bu.MstId " + Environment.NewLine +
                           "   Join dbo.RoomReservation rr on m.MstId=rr.BranchId " + Environment.NewLine +
                           "   Where m.TypeId=1119 and m.Inactive!=1 and bu.IsSerialNoProduct in (2,4,9) and rr.Pin=@Barcode " + Environment.NewLine +
                           "   End " + Environment.NewLine +
                           "   Else " + Environment.NewLine +
                           "   Begin " + Environment.NewLine +
                           "   select ISNULL(m.Code,'') as Code,ISNULL(rr.Name,'') as EAN,ISNULL(rr.Pin,'') as PLU,m.MstId as ProductId,rr.Address1 as ConsignmentNo,1 as Qty,rr.VAT as Rate, " + Environment.NewLine +
                           "   0 as BrandId,0 as CategoryId,0 as SubcategoryId,0 as TypeId,0 as ColourId,0 as SizeId,'' as PartNo,'' as StyleNo,'' as DesignNo,bu.IsSerialNoProduct as IsSerialNoProduct, " + Environment.NewLine +
                           "   rr.RoomRent as PRate,rr.VAT as RSP,rr.ReservationDate as ExpiryDate,rr.VATRate as MRP,rr.Address2 as StyleNo " + Environment.NewLine +
                           "   from dbo.Mst m " + Environment.NewLine +
                           "   Join dbo.RoomReservation rr on m.MstId = rr.BranchId " + Environment.NewLine +
                           "   JOIN dbo.MstBaseUnit bu ON m.MstId = bu.MstId " + Environment.NewLine +
                           "   Where m.TypeId = 1119 and (m.Code = @Barcode or rr.Pin = @Barcode or rr.Name = @Barcode) and m.Inactive != 1 and bu.IsSerialNoProduct in (2,4,9)" + Environment.NewLine +
                           "   End " + Environment.NewLine +
                           "   End";
            return query;
        }

        #endregion

        #region GetVoucherFromBarcodeCustomerIdBillNo

        /// <summary>
        /// Lists sales of one customer that are still open for exchange. The customer id is read as
        /// an int from the header data and written into an IN list holding that single value.
        /// </summary>
        public string GetCustomerIdBaseEXVouchersGettingQuery(FTransFeaturesData configData, long branchId)
        {
            // A row must belong to this branch, carry the InventorySales menu id according to
            // dbo.GetTransMenuId, not appear as a LinkedId in FLinkedData, and fall within
            // ExchangeDays. DATEDIFF(Day, ...) counts date boundaries crossed, whatever the hour:
            // with ExchangeDays 7, a bill 7 calendar days back is kept and one 8 days back is
            // dropped. BillValue adds RoundoffAmt to the pre-round-off total, and style 105
            // formats VoucherDate as dd-mm-yyyy. The inner join to FCustomerMst drops sales whose
            // customer has no master row.
            string query = " select dbo.VoucherSeriesNo(a.TransId) as VoucherNo, " + Environment.NewLine +
                           " CONVERT(VARCHAR(10), b.Date, 105) AS VoucherDate, " + Environment.NewLine +
                           " b.TransId as TransId, " + Environment.NewLine +
                           " s.BVBfrRoundoff + s.RoundoffAmt as BillValue, " + Environment.NewLine +
                           " isnull(c.Name,'') as CustomerName," + Environment.NewLine +
                           " isnull(c.MobileNo,'') as MobileNo" + Environment.NewLine +
                           " from dbo.SMSalesHeader  a " + Environment.NewLine +
                           " join dbo.FHeader b on a.TransId = b.TransId " + Environment.NewLine +
                           " join dbo.FSecHeader s on b.TransId = s.TransId " + Environment.NewLine +
                           " join dbo.FCustomerMst c on a.CustomerId = c.CustomerId " + Environment.NewLine +
                           " where a.CustomerId IN(" + configData._headerData.GetIntTValue(UnHoldEnum.CustomerId.ToString()).ToString() + ") " + Environment.NewLine +
                           " and b.BranchId = " + branchId.ToString() + Environment.NewLine +
                           " and  dbo.GetTransMenuId(a.TransId) = " + Convert.ToInt32(MenuItemId.InventorySales).ToString() + Environment.NewLine +
                           " and a.TransId Not IN(Select LinkedId from dbo.FLinkedData)  and DATEDIFF(Day,  b.Date, GETDATE()) <= " + TalleTor.Constants.LoginUserSession._getGeneralSettingsData.ExchangeDays.ToString();

            return query;
        }

        /// <summary>
        /// Applies the same exchange filters as the customer-id search, but matches on customer
        /// name through LIKE.
        /// </summary>
        public string GetCustomerNameBaseEXVouchersGettingQuery(FTransFeaturesData configData, long branchId)
        {
            // No wildcards are added around the text. A plain name therefore matches only as a
            // whole value under the column's collation, while % or _ typed by the user act as
            // patterns; for example, Ra% lists every name starting with Ra. EscapeSqlValue doubles
            // quotes but leaves LIKE wildcards as they are.
            string query = " select dbo.VoucherSeriesNo(a.TransId) as VoucherNo, " + Environment.NewLine +
                           " CONVERT(VARCHAR(10), b.Date, 105) AS VoucherDate, " + Environment.NewLine +
                           " b.TransId as TransId, " + Environment.NewLine +
                           " s.BVBfrRoundoff + s.RoundoffAmt as BillValue, " + Environment.NewLine +
                           " isnull(c.Name,'') as CustomerName," + Environment.NewLine +
                           " isnull(c.MobileNo,'') as MobileNo" + Environment.NewLine +
                           " from dbo.SMSalesHeader  a " + Environment.NewLine +
                           " join dbo.FHeader b on a.TransId = b.TransId " + Environment.NewLine +
                           " join dbo.FSecHeader s on b.TransId = s.TransId " + Environment.NewLine +
                           " join dbo.FCustomerMst c on a.CustomerId = c.CustomerId " + Environment.NewLine +
                           " where c.Name like ('" + EscapeSqlValue(configData._headerData.GetStringTValue(UnHoldEnum.CustomerName.ToString())) + "')" + Environment.NewLine +
                           " and b.BranchId = " + branchId.ToString() + Environment.NewLine +
                           " and dbo.GetTransMenuId(a.TransId) = " + Convert.ToInt32(MenuItemId.InventorySales).ToString() + Environment.NewLine +
                           " and a.TransId Not IN(Select LinkedId from dbo.FLinkedData) and DATEDIFF(Day,  b.Date, GETDATE()) <= " + TalleTor.Constants.LoginUserSession._getGeneralSettingsData.ExchangeDays.ToString();
            return query;
        }

        /// <summary>
        /// Applies the same exchange search, keyed on the customer's mobile number through LIKE,
        /// with the same pattern rules as the name search.
        /// </summary>
        public string GetCustomerMobileNoBaseEXVouchersGettingQuery(FTransFeaturesData configData, long branchId)
        {
            // A customer whose MobileNo is NULL never matches, since LIKE against NULL is not
            // true. The isnull in the select list therefore matters only for display.
            string query = " select dbo.VoucherSeriesNo(a.TransId) as VoucherNo, " + Environment.NewLine +
                           " CONVERT(VARCHAR(10), b.Date, 105) AS VoucherDate, " + Environment.NewLine +
                           " b.TransId as TransId, " + Environment.NewLine +
                           " s.BVBfrRoundoff + s.RoundoffAmt as BillValue, " + Environment.NewLine +
                           " isnull(c.Name,'') as CustomerName," + Environment.NewLine +
                           " isnull(c.MobileNo,'') as MobileNo" + Environment.NewLine +
                           " from dbo.SMSalesHeader  a " + Environment.NewLine +
                           " join dbo.FHeader b on a.TransId = b.TransId " + Environment.NewLine +
                           " join dbo.FSecHeader s on b.TransId = s.TransId " + Environment.NewLine +
                           " join dbo.FCustomerMst c on a.CustomerId = c.CustomerId " + Environment.NewLine +
                           " where c.MobileNo like ('" + EscapeSqlValue(configData._headerData.GetStringTValue(UnHoldEnum.MobileNo.ToString())) + "') " + Environment.NewLine +
                           " and b.BranchId = " + branchId.ToString() + Environment.NewLine +
                           " and dbo.GetTransMenuId(a.TransId) = " + Convert.ToInt32(MenuItemId.InventorySales).ToString() + Environment.NewLine +
                           " and a.TransId Not IN(Select LinkedId from dbo.FLinkedData) and DATEDIFF(Day,  b.Date, GETDATE()) <= " + TalleTor.Constants.LoginUserSession._getGeneralSettingsData.ExchangeDays.ToString();
            return query;
        }

        /// <summary>
        /// Finds an exchangeable sale by bill number. The number is compared against
        /// dbo.VoucherSeriesNo(a.TransId), the same expression returned as VoucherNo, rather than
        /// against a stored column.
        /// </summary>
        public string GetBillNoBaseEXVouchersGettingQuery(FTransFeaturesData configData, long branchId)
        {
            // Unlike the customer searches, this starts from dbo.Voucher filtered on a.MenuItemId
            // and left-joins FCustomerMst. Sales with no customer master row therefore still
            // appear, with empty CustomerName and MobileNo.
            string query = " select dbo.VoucherSeriesNo(a.TransId) as VoucherNo," + Environment.NewLine +
                           " CONVERT(VARCHAR(10), b.Date, 105) AS VoucherDate, " + Environment.NewLine +
                           " b.TransId as TransId, " + Environment.NewLine +
                           " c.BVBfrRoundoff + c.RoundoffAmt as BillValue, " + Environment.NewLine +
                           " isnull(e.Name,'') as CustomerName, " + Environment.NewLine +
                           " isnull(e.MobileNo,'') as MobileNo " + Environment.NewLine +
                           " from dbo.Voucher a" + Environment.NewLine +
                           " join dbo.FHeader b on a.TransId = b.TransId" + Environment.NewLine +
                           " join dbo.FSecHeader c on b.TransId = c.TransId " + Environment.NewLine +
                           " join dbo.SMSalesHeader d on a.TransId = d.TransId " + Environment.NewLine +
                           " left join dbo.FCustomerMst e on d.CustomerId = e.CustomerId " + Environment.NewLine +
                           " Where a.MenuItemId = " + Convert.ToInt32(MenuItemId.InventorySales).ToString() + Environment.NewLine +
                           " and b.BranchId = " + branchId.ToString() + Environment.NewLine +
                           " and a.TransId Not IN(Select LinkedId from dbo.FLinkedData)" + Environment.NewLine +
                           " and dbo.VoucherSeriesNo(a.TransId) = '" + EscapeSqlValue(configData._headerData.GetStringTValue(UnHoldEnum.BillNo.ToString())) + " ' and DATEDIFF(Day,  b.Date, GETDATE()) <= " + TalleTor.Constants.LoginUserSession._getGeneralSettingsData.ExchangeDays.ToString();
            return query;
        }

        /// <summary>
        /// Finds exchangeable sales that contain a given barcode, by joining each sale's
        /// FStockLedger lines to FBarcodeMst.
        /// </summary>
        public string GetBarcodeBaseEXVouchersGettingQuery(FTransFeaturesData configData, long branchId)
        {
            // Every matching ledger line yields its own row, so a sale holding the barcode on two
            // lines appears twice. The barcode is compared by exact equality, not LIKE, and the
            // customer join is a left join as in the bill-number search.
            string query = " select dbo.VoucherSeriesNo(a.TransId) as VoucherNo," + Environment.NewLine +
                           " CONVERT(VARCHAR(10), b.Date, 105) AS VoucherDate, " + Environment.NewLine +
                           " b.TransId as TransId, " + Environment.NewLine +
                           " c.BVBfrRoundoff + c.RoundoffAmt as BillValue, " + Environment.NewLine +
                           " isnull(e.Name,'') as CustomerName, " + Environment.NewLine +
                           " isnull(e.MobileNo,'') as MobileNo " + Environment.NewLine +
                           " from dbo.Voucher a" + Environment.NewLine +
                           " join dbo.FHeader b on a.TransId = b.TransId" + Environment.NewLine +
                           " join dbo.FSecHeader c on b.TransId = c.TransId " + Environment.NewLine +
                           " join dbo.SMSalesHeader d on a.TransId = d.TransId " + Environment.NewLine +
                           " left join dbo.FCustomerMst e on d.CustomerId = e.CustomerId " + Environment.NewLine +
                           " join dbo.FStockLedger f on a.TransId = f.TransId " + Environment.NewLine +
                           " join dbo.FBarcodeMst g on f.BarcodeId = G.BarcodeId " + Environment.NewLine +
                           " Where a.MenuItemId = " + Convert.ToInt32(MenuItemId.InventorySales).ToString() + Environment.NewLine +
                           " and b.BranchId = " + branchId.ToString() + Environment.NewLine +
                           " and a.TransId Not IN(Select LinkedId from dbo.FLinkedData)" + Environment.NewLine +
                           " and G.Barcode = '" + EscapeSqlValue(configData._headerData.GetStringTValue(UnHoldEnum.Barcode.ToString())) + "' and DATEDIFF(Day, b.Date, GETDATE()) <= " + TalleTor.Constants.LoginUserSession._getGeneralSettingsData.ExchangeDays.ToString();
            return query;
        }

        /// <summary>
        /// Lists sales between the FromDate and ToDate header values, ordered by bill date.
        /// </summary>
        public string GetDateRangeBaseEXVouchersGettingQuery(FTransFeaturesData configData, long branchId)
        {
            // There is no ExchangeDays limit here, so how old a sale can be is bounded only by the
            // chosen dates. Both dates are written as yyyy-MM-dd literals, and BETWEEN includes
            // both ends. Branch, menu and link filters match the other exchange searches.
            string query = " select dbo.VoucherSeriesNo(a.TransId) as VoucherNo," + Environment.NewLine +
                           " CONVERT(VARCHAR(10), b.Date, 105) AS VoucherDate, " + Environment.NewLine +
                           " b.TransId as TransId, " + Environment.NewLine +
                           " c.BVBfrRoundoff + c.RoundoffAmt as BillValue, " + Environment.NewLine +
                           " isnull(e.Name,'') as CustomerName, " + Environment.NewLine +
                           " isnull(e.MobileNo,'') as MobileNo " + Environment.NewLine +
                           " from dbo.Voucher a " + Environment.NewLine +
                           " join dbo.FHeader b on a.TransId = b.TransId " + Environment.NewLine +
                           " join dbo.FSecHeader c on b.TransId = c.TransId " + Environment.NewLine +
                           " join dbo.SMSalesHeader d on a.TransId = d.TransId " + Environment.NewLine +
                           " left join dbo.FCustomerMst e on d.CustomerId = e.CustomerId " + Environment.NewLine +
                           " Where a.MenuItemId = " + Convert.ToInt32(MenuItemId.InventorySales).ToString() + Environment.NewLine +
                           " and a.TransId Not IN(Select LinkedId from dbo.FLinkedData) " + Environment.NewLine +
                           " and b.BranchId = " + branchId.ToString() + Environment.NewLine +
                           " and b.Date between '" + configData._headerData.GetDateTimeTValue(UnHoldEnum.FromDate.ToString()).ToString("yyyy-MM-dd") + " ' and '" + configData._headerData.GetDateTimeTValue(UnHoldEnum.ToDate.ToString()).ToString("yyyy-MM-dd") + "' order by b.Date";
            return query;
        }

        #endregion

        #region GetVoucherFromBarcodeCustomerIdBillNo For UnHold

        /// <summary>
        /// Lists held vouchers of the given menu in a date range. The condition string holds an
        /// optional user restriction, built the same way in all four held-voucher searches.
        /// </summary>
        public string GetDateRangeBaseUHVouchersGettingQuery(FTransFeaturesData configData, long branchId, int menuItemId)
        {
            // Stays empty unless the check below sets it, in which case no user filter is appended
            // to the query.
            string condition = string.Empty;

            // The user filter applies only when the session user id is not 1 and the AllUsers flag
            // is set. It then keeps vouchers whose UserId is mapped to this branch in
            // UserBranches. With the flag cleared, or for user id 1, vouchers of every user in the
            // branch are listed.
            if (TalleTor.Constants.LoginUserSession._userId != 1 && configData._headerData.GetBooleanTValue(SMUnHoldEnum.AllUsers.ToString()))
                condition = " and a.UserId IN(select UserId from dbo.UserBranches where BranchId = " + branchId.ToString() + ") ";

            // Returns only number, date and id, with no bill value or customer columns. The date
            // bounds are read with SMUnHoldEnum keys, not the UnHoldEnum keys used by the exchange
            // searches. There is no ORDER BY, so row order is left to the server.
            string query = " select dbo.VoucherSeriesNo(a.TransId) as VoucherNo," + Environment.NewLine +
                           " CONVERT(VARCHAR(10), b.Date, 105) AS VoucherDate, " + Environment.NewLine +
                           " b.TransId as TransId " + Environment.NewLine +
                           " from dbo.Voucher a" + Environment.NewLine +
                           " join dbo.FHeader b on a.TransId = b.TransId" + Environment.NewLine +
                           " Where a.MenuItemId = " + menuItemId.ToString() + Environment.NewLine +
                           " and a.TransId Not IN(Select LinkedId from dbo.FLinkedData)" + Environment.NewLine +
                           " and b.BranchId = " + branchId.ToString() + Environment.NewLine +
                           " and b.Date between '" + configData._headerData.GetDateTimeTValue(SMUnHoldEnum.FromDate.ToString()).ToString("yyyy-MM-dd") +
                           "' and '" + configData._headerData.GetDateTimeTValue(SMUnHoldEnum.ToDate.ToString()).ToString("yyyy-MM-dd") + "'" + condition;
            return query;
        }

        /// <summary>
        /// Looks up a held voucher of the given menu and branch by its bill number.
        /// </summary>
        public string GetBillNoBaseUHVouchersGettingQuery(FTransFeaturesData configData, long branchId, int menuItemId)
        {
            string condition = string.Empty;

            // Applies the same user restriction as the date-range search above.
            if (TalleTor.Constants.LoginUserSession._userId != 1 && configData._headerData.GetBooleanTValue(SMUnHoldEnum.AllUsers.ToString()))
                condition = " and a.UserId IN(select UserId from dbo.UserBranches where BranchId = " + branchId.ToString() + ") ";

            // Matches dbo.VoucherSeriesNo exactly and has no date window. A voucher listed as a
            // LinkedId is excluded even when its number matches.
            string query = " select dbo.VoucherSeriesNo(a.TransId) as VoucherNo," + Environment.NewLine +
                           " CONVERT(VARCHAR(10), b.Date, 105) AS VoucherDate, " + Environment.NewLine +
                           " b.TransId as TransId " + Environment.NewLine +
                           " from dbo.Voucher a" + Environment.NewLine +
                           " join dbo.FHeader b on a.TransId = b.TransId" + Environment.NewLine +
                           " Where a.MenuItemId = " + menuItemId.ToString() + Environment.NewLine +
                           " and b.BranchId = " + branchId.ToString() + Environment.NewLine +
                           " and a.TransId Not IN(Select LinkedId from dbo.FLinkedData)" + Environment.NewLine +
                           " and dbo.VoucherSeriesNo(a.TransId) = '" + EscapeSqlValue(configData._headerData.GetStringTValue(SMUnHoldEnum.BillNo.ToString())) + "'" + condition;
            return query;
        }

        /// <summary>
        /// Lists held vouchers for one customer id. The menu is checked through dbo.GetTransMenuId
        /// rather than through a.MenuItemId.
        /// </summary>
        public string GetCustomerIdBaseUHVouchersGettingQuery(FTransFeaturesData configData, long branchId, int menuItemId)
        {
            string condition = string.Empty;

            if (TalleTor.Constants.LoginUserSession._userId != 1 && configData._headerData.GetBooleanTValue(SMUnHoldEnum.AllUsers.ToString()))
                condition = " and a.UserId IN(select UserId from dbo.UserBranches where BranchId = " + branchId.ToString() + ") ";

            // The inner join to SMSalesHeader means held vouchers without a sales-header row are
            // not found by this search.
            string query = " select dbo.VoucherSeriesNo(a.TransId) as VoucherNo, " + Environment.NewLine +
                           " CONVERT(VARCHAR(10), b.Date, 105) AS VoucherDate, " + Environment.NewLine +
                           " b.TransId as TransId  " + Environment.NewLine +
                           " from dbo.Voucher a " + Environment.NewLine +
                           " join dbo.SMSalesHeader  c  on a.TransId = c.TransId " + Environment.NewLine +
                           " join dbo.FHeader b on a.TransId = b.TransId  " + Environment.NewLine +
                           " where CustomerId IN(" + configData._headerData.GetIntTValue(SMUnHoldEnum.CustomerId.ToString()).ToString() + ")  " + Environment.NewLine +
                           " and b.BranchId =  " + branchId.ToString() + Environment.NewLine +
                           " and  dbo.GetTransMenuId(a.TransId) = " + menuItemId.ToString() + Environment.NewLine +
                           " and a.TransId Not IN(Select LinkedId from dbo.FLinkedData) " + condition;
            return query;
        }

        /// <summary>
        /// Lists held vouchers whose customer name matches the LIKE text, with the same pattern
        /// rules as the exchange name search.
        /// </summary>
        public string GetCustomerNameBaseUHVouchersGettingQuery(FTransFeaturesData configData, long branchId, int menuItemId)
        {
            string condition = string.Empty;

            if (TalleTor.Constants.LoginUserSession._userId != 1 && configData._headerData.GetBooleanTValue(SMUnHoldEnum.AllUsers.ToString()))
                condition = " and a.UserId IN(select UserId from dbo.UserBranches where BranchId = " + branchId.ToString() + ") ";

            // Inner joins require both a sales-header row and a customer master row, so vouchers
            // missing either are not listed.
            string query = " Select dbo.VoucherSeriesNo(a.TransId) as VoucherNo, " + Environment.NewLine +
                           " CONVERT(VARCHAR(10), b.Date, 105) AS VoucherDate, " + Environment.NewLine +
                           " b.TransId as TransId " + Environment.NewLine +
                           " from dbo.Voucher a " + Environment.NewLine +
                           " join dbo.SMSalesHeader  d on a.TransId = d.TransId " + Environment.NewLine +
                           " join dbo.FHeader b on a.TransId = b.TransId " + Environment.NewLine +
                           " join dbo.FCustomerMst c on d.CustomerId = c.CustomerId " + Environment.NewLine +
                           " where c.Name like ('" + EscapeSqlValue(configData._headerData.GetStringTValue(SMUnHoldEnum.CustomerName.ToString())) + "') " + Environment.NewLine +
                           " and b.BranchId = " + branchId.ToString() + Environment.NewLine +
                           " and dbo.GetTransMenuId(a.TransId) = " + menuItemId.ToString() + Environment.NewLine +
                           " and a.TransId Not IN(Select LinkedId from dbo.FLinkedData) " + condition;
            return query;

        }

        #endregion

        #region StaticAndSplitableBarcodesValues

        /// <summary>
        /// Finds a product whose Code matches the value, restricted to IsSerialNoProduct 2. Unlike
        /// the scan queries, it has no TypeId or Inactive filter.
        /// </summary>
        public string GetStaticBarcodeProdcutIdQuery(string barcode)
        {
            // TOP(1) without ORDER BY returns one row from any set of matches, with no fixed
            // choice among them. LIKE lets % or _ in the value act as patterns.
            string query = " select top(1) a.MstId as ProductId, a.Code as Code from dbo.Mst a " +
                           " join dbo.MstBaseUnit b on a.MstId =b.MstId " +
                           " where Code like '" + EscapeSqlValue(barcode) + "' and IsSerialNoProduct = 2";
            return query;
        }

        /// <summary>
        /// Works the other way round from the code lookup: it returns the Code of a product id,
        /// under the same IsSerialNoProduct 2 filter.
        /// </summary>
        public string GetStaticBarcodeCodeQuery(long productId)
        {
            // The id is written inside quotes, so SQL Server compares it to MstId through implicit
            // conversion. ISNULL turns a missing Code into '' so the caller gets text rather than
            // NULL.
            string query = " select top(1) a.MstId as ProductId, ISNULL(a.Code,'') as Code from dbo.Mst a " +
                           " join dbo.MstBaseUnit b on a.MstId = b.MstId " +
                           " where a.MstId = '" + productId.ToString() + "' and IsSerialNoProduct = 2";
            return query;
        }

        #region SplitableBarcode directly Entered into salesInvoice line

        /// <summary>
        /// Builds the data for one line from a product entered by Code, limited to
        /// IsSerialNoProduct 4. The caller supplies the quantity, in place of the fixed 1 used
        /// elsewhere.
        /// </summary>
        public string GetSplitableBarcodebyCodeQuery(string barcode, decimal splitQty)
        {
            // splitQty is formatted with the invariant culture so the decimal separator is a dot:
            // 2.5 becomes "2.5 as Qty". Under a culture that uses a comma it would render "2,5 as
            // Qty", which the select list would read as two separate columns.
            string query = " select ISNULL(m.Code,'') as Code,ISNULL(rr.Name,'') as EAN,ISNULL(rr.Pin,'') as PLU,m.MstId as ProductId,rr.Address1 as ConsignmentNo," + splitQty.ToString(System.Globalization.CultureInfo.InvariantCulture) + " as Qty,rr.VAT as Rate, " + Environment.NewLine +
                            " 0 as BrandId,0 as CategoryId,0 as SubcategoryId,0 as TypeId,0 as ColourId,0 as SizeId,'' as PartNo,'' as StyleNo,'' as DesignNo,bu.IsSerialNoProduct as IsSerialNoProduct, " + Environment.NewLine +
                            " rr.RoomRent as PRate,rr.VAT as RSP,rr.ReservationDate as ExpiryDate,rr.VATRate as MRP,rr.Address2 as StyleNo,ISNULL(rr.Name,'') as Barcodes  " + Environment.NewLine +
                            " from dbo.Mst m  " + Environment.NewLine +
                            " JOIN dbo.MstBaseUnit bu ON m.MstId=bu.MstId  " + Environment.NewLine +
                            " Left Join dbo.RoomReservation rr on rr.BranchId=m.MstId  " + Environment.NewLine +
                            " Where m.TypeId=1119 and m.Inactive!=1 and bu.IsSerialNoProduct in (4) and m.Code = '" + EscapeSqlValue(barcode) + "'";
            return query;
        }

        #endregion

        #endregion

        #region Productgettingquery

        /// <summary>
        /// Loads a product by id when its IsSerialNoProduct is 2, 4 or 9, taking Rate from rr.VAT.
        /// The left join keeps products with no reservation row, and several reservation rows give
        /// several result rows.
        /// </summary>
        public string GetStatickOrSplitableProductGettingQuery(long productId)
        {
            string query = " select ISNULL(m.Code,'') as Code,ISNULL(rr.Name,'') as EAN,ISNULL(rr.Pin,'') as PLU,m.MstId as ProductId,rr.Address1 as ConsignmentNo, " + Environment.NewLine +
                           " 1 as Qty,rr.VAT as Rate,0 as BrandId,0 as CategoryId,0 as SubcategoryId,0 as TypeId,0 as ColourId,0 as SizeId,'' as PartNo,'' as StyleNo, " + Environment.NewLine +
                           " '' as DesignNo,bu.IsSerialNoProduct as IsSerialNoProduct,rr.RoomRent as PRate,rr.VAT as RSP,rr.ReservationDate as ExpiryDate,rr.VATRate as MRP, " + Environment.NewLine +
                           " rr.Address2 as StyleNo,ISNULL(rr.Name,'') as Barcodes " + Environment.NewLine +
                           " from dbo.Mst m " + Environment.NewLine +
                           " JOIN dbo.MstBaseUnit bu ON m.MstId=bu.MstId " + Environment.NewLine +
                           " Left Join dbo.RoomReservation rr on rr.BranchId=m.MstId " + Environment.NewLine +
                           " Where m.TypeId = 1119 and m.Inactive !=1 and bu.IsSerialNoProduct in (2,4,9) and m.MstId = " + productId.ToString();
            return query;
        }

        /// <summary>
        /// Matches the query above except that IsSerialNoProduct 4 is left out. A product of that
        /// kind returns an empty result here, while the combined query returns it.
        /// </summary>
        public string GetStatickProductGettingQuery(long productId)
        {
            string query = " select ISNULL(m.Code,'') as Code,ISNULL(rr.Name,'') as EAN,ISNULL(rr.Pin,'') as PLU,m.MstId as ProductId,rr.Address1 as ConsignmentNo, " + Environment.NewLine +
                            " 1 as Qty,rr.VAT as Rate,0 as BrandId,0 as CategoryId,0 as SubcategoryId,0 as TypeId,0 as ColourId,0 as SizeId,'' as PartNo,'' as StyleNo, " + Environment.NewLine +
                            " '' as DesignNo,bu.IsSerialNoProduct as IsSerialNoProduct,rr.RoomRent as PRate,rr.VAT as RSP,rr.ReservationDate as ExpiryDate,rr.VATRate as MRP, " + Environment.NewLine +
                            " rr.Address2 as StyleNo,ISNULL(rr.Name,'') as Barcodes " + Environment.NewLine +
                            " from dbo.Mst m " + Environment.NewLine +
                            " JOIN dbo.MstBaseUnit bu ON m.MstId=bu.MstId " + Environment.NewLine +
                            " Left Join dbo.RoomReservation rr on rr.BranchId=m.MstId " + Environment.NewLine +
                            " Where m.TypeId = 1119 and m.Inactive !=1 and bu.IsSerialNoProduct in (2,9) and m.MstId = " + productId.ToString();
            return query;
        }

        #endregion

        #endregion
    }
}
