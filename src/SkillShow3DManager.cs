/*
 * Runs a 3D preview of the main hero for UI screens. Awake instantiates the ShowSkillPlayer prefab
 * from Resources under this object and keeps its ShowSkill and Hero components. Show and Hide
 * toggle the serialized camera, PlaySkill forwards a skill ID to ShowSkill, and RefreshModel
 * copies the main hero's template and weapon onto the model.
 */
using UnityEngine;
/// <summary>
/// 负责UI界面的3D动态显示管理
/// </summary>
public class SkillShow3DManager : MonoBehaviour 
{
	SkillShow3DManager mInstance;
	
	[SerializeField]
	Camera myCamera; //主游戏摄像机
	
	[SerializeField]
	ShowSkill showPlayer;
	
	[SerializeField]
	Hero heroModel;
	
	Rect myRect = new Rect();
	
	/// <summary>
	/// Searches the scene on every access; nothing is cached.
	/// </summary>
	public static SkillShow3DManager instance
    {
		get
		{
			SkillShow3DManager mInstance = FindObjectOfType(typeof(SkillShow3DManager)) as SkillShow3DManager;
			return mInstance;
		}
	}

	void Awake()
	{
		GameObject obj = Resources.Load("Prefab/Player/ShowSkillPlayer") as GameObject;
		GameObject cube = Instantiate(obj) as GameObject;
		cube.transform.parent = transform;
		cube.transform.localPosition = Vector3.zero;
		cube.transform.localRotation = Quaternion.identity;
		showPlayer = cube.GetComponent<ShowSkill>();
		heroModel = cube.GetComponentInChildren<Hero>();
	}
	
	public void Show()
	{
		if(myCamera != null)
		{
			SafeGameObject.SetActiveSafe(myCamera.gameObject, true);
			
			// Viewport in normalized screen units: x from 0.008 to 0.468, y from 0.3 to 0.85.
			myRect.width = 0.46f;
			myRect.height = 0.55f;
			myRect.x = 0.008f;
          	myRect.y = 0.3f;
			
			myCamera.rect = myRect;
		}
	}
	
	public void Hide()
	{
		if(myCamera != null)
			SafeGameObject.SetActiveSafe(myCamera.gameObject, false);	
	}
	
	public void PlaySkill(int skillID)
	{
		if(showPlayer != null)
			showPlayer.Play(skillID);
	}
	
	public void RefreshModel()
	{
		HeroData data = MonoInstancePool.getInstance<HeroManager>().getMainHero();
		data.refreshProperty();
		heroModel.templateID = data.templateID;
		heroModel.setStandAni();
		heroModel.setWeapon(data, 8, true);
	}
}
