using UnityEngine;

public class CloudGenerator : MonoBehaviour
{
    public GameObject[] clouds;
    public Transform cloudParent;

    //ranges
    public int cloudNumber = 50;
    public Vector2 xRange = new Vector2(-50, 50);
    public Vector2 yRange = new Vector2(5, 8);
    public Vector2 zRange = new Vector2(-50, 50);
    public Vector2 cloudScale = new Vector2(0.1f, 0.2f);
}
