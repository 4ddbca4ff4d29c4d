namespace GlobalDef
{
	/// <summary>
	/// Notification types of MainMenuManager.setNewMsg.
	/// </summary>
	public enum MenuIcon
	{
		LevelGift = 29,
	}
}
