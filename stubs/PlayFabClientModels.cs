// Stand-in for the PlayFab C# SDK's client models (PlayFab.ClientModels), which no registry here
// serves: only the members that PlayFabIntegration calls.
using System;
using System.Collections.Generic;

namespace PlayFab.ClientModels
{
    /// <summary>
    /// An item in a player's inventory, as the backend sends it.
    /// </summary>
    public class ItemInstance
    {
        public string ItemClass;
        public string ItemId;
        public string ItemInstanceId;
        public string DisplayName;
        public Dictionary<string, string> CustomData;
        public DateTime? PurchaseDate;
        public int? RemainingUses;
    }

    /// <summary>
    /// An item of the title's catalog, as the backend sends it.
    /// </summary>
    public class CatalogItem
    {
        public string ItemId;
        public string ItemClass;
        public string DisplayName;
        public string Description;
        public string CustomData;
        public bool IsTradable;
        public bool IsStackable;
        public bool CanBecomeCharacter;
        public CatalogItemConsumableInfo Consumable;
    }

    /// <summary>
    /// How a catalog item is used up.
    /// </summary>
    public class CatalogItemConsumableInfo
    {
        public uint? UsageCount;
        public uint? UsagePeriod;
        public string UsagePeriodGroup;
    }
}
