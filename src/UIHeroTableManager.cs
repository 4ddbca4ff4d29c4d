/*
 * Keeps the grid of selectable hero portraits in step with HeroManager's generals, leaving out the
 * hero returned by getGeneralHero. Portrait objects are pooled in Heros: a rebuild reuses them in
 * order, creates more from HeroPhoto when needed and hides any left over. Rebuilds run on enable
 * after the generals are sorted, and whenever FortressTaskManager raises heroIsDirty.
 * AutoChooseHero lets FortressTaskManager pick heroes for the open task detail.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

public class UIHeroTableManager : MonoBehaviour {

    public UIScrollView HeroScrollView;
    public UIGrid HeroTable;
    public GameObject HeroPhoto;
    public GameObject RollGeneral;

    List<GameObject> Heros = new List<GameObject>();

    public GameObject DetailWindow;

    // Use this for initialization
    void Start () {
	
	}

    void OnEnable()
    {
        HeroManager.instance.SortGeneralDict( true );

        UpdateUI();
    }

    void Update()
    {
        if (FortressTaskManager.instance.heroIsDirty)
        {
            UpdateUI();

            FortressTaskManager.instance.heroIsDirty = false;
        }       
    }

    void UpdateUI()
    {
        UpdateHeroTable();
    }

    void UpdateHeroTable()
    {
        DateTime lastTime = DateTime.Now;
        Dictionary<int, HeroData> generals = HeroManager.instance.getGeneralDict();
		HeroData general = HeroManager.instance.getGeneralHero();
        int heroCount = Heros.Count;

		// count leaves out the general hero when one exists. With 5 pooled portraits and 4
		// generals including it, count is 3, so Heros[3] and Heros[4] are hidden and the first
		// three are refilled.
		int count = general == null ? generals.Count :generals.Count - 1;
        if (count < heroCount)
        {
            for (int i = count; i < heroCount; i++)
            {
                SafeGameObject.SetActiveSafe(Heros[i], false);
            }
        }

        int index = 0;
        foreach (var item in generals)
        {
			if (general != null && item.Value.guid == general.guid)
				continue;
            if (index < heroCount)
            {
                GameObject hero = Heros[index];
                SafeGameObject.SetActiveSafe(hero, true);
                hero.GetComponent<UIHeroHead>().SetHero(item.Key);
				hero.GetComponent<UISetTaskHero>().SetHeroId(item.Value.guid, item.Key);
            }
            else
            {
                GameObject go = (GameObject)Instantiate(HeroPhoto, Vector3.zero, Quaternion.identity);

                Transform t = go.transform;
                t.parent = HeroTable.transform;
                t.localPosition = Vector3.zero;
                t.localScale = Vector3.one;

                SafeGameObject.SetActiveSafe(go, true);

                go.GetComponent<UIHeroHead>().SetHero(item.Key);
				go.GetComponent<UISetTaskHero>().SetHeroId(item.Value.guid, item.Key);

                Heros.Add(go);
            }

            index++;
        }

        // The roll button is moved into the grid on each rebuild, so the grid's reposition places
        // it along with the portraits.
        RollGeneral.transform.parent = HeroTable.transform;
        UIRollButton script = RollGeneral.GetComponent<UIRollButton>();
        if (script != null)
        {
            script.parentScrollView = HeroScrollView;
            script.parentGrid = HeroTable;
        }

        HeroTable.repositionNow = true;

		if (HeroScrollView)
		{
			HeroScrollView.ResetPosition();
		}
    }

    public void AutoChooseHero()
    {
        // Acts only while the task detail window is open.
        if (DetailWindow == null || !DetailWindow.activeSelf)
        {
            return;
        }

        Dictionary<int, HeroData> generals = HeroManager.instance.getGeneralDict();

        List<int> tempHeroIds = new List<int>();
		HeroData general = HeroManager.instance.getGeneralHero();
        foreach (HeroData hero in generals.Values)
        {
			if (general != null && hero.guid == general.guid)
				continue;
			// Heroes already on an expedition, and the general hero, are not offered.
			if (!hero.isExpedition)
            {
                tempHeroIds.Add(hero.guid);
            }
                 
        }

        if (tempHeroIds.Count > 0)
        {
            int heroId1 = 0;
            int heroId2 = 0;
            // FortressTaskManager makes the choice from this list, and the detail window is then
            // flagged to redraw through needUpdate; with no free hero nothing happens.
            FortressTaskManager.instance.ChooseCurrentFitHero(tempHeroIds, out heroId1, out heroId2);

            DetailWindow.GetComponent<UITaskDetail>().needUpdate = true;
        }
    }

}
