/*
 * Builds SELECT statements that call database functions with numeric transaction identifiers and
 * runs each one through a new GetDataBaseResultHelper. Scalar functions are selected as a single
 * value and returned as the helper's string result. Table-valued functions are selected with
 * select * and returned as a DataTable. The struct holds no state, so its methods can be called in
 * any order on a default instance.
 */
using TalleTor.Helpers;
using System.Linq;

namespace ZendaVan.BriroRen.TransHelper
{
    public struct GetBarcodesInfo
    {
        /// <summary>
        /// Every argument is numeric, so each ToString yields a bare number spliced unquoted into
        /// the argument list; for example transId 5, rno 1, crNo 2, tabId 3 and pendingId 0 produce
        /// select dbo.FBarcodesString(5, 1 , 2, 3, 0).
        /// </summary>
        public string GetFBarcodesString(long transId, int rno, int crNo, int tabId, long pendingId)
        {
            string query = " select  dbo.FBarcodesString(" + transId.ToString() + ", " + rno.ToString() + " , " + crNo.ToString() + ", " + tabId.ToString() + ", " + pendingId.ToString() + ")";
            return new GetDataBaseResultHelper().GetResultFromDB(query);
        }

        public string GetFBarcodeIdsString(long transId, int rno, int crNo, int tabId, long pendingId)
        {
            string query = " select  dbo.FBarcodeIdsString(" + transId.ToString() + ", " + rno.ToString() + " , " + crNo.ToString() + ", " + tabId.ToString() + ", " + pendingId.ToString() + ")";
            return new GetDataBaseResultHelper().GetResultFromDB(query);
        }
        /// <summary>
        /// Uses the same five-argument list as the string variants, but the function is read as a
        /// table, so the returned DataTable holds every column the function returns.
        /// </summary>
        public System.Data.DataTable GetDALDEFENBarcodes(long transId, int rno, int crNo, int tabId, long pendingId)
        {
            string query = " select * from dbo.DALDEFENBarcodes(" + transId.ToString() + ", " + rno.ToString() + " , " + crNo.ToString() + ", " + tabId.ToString() + ", " + pendingId.ToString() + ")";
            return new GetDataBaseResultHelper().GetDataTableByQuery(query);
        }

        /// <summary>
        /// Adds binId as a sixth argument after pendingId; the two hold variants below use the same
        /// six-argument order.
        /// </summary>
        public System.Data.DataTable GetCYRARELBarcodes(long transId, int rno, int crNo, int tabId, long pendingId,long binId)
        {
            string query = " select * from dbo.CYRARELBarcodes(" + transId.ToString() + ", " + rno.ToString() + " , " + crNo.ToString() + ", " + tabId.ToString() + ", " + pendingId.ToString() + ", " + binId.ToString() + ")";
            return new GetDataBaseResultHelper().GetDataTableByQuery(query);
        }
        public System.Data.DataTable GetCYRARELHoldBarcodes(long transId, int rno, int crNo, int tabId, long pendingId, long binId)
        {
            string query = " select * from dbo.CYRARELHoldBarcodes(" + transId.ToString() + ", " + rno.ToString() + " , " + crNo.ToString() + ", " + tabId.ToString() + ", " + pendingId.ToString() + ", " + binId.ToString() + ")";
            return new GetDataBaseResultHelper().GetDataTableByQuery(query);
        }
        public System.Data.DataTable GetSMHoldBarcodes(long transId, int rno, int crNo, int tabId, long pendingId, long binId)
        {
            string query = " select * from dbo.SMHoldBarcodes(" + transId.ToString() + ", " + rno.ToString() + " , " + crNo.ToString() + ", " + tabId.ToString() + ", " + pendingId.ToString() + ", " + binId.ToString() + ")";
            return new GetDataBaseResultHelper().GetDataTableByQuery(query);
        }

        /// <summary>
        /// This group passes only transId, rno and tabId, with no crNo or pendingId; the composite
        /// variants insert refRno between transId and rno.
        /// </summary>
        public string GetBarcodesString(long transId, int rno, int tabId)
        {
            string query = " select  dbo.GetBarcodesString(" + transId.ToString() + ", " + rno.ToString() + ", " + tabId.ToString() + ")";
            return new GetDataBaseResultHelper().GetResultFromDB(query);
        }

        public string GetCompositBarcodesString(long transId, int refRno, int rno, int tabId)
        {
            string query = " select dbo.GetCompositeBarcodesString(" + transId.ToString() + "," + refRno.ToString() + "," + rno.ToString() + ", " + tabId.ToString() + ")";
            return new GetDataBaseResultHelper().GetResultFromDB(query);
        }
        public string GetCompositBarcodesIdsString(long transId, int refRno, int rno, int tabId)
        {
            string query = " select dbo.GetCompositeBarcodeIdsString(" + transId.ToString() + "," + refRno.ToString() + "," + rno.ToString() + ", " + tabId.ToString() + ")";
            return new GetDataBaseResultHelper().GetResultFromDB(query);
        }
        public string GetBarcodeIdsString(long transId, int rno, int tabId)
        {
            string query = " select  dbo.GetBarcodeIdsString(" + transId.ToString() + ", " + rno.ToString() + ", " + tabId.ToString() + ")";
            return new GetDataBaseResultHelper().GetResultFromDB(query);
        }

    }

}
