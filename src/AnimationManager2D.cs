/*
 * Plays sprite-sheet animations by setting the main texture's UV offset and scale to one grid cell
 * per frame. Start parses each animation's frameDataString into FrameData entries and then plays
 * defaultAnim. Update advances currFrame on a timer and handles loop counts and queued animations
 * whenever the frame wraps to 0. It then writes the cell to the renderer's own material instance.
 * The Play, Queue and Stop methods only set the state fields that Update reads on its next call.
 */
using System;
using UnityEngine;
[Serializable]
[AddComponentMenu("Library/Animation/AnimationManager2D")]
public class AnimationManager2D : MonoBehaviour
{
    /// <summary>
    /// Animation index that Start plays; any negative value plays nothing, and 0 plays the first
    /// entry.
    /// </summary>
    public int defaultAnim;
    public int colCount;
    public int rowCount;
    public bool useGlobalDeltaTime;
    public bool animating;
    public AnimationData[] animations;
    /// <summary>
    /// Index into the current frame list, or a plain cell counter when the list is empty; Update
    /// maps it to a sheet cell.
    /// </summary>
    public int currFrame;
    /// <summary>
    /// -1 means nothing is queued; any other index plays when the current animation next wraps to
    /// frame 0.
    /// </summary>
    public int queuedAnimation;
    /// <summary>
    /// -1 loops until an animation is queued, 0 plays once, n plays n extra cycles before stopping or
    /// switching to the queued animation.
    /// </summary>
    public int currAnimationCycles;
    public int currAnimation;
    public float uIndex;
    public float vIndex;
    public float uSize;
    public float vSize;
    private FrameOverride currFrameOverride;
    private Transform myTransform;
    private FrameData currFrameData;
    private float frameTimeCounter;
    public AnimationManager2D()
    {
        this.colCount = 4;
        this.rowCount = 4;
        this.animating = true;
        this.animations = new AnimationData[1];
        this.queuedAnimation = -1;
        this.currAnimationCycles = -1;
    }

    /// <summary>
    /// Adds one FrameData whose cell is the parsed number and whose frameTime stays 0, so 1/fps is
    /// used for it. int.Parse throws on an empty or non-numeric block, such as one after a trailing
    /// comma.
    /// </summary>
    public virtual void ParseBlock(string block, int animIndex)
    {
        var frameData = new FrameData();
        frameData.frameIndex = int.Parse(block);
        ((animations[animIndex]).realFrameData).Add(frameData);
    }

    public virtual void Start()
    {
        this.myTransform = transform;
        // The inspector gives frame lists as frameDataString; realFrameData is built from it here.
        int i = 0;
        while (i < this.animations.Length)
        {
            // Nothing is added for an empty string, and an empty list makes Update count through
            // totalCells cells instead.
            if (!string.IsNullOrEmpty((animations[i]).frameDataString))
            {
                foreach (string block in (animations[i]).frameDataString.Split(','))
                {
                    ParseBlock(block, i);
                }
            }
            i++;
        }
        this.animating = false;
        if (this.defaultAnim > -1)
        {
            PlayAnimation(this.defaultAnim);
        }
    }

    public virtual void RandomFrame()
    {
        // Random.Range with ints excludes the upper bound, giving 0 to the frame count less one.
        int frameCount = (animations[currAnimation]).totalCells;
        if ((animations[currAnimation]).realFrameData.length > 0)
        {
            frameCount = (animations[currAnimation]).realFrameData.length;
        }
        this.currFrame = UnityEngine.Random.Range(0, frameCount);
    }

    public virtual FrameOverride GetFrameOverrideForFrameIndex(int frameIndex)
    {
        // Linear search: the first override whose frameIndex equals the sheet cell is returned,
        // and null sends Update to the plain grid cell.
        int i = 0;
        while (i < ((animations[currAnimation]).frameOverrides).Length)
        {
            if ((animations[currAnimation]).frameOverrides[i].frameIndex == frameIndex)
            {
                return (animations[currAnimation]).frameOverrides[i];
            }
            i++;
        }
        return null;
    }

    public virtual float GetTheTime()
    {
        float time = Time.time;
        if (this.useGlobalDeltaTime)
        {
            time = Time.realtimeSinceStartup;
        }
        return time;
    }

    public virtual void CheckQueuedAnimation()
    {
        // Reached from Update when a cycle ends. A queued index restarts playback with endless
        // looping, since PlayAnimation(int) passes -1; otherwise playback parks on the last frame
        // and stops.
        if (this.queuedAnimation != -1)
        {
            Debug.Log("playing queued animation");
            PlayAnimation(this.queuedAnimation);
            this.currFrame = 0;
            this.queuedAnimation = -1;
        }
        else
        {
            if ((this.animations[currAnimation]).realFrameData.length > 0)
            {
                // The rest of the same Update still draws this cell, so the sprite stays on the
                // final frame once animating is cleared.
                this.currFrame = ((animations[currAnimation]).realFrameData.length - 1);
            }
            else
            {
                this.currFrame = ((animations[currAnimation]).totalCells - 1);
            }
            this.animating = false;
            this.currAnimationCycles = -1;
        }
    }

    public virtual void SwitchToGlobalTime()
    {
        this.useGlobalDeltaTime = true;
    }

    public virtual void SwitchToNormalTime()
    {
        this.useGlobalDeltaTime = false;
    }

    public virtual void Update()
    {
        if (!(this.animating))
        {
            return;
        }
        bool usingfps = (((animations[currAnimation]).fps != 0));
        // With fps 0 each entry's own frameTime sets the pace, so the list must hold at least
        // totalCells entries; totalCells 4 with 3 entries throws.
        if (!(usingfps) && ((animations[currAnimation]).totalCells > (animations[currAnimation]).realFrameData.length))
        {
            throw new Exception(((("Error in AnimationManager2D: using frameData, and totalCells > frameData length! @ " + this.name))));
        }
        bool usingFrameData = (((animations[currAnimation]).realFrameData.length != 0));
        var previousFrame = currFrame;
        float frameTime;
        if (usingfps)
        {
            // A nonzero fps fixes every step, e.g. fps 10 gives 0.1 s, and per-entry frameTime is
            // not read.
            frameTime = (1f / (animations[currAnimation]).fps);
        }
        else
        {
            currFrameData = ((animations[currAnimation]).realFrameData[currFrame] as FrameData);
            frameTime = currFrameData.frameTime;
            if ((frameTime == 0f))
            {
                frameTime = (1f / (animations[currAnimation]).fps);
            }
        }
        // Global time steps by the unscaled delta, so the animation runs on while the game is paused.
        this.frameTimeCounter += (this.useGlobalDeltaTime ? Time.unscaledDeltaTime : Time.deltaTime);
        // At most one step per Update; the counter restarts at 0, so time beyond frameTime is not
        // carried over.
        if (!((this.frameTimeCounter < frameTime)))
        {
            if (usingFrameData)
            {
                currFrame = ((currFrame + 1) % (animations[currAnimation]).realFrameData.length);
            }
            else
            {
                currFrame = ((currFrame + 1) % (animations[currAnimation]).totalCells);
            }
            this.frameTimeCounter = 0;
            if ((currFrame < 0))
            {
                return;
            }
        }
        // Loop counting runs only on the Update that wraps to 0. With currAnimationCycles 2, the
        // first wrap makes it 1, the second makes it 0, and the third calls CheckQueuedAnimation,
        // so three cycles play.
        if (((previousFrame != currFrame)) && ((currFrame == 0)))
        {
            // That call leaves the count at -1 with no queue, so the else branch below does not
            // call it again.
            if ((currAnimationCycles == 0))
            {
                CheckQueuedAnimation();
            }
            if ((currAnimationCycles > 0))
            {
                currAnimationCycles--;
            }
            else
            {
                // With a count of -1 this fires only when something is queued, so an endless loop
                // switches at the next wrap.
                if (((currAnimationCycles != -1)) || ((queuedAnimation != -1)))
                {
                    CheckQueuedAnimation();
                }
            }
        }
        var uvCellSize = new Vector2((1f / this.colCount), (1f / this.rowCount));
        int cFrame = currFrame;
        // The step or a switch to the queued animation may have changed the frame and the animation.
        usingFrameData = (((animations[currAnimation]).realFrameData.length != 0));
        if (usingFrameData)
        {
            if (((this.currFrame >= 0)) && ((this.currFrame < (animations[currAnimation]).realFrameData.length)))
            {
                currFrameData = ((animations[currAnimation]).realFrameData[currFrame] as FrameData);
                cFrame = currFrameData.frameIndex;
            }
            else
            {
                throw new Exception(((((("currFrame: " + currFrame) + " out of range. currAnimation: ") + currAnimation) + " realFrameData.length: ") + (animations[currAnimation]).realFrameData.length));
            }
        }
        currFrameOverride = GetFrameOverrideForFrameIndex(cFrame);
        if (currFrameOverride == null)
        {
            // Cells run left to right, then row by row, starting colNumber cells in. With 4
            // columns, colNumber 0 and cell 5, uIndex is 1 and vIndex is 1 by integer division.
            this.uIndex = ((cFrame + (animations[currAnimation]).colNumber) % colCount);
            // Rows count down from the top because UV v rises from the bottom: with 4 rows, vIndex
            // 1 and rowNumber 0, the v offset is 1 - 0.25 - 0.25 = 0.5.
            this.vIndex = ((cFrame + (animations[currAnimation]).colNumber) / colCount);
            (animations[currAnimation]).offset = new Vector2((this.uIndex * uvCellSize.x), ((1f - uvCellSize.y) - ((this.vIndex + (animations[currAnimation]).rowNumber) * uvCellSize.y)));
            // renderer.material gives this renderer its own material copy, so other objects using
            // the same material keep their cells.
            renderer.material.SetTextureOffset("_MainTex", (animations[currAnimation]).offset);
            renderer.material.SetTextureScale("_MainTex", uvCellSize);
        }
        else
        {
            (animations[currAnimation]).offset = currFrameOverride.offset;
            renderer.material.SetTextureOffset("_MainTex", (animations[currAnimation]).offset);
            renderer.material.SetTextureScale("_MainTex", currFrameOverride.size);
            // A zero localScale leaves the transform alone; a scale set here stays through later
            // frames that have no override.
            if ((currFrameOverride.localScale != Vector3.zero))
            {
                myTransform.localScale = currFrameOverride.localScale;
            }
        }
    }

    public virtual int GetLength()
    {
        return this.animations.Length;
    }

    public virtual string GetCurrentAnimationName()
    {
        return (animations[currAnimation]).animName;
    }

    /// <summary>
    /// Sum of per-frame times with 1/fps for zeros; totalCells/fps for animations played purely by fps.
    /// </summary>
    public virtual float GetCurrentAnimationDuration()
    {
        float result = 0f;
        if (((animations[currAnimation]).realFrameData).length > 0)
        {
            int i = 0;
            while (i < (animations[currAnimation]).realFrameData.length)
            {
                currFrameData = ((animations[currAnimation]).realFrameData[i] as FrameData);
                // With fps 10 and frame times 0, 0.5 and 0, the sum is 0.1 + 0.5 + 0.1 = 0.7 s.
                if ((currFrameData.frameTime == 0f))
                {
                    result += (1f / (animations[currAnimation]).fps);
                }
                else
                {
                    result += currFrameData.frameTime;
                }
                i++;
            }
        }
        else
        {
            // Multiplying by 1f forces float division: 4 cells at 10 fps give 0.4 s, not 0.
            result = ((1f * (animations[currAnimation]).totalCells) / (animations[currAnimation]).fps);
        }
        return result;
    }

    public virtual int GetAnimationByName(object anim)
    {
        int i = 0;
        while (i < this.animations.Length)
        {
            // object.Equals compares string values here; the first matching name wins, and -1
            // means no match.
            if (object.Equals((animations[i]).animName, anim))
            {
                return i;
            }
            i++;
        }
        return -1;
    }

    public virtual void QueueAnimation(string anim)
    {
        int animIndex = GetAnimationByName(anim);
        if ((animIndex != -1))
        {
            QueueAnimation(animIndex);
        }
        else
        {
            throw new Exception(((("Animation " + anim) + " not found in ") + this.name));
        }
    }

    public virtual void QueueAnimation(int anim)
    {
        if (((anim != -1)) && ((anim < this.animations.Length)))
        {
            queuedAnimation = anim;
        }
    }

    public virtual void PlayAnimation(string anim)
    {
        PlayAnimation(anim, false);
    }

    public virtual void PlayAnimation(string anim, bool wait)
    {
        PlayAnimation(anim, wait, -1);
    }

    public virtual void PlayAnimation(string anim, bool wait, int loopTimes)
    {
        int animIndex = GetAnimationByName(anim);
        if ((animIndex != -1))
        {
            PlayAnimation(animIndex, wait, loopTimes);
        }
        else
        {
            throw new Exception(((("Animation " + anim) + " not found in ") + this.name));
        }
    }

    public virtual void PlayAnimation(int anim)
    {
        PlayAnimation(anim, false);
    }

    public virtual void PlayAnimation(int anim, bool wait)
    {
        PlayAnimation(anim, wait, -1);
    }

    /// <summary>
    /// A loop count of 0 plays one cycle, then stops or switches to a queued animation.
    /// </summary>
    public virtual void PlayAnimationNoLoop(string anim)
    {
        PlayAnimation(anim, false, 0);
    }

    public virtual void PlayAnimation(int anim, bool wait, int loopTimes)
    {
        if ((anim > (this.animations.Length - 1)))
        {
            throw new Exception(("Animation " + anim + "does not exist!"));
        }
        if (wait)
        {
            // Queued playback begins at the next wrap to frame 0 and does not keep loopTimes,
            // because CheckQueuedAnimation starts it with -1.
            QueueAnimation(anim);
        }
        else
        {
            this.currAnimation = anim;
            this.frameTimeCounter = 0;
            this.currFrame = 0;
            this.animating = true;
            this.queuedAnimation = -1;
            this.currAnimationCycles = loopTimes;
        }
    }

    public virtual bool IsAnimating(string anim)
    {
        return (((this.animating && (GetCurrentAnimationName() == anim))));
    }

    public virtual bool IsAnimating()
    {
        return this.animating;
    }

    public virtual void StopAnimation()
    {
        // The last drawn cell stays on screen, since Update returns early until the next
        // PlayAnimation.
        this.animating = false;
        this.queuedAnimation = -1;
        this.currFrame = 0;
    }
}
