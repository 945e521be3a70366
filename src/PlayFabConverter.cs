/*
 * Converts the game's inventory and catalog objects to and from PlayFab's CatalogItem,
 * ItemInstance and TitleData forms. Readers check the stored ItemClass string, pull extra fields
 * out of CustomData JSON and resolve keys through lookup dictionaries the caller has already
 * filled. They throw InvalidCastException when the rebuilt object's own rules disagree with what
 * PlayFab holds. Writers reverse this: they stamp the class string and store only the keys of
 * referenced templates, so the same dictionaries are needed to read the data back. The lookups set
 * an order of loading: rarities first, then materials, costume items and move cards, then
 * character and unlock templates, and player instances last.
 */
using PlayFab.ClientModels;
using PlayFab.Json;
using PlayFabIntegration.DataModel;
using System;
using System.Collections.Generic;
using UnityEngine;

namespace PlayFabIntegration.API
{
    public static class PlayFabConverter
    {
        /// <summary>
        /// Kind tags that the ToPlayFab writers put in ItemClass and that the readers compare with
        /// string.Equals, which is case-sensitive. Renaming one makes every item already stored
        /// under the old text fail its reader with InvalidCastException.
        /// </summary>
        public static readonly string ItemClass_CharacterInformationDBO = "CharacterInformation";
        public static readonly string ItemClass_CharacterInformationTemplateDBO = "CharacterInformationTemplate";
        public static readonly string ItemClass_CharacterUnlockDBO = "CharacterUnlock";
        public static readonly string ItemClass_CharacterUnlockTemplateDBO = "CharacterUnlockTemplate";
        public static readonly string ItemClass_ChestDBO = "Chest";
        public static readonly string ItemClass_ChestTemplateDBO = "ChestTemplate";
        public static readonly string ItemClass_CostumeItemTemplateDBO = "CostumeItemTemplate";
        /// <summary>
        /// The rarity tag is kept inside the TitleData JSON under the ItemClass key, because
        /// rarities travel as TitleData strings rather than as PlayFab items.
        /// </summary>
        public static readonly string ItemClass_ItemRarityDBO = "ItemRarity";
        public static readonly string ItemClass_MaterialDBO = "Material";
        public static readonly string ItemClass_MaterialTemplateDBO = "MaterialTemplate";
        public static readonly string ItemClass_MoveCardDBO = "MoveCard";
        public static readonly string ItemClass_MoveCardTemplateDBO = "MoveCardTemplate";

        /// <summary>
        /// JSON and CustomData keys shared by the readers and writers below. Each key must stay the
        /// same on both sides: changing one orphans data written under the old name, and the
        /// reader's indexer then fails on the missing key.
        /// </summary>
        public static readonly string CustomData_Amount = "Amount";
        public static readonly string CustomData_CharacterTemplateId = "CharacterTemplateId";
        /// <summary>
        /// Channel keys for colour objects, used by ToJson(Color), ToColor and their Color32
        /// counterparts; for example, red is stored under R.
        /// </summary>
        public static readonly string CustomData_Color_Alpha = "A";
        public static readonly string CustomData_Color_Blue = "B";
        public static readonly string CustomData_Color_Green = "G";
        public static readonly string CustomData_Color_Red = "R";
        public static readonly string CustomData_CombatStance = "CombatStance";
        public static readonly string CustomData_CostumeSlot = "CostumeSlot";
        public static readonly string CustomData_Crafting_RequiredMaterials = "RequiredMaterials";
        /// <summary>
        /// In character template JSON, DefaultCostume and DefaultMoveSet each hold an array of
        /// template keys, not whole objects.
        /// </summary>
        public static readonly string CustomData_DefaultCostume = "DefaultCostume";
        public static readonly string CustomData_DefaultMoveSet = "DefaultMoveSet";
        public static readonly string CustomData_Description = "Description";
        public static readonly string CustomData_Elo = "Elo";
        public static readonly string CustomData_FontColor = "FontColor";
        public static readonly string CustomData_IconPath = "IconPath";
        public static readonly string CustomData_ItemClass = "ItemClass";
        public static readonly string CustomData_ItemId = "ItemId";
        public static readonly string CustomData_MaterialId = "MaterialId";
        /// <summary>
        /// Moves is used at two levels in move-card JSON: for the outer list of stance entries and
        /// for each stance's list of move names.
        /// </summary>
        public static readonly string CustomData_Moves = "Moves";
        public static readonly string CustomData_MoveType = "MoveType";
        public static readonly string CustomData_Name = "Name";
        public static readonly string CustomData_PrefabPath = "PrefabPath";
        public static readonly string CustomData_CustomCostumes = "CustomCostumes";
        public static readonly string CustomData_CustomMoveSets = "CustomMoveSets";
        public static readonly string CustomData_RarityId = "RarityId";
        public static readonly string CustomData_RequiredLevel = "RequiredLevel";
        public static readonly string CustomData_TemplateId = "Template";
        public static readonly string CustomData_UnlockTime = "UnlockTime";
        public static readonly string CustomData_ValidationInputCode = "ValidationInputCode";

        /// <summary>
        /// Rebuilds a player's character from an ItemInstance. An instance's CustomData is a
        /// string-to-string map, unlike a catalog item's single JSON string, so Elo is parsed from
        /// text and each list is a JSON array stored as a string. Each inner array holds template
        /// keys that ToCostumeSet and ToMoveSet resolve, and the character's own template is found
        /// by the item's ItemId.
        /// </summary>
        public static CharacterInformationDBO ToCharacterInformation(ItemInstance item, IDictionary<string, CharacterInformationTemplateDBO> characterInformationTemplates, IDictionary<string, CostumeItemTemplateDBO> costumeItems, IDictionary<string, MoveCardTemplateDBO> moveCards)
        {
            // A null item is the one input answered with null; every other kind of bad input
            // throws.
            if (item == null)
                return null;
            // A different ItemClass means the item belongs to another converter. The exception
            // names the ItemId so the offending entry can be found.
            if (!ItemClass_CharacterInformationDBO.Equals(item.ItemClass))
                throw new InvalidCastException(nameof(ItemInstance) + " -> " + nameof(CharacterInformationDBO) + " | ItemId = " + item.ItemId);

            // The Elo, CustomCostumes and CustomMoveSets keys must all be present, because
            // indexing the string map throws on a missing key. int.Parse turns "1200" into 1200
            // and throws FormatException for non-numeric text.
            int elo = int.Parse(item.CustomData[CustomData_Elo]);
            List<CostumeSet> customCostumes = new List<CostumeSet>();
            string customCostumesJson = item.CustomData[CustomData_CustomCostumes];
            // The stored string is an array of arrays, for example [["hatA","bootsB"],[]]. Each
            // inner array becomes one CostumeSet, so the empty second entry yields an empty set
            // rather than being dropped.
            JsonArray customCostumesArray = (JsonArray)PlayFabSimpleJson.DeserializeObject(customCostumesJson);
            for (int i = 0; i < customCostumesArray.Count; i++)
                customCostumes.Add(ToCostumeSet((JsonArray)customCostumesArray[i], costumeItems));
            List<MoveSet> customMoveSets = new List<MoveSet>();
            string customMoveSetsJson = item.CustomData[CustomData_CustomMoveSets];
            // Has the same shape as the costume list, with move-card template keys in each inner
            // array.
            JsonArray customMoveSetsArray = (JsonArray)PlayFabSimpleJson.DeserializeObject(customMoveSetsJson);
            for (int i = 0; i < customMoveSetsArray.Count; i++)
                customMoveSets.Add(ToMoveSet((JsonArray)customMoveSetsArray[i], moveCards));

            // Looking up the template by ItemId throws if character templates were not converted
            // first or if the id is not among them.
            CharacterInformationDBO newCharacterInformation = new CharacterInformationDBO(item.ItemInstanceId, item.DisplayName, characterInformationTemplates[item.ItemId], elo, customCostumes, customMoveSets);
            // No use count is passed to the constructor, so this compares the RemainingUses the
            // new object reports with the count PlayFab stored. Any mismatch counts as a failed
            // conversion.
            if (newCharacterInformation.RemainingUses != item.RemainingUses)
                throw new InvalidCastException(nameof(ItemInstance) + " -> " + nameof(CharacterInformationDBO) + " | ItemId = " + item.ItemId);

            return newCharacterInformation;
        }

        /// <summary>
        /// Reads a CharacterUnlock instance exactly as ToCharacterUnlock does, under another name.
        /// Both check the same ItemClass, resolve the template by ItemId and compare the use count.
        /// </summary>
        public static CharacterUnlockDBO ToCharacterInformation(ItemInstance item, IDictionary<string, CharacterUnlockTemplateDBO> characterUnlockTemplates)
        {
            if (item == null)
                return null;
            if (!ItemClass_CharacterUnlockDBO.Equals(item.ItemClass))
                throw new InvalidCastException(nameof(ItemInstance) + " -> " + nameof(CharacterUnlockDBO) + " | ItemId = " + item.ItemId);

            // PurchaseDate and RemainingUses are handed to the constructor as stored. The unlock
            // template must already be in the dictionary under the item's ItemId.
            CharacterUnlockDBO newCharacterUnlock = new CharacterUnlockDBO(item.ItemInstanceId, item.DisplayName, characterUnlockTemplates[item.ItemId], item.PurchaseDate, item.RemainingUses);
            // Fails whenever the constructed object reports a use count different from the one it
            // was given.
            if (newCharacterUnlock.RemainingUses != item.RemainingUses)
                throw new InvalidCastException(nameof(ItemInstance) + " -> " + nameof(CharacterUnlockDBO) + " | ItemId = " + item.ItemId);

            return newCharacterUnlock;
        }

        /// <summary>
        /// Builds a character template from a catalog entry whose CustomData is one JSON object
        /// with IconPath, PrefabPath and two arrays of template keys. The arrays become the default
        /// costume and move set through the same key resolution used for player characters, so
        /// costume-item and move-card templates must be converted first.
        /// </summary>
        public static CharacterInformationTemplateDBO ToCharacterInformationTemplate(CatalogItem item, IDictionary<string, CostumeItemTemplateDBO> costumeItems, IDictionary<string, MoveCardTemplateDBO> moveCards)
        {
            if (item == null)
                return null;
            // The class test runs before any CustomData is parsed, so an entry of another kind
            // fails at once, with its ItemId in the message, rather than with a JSON or key error.
            if (!ItemClass_CharacterInformationTemplateDBO.Equals(item.ItemClass))
                throw new InvalidCastException(nameof(CatalogItem) + " -> " + nameof(CharacterInformationTemplateDBO) + " | ItemId = " + item.ItemId);

            // The cast needs a JSON object at the top level; an array or a scalar throws
            // InvalidCastException. Each indexer below requires its key to exist.
            IDictionary<string, object> json = (IDictionary<string, object>)PlayFabSimpleJson.DeserializeObject(item.CustomData);

            // These explicit casts throw InvalidCastException when a key holds the wrong JSON
            // type, such as a string where an array is expected. A JSON null passes as a null
            // array, and ToCostumeSet or ToMoveSet then returns null.
            JsonArray defaultCostume = (JsonArray)json[CustomData_DefaultCostume];
            JsonArray defaultMoveSet = (JsonArray)json[CustomData_DefaultMoveSet];
            string iconPath = (string)json[CustomData_IconPath];
            string prefabPath = (string)json[CustomData_PrefabPath];

            // Empty keys and keys not found in the dictionaries are skipped, so a default set can
            // come back with fewer slots than its stored array.
            CostumeSet costumeSet = ToCostumeSet(defaultCostume, costumeItems);
            MoveSet moveSet = ToMoveSet(defaultMoveSet, moveCards);

            // The template's trade, stack, character-token and consumable rules come from the
            // object itself, not from the catalog. The check below compares them with the catalog
            // entry field by field, and any difference throws, so changing only one side breaks
            // loading. A catalog entry with no Consumable info throws NullReferenceException in
            // that check.
            CharacterInformationTemplateDBO newCharacterInformationTemplate = new CharacterInformationTemplateDBO(item.ItemId, item.DisplayName, item.Description, iconPath, prefabPath, costumeSet, moveSet);
            // Our Consumable information is managed in the project.
            if (newCharacterInformationTemplate.Tradable != item.IsTradable
                || newCharacterInformationTemplate.Stackable != item.IsStackable
                || newCharacterInformationTemplate.TokenForCharacterCreation != item.CanBecomeCharacter
                || newCharacterInformationTemplate.ConsumableInformation.MaxUses != item.Consumable.UsageCount
                || newCharacterInformationTemplate.ConsumableInformation.MaxDuration != item.Consumable.UsagePeriod
                || newCharacterInformationTemplate.ConsumableInformation.CombinedDurationGroup != item.Consumable.UsagePeriodGroup)
                throw new InvalidCastException(nameof(CatalogItem) + " -> " + nameof(CharacterInformationTemplateDBO) + " | ItemId = " + item.ItemId);

            return newCharacterInformationTemplate;
        }

        /// <summary>
        /// Converts passed <paramref name="item"/> into c# proxy-object <see cref="CharacterUnlockDBO"/>
        /// representing a <see cref="ItemInstance"/>.
        /// Returns null if passed object is already null.
        /// </summary>
        /// <param name="item">object to convert</param>
        public static CharacterUnlockDBO ToCharacterUnlock(ItemInstance item, IDictionary<string, CharacterUnlockTemplateDBO> characterUnlockTemplates)
        {
            // Returns null only for a null item; a wrong class or an unknown template throws
            // instead.
            if (item == null)
                return null;
            if (!ItemClass_CharacterUnlockDBO.Equals(item.ItemClass))
                throw new InvalidCastException(nameof(ItemInstance) + " -> " + nameof(CharacterUnlockDBO) + " | ItemId = " + item.ItemId);

            // The template is looked up by ItemId, so unlock templates must be converted first.
            // The purchase date and remaining uses come from the instance.
            CharacterUnlockDBO newCharacterUnlock = new CharacterUnlockDBO(item.ItemInstanceId, item.DisplayName, characterUnlockTemplates[item.ItemId], item.PurchaseDate, item.RemainingUses);
            if (newCharacterUnlock.RemainingUses != item.RemainingUses)
                throw new InvalidCastException(nameof(ItemInstance) + " -> " + nameof(CharacterUnlockDBO) + " | ItemId = " + item.ItemId);

            return newCharacterUnlock;
        }

        /// <summary>
        /// Converts passed <paramref name="item"/> into c# proxy-object <see cref="CharacterUnlockTemplateDBO"/>
        /// representing a <see cref="CatalogItem"/>.
        /// Returns null if passed object is already null.
        /// </summary>
        /// <param name="item">object to convert</param>
        public static CharacterUnlockTemplateDBO ToCharacterUnlockTemplate(CatalogItem item, IDictionary<string, CharacterInformationTemplateDBO> characterTemplates)
        {
            if (item == null)
                return null;
            if (!ItemClass_CharacterUnlockTemplateDBO.Equals(item.ItemClass))
                throw new InvalidCastException(nameof(CatalogItem) + " -> " + nameof(CharacterUnlockTemplateDBO) + " | ItemId = " + item.ItemId);

            // For unlock templates, CustomData is a JSON object whose only field read here is
            // CharacterTemplateId.
            IDictionary<string, object> json = (IDictionary<string, object>)PlayFabSimpleJson.DeserializeObject(item.CustomData);

            // The unlock points at a character template by key. Character templates must therefore
            // be converted before unlock templates, and a missing key throws; a null key means no character.
            string characterTemplateKey = (string)json[CustomData_CharacterTemplateId];

            // The conditional turns a JSON null into an unlock with no character, instead of
            // looking up a null key, which a Dictionary would reject with ArgumentNullException.
            CharacterUnlockTemplateDBO newCharacterUnlockTemplate = new CharacterUnlockTemplateDBO(item.ItemId, item.DisplayName, item.Description, characterTemplateKey == null ? null : characterTemplates[characterTemplateKey]);
            // Our Consumable information is managed in the project.
            if (newCharacterUnlockTemplate.Tradable != item.IsTradable
                || newCharacterUnlockTemplate.Stackable != item.IsStackable
                || newCharacterUnlockTemplate.TokenForCharacterCreation != item.CanBecomeCharacter
                || newCharacterUnlockTemplate.ConsumableInformation.MaxUses != item.Consumable.UsageCount
                || newCharacterUnlockTemplate.ConsumableInformation.MaxDuration != item.Consumable.UsagePeriod
                || newCharacterUnlockTemplate.ConsumableInformation.CombinedDurationGroup != item.Consumable.UsagePeriodGroup)
                throw new InvalidCastException(nameof(CatalogItem) + " -> " + nameof(CharacterUnlockTemplateDBO) + " | ItemId = " + item.ItemId);
            return newCharacterUnlockTemplate;
        }

        /// <summary>
        /// Converts passed <paramref name="item"/> into c# proxy-object <see cref="ChestDBO"/>
        /// representing a <see cref="ItemInstance"/>.
        /// Returns null if passed object is already null.
        /// </summary>
        /// <param name="item">object to convert</param>
        public static ChestDBO ToChest(ItemInstance item, IDictionary<string, ChestTemplateDBO> chestTemplates)
        {
            // Returns null only for a null item; every other failure throws.
            if (item == null)
                return null;
            if (!ItemClass_ChestDBO.Equals(item.ItemClass))
                throw new InvalidCastException(nameof(ItemInstance) + " -> " + nameof(ChestDBO) + " | ItemId = " + item.ItemId);

            // The chest template is found by ItemId, so chest templates must be loaded before
            // player chests. The purchase date and remaining uses are taken from the instance.
            ChestDBO newChest = new ChestDBO(item.ItemInstanceId, item.DisplayName, chestTemplates[item.ItemId], item.PurchaseDate, item.RemainingUses);
            if (newChest.RemainingUses != item.RemainingUses)
                throw new InvalidCastException(nameof(ItemInstance) + " -> " + nameof(ChestDBO) + " | ItemId = " + item.ItemId);

            return newChest;
        }

        /// <summary>
        /// Converts passed <paramref name="item"/> into c# proxy-object <see cref="ChestTemplateDBO"/>
        /// representing a <see cref="CatalogItem"/>.
        /// Returns null if passed object is already null.
        /// </summary>
        /// <param name="item">object to convert</param>
        public static ChestTemplateDBO ToChestTemplate(CatalogItem item)
        {
            if (item == null)
                return null;
            if (!ItemClass_ChestTemplateDBO.Equals(item.ItemClass))
                throw new InvalidCastException(nameof(CatalogItem) + " -> " + nameof(ChestTemplateDBO) + " | ItemId = " + item.ItemId);

            // Chest CustomData holds two paths and an unlock time, and all three keys must be
            // present.
            IDictionary<string, object> json = (IDictionary<string, object>)PlayFabSimpleJson.DeserializeObject(item.CustomData);

            string iconPath = (string)json[CustomData_IconPath];
            string prefabPath = (string)json[CustomData_PrefabPath];
            // UnlockTime is unboxed directly to long, so the parser must have boxed it as long.
            // The Convert.ToInt32 calls in the other readers accept any numeric box instead.
            long unlockTime = (long)json[CustomData_UnlockTime];

            // A chest template needs no lookup dictionaries, so unlike costume and move-card
            // templates it can be converted at any point in the loading order.
            ChestTemplateDBO newChestTemplate = new ChestTemplateDBO(item.ItemId, item.DisplayName, item.Description, iconPath, prefabPath, unlockTime);
            // Our Consumable information is managed in the project.
            if (newChestTemplate.Tradable != item.IsTradable
                || newChestTemplate.Stackable != item.IsStackable
                || newChestTemplate.TokenForCharacterCreation != item.CanBecomeCharacter
                || newChestTemplate.ConsumableInformation.MaxUses != item.Consumable.UsageCount
                || newChestTemplate.ConsumableInformation.MaxDuration != item.Consumable.UsagePeriod
                || newChestTemplate.ConsumableInformation.CombinedDurationGroup != item.Consumable.UsagePeriodGroup)
                throw new InvalidCastException(nameof(CatalogItem) + " -> " + nameof(ChestTemplateDBO) + " | ItemId = " + item.ItemId);

            return newChestTemplate;
        }

        /// <summary>
        /// Builds a costume template from CustomData JSON holding paths, an integer slot, a rarity
        /// key and a crafting list of material key and amount pairs. Rarities and material
        /// templates must already be converted, because both are resolved by key and an unknown key
        /// throws.
        /// </summary>
        public static CostumeItemTemplateDBO ToCostumeItemTemplate(CatalogItem item, IDictionary<string, MaterialTemplateDBO> materials, IDictionary<string, ItemRarityDBO> rarities)
        {
            if (item == null)
                return null;
            if (!ItemClass_CostumeItemTemplateDBO.Equals(item.ItemClass))
                throw new InvalidCastException(nameof(CatalogItem) + " -> " + nameof(CostumeItemTemplateDBO) + " | ItemId = " + item.ItemId);

            IDictionary<string, object> json = (IDictionary<string, object>)PlayFabSimpleJson.DeserializeObject(item.CustomData);

            string iconPath = (string)json[CustomData_IconPath];
            string prefabPath = (string)json[CustomData_PrefabPath];

            // Convert.ToInt32 accepts whatever numeric box the parser produced, so 2 and 2.0 both
            // give slot 2. The enum cast does not check that the number names a defined
            // CostumeSlot.
            CostumeSlot costumeSlot = (CostumeSlot)Convert.ToInt32(json[CustomData_CostumeSlot]);
            string rarityId = (string)json[CustomData_RarityId];

            Dictionary<MaterialTemplateDBO, int> requiredMaterials = new Dictionary<MaterialTemplateDBO, int>();
            // RequiredMaterials must exist and hold an array, possibly empty, of objects such as
            // {"MaterialId":"ore","Amount":3}.
            JsonArray requiredMaterialsArray = (JsonArray)json[CustomData_Crafting_RequiredMaterials];
            for (int i = 0; i < requiredMaterialsArray.Count; i++)
            {
                IDictionary<string, object> requiredMaterialJson = (IDictionary<string, object>)requiredMaterialsArray[i];

                // MaterialId must be a string. Amount goes through Convert.ToInt32, so 3 and 3.0
                // both give 3.
                string materialId = (string)requiredMaterialJson[CustomData_MaterialId];
                int amount = Convert.ToInt32(requiredMaterialJson[CustomData_Amount]);

                // The map is keyed by the resolved template object, so two entries naming the same
                // material keep only the later amount: ore 3 followed by ore 5 stores ore 5.
                requiredMaterials[materials[materialId]] = amount;
            }

            // The rarity lookup happens only after every material key has resolved, so an unknown
            // rarity throws only once the crafting list is complete.
            CostumeItemTemplateDBO newCostumeItemTemplate = new CostumeItemTemplateDBO(item.ItemId, item.DisplayName, item.Description, iconPath, prefabPath, rarities[rarityId], costumeSlot, requiredMaterials);
            // Our Consumable information is managed in the project.
            if (newCostumeItemTemplate.Tradable != item.IsTradable
                || newCostumeItemTemplate.Stackable != item.IsStackable
                || newCostumeItemTemplate.TokenForCharacterCreation != item.CanBecomeCharacter
                || newCostumeItemTemplate.ConsumableInformation.MaxUses != item.Consumable.UsageCount
                || newCostumeItemTemplate.ConsumableInformation.MaxDuration != item.Consumable.UsagePeriod
                || newCostumeItemTemplate.ConsumableInformation.CombinedDurationGroup != item.Consumable.UsagePeriodGroup)
                throw new InvalidCastException(nameof(CatalogItem) + " -> " + nameof(CostumeItemTemplateDBO) + " | ItemId = " + item.ItemId);

            return newCostumeItemTemplate;
        }

        /// <summary>
        /// Converts passed <paramref name="item"/> into c# proxy-object <see cref="MaterialDBO"/>
        /// representing a <see cref="ItemInstance"/>.
        /// Returns null if passed object is already null.
        /// </summary>
        /// <param name="item">object to convert</param>
        public static MaterialDBO ToMaterial(ItemInstance item, IDictionary<string, MaterialTemplateDBO> materialTemplates)
        {
            if (item == null)
                return null;
            if (!ItemClass_MaterialDBO.Equals(item.ItemClass))
                throw new InvalidCastException(nameof(ItemInstance) + " -> " + nameof(MaterialDBO) + " | ItemId = " + item.ItemId);

            // Material instances look up their template by ItemId, and material templates in turn
            // need rarities, so both must be loaded before this runs.
            MaterialDBO material = new MaterialDBO(item.ItemInstanceId, item.DisplayName, materialTemplates[item.ItemId], item.PurchaseDate, item.RemainingUses);
            if (material.RemainingUses != item.RemainingUses)
                throw new InvalidCastException(nameof(ItemInstance) + " -> " + nameof(MaterialDBO) + " | ItemId = " + item.ItemId);

            return material;
        }

        /// <summary>
        /// Converts passed <paramref name="item"/> into c# proxy-object <see cref="MaterialTemplateDBO"/>
        /// representing a <see cref="CatalogItem"/>.
        /// Returns null if passed object is already null.
        /// </summary>
        /// <param name="item">object to convert</param>
        public static MaterialTemplateDBO ToMaterialTemplate(CatalogItem item, IDictionary<string, ItemRarityDBO> rarities)
        {
            if (item == null)
                return null;
            if (!ItemClass_MaterialTemplateDBO.Equals(item.ItemClass))
                throw new InvalidCastException(nameof(CatalogItem) + " -> " + nameof(MaterialTemplateDBO) + " | ItemId = " + item.ItemId);

            IDictionary<string, object> json = (IDictionary<string, object>)PlayFabSimpleJson.DeserializeObject(item.CustomData);

            string iconPath = (string)json[CustomData_IconPath];
            string rarityId = (string)json[CustomData_RarityId];

            // An unknown rarity key throws from the dictionary indexer; it never yields a material
            // without a rarity.
            MaterialTemplateDBO newMaterialTemplate = new MaterialTemplateDBO(item.ItemId, item.DisplayName, item.Description, iconPath, rarities[rarityId]);
            // Our Consumable information is managed in the project.
            if (newMaterialTemplate.Tradable != item.IsTradable
                || newMaterialTemplate.Stackable != item.IsStackable
                || newMaterialTemplate.TokenForCharacterCreation != item.CanBecomeCharacter
                || newMaterialTemplate.ConsumableInformation.MaxUses != item.Consumable.UsageCount
                || newMaterialTemplate.ConsumableInformation.MaxDuration != item.Consumable.UsagePeriod
                || newMaterialTemplate.ConsumableInformation.CombinedDurationGroup != item.Consumable.UsagePeriodGroup)
                throw new InvalidCastException(nameof(CatalogItem) + " -> " + nameof(MaterialTemplateDBO) + " | ItemId = " + item.ItemId);

            return newMaterialTemplate;
        }

        /// <summary>
        /// Converts passed <paramref name="item"/> into c# proxy-object <see cref="MoveCardDBO"/>
        /// representing a <see cref="ItemInstance"/>.
        /// Returns null if passed object is already null.
        /// </summary>
        /// <param name="item">object to convert</param>
        public static MoveCardDBO ToMoveCard(ItemInstance item, IDictionary<string, MoveCardTemplateDBO> moveCardTemplates)
        {
            if (item == null)
                return null;
            if (!ItemClass_MoveCardDBO.Equals(item.ItemClass))
                throw new InvalidCastException(nameof(ItemInstance) + " -> " + nameof(MoveCardDBO) + " | ItemId = " + item.ItemId);

            // Follows the same pattern as the other instance readers: the template is found by
            // ItemId, then the use count is compared.
            MoveCardDBO moveCard = new MoveCardDBO(item.ItemInstanceId, item.DisplayName, moveCardTemplates[item.ItemId], item.PurchaseDate, item.RemainingUses);
            if (moveCard.RemainingUses != item.RemainingUses)
                throw new InvalidCastException(nameof(ItemInstance) + " -> " + nameof(MoveCardDBO) + " | ItemId = " + item.ItemId);

            return moveCard;
        }

        /// <summary>
        /// Converts passed <paramref name="item"/> into c# proxy-object <see cref="MoveCardTemplateDBO"/>
        /// representing a <see cref="CatalogItem"/>.
        /// Returns null if passed object is already null.
        /// </summary>
        /// <param name="item">object to convert</param>
        public static MoveCardTemplateDBO ToMoveCardTemplate(CatalogItem item, IDictionary<string, ItemRarityDBO> rarities, IDictionary<string, MoveInfo> moveDefinitons)
        {
            if (item == null)
                return null;
            if (!ItemClass_MoveCardTemplateDBO.Equals(item.ItemClass))
                throw new InvalidCastException(nameof(CatalogItem) + " -> " + nameof(MoveCardTemplateDBO) + " | ItemId = " + item.ItemId);

            // CustomData holds flat fields plus a Moves array. Each element of that array groups
            // move names under one combat stance, for example
            // {"CombatStance":1,"Moves":["jab","kick"]}.
            IDictionary<string, object> json = (IDictionary<string, object>)PlayFabSimpleJson.DeserializeObject(item.CustomData);

            string iconPath = (string)json[CustomData_IconPath];
            MoveType moveType = (MoveType)Convert.ToInt32(json[CustomData_MoveType]);
            string prefabPath = (string)json[CustomData_PrefabPath];
            string rarityId = (string)json[CustomData_RarityId];
            // RequiredLevel also goes through Convert.ToInt32, so 5 and 5.0 in the JSON both give
            // 5.
            int requiredLevel = Convert.ToInt32(json[CustomData_RequiredLevel]);
            string validationInputCode = (string)json[CustomData_ValidationInputCode];
            JsonArray movesArray = (JsonArray)json[CustomData_Moves];
            // The stance entries build a map. If two entries name the same stance, the later list
            // replaces the earlier one, because the assignment below overwrites.
            Dictionary<CombatStances, List<MoveInfo>> moves = new Dictionary<CombatStances, List<MoveInfo>>();
            for (int i = 0; i < movesArray.Count; i++)
            {
                IDictionary<string, object> movesJson = (IDictionary<string, object>)movesArray[i];
                // The inner list reuses the Moves key one level down from the outer array.
                JsonArray moveNamesArray = (JsonArray)movesJson[CustomData_Moves];

                CombatStances combatStance = (CombatStances)Convert.ToInt32(movesJson[CustomData_CombatStance]);

                List<MoveInfo> moveInfos = new List<MoveInfo>();
                for (int j = 0; j < moveNamesArray.Count; j++)
                {
                    string moveName = (string)moveNamesArray[j];
                    // Each name must exist in moveDefinitons, or the lookup throws. A name listed
                    // twice adds the same MoveInfo twice, and the stored order is kept.
                    moveInfos.Add(moveDefinitons[moveName]);
                }

                moves[combatStance] = moveInfos;
            }

            MoveCardTemplateDBO newMoveCardTemplate = new MoveCardTemplateDBO(item.ItemId, item.DisplayName, item.Description, iconPath, prefabPath, rarities[rarityId], moveType, requiredLevel, validationInputCode, moves);
            // Our Consumable information is managed in the project.
            if (newMoveCardTemplate.Tradable != item.IsTradable
                || newMoveCardTemplate.Stackable != item.IsStackable
                || newMoveCardTemplate.TokenForCharacterCreation != item.CanBecomeCharacter
                || newMoveCardTemplate.ConsumableInformation.MaxUses != item.Consumable.UsageCount
                || newMoveCardTemplate.ConsumableInformation.MaxDuration != item.Consumable.UsagePeriod
                || newMoveCardTemplate.ConsumableInformation.CombinedDurationGroup != item.Consumable.UsagePeriodGroup)
                throw new InvalidCastException(nameof(CatalogItem) + " -> " + nameof(MoveCardTemplateDBO) + " | ItemId = " + item.ItemId);

            return newMoveCardTemplate;
        }

        /// <summary>
        /// Converts passed object (created by <see cref="ToPlayFab(ItemRarityDBO)"/>) into c# proxy-object <see cref="ItemRarityDBO"/>.
        /// Returns null if passed object is already null.
        /// </summary>
        /// <param name="titleData">TitleData object to convert</param>
        public static ItemRarityDBO ToItemRarity(string titleData)
        {
            // Reads a rarity from TitleData text. The string must hold a JSON object, which the
            // dictionary overload below reads.
            if (titleData == null)
                return null;
            // The cast throws if the text parses to a JSON array or scalar instead of an object.
            return ToItemRarity((IDictionary<string, object>)PlayFabSimpleJson.DeserializeObject(titleData));
        }
        /// <summary>
        /// Converts passed object (created by <see cref="ToPlayFab(ItemRarityDBO)"/>) into c# proxy-object <see cref="ItemRarityDBO"/>.
        /// Returns null if passed object is already null.
        /// </summary>
        /// <param name="titleData">TitleData object to convert</param>
        public static ItemRarityDBO ToItemRarity(IDictionary<string, object> titleData)
        {
            if (titleData == null)
                return null;

            // ItemId is read before the class check so that a mismatch message can still name the
            // entry. A missing ItemClass or ItemId key throws before the check is reached.
            string itemClass = (string)titleData[CustomData_ItemClass];
            string itemId = (string)titleData[CustomData_ItemId];
            if (!ItemClass_ItemRarityDBO.Equals(itemClass))
                throw new InvalidCastException("TitleData -> " + nameof(ItemRarityDBO) + " | ItemId = " + itemId);

            string name = (string)titleData[CustomData_Name];
            string description = (string)titleData[CustomData_Description];
            // FontColor is a nested object with R, G, B and A, as written by ToJson(Color). A null
            // FontColor makes ToColor throw ArgumentNullException.
            Color fontColor = ToColor((IDictionary<string, object>)titleData[CustomData_FontColor]);

            return new ItemRarityDBO(itemId, name, description, fontColor);
        }

        /// <summary>
        /// Converts passed <paramref name="characterInformation"/> into c# proxy-object <see cref="ItemInstance"/>.
        /// Returns null if passed object is already null.
        /// </summary>
        /// <param name="characterInformation">object to convert</param>
        public static ItemInstance ToPlayFab(CharacterInformationDBO characterInformation)
        {
            if (characterInformation == null)
                return null;

            ItemInstance res = new ItemInstance();
            res.DisplayName = characterInformation.Name;
            res.ItemClass = ItemClass_CharacterInformationDBO; // Strange PlayFab class naming.
            // ItemId carries the template key that ToCharacterInformation uses to find the
            // template again. ItemInstanceId carries the character's own key.
            res.ItemId = characterInformation.Template.Key;
            res.ItemInstanceId = characterInformation.Key;
            res.PurchaseDate = characterInformation.PurchaseDate;
            res.RemainingUses = characterInformation.RemainingUses;
            // Null costume sets are left out. A list of three sets with a null in the middle
            // stores an array of two, and reading it back gives two sets.
            JsonArray customCostumesArray = new JsonArray();
            for (int i = 0; i < characterInformation.CustomCostumes.Count; i++)
            {
                CostumeSet customCostumes = characterInformation.CustomCostumes[i];
                if (customCostumes != null)
                    customCostumesArray.Add(ToJson(customCostumes));
            }
            JsonArray customMoveSetsArray = new JsonArray();
            for (int i = 0; i < characterInformation.CustomMoveSets.Count; i++)
            {
                MoveSet customMoveSets = characterInformation.CustomMoveSets[i];
                if (customMoveSets != null)
                    customMoveSetsArray.Add(ToJson(customMoveSets));
            }
            // CustomData is replaced rather than merged. Only Elo and the two lists are written,
            // the same three keys that ToCharacterInformation requires, and Elo's text is read
            // back with int.Parse.
            res.CustomData = new Dictionary<string, string>();
            res.CustomData[CustomData_Elo] = characterInformation.Elo.ToString();
            // The lists are stored as JSON strings inside the string map. ToCharacterInformation
            // undoes this with its own DeserializeObject call for each key.
            res.CustomData[CustomData_CustomCostumes] = PlayFabSimpleJson.SerializeObject(customCostumesArray);
            res.CustomData[CustomData_CustomMoveSets] = PlayFabSimpleJson.SerializeObject(customMoveSetsArray);
            return res;
        }

        /// <summary>
        /// Converts passed <paramref name="characterUnlock"/> into c# proxy-object <see cref="ItemInstance"/>.
        /// Returns null if passed object is already null.
        /// </summary>
        /// <param name="characterUnlock">object to convert</param>
        public static ItemInstance ToPlayFab(CharacterUnlockDBO characterUnlock)
        {
            if (characterUnlock == null)
                return null;

            ItemInstance res = new ItemInstance();
            res.DisplayName = characterUnlock.Name;
            res.ItemClass = ItemClass_CharacterUnlockDBO; // Strange PlayFab class naming.
            // The template key in ItemId matches the reader's template lookup. No CustomData is
            // written because the unlock reader needs none.
            res.ItemId = characterUnlock.Template.Key;
            res.ItemInstanceId = characterUnlock.Key;
            res.PurchaseDate = characterUnlock.PurchaseDate;
            res.RemainingUses = characterUnlock.RemainingUses;

            return res;
        }

        /// <summary>
        /// Converts passed <paramref name="characterInformationTemplate"/> into c# proxy-object <see cref="CatalogItem"/>.
        /// Returns null if passed object is already null.
        /// </summary>
        /// <param name="characterInformationTemplate">object to convert</param>
        public static CatalogItem ToPlayFab(CharacterInformationTemplateDBO characterInformationTemplate)
        {
            if (characterInformationTemplate == null)
                return null;

            CatalogItem res = new CatalogItem();
            // Only the fields the catalog holds directly are set. The reader also compares
            // IsTradable, IsStackable and UsagePeriodGroup, which this writer does not set.
            res.CanBecomeCharacter = characterInformationTemplate.TokenForCharacterCreation;
            res.Consumable = new CatalogItemConsumableInfo();
            // UsageCount and UsagePeriod take MaxUses and MaxDuration, the same pairs the reader
            // compares against the template.
            res.Consumable.UsageCount = characterInformationTemplate.ConsumableInformation.MaxUses;
            res.Consumable.UsagePeriod = characterInformationTemplate.ConsumableInformation.MaxDuration;
            res.ItemClass = ItemClass_CharacterInformationTemplateDBO; // Strange PlayFab implementation.
            res.DisplayName = characterInformationTemplate.Name;
            res.Description = characterInformationTemplate.Description;
            res.ItemId = characterInformationTemplate.Key;

            // Both default arrays are attached before they are filled, so they are written even
            // when empty. The reader needs that, because it indexes both keys directly.
            Dictionary<string, object> json = new Dictionary<string, object>();
            JsonArray defaultCostumeArray = new JsonArray();
            JsonArray defaultMoveSetArray = new JsonArray();
            json[CustomData_IconPath] = characterInformationTemplate.IconPath;
            json[CustomData_PrefabPath] = characterInformationTemplate.PrefabPath;
            json[CustomData_DefaultCostume] = defaultCostumeArray;
            json[CustomData_DefaultMoveSet] = defaultMoveSetArray;

            // Null sets, null slot lists, null templates and null keys are all skipped. A set of
            // [hat, null, boots] stores ["hat","boots"] and reads back as two slots.
            if (characterInformationTemplate.DefaultCostume != null && characterInformationTemplate.DefaultCostume.Slots != null)
            {
                for (int i = 0; i < characterInformationTemplate.DefaultCostume.Slots.Count; i++)
                {
                    CostumeItemTemplateDBO costumeItemTemplate = characterInformationTemplate.DefaultCostume.Slots[i];
                    if (costumeItemTemplate != null)
                    {
                        string key = costumeItemTemplate.Key;
                        if (key != null)
                            defaultCostumeArray.Add(key);
                    }
                }
            }
            if (characterInformationTemplate.DefaultMoveSet != null && characterInformationTemplate.DefaultMoveSet.Slots != null)
            {
                for (int i = 0; i < characterInformationTemplate.DefaultMoveSet.Slots.Count; i++)
                {
                    MoveCardTemplateDBO moveCardTemplate = characterInformationTemplate.DefaultMoveSet.Slots[i];
                    if (moveCardTemplate != null)
                    {
                        string key = moveCardTemplate.Key;
                        if (key != null)
                            defaultMoveSetArray.Add(key);
                    }
                }
            }
            // Other properties we handle on our own version.
            res.CustomData = PlayFabSimpleJson.SerializeObject(json);

            return res;
        }

        /// <summary>
        /// Converts passed <paramref name="characterUnlockTemplate"/> into c# proxy-object <see cref="CatalogItem"/>.
        /// Returns null if passed object is already null.
        /// </summary>
        /// <param name="characterUnlockTemplate">object to convert</param>
        public static CatalogItem ToPlayFab(CharacterUnlockTemplateDBO characterUnlockTemplate)
        {
            if (characterUnlockTemplate == null)
                return null;

            CatalogItem res = new CatalogItem();
            res.CanBecomeCharacter = characterUnlockTemplate.TokenForCharacterCreation;
            res.Consumable = new CatalogItemConsumableInfo();
            res.Consumable.UsageCount = characterUnlockTemplate.ConsumableInformation.MaxUses;
            res.Consumable.UsagePeriod = characterUnlockTemplate.ConsumableInformation.MaxDuration;
            res.ItemClass = ItemClass_CharacterUnlockTemplateDBO; // Strange PlayFab implementation.
            res.DisplayName = characterUnlockTemplate.Name;
            res.Description = characterUnlockTemplate.Description;
            res.ItemId = characterUnlockTemplate.Key;

            Dictionary<string, object> json = new Dictionary<string, object>();
            // Writing an explicit null keeps the key present for the reader, which indexes it
            // directly and turns null back into an unlock without a character.
            if (characterUnlockTemplate.Character != null)
                json[CustomData_CharacterTemplateId] = characterUnlockTemplate.Character.Key;
            else
                json[CustomData_CharacterTemplateId] = null;
            // Other properties we handle on our own version.
            res.CustomData = PlayFabSimpleJson.SerializeObject(json);

            return res;
        }

        /// <summary>
        /// Converts passed <paramref name="chest"/> into c# proxy-object <see cref="ItemInstance"/>.
        /// Returns null if passed object is already null.
        /// </summary>
        /// <param name="chest">object to convert</param>
        public static ItemInstance ToPlayFab(ChestDBO chest)
        {
            if (chest == null)
                return null;

            ItemInstance res = new ItemInstance();
            res.DisplayName = chest.Name;
            res.ItemClass = ItemClass_ChestDBO; // Strange PlayFab class naming.
            // The template key goes in ItemId so that ToChest can resolve the template again.
            res.ItemId = chest.Template.Key;
            res.ItemInstanceId = chest.Key;
            res.PurchaseDate = chest.PurchaseDate;
            res.RemainingUses = chest.RemainingUses;

            return res;
        }

        /// <summary>
        /// Converts passed <paramref name="chestTemplate"/> into c# proxy-object <see cref="CatalogItem"/>.
        /// Returns null if passed object is already null.
        /// </summary>
        /// <param name="chestTemplate">object to convert</param>
        public static CatalogItem ToPlayFab(ChestTemplateDBO chestTemplate)
        {
            if (chestTemplate == null)
                return null;

            CatalogItem res = new CatalogItem();
            res.CanBecomeCharacter = chestTemplate.TokenForCharacterCreation;
            res.Consumable = new CatalogItemConsumableInfo();
            res.Consumable.UsageCount = chestTemplate.ConsumableInformation.MaxUses;
            res.Consumable.UsagePeriod = chestTemplate.ConsumableInformation.MaxDuration;
            res.ItemClass = ItemClass_ChestTemplateDBO; // Strange PlayFab implementation.
            res.DisplayName = chestTemplate.Name;
            res.Description = chestTemplate.Description;
            res.ItemId = chestTemplate.Key;

            Dictionary<string, object> json = new Dictionary<string, object>();
            json[CustomData_IconPath] = chestTemplate.IconPath;
            json[CustomData_PrefabPath] = chestTemplate.PrefabPath;
            // The reader unboxes this value directly to long.
            json[CustomData_UnlockTime] = chestTemplate.UnlockTime;
            // Other properties we handle on our own version.
            res.CustomData = PlayFabSimpleJson.SerializeObject(json);

            return res;
        }

        /// <summary>
        /// Converts passed <paramref name="costumeItemTemplate"/> into c# proxy-object <see cref="CatalogItem"/>.
        /// Returns null if passed object is already null.
        /// </summary>
        /// <param name="costumeItemTemplate">object to convert</param>
        public static CatalogItem ToPlayFab(CostumeItemTemplateDBO costumeItemTemplate)
        {
            if (costumeItemTemplate == null)
                return null;

            CatalogItem res = new CatalogItem();
            res.CanBecomeCharacter = costumeItemTemplate.TokenForCharacterCreation;
            res.Consumable = new CatalogItemConsumableInfo();
            res.Consumable.UsageCount = costumeItemTemplate.ConsumableInformation.MaxUses;
            res.Consumable.UsagePeriod = costumeItemTemplate.ConsumableInformation.MaxDuration;
            res.ItemClass = ItemClass_CostumeItemTemplateDBO; // Strange PlayFab implementation.
            res.DisplayName = costumeItemTemplate.Name;
            res.Description = costumeItemTemplate.Description;
            res.ItemId = costumeItemTemplate.Key;

            Dictionary<string, object> json = new Dictionary<string, object>();
            JsonArray requiredMaterialsArray = new JsonArray();
            json[CustomData_IconPath] = costumeItemTemplate.IconPath;
            json[CustomData_PrefabPath] = costumeItemTemplate.PrefabPath;
            // The slot is written as its integer value, matching the Convert.ToInt32 call and enum
            // cast in the reader.
            json[CustomData_CostumeSlot] = (int)costumeItemTemplate.CostumeSlot;
            json[CustomData_Crafting_RequiredMaterials] = requiredMaterialsArray;
            // A rarity is required, because Rarity.Key is read without a null check.
            json[CustomData_RarityId] = costumeItemTemplate.Rarity.Key;
            if (costumeItemTemplate.RequiredMaterials != null)
            {
                // The dictionary's enumeration order sets the array order. Each pair becomes the
                // {MaterialId, Amount} shape that ToCostumeItemTemplate reads, so ore with 3
                // writes {"MaterialId":"ore","Amount":3}.
                foreach (KeyValuePair<MaterialTemplateDBO, int> kv in costumeItemTemplate.RequiredMaterials)
                {
                    int amount = kv.Value;
                    MaterialTemplateDBO material = kv.Key;
                    if (material != null)
                    {
                        Dictionary<string, object> requiredMaterialJson = new Dictionary<string, object>();
                        requiredMaterialJson[CustomData_MaterialId] = material.Key;
                        requiredMaterialJson[CustomData_Amount] = amount;
                        requiredMaterialsArray.Add(requiredMaterialJson);
                    }
                }
            }
            // Other properties we handle on our own version.
            res.CustomData = PlayFabSimpleJson.SerializeObject(json);

            return res;
        }

        /// <summary>
        /// Converts passed <paramref name="material"/> into c# proxy-object <see cref="ItemInstance"/>.
        /// Returns null if passed object is already null.
        /// </summary>
        /// <param name="material">object to convert</param>
        public static ItemInstance ToPlayFab(MaterialDBO material)
        {
            if (material == null)
                return null;

            ItemInstance res = new ItemInstance();
            res.DisplayName = material.Name;
            res.ItemClass = ItemClass_MaterialDBO; // Strange PlayFab class naming.
            // Material instances carry no CustomData; the template key in ItemId is all that
            // ToMaterial needs beyond the standard fields.
            res.ItemId = material.Template.Key;
            res.ItemInstanceId = material.Key;
            res.PurchaseDate = material.PurchaseDate;
            res.RemainingUses = material.RemainingUses;

            return res;
        }

        /// <summary>
        /// Converts passed <paramref name="materialTemplate"/> into c# proxy-object <see cref="CatalogItem"/>.
        /// Returns null if passed object is already null.
        /// </summary>
        /// <param name="materialTemplate">object to convert</param>
        public static CatalogItem ToPlayFab(MaterialTemplateDBO materialTemplate)
        {
            if (materialTemplate == null)
                return null;

            CatalogItem res = new CatalogItem();
            res.CanBecomeCharacter = materialTemplate.TokenForCharacterCreation;
            res.Consumable = new CatalogItemConsumableInfo();
            res.Consumable.UsageCount = materialTemplate.ConsumableInformation.MaxUses;
            res.Consumable.UsagePeriod = materialTemplate.ConsumableInformation.MaxDuration;
            res.ItemClass = ItemClass_MaterialTemplateDBO; // Strange PlayFab implementation.
            res.DisplayName = materialTemplate.Name;
            res.Description = materialTemplate.Description;
            res.ItemId = materialTemplate.Key;

            Dictionary<string, object> json = new Dictionary<string, object>();
            json[CustomData_IconPath] = materialTemplate.IconPath;
            // A rarity is required here too, because its key is read without a null check.
            json[CustomData_RarityId] = materialTemplate.Rarity.Key;
            // Other properties we handle on our own version.
            res.CustomData = PlayFabSimpleJson.SerializeObject(json);

            return res;
        }

        /// <summary>
        /// Converts passed <paramref name="moveCard"/> into c# proxy-object <see cref="ItemInstance"/>.
        /// Returns null if passed object is already null.
        /// </summary>
        /// <param name="moveCard">object to convert</param>
        public static ItemInstance ToPlayFab(MoveCardDBO moveCard)
        {
            if (moveCard == null)
                return null;

            ItemInstance res = new ItemInstance();
            res.DisplayName = moveCard.Name;
            res.ItemClass = ItemClass_MoveCardDBO; // Strange PlayFab class naming.
            // ItemId again holds the template key, which ToMoveCard uses for its lookup.
            res.ItemId = moveCard.Template.Key;
            res.ItemInstanceId = moveCard.Key;
            res.PurchaseDate = moveCard.PurchaseDate;
            res.RemainingUses = moveCard.RemainingUses;

            return res;
        }

        /// <summary>
        /// Converts passed <paramref name="moveCardTemplate"/> into c# proxy-object <see cref="CatalogItem"/>.
        /// Returns null if passed object is already null.
        /// </summary>
        /// <param name="moveCardTemplate">object to convert</param>
        public static CatalogItem ToPlayFab(MoveCardTemplateDBO moveCardTemplate)
        {
            if (moveCardTemplate == null)
                return null;

            CatalogItem res = new CatalogItem();
            res.CanBecomeCharacter = moveCardTemplate.TokenForCharacterCreation;
            res.Consumable = new CatalogItemConsumableInfo();
            res.Consumable.UsageCount = moveCardTemplate.ConsumableInformation.MaxUses;
            res.Consumable.UsagePeriod = moveCardTemplate.ConsumableInformation.MaxDuration;
            res.ItemClass = ItemClass_MoveCardTemplateDBO; // Strange PlayFab implementation.
            res.DisplayName = moveCardTemplate.Name;
            res.Description = moveCardTemplate.Description;
            res.ItemId = moveCardTemplate.Key;

            Dictionary<string, object> json = new Dictionary<string, object>();
            // The Moves array is attached before it is filled, so it is present even when the
            // template has no moves; the reader indexes it unconditionally.
            JsonArray moves = new JsonArray();
            json[CustomData_IconPath] = moveCardTemplate.IconPath;
            json[CustomData_Moves] = moves;
            json[CustomData_MoveType] = (int)moveCardTemplate.MoveType;
            json[CustomData_PrefabPath] = moveCardTemplate.PrefabPath;
            json[CustomData_RarityId] = moveCardTemplate.Rarity.Key;
            json[CustomData_RequiredLevel] = moveCardTemplate.RequiredLevel;
            json[CustomData_ValidationInputCode] = moveCardTemplate.ValidationInputCode;
            if (moveCardTemplate.Moves != null)
            {
                // Writes one object per stance in dictionary enumeration order, each listing move
                // names. The reader resolves these names through its move definitions, so a name
                // missing from them makes the card unreadable there.
                foreach (KeyValuePair<CombatStances, List<MoveInfo>> kv in moveCardTemplate.Moves)
                {
                    CombatStances combatStance = kv.Key;
                    List<MoveInfo> moveInfos = kv.Value;
                    Dictionary<string, object> moveInfosJson = new Dictionary<string, object>();
                    JsonArray moveNames = new JsonArray();
                    moveInfosJson[CustomData_CombatStance] = combatStance;
                    moveInfosJson[CustomData_Moves] = moveNames;
                    // A null move list still writes its stance with an empty Moves array, which
                    // reads back as an empty list for that stance.
                    if (moveInfos != null)
                    {
                        for (int i = 0; i < moveInfos.Count; i++)
                            moveNames.Add(moveInfos[i].moveName);
                    }
                    moves.Add(moveInfosJson);
                }
            }
            // Other properties we handle on our own version.
            res.CustomData = PlayFabSimpleJson.SerializeObject(json);

            return res;
        }

        /// <summary>
        /// Converts passed <paramref name="itemRarity"/> into c# proxy-object (sent to the server via <see cref="ToPlayFabTitleData(ItemRarityDBO)"/>).
        /// Returns null if passed object is already null.
        /// </summary>
        /// <param name="itemRarity">object to convert</param>
        public static Dictionary<string, object> ToPlayFab(ItemRarityDBO itemRarity)
        {
            // The keys here are exactly the ones ToItemRarity reads, so a rarity round-trips
            // through the pair, with FontColor nested as an R/G/B/A object.
            if (itemRarity == null)
                return null;
            else
                return new Dictionary<string, object>
                {
                    [CustomData_ItemClass] = ItemClass_ItemRarityDBO,
                    [CustomData_ItemId] = itemRarity.Key,
                    [CustomData_Name] = itemRarity.Name,
                    [CustomData_Description] = itemRarity.Description,
                    [CustomData_FontColor] = ToJson(itemRarity.FontColor),
                };
        }

        /// <summary>
        /// Converts passed <paramref name="itemRarity"/> into a TitleData string (built from <see cref="ToPlayFab(ItemRarityDBO)"/>).
        /// Returns null if passed object is already null.
        /// </summary>
        /// <param name="itemRarity">object to convert</param>
        public static string ToPlayFabTitleData(ItemRarityDBO itemRarity)
        {
            if (itemRarity == null)
                return null;
            else
                return PlayFabSimpleJson.SerializeObject(ToPlayFab(itemRarity));
        }

        /// <summary>
        /// Reads the float channels written by ToJson(Color), and all four keys are required.
        /// Convert.ToSingle accepts integer or floating-point boxes, so a stored 1 and a stored 1.0
        /// both give 1f.
        /// </summary>
        private static Color ToColor(IDictionary<string, object> json)
        {
            if (json == null)
                throw new ArgumentNullException(nameof(json));
            return new Color(Convert.ToSingle(json[CustomData_Color_Red]),
                Convert.ToSingle(json[CustomData_Color_Green]),
                Convert.ToSingle(json[CustomData_Color_Blue]),
                Convert.ToSingle(json[CustomData_Color_Alpha]));
        }

        /// <summary>
        /// Byte-channel counterpart of ToColor for the integer form that ToJson(Color32) writes.
        /// Each value is unboxed directly as int and then narrowed to byte.
        /// </summary>
        private static Color32 ToColor32(IDictionary<string, object> json)
        {
            if (json == null)
                throw new ArgumentNullException(nameof(json));
            return new Color32((byte)(int)json[CustomData_Color_Red],
                (byte)(int)json[CustomData_Color_Green],
                (byte)(int)json[CustomData_Color_Blue],
                (byte)(int)json[CustomData_Color_Alpha]);
        }

        /// <summary>
        /// Resolves an array of costume template keys and keeps their order. Empty keys, keys
        /// absent from the dictionary and null dictionary values are skipped rather than thrown, so
        /// ["hat","","ghost"] with only hat known gives a one-slot set. A null array yields null,
        /// not an empty set.
        /// </summary>
        private static CostumeSet ToCostumeSet(JsonArray array, IDictionary<string, CostumeItemTemplateDBO> costumeItems)
        {
            if (array == null)
                return null;
            List<CostumeItemTemplateDBO> costumes = new List<CostumeItemTemplateDBO>();
            for (int i = 0; i < array.Count; i++)
            {
                // A non-string element fails this cast with InvalidCastException. A JSON null
                // passes as null and is then skipped.
                string costumeItemKey = (string)array[i];
                if (string.IsNullOrEmpty(costumeItemKey))
                    continue;
                if (!costumeItems.TryGetValue(costumeItemKey, out CostumeItemTemplateDBO costumeItem))
                    continue;
                if (costumeItem != null)
                    costumes.Add(costumeItem);
            }
            return new CostumeSet(costumes);
        }

        /// <summary>
        /// Move-card counterpart of ToCostumeSet with the same skipping rules, used for both
        /// default and custom move sets.
        /// </summary>
        private static MoveSet ToMoveSet(JsonArray array, IDictionary<string, MoveCardTemplateDBO> moveCards)
        {
            if (array == null)
                return null;
            List<MoveCardTemplateDBO> moves = new List<MoveCardTemplateDBO>();
            for (int i = 0; i < array.Count; i++)
            {
                string moveCardKey = (string)array[i];
                if (string.IsNullOrEmpty(moveCardKey))
                    continue;
                if (!moveCards.TryGetValue(moveCardKey, out MoveCardTemplateDBO moveCard))
                    continue;
                if (moveCard != null)
                    moves.Add(moveCard);
            }
            return new MoveSet(moves);
        }

        /// <summary>
        /// Stores Unity's float channels under R, G, B and A. For example, (1, 0.5, 0, 1) becomes
        /// {R:1, G:0.5, B:0, A:1}, which ToColor reads back.
        /// </summary>
        private static IDictionary<string, object> ToJson(Color color)
        {
            IDictionary<string, object> res = new Dictionary<string, object>();
            res[CustomData_Color_Red] = color.r;
            res[CustomData_Color_Green] = color.g;
            res[CustomData_Color_Blue] = color.b;
            res[CustomData_Color_Alpha] = color.a;
            return res;
        }

        /// <summary>
        /// Integer form for Color32 that widens each byte to int; for example, (255, 128, 0, 255)
        /// stores R as 255 and G as 128.
        /// </summary>
        private static IDictionary<string, object> ToJson(Color32 color)
        {
            IDictionary<string, object> res = new Dictionary<string, object>();
            res[CustomData_Color_Red] = (int)color.r;
            res[CustomData_Color_Green] = (int)color.g;
            res[CustomData_Color_Blue] = (int)color.b;
            res[CustomData_Color_Alpha] = (int)color.a;
            return res;
        }

        private static JsonArray ToJson(CostumeSet costumeSet)
        {
            // Returns null for a null set. ToPlayFab(CharacterInformationDBO) skips null sets
            // before calling, so the arrays it writes never contain null.
            if (costumeSet == null)
                return null;
            // Writes the slot keys in order and leaves out null templates and null or empty keys,
            // the same cases ToCostumeSet skips on the way back.
            JsonArray costumes = new JsonArray();
            for (int i = 0; i < costumeSet.Slots.Count; i++)
            {
                CostumeItemTemplateDBO costumeItemTemplate = costumeSet.Slots[i];
                if (costumeItemTemplate != null)
                {
                    string key = costumeItemTemplate.Key;
                    if (!string.IsNullOrEmpty(key))
                        costumes.Add(key);
                }
            }
            return costumes;
        }

        /// <summary>
        /// Builds the move-set array that ToMoveSet reads back from the CustomMoveSets string.
        /// </summary>
        private static JsonArray ToJson(MoveSet moveSet)
        {
            if (moveSet == null)
                return null;
            // Keeps slot order and drops null templates and null or empty keys, so [jab, null,
            // kick] stores ["jab","kick"].
            JsonArray moves = new JsonArray();
            for (int i = 0; i < moveSet.Slots.Count; i++)
            {
                MoveCardTemplateDBO moveCardTemplate = moveSet.Slots[i];
                if (moveCardTemplate != null)
                {
                    string key = moveCardTemplate.Key;
                    if (!string.IsNullOrEmpty(key))
                        moves.Add(key);
                }
            }
            return moves;
        }
    }
}
