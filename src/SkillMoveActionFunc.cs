/// <summary>
/// Delegate type taking four float arguments and returning one float; what the numbers mean depends
/// on the method assigned to it.
/// </summary>
public delegate float SkillMoveActionFunc(float a, float b, float c, float d);
