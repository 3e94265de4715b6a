/// <summary>
/// Eleven task types; Program makes and rolls a Task of each.
/// </summary>
public enum TaskType
{
    RestoreEnergy,
    RestoreHealth,
    RestoreSanity,
    MoveToDistrict,
    RecruitCharacter,
    AnalyzeCharacter,
    GatherInformation,
    GatherRumors,
    Pray,
    KillCharacter,
    SacrificeSelf
}
