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
            // On a failed task, a count of exactly 1 shows as empty, and any other count is halved
            // with integer division, so 7 shows as X3.
            if (isFail)
            {
                if (award.awardCount == 1)
                {
                    SafeGameObject.SetActiveSafe(Icon.gameObject, false);
                    SafeGameObject.SetActiveSafe(Empty.gameObject, true);
                }
                else
                {
                    SafeGameObject.SetActiveSafe(Icon.gameObject, true);
                    SafeGameObject.SetActiveSafe(Empty.gameObject, false);

                    LabelCount.text = "X" + award.awardCount/2;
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
