/*
 * Pairs a string with an int for use as a hash key. The comparer matches both fields and combines
 * their hashes with XOR, and Default lazily creates one shared comparer instance.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

[System.Serializable]
public struct String_Int_Key
{
    public string strValue;
    public int intValue;

    public String_Int_Key(string strValue,int intValue)
    {
        this.strValue = strValue;
        this.intValue = intValue;
    }
}
public class String_Int_Comparer : IEqualityComparer<String_Int_Key>
{
    private static volatile String_Int_Comparer defaultComparer;
    public static String_Int_Comparer Default
    {
        get
        {
            if (defaultComparer == null)
            {
                defaultComparer = new String_Int_Comparer();
            }

            return defaultComparer;
        }
    }

    public bool Equals(String_Int_Key x, String_Int_Key y)
    {
        // String == compares contents ordinally, so two keys with the same text and number count
        // as equal.
        return x.strValue == y.strValue && x.intValue == y.intValue;
    }

    public int GetHashCode(String_Int_Key obj)
    {
        // Equal keys always produce equal hashes, because both parts come from the fields that
        // Equals compares.
        return obj.strValue.GetHashCode() ^ obj.intValue.GetHashCode();
    }


}
