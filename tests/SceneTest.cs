using UnityEngine;
using Xunit;

// the scripts keep state in statics, so tests run one at a time
[assembly: CollectionBehavior(DisableTestParallelization = true)]

// each test starts from an empty scene and the scripts' statics as at launch, and builds its scene as the start does (Scene)
public abstract class SceneTest
{
    protected SceneTest()
    {
        // Statics outlive each test instance, so every static the scripts keep must be reset here,
        // or one test's state leaks into the next.
        Engine.Reset();
        GC.isPaused = false;
        GC.inventory = new Inventory();
        GC.buttonTexts = new string[5];
        GC.windDirection = Vector3.zero;
        NPC.isTalking = false;
        DialogueNode.isPlayerResponseClicked = false;
        NarrationController.narrationState = new NarrationState();
    }
}
