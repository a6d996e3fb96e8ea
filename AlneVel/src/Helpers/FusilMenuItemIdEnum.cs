namespace AlneVel.Helpers
{
    /// <summary>
    /// The menu ids of the luggage and hall screens, as the main menu's click helper hands them to
    /// OthersUCMenuHelper (transactions, reports and the hall tool).
    /// </summary>
    public enum FusilMenuItemIdEnum
    {
        LuggageBookingTransaction = 9211,
        LuggageDeliveryTransaction = 9213,
        LuggageBookingReport = 9221,
        LuggageDeliveryReport = 9223,
        LuggagePendingReport = 9224,
        LuggageDailyCollectionReport = 9226,
        LuggageUnsettlementReport = 9228,
        LuggageSettlementReport = 9229,
        LuggageUserShiftWiseCollectionReport = 9231,
        InCountingTransaction = 9241,
        OutCountingTransaction = 9243,
        InOutCountingTransaction = 9245,
        HallConfigurationTool = 9248,
        InCountingReport = 9251,
        OutCountingReport = 9253,
        RemainingPersonCountingReport = 9255,
        HallDailyCollectionReport = 9257,
        HallUnSettlementReport = 9259,
        HallSettlementReport = 9261,
        UserShiftWiseInOutReport = 9263
    }
}
