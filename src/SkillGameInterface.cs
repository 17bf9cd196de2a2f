/*
 * Gives game code skill actions and queries by forwarding each call to the SkillManager singleton,
 * and holds no state of its own.
 */
using UnityEngine;
 
public class SkillGameInterface : SkillInterface
{ 
    /// <summary>
    /// Unlike the other members, this one returns false when there is no SkillManager instead of
    /// dereferencing it.
    /// </summary>
    public bool IsDoubleAttack()
    {
        var skillmgr = SkillManager.Instance;
        if (skillmgr != null)
        {
            if(skillmgr.isDoubleAttack)
                return true;
        }
        return false;
    }

    /// <summary>
    /// This member and those after it dereference SkillManager.Instance without a null check, so
    /// they need the manager to exist.
    /// </summary>
    public bool IsPushSkillUseCamera()
    {
        return SkillManager.Instance.IsPushSkillUseCamera();
    }

    public void EndSkill()
    {
        SkillManager.Instance.EndSkill();
    }

    public void InitSkillPrefab( int roleIndex, int petID ,int driveID, bool isDriver)
    { 
        SkillManager.Instance.InitSkillPrefab(roleIndex, petID, driveID, isDriver);
    }

    public bool UseDriverSkill(SkillV2 skill)
    {
        return SkillManager.Instance.UseDriverSkill(skill);
    }

    public bool UseSkill(SkillV2 skill)
    {
        return SkillManager.Instance.UseSkill(skill);
    }

    public bool UsePetSkill(SkillV2 skill)
    {
        return SkillManager.Instance.UsePetSkill(skill);
    }

    public bool IsYiJiBiSha()
    { 
        return SkillManager.Instance.isYiJiBiSha;
    }

    public Vector3 GetYiJiBiShaCameraPos()
    {
        return SkillManager.Instance.GetCameraPosition();
    }

    public float GetYiJiBiShaLookHeight()
    {
        return SkillManager.Instance.yijibishalookheight;
    }

    public bool UseDriveAttack(SkillV2 skill)
    {
        return SkillManager.Instance.UseDriveAttack(skill);
    }
}
