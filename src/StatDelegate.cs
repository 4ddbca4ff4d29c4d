/// <summary>
/// Parameterless check that returns true or false.
/// </summary>
public delegate bool StatDelegate();	//定义一个代理，以方便调用绑定
