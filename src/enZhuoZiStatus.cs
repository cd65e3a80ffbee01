/// <summary>
/// Byte-backed states numbered 0 to 5, with Null as the zero default.
/// </summary>
public enum enZhuoZiStatus : byte {
  Null,
  DianCan,
  ChuCai,
  YongCan,
  ShouKuan,
  QingJie,
}
