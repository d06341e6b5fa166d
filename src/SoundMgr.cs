/*
 * Plays sound clips as AudioSource components added to this object and tracks each one in a list
 * of Sound entries holding its name, source and external key. The play methods go through PlayCor,
 * which loads the clip, may skip duplicates or stop background tracks, and then appends the entry.
 * Update later destroys sources that have stopped playing and drops entries whose source has
 * become null. Names starting with bgm_ or ending with _ambient count as background for the stop
 * and volume calls. A random list coroutine plays a random name after each wait, and the pause
 * flag freezes both playback and cleanup.
 */
using System.Collections;
using System.Collections.Generic;

public class SoundMgr : UnityEngine.MonoBehaviour {
	bool _randomPlaying = false;
	bool _randomStoping = false;
	bool _pause = false;
	private int _maxRandomInterval = 15;
	private int _minRandomInterval = 8;
	private List<string> _randomList = new List<string>();
	List<SoundMgr.Sound> _sounds = new List<SoundMgr.Sound>();
	string mCurVoiceName = string.Empty;

	void Start() {
		this.gameObject.AddComponent<UnityEngine.AudioListener>();
	}

	void Update() {
		// While paused, paused sources report not playing, so skipping the sweep keeps them from
		// being destroyed as finished.
		if (_pause) {
			return;
		}
		int count = _sounds.Count;
		for (int i = 0; i < count; i++) {
			SoundMgr.Sound sound = _sounds[i];
			if (sound.audioSource != null && !sound.audioSource.isPlaying) {
				DestroyAudioSource(sound);
			}
		}
		// DestroyAudioSource leaves the entry in the list; this line removes it once its destroyed
		// source compares equal to null.
		_sounds.RemoveAll(obj => { return obj.audioSource == null; });
	}

	void DestroyAudioSource(SoundMgr.Sound sound) {
		// Clearing the voice name when its source goes, including when Update finds it finished,
		// lets PlayVoice and StopVoice see no current voice.
		if (sound.name == mCurVoiceName) {
			mCurVoiceName = string.Empty;
		}
		Go.killAllTweensWithTarget(sound.audioSource);
		NGUITools.Destroy(sound.audioSource);

		App.ResMgr.Unload(sound.name, typeof(UnityEngine.AudioClip));
	}

	public void PlayRandomList(List<string> soundNames) {
		App.TaskMgr.Exec(PlayRandomListCo(soundNames));
	}

	public IEnumerator PlayRandomListCo(List<string> soundNames) {
		// Any running random list is stopped and its names cleared before the new names are added.
		yield return StopRandomListCo();
		_randomList.AddRange(soundNames);

		_randomPlaying = true;
		System.Random rand = new System.Random();
		ulong lastPlayTime = 0;
		int nextInterval = 0;
		// The stop flag is checked only here, so a round already waiting finishes its wait and
		// plays one more sound before the loop ends and clears _randomPlaying.
		while (!_randomStoping) {
			lastPlayTime = App.ProxyMgr.ApplicationProxy.CurrentServerTime;
			// With the defaults 8 and 15, the interval is 8 plus a truncated value below 7, so 8
			// to 14 units of server time.
			nextInterval = _minRandomInterval
				+ (int)(rand.NextDouble() * (_maxRandomInterval - _minRandomInterval));
			while(App.ProxyMgr.ApplicationProxy.CurrentServerTime < (ulong)(lastPlayTime + (ulong)nextInterval)) {
				yield return null;
			}

			string soundName = _randomList[rand.Next(_randomList.Count)];
			Play(soundName, -1);
		}
		_randomPlaying = false;
	}
	public IEnumerator StopRandomListCo() {
		_randomStoping = true;
		// Waits for the playing loop to notice the flag; if no list is running, this returns at
		// once.
		while (_randomPlaying) {
			yield return null;
		}
		_randomStoping = false;
		_randomList.Clear();
	}

	public void Play(string soundName, bool loop,bool singleInstance,int externalKey = 0,float delay = -1) {
		if (!App.GameSettingMgr.SoundEffectOpened) {
			return;
		}
		// The settings volume is a percentage, so 80 becomes 0.8.
		float volume = App.GameSettingMgr.SoundEffectVolume / 100f;
		if (delay <= 0) {
			App.TaskMgr.Exec(PlayCor(soundName, loop, singleInstance, volume, externalKey));
		} else {
			App.TaskMgr.Exec(new DelayTask(PlayCor(soundName, loop, singleInstance, volume, externalKey), delay));
		}
	}

	public void Play(string soundName, float delay = -1,int externalKey = 0) {
		Play(soundName, false,false, externalKey, delay);
	}

	IEnumerator PlayCor(string soundName, bool loop, bool singleInstance, float volume, int externalKey) {
		// A single-instance request is dropped while an entry of the same name still has a live
		// source.
		if (singleInstance) {
			foreach (var sound in _sounds) {
				if (sound.name == soundName) {
					if (sound.audioSource != null) {
						yield break;
					}
				}
			}
		}

		UnityEngine.AudioClip clip = null;
		App.ResMgr.Load<UnityEngine.AudioClip>(soundName, obj => clip = obj, error => { });
		// The clip is read right after Load returns, so the sound plays only if the load callback
		// has already set it; otherwise nothing is added.
		if (clip != null) {
			//判断是否是背景音乐  如果是背景音乐 那么 停止其他的背景音乐
			if (soundName.StartsWith("bgm_")) {
				StopAllBgm();
			}
			
			UnityEngine.AudioSource audioSouce = this.gameObject.AddComponent<UnityEngine.AudioSource>();
			audioSouce.clip = clip;
			audioSouce.loop = loop;
			audioSouce.Play();
			audioSouce.volume = volume;
			SoundMgr.Sound s = new SoundMgr.Sound();
			s.audioSource = audioSouce;
			s.name = soundName;
			s.externalKey = externalKey;
			_sounds.Add(s);

			// A sound started while paused is paused immediately, so CancelPause resumes it with
			// the rest.
			if (_pause) {
				audioSouce.Pause();
			}
		}
	}

	public void FadeOut(string soundName) {
		FloatPropertyUpdateAnimation anim = null;
		foreach (var sound in _sounds) {
			if (null == sound.audioSource) continue;

			if (sound.name == soundName) {
				anim = new FloatPropertyUpdateAnimation(sound.audioSource, 1f, 0, "volume", 2f);
				// Stopping by name on completion removes every sound with that name, not only the
				// faded one.
				anim.completeHandler = () => { Stop(soundName); };
				break;
			}
		}
		if (anim != null) {
			App.TaskMgr.Exec(anim.DoAnimation());
		}
	}

	public void Stop(string soundName) {
		foreach (var sound in _sounds) {
			if (null == sound.audioSource) continue;

			if (sound.name == soundName) {
				DestroyAudioSource(sound);
			}
		}
	}

	public void Stop(string soundName, int externKey) {
		for (int i = 0; i < _sounds.Count; i++) {
			SoundMgr.Sound item = _sounds[i];
			if (null == item.audioSource) continue;

			// Only entries matching both the external key and the name are destroyed, so sounds of
			// the same name under other keys keep playing.
			if (item.externalKey != externKey)
				continue;

			if (soundName != item.name)
				continue;

			DestroyAudioSource(item);
		}
	}

	public void GetAllSoundsByName(string soundName, List<SoundMgr.Sound> list) {
		// The caller must pass an empty list.
		Utils.Assert(0 == list.Count);
		foreach (var sound in _sounds) {
			if (null == sound.audioSource) continue;

			if (sound.name == soundName) {
				list.Add(sound);
			}
		}
	}

	public string CurrentBgm() {
		foreach (var sound in _sounds) {
			if (sound.name.StartsWith("bgm_")) {
				return sound.name;
			}
		}
		return null;
	}

	public bool IsSoundPlaying(string sound_name) {
		int count = _sounds.Count;
		for (int i = 0; i < count; i++) {
			SoundMgr.Sound sound = _sounds[i];
			if (sound.name == sound_name && sound.audioSource != null) {
				return true;
			}
		}
		return false;
	}

	public void StopAllSoundEffect() {
		foreach (var sound in _sounds) {
			if (!sound.name.StartsWith("bgm_") &&
				!sound.name.EndsWith("_ambient")) {
				DestroyAudioSource(sound);
			}
		}
	}

	public void StopAllBgm() {
		foreach (var sound in _sounds) {
			if (sound.name.StartsWith("bgm_") ||
				sound.name.EndsWith("_ambient")) {
				DestroyAudioSource(sound);
			}
		}
	}

	public void UpdateAllBgm(float vol) {
		foreach (var sound in _sounds) {
			if (sound.name.StartsWith("bgm_") ||
				sound.name.EndsWith("_ambient")) {
				sound.audioSource.volume = vol;
			}
		}
	}

	public void PlayBgm(string bgm) {
		if (App.GameSettingMgr.BgmOpened) {
			// Background tracks loop and are single instance, so asking for the track already
			// playing keeps it and does not stop other background sounds.
			App.TaskMgr.Exec(PlayCor(bgm, true, true, App.GameSettingMgr.BgmVolume / 100f, 0));
		}
	}

	public void PlayCityBgmAndRandomList() {
		PlayBgm("bgm_city");
	}

	public void PlayMapBgmAndRandomList() {
		PlayBgm("bgm_map");
	}

	public void PlayBattleBgm() {
		PlayBgm("bgm_battle");
	}

	public void PlayFteBgm() {
		PlayBgm("bgm_fte");
	}

	public void StopAllBgmAndRandomList() {
		App.SoundMgr.StopAllBgm();
		App.TaskMgr.Exec(StopRandomListCo());
	}

	public void PlayVoice(string voiceName) {
		if (string.IsNullOrEmpty(voiceName)) {
			return;
		}
		// Stopping the previous voice by name stops every sound sharing that name.
		if (!string.IsNullOrEmpty(mCurVoiceName)) {
			Stop(mCurVoiceName);
		}
		mCurVoiceName = voiceName;
		Play(voiceName, -1);
	}

	public void StopVoice() {
		if (!string.IsNullOrEmpty(mCurVoiceName)) {
			Stop(mCurVoiceName);
		}
	}

	public void Pause() {
		_pause = true;
		int count = _sounds.Count;
		
		for (int i = 0; i < count; i++)
		{
			SoundMgr.Sound sound =_sounds[i];
			if (sound.audioSource != null && sound.audioSource.isPlaying)
			{
				sound.audioSource.Pause();
			}
		}
	}

	public void CancelPause() {
		if (_pause) {
			for (int i = 0; i < _sounds.Count; i++) {
				SoundMgr.Sound sound = _sounds[i];
				if (sound != null && sound.audioSource != null) {
					sound.audioSource.UnPause();
				}
			}
			_pause = false;
		}
	}

	List<Sound> pauseSounds = new List<Sound>();

	/// <summary>
	/// 声音对象
	/// </summary>
	public class Sound {
		public string name;
		public UnityEngine.AudioSource audioSource;
		public int externalKey = 0;//用于外部区分相同的音源，默认0 
	}
}
