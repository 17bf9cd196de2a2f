using UnityEngine;
using UnityEngine.UI;
using System.Linq;

/// <summary>
/// Builds one image per decimal digit of a number from the numItem template. Each image uses a
/// sprite named after the digit.
/// </summary>
public class SetNumberImg : MonoBehaviour
{
	public const string numSpr = "UI_shuzi_";

	//value
	public int number = 0; 

	//parent
	public GameObject numItem;
	public GameObject numItemPar;

	public void SetIma(int num)
	{
		if (num < 0) return;
		
		number = num;
		
		string value = number.ToString();
		char[] cha = value.ToArray();
		
		// Digits are created from last to first. For example, 305 creates the sprites UI_shuzi_5,
		// UI_shuzi_0 and UI_shuzi_3 in that order.
		for (int i = cha.Length-1; i >= 0; i--)
		{
			GameObject item = Object.Instantiate(numItem);
			item.transform.SetParentAndInit(numItemPar.transform);
			item.SetActive(true);
			
			ImageUtil.SetSprite(item.transform.GetChild(0).GetComponent<Image>(), numSpr + cha[i]);
		}
	}
}
