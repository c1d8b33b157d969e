/// <summary>
/// Transcend items of each equipment grade, from COMMON to the two grades above LEGEND.
/// </summary>
public enum AureTransferItemId
{
	I_TRANSFER_COMMON,
	I_TRANSFER_NORMAL,
	I_TRANSFER_MAGIC,
	I_TRANSFER_RARE,
	I_TRANSFER_EPIC,
	I_TRANSFER_ELEGEND,
	I_TRANSFER_FABLE,
	I_TRANSFER_ANCIENT,
}
