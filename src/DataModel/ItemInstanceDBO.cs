using System;

namespace PlayFabIntegration.DataModel
{
    /// <summary>
    /// An item that is kept as an item instance of a player, made from a <typeparamref name="TTemplate"/>.
    /// </summary>
    public abstract class ItemInstanceDBO<TTemplate> where TTemplate : ItemTemplateDBO
    {
        public string Key { get; }
        public string Name { get; }
        public TTemplate Template { get; }
        public DateTime? PurchaseDate { get; }
        /// <summary>
        /// Uses left, kept only when the template is consumable; null otherwise.
        /// </summary>
        public int? RemainingUses { get; }

        protected ItemInstanceDBO(string key, string name, TTemplate template, DateTime? purchaseDate, int? remainingUses)
        {
            Key = key;
            Name = name;
            Template = template;
            PurchaseDate = purchaseDate;
            if (template.ConsumableInformation.MaxUses.HasValue)
                RemainingUses = remainingUses;
            else
                RemainingUses = null;
        }
    }
}
