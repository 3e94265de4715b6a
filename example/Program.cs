// The start. It does the engine's part: builds each scene's objects in code, as its scene file
// would hold them, runs frames with scripted input and prints what a player would see.
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using TMPro;
using UnityEngine.SceneManagement;

/// <summary>
/// Runs its steps in a fixed order. First the city with its viewer and panels, then the dropdown
/// sample added into that city, then the tasks on Global.City. Then comes the cube scene, whose
/// Host.NewScene removes the city's objects while the Global fields stay as they were. Last come
/// the countdown and the music box, inside the cube scene.
/// </summary>
public static class Program
{
    static void Main()
    {
        RectTransform viewBox = CityScene();
        // CityScene left Host in its loading state, so no script has woken yet. This frame runs
        // every Awake and then every Start together, and Global.City is read only after it.
        Host.Frame();
        foreach (District district in Global.City.Districts)
        {
            // Each district is printed with its residents' names and the cultists marked, giving a
            // starting layout to compare with the task lines further down.
            Console.WriteLine(district.Name + ": " + string.Join(", ", district.Population.Select(c => c.Name + (c.IsCultist ? " (cultist)" : ""))));
        }
        // Host.All with no object searches the whole active scene, so this lists every cultist
        // panel present after the first frame.
        foreach (CharacterActionUIReference panel in Host.All<CharacterActionUIReference>())
        {
            Console.WriteLine("Cultist panel: " + panel.CharacterName.text + ", icon " + panel.CharacterIcon.color);
        }

        // The player points at a figure, then at empty ground, then clicks a task button on a panel.
        Input.mousePosition = Camera.main.WorldToScreenPoint(Host.All<CharacterReference>()[0].transform.position);
        // The mouse was set to the first figure's screen point through the tagged main camera.
        // This frame lets the scripts read that point, and PrintViewBox then reports whether the
        // view box is shown and with which texts.
        Host.Frame();
        PrintViewBox(viewBox);
        Input.mousePosition = new Vector3(5, 5, 0);
        Host.Frame();
        PrintViewBox(viewBox);
        CharacterActionUIReference clicked = Host.All<CharacterActionUIReference>()[0];
        clicked.PressButton(3);
        // Host.All with the panel's object keeps only objects whose parent chain reaches that
        // object, so these are just this panel's buttons, named by Task.GetTaskName in CityScene.
        Console.WriteLine("Buttons of " + clicked.CharacterName.text + ": " + string.Join("; ", Host.All<Button>(clicked.gameObject).Select(b => b.name + " " + b.colors.normalColor)));

        // The dropdown sample's button, clicked before and after a selection.
        DropdownSample sample = DropdownSample();
        // The first click comes before any selection, while the second dropdown is still at -1 as
        // DropdownSample set it; the second click follows the two value changes below.
        sample.OnButtonClick();
        Console.WriteLine(Host.All<TMP_Text>(sample.gameObject)[0].text);
        // Setting value picks an option by index: the first dropdown goes to 1, and the second
        // goes from -1 to 2.
        Host.All<TMP_Dropdown>(sample.gameObject)[0].value = 1;
        Host.All<TMP_Dropdown>(sample.gameObject)[1].value = 2;
        sample.OnButtonClick();
        Console.WriteLine(Host.All<TMP_Text>(sample.gameObject)[0].text);

        // The first cultist takes a task of each type, rolled, on another resident and district.
        Character cultist = Global.City.GetCultists()[0];
        // First throws if every resident is a cultist; CityScene asks for 12 residents, 3 of them
        // cultists.
        Character target = Global.City.GetPopulation().First(c => !c.IsCultist);
        // Index 1 needs at least two districts; CityScene sets DistrictAmount to 3.
        District targetDistrict = Global.City.Districts[1];
        // One info and one rumor are added so that the summary after the loop can read this
        // district's Infos[0] and Rumors[0].
        targetDistrict.Infos.Add(new GameInfo());
        targetDistrict.Rumors.Add(new GameRumor());
        // Enum.GetValues yields the types in declared order, RestoreEnergy first and SacrificeSelf
        // last. The same cultist, target and district serve every pass, so each task acts on the
        // stats, population and Global counters left by the tasks before it.
        foreach (TaskType type in Enum.GetValues<TaskType>())
        {
            Task task = new Task(type);
            // The roll alone decides success, and GetTaskResult is called with that outcome
            // whether it succeeded or not.
            bool success = task.RollTask(cultist.Stats);
            task.GetTaskResult(success, cultist, target, targetDistrict);
            // GetTaskChance runs after GetTaskResult has applied this task, so the chance shown is
            // computed from the stats as they stand after the result, not before the roll.
            Console.WriteLine(task.Name + " (" + task.Target + ", chance " + Task.GetTaskChance(type, cultist.Stats) + "): " + (success ? "success" : "failure")
                + "; energy " + cultist.Stats.Energy.x + ", health " + cultist.Stats.Health.x + ", sanity " + cultist.Stats.Sanity.x
                + "; power " + Global.Power + ", suspicion " + Global.Suspicion);
        }
        // Find gives null, and reading .Name then throws, if no district lists the cultist in its
        // population.
        Console.WriteLine(cultist.Name + " lives in " + Global.City.Districts.Find(d => d.Population.Contains(cultist)).Name + "; " + targetDistrict.Name + " info revealed: " + targetDistrict.Infos[0].IsRevealed + ", rumor revealed: " + targetDistrict.Rumors[0].IsRevealed);
        // Contains on GetPopulation tells whether the target is still a resident after all eleven
        // tasks.
        Console.WriteLine(target.Name + ": cultist " + target.IsCultist + ", stats revealed " + target.RevealedStats + ", alive " + Global.City.GetPopulation().Contains(target));
        // A frame follows StartNewTurn so the scripts run their updates. Host removes objects
        // destroyed in that frame at its end, so the next line lists only panels still in the
        // scene.
        Global.TurnManager.StartNewTurn();
        Host.Frame();
        Console.WriteLine("Next turn's panels: " + string.Join(", ", Host.All<CharacterActionUIReference>().Select(p => p.CharacterName.text)));

        // The cube scene: forward through both pickups until the tail breaks, a right-drag that
        // turns the main camera, then a jump.
        GameObject cube = CubeScene();
        // As in the city, the cube scene's scripts wake and start together in this first frame, so
        // PrintCube shows the layout before any input.
        Host.Frame();
        PrintCube(cube, "Start");
        Input.axes["Vertical"] = 1;
        // The loop stops once the tail has no ConfigurableJoint, or after 500 frames, which at
        // Host's 0.02 s step is 10 s of game time. A broken joint shows up here because Host
        // removes destroyed components at the end of the frame.
        for (int i = 0; i < 500 && Host.All<PhysicalTail>()[0].GetComponent<ConfigurableJoint>() != null; i++)
        {
            Host.Frame();
        }
        Input.axes["Vertical"] = 0;
        PrintCube(cube, "Vertical held until the tail broke");
        // Only spring joints that got a connectedBody during the run are listed; Pickup sets none
        // on the pickups' joints.
        foreach (SpringJoint joint in Host.All<SpringJoint>().Where(j => j.connectedBody != null))
        {
            Console.WriteLine(joint.name + " at " + joint.transform.position + " joined to " + joint.connectedBody.name);
        }
        // Every active Renderer in the scene is listed, with its localScale.z printed as its
        // length.
        foreach (Renderer link in Host.All<Renderer>())
        {
            Console.WriteLine(link.name + " at " + link.transform.position + ", length " + link.transform.localScale.z);
        }
        Console.WriteLine("Tail at " + Host.All<PhysicalTail>()[0].transform.position + ", joint " + (Host.All<PhysicalTail>()[0].GetComponent<ConfigurableJoint>() == null ? "broken" : "holding"));
        // Mouse button 1 and a Mouse X of 5 are held for 9 frames, which is 0.18 s. Then 50 frames
        // pass before the positions are printed.
        Input.mouseButtons.Add(1);
        Input.axes["Mouse X"] = 5;
        Host.Frame(9);
        Input.mouseButtons.Clear();
        Host.Frame(50);
        PrintCube(cube, "Dragged right");
        // Space is in Input.keys for exactly one frame, then 10 more frames run before the cube is
        // printed.
        Input.keys.Add(KeyCode.Space);
        Host.Frame();
        Input.keys.Clear();
        Host.Frame(10);
        PrintCube(cube, "Space pressed");
        StrategyCamera orbit = Camera.main.GetComponent<StrategyCamera>();
        // The main camera's target becomes the post at (10, 0.5, 0). After ResetCamera, 100 frames
        // (2 s) pass before its position is printed.
        orbit.SetTarget(Host.All<AnchorController>()[0].objectB);
        orbit.ResetCamera();
        Host.Frame(100);
        Console.WriteLine("Main camera reset around the post: " + Camera.main.transform.position);
        // DrawGizmos sends OnDrawGizmosSelected to each enabled script on the camera's object, and
        // Gizmos.drawn holds what they drew.
        Host.DrawGizmos(orbit.gameObject);
        Console.WriteLine("Gizmos: " + string.Join("; ", Gizmos.drawn));

        GameObject another = new GameObject("Another Figure");
        another.AddComponent<Rigidbody>().isKinematic = true;
        // [0] throws if no ConfigurableJoint is left in the scene; the object of the first one's
        // connected body is passed as the second argument.
        Host.All<AutomaticJointConnector>()[0].AttachNewFigure(another, Host.All<ConfigurableJoint>()[0].connectedBody.gameObject);
        // Each ConfigurableJoint still in the scene is printed with its partner, its linear limit
        // and whether its own body is kinematic.
        foreach (ConfigurableJoint joint in Host.All<ConfigurableJoint>())
        {
            Console.WriteLine(joint.name + " joined to " + joint.connectedBody.name + " within " + joint.linearLimit.limit + ", kinematic " + joint.GetComponent<Rigidbody>().isKinematic);
        }

        // The countdown, then the music box played by hand: no interrupt, stopped, a new source.
        Console.WriteLine("Countdown: " + string.Join(" ", CountDown()));
        // loaded[0] exists here because CountDown returns only after a scene load was recorded.
        Console.WriteLine("Scene loaded: " + SceneManager.loaded[0]);
        // The light switch is played, stopped and played again on the same Watches source, and
        // then a new source is made at (3, 0, 3).
        Global.MusicBox.PlayAudioFull(Global.MusicBox.Watches, AudioType.LightSwitch);
        Global.MusicBox.StopAudio(Global.MusicBox.Watches);
        Global.MusicBox.PlayAudioFull(Global.MusicBox.Watches, AudioType.LightSwitch);
        Global.MusicBox.CreateAudio(new Vector3(3, 0, 3), AudioType.Tick);
        Console.WriteLine("Played: " + string.Join(", ", AudioSource.played) + "; the new source at " + Host.All<AudioSource>().Last().transform.position);
    }

    /// <summary>
    /// Starts the countdown, as the scene's event does, and runs frames until it loads the next
    /// scene. It returns each label shown on the way.
    /// </summary>
    public static List<string> CountDown()
    {
        // The first TMP_Text in the scene is used; in the cube scene that is the timer label,
        // which starts disabled.
        TMP_Text label = Host.All<TMP_Text>()[0];
        List<string> labels = new List<string>();
        Host.All<Timer>()[0].StartTimer();
        // The loop ends only when SceneManager records a load; it has no frame limit of its own.
        while (SceneManager.loaded.Count == 0)
        {
            Host.Frame();
            // A text is recorded only while the label is enabled and only when it differs from the
            // last one recorded. A label that shows the same text for 50 frames therefore gives
            // one entry. On the empty list LastOrDefault is null, so the first enabled text is
            // taken.
            if (label.enabled && labels.LastOrDefault() != label.text)
            {
                labels.Add(label.text);
            }
        }
        return(labels);
    }

    static void PrintCube(GameObject cube, string moment)
    {
        // Each [0] throws if the scene has no object of that type; the cube scene has exactly one
        // CameraFollow, one TransformJoint and one AnchorController.
        Console.WriteLine(moment + ": cube at " + cube.transform.position + ", grounded " + cube.GetComponent<CubeMovementBasic>().isGrounded
            + "; main camera at " + Camera.main.transform.position + ", follow camera at " + Host.All<CameraFollow>()[0].transform.position
            + "; marker at " + Host.All<TransformJoint>()[0].transform.position + ", anchor at " + Host.All<AnchorController>()[0].transform.position);
    }

    static void PrintViewBox(RectTransform viewBox)
    {
        // activeSelf checks only the box's own flag. Its texts are joined with a bar, and the
        // newlines inside each become commas, so a multi-line stats text prints on one line.
        Console.WriteLine(viewBox.gameObject.activeSelf ? "View box at " + viewBox.position + ": " + string.Join(" | ", Host.All<TMP_Text>(viewBox.gameObject).Select(t => t.text.Replace("\n", ", "))) : "View box hidden");
    }

    public static GameObject Child(GameObject parent, string name)
    {
        // The child takes the parent's world position before SetParent, so it starts where the
        // parent is.
        GameObject child = new GameObject(name);
        child.transform.position = parent.transform.position;
        child.transform.SetParent(parent.transform);
        return(child);
    }

    /// <summary>
    /// The city: a CityManager with its figure prefab, the TurnManager, and the TurnDrawer with its
    /// cultist panel prefab (a name, an icon and a button for each task), the main camera, and the
    /// CharacterViewer with its view box, which it returns.
    /// </summary>
    public static RectTransform CityScene()
    {
        // Clears the previous scene and puts Host in its loading state, so the scripts added below
        // all wake in the next frame rather than one by one as they are added.
        Host.NewScene();
        GameObject figure = Host.Prefab("Figure");
        // Layer 8 pairs with the viewer's layerMask below: 1 << 8 is 256, a mask that selects this
        // layer only.
        figure.layer = 8;
        figure.AddComponent<Renderer>();
        figure.AddComponent<Collider>();
        figure.AddComponent<CharacterReference>();
        GameObject panel = Host.Prefab("Cultist Panel");
        TMP_Text characterName = Child(panel, "Name").AddComponent<TextMeshProUGUI>();
        Image characterIcon = Child(panel, "Icon").AddComponent<Image>();
        // One button per TaskType, named by Task.GetTaskName and listed in the enum's declared
        // order.
        List<Button> buttons = Enum.GetValues<TaskType>().Select(t => Child(panel, Task.GetTaskName(t)).AddComponent<Button>()).ToList();
        // Host.Set assigns fields by name, private ones too; a name that matches no field throws.
        Host.Set(panel.AddComponent<CharacterActionUIReference>(), "characterName", characterName, "characterIcon", characterIcon, "buttons", buttons);

        GameObject city = new GameObject("City");
        // There are 12 residents, 3 of them cultists, in 3 districts. Main depends on at least two
        // districts and at least one resident who is not a cultist.
        Host.Set(city.AddComponent<CityManager>(), "DistrictAmount", 3, "PopulationAmount", 12, "CultistAmount", 3, "cityTransform", city.transform, "characterPrefab", figure);
        new GameObject("Turn Manager").AddComponent<TurnManager>();
        GameObject canvas = new GameObject("Canvas");
        Host.Set(canvas.AddComponent<TurnDrawer>(), "actionRectTransform", canvas.transform, "characterActionRectPrefab", panel, "actionRectSize", new Vector3(0, 80, 0));

        // The MainCamera tag makes this the camera Camera.main returns. Placed at (0, 60, -10) and
        // turned toward the city's origin, it is the camera Main uses to turn a figure's position
        // into the mouse point.
        GameObject camera = new GameObject("Main Camera") { tag = "MainCamera" };
        camera.AddComponent<Camera>();
        camera.transform.position = new Vector3(0, 60, -10);
        camera.transform.LookAt(city.transform);
        RectTransform viewBox = new GameObject("Character View").AddComponent<RectTransform>();
        Host.Set(canvas.AddComponent<CharacterViewer>(), "viewRect", viewBox, "layerMask", (LayerMask)(1 << figure.layer),
            "viewName", Child(viewBox.gameObject, "Name").AddComponent<TextMeshProUGUI>(),
            "viewJob", Child(viewBox.gameObject, "Job").AddComponent<TextMeshProUGUI>(),
            "viewStats", Child(viewBox.gameObject, "Stats").AddComponent<TextMeshProUGUI>());
        return(viewBox);
    }

    /// <summary>
    /// The cube scene: the ground, the player cube, the main camera orbiting it, a follow camera, a
    /// marker joined to the cube, an anchor between the cube and a post, two bodies to pick up in
    /// the cube's way, a tail behind it, a pair joined on waking, the music box and the countdown
    /// with its hidden label. It returns the cube.
    /// </summary>
    public static GameObject CubeScene()
    {
        Host.NewScene();
        // The ground is on layer 9, and the cube's groundMask is 1 << 9, which is 512, a mask that
        // selects this layer only.
        GameObject ground = new GameObject("Ground") { layer = 9 };
        ground.AddComponent<Collider>();
        ground.transform.position = new Vector3(0, -0.5f, 0);
        ground.transform.localScale = new Vector3(200, 1, 200);

        GameObject cube = new GameObject("Player") { tag = "Player" };
        cube.transform.position = new Vector3(0, 0.5f, 0);
        cube.AddComponent<Rigidbody>();
        cube.AddComponent<Collider>();
        // The cube's own ConnectingBody gets an empty list of kinematic bodies, unlike each
        // pickup's, which lists the pickup's own body.
        Host.Set(cube.AddComponent<ConnectingBody>(), "kinematicRBs", new List<Rigidbody>());
        cube.AddComponent<ConnectionManager>();
        cube.AddComponent<Connector>();
        CubeMovementBasic movement = cube.AddComponent<CubeMovementBasic>();
        Host.Set(movement, "velocitySpeed", 20, "maxLinearVelocity", 5, "maxAngularVelocity", 20, "velocityPosition", new Vector3(0, 0.3f, 0),
            "dragAmounts", new Vector2(0.5f, 0.05f), "groundMask", (LayerMask)(1 << ground.layer));
        Host.Set(cube.AddComponent<Jumper>(), "cmb", movement, "jumpSpeed", 5);

        GameObject camera = new GameObject("Main Camera") { tag = "MainCamera" };
        camera.transform.position = new Vector3(0, 8, -10);
        camera.AddComponent<Camera>();
        camera.AddComponent<StrategyCamera>();
        GameObject follower = new GameObject("Follow Camera");
        follower.transform.position = new Vector3(0, 5, -8);
        follower.AddComponent<Camera>();
        Host.Set(follower.AddComponent<CameraFollow>(), "followTransform", cube.transform, "followSpeed", 5);

        Host.Set(new GameObject("Marker").AddComponent<TransformJoint>(), "connectedBody", cube.transform);
        GameObject post = new GameObject("Post");
        post.transform.position = new Vector3(10, 0.5f, 0);
        AnchorController anchor = new GameObject("Anchor").AddComponent<AnchorController>();
        anchor.objectA = cube.transform;
        anchor.objectB = post.transform;

        GameObject link = Host.Prefab("Link");
        link.AddComponent<Renderer>();
        // The pickups lie ahead of the cube along +z, at 3 and 6 units, and both use the one link
        // prefab.
        Pickup("Pickup 1", new Vector3(0, 0.5f, 3), link);
        Pickup("Pickup 2", new Vector3(0, 0.5f, 6), link);
        GameObject tail = new GameObject("Tail");
        // The tail starts 1.5 units behind the cube, and its breakForce of 8000 is set below.
        tail.transform.position = new Vector3(0, 0.5f, -1.5f);
        tail.AddComponent<Rigidbody>();
        tail.AddComponent<ConfigurableJoint>();
        tail.AddComponent<Collider>();
        PhysicalTail physicalTail = tail.AddComponent<PhysicalTail>();
        physicalTail.target = cube.transform;
        physicalTail.breakForce = 8000;

        GameObject figure = new GameObject("Figure");
        figure.transform.position = new Vector3(-5, 0.5f, 0);
        figure.AddComponent<Rigidbody>().isKinematic = true;
        GameObject holder = new GameObject("Holder");
        holder.transform.position = new Vector3(-3, 0.5f, 0);
        holder.AddComponent<Rigidbody>();
        // The figure at x = -5 and the holder at x = -3 are 2 units apart, the same as
        // distanceBetweenCenters; the figure's body is kinematic.
        Host.Set(new GameObject("Joint Connector").AddComponent<AutomaticJointConnector>(), "connectedFrom", figure, "connectedTo", holder, "distanceBetweenCenters", 2);

        GameObject audio = Host.Prefab("Audio");
        audio.AddComponent<AudioSource>();
        GameObject musicBox = new GameObject("Music Box");
        Host.Set(musicBox.AddComponent<MusicBox>(), "audioPrefab", audio, "watches", Child(musicBox, "Watches").AddComponent<AudioSource>(),
            "lightSwitch", new AudioClip("light switch"), "ticks", new List<AudioClip> { new AudioClip("tick 1"), new AudioClip("tick 2"), new AudioClip("tick 3") });
        TMP_Text label = new GameObject("Timer Label").AddComponent<TextMeshProUGUI>();
        label.enabled = false;
        // The label starts disabled, so CountDown records nothing until the label is enabled.
        Host.Set(new GameObject("Timer").AddComponent<Timer>(), "label", label, "startTimer", 60);
        return(cube);
    }

    /// <summary>
    /// A body that the cube picks up: a kinematic trigger tagged "Connecting Body", with its spring
    /// joint and its link drawer waiting, disabled, to be joined.
    /// </summary>
    static void Pickup(string name, Vector3 position, GameObject link)
    {
        GameObject body = new GameObject(name) { tag = "Connecting Body" };
        body.transform.position = position;
        Rigidbody rb = body.AddComponent<Rigidbody>();
        rb.isKinematic = true;
        // A kinematic body is not moved by physics, and a trigger collider gives no collision
        // response, so the pickup stays in place and can be passed through until it is joined.
        body.AddComponent<Collider>().isTrigger = true;
        body.AddComponent<SpringJoint>();
        ConnectingBody connectingBody = body.AddComponent<ConnectingBody>();
        Host.Set(connectingBody, "kinematicRBs", new List<Rigidbody> { rb });
        Host.Set(body.AddComponent<ConnectingRef>(), "connectingBody", connectingBody);
        Connector connector = body.AddComponent<Connector>();
        // The Connector starts disabled; its prefab and connection point are set now so that it is
        // ready once enabled.
        connector.enabled = false;
        Host.Set(connector, "connectorPrefab", link, "connectionPointTransform", Child(body, "Connection Point").transform);
    }

    /// <summary>
    /// The dropdown sample, added to the scene: its text and two dropdowns, the second with a
    /// placeholder and nothing selected.
    /// </summary>
    public static DropdownSample DropdownSample()
    {
        GameObject sample = new GameObject("Dropdown Sample");
        TMP_Dropdown withoutPlaceholder = Child(sample, "Dropdown").AddComponent<TMP_Dropdown>();
        TMP_Dropdown withPlaceholder = Child(sample, "Dropdown With Placeholder").AddComponent<TMP_Dropdown>();
        // -1 is set before the script is added, so the first OnButtonClick finds nothing selected
        // in this dropdown.
        withPlaceholder.value = -1;
        Host.Set(sample.AddComponent<DropdownSample>(), "text", Child(sample, "Text").AddComponent<TextMeshProUGUI>(),
            "dropdownWithoutPlaceholder", withoutPlaceholder, "dropdownWithPlaceholder", withPlaceholder);
        // GetComponent fetches the DropdownSample added above, since the Host.Set call does not
        // return it.
        return(sample.GetComponent<DropdownSample>());
    }
}
