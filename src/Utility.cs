/*
 * Helpers that map a velocity to a four-way code and draw random numbers through
 * UnityEngine.Random.
 */
using UnityEngine;

public static class Utility
{
    public static int GenerateIntFromVector(Vector3 velocity)
    {
        float dotForward = Vector3.Dot(Vector3.forward, velocity.normalized);
        float dotRight = Vector3.Dot(Vector3.right, velocity.normalized);

        // Ties favour z: (1,0,-1) gives equal dots, so it returns 3. Zero velocity normalizes to
        // zero and also returns 3.
        if(Mathf.Abs(dotRight) <= Mathf.Abs(dotForward))
        {
            if (velocity.z <= 0) return 3;
            else return 1;
        }

        else if(velocity.x <= 0) return 4;
        else return 2;
    }

    public static int GenerateRandomIntBetween(int minimum, int inputMaximum)
    {
        // Integer Random.Range excludes its maximum, so adding 1 makes inputMaximum reachable.
        int maximum = inputMaximum + 1;
        return Random.Range(minimum, maximum);
    }

    public static float GenerateRandomFloatBetween(float minimum, float maximum)
    {
        return Random.Range(minimum, maximum);
    }

    public static bool GenerateBoolean()
    {
        bool rand = false;
        int randomInt = GenerateRandomIntBetween(0, 1);
        // 0 maps to true.
        if (randomInt == 0) rand = true;
        else rand = false;

        return rand;
    }
}
