/*
 * Exercises player walking, the follow camera, dynamic depth of field and NPC wandering. Each test
 * builds a scene with the Scene helpers, sets the static Input axes, buttons and mouse position,
 * runs Engine frames and then checks transforms and component values.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Rendering.PostProcessing;
using Xunit;
using static Scene;

public class MovementTests : SceneTest
{
    [Fact]
    public void WalkingTurnsTowardInputMovesAndStops()
    {
        MainCamera(new Vector3(0, 3, -6));
        Transform player = Player(Vector3.zero).transform;

        Input.axes["Horizontal"] = 1;
        // Fifty frames of horizontal input are enough for the player to turn to face +x and travel
        // more than 3 units.
        Engine.Frames(50);
        Assert.True(player.forward.x > 0.99f);
        Assert.True(player.position.x > 3);

        //no input, no movement
        Input.axes["Horizontal"] = 0;
        Engine.Frame();
        Vector3 stopped = player.position;
        Engine.Frames(5);
        Assert.Equal(stopped, player.position);

        //frozen while talking
        NPC.isTalking = true;
        // NPC.isTalking is static and reset by SceneTest, and while it is true even vertical input
        // moves nothing.
        Input.axes["Vertical"] = 1;
        Engine.Frames(5);
        Assert.Equal(stopped, player.position);
    }

    [Fact]
    public void CameraTurnsZoomsAndStaysAboveTheFloor()
    {
        GameObject floor = Box("floor", new Vector3(0, -0.5f, 0), new Vector3(100, 1, 100));
        floor.layer = 8;
        floor.tag = "Floor";
        Transform player = Player(new Vector3(0, 0.5f, 0)).transform;
        Camera camera = MainCamera(new Vector3(0, -0.5f, -5));
        CameraFollow follow = camera.gameObject.AddComponent<CameraFollow>();
        follow.player = player;
        follow.minFOV = 30;
        follow.maxFOV = 80;

        //right mouse drag turns the camera
        Input.mouseButtons[1] = true;
        for (int i = 0; i < 5; i++)
        {
            Input.mousePosition.x += 100;
            Engine.Frame();
        }
        Input.mouseButtons[1] = false;
        Engine.Frame();
        Assert.True(camera.transform.forward.x > 0.5f);

        Input.axes["Mouse ScrollWheel"] = 1;
        Engine.Frame();
        // One frame of scrolling narrows the view to 50, five more reach minFOV 30 and hold there,
        // and ten frames of the opposite scroll stop at maxFOV 80.
        Assert.Equal(50, camera.fieldOfView);
        Engine.Frames(5);
        Assert.Equal(30, camera.fieldOfView);
        Input.axes["Mouse ScrollWheel"] = -1;
        Engine.Frames(10);
        Assert.Equal(80, camera.fieldOfView);

        //it would sink to y -0.5 below the floor's top at 0
        Assert.Equal(0.01f, camera.transform.position.y, 3);

        //with no floor below, nothing holds it up
        floor.layer = 0;
        // The camera stood 0.01 above the floor's top until here. The floor keeps its tag Floor,
        // so moving it off layer 8 is the only change, and it lets fifty frames carry the camera
        // below 0.
        Engine.Frames(50);
        Assert.True(camera.transform.position.y < 0);
    }

    [Fact]
    public void FocusIsTheDistanceToWhatTheCameraLooksAt()
    {
        Box("wall", new Vector3(0, 1, 10), Vector3.one);
        Box("floor layer", new Vector3(0, 1, 5), Vector3.one).layer = 8;
        GameObject camera = new GameObject("camera");
        camera.transform.position = new Vector3(0, 1, 0);
        DynamicDOF dof = camera.AddComponent<DynamicDOF>();
        dof.postProcessing = camera.AddComponent<PostProcessVolume>();
        DepthOfField depthOfField = dof.postProcessing.profile.AddSettings<DepthOfField>();

        Engine.Frame();
        // The camera, left unrotated, looks along +z. The wall cube centred at z 10 has its near
        // face at 9.5, while the layer 8 box at z 5, though closer, is not what the focus distance
        // measures.
        Assert.Equal(9.5f, depthOfField.focusDistance.value, 3);
    }

    [Fact]
    public void RandomWanderingPicksTargetsWithinRadiusOfWhereTheNpcStands()
    {
        NPC npc = Villager(new Vector3(20, 0.5f, 20));
        npc.speed = 100000;
        List<Vector3> stops = new List<Vector3> { npc.transform.position };
        for (int i = 1; i < 20; i++)
        {
            //fast enough to reach each target in one frame
            Engine.Frame();
            stops.Add(npc.transform.position);
            //a target is picked around where the npc stood when it picked the one before; x and z come from two draws of insideUnitCircle
            Vector3 step = stops[i] - stops[System.Math.Max(i - 2, 0)];
            Assert.True(System.Math.Abs(step.x) <= npc.radius && System.Math.Abs(step.z) <= npc.radius);
            Assert.Equal(0.5f, stops[i].y);
        }
        // The last two stops differ, so the NPC is still picking new targets after nineteen
        // frames.
        Assert.NotEqual(stops[18], stops[19]);
    }

    [Fact]
    public void SetWanderingCyclesThroughWaypointsAndStopsWithThePlayer()
    {
        NPC npc = Villager(Vector3.zero);
        npc.speed = 1000;
        npc.pathFindingMode = NPC.PathFindingMode.set;
        npc.waypoints = new List<Vector3> { new Vector3(5, 0, 0), new Vector3(0, 0, 5), new Vector3(-5, 0, 0) };

        // The order 0, 1, 2, 0 checks that after the last waypoint the NPC goes back to the first;
        // speed 1000 covers each leg in one frame.
        foreach (int waypoint in new[] { 0, 1, 2, 0 })
        {
            Engine.Frame();
            Assert.Equal(npc.waypoints[waypoint], npc.transform.position);
        }

        // A player placed on waypoint 1 keeps the NPC standing there for the next three frames.
        Player(npc.waypoints[1]);
        Engine.Frames(3);
        Assert.Equal(npc.waypoints[1], npc.transform.position);
    }
}
