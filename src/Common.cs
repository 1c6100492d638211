/*
 * Parses comma-separated lists of integers and shortens large counts into one-decimal K, M and B
 * strings.
 */
using System.Collections.Generic;

public class Common {
    public static List<int> ParseCommaString(string strComma) {
        // Commas and spaces both separate values, and empty pieces are dropped, so "1, 2,,3" gives
        // [1, 2, 3]. A non-numeric piece makes int.Parse throw.
        string[] arrStr = strComma.Split(new char[] { ',', ' ' },
                         System.StringSplitOptions.RemoveEmptyEntries);
        List<int> array = new List<int>();
        foreach (string item in arrStr) {
            array.Add(int.Parse(item));
        }
        return array;
    }

    /// <summary>
    /// 转化为省略的数字，比如1.5K，2.3M，4.0B
    /// </summary>
    public static string NumberConversion(int number) {
        string str = "0";
        // The tiers are tested in ascending order. 2,345,678 is below 1e9, divides by 1e6 to
        // 2.345678 and formats as "2.3M". Negative numbers become "0".
        int[] baseNumStr = { 0, 1000, 1000000, 1000000000 };
        if (number < baseNumStr[0]) {
            str = "0";
        } else if (number < baseNumStr[1]) {
            str = number.ToString();
        } else if (number < baseNumStr[2]) {
            float numDiv = (float)number / baseNumStr[1];
            str = string.Format("{0:N1}", numDiv) + "K";
        } else if (number < baseNumStr[3]) {
            float numDiv = (float)number / baseNumStr[2];
            str = string.Format("{0:N1}", numDiv) + "M";
        } else {
            float numDiv = (float)number / baseNumStr[3];
            str = string.Format("{0:N1}", numDiv) + "B";
        }
        return str;
    }
}
