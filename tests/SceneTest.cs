using TMPro;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

// the scripts keep state in statics, so tests run one at a time
[assembly: CollectionBehavior(DisableTestParallelization = true)]

// each test starts from an empty scene and the scripts' statics as at launch
public abstract class SceneTest
{
    protected SceneTest()
    {
        Engine.Reset();
        GC.isPaused = false;
        GC.inventory = new Inventory();
        GC.buttonTexts = new string[5];
        GC.windDirection = Vector3.zero;
        NPC.isTalking = false;
        DialogueNode.isPlayerResponseClicked = false;
        NarrationController.narrationState = new NarrationState();
    }

    // the scripts show what changed a frame or two later
    protected static void Press(string button, int frames = 3)
    {
        Input.buttonsDown.Add(button);
        Engine.Frames(frames);
    }

    protected static GameObject Box(string name, Vector3 position, Vector3 size, bool isTrigger = false)
    {
        GameObject obj = new GameObject(name);
        obj.transform.position = position;
        BoxCollider box = obj.AddComponent<BoxCollider>();
        box.size = size;
        box.isTrigger = isTrigger;
        return obj;
    }

    protected static PlayerMovement Player(Vector3 position)
    {
        GameObject player = Box("player", position, Vector3.one);
        player.tag = "Player";
        player.AddComponent<Rigidbody>();
        PlayerMovement movement = player.AddComponent<PlayerMovement>();
        movement.speed = 250;
        return movement;
    }

    protected static Camera MainCamera(Vector3 position)
    {
        GameObject camera = new GameObject("camera");
        camera.tag = "MainCamera";
        camera.transform.position = position;
        return camera.AddComponent<Camera>();
    }

    // the game controller with its wind and dialogue UI, wired as the scene does
    protected static GC GameController()
    {
        GameObject controller = new GameObject("controller");
        Wind wind = controller.AddComponent<Wind>();
        wind.magnitudeMultiplier = 1;
        wind.parameters = new WindParameters
        {
            rateOfChange = 1,
            primaryAngleDeviationSpeed = 1, primaryAngleDeviationMagnitude = 10,
            secondaryAngleDeviationSpeed = 1, secondaryAngleDeviationMagnitude = 10,
            tertiaryAngleDeviationSpeed = 1, tertiaryAngleDeviationMagnitude = 10,
            primaryMagnitudeDeviationSpeed = 1, primaryMagnitudeDeviationMagnitude = 0.1f,
            secondaryMagnitudeDeviationSpeed = 1, secondaryMagnitudeDeviationMagnitude = 0.1f
        };
        GC gc = controller.AddComponent<GC>();
        gc.hiddenObjects = new GameObject[0];
        gc.dialogueUI = new GameObject("dialogue");
        gc.tmp = gc.dialogueUI.AddComponent<TextMeshProUGUI>();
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

    protected static NPC Npc(Vector3 position, string dialogueJSON = "villager.json")
    {
        NPC npc = Box("npc", position, new Vector3(3, 3, 3), true).AddComponent<NPC>();
        npc.dialogueJSON = dialogueJSON;
        return npc;
    }
}
