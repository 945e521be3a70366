/*
 * Holds a chest template's icon and prefab paths and unlock time; with MaxUses 1, chests made from
 * it keep their remaining uses.
 */
namespace PlayFabIntegration.DataModel
{
    /// <summary>
    /// A chest, opened once after its unlock time.
    /// </summary>
    public class ChestTemplateDBO : ItemTemplateDBO
    {
        public string IconPath { get; }
        public string PrefabPath { get; }
        /// <summary>
        /// A long, so values past int's range, such as 5000000000 in the tests, fit.
        /// </summary>
        public long UnlockTime { get; }

        public ChestTemplateDBO(string key, string name, string description, string iconPath, string prefabPath, long unlockTime)
            : base(key, name, description, false, new ConsumableInformation(1, null, null))
        {
            IconPath = iconPath;
            PrefabPath = prefabPath;
            UnlockTime = unlockTime;
        }
    }
}
