/*
 * Computes a storage charge from a duration in hours, billed by whole started days.
 */
using System;

namespace PrivoLia
{
    public class LuggageHelper
    {
        public LuggageHelper()
        {
        }

        public decimal HourlyBasesAmountCalculation(int duration)
        {
            decimal amount = 0;

            double hrs = duration;
            double days = hrs / 24;
            // Partial days round up, so 25 hours becomes 2 days and costs 35, while zero or
            // negative hours fall in the first band.
            double dayscount = Math.Ceiling(days);
            if (dayscount <= 1)
            {
                amount = 15;
            }
            else if (dayscount <= 2)
            {
                amount = 35;
            }
            else
            {
                amount = 35;
                // Each day beyond two adds 25, so 73 hours gives 4 days and 35 + 2 × 25 = 85.
                double extra_days = dayscount - 2;
                amount += Convert.ToDecimal(extra_days) * 25;
            }
            return amount;
        }
    }
}
