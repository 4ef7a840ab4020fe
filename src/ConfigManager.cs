/*
 * Holds the game's four config tables (skins, achievements, rank entries, game data) in memory,
 * keyed by ID and filled by the IConfigParser passed to Initialize, which must run before any
 * getter is used. Gameplay code reads entries and replaces them through the getters and the Change
 * methods. The achievement methods move qualifying achievements to NoGeted based on a score, a
 * play count or the number of owned skins. GameSaveData writes every in-memory field back into the
 * XML copies under Application.persistentDataPath, pairing the n-th dictionary entry with the n-th
 * Node element and loading and saving the file once per attribute.
 */
using System.Collections.Generic;
using UnityEngine;
using System.Xml;

public class ConfigManager : Sington<ConfigManager>
{
    private IConfigParser _configParser;
    private Dictionary<int, SkinDate> AllSkinData = new Dictionary<int, SkinDate>();
    private Dictionary<int, AchiDate> AllAchiData = new Dictionary<int, AchiDate>();
    private Dictionary<int, RankData> AllRankData = new Dictionary<int, RankData>();
    private Dictionary<int, GameDatas> AllGameData = new Dictionary<int, GameDatas>();
    /// <summary>
    /// Stores the parser and then loads all tables; calling LoadAllConfigs again reassigns all four
    /// dictionaries with freshly parsed data.
    /// </summary>
    public void Initialize(IConfigParser configParser)
    {
        _configParser = configParser;
        LoadAllConfigs();
    }
    public void LoadAllConfigs()
    {
        AllSkinData = _configParser.LoadConfig<SkinDate>("SkinDate");
        AllAchiData = _configParser.LoadConfig<AchiDate>("AchiDate");
        AllRankData = _configParser.LoadConfig<RankData>("RankData");
        AllGameData = _configParser.LoadConfig<GameDatas>("GameData");
    }

    /// <summary>
    /// The game data table is read as a single record under key 1, so a table without that key
    /// makes this throw KeyNotFoundException.
    /// </summary>
    public GameDatas GetGameDatas()
    {
        return AllGameData[1];
    }
    public void SetGameDatas(GameDatas data)
    {
        AllGameData[1] = data;
    }

    public Dictionary<int, SkinDate> GetAllSkinData()
    {
        return AllSkinData;
    }
    /// <summary>
    /// Counts skins in the Geted state; ChangeGetSkinNum uses this count as its progress value.
    /// </summary>
    public int GetSkinNum()
    {
        int num = 0;
        foreach (KeyValuePair<int, SkinDate> one in AllSkinData)
        {
            if (one.Value.State == SkinState.Geted)
            {
                num++;
            }
        }
        return num;
    }

    /// <summary>
    /// Starts from a fallback color (219, 44, 77). For a skin whose name matches, it converts the
    /// 0–255 CoR/CoG/CoB values into 0–1 floats, so CoR 255 gives r 1.0. If several skins match,
    /// the last one enumerated wins, and an unknown name returns the fallback.
    /// </summary>
    public Color GetOneSkinGosColor(string skinname)
    {
        Color color = new Color(219 / 255f, 44 / 255f, 77 / 255f, 1);
        foreach (KeyValuePair<int, SkinDate> one in AllSkinData)
        {
            if (one.Value.SkinName == skinname)
            {
                color.r = one.Value.CoR / 255f;
                color.g = one.Value.CoG / 255f;
                color.b = one.Value.CoB / 255f;
                color.a = 1f;
            }
        }
        return color;
    }
    public Dictionary<int, SkinDate> GetAllSkinDataPositive()
    {
        List<KeyValuePair<int, SkinDate>> ListAllSkinData = new List<KeyValuePair<int, SkinDate>>(AllSkinData);
        ListAllSkinData.Sort(delegate (KeyValuePair<int, SkinDate> left, KeyValuePair<int, SkinDate> right)
        { return 1; });
        Dictionary<int, SkinDate> newCache = new Dictionary<int, SkinDate>();
        for (int i = 0; i < ListAllSkinData.Count; i++)
        {
        }
        return newCache;
    }
    /// <summary>
    /// Only replaces an existing entry; an unknown id logs an error and adds nothing.
    /// </summary>
    public void ChangeOneSkinDate(int id, SkinDate data)
    {
        if (AllSkinData.ContainsKey(id))
        {
            AllSkinData[id] = data;
        }
        else
        {
            Debug.LogError("error");
        }
    }
    public Dictionary<int, RankData> GetAllRankData()
    {
        return AllRankData;
    }
    public Dictionary<int, AchiDate> GetAllAchiData()
    {
        return AllAchiData;
    }
    /// <summary>
    /// Works like ChangeOneSkinDate, but an unknown id is ignored without logging.
    /// </summary>
    public void ChangeGetOneAchieveData(int id, AchiDate data)
    {
        if (AllAchiData.ContainsKey(id))
        {
            AllAchiData[id] = data;
        }
    }
    /// <summary>
    /// Marks every single-score achievement whose threshold is at or below score, e.g. NeedSc 50
    /// with score 62. An achievement already Getted keeps its state.
    /// </summary>
    public void ChangeSingleScoreNum(int score)
    {
        foreach (KeyValuePair<int, AchiDate> one in AllAchiData)
        {
            if (one.Value.Type == AchType.SingleScore && one.Value.NeedSc <= score && one.Value.State != AchState.Getted)
            {
                one.Value.State = AchState.NoGeted;
            }
        }
    }
    /// <summary>
    /// Applies the same rule as ChangeSingleScoreNum to GamePlayNum achievements, with score read
    /// as the play count.
    /// </summary>
    public void ChangeGamePlayNum(int score)
    {
        foreach (KeyValuePair<int, AchiDate> one in AllAchiData)
        {
            if (one.Value.Type == AchType.GamePlayNum && one.Value.NeedSc <= score && one.Value.State != AchState.Getted)
            {
                one.Value.State = AchState.NoGeted;
            }
        }
    }
    /// <summary>
    /// Compares SkinGetNum achievements against the number of skins currently Geted, so 3 owned
    /// skins qualify every such achievement with NeedSc up to 3.
    /// </summary>
    public void ChangeGetSkinNum()
    {
        int num = GetSkinNum();
        foreach (KeyValuePair<int, AchiDate> one in AllAchiData)
        {
            if (one.Value.Type == AchType.SkinGetNum && one.Value.NeedSc <= num && one.Value.State != AchState.Getted)
            {
                one.Value.State = AchState.NoGeted;
            }
        }
    }
    /// <summary>
    /// Returns how many achievements are in the Getted state, not a highest value.
    /// </summary>
    public int GetHighestAchieveDate()
    {
        int num = 0;
        foreach (KeyValuePair<int, AchiDate> one in AllAchiData)
        {
            if (one.Value.State == AchState.Getted)
            {
                num += 1;
            }
        }
        return num;
    }

    /// <summary>
    /// Rows are written by position: num counts entries in dictionary enumeration order and selects
    /// the num-th Node element, so the file's rows must line up with that order. Enums are stored
    /// as their int values and bools as their ToString text.
    /// </summary>
    public void GameSaveData()
    {
        int num = 0;
        foreach (KeyValuePair<int, SkinDate> one in AllSkinData)
        {
            UpdateXml<SkinDate>("SkinDate", num, "ID", one.Value.ID.ToString());
            UpdateXml<SkinDate>("SkinDate", num, "SkinName", one.Value.SkinName.ToString());
            UpdateXml<SkinDate>("SkinDate", num, "Money", one.Value.Money.ToString());
            UpdateXml<SkinDate>("SkinDate", num, "GetType", ((int)one.Value.GetType).ToString());
            UpdateXml<SkinDate>("SkinDate", num, "State", ((int)one.Value.State).ToString());
            num++;
        }
        num = 0;
        foreach (KeyValuePair<int, AchiDate> one in AllAchiData)
        {
            UpdateXml<AchiDate>("AchiDate", num, "ID", one.Value.ID.ToString());
            UpdateXml<AchiDate>("AchiDate", num, "Aintro", one.Value.Aintro);
            UpdateXml<AchiDate>("AchiDate", num, "Bintro", one.Value.Bintro);
            UpdateXml<AchiDate>("AchiDate", num, "NeedSc", one.Value.NeedSc.ToString());
            UpdateXml<AchiDate>("AchiDate", num, "Type", ((int)one.Value.Type).ToString());
            UpdateXml<AchiDate>("AchiDate", num, "Get", one.Value.Get.ToString());
            UpdateXml<AchiDate>("AchiDate", num, "ImaName", one.Value.ImaName);
            UpdateXml<AchiDate>("AchiDate", num, "State", ((int)one.Value.State).ToString());
            num++;
        }
        num = 0;
        foreach (KeyValuePair<int, RankData> one in AllRankData)
        {
            UpdateXml<RankData>("RankData", num, "ID", one.Value.ID.ToString());
            UpdateXml<RankData>("RankData", num, "Name", one.Value.Name);
            UpdateXml<RankData>("RankData", num, "Value", one.Value.Value.ToString());
            num++;
        }
        num = 0;
        foreach (KeyValuePair<int, GameDatas> one in AllGameData)
        {
            UpdateXml<GameDatas>("GameData", num, "ID", one.Value.ID.ToString());
            UpdateXml<GameDatas>("GameData", num, "VoiceOff", one.Value.VoiceOff.ToString());
            UpdateXml<GameDatas>("GameData", num, "AdvertOff", one.Value.AdvertOff.ToString());
            UpdateXml<GameDatas>("GameData", num, "PlayNum", one.Value.PlayNum.ToString());
            UpdateXml<GameDatas>("GameData", num, "HistoryScore", one.Value.HistoryScore.ToString());
            UpdateXml<GameDatas>("GameData", num, "SweetNum", one.Value.SweetNum.ToString());
            UpdateXml<GameDatas>("GameData", num, "SkinName", one.Value.SkinName.ToString());
            num++;
        }
    }
    /// <summary>
    /// Reloads the whole file for each attribute, takes the child of the Nodes root at index lineid
    /// % 1000, sets one attribute and saves. If the file does not exist, the call does nothing.
    /// Setting XmlResolver to null stops external entities from being resolved.
    /// </summary>
    private void UpdateXml<T>(string path, int lineid, string ziduan, string content) where T : class
    {
        string newpath = Application.persistentDataPath + "/" + path + ".xml";
        if (System.IO.File.Exists(newpath))
        {
            XmlDocument xml = new XmlDocument();
            xml.XmlResolver = null;
            xml.Load(newpath);
            XmlNodeList nodes = xml.SelectSingleNode("Nodes").ChildNodes;
            XmlElement element = (XmlElement)nodes[lineid % 1000];
            element.SetAttribute(ziduan, content);
            xml.Save(newpath);
        }
    }
}
