/*
 * Builds an ID-keyed table from an XML file in persistentDataPath. On first use it seeds that file
 * from the bundled Resources/Config text asset, so later runs read the saved copy that UpdateXml
 * edits.
 */
using System.Collections.Generic;
using System.Xml;
using System.Reflection;
using UnityEngine;
public class ConfigResourcesParser : IConfigParser
{
    public override Dictionary<int,T> LoadConfig<T>(string tablename)
    {
        Dictionary<int, T> _allConfig = new Dictionary<int, T>();
        XmlDocument xml = new XmlDocument();
        xml.XmlResolver = null;
        string assetFile = Application.persistentDataPath + "/" + tablename + ".xml";
        if (!IOUntility.isFileExists(assetFile))
        {
            xml.LoadXml(Resources.Load<TextAsset>("Config/" + tablename).text);
            IOUntility.CreateFile(assetFile, xml.InnerXml);
        }
        else
        {
            xml.Load(assetFile);
        }
        //enter node
        XmlNodeList nodeRoot = xml.SelectNodes("Nodes/Node");

        for (int i = 0; i < nodeRoot.Count; i++)
        {
            XmlElement element = (XmlElement)nodeRoot[i];

            T data = GreateAndSetValue<T>(element);

            // Each type must expose a public int field named ID, which is read by reflection; when
            // two rows share an ID, the first one is kept.
            FieldInfo idField = data.GetType().GetField("ID");
            int id = (int)idField.GetValue(data);

            if (!_allConfig.ContainsKey(id))
            {
                _allConfig.Add(id, data);
            }
        }
        return _allConfig;
    }
}
