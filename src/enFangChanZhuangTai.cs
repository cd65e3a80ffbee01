using System.ComponentModel;

public enum enFangChanZhuangTai : byte {
  /// <summary>
  /// NULL is zero: the property is neither rented nor owned.
  /// </summary>
  [Description("未租用")] NULL,
  [Description("租用")] ZuYong,
  [Description("自有")] ZiYou,
}
