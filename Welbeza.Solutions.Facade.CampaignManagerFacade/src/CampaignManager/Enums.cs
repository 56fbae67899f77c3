namespace Welbeza.Solutions.Facade.CampaignManagerFacade.CampaignManager
{
    /// <summary>
    /// Offer Access Constants
    /// </summary>
    public enum OfferAccessConstant
    {
        /// <summary>
        /// The values run 1 to 4 with no gaps and no bit flags. They are distinct levels, so they
        /// cannot be combined with |.
        /// </summary>
        CanRead = 1,
        CanCopy = 2,
        CanLock = 3,
        CanWrite = 4,
    }

    /// <summary>
    /// Aggregate function
    /// </summary>
    public enum AggregateFunction
    {
        /// <summary>
        /// Count
        /// </summary>
        COUNT,
        /// <summary>
        /// SUM
        /// </summary>
        SUM,
        /// <summary>
        /// Average
        /// </summary>
        AVERAGE,
        /// <summary>
        /// Maximum
        /// </summary>
        MAXIMUM,
        /// <summary>
        /// Minimum
        /// </summary>
        MINIMUM,

    }

}
