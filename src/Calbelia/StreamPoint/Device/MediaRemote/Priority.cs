namespace Calbelia.StreamPoint.Device.MediaRemote
{
	/// <summary>
	/// This is the central priority table for the media remote device builder.
	/// </summary>
	/// <remarks>
	/// A priority is a way to tell the media remote builder where the corresponding portions of memory have to be.
	/// Some portion may have higher prorities than others. Priorities can vary from 0 to 255, 0 has the highest priority,
	/// 255 has the lowest one.
	/// </remarks>
	public class Priority
	{
		/// <summary>
		/// This is the priority for the index table context.
		/// </summary>
		public const int IndexTable = 0;

		/// <summary>
		/// This is the priority for the root menu context.
		/// </summary>
		public const int RootMenu = 0;

		/// <summary>
		/// This is the priority for the character map context.
		/// </summary>
		public const int CharacterMap = 0;

		/// <summary>
		/// This is the priority for the permanent bindings context.
		/// </summary>
		public const int PermanentBindings = 0;
	}
}
