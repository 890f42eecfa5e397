// Stand-in for the PlayerPrefsX script (outside code): int arrays kept through PlayerPrefs.
using System.Linq;
using UnityEngine;

public class PlayerPrefsX
{
    /// <summary>
    /// An empty array when nothing is stored under the key.
    /// </summary>
    public static int[] GetIntArray(string key)
    {
        string guardado = PlayerPrefs.GetString(key);
        return guardado == "" ? new int[0] : guardado.Split(',').Select(int.Parse).ToArray();
    }

    public static void SetIntArray(string key, int[] intArray) => PlayerPrefs.SetString(key, string.Join(",", intArray));
}
