/*
 * Byte-backed enum with Description display labels, where NULL is value 0 and so the default.
 */
using System.ComponentModel;

public enum enZengYiType : byte {
  [Description("无")] NULL,
  [Description("日客流量")] RiKeLiuLiang,
  [Description("用餐效率")] YongCanXiaoLv,
  [Description("排队人数上限")] PaiDuiRenShuShangXian,
  [Description("排队时间上限")] PaiDuiShiJianShangXian,
}
