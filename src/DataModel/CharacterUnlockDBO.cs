/*
 * A player's unlock token, adding nothing to ItemInstanceDBO; its template's MaxUses of 1 keeps
 * RemainingUses.
 */
using System;

namespace PlayFabIntegration.DataModel
{
    public class CharacterUnlockDBO : ItemInstanceDBO<CharacterUnlockTemplateDBO>
    {
        public CharacterUnlockDBO(string key, string name, CharacterUnlockTemplateDBO template, DateTime? purchaseDate, int? remainingUses)
            : base(key, name, template, purchaseDate, remainingUses)
        {
        }
    }
}
