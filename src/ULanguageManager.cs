/*
 * Holds a static key-to-string table read from a Resources text file chosen by language code, and
 * answers lookups from it. The static constructor derives the code from the system language and
 * loads the table. Either SetLanguage overload replaces the code and reloads, clearing the old
 * entries first. Each file line is read as key=value, and a lookup of a missing key logs an error
 * and yields an empty string.
 */
using UnityEngine;
using System.Collections.Generic;

public class ULanguageManager : Singleton<ULanguageManager> {
    
    private const string configPath = "Language/";
    private const string NEWLINESTR = "/n";

    private static TextAsset data = null;
    private static Dictionary<string,string> lanDic = new Dictionary<string,string>();

    static string languageCode = "";

    static ULanguageManager(){
        Initialize ();
    }

    private static void Initialize(){
        languageCode = ULanguageUtil.SystemLanguageToCode(Application.systemLanguage);
        LoadLocalConfig();
    }
	
	
    private static void LoadLocalConfig()
    {
        lanDic.Clear();

        data = Resources.Load<TextAsset>(configPath + languageCode);
        if (data == null || data.text == null)
        {
            HowinLog.Error("Resources/Language/" + languageCode + "配置文件加载失败！");
            return;
        }

        char[] lineTag = { '\r', '\n' };
        // Splitting on both CR and LF with empty entries removed copes with either line ending and
        // drops blank lines.
        string[] lines = data.text.Split(lineTag, System.StringSplitOptions.RemoveEmptyEntries);
        int lenth = lines.Length;
        string[] keyValue = null;
        for (int i = 0; i < lenth; i++)
        {
            // A limit of 2 splits only at the first '=', so a value may hold '='. For example
            // "a=b=c" gives key "a" and value "b=c". Lines with no '=' give one part and are
            // skipped.
            keyValue = lines[i].Split(new char[] { '=' }, 2);
            if (keyValue.Length == 2)
            {
                // 将配置中的换行符进行替换
                keyValue[1] = keyValue[1].Replace(NEWLINESTR, "\n");
                // Key and value are trimmed, so spaces around '=' are ignored. A repeated key
                // keeps its first value, and AddString logs the later ones.
                AddString(keyValue[0].Trim(), keyValue[1].Trim());
            }
        }
    }

    public static void SetLanguage(SystemLanguage lang){
		languageCode = ULanguageUtil.SystemLanguageToCode (lang);
		LoadLocalConfig ();
	}

    public static void SetLanguage(string langCode)
    {
        languageCode = langCode;
        LoadLocalConfig();
    }

    public static string GetLang()
    {
        return languageCode;
    }

	public static bool HasString(string key){
		if (!lanDic.ContainsKey (key)) {
			HowinLog.Error("语言包中不包含字段:"+key);
			return false;
		}
		return true;
	}
	
	public static void AddString(string key,string value){
		if (lanDic.ContainsKey (key)) {
			HowinLog.Error("字段重复:"+key);
		} else {
			lanDic.Add (key, value);
		}
	}
	
	public static void RemoveString(string key){
		if (!lanDic.ContainsKey (key)) {
			HowinLog.Error("移除字段失败:"+key);
		} else {
			lanDic.Remove (key);
		}
	}
	
	public static string GetString(string key){
		if (HasString (key)) {
		    return lanDic[key];
		}else{
			return string.Empty;
		}
	}
	
	public static Dictionary<string,string> GetAll(){
		// Returns the live dictionary rather than a copy, so a caller that edits it changes the
		// table that every lookup reads.
		return lanDic;
	}
	
	public static int GetCount(){
		return lanDic.Count;
	}
	
	public static string GetText(){
        if (data == null)
        {
            return "";
        }
        else
        {
            return data.text;
        }
	}
}
