using System.ComponentModel;

public enum enAdZengYi : byte {
  /// <summary>
  /// None is zero and is never granted; the other members are the ad boosts.
  /// </summary>
  [Description("无")] None,
  [Description("营业收益增加20%")] AddShouYi,
  [Description("用餐效率提升100%")] AddYongCanXiaoLv,
  [Description("排队人数上限和排队时间上限提升30%")] PaiDui,
}
