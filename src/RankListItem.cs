/*
 * Fills one leaderboard row from a UDataRank, setting the name, ranking and score text and the
 * icon sprite; a null entry leaves the row unchanged.
 */
using UnityEngine;
using UnityEngine.UI;

public class RankListItem : MonoBehaviour
{
    public Text nameText;
    public Text rankingText;
    public Text scoreText;
    public Image icon;
    public GameObject tip;

    public void Init(UDataRank dataRank)
    {
        if (dataRank == null) {
            return;
        }
        nameText.text = dataRank.name;
       
        rankingText.text = dataRank.ranking.ToString();
        scoreText.text = dataRank.score.ToString();
        ImageUtil.SetSprite(icon, dataRank.icon);
    }
}
