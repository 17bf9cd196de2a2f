using System;
using UnityEngine;

/// <summary>
/// 相机参数类
/// </summary>
[Serializable]
public class CameraParam
{
    /// <summary>
    /// Copies every setting from param into this object rather than returning a new one. configName
    /// is not copied, so this object keeps its own label. A null param throws
    /// NullReferenceException on the first read.
    /// </summary>
    public void Clone(CameraParam param)
    {
        distance = param.distance;
        height = param.height;
        shiftAngle = param.shiftAngle;
        distanceDamping = param.distanceDamping;
        shiftDamping = param.shiftDamping;
        heightDamping = param.heightDamping;
        // The two switches are copied as well, so a source with following or auto-turn off also
        // turns them off here.
        isFollowTarget = param.isFollowTarget;
        lerpDamping = param.lerpDamping;
        isAutoRotate = param.isAutoRotate;
        fieldOfView = param.fieldOfView;
        farClipPlane = param.farClipPlane;
        // Vector3 is a struct, so targetPos and targetRot are copied by value; later edits to
        // param's vectors do not reach this object.
        targetPos = param.targetPos;
        targetRot = param.targetRot;
        targetPosDamping = param.targetPosDamping;
        targetRotDamping = param.targetRotDamping;
        fieldOfViewDamping = param.fieldOfViewDamping;
        farDamping = param.farDamping;
    }

    //备注
    public string configName = "相机参数";

    /// <summary>
    /// 距离
    /// </summary>
    public float distance;
    /// <summary>
    /// 高度
    /// </summary>
    public float height;
    /// <summary>
    /// 偏移角度
    /// </summary>
    public float shiftAngle;
    /// <summary>
    /// 相机距离的插值
    /// </summary>
    public float distanceDamping;
    /// <summary>
    /// 偏移的插值
    /// </summary>
    public float shiftDamping;
    /// <summary>
    /// 相机高度的插值
    /// </summary>
    public float heightDamping;
    /// <summary>
    /// 是否跟随目标
    /// </summary>
    public bool isFollowTarget = true;
    /// <summary>
    /// 移动旋转插值
    /// </summary>
    public float lerpDamping;
    /// <summary>
    /// 是否根据目标角度调整相机角度
    /// </summary>
    public bool isAutoRotate = true;
    /// <summary>
    /// FOV
    /// </summary>
    public float fieldOfView;
    /// <summary>
    /// 视距
    /// </summary>
    public float farClipPlane;
    /// <summary>
    /// 目标位置
    /// </summary>
    public Vector3 targetPos;
    /// <summary>
    /// 目标朝向
    /// </summary>
    public Vector3 targetRot;
    /// <summary>
    /// 位置变化插值
    /// </summary>
    public float targetPosDamping;
    /// <summary>
    /// 角度插值
    /// </summary>
    public float targetRotDamping;
    /// <summary>
    /// FOV插值
    /// </summary>
    public float fieldOfViewDamping;
    /// <summary>
    /// 视距插值
    /// </summary>
    public float farDamping;
}
