/*
 * Per-cell UV offset, UV size and local scale; zero scale keeps current.
 */
using System;
using UnityEngine;
[Serializable]
public class FrameOverride
{
    public int frameIndex;
    public Vector2 offset;
    public Vector2 size;
    public Vector3 localScale;
    public FrameOverride()
    {
    }
}
