/*
 * A rarity's key, display name, description and font colour, fixed at construction; templates hold
 * a reference to one shared object rather than their own values.
 */
using UnityEngine;

namespace PlayFabIntegration.DataModel
{
    /// <summary>
    /// A rarity of items, kept as TitleData.
    /// </summary>
    public class ItemRarityDBO
    {
        public string Key { get; }
        public string Name { get; }
        public string Description { get; }
        public Color FontColor { get; }

        public ItemRarityDBO(string key, string name, string description, Color fontColor)
        {
            Key = key;
            Name = name;
            Description = description;
            FontColor = fontColor;
        }
    }
}
