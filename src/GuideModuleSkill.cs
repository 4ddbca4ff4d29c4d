/*
 * Two step-driven tutorials for the skill menu. Each one sets up its step flags in onEnter and
 * then calls continueStep. continueStep picks the first unfinished step, calls the base class, and
 * points one shared click event at a skill-panel widget, with the arrow side chosen by
 * setArrowPos. Clicks reach that event through onClick. When the step after the last widget is
 * reached, onExit is called. The two classes differ in when the event is created and in what their
 * finish callbacks do.
 */
using UnityEngine;

#region 技能

/// <summary>
/// Menu tutorial for opening the skill panel, levelling up, learning, equipping and training skills
/// across 13 steps.
/// </summary>
public class GuideModuleSkill : GuiModuleBase {


	public override void onEnter(int module) {
		base.onEnter(module);

		GuideModuleData.instance().getData(moduleID);

		// Thirteen flags cover steps 0 to 12, and step 12 is the exit. All flags are cleared on
		// every entry, so continueStep always begins at step 0 here.
		maxStep = 13;
		finished = new bool[maxStep];
		for (int i = 0; i < finished.Length; i++) {
			finished[i] = false;
		}

        MainMenuManager.instance.hideAllNewMsg();
		// Called only after the flags exist, because continueStep reads finished[0] first.
		continueStep();
	}
                   
	public override void onUpdate(){
		base.onUpdate();
	}

	public override void onClick() {
		if(curEvent != null){
			curEvent.onClick();
		}

		// Step 2 is the level-up click; the module is marked complete here so later steps are
		// optional for progress.
		if(curStep == 2)
		{
			MonoInstancePool.getInstance<GuideLocalData>(true, null).setCurFinish();
		}
	}

	/// <summary>
	/// Only raises the wait flag; the base class is left to advance after its wait.
	/// </summary>
	public override void waitMoment(){
		startWait = true;
	}

	public override void continueStep() {
		int i = 0;
		// Resumes at the first unfinished step; curStep stays unchanged when all are done.
		do {
			if (finished[i]== false) {
				curStep = i;
				break;
			}
			i++;
		
		} while (i < maxStep);

		base.continueStep();

		int eventid = GuideModuleData.instance().getEventID(curStep);


		if (curStep == 0) {
			//1		
			curEvent = new GuideEventClickTransform();
			// Only step 0 creates the event. Steps 1 to 11 reuse it by setting trans and calling
			// onEnter again. Its finish callback stays waitMoment in every step.
			curEvent.manager = manager;
			curEvent.finish = new GuideEventBase.Finished(waitMoment);
                
			MainMenuManager mainMenu = (MainMenuManager)Object.FindObjectOfType(typeof(MainMenuManager));
            // onEnter cleared every badge, so only the skill badge is lit when the arrow points at
            // the skill button. Step 1 clears it again.
            MainMenuManager.instance.setNewMsg((int)GlobalDef.UIState.UI_SKILL_UPGRADE, true);

			curEvent.trans = mainMenu.skill.transform;
			curEvent.onEnter();
			// Set after onEnter, so the first click is handled with autoNext off. Step 1 turns it
			// on, and no later step changes it again.
			curEvent.autoNext = false;
			manager.setArrowPos(1);

			manager.showBlackBack();

            // copyNewObj is called after onEnter so it works on the target already set.
            curEvent.copyNewObj();

		}
		else if (curStep == 1) {
			//2
			MainMenuManager.instance.hideAllNewMsg();
			Transform trans = HeroSkillDataSource.instance.uiMng.GetSkillItemWorldPos(1); 
			curEvent.trans = trans;
			curEvent.autoNext = true;
			// Steps 1 to 11 each repeat the same order: set trans, call onEnter, then set the
			// arrow side.
			curEvent.onEnter();
			manager.setArrowPos(1);
		}

		else if (curStep == 2) {
			//3
			Transform trans = HeroSkillDataSource.instance.uiMng.GuideLevelUpBtn.transform;
			curEvent.trans = trans;

			curEvent.onEnter();
			manager.setArrowPos(1);
		}
		else if (curStep == 3) {
			//4
			Transform trans = HeroSkillDataSource.instance.uiMng.GetSkillItemWorldPos(2);
			curEvent.trans = trans;
			curEvent.onEnter();
			manager.setArrowPos(1);	}
		
		else if (curStep == 4) {
			//5
			Transform trans = HeroSkillDataSource.instance.uiMng.GuideLearnSkillBtn.transform;
			curEvent.trans = trans;
			curEvent.onEnter();
			manager.setArrowPos(1);
		}


		else if (curStep == 5) {
			//6
			Transform trans = HeroSkillDataSource.instance.uiMng.GuideEquipBtn.transform;
			curEvent.trans = trans;
			curEvent.onEnter();
			manager.setArrowPos(1);
		}

		else if (curStep == 6) {
			//7
			Transform trans = HeroSkillDataSource.instance.uiMng.GetEquipSkillItem(2);
			curEvent.trans = trans;
			curEvent.onEnter();
			manager.setArrowPos(1);		
		}
		else if (curStep == 7) {
			//默契探讨
			HeroSkillDataSource.instance.uiMng.uiSkillEquip.Hide();
			DialogManager.instance.Init(820203, true, new DialogManager.DelFinish(next));
			// Step 8 switches this collider back on. Any new step placed between them would run
			// with it hidden.
			manager.hideCollider();
        }

        else if (curStep == 8) {
            // Turns the collider back on after the dialog step hid it.
            manager.activeCollider();
            Transform trans = HeroSkillDataSource.instance.uiMng.GuideTrainBtn;
            curEvent.trans = trans;
			curEvent.onEnter();

			Vector3 pos = curEvent.trans.localPosition;
			// Effect shifted 30 local units right of the button, e.g. x 100 becomes 130.
			pos.x += 30;
			manager.setEffectFxPos(pos);

			manager.setArrowPos(1);
		}
		else if (curStep == 9) {
			Transform trans = HeroSkillDataSource.instance.uiMng.GetSkillItemWorldPosByID(3);
			curEvent.trans = trans;
			curEvent.onEnter();
			manager.setArrowPos(1);	}
		
		else if (curStep == 10) {
			Transform trans = HeroSkillDataSource.instance.uiMng.GuideLevelUpBtn2;
			curEvent.trans = trans;
			curEvent.onEnter();
			// The second level-up button uses arrow side 3, while the other skill widgets use side
			// 1.
			manager.setArrowPos(3);
		}

		else if (curStep == 11) {
			Transform trans = HeroSkillDataSource.instance.uiMng.GuideClosePanelBtn.transform;
			curEvent.trans = trans;
			curEvent.onEnter();
			manager.setArrowPos(1);
		}
		else if (curStep == 12) {
			// With maxStep 13, index 12 is the last flag, so reaching it closes the module.
			onExit();
		}

	}
}

#endregion

#region 技能2

/// <summary>
/// Shorter skill tutorial with 10 steps, covering gestures, levelling and training.
/// </summary>
public class GuideModuleSkill_2 : GuiModuleBase {

    public override void onEnter(int module)
    {
        base.onEnter(module);

        GuideModuleData.instance().getData(moduleID);

        // Ten flags cover steps 0 to 9, and step 9 exits. As in the longer tutorial, the flags are
        // all cleared on entry.
        maxStep = 10;
        finished = new bool[maxStep];
        for (int i = 0; i < finished.Length; i++)
        {
            finished[i] = false;
        }
        MainMenuManager.instance.hideAllNewMsg();
        // The click event is built before the step loop, so every step, including a resumed one,
        // has a curEvent.
        init();
        continueStep();
    }

    private void init()
    {
        curEvent = new GuideEventClickTransform();
        curEvent.manager = manager;
        curEvent.finish = new GuideEventBase.Finished(waitMoment);
    }

    public override void onUpdate()
    {
        base.onUpdate();
    }

    public override void onClick()
    {
        if (curEvent != null)
        {
            curEvent.onClick();
        }
    }

    public override void continueStep()
    {
        // Finds the first unfinished step. If every flag is true, curStep keeps its old value.
        int i = 0;
        do
        {
            if (finished[i] == false)
            {
                curStep = i;
                break;
            }
            i++;

        } while (i < maxStep);

        base.continueStep();

        // The event ID for the chosen step is read after the base call has run.
        int eventid = GuideModuleData.instance().getEventID(curStep);


        if (curStep == 0)
        {

            //1
            MainMenuManager mainMenu = (MainMenuManager)Object.FindObjectOfType(typeof(MainMenuManager));
            MainMenuManager.instance.setNewMsg((int)GlobalDef.UIState.UI_SKILL_UPGRADE, true);
            // The skill button comes from the MainMenuManager found in the scene, while the badge
            // is set through the static instance.
            curEvent.trans = mainMenu.skill.transform;
            curEvent.onEnter();
            manager.setArrowPos(1);

            manager.showBlackBack();

            curEvent.copyNewObj();
        }

        else if (curStep == 1)
        {
            //2
            MainMenuManager.instance.hideAllNewMsg();
            // The gestures button is the first target inside the panel, so it replaces the
            // level-up path that the longer tutorial starts with.
            curEvent.trans = HeroSkillDataSource.instance.uiMng.GuideGesturesBtn;
            curEvent.onEnter();
            Vector3 pos = curEvent.trans.localPosition;
            // Uses the same 30-unit shift to the right as the train button in step 5. For example,
            // a local x of 40 puts the effect at 70.
            pos.x += 30;
            manager.setEffectFxPos(pos);
            manager.setArrowPos(1);
        }

        else if (curStep == 2)
        {
            //3
            Transform trans = HeroSkillDataSource.instance.uiMng.GetSkillItemWorldPos(0);
            curEvent.trans = trans;
            curEvent.onEnter();
            manager.setArrowPos(1);
        }
        else if (curStep == 3)
        {
            //默契探讨
            DialogManager.instance.Init(820203, true, new DialogManager.DelFinish(next));
        }

        else if (curStep == 4)
        {
            // Steps 4 and 7 both point at the second level-up button, with arrow side 3. This
            // first visit comes before training, and the second comes after the trained skill is
            // selected in step 6.
            Transform trans = HeroSkillDataSource.instance.uiMng.GuideLevelUpBtn2;
            curEvent.trans = trans;
            curEvent.onEnter();
            manager.setArrowPos(3);
        }

        else if (curStep == 5)
        {
            Transform trans = HeroSkillDataSource.instance.uiMng.GuideTrainBtn;
            curEvent.trans = trans;
            curEvent.onEnter();

            Vector3 pos = curEvent.trans.localPosition;
            pos.x += 30;
            manager.setEffectFxPos(pos);

            manager.setArrowPos(1);
        }
        else if (curStep == 6)
        {
            Transform trans = HeroSkillDataSource.instance.uiMng.GetSkillItemWorldPosByID(3);
            curEvent.trans = trans;
            curEvent.onEnter();
            manager.setArrowPos(1);
        }

        else if (curStep == 7)
        {
            Transform trans = HeroSkillDataSource.instance.uiMng.GuideLevelUpBtn2;
            curEvent.trans = trans;
            curEvent.onEnter();
            manager.setArrowPos(3);
        }

        else if (curStep == 8)
        {
            Transform trans = HeroSkillDataSource.instance.uiMng.GuideClosePanelBtn.transform;
            curEvent.trans = trans;
            curEvent.onEnter();
            manager.setArrowPos(1);
        }
        else if (curStep == 9)
        {
            // Step 9 is the final index for ten flags, so the module exits here.
            onExit();
        }

    }
}

#endregion
