using UnityEngine;

public class TrainSystemItemUI : MonoBehaviour
{
    public UILabel Level;
    public UILabel Cost;
    public UISprite Icon;
    public UISprite CostIcon;

    // Use this for initialization
    void Start () {
    }
	
	// Update is called once per frame
	void Update () {
    }

    public void refresh(int idx)
    {
        TrainData data = TrainData.GetData(idx);
        int level = MonoInstancePool.getInstance<UserData>(true).getTrainLevelByIdx(idx);
        // At or above max_lv the level shows as MAX, but the cost is still looked up for that
        // level.
        if (level >= data.max_lv) {
            Level.text = "MAX";
        } else {
            Level.text = string.Empty + level;
        }
        Icon.spriteName = data.icon;
        Cost.text = string.Empty + data.getPrice(level);
        setCostIcon(level);
    }
    private void setCostIcon(int level)
    {
        int my1 = StaticTrain.Instance().getInt(level, "money1");
        int my2 = StaticTrain.Instance().getInt(level, "money2");
        // A positive money1 value picks the gold icon; zero or a negative value means diamonds are
        // the cost.
        if (my1 > 0) {
            CostIcon.spriteName = "ui_mon_yinliang";
        } else {
            CostIcon.spriteName = "ui_mon_yuanbao";
        }
    }
}
