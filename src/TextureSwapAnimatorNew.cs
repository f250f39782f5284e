/*
 * Cycles a list of textures onto a material, a mesh renderer or both at a set interval.
 * FixedUpdateRefresh chooses whether the timer ticks once per rendered frame or once per physics
 * step. Both loops share framesStart and frameNum, and only one of them advances at a time.
 */
using UnityEngine;
using UnityEngine.UI;

public class TextureSwapAnimatorNew : MonoBehaviour
{
    public Texture2D[] frames;
    /// <summary>
    /// Seconds each texture stays up, not frames per second: the default of 8 holds each texture
    /// for eight seconds.
    /// </summary>
    public float frameSpeed = 8f;
    public float framesStart;
    public int frameNum;
    public Material ThisMaterial;
    public MeshRenderer thisRenderer; // ideally, this is set automatically in Start but this saves function calls

    public bool FixedUpdateRefresh;

    // Use this for initialization
    void Start()
    {
    }

    // Update is called once per frame
    void Update()
    {
        if (!FixedUpdateRefresh)
        {
            // The step that reaches the threshold adds no time and resets to zero, so any excess
            // is dropped; with frameSpeed 0.1 at 60 fps each texture shows for about seven
            // updates.
            if (framesStart >= frameSpeed)
            {
                if (frameNum < frames.Length - 1)
                {
                    frameNum++;
                }
                else
                {
                    frameNum = 0;
                }

                if (ThisMaterial != null)
                {
                    ThisMaterial.mainTexture = frames[frameNum];
                }

                if (thisRenderer != null)
                {
                    // Reading .material gives this renderer its own material instance, while
                    // ThisMaterial above edits the referenced material directly.
                    thisRenderer.GetComponent<Renderer>().material.mainTexture = frames[frameNum];
                }

                framesStart = 0f;
            }
            else
            {
                framesStart += Time.deltaTime;
            }
        }
    }

    void FixedUpdate()
    {
        if (FixedUpdateRefresh)
        {
            if (framesStart >= frameSpeed)
            {
                if (frameNum < frames.Length - 1)
                {
                    frameNum++;
                }
                else
                {
                    frameNum = 0;
                }

                if (ThisMaterial != null)
                {
                    ThisMaterial.mainTexture = frames[frameNum];
                }

                if (thisRenderer != null)
                {
                    thisRenderer.GetComponent<Renderer>().material.mainTexture = frames[frameNum];
                }

                framesStart = 0f;
            }
            else
            {
                framesStart += Time.deltaTime;
            }
        }
    }
}
