// The start. It does the engine's part: builds each scene's objects in code, as its scene file
// would hold them, runs frames with scripted input and prints what a player would see.
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using TMPro;

public static class Program
{
    static void Main()
    {
        CityScene();
        Host.Frame();
        foreach (District district in Global.City.Districts)
        {
            Console.WriteLine(district.Name + ": " + string.Join(", ", district.Population.Select(c => c.Name + (c.IsCultist ? " (cultist)" : ""))));
        }
        foreach (CharacterActionUIReference panel in Host.All<CharacterActionUIReference>())
        {
            Console.WriteLine("Cultist panel: " + panel.CharacterName.text + ", icon " + panel.CharacterIcon.color);
        }

        // The first cultist takes a task of each type, rolled, on another resident and district.
        Character cultist = Global.City.GetCultists()[0];
        Character target = Global.City.GetPopulation().First(c => !c.IsCultist);
        District targetDistrict = Global.City.Districts[1];
        targetDistrict.Infos.Add(new GameInfo());
        targetDistrict.Rumors.Add(new GameRumor());
        foreach (TaskType type in Enum.GetValues<TaskType>())
        {
            Task task = new Task(type);
            bool success = task.RollTask(cultist.Stats);
            task.GetTaskResult(success, cultist, target, targetDistrict);
            Console.WriteLine(task.Name + " (" + task.Target + ", chance " + Task.GetTaskChance(type, cultist.Stats) + "): " + (success ? "success" : "failure")
                + "; energy " + cultist.Stats.Energy.x + ", health " + cultist.Stats.Health.x + ", sanity " + cultist.Stats.Sanity.x
                + "; power " + Global.Power + ", suspicion " + Global.Suspicion);
        }
        Console.WriteLine(cultist.Name + " lives in " + Global.City.Districts.Find(d => d.Population.Contains(cultist)).Name + "; " + targetDistrict.Name + " info revealed: " + targetDistrict.Infos[0].IsRevealed + ", rumor revealed: " + targetDistrict.Rumors[0].IsRevealed);
        Console.WriteLine(target.Name + ": cultist " + target.IsCultist + ", stats revealed " + target.RevealedStats + ", alive " + Global.City.GetPopulation().Contains(target));
    }

    public static GameObject Child(GameObject parent, string name)
    {
        GameObject child = new GameObject(name);
        child.transform.SetParent(parent.transform);
        return(child);
    }

    /// <summary>
    /// The city: a CityManager with its figure prefab, the TurnManager, and the TurnDrawer with its
    /// cultist panel prefab (a name, an icon and a button for each task).
    /// </summary>
    public static void CityScene()
    {
        Host.NewScene();
        GameObject figure = Host.Prefab("Figure");
        figure.AddComponent<Renderer>();
        figure.AddComponent<Collider>();
        figure.AddComponent<CharacterReference>();
        GameObject panel = Host.Prefab("Cultist Panel");
        TMP_Text characterName = Child(panel, "Name").AddComponent<TextMeshProUGUI>();
        Image characterIcon = Child(panel, "Icon").AddComponent<Image>();
        List<Button> buttons = Enum.GetValues<TaskType>().Select(t => Child(panel, Task.GetTaskName(t)).AddComponent<Button>()).ToList();
        Host.Set(panel.AddComponent<CharacterActionUIReference>(), "characterName", characterName, "characterIcon", characterIcon, "buttons", buttons);

        GameObject city = new GameObject("City");
        Host.Set(city.AddComponent<CityManager>(), "DistrictAmount", 3, "PopulationAmount", 12, "CultistAmount", 3, "cityTransform", city.transform, "characterPrefab", figure);
        new GameObject("Turn Manager").AddComponent<TurnManager>();
        GameObject canvas = new GameObject("Canvas");
        Host.Set(canvas.AddComponent<TurnDrawer>(), "actionRectTransform", canvas.transform, "characterActionRectPrefab", panel, "actionRectSize", new Vector3(0, 80, 0));
    }
}
