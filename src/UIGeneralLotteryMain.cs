/*
 * Main lottery view whose Show and Hide toggle its GameObject; UIGeneralLottery swaps it with the
 * result view.
 */
using UnityEngine;

public class UIGeneralLotteryMain : MonoBehaviour
{
	// Use this for initialization
	void Start ()
    {

    }

    void Update()
    {

    }

    public void Show()
    {
        SafeGameObject.SetActiveSafe(gameObject, true);
    }

    public void Hide()
    {
        SafeGameObject.SetActiveSafe(gameObject, false);
    }
}
