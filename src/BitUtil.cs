/*
 * Reads and writes single bits of an int. GetBit returns the masked value, not 0 or 1: GetBit(6,
 * 2) is 4.
 */
using UnityEngine;

public class BitUtil {

    public static int GetBit(int bit, int pos)
    {
        return bit & (1 << pos);
    }

    public static int SetBit(int bits, int pos, bool value)
    {
        if(value) return bits | (1 << pos);
        return bits & ~(1 << pos);
    }

}
