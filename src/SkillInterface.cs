using UnityEngine;

/// <summary>
/// What the game scene asks of the skills; SkillManager hands its implementation to GameControl.
/// </summary>
public interface SkillInterface
{
    bool IsDoubleAttack();
    bool IsPushSkillUseCamera();
    void EndSkill();
    void InitSkillPrefab(int roleIndex, int petID, int driveID, bool isDriver);
    bool UseDriverSkill(SkillV2 skill);
    bool UseSkill(SkillV2 skill);
    bool UsePetSkill(SkillV2 skill);
    bool IsYiJiBiSha();
    Vector3 GetYiJiBiShaCameraPos();
    float GetYiJiBiShaLookHeight();
    bool UseDriveAttack(SkillV2 skill);
}
