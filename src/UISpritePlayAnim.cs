/*
 * Cycles a UISprite through a list of sprite names at a fixed frame rate once Play is called, with
 * optional delays before starting and after each full round. Stop restores the sprite name
 * captured in Awake and rewinds the frame counter.
 */
using UnityEngine;
using System.Collections.Generic;



public class UISpritePlayAnim : MonoBehaviour
{
    public UISprite originSprite;       // 要播放动画的精灵
    public string originSpriteName;

    public int fps = 0;                 // 精灵动画帧率
    public List<string> sprites;        // 动画的精灵列表

    public float roundDelay = 0;        // 每轮播放结束后的延迟
    public float startDelay = 0;        // 开始播放前延迟

    protected bool mActive = false;       // false 停止动画，true 播放动画
    protected int mIndex = 0;             // 动画起始帧
    private float mDelta = 0;            // 增量

    void Awake()
    {
        if (originSprite == null)
        {
            originSprite = GetComponent<UISprite>();
        }

        if (originSprite != null)
            originSpriteName = originSprite.spriteName;

        mIndex = 0;
        mDelta = 0;
    }

    // Update is called once per frame
    void Update()
    {
        if (!mActive || fps <= 0 || originSprite == null)
            return;
        if (sprites == null || sprites.Count <= 0)
            return;
        
        // mDelta is the time left before the next frame; at 10 fps each frame adds 0.1 seconds.
        if (mDelta <= 0)
        {
            if (mIndex >= sprites.Count) mIndex = 0;

            originSprite.spriteName = sprites[mIndex];
            // The last frame also holds for roundDelay before wrapping to the first.
            if (mIndex == sprites.Count - 1)
            {
                mDelta += roundDelay;
            }
            mIndex++;
            mDelta += 1f / fps;
        }
        else
        {
            mDelta -= RealTime.deltaTime;
        }
    }

    void Reset()
    {
        if (originSprite != null)
        {
            originSprite.spriteName = originSpriteName;
        }
        mIndex = 0;
        mDelta = 0;
    }

    public void Play()   /// 没有检查精灵是否全都好使
    {
        if (mActive)
            Stop();
        mActive = true;
        // The first frame waits startDelay, since frames only advance once mDelta reaches zero.
        mDelta += startDelay;
    }

    public void Stop()
    {
        mActive = false;
        Reset();
    }
}
