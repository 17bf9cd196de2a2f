/*
 * Wraps one AudioSource as a playback channel driven by a small mode machine. Play starts an intro
 * prop, and each Update checks whether it ended, so that the optional loop prop can take over or
 * the channel can return to Idle. FadeIn and FadeOut switch the mode so that Update scales the
 * volume over real time, then fire their complete callbacks. The source's volume is the channel
 * volume multiplied by the playing prop's volume.
 */
using UnityEngine;
using System;

internal class USoundChannel {
	enum USoundChannelMode
	{
		Idle,
		Playing,
		Paused,
		FadingOut,
		FadingIn,
	};

	USoundChannelMode mode = USoundChannelMode.Idle;
    /// <summary>
    /// Mode to restore on Resume, so a fade interrupted by Pause carries on as a fade.
    /// </summary>
    USoundChannelMode modePrevPause;

	UDataSoundProp intro;

	Action introFinishedCallback;

	bool introPlayed;


	UDataSoundProp loop;

	Action fadeCompleteCallback;

	float fadeInitialTime;
	float fadeDuration;

	float volume = 1.0f;

	AudioSource audio;
	Transform audioTransform;

    UDataSoundProp playingSoundProp;

    Transform transformToFollow;

	internal float Volume {
		get {
			return volume;
		}
		set {
			volume = value;
			// In fade modes the update loop owns audio.volume, so a new value only takes effect
			// through the next lerp step.
			if(mode == USoundChannelMode.Playing || mode == USoundChannelMode.Paused)
				audio.volume = volume * playingSoundProp.volume;
        }
	}

	internal bool IsPlaying {
		get {
			return mode == USoundChannelMode.Playing;
		}
	}

	internal bool Available {
		get {
			return mode == USoundChannelMode.Idle;
		}
	}

	internal bool CanBeReused {
		get {
			// Another sound may take this channel only when it plays a non-looping prop and has no
			// intro or fade callback waiting to fire.
			return playingSoundProp == null || (!playingSoundProp.loop && introFinishedCallback == null && fadeCompleteCallback == null);
		}
	}

	internal UDataSoundProp PlayingSoundProp {
		get {
			return playingSoundProp;
		}
	}

	internal USoundChannel( AudioSource audio)
	{
		this.audio = audio;

		this.audio.rolloffMode = AudioRolloffMode.Linear;     // 3D sound rolloff mode

		audioTransform = audio.transform;

		this.audio.playOnAwake = false;
		// The source stays disabled until PlaySoundInternal enables it.
		this.audio.enabled = false;
	}

	internal void Play( UDataSoundProp intro, UDataSoundProp loop, float introOffset, Action introFinishedCallback, Vector3 position, Transform transformToFollow)
	{
		// Calling GetAudioClip here also triggers the load, so a clip that cannot be found makes
		// Play return without changing any state.
		if(intro == null || intro.GetAudioClip() == null)
			return;

		if(!audio)
			return;

		this.loop = loop;

		this.transformToFollow = transformToFollow;

		// A followed transform or a nonzero position gives a full 3D sound; Vector3.zero with no
		// transform is read as no position and plays in 2D.
		if(transformToFollow) 
		{
			audioTransform.position = transformToFollow.position;
			audio.spatialBlend = 1;
		} 
		else if (position != Vector3.zero) 
		{
			audioTransform.position = position;
			audio.spatialBlend = 1;
		} 
		else 
		{
			audio.spatialBlend = 0;
			audioTransform.position = Vector3.zero;
		}

		this.intro = intro;


		this.introFinishedCallback = introFinishedCallback;

		introPlayed = false;

		PlaySoundInternal(intro, introOffset);

		mode = USoundChannelMode.Playing;
	}


	internal void Stop()
	{
		if(!audio)
			return;


		audio.Stop();
		audio.enabled = false;
		audio.clip = null;

		intro = null;
		loop = null;
        transformToFollow = null;
        playingSoundProp = null;
		introFinishedCallback = null;
		fadeCompleteCallback = null;

		mode = USoundChannelMode.Idle;
	}

	internal void Pause()
	{
		if(!audio)
			return;

		if(mode == USoundChannelMode.Paused || mode == USoundChannelMode.Idle)
			return;

        modePrevPause = mode;

		audio.Pause();
		mode = USoundChannelMode.Paused;
	}

	internal void Resume()
	{
		if(!(mode == USoundChannelMode.Paused))
			return;

        mode = modePrevPause;

		audio.Play();
	}

	internal void FadeOut( float time)
	{
		FadeOut(time, null);
	}

	internal void FadeOut( float time, Action completeCallback)
	{
		if(mode == USoundChannelMode.Idle)
			return;

		if(!audio)
			return;

		audio.volume = volume * playingSoundProp.volume;		// override difference between 2D and 3D sounds volume

		fadeDuration = time;
		fadeInitialTime = Time.realtimeSinceStartup;

		fadeCompleteCallback = completeCallback;

		// With the intro callback dropped, an intro that ends during the fade does not fire it.
		introFinishedCallback = null;

		mode = USoundChannelMode.FadingOut;
	}

	internal void FadeIn( float time)
	{
		FadeIn(time, null);
    }

	internal void FadeIn( float time, Action completeCallback)
	{
		if(!audio)
			return;

		// Assumes Play already started the sound; this only zeroes the volume and lets
		// UpdateFadingIn raise it.
		audio.volume = 0;	// wait until system start playing sound

		fadeDuration = time;
		fadeInitialTime = Time.realtimeSinceStartup;

		fadeCompleteCallback = completeCallback;

		mode = USoundChannelMode.FadingIn;
	}

	internal void Update () 
	{
		if(mode == USoundChannelMode.Idle)
			return;

		// Paused has no case, so a paused channel neither advances its fade nor checks for the
		// sound's end; because fades measure Time.realtimeSinceStartup, time spent paused still
		// counts toward fadeDuration.
		switch(mode)
		{
			case USoundChannelMode.Playing:
				UpdatePlaying();
			break;
			case USoundChannelMode.FadingOut:
				UpdateFadingOut();
			break;
			case USoundChannelMode.FadingIn:
				UpdateFadingIn();
			break;
		}
	}

	/// <summary>
	/// Returns true when the channel stopped itself: the intro ended with no loop, or the sound ended.
	/// </summary>
	bool UpdatePlaying ()
	{
		bool stopped = false;

		if(transformToFollow)
			audioTransform.position = transformToFollow.position;

		// once we're done with the intro, play the loop
		if(!introPlayed)
		{
			// A finished intro stops playing; a looping intro never reaches this branch.
			if(!audio.isPlaying)
			{
				introPlayed = true;

				// Cached before Stop or PlaySoundInternal, because Stop clears the field and the
				// callback must still be invoked.
				Action introFinishedCallbackCache = introFinishedCallback;

				introFinishedCallback = null;

				if(loop != null)
				{
					PlaySoundInternal(loop, 0);
				}
				else 
				{
					Stop();
					stopped = true;
				}

				if(introFinishedCallbackCache != null)
					introFinishedCallbackCache();
			}
		}

		// Also catches a non-looping loop prop whose clip has ended.
		if(!audio.isPlaying)
		{
			Stop();
			stopped = true;
		}

		return stopped;
	}

	void UpdateFadingOut ()
	{
		if(UpdatePlaying()) 		// sound finished while fading out
			return;

		float elapsed = Time.realtimeSinceStartup - fadeInitialTime;

		// A fadeDuration of zero or less skips the lerp and completes on the first update.
		if(elapsed < fadeDuration)
		{
			// With volume 1, prop volume 0.8 and fadeDuration 2, at elapsed 0.5 the lerp gives
			// 0.75 and the source gets 0.6.
			audio.volume = Mathf.Lerp(volume, 0, elapsed / fadeDuration) * playingSoundProp.volume;		// override difference between 2D and 3D sounds volume
		}
		else 
		{
			audio.volume = 0;

			Action fadeCompleteCallbackCache = fadeCompleteCallback;

			fadeCompleteCallback = null;

			// The callback runs after Stop, so it sees an idle channel and can reuse it.
			Stop();

			if(fadeCompleteCallbackCache != null)
				fadeCompleteCallbackCache();
		}
	}

	void UpdateFadingIn ()
	{
		if(UpdatePlaying()) 		// sound finished while fading in
			return;

		float elapsed = Time.realtimeSinceStartup - fadeInitialTime;

		if(elapsed < fadeDuration)
		{
			audio.volume = Mathf.Lerp(0, volume, elapsed / fadeDuration) * playingSoundProp.volume;		// override difference between 2D and 3D sounds volume
		}
		else 
		{
			audio.volume = volume * playingSoundProp.volume;

			// Set to Playing before the callback runs, so a FadeOut started from the callback is
			// not overwritten.
			mode = USoundChannelMode.Playing;

			Action fadeCompleteCallbackCache = fadeCompleteCallback;

			fadeCompleteCallback = null;

			if(fadeCompleteCallbackCache != null)
				fadeCompleteCallbackCache();
		}
	}

	void PlaySoundInternal( UDataSoundProp sp, float offset)
	{
		playingSoundProp = sp;

		// Stopping an enabled source first lets the loop prop replace the intro on the same
		// source.
		if(audio.enabled)
			audio.Stop();
		else audio.enabled = true;

		audio.clip = sp.GetAudioClip();
		audio.loop = sp.loop;
		audio.volume = volume * sp.volume;

		audio.pitch = 1.0f;
		audio.dopplerLevel = 0.0f;
		audio.minDistance = sp.minDistance;
		audio.maxDistance = sp.maxDistance;


		// An offset at or past the clip length falls back to the start; an offset of 5 on a
		// 3-second clip starts at 0.
		if(offset < audio.clip.length)
			audio.time = offset;
		else audio.time = 0;

		audio.Play();
	}

}
