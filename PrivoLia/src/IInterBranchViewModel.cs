using System.Collections.Generic;

namespace PrivoLia
{
    /// <summary>
    /// What the inter-branch header (ProductionFENTAZAInterBranchHeaderData) uses of its view model:
    /// the FENTAZA inter-branch view model and the stock transfer's InterBranchViewModel share it.
    /// </summary>
    public interface IInterBranchViewModel
    {
        ProductionFENTAZAModel.ProductionFENTAZAInterBranchHeaderData _headerData { get; }
        IReadOnlyList<IInterBranchBodyData> _bodyDataSource { get; }
        void GetBarcodePurchaseRate();
        void GetWgtAvgRate();
    }

    /// <summary>
    /// What the inter-branch header uses of a body line.
    /// </summary>
    public interface IInterBranchBodyData
    {
        CommonMstData Product { get; }
        CommonMstData StorageBin { get; }
        CommonMstData FromLocation { get; set; }
        decimal Balance { get; set; }
        void SetRateMRPAndDiscRateByChangeOfProductOrUnit();
        void SetTaxRates();
        void SetInclFields();
    }
}
