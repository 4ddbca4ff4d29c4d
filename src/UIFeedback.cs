/*
 * Runs the feedback form: one tab per feedback type with one highlighted, and Commit sends the
 * selected index with the entered text, then hides the form.
 */
using UnityEngine;

public class UIFeedback : MonoBehaviour 
{
	public GameObject[] FeedbackTypes;
	private int lastChooseIndex;
	public UILabel Content;

	// Use this for initialization
	void Start () 
	{
		for(int i = 0, length = FeedbackTypes.Length; i < length; i++)
		{
			UIEventListener.Get(FeedbackTypes[i]).onClick = ClickType;
			// Indices follow array order, so the value Choose writes into lastChooseIndex is the
			// type number Commit sends.
			FeedbackTypes[i].GetComponent<ChooseFeedbackType>().index = i;
		}
	}

	void OnDisable()
	{
		// Hiding the form, including after Commit, resets the selection to the first type for the
		// next opening.
		FeedbackTypes[lastChooseIndex].GetComponent<ChooseFeedbackType>().Unchoose();
		FeedbackTypes[0].GetComponent<ChooseFeedbackType>().Choose(out lastChooseIndex);
	}

	// Update is called once per frame
	void Update () 
	{
	}
	
	public void UpdateUI()
	{
		Content.text = string.Empty;
		UIInput input = Content.transform.parent.gameObject.GetComponent<UIInput>();
		input.value = string.Empty;
	}

	public void ClickType(GameObject go)
	{
		FeedbackTypes[lastChooseIndex].GetComponent<ChooseFeedbackType>().Unchoose();
		go.GetComponent<ChooseFeedbackType>().Choose(out lastChooseIndex);
	}

	public void Commit()
	{
		HttpMsgHandler.SendFeedback(lastChooseIndex, Content.text);
		SafeGameObject.SetActiveSafe(gameObject, false);
	}
}
