/// <summary>
/// Unity layer indices must stay within 0 to 31; indexLevelFlow uses 31, the last one.
/// </summary>
public static class LayerManager
{
	public const int indexLevelFlow = 31; //排到最后
	public const int indexEnemy = 8; //目前 enemy模型层和 unit 层
	public const int indexSceneObject = 14;
	public const int indexPlayer = 15;
	public const int indexBossTip = 30;
}
