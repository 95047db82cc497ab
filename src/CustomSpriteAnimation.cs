/*
 * Plays a flipbook animation on a CustomSprite: the frames are the atlas sprite names starting
 * with a prefix, sorted, and shown in turn at a fixed frame rate. The list is built in Start, so
 * the sprite must already be submitted to a draw call with an atlas by then. Otherwise the list
 * stays empty and nothing plays.
 */
using System.Collections.Generic;
using UnityEngine;

[RequireComponent(typeof(CustomSprite))]
public class CustomSpriteAnimation : MonoBehaviour
{
    public int mFPS = 30;
    public string mPrefix = string.Empty;
    public bool mLoop = true;

    public bool makePixelPerfect = false;

    private bool mActive = true;
    private List<string> mSpriteNames = new List<string>();
    private CustomSprite mSprite;
    private float mDelta = 0f;
    private int mIndex = 0;

    public int frames { get { return mSpriteNames.Count; } }

    public int framesPerSecond { get { return mFPS; } set { mFPS = value; } }

    public string namePrefix { get { return mPrefix; } set { if (mPrefix != value) { mPrefix = value; RebuildSpriteList(); } } }

    public bool loop { get { return mLoop; } set { mLoop = value; } }

    public bool isPlaying { get { return mActive; } }

    void Start()
    {
        RebuildSpriteList();
    }

    void Update()
    {
        // Advances at most one frame per Update, using RealTime.deltaTime. At 30 fps the rate is
        // 1/30 s, and leftover time carries over to the next frame. Needs at least two frames.
        // After the last frame the index wraps to 0, and playback stops unless loop is set,
        // leaving the last frame on screen.
        if (mActive && mSpriteNames.Count > 1 && Application.isPlaying && mFPS > 0f)
        {
            mDelta += RealTime.deltaTime;
            float rate = 1f / mFPS;

            if (rate < mDelta)
            {
                mDelta = (rate > 0f) ? mDelta - rate : 0f;

                if (++mIndex >= mSpriteNames.Count)
                {
                    mIndex = 0;
                    mActive = loop;
                }

                if (mActive)
                {
                    // The spriteName setter also resizes the sprite to the frame's pixel size,
                    // while SetSprite keeps the current size.
                    if (makePixelPerfect)
                    {
                        mSprite.spriteName = mSpriteNames[mIndex];
                    }
                    else
                    {
                        mSprite.SetSprite(mSpriteNames[mIndex]);
                    }
                }
            }
        }
    }

    public void RebuildSpriteList()
    {
        if (mSprite == null)
            mSprite = GetComponent<CustomSprite>();
        mSpriteNames.Clear();

        if (mSprite != null && mSprite.cdrawcall != null && mSprite.cdrawcall.atlas != null)
        {
            List<UISpriteData> sprites = mSprite.cdrawcall.atlas.spriteList;

            for (int i = 0, imax = sprites.Count; i < imax; ++i)
            {
                UISpriteData sprite = sprites[i];
                // An empty prefix takes every sprite in the atlas. Names are sorted as strings, so
                // numbered frames play in numeric order only when their numbers have equal digit
                // counts.
                if (string.IsNullOrEmpty(mPrefix) || sprite.name.StartsWith(mPrefix))
                {
                    mSpriteNames.Add(sprite.name);
                }
            }
            mSpriteNames.Sort();
        }
    }

    public void Reset()
    {
        mActive = true;
        mIndex = 0;

        if (mSprite != null && mSpriteNames.Count > 0)
        {
            if (makePixelPerfect)
            {
                mSprite.spriteName = mSpriteNames[mIndex];
            }
            else
            {
                mSprite.SetSprite(mSpriteNames[mIndex]);
            }
        }
    }
}
