/*
 * A lazily created singleton with no state of its own; GetInstance returns the same object after
 * the first call.
 */
using UnityEngine;
using UnityEngine.UI;

internal class Registry
{
    public static Registry Instance;

    private Registry()
    {
    }

    public static Registry GetInstance()
    {
        if (Instance == null)
        {
            Instance = new Registry();
        }
        return Instance;
    }
}
