/// <summary>
/// Heuristic formulas, where Manhattan is the only choice.
/// </summary>
public enum HeuristicFormula
{
	Manhattan
}
