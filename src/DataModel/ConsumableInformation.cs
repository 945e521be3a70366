namespace PlayFabIntegration.DataModel
{
    /// <summary>
    /// How an item of a template is used up, as the project manages it for each template type.
    /// </summary>
    public class ConsumableInformation
    {
        /// <summary>
        /// Uses an item has; null if it is not consumable.
        /// </summary>
        public uint? MaxUses { get; }
        /// <summary>
        /// Seconds an item lasts; null if it does not expire.
        /// </summary>
        public uint? MaxDuration { get; }
        public string CombinedDurationGroup { get; }

        public ConsumableInformation(uint? maxUses, uint? maxDuration, string combinedDurationGroup)
        {
            MaxUses = maxUses;
            MaxDuration = maxDuration;
            CombinedDurationGroup = combinedDurationGroup;
        }
    }
}
