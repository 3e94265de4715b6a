/// <summary>
/// Static tables mapping each task type to a cost and to its failure and success results, all
/// stored as TaskCost values. Task fetches them in its constructor. Task.GetTaskResult subtracts
/// costs and failure stats, adds success stats through Stats.Change, and sends Power and Suspicion
/// to the globals. The setters are private, so only these tables can build non-zero values.
/// </summary>
public class TaskCost 
{
    public int Health {get; private set;}
    public int Sanity {get; private set;}
    public int Energy {get; private set;}
    public int Suspicion {get; private set;}
    public int Power {get; private set;}

    /// <summary>
    /// Positive numbers are amounts spent, and Task subtracts them from the actor before the
    /// outcome is known.
    /// </summary>
    public static TaskCost GetCost(TaskType type)
    {
        switch(type)
        {
            case TaskType.MoveToDistrict:
                return(new TaskCost()
                {
                    Energy = 1,
                });  
            // At 10 energy, an actor can pay this recruiting cost twice before reaching 0.
            case TaskType.RecruitCharacter:
                return(new TaskCost()
                {
                    Energy = 5,
                    Sanity = 2,
                    Health = 1,
                });
            case TaskType.AnalyzeCharacter:
                return(new TaskCost()
                {
                    Energy = 2,
                    Suspicion = 1,
                });
            case TaskType.GatherInformation:
                return(new TaskCost()
                {
                    Energy = 3,
                    Suspicion = 1
                });
            case TaskType.GatherRumors:
                return(new TaskCost()
                {
                    Energy = 2,
                    Suspicion = 1
                });
            case TaskType.Pray:
                return(new TaskCost()
                {
                    Energy = 1,
                    Sanity = 2
                });
            case TaskType.KillCharacter:
                return(new TaskCost()
                {
                    Energy = 5,
                    Sanity = 5,
                    Health = 2,
                    Suspicion = 4
                });
            // Costs 10 health, more than the maximum of 9 that a generated character can have.
            case TaskType.SacrificeSelf:
                return(new TaskCost()
                {
                    Health = 10,
                    Suspicion = 2
                });
        }
        // Types missing from the switch, such as the three restore tasks, cost nothing.
        return(new TaskCost());
    }

    /// <summary>
    /// Failure stats are subtracted from the actor, so KillCharacter's Health 10 is a loss; Power
    /// is lowered and Suspicion raised on the globals.
    /// </summary>
    public static TaskResult GetFailureResult(TaskType type)
    {
        // Effect keeps its default here, and GetTaskResult never reads it on failure.
        TaskResult result = new TaskResult();
        switch(type)
        {
            case TaskType.RestoreEnergy:
            case TaskType.RestoreHealth:
            case TaskType.RestoreSanity:
            case TaskType.MoveToDistrict:
            case TaskType.Pray:
            case TaskType.SacrificeSelf:

                // Types with nothing to lose still get an empty TaskCost, because Stats.Change
                // reads its fields.
                result.StatChange = new TaskCost();
                break;
            case TaskType.RecruitCharacter:
                result.StatChange = new TaskCost()
                {
                    Suspicion = 3
                };
                break;
            case TaskType.AnalyzeCharacter:
                result.StatChange = new TaskCost()
                {
                    Suspicion = 1
                };
                break;
            case TaskType.GatherInformation:
                result.StatChange = new TaskCost()
                {
                    Suspicion = 1
                };
                break;
            case TaskType.GatherRumors:
                result.StatChange = new TaskCost()
                {
                    Suspicion = 1
                };
                break;
            // Together with the cost, a failed kill takes 2 + 10 = 12 health from the actor,
            // beyond any generated maximum of 5..9.
            case TaskType.KillCharacter:
                result.StatChange = new TaskCost()
                {
                    Health = 10,
                    Suspicion = 2
                };
                break;
        }
        return(result);
    }

    /// <summary>
    /// Moving, recruiting, analyzing, gathering and killing set the Effect that GetTaskResult
    /// applies; the other types keep the default effect.
    /// </summary>
    public static TaskResult GetSuccessResult(TaskType type)
    {
        TaskResult result = new TaskResult();
        switch(type)
        {
            // Success stats are added to the actor: a rest on 3/10 energy costs nothing and yields
            // 10/10.
            case TaskType.RestoreEnergy:
                result.StatChange = new TaskCost()
                {
                    Energy = 7,
                };
                break;
            case TaskType.RestoreHealth:
                result.StatChange = new TaskCost()
                {
                    Health = 3,
                };
                break;
            case TaskType.RestoreSanity:
                result.StatChange = new TaskCost()
                {
                    Sanity = 3,
                };
                break;
            // Moving changes no stats; the Moving effect relocates the actor to the chosen
            // district.
            case TaskType.MoveToDistrict:
                result.StatChange = new TaskCost();
                result.Effect = TaskResultEffect.Moving;
                break;
            // Pray's reward is a global Power gain of 1, while its cost of 1 energy and 2 sanity
            // still applies.
            case TaskType.Pray:
                result.StatChange = new TaskCost()
                {
                    Power = 1
                };
                break;
            // A successful sacrifice yields nothing beyond paying its cost.
            case TaskType.SacrificeSelf:
                result.StatChange = new TaskCost();
                break;
            // GetTaskResult subtracts a success result's Suspicion from Global.Suspicion, so a
            // successful recruit lowers it by 3 and a failed one raises it by 3.
            case TaskType.RecruitCharacter:
                result.StatChange = new TaskCost()
                {
                    Suspicion = 3
                };
                result.Effect = TaskResultEffect.Recruiting;
                break;
            case TaskType.AnalyzeCharacter:
                result.StatChange = new TaskCost()
                {
                    Suspicion = 1
                };
                result.Effect = TaskResultEffect.RevealCharacterInfo;
                break;
            case TaskType.GatherInformation:
                result.StatChange = new TaskCost()
                {
                    Suspicion = 1
                };
                result.Effect = TaskResultEffect.Info;
                break;
            case TaskType.GatherRumors:
                result.StatChange = new TaskCost()
                {
                    Suspicion = 1
                };
                result.Effect = TaskResultEffect.Rumor;
                break;
            // A successful kill adds 10 health to the actor, so after the cost of 2 the net change
            // is +8, unclamped.
            case TaskType.KillCharacter:
                result.StatChange = new TaskCost()
                {
                    Health = 10,
                    Suspicion = 2
                };
                result.Effect = TaskResultEffect.KillCharacter;
                break;
        }
        return(result);
    }
}
