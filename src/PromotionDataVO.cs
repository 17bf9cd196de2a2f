using System;
using UnityEngine;

/// <summary>
/// One promotion entry. It holds the image links and their downloaded textures. isDone becomes true
/// once all three download attempts have finished, whether they succeeded or not.
/// </summary>
public class PromotionDataVO
{
    public int id;
    /// <summary>
    /// 标题
    /// </summary>
    public string title;
    /// <summary>
    /// 说明
    /// </summary>
    public string description;
    /// <summary>
    /// 下载地址
    /// </summary>
    public string download_link;
    /// <summary>
    /// 图标
    /// </summary>
    public string icon;
    /// <summary>
    /// 内推详情图
    /// </summary>
    public string img;
    /// <summary>
    /// Banner
    /// </summary>
    public string banner;

    /// <summary>
    /// 图标对应的贴图
    /// </summary>
    public Texture2D iconTexture;

    /// <summary>
    /// 图标详情贴图
    /// </summary>
    public Texture2D imgTexture;
    /// <summary>
    /// Banner贴图
    /// </summary>
    public Texture2D bannerTexture;

    /// <summary>
    /// 图片相关是否加载完毕
    /// </summary>
    public bool isDone;

    public PromotionDataVO() { isDone = false; }

    /// <summary>
    /// Receives the promotion position as an int. OpenUrl calls this only when it has been set.
    /// </summary>
    public Action<int> clickEvent;

    public override string ToString()
    {
        return "link:" + download_link + " id:" + id;
    }
}
