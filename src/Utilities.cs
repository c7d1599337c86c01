/*
 * Shuffles an object array in place, swapping each slot from the end down with an earlier one.
 */
using UnityEngine;

public class Utilities {

    public static void RandomizeArray(Object[] arr)
    {
        for (int i = arr.Length - 1; i > 0; --i)
        {
            int j = Random.Range(0, i); // 0 <= j < i
            Object temp = arr[i];
            arr[i] = arr[j];
            arr[j] = temp;
        }
    }

}
