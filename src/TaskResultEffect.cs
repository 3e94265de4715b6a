/// <summary>
/// Seven values, None at zero and then the rest in order.
/// </summary>
public enum TaskResultEffect
{
    None,
    Moving,
    Recruiting,
    Info,
    Rumor,
    RevealCharacterInfo,
    KillCharacter
}
