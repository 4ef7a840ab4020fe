/*
 * A lazily created singleton holding, for levels 1 to 5, cumulative percentage thresholds that
 * SetSpikes compares a 0–99 roll against.
 */
using UnityEngine;
using System.Collections.Generic;
using UnityEngine.SceneManagement;

public class RandomFrequency
{
    private static RandomFrequency randomFrequency;
    private Dictionary<int, int[]> allrandomvalue = new Dictionary<int, int[]>();
    public RandomFrequency()
    {
        allrandomvalue.Add(1, new int[] { 40, 100, 100 });
        allrandomvalue.Add(2, new int[] { 30, 75, 100 });
        allrandomvalue.Add(3, new int[] { 20, 70, 100 });
        allrandomvalue.Add(4, new int[] { 10, 65, 100 });
        allrandomvalue.Add(5, new int[] { 0, 60, 100 });
    }
    public static RandomFrequency Instance
    {
        get
        {
            if (randomFrequency == null)
            {
                randomFrequency = new RandomFrequency();
            }
            return randomFrequency;
        }
    }

    /// <summary>
    /// A level outside 1 to 5 makes this throw KeyNotFoundException.
    /// </summary>
    public int[] GetOneValue(int level)
    {
        return allrandomvalue[level];
    }
}
