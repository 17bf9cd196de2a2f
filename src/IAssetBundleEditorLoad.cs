/// <summary>
/// 编辑器模式下直接读取工程中资源的组件
/// </summary>
public interface IAssetBundleEditorLoad
{
    T LoadAsset<T>(string path) where T : UnityEngine.Object;
}
