/*
 * Builds SQL text for the barcode tables FBRates, FBAttributes and FBWSP; the methods return the
 * text and do not run it. For rates and WSP, the public method first calls
 * ReportListHelper.ValidateBarcodeWithDate with the barcode, date and table name. A result of "0"
 * sends it down a separate branch: PrepareFBRatesQuery for rates, an insert for WSP. Any other
 * result gives an UPDATE keyed on BarcodeId and EFD. Attributes always produce an UPDATE keyed on
 * BarcodeId. Each query is built by the _pqh helper from a column-to-value dictionary, and values
 * spliced into WHERE clauses pass through EscapeSql.
 */
using GarlaRex.UserReports;
using TalleTor.Constants;
using TalleTor.DataModel;
using TalleTor.FusilEnums;
using ZendaVan.BriroRen;
using ZendaVan.BriroRen.Helpers;
using System.Collections.Generic;
using System.Windows;
namespace ZendaVan.FusilDesigner
{
    /// <summary>
    ///  Prepares Update/Insert queries for barcode tables
    ///  Usage like FBWSP/FBRates/FBAttributes
    /// </summary>
    public struct SMBarcodeAttUpdateHelper
    {
        #region Members
        /// <summary>
        /// Query builder shared by every private method and by the WSP insert path. It produces the
        /// update and insert text and wraps string values for posting.
        /// </summary>
        private PrepareQueryHelper _pqh;
        #endregion

        #region Public Methods

        #region FBRates
        public string FBRatesUpdationProcess(string barcodeId, string efd, decimal mrp, decimal rsp, decimal rspDiscRate, decimal  rspDisc, decimal prate, decimal pDiscRate, decimal pDisc, decimal pDiscPerQty, decimal pCost)
        {
            ReportListHelper rlh = new ReportListHelper();
            // The check compares the returned string to "0" exactly, so any other text, including
            // other numbers or an empty string, takes the update branch.
            if (rlh.ValidateBarcodeWithDate(barcodeId.ToString(), efd,FTables.FBRates.ToString()).Equals("0"))
            {
                FusilQueryHelper fqh = new FusilQueryHelper();
                // All values are forwarded unchanged to FusilQueryHelper, which builds the query
                // for this branch.
                return fqh.PrepareFBRatesQuery(barcodeId, efd, mrp, rsp,  rspDiscRate,  rspDisc, prate,  pDiscRate,  pDisc,  pDiscPerQty,  pCost);
            }
            else
            {
                return RatesUpdationQuery(mrp, rsp, rspDiscRate, barcodeId.ToString(), efd, rspDisc, prate, pDiscRate, pDisc, pDiscPerQty, pCost);
            }
        }
        /// <summary>
        /// MRP, RSP, RSPDiscRate and RSPDisc are always posted, even when zero. The purchase-side
        /// values are posted only when above zero. Example: prate 0, pDiscRate 0, pDisc 0,
        /// pDiscPerQty 0 and pCost 120 give a dictionary of five entries: MRP, RSP, RSPDiscRate,
        /// RSPDisc and PCost.
        /// </summary>
        private string RatesUpdationQuery(decimal mrp, decimal rsp, decimal rspDiscRate, string barcodeId, string efd, decimal rspDisc, decimal prate, decimal pDiscRate, decimal pDisc, decimal pDiscPerQty, decimal pCost)
        {
            Dictionary<string, object> posting = new Dictionary<string, object>();
            posting.Add(FTableColumns.MRP.ToString(), mrp);
            posting.Add(FTableColumns.RSP.ToString(), rsp);
            posting.Add(FTableColumns.RSPDiscRate.ToString(), rspDiscRate);
            posting.Add(FTableColumns.RSPDisc.ToString(), rspDisc);
            // A zero or negative purchase value is left out of the update rather than written, so
            // it cannot clear the stored column.
            if (prate > 0)
                posting.Add(FTableColumns.PRate.ToString(), prate);
            if (pDiscRate > 0)
                posting.Add(FTableColumns.PDiscRate.ToString(), pDiscRate);
            if (pDisc > 0)
                posting.Add(FTableColumns.PDisc.ToString(), pDisc);
            if (pDiscPerQty > 0)
                posting.Add(FTableColumns.PDiscPerQty.ToString(), pDiscPerQty);            
            if (pCost > 0)
                posting.Add(FTableColumns.PCost.ToString(), pCost);
            // The WHERE clause is built by string concatenation with both values passed through
            // EscapeSql. For example, barcode AB'1 becomes 'AB''1' inside the clause.
            return _pqh.PrepareUpdateQuery(FTables.FBRates.ToString(), posting, " Where BarcodeId ='" + EscapeSql(barcodeId) + "' and EFD = '" + EscapeSql(efd) + "'");
        }
        #endregion

        #region FBAttributes
        public string FBAttributiesUpdationProcess(string barcodeId, long brandId, long categoryId, long subCategoryId, long colourId,long sizeId,long typeId,string partNo,string styleNo,string designNo)
        {
            // Forwards straight to the private builder; unlike rates and WSP, there is no date
            // check and no insert path.
            return AttributiesUpdationQuery(barcodeId,brandId, categoryId, subCategoryId, colourId, sizeId, typeId, partNo, styleNo, designNo);
        }
        private string AttributiesUpdationQuery(string barcodeId, long brandId, long categoryId, long subCategoryId, long colourId, long sizeId, long typeId, string partNo, string styleNo, string designNo)
        {
            // Ids of zero or less and null or empty texts are skipped. If every id is zero or less
            // and every text is empty, the dictionary handed to PrepareUpdateQuery is empty.
            Dictionary<string, object> posting = new Dictionary<string, object>();
            if (brandId > 0)
                posting.Add(FTableColumns.BrandId.ToString(), brandId);
            if (categoryId > 0)
                posting.Add(FTableColumns.CategoryId.ToString(), categoryId);
            if (subCategoryId > 0)
                posting.Add(FTableColumns.SubCategoryId.ToString(), subCategoryId);
            if (colourId > 0)
                posting.Add(FTableColumns.ColourId.ToString(), colourId);
            if (sizeId > 0)
                posting.Add(FTableColumns.SizeId.ToString(), sizeId);
            if (typeId > 0)
                posting.Add(FTableColumns.TypeId.ToString(), typeId);
            // Text attributes are wrapped by GetStringValueForPosting before posting, while the
            // ids are posted as plain long values.
            if (!string.IsNullOrEmpty(partNo))
                posting.Add(FTableColumns.PartNo.ToString(), _pqh.GetStringValueForPosting(partNo));
            if (!string.IsNullOrEmpty(styleNo))
                posting.Add(FTableColumns.StyleNo.ToString(), _pqh.GetStringValueForPosting(styleNo));
            if (!string.IsNullOrEmpty(designNo))
                posting.Add(FTableColumns.DesignNo.ToString(), _pqh.GetStringValueForPosting(designNo));
            return _pqh.PrepareUpdateQuery(FTables.FBAttributes.ToString(), posting, " Where BarcodeId ='" + EscapeSql(barcodeId) + "'");
        }
        #endregion

        #region FBWSP
        public string FBWSPUpdationProcess(string barcodeId, string efd, decimal wsp)
        {
            ReportListHelper rlh = new ReportListHelper();
            // Same "0" comparison as the rates path, checked against the FBWSP table.
            if (rlh.ValidateBarcodeWithDate(barcodeId.ToString(), efd, FTables.FBWSP.ToString()).Equals("0"))
            {
                // The new row carries BarcodeId as given, EFD wrapped by GetStringValueForPosting,
                // and WSP.
                Dictionary<string, object> posting = new Dictionary<string, object>();
                posting.Add(FTableColumns.BarcodeId.ToString(), barcodeId);
                posting.Add(FTableColumns.EFD.ToString(), _pqh.GetStringValueForPosting(efd));
                posting.Add(FTableColumns.WSP.ToString(), wsp);
                return _pqh.PrepareInsertQuery(FTables.FBWSP.ToString(), posting);
            }
            else
                return WSPUpdationQuery(wsp, barcodeId.ToString(), efd);
        }
        /// <summary>
        /// Updates WSP alone on the row matching both BarcodeId and EFD, with both values escaped.
        /// </summary>
        private string WSPUpdationQuery(decimal wsp, string barcodeId, string efd)
        {
            Dictionary<string, object> posting = new Dictionary<string, object>();
            posting.Add(FTableColumns.WSP.ToString(), wsp);
            return _pqh.PrepareUpdateQuery(FTables.FBWSP.ToString(), posting, " Where BarcodeId ='" + EscapeSql(barcodeId) + "' and EFD = '" + EscapeSql(efd) + "'");
        }
        #endregion
        #endregion

        /// <summary>
        /// Doubles each single quote so the value stays within the quoted literal it is placed in;
        /// for example, O'Neil becomes O''Neil. A null input is returned as null.
        /// </summary>
        private static string EscapeSql(string value)
        {
            return value == null ? value : value.Replace("'", "''");
        }
    }
}
