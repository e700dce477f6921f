namespace Calbelia.IO
{
	/// <summary>
	/// How a Saga packet is written: queued behind the others, or ahead of them.
	/// </summary>
	public enum SagaWriteMode
	{
		Normal,
		Expedited
	}
}
