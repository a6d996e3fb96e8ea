using System.Collections.ObjectModel;
using GarlaRex.Rules;
using FreeProductsBodyData = PrivoLia.AccountingGiftProductsBodyData;

namespace WelvoNo.Transactions
{
    /// <summary>
    /// The scheme steps of the garment scan: 019's (ZensaTro) SIBarcodeAddingProcess runs them, the
    /// CYRARELSchemesTypes set handed on as the SMSchemesTypes it has the layout of.
    /// </summary>
    public partial struct SIBarcodeAddingProcess
    {
        ZensaTro.Transactions.SIBarcodeAddingProcess _sm;

        private bool ApplySchemesAndOffersForFreeProducts(long productId, decimal qty, out bool isFree, string barcode, out string reason, long brandId, long categoryId, out int schemeProType,
            CYRARELSchemesTypes _sms, FTransFeaturesData configData)
        {
            bool applied = _sm.ApplySchemesAndOffersForFreeProducts(productId, qty, out isFree, barcode, out reason, brandId, categoryId, out schemeProType, _sms, configData);
            freePrUC = _sm.freePrUC;
            freePrBrandUC = _sm.freePrBrandUC;
            return applied;
        }

        private void FillingFreeProductsDataToBody(ObservableCollection<FreeProductsBodyData> _giftDataSource, int schmeProType, FTransFeaturesData configData) => _sm.FillingFreeProductsDataToBody(_giftDataSource, schmeProType, configData);
        public void ApplyDiscSchemes(FTransDynamicData rowData, CYRARELSchemesTypes _sms, FTransFeaturesData configData) => _sm.ApplyDiscSchemes(rowData, _sms, configData);
        public void ApplyQtyBaseDiscSchemes(FTransDynamicData data, CYRARELSchemesTypes _sms, FTransFeaturesData configData) => _sm.ApplyQtyBaseDiscSchemes(data, _sms, configData);
        public void ApplyComboSchemes(FTransDynamicData bodyData, CYRARELSchemesTypes _sms, FTransFeaturesData configData) => _sm.ApplyComboSchemes(bodyData, _sms, configData);
        public void ApplyFixedRateDiscSchemes(FTransDynamicData data, CYRARELSchemesTypes _sms, FTransFeaturesData configData) => _sm.ApplyFixedRateDiscSchemes(data, _sms, configData);
    }
}
