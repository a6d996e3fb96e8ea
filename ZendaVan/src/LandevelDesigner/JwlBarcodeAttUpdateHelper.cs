/*
 * Builds SQL statement strings that write price and attribute data for a barcode. For prices, it
 * checks the barcode and effective date against FBRates with
 * ReportListHelper.ValidateBarcodeWithDate. A result of "0" sends every value to
 * LandevelQueryHelper.PrepareFBRatesQuery. Any other result builds a column-to-value dictionary
 * for PrepareUpdateQuery. Attribute changes always take the dictionary path against FBAttributes
 * and are filtered by barcode alone.
 */
using System.Collections.Generic;
using GarlaRex.UserReports;
using ZendaVan.BriroRen.Helpers;
using ZendaVan.BriroRen.TransHelper;

namespace ZendaVan.LandevelDesigner
{
    public struct JwlBarcodeAttUpdateHelper
    {
        /// <summary>
        /// The helper that turns a column dictionary and a WHERE clause into an update statement,
        /// and that formats string values for posting.
        /// </summary>
        PrepareQueryHelper _pqh;
        public string FBRatesUpdationProcess(string barcodeId, string efd, decimal mrp, decimal rsp, decimal rspDiscRate, decimal rspDisc, decimal prate, decimal pDiscRate, decimal pDisc, decimal pDiscPerQty, decimal pCost)
        {
            ReportListHelper reportHelper = new ReportListHelper();
            // The result is compared as the text "0", so any other reply, including an empty
            // string, selects the update path.
            return reportHelper.ValidateBarcodeWithDate(barcodeId.ToString(), efd, FTables.FBRates.ToString()).Equals("0")
                ? new LandevelQueryHelper().PrepareFBRatesQuery(barcodeId, efd, mrp, rsp, rspDiscRate, rspDisc, prate, pDiscRate, pDisc, pDiscPerQty, pCost)
                : RatesUpdationQuery(mrp, rsp, rspDiscRate, barcodeId.ToString(), efd, rspDisc, prate, pDiscRate, pDisc, pDiscPerQty, pCost);
        }
        private string RatesUpdationQuery(decimal mrp, decimal rsp, decimal rspDiscRate, string barcodeId, string efd, decimal rspDisc, decimal prate, decimal pDiscRate, decimal pDisc, decimal pDiscPerQty, decimal pCost)
        {
            Dictionary<string, object> jsonObject = new Dictionary<string, object>();
            jsonObject.Add(FTableColumns.MRP.ToString(), mrp);
            jsonObject.Add(FTableColumns.RSP.ToString(), rsp);
            jsonObject.Add(FTableColumns.RSPDiscRate.ToString(), rspDiscRate);
            jsonObject.Add(FTableColumns.RSPDisc.ToString(), rspDisc);
            // The first four rate columns are always written, even when zero. Each purchase figure
            // is added only when it is above zero, so prate = 0 leaves PRate out of the
            // dictionary.
            if (prate > 0) jsonObject.Add(FTableColumns.PRate.ToString(), prate);
            if (pDiscRate > 0) jsonObject.Add(FTableColumns.PDiscRate.ToString(), pDiscRate);
            if (pDisc > 0) jsonObject.Add(FTableColumns.PDisc.ToString(), pDisc);
            if (pDiscPerQty > 0) jsonObject.Add(FTableColumns.PDiscPerQty.ToString(), pDiscPerQty);
            if (pCost > 0) jsonObject.Add(FTableColumns.PCost.ToString(), pCost);

            // Quotes are doubled before the values are placed in the literal, so O'1 becomes
            // 'O''1'. A null barcodeId or efd becomes an empty literal.
            return _pqh.PrepareUpdateQuery(FTables.FBRates.ToString(), jsonObject, " Where BarcodeId ='" + barcodeId?.Replace("'", "''") + "' and EFD = '" + efd?.Replace("'", "''") + "'");
        }
        public string FBAttributiesUpdationProcess(string barcodeId, long brandId, long categoryId, long subCategoryId, long colourId, long sizeId, long typeId, string partNo, string styleNo, string designNo)
        {
            return AttributiesUpdationQuery(barcodeId, brandId, categoryId, subCategoryId, colourId, sizeId, typeId, partNo, styleNo, designNo);
        }
        private string AttributiesUpdationQuery(string barcodeId, long brandId, long categoryId, long subCategoryId, long colourId, long sizeId, long typeId, string partNo, string styleNo, string designNo)
        {
            Dictionary<string, object> jsonObject = new Dictionary<string, object>();
            // Ids of zero or below and null or empty text are skipped. If every argument is
            // skipped, PrepareUpdateQuery receives an empty dictionary.
            if (brandId > 0) jsonObject.Add(FTableColumns.BrandId.ToString(), brandId);
            if (categoryId > 0) jsonObject.Add(FTableColumns.CategoryId.ToString(), categoryId);
            if (subCategoryId > 0) jsonObject.Add(FTableColumns.SubCategoryId.ToString(), subCategoryId);
            if (colourId > 0) jsonObject.Add(FTableColumns.ColourId.ToString(), colourId);
            if (sizeId > 0) jsonObject.Add(FTableColumns.SizeId.ToString(), sizeId);
            if (typeId > 0) jsonObject.Add(FTableColumns.TypeId.ToString(), typeId);
            if (!string.IsNullOrEmpty(partNo)) jsonObject.Add(FTableColumns.PartNo.ToString(), _pqh.GetStringValueForPosting(partNo));
            if (!string.IsNullOrEmpty(styleNo)) jsonObject.Add(FTableColumns.StyleNo.ToString(), _pqh.GetStringValueForPosting(styleNo));
            if (!string.IsNullOrEmpty(designNo)) jsonObject.Add(FTableColumns.DesignNo.ToString(), _pqh.GetStringValueForPosting(designNo));

            // Only BarcodeId filters this update, unlike rates, which are also matched on EFD.
            return _pqh.PrepareUpdateQuery(FTables.FBAttributes.ToString(), jsonObject, " Where BarcodeId ='" + barcodeId?.Replace("'", "''") + "'");
        }
    }
}
