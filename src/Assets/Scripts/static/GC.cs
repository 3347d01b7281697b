/*
 * Holds static state shared across scripts: the pause flag, dialogue and response texts written by
 * NPC, the inventory and the current wind vector. Each frame it shows the dialogue UI from that
 * state, toggles pause on the Pause button, sets Time.timeScale to 0 or the start scale, and
 * samples the Wind component on the same object.
 */
using UnityEngine;
using TMPro;
using System;
using UnityEngine.UI;

public class GC : MonoBehaviour
{
    public GameObject[] hiddenObjects;
    public TextMeshProUGUI tmp;

    public static bool isPaused = false;
    /// <summary>
    /// Time scale at start, restored when unpausing.
    /// </summary>
    private float timeScale;
    private bool pauseState = false;

    private int i;

    public GameObject[] buttons;
    public GameObject dialogueUI;

    public static string[] buttonTexts = new string[5];
    public static string dialogueText;
    public Text[] playerResponseButtons;

    public static Inventory inventory = new Inventory();

    private Wind wind;
    public static Vector3 windDirection;


    // Start is called before the first frame update
    void Start()
    {
        for (int i = 0; i < hiddenObjects.Length; i++)
        {
            hiddenObjects[i].SetActive(true);
        }

        timeScale = Time.timeScale;

        wind = gameObject.GetComponent<Wind>();
    }

    // Update is called once per frame
    void Update()
    {
        if (NPC.isTalking == true)
        {
            dialogueUI.SetActive(true);
            tmp.text = dialogueText;
            // buttons, playerResponseButtons and buttonTexts are indexed together, so buttons must
            // not outnumber the other two; a null text, as NPC writes for unused responses, hides
            // that button.
            for (i = 0; i < buttons.Length; i++)
            {
                playerResponseButtons[i].text = buttonTexts[i];
                if (buttonTexts[i] == null)
                {
                    buttons[i].SetActive(false);
                }
                else
                {
                    buttons[i].SetActive(true);
                }
            }
        }
        else
        {
            dialogueUI.SetActive(false);
        }
        
        if (Input.GetButtonDown("Pause"))
        {
            isPaused = !isPaused;
        }
        if (isPaused == true)
        {
            Time.timeScale = 0f;
        }
        else
        {
            Time.timeScale = timeScale;
        }
        pauseState = isPaused;

        // Sampled once per frame; CloudMovement uses the last sampled value in each physics step.
        windDirection = wind.windDirection;
    }
}
