/// <summary>
/// Two sound kinds: Program plays LightSwitch and creates Tick.
/// </summary>
public enum AudioType
{
    LightSwitch,
    Tick
}
