/*
 * Holds a static kill count and kill target shared across the game; Reset sets both to zero.
 */
using UnityEngine;

public class Variable
{
    public static int Killed = 0;
    public static int Target;

    public static void Reset()
    {
        Killed = 0;
        Target = 0;
    }
}
