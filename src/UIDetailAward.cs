using UnityEngine;

public class UIDetailAward : MonoBehaviour {

    public UISprite Icon;

    public UILabel Empty;

    public UILabel LabelCount;

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}


    /// <summary>
    /// Fills one reward slot. A null award or an award with no icon shows the empty label in place
    /// of the icon.
    /// </summary>
    public void UpdateUI(FortressAward award, bool isFail)
    {
        if (award == null)
        {
            SafeGameObject.SetActiveSafe(Icon.gameObject, false);
            SafeGameObject.SetActiveSafe(Empty.gameObject, true);

            return;
        }

        string icon = award.GetAwardIcon();
        if (icon == string.Empty)
        {
            SafeGameObject.SetActiveSafe(Icon.gameObject, false);
            SafeGameObject.SetActiveSafe(Empty.gameObject, true);
        }
        else
        {
            // On a failed task, the count is a fifth with integer division, as FortressAward pays
            // it, so 7 shows as X1 and a count below 5 shows as empty.
            if (isFail)
            {
                if (award.awardCount / 5 == 0)
                {
                    SafeGameObject.SetActiveSafe(Icon.gameObject, false);
                    SafeGameObject.SetActiveSafe(Empty.gameObject, true);
                }
                else
                {
                    SafeGameObject.SetActiveSafe(Icon.gameObject, true);
                    SafeGameObject.SetActiveSafe(Empty.gameObject, false);

                    LabelCount.text = "X" + award.awardCount/5;
                    Icon.spriteName = icon;
                }
            }
            else
            {
                SafeGameObject.SetActiveSafe(Icon.gameObject, true);
                SafeGameObject.SetActiveSafe(Empty.gameObject, false);

                LabelCount.text =  "X" + award.awardCount;
                Icon.spriteName = icon;
            }
        }
    }
}
