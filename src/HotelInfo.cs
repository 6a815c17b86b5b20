/*
 * Plain data holder for hotel fields; keliuAddRate starts at 1.0.
 */
using UnityEngine;
public class HotelInfo
{
    public int level;
    public string name;
    public long money;
    public int shengwang;
    public float keliuAddRate = 1.0f;

    public HotelInfo()
    {
    }
}
