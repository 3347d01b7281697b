/*
 * Drives NPC conversations through the scene helpers and checks what the dialogue interface shows.
 * The first two tests put the player within reach of a villager held still by speed 0, press Talk
 * and Cancel, and compare Shown snapshots. The theory writes malformed dialogue JSON to a
 * temporary file and expects the first frame to throw DialogueJSONException.
 */
using System.IO;
using UnityEngine;
using UnityEngine.UI;
using Xunit;
using static Scene;

public class DialogueTests : SceneTest
{
    private GC gc;

    /// <summary>
    /// Slot 0 holds the dialogue text and slots 1 to 5 the five response buttons' texts, each null
    /// while its object is inactive, so one array assert checks both what is shown and what is
    /// hidden.
    /// </summary>
    private string[] Shown()
    {
        string[] shown = new string[6];
        shown[0] = gc.dialogueUI.activeSelf ? gc.tmp.text : null;
        for (int i = 0; i < 5; i++)
        {
            shown[i + 1] = gc.buttons[i].activeSelf ? gc.playerResponseButtons[i].text : null;
        }
        return shown;
    }

    [Fact]
    public void TalkFollowsSkipsResponsesAndEndNodes()
    {
        gc = GameController();
        MainCamera(new Vector3(0, 3, -6));
        Villager(new Vector3(0, 0.5f, 0)).speed = 0;
        Player(new Vector3(0, 0.5f, -4));

        //walk into the npc's trigger
        Input.axes["Vertical"] = 1;
        // Twenty-five frames of forward input carry the player from z -4 toward the villager at
        // the origin before the input is released.
        Engine.Frames(25);
        Input.axes["Vertical"] = 0;

        Press("Talk");
        Assert.Equal(new[] { "Hello, traveller.", null, null, null, null, null }, Shown());
        Press("Talk");
        Assert.Equal(new[] { "Where are you headed?", "To the hills.", "Nowhere.", null, null, null }, Shown());
        // Invoking the first button's onClick plays a click on "To the hills."; three frames then
        // run before the reply is read.
        gc.buttons[0].GetComponent<Button>().onClick.Invoke();
        Engine.Frames(3);
        Assert.Equal("Mind the wind up there.", Shown()[0]);

        //the end node closes the dialogue and moves to the root "again"
        Press("Talk");
        Assert.False(NPC.isTalking);
        Assert.Null(Shown()[0]);
        Press("Talk");
        Assert.Equal("Back again?", Shown()[0]);
        //its skipToIndex names the root "initial"
        Press("Talk");
        Assert.Equal("Hello, traveller.", Shown()[0]);

        Press("Cancel");
        Assert.False(NPC.isTalking);
        Assert.Null(Shown()[0]);
    }

    [Fact]
    public void TalkDoesNothingAwayFromTheNpcOrWhilePaused()
    {
        gc = GameController();
        NPC npc = Villager(new Vector3(0, 0.5f, 0));
        npc.speed = 0;
        // This villager's greeting at the end of the test shows it still starts from its first
        // node after the first villager was talked to.
        NPC other = Villager(new Vector3(20, 0.5f, 0));
        other.speed = 0;
        Transform player = Player(new Vector3(0, 0.5f, -4)).transform;

        Press("Talk");
        Assert.False(NPC.isTalking);

        player.position = npc.transform.position;
        Engine.Frame();
        GC.isPaused = true;
        Press("Talk");
        Assert.False(NPC.isTalking);
        GC.isPaused = false;
        Press("Talk");
        Assert.True(NPC.isTalking);

        //the other npc's dialogue did not move on
        Press("Cancel");
        player.position = other.transform.position;
        Engine.Frame();
        Press("Talk");
        Assert.Equal("Hello, traveller.", Shown()[0]);
    }

    /// <summary>
    /// The cases are a root that is not an array, a node that is not an object, and a dialogueRoot
    /// naming a root the file lacks.
    /// </summary>
    [Theory]
    [InlineData("{ \"initial\": { \"dialogue\": \"not an array\" } }", "initial")]
    [InlineData("{ \"initial\": [ \"not an object\" ] }", "initial")]
    [InlineData("{ \"initial\": [ { \"dialogue\": \"hi\" } ] }", "missing")]
    public void BadDialogueRaises(string json, string dialogueRoot)
    {
        string file = Path.GetTempFileName();
        File.WriteAllText(file, json);
        Villager(Vector3.zero, file).dialogueRoot = dialogueRoot;

        Assert.Throws<DialogueJSONException>(() => Engine.Frame());
        File.Delete(file);
    }
}
