/*
 * Builds hold stock statements for new body rows of the Uniform barcode type. It follows the sale
 * insert path of CYRARELStockQueryPreparation but writes each entry through PrepareHoldStockQuery.
 * Rows are qualified and numbered the same way, and BarcodeTracking chooses per-barcode entries
 * for serial and batch items or one entry for the row otherwise. No barcode masters are created,
 * and barcodeMstId and bsbnDict are neither read nor reset here.
 */
using GarlaRex.Helpers;
using GarlaRex.Rules;
using TalleTor.Constants;
using TalleTor.LandevelDesigner;
using TalleTor.LandevelEnums;
using TalleTor.Helpers;
using ZendaVan.BriroRen.Helpers;
using ZendaVan.BriroRen.TransHelper;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;

namespace ZendaVan.LandevelDesigner
{
    public partial struct CYRARELStockLederBarcodeQuery
    {
        /// <summary>
        /// Only the Uniform type and unsaved rows with RNo 0 produce statements; saved rows and any
        /// other barcode type are skipped, so the result can be empty.
        /// </summary>
        public string CYRARELHoldStockQueryPreparation(FTransStockLedgerData slData, long transId, BFD bfd, FTransDynamicData headerData, int rowsCount)
        {
            StringBuilder sb = new StringBuilder();
           
            if (slData.TransBarcodeType.Equals(TransBarcodeTypes.Uniform.ToString()))
            {
                int maxRNoBody = 0;
                for (int rowCnt = 0; rowCnt < rowsCount; rowCnt++)
                {
                    var ctrlData = new FIDevExpHelper().GetRowDataByIndex(bfd, rowCnt);
                    if (ctrlData != null)
                    {
                        if (_fqh.ConditionCheckProcess(slData, ctrlData))
                        {
                            if (ctrlData.GetDecimalTValue(slData.Key) != 0)
                            {
                                var eId = ctrlData.GetIntTValue(FCols.RNo.ToString());
                                if (eId == 0)
                                {
                                    maxRNoBody = new FIDevExpHelper().GetMaxRNoForDevExpBody(bfd, maxRNoBody);
                                    sb.AppendLine(GetHoldStockQueryWithBarcodeForSale(transId, slData, maxRNoBody, ctrlData, headerData, bfd));
                                }
                            }
                        }
                    }
                }
               
            }

            return sb.ToString();
        }
       
        /// <summary>
        /// Dispatches a new row by BarcodeTracking. The plain case holds the row's quantities
        /// against its own barcode id with rno as the sub-row, and negative quantities are not
        /// flipped.
        /// </summary>
        private string GetHoldStockQueryWithBarcodeForSale(long transId, FTransStockLedgerData slData, int rno, FTransDynamicData rowData, FTransDynamicData headerData, BFD bfd)
        {
            StringBuilder sb = new StringBuilder();
            var barcodeList = _fqh.GetBarcodeList(slData, headerData, rowData);
            var TrackingItem = rowData.GetIntTValue(FCols.BarcodeTracking.ToString());
            if (rowData.GetIntTValue(FCols.EId.ToString()).Equals(0))
            {
                if (TrackingItem.Equals(1) || TrackingItem.Equals(4))
                {
                    sb.AppendLine(HoldSerialNoBarcodeQueryPreparationForSale(transId, rno, slData, barcodeList, rowData, headerData));
                }
                else if (TrackingItem.Equals(6) || TrackingItem.Equals(13))
                {
                    sb.AppendLine(HoldBatchBarcodePreparationForSale(transId, rno, slData, barcodeList, rowData, headerData, bfd));
                }
                else
                {
                    long barcodeId = _fqh.GetBarcodeId(slData, headerData, rowData);
                    long GodownId = _fqh.GetBinId(slData, headerData, rowData);
                    decimal inputQty = _fqh.GetInputQty(slData, headerData, rowData);
                    decimal outputQty = _fqh.GetOutputQty(slData, headerData, rowData);
                    int tabId = _fqh.GetStockLedgerTabId(slData);
                    sb.AppendLine(_fqh.PrepareHoldStockQuery(transId, rno, rno, 0, barcodeId, inputQty, outputQty, tabId, GodownId));

                }

            }
            return sb.ToString();
        }
        /// <summary>
        /// Holds each listed barcode with quantities reduced to 1, -1 or 0 and numbered 1, 2, 3 by
        /// position; listed ids are used as they are, since nothing is created here.
        /// </summary>
        private string HoldSerialNoBarcodeQueryPreparationForSale(long transId, int rno, FTransStockLedgerData slData, List<CommonMstData> barcodeList, FTransDynamicData rowData, FTransDynamicData headerData)
        {
            StringBuilder sb = new StringBuilder();

            long GodownId = _fqh.GetBinId(slData, headerData, rowData);
            decimal inputQty = _fqh.GetInputQty(slData, headerData, rowData);
            decimal outputQty = _fqh.GetOutputQty(slData, headerData, rowData);
            int tabId = _fqh.GetStockLedgerTabId(slData);

            // A null or empty list yields no statements.
            if (barcodeList != null && barcodeList.Count > 0)
            {
                if (inputQty > 0)
                    inputQty = 1;
                else if (inputQty < 0)
                    inputQty = -1;

                if (outputQty > 0)
                    outputQty = 1;
                else if (outputQty < 0)
                    outputQty = -1;

                for (int brcd = 0; brcd < barcodeList.Count(); brcd++)
                {
                    var count = brcd + 1;
                    // Entries are joined with Append, so each hold statement follows the previous
                    // one without a line break.
                    sb.Append(_fqh.PrepareHoldStockQuery(transId, rno, count, 0, barcodeList[brcd].Id, inputQty, outputQty, tabId, GodownId));
                }
               
            }

            return sb.ToString();
        }
        /// <summary>
        /// Built like the serial hold except that each listed barcode keeps the row's full
        /// quantities.
        /// </summary>
        private string HoldBatchBarcodePreparationForSale(long transId, int rno, FTransStockLedgerData slData, List<CommonMstData> barcodeList, FTransDynamicData rowData, FTransDynamicData headerData, BFD bfd)
        {
            StringBuilder sb = new StringBuilder();

            long GodownId = _fqh.GetBinId(slData, headerData, rowData);
            decimal inputQty = _fqh.GetInputQty(slData, headerData, rowData);
            decimal outputQty = _fqh.GetOutputQty(slData, headerData, rowData);
            int tabId = _fqh.GetStockLedgerTabId(slData);

            if (barcodeList != null && barcodeList.Count > 0)
            {
                for (int brcd = 0; brcd < barcodeList.Count(); brcd++)
                {
                    var count = brcd + 1;
                    // With no clamping, a row quantity of 12 is held in full against each listed
                    // barcode.
                    sb.Append(_fqh.PrepareHoldStockQuery(transId, rno, count, 0, barcodeList[brcd].Id, inputQty, outputQty, tabId, GodownId));
                }
            }

            return sb.ToString();
        }
    }
}
