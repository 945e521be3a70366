namespace PlayFabIntegration.DataModel
{
    /// <summary>
    /// A crafting material. Its stacks count their remaining uses.
    /// </summary>
    public class MaterialTemplateDBO : ItemTemplateDBO
    {
        public string IconPath { get; }
        public ItemRarityDBO Rarity { get; }

        public MaterialTemplateDBO(string key, string name, string description, string iconPath, ItemRarityDBO rarity)
            : base(key, name, description, false, new ConsumableInformation(1, null, null))
        {
            IconPath = iconPath;
            Rarity = rarity;
        }
    }
}
