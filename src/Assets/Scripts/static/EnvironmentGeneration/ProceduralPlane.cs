/*
 * Builds a width-by-height height map from several octaves of Perlin noise, sampled around the
 * object's world position plus offset, with values scaled into 0 to 1. Each GenerateNoisemap call
 * also puts a fresh empty mesh in the MeshFilter and recomputes the vertex spacings and the min
 * and max fields.
 */
using System;
using UnityEngine;
using UnityEngine.Rendering;

[Serializable]
public class ColorRange
{
    public Color color;
    public float range;
}

[RequireComponent(typeof(MeshFilter))]
[RequireComponent(typeof(MeshRenderer))]
[RequireComponent(typeof(MeshCollider))]
public class ProceduralPlane : MonoBehaviour
{
    public MeshFilter meshFilter;
    public Renderer meshRenderer;
    public MeshCollider meshCollider;

    public float vertexVerticalSpacing;
    public float vertexHorizontalSpacing;

    public bool autoUpdate = true;

    public int width = 10; // x
    public int height = 10; // z

    [Range(1, 300)]
    public float falloff = 5;

    [Range(0.00001f, 10)]
    public float scale = 2;
    public float perlinFrequency = 1f;
    public float perlinAmplitude = 0.5f;
    public float amplitude = 1f;
    public Vector2 offset;
    [Range(0, 1)]
    public float persistance = 0.5f;
    [Range(0, 10)]
    public int octaves = 8;
    [Range(1, 10)]
    public float lacunarity = 1.25f;

    //colors
    public ColorRange[] colorRanges;

    //private vars
    private float max = float.MinValue;
    /// <summary>
    /// Running extremes of raw noise, reset at the start of each GenerateNoisemap call.
    /// </summary>
    private float min = float.MaxValue;

    //really used to not make a new var every time
    private float perlinValue;
    private float noiseHeight;
    private Vector2 perlinPoint;



    private void GetNewMesh(MeshFilter filter)
    {
        filter.sharedMesh = new Mesh();
        filter.sharedMesh.Clear();
        Vector3[] vertices = new Vector3[0];
        filter.sharedMesh.vertices = vertices;
    }

    public float[,] GenerateNoisemap()
    {
        // With width 10 the spacing is 1/9; a width of 1 divides by zero and gives infinity.
        vertexHorizontalSpacing = 1f / (width - 1);
        vertexVerticalSpacing = 1f / (height - 1);
        float[,] noiseMap = new float[width, height];
        max = float.MinValue;
        min = float.MaxValue;

        GetNewMesh(meshFilter);

        float amplitude, frequency;
        //for every vertex, find the perlin2d value
        for (int x = 0; x < width; x++)
        {
            for (int z = 0; z < height; z++)
            {
                //add the proper amount of octaves
                frequency = perlinFrequency;
                amplitude = perlinAmplitude;
                noiseHeight = 0;
                // Coordinates are centred first (width 10 gives x from -5 to 4); then each octave
                // scales amplitude by persistance and frequency by lacunarity, so perlinAmplitude
                // 0.5 and persistance 0.5 give amplitudes 0.5, 0.25, 0.125.
                for (int i = 0; i < octaves; i++)
                {
                    //get the positioning in perlin space
                    perlinPoint.x = (x - 0.5f * width) * (frequency / scale + vertexHorizontalSpacing) + offset.x + transform.position.x;
                    perlinPoint.y = (z - 0.5f * height) * (frequency / scale + vertexVerticalSpacing) + offset.y + transform.position.z;

                    perlinValue = Mathf.PerlinNoise(perlinPoint.x, perlinPoint.y);

                    // Maps Perlin output from about 0..1 to -1..1 so octaves can lower the height
                    // as well as raise it.
                    noiseHeight += amplitude * (perlinValue * 2 - 1);

                    amplitude *= persistance;
                    frequency *= lacunarity;
                }

                //update the maximum and minimum heights
                if (noiseHeight > max)
                {
                    max = noiseHeight;
                }
                if (noiseHeight < min)
                {
                    min = noiseHeight;
                }

                //normalize heightmap from 0 to 1
                noiseHeight = Mathf.InverseLerp(min, max, noiseHeight);
                // The value was normalized against the min and max of cells visited so far, not
                // the whole map; the first cell has equal bounds and gets 0 from InverseLerp.
                noiseMap[x, z] = noiseHeight;
            }
        }

        return noiseMap;
    }
}
