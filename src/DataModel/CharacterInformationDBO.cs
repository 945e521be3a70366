using System.Collections.Generic;

namespace PlayFabIntegration.DataModel
{
    /// <summary>
    /// A player's character, with its rating and the costumes and move sets the player saved for it.
    /// </summary>
    public class CharacterInformationDBO : ItemInstanceDBO<CharacterInformationTemplateDBO>
    {
        public int Elo { get; }
        public List<CostumeSet> CustomCostumes { get; }
        public List<MoveSet> CustomMoveSets { get; }

        /// <summary>
        /// The remaining uses come from the template; nothing gives a character a purchase date.
        /// </summary>
        public CharacterInformationDBO(string key, string name, CharacterInformationTemplateDBO template, int elo, List<CostumeSet> customCostumes, List<MoveSet> customMoveSets)
            : base(key, name, template, null, (int?)template.ConsumableInformation.MaxUses)
        {
            Elo = elo;
            CustomCostumes = customCostumes;
            CustomMoveSets = customMoveSets;
        }
    }
}
