/*
 * Sends barcodes to the database one call at a time through a single DataConnHelper created with
 * the helper. The list overload casts every element to DynamicRetailPurchaseVouchersReportData, so
 * any other element type throws InvalidCastException, and it passes each BarcodeNumber to the
 * string overload.
 */
using TalleTor.DataModel;
using TalleTor.Helpers;
using System.Collections.Generic;
using System.Xml.Linq;
using TalleTor.FusilEnums;

namespace PrivoLia
{
   public class UniqueBarcodesHelper
    {
        DataConnHelper dch;

        public UniqueBarcodesHelper()
        {
            dch = new DataConnHelper();
        }

        public void CombiningTheUniqueBarcodeData(List<object> localList)
        {

            XElement optionsXEle = new XElement("Combination");
            foreach (DynamicRetailPurchaseVouchersReportData item in localList)
            {
                CombiningTheUniqueBarcodeData(item.BarcodeNumber);
            }

        }

        /// <summary>
        /// Wraps the barcode in a CombinationData element's Barcode attribute and runs the stored
        /// procedure under transaction type UCCB.
        /// </summary>
        public void CombiningTheUniqueBarcodeData(string barcode)
        {

            XElement optionsXEle = new XElement("CombinationData",
                new XAttribute("Barcode", barcode));

            var fiscalyeardata = dch.GetResultFromDataBase(SPName.spFusilRecordCountByVno.ToString(), optionsXEle, TransType.UCCB.ToString());

        }
    }
}
