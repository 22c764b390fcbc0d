/*
 * Holds one sprite-sheet animation's settings: start column and row, cell count, playback rate, a
 * comma-separated frame list with its parsed form, and per-cell overrides.
 */
using System;
using UnityEngine;
[Serializable]
public class AnimationData
{
    public string animName;
    public int colNumber;
    public int rowNumber;
    public int totalCells;
    public int fps;
    [HideInInspector]
    public Vector2 offset;
    public string frameDataString;
    public UnityScript.Lang.Array realFrameData;
    public FrameOverride[] frameOverrides;
    public AnimationData()
    {
        this.animName = "Animation";
        this.totalCells = 4;
        this.fps = 10;
        this.realFrameData = new UnityScript.Lang.Array();
        this.frameOverrides = new FrameOverride[0];
    }
}
