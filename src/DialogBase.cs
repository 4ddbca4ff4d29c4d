/*
 * Base for dialog panels; currentDialog holds the entry being shown.
 */
using UnityEngine;

public abstract class DialogBase : MonoBehaviour
{
  
	protected StroyStruct currentDialog;
    public abstract void Play(StroyStruct data) ;
}
