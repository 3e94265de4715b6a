/// <summary>
/// Six job values, numbered from zero in the listed order.
/// </summary>
public enum Job
{
    Worker,
    Merchant,
    Doctor,
    Teacher,
    Policeman,
    Priest
}
