using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Static facade: groups and sound props come from data tables and are looked up by name.
/// </summary>
public class USoundManager : Singleton<USoundManager>
{
	/// group VO's. We need them to load configured channels on demand
	private static Dictionary<string, UDataSoundGroup> groupVODic = new Dictionary<string, UDataSoundGroup>();
	private static Dictionary<string, UDataSoundProp> propVODic = new Dictionary<string, UDataSoundProp>();

	/// dictionary with the volumes of each group
	private static Dictionary<string, USoundGroup> groupDic = new Dictionary<string, USoundGroup>();


	/// <summary>
	/// Subscribes the per-frame update once, when the class is first used.
	/// </summary>
	static USoundManager ()
	{
		Initialize();
	}

	static void Initialize()
	{
		UTools.UpdateList += OnUpdate;
    }

	static void OnUpdate()
	{
		foreach (var item in groupDic) {
			item.Value.Update();
		}
	}

	static USoundGroup GetGroup (string groupName)
	{
		if(string.IsNullOrEmpty(groupName))
			return null;

		USoundGroup group;
		if(groupDic.TryGetValue(groupName, out group))
			return group;

		return null;
	}

	static UDataSoundProp GetPropVO (string propName)
	{
		if(string.IsNullOrEmpty(propName))
			return null;

		UDataSoundProp soundProp;

		if(propVODic.TryGetValue(propName, out soundProp))
			return soundProp;

		return null;
	}

    #region 加载与卸载： 场景，声音
    public static void LoadSound(string propName)
    {
        UDataSoundProp soundProp;

        if(propVODic.TryGetValue(propName, out soundProp))
        {
            soundProp.GetAudioClip();
        }
    }
    /// <summary>
    /// 加载  场景的声音
    /// </summary>
    /// <param name="sceneName"></param>
    public static void LoadScene(string sceneName)
    {
        // Config loads lazily on the first LoadScene; before that every Play call finds no prop
        // and does nothing.
        LoadConfig();
        
        foreach (var item in propVODic)
        {
            var prop = item.Value;

            if (prop.scene == sceneName)
            {
                // Only props marked preload are loaded ahead; others load on first play via
                // GetAudioClip.
                if (prop.preload) prop.GetAudioClip();
            }
        }
    }

    /// <summary>
    /// 卸载  场景的声音
    /// </summary>
    /// <param name="sceneName"></param>
    public static void UnLoadScene(string sceneName)
    {
        // Channels playing this scene's sounds are stopped first so no source still holds a clip
        // being dropped.
        foreach(var item in groupDic)
        {
            foreach (var sound in item.Value.GetChannels())
                if (sound.PlayingSoundProp != null && sound.PlayingSoundProp.scene == sceneName)
                {
                    sound.Stop();
                }
        }

        foreach (var item in propVODic)
        {
            var prop = item.Value;
            if (prop.scene == sceneName)
            {
                // Only preloaded clips are dropped; clips loaded on demand stay cached.
                if (prop.preload) prop.ClearAudioClip();
            }
        }
    }
    #endregion

    //载入配置
    static void LoadConfig()
    {
        // Guard by group count: if the group table is empty this reloads each call and Add throws
        // on duplicate props.
        if (groupVODic.Count > 0) return;

        List<UDataSoundGroup> listGroupVOs = UDataManager.Find<UDataSoundGroup>("");
        List<UDataSoundProp> listProps = UDataManager.Find<UDataSoundProp>("");


		for (int i = 0; i < listGroupVOs.Count; i++) 
		{
			var groupVO = listGroupVOs[i];

			GameObject gameObject = new GameObject(groupVO.name);

			gameObject.transform.parent = Trans;

			groupDic.Add(groupVO.name, new USoundGroup(gameObject, groupVO.count));

			groupVODic.Add(groupVO.name, groupVO);
		}

        for (int i = 0; i < listProps.Count; i++)
        {
            var soundProp = listProps[i];
            // The group's path is prefixed to the file name; this runs once per prop since
            // LoadConfig is guarded. An unknown group name throws.
            soundProp.sndName = groupVODic[soundProp.group].path + soundProp.sndName;

            propVODic.Add(soundProp.name, soundProp);
        }
    }

	public static void SetVolume (string groupName = "", float volume = 1.0f) {
		
		// Empty name applies to all groups; an unknown name sets nothing.
		if(groupName.Length == 0)
		{
			// if group name is empty, we fill set the volume for all groups

			foreach (var item in groupDic)
			{
				item.Value.Volume = volume;
			}

		}
		else
		{
			// set volume just to specific group
			
			USoundGroup group = GetGroup(groupName);

			// may not have a group
			if (group != null)
				group.Volume = volume;
		} 
	}

	/// get the volume of a group
	public static float GetVolume (string groupName) {
		// Unknown or empty group name reads the volume a group starts with.
		USoundGroup group = GetGroup(groupName);
		return group != null ? group.Volume : 1.0f;		
	}

    #region 播放 声音

    /// simple play of a sound
	public static void Play(params string[] propNames)
	{
        // Picks one of the given names at random, e.g. three names → index 0–2. With no names,
        // indexing propNames[0] throws.
        string propName = propNames.Length > 0? propNames[UnityEngine.Random.Range(0, propNames.Length)]: propNames[0];

        UDataSoundProp soundProp = GetPropVO(propName);

        // may not have a soundProp
        if ( soundProp == null )
		    return;

		USoundGroup group = GetGroup(soundProp.group);

        // may not have a group
        if ( group == null )
		    return;

		group.Play(soundProp);
	}

	/// play a sound with a callback when complete
	public static void Play (string propName, Action callback)
	{
		UDataSoundProp soundProp = GetPropVO(propName);
    
		// may not have a soundProp
		if ( soundProp == null )
			return;
        
		USoundGroup group = GetGroup(soundProp.group);
        
		// may not have a group
		if ( group == null )
			return;

		group.Play(soundProp, callback);
	}

	/// play sound at position
	public static void Play (string propName, Vector3 position)
	{
		UDataSoundProp soundProp = GetPropVO(propName);
    
		// may not have a soundProp
		if ( soundProp == null )
			return;
        
		USoundGroup group = GetGroup(soundProp.group);
        
		// may not have a group
		if ( group == null )
			return;

		group.Play(soundProp, position);
	}

	/// play a sound by following a transform
	public static void Play (string propName, Transform transformToFollow)
	{
		UDataSoundProp soundProp = GetPropVO(propName);
    
		// may not have a soundProp
		if ( soundProp == null )
			return;
        
		USoundGroup group = GetGroup(soundProp.group);
        
		// may not have a group
		if ( group == null )
			return;

		group.Play(soundProp, transformToFollow);
	}


	/// play a sound by fading in the volume
	public static void FadeIn (string propName, float time, Action completeCallback = null)
	{
		UDataSoundProp soundProp = GetPropVO(propName);
        
		// may not have a soundProp
		if ( soundProp == null )
			return;
        
		USoundGroup group = GetGroup(soundProp.group);
        
		// may not have a group
		if ( group == null )
			return;

		group.FadeIn(soundProp, time, completeCallback);
	}

	/// stop a sound by fading out the volume
	public static void FadeOut (string propName, float time, Action completeCallback = null)
	{
		UDataSoundProp soundProp = GetPropVO(propName);
        
		// may not have a soundProp
		if ( soundProp == null )
			return;
        
		USoundGroup group = GetGroup(soundProp.group);
        
		// may not have a group
		if ( group == null )
			return;

		group.FadeOut(soundProp, time, completeCallback);
	}

	// is it playing?
	public static bool IsPlaying (string propName)
	{
		UDataSoundProp soundProp = GetPropVO(propName);

		// may not have a soundProp
		if (soundProp == null)
			return false;

		USoundGroup group = GetGroup(soundProp.group);
        
		// may not have a group
		if (group == null)
			return false;

		return group.IsPlayingSound(soundProp);
	}

	/// stops the sound
	public static void  Stop (string propName)
	{
		UDataSoundProp soundProp = GetPropVO(propName);
        
		// may not have a soundProp
		if ( soundProp == null )
			return;
        
		USoundGroup group = GetGroup(soundProp.group);
        
		// may not have a group
		if ( group == null )
			return;
        
		group.Stop(soundProp);
	}
    #endregion

    #region 暂停与恢复全部声音
    /// pauses all the playing sounds
    public static void  PauseAll (string groupName = "") {
		
		if (groupName.Length == 0) {
			
			foreach (var item in groupDic)
			{
				item.Value.PauseAll();
			}
			
		} else {
			// An unknown group name throws KeyNotFoundException; the empty name means all groups.
			groupDic[groupName].PauseAll();
		}
	}

	/// resumes all the paused sounds
	public static void  ResumeAll (string groupName = "") {
		
		if (groupName.Length == 0) {
			
			
			foreach (var item in groupDic)
				item.Value.ResumeAll();

		}
		else 
		{
			groupDic[groupName].ResumeAll();
		}
	}
    #endregion
}
