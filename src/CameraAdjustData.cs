/*
 * Stores a snapshot of a CameraFollow's settings in plain fields so they can be saved and applied
 * again later. Serialize copies values from the follower into this object, and Deserialize writes
 * them back. Vectors are kept as three-float arrays rather than Vector3. Deserialize also sets
 * field of view and far clip plane on the follower's camera itself.
 */
using UnityEngine;

public class CameraAdjustData
{
    public int id;
    public int MaxFOV = 70;

    /// <summary>
    /// Holds x, y, z in that order; Deserialize ignores it unless it has exactly three entries.
    /// </summary>
    public float[] targetPos;
    public float[] targetRot;

    public float distance = 10f;
    public float height = 5f;
    public float shiftAngle = 0;
    public float lookHeight = 0;

    public float targetLookHeight = 0.0f;

    public float heightDamping = 2.0f;
    public float shiftDamping = 3.0f;
    public float distanceDamping = 10.0f;

    public bool isFollowTarget = true;
    public float lerpDamping = 1f;
    public bool isAutoRotate = true;

    public float fieldOfView;
    public float farClipPlane;//视距

    /// <summary>
    /// Each call allocates new arrays for targetPos and targetRot, so earlier snapshots do not
    /// share them.
    /// </summary>
    public void Serialize(CameraFollow cameraFollow)
    {
        MaxFOV = cameraFollow.MaxFOV;
        Transform target = cameraFollow.target;
        targetPos = new float[3] { cameraFollow.targetPos.x, cameraFollow.targetPos.y, cameraFollow.targetPos.z };
        targetRot = new float[3] { cameraFollow.targetRot.x, cameraFollow.targetRot.y, cameraFollow.targetRot.z };
        distance = cameraFollow.distance;
        height = cameraFollow.height;
        shiftAngle = cameraFollow.shiftAngle;
        targetLookHeight = cameraFollow.targetLookHeight;
        heightDamping = cameraFollow.heightDamping;
        shiftDamping = cameraFollow.shiftDamping;
        distanceDamping = cameraFollow.distanceDamping;
        isFollowTarget = cameraFollow.isFollowTarget;
        lerpDamping = cameraFollow.lerpDamping;
        isAutoRotate = cameraFollow.isAutoRotate;
        fieldOfView = cameraFollow.fieldOfView;
        farClipPlane = cameraFollow.farClipPlane;
    }

    public void Deserialize(CameraFollow cameraFollow)
    {
        cameraFollow.MaxFOV = MaxFOV;
        // If the array is null or has the wrong length, the follower keeps its current targetPos
        // instead of failing.
        if (targetPos != null && targetPos.Length == 3)
        {
            cameraFollow.targetPos = new Vector3(targetPos[0], targetPos[1], targetPos[2]);
        }
        if (targetRot != null && targetRot.Length == 3)
        {
            cameraFollow.targetRot = new Vector3(targetRot[0], targetRot[1], targetRot[2]);
        }
        cameraFollow.distance = distance;
        cameraFollow.height = height;
        cameraFollow.targetLookHeight = targetLookHeight;
        cameraFollow.shiftAngle = shiftAngle;
        cameraFollow.heightDamping = heightDamping;
        cameraFollow.shiftDamping = shiftDamping;
        cameraFollow.distanceDamping = distanceDamping;
        cameraFollow.isFollowTarget = isFollowTarget;
        cameraFollow.lerpDamping = lerpDamping;
        cameraFollow.isAutoRotate = isAutoRotate;
        cameraFollow.fieldOfView = fieldOfView;
        // Field of view and far clip plane are written to the follower's camera as well as to its
        // own fields.
        cameraFollow.cam.fieldOfView = fieldOfView;
        cameraFollow.cam.farClipPlane = farClipPlane;
        cameraFollow.farClipPlane = farClipPlane;
    }
}
