/*
 * Holds one dashboard data point: a text key paired with a decimal amount, both read and written
 * through plain properties.
 */
namespace PrivoLia.DashboardModel
{
    public class DashboardData
    {
        private string key;

        public string Key
        {
            get { return key; }
            set { key = value; }
        }
        private decimal value;

        public decimal Value
        {
            get { return value; }
            set { this.value = value; }
        }

    }
}
