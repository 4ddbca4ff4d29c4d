// LocalInt<LocalData29, ED_29> 的存档标识：按 ED_29 存讨伐次数、操作模式
public class LocalData29
{
}
