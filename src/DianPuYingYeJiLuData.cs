using System.Reflection;

/// <summary>
/// Running business totals of a slot, saved as name,value pairs of its fields.
/// </summary>
public class DianPuYingYeJiLuData
{
    public long jieDaiGuKeShu;
    public long zongShouRu;
    public long zongZhiChu;
    public long daiKuanShouRu;
    public long liBaoZiJinShouRu;
    public long lianSuoJingYingShouRu;
    public long kaiFaZheZiJinShouRu;

    /// <summary>
    /// Unknown names are skipped and missing ones keep their value.
    /// </summary>
    public void PraseDataString(string dataString)
    {
        string[] attributes = dataString.Split(',');
        for (int i = 0; i + 1 < attributes.Length; i += 2)
        {
            FieldInfo field = typeof(DianPuYingYeJiLuData).GetField(attributes[i]);
            if (field != null)
            {
                field.SetValue(this, long.Parse(attributes[i + 1]));
            }
        }
    }

    public string GetSaveString()
    {
        string saveString = string.Empty;
        foreach (FieldInfo field in typeof(DianPuYingYeJiLuData).GetFields())
        {
            if (saveString != string.Empty)
            {
                saveString += ",";
            }
            saveString += field.Name + "," + field.GetValue(this);
        }
        return saveString;
    }

    public void CopyJiLuData(DianPuYingYeJiLuData data)
    {
        PraseDataString(data.GetSaveString());
    }
}
