/*
 * GuideManager runs a chain of tutorial modules. It picks the first unfinished module from the
 * flags in GuideLocalData, creates a GuiModuleBase subclass for that module number, stores it in
 * moduleDict, and forwards frame updates and clicks to it. When a module invokes its
 * finishCallBack, finishEvent saves progress, removes the module, and starts the next one:
 * checkModule handles modules up to 11 and checkModuleSecond handles 12 and above, or the system
 * stops. The manager also gives modules helpers to place the highlight, arrows, tip panels and
 * gesture animations, plus a coroutine that steps those animators by RealTime.deltaTime.
 * GuideModuleData and GuideModuleEventData are shared, lazily created holders filled from static
 * tables.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class GuideManager : MonoBehaviour
{
    /// <summary>
    /// Set in Awake; IsInGuiding reads it to ask whether a module is running.
    /// </summary>
    public static GuideManager _instance = null;
    public UISprite effectFx;
    public Transform particleFx;
    public Transform arrowBottom;
    public Transform arrowLeft;
    public Transform arrowRight;
    public Transform arrowTop;
    public UITipPanel tipContent;
    public UISprite backGroundCollider;

    public Transform arrowRight2;
    public UITipPanel tipContent2;
    public Transform gesturesAni;
    public Transform gesturesAni2;

    public Transform blackBackground;

    public UITipPanel tipContentAlwaysShow;

    /// <summary>
    /// Active modules keyed by module number. Dictionary.Add throws on a duplicate key, so a number
    /// can be added again only after finishEvent has removed its previous entry.
    /// </summary>
    private Dictionary<int, GuiModuleBase> moduleDict = new Dictionary<int, GuiModuleBase>();

    /// <summary>
    /// -1 means no module is running; Update and clickEventPlace return early on it, and
    /// getCurEvent finds no entry for it.
    /// </summary>
    private int curModule = -1;

    private bool inited = false;

    /// <summary>
    /// Loop condition of PlayIgnoreTimeScale; stopAni clears it so the coroutine can end.
    /// </summary>
    private bool isPlaying = true;

    void Awake()
    {
        _instance = this;
        // In the LoadingBar scene, Init is handed to GameCtrl.ListenGameState as its first
        // callback instead of running at once; DemoMainScene runs Init from Start.
        if (string.Compare(Application.loadedLevelName, "LoadingBar") == 0)
            GameCtrl.instance.ListenGameState(Init, null, null);
    }


    /// <summary>
    /// Picks the starting module by scene. DemoMainScene uses the first chain (2–11) or, when
    /// startSecondGuide is set, the second chain (12+). Game and LoadingBar use module 0, then 1;
    /// when both are finished the GameObject is destroyed. Other scenes start nothing.
    /// </summary>
    void Init()
    {

        if (Application.loadedLevelName == "DemoMainScene")
        {
            if (!MonoInstancePool.getInstance<GuideLocalData>().startSecondGuide)
            {
                checkModule();
            }
            else
            {
                checkModuleSecond();
            }

        }
        else if (Application.loadedLevelName == "Game" || Application.loadedLevelName == "LoadingBar")//新手
        {
            if (!MonoInstancePool.getInstance<GuideLocalData>().isFinished(0))
            {
                addModuleByType(0);
            }
            else if (!MonoInstancePool.getInstance<GuideLocalData>().isFinished(1))
            {
                addModuleByType(1);
            }
            else
            {
                Destroy(this.gameObject);
            }
        }
    }

    void Start()
    {
        if (string.Compare(Application.loadedLevelName, "DemoMainScene") == 0)
        {
            Init();
        }
    }

    /// <summary>
    /// Each frame the current module gets onUpdate, which GuiModuleBase uses to count down
    /// waitMoment/waitSencd delays.
    /// </summary>
    void Update()
    {

        if (!inited && MonoInstancePool.getInstance<UserData>().finishLoadScene)
        {

        }
        if (curModule < 0)
        {
            return;
        }
        if (moduleDict.ContainsKey(curModule))
        {
            moduleDict[curModule].onUpdate();
        }
    }
    /// <summary>
    /// Scans modules 2 through 11 in order and starts the first unfinished one. Example: 2 and 3
    /// finished and 4 not, so module 4 starts and the scan stops. Modules 0 and 1 are outside this
    /// range.
    /// </summary>
    public void checkModule()
    {
        bool noFinish = true;
        for (int i = 2; i <= 11; i++)
        {
            if (!MonoInstancePool.getInstance<GuideLocalData>().isFinished(i))
            {
                curModule = i;
                addModuleByType(i);
                noFinish = false;
                break;
            }
        }
        // No unfinished module in 2–11: the system is turned off and GuideLocalData.checkGuide
        // runs.
        if (noFinish)
        {
            stopGuideSys();
            MonoInstancePool.getInstance<GuideLocalData>().checkGuide();
        }

    }
    public void checkModuleSecond()
    {
        // Dungeon 360007's data is used twice: in the early exit below, and in the scan loop's
        // test for module 16.
        DungeonData data = DungeonDataManager.GetStaticData(360007);
        // Dungeon 360007 has no star and module 15 is finished: tips and collider are hidden and
        // nothing starts. The system stays active.
        if (data.star == 0 && MonoInstancePool.getInstance<GuideLocalData>().isFinished(15))
        {
            hideTip();
            hideCollider();
            return;
        }
        HeroData mainHero = MonoInstancePool.getInstance<HeroManager>().getMainHero();
        HeroData general = MonoInstancePool.getInstance<HeroManager>().getGeneralHero();
        HeroData general2 = MonoInstancePool.getInstance<HeroManager>().GetMaxStarGeneral();
        // Without a general hero the second chain cannot run, so the whole system stops.
        if (general == null)
        {
            stopGuideSys();
            return;
        }
        int star = general.starLevel;
        int star2 = 0;
        if (general2 != null)
            star2 = general2.starLevel;
        // The gate reads module 14's finished flag, whatever the variable is called.
        bool finishGuide12 = MonoInstancePool.getInstance<GuideLocalData>().isFinished(14);
        if (!finishGuide12)
        {
            // Either the general already has more than one star or there is no max-star general.
            // Modules 0–14 are marked finished, but without returning, so the scan below skips
            // 12–14 and begins at the first unfinished of 15–19.
            if (star > 1 || general2 == null)
            {
                setBeforeModuleFinish(15);
                hideTip();
                hideCollider();
            }
            else
            {
                // Both heroes have one star or less. Modules 0–14 are marked finished and the
                // method returns with no module started.
                if (star <= 1 && star2 <= 1)
                {
                    setBeforeModuleFinish(15);
                    hideTip();
                    hideCollider();
                    return;
                }
                else if (star <= 1 && star2 > 1 && !MonoInstancePool.getInstance<GuideLocalData>().isFinished(12))
                {
                    curModule = 12;
                    addModuleByType(12);
                    setBeforeModuleFinish(12);
                    return;
                }





            }
        }
        bool noFinish = true;
        // Scans 12–19. Modules 21, 22 and 23 are never reached here; they start only through a
        // direct addModuleByType call.
        for (int i = 12; i < 20; i++)
        {
            if (!MonoInstancePool.getInstance<GuideLocalData>().isFinished(i))
            {
                noFinish = false;
                // Module 16 is next but dungeon 360007 has no star: the loop breaks without
                // starting anything. Because noFinish is already false, the system is not stopped
                // either.
                if (i == 16 && data.star == 0)
                {
                    break;
                }

                curModule = i;
                addModuleByType(i);
                break;
            }
        }
        if (noFinish)
        {
            stopGuideSys();
            MonoInstancePool.getInstance<GuideLocalData>().checkGuide();
        }

    }
    /// <summary>
    /// Creates and starts the module for a number. curModule and GuideLocalData.curGuideModule are
    /// set first, because onEnter and continueStep read curGuideModule. Most cases pass a table ID
    /// to onEnter. Talk modules and enterDungen pass the module number instead.
    /// </summary>
    public void addModuleByType(int type)
    {

        curModule = type;
        MonoInstancePool.getInstance<GuideLocalData>().curGuideModule = type;
        switch (type)
        {
            // Modules 0 and 1 set checkNextModule false, so finishing them stops the system
            // instead of chaining to the next module.
            case 0://新手主界面
                {
                    GuideModuleSceneNew guideNew = new GuideModuleSceneNew();
                    guideNew.finishCallBack = finishEvent;
                    moduleDict.Add(type, guideNew);
                    guideNew.manager = this;
                    guideNew.onEnter(900300);
                    moduleDict[curModule].checkNextModule = false;
                    break;
                }
            case 1://新手界面
                {
                    GuideModuleSceneFirst guideNew = new GuideModuleSceneFirst();
                    guideNew.finishCallBack = finishEvent;
                    moduleDict.Add(type, guideNew);
                    guideNew.manager = this;
                    guideNew.onEnter(900300);
                    moduleDict[curModule].checkNextModule = false;
                    break;
                }
            case 3:
                {
                    GuideModuleTakeCard guide = new GuideModuleTakeCard();
                    guide.finishCallBack = finishEvent;
                    moduleDict.Add(type, guide);
                    guide.manager = this;
                    guide.onEnter(900301);
                    // The forced draw ID differs by module: 100101 here, 100091 for 17, 100071 for
                    // 12.
                    HeroManager.instance.forceDrawOneNormalGeneralID = 100101;
                    break;
                }
            case 4:
                {
                    GuideModuleGeneralSys guideGeneral = new GuideModuleGeneralSys();
                    guideGeneral.finishCallBack = finishEvent;
                    moduleDict.Add(type, guideGeneral);
                    guideGeneral.manager = this;
                    guideGeneral.onEnter(900306);
                    break;
                }
            case 5:
                {
                    enterDungen(type, 360001);
                    break;
                }
            case 7:
                {
                    GuideModuleSkill guide = new GuideModuleSkill();
                    guide.finishCallBack = finishEvent;
                    moduleDict.Add(type, guide);
                    guide.manager = this;
                    guide.onEnter(900303);
                    break;
                }
            case 8:
                {
                    enterDungen(type, 360002);
                    break;
                }
            case 10:
                {
                    GuideModuleEquip guide = new GuideModuleEquip();
                    guide.finishCallBack = finishEvent;
                    moduleDict.Add(type, guide);
                    guide.manager = this;
                    guide.onEnter(900305);
                    break;
                }
            case 11:
                {
                    enterDungen(type, 360003);
                    break;
                }
            case 22:
                {
                    GuideModuleSkill_2 guide = new GuideModuleSkill_2();
                    guide.finishCallBack = finishEvent;
                    moduleDict.Add(type, guide);
                    guide.manager = this;
                    guide.onEnter(900308);
                    break;
                }
            case 23:
                {
                    GuideModuleEquipNewWeapon guide = new GuideModuleEquipNewWeapon();
                    guide.finishCallBack = finishEvent;
                    moduleDict.Add(type, guide);
                    guide.manager = this;
                    guide.onEnter(900310);
                    break;
                }
            case 17:
                {
                    GuideModuleTakeCard guide = new GuideModuleTakeCard();
                    guide.finishCallBack = finishEvent;
                    moduleDict.Add(type, guide);
                    guide.manager = this;
                    guide.onEnter(900312);
                    HeroManager.instance.forceDrawOneNormalGeneralID = 100091;
                    break;
                }
            case 13:
                {
                    GuideModuleGeneralSys_2 guide = new GuideModuleGeneralSys_2();
                    guide.finishCallBack = finishEvent;
                    moduleDict.Add(type, guide);
                    guide.manager = this;
                    guide.onEnter(900313);
                    break;
                }
            case 14:
                {
                    GuideModuleGeneralSysLvUp guide = new GuideModuleGeneralSysLvUp();
                    guide.finishCallBack = finishEvent;
                    moduleDict.Add(type, guide);
                    guide.manager = this;
                    guide.onEnter(900313);
                    break;
                }
            case 21:
                {
                    GuideModuleHeroLvUp guide = new GuideModuleHeroLvUp();
                    guide.finishCallBack = finishEvent;
                    moduleDict.Add(type, guide);
                    guide.manager = this;
                    guide.onEnter(900311);
                    break;
                }

            case 12:
                {
                    GuideModuleTakeCard guide = new GuideModuleTakeCard();
                    guide.finishCallBack = finishEvent;
                    moduleDict.Add(type, guide);
                    guide.manager = this;
                    guide.onEnter(900312);
                    HeroManager.instance.forceDrawOneNormalGeneralID = 100071;
                    break;
                }
            case 15:
                {
                    enterDungen(type, 360007);
                    break;
                }
            case 19:
                {
                    enterDungen(type, 360008);
                    break;
                }
            case 18:
                {
                    GuideModuleFortressTask guide = new GuideModuleFortressTask();
                    guide.finishCallBack = finishEvent;
                    moduleDict.Add(type, guide);
                    guide.manager = this;
                    guide.onEnter(900311);
                    break;
                }
            case 2:
                {
                    // Talk modules get their dialogID before onEnter and are added to moduleDict
                    // after it, unlike the other cases.
                    GuideModuleTalk guide = new GuideModuleTalk();
                    guide.manager = this;
                    guide.finishCallBack = finishEvent;
                    guide.dialogID = 820201;
                    guide.onEnter(type);
                    moduleDict.Add(type, guide);
                    break;
                }
            case 6:
                {
                    GuideModuleTalk guide = new GuideModuleTalk();
                    guide.manager = this;
                    guide.finishCallBack = finishEvent;
                    guide.dialogID = 820202;
                    guide.onEnter(type);
                    moduleDict.Add(type, guide);
                    break;
                }
            case 9:
                {
                    GuideModuleTalk guide = new GuideModuleTalk();
                    guide.manager = this;
                    guide.finishCallBack = finishEvent;
                    guide.dialogID = 820204;
                    guide.onEnter(type);
                    moduleDict.Add(type, guide);
                    break;
                }
            case 16:
                {
                    GuideModuleTalk guide = new GuideModuleTalk();
                    guide.manager = this;
                    guide.finishCallBack = finishEvent;
                    guide.dialogID = 820207;
                    guide.onEnter(type);
                    moduleDict.Add(type, guide);
                    break;
                }
            // An unknown number logs an error and returns before the analytics event. curModule
            // and curGuideModule have already been set to that number, but moduleDict has no entry
            // for it.
            default:
                {
                    Debug.LogError("type: " + type + " is null!");
                    return;
                }
        }


        // Analytics event "guide" with the started module number as its step.
        SimpleJson.JsonObject jsonResult = new SimpleJson.JsonObject();
        jsonResult.Add("step", type);
        AndroidScript.instance.LogEvent("guide", jsonResult.ToString());
    }

    /// <summary>
    /// Builds a dungeon module for the given module number. Only dungeon 360003 (module 11) has
    /// checkNextModule false, so finishing it stops the guide. Finishing dungeons 360001, 360002,
    /// 360007 or 360008 chains to the next module.
    /// </summary>
    void enterDungen(int type, int dungeonID)
    {
        GuideModuleEnterDungen guideDungen = new GuideModuleEnterDungen();
        if (dungeonID == 360003)
        {
            guideDungen.checkNextModule = false;
        }
        else
        {
            guideDungen.checkNextModule = true;
        }
        guideDungen.dungeonID = dungeonID;
        guideDungen.finishCallBack = finishEvent;
        moduleDict.Add(type, guideDungen);
        guideDungen.manager = this;
        guideDungen.onEnter(type);
    }
    /// <summary>
    /// Sends a click to the current module only after the scene has finished loading. Unlike
    /// getCurEvent, it indexes moduleDict without checking the key.
    /// </summary>
    public void clickEventPlace()
    {
        if (!MonoInstancePool.getInstance<UserData>().finishLoadScene)
        {
            Debug.LogError("not finish loadScene");
            return;
        }
        if (curModule < 0)
        {
            return;
        }
        moduleDict[curModule].onClick();

    }
    /// <summary>
    /// Null when no module is active; IsInGuiding relies on this.
    /// </summary>
    public GuiModuleBase getCurEvent()
    {
        if (!moduleDict.ContainsKey(curModule))
        {
            return null;
        }
        return moduleDict[curModule];
    }

    /// <summary>
    /// Runs when a module finishes. It logs analytics, hides the visuals, records and saves the
    /// finish, removes the module and resets the current-module state. Then it either chains to the
    /// next module or stops the system.
    /// </summary>
    public void finishEvent()
    {
        int oldModule = curModule;

        int moduleId = MonoInstancePool.getInstance<GuideLocalData>().curGuideModule;
        // curGuideModuleStep was written by GuiModuleBase.continueStep and is logged one higher.
        // Example: a stored step of 2 is logged as 3; the reset value -1 is logged as 0.
        int step = MonoInstancePool.getInstance<GuideLocalData>().curGuideModuleStep;
        string eventName = GlobalData.GuideModuleName[moduleId];
        SimpleJson.JsonObject jsonResult = new SimpleJson.JsonObject();
        jsonResult.Add("step", ++step);
        AndroidScript.instance.LogEvent(eventName, jsonResult.ToString());

        hideTip();
        stopAni();

        MonoInstancePool.getInstance<GuideLocalData>().setFinish(curModule);
        MonoInstancePool.getInstance<GuideLocalData>().saveData();
        // Read before Remove, because the entry is gone afterwards.
        bool checkNextModule = moduleDict[curModule].checkNextModule;

        moduleDict.Remove(curModule);
        curModule = -1;
        MonoInstancePool.getInstance<GuideLocalData>().curGuideModule = -1;
        MonoInstancePool.getInstance<GuideLocalData>().curGuideModuleStep = -1;
        if (checkNextModule)
        {
            // The finished number picks the chain. Finishing 5 rescans 2–11. Finishing 13 rescans
            // 12–19 through checkModuleSecond.
            if (oldModule <= 11)
            {
                checkModule();
            }
            else
            {
                checkModuleSecond();
            }

        }
        else
        {
            stopGuideSys();
        }
    }
    /// <summary>
    /// Hides every pointer visual and the black background. backGroundCollider, particleFx and
    /// tipContentAlwaysShow are left as they are; hideCollider, hideEffectFx and hideBottomTip
    /// handle those.
    /// </summary>
    public void hideTip()
    {
        effectFx.gameObject.SetActive(false);
        arrowBottom.gameObject.SetActive(false);
        arrowLeft.gameObject.SetActive(false);
        arrowRight.gameObject.SetActive(false);
        arrowTop.gameObject.SetActive(false);
        tipContent.gameObject.SetActive(false);

        arrowRight2.gameObject.SetActive(false);
        tipContent2.gameObject.SetActive(false);
        gesturesAni.gameObject.SetActive(false);
        gesturesAni2.gameObject.SetActive(false);
        blackBackground.gameObject.SetActive(false);
    }
    /// <summary>
    /// True if any pointer visual hidden by hideTip is still active. blackBackground is not
    /// checked.
    /// </summary>
    public bool showTip()
    {
        if (effectFx.gameObject.activeSelf)
        {
            return true;
        }
        if (arrowBottom.gameObject.activeSelf)
        {
            return true;
        }
        if (arrowLeft.gameObject.activeSelf)
        {
            return true;
        }
        if (arrowRight.gameObject.activeSelf)
        {
            return true;
        }
        if (arrowTop.gameObject.activeSelf)
        {
            return true;
        }
        if (tipContent.gameObject.activeSelf)
        {
            return true;
        }


        if (arrowRight2.gameObject.activeSelf)
        {
            return true;
        }
        if (tipContent2.gameObject.activeSelf)
        {
            return true;
        }
        if (gesturesAni.gameObject.activeSelf)
        {
            return true;
        }
        if (gesturesAni2.gameObject.activeSelf)
        {
            return true;
        }

        return false;
    }
    public void hideCollider()
    {
        if (backGroundCollider != null)
        {
            backGroundCollider.gameObject.SetActive(false);
        }
    }
    public void activeCollider()
    {
        if (backGroundCollider != null)
        {
            backGroundCollider.gameObject.SetActive(true);
        }
    }

    /// <summary>
    /// Deactivating the GameObject stops Update and any running coroutine. closeGuide is cleared
    /// and saved; GuideObject.Start hides itself when closeGuide is false.
    /// </summary>
    public void stopGuideSys()
    {
        this.gameObject.SetActive(false);

        MonoInstancePool.getInstance<GuideLocalData>().closeGuide = false;
        MonoInstancePool.getInstance<GuideLocalData>().saveData();
    }
    /// <summary>
    /// Reactivates the manager and resumes only the first chain (modules 2–11).
    /// </summary>
    public void startGruideSys()
    {
        this.gameObject.SetActive(true);
        checkModule();
    }

    /// <summary>
    /// Places the highlight in local coordinates and also turns on the background collider. The
    /// world-position variant below leaves the collider untouched.
    /// </summary>
    public void setEffectFxPos(Vector3 pos)
    {
        backGroundCollider.gameObject.SetActive(true);
        effectFx.transform.localPosition = pos;
        effectFx.gameObject.SetActive(true);
        particleFx.gameObject.SetActive(true);

    }
    public void hideEffectFx()
    {
        particleFx.gameObject.SetActive(false);
    }
    public void setEffectFxWorldPos(Vector3 pos)
    {
        effectFx.transform.position = pos;
        effectFx.gameObject.SetActive(true);
        particleFx.gameObject.SetActive(true);

    }

    /// <summary>
    /// Shows one arrow 100 units from the highlight's local position, pointing back at it. Type 0
    /// uses the left arrow, 1 right, 2 top, 3 bottom. Example: highlight at (50,0) with type 0 puts
    /// the left arrow at (150,0). Call after setting the highlight position. Types outside 0–3
    /// leave target null.
    /// </summary>
    public void setArrowPos(int type)
    {
        arrowBottom.gameObject.SetActive(false);
        arrowLeft.gameObject.SetActive(false);
        arrowRight.gameObject.SetActive(false);
        arrowTop.gameObject.SetActive(false);

        Transform target = null;

        Vector3 pos = effectFx.transform.localPosition;
        switch (type)
        {
            case 0:
                {
                    target = arrowLeft;
                    pos.x += 100;
                }
                break;
            case 1:
                {
                    target = arrowRight;
                    pos.x -= 100;
                }
                break;
            case 2:
                {
                    target = arrowTop;
                    pos.y -= 100;

                }
                break;
            case 3:
                {
                    target = arrowBottom;
                    pos.y += 100;
                }
                break;
        }

        target.gameObject.SetActive(true);
        target.transform.localPosition = pos;

    }

    /// <summary>
    /// Puts the second right arrow 100 units to the left of the given local point.
    /// </summary>
    public void setArrow2Pos(Vector3 pos)
    {
        pos.x -= 100;
        arrowRight2.gameObject.SetActive(true);
        arrowRight2.transform.localPosition = pos;
    }
    /// <summary>
    /// Places the second tip at (-190,-110) from arrowRight2, so setArrow2Pos must run first.
    /// </summary>
    public void setContent2Pos()
    {
        tipContent2.gameObject.SetActive(true);

        Vector3 pos = arrowRight2.transform.localPosition;
        pos.x -= 190;
        pos.y -= 110;
        tipContent2.transform.localPosition = pos;

    }
    public void setContent2Pos(Vector3 pos)
    {
        tipContent2.gameObject.SetActive(true);
        tipContent2.transform.localPosition = pos;
    }
    /// <summary>
    /// Position of the first active arrow, checked in the order bottom, left, right, top. Returns
    /// Vector3.zero if none is active.
    /// </summary>
    Vector3 getArrowPositon()
    {
        if (arrowBottom.gameObject.activeSelf)
        {
            return arrowBottom.transform.localPosition;
        }
        else if (arrowLeft.gameObject.activeSelf)
        {
            return arrowLeft.transform.localPosition;
        }
        else if (arrowRight.gameObject.activeSelf)
        {
            return arrowRight.transform.localPosition;
        }
        else if (arrowTop.gameObject.activeSelf)
        {
            return arrowTop.transform.localPosition;
        }
        return Vector3.zero;


    }
    /// <summary>
    /// Animator of the first active arrow, in the same order as getArrowPositon; null if none is
    /// active.
    /// </summary>
    Animator getArrowAnimation()
    {
        if (arrowBottom.gameObject.activeSelf)
        {
            return arrowBottom.GetComponentInChildren<Animator>();
        }
        else if (arrowLeft.gameObject.activeSelf)
        {
            return arrowLeft.GetComponentInChildren<Animator>();
        }
        else if (arrowRight.gameObject.activeSelf)
        {
            return arrowRight.GetComponentInChildren<Animator>();
        }
        else if (arrowTop.gameObject.activeSelf)
        {
            return arrowTop.GetComponentInChildren<Animator>();
        }
        return null;


    }
    /// <summary>
    /// Offsets the tip panel from the active arrow. Types 0–3 shift along one axis (±290 in x, ±110
    /// in y); types 4–7 shift diagonally by ±190 and ±110. Example: arrow at (150,0) with type 4
    /// gives (-40,110). Any other type places it at Vector3.zero. This does not activate the panel;
    /// setContent does.
    /// </summary>
    public void setContentPos(int type)
    {
        Vector3 pos = Vector3.zero;
        switch (type)
        {
            case 0:
                {
                    pos = getArrowPositon();
                    pos.x -= 290;
                }
                break;
            case 1:
                {
                    pos = getArrowPositon();
                    pos.x += 290;
                }
                break;
            case 2:
                {
                    pos = getArrowPositon();
                    pos.y += 110;

                }
                break;
            case 3:
                {
                    pos = getArrowPositon();
                    pos.y -= 110;
                }
                break;
            case 4:
                {
                    pos = getArrowPositon();
                    pos.x -= 190;
                    pos.y += 110;

                }
                break;
            case 5:
                {
                    pos = getArrowPositon();
                    pos.x += 190;
                    pos.y += 110;
                }
                break;
            case 6:
                {
                    pos = getArrowPositon();
                    pos.x -= 190;
                    pos.y -= 110;

                }
                break;
            case 7:
                {
                    pos = getArrowPositon();
                    pos.x += 190;
                    pos.y -= 110;
                }
                break;
        }
        tipContent.transform.localPosition = pos;

    }
    public void setContent(string content)
    {
        tipContent.gameObject.SetActive(true);
        // The first SetText argument is left empty here. setBottomTip passes the content for both
        // arguments.
        tipContent.SetText(string.Empty, content);

    }
    public void setContent2(string content)
    {
        tipContent2.gameObject.SetActive(true);
        tipContent2.SetText(string.Empty, content);

    }
    /// <summary>
    /// Started by string name so that stopAni can stop it with StopCoroutine by name. Each call
    /// starts another instance.
    /// </summary>
    public void playAni()
    {
        isPlaying = true;
        StartCoroutine("PlayIgnoreTimeScale");
    }

    public void stopAni()
    {
        isPlaying = false;
        StopCoroutine("PlayIgnoreTimeScale");
    }

    /// <summary>
    /// The animators are looked up once at the start. Arrows and gestures must therefore be shown
    /// before playAni; ones activated later are not driven. Each active animator is advanced with
    /// Animator.Update(RealTime.deltaTime) once per frame until isPlaying is cleared.
    /// </summary>
    IEnumerator PlayIgnoreTimeScale()
    {
        Animator ani = this.getArrowAnimation();
        Animator ani2 = null;
        if (this.arrowRight2.gameObject.activeSelf)
        {
            ani2 = this.arrowRight2.GetComponentInChildren<Animator>();
        }

        Animator gesAni = null;
        Animator gesAni2 = null;
        if (gesturesAni.gameObject.activeSelf)
        {
            gesAni = this.gesturesAni.GetComponentInChildren<Animator>();
        }
        if (gesturesAni2.gameObject.activeSelf)
        {
            gesAni2 = this.gesturesAni2.GetComponentInChildren<Animator>();
        }
        while (isPlaying)
        {
            if (ani != null)
            {
                ani.Update(RealTime.deltaTime);
            }
            if (ani2 != null)
            {
                ani2.Update(RealTime.deltaTime);
            }

            if (gesAni != null)
            {
                gesAni.Update(RealTime.deltaTime);
            }

            if (gesAni2 != null)
            {
                gesAni2.Update(RealTime.deltaTime);
            }

            yield return new WaitForEndOfFrame();
        }
        yield return null;
    }
    public void showGestureAni()
    {
        gesturesAni.gameObject.SetActive(true);
    }
    public void hideGestureAni()
    {
        gesturesAni.gameObject.SetActive(false);
    }
    public void showGestureAni2()
    {
        gesturesAni2.gameObject.SetActive(true);
    }
    public void hideGestureAni2()
    {
        gesturesAni2.gameObject.SetActive(false);
    }

    public void showBlackBack()
    {
        blackBackground.gameObject.SetActive(true);
    }

    /// <summary>
    /// Marks modules 0 through cur-1 finished. Example: 15 marks 0–14. Nothing is saved here.
    /// </summary>
    void setBeforeModuleFinish(int cur)
    {
        for (int i = 0; i < cur; ++i)
        {
            MonoInstancePool.getInstance<GuideLocalData>().setFinish(i);
        }
    }
    /// <summary>
    /// Clears the finished flags of modules 0–19. closeGuide is set false on every pass, which ends
    /// the same as setting it once.
    /// </summary>
    void setModuleNotFinish()
    {
        for (int i = 0; i < 20; ++i)
        {
            MonoInstancePool.getInstance<GuideLocalData>().setNotFinish(i);
            MonoInstancePool.getInstance<GuideLocalData>().closeGuide = false;
        }
    }


    public void setBottomTip(string content)
    {
        tipContentAlwaysShow.SetText(content, content);
        tipContentAlwaysShow.gameObject.SetActive(true);
    }
    public void showBottomTip()
    {
        tipContentAlwaysShow.gameObject.SetActive(true);
    }
    public void hideBottomTip()
    {
        tipContentAlwaysShow.gameObject.SetActive(false);
    }


    public string getContent(int id)
    {
        // Looks up the event row's content_id through TextDataManager, the same lookup
        // GuideModuleEventData.getData uses.
        string str = TextDataManager.GetStrFromStaticData(StaticGuideEvent.Instance(), id, "content_id");

        return str;
    }


    //引导系统是否在引导中
    public static bool IsInGuiding()
    {
        bool ret = false;
        if (_instance!=null)
        {
            GuiModuleBase curEvent = _instance.getCurEvent();
            ret = (null != curEvent);
        }



        return ret;
    }
}
/// <summary>
/// One shared record for a guide module row, created on first instance() call and overwritten by
/// each getData.
/// </summary>
public class GuideModuleData
{
    public string description;
    public int nextModule;
    public int skip;
    public int maxStep;
    private static GuideModuleData _data;
    public int[] eventID = new int[15];

    public static GuideModuleData instance()
    {
        if (_data == null)
        {
            _data = new GuideModuleData();
        }
        return _data;

    }

    /// <summary>
    /// event_id is a comma-separated list parsed into eventID. Example: "11,12" gives maxStep 2 and
    /// fills eventID[0] and eventID[1]. The array holds at most 15 entries; int.Parse throws on
    /// non-numeric parts. Entries beyond maxStep keep values from earlier calls.
    /// </summary>
    public void getData(int templateID)
    {
        description = StaticGuide.Instance().getStr(templateID, "description");
        string eventIDStr = StaticGuide.Instance().getStr(templateID, "event_id");
        string[] eventList = eventIDStr.Split(',');
        maxStep = eventList.Length;
        for (int i = 0; i < eventList.Length; ++i)
        {
            eventID[i] = int.Parse(eventList[i]);
        }
        nextModule = StaticGuide.Instance().getInt(templateID, "next");
        skip = StaticGuide.Instance().getInt(templateID, "skip");
    }
    /// <summary>
    /// Returns -1 only outside the 15-slot array; indices past maxStep still return stored values.
    /// </summary>
    public int getEventID(int idx)
    {
        if (idx < 0 || idx >= eventID.Length)
        {
            return -1;
        }
        return eventID[idx];
    }
}
/// <summary>
/// One shared record for a guide event row, overwritten by each getData.
/// </summary>
public class GuideModuleEventData
{
    public string description;
    public string type;
    public string content_id;
    public string audio;
    public int before_delay;
    public int after_save;
    public int aotu_next;
    private static GuideModuleEventData _data;
    public static GuideModuleEventData instance()
    {
        if (_data == null)
        {
            _data = new GuideModuleEventData();
        }
        return _data;

    }
    public void getData(int templateID)
    {
        description = StaticGuideEvent.Instance().getStr(templateID, "description");
        type = StaticGuideEvent.Instance().getStr(templateID, "type");
        // content_id is resolved through TextDataManager rather than read as the raw column
        // string.
        content_id = TextDataManager.GetStrFromStaticData(StaticGuideEvent.Instance(), templateID, "content_id");
        audio = StaticGuideEvent.Instance().getStr(templateID, "audio");
        before_delay = StaticGuideEvent.Instance().getInt(templateID, "before_delay");
        after_save = StaticGuideEvent.Instance().getInt(templateID, "after_save");
        aotu_next = StaticGuideEvent.Instance().getInt(templateID, "aotu_next");
    }
}
#region guideObject
public class GuideObject : MonoBehaviour
{
    // Use this for initialization
    void Start()
    {
        // Objects tagged this way hide themselves when closeGuide is false, which stopGuideSys
        // sets.
        if (!MonoInstancePool.getInstance<GuideLocalData>().closeGuide)
            SafeGameObject.SetActiveSafe(this.gameObject, false);
    }


    // Update is called once per frame
    void Update()
    {

    }
}
#endregion guideObject

/// <summary>
/// Base for guide modules. The manager holds it in moduleDict and drives it through onEnter,
/// onUpdate and onClick. The module reports completion through finishCallBack, normally from
/// onExit. The finished array is indexed by curStep and is not allocated here.
/// </summary>
public class GuiModuleBase
{
    public GuideManager manager;

    public int curStep;
    public int maxStep;
    public bool[] finished;
    public delegate void Finished();
    public Finished finishCallBack;

    public bool startWait;
    public float tempTime;

    /// <summary>
    /// Replaced by the argument of onEnter.
    /// </summary>
    public int moduleID = 900303;
    /// <summary>
    /// Read by GuideManager.finishEvent to decide whether to start the next module or stop the
    /// system.
    /// </summary>
    public bool checkNextModule = true;

    public GuideEventClickTransform curEvent;

    /// <summary>
    /// Delay for waitMoment. waitSencd overwrites it, and the new value stays for later waits.
    /// </summary>
    public float waitTime = 0.1f;

    public virtual void onEnter(int module)
    {
        moduleID = module;
    }
    /// <summary>
    /// While startWait is set, real frame time accumulates until it reaches waitTime, then next()
    /// runs once. Example: waitTime 0.1 with 0.04 s frames fires on the third frame (0.12).
    /// </summary>
    public virtual void onUpdate()
    {
        if (startWait)
        {
            tempTime += RealTime.deltaTime;
            if (tempTime >= waitTime)
            {
                startWait = false;
                tempTime = 0;
                next();
            }
        }
    }

    public virtual void onClick()
    {
        if (curEvent != null)
        {
            curEvent.onClick();
        }

    }
    /// <summary>
    /// Marks the current step done, hides the tips, then continueStep records and logs the step.
    /// </summary>
    public virtual void next()
    {
        finished[curStep] = true;
        manager.hideTip();
        continueStep();
    }

    public virtual void waitMoment()
    {
        startWait = true;
    }

    public virtual void waitSencd(float time)
    {
        startWait = true;
        waitTime = time;
    }

    /// <summary>
    /// For modules built by addModuleByType, this calls GuideManager.finishEvent.
    /// </summary>
    public virtual void onExit()
    {
        if (finishCallBack != null)
        {
            finishCallBack();
        }
    }
    public virtual void continueStep()
    {
        // Stored so finishEvent can log the step reached.
        MonoInstancePool.getInstance<GuideLocalData>().curGuideModuleStep = curStep;
        int moduleId = MonoInstancePool.getInstance<GuideLocalData>().curGuideModule;
        // Event name comes from GuideModuleName indexed by the module in
        // GuideLocalData.curGuideModule.
        string eventName = GlobalData.GuideModuleName[moduleId];
        SimpleJson.JsonObject jsonResult = new SimpleJson.JsonObject();
        jsonResult.Add("step", curStep);
        AndroidScript.instance.LogEvent(eventName, jsonResult.ToString());
    }

    /// <summary>
    /// Marks the module in GuideLocalData.curGuideModule finished in memory only. It neither saves
    /// to storage nor calls finishEvent.
    /// </summary>
    public void save()
    {
        int moduleID = MonoInstancePool.getInstance<GuideLocalData>().curGuideModule;
        MonoInstancePool.getInstance<GuideLocalData>().setFinish(moduleID);
    }

}
