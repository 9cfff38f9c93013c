using UnityEngine;
using UnityEngine.UI;
using System.Collections.Generic;

/// <summary>
/// The Sprite twin of UGUITextAnimation: plays SpriteFrames on an Image at FPS, looping, while
/// IsPlaying is set.
/// </summary>
[RequireComponent(typeof(UnityEngine.UI.Image))]
public class UGUISpriteAnimation : MonoBehaviour
{
    // The image component being animated
    [HideInInspector]
    public Image ImageSource;

    // Animation FPS
    public float FPS = 5;

    // Current frame
    private int mCurFrame;

    // Time delta tracking
    private float mDelta;

    // Sprites that constitute all the frames for the animation.
    public List<Sprite> SpriteFrames;

    public bool IsPlaying;

    private void Awake()
    {
        ImageSource = GetComponent<Image>();
    }

    private void Update()
    {
        if (!IsPlaying || SpriteFrames.Count == 0)
        {
            return;
        }

        mDelta += Time.deltaTime;
        if (mDelta > 1.0f / FPS)
        {
            mDelta = 0;
            ++mCurFrame;
            if (mCurFrame >= SpriteFrames.Count)
            {
                mCurFrame = 0;
            }
            ImageSource.sprite = SpriteFrames[mCurFrame];
        }
    }
}
