/*
 * Plain data holder for one save-slot entry: index, empty flag and summary fields.
 */
using UnityEngine;
public class FileInfo : CellDataInfo
{
    public int Index { get; set; }
    public bool IsNull { get; set; }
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
}
