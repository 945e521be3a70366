/*
 * A player's move card; its template never has MaxUses, so RemainingUses is always null.
 */
using System;

namespace PlayFabIntegration.DataModel
{
    public class MoveCardDBO : ItemInstanceDBO<MoveCardTemplateDBO>
    {
        public MoveCardDBO(string key, string name, MoveCardTemplateDBO template, DateTime? purchaseDate, int? remainingUses)
            : base(key, name, template, purchaseDate, remainingUses)
        {
        }
    }
}
