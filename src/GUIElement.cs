/*
 * Base type for GUI pieces, adding a helper that formats an integer as text through the
 * StringBuilder ConcatFormat extension.
 */
using System.Text;
using StringLeakTest;
using UnityEngine;

public class GUIElement: ShadowBehaviour {
    public static string ConvertIntToString(int value)
    {
        var sb = new StringBuilder();
        sb.ConcatFormat("{0}", value);
        return sb.ToString();
    }
}
