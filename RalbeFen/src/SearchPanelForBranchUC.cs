using System;

namespace RalbeFen
{
    /// <summary>
    /// The point-of-sale's search panel for branches: the barcode search panel with no storage
    /// bin, price list or date of a voucher, so a barcode is looked for in every branch.
    /// </summary>
    public class SearchPanelForBranchUC : SearchPanelUC
    {
        public SearchPanelForBranchUC()
            : base(0, 0, DateTime.Now.ToString("yyyy-MM-dd"), false)
        {
        }
    }
}
