/// <summary>
/// An entry of a weighted draw (Calculation.GetRandomIdInSet): the id it returns and its weight.
/// </summary>
public interface ProbabilitySet
{
    int Id { get; }
    float Probability { get; }
}
