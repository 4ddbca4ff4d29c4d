/*
 * Fills one hero summary row with an icon sprite, a name, "Lv" level text and star sprites, taking
 * the values from a HeroData. refresh passes the star level to setStar.
 */
using UnityEngine;

public class LoadingHeadItemInfo : MonoBehaviour
{
    public UISprite Icon;
    public UILabel Name;
    public UILabel Level;
    public UISprite[] Stars;

    void Start()
    {
		
    }

    void Update()
    {
		
    }
 
    public void refresh(HeroData data)
    {
        Icon.spriteName = data.icon;
        Name.text = data.name;
        Level.text = string.Format("Lv{0}", data.level);
        setStar((int)data.starLevel);

    }

    /// <summary>
    /// Hides every star sprite, then shows the first star of them, e.g. star 2 shows Stars[0] and
    /// Stars[1].
    /// </summary>
    public void setStar(int star)
    {

        for (int i = 0; i < Stars.Length; i++)
        {

            SafeGameObject.SetActiveSafe(Stars[i].gameObject, false);

        }

        for (int i = 0; i < star; i++)
        {

            SafeGameObject.SetActiveSafe(Stars[i].gameObject, true);
        }
    }

}
