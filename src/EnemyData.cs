/// <summary>
/// Data for one enemy: id, name and an integer TankGroup array.
/// </summary>
public class EnemyData {

    public EnemyData() {

    }

    public int Id { get; set; }
    public string Name { get; set; }
    public int[] TankGroup { get; set; }
}
