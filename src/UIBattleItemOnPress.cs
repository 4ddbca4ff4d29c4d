/*
 * Press handler holding the text set by Init. Pressing shows it in the shared tooltip at this
 * object's position, and releasing hides it.
 */
using UnityEngine;

public class UIBattleItemOnPress : MonoBehaviour {

    private string desc = string.Empty;
	// Use this for initialization
 
    public void Init(string desc)
    {
        this.desc = desc;
    }

    void OnPress(bool isPress)
    {
        if (isPress)
        {
            UIBattleItemDesc.Show(desc, this.transform.position);
        }
        else
        {
            UIBattleItemDesc.Hide();
        }
    }
}
