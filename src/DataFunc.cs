/// <summary>
/// Parses strings from data into numbers, treating a null, empty or "-1" input as missing and
/// returning a sentinel instead of parsing: 0xff for the byte version and -1 for the rest.
/// CheckValidStringValue produces that "-1" form from null or empty strings, so its output can be
/// passed straight to the converters. The wider parsers catch any parse failure and throw a plain
/// Exception whose message carries the input value. The remaining methods format equipment stats
/// through the string table, turn colors into hex text, reinterpret ints between decimal and hex
/// digits, and trim caption text at its first space.
/// </summary>
public class DataFunc
{
    public static byte ConvertHexU8(string value)
    {
        // The sentinel here is 0xff rather than -1, since a byte cannot hold a negative value.
        if (string.IsNullOrEmpty(value) || value == (-1).ToString())
            return 0xff;

        return System.Convert.ToByte(value, 16);
    }

    /**
    * string Ϸ ȯ  ָ ʿұ   뵵
    * NULL  ִ °  ȯĩ  ޾ ٽ ij 
    * NULL, -1   -1   ǵ
    */
    public static short ConvertHexU16(string value)
    {
        if (string.IsNullOrEmpty(value) || value == (-1).ToString())
            return -1;

        // Convert.ToInt16 reads base-16 text as a 16-bit two's complement pattern, so "FFFF" also
        // returns -1, the same value as the missing case.
        return System.Convert.ToInt16(value, 16);
    }

    /**
    * string Ϸ ȯ  ָ ʿұ   뵵
    * NULL  ִ °  ȯĩ  ޾ ٽ ij 
    * NULL, -1   -1   ǵ
    */
    public static int ConvertHexU32(string value)
    {
        if (string.IsNullOrEmpty(value) || value == (-1).ToString())
            return -1;

        int u32 = -1;

        try
        {
            // Parses as base 16, so "1A" gives 26, and "FFFFFFFF" gives -1, the same value as the
            // missing case.
            u32 = System.Convert.ToInt32(value, 16);
        }
        catch (System.Exception)
        {
            // Only the input value goes into the new message; the caught exception is not
            // attached.
            string errStr = string.Format(",Value :{0} (Don't convert Hex32)", value);
            throw new System.Exception(errStr);
        }
        return u32;
    }

    /**
    * string Ϸ ȯ  ָ ʿұ   뵵
    * NULL  ִ °  ȯĩ  ޾ ٽ ij 
    * NULL, -1   -1   ǵ
    */
    public static int ConvertU32(string value)
    {
        if (string.IsNullOrEmpty(value) || value == (-1).ToString())
            return -1;

        int u32 = -1;

        try
        {
            // Parses as base 10, so "12" gives 12, while hex text such as "1A" throws and is
            // rethrown below with the inner exception's text appended.
            u32 = System.Convert.ToInt32(value, 10);
        }
        catch (System.Exception e)
        {
            string errStr = string.Format(",Value :{0} (Don't convert U32) {1}", value, e.ToString());
            throw new System.Exception(errStr);
        }
        return u32;
    }

    public static long ConvertU64(string value)
    {
        if (string.IsNullOrEmpty(value) || value == (-1).ToString())
            return -1;

        long result = -1;

        try
        {
            // Parses decimal text into a 64-bit value, so numbers beyond the int range are
            // accepted here.
            result = System.Convert.ToInt64(value, 10);
        }
        catch (System.Exception)
        {
            string errStr = string.Format(",Value :{0} (Don't convert Hex32)", value);
            throw new System.Exception(errStr);
        }
        return result;
    }

    public static long ConvertHexU64(string value)
    {
        if (string.IsNullOrEmpty(value) || value == (-1).ToString())
            return -1;

        long result = -1;

        try
        {
            // Parses base-16 text as a 64-bit two's complement value, so "1A" gives 26.
            result = System.Convert.ToInt64(value, 16);
        }
        catch (System.Exception)
        {
            string errStr = string.Format(",Value :{0} (Don't convert Hex32)", value);
            throw new System.Exception(errStr);
        }
        return result;
    }

    public static double ConvertDouble(string value)
    {
        if (string.IsNullOrEmpty(value) || value == (-1).ToString())
            return -1;

        double result = -1;

        try
        {
            result = System.Convert.ToDouble(value);
        }
        catch (System.Exception)
        {
            string errStr = string.Format(",Value :{0} (Don't convert Hex32)", value);
            throw new System.Exception(errStr);
        }
        return result;
    }


    /**
    * NULL ·  玸ƮǪ ϱ  뵵
    */
    public static string CheckValidStringValue(string value)
    {
        // Returns "-1" for missing text, which the converters above turn back into their sentinel.
        if ( string.IsNullOrEmpty(value) == true )
            return (-1).ToString();

        return value;
    }


    public static string ConvertEquipStatToString(int statIndex, float stat)
    {
        // Indexes 0 and 1 are formatted as given, while 2 to 8 are multiplied by 10000 first, so
        // 0.0125 becomes 125 before it fills the StatInteger template.
        switch (statIndex)
        {
        case 0: // ITEM_STAT_STR
            return string.Format(StringTableManager.GetString(UIText.StatInteger), stat);
        case 1: // ITEM_STAT_INT
            return string.Format(StringTableManager.GetString(UIText.StatInteger), stat);
        case 2: // ITEM_STAT_MP_RESTORE_PERCENT
            return string.Format(StringTableManager.GetString(UIText.StatInteger), stat * 10000);
        case 3: // ITEM_STAT_MP_RESTORE_SEC
            return string.Format(StringTableManager.GetString(UIText.StatInteger), stat * 10000);
        case 4: // ITEM_STAT_MP_RESTORE 
            return string.Format(StringTableManager.GetString(UIText.StatInteger), stat * 10000);
        case 5: // ITEM_STAT_HP_RESTORE_PERCENT
            return string.Format(StringTableManager.GetString(UIText.StatInteger), stat * 10000);
        case 6: // ITEM_STAT_HP_RESTORE_SEC
            return string.Format(StringTableManager.GetString(UIText.StatInteger), stat * 10000);
        case 7: // ITEM_STAT_HP_RESTORE
            return string.Format(StringTableManager.GetString(UIText.StatInteger), stat * 10000);
        case 8: // ITEM_STAT_ONHIT_RATE
            return string.Format(StringTableManager.GetString(UIText.StatInteger), stat * 10000);
        }

        // Any index outside 0 to 8 yields an empty string.
        return string.Empty;
    }

    public static string ConvertEquipStatToString(EquipStatIndex statIndex, float stat)
    {
        // Casts the enum to its int value and reuses the switch above.
        return ConvertEquipStatToString((int)statIndex, stat);
    }

    public static string ConvertColorToHex(UnityEngine.Color32 color)
    {
        // Writes only red, green and blue, as two uppercase hex digits each, so (255, 128, 0) with
        // any alpha gives "FF8000".
        string hex = string.Format("{0}{1}{2}",
             color.r.ToString("X2"),
            color.g.ToString("X2"),
            color.b.ToString("X2"));

        return hex;
    }

    /// <summary>
    /// ⺻ Ÿ  16 ִ ȯ
    /// </summary>
    /// <param name="data"></param>
    /// <returns></returns>
    public static int ConvertDecToHex(int data)
    {
        // Writes the int in hex, then parses those digits as decimal, so 16 becomes "10" and then
        // 10.
        string temp = System.Convert.ToString(data.ToString("X2")).ToUpper();
        data = int.Parse(temp);

        return data;
    }


    /// <summary>
    /// 16 Ÿ  ִ ȯ
    /// </summary>
    /// <param name="data"></param>
    /// <returns></returns>
    public static int ConverHexToDec(int data)
    {
        // Does the reverse: it reads the int's decimal digits as hex, so 10 is read as "10" in
        // base 16 and returns 16.
        string temp =  System.Convert.ToInt32(data.ToString(), 16).ToString();
        data = int.Parse(temp);

        return data;
    }

    /// <summary>
    /// CaptionUI  ʿ  ؾ  Ҽҿ ߰  ڸ ش
    /// </summary>
    /// <param name="checkString"></param>
    /// <returns></returns>
    public static string CheckAndRemoveSpaceCharacters(string checkString)
    {
        // Cuts the text at its first space, so "12.5 %" becomes "12.5"; if the space is at index 0
        // or there is no space, the text is returned unchanged.
        int pos = checkString.IndexOf(" ");          //  ߰  Ҽҿ ؾ  ĭ ִ ȯ
        if( pos > 0 )
        {
            checkString = checkString.Substring(0, pos);
        }

        return checkString;
    }
}
