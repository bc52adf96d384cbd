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
    // its boss dies. Normal (weak points) names the ordinary monster. Phase (tutorial step 4, shown
    // as it appears and ended by its death or by leaving its battle) is the boss too.
    Monster = Boss,
    Normal = NormalMonster,
    Phase = Boss
}
