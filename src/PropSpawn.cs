/*
 * A collectible prop that fires once when collected and can be saved to and restored from a
 * PropSpawnInfo. GetProp reports the prop to GameUI during a game and returns the object to the
 * pool; DeSerialize reapplies the saved transform, collider radius and show rate and re-arms the
 * prop for another pickup.
 */
using UnityEngine;

public class PropSpawn : MonoBehaviour
{
    [HowinInspectorLabel("道具类型")]
    public TypeProp propType;
    [HowinInspectorLabel("道具ID")]
    public int spawnID;
    [HowinInspectorLabel("出现几率")]
    public float showRate;
    
    private bool isTriggered;
    public void GetProp(CharacterControl playerControl)
    {
        // isTriggered turns repeat calls into no-ops until DeSerialize clears it.
        if(!isTriggered){
            isTriggered = true;
            if(GameHelper.isGame)GameUI.PickUpProp(propType);
            UResourceManager.ReSpawn(this.gameObject);
        }
    }
    
    public PropSpawnInfo Serialize()
    {
        // Needs a SphereCollider on this GameObject; duration and isShow are not written, so they
        // keep their defaults of 0 and true.
        return new PropSpawnInfo()
        {
            localPosition = transform.localPosition,
            localRotation = transform.localRotation,
            localScale = transform.localScale,
            spawnID = spawnID,
            colliderRadius = GetComponent<SphereCollider>().radius,
            showRate = showRate,
        };
    }

    public void DeSerialize(PropSpawnInfo propSpawnInfo)
    {
        Transform myTransform = transform;
        myTransform.localPosition = propSpawnInfo.localPosition;
        myTransform.localRotation = propSpawnInfo.localRotation;
        myTransform.localScale = propSpawnInfo.localScale;
        GetComponent<SphereCollider>().radius = propSpawnInfo.colliderRadius;
        showRate = propSpawnInfo.showRate;
        isTriggered = false;
    }
}

[System.Serializable]
public class PropSpawnInfo
{
    public Vector3 localPosition;
    public Quaternion localRotation;
    public Vector3 localScale;
    public int spawnID;
    public float duration;
    public float colliderRadius = 1f;
    public float showRate = 1f;
    public bool isShow = true;
}
