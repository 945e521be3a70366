/*
 * Builds one of each kind of game object the example covers, converts each with PlayFabConverter
 * into the form PlayFab holds it in, prints those forms, then reads them back and prints what came
 * out. Rarities travel as a TitleData string, templates as catalog items and player-owned objects
 * as item instances. Reading back runs in dependency order. Each reader is handed dictionaries,
 * keyed by Key, of what was already read. So rarities come first, then materials, costumes and
 * move cards, then the character template, and the character and the material stack last.
 */
using PlayFab.ClientModels;
using PlayFab.Json;
using PlayFabIntegration.API;
using PlayFabIntegration.DataModel;
using System;
using System.Collections.Generic;
using UnityEngine;

namespace PlayFabIntegration.Example
{
    /// <summary>
    /// Writes a few of the game's objects as PlayFab would receive them, then reads them back,
    /// templates before what needs them.
    /// </summary>
    public static class Program
    {
        public static void Main()
        {
            // Every template with a rarity refers to this one object, so it is built before them.
            ItemRarityDBO rarity = new ItemRarityDBO("rare", "Rare", "Seldom found", new Color(0.2f, 0.4f, 1f, 1f));
            MaterialTemplateDBO cloth = new MaterialTemplateDBO("cloth", "Cloth", "Soft cloth", "Icons/Cloth", rarity);
            // The slot is cast from 1 because CostumeSlot declares no named values; it is written
            // and read as that integer.
            CostumeItemTemplateDBO jacket = new CostumeItemTemplateDBO("jacket", "Jacket", "A red jacket", "Icons/Jacket", "Prefabs/Jacket", rarity, (CostumeSlot)1,
                new Dictionary<MaterialTemplateDBO, int> { [cloth] = 3 });
            // Moves are plain definitions known by moveName, and reading the move card back needs
            // them again, looked up by that name.
            MoveInfo jab = new MoveInfo { moveName = "Jab" };
            MoveInfo uppercut = new MoveInfo { moveName = "Uppercut" };
            // Stance 0 gets both moves in this order, and the list order is the order they are
            // printed in after reading back.
            MoveCardTemplateDBO combo = new MoveCardTemplateDBO("combo", "Combo", "Jab, then uppercut", "Icons/Combo", "Prefabs/Combo", rarity, (MoveType)2, 5, "P,P",
                new Dictionary<CombatStances, List<MoveInfo>> { [(CombatStances)0] = new List<MoveInfo> { jab, uppercut } });
            CharacterInformationTemplateDBO boxer = new CharacterInformationTemplateDBO("boxer", "Boxer", "Fights with fists", "Icons/Boxer", "Prefabs/Boxer",
                new CostumeSet(new List<CostumeItemTemplateDBO> { jacket }), new MoveSet(new List<MoveCardTemplateDBO> { combo }));
            // The template's ConsumableInformation has no MaxUses, so ItemInstanceDBO stores null
            // for the character's RemainingUses; the purchase date is null too, and the move set
            // list is empty.
            CharacterInformationDBO character = new CharacterInformationDBO("character-1", "My Boxer", boxer, 1200,
                new List<CostumeSet> { new CostumeSet(new List<CostumeItemTemplateDBO> { jacket }) }, new List<MoveSet>());
            // Cloth's template has MaxUses 1, so ItemInstanceDBO keeps the 7 remaining uses
            // instead of storing null.
            MaterialDBO clothStack = new MaterialDBO("stack-1", "Cloth", cloth, new DateTime(2026, 12, 1, 0, 0, 0, DateTimeKind.Utc), 7);

            // A rarity is not a catalog item; it becomes a TitleData string.
            string rarityTitleData = PlayFabConverter.ToPlayFabTitleData(rarity);
            CatalogItem clothItem = PlayFabConverter.ToPlayFab(cloth);
            CatalogItem jacketItem = PlayFabConverter.ToPlayFab(jacket);
            CatalogItem comboItem = PlayFabConverter.ToPlayFab(combo);
            CatalogItem boxerItem = PlayFabConverter.ToPlayFab(boxer);
            ItemInstance characterItem = PlayFabConverter.ToPlayFab(character);
            ItemInstance clothStackItem = PlayFabConverter.ToPlayFab(clothStack);

            Console.WriteLine("Sent to PlayFab:");
            Console.WriteLine("  TitleData " + rarityTitleData);
            foreach (CatalogItem item in new[] { clothItem, jacketItem, comboItem, boxerItem })
                Console.WriteLine("  CatalogItem " + item.ItemClass + " " + item.ItemId + " " + item.CustomData);
            // Instance CustomData is a dictionary, so it is serialized to JSON for printing;
            // catalog CustomData above is already a string.
            foreach (ItemInstance item in new[] { characterItem, clothStackItem })
                Console.WriteLine("  ItemInstance " + item.ItemClass + " " + item.ItemId + "/" + item.ItemInstanceId + " " + PlayFabSimpleJson.SerializeObject(item.CustomData)
                    + " RemainingUses=" + item.RemainingUses);

            // Each dictionary is filled by Key right after its reader runs, because later readers
            // look templates up in it.
            Dictionary<string, ItemRarityDBO> rarities = new Dictionary<string, ItemRarityDBO>();
            ItemRarityDBO readRarity = PlayFabConverter.ToItemRarity(rarityTitleData);
            rarities[readRarity.Key] = readRarity;
            Dictionary<string, MaterialTemplateDBO> materials = new Dictionary<string, MaterialTemplateDBO>();
            MaterialTemplateDBO readCloth = PlayFabConverter.ToMaterialTemplate(clothItem, rarities);
            materials[readCloth.Key] = readCloth;
            Dictionary<string, CostumeItemTemplateDBO> costumes = new Dictionary<string, CostumeItemTemplateDBO>();
            CostumeItemTemplateDBO readJacket = PlayFabConverter.ToCostumeItemTemplate(jacketItem, materials, rarities);
            costumes[readJacket.Key] = readJacket;
            Dictionary<string, MoveCardTemplateDBO> moveCards = new Dictionary<string, MoveCardTemplateDBO>();
            // Move definitions are not read from PlayFab: the caller supplies them keyed by
            // moveName, and the card's moves are resolved through this lookup.
            MoveCardTemplateDBO readCombo = PlayFabConverter.ToMoveCardTemplate(comboItem, rarities, new Dictionary<string, MoveInfo> { [jab.moveName] = jab, [uppercut.moveName] = uppercut });
            moveCards[readCombo.Key] = readCombo;
            Dictionary<string, CharacterInformationTemplateDBO> characters = new Dictionary<string, CharacterInformationTemplateDBO>();
            // The character template resolves its default costume and move set through the costume
            // and move card lookups, so those must be filled first.
            CharacterInformationTemplateDBO readBoxer = PlayFabConverter.ToCharacterInformationTemplate(boxerItem, costumes, moveCards);
            characters[readBoxer.Key] = readBoxer;
            // The character needs the template lookup plus the costume and move card lookups for
            // its custom sets.
            CharacterInformationDBO readCharacter = PlayFabConverter.ToCharacterInformation(characterItem, characters, costumes, moveCards);
            MaterialDBO readClothStack = PlayFabConverter.ToMaterial(clothStackItem, materials);

            Console.WriteLine("Read back:");
            Console.WriteLine("  Rarity " + readRarity.Key + " \"" + readRarity.Name + "\" colour " + readRarity.FontColor.r + "," + readRarity.FontColor.g + "," + readRarity.FontColor.b + "," + readRarity.FontColor.a);
            Console.WriteLine("  Material " + readCloth.Key + " rarity " + readCloth.Rarity.Key + ", uses " + readCloth.ConsumableInformation.MaxUses);
            foreach (KeyValuePair<MaterialTemplateDBO, int> kv in readJacket.RequiredMaterials)
                Console.WriteLine("  Costume " + readJacket.Key + " slot " + (int)readJacket.CostumeSlot + " needs " + kv.Value + " " + kv.Key.Key);
            foreach (KeyValuePair<CombatStances, List<MoveInfo>> kv in readCombo.Moves)
                Console.WriteLine("  MoveCard " + readCombo.Key + " type " + (int)readCombo.MoveType + " level " + readCombo.RequiredLevel + " input " + readCombo.ValidationInputCode
                    + " stance " + (int)kv.Key + ": " + string.Join(", ", kv.Value.ConvertAll(move => move.moveName)));
            Console.WriteLine("  Character template " + readBoxer.Key + " wears " + readBoxer.DefaultCostume.Slots[0].Key + ", fights with " + readBoxer.DefaultMoveSet.Slots[0].Key);
            Console.WriteLine("  Character " + readCharacter.Key + " of " + readCharacter.Template.Key + " Elo " + readCharacter.Elo + ", custom costume " + readCharacter.CustomCostumes[0].Slots[0].Key);
            // The stack was built with a purchase date, so Value is read directly; the "u" format
            // prints it in universal sortable form.
            Console.WriteLine("  Material stack " + readClothStack.Key + " of " + readClothStack.Template.Key + ", " + readClothStack.RemainingUses + " left, bought " + readClothStack.PurchaseDate.Value.ToString("u"));
        }
    }
}
