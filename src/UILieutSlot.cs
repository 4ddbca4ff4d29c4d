/*
 * Displays one card in the collection grid. Refresh switches between the unlocked and locked looks
 * according to item.isOpen and sets the stars. It clears the card's new flag on first display and
 * reports it to LieutCardManager. It also writes the stat bonus line for the category the
 * controller currently shows. Most references are checked for null before use.
 */
using UnityEngine;

using UnityEngine.UI;




public class UILieutSlot : MonoBehaviour
{
    [SerializeField]
    GameObject goUnlock;
    [SerializeField]
    GameObject goLock;

    [SerializeField]
    UISprite sprIcon;
    [SerializeField]
    UISprite sprIconGray;

    [SerializeField]
    UILabel labName;
    [SerializeField]
    UILabel labNameForLock;
    [SerializeField]
    UISprite[] sprsStar;
    [SerializeField]
    UIGrid grdStar;
    [SerializeField]
    UILabel labStarMark;
    [SerializeField]
    UILabel labHart;

    [SerializeField]
    GameObject goTipNew;

    /// <summary>
    /// Shows the first star sprites and hides the rest. For example, star 3 with 5 sprites shows 0
    /// to 2 and hides 3 and 4. A null entry stops the loop. The grid is then repositioned and the
    /// sprites are refreshed at once and again after 0.1 seconds.
    /// </summary>
    void SetStar(int star)
    {   
        if (sprsStar == null)
        {
            return;
        }
        if (sprsStar.Length < 1)
        {
            return;
        }
        for (int i = 0;i < sprsStar.Length;i++ )
        {           

            if(sprsStar[i] == null) break;

            if (i < star)
            {
                SafeGameObject.SetActiveSafe(sprsStar[i].gameObject, true);
            }
            else
            {
                SafeGameObject.SetActiveSafe(sprsStar[i].gameObject, false); 
            }
        }
        
        grdStar.enabled = true;
        grdStar.Reposition();
        SetSprsForStar();
        // Invoke finds the method by its name string, so renaming SetSprsForStar stops this
        // delayed call without a compile error.
        Invoke("SetSprsForStar",.1f);
    }
    /// <summary>
    /// Deactivates and reactivates the slot, then calls SetDirty on every star sprite.
    /// </summary>
    void SetSprsForStar()
    {
        SafeGameObject.SetActiveSafe(gameObject, false);
        SafeGameObject.SetActiveSafe(gameObject, true);

        for (int i = 0; i < sprsStar.Length; i++)
        {
            sprsStar[i].SetDirty();
        }
    }

    public void Refresh(HeroItem item)
    {
        // Set only for an open card with at least one star; it decides whether the bonus line is
        // shown.
        bool hasStar = false;
        if (goUnlock)
        {
            SafeGameObject.SetActiveSafe(goUnlock, item.isOpen);
        }
        if (goLock)
        {
            SafeGameObject.SetActiveSafe(goLock, !item.isOpen);
        }
        if (item.isOpen)
        {
            if (sprIcon)
            {
                sprIcon.enabled = true;
                sprIcon.spriteName = item.icon;
            }
            if (sprIconGray)
            {
                sprIconGray.enabled = false;
            }
            if (labStarMark)
            {
                labStarMark.enabled = false;
            }

            SetStar(item.star);
            if (item.star > 0)
            {
                hasStar = true;
            }

            if (goTipNew)
            {
                // The new marker shows only on the first Refresh after a card becomes new. isNew
                // is cleared at once and the template ID goes to RefreshLocalToLook, so the next
                // Refresh hides the marker.
                if (item.isNew)
                {
                    item.isNew = false;
                    SafeGameObject.SetActiveSafe(goTipNew, true);
                    LieutCardManager.instance.RefreshLocalToLook((int)item.templateID);
                }
                else
                {
                    SafeGameObject.SetActiveSafe(goTipNew, false);
                }
            }
        }
        else
        {
            if (sprIcon)
            {
                sprIcon.enabled = false;
            }
            if (sprIconGray)
            {
                sprIconGray.enabled = true;
            }
            if (labStarMark)
            {
                labStarMark.enabled = true;
            }

            // Locked cards show no stars and, because hasStar stays false, no bonus line.
            SetStar(0);
        }
        if (labHart)
        {
            if (hasStar)
            {
                labHart.enabled = true;

                float value = 0;
                string textType = string.Empty;
                string textProType = string.Empty;
                // The bonus follows the tab the controller shows: the hero-type bonus on the
                // hero-type tab, the camp bonus otherwise. The attribute description and its
                // formatted value fill the UI_TEXT_LIEUTSLOT_INCREASE pattern.
                if (UILieutCardCtrl.instance.curLieutCardType == LieutCardType.HeroType)
                {
                    value = item.propByHeroType.value;
                    textType = GlobalData.GetDesc(item.propByHeroType.pType);
                    textProType = GlobalFunc.ConvertValueToString(item.propByHeroType.pType, value);

                }
                else
                {
                    value = item.propByCamp.value;
                    textType = GlobalData.GetDesc(item.propByCamp.pType);
                    textProType = GlobalFunc.ConvertValueToString(item.propByCamp.pType, value);
                }                
                string text = TextDataManager.GetText("UI_TEXT_LIEUTSLOT_INCREASE");
                labHart.text = string.Format(text, textType,textProType);
            }
            else
            {
                labHart.enabled = false;
            }
        }

        // Both name labels are enabled and filled with the name whatever the lock state.
        if (labName)
        {
            labName.enabled = true;
            labName.text = item.name;
        }
        if (labNameForLock)
        {
            labNameForLock.enabled = true;
            labNameForLock.text = item.name;
        }


    }

}
