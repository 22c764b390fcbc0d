/*
 * Pairs a sheet cell index with a hold time; zero means 1/fps.
 */
using System;
using UnityEngine;
[Serializable]
public class FrameData
{
    public int frameIndex;
    public float frameTime;
    public FrameData()
    {
    }
}
