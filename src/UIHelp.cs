/*
 * Two NGUI widget helpers. UIWeaponIcon switches a slot between an icon with its mask and optional
 * fragment marker, and a label object. UIWidgetColorCtrl grays out or restores every UISprite and,
 * optionally, every UILabel under its GameObject. It uses colors and sprite names captured on
 * first use and disables its collider while gray.
 */
using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// 武器边框
/// </summary>
public class UIWeaponIcon : MonoBehaviour
{
    public UISprite m_icon;
    public UISprite m_mask;
    public GameObject m_lblObj;
    public GameObject m_debris;

    // Use this for initialization
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {

    }

    /// <summary>
    /// A null icon or mask keeps the current sprite name, and the fragment object is toggled only
    /// when assigned.
    /// </summary>
    public void SetInfo(string icon, string mask, bool bDebris = false)
    {
        SafeGameObject.SetActiveSafe(m_icon.gameObject, true);
        SafeGameObject.SetActiveSafe(m_lblObj, false);
        if (icon != null)
        {
            m_icon.spriteName = icon;
        }
        if (mask != null)
        {
            m_mask.spriteName = mask;
        }
        //这里再搞一级碎片状态
        if(m_debris)
        {
            SafeGameObject.SetActiveSafe(m_debris, bDebris);
        }
    }

    /// <summary>
    /// Hides the icon and shows the label object instead; SetInfo reverses this.
    /// </summary>
    public void SetExp()
    {
        SafeGameObject.SetActiveSafe(m_icon.gameObject, false);
        SafeGameObject.SetActiveSafe(m_lblObj, true);
    }
}
public class UIWidgetColorCtrl : MonoBehaviour
{

    #region exposed to editor

    /// <summary>
    /// When set, graying tints sprites black and restoring puts back their captured colors.
    /// Otherwise sprites are swapped to one fixed sprite and later get their captured names back.
    /// </summary>
    public bool isSetSprColor = false;
    public bool isChangeLable = false;

    [SerializeField]
    private bool isShowRedPoint = false;
    [SerializeField]
    private UISprite sprRedPoint;

    #endregion


    #region local warp property
    UISprite[] mSprs;
    List<Color> colsSpr;
    string[] nameSprs;
    /// <summary>
    /// Collects child sprites and records their colors and names on first access only, which is the
    /// first SetColor call; whatever state they have then is what restoring returns to.
    /// </summary>
    UISprite[] sprs
    {
        get
        {
            if (mSprs == null)
            {
                mSprs = gameObject.GetComponentsInChildren<UISprite>();
                if (mSprs.Length > 0)
                {
                    nameSprs = new string[sprs.Length];
                    colsSpr = new List<Color>();
                    for (int i = 0; i < sprs.Length; i++)
                    {
                        colsSpr.Add(sprs[i].color);
                        nameSprs[i] = sprs[i].spriteName; 
                    }
                }
            }

            return mSprs;
        }
    }

    UILabel[] mLabs;
    List<Color> colsLab;

    /// <summary>
    /// Records label colors the same way, once, on first access.
    /// </summary>
    UILabel[] labs
    {
        get
        {
            if (mLabs == null)
            {
                mLabs = gameObject.GetComponentsInChildren<UILabel>();
                if (mLabs.Length > 0)
                {
                    colsLab = new List<Color>();
                    for (int i = 0; i < labs.Length; i++)
                    {
                        colsLab.Add(labs[i].color);
                    }
                }
            }

            return mLabs;
        }
    }
    #endregion

    
    #region local method
    void Start()
    {
        // Without isShowRedPoint the red point is hidden here and SetColor never touches it.
        if(!isShowRedPoint && sprRedPoint)
		{
			sprRedPoint.enabled = false;
		}
	}
	
	/// <summary>
	/// Disabling the collider while gray stops the widget receiving clicks. Labels change only with
	/// isChangeLable, and the red point follows the gray state only when isShowRedPoint is set.
	/// </summary>
	public void SetColor(bool isGray)
    {
        if (collider)
        {
            collider.enabled =  !isGray;
        }
        if(isShowRedPoint && sprRedPoint)
		{
			sprRedPoint.enabled = !isGray;
		}

        for (int i = 0; i < sprs.Length; i++)
        {
            if (isGray)
            {
				//set sprite to gray
				if(isSetSprColor )
				{
					sprs[i].color = new Color(0,0,0,1);
				}
                else
				{
					sprs[i].spriteName = "common_13_4";
				}
            }
            else
			{

				if(isSetSprColor)
				{
					sprs[i].color = colsSpr[i];
				}
				else
				{
                	sprs[i].spriteName = nameSprs[i];
				}
            }
        }
        if (isChangeLable)
        {
            for (int i = 0; i < labs.Length; i++)
            {
                if (isGray)
                {
                    labs[i].color = Color.gray;
                }
                else
                {
                    labs[i].color = colsLab[i];
                }
            }
        }
    }
    
    #endregion

}
