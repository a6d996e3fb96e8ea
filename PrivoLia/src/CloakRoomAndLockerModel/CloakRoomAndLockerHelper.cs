/*
 * Holds the pricing and lookup rules for cloak room and locker items. It maps a delivery flag to a
 * menu id, fetches a voucher number from the database through a shared DataConnHelper, and turns
 * weight, size or hours into quantities and rates. The rate methods keep no state, and day counts
 * are rounded up so any part of a day is charged as a full day.
 */
using TalleTor.Helpers;
using System;
using System.Xml.Linq;

namespace PrivoLia.CloakRoomAndLockerModel
{
    public class CloakRoomAndLockerHelper
    {
        /// <summary>
        /// Created once in the constructor; CheckVoucherBookingOrDelivery uses it for its stored
        /// procedure call.
        /// </summary>
        private DataConnHelper dch;
        public CloakRoomAndLockerHelper() {
            dch = new DataConnHelper();
        }
        /// <summary>
        /// A delivery maps to the CloakRoom menu id and anything else to CloakRoomBooking, the id
        /// CheckVoucherBookingOrDelivery treats as a booking.
        /// </summary>
        public int ReturnMenuId(bool isDelivery) {
            if (isDelivery)
            {
                return Convert.ToInt32(TalleTor.LandevelEnums.MenuItemId.CloakRoom);
            }
            else
            {
                return Convert.ToInt32(TalleTor.LandevelEnums.MenuItemId.CloakRoomBooking);
            }

        }
        /// <summary>
        /// Sends the voucher series, number and menu id as one Voucher/VoucherData XML element to
        /// the same stored procedure, varying only the transaction type. Returns the number it
        /// yields, or 0 when the result is null or empty.
        /// </summary>
        public int CheckVoucherBookingOrDelivery(string vs, int vn,int menuItemid)
        {
            int vno = 0;
            string _result = string.Empty;
            XElement xe = new XElement("Voucher",
               new XElement("VoucherData",
                     new XAttribute("MenuItemId", menuItemid),
                     new XAttribute("VS", vs),
                     new XAttribute("VN", vn)
               ));
            // Any menu id other than CloakRoomBooking, not only CloakRoom, is sent as a delivery.
            if (menuItemid == Convert.ToInt32(TalleTor.LandevelEnums.MenuItemId.CloakRoomBooking))
            {
                _result = dch.GetResultFromDataBase(TalleTor.LandevelEnums.SPName.USP_GetVNForCloakOrLocker.ToString(), xe, TalleTor.LandevelEnums.TransType.CloakRoomBooking.ToString());

                if (!string.IsNullOrEmpty(_result))
                {
                    // A non-numeric result makes Convert.ToInt32 throw a FormatException rather
                    // than return 0.
                    vno = Convert.ToInt32(_result);
                }

            }
            else
            {
                _result = dch.GetResultFromDataBase(TalleTor.LandevelEnums.SPName.USP_GetVNForCloakOrLocker.ToString(), xe, TalleTor.LandevelEnums.TransType.CloakRoomDelivery.ToString());

                if (!string.IsNullOrEmpty(_result))
                {
                    vno = Convert.ToInt32(_result);
                }
            }
            return vno;
        }
        public int SetQtyValue(decimal weight)
        {
            int qty = 0;
            // One unit per started 20 of weight: 45 / 20 = 2.25 rounds up to 3, 40 gives exactly
            // 2, and 0 gives 0.
            qty = Convert.ToInt32(Math.Ceiling(weight / 20));
            return qty;
        }

        /// <summary>
        /// A value of 1 selects the first tariff (10, 15 or 25 up to 6, 12 or 18 hours, then 40 per
        /// day). Any other value selects the second tariff (15, 20 or 30, then 50 per day).
        /// </summary>
        public decimal GettingRateBasedOnHours(int finalHours,long IsCloakOrLocker) {
            decimal rate;
            rate = 0;
            if (IsCloakOrLocker == 1)
            {
                if (finalHours <= 18 )
                {
                    if (finalHours <= 6)
                    {
                        rate = 10;
                    }
                    else if (finalHours > 6 && finalHours <= 12)
                    {
                        rate = 15;
                    }
                    else if (finalHours > 12 && finalHours <= 18)
                    {
                        rate = 25;
                    }
                }
                else if (finalHours > 18)
                {
                    decimal totalday = 1;
                    // From 19 to 24 hours one day is charged. Beyond that, hours are divided by 24
                    // and rounded up, so 30 hours gives 1.25, then 2 days, for a rate of 80.
                    if (finalHours > 24)
                        totalday = Convert.ToDecimal(finalHours) / 24;
                    int ceilTotalday = Convert.ToInt32(Math.Ceiling(totalday));
                    rate = ceilTotalday * 40;
                }
            }
            else
            {
                if (finalHours <= 18)
                {
                    if (finalHours <= 6)
                    {
                        rate = 15;
                    }
                    else if (finalHours > 6 && finalHours <= 12)
                    {
                        rate = 20;
                    }
                    else if (finalHours > 12 && finalHours <= 18)
                    {
                        rate = 30;
                    }
                }
                else if (finalHours > 18)
                {
                    decimal totalday = 1;
                    if (finalHours > 24)
                        totalday = Convert.ToDecimal(finalHours) / 24;
                    int ceilTotalday = Convert.ToInt32(Math.Ceiling(totalday));
                    rate = ceilTotalday * 50;
                }
            }
            
            return rate;
        }


        /// <summary>
        /// Returns 1 whatever weight is passed in.
        /// </summary>
        public int SetQtyValueForKgsAndCms(decimal weight)
        {
            int qty = 0;
            qty = 1;
            return qty;
        }

        #region Private Methods
        /// <summary>
        /// Per-day price by weight band: up to 20 costs 20, above 20 up to 40 costs 30, and above
        /// 40 costs 40. The price is multiplied by the day count.
        /// </summary>
        private decimal RateCalcBasedOnWeightandDays(decimal weight, int noOfDays)
        {
            decimal rate = 0;
            if (weight <= 20)
            {
                rate = noOfDays * 20;
            }
            else if (weight > 20 && weight <= 40)
            {
                rate = noOfDays * 30;
            }
            else if (weight > 40)
            {
                rate = noOfDays * 40;
            }
            return rate;
        }
        /// <summary>
        /// Uses the same three prices as the weight bands, with size thresholds of 120 and 240.
        /// </summary>
        private decimal RateCalcBasedOnSizeandDays(decimal size, int noOfDays)
        {
            decimal rate = 0;
            if (size <= 120)
            {
                rate = noOfDays * 20;
            }
            else if (size > 120 && size <= 240)
            {
                rate = noOfDays * 30;
            }
            else if (size > 240)
            {
                rate = noOfDays * 40;
            }
            return rate;
        }

        public decimal RatesCalcBasedOnWeightOrSizeandDuration(bool isSizeBases, decimal weightorSize, int duration)
        {
            decimal rate = 0;
            // Up to 24 hours, including zero or negative durations, is charged as one day.
            if (duration <= 24)
            {
                if (isSizeBases)
                {
                    rate = RateCalcBasedOnSizeandDays(weightorSize, 1);
                }
                else
                {
                    rate = RateCalcBasedOnWeightandDays(weightorSize, 1);
                }
            }
            else if (duration > 24)
            {
                // The first Math.Ceiling already gives a whole number, so the second changes
                // nothing. For example, 50 hours gives 2.08, so 3 days, and a weight of 30 then
                // costs 3 * 30 = 90.
                var days = Math.Ceiling(Convert.ToDouble(duration) / 24);
                var noOfDays = Convert.ToInt32(Math.Ceiling(days));
                if (isSizeBases)
                {
                    rate = RateCalcBasedOnSizeandDays(weightorSize, noOfDays);
                }
                else
                {
                    rate = RateCalcBasedOnWeightandDays(weightorSize, noOfDays);
                }


            }
            return rate;
        }

        #endregion

    }
}
