/*
 * At start, fills a size-sized texture with a vertical two-color blend and sets it as the mesh
 * material's main texture.
 */
using UnityEngine;

public class GradientFade : MonoBehaviour
{
    public Color from;
    public Color to;
    public Vector2 size;

    private MeshRenderer mr;
    private Material material;
    private Texture2D texture;

    // Start is called before the first frame update
    void Start()
    {
        mr = gameObject.GetComponent<MeshRenderer>();

        texture = new Texture2D((int)size.x, (int)size.y);
        for (int x = 0; x < size.x; x++)
        {
            for (int y = 0; y < size.y; y++)
            {
                // With size.y 4, row y gets weight y/4, so the top row stops at three quarters of
                // the way to the end color.
                texture.SetPixel(x, y, from + (to - from) * (y/size.y));
                texture.Apply();
            }
        }
        mr.material.mainTexture = texture;
    }
}
