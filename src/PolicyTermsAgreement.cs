/// <summary>
/// Answer to the policy terms, saved as its number (-1 is unanswered).
/// </summary>
public enum PolicyTermsAgreement
{
	Disagree,
	Agree,
}
