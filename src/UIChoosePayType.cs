/*
 * Arranges pooled copies of the Icon prefab under IconParent, one per entry of the given array,
 * and sizes IconArea to fit. Only the array's length is used, not its values. Start shows a single
 * icon, and Show activates the object if needed before laying out. The pool grows as needed and is
 * never trimmed, and surplus icons stay hidden.
 */
using UnityEngine;
using System.Collections.Generic;
using System.Runtime;
using System.Runtime.CompilerServices;

public class UIChoosePayType : MonoBehaviour
{
	public GameObject Icon;
	public UISprite IconArea;
	public Transform IconParent;

	private List<GameObject> Icons = new List<GameObject>();


	// Use this for initialization
	void Start ()
	{
		int[] tmp = new[] {1};
		UpdateUI(tmp);
	}
	
	// Update is called once per frame
	void Update () {
	
	}

	public int itemId { get; set; }

    /// <summary>
    /// Activates the panel first so the layout is applied to a visible object.
    /// </summary>
    public void Show(int[] typeList)
    {
        if (!gameObject.activeSelf)
        {
            SafeGameObject.SetActiveSafe(gameObject, true);
        }

        UpdateUI(typeList);
    }


    /// <summary>
    /// Hides all pooled icons, then repositions and reactivates as many as needed, cloning more
    /// when the pool is short.
    /// </summary>
    public void UpdateUI(int[] typeArray)
	{
		int itemNum = typeArray.Length;
		int tempNum = Icons.Count;
		for (int i = 0; i < tempNum; i++)
		{
			SafeGameObject.SetActiveSafe(Icons[i], false);
		}

		for (int i = 0; i < itemNum; i++)
		{
			if (i < tempNum)
			{
				Icons[i].transform.localPosition = computePosition(i, itemNum);
                SafeGameObject.SetActiveSafe(Icons[i], true);
			}
			else
			{
                GameObject go = (GameObject)GameObject.Instantiate(Icon, Vector3.zero, Quaternion.identity);
                Transform goTransform = go.transform;
                goTransform.parent = IconParent;
                goTransform.localPosition = computePosition(i, itemNum);
                goTransform.localScale = Vector3.one;
                SafeGameObject.SetActiveSafe(go,true);
			    Icons.Add(go);
			}
		}

		resizeArea(itemNum);
	}

	/// <summary>
	/// A single icon is sized as if there were 2. Above 4 icons there are two rows, and the width
	/// uses the larger half. For example, 5 gives 3 columns, 3×180+50 = 590 wide and 200×2+34 = 434
	/// tall; 3 gives 590×234; 1 gives 410×234.
	/// </summary>
	void resizeArea(int count)
	{
		if (count == 1)
		{
			count = 2;
		}
		int width = count > 4 ? count - count/2 : count;
		int row = count > 4 ? 2 : 1;
		IconArea.SetDimensions(width * 180 + 50, 200 * row + 34);
	}

	/// <summary>
	/// Icons are 180 units apart around a base y of 10. Above 4 icons, the larger half (count minus
	/// count/2) goes in the top row at y 100 and the rest at y -80. Both rows start at the top
	/// row's left edge, so 5 icons give a top row of -180, 0, 180 and a bottom row of -180, 0.
	/// </summary>
	Vector3 computePosition(int index, int count)
	{
		float pre = 90;
		float y = 10;
		float adder = 90;
		float posX = 0;
		float posY = y;
		if (count <= 4)
		{
			posX = (1 - count)*pre + (2*pre)*index;
		}
		else
		{
			int num1 = count/2;
			int num2 = count - num1;
			if (index < num2)
			{
				posX = (1 - num2)*pre + (2*pre)*index;
				posY += adder;
			}
			else
			{
				posX = (1 - num2)*pre + (2*pre)*(index - num2);
				posY += -adder;
			}
		}
		return new Vector3(posX, posY);
	}
}
