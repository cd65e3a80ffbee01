/*
 * Cost and gain per technology type; GetKeJiZengJiaXiaoLv reads the gain from the entry indexed by
 * a type's active level.
 */
using System.Collections.Generic;

public class KeJiData
{
    public Dictionary<enKeJiType, double> jiHuoHuaFei = new Dictionary<enKeJiType, double>();         // 激活科技所需的花费
    public Dictionary<enKeJiType, int> jiHuoZengJiaXiaoLv = new Dictionary<enKeJiType, int>();        // 激活科技后增加效率
    public int keJiDengJi;                   // 激活科技的所需的店铺等级
}
