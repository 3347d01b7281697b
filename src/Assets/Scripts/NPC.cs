/*
 * Loads an NPC's dialogue graph from JSON, wanders or walks waypoints while no player is near, and
 * while the player is in its trigger steps through dialogue nodes on Talk presses or response
 * clicks, writing the current text into GC's static fields for the UI. Nodes live in one flat
 * messages list addressed by index, and named roots map to start indices.
 */
using System.Collections.Generic;
using System.IO;
using UnityEngine;
using Newtonsoft.Json.Linq;
using System;

public class DialogueJSONException : Exception
{
    public DialogueJSONException() { }
    public DialogueJSONException(string message) : base(message) { }
    public DialogueJSONException(string message, Exception inner) : base(message, inner) { }
}

[Serializable]
public class DialogueNode
{
    /// <summary>
    /// Set by ButtonPress from the UI and cleared by NPC.Update once acted on, so one click
    /// advances one node.
    /// </summary>
    public static bool isPlayerResponseClicked = false;
    public static int buttonPressed;

    [Tooltip("If z is pressed, dialogue closes. skipToIndex WILL still execute, and will determine the node shown upon re-interaction with the NPC.")]
    public bool isEndNode = false;
    public bool changesRoot = false;
    public string newRoot = null;
    [Tooltip("Skips to this index on the press of z without using PlayerResponse.nextNodeIndex.")]
    public int skipToIndex;
    [TextArea(0, 5)]
    public string dialogue;
    public PlayerResponse[] playerResponses = new PlayerResponse[0];

    public static void ButtonPress(int buttonNumber)
    {
        isPlayerResponseClicked = true;
        buttonPressed = buttonNumber;
    }
}

[Serializable]
public class PlayerResponse
{
    public string text;
    public int nextNodeIndex;
}

public partial class NPC : MonoBehaviour 
{
    public enum PathFindingMode
    {
        random,
        set
    }

    public float speed = 1;
    [Range(0f, 1f)]
    public float turnSpeed = 0.2f;

    public string dialogueRoot = "initial";
    private Dictionary<string, int> dialogueRoots = new Dictionary<string, int>();
    /// <summary>
    /// Message index to a root name; after all roots are parsed, that message's skipToIndex becomes
    /// the root's start index in messages.
    /// </summary>
    private Dictionary<int, string> dialogueNodeRootsTodo = new Dictionary<int, string>();
    public List<DialogueNode> messages = new List<DialogueNode>();
    private DialogueNode currentNode = new DialogueNode();
    
    private Vector3 target;
    private Vector3 position;
    public float radius = 5;
    private Vector3 startingPosition;
    public float speechBubbleHeight;
    private bool isWithPlayer = false;
    /// <summary>
    /// Static, so shared by every NPC; PlayerMovement reads it to stop the player and GC reads it
    /// to show the dialogue UI.
    /// </summary>
    public static bool isTalking = false;

    public string dialogueJSON;

    /// <summary>
    /// Holds isTalking as it was at the start of this frame's Update, to tell apart the Talk press
    /// that opened the dialogue.
    /// </summary>
    private bool talkState = false;

    // set indexes
    public List<Vector3> waypoints;
    private int currentWaypoint = 0;

    // style
    public PathFindingMode pathFindingMode;

    // Start is called before the first frame update
    void Start()
    {
        // The JSON top level must be an object whose properties are roots holding arrays; the path
        // is relative to the working directory, under Assets/Dialogue.
        foreach (JToken root in JToken.Parse(File.ReadAllText(Path.Combine("Assets", "Dialogue", dialogueJSON))).Children())
        {
            JProperty property = (JProperty) root;
            if (!(property.Value is JArray))
            {
                throw new DialogueJSONException("roots must be arrays");
            }
            dialogueRoots[property.Name] = convertDialogueNode((JArray) property.Value);
        }

        // Done after all roots are read so a node can name a root defined later in the file; an
        // unknown name throws here.
        foreach (KeyValuePair<int, string> node in dialogueNodeRootsTodo)
        {
            messages[node.Key].skipToIndex = dialogueRoots[node.Value];
        }
        if (!dialogueRoots.ContainsKey(dialogueRoot))
        {
            throw new DialogueJSONException("dialogue root not found in JSON");
        }
        if (messages.Count != 0)
        {
            currentNode = messages[dialogueRoots[dialogueRoot]];
        }

        startingPosition = transform.position;
        if (pathFindingMode == PathFindingMode.random)
        {
            GetRandomTarget();
        }
        if (pathFindingMode == PathFindingMode.set)
        {
            if (waypoints.Count != 0)
            {
                target = waypoints[0];
            }            
        }
    }

    void Update()
    {
        if (!GC.isPaused)
        {
            talkState = isTalking;
            if (isWithPlayer)
            {
                if (Input.GetButtonDown("Talk"))
                {
                    isTalking = true;
                }
                if (Input.GetButtonDown("Cancel"))
                {
                    isTalking = false;
                }
            }

            if (isTalking == true && isWithPlayer)
            {
                GC.dialogueText = currentNode.dialogue;
                // One button text per response and null for the rest, so GC hides unused buttons;
                // a node may have at most GC.buttonTexts.Length responses.
                for (int i = 0; i < currentNode.playerResponses.Length; i++)
                {
                    GC.buttonTexts[i] = currentNode.playerResponses[i].text;
                }
                if (GC.buttonTexts.Length > currentNode.playerResponses.Length)
                {
                    for (int i = currentNode.playerResponses.Length; i < GC.buttonTexts.Length; i++)
                    {
                        GC.buttonTexts[i] = null;
                    }
                }

                // On the frame Talk opened the dialogue, talkState differs from isTalking, so that
                // press only shows the node and does not also advance past it.
                if (Input.GetButtonDown("Talk") && talkState == isTalking)
                {
                    if (currentNode.isEndNode)
                    {
                        handleEndNode();
                    }
                    else
                    {
                        currentNode = messages[currentNode.skipToIndex];
                    }
                }
                else if (DialogueNode.isPlayerResponseClicked)
                {
                    if (currentNode.isEndNode)
                    {
                        handleEndNode();
                    }
                    else
                    {
                        currentNode = messages[currentNode.playerResponses[DialogueNode.buttonPressed].nextNodeIndex];
                    }
                    DialogueNode.isPlayerResponseClicked = false;
                }
            }
        }
    }

    /// <summary>
    /// Ends the conversation and resets currentNode to the start of the current root, switching
    /// root first when the node asks, so the next talk begins there.
    /// </summary>
    private void handleEndNode()
    {
        isTalking = false;
        if (currentNode.changesRoot)
        {
            dialogueRoot = currentNode.newRoot;
        }
        currentNode = messages[dialogueRoots[dialogueRoot]];
    }

    void FixedUpdate()
    {
        if (!isWithPlayer)
        {
            position = transform.position;
            // Arrival is checked on x and z only, within 0.01.
            if (Mathf.Abs(target.x - position.x) < 0.01 && Mathf.Abs(target.z - position.z) < 0.01)
            {
                if (pathFindingMode == PathFindingMode.random)
                {
                    GetRandomTarget();
                }
                if (pathFindingMode == PathFindingMode.set)
                {
                    if (currentWaypoint == waypoints.Count - 1)
                    {
                        currentWaypoint = 0;
                    }
                    else
                    {
                        currentWaypoint += 1;
                    }
                    target = waypoints[currentWaypoint];
                }
                // Recentres the wander area for the next random target; the target just picked
                // still used the previous centre.
                startingPosition = transform.position;
            }
            position = Vector3.MoveTowards(position, target, speed * Time.deltaTime);
            transform.position = position;
        }
    }

    private void OnTriggerEnter(Collider other)
    {
        if (other.tag == "Player")
        {
            isWithPlayer = true;
            return;
        }

        if (pathFindingMode == PathFindingMode.random)
        {
            if (other.tag != "Floor")
            {
                GetRandomTarget();
            }
        }
    }

    /// <summary>
    /// Runs for any collider leaving the trigger, not only the player; while the player is marked
    /// inside, it clears both flags, and since isTalking is static this closes dialogue for every
    /// NPC.
    /// </summary>
    private void OnTriggerExit(Collider other)
    {
        if (isWithPlayer == true)
        {
            isWithPlayer = false;
            isTalking = false;
        }
    }

    /// <summary>
    /// x and z come from two separate insideUnitCircle samples, so the point lies within a square
    /// of half-width radius around startingPosition; y keeps the current height.
    /// </summary>
    private void GetRandomTarget()
    {
        target.x = UnityEngine.Random.insideUnitCircle.x*radius + startingPosition.x;
        target.y = transform.position.y;
        target.z = UnityEngine.Random.insideUnitCircle.y*radius + startingPosition.z;
    }
}
