namespace GuiClient.Shared.Configurations;

/// <summary>
/// A check box or radio button of the command center, bound two-way.
/// </summary>
public class CheckOption
{
    public bool IsChecked { get; set; }
}

public class SolverOptions
{
    public CheckOption Clingo { get; } = new();
    public CheckOption Sat { get; } = new();
}

/// <summary>
/// A number box of the command center, bound two-way.
/// </summary>
public class NumberOption
{
    public int Value { get; set; } = 1;
}
