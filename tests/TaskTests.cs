/*
 * Checks task results on the city scene. The constructor builds the scene, runs one frame and
 * picks the first cultist, the first non-cultist as target, the cultist's home district and
 * another district. Tests apply successful and failed tasks through GetTaskResult, then compare
 * districts, the target, the cultist's stats and the global power and suspicion against values
 * read beforehand.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class TaskTests
{
    Character cultist, target;
    District home, away;

    public TaskTests()
    {
        Program.CityScene();
        Host.Frame();
        cultist = Global.City.GetCultists()[0];
        target = Global.City.GetPopulation().First(c => !c.IsCultist);
        home = Global.City.Districts.Find(d => d.Population.Contains(cultist));
        away = Global.City.Districts.Find(d => d != home);
    }

    [Fact]
    public void EachEffectShowsWithCostTakenAndPowerAndSuspicionChanged()
    {
        away.Infos.Add(new GameInfo());
        away.Infos.Add(new GameInfo());
        away.Rumors.Add(new GameRumor());
        Vector2Int energy = cultist.Stats.Energy, health = cultist.Stats.Health, sanity = cultist.Stats.Sanity;
        int power = Global.Power, suspicion = Global.Suspicion;

        // The seven successes run in this order, so the target is recruited and analysed before
        // being killed; the stat and global checks below are totals over all seven.
        foreach (TaskType type in new[] { TaskType.MoveToDistrict, TaskType.RecruitCharacter, TaskType.AnalyzeCharacter, TaskType.GatherInformation, TaskType.GatherRumors, TaskType.Pray, TaskType.KillCharacter })
        {
            new Task(type).GetTaskResult(true, cultist, target, away);
        }

        Assert.Contains(cultist, away.Population);
        Assert.DoesNotContain(cultist, home.Population);
        Assert.True(target.IsCultist);
        Assert.True(target.RevealedStats);
        // Two infos were added, but one gather reveals only the first.
        Assert.Equal(new[] { true, false }, away.Infos.Select(i => i.IsRevealed));
        Assert.True(away.Rumors[0].IsRevealed);
        Assert.DoesNotContain(target, Global.City.GetPopulation());
        Assert.Equal(energy.x - 19, cultist.Stats.Energy.x);
        Assert.Equal(sanity.x - 9, cultist.Stats.Sanity.x);
        Assert.Equal(health.x - 3 + 10, cultist.Stats.Health.x);
        Assert.Equal(power + 1, Global.Power);
        Assert.Equal(suspicion - 8, Global.Suspicion);
    }

    [Fact]
    public void FailureTakesItsStatLossAndRaisesSuspicion()
    {
        int health = cultist.Stats.Health.x, suspicion = Global.Suspicion;

        new Task(TaskType.KillCharacter).GetTaskResult(false, cultist, target, away);

        // Health drops by 12 (2 + 10), suspicion rises by 2 and the target stays alive.
        Assert.Equal(health - 2 - 10, cultist.Stats.Health.x);
        Assert.Equal(suspicion + 2, Global.Suspicion);
        Assert.Contains(target, Global.City.GetPopulation());
    }

    [Fact]
    public void EachTaskAppliesItsOwnResultsWhileAnotherExists()
    {
        Task move = new Task(TaskType.MoveToDistrict);
        // An unused task built after the move must not make the move apply the kill's results.
        new Task(TaskType.KillCharacter);
        int energy = cultist.Stats.Energy.x, health = cultist.Stats.Health.x;

        move.GetTaskResult(true, cultist, target, away);

        Assert.Contains(cultist, away.Population);
        Assert.Contains(target, Global.City.GetPopulation());
        Assert.Equal(energy - 1, cultist.Stats.Energy.x);
        Assert.Equal(health, cultist.Stats.Health.x);
    }

    [Fact]
    public void RollAlwaysSucceedsAtChanceHundred()
    {
        Task rest = new Task(TaskType.RestoreEnergy);
        // Building another task must not change the rest task's roll, which is checked 500 times.
        new Task(TaskType.RecruitCharacter);

        Assert.All(Enumerable.Range(0, 500), _ => Assert.True(rest.RollTask(cultist.Stats)));
    }
}
