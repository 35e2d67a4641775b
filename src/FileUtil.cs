using System.IO;
using UnityEngine;
using UnityEngine.Networking;

/// <summary>
/// File util
/// </summary>
public class FileUtil
{

}
