/*
 * Runs the short camera cutscene for a collected push item. OnStart moves this rig onto the target
 * transform, stores the item type, clip index, story id and enemy list, freezes the player in a
 * standing pose and sets PlayerControl.isPushCameraPlaying. ShowWhiteScreen then switches to
 * pushCamera, and PlaySelectAni plays the character's select-role animation while the rig's clip
 * is held. ReleaseSkill restores the follow camera, resumes the run and clears the flag.
 * ShowDriver and ShowPushEnemy act on the state that OnStart saved, so OnStart must run first.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class PushItemCamera : MonoBehaviour
{
    public Animation ani;
    public AnimationClip[] clips;
    public Camera pushCamera;
    private GamePushItem.PushType pushType;
    private int id;
	private int storyId;

	/// <summary>
	/// Hides pushCamera and stops ani first so a previous cutscene does not carry over. id later
	/// indexes clips, so it must be within clips' range.
	/// </summary>
	public void OnStart(Transform target, GamePushItem.PushType pushType, int id, int storyId, List<EnemyControl> pushEnemyList)
    {
		pushCamera.gameObject.SetActive (false);
        ani.Stop();
        transform.position = target.position;
        transform.rotation = target.rotation;
        this.pushType = pushType;
        this.id = id;
		this.storyId = storyId;
		this.pushEnemyList = pushEnemyList;
        // The Stand trigger, the isStand bool and StopRun together hold the player still while the
        // cutscene plays.
        PlayerControl.Instance.OnAnimatorPlay(PlayerControl.Instance, AnimatorEventType.Stand, 0);
        PlayerControl.Instance.characterModelCtrl.aniControl.SetBool("isStand", true);
        PlayerControl.Instance.StopRun();
        ShowWhiteScreen();
		PlayerControl.Instance.isPushCameraPlaying = true;
	}

    public void ShowWhiteScreen()
    {
        ChangeWeapon();
        // ShowPushCamera is only reached when GameHelper.isGame is false.
        if (GameHelper.isGame)
        {
        }
        else
            ShowPushCamera();
    }

    private void ShowPushCamera()
    {
        CameraFollow.Instance.cam.gameObject.SetActive(false);
        pushCamera.gameObject.SetActive(true);
        StartCoroutine("PlaySelectAni");
    }

    /// <summary>
    /// Setting the clip's speed to 0 before Play holds the rig's clip at its start until the
    /// character animation has finished. The speed is then set back to 1 so the clip plays on.
    /// </summary>
    IEnumerator PlaySelectAni()
    {
        // A seated driver is hidden and isRider is cleared so the character can stand. ShowDriver
        // reverses this.
        if (PlayerControl.Instance.shipsContrl.isHaveDriver)
        {
            PlayerControl.Instance.shipsContrl.OpenningHideDriver();
            PlayerControl.Instance.characterModelCtrl.aniControl.SetBool("isRider", false);
            PlayerControl.Instance.OnAnimatorPlay(PlayerControl.Instance, AnimatorEventType.Stand, 0);
        }
        ani[clips[id].name].speed = 0;
        ani.Play(clips[id].name);
        yield return new WaitForSeconds(0.5f);
		PlayerControl.Instance.characterModelCtrl.aniControl.playSelectRoleAni(PlayerControl.Instance.equipId);
		PlayerControl.Instance.characterModelCtrl.PlayWeaponEffectInGame(PlayerControl.Instance.equipId);
		// Waits one frame so the animator has entered the select-role state before its length is
		// read. Without this, the wait would use the previous state's length.
		yield return 1;
        AnimatorStateInfo info = PlayerControl.Instance.characterModelCtrl.aniControl.animator.GetCurrentAnimatorStateInfo(0);
        yield return new WaitForSeconds(info.length);
		PlayerControl.Instance.OnAnimatorPlay(PlayerControl.Instance, AnimatorEventType.Stand, 0);
		PlayerControl.Instance.characterModelCtrl.HideWeaponEffectInGame();
        ani[clips[id].name].speed = 1;

    }

    private void ChangeWeapon()
    {
		if (pushType == GamePushItem.PushType.武器)
        {
			if (UPanelBase<GameRunUI>.Instance)
            {
			}

        }
		else if (pushType == GamePushItem.PushType.宠物)
        {
            if (UPanelBase<GameRunUI>.Instance)
            {
            }

        }
		else if (pushType == GamePushItem.PushType.一击必杀)
        {
            if (UPanelBase<GameRunUI>.Instance)
            {
            }

        }

        // Runs for every pushType so the select animation plays at normal speed. ReleaseSkill sets
        // Speed back to 0.
        PlayerControl.Instance.characterModelCtrl.aniControl.Speed = 1;
    }

    /// <summary>
    /// Deactivates this whole rig and returns to the follow camera. The player keeps standing when
    /// isDefendEnemyStop is set or the level is a run-after level, and the run restarts only if not
    /// defend-stopped. Otherwise the run animation resumes. The playing flag is cleared in every
    /// case.
    /// </summary>
    public void ReleaseSkill()
    {
        gameObject.SetActive(false);
        CameraFollow.Instance.cam.gameObject.SetActive(true);
        PlayerControl.Instance.characterModelCtrl.aniControl.Speed = 0;
        if (PlayerControl.Instance.isDefendEnemyStop || LevelModelManager.Instance.IsRunAfterLevel())
        {
            PlayerControl.Instance.OnAnimatorPlay(PlayerControl.Instance, AnimatorEventType.Stand, 0);
            PlayerControl.Instance.characterModelCtrl.aniControl.SetBool("isStand", true);
            if (!PlayerControl.Instance.isDefendEnemyStop)
                PlayerControl.Instance.RestRun();
        }
        else
        {
            PlayerControl.Instance.OnAnimatorPlay(PlayerControl.Instance, AnimatorEventType.Run, 0);
            PlayerControl.Instance.characterModelCtrl.aniControl.SetBool("isStand", false);
            PlayerControl.Instance.RestRun();
        }
		PlayerControl.Instance.isPushCameraPlaying = false;
    }

    public void ShowDriver()
    {
        if (PlayerControl.Instance.shipsContrl.isHaveDriver)
        {
            PlayerControl.Instance.characterModelCtrl.aniControl.SetBool("isRider", true);
            PlayerControl.Instance.shipsContrl.OpenningShowDriver();
        }
    }

	private List<EnemyControl> pushEnemyList;

	/// <summary>
	/// Calls CreateEnemy(null) on each enemy passed to OnStart. This needs OnStart to have run, or
	/// pushEnemyList is null.
	/// </summary>
	public void ShowPushEnemy()
	{
        for (int i = 0; i < pushEnemyList.Count; i++)
        {
            pushEnemyList[i].CreateEnemy(null);
        }
	}

	public void ShowStory()
	{
	}
}
