/*
 * Bends the road by animating the _Offset and _Distance shader values on every material in
 * materialList, and provides inspector buttons to fill that list and to switch materials to the
 * two curved shaders. SetCurved either starts a transition from the previous target to a new one
 * or restores the flat state. Update then advances the transition each frame, shaping its progress
 * with animCurve and writing the blended values to the listed materials. The editor handlers walk
 * the hierarchies in shaderTransformList recursively. Instance locates the component by its scene
 * path on first use and caches it.
 */
using UnityEngine;
using System.Collections.Generic;

public class CurvedShaderManager : MonoBehaviour
{
    private static CurvedShaderManager instance;

    public static CurvedShaderManager Instance
    {
        get
        {
            // If the object is missing, the result is null and the lookup is tried again on the
            // next access.
            if (instance == null)
            {
                GameObject obj = GameObject.Find("Managers/CurvedShaderManager");
                if (obj != null)
                {
                    instance = obj.GetComponent<CurvedShaderManager>();
                }
            }
            return instance;
        }
    }

    private const string SHADER1 = "U3D/Curved";
    private const string SHADER2 = "U3D/Curved Transparent";

    /// <summary>
    /// Maps linear progress from 0 to 1 onto the blend factor used for both the distance and the
    /// offset.
    /// </summary>
    [HowinInspectorLabel("变化曲线")]
    public AnimationCurve animCurve = AnimationCurve.EaseInOut(0, 0, 1, 1);

    [HowinInspectorBoxStart(true)]
    [HowinInspectorTag("自动编辑")]
    public bool editorTypeBtn1;
    [HowinInspectorBoxStart(false)]
    public bool editorTypeBtn11;
    [HowinInspectorButton("模拟碰撞", "curvedTargetTestHandler", order = 0)]
    [HowinInspectorBoxEnd]
    public bool curvedTargetTestBtn;

    [HowinInspectorBoxStart(false)]
    public bool editorTypeBtn21;
    [HowinInspectorLabel("需要添加的对象")]
    public Transform[] shaderTransformList;

    [HowinInspectorBoxEnd]
    [HowinInspectorButton("添加不透明材质", "EditorObjHandler1", order = 2)]
    [HowinInspectorButton("清理列表", "EditorObjHandler9", order = 5)]
    [HowinInspectorButton("添加到列表", "EditorObjHandler0", order = 1)]
    [HowinInspectorButton("添加透明材质", "EditorObjHandler2", order = 3)]
    [HowinInspectorButton("检测所有材质球", "EditorObjHandler8", order = 4)]
    public bool editorTypeBtn2;

    /// <summary>
    /// Set only by SetCurved; while it is false, UpdateCurved does nothing.
    /// </summary>
    private bool isCurved = false;

    public List<Material> materialList = new List<Material>();

    /// <summary>
    /// curvedOld holds the start of a transition and curvedTarget holds its end.
    /// </summary>
    private ObstacleComponentCurvedVO curvedOld = new ObstacleComponentCurvedVO();
    private ObstacleComponentCurvedVO curvedTarget = new ObstacleComponentCurvedVO();
    private float curvedCurrTime = 0; 
    private Vector2 curvedCurrValue = Vector2.zero;
    
    /// <summary>
    /// A distance of 100 and a zero offset are the flat state that InitCurved restores.
    /// </summary>
    private float distanceCurrValue = 100f;
    private Vector4 curvedOffset = Vector4.zero;


    public ObstacleComponentCurvedVO curvedTargetTest = new ObstacleComponentCurvedVO();
    
    private void Awake()
    {
        InitCurved();

    }
    private void Update()
    {
        UpdateCurved(Time.deltaTime);
    }

    private void InitCurved()
    {
        curvedOffset = Vector4.zero;
        distanceCurrValue = 100f;
        curvedTarget.distance = distanceCurrValue;
        curvedCurrValue = Vector2.zero;
        // Resetting the target to the flat values makes the next transition start from flat.
        curvedTarget.target.Set(curvedCurrValue.x, curvedCurrValue.y);
        SetMaterialShader(distanceCurrValue, curvedOffset);
    }
    public void SetCurved(ObstacleComponentCurvedVO curvedTargetVal)
    {
        HowinLog.Log("道路开始弯曲", curvedTargetVal.isOpen);

        isCurved = curvedTargetVal.isOpen;

        if (isCurved)
        {
            // The start is the previous target rather than the current blended value, so a
            // transition that is interrupted restarts from the old target's values.
            curvedOld.SetData(curvedTarget);
            curvedTarget.SetData(curvedTargetVal);
            curvedCurrTime = 0;
        }
        else
        {
            InitCurved();
        }
    }

    private void UpdateCurved(float dt)
    {
        if (!isCurved)
            return;

        curvedCurrTime += dt;

        float rate = 0;
        // For example, with a duration of 2 and 0.5 seconds elapsed, the rate is 0.25 before the
        // curve is applied; after the duration the rate stays at 1, and the materials are still
        // written every frame.
        if (curvedCurrTime >= curvedTarget.duration)
        {
            curvedCurrTime = curvedTarget.duration;
            rate = 1f;
        }
        else
        {
            rate = curvedCurrTime / curvedTarget.duration;
        }

        rate = animCurve.Evaluate(rate);

        distanceCurrValue = Mathf.Lerp(curvedOld.distance, curvedTarget.distance, rate);
        curvedCurrValue = Vector2.Lerp(curvedOld.target, curvedTarget.target, rate);

        // Only x and y of the offset are driven; z and w stay at zero.
        curvedOffset.x = curvedCurrValue.x;
        curvedOffset.y = curvedCurrValue.y;

        SetMaterialShader(distanceCurrValue, curvedOffset);

    }

    private void SetMaterialShader(float dis, Vector4 vec4)
    {
        for (int i = 0; i < materialList.Count; i++)
        {
            Material material = materialList[i];
            if (material != null)
            {
                material.SetVector("_Offset", vec4);
                material.SetFloat("_Distance", dis);
            }
        }
    }

    private void curvedTargetTestHandler()
    {
        SetCurved(curvedTargetTest);
    }

    private void EditorObjHandler8()
    {
        for (int i = 0; i < materialList.Count; i++)
        {
            Material material = materialList[i];
            if (material != null)
            {
                // Reports the index and name of each material whose shader is not one of the two
                // curved shaders.
                if (material.shader.name != SHADER1 && material.shader.name != SHADER2)
                {
                    HowinLog.Error("材质错误",i, material.name);
                }
            }
        }
        HowinLog.Log("检测完成");
    }

    private void EditorObjHandler9()
    {
        // Clears only the source transforms; materialList is left as it is.
        shaderTransformList = new Transform[0];
    }

    private void EditorObjHandler1()
    {
        EditorLoop(1);
    }
    private void EditorObjHandler2()
    {
        EditorLoop(2);
    }

    private void EditorObjHandler0()
    {
        EditorLoop(0);
    }

    /// <summary>
    /// editorTypeInd 0 collects materials, 1 assigns the opaque curved shader and 2 assigns the
    /// transparent one.
    /// </summary>
    private void EditorLoop(int editorTypeInd)
    {
        if (shaderTransformList == null)
        {
            HowinLog.Error("对象不能为空");
            return;
        }
        for (int i = 0; i < shaderTransformList.Length; i++)
        {
            if (shaderTransformList[i] != null)
            {
                EditorLoop(shaderTransformList[i], editorTypeInd);
            }

        }
    }

    private void EditorLoop(Transform tr, int editorTypeInd)
    {
        // Iterates only over children, so the renderer on each root is skipped, while the
        // recursion reaches every descendant.
        foreach (Transform child in tr)
        {
            Renderer renderer = child.GetComponent<Renderer>();
            if (renderer != null && renderer.sharedMaterials != null)
            {
                // Changing sharedMaterials affects every renderer that uses those materials.
                Material[] materials = renderer.sharedMaterials;
                for (int i = 0; i < materials.Length; i++)
                {
                    if (materials[i] != null)
                    {
                        switch (editorTypeInd)
	                    {
                            case 0:
                                EditorAddMaterialList(materials[i]);
                                break;
                            case 1:
                                materials[i].shader = Shader.Find(SHADER1);
                                break;
                            case 2:
                                materials[i].shader = Shader.Find(SHADER2);
                                break;
	                    }
                    }
                }
            }
            EditorLoop(child, editorTypeInd);
        }
    }

    private void EditorAddMaterialList(Material material)
    {
        // Reuses the first null slot and skips materials already in the list; for example,
        // [A,null,B] plus C gives [A,C,B], while adding B changes nothing.
        int index = -1;
        for (int i = 0; i < materialList.Count; i++)
        {
            if (materialList[i] == null)
            {
                if (index < 0)
                {
                    index = i;
                }
            }
            else if (materialList[i] == material)
            {
                return;
            }
        }
        if (index >= 0)
        {
            materialList[index] = material;
        }
        else
        {
            materialList.Add(material);
        }
    }
}
