/*
 * Shows a looping skill demo for a role or pet item. Show creates the single instance from
 * Resources on first use. ShowModel loads the model and its matching PreviewSkill prefab, then
 * starts two coroutines. CheckRendererActive tears everything down once the video object goes
 * inactive. OnSkillUpdate repeats a cycle: idle pose, camera clip, cast animation, skill playback,
 * then a pause. Pickups spawned by the skill collect in pickupList and are destroyed at the start
 * of each cycle and on teardown.
 */
using UnityEngine;
using System.Collections.Generic;
using System.Collections;

/// <summary>
/// 技能预览场景
/// </summary>
public class PreviewSkillScene : MonoBehaviour {
	
	/// <summary>
	/// Assigned by the first Show call and reused by later calls.
	/// </summary>
	public static PreviewSkillScene instance;
	
	public Camera m_camera;
	
	public Animation cameraAnim;
	public string[] roleCameraAnimNames;
	public string[] petCameraAnimNames;
	
	public float waitTime;
	
	private const string c_layer = "Preview";
	
	/// <summary>
	/// Multiplies the pet model's local scale once per ShowModel.
	/// </summary>
	public float petScale = 1f;
	
	/// <summary>
	/// The preview stays alive only while this object is active in the hierarchy.
	/// </summary>
	private GameObject m_objVideo;
	
	private GameObject model;
	private UDataType curDataType;
	
	private PlayerModelController playerModelController;
	private PetModelController petModelController;
	private AnimatorControl aniControl;
	
	private PreviewSkill curPreviewSkill;
	
	private int playerId;
	private int weaponId;
	private int petId;
	
	private List<GameObject> pickupList = new List<GameObject>();
	
	public static void Show(GameObject objVideo, int itemID) {
		if(instance == null) {
			instance = GameObject.Instantiate (Resources.Load<PreviewSkillScene> ("Preview/PreviewSkillScene"));
		}
		if(instance != null) {
			instance.ShowModel(objVideo, itemID);
		}
	}
	
	public void ShowModel(GameObject objVideo, int itemID) {
		gameObject.SetActive (true);
		m_objVideo = objVideo;
		// Stops the previous cycle and watcher before DestroyModel removes the objects they use.
		StopAllCoroutines();
		StartCoroutine ("CheckRendererActive");
		DestroyModel();
		// Only ROLE and pet item types load a model here.
		curDataType = DataManager.getTypeByID(itemID);
		switch(curDataType) {
			case UDataType.ROLE:
				ShowPlayerModel(itemID);
				break;
			case UDataType.pet:
				ShowPetModel(itemID);
				break;
		}
		model.transform.parent = transform;
		model.transform.localPosition = Vector3.zero;
		model.transform.localRotation = Quaternion.identity;
		if(curDataType == UDataType.pet) {
			model.transform.localScale *= petScale;
		}
		model.SetActive(true);
		curPreviewSkill.transform.parent = transform;
		curPreviewSkill.transform.position = model.transform.position + model.transform.forward * curPreviewSkill.startDistance;
		StartCoroutine ("OnSkillUpdate");
	}
	
	private void ShowPlayerModel(int itemID) {
		var rM = GameModelHelper.getGameModelHelperByItemIDStart(ItemIDCustom.model);
		if (rM == null) return;
		var m = rM.loadModle(itemID);
		if (m.modelObj == null) return;
		model = m.modelObj;
		playerModelController = model.GetComponent<PlayerModelController>();
		
		// The player id is the item's offset from the ItemIDCustom.model base, and the weapon
		// comes from saved game data.
		playerId = itemID - (int)ItemIDCustom.model;
		weaponId = UGameDataManager.getVali(GameData.Weapon_Id);
		playerModelController.InitFromUI (playerId);
		playerModelController.PutOnEquipInGame(weaponId);
		
		aniControl = playerModelController.aniControl;
		
		// The prefab path uses the 1-based player number and the weapon id, so player 0 with
		// weapon 2 loads "PreviewSkill/PreviewSkill1_2".
		GameObject preview = GameObject.Instantiate(Resources.Load<GameObject>("PreviewSkill/PreviewSkill" + (playerId+1) + "_" + weaponId));
		// Kept inactive until ShowSkill activates it.
		preview.SetActive(false);
		curPreviewSkill = preview.GetComponent<PreviewSkill>();
	}
	
	private void ShowPetModel(int itemID) {
		var rM = GameModelHelper.getGameModelHelperByItemIDStart(ItemIDCustom.item);
		if (rM == null) return;
		var m = rM.loadModle(itemID, false, "pet");
		if (m.modelObj == null) return;
		model = m.modelObj;
		petModelController = model.GetComponent<PetModelController>();
		// Pet items come three per pet, one per level: offset 7 gives pet 2 at level 1.
		petId = (itemID - (int)ItemIDCustom.item) / 3;
		petModelController.petLevel = (itemID - (int)ItemIDCustom.item) % 3;
		petModelController.InitFromUI(petId);
		aniControl = petModelController.aniControl;
		
		GameObject preview = GameObject.Instantiate(Resources.Load<GameObject>("PreviewSkill/petPreviewSkill" + (petId+1)));
		preview.SetActive(false);
		curPreviewSkill = preview.GetComponent<PreviewSkill>();
		curPreviewSkill.transform.parent = transform;
		curPreviewSkill.transform.position = model.transform.position + model.transform.forward * curPreviewSkill.startDistance;
	}

	/// <summary>
	/// Checks once per frame until the video object is inactive, then destroys the model and hides
	/// the scene.
	/// </summary>
	private IEnumerator CheckRendererActive() {
		while(m_objVideo.activeInHierarchy) {
			yield return 1;
		}
		DestroyModel();
        gameObject.SetActive(false);
	}
	
	private IEnumerator OnSkillUpdate() {
		while(true) {
			// 待机动作
			if(curDataType == UDataType.ROLE) {
				playerModelController.PlayWeaponStand(weaponId);
			}else if(curDataType == UDataType.pet) {
				if(!string.IsNullOrEmpty(curPreviewSkill.defaultAnimatorName))
				aniControl.Play(curPreviewSkill.defaultAnimatorName);
			}
			// Holds the idle pose for the skill prefab's own waitTime.
			yield return new WaitForSeconds(curPreviewSkill.waitTime);
			// 清除金币
			DestroyPickups();
			if(curDataType == UDataType.ROLE) {
				// Two weapons per player with weapon IDs starting at 1: player 1 with weapon 2 gives
				// index 3; weapon 0 (none) has no clip.
				int index = playerId * 2 + (weaponId - 1);
				if(index >= 0 && index < roleCameraAnimNames.Length && !string.IsNullOrEmpty(roleCameraAnimNames[index])) {
					cameraAnim.Stop();
					cameraAnim.Play(roleCameraAnimNames[index]);
				}
			}else if(curDataType == UDataType.pet){
				// Plays a camera clip only when the pet has a non-empty entry.
				if(petId < petCameraAnimNames.Length && !string.IsNullOrEmpty(petCameraAnimNames[petId])) {
					cameraAnim.Stop();
					cameraAnim.Play(petCameraAnimNames[petId]);
				}
			}
			// Starts the selection animation, waits until a state tagged WeaponSelect begins,
			// plays the weapon effect, then waits until that state ends.
			if(curDataType == UDataType.ROLE) {
				aniControl.playSelectRoleAni(weaponId);
				while(!aniControl.animator.GetCurrentAnimatorStateInfo(0).IsTag("WeaponSelect")) {
					yield return 1;
				}
				playerModelController.PlayWeaponEffectInGame(weaponId);
				while(aniControl.animator.GetCurrentAnimatorStateInfo(0).IsTag("WeaponSelect")) {
					yield return 1;
				}
			}else if(curDataType == UDataType.pet){
				// Waits until the named state is entered, then waits while the current state
				// carries the PreviewSkill tag.
				if(!string.IsNullOrEmpty(curPreviewSkill.roleAnimatorName)) {
					aniControl.Play(curPreviewSkill.roleAnimatorName);
					while(!aniControl.animator.GetCurrentAnimatorStateInfo(0).IsName(curPreviewSkill.roleAnimatorName)) {
						yield return 1;
					}
					while(aniControl.animator.GetCurrentAnimatorStateInfo(0).IsTag("PreviewSkill")) {
						yield return 1;
					}
				}
			}
			ShowSkill();
			// Advances the skill once per frame until it reports it has finished.
			while(!curPreviewSkill.OnUpdate ()) {
				yield return 1;
			}
			curPreviewSkill.gameObject.SetActive(false);
			// The scene's own pause between cycles, separate from the skill's idle waitTime.
			yield return new WaitForSeconds(waitTime);
		}
	}
	
	private void ShowSkill() {
		curPreviewSkill.gameObject.SetActive (true);
		// Passing AddPickup means every spawned pickup lands in pickupList.
		curPreviewSkill.OnStart (model.transform,AddPickup);
	}
	
	private void AddPickup(GameObject obj) {
		pickupList.Add(obj);
	}
	
	/// <summary>
	/// Clears the pickups, the skill object and the model, and sets model to null.
	/// </summary>
	private void DestroyModel() {
		DestroyPickups();
		if(curPreviewSkill) {
			Destroy(curPreviewSkill.gameObject);
		}
		
		if(model) {
			Destroy(model);
			model = null;
		}
	}
	
	private void DestroyPickups() {
		// Removes pickups from the front until the list is empty.
		while(pickupList.Count>0) {
			Destroy(pickupList[0]);
			pickupList.RemoveAt(0);
		}
	}
}
