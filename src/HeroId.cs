/// <summary>
/// The hired heroes by hero table id; id 0 is the main hero.
/// </summary>
public enum HeroId
{
    zeppar = 1,
    brown = 2,
    mecha = 3,
    sapphi = 4,
    coronya = 5,
    natsuki = 6,
    panya = 7,
    pepe = 8,
    nuke = 9,
    legendra = 10,
    sonicbomb = 11,
    tomoe = 12,
    sonson = 13,
    elnia = 14,
    greed = 15,
    beatres = 16,
    python = 17,
    zann = 18,
    grand = 19,
    guisharp = 20
}
