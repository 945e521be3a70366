/*
 * Round-trip tests for PlayFabConverter. Each test builds a game object, mostly from the shared
 * fixtures, and converts it with ToPlayFab or ToPlayFabTitleData. It then reads the result back
 * with the matching reader and checks that the values survived. Referenced templates must come
 * back as the very instances the lookups hold, which is checked with Assert.Same, not as equal
 * copies. Instance tests share one purchase date and the AssertInstance helper, which also checks
 * that RemainingUses follows the template's MaxUses.
 */
using PlayFab.ClientModels;
using PlayFabIntegration.API;
using PlayFabIntegration.DataModel;
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Xunit;
using static PlayFabIntegration.Tests.Items;

namespace PlayFabIntegration.Tests
{
    /// <summary>
    /// Each job: an object written with ToPlayFab and read back with the matching To… call keeps its values.
    /// </summary>
    public class JobTests
    {
        /// <summary>
        /// A UTC time with hours and minutes set, so a trip that dropped the time of day or shifted
        /// the zone would be caught.
        /// </summary>
        private static readonly DateTime Bought = new DateTime(2026, 12, 1, 8, 30, 0, DateTimeKind.Utc);

        [Fact]
        public void ItemRarity()
        {
            // A rarity of its own, with every channel different and alpha 0.75, so a swapped or
            // dropped channel is caught.
            ItemRarityDBO rarity = new ItemRarityDBO("epic", "Epic", "Rare finds", new Color(0.6f, 0.2f, 1f, 0.75f));

            ItemRarityDBO read = PlayFabConverter.ToItemRarity(PlayFabConverter.ToPlayFabTitleData(rarity));

            Assert.Equal("epic", read.Key);
            Assert.Equal("Epic", read.Name);
            Assert.Equal("Rare finds", read.Description);
            // Channels are compared as exact floats, so the trip must not round them.
            Assert.Equal(new[] { 0.6f, 0.2f, 1f, 0.75f }, new[] { read.FontColor.r, read.FontColor.g, read.FontColor.b, read.FontColor.a });
        }

        [Fact]
        public void MaterialTemplate()
        {
            MaterialTemplateDBO read = PlayFabConverter.ToMaterialTemplate(PlayFabConverter.ToPlayFab(Cloth), Rarities());

            Assert.Equal(new[] { "cloth", "Cloth", "Soft cloth", "Icons/Cloth" }, new[] { read.Key, read.Name, read.Description, read.IconPath });
            // Same, not Equal: the reader must return the lookup's own rarity object.
            Assert.Same(Rare, read.Rarity);
        }

        [Fact]
        public void CostumeItemTemplate()
        {
            CostumeItemTemplateDBO read = PlayFabConverter.ToCostumeItemTemplate(PlayFabConverter.ToPlayFab(Jacket), ByKey(Cloth), Rarities());

            Assert.Equal(new[] { "jacket", "Jacket", "A red jacket", "Icons/Jacket", "Prefabs/Jacket" }, new[] { read.Key, read.Name, read.Description, read.IconPath, read.PrefabPath });
            Assert.Equal((CostumeSlot)2, read.CostumeSlot);
            Assert.Same(Rare, read.Rarity);
            // Dictionary equality compares entries, and MaterialTemplateDBO keeps reference
            // equality, so the read-back key must be the Cloth fixture itself.
            Assert.Equal(new Dictionary<MaterialTemplateDBO, int> { [Cloth] = 3 }, read.RequiredMaterials);
        }

        [Fact]
        public void MoveCardTemplate()
        {
            MoveCardTemplateDBO read = PlayFabConverter.ToMoveCardTemplate(PlayFabConverter.ToPlayFab(Combo), Rarities(), MoveDefinitions());

            Assert.Equal(new[] { "combo", "Combo", "Kick, then jab", "Icons/Combo", "Prefabs/Combo", "K,P" }, new[] { read.Key, read.Name, read.Description, read.IconPath, read.PrefabPath, read.ValidationInputCode });
            Assert.Equal((MoveType)1, read.MoveType);
            Assert.Equal(4, read.RequiredLevel);
            Assert.Same(Rare, read.Rarity);
            // Assert.Single requires exactly one stance, and that stance must be 1.
            Assert.Equal((CombatStances)1, Assert.Single(read.Moves).Key);
            // Order counts: Kick before Jab, as the template lists them.
            Assert.Equal(new[] { Kick, Jab }, read.Moves[(CombatStances)1]);
        }

        [Fact]
        public void CharacterInformationTemplate()
        {
            CharacterInformationTemplateDBO read = PlayFabConverter.ToCharacterInformationTemplate(PlayFabConverter.ToPlayFab(Boxer), ByKey(Jacket), ByKey(Combo));

            Assert.Equal(new[] { "boxer", "Boxer", "Fights with fists", "Icons/Boxer", "Prefabs/Boxer" }, new[] { read.Key, read.Name, read.Description, read.IconPath, read.PrefabPath });
            // The array and the list are compared element by element, by reference, since
            // templates do not override Equals.
            Assert.Equal(new[] { Jacket }, read.DefaultCostume.Slots);
            Assert.Equal(new[] { Combo }, read.DefaultMoveSet.Slots);
        }

        [Fact]
        public void CharacterUnlockTemplate()
        {
            CharacterUnlockTemplateDBO read = PlayFabConverter.ToCharacterUnlockTemplate(PlayFabConverter.ToPlayFab(BoxerUnlock), ByKey(Boxer));

            Assert.Equal(new[] { "boxer-unlock", "Boxer unlock", "Unlocks the boxer" }, new[] { read.Key, read.Name, read.Description });
            Assert.Same(Boxer, read.Character);
        }

        [Fact]
        public void ChestTemplate()
        {
            ChestTemplateDBO read = PlayFabConverter.ToChestTemplate(PlayFabConverter.ToPlayFab(GoldChest));

            Assert.Equal(new[] { "gold", "Gold chest", "Shiny", "Icons/Gold", "Prefabs/Gold" }, new[] { read.Key, read.Name, read.Description, read.IconPath, read.PrefabPath });
            Assert.Equal(5000000000L, read.UnlockTime);
        }

        [Fact]
        public void CharacterInformation()
        {
            // One costume set holds Jacket and one is empty, and the move set holds Combo twice,
            // so empty lists and duplicates are both covered.
            CharacterInformationDBO character = new CharacterInformationDBO("c1", "My boxer", Boxer, 1234,
                new List<CostumeSet> { new CostumeSet(new List<CostumeItemTemplateDBO> { Jacket }), new CostumeSet(new List<CostumeItemTemplateDBO>()) },
                new List<MoveSet> { new MoveSet(new List<MoveCardTemplateDBO> { Combo, Combo }) });

            CharacterInformationDBO read = PlayFabConverter.ToCharacterInformation(PlayFabConverter.ToPlayFab(character), ByKey(Boxer), ByKey(Jacket), ByKey(Combo));

            Assert.Equal(new[] { "c1", "My boxer" }, new[] { read.Key, read.Name });
            Assert.Same(Boxer, read.Template);
            Assert.Equal(1234, read.Elo);
            Assert.Equal(new[] { new[] { Jacket }, new CostumeItemTemplateDBO[0] }, read.CustomCostumes.Select(set => set.Slots.ToArray()));
            Assert.Equal(new[] { Combo, Combo }, Assert.Single(read.CustomMoveSets).Slots);
            // The character has no purchase date, and its template has no MaxUses, so both read
            // back as null.
            Assert.Null(read.PurchaseDate);
            Assert.Null(read.RemainingUses);
        }

        [Fact]
        public void CharacterUnlock()
        {
            // The unlock template has MaxUses 1, so the 1 passed here is kept.
            ItemInstance item = PlayFabConverter.ToPlayFab(new CharacterUnlockDBO("u1", "Boxer unlock", BoxerUnlock, Bought, 1));

            // The same item instance is read by ToCharacterUnlock and by a ToCharacterInformation
            // overload that takes an unlock lookup, and both results must match.
            foreach (CharacterUnlockDBO read in new[] { PlayFabConverter.ToCharacterUnlock(item, ByKey(BoxerUnlock)), PlayFabConverter.ToCharacterInformation(item, ByKey(BoxerUnlock)) })
                AssertInstance(read, "u1", "Boxer unlock", BoxerUnlock, 1);
        }

        [Fact]
        public void Chest()
        {
            ChestDBO read = PlayFabConverter.ToChest(PlayFabConverter.ToPlayFab(new ChestDBO("ch1", "Gold chest", GoldChest, Bought, 1)), ByKey(GoldChest));

            AssertInstance(read, "ch1", "Gold chest", GoldChest, 1);
        }

        [Fact]
        public void Material()
        {
            // Cloth has MaxUses 1, so 7 remaining uses must come back as 7.
            MaterialDBO read = PlayFabConverter.ToMaterial(PlayFabConverter.ToPlayFab(new MaterialDBO("m1", "Cloth", Cloth, Bought, 7)), ByKey(Cloth));

            AssertInstance(read, "m1", "Cloth", Cloth, 7);
        }

        [Fact]
        public void MoveCard()
        {
            // Combo has no MaxUses, so null goes in and null is expected back.
            MoveCardDBO read = PlayFabConverter.ToMoveCard(PlayFabConverter.ToPlayFab(new MoveCardDBO("mc1", "Combo", Combo, Bought, null)), ByKey(Combo));

            AssertInstance(read, "mc1", "Combo", Combo, null);
        }

        /// <summary>
        /// Checks key and name, that the template is the lookup's instance, the shared purchase
        /// date, and the expected RemainingUses.
        /// </summary>
        private static void AssertInstance<T>(ItemInstanceDBO<T> read, string key, string name, T template, int? remainingUses) where T : ItemTemplateDBO
        {
            Assert.Equal(new[] { key, name }, new[] { read.Key, read.Name });
            Assert.Same(template, read.Template);
            Assert.Equal(Bought, read.PurchaseDate);
            Assert.Equal(remainingUses, read.RemainingUses);
        }
    }
}
