/*
 * Holds the two scores as static fields shared by every object and every scene load.
 */
using UnityEngine;

public class ScoreManager
{
    public static int RoverScore = 0;
    public static int StickScore;
}
