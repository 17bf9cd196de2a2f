/*
 * Every frame, evaluates an easing curve from the mt, mx and my sliders and writes the result into
 * me.
 */
using UnityEngine;

public class DortanorGameTestHelp : MonoBehaviour
{
    [Range(0, 1)]
    public float mt;
    [Range(0, 1)]
    public float mx;
    [Range(0, 1)]
    public float my;
    [Range(0, 1)]
    public float me;

    [HowinInspectorButton("查看", "ShowTemp", order = 1)]
    public float meqq;

    void ShowTemp()
    {
        me = Ease(mt, mx, my);
    }


    void Update()
    {
        ShowTemp();
    }
    /// <summary>
    /// Sine ease-in before k1, linear from k1 to k2, sine ease-out after; T is the raw value at t =
    /// 1, so output runs 0 to 1 (k1 = 0.2, k2 = 0.8, t = 0.5 gives 0.5).
    /// </summary>
    public float Ease(float t, float k1, float k2)
    {
        float T = k1 * 2 / Mathf.PI + k2 - k1 + (1 - k2) * 2 / Mathf.PI;
        float value;
        if (t < k1)
        {
            value = k1 * (2 / Mathf.PI) * (Mathf.Sin(t / k1 * Mathf.PI / 2 - Mathf.PI / 2) + 1);
        }
        else if (t < k2)
        {
            value = 2 * k1 / Mathf.PI + t - k1;
        }
        else
        {
            value = 2 * k1 / Mathf.PI + k2 - k1 + (1 - k2) * (2 / Mathf.PI) * Mathf.Sin((t - k2) / (1 - k2) * Mathf.PI / 2);
        }
        return value / T;
    }

}
