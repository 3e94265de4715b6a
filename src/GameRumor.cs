/// <summary>
/// District rumor whose Reveal flag the GatherRumors task sets once.
/// </summary>
public class GameRumor
{
    public bool IsRevealed {get; private set;}

    public void Reveal()
    {
        IsRevealed = true;
    }
}
