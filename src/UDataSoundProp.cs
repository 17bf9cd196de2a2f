/*
 * Holds one sound's configuration record: the string constants name each column, the typed
 * properties carry the values, and InitValues writes every value back through AddValue as a string
 * under its key. The record also loads its AudioClip from Resources by sndName on the first
 * request and caches it until ClearAudioClip drops the reference, so repeated plays reuse one
 * load.
 */
using UnityEngine;

public class UDataSoundProp : UDataBase
{
    /// 属性名： 名字
    public const string name_名字 = "name";
    /// 属性名： 声音组
    public const string group_声音组 = "group";
    /// 属性名： 场景
    public const string scene_场景 = "scene";
    /// 属性名： 声音文件名字
    public const string sndName_声音文件名字 = "sndName";
    /// 属性名： 循环
    public const string loop_循环 = "loop";
    /// 属性名： 预加载
    public const string preload_预加载 = "preload";
    /// 属性名： 优先级
    public const string priority_优先级 = "priority";
    /// 属性名： 音量
    public const string volume_音量 = "volume";
    /// 属性名： 3D最小距离
    public const string minDistance_3D最小距离 = "minDistance";
    /// 属性名： 3D最大距离
    public const string maxDistance_3D最大距离 = "maxDistance";

    /// 名字
    private string _name;
    /// 声音组
    private string _group;
    /// 场景
    private string _scene;
    /// 声音文件名字
    private string _sndName;
    /// 循环
    private bool _loop;
    /// 预加载
    private bool _preload;
    /// 优先级
    private int _priority;
    /// 音量
    private float _volume;
    /// 3D最小距离
    private int _minDistance;
    /// 3D最大距离
    private int _maxDistance;

    /// @return 名字
    public string name { get => _name; set => _name = value; }
    /// @return 声音组
    public string group { get => _group; set => _group = value; }
    /// @return 场景
    public string scene { get => _scene; set => _scene = value; }
    /// @return 声音文件名字
    public string sndName { get => _sndName; set => _sndName = value; }
    /// @return 循环
    public bool loop { get => _loop; set => _loop = value; }
    /// @return 预加载
    public bool preload { get => _preload; set => _preload = value; }
    /// @return 优先级
    public int priority { get => _priority; set => _priority = value; }
    /// @return 音量
    public float volume { get => _volume; set => _volume = value; }
    /// @return 3D最小距离
    public int minDistance { get => _minDistance; set => _minDistance = value; }
    /// @return 3D最大距离
    public int maxDistance { get => _maxDistance; set => _maxDistance = value; }

    /// <summary>
    /// Keys are written in declaration order; bool, int and float values are turned into text with
    /// ToString, so a volume of 0.5 is stored in the current culture's number format.
    /// </summary>
    public override void InitValues()
    {
        AddValue(id_物品ID, id.ToString());
        AddValue(name_名字, name);
        AddValue(group_声音组, group);
        AddValue(scene_场景, scene);
        AddValue(sndName_声音文件名字, sndName);
        AddValue(loop_循环, loop.ToString());
        AddValue(preload_预加载, preload.ToString());
        AddValue(priority_优先级, priority.ToString());
        AddValue(volume_音量, volume.ToString());
        AddValue(minDistance_3D最小距离, minDistance.ToString());
        AddValue(maxDistance_3D最大距离, maxDistance.ToString());
    }



    /// <summary>
    /// Cached clip; null means not loaded yet or cleared, so the next GetAudioClip call tries
    /// Resources.Load again.
    /// </summary>
    AudioClip mAudioClip;

    internal AudioClip GetAudioClip()
    {
        if (mAudioClip == null)
        {
            // Resources.Load yields null for a missing path, and the as-cast yields null for an
            // asset that is not an AudioClip; both cases are logged and retried on the next call.
            mAudioClip = Resources.Load(sndName) as AudioClip;

            if (mAudioClip == null)
                HowinLog.Error("找不到声音: " + sndName);
        }

        return mAudioClip;
    }

    /// <summary>
    /// Only drops this reference, and the asset is not unloaded here; the next GetAudioClip call
    /// loads it again.
    /// </summary>
    internal void ClearAudioClip()
    {
        if (mAudioClip == null)
            return;

        mAudioClip = null;
    }

}
