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
