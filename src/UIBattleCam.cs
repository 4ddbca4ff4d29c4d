/*
 * Publishes a UICamera through a static field in Awake, taking it from the inspector or else from
 * this GameObject.
 */
using UnityEngine;

public class UIBattleCam : MonoBehaviour
{
	public UICamera mUiCam;

	public static UICamera uiCam;

	private void Awake()
	{
		if (this.mUiCam == null)
		{
			this.mUiCam = base.GetComponent<UICamera>();
		}
		UIBattleCam.uiCam = this.mUiCam;
	}

	private void Start()
	{
	}

	private void Update()
	{
	}
}
