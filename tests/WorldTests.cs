/*
 * Covers pausing, item pickup, narration points, wind and clouds, the procedural noise map, the
 * gradient texture and the cinematic camera. Each test builds only the objects its script needs,
 * runs Engine frames and reads the results from statics such as GC.isPaused, GC.inventory and
 * GC.windDirection, or from the components it created.
 */
using System.Linq;
using TMPro;
using UnityEngine;
using UnityEngine.Rendering.PostProcessing;
using UnityEngine.UI;
using Xunit;
using static Scene;

public class WorldTests : SceneTest
{
    [Fact]
    public void PauseKeyAndButtonToggleTimeAndTheOverlay()
    {
        GameController();
        GameObject pauseButton = new GameObject("pause");
        Button button = pauseButton.AddComponent<Button>();
        pauseButton.AddComponent<Pause>();
        GameObject overlay = new GameObject("overlay");
        CanvasRenderer canvas = overlay.AddComponent<CanvasRenderer>();
        canvas.SetAlpha(0.8f);
        overlay.AddComponent<ShowPaused>();

        Engine.Frame();
        // The overlay's alpha was set to 0.8 beforehand. It drops to 0 while unpaused and comes
        // back as 0.8 once paused, matching the value set before the first frame.
        Assert.Equal(0, canvas.GetAlpha());
        Press("Pause", 1);
        Assert.True(GC.isPaused);
        Assert.Equal(0, Time.timeScale);
        Assert.Equal(0.8f, canvas.GetAlpha());

        // A click on the pause button undoes the pause just as the key set it, bringing timeScale
        // back to 1.
        button.onClick.Invoke();
        Engine.Frame();
        Assert.False(GC.isPaused);
        Assert.Equal(1, Time.timeScale);
        Assert.Equal(0, canvas.GetAlpha());
    }

    [Fact]
    public void PlayerPicksUpItemsThatCountByName()
    {
        Item apple = new Item { name = "apple", description = "red", image = new Texture() };
        Item key = new Item { name = "key", description = "old" };
        // Two apples and the key lie within reach of the player at the origin; the third apple
        // sits 10 units away beside the stone.
        foreach ((Item item, float x) in new[] { (apple, 0f), (apple, 0.2f), (key, -0.2f), (apple, 10f) })
        {
            Box(item.name, new Vector3(x, 0, 0), Vector3.one, true).AddComponent<ItemBehavior>().item = item;
        }
        Player(Vector3.zero);
        //something other than the player picks nothing up
        Box("stone", new Vector3(10, 0, 0), Vector3.one).AddComponent<Rigidbody>();

        Engine.Frame();
        // Only the far apple and the stone remain, so the object of each picked-up item is gone
        // from the scene.
        Assert.Equal(new[] { "apple", "stone" }, Engine.objects.Select(o => o.name).Where(n => n == "apple" || n == "key" || n == "stone"));
        InventoryItem[] menu = GC.inventory.GetMenu();
        // Items are grouped by name: the two near apples make one entry with number 2, listed
        // before the key, and that entry holds the apple's Texture by reference.
        Assert.Equal(new[] { "apple 2 red", "key 1 old" }, menu.Select(i => $"{i.name} {i.number} {i.description}"));
        Assert.Same(apple.image, menu[0].image);
    }

    [Fact]
    public void NarrationFadesInInsideAPointAndOutAfter()
    {
        GameObject camera = new GameObject("camera");
        NarrationController controller = camera.AddComponent<NarrationController>();
        controller.volume = camera.AddComponent<PostProcessVolume>();
        Vignette vignette = controller.volume.profile.AddSettings<Vignette>();
        vignette.intensity.value = 0.2f;
        controller.narrationVignetteIntensity = 0.6f;
        controller.fadeSpeed = 0.25f;
        controller.narrationBox = new GameObject("narration");
        TextMeshProUGUI text = controller.narrationBox.AddComponent<TextMeshProUGUI>();
        NarrationPoint point = Box("point", new Vector3(0, 0, 10), Vector3.one, true).AddComponent<NarrationPoint>();
        point.text = "The wind rises.";
        point.disposable = true;
        Transform player = Player(Vector3.zero).transform;

        player.position = point.transform.position;
        // With fadeSpeed 0.25, eight frames are enough for the text to reach full opacity and the
        // vignette to move from 0.2 to narrationVignetteIntensity 0.6.
        Engine.Frames(8);
        Assert.Equal("The wind rises.", text.text);
        Assert.Equal(255, text.color.a);
        Assert.Equal(0.6f, vignette.intensity.value, 3);

        player.position = Vector3.zero;
        Engine.Frames(8);
        Assert.Equal(0, text.color.a);
        Assert.Equal(0.2f, vignette.intensity.value, 3);
        // The point was disposable, so after the player leaves it, it is no longer in the scene.
        Assert.DoesNotContain(point.gameObject, Engine.objects);
    }

    [Fact]
    public void WindVariesAndPushesTheGeneratedClouds()
    {
        GameController();
        CloudGenerator generator = Sky(5);
        generator.xRange = new Vector2(100, 110);

        //the clouds start a frame after the generator, so each FixedUpdate pushes with the wind of the frame before
        Vector3 pushed = Vector3.zero;
        Engine.Frame();
        Vector3 firstWind = GC.windDirection;
        for (int i = 0; i < 50; i++)
        {
            // Summing wind times fixedDeltaTime before each frame mirrors the velocity each
            // cloud's Rigidbody gathers, so the asserts below compare the two to four decimal
            // places.
            pushed += GC.windDirection * Time.fixedDeltaTime;
            Engine.Frame();
        }
        Assert.NotEqual(firstWind, GC.windDirection);

        GameObject[] clouds = Engine.objects.Where(o => o.name == "cloud(Clone)").ToArray();
        Assert.Equal(5, clouds.Length);
        foreach (GameObject cloud in clouds)
        {
            Assert.InRange(cloud.transform.localScale.x, generator.cloudScale.x, generator.cloudScale.y);
            //placed within the ranges, then drifted a little
            Assert.InRange(cloud.transform.position.x, generator.xRange.x - 1, generator.xRange.y + 1);
            Assert.InRange(cloud.transform.position.y, generator.yRange.x, generator.yRange.y);
            Assert.InRange(cloud.transform.position.z, generator.zRange.x - 1, generator.zRange.y + 1);
            Assert.Equal(pushed.x, cloud.GetComponent<Rigidbody>().velocity.x, 4);
            Assert.Equal(pushed.z, cloud.GetComponent<Rigidbody>().velocity.z, 4);
        }
    }

    [Fact]
    public void NoisemapIsWidthByHeightWithinZeroToOne()
    {
        GameObject terrain = new GameObject("terrain");
        ProceduralPlane plane = terrain.AddComponent<ProceduralPlane>();
        plane.meshFilter = terrain.AddComponent<MeshFilter>();
        plane.width = 8;
        plane.height = 6;

        float[,] map = plane.GenerateNoisemap();
        // The map is indexed [x, y], width by height, here 8 by 6 for 48 values.
        Assert.Equal(8, map.GetLength(0));
        Assert.Equal(6, map.GetLength(1));
        float[] values = map.Cast<float>().ToArray();
        Assert.All(values, v => Assert.InRange(v, 0, 1));
        // More than 10 distinct values among the 48 show that the noise is not flat.
        Assert.True(values.Distinct().Count() > 10);
        Assert.NotNull(plane.meshFilter.sharedMesh);

        //normalized, so a map made again with four times the amplitude is the same
        plane.perlinAmplitude *= 4;
        Assert.Equal(map, plane.GenerateNoisemap());
    }

    [Fact]
    public void GradientFadesFromBottomToTop()
    {
        GameObject backdrop = new GameObject("backdrop");
        MeshRenderer renderer = backdrop.AddComponent<MeshRenderer>();
        GradientFade fade = backdrop.AddComponent<GradientFade>();
        fade.from = new Color(0, 0, 1);
        fade.to = new Color(1, 1, 1);
        fade.size = new Vector2(2, 4);

        Engine.Frame();
        Texture2D texture = (Texture2D)renderer.material.mainTexture;
        Assert.Equal(fade.from, texture.GetPixel(1, 0));
        // With size (2, 4) the texture has four rows, and red at row y is y / 4 of the way from 0
        // to 1. Row 2 gives 0.5 and the top row stops at 0.75; blue is 1 in both colours and stays
        // 1.
        Assert.Equal(new[] { 0, 0.25f, 0.5f, 0.75f }, Enumerable.Range(0, 4).Select(y => texture.GetPixel(0, y).r));
        Assert.Equal(1, texture.GetPixel(0, 3).b);
    }

    [Fact]
    public void CinematicCameraMovesAlongZ()
    {
        GameObject camera = new GameObject("cinematic");
        camera.AddComponent<CinematicCam>();
        Engine.Frames(10);
        // Ten frames leave the camera at (0, 0, 20), so x and y stay 0 while z advances.
        Assert.Equal(new Vector3(0, 0, 20), camera.transform.position);
    }
}
