using UnityEngine;

/// <summary>
/// Arcade hero select (m_selectHero): one entry per StaticArcade_init row; a tap on an entry picks
/// that hero, the start button fights the arcade level with it.
/// </summary>
public class UIJiejiSelectHero : MonoBehaviour {
    public UIGrid grid;
    // Entry template (inactive, with its collider); each arcade hero gets a copy.
    public UILabel heroItem;
    public UILabel labHero;
    public UILabel labHighScore;

    void Start()
    {
        foreach (int id in StaticArcade_init.Instance().allID)
        {
            int idx = id;
            UILabel item = KMTools.AddChild(grid.gameObject, heroItem);
            item.name = "hero" + id;
            item.text = TextDataManager.GetStrFromStaticData(StaticHero.Instance(), StaticArcade_init.Instance().getInt(id, "hero_type"), "name");
            item.gameObject.SetActive(true);
            UIEventListener.Get(item.gameObject).onClick = go => OnSelect(idx);
        }
        grid.repositionNow = true;
    }

    void OnEnable()
    {
        labHero.text = ArcadeManager.instance.player.name;
        labHighScore.text = string.Empty + (int)ArcadeManager.instance.highScore;
    }

    void OnSelect(int idx)
    {
        ArcadeManager.instance.Select(idx);
        labHero.text = ArcadeManager.instance.player.name;
    }

    public void OnFight()
    {
        SceneCtrl.ToArcade();
    }

    /// <summary>
    /// Closing the hero select returns to the arcade main sub-panel, as the store does.
    /// </summary>
    public void OnClean()
    {
        gameObject.SetActive(false);
        UIJiejiSelectScene.instance().ShowMain(true);
    }
}
