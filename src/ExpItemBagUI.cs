/*
 * Holds a ScrollViewList reference; its lifecycle methods do nothing.
 */
using UnityEngine;
public class ExpItemBagUI : MonoBehaviour
{
    public ScrollViewList list = null;
	
	void Start ()
    {
	}
	
	void Update ()
    {
	}

    void OnEnable()
    {

    }

    void OnDisable()
    {

    }
}
