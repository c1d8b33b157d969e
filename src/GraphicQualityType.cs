public enum GraphicQualityType
{
	Low
}
