/*
 * Holds a move card template: icon and prefab paths, rarity, move type, required level, input code
 * and the moves it grants for each combat stance. It has no MaxUses, so cards made from it carry
 * no remaining uses.
 */
using System.Collections.Generic;

namespace PlayFabIntegration.DataModel
{
    /// <summary>
    /// A move card: the moves it gives, for each combat stance.
    /// </summary>
    public class MoveCardTemplateDBO : ItemTemplateDBO
    {
        public string IconPath { get; }
        public string PrefabPath { get; }
        public ItemRarityDBO Rarity { get; }
        public MoveType MoveType { get; }
        public int RequiredLevel { get; }
        public string ValidationInputCode { get; }
        /// <summary>
        /// The moves of each stance, in order.
        /// </summary>
        public Dictionary<CombatStances, List<MoveInfo>> Moves { get; }

        public MoveCardTemplateDBO(string key, string name, string description, string iconPath, string prefabPath, ItemRarityDBO rarity, MoveType moveType, int requiredLevel, string validationInputCode, Dictionary<CombatStances, List<MoveInfo>> moves)
            : base(key, name, description, false, new ConsumableInformation(null, null, null))
        {
            IconPath = iconPath;
            PrefabPath = prefabPath;
            Rarity = rarity;
            MoveType = moveType;
            RequiredLevel = requiredLevel;
            ValidationInputCode = validationInputCode;
            // The dictionary is stored as passed, not copied, so later changes by the caller show
            // through.
            Moves = moves;
        }
    }
}
