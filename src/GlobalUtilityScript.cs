/*
 * Static helpers for frame-based smoothing toward a target, switching a GameObject's direct
 * children on or off, and formatting seconds as hours'minutes:seconds.hundredths.
 */
using UnityEngine;

public class GlobalUtilityScript : MonoBehaviour 
{
    /// <summary>
    /// Moves current by the fraction timeDelta/inertia of the remaining gap: target 10, current 0,
    /// delta 0.1, inertia 0.5 gives 2. Inertia at or below 0.001 returns the target directly.
    /// </summary>
    public static float MoveTowardsValue(float target, float current, float timeDelta, float inertia)
    {
        float value = target - current;

        float amountBetween = 1.0f;
        if(inertia > 0.001f) amountBetween = timeDelta / inertia;

        return current + amountBetween * value;
    }

    public static Vector3 MoveTowardsValue(Vector3 target, Vector3 current, float timeDelta, float inertia)
    {
        Vector3 value = target - current;

        float amountBetween = 1.0f;
        if(inertia > 0.001f) amountBetween = timeDelta / inertia;

        return current + amountBetween * value;
    }

    public static Quaternion MoveTowardsValue(Quaternion target, Quaternion current, float timeDelta, float inertia)
    {
        float amountBetween = 1.0f;
        if(inertia > 0.001f) amountBetween = timeDelta / inertia;

        // Quaternion.Slerp clamps the fraction to 0..1, so this overload never rotates past the
        // target.
        return Quaternion.Slerp(current, target, amountBetween);
    }

    public static void DeactivateChildren(GameObject go)
    {
        // Only direct children are changed; deeper descendants keep their own active flags.
        for(int i = 0; i < go.transform.childCount; i++)
        {
            GameObject child = go.transform.GetChild(i).gameObject;
            child.SetActive(false);
        }
    }

    public static void ActivateChildren(GameObject go)
    {
        for(int i = 0; i < go.transform.childCount; i++)
        {
            GameObject child = go.transform.GetChild(i).gameObject;
            child.SetActive(true);
        }
    }

    /// <summary>
    /// Example: 3725.5 seconds becomes 3725500 ms, giving hours 1, minutes 2, seconds 5, hundredths
    /// 50, shown as 01'02:05.50.
    /// </summary>
    public static string timeToString(float time, float dashLimit)
    {
        if(time > dashLimit) return "--'--:--.--"; // Beyond the limit, put dashes!
        
        int totalMilliseconds = (int)(time * 1000.0f);

        // Cap the display to something sane
        totalMilliseconds = Mathf.Clamp(totalMilliseconds, 0, 1000 * 60 * 60 * 100);

        int totalHours = totalMilliseconds / (1000 * 60 * 60);
        int minutes = 0;
        int seconds = 0;
        int subsec = 0;

        // Don't let us overflow the limits of the two figure hours count for hours.
        if(totalHours > 99)
        {
            totalHours = 99;
            minutes = 59;
            seconds = 59;
            subsec = 99;
        }
        else
        {
            minutes = (totalMilliseconds / (1000 * 60)) % 60;
            seconds = (totalMilliseconds / (1000)) % 60;
            subsec = (totalMilliseconds / (10)) % 100;
        }

        return string.Format("{0:00}'{1:00}:{2:00}.{3:00}",totalHours, minutes, seconds, subsec);
    }
}
