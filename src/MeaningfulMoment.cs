/// <summary>
/// A meaningful point found at a data point: its number and its description.
/// </summary>
public class MeaningfulMoment
{
    public int number;
    public string description;

    public MeaningfulMoment(int number, string description)
    {
        this.number = number;
        this.description = description;
    }
}
