public enum enAddButtonStatus : byte {
  /// <summary>
  /// NULL is zero: no table is being installed and no shop space is being fitted out.
  /// </summary>
  NULL,
  AddZhuoZi,
  KuoZuMianJi,
}
