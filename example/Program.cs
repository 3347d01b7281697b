// The start: does the engine's part for one scene. It builds the scene in code, wires the real scripts
// through their public fields as a Unity scene would, plays a short run of input and prints what the scripts did.
using System;
using System.IO;
using System.Linq;
using TMPro;
using UnityEngine;
using UnityEngine.Rendering.PostProcessing;
using UnityEngine.UI;
using static Scene;

// NPC reads Assets/Dialogue from the working directory, and the build copies it beside the program
Directory.SetCurrentDirectory(AppContext.BaseDirectory);

// the floor, under everything
GameObject floor = Box("floor", new Vector3(0, -0.5f, 0), new Vector3(200, 1, 200));
// The floor sits on layer 8, so the stub's Raycast hits it only through a mask with bit 8 set,
// that is 1 << 8 = 256.
floor.layer = 8;
floor.tag = "Floor";

// Player returns the PlayerMovement script, but the rest of the run needs its object, whose
// transform WalkTo and Report read.
GameObject player = Player(new Vector3(0, 0.5f, -8)).gameObject;

Camera camera = MainCamera(new Vector3(0, 3, -8));
GameObject mainCamera = camera.gameObject;
CameraFollow follow = mainCamera.AddComponent<CameraFollow>();
follow.player = player.transform;
follow.minFOV = 30;
follow.maxFOV = 80;
follow.tiltSpeed = 10;
PostProcessVolume volume = mainCamera.AddComponent<PostProcessVolume>();
// Both settings objects are kept so Report and the narration steps can print the values that
// scripts write into this shared profile.
DepthOfField depthOfField = volume.profile.AddSettings<DepthOfField>();
Vignette vignette = volume.profile.AddSettings<Vignette>();
vignette.intensity.value = 0.2f;
mainCamera.AddComponent<DynamicDOF>().postProcessing = volume;
NarrationController narration = mainCamera.AddComponent<NarrationController>();
narration.volume = volume;
narration.narrationVignetteIntensity = 0.5f;
narration.narrationBox = new GameObject("narration box");
// Kept so the narration steps can print this box's text and alpha.
TextMeshProUGUI narrationText = narration.narrationBox.AddComponent<TextMeshProUGUI>();

// the game controller: wind, the dialogue UI, the pause button and overlay
GC gc = GameController();
GameObject pauseButton = new GameObject("pause button");
pauseButton.AddComponent<Button>();
pauseButton.AddComponent<Pause>();
GameObject overlay = new GameObject("paused overlay");
CanvasRenderer overlayCanvas = overlay.AddComponent<CanvasRenderer>();
// The overlay starts at 0.6 alpha, and the pause steps print it again after the pause input.
overlayCanvas.SetAlpha(0.6f);
overlay.AddComponent<ShowPaused>();

NPC npc = Villager(new Vector3(0, 0.5f, 0));
npc.radius = 1;
npc.pathFindingMode = NPC.PathFindingMode.random;

// a blank texture stands in for the item's art
Box("feather", new Vector3(6, 0.5f, 0), Vector3.one, true).AddComponent<ItemBehavior>().item = new Item { name = "feather", description = "light as the wind", image = new Texture() };

// A 2x2x2 trigger at z 8. It overlaps the player while |dz| < (2 + 1) / 2 = 1.5, so the later walk
// to z 14 ends 6 away and the pair leaves the stub's touching set, which sends OnTriggerExit if
// both objects are still live.
NarrationPoint point = Box("narration point", new Vector3(6, 0.5f, 8), new Vector3(2, 2, 2), true).AddComponent<NarrationPoint>();
point.text = "The wind turns toward the hills.";
point.disposable = true;

// Twelve clouds are asked for, and the start step expects the clones, named "cloud(Clone)" by
// Instantiate, to exist after the first frame.
Sky(12);

GameObject backdrop = Box("backdrop", new Vector3(0, 10, 40), new Vector3(200, 20, 1));
MeshRenderer backdropRenderer = backdrop.AddComponent<MeshRenderer>();
GradientFade gradient = backdrop.AddComponent<GradientFade>();
gradient.from = new Color(0.9f, 0.6f, 0.4f);
gradient.to = new Color(0.2f, 0.4f, 0.9f);
// The start step reads pixels in rows 0 and 15 of the texture that this script puts on the
// renderer, so that texture must be at least 16 pixels high.
gradient.size = new Vector2(4, 16);

GameObject terrain = new GameObject("terrain");
ProceduralPlane plane = terrain.AddComponent<ProceduralPlane>();
plane.meshFilter = terrain.AddComponent<MeshFilter>();
plane.meshRenderer = terrain.AddComponent<MeshRenderer>();
plane.meshCollider = terrain.AddComponent<MeshCollider>();

GameObject cinematic = new GameObject("cinematic camera");
cinematic.AddComponent<Camera>();
cinematic.AddComponent<CinematicCam>();

void Report(string step)
{
    Console.WriteLine($"== {step}");
    // Wind and pause state are static on GC, so they are read from the type and not from the gc
    // instance.
    Console.WriteLine($"   player {player.transform.position}, wind {GC.windDirection}, paused {GC.isPaused}, time scale {Time.timeScale}, fov {camera.fieldOfView:F0}, focus {depthOfField.focusDistance.value:F2}");
}

void ReportDialogue()
{
    // Only active response buttons are listed, each by the Text that GameController added to it.
    string buttons = string.Join(" | ", gc.buttons.Where(b => b.activeSelf).Select(b => b.GetComponent<Text>().text));
    Console.WriteLine(gc.dialogueUI.activeSelf ? $"   dialogue \"{gc.tmp.text}\" buttons [{buttons}]" : "   dialogue closed");
}

// steers the player toward a point with the movement axes, as a player would
void WalkTo(Func<Vector3> target, float near = 0.3f)
{
    // The loop gives up after 500 frames, which is 10 s of stub time, so an unreachable target
    // cannot hang the run.
    for (int frame = 0; frame < 500; frame++)
    {
        Vector3 toTarget = target() - player.transform.position;
        // Height is ignored, so a target at another y still counts as reached.
        toTarget.y = 0;
        if (toTarget.magnitude < near)
        {
            break;
        }
        // The normalised direction feeds the two movement axes: a direction of (3, 0, 4) gives
        // Horizontal 0.6 and Vertical 0.8.
        Input.axes["Horizontal"] = toTarget.normalized.x;
        Input.axes["Vertical"] = toTarget.normalized.z;
        Engine.Frame();
    }
    // Axes keep their values across frames, so they are zeroed and one more frame runs with no
    // input.
    Input.axes["Horizontal"] = 0;
    Input.axes["Vertical"] = 0;
    Engine.Frame();
}

// The first frame sends Start to every script already in the scene, before any FixedUpdate or
// Update.
Engine.Frame();
Report("start");
// First throws if no clone exists, so the run stops here if the generator made none.
GameObject cloud = Engine.objects.First(o => o.name == "cloud(Clone)");
Vector3 cloudStart = cloud.transform.position;
Console.WriteLine($"   {Engine.objects.Count(o => o.name == "cloud(Clone)")} clouds, one at {cloudStart}");
float[,] noise = plane.GenerateNoisemap();
// Cast flattens the 2D map into one sequence, so Min and Max cover every cell.
float[] heights = noise.Cast<float>().ToArray();
Console.WriteLine($"   terrain noise map {noise.GetLength(0)}x{noise.GetLength(1)}, heights {heights.Min():F2}..{heights.Max():F2}");
Texture2D backdropTexture = (Texture2D)backdropRenderer.material.mainTexture;
Console.WriteLine($"   backdrop red from {backdropTexture.GetPixel(0, 0).r:F2} at the bottom to {backdropTexture.GetPixel(0, 15).r:F2} at the top");

// The player stops within 1.5 of the villager, inside its 3x3x3 trigger, which overlaps the player
// while each offset is under (3 + 1) / 2 = 2.
WalkTo(() => npc.transform.position, 1.5f);
Report("walked to the villager");
Press("Talk");
Report("Talk");
ReportDialogue();
Press("Talk");
Report("Talk again");
ReportDialogue();
// A click calls the button's listeners directly, and three frames follow so the scripts can act on
// it before the report.
gc.buttons[0].GetComponent<Button>().onClick.Invoke();
Engine.Frames(3);
Report("clicked the first response");
ReportDialogue();
Press("Talk");
Report("Talk at the end node");
ReportDialogue();

// The wheel stays at 1 for two frames and is then reset by hand, because axes do not clear
// themselves.
Input.axes["Mouse ScrollWheel"] = 1;
Engine.Frames(2);
Input.axes["Mouse ScrollWheel"] = 0;
Report("scrolled to zoom in");

WalkTo(() => new Vector3(6, 0.5f, 0));
Report("walked onto the feather");
foreach (InventoryItem item in GC.inventory.GetMenu())
{
    Console.WriteLine($"   inventory: {item.number} x {item.name} ({item.description})");
}

WalkTo(() => point.transform.position);
// Ten idle frames follow each walk so the values have time to change before they are printed.
Engine.Frames(10);
Report("walked onto the narration point");
Console.WriteLine($"   narration \"{narrationText.text}\" alpha {narrationText.color.a}, vignette {vignette.intensity.value:F2}");
WalkTo(() => new Vector3(6, 0.5f, 14));
Engine.Frames(10);
Report("walked on past it");
// Destroy removes an object from Engine.objects at the end of the frame, so this shows whether the
// point was destroyed.
Console.WriteLine($"   narration alpha {narrationText.color.a}, vignette {vignette.intensity.value:F2}, point still there: {Engine.objects.Contains(point.gameObject)}");

Press("Pause");
Report("pressed Pause");
Console.WriteLine($"   paused overlay alpha {overlayCanvas.GetAlpha()}");
pauseButton.GetComponent<Button>().onClick.Invoke();
// If the time scale is 0 by now, this frame runs Update only: FixedUpdate and physics are skipped
// and deltaTime is 0.
Engine.Frame();
Report("clicked the pause button");
Console.WriteLine($"   paused overlay alpha {overlayCanvas.GetAlpha()}, cinematic camera z {cinematic.transform.position.z:F1}");
// cloud is the clone found at the start, so this drift spans the whole run.
Console.WriteLine($"   the wind pushed a cloud from {cloudStart} to {cloud.transform.position}");
