using System.Collections.Generic;

namespace PlayFabIntegration.DataModel
{
    /// <summary>
    /// A costume item worn in a <see cref="PlayFabIntegration.DataModel.CostumeSlot"/>, crafted from materials.
    /// </summary>
    public class CostumeItemTemplateDBO : ItemTemplateDBO
    {
        public string IconPath { get; }
        public string PrefabPath { get; }
        public ItemRarityDBO Rarity { get; }
        public CostumeSlot CostumeSlot { get; }
        /// <summary>
        /// Materials needed to craft the item, with their amounts.
        /// </summary>
        public Dictionary<MaterialTemplateDBO, int> RequiredMaterials { get; }

        public CostumeItemTemplateDBO(string key, string name, string description, string iconPath, string prefabPath, ItemRarityDBO rarity, CostumeSlot costumeSlot, Dictionary<MaterialTemplateDBO, int> requiredMaterials)
            : base(key, name, description, false, new ConsumableInformation(null, null, null))
        {
            IconPath = iconPath;
            PrefabPath = prefabPath;
            Rarity = rarity;
            CostumeSlot = costumeSlot;
            RequiredMaterials = requiredMaterials;
        }
    }
}
