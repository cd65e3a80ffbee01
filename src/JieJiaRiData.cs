using System;

public class JieJiaRiData
{
    public DateTime jieJiaRiDateTime;
    public string jieJiaRiName;
    public int fangJiaTianShu;
    // 是否在这个节假日里面
    public bool IsJieJiaRi(DateTime dateTime)
    {
        // The range compares full date and time. With 3 days starting at midnight, every moment
        // before midnight three days later matches. Zero or fewer days matches nothing.
        return dateTime >= jieJiaRiDateTime && dateTime < jieJiaRiDateTime.AddDays(fangJiaTianShu);
    }
}
