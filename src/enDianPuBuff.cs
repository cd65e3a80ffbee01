public enum enDianPuBuff : byte {
  /// <summary>
  /// Halves the day's customer flow.
  /// </summary>
  KeLiuLiangQuXiao,
  /// <summary>
  /// Doubles the day's customer flow.
  /// </summary>
  ZhaoPinLiuLiang,
}
