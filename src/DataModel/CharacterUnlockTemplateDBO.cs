namespace PlayFabIntegration.DataModel
{
    /// <summary>
    /// The token that a character of <see cref="Character"/> is created from.
    /// </summary>
    public class CharacterUnlockTemplateDBO : ItemTemplateDBO
    {
        public CharacterInformationTemplateDBO Character { get; }

        public CharacterUnlockTemplateDBO(string key, string name, string description, CharacterInformationTemplateDBO character)
            : base(key, name, description, true, new ConsumableInformation(1, null, null))
        {
            Character = character;
        }
    }
}
