/*
 * Holds a single scene object that survives scene loads and exposes it through a static field.
 * initSDK passes a confirm callback into the object's DataSuport member, and SetSprite shows the
 * sprite from the images array whose name matches a given string.
 */
using UnityEngine;
using UnityEngine.UI;
public class SDKSupport : MonoBehaviour {

    public static SDKSupport instance;
    public Sprite[] images;
	// Use this for initialization
	public void Awake () {
        DontDestroyOnLoad(this.gameObject);
        // Set in Awake, so initSDK called before Awake runs logs an error and stores nothing.
        instance = this;
	}
    /// <summary>
    /// The attribute lets this method be run from the component's context menu in the Unity editor.
    /// </summary>
    [ContextMenu("ddd")]
    public void LogEquipNext() 
    {
        Debug.LogError(DataManagerEquip.getEquipNext(DataManagerEquip.getDataByID(4001)).id);
    }
    DataSuport dataSuport = new DataSuport();
    public static void initSDK(DataSuport.callback_confirm callback) 
    {
        if (instance == null)
        {
            Debug.LogError("二次确认框初始化失败");
            return;
        }
        instance.dataSuport.callback = callback;
    }
    /// <summary>
    /// Hides the image when the name is empty or matches no sprite; otherwise it shows the first
    /// sprite whose name matches exactly.
    /// </summary>
    public void SetSprite(Image im, string st)
    {
        if (string.IsNullOrEmpty(st))
        {
            im.enabled = false;
        }
        else
        {
            for (int i = 0; i < images.Length; i++)
            {
                if (st.CompareTo(images[i].name) == 0)
                {
                    im.enabled = true;
                    im.sprite = images[i];
                    return;
                }
            }
            im.enabled = false;
        }
    }
}
