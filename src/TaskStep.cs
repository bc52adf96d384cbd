/// <summary>
/// Holds one task step: description, shortcut, icon, target value, and a description variable with
/// a flag for localizing it.
/// </summary>
public class TaskStep
{
    public int Id { get; set; }

    public string Description { get; set; }

    public string ShortCut { get; set; }

    public string Icon { get; set; }

    public int Target { get; set; }

    public string DescriptionVariable { get; set; }

    public bool VariableLocalization { get; set; }
}
