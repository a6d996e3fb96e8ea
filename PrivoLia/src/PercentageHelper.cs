/*
 * Checks that a discount percentage is at most 100: 100 passes, 100.01 fails.
 */
namespace PrivoLia
{
    public static class PercentageHelper
    {
        public static bool DiscPercValidation(decimal discPer)
        {
            if (discPer <= 100)
            {
                return true;
            }
            return false;
        }
    }
}
