using GarlaRex.Rules;
using TalleTor.DataModel;
using ZensaTro.Transactions;

namespace WelvoNo.Transactions
{
    /// <summary>
    /// The garment screens' row, bill and barcode calculations: the same rules as the SM screens
    /// (019), whose helper holds them under SM names; the column names they read agree.
    /// </summary>
    public struct CYRARELCalculationHelper
    {
        public void CYRARELCalculations(FTransDynamicData rowData, FTransDynamicData headerData, bool productRates, bool taxRates, bool productProperties, bool discStructure)
        {
            new SMCalculationHelper().SMCalculations(rowData, headerData, productRates, taxRates, productProperties, discStructure);
        }

        public void CYRARELCalculationsForAllRows(BFD bfd, FTransDynamicData headerData, bool productRates, bool taxRates, bool productProperties, bool discStructure)
        {
            new SMCalculationHelper().SMCalculationsForAllRows(bfd, headerData, productRates, taxRates, productProperties, discStructure);
        }

        public void CYRARELHeaderCalculations(FTransDynamicData rowData, FTransDynamicData headerData, bool productRates, bool taxRates, bool productProperties)
        {
            new SMCalculationHelper().SMHeaderCalculations(rowData, headerData, productRates, taxRates, productProperties);
        }

        public void CYRARELBarcodeScanCalculations(FTransDynamicData rowData, FTransDynamicData headerData, bool productRates, bool taxRates, bool productProperties, bool discStructure)
        {
            new SMCalculationHelper().SMBarcodeScanCalculations(rowData, headerData, productRates, taxRates, productProperties, discStructure);
        }

        public void AssignCYRARELBarcodes(long transId, int rno, FTransDynamicData rowData, int tabId, long pendingId, string columnName, bool editClicked, long binId, string transactionType)
        {
            new SMCalculationHelper().AssignSMBarcodes(transId, rno, rowData, tabId, pendingId, columnName, editClicked, binId, transactionType);
        }

        public void CYRARELManualBarcodeProcess(FTransDynamicData rowData, FTransFeaturesData configData)
        {
            new SMCalculationHelper().SMManualBarcodeProcess(rowData, configData);
        }

        public void CalculateBVBfrRoundoff(BFD bfd, FTransFeaturesData configData) { new SMCalculationHelper().CalculateBVBfrRoundoff(bfd, configData); }

        public void CalculateBillValueAndBalance(FTransFeaturesData configData) { new SMCalculationHelper().CalculateBillValueAndBalance(configData); }

        public void CalculateBV(FTransFeaturesData configData) { new SMCalculationHelper().CalculateBV(configData); }

        public void BillValueAndBalanceCalculationInEditMode(FTransFeaturesData configData) { new SMCalculationHelper().BillValueAndBalanceCalculationInEditMode(configData); }

        public void CalculateAfterGMDValues(FTransDynamicData rowData, FTransDynamicData headerData) { new SMCalculationHelper().CalculateAfterGMDValues(rowData, headerData); }

        public void CalculateRefund(FTransDynamicData headerData) { new SMCalculationHelper().CalculateRefund(headerData); }

        public void AssignCashCardValues(FTransFeaturesData configData) { new SMCalculationHelper().AssignCashCardValues(configData); }
    }
}
