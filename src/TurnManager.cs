/*
 * Registers itself in Global; each new turn redraws the panels for the current cultists.
 */
using UnityEngine;

public class TurnManager : MonoBehaviour
{
    private void Awake()
    {
        Global.TurnManager = this;
    }



    public void StartNewTurn()
    {
        Global.TurnDrawer.RedrawPopulation(Global.City.GetCultists());
    }
}
