/// <summary>
/// Three targets: self, a chosen district, a chosen character.
/// </summary>
public enum TaskTarget
{
    Self,
    ChooseDistrict,
    ChooseCharacter
}
