/*
 * Character stats: Health, Sanity and Energy are (current, max) pairs, and the rest are fixed
 * traits; Task applies costs and rewards through Change.
 */
using UnityEngine;

public class Stats
{
    public Vector2Int Sanity {get; private set;}
    public Vector2Int Health {get; private set;}
    public Vector2Int Energy {get; private set;}
    public int Cruelty {get; private set;}
    public int Intrigue {get; private set;}
    public int Charm {get; private set;}

    public static Stats GenerateRandomStats()
    {
        Stats stat = new Stats();
        // Max sanity and health fall in 5..9; the lines below copy each max into the current part,
        // so every character starts full, and traits fall in 1..10.
        stat.Sanity = new Vector2Int(0, Random.Range(5, 10));
        stat.Health = new Vector2Int(0, Random.Range(5, 10));
        stat.Energy = new Vector2Int(10, 10);
        stat.Sanity = new Vector2Int(stat.Sanity.y, stat.Sanity.y);
        stat.Health = new Vector2Int(stat.Health.y, stat.Health.y);
        stat.Cruelty = Random.Range(1, 11);
        stat.Intrigue = Random.Range(1, 11);
        stat.Charm = Random.Range(1, 11);
        return(stat);
    }

    /// <summary>
    /// Adds to or subtracts from only the current parts, with no clamping: RestoreEnergy's +7 on a
    /// full 10/10 gives 17/10, and costs can push values below zero.
    /// </summary>
    public void Change(bool positive,TaskCost statChange)
    {
        Energy = new Vector2Int(Energy.x + (statChange.Energy * (positive ? 1 : -1)), Energy.y);
        Health = new Vector2Int(Health.x + (statChange.Health * (positive ? 1 : -1)), Health.y);
        Sanity = new Vector2Int(Sanity.x + (statChange.Sanity * (positive ? 1 : -1)), Sanity.y);
    }
}
