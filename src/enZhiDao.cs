/// <summary>
/// Byte-backed enum of 22 values numbered 0 to 21 in declaration order and ending with End, so
/// numeric comparisons follow the listed order.
/// </summary>
public enum enZhiDao : byte {
  DianJiGuanLi,
  DianJiChuShi,
  DianJiZhaoPinChuShi,
  DianJiQueDingZhaoPinChuShi,
  CloseChuShi,
  DianJiFuWuYuan,
  DianJiZhaoPinFuWuYuan,
  DianJiQueDingZhaoPinFuWuYuan,
  DianJiXuanChuan,
  DianJiPaiSongChuanDan,
  QueDingXuanChuan,
  DianJiCaiGou,
  DianJiZhiNengCaiGou,
  DianJiLiJiZhiXing,
  DianJiYingYe,
  QueDingYingYe,
  DianJiDengJi,
  GuanBiDengJi,
  DianJiYingYe2,
  DianJiDaYang,
  ZhiFuFeiYong,
  End,
}
