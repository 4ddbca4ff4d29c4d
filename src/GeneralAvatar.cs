/*
 * A short-lived General copy that can add a tint material and destroy its own GameObject after a
 * set time.
 */
using UnityEngine;

public class GeneralAvatar : General
{
    public override void Init(object[] parm)
    {
        base.Init(parm);
    }

    public void SetMatColor()
    {
        System.Collections.Generic.List<Material> mats = new System.Collections.Generic.List<Material>(render.materials);

        // The tint is added only when the renderer has exactly one material, so repeated calls do
        // not stack it.
        if (mats.Count == 1)
        {
            Material mat = PrefabManager.Instance().GetMaterial("Png/Player/Materials", "GeneralAvatarColor");
            mats.Add(mat);

            render.materials = mats.ToArray();
        }
    }

    public void SetLiveTime(float time)
    {
        Invoke("LiveTime_CB", time);
    }
    public void LiveTime_CB()
    {
        if (null != gameObject)
        {
            GameObject.Destroy(gameObject);
        }
    }
}
