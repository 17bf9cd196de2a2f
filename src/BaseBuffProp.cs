/*
 * Makes a scene pickup that gives a buff to a character touching its box collider, then hides
 * itself and reappears after autoCreateTime seconds. OnEnable shows it, OnTriggerEnter hides it,
 * and Update counts the wait while the isTriggerd flag is set, so these three share that flag and
 * the timer. Serialize and DeSerialize copy its placement, collider size and settings to and from
 * a BuffPropInfo.
 */
using System;
using UnityEngine;
using Random = UnityEngine.Random;

[Serializable]
public class BaseBuffProp : MonoBehaviour
{
    public BuffPropType type;
    public int spawnID;
    public Transform needhideModel;
    public Transform rewardItem;

    public float buffKeepDuration = 3f;
    public float showRate = 100;
    public bool isShow = true;

    public float autoCreateTime = 2;


    [HideInInspector]
    public bool isRandomRate = false;

    public bool isReward;
    private bool isTriggerd = false;

    public int rewardRate = 70;
    /// <summary>
    /// Seconds spent hidden so far; only counts while isTriggerd is true.
    /// </summary>
    private float curReCreateTime = 0;
    [HideInInspector] public string money;

    void OnEnable()
    {
        curReCreateTime = 0;

        activeThis(true,true);

        // Random.Range with ints leaves out the upper bound, so values run 0 to 99 and rewardRate
        // 70 makes this true for 70 of 100 values.
        isRandomRate = Random.Range(0,100)< rewardRate;
    }

    /// <summary>
    /// isTriggerd is set to the opposite of isActive, which lets Update start counting as soon as
    /// the prop is hidden.
    /// </summary>
    void activeThis(bool isActive,bool isRewardItem)
    {
        isTriggerd = !isActive;

        GetComponent<BoxCollider>().enabled = isActive;

        if (rewardItem != null)
        {
            if(!isActive)// 未激活
            {
                needhideModel.gameObject.SetActive(false);
                rewardItem.gameObject.SetActive(false);
            }
            else
            {//激活状态
                // When active, exactly one of the plain model and the reward item is shown.
                needhideModel.gameObject.SetActive(!isRewardItem);
                rewardItem.gameObject.SetActive(isRewardItem);
            }
        }
        else
        {
            // With no reward item, only the model follows the active state.
            if (needhideModel != null)
                needhideModel.gameObject.SetActive(isActive);

        }
    }

    void OnTriggerEnter(Collider other)
    {
        if (isTriggerd)
            return;

        // && binds tighter than ||, so this reads as (Player tag and the name Player) or the Npc
        // tag.
        if (other.CompareTag("Player") && other.gameObject.name.Equals("Player") || other.CompareTag("Npc"))
        {
            CharacterControl character = other.GetComponent<CharacterControl>();
            // A character that already has a buff prop leaves the pickup in place.
            if (character.isBuffProp == false)
            {
                character.SetBuffProp();
                HowinLog.Log("OnCharacterGotBuff:" + other.name+"__"+this.type);
				activeThis(false,false);
            }
        }
    }

    void Update()
    {
        if (isTriggerd)
        {
            curReCreateTime+= Time.deltaTime;
            // With autoCreateTime 2 the prop comes back about 2 seconds after pickup. The timer
            // goes back to 0 so the next cycle starts fresh.
            if (curReCreateTime >= autoCreateTime)
            {
                curReCreateTime = 0;
                isReward = false;
				// It reappears as the plain model, not the reward item.
				activeThis(true,false);
            }
        }

    }

    public BuffPropInfo Serialize()
    {
        BuffPropInfo info = new BuffPropInfo();
        info.localPosition = transform.localPosition;
        info.localRotation = transform.localRotation;
        info.localScale = transform.localScale;
        info.spawnID = this.spawnID;
        info.type = this.type;
        info.colliderSize = GetComponent<BoxCollider>().size;
        info.buffKeepDuration = this.buffKeepDuration;
        info.showRate = this.showRate;
        info.isShow = this.isShow;
        return info;
    }

    public void DeSerialize(BuffPropInfo info)
    {
        // This local copy hides the inherited transform property for the lines below.
        Transform transform = base.transform;
        transform.localPosition = info.localPosition;
        transform.localRotation = info.localRotation;
        transform.localScale = info.localScale;
        GetComponent<BoxCollider>().size = info.colliderSize;
        this.buffKeepDuration = info.buffKeepDuration;
        this.showRate = info.showRate;
        this.isShow = info.isShow;
        this.type = info.type;
        // A restored prop starts visible as the plain model.
        activeThis(true, false);
    }

}
