/// <summary>
/// Three members with byte values 0, 1 and 2 in declaration order.
/// </summary>
public enum enJiXiaoKaoHe : byte {
  DianCan,
  ChuCai,
  QingJie,
}
