/*
 * Shows one hero slot of a finished task: the portrait, the level as Lv followed by the number,
 * the experience gained as a plus sign and number, and the experience bar. When no hero matches
 * the id, the labels are hidden, the portrait gets a single-space sprite name and the bar drops to
 * 0.
 */
using UnityEngine;

public class UIDetailHero : MonoBehaviour {

    public UISprite Photo;

    public UILabel LabelLevel;
    public UILabel LabelExpAdd;
    public UILabel LabelExp;

    public UISlider ExpBar;


	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}

    public void UpdateUI(int heroId, int ExpAdd)
    {
        HeroData hero = HeroManager.instance.getHeroByGuid(heroId);

        if (hero != null)
        {
            SafeGameObject.SetActiveSafe(LabelLevel.gameObject, true);
            SafeGameObject.SetActiveSafe(LabelExpAdd.gameObject, true);
            SafeGameObject.SetActiveSafe(LabelExp.gameObject, true);

            // ExpAdd is shown exactly as passed, so 0 reads +0.
            LabelExpAdd.text = "+" + ExpAdd;

            Photo.spriteName = hero.icon;
            LabelLevel.text = string.Format("Lv{0}", hero.level);

            ExpBar.value = hero.getPercentByEXP();
        }
        else
        {
            SafeGameObject.SetActiveSafe(LabelLevel.gameObject, false);
            SafeGameObject.SetActiveSafe(LabelExpAdd.gameObject, false);
            SafeGameObject.SetActiveSafe(LabelExp.gameObject, false);

            Photo.spriteName = " ";

            ExpBar.value = 0;
        }
    }
}
