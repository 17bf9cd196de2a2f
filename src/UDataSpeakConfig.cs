/// <summary>
/// Table row for a speech: message lines (_ separated, icon|text), and per line the position, sound and speaker.
/// </summary>
public class UDataSpeakConfig : UDataBase
{
    /// 属性名： 对话内容
    public const string messeage_对话内容 = "messeage";
    /// 属性名： 出现位置
    public const string appearWay_出现位置 = "appearWay";
    /// 属性名： 声音
    public const string sound_声音 = "sound";
    /// 属性名： 头像
    public const string headItemID_头像 = "headItemID";

    /// 对话内容
    private string _messeage;
    /// 出现位置
    private string _appearWay;
    /// 声音
    private string _sound;
    /// 头像
    private string _headItemID;

    /// @return 对话内容
    public string messeage { get => _messeage; set => _messeage = value; }
    /// @return 出现位置
    public string appearWay { get => _appearWay; set => _appearWay = value; }
    /// @return 声音
    public string sound { get => _sound; set => _sound = value; }
    /// @return 头像
    public string headItemID { get => _headItemID; set => _headItemID = value; }

    public override void InitValues()
    {
        AddValue(id_物品ID, id.ToString());
        AddValue(messeage_对话内容, messeage);
        AddValue(appearWay_出现位置, appearWay);
        AddValue(sound_声音, sound);
        AddValue(headItemID_头像, headItemID);
    }
}
