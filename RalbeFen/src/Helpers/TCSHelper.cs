using System;
using System.Collections.ObjectModel;
using System.Data;
using TalleTor.Helpers;
using TalleTor.DataModel;

namespace RalbeFen.Helpers
{
    /// <summary>
    /// The TCS settings that the TCS configuration screen saves (dbo.TCSHeader and dbo.TCSBody),
    /// read for a transaction.
    /// </summary>
    public class TCSHelper
    {
        /// <summary>
        /// Fills the header with the saved turnover settings and the body with the saved rates, in
        /// row order. transType names the transaction the settings are read for (the same settings
        /// serve sales and purchase).
        /// </summary>
        public void GetTCSHeaderandBodyData(TCSData headerData, ObservableCollection<TCSBodyData> bodyDataSource, string transType)
        {
            GetDataBaseResultHelper dbh = new GetDataBaseResultHelper();
            DataTable header = dbh.GetDataTableByQuery("select * from dbo.TCSHeader");
            if (header != null && header.Rows.Count > 0)
            {
                DataRow row = header.Rows[0];
                headerData.LastYearTurnover = Convert.ToDecimal(row["LastYearTurnover"]);
                headerData.PartyTurnoverLimit = Convert.ToDecimal(row["PartyTurnoverLimit"]);
                headerData.EnableBranchWise = Convert.ToInt32(row["EnableBranchWise"]);
                headerData.CalculateTCSOnReceipts = Convert.ToInt32(row["CalcTCSOnReceipts"]);
            }
            bodyDataSource.Clear();
            DataTable body = dbh.GetDataTableByQuery("select * from dbo.TCSBody order by RNo");
            if (body != null)
            {
                foreach (DataRow row in body.Rows)
                {
                    bodyDataSource.Add(new TCSBodyData
                    {
                        EffectiveFrom = Convert.ToDateTime(row["EffectiveFrom"]),
                        WithoutPANorAadhaar = Convert.ToDecimal(row["WithoutPANorAadhaar"]),
                        WithPANorAadhaar = Convert.ToDecimal(row["WithPANorAadhaar"])
                    });
                }
            }
        }
    }
}
