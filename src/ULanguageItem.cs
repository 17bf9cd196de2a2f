/*
 * Fills a Text with the language-table string for key on Start and again whenever UpdateText is
 * called.
 */
using UnityEngine;
using UnityEngine.UI;



public class ULanguageItem : MonoBehaviour {
	[EditorName("键值")]
	public string key;
	[EditorName("若不挂载默认当前对象")]
	public Text component;
	
	void Start () {
		SetValue ();
	}
	
	public void UpdateText(){
		SetValue ();
	}

	void SetValue(){
		if (component == null) {
			this.component = GetComponentInChildren<Text>();
		}
		
		if (component != null && key.Length > 0) {
			component.text = ULanguageManager.GetString(key);
		}
	}
}
