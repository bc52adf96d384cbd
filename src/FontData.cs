/*
 * Plain record of settings for building a font asset: source and save locations, size, padding,
 * packing method, atlas resolution, character sets, style and render mode, and whether kerning
 * pairs are fetched. It has no behaviour; every member is a public auto-property that callers fill
 * and read directly.
 */
using CalviNor;

public class FontData
{
    public int Id                              { get ; set ; }
    public string FontSource                   { get ; set ; }
    public string SourcePath                   { get ; set ; }
    public int FontSize                        { get ; set ; }
    public string SaveName                     { get ; set ; }
    public string SavePath                     { get ; set ; }
    public int FontPadding                     { get ; set ; }
    public string PackingMethod                { get ; set ; }
    public int AtlasResolutionX                { get ; set ; }
    public int AtlasResolutionY                { get ; set ; }
    public string[] CharacterSets              { get ; set ; }
    public string CharacterPath                { get ; set ; }
    public string FontStyle                    { get ; set ; }
    public int StyleSetting                    { get ; set ; }
    public string FontRenderMode               { get ; set ; }
    public bool IsGetKerningPairs              { get ; set ; }
} 
