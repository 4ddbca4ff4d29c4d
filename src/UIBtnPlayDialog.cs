/*
 * Click handler that advances the dialog through DialogManager.Play.
 */
using UnityEngine;

public class UIBtnPlayDialog : MonoBehaviour
{
    void Start()
    {
    }

    void Update()
    {

    }

    /// <summary>
    /// Clicks are ignored until loading has finished, and while any LoadingScene object exists.
    /// </summary>
    void OnClick()
    {
        if (!MonoInstancePool.getInstance<UserData>().finishLoadScene)
        {
            return ;
        }

        LoadingScene isLoadScene = (LoadingScene)FindObjectOfType(typeof(LoadingScene));
        if (isLoadScene != null)
        {
            return;
        }

        DialogManager.instance.Play();
    }

}
