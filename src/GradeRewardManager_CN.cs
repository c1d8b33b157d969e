/// <summary>
/// Empty subclass of GradeRewardManager that adds no members or behavior.
/// </summary>
public class GradeRewardManager_CN : GradeRewardManager
{}
