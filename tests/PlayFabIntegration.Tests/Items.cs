/*
 * Shared fixtures for the round-trip tests: one rarity, material, costume, move card, character,
 * unlock and chest template, referring to each other. Tests compare read-back references with
 * Assert.Same against these objects, so the lookups below must hand back these exact instances.
 */
using PlayFabIntegration.DataModel;
using System.Collections.Generic;
using UnityEngine;

namespace PlayFabIntegration.Tests
{
    /// <summary>
    /// The game's objects that the tests convert, and the lookups a caller hands the converter.
    /// </summary>
    internal static class Items
    {
        public static readonly ItemRarityDBO Rare = new ItemRarityDBO("rare", "Rare", "Seldom found", new Color(0.2f, 0.4f, 1f, 1f));
        public static readonly MaterialTemplateDBO Cloth = new MaterialTemplateDBO("cloth", "Cloth", "Soft cloth", "Icons/Cloth", Rare);
        /// <summary>
        /// Slot 2, and later move type 1 and stance 1, are non-zero, so a value lost on the trip
        /// and read back as 0 would not match.
        /// </summary>
        public static readonly CostumeItemTemplateDBO Jacket = new CostumeItemTemplateDBO("jacket", "Jacket", "A red jacket", "Icons/Jacket", "Prefabs/Jacket", Rare, (CostumeSlot)2,
            new Dictionary<MaterialTemplateDBO, int> { [Cloth] = 3 });
        public static readonly MoveInfo Jab = new MoveInfo { moveName = "Jab" };
        public static readonly MoveInfo Kick = new MoveInfo { moveName = "Kick" };
        public static readonly MoveCardTemplateDBO Combo = new MoveCardTemplateDBO("combo", "Combo", "Kick, then jab", "Icons/Combo", "Prefabs/Combo", Rare, (MoveType)1, 4, "K,P",
            new Dictionary<CombatStances, List<MoveInfo>> { [(CombatStances)1] = new List<MoveInfo> { Kick, Jab } });
        public static readonly CharacterInformationTemplateDBO Boxer = new CharacterInformationTemplateDBO("boxer", "Boxer", "Fights with fists", "Icons/Boxer", "Prefabs/Boxer",
            new CostumeSet(new List<CostumeItemTemplateDBO> { Jacket }), new MoveSet(new List<MoveCardTemplateDBO> { Combo }));
        public static readonly CharacterUnlockTemplateDBO BoxerUnlock = new CharacterUnlockTemplateDBO("boxer-unlock", "Boxer unlock", "Unlocks the boxer", Boxer);
        /// <summary>
        /// An unlock time above int's maximum of 2147483647 checks that the full long survives the
        /// trip.
        /// </summary>
        public static readonly ChestTemplateDBO GoldChest = new ChestTemplateDBO("gold", "Gold chest", "Shiny", "Icons/Gold", "Prefabs/Gold", 5000000000L);

        /// <summary>
        /// Builds a new dictionary on each call, so a test that changes its lookup cannot affect
        /// another test.
        /// </summary>
        public static Dictionary<string, ItemRarityDBO> Rarities()
        {
            return new Dictionary<string, ItemRarityDBO> { [Rare.Key] = Rare };
        }

        public static Dictionary<string, MoveInfo> MoveDefinitions()
        {
            return new Dictionary<string, MoveInfo> { [Jab.moveName] = Jab, [Kick.moveName] = Kick };
        }

        /// <summary>
        /// Wraps one template in a lookup keyed by its Key, the form the readers take for resolving
        /// references.
        /// </summary>
        public static Dictionary<string, T> ByKey<T>(T template) where T : ItemTemplateDBO
        {
            return new Dictionary<string, T> { [template.Key] = template };
        }
    }
}
