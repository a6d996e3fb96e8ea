/*
 * Builds SQL text strings for one barcode's rates, attributes, token and WSP rows, and returns
 * them without running them. For the date-keyed tables, a lookup through ReportListHelper picks
 * between an insert path and an update path that matches on barcode and effective date. Each path
 * collects column names and values in a dictionary, and the query helper held in the struct turns
 * that dictionary into the statement. WHERE clauses are built by string concatenation, with values
 * passed through ToSqlLiteral.
 */
using GarlaRex.UserReports;
using ZendaVan.BriroRen.Helpers;
using ZendaVan.BriroRen.TransHelper;
using System.Collections.Generic;

namespace ZendaVan.LandevelDesigner
{
    public struct CYRARELBarcodeAttUpdateHelper
    {
        /// <summary>
        /// Shared query builder used by every private query method and by the token and WSP insert
        /// paths.
        /// </summary>
        private PrepareQueryHelper _pqh;

        /// <summary>
        /// Doubles each single quote so the value can sit inside a quoted SQL literal, e.g. O'Neil
        /// becomes O''Neil. Null becomes an empty string, so a null barcode gives BarcodeId =''.
        /// </summary>
        private static string ToSqlLiteral(string value)
        {
            return value == null ? string.Empty : value.Replace("'", "''");
        }

        #region FBRates Updations

        public string FBRatesUpdationProcess(string barcodeId, string efd, decimal mrp, decimal rsp,
            decimal rspDiscRate, decimal rspDisc, decimal prate, decimal pDiscRate, decimal pDisc, decimal pDiscPerQty, decimal pCost)
        {
            var reportL = new ReportListHelper();
            // A lookup result of "0" sends the call to LandevelQueryHelper to build the statement.
            // Any other result leads to an UPDATE of the existing barcode and date row.
            if (reportL.ValidateBarcodeWithDate(barcodeId.ToString(), efd, FTables.FBRates.ToString()).Equals("0"))
            {
                var pqh = new LandevelQueryHelper();
                return pqh.PrepareFBRatesQuery(barcodeId, efd, mrp, rsp, rspDiscRate, rspDisc, prate, pDiscRate, pDisc, pDiscPerQty, pCost);
            }

            return RatesUpdationQuery(mrp, rsp, rspDiscRate, barcodeId.ToString(), efd, rspDisc, prate, pDiscRate, pDisc, pDiscPerQty, pCost);
        }

        private string RatesUpdationQuery(decimal mrp, decimal rsp, decimal rspDiscRate, string barcodeId,
            string efd, decimal rspDisc, decimal prate, decimal pDiscRate, decimal pDisc, decimal pDiscPerQty, decimal pCost)
        {
            var dctnry = new Dictionary<string, object>();
            dctnry.Add(FTableColumns.MRP.ToString(), mrp);
            dctnry.Add(FTableColumns.RSP.ToString(), rsp);
            dctnry.Add(FTableColumns.RSPDiscRate.ToString(), rspDiscRate);
            dctnry.Add(FTableColumns.RSPDisc.ToString(), rspDisc);
            // The four sale-side values are always written. Purchase-side values are only added
            // when positive, so zero or negative amounts leave those columns out of the update.
            // For example, prate 0 with pCost 12.5 sets PCost but not PRate.
            if (prate > 0) dctnry.Add(FTableColumns.PRate.ToString(), prate);
            if (pDiscRate > 0) dctnry.Add(FTableColumns.PDiscRate.ToString(), pDiscRate);
            if (pDisc > 0) dctnry.Add(FTableColumns.PDisc.ToString(), pDisc);
            if (pDiscPerQty > 0) dctnry.Add(FTableColumns.PDiscPerQty.ToString(), pDiscPerQty);
            if (pCost > 0) dctnry.Add(FTableColumns.PCost.ToString(), pCost);

            // The row is matched on both BarcodeId and EFD, so only the entry for that effective
            // date changes.
            return _pqh.PrepareUpdateQuery(FTables.FBRates.ToString(), dctnry, " Where BarcodeId ='" + ToSqlLiteral(barcodeId) + "' and EFD = '" + ToSqlLiteral(efd) + "'");
        }

        #endregion FBRates Updations

        #region FBAttributies Updations

        public string FBAttributiesUpdationProcess(string barcodeId, long brandId, long categoryId, long subCategoryId,
           long colourId, long sizeId, long typeId, string partNo, string styleNo, string designNo)
        {
            return AttributiesUpdationQuery(barcodeId, brandId, categoryId, subCategoryId, colourId, sizeId, typeId, partNo, styleNo, designNo);
        }

        /// <summary>
        /// A zero or negative id and a null or empty text field each leave their column out of the
        /// update. This lets callers change only some attributes.
        /// </summary>
        private string AttributiesUpdationQuery(string barcodeId, long brandId, long categoryId, long subCategoryId,
            long colourId, long sizeId, long typeId, string partNo, string styleNo, string designNo)
        {
            var dctnry = new Dictionary<string, object>();
            if (brandId > 0) dctnry.Add(FTableColumns.BrandId.ToString(), brandId);
            if (categoryId > 0) dctnry.Add(FTableColumns.CategoryId.ToString(), categoryId);
            if (subCategoryId > 0) dctnry.Add(FTableColumns.SubCategoryId.ToString(), subCategoryId);
            if (colourId > 0) dctnry.Add(FTableColumns.ColourId.ToString(), colourId);
            if (sizeId > 0) dctnry.Add(FTableColumns.SizeId.ToString(), sizeId);
            if (typeId > 0) dctnry.Add(FTableColumns.TypeId.ToString(), typeId);
            // Text values pass through GetStringValueForPosting before being stored as column
            // values, unlike the WHERE values, which go through ToSqlLiteral.
            if (!string.IsNullOrEmpty(partNo)) dctnry.Add(FTableColumns.PartNo.ToString(), _pqh.GetStringValueForPosting(partNo));
            if (!string.IsNullOrEmpty(styleNo)) dctnry.Add(FTableColumns.StyleNo.ToString(), _pqh.GetStringValueForPosting(styleNo));
            if (!string.IsNullOrEmpty(designNo)) dctnry.Add(FTableColumns.DesignNo.ToString(), _pqh.GetStringValueForPosting(designNo));

            // Attributes are matched on BarcodeId alone, with no date, so every row for that
            // barcode is affected.
            return _pqh.PrepareUpdateQuery(FTables.FBAttributes.ToString(), dctnry, " Where BarcodeId ='" + ToSqlLiteral(barcodeId) + "'");
        }

        #endregion FBAttributies Updations

        #region FTFBToken Updations

        public string FBTokenUpdationProcess(string barcodeId, string efd, decimal tokenAmt, decimal tokenRate)
        {
            var reportL = new ReportListHelper();
            // The same lookup as the rates path, against the FBToken table. A result of "0" builds
            // an INSERT of a new row, and anything else updates the existing one.
            if (reportL.ValidateBarcodeWithDate(barcodeId.ToString(), efd, FTables.FBToken.ToString()).Equals("0"))
            {
                var dctnry = new Dictionary<string, object>();
                dctnry.Add(FTableColumns.BarcodeId.ToString(), _pqh.GetStringValueForPosting(barcodeId));
                dctnry.Add(FTableColumns.EFD.ToString(), _pqh.GetStringValueForPosting(efd));
                // Token amount and rate are always written, including zero.
                dctnry.Add(FTableColumns.TokenAmt.ToString(), tokenAmt);
                dctnry.Add(FTableColumns.TokenRate.ToString(), tokenRate);
                return _pqh.PrepareInsertQuery(FTables.FBToken.ToString(), dctnry);
            }

            // The update only changes the two token columns. Barcode and date serve purely as the
            // match key.
            return TokenUpdationQuery(tokenAmt, tokenRate, barcodeId.ToString(), efd);
        }

        private string TokenUpdationQuery(decimal tokenAmt, decimal tokenRate, string barcodeId, string efd)
        {
            var dctnry = new Dictionary<string, object>();
            dctnry.Add(FTableColumns.TokenAmt.ToString(), tokenAmt);
            dctnry.Add(FTableColumns.TokenRate.ToString(), tokenRate);

            return _pqh.PrepareUpdateQuery(FTables.FBToken.ToString(), dctnry, " Where BarcodeId ='" + ToSqlLiteral(barcodeId) + "' and EFD = '" + ToSqlLiteral(efd) + "'");
        }

        #endregion FTFBToken Updations

        #region FTFBWSP Updations

        public string FBWSPUpdationProcess(string barcodeId, string efd, decimal wsp)
        {
            var reportL = new ReportListHelper();
            // The same insert-or-update choice as the token path, against the FBWSP table.
            if (reportL.ValidateBarcodeWithDate(barcodeId.ToString(), efd, FTables.FBWSP.ToString()).Equals("0"))
            {
                var dctnry = new Dictionary<string, object>();
                dctnry.Add(FTableColumns.BarcodeId.ToString(), _pqh.GetStringValueForPosting(barcodeId));
                dctnry.Add(FTableColumns.EFD.ToString(), _pqh.GetStringValueForPosting(efd));
                dctnry.Add(FTableColumns.WSP.ToString(), wsp);
                return _pqh.PrepareInsertQuery(FTables.FBWSP.ToString(), dctnry);
            }

            return WSPUpdationQuery(wsp, barcodeId.ToString(), efd);
        }

        private string WSPUpdationQuery(decimal wsp, string barcodeId, string efd)
        {
            var dctnry = new Dictionary<string, object>();
            dctnry.Add(FTableColumns.WSP.ToString(), wsp);

            // Only WSP is set, and it is written even when zero. The row is matched on barcode and
            // effective date.
            return _pqh.PrepareUpdateQuery(FTables.FBWSP.ToString(), dctnry, " Where BarcodeId ='" + ToSqlLiteral(barcodeId) + "' and EFD = '" + ToSqlLiteral(efd) + "'");
        }

        #endregion FTFBWSP Updations
    }
}
