/*
 * Shows a purchase-success panel with one item widget for each purchased shop item or award, fades
 * the panel in and reveals each widget in turn. Each UpdateUI overload first hides every pooled
 * widget in Items. It then reuses the first ones and clones Item for the rest, so the pool only
 * grows. Each widget gets a position from computePosition or computePositionII, a Delay of 0.5 +
 * 0.2·i seconds, and its content through UIBuySuccessItem.UpdateUI. ResetActions then restarts the
 * fade and sets CloseDelay from the item count, and ShowImmediately cancels those delays.
 * OnDisable runs the callback stored by the most recent overload that accepts one.
 */
using System;
using UnityEngine;
using System.Collections.Generic;
using System.Security.Cryptography;

public class UIBuySuccess : MonoBehaviour
{
    public GameObject Item;
    public UILabel GiftTips;
    public UIAtlas[] atlasArr;
    public UISprite ItemArea;
    public TweenAlpha ActionAlpha;
    public Delay CloseDelay;
    public GameObject[] vipInfo;
    /// <summary>
    /// Invoked from OnDisable. Both delegate-taking UpdateUI overloads overwrite it, so a call that
    /// passes no delegate clears the one stored before.
    /// </summary>
    public UIShowSuccessWindow.TriggerOnPanelDisable OnBuySuccessDisable;

    /// <summary>
    /// Pooled widgets, each parented under this transform. Entries are reused and never removed, so
    /// the count equals the largest number of items shown so far.
    /// </summary>
    private List<GameObject> Items = new List<GameObject>();

    // Use this for initialization
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {

    }

    void OnEnable()
    {

    }

    void OnDisable()
    {
        if (OnBuySuccessDisable != null)
        {
            OnBuySuccessDisable();
        }
    }

    /// <summary>
    /// Fills the panel from shop item ids. An empty array returns at once, leaving the widgets,
    /// area size, callback and fade as they were.
    /// </summary>
    public void UpdateUI(int[] shopItemIds, UIShowSuccessWindow.TriggerOnPanelDisable del = null)
    {
        if (shopItemIds.Length == 0)
        {
            return;
        }
        int itemNum = shopItemIds.Length;
        int tempNum = Items.Count;
        // Hides the whole pool first, so widgets beyond the new item count stay hidden.
        for (int i = 0; i < tempNum; i++)
        {
            SafeGameObject.SetActiveSafe(Items[i], false);
        }

        for (int i = 0; i < itemNum; i++)
        {
            if (i < tempNum)
            {
                SafeGameObject.SetActiveSafe(Items[i], true);
                Items[i].GetComponent<UIBuySuccessItem>().UpdateUI(shopItemIds[i]);
                Items[i].transform.localPosition = computePosition(itemNum, i);
                // Staggers the reveal: item 0 waits 0.5 s and item 3 waits 0.5 + 3×0.2 = 1.1 s.
                Items[i].GetComponent<Delay>().delayTime = 0.5f + i * 0.2f;
            }
            else
            {
                // Grows the pool with a clone of the template named "item"+i. The clone is placed,
                // scaled and filled before it is activated.
                GameObject go = (GameObject)GameObject.Instantiate(Item, Vector3.zero, Quaternion.identity);
                Transform goTransform = go.transform;
                go.name = "item" + i;
                goTransform.parent = this.transform;
                goTransform.localScale = Vector3.one;
                goTransform.localPosition = computePosition(itemNum, i);
                go.GetComponent<UIBuySuccessItem>().UpdateUI(shopItemIds[i]);
                go.GetComponent<Delay>().delayTime = 0.5f + i * 0.2f;
                SafeGameObject.SetActiveSafe(go, true);
                Items.Add(go);
            }
        }

        // Sized after the loop from the full count, not per widget.
        computeAreaSize(itemNum);

        OnBuySuccessDisable = del;

        ResetActions(itemNum);
    }


    /// <summary>
    /// Centres the items on x = 0, 150 units apart. Up to 4 items form one row at y 0; for 3 items
    /// x is -150, 0, 150. Above 4, the first num/2 items go in a top row at y 100 and the rest in a
    /// bottom row at y -100. For 5 items the top row is x -75, 75 and the bottom row is -150, 0,
    /// 150.
    /// </summary>
    Vector3 computePosition(int num, int index)
    {
        float pre = 75;
        float adder = 100;
        float posX = 0;
        float posY = 0;
        if (num <= 4)
        {
            posX = (1 - num) * pre + (2 * pre) * index;
        }
        else
        {
            int num1 = num / 2;
            int num2 = num - num1;
            if (index < num1)
            {
                posX = (1 - num1) * pre + (2 * pre) * index;
                posY += adder;
            }
            else
            {
                posX = (1 - num2) * pre + (2 * pre) * (index - num1);
                posY += -adder;
            }
        }

        return new Vector3(posX, posY);
    }

    /// <summary>
    /// Uses the same scheme as computePosition with 200-unit spacing and a base y of 93. A single
    /// row holds up to 5 items; for 5 items x is -400 to 400. Larger counts split into rows at y
    /// 193 and -7.
    /// </summary>
    Vector3 computePositionII(int num, int index)
    {
        float pre = 100;
        float y = 93;
        float adder = 100;
        float posX = 0;
        float posY = y;
        if (num <= 5)
        {
            posX = (1 - num) * pre + (2 * pre) * index;
        }
        else
        {
            int num1 = num / 2;
            int num2 = num - num1;
            if (index < num1)
            {
                posX = (1 - num1) * pre + (2 * pre) * index;
                posY += adder;
            }
            else
            {
                posX = (1 - num2) * pre + (2 * pre) * (index - num1);
                posY += -adder;
            }
        }

        return new Vector3(posX, posY);
    }

    /// <summary>
    /// Height is 364 for up to 4 items and 574 above that. Width is 682 when the count is a
    /// multiple of 4 or exactly 7, and 512 otherwise; 0 also counts as a multiple of 4. For
    /// example, 4 gives 682×364, 5 gives 512×574 and 8 gives 682×574. The area is then moved to y =
    /// height/2 + 20, which is 202 for a height of 364.
    /// </summary>
    public void computeAreaSize(int length)
    {
        int lenth = 512;
        int height = 1;
        if (length > 4)
        {
            height = 574;
        }
        else
        {
            height = 364;
        }
        if (length % 4 == 0 || length == 7)
        {
            lenth = 682;
        }
        ItemArea.SetDimensions(lenth, height);
        ItemArea.transform.localPosition = new Vector3(0,height/2f+20);
    }

    /// <summary>
    /// Works like the id overload but takes content from each award's icon, name and count. An
    /// empty array is not rejected: every widget is hidden and the area is still resized.
    /// </summary>
    public void UpdateUI(SuccessItem[] Awards, UIShowSuccessWindow.TriggerOnPanelDisable del = null)
    {
        int itemNum = Awards.Length;
        int tempNum = Items.Count;
        for (int i = 0; i < tempNum; i++)
        {
            SafeGameObject.SetActiveSafe(Items[i], false);
        }

        for (int i = 0; i < itemNum; i++)
        {
            if (i < tempNum)
            {
                SafeGameObject.SetActiveSafe(Items[i], true);
                int index = (int)Awards[i].type;
                // The award type, cast to int, picks the atlas. Any value outside atlasArr falls
                // back to atlasArr[0].
                UIAtlas atlas = index >= 0 && index < atlasArr.Length ? atlasArr[index] : atlasArr[0];
                Items[i].GetComponent<UIBuySuccessItem>().UpdateUI(Awards[i].icon, Awards[i].name, Awards[i].count, atlas);
                Items[i].transform.localPosition = computePosition(itemNum, i);
                Items[i].GetComponent<Delay>().delayTime = 0.5f + i * 0.2f;
            }
            else
            {
                GameObject go = (GameObject)GameObject.Instantiate(Item, Vector3.zero, Quaternion.identity);
                Transform goTransform = go.transform;
                go.name = "item" + i;
                goTransform.parent = this.transform;
                goTransform.localScale = Vector3.one;
                goTransform.localPosition = computePosition(itemNum, i);
                int index = (int)Awards[i].type;
                UIAtlas atlas = index >= 0 && index < atlasArr.Length? atlasArr[index]:atlasArr[0];
                go.GetComponent<UIBuySuccessItem>().UpdateUI(Awards[i].icon, Awards[i].name, Awards[i].count,atlas);
                go.GetComponent<Delay>().delayTime = 0.5f + i * 0.2f;
                SafeGameObject.SetActiveSafe(go, true);
                Items.Add(go);
            }
        }

        computeAreaSize(itemNum);

        OnBuySuccessDisable = del;

        ResetActions(itemNum);
    }

    /// <summary>
    /// Lays out with computePositionII and then fills the vipInfo rows. This overload leaves
    /// ItemArea's size and OnBuySuccessDisable untouched.
    /// </summary>
    public void UpdateUI(SuccessItem[] Awards,string []info)
    {
        // Every VIP row starts hidden, so only rows filled below are shown.
        for (int i = 0; i < vipInfo.Length; i++)
        {
            SafeGameObject.SetActiveSafe(vipInfo[i], false);
        }
        
        int itemNum = Awards.Length;
        int tempNum = Items.Count;
        for (int i = 0; i < tempNum; i++)
        {
            SafeGameObject.SetActiveSafe(Items[i], false);
        }

        for (int i = 0; i < itemNum; i++)
        {
            if (i < tempNum)
            {
                SafeGameObject.SetActiveSafe(Items[i], true);
                int index = (int)Awards[i].type;
                UIAtlas atlas = index >= 0 && index < atlasArr.Length ? atlasArr[index] : atlasArr[0];
                Items[i].GetComponent<UIBuySuccessItem>().UpdateUI(Awards[i].icon, Awards[i].name, Awards[i].count, atlas);
                Items[i].transform.localPosition = computePositionII(itemNum, i);
                Items[i].GetComponent<Delay>().delayTime = 0.5f + i * 0.2f;
            }
            else
            {
                GameObject go = (GameObject)GameObject.Instantiate(Item, Vector3.zero, Quaternion.identity);
                Transform goTransform = go.transform;
                go.name = "item" + i;
                goTransform.parent = this.transform;
                goTransform.localScale = Vector3.one;
                goTransform.localPosition = computePositionII(itemNum, i);
                int index = (int)Awards[i].type;
                UIAtlas atlas = index >= 0 && index < atlasArr.Length ? atlasArr[index] : atlasArr[0];
                go.GetComponent<UIBuySuccessItem>().UpdateUI(Awards[i].icon, Awards[i].name, Awards[i].count, atlas);
                go.GetComponent<Delay>().delayTime = 0.5f + i * 0.2f;
                SafeGameObject.SetActiveSafe(go, true);
                Items.Add(go);
            }
        }
        // Fills the rows in order, writing into each row's child "Label". It stops at the first
        // entry equal to "0", so {"a","0","b"} shows only the first row.
        for(int j = 0;j< info.Length;j++)
        {
            UILabel label = vipInfo[j].transform.FindChild("Label").GetComponent<UILabel>();
            if(info[j].CompareTo("0") == 0)
            {
                break;
            }
            label.text = info[j];
            SafeGameObject.SetActiveSafe(vipInfo[j],true);
        }

        ResetActions(itemNum);
    }

    public void ShowGiftTips(bool bShow)
    {
        SafeGameObject.SetActiveSafe(GiftTips.gameObject, bShow);
    }

    /// <summary>
    /// Restarts the fade from 0 to 1 over 0.5 s. CloseDelay's time grows with the count; 3 items
    /// give 0.3 + 3×0.2 = 0.9 s.
    /// </summary>
    public void ResetActions(int itemCount)
    {
        ActionAlpha.from = 0;
        ActionAlpha.to = 1;
        ActionAlpha.duration = 0.5f;
        ActionAlpha.ResetToBeginning();
        ActionAlpha.PlayForward();

        CloseDelay.delayTime = 0.3f + itemCount * 0.2f;
    }

    /// <summary>
    /// Does nothing while the panel is inactive. Otherwise it cancels every pooled widget's Delay,
    /// including hidden ones, and then CloseDelay.
    /// </summary>
    public void ShowImmediately()
    {
        if (gameObject.activeSelf == false)
        {
            return;
        }
        foreach (GameObject item in Items)
        {
            item.GetComponent<Delay>().CancelDelay();
        }
        CloseDelay.CancelDelay();
    }
}
