/// <summary>
/// Kind of the current enemy; DataCenter.GenerateEnemy makes NormalMonster, ChestMonster and Boss.
/// </summary>
public enum EnemyType
{
    NormalMonster,
    ChestMonster,
    Boss,
    // ActionController.AttackedMonster moves the round on (Stage.NextRound, which also restarts the
    // wave that Stage.IsBoss counts) only for Monster, so Monster is the boss: the round ends when
    // its boss dies. Normal and Phase (weak points, tutorial step 4) name the ordinary monster.
    Monster = Boss,
    Normal = NormalMonster,
    Phase = NormalMonster
}
