/*
 * A player's chest, adding nothing to ItemInstanceDBO; its template's MaxUses of 1 keeps
 * RemainingUses.
 */
using System;

namespace PlayFabIntegration.DataModel
{
    public class ChestDBO : ItemInstanceDBO<ChestTemplateDBO>
    {
        public ChestDBO(string key, string name, ChestTemplateDBO template, DateTime? purchaseDate, int? remainingUses)
            : base(key, name, template, purchaseDate, remainingUses)
        {
        }
    }
}
