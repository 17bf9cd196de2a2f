using UnityEngine;

/// <summary>
/// A skill effect that comes down on the road ahead (a curve trace or a fall), every interval
/// seconds, showing one of its display objects each time.
/// </summary>
[System.Serializable]
public class SkillTraceLogic : SkillLogicBase
{
    public float interval = 0.2f;
    public GameObject[] skillObjs = new GameObject[0];

    public void ShowSkillObjs(int index)
    {
        for (int i = 0; i < skillObjs.Length; i++)
            skillObjs[i].SetActive(i == index);
    }
}
