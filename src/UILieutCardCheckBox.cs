/*
 * Holds one tab header for a card category, either hero type or camp. A click asks UILieutCardCtrl
 * to switch to this box's lcType. Refresh shows the selected look, filled with the passed icon,
 * description and hero-type text, only when the passed type equals lcType. Otherwise it shows the
 * unselected look and keeps the old text.
 */
using UnityEngine;



public enum LieutCardType{
    HeroType,
    Camp,
}
public class UILieutCardCheckBox : MonoBehaviour {
    [SerializeField]
    LieutCardType lcType;
    [SerializeField]
    GameObject goBySelected;
    [SerializeField]
    GameObject goDontSelected;

    [SerializeField]
    UISprite sprIcon;
    [SerializeField]
    UILabel labHeroType;
    [SerializeField]
    UILabel labDesc;

    void OnClick()
    {
        UILieutCardCtrl.instance.BtnTitle(lcType);
    }

    public void Refresh(LieutCardType lct ,string icon = "", string desc = "",string heroType ="")
    {
        if (lcType != lct)
        {
            SafeGameObject.SetActiveSafe(goBySelected, false);
            SafeGameObject.SetActiveSafe(goDontSelected, true);
        }
        else {
            sprIcon.spriteName = icon;
            labDesc.text = desc;
            if(labHeroType){
                labHeroType.text = heroType;
            }
            SafeGameObject.SetActiveSafe(goBySelected, true);
            SafeGameObject.SetActiveSafe(goDontSelected, false);

        }
    }
}
