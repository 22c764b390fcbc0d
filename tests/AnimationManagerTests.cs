/*
 * Runs each theory against both AnimationManager2D and AnimationManager2DShared. Make builds a
 * manager and Start is called, then Step moves it one frame at a time: it sets Time.deltaTime,
 * calls Update and reads back the texture offset. Expected offsets are written with Cell, which
 * turns a cell index on a 4-by-4 sheet into its offset. Time is static and every test writes it,
 * and the control-point test redirects Console.Out. Test parallelization is therefore turned off
 * for the assembly, so no run reads another run's values.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Drives both twins as the engine does: fields set, Start once, Update with Time.deltaTime set,
/// then reads what the renderer's material holds.
/// </summary>
public class AnimationManagerTests
{
    /// <summary>
    /// Every MemberData theory runs once for each type in this list.
    /// </summary>
    public static TheoryData<Type> Twins = new TheoryData<Type> { typeof(AnimationManager2D), typeof(AnimationManager2DShared) };

    /// <summary>
    /// The result is dynamic so one test body can drive either type through the same member names;
    /// calls bind at run time, so a missing member fails only when the test runs.
    /// </summary>
    private static dynamic Make(Type twin, params AnimationData[] animations)
    {
        dynamic manager = Activator.CreateInstance(twin);
        manager.name = "Tested";
        manager.renderer = new Renderer { sharedMaterial = new Material() };
        manager.animations = animations;
        return manager;
    }

    private static AnimationData Anim(string animName, int fps, int totalCells, string frameDataString = null)
    {
        return new AnimationData { animName = animName, fps = fps, totalCells = totalCells, frameDataString = frameDataString };
    }

    /// <summary>
    /// One engine frame of deltaTime seconds; answers the texture offset the material then shows.
    /// </summary>
    private static Vector2 Step(dynamic manager, float deltaTime = 0.1f)
    {
        Time.deltaTime = deltaTime;
        manager.Update();
        return Offset(manager);
    }

    /// <summary>
    /// Renderer.material becomes the renderer's sharedMaterial on first use, so this reads both twins.
    /// </summary>
    private static Vector2 Offset(dynamic manager)
    {
        return ((Renderer)manager.renderer).sharedMaterial.GetTextureOffset("_MainTex");
    }

    private static Vector2 Scale(dynamic manager)
    {
        return ((Renderer)manager.renderer).sharedMaterial.GetTextureScale("_MainTex");
    }

    /// <summary>
    /// The offset of a cell on a 4 by 4 sheet, numbered left to right from the top row.
    /// </summary>
    private static Vector2 Cell(int index)
    {
        // Integer division picks the row. For index 9: column 9 % 4 = 1 gives x 0.25, and row 9 /
        // 4 = 2 gives y 0.75 - 0.5 = 0.25. The top row sits at y 0.75.
        return new Vector2(index % 4 * 0.25f, 0.75f - index / 4 * 0.25f);
    }

    [Theory]
    [MemberData(nameof(Twins))]
    public void Start_plays_default_animation_stepping_every_frame_time_on_shifted_cells(Type twin)
    {
        // With colNumber and rowNumber set to 1, every cell is shifted one column right and one
        // row down: frame 0 shows cell 5 at (0.25, 0.5), and frame 1 shows cell 6.
        var walk = Anim("Walk", 10, 4);
        walk.colNumber = 1;
        walk.rowNumber = 1;
        dynamic m = Make(twin, Anim("Idle", 10, 4), walk);
        m.defaultAnim = 1;
        m.Start();

        // Half a frame time (0.05 s at 10 fps) still shows frame 0, and the second half reaches
        // 0.1 s and moves to frame 1. The scale matches one cell of the 4-by-4 sheet.
        Assert.Equal(new Vector2(0.25f, 0.5f), Step(m, 0.05f));
        Assert.Equal(new Vector2(0.25f, 0.25f), Scale(m));
        Assert.Equal(new Vector2(0.5f, 0.5f), Step(m, 0.05f));
        Step(m);
        // Cell 3 shifted by one column wraps onto the next row.
        Assert.Equal(new Vector2(0f, 0.25f), Step(m));
    }

    [Theory]
    [InlineData(typeof(AnimationManager2D), false)]
    [InlineData(typeof(AnimationManager2DShared), true)]
    public void Writes_its_own_material_copy_or_the_shared_material(Type twin, bool othersShowIt)
    {
        var shared = new Material();
        var other = new Renderer { sharedMaterial = shared };
        dynamic m = Make(twin, Anim("Walk", 10, 4));
        // Both renderers start on one material. The expected values show that AnimationManager2D's
        // write lands on a copy, so the other renderer still reads (0, 0), while
        // AnimationManager2DShared's write is seen by both.
        m.renderer.sharedMaterial = shared;
        m.Start();

        Assert.Equal(Cell(1), Step(m));
        Assert.Equal(othersShowIt ? Cell(1) : new Vector2(0, 0), other.sharedMaterial.GetTextureOffset("_MainTex"));
    }

    [Theory]
    [MemberData(nameof(Twins))]
    public void Start_parses_frameDataString_and_the_list_is_played_at_fps(Type twin)
    {
        // Playback runs through cells 8, 9, 10, 9, one entry per 0.1 s step, and the fourth step
        // wraps back to entry 0, cell 8, which is (0, 0.25).
        dynamic m = Make(twin, Anim("Walk", 10, 4, "8,9,10,9"));
        m.Start();

        Assert.Equal(Cell(9), Step(m));
        Assert.Equal(Cell(10), Step(m));
        Assert.Equal(Cell(9), Step(m));
        Assert.Equal(new Vector2(0f, 0.25f), Step(m));
    }

    [Theory]
    [MemberData(nameof(Twins))]
    public void With_fps_zero_each_frame_is_held_for_its_time_and_a_short_list_throws(Type twin)
    {
        // With fps 0, each entry's frameTime sets how long it stays. Cell 5 lasts 0.2 s, so it
        // still shows after 0.1 s; cell 6 appears at 0.2 s, and 0.1 s later playback wraps to cell
        // 5.
        var timed = Anim("Timed", 0, 2);
        timed.realFrameData.Add(new FrameData { frameIndex = 5, frameTime = 0.2f });
        timed.realFrameData.Add(new FrameData { frameIndex = 6, frameTime = 0.1f });
        // This animation has totalCells 2 but only one list entry. The error comes from Update,
        // not from PlayAnimation, and its message is compared word for word.
        var tooShort = Anim("Short", 0, 2);
        tooShort.realFrameData.Add(new FrameData { frameIndex = 5, frameTime = 0.1f });
        dynamic m = Make(twin, timed, tooShort);
        m.Start();

        Assert.Equal(Cell(5), Step(m));
        Assert.Equal(Cell(6), Step(m));
        Assert.Equal(Cell(5), Step(m));

        m.PlayAnimation("Short");
        Assert.Equal("Error in AnimationManager2D: using frameData, and totalCells > frameData length! @ Tested",
            Assert.Throws<Exception>(() => { m.Update(); }).Message);
    }

    [Theory]
    [MemberData(nameof(Twins))]
    public void Plays_by_name_for_its_loop_count_then_holds_the_last_frame(Type twin)
    {
        dynamic m = Make(twin, Anim("Walk", 10, 4), Anim("Jump", 10, 2));
        m.Start();

        // The third argument is a loop count. With 1, the two cells play twice (0, 1, 0, 1), then
        // the step after the last one stops playback and holds cell 1. With 0, as in the queue
        // test, one pass is played.
        m.PlayAnimation("Jump", false, 1);
        Assert.True(m.IsAnimating("Jump"));
        Assert.False(m.IsAnimating("Walk"));
        Assert.Equal(Cell(1), Step(m));
        Assert.Equal(Cell(0), Step(m));
        Assert.Equal(Cell(1), Step(m));
        Assert.True(m.IsAnimating());
        Assert.Equal(Cell(1), Step(m));
        Assert.False(m.IsAnimating());
        Assert.Equal(Cell(1), Step(m));

        // Without looping, Walk runs frames 1 to 3 over three steps and still counts as animating
        // on frame 3. The fourth step ends it and holds cell 3.
        m.PlayAnimationNoLoop("Walk");
        Step(m);
        Step(m);
        Step(m);
        Assert.True(m.IsAnimating("Walk"));
        Assert.Equal(Cell(3), Step(m));
        Assert.False(m.IsAnimating("Walk"));

        // StopAnimation both ends playback and resets currFrame to 0.
        m.PlayAnimation(0);
        Step(m);
        m.StopAnimation();
        Assert.False(m.IsAnimating());
        Assert.Equal(0, (int)m.currFrame);
    }

    [Theory]
    [MemberData(nameof(Twins))]
    public void Unknown_animation_name_or_index_throws(Type twin)
    {
        dynamic m = Make(twin, Anim("Walk", 10, 4));
        m.Start();

        // The messages are matched exactly as the code builds them; index 1 is past the only
        // animation.
        Assert.Equal("Animation Run not found in Tested", Assert.Throws<Exception>(() => { m.PlayAnimation("Run"); }).Message);
        Assert.Equal("Animation Run not found in Tested", Assert.Throws<Exception>(() => { m.QueueAnimation("Run"); }).Message);
        Assert.Equal("Animation 1does not exist!", Assert.Throws<Exception>(() => { m.PlayAnimation(1); }).Message);
    }

    [Theory]
    [MemberData(nameof(Twins))]
    public void Queued_animation_starts_at_the_cycle_end_showing_its_first_cell(Type twin)
    {
        dynamic m = Make(twin, Anim("Walk", 10, 4), Anim("Attack", 10, 3, "9,10,11"));
        m.Start();

        // Attack plays its list 9, 10, 11 once. At the end of that pass the queued Walk starts on
        // its first cell, 0, and the next step moves it to cell 1.
        m.PlayAnimation("Attack", false, 0);
        m.QueueAnimation("Walk");
        Assert.Equal(Cell(10), Step(m));
        Assert.Equal(Cell(11), Step(m));
        Assert.Equal(Cell(0), Step(m));
        Assert.True(m.IsAnimating("Walk"));
        Assert.Equal(Cell(1), Step(m));

        // Behind Walk played once (0) or looping forever (-1), the waiting one starts at the next cycle end.
        foreach (int walkCycles in new[] { 0, -1 })
        {
            // Passing true makes Attack wait. Three steps show Walk's frames 1 to 3, and the
            // fourth, which ends Walk's cycle, shows Attack's first entry, cell 9.
            m.PlayAnimation("Walk", false, walkCycles);
            m.PlayAnimation("Attack", true);
            Step(m);
            Step(m);
            Step(m);
            Assert.Equal(Cell(9), Step(m));
            Assert.True(m.IsAnimating("Attack"));
        }
    }

    [Theory]
    [MemberData(nameof(Twins))]
    public void Frame_override_replaces_the_cell_and_sets_a_non_zero_local_scale(Type twin)
    {
        var walk = Anim("Walk", 10, 4);
        // Frame 1 has a full override. Frame 2 has a zero localScale, which the test expects to
        // leave the transform's scale as frame 1 set it. Frame 3 has no override.
        walk.frameOverrides = new[]
        {
            new FrameOverride { frameIndex = 1, offset = new Vector2(0.1f, 0.2f), size = new Vector2(0.5f, 0.5f), localScale = new Vector3(2, 2, 1) },
            new FrameOverride { frameIndex = 2, offset = new Vector2(0.3f, 0.4f), size = new Vector2(0.5f, 0.25f), localScale = Vector3.zero },
        };
        dynamic m = Make(twin, walk);
        m.Start();
        Transform transform = m.transform;

        Assert.Equal(new Vector2(0.1f, 0.2f), Step(m));
        Assert.Equal(new Vector2(0.5f, 0.5f), Scale(m));
        Assert.Equal(new Vector3(2, 2, 1), transform.localScale);
        Assert.Equal(new Vector2(0.3f, 0.4f), Step(m));
        Assert.Equal(new Vector3(2, 2, 1), transform.localScale);
        // Without an override, the plain cell and the quarter scale come back.
        Assert.Equal(Cell(3), Step(m));
        Assert.Equal(new Vector2(0.25f, 0.25f), Scale(m));
    }

    [Theory]
    [MemberData(nameof(Twins))]
    public void Queries_answer_length_names_and_indices(Type twin)
    {
        dynamic m = Make(twin, Anim("Walk", 10, 4), Anim("Attack", 10, 3));
        m.Start();

        // GetLength counts the animations. An unknown name gives -1 here rather than throwing, as
        // PlayAnimation does.
        Assert.Equal(2, (int)m.GetLength());
        Assert.Equal("Walk", (string)m.GetCurrentAnimationName());
        Assert.Equal(1, (int)m.GetAnimationByName("Attack"));
        Assert.Equal(-1, (int)m.GetAnimationByName("Run"));
    }

    [Theory]
    [MemberData(nameof(Twins))]
    public void Duration_is_totalCells_over_fps_or_the_sum_of_the_frame_list_times(Type twin)
    {
        // Walk lasts 4 cells / 10 fps = 0.4 s. For Timed, the expected 0.7 equals the 0.5 s entry
        // added here plus 0.1 s for each of the two entries from its string.
        var timed = Anim("Timed", 10, 2, "5,6");
        timed.realFrameData.Add(new FrameData { frameIndex = 7, frameTime = 0.5f });
        dynamic m = Make(twin, Anim("Walk", 10, 4), timed);
        m.Start();

        Assert.Equal(0.4f, (float)m.GetCurrentAnimationDuration(), 5);
        m.PlayAnimation("Timed");
        Assert.Equal(0.7f, (float)m.GetCurrentAnimationDuration(), 5);
    }

    [Theory]
    [MemberData(nameof(Twins))]
    public void RandomFrame_jumps_to_any_frame_of_the_current_animation(Type twin)
    {
        dynamic m = Make(twin, Anim("Walk", 10, 4), Anim("Listed", 10, 4, "8,9,10"));
        m.Start();
        var seen = new HashSet<int>();

        // With 200 draws over at most four values, a value missing by chance is practically
        // impossible, so the set comparison checks the whole range and also shows that no draw
        // reached 4.
        for (int i = 0; i < 200; i++)
        {
            m.RandomFrame();
            seen.Add((int)m.currFrame);
        }

        Assert.Equal(new HashSet<int> { 0, 1, 2, 3 }, seen);

        // With a frame list the frames are the list's entries, whatever totalCells holds.
        m.PlayAnimation("Listed");
        seen.Clear();
        for (int i = 0; i < 200; i++)
        {
            m.RandomFrame();
            seen.Add((int)m.currFrame);
        }

        // Three list entries give frames 0 to 2, even though totalCells is 4.
        Assert.Equal(new HashSet<int> { 0, 1, 2 }, seen);
    }

    [Theory]
    [MemberData(nameof(Twins))]
    public void Negative_default_anim_stays_idle_until_PlayAnimation(Type twin)
    {
        dynamic m = Make(twin, Anim("Walk", 10, 4));
        m.defaultAnim = -1;
        m.Start();

        // Nothing has written the material yet, so Offset reads Material's default of (0, 0).
        Assert.False(m.IsAnimating());
        Assert.Equal(new Vector2(0, 0), Step(m));
        m.PlayAnimation(0);
        Assert.Equal(Cell(1), Step(m));
    }

    [Theory]
    [MemberData(nameof(Twins))]
    public void GetTheTime_answers_real_time_after_SwitchToGlobalTime_and_game_time_after_SwitchToNormalTime(Type twin)
    {
        dynamic m = Make(twin, Anim("Walk", 10, 4));
        // GetTheTime is read before Start has run, so only the choice of clock is checked here.
        Time.time = 5f;
        Time.realtimeSinceStartup = 7f;

        Assert.Equal(5f, (float)m.GetTheTime());
        m.SwitchToGlobalTime();
        Assert.Equal(7f, (float)m.GetTheTime());
        m.SwitchToNormalTime();
        Assert.Equal(5f, (float)m.GetTheTime());

        // Paused (deltaTime 0): global time still steps by the unscaled delta, normal time holds.
        m.Start();
        // Only the unscaled delta is non-zero. The global-time step therefore advances to cell 1,
        // and the normal-time step keeps it there.
        Time.unscaledDeltaTime = 0.1f;
        m.SwitchToGlobalTime();
        Assert.Equal(Cell(1), Step(m, 0f));
        m.SwitchToNormalTime();
        Assert.Equal(Cell(1), Step(m, 0f));
    }
}
