// Stand-in for the fighting engine that the game's moves come from, which no registry here serves:
// the move definition and the combat stances that PlayFabIntegration calls, in the global namespace.

/// <summary>
/// A move definition, known by its name.
/// </summary>
public class MoveInfo
{
    public string moveName;
}

/// <summary>
/// The stances a move is made from; they travel as their integer values.
/// </summary>
public enum CombatStances
{
}
