/*
 * Builds a name-keyed sprite cache from every AtlasMap found under one Resources folder, and
 * serves sprite lookups and Image assignment from it. Name lookups check the dictionary first and
 * trigger a load only on a miss, then look again; folder and prefix queries call LoadAll first.
 * LoadAll and the coroutine LoadAllAync fill the same static state: the atlas list, the dictionary
 * and the loaded flag. A load runs while the flag is unset or the dictionary is empty, so an empty
 * result is retried on later calls.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using System.Collections;

using UnityEngine.UI;
using DG.Tweening;
using System.Linq;

/// <summary>
/// 图片使用工具类
/// </summary>
public static class ImageUtil
{
    /// <summary>
    /// Pairs a sprite with its name; the dictionary key is the same name.
    /// </summary>
    class _ImageCache
    {
        public string spriteName;
        public Sprite sprite;
    }

    /// <summary>
    /// Atlases from the most recent load that found any, in the order Resources returned them; only
    /// GetSpritesAt reads it.
    /// </summary>
    static List<AtlasMap> atlasMapCache = new List<AtlasMap>();

    static bool HasLoaded = false;
    /// <summary>
    /// Keyed by sprite name across all atlases, so names must be unique across atlases to be
    /// reachable.
    /// </summary>
    static Dictionary<string, _ImageCache> imageCache = new Dictionary<string, _ImageCache>();

    public static Sprite GetSprite(string imageName)
    {
        _ImageCache cache = default(_ImageCache);
        if (!imageCache.TryGetValue(imageName, out cache))
        {
            // Once a load has filled the cache, this does nothing, so an unknown name stays a miss
            // and the method returns null.
            LoadAll();
            imageCache.TryGetValue(imageName, out cache);
        }

        if (cache != null)
        {
            return cache.sprite;
        }

        return null;
    }

    public static List<Sprite> GetSpritesAt(string folderName)
    {
        LoadAll();
        foreach (AtlasMap mAtlasMap in atlasMapCache)
        {
            // Compares against the name set through SetName, not the folder path; the first atlas
            // with that name wins.
            if (mAtlasMap.mAtalsName == folderName)
            {
                // Hands back the atlas's own list, so a caller that edits it changes the atlas.
                return mAtlasMap.Sprites;
            }
        }

        return null;
    }

    public static List<Sprite> GetSpriteWithPrefix(string prefix)
    {
        List<Sprite> sprites = new List<Sprite>();
        LoadAll();
        IEnumerator<string> keys = imageCache.Keys.GetEnumerator();
        while (keys.MoveNext())
        {
            // Result order follows dictionary enumeration, not atlas order.
            if (keys.Current.StartsWith(prefix))
                sprites.Add(imageCache[keys.Current].sprite);
        }

        return sprites;
    }

    public static bool HasImage(string imageName)
    {
        // Can trigger a full load on the first call.
        if (GetSprite(imageName) != null)
        {
            return true;
        }

        return false;
    }

    internal static void LoadAll()
    {
        if (!HasLoaded || imageCache.Count <= 0)
        {
            var startTime = Time.realtimeSinceStartup;
            AtlasMap[] atlasMaps = Resources.LoadAll<AtlasMap>("UIPrefabs/Atals/");
            if (atlasMaps == null || atlasMaps.Length == 0)
            {
                HowinLog.Error("没有找到图片资源");
            }
            else
            {
                if (atlasMaps.Length > 0)
                {
                    // Only the atlas list is reset; the dictionary keeps earlier entries, which
                    // are then overwritten by name.
                    atlasMapCache.Clear();
                }

                foreach (var atlasMap in atlasMaps)
                {
                    atlasMapCache.Add(atlasMap);
                    foreach (var sprite in atlasMap.Sprites)
                    {
                        if (sprite != null)
                        {
                            _ImageCache cache = new _ImageCache()
                            {
                                sprite = sprite,
                                spriteName = sprite.name,
                            };
                            // Indexer assignment instead of Add, so a duplicate name replaces
                            // rather than throws; two atlases both holding "icon" leave the later
                            // atlas's sprite.
                            imageCache[sprite.name] = cache;
                        }
                    }
                }

                var endTime = Time.realtimeSinceStartup;
                HowinLog.Error("加载图片资源，使用了 " + (endTime - startTime) + "s");
                // Set only when atlases were found, so a failed load is retried on the next call.
                HasLoaded = true;
            }
        }
    }

    /// <summary>
    /// Does the same work as LoadAll but yields one frame after the Resources call and after each
    /// atlas, spreading the cache fill over frames; run it with StartCoroutine.
    /// </summary>
    internal static IEnumerator LoadAllAync()
    {
        if (!HasLoaded || imageCache.Count <= 0)
        {
            var startTime = Time.realtimeSinceStartup;
            AtlasMap[] atlasMaps = Resources.LoadAll<AtlasMap>("UIPrefabs/Atals/");
            yield return 1;
            if (atlasMaps == null || atlasMaps.Length == 0)
            {
                HowinLog.Error("没有找到图片资源");
            }
            else
            {
                if (atlasMaps.Length > 0)
                {
                    atlasMapCache.Clear();
                }

                foreach (var atlasMap in atlasMaps)
                {
                    atlasMapCache.Add(atlasMap);
                    foreach (var sprite in atlasMap.Sprites)
                    {
                        if (sprite != null)
                        {
                            _ImageCache cache = new _ImageCache()
                            {
                                sprite = sprite,
                                spriteName = sprite.name,
                            };
                            imageCache[sprite.name] = cache;
                        }
                    }

                    yield return 1;
                }

                var endTime = Time.realtimeSinceStartup;
                HowinLog.Error("加载图片资源，使用了 " + (endTime - startTime) + "s");
                HasLoaded = true;
                yield return 1;
            }
        }
    }

    /// <summary>
    /// 给image设置图片
    /// </summary>
    /// <param name="image"></param>
    /// <param name="spriteName"></param>
    public static void SetSprite(this Image image, string spriteName)
    {
        _ImageCache cache = default(_ImageCache);
        // Same miss-then-load lookup as GetSprite.
        if (!imageCache.TryGetValue(spriteName, out cache))
        {
            LoadAll();
            imageCache.TryGetValue(spriteName, out cache);
        }

        if (cache == null)
        {
            HowinLog.Error("没有找到:" + spriteName + "的图片资源,尝试更新图片资源或者检查是否资源丢失");
            // Clears the image on a miss so it does not keep showing its previous sprite.
            image.sprite = null;
        }
        else
        {
            image.sprite = cache.sprite;
        }
    }
}
