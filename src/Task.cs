/*
 * Describes one action a character can take, filled from per-type tables: its name, target kind,
 * cost and outcomes. RollTask decides success from the actor's stats. GetTaskResult then applies
 * the cost, the outcome and any effect to the actor, the globals and the chosen target.
 */
using UnityEngine;

public class Task
{
    public string Name {get; private set;}
    public TaskType Type {get; private set;}
    public TaskTarget Target {get; private set;}
    public TaskCost Cost {get; private set;}
    public TaskResult FailureResult {get; private set;}
    public TaskResult SuccessResult {get; private set;}

    /// <summary>
    /// The cost and both results come from TaskCost's tables, so a type's numbers are changed
    /// there.
    /// </summary>
    public Task(TaskType type)
    {
        Type = type;
        Name = GetTaskName(type);
        Target = GetTaskTarget(type);
        Cost = TaskCost.GetCost(type);
        FailureResult = TaskCost.GetFailureResult(type);
        SuccessResult = TaskCost.GetSuccessResult(type);
    }

    public static string GetTaskName(TaskType type)
    {
        switch(type)
        {
            case TaskType.RestoreEnergy:
                return("Отдыхать");
            case TaskType.RestoreHealth:
                return("Залечить раны");
            case TaskType.RestoreSanity:
                return("Успокоить нервы");
            case TaskType.MoveToDistrict:
                return("Переместиться в другой район");
            case TaskType.RecruitCharacter:
                return("Вербовать персонажа");
            case TaskType.AnalyzeCharacter:
                return("Анализировать персонажа");
            case TaskType.GatherInformation:
                return("Собирать информацию");
            case TaskType.GatherRumors:
                return("Собирать слухи");
            case TaskType.Pray:
                return("Молиться");
            case TaskType.KillCharacter:
                return("Убить персонажа");
            case TaskType.SacrificeSelf:
                return("Пожертвовать собой");
        }
        // Types missing from the switch are named "ERROR".
        return("ERROR");
    }

    /// <summary>
    /// Returns a percent; for example, AnalyzeCharacter with Intrigue 10 gives 25 + 70 = 95. The
    /// unconditional types give 100 and unlisted types give 0.
    /// </summary>
    public static float GetTaskChance(TaskType type, Stats stats)
    {
        switch(type)
        {
            case TaskType.RestoreEnergy:
            case TaskType.RestoreHealth:
            case TaskType.RestoreSanity:
            case TaskType.MoveToDistrict:
            case TaskType.Pray:
            case TaskType.SacrificeSelf:
                return(100);
            case TaskType.RecruitCharacter:
                return(10 + stats.Charm * 5);
            case TaskType.AnalyzeCharacter:
                return(25 + stats.Intrigue * 7);
            case TaskType.GatherInformation:
                return(35 + stats.Intrigue * 3);
            case TaskType.GatherRumors:
                return(35 + stats.Charm * 3);
            case TaskType.KillCharacter:
                return(15 + stats.Cruelty * 7);
        }
        return (0);
    }

    /// <summary>
    /// Unlisted types default to Self.
    /// </summary>
    public static TaskTarget GetTaskTarget(TaskType type)
    {
        switch(type)
        {
            case TaskType.RestoreEnergy:
            case TaskType.RestoreHealth:
            case TaskType.RestoreSanity:
            case TaskType.SacrificeSelf:
                return(TaskTarget.Self);
            case TaskType.MoveToDistrict:
                return(TaskTarget.ChooseDistrict);
            case TaskType.RecruitCharacter:
            case TaskType.AnalyzeCharacter:
            case TaskType.KillCharacter:
                return(TaskTarget.ChooseCharacter);
            case TaskType.GatherInformation:
            case TaskType.GatherRumors:
            case TaskType.Pray:
                return(TaskTarget.ChooseDistrict);
        }
        return(TaskTarget.Self);
    }

    public bool RollTask(Stats stats)
    {
        // The roll is 0..99 and fails only when it is above the chance, so a chance of 38 wins on
        // 39 of 100 rolls, 100 always wins, and even 0 wins on a roll of 0.
        if(Random.Range(0, 100) > GetTaskChance(Type, stats)) return(false);
        return(true);
    }

    /// <summary>
    /// The cost is subtracted first, win or lose: RecruitCharacter on a 10/10 energy actor leaves
    /// 5, and a failure then raises Global.Suspicion by 3. targetCharacter and targetDistrict are
    /// read only by the effects that need them.
    /// </summary>
    public void GetTaskResult(bool isSuccess, Character appliedCharacter, Character targetCharacter, District targetDistrict)
    {
        appliedCharacter.Stats.Change(false, Cost);
        if(isSuccess)
        {
            appliedCharacter.Stats.Change(true, SuccessResult.StatChange);
            // Stats.Change ignores Power and Suspicion, so they are applied to the globals here.
            Global.Power += SuccessResult.StatChange.Power;
            Global.Suspicion -= SuccessResult.StatChange.Suspicion;
            switch (SuccessResult.Effect)
            {
                case TaskResultEffect.Moving:
                    // Removing the actor from every district before adding it keeps it in exactly
                    // one population list, whichever district it came from.
                    foreach(District district in Global.City.Districts){district.Population.Remove(appliedCharacter);}
                    targetDistrict.Population.Add(appliedCharacter);
                    break;
                case TaskResultEffect.Recruiting:
                    targetCharacter.Cultite();
                    break;
                case TaskResultEffect.Info:
                    // Reveals the first unrevealed entry in list order; when the list is empty or
                    // fully revealed, nothing happens.
                    GameInfo info = targetDistrict.Infos.Find(x => x.IsRevealed == false);
                    if (info != null)
                    {
                        info.Reveal();
                    }
                    break;
                case TaskResultEffect.Rumor:
                    GameRumor rumor = targetDistrict.Rumors.Find(x => x.IsRevealed == false);
                    if (rumor != null)
                    {
                        rumor.Reveal();
                    }
                    break;
                case TaskResultEffect.RevealCharacterInfo:
                    targetCharacter.RevealStats();
                    break;
                case TaskResultEffect.KillCharacter:
                    // The target is only removed from the district lists, which drops it from
                    // GetPopulation and GetCultists.
                    foreach(District district in Global.City.Districts){district.Population.Remove(targetCharacter);}
                    break;
            }
        }
        else
        {
            // On failure the result's stats are subtracted as a further loss, Power falls, and
            // Suspicion rises.
            appliedCharacter.Stats.Change(false, FailureResult.StatChange);
            Global.Power -= FailureResult.StatChange.Power;
            Global.Suspicion += FailureResult.StatChange.Suspicion;
        }
    }
}
