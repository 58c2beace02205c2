/*
 * Shuffles any IList in place, Fisher–Yates style, using globalRandom.
 */
using UnityEngine;
using System.Collections.Generic;

 
static class MyExtensions
{
    public static void Shuffle<T>(this IList<T> list)  
    {  
    int n = list.Count;  
    while (n > 1) {  
            n--;  
            // k lies in 0..n, so an element may stay put.
            int k = globalRandom.random.Next(n + 1);  
            T value = list[k];  
            list[k] = list[n];  
            list[n] = value;  
        }  
    }
}
