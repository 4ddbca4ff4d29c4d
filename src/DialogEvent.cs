/*
 * Static hub for dialog-end listeners: LoginFinished adds a handler to a multicast delegate, and
 * Finished calls them all.
 */
using UnityEngine;

public class DialogEvent : MonoBehaviour
{
    #region Singleton
    private static DialogEvent mInstance;

    public delegate void DelFinished();

    private DelFinished eventFinished;

    /// <summary>
    /// Finds a scene instance, or creates a new object with this component.
    /// </summary>
    private static DialogEvent instance
    {
        get
        {
            if (mInstance == null)
            {
                mInstance = FindObjectOfType(typeof(DialogEvent)) as DialogEvent;
            }
            if (mInstance == null)
            {
                GameObject obj = new GameObject("DialogEvent");
                mInstance = obj.AddComponent<DialogEvent>();
            }

            return mInstance;
        }
    }
    #endregion

    /// <summary>
    /// Nothing removes a handler, so each one runs again on every later Finished call.
    /// </summary>
    public static void LoginFinished(DelFinished method)
    {
        if (instance)
        {
            instance.eventFinished += method;
        }
    }

    public static void Finished()
    {
        if (instance && instance.eventFinished != null)
        {
            instance.eventFinished();
        }
    }

    void Start()
    {

    }

    void Update()
    {

    }
}
