using UnityEngine;

//尸体碎块: 显示后一段时间回收（与溅血相同）
public class Ef_split1 : Ef_blood
{
}
