public enum FortressTaskStatus
{
	New = 0,//初始
	InProgress = 1,//进行中
	Success = 2,//成功
	Fail = 3,//失败
	/// <summary>
	/// END and ERROR sit well apart from the 0 to 3 progress states.
	/// </summary>
	END = 10,
	ERROR = 100,
	NotStart = New,
}
