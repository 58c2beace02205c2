/*
 * Lazily creates one System.Random, shared by every caller of globalRandom.random.
 */
using UnityEngine;
using System;
 
public static class globalRandom
{
    private static System.Random Local;
 
    public static System.Random random
    {
        get { return Local ?? (Local = new System.Random()); }
    }   
}
