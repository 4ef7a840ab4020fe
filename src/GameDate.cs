/*
 * A lazily created singleton, not a MonoBehaviour, that keeps scores and settings in PlayerPrefs
 * under short keys. The getters and setters shown here write a default when a key is missing
 * before reading it. The last run's score and the session's play count live only in memory.
 * SetInterScorce feeds each score into a stored top-ten list kept as comma-separated text.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class GameDate
{
    protected static GameDate gameDate;

    /// <summary>
    /// Memory only: it starts at 0 on each launch, and InitGameData pushes it to the config.
    /// </summary>
    private int LastScoreNum;
    /// <summary>
    /// Counts runs in this session; GetPlayNumThisTime reads it in groups of four.
    /// </summary>
    private int playNumThisTime;

    public float spikelenght = 1;
    public float LeftAndRight = 4.2f;

    /// <summary>
    /// Created on first read.
    /// </summary>
    public static GameDate Instance
    {
        get
        {
            if (gameDate == null)
            {
                gameDate = new GameDate();
            }
            return gameDate;
        }
    }

    public void InitGameData()
    {
        Sington<ConfigManager>.Instance.ChangeSingleScoreNum(LastScoreNum);
        int sn = PlayerPrefs.GetInt("PN");
        Sington<ConfigManager>.Instance.ChangeGamePlayNum(sn);
        Sington<ConfigManager>.Instance.ChangeGetSkinNum();
    }

    public int GetInterScorce()
    {
        return LastScoreNum;
    }

    /// <summary>
    /// The new score sc is pushed to the config and kept as LastScoreNum.
    /// </summary>
    public void SetInterScorce(int sc)
    {
        // The ranking is updated first, then the config, then the field.
        SetRankData(sc);
        Sington<ConfigManager>.Instance.ChangeSingleScoreNum(sc);
        LastScoreNum = sc;
    }

    public int GetHightScorce()
    {
        if (!PlayerPrefs.HasKey("HC"))
        {
            PlayerPrefs.SetInt("HC", 0);
        }
        return PlayerPrefs.GetInt("HC");
    }

    public void SetHightScorce(int sc)
    {
        if (!PlayerPrefs.HasKey("HC"))
        {
            PlayerPrefs.SetInt("HC", 0);
        }
        int primer = PlayerPrefs.GetInt("HC");
        // Only a strictly higher score replaces the stored best; an equal score leaves it
        // unchanged.
        if (sc > primer)
        {
            PlayerPrefs.SetInt("HC", sc);
        }

    }

    public int GetSweetScore()
    {
        if (!PlayerPrefs.HasKey("SN"))
        {
            // The first read of a missing "SN" seeds 100.
            PlayerPrefs.SetInt("SN", 100);
        }
        return PlayerPrefs.GetInt("SN");
    }

    public void SetAweetScore()
    {
        if (!PlayerPrefs.HasKey("SN"))
        {
            PlayerPrefs.SetInt("SN", 100);
        }
        int primer = PlayerPrefs.GetInt("SN");
        // One candy adds one; Actor calls this on each candy hit.
        primer++;
        PlayerPrefs.SetInt("SN", primer);
    }

    public void UseSweetScore(int reduce)
    {
        if (!PlayerPrefs.HasKey("SN"))
        {
            PlayerPrefs.SetInt("SN", 0);
        }

        int primer = PlayerPrefs.GetInt("SN");
        primer -= reduce;
        PlayerPrefs.SetInt("SN", primer);
    }

    public void AddSweetScore(int add)
    {
        if (!PlayerPrefs.HasKey("SN"))
        {
            PlayerPrefs.SetInt("SN", 0);
        }


        int primer = PlayerPrefs.GetInt("SN");
        primer+=add;
        PlayerPrefs.SetInt("SN", primer);
    }

    public int GetPlayNum()
    {
        if (!PlayerPrefs.HasKey("PN"))
        {
            PlayerPrefs.SetInt("PN", 20);
        }
        return PlayerPrefs.GetInt("PN");
    }

    public void SetPlayNum()
    {
        if (!PlayerPrefs.HasKey("PN"))
        {
            PlayerPrefs.SetInt("PN", 20);
        }
        int primer = PlayerPrefs.GetInt("PN");
        primer++;
        // The config gets the new count before it is saved.
        Sington<ConfigManager>.Instance.ChangeGamePlayNum(primer);

        PlayerPrefs.SetInt("PN", primer);
    }

    public bool GetAdvert()
    { 
        if (!PlayerPrefs.HasKey("AD"))
        {
            PlayerPrefs.SetInt("AD", 0);
        }

        int primer = PlayerPrefs.GetInt("AD");

        // A stored 0 means true. SetAdvert toggles the value between 0 and 1.
        return primer == 0;
    }
    public void SetAdvert()
    { 
        if (!PlayerPrefs.HasKey("AD"))
        {
            PlayerPrefs.SetInt("AD", 0);
        }
        int primer = PlayerPrefs.GetInt("AD");
        if (primer == 0)
        {
            PlayerPrefs.SetInt("AD", 1);
        }
        else
        {
            PlayerPrefs.SetInt("AD", 0);
        }
    }

    public bool GetVoice()
    {
        if (!PlayerPrefs.HasKey("VS"))
        {
            PlayerPrefs.SetInt("VS", 1);
        }

        int primer = PlayerPrefs.GetInt("VS");

        // Returns true when "VS" is 0. SetVoice toggles the value between 0 and 1.
        return primer == 0;
    }

    public void SetVoice()
    {
        if (!PlayerPrefs.HasKey("VS"))
        {
            PlayerPrefs.SetInt("VS", 0);
        }
        int primer = PlayerPrefs.GetInt("VS");
        if (primer == 0)
        {
            PlayerPrefs.SetInt("VS", 1);
        }
        else
        {
            PlayerPrefs.SetInt("VS", 0);
        }
    }

    public void SetSkinName(string skinname)
    {
        if (!PlayerPrefs.HasKey("SNA"))
        {
            PlayerPrefs.SetString("SNA", "鸟1");
        }
        PlayerPrefs.SetString("SNA", skinname);
    }

    public string GetSkinName()
    {
        if (!PlayerPrefs.HasKey("SNA"))
        {
            PlayerPrefs.SetString("SNA", "鸟1");
        }
        return PlayerPrefs.GetString("SNA");

    }

    /// <summary>
    /// Parses the stored list, adds the score, sorts ascending and keeps the highest ten by
    /// dropping from the front. Example: stored 1 through 10 plus a score of 7 gives 11 entries;
    /// after the 1 is removed, 2,3,4,5,6,7,7,8,9,10 is stored.
    /// </summary>
    private void SetRankData(int score)
    {
        if (!PlayerPrefs.HasKey("RANKDATA"))
        {
            PlayerPrefs.SetString("RANKDATA", "0");
        }
        string rdata = PlayerPrefs.GetString("RANKDATA");

        string[] pre = rdata.Split(',');
        List<int> now = new List<int>(10);
        for (int i = 0; i < pre.Length; i++)
        {
            now.Add(int.Parse(pre[i]));
        }
        // The new score is sorted in with the old ones, ascending, and the ten highest are stored.
        now.Add(score);
        now.Sort(delegate(int left,int right){ if(left >right){return 1;}else{ return -1;} });
        if (now.Count > 10)
        {
            now.RemoveRange(0, now.Count - 10);
        }
        string date = string.Empty;
        for (int i = 0; i < now.Count; i++)
        {
            date = date + now[i].ToString() + ",";
        }
        // Drops the comma left after the last number.
        PlayerPrefs.SetString("RANKDATA", date.TrimEnd(','));
           
    }

    /// <summary>
    /// Returns at most the first ten stored entries in ascending order; any empty piece stays 0.
    /// </summary>
    public int[] GetRankData()
    {
        if (!PlayerPrefs.HasKey("RANKDATA"))
        {
            PlayerPrefs.SetString("RANKDATA", "0");
        }
        string rdata = PlayerPrefs.GetString("RANKDATA");

        string[] pre = rdata.Split(',');

        int[] arr;
        if (pre.Length >= 10)
        {
            arr = new int[10];
        }
        else
        {
            arr = new int[pre.Length];
        }
           
        for (int i = 0; i < arr.Length; i++)
        {
            if (pre[i] != string.Empty)
            {
                arr[i] = int.Parse(pre[i]);
            }
        }
           

        return arr;
    }

    public void SetPlayNumThisTime()
    {
        playNumThisTime++;

    }

    /// <summary>
    /// The rate starts at 0.3 and rises by 0.2 per four plays (integer division), capped at 0.7. It
    /// returns true when a draw from 0 to 0.7 exceeds the rate: about 57% for 0 to 3 plays, about
    /// 29% for 4 to 7, and never from 8 on.
    /// </summary>
    public bool GetPlayNumThisTime()
    {
        int ss = playNumThisTime / 4;
   
        float rate = 0.3f + (ss) * 0.2f;

        if (rate >= 0.7f)
        {
            rate = 0.7f;
        }
   

        float value = UnityEngine.Random.Range(0.0f, 0.7f);
   
        if (value > rate)
        {
            return true;
        }
        else
        {
            return false;
        }
    }

}
