using UnityEngine;
using UnityEngine.UI;

public class PlayerResponseButton : MonoBehaviour
{
    public int buttonNum;
    private Button button;

    // Start is called before the first frame update
    void Start()
    {
        button = gameObject.GetComponent<Button>();
        button.onClick.AddListener(OnClick);
    }

    void OnClick()
    {
        // Only records the press. NPC.Update acts on it and clears it.
        DialogueNode.ButtonPress(buttonNum);
    }
}
