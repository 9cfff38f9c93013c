/*
 * Plays a flipbook on a UI Text by swapping in strings from TextFrames at FPS, forward or
 * backward, looping or stopping at the ends. Update advances one frame per elapsed interval while
 * IsPlaying is set, and Stop and Rewind jump straight to frame 0.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections.Generic;

[RequireComponent(typeof(UnityEngine.UI.Text))]
public class UGUITextAnimation : MonoBehaviour
{
    //---------- External Inspector Access vars ------------------

    // The text component being animated
    [HideInInspector]
    public Text TextSource;

    // Animation FPS
    public float FPS = 15;

    // Current frame (-1 until the first one is shown)
    private int mCurFrame = -1;

    // Time delta tracking
    private float mDelta;

    // Array of strings that constitute all the frames for the animation.
    public List<string> TextFrames;

    public bool IsPlaying;
    public bool AutoPlay;
    public bool Loop;
    /// <summary>
    /// Direction of play; Play sets it true and PlayReverse sets it false.
    /// </summary>
    public bool Foward   = true;

    public int FrameCount
    {
        get { return TextFrames.Count; }
    }


    private void Awake()
    {
        // Cached in Awake; RequireComponent ensures the object has a Text.
        TextSource = GetComponent<Text>();
    }

	// Use this for initialization
	void Start () {
        // Without AutoPlay, nothing plays until Play or PlayReverse is called.
        if (AutoPlay)
            Play();
        else
            IsPlaying = false;
	}

    //-----------------------------------------------------------------------
    // SetText - 'idx' is assumed to an index within the animation's frame bounds.

    void SetText( int idx )
    {
        TextSource.text = TextFrames[idx];
    }
    //---------------------------------------------------

    public void Play()
    {
        IsPlaying = true;
        Foward    = true;
    }

    public void PlayReverse()
    {
        IsPlaying = true;
        Foward    = false;
    }


    private void Update()
    {
        if (!IsPlaying || FrameCount==0)
        {
            return;
        }

        mDelta += Time.deltaTime;
        // Example: at FPS 15 the interval is about 0.067 s. Resetting mDelta to 0 throws away the
        // overshoot, and at most one frame advances per Update.
        if (mDelta > 1.0f / FPS)
        {
            mDelta = 0;
            if(Foward)
                ++mCurFrame;
            else
                --mCurFrame;

            // A non-looping forward run stops here without redrawing, so the last frame stays on
            // screen.
            if (mCurFrame >= FrameCount)
            {
                if (Loop)
                    mCurFrame = 0;
                else
                {
                    IsPlaying = false;
                    return;
                }
            }
            else if (mCurFrame < 0)
            {
                // Reverse play from the initial -1 steps to -2 and lands here, wrapping to the
                // last frame or stopping.
                if (Loop)
                    mCurFrame = FrameCount-1;
                else
                {
                    IsPlaying = false;
                    return;
                }
            }

            SetText(mCurFrame);
        }
    }

    //-------------------------------------------------------------------

    public void Pause()
    {
        IsPlaying = false;
    }

    public void Resume()
    {
        if (!IsPlaying)
        {
            IsPlaying = true;
        }
    }

    public void Stop()
    {
        // Showing frame 0 directly needs at least one frame in TextFrames.
        mCurFrame = 0;
        SetText(mCurFrame);
        IsPlaying = false;
    }

    public void Rewind()
    {
        mCurFrame = 0;
        SetText(mCurFrame);
        // After this, the first step shows frame 1, since frame 0 is already on screen.
        Play();
    }
}
