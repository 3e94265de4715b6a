/*
 * Checks the city scene after its first frame: three districts with twelve characters, three of
 * them cultists, one figure per character tinted with that character's colour, and one action
 * panel per cultist showing its name and colour in the order GetCultists gives. A new turn must
 * not add panels, so the count stays at three.
 */
using System.Linq;
using UnityEngine;
using Xunit;

// The engine stand-in is one shared host, so tests run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

public class CityTests
{
    [Fact]
    public void CityStartBuildsDistrictsFiguresAndCultistPanels()
    {
        Program.CityScene();
        Host.Frame();

        Assert.Equal(3, Global.City.Districts.Count);
        Assert.Equal(12, Global.City.GetPopulation().Count);
        Assert.Equal(3, Global.City.GetPopulation().Count(c => c.IsCultist));
        var figures = Host.All<CharacterReference>();
        // Both sides are sorted by name, so the figures may come back in any order.
        Assert.Equal(Global.City.GetPopulation().OrderBy(c => c.Name), figures.Select(f => f.Character).OrderBy(c => c.Name));
        Assert.All(figures, f => Assert.Equal(f.Character.CharacterColor, f.GetComponent<Renderer>().material.color));
        var panels = Host.All<CharacterActionUIReference>();
        Assert.Equal(Global.City.GetCultists().Select(c => c.Name), panels.Select(p => p.CharacterName.text));
        Assert.Equal(Global.City.GetCultists().Select(c => c.CharacterColor), panels.Select(p => p.CharacterIcon.color));
        Assert.Equal(3, panels.Select(p => p.CharacterName).Distinct().Count());

        Global.TurnManager.StartNewTurn();
        Host.Frame();
        Assert.Equal(3, Host.All<CharacterActionUIReference>().Count);
    }
}
