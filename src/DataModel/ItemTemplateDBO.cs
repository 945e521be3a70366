namespace PlayFabIntegration.DataModel
{
    /// <summary>
    /// A template that is kept as a catalog item. Its catalog settings are fixed for each template type.
    /// </summary>
    public abstract class ItemTemplateDBO
    {
        public string Key { get; }
        public string Name { get; }
        public string Description { get; }
        /// <summary>
        /// No template type of the project is tradable.
        /// </summary>
        public bool Tradable { get { return false; } }
        /// <summary>
        /// No template type of the project is stacked by the catalog.
        /// </summary>
        public bool Stackable { get { return false; } }
        public bool TokenForCharacterCreation { get; }
        public ConsumableInformation ConsumableInformation { get; }

        protected ItemTemplateDBO(string key, string name, string description, bool tokenForCharacterCreation, ConsumableInformation consumableInformation)
        {
            Key = key;
            Name = name;
            Description = description;
            TokenForCharacterCreation = tokenForCharacterCreation;
            ConsumableInformation = consumableInformation;
        }
    }
}
