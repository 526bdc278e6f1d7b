/*
 * Two shared static ints with no behaviour of their own.
 */
using UnityEngine;

public class ModeSelection : MonoBehaviour
{
    public static int modeselected;
    public static int level;
}
