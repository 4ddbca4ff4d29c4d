/*
 * Lazy singleton: instance creates a GameObject carrying this component on first use. ShowTip
 * deactivates the effect, moves it to y 0.01 at the given position and reactivates it, so the
 * effect restarts there.
 */
using UnityEngine;

public class PlayerMoveTip : MonoBehaviour
{
    public static PlayerMoveTip instance
    {
        get
        {
            if (mInstance == null)
            {
                GameObject go = new GameObject("_PlayerMoveTip");
                mInstance = go.AddComponent<PlayerMoveTip>();
            }
            return mInstance;
        }
    }
    private static PlayerMoveTip mInstance = null;

    public GameObject effect
    {
        get
        {
            if (mEffect == null)
            {
            }
            return mEffect;
        }
    }

    private GameObject mEffect;

    public void ShowTip(Vector3 pos)
    {
        // Deactivating first makes the effect re-enable at its new spot even if it was already
        // showing.
        SafeGameObject.SetActiveSafe(effect, false);
        pos.y = 0.01f;
        effect.transform.position = pos;
        SafeGameObject.SetActiveSafe(effect, true);
    }
}
