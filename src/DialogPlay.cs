/*
 * Shows one story entry: the team name, portrait sprites and texture chosen by heroPic, and text
 * typed out by playLabel at the entry's speed.
 */
using UnityEngine;

public class DialogPlay : DialogBase {

	public UIPlayLabel playLabel;
	public UITexture texHero;
	public UISprite sprHero;
	public UILabel labName;
	public UISprite sprName;

	override public void Play(StroyStruct data) {
        if ( currentDialog == null)
        {
            Refresh(data);
            return;
        }

		// Reference check: a repeat of the shown entry first completes the typing, then on the
		// next call asks DialogManager to advance. Any other entry replaces the display.
		if((object)data == (object)currentDialog) {
			if( playLabel.isPlaying ) {
				playLabel.StopAndFinish();
                playLabel.label.text = currentDialog.des;
			}
			else {
				DialogManager.instance.CurDialogFinish();
				DialogManager.instance.Play();
			}					
		}
		else {
			ToNext(data);
		}
	}

	private void Refresh(StroyStruct data) {
        currentDialog = data;
		// 角色名称
		if(labName) {
			labName.text = GetCharName();
		}

		// 名称底图
		if(sprName) {
			// The name backing sprite is heroPic with "0" appended.
			sprName.spriteName = data.heroPic + "0";
            sprName.MakePixelPerfect();
		}

		if(sprHero) {
			sprHero.spriteName = data.heroPic;
		}

		// 角色立绘
		if( texHero ) {
			Texture2D tex = GlobalFunc.GetDialogPic(data.heroPic);
			if(tex) {
				texHero.mainTexture = tex;
            }
        }

		playLabel.Play(data.des , data.speed);
    }

	private void ToNext(StroyStruct data) {
		Refresh( data );
	}

	string GetCharName() {
        return MonoInstancePool.getInstance<UserData>().teamName;
	}
}
