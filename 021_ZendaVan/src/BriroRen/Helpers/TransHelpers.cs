using GarlaRex;
using GarlaRex.Helpers;
using TalleTor.Constants;
using TalleTor.Helpers;
using TalleTor.LandevelDesigner;
using TalleTor.LandevelEnums;
using ZendaVan.BriroRen.TransHelper;
using System.Collections.Generic;
using System.Linq;
using System.Xml.Linq;

namespace ZendaVan.BriroRen.Helpers
{
    /// <summary>
    /// The transaction screens' common steps: voucher lookups, the table lists of a screen, the
    /// delete, body row counts and totals, and the refresh of the screen.
    /// </summary>
    public class TransHelpers
    {
        public TransHelpers()
        {
        }

        public TransHelpers(int mode)
        {
        }

        /// <summary>
        /// The transaction id of the voucher, 0 when there is none the user may open.
        /// </summary>
        public long VoucherTransIdGetting(string voucherSeries, int voucherNo, int menuItemId)
        {
            return new TransValidationHelper().GivenIdIsValid(voucherSeries, voucherNo, menuItemId);
        }

        public long GetVoucherTransIdByVSNo(string vsno)
        {
            return new LandevelDesignerHelper().GetVoucherTransIdByVSNo(vsno);
        }

        public string VoucherTimeGetting(long transId)
        {
            XElement condDoc = new XElement("Voucher", new XElement("VoucherData", new XAttribute("TransId", transId)));
            return new DataConnHelper().GetResultFromDataBase(SPName.spTransHelpers.ToString(), condDoc, TransType.VoucherTimeGetting.ToString());
        }

        public string GetVoucherSeriesNoWithCharacter(string voucherSeries, int voucherNo)
        {
            return new VoucherSeriesNoDisplayHelper().GetVoucherSeriesNoWithCharacter(voucherSeries, voucherNo);
        }

        public void GetLastVoucherSeriesNo(FusilMenuItemData fmData)
        {
            new VoucherHelper().GetLastVoucherSeriesNo(fmData);
        }

        public string GetMstNameById(string id)
        {
            return new GetMstListHelper().GetMstNameById(id);
        }

        public bool MessageBox(MessageType msgType, string content, string yes, string no)
        {
            return new MSGHelper().MessageBox(msgType, content, yes, no);
        }

        public void NewMenuCallingWhenRefreshTransaction(FusilMenuItemData fmData)
        {
            new ConfigurationHelper().NewMenuCallingWhenRefreshTransaction(fmData);
        }

        /// <summary>
        /// Deletes the rows of the transaction from the given tables (Voucher last) and runs the
        /// caller's other queries; an empty result means the delete went through.
        /// </summary>
        public string DeleteProcess(string[] tables, long transId, string otherQueries, FusilMenuItemData fmData, string voucherSeries, int voucherNo)
        {
            XElement deleteDoc = new XElement("Delete",
                new XElement("DeleteData", new XAttribute("MenuItemId", fmData.MenuItemId), new XAttribute("TransId", transId),
                    new XAttribute("VS", voucherSeries ?? string.Empty), new XAttribute("VN", voucherNo), new XAttribute("OtherQueries", otherQueries ?? string.Empty)),
                tables.Where(t => !string.IsNullOrEmpty(t)).Select(t => new XElement("Table", new XAttribute("Name", t))));
            return new DataConnHelper().GetResultFromDataBase(SPName.spTransHelpers.ToString(), deleteDoc, TransType.DeleteTransaction.ToString());
        }

        /// <summary>
        /// The body rows, without the blank row the grid keeps at its end.
        /// </summary>
        public int GetRowsCountOfBody(TransBodyFeaturesData bfd)
        {
            int count = bfd.dgBody._bodyDataSource.Count();
            return bfd.DontRequiredDefaultRow == 1 ? count : count - 1;
        }

        public void UpdateSummaryData(TransBodyFeaturesData bfd)
        {
            bfd.dgBody.UpdateSummaryData(bfd);
        }

        /// <summary>
        /// tables with the header tables of the screen added, each once.
        /// </summary>
        public string[] GetHeaderTablesList(string[] tables, TransFeaturesData configData)
        {
            return AddTables(tables, configData.TransHeaderColsList.SelectMany(h => h.headerColsList));
        }

        public string[] GetBodyTables(string[] tables, TransBodyFeaturesData bfd)
        {
            return AddTables(tables, bfd.bodyColsList);
        }

        private string[] AddTables(string[] tables, IEnumerable<TalleTor.DataModel.TransColumnPropertiesData> cols)
        {
            return (tables ?? new string[0]).Concat(cols.Where(c => !string.IsNullOrEmpty(c.TableName)).Select(c => c.TableName)).Distinct().ToArray();
        }
    }
}
