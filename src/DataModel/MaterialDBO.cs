/*
 * A player's stack of a material; the template's MaxUses of 1 lets RemainingUses count what is
 * left of the stack.
 */
using System;

namespace PlayFabIntegration.DataModel
{
    public class MaterialDBO : ItemInstanceDBO<MaterialTemplateDBO>
    {
        public MaterialDBO(string key, string name, MaterialTemplateDBO template, DateTime? purchaseDate, int? remainingUses)
            : base(key, name, template, purchaseDate, remainingUses)
        {
        }
    }
}
