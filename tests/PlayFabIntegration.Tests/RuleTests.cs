/*
 * Tests PlayFabConverter's guard rules between the DBO types and PlayFab's CatalogItem,
 * ItemInstance and title-data shapes. Each check starts from a valid PlayFab object that ToPlayFab
 * builds from an Items fixture. It then changes one thing, such as the class, a setting or a
 * lookup dictionary, and expects the matching To* reader to reject it. The lookups come from the
 * Items helpers Rarities, MoveDefinitions and ByKey. Passing an empty dictionary in their place is
 * how the missing-key cases are triggered.
 */
using PlayFab.ClientModels;
using PlayFabIntegration.API;
using PlayFabIntegration.DataModel;
using System;
using System.Collections.Generic;
using Xunit;
using static PlayFabIntegration.Tests.Items;

namespace PlayFabIntegration.Tests
{
    /// <summary>
    /// The rules the jobs rest on: null handling, ItemClass checks, the project's catalog settings and lookups by key.
    /// </summary>
    public class RuleTests
    {
        /// <summary>
        /// Each listed writer and reader must return null for a null input rather than throw. The
        /// lookup arguments are real dictionaries, so a null result cannot come from a failed
        /// lookup.
        /// </summary>
        [Fact]
        public void NullGivesNullAndAnotherItemClassThrowsNamingItsItemId()
        {
            // Writers get a null DBO cast to their type so the right overload is picked, and
            // readers get null as the PlayFab object. ToCharacterInformation appears twice: once
            // with the boxer, jacket and combo lookups, and once with only the unlock lookup.
            object[] fromNull =
            {
                PlayFabConverter.ToPlayFab((ItemRarityDBO)null), PlayFabConverter.ToPlayFabTitleData(null),
                PlayFabConverter.ToItemRarity((string)null), PlayFabConverter.ToItemRarity((IDictionary<string, object>)null),
                PlayFabConverter.ToPlayFab((MaterialTemplateDBO)null), PlayFabConverter.ToMaterialTemplate(null, Rarities()),
                PlayFabConverter.ToPlayFab((CostumeItemTemplateDBO)null), PlayFabConverter.ToCostumeItemTemplate(null, ByKey(Cloth), Rarities()),
                PlayFabConverter.ToPlayFab((MoveCardTemplateDBO)null), PlayFabConverter.ToMoveCardTemplate(null, Rarities(), MoveDefinitions()),
                PlayFabConverter.ToPlayFab((CharacterInformationTemplateDBO)null), PlayFabConverter.ToCharacterInformationTemplate(null, ByKey(Jacket), ByKey(Combo)),
                PlayFabConverter.ToPlayFab((CharacterUnlockTemplateDBO)null), PlayFabConverter.ToCharacterUnlockTemplate(null, ByKey(Boxer)),
                PlayFabConverter.ToPlayFab((ChestTemplateDBO)null), PlayFabConverter.ToChestTemplate(null),
                PlayFabConverter.ToPlayFab((CharacterInformationDBO)null), PlayFabConverter.ToCharacterInformation(null, ByKey(Boxer), ByKey(Jacket), ByKey(Combo)),
                PlayFabConverter.ToPlayFab((CharacterUnlockDBO)null), PlayFabConverter.ToCharacterUnlock(null, ByKey(BoxerUnlock)), PlayFabConverter.ToCharacterInformation(null, ByKey(BoxerUnlock)),
                PlayFabConverter.ToPlayFab((ChestDBO)null), PlayFabConverter.ToChest(null, ByKey(GoldChest)),
                PlayFabConverter.ToPlayFab((MaterialDBO)null), PlayFabConverter.ToMaterial(null, ByKey(Cloth)),
                PlayFabConverter.ToPlayFab((MoveCardDBO)null), PlayFabConverter.ToMoveCard(null, ByKey(Combo)),
            };
            // Assert.All fails on the first non-null entry and reports its index in this array.
            Assert.All(fromNull, Assert.Null);

            // This valid chest catalog item and chest instance are the wrong-class input for each
            // non-chest reader. The two chest readers instead get cloth-based items.
            CatalogItem chestTemplate = PlayFabConverter.ToPlayFab(GoldChest);
            ItemInstance chest = PlayFabConverter.ToPlayFab(new ChestDBO("ch1", "Gold chest", GoldChest, null, 1));
            (string, Action)[] wrongClass =
            {
                ("gold", () => PlayFabConverter.ToMaterialTemplate(chestTemplate, Rarities())),
                ("gold", () => PlayFabConverter.ToCostumeItemTemplate(chestTemplate, ByKey(Cloth), Rarities())),
                ("gold", () => PlayFabConverter.ToMoveCardTemplate(chestTemplate, Rarities(), MoveDefinitions())),
                ("gold", () => PlayFabConverter.ToCharacterInformationTemplate(chestTemplate, ByKey(Jacket), ByKey(Combo))),
                ("gold", () => PlayFabConverter.ToCharacterUnlockTemplate(chestTemplate, ByKey(Boxer))),
                ("cloth", () => PlayFabConverter.ToChestTemplate(PlayFabConverter.ToPlayFab(Cloth))),
                ("gold", () => PlayFabConverter.ToCharacterInformation(chest, ByKey(Boxer), ByKey(Jacket), ByKey(Combo))),
                ("gold", () => PlayFabConverter.ToCharacterInformation(chest, ByKey(BoxerUnlock))),
                ("gold", () => PlayFabConverter.ToCharacterUnlock(chest, ByKey(BoxerUnlock))),
                ("gold", () => PlayFabConverter.ToMaterial(chest, ByKey(Cloth))),
                ("gold", () => PlayFabConverter.ToMoveCard(chest, ByKey(Combo))),
                ("cloth", () => PlayFabConverter.ToChest(PlayFabConverter.ToPlayFab(new MaterialDBO("m1", "Cloth", Cloth, null, 1)), ByKey(GoldChest))),
            };
            // The expected id is the catalog ItemId, so for the chest instance the message names
            // "gold" from its template, not the instance id "ch1". EndsWith pins only the suffix
            // and leaves the rest of the message free.
            foreach ((string itemId, Action convert) in wrongClass)
                Assert.EndsWith("| ItemId = " + itemId, Assert.Throws<InvalidCastException>(convert).Message);
        }

        [Fact]
        public void TitleDataOfAnotherItemClassThrowsNamingItsItemId()
        {
            // The title-data reader parses JSON and rejects it by its ItemClass. "Chest" is not
            // accepted here, so it throws the same InvalidCastException and suffix as the catalog
            // readers.
            InvalidCastException e = Assert.Throws<InvalidCastException>(() => PlayFabConverter.ToItemRarity("{\"ItemClass\":\"Chest\",\"ItemId\":\"gold\",\"Name\":\"Gold\"}"));

            Assert.EndsWith("| ItemId = gold", e.Message);
        }

        [Fact]
        public void SettingsThatDifferFromTheProjectsThrow()
        {
            // Each item is converted from a valid fixture, so only the one property set on the
            // next line differs from what the converter writes, and that one change must be enough
            // for rejection.
            CatalogItem tradable = PlayFabConverter.ToPlayFab(Cloth);
            tradable.IsTradable = true;
            CatalogItem stackable = PlayFabConverter.ToPlayFab(Jacket);
            stackable.IsStackable = true;
            CatalogItem expiring = PlayFabConverter.ToPlayFab(Combo);
            // Setting Consumable fields directly relies on ToPlayFab filling Consumable for these
            // fixtures. PlayFab counts UsagePeriod in seconds, so 3600 is one hour.
            expiring.Consumable.UsagePeriod = 3600;
            CatalogItem counted = PlayFabConverter.ToPlayFab(Boxer);
            counted.Consumable.UsageCount = 1;
            CatalogItem noToken = PlayFabConverter.ToPlayFab(BoxerUnlock);
            noToken.CanBecomeCharacter = false;
            CatalogItem grouped = PlayFabConverter.ToPlayFab(GoldChest);
            grouped.Consumable.UsagePeriodGroup = "daily";
            // The six readers are each paired with a different setting, so each assertion shows
            // that one setting is checked by one reader.
            Assert.Throws<InvalidCastException>(() => PlayFabConverter.ToMaterialTemplate(tradable, Rarities()));
            Assert.Throws<InvalidCastException>(() => PlayFabConverter.ToCostumeItemTemplate(stackable, ByKey(Cloth), Rarities()));
            Assert.Throws<InvalidCastException>(() => PlayFabConverter.ToMoveCardTemplate(expiring, Rarities(), MoveDefinitions()));
            Assert.Throws<InvalidCastException>(() => PlayFabConverter.ToCharacterInformationTemplate(counted, ByKey(Jacket), ByKey(Combo)));
            Assert.Throws<InvalidCastException>(() => PlayFabConverter.ToCharacterUnlockTemplate(noToken, ByKey(Boxer)));
            Assert.Throws<InvalidCastException>(() => PlayFabConverter.ToChestTemplate(grouped));

            // Instances are checked the same way through RemainingUses: move cards and characters
            // must reject a use count.
            ItemInstance moveCard = PlayFabConverter.ToPlayFab(new MoveCardDBO("mc1", "Combo", Combo, null, null));
            moveCard.RemainingUses = 3;
            ItemInstance character = PlayFabConverter.ToPlayFab(new CharacterInformationDBO("c1", "My boxer", Boxer, 1000, new List<CostumeSet>(), new List<MoveSet>()));
            character.RemainingUses = 1;
            ItemInstance stack = PlayFabConverter.ToPlayFab(new MaterialDBO("m1", "Cloth", Cloth, null, null));
            stack.RemainingUses = 5;
            Assert.Throws<InvalidCastException>(() => PlayFabConverter.ToMoveCard(moveCard, ByKey(Combo)));
            Assert.Throws<InvalidCastException>(() => PlayFabConverter.ToCharacterInformation(character, ByKey(Boxer), ByKey(Jacket), ByKey(Combo)));
            // A material accepts a use count and carries it through unchanged, 5 in and 5 out.
            Assert.Equal(5, PlayFabConverter.ToMaterial(stack, ByKey(Cloth)).RemainingUses);
        }

        [Fact]
        public void EmptyAndUnknownSetKeysAreSkippedWhileOtherUnknownKeysThrow()
        {
            CatalogItem boxer = PlayFabConverter.ToPlayFab(Boxer);
            // CustomData is replaced by hand so the set arrays hold an empty string and keys that
            // the lookups passed below lack: "hat" and "sweep".
            boxer.CustomData = "{\"IconPath\":\"Icons/Boxer\",\"PrefabPath\":\"Prefabs/Boxer\",\"DefaultCostume\":[\"\",\"hat\",\"jacket\"],\"DefaultMoveSet\":[\"combo\",\"\",\"sweep\"]}";
            CharacterInformationTemplateDBO read = PlayFabConverter.ToCharacterInformationTemplate(boxer, ByKey(Jacket), ByKey(Combo));
            // Slots are compacted, not kept by position. From ["", "hat", "jacket"] with only
            // jacket known, "" and "hat" are dropped and Jacket is the only slot.
            Assert.Equal(new[] { Jacket }, read.DefaultCostume.Slots);
            // Likewise ["combo", "", "sweep"] yields only Combo, because the lookup knows only
            // combo.
            Assert.Equal(new[] { Combo }, read.DefaultMoveSet.Slots);

            // Outside the default sets nothing is skipped. An empty rarity, material, move or
            // character dictionary makes each reader throw KeyNotFoundException, for the templates
            // and for the material instance alike.
            Assert.Throws<KeyNotFoundException>(() => PlayFabConverter.ToMaterialTemplate(PlayFabConverter.ToPlayFab(Cloth), new Dictionary<string, ItemRarityDBO>()));
            Assert.Throws<KeyNotFoundException>(() => PlayFabConverter.ToCostumeItemTemplate(PlayFabConverter.ToPlayFab(Jacket), new Dictionary<string, MaterialTemplateDBO>(), Rarities()));
            Assert.Throws<KeyNotFoundException>(() => PlayFabConverter.ToMoveCardTemplate(PlayFabConverter.ToPlayFab(Combo), Rarities(), new Dictionary<string, MoveInfo>()));
            Assert.Throws<KeyNotFoundException>(() => PlayFabConverter.ToCharacterUnlockTemplate(PlayFabConverter.ToPlayFab(BoxerUnlock), new Dictionary<string, CharacterInformationTemplateDBO>()));
            Assert.Throws<KeyNotFoundException>(() => PlayFabConverter.ToMaterial(PlayFabConverter.ToPlayFab(new MaterialDBO("m1", "Cloth", Cloth, null, 2)), new Dictionary<string, MaterialTemplateDBO>()));
        }
    }
}
