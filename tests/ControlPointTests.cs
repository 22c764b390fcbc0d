/*
 * Captures what ControlPoint.OnDrawGizmos prints through Gizmos, one line per draw, and checks the
 * sphere, the axis lines and their colours.
 */
using System;
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

public class ControlPointTests
{
    [Fact]
    public void OnDrawGizmos_draws_a_black_sphere_and_three_coloured_arrows()
    {
        // With gizmoSize 1, the sphere radius comes out as 0.2 and each axis line is one unit
        // long.
        var point = new ControlPoint { gizmoSize = 1f };
        point.transform.position = new Vector3(1, 2, 3);
        var output = new StringWriter();
        TextWriter console = Console.Out;
        // The StringWriter replaces Console.Out and is swapped back in finally, so a throw cannot
        // leave later tests writing into it.
        Console.SetOut(output);
        try
        {
            point.OnDrawGizmos();
        }
        finally
        {
            Console.SetOut(console);
        }
        string[] lines = output.ToString().Split(Environment.NewLine, StringSplitOptions.RemoveEmptyEntries);

        // One sphere plus five lines per colour gives 1 + 3 × 5 = 16.
        Assert.Equal(16, lines.Length);
        Assert.Equal("DrawSphere RGBA(0, 0, 0, 1) (1, 2, 3) 0.2", lines[0]);
        Assert.Equal("DrawLine RGBA(0, 0, 1, 1) (1, 2, 3) (1, 2, 4)", lines[1]);
        // The arrowhead runs from the tip (1, 2, 4) back 0.2 along forward and 0.2 up.
        Assert.Equal("DrawLine RGBA(0, 0, 1, 1) (1, 2, 4) (1, 2.2, 3.8)", lines[2]);
        Assert.Equal("DrawLine RGBA(0, 1, 0, 1) (1, 2, 3) (1, 3, 3)", lines[6]);
        Assert.Equal("DrawLine RGBA(1, 0, 0, 1) (1, 2, 3) (2, 2, 3)", lines[11]);
        Assert.Equal(5, lines.Count(line => line.StartsWith("DrawLine RGBA(0, 0, 1, 1) ")));
        Assert.Equal(5, lines.Count(line => line.StartsWith("DrawLine RGBA(0, 1, 0, 1) ")));
        Assert.Equal(5, lines.Count(line => line.StartsWith("DrawLine RGBA(1, 0, 0, 1) ")));
    }
}
