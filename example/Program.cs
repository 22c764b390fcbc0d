// The start: does the engine's part and no more. It sets up what a scene and the inspector would
// hold, calls Start once on each component, then Update on each animator for a few dozen frames,
// printing what each material holds, and last OnDrawGizmos on the control point.
using System;
using UnityEngine;

public static class Program
{
    public static void Main()
    {
        var walker = new AnimationManager2D();
        walker.name = "Walker";
        walker.renderer = new Renderer { sharedMaterial = new Material() };
        walker.animations = new[] { new AnimationData { animName = "Walk", fps = 10, totalCells = 4 } };

        var flagMaterial = new Material();
        var flags = new AnimationManager2DShared[2];
        for (int i = 0; i < flags.Length; i++)
        {
            flags[i] = new AnimationManager2DShared();
            flags[i].name = "Flag" + i;
            flags[i].renderer = new Renderer { sharedMaterial = flagMaterial };
            flags[i].animations = new[] { new AnimationData { animName = "Wave", fps = 5, totalCells = 4, frameDataString = "8,9,10,9" } };
        }

        var marker = new ControlPoint();
        marker.name = "Marker";

        walker.Start();
        foreach (var flag in flags)
        {
            flag.Start();
        }

        const float frameTime = 0.05f;
        for (int frame = 1; frame <= 24; frame++)
        {
            Time.deltaTime = frameTime;
            Time.unscaledDeltaTime = frameTime;
            Time.time = frame * frameTime;
            Time.realtimeSinceStartup = frame * frameTime;
            walker.Update();
            Print(frame, walker.name, walker.GetCurrentAnimationName(), walker.currFrame, walker.renderer.material);
            foreach (var flag in flags)
            {
                flag.Update();
                Print(frame, flag.name, flag.GetCurrentAnimationName(), flag.currFrame, flag.renderer.sharedMaterial);
            }
        }

        marker.OnDrawGizmos();
    }

    private static void Print(int frame, string name, string animation, int currFrame, Material material)
    {
        Console.WriteLine("frame " + frame + " " + name + " " + animation + " currFrame " + currFrame
            + " offset " + material.GetTextureOffset("_MainTex") + " scale " + material.GetTextureScale("_MainTex"));
    }
}
