/*
 * Builds one display model for each non-zero ID in GlobalData.UI_GOD_GENERAL_ID, keeps them all
 * hidden, and shows at most one at a time together with the bk backdrop. Setup is lazy: HasGeneral
 * and showGeneral(int) call DoInit, which runs Init once. Init reads the player scale captured in
 * Start, so those calls rely on Start having run. The three dictionaries share the same ID keys
 * and are filled together. Separately, Update plays a stand animation on the player when a press
 * and release ends with the mouse over PlayerUI's collider.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class GeneralShowUI : MonoBehaviour
{
	/// <summary>
	/// Set in Awake and cleared in OnDestroy, so it is null before Awake and after destruction.
	/// </summary>
	public static GeneralShowUI instance;
	public GameObject sceneGameObj;//home舞台
	public GameObject bk;
	private Hero player;
	[SerializeField]
	private General generalPrefab;
	private Ray m_ray;
	/// <summary>
	/// Set on the frame a key or mouse button goes down and cleared when the release is handled in
	/// Update, so one press leads to at most one raycast.
	/// </summary>
	private bool m_keyDown;

	/// <summary>
	/// All three maps are keyed by template ID, and Init adds to them together, so a key present in
	/// one is present in the others.
	/// </summary>
	private Dictionary<int, General> m_uiGeneralList = new Dictionary<int, General>();
	private Dictionary<int, Hero> m_heroList = new Dictionary<int, Hero>();
	private Dictionary<int, HeroData> m_heroDataList = new Dictionary<int, HeroData>();

	private Quaternion defaultRotation = new Quaternion(0, 180, 0, 0);

	void OnDestroy()
	{
		m_uiGeneralList.Clear();
		m_heroList.Clear();
		m_heroDataList.Clear();
		sceneGameObj = null;
		instance = null;
	}

	void Awake()
	{
		instance = this;
	}

	void Start()
	{
		player = PlayerUI.Instance.myPlayer;
	}

	bool bInit { get; set; }
	/// <summary>
	/// bInit guards Init so the models are built only on the first call; nothing shown here resets
	/// bInit.
	/// </summary>
	public void DoInit()
	{
		if (bInit)
			return;
		bInit = true;
		Init();
	}

	private void Init()
	{
		m_uiGeneralList.Clear();
		m_heroList.Clear();
		m_heroDataList.Clear();

		// Entries equal to 0 are skipped. Any other ID must appear only once, because
		// Dictionary.Add at the end of the loop throws ArgumentException on a repeated key.
		for (int i = 0; i < GlobalData.UI_GOD_GENERAL_ID.Length; i++)
		{
			int tempid = GlobalData.UI_GOD_GENERAL_ID[i];
			if (tempid == 0) continue;
			General general = KMTools.AddChild<General>(this.gameObject, this.generalPrefab, false, true);
			SafeGameObject.SetActiveSafe(general.gameObject, true);
			general.name = "General_" + tempid;
			// Each clone takes the prefab's local position and rotation, so all generals sit at
			// the same spot under this object.
			general.transform.localPosition = this.generalPrefab.transform.localPosition;
			general.transform.localRotation = this.generalPrefab.transform.localRotation;

			HeroData data = addGeneral(tempid, general);

			Hero hero = general.m_hero;
			hero.templateID = tempid;
			hero.setStandAni();
			Quaternion q = hero.myTransform.rotation;
			q.y = 180;
			hero.myTransform.rotation = q;
			// Copies the scale of the player captured in Start.
			hero.myTransform.localScale = player.myTransform.localScale;

			m_uiGeneralList.Add(tempid, general);
			m_heroList.Add(tempid, hero);
			m_heroDataList.Add(tempid, data);
		}

		// The backdrop and all freshly built generals start hidden until showGeneral(int) picks
		// one.
		hideGeneral();
	}

	void Update()
	{
		// A press only arms m_keyDown. The ray test runs on a later frame with no key held, and
		// only while UIManager reports all UI hidden; until then the flag stays armed.
		if (Input.anyKeyDown)
		{
			m_keyDown = true;
		}
		else if (!Input.anyKey || Input.GetKeyDown(KeyCode.Escape))
		{
			if (m_keyDown && UIManager.IsAllHide())
			{
				m_keyDown = false;
				if (Camera.main == null) return;
				m_ray = Camera.main.ScreenPointToRay(Input.mousePosition);
				RaycastHit hit;
				// The ray starts at the mouse position and is tested only against the PlayerUI
				// collider, up to 4 units away.
				if (PlayerUI.Instance && PlayerUI.Instance.gameObject.collider.Raycast(m_ray, out hit, 4.0f))
				{
					PlayerUI.Instance.myPlayer.setStandFreeAni();
				}
			}
		}
	}

    /// <summary>
    /// Parses the template into a new HeroData and equips its equipmentId, passing 0 for the other
    /// three LocalEquipData values. It then builds the model from the template's resname with UI
    /// appended, so a resname of abc loads abcUI.
    /// </summary>
    private HeroData addGeneral(int templateID , General hero)
    {
        HeroData myData = new HeroData();
        myData.parseData(templateID);

        EquipmentItem weapon = new EquipmentItem(new LocalEquipData(myData.equipmentId, 0, 0, 0));
        myData.equipmentList.SwitchItem(weapon, false);

        hero.m_data = myData;

        String resName = StaticHero.Instance().getStr(templateID, "resname");
		resName += "UI";
        hero.CreateCharacterUIShow(resName);

		return myData;
    }

	/// <summary>
	/// Builds the generals on first use, then scans the keys one by one; the result is the same as
	/// m_heroDataList.ContainsKey(templateID).
	/// </summary>
	public bool HasGeneral(int templateID)
	{
		DoInit();
		bool result = false;
		foreach (KeyValuePair<int, HeroData> pair in this.m_heroDataList)
		{
			if (pair.Key == templateID)
			{
				result = true;
				break;
			}
		}
		return result;
	}

	/// <summary>
	/// Hides every general first, so at most one stays visible. For an unknown ID it returns null
	/// but still shows bk and resets the rotations.
	/// </summary>
	public GameObject showGeneral(int templateID)
	{
		DoInit();
		GameObject result = null;
		this.hideGeneral();
		if (this.m_uiGeneralList.ContainsKey(templateID))
		{
			result = this.m_uiGeneralList[templateID].gameObject;
			SafeGameObject.SetActiveSafe(result, true);
			this.m_heroList[templateID].setStandFreeAni2();
		}
		this.bk.SetActive(true);
		this.resetRotation();
		return result;
	}

	public void hideGeneral()
	{
		this.bk.SetActive(false);
		foreach (KeyValuePair<int, General> current in this.m_uiGeneralList)
		{
			SafeGameObject.SetActiveSafe(current.Value.gameObject, false);
		}
	}
	/// <summary>
	/// Zeroes x, y and z of the player's local rotation quaternion while keeping w, then resets the
	/// generals' rotations; which generals are visible is left unchanged.
	/// </summary>
	public void showGeneral()
	{
		DoInit();
		Hero hero = PlayerUI.Instance.myPlayer;
		Quaternion qu = hero.transform.localRotation;
		qu.x = 0;
		qu.y = 0;
		qu.z = 0;
		hero.transform.localRotation = qu;
		this.resetRotation();
	}

	/// <summary>
	/// Puts every general back to defaultRotation, so the one shown next starts from the same
	/// rotation.
	/// </summary>
	private void resetRotation()
	{
		foreach (KeyValuePair<int, General> current in this.m_uiGeneralList)
		{
			current.Value.transform.localRotation = defaultRotation;
		}
	}

	public void hideScene()
	{
		if (sceneGameObj)
			SafeGameObject.SetActiveSafe(this.sceneGameObj, false);
	}

	public void showScene()
	{
		if (sceneGameObj)
			SafeGameObject.SetActiveSafe(this.sceneGameObj, true);
	}

	/// <summary>
	/// Walks char, then mod, to tint the body grey at 0.16. If a Hero is found under char, its wp
	/// and wp2 weapon children get the same colour. A missing child only skips that step.
	/// </summary>
	public void setBlack(Transform trans)
	{
		Transform rootTrans = trans.FindChild("char");
		if (rootTrans != null)
		{
			Transform bodyTrans = rootTrans.FindChild("mod");
			if (bodyTrans != null)
			{
				Color color = new Color();
				color.r = 0.16f;
				color.g = 0.16f;
				color.b = 0.16f;
				bodyTrans.renderer.material.SetColor("_Color", color);

				Hero hero = rootTrans.GetComponentInChildren<Hero>();
				if (hero != null)
				{
					Transform weaponTrans = hero.m_rightHand.transform.Find("wp");
					Transform weaponTrans2 = hero.m_leftHand.transform.Find("wp2");
					if (weaponTrans != null)
					{
						weaponTrans.renderer.material.SetColor("_Color", color);
					}
					if (weaponTrans2 != null)
					{
						weaponTrans2.renderer.material.SetColor("_Color", color);
					}
				}
			}
		}
	}
	/// <summary>
	/// Same walk as setBlack with the lighter grey 0.45; here the body colour goes through
	/// material.color, which Unity maps to _Color.
	/// </summary>
	public void setWhite(Transform trans)
	{
		Transform rootTrans = trans.FindChild("char");
		if (rootTrans != null)
		{
			Transform bodyTrans = rootTrans.FindChild("mod");
			if (bodyTrans != null)
			{
				Color color = new Color();
				color.r = 0.45f;
				color.g = 0.45f;
				color.b = 0.45f;
				bodyTrans.renderer.material.color = color;

				Hero hero = rootTrans.GetComponentInChildren<Hero>();
				if (hero != null)
				{
					Transform weaponTrans = hero.m_rightHand.transform.Find("wp");
					Transform weaponTrans2 = hero.m_leftHand.transform.Find("wp2");
					if (weaponTrans != null)
					{
						weaponTrans.renderer.material.SetColor("_Color", color);
					}
					if (weaponTrans2 != null)
					{
						weaponTrans2.renderer.material.SetColor("_Color", color);
					}
				}
			}
		}
	}
}
