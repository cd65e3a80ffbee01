using System.ComponentModel;

/// <summary>
/// Member order matches the four cost and gain columns of KeJiDatas and the item id modulo 4.
/// </summary>
public enum enKeJiType : byte {
  [Description("点餐效率")] ZhuCan,
  [Description("出菜效率")] ChuCan,
  [Description("用餐效率")] YongCan,
  [Description("清洁效率")] QingJie,
}
