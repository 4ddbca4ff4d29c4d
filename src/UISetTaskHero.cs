/*
 * Hero cell in a fortress task's hero list that tells short taps from long presses. A short tap
 * assigns the hero to, or removes it from, the task shown in DetailWindow, and a long press opens
 * InfoWindow with the hero's properties. OnPress starts and ends a timed press, Update turns a
 * press held past 0.5 seconds into a long click, and OnDrag cancels the press. After each
 * assignment change the cell refreshes its own mask and flags the detail window to rebuild.
 */
using UnityEngine;

public class UISetTaskHero : MonoBehaviour{
    private int heroId;
    private int index;
    public GameObject DetailWindow;
    public GameObject Mask;
    public GameObject StatusFight;
    public GameObject StatusExpedition;
    public GameObject InfoWindow;
    /// <summary>
    /// Touch position when the press began; Update compares it with the latest touch position.
    /// </summary>
    private Vector2 startPos = new Vector2();
    
    private bool pressing;
    private float timeDelta;

    public bool bExpedition;
    public bool bFight;
    public bool bMask;

	// Use this for initialization
	void Start () {
	
	}

    void OnDisable()
    {
        SafeGameObject.SetActiveSafe(InfoWindow.transform.parent.gameObject, false);
         
    
    }

    // Update is called once per frame
    void Update () {
        if (pressing)
        {
            timeDelta += Time.deltaTime;
            // Clearing pressing once the threshold passes makes a long press fire at most once,
            // and the later release then does nothing.
            if (timeDelta > 0.5)
            {
                Vector2 vec = UICamera.lastTouchPosition;
                if ((vec.x - startPos.x) < 10 || (vec.y - startPos.y) < 10){
                    
                    OnLongClick();
                }
                pressing = false;
            }
        }
	}

    public void SetHeroId(int id,int idx) {
        heroId = id;
        index = idx;
        HeroData data = HeroManager.instance.getHeroByGuid(id);
        if (data != null) {
            // SetHeroId must be called before any click, so that heroId and index are set.
            UpdateMask(data.isExpedition);
        }
        
    }

    public void OnShortClick() {
        Debug.Log("hero id is " + heroId);
        // Heroes showing the expedition status are left untouched.
        if (StatusExpedition.activeSelf) {
            //Can not cancel hero in expedition
            return;
        }
        if (Mask.activeSelf) {
            //the current hero is select, so cancel it. 
            FortressTaskManager.instance.CancelCurrentTaskHero(heroId);
            UpdateMask(HeroManager.instance.getHeroByGuid(heroId).isExpedition);
            // Setting needUpdate makes UITaskDetail rebuild its hero slots on its next Update.
            DetailWindow.GetComponent<UITaskDetail>().needUpdate = true;
        }
        else if (DetailWindow != null && DetailWindow.activeSelf)
        {
            bool ret = FortressTaskManager.instance.SetCurrentTaskHero(heroId);
            DetailWindow.GetComponent<UITaskDetail>().needUpdate = true;
            UpdateMask(HeroManager.instance.getHeroByGuid(heroId).isExpedition);
        }
    }

    private void UpdateMask(bool isExpedition) {
        FortressTaskStatus taskStatus = FortressTaskManager.instance.GetTaskStatusByHeroGuid(heroId);
        // While the hero's task is still New, Mask follows isExpedition; for any other status,
        // StatusExpedition follows it and Mask is hidden.
        if (taskStatus == FortressTaskStatus.New)
        {
            SafeGameObject.SetActiveSafe(Mask, isExpedition);
        }
        else {
            SafeGameObject.SetActiveSafe(StatusExpedition, isExpedition);
            SafeGameObject.SetActiveSafe(Mask, false);
        }
    }

    public void OnLongClick() {
        Debug.Log("Long Click");
        SafeGameObject.SetActiveSafe(InfoWindow.transform.parent.gameObject, true);
        UIGeneralProperty gp = InfoWindow.GetComponent<UIGeneralProperty>();
        // The info window looks the hero up by list index, not by guid.
        gp.SetHeroData(index);
        gp.Show(false);
        gp.HideAllButton();
    }

    public void OnPress(bool isPressed) {
        if(!isPressed)
        {
          if (pressing){
            pressing = false;
            // A release within 0.5 seconds of the press counts as a short click.
            if (timeDelta <= 0.5)
            {
                OnShortClick();
            }
          } 
        }
        else
        {
            pressing = true;
            timeDelta = 0;
            startPos = UICamera.lastTouchPosition;
        }
    }

    public void OnDrag(Vector2 delta) {
        pressing = false;
    }


}
