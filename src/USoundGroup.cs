/*
 * Owns a fixed array of USoundChannels, each on its own child GameObject with an AudioSource, and
 * routes play, fade, stop and pause requests to them. The Play overloads pick a channel through
 * GetFreeChannel and forward to USoundChannel.Play with the matching position, follow target or
 * callback. The paused flag blocks new plays, except through PlayPause, until ResumeAll. Volume is
 * pushed to every channel. Update has to be called each frame to advance the channels.
 */
using System;
using UnityEngine;
using UnityEngine.Serialization;

internal class USoundGroup 
{
	private float volume = 1.0f;

	/// <summary>
	/// Set by PauseAll and cleared by ResumeAll; while it is set, the Play, FadeIn and FadeOut
	/// entry points return null.
	/// </summary>
	bool paused;

	internal USoundChannel[] GetChannels()
	{
		return _channels;
	}

	internal float Volume {
		get {
			return volume;
		}
		set {
			volume = value;

			for(int i = 0; i < _channels.Length; ++i)
				_channels[i].Volume = volume;
		}
	}

	// we initialize an array with our channels
	USoundChannel[] _channels;

	/// <summary>
	/// A channelsCount of zero makes an empty group in which every play request returns null.
	/// </summary>
	internal USoundGroup ( GameObject go, int channelsCount) 
	{
		_channels = new USoundChannel[channelsCount];

		// we add a few empty childs that we will then load with the AudioSource components
		for (int i = 0; i<channelsCount; ++i) 
		{
			GameObject channelGO = new GameObject("Channel " + i);
			channelGO.transform.parent = go.transform;

			_channels[i] = new USoundChannel(channelGO.AddComponent<AudioSource>());
		}

	}

	internal void Update () 
	{
		for(int i = 0; i < _channels.Length; i++)
			_channels[i].Update();
	}

	internal USoundChannel Play (UDataSoundProp intro, UDataSoundProp loop, float introOffset, Action introFinishedCallback) {
		
		if (intro == null || paused)
			return null;
        
		USoundChannel channel = GetFreeChannel(intro);

		if (channel != null) channel.Play(intro, loop, introOffset, introFinishedCallback, Vector3.zero, null);

		return channel;
	}

	internal USoundChannel Play(UDataSoundProp sound)
	{
		if(sound == null || paused)
			return null;
        
		USoundChannel channel = GetFreeChannel(sound);

		if(channel != null) {
			channel.Play(sound, null, 0, null, Vector3.zero, null);
        }
		return channel;
    }

    /// <summary>
    /// Same as Play(sound) except that it ignores paused, so the sound starts even while the group
    /// is paused.
    /// </summary>
    internal USoundChannel PlayPause(UDataSoundProp sound) {
        if (sound == null)
            return null;

        USoundChannel channel = GetFreeChannel(sound);

        if (channel != null) {
            channel.Play(sound, null, 0, null, Vector3.zero, null);
        }
        return channel;
    }

    internal USoundChannel Play(UDataSoundProp sound, Action callback)
	{
		if(sound == null || paused)
			return null;
        
		USoundChannel channel = GetFreeChannel(sound);

		if(channel != null)
			channel.Play(sound, null, 0, callback, Vector3.zero, null);

		return channel;
	}

	internal USoundChannel Play(UDataSoundProp sound, Vector3 position)
	{
		if(sound == null || paused)
			return null;
        
		USoundChannel channel = GetFreeChannel(sound);

		if(channel != null)
			channel.Play(sound, null, 0, null, position, null);

		return channel;
	}

	internal USoundChannel Play(UDataSoundProp sound, Transform transformToFollow)
	{
		if(sound == null || paused)
			return null;
        
		USoundChannel channel = GetFreeChannel(sound);

		if(channel != null)
			channel.Play(sound, null, 0, null, Vector3.zero, transformToFollow);
		return channel;
	}


	internal USoundChannel FadeIn (UDataSoundProp sound, float time, Action completeCallback)
	{
		if(sound == null || paused)
			return null;

		// The callback goes to the fade-complete slot only.
		USoundChannel soundChannel = Play(sound);

		if(soundChannel != null)
		{
			// The channel's FadeIn zeroes the volume that Play just set, so the sound starts
			// silent and ramps up.
			soundChannel.FadeIn(time, completeCallback);
		}

		return soundChannel;
	}

	internal USoundChannel FadeOut(UDataSoundProp sound, float time, Action completeCallback)
	{
		if (sound == null || paused)
			return null;

		

		// Only the first channel playing this prop fades, while Stop below stops every channel
		// that matches.
		for(int i = 0; i < _channels.Length; i++)
		{
			if(_channels[i].PlayingSoundProp == sound)
			{
				_channels[i].FadeOut(time, completeCallback);
				return _channels[i];
			}
		}

		return null;
	}

	internal void Stop (UDataSoundProp sound) 
	{
		if(sound == null)
			return;

        for(int i = 0; i < _channels.Length; i++)
        {
            if(_channels[i].PlayingSoundProp == sound)
                _channels[i].Stop();
        }
	}

	internal void  StopAll () 
	{
		for(int i = 0; i < _channels.Length; i++) 
			_channels[i].Stop();
	}

	internal void  PauseAll () 
	{
		paused = true;

		for(int i = 0; i < _channels.Length; i++) 
			_channels[i].Pause();
	}

	internal void  ResumeAll () {
		paused = false;

		for(int i = 0; i < _channels.Length; i++) 
			_channels[i].Resume();
	}

	internal void  FadeOutAll (float time)
	{
		for(int i = 0; i < _channels.Length; i++) 
			_channels[i].FadeOut(time);
	}

	/// <summary>
	/// Any channel that is not Idle counts, including paused and fading ones.
	/// </summary>
	internal bool IsPlaying () 
	{
		for(int i = 0; i < _channels.Length; i++) 
			if(!_channels[i].Available)
				return true;

		return false;
	}

	internal bool IsPlayingSound (UDataSoundProp sound)
	{
		if(sound == null)
			return false;

		for(int i = 0; i < _channels.Length; i++) 
			if(_channels[i].PlayingSoundProp == sound)
				return true;

		return false;
	}
	
	/// @return the first channel that is playing (of null if no one is playing)
	internal USoundChannel GetFirstPlayingChannel () {
		
		// Only the Playing mode counts, so fading and paused channels are skipped.
		for(int i = 0; i < _channels.Length; i++) 
			if(_channels[i].IsPlaying)
				return _channels[i];

		return null;
	}

	/// return a free channel, or a channel playing a sound with less priority
	private USoundChannel GetFreeChannel ( UDataSoundProp sp) {

		// first we look for a free channel
		for (int i = 0; i < _channels.Length; ++i) {
			// An idle channel is always preferred over taking one that is in use.
			if (_channels[i].Available)	return _channels[i];
		}

		// if we didn't found an empty channel, we look for one with a lower priority, and we reutilize it
		for (int i = 0; i < _channels.Length; ++i) {
			// A prop with priority 5 can take a channel playing priority 3, but only when
			// CanBeReused holds; the taken channel is stopped first, which drops its props and
			// callbacks.
			if (sp.priority > _channels[i].PlayingSoundProp.priority && _channels[i].CanBeReused ) {
				_channels[i].Stop();
				return _channels[i];
			}
		}

		// no channel with less priority, we take one with the same priority as the new sound
		for (int i = 0; i < _channels.Length; ++i) {
			// Equal priority is tried only after lower priorities, so lower sounds are replaced
			// first; when neither pass finds a channel, the request is dropped and callers receive
			// null.
			if (sp.priority == _channels[i].PlayingSoundProp.priority && _channels[i].CanBeReused ) {
				_channels[i].Stop();
				return _channels[i];
			}
		}
        return null;
	}

	/// <summary>
	/// Stops every channel; the channel objects and the group volume are kept.
	/// </summary>
	internal void Clear () {
		StopAll();
	}

}
