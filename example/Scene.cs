// The scene's parts, wired through the scripts' public fields as a Unity scene would wire them.
// The start (Program.cs) builds its scene from these, and so do the tests.
using TMPro;
using UnityEngine;
using UnityEngine.UI;

public static class Scene
{
    /// <summary>
    /// Every scene part is a game object with a box collider of this full size centred on position,
    /// and the stub's physics sends trigger messages only for pairs where at least one box is a
    /// trigger.
    /// </summary>
    public static GameObject Box(string name, Vector3 position, Vector3 size, bool isTrigger = false)
    {
        GameObject obj = new GameObject(name);
        obj.transform.position = position;
        BoxCollider box = obj.AddComponent<BoxCollider>();
        box.size = size;
        box.isTrigger = isTrigger;
        return obj;
    }

    public static PlayerMovement Player(Vector3 position)
    {
        GameObject player = Box("player", position, Vector3.one);
        player.tag = "Player";
        // The Rigidbody lets the player's overlaps send trigger messages, because the stub's
        // physics skips pairs where neither side has one. It is also the body the physics step
        // moves by velocity.
        player.AddComponent<Rigidbody>();
        PlayerMovement movement = player.AddComponent<PlayerMovement>();
        movement.speed = 250;
        return movement;
    }

    public static Camera MainCamera(Vector3 position)
    {
        GameObject camera = new GameObject("main camera");
        // Camera.main searches for this tag and returns the first active object that has it.
        camera.tag = "MainCamera";
        camera.transform.position = position;
        return camera.AddComponent<Camera>();
    }

    // the game controller with its wind and the dialogue UI
    public static GC GameController()
    {
        GameObject controller = new GameObject("game controller");
        Wind wind = controller.AddComponent<Wind>();
        wind.magnitudeMultiplier = 2;
        wind.parameters = new WindParameters
        {
            rateOfChange = 2,
            primaryAngleDeviationSpeed = 1, primaryAngleDeviationMagnitude = 20,
            secondaryAngleDeviationSpeed = 0.5f, secondaryAngleDeviationMagnitude = 10,
            tertiaryAngleDeviationSpeed = 0.25f, tertiaryAngleDeviationMagnitude = 5,
            primaryMagnitudeDeviationSpeed = 1, primaryMagnitudeDeviationMagnitude = 0.2f,
            secondaryMagnitudeDeviationSpeed = 0.5f, secondaryMagnitudeDeviationMagnitude = 0.1f
        };
        GC gc = controller.AddComponent<GC>();
        gc.hiddenObjects = new GameObject[0];
        gc.dialogueUI = new GameObject("dialogue UI");
        gc.tmp = gc.dialogueUI.AddComponent<TextMeshProUGUI>();
        // There are five response slots. playerResponseButtons[i] is the same Text component that
        // sits on buttons[i], and each button's PlayerResponseButton carries its index i.
        gc.buttons = new GameObject[5];
        gc.playerResponseButtons = new Text[5];
        for (int i = 0; i < 5; i++)
        {
            gc.buttons[i] = new GameObject("response " + i);
            gc.buttons[i].AddComponent<Button>();
            gc.playerResponseButtons[i] = gc.buttons[i].AddComponent<Text>();
            gc.buttons[i].AddComponent<PlayerResponseButton>().buttonNum = i;
        }
        return gc;
    }

    public static NPC Villager(Vector3 position, string dialogueJSON = "villager.json")
    {
        // A 3x3x3 trigger, so the 1x1x1 player overlaps it from up to 2 units away on each axis.
        NPC npc = Box("villager", position, new Vector3(3, 3, 3), true).AddComponent<NPC>();
        npc.dialogueJSON = dialogueJSON;
        return npc;
    }

    // a cloud generator with one cloud prefab, kept inactive as a prefab is
    public static CloudGenerator Sky(int cloudNumber)
    {
        GameObject cloud = new GameObject("cloud");
        cloud.AddComponent<Rigidbody>();
        cloud.AddComponent<CloudMovement>();
        // The prefab is inactive, so the engine runs no scripts on it and physics skips it, while
        // Instantiate makes each copy active.
        cloud.SetActive(false);
        CloudGenerator sky = new GameObject("sky").AddComponent<CloudGenerator>();
        sky.clouds = new[] { cloud };
        sky.cloudNumber = cloudNumber;
        sky.cloudParent = sky.transform;
        return sky;
    }

    // the scripts show what a button changed a frame or two later
    public static void Press(string button, int frames = 3)
    {
        // The button is down only during the first of these frames, because every Frame clears
        // buttonsDown. The remaining frames let the scripts follow up.
        Input.buttonsDown.Add(button);
        Engine.Frames(frames);
    }
}
