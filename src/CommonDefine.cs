/*
 * Shared helpers: number and date text, enum descriptions, random rolls, MD5, images, and the
 * game-time booking used by cooks and waiters.
 */
using System;
using System.ComponentModel;
using System.Security.Cryptography;
using System.Text;
using UnityEngine;
using UnityEngine.UI;

public class CommonDefine
{
    private static Material huiSeMaterial = new Material() { name = "Gray" };

    /// <summary>
    /// Thousands separators and at most two decimals: 12345.678 gives "12,345.68".
    /// </summary>
    public static string NumberToString(double number)
    {
        return number.ToString("#,0.##");
    }

    /// <summary>
    /// Counts of ten thousand and more are shown in 万: 123456 gives "12.35万".
    /// </summary>
    public static string NumberToString2(double number)
    {
        if (Math.Abs(number) >= 10000)
        {
            return NumberToString(number / 10000) + "万";
        }
        return NumberToString(number);
    }

    /// <summary>
    /// Pads with zeros to the given length: (5, 2) gives "05".
    /// </summary>
    public static string IntToString(int number, int length)
    {
        return number.ToString().PadLeft(length, '0');
    }

    public static string DateTimeToString(DateTime dateTime)
    {
        return dateTime.Year + "年" + dateTime.Month + "月" + dateTime.Day + "日";
    }

    /// <summary>
    /// The Description attribute of an enum value, else its name.
    /// </summary>
    public static string GetEnumDescription(Enum value)
    {
        var field = value.GetType().GetField(value.ToString());
        var attributes = field == null ? null : (DescriptionAttribute[])field.GetCustomAttributes(typeof(DescriptionAttribute), false);
        return attributes != null && attributes.Length > 0 ? attributes[0].Description : value.ToString();
    }

    /// <summary>
    /// Number of lines the text is drawn in.
    /// </summary>
    public static int GetTextLine(Text text)
    {
        return text.text.Split('\n').Length;
    }

    public static string MD5Code(string str)
    {
        using (var md5 = MD5.Create())
        {
            var sb = new StringBuilder();
            foreach (byte b in md5.ComputeHash(Encoding.UTF8.GetBytes(str)))
            {
                sb.Append(b.ToString("x2"));
            }
            return sb.ToString();
        }
    }

    /// <summary>
    /// Both ends inclusive.
    /// </summary>
    public static int RandomInt(int min, int max)
    {
        return UnityEngine.Random.Range(min, max + 1);
    }

    /// <summary>
    /// True with the given chance: 0.25 hits one time in four.
    /// </summary>
    public static bool RandomHit(double gaiLv)
    {
        return UnityEngine.Random.value < gaiLv;
    }

    /// <summary>
    /// Picks an index with the given chances; the last index takes what the chances leave over.
    /// </summary>
    public static int RandomHit(double[] gaiLvs)
    {
        double value = UnityEngine.Random.value;
        for (int i = 0; i < gaiLvs.Length - 1; i++)
        {
            if (value < gaiLvs[i])
            {
                return i;
            }
            value -= gaiLvs[i];
        }
        return gaiLvs.Length - 1;
    }

    /// <summary>
    /// The date with hours, minutes and seconds cleared.
    /// </summary>
    public static DateTime InitDateTimeSFM(DateTime dateTime)
    {
        return dateTime.Date;
    }

    public static Sprite LoadCaiPinImage(CaiPin caiPin)
    {
        return Resources.Load("CaiPinImages/" + (caiPin == null ? 0 : caiPin.caiPinId), typeof(Sprite)) as Sprite;
    }

    /// <summary>
    /// The grey material when isHui, else null for the default one.
    /// </summary>
    public static Material GetImageMaterial(bool isHui)
    {
        return isHui ? huiSeMaterial : null;
    }

    /// <summary>
    /// The gain that the activated level of a technology gives, 0 when it is not active.
    /// </summary>
    public static int GetKeJiZengJiaXiaoLv(enKeJiType keJiType)
    {
        if (!GameDatas.keJis.ContainsKey(keJiType) || GameDatas.keJis[keJiType] == 0)
        {
            return 0;
        }
        return GameDatas.keJiDatas[GameDatas.keJis[keJiType]].jiHuoZengJiaXiaoLv[keJiType];
    }

    /// <summary>
    /// Game minutes until someone busy until kongXianShiJian is free; 0 when already free.
    /// </summary>
    public static double GetDengDaiShiJian(DateTime kongXianShiJian)
    {
        return Math.Max(0, (kongXianShiJian - GameDatas.GetCurrentDateTime()).TotalMinutes);
    }

    /// <summary>
    /// When a new job can start: now, or later if still busy.
    /// </summary>
    public static DateTime GetKongXianShiJian(DateTime kongXianShiJian)
    {
        return kongXianShiJian > GameDatas.GetCurrentDateTime() ? kongXianShiJian : GameDatas.GetCurrentDateTime();
    }
}
