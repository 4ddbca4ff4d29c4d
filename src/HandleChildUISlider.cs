/*
 * Exposes one UISlider reference and has no behaviour of its own.
 */
using UnityEngine;

public class HandleChildUISlider : MonoBehaviour
{
    public UISlider childSlider;
}
