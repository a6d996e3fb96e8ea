using System.Windows.Controls;
using PrivoLia;

namespace RalbeFen
{
    /// <summary>
    /// The loyalty redemption window the sales screens open in a CustomWindow: the points to
    /// redeem, worth the definition's value of one point each, in the bill's currency (divided by
    /// the exchange rate). The caller reads _pointsRedemptionData after OK and checks it.
    /// </summary>
    public partial class LoyalityPointsUC : UserControl
    {
        public PointsRedemptionData _pointsRedemptionData = new PointsRedemptionData();

        /// <summary>A bill in the company currency (the restaurant's tender window).</summary>
        public LoyalityPointsUC(LoyalityPointsData loyalityPointsDefData, decimal availablePoints, decimal billValue)
            : this(loyalityPointsDefData, availablePoints, decimal.One, true)
        {
        }

        public LoyalityPointsUC(LoyalityPointsData loyalityPointsDefData, decimal availablePoints, decimal exchangeRate, bool withExchangeRate)
        {
            InitializeComponent();
            _pointsRedemptionData.AvailablePoints = availablePoints;
            _pointsRedemptionData.ExchangeRate = exchangeRate > 0 ? exchangeRate : decimal.One;
            _pointsRedemptionData.PointValue = loyalityPointsDefData != null ? loyalityPointsDefData.PointsValue : 0;
            spPoints.DataContext = _pointsRedemptionData;
            txtRedimPoints.Focus();
        }
    }
}
