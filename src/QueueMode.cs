public enum QueueMode
{
	CompleteOthers
}
