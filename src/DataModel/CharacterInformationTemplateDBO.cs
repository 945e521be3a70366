/*
 * Holds a playable character's template: icon and prefab paths plus the costume set and move set
 * it starts with, all fixed at construction.
 */
namespace PlayFabIntegration.DataModel
{
    /// <summary>
    /// A playable character, with the costume and move set it starts with.
    /// </summary>
    public class CharacterInformationTemplateDBO : ItemTemplateDBO
    {
        public string IconPath { get; }
        public string PrefabPath { get; }
        public CostumeSet DefaultCostume { get; }
        public MoveSet DefaultMoveSet { get; }

        /// <summary>
        /// Not a character-creation token and no MaxUses, so characters made from it never keep
        /// remaining uses.
        /// </summary>
        public CharacterInformationTemplateDBO(string key, string name, string description, string iconPath, string prefabPath, CostumeSet defaultCostume, MoveSet defaultMoveSet)
            : base(key, name, description, false, new ConsumableInformation(null, null, null))
        {
            IconPath = iconPath;
            PrefabPath = prefabPath;
            DefaultCostume = defaultCostume;
            DefaultMoveSet = defaultMoveSet;
        }
    }
}
