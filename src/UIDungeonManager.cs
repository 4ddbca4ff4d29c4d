/*
 * Drives the difficulty tab bar of the dungeon map. Three buttons switch DungeonDataManager's
 * shared diffType between normal, special and hard. SetButtonState then restyles buttons, labels,
 * cover tint, bottom line and special-only widgets from that value. Each switch also sets isDirty,
 * which UIDungeonMap3D.Update reads to rebuild the map. Show decides which tabs and first-time
 * tips are visible from pass state and the hard unlock. ShowCollection opens the daily collection
 * panel, after a request when networking is enabled.
 */
using UnityEngine;

public class UIDungeonManager : MonoBehaviour
{
    [SerializeField]
    private UIButton btnNormal;
    [SerializeField]
    private UIButton btnSpecial;
    [SerializeField]
    private UIButton btnHard;
    [SerializeField]
    private UIGrid btnGrid;

    [SerializeField]
    private UISprite bottomLine;

    [SerializeField]
    private UISprite cover;

    [SerializeField]
    private UITexture coverTexture;

    [SerializeField]
    private GameObject specialTip;

    [SerializeField]
    private GameObject hardTip;

    [SerializeField]
    private GameObject bottom;

    [SerializeField]
    private UILabel btnNormalTxt;
    [SerializeField]
    private UILabel btnSpecialTxt;
    [SerializeField]
    private UILabel btnHardTxt;

    [SerializeField]
    private GameObject topLeft;

    [SerializeField]
    private UICollectionManager m_collection;

    [SerializeField]
    private UIButton m_collectionBtn;

    [SerializeField]
    private UILabel m_collectionBtnText;

    Color SELECT_COLOR = Color.white;
    /// <summary>
    /// The unselected label colour is a grey of about (0.57, 0.59, 0.61).
    /// </summary>
    Color UNSELECT_COLOR = new Color(146f / 255, 151f/255, 155f/255);

    /// <summary>
    /// Cover tints per difficulty: near-black for normal, dark purple for special, and dark red
    /// with alpha 218/255 (about 0.85) for hard.
    /// </summary>
    Color NORMAL_BG_COLOR = new Color(1f/255,1f/255,1f/255);
    Color SPECIAL_BG_COLOR = new Color(20f / 255, 0, 20f / 255);
    Color HARD_BG_COLOR = new Color(36f / 255, 0, 0, 218f/255);

    /// <summary>
    /// The bottom line is 620 wide when the hard tab is available and 430 otherwise.
    /// </summary>
    int SPECIAL_LINE_WIDTH = 430;
    int HARD_LINE_WIDTH = 620;

    bool IsCurNormal()
    {
        return DungeonDataManager.instance.diffType == GlobalDef.DungeonDiffType.NORAML;
    }
    bool IsCurSpecial()
    {
        return DungeonDataManager.instance.diffType == GlobalDef.DungeonDiffType.SPECIAL;
    }
    bool IsCurHard()
    {
        return DungeonDataManager.instance.diffType == GlobalDef.DungeonDiffType.HARD;
    }

    /// <summary>
    /// Each time the panel is enabled, the tabs are restyled for the current diffType and the
    /// collection panel starts hidden.
    /// </summary>
    void OnEnable()
    {
        SetButtonState();

        if (m_collection)
        {
            m_collection.Hide();
        }

        if (m_collectionBtnText)
        {
            m_collectionBtnText.text = TextDataManager.GetText("UI_TEXT_DUNGEON_DAILY_COLLECTION_3");
        }
    }

    void Update()
    {
    }

    public void Show()
    {
        SafeGameObject.SetActiveSafe(gameObject, true);

        // The bottom bar and the special tip appear only once the dungeon with ID 360020 is
        // passed. The tip also needs the first-show flag to still be set.
        DungeonData dg = DungeonDataManager.GetStaticData(360020);

        if (bottom)
        {
            SafeGameObject.SetActiveSafe(bottom, dg.IsPassed());
        }

        if (dg.IsPassed() && specialTip)
        {
            SafeGameObject.SetActiveSafe(specialTip, DungeonDataManager.instance.bFirstShowSpecial);
        }

        bool bHardEnabled = DungeonDataManager.IsHardEnabled();
        if (btnHard)
        {
            SafeGameObject.SetActiveSafe(btnHard.gameObject, bHardEnabled);
        }

        if (bHardEnabled && hardTip)
        {
            SafeGameObject.SetActiveSafe(hardTip, DungeonDataManager.instance.bFirstShowHard);
        }

        // Button visibility may have changed just above, so the grid re-lays the tabs.
        if (btnGrid)
        {
            btnGrid.repositionNow = true;
        }
    }

    public void Hide()
    {
        SafeGameObject.SetActiveSafe(gameObject, false);
    }

    public void OnBtnNormalClick()
    {
        // Setting isDirty makes UIDungeonMap3D.Update rebuild the map for the new difficulty on
        // its next frame.
        DungeonDataManager.instance.isDirty = true;

        DungeonDataManager.instance.diffType = GlobalDef.DungeonDiffType.NORAML;
        SetButtonState();
    }

    public void OnBtnSpecialClick()
    {
        DungeonDataManager.instance.isDirty = true;

        DungeonDataManager.instance.diffType = GlobalDef.DungeonDiffType.SPECIAL;
        SetButtonState();
        // The special tip shows only once. The first click clears the flag, persists that with
        // saveData, and hides the tip.
        if (DungeonDataManager.instance.bFirstShowSpecial)
        {
            DungeonDataManager.instance.bFirstShowSpecial = false;
            DungeonDataManager.instance.saveData();
            if (specialTip)
            {
                SafeGameObject.SetActiveSafe(specialTip, false);
            }
        }
    }

    public void OnBtnHardClick()
    {
        DungeonDataManager.instance.isDirty = true;

        DungeonDataManager.instance.diffType = GlobalDef.DungeonDiffType.HARD;
        SetButtonState();
        if (DungeonDataManager.instance.bFirstShowHard)
        {
            DungeonDataManager.instance.bFirstShowHard = false;
            DungeonDataManager.instance.saveData();
            if (hardTip)
            {
                SafeGameObject.SetActiveSafe(hardTip, false);
            }
        }
    }

    void SetButtonState()
    {
        if (btnNormal)
        {
            btnNormal.SetState(IsCurNormal()?UIButtonColor.State.Pressed:UIButtonColor.State.Normal, true);
        }
        if (btnSpecial)
        {
            btnSpecial.SetState(IsCurSpecial() ? UIButtonColor.State.Pressed : UIButtonColor.State.Normal, true);
        }
        // The hard button's pressed state is set only when hard is unlocked. Its label colour and
        // the cover tint are updated either way.
        bool bHard = DungeonDataManager.IsHardEnabled();
        if (bHard && btnHard)
        {
            btnHard.SetState(IsCurHard() ? UIButtonColor.State.Pressed : UIButtonColor.State.Normal, true);
        }

        if (btnGrid)
        {
            btnGrid.repositionNow = true;
        }

        if (bottomLine)
        {
            if (bHard)
            {
                bottomLine.width = HARD_LINE_WIDTH;
            }
            else
            {
                bottomLine.width = SPECIAL_LINE_WIDTH;
            }
        }
        
        if (btnNormalTxt)
        {
            btnNormalTxt.color = IsCurNormal() ? SELECT_COLOR : UNSELECT_COLOR;
        }
        if (btnSpecialTxt)
        {
            btnSpecialTxt.color = IsCurSpecial() ? SELECT_COLOR : UNSELECT_COLOR;
        }
        if (btnHardTxt)
        {
            btnHardTxt.color = IsCurHard() ? SELECT_COLOR : UNSELECT_COLOR;
        }

        if (coverTexture)
        {
            // Anything that is neither normal nor special gets the hard tint.
            coverTexture.color = IsCurNormal() ? NORMAL_BG_COLOR : (IsCurSpecial() ? SPECIAL_BG_COLOR : HARD_BG_COLOR);
        }

        if (topLeft)
        {
            SafeGameObject.SetActiveSafe(topLeft, IsCurSpecial());
        }

        // The collection widgets change only while special is current. The button is enabled once
        // at least one special dungeon is passed, and its hint label shows only while none are.
        if (IsCurSpecial())
        {
            int nPassed = DungeonDataManager.instance.GetPassedSpecialDungeonNum();
            if (m_collectionBtn)
            {
                m_collectionBtn.isEnabled = (nPassed > 0);
            }

            if (m_collectionBtnText)
            {
                SafeGameObject.SetActiveSafe(m_collectionBtnText.gameObject, nPassed == 0);
            }
        }
    }

    public void ShowCollection()
    {
        // With networking off, no request is sent and the panel opens at once. When the request
        // call returns false, the panel also opens at once. Otherwise, showing the panel is left
        // to ShowCollectionCallBack, which is passed to the request.
        if (!GlobalData.bEnableNetwork || !DungeonDataManager.instance.GetCollectionInfoRequest((int)E_SpecialDungeonType.Daily, ShowCollectionCallBack))
        {
            ShowCollectionCallBack();
        }
    }

    /// <summary>
    /// Shows the collection panel and refreshes its content, or does nothing if no panel is
    /// assigned.
    /// </summary>
    private void ShowCollectionCallBack()
    {
        if (m_collection)
        {
            m_collection.Show();
            m_collection.UpdateUI();
        }
    }
}
