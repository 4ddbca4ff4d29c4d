/*
 * Fills an equipment detail panel from one EquipmentItem and places it beside the slot that opened
 * it. refresh hands the icon, level, stars and frame to the embedded EquipItemUI. It then writes
 * the coloured name, the level, the description, up to two property rows and the experience bar.
 * EquipItemUI calls refreshPosition after its click handling, and that method picks an arrow and
 * an offset from originPos by slot type. Start, Update and changeEquipment are empty.
 */
using UnityEngine;
using System;
using System.Linq;
using LitJson;

public class EquipInfoUI : MonoBehaviour 
{
    public EquipItemUI   equipItem   = null;
    public UILabel       Name        = null;
    public UILabel       Level       = null;
    public UILabel       []PropertyName  = null;
	public UILabel       []PropertyNum  = null;
    public UILabel       Describe    = null;
    public UIProgressBar expBar      = null;
    public Transform     leftArrow = null;
    public Transform     rightArrow = null;
    /// <summary>
    /// Anchor for refreshPosition; every case offsets from this local position.
    /// </summary>
    private Vector3 originPos = new Vector3(-367f, -19.9f, -282.6f);

	void Start () 
	{
	}
	
	void Update () 
	{
	}

    public void refresh(EquipmentItem item)
    {
        equipItem.refresh(item);
        // A nonzero equipmentSetId draws the name green instead of white; EquipItemUI.refresh uses
        // the same test to pick its frame sprite.
        bool  bValid = (item.equipmentSetId != 0);
        string color = "[" + NGUIText.EncodeColor(bValid?Color.green:Color.white) + "]";
        Name.text = color + item.name + "[-]";

        // The step suffix opens its own colour tag after the closing [-], so it does not inherit
        // the name colour.
        if (item.stepLevel > 0)
            Name.text += "[F904FF] +" + item.stepLevel;

        Level.text    = string.Format("Lv{0}", item.showLevel);
        Describe.text = "" + item.description;

        // All rows are hidden first so rows left by a previously shown item disappear; PropertyNum
        // must be at least as long as PropertyName.
        for (int k = 0; k < PropertyName.Length; k++)
        {
            SafeGameObject.SetActiveSafe(PropertyName[k].gameObject, false);
            SafeGameObject.SetActiveSafe(PropertyNum[k].gameObject, false);
        }
        // Shows the first two entries in the dictionary's enumeration order, so at least two label
        // pairs are needed when the item has two or more properties.
        for (int i = 0; i < item.proptys.dictProperty.Count && i < 2; i++)
        {
            SafeGameObject.SetActiveSafe(PropertyName[i].gameObject, true);
            SafeGameObject.SetActiveSafe(PropertyNum[i].gameObject, true);
            int id = item.proptys.dictProperty.ElementAt(i).Key;
            float Num = item.proptys.dictProperty.ElementAt(i).Value;

            PropertyName[i].text = "" + GlobalFunc.GetNewHeroPropertyName(id) + ":";
            // Values for these four ids are scaled into percentages: 0.125 becomes 12.5 and shows
            // as "  +12.5%"; other ids print the raw value.
            if (id == 16 || id == 18 || id == 19 || id == 17)
            {
                float data = Num * 100;
                PropertyNum[i].text = "  +" +  Math.Round(data,2) + "%";
            }
            else
            {
                PropertyNum[i].text = "  +" + Num;
            }

        }
        expBar.value = item.GetEXPPercent();
    }

    public void changeEquipment ()
    {
    }
    void showLeftArrow()
    {
        SafeGameObject.SetActiveSafe(leftArrow.gameObject, true);
        SafeGameObject.SetActiveSafe(rightArrow.gameObject, false);
    }
    void showRightArrow()
    {
        SafeGameObject.SetActiveSafe(leftArrow.gameObject, false);
        SafeGameObject.SetActiveSafe(rightArrow.gameObject, true);
    }
    public void refreshPosition(int type)
    {
        // Even types (2, 4, 6) keep x and move 100 lower per step with the right arrow; odd types
        // (1, 3, 5) also move 100 left with the left arrow, so type 5 gives (-467, -219.9). Any
        // other value changes nothing.
        switch (type)
        {
            case 2:
                showRightArrow();
                transform.localPosition = originPos; 
                break;
            case 4:
                showRightArrow();
                transform.localPosition = new Vector3(originPos.x, originPos.y - 100, originPos.z); 
                break;
            case 6:
                showRightArrow();
                transform.localPosition = new Vector3(originPos.x, originPos.y - 200, originPos.z); 
                break;
            case 1:
                showLeftArrow();
                transform.localPosition = new Vector3(originPos.x - 100, originPos.y, originPos.z); 
                break;
            case 3:
                showLeftArrow();
                transform.localPosition = new Vector3(originPos.x - 100, originPos.y - 100, originPos.z); 
                break;
            case 5:
                showLeftArrow();
                transform.localPosition = new Vector3(originPos.x - 100, originPos.y - 200, originPos.z); 
                break;

        }
    }
}
