/*
 * Shows a resource amount as a number label and a progress bar whose fill colour moves from its
 * starting colour toward red as it fills. SetData either applies a value at once or animates from
 * the number currently in the label to the new value with a Go tween, bouncing and fading a jump
 * sprite in repeated cycles. Start must run first, because it caches the bar colour and sprite
 * position that every frame lerps from. At most one scroll tween is held; a changed target removes
 * it, and its completion handler clears the field and writes the exact final number.
 */
using System;
using UnityEngine;

public class ResourceMenuItem : MonoBehaviour {
    public UISprite sprSource;

    public UILabel lblSource;

    public UIProgressBar pgbSource;

    public UISprite sprJump;

    // 数值滚动时间
    public float valueScrollTime;

    // 刚开始滚动的延迟时间(为了使图在增加或减少数值时，从一个特殊形状回到原来状态)
    public float beginTime;

    // 图片向上跳动的数值(为了让图片看到在高速下降)
    public float jumpOffsetYDec;

    // 图片向上跳动的数值
    public float jumpOffsetYInc;

    /// <summary>
    /// Number of jump cycles across one scroll: percent times this value, minus its whole part,
    /// repeats a 0 to 1 phase that many times.
    /// </summary>
    public float jumpTimes;

    // 图片向上跳动时的透明度值（用于控制显示或不显示）
    public float jumpAlphaDec;

    public float jumpAlphaInc;

    /// <summary>
    /// Scales the phase on increases; a result past 1 is mirrored as 2 minus it, so 1.2 with phase
    /// 0.9 gives 1.08, then 0.92.
    /// </summary>
    public float jumpReturnPercent;

    // 数值减少时是否播放图片跳动
    public bool isPlayJumpDec;

    // 进度条原始颜色
    private Color mOriPgbColor = Color.white;

    #region 变量

    // SpriteImage跳动图片位置
    private Vector3 mOriJumpPos;

    private GoTween mNumScrollTween;

    /// <summary>
    /// Target and capacity of the current or last animation, compared so that repeated calls with
    /// the same values do not restart it.
    /// </summary>
    private ulong mCurTargetValue;

    private ulong mCurCapacityValue;
    #endregion

    #region 脚本生命周期
    private void Start() {
        mOriPgbColor = pgbSource.foregroundWidget.color;
        mOriJumpPos = sprJump.transform.localPosition;
    }
    #endregion

    #region 公共方法 
    // 设置进度条数据
    public void SetData(ulong realValue, ulong capacityValue, bool isNeedAni) {
        if (!isNeedAni) {
            if (mNumScrollTween != null) {
                Go.removeTween(mNumScrollTween);
                mNumScrollTween = null;
            }

            pgbSource.value = (float)realValue / capacityValue;

            // 进度条颜色变化
            pgbSource.foregroundWidget.color = Color.Lerp(mOriPgbColor, Color.red, pgbSource.value);
            lblSource.text = realValue.ToString();
        }
        else
        {
            // The animation starts from the shown text, so the label must hold a plain unsigned
            // integer or Parse throws.
            ulong curValue = ulong.Parse(lblSource.text);
            if (mNumScrollTween != null)
            {
                // Same target while running: the tween keeps going untouched.
                if (mCurTargetValue == realValue && mCurCapacityValue == capacityValue)
                {
                    return;
                }
                else
                {
                    // 如果存在变化 则杀掉重新动画
                    if (mNumScrollTween != null)
                    {
                        Go.removeTween(mNumScrollTween);
                        mNumScrollTween = null;
                    }
                }
            }
            else if (curValue == realValue && mCurCapacityValue == capacityValue) {
                return;
            }

            mCurTargetValue = realValue;
            mCurCapacityValue = capacityValue;

            // Equal values with a new capacity animate as a decrease.
            bool isIncrease = curValue < realValue;
            if (isIncrease)
            {
                // 显示图片
                sprJump.gameObject.SetActive(true);
            }

            // 存储缓动属性
            GoTweenConfig goTweenConfig = new GoTweenConfig();

            // 自定义曲线随着某一属性rate值改变
            FloatCallbackTweenProterty TweenProterty = new FloatCallbackTweenProterty(0, 1.0f, (float percent) => {

                // 滚动的数值
                float animalValue = NGUIMath.Lerp(curValue, realValue, percent);
                // The cast drops the fraction, so the label lags the bar until the final frame.
                var numScrollValue = (ulong)animalValue;

                // 进度文本
                lblSource.text = numScrollValue.ToString();

                // 进度条
                pgbSource.value = animalValue / capacityValue;

                // 进度条颜色变化
                pgbSource.foregroundWidget.color = Color.Lerp(mOriPgbColor, Color.red, pgbSource.value);

                // 进度条跳动处理
                if (isIncrease || (!isIncrease && isPlayJumpDec))
                {
                    var animalCurveValue = percent * jumpTimes;
                    // With jumpTimes 3 and percent 0.5 this is 1.5, leaving phase 0.5.
                    animalCurveValue = animalCurveValue - (int)animalCurveValue;

                    // 图片跳上的时候，透明度会从1变化到jumpAlphaInc或jumpAlphaDec
                    sprJump.alpha = NGUIMath.Lerp(1, isIncrease ? jumpAlphaInc : jumpAlphaDec, animalCurveValue);

                    // 图片跳上去的时候会有一个下降（为了反馈）
                    if (isIncrease)
                    {
                        animalCurveValue = animalCurveValue * jumpReturnPercent;
                        if (animalCurveValue >= 1)
                        {
                            animalCurveValue = 2 - animalCurveValue;
                        }
                    }

                    // 图片跳出进度条
                    Vector3 worldPos = Vector3.Lerp(mOriJumpPos, mOriJumpPos + new Vector3(0, isIncrease ? jumpOffsetYInc : jumpOffsetYDec, 0),
                        isIncrease ? 1 - animalCurveValue : animalCurveValue);

                    sprJump.transform.localPosition = worldPos;
                }

                // The sprite hides once the number reaches the target or the bar is full.
                if (numScrollValue == realValue || pgbSource.value.Equals(1))
                {
                    // 隐藏图片
                    sprJump.gameObject.SetActive(false);
                }
            }, false);

            goTweenConfig.onCompleteHandler = (obj) => {
                mNumScrollTween = null;

                lblSource.text = realValue.ToString();
                sprJump.gameObject.SetActive(false);
            };

            // 添加自定义属性
            goTweenConfig.addTweenProperty(TweenProterty);
            // The scroll waits beginTime seconds before the first frame.
            goTweenConfig.setDelay(beginTime);

            // The transform only hosts the tween; the callback property above does all the visible
            // work.
            mNumScrollTween = Go.to(transform, valueScrollTime, goTweenConfig);
        }
    }
    #endregion
}
