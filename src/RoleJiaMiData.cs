/*
 * Funds, popularity and the cook experience pool. Funds and popularity are saved as the value and
 * an MD5 signature of it keyed with GameDatas.Md5Key, so an edited save value is not loaded.
 */
public class RoleJiaMiData
{
    /// <summary>
    /// -1 until the slot's first funds are granted in GameManager.DoGameStart.
    /// </summary>
    public double ziJin = -1;
    public int renQi;
    public int keFenPeiChuShiJingYan;

    public void InitZiJin(string jiaMiString)
    {
        string value = JieMi(jiaMiString);
        if (value != null)
        {
            ziJin = double.Parse(value);
        }
    }

    public string GetZiJinString()
    {
        return JiaMi(ziJin.ToString("R"));
    }

    public void InitRenQi(string jiaMiString)
    {
        string value = JieMi(jiaMiString);
        if (value != null)
        {
            renQi = int.Parse(value);
        }
    }

    public string GetRenQiString()
    {
        return JiaMi(renQi.ToString());
    }

    private static string JiaMi(string value)
    {
        return value + "|" + CommonDefine.MD5Code(value + GameDatas.Md5Key);
    }

    /// <summary>
    /// The value, or null when the signature does not match it.
    /// </summary>
    private static string JieMi(string jiaMiString)
    {
        string[] parts = jiaMiString.Split('|');
        if (parts.Length != 2 || parts[1] != CommonDefine.MD5Code(parts[0] + GameDatas.Md5Key))
        {
            return null;
        }
        return parts[0];
    }
}
