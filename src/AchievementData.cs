/*
 * Plain data record for one achievement: an id, description, icon name, a list of numeric
 * conditions and per-platform ids.
 */
using System.Collections.Generic;

public class AchievementData
{
    public AchievementData()
    {

    }

    public int Id { get; set; }
    public string Description { get; set; }
    public string IconName { get; set; }
    public List<double> Condition { get; set; }
    public string iOSID { get; set; }
    public string AndroidID { get; set; }

}
