/*
 * OnClick creates a new GM panel from the prefab under parent, or under this object when parent is
 * unset, at zero local position and unit scale.
 */
using UnityEngine;

public class OpenGM : MonoBehaviour
{
    public GameObject GM;
    public Transform parent;
    // Use this for initialization
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {

    }

    public void OnClick()
    {
        GameObject gmObj = (GameObject)Instantiate(GM, Vector3.zero, Quaternion.identity);
        Transform myTransform = gmObj.transform;
        // The fallback is stored, so later clicks reuse it.
        if (parent == null) parent = transform;
        myTransform.parent = parent;
        myTransform.localScale = Vector3.one;
        myTransform.localPosition = Vector3.zero;
        SafeGameObject.SetActiveSafe(gmObj, true);
    }
}
