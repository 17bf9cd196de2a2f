/*
 * Plays music and sounds by name through USoundManager and keeps an on/off switch in saved player
 * data, on by default. Awake keeps the object across scene loads, loads the current scene's sounds
 * and applies the switch. Toogle flips the saved value and applies it again. Background music goes
 * through PlayBGM, which remembers the current track so that one track plays at a time.
 */
using UnityEngine;

/// <summary>
/// 音乐与音效：通过 USoundManager 按声音表中的名字播放；开关状态保存在存档中，关闭时所有声音组静音
/// </summary>
public class MusicManager : MonoBehaviour
{
    public static MusicManager instance;

    private const string c_keyMusic = "MusicManager_isMusic";
    private string curBGM;

    public bool isMusic
    {
        get { return UPlayerUtils.GetInt(c_keyMusic, 1) == 1; }
    }

    void Awake()
    {
        instance = this;
        DontDestroyOnLoad(gameObject);
        USoundManager.LoadScene(Application.loadedLevelName);
        ApplyVolume();
    }

    /// <summary>
    /// 打开或关闭声音
    /// </summary>
    public void Toogle()
    {
        UPlayerUtils.Save(c_keyMusic, isMusic ? 0 : 1);
        ApplyVolume();
    }

    private void ApplyVolume()
    {
        // The volume is 1 when on and 0 when off, set with an empty name.
        USoundManager.SetVolume("", isMusic ? 1f : 0f);
    }

    /// <summary>
    /// 背景音乐：正在播放同一首时不重新开始
    /// </summary>
    private void PlayBGM(string name)
    {
        // A request for the track already playing leaves it running, so it does not restart. Any
        // other track is stopped before the new one starts.
        if (curBGM == name && USoundManager.IsPlaying(name))
            return;
        if (curBGM != null)
            USoundManager.Stop(curBGM);
        curBGM = name;
        USoundManager.Play(name);
    }

    public void PlayMenuBGM()
    {
        PlayBGM("MenuBGM");
    }

    public void PlayBGM1()
    {
        PlayBGM("GameBGM");
    }

    public void PlayJump()
    {
        USoundManager.Play("Jump");
    }

    public void PlaySlide()
    {
        USoundManager.Play("Slide");
    }

    public void PlayShift()
    {
        USoundManager.Play("Shift");
    }

    public void PlayHurt()
    {
        USoundManager.Play("Hurt");
    }

    public void PlayUpgradeMenu()
    {
        USoundManager.Play("Upgrade");
    }

    public void PlayOneKeyKill()
    {
        USoundManager.Play("OneKeyKill");
    }

    /// <summary>
    /// Names are built from the number: skill 3 plays "Skill3", and role clips use the enum's
    /// numeric value.
    /// </summary>
    public void PlaySkillSound(int skillId)
    {
        USoundManager.Play("Skill" + skillId);
    }

    public void PlayRoleAudioUI(RoleAudioClip clip)
    {
        USoundManager.Play("Role" + (int)clip);
    }
}
