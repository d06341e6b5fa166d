/*
 * Shows a general's star rating with at most five star objects. SetData stores the count and
 * rebuilds the row. Ratings above five wrap onto the same five objects, and the first (stars - 5)
 * of them switch to the gold sprite. OnAddStar replays the animation on the star just gained.
 * Animators are disabled when the component is disabled and re-enabled when an animation plays.
 */
using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// 武将星级ui（用动画区分开五星及五星以上的星级显示）
/// </summary>
public class GeneralStars : MonoBehaviour
{
    public GameObject content;
    public GameObject starTemplate;

    /// <summary>
    /// Cap on star objects; higher ratings reuse them.
    /// </summary>
    private const int maxStarObjs = 5;
    //记录武将星级数
    private int _stars;
    //每二颗星星的左侧到右侧的间隙
    public int starInterval = 10;

    private string starNormal = "general_star1";
    private string starGood = "general_star2";

    private List<GameObject> _starsList = new List<GameObject>();

    public void SetData(int quality)
    {
        _stars = quality;
        RefreshUI();
    }

    public void OnAddStar()
    {
        // Maps the newest star to its object. Example: 7 stars gives (7 - 1) % 5 = 1, the second
        // object; 5 stars gives 4.
        int startIdx = (_stars - 1) % maxStarObjs;
        PlayStarAnim(startIdx);
    }

    private void RefreshUI()
    {
        int xoffset = 0;
        var anchor = starTemplate.GetComponent<GUIAnchor>();

        for (int i = 0; i < _stars; ++i)
        {
            // At the sixth star the offset resets, so wrapped stars land on the first five
            // positions.
            if (i == maxStarObjs) xoffset = 0;

            AddStar(_stars <= 0, xoffset, i);

            if (anchor != null)
            {
                // Each star advances by the template anchor width plus starInterval, or by 20 when
                // there is no anchor.
                xoffset += (int)(anchor.Width + starInterval);
            }
            else
            {
                xoffset += 20;
            }
        }

        //多余的星星隐藏
        for (int i = _stars; i < _starsList.Count; ++i)
        {
            // Hides objects beyond the count. With more than five stars, this loop starts past the
            // end of the list and hides nothing.
            _starsList[i].SetActive(false);
        }

        //定位颜色
        //阶数大于一阶，使用金色和银色代表5、10个
        if (_stars > maxStarObjs)
        {
            // Example: 8 stars gives 3 gold and 2 normal stars.
            int goldStarNum = _stars - maxStarObjs;
            for (int i = 0; i < maxStarObjs; ++i)
            {
                GameObject star = _starsList[i];
                UISprite sprtie = star.GetComponentInChildren<UISprite>();
                if (i < goldStarNum)
                {
                    sprtie.spriteName = starGood;
                }
                else
                {
                    sprtie.spriteName = starNormal;
                }
            }
        }
        else
        {
            for (int i = 0; i < _stars; ++i)
            {
                GameObject star = _starsList[i];
                UISprite sprtie = star.GetComponentInChildren<UISprite>();
                sprtie.spriteName = starNormal;
            }
        }
    }

    private void AddStar(bool empty, int xoffset, int idx)
    {
        GameObject star = null;
        int tmpIdx = idx;
        if ((idx + 1) > maxStarObjs)
        {
            // Star 6 (idx 5) reuses object 0, star 7 reuses object 1, and so on.
            tmpIdx = idx % maxStarObjs;
        }

        if (tmpIdx < _starsList.Count)
        {
            star = _starsList[tmpIdx];
        }
        else
        {
            star = GameObject.Instantiate(starTemplate) as GameObject;
            _starsList.Add(star);
        }

        // Every call re-parents the star under content and resets it before it is positioned.
        Utils.AddChildAndReset(this.content, star.gameObject, isUI : true,isUIPanelChild : true);

        var anchor = star.GetComponent<GUIAnchor>();
        if (anchor != null)
        {
            anchor.Position = new Vector2(xoffset, 0f);
        }

        Vector3 vPos = this.starTemplate.transform.localPosition;
        star.transform.localPosition = new Vector3(xoffset, vPos.y, vPos.z);

        star.SetActive(true);
    }

    private void PlayStarAnim(int startIdx)
    {
        // Only a star that has an Animator replays; toggling it off and on restarts the animation.
        if (startIdx < _starsList.Count)
        {
            if (_starsList.Count > 0)
            {
                GameObject star = _starsList[startIdx];
                Animator anim = star.GetComponent<Animator>();
                if (anim != null)
                {
                    anim.enabled = true;

                    //回收再显示会自动播放
                    star.SetActive(false);
                    star.SetActive(true);
                }
            }
        }
    }

    private void ResetStar(GameObject star)
    {
        Animator anim = star.GetComponent<Animator>();
        if (anim != null)
        {
            anim.enabled = false;
        }
    }

    void OnDisable()
    {
        // Animators are disabled here, and PlayStarAnim turns them back on.
        for (int i = 0; i < _starsList.Count; ++i)
        {
            ResetStar(_starsList[i]);
        }
    }

    void OnDestroy()
    {
        _starsList.Clear();
    }
}
