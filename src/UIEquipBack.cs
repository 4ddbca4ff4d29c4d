/*
 * Subclass of UIBaseShopBack whose constructor and methods have empty bodies.
 */
using UnityEngine;

public class UIEquipBack : UIBaseShopBack
{
	public UIEquipBack()
	{
	}

	private void Start()
	{
	}

	private void Update()
	{
	}

	public void UIUpdate()
	{
	}
}
