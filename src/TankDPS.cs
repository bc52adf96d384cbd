/// <summary>
/// Pairs an integer id with a damage-per-second value, and both can be replaced in place through
/// UpdateTank.
/// </summary>
public class TankDPS
{
    public TankDPS(int id, double dps)
    {
        Id = id;
        DPS = dps;
    }

    public int Id { get; set; }
    public double DPS { get; set; }

    public void UpdateTank(int id, double dps)
    {
        Id = id;
        DPS = dps;
    }

    public override bool Equals(object obj)
    {
        TankDPS other = obj as TankDPS;

        if (other == null)
        {
            return false;
        }

        // Only ids are compared, so (3, 10.5) equals (3, 99.0) but not (4, 10.5).
        return Id == other.Id;
    }
}
