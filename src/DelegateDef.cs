/*
 * Declares the callback delegate types. Each name lists the parameter types before "2Void" and
 * returns nothing; calleeStrBytes2Void, for example, takes a string and a byte array.
 */
using UnityEngine;

public class DelegateDef  {

    public delegate void calleeStrBytes2Void(string param, byte[] bytes);
    public delegate void calleeInt2Void(int param);
    public delegate void calleeBool2Void(bool param);
    public delegate void calleeStr2Void(string param);
    public delegate void calleeStrTex2Void(string path, Texture2D tex);
    public delegate void calleeTex2Void(Texture2D tex);
    public delegate void calleeVoid();
    public delegate void calleeBytes2Void(byte[] param);
    public delegate void calleeAB2Void(AssetBundle ab);
}
