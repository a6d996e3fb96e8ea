/*
 * Holds the production summary totals (quantities, costs, charges, deductions, scrap and damaged
 * amounts, weights) as bindable decimal properties plus an integer row count. Every setter stores
 * its value and calls FirePropertyChanges, which raises PropertyChanged and reacts to two cases. A
 * change to Charges or Deductions makes each body row in the view model's _bodyDataSource run
 * GetLineWiseOtherCosts. A change to FGCost pushes the value, rounded to a whole number, into the
 * header data's FinishedProductRate. These follow-ups need a subscriber on PropertyChanged, and
 * they need the view model's body list and header data to exist when those properties are set.
 */
using TalleTor.Constants;
using System;
using System.ComponentModel;

namespace PrivoLia
{
    public class ProductionFENTAZAProductionSummaryData : INotifyPropertyChanged
    {
        /// <summary>
        /// Gives access to the view model's _bodyDataSource list and _headerData. Both must exist
        /// before Charges, Deductions or FGCost is set while a listener is attached.
        /// </summary>
        private ProductionFENTAZAProductionViewModel _viewModel;
        public ProductionFENTAZAProductionSummaryData(
                                                  ProductionFENTAZAProductionViewModel viewModel
                                                  )
        {
            _viewModel = viewModel;
        }

        #region fields
        /// <summary>
        /// Every backing field starts at zero. RowCount is the only integer; the rest are decimals.
        /// </summary>
        private decimal qty = 0;
        private decimal bOMQty = 0;
        private decimal finishedProductQty = 0;
        private decimal rate = 0;
        private decimal gross = 0;
        private decimal pendingQty = 0;
        private decimal pendingBalQty = 0;
        private decimal addCost = 0;
        private decimal totalCost = 0;
        private decimal costPerUnit = 0;
        private int rowCount = 0;
        private decimal charges = 0;
        private decimal deductions = 0;
        /// <summary>
        /// The allocated charge and deduction totals are separate from charges and deductions, and
        /// only the latter two trigger the row recalculation.
        /// </summary>
        private decimal allocatedCharges = 0;
        private decimal allocatedDeduction = 0;
        /// <summary>
        /// Read directly by FirePropertyChanges when it rounds the value for the header.
        /// </summary>
        private decimal fgCost = 0;
        private decimal damagedQty = 0;
        private decimal scrapQty = 0;
        private decimal bomPercentage = 0;
        private decimal effectiveQty = 0;
        private decimal weight = 0;
        private decimal scrapProductQty = 0;
        private decimal consumedQty = 0;
        private decimal consumedElUnits = 0;
        private decimal sdamagedQty = 0;
        private decimal sscrapQty = 0;
        private decimal weightLoss = 0;
        private decimal consumedWeight = 0;
        private decimal fgrmQty = 0;
        private decimal srmQty = 0;
        private decimal drmQty = 0;
        #endregion

        #region props
        /// <summary>
        /// Setters do not compare old and new values. Assigning the same number still raises a
        /// notification and, for the properties handled in FirePropertyChanges, reruns their
        /// follow-up work.
        /// </summary>
        public decimal Qty
        {
            get
            {
                return qty;
            }
            set
            {
                qty = value;
                FirePropertyChanges("Qty");
            }
        }

        public decimal BOMQty
        {
            get
            {
                return bOMQty;
            }
            set
            {
                bOMQty = value;
                FirePropertyChanges("BOMQty");
            }
        }

        public decimal FinishedProductQty
        {
            get
            {
                return finishedProductQty;
            }
            set
            {
                finishedProductQty = value;
                FirePropertyChanges("FinishedProductQty");
            }
        }

        public decimal Rate
        {
            get
            {
                return rate;
            }
            set
            {
                rate = value;
                FirePropertyChanges("Rate");
            }
        }

        public decimal Gross
        {
            get
            {
                return gross;
            }
            set
            {
                gross = value;
                FirePropertyChanges("Gross");
            }
        }
        public decimal PendingQty
        {
            get
            {
                return pendingQty;
            }
            set
            {
                pendingQty = value;
                FirePropertyChanges("PendingQty");
            }
        }
        /// <summary>
        /// The property name differs from its pendingBalQty field and notifies as
        /// PendingBalanceQty, so bindings must use the property name.
        /// </summary>
        public decimal PendingBalanceQty
        {
            get
            {
                return pendingBalQty;
            }
            set
            {
                pendingBalQty = value;
                FirePropertyChanges("PendingBalanceQty");
            }
        }

        public decimal AddCost
        {
            get
            {
                return addCost;
            }
            set
            {
                addCost = value;
                FirePropertyChanges("AddCost");
            }
        }

        public decimal TotalCost
        {
            get
            {
                return totalCost;
            }
            set
            {
                totalCost = value;
                FirePropertyChanges("TotalCost");
            }
        }
        public decimal CostPerUnit
        {
            get
            {
                return costPerUnit;
            }
            set
            {
                costPerUnit = value;
                FirePropertyChanges("CostPerUnit");
            }
        }

        /// <summary>
        /// No follow-up is attached to RowCount, so nothing in this class keeps it in step with the
        /// number of body rows.
        /// </summary>
        public int RowCount
        {
            get
            {
                return rowCount;
            }
            set
            {
                rowCount = value;
                FirePropertyChanges("RowCount");
            }
        }
        public decimal Charges
        {
            get
            {
                return charges;
            }
            set
            {
                charges = value;
                FirePropertyChanges("Charges");
            }
        }
        public decimal Deductions
        {
            get
            {
                return deductions;
            }
            set
            {
                deductions = value;
                FirePropertyChanges("Deductions");
            }
        }

        public decimal AllocatedCharges
        {
            get
            {
                return allocatedCharges;
            }
            set
            {
                allocatedCharges = value;
                FirePropertyChanges("AllocatedCharges");
            }
        }
        public decimal AllocatedDeduction
        {
            get
            {
                return allocatedDeduction;
            }
            set
            {
                allocatedDeduction = value;
                FirePropertyChanges("AllocatedDeduction");
            }
        }
        /// <summary>
        /// Setting FGCost also rewrites the header's FinishedProductRate, which in turn raises the
        /// header's own notification.
        /// </summary>
        public decimal FGCost
        {
            get
            {
                return fgCost;
            }
            set
            {
                fgCost = value;
                FirePropertyChanges("FGCost");
            }
        }

        public decimal DamagedQty
        {
            get
            {
                return damagedQty;
            }
            set
            {
                damagedQty = value;
                FirePropertyChanges("DamagedQty");
            }
        }

        public decimal ScrapQty
        {
            get
            {
                return scrapQty;
            }
            set
            {
                scrapQty = value;
                FirePropertyChanges("ScrapQty");
            }
        }
        public decimal BOMPercentage
        {
            get
            {
                return bomPercentage;
            }
            set
            {
                bomPercentage = value;
                FirePropertyChanges("BOMPercentage");
            }
        }
        public decimal EffectiveQty
        {
            get
            {
                return effectiveQty;
            }
            set
            {
                effectiveQty = value;
                FirePropertyChanges("EffectiveQty");
            }
        }
        /// <summary>
        /// Weight and the other weight-related totals below have no follow-up; setting them only
        /// notifies.
        /// </summary>
        public decimal Weight
        {
            get
            {
                return weight;
            }
            set
            {
                weight = value;
                FirePropertyChanges("Weight");
            }
        }

        public decimal ScrapProductQty
        {
            get
            {
                return scrapProductQty;
            }
            set
            {
                scrapProductQty = value;
                FirePropertyChanges("ScrapProductQty");
            }
        }
        public decimal ConsumedQty
        {
            get
            {
                return consumedQty;
            }
            set
            {
                consumedQty = value;
                FirePropertyChanges("ConsumedQty");
            }
        }
        public decimal ConsumedElUnits
        {
            get
            {
                return consumedElUnits;
            }
            set
            {
                consumedElUnits = value;
                FirePropertyChanges("ConsumedElUnits");
            }
        }
        public decimal SDamagedQty
        {
            get
            {
                return sdamagedQty;
            }
            set
            {
                sdamagedQty = value;
                FirePropertyChanges("SDamagedQty");
            }
        }

        public decimal SScrapQty
        {
            get
            {
                return sscrapQty;
            }
            set
            {
                sscrapQty = value;
                FirePropertyChanges("SScrapQty");
            }
        }
        public decimal WeightLoss
        {
            get
            {
                return weightLoss;
            }
            set
            {
                weightLoss = value;
                FirePropertyChanges("WeightLoss");
            }
        }
        public decimal ConsumedWeight
        {
            get
            {
                return consumedWeight;
            }
            set
            {
                consumedWeight = value;
                FirePropertyChanges("ConsumedWeight");
            }
        }
        public decimal FGRMQty
        {
            get
            {
                return fgrmQty;
            }
            set
            {
                fgrmQty = value;
                FirePropertyChanges("FGRMQty");
            }
        }
        public decimal SRMQty
        {
            get
            {
                return srmQty;
            }
            set
            {
                srmQty = value;
                FirePropertyChanges("SRMQty");
            }
        }
        public decimal DRMQty
        {
            get
            {
                return drmQty;
            }
            set
            {
                drmQty = value;
                FirePropertyChanges("DRMQty");
            }
        }
        #endregion

        #region extensions
        public event PropertyChangedEventHandler PropertyChanged;
        /// <summary>
        /// Private, so only these setters raise notifications. The event goes out before the
        /// follow-up work, so listeners see the new total while body rows or the header still hold
        /// values based on the old one.
        /// </summary>
        private void FirePropertyChanges(string propertyName)
        {
            // With no subscriber the method returns at once. Totals assigned before a view
            // subscribes therefore trigger neither the row recalculation nor the header rate
            // update.
            if (PropertyChanged != null)
            {
                if (!string.IsNullOrEmpty(propertyName))
                {
                    PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
                    // string.Equals here is ordinal and case-sensitive, so these names must match
                    // exactly the strings the setters pass.
                    if (propertyName.Equals("Charges") || propertyName.Equals("Deductions"))
                    {
                        // The list must already exist here; the count check only skips the loop
                        // when it holds no rows.
                        if (_viewModel._bodyDataSource.Count > 0)
                        {
                            foreach (ProductionFENTAZAProductionBodyData item in _viewModel._bodyDataSource)
                            {
                                // Rows are processed in list order, one call each, and nothing is
                                // collected from the calls.
                                item.GetLineWiseOtherCosts();
                            }
                        }
                    }
                    else if (propertyName.Equals("FGCost"))
                    {
                        // Reads the field, which the setter has already updated. Rounding keeps no
                        // decimals and sends halves away from zero: 12.5 becomes 13, 12.49 becomes
                        // 12 and -2.5 becomes -3.
                        _viewModel._headerData.FinishedProductRate = decimal.Round(fgCost, 0, MidpointRounding.AwayFromZero);
                    }
                }
            }
        }

        #endregion
    }
}
