/*
 * Full-screen camera effect that renders each frame through a material built from CurShader,
 * fading the sample distance and tint in over time. Init or the inspector sets the target values.
 * Update moves a timer through a fade-in phase and an optional second phase set by
 * SetCameraEndColor. OnRenderImage sends the current values to the material every frame, and Reset
 * starts the fade again from zero.
 */
using UnityEngine;

/// <summary>
/// 三维模糊特效
/// </summary>
[RequireComponent (typeof(Camera))]
public class CameraBlur : MonoBehaviour
{
    /// <summary>
    /// 特效需要的Shader
    /// </summary>
    public Shader CurShader;

    /// <summary>
    /// 采样距离
    /// </summary>
    [HowinInspectorLabel("采样距离")]
    public float sampleDist = 1.0f;
    /// <summary>
    /// 不模糊区域
    /// </summary>
    [HowinInspectorLabel("不模糊区域")]
    public float noeffectRange = 0.7f;


    public Color color;
    /// <summary>
    /// One timer covers both phases. It counts up from zero after Reset and is compared against
    /// startLerpTime and then startLerpTime + changeColorTime.
    /// </summary>
    float timer = 0;
    float cursampleDist = 0;
    Color curColor = Color.clear;
    Color endColor = Color.clear;
    float changeColorTime;
    /// <summary>
    /// 模糊和变色的过渡时间
    /// </summary>
    [HowinInspectorLabel("模糊和变色的过渡时间")]
    public float startLerpTime = 1f;

    private void Start()
    {
        CheckEnable();
    }

    private void OnEnable()
    {
        CheckEnable();
    }

    /// <summary>
    /// 检查显卡是否支持Shader特效
    /// </summary>
    public void CheckEnable()
    {
        // SystemInfo.graphicsMemorySize is reported in megabytes, so cards with less than 512 MB
        // turn the effect off.
        if (!SystemInfo.supportsImageEffects)
        {
            enabled = false;
        }
        else if (SystemInfo.graphicsMemorySize < 512)
        {
            enabled = false;
        }
    }

    private void Update()
    {
        if (startLerpTime > 0 && timer < startLerpTime)
        {
            timer += Time.deltaTime;
            // With startLerpTime = 1 and timer = 0.5, the sample distance is half of sampleDist
            // and the tint is halfway from clear to color.
            cursampleDist = Mathf.Lerp(0, sampleDist, timer / startLerpTime);
            curColor = Color.Lerp(Color.clear, color, timer / startLerpTime);
        }
        else if (changeColorTime > 0 && timer < (startLerpTime + changeColorTime))
        {
            timer += Time.deltaTime;
            // With startLerpTime = 1, changeColorTime = 2 and timer = 2, t = (2 - 1) / 2 = 0.5, so
            // the tint is halfway from color to endColor.
            curColor = Color.Lerp(color, endColor, (timer - startLerpTime) / changeColorTime);
        }
        else
        {
            // Once both phases are over, the final values are held. This branch also runs straight
            // away when startLerpTime <= 0.
            cursampleDist = sampleDist;
            if (changeColorTime > 0) curColor = endColor;
            else curColor = color;
        }
    }

    private Material CurMaterial;
    /// <summary>
    /// 获取材质
    /// </summary>
    /// <returns></returns>
    Material material
    {
        get
        {
            // The material is built on first use. OnRenderImage only gets here when CurShader is
            // set.
            if (CurMaterial == null)
            {
                CurMaterial = new Material(CurShader);
                CurMaterial.hideFlags = HideFlags.HideAndDontSave;      //不显示在Hierarchy面板
            }
            return CurMaterial;
        }
    }
    void OnRenderImage(RenderTexture sourceTexture, RenderTexture destTexture)
    {
        if (CurShader != null)
        {
            material.SetFloat("_fSampleDist", cursampleDist);
            material.SetFloat("_fNoEffectRange", noeffectRange);
            material.SetColor("_Color", curColor);

            Graphics.Blit(sourceTexture, destTexture, material);
        }
        else
        {
            // Without a shader the frame is copied through unchanged.
            Graphics.Blit(sourceTexture, destTexture);
        }
    }

    public void Reset()
    {
        timer = 0;
        cursampleDist = 0;
        curColor = Color.clear;
    }

    public void SetCameraEndColor(Color endcol, float time)
    {
        endColor = endcol;
        changeColorTime = time;
    }

    public void Init(float dis, float range, Color color,float lerpTime = 1)
    {
        sampleDist = dis;
        noeffectRange = range;
        this.color = color;

        // Init clears any earlier end colour, so SetCameraEndColor has to be called after Init to
        // take effect.
        endColor = color;
        changeColorTime = 0;
        startLerpTime = lerpTime;
        // With no fade-in, the final values are set here so they apply even before the next
        // Update.
        if (startLerpTime <= 0)
        {
            cursampleDist = sampleDist;
            curColor = color;
        } 
    }
}
