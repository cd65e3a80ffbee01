/// <summary>
/// Countdown of one table status in seconds of Time.time; RoleController.DoZhuoZiStatusTimerIe
/// advances it and calls doZhuoZiStatusOver when it reaches zero.
/// </summary>
public class ZhuoZiZhuangTaiTimer
{
    public delegate void DoZhuoZiStatusOver();

    public float startTime;
    public double sumTime;
    public double chiXuShiJian;
    public double shengYuTime;
    public DoZhuoZiStatusOver doZhuoZiStatusOver;
}
