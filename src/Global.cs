/// <summary>
/// What the scenes' scripts share: each manager sets itself here in its Awake, CityManager sets the
/// city, and Task.GetTaskResult changes the cult's Power and Suspicion.
/// </summary>
public static class Global
{
    public static City City;
    public static TurnManager TurnManager;
    public static TurnDrawer TurnDrawer;
    public static MusicBox MusicBox;
    public static int Power;
    public static int Suspicion;
}
