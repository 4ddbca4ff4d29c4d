namespace GlobalDef
{
	/// <summary>
	/// Bit numbers in the functionClose flags.
	/// </summary>
	public enum FunctionCloseIndex
	{
		RESOURCE = 0,
	}
}
