/// <summary>
/// Active skills that InGameVoiceOverController voices apart: the damage-over-time skill takes
/// the "skillActivate1" lines, the single big strike has none.
/// </summary>
public enum SkillType
{
    Dps = (int)SkillId.ShadowAttack,
    Nuke = (int)SkillId.HilltopMiracle
}
