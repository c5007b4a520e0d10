/*
 * Keeps one achievement record per ChengJiuType, plus a few persisted counters and a key index,
 * and stores them in one encrypted file under Application.persistentDataPath. InitInfo clears and
 * rebuilds the records, then Open reads the file and marks every listed type finished. After that,
 * UpdateEvent checks only the unfinished records on each tick. Save writes an XML header and list,
 * appends an MD5 tail over them, and DES-encrypts the text with GlobaleData.GetFileKey. It then
 * stores the even-index characters followed by the odd-index ones, which Open interleaves back
 * before decrypting.
 */
using System.Collections.Generic;
using UnityEngine;
using System;


public class ChengJiuManager : IGameManager
{
    /// <summary>
    /// These counters are restored from the chengjiulist attributes in Open and written back by
    /// SaveChengJiuData; they grow only through the Add methods.
    /// </summary>
    private int palyads = 0;
    private int editname = 0;
    private int shanghuoCount = 0;
    private int ouyukakaCount = 0;

    public int abnormalPlayAds = 0;


    /// <summary>
    /// InitInfo fills this with one entry per type from ChengJiuType_PersonalLvl_1 through
    /// ChengJiuType_all inclusive; it is empty until then, so lookups return null.
    /// </summary>
    Dictionary<ChengJiuType, ChengJiuInfo> chengjiuList = new Dictionary<ChengJiuType, ChengJiuInfo>();
    /// <summary>
    /// Zero means no key index yet; GetKeyIndex generates one on first use, and ResetKeyIndex never
    /// leaves it at zero.
    /// </summary>
    private int keyindex = 0;
    string cdkey = string.Empty;

    public ChengJiuManager()
    {

    }

    public void InitInfo()
    {
        // Clearing first lets InitInfo run again without Dictionary.Add throwing on a duplicate
        // type.
        Reset();

        for (ChengJiuType type = ChengJiuType.ChengJiuType_PersonalLvl_1; type <= ChengJiuType.ChengJiuType_all; type++)
        {
            ChengJiuInfo info = NewChengJiuInfo(type);
            chengjiuList.Add(type, info);
        }

        // Open must come after the records exist, since it only marks types it can find in
        // chengjiuList.
        Open();
    }

    ChengJiuInfo NewChengJiuInfo(ChengJiuType type)
    {
        return new ChengJiuInfo
        {
            ChengJiuType = type,
            IsFinish = false
        };
    }

    public ChengJiuInfo GetChengJiuInfo(ChengJiuType type)
    {
        ChengJiuInfo info = null;
        chengjiuList.TryGetValue(type, out info);

        return info;
    }

    public void Reset()
    {
        chengjiuList.Clear();
    }

    /// <summary>
    /// Appends every record, finished or not, to the caller's list without clearing it, and returns
    /// only the finished count; for example, 3 records with 1 finished add 3 items and return 1.
    /// </summary>
    public int GetChengJiuList(List<CellDataInfo> infoList)
    {
        int count = 0;
        foreach (var item in chengjiuList.Values)
        {
            if (item.IsFinish)
            {
                count++;
            }
            infoList.Add(item);
        }
        return count;
    }

    /// <summary>
    /// dt is not used; finished records are skipped, so each record is checked only until it
    /// completes.
    /// </summary>
    public void UpdateEvent(float dt)
    {
        foreach (var item in chengjiuList.Values)
        {
            if (item.IsFinish)
            {
                continue;
            }
            item.CheckUpdate();
        }
    }

    string GetChengJiuPath()
    {
        string path = string.Format("{0}{1}{2}", Application.persistentDataPath, "/supermarket_chengjiu", ".xml");

        return path;
    }

    public void Save()
    {
        string path = GetChengJiuPath();
        string fileHeader = SaveFileHeader();
        string fileData = SaveChengJiuData();
        // Both the MD5 and the file body start from this header-plus-list text.
        string saveData_1 = string.Format("{0}\n{1}", fileHeader, fileData);
        string fileKey = GlobaleData.GetFileKey();

        System.Security.Cryptography.MD5 md5 = System.Security.Cryptography.MD5.Create();
        string md5Str = StrHadle.GetMD5Hash(md5, saveData_1);

        string tailstr = string.Format("<tail  time=\"{0}\"/>", md5Str);

        string str = string.Format("{0}\n{1}\n</solvabex>", saveData_1, tailstr);

        string saveData = string.Format(str, md5Str);

        string desstr = StrHadle.EncryptDES(saveData, fileKey);

        int strlen = desstr.Length;
        string streven = string.Empty;
        string strodd = string.Empty;
        // Splits the encrypted text by position: for "abcd" the even pass gives "ac", the odd pass
        // gives "bd", and "acbd" is written.
        for (int i = 0; i < strlen; i += 2)
        {
            streven = streven + desstr[i];
        }
        for (int i = 1; i < strlen; i += 2)
        {
            strodd = strodd + desstr[i];
        }

        string writestr = streven + strodd;

        System.IO.File.WriteAllText(path, writestr);
    }

    public void Open()
    {
        string path = GetChengJiuPath();
        if (System.IO.File.Exists(path))
        {
            string str = System.IO.File.ReadAllText(path);
            int strlen = str.Length;

            int half = strlen / 2;
            System.Text.StringBuilder sb = new System.Text.StringBuilder();


            // Undoes the split for an even length: "acbd" has half 2, and taking str[i] then
            // str[i+half] rebuilds "abcd".
            for (int i = 0; i < half; i++)
            {
                sb.Append(str[i]);
                sb.Append(str[i + half]);
            }

            if (strlen % 2 != 0)
            {
                sb.Append(str[half]);

                Debug.Log("奇数个");
            }
            else
            {
                Debug.Log("偶数个");
            }
            string desstr = sb.ToString();
            string fileKey = GlobaleData.GetFileKey();
            int fileOffset = GlobaleData.GetFileOffset();

            string saveData = StrHadle.DecryptDES(desstr, fileKey);
            Debug.Log("成就数据:" + saveData);
            // Drops the last fileOffset characters before hashing; the md5Str computed from them
            // is not used further below.
            string decodedb64_1 = saveData.Substring(0, saveData.Length - fileOffset);

            System.Security.Cryptography.MD5 md5 = System.Security.Cryptography.MD5.Create();
            string md5Str = StrHadle.GetMD5Hash(md5, decodedb64_1);

            System.Xml.XmlDocument xmldoc = new System.Xml.XmlDocument();
            // With no resolver, the document fetches no external entities or DTDs while loading.
            xmldoc.XmlResolver = null;

            xmldoc.LoadXml(saveData);
            System.Xml.XmlElement character_list = (System.Xml.XmlElement)xmldoc.SelectSingleNode("solvabex");
            System.Xml.XmlElement chengjiulist = (System.Xml.XmlElement)character_list.SelectSingleNode("chengjiulist");
            // GetAttribute returns an empty string for a missing attribute, so int.Parse throws if
            // any of these five is absent and loading stops there.
            palyads = int.Parse(chengjiulist.GetAttribute("playads"));
            editname = int.Parse(chengjiulist.GetAttribute("editname"));
            shanghuoCount = int.Parse(chengjiulist.GetAttribute("shanghuo"));
            ouyukakaCount = int.Parse(chengjiulist.GetAttribute("ouyukaka"));
            abnormalPlayAds = int.Parse(chengjiulist.GetAttribute("abnormalads"));


            // Files without keyindex keep the current keyindex and cdkey; cdkindex is read only
            // together with keyindex.
            if (character_list.HasAttribute("keyindex"))
            {
                keyindex = int.Parse(character_list.GetAttribute("keyindex"));
                cdkey = character_list.GetAttribute("cdkindex");
            }


            System.Xml.XmlNodeList nodeList1 = chengjiulist.ChildNodes;

            foreach (System.Xml.XmlElement childElement in nodeList1)
            {
                // Each child names a type by its integer and types with no record are ignored;
                // every listed type is marked finished before its element is handed to info.Open.
                ChengJiuType type = (ChengJiuType)int.Parse(childElement.GetAttribute("type"));
                ChengJiuInfo info = GetChengJiuInfo(type);
                if (info != null)
                {
                    info.IsFinish = true;
                    info.Open(childElement);
                }
            }
            Debug.Log("打开成就存档成功");
        }
    }

    string SaveChengJiuData()
    {
        string saveStr = string.Empty;
        foreach (var item in chengjiuList.Values)
        {
            string str = item.Save();
            // Records whose Save returns an empty string leave no child, so Open will not mark
            // them finished.
            if (str != string.Empty)
            {
                saveStr = string.Format("{0}\n{1}", saveStr, str);
            }
        }

        string chengjiuListStr = string.Format("<chengjiulist playads=\"{0}\" editname=\"{1}\" shanghuo=\"{2}\" ouyukaka=\"{3}\" abnormalads=\"{4}\"> \n{5}\n</chengjiulist>\n", palyads, editname, shanghuoCount, ouyukakaCount, abnormalPlayAds, saveStr);
        return chengjiuListStr;
    }

    string SaveFileHeader()
    {
        DateTime time = DateTime.Now;

        // Calling GetKeyIndex here creates the key index on the first save if none was loaded.
        string str = string.Format("<solvabex  keyindex=\"{0}\" cdkindex=\"{1}\" 官方QQ群=\"{2}\" 郑重声明=\"为了避免成就存档失效，请勿随意修改存档\">", GetKeyIndex(), GetCDKey(), GlobaleData.GetQQString());

        return str;
    }

    public void SaveCDK()
    {
        Save();
    }

    public int GetKeyIndex()
    {   
        // 如果为0表示没有存档，需要重新生成
        if (keyindex == 0)
        {
            ResetKeyIndex();
        }

        return keyindex;
    }
    public string GetKeyStr(int index)
    {
        string str = GlobaleData.GetKeyString(GetKeyIndex(), index);

        return str;
    }


    public void ResetKeyIndex()
    {
        if (keyindex == 0)
        {
            // Reseeds the shared UnityEngine.Random state with the current second, a value from 0
            // to 59.
            UnityEngine.Random.InitState(System.DateTime.Now.Second);
            // The int overload of Range excludes its upper bound, so the result is 99 to 9999999.
            keyindex = UnityEngine.Random.Range(99, 10000000);
        }
        else
        {
            UnityEngine.Random.InitState(System.DateTime.Now.Second);
            // Mixes the old value back in: with keyindex 468 it adds 234 + 2 + 1 + 1 = 238 to the
            // random draw, so the result is at least 100 and never zero.
            keyindex = UnityEngine.Random.Range(99, 10000000) + keyindex / 2 + keyindex / 234 + keyindex / 467 + 1;
        }
    }




    public string GetCDKey()
    {
        return cdkey;    
    }

    public void AddPlayAdsCount()
    {
        palyads++;
    }

    public void AddEditNameCount()
    {
        editname++;
    }

    public void AddShangHuoCount()
    {
        shanghuoCount++;
    }

    public void AddOuYuKakaCount()
    {
        ouyukakaCount++;
    }
    public void AddAbnormalPlayAdsCount()
    {
        abnormalPlayAds++;
    }

    public int GetPlayAdsCount()
    {
        return palyads;
    }
    public int GetEditNameCount()
    {
        return editname;
    }
    public int GetShangHuoCount()
    {
        return shanghuoCount;
    }
    public int GetOuYuKakaCount()
    {
        return ouyukakaCount;
    }
    public int GetAbnormalPlayAdsCount()
    {
        return abnormalPlayAds;
    }

}


/// <summary>
/// Plain calendar fields with nothing here keeping them consistent with each other.
/// </summary>
public struct TimeInfo
{
    public int totalDay;
    public int year;
    public int month;
    public int day;
    public int weekDay;

    public bool IsMonthEnd()
    {
        // Only day 30 counts as the month end; any other day, including 31, returns false.
        return day == 30;
    }
}
