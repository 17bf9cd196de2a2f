/*
 * Listens to Unity's log stream while the component exists. When NeedSendToServer and
 * ULogPageManager.isNewSDK both hold, a message whose text or stack trace contains a listed
 * exception name goes to UAldenia.Instance.recordErrorLog. In the editor or on a test channel, it
 * also appends errors, exceptions, and other logs whose stack trace mentions Null, Miss or
 * Exception to a log.txt file. Awake stores the component in the static Instance.
 */
using UnityEngine;
using UnityEngine.UI;
using System;
using System.IO;

class UUILogCollect : MonoBehaviour {
	internal static UUILogCollect Instance;
	string[] listeners = {
		"stackoverflowexception", "outofmemoryexception", "platformnotsupportedexception", "androidjavaexception"
	};

	internal bool NeedSendToServer = true;

	void Awake() {
		Instance = this;
	}

	void Start () {
		// Removed again when this component is destroyed.
		Application.logMessageReceived += ParseLog;
	}
	void OnDestroy () {
		Application.logMessageReceived -= ParseLog;
	}
	void ParseLog (string condition, string stackTrace, LogType type){
		if(NeedSendToServer && ULogPageManager.isNewSDK){
			// Both texts are lowercased so the lowercase listener names match any casing, such as
			// "StackOverflowException".
			string tempCondition = condition.ToLower();
			string tempStackTrace = stackTrace.ToLower();
			for(int i = 0,max = listeners.Length; i < max; i++){
				if((tempCondition.Contains(listeners[i]))
					|| tempStackTrace.Contains(listeners[i])){
					UAldenia.Instance.recordErrorLog(condition + "=>" + stackTrace);
					break;
				}
			}
		}
		if (Application.isEditor || USDKUtils.UChannelID.IsTestChannel)
		{
			switch (type)
			{
			case LogType.Error:
			case LogType.Exception:
				WriteToFile (condition + "--------------" + stackTrace + "--------------");
				break;
			default:
				if (!string.IsNullOrEmpty (stackTrace)) {
					if (stackTrace.Contains ("Null") || stackTrace.Contains ("Miss") || stackTrace.Contains ("Exception")) {
						WriteToFile (condition + "--------------" + stackTrace + "--------------");
					}
				}
				break;
			}
		}
	}


	void WriteToFile(string message)
	{  
		if (string.IsNullOrEmpty (message)) {
			return;
		}
		message = message + System.DateTime.Now.ToLocalTime() +"\n\n";
		// The folder is the IMAGE directory in the editor and a fixed sdcard path on Android. On
		// other platforms it is empty, which makes the path relative. Every case then gets an
		// appId subfolder.
		string directory="";
		if (Application.isEditor) {
			directory = UPathConfig.getDirPath (UConfigType.IMAGE);  
		} else if (Application.platform == RuntimePlatform.Android) {
			directory = "mnt/sdcard/u3dLog/";
		}
		directory = directory + UAldenia.Instance.appId + "/";
		if (!Directory.Exists(directory))  
		{  
			//建立文件夹  
			Directory.CreateDirectory(directory);   
		}  
		string fullname = directory + "log.txt";
		// While the stored flag is 0, an existing log.txt is first moved to the first free
		// log_back_N.txt name. The flag is then saved as 1, so this move happens only once.
		if (UPlayerUtils.GetInt ("log_version_iiiii", 0) == 0) {
			if (File.Exists (fullname)) { 
				int loopCount = 0;
				while(File.Exists(directory + "log_back_"+loopCount+".txt")){
					loopCount++;
				}
				File.Move (fullname, directory + "log_back_"+loopCount+".txt");
			}
			UPlayerUtils.Save ("log_version_iiiii", 1);
		}

		if (!File.Exists (fullname)) {
			File.Create (fullname).Close(); 
		}
		StreamWriter sw = null;  
		FileStream fs = null;  
		try  
		{  

			//创建每次不覆盖原内容的文件流实例  
			fs = new FileStream(fullname, FileMode.Append);  
			sw = new StreamWriter(fs);  
			//开始写入  
			sw.Write(message);  
		}  
		catch  
		{  
		}  
		finally  
		{  
			//关闭打开的流资源  
			if (sw != null) sw.Close();  
			if (fs != null) fs.Close();  
		}  
	}
}
