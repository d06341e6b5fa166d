/*
 * Holds the player's audio and graphics-detail settings, applying each change at once to the sound
 * manager or the live city views, and stores them as PlayerPrefs integers. SaveToPref writes the
 * backing fields, and LoadFromPref reads them straight back into those fields without running the
 * setters, so loading by itself neither restarts music nor refreshes detail levels. The class also
 * loads a JSON resource of official link fields on first access. It keeps a cached set of source
 * locales that are auto-translated, which lasts until Clear is called. Nested classes carry the
 * data for settings-panel rows and account rows.
 */
using UnityEngine;
using System.Collections.Generic;
using System;
using GDSKit;
using Newtonsoft.Json;

public class GameSettingMgr
{
    /// <summary>
    /// These strings are the PlayerPrefs key names, so renaming one makes previously saved values
    /// unreadable and the default from LoadFromPref applies instead.
    /// </summary>
    public const string KEY_BGM_VOLUME_OPENED = "BgmVolumeOpened";
    public const string KEY_SOUND_EFFECT_OPENED = "SoundEffectOpened";
    public const string KEY_BGM_VOLUME = "BgmVolume";
    public const string KEY_SOUND_EFFECT_VOLUME = "SoundEffectVolume";

    public const string KEY_BATTLE_DETAIL_LEVEL = "BattleDetailLevel";
    public const string KEY_SCENE_DETAIL_LEVEL = "SceneDetailLevel";

    /// <summary>
    /// The defaults declared on these fields apply only until LoadFromPref runs, and LoadFromPref
    /// uses its own fallbacks, which differ for the volumes (50 there, 45 here).
    /// </summary>
    private bool _bgmOpened = true;
    public bool BgmOpened
    {
        get
        {
            return _bgmOpened;
        }
        set
        {
            // There is no equality check, so setting true while already true still restarts the
            // chosen music. If no city, map or battle scene is active, the value is stored but
            // nothing plays.
            _bgmOpened = value;

            if (_bgmOpened)
            {
                if (App.SceneMgr.IsInCityScene)
                {
                    // Inside the city scene, battle music takes priority while the player's own
                    // city is in a battle; otherwise the city music and its random list play.
                    if (App.ProxyMgr.BattleProxy.IsSelfCityInBattle())
                    {
                        App.SoundMgr.PlayBattleBgm();
                    }
                    else
                    {
                        App.SoundMgr.PlayCityBgmAndRandomList();
                    }
                }
                else if (App.SceneMgr.IsInMapScene)
                {
                    App.SoundMgr.PlayMapBgmAndRandomList();
                }
                else if (App.SceneMgr.IsInBattleScene)
                {
                    App.SoundMgr.PlayBattleBgm();
                }
            }
            else
            {
                App.SoundMgr.StopAllBgmAndRandomList();
            }
        }
    }

    private bool _soundEffectOpened = true;
    public bool SoundEffectOpened
    {
        get
        {
            return _soundEffectOpened;
        }
        set
        {
            _soundEffectOpened = value;
            // Only switching off has an immediate effect; switching on just lets later effects
            // play.
            if (!_soundEffectOpened)
            {
                App.SoundMgr.StopAllSoundEffect();
            }
        }
    }

    private int _bgmVolume = 45;
    public int BgmVolume
    {
        get
        {
            return _bgmVolume;
        }
        set
        {
            // The value is treated as a percentage, so 45 becomes 0.45 for the sound manager. No
            // range is enforced, so 150 would pass 1.5.
            _bgmVolume = value;
            App.SoundMgr.UpdateAllBgm(_bgmVolume / 100f);
        }
    }

    private int _soundEffectVolume = 45;
    public int SoundEffectVolume
    {
        get
        {
            return _soundEffectVolume;
        }
        set
        {
            // Unlike BgmVolume, this setter does not notify the sound manager, so already playing
            // effects keep their volume.
            _soundEffectVolume = value;
        }
    }

    public int RecommendedBattleDetailLevel
    {
        get
        {
            // Fixed at 3, whereas the scene recommendation comes from the device capability.
            return 3;
        }
    }

    private int _battleDetailLevel = 3;
    public int BattleDetailLevel
    {
        get
        {
            return _battleDetailLevel;
        }
        set
        {
            _battleDetailLevel = value;

        }
    }

    public int RecommendedSceneDetailLevel
    {
        get
        {
            return DeviceCapability.GetDeviceCapability();
        }
    }

    private int _sceneDetailLevel = 1;
    public int SceneDetailLevel
    {
        get
        {
            return _sceneDetailLevel;
        }
        set
        {
            _sceneDetailLevel = value;

            // Only the views that exist right now are refreshed; views created later presumably
            // read the stored level themselves.
            if (CityView.Current != null)
            {
                CityView.Current.UpdateDetailLevel();
            }

            if (CityDecorationMgr.Current != null)
            {
                CityDecorationMgr.Current.UpdateDetialLevel();
            }
        }
    }

    public void SaveToPref()
    {
        // Booleans are stored as 1 or 0, matching the == 1 test in LoadFromPref.
        PlayerPrefs.SetInt(KEY_BGM_VOLUME_OPENED, _bgmOpened ? 1 : 0);
        PlayerPrefs.SetInt(KEY_SOUND_EFFECT_OPENED, _soundEffectOpened ? 1 : 0);
        PlayerPrefs.SetInt(KEY_BGM_VOLUME, _bgmVolume);
        PlayerPrefs.SetInt(KEY_SOUND_EFFECT_VOLUME, _soundEffectVolume);
        PlayerPrefs.SetInt(KEY_BATTLE_DETAIL_LEVEL, _battleDetailLevel);
        PlayerPrefs.SetInt(KEY_SCENE_DETAIL_LEVEL, _sceneDetailLevel);
    }

    public void LoadFromPref()
    {
        // Only exactly 1 reads as true, and a missing key falls back to 1, so a fresh install
        // starts with both audio switches on.
        _bgmOpened = PlayerPrefs.GetInt(KEY_BGM_VOLUME_OPENED, 1) == 1;
        _soundEffectOpened = PlayerPrefs.GetInt(KEY_SOUND_EFFECT_OPENED, 1) == 1;
        _bgmVolume = PlayerPrefs.GetInt(KEY_BGM_VOLUME, 50);
        _soundEffectVolume = PlayerPrefs.GetInt(KEY_SOUND_EFFECT_VOLUME, 50);

        // One capability value serves as the fallback for both detail levels; for example, if it
        // returns 2, a first run gets battle and scene level 2, not the field defaults of 3 and 1.
        int rd = DeviceCapability.GetDeviceCapability();
        _battleDetailLevel = PlayerPrefs.GetInt(KEY_BATTLE_DETAIL_LEVEL, rd);
        _sceneDetailLevel = PlayerPrefs.GetInt(KEY_SCENE_DETAIL_LEVEL, rd);
    }

    private OfficalInfo _officalInfo;
    public OfficalInfo officalInfo
    {
        get
        {
            // Loaded once on first access and cached for the lifetime of this instance.
            if (_officalInfo == null)
            {
                LoadOfficalInfo();
            }
            return _officalInfo;
        }

    }

    /// <summary>
    /// Loads the offical info.
    /// </summary>
    private void LoadOfficalInfo()
    {
        TextAsset text = App.ResMgr.LoadSync<TextAsset>("OfficalInfo");
        // Newtonsoft maps JSON keys onto the public fields of OfficalInfo by name.
        _officalInfo = JsonConvert.DeserializeObject<OfficalInfo>(text.text);
    }

    public class OfficalInfo
    {
        public string website;
        public string facebook;
        public string twitter;
        public string forum;
    }

    /// <summary>
    /// A class that contains all the necessary information for option item in the game settin panel
    /// </summary>
    public class GameSettingInfo
    {
        public Boolean needRefresh = true;
        public bool isRadio = false;
        public int group;
        public string name;
        public string desc;
        public Boolean isChecked = false;

	    public float orgPbVal = 0f;
        public bool isRecommended;
        
        /// <summary>
        /// Callbacks the settings panel invokes when a slider value changes, a row is selected, or
        /// its description text is needed.
        /// </summary>
        public Action<float> valueSetHandler;
        public Action<bool> selectHandler;
        public Func<string> getDescHandler;

        public proto_structs.Locale localeInfo;
    }

    public class AccountInfo
    {
        public string desc;
        public string btnDesc;
        public Action onClickHandler;
    }

    /// <summary>
    /// A null value means not built yet; IsAutoTranslate builds it lazily and Clear resets it.
    /// </summary>
    private HashSet<int> autoTranslateLocales;

    public bool IsAutoTranslate(proto_structs.Locale srcLocale)
    {
        if (autoTranslateLocales == null)
        {
            autoTranslateLocales = new HashSet<int>();

            // The predicate accepts every row, so all language_settings entries are considered.
            var localeList = language_settings.Find(g =>
            {
                return true;
            });

            foreach (var l in localeList)
            {
                // The app's own locale is skipped, so it is reported as not auto-translated unless
                // SetAutoTranslate later adds it.
                if (l.lang_id == (int)App.ProxyMgr.ApplicationProxy.ApplicationLocale)
                {
                    continue;
                }

                string srcLocaleStr = ((proto_structs.Locale)l.lang_id).ToString();

                // Only whether the key exists matters, not its value. For example, with the app in
                // English and rows for English, French and German, a stored German key leaves the
                // set as {French}.
                if (!PlayerPrefs.HasKey(string.Format("disable_translation_from_{0}", srcLocaleStr)))
                {
                    Debug.LogWarning(srcLocaleStr);
                    autoTranslateLocales.Add(l.lang_id);
                }
            }
        }

        return autoTranslateLocales.Contains((int)srcLocale);
    }

    public void SetAutoTranslate(proto_structs.Locale srcLocale, bool value)
    {
        // This call also guarantees the set has been built, so the Add and Remove calls below
        // never see null.
        var currentValue = IsAutoTranslate(srcLocale);

        // Returning early avoids needless PlayerPrefs writes when nothing changes.
        if (value == currentValue)
        {
            return;
        }

        if (value)
        {
            autoTranslateLocales.Add((int)srcLocale);
            // Enabling deletes the marker key, and PlayerPrefs.Save flushes the change to disk
            // immediately, unlike SaveToPref.
            PlayerPrefs.DeleteKey(string.Format("disable_translation_from_{0}", srcLocale.ToString()));
            PlayerPrefs.Save();
        }
        else
        {
            autoTranslateLocales.Remove((int)srcLocale);
            PlayerPrefs.SetInt(string.Format("disable_translation_from_{0}", srcLocale.ToString()), 1);
            PlayerPrefs.Save();
        }
    }

    public void Clear()
    {
        // The next IsAutoTranslate call rebuilds the set from PlayerPrefs against the current
        // application locale.
        autoTranslateLocales = null;
    }
}
