/*
 * Keeps a list of allowed certificate serial numbers and, on Android, can check the running
 * package's signing certificate against it. Start builds an empty toast on the UI thread and
 * starts Load. Load posts channel, app and device fields to a server and rebuilds validates from
 * the reply, or from an encrypted PlayerPrefs copy if the request fails. It also reads a switch.
 * When the switch is 1, getSingInfo reads the first signature and passes it to parseSignature,
 * which quits if the serial is not in the list or shows a notice if it is the last entry.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Security.Cryptography;
using System.Text;
using static USDKUtils;
using UnityEngine;

class UCheckLUG : MonoBehaviour {
    internal static UCheckLUG instance;
    /// <summary>
    /// 允许的安装包
    /// </summary>
    [System.NonSerialized]
    [HideInInspector]
    private List<string> validates;

    /// <summary>
    /// mToast is created on Android only; until the UI-thread callback in Start has run it is null,
    /// and ShowToast then does nothing.
    /// </summary>
    AndroidJavaObject mToast;
    AndroidJavaObject mAct;
    void Start()
    {
        DontDestroyOnLoad(gameObject);
        instance = this;
        if (Application.platform == RuntimePlatform.Android)
        {
            var mToastCls = new AndroidJavaClass("android.widget.Toast");

            var jc = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
            mAct = jc.GetStatic<AndroidJavaObject>("currentActivity");
            // makeText is run through runOnUiThread so the toast is built on the Android UI
            // thread; ShowToast replaces the empty text later.
            AndroidJavaRunnable show = () =>
            {
                mToast = mToastCls.CallStatic<AndroidJavaObject>("makeText", mAct, "", 1);
            };
            mAct.Call("runOnUiThread", show);
        }
		ReadAllData();
    }

    private void ReadAllData(){
        StartCoroutine(Load());
    }
    IEnumerator Load()
    {
        WWWForm form = new WWWForm();
        // Each field has its own try, so a failure reading one value still lets the others be
        // sent.
        try
        {
            form.AddField("channelId", UChannelID.Current);
        }catch{
        }
        try
        {
            form.AddField("appId", UAldenia.Instance.appId);
        }catch{
        }
        try
        {
            form.AddField("deviceId", SystemInfo.deviceName);
        }catch{
        }
        WWW www = new WWW("http://api.example:8100/game/getLogParam", form);
        yield return www;
        string resText = "";
		// saveToJar decides at the end whether the signature is read; it stays false unless the
		// server or the stored switch gives 1.
		bool saveToJar=false;
        try{
			try{
				if (www != null && string.IsNullOrEmpty(www.error))
	            {
	                //成功
	                resText = www.text;
	                //解析数据
	                Dictionary<string, object> dic = MiniJSON.Json.Deserialize(resText) as Dictionary<string, object>;
	                // Every entry gets a trailing comma, so a list [a, b] becomes "a,b,"; the
	                // empty piece after the last comma is skipped when validates is rebuilt.
	                if (dic.ContainsKey("LogParam")){
	                    List<object> list = dic["LogParam"] as List<object>;
	                    resText = "";
	                    foreach (var item in list){
	                        resText += (item + ",");
	                    }
	                    // A fixed prefix and a three-digit random number go in front before
	                    // encrypting; the offline branch strips exactly that prefix and then
	                    // Substring(3).
	                    PlayerPrefs.SetString("_l_s_k" + SystemInfo.deviceUniqueIdentifier, EncryptStr("random_val_" + UnityEngine.Random.Range(100, 999) + resText, "ls_k_va_"));
	                }
	                if (dic.ContainsKey("LogParam_switch")){
	                    // The same scheme is used here with a two-digit random number, which
	                    // Substring(2) removes when the value is read back.
	                    PlayerPrefs.SetString("_l_s_l" + SystemInfo.deviceUniqueIdentifier, EncryptStr("random_val_lo_" + UnityEngine.Random.Range(10, 99) + dic["LogParam_switch"], "ls_k_vl_"));
						saveToJar=int.Parse(dic["LogParam_switch"].ToString()) == 1;
	                }
				}
				else
				{
					//判断是否联网
	                try{
	                // If the request fails, the last saved list is used; a failure in reading,
	                // decrypting or trimming leaves resText empty.
	                resText = PlayerPrefs.GetString("_l_s_k" +SystemInfo.deviceUniqueIdentifier);
	                resText = DecryptStr(resText,"ls_k_va_");
	                resText = resText.Substring("random_val_".Length);
	                resText = resText.Substring(3);
	                }catch{
	                    resText = "";
	                }
	                try{
	                    string isOpenLOCK = PlayerPrefs.GetString("_l_s_l" + SystemInfo.deviceUniqueIdentifier);
	                    isOpenLOCK = DecryptStr(isOpenLOCK, "ls_k_vl_");
	                    isOpenLOCK = isOpenLOCK.Substring("random_val_lo_".Length);
	                    isOpenLOCK = isOpenLOCK.Substring(2);
	                    saveToJar = int.Parse(isOpenLOCK) == 1;
	                }catch{
	                    // If the stored switch cannot be read, the check runs only if the plain
	                    // key _l_s_l exists.
	                    saveToJar=PlayerPrefs.HasKey("_l_s_l");
	                }
				}
		        // An empty resText splits into one empty piece, which is skipped, so validates is
		        // empty until the finally block adds its entry.
		        string[] array = resText.Split(',');
				if (array != null) {
					validates.Clear ();
		            foreach (var item in array)
		            {
		                if (string.IsNullOrEmpty(item))continue;
						validates.Add (item);
					}
				}
			}catch{
                // Any error above, such as a reply that is not a JSON object and leaves dic null,
                // resets the list to empty.
                validates = new List<string>();
            }
        }finally{
        // The finally block appends this entry whatever happened, so validates is never empty and
        // this value is always last, which parseSignature uses for its notice.
        validates.Add("1184177049");
        }
        if (Application.platform == RuntimePlatform.Android){
        if (saveToJar){
            getSingInfo();
        }
        }
        yield return 1;
    }

    #region 不限定版本号
        /// <summary>
        /// DES uses the key's ASCII bytes as both key and IV, so sKey must be 8 ASCII characters;
        /// the result is Base64 text.
        /// </summary>
        private static string EncryptStr(string pToEncrypt, string sKey)
        {
            DESCryptoServiceProvider des = new DESCryptoServiceProvider();
            byte[] inputByteArray = Encoding.UTF8.GetBytes(pToEncrypt);//转换成utf-8  
            des.Key = Encoding.ASCII.GetBytes(sKey);
            des.IV = Encoding.ASCII.GetBytes(sKey);
            System.IO.MemoryStream ms = new System.IO.MemoryStream();
            CryptoStream cs = new CryptoStream(ms, des.CreateEncryptor(), CryptoStreamMode.Write);
            cs.Write(inputByteArray, 0, inputByteArray.Length);
            cs.FlushFinalBlock();
            byte[] tmpArr = ms.ToArray();
            return Convert.ToBase64String(tmpArr, 0, tmpArr.Length);
        }

        private static string DecryptStr(string pToDecrypt, string sKey)
        {
            DESCryptoServiceProvider des = new DESCryptoServiceProvider();
            byte[] inputByteArray = Convert.FromBase64String(pToDecrypt);

            des.Key = ASCIIEncoding.ASCII.GetBytes(sKey);
            des.IV = ASCIIEncoding.ASCII.GetBytes(sKey);
            System.IO.MemoryStream ms = new System.IO.MemoryStream();
            CryptoStream cs = new CryptoStream(ms, des.CreateDecryptor(), CryptoStreamMode.Write);
            cs.Write(inputByteArray, 0, inputByteArray.Length);
            cs.FlushFinalBlock();
            return System.Text.Encoding.Default.GetString(ms.ToArray());
        }
    #endregion
    public void getSingInfo()
    {
        try
        {
            string packName;
            
            AndroidJavaClass jc = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
            AndroidJavaObject jo = jc.GetStatic<AndroidJavaObject>("currentActivity");
            AndroidJavaObject pm = jo.Call<AndroidJavaObject>("getPackageManager");
            packName = jo.Call<String>("getPackageName");
            // 64 is PackageManager's GET_SIGNATURES flag, which fills packageInfo.signatures.
            int flag = 64;
            AndroidJavaObject packageInfo = pm.Call<AndroidJavaObject>("getPackageInfo", packName, flag);
            AndroidJavaObject[] signature = packageInfo.Get<AndroidJavaObject[]>("signatures");
            // Only the first signature is checked; any JNI failure here is swallowed and no check
            // takes place.
            AndroidJavaObject jj = signature[0];
            parseSignature(jj.Call<byte[]>("toByteArray"));//获取签名
        }
        catch (Exception e)
        {
        }
    }

    public void parseSignature(byte[] signature)
    {
        try
        {
            AndroidJavaClass certFactoryClass = new AndroidJavaClass("java.security.cert.CertificateFactory");
            AndroidJavaObject certFactory = certFactoryClass.CallStatic<AndroidJavaObject>("getInstance", "X.509");
            AndroidJavaObject inputStream = new AndroidJavaObject("java.io.ByteArrayInputStream", signature);
            AndroidJavaObject x509Cert = certFactory.Call<AndroidJavaObject>("generateCertificate", inputStream);

            //总之获取的签名  就是为了每次从打包工具获取的签名进行对比 对比不过 就退出 
            string pkeyString = x509Cert.Call<AndroidJavaObject>("getPublicKey").Call<String>("toString");//公钥
            // The serial comes back as a decimal string from BigInteger.toString, the same form as
            // the validates entries.
            string signNumberString = x509Cert.Call<AndroidJavaObject>("getSerialNumber").Call<String>("toString");//签名指纹 下面的方法都引用此参数

            // A serial that is not in the list starts the ShowTips countdown and asks the app to
            // quit at once.
            if (!validates.Contains(signNumberString)){
                StartCoroutine(ShowTips());
                Application.Quit();
            }else{
                // A match on the last entry, the one Load always appends, shows a toast after a 3
                // second wait.
                if (signNumberString == validates[validates.Count - 1]){
                    StartCoroutine(WaitToShowTips(3, "你当前使用的是测试游戏包"));
                }
            }
        }
        catch (Exception e)
        {

        }
    }

    private IEnumerator ShowTips(){
        int i;
        // After ten one-second waits i is 0, so the quit after the loop runs whenever the
        // coroutine completes.
        for (i = 10; i > 0; i --){
            yield return new WaitForSeconds(1);
        }
        if (i <=0){
           Application.Quit();
        }
    }

    private IEnumerator WaitToShowTips(float waitTime,string tip){
        yield return new WaitForSeconds(waitTime);
        ShowToast(tip);
        yield return new WaitForSeconds(1);
    }

    private void ShowToast(String text)
    {
        if (mToast == null) return;
        AndroidJavaRunnable show = () =>
        {
            mToast.Call("setText", text);
            mToast.Call("show");
        };
        mAct.Call("runOnUiThread", show);
    }

    /// <summary>
    /// The constructor seeds validates, so parseSignature has a list before Load replaces it; the
    /// last entry is the same value that Load appends.
    /// </summary>
    public UCheckLUG(){
        var list = new List<string>();
        list.Add("426314904");list.Add("97513475");
        list.Add("1343502016");list.Add("1464708686");
        list.Add("1040247072");list.Add("1402886973");
        list.Add("1651380558");list.Add("1112134806");
        list.Add("381131819");list.Add("189470348");
        list.Add("84068987199865353540760861224935820692");
        list.Add("15241622537524465824");list.Add("1184177049");
        validates = list;
        mToast = null;
    }
}
