/*
 * Runs the guided first-play overlay. It slides letterbox bars and Spine NPC portraits in and out,
 * and NPCs speak through typewriter bubbles. It fades comic panels, a narration label and dimming
 * masks. It aims an arrow, a flow effect, a spotlight hole and a dragging hand at registered
 * FTETrigger objects. Most transitions are GoKit tweens whose completion posts NPCActionFinish or
 * ComicsPictureActionFinish through App.EventMgr, so the caller steps the sequence by waiting on
 * those events. Input gating replaces the global UICamera.hdlGenericResponseChecker, so whichever
 * gating call ran last decides what responds. Awake must run first, since it picks the first
 * bubble and creates the flow effect instances, and Update re-aims the focus visuals at the
 * current trigger every frame.
 */
using UnityEngine;
using System.Collections.Generic;
public class FTEMask : SingleInstanceComponent<FTEMask>
{
    /// <summary>
    /// Spotlight radius written to the shader at Awake; SetHollowPos later overwrites it with its
    /// own radius argument.
    /// </summary>
    public float hollowRaidusPercent = 0.15f;
    /// <summary>
    /// Tween lengths in seconds; comicsMaskTweenDuration is the default of ShowComicsMask and
    /// HideComicsMask.
    /// </summary>
    const float comicsShowDuration = 1f;
    const float comicsHideDuration = 0.5f;
    const float comicsMaskTweenDuration = 0.3f;
    /// <summary>
    /// Also sets the speech bubble fade length, and half of it is the delay before that fade
    /// starts.
    /// </summary>
    float npcShowDuration = 0.3f;
    float npcMaskTweenDuration = 0.3f;
    float npcSwitchDuration = 0.2f;
    const float narrationShowDuration = 0.2f;
    const float narrationHideDuration = 0.2f;

    /// <summary>
    /// Each portrait slot carries a GUIAnchor whose Position is what gets tweened, and its children
    /// are the loaded Spine, destroyed and replaced on every show.
    /// </summary>
    public Transform trSpineNpcLeft;
    public Transform trSpineNpcRight;
    /// <summary>
    /// Speech bubbles chosen by index; each is expected to hold a UILabel, a TypewriterEffect and a
    /// child named nextIcon.
    /// </summary>
    public UIWidget[] wgtWords;
    /// <summary>
    /// Bubble most recently chosen by NPCSpeak or OnSpeakFinished; the hide path of SetNPCShow
    /// fades this one.
    /// </summary>
    UIWidget curWords;
    public UIWidget narrationWords;
    public UISprite sprTopMask;
    public UISprite sprBottomMask;
    public UISprite sprMask;
    public UISprite sprComicsMask;
    /// <summary>
    /// Full-screen texture whose material draws the spotlight; centre and radius are passed as
    /// fractions of the screen through shader floats.
    /// </summary>
    public UITexture texHollowMask;
    /// <summary>
    /// While SetMask(true) is in effect, this is the only object the UI checker lets respond.
    /// </summary>
    public GameObject fteCollider;
    public GameObject texArrow;
    public Transform texDragHand;
    /// <summary>
    /// Prefabs instantiated once in Awake into efButtonFlows; slot i is shown for a trigger whose
    /// effectIndex is i + 1.
    /// </summary>
    public GameObject[] pfbEfButtonFlows;



    /// <summary>
    /// Panel 0 fades and reports completion; every other panel appears instantly and fades out
    /// silently.
    /// </summary>
    public List<LoadTexture> comicsPictures;

    public float NpcBottomY = -176;
    public float NpcNormalY = -26;

    /// <summary>
    /// Added to a general's mesh transform after loading; the right-side one is applied together
    /// with a horizontal mirror.
    /// </summary>
    public Vector3 GeneralLeftOffset = new Vector3(245, -168, 0);
    public Vector3 GeneralRightOffset = new Vector3(-245, -168, 0);

    GameObject[] efButtonFlows;

    /// <summary>
    /// Resource name of the last loaded Spine, kept so UnLoadSpine can release it; empty means
    /// nothing to release.
    /// </summary>
    string mCurNpcSpineName = string.Empty;

    /// <summary>
    /// Left and LeftBottom use the left slot, the others the right; the Bottom variants put the
    /// portrait at NpcBottomY instead of NpcNormalY.
    /// </summary>
    public enum Position
    {
        Left,
        Right,
        LeftBottom,
        RightBottom,
    }

    /// <summary>
    /// Shape of the flow effect around a trigger: the 1-based efFlowIndex of AddTrigger, picking
    /// pfbEfButtonFlows[0] for a rectangle and [1] for a circle.
    /// </summary>
    public static class FoucsShape
    {
        public const int RECT = 1;
        public const int CIRCLE = 2;
    }
    /// <summary>
    /// True while a bubble fade-out runs, so a second hide in that time does not clear the label or
    /// start another fade.
    /// </summary>
    bool isHidingWords = false;
    #region Trigger/Fix

    /// <summary>
    /// Trigger name to trigger; registering an existing name replaces the entry.
    /// </summary>
    Dictionary<string, FTETrigger> _triggers = new Dictionary<string, FTETrigger>();

    /// <summary>
    /// Seconds the arrow must accumulate at an unchanged target before it freezes and starts
    /// shaking.
    /// </summary>
    float dontMoveConfirmTime = 1f;

    public bool interruptUIEvent { get; set; }

    public override void Awake()
    {
        base.Awake();

        // wgtWords must be non-empty, since the first bubble is the default current one.
        curWords = wgtWords[0];
        efButtonFlows = new GameObject[pfbEfButtonFlows.Length];

        // Screen aspect is read once here (1920x1080 gives about 1.78), so a later resolution
        // change is not reflected.
        texHollowMask.material.SetFloat("_RadiusScaleUToV", (float)Screen.width / (float)Screen.height);
        texHollowMask.material.SetFloat("_RadiusPercent", hollowRaidusPercent);
        texHollowMask.gameObject.SetActive(false);
        for (int i = 0; i < pfbEfButtonFlows.Length; i++)
        {
            // Parented to this mask so their localPosition shares the space that
            // ScreenPosition2Local returns.
            efButtonFlows[i] = NGUITools.AddChild(gameObject, pfbEfButtonFlows[i]);
            efButtonFlows[i].SetActive(false);
        }

    }
    #endregion
    /// <summary>
    /// Snaps both bars one bar-height beyond the screen edge and hides them, clears the bubbles and
    /// hides the portraits, with no tween and no event; this is the hidden spot NPCMaskShow tweens
    /// from.
    /// </summary>
    public void ResetNPCMask()
    {
        float panelHeight = sprTopMask.height; ;
        GUIAnchor sprTopAnchor = sprTopMask.gameObject.GetComponent<GUIAnchor>();
        sprTopAnchor.Position = new Vector3(0f, panelHeight, 0);
        sprTopAnchor.gameObject.SetActive(false);
        GUIAnchor sprBottomAnchor = sprBottomMask.gameObject.GetComponent<GUIAnchor>();
        sprBottomAnchor.Position = new Vector3(0, -panelHeight, 0);
        sprBottomAnchor.gameObject.SetActive(false);

        foreach (var word in wgtWords)
            word.alpha = 0f;

        trSpineNpcLeft.gameObject.SetActive(false);
        trSpineNpcRight.gameObject.SetActive(false);
    }

    /// <summary>
    /// Places both bars one height off screen (±sprTopMask.height), activates them and slides them
    /// to 0 together over npcMaskTweenDuration; the top bar's completion posts NPCActionFinish.
    /// </summary>
    public void NPCMaskShow()
    {
        float panelHeight = sprTopMask.height; ;
        GUIAnchor sprTopAnchor = sprTopMask.gameObject.GetComponent<GUIAnchor>();
        sprTopAnchor.Position = new Vector3(0f, panelHeight, 0);
        sprTopAnchor.gameObject.SetActive(true);
        GUIAnchor sprBottomAnchor = sprBottomMask.gameObject.GetComponent<GUIAnchor>();
        sprBottomAnchor.Position = new Vector3(0, -panelHeight, 0);
        sprBottomAnchor.gameObject.SetActive(true);
        Go.to(sprTopAnchor, npcMaskTweenDuration, new GoTweenConfig().vector2Prop("Position", new Vector3(0f, 0f, 0f)))
          .setOnCompleteHandler((obj)=>
        {
            App.EventMgr.Post(EventId.NPCActionFinish, null);
        });
        Go.to(sprBottomAnchor, npcMaskTweenDuration, new GoTweenConfig().vector2Prop("Position", new Vector3(0f, 0f, 0f)));
    }
    /// <summary>
    /// Snaps both bars to 0 before sliding them out, so the hide always starts from the fully shown
    /// position.
    /// </summary>
    public void NPCMaskHide()
    {
        float panelHeight = sprTopMask.height; ;
        GUIAnchor sprTopAnchor = sprTopMask.gameObject.GetComponent<GUIAnchor>();
        sprTopAnchor.Position = new Vector3(0f, 0f, 0f);
        GUIAnchor sprBottomAnchor = sprBottomMask.gameObject.GetComponent<GUIAnchor>();
        sprBottomAnchor.Position = new Vector3(0, 0, 0);
        // Only the top bar's completion posts NPCActionFinish, so one hide raises the event once.
        Go.to(sprTopAnchor, npcMaskTweenDuration, new GoTweenConfig().vector2Prop("Position", new Vector3(0f, panelHeight, 0f)))
            .setOnCompleteHandler(obj =>
            {
                sprTopAnchor.gameObject.SetActive(false);
                App.EventMgr.Post(EventId.NPCActionFinish, null);
            });
        Go.to(sprBottomAnchor, npcMaskTweenDuration, new GoTweenConfig().vector2Prop("Position", new Vector3(0, -panelHeight, 0)))
            .setOnCompleteHandler(obj =>
            {
                sprBottomAnchor.gameObject.SetActive(false);
            });

    }

    /// <summary>
    /// Slides a portrait between x = ±530 and x = ±460 on its row. Showing on the Left starts the
    /// anchor at (-530, -26) and tweens it to (-460, -26). Hiding at LeftBottom swaps the ends and
    /// goes from (-460, -176) to (-530, -176).
    /// </summary>
    void SetNPCShow(bool show, Position pos, string name, bool isGeneral = false)
    {
        const float rightX = 530;
        const float centerX = 460;

        Vector3 initPosition;
        Vector3 dstPos;

        float normalLocationY = NpcNormalY;

        float dstAlpha = 0f;

        Transform theNPC = null;
        Transform theOtherNPC = null;

        GUIAnchor npcAnchor = null;
        float delay = 0;

        if (pos == Position.LeftBottom || pos == Position.RightBottom)
        {
            normalLocationY = NpcBottomY;
        }

        if(pos == Position.Left || pos == Position.LeftBottom)
        {
            theNPC = trSpineNpcLeft;
            theOtherNPC = trSpineNpcRight;
            initPosition = new Vector3(-rightX, normalLocationY, 0);
            dstPos = new Vector3(-centerX, normalLocationY, 0);
        }
        else
        {
            theNPC = trSpineNpcRight;
            theOtherNPC = trSpineNpcLeft;
            initPosition = new Vector3(rightX, normalLocationY, 0);
            dstPos = new Vector3(centerX, normalLocationY, 0);
        }
        npcAnchor = theNPC.gameObject.GetComponent<GUIAnchor>();
        // Hiding reuses the same two points in reverse, so the portrait slides outward.
        if (!show)
        {
            Vector3 tmp = initPosition;
            initPosition = dstPos;
            dstPos = tmp;
        }
        // The start point is set immediately, so the tween begins there wherever the anchor was
        // before.
        npcAnchor.Position = initPosition;
        if (show)
        {
            // The old children of the slot are destroyed before the new Spine is attached to it.
            dstAlpha = 1;

            // try destory 
            Utils.DestroyAllChildren(theNPC.gameObject);
            theNPC.gameObject.SetActive(true);

            // Generals load by name as given; others load "npc_" plus the lowercased name, so
            // "Guide" becomes "npc_guide", and name must not be null on that path.
            string spineName = isGeneral ? name : "npc_" + name.ToLower();
            // 释放其它、、 
            UnLoadSpine(); 
            // If loading yields no spine, the callback returns before recording the name or fading
            // in, which leaves the slot active but empty.
            Utils.AttachSpine(this, theNPC, spineName, (spine) =>
            {
                if (spine == null)
                {
                    return;
                }
                if (isGeneral)
                {
                    //目前武将立绘有方向问题，需要翻转
                    Transform t = spine.GetComponentInChildren<MeshRenderer>().transform;
                    if (pos == Position.Left || pos == Position.LeftBottom)
                    {
                        t.localPosition += GeneralLeftOffset;
                    }
                    else
                    {
                        t.localScale = new Vector3(-t.localScale.x, t.localScale.y, t.localScale.z);
                        t.localPosition += GeneralRightOffset;
                    }
                }
                // 释放声明 == 
                mCurNpcSpineName = spineName;

                // The skeleton starts fully transparent so NpcAnimation's alpha tween fades it in
                // from 0.
                Utils.ModifySkeletonColor(spine, new Color(1f, 1f, 1f, 0f));
                NpcAnimation(theNPC, npcAnchor, dstPos, delay, dstAlpha, show);

            }, isOnlyGet: true, sortingOrderOffset: -5, visible: true);
          
        }
        else
        {
            // hide 调用这个方法 ==
            NpcAnimation(theNPC, npcAnchor, dstPos, delay, dstAlpha, show);
        }
        // On hide, a visible bubble is emptied and its nextIcon hidden at once, then faded to 0
        // after half of npcShowDuration (0.15 s with the default 0.3).
        if (!show && curWords.alpha != 0 && !isHidingWords)
        {
            curWords.GetComponentInChildren<UILabel>().text = string.Empty;
            curWords.transform.FindChild("nextIcon").gameObject.SetActive(false);
            isHidingWords = true;
            Go.to(curWords, npcShowDuration, new GoTweenConfig().floatProp("alpha", 0f, false).setDelay(npcShowDuration / 2))
                .setOnCompleteHandler((obj) =>
                {
                    isHidingWords = false;
                });
        }
        // For a show, NPCActionFinish is posted at once, before the slide finishes and before the
        // Spine callback; for a hide it comes from NpcAnimation's completion.
        if (show)
        {
            App.EventMgr.Post(EventId.NPCActionFinish, null);
        }
    }
    /// <summary>
    /// Tweens skeleton alpha and anchor position in parallel with the same duration and delay.
    /// After a hide, the position tween's completion empties and deactivates the slot, stops the
    /// voice and posts NPCActionFinish.
    /// </summary>
    void NpcAnimation(Transform theNPC, GUIAnchor npcAnchor, Vector3 dstPos, float delay, float dstAlpha, bool show)
    {
        Go.to(new SkeletonGoTweenHelper(theNPC), npcShowDuration, new GoTweenConfig().floatProp("alpha", dstAlpha, false ).setDelay(delay));

        Go.to(npcAnchor, npcShowDuration, new GoTweenConfig().vector2Prop("Position", dstPos, false).setDelay(delay))
            .setOnCompleteHandler((obj) =>
            {
                if (!show)
                {
                    Utils.DestroyAllChildren(theNPC.gameObject);
                    theNPC.gameObject.SetActive(false);
                    App.SoundMgr.StopVoice();

                    App.EventMgr.Post(EventId.NPCActionFinish, null);
                }
            });
    }
    /// <summary>
    /// Releases only the one resource recorded by the last show and clears the record, so a second
    /// call does nothing.
    /// </summary>
    void UnLoadSpine()
    {
        if (string.IsNullOrEmpty(mCurNpcSpineName))
        {
            return;
        }

        App.ResMgr.Unload(mCurNpcSpineName, typeof(GameObject));

        mCurNpcSpineName = string.Empty;
    }
    void OnDestroy()
    {
        UnLoadSpine();
    }
    public void NPCShow(Position pos, string name, bool isGeneral = false)
    {
        SetNPCShow(true, pos, name, isGeneral);
        //播音效
        App.SoundMgr.Play("se_squad_slide");
    }

    /// <summary>
    /// The name argument is only read on the show path, so the value passed here has no effect.
    /// </summary>
    public void NPCHide(Position pos)
    {
        SetNPCShow(false,pos, gameObject.name);
    }

    /// <summary>
    /// Set by NPCSpeak and cleared when its colour tween ends and typing starts, or earlier by
    /// OnFTEClick.
    /// </summary>
    public bool IsSpeaking = false;

    public TypewriterEffect typing;

    /// <summary>
    /// Makes the chosen bubble current and moves the speaker to its row, tinting it white. An
    /// active opposite portrait is tinted gray and lowered 20 units, so when RightBottom speaks,
    /// the right sits at -176 and the left at -196. Text is written only after the 0.2 s colour
    /// tween, then the typewriter restarts at 30 characters per second.
    /// </summary>
    public void NPCSpeak(Position npcpos, string str, int index = 0)
    {
        curWords = wgtWords[index];
        // Fades in only when not already fully opaque, after half of npcShowDuration.
        if (curWords.alpha != 1)
        {
            Go.to(curWords, npcShowDuration, new GoTweenConfig().floatProp("alpha", 1f, false).setDelay(npcShowDuration / 2));
        }
        IsSpeaking = true;
        Transform speakNpc = null; GUIAnchor speakNpcAnchor = null;
        Transform grayNpc = null; GUIAnchor grayNpcAnchor = null;

        if (npcpos == Position.Left || npcpos == Position.LeftBottom)
        {
            speakNpc = trSpineNpcLeft;
            grayNpc = trSpineNpcRight;
        }
        else
        {
            speakNpc = trSpineNpcRight;
            grayNpc = trSpineNpcLeft;
        }
        speakNpcAnchor = speakNpc.GetComponent<GUIAnchor>();
        grayNpcAnchor = grayNpc.GetComponent<GUIAnchor>();

        float normalLocationY = npcpos == Position.LeftBottom || npcpos == Position.RightBottom ? NpcBottomY : NpcNormalY;
        // Keeps the current x and tweens only y, so an NPC mid-slide finishes its horizontal move
        // from the other tween.
        Go.to(speakNpcAnchor, npcSwitchDuration, new GoTweenConfig().vector2Prop("Position", new Vector2(speakNpcAnchor.Position.x, normalLocationY), false));
        if (grayNpc.gameObject.activeSelf)
        {
            Go.to(new SkeletonGoTweenHelper(grayNpc), npcSwitchDuration, new GoTweenConfig().colorProp("color", Color.gray, false));
            Go.to(grayNpcAnchor, npcSwitchDuration, new GoTweenConfig().vector2Prop("Position", new Vector2(grayNpcAnchor.Position.x, normalLocationY - 20f), false));
        }
        Go.to(new SkeletonGoTweenHelper(speakNpc), npcSwitchDuration, new GoTweenConfig().colorProp("color", Color.white))
            .setOnCompleteHandler((obj) =>
                {
                    curWords.GetComponentInChildren<UILabel>().text = str;
                    curWords.transform.FindChild("nextIcon").gameObject.SetActive(false);

                    typing = curWords.GetComponentInChildren<TypewriterEffect>();
                    if (typing != null)
                    {
                        typing.charsPerSecond = 30;
                        typing.ResetToBeginning();
                    }
                    IsSpeaking = false;
                });
    }

    /// <summary>
    /// Shows the next icon on the given bubble and makes it current.
    /// </summary>
    public void OnSpeakFinished(int index = 0)
    {
        curWords = wgtWords[index];
        curWords.transform.FindChild("nextIcon").gameObject.SetActive(true);
    }

    /// <summary>
    /// Resets NPCs, comics and the drag hand instantly and restores panel alpha; it leaves the
    /// arrow, spotlight and input checker as they are.
    /// </summary>
    public void HideAll()
    {
        ResetNPCMask();
        ResetComics();
        HideDragAnimation();
        GetComponent<UIPanel>().alpha = 1f;
    }

    /// <summary>
    /// pictureName is read only when showing. Index 0 fades in over 1 s or out over 0.5 s and posts
    /// ComicsPictureActionFinish either way. Other indices appear at once, or fade over 0.5 s and
    /// then deactivate, posting nothing.
    /// </summary>
    public void SetComicsPictureShow(int index, bool show, string pictureName = "")
    {
        float dstAlpha = 0;
        if (show)
        {
            dstAlpha = 1;
            comicsPictures[index].spriteName = pictureName;
            if (index == 0)
            {

                Go.to(comicsPictures[index], comicsShowDuration, new GoTweenConfig().floatProp("alpha", 1, false))
                    .setOnCompleteHandler((obj) =>
                    {
                        App.EventMgr.Post(EventId.ComicsPictureActionFinish, null);
                    });
            }
            else
            {
                comicsPictures[index].alpha = 1;
                comicsPictures[index].gameObject.SetActive(true);
            }
        }
        else
        {
            if (index == 0)
            {
                Go.to(comicsPictures[index], comicsHideDuration, new GoTweenConfig().floatProp("alpha", 0, false))
                    .setOnCompleteHandler((obj) =>
                    {
                        App.EventMgr.Post(EventId.ComicsPictureActionFinish, null);
                    });
            }else
            {
                Go.to(comicsPictures[index], comicsHideDuration, new GoTweenConfig().floatProp("alpha", 0, false))
     .setOnCompleteHandler((obj) =>
     {
         comicsPictures[index].gameObject.SetActive(false);
     });
            }
        }
    }

    /// <summary>
    /// True from NarrationSpeak until the fade-in ends and typing starts, 0.5 s delay plus 0.2 s
    /// later.
    /// </summary>
    public bool IsNarrationSpeaking = false;
    public TypewriterEffect narrationTyping;
    public void NarrationSpeak(string str)
    {
        // The label is emptied first so the previous text is not seen while the bubble fades in.
        narrationWords.GetComponentInChildren<UILabel>().text = string.Empty;
        Go.to(narrationWords, narrationShowDuration, new GoTweenConfig().floatProp("alpha", 1, false).setDelay(0.5f))
            .setOnCompleteHandler((obj) =>
            {
                narrationWords.GetComponentInChildren<UILabel>().text = str;
                
                // narrationTyping is assigned only in ResetComics; without it the text appears
                // whole with no typing sound.
                if (narrationTyping != null)
                {
                    narrationTyping.charsPerSecond = 30;
                    narrationTyping.ResetToBeginning();
                    // The looping typewriter sound is stopped by the onFinished handler that
                    // ResetComics registers.
                    App.SoundMgr.Play("se_fte_typewriter", true, true);
                }
                IsNarrationSpeaking = false;
            });
        IsNarrationSpeaking = true;
    }
    /// <summary>
    /// Fades the narration out; the label text is left in place.
    /// </summary>
    public void HideNarrationSpeak()
    {
        Go.to(narrationWords, narrationHideDuration, new GoTweenConfig().floatProp("alpha", 0, false));
    }

    /// <summary>
    /// Hides the comic mask, narration and panels instantly and registers the handler that stops
    /// the typewriter sound. Panel 0 stays active at alpha 0 because its show only tweens alpha;
    /// other panels are deactivated because their show activates them.
    /// </summary>
    public void ResetComics()
    {
        sprComicsMask.alpha = 0f;
        narrationWords.alpha = 0f;
        narrationTyping = narrationWords.GetComponentInChildren<TypewriterEffect>();
        narrationTyping.onFinished.Add(new EventDelegate(() =>
        {
            if (App.SoundMgr != null)
            {
                App.SoundMgr.Stop("se_fte_typewriter");
            }
        }));
        for (int i = 0; i < comicsPictures.Count; i++)
        {
            if (i == 0)
            {
                comicsPictures[i].alpha = 0;
            }else
                comicsPictures[i].gameObject.SetActive(false);
        }
    }
    /// <summary>
    /// The checker rejects every object, so no UI responds until another gating call replaces it.
    /// </summary>
    public void BlockAll()
    {
        UICamera.hdlGenericResponseChecker = delegate (GameObject go)
        {
            return false;
        };
    }

    /// <summary>
    /// Showing the collider also makes it the only object that responds; hiding it clears the
    /// checker.
    /// </summary>
    public void SetMask(bool show)
    {
        fteCollider.SetActive(show);
        if (show)
        {
            UICamera.hdlGenericResponseChecker = delegate (GameObject go)
            {
                return go == fteCollider;
            };
        }
        else
        {
            UICamera.hdlGenericResponseChecker = null;
        }
    }
    /// <summary>
    /// Matches by GameObject name, so any object sharing a listed name passes; the list is captured
    /// by reference, so later edits to it change the gating.
    /// </summary>
    public void SetResponsbleUIName(List<string> names)
    {
        UICamera.hdlGenericResponseChecker = delegate (GameObject go)
        {
            return names.Contains(go.name);
        };
    }

    public void SetResponsbleUIName(string name)
    {
        UICamera.hdlGenericResponseChecker = delegate (GameObject go)
        {
            return go.name == name;
        };
    }

    /// <summary>
    /// Nulls the checker, as SetMask(false) and the forceNoTrigger setter also do.
    /// </summary>
    public void ClearUIResponsbleCheck()
    {
        UICamera.hdlGenericResponseChecker = null;
    }
    /// <summary>
    /// Snaps to transparent then fades in; HideMask fades from the current alpha. Neither posts an
    /// event.
    /// </summary>
    public void ShowMask(float maskDuration)
    {
        sprMask.alpha = 0f;
        Go.to(sprMask, maskDuration, new GoTweenConfig().floatProp("alpha", 1));
    }

    public void HideMask(float maskDuration)
    {
        Go.to(sprMask, maskDuration, new GoTweenConfig().floatProp("alpha", 0f));
    }

    /// <summary>
    /// Fades in from the current alpha, while HideComicsMask snaps to opaque first; both post
    /// ComicsPictureActionFinish when done.
    /// </summary>
    public void ShowComicsMask(float maskDuration = comicsMaskTweenDuration)
    {
        Go.to(sprComicsMask, maskDuration, new GoTweenConfig().floatProp("alpha", 1))
            .setOnCompleteHandler((obj) =>
            {
                App.EventMgr.Post(EventId.ComicsPictureActionFinish, null);
            });
    }

    public void HideComicsMask(float maskDuration = comicsMaskTweenDuration)
    {
        sprComicsMask.alpha = 1f;
        Go.to(sprComicsMask, maskDuration, new GoTweenConfig().floatProp("alpha", 0f))
            .setOnCompleteHandler((obj) =>
            {
                App.EventMgr.Post(EventId.ComicsPictureActionFinish, null);
            });
    }

    /// <summary>
    /// Inserts or replaces; storing null makes GetTrigger return null, the same as for a missing
    /// name.
    /// </summary>
    public void AddTrigger(string triggerName, FTETrigger trigger)
    {
        if (!_triggers.ContainsKey(triggerName))
        {
            _triggers.Add(triggerName, trigger);
        }
        else
        {
            _triggers[triggerName] = trigger;
        }
    }

    public FTETrigger GetTrigger(string triggerName)
    {
        if (_triggers.ContainsKey(triggerName))
        {
            return _triggers[triggerName];
        }
        else
        {
            return null;
        }
    }

    /// <summary>
    /// Reuses or adds an FTETrigger on go, copies the settings and registers it with the live
    /// instance, doing nothing if none exists. The default efFlowIndex 0 shows no flow effect,
    /// since SetButtonFlow compares slots with effectIndex - 1, which is -1.
    /// </summary>
    public static void AddTrigger(string triggerName, GameObject go, int efFlowIndex = 0, Vector3 ef_offset = new Vector3(), Vector3 arrow_offset = new Vector3())
    {
        FTEMask inst = SingleInstanceComponent<FTEMask>.Get();
        if (inst)
        {
            FTETrigger trigger = go.GetOrAddComponent<FTETrigger>();
            trigger.triggerName = triggerName;
            trigger.effectIndex = efFlowIndex;
            trigger.ef_offset = ef_offset;
            trigger.arrow_offset = arrow_offset;
            inst.AddTrigger(triggerName, trigger);
        }
    }

    /// <summary>
    /// Once set, SetArrowPosition returns early and the arrow stays frozen. It is cleared by
    /// HideArrow, by focusing a different trigger, or by focusing null.
    /// </summary>
    private bool mStopResetPos = false;
    private float dontMoveLast = 0f;
    private void SetArrowPosition(Vector3 localPos, bool flip)
    {
        if (mStopResetPos)
        {
            return;
        }

        this.texArrow.SetActive(true);

        // The arrow sits 40 units above the target, or 40 below when flipped, and the flip also
        // mirrors it vertically through a y scale of -1.
        localPos += new Vector3(0f, flip ? -40 : 40, 0);

        // Exact equality with the last frame's position: while it holds, frame times add up, and
        // past dontMoveConfirmTime (about 61 frames at 60 fps) the arrow freezes and shakes.
        if(this.texArrow.transform.localPosition == localPos)
        {
            this.dontMoveLast += Time.deltaTime;
            if(this.dontMoveLast > this.dontMoveConfirmTime)
            {
                this.mStopResetPos = true;
                this.dontMoveLast = 0f;

                this.texArrow.GetComponent<ShakingObj>().StartShaking();
            }
        }

        this.texArrow.transform.localPosition = localPos;
        this.texArrow.transform.localScale = new Vector3(1, flip ? -1 : 1, 1);
        // Each child widget is marked changed so NGUI redraws it at the new transform.
        UIWidget[] wgts = this.texArrow.GetComponentsInChildren<UIWidget>();
        if(wgts!=null && wgts.Length > 0)
        {
            foreach(var wgt in wgts)
            {
                if(wgt!=null)
                    wgt.MarkAsChanged();
            }
        }
    }

    /// <summary>
    /// Pixel position becomes 0..1 fractions, so (960, 540) on 1920x1080 gives centre (0.5, 0.5);
    /// radius replaces the value set in Awake.
    /// </summary>
    public void SetHollowPos(Vector2 scenePos, float radius = 0.15f)
    {
        texHollowMask.gameObject.SetActive(true);

        float percentU = scenePos.x / Screen.width;
        float percentV = scenePos.y / Screen.height;

        texHollowMask.gameObject.SetActive(true);
        texHollowMask.material.SetFloat("_CenterU", percentU);
        texHollowMask.material.SetFloat("_CenterV", percentV);
        texHollowMask.material.SetFloat("_RadiusPercent", radius);
    }

    public void HideHollow()
    {
        this.texHollowMask.gameObject.SetActive(false);
    }

    public void HideArrow()
    {
        this.texArrow.SetActive(false);
        this.mStopResetPos = false;
    }

    /// <summary>
    /// Flips when the target is in the top 30% of the screen, with y counted from the bottom; at
    /// 1080 high that means y &gt; 756.
    /// </summary>
    private bool ShouldArrowFlip(Vector2 screenPos)
    {
        return (screenPos.y > Screen.height * 0.7f);
    }
    
    /// <summary>
    /// Places the arrow at a raw screen point and starts shaking at once, whereas trigger focus
    /// shakes only after the target stays still.
    /// </summary>
    public void SetArrowScreenPosition(Vector2 screenPos)
    {
        Vector3 worldPos = App.GUIMgr.currentCamera.cachedCamera.ScreenToWorldPoint(screenPos);
        Vector3 localPos = this.transform.InverseTransformPoint(worldPos);
        this.SetArrowPosition(localPos, this.ShouldArrowFlip(screenPos));
        texArrow.GetComponent<ShakingObj>().StartShaking();
    }

    /// <summary>
    /// Converts a screen point through the current GUI camera into this object's local space.
    /// </summary>
    private Vector3 ScreenPosition2Local(Vector2 screenPos)
    {
        Vector3 worldPos = App.GUIMgr.currentCamera.cachedCamera.ScreenToWorldPoint(screenPos);
        Vector3 localPos = this.transform.InverseTransformPoint(worldPos);
        return localPos;
    }

    /// <summary>
    /// Shows at most one flow effect, the slot at effectIndex - 1 (effectIndex 2 shows slot 1),
    /// placed at the centre plus ef_offset; an index outside the array shows none.
    /// </summary>
    private void SetButtonFlow(FTETrigger trigger, Vector3 triggerLocalPos)
    {
        for (int i = 0; i < efButtonFlows.Length; i++)
        {
            GameObject go = efButtonFlows[i];
            if (trigger != null && i == trigger.effectIndex - 1)
            {
                go.SetActive(true);
                go.transform.localPosition = triggerLocalPos + trigger.ef_offset;
            }
            else
            {
                go.SetActive(false);
            }
        }
    }

    /// <summary>
    /// Converts the trigger's screen rect corners and takes their midpoint. The arrow goes to that
    /// point plus arrow_offset, with the flip judged from the screen-space centre. With null it
    /// hides the arrow and flows and unfreezes the arrow.
    /// </summary>
    private void SetFocusAnim(FTETrigger trigger)
    {
        if(trigger != null)
        {
            Rect rect = trigger.GetScreenRect();
            Vector3 mi = new Vector3(rect.x, rect.y);
            Vector3 ma = new Vector3(rect.xMax, rect.yMax);
            Vector3 mi_local = ScreenPosition2Local(mi);
            Vector3 ma_local = ScreenPosition2Local(ma);
            Vector3 localPos = (mi_local + ma_local) * 0.5f;

            int tmpHeightOffset = Mathf.RoundToInt(ma_local.y - mi_local.y) + 5;
            SetArrowPosition(localPos + trigger.arrow_offset, ShouldArrowFlip((mi + ma) * 0.5f));


            SetButtonFlow(trigger, (mi_local + ma_local) * 0.5f);

        }
        else
        {
            texArrow.SetActive(false);
            this.mStopResetPos = false;
            SetButtonFlow(null, Vector3.zero);
        }
    }

    private bool _forceNoTrigger = false;

    /// <summary>
    /// Setting either value clears the checker. While true, FocusTrigger returns early without
    /// changing _curTrigger, so Update keeps tracking the previous trigger.
    /// </summary>
    public bool forceNoTrigger
    {
        get
        {
            return _forceNoTrigger;
        }

        set
        {
            _forceNoTrigger = value;

            ClearUIResponsbleCheck();
        }
    }

    private FTETrigger _curTrigger = null;

    /// <summary>
    /// A different non-null trigger unfreezes the arrow and stops its shake; refocusing the same
    /// one keeps that state. With isBlock, only objects carrying an FTETrigger of this name
    /// respond, otherwise the checker is cleared. Passing null also stops Update tracking.
    /// </summary>
    public void FocusTrigger(FTETrigger trigger, bool isBlock = true)
    {
        if (this.forceNoTrigger)
        {
            return;
        }

        if (trigger != null && trigger != _curTrigger)
        {
            mStopResetPos = false;
            texArrow.GetComponent<ShakingObj>().EndShaking();
        }

        _curTrigger = trigger;

        SetFocusAnim(trigger);
        if (isBlock && trigger != null)
        {
            List<string> names = new List<string>();
            names.Add(trigger.triggerName);
            SetResponsbleUITrigger(names);
        }
        else
        {
            ClearUIResponsbleCheck();
        }
    }

    /// <summary>
    /// Re-aiming every frame lets the arrow and flow follow a moving trigger, and it is what
    /// advances the arrow's stillness timer.
    /// </summary>
    void Update()
    {
        if (_curTrigger != null)
        {
            SetFocusAnim(_curTrigger);
        }
    }

    /// <summary>
    /// Objects without an FTETrigger are rejected; matching is by triggerName, so several objects
    /// sharing a name all pass.
    /// </summary>
    public void SetResponsbleUITrigger(List<string> triggerNames)
    {
        UICamera.hdlGenericResponseChecker = delegate (GameObject go)
        {
            FTETrigger trigger = go.GetComponent<FTETrigger>();
            if (trigger != null)
            {
                return triggerNames.Contains(trigger.triggerName);
            }
            else
            {
                return false;
            }
        };
    }

    /// <summary>
    /// The trigger rects are read once, so the hand follows neither trigger if it moves later; it
    /// loops from the source centre to the destination centre every 2 s, with iterations -1
    /// repeating until HideDragAnimation kills the tween.
    /// </summary>
    public void SetDragAnimation(FTETrigger src, FTETrigger dst)
    {
        Rect rectSrc = src.GetScreenRect();
        Rect rectDst = dst.GetScreenRect();

        // 公式计算开始末尾坐标 = 区域中点
        Vector2 from = rectSrc.center;
        Vector2 to = rectDst.center;

        Vector3 arrow_from_local = ScreenPosition2Local(from);
        Vector3 arrow_to_local = ScreenPosition2Local(to);

        texDragHand.gameObject.SetActive(true);

        texDragHand.localPosition = arrow_from_local;
        Go.to(texDragHand, 2f, new GoTweenConfig().localPosition(arrow_to_local).setIterations(-1));
    }

    public void HideDragAnimation()
    {
        Go.killAllTweensWithTarget(texDragHand);
        texDragHand.gameObject.SetActive(false);
    }

    /// <summary>
    /// Posts the last touch position with FTEClick and clears IsSpeaking even if NPCSpeak's colour
    /// tween is still running.
    /// </summary>
    public void OnFTEClick()
    {
        if (App.SoundMgr != null)
        {
            App.SoundMgr.Play("se_city_button");
        }
        App.EventMgr.Post(EventId.FTEClick, UICamera.lastTouchPosition);
        if (IsSpeaking)
        {
            IsSpeaking = false;
        }
    }

    /// <summary>
    /// Exposes a Spine skeleton's colour as alpha and color properties for GoKit's floatProp and
    /// colorProp. It binds only when exactly one SkeletonAnimation is found, first on the root and
    /// then among its children including inactive ones. With none or several, the values go to
    /// stubColor, so tweens run with no visible effect.
    /// </summary>
    class SkeletonGoTweenHelper
    {
        public SkeletonAnimation skeletonAnimation;
        public Transform spineRoot;
        public SkeletonGoTweenHelper(Transform root)
        {
            Utils.AssertNotNull(root);
            this.spineRoot = root;
            SkeletonAnimation[] comps = root.GetComponents<SkeletonAnimation>();
            if(comps.Length <= 0)
            {
                comps = root.GetComponentsInChildren<SkeletonAnimation>(true);
            }
            if (comps.Length == 1)
            {
                this.skeletonAnimation = comps[0];
            }
        }
        private bool IsValid
        {
            get {return null != this.skeletonAnimation;}
        }
        private Color stubColor = Color.white;
        public float alpha 
        {
            get { return this.IsValid ? this.skeletonAnimation.skeleton.A : stubColor.a; }
            set 
            {
                if (this.IsValid)
                {
                    this.skeletonAnimation.skeleton.A = value;
                }
                else
                {
                    stubColor.a = value;
                }
            }
        }

        public Color color
        {
            get
            {
                if (this.IsValid)
                {
                    var skeleton = this.skeletonAnimation.skeleton;
                    return new Color(skeleton.R, skeleton.G , skeleton.B, skeleton.A);
                }
                return stubColor;
            }

            set
            {
                if (this.IsValid)
                {
                    var skeleton = this.skeletonAnimation.skeleton;
                    skeleton.A = value.a;
                    skeleton.R = value.r;
                    skeleton.G = value.g;
                    skeleton.B = value.b;
                }
                else
                {
                    this.stubColor = value;
                }
            }
        }
    }
}
