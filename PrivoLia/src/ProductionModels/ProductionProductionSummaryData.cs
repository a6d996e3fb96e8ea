/*
 * Holds the running totals and cost figures for a production document, exposed to a view model for
 * binding. Every setter stores its field and calls FirePropertyChanges, which raises
 * PropertyChanged. For a few names it then pushes work back into the owning
 * ProductionProductionViewModel. Setting Charges or Deductions makes every body row recompute its
 * line-wise other costs. Setting FGCost writes a rounded rate into the header data. These
 * follow-on updates run only while at least one handler is subscribed to PropertyChanged.
 */
using System;
using System.ComponentModel;

namespace PrivoLia.ProductionModels
{
    /// <summary>
    /// Unlike the report data class, every property here notifies on each assignment, including
    /// assignments that leave the value unchanged.
    /// </summary>
    public class ProductionProductionSummaryData : INotifyPropertyChanged
    {
        /// <summary>
        /// Back-reference used only by FirePropertyChanges to reach the view model's body rows and
        /// header data.
        /// </summary>
        ProductionProductionViewModel _viewModel;

        /// <summary>
        /// Each total is stored as given. No total in this class is computed from another.
        /// </summary>
        public decimal DRMQty { get => drmQty; set { drmQty = value; FirePropertyChanges("DRMQty"); } }
        public decimal FGRMQty { get => fgrmQty; set { fgrmQty = value; FirePropertyChanges("FGRMQty"); } }
        public decimal SRMQty { get => srmQty; set { srmQty = value; FirePropertyChanges("SRMQty"); } }
        public decimal WeightLoss { get => weightLoss; set { weightLoss = value; FirePropertyChanges("WeightLoss"); } }
        public decimal ConsumedWeight { get => consumedWeight; set { consumedWeight = value; FirePropertyChanges("ConsumedWeight"); } }
        public decimal SDamagedQty { get => sdamagedQty; set { sdamagedQty = value; FirePropertyChanges("SDamagedQty"); } }
        public decimal SScrapQty { get => sscrapQty; set { sscrapQty = value; FirePropertyChanges("SScrapQty"); } }
        public decimal ConsumedElUnits { get => consumedElUnits; set { consumedElUnits = value; FirePropertyChanges("ConsumedElUnits"); } }
        public decimal ConsumedQty { get => consumedQty; set { consumedQty = value; FirePropertyChanges("ConsumedQty"); } }
        public decimal ScrapProductQty { get => scrapProductQty; set { scrapProductQty = value; FirePropertyChanges("ScrapProductQty"); } }
        public decimal Weight { get => weight; set { weight = value; FirePropertyChanges("Weight"); } }
        public decimal BOMPercentage { get => bomPercentage; set { bomPercentage = value; FirePropertyChanges("BOMPercentage"); } }
        public decimal EffectiveQty { get => effectiveQty; set { effectiveQty = value; FirePropertyChanges("EffectiveQty"); } }
        public decimal DamagedQty { get => damagedQty; set { damagedQty = value; FirePropertyChanges("DamagedQty"); } }
        public decimal ScrapQty { get => scrapQty; set { scrapQty = value; FirePropertyChanges("ScrapQty"); } }
        /// <summary>
        /// Setting FGCost also rounds its value into the view model's header FinishedProductRate,
        /// provided a PropertyChanged handler is attached.
        /// </summary>
        public decimal FGCost { get => fgCost; set { fgCost = value; FirePropertyChanges("FGCost"); } }
        public decimal AllocatedDeduction { get => allocatedDeduction; set { allocatedDeduction = value; FirePropertyChanges("AllocatedDeduction"); } }
        public decimal AllocatedCharges { get => allocatedCharges; set { allocatedCharges = value; FirePropertyChanges("AllocatedCharges"); } }
        /// <summary>
        /// Setting Charges or Deductions makes each body row run GetLineWiseOtherCosts, provided a
        /// PropertyChanged handler is attached.
        /// </summary>
        public decimal Charges { get => charges; set { charges = value; FirePropertyChanges("Charges"); } }
        public decimal Deductions { get => deductions; set { deductions = value; FirePropertyChanges("Deductions"); } }
        /// <summary>
        /// RowCount is an int, the only property here that is not a decimal.
        /// </summary>
        public int RowCount { get => rowCount; set { rowCount = value; FirePropertyChanges("RowCount"); } }
        public decimal CostPerUnit { get => costPerUnit; set { costPerUnit = value; FirePropertyChanges("CostPerUnit"); } }
        public decimal TotalCost { get => totalCost; set { totalCost = value; FirePropertyChanges("TotalCost"); } }
        public decimal AddCost { get => addCost; set { addCost = value; FirePropertyChanges("AddCost"); } }
        

        public decimal PendingBalanceQty { get => pendingBalQty; set { pendingBalQty = value; FirePropertyChanges("PendingBalanceQty"); } }
        public decimal PendingQty { get => pendingQty; set { pendingQty = value; FirePropertyChanges("PendingQty"); } }

        public decimal Gross { get => gross; set { gross = value; FirePropertyChanges("Gross"); } }
        public decimal Rate { get => rate; set { rate = value; FirePropertyChanges("Rate"); } }
        public decimal FinishedProductQty { get => finishedProductQty; set { finishedProductQty = value; FirePropertyChanges("FinishedProductQty"); } }
        public decimal BOMQty { get => bOMQty; set { bOMQty = value; FirePropertyChanges("BOMQty"); } }
        public decimal Qty { get => qty; set { qty = value; FirePropertyChanges("Qty"); } }

        private decimal qty = default(decimal);
        private decimal bOMQty = default(decimal);
        private decimal finishedProductQty = default(decimal);
        private decimal rate = default(decimal);
        private decimal gross = default(decimal);


        private decimal pendingQty = default(decimal);
        private decimal pendingBalQty = default(decimal);
        
        private decimal addCost = default(decimal);
        private decimal totalCost = default(decimal);
        private decimal costPerUnit = default(decimal);
        private int rowCount = 0;
        private decimal charges = default(decimal);
        private decimal deductions = default(decimal);
        private decimal allocatedCharges = default(decimal);
        private decimal allocatedDeduction = default(decimal);
        private decimal fgCost = default(decimal);
        private decimal damagedQty = default(decimal);
        private decimal scrapQty = default(decimal);


        private decimal bomPercentage = default(decimal);
        private decimal effectiveQty = default(decimal);
        private decimal weight = default(decimal);
        private decimal scrapProductQty = default(decimal);
        private decimal consumedQty = default(decimal);
        private decimal consumedElUnits = default(decimal);
        private decimal sdamagedQty = default(decimal);
        private decimal sscrapQty = default(decimal);
        private decimal weightLoss = default(decimal);
        private decimal consumedWeight = default(decimal);
        private decimal fgrmQty = default(decimal);
        private decimal srmQty = default(decimal);
        private decimal drmQty = default(decimal);

        /// <summary>
        /// The view model is stored as given. It must be non-null, with its body source and header
        /// data set, before Charges, Deductions or FGCost is assigned while a handler is attached;
        /// otherwise the cascade throws.
        /// </summary>
        public ProductionProductionSummaryData(ProductionProductionViewModel viewModel)
        {
            _viewModel = viewModel;
        }

        /// <summary>
        /// Subscribing to this event also enables the cascades in FirePropertyChanges, since they
        /// sit inside the subscriber check.
        /// </summary>
        public event PropertyChangedEventHandler PropertyChanged;

        /// <summary>
        /// Raises the change event and then applies the follow-on updates for Charges, Deductions
        /// and FGCost, in that order.
        /// </summary>
        private void FirePropertyChanges(string propertyName)
        {
            // With no subscriber the whole method is skipped, including the row recalculation and
            // the header rate update.
            if (PropertyChanged != null)
            {
                if (!string.IsNullOrEmpty(propertyName))
                {
                    // The event is raised before the cascade, so a handler for Charges runs before
                    // the body rows are recalculated.
                    PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
                    // The names are compared case-sensitively, so only the exact literals used by
                    // the setters trigger the cascades.
                    if (propertyName.Equals("Charges") || propertyName.Equals("Deductions"))
                    {
                        // With no body rows there is nothing to recalculate.
                        if (_viewModel._bodyDataSource.Count > 0)
                        {
                            // Each row recomputes after the field has already been updated, so the
                            // row sees the new Charges or Deductions value. A row's handler must
                            // not add or remove rows, because the collection is being enumerated.
                            foreach (ProductionProductionBodyData s in _viewModel._bodyDataSource)
                            {
                                s.GetLineWiseOtherCosts();
                            }
                        }
                    }
                    else if (propertyName.Equals("FGCost"))
                    {
                        // The value is rounded to whole units, with midpoints moved away from
                        // zero: 12.5 becomes 13, -12.5 becomes -13, and 12.49 becomes 12. The rate
                        // is written straight into the header and is not fed back into FGCost.
                        _viewModel._headerData.FinishedProductRate = decimal.Round(fgCost, 0, MidpointRounding.AwayFromZero);
                    }
                }
            }
        }
    }
}
