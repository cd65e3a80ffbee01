/// <summary>
/// Four byte-backed values, numbered 0 to 3 in declaration order.
/// </summary>
public enum enSuiJiShiJianType : byte {
  ZuiAiCaiPin,
  WeiXinZiJin,
  KaiFaZheZiJin,
  GuoQiShiCai,
}
