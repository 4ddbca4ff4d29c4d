/*
 * Puts every child renderer's material into a render queue offset from a chosen UI widget, so 3D
 * content draws in step with that widget. Awake collects the renderers and applies it once;
 * OnEnable applies it again only when bOnEnableUpdate is set.
 */
using UnityEngine;

public class ChangeRenderQueueByUI : MonoBehaviour {

    [SerializeField]
    private bool bOnEnableUpdate;
    [SerializeField]
    private int depth = 5;
    [SerializeField]
    private UIWidget uiTarget;

    Renderer[] matr;
	void Awake () {
        matr = GetComponentsInChildren<Renderer>();
        if (matr.Length > 0 && (bool)uiTarget) {
            SetRenderQueue();
        }
	}
    void Start() {
    }

    void OnEnable() {
        if (bOnEnableUpdate && matr.Length > 0 &&  (bool)uiTarget) {
            SetRenderQueue();
        }
    }
	// Update is called once per frame
	void Update () {
	
	}

    public void SetRenderQueue() {
        // Example: depth 5, widget depth 2 and widget material queue 3000 give 3007; with no
        // widget material the result is only 7.
        int tmpQueue = depth + uiTarget.depth;
        if ((bool)uiTarget.material) {
            tmpQueue += uiTarget.material.renderQueue;
            Debug.Log("Change queue "+ tmpQueue);
        }
        for (int i = 0; i < matr.Length; i++)
        {
            if (matr[i].material != null) {
                matr[i].material.renderQueue = tmpQueue;
            }
        }
    
    }
}
