/*
 * Byte-backed enum, numbered 0 to 5, whose members each carry a Description attribute holding a
 * display label.
 */
using System.ComponentModel;

public enum enXuanChuanType : byte {
  [Description("派发传单")] PaiFaChuanDan,
  [Description("扫楼")] SaoLou,
  [Description("视频广告")] ShiPinGuangGao,
  [Description("地铁广告")] DiTeGuangGao,
  [Description("网红合作")] WangHongHeZuo,
  [Description("影视植入")] YingShiZhiRu,
}
