/*
 * Holds plain public fields and two auto-properties with no logic of its own, and overrides
 * nothing from CellDataInfo.
 */
using UnityEngine;

public class FileInfo : CellDataInfo
{
    public string hotleName;
    public int lvl;
    public long money;
    public int shengwang;
    public int day;
    public string time;
    public long timeLong;
    public bool isNew;
    public bool isUnLock;
    public FileInfo()
    {
        
    }

    public int Index { get; set; }
    public bool IsNull{ get;set;}
}
