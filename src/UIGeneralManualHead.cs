/*
 * Holds one catalogue entry: SetData records the template id, and Show and Hide toggle the entry's
 * active state; the label, sprite and star references go unused here.
 */
using System.Collections.Generic;
using UnityEngine;

public class UIGeneralManualHead : MonoBehaviour
{
	public UILabel name;
	public UISprite icon;
	public UIGrid starGrid;
	public GameObject unknownStar;
	public GameObject unknownIcon;
	public List<GameObject> starLst = new List<GameObject>();
	public UILabel damageExlbl;
	private int m_templateID;

	public void SetData (int _id)
	{
		m_templateID = _id;
	}

	public void Show ()
	{
		SafeGameObject.SetActiveSafe (gameObject, true);
	}

	public void Hide ()
	{
		SafeGameObject.SetActiveSafe (gameObject, false);
	}
}
