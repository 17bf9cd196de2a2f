/*
 * A button that shows one cross-promotion entry. Init hides the button and asks GMGSDK for
 * promotion data. If promotions are enabled, it copies the first entry into a PromotionDataVO and
 * has PromotionManager download that entry's images. Once the texture for btnType arrives, it goes
 * on the RawImage, the button is shown and an impression is logged. A click opens the detail panel
 * when hasDetail is set; otherwise it passes the entry to PromotionManager.OpenUrl.
 */
using System.Collections.Generic;
using System;
using UnityEngine;
using UnityEngine.UI;


public class PromotionBtn : MonoBehaviour
{
    public UButton btn;
    public bool hasDetail = false;
    public RawImage img;
    public PromotionPos pos;
    public PromotionType btnType;
    public PromotionUIItem[] uiItems;

    private PromotionManager mgr;
    private PromotionDataVO data;
    private PromotionDataVO[] datas;
    /// <summary>
    /// With several buttons in a scene, instance points at whichever one ran Awake last.
    /// </summary>
    private static PromotionBtn _instance;
    public static PromotionBtn instance { get { return _instance; } }


    public void Init()
    {
        // The button stays hidden until a usable texture arrives, so an empty list or failed
        // download leaves no blank button.
        btn.gameObject.SetActive(false);
        Debug.LogError("PromotionBtn Init");

            GMGSDK.GetGamePromotionData(true, 0, (List<GameShowData> _list) =>
        {
                if(_list == null) return;
                Debug.LogError("_list.Count :" + _list.Count);
            if (_list.Count > 0&&PromotionManager.instance.CheckIsPromotion())
            {
                     Debug.LogError("id:" + _list[0].id);
                Debug.LogError("data:" + _list[0]);
                GameShowData tempData = _list[0];
                data = new PromotionDataVO();
                data.id = tempData.id;
                data.title = tempData.title;
                data.description = tempData.description;
                data.download_link = tempData.downloadUrl;
                data.icon = tempData.icon;
                data.img = tempData.img;
                data.banner = tempData.banner;
                data.clickEvent = tempData.clickEvt;

                // This callback runs once per image that loads (icon, banner, detail), up to three
                // times. The texture assignment and the impression log can therefore repeat for
                // one entry.
                PromotionManager.instance.StartDownImg(data, () =>
                {
                        Debug.LogError("Down Image Complete");
                    if (btnType == PromotionType.ICON)
                    {
                        if (data.iconTexture != null){
                            img.texture = data.iconTexture;
                            btn.gameObject.SetActive(true);
                        }
                    }
                    else
                    {
                        if (data.bannerTexture != null){
                            img.texture = data.bannerTexture;
                            btn.gameObject.SetActive(true);
                        }
                    }

                    GMGSDK.SendGamePromotionLog((int)pos, data.id);
                });
              }
        });
    }


    void Awake()
    {
        _instance = this;
        mgr = PromotionManager.instance;
    }

    public void OnBtnClick()
    {
        if (hasDetail)
        {
            PromotionDetailUI.OpenUI(pos, data);
        }
        else
        {
            mgr.OpenUrl(pos, data);
        }
    }
}



[Serializable]
public class PromotionUIItem
{
    public Transform rectTrans;
    public UnityEngine.Vector2 nonePos;
}
