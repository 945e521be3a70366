using System.Collections.Generic;

namespace PlayFabIntegration.DataModel
{
    /// <summary>
    /// The move cards a character fights with.
    /// </summary>
    public class MoveSet
    {
        public List<MoveCardTemplateDBO> Slots { get; }

        public MoveSet(List<MoveCardTemplateDBO> slots)
        {
            Slots = slots;
        }
    }

    /// <summary>
    /// The kind of a move card; it travels as its integer value.
    /// </summary>
    public enum MoveType
    {
    }
}
