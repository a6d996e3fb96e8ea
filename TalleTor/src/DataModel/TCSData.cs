using System;

namespace TalleTor.DataModel
{
    /// <summary>
    /// The TCS (tax collected at source) settings of the general settings screen, which the sales
    /// invoice reads: TCS is charged on the part of the party's turnover above PartyTurnoverLimit,
    /// unless it is calculated on receipts (CalculateTCSOnReceipts 1).
    /// </summary>
    public class TCSData
    {
        public decimal LastYearTurnover { get; set; }
        public decimal PartyTurnoverLimit { get; set; }
        public int EnableBranchWise { get; set; }
        public int CalculateTCSOnReceipts { get; set; }
    }

    /// <summary>
    /// One row of the TCS rates grid (TCSConfigDesign's body columns).
    /// </summary>
    public class TCSBodyData
    {
        public DateTime EffectiveFrom { get; set; } = DateTime.Now;
        public decimal WithoutPANorAadhaar { get; set; }
        public decimal WithPANorAadhaar { get; set; }
    }
}
