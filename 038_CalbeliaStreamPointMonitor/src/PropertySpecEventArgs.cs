namespace Calbelia.StreamPoint.Monitor
{
	/// <summary>
	/// Signature for handlers receiving a PropertySpecEventArgs with the raising object.
	/// </summary>
	public delegate void PropertySpecEventHandler(object sender, PropertySpecEventArgs e);
}
