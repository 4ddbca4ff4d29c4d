/*
 * Moves this object to a fixed local back-button position whenever it becomes enabled.
 */
using UnityEngine;

public class BackButtonPos : MonoBehaviour {

    public const float backButtonX = 49.83f;
    public const float backButtonY = -29.8f;

    void OnEnable()
    {
        transform.localPosition = new Vector3(backButtonX, backButtonY, 0);
    }
}
