using System.Collections.Generic;

namespace PlayFabIntegration.DataModel
{
    /// <summary>
    /// The costume items a character wears.
    /// </summary>
    public class CostumeSet
    {
        public List<CostumeItemTemplateDBO> Slots { get; }

        public CostumeSet(List<CostumeItemTemplateDBO> slots)
        {
            Slots = slots;
        }
    }

    /// <summary>
    /// Where a costume item is worn; it travels as its integer value.
    /// </summary>
    public enum CostumeSlot
    {
    }
}
