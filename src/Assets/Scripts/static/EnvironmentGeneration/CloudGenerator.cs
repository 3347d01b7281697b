/*
 * Spawns cloudNumber random cloud prefabs under cloudParent at start, each at a random point
 * inside the three ranges and scaled by a factor between cloudScale.x and cloudScale.y.
 */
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

    void Start()
    {
        for (int i = 0; i < cloudNumber; i++)
        {
            Vector3 position = new Vector3(Random.Range(xRange.x, xRange.y), Random.Range(yRange.x, yRange.y), Random.Range(zRange.x, zRange.y));
            // The int overload excludes the upper bound, so indices run from 0 to clouds.Length -
            // 1.
            GameObject cloud = Instantiate(clouds[Random.Range(0, clouds.Length)], position, Quaternion.identity, cloudParent);
            cloud.transform.localScale *= Random.Range(cloudScale.x, cloudScale.y);
        }
    }
}
