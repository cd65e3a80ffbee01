using System.ComponentModel;

/// <summary>
/// Saved by name, so renaming a member breaks existing saves.
/// </summary>
public enum enHuoGuoDianStatus : byte {
  [Description("待营业")] DaiYingYe,
  [Description("营业中")] YingYe,
  [Description("已打烊")] DaiDaYang,
  [Description("待支付费用")] DaiZhiFuFeiYong,
}
