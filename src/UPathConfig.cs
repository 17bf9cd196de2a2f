/*
 * Maps a UConfigType to a folder under the persistent data path that ends in a slash. IMAGE,
 * PREFAB, TEXT and XML each get their own subfolder, and any other value gets the root followed by
 * "/".
 */
using UnityEngine;

class UPathConfig
{
    private static string PATH_DIR_LOCAL = Application.streamingAssetsPath;
    private static string PATH_DIR_EXTERN = Application.persistentDataPath;
    private static string PATH_DIR_TEMP = Application.persistentDataPath + "/temp/";
    internal static string getDirPath(UConfigType type)
    {
        switch (type)
        {
            case UConfigType.IMAGE:
                return PATH_DIR_EXTERN + "/IMG/";
            case UConfigType.PREFAB:
                return PATH_DIR_EXTERN + "/PREFAB/";
            case UConfigType.TEXT:
                return PATH_DIR_EXTERN + "/TEXT/";
            case UConfigType.XML:
                return PATH_DIR_EXTERN + "/XML/";
        }
        return PATH_DIR_EXTERN + "/";
    }
}
